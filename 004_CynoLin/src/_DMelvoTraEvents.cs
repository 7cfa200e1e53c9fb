/*
 * Declares the event side of the control: a dispatch interface of sixteen callbacks, IDs 1 to 16,
 * that the native object invokes on a sink. It also declares four delegate types whose parameter
 * lists copy four of those callbacks. Every callback ends with an int ReqType. Prices, quantities
 * and times all arrive as BSTR strings that a handler must parse itself, and only status, mode and
 * error codes come as ints. Arguments are matched by position, and most of them are strings. The
 * parameter order in each declaration therefore alone decides which value lands under which name.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CynoLin
{
	/// <summary>
	/// Matches OnGetBreakResume (ID 7) parameter for parameter. ComVisible(false) keeps this
	/// delegate type out of anything exported to COM.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DMelvoTraEvents_OnGetBreakResumeEventHandler([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string BreakTime, [MarshalAs(UnmanagedType.BStr)] string ResumeTime, int ReqType);

	/// <summary>
	/// Matches OnGetDelayClose (ID 6) exactly.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DMelvoTraEvents_OnGetDelayCloseEventHandler([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string DelayClose, int ReqType);

	/// <summary>
	/// Matches OnGetDelayOpen (ID 14), and it has the same shape as the DelayClose delegate. One
	/// method can be bound to both, yet the two delegate types remain distinct and cannot be
	/// converted into each other.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DMelvoTraEvents_OnGetDelayOpenEventHandler([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string DelayOpen, int ReqType);

	/// <summary>
	/// Matches OnGetFutStatus (ID 15): five strings and then ReqType.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DMelvoTraEvents_OnGetFutStatusEventHandler([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string FunctionCode, [MarshalAs(UnmanagedType.BStr)] string BreakTime, [MarshalAs(UnmanagedType.BStr)] string StartTime, [MarshalAs(UnmanagedType.BStr)] string ReopenTime, int ReqType);

	/// <summary>
	/// A sink is tied to the control's event source through this GUID, so changing it stops events
	/// from reaching managed handlers.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("E49166B8-9C1F-442E-A538-CD98E80CFCB1")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DMelvoTraEvents
	{
		/// <summary>
		/// Status is the only int payload besides ReqType, and the accompanying message comes as
		/// text.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(1)]
		void OnMktStatusChange(int Status, [MarshalAs(UnmanagedType.BStr)] string Msg, int ReqType);

		/// <summary>
		/// Both updmode and ErrCode arrive as ints, though AddMktReg sends updmode as a string.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(2)]
		void OnRegError([MarshalAs(UnmanagedType.BStr)] string symbol, int updmode, int ErrCode, int ReqType);

		/// <summary>
		/// Qty and Pri are strings, so converting them to numbers is left to the handler, including
		/// any culture-dependent parsing.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(3)]
		void OnGetMktData([MarshalAs(UnmanagedType.BStr)] string PriType, [MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string Qty, [MarshalAs(UnmanagedType.BStr)] string Pri, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(4)]
		void OnGetMktQuote([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string DisClosure, [MarshalAs(UnmanagedType.BStr)] string Duration, int ReqType);

		/// <summary>
		/// Nineteen strings precede ReqType. Swapping two of them still compiles and runs but
		/// silently mislabels data: exchanging BestBuyQty and BestBuyPri, for example, would put
		/// quantities where prices are read.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(5)]
		void OnGetMktAll([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string RefPri, [MarshalAs(UnmanagedType.BStr)] string OpenPri, [MarshalAs(UnmanagedType.BStr)] string HighPri, [MarshalAs(UnmanagedType.BStr)] string LowPri, [MarshalAs(UnmanagedType.BStr)] string UpPri, [MarshalAs(UnmanagedType.BStr)] string DnPri, [MarshalAs(UnmanagedType.BStr)] string MatchTime, [MarshalAs(UnmanagedType.BStr)] string MatchPri, [MarshalAs(UnmanagedType.BStr)] string MatchQty, [MarshalAs(UnmanagedType.BStr)] string TolMatchQty, [MarshalAs(UnmanagedType.BStr)] string BestBuyQty, [MarshalAs(UnmanagedType.BStr)] string BestBuyPri, [MarshalAs(UnmanagedType.BStr)] string BestSellQty, [MarshalAs(UnmanagedType.BStr)] string BestSellPri, [MarshalAs(UnmanagedType.BStr)] string FDBPri, [MarshalAs(UnmanagedType.BStr)] string FDBQty, [MarshalAs(UnmanagedType.BStr)] string FDSPri, [MarshalAs(UnmanagedType.BStr)] string FDSQty, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(6)]
		void OnGetDelayClose([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string DelayClose, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(7)]
		void OnGetBreakResume([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string BreakTime, [MarshalAs(UnmanagedType.BStr)] string ResumeTime, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(8)]
		void OnGetTradeStatus([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string TradeStatus, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(9)]
		void OnTickRegError([MarshalAs(UnmanagedType.BStr)] string strSymbol, int lMode, int lErrCode, int ReqType);

		/// <summary>
		/// Ten strings precede ReqType, and even strTickSn comes as text, so ordering ticks by it
		/// needs a parse first.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(10)]
		void OnGetTickData([MarshalAs(UnmanagedType.BStr)] string strSymbol, [MarshalAs(UnmanagedType.BStr)] string strTickSn, [MarshalAs(UnmanagedType.BStr)] string strMatchTime, [MarshalAs(UnmanagedType.BStr)] string strBuyPri, [MarshalAs(UnmanagedType.BStr)] string strSellPri, [MarshalAs(UnmanagedType.BStr)] string strMatchPri, [MarshalAs(UnmanagedType.BStr)] string strMatchQty, [MarshalAs(UnmanagedType.BStr)] string strTolMatQty, [MarshalAs(UnmanagedType.BStr)] string strMatchAmt, [MarshalAs(UnmanagedType.BStr)] string strTolMatAmt, int ReqType);

		/// <summary>
		/// Carries only the symbol and an int code, not the start and end times. From this
		/// signature alone, a handler cannot tell which of several range requests for one symbol
		/// failed.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(11)]
		void OnTickRangeDataError([MarshalAs(UnmanagedType.BStr)] string strSymbol, int lErrCode, int ReqType);

		/// <summary>
		/// Repeats the symbol, start and end strings that GetTickRangeData takes, then adds the two
		/// totals as strings.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(12)]
		void OnGetTickRangeData([MarshalAs(UnmanagedType.BStr)] string strSymbol, [MarshalAs(UnmanagedType.BStr)] string strStartTime, [MarshalAs(UnmanagedType.BStr)] string strEndTime, [MarshalAs(UnmanagedType.BStr)] string strTolMatQty, [MarshalAs(UnmanagedType.BStr)] string strTolMatAmt, int ReqType);

		/// <summary>
		/// strTradeType shares its name with the first argument of SetSendTimePack, and the time
		/// comes back as a string.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(13)]
		void OnGetTimePack([MarshalAs(UnmanagedType.BStr)] string strTradeType, [MarshalAs(UnmanagedType.BStr)] string strTime, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(14)]
		void OnGetDelayOpen([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string DelayOpen, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(15)]
		void OnGetFutStatus([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string FunctionCode, [MarshalAs(UnmanagedType.BStr)] string BreakTime, [MarshalAs(UnmanagedType.BStr)] string StartTime, [MarshalAs(UnmanagedType.BStr)] string ReopenTime, int ReqType);

		/// <summary>
		/// Same shape as OnGetFutStatus, with five strings before ReqType, and Level and ExpandType
		/// also arrive as text.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(16)]
		void OnGetLimitChange([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string FunctionCode, [MarshalAs(UnmanagedType.BStr)] string StatusTime, [MarshalAs(UnmanagedType.BStr)] string Level, [MarshalAs(UnmanagedType.BStr)] string ExpandType, int ReqType);
	}
}
