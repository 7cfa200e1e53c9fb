// Stand-in for the MBus message bus daemon (port 12345 at the lib settings MBus/SpeedyServerIP(S/F) and
// MBus/ScsgwMBusIP) and for the two servers behind it that 008's [7227] 鉅額交易 trades with. It speaks the
// line protocol of the MBusAPI.dll stand-in (stubs/MBusAPI/MdTransport.cs) on 127.0.0.1:
//   subject|key|name=hex|...   a message (each field value as the hex of its UTF-8 bytes), both ways
//   +|subject|key, -|subject|key   a session's listener subscribes / ends its subscription
// A message goes to every session that subscribed its subject with its key or with "all", and to the
// servers below; each message in and out is logged on stdout.
//
// The risk gateway (凌群後台, subject SCSGW, fields SOURCE.ID, TARGET.ID, ORDER, CLIENT.UDD): ORDER is the
// fixed-width order text of BRIVATIX7227.SendInfo.To凌群MBus. Action 01 (check an order) is answered on
// SCSGW_RESULT under the request's key, with RETURN.CODE 0, ERROR.MSG, CLIENT.UDD as sent, and ORDER as
// the back office's reply that 7227's ParseEDS cuts by offsets (324 characters): target, source, type,
// status, error code ("000" passed), R010 (the order record: account at 26, customer kind at 33,
// open/offset at 70), GDD (ae at 13, branch at 17, IP at 54, sale at 80), tick, flag, message. The rules,
// with the accounts in accounts.txt (account, cust_kind, sale, most lots):
//   003 查無此帳號          the account is not in accounts.txt
//   002 查無此商品代號      no commodity
//   022 價格或委託條件有誤  a price not above 0, a side other than B/S, an open/offset code other than
//                           0, 1, 2 or X
//   013 口數有誤            lots not between 1 and 9999 (the order text's four digits)
//   001 保證金不足          more lots than the account's most lots
// otherwise 000 (passed). Action 03 (7227 releases the orders of a batch that failed) takes back the
// check and is not answered: 7227's block path counts every answer as one of its batch's and would
// release the batch again on each.
//
// The exchange gateway (Speedy, subjects SPEEDY.FTP.FUT and SPEEDY.FTP.OPT, fields TradeKind, ReqID, Body):
// Body is a B01 (one order), B11 (several, or their cancel), B21 (a block declaration) or B31 (the
// orders of a declared block), as 7227's NewB01, DelB01, NewB21, DelB21, NewB31 handler and DelB31
// write them ("X" first for 客製化). The answer goes on ORDER.FUT under the request's key, one message
// per order (fields ReqID, Type, OrderNo, Account, Commodity, BS, Price, Lots, Status, Message):
//   new order   refused when its lots are 0, else accepted and filled at once at its price for all its
//               lots (a block trade is agreed beforehand); its order number is then known as filled
//   cancel      (B01/B11 with action 4) refused: 查無此委託單 for an unknown order number, 此委託單已全部成交
//               for a filled one
//   B21, B31    a declaration or block order with items/legs is accepted (each B31 leg filled as above);
//               one without (DelB21, DelB31) cancels (Status canceled)
// Each filled order is also appended to the feedback file (the third argument, if given) as a row of the web
// service stand-in's data file http.EDSQuery.xml_queryOrderFeedback.tsv, the back office page that [7227]'s
// 委成回查詢 reads.
//
// Start: mono MBus.exe [port] [accounts-file] [feedback-file]   (defaults 12345, accounts.txt beside the exe, none)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MBus
{
    public class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 12345;
            string accounts = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt");
            Bus bus = new Bus(accounts, Console.Out) { Feedback = args.Length > 2 ? args[2] : null };
            bus.Start(IPAddress.Loopback, port);
            Console.WriteLine("MBus listening on 127.0.0.1:" + bus.Port + " (" + accounts + ")");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>A bus message: subject, key and its named fields (UTF-8 text).</summary>
    public class Message
    {
        public string Subject, Key;
        public readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

        public string this[string name]
        {
            get { foreach (var f in Fields) if (f.Key == name) return f.Value; return ""; }
        }

        public Message Set(string name, object value)
        {
            Fields.Add(new KeyValuePair<string, string>(name, Convert.ToString(value, CultureInfo.InvariantCulture)));
            return this;
        }

        public static Message Parse(string[] f)
        {
            Message m = new Message { Subject = f[0], Key = f[1] };
            for (int i = 2; i < f.Length; i++)
            {
                int eq = f[i].IndexOf('=');
                if (eq <= 0) continue;
                string hex = f[i].Substring(eq + 1);
                byte[] b = new byte[hex.Length / 2];
                for (int k = 0; k < b.Length; k++) b[k] = Convert.ToByte(hex.Substring(k * 2, 2), 16);
                m.Set(f[i].Substring(0, eq), Encoding.UTF8.GetString(b));
            }
            return m;
        }

        public string ToLine()
        {
            StringBuilder line = new StringBuilder(Subject).Append('|').Append(Key);
            foreach (var f in Fields)
                line.Append('|').Append(f.Key).Append('=').Append(BitConverter.ToString(Encoding.UTF8.GetBytes(f.Value)).Replace("-", ""));
            return line.ToString();
        }

        public override string ToString()
        {
            return Subject + " [" + Key + "] " + string.Join(" ", Fields.Select(f => f.Key + "=\"" + f.Value + "\""));
        }
    }

    public class Bus
    {
        class Session
        {
            public int Id;
            public StreamWriter Writer;
            public readonly HashSet<string> Subscriptions = new HashSet<string>();
        }

        class Account
        {
            public string CustKind, Sale;
            public int MaxLots;
        }

        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        readonly List<Session> sessions = new List<Session>();
        /// <summary>The exchange gateway's orders by order number: true once filled.</summary>
        readonly Dictionary<string, bool> filled = new Dictionary<string, bool>();
        /// <summary>The risk gateway's passed checks: order number and account.</summary>
        readonly HashSet<string> checks = new HashSet<string>();
        readonly TextWriter log;
        int sessionCount;
        /// <summary>The data file of the back office's order feedback that each fill is appended to (null: none).</summary>
        public string Feedback;

        public Bus(string accountsFile, TextWriter log)
        {
            this.log = TextWriter.Synchronized(log);
            foreach (string line in File.ReadAllLines(accountsFile))
            {
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 4 && !f[0].StartsWith("#"))
                    accounts[f[0]] = new Account { CustKind = f[1], Sale = f[2], MaxLots = int.Parse(f[3]) };
            }
        }

        TcpListener listener;

        public int Port { get { return ((IPEndPoint) listener.LocalEndpoint).Port; } }

        public void Start(IPAddress address, int port)
        {
            listener = new TcpListener(address, port);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient c = listener.AcceptTcpClient();
                        new Thread(() => Serve(c)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        // ------------------------------------------------------------------ the daemon
        void Serve(TcpClient c)
        {
            Session s = new Session { Id = Interlocked.Increment(ref sessionCount) };
            s.Writer = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            lock (sessions) sessions.Add(s);
            log.WriteLine("session " + s.Id + " connected from " + c.Client.RemoteEndPoint);
            try
            {
                StreamReader reader = new StreamReader(c.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] f = line.Split('|');
                    if (f.Length < 2) continue;
                    if (f[0] == "+" || f[0] == "-")
                    {
                        string sub = f[1] + "|" + (f.Length > 2 ? f[2] : "all");
                        lock (sessions) { if (f[0] == "+") s.Subscriptions.Add(sub); else s.Subscriptions.Remove(sub); }
                        log.WriteLine("session " + s.Id + (f[0] == "+" ? " subscribes " : " unsubscribes ") + sub);
                        continue;
                    }
                    Message m = Message.Parse(f);
                    log.WriteLine("session " + s.Id + " -> " + m);
                    Publish(m, s);
                    try
                    {
                        if (m.Subject == "SCSGW")
                            RiskGateway(m);
                        else if (m.Subject == "SPEEDY.FTP.FUT" || m.Subject == "SPEEDY.FTP.OPT")
                            Exchange(m);
                    }
                    catch (Exception ex)
                    {
                        log.WriteLine("  not understood: " + ex.Message);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            lock (sessions) sessions.Remove(s);
            c.Close();
            log.WriteLine("session " + s.Id + " closed");
        }

        /// <summary>To each session (but the sender) that subscribed the subject with the key or "all".</summary>
        void Publish(Message m, Session from)
        {
            Session[] to;
            lock (sessions)
                to = sessions.Where(x => x != from && (x.Subscriptions.Contains(m.Subject + "|" + m.Key) || x.Subscriptions.Contains(m.Subject + "|all"))).ToArray();
            string line = m.ToLine();
            foreach (Session x in to)
            {
                try
                {
                    lock (x.Writer) x.Writer.WriteLine(line);
                    log.WriteLine("session " + x.Id + " <- " + m);
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        // ------------------------------------------------------------------ the risk gateway (凌群後台)
        const string Marker = "F021#0D0x78888888";

        void RiskGateway(Message m)
        {
            string o = m["ORDER"];
            string action = o.Substring(23, 2);
            string time = o.Substring(27, 6);
            // The fields between the header and the marker: fcm code, order number (5), account (7),
            // customer kind (1), commodity (20), side, "L", price (9, or "-" and 8) and lots, "R", open/offset.
            int mk = o.IndexOf(Marker, StringComparison.Ordinal);
            string oc = o.Substring(mk - 1, 1);
            int end = mk - 2;                       // the "R"
            int start = end;
            while (start > 0 && char.IsDigit(o[start - 1])) start--;
            bool negative = o[start - 1] == '-';
            int priceWidth = negative ? 8 : 9;
            string priceText = (negative ? "-" : "") + o.Substring(start, priceWidth);
            string lotsText = o.Substring(start + priceWidth, end - start - priceWidth);
            int l = negative ? start - 2 : start - 1;   // the "L"
            string bs = o.Substring(l - 1, 1);
            string commodity = o.Substring(l - 21, 20).Trim();
            string custKind = o.Substring(l - 22, 1);
            string account = o.Substring(l - 29, 7);
            string orderNo = o.Substring(l - 34, 5);
            string fcm = o.Substring(35, l - 34 - 35);
            // After the marker: ae and branch (3), network serial (8), channel (3), 23 spaces, IP (15), then a
            // fixed tail whose last 12 characters are the tick (11) and the flag.
            int tail = o.Length - 107;
            string aeBranch = o.Substring(mk + Marker.Length, tail - 11 - (mk + Marker.Length));
            string ae = aeBranch.Substring(0, Math.Max(0, aeBranch.Length - 3));
            string branch = aeBranch.Substring(aeBranch.Length - 3);
            string serial = o.Substring(tail - 11, 8);
            string channel = o.Substring(tail - 3, 3);
            string ip = o.Substring(tail + 23, 15);
            string ampm = o.Substring(tail + 23 + 15 + 11 + 4, 1);
            string tick = o.Substring(o.Length - 12, 11);
            string flag = o.Substring(o.Length - 1);
            string check = orderNo + " " + account;
            if (action == "03")
            {
                lock (checks) checks.Remove(check);
                log.WriteLine("  risk gateway: released " + check + " (" + commodity + ")");
                return;
            }

            decimal price;
            int lots;
            Account acc;
            accounts.TryGetValue(account, out acc);
            string code = "000", text = "檢核通過";
            if (acc == null) { code = "003"; text = "查無此帳號"; }
            else if (commodity == "") { code = "002"; text = "查無此商品代號"; }
            else if (!decimal.TryParse(priceText, NumberStyles.Number, CultureInfo.InvariantCulture, out price) || price <= 0 || (bs != "B" && bs != "S") || "012X".IndexOf(oc, StringComparison.Ordinal) < 0 || oc == "")
            { code = "022"; text = "價格或委託條件有誤"; }
            else if (!int.TryParse(lotsText, out lots) || lots < 1 || lots > 9999) { code = "013"; text = "口數有誤"; }
            else if (lots > acc.MaxLots) { code = "001"; text = "保證金不足"; }
            if (code == "000")
                lock (checks) checks.Add(check);
            log.WriteLine("  risk gateway: " + check + " " + commodity + " " + bs + " " + lotsText + "@" + priceText + " -> " + code + " " + text);

            string r010 = ("0" + time + "00" + Fit(fcm, 12) + orderNo + account + (acc != null ? acc.CustKind : custKind)
                + Fit(commodity, 20) + bs + "L" + Fit(priceText, 9) + Fit(lotsText, 4) + "R" + oc + "F021");
            string gdd = "#0D0x78888888" + Fit(ae, 4) + Fit(branch, 3) + serial + channel + new string(' ', 23) + Fit(ip, 15)
                + new string(' ', 11) + Fit(acc != null ? acc.Sale : "", 4) + ampm + new string(' ', 41);
            string reply = Fit(o.Substring(10, 10), 10) + Fit(o.Substring(0, 10), 10) + o.Substring(20, 1) + "00" + code
                + Fit(r010, 75) + Fit(gdd, 126) + tick + flag + "    " + Fit(text, 81);
            Publish(new Message { Subject = "SCSGW_RESULT", Key = m.Key }
                .Set("SOURCE.ID", m["TARGET.ID"]).Set("TARGET.ID", m["SOURCE.ID"]).Set("RETURN.CODE", 0).Set("ERROR.MSG", "")
                .Set("ORDER", reply).Set("CLIENT.UDD", m["CLIENT.UDD"]), null);
        }

        static string Fit(string s, int width)
        {
            return s.Length >= width ? s.Substring(0, width) : s.PadRight(width, ' ');
        }

        // ------------------------------------------------------------------ the exchange gateway (Speedy)
        void Exchange(Message m)
        {
            string body = m["Body"];
            if (body.StartsWith("X")) body = body.Substring(1);
            string type = body.Substring(0, 3);
            if (type == "B01")
            {
                // From the end: tag (8), open/offset, "20" (a cancel: "000"), side, customer kind, account (7),
                // lots (8), price (9), commodity (20), order number (5).
                int n = body.Length;
                bool cancel = body.Substring(n - 11, 3) == "000";
                Leg(m, type, body.Substring(n - 62, 5), body.Substring(n - 20, 7), body.Substring(n - 57, 20), body.Substring(n - 12, 1) == "1" ? "B" : "S",
                    body.Substring(n - 37, 9), body.Substring(n - 28, 8), cancel);
            }
            else if (type == "B11")
            {
                // From the end: count (2) legs of commodity (20), price (9), lots (8), side, C/O, "00";
                // before them the tag (8), "0" (a cancel: "00" and no legs), customer kind, account (7),
                // order number (5).
                int n = body.Length, count = 0;
                // (from the most legs down: the last leg itself ends with "00")
                for (int k = Math.Min(99, (n - 2) / 41); k >= 0; k--)
                    if (body.Substring(n - 41 * k - 2, 2) == k.ToString("00")) { count = k; break; }
                int legs = n - 41 * count;
                string account = body.Substring(legs - 2 - 8 - 2 - 7, 7);
                string orderNo = body.Substring(legs - 2 - 8 - 2 - 7 - 5, 5);
                if (count == 0)
                    Leg(m, type, orderNo, account, "", "", "0", "0", true);
                for (int k = 0; k < count; k++)
                {
                    string leg = body.Substring(legs + 41 * k, 41);
                    Leg(m, type, orderNo, account, leg.Substring(0, 20), leg.Substring(37, 1) == "1" ? "B" : "S", leg.Substring(20, 9), leg.Substring(29, 8), false);
                }
            }
            else if (type == "B21" || type == "B31")
            {
                // Items: B21's after "#2" and a count (commodity 20, price 9, lots 8 each); B31's legs end
                // with "#" (commodity 20, price 9, lots 8, side, C/O, strategy), the account before a page's first.
                List<string[]> items = new List<string[]>();
                if (type == "B21")
                {
                    int h = body.LastIndexOf("#2", StringComparison.Ordinal);
                    int count = int.Parse(body.Substring(h + 2, 2));
                    for (int k = 0; k < count; k++)
                    {
                        string it = body.Substring(h + 4 + 37 * k, 37);
                        items.Add(new[] { "", it.Substring(0, 20), "", it.Substring(20, 9), it.Substring(29, 8) });
                    }
                }
                else
                {
                    string[] parts = body.Split('#');
                    string account = "", orderNo = "";
                    for (int k = 0; k < parts.Length - 1; k++)
                    {
                        // A leg is the last 41 characters of its part: commodity (20), price (9), lots (8), side, C/O,
                        // strategy id and type; a page's header (order number 5, account 7, kind, count 2) before it.
                        string p = parts[k];
                        int at = p.Length - 41;
                        string leg = p.Substring(at);
                        string head = p.Substring(0, at);
                        if (head.Length >= 15)
                        {
                            orderNo = head.Substring(head.Length - 15, 5);
                            account = head.Substring(head.Length - 10, 7);
                        }
                        items.Add(new[] { account, leg.Substring(0, 20), leg.Substring(37, 1) == "1" ? "B" : "S", leg.Substring(20, 9), leg.Substring(29, 8), orderNo });
                    }
                }
                if (items.Count == 0)
                    Answer(m, type, "", "", "", "", "0", "0", "canceled", "刪除申報");
                foreach (string[] it in items)
                {
                    if (type == "B21")
                        Answer(m, type, "", "", it[1].Trim(), "", it[3], it[4], "accepted", "申報");
                    else
                        Leg(m, type, it[5], it[0], it[1], it[2], it[3], it[4], false);
                }
            }
            else
                log.WriteLine("  exchange: " + type + " not understood");
        }

        void Leg(Message m, string type, string orderNo, string account, string commodity, string bs, string price, string lots, bool cancel)
        {
            int q;
            int.TryParse(lots, out q);
            if (cancel)
            {
                bool f;
                bool known;
                lock (filled) known = filled.TryGetValue(orderNo, out f);
                if (!known)
                    Answer(m, type, orderNo, account, commodity, bs, price, lots, "rejected", "查無此委託單");
                else if (f)
                    Answer(m, type, orderNo, account, commodity, bs, price, lots, "rejected", "此委託單已全部成交");
                return;
            }
            if (q <= 0)
            {
                Answer(m, type, orderNo, account, commodity, bs, price, lots, "rejected", "口數有誤");
                return;
            }
            if (orderNo != "")
                lock (filled) filled[orderNo] = true;
            Answer(m, type, orderNo, account, commodity, bs, price, lots, "accepted", "委託成功");
            Answer(m, type, orderNo, account, commodity, bs, price, lots, "filled", "成交 " + q + "@" + price.TrimStart('0'));
            Account a;
            if (Feedback != null)
                lock (filled)
                    File.AppendAllText(Feedback, string.Join("\t", account, "KYG", orderNo, DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("HHmmssff"), commodity.Trim(),
                        "期貨", "", bs, "", q, 0, q, 0, price.TrimStart('0'), accounts.TryGetValue(account, out a) ? a.Sale : "", "完全成交") + "\n", new UTF8Encoding(false));
        }

        void Answer(Message m, string type, string orderNo, string account, string commodity, string bs, string price, string lots, string status, string text)
        {
            log.WriteLine("  exchange: " + type + " " + orderNo + " " + account + " " + commodity.Trim() + " " + bs + " " + lots + "@" + price + " -> " + status + " " + text);
            Publish(new Message { Subject = "ORDER.FUT", Key = m.Key }
                .Set("ReqID", m["ReqID"]).Set("Type", type).Set("OrderNo", orderNo).Set("Account", account).Set("Commodity", commodity.Trim())
                .Set("BS", bs).Set("Price", price).Set("Lots", lots).Set("Status", status).Set("Message", text), null);
        }
    }
}
