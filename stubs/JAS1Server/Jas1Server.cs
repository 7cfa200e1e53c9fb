// Stand-in for the JAS1 gateway server that FIXOMS's Jas1Client logs on to. It listens on
// 127.0.0.1 only, keeps the manual orders it originates (console command or orders file, see
// Command), answers every upload with U_Rtn_R, sends the execution reports (35=8, with the order's account as 1 and as RealAccount 40027) that follow from
// the request, numbers each report with 50301 and replays them on U_ReSendReq as U_ReSend blocks
// ending with 50302=0.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NuDotNet.Net;

namespace JAS1Server
{
    public class Jas1Server
    {
        private const char SOH = '\u0001';
        private const int ReSendBlock = 50;

        private class Order
        {
            public string OrderID, SenderCompID, ClOrdID, AcceptDate, Account, StockID, Trader = "";
            public char Side, OrdStatus;
            public int Qty, CumQty;
            public double Price, CumAmt;
        }

        private class Session
        {
            public TcpClient Tcp;
            public Stream Stream;
            public string ClientID = "";
            public bool Logon;
        }

        private readonly object m_Lock = new object();
        private readonly TcpListener m_Listener;
        private readonly List<Session> m_Sessions = new List<Session>();
        private readonly Dictionary<string, Order> m_Orders = new Dictionary<string, Order>();
        private readonly List<string> m_Reports = new List<string>();
        private int m_OrderSeq, m_ExecSeq;
        private Thread m_Accept;

        public TextWriter Log = TextWriter.Null;

        public Jas1Server(int port)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            m_Listener.Start();
            m_Accept = new Thread(AcceptLoop);
            m_Accept.IsBackground = true;
            m_Accept.Start();
        }

        public void Stop()
        {
            m_Listener.Stop();
            lock (m_Lock)
            {
                foreach (Session s in m_Sessions) s.Tcp.Close();
                m_Sessions.Clear();
            }
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient tcp = m_Listener.AcceptTcpClient();
                    Session s = new Session { Tcp = tcp, Stream = tcp.GetStream() };
                    Thread t = new Thread(() => ReadLoop(s));
                    t.IsBackground = true;
                    t.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        private void ReadLoop(Session s)
        {
            try
            {
                string channel;
                byte[] body;
                while (JAS1Frame.Read(s.Stream, out channel, out body))
                {
                    string text = Encoding.Default.GetString(body);
                    lock (m_Lock)
                    {
                        Log.WriteLine("< [" + channel + "] " + text.Replace(SOH, '|'));
                        switch (channel)
                        {
                            case "Logon":
                                s.ClientID = text.Split(SOH)[0];
                                s.Logon = true;
                                m_Sessions.Add(s);
                                Send(s, "Logon", "0");
                                break;
                            case "ReSend":
                                if (s.Logon) OnReSendReq(s, Parse(text));
                                break;
                            default:
                                if (s.Logon) OnUpload(s, Parse(text));
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (m_Lock) m_Sessions.Remove(s);
            s.Tcp.Close();
        }

        private static Dictionary<string, string> Parse(string body)
        {
            Dictionary<string, string> tags = new Dictionary<string, string>();
            foreach (string field in body.Split(SOH))
            {
                int eq = field.IndexOf('=');
                if (eq > 0 && !tags.ContainsKey(field.Substring(0, eq))) tags[field.Substring(0, eq)] = field.Substring(eq + 1);
            }
            return tags;
        }

        private static string Tag(Dictionary<string, string> tags, string key)
        {
            string v;
            return tags.TryGetValue(key, out v) ? v : "";
        }

        private void Send(Session s, string channel, string text)
        {
            try
            {
                byte[] b = Encoding.Default.GetBytes(text);
                JAS1Frame.Write(s.Stream, channel, b, b.Length);
                Log.WriteLine("> [" + channel + "] " + text.Replace(SOH, '|'));
            }
            catch (Exception)
            {
                s.Tcp.Close();
            }
        }

        private void Broadcast(string text)
        {
            foreach (Session s in m_Sessions.ToArray())
                if (s.Logon) Send(s, "Data", text);
        }

        private static string F(string tag, string value)
        {
            return tag + "=" + value + SOH;
        }

        private void Rtn(Session s, Dictionary<string, string> req, bool ok, string text)
        {
            Send(s, "Data", F("35", "U_Rtn_R") + F("50001", Tag(req, "50001")) + F("50002", Tag(req, "50002"))
                + F("50003", ok ? "0" : "-1") + (ok ? "" : F("58", text)));
        }

        /// <summary>Sends an execution report for the order as it now stands; 50301 numbers it.</summary>
        private void Report(Order o, char execType, int lastQty, double lastPx, string text)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            string er = F("35", "8") + F("49", o.SenderCompID) + F("11", o.ClOrdID) + F("21047", o.AcceptDate)
                + F("37", o.OrderID) + F("17", "E" + (++m_ExecSeq).ToString("D8")) + F("20", "0")
                + F("39", o.OrdStatus.ToString()) + F("150", execType.ToString())
                + F("1", o.Account) + F("40027", o.Account) + F("21061", o.StockID) + F("55", o.StockID) + F("54", o.Side.ToString())
                + F("38", o.Qty.ToString(inv)) + F("40", "2") + F("44", o.Price.ToString(inv)) + F("59", "0")
                + F("14", o.CumQty.ToString(inv)) + F("151", (IsOpen(o) || o.OrdStatus == 'A' ? o.Qty - o.CumQty : 0).ToString(inv))
                + F("6", (o.CumQty > 0 ? o.CumAmt / o.CumQty : 0).ToString(inv))
                + F("31", lastPx.ToString(inv)) + F("32", lastQty.ToString(inv))
                + F("60", DateTime.UtcNow.ToString("yyyyMMdd-HH:mm:ss", inv))
                + (o.Trader.Length > 0 ? F("21053", o.Trader) : "")
                + (text.Length > 0 ? F("58", text) : "");
            m_Reports.Add(er);
            Broadcast(er + F("50301", m_Reports.Count.ToString(inv)));
        }

        private static bool IsOpen(Order o)
        {
            return o.OrdStatus == '0' || o.OrdStatus == '1' || o.OrdStatus == '5' || o.OrdStatus == '6' || o.OrdStatus == 'E';
        }

        private void Fill(Order o, int qty, double px)
        {
            o.CumQty += qty;
            o.CumAmt += qty * px;
            o.OrdStatus = o.CumQty >= o.Qty ? '2' : '1';
            Report(o, o.OrdStatus, qty, px, "");
        }

        private void OnUpload(Session s, Dictionary<string, string> req)
        {
            string type = Tag(req, "35");
            Order o;
            m_Orders.TryGetValue(Tag(req, "50001"), out o);
            if (o == null) m_Orders.TryGetValue(Tag(req, "37"), out o);
            if (o == null)
            {
                Rtn(s, req, false, "order not found");
                return;
            }
            switch (type)
            {
                case "U_Accept":
                    if (o.OrdStatus == 'A') { o.OrdStatus = '0'; o.Trader = Tag(req, "21053"); Rtn(s, req, true, ""); Report(o, '0', 0, 0, ""); }
                    else if (o.OrdStatus == '6') { o.OrdStatus = '4'; Rtn(s, req, true, ""); Report(o, '4', 0, 0, ""); }
                    else Rtn(s, req, false, "order is not pending");
                    break;
                case "U_Reject":
                    if (o.OrdStatus == 'A') { o.OrdStatus = '8'; o.Trader = Tag(req, "21053"); Rtn(s, req, true, ""); Report(o, '8', 0, 0, Tag(req, "58")); }
                    else if (o.OrdStatus == '6') { o.OrdStatus = o.CumQty > 0 ? '1' : '0'; Rtn(s, req, true, ""); Report(o, o.OrdStatus, 0, 0, Tag(req, "58")); }
                    else Rtn(s, req, false, "order is not pending");
                    break;
                case "U_DFD":
                    if (IsOpen(o) || o.OrdStatus == 'A') { o.OrdStatus = '3'; Rtn(s, req, true, ""); Report(o, '3', 0, 0, ""); }
                    else Rtn(s, req, false, "order is not open");
                    break;
                case "U_UCxl":
                    if (IsOpen(o)) { o.OrdStatus = '4'; Rtn(s, req, true, ""); Report(o, '4', 0, 0, ""); }
                    else Rtn(s, req, false, "order is not open");
                    break;
                case "U_OrdPark":
                case "U_OrdParkRcv":
                    o.Trader = type == "U_OrdPark" ? "" : Tag(req, "21059");
                    Rtn(s, req, true, "");
                    Broadcast(F("35", "U_OrdPark_R") + F("37", o.OrderID) + F("21059", o.Trader.Length > 0 ? o.Trader : "X"));
                    break;
                case "U_MDealRpt":
                    int qty;
                    double px;
                    if (Tag(req, "40012") == "I" && IsOpen(o) && int.TryParse(Tag(req, "32"), out qty) && qty > 0
                        && double.TryParse(Tag(req, "31"), NumberStyles.Float, CultureInfo.InvariantCulture, out px))
                    {
                        Rtn(s, req, true, "");
                        Fill(o, qty, px);
                    }
                    else if (Tag(req, "40012") == "M" || Tag(req, "40012") == "D") Rtn(s, req, true, "");
                    else Rtn(s, req, false, "fill not accepted");
                    break;
                case "U_UDealER":
                    Rtn(s, req, true, "");
                    break;
                default:
                    Rtn(s, req, false, "unknown request " + type);
                    break;
            }
        }

        /// <summary>Replays the reports after 50004 (at most 50005 of them) in U_ReSend blocks, then 50302=0.</summary>
        private void OnReSendReq(Session s, Dictionary<string, string> req)
        {
            long last;
            int count;
            long.TryParse(Tag(req, "50004"), out last);
            if (!int.TryParse(Tag(req, "50005"), out count)) count = int.MaxValue;
            Rtn(s, req, true, "");
            List<string> lines = new List<string>();
            for (long id = last + 1; id <= m_Reports.Count && lines.Count < count; id++)
                lines.Add(m_Reports[(int)id - 1] + F("50301", id.ToString(CultureInfo.InvariantCulture)));
            for (int i = 0; i < lines.Count; i += ReSendBlock)
            {
                List<string> block = lines.GetRange(i, Math.Min(ReSendBlock, lines.Count - i));
                Send(s, "Data", F("35", "U_ReSend") + F("50302", block.Count.ToString(CultureInfo.InvariantCulture)) + "\n" + string.Join("\n", block.ToArray()));
            }
            Send(s, "Data", F("35", "U_ReSend") + F("50302", "0"));
        }

        /// <summary>
        /// Console commands, also read from the orders file:
        ///   order SenderCompID ClOrdID StockID Side Qty Price [Account]  - a client order arrives (pending new, A)
        ///   cancel OrderID                                                - the client asks to cancel (pending cancel, 6)
        ///   fill OrderID Qty Price                                        - the market fills an accepted order
        ///   list                                                          - prints the orders
        /// Returns the answer to print (an OrderID for "order").
        /// </summary>
        public string Command(string line)
        {
            string[] a = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#")) return "";
            CultureInfo inv = CultureInfo.InvariantCulture;
            lock (m_Lock)
            {
                Order o;
                switch (a[0].ToLowerInvariant())
                {
                    case "order":
                        if (a.Length < 7) return "usage: order SenderCompID ClOrdID StockID Side Qty Price [Account]";
                        // 10 digits: the program sends a manual order's child orders with its OrderID as their ListID (10 characters)
                        o = new Order
                        {
                            OrderID = DateTime.Today.ToString("yyMMdd", inv) + (++m_OrderSeq).ToString("D4"),
                            SenderCompID = a[1], ClOrdID = a[2], AcceptDate = DateTime.Today.ToString("yyyyMMdd", inv),
                            StockID = a[3], Side = a[4][0], Qty = int.Parse(a[5], inv), Price = double.Parse(a[6], inv),
                            Account = a.Length > 7 ? a[7] : "", OrdStatus = 'A'
                        };
                        m_Orders[o.OrderID] = o;
                        Report(o, 'A', 0, 0, "");
                        return o.OrderID;
                    case "cancel":
                        if (a.Length < 2 || !m_Orders.TryGetValue(a[1], out o) || !IsOpen(o)) return "no open order " + (a.Length > 1 ? a[1] : "");
                        o.OrdStatus = '6';
                        Report(o, '6', 0, 0, "");
                        return o.OrderID;
                    case "fill":
                        if (a.Length < 4 || !m_Orders.TryGetValue(a[1], out o) || !IsOpen(o)) return "no open order " + (a.Length > 1 ? a[1] : "");
                        Fill(o, int.Parse(a[2], inv), double.Parse(a[3], inv));
                        return o.OrderID;
                    case "list":
                        StringBuilder sb = new StringBuilder();
                        foreach (Order x in m_Orders.Values)
                            sb.AppendLine(string.Format(inv, "{0} {1} {2} {3} {4}@{5} status={6} cum={7} trader={8}", x.OrderID, x.SenderCompID, x.ClOrdID, x.StockID, x.Qty, x.Price, x.OrdStatus, x.CumQty, x.Trader));
                        return sb.ToString().TrimEnd();
                    default:
                        return "unknown command " + a[0];
                }
            }
        }
    }
}
