/*
 * Adapts the domestic order gateway session onto one AlroLio order connection held in a field.
 * Each outgoing call copies the OrderMessage request field by field into a new AlroLio message.
 * Market and side go through ToMarket and ToSide, and the enums that share numbers are cast. The
 * boolean send result then becomes 0 or -1. Incoming AlroLio events are raised again as this
 * class's events. The execution report is rebuilt as an OrderMessage.ExecutionReportMessage, with
 * its exec type and order status mapped case by case.
 */
using System;

namespace OrderConnection
{
	/// <summary>
	/// The Speedy domestic order gateway session (COM class OrderConnection.TaifexConnection in
	/// OrderConnection.dll, which Mono cannot activate). It is carried here by the AlroLio order
	/// API (012, AlroLio.OrderConnection), which speaks to the same order server: requests and
	/// reports are translated between the OrderMessage and AlroLio types; the enum values of
	/// order type, time in force, position effect and TMP exec type are the same numbers in both.
	/// Connect is answered by OnConnected (or OnDisconnected), Logon by OnLogonReply.
	/// </summary>
	public class TaifexConnection
	{
		/// <summary>
		/// The single AlroLio session behind every method. It is assigned only in the constructor,
		/// so Connect, Logon and all order calls reach the same instance.
		/// </summary>
		private AlroLio.OrderConnection conn;

		/// <summary>
		/// The four events mirror the AlroLio ones. With no subscriber the forwarders do nothing,
		/// and an incoming execution report is then not even converted.
		/// </summary>
		public event ITaifexConnectionEvents_OnConnectedEventHandler OnConnected;
		public event ITaifexConnectionEvents_OnDisconnectedEventHandler OnDisconnected;
		public event ITaifexConnectionEvents_OnLogonReplyEventHandler OnLogonReply;
		public event ITaifexConnectionEvents_OnExecutionReportEventHandler OnExecutionReport;

		public TaifexConnection()
		{
			conn = new AlroLio.OrderConnection();
			// Each forwarder reads the event into a local first. The null test and the call then
			// see the same delegate even if a subscriber is removed in between.
			conn.OnConnected += delegate () { ITaifexConnectionEvents_OnConnectedEventHandler h = OnConnected; if (h != null) h(); };
			conn.OnDisconnected += delegate () { ITaifexConnectionEvents_OnDisconnectedEventHandler h = OnDisconnected; if (h != null) h(); };
			// Logon replies and execution reports need their arguments converted, so they go to
			// the named handlers below rather than to inline delegates.
			conn.OnLogonReply += Conn_OnLogonReply;
			conn.OnExecutionReport += Conn_OnExecutionReport;
			string errMsg;
			// The AlroLio session is set up here at construction, before any Connect call is
			// possible.
			conn.Create6("TaifexConnection", AlroLio.APIEnum.ConnectionService, "", true, out errMsg);
		}

		public void Connect(string HostIP, int HostPort)
		{
			conn.Connect2(HostIP, HostPort, 10);
		}

		public void Logon(string ID, string Password, string Account, ConnectionTypeEnum ConnectionType)
		{
			// Always asks for an order connection with logon type RQ. The outcome arrives through
			// Conn_OnLogonReply as lrOK or lrFailed.
			conn.Logon(ID, Password, Account, AlroLio.ConnectionTypeEnum.Order, AlroLio.LogonTypeEnum.RQ);
		}

		public void Disconnect()
		{
			conn.Disconnect();
		}

		/// <summary>
		/// Maps the message type onto AlroLio's. Cancel, replace, quote and quote cancel map one to
		/// one; anything else, new orders among them, becomes New. Example: mtReplace with mOptions
		/// asks the connection for a Replace id in market FO.
		/// </summary>
		public long GenerateUniqueID(OrderMessage.MarketEnum Market, OrderMessage.MessageTypeEnum MessageType)
		{
			AlroLio.MessageTypeEnum type;
			switch (MessageType)
			{
				case OrderMessage.MessageTypeEnum.mtCancel: type = AlroLio.MessageTypeEnum.Cancel; break;
				case OrderMessage.MessageTypeEnum.mtReplace: type = AlroLio.MessageTypeEnum.Replace; break;
				case OrderMessage.MessageTypeEnum.mtQuote: type = AlroLio.MessageTypeEnum.Quote; break;
				case OrderMessage.MessageTypeEnum.mtQuoteCancel: type = AlroLio.MessageTypeEnum.QuoteCancel; break;
				default: type = AlroLio.MessageTypeEnum.New; break;
			}
			return conn.GenerateUniqueID(ToMarket(Market), type);
		}

		/// <summary>
		/// 0 when the request went out, -1 when it did not.
		/// </summary>
		public int NewOrder(OrderMessage.NewOrderMessage Msg)
		{
			// A fresh AlroLio message is built on each call and Msg is only read. NID is copied
			// unchanged, which is what lets the caller match reports to the id it generated.
			AlroLio.NewOrderMessage m = new AlroLio.NewOrderMessage();
			m.NID = Msg.NID;
			m.Market = ToMarket(Msg.Market);
			m.AE = Msg.AE;
			m.Account = Msg.Account;
			m.Symbol = Msg.Symbol;
			m.MaturityMonthYear = Msg.MaturityMonthYear;
			m.StrikePrice = Msg.StrikePrice;
			m.Side = ToSide(Msg.Side);
			// The cast keeps the number as is. A value with no name in the AlroLio enum still goes
			// out as that number, because C# enum casts do not check the value.
			m.OrderType = (AlroLio.OrderTypeEnum)(int)Msg.OrderType;
			m.Price = Msg.Price;
			m.OrderQty = Msg.OrderQty;
			m.TimeInForce = (AlroLio.TimeInForceEnum)(int)Msg.TimeInForce;
			m.PositionEffect = (AlroLio.PositionEffectEnum)(int)Msg.PositionEffect;
			m.GatewayData = Msg.GatewayData;
			m.Data = Msg.Data;
			return conn.NewOrder(m) ? 0 : -1;
		}

		public int CancelOrder(OrderMessage.CancelOrderMessage Msg)
		{
			// The order is identified by OrderID. The message has no AE, quantity or position
			// effect, so only these fields are copied.
			AlroLio.CancelOrderMessage m = new AlroLio.CancelOrderMessage();
			m.NID = Msg.NID;
			m.Market = ToMarket(Msg.Market);
			m.Account = Msg.Account;
			m.OrderID = Msg.OrderID;
			m.Symbol = Msg.Symbol;
			m.MaturityMonthYear = Msg.MaturityMonthYear;
			m.StrikePrice = Msg.StrikePrice;
			// ToSide sends anything other than sBuy as Sell, so a cancel with side sNone goes out
			// as Sell.
			m.Side = ToSide(Msg.Side);
			m.OrderType = (AlroLio.OrderTypeEnum)(int)Msg.OrderType;
			m.Price = Msg.Price;
			m.TimeInForce = (AlroLio.TimeInForceEnum)(int)Msg.TimeInForce;
			m.GatewayData = Msg.GatewayData;
			m.Data = Msg.Data;
			return conn.CancelOrder(m) ? 0 : -1;
		}

		public int ReplaceOrder(OrderMessage.ReplaceOrderMessage Msg)
		{
			// Same field set as a new order plus OrderID, minus AE.
			AlroLio.ReplaceOrderMessage m = new AlroLio.ReplaceOrderMessage();
			m.NID = Msg.NID;
			m.Market = ToMarket(Msg.Market);
			m.Account = Msg.Account;
			m.OrderID = Msg.OrderID;
			m.Symbol = Msg.Symbol;
			m.MaturityMonthYear = Msg.MaturityMonthYear;
			m.StrikePrice = Msg.StrikePrice;
			m.Side = ToSide(Msg.Side);
			m.OrderType = (AlroLio.OrderTypeEnum)(int)Msg.OrderType;
			m.Price = Msg.Price;
			m.OrderQty = Msg.OrderQty;
			m.TimeInForce = (AlroLio.TimeInForceEnum)(int)Msg.TimeInForce;
			m.PositionEffect = (AlroLio.PositionEffectEnum)(int)Msg.PositionEffect;
			m.GatewayData = Msg.GatewayData;
			m.Data = Msg.Data;
			return conn.ReplaceOrder(m) ? 0 : -1;
		}

		public int Quote(OrderMessage.QuoteMessage Msg)
		{
			// A quote carries no side, order type or position effect; both legs' prices and
			// quantities travel in one message.
			AlroLio.QuoteMessage m = new AlroLio.QuoteMessage();
			m.NID = Msg.NID;
			m.Market = ToMarket(Msg.Market);
			m.AE = Msg.AE;
			m.Account = Msg.Account;
			m.Symbol = Msg.Symbol;
			m.BidPrice = Msg.BidPrice;
			m.AskPrice = Msg.AskPrice;
			m.BidQty = Msg.BidQty;
			m.AskQty = Msg.AskQty;
			m.TimeInForce = (AlroLio.TimeInForceEnum)(int)Msg.TimeInForce;
			m.GatewayData = Msg.GatewayData;
			m.Data = Msg.Data;
			return conn.Quote(m) ? 0 : -1;
		}

		public int QuoteCancel(OrderMessage.QuoteCancelMessage Msg)
		{
			// Names the quote by QuoteID and sends the bid and ask prices, but no quantities and
			// no time in force.
			AlroLio.QuoteCancelMessage m = new AlroLio.QuoteCancelMessage();
			m.NID = Msg.NID;
			m.Market = ToMarket(Msg.Market);
			m.AE = Msg.AE;
			m.Account = Msg.Account;
			m.QuoteID = Msg.QuoteID;
			m.Symbol = Msg.Symbol;
			m.BidPrice = Msg.BidPrice;
			m.AskPrice = Msg.AskPrice;
			m.GatewayData = Msg.GatewayData;
			m.Data = Msg.Data;
			return conn.QuoteCancel(m) ? 0 : -1;
		}

		/// <summary>
		/// Only Success becomes lrOK; every other AlroLio result is reported as lrFailed. The reply
		/// text and CID pass through unchanged.
		/// </summary>
		private void Conn_OnLogonReply(string ReplyString, AlroLio.LogonResultEnum Result, int CID)
		{
			ITaifexConnectionEvents_OnLogonReplyEventHandler h = OnLogonReply;
			if (h != null)
				h(ReplyString, Result == AlroLio.LogonResultEnum.Success ? LogonResultEnum.lrOK : LogonResultEnum.lrFailed, CID);
		}

		private void Conn_OnExecutionReport(AlroLio.ExecutionReportMessage Msg, AlroLio.ExecDupEnum PossDup)
		{
			ITaifexConnectionEvents_OnExecutionReportEventHandler h = OnExecutionReport;
			// Returns before building the message when nobody listens, so no conversion work is
			// done.
			if (h == null)
				return;
			OrderMessage.ExecutionReportMessage m = new OrderMessage.ExecutionReportMessage();
			m.NID = Msg.NID;
			// Only FO becomes mOptions and any other market is reported as mFutures, the reverse
			// of ToMarket.
			m.Market = Msg.Market == AlroLio.MarketEnum.FO ? OrderMessage.MarketEnum.mOptions : OrderMessage.MarketEnum.mFutures;
			m.AE = Msg.AE;
			m.Account = Msg.Account;
			m.Symbol = Msg.Symbol;
			m.OrderID = Msg.OrderID;
			m.ClOrdID = Msg.ClOrdID;
			// Buy and Sell map across and any other side becomes sNone. The outgoing ToSide has no
			// such case.
			m.Side = Msg.Side == AlroLio.SideEnum.Buy ? OrderMessage.SideEnum.sBuy : (Msg.Side == AlroLio.SideEnum.Sell ? OrderMessage.SideEnum.sSell : OrderMessage.SideEnum.sNone);
			m.OrderType = (OrderMessage.OrderTypeEnum)(int)Msg.OrderType;
			m.Price = Msg.Price;
			m.OrderQty = Msg.OrderQty;
			m.TimeInForce = (OrderMessage.TimeInForceEnum)(int)Msg.TimeInForce;
			m.PositionEffect = (OrderMessage.PositionEffectEnum)(int)Msg.PositionEffect;
			m.ExecType = ToExecType(Msg.ExecType);
			m.OrderStatus = ToOrderStatus(Msg.OrderStatus);
			m.TMPExecType = (OrderMessage.TMPExecTypeEnum)(int)Msg.TMPExecType;
			m.BeforeQty = Msg.BeforeQty;
			m.LeavesQty = Msg.LeavesQty;
			m.LastPx = Msg.LastPx;
			m.Data = Msg.Data;
			m.Text = Msg.Text;
			// PossDup None marks a new execution; any other value is passed on as a possible
			// duplicate.
			h(m, PossDup == AlroLio.ExecDupEnum.None ? ExecDupEnum.edNewExecution : ExecDupEnum.edPossibleDuplicate);
		}

		/// <summary>
		/// mOptions goes to FO and every other market to Futures; for example, mFutures becomes
		/// Futures.
		/// </summary>
		private static AlroLio.MarketEnum ToMarket(OrderMessage.MarketEnum market)
		{
			return market == OrderMessage.MarketEnum.mOptions ? AlroLio.MarketEnum.FO : AlroLio.MarketEnum.Futures;
		}

		/// <summary>
		/// sBuy gives Buy, and every other value, sSell or sNone, gives Sell.
		/// </summary>
		private static AlroLio.SideEnum ToSide(OrderMessage.SideEnum side)
		{
			return side == OrderMessage.SideEnum.sBuy ? AlroLio.SideEnum.Buy : AlroLio.SideEnum.Sell;
		}

		/// <summary>
		/// Fill and Trade both become etFilled, so a subscriber cannot tell them apart. Unlisted
		/// values give etNone.
		/// </summary>
		private static OrderMessage.ExecTypeEnum ToExecType(AlroLio.ExecTypeEnum t)
		{
			switch (t)
			{
				case AlroLio.ExecTypeEnum.New: return OrderMessage.ExecTypeEnum.etNew;
				case AlroLio.ExecTypeEnum.PartialFill: return OrderMessage.ExecTypeEnum.etPartiallyFilled;
				case AlroLio.ExecTypeEnum.Fill: return OrderMessage.ExecTypeEnum.etFilled;
				case AlroLio.ExecTypeEnum.Trade: return OrderMessage.ExecTypeEnum.etFilled;
				case AlroLio.ExecTypeEnum.Canceled: return OrderMessage.ExecTypeEnum.etCanceled;
				case AlroLio.ExecTypeEnum.Replaced: return OrderMessage.ExecTypeEnum.etReplaced;
				case AlroLio.ExecTypeEnum.PendingCancel: return OrderMessage.ExecTypeEnum.etPendingCancel;
				case AlroLio.ExecTypeEnum.Rejected: return OrderMessage.ExecTypeEnum.etRejected;
				case AlroLio.ExecTypeEnum.PendingNew: return OrderMessage.ExecTypeEnum.etPendingNew;
				case AlroLio.ExecTypeEnum.PendingReplace: return OrderMessage.ExecTypeEnum.etPendingReplace;
				case AlroLio.ExecTypeEnum.OrderStatus: return OrderMessage.ExecTypeEnum.etOrderStatus;
				default: return OrderMessage.ExecTypeEnum.etNone;
			}
		}

		/// <summary>
		/// QuoteAccepted maps to osQuoteAccept. Any status not listed here gives osNone.
		/// </summary>
		private static OrderMessage.OrderStatusEnum ToOrderStatus(AlroLio.OrderStatusEnum s)
		{
			switch (s)
			{
				case AlroLio.OrderStatusEnum.New: return OrderMessage.OrderStatusEnum.osNew;
				case AlroLio.OrderStatusEnum.PartiallyFilled: return OrderMessage.OrderStatusEnum.osPartiallyFilled;
				case AlroLio.OrderStatusEnum.Filled: return OrderMessage.OrderStatusEnum.osFilled;
				case AlroLio.OrderStatusEnum.Canceled: return OrderMessage.OrderStatusEnum.osCanceled;
				case AlroLio.OrderStatusEnum.Replaced: return OrderMessage.OrderStatusEnum.osReplaced;
				case AlroLio.OrderStatusEnum.PendingCancel: return OrderMessage.OrderStatusEnum.osPendingCancel;
				case AlroLio.OrderStatusEnum.Rejected: return OrderMessage.OrderStatusEnum.osRejected;
				case AlroLio.OrderStatusEnum.PendingNew: return OrderMessage.OrderStatusEnum.osPendingNew;
				case AlroLio.OrderStatusEnum.PendingReplace: return OrderMessage.OrderStatusEnum.osPendingReplace;
				case AlroLio.OrderStatusEnum.QuoteAccepted: return OrderMessage.OrderStatusEnum.osQuoteAccept;
				default: return OrderMessage.OrderStatusEnum.osNone;
			}
		}
	}
}
