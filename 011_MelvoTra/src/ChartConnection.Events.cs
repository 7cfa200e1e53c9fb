/*
 * Publishes the connection's notifications as C# events, each backed by a private delegate field
 * declared in ChartConnection.cs. These cover connection state, ticks, minute K-bars, recovered
 * history, logon and error replies, and order sums. Each event pairs custom add/remove accessors,
 * which rebuild its field, with a public raise_ method that invokes it. Data comes in through a
 * raise_ call, which passes its arguments unchanged to every subscriber, synchronously on the
 * calling thread and in subscription order. This part also supplies the public Dispose required by
 * the IDisposable declared on the other part.
 */
namespace MelvoTra
{
    public partial class ChartConnection
    {
        // OnConnected event
        public event IChartConnectionEvents_OnConnectedEventHandler OnConnected
        {
            // Delegates are immutable, so Combine returns a new multicast delegate and the field
            // is replaced. Combining with a null field yields just value, and adding the same
            // handler twice makes it run twice per raise.
            add { Connected_delegate = (IChartConnectionEvents_OnConnectedEventHandler)System.Delegate.Combine(Connected_delegate, value); }
            // Remove drops the last occurrence of value from the invocation list. Removing a
            // handler that was never added leaves the field as it was, and removing the only
            // handler sets the field back to null, which the raise_ methods test for.
            remove { Connected_delegate = (IChartConnectionEvents_OnConnectedEventHandler)System.Delegate.Remove(Connected_delegate, value); }
        }
        public void raise_OnConnected()
        {
            // Copying the field into a local means the null test and the call use the same
            // delegate, so an unsubscribe that replaces the field between them cannot turn the
            // call into a null dereference.
            IChartConnectionEvents_OnConnectedEventHandler handler = Connected_delegate;
            // With no subscribers the field is null and raising is a silent no-op. If a handler
            // throws, the exception reaches the caller of raise_OnConnected and any handlers later
            // in the list are not run.
            if (handler != null)
                handler();
        }

        // OnDisconnected event
        public event IChartConnectionEvents_OnDisconnectedEventHandler OnDisconnected
        {
            // Same pattern as OnConnected but against Disconnected_delegate; every event has a
            // field of its own, so subscribers of one event are never called when another is
            // raised.
            add { Disconnected_delegate = (IChartConnectionEvents_OnDisconnectedEventHandler)System.Delegate.Combine(Disconnected_delegate, value); }
            remove { Disconnected_delegate = (IChartConnectionEvents_OnDisconnectedEventHandler)System.Delegate.Remove(Disconnected_delegate, value); }
        }
        public void raise_OnDisconnected()
        {
            IChartConnectionEvents_OnDisconnectedEventHandler handler = Disconnected_delegate;
            if (handler != null)
                handler();
        }

        // OnSolaceConnected event
        public event IChartConnectionEvents_OnSolaceConnectedEventHandler OnSolaceConnected
        {
            // OnSolaceConnected and OnSolaceDisconnected are separate events from OnConnected and
            // OnDisconnected, with their own fields, so subscribing to one pair does not deliver
            // the other.
            add { SolaceConnected_delegate = (IChartConnectionEvents_OnSolaceConnectedEventHandler)System.Delegate.Combine(SolaceConnected_delegate, value); }
            remove { SolaceConnected_delegate = (IChartConnectionEvents_OnSolaceConnectedEventHandler)System.Delegate.Remove(SolaceConnected_delegate, value); }
        }
        public void raise_OnSolaceConnected()
        {
            IChartConnectionEvents_OnSolaceConnectedEventHandler handler = SolaceConnected_delegate;
            if (handler != null)
                handler();
        }

        // OnSolaceDisconnected event
        public event IChartConnectionEvents_OnSolaceDisconnectedEventHandler OnSolaceDisconnected
        {
            add { SolaceDisconnected_delegate = (IChartConnectionEvents_OnSolaceDisconnectedEventHandler)System.Delegate.Combine(SolaceDisconnected_delegate, value); }
            remove { SolaceDisconnected_delegate = (IChartConnectionEvents_OnSolaceDisconnectedEventHandler)System.Delegate.Remove(SolaceDisconnected_delegate, value); }
        }
        public void raise_OnSolaceDisconnected()
        {
            IChartConnectionEvents_OnSolaceDisconnectedEventHandler handler = SolaceDisconnected_delegate;
            if (handler != null)
                handler();
        }

        // OnLastTick event
        public event IChartConnectionEvents_OnLastTickEventHandler OnLastTick
        {
            add { LastTick_delegate = (IChartConnectionEvents_OnLastTickEventHandler)System.Delegate.Combine(LastTick_delegate, value); }
            remove { LastTick_delegate = (IChartConnectionEvents_OnLastTickEventHandler)System.Delegate.Remove(LastTick_delegate, value); }
        }
        /// <summary>
        /// raise_OnLastTick, raise_OnModifyTick and raise_OnRemoveTick share this signature; which
        /// one is called decides which subscribers see the tick, since each reads only its own
        /// field.
        /// </summary>
        public void raise_OnLastTick(string Exchange, string Symbol, TickInfo Tick)
        {
            IChartConnectionEvents_OnLastTickEventHandler handler = LastTick_delegate;
            if (handler != null)
                handler(Exchange, Symbol, Tick);
        }

        // OnModifyTick event
        public event IChartConnectionEvents_OnModifyTickEventHandler OnModifyTick
        {
            add { ModifyTick_delegate = (IChartConnectionEvents_OnModifyTickEventHandler)System.Delegate.Combine(ModifyTick_delegate, value); }
            remove { ModifyTick_delegate = (IChartConnectionEvents_OnModifyTickEventHandler)System.Delegate.Remove(ModifyTick_delegate, value); }
        }
        public void raise_OnModifyTick(string Exchange, string Symbol, TickInfo Tick)
        {
            IChartConnectionEvents_OnModifyTickEventHandler handler = ModifyTick_delegate;
            if (handler != null)
                handler(Exchange, Symbol, Tick);
        }

        // OnRemoveTick event
        public event IChartConnectionEvents_OnRemoveTickEventHandler OnRemoveTick
        {
            add { RemoveTick_delegate = (IChartConnectionEvents_OnRemoveTickEventHandler)System.Delegate.Combine(RemoveTick_delegate, value); }
            remove { RemoveTick_delegate = (IChartConnectionEvents_OnRemoveTickEventHandler)System.Delegate.Remove(RemoveTick_delegate, value); }
        }
        public void raise_OnRemoveTick(string Exchange, string Symbol, TickInfo Tick)
        {
            IChartConnectionEvents_OnRemoveTickEventHandler handler = RemoveTick_delegate;
            if (handler != null)
                handler(Exchange, Symbol, Tick);
        }

        // OnLastKBar event
        public event IChartConnectionEvents_OnLastKBarEventHandler OnLastKBar
        {
            add { LastKBar_delegate = (IChartConnectionEvents_OnLastKBarEventHandler)System.Delegate.Combine(LastKBar_delegate, value); }
            remove { LastKBar_delegate = (IChartConnectionEvents_OnLastKBarEventHandler)System.Delegate.Remove(LastKBar_delegate, value); }
        }
        /// <summary>
        /// The K-bar trio mirrors the tick trio, carrying a MinuteKInfo instead of a TickInfo; no
        /// argument is checked, so a null Exchange, Symbol or KBar reaches the handlers as is.
        /// </summary>
        public void raise_OnLastKBar(string Exchange, string Symbol, MinuteKInfo KBar)
        {
            IChartConnectionEvents_OnLastKBarEventHandler handler = LastKBar_delegate;
            if (handler != null)
                handler(Exchange, Symbol, KBar);
        }

        // OnModifyKBar event
        public event IChartConnectionEvents_OnModifyKBarEventHandler OnModifyKBar
        {
            add { ModifyKBar_delegate = (IChartConnectionEvents_OnModifyKBarEventHandler)System.Delegate.Combine(ModifyKBar_delegate, value); }
            remove { ModifyKBar_delegate = (IChartConnectionEvents_OnModifyKBarEventHandler)System.Delegate.Remove(ModifyKBar_delegate, value); }
        }
        public void raise_OnModifyKBar(string Exchange, string Symbol, MinuteKInfo KBar)
        {
            IChartConnectionEvents_OnModifyKBarEventHandler handler = ModifyKBar_delegate;
            if (handler != null)
                handler(Exchange, Symbol, KBar);
        }

        // OnRemoveKBar event
        public event IChartConnectionEvents_OnRemoveKBarEventHandler OnRemoveKBar
        {
            add { RemoveKBar_delegate = (IChartConnectionEvents_OnRemoveKBarEventHandler)System.Delegate.Combine(RemoveKBar_delegate, value); }
            remove { RemoveKBar_delegate = (IChartConnectionEvents_OnRemoveKBarEventHandler)System.Delegate.Remove(RemoveKBar_delegate, value); }
        }
        public void raise_OnRemoveKBar(string Exchange, string Symbol, MinuteKInfo KBar)
        {
            IChartConnectionEvents_OnRemoveKBarEventHandler handler = RemoveKBar_delegate;
            if (handler != null)
                handler(Exchange, Symbol, KBar);
        }

        // OnRecoverTicks event
        public event IChartConnectionEvents_OnRecoverTicksEventHandler OnRecoverTicks
        {
            add { RecoverTicks_delegate = (IChartConnectionEvents_OnRecoverTicksEventHandler)System.Delegate.Combine(RecoverTicks_delegate, value); }
            remove { RecoverTicks_delegate = (IChartConnectionEvents_OnRecoverTicksEventHandler)System.Delegate.Remove(RecoverTicks_delegate, value); }
        }
        /// <summary>
        /// Recovery delivers a whole TickInfoList in one invocation rather than one raise per tick,
        /// so handlers receive the batch at once.
        /// </summary>
        public void raise_OnRecoverTicks(string Exchange, string Symbol, TickInfoList Ticks)
        {
            IChartConnectionEvents_OnRecoverTicksEventHandler handler = RecoverTicks_delegate;
            if (handler != null)
                handler(Exchange, Symbol, Ticks);
        }

        // OnRecoverKBars event
        public event IChartConnectionEvents_OnRecoverKBarsEventHandler OnRecoverKBars
        {
            add { RecoverKBars_delegate = (IChartConnectionEvents_OnRecoverKBarsEventHandler)System.Delegate.Combine(RecoverKBars_delegate, value); }
            remove { RecoverKBars_delegate = (IChartConnectionEvents_OnRecoverKBarsEventHandler)System.Delegate.Remove(RecoverKBars_delegate, value); }
        }
        public void raise_OnRecoverKBars(string Exchange, string Symbol, MinuteKInfoList KBars)
        {
            IChartConnectionEvents_OnRecoverKBarsEventHandler handler = RecoverKBars_delegate;
            if (handler != null)
                handler(Exchange, Symbol, KBars);
        }

        // OnDayKBars event
        public event IChartConnectionEvents_OnDayKBarsEventHandler OnDayKBars
        {
            add { DayKBars_delegate = (IChartConnectionEvents_OnDayKBarsEventHandler)System.Delegate.Combine(DayKBars_delegate, value); }
            remove { DayKBars_delegate = (IChartConnectionEvents_OnDayKBarsEventHandler)System.Delegate.Remove(DayKBars_delegate, value); }
        }
        /// <summary>
        /// Unlike the other K-bar events, day K-bars also carry a Date string, which is passed
        /// through without parsing or validation.
        /// </summary>
        public void raise_OnDayKBars(string Exchange, string Symbol, string Date, MinuteKInfoList KBars)
        {
            IChartConnectionEvents_OnDayKBarsEventHandler handler = DayKBars_delegate;
            if (handler != null)
                handler(Exchange, Symbol, Date, KBars);
        }

        // OnLogonReply event
        public event IChartConnectionEvents_OnLogonReplyEventHandler OnLogonReply
        {
            add { LogonReply_delegate = (IChartConnectionEvents_OnLogonReplyEventHandler)System.Delegate.Combine(LogonReply_delegate, value); }
            remove { LogonReply_delegate = (IChartConnectionEvents_OnLogonReplyEventHandler)System.Delegate.Remove(LogonReply_delegate, value); }
        }
        /// <summary>
        /// The logon outcome arrives as both a free-text ReplyString and an EnumLogonResult, and
        /// subscribers receive the two together.
        /// </summary>
        public void raise_OnLogonReply(string ReplyString, EnumLogonResult LogonResult)
        {
            IChartConnectionEvents_OnLogonReplyEventHandler handler = LogonReply_delegate;
            if (handler != null)
                handler(ReplyString, LogonResult);
        }

        // OnErrorReply event
        public event IChartConnectionEvents_OnErrorReplyEventHandler OnErrorReply
        {
            add { ErrorReply_delegate = (IChartConnectionEvents_OnErrorReplyEventHandler)System.Delegate.Combine(ErrorReply_delegate, value); }
            remove { ErrorReply_delegate = (IChartConnectionEvents_OnErrorReplyEventHandler)System.Delegate.Remove(ErrorReply_delegate, value); }
        }
        /// <summary>
        /// ErrorCode and ErrorString are forwarded without interpretation; no code value is treated
        /// specially here.
        /// </summary>
        public void raise_OnErrorReply(int ErrorCode, string ErrorString)
        {
            IChartConnectionEvents_OnErrorReplyEventHandler handler = ErrorReply_delegate;
            if (handler != null)
                handler(ErrorCode, ErrorString);
        }

        // OnLastSumOfOrder event
        public event IChartConnectionEvents_OnLastSumOfOrderEventHandler OnLastSumOfOrder
        {
            add { LastSumOfOrder_delegate = (IChartConnectionEvents_OnLastSumOfOrderEventHandler)System.Delegate.Combine(LastSumOfOrder_delegate, value); }
            remove { LastSumOfOrder_delegate = (IChartConnectionEvents_OnLastSumOfOrderEventHandler)System.Delegate.Remove(LastSumOfOrder_delegate, value); }
        }
        /// <summary>
        /// The SumOfOrderData argument is named KBar but is forwarded like any other payload to
        /// OnLastSumOfOrder subscribers.
        /// </summary>
        public void raise_OnLastSumOfOrder(string Exchange, string Symbol, SumOfOrderData KBar)
        {
            IChartConnectionEvents_OnLastSumOfOrderEventHandler handler = LastSumOfOrder_delegate;
            if (handler != null)
                handler(Exchange, Symbol, KBar);
        }

        // OnRecoverSumOfOrders event
        public event IChartConnectionEvents_OnRecoverSumOfOrdersEventHandler OnRecoverSumOfOrders
        {
            // The event OnRecoverSumOfOrders is stored in the field RecoverSumOfOrder_delegate, so
            // code that touches this event must use that singular field name.
            add { RecoverSumOfOrder_delegate = (IChartConnectionEvents_OnRecoverSumOfOrdersEventHandler)System.Delegate.Combine(RecoverSumOfOrder_delegate, value); }
            remove { RecoverSumOfOrder_delegate = (IChartConnectionEvents_OnRecoverSumOfOrdersEventHandler)System.Delegate.Remove(RecoverSumOfOrder_delegate, value); }
        }
        /// <summary>
        /// Like the other recovery events, the whole SumOfOrderDataList goes to each handler in a
        /// single call.
        /// </summary>
        public void raise_OnRecoverSumOfOrders(string Exchange, string Symbol, SumOfOrderDataList SumOfOrders)
        {
            IChartConnectionEvents_OnRecoverSumOfOrdersEventHandler handler = RecoverSumOfOrder_delegate;
            if (handler != null)
                handler(Exchange, Symbol, SumOfOrders);
        }

        // IDisposable implementation
        public void Dispose()
        {
            // The cleanup work lives in the Dispose(bool) overload, which runs before finalization
            // is suppressed.
            Dispose(true);
            // SuppressFinalize comes after Dispose(true), so if cleanup throws, any finalizer
            // stays scheduled; once cleanup returns, the runtime skips any finalizer for this
            // instance.
            System.GC.SuppressFinalize(this);
        }
    }
}
