// Stand-in for NuDotNet.Net.NuSocketClient (closed library): a TCP client that sends and receives
// length-prefixed frames. A frame is a 4-byte big-endian length, then the channel name (ASCII), a
// NUL byte and the body bytes. JAS1Frame holds the framing, shared with the JAS1 server stand-in.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NuDotNet.Net
{
    public static class JAS1Frame
    {
        public static void Write(Stream s, string channel, byte[] body, int len)
        {
            byte[] ch = Encoding.ASCII.GetBytes(channel);
            int n = ch.Length + 1 + len;
            byte[] buf = new byte[4 + n];
            buf[0] = (byte)(n >> 24); buf[1] = (byte)(n >> 16); buf[2] = (byte)(n >> 8); buf[3] = (byte)n;
            Buffer.BlockCopy(ch, 0, buf, 4, ch.Length);
            Buffer.BlockCopy(body, 0, buf, 4 + ch.Length + 1, len);
            s.Write(buf, 0, buf.Length);
            s.Flush();
        }

        /// <summary>Reads one frame; returns false at the end of the stream.</summary>
        public static bool Read(Stream s, out string channel, out byte[] body)
        {
            channel = null; body = null;
            byte[] head = new byte[4];
            if (!ReadFull(s, head, 4)) return false;
            int n = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
            if (n < 1) return false;
            byte[] buf = new byte[n];
            if (!ReadFull(s, buf, n)) return false;
            int z = Array.IndexOf(buf, (byte)0);
            if (z < 0) return false;
            channel = Encoding.ASCII.GetString(buf, 0, z);
            body = new byte[n - z - 1];
            Buffer.BlockCopy(buf, z + 1, body, 0, body.Length);
            return true;
        }

        private static bool ReadFull(Stream s, byte[] buf, int n)
        {
            int got = 0;
            while (got < n)
            {
                int r = s.Read(buf, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }
    }

    public class NuSocketClient
    {
        private TcpClient m_Tcp;
        private NetworkStream m_Stream;
        private Thread m_Reader;
        private readonly object m_SendLock = new object();

        public bool IsConnected
        {
            get { TcpClient t = m_Tcp; return t != null && t.Connected && m_Reader != null && m_Reader.IsAlive; }
        }

        protected void Connect(string host, int port, int timeoutMs)
        {
            TcpClient tcp = new TcpClient();
            IAsyncResult ar = tcp.BeginConnect(host, port, null, null);
            if (!ar.AsyncWaitHandle.WaitOne(timeoutMs))
            {
                tcp.Close();
                throw new SocketException((int)SocketError.TimedOut);
            }
            tcp.EndConnect(ar);
            tcp.NoDelay = true;
            m_Tcp = tcp;
            m_Stream = tcp.GetStream();
            NetworkStream stream = m_Stream;
            m_Reader = new Thread(() => ReadLoop(stream));
            m_Reader.IsBackground = true;
            m_Reader.Name = "NuSocketClient.Read";
            m_Reader.Start();
        }

        protected bool SendFrame(string channel, byte[] body, int len)
        {
            NetworkStream s = m_Stream;
            if (s == null) return false;
            try
            {
                lock (m_SendLock) JAS1Frame.Write(s, channel, body, len);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected void CloseSocket()
        {
            TcpClient t = m_Tcp;
            m_Tcp = null;
            m_Stream = null;
            if (t != null) t.Close();
        }

        private void ReadLoop(NetworkStream s)
        {
            try
            {
                string channel;
                byte[] body;
                while (JAS1Frame.Read(s, out channel, out body))
                {
                    OnFrame(channel, body);
                }
            }
            catch (Exception)
            {
            }
            // A stream replaced by a newer connection reports nothing.
            NetworkStream current = m_Stream;
            if (current == null || current == s) OnClosed();
        }

        protected virtual void OnFrame(string channel, byte[] body) { }

        protected virtual void OnClosed() { }
    }
}
