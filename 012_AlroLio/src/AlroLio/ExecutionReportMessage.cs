/*
 * Carries one execution report as a class laid out sequentially with Unicode strings. It first
 * repeats the order fields of NewOrderMessage plus OrderID in the same names, types and order. It
 * then adds the report's identifiers, exec type and status, the quantities, the fill price and
 * quantity, bid and ask, and a text.
 */
namespace AlroLio
{
/// <summary>
/// An execution report (OnExecutionReport): the state of one order after a request or a fill. TransactTime is HHmmss...; Price/OrderQty are the order's, LastPx/LastQty the fill's.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
public class ExecutionReportMessage
{
    /// <summary>
    /// The sequential layout follows declaration order, so inserting or moving a field shifts every
    /// field after it.
    /// </summary>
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
    /// <summary>
    /// From here on the fields belong to the report only; everything above matches
    /// CancelOrderMessage field for field.
    /// </summary>
    public string ClOrdID;
    public string QuoteID;
    public string ExecID;
    public ExecTypeEnum ExecType;
    public OrderStatusEnum OrderStatus;
    public TMPExecTypeEnum TMPExecType;
    public string TransactTime;
    public int LeavesQty;
    public int BeforeQty;
    public int CumQty;
    public double LastPx;
    public int LastQty;
    public double BidPrice;
    public double AskPrice;
    public int BidQty;
    public int AskQty;
    public string Text;
}
}
