using System;

namespace MelvoTra {
    /// <summary>
    /// Methods of the quote connection. The native API is not loaded (Mono runs no mixed-mode
    /// image); each call goes to the managed half, QuoteConnectionImpl, which talks to the quote
    /// server over TCP and raises the events declared in QuoteConnection.cs.
    /// </summary>
    public partial class QuoteConnection {
        private QuoteConnectionImpl FImpl;
        private bool FUseTAIFEXCT;
        private IQuoteConnectionEvents_OnIEPxInfoEventHandler IEPxInfo_delegate;

        private QuoteConnectionImpl Impl {
            get {
                if (FImpl == null) FImpl = new QuoteConnectionImpl(this);
                return FImpl;
            }
        }

        /// <summary>
        /// 建立 API. Config is passed on as given; UseSpi asks for events (always raised here).
        /// </summary>
        public void Create2(string Config, bool UseSpi) {
            if (FImpl == null) FImpl = new QuoteConnectionImpl(this);
        }

        /// <summary>
        /// 是否使用期交所商品代碼 (TAIFEX contract codes) for domestic contracts.
        /// </summary>
        public void UseTAIFEXCT(bool Use) {
            FUseTAIFEXCT = Use;
        }

        /// <summary>
        /// 連線: returns at once; OnConnected follows, or OnDisconnected after TimeoutSec seconds.
        /// </summary>
        public void Connect(string IP, int Port, int TimeoutSec) {
            Impl.Connect(IP, Port, TimeoutSec);
        }

        /// <summary>
        /// 登入; the reply comes with OnLogonReply. Subscriptions made before it are sent once the
        /// logon is accepted.
        /// </summary>
        public void Logon(string UserID, string Password, string Branch, EnumLogonType LogonType, string Account,
            bool AutoRecover, EnumConnectionType ConnectionType, EnumMessageEliding MessageEliding) {
            Impl.Logon(UserID, Password);
        }

        /// <summary>
        /// 下載商品檔; OnContractDownloadCompleted follows.
        /// </summary>
        public void DownloadContract() {
            Impl.DownloadContract();
        }

        public int SymbolCount(string Exchange) {
            return Impl.SymbolCount(Exchange);
        }

        public string GetExchange(int Index) {
            return Impl.GetExchange(Index);
        }

        public string GetSymbol(string Exchange, int Index) {
            return Impl.GetSymbol(Exchange, Index);
        }

        /// <summary>
        /// Sets Definition to the downloaded contract, or to null when there is none.
        /// </summary>
        public void GetSecurityDefinition(string Exchange, string Symbol, ref SecurityDefinition Definition) {
            Definition = Impl.GetSecurityDefinition(Exchange, Symbol);
        }

        /// <summary>
        /// 訂閱: a snapshot (OnRecover) first, then trades and book updates.
        /// </summary>
        public void Subscribe(string Exchange, string Symbol, EnumSubscribeType SubscribeType) {
            Impl.Subscribe(Exchange, Symbol);
        }

        public void Unsubscribe(string Exchange, string Symbol) {
            Impl.Unsubscribe(Exchange, Symbol);
        }

        public void UnsubscribeAll() {
            Impl.UnsubscribeAll();
        }

        /// <summary>
        /// 斷線 on request: raises no OnDisconnected.
        /// </summary>
        public void Disconnect() {
            if (FImpl != null) FImpl.Close(false);
        }

        /// <summary>
        /// 試撮資訊
        /// </summary>
        public event IQuoteConnectionEvents_OnIEPxInfoEventHandler OnIEPxInfo {
            add { IEPxInfo_delegate = (IQuoteConnectionEvents_OnIEPxInfoEventHandler)System.Delegate.Combine(IEPxInfo_delegate, value); }
            remove { IEPxInfo_delegate = (IQuoteConnectionEvents_OnIEPxInfoEventHandler)System.Delegate.Remove(IEPxInfo_delegate, value); }
        }
        public void raise_OnIEPxInfo(IEPxInfo stIEPxInfo) {
            IQuoteConnectionEvents_OnIEPxInfoEventHandler handler = IEPxInfo_delegate;
            if (handler != null) {
                handler(stIEPxInfo);
            }
        }

        protected virtual unsafe void Dispose(bool disposing) {
            if (FImpl != null) FImpl.Close(true);
            FImpl = null;
            FMelvoTraApi = null;
            FMelvoTraSpi = null;
        }
    }
}
