/*
 * Carries one two-sided quote. ApiSession.Quote sends NID, Market, Account, Symbol, TimeInForce,
 * both prices and both quantities, and records the ref so that replies come back with QuoteID set.
 */
namespace AlroLio
{
/// <summary>
/// A two-sided quote (OrderConnection.Quote).
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
public class QuoteMessage
{
    public long NID;
    public MarketEnum Market;
    public string IBNO;
    public string BrokerID;
    public string AE;
    public string AccountFlag;
    public string Account;
    public string Symbol;
    public string ExchangeCode;
    public string MaturityMonthYear;
    public double StrikePrice;
    public EventTypeEnum EventType;
    public string Data;
    public string GatewayData;
    public string AENO;
    /// <summary>
    /// Quote goes out as QWR, IOC and FOK under their own names, and anything else as ROD.
    /// </summary>
    public TimeInForceEnum TimeInForce;
    public double BidPrice;
    public double AskPrice;
    public int BidQty;
    public int AskQty;
}
}
