/*
 * Forwards each callback of the IBradeRiaConnectionEvents interface to a matching public delegate
 * field. Every callback method reads its own field and, if it is set, calls it with the same
 * arguments unchanged. If the field is null, the call is dropped with no error. The internal
 * constructor starts every field at null and the cookie at 0, so nothing is forwarded until code
 * in the same assembly assigns the fields. Fields are read each time a callback runs, so a new
 * assignment applies from the next callback on.
 */
namespace BriroBex
{
    
    
    /// <summary>
    /// FHidden marks the type as hidden in the type library. ClassInterfaceType.None stops a class
    /// interface from being generated, so this object is reached only through the interfaces it
    /// implements, here IBradeRiaConnectionEvents.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class IBradeRiaConnectionEvents_SinkHelper : IBradeRiaConnectionEvents
    {
        
        /// <summary>
        /// Each m_On…Delegate field holds the handler for the callback method of the same name, and
        /// null means that callback does nothing. The fields are public, so assigning one with =
        /// replaces whatever handler was there before.
        /// </summary>
        public IBradeRiaConnectionEvents_OnConnectedEventHandler m_OnConnectedDelegate;
        
        public IBradeRiaConnectionEvents_OnDisconnectedEventHandler m_OnDisconnectedDelegate;
        
        public IBradeRiaConnectionEvents_OnContractDownloadCompletedEventHandler m_OnContractDownloadCompletedDelegate;
        
        public IBradeRiaConnectionEvents_OnClosingMarketDataEventHandler m_OnClosingMarketDataDelegate;
        
        public IBradeRiaConnectionEvents_OnMatchInfoEventHandler m_OnMatchInfoDelegate;
        
        public IBradeRiaConnectionEvents_OnTotalMatchEventHandler m_OnTotalMatchDelegate;
        
        public IBradeRiaConnectionEvents_OnDayHighLowEventHandler m_OnDayHighLowDelegate;
        
        public IBradeRiaConnectionEvents_OnOpeningInfoEventHandler m_OnOpeningInfoDelegate;
        
        public IBradeRiaConnectionEvents_OnSumOfOrderEventHandler m_OnSumOfOrderDelegate;
        
        public IBradeRiaConnectionEvents_OnNewsEventHandler m_OnNewsDelegate;
        
        public IBradeRiaConnectionEvents_OnUnderlyingIndexEventHandler m_OnUnderlyingIndexDelegate;
        
        public IBradeRiaConnectionEvents_OnOrderBookDataEventHandler m_OnOrderBookDataDelegate;
        
        public IBradeRiaConnectionEvents_OnRecoverEventHandler m_OnRecoverDelegate;
        
        public IBradeRiaConnectionEvents_OnSystemMessageEventHandler m_OnSystemMessageDelegate;
        
        public IBradeRiaConnectionEvents_OnRecoverFinishedEventHandler m_OnRecoverFinishedDelegate;
        
        public IBradeRiaConnectionEvents_OnErrorMessageEventHandler m_OnErrorMessageDelegate;
        
        /// <summary>
        /// Set to 0 by the constructor, and no method in this class reads or changes it afterwards.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Every callback has the same shape: a null test, then a synchronous call on the caller's
        /// thread. The callback returns only after the handler finishes, and an exception thrown by
        /// the handler leaves this method to reach its caller.
        /// </summary>
        public void OnConnected()
        {
            if ((this.m_OnConnectedDelegate != null))
            {
                this.m_OnConnectedDelegate();
                // This return is the last statement on both paths, so removing it would change
                // nothing.
                return;
            }
        }
        
        public void OnDisconnected()
        {
            if ((this.m_OnDisconnectedDelegate != null))
            {
                this.m_OnDisconnectedDelegate();
                return;
            }
        }
        
        /// <summary>
        /// Both integers reach the handler in the same order and unchanged; a call with (3, 7)
        /// invokes the handler with (3, 7).
        /// </summary>
        public void OnContractDownloadCompleted(int a, int b)
        {
            if ((this.m_OnContractDownloadCompletedDelegate != null))
            {
                this.m_OnContractDownloadCompletedDelegate(a, b);
                return;
            }
        }
        
        /// <summary>
        /// Like the other single-argument callbacks that follow, the object is handed on as
        /// received, without copying, checking or a null test on the argument itself.
        /// </summary>
        public void OnClosingMarketData(CloseMarketData a)
        {
            if ((this.m_OnClosingMarketDataDelegate != null))
            {
                this.m_OnClosingMarketDataDelegate(a);
                return;
            }
        }
        
        public void OnMatchInfo(Match a)
        {
            if ((this.m_OnMatchInfoDelegate != null))
            {
                this.m_OnMatchInfoDelegate(a);
                return;
            }
        }
        
        public void OnTotalMatch(TotalVolume a)
        {
            if ((this.m_OnTotalMatchDelegate != null))
            {
                this.m_OnTotalMatchDelegate(a);
                return;
            }
        }
        
        public void OnDayHighLow(DayHighLow a)
        {
            if ((this.m_OnDayHighLowDelegate != null))
            {
                this.m_OnDayHighLowDelegate(a);
                return;
            }
        }
        
        public void OnOpeningInfo(OpenInfo a)
        {
            if ((this.m_OnOpeningInfoDelegate != null))
            {
                this.m_OnOpeningInfoDelegate(a);
                return;
            }
        }
        
        public void OnSumOfOrder(SumOfOrder a)
        {
            if ((this.m_OnSumOfOrderDelegate != null))
            {
                this.m_OnSumOfOrderDelegate(a);
                return;
            }
        }
        
        public void OnNews(News a)
        {
            if ((this.m_OnNewsDelegate != null))
            {
                this.m_OnNewsDelegate(a);
                return;
            }
        }
        
        public void OnUnderlyingIndex(UnderlyingIndex a)
        {
            if ((this.m_OnUnderlyingIndexDelegate != null))
            {
                this.m_OnUnderlyingIndexDelegate(a);
                return;
            }
        }
        
        public void OnOrderBookData(OrderBook a)
        {
            if ((this.m_OnOrderBookDataDelegate != null))
            {
                this.m_OnOrderBookDataDelegate(a);
                return;
            }
        }
        
        public void OnRecover(Recover a)
        {
            if ((this.m_OnRecoverDelegate != null))
            {
                this.m_OnRecoverDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// The argument is typed object and is forwarded without any cast, so the handler must find
        /// out its actual type.
        /// </summary>
        public void OnSystemMessage(object a)
        {
            if ((this.m_OnSystemMessageDelegate != null))
            {
                this.m_OnSystemMessageDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// The string is forwarded without checking it for null or empty, and the integer goes
        /// along beside it in its original position.
        /// </summary>
        public void OnRecoverFinished(string a, int b)
        {
            if ((this.m_OnRecoverFinishedDelegate != null))
            {
                this.m_OnRecoverFinishedDelegate(a, b);
                return;
            }
        }
        
        /// <summary>
        /// This is the last forwarding callback, and like the others it passes the error object on
        /// only when a handler is assigned.
        /// </summary>
        public void OnErrorMessage(ErrorMsg a)
        {
            if ((this.m_OnErrorMessageDelegate != null))
            {
                this.m_OnErrorMessageDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// Being internal, this constructor can be called only from the same assembly. The explicit
        /// nulls and 0 repeat the defaults that C# already gives these fields.
        /// </summary>
        internal IBradeRiaConnectionEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnConnectedDelegate = null;
            this.m_OnDisconnectedDelegate = null;
            this.m_OnContractDownloadCompletedDelegate = null;
            this.m_OnClosingMarketDataDelegate = null;
            this.m_OnMatchInfoDelegate = null;
            this.m_OnTotalMatchDelegate = null;
            this.m_OnDayHighLowDelegate = null;
            this.m_OnOpeningInfoDelegate = null;
            this.m_OnSumOfOrderDelegate = null;
            this.m_OnNewsDelegate = null;
            this.m_OnUnderlyingIndexDelegate = null;
            this.m_OnOrderBookDataDelegate = null;
            this.m_OnRecoverDelegate = null;
            this.m_OnSystemMessageDelegate = null;
            this.m_OnRecoverFinishedDelegate = null;
            this.m_OnErrorMessageDelegate = null;
        }
    }
}
