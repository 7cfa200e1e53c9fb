namespace OrderMessage
{
	/// <summary>
	/// Changes the price (OrderQty 0) or lowers the quantity of the working order OrderID
	/// (TaifexConnection.ReplaceOrder).
	/// </summary>
	public class ReplaceOrderMessage
	{
		public long NID;
		public MarketEnum Market;
		public string Account;
		public string OrderID;
		public string Symbol;
		public string MaturityMonthYear;
		public double StrikePrice;
		public SideEnum Side;
		public OrderTypeEnum OrderType;
		public double Price;
		public int OrderQty;
		public TimeInForceEnum TimeInForce;
		public PositionEffectEnum PositionEffect;
		public string GatewayData;
		public string Data;
	}
}
