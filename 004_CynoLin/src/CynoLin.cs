/*
 * Declares the delegate types for the events of the _DMelvoTraEvents event interface, so .NET code
 * can attach handlers for market, quote, tick and status notifications. Every delegate ends with
 * an int ReqType, and each string argument is marshaled as a COM BSTR, so prices, quantities and
 * times reach handlers as text the handler must parse itself. The delegates hold no state and need
 * no call order; they only fix the signatures that raised events must match.
 */
namespace CynoLin
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;

    /// <summary>
    /// ComVisible(false) keeps this delegate out of what COM clients see, while .NET code can still
    /// use it; it carries nineteen positional string fields plus ReqType, so swapping two of them
    /// still compiles.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DMelvoTraEvents_OnGetMktAllEventHandler([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string RefPri, [MarshalAs(UnmanagedType.BStr)] string OpenPri, [MarshalAs(UnmanagedType.BStr)] string HighPri, [MarshalAs(UnmanagedType.BStr)] string LowPri, [MarshalAs(UnmanagedType.BStr)] string UpPri, [MarshalAs(UnmanagedType.BStr)] string DnPri, [MarshalAs(UnmanagedType.BStr)] string MatchTime, [MarshalAs(UnmanagedType.BStr)] string MatchPri, [MarshalAs(UnmanagedType.BStr)] string MatchQty, [MarshalAs(UnmanagedType.BStr)] string TolMatchQty, [MarshalAs(UnmanagedType.BStr)] string BestBuyQty, [MarshalAs(UnmanagedType.BStr)] string BestBuyPri, [MarshalAs(UnmanagedType.BStr)] string BestSellQty, [MarshalAs(UnmanagedType.BStr)] string BestSellPri, [MarshalAs(UnmanagedType.BStr)] string FDBPri, [MarshalAs(UnmanagedType.BStr)] string FDBQty, [MarshalAs(UnmanagedType.BStr)] string FDSPri, [MarshalAs(UnmanagedType.BStr)] string FDSQty, int ReqType);

    /// <summary>
    /// Carries a single Qty and Pri pair alongside PriType and symbol, each as a string.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DMelvoTraEvents_OnGetMktDataEventHandler([MarshalAs(UnmanagedType.BStr)] string PriType, [MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string Qty, [MarshalAs(UnmanagedType.BStr)] string Pri, int ReqType);

    [ComVisible(false)]
    public delegate void _DMelvoTraEvents_OnGetMktQuoteEventHandler([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string DisClosure, [MarshalAs(UnmanagedType.BStr)] string Duration, int ReqType);

    [ComVisible(false)]
    public delegate void _DMelvoTraEvents_OnGetTradeStatusEventHandler([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string TradeStatus, int ReqType);

    [ComVisible(false)]
    public delegate void _DMelvoTraEvents_OnGetLimitChangeEventHandler([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string FunctionCode, [MarshalAs(UnmanagedType.BStr)] string StatusTime, [MarshalAs(UnmanagedType.BStr)] string Level, [MarshalAs(UnmanagedType.BStr)] string ExpandType, int ReqType);

    /// <summary>
    /// Only the string parameter needs MarshalAs, since an int maps directly to a 32-bit COM
    /// integer.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DMelvoTraEvents_OnMktStatusChangeEventHandler(int Status, [MarshalAs(UnmanagedType.BStr)] string Msg, int ReqType);

    /// <summary>
    /// Reports the failing symbol with an int update mode and an int error code rather than text.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DMelvoTraEvents_OnRegErrorEventHandler([MarshalAs(UnmanagedType.BStr)] string symbol, int updmode, int ErrCode, int ReqType);

    /// <summary>
    /// Ten string fields plus ReqType; the totals and amounts stay strings, so no numeric
    /// conversion happens during marshaling.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DMelvoTraEvents_OnGetTickDataEventHandler([MarshalAs(UnmanagedType.BStr)] string strSymbol, [MarshalAs(UnmanagedType.BStr)] string strTickSn, [MarshalAs(UnmanagedType.BStr)] string strMatchTime, [MarshalAs(UnmanagedType.BStr)] string strBuyPri, [MarshalAs(UnmanagedType.BStr)] string strSellPri, [MarshalAs(UnmanagedType.BStr)] string strMatchPri, [MarshalAs(UnmanagedType.BStr)] string strMatchQty, [MarshalAs(UnmanagedType.BStr)] string strTolMatQty, [MarshalAs(UnmanagedType.BStr)] string strMatchAmt, [MarshalAs(UnmanagedType.BStr)] string strTolMatAmt, int ReqType);

    [ComVisible(false)]
    public delegate void _DMelvoTraEvents_OnGetTimePackEventHandler([MarshalAs(UnmanagedType.BStr)] string strTradeType, [MarshalAs(UnmanagedType.BStr)] string strTime, int ReqType);

    /// <summary>
    /// Mirrors OnRegError for tick registrations, with the mode and error code as ints.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DMelvoTraEvents_OnTickRegErrorEventHandler([MarshalAs(UnmanagedType.BStr)] string strSymbol, int lMode, int lErrCode, int ReqType);

    /// <summary>
    /// Delivers strStartTime and strEndTime together with the two totals, all as strings.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DMelvoTraEvents_OnGetTickRangeDataEventHandler([MarshalAs(UnmanagedType.BStr)] string strSymbol, [MarshalAs(UnmanagedType.BStr)] string strStartTime, [MarshalAs(UnmanagedType.BStr)] string strEndTime, [MarshalAs(UnmanagedType.BStr)] string strTolMatQty, [MarshalAs(UnmanagedType.BStr)] string strTolMatAmt, int ReqType);

    /// <summary>
    /// Unlike OnTickRegError it has no mode argument, only the symbol, an error code and ReqType.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DMelvoTraEvents_OnTickRangeDataErrorEventHandler([MarshalAs(UnmanagedType.BStr)] string strSymbol, int lErrCode, int ReqType);
}
