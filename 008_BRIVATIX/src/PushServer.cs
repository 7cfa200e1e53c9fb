/*
 * Manages the quote and report push connections made through ClntLib and ClntLib2, and keeps
 * per-connection tables of which symbols and accounts are registered. AddConnect stores each
 * connection by ConnId together with a processor object (clsMarket, clsMarket2 or clsReport). Each
 * processor receives ConnectServer, DisConn, a re-register method and a command-done callback from
 * this class. ConnectServer starts that processor's thread on first use and opens the library
 * connection; ConnId 30 goes through ClntLib2. Registration requests enter through RegSymL1,
 * RegSymBest, RegSymTS and their UnReg counterparts, which may divert symbols to the multicast
 * client or Global.BradeRiaQuote before RegSym or RegSym2 update reference counts and status
 * columns. Table-driven commands go out one at a time per processor, tracked by RegistCmdId, and
 * the matching CmdDone callback settles the finished rows and sends the next waiting group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using System.Collections;
using System.IO;

namespace BRIVATIX
{
    /// <summary>
    /// Holds state shared by every connection: listConnectServer, the account and password built
    /// into every login, and the UI control used to run CallBackFunc. AddConnect must have stored a
    /// ConnId before ConnectServer or any registration method can find it.
    /// </summary>
    public class PushServer
    {
        /// <summary>
        /// Connection kinds. AddConnect tests only Market and Market2, so Report and any other byte
        /// value get a clsReport processor. The values are the character codes of single letters,
        /// and Market and Market2 differ only by letter case.
        /// </summary>
        public enum ConnectTypeEnum : byte
        {
            Market = (byte)'M',
            Report = (byte)'R',
            Market2 = (byte)'m'
        }
        /// <summary>
        /// Control whose thread runs CallBackFunc through Invoke in RegSym and RegSym2. Invoke
        /// blocks the registering thread until the callback returns, and the call is skipped while
        /// the control has no window handle.
        /// </summary>
        private Control MainForm;
        /// <summary>
        /// Within this class it is read only by Quit, as the number of 15 ms sleep-and-pump rounds
        /// before the connections are quit.
        /// </summary>
        internal const int ConnectRetryTimes = 3;
        /// <summary>
        /// Per-connection record kept in listConnectServer: candidate server addresses and ports,
        /// the processor object and its worker thread. The constructor keeps only the address and
        /// port arrays; pConnectType is not stored, so later code decides by the processor's
        /// runtime type name.
        /// </summary>
        internal class clsConnectServer
        {
            /// <summary>
            /// Parallel to Port: entry k of each array describes the same server, and ConnectServer
            /// reads both arrays at index IdxConn / 3.
            /// </summary>
            internal string[] Addr;
            internal int[] Port;
            /// <summary>
            /// Divided by three when a server is picked, so values 0, 1 and 2 all select Addr[0]
            /// and Port[0], values 3 to 5 select entry 1, and so on. This class never assigns it.
            /// </summary>
            internal int IdxConn;
            /// <summary>
            /// Holds the clsMarket, clsMarket2 or clsReport object built by AddConnect. Callers
            /// branch on GetType().Name and then cast, so only these exact type names match a
            /// branch.
            /// </summary>
            internal Object clsProcess;
            /// <summary>
            /// Stays null until ConnectServer first starts the processor's ThrdFunc. RegSym,
            /// RegSym2, Quit and End read null as "never started".
            /// </summary>
            internal Thread thdProcess;
            public clsConnectServer(ConnectTypeEnum pConnectType, string[] pMarketAddr, int[] pMarketPort)
            {
                this.Addr = pMarketAddr;
                this.Port = pMarketPort;
            }
        }
        /// <summary>
        /// Keyed by int ConnId. The non-generic SortedList indexer returns null for a missing key,
        /// which ConnectServer, RegSym, RegSym2 and RegReport test for. GetByIndex and GetKey walk
        /// the entries in key order.
        /// </summary>
        internal System.Collections.SortedList listConnectServer = new System.Collections.SortedList();
        private const char chrSepa = '|';
        /// <summary>
        /// Invoked on MainForm's thread with (ConnId, command type, symbol array) just before L1,
        /// Best and TS registrations and TS unregistrations are sent. AddConnect also hands it to
        /// every processor it creates.
        /// </summary>
        private PushServerCallBackFunc CallBackFunc;
        private string Acct = "";
        private string Pswd = "";
        private bool HasConnectaxGWMktAP = false;
        /// <summary>
        /// Matches the run of digits at the end of a symbol. Replacing that match with an empty
        /// string strips it, so "ABC123" becomes "ABC", and a symbol with no trailing digits is
        /// left unchanged. The field is static, so all instances share it.
        /// </summary>
        private static System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"\d*$");
        /// <summary>
        /// Group 1 captures the leading non-digit run and group 2 the digits right after it; for
        /// "ABC123X" these are "ABC" and "123". Only fixEUREXSymbl uses it.
        /// </summary>
        System.Text.RegularExpressions.Regex ex = new System.Text.RegularExpressions.Regex("(\\D*)(\\d*)");

        /// <summary>
        /// Initialises ClntLib and, when ClntDLibR2.dll sits in the current directory, ClntLib2 as
        /// well. A negative result from either YesClntInit returns early. Acct and Pswd then stay
        /// empty strings, and MainForm and CallBackFunc stay null.
        /// </summary>
        public PushServer(
            Control pMainForm,
            PushServerCallBackFunc pCallBackFunc,
            string pAcct,
            string pPswd)
        {
            ClntLib.YesClntSetIsVerFromString(1); 
            // Any negative init result ends construction here, and ClntLib2 is then never set up.
            if (ClntLib.YesClntInit(10) < 0)
            {
                return;
            }
            // ClntLib2 is set up only when this file exists. It is the library that ConnId 30
            // connects, disconnects, registers and quits through.
            if (File.Exists(Path.Combine(Environment.CurrentDirectory, "ClntDLibR2.dll")))
            {
                ClntLib2.YesClntLogSettings("<0", -1, -1, 40, 1);
                ClntLib2.YesClntSetIsVerFromString(1);
                if (ClntLib2.YesClntInit(10) < 0)
                {
                    return;
                }
            }

            // Stored only after both libraries have initialised. ConnectServer appends Acct to the
            // login name and passes Pswd on every connect.
            Acct = pAcct;
            Pswd = pPswd;

            this.MainForm = pMainForm;
            this.CallBackFunc = pCallBackFunc;
        }

        /// <summary>
        /// Registers a connection under pConnId and builds its processor. Market gets clsMarket
        /// wired to ReRegMarket and MarketCmdDoneCallBack, Market2 gets clsMarket2 with
        /// ReRegMarket2 and MarketCmdDoneCallBack2, and anything else gets clsReport with
        /// ReRegReport and ReportCmdDoneCallBack. Every processor also receives ConnectServer and
        /// DisConn so it can call back into them.
        /// </summary>
        public int AddConnect(ConnectTypeEnum pConnectType, int pConnId, string[] pMarketAddr, int[] pMarketPort)
        {
            try
            {
                // A duplicate ConnId is refused before anything is created, so an existing record
                // and its running thread are never replaced.
                if (this.listConnectServer.ContainsKey(pConnId) == true)
                {
                    return -1;
                }
                // The record enters the list before its processor exists. The branches below fill
                // clsProcess by looking the record up again.
                this.listConnectServer.Add(pConnId, new clsConnectServer(pConnectType, pMarketAddr, pMarketPort));

                if (pConnectType == ConnectTypeEnum.Market)
                {
                    ((clsConnectServer)this.listConnectServer[pConnId]).clsProcess =
                        new clsMarket(pConnId, MainForm, CallBackFunc, ConnectServer, DisConn, ReRegMarket, MarketCmdDoneCallBack);
                }
                else if (pConnectType == ConnectTypeEnum.Market2)
                {
                    ((clsConnectServer)this.listConnectServer[pConnId]).clsProcess =
                        new clsMarket2(pConnId, MainForm, CallBackFunc, ConnectServer, DisConn, ReRegMarket2, MarketCmdDoneCallBack2);
                }
                else
                {
                    ((clsConnectServer)this.listConnectServer[pConnId]).clsProcess =
                        new clsReport(pConnId, MainForm, CallBackFunc, ConnectServer, DisConn, ReRegReport, ReportCmdDoneCallBack);
                }
                // 0 means only that the record and processor exist; no thread has started and no
                // connection has been opened yet.
                return 0;
            }
            catch (ArgumentException)
            {
                // SortedList.Add throws ArgumentException for a duplicate key, and that case also
                // returns -1.
                return -1;
            }
        }

        /// <summary>
        /// Starts the processor thread for ConnId if none exists, then asks the library to connect
        /// to the server chosen by IdxConn / 3 and returns the library's result; -2 means ConnId
        /// was never added. ConnId 30 uses ClntLib2 and a clsMarket2 processor. Every other ConnId
        /// uses ClntLib and needs a clsMarket or clsReport processor, since only those two get a
        /// thread in the general path. Login is "BRIVATIX" + first two characters of ConnId
        /// formatted "00" + Acct: ConnId 5 gives "BRIVATIX05", ConnId 123 gives "BRIVATIX12".
        /// </summary>
        public int ConnectServer(int ConnId)
        {
            // Yields the time slice and pumps pending window messages on the calling thread before
            // the connect sequence starts.
            Thread.Sleep(0);
            Application.DoEvents();
            clsConnectServer Server =
                (clsConnectServer)this.listConnectServer[ConnId];

            if (Server == null)
            {
                return -2;
            }
            int CallBackMsgType = -1;

            // ConnId 30 is handled entirely in this block through ClntLib2, with callback message
            // type 20, and returns before the ClntLib path below.
            if (ConnId == 30) //L2
            {
                // IsRun is zeroed before Start. The loop then polls up to ten times, 15 ms apart
                // with message pumping, until the processor's IsRun turns nonzero, so the connect
                // waits at most about 150 ms for the thread.
                if (Server.thdProcess == null)
                {
                    Server.thdProcess = new Thread(((clsMarket2)Server.clsProcess).ThrdFunc);
                    ((clsMarket2)Server.clsProcess).IsRun = 0;
                    Server.thdProcess.Priority = ThreadPriority.Highest;
                    Server.thdProcess.Start();
                    for (int i = 0; i < 10; i++)
                    {
                        if ((Server.clsProcess.GetType().Name == "clsMarket2" && ((clsMarket2)Server.clsProcess).IsRun == 0) == false)
                            break;
                        Thread.Sleep(15);
                        Application.DoEvents();
                    }
                }
                string Addr = Server.Addr[Server.IdxConn / 3];
                CallBackMsgType = 20;

                int R = ClntLib2.YesClntConn(ConnId, Server.Addr[Server.IdxConn / 3], Server.Port[Server.IdxConn / 3], 3000,
                    "BRIVATIX" + ConnId.ToString("00").Substring(0, 2) + Acct, Pswd, CallBackMsgType);
                // Pauses 30 ms after every connect attempt, successful or not, and then returns
                // the library result unchanged.
                Thread.Sleep(30);
                return R;
            }
            // First connect for this ConnId: a worker is created on the processor's ThrdFunc at
            // highest priority. A clsReport connection may also start a second, below-normal
            // thread on ProcessReportQ, kept in Global.ThreadPushReportQ.
            if (Server.thdProcess == null)
            {
                if (Server.clsProcess.GetType().Name == "clsMarket")
                {
                    Server.thdProcess = new Thread(((clsMarket)Server.clsProcess).ThrdFunc);
                    ((clsMarket)Server.clsProcess).IsRun = 0;
                    Server.thdProcess.Priority = ThreadPriority.Highest;
                }
                else if (Server.clsProcess.GetType().Name == "clsReport")
                {
                    // The ProcessReportQ thread starts only for the five trader ids listed here.
                    // For any other trader, this class starts no report queue thread.
                    if (Global.Trader.Id == "A100000001" || Global.Trader.Id == "10000002" || Global.Trader.Id == "A100000003" || 
                        Global.Trader.Id == "A100000004" || Global.Trader.Id == "A100000005")
                    {
                        Logger.TraceLog("clsReport Quere Active!!");
                        Global.ThreadPushReportQ = new Thread(((clsReport)Server.clsProcess).ProcessReportQ);
                        Global.ThreadPushReportQ.Priority = ThreadPriority.BelowNormal;
                        Global.ThreadPushReportQ.Start();
                    }
                    Server.thdProcess = new Thread(((clsReport)Server.clsProcess).ThrdFunc);
                    ((clsReport)Server.clsProcess).IsRun = 0;
                    Server.thdProcess.Priority = ThreadPriority.Highest;
                }
                Server.thdProcess.Start();
                // Same wait as in the ConnId 30 path. The loop ends as soon as the clsMarket or
                // clsReport processor shows a nonzero IsRun, or after ten 15 ms rounds.
                for (int i = 0; i < 10; i++)
                {
                    if ((Server.clsProcess.GetType().Name == "clsMarket" && ((clsMarket)Server.clsProcess).IsRun == 0) == false &&
                        (Server.clsProcess.GetType().Name == "clsReport" && ((clsReport)Server.clsProcess).IsRun == 0) == false)
                        break;
                    Thread.Sleep(15);
                    Application.DoEvents();
                }
            }


            string Addr2 = Server.Addr[Server.IdxConn / 3];
            // Picks the callback message type from ConnId: 20 gives 9, 10 or 30 give 13, 12 gives
            // 17, and any other ConnId gives 19.
            switch (ConnId)
            {
                case 20:
                    CallBackMsgType = 9; break;
                case 10:
                case 30:
                    CallBackMsgType = 13; break;
                case 12:
                    CallBackMsgType = 17; break;
                default:
                    CallBackMsgType = 19; break;
            }
            // Connects through ClntLib with the same address index, 3000 argument and login layout
            // as the ConnId 30 path. It then sleeps 30 ms and returns the library result
            // unchanged.
            int R2 = ClntLib.YesClntConn(ConnId, Server.Addr[Server.IdxConn / 3], Server.Port[Server.IdxConn / 3], 3000,
                "BRIVATIX" + ConnId.ToString("00").Substring(0, 2) + Acct,
                Pswd, CallBackMsgType);
            Thread.Sleep(30);
            return R2;
        }

        /// <summary>
        /// Closes a connection through the library that opened it: ClntLib2 for ConnId 30 and
        /// ClntLib otherwise, passing 0 as the second argument. The record and thread stay in
        /// listConnectServer, so a later ConnectServer reconnects without starting another thread.
        /// </summary>
        public int DisConn(int ConnId)
        {
            if (ConnId == 30) //L2
            {
                return ClntLib2.YesClntDisc(ConnId, 0);
            }
            return ClntLib.YesClntDisc(ConnId, 0);
        }

        /// <summary>
        /// Rebuilds the clsMarket subscriptions of ConnId from its three tables. Every row still
        /// referenced (RegCnt &gt; 0) gets RegCnt reset to 1 and Status reset to 0, and is passed
        /// on to RegSymL1, RegSym for Best and RegSymTS, in that order. Rows with RegCnt 0 are left
        /// untouched. Returns -1 for a processor that is not clsMarket, and otherwise 0 whatever
        /// the sends return.
        /// </summary>
        public int ReRegMarket(int ConnId)
        {
            if (((clsConnectServer)this.listConnectServer[ConnId]).clsProcess.GetType().Name != "clsMarket")
                return -1;
            clsMarket pPush = ((clsConnectServer)this.listConnectServer[ConnId]).clsProcess as clsMarket;

            int i = 0;
            // Sized to all rows, not just the selected ones, so trailing entries keep their
            // default with a null Sym. RegSym's table update skips null or blank symbols. Example:
            // 5 rows of which 3 have RegCnt > 0 give 3 filled entries followed by 2 empty ones.
            YesClntSym[] symIptSymLst = new YesClntSym[pPush.DtL1Lst.Rows.Count];
            // Select returns a separate array of rows, so changing RegCnt and Status inside the
            // loop does not disturb the iteration.
            foreach (DataRow row in pPush.DtL1Lst.Select("RegCnt > 0"))
            {
                row["RegCnt"] = (byte)1;
                row["Status"] = (byte)0;
                YesClntSym symSym = new YesClntSym();
                symSym.Nat = Convert.ToInt16(row["Nat"]);
                symSym.Sym = row["Sym"].ToString();
                symIptSymLst[i++] = symSym;
                Logger.TraceLog("YU ReRegMarket Sym " + ConnId + " " + symSym.Nat + " " + symSym.Sym);
            }
            Logger.TraceLog("YU ReRegMarket " + ConnId + " " + symIptSymLst.Length);
            // Goes through RegSymL1, so the multicast and BradeRia routing also applies to the L1
            // rebuild. Best goes straight to RegSym below, and TS goes through RegSymTS.
            RegSymL1(ConnId, symIptSymLst);
            // With the multicast client running, Best rows are only reset to WaitReg. symIptSymLst
            // is cleared, so RegSym below adds no symbol and sends the rows waiting in the table.
            if (Global.clsMcastClnt != null)
            {
                foreach (DataRow row in pPush.DtBestLst.Select("RegCnt > 0"))
                {
                    row["Status"] = (byte)0;
                }
                symIptSymLst = null;
            }
            else
            {
                i = 0;
                symIptSymLst = new YesClntSym[pPush.DtBestLst.Rows.Count];
                foreach (DataRow row in pPush.DtBestLst.Select("RegCnt > 0"))
                {
                    row["RegCnt"] = (byte)1;
                    row["Status"] = (byte)0;
                    YesClntSym symSym = new YesClntSym();
                    symSym.Nat = Convert.ToInt16(row["Nat"]);
                    symSym.Sym = row["Sym"].ToString();
                    symIptSymLst[i++] = symSym;
                }
            }
            // If the L1 send above left a command outstanding, this call and RegSymTS stop at the
            // RegistCmdId check after updating their tables. Those rows then wait for the
            // follow-up sends from MarketCmdDoneCallBack.
            RegSym(ConnId, symIptSymLst, ClntLib.CmdType_MarketRegSymBest, xx報價源.無);

            i = 0;
            // Time-and-sales rows also carry SeqNo, which is copied into each entry so the stored
            // sequence number goes out with the registration.
            symIptSymLst = new YesClntSym[pPush.DtTSLst.Rows.Count];
            foreach (DataRow row in pPush.DtTSLst.Select("RegCnt > 0"))
            {
                row["RegCnt"] = (byte)1;
                row["Status"] = (byte)0;
                YesClntSym symSym = new YesClntSym();
                symSym.Nat = Convert.ToInt16(row["Nat"]);
                symSym.Sym = row["Sym"].ToString();
                symSym.SeqNo = Convert.ToInt32(row["SeqNo"]);
                symIptSymLst[i++] = symSym;
            }
            // RegSymTS always forwards to RegSym, with no multicast or BradeRia routing.
            RegSymTS(ConnId, symIptSymLst);
            return 0;
        }

        /// <summary>
        /// Completion handler for a clsMarket connection. It maps the finished command type to one
        /// table, settles the rows that command carried, and then sends at most one next group, so
        /// queued changes drain one command at a time. Unknown command types, and processors of
        /// other types, return without changes.
        /// </summary>
        public void MarketCmdDoneCallBack(int ConnId, int CmdDoneMsgType, object item)
        {
            if (((clsConnectServer)this.listConnectServer[ConnId]).clsProcess.GetType().Name != "clsMarket")
                return;
            clsMarket pPush = ((clsConnectServer)this.listConnectServer[ConnId]).clsProcess as clsMarket;
            Logger.TraceLog("MarketCmdDoneCallBack " + CmdDoneMsgType);
            DataTable dt;
            switch (CmdDoneMsgType)
            {
                case ClntLib.CmdType_MarketRegSymL1:
                case ClntLib.CmdType_MarketUnregSymL1:
                    dt = pPush.DtL1Lst;
                    break;
                case ClntLib.CmdType_MarketRegSymBest:
                case ClntLib.CmdType_MarketUnregSymBest:
                    dt = pPush.DtBestLst;
                    break;
                case ClntLib.CmdType_MarketRegSymTS:
                case ClntLib.CmdType_MarketUnregSymTS:
                    dt = pPush.DtTSLst;
                    break;
                // Type 13 is settled against the L1 table like an L1 registration: its ProcessReg
                // rows become Done.
                case 13:
                    dt = pPush.DtL1Lst;
                    break;
                default:
                    return;
            }
            // Locking dt serialises these status changes with RegSym, which locks the same
            // DataTable object while it updates rows.
            lock (dt)
            {
                // An unregistration finished, so rows still in ProcessUnReg are deleted, and a
                // later registration of that symbol creates a fresh row with RegCnt 1. A row that
                // RegSym put back to WaitReg while the command was running is no longer
                // ProcessUnReg, so it survives.
                if (CmdDoneMsgType == ClntLib.CmdType_MarketUnregSymL1 ||
                    CmdDoneMsgType == ClntLib.CmdType_MarketUnregSymBest ||
                    CmdDoneMsgType == ClntLib.CmdType_MarketUnregSymTS)
                {
                    DataRow[] rows = dt.Select("Status = " + (byte)RegistStatus.ProcessUnReg);
                    // Select returns a fixed array, so removing rows from dt.Rows while walking it
                    // does not disturb the walk.
                    for (int i = rows.Length - 1; i >= 0; i--)
                    {
						Logger.TraceLog("MarketCmdDoneCallBack UnReg Remove " + rows[i]["Sym"]);
                        dt.Rows.Remove(rows[i]);
                    }
                }
                else
                {
                    // A registration (or type 13) finished, so every ProcessReg row of the table
                    // becomes Done.
                    DataRow[] rows = dt.Select("Status = " + (byte)RegistStatus.ProcessReg);
                    for (int i = rows.Length - 1; i >= 0; i--)
                    {
						Logger.TraceLog("MarketCmdDoneCallBack Status Done " + rows[i]["Sym"]);
                        rows[i]["Status"] = (byte)RegistStatus.Done;
                    }
                }
            }
            // Sends at most one follow-up, in fixed priority: pending L1, Best and TS
            // registrations first, then TS, Best and L1 unregistrations. Each call passes a null
            // list and adds no symbols. It reaches the library only if RegistCmdId is 0 by then;
            // otherwise RegSym returns at that check.
            if (pPush.DtL1Lst.Select("Status = " + (byte)RegistStatus.WaitReg).Length > 0)
            {
                RegSymL1(ConnId, null);
            }
            else if (pPush.DtBestLst.Select("Status = " + (byte)RegistStatus.WaitReg).Length > 0)
            {
                RegSymBest(ConnId, null);
            }
            else if (pPush.DtTSLst.Select("Status = " + (byte)RegistStatus.WaitReg).Length > 0)
            {
                RegSymTS(ConnId, null);
            }
            else if (pPush.DtTSLst.Select("Status = " + (byte)RegistStatus.WaitUnReg).Length > 0)
            {
                UnRegSymTS(ConnId, null);
            }
            else if (pPush.DtBestLst.Select("Status = " + (byte)RegistStatus.WaitUnReg).Length > 0)
            {
                UnRegSymBest(ConnId, null);
            }
            else if (pPush.DtL1Lst.Select("Status = " + (byte)RegistStatus.WaitUnReg).Length > 0)
            {
                UnRegSymL1(ConnId, null);
            }
        }

        /// <summary>
        /// clsMarket2 counterpart of ReRegMarket: referenced L1 and TS rows are reset to RegCnt 1
        /// and Status 0 and passed back for registration. While the multicast client runs,
        /// referenced Best rows only have RegCnt lowered by one and keep their Status. Otherwise
        /// they are rebuilt like the L1 rows. Returns -1 for a processor that is not clsMarket2,
        /// and 0 otherwise.
        /// </summary>
        public int ReRegMarket2(int ConnId)
        {
            if (((clsConnectServer)this.listConnectServer[ConnId]).clsProcess.GetType().Name != "clsMarket2")
                return -1;
            clsMarket2 pPush = ((clsConnectServer)this.listConnectServer[ConnId]).clsProcess as clsMarket2;

            int i = 0;
            YesClntSym[] symIptSymLst = new YesClntSym[pPush.DtL1Lst.Rows.Count];
            foreach (DataRow row in pPush.DtL1Lst.Select("RegCnt > 0"))
            {
                row["RegCnt"] = (byte)1;
                row["Status"] = (byte)0;
                YesClntSym symSym = new YesClntSym();
                symSym.Nat = Convert.ToInt16(row["Nat"]);
                symSym.Sym = row["Sym"].ToString();
                symIptSymLst[i++] = symSym;
                Logger.TraceLog("YU2 ReRegMarket2 Sym " + ConnId + " " + symSym.Nat + " " + symSym.Sym);
            }
            Logger.TraceLog("YU2 ReRegMarket2 " + ConnId + " " + symIptSymLst.Length);
            // RegSym passes ConnId 30 on to RegSym2, and also ConnId 10 when Global.IsYU2 is set
            // and the type is not TS. TS is passed on only for ConnId 30.
            RegSymL1(ConnId, symIptSymLst);
            if (Global.clsMcastClnt != null)
            {
                foreach (DataRow row in pPush.DtBestLst.Select("RegCnt > 0"))
                {
                    row["RegCnt"] = (byte)((byte)row["RegCnt"] - 1);
                }
            }
            else
            {
                i = 0;
                symIptSymLst = new YesClntSym[pPush.DtBestLst.Rows.Count];
                foreach (DataRow row in pPush.DtBestLst.Select("RegCnt > 0"))
                {
                    row["RegCnt"] = (byte)1;
                    row["Status"] = (byte)0;
                    YesClntSym symSym = new YesClntSym();
                    symSym.Nat = Convert.ToInt16(row["Nat"]);
                    symSym.Sym = row["Sym"].ToString();
                    symIptSymLst[i++] = symSym;
                }
            }
            RegSym(ConnId, symIptSymLst, ClntLib.CmdType_MarketRegSymBest, xx報價源.無);

            i = 0;
            symIptSymLst = new YesClntSym[pPush.DtTSLst.Rows.Count];
            foreach (DataRow row in pPush.DtTSLst.Select("RegCnt > 0"))
            {
                row["RegCnt"] = (byte)1;
                row["Status"] = (byte)0;
                YesClntSym symSym = new YesClntSym();
                symSym.Nat = Convert.ToInt16(row["Nat"]);
                symSym.Sym = row["Sym"].ToString();
                symSym.SeqNo = Convert.ToInt32(row["SeqNo"]);
                symIptSymLst[i++] = symSym;
            }
            RegSymTS(ConnId, symIptSymLst);
            return 0;
        }

        /// <summary>
        /// Same settling and priority chain as MarketCmdDoneCallBack, applied to the clsMarket2
        /// tables of ConnId. The follow-ups go through the same RegSym* entry points, and RegSym
        /// passes ConnId 30 on to RegSym2.
        /// </summary>
        public void MarketCmdDoneCallBack2(int ConnId, int CmdDoneMsgType, object item)
        {
            if (((clsConnectServer)this.listConnectServer[ConnId]).clsProcess.GetType().Name != "clsMarket2")
                return;
            clsMarket2 pPush = ((clsConnectServer)this.listConnectServer[ConnId]).clsProcess as clsMarket2;
            Logger.TraceLog("MarketCmdDoneCallBack2 ");
            DataTable dt;
            switch (CmdDoneMsgType)
            {
                case ClntLib.CmdType_MarketRegSymL1:
                case ClntLib.CmdType_MarketUnregSymL1:
                    dt = pPush.DtL1Lst;
                    break;
                case ClntLib.CmdType_MarketRegSymBest:
                case ClntLib.CmdType_MarketUnregSymBest:
                    dt = pPush.DtBestLst;
                    break;
                case ClntLib.CmdType_MarketRegSymTS:
                case ClntLib.CmdType_MarketUnregSymTS:
                    dt = pPush.DtTSLst;
                    break;
                case 13:
                    dt = pPush.DtL1Lst;
                    break;
                default:
                    return;
            }
            // The same lock object that RegSym2 takes when it changes these rows.
            lock (dt)
            {
                if (CmdDoneMsgType == ClntLib.CmdType_MarketUnregSymL1 ||
                    CmdDoneMsgType == ClntLib.CmdType_MarketUnregSymBest ||
                    CmdDoneMsgType == ClntLib.CmdType_MarketUnregSymTS)
                {
                    DataRow[] rows = dt.Select("Status = " + (byte)RegistStatus.ProcessUnReg);
                    for (int i = rows.Length - 1; i >= 0; i--)
                    {
                        Logger.TraceLog("MarketCmdDoneCallBack2 UnReg Remove " + rows[i]["Sym"]);
                        dt.Rows.Remove(rows[i]);
                    }
                }
                else
                {
                    DataRow[] rows = dt.Select("Status = " + (byte)RegistStatus.ProcessReg);
                    for (int i = rows.Length - 1; i >= 0; i--)
                    {
                        Logger.TraceLog("MarketCmdDoneCallBack2 Status Done " + rows[i]["Sym"]);
                        rows[i]["Status"] = (byte)RegistStatus.Done;
                    }
                }
            }
            if (pPush.DtL1Lst.Select("Status = " + (byte)RegistStatus.WaitReg).Length > 0)
            {
                RegSymL1(ConnId, null);
            }
            else if (pPush.DtBestLst.Select("Status = " + (byte)RegistStatus.WaitReg).Length > 0)
            {
                RegSymBest(ConnId, null);
            }
            else if (pPush.DtTSLst.Select("Status = " + (byte)RegistStatus.WaitReg).Length > 0)
            {
                RegSymTS(ConnId, null);
            }
            else if (pPush.DtTSLst.Select("Status = " + (byte)RegistStatus.WaitUnReg).Length > 0)
            {
                UnRegSymTS(ConnId, null);
            }
            else if (pPush.DtBestLst.Select("Status = " + (byte)RegistStatus.WaitUnReg).Length > 0)
            {
                UnRegSymBest(ConnId, null);
            }
            else if (pPush.DtL1Lst.Select("Status = " + (byte)RegistStatus.WaitUnReg).Length > 0)
            {
                UnRegSymL1(ConnId, null);
            }
        }

        /// <summary>
        /// Rewrites the passed array in place. A symbol whose leading non-digit run equals one of
        /// the five roots below loses its first character, so "FESX5" becomes "ESX5". Other symbols
        /// and null entries are left alone. RegSym and RegSym2 call it before looking symbols up,
        /// so their tables key these rows under the shortened form.
        /// </summary>
        private void fixEUREXSymbl(ref YesClntSym[] iptSymLst)
        {
            for (int i = 0; i < iptSymLst.Length; i++)
            {
                if (iptSymLst[i].Sym != null)
                {
                    // Groups[1] is the entire leading non-digit run, so a longer prefix such as
                    // "FESXA1" does not count as FESX.
                    string prodcode = ex.Match(iptSymLst[i].Sym).Groups[1].Value;
                    if (prodcode == "FGBL" || prodcode == "FGBM" || prodcode == "FGBS" || prodcode == "FGBX" || prodcode == "FESX")
                    {
                        // Only the first character is dropped. None of the shortened roots is in
                        // the list, so a second pass leaves the symbol as it is.
                        iptSymLst[i].Sym = iptSymLst[i].Sym.Substring(1, iptSymLst[i].Sym.Length - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Single entry point for quote subscription changes. It keeps the per-symbol reference
        /// counts in the connection's tables and sends at most one outstanding command per
        /// connection. A null list (MarketCmdDoneCallBack) adds nothing and sends the rows already
        /// waiting to be registered. It returns 0 when there is nothing to send.
        /// </summary>
        public int RegSym(int ConnId, YesClntSym[] inSym, int RegMsgType, xx報價源 RegSource)
        {
            // A null list becomes an empty array, so every later loop can read inSym.Length.
            if (inSym == null) inSym = new YesClntSym[0];
            // Only the four L1 and Best unregistration types are filtered here. A symbol stays if
            // its TMessagePacket reports Is有下午盤 with mm上午盤_是否收盤() true and mm下午盤_是否在交易時間() false.
            // Otherwise it stays only while Global.PersonalSetting.is不反註冊報價 is false and
            // Global.OIReport has no row for it. Null symbols are dropped. An empty result,
            // including a null or empty input, returns 0 before any table is touched.
            switch (RegMsgType)
            {
                case ClntLib.CmdType_MarketUnregSymL1:
                case ClntLib.CmdType_MarketUnregSymBest:
                case ClntLib.CmdType_MarketUnregSymL1Pass:
                case ClntLib.CmdType_MarketUnregSymBestPass:
                    YesClntSym[] arr1 = new YesClntSym[]
                    {
                    };
                    for (int i = 0; i < inSym.Length; i++)
                    {
                        if (inSym[i].Sym != null)
                        {
                            TMessagePacket item = new TMessagePacket();
                            item.Symbol = inSym[i].Sym;
                            if (item.Is有下午盤 && item.mm上午盤_是否收盤() && item.mm下午盤_是否在交易時間() == false)
                            {
                                Array.Resize<YesClntSym>(ref arr1, arr1.Length + 1);
                                arr1[arr1.Length - 1] = inSym[i];
                            }
                            else
                            {
                                if (Global.PersonalSetting.is不反註冊報價 == false)
                                {
                                    // Single quotes are doubled for the DataTable.Select
                                    // expression, so symbol A'B produces the filter Symbol='A''B'.
                                    var rows = Global.OIReport.Select("Symbol='" + inSym[i].Sym.ToString().Replace("'", "''") + "'");
                                    if (rows.Length == 0)
                                    {
                                        Array.Resize<YesClntSym>(ref arr1, arr1.Length + 1);
                                        arr1[arr1.Length - 1] = inSym[i];
                                    }
                                }
                            }
                        }
                    }
                    if (arr1.Length == 0) return 0;
                    inSym = arr1;
                    break;
            }
            // iRC starts at -1, so any path that makes no library call reports -1.
            int iRC = -1;
            // ConnId 30, and ConnId 10 with Global.IsYU2 for non-TS types, go to RegSym2 on
            // connection 30 in batches of ten with a 10 ms pause. Only the last batch's result is
            // returned; 23 symbols give batches of 10, 10 and 3. Later batches still update
            // tables, but RegSym2 sends them only if RegistCmdId is 0 again by then. An empty list
            // sends nothing and returns -1.
            if (ConnId == 30 ||
                (Global.IsYU2 && ConnId == 10 && RegMsgType != ClntLib.CmdType_MarketRegSymTS && RegMsgType != ClntLib.CmdType_MarketUnregSymTS && RegMsgType != ClntLib.CmdType_MarketRegSymTSPass && RegMsgType != ClntLib.CmdType_MarketUnregSymTSPass))
            {
                if (inSym == null) return System.Math.Abs((int)ErrorStatus.ClntServerNotAlive);
                Logger.TraceLog("RegSym2 inSym.Length " + RegMsgType + " " + inSym.Length);
                YesClntSym[] arr = new YesClntSym[]
                    {
                    };
                for (int i = 0; i < inSym.Length; i++)
                {
                    Array.Resize<YesClntSym>(ref arr, arr.Length + 1);
                    arr[arr.Length - 1] = inSym[i];
                    if (arr.Length == 10 || i == inSym.Length - 1)
                    {
                        iRC = RegSym2(30, arr, RegMsgType, RegSource);
                        arr = new YesClntSym[] { };
                        Thread.Sleep(10);
                    }
                }
                return iRC;
            }
            else
            {
                // Element-by-element copy of inSym. fixEUREXSymbl and the table loop below work on
                // this copy.
                YesClntSym[] iptSymLstTemp =
                    new YesClntSym[]
                    {
                    };
                for (int i = 0; i < inSym.Length; i++)
                {
                    Array.Resize<YesClntSym>(ref iptSymLstTemp, iptSymLstTemp.Length + 1);
                    iptSymLstTemp[iptSymLstTemp.Length - 1] = inSym[i];
                }

                YesClntSym[] iptSymLst2 = null;
                clsMarket pPush = null;
                DataTable dt = null;
                DataRow[] rows = null;

                TMessagePacket item = new TMessagePacket();

                try
                {
                    // The six Pass types skip the record check, the stop flag, the tables and
                    // RegistCmdId. The switch below sends the caller's symbols, and the
                    // processor's state is not changed.
                    if (RegMsgType == ClntLib.CmdType_MarketUnregSymL1Pass)
                    {
                        iptSymLst2 = iptSymLstTemp;
                    }
                    else if (RegMsgType == ClntLib.CmdType_MarketUnregSymBestPass)
                    {
                        iptSymLst2 = iptSymLstTemp;
                    }
                    else if (RegMsgType == ClntLib.CmdType_MarketUnregSymTSPass)
                    {
                        iptSymLst2 = iptSymLstTemp;
                    }
                    else if (RegMsgType == ClntLib.CmdType_MarketRegSymL1Pass)
                    {
                        iptSymLst2 = iptSymLstTemp;
                    }
                    else if (RegMsgType == ClntLib.CmdType_MarketRegSymBestPass)
                    {
                        iptSymLst2 = iptSymLstTemp;
                    }
                    else if (RegMsgType == ClntLib.CmdType_MarketRegSymTSPass)
                    {
                        iptSymLst2 = iptSymLstTemp;
                    }
                    else
                    {
                        // A missing record is logged first. Then a missing record, or a processor
                        // that is not clsMarket, returns -1.
                        if (this.listConnectServer[ConnId] == null)
                        {
                            Global.swLog.WriteLine("(clsConnectServer)listConnectServer[ConnId]) == null " + ConnId);
                        }
                        if (this.listConnectServer[ConnId] == null || ((clsConnectServer)this.listConnectServer[ConnId]).clsProcess.GetType().Name != "clsMarket")
                            return -1;

                        pPush = ((clsConnectServer)this.listConnectServer[ConnId]).clsProcess as clsMarket;

                        // With no worker thread yet, ConnectServer is called to start it and
                        // connect. The exception is ConnId 10 with an L1 or Best command, which
                        // continues without connecting.
                        if (((clsConnectServer)this.listConnectServer[ConnId]).thdProcess == null)
                        {
                            if (ConnId == 10 && (RegMsgType == ClntLib.CmdType_MarketRegSymL1 || RegMsgType == ClntLib.CmdType_MarketUnregSymL1 || RegMsgType == ClntLib.CmdType_MarketRegSymBest || RegMsgType == ClntLib.CmdType_MarketUnregSymBest))
                            {
                            }
                            else
                                ConnectServer(ConnId);
                        }

                        // After Stop has set IsToStop, table-driven requests return 0 without
                        // touching the tables.
                        if (pPush.IsToStop == 1)
                        {
                            iRC = 0;
                            return 0;
                        }

                        // Within this branch only the six L1, Best and TS register and unregister
                        // types have a table; any other type returns -1.
                        switch (RegMsgType)
                        {
                            case ClntLib.CmdType_MarketRegSymL1: //InfoType == ClntLib.InfoType_L1
                            case ClntLib.CmdType_MarketUnregSymL1:
                                dt = pPush.DtL1Lst;
                                break;
                            case ClntLib.CmdType_MarketRegSymBest: //InfoType == ClntLib.InfoType_Best
                            case ClntLib.CmdType_MarketUnregSymBest:
                                dt = pPush.DtBestLst;
                                break;
                            case ClntLib.CmdType_MarketRegSymTS: //InfoType == ClntLib.InfoType_TS
                            case ClntLib.CmdType_MarketUnregSymTS:
                                dt = pPush.DtTSLst;
                                break;
                            default:
                                return -1;
                        }

                        // For registration types, a null or empty input reaches this point as an
                        // empty copy. Nothing is added, and the sweep below sends whatever is
                        // already waiting.
                        if (iptSymLstTemp != null)
                        {
                            fixEUREXSymbl(ref iptSymLstTemp);

                            // The lock covers only the for statement that follows. The RegistCmdId
                            // check and the sweep run outside it, and the result step takes the
                            // lock again.
                            lock (dt)
                            for (int i = 0; i < iptSymLstTemp.Length; i++)
                            {
                                if (iptSymLstTemp[i].Sym != null && iptSymLstTemp[i].Sym.Trim() != "")
                                {
                                    // Rows.Find searches by the table's primary key, the symbol,
                                    // so each symbol has at most one row per table.
                                    DataRow row = dt.Rows.Find(iptSymLstTemp[i].Sym);
                                    if (RegMsgType == ClntLib.CmdType_MarketRegSymL1 ||
                                        RegMsgType == ClntLib.CmdType_MarketRegSymBest ||
                                        RegMsgType == ClntLib.CmdType_MarketRegSymTS) //Reg
                                    {
                                        if (row == null)
                                        {
                                            // A new L1 symbol is refused once the L1 table holds
                                            // 1300 rows. The method returns -25 at once, keeping
                                            // rows added earlier in this call but sending nothing.
                                            // Known L1 symbols and all Best or TS symbols have no
                                            // such limit.
                                            if (RegMsgType == ClntLib.CmdType_MarketRegSymL1 && dt.Rows.Count >= 1300)
                                            {
                                                return -25;
                                            }
                                            // First reference: a new row in WaitReg with RegCnt 1,
                                            // plus SeqNo in the TS table, which the sweep below
                                            // picks up.
                                            row = dt.NewRow();
                                            row["Nat"] = iptSymLstTemp[i].Nat;
                                            row["Sym"] = iptSymLstTemp[i].Sym;
                                            row["Status"] = (byte)RegistStatus.WaitReg;
                                            row["RegCnt"] = 1;

                                            if (dt == pPush.DtTSLst)
                                            {
                                                row["SeqNo"] = iptSymLstTemp[i].SeqNo;
                                            }
                                            dt.Rows.Add(row);

                                            continue;
                                        }
                                        else
                                        {
                                            if (dt == pPush.DtTSLst)
                                            {
                                                row["SeqNo"] = iptSymLstTemp[i].SeqNo;
                                            }
                                            // A further reference raises RegCnt, and only a row at
                                            // 0 goes back to WaitReg. RegCnt 0 becomes 1 and
                                            // WaitReg; RegCnt 2 becomes 3 with Status unchanged,
                                            // so an already registered symbol is not sent again.
                                            // In the TS table, SeqNo is overwritten with the
                                            // newest value either way.
                                            if ((byte)row["RegCnt"] <= 0)
                                            {
                                                row["Status"] = (byte)RegistStatus.WaitReg;
                                            }
                                            row["RegCnt"] = (byte)row["RegCnt"] + 1;
                                        }
                                    }
                                    else //UnReg
                                    {
                                        // Unknown symbols are ignored. Each unregistration lowers
                                        // RegCnt by one without going below 0, and WaitUnReg is
                                        // set once it reaches 0. RegCnt 2 becomes 1 and stays
                                        // registered; RegCnt 1 becomes 0 and waits to be
                                        // unregistered.
                                        row = dt.Rows.Find(iptSymLstTemp[i].Sym);
                                        if (row != null)
                                        {
                                            if ((byte)row["RegCnt"] > 0)
                                            {
                                                row["RegCnt"] = (byte)row["RegCnt"] - 1;
                                            }
                                            if ((byte)row["RegCnt"] <= 0)
                                            {
                                                row["Status"] = (byte)RegistStatus.WaitUnReg;
                                            }
                                            else
                                            {
                                                // A row that is still referenced is marked WaitUnReg
                                                // anyway when its TMessagePacket reports Is有下午盤 and
                                                // mm下午盤_是否在交易時間() is true. Its RegCnt keeps the
                                                // remaining count.
                                                item.Symbol = iptSymLstTemp[i].Sym;
                                                if (item.Is有下午盤 && item.mm下午盤_是否在交易時間())
                                                {
                                                    row["Status"] = (byte)RegistStatus.WaitUnReg;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Only one table-driven command may be outstanding per processor. While
                        // RegistCmdId holds the type of an unfinished command, the table changes
                        // above stay recorded. This call then returns the absolute value of
                        // ErrorStatus.ClntServerNotAlive, and the rows wait for a later sweep.
                        if (pPush.RegistCmdId != 0)
                            return Math.Abs((int)ErrorStatus.ClntServerNotAlive);
                        try
                        {
                            switch (RegMsgType)
                            {
                                case ClntLib.CmdType_MarketRegSymL1: //InfoType == ClntLib.InfoType_L1
                                case ClntLib.CmdType_MarketRegSymBest: //InfoType == ClntLib.InfoType_Best
                                case ClntLib.CmdType_MarketRegSymTS: //InfoType == ClntLib.InfoType_TS
                                    // The sweep takes every waiting row of the table, not only the
                                    // symbols passed in, so earlier changes that met a busy
                                    // connection go out with this command. If nothing is waiting,
                                    // it returns 0 and RegistCmdId stays 0.
                                    rows = dt.Select("Status = " + (byte)RegistStatus.WaitReg);
                                    break;
                                default:
                                    rows = dt.Select("Status = " + (byte)RegistStatus.WaitUnReg);
                                    break;
                            }
                            if (rows.Length == 0)
                            {
                                return 0;
                            }

                            // The (short) and (int) casts unbox the Nat and SeqNo columns, so
                            // those columns must hold exactly these types.
                            iptSymLst2 = new YesClntSym[rows.Length];
                            for (int i = iptSymLst2.Length - 1; i > -1; i--)
                            {
                                iptSymLst2[i].Nat = (short)rows[i]["Nat"];
                                iptSymLst2[i].Sym = rows[i]["Sym"].ToString();
                                if (RegMsgType == ClntLib.CmdType_MarketRegSymTS)
                                {
                                    iptSymLst2[i].SeqNo = (int)rows[i]["SeqNo"];
                                }
                                else
                                {
                                    iptSymLst2[i].SeqNo = 0;
                                }
                                //測試交易時間是否支持YM下午盤
                                item.Symbol = iptSymLst2[i].Sym;
                                // Only the outgoing entry changes, never the row: it gets Nat 36
                                // and item.SymbolPM when item.Is有下午盤 and mm下午盤_是否在交易時間() are true.
                                // Every row of an unregistration sweep is WaitUnReg, so this
                                // applies to registration sweeps only.
                                if (item.Is有下午盤 && item.mm下午盤_是否在交易時間() && (byte)rows[i]["Status"] != (byte)RegistStatus.WaitUnReg)
                                {
                                    iptSymLst2[i].Nat = 36; // for YM 下午盤
                                    iptSymLst2[i].Sym = item.SymbolPM; // for YM 下午盤 
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog("31 ", ex);
                            Global.swLog.Flush();
                        }
                        // Marks the processor busy with this command type before the library call.
                        // The result step clears it again unless the library returns a positive
                        // value.
                        pPush.RegistCmdId = RegMsgType;
                    }

                    // Pass types: Reg variants rewrite every entry to Nat 36, SeqNo 0 and the
                    // symbol from item.mm下午盤商品代碼 before sending, while Unreg variants send the
                    // symbols as given. Each returns the library result at once, with the plain
                    // command type as command id.
                    switch (RegMsgType)
                    {
                        case ClntLib.CmdType_MarketRegSymL1Pass: //InfoType == ClntLib.InfoType_L1
                            for (int i = iptSymLst2.Length - 1; i > -1; i--)
                            {
                                iptSymLst2[i].SeqNo = 0;
                                iptSymLst2[i].Nat = 36;
                                iptSymLst2[i].Sym = item.mm下午盤商品代碼(iptSymLst2[i].Sym);
                            }
                            for (int i = 0; i < iptSymLst2.Length; i++)
                            {
                                Logger.TraceLog("YU CbgReg " + ConnId + " " + iptSymLst2[i].Sym);
                            }
                            iRC = ClntLib.YesClntMarketRegSymL1(ConnId, iptSymLst2.Length, iptSymLst2, ClntLib.CmdType_MarketRegSymL1);
						    Logger.TraceLog("YU ChgReg " + ConnId + " " + iRC);
                            return iRC;
                        case ClntLib.CmdType_MarketRegSymBestPass: //InfoType == ClntLib.InfoType_Best  
                            for (int i = iptSymLst2.Length - 1; i > -1; i--)
                            {
                                iptSymLst2[i].SeqNo = 0;
                                iptSymLst2[i].Nat = 36;
                                iptSymLst2[i].Sym = item.mm下午盤商品代碼(iptSymLst2[i].Sym);
                            }
                            for (int i = 0; i < iptSymLst2.Length; i++)
                            {
						        Logger.TraceLog("YU ChgRegBest " + ConnId + " " + iptSymLst2[i].Sym);
                            }
                            iRC = ClntLib.YesClntMarketRegSymBest(ConnId, iptSymLst2.Length, iptSymLst2, ClntLib.CmdType_MarketRegSymBest);
						    Logger.TraceLog("YU ChgRegBest " + ConnId + " " + iRC);
                            return iRC;
                        case ClntLib.CmdType_MarketRegSymTSPass: //InfoType == ClntLib.InfoType_TS
                            for (int i = iptSymLst2.Length - 1; i > -1; i--)
                            {
                                iptSymLst2[i].SeqNo = 0;
                                iptSymLst2[i].Nat = 36;
                                iptSymLst2[i].Sym = item.mm下午盤商品代碼(iptSymLst2[i].Sym);
                            }
                            iRC = ClntLib.YesClntMarketRegSymTS(ConnId, iptSymLst2.Length, iptSymLst2, ClntLib.CmdType_MarketRegSymTS);
                            return iRC;
                        case ClntLib.CmdType_MarketUnregSymL1Pass: //InfoType == ClntLib.InfoType_L1
                            for (int i = 0; i < iptSymLst2.Length; i++)
                            {
						        Logger.TraceLog("YU ChgUnReg " + ConnId + " " + iptSymLst2[i].Sym);
                            }
                            iRC = ClntLib.YesClntMarketUnregSymL1(ConnId, iptSymLst2.Length, iptSymLst2, ClntLib.CmdType_MarketUnregSymL1);
						    Logger.TraceLog("YU ChgUnReg " + ConnId + " " + iRC);
                            return iRC;
                        case ClntLib.CmdType_MarketUnregSymBestPass: //InfoType == ClntLib.InfoType_Best
                            for (int i = 0; i < iptSymLst2.Length; i++)
                            {
						        Logger.TraceLog("YU ChgUnRegBest " + ConnId + " " + iptSymLst2[i].Sym);
                            }
                            iRC = ClntLib.YesClntMarketUnregSymBest(ConnId, iptSymLst2.Length, iptSymLst2, ClntLib.CmdType_MarketUnregSymBest);
						    Logger.TraceLog("YU ChgUnRegBest " + ConnId + " " + iRC);
                            return iRC;
                        case ClntLib.CmdType_MarketUnregSymTSPass: //InfoType == ClntLib.InfoType_TS
                            for (int i = 0; i < iptSymLst2.Length; i++)
                            {
						        Logger.TraceLog("YU ChgUnReg " + ConnId + " " + iptSymLst2[i].Sym);
                            }
                            iRC = ClntLib.YesClntMarketUnregSymTS(ConnId, iptSymLst2.Length, iptSymLst2, ClntLib.CmdType_MarketUnregSymTS);
						    Logger.TraceLog("YU ChgUnReg " + ConnId + " " + iRC);
                            return iRC;
                        case ClntLib.CmdType_MarketRegSymL1: //InfoType == ClntLib.InfoType_L1
                            // Registration types hand the outgoing list to CallBackFunc first.
                            // MainForm.Invoke waits for that callback to finish, and then the list
                            // is sent with RegistCmdId as command id.
                            if (MainForm.IsHandleCreated)
                            {
                                MainForm.Invoke(this.CallBackFunc, new object[] { ConnId, ClntLib.CmdType_MarketRegSymL1, iptSymLst2 });
                            }
                            try
                            {
                                for (int i = 0; i < iptSymLst2.Length; i++)
                                {
                                    Logger.TraceLog("YU Reg " + ConnId + " " + iptSymLst2[i].Sym + "(" + iptSymLst2[i].Nat + ") " + pPush.RegistCmdId);
                                }

                                iRC = ClntLib.YesClntMarketRegSymL1(ConnId, iptSymLst2.Length, iptSymLst2, pPush.RegistCmdId);

							    Logger.TraceLog("YU Reg " + ConnId + " " + pPush.RegistCmdId + " " + iRC);
                            }
                            catch (Exception )
                            {
                                Global.swLog.Flush();
                            }
                            break;
                        case ClntLib.CmdType_MarketUnregSymL1:
                            // ConnId 12 sends no L1 unregistration. iRC stays -1, so RegistCmdId
                            // is cleared below and the rows remain WaitUnReg.
                            if (ConnId != 12)
                            {
                                for (int i = 0; i < iptSymLst2.Length; i++)
                                {
                                    Logger.TraceLog("YU UnReg " + ConnId + " " + iptSymLst2[i].Sym + " " + pPush.RegistCmdId);
                                }

                                iRC = ClntLib.YesClntMarketUnregSymL1(ConnId, iptSymLst2.Length, iptSymLst2, pPush.RegistCmdId);

							    Logger.TraceLog("YU UnReg " + ConnId + " " + pPush.RegistCmdId + " " + iRC);
                            }
                            break;
                        case ClntLib.CmdType_MarketRegSymBest: //InfoType == ClntLib.InfoType_Best
                            if (MainForm.IsHandleCreated)
                            {
                                MainForm.Invoke(this.CallBackFunc, new object[] { ConnId, ClntLib.CmdType_MarketRegSymBest, iptSymLst2 });
                            }

                            for (int i = 0; i < iptSymLst2.Length; i++)
                            {
                                Logger.TraceLog("YU RegBest " + ConnId + " " + iptSymLst2[i].Sym + "(" + iptSymLst2[i].Nat + ") " +
                                            pPush.RegistCmdId);
                            }

                            iRC = ClntLib.YesClntMarketRegSymBest(ConnId, iptSymLst2.Length, iptSymLst2, pPush.RegistCmdId);
						    Logger.TraceLog("YU RegBest " + ConnId + " " + pPush.RegistCmdId + " " + iRC);
                            break;
                        case ClntLib.CmdType_MarketUnregSymBest:

                            for (int i = 0; i < iptSymLst2.Length; i++)
                            {
                                Logger.TraceLog("YU UnRegBest " + ConnId + " " + iptSymLst2[i].Sym + " " + pPush.RegistCmdId);
                            }

                            // Best unregistrations are sent for ConnId 10 and for every other
                            // ConnId except 12. ConnId 12 ends like the L1 case above.
                            if ((ConnId == 10 && Global.clsMcastClnt != null) || ConnId == 10)
                            {
                                iRC = ClntLib.YesClntMarketUnregSymBest(ConnId, iptSymLst2.Length, iptSymLst2, pPush.RegistCmdId);
                            }
                            else if (ConnId != 12)
                            {
                                iRC = ClntLib.YesClntMarketUnregSymBest(ConnId, iptSymLst2.Length, iptSymLst2, pPush.RegistCmdId);

							    Logger.TraceLog("YU UnRegBest " + ConnId + " " + pPush.RegistCmdId + " " + iRC);
                            }
                            break;
                        case ClntLib.CmdType_MarketRegSymTS: //InfoType == ClntLib.InfoType_TS
                            if (MainForm.IsHandleCreated)
                            {
                                MainForm.Invoke(this.CallBackFunc, new object[] { ConnId, ClntLib.CmdType_MarketRegSymTS, iptSymLst2 });
                            }
                            iRC = ClntLib.YesClntMarketRegSymTS(ConnId, iptSymLst2.Length, iptSymLst2, pPush.RegistCmdId);
                            break;
                        case ClntLib.CmdType_MarketUnregSymTS:
                            if (MainForm.IsHandleCreated)
                            {
                                MainForm.Invoke(this.CallBackFunc, new object[] { ConnId, ClntLib.CmdType_MarketUnregSymTS, iptSymLst2 });
                            }
                            iRC = ClntLib.YesClntMarketUnregSymTS(ConnId, iptSymLst2.Length, iptSymLst2, pPush.RegistCmdId);
                            break;
                    }
                    // A negative result clears RegistCmdId and leaves the rows waiting, so the
                    // next sweep sends them again. A result of 0 is treated as finished at once:
                    // rows become Done, unregistered rows included, and RegistCmdId is cleared. A
                    // positive result marks the rows ProcessReg or ProcessUnReg and keeps
                    // RegistCmdId set until the completion callback.
                    try
                    {
                        if (iRC >= 0)
                        {
                            RegistStatus Status;
                            if (iRC == 0)
                            {
                                Status = RegistStatus.Done;
                            }
                            else
                            {
                                switch (RegMsgType)
                                {
                                    case ClntLib.CmdType_MarketRegSymL1: //InfoType == ClntLib.InfoType_L1
                                    case ClntLib.CmdType_MarketRegSymBest: //InfoType == ClntLib.InfoType_Best
                                    case ClntLib.CmdType_MarketRegSymTS: //InfoType == ClntLib.InfoType_TS
                                        Status = RegistStatus.ProcessReg;
                                        break;
                                    default:
                                        Status = RegistStatus.ProcessUnReg;
                                        break;
                                }
                            }
                            // rows is the array swept before the send, so only those rows change
                            // status. A row that started waiting after the sweep keeps its Wait
                            // status.
                            lock (dt)
                            {
                                for (int i = rows.Length - 1; i >= 0; i--)
                                {
                                    rows[i]["Status"] = (byte)Status;
                                }
                            }
						    Logger.TraceLog("RegSym Action " + Status);
                            if (iRC == 0)
                            {
                                pPush.RegistCmdId = 0;
                            }
                        }
                        else
                        {
                            pPush.RegistCmdId = 0;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.TraceLog("32 ", ex);
                        Global.swLog.Flush();
                    }
                    // Pauses 15 ms after every table-driven send, whatever the result.
                    Thread.Sleep(15);
                }
                catch (Exception ex)
                {
                    Logger.TraceLog("RegSym", ex);
                    Global.swLog.Flush();
                }
            }
            
            // -1 here means no library call was made, for example for ConnId 12 unregistrations,
            // or when an exception occurred before the send.
            return iRC;
        }
        /// <summary>
        /// clsMarket2 and ClntLib2 counterpart of RegSym's table path, which RegSym calls with
        /// ConnId 30. It keeps the same RegCnt counting, 1300-row L1 limit, busy gate and result
        /// handling. It differs in four ways: unregistration has no Is有下午盤 check, the Nat 36
        /// rewrite also covers unregistration sweeps, both TS Pass types return -1 without sending,
        /// and L1 and Best unregistrations are sent for every ConnId.
        /// </summary>
        public int RegSym2(int ConnId, YesClntSym[] iptSymLst, int RegMsgType, xx報價源 RegSource)
        {
            int iRC = -1;
            YesClntSym[] iptSymLst2 = null;
            clsMarket2 pPush = null;
            DataTable dt = null;
            DataRow[] rows = null;

            TMessagePacket item = new TMessagePacket();

            try
            {
                // Pass types take the list as given and skip the record check, the stop flag, the
                // tables and RegistCmdId.
                switch (RegMsgType)
                {
                    case ClntLib.CmdType_MarketRegSymL1Pass:
                        iptSymLst2 = iptSymLst;
                        break;
                    case ClntLib.CmdType_MarketRegSymBestPass:
                        iptSymLst2 = iptSymLst;
                        break;
                    case ClntLib.CmdType_MarketRegSymTSPass:
                        iptSymLst2 = iptSymLst;
                        break;
                    case ClntLib.CmdType_MarketUnregSymL1Pass:
                        iptSymLst2 = iptSymLst;
                        break;
                    case ClntLib.CmdType_MarketUnregSymBestPass:
                        iptSymLst2 = iptSymLst;
                        break;
                    case ClntLib.CmdType_MarketUnregSymTSPass:
                        iptSymLst2 = iptSymLst;
                        break;
                    default:
                        // A missing record is logged first. Then a missing record, or a processor
                        // that is not clsMarket2, returns -1.
                        if (this.listConnectServer[ConnId] == null)
                        {
                            Global.swLog.WriteLine("(clsConnectServer)listConnectServer[ConnId]) == null " + ConnId);
                        }
                        if (this.listConnectServer[ConnId] == null || ((clsConnectServer)this.listConnectServer[ConnId]).clsProcess.GetType().Name != "clsMarket2")
                            return -1;

                        pPush = ((clsConnectServer)this.listConnectServer[ConnId]).clsProcess as clsMarket2;

                        // Starts the clsMarket2 thread and connection through ConnectServer when
                        // none exists, with the same ConnId 10 exception as RegSym.
                        if (((clsConnectServer)this.listConnectServer[ConnId]).thdProcess == null)
                        {
                            if (ConnId == 10 && (RegMsgType == ClntLib.CmdType_MarketRegSymL1 || RegMsgType == ClntLib.CmdType_MarketUnregSymL1 || RegMsgType == ClntLib.CmdType_MarketRegSymBest || RegMsgType == ClntLib.CmdType_MarketUnregSymBest))
                            {
                            }
                            else
                                ConnectServer(ConnId);
                        }

                        // After Stop, table-driven requests return 0 without changes.
                        if (pPush.IsToStop == 1)
                        {
                            iRC = 0;
                            return 0;
                        }

                        switch (RegMsgType)
                        {
                            case ClntLib.CmdType_MarketRegSymL1: //InfoType == ClntLib.InfoType_L1
                            case ClntLib.CmdType_MarketUnregSymL1:
                                dt = pPush.DtL1Lst;
                                break;
                            case ClntLib.CmdType_MarketRegSymBest: //InfoType == ClntLib.InfoType_Best
                            case ClntLib.CmdType_MarketUnregSymBest:
                                dt = pPush.DtBestLst;
                                break;
                            case ClntLib.CmdType_MarketRegSymTS: //InfoType == ClntLib.InfoType_TS
                            case ClntLib.CmdType_MarketUnregSymTS:
                                dt = pPush.DtTSLst;
                                break;
                            default:
                                return -1;
                        }

                        if (iptSymLst != null)
                        {
                            // Rewrites the array it was given in place. When called from RegSym,
                            // that array is a batch built just for this call.
                            fixEUREXSymbl(ref iptSymLst);
                            lock (dt)
                            for (int i = 0; i < iptSymLst.Length; i++)
                            {
                                if (iptSymLst[i].Sym != null && iptSymLst[i].Sym.Trim() != "")
                                {
                                    DataRow row = dt.Rows.Find(iptSymLst[i].Sym);
                                    if (RegMsgType == ClntLib.CmdType_MarketRegSymL1 ||
                                        RegMsgType == ClntLib.CmdType_MarketRegSymBest ||
                                        RegMsgType == ClntLib.CmdType_MarketRegSymTS) //Reg
                                    {
                                        if (row == null)
                                        {
                                            // Same 1300-row L1 limit and -25 return as in RegSym.
                                            if (RegMsgType == ClntLib.CmdType_MarketRegSymL1 && dt.Rows.Count >= 1300)
                                            {
                                                return -25;
                                            }
                                            row = dt.NewRow();
                                            row["Nat"] = iptSymLst[i].Nat;
                                            row["Sym"] = iptSymLst[i].Sym;
                                            row["Status"] = (byte)RegistStatus.WaitReg;
                                            row["RegCnt"] = 1;
                                            if (dt == pPush.DtTSLst)
                                            {
                                                row["SeqNo"] = iptSymLst[i].SeqNo;
                                            }
                                            dt.Rows.Add(row);

                                            continue;
                                        }
                                        else
                                        {
                                            if (dt == pPush.DtTSLst)
                                            {
                                                row["SeqNo"] = iptSymLst[i].SeqNo;
                                            }
                                            if ((byte)row["RegCnt"] <= 0)
                                            {
                                                row["Status"] = (byte)RegistStatus.WaitReg;
                                            }
                                            row["RegCnt"] = (byte)row["RegCnt"] + 1;
                                        }
                                    }
                                    else //UnReg
                                    {
                                        // Lowers RegCnt and sets WaitUnReg only once it reaches 0.
                                        // Unlike RegSym, there is no Is有下午盤 check here.
                                        row = dt.Rows.Find(iptSymLst[i].Sym);
                                        if (row != null)
                                        {
                                            if ((byte)row["RegCnt"] > 0)
                                            {
                                                row["RegCnt"] = (byte)row["RegCnt"] - 1;
                                            }
                                            if ((byte)row["RegCnt"] <= 0)
                                            {
                                                row["Status"] = (byte)RegistStatus.WaitUnReg;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Same busy gate as RegSym. With a command outstanding, the table changes
                        // above wait for a later sweep.
                        if (pPush.RegistCmdId != 0)
                            return Math.Abs((int)ErrorStatus.ClntServerNotAlive);
                        try
                        {
                            switch (RegMsgType)
                            {
                                case ClntLib.CmdType_MarketRegSymL1:
                                case ClntLib.CmdType_MarketRegSymBest:
                                case ClntLib.CmdType_MarketRegSymTS:
                                    rows = dt.Select("Status = " + (byte)RegistStatus.WaitReg);
                                    break;
                                default:
                                    rows = dt.Select("Status = " + (byte)RegistStatus.WaitUnReg);
                                    break;
                            }
                            if (rows.Length == 0)
                            {
                                return 0;
                            }

                            iptSymLst2 = new YesClntSym[rows.Length];
                            for (int i = iptSymLst2.Length - 1; i > -1; i--)
                            {
                                iptSymLst2[i].Nat = (short)rows[i]["Nat"];
                                iptSymLst2[i].Sym = rows[i]["Sym"].ToString();
                                if (RegMsgType == ClntLib.CmdType_MarketRegSymTS)
                                {
                                    iptSymLst2[i].SeqNo = (int)rows[i]["SeqNo"];
                                }
                                else
                                {
                                    iptSymLst2[i].SeqNo = 0;
                                }
                                //測試交易時間是否支持YM下午盤
                                item.Symbol = iptSymLst2[i].Sym;
                                // There is no status test here, so rows in an unregistration sweep
                                // are also rewritten to Nat 36 and item.SymbolPM.
                                if (item.Is有下午盤 && item.mm下午盤_是否在交易時間())
                                {
                                    iptSymLst2[i].Nat = 36;
                                    iptSymLst2[i].Sym = item.SymbolPM;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog("31 ", ex);
                            Global.swLog.Flush();
                        }
                        // Marks this command type as in flight. The result step clears it on 0 or
                        // on a negative result.
                        pPush.RegistCmdId = RegMsgType;
                        break;
                }

                switch (RegMsgType)
                {
                    case ClntLib.CmdType_MarketRegSymL1Pass: //InfoType == ClntLib.InfoType_L1
                        for (int i = iptSymLst2.Length - 1; i > -1; i--)
                        {
                            iptSymLst2[i].SeqNo = 0;
                            iptSymLst2[i].Nat = 36;
                            iptSymLst2[i].Sym = item.mm下午盤商品代碼(iptSymLst2[i].Sym);
                        }
                        for (int i = 0; i < iptSymLst2.Length; i++)
                        {
                            Logger.TraceLog("YU2 ChgRegL1 " + ConnId + " " + iptSymLst2[i].Sym + " ");
                        }
                        iRC = ClntLib2.YesClntMarketRegSymL1(ConnId, iptSymLst2.Length, iptSymLst2, ClntLib.CmdType_MarketRegSymL1);
                        Logger.TraceLog("YU2 ChgRegL1 " + ConnId + " " + iRC);
                        return iRC;
                    case ClntLib.CmdType_MarketRegSymBestPass: //InfoType == ClntLib.InfoType_Best
                        for (int i = iptSymLst2.Length - 1; i > -1; i--)
                        {
                            iptSymLst2[i].SeqNo = 0;
                            iptSymLst2[i].Nat = 36;
                            iptSymLst2[i].Sym = item.mm下午盤商品代碼(iptSymLst2[i].Sym);
                        }
                        for (int i = 0; i < iptSymLst2.Length; i++)
                        {
                            Logger.TraceLog("YU2 ChgRegBest " + ConnId + " " + iptSymLst2[i].Sym);
                        }
                        iRC = ClntLib2.YesClntMarketRegSymBest(ConnId, iptSymLst2.Length, iptSymLst2, ClntLib.CmdType_MarketRegSymBest);
                        Logger.TraceLog("YU2 ChgRegBest " + ConnId + " " + iRC);
                        return iRC;
                    case ClntLib.CmdType_MarketRegSymTSPass: //InfoType == ClntLib.InfoType_TS
                        return iRC;
                    case ClntLib.CmdType_MarketUnregSymL1Pass: //InfoType == ClntLib.InfoType_L1
                        for (int i = 0; i < iptSymLst2.Length; i++)
                        {
                            Logger.TraceLog("YU2 ChgUnReg " + ConnId + " " + iptSymLst2[i].Sym);
                        }
                        iRC = ClntLib2.YesClntMarketUnregSymL1(ConnId, iptSymLst2.Length, iptSymLst2, ClntLib.CmdType_MarketUnregSymL1);
                        Logger.TraceLog("YU2 ChgUnReg " + ConnId + " " + iRC);
                        return iRC;
                    case ClntLib.CmdType_MarketUnregSymBestPass: //InfoType == ClntLib.InfoType_Best
                        for (int i = 0; i < iptSymLst2.Length; i++)
                        {
                            Logger.TraceLog("YU2 ChgUnRegBest " + ConnId + " " + iptSymLst2[i].Sym);
                        }
                        iRC = ClntLib2.YesClntMarketUnregSymBest(ConnId, iptSymLst2.Length, iptSymLst2, ClntLib.CmdType_MarketUnregSymBest);
                        Logger.TraceLog("YU2 ChgUnRegBest " + ConnId + iRC);
                        return iRC;
                    case ClntLib.CmdType_MarketUnregSymTSPass: //InfoType == ClntLib.InfoType_TS
                        return iRC;
                    // As in RegSym, registrations and TS unregistrations pass the list to
                    // CallBackFunc on the UI thread first. L1 and Best unregistrations are sent
                    // without it.
                    case ClntLib.CmdType_MarketRegSymL1: //InfoType == ClntLib.InfoType_L1
                     
                        if (MainForm.IsHandleCreated)
                        {
                            MainForm.Invoke(this.CallBackFunc, new object[] { ConnId, ClntLib.CmdType_MarketRegSymL1, iptSymLst2 });
                        }
                        try
                        {
                            for (int i = 0; i < iptSymLst2.Length; i++)
                            {
                                Logger.TraceLog("YU2 RegL1 " + i + " " + ConnId + " " + iptSymLst2[i].Sym + " " + pPush.RegistCmdId);
                            }
                           
                            iRC = ClntLib2.YesClntMarketRegSymL1(ConnId, iptSymLst2.Length, iptSymLst2, pPush.RegistCmdId);
                            Logger.TraceLog("YU2 RegL1 " + ConnId + " " + pPush.RegistCmdId + " " + iRC);
                            
                        }
                        catch (Exception )
                        {
                            Global.swLog.Flush();
                        }
                        break;
                    case ClntLib.CmdType_MarketUnregSymL1:

                        for (int i = 0; i < iptSymLst2.Length; i++)
                        {
                            Logger.TraceLog("YU2 UnRegL1 " + i + " " + ConnId + " " + iptSymLst2[i].Sym + " " + pPush.RegistCmdId);
                        }
                        iRC = ClntLib2.YesClntMarketUnregSymL1(ConnId, iptSymLst2.Length, iptSymLst2, pPush.RegistCmdId);
                        Logger.TraceLog("YU2 UnRegL1 " + ConnId + " " + pPush.RegistCmdId + " " + iRC);
                        break;
                    case ClntLib.CmdType_MarketRegSymBest: //InfoType == ClntLib.InfoType_Best
                        if (MainForm.IsHandleCreated)
                        {
                            MainForm.Invoke(this.CallBackFunc, new object[] { ConnId, ClntLib.CmdType_MarketRegSymBest, iptSymLst2 });
                        }
                        for (int i = 0; i < iptSymLst2.Length; i++)
                        {
                            Logger.TraceLog("YU2 RegBest " + i + " " + ConnId + " " + iptSymLst2[i].Sym + " " + pPush.RegistCmdId);
                        }

                        iRC = ClntLib2.YesClntMarketRegSymBest(ConnId, iptSymLst2.Length, iptSymLst2, pPush.RegistCmdId);
                        Logger.TraceLog("YU2 RegBest " + ConnId + " " + pPush.RegistCmdId + " " + iRC);
                        break;
                    case ClntLib.CmdType_MarketUnregSymBest:
                        for (int i = 0; i < iptSymLst2.Length; i++)
                        {
                            Logger.TraceLog("YU2 UnRegBest " + i + " " + ConnId + " " + iptSymLst2[i].Sym + " " + pPush.RegistCmdId);
                        }

                        iRC = ClntLib2.YesClntMarketUnregSymBest(ConnId, iptSymLst2.Length, iptSymLst2, pPush.RegistCmdId);
                        Logger.TraceLog("YU2 UnRegBest " + ConnId + " " + pPush.RegistCmdId + " " + iRC);
                        break;
                    case ClntLib.CmdType_MarketRegSymTS: //InfoType == ClntLib.InfoType_TS
                        if (MainForm.IsHandleCreated)
                        {
                            MainForm.Invoke(this.CallBackFunc, new object[] { ConnId, ClntLib.CmdType_MarketRegSymTS, iptSymLst2 });
                        }
                        iRC = ClntLib2.YesClntMarketRegSymTS(ConnId, iptSymLst2.Length, iptSymLst2, pPush.RegistCmdId);
                        break;
                    case ClntLib.CmdType_MarketUnregSymTS:
                        if (MainForm.IsHandleCreated)
                        {
                            MainForm.Invoke(this.CallBackFunc, new object[] { ConnId, ClntLib.CmdType_MarketUnregSymTS, iptSymLst2 });
                        }
                        iRC = ClntLib2.YesClntMarketUnregSymTS(ConnId, iptSymLst2.Length, iptSymLst2, pPush.RegistCmdId);
                        break;
                }
                // Same status and RegistCmdId handling as RegSym. 0 settles rows as Done, a
                // positive result leaves them ProcessReg or ProcessUnReg for
                // MarketCmdDoneCallBack2, and a negative result leaves them waiting.
                try
                {
                    if (iRC >= 0)
                    {
                        RegistStatus Status;
                        if (iRC == 0)
                        {
                            Status = RegistStatus.Done;
                        }
                        else
                        {
                            switch (RegMsgType)
                            {
                                case ClntLib.CmdType_MarketRegSymL1: //InfoType == ClntLib.InfoType_L1
                                case ClntLib.CmdType_MarketRegSymBest: //InfoType == ClntLib.InfoType_Best
                                case ClntLib.CmdType_MarketRegSymTS: //InfoType == ClntLib.InfoType_TS
                                    Status = RegistStatus.ProcessReg;
                                    break;
                                default:
                                    Status = RegistStatus.ProcessUnReg;
                                    break;
                            }
                        }
                        lock (dt)
                        {
                            for (int i = rows.Length - 1; i >= 0; i--)
                            {
                                rows[i]["Status"] = (byte)Status;
                            }
                        }
					    Logger.TraceLog("RegSym2 Action " + Status);
                        if (iRC == 0)
                        {
                            pPush.RegistCmdId = 0;
                        }
                    }
                    else
                    {
                        pPush.RegistCmdId = 0;
                    }
                }
                catch (Exception ex)
                {
                    Logger.TraceLog("32 ", ex);
                    Global.swLog.Flush();
                }
                Thread.Sleep(15);
            }
            catch (Exception ex)
            {
                Logger.TraceLog("RegSym2 ", ex);
                Global.swLog.Flush();
            }
            return iRC;
        }

        /// <summary>
        /// Chooses where L1 registrations go, trying routes in this order. First the multicast
        /// client when Global.clsMcastClnt exists and ConnId is not 12. Next Global.BradeRiaQuote,
        /// per symbol on ConnId 12 when is使用國外報價 is set, or the whole list on ConnId 10 when
        /// is使用國內報價 is set. Otherwise RegSym directly. With multicast running, ConnId 10 therefore
        /// never reaches the BradeRia branch.
        /// </summary>
        public int RegSymL1(int ConnId, YesClntSym[] iptSymLst)
        {
            if (ConnId != 12 && Global.clsMcastClnt != null)
            {
                // A null list returns 0 here, so a MarketCmdDoneCallBack sweep through this method
                // sends nothing while multicast runs.
                if (iptSymLst == null) return 0;

                // The RegSym result is discarded; this branch returns 1 after the loop below,
                // whatever RegSym returned.
                RegSym(ConnId, iptSymLst, ClntLib.CmdType_MarketRegSymL1, xx報價源.Mcast);
                for (int i = 0; i < iptSymLst.Length; i++)
                {
                    // For ConnId 10 only, each symbol not yet in Global.xx多報價整合.Quote gets an
                    // empty QuoteInfo keyed by the symbol as passed in, and is added to
                    // Global.clsMcastClnt.MC註冊. Symbols already present are not added twice.
                    if (iptSymLst[i].Sym != null && ConnId == 10 && Global.xx多報價整合.Quote.ContainsKey(iptSymLst[i].Sym) == false)
                    {
                        QuoteInfo q = new QuoteInfo();
                        q.商品代碼 = iptSymLst[i].Sym;
                        q.L1.Sym.Sym = iptSymLst[i].Sym;
                        q.L1.PrcUnit = 14;
                        q.L1.Mask = 0;
                        // High starts at int.MinValue and low at int.MaxValue, so any real price
                        // compares above the high and below the low.
                        q.L1.HighPrc = int.MinValue;
                        q.L1.LowPrc = int.MaxValue;
                        q.L2.Sym.Sym = iptSymLst[i].Sym;
                        q.L2.PrcUnit = (char)14;
                        q.L2.Mask = 0;
                        q.L2.BidCnt = 5;
                        q.L2.AskCnt = 5;
                        Global.xx多報價整合.Quote.Add(iptSymLst[i].Sym, q);
                        Global.clsMcastClnt.MC註冊.Add(iptSymLst[i].Sym);
                    }
                }
                return 1;
            }
            else if (ConnId == 12 && Global.BradeRiaQuote != null && ((BradeRia)Global.BradeRiaQuote).is使用國外報價)
            {
                // A null list returns 0 and null symbols are dropped. Symbols routed to BradeRia
                // go one per RegSymbol call.
                if (iptSymLst == null) return 0;
                YesClntSym[] RegYu = new YesClntSym[] { };
                for (int i = 0; i < iptSymLst.Length; i++)
                {
                    if (iptSymLst[i].Sym != null)
                    {
                        // Per symbol, the root with trailing digits stripped decides the route. A
                        // "-" entry for the root forces the main feed. A "*" entry, a root entry,
                        // an option marker "_O-" or a "/" sends the symbol to BradeRia instead.
                        // Anything else is collected into RegYu.
                        if (!ByServer.IsExist("lib", "UseBradeRia", "-" + r.Replace(iptSymLst[i].Sym, "")))
                        {
                            if (ByServer.IsExist("lib", "UseBradeRia", "*") || ByServer.IsExist("lib", "UseBradeRia", r.Replace(iptSymLst[i].Sym, "")) || iptSymLst[i].Sym.IndexOf("_O-") > 0 || iptSymLst[i].Sym.IndexOf("/") > 0)
                            {
                                ((BradeRia)Global.BradeRiaQuote).RegSymbol(ConnId, new YesClntSym[] { iptSymLst[i] }, ClntLib.CmdType_MarketRegSymL1);
                                continue;
                            }
                        }
                        Array.Resize<YesClntSym>(ref RegYu, RegYu.Length + 1);
                        RegYu[RegYu.Length - 1] = iptSymLst[i];
                    }
                }
                // Returns RegSym's result for the symbols left over. If every symbol went to
                // BradeRia or none had a value, it returns 0.
                if (RegYu.Length > 0)
                    return RegSym(ConnId, RegYu, ClntLib.CmdType_MarketRegSymL1, xx報價源.Yuanta);
                else
                    return 0;
            }

            else if (ConnId == 10 && Global.BradeRiaQuote != null && ((BradeRia)Global.BradeRiaQuote).is使用國內報價)
            {
                // The whole list, null entries included, goes to BradeRia in one RegSymbol call,
                // and the method returns 0. RegSym and the L1 table are not involved.
                if (iptSymLst == null) return 0;
                ((BradeRia)Global.BradeRiaQuote).RegSymbol(ConnId, iptSymLst, ClntLib.CmdType_MarketRegSymL1);
                return 0;
            }
            else
            {
                return RegSym(ConnId, iptSymLst, ClntLib.CmdType_MarketRegSymL1, xx報價源.Yuanta);
            }
        }
        /// <summary>
        /// While multicast runs, ConnId 10 L1 unregistrations are dropped and return 0, so that
        /// connection's L1 RegCnt never goes down through this method. Every other case goes to
        /// RegSym.
        /// </summary>
        public int UnRegSymL1(int ConnId, YesClntSym[] iptSymLst)
        {
            if (Global.clsMcastClnt != null && ConnId == 10)
            {
                return 0;
            }
            else
            {
                return RegSym(ConnId, iptSymLst, ClntLib.CmdType_MarketUnregSymL1, xx報價源.無);
            }
        }
        /// <summary>
        /// Best counterpart of RegSymL1, without a multicast branch. ConnId 12 uses the same
        /// per-symbol BradeRia rule when is使用國外報價 is set, and ConnId 10 hands the whole list to
        /// BradeRia when is使用國內報價 is set. Everything else goes to RegSym.
        /// </summary>
        public int RegSymBest(int ConnId, YesClntSym[] iptSymLst)
        {
            if (ConnId == 12 && Global.BradeRiaQuote != null && ((BradeRia)Global.BradeRiaQuote).is使用國外報價)
            {
                if (iptSymLst == null) return 0;
                YesClntSym[] RegYu = new YesClntSym[] { };
                for (int i = 0; i < iptSymLst.Length; i++)
                {
                    if (iptSymLst[i].Sym != null)
                    {
                        // Route example: the root of "ABC123" is "ABC". A "-ABC" entry keeps the
                        // symbol on RegSym; otherwise a "*" or "ABC" entry sends it to BradeRia,
                        // as does a "/" or "_O-" found after the first character.
                        if (!ByServer.IsExist("lib", "UseBradeRia", "-" + r.Replace(iptSymLst[i].Sym, "")))
                        {
                            if (ByServer.IsExist("lib", "UseBradeRia", "*") || ByServer.IsExist("lib", "UseBradeRia", r.Replace(iptSymLst[i].Sym, "")) || iptSymLst[i].Sym.IndexOf("_O-") > 0 || iptSymLst[i].Sym.IndexOf("/") > 0)
                            {
                                ((BradeRia)Global.BradeRiaQuote).RegSymbol(ConnId, new YesClntSym[] { iptSymLst[i] }, ClntLib.CmdType_MarketRegSymBest);
                                continue;
                            }
                        }
                        Array.Resize<YesClntSym>(ref RegYu, RegYu.Length + 1);
                        RegYu[RegYu.Length - 1] = iptSymLst[i];
                    }
                }
                if (RegYu.Length > 0)
                    return RegSym(ConnId, RegYu, ClntLib.CmdType_MarketRegSymBest, xx報價源.無);
                else
                    return 0;
            }
            else if (ConnId == 10 && Global.BradeRiaQuote != null && ((BradeRia)Global.BradeRiaQuote).is使用國內報價)
            {
                // The whole list goes to BradeRia with CmdType_MarketRegSymL1, the same command
                // type that RegSymL1 passes, and 0 is returned.
                if (iptSymLst == null) return 0;
                ((BradeRia)Global.BradeRiaQuote).RegSymbol(ConnId, iptSymLst, ClntLib.CmdType_MarketRegSymL1);
                return 0;
            }
            else
            {
                return RegSym(ConnId, iptSymLst, ClntLib.CmdType_MarketRegSymBest, xx報價源.無);
            }
        }
        /// <summary>
        /// Same multicast rule as UnRegSymL1: ConnId 10 Best unregistrations return 0 while
        /// multicast runs.
        /// </summary>
        public int UnRegSymBest(int ConnId, YesClntSym[] iptSymLst)
        {
            if (Global.clsMcastClnt != null && ConnId == 10)
            {
                return 0;
            }
            return RegSym(ConnId, iptSymLst, ClntLib.CmdType_MarketUnregSymBest, xx報價源.無);
        }
        /// <summary>
        /// TS requests skip the routing used for L1 and Best. In RegSym, only ConnId 30 passes them
        /// on to RegSym2.
        /// </summary>
        public int RegSymTS(int ConnId, YesClntSym[] iptSymTSLst)
        {
            return RegSym(ConnId, iptSymTSLst, ClntLib.CmdType_MarketRegSymTS, xx報價源.Yuanta);
        }
        public int UnRegSymTS(int ConnId, YesClntSym[] iptSymTSLst)
        {
            return RegSym(ConnId, iptSymTSLst, ClntLib.CmdType_MarketUnregSymTS, xx報價源.Yuanta);
        }

        /// <summary>
        /// Puts every account row of the report connection back to WaitReg, whatever its state, and
        /// sends them with RegReport. The send always targets ConnId 20, not the ConnId passed in.
        /// -1 means ConnId has no record or holds another processor type.
        /// </summary>
        public int ReRegReport(int ConnId)
        {
            if (this.listConnectServer[ConnId] == null || ((clsConnectServer)this.listConnectServer[ConnId]).clsProcess.GetType().Name != "clsReport")
                return -1;

            foreach (DataRow row in (((clsReport)((clsConnectServer)this.listConnectServer[ConnId]).clsProcess).DtActLst).Rows)
            {
                row["Status"] = (byte)RegistStatus.WaitReg;
            }

            return RegReport(20, null);
        }
        /// <summary>
        /// Completion handler for report registrations. ProcessReg accounts become Done under the
        /// table lock. If accounts are still waiting, RegReport on ConnId 20 sends them, so queued
        /// accounts drain one command at a time. Nothing in this class removes account rows.
        /// </summary>
        public void ReportCmdDoneCallBack(int ConnId, int CmdDoneMsgType, object item)
        {
            if (((clsConnectServer)this.listConnectServer[ConnId]).clsProcess.GetType().Name != "clsReport")
                return;
            clsReport pPush = ((clsConnectServer)this.listConnectServer[ConnId]).clsProcess as clsReport;

            lock (pPush.DtActLst)
            {
                foreach (DataRow row in pPush.DtActLst.Select("Status = " + (byte)RegistStatus.ProcessReg))
                {
                    row["Status"] = (byte)RegistStatus.Done;
                }
            }
            if (pPush.DtActLst.Select("Status = " + (byte)RegistStatus.WaitReg).Length > 0)
            {
                RegReport(20, null); //報告沒反註冊
            }
        }
        /// <summary>
        /// Adds accounts to the report table and, if no report command is outstanding, sends every
        /// waiting account in one command. Returns -2 for an unknown ConnId, -1 for a processor
        /// that is not a report processor, and 0 after Stop or when nothing waits. While busy it
        /// returns the absolute value of ErrorStatus.ClntServerNotAlive; otherwise it returns the
        /// library result.
        /// </summary>
        public int RegReport(int ConnId, YesClntBrnAcct[] iptActLst)
        {
            if (this.listConnectServer[ConnId] == null)
                return -2;
            if (((clsConnectServer)this.listConnectServer[ConnId]).clsProcess.GetType().Name != "clsReport")
                return -1;
            clsReport pPush = ((clsConnectServer)this.listConnectServer[ConnId]).clsProcess as clsReport;

            if (pPush.IsToStop == 1)
            {
                return 0;
            }

            int iRC = -1;
            // New accounts start in WaitReg. An account already in the table (Rows.Contains checks
            // the Acct primary key) is skipped and keeps its status and LastSeqNo, and so is a
            // repeat within iptActLst. A ConstraintException from Add is swallowed.
            if (iptActLst != null)
            {
                DataRow row;
                for (int i = 0; i < iptActLst.Length; i++)
                {
                    row = pPush.DtActLst.NewRow();
                    row["Acct"] = iptActLst[i].Acct;
                    row["Code"] = iptActLst[i].Code;
                    row["Exch"] = iptActLst[i].Exch;
                    row["LastSeqNo"] = iptActLst[i].LastSeqNo;
                    row["Status"] = (byte)RegistStatus.WaitReg;
                    try
                    {
                        if (pPush.DtActLst.Rows.Contains(iptActLst[i].Acct) == false)
                        {
                            pPush.DtActLst.Rows.Add(row);
                        }
                    }
                    catch (ConstraintException)
                    {
                    }
                }
            }
            // When a command is already outstanding, rows added above stay waiting until
            // ReportCmdDoneCallBack's follow-up sends them.
            if (pPush.RegistCmdId == 0)
            {
                YesClntBrnAcct[] iptActLst2;
                // Sends every waiting account, not just those passed in this call.
                DataRow[] rows = pPush.DtActLst.Select("Status = " + (byte)RegistStatus.WaitReg);
                if (rows.Length == 0)
                    return 0;
                iptActLst2 = new YesClntBrnAcct[rows.Length];
                for (int i = 0; i < rows.Length; i++)
                {
                    iptActLst2[i].Exch = (short)rows[i]["Exch"];
                    iptActLst2[i].Code = rows[i]["Code"].ToString();
                    iptActLst2[i].Acct = rows[i]["Acct"].ToString();
                    iptActLst2[i].LastSeqNo = (int)rows[i]["LastSeqNo"];
                }

                // Set before the library call, as in RegSym. The command id is always
                // CmdType_ReportRegBrnAcct.
                pPush.RegistCmdId = ClntLib.CmdType_ReportRegBrnAcct;
                iRC = ClntLib.YesClntReportRegBrnAcct(ConnId, iptActLst2.Length, iptActLst2, ClntLib.CmdType_ReportRegBrnAcct);
                // 0 settles the accounts as Done and clears RegistCmdId. A positive result leaves
                // them ProcessReg with RegistCmdId set, for ReportCmdDoneCallBack to settle. A
                // negative result clears RegistCmdId and leaves them WaitReg.
                if (iRC >= 0)
                {
                    RegistStatus Status;
                    if (iRC == 0)
                    {
                        Status = RegistStatus.Done;
                    }
                    else
                    {
                        Status = RegistStatus.ProcessReg;
                    }
                    lock (pPush.DtActLst)
                    {
                        for (int i = rows.Length - 1; i >= 0; i--)
                        {
                            rows[i]["Status"] = (byte)Status;
                        }
                    }
                    if (iRC == 0)
                    {
                        pPush.RegistCmdId = 0;
                    }
                }
                else
                {
                    pPush.RegistCmdId = 0;
                }
                Thread.Sleep(15);
            }
            else
            {
                iRC = Math.Abs((int)ErrorStatus.ClntServerNotAlive);
            }
            return iRC;
        }
        /// <summary>
        /// Only raises IsToStop on each processor; it joins no thread and closes no connection.
        /// After it, RegSym, RegSym2 and RegReport return 0 for table-driven requests, but Pass
        /// types in RegSym and RegSym2 are still sent.
        /// </summary>
        public void Stop()
        {
            for (int i = 0; i < this.listConnectServer.Count; i++)
            {
                if (((clsConnectServer)this.listConnectServer.GetByIndex(i)).clsProcess != null)
                {
                    if (((clsConnectServer)this.listConnectServer.GetByIndex(i)).clsProcess.GetType().Name == "clsMarket")
                    {
                        ((clsMarket)((clsConnectServer)this.listConnectServer.GetByIndex(i)).clsProcess).IsToStop = 1;
                    }
                    else if (((clsConnectServer)this.listConnectServer.GetByIndex(i)).clsProcess.GetType().Name == "clsMarket2")
                    {
                        ((clsMarket2)((clsConnectServer)this.listConnectServer.GetByIndex(i)).clsProcess).IsToStop = 1;
                    }
                    else if (((clsConnectServer)this.listConnectServer.GetByIndex(i)).clsProcess.GetType().Name == "clsReport")
                    {
                        ((clsReport)((clsConnectServer)this.listConnectServer.GetByIndex(i)).clsProcess).IsToStop = 1;
                    }
                }
            }
        }
        /// <summary>
        /// After three 15 ms sleep-and-pump rounds, calls YesClntQuit for every connection whose
        /// thread was started, using the list key as ConnId. A clsMarket2 processor quits through
        /// ClntLib2 and the rest through ClntLib. Connections never started by ConnectServer are
        /// skipped.
        /// </summary>
        public void Quit()
        {
            for (int k = 0; k < PushServer.ConnectRetryTimes; k++)
            {
                Thread.Sleep(15);
                Application.DoEvents();
            }
            for (int i = 0; i < this.listConnectServer.Count; i++)
            {
                if (((clsConnectServer)this.listConnectServer.GetByIndex(i)).thdProcess != null)
                {
                    if (((clsConnectServer)this.listConnectServer.GetByIndex(i)).clsProcess.GetType().Name == "clsMarket2")
                    {
                        ClntLib2.YesClntQuit(Convert.ToInt32(this.listConnectServer.GetKey(i)), 0);
                    }
                    else
                    {
                        ClntLib.YesClntQuit(Convert.ToInt32(this.listConnectServer.GetKey(i)), 0);
                    }
                }
            }
        }
        /// <summary>
        /// Pumps messages once, then calls Thread.Abort on every started processor thread.
        /// Global.ThreadPushReportQ is not aborted here.
        /// </summary>
        public void End()
        {
            Thread.Sleep(15);
            Application.DoEvents();            
            for (int i = 0; i < this.listConnectServer.Count; i++)
            {
                if (((clsConnectServer)this.listConnectServer.GetByIndex(i)).thdProcess != null)
                {
                    ((clsConnectServer)this.listConnectServer.GetByIndex(i)).thdProcess.Abort();
                }
            }
        }
    }
}
