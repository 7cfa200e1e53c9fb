/*
 * Wraps a configurable order server behind three background worker threads. Each thread drains its
 * own queue and blocks on its own AutoResetEvent when the queue is empty. Order and trade reports
 * are handed to the main form through Invoke, so the handlers run on the UI thread. When the
 * original of a price-change or quantity-reduction order is reported deleted, a stored replacement
 * order is resent. Orders with a certificate are signed in Sign, and the matching "C" report later
 * posts that stored signature to a web service. Classes below build FIX-style order messages from
 * a YOrder, and YTCliSocket declares entry points of a native socket library.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Data;
using System.Windows.Forms;


using BRIVATIX.Order;

namespace BRIVATIX
{
    /// <summary>
    /// Owns the order server instance and the send, report and verify worker threads, which start
    /// in the constructor before Connect is ever called.
    /// </summary>
    public class OMSHelper
    {

        public delegate void CallBackClear();
        /// <summary>
        /// The delegates below are bound to static handlers and are only ever run through
        /// Global.frmMain.Invoke, so those handlers always execute on the UI thread and never on a
        /// worker.
        /// </summary>
        public CallBackClear callBackClear = new CallBackClear(ThreadCallBack.PushServerClear);
        private CallBackOrder callBackOrder = new CallBackOrder(ThreadCallBack.PushServerOrder);
        private CallBackTrade callBackTrade = new CallBackTrade(ThreadCallBack.PushServerTrade);
        private CallBackNewOrder callBackNewOrder = new CallBackNewOrder(BRIVATIXOrderLib.OrderNewRecord);
        private CheckErrorOrder errorOrder = new CheckErrorOrder(ForeignYOrder.CheckErrorOrder);

        private delegate DataRow CallBackNewOrder(ref YOrder order);
        private delegate DataRow CallBackTrade(YesClntTrd item);
        private delegate void CallBackOrder(YesClntOrd item);
        private delegate void CheckErrorOrder(YOrder SOrder, string result);
        private delegate void ReportPool();


        /// <summary>
        /// Each worker thread is paired with an AutoResetEvent. A producer must enqueue under the
        /// queue's lock and then call Set, otherwise the worker stays blocked in WaitOne even
        /// though items are waiting.
        /// </summary>
        private Thread sendThread;
        public AutoResetEvent SendOrderResetEvent;

        private Thread reportThread;
        public AutoResetEvent CallBackResetEvent;

        private Thread verifyThread;
        public AutoResetEvent VerifyResetEvent;

        /// <summary>
        /// Producers and consumers lock on the queue object itself, so any code that enqueues from
        /// outside must take the same lock.
        /// </summary>
        public Queue<YOrder> SendOrderQueue = new Queue<YOrder>();
        public Queue<object> CallBackQueue = new Queue<object>();
        public Queue<YesClntOrd> VerifyQueue = new Queue<YesClntOrd>();
        

        public  Hashtable OrderList = new Hashtable(256);

        /// <summary>
        /// Lets Connect return 0 without reconnecting; only a successful Connect sets it and
        /// Disconnect clears it.
        /// </summary>
        private bool isConnection = false;

        public OMSInfoMsg InfoMsg;

        #region oms和ivr

        /// <summary>
        /// These properties forward to oms, which stays null when the configured server kind is
        /// neither "0" nor "1", so any access then throws NullReferenceException.
        /// </summary>
        public string trader_key
        {
            get { return oms.trader_key; }
            set { oms.trader_key = value; }
        }
        public string pwd
        {
            get { return oms.pwd; }
            set { oms.pwd = value; }
        }
        public string clientIp
        {
            get { return oms.clientIp; }
            set { oms.clientIp = value; }
        }
        public DataTable registryAccount
        {
            get { return oms.registryAccount; }
            set { oms.registryAccount = value; }
        }

   
        /// <summary>
        /// Keyed by the OrderNo of a price-change or reduction order and holding the replacement
        /// new order. KeepSecondOrder writes it from the caller's thread and CheckSecondOrder reads
        /// it on the report thread, hence the locks.
        /// </summary>
        private Dictionary<string, YOrder> dicSecondOrder = new Dictionary<string, YOrder>();

        /// <summary>
        /// Only supplies a schema for NewRow. The rows it creates are kept in dicSignature without
        /// ever being added to the table.
        /// </summary>
        private DataTable dtSignatureDataRow = new DataTable();
        /// <summary>
        /// Keyed by ClOrdID. Sign fills it and Verify removes each entry the first time its "C"
        /// report arrives.
        /// </summary>
        private Dictionary<string, DataRow> dicSignature = new Dictionary<string, DataRow>();
        #endregion

        IOrderServer oms = null;
        
        public OMSHelper()
        {
            // Both "0" and "1" select the same controller; any other value leaves oms null.
            Global.OMSKind = ByServer.Get("lib", "FuturesOrderServer");
            switch (Global.OMSKind)
            {
                case "0":                        
                case "1":
                    this.oms = new YuantaOMSController();
                    break;                    
            }

            // Each event is created before its thread starts, because the thread calls WaitOne on
            // it as soon as it finds its queue empty.
            this.SendOrderResetEvent = new AutoResetEvent(false);
            this.sendThread = new Thread(new ThreadStart(SendThread));
            this.sendThread.Start();

            this.CallBackResetEvent = new AutoResetEvent(false);
            this.reportThread = new Thread(new ThreadStart(ReportDataThread));
            this.reportThread.Start();

            this.VerifyResetEvent = new AutoResetEvent(false);
            this.verifyThread = new Thread(new ThreadStart(VerityThread));
            this.verifyThread.Name = "OMSSignVerity";
            this.verifyThread.Start();

            // These column names must match the reads in SaveSignatureInfo and DoVerify.
            dtSignatureDataRow.Columns.Add("MsgType", typeof(string));
            dtSignatureDataRow.Columns.Add("Branch", typeof(string));
            dtSignatureDataRow.Columns.Add("BranchFull", typeof(string));
            dtSignatureDataRow.Columns.Add("Account", typeof(string));
            dtSignatureDataRow.Columns.Add("CertID", typeof(string));
            dtSignatureDataRow.Columns.Add("OrderString", typeof(string));
            dtSignatureDataRow.Columns.Add("Signature", typeof(string));
        }

        /// <summary>
        /// Returns 0 on success or when already connected, and -999 when oms.Connect throws; the
        /// exception text is then logged and shown in an error box.
        /// </summary>
        public int Connect()
        {
            if (this.isConnection)
                return 0;

            int ret = 0;
            string msg = "";

            try
            {
                this.oms.Connect();
            }
            catch (Exception error)
            {
                msg = error.Message;
                ret = -999;
            }
            if (ret < 0)
            {
                this.log("OMS啟動失敗 ", ret + " " + msg);
                lib.ShowErrorBox("OMS啟動失敗 " + ret + " " + msg);
                this.isConnection = false;
            }
            else
            {
                // Replacement orders kept from a previous session are dropped so that a stale
                // entry is never resent.
                this.dicSecondOrder.Clear();
                this.log("OMS啟動 ", ret.ToString());
                this.isConnection = true;
                // A new info window is created and shown on every successful connect.
                this.InfoMsg = new OMSInfoMsg();
                this.InfoMsg.Show();
            }
            return ret;
        }
        /// <summary>
        /// Stops all three workers before disconnecting, so no queued send or report is processed
        /// after the server link is closed.
        /// </summary>
        public int Close()
        {
            AbortThread(this.sendThread);
            AbortThread(this.reportThread);
            AbortThread(this.verifyThread);
            return this.Disconnect();
        }
        public int Disconnect()
        {
            // The flag is cleared before the server call, so a later Connect will retry even if
            // oms.Disconnect throws.
            this.isConnection = false;
            return oms.Disconnect();
        }

        private void AbortThread(Thread t)
        {
            if (t == null)
                return;
            t.Abort();
            // Waits up to 3000 ms for the abort to finish, then interrupts the thread if it is
            // still blocked.
            if (!t.Join(3000))
                t.Interrupt();
            t = null;
        }

        /// <summary>
        /// Sends synchronously on the caller's thread and bypasses SendOrderQueue. OrderNo and
        /// SecondaryOrderNo are swapped first, e.g. "A1"/"B2" become "B2"/"A1".
        /// </summary>
        public void Send(YOrder order)
        {
            string  number= order.OrderNo;
            order.OrderNo = order.SecondaryOrderNo;
            order.SecondaryOrderNo = number;
            // Records the send time as HH:mm:ss, keyed by Global.PreClOrdID plus ClOrdID.
            // Hashtable.Add throws on a duplicate key, so a second send with the same ClOrdID
            // fails before SendOrder is reached.
            Global.oms.OrderList.Add(Global.PreClOrdID + order.ClOrdID, new SendOrdeInfo(DateTime.Now.ToString("HH:mm:ss"),order));
            
            this.oms.SendOrder(order);
        }
        /// <summary>
        /// Dequeues under the lock but sends outside it, so producers are never blocked by a slow
        /// send. A failure on one item is logged and the loop continues; the outer catch ends the
        /// thread quietly, for example when Close aborts it.
        /// </summary>
        private void SendThread()
        {
            YOrder item = null;

            try
            {

                while (true)
                {
                    lock (this.SendOrderQueue)
                    {
                        if (this.SendOrderQueue.Count == 0)
                        {
                            // Reset on every pass so that an empty queue leads to a wait instead
                            // of resending the previous item.
                            item = null;
                        }
                        else
                        {
                            item = this.SendOrderQueue.Dequeue();
                        }
                    }
                    if (item == null)
                    {
                        this.SendOrderResetEvent.WaitOne();
                    }
                    else
                    {
                        try
                        {
                            this.oms.SendOrder(item);
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog("送單發生問題", ex);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true without signing when no account row is found, when CertSN is null, or when
        /// DMAIp is set and the internet IP is listed for it. It returns false with result set when
        /// signing fails or throws, for example when dicSignature already holds this ClOrdID.
        /// </summary>
        public bool Sign(YOrder order,string msgType, string msg,ref string result)
        {
            // Rows.Find with two values requires the table's primary key to be exactly these two
            // columns, Account and then SalesID.
            DataRow dr = Global.DsAccount.Tables[0].Rows.Find(new object[] { order.Account, order.SalesID });
            if (dr != null && dr["CertSN"] != DBNull.Value && (dr["DMAIp"] == DBNull.Value 
                || !BRIVATIX.Initial.clsInitial.IsListedIp(dr["DMAIp"].ToString(), Global.InternetIp)))
            {
                string certSN = dr["CertSN"].ToString();
                string certID = dr["CertID"].ToString();
                SignSignature sign = new SignSignature(certSN, certID);
                try
                {
                    // The \x01 separators in both the joint and msg become underscores, so "D"
                    // plus "11=X\x01" is signed as "D_11=X_".
                    string message = msgType + Convert.ToChar(1).ToString() + msg;
                    message = message.Replace(Convert.ToChar(1), '_');
                    string signData = sign.DoSignSignature(message);
                    // DoSignSignature reports failure through this text prefix rather than an
                    // exception.
                    if (signData.StartsWith("簽章失敗:"))
                    {
                        result = signData;
                        return false;
                    }
                    // Broker is stored as Branch and IBCode as BranchFull; DoVerify reads them
                    // back under those names.
                    SaveSignatureInfo(msgType,order.Broker, order.IBCode, order.Account, order.ClOrdID, certID, message, signData);
                }
                catch (Exception ex)
                {
                    Logger.TraceLog("簽章發生問題", ex);
                    result = "簽章發生問題";
                    return false;
                }
                finally
                {
                    sign = null;
                }
            }
            return true;
        }
        private void SaveSignatureInfo(string msgType,string branch, string branchfull, string account, string clOrdID, string certID, string orderString, string signature)
        {
            DataRow dr = dtSignatureDataRow.NewRow();
            dr["MsgType"] = msgType;
            dr["Branch"] = branch;
            dr["BranchFull"] = branchfull;
            dr["Account"] = account;
            dr["CertID"] = certID;
            dr["OrderString"] = orderString;
            dr["Signature"] = signature;
            lock (dicSignature)
            {
                dicSignature.Add(clOrdID, dr);
            }
        }

        /// <summary>
        /// Only price-change and quantity-reduction orders are kept. The clone takes ClOrdID2 as
        /// its own ClOrdID and has its link fields cleared, so it can later be sent as a plain new
        /// order. For a duplicate OrderNo the first stored order is kept.
        /// </summary>
        public void KeepSecondOrder(YOrder order)
        {
            if (order.UpdtFlag == YOrder.UpdtFlagEnum.改價 || order.UpdtFlag == YOrder.UpdtFlagEnum.減量)
            {
                YOrder newSOrder = order.Clone();
                newSOrder.ClOrdID = order.ClOrdID2;
                newSOrder.ClOrdID2 = "";
                newSOrder.OrderNo = "";
                newSOrder.OrigClOrdID = "";
                newSOrder.Symbol2 = "";
                lock (this.dicSecondOrder)
                {
                    if (!this.dicSecondOrder.ContainsKey(order.OrderNo))
                        this.dicSecondOrder.Add(order.OrderNo, newSOrder);
                }
            }
        }

        public string OrderStatusRequest(YOrder order)
        {
            return this.oms.OrderStatusRequest(order);
        }

        public void log(string title, string content)
        {
            // Joins title and content with a single space.
            Logger.TraceLog(title + " " + content);
        }
        public void log(string content)
        {
            Logger.TraceLog(content);
        }

        /// <summary>
        /// Items in CallBackQueue must be YesClntOrd or YesClntTrd; anything else fails the cast
        /// and is logged.
        /// </summary>
        private void ReportDataThread()
        {
            // Declared outside the loop and reset on every pass, so an empty queue is detected by
            // null.
            object item = null;


            // Each report is handled inside its own catch, so an exception from a handler is logged
            // and report processing continues.
            while (true)
            {
                lock (this.CallBackQueue)
                {
                    if (this.CallBackQueue.Count == 0)
                    {
                        item = null;
                    }
                    else
                    {
                        item = this.CallBackQueue.Dequeue();
                    }
                }

                if (item == null)
                {
                    this.CallBackResetEvent.WaitOne();
                }
                else
                {
                    try
                    {
                        if (item is YesClntOrd)
                        {
                            YesClntOrd order = (YesClntOrd)item;
                            // Reports with TrdKind 69 are dropped: no verification, no UI update
                            // and no replacement check.
                            if (order.TrdKind != 69)
                            {
                                // Verification is queued first. Invoke then blocks until the UI
                                // handler has run, so the UI shows the deletion before
                                // CheckSecondOrder adds and sends any replacement.
                                CheckVerify(order);
                                Global.frmMain.Invoke(callBackOrder, order);
                                CheckSecondOrder(order);
                            }
                        }
                        else
                        {
                            // The DataRow returned by the trade handler is discarded.
                            Global.frmMain.Invoke(callBackTrade, (YesClntTrd)item);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.TraceLog("回報處理發生問題", ex);
                    }

                }
            }
        }

        /// <summary>
        /// Reports without OrdId are ignored. The lookup uses the report's SecondaryOrderID, so it
        /// only matches when that equals the OrderNo under which KeepSecondOrder stored the
        /// replacement.
        /// </summary>
        private void CheckSecondOrder(YesClntOrd orderItem)
        {
            if (orderItem.OrdId == null)
                return;

            YOrder SOrder = null;
            bool found;
            lock (dicSecondOrder)
                found = this.dicSecondOrder.TryGetValue(orderItem.SecondaryOrderID, out SOrder);
            if (found)
            {
                // 刪單 且 刪除單子是 被改價的
                if (orderItem.MsgType == "8" && orderItem.OrdStatus == "4")
                {
                    lock (dicSecondOrder)
                        this.dicSecondOrder.Remove(orderItem.SecondaryOrderID);
                    // 如果是改價
                    if (SOrder.UpdtFlag == YOrder.UpdtFlagEnum.改價)
                        SOrder.OrdQty = Convert.ToUInt16(orderItem.BefQty);
                    // Marks the kept clone as a new order, so it is shown and sent as a fresh
                    // order rather than a modification.
                    SOrder.UpdtFlag = YOrder.UpdtFlagEnum.新增;
                    Global.frmMain.Invoke(callBackNewOrder, SOrder);
                    // Because KeepSecondOrder cleared OrderNo, the swap in Send leaves
                    // SecondaryOrderNo empty and moves the old SecondaryOrderNo into OrderNo.
                    this.Send(SOrder);
                    return;
                }
                // For these message types the entry is discarded without sending, so that
                // replacement is never placed.
                if (orderItem.MsgType == "3" || orderItem.MsgType == "9")
                {
                    lock (dicSecondOrder)
                        this.dicSecondOrder.Remove(orderItem.SecondaryOrderID);
                }
            }

        }
        /// <summary>
        /// Only reports with MsgType "C" are queued. Set is called after the lock is released so
        /// the woken worker can take the lock immediately.
        /// </summary>
        private void CheckVerify(YesClntOrd item)
        {
            if (item.MsgType != "C")
                return;
            lock (this.VerifyQueue)
            {
                this.VerifyQueue.Enqueue(item);
            }
            this.VerifyResetEvent.Set();
        }
        private void VerityThread()
        {
            // A null ClOrdID serves as the empty-queue marker, so a queued report must carry a
            // ClOrdID to be verified.
            YesClntOrd item = new YesClntOrd();
            while (true)
            {
                lock (this.VerifyQueue)
                {
                    if (this.VerifyQueue.Count == 0)
                    {
                        item.ClOrdID = null;
                    }
                    else
                    {
                        item = this.VerifyQueue.Dequeue();
                    }
                }
                if (item.ClOrdID == null)
                {
                    this.VerifyResetEvent.WaitOne();
                }
                else
                {
                    Verify(item);
                    // HasSendOrder is set after every attempt, whether or not a signature was
                    // found and whether or not verification succeeded.
                    if (Global.clsOrderSignVerify != null)
                        Global.clsOrderSignVerify.HasSendOrder= true;
                    // A short pause between items; together with the 2-second wait in Verify, N
                    // queued reports take at least about 2N seconds to process.
                    Thread.Sleep(10);
                }
            }
        }

        /// <summary>
        /// The entry is removed before the web calls, so each signature is sent at most twice:
        /// once, and once more after a WebException and a 1-second wait. Reports with no stored
        /// signature, such as orders Sign skipped, return here without any call.
        /// </summary>
        private void Verify(YesClntOrd item)
        {
            //等資料都更新了再開始驗章
            Thread.Sleep(2000);

            DataRow dr = null;
            lock (dicSignature)
            {
                if (dicSignature.TryGetValue(item.ClOrdID, out dr))
                {
                    dicSignature.Remove(item.ClOrdID);
                }
                else
                {
                    return;
                }
            }
            try
            {
                DoVerify(item, dr);
            }
            catch (System.Net.WebException)
            {
                this.log("驗章發生網路問題", DateTime.Now.ToString("HH:mm:ss") + " SignatureVerify WebException");

                Thread.Sleep(1000);
                try
                {
                    this.log("CheckVerify Has Exception " + item.ClOrdID);
                    DoVerify(item, dr);
                }
                catch (Exception ex2)
                {
                    Logger.TraceLog("驗證失敗", ex2);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("驗證失敗", ex);
            }
        }
        /// <summary>
        /// Points the shared web service at the first outer URL, posts one record with type "G" and
        /// BranchFull, and then a second record with Branch for "D" ("1") or "F" ("3"). These match
        /// the Msg_type values of FixNewOrder and FixOrderCancelRequest; other message types get
        /// only the "G" record.
        /// </summary>
        private void DoVerify(YesClntOrd item, DataRow dr)
        {
            string branch=dr["Branch"].ToString();
            string branchfull=dr["BranchFull"].ToString();
            string account = dr["Account"].ToString();
            string certID=dr["CertID"].ToString();
            string orderString=dr["OrderString"].ToString();
            string signature=dr["Signature"].ToString();
            string ogServer = Global.wsRouting.ws.Url;
            Global.wsRouting.ws.Url = WSRouting.UrlOuter_WebService[0];
            Global.wsRouting.UpdateForeignVerifyInfo(certID, orderString, signature, branchfull, account, item.SecondaryOrderID, "G");
            switch (dr["MsgType"].ToString())
            {
                case "D":
                    Global.wsRouting.UpdateForeignVerifyInfo(certID, orderString, signature, branch, account, item.SecondaryOrderID, "1");
                    break;
                case "F":
                    Global.wsRouting.UpdateForeignVerifyInfo(certID, orderString, signature, branch, account, item.SecondaryOrderID, "3");
                    break;
            }
            // Logs the message type, both order ids, the signed string and the signature only when
            // this global switch is on.
            if (Global.Is寫入CAlog)
            {
                Logger.TraceLog(dr["MsgType"].ToString(), item.OrdId, item.SecondaryOrderID, orderString, signature);
            }
            // Puts back the URL that was in use before the verification calls.
            Global.wsRouting.ws.Url = ogServer;
        }
    }

    /// <summary>
    /// Builds a subscription request as tag=value pairs, each ending in \x01, with the tag numbers
    /// looked up by name in FixMapping.
    /// </summary>
    internal class FixExecutionReportSubscription : AbstractFix
    {
        // 4 ClientID 客戶代碼
        public string ClientID = "";
        // 268 NoSubscription 重複(信託)代號
        public string NoSubscription = "";
        // 269 SubscribeBroker 券商
        public string SubscribeBroker = "";
        // 270 SubscribeAccount 帳號        
        public string SubscribeAccount = "";
        // 1 ExecID 請求編號
        public string ExecID = "";
        /// <summary>
        /// Msg reads a broker and account pair from each row of this table, so it must be set and
        /// have "broker" and "account" columns before Msg is called.
        /// </summary>
        public DataTable dtAccount;
        public override string Msg_type()
        {
            return "B";
        }
        /// <summary>
        /// Output order is ClientID, NoSubscription, one broker/account pair per row, then ExecID.
        /// With two rows the two pair tags each appear twice. Enum.Parse throws ArgumentException
        /// if a name is missing from FixMapping.
        /// </summary>
        public override string Msg()
        {
            StringBuilder msg = new StringBuilder();

            msg.Append(((int)Enum.Parse(typeof(FixMapping), "ClientID")).ToString() + "="
                + this.ClientID + Convert.ToChar(1).ToString());
            msg.Append(((int)Enum.Parse(typeof(FixMapping), "NoSubscription")).ToString() + "="
                + this.NoSubscription + Convert.ToChar(1).ToString());

            for (int indexRow = 0; indexRow < this.dtAccount.Rows.Count; indexRow++)
            {
                msg.Append(((int)Enum.Parse(typeof(FixMapping), "SubscribeBroker")).ToString() + "="
                + this.dtAccount.Rows[indexRow]["broker"].ToString() + Convert.ToChar(1).ToString());
                msg.Append(((int)Enum.Parse(typeof(FixMapping), "SubscribeAccount")).ToString() + "="
                + this.dtAccount.Rows[indexRow]["account"].ToString() + Convert.ToChar(1).ToString());
            }

            msg.Append(((int)Enum.Parse(typeof(FixMapping), "ExecID")).ToString() + "="
                + this.ExecID + Convert.ToChar(1).ToString());
            // The text is kept in the inherited fixString as well as returned.
            this.fixString = msg.ToString();

            return this.fixString;
        }

    }

    /// <summary>
    /// Maps a YOrder to new-order fields; the message type is "D".
    /// </summary>
    internal class FixNewOrder : AbstractFix
    {
        #region  ==屬性==

        public string ClOrdID = "";
        // 115 OnBehalfOfCompID 委託下單客戶代號        
        public string ClientID = "";
        // 76 ExecBroker 期貨商        
        public string ExecBroker = "";
        // 1 Account 委託下單主帳號
        public string Account = "";
        // 21 HandlInst 下單指示
        public string HandlInst = "";
        // 207 ExDestination 交易所
        public string ExDestination = "";
        // 55 Commodity 商品        
        public string Symbol = "";
        // 167 SecurityType 商品種類
        public string SecurityType = "";
        // 200 MaturityMonthYear 商品到期年月
        public string MaturityMonthYear = "";
        // 201 MaturityDay 商品到期週別
        public string MaturityDay = "";
        // 201 PutOrCall 買賣權
        public string PutOrCall = "";
        // 202 StrikePrice 履約價
        public string StrikePrice = "";
        // 206 OptAttribute 履約類型
        public string OptAttribute = "";
        // 54 Buysell 買賣別
        public string Side = "";
        // 60 TransactTime 交易日期
        public string TransactTime = "";
        // 38 OrderQty 委託口數
        public string OrderQty = "";
        // 40 OrderMode
        public string OrdType = "";
        // 44 Price 委託價格(Bid,IOC,Limit)
        public string Price = "";
        public string StopPx = "";
        // 59 TimeInForce 委託效期
        public string TimeInForce = "";
        //1138 TraderID
        public string TraderID = "";
        //1139 ChannelType
        public string ChannelType = "";
        // 1140  GroupID
        public string GroupID = "";
        //1141  DayTradeFlag 
        public string DayTradeFlag = "";

        public string CompanyId = "";

        #endregion
        public FixNewOrder(YOrder order)
        {
            this.ClOrdID = order.ClOrdID;
            this.ClientID = order.ClientID;
            this.ExecBroker = order.Broker;
            // SalesID is appended unless it is "", "000" or "0000", e.g. "1234567" plus "01" gives
            // "123456701". A null SalesID passes the checks but appends nothing.
            if (order.SalesID != "" && order.SalesID != "000" && order.SalesID != "0000")
                this.Account = order.Account + order.SalesID;
            else
                this.Account = order.Account;
            this.CompanyId = order.IBCode;
            this.HandlInst = "1";
            this.ExDestination = order.Exchange;            
            this.Symbol = order.Commodity;
                
            this.MaturityMonthYear = order.MaturityYearMonth;
            this.PutOrCall = order.CP.ToString();
            // Call or put values make the instrument an option; anything else, including an empty
            // CP, is treated as a future.
            switch (this.PutOrCall)
            {
                case "C":
                case "P":
                    this.SecurityType = "OPT";
                    break;
                default:
                    this.SecurityType = "FUT";
                    break;
            }
            // Only null becomes "0"; an empty string is kept as is.
            if ( order.StrikePrice== null)
                this.StrikePrice = "0";
            else
                this.StrikePrice = order.StrikePrice;
            
            this.Side = order.Side == YOrder.SideEnum.買 ? "1" : "2";
            // Local time with millisecond precision, in the form yyyyMMdd-HH:mm:ss.fff.
            this.TransactTime = DateTime.Now.ToString("yyyyMMdd-HH:mm:ss.fff");
            this.OrderQty = order.OrdQty.ToString();
            this.OrdType = limitMapping(order.Limit);
            this.Price = order.Price == null ? "0" : order.Price;
            // Copied as is, so StopPx may be null, unlike Price.
            this.StopPx = order.StopPrice;
            this.TimeInForce = "0";
            this.ChannelType = order.ChanncelType;
            this.GroupID = order.BatchNo.ToString();
            // Day-trade orders are flagged "2"; every other order kind gets "X".
            if (order.OrderKind == YOrder.OrderKindEnum.當沖)
            {
                DayTradeFlag = "2";
            }
            else
            {
                DayTradeFlag = "X";
            }
        }
        /// <summary>
        /// 限價 maps to "2", 停損價 to "3" and 停損限價 to "4"; every other limit kind falls back to "1".
        /// </summary>
        private string limitMapping(YOrder.LimitEnum limit)
        {
            switch (limit)
            {
                case YOrder.LimitEnum.限價:
                    return "2";
                case YOrder.LimitEnum.停損價:
                    return "3";
                case YOrder.LimitEnum.停損限價:
                    return "4";
                default:
                    return "1";
            }
        }
        public override string Msg_type()
        {
            return "D";
        }
    }

    /// <summary>
    /// Maps a YOrder to cancel fields with message type "F". Unlike FixNewOrder it takes Symbol
    /// rather than Commodity and always sets SecurityType to "FUT", even for options.
    /// </summary>
    internal class FixOrderCancelRequest : AbstractFix
    {
        #region  ==屬性==
        // 41 OrigClOrdID 委託書號(委託書號不變化，應與NewOrderSingle.ClOrdID)
        public string OrigClOrdID = ""; 
        // 37 OrderID 前次求序號(第一次為0，其它為FromMarket前次傳送的OrderID)
        public string OrderID = "";
        // 11 ClOrdID 委託書號(非NewOrderSingle.ClOrdID)
        public string ClOrdID = "";
        // 115 OnBehalfOfCompID 委託下單客戶代號
        public string ClientID = "";
        // 76 ExecBroker 期貨商
        public string ExecBroker = "";
        // 1 Account 委託下單主帳號        
        public string Account = "";
        // 207 ExDestination 交易所        
        public string ExDestination = "";
        // 55 Commodity 商品
        public string Symbol = "";
        // 167 SecurityType 商品種類
        public string SecurityType = "";
        // 200 MaturityMonthYear 商品到期年月
        public string MaturityMonthYear = "";
        // 201 MaturityDay 商品到期週別
        public string MaturityDay = "";
        // 201 PutOrCall 買賣權
        public string PutOrCall = "";
        // 202 StrikePrice 履約價
        public string StrikePrice = "";
        // 206 OptAttribut 履約類型
        public string OptAttribute = "";
        // 54 Buysell 買賣別
        public string Side = "";
        // 60 TransactTime 交易日期
        public string TransactTime = "";
        //1138 TraderID
        public string TraderID = "";
        //1139 ChannelType
        public string ChannelType = "";
        //1141 DayTradeFlag
        public string DayTradeFlag = "";

        #endregion
        public FixOrderCancelRequest(YOrder order)
        {
            this.OrigClOrdID = order.OrigClOrdID;            
            // The exchange order number goes in OrderID and the order's own ClOrdID is kept as
            // this request's id.
            this.OrderID = order.OrderNo;
            this.ClOrdID = order.ClOrdID;
            this.ClientID = order.ClientID;
            this.ExecBroker = order.Broker;

            if (order.SalesID != "" && order.SalesID != "000" && order.SalesID != "0000")
                this.Account = order.Account + order.SalesID;
            else
                this.Account = order.Account;
            

            this.Symbol = order.Symbol;
            this.SecurityType = "FUT";
            this.MaturityMonthYear = order.MaturityYearMonth;


            this.Side = order.Side == YOrder.SideEnum.買 ? "1" : "2";
            this.TransactTime = DateTime.Now.ToString("yyyyMMdd-HH:mm:ss.fff");
            this.ChannelType = order.ChanncelType;
            if (order.OrderKind == YOrder.OrderKindEnum.當沖)
            {
                DayTradeFlag = "2";
            }
            else
            {
                DayTradeFlag = "X";
            }
        }
        public override string Msg_type()
        {
            return "F";
        }

    }

    /// <summary>
    /// Builds a status query with message type "H". The account is used without the SalesID suffix
    /// that the new-order and cancel messages add.
    /// </summary>
    internal class FixOrderStatusRequest : AbstractFix
    {
        #region  ==屬性==
        public string OrderID = "";
        public string OrigClOrdID = "";
        public string ClOrdID = "";
        public string ClientID = "";
        public string ExecBroker = "";
        public string Account = "";
        public string Symbol = "";
        public string SecurityType = "";
        public string MaturityMonthYear = "";
        public string MaturityDay = "";
        public string PutOrCall = "";
        public string StrikePrice = "";
        public string OptAttribute = "";
        public string Side = "";
        #endregion
        public FixOrderStatusRequest(YOrder order)
        {
            this.OrderID = order.OrderNo;
            this.OrigClOrdID = order.OrigClOrdID;
            // Prefixing today's yyyyMMdd keeps this request id apart from the order's own ClOrdID.
            this.ClOrdID = DateTime.Now.ToString("yyyyMMdd") + order.ClOrdID;
            this.ClientID = order.ClientID;
            this.ExecBroker = order.Broker;            
            this.Account = order.Account;
            this.Symbol = order.Commodity;
            this.SecurityType = "FUT";
            this.MaturityMonthYear = order.MaturityYearMonth;
            this.Side = order.Side == YOrder.SideEnum.買 ? "1" : "2";
        }
        public override string Msg_type()
        {
            return "H";
        }
    }


    /// <summary>
    /// P/Invoke declarations for the native client socket library. Both connect calls return a
    /// handle that must be passed to fnYTCS_send and fnYTCS_disconnect. The callback delegate must
    /// stay referenced by managed code for as long as the connection lives, or the garbage
    /// collector may collect it while native code still calls it.
    /// </summary>
    public class YTCliSocket
    {
        [DllImport("YTCliSocket.dll", EntryPoint = "fnYTCS_NewConnect")]
        public static extern IntPtr fnYTCS_NewConnect(string SvrAddrList, int HeartBeatInt, string ClientIP, string UID, string PWD, string MsgID, string SessionFileName, fnYTCS_FIX_CallBack FuncAddr);

        [DllImport("YTCliSocket.dll", EntryPoint = "fnYTCS_connect")]
        public static extern IntPtr fnYTCS_connect(string SvrIP, int SvrPort, int HeartBeatInt, string ClientIP, string UID, string PWD, string MsgID, string SessionLogFileName, string DataLogFileName, string WorkDir, fnYTCS_FIX_CallBack FuncAddr);

        /// <summary>
        /// The message length is passed explicitly alongside the type and body strings, and the
        /// call returns an int status.
        /// </summary>
        [DllImport("YTCliSocket.dll", EntryPoint = "fnYTCS_send")]
        public static extern int fnYTCS_send(IntPtr ytcs_obj, string send_msg_type, string send_msg, int send_msg_len);

        [DllImport("YTCliSocket.dll", EntryPoint = "fnYTCS_disconnect")]
        public static extern int fnYTCS_disconnect(IntPtr ytcs_obj);
    }
}
