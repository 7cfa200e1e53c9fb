namespace DallaTor
{
    using System.Collections.Generic;

    /// <summary>
    /// Managed half of QuoteRequestClass for the stand-in (stubs/DallaTor, stubs/OrderServer): the
    /// request fields the program sets, sent as a quote request, which the program does not send
    /// ("QUOTEREQUEST"). The interface members go to this code; the COM methods declared beside
    /// them stay unused.
    /// </summary>
    public partial class QuoteRequestClass : IStandInRequest
    {
        public string UserDefineData { get; set; }

        string IStandInRequest.Verb => "QUOTEREQUEST";

        Dictionary<string, string> IStandInRequest.Fields()
        {
            Dictionary<string, string> f = new Dictionary<string, string>();
            return f;
        }

        string IOrder.getOrderString() => StandIn.OrderString(this);
        void IOrder.getInstance(out int Value) => throw StandIn.NoComObject();
        void IOrder.Attach(ref int Value) => throw StandIn.NoComObject();
        void IOrder.Detach() => throw StandIn.NoComObject();

        string IQuoteRequest.getOrderString() => StandIn.OrderString(this);
        void IQuoteRequest.getInstance(out int Value) => throw StandIn.NoComObject();
        void IQuoteRequest.Attach(ref int Value) => throw StandIn.NoComObject();
        void IQuoteRequest.Detach() => throw StandIn.NoComObject();
    }
}
