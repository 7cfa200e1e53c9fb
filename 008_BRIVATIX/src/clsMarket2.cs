/*
 * Receives push quote data for one connection from the native client library, forwards it to the
 * UI and tracks the connection's state. ThrdFunc passes Callback to ClntLib2.YesClntRun. Callback
 * handles connection events by updating IsRun, IsConned and a counter of type 16 events, arming a
 * one-shot reconnect timer, or posting the delegates given to the constructor through FormUI. Data
 * events are sent, by message type, to ShowSymL1, ShowSymTS or ShowSymBest. Each of these walks
 * every record in the buffer with GetFirst/GetNext, remaps symbols while Global.Is國內盤後盤 is set,
 * and passes each record synchronously to CallBackFunc. When the timer fires, it moves the
 * server's IdxConn on and calls ConnFunc.
 */
namespace BRIVATIX
{
    using System;
    using System.Data;
    using System.Runtime.InteropServices;
    using System.Timers;
    using System.Windows.Forms;

    internal class clsMarket2
    {
        /// <summary>
        /// Key into Global.clsPushServer.listConnectServer and listNoHBeat, passed as the first
        /// argument to every UI delegate.
        /// </summary>
        internal int ConnId;
        /// <summary>
        /// Set to 1 by callback type 1. Cleared by type 15, by a second type 16 without a type 20
        /// between them, and when YesClntRun returns in ThrdFunc.
        /// </summary>
        internal int IsRun;
        /// <summary>
        /// While this is 1, Callback ignores every event. ThrdFunc resets it to 0 at the start of
        /// each run.
        /// </summary>
        internal int IsToStop;
        /// <summary>
        /// Tells the first type 13 event of a run from later ones. ThrdFunc resets it, so each
        /// run's first type 13 goes to CbTypeCmdDoneCallBack and later ones go to ReRegFunc.
        /// </summary>
        private int IsConned;
        private const string Func = "Market";
        /// <summary>
        /// Created on the first type 15 event and reused after that. Because AutoReset is false,
        /// each Start gives exactly one tick.
        /// </summary>
        private System.Timers.Timer timerReConnect;
        internal DataTable DtL1Lst;
        internal DataTable DtBestLst;
        internal DataTable DtTSLst;
        /// <summary>
        /// Starts at -1 and is set to 0 by callback types 3 and 13.
        /// </summary>
        internal int RegistCmdId = -1;
        /// <summary>
        /// These fields are static, so constructing another instance replaces the UI control and
        /// all callbacks for every instance, including those already running.
        /// </summary>
        private static Control FormUI;
        private static PushServerCallBackFunc CallBackFunc;
        private static PushServerCallBackFunc CbTypeCmdDoneCallBack;
        private static CallBackFuncArgConnectId DisConnFunc;
        private static CallBackFuncArgConnectId ConnFunc;
        private static CallBackFuncArgConnectId ReRegFunc;
        /// <summary>
        /// Holds at most one key, ConnId. The count rises on each type 16 event and is reset to 0
        /// by any type 20 event.
        /// </summary>
        private System.Collections.SortedList listNoHBeat = new System.Collections.SortedList();
        private DateTime prevL1Time = DateTime.MinValue;
        private double dUnitFITX1stSymbol = 100.0;
        /// <summary>
        /// Written only inside the Invoke in ShowSymL1, and read right after it on the calling
        /// thread.
        /// </summary>
        private bool useYQ = true;

        /// <summary>
        /// The three tables share one layout keyed on Sym with CaseSensitive on, so "abc" and "ABC"
        /// are separate rows and Rows.Find matches exact case only. The TS table also keeps the
        /// last flagged trade sequence number.
        /// </summary>
        public clsMarket2(int pConnId, Control MainForm, PushServerCallBackFunc pCallBackFunc, CallBackFuncArgConnectId pConnFunc, CallBackFuncArgConnectId pDisConnFunc, CallBackFuncArgConnectId pReRegFunc, PushServerCallBackFunc pCbTypeCmdDoneCallBack)
        {
            this.ConnId = pConnId;
            FormUI = MainForm;
            CallBackFunc = pCallBackFunc;
            ConnFunc = pConnFunc;
            DisConnFunc = pDisConnFunc;
            ReRegFunc = pReRegFunc;
            CbTypeCmdDoneCallBack = pCbTypeCmdDoneCallBack;
            this.DtL1Lst = new DataTable("L1");
            this.DtL1Lst.Columns.Add("Nat", typeof(short));
            this.DtL1Lst.Columns.Add("Sym", typeof(string));
            this.DtL1Lst.Columns.Add("Status", typeof(byte));
            this.DtL1Lst.Columns.Add("RegCnt", typeof(byte));
            this.DtL1Lst.CaseSensitive = true;
            this.DtL1Lst.PrimaryKey = new DataColumn[] { this.DtL1Lst.Columns["Sym"] };
            this.DtBestLst = new DataTable("Best");
            this.DtBestLst.Columns.Add("Nat", typeof(short));
            this.DtBestLst.Columns.Add("Sym", typeof(string));
            this.DtBestLst.Columns.Add("Status", typeof(byte));
            this.DtBestLst.Columns.Add("RegCnt", typeof(byte));
            this.DtBestLst.CaseSensitive = true;
            this.DtBestLst.PrimaryKey = new DataColumn[] { this.DtBestLst.Columns["Sym"] };
            this.DtTSLst = new DataTable("TS");
            this.DtTSLst.Columns.Add("Nat", typeof(short));
            this.DtTSLst.Columns.Add("Sym", typeof(string));
            this.DtTSLst.Columns.Add("SeqNo", typeof(int));
            this.DtTSLst.Columns.Add("Status", typeof(byte));
            this.DtTSLst.Columns.Add("RegCnt", typeof(byte));
            this.DtTSLst.CaseSensitive = true;
            this.DtTSLst.PrimaryKey = new DataColumn[] { this.DtTSLst.Columns["Sym"] };
        }

        /// <summary>
        /// Runs on the thread that YesClntRun calls back on. Every UI delegate is therefore
        /// marshalled through FormUI, and only when its handle exists; if it doesn't, the
        /// notification is dropped rather than queued.
        /// </summary>
        private void Callback(int connId, int cbType, IntPtr cbData, int cbDataLen)
        {
            if (this.IsToStop == 1)
            {
                return;
            }
            switch (cbType)
            {
                case 1:
                    this.IsRun = 1;
                    return;

                // The int cast of cbData is passed as the second delegate argument. The trace text
                // names this case CbTypeCmdDone.
                case 3:
                    this.RegistCmdId = 0;
                    if (FormUI.IsHandleCreated)
                    {
                        Logger.TraceLog("clsMarket2 ClntLib.CbTypeCmdDone");
                        FormUI.BeginInvoke(CbTypeCmdDoneCallBack, new object[] { this.ConnId, (int) cbData, null });
                    }
                    return;

                // The login notification is always posted. After that the first login of a run
                // reports through CbTypeCmdDoneCallBack with code 13, and any later login calls
                // ReRegFunc instead.
                case 13:
                    this.RegistCmdId = 0;
                    if (FormUI.IsHandleCreated)
                    {
                        Logger.TraceLog("clsMarket2 ClntLib.CbTypeLogin");
                        FormUI.BeginInvoke(CallBackFunc, new object[] { this.ConnId, 13, this.ConnId });
                    }
                    if (this.IsConned != 1)
                    {
                        this.IsConned = 1;
                        if (FormUI.IsHandleCreated)
                        {
                            FormUI.BeginInvoke(CbTypeCmdDoneCallBack, new object[] { this.ConnId, 13, null });
                        }
                    }
                    else if (FormUI.IsHandleCreated)
                    {
                        FormUI.BeginInvoke(ReRegFunc, new object[] { this.ConnId });
                    }
                    return;

                case 14:
                case 17:
                case 18:
                case 19:
                    return;

                // Marks the connection as stopped and starts the timer. Three seconds later
                // timerReConnect_Tick picks the next server slot and calls ConnFunc. Calling Start
                // on a timer that is already running restarts its interval.
                case 15:
                    if (FormUI.IsHandleCreated)
                    {
                        FormUI.BeginInvoke(CallBackFunc, new object[] { this.ConnId, 15, this.ConnId });
                    }
                    this.IsRun = 0;
                    if (this.timerReConnect == null)
                    {
                        this.timerReConnect = new System.Timers.Timer();
                        this.timerReConnect.AutoReset = false;
                        this.timerReConnect.Interval = 3000.0;
                        this.timerReConnect.Elapsed += new ElapsedEventHandler(this.timerReConnect_Tick);
                    }
                    this.timerReConnect.Start();
                    return;

                // A single type 16 is tolerated. Trace: the first event stores 1 and nothing
                // happens; a second one before any type 20 makes the count 2, which is over 1, so
                // code 0x10 is posted, IsRun is cleared and DisConnFunc is posted.
                case 16:
                    if (this.listNoHBeat[this.ConnId] == null)
                    {
                        this.listNoHBeat.Add(this.ConnId, 1);
                    }
                    else
                    {
                        this.listNoHBeat[this.ConnId] = ((int) this.listNoHBeat[this.ConnId]) + 1;
                    }
                    if (((int) this.listNoHBeat[this.ConnId]) > 1)
                    {
                        if (FormUI.IsHandleCreated)
                        {
                            FormUI.BeginInvoke(CallBackFunc, new object[] { this.ConnId, 0x10, this.ConnId });
                        }
                        this.IsRun = 0;
                        if (FormUI.IsHandleCreated)
                        {
                            FormUI.BeginInvoke(DisConnFunc, new object[] { this.ConnId });
                        }
                    }
                    return;

                // Any data event proves the link is alive, so the missed count goes back to 0
                // before the message type is read.
                case 20:
                    if ((this.listNoHBeat[this.ConnId] != null) && (((int) this.listNoHBeat[this.ConnId]) != 0))
                    {
                        this.listNoHBeat[this.ConnId] = 0;
                    }
                    switch (ClntLib2.YesClntMsgType(cbData))
                    {
                        // Posts code 0x65, then rounds the server's IdxConn down to a multiple of
                        // 3, e.g. 7 becomes 6, so the next timer tick starts from the first slot
                        // of that group again.
                        case 0x65:
                            if (FormUI.IsHandleCreated)
                            {
                                FormUI.BeginInvoke(CallBackFunc, new object[] { this.ConnId, 0x65, this.ConnId });
                            }
                            PushServer.clsConnectServer server = (PushServer.clsConnectServer) Global.clsPushServer.listConnectServer[this.ConnId];
                            server.IdxConn = (server.IdxConn / 3) * 3;
                            break;

                        case 0x66:
                            this.ShowSymL1(cbData, cbDataLen);
                            break;

                        case 0x67:
                            this.ShowSymTS(cbData, cbDataLen);
                            break;

                        case 0x68:
                            this.ShowSymBest(cbData, cbDataLen);
                            break;
                    }
                    return;
            }
        }

        /// <summary>
        /// Clears the state flags before YesClntRun so a restarted run handles its first login as
        /// new. IsRun is cleared once YesClntRun returns.
        /// </summary>
        public void ThrdFunc()
        {
            this.IsConned = 0;
            this.IsToStop = 0;
            YesClntCallBackFunc cbAddr = new YesClntCallBackFunc(this.Callback);
            ClntLib2.YesClntRun(this.ConnId, cbAddr);
            this.IsRun = 0;
        }

        /// <summary>
        /// Turns each best-price record into a fixed 10-level bid/ask view. The Bid and Ask arrays
        /// are allocated once and reused for every record, so each branch below writes all 10 slots
        /// to keep values from an earlier record out.
        /// </summary>
        private void ShowSymBest(IntPtr msg, int msgLen)
        {
            tmpYesClntSymBestV2 buf = new tmpYesClntSymBestV2();
            YesClntSymBestV2 msg1 = new YesClntSymBestV2 {
                Bid = new YesClntBest[10],
                Ask = new YesClntBest[10]
            };
            // VerSize is filled with the marshalled size of buf before buf goes by ref to
            // YesClntSymBestV2GetFirst.
            buf.VerSize = Marshal.SizeOf(buf);
            int num = ClntLib2.YesClntSymBestV2GetFirst(msg, msgLen, ref buf);
            // GetFirst and GetNext return a positive value while another record has been copied
            // into buf.
            while (num > 0)
            {
                // A record with exactly one of these two mask values ends the method, and any
                // records left in the buffer are not read.
                if ((buf.Mask == 0xc08) || (buf.Mask == 8))
                {
                    return;
                }
                msg1.Sym = buf.Sym;
                // When the symbol has a mapping, a local time whose HHmm is strictly between 800
                // and 1400 ends the method. For example 09:30 gives 930, which is in range, so it
                // returns. Outside that range the mapped symbol replaces the incoming one.
                if (Global.Is國內盤後盤)
                {
                    string str4;
                    TMessagePacket.xx國內下午盤商品對映表.TryGetValue(msg1.Sym.Sym, out str4);
                    if (str4 != null)
                    {
                        if ((800 < Convert.ToInt32(Global.tt本機校時後時間.ToString("HHmm"))) && (Convert.ToInt32(Global.tt本機校時後時間.ToString("HHmm")) < 1400))
                        {
                            return;
                        }
                        msg1.Sym.Sym = str4;
                    }
                }
                msg1.Mask = buf.Mask;
                msg1.PrcUnit = buf.PrcUnit;
                msg1.Date = buf.Date;
                msg1.Time = buf.Time;
                // RefPrc is only copied when bit 0x10 is set. Otherwise msg1 keeps the reference
                // price of the previous record in this call.
                if ((msg1.Mask & 0x10) > 0)
                {
                    msg1.RefPrc = buf.RefPrc;
                }
                bool flag = false;
                // Bid levels come from the regular book if bit 0x100 is set, else from the
                // pre-open book if bit 0x1000 is set, else all levels are zeroed. Trace: BidCnt 3
                // copies Bid0 to Bid2 and zeroes slots 3 to 9.
                if ((msg1.Mask & 0x100) > 0)
                {
                    msg1.BidCnt = buf.BidCnt;
                    if (msg1.BidCnt == 0)
                    {
                        for (int idx = 0; idx < 10; idx++)
                        {
                            msg1.Bid[idx].Sz = msg1.Bid[idx].Prc = msg1.Bid[idx].Mask = 0;
                        }
                    }
                    else
                    {
                        if (msg1.BidCnt > 0)
                        {
                            msg1.Bid[0] = buf.Bid0;
                        }
                        else
                        {
                            msg1.Bid[0].Sz = msg1.Bid[0].Prc = msg1.Bid[0].Mask = 0;
                        }
                        if (msg1.BidCnt > 1)
                        {
                            msg1.Bid[1] = buf.Bid1;
                        }
                        else
                        {
                            msg1.Bid[1].Sz = msg1.Bid[1].Prc = msg1.Bid[1].Mask = 0;
                        }
                        if (msg1.BidCnt > 2)
                        {
                            msg1.Bid[2] = buf.Bid2;
                        }
                        else
                        {
                            msg1.Bid[2].Sz = msg1.Bid[2].Prc = msg1.Bid[2].Mask = 0;
                        }
                        if (msg1.BidCnt > 3)
                        {
                            msg1.Bid[3] = buf.Bid3;
                        }
                        else
                        {
                            msg1.Bid[3].Sz = msg1.Bid[3].Prc = msg1.Bid[3].Mask = 0;
                        }
                        if (msg1.BidCnt > 4)
                        {
                            msg1.Bid[4] = buf.Bid4;
                        }
                        else
                        {
                            msg1.Bid[4].Sz = msg1.Bid[4].Prc = msg1.Bid[4].Mask = 0;
                        }
                        if (msg1.BidCnt > 5)
                        {
                            msg1.Bid[5] = buf.Bid5;
                        }
                        else
                        {
                            msg1.Bid[5].Sz = msg1.Bid[5].Prc = msg1.Bid[5].Mask = 0;
                        }
                        if (msg1.BidCnt > 6)
                        {
                            msg1.Bid[6] = buf.Bid6;
                        }
                        else
                        {
                            msg1.Bid[6].Sz = msg1.Bid[6].Prc = msg1.Bid[6].Mask = 0;
                        }
                        if (msg1.BidCnt > 7)
                        {
                            msg1.Bid[7] = buf.Bid7;
                        }
                        else
                        {
                            msg1.Bid[7].Sz = msg1.Bid[7].Prc = msg1.Bid[7].Mask = 0;
                        }
                        if (msg1.BidCnt > 8)
                        {
                            msg1.Bid[8] = buf.Bid8;
                        }
                        else
                        {
                            msg1.Bid[8].Sz = msg1.Bid[8].Prc = msg1.Bid[8].Mask = 0;
                        }
                        if (msg1.BidCnt > 9)
                        {
                            msg1.Bid[9] = buf.Bid9;
                        }
                        else
                        {
                            msg1.Bid[9].Sz = msg1.Bid[9].Prc = msg1.Bid[9].Mask = 0;
                        }
                    }
                }
                else if ((msg1.Mask & 0x1000) > 0)
                {
                    // Pre-open data is marked by adding bit 0x100 to the record mask and 0x10000
                    // and 0x20000 to each copied level. The flag makes the record skip the
                    // backup-source check further down.
                    flag = true;
                    msg1.Mask |= 0x100;
                    msg1.BidCnt = buf.PreOpenBidCnt;
                    // Only five pre-open levels are copied. Slots 5 to 9 are cleared.
                    if (msg1.BidCnt > 0)
                    {
                        msg1.Bid[0] = buf.PreOpenBid0;
                        msg1.Bid[0].Mask |= 0x10000;
                        msg1.Bid[0].Mask |= 0x20000;
                    }
                    else
                    {
                        msg1.Bid[0].Sz = msg1.Bid[0].Prc = msg1.Bid[0].Mask = 0;
                    }
                    if (msg1.BidCnt > 1)
                    {
                        msg1.Bid[1] = buf.PreOpenBid1;
                        msg1.Bid[1].Mask |= 0x10000;
                        msg1.Bid[1].Mask |= 0x20000;
                    }
                    else
                    {
                        msg1.Bid[1].Sz = msg1.Bid[1].Prc = msg1.Bid[1].Mask = 0;
                    }
                    if (msg1.BidCnt > 2)
                    {
                        msg1.Bid[2] = buf.PreOpenBid2;
                        msg1.Bid[2].Mask |= 0x10000;
                        msg1.Bid[2].Mask |= 0x20000;
                    }
                    else
                    {
                        msg1.Bid[2].Sz = msg1.Bid[2].Prc = msg1.Bid[2].Mask = 0;
                    }
                    if (msg1.BidCnt > 3)
                    {
                        msg1.Bid[3] = buf.PreOpenBid3;
                        msg1.Bid[3].Mask |= 0x10000;
                        msg1.Bid[3].Mask |= 0x20000;
                    }
                    else
                    {
                        msg1.Bid[3].Sz = msg1.Bid[3].Prc = msg1.Bid[3].Mask = 0;
                    }
                    if (msg1.BidCnt > 4)
                    {
                        msg1.Bid[4] = buf.PreOpenBid4;
                        msg1.Bid[4].Mask |= 0x10000;
                        msg1.Bid[4].Mask |= 0x20000;
                    }
                    else
                    {
                        msg1.Bid[4].Sz = msg1.Bid[4].Prc = msg1.Bid[4].Mask = 0;
                    }
                    for (int idx = 5; idx < 10; idx++)
                    {
                        msg1.Bid[idx].Sz = msg1.Bid[idx].Prc = msg1.Bid[idx].Mask = 0;
                    }
                }
                else
                {
                    msg1.BidCnt = 0;
                    for (int idx = 0; idx < 10; idx++)
                    {
                        msg1.Bid[idx].Sz = msg1.Bid[idx].Prc = msg1.Bid[idx].Mask = 0;
                    }
                }
                // Whatever the count was, consumers get 10 bid slots, and unused slots hold zero
                // size, price and mask.
                msg1.BidCnt = 10;
                // Same three-way choice as the bids: bit 0x200 for the regular book, bit 0x2000
                // for the pre-open book, and otherwise empty.
                if ((msg1.Mask & 0x200) > 0)
                {
                    msg1.AskCnt = buf.AskCnt;
                    if (msg1.AskCnt == 0)
                    {
                        for (int idx = 0; idx < 10; idx++)
                        {
                            msg1.Ask[idx].Sz = msg1.Ask[idx].Prc = msg1.Ask[idx].Mask = 0;
                        }
                    }
                    else
                    {
                        if (msg1.AskCnt > 0)
                        {
                            msg1.Ask[0] = buf.Ask0;
                        }
                        else
                        {
                            msg1.Ask[0].Sz = msg1.Ask[0].Prc = msg1.Ask[0].Mask = 0;
                        }
                        if (msg1.AskCnt > 1)
                        {
                            msg1.Ask[1] = buf.Ask1;
                        }
                        else
                        {
                            msg1.Ask[1].Sz = msg1.Ask[1].Prc = msg1.Ask[1].Mask = 0;
                        }
                        if (msg1.AskCnt > 2)
                        {
                            msg1.Ask[2] = buf.Ask2;
                        }
                        else
                        {
                            msg1.Ask[2].Sz = msg1.Ask[2].Prc = msg1.Ask[2].Mask = 0;
                        }
                        if (msg1.AskCnt > 3)
                        {
                            msg1.Ask[3] = buf.Ask3;
                        }
                        else
                        {
                            msg1.Ask[3].Sz = msg1.Ask[3].Prc = msg1.Ask[3].Mask = 0;
                        }
                        if (msg1.AskCnt > 4)
                        {
                            msg1.Ask[4] = buf.Ask4;
                        }
                        else
                        {
                            msg1.Ask[4].Sz = msg1.Ask[4].Prc = msg1.Ask[4].Mask = 0;
                        }
                        if (msg1.AskCnt > 5)
                        {
                            msg1.Ask[5] = buf.Ask5;
                        }
                        else
                        {
                            msg1.Ask[5].Sz = msg1.Ask[5].Prc = msg1.Ask[5].Mask = 0;
                        }
                        if (msg1.AskCnt > 6)
                        {
                            msg1.Ask[6] = buf.Ask6;
                        }
                        else
                        {
                            msg1.Ask[6].Sz = msg1.Ask[6].Prc = msg1.Ask[6].Mask = 0;
                        }
                        if (msg1.AskCnt > 7)
                        {
                            msg1.Ask[7] = buf.Ask7;
                        }
                        else
                        {
                            msg1.Ask[7].Sz = msg1.Ask[7].Prc = msg1.Ask[7].Mask = 0;
                        }
                        if (msg1.AskCnt > 8)
                        {
                            msg1.Ask[8] = buf.Ask8;
                        }
                        else
                        {
                            msg1.Ask[8].Sz = msg1.Ask[8].Prc = msg1.Ask[8].Mask = 0;
                        }
                        if (msg1.AskCnt > 9)
                        {
                            msg1.Ask[9] = buf.Ask9;
                        }
                        else
                        {
                            msg1.Ask[9].Sz = msg1.Ask[9].Prc = msg1.Ask[9].Mask = 0;
                        }
                    }
                }
                else if ((msg1.Mask & 0x2000) > 0)
                {
                    flag = true;
                    // Pre-open asks are flagged with the normal ask bit and, below, with the two
                    // extra level bits, the way pre-open bids are.
                    msg1.Mask |= 0x200;
                    msg1.AskCnt = buf.PreOpenAskCnt;
                    if (msg1.AskCnt > 0)
                    {
                        msg1.Ask[0] = buf.PreOpenAsk0;
                    }
                    else
                    {
                        msg1.Ask[0].Sz = msg1.Ask[0].Prc = msg1.Ask[0].Mask = 0;
                    }
                    if (msg1.AskCnt > 1)
                    {
                        msg1.Ask[1] = buf.PreOpenAsk1;
                    }
                    else
                    {
                        msg1.Ask[1].Sz = msg1.Ask[1].Prc = msg1.Ask[1].Mask = 0;
                    }
                    if (msg1.AskCnt > 2)
                    {
                        msg1.Ask[2] = buf.PreOpenAsk2;
                    }
                    else
                    {
                        msg1.Ask[2].Sz = msg1.Ask[2].Prc = msg1.Ask[2].Mask = 0;
                    }
                    if (msg1.AskCnt > 3)
                    {
                        msg1.Ask[3] = buf.PreOpenAsk3;
                    }
                    else
                    {
                        msg1.Ask[3].Sz = msg1.Ask[3].Prc = msg1.Ask[3].Mask = 0;
                    }
                    if (msg1.AskCnt > 4)
                    {
                        msg1.Ask[4] = buf.PreOpenAsk4;
                    }
                    else
                    {
                        msg1.Ask[4].Sz = msg1.Ask[4].Prc = msg1.Ask[4].Mask = 0;
                    }
                    // Only the pre-open levels actually copied, up to five, get the two extra
                    // bits. Trace: AskCnt 3 flags slots 0 to 2.
                    for (int idx = 0; idx < 5 && idx < msg1.AskCnt; idx++)
                    {
                        msg1.Ask[idx].Mask |= 0x10000;
                        msg1.Ask[idx].Mask |= 0x20000;
                    }
                    for (int idx = 5; idx < 10; idx++)
                    {
                        msg1.Ask[idx].Sz = msg1.Ask[idx].Prc = msg1.Ask[idx].Mask = 0;
                    }
                }
                else
                {
                    msg1.AskCnt = 0;
                    for (int idx = 0; idx < 10; idx++)
                    {
                        msg1.Ask[idx].Sz = msg1.Ask[idx].Prc = msg1.Ask[idx].Mask = 0;
                    }
                }
                // As with bids, the reported ask count is always 10.
                msg1.AskCnt = 10;
                QuoteInfo info;
                // When quote backup is on and the integrated quote entry for this symbol uses a
                // different source, a regular (not pre-open) record is skipped and the next one is
                // read. Pre-open records are always forwarded.
                if ((!flag && Global.UseQuoteBackup) && (Global.xx多報價整合.Quote.TryGetValue(msg1.Sym.Sym, out info) && (info.目前使用報價源 != xx報價源.Yuanta)))
                {
                    num = ClntLib2.YesClntSymBestV2GetNext(ref buf);
                    continue;
                }
                if (FormUI.IsHandleCreated)
                {
                    // Invoke blocks until the UI delegate returns, so the next record is not
                    // copied into the shared msg1 arrays before then.
                    FormUI.Invoke(CallBackFunc, new object[] { this.ConnId, 0x68, msg1 });
                }
                num = ClntLib2.YesClntSymBestV2GetNext(ref buf);
            }
        }

        /// <summary>
        /// Forwards each level-one record, after symbol cleanup, pre-open substitution and an
        /// optional check of the active quote source.
        /// </summary>
        private void ShowSymL1(IntPtr msg, int msgLen)
        {
            YesClntSymL1 buf = new YesClntSymL1();
            // As in ShowSymBest, VerSize is set to the marshalled size of buf before the first
            // fetch.
            buf.VerSize = Marshal.SizeOf(buf);
            int num = ClntLib2.YesClntSymL1V2GetFirst(msg, msgLen, ref buf);
            while (num > 0)
            {
                // Trailing '-' characters are trimmed, so "ABC--" becomes "ABC" before the mapping
                // lookup and the UI callback.
                buf.Sym.Sym = buf.Sym.Sym.TrimEnd(new char[] { '-' });
                if (Global.Is國內盤後盤)
                {
                    string supposeSb;
                    TMessagePacket.xx國內下午盤商品對映表.TryGetValue(buf.Sym.Sym, out supposeSb);
                    if (supposeSb != null)
                    {
                        // Uses the same HHmm window as ShowSymBest, but with an upper bound of
                        // 1445. For example 14:30 gives 1430 and returns, while 14:50 gives 1450
                        // and keeps the mapped symbol.
                        if ((800 < Convert.ToInt32(Global.tt本機校時後時間.ToString("HHmm"))) && (Convert.ToInt32(Global.tt本機校時後時間.ToString("HHmm")) < 1445))
                        {
                            return;
                        }
                        buf.Sym.Sym = supposeSb;
                    }
                }
                bool is盤前 = false;
                // Pre-open values are used only while traded volume is zero. Each Mask2 bit copies
                // a pre-open price/size pair into the regular fields and sets the matching pair of
                // Mask bits, so the UI reads them as normal last, bid or ask values.
                if (buf.Vol == 0)
                {
                    if ((buf.Mask2 & 0x20) > 0)
                    {
                        buf.Mask |= 0x100;
                        buf.Prc = buf.PreOpenPrice;
                        buf.Mask |= 0x200;
                        buf.Sz = buf.PreOpenSize;
                        is盤前 = true;
                    }
                    if ((buf.Mask2 & 0x40) > 0)
                    {
                        buf.Mask |= 0x1000;
                        buf.BidPrc = buf.PreOpenBidPrice;
                        buf.Mask |= 0x2000;
                        buf.BidSz = buf.PreOpenBidSize;
                        is盤前 = true;
                    }
                    if ((buf.Mask2 & 0x80) > 0)
                    {
                        buf.Mask |= 0x4000;
                        buf.AskPrc = buf.PreOpenAskPrice;
                        buf.Mask |= 0x8000;
                        buf.AskSz = buf.PreOpenAskSize;
                        is盤前 = true;
                    }
                }
                // The source check runs on Global.frmMain's thread. The lambda captures buf, so
                // changes made through the ref argument are seen afterwards, and a false result
                // skips this record.
                if (Global.UseQuoteBackup)
                {
                    Global.frmMain.Invoke(new MethodInvoker(() => { useYQ = Global.xx多報價整合.mm使用目前報價源(xx報價源.Yuanta, ref buf, is盤前); }));
                    if (!useYQ)
                    {
                        num = ClntLib2.YesClntSymL1V2GetNext(ref buf);
                        continue;
                    }
                }
                if (FormUI.IsHandleCreated)
                {
                    FormUI.Invoke(CallBackFunc, new object[] { this.ConnId, 0x66, buf });
                }
                num = ClntLib2.YesClntSymL1V2GetNext(ref buf);
            }
        }

        /// <summary>
        /// Forwards trade-sequence records and keeps, in DtTSLst, the sequence number of the latest
        /// flagged entry for each registered symbol.
        /// </summary>
        private void ShowSymTS(IntPtr msg, int msgLen)
        {
            tmpYesClntSymTS buf = new tmpYesClntSymTS();
            YesClntSymTS msg1 = new YesClntSymTS {
                TS = new YesClntTS[10]
            };
            int num = ClntLib2.YesClntSymTSGetFirst(msg, msgLen, ref buf);
            while (num > 0)
            {
                DataRow row;
                msg1.Sym = buf.Sym;
                // Symbols are remapped here without the time window that ShowSymL1 and ShowSymBest
                // apply.
                if (Global.Is國內盤後盤)
                {
                    string str;
                    TMessagePacket.xx國內下午盤商品對映表.TryGetValue(msg1.Sym.Sym, out str);
                    if (str != null)
                    {
                        msg1.Sym.Sym = str;
                    }
                }
                msg1.Mask = buf.Mask;
                msg1.PrcUnit = buf.PrcUnit;
                msg1.Date = buf.Date;
                msg1.RefPrc = buf.RefPrc;
                msg1.TSCnt = buf.TSCnt;
                // All ten entries are copied whatever TSCnt is, so consumers need TSCnt to know
                // how many are meaningful.
                msg1.TS[0] = buf.TS0;
                msg1.TS[1] = buf.TS1;
                msg1.TS[2] = buf.TS2;
                msg1.TS[3] = buf.TS3;
                msg1.TS[4] = buf.TS4;
                msg1.TS[5] = buf.TS5;
                msg1.TS[6] = buf.TS6;
                msg1.TS[7] = buf.TS7;
                msg1.TS[8] = buf.TS8;
                msg1.TS[9] = buf.TS9;
                if (FormUI.IsHandleCreated)
                {
                    FormUI.Invoke(CallBackFunc, new object[] { this.ConnId, 0x67, msg1 });
                }
                // The lookup uses the symbol after remapping. Symbols without a row are forwarded
                // but not tracked.
                row = this.DtTSLst.Rows.Find(msg1.Sym.Sym);
                if (row != null)
                {
                    // Scans from the last slot backwards and stores the first entry with bit
                    // 0x20000 set. If slots 3 and 7 are flagged, slot 7's SeqNo is kept. If none
                    // are flagged, the row is left unchanged.
                    for (int idx = msg1.TS.Length - 1; idx >= 0; idx--)
                    {
                        if ((msg1.TS[idx].Mask & 0x20000) > 0)
                        {
                            row["SeqNo"] = msg1.TS[idx].SeqNo;
                            break;
                        }
                    }
                }
                num = ClntLib2.YesClntSymTSGetNext(ref buf);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, because the timer has no synchronizing object, and calls
        /// ConnFunc directly on that thread. It does nothing if FormUI's handle is gone.
        /// </summary>
        private void timerReConnect_Tick(object sender, ElapsedEventArgs e)
        {
            if (FormUI.IsHandleCreated)
            {
                PushServer.clsConnectServer server = (PushServer.clsConnectServer) Global.clsPushServer.listConnectServer[this.ConnId];
                // IdxConn counts attempts and the wrap check treats IdxConn/3 as an address slot.
                // Trace with two addresses: 5 goes to 6, and 6/3 = 2 is at least 2, so it wraps to
                // 0.
                server.IdxConn++;
                if ((server.IdxConn / 3) >= server.Addr.Length)
                {
                    server.IdxConn = 0;
                }
                ConnFunc(this.ConnId);
            }
        }

    }
}
