/*
 * Holds a price change for a working order and hands it on, through IStandInRequest, as the verb
 * REPLACE. The new Price goes under "price" and the order key under "oid". The IOrder and
 * IChangePriceOrder views share one body per member: getOrderString goes to StandIn.OrderString,
 * and the other three throw.
 */
namespace DallaTor
{
    using System.Collections.Generic;

    /// <summary>
    /// Managed half of ChangePriceOrderClass for the stand-in (stubs/DallaTor, stubs/OrderServer):
    /// the request fields the program sets, sent as a new Price for the working order OrderNo
    /// ("REPLACE"). The interface members go to this code; the COM methods declared beside them
    /// stay unused.
    /// </summary>
    public partial class ChangePriceOrderClass : IStandInRequest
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
        public string OrderNo { get; set; }
        public string UserDefineData { get; set; }

        /// <summary>
        /// ReduceOrderClass sends this same verb, and the two differ only in their keys. This one
        /// sends "price", where that one sends "orderprice" and "reduce".
        /// </summary>
        string IStandInRequest.Verb => "REPLACE";

        /// <summary>
        /// Builds a fresh map on each call, and UserDefineData is not among its keys. Null strings
        /// are stored as null values, and PositionEffect is sent as its raw number.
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
            f["pe"] = ((int)PositionEffect).ToString();
            f["price"] = Price;
            f["side"] = StandIn.Side(Side);
            f["tif"] = StandIn.TimeInForce(TimeInForce);
            f["oid"] = OrderNo;
            return f;
        }

        string IOrder.getOrderString() => StandIn.OrderString(this);
        /// <summary>
        /// These throw the exception StandIn.NoComObject returns, so any caller that needs the COM
        /// instance handle fails here.
        /// </summary>
        void IOrder.getInstance(out int Value) => throw StandIn.NoComObject();
        void IOrder.Attach(ref int Value) => throw StandIn.NoComObject();
        void IOrder.Detach() => throw StandIn.NoComObject();

        string IChangePriceOrder.getOrderString() => StandIn.OrderString(this);
        void IChangePriceOrder.getInstance(out int Value) => throw StandIn.NoComObject();
        void IChangePriceOrder.Attach(ref int Value) => throw StandIn.NoComObject();
        void IChangePriceOrder.Detach() => throw StandIn.NoComObject();
    }
}
