/*
 * Declares the control's sixteen events on the coclass, with the same names, delegate types and
 * order as in _DMelvoTraEvents_Event, so the class meets that interface. Being extern, the events
 * have no add or remove body here; the runtime supplies them for the COM import.
 */
namespace CynoLin
{
	/// <summary>
	/// Events of the coclass, bound by the runtime to the control's connection point through
	/// _DMelvoTraEvents_Event (the events half of the type-library class).
	/// </summary>
	public partial class MelvoTraClass
	{
		/// <summary>
		/// Each event is virtual, so a subclass may override how a handler is added or removed. The
		/// delegate type fixes the arguments that each handler receives.
		/// </summary>
		public virtual extern event _DMelvoTraEvents_OnMktStatusChangeEventHandler OnMktStatusChange;
		public virtual extern event _DMelvoTraEvents_OnRegErrorEventHandler OnRegError;
		public virtual extern event _DMelvoTraEvents_OnGetMktDataEventHandler OnGetMktData;
		public virtual extern event _DMelvoTraEvents_OnGetMktQuoteEventHandler OnGetMktQuote;
		public virtual extern event _DMelvoTraEvents_OnGetMktAllEventHandler OnGetMktAll;
		public virtual extern event _DMelvoTraEvents_OnGetDelayCloseEventHandler OnGetDelayClose;
		public virtual extern event _DMelvoTraEvents_OnGetBreakResumeEventHandler OnGetBreakResume;
		public virtual extern event _DMelvoTraEvents_OnGetTradeStatusEventHandler OnGetTradeStatus;
		public virtual extern event _DMelvoTraEvents_OnTickRegErrorEventHandler OnTickRegError;
		public virtual extern event _DMelvoTraEvents_OnGetTickDataEventHandler OnGetTickData;
		public virtual extern event _DMelvoTraEvents_OnTickRangeDataErrorEventHandler OnTickRangeDataError;
		public virtual extern event _DMelvoTraEvents_OnGetTickRangeDataEventHandler OnGetTickRangeData;
		public virtual extern event _DMelvoTraEvents_OnGetTimePackEventHandler OnGetTimePack;
		public virtual extern event _DMelvoTraEvents_OnGetDelayOpenEventHandler OnGetDelayOpen;
		public virtual extern event _DMelvoTraEvents_OnGetFutStatusEventHandler OnGetFutStatus;
		public virtual extern event _DMelvoTraEvents_OnGetLimitChangeEventHandler OnGetLimitChange;
	}
}
