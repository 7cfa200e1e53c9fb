/*
 * Holds a two-sided quote and hands it on, through IStandInRequest, as the verb QUOTE, with the
 * bid and ask prices and quantities under their own keys. It carries no OrderType, Side,
 * PositionEffect or order key.
 */
namespace DallaTor
{
    using System.Collections.Generic;

    /// <summary>
    /// Managed half of NewQuoteClass for the stand-in (stubs/DallaTor, stubs/OrderServer): the
    /// request fields the program sets, sent as a two-sided quote ("QUOTE"). The interface members
    /// go to this code; the COM methods declared beside them stay unused.
    /// </summary>
    public partial class NewQuoteClass : IStandInRequest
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
        public int BidQuantity { get; set; }
        public int AskQuantity { get; set; }
        public TimeInForceEnum TimeInForce { get; set; }
        public string UserDefineData { get; set; }

        string IStandInRequest.Verb => "QUOTE";

        /// <summary>
        /// Builds a fresh map on each call. Prices pass as the strings that were set, and
        /// quantities become decimal text: a BidQuantity of 10 gives "10", and an unset one gives
        /// "0". UserDefineData is left out.
        /// </summary>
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
            f["bidqty"] = BidQuantity.ToString();
            f["askqty"] = AskQuantity.ToString();
            // Market and TimeInForce are the enums this request converts, each through its StandIn
            // helper.
            f["tif"] = StandIn.TimeInForce(TimeInForce);
            return f;
        }

        /// <summary>
        /// The IOrder and INewQuote views share one body per member: getOrderString prints through
        /// StandIn.OrderString, and the rest throw.
        /// </summary>
        string IOrder.getOrderString() => StandIn.OrderString(this);
        void IOrder.getInstance(out int Value) => throw StandIn.NoComObject();
        void IOrder.Attach(ref int Value) => throw StandIn.NoComObject();
        void IOrder.Detach() => throw StandIn.NoComObject();

        string INewQuote.getOrderString() => StandIn.OrderString(this);
        void INewQuote.getInstance(out int Value) => throw StandIn.NoComObject();
        void INewQuote.Attach(ref int Value) => throw StandIn.NoComObject();
        void INewQuote.Detach() => throw StandIn.NoComObject();
    }
}
