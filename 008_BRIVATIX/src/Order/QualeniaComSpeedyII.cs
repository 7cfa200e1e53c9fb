/*
 * Sends futures and options orders, cancels, replaces and quotes to a broker order gateway through
 * the AlroLio OrderConnection, and turns its execution reports back into the application's order
 * and trade callbacks. Process runs on a worker thread. It takes YOrder items from the shared
 * queue, converts them into library messages and records each pending request. New orders and
 * quotes go into NIDList under a generated NID, and cancels, replaces and quote cancels go into
 * OrderIDList under the order number. OnExecutionReport routes each report by status: a report
 * that matches a pending entry removes it, fills the rtn fields and hands it to CallBackQueue,
 * which ReportDataThread drains onto the UI thread and into signature verification. Reports with
 * no pending entry are rebuilt as YesClntOrd or YesClntTrd and pushed through ThreadCallBack,
 * while CheckTimeOut flags new orders that get no answer within 40 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using System.Net;
using BRIVATIX;
using AlroLio;

namespace BRIVATIX.Order
{
    /// <summary>
    /// 與券商伺服器(Server Socket)交易的通訊程式 - COM API Interface-II Version
    /// 主要負責：登入(Logon)、新增進貨(New)、刪除下單(Cancel)、減少下單量(Reduce)
    /// 作法：Thread-->Socket-->Server
    /// </summary>
    public class QualeniaComSpeedyII : IQualeniaCom
    {
        /// <summary>
        /// Delegate shape for ThreadCallBack.PushServerOrder. It is run through
        /// Global.frmMain.Invoke, so order reports that have no pending entry reach the UI thread
        /// synchronously.
        /// </summary>
        private delegate void CallBackOrder(YesClntOrd item);
        private CallBackOrder callBackOrder = ThreadCallBack.PushServerOrder;

        /// <summary>
        /// Same pattern for fills: callBackTrade carries each foreign fill built in
        /// OnPartiallyFilled to ThreadCallBack.PushServerTrade on the UI thread. The returned
        /// DataRow is not used here.
        /// </summary>
        private delegate DataRow CallBackTrade(YesClntTrd item);
        private CallBackTrade callBackTrade = ThreadCallBack.PushServerTrade;

        /// <summary>
        /// Set from every logon reply, successful or not, so it holds the ID reported for the
        /// latest logon attempt.
        /// </summary>
        int FConnectionID = -1;

        /// <summary>
        /// Defaults only. The constructor replaces BrokerID and ClearMemberID from the server
        /// settings, and hostIP and hostPort from the OrderHost string.
        /// </summary>
        string BrokerID = "F006999";
        string ClearMemberID = "F006";
        string hostIP = "10.220.34.219";
        int hostPort = 23456;

        /// <summary>
        /// Logon credentials, filled by the constructor either from the trader's own record (RQ
        /// logon) or from an "id,pwd" server setting (DMA logon). An empty pwd makes Connect and
        /// _OnConnected skip logon.
        /// </summary>
        string id = "";
        string pwd = "";
        string acc = "0000011";
        /// <summary>
        /// Tag sent as Msg.Data on foreign orders, quotes and quote cancels. The constructor pads
        /// it to at least 50 characters.
        /// </summary>
        string userData = "";

        /// <summary>
        /// Only FAPIStatus uses this enum. StopAPI compares it with DisConnected to decide whether
        /// to pause before destroying the connection.
        /// </summary>
        enum emAPIStatus
        {
            DisConnected = 0,
            Connected = 1,
            Logon = 2
        };

        private bool is自營子帳號 = true;

        /// <summary>
        /// Written by GetReportDateTime as the HHmm of the last report time it converted. Every
        /// call shares it, so its value only means something right after that call.
        /// </summary>
        private int hhmm;
        /// <summary>
        /// Counts reports flagged as possible duplicates. It is reset to zero on each successful
        /// logon and logged at every 50th report.
        /// </summary>
        private int FRecoverCount = 0;

        emAPIStatus FAPIStatus = emAPIStatus.DisConnected;

        /// <summary>
        /// Created in the constructor with five event handlers attached. Disconnect detaches them
        /// and destroys the object.
        /// </summary>
        AlroLio.OrderConnection FOrderConnection = null;
        /// <summary>
        /// RQ when the trader's own credentials are used, DMA when a server setting supplies them.
        /// It is passed to Logon in _OnConnected.
        /// </summary>
        AlroLio.LogonTypeEnum loginMod;

        /// <summary>
        /// Handoff between two sides. The report handlers enqueue matched SendOrdeInfo entries and
        /// set CallBackResetEvent, and ReportDataThread dequeues them on its own thread.
        /// </summary>
        private DataQueue<SendOrdeInfo> CallBackQueue = new DataQueue<SendOrdeInfo>(); // 須於委託後回補資訊

        /// <summary>
        /// 報價所需的id連線用，下報價會找此數值為key的連線
        /// </summary>
        public Dictionary<long, SendOrdeInfo> NIDList = new Dictionary<long, SendOrdeInfo>(2048);

        /// <summary>
        /// 改減刪所需的id連線用，會找此數值為key的連線
        /// </summary>
        public Dictionary<string, SendOrdeInfo> OrderIDList = new Dictionary<string, SendOrdeInfo>(2048);        //Dictionary是個以key-value模式儲存的動態陣列

        /// <summary>
        /// Add and Remove on NIDList and OrderIDList are done inside this lock, because the worker
        /// thread adds entries while report callbacks remove them.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Set true by a successful logon reply and false by a failed one or by a disconnect.
        /// Disconnect calls FOrderConnection.Disconnect only while it is true.
        /// </summary>
        private bool isConnected = false;

        private DateTime BeginTime = Convert.ToDateTime("05:00:00");
        private DateTime EndTime = Convert.ToDateTime("06:00:00");

        /// <summary>
        /// 錯誤訊息物件
        /// </summary>
        private OMSInfoMsg InfoMsg;

        /// <summary>
        /// Both threads are started at the end of the constructor and stopped together by
        /// StopASyncThread.
        /// </summary>
        Thread CheckTimeOutThread = null;           //查找是否連線逾時用
        Thread CallBackThread = null;
        /// <summary>
        /// Auto-reset, so each Set wakes ReportDataThread once. Several Sets before it waits
        /// collapse into one wake-up. That is enough, because the thread drains the whole queue
        /// before waiting again.
        /// </summary>
        AutoResetEvent CallBackResetEvent = null;   //須於委託後回補資訊

        /// <summary>
        /// Created by Process before Connect is called. _OnDisconnected posts the reconnect through
        /// it, so the connection must not be opened before it exists.
        /// </summary>
        SynchronizationContext context;


        /// <summary>
        /// Marks report recovery as complete in the global flag, then runs PushLoadComplete on the
        /// main form's UI thread through a blocking Invoke.
        /// </summary>
        private void FOrderConnection_OnRecoverFinished(int Count)
        {
            Global.isSpeedyPushLoadComplete = true;
            Logger.TraceLog("Speedy Recover " + Convert.ToSingle(Count) + " execution finished.");
            Global.frmMain.Invoke(new MethodInvoker(() => { Global.frmMain.PushLoadComplete(); }));
        }

        /// <summary>
        /// Entry point for every execution report. It logs the raw fields, counts possible
        /// duplicates, then routes the report by ExecType and OrderStatus to one handler. Any
        /// exception from a handler is logged here and not passed back to the library.
        /// </summary>
        private void FOrderConnection_OnExecutionReport(AlroLio.ExecutionReportMessage Msg, AlroLio.ExecDupEnum PossDup)
        {
            try
            {
                Logger.TraceLog(Msg.TransactTime, Msg.ExecType, Msg.OrderStatus, Msg.Account,
                    Msg.Side, Msg.PositionEffect, Msg.Symbol, Msg.OrderID, Msg.Price, Msg.OrderQty);

                // Possible-duplicate reports are only counted; they still go through the normal
                // routing below. A repeated acknowledgement whose pending entry was already
                // removed therefore takes the handler's unmatched path.
                if (PossDup == AlroLio.ExecDupEnum.PossDupBegin || PossDup == AlroLio.ExecDupEnum.PossDupEnd)
                {
                    //沒有處理重複資料，但是應該要顯示出來
                    FRecoverCount++;
                    // The counter starts at 0 after logon, so the 50th, 100th, 150th and later
                    // flagged reports each produce a log line.
                    if ((FRecoverCount % 50) == 0)
                    {
                        Logger.TraceLog("接收可能重複執行情況的報告 Recover " + Convert.ToString(FRecoverCount) + " Executions");
                    }
                }

                // Trade-type reports go to OnOrderStatus, which does nothing. Fills are acted on
                // only when they arrive with a PartiallyFilled or Filled status and a non-Trade
                // ExecType.
                if (Msg.ExecType == AlroLio.ExecTypeEnum.Trade)
                {
                    //成交 like 0-ExecType.Trade S-ExecutionReport O-Traded(7)
                    OnOrderStatus(Msg);
                    //後續 Status 會再顯示 S-ExecutionReport O-PartiallyFilled(8)
                }
                else
                {
                    // Each listed status has its own handler. Statuses not listed, and the three
                    // pending statuses whose handlers are empty, produce no callback.
                    switch (Msg.OrderStatus)
                    {
                        case AlroLio.OrderStatusEnum.New:
                            OnNewOrder(Msg);
                            break;
                        case AlroLio.OrderStatusEnum.Canceled: //刪單完成
                            OnCanceled(Msg);
                            break;
                        // Partial and full fills build the same trade record from LastQty and
                        // LastPx, so a full fill is handled as the last partial fill.
                        case AlroLio.OrderStatusEnum.PartiallyFilled:   //部份成交
                        case AlroLio.OrderStatusEnum.Filled:            //完全成交
                            OnPartiallyFilled(Msg);
                            break;
                        case AlroLio.OrderStatusEnum.Rejected:  //退單
                            OnRejected(Msg);
                            break;
                        case AlroLio.OrderStatusEnum.PendingNew:
                            OnPendingNew(Msg);
                            break;
                        case AlroLio.OrderStatusEnum.PendingCancel:
                            OnPendingCancel(Msg);
                            break;
                        case AlroLio.OrderStatusEnum.PendingReplace:
                            OnPendingReplace(Msg);
                            break;
                        case AlroLio.OrderStatusEnum.QuoteAccepted:
                            OnQuoteAccepted(Msg);
                            break;
                        case AlroLio.OrderStatusEnum.Replaced:
                            OnReplaced(Msg);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.TraceLog(e.ToString());
            }
        }

        /// <summary>
        /// Handles a new-order acknowledgement. If the NID matches a pending new order, the entry
        /// is completed and queued for ReportDataThread. Otherwise a full YesClntOrd is rebuilt
        /// from the report fields alone and pushed to the UI thread.
        /// </summary>
        private void OnNewOrder(ExecutionReportMessage Msg)
        {
            try
            {
                SendOrdeInfo SoInfo = null;
                //若此下單記錄是在加掛IP後下的，SoInfo會存有下單源的連線資訊..叫回補時，委託回報直接回應到該連線
                if (NIDList.TryGetValue(Msg.NID, out SoInfo))
                {
                    //原有收到下單回報的資料  //委託成功
                    SoInfo.StopWatchCOM.Stop();
                    // Latency is the stopwatch time in seconds with three decimals, e.g. 1234 ms
                    // gives "1.234". BeginTime is the HH:mm:ss text stored when the order was
                    // sent.
                    WriteOrderLog(Msg, SoInfo.BeginTime, (SoInfo.StopWatchCOM.ElapsedMilliseconds / 1000.0).ToString("#0.000"));
                    // The entry is removed once acknowledged. CheckTimeOut then stops watching it,
                    // and a repeated acknowledgement falls to the rebuild branch below.
                    lock (_lock)
                    {
                        this.NIDList.Remove(Msg.NID);    //NID跟商品編號搭配使用, 新增才需收到主機回應, 之後使用商品編號就好
                    }

                    SoInfo.OrderData.rtnOrderNo = Msg.OrderID;

                    // Matched new orders map Buy, Sell and DayTrade directly, and anything else,
                    // including the Auto variants, to 自動新平倉. The rebuild branch below uses a
                    // different table.
                    switch (Msg.PositionEffect)
                    {
                        case AlroLio.PositionEffectEnum.Buy:
                            SoInfo.OrderData.rtnOrderKind = YOrder.OrderKindEnum.新倉;
                            break;
                        case AlroLio.PositionEffectEnum.Sell:
                            SoInfo.OrderData.rtnOrderKind = YOrder.OrderKindEnum.平倉;
                            break;
                        case AlroLio.PositionEffectEnum.DayTrade:
                            SoInfo.OrderData.rtnOrderKind = YOrder.OrderKindEnum.當沖;
                            break;
                        default:
                            SoInfo.OrderData.rtnOrderKind = YOrder.OrderKindEnum.自動新平倉;
                            break;
                    }

                    SoInfo.OrderData.rtnBefQty = 0;
                    // Convert.ToUInt16 throws OverflowException for quantities above 65535 or
                    // below zero. That lands in the catch below, with the entry already removed
                    // from NIDList but not queued.
                    SoInfo.OrderData.rtnAftQty = System.Convert.ToUInt16(Msg.OrderQty);
                    SoInfo.OrderData.rtnCode = "0";
                    SoInfo.OrderData.rtnMsg = "";
                    // The item is queued before the event is set, so ReportDataThread finds it
                    // when it wakes.
                    CallBackQueue.Enqueue(SoInfo);      //須於委託後回補資訊
                    CallBackResetEvent.Set();
                }
                else
                {
                    //原無下單資料 //回補資料 來自其他台或是昨日執行委託
                    BRIVATIX.YesClntOrd OrdCB = new YesClntOrd();                        //Bean,for背景資料準備
                    //計算商品名稱
                    if (Msg.ExchangeCode == "TAIFEX")
                    {
                        OrdCB.IsForeign = false;
                        OrdCB.Sym = Msg.Symbol;
                        double DueYear = 0;
                        char CP = ' ';
                        // MonthDecode fills Commodity and the maturity fields from the domestic
                        // symbol. Only the call/put character is used here to choose the trade
                        // kind; any value other than 'C' or 'P' means futures.
                        lib.MonthDecode(Msg.Symbol, ref OrdCB.Commodity, ref OrdCB.CommodityMaturityMonthYear, ref DueYear, ref CP);
                        if (CP == 'C' || CP == 'P')
                        {
                            OrdCB.TrdKind = (int)YOrder.TradeKindEnum.單式選擇權;
                        }
                        else
                        {
                            OrdCB.TrdKind = (int)YOrder.TradeKindEnum.期貨;
                        }
                        //有的回來4碼 有的回來6碼
                        OrdCB.Time = Msg.TransactTime.PadRight(6, '0').Substring(0, 6);
                    }
                    else
                    {
                        OrdCB.IsForeign = true;
                        // Foreign symbols are split into commodity and local symbol. The time
                        // takes the first six characters of TransactTime as hh, mm and ss, and
                        // GetReportDateTime adds a trading date.
                        lib.ConvertSym_SP2YU(Msg.Symbol, out OrdCB.Commodity, out OrdCB.Sym);
                        OrdCB.TrdKind = (int)YOrder.TradeKindEnum.期貨;
                        OrdCB.Time = GetReportDateTime(Msg.TransactTime.Substring(0, 2), Msg.TransactTime.Substring(2, 2), Msg.TransactTime.Substring(4, 2));
                    }

                    //原有的量化 DMA分開壓
                    OrdCB.IsSpeedy = true;
                    //原有的brn_acct Msg.Account可能是8碼分公司碼7碼帳號+業務員碼3碼，也可能是7碼帳號
                    //原有的Msg.Account不是8碼但Msg.GatewayData是GatewayData.Length>=17
                    if (Msg.Account.Length == 10)
                    {
                        // A 10-character account holds 7 characters of account followed by a
                        // 3-character sales ID, e.g. "ABCDEFG123" gives account "ABCDEFG" and
                        // sales ID "123".
                        OrdCB.BrnAcct.Acct = Msg.Account.Substring(0, 7);
                        OrdCB.SalesId = Msg.Account.Substring(7, 3);
                    }
                    else if (!OrdCB.IsForeign && Msg.GatewayData.Length > 16)
                    {
                        OrdCB.BrnAcct.Acct = Msg.Account;
                        // Positions 13 to 16 of GatewayData are where SetGDD writes the sales ID,
                        // after its 2-, 1- and 10-character fields. The length check above
                        // guarantees those four characters exist.
                        OrdCB.SalesId = Msg.GatewayData.Substring(13, 4);
                    }
                    else
                    {
                        OrdCB.BrnAcct.Acct = Msg.Account;
                        // With no sales ID in the account or gateway data, the placeholder "0000"
                        // is used.
                        OrdCB.SalesId = "0000";
                    }

                    OrdCB.OrdId = Msg.OrderID;
                    OrdCB.Mask = 3619835;
                    OrdCB.BefQty = 0;
                    // AftQty and OrdQty both come from OrderQty and BefQty is zero, the shape of a
                    // freshly accepted order.
                    OrdCB.AftQty = lib.ConvertSafe<int>(Msg.OrderQty);

                    // Unmatched reports use this table. Buy is not listed and falls to 非軋平倉,
                    // unlike the matched branch above where Buy gives 新倉.
                    switch (Msg.PositionEffect)
                    {
                        case AlroLio.PositionEffectEnum.Sell:
                            OrdCB.OrdKind = (int)YOrder.OrderKindEnum.平倉;
                            break;
                        case AlroLio.PositionEffectEnum.DayTrade:
                            OrdCB.OrdKind = (int)YOrder.OrderKindEnum.當沖;
                            break;
                        case AlroLio.PositionEffectEnum.Auto:
                        case AlroLio.PositionEffectEnum.AutoBuy:
                        case AlroLio.PositionEffectEnum.AutoSell:
                            OrdCB.OrdKind = (int)YOrder.OrderKindEnum.自動新平倉;
                            break;
                        default:
                            OrdCB.OrdKind = (int)YOrder.OrderKindEnum.非軋平倉;
                            break;
                    }

                    switch (Msg.TimeInForce)
                    {
                        case AlroLio.TimeInForceEnum.FOK:
                            OrdCB.TmInForce = (int)YOrder.TmInForceEnum.FOK;
                            break;
                        case AlroLio.TimeInForceEnum.IOC:
                            OrdCB.TmInForce = (int)YOrder.TmInForceEnum.IOC;
                            break;
                        case AlroLio.TimeInForceEnum.Quote:
                            // The quote time-in-force is stored as the character code of '9'
                            // rather than through a TmInForceEnum member.
                            OrdCB.TmInForce = (byte)'9';
                            break;
                        default:
                            OrdCB.TmInForce = (int)YOrder.TmInForceEnum.ROD;
                            break;
                    }

                    OrdCB.OrdQty = lib.ConvertSafe<int>(Msg.OrderQty);

                    // Order types other than Limit, Stop and StopLimit, including MarketOnCall,
                    // fall to 市價.
                    switch (Msg.OrderType)
                    {
                        case AlroLio.OrderTypeEnum.Limit:
                            OrdCB.OrdType = (int)YOrder.LimitEnum.限價;
                            break;
                        case AlroLio.OrderTypeEnum.Stop:
                            OrdCB.OrdType = (int)YOrder.LimitEnum.停損價;
                            break;
                        case AlroLio.OrderTypeEnum.StopLimit:
                            OrdCB.OrdType = (int)YOrder.LimitEnum.停損限價;
                            break;
                        default:
                            OrdCB.OrdType = (int)YOrder.LimitEnum.市價;
                            break;
                    }

                    int Integer = 0;
                    int Denominator = 0;
                    double lb_NewProce = Msg.Price;
                    double StopPx = Msg.StopPx;
                    // Foreign prices arrive in the gateway's scale and are mapped back with
                    // PriceMapS2Y before being split into integer and unit. The stored price is
                    // therefore in the application's scale.
                    if (OrdCB.IsForeign)
                    {
                        //需要 轉換外期債券價格
                        lb_NewProce = PriceMapS2Y(OrdCB.Commodity, lb_NewProce);
                        StopPx = PriceMapS2Y(OrdCB.Commodity, StopPx);
                    }

                    // Each case below multiplies by 10 raised to Denominator and records the
                    // matching unit, turning the price into an integer count of that unit. For
                    // example, Denominator 2 turns 123.45 into Prc 12345 with POINT_2. Any other
                    // Denominator keeps the price as a whole number with POINT.
                    lib.GetNumberNM(lb_NewProce, ref Integer, ref Denominator);
                    switch (Denominator)
                    {
                        case 1:    // 0.1
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 10);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_1;
                            break;
                        case 2:    // 0.01
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 100);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_2;
                            break;
                        case 3:    // 0.001
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 1000);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_3;
                            break;
                        case 4:    // 0.0001
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 10000);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_4;
                            break;
                        case 5:    // 0.00001
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 100000);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_5;
                            break;
                        case 6:    // 0.000001
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 1000000);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_6;
                            break;
                        case 7:    // 0.0000001
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 10000000);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_7;
                            break;
                        case 8:    // 0.00000001
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 100000000);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_8;
                            break;
                        default:
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT;
                            break;
                    }

                    // The stop price is kept as a decimal, without the unit scaling applied to
                    // Prc.
                    OrdCB.StopPx = lib.ConvertSafe<decimal>(StopPx);

                    OrdCB.SeqNo = 0;

                    if (Msg.Side == AlroLio.SideEnum.Buy)
                        OrdCB.Side = (int)YOrder.SideEnum.買;
                    else
                        OrdCB.Side = (int)YOrder.SideEnum.賣;

                    // Checked last, so a symbol with '/' after its first character overrides the
                    // futures or option trade kind chosen above.
                    if (Msg.Symbol.IndexOf('/') > 0)  //原有的台指Symbol有/把單子歸到報價(頂下排單子號碼相同)
                        OrdCB.TrdKind = (int)YOrder.TradeKindEnum.期貨報價;

                    // Invoke blocks this callback thread until the UI thread has run
                    // PushServerOrder with the rebuilt record.
                    Global.frmMain.Invoke(callBackOrder, OrdCB);
                }
            }
            catch (Exception e)
            {
                // The catch logs the report's identifiers, then every non-zero pending NID with
                // its position, to show what the report failed to match.
                Logger.TraceLog("2 非同步找不到原委託" + "UDD:" + Msg.Data + "NID:" + Msg.NID + "OID:" + Msg.OrderID, e);
                var aa = new long[this.NIDList.Keys.Count];
                this.NIDList.Keys.CopyTo(aa, 0);
                for (int i = 0; i < aa.Length; i++)
                {
                    if (aa[i] != 0)
                        Logger.TraceLog(i + " " + aa[i].ToString());
                }
            }
        }

        /// <summary>
        /// Mirrors OnNewOrder for cancel confirmations. It matches on order number in OrderIDList,
        /// where CancelOrder, ReplaceOrder and QuoteCancelOrder keep their pending requests.
        /// </summary>
        private void OnCanceled(ExecutionReportMessage Msg)
        {
            try
            {
                //取主機回應
                SendOrdeInfo SoInfo = null;
                if (OrderIDList.TryGetValue(Msg.OrderID, out SoInfo))
                {
                    //原有收到下單回報的資料  //委託成功
                    SoInfo.StopWatchCOM.Stop();
                    WriteOrderLog(Msg, SoInfo.BeginTime, (SoInfo.StopWatchCOM.ElapsedMilliseconds / 1000.0).ToString("#0.000"));
                    lock (_lock)
                    {
                        this.OrderIDList.Remove(Msg.OrderID);
                    }
                    SoInfo.OrderData.rtnOrderNo = Msg.OrderID;

                    switch (Msg.PositionEffect)
                    {
                        case AlroLio.PositionEffectEnum.Buy:
                            SoInfo.OrderData.rtnOrderKind = YOrder.OrderKindEnum.新倉;
                            break;
                        case AlroLio.PositionEffectEnum.Sell:
                            SoInfo.OrderData.rtnOrderKind = YOrder.OrderKindEnum.平倉;
                            break;
                        case AlroLio.PositionEffectEnum.DayTrade:
                            SoInfo.OrderData.rtnOrderKind = YOrder.OrderKindEnum.當沖;
                            break;
                        default:
                            SoInfo.OrderData.rtnOrderKind = YOrder.OrderKindEnum.自動新平倉;
                            break;
                    }

                    // A completed cancel reports the pending order's quantity as before and zero
                    // as after, e.g. a 3-lot order gives 3 and 0.
                    SoInfo.OrderData.rtnBefQty = System.Convert.ToUInt16(SoInfo.OrderData.OrdQty);
                    SoInfo.OrderData.rtnAftQty = 0;
                    SoInfo.OrderData.rtnCode = "0";      //刪單成功
                    SoInfo.OrderData.rtnMsg = "";
                    CallBackQueue.Enqueue(SoInfo);      //須於委託後回補資訊
                    CallBackResetEvent.Set();
                }
                else
                {
                    // The rebuilt record is thinner than in OnNewOrder. There is no sales ID
                    // lookup in GatewayData, BefQty is fixed at 1, and time-in-force and trade
                    // kind are always ROD and futures.
                    BRIVATIX.YesClntOrd OrdCB = new YesClntOrd();
                    //計算商品名稱
                    if (Msg.ExchangeCode == "TAIFEX")
                    {
                        OrdCB.IsForeign = false;
                        OrdCB.Sym = Msg.Symbol;
                        double DueYear = 0;
                        char CP = ' ';
                        lib.MonthDecode(Msg.Symbol, ref OrdCB.Commodity, ref OrdCB.CommodityMaturityMonthYear, ref DueYear, ref CP);
                    }
                    else
                    {
                        OrdCB.IsForeign = true;
                        lib.ConvertSym_SP2YU(Msg.Symbol, out OrdCB.Commodity, out OrdCB.Sym);
                    }

                    OrdCB.IsSpeedy = true;
                    if (Msg.Account.Length == 10)
                    {
                        OrdCB.BrnAcct.Acct = Msg.Account.Substring(0, 7);
                        OrdCB.SalesId = Msg.Account.Substring(7, 3);
                    }
                    else
                    {
                        OrdCB.BrnAcct.Acct = Msg.Account;
                        OrdCB.SalesId = "0000";
                    }

                    OrdCB.OrdId = Msg.OrderID;
                    // BefQty 1 and AftQty 0 mark the order as cancelled whatever quantity the
                    // report carries.
                    OrdCB.BefQty = 1;
                    OrdCB.AftQty = 0;

                    switch (Msg.PositionEffect)
                    {
                        case AlroLio.PositionEffectEnum.Sell:
                            OrdCB.OrdKind = (int)YOrder.OrderKindEnum.平倉;
                            break;
                        case AlroLio.PositionEffectEnum.DayTrade:
                            OrdCB.OrdKind = (int)YOrder.OrderKindEnum.當沖;
                            break;
                        case AlroLio.PositionEffectEnum.Auto:
                        case AlroLio.PositionEffectEnum.AutoBuy:
                        case AlroLio.PositionEffectEnum.AutoSell:
                            OrdCB.OrdKind = (int)YOrder.OrderKindEnum.自動新平倉;
                            break;
                        default:
                            OrdCB.OrdKind = (int)YOrder.OrderKindEnum.非軋平倉;
                            break;
                    }

                    OrdCB.OrdQty = lib.ConvertSafe<int>(Msg.OrderQty);

                    switch (Msg.OrderType)
                    {
                        case AlroLio.OrderTypeEnum.Limit:
                            OrdCB.OrdType = (int)YOrder.LimitEnum.限價;
                            break;
                        case AlroLio.OrderTypeEnum.Stop:
                            OrdCB.OrdType = (int)YOrder.LimitEnum.停損價;
                            break;
                        case AlroLio.OrderTypeEnum.StopLimit:
                            OrdCB.OrdType = (int)YOrder.LimitEnum.停損限價;
                            break;
                        default:
                            OrdCB.OrdType = (int)YOrder.LimitEnum.市價;
                            break;
                    }

                    int Integer = 0;
                    int Denominator = 0;
                    double lb_NewProce = Msg.Price;
                    // Foreign cancels take a dated time from GetReportDateTime. Domestic ones use
                    // the padded six-character time, as in OnNewOrder.
                    if (OrdCB.IsForeign)
                    {
                        //需要 轉換外期債券價格
                        lb_NewProce = PriceMapS2Y(OrdCB.Commodity, lb_NewProce);
                        OrdCB.Time = GetReportDateTime(Msg.TransactTime.Substring(0, 2), Msg.TransactTime.Substring(2, 2), Msg.TransactTime.Substring(4, 2));
                    }
                    else
                    {
                        OrdCB.Time = Msg.TransactTime.PadRight(6, '0').Substring(0, 6);
                    }

                    lib.GetNumberNM(lb_NewProce, ref Integer, ref Denominator);
                    switch (Denominator)
                    {
                        case 1:    // 0.1
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 10);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_1;
                            break;
                        case 2:    // 0.01
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 100);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_2;
                            break;
                        case 3:    // 0.001
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 1000);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_3;
                            break;
                        case 4:    // 0.0001
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 10000);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_4;
                            break;
                        case 5:    // 0.00001
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 100000);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_5;
                            break;
                        case 6:    // 0.000001
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 1000000);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_6;
                            break;
                        case 7:    // 0.0000001
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 10000000);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_7;
                            break;
                        case 8:    // 0.00000001
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce * 100000000);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_8;
                            break;
                        default:
                            OrdCB.Prc = lib.ConvertSafe<int>(lb_NewProce);
                            OrdCB.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT;
                            break;
                    }

                    OrdCB.SeqNo = 0;

                    if (Msg.Side == AlroLio.SideEnum.Buy)
                        OrdCB.Side = (int)YOrder.SideEnum.買;
                    else
                        OrdCB.Side = (int)YOrder.SideEnum.賣;
                    OrdCB.TmInForce = (int)YOrder.TmInForceEnum.ROD;
                    OrdCB.TrdKind = (int)YOrder.TradeKindEnum.期貨;

                    Global.frmMain.Invoke(callBackOrder, OrdCB);
                }
            }
            catch (Exception e)
            {
                Logger.TraceLog("2 非同步找不到原委託" + "UDD:" + Msg.Data + "NID:" + Msg.NID + "OID:" + Msg.OrderID, e);
                var aa = new string[this.OrderIDList.Keys.Count];
                this.OrderIDList.Keys.CopyTo(aa, 0);
                for (int i = 0; i < aa.Length; i++)
                {
                    if (aa[i] != null)
                        Logger.TraceLog(i + " " + aa[i].ToString());
                }
            }
        }

        /// <summary>
        /// Builds a trade record for a foreign fill and pushes it to
        /// ThreadCallBack.PushServerTrade. Domestic fills return at once, and no pending entry is
        /// looked up or removed for any fill.
        /// </summary>
        private void OnPartiallyFilled(ExecutionReportMessage Msg)
        {
            //外期下面解
            BRIVATIX.YesClntTrd tradeData = new YesClntTrd();

            string commodity = "";
            if (Msg.ExchangeCode == "TAIFEX")
            {
                // Returning here means domestic fills from this connection reach no callback.
                return;
            }
            else
            {
                tradeData.IsForeign = true;
                lib.ConvertSym_SP2YU(Msg.Symbol, out commodity, out tradeData.Sym);
            }

            // IsForeign is set again here, so from this point on tradeData is always foreign.
            tradeData.IsForeign = true;
            tradeData.IsSpeedy = true;
            //原有的brn_acct Msg.Account可能是8碼分公司碼7碼帳號+業務員碼3碼，也可能是7碼帳號
            if (Msg.Account.Length == 10)
            {
                tradeData.BrnAcct.Acct = Msg.Account.Substring(0, 7);
                tradeData.SalesId = Msg.Account.Substring(7, 3);
            }
            //原有的Msg.Account不是8碼但Msg.GatewayData是GatewayData.Length>=17
            else if (!tradeData.IsForeign && Msg.GatewayData.Length > 16)
            {
                tradeData.BrnAcct.Acct = Msg.Account;
                tradeData.SalesId = Msg.GatewayData.Substring(13, 4);
            }
            else
            {
                tradeData.BrnAcct.Acct = Msg.Account;
                tradeData.SalesId = "0000";
            }
            tradeData.OrdId = Msg.OrderID;

            switch (Msg.PositionEffect)
            {
                case AlroLio.PositionEffectEnum.Sell:
                    tradeData.OrdKind = (int)YOrder.OrderKindEnum.平倉;
                    break;
                case AlroLio.PositionEffectEnum.DayTrade:
                    tradeData.OrdKind = (int)YOrder.OrderKindEnum.當沖;
                    break;
                case AlroLio.PositionEffectEnum.Auto:
                case AlroLio.PositionEffectEnum.AutoBuy:
                case AlroLio.PositionEffectEnum.AutoSell:
                    tradeData.OrdKind = (int)YOrder.OrderKindEnum.自動新平倉;
                    break;
                default:
                    tradeData.OrdKind = (int)YOrder.OrderKindEnum.非軋平倉;
                    break;
            }
            // The trade size is the report's LastQty, the lots of this fill.
            tradeData.Sz = lib.ConvertSafe<int>(Msg.LastQty);

            switch (Msg.OrderType)
            {
                case AlroLio.OrderTypeEnum.Limit:
                    tradeData.OrdType = (int)YOrder.LimitEnum.限價;
                    break;
                case AlroLio.OrderTypeEnum.Stop:
                    tradeData.OrdType = (int)YOrder.LimitEnum.停損價;
                    break;
                case AlroLio.OrderTypeEnum.StopLimit:
                    tradeData.OrdType = (int)YOrder.LimitEnum.停損限價;
                    break;
                default:
                    tradeData.OrdType = (int)YOrder.LimitEnum.市價;
                    break;
            }

            int Integer = 0;
            int Denominator = 0;
            // The fill price is LastPx, the price of this fill rather than the order price. It
            // goes through the same scaling as in OnNewOrder.
            double lb_NewProce = Msg.LastPx;
            if (tradeData.IsForeign)
            {
                //需要 轉換外期債券價格
                lb_NewProce = PriceMapS2Y(commodity, lb_NewProce);
                tradeData.Time = GetReportDateTime(Msg.TransactTime.Substring(0, 2), Msg.TransactTime.Substring(2, 2), Msg.TransactTime.Substring(4, 2));
            }
            else
            {
                tradeData.Time = Msg.TransactTime.Substring(0, 2) + Msg.TransactTime.Substring(2, 2) + Msg.TransactTime.Substring(4, 2);
            }

            lib.GetNumberNM(lb_NewProce, ref Integer, ref Denominator);
            switch (Denominator)
            {
                case 1:    // 0.1
                    tradeData.Prc = lib.ConvertSafe<int>(lb_NewProce * 10);
                    tradeData.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_1;
                    break;
                case 2:    // 0.01
                    tradeData.Prc = lib.ConvertSafe<int>(lb_NewProce * 100);
                    tradeData.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_2;
                    break;
                case 3:    // 0.001
                    tradeData.Prc = lib.ConvertSafe<int>(lb_NewProce * 1000);
                    tradeData.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_3;
                    break;
                case 4:    // 0.0001
                    tradeData.Prc = lib.ConvertSafe<int>(lb_NewProce * 10000);
                    tradeData.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_4;
                    break;
                case 5:    // 0.00001
                    tradeData.Prc = lib.ConvertSafe<int>(lb_NewProce * 100000);
                    tradeData.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_5;
                    break;
                case 6:    // 0.000001
                    tradeData.Prc = lib.ConvertSafe<int>(lb_NewProce * 1000000);
                    tradeData.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_6;
                    break;
                case 7:    // 0.0000001
                    tradeData.Prc = lib.ConvertSafe<int>(lb_NewProce * 10000000);
                    tradeData.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_7;
                    break;
                case 8:    // 0.00000001
                    tradeData.Prc = lib.ConvertSafe<int>(lb_NewProce * 100000000);
                    tradeData.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT_8;
                    break;
                default:
                    tradeData.Prc = lib.ConvertSafe<int>(lb_NewProce);
                    tradeData.PrcUnit = (int)BRIVATIX.YesClntOrd.tagPrcUnit.POINT;
                    break;
            }

            // A trade's side is 49 for a buy and 50 for a sell, as ThreadCallBack matches it.
            if (Msg.Side == AlroLio.SideEnum.Buy)
                tradeData.Side = 49;
            else
                tradeData.Side = 50;

            // ExecId identifies the fill; ExecIdIdx is set to the R member of enumRTNFegNO.
            tradeData.ExecId = Msg.ExecID;
            tradeData.ExecIdIdx = (int)BRIVATIX.YesClntTrd.enumRTNFegNO.R;
            tradeData.TrdKind = (int)YOrder.TradeKindEnum.期貨;

            // Data "Y" is the value NewOrder, CancelOrder and ReplaceOrder send for CP 'Y', so a
            // fill carrying it is filed as a futures quote trade.
            if (Msg.Data == "Y")
            {
                //報價成交的
                tradeData.TrdKind = (int)YOrder.TradeKindEnum.期貨報價;
            }

            // Blocks until the UI thread has run PushServerTrade with the fill.
            Global.frmMain.Invoke(callBackTrade, tradeData);
        }

        /// <summary>
        /// 報價成功,等待成交需要存下NID，若有申請報價檢查的程式，需在這裡Dequeue下單成功
        /// </summary>
        /// <param name="Msg"></param>
        private void OnQuoteAccepted(ExecutionReportMessage Msg)
        {
            try
            {
                SendOrdeInfo SoInfo = null;
                // Only quotes still pending in NIDList are handled. An unknown NID is ignored
                // without any log line, unlike in OnNewOrder.
                if (NIDList.TryGetValue(Msg.NID, out SoInfo))
                {
                    //原有收到下單回報的資料  //委託成功
                    SoInfo.StopWatchCOM.Stop();
                    WriteOrderLog(Msg, SoInfo.BeginTime, (SoInfo.StopWatchCOM.ElapsedMilliseconds / 1000.0).ToString("#0.000"));
                    lock (_lock)
                    {
                        this.NIDList.Remove(Msg.NID);
                    }
                }
                else
                {
                    //原無下單資料
                    return;
                }

                SoInfo.OrderData.rtnOrderNo = Msg.OrderID;
                SoInfo.OrderData.rtnBefQty = 0;
                // The accepted quote is reported as 0 before and OrderQty after. rtnOrderKind is
                // not set on this path.
                SoInfo.OrderData.rtnAftQty = System.Convert.ToUInt16(Msg.OrderQty);
                SoInfo.OrderData.rtnCode = "0";
                SoInfo.OrderData.rtnMsg = "";
                CallBackQueue.Enqueue(SoInfo);
                CallBackResetEvent.Set();
            }
            catch (Exception e)
            {
                Logger.TraceLog("OnQuoteAccepted 非同步找不到原委託" + " UDD:" + Msg.Data + " NID:" + Msg.NID + " OID:" + Msg.OrderID, e);
                var aa = new long[this.NIDList.Keys.Count];
                this.NIDList.Keys.CopyTo(aa, 0);
                for (int i = 0; i < aa.Length; i++)
                {
                    if (aa[i] != 0)
                        Logger.TraceLog(i + " " + aa[i].ToString());
                }
            }
        }

        private void OnPendingReplace(ExecutionReportMessage Msg)
        {

            // A pending replace is only an acknowledgement. The entry stays until the second of
            // the two reports, the replace or the reject.
        }

        /// <summary>
        /// TEST
        /// </summary>
        /// <param name="Msg"></param>
        private void OnOrderStatus(ExecutionReportMessage Msg)
        {
        }

        /// <summary>
        /// TEST
        /// </summary>
        /// <param name="Msg"></param>
        private void OnPendingNew(ExecutionReportMessage Msg)
        {
        }

        /// <summary>
        /// TAIFEX don't need
        /// </summary>
        /// <param name="Msg"></param>
        private void OnPendingCancel(ExecutionReportMessage Msg)
        {
        }

        /// <summary>
        /// 改價改量
        /// </summary>
        /// <param name="Msg"></param>
        private void OnReplaced(ExecutionReportMessage Msg)
        {
            try
            {
                SendOrdeInfo SoInfo = null;
                // Matches on order number. ReplaceOrder stored the pending entry under
                // OrderData.OrderNo, so the report's OrderID must equal that number.
                if (OrderIDList.TryGetValue(Msg.OrderID, out SoInfo))
                {
                    SoInfo.StopWatchCOM.Stop();
                    WriteOrderLog(Msg, SoInfo.BeginTime, (SoInfo.StopWatchCOM.ElapsedMilliseconds / 1000.0).ToString("#0.000"));
                    lock (_lock)
                    {
                        OrderIDList.Remove(Msg.OrderID);
                    }
                }
                else
                {
                    // Unlike the other handlers, an unmatched replace is logged and flushed but
                    // nothing is pushed to the UI.
                    Logger.TraceLogFlush("OnReplaced 非同步找不到原委託" + " UDD:" + Msg.Data + " NID:" + Msg.NID + " OID:" + Msg.OrderID);
                    return;
                }

                SoInfo.OrderData.rtnOrderNo = Msg.OrderID;

                switch (Msg.PositionEffect)
                {
                    case AlroLio.PositionEffectEnum.Buy:
                        SoInfo.OrderData.rtnOrderKind = YOrder.OrderKindEnum.新倉;
                        break;
                    case AlroLio.PositionEffectEnum.Sell:
                        SoInfo.OrderData.rtnOrderKind = YOrder.OrderKindEnum.平倉;
                        break;
                    case AlroLio.PositionEffectEnum.DayTrade:
                        SoInfo.OrderData.rtnOrderKind = YOrder.OrderKindEnum.當沖;
                        break;
                    default:
                        SoInfo.OrderData.rtnOrderKind = YOrder.OrderKindEnum.自動新平倉;
                        break;
                }

                // A price change was sent with OrderQty 0 (see ReplaceOrder). When the report
                // flags it as a TMP replace, the new price, order type and time-in-force are
                // copied onto the pending order, with foreign prices mapped back to the
                // application's scale.
                if (Msg.TMPExecType == AlroLio.TMPExecTypeEnum.Replaced)
                {
                    //for 20140112改價TMP 半數修改成功 需要修正內容
                    SoInfo.OrderData.Price = System.Convert.ToString(SoInfo.OrderData.IsForeign ? PriceMapS2Y(SoInfo.OrderData.Commodity, Msg.Price) : Msg.Price);
                    // S2YLimitTrans only tells market from limit, so a stop or stop-limit order
                    // comes back as 限價.
                    SoInfo.OrderData.Limit = S2YLimitTrans(Msg.OrderType);
                    SoInfo.OrderData.TmInForce = S2YTimeInForceTrans(Msg.TimeInForce);
                }
                else
                {
                    // A reduction reports the quantity before the change and the quantity still
                    // working. For example, BeforeQty 5 and LeavesQty 3 give rtnBefQty 5 and
                    // rtnAftQty 3.
                    SoInfo.OrderData.rtnBefQty = System.Convert.ToUInt16(Msg.BeforeQty);
                    SoInfo.OrderData.rtnAftQty = System.Convert.ToUInt16(Msg.LeavesQty);
                }

                SoInfo.OrderData.rtnCode = "0";
                SoInfo.OrderData.rtnMsg = "";
                CallBackQueue.Enqueue(SoInfo);  //須於委託後回補資訊
                CallBackResetEvent.Set();
            }
            catch (Exception e)
            {
                Logger.TraceLog("2 非同步找不到原委託" + "UDD:" + Msg.Data + "NID:" + Msg.NID + "OID:" + Msg.OrderID, e);
                var aa = new string[this.OrderIDList.Keys.Count];
                this.OrderIDList.Keys.CopyTo(aa, 0);
                for (int i = 0; i < aa.Length; i++)
                {
                    if (aa[i] != null)
                        Logger.TraceLog(i + " " + aa[i].ToString());
                }
            }
        }

        /// <summary>
        /// A reject can answer a new order or quote, looked up by NID, or a cancel, replace or
        /// quote cancel, looked up by order number. NID is tried first, and a reject matching
        /// neither is dropped. Exceptions here are not caught locally and reach OnExecutionReport's
        /// catch.
        /// </summary>
        private void OnRejected(ExecutionReportMessage Msg)
        {
            //下退單訊息
            SendOrdeInfo SoInfo = null;
            if (NIDList.TryGetValue(Msg.NID, out SoInfo))
            {
                SoInfo.StopWatchCOM.Stop();
                WriteOrderLog(Msg, SoInfo.BeginTime, (SoInfo.StopWatchCOM.ElapsedMilliseconds / 1000.0).ToString("#0.000"));
                lock (_lock)
                {
                    NIDList.Remove(Msg.NID);            //委託比對成功
                }
            }
            else if (OrderIDList.TryGetValue(Msg.OrderID, out SoInfo))
            {
                SoInfo.StopWatchCOM.Stop();
                WriteOrderLog(Msg, SoInfo.BeginTime, (SoInfo.StopWatchCOM.ElapsedMilliseconds / 1000.0).ToString("#0.000"));
                lock (_lock)
                {
                    OrderIDList.Remove(Msg.OrderID);    //改減刪被退單
                }
            }
            else
            {
                return;
            }

            SoInfo.OrderData.rtnOrderNo = Msg.OrderID;
            // "999" marks a gateway reject, as distinct from "0" for success and "-9999" for local
            // errors and timeouts.
            SoInfo.OrderData.rtnCode = "999";
            // Text must not be null here: string.Copy throws on null, after the pending entry has
            // already been removed.
            SoInfo.OrderData.rtnMsg = string.Copy(Msg.Text);
            // rtnUpdtFlag echoes which kind of request was rejected, so the caller can tell a
            // rejected new order from a rejected cancel or change.
            SoInfo.OrderData.rtnUpdtFlag = SoInfo.OrderData.UpdtFlag;
            SoInfo.OrderData.rtnBefQty = System.Convert.ToUInt16(Msg.BeforeQty);
            SoInfo.OrderData.rtnAftQty = System.Convert.ToUInt16(Msg.LeavesQty);
            CallBackQueue.Enqueue(SoInfo);  //須於委託後回補資訊
            CallBackResetEvent.Set();
        }

        /// <summary>
        /// 須於委託後回補資訊，送交者風控另一thread
        /// </summary>
        private void ReportDataThread()
        {
            SendOrdeInfo SoInfo = null;
            // Runs for the life of the connection. It drains CallBackQueue one item at a time and
            // waits on CallBackResetEvent only when the queue is empty.
            while (true)
            {
                if (!CallBackQueue.Dequeue(ref SoInfo))
                {
                    this.CallBackResetEvent.WaitOne();
                    continue;
                }

                // Invoke is synchronous, so the UI callback has finished with OrderData before the
                // verification record below reads it.
                Global.frmMain.Invoke(thisCallBackMethod, SoInfo.OrderData);

                // Signature verification applies only when a verifier exists and the account row,
                // found by account and sales ID, has a CertSN. It is skipped when the row's DMAIp
                // is set and IsListedIp finds the current internet IP in it.
                if (Global.clsOrderSignVerify != null)
                {
                    System.Data.DataRow dr = Global.DsAccount.Tables[0].Rows.Find(new object[] { SoInfo.OrderData.Account, SoInfo.OrderData.SalesID });
                    if (dr != null && dr["CertSN"] != DBNull.Value)
                    {
                        if (dr["DMAIp"] == DBNull.Value || !BRIVATIX.Initial.clsInitial.IsListedIp(dr["DMAIp"].ToString(), Global.InternetIp))
                        {
                            try
                            {
                                VerifyDataFormat vdf = new VerifyDataFormat();
                                string tmp = "";
                                // Each update flag sets the verifier's type name and a one-digit
                                // action code: 1 for new, 3 for cancel, 2 for reduce and 6 for
                                // price change.
                                switch (SoInfo.OrderData.UpdtFlag)
                                {
                                    case YOrder.UpdtFlagEnum.新增:
                                        vdf.SendDataGetTypeName = "NewOrderClass";
                                        tmp = "1";
                                        break;
                                    case YOrder.UpdtFlagEnum.刪單:
                                        vdf.SendDataGetTypeName = "CancelOrderClass";
                                        tmp = "3";
                                        break;
                                    case YOrder.UpdtFlagEnum.減量:
                                        vdf.SendDataGetTypeName = "ReduceOrderClass";
                                        tmp = "2";
                                        break;
                                    case YOrder.UpdtFlagEnum.改價:
                                        vdf.SendDataGetTypeName = "ChangePriceOrderClass";
                                        tmp = "6";
                                        break;
                                    default:
                                        // This continue restarts the outer while loop. For any
                                        // other update flag, the OrderList removal at the end of
                                        // this iteration is skipped as well.
                                        continue;
                                }

                                // Fixed layout: "300", the action digit, ten zeros, IBCode,
                                // "ORDER", account padded to 8, symbol padded to 20, the side as a
                                // character, "L", quantity zero-padded to 13 digits (5 lots
                                // becomes "0000000000005"), "RX" and the returned order number.
                                // Padding never truncates, so a longer account or symbol shifts
                                // every later field.
                                vdf.SendDatagetOrderString = "300" + tmp + "0000000000" + SoInfo.OrderData.IBCode
                                    + "ORDER" + SoInfo.OrderData.Account.PadRight(8, ' ') + SoInfo.OrderData.Symbol.PadRight(20, ' ')
                                    + Convert.ToChar(SoInfo.OrderData.Side).ToString() + "L"
                                    + SoInfo.OrderData.OrdQty.ToString().PadLeft(13, '0')
                                    + "RX" + SoInfo.OrderData.rtnOrderNo;
                                vdf.strIdNo = dr["CertID"].ToString();
                                vdf.strCertSN = dr["CertSN"].ToString();
                                vdf.Broker = SoInfo.OrderData.Broker;
                                vdf.Branch = SoInfo.OrderData.IBCode;
                                vdf.OrderDataAccount = SoInfo.OrderData.Account;
                                vdf.OrderDataOrderNo = SoInfo.OrderData.OrderNo;
                                vdf.strReplyNID = SoInfo.NID;
                                vdf.OrderDatartnCode = SoInfo.OrderData.rtnCode;
                                vdf.OrderDatartnOrderNo = SoInfo.OrderData.rtnOrderNo;
                                if (vdf.OrderDatartnOrderNo != null && vdf.OrderDataOrderNo == null)
                                {   //此為成交回報
                                    vdf.OrderDataOrderNo = SoInfo.OrderData.OrderNo;
                                }
                                vdf.CP = SoInfo.OrderData.CP;
                                vdf.IsForeign = SoInfo.OrderData.IsForeign;
                                // The verifier's queue is locked while the record is enqueued,
                                // then its event is set so its own thread picks the record up.
                                lock (Global.clsOrderSignVerify.QueueOrderSignVerify)
                                {
                                    Global.clsOrderSignVerify.QueueOrderSignVerify.Enqueue(vdf);
                                }
                                Global.clsOrderSignVerify.arEvent.Set();
                            }
                            catch (Exception e)
                            {
                                Logger.TraceLog(e.Message, e);
                            }
                        }
                    }
                }

                // Quote entries stay in ASyncController.OrderList. Every other entry is removed by
                // its UDD under that list's lock.
                if (!SoInfo.isQuote)
                {
                    lock (Global.ASyncController.OrderList)
                        Global.ASyncController.OrderList.Remove(SoInfo.UDD);
                }
            }
        }

        /// <summary>
        /// Watchdog for new orders and quotes only; OrderIDList entries are not checked. It sleeps
        /// 5 s while NIDList is empty, and otherwise scans a copy of the pending entries every 3 s.
        /// </summary>
        private void CheckTimeOut()
        {
            while (true)
            {
                if (this.NIDList.Count <= 0)
                {
                    Thread.Sleep(5000);
                    continue;
                }

                // The values are copied into an array, so the loop walks a snapshot while report
                // callbacks keep removing entries from the dictionary.
                SendOrdeInfo[] soArr = new SendOrdeInfo[NIDList.Values.Count];
                NIDList.Values.CopyTo(soArr, 0);

                for (int i = 0; i < soArr.Length; i++)
                {
                    //U不確定是未知 還是沒回應
                    if (soArr[i] == null) continue;

                    // An entry whose stopwatch passes 40 000 ms is reported as timed out. Reset
                    // stops and zeroes the stopwatch, so the same entry is not reported again. It
                    // stays in NIDList, where a late acknowledgement can still match it and log a
                    // latency of "0.000".
                    if (soArr[i].StopWatchCOM.ElapsedMilliseconds > 40000)  //40秒 
                    {
                        //強制退單
                        soArr[i].StopWatchCOM.Reset();
                        soArr[i].OrderData.rtnCode = "-9999";
                        soArr[i].OrderData.rtnMsg = "委託逾時，請洽營業員確認委託單狀態";
                        // Invoke waits for the UI thread, so timeouts found in one scan are
                        // reported one after another.
                        Global.frmMain.Invoke(thisCallBackMethod, soArr[i].OrderData);
                    }
                }
                Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// 結束Thread
        /// </summary>
        public void StopASyncThread()
        {
            // Each thread is aborted and given 3 s to end; if it is still alive it is interrupted.
            // The field is then cleared. Both fields must hold the threads the constructor
            // started; after this call they are null.
            CheckTimeOutThread.Abort();
            if (!CheckTimeOutThread.Join(3000))
            {
                CheckTimeOutThread.Interrupt();
            }
            CheckTimeOutThread = null;

            CallBackThread.Abort();
            if (!CallBackThread.Join(3000))
            {
                CallBackThread.Interrupt();
            }
            CallBackThread = null;
        }

        /// <summary>
        /// 寫委託回報至LOG
        /// </summary>
        /// <param name="OrderData"></param>
        /// <param name="BeginTime"></param>
        /// <param name="DiffTime"></param>
        private void WriteOrderLog(ExecutionReportMessage OrderData, string BeginTime, string DiffTime)
        {
            // Builds one log line: latency, send time, account-salesID, status, B or S, position
            // effect, symbol, price, quantity, and then ClOrdID-OrderID-OrderType-Text in
            // parentheses.
            StringBuilder logString = new StringBuilder("", 256);
            logString.Append(DiffTime);
            logString.Append(" ");
            logString.Append(BeginTime);
            logString.Append(" ");
            logString.Append(OrderData.Account);
            logString.Append("-");
            //原來Msg.Account不是8碼但Msg.GatewayData是GatewayData.Length>=17
            if (OrderData.GatewayData.Length > 17)
            {
                logString.Append(OrderData.GatewayData.Substring(13, 4));
            }
            else
            {
                logString.Append("????");
            }
            logString.Append(" ");
            logString.Append(OrderData.OrderStatus);
            logString.Append(" ");
            logString.Append(OrderData.Side == AlroLio.SideEnum.Buy ? "B" : "S");
            logString.Append(" ");
            logString.Append(OrderData.PositionEffect.ToString());
            logString.Append(" ");
            logString.Append(OrderData.Symbol);
            logString.Append(" ");
            logString.Append(OrderData.Price);
            logString.Append(" ");
            logString.Append(OrderData.OrderQty);
            logString.Append(" (");
            logString.Append(OrderData.ClOrdID);
            logString.Append("-");
            logString.Append(OrderData.OrderID);
            //UDD委託原因型態
            logString.Append("-");
            logString.Append(OrderData.OrderType);
            //下面心細
            logString.Append("-");
            logString.Append(OrderData.Text);
            logString.Append(")");
            // Global.swLog is shared by several threads, so the line is written under a lock on
            // the writer itself.
            lock (Global.swLog)
                Global.swLog.WriteLine(logString);
        }

        /// <summary>
        /// 判斷委託時間回傳
        /// </summary>
        /// <param name="hh"></param>
        /// <param name="mm"></param>
        /// <param name="ss"></param>
        /// <returns></returns>
        private string GetReportDateTime(string hh, string mm, string ss)
        {
            // hh and mm are joined as text and read as a number, e.g. "05" and "30" give 530.
            // Times from 0 up to Global.tt交易停止時間 are stamped with the next trading date, and later
            // times with today's trading date.
            hhmm = Convert.ToInt32(hh + mm);
            if (Global.tt交易停止時間 >= hhmm && hhmm >= 0)
                return Global.xx次日交易日期StringF2 + " " + hh + ":" + mm + ":" + ss;
            return Global.xx本日交易日期StringF2 + " " + hh + ":" + mm + ":" + ss;
        }

        /// <summary>
        /// YMF轉API委託類別
        /// </summary>
        /// <param name="iptLimit"></param>
        /// <returns></returns>
        private AlroLio.OrderTypeEnum Y2SLimitTrans(YOrder.LimitEnum iptLimit)
        {
            // Unlisted limit types fall back to Limit.
            switch (iptLimit)
            {
                case YOrder.LimitEnum.限價:
                    return AlroLio.OrderTypeEnum.Limit;
                case YOrder.LimitEnum.市價:
                    return AlroLio.OrderTypeEnum.Market;
                case YOrder.LimitEnum.範圍市價:
                    return AlroLio.OrderTypeEnum.MarketOnCall;
                case YOrder.LimitEnum.停損價:
                    return AlroLio.OrderTypeEnum.Stop;
                case YOrder.LimitEnum.停損限價:
                    return AlroLio.OrderTypeEnum.StopLimit;
                default:
                    return AlroLio.OrderTypeEnum.Limit;
            }
        }

        /// <summary>
        /// API轉YMF委託類別
        /// </summary>
        /// <param name="iptLimit"></param>
        /// <returns></returns>
        private YOrder.LimitEnum S2YLimitTrans(AlroLio.OrderTypeEnum iptLimit)
        {
            // Only Market maps back to 市價. Every other type, including Stop, StopLimit and
            // MarketOnCall, comes back as 限價, so a round trip through Y2SLimitTrans does not keep
            // stop types.
            switch (iptLimit)
            {
                case AlroLio.OrderTypeEnum.Market:
                    return YOrder.LimitEnum.市價;
                default:
                    return YOrder.LimitEnum.限價;
            }
        }

        /// <summary>
        /// YMF轉API委託條件
        /// </summary>
        /// <param name="iptTmInForce"></param>
        /// <returns></returns>
        private AlroLio.TimeInForceEnum Y2STimeInForceTrans(YOrder.TmInForceEnum iptTmInForce)
        {
            switch (iptTmInForce)
            {
                case YOrder.TmInForceEnum.IOC:
                    return AlroLio.TimeInForceEnum.IOC;
                case YOrder.TmInForceEnum.FOK:
                    return AlroLio.TimeInForceEnum.FOK;
                case YOrder.TmInForceEnum.QUO:
                    return AlroLio.TimeInForceEnum.Quote;
                default:
                    return AlroLio.TimeInForceEnum.ROD;
            }
        }

        /// <summary>
        /// Inverse of Y2STimeInForceTrans for IOC, FOK and Quote. ROD and any other value map to
        /// ROD.
        /// </summary>
        private YOrder.TmInForceEnum S2YTimeInForceTrans(AlroLio.TimeInForceEnum iptTmInForce)
        {
            switch (iptTmInForce)
            {
                case AlroLio.TimeInForceEnum.IOC:
                    return YOrder.TmInForceEnum.IOC;
                case AlroLio.TimeInForceEnum.FOK:
                    return YOrder.TmInForceEnum.FOK;
                case AlroLio.TimeInForceEnum.Quote:
                    return YOrder.TmInForceEnum.QUO;
                default:
                    return YOrder.TmInForceEnum.ROD;
            }
        }

        /// <summary>
        /// YMF轉API倉別
        /// </summary>
        /// <param name="iptTmInForce"></param>
        /// <returns></returns>
        private AlroLio.PositionEffectEnum Y2SOrderKindTrans(YOrder.OrderKindEnum iptTmInForce)
        {
            // 當沖 is sent as NONE and 自動新平倉 as Auto; any kind not listed also becomes Auto.
            switch (iptTmInForce)
            {
                case YOrder.OrderKindEnum.新倉:
                    return AlroLio.PositionEffectEnum.Buy;
                case YOrder.OrderKindEnum.平倉:
                    return AlroLio.PositionEffectEnum.Sell;
                case YOrder.OrderKindEnum.自動新平倉:
                    return AlroLio.PositionEffectEnum.Auto;
                case YOrder.OrderKindEnum.當沖:
                    return AlroLio.PositionEffectEnum.NONE;
                default:
                    return AlroLio.PositionEffectEnum.Auto;
            }
        }

        /// <summary>
        /// YMF轉API買賣別
        /// </summary>
        /// <param name="iptSide"></param>
        /// <returns></returns>
        private AlroLio.SideEnum SideTrans(YOrder.SideEnum iptSide)
        {
            switch (iptSide)
            {
                case YOrder.SideEnum.買:
                    return AlroLio.SideEnum.Buy;
                case YOrder.SideEnum.賣:
                    return AlroLio.SideEnum.Sell;
                default:
                    // Process catches this FormatException and returns it to the caller with
                    // rtnCode "-9999" and this message.
                    throw new FormatException("買賣別錯誤!!");
            }
        }

        /// <summary>
        /// YMF交易類別轉API市場別
        /// </summary>
        /// <param name="iptTradeKind"></param>
        /// <returns></returns>
        private AlroLio.MarketEnum TradeKindTrans(YOrder.TradeKindEnum iptTradeKind)
        {
            // Futures and futures quotes go to the Foreign market, and options and option quotes
            // to FE. Other kinds throw FormatException, which Process turns into a "-9999" reply.
            switch (iptTradeKind)
            {
                case YOrder.TradeKindEnum.期貨:
                case YOrder.TradeKindEnum.期貨報價:
                    return AlroLio.MarketEnum.Foreign;
                case YOrder.TradeKindEnum.單式選擇權:
                case YOrder.TradeKindEnum.複式選擇權:
                case YOrder.TradeKindEnum.選擇權報價:
                    return AlroLio.MarketEnum.FE;
                default:
                    throw new FormatException("期貨|選擇權 錯誤!!");
            }
        }

        #region 外期債券

        public bool Is外期債券商品(string commodity)
        {
            // These six codes are the ones PriceMapY2S and PriceMapS2Y send through the 32nd
            // conversions below.
            if (commodity == "US" || commodity == "UB" || commodity == "TY" || commodity == "UN" || commodity == "FV" || commodity == "TU")
                return true;
            return false;
        }

        /// <summary>
        /// 轉換外期債券32進制成10進制
        /// </summary>
        /// <param name="colValue"></param>
        /// <returns></returns>
        public double C外期債券32進轉10進(Object colValue)
        {
            // The fractional digits are read as a count of 32nds. For example, 120.16 splits into
            // 120 and 0.16, and 0.16 × 0.03125 × 100 = 0.5, giving 120.5. Working in decimal keeps
            // 0.03125 exact.
            decimal d = Convert.ToDecimal(colValue);
            decimal leftValue; //用來存放整數個數
            decimal rightValue;//用來存放小數個數
            leftValue = Math.Truncate(d);
            rightValue = d - leftValue;

            return Convert.ToDouble(leftValue + ((rightValue * (decimal)(0.03125))) * 100);
        }

        /// <summary>
        /// 轉換外期債券10進制成32進制
        /// </summary>
        /// <param name="colValue"></param>
        /// <returns></returns>
        public double C外期債券10進轉32進(double colValue)
        {
            // Inverse of the conversion above: 120.5 splits into 120 and 0.5, and 0.5 / 0.03125 /
            // 100 = 0.16, giving 120.16. A fraction that is not a whole number of 32nds gives more
            // digits, e.g. 0.515625 becomes 0.165.
            decimal d = Convert.ToDecimal(colValue);
            decimal leftValue; //用來存放整數個數
            decimal rightValue;//用來存放小數個數
            leftValue = Math.Truncate(d);
            rightValue = d - leftValue;

            return Convert.ToDouble(leftValue + ((rightValue / (decimal)(0.03125)) / 100));
        }


        /// <summary>
        /// Converts an application price to the gateway's scale by commodity group. The first group
        /// multiplies by 0.0001 (7250 becomes 0.725), the next single code by 0.00001 and the
        /// three-code group by 0.000001. The bond codes go from 32nds to decimal, and anything else
        /// passes through as a double.
        /// </summary>
        private double PriceMapY2S(string commodity, object price)
        {
            switch (commodity)
            {
                case "AD":
                case "BP":
                case "BR":
                case "CD":
                case "E7":
                case "EC":
                case "ECM":
                case "NE":
                case "SF":
                case "HG":
                    // The multiplication is done in decimal, so 7250 × 0.0001 is exactly 0.725
                    // before the conversion to double.
                    return Convert.ToDouble(Convert.ToDecimal(price) * (decimal)0.0001);
                case "UE":
                    return Convert.ToDouble(Convert.ToDecimal(price) * (decimal)0.00001);
                case "MP":
                case "RA":
                case "RU":
                    return Convert.ToDouble(Convert.ToDecimal(price) * (decimal)0.000001);
                case "US":
                case "UB":
                case "TY":
                case "UN":
                case "FV":
                case "TU":
                    return C外期債券32進轉10進(price);
                default:
                    return Convert.ToDouble(price);
            }
        }

        /// <summary>
        /// Exact inverse of PriceMapY2S for the same groups: 0.725 × 10000 gives 7250, and bond
        /// prices go back from decimal to 32nds notation.
        /// </summary>
        private double PriceMapS2Y(string commodity, double price)
        {
            switch (commodity)
            {
                case "AD":
                case "BP":
                case "BR":
                case "CD":
                case "E7":
                case "EC":
                case "ECM":
                case "NE":
                case "SF":
                case "HG":
                    return Convert.ToDouble(Convert.ToDecimal(price) * (decimal)10000);
                case "UE":
                    return Convert.ToDouble(Convert.ToDecimal(price) * (decimal)100000);
                case "MP":
                case "RA":
                case "RU":
                    return Convert.ToDouble(Convert.ToDecimal(price) * (decimal)1000000);
                case "US":
                case "UB":
                case "TY":
                case "UN":
                case "FV":
                case "TU":
                    return C外期債券10進轉32進(price);
                default:
                    return Convert.ToDouble(price);
            }
        }
        #endregion

        #region 基本功能

        /// <summary>
        /// 執行緒之工作方法
        /// </summary>
        public override void Process()
        {
            // Runs on the order worker thread. A SynchronizationContext is installed on this
            // thread and Connect is called if not yet connected. The loop then takes work items
            // until the form's handle is gone or "TERMINATE" arrives.
            if (!this.isConnected)
            {
                Logger.TraceLog("QualeniaComSpeedyII->Process->Connect()");
                // A plain SynchronizationContext posts work to the thread pool, so the reconnect
                // that _OnDisconnected posts through it runs on a pool thread, not in this loop.
                context = new SynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(context);

                Connect();
            }

            while (true)
            {
                // Control.BeginInvoke needs the form's handle. Once the handle no longer exists,
                // replies cannot be delivered, so the connection is torn down and the loop ends.
                if (!this.thisFormInvoke.IsHandleCreated)
                {
                    Disconnect();
                    return;
                }

                Object queueData = null;
                // The queue is shared with the producer, so the count check and the Dequeue happen
                // together under the queue's lock.
                lock (this.thisQueue)
                {
                    if (thisQueue.Count <= 0)
                        queueData = null;
                    else
                        queueData = thisQueue.Dequeue();
                }

                // The log is flushed before the thread blocks on arEvent; the loop only resumes
                // after arEvent is set.
                if (queueData == null)
                { //沒資料 通知其他completed之ThreadID
                    this.thisswLog.Flush();
                    this.arEvent.WaitOne();
                    continue;
                }

                // Items are told apart by type name: a YOrder is an order request and a String may
                // be the stop signal. Any other item is dequeued and ignored.
                if (queueData.GetType().Name == "YOrder")
                {
                    YOrder OrderData = (YOrder)queueData;

                    // A futures order is rejected only when Symbol is null and Commodity or
                    // MaturityYearMonth is also null; other trade kinds are rejected whenever
                    // Symbol is null. Rejections use rtnCode "-9999" and BeginInvoke, so the loop
                    // does not wait for the UI.
                    if (OrderData.TradeKind == YOrder.TradeKindEnum.期貨)
                    {
                        if (OrderData.Commodity == null || OrderData.MaturityYearMonth == null)
                        {
                            if (OrderData.Symbol == null)
                            {
                                OrderData.rtnCode = "-9999";
                                OrderData.rtnMsg = "商品名稱不可空白";
                                this.thisFormInvoke.BeginInvoke(thisCallBackMethod, OrderData);
                                continue;
                            }
                        }
                    }
                    else if (OrderData.TradeKind != YOrder.TradeKindEnum.期貨 && OrderData.Symbol == null)
                    {
                        OrderData.rtnCode = "-9999";
                        OrderData.rtnMsg = "商品名稱不可空白";
                        this.thisFormInvoke.BeginInvoke(thisCallBackMethod, OrderData);
                        continue;
                    }

                    try
                    {
                        // New and cancel requests split into quote and regular paths by trade
                        // kind. Price changes and reductions both go through ReplaceOrder, which
                        // tells them apart by the flag.
                        switch (OrderData.UpdtFlag)
                        {
                            case YOrder.UpdtFlagEnum.新增:
                                if (OrderData.TradeKind == YOrder.TradeKindEnum.期貨報價 || OrderData.TradeKind == YOrder.TradeKindEnum.選擇權報價)
                                {
                                    QuoteOrder(ref OrderData);
                                }
                                else
                                {
                                    NewOrder(ref OrderData);
                                }
                                break;
                            case YOrder.UpdtFlagEnum.刪單:
                                if (OrderData.TradeKind == YOrder.TradeKindEnum.期貨報價 || OrderData.TradeKind == YOrder.TradeKindEnum.選擇權報價)
                                {
                                    QuoteCancelOrder(ref OrderData);
                                }
                                else
                                {
                                    CancelOrder(ref OrderData);
                                }
                                break;
                            case YOrder.UpdtFlagEnum.改價:
                            case YOrder.UpdtFlagEnum.減量:
                                ReplaceOrder(ref OrderData, OrderData.UpdtFlag);
                                break;
                            default:
                                OrderData.rtnCode = "-9999";
                                OrderData.rtnMsg = "必須為 新增 or 減量 or 刪單 or 改價";
                                OrderData.rtnUpdtFlag = OrderData.UpdtFlag;
                                this.thisFormInvoke.BeginInvoke(thisCallBackMethod, OrderData);
                                break;
                        }
                    }
                    catch (FormatException ge)
                    {
                        // FormatException comes from the mapping helpers for side or trade kind.
                        // It is returned to the caller as a "-9999" reply carrying the exception's
                        // message.
                        OrderData.rtnCode = "-9999";
                        OrderData.rtnMsg = ge.Message;
                        this.thisFormInvoke.BeginInvoke(thisCallBackMethod, OrderData);
                    }
                    catch (Exception ex)
                    {
                        // Other exceptions are reported back only if no return code or message has
                        // been set yet, so a reply already filled in is not overwritten. The error
                        // is always written to the log and shown in a message box through a
                        // blocking Invoke on the main form.
                        if (OrderData.rtnCode == null || OrderData.rtnMsg == null)
                        {
                            OrderData.rtnCode = "-9999";
                            OrderData.rtnMsg = ex.Message;
                            this.thisFormInvoke.BeginInvoke(thisCallBackMethod, OrderData);
                        }
                        this.thisswLog.WriteLine(ex.Message);
                        this.thisswLog.WriteLine(ex.StackTrace);
                        this.thisswLog.Flush();
                        Global.frmMain.Invoke(new MethodInvoker(() =>
                        {
                            MessageBox.Show(this.thisFormInvoke, ex.StackTrace, ex.Message,
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }));
                    }
                }
                else if (queueData.GetType().Name == "String")
                {
                    // "TERMINATE" disconnects if logged on, waits 15 ms and ends the worker loop.
                    // Any other string is ignored.
                    if (queueData.ToString() == "TERMINATE")
                    {//處理斷線溝通，暫時會斷掉所有in thread(含OFT)
                        if (IsConnected())
                        {
                            Disconnect();
                        }
                        System.Threading.Thread.Sleep(15);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 新增委託，會自行取號
        /// </summary>
        /// <param name="OrderData"></param>
        /// <returns></returns>
        private void NewOrder(ref YOrder OrderData)
        {
            // Builds a new-order message from the YOrder, registers it in NIDList under a freshly
            // generated NID and sends it. The answer arrives later through OnNewOrder or
            // OnRejected; if none arrives, CheckTimeOut reports the order after 40 s.
            AlroLio.NewOrderMessage Msg = null;

            Msg = new AlroLio.NewOrderMessage();

            Msg.IBNO = OrderData.Broker;
            Msg.BrokerID = OrderData.IBCode;
            Msg.AE = id;

            // Fixed account numbers select a special AccountFlag of "2", "8" or "H"; every other
            // account sends a blank flag.
            switch (OrderData.Account)
            {
                case "0000000":
                    Msg.AccountFlag = "2";
                    break;
                case "8888882":
                case "8888811":
                case "8888812":
                case "8888825":
                case "8888838":
                    Msg.AccountFlag = "8";
                    break;
                case "8000013"://會員自營帳號(主)
                case "9190919"://會員自營帳號
                    Msg.AccountFlag = "H";
                    break;
                default:
                    Msg.AccountFlag = " ";
                    break;
            }

            Msg.OrderType = Y2SLimitTrans(OrderData.Limit);
            Msg.PositionEffect = Y2SOrderKindTrans(OrderData.OrderKind); //0 or 1
            Msg.TimeInForce = Y2STimeInForceTrans(OrderData.TmInForce);
            Msg.Side = SideTrans(OrderData.Side);   //0 or 1
            Msg.OrderQty = Convert.ToInt32(OrderData.OrdQty);       //委託數量

            // Domestic orders send the account and price unchanged. Foreign orders append the
            // sales ID to the account, scale prices with PriceMapY2S, look up the AE number and
            // rewrite the symbol fields.
            if (!OrderData.IsForeign)     //台指期(TAIFEX)轉入
            {
                Msg.Account = OrderData.Account;

                Msg.Price = Convert.ToDouble(OrderData.Price);      //委託價
            }
            else                          //外期(SCC)轉出
            {
                // A sales ID of "000" or "0000" means there is none, so the account is sent alone.
                // Otherwise the two are joined, e.g. "ABCDEFG" and "123" give "ABCDEFG123", the
                // 10-character form the report handlers split again.
                if (OrderData.SalesID == "000" || OrderData.SalesID == "0000")
                {
                    Msg.Account = OrderData.Account;
                }
                else
                {
                    Msg.Account = OrderData.Account + OrderData.SalesID;
                }

                Msg.Price = PriceMapY2S(OrderData.Commodity, OrderData.Price);   //委託價
                // The stop price is sent whenever its text is not exactly "0"; a value such as
                // "0.0" is still converted and sent.
                if (OrderData.StopPrice != "0")
                {
                    Msg.StopPx = PriceMapY2S(OrderData.Commodity, OrderData.StopPrice);
                }

                // Single quotes in the account are doubled, so the value stays one string literal
                // in the DataTable filter expression.
                System.Data.DataRow[] dr = Global.DsAccount.Tables["Account"].Select("Account='" + (OrderData.Account ?? "").Replace("'", "''") + "'");
                if (dr.Length != 0)
                {
                    try
                    {
                        // AENOF is preferred. If it is empty, or reading it throws (for example
                        // when the column is absent), AENO is used. With no matching row, AENO is
                        // left unset.
                        Msg.AENO = dr[0]["AENOF"].ToString();
                        if (Msg.AENO == "")
                            Msg.AENO = dr[0]["AENO"].ToString();
                    }
                    catch
                    {
                        Logger.TraceLog("找不到AENOF", OrderData.Account);
                        Msg.AENO = dr[0]["AENO"].ToString();
                    }
                }
                // The out arguments write straight into OrderData's fields. Symbol, Exchange, CP,
                // Commodity and StrikePrice on the caller's order are replaced by their gateway
                // forms, and later code and callbacks see the converted values.
                lib.ConvertSym_YU2SP(OrderData.Symbol, out OrderData.Exchange, out OrderData.Symbol,
                    out OrderData.CP, out OrderData.Commodity, out OrderData.StrikePrice);

                // Called after the symbol conversion, because it reads the Commodity and Exchange
                // that the conversion just set.
                Msg.ExchangeCode = mm大一統報價與下單交易所可能不同(OrderData);       //電子盤交易所
                Msg.Data = userData;
                Msg.MaturityMonthYear = OrderData.MaturityYearMonth;                    //到期月份
            }

            // CP 'F' and 'Y' go to a futures market with the symbol as it is. Any other CP is
            // treated as an option, with 'C' a call and every other value a put.
            if (OrderData.CP == 'F' || OrderData.CP == 'Y')
            {
                Msg.Market = OrderData.IsForeign ? AlroLio.MarketEnum.Foreign : AlroLio.MarketEnum.Futures;
                Msg.Symbol = OrderData.Symbol;    //委託的商品代號
                if (OrderData.CP == 'Y')
                {
                    //國內期選擇權
                    Msg.Data = "Y";
                }
            }
            else
            {
                //選擇權市場別判斷
                if (OrderData.IsForeign)
                {
                    Msg.Market = AlroLio.MarketEnum.FE;
                    // Foreign options are sent with the commodity as the symbol, with the strike
                    // and option type in separate fields.
                    Msg.Symbol = OrderData.Commodity;
                }
                else
                {
                    Msg.Market = AlroLio.MarketEnum.FO;
                    Msg.Symbol = OrderData.Symbol;
                }
                Msg.StrikePrice = Convert.ToDouble(OrderData.StrikePrice);
                if (OrderData.CP == 'C')
                {
                    Msg.EventType = AlroLio.EventTypeEnum.Call;
                }
                else
                {
                    Msg.EventType = AlroLio.EventTypeEnum.Put;
                }
            }
            // GatewayData carries the sales ID, broker, channel and local IP at fixed positions.
            // OnNewOrder and WriteOrderLog read the sales ID back from positions 13 to 16.
            Msg.GatewayData = SetGDD(OrderData);
            //產生訊息管理號碼，請於訊息結構中指定商品市場及訊息型態，訂單資料送出前必須呼叫此方法。
            Msg.NID = FOrderConnection.GenerateUniqueID(Msg.Market, AlroLio.MessageTypeEnum.New);
            //需於委託後回補資訊
            lock (_lock)
            {
                // The entry is registered before sending, so an acknowledgement that arrives on
                // the callback thread right after NewOrder can already find it. Dictionary.Add
                // throws ArgumentException if the NID is already present.
                NIDList.Add(Msg.NID, new SendOrdeInfo(DateTime.Now.ToString("HH:mm:ss"), OrderData));
            }

            FOrderConnection.NewOrder(Msg);

            Msg = null;
        }

        /// <summary>
        /// Chooses the exchange code sent with an order: one commodity code gets a fixed exchange
        /// code, and every other commodity uses the exchange from the symbol conversion.
        /// </summary>
        private string mm大一統報價與下單交易所可能不同(YOrder OrderData)
        {
            string commodity = OrderData.Commodity;
            switch (commodity)
            {
                case "LCO":
                    return "ICE";
                default:
                    return OrderData.Exchange;
            }
        }


        /// <summary>
        /// 刪單
        /// </summary>
        /// <param name="OrderData"></param>
        private void CancelOrder(ref YOrder OrderData)
        {
            // Builds a cancel message the same way NewOrder builds an order. It is sent only when
            // no cancel or replace for the same order number is still pending in OrderIDList.
            AlroLio.CancelOrderMessage Msg = null;

            Msg = new AlroLio.CancelOrderMessage();
            Msg.IBNO = OrderData.Broker;
            Msg.BrokerID = OrderData.IBCode;
            if (!OrderData.IsForeign)
            {
                //3.0 格式 - TAIFEX
                Msg.Account = OrderData.Account;

                Msg.Price = Convert.ToDouble(OrderData.Price);
            }
            else
            {
                //3.0 格式 - SCC
                if (OrderData.SalesID == "000" || OrderData.SalesID == "0000")
                {
                    Msg.Account = OrderData.Account;
                }
                else
                {
                    Msg.Account = OrderData.Account + OrderData.SalesID;
                }

                Msg.Price = PriceMapY2S(OrderData.Commodity, OrderData.Price);   //委託價

                System.Data.DataRow[] dr = Global.DsAccount.Tables["Account"].Select("Account='" + (OrderData.Account ?? "").Replace("'", "''") + "'");
                if (dr.Length != 0)
                {
                    try
                    {
                        Msg.AENO = dr[0]["AENOF"].ToString();
                        if (Msg.AENO == "")
                            Msg.AENO = dr[0]["AENO"].ToString();
                    }
                    catch
                    {
                        Logger.TraceLog("找不到AENOF", OrderData.Account);
                        Msg.AENO = dr[0]["AENO"].ToString();
                    }
                }
                lib.ConvertSym_YU2SP(OrderData.Symbol, out OrderData.Exchange, out OrderData.Symbol,
                    out OrderData.CP, out OrderData.Commodity, out OrderData.StrikePrice);
                Msg.ExchangeCode = mm大一統報價與下單交易所可能不同(OrderData);       //電子盤交易所
                Msg.Data = userData;
                Msg.MaturityMonthYear = OrderData.MaturityYearMonth;
            }

            if (OrderData.CP == 'F' || OrderData.CP == 'Y')
            {
                Msg.Market = OrderData.IsForeign ? AlroLio.MarketEnum.Foreign : AlroLio.MarketEnum.Futures;
                Msg.Symbol = OrderData.Symbol;    //委託的商品代號
                if (OrderData.CP == 'Y')
                {
                    //國內期選擇權
                    Msg.Data = "Y";
                }
            }
            else
            {
                //選擇權市場別判斷
                if (OrderData.IsForeign)
                {
                    Msg.Market = AlroLio.MarketEnum.FE;
                    Msg.Symbol = OrderData.Commodity;
                }
                else
                {
                    Msg.Market = AlroLio.MarketEnum.FO;
                    Msg.Symbol = OrderData.Symbol;
                }
                Msg.StrikePrice = Convert.ToDouble(OrderData.StrikePrice);

                if (OrderData.CP == 'C')
                {
                    Msg.EventType = AlroLio.EventTypeEnum.Call;
                }
                else
                {
                    Msg.EventType = AlroLio.EventTypeEnum.Put;
                }
            }

            Msg.GatewayData = SetGDD(OrderData);

            // Cancels are identified by the order number the gateway returned; no NID is generated
            // for them.
            Msg.OrderID = OrderData.OrderNo;
            Msg.Side = SideTrans(OrderData.Side);
            Msg.OrderType = Y2SLimitTrans(OrderData.Limit);

            // A second cancel or replace for an order that already has one pending is logged as
            // PossDup and not sent. The entry is cleared only by OnCanceled, OnReplaced or
            // OnRejected; CheckTimeOut does not touch it.
            if (!OrderIDList.ContainsKey(Msg.OrderID))
            {
                Logger.TraceLog("CancelOrder " + Msg.NID + Msg.OrderID);
                lock (_lock)
                {
                    OrderIDList.Add(Msg.OrderID, new SendOrdeInfo(DateTime.Now.ToString("HH:mm:ss"), OrderData));
                }
                FOrderConnection.CancelOrder(Msg);
            }
            else
            {
                Logger.TraceLog("CancelOrder " + "PossDup" + Msg.OrderID);
            }
        }

        /// <summary>
        /// Builds the 94-character GatewayData: "#0", "D", a fixed 10-character value, sales ID
        /// (4), broker (3), 8 blanks, channel type (3), 23 blanks, local IP (15) and 25 more
        /// blanks. Substr cuts each variable field to its width and the negative alignment pads it,
        /// so every field stays at its offset.
        /// </summary>
        private string SetGDD(YOrder OrderData)
        {
            string EnGDD = string.Format("{0,-2}{1,-1}{2,-10}{3,-4}{4,-3}{5,-8}{6,-3}{7,-23}{8,-15}{9,-11}{10,-4}{11,-10}",
                "#0", "D", "0x78888866", Substr(OrderData.SalesID, 0, 4), Substr(OrderData.Broker, 0, 3), "", Substr(Global.ChanncelType, 0, 3),
                "", Substr(MyIpAddress, 0, 15), "", "", "");
            return EnGDD;
        }

        private string Substr(string Data, int BeginIndex, int Length = 9999)
        {
            // Returns at most Length characters starting at BeginIndex, or the rest of the string
            // if that is shorter. Substr("12345", 0, 4) is "1234" and Substr("12", 0, 4) is "12".
            // Data must not be null, and BeginIndex must not exceed its length.
            int DataLength = Data.Length - BeginIndex;
            return Data.Substring(BeginIndex, DataLength < Length ? DataLength : Length);
        }

        /// <summary>
        /// Sends a price change or quantity reduction for an existing order number, guarded by the
        /// same OrderIDList check as CancelOrder. Unlike NewOrder and CancelOrder, it does not
        /// convert the symbol, look up the AE number or set ExchangeCode.
        /// </summary>
        private void ReplaceOrder(ref YOrder OrderData, YOrder.UpdtFlagEnum Kind)
        {
            AlroLio.ReplaceOrderMessage Msg = null;

            Msg = new AlroLio.ReplaceOrderMessage();
            Msg.IBNO = OrderData.Broker;
            Msg.BrokerID = OrderData.IBCode;
            Msg.Account = OrderData.Account;
            Msg.OrderID = OrderData.OrderNo;
            Msg.Symbol = OrderData.Symbol;
            Msg.Side = SideTrans(OrderData.Side);
            Msg.OrderType = Y2SLimitTrans(OrderData.Limit);
            Msg.PositionEffect = Y2SOrderKindTrans(OrderData.OrderKind); //0 or 1
            // Replace sends the account without a sales ID, unlike NewOrder. Foreign prices are
            // scaled as in NewOrder.
            Msg.Price = OrderData.IsForeign ? PriceMapY2S(OrderData.Commodity, OrderData.Price) : Convert.ToDouble(OrderData.Price);

            if (OrderData.CP == 'F' || OrderData.CP == 'Y')
            {
                Msg.Market = OrderData.IsForeign ? AlroLio.MarketEnum.Foreign : AlroLio.MarketEnum.Futures;
                Msg.Symbol = OrderData.Symbol;    //委託的商品代號
                if (OrderData.CP == 'Y')
                {
                    //國內期選擇權
                    Msg.Data = "Y";
                }
            }
            else
            {
                //選擇權市場別判斷
                if (OrderData.IsForeign)
                {
                    Msg.Market = AlroLio.MarketEnum.FE;
                    Msg.Symbol = OrderData.Commodity;
                }
                else
                {
                    Msg.Market = AlroLio.MarketEnum.FO;
                    Msg.Symbol = OrderData.Symbol;
                }
                Msg.StrikePrice = Convert.ToDouble(OrderData.StrikePrice);

                if (OrderData.CP == 'C')
                {
                    Msg.EventType = AlroLio.EventTypeEnum.Call;
                }
                else
                {
                    Msg.EventType = AlroLio.EventTypeEnum.Put;
                }
            }

            //查詢時需多任意欄位帶入
            if (Msg.Market == AlroLio.MarketEnum.FE)
            {
                Msg.StrikePrice = Convert.ToDouble(OrderData.StrikePrice);
            }

            // A price change sends OrderQty 0 together with the time-in-force, and OnReplaced
            // later copies the price fields back. A reduction sends OrdQty, and OnReplaced reports
            // the quantities.
            if (Kind == YOrder.UpdtFlagEnum.改價)
            {//for 20140112改價TMP 半數修改成功 需要這樣修改
                Msg.OrderQty = 0;
                Msg.TimeInForce = Y2STimeInForceTrans(OrderData.TmInForce);
            }
            else
            {
                Msg.OrderQty = Convert.ToInt32(OrderData.OrdQty);       //委託數量
            }

            Msg.GatewayData = SetGDD(OrderData);

            if (!OrderIDList.ContainsKey(Msg.OrderID))
            {
                Logger.TraceLog("ReplaceOrder " + Msg.NID + Msg.OrderID);
                lock (_lock)
                {
                    OrderIDList.Add(Msg.OrderID, new SendOrdeInfo(DateTime.Now.ToString("HH:mm:ss"), OrderData));
                }
                FOrderConnection.ReplaceOrder(Msg);
            }
            else
            {
                Logger.TraceLog("ReplaceOrder " + "PossDup" + Msg.OrderID);
            }
        }

        /// <summary>
        /// Sends a two-sided quote and registers it in NIDList like a new order. OnQuoteAccepted or
        /// OnRejected answers it, or CheckTimeOut reports it after 40 s.
        /// </summary>
        private void QuoteOrder(ref YOrder OrderData)
        {
            AlroLio.QuoteMessage Msg = null;
            // The message is created through a blocking Invoke on the form's UI thread. Msg is
            // assigned before Invoke returns, so the lines below see it.
            this.thisFormInvoke.Invoke(new MethodInvoker(() => {
                Msg = new QuoteMessage(); }));
            Msg.Market = TradeKindTrans(OrderData.TradeKind);
            Msg.Account = OrderData.Account;
            Msg.AE = id;
            Msg.Symbol = OrderData.Symbol;      //Globals::Utility bs報價1

            // Price and OrdQty are the quote's own side and Price2 and OrdQty2 the opposite side,
            // so a sell order swaps them into bid and ask.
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

            // The NID is generated for the quote message type, on the market chosen by
            // TradeKindTrans.
            Msg.NID = FOrderConnection.GenerateUniqueID(Msg.Market, AlroLio.MessageTypeEnum.Quote);
            lock (_lock)
            {
                NIDList.Add(Msg.NID, new SendOrdeInfo(DateTime.Now.ToString("HH:mm:ss"), OrderData));
            }
            FOrderConnection.Quote(Msg);
            Msg = null;
        }

        /// <summary>
        /// Cancels a quote by its QuoteID, kept in OrderIDList like cancels and replaces. Prices
        /// are swapped by side as in QuoteOrder, and no quantities are sent.
        /// </summary>
        private void QuoteCancelOrder(ref YOrder OrderData)
        {
            AlroLio.QuoteCancelMessage Msg = null;
            this.thisFormInvoke.Invoke(new MethodInvoker(() => {
                Msg = new QuoteCancelMessage(); }));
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

            // Same pending check as CancelOrder: a repeat for a QuoteID still pending is logged as
            // PossDup and dropped.
            if (!OrderIDList.ContainsKey(Msg.QuoteID))
            {
                Logger.TraceLog("QuoteCancelOrder " + Msg.NID + Msg.QuoteID);
                lock (_lock)
                {
                    OrderIDList.Add(Msg.QuoteID, new SendOrdeInfo(DateTime.Now.ToString("HH:mm:ss"), OrderData));
                }
                FOrderConnection.QuoteCancel(Msg);
            }
            else
            {
                Logger.TraceLog("QuoteCancelOrder " + "PossDup" + Msg.QuoteID);
            }
            Msg = null;
        }
        #endregion

        #region 斷線重連
        /// <summary>
        /// 內容
        /// </summary>
        private void Connect()
        {
            // Skips when no password is set. Otherwise it starts the connection with Connect2, and
            // logon continues in _OnConnected.
            if (pwd == "")
            {
                Logger.TraceLog("SpeedyII未輸入密碼跳過登入");
                lib.ShowErrorBox(new object[] { "SpeedyII未輸入密碼跳過登入" });
                return;
            }
            Logger.TraceLogFlushConsole("SPII " + Global.AppConfigMode + " " + hostIP + " ThreadId " + hostPort + " " + Thread.CurrentThread.ManagedThreadId);
            FOrderConnection.Connect2(hostIP, hostPort, 2);
        }

        public override bool IsConnected()
        {
            return this.isConnected;
        }

        /// <summary>
        /// 連線成功
        /// </summary>
        private void _OnConnected()
        {
            // Logs on with the stored credentials and logon mode; the result comes back through
            // _OnLogonReply.
            Logger.TraceLog("SpeedyII連線成功  " + hostIP + " " + hostPort);

            if (pwd == "")
            {
                Logger.TraceLog("SpeedyII未輸入密碼跳過登入");
                lib.ShowErrorBox(new object[] { "SpeedyII未輸入密碼跳過登入" });
                return;
            }
            FOrderConnection.Logon(id, pwd, acc, AlroLio.ConnectionTypeEnum.Order, loginMod);
            Logger.TraceLog("SpeedyII登入 id " + id + " acc " + acc);
        }

        /// <summary>
        /// Reconnect counter. Each successful logon resets it to 1 and each disconnect increments
        /// it; _OnDisconnected uses it to pick the delay and to stop retrying.
        /// </summary>
        int count = 1;

        /// <summary>
        /// 登入結果
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Result"></param>
        /// <param name="ConnectionID"></param>
        private void _OnLogonReply(string Message, AlroLio.LogonResultEnum Result, int ConnectionID)
        {
            // On success it marks the connection as logged on, resets the duplicate and reconnect
            // counters, and requests report recovery with the arguments shown. On failure it only
            // logs and shows an error; nothing here retries.
            FConnectionID = ConnectionID;
            if (Result == AlroLio.LogonResultEnum.Success) // Logon succeeded
            {
                isConnected = true;
                FRecoverCount = 0;
                count = 1;
                Logger.TraceLog("SpeedyII登入成功, 連線:" + Message);
                //R: Get Report -> OnOrderReport, S: Get Session Report, B: Get all Report
                FOrderConnection.Recover("000000", RecoverTypeEnum.AfterClntOrdNo, RecoverMarketEnum.All);
            }
            else
            {
                isConnected = false;
                Logger.TraceLog("SpeedyII登入失敗, 連線:", ConnectionID, Message);
                lib.ShowErrorBox(new object[] { "SpeedyII登入失敗, 連線:", ConnectionID, Message });
            }
        }

        /// <summary>
        /// 30秒未下單則會發生斷線，自動連線，連線30次斷線則停止
        /// </summary>
        private void _OnDisconnected()
        {
            // Waits, then posts a new Connect through context, with a delay that grows with the
            // count. The 4th disconnect in a row (count 5) waits 18 s and the 14th (count 15)
            // waits 60 s. The 30th (count 31) gives up without reconnecting, and all other
            // disconnects wait 3 s. The sleep blocks the thread that raised the event.
            isConnected = false;
            // count++ is a post-increment, so the log shows the value before the increment and the
            // message box the value after, e.g. "重連1" in the log and "重連2次" on screen.
            Logger.TraceLog("SpeedyII斷線 重連" + count++);
            lib.ShowErrorBox(new object[] { "SpeedyII斷線 無法下單刪單 重連" + count + "次" });
            if (count == 5)
            {
                Logger.TraceLog("SpeedyII斷線 已重連5次失敗，請檢查網路是否正常");
                lib.ShowErrorBox(new object[] { "SpeedyII斷線 已重連5次失敗，請檢查網路是否正常" });
                Thread.Sleep(18000);
            }
            else if (count == 15)
            {
                Logger.TraceLog("SpeedyII斷線 已重連15次失敗，降低嘗試頻率");
                lib.ShowErrorBox(new object[] { "SpeedyII斷線 已重連15次失敗，降低嘗試頻率" });
                Thread.Sleep(60000);
            }
            else if (count > 30)
            {
                Logger.TraceLog("SpeedyII斷線 已重連30次失敗，因影響效能中止嘗試 請檢查網路/重開YMF/重開電腦");
                lib.ShowErrorBox(new object[] { "SpeedyII斷線 已重連30次失敗，因影響效能中止嘗試 請檢查網路/重開YMF/重開電腦" });
                return;
            }
            else
            {
                Thread.Sleep(3000);
            }
            // Posting through the plain SynchronizationContext runs Connect on a thread-pool
            // thread, not inside this event handler.
            context.Post((_) => { Logger.TraceLog("QualeniaComSpeedyII->_OnDisconnected->Connect()"); Connect(); }, null);
        }

        /// <summary>
        /// Stops the worker threads and detaches all five handlers. Removing a newly created
        /// delegate works because delegates for the same method and target compare equal. It
        /// disconnects only when logged on, then destroys the connection object.
        /// </summary>
        private void Disconnect()
        {
            StopASyncThread();

            FOrderConnection.OnConnected -= new AlroLio.IOrderConnectionEvents_OnConnectedEventHandler(_OnConnected);
            FOrderConnection.OnDisconnected -= new AlroLio.IOrderConnectionEvents_OnDisconnectedEventHandler(_OnDisconnected);
            FOrderConnection.OnLogonReply -= new AlroLio.IOrderConnectionEvents_OnLogonReplyEventHandler(_OnLogonReply);
            FOrderConnection.OnExecutionReport -= new AlroLio.IOrderConnectionEvents_OnExecutionReportEventHandler(FOrderConnection_OnExecutionReport);
            FOrderConnection.OnRecoverFinished -= new AlroLio.IOrderConnectionEvents_OnRecoverFinishedEventHandler(FOrderConnection_OnRecoverFinished);

            if (isConnected == true)
                FOrderConnection.Disconnect();
            FOrderConnection.Destroy();
        }

        /// <summary>
        /// Disconnects, pauses one second if FAPIStatus is not DisConnected, then calls Destroy
        /// again after the call inside Disconnect.
        /// </summary>
        private void StopAPI()
        {
            Console.WriteLine(" disconnect OrderConnection ...");
            Disconnect();
            if (FAPIStatus != emAPIStatus.DisConnected)
            {
                Thread.Sleep(1000);
            }
            FAPIStatus = emAPIStatus.DisConnected;

            FOrderConnection.Destroy();
        }
        #endregion
        /// <summary>
        /// 建構子
        /// </summary>
        /// <param name="ThreadID"></param>
        /// <param name="CallBackMethod"></param>
        /// <param name="FormInvoke"></param>
        /// <param name="swLog"></param>
        /// <param name="OrderHost"></param>
        /// <param name="queueOrderData"></param>
        public QualeniaComSpeedyII(string ThreadID
            , IQualeniaCom.CallBack CallBackMethod
            , Form FormInvoke
            , StreamWriter swLog
            , string OrderHost
            , Queue queueOrderData)
        {
            // Stores the base worker fields, reads configuration and credentials, creates and
            // configures the connection object with its event handlers, and starts the timeout and
            // report threads. The connection itself is opened later, by Process.
            Global.is國外使用Speedy下單 = true;
            thisThreadID = ThreadID;
            thisCallBackMethod = CallBackMethod;
            thisFormInvoke = FormInvoke;
            thisswLog = swLog;
            thisQueue = queueOrderData;
            thisOrderHost = OrderHost;
            // OrderHost must have the form "host:port". A missing colon throws
            // IndexOutOfRangeException, and a non-numeric port throws FormatException.
            hostIP = thisOrderHost.Split(':')[0];
            hostPort = Convert.ToInt32(thisOrderHost.Split(':')[1]);

            BrokerID = ByServer.Get("SpeedyII", "BrokerID");   //"F006999";
            ClearMemberID = ByServer.Get("SpeedyII", "ClearMemberID");   //"F006";

            arEvent = new System.Threading.AutoResetEvent(false);

            MyIpAddress = Global.LocalIp;

            // An empty server entry for this trader means the trader's own credentials with RQ
            // logon. Otherwise id and password are the first two comma-separated parts of the
            // entry, trimmed, with DMA logon, and acc keeps its default.
            string SpeedyID = ByServer.Get("SpeedyII", Global.Trader.Key);

            if (SpeedyID.Trim() == "")
            {
                id = Global.Trader.Id;
                pwd = Global.Trader.Pwd;
                acc = Global.Trader.Account;
                if (Global.Trader.Pwd == "")
                {
                    Logger.TraceLog("SpeedyII未輸入密碼跳過登入");
                    lib.ShowErrorBox(new object[] { "SpeedyII未輸入密碼跳過登入" });
                    // Returning here leaves FOrderConnection null and starts no threads. Connect
                    // later sees the same empty password and does nothing.
                    return;
                }
                loginMod = AlroLio.LogonTypeEnum.RQ;
            }
            else
            {
                id = SpeedyID.Split(',')[0].Trim();
                pwd = SpeedyID.Split(',')[1].Trim();
                loginMod = AlroLio.LogonTypeEnum.DMA;
            }

            // For example, channel "ABC" gives "999ABC" followed by the local IP text, then spaces
            // up to 50 characters. A longer result is not cut.
            userData = ("999" + Global.ChanncelType + MyIpAddress).PadRight(50, ' ');
            // StopAPI runs only when a connection object already exists.
            if (FOrderConnection != null)
            {
                StopAPI();
                FOrderConnection = null;
            }

            // All five handlers are attached before Create6, so they are in place before any
            // connection starts.
            FOrderConnection = new AlroLio.OrderConnection();
            FOrderConnection.OnConnected += new AlroLio.IOrderConnectionEvents_OnConnectedEventHandler(_OnConnected);
            FOrderConnection.OnDisconnected += new AlroLio.IOrderConnectionEvents_OnDisconnectedEventHandler(_OnDisconnected);
            FOrderConnection.OnLogonReply += new AlroLio.IOrderConnectionEvents_OnLogonReplyEventHandler(_OnLogonReply);
            FOrderConnection.OnExecutionReport += new AlroLio.IOrderConnectionEvents_OnExecutionReportEventHandler(FOrderConnection_OnExecutionReport);
            FOrderConnection.OnRecoverFinished += new AlroLio.IOrderConnectionEvents_OnRecoverFinishedEventHandler(FOrderConnection_OnRecoverFinished);


            string errMsg = "";
            // The errMsg text from Create6 is logged after the settings below are applied.
            FOrderConnection.Create6("OrderClient@" + Dns.GetHostName(), APIEnum.ConnectionService, "LICENSE=YOUR_LICENSE_KEY", true, out errMsg);

            // One debug log file per calendar day, for example BRIVATIX.SpeedyII.2024_3_7.log. Month
            // and day are not zero-padded.
            string FilePath = "BRIVATIX.SpeedyII." + DateTime.Now.Date.Year.ToString() + "_" + DateTime.Now.Date.Month.ToString() + "_" + DateTime.Now.Date.Day.ToString() + ".log";
            FOrderConnection.SetDebugLog(FilePath);
            // The broker ID is set for the Futures market only. The clearing member, Unicode
            // messages, the sell side, new futures symbols and the pending-new acknowledgement
            // setting follow.
            FOrderConnection.SetBrokerID(AlroLio.MarketEnum.Futures, BrokerID);
            FOrderConnection.ClearMemberID = ClearMemberID;
            FOrderConnection.SetLanguage(AlroLio.MessageLanguageEnum.Unicode);
            FOrderConnection.AddSellSide(AlroLio.SellSideTypeEnum.TwStockOnly);
            FOrderConnection.UseNewFuturesSymbol = true;            // 以中經碼為商品代號
            FOrderConnection.EnablePandingNewAck = false;               //非交易所訊息

            Logger.TraceLog("SpeedyII建立連線訊息 ", errMsg);


            // The timeout watchdog runs at below-normal priority. Neither thread is a background
            // thread, so both keep running until StopASyncThread aborts them.
            CheckTimeOutThread = new Thread(new ThreadStart(CheckTimeOut));        //啟動IOThread
            CheckTimeOutThread.Priority = ThreadPriority.BelowNormal;
            CheckTimeOutThread.Start();

            // The event is created before the report thread starts, because ReportDataThread waits
            // on it and the report handlers set it.
            CallBackResetEvent = new AutoResetEvent(false);
            CallBackThread = new Thread(new ThreadStart(ReportDataThread));   //須於委託後回補資訊的Thread
            CallBackThread.Start();
        }
    }
}
