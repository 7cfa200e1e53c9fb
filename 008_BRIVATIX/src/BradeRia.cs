/*
 * Connects to the BradeRia quote feed through MelvoTra's QuoteConnection. It turns the feed's
 * contract list into local symbol maps and commodity DataTables, and converts trade, book and
 * snapshot events into the application's L1 and L2 quote records. Startup is a chain of callbacks:
 * the constructor resolves host and port and starts a thread that connects, F_OnConnected logs on,
 * and F_OnLogonReply requests the contract download. F_OnContractDownloadCompleted取商品 then fills
 * YU2SW_SymList and sets IsContractDownloadCompleted, which RegSymbol waits for before it
 * subscribes anything. L1Array maps each feed symbol to its QuoteInfo and is the lock shared by
 * the subscribe code and every data handler. Handlers scale feed prices to integers with the
 * QuoteInfo's PrcUnit, after rewriting bond-future prices in 32nds form, and hand the records to
 * the UI thread through Global.frmMain.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using MelvoTra;

namespace BRIVATIX
{
    public class BradeRia
    {
        /// <summary>
        /// Set to true whenever an instance is constructed.
        /// </summary>
        public static bool IsSWConnection = false;
        /// <summary>
        /// Created inside the connect thread, so it stays null until that thread runs. Close sets
        /// it back to null, and that also stops F_OnDisconnected from reconnecting.
        /// </summary>
        private QuoteConnection FConnection;
        /// <summary>
        /// Bound in the constructor to ThreadCallBack push methods. The handlers only pass these
        /// delegates to Global.frmMain, so every push runs on the UI thread.
        /// </summary>
        private L1Change L1Even;
        private L2Change L2Even;
        /// <summary>
        /// Thread that creates and connects FConnection. It is a foreground thread, so while it
        /// runs it keeps the process alive.
        /// </summary>
        private Thread ThreadMcastF;
        /// <summary>
        /// Exchange name pairs. Element 1 is the name the feed uses and element 0 its paired name.
        /// ExchangeS2Y and ExchangeY2S scan this list linearly, one in each direction.
        /// </summary>
        private static List<string[]> Y2SExch = new List<string[]>() { new string[] { "SIMEX", "SGX" }, new string[] { "TOCOM", "TCE" }, new string[] { "HKFE", "HKEx" }, new string[] { "LIFFE", "LIF" }, new string[] { "EUREX", "EUX" } };
        /// <summary>
        /// Option products accepted from the feed, keyed by ProductID. Element 0 is display text.
        /// Element 1 is a number string, and element 2 is how many trailing characters RegSymbol
        /// strips from it to get a multiplier; element 2 also becomes point_num in the commodity
        /// tables. Option products missing from this map are dropped during contract download.
        /// </summary>
        public static Dictionary<string, string[]> map_外選中文及乘數 = new Dictionary<string, string[]>() { { "YM_O", new string[] { "小道瓊選", "1", "0" } }, { "GDAX_O", new string[] { "DAX指選", "10", "1" } }, { "OTX", new string[] { "歐台選", "10", "1" } }, { "OTX1", new string[] { "歐台選1", "10", "1" } }, { "OTX2", new string[] { "歐台選2", "10", "1" } }, { "OTX4", new string[] { "歐台選4", "10", "1" } }, { "OTX5", new string[] { "歐台選5", "10", "1" } }, { "STXE_O", new string[] { "藍籌50指選", "10", "1" } }, { "EW_O", new string[] { "小SP指選月底選", "100", "2" } }, 
            { "ES1W_O", new string[] { "小SP指選W1", "100", "2" } }, { "ES2W_O", new string[] { "小SP指選W2", "100", "2" } }, { "ES3W_O", new string[] { "小SP指選W3", "100", "2" } }, { "ES4W_O", new string[] { "小SP指選W4", "100", "2" } }, { "ES_O", new string[] { "小SP指選", "100", "2" } }, { "GC_O", new string[] { "黃金選", "10", "1" } }, { "CL_O", new string[] { "輕原油選", "100", "2" } }, { "C_O", new string[] { "玉米選", "1000", "3" } }, { "W_O", new string[] { "小麥選", "1000", "3" } }, { "S_O", new string[] { "黃豆選", "1000", "3" } }, { "SI_O", new string[] { "白銀選", "1000", "3" } }, { "ADU_O", new string[] { "澳幣選", "10", "1" } }, { "GBU_O", new string[] { "英鎊選", "1", "0" } }, { "CAU_O", new string[] { "加幣選", "10", "1" } }, { "EUU_O", new string[] { "歐元選", "10", "1" } }, { "JPU_O", new string[] { "日元選", "10", "1" } } };
        /// <summary>
        /// Maps a client-side symbol to its SecurityDefinition. It is filled during contract
        /// download, and the first definition seen for a symbol wins. RegSymbol subscribes only
        /// symbols found here.
        /// </summary>
        public static Dictionary<string, MelvoTra.SecurityDefinition> YU2SW_SymList = new Dictionary<string, MelvoTra.SecurityDefinition>();
        /// <summary>
        /// Defaults only; the constructor overwrites both host and port from server configuration.
        /// </summary>
        private string BradeRiaIP = "203.0.113.10";
        private int BradeRiaPort = 34567;
        /// <summary>
        /// Maps a feed symbol to its QuoteInfo. When the SymbolAM form is subscribed, the same
        /// QuoteInfo is stored under both keys. The map is also the lock object for all access in
        /// this class. The handlers look symbols up with the indexer, so an event for a symbol with
        /// no entry throws.
        /// </summary>
        private Dictionary<string, QuoteInfo> L1Array = new Dictionary<string, QuoteInfo>(1024);
        private Dictionary<string, MelvoTra.SecurityDefinition> _TradeSymbolList = new Dictionary<string, MelvoTra.SecurityDefinition>();
        private Dictionary<string, MelvoTra.SecurityDefinition> _BraderiaSymbolList = new Dictionary<string, MelvoTra.SecurityDefinition>();
        public bool is使用國內報價;
        public bool is使用國外報價;
        /// <summary>
        /// Set at the very end of the contract download. RegSymbol polls it, and F_OnLogonReply
        /// checks it so that a reconnect resubscribes rather than downloading again.
        /// </summary>
        public bool IsContractDownloadCompleted;

        /// <summary>
        /// Resolves the endpoint, binds the push delegates and starts the connect thread. The rest
        /// of startup happens in the connection callbacks.
        /// </summary>
        public BradeRia()
        {
            IsSWConnection = true;
            Global.UseForeignCrossFuture = true;//星願下午盤有夜盤
            // The per-trader server lookup is tried first. The switch below is only a fallback for
            // when that lookup returns nothing.
            BradeRiaIP = ByServer.GetServerIP("BradeRia", Global.Trader.Key);
            BradeRiaPort = 34567;
            if (BradeRiaIP == "")
            {
                // Modes 0, 4, 1, K and R read the internal configuration entry, choosing its
                // section by FunctionGroup; every other mode reads the external entry.
                // F_OnConnected branches on the same set of modes to pick the connection type.
                switch (Global.AppConfigMode)
                {
                    case "0":
                    case "4":
                    case "1":
                    case "K":
                    case "R":
                        {
                            if (Global.FunctionGroup == "期貨自營")
                            {
                                BradeRiaIP = ByServer.Get("內部BradeRia報價v2", "自營");                                    
                            }
                            else
                            {
                                BradeRiaIP = ByServer.Get("內部BradeRia報價v2", "IDC");                                    
                            }
                        }
                        break;
                    default:
                        {
                            BradeRiaIP = ByServer.Get("外部BradeRia報價v2", "IDC");
                        }
                        break;
                }

            }
            Logger.TraceLogFlush("BradeRia Start " + BradeRiaIP);
            // The value is a comma-separated list of host:port entries, and only the first entry
            // is used. For example "h1:34567,h2:34568" yields host h1 and port 34567. An entry
            // without ':' makes the port lookup throw here, inside the constructor.
            string[] strS = BradeRiaIP.Split(',');
            BradeRiaIP = strS[0].Split(':')[0];
            BradeRiaPort = Convert.ToInt32(strS[0].Split(':')[1]);
            L1Even += new L1Change(ThreadCallBack.PushServerQuote);
            L2Even += new L2Change(ThreadCallBack.PushServerBestOrder);
            // The event handlers are attached before Connect so that the connect and logon
            // callbacks cannot fire unhandled. Until this lambda runs, FConnection is null.
            ThreadMcastF = new Thread(() =>
            {

                FConnection = new QuoteConnection();
                FConnection.OnLogonReply += new IQuoteConnectionEvents_OnLogonReplyEventHandler(F_OnLogonReply);
                FConnection.OnConnected += new IQuoteConnectionEvents_OnConnectedEventHandler(F_OnConnected);
                FConnection.OnDisconnected += new IQuoteConnectionEvents_OnDisconnectedEventHandler(F_OnDisconnected);
                FConnection.OnContractDownloadCompleted += new IQuoteConnectionEvents_OnContractDownloadCompletedEventHandler(F_OnContractDownloadCompleted取商品);
                FConnection.OnRecover += new IQuoteConnectionEvents_OnRecoverEventHandler(F_OnRecover快照);
                FConnection.OnIEPxInfo += new IQuoteConnectionEvents_OnIEPxInfoEventHandler(F_OnIExInfo試撮);
                FConnection.OnOpeningInfo += new IQuoteConnectionEvents_OnOpeningInfoEventHandler(F_OnOpeningInfo開盤);
                FConnection.OnMatchInfo += new IQuoteConnectionEvents_OnMatchInfoEventHandler(F_OnMatchInfo成交);
                FConnection.OnOrderBookData += new IQuoteConnectionEvents_OnOrderBookDataEventHandler(F_OnOrderBookData五檔);
                FConnection.OnDayHighLow += new IQuoteConnectionEvents_OnDayHighLowEventHandler(F_OnDayHighLow當日高低);
                // Create2 and UseTAIFEXCT configure the connection before the first Connect. This
                // first call passes 30 as its last argument, while reconnects in F_OnDisconnected
                // pass 2.
                FConnection.Create2("", true);
                FConnection.UseTAIFEXCT(false);
                FConnection.Connect(BradeRiaIP, BradeRiaPort, 30);
            });

            // Foreground thread with above-normal priority; the name identifies it in debuggers.
            ThreadMcastF.IsBackground = false;
            ThreadMcastF.Name = "BradeRia";
            ThreadMcastF.Priority = ThreadPriority.AboveNormal;
            ThreadMcastF.Start();

        }


        /// <summary>
        /// Runs after every logon. The first time, it asks for the contract list. Once the list is
        /// loaded, as after a reconnect, it resubscribes everything in L1Array instead. LogonResult
        /// is not examined.
        /// </summary>
        private void F_OnLogonReply(string ReplyString, EnumLogonResult LogonResult)
        {
            Logger.TraceLogFlush("BradeRia OnLogonReply & DownloadContract");
            if (IsContractDownloadCompleted)
            {
                Logger.TraceLogFlush("SW 已下載過商品，直接重新註冊");
                ReRegSymbol();
            }
            else
            {
                FConnection.DownloadContract();
            }
        }

        /// <summary>
        /// Unsubscribes and disconnects before clearing FConnection; once FConnection is null, a
        /// later disconnect event no longer reconnects. The thread is then aborted, given half a
        /// second to end, and interrupted if it has not.
        /// </summary>
        public void Close()
        {
            FConnection.UnsubscribeAll();
            FConnection.Disconnect();
            FConnection = null;
            Logger.TraceLogFlush("BradeRia Disconnect");


            if (ThreadMcastF != null)
            {
                ThreadMcastF.Abort();
                if (!ThreadMcastF.Join(500)) ThreadMcastF.Interrupt();
                ThreadMcastF = null;
            }
        }

        /// <summary>
        /// Rewrites a decimal bond price as whole points plus a count of 32nds written as two
        /// decimal digits. Example: for 132.5 the fraction 0.5 divided by 0.03125 is 16, giving
        /// 132.16. For 132.015625 the fraction is half a 32nd, giving 132.005. It is applied to
        /// tick sizes at download and to every bond price before scaling by PrcUnit.
        /// </summary>
        public double C外期債券10進轉32進(double colValue)
        {
            double num = colValue;
            double num2 = Math.Truncate(num);
            double num3 = num - num2;
            return num2 + ((num3 / 0.03125) / 100.0);
        }
        #region 外盤重新註冊全日盤及上下午盤
        /// <summary>
        /// Resubscribes every L1Array entry after a logon that follows a reconnect, using each
        /// entry's current 商品代碼. A QuoteInfo stored under both its plain and SymbolAM keys is
        /// visited once per key.
        /// </summary>
        private void ReRegSymbol()
        {
            lock (L1Array)
            foreach (QuoteInfo q in L1Array.Values)
            {
                Logger.TraceLog("SW ReReg ", q.交易所代碼, q.商品代碼);
                // Entries with no exchange code were stored but never subscribed, so they are
                // skipped here as well.
                if (q.交易所代碼 == "") continue;

                FConnection.Unsubscribe(q.交易所代碼, q.商品代碼);
                FConnection.Subscribe(q.交易所代碼, q.商品代碼, EnumSubscribeType.STANDARD);

            }
        }

        /// <summary>
        /// Resubscribes key s itself, provided it is in L1Array and has an exchange code. The
        /// packet only carries s, and the QuoteInfo's 商品代碼 is left unchanged.
        /// </summary>
        public void ReRegSymbol(string s)
        {
            lock (L1Array)
            if (L1Array.ContainsKey(s))
            {
                QuoteInfo q = L1Array[s];
                TMessagePacket p = new TMessagePacket();
                p.Symbol = s;

                Logger.TraceLog("SW ReReg ALL2 ", q.交易所代碼, p.Symbol);
                if (q.交易所代碼 == "") return;

                FConnection.Unsubscribe(q.交易所代碼, p.Symbol);
                FConnection.Subscribe(q.交易所代碼, p.Symbol, EnumSubscribeType.STANDARD);
            }
        }

        /// <summary>
        /// Moves the subscription for key s to its SymbolAM form. It drops s, points 商品代碼 at
        /// SymbolAM and subscribes that form. It also adds SymbolAM as a second L1Array key, so
        /// handlers find the same QuoteInfo under either name. Nothing happens if s is not in
        /// L1Array or has no exchange code.
        /// </summary>
        public void ReRegSymbolAM(string s)
        {
            lock (L1Array)
            if (L1Array.ContainsKey(s))
            {
                QuoteInfo q = L1Array[s];
                TMessagePacket p = new TMessagePacket();
                p.Symbol = s;

                Logger.TraceLog("SW ReReg AM ", q.交易所代碼, p.SymbolAM);
                if (q.交易所代碼 == "") return;

                FConnection.Unsubscribe(q.交易所代碼, p.Symbol); //舊identiy
                q.商品代碼 = p.SymbolAM; //新identify
                FConnection.Subscribe(q.交易所代碼, p.SymbolAM, EnumSubscribeType.STANDARD);
                if (!L1Array.ContainsKey(p.SymbolAM))
                    L1Array.Add(p.SymbolAM, q);
            }
        }

        /// <summary>
        /// Reverse of ReRegSymbolAM: unsubscribes the SymbolAM form derived from s, restores 商品代碼
        /// to s and subscribes s again. The SymbolAM key stays in L1Array and still points at the
        /// same QuoteInfo.
        /// </summary>
        public void ReRegSymbol全日盤(string s)
        {
            lock (L1Array)
            if (L1Array.ContainsKey(s))
            {
                QuoteInfo q = L1Array[s];
                TMessagePacket p = new TMessagePacket();
                p.Symbol = s;

                Logger.TraceLog("SW ReReg ALL ", q.交易所代碼, p.Symbol);
                if (q.交易所代碼 == "") return;

                FConnection.Unsubscribe(q.交易所代碼, p.SymbolAM); //舊identiy
                q.商品代碼 = p.Symbol; //新identify
                FConnection.Subscribe(q.交易所代碼, p.Symbol, EnumSubscribeType.STANDARD);
            }
        }
        #endregion

        /// <summary>
        /// Registers client symbols with the feed and returns 0 in every case; connId and cmdId are
        /// not read. It blocks the calling thread, sleeping one second between checks, until the
        /// contract download has finished. Symbols that are null, already in Global.xx多報價整合.Quote,
        /// or absent from YU2SW_SymList are skipped. Each remaining symbol gets a new QuoteInfo
        /// whose price unit is worked out below before it is stored and subscribed.
        /// </summary>
        public int RegSymbol(int connId, YesClntSym[] symLst, int cmdId)
        {
            while (!IsContractDownloadCompleted)
            {
                Logger.TraceLog("SW 等待商品下載完成後註冊商品...");
                Thread.Sleep(1000);
            }
            for (int i = 0; i < symLst.Length; i++)
            {
                if (symLst[i].Sym == null || Global.xx多報價整合.Quote.ContainsKey(symLst[i].Sym))
                {
                    continue;
                }

                if (YU2SW_SymList.ContainsKey(symLst[i].Sym))
                {
                    QuoteInfo q = new QuoteInfo();
                    MelvoTra.SecurityDefinition s = YU2SW_SymList[symLst[i].Sym];
                    q.交易所代碼 = s.Exchange;
                    q.商品代碼 = s.Symbol;
                    q.Com = s.ProductID;
                    q.is跨月商品 = s.IsMultileg; //SW跨月商品
                                             //計算乘數
                    int multiple = 1;
                    // The multiplier is element 1 with element 2 trailing characters removed.
                    // Every entry in the map yields "1" this way, e.g. "100" less 2 characters, so
                    // multiple is 1 for listed products. Products not in the map also keep 1.
                    if (map_外選中文及乘數.ContainsKey(q.Com))
                        multiple = Convert.ToInt32(map_外選中文及乘數[q.Com][1].Substring(0, map_外選中文及乘數[q.Com][1].Length - Convert.ToInt32(map_外選中文及乘數[q.Com][2])));
                    // Bond futures get a fixed unit and the bond flag, so every later price for
                    // them goes through C外期債券10進轉32進. US, UB, TY and UN scale by 1000, FV by 10000
                    // and TU by 100000. Other products keep the QuoteInfo's initial PrcUnit until
                    // the next block.
                    switch (q.Com)
                    {
                        case "US":
                            q.PrcUnit = 1000;
                            q.L1.PrcUnit = (Int32)EnumPriceUnit.UNIT_1E_4_PlusDecimal_3;
                            q.L2.PrcUnit = (char)EnumPriceUnit.UNIT_1E_4_PlusDecimal_3;
                            q.is外期債券商品 = true;
                            break;
                        case "UB":
                            q.PrcUnit = 1000;
                            q.L1.PrcUnit = (Int32)EnumPriceUnit.UNIT_1E_4_PlusDecimal_3;
                            q.L2.PrcUnit = (char)EnumPriceUnit.UNIT_1E_4_PlusDecimal_3;
                            q.is外期債券商品 = true;
                            break;
                        case "TY":
                            q.PrcUnit = 1000;
                            q.L1.PrcUnit = (Int32)EnumPriceUnit.UNIT_1E_4_PlusDecimal_3;
                            q.L2.PrcUnit = (char)EnumPriceUnit.UNIT_1E_4_PlusDecimal_3;
                            q.is外期債券商品 = true;
                            break;
                        case "UN":
                            q.PrcUnit = 1000;
                            q.L1.PrcUnit = (Int32)EnumPriceUnit.UNIT_1E_4_PlusDecimal_3;
                            q.L2.PrcUnit = (char)EnumPriceUnit.UNIT_1E_4_PlusDecimal_3;
                            q.is外期債券商品 = true;
                            break;
                        case "FV":
                            q.PrcUnit = 10000;
                            q.L1.PrcUnit = (Int32)EnumPriceUnit.UNIT_1E_4_PlusDecimal_4;
                            q.L2.PrcUnit = (char)EnumPriceUnit.UNIT_1E_4_PlusDecimal_4;
                            q.is外期債券商品 = true;
                            break;
                        case "TU":
                            q.PrcUnit = 100000;
                            q.L1.PrcUnit = (Int32)EnumPriceUnit.UNIT_1E_4_PlusDecimal_5;
                            q.L2.PrcUnit = (char)EnumPriceUnit.UNIT_1E_4_PlusDecimal_5;
                            q.is外期債券商品 = true;
                            break;
                    }
                    // Non-bond products, and every spread contract, take their unit from the tick
                    // size. A bond spread therefore keeps its bond flag but gets a tick-based unit
                    // instead of the fixed one.
                    if (q.is外期債券商品 == false||q.is跨月商品==true)
                    {
                        int intTick = 0;
                        int intLevel = 0;
                        // intLevel from lib.GetNumberNM selects the power of ten: 5 to 8 give 10^5
                        // to 10^8, and anything else gives 10^4, each times multiple. Example:
                        // intLevel 6 with multiple 1 gives PrcUnit 1000000, so a price of 1.234567
                        // is stored as 1234567.
                        lib.GetNumberNM(s.Tick, ref intTick, ref intLevel);
                        Logger.TraceLog(s.Exchange, s.Symbol, s.ProductID, s.Tick, intTick, intLevel);
                        switch (intLevel)
                        {
                            case 5:
                                q.PrcUnit = 100000 * multiple;
                                q.L1.PrcUnit = (Int32)EnumPriceUnit.UNIT_1E_4_PlusDecimal_5;
                                q.L2.PrcUnit = (char)EnumPriceUnit.UNIT_1E_4_PlusDecimal_5;
                                break;
                            case 6:
                                q.PrcUnit = 1000000 * multiple;
                                q.L1.PrcUnit = (Int32)EnumPriceUnit.UNIT_1E_4_PlusDecimal_6;
                                q.L2.PrcUnit = (char)EnumPriceUnit.UNIT_1E_4_PlusDecimal_6;
                                break;
                            case 7:
                                q.PrcUnit = 10000000 * multiple;
                                q.L1.PrcUnit = (Int32)EnumPriceUnit.UNIT_1E_4_PlusDecimal_7;
                                q.L2.PrcUnit = (char)EnumPriceUnit.UNIT_1E_4_PlusDecimal_7;
                                break;
                            case 8:
                                q.PrcUnit = 100000000 * multiple;
                                q.L1.PrcUnit = (Int32)EnumPriceUnit.UNIT_1E_4_PlusDecimal_8;
                                q.L2.PrcUnit = (char)EnumPriceUnit.UNIT_1E_4_PlusDecimal_8;
                                break;
                            default:
                                q.PrcUnit = 10000 * multiple;
                                q.L1.PrcUnit = (Int32)EnumPriceUnit.UNIT_1E_4_PlusDecimal_4;
                                q.L2.PrcUnit = (char)EnumPriceUnit.UNIT_1E_4_PlusDecimal_4;
                                break;
                        }
                    }
                    // HG is forced to a unit of 10000 without the bond flag, overriding whatever
                    // the tick-based choice set.
                    switch (q.Com)
                    {
                        case "HG":
                            q.PrcUnit = 10000;
                            q.L1.PrcUnit = (Int32)EnumPriceUnit.UNIT_1E_4;
                            q.L2.PrcUnit = (char)EnumPriceUnit.UNIT_1E_4;
                            q.is外期債券商品 = false;
                            break;
                        default:
                            break;
                    }
                    // The L1 and L2 records carry the client symbol, while L1Array and the feed
                    // use the feed symbol in 商品代碼. Masks start empty, and book depth is ten
                    // levels, matching the ten levels the handlers fill.
                    q.L1.Sym.Sym = symLst[i].Sym;
                    q.L1.Mask = 0;
                    q.L2.Sym.Sym = symLst[i].Sym;
                    q.L2.Mask = 0;
                    q.L2.BidCnt = 10;
                    q.L2.AskCnt = 10;
                    // Only the first registration of a feed symbol is stored and subscribed; a
                    // repeat is ignored. A contract without an exchange code is still stored, but
                    // continue skips its subscription and moves to the next symbol.
                    lock (L1Array)
                    if (!L1Array.ContainsKey(q.商品代碼))
                    {
                        L1Array.Add(q.商品代碼, q);
                        if (q.交易所代碼 == "") continue;
                        TMessagePacket m = new TMessagePacket();
                        m.Symbol = q.商品代碼;
                        // The snapshot handler reads isForeign later and sets limit prices only
                        // when it is false.
                        q.isForeign = m.IsForeign;
                        // When the packet reports Is有下午盤 and mm上午盤_是否收盤() returns false, the
                        // SymbolAM form replaces the plain symbol and is stored as a second key,
                        // as ReRegSymbolAM does. Otherwise the plain symbol is unsubscribed and
                        // subscribed again.
                        if (m.Is有下午盤 && !m.mm上午盤_是否收盤())
                        {
                            FConnection.Unsubscribe(q.交易所代碼, m.Symbol); //舊identiy
                            q.商品代碼 = m.SymbolAM; //新identify
                            FConnection.Subscribe(q.交易所代碼, m.SymbolAM, EnumSubscribeType.STANDARD);
                            if (!L1Array.ContainsKey(m.SymbolAM))
                                L1Array.Add(m.SymbolAM, q);
                        }
                        else
                        {
                            FConnection.Unsubscribe(q.交易所代碼, q.商品代碼);
                            FConnection.Subscribe(q.交易所代碼, q.商品代碼, EnumSubscribeType.STANDARD);
                        }
                        Logger.TraceLog("SW Reg ", q.交易所代碼, q.商品代碼);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Maps a feed exchange name to its paired name, e.g. "SGX" to "SIMEX". Names not in the
        /// table come back unchanged.
        /// </summary>
        public static string ExchangeS2Y(string Exchange)
        {
            for (int i = 0; i < Y2SExch.Count; i++)
            {
                if (Y2SExch[i][1] == Exchange)
                {
                    return Y2SExch[i][0];
                }
            }
            return Exchange;
        }

        /// <summary>
        /// Inverse lookup, e.g. "TOCOM" to "TCE". Unknown names are returned as given.
        /// </summary>
        public static string ExchangeY2S(string Exchange)
        {
            for (int i = 0; i < Y2SExch.Count; i++)
            {
                if (Y2SExch[i][0] == Exchange)
                {
                    return Y2SExch[i][1];
                }
            }
            return Exchange;
        }

        /// <summary>
        /// Picks the exchange from the commodity code alone; the Exchange argument is returned only
        /// for commodities not listed. Example: ("X", "GC") returns "NYMEX" whatever X is.
        /// </summary>
        public static string ExchangeY2S(string Exchange, string Commodity)
        {
            string IExchange = Exchange;
            switch (Commodity)
            {
                case ".DJI":
                case "BO":
                case "C":
                case "DJ":
                case "FV":
                case "O":
                case "RR":
                case "S":
                case "SM":
                case "TU":
                case "TY":
                case "UB":
                case "US":
                case "UN":
                case "ZQ":
                case "W":
                case "KW":
                case "YC":
                case "YG":
                case "YI":
                case "YK":
                case "YM":
                case "MYM":
                case "RE":
                case "ZG":
                    IExchange = "CBOT";
                    break;
                case "BZ":
                case "CL":
                case "GC":
                case "HG":
                case "HO":
                case "MGC":
                case "NG":
                case "PA":
                case "PL":
                case "QM":
                case "RB":
                case "SI":
                case "SIL":
                    IExchange = "NYMEX";
                    break;
                case "JAS":
                case "JCR":
                case "JRB":
                    IExchange = "JPX";
                    break;
                case "ES":
                case "NQ":
                    IExchange = "CME";
                    break;
                case "DX":
                    IExchange = "IFUS";
                    break;
                case "SSI":
                case "SCN":
                case "STWN":
                    IExchange = "SGX";
                    break;
                case "FESX":
                    IExchange = "EUX";
                    break;
                case "VX":
                    IExchange = "CFE";
                    break;
                case "HMTW":
                    IExchange = "HKEX";
                    break;
                case "LCO":
                    IExchange = "IFEU";
                    break;
                default:
                    break;
            }
            return IExchange;
        }

        /// <summary>
        /// Splits a feed futures symbol into a product code and a client symbol. In each leg, the
        /// second-to-last character goes to lib.ConvertMonth_SW2YU and the last to
        /// lib.ConvertYear_SW2YU, and the results are joined year first. A '-' third from the end
        /// marks a spread: "ESH5-M5" gives yuCom "ES", yuSym built as ES, converted 5, converted H,
        /// '/', converted 5, converted M, and yuCP "Y". An outright such as "ESH5" gives yuCom "ES"
        /// and leaves yuCP as passed in.
        /// </summary>
        public void CSym_SW2YU(string swSym, out string yuCom, out string yuSym, ref string yuCP)
        {
            int lenSym;
            // A two-character symbol with no '-' also passes this test, because -1 equals 2 - 3.
            // Split then yields a single part, swSyms[1] throws, and the download loop's
            // per-contract catch logs the symbol and skips it.
            if (swSym.LastIndexOf("-") == swSym.Length - 3)
            {
                String[] swSyms = swSym.Split('-');
                lenSym = swSyms[0].Length;

                yuCom = swSyms[0].Substring(0, lenSym - 2);
                yuSym = yuCom +
                        lib.ConvertYear_SW2YU(swSyms[0].Substring(lenSym - 1, 1)) +
                        lib.ConvertMonth_SW2YU(swSyms[0].Substring(lenSym - 2, 1)) + "/" +
                        lib.ConvertYear_SW2YU(swSyms[1].Substring(1, 1)) +
                        lib.ConvertMonth_SW2YU(swSyms[1].Substring(0, 1));
                yuCP = "Y";
            }
            else
            {
                lenSym = swSym.Length;
                yuCom = swSym.Substring(0, lenSym - 2);
                yuSym = yuCom + lib.ConvertYear_SW2YU(swSym.Substring(lenSym - 1, 1)) + lib.ConvertMonth_SW2YU(swSym.Substring(lenSym - 2, 1));
            }
        }
       
        /// <summary>
        /// Copies a price-unit code from an L1 item into the matching QuoteInfo. The first time an
        /// open price is available, it also seeds the open and reference prices and registers the
        /// feed symbol. Any exception, including a symbol missing from Global.xx多報價整合.Quote, is
        /// logged and swallowed.
        /// </summary>
        private void Quote_ItemChanged(object objItem)
        {
            try
            {
                YesClntSymL1 jideweiL1 = (YesClntSymL1)objItem;

                QuoteInfo q = Global.xx多報價整合.Quote[jideweiL1.Sym.Sym];
                if (q == null) return;

                // Codes 10 to 18 select 10^(code-10), e.g. 14 gives 10000, and code 1 is treated
                // like 10. Other codes leave q.PrcUnit unchanged, but any non-zero code is still
                // copied into both records below.
                switch (jideweiL1.PrcUnit)
                {
                    case 1:
                    case 10:
                        q.PrcUnit = 1;
                        break;
                    case 11:
                        q.PrcUnit = 10;
                        break;
                    case 12:
                        q.PrcUnit = 100;
                        break;
                    case 13:
                        q.PrcUnit = 1000;
                        break;
                    case 14:
                        q.PrcUnit = 10000;
                        break;
                    case 15:
                        q.PrcUnit = 100000;
                        break;
                    case 16:
                        q.PrcUnit = 1000000;
                        break;
                    case 17:
                        q.PrcUnit = 10000000;
                        break;
                    case 18:
                        q.PrcUnit = 100000000;
                        break;
                }

                // L1 keeps the code as an int and L2 stores it as a char.
                if (jideweiL1.PrcUnit != 0)
                {
                    q.L1.PrcUnit = jideweiL1.PrcUnit;
                    q.L2.PrcUnit = (char)jideweiL1.PrcUnit;
                }

                // Returns while the open-price lookup is zero or L1 already holds an open. The
                // open, reference and subscription steps therefore run once per QuoteInfo.
                if (lib.ConvertSafe<double>(lib.GetQuotePrice("開盤價", jideweiL1.Sym.Sym)) == 0) return;
                if (q.L1.OpenPrc != 0) return;
                q.L1.Mask = 0;
                q.L1.Mask |= (int)EnumPriceMask.OPEN;
                // Scaled by the unit chosen above, e.g. 1.2345 with PrcUnit 10000 becomes 12345.
                // The mask was cleared first, so only OPEN and REF travel with this record.
                q.L1.OpenPrc = System.Convert.ToInt32(lib.ConvertSafe<double>(lib.GetQuotePrice("開盤價", jideweiL1.Sym.Sym)) * q.PrcUnit);

                q.L1.Mask |= (int)EnumPriceMask.REF;
                q.L1.RefPrc = System.Convert.ToInt32(lib.ConvertSafe<double>(lib.GetQuotePrice("參考價", jideweiL1.Sym.Sym)) * q.PrcUnit);

                q.L2.Mask = 0;
                q.L2.BidCnt = 5;//報價層數開5層
                q.L2.AskCnt = 5;
                // Same first-registration rule as RegSymbol, but with no exchange-code check and
                // no Unsubscribe beforehand.
                lock (L1Array)
                if (!L1Array.ContainsKey(q.商品代碼))
                {
                    L1Array.Add(q.商品代碼, q);
                    Logger.TraceLog("SW Reg " + q.交易所代碼 + " " + q.商品代碼);
                    FConnection.Subscribe(q.交易所代碼, q.商品代碼, EnumSubscribeType.STANDARD);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLogFlush(ex.ToString());
            }
        }

        /// <summary>
        /// Logs on as soon as the socket connects. The internal modes use a PRIMARY connection and
        /// all others a SECONDARY one, and the reply arrives in F_OnLogonReply.
        /// </summary>
        void F_OnConnected()
        {
            switch (Global.AppConfigMode)
            {
                case "0":
                case "4":
                case "1":
                case "K":
                case "R":
                    FConnection.Logon("<username>", "<password>", "", EnumLogonType.MESSAGE, "",
                        true, EnumConnectionType.PRIMARY, EnumMessageEliding.NO);
                    break;
                default:
                    FConnection.Logon("<username>", "<password>", "", EnumLogonType.MESSAGE, "",
                        true, EnumConnectionType.SECONDARY, EnumMessageEliding.NO);
                    break;
            }
            Logger.TraceLogFlush("BradeRia OnConnected");
        }

        /// <summary>
        /// Reconnects to the stored host and port while FConnection is still set; after Close has
        /// cleared it, a disconnect is only logged. A successful reconnect leads back through
        /// F_OnConnected and F_OnLogonReply to ReRegSymbol.
        /// </summary>
        void F_OnDisconnected()
        {
            Logger.TraceLogFlush("BradeRia OnDisconnected");
            if (FConnection != null)
            {
                Logger.TraceLogFlush("BradeRia OnReConnected " + BradeRiaIP + " " + BradeRiaPort);
                FConnection.Connect(BradeRiaIP, BradeRiaPort, 2);                
            }
        }

        /// <summary>
        /// Builds all symbol tables from the downloaded contracts, walking every exchange except
        /// LME, OTC and TWSE. Each contract runs in its own try, so a bad definition is logged and
        /// skipped. An error outside that try, such as in the exchange lookup, ends the walk early.
        /// Either way the option table in Global.Ds is rebuilt and IsContractDownloadCompleted is
        /// set, releasing any waiting RegSymbol callers.
        /// </summary>
        void F_OnContractDownloadCompleted取商品(int ExchangeCount, int UseMS)
        {
            string exchange = "";
            string com = "";
            string symbol = "";

            Logger.TraceLog("SW OnContractDownloadCompleted ...UseMS=" + UseMS);
            SecurityDefinition sd;

            try
            {
                for (int i = 0; i < ExchangeCount; i++)
                {
                    exchange = FConnection.GetExchange(i);
                    if (exchange == "LME")
                        continue;
                    if (exchange == "OTC")
                        continue;
                    if (exchange == "TWSE")
                        continue;

                    for (int j = 0; j < FConnection.SymbolCount(exchange); j++)
                    {
                        try
                        {
                        symbol = FConnection.GetSymbol(exchange, j);

                        // Any symbol containing lowercase "am" or "pm" anywhere in its text is
                        // skipped, so those contracts never reach the tables.
                        if (symbol.IndexOf("am") > -1 || symbol.IndexOf("pm") > -1) //不收日期 SW2YM時不過濾有可能造成時點資料差異
                        {
                            continue;
                        }

                        sd = new SecurityDefinition();
                        FConnection.GetSecurityDefinition(exchange, symbol, ref sd);
                        if (sd == null)        //20171214公布Symbol需要過濾掉不是實際成交的報價：NULL，20180107星願check
                        {
                            continue;
                        }
                        else
                        {
                            // Contracts whose TradeFlag is false are also left out, which is why
                            // daytrade_flag below is always written as 'Y'.
                            if (!sd.TradeFlag)
                            {
                                continue;
                            }
                        }

                        string CP = "F";
                        com = sd.ProductID;
                        // TAIFEX contracts keep CP as "F", and symbol stays the raw feed symbol.
                        // com starts as the product ID of this contract.
                        if (!(sd.Exchange == "TAIFEX"))
                        {
                            // Options are kept only for products in map_外選中文及乘數. An option keeps
                            // its feed symbol as its client symbol and gets CP "C" or "P". Its row
                            // goes into DtForeignCommodity, its product goes into
                            // DtForeignCommodityDistinct once, and a month row goes into
                            // DtForeignMonthDistinct.
                            if (sd.CallPut != EnumCallPut.NULL)
                            {
                                if (!map_外選中文及乘數.ContainsKey(sd.ProductID)) continue;
                                com = sd.ProductID;
                                symbol = sd.Symbol;
                                CP = (sd.CallPut == EnumCallPut.CALL) ? "C" : "P";

                                DataRow dr = Global.DtForeignCommodity.NewRow();
                                dr["exchange_id"] = sd.Exchange;
                                dr["commodity"] = sd.ProductID;
                                dr["month"] = sd.MaturityDate;
                                dr["strike_price"] = sd.StrikePx;
                                dr["cp"] = CP;
                                // ParseExact throws on a date that is not exactly yyyyMMdd. The
                                // catch around each contract then skips only that contract.
                                dr["end_date"] = DateTime.ParseExact(sd.EndDate, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture); //字串無法排序月份
                                // commodx holds the feed symbol. The display text that follows is
                                // the product ID with a leading '1' and trailing '_' and 'O'
                                // characters trimmed, then '-', then map element 0. For example
                                // "GC_O" gives "GC-" followed by that entry's text.
                                dr["commodx"] = sd.Symbol;
                                //20151001 修正台股國外商品選擇問題開始
                                dr["display"] =
                                    sd.ProductID.TrimStart('1').TrimEnd('_', 'O') + "-" +
                                    (map_外選中文及乘數.ContainsKey(sd.ProductID) ? map_外選中文及乘數[sd.ProductID][0] : sd.ProductID);
                                dr["commodity_type"] = "6";
                                // point_num is map element 2, e.g. 2 for the entries whose element
                                // 1 is "100".
                                dr["point_num"] = Convert.ToInt32(map_外選中文及乘數[sd.ProductID][2]);
                                dr["pulsate"] = (sd.Tick);
                                lock (Global.DtForeignCommodity)
                                {
                                    Global.DtForeignCommodity.Rows.Add(dr);
                                }
                                // DataRowCollection.Contains searches by primary key, so this
                                // table needs one on Com. The first option of each product adds
                                // its row, and later options of that product skip this block.
                                if (!Global.DtForeignCommodityDistinct.Rows.Contains(sd.ProductID))
                                {
                                    DataRow dr1 = Global.DtForeignCommodityDistinct.NewRow();
                                    dr1["Com"] = sd.ProductID;
                                    dr1["Display"] =
                                        sd.ProductID.TrimStart('1').TrimEnd('_', 'O') + "-" +
                                         (map_外選中文及乘數.ContainsKey(sd.ProductID) ? map_外選中文及乘數[sd.ProductID][0] : sd.ProductID);
                                    //20151001 修正台股國外商品選擇問題修正結束                                
                                    dr1["cim"] = 0m;
                                    dr1["cim_low"] = 0m;
                                    dr1["cmm"] = 0m;
                                    dr1["cmm_low"] = 0m;
                                    dr1["price_sft"] = "";
                                    dr1["Symbol3"] = sd.ProductID;
                                    dr1["commodity_type"] = "6";
                                    // Stored in its paired form via ExchangeS2Y, e.g. SGX becomes
                                    // SIMEX. DtForeignCommodity's exchange_id keeps the feed name
                                    // instead.
                                    dr1["exchange_id"] = ExchangeS2Y(sd.Exchange);
                                    dr1["point_num"] = Convert.ToInt32(map_外選中文及乘數[sd.ProductID][2]);
                                    dr1["pulsate"] = (sd.Tick);
                                    dr1["contract_size"] = (sd.ContractMultiplier);
                                    dr1["clear_currency"] = (sd.Currency);
                                    dr1["daytrade_flag"] = (sd.TradeFlag) ? 'Y' : 'N';
                                    dr1["CP"] = CP;
                                    lock (Global.DtForeignCommodityDistinct)
                                        Global.DtForeignCommodityDistinct.Rows.Add(dr1);
                                }
                                // A month row is added for every accepted option, with the
                                // option's feed symbol in Com and its product in Symbol3.
                                DataRow dr2 = Global.DtForeignMonthDistinct.NewRow();
                                dr2["Com"] = sd.Symbol;
                                dr2["month"] = sd.MaturityDate;
                                dr2["Symbol3"] = sd.ProductID;
                                dr2["end_date"] = DateTime.ParseExact(sd.EndDate, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                                lock (Global.DtForeignMonthDistinct)
                                    Global.DtForeignMonthDistinct.Rows.Add(dr2);
                            }
                            else
                            {
                                if (sd.Symbol == "LCO-CO") continue; //過濾護航待議新商品 20170515
                                // Non-option contracts outside TAIFEX get their product code and
                                // client symbol from CSym_SW2YU. Spreads come back with CP "Y";
                                // outrights keep "F".
                                CSym_SW2YU(sd.Symbol, out com, out symbol, ref CP);
                            }
                        }

                        // Both lib maps are written for every accepted contract, repeats included.
                        // YU2SW_SymList below keeps only the first definition for each client
                        // symbol.
                        lib.ADD_YU2SP_SymList(symbol, new string[] { sd.Exchange, sd.TradeSymbol, CP, sd.ProductID, sd.StrikePx.ToString() }); //供Request使用
                        lib.ADD_SP2YU_SymList(sd.TradeSymbol, new string[] { com, symbol }); //供Refres使用
                        if (!YU2SW_SymList.ContainsKey(symbol))
                        {
                            // For these five bond codes the stored tick is rewritten in 32nds form
                            // before it is kept, e.g. a tick of 0.015625 becomes 0.005.
                            if (com == "US" || com == "UB" || com == "TY" || com == "UN" || com == "FV")
                            {
                                sd.Tick = C外期債券10進轉32進(sd.Tick);
                            }
                            YU2SW_SymList.Add(symbol, sd);
                        }
                        sd = null;
                        symbol = null;
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog("SW OnContractDownloadCompleted skip " + exchange + " " + symbol + " " + ex.Message);
                        }
                    }
                    exchange = null;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(this.GetType().ToString() + " OnContractDownloadCompleted() Exception: " + e.ToString());
            }

            // Runs even after an exception above. An existing table of this name is removed first,
            // so a repeated download replaces the table rather than adding a second one.
            ForeignCommodity frgnCommodity = new ForeignCommodity();
            if (Global.Ds.Tables.Contains("ForeignQuoteSymbolOption"))
                Global.Ds.Tables.Remove("ForeignQuoteSymbolOption");

            Global.Ds.Tables.Add(frgnCommodity.Get國外選擇權());

            // Set only after the tables exist, so a RegSymbol wait ends when its lookups can
            // succeed.
            IsContractDownloadCompleted = true;
            Logger.TraceLog("SW OnContractDownloadCompleted 完成!!");
        }

        /// <summary>
        /// Full refresh for one symbol. It rebuilds L1 from a cleared mask and pushes it without
        /// waiting, then rebuilds all ten book levels and pushes L2 synchronously. The symbol must
        /// already be in L1Array, or the indexer throws.
        /// </summary>
        void F_OnRecover快照(RecoverMessage item)
        {
            Logger.TraceLog("SW 快照 " + item.Exchange + " " + item.Symbol + " " + item.RefPx + " " + item.OpeningPx + " " + item.DayHighPx + " " + item.DayLowPx);
            QuoteInfo q;
            lock (L1Array) q = L1Array[item.Symbol];
            
            q.L1.Mask = 0;
            q.L1.Mask |= (Int32)EnumPriceMask.SNAPSHOT;
            q.L1.Mask |= (Int32)EnumPriceMask.TIME;
            // Drops fractional seconds and colons, e.g. "09:30:15.250" becomes "093015". The trade
            // and indicative-price handlers format time the same way.
            q.L1.Time = item.MatchTime.Split(new char[] { '.' })[0].Replace(":", "");                                    
            // Reference and open prices are flagged only when non-zero, so a snapshot taken before
            // the open leaves OPEN unset. Volume, price, high, low, bid and ask are flagged in
            // every case.
            if (item.RefPx != 0)
            {
                q.L1.Mask |= (Int32)EnumPriceMask.REF;
                q.L1.RefPrc = q.is外期債券商品 ?
                    System.Convert.ToInt32(C外期債券10進轉32進(item.RefPx) * q.PrcUnit) :
                    System.Convert.ToInt32(item.RefPx * q.PrcUnit);
            }
            if (item.OpeningPx != 0)
            {
                q.L1.Mask |= (Int32)EnumPriceMask.OPEN;
                q.L1.OpenPrc = q.is外期債券商品 ?
                    System.Convert.ToInt32(C外期債券10進轉32進(item.OpeningPx) * q.PrcUnit) :
                    System.Convert.ToInt32(item.OpeningPx * q.PrcUnit);
            }
            q.L1.Mask |= (Int32)EnumPriceMask.VOL;
            q.L1.Vol = item.TotalVolume;

            if (q.is外期債券商品)
            {
                q.L1.Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.MatchPx) * q.PrcUnit);
                q.L1.HighPrc = System.Convert.ToInt32(C外期債券10進轉32進(item.DayHighPx) * q.PrcUnit);
                q.L1.LowPrc = System.Convert.ToInt32(C外期債券10進轉32進(item.DayLowPx) * q.PrcUnit);
                q.L1.BidPrc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(1)) * q.PrcUnit);
                q.L1.AskPrc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(1)) * q.PrcUnit);
                int tempBullPx = 0;
                int tempBearPx = 0;
                try
                {
                    // Limit prices are set only when isForeign is false and neither value equals
                    // its sentinel, 999999 for BullPx and -999999 for BearPx. An overflow while
                    // scaling is caught, which leaves TOP and BTM unset.
                    if (!q.isForeign && item.BullPx != 999999)
                    {
                        if (Int32.TryParse((Convert.ToInt32(Convert.ToDouble(C外期債券10進轉32進(item.BullPx) * q.PrcUnit))).ToString(), out tempBullPx))
                        {
                            if (item.BearPx != -999999)
                            {
                                if (Int32.TryParse((Convert.ToInt32(Convert.ToDouble(C外期債券10進轉32進(item.BearPx) * q.PrcUnit))).ToString(), out tempBearPx))
                                {
                                    q.L1.TopPrc = tempBullPx;
                                    q.L1.Mask |= (int)EnumPriceMask.TOP;
                                    q.L1.BtmPrc = tempBearPx;
                                    q.L1.Mask |= (int)EnumPriceMask.BTM;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                //多空轉換價
                int tempBullPx = 0;
                int tempBearPx = 0;
                try
                {
                    // Same limit-price rules as the bond branch, without the 32nds rewrite.
                    if (!q.isForeign && item.BullPx != 999999)
                    {
                        if (Int32.TryParse((Convert.ToInt32(Convert.ToDouble(item.BullPx * q.PrcUnit))).ToString(), out tempBullPx))
                        {
                            if (item.BearPx != -999999)
                            {
                                if (Int32.TryParse((Convert.ToInt32(Convert.ToDouble(item.BearPx * q.PrcUnit))).ToString(), out tempBearPx))
                                {
                                    q.L1.TopPrc = tempBullPx;
                                    q.L1.Mask |= (int)EnumPriceMask.TOP;
                                    q.L1.BtmPrc = tempBearPx;
                                    q.L1.Mask |= (int)EnumPriceMask.BTM;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                q.L1.Prc = System.Convert.ToInt32(item.MatchPx * q.PrcUnit);
                q.L1.HighPrc = System.Convert.ToInt32(item.DayHighPx * q.PrcUnit);
                q.L1.LowPrc = System.Convert.ToInt32(item.DayLowPx * q.PrcUnit);
                // For non-bond products the top bid and ask go through lib.ToInt32OrDefault, with
                // int.MinValue as the fallback for bids and int.MaxValue for asks. The book levels
                // below use the same pairing.
                q.L1.BidPrc = lib.ToInt32OrDefault(item.get_BuyPx(1) * q.PrcUnit, int.MinValue);
                q.L1.AskPrc = lib.ToInt32OrDefault(item.get_SellPx(1) * q.PrcUnit, int.MaxValue);
            }
            q.L1.Mask |= (Int32)EnumPriceMask.PRC;
            q.L1.Mask |= (Int32)EnumPriceMask.SZ;
            q.L1.Sz = item.MatchQty;
            q.L1.Mask |= (Int32)EnumPriceMask.HIGH;
            q.L1.Mask |= (Int32)EnumPriceMask.LOW;
            q.L1.Mask |= (Int32)EnumPriceMask.BID;
            q.L1.Mask |= (Int32)EnumPriceMask.ASK;
            q.L1.BidSz = item.get_BuyQty(1);
            q.L1.Mask |= (Int32)EnumPriceMask.BIDSZ;
            q.L1.Mask |= (Int32)EnumPriceMask.ASKSZ;
            q.L1.AskSz = item.get_SellQty(1);
            // Mask2 is OR-ed here rather than reset, so bits left by an earlier event remain set.
            q.L1.Mask2 |= (Int32)EnumPriceMask2.INTERNAL;
            // BeginInvoke queues the L1 push on the UI thread and returns at once. The L2 push at
            // the end uses Invoke and waits.
            Global.frmMain.BeginInvoke(L1Even, q.L1);

            q.L2.Mask = 0;
            q.L2.Mask |= (Int32)EnumBestMask.SNAPSHOT;
            // New ten-level arrays replace the previous book. All ten bid and ask levels then get
            // a price, a size and the PRC|SZ bits.
            q.L2.Bid = new YesClntBest[10];
            q.L2.Ask = new YesClntBest[10];
            q.L2.Mask |= (Int32)EnumBestMask.BID;
            if (q.is外期債券商品)
            {
                q.L2.Bid[0].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(1)) * q.PrcUnit);
                q.L2.Bid[1].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(2)) * q.PrcUnit);
                q.L2.Bid[2].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(3)) * q.PrcUnit);
                q.L2.Bid[3].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(4)) * q.PrcUnit);
                q.L2.Bid[4].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(5)) * q.PrcUnit);
                q.L2.Bid[5].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(6)) * q.PrcUnit);
                q.L2.Bid[6].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(7)) * q.PrcUnit);
                q.L2.Bid[7].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(8)) * q.PrcUnit);
                q.L2.Bid[8].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(9)) * q.PrcUnit);
                q.L2.Bid[9].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(10)) * q.PrcUnit);

                q.L2.Ask[0].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(1)) * q.PrcUnit);
                q.L2.Ask[1].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(2)) * q.PrcUnit);
                q.L2.Ask[2].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(3)) * q.PrcUnit);
                q.L2.Ask[3].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(4)) * q.PrcUnit);
                q.L2.Ask[4].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(5)) * q.PrcUnit);
                q.L2.Ask[5].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(6)) * q.PrcUnit);
                q.L2.Ask[6].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(7)) * q.PrcUnit);
                q.L2.Ask[7].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(8)) * q.PrcUnit);
                q.L2.Ask[8].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(9)) * q.PrcUnit);
                q.L2.Ask[9].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(10)) * q.PrcUnit);
            }
            else
            {
                q.L2.Bid[0].Prc = lib.ToInt32OrDefault(item.get_BuyPx(1) * q.PrcUnit, int.MinValue);
                q.L2.Bid[1].Prc = lib.ToInt32OrDefault(item.get_BuyPx(2) * q.PrcUnit, int.MinValue);
                q.L2.Bid[2].Prc = lib.ToInt32OrDefault(item.get_BuyPx(3) * q.PrcUnit, int.MinValue);
                q.L2.Bid[3].Prc = lib.ToInt32OrDefault(item.get_BuyPx(4) * q.PrcUnit, int.MinValue);
                q.L2.Bid[4].Prc = lib.ToInt32OrDefault(item.get_BuyPx(5) * q.PrcUnit, int.MinValue);
                q.L2.Bid[5].Prc = lib.ToInt32OrDefault(item.get_BuyPx(6) * q.PrcUnit, int.MinValue);
                q.L2.Bid[6].Prc = lib.ToInt32OrDefault(item.get_BuyPx(7) * q.PrcUnit, int.MinValue);
                q.L2.Bid[7].Prc = lib.ToInt32OrDefault(item.get_BuyPx(8) * q.PrcUnit, int.MinValue);
                q.L2.Bid[8].Prc = lib.ToInt32OrDefault(item.get_BuyPx(9) * q.PrcUnit, int.MinValue);
                q.L2.Bid[9].Prc = lib.ToInt32OrDefault(item.get_BuyPx(10) * q.PrcUnit, int.MinValue);

                q.L2.Ask[0].Prc = lib.ToInt32OrDefault(item.get_SellPx(1) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[1].Prc = lib.ToInt32OrDefault(item.get_SellPx(2) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[2].Prc = lib.ToInt32OrDefault(item.get_SellPx(3) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[3].Prc = lib.ToInt32OrDefault(item.get_SellPx(4) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[4].Prc = lib.ToInt32OrDefault(item.get_SellPx(5) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[5].Prc = lib.ToInt32OrDefault(item.get_SellPx(6) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[6].Prc = lib.ToInt32OrDefault(item.get_SellPx(7) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[7].Prc = lib.ToInt32OrDefault(item.get_SellPx(8) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[8].Prc = lib.ToInt32OrDefault(item.get_SellPx(9) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[9].Prc = lib.ToInt32OrDefault(item.get_SellPx(10) * q.PrcUnit, int.MaxValue);
            }
            q.L2.Bid[0].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[0].Sz = System.Convert.ToInt32(item.get_BuyQty(1));
            q.L2.Bid[1].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[1].Sz = System.Convert.ToInt32(item.get_BuyQty(2));
            q.L2.Bid[2].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[2].Sz = System.Convert.ToInt32(item.get_BuyQty(3));
            q.L2.Bid[3].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[3].Sz = System.Convert.ToInt32(item.get_BuyQty(4));
            q.L2.Bid[4].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[4].Sz = System.Convert.ToInt32(item.get_BuyQty(5));
            q.L2.Bid[5].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[5].Sz = System.Convert.ToInt32(item.get_BuyQty(6));
            q.L2.Bid[6].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[6].Sz = System.Convert.ToInt32(item.get_BuyQty(7));
            q.L2.Bid[7].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[7].Sz = System.Convert.ToInt32(item.get_BuyQty(8));
            q.L2.Bid[8].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[8].Sz = System.Convert.ToInt32(item.get_BuyQty(9));
            q.L2.Bid[9].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[9].Sz = System.Convert.ToInt32(item.get_BuyQty(10));

            q.L2.Mask |= (Int32)EnumBestMask.ASK;
            q.L2.Ask[0].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[0].Sz = System.Convert.ToInt32(item.get_SellQty(1));
            q.L2.Ask[1].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[1].Sz = System.Convert.ToInt32(item.get_SellQty(2));
            q.L2.Ask[2].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[2].Sz = System.Convert.ToInt32(item.get_SellQty(3));
            q.L2.Ask[3].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[3].Sz = System.Convert.ToInt32(item.get_SellQty(4));
            q.L2.Ask[4].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[4].Sz = System.Convert.ToInt32(item.get_SellQty(5));
            q.L2.Ask[5].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[5].Sz = System.Convert.ToInt32(item.get_SellQty(6));
            q.L2.Ask[6].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[6].Sz = System.Convert.ToInt32(item.get_SellQty(7));
            q.L2.Ask[7].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[7].Sz = System.Convert.ToInt32(item.get_SellQty(8));
            q.L2.Ask[8].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[8].Sz = System.Convert.ToInt32(item.get_SellQty(9));
            q.L2.Ask[9].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[9].Sz = System.Convert.ToInt32(item.get_SellQty(10));
            // Invoke blocks this callback until the UI thread has run the L2 push.
            Global.frmMain.Invoke(L2Even, q.L2);
        }

        /// <summary>
        /// Applies a book update: the top level goes into L1 and all ten levels into L2, and both
        /// are pushed. Only the top-of-book conversion is guarded; if it throws, the handler
        /// returns before anything is pushed.
        /// </summary>
        void F_OnOrderBookData五檔(OrderBook item)
        {
            QuoteInfo q;
            lock (L1Array) q = L1Array[item.Symbol];
            try
            {
                if (q.is外期債券商品)
                {
                    q.L1.BidPrc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(1)) * q.PrcUnit);
                    q.L1.AskPrc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(1)) * q.PrcUnit);
                }
                else
                {
                    q.L1.BidPrc = lib.ToInt32OrDefault(item.get_BuyPx(1) * q.PrcUnit, int.MinValue);
                    q.L1.AskPrc = lib.ToInt32OrDefault(item.get_SellPx(1) * q.PrcUnit, int.MaxValue);
                }
            }
            catch (Exception ex)
            {
                return;
            }

            // The L1 mask is not cleared here. Bits left by the previous event, such as PRC and SZ
            // after a trade, go out again together with BID and ASK.
            q.L1.Mask |= (int)EnumPriceMask.BID;
            q.L1.Mask |= (int)EnumPriceMask.ASK;
            q.L1.BidSz = item.get_BuyQty(1);
            q.L1.Mask |= (int)EnumPriceMask.BIDSZ;
            q.L1.Mask |= (int)EnumPriceMask.ASKSZ;
            q.L1.AskSz = item.get_SellQty(1);
            Global.frmMain.BeginInvoke(L1Even, q.L1);

            // L2 is rebuilt from fresh arrays as in the snapshot handler, except without the
            // SNAPSHOT bit.
            q.L2.Mask = 0;
            q.L2.Bid = new YesClntBest[10];
            q.L2.Ask = new YesClntBest[10];
            q.L2.Mask |= (Int32)EnumBestMask.BID;
            if (q.is外期債券商品)
            {
                q.L2.Bid[0].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(1)) * q.PrcUnit);
                q.L2.Bid[1].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(2)) * q.PrcUnit);
                q.L2.Bid[2].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(3)) * q.PrcUnit);
                q.L2.Bid[3].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(4)) * q.PrcUnit);
                q.L2.Bid[4].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(5)) * q.PrcUnit);
                q.L2.Bid[5].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(6)) * q.PrcUnit);
                q.L2.Bid[6].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(7)) * q.PrcUnit);
                q.L2.Bid[7].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(8)) * q.PrcUnit);
                q.L2.Bid[8].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(9)) * q.PrcUnit);
                q.L2.Bid[9].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_BuyPx(10)) * q.PrcUnit);

                q.L2.Ask[0].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(1)) * q.PrcUnit);
                q.L2.Ask[1].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(2)) * q.PrcUnit);
                q.L2.Ask[2].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(3)) * q.PrcUnit);
                q.L2.Ask[3].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(4)) * q.PrcUnit);
                q.L2.Ask[4].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(5)) * q.PrcUnit);
                q.L2.Ask[5].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(6)) * q.PrcUnit);
                q.L2.Ask[6].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(7)) * q.PrcUnit);
                q.L2.Ask[7].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(8)) * q.PrcUnit);
                q.L2.Ask[8].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(9)) * q.PrcUnit);
                q.L2.Ask[9].Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.get_SellPx(10)) * q.PrcUnit);
            }
            else
            {
                q.L2.Bid[0].Prc = lib.ToInt32OrDefault(item.get_BuyPx(1) * q.PrcUnit, int.MinValue);
                q.L2.Bid[1].Prc = lib.ToInt32OrDefault(item.get_BuyPx(2) * q.PrcUnit, int.MinValue);
                q.L2.Bid[2].Prc = lib.ToInt32OrDefault(item.get_BuyPx(3) * q.PrcUnit, int.MinValue);
                q.L2.Bid[3].Prc = lib.ToInt32OrDefault(item.get_BuyPx(4) * q.PrcUnit, int.MinValue);
                q.L2.Bid[4].Prc = lib.ToInt32OrDefault(item.get_BuyPx(5) * q.PrcUnit, int.MinValue);
                q.L2.Bid[5].Prc = lib.ToInt32OrDefault(item.get_BuyPx(6) * q.PrcUnit, int.MinValue);
                q.L2.Bid[6].Prc = lib.ToInt32OrDefault(item.get_BuyPx(7) * q.PrcUnit, int.MinValue);
                q.L2.Bid[7].Prc = lib.ToInt32OrDefault(item.get_BuyPx(8) * q.PrcUnit, int.MinValue);
                q.L2.Bid[8].Prc = lib.ToInt32OrDefault(item.get_BuyPx(9) * q.PrcUnit, int.MinValue);
                q.L2.Bid[9].Prc = lib.ToInt32OrDefault(item.get_BuyPx(10) * q.PrcUnit, int.MinValue);

                q.L2.Ask[0].Prc = lib.ToInt32OrDefault(item.get_SellPx(1) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[1].Prc = lib.ToInt32OrDefault(item.get_SellPx(2) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[2].Prc = lib.ToInt32OrDefault(item.get_SellPx(3) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[3].Prc = lib.ToInt32OrDefault(item.get_SellPx(4) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[4].Prc = lib.ToInt32OrDefault(item.get_SellPx(5) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[5].Prc = lib.ToInt32OrDefault(item.get_SellPx(6) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[6].Prc = lib.ToInt32OrDefault(item.get_SellPx(7) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[7].Prc = lib.ToInt32OrDefault(item.get_SellPx(8) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[8].Prc = lib.ToInt32OrDefault(item.get_SellPx(9) * q.PrcUnit, int.MaxValue);
                q.L2.Ask[9].Prc = lib.ToInt32OrDefault(item.get_SellPx(10) * q.PrcUnit, int.MaxValue);
            }
            q.L2.Bid[0].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[0].Sz = System.Convert.ToInt32(item.get_BuyQty(1));
            q.L2.Bid[1].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[1].Sz = System.Convert.ToInt32(item.get_BuyQty(2));
            q.L2.Bid[2].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[2].Sz = System.Convert.ToInt32(item.get_BuyQty(3));
            q.L2.Bid[3].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[3].Sz = System.Convert.ToInt32(item.get_BuyQty(4));
            q.L2.Bid[4].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[4].Sz = System.Convert.ToInt32(item.get_BuyQty(5));
            q.L2.Bid[5].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[5].Sz = System.Convert.ToInt32(item.get_BuyQty(6));
            q.L2.Bid[6].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[6].Sz = System.Convert.ToInt32(item.get_BuyQty(7));
            q.L2.Bid[7].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[7].Sz = System.Convert.ToInt32(item.get_BuyQty(8));
            q.L2.Bid[8].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[8].Sz = System.Convert.ToInt32(item.get_BuyQty(9));
            q.L2.Bid[9].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Bid[9].Sz = System.Convert.ToInt32(item.get_BuyQty(10));
            
            q.L2.Mask |= (Int32)EnumBestMask.ASK;
            q.L2.Ask[0].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[0].Sz = System.Convert.ToInt32(item.get_SellQty(1));
            q.L2.Ask[1].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[1].Sz = System.Convert.ToInt32(item.get_SellQty(2));
            q.L2.Ask[2].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[2].Sz = System.Convert.ToInt32(item.get_SellQty(3));
            q.L2.Ask[3].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[3].Sz = System.Convert.ToInt32(item.get_SellQty(4));
            q.L2.Ask[4].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[4].Sz = System.Convert.ToInt32(item.get_SellQty(5));
            q.L2.Ask[5].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[5].Sz = System.Convert.ToInt32(item.get_SellQty(6));
            q.L2.Ask[6].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[6].Sz = System.Convert.ToInt32(item.get_SellQty(7));
            q.L2.Ask[7].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[7].Sz = System.Convert.ToInt32(item.get_SellQty(8));
            q.L2.Ask[8].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[8].Sz = System.Convert.ToInt32(item.get_SellQty(9));
            q.L2.Ask[9].Mask |= (int)(EnumBestMask.PRC | EnumBestMask.SZ);
            q.L2.Ask[9].Sz = System.Convert.ToInt32(item.get_SellQty(10));
            // As in the snapshot handler, the book push waits for the UI thread.
            Global.frmMain.Invoke(L2Even, q.L2);
        }

        /// <summary>
        /// The indicative price is in 32nds for bond futures, as the trade price is. Both masks
        /// are reset first, so only time, price and size are sent.
        /// </summary>
        void F_OnIExInfo試撮(IEPxInfo item)
        {
            QuoteInfo q;
            lock (L1Array) q = L1Array[item.Symbol];
            q.L1.Mask = 0;
            q.L1.Mask2 = 0;
            q.L1.Mask |= (Int32)EnumPriceMask.TIME;
            q.L1.Time = item.IEPxTime.Split(new char[] { '.' })[0].Replace(":", "");
            q.L1.Mask |= (Int32)EnumPriceMask.PRC;
            q.L1.Prc = q.is外期債券商品 ?
                System.Convert.ToInt32(C外期債券10進轉32進(item.IEPx) * q.PrcUnit) :
                System.Convert.ToInt32((item.IEPx*q.PrcUnit));
            q.L1.Mask |= (Int32)EnumPriceMask.SZ;
            q.L1.Sz = item.IEQty;
            q.L1.Mask2 |= (Int32)EnumPriceMask2.INTERNAL;
            // Marks this feed as the quote source in use, as a trade does.
            q.目前使用報價源 = xx報價源.BradeRia;
            Global.frmMain.BeginInvoke(L1Even, q.L1);
        }

        /// <summary>
        /// Publishes a trade. Both masks are cleared, then time, price, size and volume are set.
        /// High/low and open values stored earlier by F_OnDayHighLow當日高低 and F_OnOpeningInfo開盤 are
        /// flagged on this push only. Their flags are then cleared, so the next trade does not
        /// resend them.
        /// </summary>
        void F_OnMatchInfo成交(Match item)
        {
            QuoteInfo q;
            lock (L1Array) q = L1Array[item.Symbol];
            q.L1.Mask = 0;
            q.L1.Mask2 = 0;
            // Example for a bond with PrcUnit 1000: a trade at 132.5 becomes 132.16 in 32nds form
            // and is stored as 132160.
            if (q.is外期債券商品)
            {
                q.L1.Prc = System.Convert.ToInt32(C外期債券10進轉32進(item.MatchPx) * q.PrcUnit);
            }
            else
            {
                q.L1.Prc = System.Convert.ToInt32((item.MatchPx * q.PrcUnit));
            }
            q.L1.Mask |= (Int32)EnumPriceMask.TIME;
            q.L1.Time = item.MatchTime.Split(new char[] { '.' })[0].Replace(":", "");
            q.L1.Mask |= (Int32)EnumPriceMask.PRC;
            q.L1.Mask |= (Int32)EnumPriceMask.SZ;
            q.L1.Sz = item.MatchQty;
            q.L1.Mask |= (Int32)EnumPriceMask.VOL;
            q.L1.Vol = item.TotalMatchQty;
            // 總量 keeps the feed's running total on the QuoteInfo itself, next to the L1 volume.
            q.總量 = item.TotalMatchQty;
            q.目前使用報價源 = xx報價源.BradeRia;
            if (q.is更新最高低價)
            {
                q.L1.Mask |= (Int32)EnumPriceMask.HIGH;
                q.L1.Mask |= (Int32)EnumPriceMask.LOW;
                q.is更新最高低價 = false;
            }
            if (q.is更新開盤價)
            {
                q.L1.Mask |= (Int32)EnumPriceMask.OPEN;
                q.is更新開盤價 = false;
                Logger.TraceLog("is更新開盤價", q.L1.Sym.Sym,q.L1.OpenPrc);
            }
            Global.frmMain.BeginInvoke(L1Even, q.L1);
        }

        /// <summary>
        /// Stores the new high and low without pushing them and sets is更新最高低價. The values go out
        /// with the next trade, so until then the UI shows the previous ones.
        /// </summary>
        void F_OnDayHighLow當日高低(DayHighLow item)
        {
            QuoteInfo q;
            lock (L1Array) q = L1Array[item.Symbol];
            if (q.is外期債券商品)
            {
                q.L1.HighPrc = System.Convert.ToInt32(C外期債券10進轉32進(item.DayHighPx) * q.PrcUnit);
                q.L1.LowPrc = System.Convert.ToInt32(C外期債券10進轉32進(item.DayLowPx) * q.PrcUnit);
            }
            else
            {
                q.L1.HighPrc = System.Convert.ToInt32(item.DayHighPx * q.PrcUnit);
                q.L1.LowPrc = System.Convert.ToInt32(item.DayLowPx * q.PrcUnit);
            }
            q.is更新最高低價 = true;
        }

        void F_OnUnderlyingIndex(UnderlyingIndex item)
        {
        }

        void F_OnTotalMatch總成交(TotalVolume item)
        {
        }
        
        void F_OnSumOfOrder(SumOfOrder item)
        {
        }

        /// <summary>
        /// Stores the open, in 32nds for bond futures, without pushing; it goes out with the
        /// next trade.
        /// </summary>
        void F_OnOpeningInfo開盤(OpenInfo item)
        {
            QuoteInfo q;
            lock (L1Array) q = L1Array[item.Symbol];
            q.L1.OpenPrc = q.is外期債券商品 ?
                System.Convert.ToInt32(C外期債券10進轉32進(item.OpeningPx) * q.PrcUnit) :
                System.Convert.ToInt32(item.OpeningPx * q.PrcUnit);
            q.is更新開盤價 = true;
        }

        void F_OnClosingMarketData其他(CloseMarketData item)
        {
        }
    }
}
