/*
 * Holds one new order as a class laid out sequentially with Unicode strings. Its fields form the
 * prefix that CancelOrderMessage and ExecutionReportMessage repeat in the same names, types and
 * order, so the shared fields sit at the same positions in all three.
 */
namespace AlroLio
{
/// <summary>
/// A new order (OrderConnection.NewOrder). NID comes from GenerateUniqueID.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
public class NewOrderMessage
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
}
}
