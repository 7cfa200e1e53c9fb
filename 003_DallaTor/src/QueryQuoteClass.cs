namespace DallaTor
{
    using System.Collections.Generic;

    /// <summary>
    /// Managed half of QueryQuoteClass for the stand-in (stubs/DallaTor, stubs/OrderServer): the
    /// request fields the program sets, sent as a quote query, which the program does not send
    /// ("QUERYQUOTE"). The interface members go to this code; the COM methods declared beside them
    /// stay unused.
    /// </summary>
    public partial class QueryQuoteClass : IStandInRequest
    {
        public string UserDefineData { get; set; }

        string IStandInRequest.Verb => "QUERYQUOTE";

        Dictionary<string, string> IStandInRequest.Fields()
        {
            Dictionary<string, string> f = new Dictionary<string, string>();
            return f;
        }

        string IOrder.getOrderString() => StandIn.OrderString(this);
        void IOrder.getInstance(out int Value) => throw StandIn.NoComObject();
        void IOrder.Attach(ref int Value) => throw StandIn.NoComObject();
        void IOrder.Detach() => throw StandIn.NoComObject();

        string IQueryQuote.getOrderString() => StandIn.OrderString(this);
        void IQueryQuote.getInstance(out int Value) => throw StandIn.NoComObject();
        void IQueryQuote.Attach(ref int Value) => throw StandIn.NoComObject();
        void IQueryQuote.Detach() => throw StandIn.NoComObject();
    }
}
