/*
 * Exposes a native order interface as .NET events. The constructor allocates an unmanaged callback
 * table and fills each slot with a function pointer to one of this instance's callback methods,
 * keeping every backing delegate in a field for the object's lifetime. Eight public events keep
 * their subscribers in private multicast delegates, and the matching public raise_ methods invoke
 * them synchronously. Dispose hands off to the Dispose(bool) overload with true and then
 * suppresses finalization.
 */
using System;
using System.Collections.Generic;
using AlroLio.OrderConnectionImpl;
using System.Runtime.InteropServices;
using AlroLio.Native;

namespace AlroLio
{
    #region 事件处理器
    public delegate void IOrderConnectionEvents_OnConnectedEventHandler();

    public delegate void IOrderConnectionEvents_OnDisconnectedEventHandler();

    /// <summary>
    /// Carries the reply text, a LogonResultEnum outcome and an integer CID, which
    /// raise_OnLogonReply passes to subscribers unchanged.
    /// </summary>
    public delegate void IOrderConnectionEvents_OnLogonReplyEventHandler(string ReplyString, LogonResultEnum Result, int CID);

    /// <summary>
    /// Pairs each execution report with an ExecDupEnum flag, so a subscriber gets the report and
    /// that flag together in one call.
    /// </summary>
    public delegate void IOrderConnectionEvents_OnExecutionReportEventHandler(ExecutionReportMessage Msg, ExecDupEnum PossDup);

    public delegate void IOrderConnectionEvents_OnRecoverFinishedEventHandler(int Count);

    public delegate void IOrderConnectionEvents_OnCancelWorkingEventHandler(CancelWorkingResultEnum Result, int Count);

    public delegate void IOrderConnectionEvents_OnNewsEventHandler(NewsMessage Msg);

    public delegate void IOrderConnectionEvents_OnRspQueryEventHandler(int QueryID, string Result);
    #endregion

    /// <summary>
    /// 交易连接类
    /// </summary>
    public unsafe partial class OrderConnection : IDisposable
    {
        /// <summary>
        /// Raw pointer to the native API object; the garbage collector neither tracks nor frees
        /// what it points at.
        /// </summary>
        private IAlroLioApi* FAlroLioApi;
        /// <summary>
        /// Unmanaged block holding the callback table, allocated with AllocHGlobal in the
        /// constructor; it sits outside the managed heap, so its address never moves, and only
        /// FreeHGlobal can release it.
        /// </summary>
        private TAlroLioSpi* FAlroLioSpi;
        /// <summary>
        /// Callback delegates referenced by the native table; held here so they stay alive
        /// as long as this instance.
        /// </summary>
        private TAlroLioSpi.TOnConnectedHandler FSpiOnConnected;
        private TAlroLioSpi.TOnLogonReplyHandler FSpiOnLogonReply;
        private TAlroLioSpi.TOnDisconnectedHandler FSpiOnDisconnected;
        private TAlroLioSpi.TOnExecutionReportHandler FSpiOnExecutionReport;
        private TAlroLioSpi.TOnRecoverFinishedHandler FSpiOnRecoverFinished;
        private TAlroLioSpi.TOnCancelWorkingHandler FSpiOnCancelWorking;
        private TAlroLioSpi.TOnNewsHandler FSpiOnNews;
        private TAlroLioSpi.TOnRspQueryHandler FSpiOnRspQuery;

        /// <summary>
        /// Subscriber lists behind the public events; each is null until a handler is added and
        /// goes back to null when the last handler is removed.
        /// </summary>
        private IOrderConnectionEvents_OnConnectedEventHandler Connected_delegate;
        private IOrderConnectionEvents_OnDisconnectedEventHandler Disconnected_delegate;
        private IOrderConnectionEvents_OnLogonReplyEventHandler LogonReply_delegate;
        private IOrderConnectionEvents_OnExecutionReportEventHandler ExecutionReport_delegate;
        private IOrderConnectionEvents_OnRecoverFinishedEventHandler RecoverFinished_delegate;
        private IOrderConnectionEvents_OnCancelWorkingEventHandler CancelWorking_delegate;
        private IOrderConnectionEvents_OnNewsEventHandler News_delegate;
        private IOrderConnectionEvents_OnRspQueryEventHandler RspQuery_delegate;

        public OrderConnection()
        {
            Initialize();

            // AllocHGlobal returns uninitialized memory, so nothing in this block may be read
            // until the struct below has been copied into it.
            FAlroLioSpi = (TAlroLioSpi*)Marshal.AllocHGlobal(sizeof(TAlroLioSpi));
            // Filled as a managed value first, then copied into the unmanaged block once every
            // entry is set.
            TAlroLioSpi._TAlroLioSpi tspi;
            // Each delegate is stored in its field inside the call; a pointer from
            // GetFunctionPointerForDelegate does not keep its delegate alive, and native code
            // calling it after the delegate is collected would fault.
            tspi.FOnConnected = Marshal.GetFunctionPointerForDelegate(FSpiOnConnected = new TAlroLioSpi.TOnConnectedHandler(OnConnectedHandler));
            tspi.FOnLogonReply = Marshal.GetFunctionPointerForDelegate(FSpiOnLogonReply = new TAlroLioSpi.TOnLogonReplyHandler(OnLogonReplyHandler));
            tspi.FOnDisconnected = Marshal.GetFunctionPointerForDelegate(FSpiOnDisconnected = new TAlroLioSpi.TOnDisconnectedHandler(OnDisconnectedHandler));
            tspi.FOnExecutionReport = Marshal.GetFunctionPointerForDelegate(FSpiOnExecutionReport = new TAlroLioSpi.TOnExecutionReportHandler(OnExecutionReportHandler));
            tspi.FOnRecoverFinished = Marshal.GetFunctionPointerForDelegate(FSpiOnRecoverFinished = new TAlroLioSpi.TOnRecoverFinishedHandler(OnRecoverFinishedHandler));
            tspi.FOnCancelWorking = Marshal.GetFunctionPointerForDelegate(FSpiOnCancelWorking = new TAlroLioSpi.TOnCancelWorkingHandler(OnCancelWorkingHandler));
            tspi.FOnNews = Marshal.GetFunctionPointerForDelegate(FSpiOnNews = new TAlroLioSpi.TOnNewsHandler(OnNewsHandler));
            tspi.FOnRspQuery = Marshal.GetFunctionPointerForDelegate(FSpiOnRspQuery = new TAlroLioSpi.TOnRspQueryHandler(OnRspQueryHandler));
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure; true would make the marshaler try to free contents of uninitialized
            // memory.
            Marshal.StructureToPtr(tspi, (IntPtr)FAlroLioSpi, false);
        }

        /// <summary>
        /// Custom accessors keep subscribers in Connected_delegate instead of a compiler-generated
        /// field; the other seven events follow the same pattern.
        /// </summary>
        public event IOrderConnectionEvents_OnConnectedEventHandler OnConnected
        {
            // Delegate.Combine appends the handler, so handlers run in subscription order and a
            // handler added twice runs twice.
            add { Connected_delegate = (IOrderConnectionEvents_OnConnectedEventHandler)Delegate.Combine(Connected_delegate, value); }
            // Delegate.Remove drops the last occurrence of the handler; removing one that was
            // never added leaves the list unchanged.
            remove { Connected_delegate = (IOrderConnectionEvents_OnConnectedEventHandler)Delegate.Remove(Connected_delegate, value); }
        }

        public void raise_OnConnected()
        {
            // Copying the field first means a remove on another thread between the null check and
            // the call cannot turn the invocation into a null dereference.
            IOrderConnectionEvents_OnConnectedEventHandler handler = Connected_delegate;
            if (handler != null)
            {
                // Handlers run synchronously on the calling thread; an exception from one skips
                // the handlers after it and propagates out of this method.
                handler();
            }
        }

        public event IOrderConnectionEvents_OnDisconnectedEventHandler OnDisconnected
        {
            add { Disconnected_delegate = (IOrderConnectionEvents_OnDisconnectedEventHandler)Delegate.Combine(Disconnected_delegate, value); }
            remove { Disconnected_delegate = (IOrderConnectionEvents_OnDisconnectedEventHandler)Delegate.Remove(Disconnected_delegate, value); }
        }

        public void raise_OnDisconnected()
        {
            IOrderConnectionEvents_OnDisconnectedEventHandler handler = Disconnected_delegate;
            if (handler != null)
            {
                handler();
            }
        }

        public event IOrderConnectionEvents_OnLogonReplyEventHandler OnLogonReply
        {
            add { LogonReply_delegate = (IOrderConnectionEvents_OnLogonReplyEventHandler)Delegate.Combine(LogonReply_delegate, value); }
            remove { LogonReply_delegate = (IOrderConnectionEvents_OnLogonReplyEventHandler)Delegate.Remove(LogonReply_delegate, value); }
        }

        /// <summary>
        /// Arguments reach every subscriber without checks; a null ReplyString arrives as null.
        /// </summary>
        public void raise_OnLogonReply(string ReplyString, LogonResultEnum Result, int CID)
        {
            IOrderConnectionEvents_OnLogonReplyEventHandler handler = LogonReply_delegate;
            if (handler != null)
            {
                handler(ReplyString, Result, CID);
            }
        }

        public event IOrderConnectionEvents_OnExecutionReportEventHandler OnExecutionReport
        {
            add { ExecutionReport_delegate = (IOrderConnectionEvents_OnExecutionReportEventHandler)Delegate.Combine(ExecutionReport_delegate, value); }
            remove { ExecutionReport_delegate = (IOrderConnectionEvents_OnExecutionReportEventHandler)Delegate.Remove(ExecutionReport_delegate, value); }
        }

        /// <summary>
        /// Msg and PossDup are forwarded as received; with no subscriber the report is dropped
        /// without any error.
        /// </summary>
        public void raise_OnExecutionReport(ExecutionReportMessage Msg, ExecDupEnum PossDup)
        {
            IOrderConnectionEvents_OnExecutionReportEventHandler handler = ExecutionReport_delegate;
            if (handler != null)
            {
                handler(Msg, PossDup);
            }
        }

        public event IOrderConnectionEvents_OnRecoverFinishedEventHandler OnRecoverFinished
        {
            add { RecoverFinished_delegate = (IOrderConnectionEvents_OnRecoverFinishedEventHandler)Delegate.Combine(RecoverFinished_delegate, value); }
            remove { RecoverFinished_delegate = (IOrderConnectionEvents_OnRecoverFinishedEventHandler)Delegate.Remove(RecoverFinished_delegate, value); }
        }

        /// <summary>
        /// Count goes to subscribers as is, including zero or a negative value.
        /// </summary>
        public void raise_OnRecoverFinished(int Count)
        {
            IOrderConnectionEvents_OnRecoverFinishedEventHandler handler = RecoverFinished_delegate;
            if (handler != null)
            {
                handler(Count);
            }
        }

        public event IOrderConnectionEvents_OnCancelWorkingEventHandler OnCancelWorking
        {
            add { CancelWorking_delegate = (IOrderConnectionEvents_OnCancelWorkingEventHandler)Delegate.Combine(CancelWorking_delegate, value); }
            remove { CancelWorking_delegate = (IOrderConnectionEvents_OnCancelWorkingEventHandler)Delegate.Remove(CancelWorking_delegate, value); }
        }

        /// <summary>
        /// Result and Count are forwarded together, so a subscriber sees both in a single call.
        /// </summary>
        public void raise_OnCancelWorking(CancelWorkingResultEnum Result, int Count)
        {
            IOrderConnectionEvents_OnCancelWorkingEventHandler handler = CancelWorking_delegate;
            if (handler != null)
            {
                handler(Result, Count);
            }
        }

        public event IOrderConnectionEvents_OnNewsEventHandler OnNews
        {
            add { News_delegate = (IOrderConnectionEvents_OnNewsEventHandler)Delegate.Combine(News_delegate, value); }
            remove { News_delegate = (IOrderConnectionEvents_OnNewsEventHandler)Delegate.Remove(News_delegate, value); }
        }

        public void raise_OnNews(NewsMessage Msg)
        {
            IOrderConnectionEvents_OnNewsEventHandler handler = News_delegate;
            if (handler != null)
            {
                handler(Msg);
            }
        }

        public event IOrderConnectionEvents_OnRspQueryEventHandler OnRspQuery
        {
            add { RspQuery_delegate = (IOrderConnectionEvents_OnRspQueryEventHandler)Delegate.Combine(RspQuery_delegate, value); }
            remove { RspQuery_delegate = (IOrderConnectionEvents_OnRspQueryEventHandler)Delegate.Remove(RspQuery_delegate, value); }
        }

        /// <summary>
        /// Same copy, check and invoke steps as the other raise_ methods; with no subscriber the
        /// call does nothing.
        /// </summary>
        public void raise_OnRspQuery(int QueryID, string Result)
        {
            IOrderConnectionEvents_OnRspQueryEventHandler handler = RspQuery_delegate;
            if (handler != null)
            {
                handler(QueryID, Result);
            }
        }

        /// <summary>
        /// Passes true to the Dispose(bool) overload.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Runs after cleanup, so if Dispose(true) throws, finalization is not suppressed and a
            // finalizer can still run.
            GC.SuppressFinalize(this);
        }
    }
}
