// Stand-in for the third-party DDE client library NDde (NDde.Client), which no registry serves:
// the members that 008's BRIVATIX7229CommodityControl calls, on the DDEML of user32 (absent under Mono).
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NDde.Client
{
    /// <summary>
    /// DDE client conversation with a server (for example Excel and a workbook as topic) through
    /// the DDEML of user32: requests of an item's text and advise loops whose updates are raised
    /// as Advise. DDEML delivers the updates through the message loop of the thread that
    /// connected, so Connect is called on the UI thread. Where user32 DDEML does not exist (Mono on
    /// Linux), Connect throws and the conversation stays unconnected.
    /// </summary>
    public class DdeClient : IDisposable
    {
        #region DDEML
        private delegate IntPtr DdeCallback(uint uType, uint uFmt, IntPtr hConv, IntPtr hsz1, IntPtr hsz2, IntPtr hData, UIntPtr dwData1, UIntPtr dwData2);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern uint DdeInitializeW(ref uint pidInst, DdeCallback pfnCallback, uint afCmd, uint ulRes);
        [DllImport("user32.dll")]
        private static extern bool DdeUninitialize(uint idInst);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr DdeCreateStringHandleW(uint idInst, string psz, int iCodePage);
        [DllImport("user32.dll")]
        private static extern bool DdeFreeStringHandle(uint idInst, IntPtr hsz);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern uint DdeQueryStringW(uint idInst, IntPtr hsz, StringBuilder psz, uint cchMax, int iCodePage);
        [DllImport("user32.dll")]
        private static extern IntPtr DdeConnect(uint idInst, IntPtr hszService, IntPtr hszTopic, IntPtr pCC);
        [DllImport("user32.dll")]
        private static extern bool DdeDisconnect(IntPtr hConv);
        [DllImport("user32.dll")]
        private static extern IntPtr DdeClientTransaction(IntPtr pData, uint cbData, IntPtr hConv, IntPtr hszItem, uint wFmt, uint wType, uint dwTimeout, out uint pdwResult);
        [DllImport("user32.dll")]
        private static extern uint DdeGetData(IntPtr hData, byte[] pDst, uint cbMax, uint cbOff);
        [DllImport("user32.dll")]
        private static extern bool DdeFreeDataHandle(IntPtr hData);
        [DllImport("user32.dll")]
        private static extern uint DdeGetLastError(uint idInst);

        private const uint APPCMD_CLIENTONLY = 0x00000010;
        private const int CP_WINUNICODE = 1200;
        private const uint CF_TEXT = 1;
        private const uint XCLASS_DATA = 0x2000;
        private const uint XCLASS_FLAGS = 0x4000;
        private const uint XCLASS_NOTIFICATION = 0x8000;
        private const uint XTYPF_NODATA = 0x0004;
        private const uint XTYP_ADVDATA = 0x0010 | XCLASS_FLAGS;
        private const uint XTYP_ADVSTART = 0x0030 | XCLASS_FLAGS;
        private const uint XTYP_ADVSTOP = 0x0040 | XCLASS_NOTIFICATION;
        private const uint XTYP_REQUEST = 0x00B0 | XCLASS_DATA;
        private const uint XTYP_DISCONNECT = 0x00C0 | XCLASS_NOTIFICATION;
        private static readonly IntPtr DDE_FACK = new IntPtr(0x8000);
        #endregion

        private readonly string service;
        private readonly string topic;
        private uint instance;
        private IntPtr conversation = IntPtr.Zero;
        private DdeCallback callback;

        /// <summary>Raised for each update of an item with an advise loop.</summary>
        public event EventHandler<DdeAdviseEventArgs> Advise;

        public DdeClient(string service, string topic)
        {
            this.service = service;
            this.topic = topic;
        }

        public string Service { get { return service; } }

        public string Topic { get { return topic; } }

        public bool IsConnected { get { return conversation != IntPtr.Zero; } }

        /// <summary>Opens the conversation with the service on the topic.</summary>
        public void Connect()
        {
            if (IsConnected) return;
            callback = new DdeCallback(OnDdeCallback);
            uint result = DdeInitializeW(ref instance, callback, APPCMD_CLIENTONLY, 0);
            if (result != 0)
                throw new InvalidOperationException("DdeInitialize failed: " + result);
            IntPtr hszService = DdeCreateStringHandleW(instance, service, CP_WINUNICODE);
            IntPtr hszTopic = DdeCreateStringHandleW(instance, topic, CP_WINUNICODE);
            try
            {
                conversation = DdeConnect(instance, hszService, hszTopic, IntPtr.Zero);
            }
            finally
            {
                DdeFreeStringHandle(instance, hszService);
                DdeFreeStringHandle(instance, hszTopic);
            }
            if (conversation == IntPtr.Zero)
            {
                uint error = DdeGetLastError(instance);
                DdeUninitialize(instance);
                instance = 0;
                throw new InvalidOperationException("DDE 無法連接 " + service + "|" + topic + " (" + error + ")");
            }
        }

        /// <summary>Ends the conversation.</summary>
        public void Disconnect()
        {
            if (conversation != IntPtr.Zero)
            {
                DdeDisconnect(conversation);
                conversation = IntPtr.Zero;
            }
            if (instance != 0)
            {
                DdeUninitialize(instance);
                instance = 0;
            }
        }

        /// <summary>The current text of an item.</summary>
        public string Request(string item, int timeout)
        {
            IntPtr data = Transaction(item, XTYP_REQUEST, timeout);
            try
            {
                return ReadText(data);
            }
            finally
            {
                DdeFreeDataHandle(data);
            }
        }

        /// <summary>
        /// Starts an advise loop on an item; each change is raised as Advise (hot: with the data,
        /// otherwise a notice without it).
        /// </summary>
        public void StartAdvise(string item, int format, bool hot, int timeout)
        {
            Transaction(item, hot ? XTYP_ADVSTART : (XTYP_ADVSTART | XTYPF_NODATA), timeout);
        }

        /// <summary>Ends the advise loop of an item.</summary>
        public void StopAdvise(string item, int timeout)
        {
            Transaction(item, XTYP_ADVSTOP, timeout);
        }

        public void Dispose()
        {
            Disconnect();
        }

        private IntPtr Transaction(string item, uint type, int timeout)
        {
            if (!IsConnected)
                throw new InvalidOperationException("DDE 未連線");
            IntPtr hszItem = DdeCreateStringHandleW(instance, item, CP_WINUNICODE);
            try
            {
                uint result;
                IntPtr data = DdeClientTransaction(IntPtr.Zero, 0, conversation, hszItem, CF_TEXT, type, (uint)timeout, out result);
                if (data == IntPtr.Zero)
                    throw new InvalidOperationException("DDE 交易失敗 " + item + " (" + DdeGetLastError(instance) + ")");
                return data;
            }
            finally
            {
                DdeFreeStringHandle(instance, hszItem);
            }
        }

        private static string ReadText(IntPtr data)
        {
            if (data == IntPtr.Zero) return "";
            uint length = DdeGetData(data, null, 0, 0);
            byte[] buffer = new byte[length];
            DdeGetData(data, buffer, length, 0);
            return Encoding.Default.GetString(buffer);
        }

        private IntPtr OnDdeCallback(uint uType, uint uFmt, IntPtr hConv, IntPtr hsz1, IntPtr hsz2, IntPtr hData, UIntPtr dwData1, UIntPtr dwData2)
        {
            switch (uType)
            {
                case XTYP_ADVDATA:
                    StringBuilder item = new StringBuilder(256);
                    DdeQueryStringW(instance, hsz2, item, (uint)item.Capacity, CP_WINUNICODE);
                    string text = ReadText(hData);
                    if (Advise != null) Advise(this, new DdeAdviseEventArgs(item.ToString(), text));
                    return DDE_FACK;
                case XTYP_DISCONNECT:
                    conversation = IntPtr.Zero;
                    return IntPtr.Zero;
            }
            return IntPtr.Zero;
        }
    }
}
