using System;
using System.Runtime.InteropServices;

namespace AlroLio.Native
{
    /// <summary>
    /// Callback table (SPI) that OrderConnection's constructor fills with function pointers to its
    /// handlers. With the managed API half (OrderConnectionImpl.IAlroLioApi) the handlers are
    /// called directly, so the table is only kept as the constructor builds it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TAlroLioSpi
    {
        public _TAlroLioSpi Table;

        [StructLayout(LayoutKind.Sequential)]
        public struct _TAlroLioSpi
        {
            public IntPtr FOnConnected;
            public IntPtr FOnLogonReply;
            public IntPtr FOnDisconnected;
            public IntPtr FOnExecutionReport;
            public IntPtr FOnRecoverFinished;
            public IntPtr FOnCancelWorking;
            public IntPtr FOnNews;
            public IntPtr FOnRspQuery;
        }

        public delegate void TOnConnectedHandler();
        public delegate void TOnDisconnectedHandler();
        public delegate void TOnLogonReplyHandler(string ReplyString, LogonResultEnum Result, int CID);
        public delegate void TOnExecutionReportHandler(ExecutionReportMessage Msg, ExecDupEnum PossDup);
        public delegate void TOnRecoverFinishedHandler(int Count);
        public delegate void TOnCancelWorkingHandler(CancelWorkingResultEnum Result, int Count);
        public delegate void TOnNewsHandler(NewsMessage Msg);
        public delegate void TOnRspQueryHandler(int QueryID, string Result);
    }
}
