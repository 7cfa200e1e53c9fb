using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MBusAPI;
using Xunit;

namespace BRIVATIX.Tests
{
    /// <summary>
    /// [7227] 鉅額交易 trades through the MBus message bus. Its screen set up as its Load sets it up (P06, the
    /// MBus settings read by InitForm, the bus objects of InitMBusAPI created and connected, the account page 2), on
    /// the bus stand-in (stubs/MBus) at a free port of 127.0.0.1 in place of Load's fixed 12345, and the web service
    /// stand-in (stubs/WebService) for the settings, the order number and the serial.
    /// </summary>
    public class BlockTradeTests : IDisposable
    {
        static readonly FieldInfo AliveUrl = typeof(WSRouting).GetField("aliveUrl", BindingFlags.NonPublic | BindingFlags.Static);
        readonly Dictionary<FieldInfo, object> saved = new Dictionary<FieldInfo, object>();
        readonly string dir = Path.Combine(Path.GetTempPath(), "BlockTradeTests" + Guid.NewGuid().ToString("N"));
        readonly global::WebService.Service service;
        readonly MBus.Bus bus;
        readonly StringWriter busLog = new StringWriter();
        readonly MainFrm main;

        public BlockTradeTests()
        {
            foreach (FieldInfo f in typeof(Global).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) saved[f] = f.GetValue(null);
            saved[AliveUrl] = AliveUrl.GetValue(null);
            // The web service's data as shipped, with the 7227II tables that the order path asks for and the products
            // that 7227's pages offer.
            string data = Path.Combine(dir, "WebServiceData");
            Directory.CreateDirectory(data);
            foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebServiceData")))
                File.Copy(f, Path.Combine(data, Path.GetFileName(f)));
            File.WriteAllText(Path.Combine(data, "BRIVATIX7227II.P06.tsv"), "# table: P06\nbroker_id\tcm_id\nF000000\tF000\n");
            File.WriteAllText(Path.Combine(data, "BRIVATIX7227II.order_no_count.tsv"), "Value\nKA001\n");
            File.WriteAllText(Path.Combine(data, "BRIVATIX7227II.network_serial_no.tsv"), "Value\n12345\n");
            File.AppendAllText(Path.Combine(data, "ServerControl.L.tsv"), "lib\t鉅額可交易商品\tlib\t鉅額可交易商品\tFITX-台指\n");
            service = new global::WebService.Service(0, data);
            AliveUrl.SetValue(null, service.Url);
            Global.swLog = Global.swTraceLog = StreamWriter.Null;
            Global.wsRouting = new WSRouting();
            Global.LocalIp = "127.0.0.1";

            // The risk gateway knows account 1234567 (at most 500 lots an order).
            string accounts = Path.Combine(dir, "accounts.txt");
            File.WriteAllText(accounts, "1234567\t1\t0001\t500\n");
            bus = new MBus.Bus(accounts, busLog);
            bus.Start(IPAddress.Loopback, 0);

            // The trader's account and the contract TXFL6 (台指 2026/12), as the sign-in loads them.
            var acc = new DataTable("Account");
            foreach (var c in new[] { "account", "sales_id", "Display", "branch", "branch_full" }) acc.Columns.Add(c);
            acc.Rows.Add("1234567", "0000", "王O明-1234567-0000", "F00", "F000000");
            Global.DsAccount = new DataSet();
            Global.DsAccount.Tables.Add(acc);
            var groups = new DataTable("Group");
            groups.Columns.Add("group_name");
            groups.Rows.Add("*******");
            Global.DsGroupKey = new DataSet();
            Global.DsGroupKey.Tables.Add(groups);
            var com = new DataTable("commodity");
            foreach (var c in new[] { "commodity", "month", "strike_price", "cp", "commodx" }) com.Columns.Add(c);
            com.Rows.Add("FITX", "202612", "0", "F", "TXFL6");
            com.PrimaryKey = new[] { com.Columns["commodx"] };
            Global.DsCommodity = new DataSet();
            Global.DsCommodity.Tables.Add(com);
            Global.DtCommodityDistinct = new DataTable("CommodityDistinct");
            Global.DtCommodityDistinct.Columns.Add("Com");
            Global.DtCommodityDistinct.Columns.Add("Display");
            Global.DtCommodityDistinct.Columns.Add("CP", typeof(char));
            Global.DtCommodityDistinct.Columns.Add("SortIndex", typeof(byte));
            Global.DtCommodityDistinct.PrimaryKey = new[] { Global.DtCommodityDistinct.Columns["Com"] };
            Global.DtCommodityDistinct.Rows.Add("FITX", "FITX-台指", 'F', (byte)1);
            Global.DtComboBox = new DataTable("tbComboBox");
            Global.DtComboBox.Columns.Add("Type");
            Global.DtComboBox.Columns.Add("Value", typeof(object));
            Global.DtComboBox.Columns.Add("Display");
            foreach (var v in new[] { "0", "1" }) Global.DtComboBox.Rows.Add("OpenClose", v, v);

            main = new MainFrm();
            IntPtr handle = main.Handle;                 // lib.ShowErrorBox invokes on the main window
            Global.frmMain = main;
            Global.BrivatixMsg = new YMFMSG();
        }

        public void Dispose()
        {
            Global.BrivatixMsg.Dispose();
            main.Dispose();
            bus.Stop();
            service.Dispose();
            ((IList)typeof(WSRouting).GetField("connected", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            ((IDictionary)typeof(ByServer).GetField("Setting", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            foreach (var kv in saved) kv.Key.SetValue(null, kv.Value);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        static void SetField(object o, string name, object value) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
        static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);

        /// <summary>
        /// 7227 connected as its Load connects it: both bus sessions at the settings' address, ORDER.FUT and the reply key
        /// "BRIVATIX"+IP16 on SCSGW_RESULT subscribed.
        /// </summary>
        BRIVATIX7227 Connected()
        {
            var screen = new BRIVATIX7227();
            IntPtr handle = screen.Handle;
            SetField(screen, "IP16", "0001123");
            var page = (BRIVATIX72272)((TabControl)Field(screen, "tabControl1")).TabPages[2].Controls[0];
            Call(page, "BRIVATIX72272_Load", page, EventArgs.Empty);   // the page's Load, without mapping a window
            ((Dictionary<int, BRIVATIX72272>)Field(screen, "orderInfoListGroup")).Add(2, page);
            screen.P06 = Global.wsRouting.InvokeServiceReturnDataSet(new[] { "ServiceName", "ActionCode" }, new[] { "BRIVATIX7227II", "P06" }).Tables[0];
            Call(screen, "InitForm");
            Call(screen, "InitMBusAPI");
            string ip = (string)Field(screen, "SpeedyServerIP"), gateway = (string)Field(screen, "ScsgwMBusIP");
            screen.FTransport.Create("OBBERA", "BRIVATIXConntion", ip, (short)bus.Port, true);
            screen.FListener.Create(screen.FTransport, "ORDER.FUT", "all");
            screen.FTransport.Connect(10);
            screen.FTransport_凌群後台.Create("OBBERA", "YMFSCSGW", gateway, (short)bus.Port, true);
            screen.FListener_凌群後台.Create(screen.FTransport_凌群後台, "SCSGW_RESULT", "BRIVATIX0001123");
            screen.FTransport_凌群後台.Connect(10);
            Assert.True(screen.FTransport.IsConnected() && screen.FTransport_凌群後台.IsConnected(), "7227 reaches the bus at " + ip + " / " + gateway);
            return screen;
        }

        /// <summary>One order on the page: account 1234567, TXFL6, buy, new position, price and lots.</summary>
        static void Order(BRIVATIX7227 screen, string price, string lots)
        {
            var page = ((Dictionary<int, BRIVATIX72272>)Field(screen, "orderInfoListGroup"))[2];
            page.UcGroupAccount.SetAccount(null, "1234567", "0000");
            var row = page.orderInfoList[0];
            row.fcSymbol.SelectedSymbol = "TXFL6";
            row.txtPrice.Text = price;
            row.txtQty.Text = lots;
        }

        /// <summary>The lines of the message window (lib.ShowErrorBox).</summary>
        static string Shown()
        {
            var list = (ListView)Field(Global.BrivatixMsg, "lvMSG");
            return string.Join("\n", list.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        static bool Shows(string text) => Shown().Contains(text);

        /// <summary>Lets the main window run what the bus threads hand it until done (at most 10 s); the message window's lines.</summary>
        static string Message(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return Shown();
        }

        /// <summary>
        /// A plain block order (page 2, 7227's 一般 mode) goes to the risk gateway on SCSGW; its passing answer on
        /// SCSGW_RESULT makes 7227 send the order to the exchange as a B01 on SPEEDY.FTP.FUT, which the exchange
        /// gateway fills, and 7227 shows the order number with 送單執行. An order above the account's lots comes back
        /// refused with the gateway's text and code, and nothing goes to the exchange.
        /// </summary>
        [Fact]
        public void BlockOrderIsCheckedByTheRiskGatewayThenSentToTheExchangeAndTheAnswerShows()
        {
            using (var screen = Connected())
            {
                Order(screen, "22000", "100");
                Call(screen, "mm舊版鉅額");
                string shown = Message(() => busLog.ToString().Contains("-> filled") && Shows("送單執行"));
                string log = busLog.ToString();
                Assert.Contains("risk gateway: KA001 1234567 TXFL6 B 0100@000022000 -> 000", log);
                Assert.Contains("SPEEDY.FTP.FUT [SPEEDY]", log);
                Assert.Contains("exchange: B01 KA001 1234567 TXFL6 B 00000100@000022000 -> filled", log);
                Assert.Contains("#KA001", shown);
                Assert.Contains("送單執行", shown);

                Order(screen, "22000", "600");
                Call(screen, "mm舊版鉅額");
                shown = Message(() => Shows("保證金不足"));
                Assert.Contains("#KA001 TXFL6 保證金不足(001)", shown);
                Assert.Single(busLog.ToString().Split('\n'), l => l.Contains("-> SPEEDY.FTP.FUT"));
            }
        }
    }
}
