namespace DallaTor
{
    using System.Collections.Generic;

    /// <summary>
    /// Managed half of CancelQuoteClass for the stand-in (stubs/DallaTor, stubs/OrderServer): the
    /// request fields the program sets, sent as a cancel of the quote QuoteNo ("QUOTECANCEL"). The
    /// interface members go to this code; the COM methods declared beside them stay unused.
    /// </summary>
    public partial class CancelQuoteClass : IStandInRequest
    {
        public string ChannelCode { get; set; }
        public string Account { get; set; }
        public string AccountFlag { get; set; }
        public MarketEnum Market { get; set; }
        public string AE { get; set; }
        public string IB { get; set; }
        public string Symbol { get; set; }
        public string BidPrice { get; set; }
        public string AskPrice { get; set; }
        public string QuoteNo { get; set; }
        public string UserDefineData { get; set; }

        string IStandInRequest.Verb => "QUOTECANCEL";

        Dictionary<string, string> IStandInRequest.Fields()
        {
            Dictionary<string, string> f = new Dictionary<string, string>();
            f["ch"] = ChannelCode;
            f["acc"] = Account;
            f["accflag"] = AccountFlag;
            f["market"] = StandIn.Market(Market);
            f["ae"] = AE;
            f["ib"] = IB;
            f["sym"] = Symbol;
            f["bidpx"] = BidPrice;
            f["askpx"] = AskPrice;
            f["oid"] = QuoteNo;
            return f;
        }

        string IOrder.getOrderString() => StandIn.OrderString(this);
        void IOrder.getInstance(out int Value) => throw StandIn.NoComObject();
        void IOrder.Attach(ref int Value) => throw StandIn.NoComObject();
        void IOrder.Detach() => throw StandIn.NoComObject();

        string ICancelQuote.getOrderString() => StandIn.OrderString(this);
        void ICancelQuote.getInstance(out int Value) => throw StandIn.NoComObject();
        void ICancelQuote.Attach(ref int Value) => throw StandIn.NoComObject();
        void ICancelQuote.Detach() => throw StandIn.NoComObject();
    }
}
