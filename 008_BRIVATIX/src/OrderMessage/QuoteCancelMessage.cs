/*
 * A plain field holder. TaifexConnection.QuoteCancel copies every field, passing Market through
 * ToMarket, where anything but mOptions means Futures.
 */
namespace OrderMessage
{
	/// <summary>
	/// Cancels the quote QuoteID (TaifexConnection.QuoteCancel).
	/// </summary>
	public class QuoteCancelMessage
	{
		public long NID;
		public MarketEnum Market;
		public string AE;
		public string Account;
		public string QuoteID;
		public string Symbol;
		public double BidPrice;
		public double AskPrice;
		public string GatewayData;
		public string Data;
	}
}
