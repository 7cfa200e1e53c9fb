namespace AlroLio
{
/// <summary>
/// A change of the working order OrderID (OrderConnection.ReplaceOrder): Price, or OrderQty as the quantity taken off (0 = price only).
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
public class ReplaceOrderMessage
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
    public OrderTypeEnum OrderType;
    public PositionEffectEnum PositionEffect;
    public TimeInForceEnum TimeInForce;
    public SideEnum Side;
    public int OrderQty;
    public double Price;
    public double StopPx;
    public string OrderID;
}
}
