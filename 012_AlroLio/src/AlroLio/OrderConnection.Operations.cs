using System;
using System.Runtime.InteropServices;
using AlroLio.OrderConnectionImpl;

namespace AlroLio
{
    /// <summary>
    /// The rest of OrderConnection: creation and release of the API object, the handlers the
    /// callback table points at, and the methods and settings the program (008) calls. The API
    /// object is the managed half (OrderConnectionImpl.IAlroLioApi / ApiSession) that talks to the
    /// stand-in order server instead of the native AlroLio library.
    /// </summary>
    public unsafe partial class OrderConnection
    {
        private void Initialize()
        {
            FAlroLioApi = IAlroLioApi.Create(this);
        }

        ~OrderConnection()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            IAlroLioApi.Release(FAlroLioApi);
            FAlroLioApi = null;
            if (FAlroLioSpi != null)
            {
                Marshal.FreeHGlobal((IntPtr)FAlroLioSpi);
                FAlroLioSpi = null;
            }
        }

        internal void OnConnectedHandler() { raise_OnConnected(); }
        internal void OnDisconnectedHandler() { raise_OnDisconnected(); }
        internal void OnLogonReplyHandler(string ReplyString, LogonResultEnum Result, int CID) { raise_OnLogonReply(ReplyString, Result, CID); }
        internal void OnExecutionReportHandler(ExecutionReportMessage Msg, ExecDupEnum PossDup) { raise_OnExecutionReport(Msg, PossDup); }
        internal void OnRecoverFinishedHandler(int Count) { raise_OnRecoverFinished(Count); }
        internal void OnCancelWorkingHandler(CancelWorkingResultEnum Result, int Count) { raise_OnCancelWorking(Result, Count); }
        internal void OnNewsHandler(NewsMessage Msg) { raise_OnNews(Msg); }
        internal void OnRspQueryHandler(int QueryID, string Result) { raise_OnRspQuery(QueryID, Result); }

        private ApiSession Api => IAlroLioApi.Of(FAlroLioApi);

        /// <summary>
        /// Sets the API up for one client. The licence string is kept as given; the stand-in does
        /// not check it.
        /// </summary>
        public bool Create6(string ClientName, APIEnum Api, string License, bool MultiThread, out string ErrMsg)
        {
            this.Api.ClientName = ClientName;
            this.Api.License = License;
            ErrMsg = "";
            return true;
        }

        /// <summary>Connects to Host:Port; OnConnected (or OnDisconnected on failure) follows.</summary>
        public void Connect2(string Host, int Port, int TimeoutSec) { Api.Connect2(Host, Port, TimeoutSec); }

        /// <summary>Logs on; OnLogonReply follows.</summary>
        public bool Logon(string ID, string Password, string Account, ConnectionTypeEnum ConnectionType, LogonTypeEnum LogonType) { return Api.Logon(ID, Password, Account); }

        /// <summary>Sends back every order of the logged-on id as reports, then OnRecoverFinished.</summary>
        public bool Recover(string ClntOrdNo, RecoverTypeEnum RecoverType, RecoverMarketEnum RecoverMarket) { return Api.Recover(); }

        public long GenerateUniqueID(MarketEnum Market, MessageTypeEnum MessageType) { return Api.GenerateUniqueID(); }

        public bool NewOrder(NewOrderMessage Msg) { return Api.NewOrder(Msg); }
        public bool CancelOrder(CancelOrderMessage Msg) { return Api.CancelOrder(Msg); }
        public bool ReplaceOrder(ReplaceOrderMessage Msg) { return Api.ReplaceOrder(Msg); }
        public bool Quote(QuoteMessage Msg) { return Api.Quote(Msg); }
        public bool QuoteCancel(QuoteCancelMessage Msg) { return Api.QuoteCancel(Msg); }

        public void Disconnect() { Api.Disconnect(); }

        /// <summary>Releases the API object; the connection cannot be used afterwards.</summary>
        public void Destroy() { Dispose(); }

        public bool IsConnected { get { return FAlroLioApi != null && Api.IsConnected; } }

        public void SetDebugLog(string FileName) { Api.DebugLog = FileName; }
        public void SetBrokerID(MarketEnum Market, string BrokerID) { Api.BrokerIDs[Market] = BrokerID; }
        public void SetLanguage(MessageLanguageEnum Language) { }
        public void AddSellSide(SellSideTypeEnum SellSide) { }

        public string ClearMemberID { get { return Api.ClearMemberID; } set { Api.ClearMemberID = value; } }
        public bool UseNewFuturesSymbol { get; set; }
        public bool EnablePandingNewAck { get; set; }
    }
}
