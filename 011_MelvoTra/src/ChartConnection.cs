/*
 * Declares the state held by the partial ChartConnection class: two native pointers and one
 * delegate field per event exposed in ChartConnection.Events.cs. The pointer fields make this part
 * require an unsafe compilation context.
 */
namespace MelvoTra
{
    using System;

    public partial class ChartConnection : IDisposable
    {
        // Internal fields
        private unsafe QuoteConnectionImpl.IObberaChartApi* FObberaChartApi;
        /// <summary>
        /// The garbage collector neither tracks nor releases what these raw pointers address.
        /// </summary>
        private unsafe Native.TObberaChartSpi* FObberaChartSpi;

        // Event delegates
        private IChartConnectionEvents_OnConnectedEventHandler Connected_delegate;
        /// <summary>
        /// Each field starts null, is replaced only through its event's add and remove accessors,
        /// and is read by the matching raise_ method.
        /// </summary>
        private IChartConnectionEvents_OnDisconnectedEventHandler Disconnected_delegate;
        private IChartConnectionEvents_OnSolaceConnectedEventHandler SolaceConnected_delegate;
        private IChartConnectionEvents_OnSolaceDisconnectedEventHandler SolaceDisconnected_delegate;
        private IChartConnectionEvents_OnLogonReplyEventHandler LogonReply_delegate;
        private IChartConnectionEvents_OnErrorReplyEventHandler ErrorReply_delegate;
        private IChartConnectionEvents_OnLastTickEventHandler LastTick_delegate;
        private IChartConnectionEvents_OnModifyTickEventHandler ModifyTick_delegate;
        private IChartConnectionEvents_OnRemoveTickEventHandler RemoveTick_delegate;
        private IChartConnectionEvents_OnLastKBarEventHandler LastKBar_delegate;
        private IChartConnectionEvents_OnModifyKBarEventHandler ModifyKBar_delegate;
        private IChartConnectionEvents_OnRemoveKBarEventHandler RemoveKBar_delegate;
        private IChartConnectionEvents_OnRecoverTicksEventHandler RecoverTicks_delegate;
        private IChartConnectionEvents_OnRecoverKBarsEventHandler RecoverKBars_delegate;
        private IChartConnectionEvents_OnDayKBarsEventHandler DayKBars_delegate;
        private IChartConnectionEvents_OnLastSumOfOrderEventHandler LastSumOfOrder_delegate;
        private IChartConnectionEvents_OnRecoverSumOfOrdersEventHandler RecoverSumOfOrder_delegate;
    }
}
