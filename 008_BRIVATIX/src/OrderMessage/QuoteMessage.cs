/*
 * A plain field holder. TaifexConnection.Quote copies every field into one AlroLio quote, with
 * Market through ToMarket and TimeInForce cast by number.
 */
namespace OrderMessage
{
	/// <summary>
	/// A two-sided quote (TaifexConnection.Quote).
	/// </summary>
	public class QuoteMessage
	{
		public long NID;
		public MarketEnum Market;
		public string AE;
		public string Account;
		public string Symbol;
		public double BidPrice;
		public double AskPrice;
		public int BidQty;
		public int AskQty;
		public TimeInForceEnum TimeInForce;
		public string GatewayData;
		public string Data;
	}
}
