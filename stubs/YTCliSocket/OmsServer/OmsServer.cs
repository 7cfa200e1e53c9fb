// Stand-in for the broker's foreign order management system (the FIX OMS behind YTCliSocket.dll,
// reached by 008's YuantaOMSController through the stand-in libYTCliSocket.so). It listens on
// 127.0.0.1 only; one message per line: <msgtype> TAB <tag=value SOH tag=value ...>.
//
//   A (logon)        answered by A with 64 = today's date (yyyyMMdd).
//   B (subscription) accounts whose reports the session wants; reports go to every session.
//   D (new order)    refused (8, OrdStatus 8) when the quantity is not positive or a limit price
//                    is missing; otherwise confirmed (C), accepted (8, OrdStatus 0) and, when the
//                    symbol (or productID + maturity) has a reference price in the data file (stubs/QuoteServer/quotes.csv,
//                    field refPx) and the order is a market order, a buy at or above it or a sell
//                    at or below it, filled at that price (8, OrdStatus 2); else it stays working.
//   F (cancel)       cancels a working order (8, OrdStatus 4), else a cancel reject (9).
//   H (status)       the order's state (8, ExecType I).
// Orders are found by OrderID (37), OrigClOrdID (41) or ClOrdID (11); SecondaryOrderID (198) is
// the OMS's own number of the order.
//
// Usage: mono OmsServer.exe [--data quotes.csv] [port ...]   (default ports 9100 9101)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace OmsServer
{
    public class Order
    {
        public string OrderID, SecondaryOrderID, ClOrdID, Account, Symbol, Side, OrdType, TimeInForce, Broker, Exchange, Maturity, ClientID;
        public decimal Price;
        public int Qty, CumQty;
        public string Status = "0";
    }

    public class Server
    {
        const char SOH = '\u0001';
        readonly Dictionary<string, decimal> refPrices = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
        readonly List<Order> orders = new List<Order>();
        readonly List<StreamWriter> sessions = new List<StreamWriter>();
        readonly object gate = new object();
        int lastOrder, lastExec;

        public static int Main(string[] args)
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "quotes.csv");
            List<int> ports = new List<int>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else ports.Add(int.Parse(args[i]));
            }
            if (ports.Count == 0) ports.AddRange(new[] { 9100, 9101 });
            Server server = new Server();
            server.Load(data);
            foreach (int port in ports)
            {
                server.Listen(port);
                Console.WriteLine("OmsServer listening on 127.0.0.1:" + port);
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Reference prices: the refPx field of the C lines of the QuoteServer data file, by symbol and by productID + maturity.</summary>
        public void Load(string file)
        {
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] f = line.Split(',');
                decimal px;
                if (f.Length > 14 && f[0] == "C" && decimal.TryParse(f[14], NumberStyles.Any, CultureInfo.InvariantCulture, out px))
                {
                    refPrices[f[2]] = px;
                    refPrices[f[4] + f[10]] = px; // an order names productID and maturity (55=ES, 200=202512)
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
                    TcpClient c = listener.AcceptTcpClient();
                    Thread s = new Thread(() => Serve(c));
                    s.IsBackground = true;
                    s.Start();
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        void Serve(TcpClient client)
        {
            StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            try
            {
                StreamReader reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int tab = line.IndexOf('\t');
                    if (tab <= 0) continue;
                    string type = line.Substring(0, tab);
                    Dictionary<string, string> m = Parse(line.Substring(tab + 1));
                    Console.WriteLine("<< " + type + " " + line.Substring(tab + 1).Replace(SOH, '|'));
                    switch (type)
                    {
                        case "A":
                            lock (gate) sessions.Add(writer);
                            Send(writer, "A", "64=" + DateTime.Now.ToString("yyyyMMdd") + SOH + "108=" + Get(m, "108"));
                            break;
                        case "D": New(m); break;
                        case "F": Cancel(m, writer); break;
                        case "H": Status(m, writer); break;
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            lock (gate) sessions.Remove(writer);
            client.Close();
        }

        static Dictionary<string, string> Parse(string body)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (string f in body.Split(SOH))
            {
                int eq = f.IndexOf('=');
                if (eq > 0) d[f.Substring(0, eq)] = f.Substring(eq + 1);
            }
            return d;
        }

        static string Get(Dictionary<string, string> m, string tag)
        {
            string v;
            return m.TryGetValue(tag, out v) ? v : "";
        }

        void New(Dictionary<string, string> m)
        {
            Order o = new Order();
            o.ClOrdID = Get(m, "11"); o.Account = Get(m, "1"); o.Symbol = Get(m, "55"); o.Side = Get(m, "54");
            o.OrdType = Get(m, "40"); o.TimeInForce = Get(m, "59"); o.Broker = Get(m, "76"); o.Exchange = Get(m, "207");
            o.Maturity = Get(m, "200"); o.ClientID = Get(m, "109");
            int qty; decimal px;
            int.TryParse(Get(m, "38"), out qty);
            o.Qty = qty;
            bool hasPx = decimal.TryParse(Get(m, "44"), NumberStyles.Any, CultureInfo.InvariantCulture, out px);
            o.Price = px;
            lock (gate)
            {
                o.OrderID = (++lastOrder).ToString("D8");
                o.SecondaryOrderID = "S" + o.OrderID;
            }
            if (o.Qty <= 0 || (o.OrdType != "1" && !hasPx))
            {
                o.Status = "8";
                Report("8", o, "8", o.Qty <= 0 ? "quantity must be positive" : "limit price required", 0, 0);
                return;
            }
            lock (gate) orders.Add(o);
            Report("C", o, "A", "", 0, 0);
            Report("8", o, "0", "", 0, 0);
            decimal refPx;
            if (refPrices.TryGetValue(o.Symbol + o.Maturity, out refPx) || refPrices.TryGetValue(o.Symbol, out refPx))
            {
                if (o.OrdType == "1" || (o.Side == "1" && o.Price >= refPx) || (o.Side == "2" && o.Price <= refPx))
                {
                    o.CumQty = o.Qty;
                    o.Status = "2";
                    Report("8", o, "2", "", refPx, o.Qty);
                }
            }
        }

        Order Find(Dictionary<string, string> m)
        {
            lock (gate)
            {
                foreach (Order o in orders)
                    if ((Get(m, "37") != "" && o.OrderID == Get(m, "37")) || (Get(m, "41") != "" && o.ClOrdID == Get(m, "41")) || o.ClOrdID == Get(m, "11"))
                        return o;
            }
            return null;
        }

        void Cancel(Dictionary<string, string> m, StreamWriter writer)
        {
            Order o = Find(m);
            if (o == null || (o.Status != "0" && o.Status != "1"))
            {
                string body = "11=" + Get(m, "11") + SOH + "41=" + Get(m, "41") + SOH + "37=" + Get(m, "37") + SOH
                    + "39=" + (o == null ? "8" : o.Status) + SOH + "434=1" + SOH + "58=" + (o == null ? "unknown order" : "order not working")
                    + SOH + "198=" + (o == null ? "" : o.SecondaryOrderID) + SOH + "60=" + Now();
                Send(writer, "9", body);
                return;
            }
            o.Status = "4";
            Report("8", o, "4", "", 0, 0);
        }

        void Status(Dictionary<string, string> m, StreamWriter writer)
        {
            Order o = Find(m);
            if (o == null) return;
            Send(writer, "8", Body(o, "I", "", 0, 0));
        }

        void Report(string type, Order o, string execType, string text, decimal lastPx, int lastQty)
        {
            string body = Body(o, execType, text, lastPx, lastQty);
            StreamWriter[] all;
            lock (gate) all = sessions.ToArray();
            foreach (StreamWriter w in all) Send(w, type, body);
        }

        string Body(Order o, string execType, string text, decimal lastPx, int lastQty)
        {
            string exec;
            lock (gate) exec = (++lastExec).ToString("D8");
            string px = o.Price.ToString(CultureInfo.InvariantCulture);
            string[] tags = {
                "17=" + exec, "20=0", "150=" + execType, "39=" + o.Status, "11=" + o.ClOrdID, "37=" + o.OrderID,
                "198=" + o.SecondaryOrderID, "1=" + o.Account, "55=" + o.Symbol, "200=" + o.Maturity, "207=" + o.Exchange,
                "76=" + o.Broker, "109=" + o.ClientID, "54=" + o.Side, "40=" + o.OrdType, "59=" + o.TimeInForce,
                "44=" + px, "10012=" + px, "38=" + o.Qty, "14=" + o.CumQty,
                "151=" + (o.Status == "0" || o.Status == "1" ? o.Qty - o.CumQty : 0),
                "31=" + lastPx.ToString(CultureInfo.InvariantCulture), "10014=" + lastPx.ToString(CultureInfo.InvariantCulture),
                "32=" + lastQty, "60=" + Now(), "58=" + text };
            return string.Join(SOH.ToString(), tags);
        }

        static string Now()
        {
            return DateTime.Now.ToString("yyyyMMdd-HH:mm:ss", CultureInfo.InvariantCulture);
        }

        static void Send(StreamWriter w, string type, string body)
        {
            try { lock (w) w.WriteLine(type + "\t" + body); }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }
    }
}
