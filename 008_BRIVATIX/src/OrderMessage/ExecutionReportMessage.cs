namespace OrderMessage
{
	/// <summary>
	/// A report on an order or quote (TaifexConnection.OnExecutionReport). BeforeQty and LeavesQty
	/// are the open quantity before and after the request.
	/// </summary>
	public class ExecutionReportMessage
	{
		public long NID;
		public MarketEnum Market;
		public string AE;
		public string Account;
		public string Symbol;
		public string OrderID;
		public string ClOrdID;
		public SideEnum Side;
		public OrderTypeEnum OrderType;
		public double Price;
		public int OrderQty;
		public TimeInForceEnum TimeInForce;
		public PositionEffectEnum PositionEffect;
		public ExecTypeEnum ExecType;
		public OrderStatusEnum OrderStatus;
		public TMPExecTypeEnum TMPExecType;
		public int BeforeQty;
		public int LeavesQty;
		public double LastPx;
		public string Data;
		public string Text;
	}
}
