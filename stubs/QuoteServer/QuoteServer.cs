// Stand-in for the broker's quote servers reached through MelvoTra: the BradeRia ("SW") quote
// server that MelvoTra.QuoteConnection (010) connects to, and the Kway quote server behind the
// MelvoTra.ocx control (stand-in: stubs/MelvoTraOcx). It listens on 127.0.0.1 only, serves the
// contracts and prices of a data file (quotes.csv) and replays that file's ticks, one round per
// interval, to the clients that subscribed to each symbol. Wire format: see
// 010_MelvoTra/src/QuoteConnectionImpl.cs.
//
// It also stands in for the broker's report push (order and trade reports, 委回/成回), which the
// program reads on its report connection through ClntDLibR (stubs/ClntDLibR): it takes the report
// feed of the order server stand-in (stubs/OrderServer, verb FEED), turns each answer on a
// numbered order into report lines with its own sequence numbers, keeps them, and sends them to
// the clients that registered the order's account:
//   client → server: REG|exch|branch|account|lastSeqNo   (reports of that account after lastSeqNo, then each new one)
//   server → client: O|seq|account|orderNo|event|side|symbol|market|type|tif|pe|time|price|qty|befQty|aftQty|ae
//                      event N new, C cancelled, Q quantity lowered, P price changed,
//                            Y change refused, Z cancel refused
//                    D|seq|account|orderNo|side|symbol|market|type|pe|time|execId|price|qty|ae   (one fill)
//   side B/S, type MKT/LMT/MTL, tif ROD/IOC/FOK/QWR, pe 0 new 1 close 2 day trade 3 quote 4 auto,
//   market F/O, time HHmmssfff; prices and quantities are the order server's. A quote's two legs
//   carry the quote number (the bid leg's order number).
//
// Usage: mono QuoteServer.exe [--data quotes.csv] [--interval ms] [--orders host:port|none] [port ...]
//        (default ports 34567 80 82; the order server's feed from 127.0.0.1:45678, retried every 2 s)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace QuoteServer
{
    /// <summary>One contract of the data file and its market state during the replay.</summary>
    public class Contract
    {
        public string[] Definition;
        public string Exchange, Symbol;
        public string RefPx = "", BullPx = "", BearPx = "";
        public readonly List<string[]> Ticks = new List<string[]>();
        public int Next;
        public string Last = "", Open = "", High = "", Low = "", Time = "";
        public int LastQty, Total;
        public string BidPx = "", BidQty = "", AskPx = "", AskQty = "";
    }

    public class Server
    {
        private readonly Dictionary<string, Contract> contracts = new Dictionary<string, Contract>();
        private readonly List<Contract> order = new List<Contract>();
        private readonly List<Session> sessions = new List<Session>();
        private readonly object gate = new object();
        private readonly List<string[]> reports = new List<string[]>();
        private readonly Dictionary<string, string> prices = new Dictionary<string, string>();
        private string feedSession = "";
        private long feedSeq;

        public static int Main(string[] args)
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "quotes.csv");
            int interval = 1000;
            string orders = "127.0.0.1:45678";
            List<int> ports = new List<int>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else if (args[i] == "--interval" && i + 1 < args.Length) interval = int.Parse(args[++i]);
                else if (args[i] == "--orders" && i + 1 < args.Length) orders = args[++i];
                else ports.Add(int.Parse(args[i]));
            }
            if (ports.Count == 0) ports.AddRange(new[] { 34567, 80, 82 });
            Server server = new Server();
            server.Load(data);
            int listening = 0;
            foreach (int port in ports)
            {
                try
                {
                    server.Listen(port);
                    listening++;
                    Console.WriteLine("QuoteServer: listening on 127.0.0.1:" + port);
                }
                catch (SocketException ex)
                {
                    Console.Error.WriteLine("QuoteServer: port " + port + ": " + ex.Message);
                }
            }
            if (listening == 0) return 1;
            Console.WriteLine("QuoteServer: " + server.order.Count + " contracts from " + data + ", a tick round every " + interval + " ms");
            if (orders != "none")
            {
                string[] hp = orders.Split(':');
                server.FeedFrom(hp[0], int.Parse(hp[1]));
            }
            server.Replay(interval);
            return 0;
        }

        public void Load(string path)
        {
            foreach (string raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                string[] f = line.Split(',');
                Contract c;
                switch (f[0])
                {
                    case "C":
                        c = new Contract();
                        c.Exchange = f[1];
                        c.Symbol = f[2];
                        c.Definition = new[] { f[1], f[2], f[3], f[4], f[5], f[6], f[7], f[8], f[9], f[10], f[11], f[12], f[13] };
                        c.RefPx = c.Last = f.Length > 14 ? f[14] : "";
                        c.BullPx = f.Length > 15 ? f[15] : "";
                        c.BearPx = f.Length > 16 ? f[16] : "";
                        contracts[c.Symbol] = c;
                        order.Add(c);
                        break;
                    case "T":
                    case "I":
                        if (contracts.TryGetValue(f[1], out c)) c.Ticks.Add(f);
                        break;
                }
            }
        }

        public void Listen(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Session s = new Session(this, client);
                    lock (gate) sessions.Add(s);
                    s.Start();
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>Each round moves every contract one tick on and sends it to its subscribers.</summary>
        public void Replay(int interval)
        {
            while (true)
            {
                Thread.Sleep(interval);
                foreach (Contract c in order)
                {
                    if (c.Ticks.Count == 0) continue;
                    string line;
                    lock (gate)
                    {
                        string[] t = c.Ticks[c.Next];
                        c.Next = (c.Next + 1) % c.Ticks.Count;
                        c.Time = DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture);
                        if (t[0] == "I")
                        {
                            line = Quote("I", c, t[2], t[3]);
                        }
                        else
                        {
                            double px = double.Parse(t[2], CultureInfo.InvariantCulture);
                            c.Last = t[2];
                            c.LastQty = int.Parse(t[3]);
                            c.Total += c.LastQty;
                            if (c.Open == "") c.Open = t[2];
                            if (c.High == "" || px > double.Parse(c.High, CultureInfo.InvariantCulture)) c.High = t[2];
                            if (c.Low == "" || px < double.Parse(c.Low, CultureInfo.InvariantCulture)) c.Low = t[2];
                            c.BidPx = t[4]; c.BidQty = t[5]; c.AskPx = t[6]; c.AskQty = t[7];
                            line = Quote("T", c, c.Last, c.LastQty.ToString());
                        }
                    }
                    Session[] all;
                    lock (gate) all = sessions.ToArray();
                    foreach (Session s in all) s.Publish(c.Symbol, line);
                }
            }
        }

        /// <summary>Q line without the exchange the subscriber named; Session.Publish puts it in.</summary>
        private static string Quote(string kind, Contract c, string px, string qty)
        {
            return string.Join("|", new[] { c.Symbol, c.Time, px, qty, c.Total.ToString(), c.Open, c.High, c.Low,
                c.RefPx, c.BullPx, c.BearPx, c.BidPx, c.BidQty, c.AskPx, c.AskQty }) + "|" + kind;
        }

        internal string Snapshot(string symbol)
        {
            lock (gate)
            {
                Contract c;
                return contracts.TryGetValue(symbol, out c) ? Quote("S", c, c.Last, c.LastQty.ToString()) : null;
            }
        }

        internal List<string> ContractLines()
        {
            List<string> lines = new List<string>();
            foreach (Contract c in order) lines.Add("C|" + string.Join("|", c.Definition));
            return lines;
        }

        internal void Closed(Session s)
        {
            lock (gate) sessions.Remove(s);
        }

        /// <summary>
        /// Takes the order server's report feed in the background: connects (again every 2 s while
        /// it can't), asks for the entries after the last one it has, and turns each into reports.
        /// </summary>
        public void FeedFrom(string host, int port)
        {
            Thread t = new Thread(() =>
            {
                bool told = false;
                while (true)
                {
                    try
                    {
                        using (TcpClient c = new TcpClient())
                        {
                            c.Connect(host, port);
                            StreamWriter w = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                            StreamReader r = new StreamReader(c.GetStream(), Encoding.UTF8);
                            lock (reports) w.WriteLine("FEED\tsession=" + feedSession + "\tfrom=" + feedSeq);
                            Console.WriteLine("QuoteServer: order reports from " + host + ":" + port);
                            told = false;
                            string line;
                            while ((line = r.ReadLine()) != null) FeedLine(line);
                        }
                    }
                    catch (SocketException) { }
                    catch (IOException) { }
                    if (!told) Console.WriteLine("QuoteServer: no order server feed at " + host + ":" + port + ", retrying");
                    told = true;
                    Thread.Sleep(2000);
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        static Dictionary<string, string> Fields(string line)
        {
            Dictionary<string, string> f = new Dictionary<string, string>();
            string[] parts = line.Split('\t');
            f[""] = parts[0];
            for (int i = 1; i < parts.Length; i++)
            {
                int eq = parts[i].IndexOf('=');
                if (eq > 0) f[parts[i].Substring(0, eq)] = parts[i].Substring(eq + 1);
            }
            return f;
        }

        static string Get(Dictionary<string, string> f, string key)
        {
            string v;
            return f.TryGetValue(key, out v) ? v : "";
        }

        /// <summary>One line of the order server's feed: FEEDING (its session) or a journal entry.</summary>
        internal void FeedLine(string line)
        {
            Dictionary<string, string> f = Fields(line);
            string verb = f[""], req = Get(f, "req");
            if (verb == "FEEDING")
            {
                lock (reports) if (Get(f, "session") != feedSession) { feedSession = Get(f, "session"); feedSeq = 0; }
                return;
            }
            long seq;
            if (!long.TryParse(Get(f, "seq"), out seq)) return;
            string oid = Get(f, "qid") != "" ? Get(f, "qid") : Get(f, "oid");
            string time = Get(f, "time") != "" ? Get(f, "time") : DateTime.Now.ToString("HHmmssfff");
            List<string[]> made = new List<string[]>();
            Func<string, string, string, string, string, string[]> order = (ev, side, px, qty, bq) => new[] { "O", "", Get(f, "acc"), oid, ev, side, Get(f, "sym"),
                Get(f, "market"), Get(f, "type"), Get(f, "tif"), Get(f, "pe"), time, px, qty, bq, ev == "N" ? qty : Get(f, "aq"), Get(f, "ae") };
            lock (reports)
            {
                if (seq <= feedSeq) return;
                feedSeq = seq;
                string key = Get(f, "acc") + "/" + Get(f, "oid"), last;
                switch (verb)
                {
                    case "ACK":
                        made.Add(order("N", Get(f, "side"), Get(f, "price"), Get(f, "qty"), "0"));
                        prices[key] = Get(f, "price");
                        if (req == "QUOTE")
                        {
                            made.Add(order("N", "S", Get(f, "askpx"), Get(f, "askqty"), "0"));
                            prices[Get(f, "acc") + "/" + Get(f, "askoid")] = Get(f, "askpx");
                        }
                        break;
                    case "FILL":
                        made.Add(new[] { "D", "", Get(f, "acc"), oid, Get(f, "side"), Get(f, "sym"), Get(f, "market"), Get(f, "type"), Get(f, "pe"),
                            time, Get(f, "execid"), Get(f, "lastpx"), Get(f, "lastqty"), Get(f, "ae") });
                        break;
                    case "CANCELED":
                        made.Add(order("C", Get(f, "side"), Get(f, "price"), Get(f, "qty"), Get(f, "bq")));
                        break;
                    case "REPLACED":
                        if (Get(f, "bq") != Get(f, "aq")) made.Add(order("Q", Get(f, "side"), Get(f, "price"), Get(f, "qty"), Get(f, "bq")));
                        if (!prices.TryGetValue(key, out last) || last != Get(f, "price"))
                            made.Add(order("P", Get(f, "side"), Get(f, "price"), Get(f, "qty"), Get(f, "aq")));
                        prices[key] = Get(f, "price");
                        break;
                    case "REJECT":
                        if (req == "CANCEL" || req == "QUOTECANCEL" || req == "REPLACE")
                            made.Add(order(req == "REPLACE" ? "Y" : "Z", Get(f, "side"), Get(f, "price"), "0", "0"));
                        break;
                }
                foreach (string[] m in made)
                {
                    m[1] = (reports.Count + 1).ToString();
                    reports.Add(m);
                    Session[] all;
                    lock (gate) all = sessions.ToArray();
                    foreach (Session s in all) s.Report(m);
                }
            }
        }

        /// <summary>The kept reports of an account after lastSeq, in order (called under the reports lock by Session.Register).</summary>
        internal List<string[]> ReportsAfter(string account, long lastSeq)
        {
            List<string[]> list = new List<string[]>();
            foreach (string[] m in reports)
                if (m[2] == account && long.Parse(m[1]) > lastSeq) list.Add(m);
            return list;
        }

        internal object ReportLock { get { return reports; } }
    }

    /// <summary>One client connection: its logon and its subscriptions (symbol → exchange as named).</summary>
    public class Session
    {
        private readonly Server server;
        private readonly TcpClient client;
        private readonly StreamWriter writer;
        private readonly Dictionary<string, string> subscribed = new Dictionary<string, string>();
        private readonly Dictionary<string, long> accounts = new Dictionary<string, long>();
        private bool loggedOn;

        public Session(Server server, TcpClient client)
        {
            this.server = server;
            this.client = client;
            writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
        }

        public void Start()
        {
            Thread t = new Thread(Run);
            t.IsBackground = true;
            t.Start();
        }

        private void Run()
        {
            Console.WriteLine("QuoteServer: client " + client.Client.RemoteEndPoint + " on " + client.Client.LocalEndPoint);
            try
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] f = line.Split('|');
                    switch (f[0])
                    {
                        case "LOGON":
                            bool ok = f.Length > 1 && f[1] != "";
                            loggedOn = ok;
                            Console.WriteLine("QuoteServer: logon " + (f.Length > 1 ? f[1] : "") + (ok ? " accepted" : " refused"));
                            Send(ok ? "L|1|logon ok" : "L|0|no user id");
                            break;
                        case "CONTRACTS":
                            if (!loggedOn) { Send("R|||2|not logged on"); break; }
                            List<string> lines = server.ContractLines();
                            foreach (string c in lines) Send(c);
                            Send("E|" + lines.Count);
                            break;
                        case "SUB":
                            if (f.Length < 3) break;
                            if (!loggedOn) { Send("R|" + f[1] + "|" + f[2] + "|2|not logged on"); break; }
                            string snap = server.Snapshot(f[2]);
                            if (snap == null) { Send("R|" + f[1] + "|" + f[2] + "|1|unknown symbol"); break; }
                            lock (subscribed) subscribed[f[2]] = f[1];
                            Send(Line(f[1], snap));
                            break;
                        case "UNSUB":
                            if (f.Length < 3) break;
                            lock (subscribed) subscribed.Remove(f[2]);
                            break;
                        case "UNSUBALL":
                            lock (subscribed) subscribed.Clear();
                            break;
                        case "REG":
                            if (f.Length < 5) break;
                            if (!loggedOn) { Send("R|||2|not logged on"); break; }
                            Register(f[3].Trim(), f[4]);
                            break;
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            server.Closed(this);
            client.Close();
        }

        /// <summary>Q|kind|exchange|symbol|time|price|qty|total|open|high|low|ref|bull|bear|bids|bidQtys|asks|askQtys</summary>
        private static string Line(string exchange, string quote)
        {
            int cut = quote.LastIndexOf('|');
            return "Q|" + quote.Substring(cut + 1) + "|" + exchange + "|" + quote.Substring(0, cut);
        }

        /// <summary>Registers an account for reports and sends it those after lastSeq.</summary>
        private void Register(string account, string lastSeq)
        {
            long after;
            long.TryParse(lastSeq, out after);
            Console.WriteLine("QuoteServer: reports of account " + account + " after " + after + " to " + client.Client.RemoteEndPoint);
            lock (server.ReportLock)
            {
                lock (accounts) accounts[account] = after;
                foreach (string[] m in server.ReportsAfter(account, after)) Report(m);
            }
        }

        /// <summary>Sends one report line if its account is registered here and it is newer than the last one sent.</summary>
        internal void Report(string[] m)
        {
            long seq = long.Parse(m[1]), last;
            lock (accounts)
            {
                if (!accounts.TryGetValue(m[2], out last) || seq <= last) return;
                accounts[m[2]] = seq;
            }
            Send(string.Join("|", m));
        }

        public void Publish(string symbol, string quote)
        {
            string exchange;
            lock (subscribed)
                if (!subscribed.TryGetValue(symbol, out exchange)) return;
            Send(Line(exchange, quote));
        }

        private void Send(string line)
        {
            try
            {
                lock (writer) writer.WriteLine(line);
            }
            catch (IOException) { client.Close(); }
            catch (ObjectDisposedException) { }
        }
    }
}
