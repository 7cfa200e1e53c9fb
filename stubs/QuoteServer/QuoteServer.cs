// Stand-in for the broker's quote servers reached through MelvoTra: the BradeRia ("SW") quote
// server that MelvoTra.QuoteConnection (010) connects to, and the Kway quote server behind the
// MelvoTra.ocx control (stand-in: stubs/MelvoTraOcx). It listens on 127.0.0.1 only, serves the
// contracts and prices of a data file (quotes.csv) and replays that file's ticks, one round per
// interval, to the clients that subscribed to each symbol. Wire format: see
// 010_MelvoTra/src/QuoteConnectionImpl.cs.
//
// Usage: mono QuoteServer.exe [--data quotes.csv] [--interval ms] [port ...]   (default ports 34567 80 82)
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

        public static int Main(string[] args)
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "quotes.csv");
            int interval = 1000;
            List<int> ports = new List<int>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else if (args[i] == "--interval" && i + 1 < args.Length) interval = int.Parse(args[++i]);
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
    }

    /// <summary>One client connection: its logon and its subscriptions (symbol → exchange as named).</summary>
    public class Session
    {
        private readonly Server server;
        private readonly TcpClient client;
        private readonly StreamWriter writer;
        private readonly Dictionary<string, string> subscribed = new Dictionary<string, string>();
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
