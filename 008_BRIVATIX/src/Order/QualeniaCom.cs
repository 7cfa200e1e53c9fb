/*
 * Runs one order-sending worker. It drains a shared queue of order requests, validates each, turns
 * it into a request object of the order-host library and sends it over a connection to one host.
 * Replies go back to a form through a callback run on the form's thread. Process owns the loop.
 * Connect runs once before the loop and again from Send whenever the link is down. The translator
 * methods fill the request fields, and Send records the outcome. In synchronous mode Send waits
 * for the host's reply. In asynchronous mode it registers the request in a global order list, and
 * ASyncConn_OnOrderAck completes it later. Producers share the queue under its lock, and the
 * string "TERMINATE" ends the worker.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using DallaTor;

namespace BRIVATIX.Order
{
    /// <summary>
    /// The thisXxx fields and arEvent used below come from IQualeniaCom, which the constructor
    /// fills. One instance serves one host at a time, and that host can change in Send.
    /// </summary>
    public class QualeniaCom : IQualeniaCom
    {        
        /// <summary>
        /// Created lazily by the first Connect and reused afterwards. Its SyncConn or ASyncConn
        /// side is used, depending on the global synchronous-send flag.
        /// </summary>
        internal BRIVATIX.OrderConnectController OrderConn;
        /// <summary>
        /// Receives each synchronous reply. It is created once in Process and overwritten by every
        /// synchronous send, so its values describe only the latest request.
        /// </summary>
        NameValueClass Reply;
        /// <summary>
        /// Times a synchronous send, and the reconnect inside Send, for the log line written at
        /// FINAL. It is reset at the end of each synchronous Send so readings do not accumulate
        /// across orders.
        /// </summary>
        Stopwatch StopWatchCOM = new Stopwatch();
        
        /// <summary>
        /// Only stores its arguments. No connection is opened until Process calls Connect, so
        /// IsConnected is false until then.
        /// </summary>
        public QualeniaCom(string ThreadID, IQualeniaCom.CallBack CallBackMethod, Form FormInvoke, System.IO.StreamWriter swLog, string OrderHost, Queue queueOrderData)
        {
            thisThreadID = ThreadID;
            thisCallBackMethod = CallBackMethod;
            thisFormInvoke = FormInvoke;
            thisswLog = swLog;
            thisOrderHost = OrderHost;
            thisQueue = queueOrderData;
            // Starts unsignaled, so the WaitOne in Process blocks until another party sets it
            // after putting work in the queue.
            arEvent = new AutoResetEvent(false);
            MyIpAddress = BRIVATIX.Global.LocalIp;
           
        }

        /// <summary>
        /// Returns false before the first Connect, because OrderConn is still null.
        /// </summary>
        public override bool IsConnected(){
            return OrderConn != null && OrderConn.IsConnected();
        }

        /// <summary>
        /// Creates the connection (synchronous or asynchronous by Global.使用元大同步下單) to
        /// thisOrderHost, which must be "host:port", and logs on with the trader's id.
        /// </summary>
        private ConnectResultEnum Connect()
        {
            // The controller and the ack subscription are made only once. Later calls tear down
            // the old link with Destroy and Create again on the same controller, so OnOrderAck is
            // never subscribed twice.
            if (OrderConn == null)
            {
                // The flag is read only here. Flipping it after the controller exists does not
                // change which connection side the controller built.
                OrderConn = new BRIVATIX.OrderConnectController(BRIVATIX.Global.使用元大同步下單);
                if (!BRIVATIX.Global.使用元大同步下單)
                    OrderConn.ASyncConn.OnOrderAck += new IASyncConnectionEvents_OnOrderAckEventHandler(ASyncConn_OnOrderAck);
            }
            else
                OrderConn.Destroy();
            // thisOrderHost is split at ':' into host and port, so "name:7001" gives host "name"
            // and port 7001. A value with no colon throws IndexOutOfRangeException, and a port
            // above 65535 throws OverflowException.
            OrderConn.Create(thisOrderHost.Split(':')[0], Convert.ToUInt16(thisOrderHost.Split(':')[1]));

            NameValueClass LogonInfo = new NameValueClass();
            LogonInfo.SetValue("ID", BRIVATIX.Global.Trader.Id);
            LogonInfo.SetValue("PWD", BRIVATIX.Global.Trader.Pwd);
            NameValueClass LogonResult = new NameValueClass();
            // Logs on with the trader's id and password. The 10 is the wait value handed to the
            // library. LogonResult carries the host's MSG text for the log line.
            ConnectResultEnum rc = OrderConn.Connect(LogonInfo, LogonResult, 10);
            // The log writer is shared with other code, so each line is written under a lock on it
            // to keep lines whole.
            lock (thisswLog)
            {
                thisswLog.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " 下單連線 " + thisOrderHost + " " + rc + " " + LogonResult.GetValue("MSG"));
            }
            return rc;
        }

        /// <summary>
        /// Asynchronous mode: the host's first answer to a request (UDD = the request's
        /// UserDefineData, the key of ASyncController.OrderList) completes the screen's order the way
        /// a synchronous reply does in Send.
        /// </summary>
        private void ASyncConn_OnOrderAck(ASyncConnection Connection, NameValue AckOrder)
        {
            // UDD is the key Send stored as UserDefineData. The lookup and the removal share one
            // lock, so an order is completed by at most one ack.
            string udd = AckOrder.GetValue("UDD");
            BRIVATIX.SendOrdeInfo info;
            lock (BRIVATIX.Global.ASyncController.OrderList)
            {
                // A missing UDD, or one no longer in the list such as a second ack for the same
                // key, is ignored without a callback.
                if (udd == null || !BRIVATIX.Global.ASyncController.OrderList.TryGetValue(udd, out info))
                    return;
                BRIVATIX.Global.ASyncController.OrderList.Remove(udd);
            }
            // Stops the per-order stopwatch kept in the list entry. The worker's own StopWatchCOM
            // is not touched on this path.
            info.StopWatchCOM.Stop();
            info.NID = AckOrder.GetValue("NID");
            YOrder OrderData = info.OrderData;
            // "000" means the host accepted the request. The fields filled here match the ones
            // Send fills from a synchronous reply.
            if (AckOrder.GetValue("CODE") == "000")
            {
                OrderData.rtnOrderNo = AckOrder.GetValue("OID");
                // A PE value other than "0", "1" or "2" leaves rtnOrderKind as it was.
                switch (AckOrder.GetValue("PE"))
                {
                    case "0":
                        OrderData.rtnOrderKind = YOrder.OrderKindEnum.新倉;
                        break;
                    case "1":
                        OrderData.rtnOrderKind = YOrder.OrderKindEnum.平倉;
                        break;
                    case "2":
                        OrderData.rtnOrderKind = YOrder.OrderKindEnum.當沖;
                        break;
                }
                // Convert.ToUInt16 gives 0 for a missing value and throws on non-numeric text.
                // This runs on the library's event thread, so a throw is not caught by Process.
                OrderData.rtnBefQty = Convert.ToUInt16(AckOrder.GetValue("BQ"));
                OrderData.rtnAftQty = Convert.ToUInt16(AckOrder.GetValue("AQ"));
                OrderData.rtnCode = "0";
                OrderData.rtnMsg = "";
            }
            else
            {
                OrderData.rtnCode = AckOrder.GetValue("CODE");
                // The reply's MSG is used when present, trimmed; otherwise the code is repeated as
                // the message.
                OrderData.rtnMsg = AckOrder.GetValue("MSG") == null ? AckOrder.GetValue("CODE") : AckOrder.GetValue("MSG").Trim();
            }
            // BeginInvoke queues the callback on the form's thread and returns at once, so this
            // event thread never waits on the UI.
            thisFormInvoke.BeginInvoke(thisCallBackMethod, OrderData);
        }
        
        /// <summary>
        /// Runs until the form's handle goes away or "TERMINATE" is dequeued. Each item is handled
        /// in full, including the send and its reply, before the next item is dequeued.
        /// </summary>
        public override void Process() 
        {
            // Only a server timeout ends the worker here. Other connect failures still enter the
            // loop, and Send tries to reconnect on the first order.
            if (Connect() == ConnectResultEnum.crServerTimeout) 
                {
                    OrderConn.Destroy();
                    return;
                }
           
                // The reply holder is created once per run and reused by every synchronous send in
                // Send.
                Reply = new NameValueClass();
                object OrderData;
                IOrder SendData = null;
                // Each pass takes one queue item. A null item, which means the queue is empty,
                // skips to the wait at the bottom. Every handled item reaches a continue, so the
                // queue is drained before the worker sleeps.
                while (true)
                {
                    //由於VU與WS使用doEvents，因此造成沒有結束process，使得SpreadOrder回呼下單子執行緒時因讀取BO物件的Process而導致得到系統找不到指定物件的錯誤。
                    if (!thisFormInvoke.IsHandleCreated)
                    {
                        if (OrderConn.IsConnected())
                            OrderConn.Disconnect();
                        OrderConn.Destroy();
                        return;
                    }
                    
                    // Producers enqueue under the same lock, so Count and Dequeue are read as one
                    // step.
                    lock (thisQueue)
                    {
                        if (thisQueue.Count > 0)
                        {
                            OrderData = thisQueue.Dequeue();
                        }
                        else
                        {
                            OrderData = null;
                        }
                    } 
                    // Items are told apart by runtime type name. An object that is neither a
                    // YOrder nor a string is dropped silently by the continue below.
                    if (OrderData != null)
                    {
                        // An exact name match is required, so a subclass of YOrder with another
                        // name would not be sent.
                        if (OrderData.GetType().Name == "YOrder")
                        {
                            YOrder tmpOrder = (YOrder)OrderData;
                    	    //期貨下單必須增加檢查最大最小月
                    	    if (tmpOrder.TradeKind == YOrder.TradeKindEnum.期貨)
                        	{
                        		// A futures order with an empty Symbol is rejected only when
                        		// Commodity or MaturityYearMonth is also missing. When both are
                        		// present, the order goes on even without a Symbol.
                        		if (tmpOrder.Commodity == null || tmpOrder.MaturityYearMonth == null)
                        		{
                                    // The rejection uses the same -9999 code as the other local
                                    // errors. continue skips the send, and the worker goes on with
                                    // the next queued item.
                                    if(tmpOrder.Symbol==null){
                                        tmpOrder.rtnCode = "-9999";
                                        tmpOrder.rtnMsg = "商品名稱不可空白";
                                        thisFormInvoke.BeginInvoke(thisCallBackMethod, tmpOrder);
                                        continue ;
                                    }
                                }
                        	}else{
                        	    // Any non-futures kind, including quotes and options, must carry a
                        	    // Symbol.
                        	    if(tmpOrder.Symbol==null){
                        	        tmpOrder.rtnCode = "-9999";
                                    tmpOrder.rtnMsg = "商品名稱不可空白";
                                    thisFormInvoke.BeginInvoke(thisCallBackMethod, tmpOrder);
                                    continue ;
                                }
                            }
                	    // FormatException is raised by SideTrans and TradeKindTrans for values
                	    // they cannot map, and by Convert on malformed reply fields. It is
                	    // reported to the form as a plain rejection.
                	    try
                        {
                            // Each branch builds a fresh request object, fills it and calls Send.
                            // Send sets the result fields on tmpOrder and fires the callback
                            // itself.
                            switch (tmpOrder.UpdtFlag)
                            {
                                // Quotes and orders use different request classes. The class name
                                // chosen here is what Send switches on.
                                case YOrder.UpdtFlagEnum.新增:
                                    if (tmpOrder.TradeKind == YOrder.TradeKindEnum.期貨報價 || tmpOrder.TradeKind == YOrder.TradeKindEnum.選擇權報價)
                                    {
                                        SendData = new NewQuoteClass();
                                        NewQuoteTrans(ref tmpOrder, ref SendData);
                                    }
                                    else
                                    {
                                        SendData = new NewOrderClass();
                                        NewOrderTrans(ref tmpOrder, ref SendData);
                                    }
                                    // Send's return value is not used here. The outcome reaches
                                    // the form through tmpOrder's rtnCode and rtnMsg.
                                    Send(ref SendData, ref tmpOrder);

                                    break;
                                case YOrder.UpdtFlagEnum.刪單:
                                    // A quote is cancelled by its quote number, which comes from
                                    // OrderNo in CancelQuoteTrans.
                                    if (tmpOrder.TradeKind == YOrder.TradeKindEnum.期貨報價 || tmpOrder.TradeKind == YOrder.TradeKindEnum.選擇權報價)
                                    {
                                        SendData = new CancelQuoteClass();
                                        CancelQuoteTrans(ref tmpOrder, ref SendData);

                                    }
                                    else
                                    {
                                        SendData = new CancelOrderClass();
                                        CancelOrderTrans(ref tmpOrder, ref SendData);

                                    }
                                    Send(ref SendData, ref tmpOrder);

                                    break;
                                case YOrder.UpdtFlagEnum.減量:
                                    // Reduce is built inline. It identifies the live order by
                                    // OrderNo and sends the quantity as OrdQty cast to int. Price
                                    // is copied as is, with none of the "0" substitution used for
                                    // new orders.
                                    SendData = new ReduceOrderClass();
                                    ((ReduceOrderClass)SendData).ChannelCode = tmpOrder.ChanncelType;
                                    ((ReduceOrderClass)SendData).Account = tmpOrder.Account;
                                    // The same account-to-flag table appears in each order
                                    // translator. Accounts not listed get a single space.
                                    switch (tmpOrder.Account)
                                    {
                                        case "0000000":
                                            ((ReduceOrderClass)SendData).AccountFlag = "2";
                                            break;
                                        case "8888882":
                                        case "8888811":
                                        case "8888812":
                                        case "8888825":
                                        case "8888838":
                                            ((ReduceOrderClass)SendData).AccountFlag = "8";
                                            break;
                                        case "8000013":
                                        case "9190919":
                                            ((ReduceOrderClass)SendData).AccountFlag = "H";
                                            break;
                                        default:
                                            ((ReduceOrderClass)SendData).AccountFlag = " ";
                                            break;
                                    }
                                    ((ReduceOrderClass)SendData).Market = TradeKindTrans(tmpOrder.TradeKind);
                                    ((ReduceOrderClass)SendData).OrderType = LimitTrans(tmpOrder.Limit);
                                    ((ReduceOrderClass)SendData).PositionEffect = OrderKindTrans(tmpOrder.OrderKind, tmpOrder.TradeKind);
                                    ((ReduceOrderClass)SendData).Price = tmpOrder.Price;
                                    ((ReduceOrderClass)SendData).Side = SideTrans(tmpOrder.Side);
                                    ((ReduceOrderClass)SendData).Symbol = tmpOrder.Symbol;
                                    ((ReduceOrderClass)SendData).TimeInForce = TimeInForceTrans(tmpOrder.TmInForce);
                                    ((ReduceOrderClass)SendData).OrderNo = tmpOrder.OrderNo;
                                    ((ReduceOrderClass)SendData).Quantity = (int)tmpOrder.OrdQty;
                                    // A null or empty SalesID is sent as "0000", the same fallback
                                    // every translator uses.
                                    if (tmpOrder.SalesID != null && tmpOrder.SalesID != "")
                                    {
                                        ((ReduceOrderClass)SendData).AE = tmpOrder.SalesID;
                                    }
                                    else
                                    {
                                        ((ReduceOrderClass)SendData).AE = "0000";
                                    }
                                    ((ReduceOrderClass)SendData).IB = tmpOrder.Broker;
                                    Send(ref SendData, ref tmpOrder);

                                    break;
                                case YOrder.UpdtFlagEnum.改價:
                                    // Change-price is built inline too. It sets no Quantity, and
                                    // an empty Price is sent as "0".
                                    SendData = new ChangePriceOrderClass();
                                    ((ChangePriceOrderClass)SendData).ChannelCode = tmpOrder.ChanncelType;
                                    ((ChangePriceOrderClass)SendData).Account = tmpOrder.Account;
                                    switch (tmpOrder.Account)
                                    {
                                        case "0000000":
                                            ((ChangePriceOrderClass)SendData).AccountFlag = "2";
                                            break;
                                        case "8888882":
                                        case "8888811":
                                        case "8888812":
                                        case "8888825":
                                        case "8888838":
                                            ((ChangePriceOrderClass)SendData).AccountFlag = "8";
                                            break;
                                        case "8000013":
                                        case "9190919":
                                            ((ChangePriceOrderClass)SendData).AccountFlag = "H";
                                            break;
                                        default:
                                            ((ChangePriceOrderClass)SendData).AccountFlag = " ";
                                            break;
                                    }
                                    ((ChangePriceOrderClass)SendData).Market = TradeKindTrans(tmpOrder.TradeKind);
                                    ((ChangePriceOrderClass)SendData).OrderType = LimitTrans(tmpOrder.Limit);
                                    ((ChangePriceOrderClass)SendData).PositionEffect = OrderKindTrans(tmpOrder.OrderKind, tmpOrder.TradeKind);
                                    // Only an empty string is replaced. A null Price is passed
                                    // through unchanged.
                                    if (tmpOrder.Price != "")
                                    {
                                        ((ChangePriceOrderClass)SendData).Price = tmpOrder.Price;
                                    }
                                    else
                                    {
                                        ((ChangePriceOrderClass)SendData).Price = "0";
                                    }
                                    ((ChangePriceOrderClass)SendData).Side = SideTrans(tmpOrder.Side);
                                    ((ChangePriceOrderClass)SendData).Symbol = tmpOrder.Symbol;
                                    ((ChangePriceOrderClass)SendData).TimeInForce = TimeInForceTrans(tmpOrder.TmInForce);
                                    ((ChangePriceOrderClass)SendData).OrderNo = tmpOrder.OrderNo;
                                    if (tmpOrder.SalesID != null && tmpOrder.SalesID != "")
                                    {
                                        ((ChangePriceOrderClass)SendData).AE = tmpOrder.SalesID;
                                    }
                                    else
                                    {
                                        ((ChangePriceOrderClass)SendData).AE = "0000";
                                    }
                                    ((ChangePriceOrderClass)SendData).IB = tmpOrder.Broker;
                                    Send(ref SendData, ref tmpOrder);

                                    break;
                                // Any UpdtFlag besides the four handled ones is answered with
                                // -9999. rtnUpdtFlag echoes the unknown flag so the form can match
                                // the answer to its request.
                                default:
                                    tmpOrder.rtnCode = "-9999";
                                    tmpOrder.rtnMsg = "必須為 新增 or 減量 or 刪單 or 改價";
                                    tmpOrder.rtnUpdtFlag = tmpOrder.UpdtFlag;
                                    thisFormInvoke.BeginInvoke(thisCallBackMethod, tmpOrder);
                                    // continue here skips the SendData reset below. The reset is
                                    // not needed, because SendData is reassigned before its next
                                    // use.
                                    continue;
                            }
                            // Clears the reference so the last request object is not kept alive
                            // while the worker waits.
                            SendData = null;
                        }
                        catch (FormatException e)
                        {
                            // The exception text, such as the side or market error from the
                            // translators, becomes the message shown for the order.
                            tmpOrder.rtnCode = "-9999";
                            tmpOrder.rtnMsg = e.Message;
                            thisFormInvoke.BeginInvoke(thisCallBackMethod, tmpOrder);
                            SendData = null;
                            continue;
                        }
                        catch (Exception e)
                        {
                            // The form is told only if Send has not already set a result. This
                            // avoids a second callback for an order Send has already reported.
                            if (tmpOrder.rtnCode == null || tmpOrder.rtnMsg == null)
                            {
                                tmpOrder.rtnCode = "-9999";
                                tmpOrder.rtnMsg = e.Message;
                                thisFormInvoke.BeginInvoke(thisCallBackMethod, tmpOrder);
                            }
                            // The stack trace goes to the worker's log and is flushed at once, so
                            // it survives even if the process stops soon after.
                            thisswLog.WriteLine(e.Message);
                            thisswLog.WriteLine(e.StackTrace);
                            thisswLog.Flush();
                            // The error box is raised on the main form's thread through
                            // BeginInvoke, so this worker never blocks on a modal dialog.
                            BRIVATIX.Global.frmMain.BeginInvoke(new MethodInvoker(
                                () => { MessageBox.Show(thisFormInvoke, e.StackTrace, e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error); }
                            ));
                            SendData = null;
                            continue;
                        }
                    }
                    else if (OrderData.GetType().Name == "String")
                    {
                        // "TERMINATE" closes the link and ends Process. Items queued behind it are
                        // never read. Any other string is ignored.
                        if (OrderData.ToString() == "TERMINATE")
                        {
                            if (OrderConn.IsConnected())
                                OrderConn.Disconnect();
                            OrderConn.Destroy();
                            // A short pause after Destroy, before the thread returns.
                            Thread.Sleep(15);
                            return;
                        }
                    }
                    continue;
                }
                // Reached only when the queue was empty. Pending log lines are written out before
                // the worker sleeps.
                thisswLog.Flush();
                // Blocks until arEvent is set. Because it auto-resets, one Set wakes one pass, and
                // that pass drains everything that was queued.
                arEvent.WaitOne();
            }
        }
        
        /// <summary>
        /// Sends one prepared request and writes the outcome into OrderData. The send is
        /// synchronous or asynchronous, depending on the global flag. In synchronous mode it always
        /// fires the callback and logs. In asynchronous mode it calls back only on a local failure.
        /// The returned value is the library's send result, or srConnectionError when no link could
        /// be made.
        /// </summary>
        private SendResultEnum Send(ref IOrder SendData, ref YOrder OrderData)
        {
            //新增和刪單的response仍透過CallBackMethod傳回
            DateTime StartTime = DateTime.Now;
            // Starts as a timeout, so a request type not matched in the synchronous switch is
            // reported as "no answer".
            SendResultEnum iRet = SendResultEnum.srServerTimeout;
            // The same placeholder marks "no process time". It stays when the send never happens,
            // and timeout paths set it again.
            string sProcessTime = "99999999";
            // Reconnection is tried first on the current host, then once on a host from the server
            // list.
            if (!OrderConn.IsConnected()) 
            {
                lock (thisswLog)
                {
                    thisswLog.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " 下單時發現線路未連線中");
                }
                // The first retry reuses thisOrderHost.
                if (Connect() != ConnectResultEnum.crSuccess)
                {
                    lock (thisswLog)
                    {
                        thisswLog.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " 下單線路重新連線[失敗]");
                    }
                    BRIVATIX.QualeniaComType DMA;
                    // The broker code "999" selects the Type999 server list. Every other broker
                    // uses Type000.
                    if (OrderData.Broker == "999")
                    {
                        DMA = BRIVATIX.QualeniaComType.Type999;
                    }
                    else 
                    {
                        DMA = BRIVATIX.QualeniaComType.Type000;
                    }
                    // A null list leaves thisOrderHost unchanged, so the second attempt repeats
                    // the same host.
                    string[] OrderHostList = BRIVATIX.lib.GetOrderServerList(DMA);
                    if (OrderHostList != null)
                    {
                        // The thread id, which must be numeric text, spreads workers over the
                        // list. For example, thread "5" with three hosts picks index 5 % 3 = 2.
                        // The new host is kept for later Connect calls.
                        thisOrderHost = OrderHostList[Convert.ToInt32(thisThreadID) % OrderHostList.Length];
                    }
                    // The stopwatch covers this reconnect. On failure its time appears in the
                    // synchronous log line, which is written at FINAL.
                    StopWatchCOM.Start();
                    if (Connect() != ConnectResultEnum.crSuccess)
                    {
                        StopWatchCOM.Stop();
                        OrderData.rtnCode = "-9999";
                        OrderData.rtnMsg = "下單連線失敗";
                        iRet = SendResultEnum.srConnectionError;
                        goto FINAL;
                    }
                    // After a successful reconnect the elapsed time is dropped, so the send timing
                    // below starts from zero.
                    StopWatchCOM.Reset();
                }
                else
                {
                    lock (thisswLog)
                    {
                        thisswLog.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " 下單線路重新連線[成功]");
                    }
                }
            }
            // Synchronous mode blocks in the library until a reply or its timeout. Asynchronous
            // mode returns once the request is written out.
            if (BRIVATIX.Global.使用元大同步下單)
            {
                //同步
                StopWatchCOM.Start();
                // The request is chosen by type name. An unknown type leaves iRet at
                // srServerTimeout.
                switch (SendData.GetType().Name)
                {
                    case "NewOrderClass":
                        // The 40 is the wait value handed to the library. Reply is filled with the
                        // host's answer fields, such as CODE, MSG, OID, PE, BQ, AQ and NID.
                        iRet = OrderConn.SyncConn.SendNewOrder((NewOrder)SendData, Reply, 40);
                        break;
                    case "CancelOrderClass":
                        iRet = OrderConn.SyncConn.SendCancelOrder((CancelOrder)SendData, Reply, 40);
                        break;
                    case "ReduceOrderClass":
                        iRet = OrderConn.SyncConn.SendReduceOrder((ReduceOrder)SendData, Reply, 40);
                        break;
                    case "NewQuoteClass":
                        iRet = OrderConn.SyncConn.SendNewQuote((NewQuote)(NewQuoteClass)SendData, Reply, 40);
                        break;
                    case "CancelQuoteClass":
                        iRet = OrderConn.SyncConn.SendCancelQuote((CancelQuote)(CancelQuoteClass)SendData, Reply, 40);
                        break;
                    case "ChangePriceOrderClass":
                        iRet = OrderConn.SyncConn.SendChangePriceOrder((ChangePriceOrder)(ChangePriceOrderClass)SendData, Reply, 40);
                        break;
                }
                // Only the send itself is timed, because a reconnect's time was reset above.
                StopWatchCOM.Stop();
                // The reply's NID becomes sProcessTime. It is used in the log line and in the
                // signature check, and it is null when the reply had no NID.
                sProcessTime = Reply.GetValue("NID");
            }
            else
            {
                //非同步
                if (BRIVATIX.Global.OMSKind == "0")
                {
                    //委託端SystemKey以委託書編號(ClOrdID)替代
                    SendData.UserDefineData = OrderData.ClOrdID;
                }
                else
                {
                    //若為OMS極速單之SystemKey(UserDefine) = (OMS)ListID+(委託端)ClOrdID
                    SendData.UserDefineData = OrderData.ListID + OrderData.ClOrdID;
                }
                // The request is listed before it is sent, so an ack that arrives quickly can
                // always find its entry. The key is the UserDefineData set just above. With ListID
                // "L1" and ClOrdID "A0001", for example, the key is "L1A0001".
                lock (BRIVATIX.Global.ASyncController.OrderList)
                    BRIVATIX.Global.ASyncController.OrderList.Add(SendData.UserDefineData, new BRIVATIX.SendOrdeInfo(StartTime.ToString("HH:mm:ss.fff"), SendData, OrderData));
                // The reply is not awaited here. iRet only tells whether the request was handed
                // over.
                switch (SendData.GetType().Name)
                {
                    case "NewOrderClass":
                        // Trace lines around the send are written only for the two listed trader
                        // ids.
                        if (BRIVATIX.Global.Trader.Id == "X100000001" || BRIVATIX.Global.Trader.Id == "X100000002")
                        {
                            BRIVATIX.Logger.TraceLog("before NewOrderClass ");
                        }
                        iRet = OrderConn.ASyncConn.SendNewOrder((NewOrder)SendData);
                        // rtnUpdtFlag is set right after the send, for new and cancel requests
                        // only, mirroring the synchronous branch at FINAL.
                        OrderData.rtnUpdtFlag = YOrder.UpdtFlagEnum.新增;
                        if (BRIVATIX.Global.Trader.Id == "X100000001" || BRIVATIX.Global.Trader.Id == "X100000002")
                        {
                            BRIVATIX.Logger.TraceLogFlush("after NewOrderClass ");
                        }
                        
                        break;
                    case "CancelOrderClass":
                        iRet = OrderConn.ASyncConn.SendCancelOrder((CancelOrder)SendData);
                        OrderData.rtnUpdtFlag = YOrder.UpdtFlagEnum.刪單;
                        break;
                    case "ReduceOrderClass":
                        // Reduce, quote and change-price requests leave rtnUpdtFlag as the form
                        // set it.
                        iRet = OrderConn.ASyncConn.SendReduceOrder((ReduceOrder)SendData);
                        break;
                    case "NewQuoteClass":
                        iRet = OrderConn.ASyncConn.SendNewQuote((NewQuote)(NewQuoteClass)SendData);
                        break;
                    case "CancelQuoteClass":
                        iRet = OrderConn.ASyncConn.SendCancelQuote((CancelQuote)(CancelQuoteClass)SendData);
                        break;
                    case "ChangePriceOrderClass":
                        iRet = OrderConn.ASyncConn.SendChangePriceOrder((ChangePriceOrder)(ChangePriceOrderClass)SendData);
                        break;
                }
            }

            // An asynchronous success sets no result here. The ack handler fills it later, and the
            // empty sProcessTime marks that no NID is known yet.
            if (!BRIVATIX.Global.使用元大同步下單 && iRet == SendResultEnum.srSuccess)
            {
                sProcessTime = "";
            }
            else if (iRet == SendResultEnum.srSuccess && Reply.GetValue("CODE") == "000")
            {
                OrderData.rtnOrderNo = Reply.GetValue("OID");
                // A PE value other than "0", "1" or "2" leaves rtnOrderKind unchanged.
                switch (Reply.GetValue("PE"))
                {
                    case "0":
                        OrderData.rtnOrderKind = YOrder.OrderKindEnum.新倉;
                        break;
                    case "1":
                        OrderData.rtnOrderKind = YOrder.OrderKindEnum.平倉;
                        break;
                    case "2":
                        OrderData.rtnOrderKind = YOrder.OrderKindEnum.當沖;
                        break;
                }
                // Missing BQ or AQ values become 0. Non-numeric text throws FormatException, which
                // Process reports as a rejection.
                OrderData.rtnBefQty = Convert.ToUInt16(Reply.GetValue("BQ"));
                OrderData.rtnAftQty = Convert.ToUInt16(Reply.GetValue("AQ"));
                OrderData.rtnCode = "0";
                OrderData.rtnMsg = "";
            }
            else
            {
                // Every local failure maps to -9999 with a fixed message. Only host answers keep
                // the host's own code.
                switch (iRet)
                {
                    case SendResultEnum.srArgeuError:
                        OrderData.rtnCode = "-9999";
                        OrderData.rtnMsg = "參數錯誤";
                        break;
                    case SendResultEnum.srUnknowError:
                        OrderData.rtnCode = "-9999";
                        OrderData.rtnMsg = "Connection 物件尚未初使化";
                        break;
                    case SendResultEnum.srUnAuthorized:
                        OrderData.rtnCode = "-9999";
                        OrderData.rtnMsg = "此投資人帳號無權限下單";
                        break;
                    case SendResultEnum.srServerError:
                        OrderData.rtnCode = "-9999";
                        OrderData.rtnMsg = "伺服器回應錯誤";
                        break;
                    case SendResultEnum.srServerTimeout:
                        sProcessTime = "99999999";
                        OrderData.rtnCode = "-9999";
                        OrderData.rtnMsg = "伺服器無回應 或 斷線";
                        break;
                    case SendResultEnum.srSocketError:
                        OrderData.rtnCode = "-9999";
                        OrderData.rtnMsg = "網路錯誤";
                        break;
                    case SendResultEnum.srConnectionError:
                        OrderData.rtnCode = "-9999";
                        OrderData.rtnMsg = "無法連線\"國內\"下單主機";
                        break;
                    // This case covers a synchronous reply that arrived with a CODE other than
                    // "000". The host's code and message are passed on as they came.
                    case SendResultEnum.srSuccess:
                        OrderData.rtnCode = Reply.GetValue("CODE");
                        OrderData.rtnMsg = Reply.GetValue("MSG") == null ? Reply.GetValue("CODE") : Reply.GetValue("MSG").Trim();
                        break;
                    // This case and srServerTimeout reset sProcessTime to the placeholder, so the
                    // log and the signature check show that no NID was received.
                    case (SendResultEnum.srConfirmTimeout):
                        sProcessTime = "99999999";
                        OrderData.rtnCode = "-9999";
                        OrderData.rtnMsg = "srConfirmTimeout 委託逾時，請洽營業員確認委託單狀態";
                        break;
                    // Any other result reads Reply's CODE and ErrMsg. In asynchronous mode Reply
                    // holds whatever the last synchronous send left, or nothing.
                    default:
                        OrderData.rtnCode = Reply.GetValue("CODE");
                        OrderData.rtnMsg = Reply.GetValue("ErrMsg") == null ? Reply.GetValue("CODE") : Reply.GetValue("ErrMsg").Trim();
                        break;
                }
            }
        // The connection-failure path jumps here with rtnCode already set and without touching
        // Reply.
        FINAL:
            if (BRIVATIX.Global.使用元大同步下單)
            {
                // Only new and cancel requests set rtnUpdtFlag. Other types keep the flag the form
                // gave.
                if (SendData.GetType().Name == "NewOrderClass")
                {
                    OrderData.rtnUpdtFlag = YOrder.UpdtFlagEnum.新增;
                }
                else if (SendData.GetType().Name == "CancelOrderClass")
                {
                    OrderData.rtnUpdtFlag = YOrder.UpdtFlagEnum.刪單;
                }
                // Change-price results are delivered with Invoke, which waits until the form has
                // handled them. All others use BeginInvoke and do not wait.
                if (OrderData.UpdtFlag != YOrder.UpdtFlagEnum.改價)
                {
                    thisFormInvoke.BeginInvoke(thisCallBackMethod, OrderData);
                }
                else
                {
                    //保留Invoke行為
                    thisFormInvoke.Invoke(thisCallBackMethod, OrderData);
                }
                //同步下單也寫Log
                try
                {

                    // Log format: seconds, start time, order string, then "(" and the NID. Then
                    // comes "-OID" on acceptance or ":code-msg" otherwise, then ")". For example,
                    // 1234 ms with NID 77 and OID "X1" gives "1.234 10:15:02 <order> (77-X1)".
                    if (thisswLog != null)
                    {
                        StringBuilder sb = new StringBuilder("", 256);
                        // Milliseconds are divided by 1000 and shown with three decimals, so 850
                        // ms becomes "0.850".
                        sb.Append((StopWatchCOM.ElapsedMilliseconds/1000d).ToString("#0.000"));
                        sb.Append(" ");
                        sb.Append(StartTime.ToString("HH:mm:ss"));
                        sb.Append(" ");
                        sb.Append(SendData.getOrderString());
                        sb.Append(" (");
                        sb.Append(sProcessTime);
                        // Acceptance is tested on rtnCode "0", which is set only by the "000"
                        // branch above.
                        if (OrderData.rtnCode == "0")
                        {
                            sb.Append("-" + Reply.GetValue("OID"));
                        }
                        else
                        {
                            sb.Append(":" + OrderData.rtnCode + "-" + OrderData.rtnMsg);
                        }
                        sb.Append(")");
                        // Margin figures are appended only when canUseMargin is non-zero.
                        if (OrderData.canUseMargin != 0)
                        {
                            sb.Append("  takeM:");
                            // The "#,###" format groups thousands, so 1500000 prints as
                            // "1,500,000". A takeMargin of 0 prints as an empty string.
                            sb.Append(OrderData.takeMargin.ToString("#,###"));
                            sb.Append(" canUseM:");
                            sb.Append(OrderData.canUseMargin.ToString("#,###"));
                        }
                        lock (thisswLog)
                        {
                            thisswLog.WriteLine(sb);
                        }
                    }
                }
                catch (Exception ex)
                {
                    BRIVATIX.Global.swLog.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + ex.ToString());
                }
                // The reset happens only in synchronous mode, so the next Send starts its timing
                // from zero.
                StopWatchCOM.Reset();

                // This runs whenever sProcessTime is not null. That covers the placeholder value
                // on failures, not only real NIDs.
                if (sProcessTime != null)
                {
                    //將同步下單的response寫入週期TimeStamp驗證

                    if (BRIVATIX.Global.clsOrderSignVerify != null)
                    {
                        // Finds the account row by its two key values, Account and SalesID, so the
                        // table's primary key must be those two columns in that order.
                        DataRow dr = BRIVATIX.Global.DsAccount.Tables[0].Rows.Find(new object[] { OrderData.Account, OrderData.SalesID });
                        // Queues a check only for accounts that have a certificate serial and
                        // whose current internet IP is not in the row's DMAIp list. An empty DMAIp
                        // always qualifies.
                        if (dr != null && dr["CertSN"] != DBNull.Value && (dr["DMAIp"] == DBNull.Value || !BRIVATIX.Initial.clsInitial.IsListedIp(dr["DMAIp"].ToString(), BRIVATIX.Global.InternetIp)))
                        {
                            try
                            {
                                VerifyDataFormat VerifyDataFormatData = new VerifyDataFormat();
                                VerifyDataFormatData.SendDataGetTypeName = SendData.GetType().Name;
                                VerifyDataFormatData.strIdNo = dr["CertID"].ToString();
                                VerifyDataFormatData.strCertSN = dr["CertSN"].ToString();//送給下單主機的本機憑證序號
                                VerifyDataFormatData.SendDatagetOrderString = SendData.getOrderString();//送給下單主機的訊息
                                VerifyDataFormatData.Broker = OrderData.Broker;
                                VerifyDataFormatData.Branch = OrderData.IBCode;
                                VerifyDataFormatData.OrderDataAccount = OrderData.Account;
                                VerifyDataFormatData.OrderDataOrderNo = OrderData.OrderNo;
                                VerifyDataFormatData.strReplyNID = sProcessTime;//下單主機回復的訊息NID欄位
                                VerifyDataFormatData.OrderDatartnCode = OrderData.rtnCode;
                                VerifyDataFormatData.OrderDatartnOrderNo = OrderData.rtnOrderNo;
                                VerifyDataFormatData.CP = OrderData.CP;
                                VerifyDataFormatData.IsForeign = OrderData.IsForeign;
                                // Other workers share this queue, so it is filled under its own
                                // lock. Then the verifier's event is set to wake it.
                                lock (BRIVATIX.Global.clsOrderSignVerify.QueueOrderSignVerify)
                                {
                                    BRIVATIX.Global.clsOrderSignVerify.QueueOrderSignVerify.Enqueue(VerifyDataFormatData);
                                }
                                // The verifier is woken once for each queued entry.
                                BRIVATIX.Global.clsOrderSignVerify.arEvent.Set();
                            }
                            catch (Exception e)
                            {
                                thisswLog.WriteLine(e.Message);
                                thisswLog.WriteLine(e.StackTrace);
                                thisswLog.Flush();
                            }
                        }
                    }
                }
            }
            else
            {
                // Async replies are reported here only on failure; a success, or a null code,
                // waits for the async reply instead.
                // A sent request is answered by ASyncConn_OnOrderAck, which may already have set rtnCode.
                if (iRet != SendResultEnum.srSuccess && OrderData.rtnCode != null && OrderData.rtnCode != "0")
                {
                    //期貨不執行回報Process，改成下單時功能結束
                    thisFormInvoke.Invoke(thisCallBackMethod, OrderData);
                }
            }
            // In asynchronous mode srSuccess means only that the request was handed over. The real
            // answer comes later through the ack handler.
            return iRet;
        }
        
        private void OrderConn_OnDisconnect(OdrConnection Connection)
        {
            //由回報端判斷是否斷線重連, 下單端不處理.
            //保留此處,做辨認用
            if (thisCallBackMethod != null && thisThreadID == "0")
            {
                YOrder ReplyOrder = new YOrder();
                ReplyOrder.rtnCode = "-9999";
                ReplyOrder.rtnMsg = "斷線";
            }
        }
        
        private void OrderConn_OnSocketError(OdrConnection Connection, int ErrCode)
        {
            //保留此處,做辨認用
            YOrder ReplyOrder = new YOrder();
            ReplyOrder.rtnCode = "-9999";
            ReplyOrder.rtnMsg = "SocketError : " + ErrCode.ToString();
        }

        /// <summary>
        /// Fills a new-order request from the screen order. SendData must already be a
        /// NewOrderClass, or the casts throw InvalidCastException. Process always pairs them
        /// correctly. SideTrans and TradeKindTrans throw FormatException for unmapped values.
        /// </summary>
        private void NewOrderTrans(ref YOrder OrderData, ref IOrder SendData)
        {
            ((NewOrderClass)SendData).ChannelCode = OrderData.ChanncelType;
            ((NewOrderClass)SendData).Account = OrderData.Account;
            // "2", "8" and "H" are chosen for the listed accounts. Every other account gets a
            // single space.
            switch (OrderData.Account)
            {
                case "0000000":
                    ((NewOrderClass)SendData).AccountFlag = "2";
                    break;
                case "8888882":
                case "8888811":
                case "8888812":
                case "8888825":
                case "8888838":
                    ((NewOrderClass)SendData).AccountFlag = "8";
                    break;
                case "8000013":
                case "9190919":
                    ((NewOrderClass)SendData).AccountFlag = "H";
                    break;
                default:
                    ((NewOrderClass)SendData).AccountFlag = " ";
                    break;
            }
            ((NewOrderClass)SendData).Market = TradeKindTrans(OrderData.TradeKind);
            ((NewOrderClass)SendData).OrderType = LimitTrans(OrderData.Limit);
            ((NewOrderClass)SendData).PositionEffect = OrderKindTrans(OrderData.OrderKind, OrderData.TradeKind); ;
            // An empty price is sent as "0", so a market order may leave Price blank. A null price
            // is passed through unchanged.
            if (OrderData.Price != "")
            {
                ((NewOrderClass)SendData).Price = OrderData.Price;
            }
            else
            {
                ((NewOrderClass)SendData).Price = "0";
            }
            ((NewOrderClass)SendData).Side = SideTrans(OrderData.Side);
            ((NewOrderClass)SendData).Symbol = OrderData.Symbol;
            ((NewOrderClass)SendData).TimeInForce = TimeInForceTrans(OrderData.TmInForce);
            ((NewOrderClass)SendData).Quantity = (int)OrderData.OrdQty;
            // A missing sales id is sent as "0000" rather than left empty.
            if (OrderData.SalesID != null && OrderData.SalesID != "")
            {
                ((NewOrderClass)SendData).AE = OrderData.SalesID;
            }
            else
            {
                ((NewOrderClass)SendData).AE = "0000";
            }
            ((NewOrderClass)SendData).IB = OrderData.Broker;

        }

        /// <summary>
        /// Fills a cancel request. The target order is named by OrderNo. All other order fields are
        /// copied as for a new order, but no quantity is set.
        /// </summary>
        private void CancelOrderTrans(ref YOrder OrderData, ref IOrder SendData)
        {
            ((CancelOrderClass)SendData).ChannelCode = OrderData.ChanncelType;
            ((CancelOrderClass)SendData).Account = OrderData.Account;
            switch (OrderData.Account)
            {
                case "0000000":
                    ((CancelOrderClass)SendData).AccountFlag = "2";
                    break;
                case "8888882":
                case "8888811":
                case "8888812":
                case "8888825":
                case "8888838":
                    ((CancelOrderClass)SendData).AccountFlag = "8";
                    break;
                case "8000013":
                case "9190919":
                    ((CancelOrderClass)SendData).AccountFlag = "H";
                    break;
                default:
                    ((CancelOrderClass)SendData).AccountFlag = " ";
                    break;
            }
            ((CancelOrderClass)SendData).Market = TradeKindTrans(OrderData.TradeKind);
            ((CancelOrderClass)SendData).OrderType = LimitTrans(OrderData.Limit);
            ((CancelOrderClass)SendData).PositionEffect = OrderKindTrans(OrderData.OrderKind,OrderData.TradeKind);
            // As with new orders, an empty price is replaced by "0".
            if (OrderData.Price != "")
            {
                ((CancelOrderClass)SendData).Price = OrderData.Price;
            }
            else
            {
                ((CancelOrderClass)SendData).Price = "0";
            }
            ((CancelOrderClass)SendData).Side = SideTrans(OrderData.Side);
            ((CancelOrderClass)SendData).Symbol = OrderData.Symbol;
            ((CancelOrderClass)SendData).TimeInForce = TimeInForceTrans(OrderData.TmInForce);
            ((CancelOrderClass)SendData).OrderNo = OrderData.OrderNo;
            if (OrderData.SalesID != null && OrderData.SalesID != "")
            {
                ((CancelOrderClass)SendData).AE = OrderData.SalesID;
            }
            else
            {
                ((CancelOrderClass)SendData).AE = "0000";
            }
            ((CancelOrderClass)SendData).IB = OrderData.Broker;
        }

        /// <summary>
        /// Fills a new two-sided quote. It sets no order type or position effect. Its account table
        /// has no "H" entry, so 8000013 and 9190919 get a blank flag here.
        /// </summary>
        private void NewQuoteTrans(ref YOrder OrderData, ref IOrder SendData)
        {
            ((NewQuoteClass)SendData).ChannelCode = OrderData.ChanncelType;
            ((NewQuoteClass)SendData).Account = OrderData.Account;
            // The same table as the order translators, minus the "H" accounts.
            switch (OrderData.Account)
            {
                case "0000000":
                    ((NewQuoteClass)SendData).AccountFlag = "2";
                    break;
                case "8888882":
                case "8888811":
                case "8888812":
                case "8888825":
                case "8888838":
                    ((NewQuoteClass)SendData).AccountFlag = "8";
                    break;
                // Every account not listed, including the two that get "H" for orders, is sent
                // with a space.
                default:
                    ((NewQuoteClass)SendData).AccountFlag = " ";
                    break;
            }
            ((NewQuoteClass)SendData).Market = TradeKindTrans(OrderData.TradeKind);
            // A quote carries both sides. Price and OrdQty belong to the side given by Side, and
            // Price2 and OrdQty2 to the other side.
            if (OrderData.Side == YOrder.SideEnum.買)
            {
                ((NewQuoteClass)SendData).BidPrice = OrderData.Price;
                ((NewQuoteClass)SendData).AskPrice = OrderData.Price2;
                ((NewQuoteClass)SendData).BidQuantity = (int)OrderData.OrdQty;
                ((NewQuoteClass)SendData).AskQuantity = (int)OrderData.OrdQty2;
            }
            else
            {
                ((NewQuoteClass)SendData).BidPrice = OrderData.Price2;
                ((NewQuoteClass)SendData).AskPrice = OrderData.Price;
                ((NewQuoteClass)SendData).BidQuantity = (int)OrderData.OrdQty2;
                ((NewQuoteClass)SendData).AskQuantity = (int)OrderData.OrdQty;
            }
            ((NewQuoteClass)SendData).Symbol = OrderData.Symbol;
            ((NewQuoteClass)SendData).TimeInForce = TimeInForceTrans(OrderData.TmInForce);
            if (OrderData.SalesID != null && OrderData.SalesID != "")
            {
                ((NewQuoteClass)SendData).AE = OrderData.SalesID;
            }
            else
            {
                ((NewQuoteClass)SendData).AE = "0000";
            }
            ((NewQuoteClass)SendData).IB = OrderData.Broker;
        }

        /// <summary>
        /// Fills a quote cancel. Unlike NewQuoteTrans, Price always goes to BidPrice and Price2 to
        /// AskPrice, whatever the Side. The quote is named by OrderNo, copied to QuoteNo.
        /// </summary>
        private void CancelQuoteTrans(ref YOrder OrderData, ref IOrder SendData)
        {
            ((CancelQuoteClass)SendData).ChannelCode = OrderData.ChanncelType;
            ((CancelQuoteClass)SendData).Account = OrderData.Account;
            // The same two-flag table as NewQuoteTrans.
            switch (OrderData.Account)
            {
                case "0000000":
                    ((CancelQuoteClass)SendData).AccountFlag = "2";
                    break;
                case "8888882":
                case "8888811":
                case "8888812":
                case "8888825":
                case "8888838":
                    ((CancelQuoteClass)SendData).AccountFlag = "8";
                    break;
                default:
                    ((CancelQuoteClass)SendData).AccountFlag = " ";
                    break;
            }
            ((CancelQuoteClass)SendData).Market = TradeKindTrans(OrderData.TradeKind);
            ((CancelQuoteClass)SendData).BidPrice = OrderData.Price;
            ((CancelQuoteClass)SendData).AskPrice = OrderData.Price2;
            ((CancelQuoteClass)SendData).Symbol = OrderData.Symbol;
            ((CancelQuoteClass)SendData).QuoteNo = OrderData.OrderNo;
            ((CancelQuoteClass)SendData).IB = OrderData.Broker;
            // The same "0000" fallback for a missing sales id.
            if (OrderData.SalesID != null && OrderData.SalesID != "")
            {
                ((CancelQuoteClass)SendData).AE = OrderData.SalesID;
            }
            else
            {
                ((CancelQuoteClass)SendData).AE = "0000";
            }
        }

        /// <summary>
        /// Buy and sell map directly. Any other side throws FormatException, which Process reports
        /// with this message.
        /// </summary>
        private SideEnum SideTrans(YOrder.SideEnum iptSide)
        {
            switch (iptSide)
            {
                case YOrder.SideEnum.買:
                    return SideEnum.BUY;
                case YOrder.SideEnum.賣:
                    return SideEnum.SELL;
                default:
                    // The message text becomes the order's rtnMsg through the FormatException
                    // handler in Process.
                    throw new FormatException("買賣別錯誤!!");
            }
        }

        /// <summary>
        /// Plain futures and futures quotes share one market value. Single and combined options and
        /// option quotes share the other.
        /// </summary>
        private MarketEnum TradeKindTrans(YOrder.TradeKindEnum iptTradeKind)
        {
            switch (iptTradeKind)
            {
                case YOrder.TradeKindEnum.期貨:
                case YOrder.TradeKindEnum.期貨報價:
                    return MarketEnum.FUTURE;
                case YOrder.TradeKindEnum.單式選擇權:
                case YOrder.TradeKindEnum.複式選擇權:
                case YOrder.TradeKindEnum.選擇權報價:
                    return MarketEnum.OPTION; 
                default:
                    // An unmapped trade kind rejects the order with FormatException rather than
                    // sending it to a wrong market.
                    throw new FormatException("期貨|選擇權 錯誤!!");
            }
        }

        /// <summary>
        /// Maps the screen's open or close choice. Unknown values fall back to AUTO instead of
        /// failing.
        /// </summary>
        private PositionEffectEnum OrderKindTrans(YOrder.OrderKindEnum iptOrderKind, YOrder.TradeKindEnum iptTradeKind)
        {
            switch (iptOrderKind)
            {
                case YOrder.OrderKindEnum.自動新平倉:
                    return PositionEffectEnum.AUTO;
                case YOrder.OrderKindEnum.新倉:
                    return PositionEffectEnum.OPEN;
                case YOrder.OrderKindEnum.平倉:
                    return PositionEffectEnum.CLOSE;
                case YOrder.OrderKindEnum.當沖:
                    return PositionEffectEnum.DAY_TRADE;
                default:
                    // Same result as 自動新平倉, so an unset or unknown kind lets the host decide.
                    return PositionEffectEnum.AUTO;
            }
        }

        /// <summary>
        /// An unknown limit type falls back to LMT and never throws.
        /// </summary>
        private DallaTor.OrderTypeEnum LimitTrans(YOrder.LimitEnum iptLimit)
        {
            switch (iptLimit)
            {
                case YOrder.LimitEnum.限價:
                    return DallaTor.OrderTypeEnum.LMT;
                case YOrder.LimitEnum.市價:
                    return DallaTor.OrderTypeEnum.MKT;
                case YOrder.LimitEnum.範圍市價:
                    return DallaTor.OrderTypeEnum.MTL;
                default:
                    // The fallback is a limit order.
                    return DallaTor.OrderTypeEnum.LMT;
            }

        }

        /// <summary>
        /// IOC and FOK are sent as their ROD_ variants, and QUO as QWR. Every other value becomes
        /// ROD.
        /// </summary>
        private DallaTor.TimeInForceEnum TimeInForceTrans(YOrder.TmInForceEnum iptTmInForce)
        {
            switch (iptTmInForce)
            {
                case YOrder.TmInForceEnum.IOC:
                    return DallaTor.TimeInForceEnum.ROD_IOC;
                case YOrder.TmInForceEnum.FOK:
                    return DallaTor.TimeInForceEnum.ROD_FOK;
                case YOrder.TmInForceEnum.QUO:
                    return DallaTor.TimeInForceEnum.QWR;
                default:
                    // The fallback also covers an unset time-in-force.
                    return DallaTor.TimeInForceEnum.ROD;

            }
        }
    }
}
