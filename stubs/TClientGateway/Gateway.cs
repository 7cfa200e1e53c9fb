// Stand-in for the order gateway that TClient.Connection (007_TClient) talks to: a TCP server on 127.0.0.1
// with TClient's framing (int32 command, int32 zip flag, text, "#3#3#3END"). It logs users on from users.txt,
// answers heartbeats, numbers each order, acknowledges it and, when the account asked for reports, sends one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using TClient;

namespace TClientGateway
{
    public class Gateway
    {
        readonly TcpListener listener;
        readonly Dictionary<string, string> users = new Dictionary<string, string>();
        int orderNo;

        public Gateway(int port, string usersFile)
        {
            foreach (var line in File.ReadAllLines(usersFile))
            {
                var f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 2 && !f[0].StartsWith("#")) users[f[0]] = f[1];
            }
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try { while (true) { var c = listener.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); } }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Stop();

        void Serve(TcpClient client)
        {
            using (client)
            {
                var s = client.GetStream();
                var pending = new StringBuilder();
                var buf = new byte[4096];
                bool logon = false;
                try
                {
                    int n;
                    while ((n = s.Read(buf, 0, buf.Length)) > 0)
                    {
                        pending.Append(Encoding.Default.GetString(buf, 0, n));
                        int end;
                        while ((end = pending.ToString().IndexOf(PublicVariable.EndMark)) > 0)
                        {
                            var d = new Data(pending.ToString(0, end + PublicVariable.EndMark.Length));
                            pending.Remove(0, end + PublicVariable.EndMark.Length);
                            if (d.cmdCommand == Command.Logout) return;
                            if (d.cmdCommand == Command.Login) logon = Login(s, d.strMessage);
                            else if (!logon) return;
                            else Answer(s, d);
                        }
                    }
                }
                catch (IOException) { }
            }
        }

        bool Login(NetworkStream s, string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            string id = doc.SelectSingleNode("Root/ID")?.InnerText ?? "", pass = doc.SelectSingleNode("Root/PASS")?.InnerText ?? "";
            string pw;
            bool ok = users.TryGetValue(id, out pw) && pw == pass;
            Send(s, Command.Login, PublicVariable.GetReturnMsg(ok ? "0004" : "0005", Command.Login, id));
            return ok;
        }

        void Answer(NetworkStream s, Data d)
        {
            switch (d.cmdCommand)
            {
                case Command.HeartBeat:
                    Send(s, Command.HeartBeat, d.strMessage);
                    break;
                case Command.Order:
                    // RptFlag|OrderKey|OrderXml: an order with a symbol and a positive quantity is numbered and accepted.
                    var f = d.strMessage.Split(new[] { '|' }, 3);
                    var doc = new XmlDocument();
                    string symbol = "", qty = "";
                    try { doc.LoadXml(f[2]); symbol = doc.SelectSingleNode("Root/SYMB")?.InnerText ?? ""; qty = doc.SelectSingleNode("Root/OQTY")?.InnerText ?? ""; }
                    catch (Exception) { }
                    int q;
                    if (symbol == "" || !int.TryParse(qty, out q) || q <= 0)
                    {
                        Send(s, Command.Order, f[0] + "|00000001|" + f[1]);
                        break;
                    }
                    string no = Interlocked.Increment(ref orderNo).ToString("D5");
                    Send(s, Command.Order, f[0] + "|00000000|" + f[1] + "|" + no);
                    if (f[0] == "1")
                        Send(s, Command.ORpt, "<Root><TASK>ORpt</TASK><KEY>" + f[1] + "</KEY><ODNO>" + no + "</ODNO><SYMB>" + symbol + "</SYMB><OQTY>" + q + "</OQTY></Root>");
                    break;
                default:
                    Send(s, d.cmdCommand, PublicVariable.GetReturnMsg("0000", d.cmdCommand, d.strMessage));
                    break;
            }
        }

        static void Send(NetworkStream s, Command cmd, string text)
        {
            var b = new Data { cmdCommand = cmd, strMessage = text }.ToByte();
            lock (s) s.Write(b, 0, b.Length);
        }

        static void Main(string[] args)
        {
            var g = new Gateway(args.Length > 0 ? int.Parse(args[0]) : 0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.txt"));
            g.Start();
            Console.WriteLine("TClient gateway stand-in on 127.0.0.1:" + g.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
