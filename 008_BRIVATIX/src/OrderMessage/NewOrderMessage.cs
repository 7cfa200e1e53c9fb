namespace OrderMessage
{
	/// <summary>
	/// A new order for TaifexConnection.NewOrder. NID is the id from GenerateUniqueID; the reports
	/// of the order carry it back.
	/// </summary>
	public class NewOrderMessage
	{
		public long NID;
		public string OrderID;
		public MarketEnum Market;
		public string AE;
		public string Account;
		public string Symbol;
		public string MaturityMonthYear;
		public double StrikePrice;
		public SideEnum Side;
		public OrderTypeEnum OrderType;
		public double Price;
		public int OrderQty;
		public TimeInForceEnum TimeInForce;
		public PositionEffectEnum PositionEffect;
		public TradingSessionIDEnum TradingSessionID;
		public string GatewayData;
		public string Data;
	}
}
