// Stand-in for the broker's cloud-order servers (雲端單), which keep conditional orders for the trader:
// - the cloud service that CloudQuery (008, CloudWizard and [7320]) reaches at the web service setting lib/雲端單IP:
//   GET  /yuantaCloud/api/query/?account=&trade_market=11|12&ae_no=&start_date=&end_date=&status=  -> {"status","rows":[...]}
//        (an empty ae_no, which [7320]'s 國外 sends, filters no AE)
//   POST /yuantaCloud/api/order/      the Orders JSON -> {"status":"success","trade_no"} or {"status":"fail","msg"}
//   POST /yuantaCloud/api/cancel/nos/ {"account","nos":[{"trade_no"}]} -> {"status"}
// - the futures dealer's cloud server that CloudQuery自營 (CloudWizard_FuturesDealer) reaches over TCP at the setting
//   lib/自營雲端IPPORT: one line a connection, answered and closed:
//   QUERY,account,ae,sym / ADD,account,ae,sym,B|S,price,qty,tick / DELETE,account,ae,sym,B|S[,price]
//   -> the account's working orders of sym, a line each (CRLF): account,ae,sym,B|S,price,qty,trade_no; a refusal starts with 無法.
// Both take the same orders: each gets a trade number and stays working (status 1) until it is cancelled; the
// conditions are kept as given (the market is not watched). Signatures are logged, not checked.
// Start: mono CloudServer.exe [http-port] [tcp-port]   (defaults 8790, 9550)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    public class Server : IDisposable
    {
        readonly HttpListener http = new HttpListener();
        readonly TcpListener tcp;
        readonly List<JObject> orders = new List<JObject>();
        int seq;
        public TextWriter Log = TextWriter.Null;
        public int Port { get; private set; }
        public int TcpPort { get { return ((IPEndPoint)tcp.LocalEndpoint).Port; } }
        public string Url { get { return "http://127.0.0.1:" + Port; } }

        /// <summary>HTTP on 127.0.0.1:httpPort, TCP on 127.0.0.1:tcpPort (tcpPort 0 = a free port).</summary>
        public Server(int httpPort, int tcpPort)
        {
            tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            tcp.Start();
            Port = httpPort;
            http.Prefixes.Add(Url + "/");
            http.Start();
            new Thread(() =>
            {
                try { while (true) { var c = http.GetContext(); ThreadPool.QueueUserWorkItem(_ => Answer(c)); } }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            new Thread(() =>
            {
                try { while (true) { var c = tcp.AcceptTcpClient(); ThreadPool.QueueUserWorkItem(_ => Dealer(c)); } }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { http.Close(); tcp.Stop(); }

        public static int Main(string[] args)
        {
            var s = new Server(args.Length > 0 ? int.Parse(args[0]) : 8790, args.Length > 1 ? int.Parse(args[1]) : 9550) { Log = Console.Out };
            Console.WriteLine("cloud-order stand-in on " + s.Url + "/yuantaCloud/api/, dealer protocol on 127.0.0.1:" + s.TcpPort);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        void Write(string line) { lock (Log) { Log.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + line); Log.Flush(); } }

        /// <summary>Takes an order (side buy or sell) after the checks a cloud server makes; the answer is its trade number or the refusal.</summary>
        string Add(JObject o, out bool ok)
        {
            string side = (string)o["side"];
            double price = (double?)o["condition_vlaue"] ?? 0;
            string op = (string)o["operator"];
            ok = false;
            if (string.IsNullOrEmpty((string)o["account"])) return "帳號錯誤";
            if (string.IsNullOrEmpty((string)o["trade_symbol"])) return "商品錯誤";
            if (side != "buy" && side != "sell") return "買賣別錯誤";
            if (((int?)o["order_qty"] ?? 0) <= 0) return "委託量錯誤";
            if (price <= 0) return "未設定條件價格";
            if (op != null && op != "<=" && op != ">=") return "條件運算子錯誤";
            DateTime deadline;
            if (o["deadline"] != null && (!DateTime.TryParse((string)o["deadline"], CultureInfo.InvariantCulture, DateTimeStyles.None, out deadline) || deadline < DateTime.Today))
                return "條件單失效日錯誤";
            foreach (var p in o.Properties().Where(p => p.Name.StartsWith("ca_")).ToList()) p.Remove();
            lock (orders)
            {
                o["trade_no"] = "CL" + DateTime.Now.ToString("yyMMdd") + (++seq).ToString("00000");
                o["status"] = "1";
                o["create_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                orders.Add(o);
            }
            ok = true;
            return (string)o["trade_no"];
        }

        static string Text(JObject o, string name) { return (string)o[name] ?? ""; }

        void Answer(HttpListenerContext c)
        {
            JObject reply;
            string path = c.Request.Url.AbsolutePath.TrimEnd('/'), body = "";
            try
            {
                body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
                var q = c.Request.QueryString;
                if (path.EndsWith("/api/query"))
                {
                    DateTime from = DateTime.Parse(q["start_date"] ?? "0001-1-1", CultureInfo.InvariantCulture);
                    DateTime to = DateTime.Parse(q["end_date"] ?? "9999-12-31", CultureInfo.InvariantCulture);
                    string market = q["trade_market"], ae = q["ae_no"], status = q["status"];
                    JArray rows;
                    lock (orders)
                        rows = new JArray(orders.Where(o => Text(o, "account") == q["account"]
                            && (string.IsNullOrEmpty(ae) || Text(o, "ae_no") == ae)
                            && (market == null || (market == "12") == ((int?)o["trade_market"] >= 4))
                            && (status == null || Text(o, "status") == status)
                            && DateTime.Parse(Text(o, "create_time"), CultureInfo.InvariantCulture).Date >= from
                            && DateTime.Parse(Text(o, "create_time"), CultureInfo.InvariantCulture).Date <= to).Select(o => o.DeepClone()));
                    reply = new JObject(new JProperty("status", "success"), new JProperty("rows", rows));
                }
                else if (path.EndsWith("/api/order") && c.Request.HttpMethod == "POST")
                {
                    JObject o = JObject.Parse(body);
                    Write("order " + Text(o, "account") + " ca_sn=" + Text(o, "ca_sn") + " ca_signature=" + Text(o, "ca_signature"));
                    bool ok;
                    string answer = Add(o, out ok);
                    reply = ok ? new JObject(new JProperty("status", "success"), new JProperty("trade_no", answer))
                               : new JObject(new JProperty("status", "fail"), new JProperty("msg", answer));
                }
                else if (path.EndsWith("/api/cancel/nos") && c.Request.HttpMethod == "POST")
                {
                    JObject o = JObject.Parse(body);
                    var nos = new HashSet<string>(((JArray)o["nos"] ?? new JArray()).Select(n => Text((JObject)n, "trade_no")));
                    int removed;
                    lock (orders)
                        removed = orders.RemoveAll(x => nos.Contains(Text(x, "trade_no")) && Text(x, "account").StartsWith(Text(o, "account")));
                    reply = removed > 0 ? new JObject(new JProperty("status", "success"), new JProperty("count", removed))
                                        : new JObject(new JProperty("status", "fail"), new JProperty("msg", "查無委託"));
                }
                else
                {
                    c.Response.StatusCode = 404;
                    reply = new JObject(new JProperty("status", "fail"), new JProperty("msg", "no such api"));
                }
            }
            catch (Exception e)
            {
                c.Response.StatusCode = 400;
                reply = new JObject(new JProperty("status", "fail"), new JProperty("msg", e.Message));
            }
            Write(c.Request.HttpMethod + " " + c.Request.Url.PathAndQuery + " -> " + reply.ToString(Newtonsoft.Json.Formatting.None));
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString());
            c.Response.ContentType = "application/json; charset=utf-8";
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }

        /// <summary>The dealer's protocol: one line, the answer, then the server closes.</summary>
        void Dealer(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                string line = "", answer;
                try
                {
                    line = new StreamReader(stream, Encoding.UTF8).ReadLine() ?? "";
                    string[] f = line.Split(',');
                    string verb = f[0], acnt = f[1], ae = f[2], sym = f[3];
                    answer = null;
                    if (verb == "ADD" && f.Length >= 7)
                    {
                        var o = new JObject(new JProperty("account", acnt), new JProperty("ae_no", ae), new JProperty("trade_symbol", sym),
                            new JProperty("side", f[4] == "B" ? "buy" : f[4] == "S" ? "sell" : f[4]),
                            new JProperty("condition_vlaue", double.Parse(f[5], CultureInfo.InvariantCulture)),
                            new JProperty("order_qty", int.Parse(f[6])), new JProperty("trade_price", double.Parse(f[5], CultureInfo.InvariantCulture)), new JProperty("tick", f.Length > 7 ? f[7] : ""), new JProperty("trade_market", 0));
                        bool ok;
                        string no = Add(o, out ok);
                        if (!ok) answer = "無法下單:" + no;
                    }
                    else if (verb == "DELETE" && f.Length >= 5)
                        lock (orders)
                            orders.RemoveAll(o => Text(o, "account") == acnt && Text(o, "ae_no") == ae && Text(o, "trade_symbol") == sym
                                && Text(o, "side") == (f[4] == "B" ? "buy" : "sell")
                                && (f.Length < 6 || (double)o["condition_vlaue"] == double.Parse(f[5], CultureInfo.InvariantCulture)));
                    else if (verb != "QUERY")
                        answer = "無法處理:" + line;
                    if (answer == null)
                        lock (orders)
                            answer = string.Concat(orders.Where(o => Text(o, "account") == acnt && Text(o, "ae_no") == ae && Text(o, "status") == "1"
                                    && (sym == "" || Text(o, "trade_symbol") == sym))
                                .Select(o => string.Join(",", acnt, ae, Text(o, "trade_symbol"), Text(o, "side") == "buy" ? "B" : "S",
                                    ((double)o["condition_vlaue"]).ToString(CultureInfo.InvariantCulture), Text(o, "order_qty"), Text(o, "trade_no")) + "\r\n"));
                }
                catch (Exception e)
                {
                    answer = "無法處理:" + e.Message;
                }
                Write("dealer " + line + " -> " + answer.Replace("\r\n", " | "));
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                stream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
