/*
 * Maps the connection's COM interface onto one OrderSession. Each request object is reduced to a
 * verb, a field dictionary and its UserDefineData before it reaches the session. The session's
 * three events come back as the COM events. The constructor hooks the session once, and the hooks
 * read the handler fields when an event fires, so handlers added or removed later take effect.
 * Each raised event gets a new NameValue built from the session's dictionary.
 */
namespace DallaTor
{
    using System.Collections.Generic;
    using DallaTorStandIn;

    /// <summary>
    /// Managed half of ASyncConnectionClass (asynchronous orders): its interface members go to
    /// the stand-in for the COM server (stubs/DallaTor OrderSession), which talks to the stand-in
    /// order server at the address given to CreatePT (or Create). The COM methods declared beside
    /// them stay unused. Each Send returns once the request is written; the server's first answer
    /// comes back as OnOrderAck, later reports (fill, cancel) as OnOrderConfirm, each NameValue
    /// carrying "UDD" = the request's UserDefineData.
    /// </summary>
    public partial class ASyncConnectionClass
    {
        /// <summary>
        /// Shared by every member: Create and CreatePT both open it, and Destroy and DestroyPT both
        /// close it.
        /// </summary>
        private readonly OrderSession session = new OrderSession();
        /// <summary>
        /// Combined delegates that stay null until the first subscription; the ?.Invoke calls in
        /// the constructor raise nothing while they are null.
        /// </summary>
        private IASyncConnectionEvents_OnDisconnectEventHandler disconnectHandlers;
        private IASyncConnectionEvents_OnOrderAckEventHandler ackHandlers;
        private IASyncConnectionEvents_OnOrderConfirmEventHandler confirmHandlers;

        public ASyncConnectionClass()
        {
            session.Disconnected += () => disconnectHandlers?.Invoke(this);
            session.OrderAck += v => ackHandlers?.Invoke(this, ToNameValue(v));
            session.OrderConfirm += v => confirmHandlers?.Invoke(this, ToNameValue(v));
        }

        /// <summary>
        /// Copies every pair into a fresh bag, so an empty dictionary yields an empty NameValue and
        /// handlers never share one instance.
        /// </summary>
        private static NameValue ToNameValue(Dictionary<string, string> v)
        {
            NameValueClass n = new NameValueClass();
            foreach (KeyValuePair<string, string> kv in v) n.SetValue(kv.Key, kv.Value);
            return n;
        }

        int IASyncConnection.Create(string IP, ushort Port) => session.Create(IP, Port);
        int IASyncConnection.CreatePT(string IP, ushort Port) => session.Create(IP, Port);
        /// <summary>
        /// The session's int result is cast straight to ConnectResultEnum, so its numbers must
        /// match the enum's values; both NameValue arguments are handed on through StandIn.Values.
        /// </summary>
        ConnectResultEnum IASyncConnection.Connect(NameValue LogonInfo, NameValue LogonResult, int TimeoutSec) => (ConnectResultEnum)session.Connect(StandIn.Values(LogonInfo), StandIn.Values(LogonResult), TimeoutSec);
        bool IASyncConnection.Disconnect() => session.Disconnect();
        bool IASyncConnection.IsConnected() => session.IsConnected();
        void IASyncConnection.Destroy() => session.Destroy();
        void IASyncConnection.DestroyPT() => session.Destroy();
        SendResultEnum IASyncConnection.SendNewOrder(NewOrder NewOrder) => Send(NewOrder);
        SendResultEnum IASyncConnection.SendCancelOrder(CancelOrder CancelOrder) => Send(CancelOrder);
        SendResultEnum IASyncConnection.SendReduceOrder(ReduceOrder ReduceOrder) => Send(ReduceOrder);
        SendResultEnum IASyncConnection.SendQueryOrder(QueryOrder QueryOrder) => Send(QueryOrder);
        SendResultEnum IASyncConnection.SendQuoteRequest(QuoteRequest QuoteRequest) => Send(QuoteRequest);
        SendResultEnum IASyncConnection.SendNewQuote(NewQuote NewQuote) => Send(NewQuote);
        SendResultEnum IASyncConnection.SendCancelQuote(CancelQuote CancelQuote) => Send(CancelQuote);
        SendResultEnum IASyncConnection.SendQueryQuote(QueryQuote QueryQuote) => Send(QueryQuote);
        SendResultEnum IASyncConnection.SendChangePriceOrder(ChangePriceOrder ChangePriceOrder) => Send(ChangePriceOrder);

        private SendResultEnum Send(object request)
        {
            // Throws InvalidCastException when the object does not implement IStandInRequest, for
            // example an order object built outside this assembly.
            IStandInRequest r = (IStandInRequest)request;
            // Fields() builds a new dictionary on each call, and the session's int result is cast
            // to SendResultEnum in the same way as Connect.
            return (SendResultEnum)session.SendAsync(r.Verb, r.Fields(), r.UserDefineData);
        }

        event IASyncConnectionEvents_OnDisconnectEventHandler IASyncConnectionEvents_Event.OnDisconnect
        {
            // Adding to a null delegate starts it, and removing a handler that was never added
            // leaves the field unchanged.
            add { disconnectHandlers += value; }
            remove { disconnectHandlers -= value; }
        }

        event IASyncConnectionEvents_OnOrderAckEventHandler IASyncConnectionEvents_Event.OnOrderAck
        {
            add { ackHandlers += value; }
            remove { ackHandlers -= value; }
        }

        event IASyncConnectionEvents_OnOrderConfirmEventHandler IASyncConnectionEvents_Event.OnOrderConfirm
        {
            add { confirmHandlers += value; }
            remove { confirmHandlers -= value; }
        }
    }
}
