/*
 * Wraps a market-data ActiveX control as a Windows Forms AxHost. Each public method checks the ocx
 * field and forwards its arguments unchanged, covering logon, connection, quote and tick
 * registration, tick range queries, time packs and logging settings. The constructor builds an
 * event multicaster and a MelvoTraOcx.MelvoTraControl that receives it, so ocx can take calls
 * before any window exists. AttachInterfaces may later swap in the object from GetOcx, and
 * CreateHandle and SetVisibleCore swallow specific exceptions so the control can live without a
 * window. The internal RaiseOnOn methods fire the matching public events, whose data travels in
 * the plain event classes at the end.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxCynoLin
{
    /// <summary>
    /// 這個類別所包裝的 OLE 控制項
    /// </summary>
    [AxHost.ClsidAttribute("{8e7fb42a-1137-467e-98c6-830c9b02ea82}")]
    [DefaultEventAttribute("OnMktStatusChange")]
    [DesignTimeVisibleAttribute(true)]
    public class AxMelvoTra : AxHost
    {
        /// <summary>
        /// Receives every forwarded call. It is set in the constructor and may be replaced in
        /// AttachInterfaces; every public method throws InvalidActiveXStateException while it is
        /// null.
        /// </summary>
        private CynoLin._DMelvoTra ocx = null;
        /// <summary>
        /// Created in the constructor and handed to the control object there. CreateSink later
        /// assigns a new instance and connects that one, while the control built in the constructor
        /// keeps a reference to the first.
        /// </summary>
        private AxMelvoTraEventMulticaster eventMulticaster;
        /// <summary>
        /// Stays null until CreateSink connects successfully. DetachSink's catch absorbs any
        /// failure of Disconnect, including the case where no cookie was ever set.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// The base class receives the same class id as the ClsidAttribute above, written without
        /// braces.
        /// </summary>
        public AxMelvoTra() : base("8e7fb42a-1137-467e-98c6-830c9b02ea82")
        {
            // Registers AboutBox with AxHost so its about-box request reaches the method below,
            // which forwards to ocx.
            SetAboutBoxDelegate(new AboutBoxDelegate(AboutBox));
            // Mono creates no ActiveX control, so AttachInterfaces never sets ocx: the calls reach
            // the managed stand-in of the control (stubs/MelvoTraOcx) until a real one attaches.
            eventMulticaster = new AxMelvoTraEventMulticaster(this);
            // The multicaster must exist before this line, or the control object would be built
            // with a null reference.
            ocx = new MelvoTraOcx.MelvoTraControl(eventMulticaster);
        }

        #region 事件動作

        /// <summary>
        /// MktStatus發生變化時通知
        /// </summary>
        public event _DMelvoTraEvents_OnMktStatusChangeEventHandler OnMktStatusChange;

        /// <summary>
        /// 註冊、回補訊息
        /// </summary>
        public event _DMelvoTraEvents_OnRegErrorEventHandler OnRegError;

        /// <summary>
        /// Raised by RaiseOnOnGetMktData, with the price type, symbol, quantity and price as
        /// strings plus reqType.
        /// </summary>
        public event _DMelvoTraEvents_OnGetMktDataEventHandler OnGetMktData;

        public event _DMelvoTraEvents_OnGetMktQuoteEventHandler OnGetMktQuote;

        /// <summary>
        /// Raised by RaiseOnOnGetMktAll with the full quote snapshot described by
        /// _DMelvoTraEvents_OnGetMktAllEvent.
        /// </summary>
        public event _DMelvoTraEvents_OnGetMktAllEventHandler OnGetMktAll;

        public event _DMelvoTraEvents_OnGetDelayCloseEventHandler OnGetDelayClose;

        public event _DMelvoTraEvents_OnGetBreakResumeEventHandler OnGetBreakResume;

        public event _DMelvoTraEvents_OnGetTradeStatusEventHandler OnGetTradeStatus;

        public event _DMelvoTraEvents_OnTickRegErrorEventHandler OnTickRegError;

        /// <summary>
        /// Raised by RaiseOnOnGetTickData, with one tick's fields held in
        /// _DMelvoTraEvents_OnGetTickDataEvent.
        /// </summary>
        public event _DMelvoTraEvents_OnGetTickDataEventHandler OnGetTickData;

        public event _DMelvoTraEvents_OnTickRangeDataErrorEventHandler OnTickRangeDataError;

        /// <summary>
        /// Raised by RaiseOnOnGetTickRangeData with the totals for a time window, as held in
        /// _DMelvoTraEvents_OnGetTickRangeDataEvent.
        /// </summary>
        public event _DMelvoTraEvents_OnGetTickRangeDataEventHandler OnGetTickRangeData;

        public event _DMelvoTraEvents_OnGetTimePackEventHandler OnGetTimePack;

        public event _DMelvoTraEvents_OnGetDelayOpenEventHandler OnGetDelayOpen;

        public event _DMelvoTraEvents_OnGetFutStatusEventHandler OnGetFutStatus;

        public event _DMelvoTraEvents_OnGetLimitChangeEventHandler OnGetLimitChange;

        #endregion

        #region 方法

        /// <summary>
        /// 關於
        /// </summary>
        public virtual void AboutBox()
        {
            // Every method in this region uses the same guard, naming itself and MethodInvoke.
            // Because the constructor assigns ocx, it can only become null later, when
            // AttachInterfaces stores a null result from GetOcx.
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.AboutBox();
        }

        /// <summary>
        /// 登入後才可以QUOTE行情
        /// </summary>
        /// <param name="reqType">
		/// 請求碼
        ///</param>
        public virtual void SetMktLogon(string user, string pass, string ip, string port, int reqType)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("SetMktLogon", AxHost.ActiveXInvokeKind.MethodInvoke);
            // The credentials, address and port pass through as strings with no checking here, so
            // any validation or failure comes from the control.
            ocx.SetMktLogon(user, pass, ip, port, reqType);
        }

        /// <summary>
        /// 連線上線
        /// </summary>
        /// <param name="reqType">
		/// 請求碼
        ///</param>
        public virtual void SetMktConnection(string user, string ip, string port, int reqType)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("SetMktConnection", AxHost.ActiveXInvokeKind.MethodInvoke);
            // Same pass-through as SetMktLogon, without a password argument.
            ocx.SetMktConnection(user, ip, port, reqType);
        }

        /// <summary>
        /// 註冊選定之商品代碼的行情
        /// </summary>
        /// <param name="updmode">
        /// 註冊模式
        /// U: 更新(Update)
        /// NU: 未更新(Not Update)
        /// F: 第一次更新(First update, not contain Level 5 price/qty fields)
        /// L: 最後一次更新(Last update, not contain Level 5 price/qty fields)
        /// 多模式以“;”分隔(如:U;L)。
        /// 請見“註冊類型備考”</param>
        /// <param name="reqType">
		/// 請求碼
        ///</param>
        public virtual int AddMktReg(string symbol, string updmode, int reqType)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("AddMktReg", AxHost.ActiveXInvokeKind.MethodInvoke);
            // The int result comes straight from the control. This wrapper gives the code no
            // meaning and does not test it.
            int retVal = ocx.AddMktReg(symbol, updmode, reqType);
            return retVal;
        }

        /// <summary>
        /// 註銷選定之商品代碼的行情
        /// </summary>
        /// <param name="reqType">
		/// 請求碼
        ///</param>
        public virtual int DelMktReg(string symbol, int reqType)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("DelMktReg", AxHost.ActiveXInvokeKind.MethodInvoke);
            // Returns the control's result unchanged, as AddMktReg does.
            int retVal = ocx.DelMktReg(symbol, reqType);
            return retVal;
        }

        /// <summary>
        /// 不輸出Log,只有錯誤訊息輸出
        /// </summary>
        public virtual void SetLog(int __MIDL___DMelvoTra0000, int __MIDL___DMelvoTra0001)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("SetLog", AxHost.ActiveXInvokeKind.MethodInvoke);
            // Both ints are forwarded in order under the parameter names they carry here. No range
            // is enforced at this layer.
            ocx.SetLog(__MIDL___DMelvoTra0000, __MIDL___DMelvoTra0001);
        }

        /// <summary>
        /// 輸出詳細資訊
        /// </summary>
        public virtual void SetDetailLog(int __MIDL___DMelvoTra0002, int __MIDL___DMelvoTra0003)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("SetDetailLog", AxHost.ActiveXInvokeKind.MethodInvoke);
            // Forwarded the same way as SetLog.
            ocx.SetDetailLog(__MIDL___DMelvoTra0002, __MIDL___DMelvoTra0003);
        }

        /// <summary>
        /// 設定斷線後自動上線時間
        /// </summary>
        public virtual void SetConnectionTimeOutSec(int __MIDL___DMelvoTra0004, int __MIDL___DMelvoTra0005)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("SetConnectionTimeOutSec", AxHost.ActiveXInvokeKind.MethodInvoke);
            // The two values reach the control unchanged; any unit or limit is applied there.
            ocx.SetConnectionTimeOutSec(__MIDL___DMelvoTra0004, __MIDL___DMelvoTra0005);
        }

        /// <summary>
        /// Same shape as AddMktReg, with the symbol and update mode forwarded for tick
        /// registration.
        /// </summary>
        public virtual int AddTickReg(string strSymbol, string updmode, int reqType)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("AddTickReg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int retVal = ocx.AddTickReg(strSymbol, updmode, reqType);
            return retVal;
        }

        /// <summary>
        /// Mirrors DelMktReg for tick registrations.
        /// </summary>
        public virtual int DelTickReg(string symbol, int reqType)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("DelTickReg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int retVal = ocx.DelTickReg(symbol, reqType);
            return retVal;
        }

        /// <summary>
        /// The start and end times are forwarded as strings without parsing, so their format is
        /// checked only by the control, if at all.
        /// </summary>
        public virtual int GetTickRangeData(string strSymbol, string strStartTime, string strEndTime, int reqType)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("GetTickRangeData", AxHost.ActiveXInvokeKind.MethodInvoke);
            int retVal = ocx.GetTickRangeData(strSymbol, strStartTime, strEndTime, reqType);
            return retVal;
        }

        /// <summary>
        /// Same arguments and pass-through as AddMktReg; the difference lies only in which control
        /// method is called.
        /// </summary>
        public virtual int AddMktRegLimit(string symbol, string updmode, int reqType)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("AddMktRegLimit", AxHost.ActiveXInvokeKind.MethodInvoke);
            int retVal = ocx.AddMktRegLimit(symbol, updmode, reqType);
            return retVal;
        }

        /// <summary>
        /// Same arguments and pass-through as AddTickReg, calling the control's limit variant.
        /// </summary>
        public virtual int AddTickRegLimit(string strSymbol, string updmode, int reqType)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("AddTickRegLimit", AxHost.ActiveXInvokeKind.MethodInvoke);
            int retVal = ocx.AddTickRegLimit(strSymbol, updmode, reqType);
            return retVal;
        }

        /// <summary>
        /// Has no return value, so any outcome can only reach the caller through an event or an
        /// exception from the control.
        /// </summary>
        public virtual void SetSendTimePack(string strTradeType, string strStatus, int reqType)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("SetSendTimePack", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetSendTimePack(strTradeType, strStatus, reqType);
        }

        #endregion

        #region 綁定

        /// <summary>
        /// AxHost calls this to hook up events. The connection point type is
        /// CynoLin._DMelvoTraEvents on the current ocx. Any exception is swallowed, so a failed
        /// connection leaves cookie as it was and raises nothing.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                eventMulticaster = new AxMelvoTraEventMulticaster(this);
                // ConnectionPointCookie throws if ocx exposes no matching connection point. The
                // empty catch below absorbs that.
                cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(CynoLin._DMelvoTraEvents));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Undoes CreateSink. The empty catch lets teardown continue when the cookie is null or the
        /// disconnect fails.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mono's AxHost creates no ActiveX window and throws NotSupportedException; the control
        /// then stays without a window and its calls go to the stand-in set in the constructor.
        /// </summary>
        protected override void CreateHandle()
        {
            try
            {
                // Only NotSupportedException is absorbed here; any other exception from the base
                // still propagates.
                base.CreateHandle();
            }
            catch (NotSupportedException)
            {
            }
        }

        /// <summary>
        /// Mono's AxHost implements no visibility change (NotImplementedException); without a
        /// window there is nothing to show or hide.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            try
            {
                // Only NotImplementedException is swallowed, so other failures in the base still
                // surface.
                base.SetVisibleCore(value);
            }
            catch (NotImplementedException)
            {
            }
        }

        /// <summary>
        /// AxHost calls this once the ActiveX instance exists. If GetOcx returns an object without
        /// the interface, the cast throws and ocx keeps its constructor value. If it returns null,
        /// ocx becomes null and every forwarding method throws.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                ocx = (CynoLin._DMelvoTra)this.GetOcx();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 觸發事件

        /// <summary>
        /// 觸發OnMktStatusChange事件
        /// </summary>
        internal void RaiseOnOnMktStatusChange(object sender, _DMelvoTraEvents_OnMktStatusChangeEvent e)
        {
            // Checking for null first skips the call when nothing is subscribed. Every RaiseOnOn
            // method below follows this pattern and passes sender and e through unchanged.
            if (OnMktStatusChange != null) OnMktStatusChange(sender, e);
        }

        /// <summary>
        /// 觸發OnRegError事件
        /// </summary>
        internal void RaiseOnOnRegError(object sender, _DMelvoTraEvents_OnRegErrorEvent e)
        {
            // Same pattern as RaiseOnOnMktStatusChange.
            if (OnRegError != null) OnRegError(sender, e);
        }

        /// <summary>
        /// 觸發OnGetMktData事件
        /// </summary>
        internal void RaiseOnOnGetMktData(object sender, _DMelvoTraEvents_OnGetMktDataEvent e)
        {
            if (OnGetMktData != null) OnGetMktData(sender, e);
        }

        /// <summary>
        /// 觸發OnGetMktQuote事件
        /// </summary>
        internal void RaiseOnOnGetMktQuote(object sender, _DMelvoTraEvents_OnGetMktQuoteEvent e)
        {
            // Subscribers get the same event object, so a handler that changes its public fields
            // affects the handlers after it.
            if (OnGetMktQuote != null) OnGetMktQuote(sender, e);
        }

        /// <summary>
        /// 觸發OnGetMktAll事件
        /// </summary>
        internal void RaiseOnOnGetMktAll(object sender, _DMelvoTraEvents_OnGetMktAllEvent e)
        {
            // Passes the snapshot object through without copying it.
            if (OnGetMktAll != null) OnGetMktAll(sender, e);
        }

        /// <summary>
        /// 觸發OnGetDelayClose事件
        /// </summary>
        internal void RaiseOnOnGetDelayClose(object sender, _DMelvoTraEvents_OnGetDelayCloseEvent e)
        {
            if (OnGetDelayClose != null) OnGetDelayClose(sender, e);
        }

        /// <summary>
        /// 觸發OnGetBreakResume事件
        /// </summary>
        internal void RaiseOnOnGetBreakResume(object sender, _DMelvoTraEvents_OnGetBreakResumeEvent e)
        {
            if (OnGetBreakResume != null) OnGetBreakResume(sender, e);
        }

        /// <summary>
        /// 觸發OnGetTradeStatus事件
        /// </summary>
        internal void RaiseOnOnGetTradeStatus(object sender, _DMelvoTraEvents_OnGetTradeStatusEvent e)
        {
            if (OnGetTradeStatus != null) OnGetTradeStatus(sender, e);
        }

        /// <summary>
        /// 觸發OnTickRegError事件
        /// </summary>
        internal void RaiseOnOnTickRegError(object sender, _DMelvoTraEvents_OnTickRegErrorEvent e)
        {
            if (OnTickRegError != null) OnTickRegError(sender, e);
        }

        /// <summary>
        /// 觸發OnGetTickData事件
        /// </summary>
        internal void RaiseOnOnGetTickData(object sender, _DMelvoTraEvents_OnGetTickDataEvent e)
        {
            // Same null-checked dispatch, used for tick data.
            if (OnGetTickData != null) OnGetTickData(sender, e);
        }

        /// <summary>
        /// 觸發OnTickRangeDataError事件
        /// </summary>
        internal void RaiseOnOnTickRangeDataError(object sender, _DMelvoTraEvents_OnTickRangeDataErrorEvent e)
        {
            if (OnTickRangeDataError != null) OnTickRangeDataError(sender, e);
        }

        /// <summary>
        /// 觸發OnGetTickRangeData事件
        /// </summary>
        internal void RaiseOnOnGetTickRangeData(object sender, _DMelvoTraEvents_OnGetTickRangeDataEvent e)
        {
            // Same null-checked dispatch, used for tick range results.
            if (OnGetTickRangeData != null) OnGetTickRangeData(sender, e);
        }

        /// <summary>
        /// 觸發OnGetTimePack事件
        /// </summary>
        internal void RaiseOnOnGetTimePack(object sender, _DMelvoTraEvents_OnGetTimePackEvent e)
        {
            if (OnGetTimePack != null) OnGetTimePack(sender, e);
        }

        /// <summary>
        /// 觸發OnGetDelayOpen事件
        /// </summary>
        internal void RaiseOnOnGetDelayOpen(object sender, _DMelvoTraEvents_OnGetDelayOpenEvent e)
        {
            if (OnGetDelayOpen != null) OnGetDelayOpen(sender, e);
        }

        /// <summary>
        /// 觸發OnGetFutStatus事件
        /// </summary>
        internal void RaiseOnOnGetFutStatus(object sender, _DMelvoTraEvents_OnGetFutStatusEvent e)
        {
            // Same null-checked dispatch as the other raise methods.
            if (OnGetFutStatus != null) OnGetFutStatus(sender, e);
        }

        /// <summary>
        /// 觸發OnGetLimitChange事件
        /// </summary>
        internal void RaiseOnOnGetLimitChange(object sender, _DMelvoTraEvents_OnGetLimitChangeEvent e)
        {
            // Same pattern for the limit-change event.
            if (OnGetLimitChange != null) OnGetLimitChange(sender, e);
        }

        #endregion
    }
    #region 托管後事件類別

    /// <summary>
    /// Each event class below is a mutable holder with public fields, each copied once from its
    /// constructor argument, and each ends with an int reqType.
    /// </summary>
    public class _DMelvoTraEvents_OnMktStatusChangeEvent
    {
        public int status;
        public string msg;
        public int reqType;

        public _DMelvoTraEvents_OnMktStatusChangeEvent(int status, string msg, int reqType)
        {
            this.status = status;
            this.msg = msg;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// Unlike the string updmode taken by AddMktReg, updmode arrives here as an int.
    /// </summary>
    public class _DMelvoTraEvents_OnRegErrorEvent
    {
        public string symbol;
        public int updmode;
        public int errCode;
        public int reqType;

        public _DMelvoTraEvents_OnRegErrorEvent(string symbol, int updmode, int errCode, int reqType)
        {
            this.symbol = symbol;
            this.updmode = updmode;
            this.errCode = errCode;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// Price and quantity arrive as strings, so any numeric parsing, and its failure handling, is
    /// up to the handler.
    /// </summary>
    public class _DMelvoTraEvents_OnGetMktDataEvent
    {
        public string priType;
        public string symbol;
        public string qty;
        public string pri;
        public int reqType;

        public _DMelvoTraEvents_OnGetMktDataEvent(string priType, string symbol, string qty, string pri, int reqType)
        {
            this.priType = priType;
            this.symbol = symbol;
            this.qty = qty;
            this.pri = pri;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// All values except reqType are strings passed through without conversion.
    /// </summary>
    public class _DMelvoTraEvents_OnGetMktQuoteEvent
    {
        public string symbol;
        public string disClosure;
        public string duration;
        public int reqType;

        public _DMelvoTraEvents_OnGetMktQuoteEvent(string symbol, string disClosure, string duration, int reqType)
        {
            this.symbol = symbol;
            this.disClosure = disClosure;
            this.duration = duration;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// Holds nineteen string fields plus reqType, assigned in constructor-parameter order. A caller
    /// that builds one positionally must keep that exact order, since mixing up adjacent price and
    /// quantity strings would not be caught by the compiler.
    /// </summary>
    public class _DMelvoTraEvents_OnGetMktAllEvent
    {
        public string symbol;
        public string refPri;
        public string openPri;
        public string highPri;
        public string lowPri;
        public string upPri;
        public string dnPri;
        public string matchTime;
        public string matchPri;
        public string matchQty;
        public string tolMatchQty;
        public string bestBuyQty;
        public string bestBuyPri;
        public string bestSellQty;
        public string bestSellPri;
        public string fDBPri;
        public string fDBQty;
        public string fDSPri;
        public string fDSQty;
        public int reqType;

        public _DMelvoTraEvents_OnGetMktAllEvent(string symbol, string refPri, string openPri, string highPri, string lowPri, string upPri, string dnPri, string matchTime, string matchPri, string matchQty, string tolMatchQty, string bestBuyQty, string bestBuyPri, string bestSellQty, string bestSellPri, string fDBPri, string fDBQty, string fDSPri, string fDSQty, int reqType)
        {
            this.symbol = symbol;
            this.refPri = refPri;
            this.openPri = openPri;
            this.highPri = highPri;
            this.lowPri = lowPri;
            this.upPri = upPri;
            this.dnPri = dnPri;
            this.matchTime = matchTime;
            this.matchPri = matchPri;
            this.matchQty = matchQty;
            this.tolMatchQty = tolMatchQty;
            this.bestBuyQty = bestBuyQty;
            this.bestBuyPri = bestBuyPri;
            this.bestSellQty = bestSellQty;
            this.bestSellPri = bestSellPri;
            this.fDBPri = fDBPri;
            this.fDBQty = fDBQty;
            this.fDSPri = fDSPri;
            this.fDSQty = fDSQty;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// Carries one symbol and one delayClose string, plus reqType.
    /// </summary>
    public class _DMelvoTraEvents_OnGetDelayCloseEvent
    {
        public string symbol;
        public string delayClose;
        public int reqType;

        public _DMelvoTraEvents_OnGetDelayCloseEvent(string symbol, string delayClose, int reqType)
        {
            this.symbol = symbol;
            this.delayClose = delayClose;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// The break and resume times are kept as raw strings.
    /// </summary>
    public class _DMelvoTraEvents_OnGetBreakResumeEvent
    {
        public string symbol;
        public string breakTime;
        public string resumeTime;
        public int reqType;

        public _DMelvoTraEvents_OnGetBreakResumeEvent(string symbol, string breakTime, string resumeTime, int reqType)
        {
            this.symbol = symbol;
            this.breakTime = breakTime;
            this.resumeTime = resumeTime;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// tradeStatus is kept as a string without interpretation.
    /// </summary>
    public class _DMelvoTraEvents_OnGetTradeStatusEvent
    {
        public string symbol;
        public string tradeStatus;
        public int reqType;

        public _DMelvoTraEvents_OnGetTradeStatusEvent(string symbol, string tradeStatus, int reqType)
        {
            this.symbol = symbol;
            this.tradeStatus = tradeStatus;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// The mode and error code arrive as ints here, unlike the string update mode passed to
    /// AddTickReg.
    /// </summary>
    public class _DMelvoTraEvents_OnTickRegErrorEvent
    {
        public string strSymbol;
        public int lMode;
        public int lErrCode;
        public int reqType;

        public _DMelvoTraEvents_OnTickRegErrorEvent(string strSymbol, int lMode, int lErrCode, int reqType)
        {
            this.strSymbol = strSymbol;
            this.lMode = lMode;
            this.lErrCode = lErrCode;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// Ten string fields plus reqType, copied in parameter order. The tick serial and the amounts
    /// stay strings, so ordering or summing them needs parsing first.
    /// </summary>
    public class _DMelvoTraEvents_OnGetTickDataEvent
    {
        public string strSymbol;
        public string strTickSn;
        public string strMatchTime;
        public string strBuyPri;
        public string strSellPri;
        public string strMatchPri;
        public string strMatchQty;
        public string strTolMatQty;
        public string strMatchAmt;
        public string strTolMatAmt;
        public int reqType;

        public _DMelvoTraEvents_OnGetTickDataEvent(string strSymbol, string strTickSn, string strMatchTime, string strBuyPri, string strSellPri, string strMatchPri, string strMatchQty, string strTolMatQty, string strMatchAmt, string strTolMatAmt, int reqType)
        {
            this.strSymbol = strSymbol;
            this.strTickSn = strTickSn;
            this.strMatchTime = strMatchTime;
            this.strBuyPri = strBuyPri;
            this.strSellPri = strSellPri;
            this.strMatchPri = strMatchPri;
            this.strMatchQty = strMatchQty;
            this.strTolMatQty = strTolMatQty;
            this.strMatchAmt = strMatchAmt;
            this.strTolMatAmt = strTolMatAmt;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// Holds only the symbol, an int error code and reqType.
    /// </summary>
    public class _DMelvoTraEvents_OnTickRangeDataErrorEvent
    {
        public string strSymbol;
        public int lErrCode;
        public int reqType;

        public _DMelvoTraEvents_OnTickRangeDataErrorEvent(string strSymbol, int lErrCode, int reqType)
        {
            this.strSymbol = strSymbol;
            this.lErrCode = lErrCode;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// Echoes the start and end times next to the totals for that window, so a handler can match
    /// the answer to its request.
    /// </summary>
    public class _DMelvoTraEvents_OnGetTickRangeDataEvent
    {
        public string strSymbol;
        public string strStartTime;
        public string strEndTime;
        public string strTolMatQty;
        public string strTolMatAmt;
        public int reqType;

        public _DMelvoTraEvents_OnGetTickRangeDataEvent(string strSymbol, string strStartTime, string strEndTime, string strTolMatQty, string strTolMatAmt, int reqType)
        {
            this.strSymbol = strSymbol;
            this.strStartTime = strStartTime;
            this.strEndTime = strEndTime;
            this.strTolMatQty = strTolMatQty;
            this.strTolMatAmt = strTolMatAmt;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// Pairs a trade type with a time string, both unparsed.
    /// </summary>
    public class _DMelvoTraEvents_OnGetTimePackEvent
    {
        public string strTradeType;
        public string strTime;
        public int reqType;

        public _DMelvoTraEvents_OnGetTimePackEvent(string strTradeType, string strTime, int reqType)
        {
            this.strTradeType = strTradeType;
            this.strTime = strTime;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// Mirrors _DMelvoTraEvents_OnGetDelayCloseEvent with a delayOpen string instead.
    /// </summary>
    public class _DMelvoTraEvents_OnGetDelayOpenEvent
    {
        public string symbol;
        public string delayOpen;
        public int reqType;

        public _DMelvoTraEvents_OnGetDelayOpenEvent(string symbol, string delayOpen, int reqType)
        {
            this.symbol = symbol;
            this.delayOpen = delayOpen;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// The function code and the three time values are kept as raw strings.
    /// </summary>
    public class _DMelvoTraEvents_OnGetFutStatusEvent
    {
        public string symbol;
        public string functionCode;
        public string breakTime;
        public string startTime;
        public string reopenTime;
        public int reqType;

        public _DMelvoTraEvents_OnGetFutStatusEvent(string symbol, string functionCode, string breakTime, string startTime, string reopenTime, int reqType)
        {
            this.symbol = symbol;
            this.functionCode = functionCode;
            this.breakTime = breakTime;
            this.startTime = startTime;
            this.reopenTime = reopenTime;
            this.reqType = reqType;
        }
    }

    /// <summary>
    /// level and expandType are strings; any comparison of levels must parse them first.
    /// </summary>
    public class _DMelvoTraEvents_OnGetLimitChangeEvent
    {
        public string symbol;
        public string functionCode;
        public string statusTime;
        public string level;
        public string expandType;
        public int reqType;

        public _DMelvoTraEvents_OnGetLimitChangeEvent(string symbol, string functionCode, string statusTime, string level, string expandType, int reqType)
        {
            this.symbol = symbol;
            this.functionCode = functionCode;
            this.statusTime = statusTime;
            this.level = level;
            this.expandType = expandType;
            this.reqType = reqType;
        }
    }

    #endregion
}
