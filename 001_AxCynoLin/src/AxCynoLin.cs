/*
 * Declares one delegate type per event of the _DMelvoTraEvents interface, plus a sink class that
 * implements that interface. When the COM component calls a sink method, the method packs its
 * arguments into the matching event object and hands it to the owning AxMelvoTra control through
 * its RaiseOnOn method for that event. The sink keeps only a reference to that control, set once
 * in the constructor, and every callback goes through it. Prices, quantities and times arrive as
 * strings and are passed along unchanged, with no parsing or checks here.
 */
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace AxCynoLin
{
	#region _DMelvoTraEvents_OnMktStatusChangeEvent delegate
	/// <summary>
	/// Every delegate here has the same shape. The sender is the AxMelvoTra control, and the second
	/// argument is the event object built by the sink method of the same name, so a handler must
	/// match the delegate for its event exactly.
	/// </summary>
	public delegate void _DMelvoTraEvents_OnMktStatusChangeEventHandler(object sender, _DMelvoTraEvents_OnMktStatusChangeEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnRegErrorEvent delegate
	public delegate void _DMelvoTraEvents_OnRegErrorEventHandler(object sender, _DMelvoTraEvents_OnRegErrorEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnGetMktDataEvent delegate
	public delegate void _DMelvoTraEvents_OnGetMktDataEventHandler(object sender, _DMelvoTraEvents_OnGetMktDataEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnGetMktQuoteEvent delegate
	public delegate void _DMelvoTraEvents_OnGetMktQuoteEventHandler(object sender, _DMelvoTraEvents_OnGetMktQuoteEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnGetMktAllEvent delegate
	public delegate void _DMelvoTraEvents_OnGetMktAllEventHandler(object sender, _DMelvoTraEvents_OnGetMktAllEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnGetDelayCloseEvent delegate
	public delegate void _DMelvoTraEvents_OnGetDelayCloseEventHandler(object sender, _DMelvoTraEvents_OnGetDelayCloseEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnGetBreakResumeEvent delegate
	public delegate void _DMelvoTraEvents_OnGetBreakResumeEventHandler(object sender, _DMelvoTraEvents_OnGetBreakResumeEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnGetTradeStatusEvent delegate
	public delegate void _DMelvoTraEvents_OnGetTradeStatusEventHandler(object sender, _DMelvoTraEvents_OnGetTradeStatusEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnTickRegErrorEvent delegate
	public delegate void _DMelvoTraEvents_OnTickRegErrorEventHandler(object sender, _DMelvoTraEvents_OnTickRegErrorEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnGetTickDataEvent delegate
	public delegate void _DMelvoTraEvents_OnGetTickDataEventHandler(object sender, _DMelvoTraEvents_OnGetTickDataEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnTickRangeDataErrorEvent delegate
	public delegate void _DMelvoTraEvents_OnTickRangeDataErrorEventHandler(object sender, _DMelvoTraEvents_OnTickRangeDataErrorEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnGetTickRangeDataEvent delegate
	public delegate void _DMelvoTraEvents_OnGetTickRangeDataEventHandler(object sender, _DMelvoTraEvents_OnGetTickRangeDataEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnGetTimePackEvent delegate
	public delegate void _DMelvoTraEvents_OnGetTimePackEventHandler(object sender, _DMelvoTraEvents_OnGetTimePackEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnGetDelayOpenEvent delegate
	public delegate void _DMelvoTraEvents_OnGetDelayOpenEventHandler(object sender, _DMelvoTraEvents_OnGetDelayOpenEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnGetFutStatusEvent delegate
	public delegate void _DMelvoTraEvents_OnGetFutStatusEventHandler(object sender, _DMelvoTraEvents_OnGetFutStatusEvent e);
	#endregion
	
	#region _DMelvoTraEvents_OnGetLimitChangeEvent delegate
	public delegate void _DMelvoTraEvents_OnGetLimitChangeEventHandler(object sender, _DMelvoTraEvents_OnGetLimitChangeEvent e);
	#endregion
	
	/// <summary>
	/// Event sink for the component's _DMelvoTraEvents source interface. ClassInterfaceType.None
	/// keeps COM from generating a class interface, so COM reaches this object only through the
	/// event interface it implements. Each method forwards one event to the owning control.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxMelvoTraEventMulticaster : CynoLin._DMelvoTraEvents
	{
		/// <summary>
		/// The control that receives every forwarded event. It is the only state the sink keeps,
		/// and it is also the sender of each raised event.
		/// </summary>
		private AxMelvoTra parent;
		
		/// <summary>
		/// The parent is stored without a null check, so a null argument shows up only when the
		/// first callback runs and dereferences it.
		/// </summary>
		public AxMelvoTraEventMulticaster(AxMelvoTra parent)
		{
			this.parent = parent;
		}
		
		/// <summary>
		/// Each callback is virtual, so a subclass can override it to inspect or drop an event. An
		/// override that does not call the base method keeps the event from reaching the control's
		/// handlers.
		/// </summary>
		public virtual void OnMktStatusChange(int status, string msg, int reqType)
		{
			_DMelvoTraEvents_OnMktStatusChangeEvent e = new _DMelvoTraEvents_OnMktStatusChangeEvent(status, msg, reqType);
			// Passing parent rather than this as the sender means handlers see the control, not
			// the sink.
			parent.RaiseOnOnMktStatusChange(parent, e);
		}
		
		/// <summary>
		/// The error code and update mode are forwarded as raw integers, and no translation into
		/// messages happens here.
		/// </summary>
		public virtual void OnRegError(string symbol, int updmode, int errCode, int reqType)
		{
			_DMelvoTraEvents_OnRegErrorEvent e = new _DMelvoTraEvents_OnRegErrorEvent(symbol, updmode, errCode, reqType);
			parent.RaiseOnOnRegError(parent, e);
		}
		
		/// <summary>
		/// Quantity and price arrive as strings and stay strings, so any numeric parsing, and any
		/// failure on malformed text, falls to the handler.
		/// </summary>
		public virtual void OnGetMktData(string priType, string symbol, string qty, string pri, int reqType)
		{
			_DMelvoTraEvents_OnGetMktDataEvent e = new _DMelvoTraEvents_OnGetMktDataEvent(priType, symbol, qty, pri, reqType);
			parent.RaiseOnOnGetMktData(parent, e);
		}
		
		public virtual void OnGetMktQuote(string symbol, string disClosure, string duration, int reqType)
		{
			_DMelvoTraEvents_OnGetMktQuoteEvent e = new _DMelvoTraEvents_OnGetMktQuoteEvent(symbol, disClosure, duration, reqType);
			parent.RaiseOnOnGetMktQuote(parent, e);
		}
		
		/// <summary>
		/// This is the full snapshot for one symbol: 19 strings plus reqType. Their order here must
		/// match the order of the _DMelvoTraEvents_OnGetMktAllEvent constructor, because the
		/// compiler cannot catch two string fields being swapped.
		/// </summary>
		public virtual void OnGetMktAll(string symbol, string refPri, string openPri, string highPri, string lowPri, string upPri, string dnPri, string matchTime, string matchPri, string matchQty, string tolMatchQty, string bestBuyQty, string bestBuyPri, string bestSellQty, string bestSellPri, string fDBPri, string fDBQty, string fDSPri, string fDSQty, int reqType)
		{
			_DMelvoTraEvents_OnGetMktAllEvent e = new _DMelvoTraEvents_OnGetMktAllEvent(symbol, refPri, openPri, highPri, lowPri, upPri, dnPri, matchTime, matchPri, matchQty, tolMatchQty, bestBuyQty, bestBuyPri, bestSellQty, bestSellPri, fDBPri, fDBQty, fDSPri, fDSQty, reqType);
			parent.RaiseOnOnGetMktAll(parent, e);
		}
		
		public virtual void OnGetDelayClose(string symbol, string delayClose, int reqType)
		{
			_DMelvoTraEvents_OnGetDelayCloseEvent e = new _DMelvoTraEvents_OnGetDelayCloseEvent(symbol, delayClose, reqType);
			parent.RaiseOnOnGetDelayClose(parent, e);
		}
		
		public virtual void OnGetBreakResume(string symbol, string breakTime, string resumeTime, int reqType)
		{
			_DMelvoTraEvents_OnGetBreakResumeEvent e = new _DMelvoTraEvents_OnGetBreakResumeEvent(symbol, breakTime, resumeTime, reqType);
			parent.RaiseOnOnGetBreakResume(parent, e);
		}
		
		public virtual void OnGetTradeStatus(string symbol, string tradeStatus, int reqType)
		{
			_DMelvoTraEvents_OnGetTradeStatusEvent e = new _DMelvoTraEvents_OnGetTradeStatusEvent(symbol, tradeStatus, reqType);
			parent.RaiseOnOnGetTradeStatus(parent, e);
		}
		
		/// <summary>
		/// The tick callbacks use prefixed parameter names, but their arguments are still mapped
		/// purely by position into the event object.
		/// </summary>
		public virtual void OnTickRegError(string strSymbol, int lMode, int lErrCode, int reqType)
		{
			_DMelvoTraEvents_OnTickRegErrorEvent e = new _DMelvoTraEvents_OnTickRegErrorEvent(strSymbol, lMode, lErrCode, reqType);
			parent.RaiseOnOnTickRegError(parent, e);
		}
		
		public virtual void OnGetTickData(string strSymbol, string strTickSn, string strMatchTime, string strBuyPri, string strSellPri, string strMatchPri, string strMatchQty, string strTolMatQty, string strMatchAmt, string strTolMatAmt, int reqType)
		{
			// Ten strings precede reqType here, so the same positional matching applies as for the
			// full snapshot. Swapping two of them would still compile and would silently mislabel
			// the values.
			_DMelvoTraEvents_OnGetTickDataEvent e = new _DMelvoTraEvents_OnGetTickDataEvent(strSymbol, strTickSn, strMatchTime, strBuyPri, strSellPri, strMatchPri, strMatchQty, strTolMatQty, strMatchAmt, strTolMatAmt, reqType);
			parent.RaiseOnOnGetTickData(parent, e);
		}
		
		public virtual void OnTickRangeDataError(string strSymbol, int lErrCode, int reqType)
		{
			// Like the other error callbacks, this one forwards the code as an integer and raises
			// an ordinary event instead of throwing. Callers learn of the failure only if they
			// subscribe.
			_DMelvoTraEvents_OnTickRangeDataErrorEvent e = new _DMelvoTraEvents_OnTickRangeDataErrorEvent(strSymbol, lErrCode, reqType);
			parent.RaiseOnOnTickRangeDataError(parent, e);
		}
		
		public virtual void OnGetTickRangeData(string strSymbol, string strStartTime, string strEndTime, string strTolMatQty, string strTolMatAmt, int reqType)
		{
			// The start time, end time and totals are forwarded as received, and the sink does not
			// check that the start comes before the end.
			_DMelvoTraEvents_OnGetTickRangeDataEvent e = new _DMelvoTraEvents_OnGetTickRangeDataEvent(strSymbol, strStartTime, strEndTime, strTolMatQty, strTolMatAmt, reqType);
			parent.RaiseOnOnGetTickRangeData(parent, e);
		}
		
		public virtual void OnGetTimePack(string strTradeType, string strTime, int reqType)
		{
			// The trade type and time stay strings, and reqType passes through unchanged, as in
			// every other callback.
			_DMelvoTraEvents_OnGetTimePackEvent e = new _DMelvoTraEvents_OnGetTimePackEvent(strTradeType, strTime, reqType);
			parent.RaiseOnOnGetTimePack(parent, e);
		}
		
		public virtual void OnGetDelayOpen(string symbol, string delayOpen, int reqType)
		{
			_DMelvoTraEvents_OnGetDelayOpenEvent e = new _DMelvoTraEvents_OnGetDelayOpenEvent(symbol, delayOpen, reqType);
			parent.RaiseOnOnGetDelayOpen(parent, e);
		}
		
		public virtual void OnGetFutStatus(string symbol, string functionCode, string breakTime, string startTime, string reopenTime, int reqType)
		{
			// Five strings plus reqType are forwarded in their declared order. Every callback in
			// this class follows the same two steps: build the event object, then raise it on the
			// parent.
			_DMelvoTraEvents_OnGetFutStatusEvent e = new _DMelvoTraEvents_OnGetFutStatusEvent(symbol, functionCode, breakTime, startTime, reopenTime, reqType);
			parent.RaiseOnOnGetFutStatus(parent, e);
		}
		
		public virtual void OnGetLimitChange(string symbol, string functionCode, string statusTime, string level, string expandType, int reqType)
		{
			_DMelvoTraEvents_OnGetLimitChangeEvent e = new _DMelvoTraEvents_OnGetLimitChangeEvent(symbol, functionCode, statusTime, level, expandType, reqType);
			// The raise call runs directly on whatever thread invoked the callback, and the sink
			// does no thread marshalling of its own.
			parent.RaiseOnOnGetLimitChange(parent, e);
		}
	}
}
