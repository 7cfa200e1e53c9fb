/*
 * Sends foreign futures orders over a tag=value session opened through native client socket calls,
 * and turns incoming messages into queued report objects. Connect opens the session with a user ID
 * mixed from the trader key and local IP, registering CallBack for incoming messages. A logon
 * message makes CallBack read the trade date, subscribe the report accounts in batches and set
 * isLogin, which SendOrder checks before sending. SendOrder rewrites exchange and commodity codes
 * and price scale, serializes through FixFactory, sends, then has Global.oms sign and keep the
 * order, reporting any failure on the main form's thread. Reports are built by
 * FixFactory.CallbackFix and Fill, then put on Global.oms.CallBackQueue with an event signal.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Data;
using BRIVATIX.Order;
//國外下單物件
namespace BRIVATIX
{
    public class YuantaOMSController : IOrderServer
    {
        /// <summary>
        /// Session handle set by Connect and passed to every send and to Disconnect; it is zero
        /// before Connect.
        /// </summary>
        private IntPtr handle;
        /// <summary>
        /// Holds the delegate given to native code, keeping it reachable for as long as this object
        /// lives.
        /// </summary>
        private fnYTCS_FIX_CallBack call;
        private delegate void CheckErrorOrder(Order.YOrder SOrder, string result);
        public int serverPort = 9100;
        /// <summary>
        /// Minutes, seconds and milliseconds at construction, appended to senderCompID so instances
        /// made at different moments get different IDs.
        /// </summary>
        private string CompIDTime = DateTime.Now.ToString("mmssfff");
        public int heartBtInt = 10;
        private string tmpsenderCompID = "";
        public string workDir = "";
        public string msgId = "FE";
        /// <summary>
        /// Latest ExecID seen by CallBack, which may run on another thread; it is copied into the
        /// subscription message, and Disconnect resets it to " ".
        /// </summary>
        public volatile string execID = " ";
        public bool LogSendInfo = true;
        /// <summary>
        /// Taken once at construction, so the log file names keep the start date for the object's
        /// whole life.
        /// </summary>
        private string today = DateTime.Today.ToString("yyyy.MM.dd");
        /// <summary>
        /// Invoked through frmMain.BeginInvoke so the error display runs on the UI thread without
        /// blocking the caller.
        /// </summary>
        private CheckErrorOrder errorOrder = new CheckErrorOrder(Order.ForeignYOrder.CheckErrorOrder);
        private string tradeDay = "";
        /// <summary>
        /// ByServer is asked first; only when it returns "" is the routing service queried, with
        /// code NFM for mode M, NFT for 0, 4 or 7, NFS for P and NFP otherwise. The first row's
        /// ServerIP is used, and with no rows a fixed "host:port,host:port" pair is used. The
        /// getter runs again on every read, so Connect does the lookup twice.
        /// </summary>
        public override string serverIp
        {
            get
            {
                string IP = ByServer.GetServerIP("OMS", Global.Trader.Key);
                if (IP == "")
                {
                    DataSet ds = null;
                    switch (Global.AppConfigMode)
                    {
                        case "M":
                            ds = Global.wsRouting.GetOrderServer("NFM", "", "", "", "", "");
                            // Assumes the service result has at least one table.
                            if (ds.Tables[0].Rows.Count == 0)
                            {
                                IP = "127.0.0.1:9100,127.0.0.1:9101";
                            }
                            else if (ds.Tables[0].Rows[0]["ServerIP"].ToString().IndexOf("127.0.0.1") > -1)
                            {
                                // In mode M, a local address in the result calls
                                // lib.StartImera(true) before that address is used.
                                lib.StartImera(true);
                                IP = ds.Tables[0].Rows[0]["ServerIP"].ToString();
                            }
                            else
                            {
                                IP = ds.Tables[0].Rows[0]["ServerIP"].ToString();
                            }
                            break;
                        case "0":
                        case "4":
                        case "7":
                            ds = Global.wsRouting.GetOrderServer("NFT", "", "", "", "", "");
                            if (ds.Tables[0].Rows.Count == 0)
                            {
                                IP = "10.220.34.10:9100,10.0.9.52:9101";
                            }
                            else
                            {
                                IP = ds.Tables[0].Rows[0]["ServerIP"].ToString();
                            }
                            break;
                        case "P":
                            ds = Global.wsRouting.GetOrderServer("NFS", "", "", "", "", "");
                            if (ds.Tables[0].Rows.Count == 0)
                            {
                                IP = "172.21.40.31:9100,172.21.40.32:9101";
                            }
                            else
                            {
                                IP = ds.Tables[0].Rows[0]["ServerIP"].ToString();
                            }
                            break;
                        default:
                            ds = Global.wsRouting.GetOrderServer("NFP", "", "", "", "", "");
                            if (ds.Tables[0].Rows.Count == 0)
                            {
                                IP = "10.204.4.11:9100,10.204.4.12:9101";
                            }
                            else
                            {
                                IP = ds.Tables[0].Rows[0]["ServerIP"].ToString();
                            }
                            break;
                    }
                }
                return IP;
            }
        }

        public string senderCompID
        {
            get
            {
                // While tmpsenderCompID is empty, the ID is rebuilt on each read; otherwise it is
                // returned unchanged.
                if (tmpsenderCompID == "")
                {
                    // Characters of trader_key and of the reversed local IP digits are
                    // interleaved. For example, trader_key ABCDE with digits 10123 reverses to
                    // 32101 and gives A3B2C1D0E1.
                    string LocalIpReverse = lib.mm字串內容反轉(Global.LocalIp.Replace(".", ""));
                    string TradeKey = "";
                    for (int i = 0; i < 10; i++)
                    {
                        if (trader_key.Length > i)
                        {
                            TradeKey = TradeKey + trader_key.Substring(i, 1);
                        }
                        if (LocalIpReverse.Length > i)
                        {
                            TradeKey = TradeKey + LocalIpReverse.Substring(i, 1);
                        }
                    }
                    // The two inputs together must supply at least 10 characters or Substring
                    // throws.
                    TradeKey = TradeKey.Substring(0, 10);
                    return "BRIVATIX_" + TradeKey + "_" + clientIp + "_" + CompIDTime;
                }
                else
                {
                    return tmpsenderCompID;
                }
            }
        }

        public string sessionLogFileName
        {
            get
            {
                // Relative to the current directory, with the date from construction.
                return @".\Log\SessionLog" + today + ".log";
            }
        }

        public string dataLogFileName
        {
            get
            {
                return @".\Log\DataLog" + today + ".log";
            }
        }

        public YuantaOMSController()
        {
            call = new fnYTCS_FIX_CallBack(CallBack);
        }

        public override int Connect()
        {
            // Cleared before every connect, so the session always logs on with an empty password.
            this.pwd = "";
            int ret = 0;
            try
            {
                string TradeKey = trader_key;
                string LocalIpReverse = lib.mm字串內容反轉(Global.LocalIp.Replace(".", ""));
                string userID = "";
                // Same interleaving as senderCompID, so userID equals the 10-character part of the
                // sender ID.
                for (int i = 0; i < 10; i++)
                {
                    if (trader_key.Length > i)
                    {
                        userID = userID + trader_key.Substring(i, 1);
                    }
                    if (LocalIpReverse.Length > i)
                    {
                        userID = userID + LocalIpReverse.Substring(i, 1);
                    }
                }
                userID = userID.Substring(0, 10);
                Logger.TraceLog("FIXOMX userID : " + userID);
                Logger.TraceLogFlushConsole("OMS " + serverIp + ";" + heartBtInt);
                // Every mode reaches the same call.
                switch (Global.AppConfigMode)
                {
                    case "0":
                    case "4":
                    case "7":
                    default:
                        handle = YTCliSocket.fnYTCS_NewConnect(serverIp, heartBtInt, clientIp, userID, pwd, msgId, sessionLogFileName, call);
                        break;
                }
                // The raw handle value is returned for the caller to judge.
                ret = handle.ToInt32();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ret;
        }

        public override int Disconnect()
        {
            // Reset so the next subscription after a reconnect carries " " as its ExecID.
            this.execID = " ";
            return YTCliSocket.fnYTCS_disconnect(handle);
        }

        public override void SendOrder(YOrder order)
        {
            // Mutates the caller's order: PreClOrdID "X" and ClOrdID "123" give "X123", and
            // sending the same object twice would prefix it twice.
            order.ClOrdID = Global.PreClOrdID + order.ClOrdID;
            order.ClientID = senderCompID;
            order.ChanncelType = Global.ChanncelType;
            // Exchange names are mapped first, then some commodities override the exchange, so CL
            // becomes NYM whatever exchange it came with.
            if (Global.OMSKind != "0")
            {
                switch (order.Exchange)
                {
                    case "SIMEX":
                        order.Exchange = "SGX";
                        break;
                    case "CBOT":
                        order.Exchange = "CBT";
                        break;
                    case "TOCOM":
                        order.Exchange = "TCE";
                        break;
                    case "HKFE":
                        order.Exchange = "HKF";
                        break;
                    case "NYBOT":
                        order.Exchange = "NBT";
                        break;
                    case "LIFFE":
                        order.Exchange = "LIF";
                        break;
                    case "EUREX":
                        order.Exchange = "EUX";
                        break;
                }
                switch (order.Commodity)
                {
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
                    case "UN":
                    case "US":
                    case "UB":
                    case "W":
                    case "YC":
                    case "YK":
                    case "YM":
                        order.Exchange = "CBT";
                        break;
                    case "CL":
                    case "GC":
                    case "HG":
                    case "HO":
                    case "MGC":
                    case "NG":
                    case "QM":
                    case "RB":
                    case "SI":
                        order.Exchange = "NYM";
                        break;
                    case "ESX":
                        order.Commodity = "FESX";
                        break;
                    case "GBX":
                        order.Commodity = "FGBX";
                        break;
                    case "GBL":
                        order.Commodity = "FGBL";
                        break;
                    case "GBM":
                        order.Commodity = "FGBM";
                        break;
                    case "GBS":
                        order.Commodity = "FGBS";
                        break;
                }
                // Prices are rescaled only for non-market orders that are not 改價 or 減量 updates.
                // For example, HG 30500 becomes 3.05, NE 0.5 becomes 5000 and SI 1850 becomes
                // 18.5; an empty StopPrice is left alone.
                if (order.Limit != YOrder.LimitEnum.市價)
                {
                    switch (order.Commodity)
                    {
                        case "HG"://國外美國銅轉換為美分/磅
                        case "HO"://國外NYMEX 燃油1$=0.0001
                            #region 報價為美分/磅
                            if (order.UpdtFlag != YOrder.UpdtFlagEnum.改價
                                && order.UpdtFlag != YOrder.UpdtFlagEnum.減量)
                            {
                                order.Price = (Convert.ToDouble(order.Price) * 0.0001).ToString();
                                if (order.StopPrice != "")
                                {
                                    order.StopPrice = (Convert.ToDouble(order.StopPrice) * 0.0001).ToString();
                                }
                            }
                            break;
                        #endregion
                        case "NE":
                            #region 報價為美分/桶 1$=100美分 00000.001=0.1美分
                            if (order.UpdtFlag != YOrder.UpdtFlagEnum.改價
                                && order.UpdtFlag != YOrder.UpdtFlagEnum.減量)
                            {
                                order.Price = (Convert.ToDouble(order.Price) * 10000).ToString();
                                if (order.StopPrice != "")
                                {
                                    order.StopPrice = (Convert.ToDouble(order.StopPrice) * 10000).ToString();
                                }
                            }
                            break;
                        #endregion
                        case "SI"://國外COMEX美國白銀轉換為美元/盎司
                            #region 報價為美分/盎司
                            if (order.UpdtFlag != YOrder.UpdtFlagEnum.改價
                                && order.UpdtFlag != YOrder.UpdtFlagEnum.減量)
                            {
                                order.Price = (Convert.ToDouble(order.Price) * 0.01).ToString();//1美分=0.01美元
                                if (order.StopPrice != "")
                                {
                                    order.StopPrice = (Convert.ToDouble(order.StopPrice) * 0.01).ToString();
                                }
                            }
                            #endregion
                            break;
                    }
                }
            }
            // Applies whatever OMSKind is.
            if (order.Commodity == "LCO")
            {
                order.Exchange = "LIF";
            }
            // Msg must run before Msg_len, which only reads the string Msg built.
            AbstractFix fix = FixFactory.SendFix(order);
            string msg = fix.Msg();
            string msgType = fix.Msg_type();
            int msgLen = fix.Msg_len();
            string result = "";
            // When not logged in, the message is built but not sent, and the error text goes to
            // the UI thread.
            if (!isLogin)
            {
                Global.frmMain.BeginInvoke(errorOrder, new object[] { order, "國外下單主機連線失敗 無法\"下單\"及\"接收回報\" 請檢查憑證是否已匯入,SSLVPN是否已連線" });
                return;
            }
            if (!SendFix(msgType, msg, msgLen, ref result))
            {
                Global.frmMain.BeginInvoke(errorOrder, new object[] { order, result });
                return;
            }
            if (order.Commodity == "LCO")
            {
                Logger.TraceLog("LCO電文", order.Exchange, msg);
            }
            // Signing runs only after a successful send, and KeepSecondOrder only after signing
            // succeeds.
            if (!Global.oms.Sign(order, msgType, msg, ref result))
            {
                Global.frmMain.BeginInvoke(errorOrder, new object[] { order, result });
                return;
            }
            Global.oms.KeepSecondOrder(order);
        }

        /// <summary>
        /// Returns "" on success or the error text, for callers that report by string.
        /// </summary>
        private string SendFix(string msgType, string msg, int msgLen)
        {
            string tmp = "";
            SendFix(msgType, msg, msgLen, ref tmp);
            return tmp;
        }

        private bool SendFix(string msgType, string msg, int msgLen, ref string result)
        {
            // Any non-negative native return counts as success.
            if (YTCliSocket.fnYTCS_send(handle, msgType, msg, msgLen) >= 0)
                return true; //成功
            else
            {
                result = "連線下單主機失敗, 請重新登入";
                return false;
            }
        }

        /// <summary>
        /// Swaps OrderNo and SecondaryOrderNo on the caller's order before building the request,
        /// and the swap stays on that object. Returns "" on success or the error text.
        /// </summary>
        public override string OrderStatusRequest(YOrder order)
        {
            string tmp = order.OrderNo;
            order.OrderNo = order.SecondaryOrderNo;
            order.SecondaryOrderNo = tmp;
            order.ClientID = senderCompID;
            FixOrderStatusRequest fix = new FixOrderStatusRequest(order);
            return SendFix(fix.Msg_type(), fix.Msg(), fix.Msg_len());
        }

        /// <summary>
        /// Sends the distinct broker and account pairs of registryAccount and returns "" when every
        /// message went out, otherwise the first error text.
        /// </summary>
        public string ExecutionReportSubscription()
        {

            if (registryAccount == null)
            {
                return "未有可註冊帳號";
            }
            FixExecutionReportSubscription fix = new FixExecutionReportSubscription();
            fix.ClientID = senderCompID;
            fix.ExecID = this.execID;
            DataTable dtAccount = registryAccount.DefaultView.ToTable(true, "broker", "account");

            Logger.TraceLogFlush("registryAccount.DefaultView : " + dtAccount.Rows.Count);

            // Batches of at most 20 accounts per message. For example, 45 accounts go out as 20,
            // 20 and 5. A failed batch send stops the loop and returns its error text.
            if (dtAccount.Rows.Count > 20)//每次最多註冊20個帳號
            {
                // Copies the schema then clears it, to serve as the buffer for the current batch
                // of up to 20 rows.
                DataTable dtAccountTmp = registryAccount.DefaultView.ToTable(true, "broker", "account");//用於記錄目前註冊的20個帳號
                dtAccountTmp.Clear();
                for (int i = 0; i < dtAccount.Rows.Count; i++)
                {
                    dtAccountTmp.Rows.Add(dtAccount.Rows[i].ItemArray);
                    // For example, 45 accounts send at rows 20, 40 and 45, giving batches of 20,
                    // 20 and 5.
                    if (dtAccountTmp.Rows.Count % 20 == 0 || i == dtAccount.Rows.Count - 1)
                    {
                        fix.NoSubscription = dtAccountTmp.Rows.Count.ToString();
                        fix.dtAccount = dtAccountTmp;
                        Global.oms.log("註冊資訊 " + fix.Msg_type() + " " + fix.Msg() + " " + fix.Msg_len());
                        // Arguments are evaluated left to right, so Msg runs before Msg_len and
                        // the length matches the text sent; the same fix object is reused with
                        // each batch overwriting its fields.
                        string sendRet = SendFix(fix.Msg_type(), fix.Msg(), fix.Msg_len());//送註冊資訊
                        if (sendRet != "")
                        {
                            return sendRet;
                        }
                        dtAccountTmp.Clear();
                    }
                }
                return "";
            }
            // Twenty rows or fewer, including zero, go out as a single message.
            fix.NoSubscription = dtAccount.Rows.Count.ToString();
            fix.dtAccount = dtAccount;
            Global.oms.log("註冊資訊 " + fix.Msg_type() + " " + fix.Msg() + " " + fix.Msg_len());
            return SendFix(fix.Msg_type(), fix.Msg(), fix.Msg_len());//送註冊資訊
        }
        /// <summary>
        /// Called by the native session with raw ANSI pointers. Each message is length-checked,
        /// filtered by type, split on char 1, scanned for ExecID, built by FixFactory and filled
        /// before it is queued; any failed step drops it.
        /// </summary>
        public void CallBack(IntPtr msg_type, IntPtr msg, int msg_len, int sess_idx)
        {
            string inputMsgType = "";
            string inputMsg = "";
            if (!CheckMsg(msg, msg_len, ref inputMsg))
            {
                return;
            }
            if (!CheckMsgType(msg_type, ref inputMsgType, inputMsg))
            {
                return;
            }
            // CheckMsg already trimmed char 1 from both ends, so the split has no empty trailing
            // item for SaveExecId to reject.
            string[] fixArray = inputMsg.Split(Convert.ToChar(1));
            if (!SaveExecId(fixArray))
            {
                return;
            }
            // Types FixFactory does not know give null and are dropped.
            AbstractFix backFix = FixFactory.CallbackFix(inputMsgType);
            if (backFix == null)
            {
                return;
            }
            if (!backFix.Fill(fixArray))
            {
                Global.oms.log("回報資料有錯", inputMsg);
                return;
            }
            // The consumer (OMSHelper.ReportDataThread) dequeues under this lock on its own thread.
            lock (Global.oms.CallBackQueue)
                Global.oms.CallBackQueue.Enqueue(backFix.GetItems());
            // Wakes the consumer waiting on the queue.
            Global.oms.CallBackResetEvent.Set();
        }

        /// <summary>
        /// Returns true only for 3, 9, 8 and C, the types passed on as reports. Logon A and logout
        /// 5 are handled here and return false so they are not queued, and other types are logged
        /// and dropped.
        /// </summary>
        private bool CheckMsgType(IntPtr msg_type, ref string inputMsg_type, string inputMsg)
        {
            inputMsg_type = Marshal.PtrToStringAnsi(msg_type);
            switch (inputMsg_type)
            {
                case "3":
                case "9":
                case "8":
                case "C":
                    return true;
                case "A":
                    Logger.TraceLog("國外連線登入成功 開始註冊回報帳號");
                    if (!LogonProcess(inputMsg))
                    {
                        Logger.TraceLog("註冊國外回報發生錯誤");
                        lib.ShowErrorBox("註冊國外回報發生錯誤，下單連線中斷\n請檢查憑證是否已匯入,SSLVPN是否已連線\n或至「系統」中按「錯誤回報(記錄檔+目前畫面)」後\n重新啟動程式");
                    }
                    else
                    {
                        isLogin = true;
                        // Invoke blocks until the UI thread has hidden the info box.
                        Global.frmMain.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                        {
                            Global.oms.InfoMsg.Hide();
                        }));
                    }
                    break;
                case "5":
                    Logger.TraceLog("國外連線登出");
                    isLogin = false;
                    Global.frmMain.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        // Shows the disconnected, logging-in message from context 1.
                        Global.oms.InfoMsg.MsgContext(1);//顯示斷訊,登入中
                        Global.oms.InfoMsg.Show();
                    }));
                    break;
                default:
                    Logger.TraceLog("Callback收到異常inputMsg_type " + inputMsg_type);
                    return false;
            }
            return false;
        }

        private bool LogonProcess(string inputMsg)
        {
            try
            {
                // Takes the 8 digits after "64="; no match leaves tradeDay empty.
                Regex rx = new Regex(@"64=(\d{8})");
                string hstTradeDate = rx.Match(inputMsg).Groups[1].Value;
                tradeDay = hstTradeDate;

                // A failed subscription makes the caller show an error box and leaves isLogin
                // unchanged.
                string ret = ExecutionReportSubscription();
                if (ret != "")
                {
                    Global.oms.log("註冊回報發生錯誤 " + ret);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Global.oms.log("註冊回報發生錯誤 " + ex.ToString());
                return false;
            }
        }

        private bool CheckMsg(IntPtr msg, int msg_len, ref string inputMsg)
        {
            inputMsg = Marshal.PtrToStringAnsi(msg);
            // The byte count under the system default encoding must equal msg_len; a mismatch is
            // logged and the message dropped.
            if (Encoding.Default.GetBytes(inputMsg).Length == msg_len)
            {
                inputMsg = inputMsg.Trim(Convert.ToChar(1));
                return true;
            }
            Global.oms.log("Callback收到msg和msglen長度不同", msg_len + " " + inputMsg);
            return false;
        }

        /// <summary>
        /// Items are checked in order until the ExecID tag; any earlier item without exactly one
        /// '=' rejects the whole message, and items after the ExecID are not checked.
        /// </summary>
        private bool SaveExecId(string[] fixArray)
        {
            string[] tmps = null;
            foreach (string fix in fixArray)
            {
                tmps = fix.Split('=');
                if (tmps.Length != 2)
                {
                    Global.oms.log("回報資料有錯 ");
                    return false;
                }
                else if (tmps[0] == ((int)FixMapping.ExecID).ToString())
                {
                    execID = tmps[1];
                    break;
                }
            }
            return true;
        }

    }

    /// <summary>
    /// Base for order servers, holding the shared session state and giving do-nothing defaults;
    /// trader_key and clientIp feed the IDs, and isLogin gates SendOrder.
    /// </summary>
    public abstract class IOrderServer
    {
        public DataTable registryAccount;
        /// <summary>
        /// Set true by a logon whose subscription succeeds and false by logout.
        /// </summary>
        public bool isLogin;
        public String trader_key = "";
        public String pwd = "";
        public String clientIp = "";
        public abstract String serverIp { get; }
        public virtual void SendOrder(YOrder order)
        {

        }
        public virtual int Connect()
        {
            return 0;
        }
        public virtual int Disconnect()
        {
            return 0;
        }
        public virtual String OrderStatusRequest(YOrder order)
        {
            return "";
        }
    }

}
