// Stand-in for the transport inside the broker's order API (the COM server DallaTor.dll and
// the native AlroLio library): a TCP connection to the stand-in order server (Program.cs).
// Every line the server sends is passed to Received on a reader thread; Request sends one
// message and waits for the first reply that carries the same "ref".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace OrderServer
{
    public class OrderServerClient
    {
        TcpClient tcp;
        StreamWriter writer;
        readonly Dictionary<string, OrderMessage> replies = new Dictionary<string, OrderMessage>();
        readonly HashSet<string> waiting = new HashSet<string>();
        long lastRef;

        /// <summary>Every message from the server, on the reader thread.</summary>
        public event Action<OrderMessage> Received;
        /// <summary>Raised once when the server closes the connection or it breaks.</summary>
        public event Action Disconnected;

        public bool IsConnected { get { return tcp != null && tcp.Connected; } }

        public void Connect(string host, int port, int timeoutMs)
        {
            TcpClient c = new TcpClient();
            IAsyncResult ar = c.BeginConnect(host, port, null, null);
            if (!ar.AsyncWaitHandle.WaitOne(timeoutMs))
            {
                c.Close();
                throw new TimeoutException("no answer from " + host + ":" + port);
            }
            c.EndConnect(ar);
            tcp = c;
            writer = new StreamWriter(c.GetStream(), new UTF8Encoding(false));
            writer.NewLine = "\n";
            Thread t = new Thread(() => ReadLoop(c));
            t.IsBackground = true;
            t.Start();
        }

        public void Close()
        {
            TcpClient c = tcp;
            tcp = null;
            if (c != null) c.Close();
        }

        /// <summary>A reference unique within this connection, for matching replies.</summary>
        public string NextRef()
        {
            return Interlocked.Increment(ref lastRef).ToString();
        }

        public void Send(OrderMessage m)
        {
            if (writer == null || !IsConnected) throw new IOException("not connected");
            lock (writer)
            {
                writer.WriteLine(m.ToString());
                writer.Flush();
            }
        }

        /// <summary>Sends m (its "ref" set if missing) and returns the first reply with that ref, or null on timeout.</summary>
        public OrderMessage Request(OrderMessage m, int timeoutMs)
        {
            if (m["ref"] == null) m["ref"] = NextRef();
            string key = m["ref"];
            lock (replies)
            {
                replies.Remove(key);
                waiting.Add(key);
                try { Send(m); } catch { waiting.Remove(key); throw; }
                DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
                while (!replies.ContainsKey(key))
                {
                    int left = (int)(end - DateTime.Now).TotalMilliseconds;
                    if (left <= 0 || !IsConnected) { waiting.Remove(key); return null; }
                    Monitor.Wait(replies, left);
                }
                OrderMessage r = replies[key];
                replies.Remove(key);
                waiting.Remove(key);
                return r;
            }
        }

        void ReadLoop(TcpClient c)
        {
            try
            {
                StreamReader reader = new StreamReader(c.GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    OrderMessage m = OrderMessage.Parse(line);
                    string key = m["ref"];
                    if (key != null)
                        lock (replies)
                        {
                            if (waiting.Contains(key) && !replies.ContainsKey(key)) replies[key] = m;
                            Monitor.PulseAll(replies);
                        }
                    Action<OrderMessage> h = Received;
                    if (h != null) h(m);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
            if (tcp == c) tcp = null;
            lock (replies) Monitor.PulseAll(replies);
            Action d = Disconnected;
            if (d != null) d();
        }
    }
}
