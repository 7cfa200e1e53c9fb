using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
    // 008's quote and order connections as the program joins them, against the stand-ins:
    // PushServer + libClntDLibR.so → stubs/QuoteServer (a process on a free port, serving quotes.csv);
    // QualeniaComDef/QualeniaCom → 003 DallaTor → stubs/DallaTor → stubs/OrderServer (in-process, port 0, prices.txt);
    // clsInitial.InitTC → 007 TClient → stubs/TClientGateway (in-process, port 0, users.txt).
    // The web service's ServerControl answers reach ByServer through its own cache, as a first lookup leaves them.
    // Order/trade reports on connection 20 are in ReportPushTests. Not covered: TClient's heartbeat (a fixed 30 s
    // timer).
    public class ConnectionTests
    {
        static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Pumps the test thread's messages (the code posts to its form with Invoke/BeginInvoke) until done or the time is up.</summary>
        internal static bool Pump(Func<bool> done, int ms = 10000)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        static Dictionary<string, string> ByServerCache =>
            (Dictionary<string, string>)typeof(ByServer).GetField("Setting", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        static string ByServerKey(string kind, string name) =>
            kind + "," + name + "," + typeof(ByServer).GetField("applyMode", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Mono looks for a DllImport library beside the assembly that imports it; xunit runs a shadow
        /// copy of BRIVATIX.exe, so the native stand-in built into the output folder is copied there too.
        /// </summary>
        internal static void BesideTheProgram(string library)
        {
            string target = Path.Combine(Path.GetDirectoryName(typeof(ClntLib).Assembly.Location), library);
            if (!File.Exists(target)) File.Copy(Path.Combine(Here, library), target);
        }

        internal static bool Accepts(int port)
        {
            try { using (var c = new TcpClient()) { c.Connect(IPAddress.Loopback, port); return true; } }
            catch (SocketException) { return false; }
        }

        /// <summary>
        /// PushServer.RegSym reads each symbol's TMessagePacket; the first lookup goes through CommodxHelper, whose
        /// type initializer needs the commodity list of the login. The packet is put in TMessagePacket's own cache,
        /// as such a lookup leaves it (no afternoon session, so the registration does not depend on the clock).
        /// </summary>
        internal static IDisposable KnownSymbol(string symbol)
        {
            TMessagePacket before;
            bool had = TMessagePacket.xx避免重複讀取.TryGetValue(symbol, out before);
            TMessagePacket.xx避免重複讀取[symbol] = new TMessagePacket();
            return new Undo(() => { if (had) TMessagePacket.xx避免重複讀取[symbol] = before; else TMessagePacket.xx避免重複讀取.Remove(symbol); });
        }

        sealed class Undo : IDisposable
        {
            readonly System.Action undo;
            public Undo(System.Action undo) { this.undo = undo; }
            public void Dispose() => undo();
        }

        internal static Process StartQuoteServer(int port)
        {
            var server = Process.Start(new ProcessStartInfo("mono", "QuoteServer.exe --data quotes.csv --interval 100 " + port)
            { WorkingDirectory = Here, UseShellExecute = false, RedirectStandardOutput = true });
            server.OutputDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            if (!Pump(() => Accepts(port) || server.HasExited) || server.HasExited) { StopQuoteServer(server); Assert.True(false, "QuoteServer did not start on " + port); }
            return server;
        }

        internal static void StopQuoteServer(Process server)
        {
            if (!server.HasExited) server.Kill();
            server.WaitForExit(5000);
            server.Dispose();
        }

        /// <summary>Stops PushServer as MainFrm does on closing (Stop, Quit) and waits for its worker thread.</summary>
        internal static void StopPushServer()
        {
            if (Global.clsPushServer == null) return;
            Global.clsPushServer.Stop();
            Global.clsPushServer.Quit();
            // the worker thread (not a background thread) ends once YesClntRun2 returns
            var conns = (System.Collections.SortedList)typeof(PushServer).GetField("listConnectServer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Global.clsPushServer);
            var conn = conns[10];
            var worker = conn == null ? null : (Thread)conn.GetType().GetField("thdProcess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(conn);
            Global.clsPushServer = null;
            Assert.True(worker == null || worker.Join(5000), "quote worker still running after Quit");
        }

        /// <summary>
        /// Runs a test of PushServer's quote connection 10 against a QuoteServer on a free port (handed to the test in
        /// a box, so that it can restart it): Global.clsPushServer on a form, with the callback, and connection 10
        /// added but not connected; the symbol is known. Afterwards both are stopped and what was changed put back.
        /// </summary>
        static void OnQuoteConnection(string symbol, PushServerCallBackFunc callBack, Action<int, Process[]> test)
        {
            int port = FreePort();
            var server = new[] { StartQuoteServer(port) };
            var form = new Form();
            var unused = form.Handle;
            var oldLog = Global.swLog;
            Global.swLog = StreamWriter.Null;
            var known = KnownSymbol(symbol);
            try
            {
                BesideTheProgram("libClntDLibR.so");
                Global.clsPushServer = new PushServer(form, callBack, "0A0B1234", "");
                Global.clsPushServer.AddConnect(PushServer.ConnectTypeEnum.Market, 10, new[] { "127.0.0.1" }, new[] { port });
                test(port, server);
            }
            finally
            {
                try { StopPushServer(); }
                finally
                {
                    StopQuoteServer(server[0]);
                    form.Dispose();
                    Global.swLog = oldLog;
                    known.Dispose();
                }
            }
        }

        [Fact]
        public void QuoteSubscriptionThroughPushServerDeliversTheDataFilePrice()
        {
            var l1 = new List<YesClntSymL1>();
            var best = new List<YesClntSymBestV2>();
            var ticks = new List<YesClntSymTS>();
            bool loggedOn = false;
            OnQuoteConnection("TXFL5", (id, type, item) =>
            {
                if (type == ClntLib.CbTypeLogin) loggedOn = true;
                if (type == ClntLib.MsgTypeL1Info) l1.Add((YesClntSymL1)item);
                if (type == ClntLib.MsgTypeBestQt) best.Add((YesClntSymBestV2)item);
                if (type == ClntLib.MsgTypeTSTick) ticks.Add((YesClntSymTS)item);
            }, (port, server) =>
            {
                Global.clsPushServer.ConnectServer(10);
                Assert.True(Pump(() => loggedOn), "no logon on connection 10");

                var txf = new[] { new YesClntSym(1, "TXFL5") };
                Global.clsPushServer.RegSymL1(10, txf);
                Global.clsPushServer.RegSymBest(10, txf);
                Global.clsPushServer.RegSymTS(10, txf);
                Assert.True(Pump(() => l1.Exists(q => q.Sym.Sym == "TXFL5") && best.Count > 0 && ticks.Count > 0), "level 1 / best five / ticks of TXFL5 missing");

                // quotes.csv: TXFL5 reference 22000, limits 24200/19800, trades at 22015, 22020, 22008,
                // each with five bids one tick apart below the trade price - 1 and five asks above it + 1.
                var q1 = l1.Find(q => q.Sym.Sym == "TXFL5");
                Assert.Equal(10, q1.PrcUnit);
                Assert.Equal(22000, q1.RefPrc);
                Assert.Equal(24200, q1.TopPrc);
                Assert.Equal(19800, q1.BtmPrc);
                Assert.Contains(q1.Prc, new[] { 22000, 22015, 22020, 22008 });

                var b = best[0];
                Assert.Equal("TXFL5", b.Sym.Sym);
                Assert.Contains(b.Bid[0].Prc, new[] { 22014, 22019, 22007 });
                Assert.Equal(b.Bid[0].Prc + 2, b.Ask[0].Prc);
                Assert.Equal(b.Bid[0].Prc - 4, b.Bid[4].Prc);
                Assert.Equal(b.Ask[0].Prc + 4, b.Ask[4].Prc);

                var t = ticks[0];
                Assert.Equal("TXFL5", t.Sym.Sym);
                Assert.Equal(1, t.TSCnt);
                Assert.Contains(t.TS[0].Prc, new[] { 22015, 22020, 22008 });
            });
        }

        // The best five as ThreadCallBack.PushServerBestOrder keeps them: an update that is no reset (Mask bit 1
        // clear) carries a level's changed fields only, and the level keeps the others.
        [Fact]
        public void BestFiveUpdateKeepsTheFieldsItDoesNotCarry()
        {
            var ds = Global.Ds; var dsBest = Global.DsBestOrder; var dsOption = Global.DsOptionQuote; var dsTS = Global.DsTS;
            try
            {
                Global.Ds = new System.Data.DataSet();
                typeof(clsInitial).GetMethod("CreateQuoteDataSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new clsInitial(), null);
                var item = new YesClntSymBestV2 { Sym = new YesClntSym(1, "TXFL5"), Mask = 2, PrcUnit = (char)10, BidCnt = 1, AskCnt = 1, Bid = new YesClntBest[10], Ask = new YesClntBest[10] };
                item.Bid[0] = new YesClntBest { Mask = 0x30000, Prc = 22014, Sz = 3 };
                item.Ask[0] = new YesClntBest { Mask = 0x30000, Prc = 22016, Sz = 4 };
                ThreadCallBack.PushServerBestOrder(item);
                item.Bid[0] = new YesClntBest { Mask = 0x20000, Sz = 5 };           // only the bid size changed
                item.Ask[0] = new YesClntBest();
                ThreadCallBack.PushServerBestOrder(item);

                var level = Global.DsBestOrder.Tables["BestOrder"].Rows.Find(new object[] { "TXFL5", 0 });
                Assert.Equal(new object[] { 22014.0, 5, 22016.0, 4 }, new[] { level["BidPrc"], level["BidSz"], level["AskPrc"], level["AskSz"] });
            }
            finally
            {
                Global.Ds = ds; Global.DsBestOrder = dsBest; Global.DsOptionQuote = dsOption; Global.DsTS = dsTS;
            }
        }

        [Fact]
        public void QuoteConnectionComesBackWithItsSubscriptionAfterTheServerDrops()
        {
            var l1 = new List<YesClntSymL1>();
            int logons = 0;
            OnQuoteConnection("TXFL5", (id, type, item) =>
            {
                if (type == ClntLib.CbTypeLogin) logons++;
                if (type == ClntLib.MsgTypeL1Info) l1.Add((YesClntSymL1)item);
            }, (port, server) =>
            {
                Global.clsPushServer.ConnectServer(10);
                Assert.True(Pump(() => logons == 1), "no logon on connection 10");
                Global.clsPushServer.RegSymL1(10, new[] { new YesClntSym(1, "TXFL5") });
                Assert.True(Pump(() => l1.Count > 0), "no level-1 quote");

                StopQuoteServer(server[0]);
                server[0] = StartQuoteServer(port);
                l1.Clear();
                // clsMarket retries 3 s after the drop, logs on again and registers TXFL5 again
                Assert.True(Pump(() => logons == 2 && l1.Exists(q => q.Sym.Sym == "TXFL5"), 15000), "no quotes after the server came back");
            });
        }

        // [7405] with a CME contract: the foreign connection 12 connects on its first registration, so its quote is
        // asked for before the logon and waits in the table; the logon's completion (MarketCmdDoneCallBack) sends it.
        // Connection 10 queues the same way, without connecting itself.
        [Fact]
        public void QuoteAskedForBeforeTheLogonIsSentOnceLoggedOn()
        {
            var l1 = new List<YesClntSymL1>();
            OnQuoteConnection("ESZ5", (id, type, item) =>
            {
                if (type == ClntLib.MsgTypeL1Info) l1.Add((YesClntSymL1)item);
            }, (port, server) =>
            {
                Global.clsPushServer.RegSymL1(10, new[] { new YesClntSym(0, "ESZ5") });
                Global.clsPushServer.ConnectServer(10);
                Assert.True(Pump(() => l1.Exists(q => q.Sym.Sym == "ESZ5")), "no level-1 quote of ESZ5 after the logon");
            });
        }
            /// <summary>
        /// Runs QualeniaComDef's order thread (as clsInitial's domestic order host does) against an
        /// OrderServer on a free port, queues the orders as YOrder.SendOrder does, and returns what
        /// reached the order callback (ThreadCallBack.SocketOrder's place), in arrival order.
        /// </summary>
        static List<YOrder> SendOrders(bool sync, params Func<YOrder, YOrder>[] orders) => SendOrders(sync, true, orders);

        static List<YOrder> SendOrders(bool sync, bool hostUp, params Func<YOrder, YOrder>[] orders)
        {
            var server = new OrderServer.Server(Path.Combine(Here, "prices.txt"));
            int port = FreePort();
            bool listening = hostUp;
            if (hostUp) server.Start(IPAddress.Loopback, port);
            var form = new Form();
            var unused = form.Handle;
            var replies = new List<YOrder>();
            var oldSync = Global.使用元大同步下單;
            var oldAccounts = Global.DsAccount;
            var trader = SaveTrader();
            var oldController = Global.ASyncController;
            QualeniaComDef def = null;
            try
            {
                Global.使用元大同步下單 = sync;
                Global.Trader.Id = "T0001";
                Global.Trader.Pwd = "pw";
                Global.ASyncController = new ASyncOrderController();
                Global.DsAccount = Accounts();

                def = new QualeniaComDef(o => replies.Add(o), form, StreamWriter.Null, new[] { "127.0.0.1:" + port });
                def.AddThread(1);
                if (!hostUp)
                {
                    Assert.True(Pump(() => def.clsQualeniaCom[0].IsConnected(), 500) == false); // the thread's first logon finds no host
                    server.Start(IPAddress.Loopback, port);
                    listening = true;
                }
                int n = 0;
                foreach (var o in orders)
                {
                    lock (def.queQualeniaCom) def.queQualeniaCom.Enqueue(o(replies.LastOrDefault()));
                    def.clsQualeniaCom[0].Set();
                    n++;
                    Assert.True(Pump(() => replies.Count >= n), "no answer to order " + n);
                }
                Pump(() => false, 300); // a second answer to the same order would come now
                return replies;
            }
            finally
            {
                if (def != null) def.StopThread();
                form.Dispose(); // the order thread also ends when its form's handle is gone
                if (listening) server.Stop();
                Global.ASyncController.StopASyncThread();
                Global.ASyncController = oldController;
                Global.使用元大同步下單 = oldSync;
                Global.DsAccount = oldAccounts;
                RestoreTrader(trader);
            }
        }

        static YOrder Order(string clOrdId, ushort qty, string price = "22000") => new YOrder
        {
            UpdtFlag = YOrder.UpdtFlagEnum.新增,
            TradeKind = YOrder.TradeKindEnum.期貨,
            Commodity = "TXF",
            MaturityYearMonth = "202506",
            Symbol = "TXFF5",
            Side = YOrder.SideEnum.買,
            Limit = YOrder.LimitEnum.限價,
            Price = price,
            OrdQty = qty,
            TmInForce = YOrder.TmInForceEnum.ROD,
            OrderKind = YOrder.OrderKindEnum.新倉,
            Account = "1234567",
            SalesID = "0000",
            ClOrdID = clOrdId,
        };

        [Fact]
        public void SyncOrderIsNumberedByTheOrderHostAndAnOversizedOneRefused()
        {
            var replies = SendOrders(true, _ => Order("F0000001", 1), _ => Order("F0000002", 101));

            Assert.Equal("0", replies[0].rtnCode);
            Assert.Equal("1", replies[0].rtnOrderNo);
            Assert.Equal(YOrder.UpdtFlagEnum.新增, replies[0].rtnUpdtFlag);
            Assert.Equal(YOrder.OrderKindEnum.新倉, replies[0].rtnOrderKind);
            Assert.Equal(1, replies[0].rtnAftQty);

            // prices.txt: maxqty=100 → code 102 with the host's message
            Assert.Equal("102", replies[1].rtnCode);
            Assert.Contains("101", replies[1].rtnMsg);
        }

        [Fact]
        public void OrderHostUnreachableAtStartIsConnectedAgainBeforeTheOrder()
        {
            var replies = SendOrders(true, false, _ => Order("F0000001", 1));

            Assert.Equal("0", replies[0].rtnCode);
            Assert.Equal("1", replies[0].rtnOrderNo);
        }

        [Fact]
        public void SyncCancelTakesTheWorkingOrderOff()
        {
            var replies = SendOrders(true, _ => Order("F0000001", 2, "21900"), working =>
            {
                var cancel = Order("F0000002", 2, "21900");
                cancel.UpdtFlag = YOrder.UpdtFlagEnum.刪單;
                cancel.OrderNo = working.rtnOrderNo;
                return cancel;
            });

            Assert.Equal("0", replies[0].rtnCode); // a buy below the reference price stays working
            Assert.Equal(2, replies[0].rtnAftQty);
            Assert.Equal("0", replies[1].rtnCode);
            Assert.Equal(YOrder.UpdtFlagEnum.刪單, replies[1].rtnUpdtFlag);
            Assert.Equal(2, replies[1].rtnBefQty);
            Assert.Equal(0, replies[1].rtnAftQty);
        }

        [Fact]
        public void SyncChangePriceReachesTheOrderHost()
        {
            var replies = SendOrders(true, _ => Order("F0000001", 2, "21900"), working =>
            {
                var change = Order("F0000002", 2, "21950");
                change.UpdtFlag = YOrder.UpdtFlagEnum.改價;
                change.OrderNo = working.rtnOrderNo;
                return change;
            });

            Assert.Equal("0", replies[1].rtnCode);
            Assert.Equal(2, replies[1].rtnAftQty); // still below the reference price: working
        }

        [Fact]
        public void SyncSellQuoteSendsEachQuantityWithItsPrice()
        {
            var replies = SendOrders(true, _ =>
            {
                var quote = Order("F0000001", 1, "22100");   // the sell side: 1 at 22100
                quote.TradeKind = YOrder.TradeKindEnum.期貨報價;
                quote.Side = YOrder.SideEnum.賣;
                quote.TmInForce = YOrder.TmInForceEnum.QUO;
                quote.Price2 = "21900";                      // the buy side: 3 at 21900
                quote.OrdQty2 = 3;
                return quote;
            });

            Assert.Equal("0", replies[0].rtnCode);
            Assert.Equal(3, replies[0].rtnAftQty); // the host acknowledges the quote with its bid leg
        }

        [Fact]
        public void AsyncOrdersAreEachAnsweredOnceThroughOnOrderAck()
        {
            // one accepted, then refusals: a refusal can arrive before Send has returned
            var orders = new List<Func<YOrder, YOrder>> { _ => Order("F0000001", 1) };
            for (int i = 2; i <= 20; i++) { string id = "F00000" + i.ToString("00"); orders.Add(_ => Order(id, 101)); }
            var replies = SendOrders(false, orders.ToArray());

            Assert.Equal("0", replies[0].rtnCode);
            Assert.Equal("1", replies[0].rtnOrderNo);
            Assert.Equal("102", replies[1].rtnCode);
            Assert.Contains("101", replies[1].rtnMsg);
            Assert.Equal(orders.Count, replies.Count);
        }

        [Fact]
        public void InitTCLogsOnToTheGatewayWithTheTraderKeyAndCarriesTheProgramsOrder()
        {
            var gateway = new TClientGateway.Gateway(0, Path.Combine(Here, "users.txt"));
            gateway.Start();
            string key = ByServerKey("期信", "QueuePath");
            var trader = SaveTrader();
            var oldAccounts = Global.DsAccount;
            var oldLogDir = Global.LogDirectory;
            string logDir = Path.Combine(Path.GetTempPath(), "ConnectionTests-" + Guid.NewGuid().ToString("N"));
            var events = new System.Collections.Concurrent.BlockingCollection<string>();
            var status = UISetting.ServerStatus.serverStatusList;
            var oldStatus = status.ToList();
            try
            {
                ByServerCache[key] = "127.0.0.1:" + gateway.Port; // ServerControl 期信/QueuePath
                Global.Trader.Key = "T0001";                       // users.txt: T0001 T0001
                Global.Trader.Id = "T0001";
                Global.LogDirectory = logDir + Path.DirectorySeparatorChar;
                Global.DsAccount = Accounts();

                new clsInitial().InitTC();
                Assert.True(Global.isTClient);
                Global.TC.TClientEvent += x => events.Add(x); // the logon answer comes after a 100 ms pause in OnConnect
                Assert.True(Next(events, "<RETC>0004</RETC>") != null, "no logon");

                var order = Order("F0000001", 1);
                order.SendOrderMSMQ();
                var ack = Next(events, "<RETC>0015</RETC>");
                Assert.True(ack != null, "order not accepted");
                Assert.Contains("|00000000|", ack);
                var report = Next(events, "<TASK>ORpt</TASK>");
                Assert.True(report != null, "no order report");
                Assert.Contains("<SYMB>TXFF5</SYMB>", report);
            }
            finally
            {
                if (Global.TC != null) Global.TC.SetTClientLogout();
                gateway.Stop();
                if (TClient.Connection.swOrderLog != null) { TClient.Connection.swOrderLog.Close(); TClient.Connection.swOrderLog = null; }
                Global.TC = null;
                Global.isTClient = false;
                ByServerCache.Remove(key);
                status.Clear();
                status.AddRange(oldStatus); // InitTC records "下單使用1"
                RestoreTrader(trader);
                Global.DsAccount = oldAccounts;
                Global.LogDirectory = oldLogDir;
                if (Directory.Exists(logDir)) Directory.Delete(logDir, true);
            }
        }

        // GWMktAPV2, the MelvoTra control's quote source behind RegGWQuoteControl, against stubs/QuoteServer: once
        // DelMktReg has taken the symbol off, no quote of it comes.
        [Fact]
        public void KwayQuoteSourceDelMktRegStopsTheSymbolsQuotes()
        {
            int port = FreePort();
            var server = StartQuoteServer(port);
            var form = new Form();
            var unused = form.Handle;
            var ax = new AxCynoLin.AxMelvoTra();
            try
            {
                form.Controls.Add(ax);                             // as GWMktAPV2's constructor adds it
                // the constructor's own set-up would install the control first (RegisterGWMktAP downloads it)
                var kw = (GWMktAPV2)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(GWMktAPV2));
                typeof(GWMktAPV2).GetField("axMelvoTra1", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(kw, ax);
                int status = 0, quotes = 0;
                ax.OnMktStatusChange += (s, e) => status = e.status;
                ax.OnGetMktAll += (s, e) => { if (e.symbol == "TXFL6") quotes++; };
                ax.SetMktLogon("BRIVATIX10test", "", "127.0.0.1", port.ToString(), 1);
                Assert.True(Pump(() => status == 2), "no logon");
                Assert.Equal(0, kw.AddMktReg("TXFL6", "4"));
                Assert.True(Pump(() => quotes > 1), "no quote of TXFL6");

                Assert.Equal(0, kw.DelMktReg("TXFL6"));
                Pump(() => false, 500);                            // what was already on its way
                int seen = quotes;
                Pump(() => false, 1500);
                Assert.Equal(seen, quotes);
            }
            finally
            {
                form.Dispose();
                StopQuoteServer(server);
            }
        }

        // BradeRia, the foreign quote source, with a bond future as its RegSymbol keeps it (US: prices in 32nds): the
        // feed's indicative price is pushed in the same 32nds form as its trade price, 120 8/32 as 120.08.
        [Fact]
        public void BradeRiaPushesABondFuturesIndicativePriceIn32nds()
        {
            var pushed = new List<YesClntSymL1>();
            MainFrm frmMain = Global.frmMain;
            var known = KnownSymbol("USZ5");
            using (var main = new MainFrm())
            {
                try
                {
                    var unused = main.Handle;
                    Global.frmMain = main;
                    // the constructor would connect to the feed first; its fields are set as it leaves them
                    var sw = (BradeRia)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(BradeRia));
                    Action<string, object> set = (f, v) => typeof(BradeRia).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sw, v);
                    set("L1Array", new Dictionary<string, QuoteInfo>());
                    set("FConnection", new MelvoTra.QuoteConnection());
                    set("L1Even", new L1Change(l1 => pushed.Add(l1)));
                    sw.IsContractDownloadCompleted = true;
                    BradeRia.YU2SW_SymList["USZ5"] = new MelvoTra.SecurityDefinition { Exchange = "CBOT", Symbol = "USZ5", ProductID = "US", Tick = 0.03125 };
                    sw.RegSymbol(12, new[] { new YesClntSym(1, "USZ5") }, ClntLib.CmdType_MarketRegSymL1);

                    typeof(BradeRia).GetMethod("F_OnMatchInfo成交", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sw,
                        new object[] { new MelvoTra.Match { Symbol = "USZ5", MatchPx = 120.25, MatchQty = 1, TotalMatchQty = 1, MatchTime = "08:30:00.000" } });
                    typeof(BradeRia).GetMethod("F_OnIExInfo試撮", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sw,
                        new object[] { new MelvoTra.IEPxInfo { Symbol = "USZ5", IEPx = 120.25, IEQty = 2, IEPxTime = "08:31:00.000" } });
                    Assert.True(Pump(() => pushed.Count == 2), "no quote pushed");
                    Assert.Equal(new[] { 120080, 120080 }, pushed.Select(q => q.Prc).ToArray());
                }
                finally
                {
                    Global.frmMain = frmMain;
                    BradeRia.YU2SW_SymList.Remove("USZ5");
                    known.Dispose();
                }
            }
        }

        static string Next(System.Collections.Concurrent.BlockingCollection<string> events, string part)
        {
            var sw = Stopwatch.StartNew();
            string ev;
            while (events.TryTake(out ev, Math.Max(0, 5000 - (int)sw.ElapsedMilliseconds)))
                if (ev.Contains(part)) return ev;
            return null;
        }

        static object[] SaveTrader()
        {
            var t = typeof(Global.Trader);
            return new[] { "_Id", "IdCode", "_Key", "KeyCode", "Pwd" }.Select(f => t.GetField(f, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).ToArray();
        }

        static void RestoreTrader(object[] saved)
        {
            var t = typeof(Global.Trader);
            var names = new[] { "_Id", "IdCode", "_Key", "KeyCode", "Pwd" };
            for (int i = 0; i < names.Length; i++) t.GetField(names[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, saved[i]);
        }

        /// <summary>The account table as the web service's Initial/Account fills it (only the columns an order reads).</summary>
        static System.Data.DataSet Accounts()
        {
            var accounts = new System.Data.DataSet();
            accounts.Tables.Add("Account");
            foreach (var c in new[] { "account", "branch", "branch_full" }) accounts.Tables[0].Columns.Add(c);
            accounts.Tables[0].Rows.Add("1234567", "F00", "F000000");
            return accounts;
        }
    }
}
