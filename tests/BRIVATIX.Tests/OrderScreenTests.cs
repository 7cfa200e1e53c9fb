using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using BRIVATIX;
using BRIVATIX.Order;
using System.Windows.Forms;
using TGZIP;
using Xunit;

namespace BRIVATIX.Tests
{
    /// <summary>
    /// A loopback stand-in of the program's web service, reached as WSRouting reaches it once the
    /// service has answered (its alive address): ServerControl settings are answered from
    /// Settings by FuncationName ("" when absent); a GET (the cloud-order API) gets CloudReply.
    /// </summary>
    internal sealed class WebService : IDisposable
    {
        private static readonly FieldInfo AliveUrl = typeof(WSRouting).GetField("aliveUrl", BindingFlags.NonPublic | BindingFlags.Static);
        private readonly HttpListener listener = new HttpListener();
        public readonly string Url;
        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        public string CloudReply, CloudQueryUrl;
        /// <summary>The last call's input as it came, base64 of the gzipped XML.</summary>
        public string LastInput;
        private readonly WSRouting routing = Global.wsRouting;
        private readonly SecurityProtocolType protocol = ServicePointManager.SecurityProtocol;

        public WebService(string cloudReply = "")
        {
            CloudReply = cloudReply;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            AliveUrl.SetValue(null, Url + "/BRIVATIXService.asmx");
            Global.wsRouting = new WSRouting();
        }

        private void Serve()
        {
            var gz = new GZipHelper();
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                string body;
                if (ctx.Request.HttpMethod == "POST")
                {
                    string soap = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    var input = new DataSet();
                    LastInput = Regex.Match(soap, "<input>(.*)</input>").Groups[1].Value;
                    input.ReadXml(new StringReader(gz.Decompress(LastInput)));
                    DataRow[] named = input.Tables[0].Select("Name='FuncationName'");
                    string name = named.Length > 0 ? named[0]["Value"].ToString() : "", content;
                    var ds = new DataSet("NewDataSet");
                    ds.Tables.Add("Table").Columns.Add("FuncationContent");
                    if (Settings.TryGetValue(name, out content)) ds.Tables[0].Rows.Add(content);
                    body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                         + "<InvokeServiceReturnDataSetResponse xmlns=\"http://tempuri.org/\"><InvokeServiceReturnDataSetResult>"
                         + gz.Compress(ds.GetXmlSchema()) + "_" + gz.Compress(ds.GetXml())
                         + "</InvokeServiceReturnDataSetResult></InvokeServiceReturnDataSetResponse></soap:Body></soap:Envelope>";
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                }
                else
                {
                    CloudQueryUrl = ctx.Request.Url.PathAndQuery;
                    body = CloudReply;
                    ctx.Response.ContentType = "application/json";
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            AliveUrl.SetValue(null, "");
            Global.wsRouting = routing;
            ServicePointManager.SecurityProtocol = protocol; // WSRouting's constructor sets it
            // The settings read from this service leave ByServer's cache with it.
            ((System.Collections.IDictionary)typeof(ByServer).GetField("Setting", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            listener.Close();
        }
    }

    /// <summary>The 7205x order screens and the CD / cloud order wizards.</summary>
    public class OrderScreenTests
    {
        [Fact]
        public void CloudQueryAsksTheCloudServerTheSettingNamesAndParsesTheReplyIntoRows()
        {
            const string reply = "{\"total\":2,\"rows\":["
                + "{\"trade_no\":\"C0001\",\"trade_symbol\":\"TXFL6\",\"side\":\"buy\",\"order_qty\":2,\"trade_price\":\"17001.5\",\"condition_vlaue\":\"17000\"},"
                + "{\"trade_no\":\"C0002\",\"trade_symbol\":\"TXFL6\",\"side\":\"sell\",\"order_qty\":1,\"trade_price\":17100,\"condition_vlaue\":17099.5}]}";
            using (var server = new WebService(reply))
            {
                server.Settings["雲端單IP"] = server.Url;
                DataTable rows = new CloudQuery().CLQuery2Table("1234567", "1001", "", "", false, "2026-12-01", "2026-12-13", "1");

                Assert.Equal("/yuantaCloud/api/query/?account=1234567&trade_market=11&ae_no=1001&start_date=2026-12-01&end_date=2026-12-13&status=1", server.CloudQueryUrl);
                Assert.NotNull(rows);
                Assert.Equal(2, rows.Rows.Count);
                Assert.Equal(typeof(double), rows.Columns["trade_price"].DataType);
                DataRow first = rows.Rows.Find("C0001"), second = rows.Rows.Find("C0002");
                Assert.Equal(17001.5, first["trade_price"]);
                Assert.Equal(17000.0, first["condition_vlaue"]);
                Assert.Equal("buy", first["side"]);
                Assert.Equal(17099.5, second["condition_vlaue"]);
            }
        }

        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        private static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);

        /// <summary>
        /// 72050 loaded, with legs FITXA7 (3 lots) and FIMTXA7 (-2 lots), its ladder set up by its own
        /// SetSymbol (which makes the SpreadOrderPart and wires its order events), holding a
        /// working A-leg buy at spread 0 hedged by selling B at 17000: the A leg's fill of all 3
        /// lots, given to the screen's trade handler, hands the order layer one B order:
        /// FIMTXA7, sell, 2 lots (3 of 3 A lots × SendLotB 2), at 17000, on the B account.
        /// </summary>
        [Fact]
        public void SpreadSecondLegIsSentOppositeAndInProportionAfterTheFirstLegFills()
        {
            const string B = "FIMTXA7";
            using (var desk = new OrderDesk())
            using (var service = new WebService())
            using (var screen = new BRIVATIX72050())
            {
                Global.DsCommodity.Tables[0].Rows.Add("FIMTX", "202701", "0", "F", B);
                Global.DtCommodityDistinct.Rows.Add("FIMTX", "FIMTX 小台", 'F', (byte)2);
                DataRow qb = Global.Ds.Tables["Quote"].Rows.Add(B);
                foreach (DataColumn c in qb.Table.Columns)
                    if (c.DataType == typeof(double) || c.DataType == typeof(int)) qb[c] = desk.Quote[c.ColumnName];
                Call(screen, "BRIVATIX72051_Load", screen, EventArgs.Empty); // its Load, without mapping a window
                // The user's choices: the legs, their lots, base values and rates, the ladder's tick.
                Field<BRIVATIX.UserControls.CommoditySelectList>(screen, "commodityList1").SelectedSymbol = OrderDesk.Symbol;
                Field<BRIVATIX.UserControls.CommoditySelectList>(screen, "commodityList2").SelectedSymbol = B;
                foreach (var box in new[] { "tbxLotA=3", "tbxLotB=-2", "tbxRateA=1", "tbxRateB=1", "tbxReferenceValueA=17000", "tbxReferenceValueB=17000" })
                    Field<Control>(screen, box.Split('=')[0]).Text = box.Split('=')[1];
                // What its symbol button sets before the 72052 leg windows open (those are not opened
                // here), then its own SetSymbol.
                var setting = new SpreadSetting { Tick = 50, TickCount = 10, xx作均價 = 1 };
                typeof(BRIVATIX72050).GetField("spreadSetting", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(screen, setting);
                Call(screen, "FullData");
                Assert.True((bool)Call(screen, "SetSymbol"));
                var sop = Field<SpreadOrderPart>(screen, "sop");
                Assert.Empty(desk.Sent());

                DataRow aOrder = Global.OrderTable.NewRow();
                aOrder["order_no"] = "A0001"; aOrder["trade_qty"] = (short)0; aOrder["Sym"] = OrderDesk.Symbol;
                sop.buyList[0m] = new SpreadOrderInfo { curAOrder = aOrder, 總停損口數 = 3, BSide = '-', BPrice = 17000m, spreadSetting = setting };
                DataRow fill = Global.OrderTable.NewRow();
                fill["order_no"] = "A0001"; fill["Sym"] = OrderDesk.Symbol; fill["bs"] = "B"; fill["trade_qty"] = (short)3;
                Call(screen, "Trade_ItemChanged", fill);

                YOrder sent = Assert.Single(desk.Sent());
                Assert.Equal(new object[] { B, YOrder.SideEnum.賣, (ushort)2, "17000", OrderDesk.Account, OrderDesk.Sales },
                    new object[] { sent.Symbol, sent.Side, sent.OrdQty, sent.Price, sent.Account, sent.SalesID });
            }
        }

        /// <summary>
        /// A CD (parent) order that starts on a touch price: the list's timer checks each quote
        /// against the price. A buy touched at 17010 does not start while the last price rises
        /// to 17005; when it reaches 17010 it starts, and its 3 lots go to the order layer.
        /// </summary>
        [Fact]
        public void CdOrderStartsWhenThePriceCrossesItsTouchPriceAndNotBefore()
        {
            using (var desk = new OrderDesk())
            using (var list = new CDWizardList())
            {
                MethodInfo tick = typeof(CDWizardList).GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic);
                try
                {
                    list.InitCDList();
                    DataRow cd = CDWizardList.cdList.NewRow();
                    cd["Doing"] = true; cd["Status"] = "0"; cd["SNID"] = "CD0000001"; cd["Account"] = OrderDesk.Account + "-" + OrderDesk.Sales;
                    cd["BS"] = "B"; cd["Symbol"] = OrderDesk.Symbol; cd["TotalLot"] = "3"; cd["LastLot"] = "3"; cd["SendedLot"] = "0";
                    cd["_SendType"] = "0"; cd["_StartType"] = "1"; cd["_TouchPrice"] = "17010"; cd["_RunSec"] = "60";
                    cd["_OrderType"] = "0"; cd["_txtCount"] = "4"; cd["_canSend"] = true;
                    CDWizardList.cdList.Rows.Add(cd);

                    foreach (double price in new[] { 17000.0, 17005.0 })
                    {
                        desk.Quote["Price"] = price;
                        tick.Invoke(list, new object[] { null, EventArgs.Empty });
                    }
                    Assert.Equal("", cd["StartTime"].ToString());
                    Assert.Empty(desk.Sent());

                    desk.Quote["Price"] = 17010.0;
                    tick.Invoke(list, new object[] { null, EventArgs.Empty });
                    Assert.NotEqual("", cd["StartTime"].ToString());
                    YOrder sent = Assert.Single(desk.Sent());
                    Assert.Equal(new object[] { OrderDesk.Symbol, YOrder.SideEnum.買, YOrder.LimitEnum.市價, (ushort)3, OrderDesk.Account, "CD0000001" },
                        new object[] { sent.Symbol, sent.Side, sent.Limit, sent.OrdQty, sent.Account, sent.ListID });
                }
                finally
                {
                    EndCdList(list);
                }
            }
        }

        /// <summary>
        /// WSRouting sends a call's Name/Value rows as the XML that the DataSet wrote, gzipped: the service gets
        /// that XML and nothing after it, and reads the rows back from it. A short call, as ForeignCommodity's.
        /// </summary>
        [Fact]
        public void AServiceCallSendsItsRowsAsXmlThatReadsBack()
        {
            using (var service = new WebService())
            {
                Global.wsRouting.InvokeServiceReturnDataSet(new[] { "ServiceName", "ActionCode" }, new[] { "ForeignCommodity", "ExchangeRate" });
                var sent = new MemoryStream();
                using (var z = new GZipStream(new MemoryStream(Convert.FromBase64String(service.LastInput)), CompressionMode.Decompress)) z.CopyTo(sent);
                string xml = Encoding.UTF8.GetString(sent.ToArray());
                Assert.DoesNotContain("\0", xml);
                var input = new DataSet();
                input.ReadXml(new StringReader(xml));
                Assert.Equal("ExchangeRate", input.Tables[0].Rows[1]["Value"]);
            }
        }

        /// <summary>
        /// A large answer of the service (a setting of 9 MB: 900,000 contracts of ten characters) comes back
        /// whole through WSRouting's unzip (GZipHelper.Decompress).
        /// </summary>
        [Fact]
        public void ALargeServiceAnswerComesBackWhole()
        {
            var text = new StringBuilder();
            for (int i = 0; i < 900000; i++) text.Append("TXO" + (i % 100000).ToString("00000") + "L6");
            using (var service = new WebService())
            {
                service.Settings["Big"] = text.ToString();
                DataSet answer = Global.wsRouting.InvokeServiceReturnDataSet(new[] { "ServiceName", "ActionCode", "FuncationName" }, new[] { "ServerControl", "L", "Big" });
                Assert.Equal(text.ToString(), answer.Tables[0].Rows[0]["FuncationContent"]);
            }
        }

        /// <summary>
        /// [7203]'s preset orders and [7301]'s best-price window turn the contract's shown name (lib.chg_option)
        /// back into its symbol with lib.unchg_option: an option's three parts and a future's two (a stock future's
        /// after its stock code) give the symbol again.
        /// </summary>
        [Theory]
        [InlineData("TXO21800L6", "TXO-2612-21800C")]
        [InlineData("TXO21800X6", "TXO-2612-21800P")]
        [InlineData("TXFL6", "FITX-2612")]
        [InlineData("CDFL6", "2330 CDF-2612")]
        public void AContractsShownNameTurnsBackIntoItsSymbol(string symbol, string shown)
        {
            DataSet savedCommodity = Global.DsCommodity;
            DataTable savedDistinct = Global.DtCommodityDistinct;
            try
            {
                var com = new DataTable("commodity");                     // the login's commodity list
                foreach (string c in new[] { "commodity", "month", "strike_price", "cp", "commodx" }) com.Columns.Add(c);
                com.Rows.Add("FITX", "202612", "0", "F", "TXFL6");
                com.Rows.Add("TXO", "202612", "21800", "C", "TXO21800L6");
                com.Rows.Add("TXO", "202612", "21800", "P", "TXO21800X6");
                com.Rows.Add("CDF", "202612", "0", "F", "CDFL6");
                com.PrimaryKey = new[] { com.Columns["commodx"] };
                Global.DsCommodity = new DataSet();
                Global.DsCommodity.Tables.Add(com);
                Global.DtCommodityDistinct = new DataTable("CommodityDistinct");
                Global.DtCommodityDistinct.Columns.Add("Com");
                Global.DtCommodityDistinct.Columns.Add("stock_id");
                Global.DtCommodityDistinct.Rows.Add("CDF", "2330");
                Global.DtCommodityDistinct.PrimaryKey = new[] { Global.DtCommodityDistinct.Columns["Com"] };

                Assert.Equal(shown, lib.chg_option(symbol));
                Assert.Equal(symbol, lib.unchg_option(shown));
            }
            finally
            {
                Global.DsCommodity = savedCommodity;
                Global.DtCommodityDistinct = savedDistinct;
            }
        }

        /// <summary>A test's CD list let go: its report handlers unhooked, the list's static rows and states cleared.</summary>
        internal static void EndCdList(CDWizardList list)
        {
            ThreadCallBack.GotOrder_7205 -= (Global.EventHandlerArg1)Delegate.CreateDelegate(typeof(Global.EventHandlerArg1), list, "Order_ItemChanged");
            OIReport.GotTrade_7205 -= (Global.EventHandlerArg2)Delegate.CreateDelegate(typeof(Global.EventHandlerArg2), list, "Trade_ItemChanged");
            CDWizardList.cdList = new DataTable("CDList");
            CDWizardList.CDInfoItem.Clear();
            CDWizardList.dic_is觸發.Clear();
        }
    }
}
