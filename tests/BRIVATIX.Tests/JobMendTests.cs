using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BRIVATIX.Initial;
using BRIVATIX.UISetting.SynchronizeHotKey;
using BRIVATIX.UserControls;
using Xunit;

namespace BRIVATIX.Tests
{
    /// <summary>The B leg of [7223], the money flow of the account summary, the back office's key, the log upload's
    /// compression and the decoding of a typed spread.</summary>
    public class JobMendTests
    {
        // [7223]: the B contract picked in BSymbol gets its quote (stubs/QuoteServer through PushServer into the
        // Quote table), from which ThreadCallBack.BPrice prices the B leg of an A fill; nothing else opened MXFL6.
        [Fact]
        public void TheBContractPickedForASynchronizedSetHasTheQuoteThatPricesItsLeg()
        {
            int port = ConnectionTests.FreePort();
            var server = ConnectionTests.StartQuoteServer(port);
            var form = new Form();
            var unused = form.Handle;
            DataSet savedDs = Global.Ds, savedCommodity = Global.DsCommodity;
            bool loggedOn = false;
            using (ConnectionTests.KnownSymbol("TXFL6"))
            using (ConnectionTests.KnownSymbol("MXFL6"))
            try
            {
                // MXFL6 as the symbol look-up leaves it
                TMessagePacket mxf = TMessagePacket.xx避免重複讀取["MXFL6"];
                typeof(TMessagePacket).GetField("_Symbol", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(mxf, "MXFL6");
                mxf.Commodity = "FIMTX";
                mxf.CP = 'F';
                var com = new DataTable("commodity");                     // the login's commodity list
                foreach (string c in new[] { "commodity", "month", "strike_price", "cp", "commodx" }) com.Columns.Add(c);
                com.Rows.Add("FITX", "202612", "0", "F", "TXFL6");
                com.Rows.Add("FIMTX", "202612", "0", "F", "MXFL6");
                com.PrimaryKey = new[] { com.Columns["commodx"] };
                Global.DsCommodity = new DataSet();
                Global.DsCommodity.Tables.Add(com);
                Global.Ds = new DataSet();
                typeof(clsInitial).GetMethod("CreateQuoteDataSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new clsInitial(), null);
                ConnectionTests.BesideTheProgram("libClntDLibR.so");
                Global.clsPushServer = new PushServer(form, (id, type, item) =>
                {
                    if (type == ClntLib.CbTypeLogin) loggedOn = true;
                    if (type == ClntLib.MsgTypeL1Info) ThreadCallBack.PushServerQuote((YesClntSymL1)item);
                }, "0A0B1234", "");
                Global.clsPushServer.AddConnect(PushServer.ConnectTypeEnum.Market, 10, new[] { "127.0.0.1" }, new[] { port });
                Global.clsPushServer.ConnectServer(10);
                Assert.True(ConnectionTests.Pump(() => loggedOn), "no logon on connection 10");
                Global.clsPushServer.RegSymL1(10, new[] { new YesClntSym(1, "TXFL6") });   // the A leg's order screen

                var b = new BSymbol();
                // the contract picked in BRIVATIX_Symbol, as CommoditySelect hands it on
                typeof(CommoditySelect).GetMethod("Change", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b.commoditySelect1, new object[] { new TMessagePacket { Symbol = "MXFL6" } });
                var bInfo = (BSymbolInfo)typeof(BSymbol).GetField("info", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(b);
                Assert.True(ConnectionTests.Pump(() => lib.GetQuoteByKey("成交價", "MXFL6") != "" && lib.GetQuoteByKey("成交價", "TXFL6") != ""), "no quote of MXFL6");

                // A bought 1 TXFL6 at 22010: B (50 a point) is priced from both quotes (references 22000)
                double price = ThreadCallBack.BPrice(new ASymbolInfo { Symbol = "TXFL6", Commodity = "FITX" }, bInfo, new YesClntTrd { Prc = 22010000, PrcUnit = 13 });
                Assert.InRange(price, 21900, 22100);
            }
            finally
            {
                ConnectionTests.StopPushServer();
                ConnectionTests.StopQuoteServer(server);
                Global.Ds = savedDs;
                Global.DsCommodity = savedCommodity;
                form.Dispose();
            }
        }

        // The account summary as the web service gives it at the start: UpdateMoneyFlow asks the back office for the
        // accounts' money flow (stubs/WebService, sybaseQueryCusCash) and writes it into each account's row.
        [Fact]
        public void MoneyFlowOfTheBackOfficeReachesTheAccountSummary()
        {
            using (var ws = new WebServiceDataTests())   // the web service stand-in on a copy of its data; restores Global's statics
            try
            {
                File.WriteAllText(Path.Combine(ws.dir, "sybaseQueryCusCash.tsv"), "account\tmoney_flow:double\n1234567\t50000\n7654321\t0\n");
                Global.DsOIReportSum = Global.wsRouting.InvokeServiceReturnDataSet(new[] { "ServiceName", "ActionCode", "TraderKey" }, new[] { "DataSetSum", "2", "A123456789" });
                DataTable sum = Global.DsOIReportSum.Tables[0];
                sum.PrimaryKey = new[] { sum.Columns["account"], sum.Columns["trader"] };

                OIReport.UpdateMoneyFlow();

                Assert.Equal(50000m, sum.Rows.Find(new object[] { "1234567", "0000" })["money_flow"]);
            }
            finally
            {
                ((IDictionary)typeof(ByServer).GetField("Setting", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            }
        }

        // The back office's key as MarginQuery.mm取UK (before each margin-out call) and EDSQuery.mm取B2BUK keep it in
        // ByServer with its day: a reply without <UK> leaves yesterday's key unstamped, so the next start asks again and
        // gets today's.
        [Fact]
        public void AKeyReplyWithoutAKeyLeavesTheOldKeyToBeFetchedAgain()
        {
            string uk = MarginQuery.UK, ukDate = MarginQuery.UKDate;
            using (new WebServiceDataTests())
            try
            {
                string backOffice = new Uri(WSRouting.UrlOuter_WebService[0]).GetLeftPart(UriPartial.Authority);
                ByServer.Set("lib", "UK", "OLD");
                ByServer.Set("lib", "UKDate", DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd"));
                ByServer.Set("lib", "UKIP", backOffice + "/FutureGLWeb/busy.aspx?");   // a page that answers no <UK>
                MarginQuery.UK = MarginQuery.UKDate = "";
                MarginQuery.mm取UK();
                Assert.Equal("OLD", MarginQuery.UK);
                EDSQuery.UK = EDSQuery.UKDate = "";                                   // the B2B queries' copy
                EDSQuery.mm取B2BUK();
                Assert.Equal("OLD", EDSQuery.UK);

                ByServer.Set("lib", "UKIP", backOffice);                              // the login page answers
                EDSQuery.UK = EDSQuery.UKDate = "";                                   // the next start
                EDSQuery.mm取B2BUK();
                Assert.NotEqual("OLD", EDSQuery.UK);
                MarginQuery.UK = MarginQuery.UKDate = "";
                MarginQuery.mm取UK();
                Assert.NotEqual("OLD", MarginQuery.UK);
                Assert.NotEqual("", MarginQuery.UK);
            }
            finally
            {
                MarginQuery.UK = EDSQuery.UK = uk;
                MarginQuery.UKDate = EDSQuery.UKDate = ukDate;
                ((IDictionary)typeof(ByServer).GetField("Setting", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            }
        }

        // [7804]'s log upload reads each log through a copy beside it (GZipHelper.CompressFileContent); a copy left
        // there by an upload that stopped after copying doesn't keep later uploads empty.
        [Fact]
        public void ALogIsCompressedForUploadThoughAnEarlierUploadLeftItsCopy()
        {
            string log = Path.Combine(Path.GetTempPath(), "log-" + Guid.NewGuid().ToString("N") + ".log");
            try
            {
                File.WriteAllText(log, "order TXFL6 B 1 22010\n");
                File.WriteAllText(log + "tmp", "");
                var gz = new TGZIP.GZipHelper();
                Assert.Equal("order TXFL6 B 1 22010\n", gz.Decompress(gz.CompressFileContent(log)));
                Assert.False(File.Exists(log + "tmp"));
            }
            finally
            {
                File.Delete(log);
                File.Delete(log + "tmp");
            }
        }

        // A spread typed as two full symbols (lib.MonthDecode, as CommoditySelectList decodes what the user types)
        // whose product the start's month list (DtMonthDistinct) lacks decodes as a spread of the two months.
        [Fact]
        public void ASpreadOfAProductMissingFromTheMonthListDecodes()
        {
            DataSet savedCommodity = Global.DsCommodity, savedLast = Global.DsLastMonthCommodity;
            DataTable savedMonths = Global.DtMonthDistinct;
            try
            {
                var com = new DataTable("commodity");
                foreach (string c in new[] { "commodity", "month", "strike_price", "cp", "commodx" }) com.Columns.Add(c);
                com.Rows.Add("FITX", "202612", "0", "F", "TXFL6");
                com.Rows.Add("FITX", "202701", "0", "F", "TXFA7");
                com.PrimaryKey = new[] { com.Columns["commodx"] };
                Global.DsCommodity = new DataSet();
                Global.DsCommodity.Tables.Add(com);
                Global.DsLastMonthCommodity = null;
                Global.DtMonthDistinct = new DataTable("MonthDistinct");
                foreach (string c in new[] { "Com", "Month", "Symbol3" }) Global.DtMonthDistinct.Columns.Add(c);
                string name = "", month = "";
                double strike = -1;
                char cp = ' ';

                lib.MonthDecode("TXFL6/TXFA7", ref name, ref month, ref strike, ref cp);

                Assert.Equal(new object[] { "202612/2701", 0d, 'Y' }, new object[] { month, strike, cp });
            }
            finally
            {
                Global.DsCommodity = savedCommodity;
                Global.DsLastMonthCommodity = savedLast;
                Global.DtMonthDistinct = savedMonths;
            }
        }
    }
}
