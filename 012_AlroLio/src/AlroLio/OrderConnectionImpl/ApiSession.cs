/*
 * Turns order calls into OrderMessage requests sent through an OrderServerClient, and turns the
 * replies back into callbacks on the owning OrderConnection. Nothing can be sent until Connect2's
 * worker has set client; before that, and after Disconnect, every request returns false. Replies
 * arrive through the client's Received event. LOGON and RECOVERED replies become logon and
 * recovery callbacks, and every other verb becomes an ExecutionReportMessage built by ToReport.
 * quoteRefs and nidByOid are shared by the send and receive sides under locks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using OrderServer;

namespace AlroLio.OrderConnectionImpl
{
    /// <summary>
    /// Managed replacement for the native AlroLio API behind OrderConnection: one session to the
    /// stand-in order server (stubs/OrderServer) at the host and port given to Connect2. Requests
    /// go out as server messages with ref = the message's NID; the server's answers come back as
    /// execution reports through OrderConnection's handlers, on the session's reader thread.
    /// </summary>
    internal class ApiSession
    {
        private readonly OrderConnection owner;
        private OrderServerClient client;
        private long lastNid;
        private string logonId;
        private readonly Dictionary<string, bool> quoteRefs = new Dictionary<string, bool>();
        private readonly Dictionary<string, long> nidByOid = new Dictionary<string, long>();
        /// <summary>
        /// Set to 0 by Recover and back to -1 when RECOVERED arrives.
        /// </summary>
        private int recovered = -1;

        internal string ClientName, License, DebugLog, ClearMemberID;
        internal readonly Dictionary<MarketEnum, string> BrokerIDs = new Dictionary<MarketEnum, string>();

        internal ApiSession(OrderConnection owner)
        {
            this.owner = owner;
        }

        internal bool IsConnected => client != null && client.IsConnected;

        internal long GenerateUniqueID()
        {
            // Seconds of the local clock, modulo 100000, fill the digits above the low six, and
            // the counter is added below them: counter 7 at a second count ending in 12345 gives
            // 12345000007.
            return Interlocked.Increment(ref lastNid) + DateTime.Now.Ticks / TimeSpan.TicksPerSecond % 100000 * 1000000L;
        }

        /// <summary>Connects on a worker thread; OnConnected follows, or OnDisconnected when the server does not answer.</summary>
        internal void Connect2(string host, int port, int timeoutSec)
        {
            Thread t = new Thread(() =>
            {
                OrderServerClient c = new OrderServerClient();
                // Seconds become milliseconds with a floor of one second, so timeoutSec 0 waits
                // 1000 ms. A failed connect reports OnDisconnected and leaves client unchanged.
                try { c.Connect(host, port, Math.Max(1, timeoutSec) * 1000); }
                catch (Exception) { owner.OnDisconnectedHandler(); return; }
                c.Received += OnReceived;
                // Only the current connection reports a drop: once Disconnect or a newer
                // connection has replaced client, this handler stays quiet.
                c.Disconnected += () => { if (client == c) { client = null; owner.OnDisconnectedHandler(); } };
                client = c;
                owner.OnConnectedHandler();
            });
            t.IsBackground = true;
            t.Start();
        }

        internal void Disconnect()
        {
            OrderServerClient c = client;
            // client is cleared before Close, so if Close raises Disconnected, the handler finds
            // client != c and a deliberate disconnect gives no OnDisconnected.
            client = null;
            if (c != null) c.Close();
        }

        internal bool Logon(string id, string pwd, string acc)
        {
            OrderMessage m = new OrderMessage("LOGON");
            m["id"] = id; m["acc"] = acc; m["ref"] = "logon";
            logonId = id;
            return Send(m);
        }

        internal bool Recover()
        {
            recovered = 0;
            OrderMessage m = new OrderMessage("RECOVER");
            m["ref"] = "recover";
            return Send(m);
        }

        private bool Send(OrderMessage m)
        {
            OrderServerClient c = client;
            // client is read once, so a concurrent Disconnect cannot null it between the check and
            // the call. No connection, or a Send that throws, gives false instead of an exception.
            if (c == null || !c.IsConnected) return false;
            try { c.Send(m); return true; } catch (Exception) { return false; }
        }

        /// <summary>
        /// Invariant culture keeps the decimal point, so 12.5 goes out as "12.5" under any locale,
        /// matching Parse on the way back.
        /// </summary>
        private static string Px(double d) => d.ToString(CultureInfo.InvariantCulture);

        private static string Text(SideEnum s) => s == SideEnum.Sell ? "S" : "B";

        private static string Text(OrderTypeEnum t) => t == OrderTypeEnum.Market ? "MKT" : t == OrderTypeEnum.MarketOnCall ? "MTL" : "LMT";

        private static string Text(TimeInForceEnum t) => t == TimeInForceEnum.IOC ? "IOC" : t == TimeInForceEnum.FOK ? "FOK" : t == TimeInForceEnum.Quote ? "QWR" : "ROD";

        /// <summary>
        /// Buy is 0, Sell 1, DayTrade 2 and any other value 4, which ToReport reads back as Auto.
        /// </summary>
        private static string Pe(PositionEffectEnum p) => p == PositionEffectEnum.Sell ? "1" : p == PositionEffectEnum.DayTrade ? "2" : p == PositionEffectEnum.Buy ? "0" : "4";

        private OrderMessage Common(string verb, long nid, MarketEnum market, string account, string symbol)
        {
            OrderMessage m = new OrderMessage(verb);
            // The ref is the caller's NID, or a fresh ID when that is 0. Replies echo it, and
            // ToReport parses it back as NID and ClOrdID.
            m["ref"] = (nid != 0 ? nid : GenerateUniqueID()).ToString();
            m["market"] = market.ToString();
            m["acc"] = account;
            m["sym"] = symbol;
            return m;
        }

        internal bool NewOrder(NewOrderMessage o)
        {
            OrderMessage m = Common("NEW", o.NID, o.Market, o.Account, o.Symbol);
            m["side"] = Text(o.Side); m["type"] = Text(o.OrderType); m["tif"] = Text(o.TimeInForce);
            m["pe"] = Pe(o.PositionEffect); m["price"] = Px(o.Price); m["qty"] = o.OrderQty.ToString();
            return Send(m);
        }

        internal bool CancelOrder(CancelOrderMessage o)
        {
            OrderMessage m = Common("CANCEL", o.NID, o.Market, o.Account, o.Symbol);
            m["oid"] = o.OrderID;
            return Send(m);
        }

        internal bool ReplaceOrder(ReplaceOrderMessage o)
        {
            OrderMessage m = Common("REPLACE", o.NID, o.Market, o.Account, o.Symbol);
            m["oid"] = o.OrderID;
            // A positive OrderQty sends only the quantity to take off, e.g. reduce=2, with no
            // price. Otherwise only the new price is sent.
            if (o.OrderQty > 0) m["reduce"] = o.OrderQty.ToString();
            else m["price"] = Px(o.Price);
            return Send(m);
        }

        internal bool Quote(QuoteMessage o)
        {
            OrderMessage m = Common("QUOTE", o.NID, o.Market, o.Account, o.Symbol);
            m["tif"] = Text(o.TimeInForce);
            m["bidpx"] = Px(o.BidPrice); m["askpx"] = Px(o.AskPrice);
            m["bidqty"] = o.BidQty.ToString(); m["askqty"] = o.AskQty.ToString();
            // The ref is recorded before sending, so a reply that comes back at once is already
            // known as a quote's. The lock is needed because ToReport reads the map on the receive
            // side.
            lock (quoteRefs) quoteRefs[m["ref"]] = true;
            return Send(m);
        }

        internal bool QuoteCancel(QuoteCancelMessage o)
        {
            OrderMessage m = Common("QUOTECANCEL", o.NID, o.Market, o.Account, o.Symbol);
            m["oid"] = o.QuoteID;
            return Send(m);
        }

        private void OnReceived(OrderMessage r)
        {
            switch (r.Verb)
            {
                case "LOGON":
                    int cid;
                    // cid stays 0 when it is missing or malformed. Only code "000" counts as
                    // success.
                    int.TryParse(r["cid"], out cid);
                    owner.OnLogonReplyHandler(r["msg"], r["code"] == "000" ? LogonResultEnum.Success : LogonResultEnum.Failed, cid);
                    return;
                case "RECOVERED":
                    recovered = -1;
                    int count;
                    int.TryParse(r["count"], out count);
                    owner.OnRecoverFinishedHandler(count);
                    return;
            }
            ExecutionReportMessage e = ToReport(r);
            // Replies replayed by a recovery carry verb RECOVER and are flagged PossDupBegin.
            owner.OnExecutionReportHandler(e, r.Verb == "RECOVER" ? ExecDupEnum.PossDupBegin : ExecDupEnum.None);
        }

        private ExecutionReportMessage ToReport(OrderMessage r)
        {
            ExecutionReportMessage e = new ExecutionReportMessage();
            long nid;
            long.TryParse(r["ref"], out nid);
            bool quote;
            lock (quoteRefs) quote = r["ref"] != null && quoteRefs.ContainsKey(r["ref"]);
            if (r["oid"] != null)
                lock (nidByOid)
                {
                    // Reports on later requests carry their own ref; NID stays the one the order was placed with.
                    long first;
                    // E.g. NEW with ref 100, answered with oid A1, stores 100. A later CANCEL with
                    // ref 205 on A1 is reported with NID 100 and ClOrdID "205".
                    if (nidByOid.TryGetValue(r["oid"], out first)) nid = first; else nidByOid[r["oid"]] = nid;
                }
            e.NID = nid;
            e.OrderID = r["oid"];
            e.ClOrdID = r["ref"];
            // QuoteID is set only for replies whose ref Quote recorded; order replies leave it
            // null.
            e.QuoteID = quote ? r["oid"] : null;
            e.ExecID = r["nid"];
            e.Account = r["acc"] ?? "";
            e.Symbol = r["sym"] ?? "";
            // Markets Foreign and FE get an empty exchange code. Any other market, even a missing
            // one, gets the fixed code.
            e.ExchangeCode = r["market"] == "Foreign" || r["market"] == "FE" ? "" : "TAIFEX";
            MarketEnum market;
            if (Enum.TryParse(r["market"], out market)) e.Market = market;
            e.Side = r["side"] == "S" ? SideEnum.Sell : SideEnum.Buy;
            e.OrderType = r["type"] == "MKT" ? OrderTypeEnum.Market : r["type"] == "MTL" ? OrderTypeEnum.MarketOnCall : OrderTypeEnum.Limit;
            e.TimeInForce = r["tif"] == "IOC" ? TimeInForceEnum.IOC : r["tif"] == "FOK" ? TimeInForceEnum.FOK : r["tif"] == "QWR" ? TimeInForceEnum.Quote : TimeInForceEnum.ROD;
            e.PositionEffect = r["pe"] == "0" ? PositionEffectEnum.Buy : r["pe"] == "1" ? PositionEffectEnum.Sell : r["pe"] == "2" ? PositionEffectEnum.DayTrade : PositionEffectEnum.Auto;
            e.Price = Parse(r["price"]);
            // TryParse writes 0 into each quantity that is missing or malformed.
            int.TryParse(r["qty"], out e.OrderQty);
            int.TryParse(r["cumqty"], out e.CumQty);
            int.TryParse(r["leaves"], out e.LeavesQty);
            int.TryParse(r["bq"], out e.BeforeQty);
            e.LastPx = Parse(r["lastpx"]);
            int.TryParse(r["lastqty"], out e.LastQty);
            // Without a server time, the local clock is used as hours through milliseconds, e.g.
            // 093015250.
            e.TransactTime = r["time"] ?? DateTime.Now.ToString("HHmmssfff");
            e.GatewayData = "";
            e.Data = "";
            e.Text = r["msg"] ?? "";
            // The status decides first, so a REPLACED reply with status Filled is reported as a
            // fill. Only without one of these three statuses do the verb and the quote flag pick
            // Replaced, QuoteAccepted or New.
            switch (r["status"])
            {
                case "Rejected": e.ExecType = ExecTypeEnum.Rejected; e.OrderStatus = OrderStatusEnum.Rejected; break;
                case "Canceled": e.ExecType = ExecTypeEnum.Canceled; e.OrderStatus = OrderStatusEnum.Canceled; break;
                case "Filled": e.ExecType = ExecTypeEnum.Fill; e.OrderStatus = OrderStatusEnum.Filled; break;
                default:
                    if (r.Verb == "REPLACED") { e.ExecType = ExecTypeEnum.Replaced; e.OrderStatus = OrderStatusEnum.Replaced; e.TMPExecType = TMPExecTypeEnum.Replaced; }
                    else if (quote) { e.ExecType = ExecTypeEnum.New; e.OrderStatus = OrderStatusEnum.QuoteAccepted; }
                    else { e.ExecType = ExecTypeEnum.New; e.OrderStatus = OrderStatusEnum.New; }
                    break;
            }
            return e;
        }

        private static double Parse(string s)
        {
            double d;
            // Missing or malformed numbers become 0.
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }
    }
}
