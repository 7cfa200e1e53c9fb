namespace DallaTor
{
    using System.Collections.Generic;

    /// <summary>
    /// Managed half of OrderClass for the stand-in (stubs/DallaTor, stubs/OrderServer): the request
    /// fields the program sets, sent as no request the program sends ("ORDER"). The interface
    /// members go to this code; the COM methods declared beside them stay unused.
    /// </summary>
    public partial class OrderClass : IStandInRequest
    {
        public string UserDefineData { get; set; }

        string IStandInRequest.Verb => "ORDER";

        Dictionary<string, string> IStandInRequest.Fields()
        {
            Dictionary<string, string> f = new Dictionary<string, string>();
            return f;
        }

        string IOrder.getOrderString() => StandIn.OrderString(this);
        void IOrder.getInstance(out int Value) => throw StandIn.NoComObject();
        void IOrder.Attach(ref int Value) => throw StandIn.NoComObject();
        void IOrder.Detach() => throw StandIn.NoComObject();
    }
}
