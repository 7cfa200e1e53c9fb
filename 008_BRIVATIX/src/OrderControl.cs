/*
 * Builds and sends single orders from settings held on the instance. The public fields describe
 * account and contract, and NewOrder, DelOrder and ChangeOrder set the side, price, quantity,
 * order id and update flag before calling SendOrder. SendOrder copies everything into a fresh
 * Order.YOrder, assigns a client order id from BRIVATIXOrderLib, records new orders, sends, and
 * then persists the network id. The private fields persist between calls, so an instance keeps its
 * last price, quantity and order id.
 */
namespace BRIVATIX
{
	public class OrderControl
	{
		public string Account="";
		public string SalesID="";
		public string Broker="";

		public string Symbol="";
		public string  Commodity="";
		public string MaturityYearMonth="";
		public string StrikePrice="";
		public char CP=' ';

		public Order.YOrder.TradeKindEnum TradeKind=Order.YOrder.TradeKindEnum.期貨;
		public Order.YOrder.TmInForceEnum TmInForce=Order.YOrder.TmInForceEnum.ROD;
		public Order.YOrder.OrderKindEnum OrderKind=Order.YOrder.OrderKindEnum.自動新平倉;

		private Order.YOrder.SideEnum _BS=Order.YOrder.SideEnum.買;
		private string _price="";

		private Order.YOrder.UpdtFlagEnum UpdtFlag=Order.YOrder.UpdtFlagEnum.新增;
		private ushort _BaseQty;

		private string _OrderId="";

		/// <summary>
		/// 下委託回報請求
		/// </summary>
		/// <param name="BS">買賣別</param>
		/// <param name="price">價格</param>
		/// <param name="BaseQty">口數</param>
		public void NewOrder(Order.YOrder.SideEnum BS, string price,ushort BaseQty)
		{
			_BS = BS;
			_price = price;
			_BaseQty = BaseQty;
			this.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;
			this.SendOrder();
		}

		/// <summary>
		/// 發送委託單
		/// </summary>
		private void SendOrder()
		{
			Order.YOrder order = new Order.YOrder();

			order.UpdtFlag = this.UpdtFlag;
			order.OrderNo = _OrderId;
			order.Side = _BS;
			order.OrdQty = _BaseQty;
			order.OrderKind = this.OrderKind;
			order.TmInForce = this.TmInForce;

			// An empty or "0" price sends a market order with price "0" and forces IOC, overriding
			// the TmInForce field; any other text is sent unchecked as a limit price.
			if (this._price == "" || this._price == "0")
			{
				order.Limit = Order.YOrder.LimitEnum.市價;
				order.Price = "0";
				order.TmInForce = Order.YOrder.TmInForceEnum.IOC;
			}
			else
			{
				order.Limit = Order.YOrder.LimitEnum.限價;
				order.Price = _price;
			}
			order.Account = this.Account;
			order.SalesID = this.SalesID;
			order.Commodity = this.Commodity;
			order.MaturityYearMonth = this.MaturityYearMonth;
			order.Symbol = this.Symbol;

			order.TradeKind = this.TradeKind;
			order.StrikePrice = this.StrikePrice;
			order.CP = this.CP;

			order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();

			// Only new orders are recorded before sending; deletes and price changes skip that
			// step.
			if (UpdtFlag == Order.YOrder.UpdtFlagEnum.新增)
			{
				BRIVATIXOrderLib.OrderNewRecord(ref order);
			    order.SendOrder();
			}else
			{
			    order.SendOrder();
			}
			// WriteNetworkId runs after every send, new or not.
			BRIVATIXOrderLib.WriteNetworkId();
		}

		/// <summary>
		/// 刪除此單
		/// </summary>
		/// <param name="OrderId">委託編號</param>
		public void DelOrder(string OrderId)
		{
			// Only the id and flag change, so the delete is built with the side, quantity and
			// price left from earlier calls; with no earlier price it goes out as a market IOC
			// order.
			this._OrderId = OrderId;
			this.UpdtFlag = Order.YOrder.UpdtFlagEnum.刪單;
			this.SendOrder();
		}

		/// <summary>
		/// 改價
		/// </summary>
		/// <param name="OrderId">委託編號</param>
		/// <param name="price">價格</param>
		public void ChangeOrder(string OrderId, string price)
		{
			this._OrderId = OrderId;
			this._price = price;
			this.UpdtFlag = Order.YOrder.UpdtFlagEnum.改價;
			this.SendOrder();
		}
	}
}
