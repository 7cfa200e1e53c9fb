/*
 * Bridges a form-driven order queue to an exchange order gateway connection. Process drains YOrder
 * items from thisQueue on the calling worker thread, validates them, builds new, cancel, replace,
 * quote or quote-cancel messages, and records each request in OrderList before sending it. Gateway
 * events arrive through the handlers wired in the constructor; each result handler finds its
 * OrderList entry by NID or order number, removes it, fills the rtn fields and passes the entry to
 * CallBackQueue. ReportDataThread delivers those entries to thisCallBackMethod on the main form
 * and may queue a signing record, while CheckTimeOut reports entries still unanswered after 40
 * seconds. Only an OK logon reply sets isConnected, and each disconnect triggers a counted
 * reconnect.
 */
namespace BRIVATIX.Order
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Text;
    using System.Diagnostics;
    using System.Threading;
    using BRIVATIX;
    using System.Data;

    public partial class QualeniaComSpeedy : IQualeniaCom
    {
        /// <summary>
        /// Holds the connection id from the most recent logon reply, whether that logon succeeded
        /// or failed.
        /// </summary>
        int FConnectionID;

        /// <summary>
        /// Counts execution reports flagged as possible duplicates since the last successful logon;
        /// OnLogonReply zeroes it and OnExecutionReport logs it at every multiple of 50.
        /// </summary>
        int FRecoverCount;

        /// <summary>
        /// Gateway session shared by all threads here: Process sends through it, and the
        /// constructor wires its four events to the handlers below.
        /// </summary>
        OrderConnection.TaifexConnection ForderConnection;

        string BrokerID;
        string ClearMemberID;
        /// <summary>
        /// Both values come from splitting OrderHost on ':' in the constructor, and Connect uses
        /// them on every connect and reconnect.
        /// </summary>
        string hostIP;
        int hostPort;

        /// <summary>
        /// Credentials are copied once at construction and the logon in
        /// ForderConnection_OnConnected sends these copies, while Connect checks Global.Trader.Pwd
        /// as it is at call time.
        /// </summary>
        string id;
        string pwd;

        string acc;
        /// <summary>
        /// True only after an lrOK logon reply; a disconnect event, a failed logon or Disconnect
        /// sets it back to false.
        /// </summary>
        bool isConnected;

        /// <summary>
        /// Text attached as Data to every outgoing message: the literal prefix "999", the channel
        /// type and the local IP, right-padded with spaces to at least 50 characters, since
        /// PadRight never truncates.
        /// </summary>
        string userData;

        OMSInfoMsg InfoMsg;
        bool is自營子帳號;

        /// <summary>
        /// Background thread that runs CheckTimeOut, which answers pending requests that got no
        /// reply in time.
        /// </summary>
        private Thread CheckTimeOutThread;

        private Thread CallBackThread;

        /// <summary>
        /// Carries completed entries from the execution-report handlers to ReportDataThread; every
        /// access locks the queue object itself, and each enqueue is followed by
        /// CallBackResetEvent.Set.
        /// </summary>
        private Queue<SendOrdeInfo> CallBackQueue;
        private AutoResetEvent CallBackResetEvent;
        /// <summary>
        /// Requests awaiting a reply, locked on itself. New orders and quotes are keyed by their
        /// generated NID as a string, and cancels, replaces and quote cancels by the order or quote
        /// number they target. A pending cancel or replace therefore blocks any other request for
        /// the same number. Handlers remove entries, and CheckTimeOut only reads them.
        /// </summary>
        public Dictionary<string, SendOrdeInfo> OrderList;

        /// <summary>
        /// Disconnect counter for ForderConnection_OnDisconnected; nothing in this class resets it,
        /// so its thresholds count over the whole life of the instance.
        /// </summary>
        private int count;
        private DateTime BeginTime;
        private DateTime EndTime;

        /// <summary>
        /// OrderHost must be "host:port". The session connects on the worker thread (Process) and
        /// logs on with the trader's id once connected.
        /// </summary>
        public QualeniaComSpeedy(string ThreadID
            , IQualeniaCom.CallBack CallBackMethod
            , Form FormInvoke
            , System.IO.StreamWriter swLog
            , string OrderHost
            , Queue queueOrderData)
        {
            thisThreadID = ThreadID;
            thisCallBackMethod = CallBackMethod;
            thisFormInvoke = FormInvoke;
            thisswLog = swLog;
            thisQueue = queueOrderData;
            thisOrderHost = OrderHost;
            // A value without ':' makes Split return one element, so indexing [1] throws
            // IndexOutOfRangeException, and a non-numeric port makes Convert.ToInt32 throw
            // FormatException. Example: "gw:7001" gives hostIP "gw" and hostPort 7001.
            hostIP = thisOrderHost.Split(':')[0];
            hostPort = Convert.ToInt32(thisOrderHost.Split(':')[1]);

            arEvent = new AutoResetEvent(false);
            MyIpAddress = Global.LocalIp;

            id = Global.Trader.Id;
            pwd = Global.Trader.Pwd;
            acc = Global.Trader.Account;
            userData = ("999" + Global.ChanncelType + MyIpAddress).PadRight(50, ' ');

            // Both collections must exist before the threads below start, because CheckTimeOut
            // reads OrderList as soon as it runs.
            CallBackQueue = new Queue<SendOrdeInfo>();
            OrderList = new Dictionary<string, SendOrdeInfo>();

            // Handlers are attached here, before Process calls Connect, so the first connected,
            // logon and report events already reach them.
            ForderConnection = new OrderConnection.TaifexConnection();
            ForderConnection.OnConnected += new OrderConnection.ITaifexConnectionEvents_OnConnectedEventHandler(ForderConnection_OnConnected);
            ForderConnection.OnDisconnected += new OrderConnection.ITaifexConnectionEvents_OnDisconnectedEventHandler(ForderConnection_OnDisconnected);
            ForderConnection.OnLogonReply += new OrderConnection.ITaifexConnectionEvents_OnLogonReplyEventHandler(ForderConnection_OnLogonReply);
            ForderConnection.OnExecutionReport += new OrderConnection.ITaifexConnectionEvents_OnExecutionReportEventHandler(ForderConnection_OnExecutionReport);

            CheckTimeOutThread = new Thread(new ThreadStart(CheckTimeOut));
            CheckTimeOutThread.Priority = ThreadPriority.BelowNormal;
            CheckTimeOutThread.IsBackground = true;
            CheckTimeOutThread.Start();

            // The event is created before CallBackThread starts because ReportDataThread waits on
            // it as soon as it finds the queue empty.
            CallBackResetEvent = new AutoResetEvent(false);
            CallBackThread = new Thread(new ThreadStart(ReportDataThread));
            CallBackThread.IsBackground = true;
            CallBackThread.Start();
        }

        public override bool IsConnected()
        {
            return isConnected;
        }

        /// <summary>
        /// Used by Process when the form handle is gone and on TERMINATE; the flag is cleared
        /// before the gateway is asked to disconnect.
        /// </summary>
        private void Disconnect()
        {
            isConnected = false;
            ForderConnection.Disconnect();
        }

        /// <summary>
        /// Reconnect policy, with count increasing once per disconnect event. The trace text shows
        /// the value before the increment and the error box shows the value after it, so the first
        /// disconnect logs 0 and shows 1. At count 5 the thread sleeps 3 s before reconnecting, 6
        /// to 10 reconnect at once, and 11 to 20 sleep 15 s first. Above 20 the handler returns
        /// without reconnecting. The sleeps block whichever thread raised the event.
        /// </summary>
        void ForderConnection_OnDisconnected()
        {
            isConnected = false;
            Logger.TraceLog(string.Format("Speedy {0} 斷線 重連 {1}", hostIP, count++));
            lib.ShowErrorBox($"Speedy斷線 無法下單刪單 重連 {count} 次");
            // The branches are tested in this order, so 5 takes the first branch, and the > 20
            // test must stay ahead of > 10, which would otherwise catch every value above 10.
            if (count == 5)
            {
                lib.ShowErrorBox("Speedy已斷線重連5次，請檢查網路是否正常");
                Thread.Sleep(3000);
            }
            else if (count > 20)
            {
                lib.ShowErrorBox("Speedy已斷線重連20次，中止重連請檢查網路");
                return;
            }
            else if (count > 10)
            {
                lib.ShowErrorBox("Speedy已斷線重連10次，降低重連頻率");
                Thread.Sleep(15000);
            }
            Connect();
        }

        /// <summary>
        /// An empty Global.Trader.Pwd skips the connect entirely, leaving isConnected false with no
        /// logon attempt. Otherwise Connect only opens the connection, and the logon follows in
        /// ForderConnection_OnConnected.
        /// </summary>
        private void Connect()
        {
            if (Global.Trader.Pwd == "")
            {
                Logger.TraceLog("Speedy未輸入密碼跳過登入");
                lib.ShowErrorBox("Speedy未輸入密碼跳過登入");
                return;
            }
            Logger.TraceLogFlushConsole("SP " + Global.AppConfigMode + " " + hostIP);
            ForderConnection.Connect(hostIP, hostPort);
        }

        /// <summary>
        /// Runs on the gateway's connected event. The logon result arrives later through
        /// ForderConnection_OnLogonReply, so isConnected is still false when this returns.
        /// </summary>
        void ForderConnection_OnConnected()
        {
            Logger.TraceLog("Speedy連線成功 " + hostIP);
            ForderConnection.Logon(id, pwd, acc, OrderConnection.ConnectionTypeEnum.ctBoth);
            Logger.TraceLog("Speedy登入 id " + id + " acc " + acc);
        }

        /// <summary>
        /// Only lrOK marks the session usable and restarts FRecoverCount; any other result leaves
        /// isConnected false without retrying here.
        /// </summary>
        void ForderConnection_OnLogonReply(string Message, OrderConnection.LogonResultEnum Result, int ConnectionID)
        {
            FConnectionID = ConnectionID;
            if (Result == OrderConnection.LogonResultEnum.lrOK)
            {
                isConnected = true;

                FRecoverCount = 0;

                Logger.TraceLog("Speedy登入成功, 連線:" + Message);
            }
            else
            {
                isConnected = false;
                Logger.TraceLog("Speedy登入失敗, 連線:" + ConnectionID + Message);
            }
        }

        /// <summary>
        /// Runs the send loop on the caller's thread until the form handle is gone or a TERMINATE
        /// string arrives. Connect is called once up front, and later reconnects come only from
        /// ForderConnection_OnDisconnected.
        /// </summary>
        public override void Process()
        {
            if (!isConnected)
            {
                Connect();
            }

            while (true)
            {
                // Once the form's handle no longer exists, for example after the form has closed,
                // the loop disconnects and ends.
                if (thisFormInvoke.IsHandleCreated == false)
                {
                    Disconnect();
                    return;
                }

                object wait;
                // Producers share this queue, so only the Dequeue runs under its lock; the item is
                // handled after the lock is released.
                lock (this.thisQueue)
                {
                    if (thisQueue.Count > 0)
                        wait = thisQueue.Dequeue();
                    else
                        wait = null;
                }

                if (wait != null)
                {
                    // Items are matched by exact runtime type name, so only objects whose class is
                    // exactly YOrder or String are handled. Anything else, including a subclass of
                    // YOrder, falls to the final else and is dropped.
                    if (wait.GetType().Name == "YOrder")
                    {
                        YOrder OrderData = (YOrder)wait;

                        // A futures order needs either a Symbol or both Commodity and
                        // MaturityYearMonth. A null Symbol with a Commodity set but a null
                        // MaturityYearMonth is rejected, while any non-null Symbol passes. Other
                        // kinds need a Symbol. Only null is tested, so an empty string passes
                        // here.
                        if (OrderData.TradeKind == YOrder.TradeKindEnum.期貨)
                        {
                            if ((OrderData.Commodity == null ||
                                OrderData.MaturityYearMonth == null) &&
                                OrderData.Symbol == null)
                            {
                                OrderData.rtnCode = "-9999";
                                OrderData.rtnMsg = "商品名稱不可空白";
                                // Rejections go back through BeginInvoke, which queues the
                                // callback on the form's thread without waiting, and continue
                                // skips the send.
                                thisFormInvoke.BeginInvoke(thisCallBackMethod, OrderData);
                                continue;
                            }
                        }
                        else if (OrderData.Symbol == null)
                        {
                            OrderData.rtnCode = "-9999";
                            OrderData.rtnMsg = "商品名稱不可空白";
                            thisFormInvoke.BeginInvoke(thisCallBackMethod, OrderData);
                            continue;
                        }

                        try
                        {
                            // Quote kinds take the quote variants of new and cancel, 改價 and 減量
                            // share ReplaceOrder, which branches on the flag, and any other flag
                            // is answered at once with -9999 and rtnUpdtFlag set.
                            switch (OrderData.UpdtFlag)
                            {
                                case YOrder.UpdtFlagEnum.新增:
                                    if (OrderData.TradeKind == YOrder.TradeKindEnum.期貨報價 ||
                                        OrderData.TradeKind == YOrder.TradeKindEnum.選擇權報價)
                                        QuoteOrder(ref OrderData);
                                    else
                                        NewOrder(ref OrderData);
                                    break;
                                case YOrder.UpdtFlagEnum.刪單:
                                    if (OrderData.TradeKind == YOrder.TradeKindEnum.期貨報價 ||
                                        OrderData.TradeKind == YOrder.TradeKindEnum.選擇權報價)
                                        QuoteCancelOrder(ref OrderData);
                                    else
                                        CancelOrder(ref OrderData);
                                    break;
                                case YOrder.UpdtFlagEnum.改價:
                                case YOrder.UpdtFlagEnum.減量:

                                    ReplaceOrder(ref OrderData, OrderData.UpdtFlag);

                                    break;
                                default:
                                    OrderData.rtnCode = "-9999";
                                    OrderData.rtnMsg = "必須為 新增 or 減量 or 刪單 or 改價";
                                    OrderData.rtnUpdtFlag = OrderData.UpdtFlag;
                                    thisFormInvoke.BeginInvoke(thisCallBackMethod, OrderData);
                                    break;
                            }

                            // Every branch ends in continue, so the loop dequeues again without
                            // waiting and reaches the flush and wait below only when the queue was
                            // empty.
                            continue;
                        }
                        catch (System.FormatException exFormat)
                        {
                            // FormatException comes from SideTrans and TradeKindTrans for unmapped
                            // values and from Convert on malformed Price, OrdQty or StrikePrice
                            // text. The order is answered with -9999 and the exception message,
                            // without a dialog.
                            OrderData.rtnCode = "-9999";
                            OrderData.rtnMsg = exFormat.Message;
                            thisFormInvoke.BeginInvoke(thisCallBackMethod, OrderData);
                            continue;
                        }
                        catch (Exception ex)
                        {
                            // Other failures are answered only if the order has no rtnCode or
                            // rtnMsg yet, so an order that already carries a result is not
                            // answered twice. The stack trace then goes to thisswLog and a dialog
                            // is shown.
                            if (OrderData.rtnCode == null || OrderData.rtnMsg == null)
                            {
                                OrderData.rtnCode = "-9999";
                                OrderData.rtnMsg = ex.Message;
                                thisFormInvoke.BeginInvoke(thisCallBackMethod, OrderData);
                            }

                            thisswLog.WriteLine(ex.Message);
                            thisswLog.WriteLine(ex.StackTrace);
                            thisswLog.Flush();

                            // Invoke blocks until the delegate finishes, and MessageBox.Show
                            // returns only when the box is closed, so this worker takes no further
                            // orders until the user dismisses it.
                            Global.frmMain.Invoke(new MethodInvoker(delegate ()
                            {
                                MessageBox.Show(thisFormInvoke, ex.StackTrace, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }));

                            continue;
                        }
                    }
                    else if (wait.GetType().Name == "String")
                    {
                        // The string "TERMINATE" stops the loop: it disconnects if connected,
                        // pauses 15 ms and returns. Any other string is ignored.
                        if (wait.ToString() == "TERMINATE")
                        {
                            if (IsConnected())
                                Disconnect();
                            Thread.Sleep(15);
                            return;
                        }
                        continue;
                    }
                    else
                    {
                        continue;
                    }
                }

                // Reached only with an empty queue. The loop flushes the log, then sleeps until
                // arEvent is signalled, so an item enqueued without a Set waits for the next
                // signal. Because arEvent auto-resets, one Set wakes one wait.
                thisswLog.Flush();
                arEvent.WaitOne();
            }
        }

        /// <summary>
        /// All conversions, SetGDD and NID generation run before the OrderList Add, so a conversion
        /// failure leaves OrderList untouched and nothing is sent.
        /// </summary>
        private void NewOrder(ref YOrder OrderData)
        {
            OrderMessage.NewOrderMessage Msg = null;

            // The message object is created through thisFormInvoke.Invoke, so its constructor runs
            // on the form's thread. Invoke waits for it, so Msg is assigned before its fields are
            // set. The other message builders below follow the same pattern.
            thisFormInvoke.Invoke(new MethodInvoker(delegate () { Msg = new OrderMessage.NewOrderMessage(); }));

            Msg.AE = id;
            Msg.Account = OrderData.Account; //投資人分公司直接用代碼就行
            Msg.Symbol = OrderData.Symbol;
            Msg.OrderType = Y2SLimitTrans(OrderData.Limit);
            Msg.Price = Convert.ToDouble(OrderData.Price);
            Msg.OrderQty = Convert.ToInt32(OrderData.OrdQty);
            Msg.Side = SideTrans(OrderData.Side);
            Msg.TradingSessionID = OrderMessage.TradingSessionIDEnum.tsNormal;

            Msg.TimeInForce = Y2STimeInForceTrans(OrderData.TmInForce);
            Msg.PositionEffect = Y2SOrderKindTrans(OrderData.OrderKind);
            Msg.Market = TradeKindTrans(OrderData.TradeKind);
            Msg.MaturityMonthYear = OrderData.MaturityYearMonth;
            // StrikePrice is converted only for mOptions, so futures orders may leave that field
            // empty.
            if (Msg.Market == OrderMessage.MarketEnum.mOptions)
                Msg.StrikePrice = Convert.ToDouble(OrderData.StrikePrice);

            Msg.GatewayData = SetGDD(OrderData);
            Msg.Data = userData;
            // The entry is added before NewOrder sends, so an osNew or reject report arriving on
            // another thread can find it under this NID. A duplicate key would make Add throw
            // ArgumentException, which Process catches.
            Msg.NID = ForderConnection.GenerateUniqueID(Msg.Market, OrderMessage.MessageTypeEnum.mtNew);
            lock (OrderList)
                OrderList.Add(Msg.NID.ToString(), new SendOrdeInfo(DateTime.Now.ToString("HH:mm:ss"), OrderData));
            int rc = ForderConnection.NewOrder(Msg);
            Logger.TraceLog("NewOrder " + Msg.NID + Msg.OrderID);
            Msg = null;
        }

        /// <summary>
        /// Builds the fixed-width GatewayData text. Negative alignment pads each field on the right
        /// with spaces but never cuts it, so variable fields are first cut with Substr. When every
        /// value fits, the widths 2+1+10+4+3+8+3+23+15+11+4+10 give 94 characters; for example,
        /// SalesID "AB" is written as "AB" plus two spaces. A null SalesID, Broker, channel type or
        /// IP makes Substr throw NullReferenceException.
        /// </summary>
        private string SetGDD(YOrder OrderData)
        {
            // GD格式 # + 模式(1) + D + 隨意四個英數字 + 協助單Id(10) + GDtrader登入員代號(4) + GDBranch內部分公司代號(最長4) + UDD內在IB之營業員 + 代理人委託方式(ABCWXGMEDTS) + PIN + 僅PTIBoss報送公會電子信件填寫信箱帳號
            return string.Format("{0,-2}{1,-1}{2,-10}{3,-4}{4,-3}{5,-8}{6,-3}{7,-23}{8,-15}{9,-11}{10,-4}{11,-10}",
                            "#0",
                            "D",
                            "0x78888866",
                        Substr(OrderData.SalesID, 0, 4), //GDtrader登入員代號 你要UD到的營業員 報單來源 E 公會規定 master 要填營業員
                        Substr(OrderData.Broker, 0, 3),// GDBranch內部分公司代號 DMA IB用的
                        "",
                        Substr(Global.ChanncelType, 0, 3),// C應控管, D店頭, E國外
                        "",
                        Substr(MyIpAddress, 0, 15), // 410 所需
                        "", "",
                        ""
                        );

        }

        /// <summary>
        /// Returns up to Length characters from BeginIndex, limited to what the string holds.
        /// Substr("ABCDEF", 0, 4) has value 6 and returns "ABCD", and Substr("AB", 0, 4) has value
        /// 2 and returns "AB". A BeginIndex past the end gives a negative length, so Substring
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private string Substr(string Data, int BeginIndex, int Length = 9999)
        {
            int value = Data.Length - BeginIndex;
            return Data.Substring(BeginIndex, value < Length ? value : Length);
        }

        /// <summary>
        /// Targets an existing order by OrderNo, which is also its OrderList key. The check and the
        /// Add share one lock, so when two cancel or replace requests arrive for the same number,
        /// only the first is sent. The second is logged as PossDup and gets no callback. OnCanceled
        /// or OnRejected later clears the entry.
        /// </summary>
        private void CancelOrder(ref YOrder OrderData)
        {
            OrderMessage.CancelOrderMessage Msg = null;

            thisFormInvoke.Invoke(new MethodInvoker(delegate () { Msg = new OrderMessage.CancelOrderMessage(); }));

            Msg.Market = TradeKindTrans(OrderData.TradeKind);
            Msg.Account = OrderData.Account;
            Msg.OrderID = OrderData.OrderNo;
            Msg.Symbol = OrderData.Symbol;
            Msg.Price = Convert.ToDouble(OrderData.Price);
            Msg.Side = SideTrans(OrderData.Side);
            Msg.OrderType = Y2SLimitTrans(OrderData.Limit);
            Msg.TimeInForce = Y2STimeInForceTrans(OrderData.TmInForce);
            Msg.TradingSessionID = OrderMessage.TradingSessionIDEnum.tsNormal;
            Msg.MaturityMonthYear = OrderData.MaturityYearMonth;
            if (Msg.Market == OrderMessage.MarketEnum.mOptions)
                Msg.StrikePrice = Convert.ToDouble(OrderData.StrikePrice);

            Msg.GatewayData = SetGDD(OrderData);
            Msg.Data = userData;
            bool isPending;
            lock (OrderList)
            {
                isPending = OrderList.ContainsKey(Msg.OrderID);
                if (false == isPending)
                    OrderList.Add(Msg.OrderID, new SendOrdeInfo(DateTime.Now.ToString("HH:mm:ss"), OrderData));
            }
            if (false == isPending)
            {
                Logger.TraceLog("CancelOrder " + Msg.NID + " " + Msg.OrderID);
                int rc = ForderConnection.CancelOrder(Msg);
            }
            else
            {
                Logger.TraceLog("CancelOrder PossDup" + Msg.OrderID);
            }
        }

        /// <summary>
        /// Shares OrderList keys with CancelOrder, so a pending cancel also blocks a replace of the
        /// same number. For 改價 the quantity is sent as 0 along with the time in force. For 減量
        /// OrdQty is sent and TimeInForce is left unset. An empty Price is sent as 0 instead of
        /// going to Convert, which would throw FormatException.
        /// </summary>
        private void ReplaceOrder(ref YOrder OrderData, YOrder.UpdtFlagEnum Kind)
        {
            OrderMessage.ReplaceOrderMessage Msg = null;

            thisFormInvoke.Invoke(new MethodInvoker(delegate () { Msg = new OrderMessage.ReplaceOrderMessage(); }));

            Msg.Account = OrderData.Account;
            Msg.OrderID = OrderData.OrderNo;
            Msg.Symbol = OrderData.Symbol;
            Msg.Side = SideTrans(OrderData.Side);
            Msg.OrderType = Y2SLimitTrans(OrderData.Limit);
            Msg.PositionEffect = Y2SOrderKindTrans(OrderData.OrderKind);
            if (OrderData.Price == "")
                Msg.Price = 0;
            else
                Msg.Price = Convert.ToDouble(OrderData.Price);
            Msg.Market = TradeKindTrans(OrderData.TradeKind);
            Msg.MaturityMonthYear = OrderData.MaturityYearMonth;
            if (Msg.Market == OrderMessage.MarketEnum.mOptions)
                Msg.StrikePrice = Convert.ToDouble(OrderData.StrikePrice);

            if (Kind == YOrder.UpdtFlagEnum.改價)
            {
                Msg.OrderQty = 0;
                Msg.TimeInForce = Y2STimeInForceTrans(OrderData.TmInForce);
            }
            else
                Msg.OrderQty = Convert.ToInt32(OrderData.OrdQty);

            Msg.GatewayData = SetGDD(OrderData);
            Msg.Data = userData;
            bool isPending;
            lock (OrderList)
            {
                isPending = OrderList.ContainsKey(Msg.OrderID);
                if (false == isPending)
                    OrderList.Add(Msg.OrderID, new SendOrdeInfo(DateTime.Now.ToString("HH:mm:ss"), OrderData));
            }
            if (false == isPending)
            {
                int rc = ForderConnection.ReplaceOrder(Msg);
            }
            else
            {
                Logger.TraceLog("ReplaceOrder PossDup" + Msg.OrderID);
            }
        }

        /// <summary>
        /// Each quote is keyed by a fresh mtQuote NID with no pending check, so repeated quotes are
        /// all sent. OnQuoteAccepted or OnRejected later removes the entry by that NID.
        /// </summary>
        private void QuoteOrder(ref YOrder OrderData)
        {
            OrderMessage.QuoteMessage Msg = null;

            thisFormInvoke.Invoke(new MethodInvoker(delegate () { Msg = new OrderMessage.QuoteMessage(); }));

            Msg.Market = TradeKindTrans(OrderData.TradeKind);
            Msg.Account = OrderData.Account;
            Msg.AE = id;
            Msg.Symbol = OrderData.Symbol;
            // Price and OrdQty always belong to the order's own side and Price2 and OrdQty2 to the
            // other side. A buy-side quote therefore has Price as bid, and a sell-side quote has
            // Price as ask.
            if (OrderData.Side == YOrder.SideEnum.買)
            {
                Msg.BidPrice = Convert.ToDouble(OrderData.Price);
                Msg.AskPrice = Convert.ToDouble(OrderData.Price2);
                Msg.BidQty = Convert.ToInt32(OrderData.OrdQty);
                Msg.AskQty = Convert.ToInt32(OrderData.OrdQty2);
            }
            else
            {
                Msg.BidPrice = Convert.ToDouble(OrderData.Price2);
                Msg.AskPrice = Convert.ToDouble(OrderData.Price);
                Msg.BidQty = Convert.ToInt32(OrderData.OrdQty2);
                Msg.AskQty = Convert.ToInt32(OrderData.OrdQty);
            }
            Msg.TimeInForce = Y2STimeInForceTrans(OrderData.TmInForce);

            Msg.GatewayData = SetGDD(OrderData);
            Msg.Data = userData;
            Msg.NID = ForderConnection.GenerateUniqueID(Msg.Market, OrderMessage.MessageTypeEnum.mtQuote);
            lock (OrderList)
                OrderList.Add(Msg.NID.ToString(), new SendOrdeInfo(DateTime.Now.ToString("HH:mm:ss"), OrderData));
            int rc = ForderConnection.Quote(Msg);
            Msg = null;

        }

        /// <summary>
        /// The quote is keyed by OrderNo as QuoteID, with the same pending check as CancelOrder.
        /// Only bid and ask prices are set, using the same side-dependent mapping as QuoteOrder,
        /// and no quantities.
        /// </summary>
        private void QuoteCancelOrder(ref YOrder OrderData)
        {
            OrderMessage.QuoteCancelMessage Msg = null;

            thisFormInvoke.Invoke(new MethodInvoker(delegate () { Msg = new OrderMessage.QuoteCancelMessage(); }));

            Msg.AE = id;
            Msg.Market = TradeKindTrans(OrderData.TradeKind);
            Msg.Account = OrderData.Account;
            Msg.QuoteID = OrderData.OrderNo;
            Msg.Symbol = OrderData.Symbol;
            if (OrderData.Side == YOrder.SideEnum.買)
            {
                Msg.BidPrice = Convert.ToDouble(OrderData.Price);
                Msg.AskPrice = Convert.ToDouble(OrderData.Price2);
            }
            else
            {
                Msg.BidPrice = Convert.ToDouble(OrderData.Price2);
                Msg.AskPrice = Convert.ToDouble(OrderData.Price);
            }

            Msg.GatewayData = SetGDD(OrderData);
            Msg.Data = userData;
            bool isPending;
            lock (OrderList)
            {
                isPending = OrderList.ContainsKey(Msg.QuoteID);
                if (false == isPending)
                    OrderList.Add(Msg.QuoteID, new SendOrdeInfo(DateTime.Now.ToString("HH:mm:ss"), OrderData));
            }
            if (false == isPending)
            {
                Logger.TraceLog("QuoteCancelOrder " + Msg.NID + Msg.QuoteID);
                int rc = ForderConnection.QuoteCancel(Msg);
            }
            else
            {
                Logger.TraceLog("QuoteCancelOrder PossDup" + Msg.QuoteID);
            }
            Msg = null;

        }

        /// <summary>
        /// Only 買 and 賣 are mapped; any other value throws FormatException, which Process turns
        /// into a -9999 callback instead of a dialog.
        /// </summary>
        private OrderMessage.SideEnum SideTrans(YOrder.SideEnum iptSide)
        {
            switch (iptSide)
            {
                case YOrder.SideEnum.買:
                    return OrderMessage.SideEnum.sBuy;
                case YOrder.SideEnum.賣:
                    return OrderMessage.SideEnum.sSell;
                default:
                    throw new System.FormatException("買賣別錯誤!!");
            }
        }

        /// <summary>
        /// Futures and futures quotes map to mFutures, and both option kinds plus option quotes map
        /// to mOptions. Other kinds throw FormatException, which Process catches as above.
        /// </summary>
        private OrderMessage.MarketEnum TradeKindTrans(YOrder.TradeKindEnum iptTradeKind)
        {
            switch (iptTradeKind)
            {
                case YOrder.TradeKindEnum.期貨:
                case YOrder.TradeKindEnum.期貨報價:
                    return OrderMessage.MarketEnum.mFutures;
                case YOrder.TradeKindEnum.單式選擇權:
                case YOrder.TradeKindEnum.複式選擇權:
                case YOrder.TradeKindEnum.選擇權報價:
                    return OrderMessage.MarketEnum.mOptions;
                default:
                    throw new System.FormatException("期貨|選擇權 錯誤!!");
            }
        }

        /// <summary>
        /// Unmapped limit values fall back to otLimit instead of failing.
        /// </summary>
        private OrderMessage.OrderTypeEnum Y2SLimitTrans(YOrder.LimitEnum iptLimit)
        {
            switch (iptLimit)
            {
                case YOrder.LimitEnum.限價:
                    return OrderMessage.OrderTypeEnum.otLimit;
                case YOrder.LimitEnum.市價:
                    return OrderMessage.OrderTypeEnum.otMarket;
                case YOrder.LimitEnum.範圍市價:
                    return OrderMessage.OrderTypeEnum.otMarketWithProtection;
                default:
                    return OrderMessage.OrderTypeEnum.otLimit;
            }
        }

        /// <summary>
        /// Unmapped values, ROD among them, become tifROD.
        /// </summary>
        private OrderMessage.TimeInForceEnum Y2STimeInForceTrans(YOrder.TmInForceEnum iptTmInForce)
        {
            switch (iptTmInForce)
            {
                case YOrder.TmInForceEnum.IOC:
                    return OrderMessage.TimeInForceEnum.tifIOC;
                case YOrder.TmInForceEnum.FOK:
                    return OrderMessage.TimeInForceEnum.tifFOK;
                case YOrder.TmInForceEnum.QUO:
                    return OrderMessage.TimeInForceEnum.tifTFXQ;
                default:
                    return OrderMessage.TimeInForceEnum.tifROD;
            }
        }

        /// <summary>
        /// Unmapped order kinds fall back to peAuto, the same result as 自動新平倉.
        /// </summary>
        private OrderMessage.PositionEffectEnum Y2SOrderKindTrans(YOrder.OrderKindEnum iptTmInForce)
        {
            switch (iptTmInForce)
            {
                case YOrder.OrderKindEnum.新倉:
                    return OrderMessage.PositionEffectEnum.peOpen;
                case YOrder.OrderKindEnum.平倉:
                    return OrderMessage.PositionEffectEnum.peClose;
                case YOrder.OrderKindEnum.自動新平倉:
                    return OrderMessage.PositionEffectEnum.peAuto;
                case YOrder.OrderKindEnum.當沖:
                    return OrderMessage.PositionEffectEnum.peDayTradeOpen;
                default:
                    return OrderMessage.PositionEffectEnum.peAuto;
            }
        }

        /// <summary>
        /// Reports with ExecType etOrderStatus go to OnOrderStatus and never reach the status
        /// switch. Statuses not listed are ignored. Any exception from a handler is logged here, so
        /// it does not propagate back into the connection's event.
        /// </summary>
        void ForderConnection_OnExecutionReport(OrderMessage.ExecutionReportMessage Msg, OrderConnection.ExecDupEnum ExecPossDup)
        {
            try
            {
                // Possible duplicates are still dispatched; they are only counted and logged at
                // 50, 100, 150 and so on. Duplicates for an entry already removed are dropped by
                // the handlers' lookups.
                if (ExecPossDup == OrderConnection.ExecDupEnum.edPossibleDuplicate)
                {
                    FRecoverCount++;
                    if (FRecoverCount % 50 == 0)
                        Logger.TraceLog("接收可能重複執行情況的報告 Recover " + System.Convert.ToString(FRecoverCount) + " Executions");
                }


                if (Msg.ExecType == OrderMessage.ExecTypeEnum.etOrderStatus)
                {
                    OnOrderStatus(Msg);
                }
                else
                {
                    switch (Msg.OrderStatus)
                    {
                        case OrderMessage.OrderStatusEnum.osPendingNew:
                            OnPendingNew(Msg);
                            break;
                        case OrderMessage.OrderStatusEnum.osPendingCancel:
                            OnPendingCancel(Msg);
                            break;
                        case OrderMessage.OrderStatusEnum.osPendingReplace:
                            OnPendingReplace(Msg);
                            break;
                        case OrderMessage.OrderStatusEnum.osNew:
                            OnNewOrder(Msg);
                            break;
                        case OrderMessage.OrderStatusEnum.osQuoteAccept:
                            OnQuoteAccepted(Msg);
                            break;
                        case OrderMessage.OrderStatusEnum.osPartiallyFilled:
                        case OrderMessage.OrderStatusEnum.osFilled:
                            OnPartiallyFilled(Msg.OrderID, Msg.NID, Msg.OrderQty, Msg.Side, Msg.LastPx, Msg.Data);
                            break;
                        case OrderMessage.OrderStatusEnum.osReplaced:
                            OnReplaced(Msg);
                            break;
                        case OrderMessage.OrderStatusEnum.osCanceled:
                            OnCanceled(Msg);
                            break;
                        case OrderMessage.OrderStatusEnum.osRejected:
                            OnRejected(Msg);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog(ex.ToString());
            }
        }

        private void OnOrderStatus(OrderMessage.ExecutionReportMessage Msg)
        {
        }

        private void OnPendingNew(OrderMessage.ExecutionReportMessage Msg)
        {
        }

        private void OnPendingCancel(OrderMessage.ExecutionReportMessage Msg)
        {
        }

        /// <summary>
        /// A pending-replace is only an acknowledgement. The pending entry stays until the replace
        /// or reject that follows it.
        /// </summary>
        private void OnPendingReplace(OrderMessage.ExecutionReportMessage Msg)
        {
        }


        /// <summary>
        /// The entry is found by NID string, then logged and removed within one lock. A replayed
        /// osNew for the same NID therefore finds nothing and returns without a second callback.
        /// </summary>
        private void OnNewOrder(OrderMessage.ExecutionReportMessage Msg)
        {
            try
            {
                SendOrdeInfo OrderData = null;

                lock (OrderList)
                if (OrderList.ContainsKey(Msg.NID.ToString()))
                {
                    OrderData = OrderList[Msg.NID.ToString()];
                    OrderData.StopWatchCOM.Stop();
                    WriteOrderLog(Msg, OrderData.BeginTime, (OrderData.StopWatchCOM.ElapsedMilliseconds / 1000.0).ToString("#0.000"));
                    OrderList.Remove(Msg.NID.ToString());
                }
                else
                {
                    return;
                }

                OrderData.OrderData.rtnOrderNo = Msg.OrderID;
                // Only open, close and day-trade are mapped back; peAuto or any other value leaves
                // rtnOrderKind as it was.
                switch (Msg.PositionEffect)
                {
                    case OrderMessage.PositionEffectEnum.peOpen:
                        OrderData.OrderData.rtnOrderKind = YOrder.OrderKindEnum.新倉;
                        break;
                    case OrderMessage.PositionEffectEnum.peClose:
                        OrderData.OrderData.rtnOrderKind = YOrder.OrderKindEnum.平倉;
                        break;
                    case OrderMessage.PositionEffectEnum.peDayTradeOpen:
                        OrderData.OrderData.rtnOrderKind = YOrder.OrderKindEnum.當沖;
                        break;
                }
                // Convert.ToUInt16 accepts only 0 to 65535. Outside that range it throws into the
                // catch below after the entry has already been removed, so that order gets no
                // callback.
                OrderData.OrderData.rtnBefQty = 0;
                OrderData.OrderData.rtnAftQty = Convert.ToUInt16(Msg.OrderQty);
                OrderData.OrderData.rtnCode = "0";
                OrderData.OrderData.rtnMsg = "";
                // Enqueued under the lock that ReportDataThread uses when it dequeues.
                lock (CallBackQueue)
                    CallBackQueue.Enqueue(OrderData);
                CallBackResetEvent.Set();
            }
            catch (Exception ex)
            {
                // The catch logs the report identifiers, then copies OrderList's keys under the
                // lock and writes them out after releasing it, so logging does not hold up the
                // other threads using OrderList.
                Logger.TraceLog("2 非同步找不到原委託"
                  + "UDD:" + Msg.Data
                + "NID:" + Msg.NID
                + "OID:" + Msg.OrderID, ex);

                string[] sKeys;
                lock (OrderList)
                {
                    sKeys = new string[OrderList.Keys.Count];
                    OrderList.Keys.CopyTo(sKeys, 0);
                }
                for (int i = 0; i < sKeys.Length; ++i)
                {
                    if (sKeys[i] != null)
                    {
                        Logger.TraceLog((i) + " " + sKeys[i]);
                    }
                }
            }
        }

        private void OnQuoteAccepted(OrderMessage.ExecutionReportMessage Msg)
        {
            try
            {
                SendOrdeInfo OrderData = null;

                lock (OrderList)
                if (OrderList.ContainsKey(Msg.NID.ToString()))
                {
                    OrderData = OrderList[Msg.NID.ToString()];
                    OrderData.StopWatchCOM.Stop();
                    // The logged AE gets the order's SalesID appended, so AE "T1" with SalesID
                    // "S2" is logged as "T1-S2". Only the report message changes, and unlike
                    // OnNewOrder, rtnOrderKind is not touched.
                    Msg.AE = Msg.AE + "-" + OrderData.OrderData.SalesID;
                    WriteOrderLog(Msg, OrderData.BeginTime,
                        (OrderData.StopWatchCOM.ElapsedMilliseconds / 1000.0).ToString("#0.000"));
                    OrderList.Remove(Msg.NID.ToString());
                }
                else
                {
                    return;
                }

                OrderData.OrderData.rtnOrderNo = Msg.OrderID;
                OrderData.OrderData.rtnBefQty = 0;
                OrderData.OrderData.rtnAftQty = Convert.ToUInt16(Msg.OrderQty);
                OrderData.OrderData.rtnCode = "0";
                OrderData.OrderData.rtnMsg = "";
                lock (CallBackQueue)
                    CallBackQueue.Enqueue(OrderData);
                CallBackResetEvent.Set();
            }
            catch (Exception ex)
            {
                Logger.TraceLog("OnQuoteAccepted 非同步找不到原委託 UDD:" + Msg.Data
                  + " NID:" + Msg.NID
                  + " OID:" + Msg.OrderID, ex);

                string[] sKeys;
                lock (OrderList)
                {
                    sKeys = new string[OrderList.Keys.Count];
                    OrderList.Keys.CopyTo(sKeys, 0);
                }
                for (int i = 0; i < sKeys.Length; ++i)
                {
                    if (sKeys[i] != null)
                    {
                        Logger.TraceLog((i) + " " + sKeys[i]);
                    }
                }
            }
        }

        private void OnPartiallyFilled(string OrderID, Int64 NID, Int32 MatchQty
                                       , OrderMessage.SideEnum Side, Double Price, string Data)
        {
        }

        /// <summary>
        /// 改價、減量
        /// </summary>
        private void OnReplaced(OrderMessage.ExecutionReportMessage Msg)
        {
            // Replaces are looked up by OrderID, the key ReplaceOrder stored; a report with no
            // matching entry is logged with a flush and dropped.
            try
            {
                SendOrdeInfo OrderData = null;

                lock (OrderList)
                if (OrderList.ContainsKey(Msg.OrderID))
                {
                    OrderData = OrderList[Msg.OrderID];
                    OrderData.StopWatchCOM.Stop();
                    WriteOrderLog(Msg, OrderData.BeginTime,
                        (OrderData.StopWatchCOM.ElapsedMilliseconds / 1000.0).ToString("#0.000"));
                    OrderList.Remove(Msg.OrderID);
                }
                else
                {
                    Logger.TraceLogFlush("OnReplaced 非同步找不到原委託"
                         + " UDD:" + Msg.Data
                       + " NID:" + Msg.NID
                       + " OID:" + Msg.OrderID);
                    return;
                }

                OrderData.OrderData.rtnOrderNo = Msg.OrderID;
                switch (Msg.PositionEffect)
                {
                    case OrderMessage.PositionEffectEnum.peOpen:
                        OrderData.OrderData.rtnOrderKind = YOrder.OrderKindEnum.新倉;
                        break;
                    case OrderMessage.PositionEffectEnum.peClose:
                        OrderData.OrderData.rtnOrderKind = YOrder.OrderKindEnum.平倉;
                        break;
                    case OrderMessage.PositionEffectEnum.peDayTradeOpen:
                        OrderData.OrderData.rtnOrderKind = YOrder.OrderKindEnum.當沖;
                        break;
                }

                //改價
                if (Msg.TMPExecType == OrderMessage.TMPExecTypeEnum.tetPxReplaced)
                {
                    // A price replace copies the new price, order type and time in force back onto
                    // the original YOrder, so the callback shows the current values. Since
                    // S2YLimitTrans maps only otMarket to 市價, a 範圍市價 order comes back as 限價. Other
                    // replaces report BeforeQty and LeavesQty instead.
                    OrderData.OrderData.Price = Convert.ToString(Msg.Price);
                    OrderData.OrderData.Limit = S2YLimitTrans(Msg.OrderType);
                    OrderData.OrderData.TmInForce = S2YTimeInForceTrans(Msg.TimeInForce);
                }
                else
                {
                    OrderData.OrderData.rtnBefQty = Convert.ToUInt16(Msg.BeforeQty);
                    OrderData.OrderData.rtnAftQty = Convert.ToUInt16(Msg.LeavesQty);
                }

                OrderData.OrderData.rtnCode = "0";
                OrderData.OrderData.rtnMsg = "";
                lock (CallBackQueue)
                    CallBackQueue.Enqueue(OrderData);
                CallBackResetEvent.Set();
            }
            catch (Exception ex)
            {
                Logger.TraceLog("2 非同步找不到原委託"
                  + "UDD:" + Msg.Data
                + "NID:" + Msg.NID
                + "OID:" + Msg.OrderID, ex);

                string[] sKeys;
                lock (OrderList)
                {
                    sKeys = new string[OrderList.Keys.Count];
                    OrderList.Keys.CopyTo(sKeys, 0);
                }
                for (int i = 0; i < sKeys.Length; ++i)
                {
                    if (sKeys[i] != null)
                    {
                        Logger.TraceLog((i) + " " + sKeys[i]);
                    }
                }
            }
        }


        /// <summary>
        /// Cancels are matched by OrderID, the key CancelOrder stored, and report the quantity
        /// before the cancel and the LeavesQty after it. Unmatched reports return silently.
        /// </summary>
        private void OnCanceled(OrderMessage.ExecutionReportMessage Msg)
        {
            try
            {
                SendOrdeInfo OrderData = null;

                lock (OrderList)
                if (OrderList.ContainsKey(Msg.OrderID))
                {
                    OrderData = OrderList[Msg.OrderID];
                    OrderData.StopWatchCOM.Stop();
                    WriteOrderLog(Msg, OrderData.BeginTime,
                        (OrderData.StopWatchCOM.ElapsedMilliseconds / 1000.0).ToString("#0.000"));
                    OrderList.Remove(Msg.OrderID);
                }
                else
                {
                    return;
                }

                OrderData.OrderData.rtnOrderNo = Msg.OrderID;
                switch (Msg.PositionEffect)
                {
                    case OrderMessage.PositionEffectEnum.peOpen:
                        OrderData.OrderData.rtnOrderKind = YOrder.OrderKindEnum.新倉;
                        break;
                    case OrderMessage.PositionEffectEnum.peClose:
                        OrderData.OrderData.rtnOrderKind = YOrder.OrderKindEnum.平倉;
                        break;
                    case OrderMessage.PositionEffectEnum.peDayTradeOpen:
                        OrderData.OrderData.rtnOrderKind = YOrder.OrderKindEnum.當沖;
                        break;
                }
                OrderData.OrderData.rtnBefQty = Convert.ToUInt16(Msg.BeforeQty);
                OrderData.OrderData.rtnAftQty =Convert.ToUInt16(Msg.LeavesQty);
                OrderData.OrderData.rtnCode = "0";
                OrderData.OrderData.rtnMsg = "";
                lock (CallBackQueue)
                    CallBackQueue.Enqueue(OrderData);
                CallBackResetEvent.Set();
            }
            catch (Exception ex)
            {
                Logger.TraceLog("2 非同步找不到原委託"
                  + "UDD:" + Msg.Data
                + "NID:" + Msg.NID
                + "OID:" + Msg.OrderID, ex);

                string[] sKeys;
                lock (OrderList)
                {
                    sKeys = new string[OrderList.Keys.Count];
                    OrderList.Keys.CopyTo(sKeys, 0);
                }
                for (int i = 0; i < sKeys.Length; ++i)
                {
                    if (sKeys[i] != null)
                    {
                        Logger.TraceLog((i) + " " + sKeys[i] );
                    }
                }
            }
        }


        /// <summary>
        /// A reject can answer any request kind, so the lookup first tries the NID key used by new
        /// orders and quotes, then falls back to OrderID, the key used by cancels, replaces and
        /// quote cancels. The two steps take the lock separately, and the second check handles an
        /// entry removed in between.
        /// </summary>
        private void OnRejected(OrderMessage.ExecutionReportMessage Msg)
        {
            var OdrID = Msg.NID.ToString();
            lock (OrderList)
                if (!OrderList.ContainsKey(OdrID))
                    OdrID = Msg.OrderID;

            SendOrdeInfo OrderData = null;
            lock (OrderList)
            if (OrderList.ContainsKey(OdrID))
            {
                OrderData = OrderList[OdrID];
                OrderData.StopWatchCOM.Stop();
                WriteOrderLog(Msg, OrderData.BeginTime,
                    (OrderData.StopWatchCOM.ElapsedMilliseconds / 1000.0).ToString("#0.000"));
                OrderList.Remove(OdrID);
            }
            else
            {
                Logger.TraceLogFlush("OnRejected 非同步找不到原委託"
                                 + " UDD:" + Msg.Data
                               + " NID:" + Msg.NID
                               + " OID:" + Msg.OrderID);
                return;
            }

            OrderData.OrderData.rtnOrderNo = Msg.OrderID;
            // Rejections use rtnCode "999", distinct from "-9999" for local errors and "0" for
            // success. They carry the gateway's Text and set rtnUpdtFlag so the receiver knows
            // which operation failed. string.Copy throws on a null Text; OnExecutionReport's catch
            // then logs it after the entry has been removed.
            OrderData.OrderData.rtnCode = "999";
            OrderData.OrderData.rtnMsg = string.Copy(Msg.Text);
            OrderData.OrderData.rtnUpdtFlag = OrderData.OrderData.UpdtFlag;
            OrderData.OrderData.rtnBefQty = Convert.ToUInt16(Msg.BeforeQty);
            OrderData.OrderData.rtnAftQty = Convert.ToUInt16(Msg.LeavesQty);
            lock (CallBackQueue)
                CallBackQueue.Enqueue(OrderData);
            CallBackResetEvent.Set();
        }

        /// <summary>
        /// Single consumer of CallBackQueue. It takes one entry at a time under the lock and waits
        /// on CallBackResetEvent only when the queue is empty. Otherwise it delivers through
        /// Global.frmMain.Invoke, which waits for the callback, so results reach the form one by
        /// one in queue order. A Set that arrives while this thread is busy leaves the event
        /// signalled, so the next wait returns at once and the loop checks again.
        /// </summary>
        private void ReportDataThread()
        {
            SendOrdeInfo item = null;
            while (true)
            {
                lock (CallBackQueue)
                {
                    if (CallBackQueue.Count == 0)
                        item = null;
                    else
                        item = CallBackQueue.Dequeue();
                }

                if (item == null)
                {
                    CallBackResetEvent.WaitOne();
                }
                else
                {
                    Global.frmMain.Invoke(thisCallBackMethod, item.OrderData);

                    // A signature record is queued only when sign verification exists, the account
                    // row found by (Account, SalesID) has a CertSN, and that row's DMAIp is empty
                    // or does not list Global.InternetIp.
                    if (Global.clsOrderSignVerify != null)
                    {
                        DataRow dr = Global.DsAccount.Tables[0].Rows.Find(new object[] { item.OrderData.Account, item.OrderData.SalesID });

                        if (dr != null && dr["CertSN"] != System.DBNull.Value)
                        {
                            if (dr["DMAIp"] == System.DBNull.Value || !BRIVATIX.Initial.clsInitial.IsListedIp(dr["DMAIp"].ToString(), Global.InternetIp)) //不是DMA
                            {
                                try
                                {
                                    VerifyDataFormat fmt = new VerifyDataFormat();
                                    string Str = "";
                                    switch (item.OrderData.UpdtFlag)
                                    {
                                        case YOrder.UpdtFlagEnum.新增:
                                            fmt.SendDataGetTypeName = "NewOrderClass";
                                            Str = "1"; //新單 
                                            break;
                                        case YOrder.UpdtFlagEnum.刪單:
                                            fmt.SendDataGetTypeName = "CancelOrderClass";
                                            Str = "3"; //刪單
                                            break;
                                        case YOrder.UpdtFlagEnum.減量:
                                            fmt.SendDataGetTypeName = "ReduceOrderClass";
                                            Str = "2"; //減量
                                            break;
                                        case YOrder.UpdtFlagEnum.改價:
                                            fmt.SendDataGetTypeName = "ChangePriceOrderClass";
                                            Str = "6"; //改價
                                            break;
                                        default:
                                            continue;
                                    }

                                    // Assembles the layout: literal "300", the one-digit operation
                                    // code, ten zeros, IBCode, "ORDER", Account padded to 8,
                                    // Symbol padded to 20, the side enum's name, "L", OrdQty
                                    // zero-padded to 13 digits ("5" becomes twelve zeros then 5),
                                    // "RX" and rtnOrderNo. Padding never truncates, so longer
                                    // values shift later fields, and a null Account or Symbol
                                    // throws into the catch below.
                                    fmt.SendDatagetOrderString = "300" + Str + "0000000000" + item.OrderData.IBCode + "ORDER" +
                                        item.OrderData.Account.PadRight(8, ' ') + item.OrderData.Symbol.PadRight(20, ' ') +
                                        item.OrderData.Side.ToString() + "L" +
                                        item.OrderData.OrdQty.ToString().PadLeft(13, '0') + "RX" + item.OrderData.rtnOrderNo;

                                    fmt.strIdNo = dr["CertID"].ToString();
                                    fmt.strCertSN = dr["CertSN"].ToString();
                                    fmt.Broker = item.OrderData.Broker;
                                    fmt.Branch = item.OrderData.IBCode;
                                    fmt.OrderDataAccount = item.OrderData.Account;
                                    fmt.OrderDataOrderNo = item.OrderData.OrderNo;
                                    fmt.strReplyNID = item.NID;
                                    fmt.OrderDatartnCode = item.OrderData.rtnCode;
                                    fmt.OrderDatartnOrderNo = item.OrderData.rtnOrderNo;
                                    fmt.CP = item.OrderData.CP;
                                    fmt.IsForeign = item.OrderData.IsForeign;

                                    lock (Global.clsOrderSignVerify.QueueOrderSignVerify)
                                    {
                                        Global.clsOrderSignVerify.QueueOrderSignVerify.Enqueue(fmt);
                                    }
                                    Global.clsOrderSignVerify.arEvent.Set();
                                }
                                catch (Exception ex)
                                {
                                    Logger.TraceLog(ex.Message, ex);
                                }
                            }
                        }
                    }

                    // Quote entries are skipped; every other entry removes item.UDD from
                    // Global.ASyncController.OrderList under that list's lock.
                    if (!item.isQuote)
                        lock (Global.ASyncController.OrderList)
                            Global.ASyncController.OrderList.Remove(item.UDD);
                }
            }
        }

        /// <summary>
        /// While OrderList is empty the loop sleeps 5 s. Otherwise it copies the entries under the
        /// lock and scans the copy every 3 s. An entry past 40,000 ms gets rtnCode -9999 and a
        /// timeout message through the callback. Reset stops and zeroes the stopwatch, so each
        /// entry times out only once. The entry stays in OrderList, so a late reply still finds it
        /// and delivers the real result as a second callback. Exceptions are swallowed so the loop
        /// keeps running.
        /// </summary>
        private void CheckTimeOut()
        {
            while (true)
            {
                if (OrderList.Count <= 0)
                {
                    Thread.Sleep(5000);
                    continue;
                }
                try
                {
                    SendOrdeInfo[] sValues;
                    lock (OrderList)
                    {
                        sValues = new SendOrdeInfo[OrderList.Values.Count];
                        OrderList.Values.CopyTo(sValues, 0);
                    }
                    for (int i = 0; i < sValues.Length; ++i)
                    {
                        if (sValues[i] != null && sValues[i].StopWatchCOM.ElapsedMilliseconds > 40 * 1000)
                        {
                            sValues[i].StopWatchCOM.Reset();

                            SendOrdeInfo old = sValues[i];
                            old.OrderData.rtnCode = "-9999";
                            old.OrderData.rtnMsg = "委託逾時，請洽營業員確認委託單狀態";

                            Global.frmMain.Invoke(thisCallBackMethod, old.OrderData);
                        }
                    }
                }
                catch { }
                Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// Stops both workers in turn: Abort, wait up to 3 s, Interrupt if still running, then
        /// clear the field. Because the fields end up null, this can be called only once per
        /// instance.
        /// </summary>
        public void StopASyncThread()
        {
            CheckTimeOutThread.Abort();
            if (false == CheckTimeOutThread.Join(3000))
            {
                CheckTimeOutThread.Interrupt();
            }
            CheckTimeOutThread = null;

            CallBackThread.Abort();
            if (false == CallBackThread.Join(3000))
            {
                CallBackThread.Interrupt();
            }
            CallBackThread = null;
        }

        /// <summary>
        /// Writes one line per completed report, such as "1.234 09:15:02 ACC-AE osNew B SYM 100.5 1
        /// (clord-oid-type-text)", where DiffTime is the elapsed milliseconds divided by 1000 in
        /// #0.000 form. Any side other than sBuy prints S. Callers hold the OrderList lock, so
        /// locks are always taken OrderList first, then Global.swLog.
        /// </summary>
        private void WriteOrderLog(OrderMessage.ExecutionReportMessage OrderData, string BeginTime, string DiffTime)
        {
            StringBuilder sbLog = new StringBuilder("", 256);

            sbLog.Append(DiffTime);
            sbLog.Append(" ");
            sbLog.Append(BeginTime);
            sbLog.Append(" ");
            sbLog.Append(OrderData.Account);
            sbLog.Append("-");
            sbLog.Append(OrderData.AE);
            sbLog.Append(" ");
            sbLog.Append(OrderData.OrderStatus);
            sbLog.Append(" ");
            sbLog.Append((OrderData.Side == OrderMessage.SideEnum.sBuy ? "B" : "S"));
            sbLog.Append(" ");
            sbLog.Append(OrderData.Symbol);
            sbLog.Append(" ");
            sbLog.Append(OrderData.Price);
            sbLog.Append(" ");
            sbLog.Append(OrderData.OrderQty);
            sbLog.Append(" (");
            sbLog.Append(OrderData.ClOrdID);
            sbLog.Append("-");
            sbLog.Append(OrderData.OrderID);
            sbLog.Append("-");
            sbLog.Append(OrderData.OrderType);
            sbLog.Append("-");
            sbLog.Append(OrderData.Text);
            sbLog.Append(")");

            lock (Global.swLog)
            {
                Global.swLog.WriteLine(sbLog);
            }
        }

        /// <summary>
        /// Only otMarket maps back to 市價; every other order type, otMarketWithProtection included,
        /// becomes 限價.
        /// </summary>
        private YOrder.LimitEnum S2YLimitTrans(OrderMessage.OrderTypeEnum iptLimit)
        {
            switch (iptLimit)
            {
                case OrderMessage.OrderTypeEnum.otMarket:
                    return YOrder.LimitEnum.市價;
                default:
                    return YOrder.LimitEnum.限價;
            }
        }

        /// <summary>
        /// Reverses Y2STimeInForceTrans for IOC, FOK and tifTFXQ; every other value becomes ROD.
        /// </summary>
        private YOrder.TmInForceEnum S2YTimeInForceTrans(OrderMessage.TimeInForceEnum iptTmInForce)
        {
            switch (iptTmInForce)
            {
                case OrderMessage.TimeInForceEnum.tifIOC:
                    return YOrder.TmInForceEnum.IOC;
                case OrderMessage.TimeInForceEnum.tifFOK:
                    return YOrder.TmInForceEnum.FOK;
                case OrderMessage.TimeInForceEnum.tifTFXQ:
                    return YOrder.TmInForceEnum.QUO;
                default:
                    return YOrder.TmInForceEnum.ROD;
            }
        }
    }
}
