/*
 * A plain field holder. CancelOrder passes Market and Side through ToMarket and ToSide, and casts
 * OrderType and TimeInForce by number.
 */
namespace OrderMessage
{
	/// <summary>
	/// Cancels the working order OrderID (TaifexConnection.CancelOrder).
	/// </summary>
	public class CancelOrderMessage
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
		public TimeInForceEnum TimeInForce;
		public TradingSessionIDEnum TradingSessionID;
		public string GatewayData;
		public string Data;
	}
}
