namespace DallaTor
{
    using DallaTorStandIn;

    /// <summary>
    /// Managed half of OdrConnectionClass (synchronous orders): its interface members go to the
    /// stand-in for the COM server (stubs/DallaTor OrderSession), which talks to the stand-in
    /// order server at the address given to Create. The COM methods declared beside them stay
    /// unused. Each Send waits for the server's answer and writes it into OrderResult.
    /// </summary>
    public partial class OdrConnectionClass
    {
        private readonly OrderSession session = new OrderSession();
        private IOdrConnectionEvents_OnDisconnectEventHandler disconnectHandlers;
        private IOdrConnectionEvents_OnSocketErrorEventHandler socketErrorHandlers;

        public OdrConnectionClass()
        {
            session.Disconnected += () => disconnectHandlers?.Invoke(this);
        }

        int IOdrConnection.Create(string IP, ushort Port) => session.Create(IP, Port);
        ConnectResultEnum IOdrConnection.Connect(NameValue LogonInfo, NameValue LogonResult, int TimeoutSec) => (ConnectResultEnum)session.Connect(StandIn.Values(LogonInfo), StandIn.Values(LogonResult), TimeoutSec);
        bool IOdrConnection.Disconnect() => session.Disconnect();
        bool IOdrConnection.IsConnected() => session.IsConnected();
        void IOdrConnection.Destroy() => session.Destroy();
        SendResultEnum IOdrConnection.SendNewOrder(NewOrder NewOrder, NameValue OrderResult, int TimeoutSec) => Send(NewOrder, OrderResult, TimeoutSec);
        SendResultEnum IOdrConnection.SendCancelOrder(CancelOrder CancelOrder, NameValue OrderResult, int TimeoutSec) => Send(CancelOrder, OrderResult, TimeoutSec);
        SendResultEnum IOdrConnection.SendReduceOrder(ReduceOrder ReduceOrder, NameValue OrderResult, int TimeoutSec) => Send(ReduceOrder, OrderResult, TimeoutSec);
        SendResultEnum IOdrConnection.SendQuoteRequest(QuoteRequest QuoteRequest, NameValue OrderResult, int TimeoutSec) => Send(QuoteRequest, OrderResult, TimeoutSec);
        SendResultEnum IOdrConnection.SendNewQuote(NewQuote NewQuote, NameValue OrderResult, int TimeoutSec) => Send(NewQuote, OrderResult, TimeoutSec);
        SendResultEnum IOdrConnection.SendCancelQuote(CancelQuote CancelQuote, NameValue OrderResult, int TimeoutSec) => Send(CancelQuote, OrderResult, TimeoutSec);
        SendResultEnum IOdrConnection.SendQueryOrder(QueryOrder QueryOrder, NameValue OrderResult, int TimeoutSec) => Send(QueryOrder, OrderResult, TimeoutSec);
        SendResultEnum IOdrConnection.SendQueryQuote(QueryQuote QueryQuote, NameValue OrderResult, int TimeoutSec) => Send(QueryQuote, OrderResult, TimeoutSec);
        SendResultEnum IOdrConnection.SendChangePriceOrder(ChangePriceOrder ChangePriceOrder, NameValue OrderResult, int TimeoutSec) => Send(ChangePriceOrder, OrderResult, TimeoutSec);

        private SendResultEnum Send(object request, NameValue OrderResult, int TimeoutSec)
        {
            IStandInRequest r = (IStandInRequest)request;
            return (SendResultEnum)session.Send(r.Verb, r.Fields(), StandIn.Values(OrderResult), TimeoutSec);
        }

        event IOdrConnectionEvents_OnDisconnectEventHandler IOdrConnectionEvents_Event.OnDisconnect
        {
            add { disconnectHandlers += value; }
            remove { disconnectHandlers -= value; }
        }

        /// <summary>The stand-in reports a broken line as OnDisconnect; it raises no socket errors.</summary>
        event IOdrConnectionEvents_OnSocketErrorEventHandler IOdrConnectionEvents_Event.OnSocketError
        {
            add { socketErrorHandlers += value; }
            remove { socketErrorHandlers -= value; }
        }
    }
}
