/*
 * Holds a new order and hands it on, through IStandInRequest, as the verb NEW plus a map of short
 * keys to text. Unlike the cancel, change and reduce classes, it sends a "qty" key and no "oid"
 * key.
 */
namespace DallaTor
{
    using System.Collections.Generic;

    /// <summary>
    /// Managed half of NewOrderClass for the stand-in (stubs/DallaTor, stubs/OrderServer): the
    /// request fields the program sets, sent as a new order ("NEW"). The interface members go to
    /// this code; the COM methods declared beside them stay unused.
    /// </summary>
    public partial class NewOrderClass : IStandInRequest
    {
        public string ChannelCode { get; set; }
        public string Account { get; set; }
        public string AccountFlag { get; set; }
        public MarketEnum Market { get; set; }
        public string AE { get; set; }
        public string IB { get; set; }
        public string Symbol { get; set; }
        public OrderTypeEnum OrderType { get; set; }
        public PositionEffectEnum PositionEffect { get; set; }
        public string Price { get; set; }
        public SideEnum Side { get; set; }
        public TimeInForceEnum TimeInForce { get; set; }
        public int Quantity { get; set; }
        public string UserDefineData { get; set; }

        string IStandInRequest.Verb => "NEW";

        /// <summary>
        /// Builds a fresh map on each call. Quantity is an int, so 100 goes out as "100" and an
        /// unset one as "0". UserDefineData is not among the keys.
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
            f["type"] = StandIn.OrderType(OrderType);
            // Sent as the enum's underlying number, not through a StandIn helper, so a member
            // whose value is 2 becomes "2".
            f["pe"] = ((int)PositionEffect).ToString();
            f["price"] = Price;
            f["side"] = StandIn.Side(Side);
            f["tif"] = StandIn.TimeInForce(TimeInForce);
            f["qty"] = Quantity.ToString();
            return f;
        }

        /// <summary>
        /// Both the IOrder and INewOrder versions of getOrderString print through
        /// StandIn.OrderString. getInstance, Attach and Detach throw whatever StandIn.NoComObject
        /// returns.
        /// </summary>
        string IOrder.getOrderString() => StandIn.OrderString(this);
        void IOrder.getInstance(out int Value) => throw StandIn.NoComObject();
        void IOrder.Attach(ref int Value) => throw StandIn.NoComObject();
        void IOrder.Detach() => throw StandIn.NoComObject();

        string INewOrder.getOrderString() => StandIn.OrderString(this);
        void INewOrder.getInstance(out int Value) => throw StandIn.NoComObject();
        void INewOrder.Attach(ref int Value) => throw StandIn.NoComObject();
        void INewOrder.Detach() => throw StandIn.NoComObject();
    }
}
