/*
 * Runs end-to-end checks of how order reports reach the program's tables and screen. The first
 * test starts an in-process order server and a QuoteServer process chained to it, then fills a
 * buy. It waits for report connection 20 of a PushServer to carry that fill into the trade table,
 * the order row and the position table. The Speedy tests instead raise execution reports directly
 * on the connection objects' private API fields, then check the reply callback or the tables.
 * Every test swaps static Global state and puts it back or clears it in finally; MakeReportTables
 * and EndReportTables are always called as a pair around that state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BRIVATIX.Initial;
using BRIVATIX.Order;
using Xunit;

namespace BRIVATIX.Tests
{
    /// <summary>
    /// Order and trade reports on the report connection (20) as the program joins it: an order that
    /// stubs/OrderServer (in-process, port 0) fills goes out on its report feed to stubs/QuoteServer (a process
    /// on a free port), which sends it to the registered account; PushServer's clsReport reads it with
    /// libClntDLibR.so's Ord/Trd readers and hands it on as MainFrm.PushCallBack does (301 → PushServerOrder,
    /// 302 → PushServerTrade), into the order and trade tables that CreateReportDataSet makes from DB/BRIVATIX.mdb
    /// and the position table of [7303].
    /// </summary>
    public class ReportPushTests
    {
        /// <summary>
        /// Test output folder: prices.txt, quotes.csv, QuoteServer.exe and libClntDLibR.so are read
        /// from here, and MakeReportTables climbs upward from it to find the DB scripts.
        /// </summary>
        static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void AFillOfTheOrderServerReachesTheTradeTableThroughTheReportReaders()
        {
            // A fresh folder per run holds the copied DB scripts and the log, so repeated runs
            // never share files; finally deletes it recursively.
            string dir = Path.Combine(Path.GetTempPath(), "reportpush-" + Guid.NewGuid().ToString("N"));
            // These statics are overwritten by MakeReportTables and by the lines below, so their
            // earlier values are kept here and restored in finally.
            string savedPath = Global.BRIVATIXPath, savedDay = Global.xx本日交易日期StringF2;
            StreamWriter savedLog = Global.swLog;
            DataSet savedDs = Global.Ds, savedCommodity = Global.DsCommodity, savedFee = Global.DsAccountFee;
            // The order server reads its reference prices from prices.txt; the buy below expects
            // 22000 for TXFL6.
            var orders = new OrderServer.Server(Path.Combine(Here, "prices.txt"));
            // Port 0 makes the OS pick a free port; orders.Port then reports the one chosen.
            orders.Start(IPAddress.Loopback, 0);
            // QuoteServer runs as a separate process and cannot hand back a port it picks, so a
            // free port is found first and passed as its last argument.
            int quotePort = ConnectionTests.FreePort();
            // --orders points QuoteServer's report feed at this test's order server, so fills made
            // there travel on to the report connection; WorkingDirectory lets the relative file
            // names resolve.
            var quotes = Process.Start(new ProcessStartInfo("mono", "QuoteServer.exe --data quotes.csv --interval 100 --orders 127.0.0.1:" + orders.Port + " " + quotePort)
            { WorkingDirectory = Here, UseShellExecute = false, RedirectStandardOutput = true });
            // Redirected output is drained asynchronously with an empty handler, so a full stdout
            // pipe cannot stall the child.
            quotes.OutputDataReceived += (s, e) => { };
            quotes.BeginOutputReadLine();
            var client = new OrderServer.OrderServerClient();
            var form = new Form();
            // Reading Handle creates the form's native window, which a Form lacks until then,
            // before the form is handed to PushServer.
            var unused = form.Handle;
            Directory.CreateDirectory(dir);
            // Code under test writes to Global.swLog; this file is closed in finally before its
            // folder is deleted.
            Global.swLog = new StreamWriter(Path.Combine(dir, "test.log"));
            TMessagePacket packet;
            // cached and packet record any existing entry, so finally can put it back rather than
            // remove it.
            bool cached = TMessagePacket.xx避免重複讀取.TryGetValue("TXFL6", out packet);
            TMessagePacket.xx避免重複讀取["TXFL6"] = new TMessagePacket();   // the symbol as an earlier look-up left it
            bool known = Global.htOIReportSymbol.Contains("TXFL6");
            if (!known) Global.htOIReportSymbol.Add("TXFL6");                // and as an earlier order of it left the order table's handler
            // otherMFSymbol is a private static list on OIReport, reached by reflection; quoted
            // records whether TXFL6 was already there, so finally removes only what this test
            // added.
            var otherMF = (System.Collections.IList)typeof(OIReport).GetField("otherMFSymbol", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            bool quoted = otherMF.Contains("TXFL6");
            if (!quoted) otherMF.Add("TXFL6");   // and its position's quote request (else CommodxHelper keeps this test's commodity table for good)
            try
            {
                // The predicate also turns true when the process exits, so an early crash ends the
                // wait at once and then fails on !HasExited instead of waiting out the 15 s.
                Assert.True(ConnectionTests.Pump(() => ConnectionTests.Accepts(quotePort) || quotes.HasExited, 15000) && !quotes.HasExited, "QuoteServer did not start");

                // Opens the local database and rebuilds Global.Ds, the order and trade tables, and
                // the commodity and fee sets.
                MakeReportTables(dir);

                // a marketable buy of 1 TXFL6: the order server fills it at its reference price (prices.txt: 22000)
                client.Connect("127.0.0.1", orders.Port, 5000);
                var logon = new OrderServer.OrderMessage("LOGON");
                logon["id"] = "A123456789";
                // "000" is the code this test takes as a successful LOGON.
                Assert.Equal("000", client.Request(logon, 5000)["code"]);
                var buy = new OrderServer.OrderMessage("NEW");
                // Each pair is split at '=' into field name and value. A buy limit of 22010 lies
                // above the 22000 reference, so the order crosses and fills at 22000.
                foreach (var kv in new[] { "acc=1234567", "ae=0000", "market=F", "sym=TXFL6", "type=LMT", "pe=0", "price=22010", "side=B", "tif=ROD", "qty=1" })
                    buy[kv.Split('=')[0]] = kv.Split('=')[1];
                // The order number from the NEW reply ties the row below to the fill report that
                // comes back.
                string oid = client.Request(buy, 5000)["oid"];

                // the order's row as the order connection's acknowledgement leaves it (ThreadCallBack.SocketOrder)
                DataRow row = Global.OrderTable.NewRow();
                // Later assertions read status and trade_qty from this same row object. The fill
                // is therefore expected to update this row in place, which requires order_no to
                // equal oid.
                row["network_id"] = "00000001"; row["order_no"] = oid; row["order_date"] = row["reply_date"] = DateTime.Now;
                row["status"] = "委託"; row["batch_no"] = 0; row["acno"] = "1234567"; row["sales_id"] = "0000";
                row["comm_type"] = "F"; row["condition"] = "R"; row["comm_id"] = "FITX"; row["comm_id_month"] = "202612";
                row["excercise_price"] = 0; row["cp"] = "F"; row["Sym"] = "TXFL6"; row["bs"] = "B"; row["price"] = 22010;
                row["orig_qty"] = 1; row["change_qty"] = row["trade_qty"] = row["orig_qty2"] = row["change_qty2"] = row["trade_qty2"] = 0;
                row["total_trade_price"] = row["total_trade_price2"] = row["stop_price"] = 0; row["is_foreign"] = false; row["本機"] = true;
                Global.OrderTable.Rows.Add(row);

                // xunit runs a shadow copy of BRIVATIX.exe: Mono looks for the native stand-in beside it
                string native = Path.Combine(Path.GetDirectoryName(typeof(ClntLib).Assembly.Location), "libClntDLibR.so");
                // The library is copied only when it is not already there, so reruns into the same
                // shadow folder do not throw on File.Copy.
                if (!File.Exists(native)) File.Copy(Path.Combine(Here, "libClntDLibR.so"), native);
                // The callback ignores id and maps report types as MainFrm does: 301 is an order
                // report and 302 a trade report. Any other type is dropped.
                Global.clsPushServer = new PushServer(form, (id, type, item) =>
                {
                    if (type == 301) ThreadCallBack.PushServerOrder((YesClntOrd)item);
                    if (type == 302) ThreadCallBack.PushServerTrade((YesClntTrd)item);
                }, "0A0B1234", "");
                // Connection 20 is declared as a report connection to QuoteServer's port, then
                // opened, then account 1234567 is registered on it. QuoteServer sends fills only
                // to registered accounts.
                Global.clsPushServer.AddConnect(PushServer.ConnectTypeEnum.Report, 20, new[] { "127.0.0.1" }, new[] { quotePort });
                Global.clsPushServer.ConnectServer(20);
                Global.clsPushServer.RegReport(20, new[] { new YesClntBrnAcct(2, "F00", "1234567", 0) });

                // Both conditions are awaited because the trade row and the position row can
                // appear at different times.
                Assert.True(ConnectionTests.Pump(() => Global.TradeTable.Rows.Count > 0 && Global.OIReport.Rows.Count > 0, 15000), "no trade from the report connection");
                // Assert.Single makes a duplicated trade report fail as well as a missing one.
                DataRow trade = Assert.Single(Global.TradeTable.Select());
                Assert.Equal(oid, trade["order_no"]);
                Assert.Equal("B", trade["bs"]);
                // 22000 is the fill price, not the 22010 limit.
                Assert.Equal(22000m, Convert.ToDecimal(trade["price"]));
                Assert.Equal(1, Convert.ToInt32(trade["trade_qty"]));
                // row is the object added before the fill, so these lines check that the report
                // updated the existing order row.
                Assert.Equal("成交", row["status"]);
                Assert.Equal(1, Convert.ToInt32(row["trade_qty"]));
                // The position is looked up by symbol, and exactly one row for it is expected.
                DataRow position = Assert.Single(Global.OIReport.Select("Symbol = 'TXFL6'"));
                Assert.Equal("B", position["BS"]);
                Assert.Equal(1, Convert.ToInt32(position["Lots"]));
            }
            finally
            {
                // Teardown goes from network clients to servers to tables to statics, so nothing
                // still running writes to a Global after it is reset.
                client.Close();
                if (Global.clsPushServer != null)
                {
                    Global.clsPushServer.Stop();
                    Global.clsPushServer.Quit();
                    // listConnectServer is a private SortedList keyed by connection number; the
                    // non-generic indexer gives null for a missing key, which is why conn is
                    // checked.
                    var conns = (System.Collections.SortedList)typeof(PushServer).GetField("listConnectServer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Global.clsPushServer);
                    var conn = conns[20];
                    // The connection's worker thread is joined for up to 5 s, so it has stopped
                    // before clsPushServer and the tables are cleared.
                    var worker = conn == null ? null : (Thread)conn.GetType().GetField("thdProcess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(conn);
                    if (worker != null) worker.Join(5000);
                    Global.clsPushServer = null;
                }
                // Kill is called only on a live process, since Kill throws once the process has
                // exited.
                if (!quotes.HasExited) quotes.Kill();
                quotes.WaitForExit(5000);
                quotes.Dispose();
                orders.Stop();
                form.Dispose();
                EndReportTables();
                Global.OrderTable = null;
                Global.TradeTable = null;
                // DaOrder and DaTrade are public static fields cleared by reflection; clearing
                // them drops adapters tied to the database that EndReportTables closed.
                typeof(Global).GetField("DaOrder").SetValue(null, null);
                typeof(Global).GetField("DaTrade").SetValue(null, null);
                if (Global.OIReport != null) Global.OIReport = null;
                Global.dvOIReportSymbol = Global.dvOIReportAccountTrader = null;
                Global.Ds = savedDs;
                Global.DsCommodity = savedCommodity;
                Global.DsAccountFee = savedFee;
                // Closed before the folder is deleted, because the open log file lives in it.
                Global.swLog.Close();
                Global.swLog = savedLog;
                Global.BRIVATIXPath = savedPath;
                Global.xx本日交易日期StringF2 = savedDay;
                // Each cache and list entry goes back to how it was before the test.
                if (cached) TMessagePacket.xx避免重複讀取["TXFL6"] = packet; else TMessagePacket.xx避免重複讀取.Remove("TXFL6");
                if (!known) Global.htOIReportSymbol.Remove("TXFL6");
                if (!quoted) otherMF.Remove("TXFL6");
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// An amend on the Speedy connection (QualeniaComSpeedy), pending under its order number as ReplaceOrder leaves it, that the
        /// exchange first takes as pending and then rejects: the screen hears of the reject once, not of a done amend.
        /// </summary>
        [Fact]
        public void ASpeedyAmendThatIsPendingAndThenRejectedReachesTheScreenAsRejected()
        {
            // Every YOrder handed to the reply callback is collected; the test expects exactly
            // one.
            var replies = new List<YOrder>();
            MainFrm savedMain = Global.frmMain;
            ASyncOrderController savedController = Global.ASyncController;
            StreamWriter savedLog = Global.swLog, savedTrace = Global.swTraceLog;
            QualeniaComSpeedy speedy = null;
            // The using wraps the whole try/finally, so main is disposed only after finally runs.
            using (var main = new MainFrm())
            try
            {
                var unused = main.Handle;
                Global.frmMain = main;
                Global.ASyncController = new ASyncOrderController();
                // StreamWriter.Null accepts and discards every write.
                Global.swLog = Global.swTraceLog = StreamWriter.Null;
                speedy = new QualeniaComSpeedy("0", o => replies.Add(o), main, StreamWriter.Null, "127.0.0.1:1", new Queue());
                var amend = new YOrder { UpdtFlag = YOrder.UpdtFlagEnum.改價, TradeKind = YOrder.TradeKindEnum.期貨, OrderNo = "A0001",
                    Symbol = "TXFL6", Side = YOrder.SideEnum.買, Limit = YOrder.LimitEnum.限價, Price = "21000", OrdQty = 1 };
                // The entry is keyed A0001, the OrderID the reports below carry, so both reports
                // match this pending amend.
                lock (speedy.OrderList) speedy.OrderList.Add("A0001", new SendOrdeInfo(DateTime.Now.ToString("HH:mm:ss"), amend));

                // The API object sits two private fields deep: ForderConnection, then its conn.
                object connection = typeof(QualeniaComSpeedy).GetField("ForderConnection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(speedy);
                var api = (AlroLio.OrderConnection)connection.GetType().GetField("conn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(connection);
                // The first report only marks the replace as pending; it should produce no reply.
                api.raise_OnExecutionReport(new AlroLio.ExecutionReportMessage { OrderID = "A0001", Account = "1234567", Symbol = "TXFL6", Data = "", Text = "",
                    ExecType = AlroLio.ExecTypeEnum.PendingReplace, OrderStatus = AlroLio.OrderStatusEnum.PendingReplace, TMPExecType = AlroLio.TMPExecTypeEnum.Replaced }, AlroLio.ExecDupEnum.None);
                // The reject leaves BeforeQty and LeavesQty at 1, so nothing changed, and its Text
                // is expected back as rtnMsg.
                api.raise_OnExecutionReport(new AlroLio.ExecutionReportMessage { OrderID = "A0001", Account = "1234567", Symbol = "TXFL6", Data = "", Text = "price beyond the band",
                    ExecType = AlroLio.ExecTypeEnum.Rejected, OrderStatus = AlroLio.OrderStatusEnum.Rejected, BeforeQty = 1, LeavesQty = 1 }, AlroLio.ExecDupEnum.None);

                Assert.True(ConnectionTests.Pump(() => replies.Count > 0, 5000), "no answer to the amend");
                // The predicate never holds, so the loop runs the full 300 ms; any late second
                // reply lands in replies, and Assert.Single then fails.
                ConnectionTests.Pump(() => false, 300);   // a second answer would come now
                YOrder answer = Assert.Single(replies);
                // The test treats "999" as the reject code handed to the screen.
                Assert.Equal("999", answer.rtnCode);
                Assert.Equal("price beyond the band", answer.rtnMsg);
            }
            finally
            {
                if (speedy != null) speedy.StopASyncThread();
                Global.ASyncController.StopASyncThread();
                Global.ASyncController = savedController;
                Global.frmMain = savedMain;
                Global.swLog = savedLog;
                Global.swTraceLog = savedTrace;
            }
        }

        /// <summary>
        /// The same amend on the foreign order connection (QualeniaComSpeedyII, set up from the web service stand-in's settings as
        /// clsInitial makes it): pending under its order number as ReplaceOrder leaves it, taken as pending and then rejected.
        /// </summary>
        [Fact]
        public void ASpeedyIIAmendThatIsPendingAndThenRejectedReachesTheScreenAsRejected()
        {
            var replies = new List<YOrder>();
            QualeniaComSpeedyII speedy = null;
            // WebServiceDataTests is disposed after main, so its settings stay in place for the
            // whole test.
            using (var ws = new WebServiceDataTests())
            using (var main = new MainFrm())
            try
            {
                var unused = main.Handle;
                Global.frmMain = main;
                Global.ASyncController = new ASyncOrderController();
                // A password is set on Global.Trader before the connection is built.
                Global.Trader.Pwd = "pw";
                speedy = new QualeniaComSpeedyII("0", o => replies.Add(o), main, StreamWriter.Null, "127.0.0.1:1", new Queue());
                var amend = new YOrder { UpdtFlag = YOrder.UpdtFlagEnum.改價, TradeKind = YOrder.TradeKindEnum.期貨, IsForeign = true, OrderNo = "B0001",
                    Symbol = "ESZ5", Side = YOrder.SideEnum.買, Limit = YOrder.LimitEnum.限價, Price = "4990", OrdQty = 1 };
                // This connection tracks pending orders in OrderIDList rather than OrderList.
                lock (speedy.OrderIDList) speedy.OrderIDList.Add("B0001", new SendOrdeInfo(DateTime.Now.ToString("HH:mm:ss"), amend));

                // Here the API object is the FOrderConnection field itself, one level shallower
                // than on QualeniaComSpeedy.
                var api = (AlroLio.OrderConnection)typeof(QualeniaComSpeedyII).GetField("FOrderConnection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(speedy);
                // TransactTime and GatewayData are filled in as well, and the reject's time
                // follows the pending report's.
                api.raise_OnExecutionReport(new AlroLio.ExecutionReportMessage { OrderID = "B0001", Account = "8801234", Symbol = "ESZ5", Data = "", GatewayData = "", Text = "",
                    TransactTime = "101500000", ExecType = AlroLio.ExecTypeEnum.PendingReplace, OrderStatus = AlroLio.OrderStatusEnum.PendingReplace,
                    TMPExecType = AlroLio.TMPExecTypeEnum.Replaced }, AlroLio.ExecDupEnum.None);
                api.raise_OnExecutionReport(new AlroLio.ExecutionReportMessage { OrderID = "B0001", Account = "8801234", Symbol = "ESZ5", Data = "", GatewayData = "", Text = "price beyond the band",
                    TransactTime = "101500100", ExecType = AlroLio.ExecTypeEnum.Rejected, OrderStatus = AlroLio.OrderStatusEnum.Rejected, BeforeQty = 1, LeavesQty = 1 },
                    AlroLio.ExecDupEnum.None);

                Assert.True(ConnectionTests.Pump(() => replies.Count > 0, 5000), "no answer to the amend");
                ConnectionTests.Pump(() => false, 300);   // a second answer would come now
                YOrder answer = Assert.Single(replies);
                Assert.Equal("999", answer.rtnCode);
                Assert.Equal("price beyond the band", answer.rtnMsg);
            }
            finally
            {
                if (speedy != null) speedy.StopASyncThread();
                if (Global.ASyncController != null) Global.ASyncController.StopASyncThread();
            }
        }

        /// <summary>
        /// A foreign order of 5 lots at 4995 on QualeniaComSpeedyII that the exchange fills 2 of at 4990: the trade that reaches the
        /// trade table (ThreadCallBack.PushServerTrade, as the connection hands it on) and the order row carry the 2 lots filled, at 4990.
        /// </summary>
        [Fact]
        public void ASpeedyIIPartialFillOfAForeignOrderRecordsTheLotsFilled()
        {
            string dir = Path.Combine(Path.GetTempPath(), "reportpush-" + Guid.NewGuid().ToString("N"));
            QualeniaComSpeedyII speedy = null;
            // Taken before the try so that finally can reach it.
            var otherMF = (System.Collections.IList)typeof(OIReport).GetField("otherMFSymbol", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            using (var ws = new WebServiceDataTests())
            using (var main = new MainFrm())
            try
            {
                var unused = main.Handle;
                Global.frmMain = main;
                Global.Trader.Pwd = "pw";
                Directory.CreateDirectory(dir);
                MakeReportTables(dir);
                // Unlike the first test, these entries are not checked first; finally removes them
                // outright.
                TMessagePacket.xx避免重複讀取["ESZ5"] = new TMessagePacket();   // the symbol as an earlier look-up left it
                Global.htOIReportSymbol.Add("ESZ5");                             // and an earlier order of it
                otherMF.Add("ESZ5");                                             // and its position's quote request
                DataRow row = Global.OrderTable.NewRow();
                row["network_id"] = "00000002"; row["order_no"] = "B0002"; row["order_date"] = row["reply_date"] = DateTime.Now;
                row["status"] = "委託"; row["batch_no"] = 0; row["acno"] = "8801234"; row["sales_id"] = "0000";
                row["comm_type"] = "F"; row["condition"] = "R"; row["comm_id"] = "ES"; row["comm_id_month"] = "202512";
                row["excercise_price"] = 0; row["cp"] = "F"; row["Sym"] = "ESZ5"; row["bs"] = "B"; row["price"] = 4995;
                row["orig_qty"] = 5; row["change_qty"] = row["trade_qty"] = row["orig_qty2"] = row["change_qty2"] = row["trade_qty2"] = 0;
                row["total_trade_price"] = row["total_trade_price2"] = row["stop_price"] = 0; row["is_foreign"] = true; row["本機"] = true;
                Global.OrderTable.Rows.Add(row);
                // Replies are ignored; this test checks only the tables.
                speedy = new QualeniaComSpeedyII("0", o => { }, main, StreamWriter.Null, "127.0.0.1:1", new Queue());

                var api = (AlroLio.OrderConnection)typeof(QualeniaComSpeedyII).GetField("FOrderConnection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(speedy);
                // 5 lots ordered at 4995; 2 are filled at 4990 (CumQty 2, LastQty 2, LeavesQty 3).
                api.raise_OnExecutionReport(new AlroLio.ExecutionReportMessage { OrderID = "B0002", ExecID = "1", Account = "8801234", Symbol = "ESZ5", Data = "",
                    GatewayData = "", Text = "", TransactTime = "101500000", ExecType = AlroLio.ExecTypeEnum.PartialFill, OrderStatus = AlroLio.OrderStatusEnum.PartiallyFilled,
                    Side = AlroLio.SideEnum.Buy, OrderType = AlroLio.OrderTypeEnum.Limit, Price = 4995, OrderQty = 5, CumQty = 2, LeavesQty = 3, LastPx = 4990, LastQty = 2 },
                    AlroLio.ExecDupEnum.None);

                // There is no Pump before these assertions, so the trade and the order row must be
                // written while raise_OnExecutionReport runs.
                DataRow trade = Assert.Single(Global.TradeTable.Select());
                Assert.Equal(2, Convert.ToInt32(trade["trade_qty"]));
                // 2 lots, not the 5 ordered, is what the fill should add to the order row.
                Assert.Equal(2, Convert.ToInt32(row["trade_qty"]));
                Assert.Equal(4990m, Convert.ToDecimal(trade["price"]));   // the fill's price, not the order's limit
            }
            finally
            {
                if (speedy != null) speedy.StopASyncThread();
                EndReportTables();
                TMessagePacket.xx避免重複讀取.Remove("ESZ5");
                Global.htOIReportSymbol.Remove("ESZ5");
                otherMF.Remove("ESZ5");
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        /// <summary>The local database in dir and the report tables, as the start makes them; the login's commodity (TXFL6) and fee lists.</summary>
        internal static void MakeReportTables(string dir)
        {
            // Climbs parent folders until 008_BRIVATIX/DB appears; if none has it,
            // GetDirectoryName ends at null and Path.Combine throws.
            string src = Here;
            while (!Directory.Exists(Path.Combine(src, "008_BRIVATIX", "DB"))) src = Path.GetDirectoryName(src);
            Directory.CreateDirectory(Path.Combine(dir, "DB"));
            // Only *.sql files are copied into the temp DB folder.
            foreach (string f in Directory.GetFiles(Path.Combine(src, "008_BRIVATIX", "DB"), "*.sql"))
                File.Copy(f, Path.Combine(dir, "DB", Path.GetFileName(f)));
            // Paths are built by appending to BRIVATIXPath, so it must end with a separator.
            Global.BRIVATIXPath = dir + Path.DirectorySeparatorChar;
            Global.xx本日交易日期StringF2 = DateTime.Today.ToString("yyyy/MM/dd");
            Global.Ds = new DataSet();
            // Nulled so that the tables read afterwards are the ones built here, not an earlier
            // test's.
            Global.OrderTable = null;
            Global.TradeTable = null;
            // Connect reports success as a bool, and the setup stops here if the database cannot
            // be opened.
            Assert.True(AccessMDB.Connect(Global.BRIVATIXPath + "DB" + Path.DirectorySeparatorChar + Global.MDBFileName));
            var ini = new clsInitial();
            ini.CreateReportDataSet();
            // The quote and position data sets are built by private methods, reached by
            // reflection.
            typeof(clsInitial).GetMethod("CreateQuoteDataSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ini, null);
            typeof(clsInitial).GetMethod("CreateOIReportDataSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ini, null);
            Global.Ds.Tables.Add("FitxOffsetLog");
            var com = new DataTable("commodity");                     // the login's commodity list (margins)
            foreach (string c in new[] { "commodity", "month", "strike_price", "cp", "commodx" }) com.Columns.Add(c);
            foreach (string c in new[] { "cim", "cim_low", "cmm", "cmm_low" }) com.Columns.Add(c, typeof(int));
            // One row keyed by commodx TXFL6 for FITX 202612, with a strike of "0" and cp F.
            com.Rows.Add("FITX", "202612", "0", "F", "TXFL6", 184000, 0, 141000, 0);
            // The primary key lets the row be found by symbol with Rows.Find.
            com.PrimaryKey = new[] { com.Columns["commodx"] };
            Global.DsCommodity = new DataSet();
            Global.DsCommodity.Tables.Add(com);
            var fee = new DataTable("AccountFee");
            foreach (var c in new[] { "account", "exchange", "commodity", "kind", "commission" }) fee.Columns.Add(c);
            // The first four columns form the key, and commission is data only; the table starts
            // empty.
            fee.PrimaryKey = new[] { fee.Columns[0], fee.Columns[1], fee.Columns[2], fee.Columns[3] };
            Global.DsAccountFee = new DataSet();
            Global.DsAccountFee.Tables.Add(fee);
        }

        /// <summary>The local database that MakeReportTables opened closed, and the commodity view that the report tables left let go.</summary>
        internal static void EndReportTables()
        {
            FieldInfo conn = typeof(AccessMDB).GetField("conn");
            // Disconnect runs only when a connection exists; conn and isConn are then reset
            // directly, so the next Connect starts from nothing.
            if (conn.GetValue(null) != null) AccessMDB.Disconnect();
            conn.SetValue(null, null);
            typeof(AccessMDB).GetField("isConn", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            // Clearing dvCommodity means the next MakeReportTables' commodity table will be read,
            // not this one.
            typeof(lib).GetField("dvCommodity", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }
}
