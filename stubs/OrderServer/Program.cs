// Stand-in for the broker's order server that the COM component DallaTor.dll (003, domestic
// orders) and the native AlroLio API (012, SpeedyII / unified orders) talk to. Their wire
// protocols are not in the source, so both stand-ins speak this server's own line protocol
// (OrderMessage.cs) over TCP on 127.0.0.1.
//
// Rules, with the reference prices and limits read from prices.txt:
//   LOGON   an empty id is refused (code 901); anything else is logged on.
//   NEW     refused when not logged on (901), the symbol is not in prices.txt (101), the
//           quantity is not between 1 and maxqty (102), or a limit price lies more than band
//           percent away from the reference price (103). Otherwise it gets the next order
//           number and is acknowledged (status New). A market order, a buy at or above the
//           reference price, or a sell at or below it, fills at once at the reference price;
//           an unfilled IOC/FOK order is cancelled; any other order stays working. The FILL or
//           CANCELED is held for a price round (every second): it goes out on the first round
//           after a whole round has passed since the acknowledgement was sent, as an exchange
//           reports a fill only after the order's acknowledgement.
//   QUOTE   a two-sided quote (bidpx/bidqty/askpx/askqty): both legs pass the NEW checks, the
//           bid leg gets the quote number and the ask leg the next one; each leg fills by the
//           rule above. QUOTECANCEL cancels the working legs of quote number oid.
//   CANCEL  cancels a working order (else 201); REPLACE changes the price (same checks as
//           NEW) and/or lowers the quantity of a working order (qty = new open quantity, or
//           reduce = quantity taken off), then tries to fill it again.
//   Replies carry bq/aq, the open quantity before and after the request.
//   RECOVER sends back every order of the session's id, then RECOVERED with the count.
//   FEED    makes the connection a report feed (stubs/QuoteServer carries it to the program's
//           report connection): every answer on an order that has a number (ACK, FILL, CANCELED,
//           REPLACED, REJECT of a CANCEL/REPLACE/QUOTECANCEL) is kept in a journal with a sequence
//           number "seq", the request verb "req" and, for a FILL, the execution number "execid";
//           the feed gets the journal after seq=from (all of it when its session id is not this
//           server's), then each new entry. FEEDING answers with this server's session id.
//
// Start: mono OrderServer.exe [port] [prices-file]   (defaults 45678, prices.txt beside the exe)
//        mono OrderServer.exe --register              writes HKCR\DallaTor.ASyncConnection into
//                                                     Mono's registry for 009's check, then exits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace OrderServer
{
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "--register")
            {
                Register();
                return 0;
            }
            int port = args.Length > 0 ? int.Parse(args[0]) : 45678;
            string prices = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "prices.txt");
            Server server = new Server(prices);
            server.Start(IPAddress.Loopback, port);
            Console.WriteLine("OrderServer listening on 127.0.0.1:" + server.Port + " (" + prices + ")");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// What regsvr32 DallaTor.dll would leave for 009's check: the ProgID key with its CLSID.
        /// Interop.DallaTor.dll's classes are managed here and need no registration themselves.
        /// </summary>
        static void Register()
        {
            using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("DallaTor.ASyncConnection"))
            {
                k.SetValue("", "ASyncConnection Class (stand-in: Interop.DallaTor.dll + OrderServer)");
                using (Microsoft.Win32.RegistryKey c = k.CreateSubKey("CLSID"))
                    c.SetValue("", "{A4D949C0-7F18-4AA8-8D7C-E4133BD40088}");
            }
            Console.WriteLine("HKCR\\DallaTor.ASyncConnection written");
        }
    }

    public class Server
    {
        class Order
        {
            public long Oid;
            public string Ref, Id, Acc, Sym, Side, Type, Tif, Pe, Market, Status;
            public decimal Price;
            public int Qty, CumQty;
            public decimal LastPx;
            public int LastQty;
            public int BefQty;
            public long Qid;
        }

        readonly Dictionary<string, decimal> refPrices = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<long, Order> orders = new Dictionary<long, Order>();
        int maxQty = 100;
        decimal band = 10m;
        long lastOid, lastNid, lastSeq, lastExec;
        TcpListener listener;
        readonly List<OrderMessage> journal = new List<OrderMessage>();
        readonly List<Action<OrderMessage>> feeds = new List<Action<OrderMessage>>();
        readonly string session = DateTime.Now.Ticks.ToString();
        readonly List<Action> held = new List<Action>();
        volatile bool stopped;

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public Server(string pricesFile)
        {
            foreach (string raw in File.ReadAllLines(pricesFile))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line.StartsWith("maxqty=")) { maxQty = int.Parse(line.Substring(7)); continue; }
                if (line.StartsWith("band=")) { band = decimal.Parse(line.Substring(5), CultureInfo.InvariantCulture); continue; }
                string[] p = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                refPrices[p[0]] = decimal.Parse(p[1], CultureInfo.InvariantCulture);
            }
        }

        public void Start(IPAddress address, int port)
        {
            listener = new TcpListener(address, port);
            listener.Start();
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    TcpClient c;
                    try { c = listener.AcceptTcpClient(); } catch { return; }
                    Thread s = new Thread(() => Serve(c));
                    s.IsBackground = true;
                    s.Start();
                }
            });
            t.IsBackground = true;
            t.Start();
            Thread r = new Thread(Rounds);
            r.IsBackground = true;
            r.Start();
        }

        public void Stop()
        {
            stopped = true;
            listener.Stop();
        }

        /// <summary>Price rounds until Stop: each sends what was held before the round before it.</summary>
        void Rounds()
        {
            List<Action> due = new List<Action>();
            while (!stopped)
            {
                Thread.Sleep(1000);
                foreach (Action a in due)
                {
                    try { a(); }
                    catch (IOException) { }
                    catch (ObjectDisposedException) { }
                }
                lock (held) { due = new List<Action>(held); held.Clear(); }
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream ns = client.GetStream();
                StreamReader reader = new StreamReader(ns, new UTF8Encoding(false));
                StreamWriter writer = new StreamWriter(ns, new UTF8Encoding(false));
                writer.NewLine = "\n";
                string id = null;
                Action<OrderMessage> write = m =>
                {
                    lock (writer)
                    {
                        m["nid"] = Interlocked.Increment(ref lastNid).ToString();
                        writer.WriteLine(m.ToString());
                        writer.Flush();
                    }
                };
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Length == 0) continue;
                        OrderMessage m = OrderMessage.Parse(line);
                        Console.WriteLine("<< " + line.Replace('\t', ' '));
                        string req = m.Verb;
                        Action<OrderMessage> send = answer =>
                        {
                            try { write(answer); }
                            finally { Journal(answer, req); }
                        };
                        switch (m.Verb)
                        {
                            case "LOGON":
                                OrderMessage r = new OrderMessage("LOGON");
                                r["ref"] = m["ref"];
                                if (string.IsNullOrEmpty(m["id"])) { r["code"] = "901"; r["msg"] = "id required"; }
                                else { id = m["id"]; r["code"] = "000"; r["msg"] = "logged on " + id; r["cid"] = client.Client.RemoteEndPoint is IPEndPoint ? ((IPEndPoint)client.Client.RemoteEndPoint).Port.ToString() : "1"; }
                                send(r);
                                break;
                            case "NEW": New(m, id, send); break;
                            case "CANCEL": Cancel(m, id, send); break;
                            case "REPLACE": Replace(m, id, send); break;
                            case "RECOVER": Recover(m, id, send); break;
                            case "QUOTE": Quote(m, id, send); break;
                            case "QUOTECANCEL": QuoteCancel(m, id, send); break;
                            case "FEED": Feed(m, write); break;
                            default:
                                OrderMessage e = new OrderMessage("REJECT");
                                e["ref"] = m["ref"]; e["code"] = "900"; e["msg"] = "unknown request " + m.Verb;
                                send(e);
                                break;
                        }
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        /// <summary>Keeps an answer on a numbered order in the journal and hands it to the feeds.</summary>
        void Journal(OrderMessage m, string req)
        {
            if (m.Verb != "ACK" && m.Verb != "FILL" && m.Verb != "CANCELED" && m.Verb != "REPLACED" && m.Verb != "REJECT") return;
            if (string.IsNullOrEmpty(m["oid"])) return;
            OrderMessage e = Copy(m);
            e.Fields.Remove("nid");
            e["req"] = req;
            lock (journal)
            {
                e["seq"] = (++lastSeq).ToString();
                if (m.Verb == "FILL") e["execid"] = (++lastExec).ToString();
                journal.Add(e);
                foreach (Action<OrderMessage> f in feeds.ToArray())
                {
                    try { f(Copy(e)); }
                    catch (Exception) { feeds.Remove(f); }
                }
            }
        }

        static OrderMessage Copy(OrderMessage m)
        {
            OrderMessage c = new OrderMessage(m.Verb);
            foreach (KeyValuePair<string, string> kv in m.Fields) c[kv.Key] = kv.Value;
            return c;
        }

        void Feed(OrderMessage m, Action<OrderMessage> write)
        {
            long from;
            if (m["session"] != session || !long.TryParse(m["from"], out from)) from = 0;
            lock (journal)
            {
                OrderMessage r = new OrderMessage("FEEDING");
                r["ref"] = m["ref"]; r["session"] = session; r["from"] = from.ToString();
                write(r);
                foreach (OrderMessage e in journal)
                    if (long.Parse(e["seq"]) > from) write(Copy(e));
                feeds.Add(write);
            }
            Console.WriteLine("report feed from " + from);
        }

        OrderMessage Report(string verb, Order o)
        {
            OrderMessage r = new OrderMessage(verb);
            r["ref"] = o.Ref; r["oid"] = o.Oid.ToString(); r["status"] = o.Status; r["acc"] = o.Acc; r["sym"] = o.Sym;
            r["side"] = o.Side; r["type"] = o.Type; r["tif"] = o.Tif; r["pe"] = o.Pe; r["market"] = o.Market;
            r["price"] = o.Price.ToString(CultureInfo.InvariantCulture); r["qty"] = o.Qty.ToString();
            r["cumqty"] = o.CumQty.ToString(); r["leaves"] = (o.Status == "New" ? o.Qty - o.CumQty : 0).ToString();
            r["lastpx"] = o.LastPx.ToString(CultureInfo.InvariantCulture); r["lastqty"] = o.LastQty.ToString();
            r["bq"] = o.BefQty.ToString(); r["aq"] = (o.Status == "New" ? o.Qty - o.CumQty : 0).ToString();
            r["time"] = DateTime.Now.ToString("HHmmssfff"); r["code"] = "000";
            if (o.Qid != 0) r["qid"] = o.Qid.ToString();
            return r;
        }

        static OrderMessage Reject(OrderMessage req, string code, string msg)
        {
            OrderMessage r = new OrderMessage("REJECT");
            foreach (KeyValuePair<string, string> kv in req.Fields) r[kv.Key] = kv.Value;
            r["status"] = "Rejected"; r["code"] = code; r["msg"] = msg;
            return r;
        }

        /// <summary>Returns an error code and message, or null when the price passes the band check.</summary>
        string[] CheckPrice(string sym, string type, decimal price)
        {
            if (type != "LMT") return null;
            decimal refPx = refPrices[sym];
            if (Math.Abs(price - refPx) > refPx * band / 100m)
                return new[] { "103", "price " + price + " beyond " + band + "% of reference " + refPx };
            return null;
        }

        static decimal ParsePrice(string s)
        {
            decimal d;
            return decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0m;
        }

        void New(OrderMessage m, string id, Action<OrderMessage> send)
        {
            if (id == null) { send(Reject(m, "901", "not logged on")); return; }
            string sym = m["sym"] ?? "";
            if (!refPrices.ContainsKey(sym)) { send(Reject(m, "101", "unknown symbol " + sym)); return; }
            int qty;
            int.TryParse(m["qty"], out qty);
            if (qty < 1 || qty > maxQty) { send(Reject(m, "102", "quantity " + qty + " not in 1.." + maxQty)); return; }
            string type = m["type"] ?? "LMT";
            decimal price = ParsePrice(m["price"]);
            string[] err = CheckPrice(sym, type, price);
            if (err != null) { send(Reject(m, err[0], err[1])); return; }
            Order o = new Order
            {
                Ref = m["ref"], Id = id, Acc = m["acc"], Sym = sym,
                Side = m["side"] == "S" ? "S" : "B", Type = type, Tif = m["tif"] ?? "ROD", Pe = m["pe"], Market = m["market"],
                Price = price, Qty = qty, Status = "New"
            };
            lock (orders) { o.Oid = ++lastOid; orders[o.Oid] = o; }
            send(Report("ACK", o));
            TryFill(o, send);
        }

        void TryFill(Order o, Action<OrderMessage> send)
        {
            decimal refPx = refPrices[o.Sym];
            bool marketable = o.Type != "LMT" || (o.Side == "B" ? o.Price >= refPx : o.Price <= refPx);
            if (marketable)
            {
                o.BefQty = o.Qty - o.CumQty;
                o.LastQty = o.Qty - o.CumQty;
                o.LastPx = refPx;
                o.CumQty = o.Qty;
                o.Status = "Filled";
                Hold(Report("FILL", o), send);
            }
            else if (o.Tif == "IOC" || o.Tif == "FOK")
            {
                o.BefQty = o.Qty - o.CumQty;
                o.Status = "Canceled";
                Hold(Report("CANCELED", o), send);
            }
        }

        void Hold(OrderMessage m, Action<OrderMessage> send)
        {
            lock (held) held.Add(() => send(m));
        }

        Order Find(OrderMessage m, string id, Action<OrderMessage> send)
        {
            if (id == null) { send(Reject(m, "901", "not logged on")); return null; }
            long oid;
            Order o = null;
            if (long.TryParse(m["oid"], out oid))
                lock (orders) orders.TryGetValue(oid, out o);
            if (o == null || o.Status != "New") { send(Reject(m, "201", "order " + m["oid"] + " is not working")); return null; }
            return o;
        }

        void Cancel(OrderMessage m, string id, Action<OrderMessage> send)
        {
            Order o = Find(m, id, send);
            if (o == null) return;
            o.Ref = m["ref"] ?? o.Ref;
            o.BefQty = o.Qty - o.CumQty;
            o.Status = "Canceled";
            send(Report("CANCELED", o));
        }

        /// <summary>Returns an error code and message for one leg, or null when it passes the NEW checks.</summary>
        string[] CheckLeg(string sym, int qty, string type, decimal price)
        {
            if (!refPrices.ContainsKey(sym)) return new[] { "101", "unknown symbol " + sym };
            if (qty < 1 || qty > maxQty) return new[] { "102", "quantity " + qty + " not in 1.." + maxQty };
            return CheckPrice(sym, type, price);
        }

        void Quote(OrderMessage m, string id, Action<OrderMessage> send)
        {
            if (id == null) { send(Reject(m, "901", "not logged on")); return; }
            string sym = m["sym"] ?? "";
            int bidQty, askQty;
            int.TryParse(m["bidqty"], out bidQty);
            int.TryParse(m["askqty"], out askQty);
            decimal bidPx = ParsePrice(m["bidpx"]), askPx = ParsePrice(m["askpx"]);
            string[] err = CheckLeg(sym, bidQty, "LMT", bidPx) ?? CheckLeg(sym, askQty, "LMT", askPx);
            if (err == null && bidPx >= askPx) err = new[] { "104", "bid " + bidPx + " not below ask " + askPx };
            if (err != null) { send(Reject(m, err[0], err[1])); return; }
            Order bid, ask;
            lock (orders)
            {
                bid = new Order { Oid = ++lastOid, Ref = m["ref"], Id = id, Acc = m["acc"], Sym = sym, Side = "B", Type = "LMT", Tif = m["tif"] ?? "ROD", Pe = "3", Market = m["market"], Price = bidPx, Qty = bidQty, Status = "New" };
                ask = new Order { Oid = ++lastOid, Ref = m["ref"], Id = id, Acc = m["acc"], Sym = sym, Side = "S", Type = "LMT", Tif = bid.Tif, Pe = "3", Market = bid.Market, Price = askPx, Qty = askQty, Status = "New" };
                bid.Qid = ask.Qid = bid.Oid;
                orders[bid.Oid] = bid;
                orders[ask.Oid] = ask;
            }
            OrderMessage ack = Report("ACK", bid);
            ack["askoid"] = ask.Oid.ToString(); ack["askpx"] = askPx.ToString(CultureInfo.InvariantCulture); ack["askqty"] = askQty.ToString();
            send(ack);
            TryFill(bid, send);
            TryFill(ask, send);
        }

        void QuoteCancel(OrderMessage m, string id, Action<OrderMessage> send)
        {
            Order bid = Find(m, id, send);
            if (bid == null) return;
            Order ask;
            lock (orders) orders.TryGetValue(bid.Oid + 1, out ask);
            foreach (Order o in new[] { bid, ask })
            {
                if (o == null || o.Status != "New" || o.Pe != "3") continue;
                o.Ref = m["ref"] ?? o.Ref;
                o.BefQty = o.Qty - o.CumQty;
                o.Status = "Canceled";
                send(Report("CANCELED", o));
            }
        }

        void Replace(OrderMessage m, string id, Action<OrderMessage> send)
        {
            Order o = Find(m, id, send);
            if (o == null) return;
            int qty, reduce;
            bool hasQty = int.TryParse(m["qty"], out qty) && qty > 0;
            if (int.TryParse(m["reduce"], out reduce) && reduce > 0) { qty = o.Qty - o.CumQty - reduce; hasQty = true; }
            if (hasQty && qty < 0) { send(Reject(m, "202", "cannot take off more than the open quantity")); return; }
            if (hasQty && qty > o.Qty - o.CumQty) { send(Reject(m, "202", "quantity can only be lowered")); return; }
            if (m["price"] != null && m["price"] != "")
            {
                decimal price = ParsePrice(m["price"]);
                string[] err = CheckPrice(o.Sym, o.Type, price);
                if (err != null) { send(Reject(m, err[0], err[1])); return; }
                o.Price = price;
            }
            o.BefQty = o.Qty - o.CumQty;
            if (hasQty) o.Qty = o.CumQty + qty;
            o.Ref = m["ref"] ?? o.Ref;
            if (o.Qty == o.CumQty) { o.Status = "Canceled"; send(Report("CANCELED", o)); return; }
            send(Report("REPLACED", o));
            TryFill(o, send);
        }

        void Recover(OrderMessage m, string id, Action<OrderMessage> send)
        {
            List<Order> mine = new List<Order>();
            lock (orders)
                foreach (Order o in orders.Values)
                    if (o.Id == id) mine.Add(o);
            foreach (Order o in mine) send(Report("RECOVER", o));
            OrderMessage done = new OrderMessage("RECOVERED");
            done["ref"] = m["ref"];
            done["count"] = mine.Count.ToString();
            send(done);
        }
    }
}
