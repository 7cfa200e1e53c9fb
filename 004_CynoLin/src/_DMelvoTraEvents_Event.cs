/*
 * Declares the managed events of the control's source interface. ComEventInterface ties them to
 * _DMelvoTraEvents and names the provider type that carries out each add and remove.
 * ComVisible(false) keeps this interface out of what COM sees, and FHidden marks it hidden in the
 * type library.
 */
using System.Runtime.InteropServices;

namespace CynoLin
{
	/// <summary>
	/// Managed event side of the _DMelvoTraEvents source interface; the event provider connects each
	/// handler to the control's connection point.
	/// </summary>
	[ComVisible(false)]
	[ComEventInterface(typeof(_DMelvoTraEvents), typeof(_DMelvoTraEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _DMelvoTraEvents_Event
	{
		/// <summary>
		/// Each event answers to the source method of the same name, and its delegate type gives
		/// the handler that method's arguments. MelvoTraClass declares the same sixteen events.
		/// </summary>
		event _DMelvoTraEvents_OnMktStatusChangeEventHandler OnMktStatusChange;
		event _DMelvoTraEvents_OnRegErrorEventHandler OnRegError;
		event _DMelvoTraEvents_OnGetMktDataEventHandler OnGetMktData;
		event _DMelvoTraEvents_OnGetMktQuoteEventHandler OnGetMktQuote;
		event _DMelvoTraEvents_OnGetMktAllEventHandler OnGetMktAll;
		event _DMelvoTraEvents_OnGetDelayCloseEventHandler OnGetDelayClose;
		event _DMelvoTraEvents_OnGetBreakResumeEventHandler OnGetBreakResume;
		event _DMelvoTraEvents_OnGetTradeStatusEventHandler OnGetTradeStatus;
		event _DMelvoTraEvents_OnTickRegErrorEventHandler OnTickRegError;
		event _DMelvoTraEvents_OnGetTickDataEventHandler OnGetTickData;
		event _DMelvoTraEvents_OnTickRangeDataErrorEventHandler OnTickRangeDataError;
		event _DMelvoTraEvents_OnGetTickRangeDataEventHandler OnGetTickRangeData;
		event _DMelvoTraEvents_OnGetTimePackEventHandler OnGetTimePack;
		event _DMelvoTraEvents_OnGetDelayOpenEventHandler OnGetDelayOpen;
		event _DMelvoTraEvents_OnGetFutStatusEventHandler OnGetFutStatus;
		event _DMelvoTraEvents_OnGetLimitChangeEventHandler OnGetLimitChange;
	}
}
