// Stand-in for JAS1.Net.Jas1Client (closed library): the FIXOMS side of the JAS1 gateway link.
// jasCliConn reads [Order] Host and Port from <jas1BasePath>/ini/<svrID>.ini, connects, and logs
// on with the client ID; the server's logon answer raises OnJas1LogonStatusChangeEv(true), a lost
// link raises it with false. Bodies go out on a named channel ("Order", "ReSend") and come back on
// "Data"; jasCliRecv hands them over one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using NuDotNet;
using NuDotNet.Net;

namespace JAS1.Net
{
    public class Jas1Client : NuSocketClient
    {
        public delegate void dlgJas1<T1, T2>(T1 sender, T2 val);

        public event dlgJas1<Jas1Client, bool> OnJas1LogonStatusChangeEv;

        private readonly int m_BufferSize;
        private readonly Queue<string> m_Recv = new Queue<string>();
        private bool m_Logon;
        private bool m_Disconnected = true;

        public Jas1Client(int bufferSize)
        {
            m_BufferSize = bufferSize;
        }

        public bool IsJas1Logon
        {
            get { return m_Logon; }
        }

        /// <summary>0 once the logon is sent; below 0 when the ini or the server can't be reached.</summary>
        public int jasCliConn(string cliID, string svrID, string jas1BasePath, int timeOutSec)
        {
            try
            {
                NuIniFile ini = new NuIniFile();
                ini.Open(Path.Combine(jas1BasePath, "ini", svrID + ".ini"));
                ini.Load();
                string host = ini.GetValue("Order", "Host");
                int port = int.Parse(ini.GetValue("Order", "Port"));
                ini.Close();

                CloseSocket();
                lock (m_Recv) m_Recv.Clear();
                Connect(host, port, timeOutSec * 1000);
                m_Disconnected = false;
                byte[] logon = Encoding.Default.GetBytes(cliID + "\u0001" + svrID);
                return SendFrame("Logon", logon, logon.Length) ? 0 : -3;
            }
            catch (Exception)
            {
                return -4;
            }
        }

        public int jasCliDisc()
        {
            if (m_Disconnected) return -2;
            m_Disconnected = true;
            CloseSocket();
            SetLogon(false);
            return 0;
        }

        public int jasCliSend(string channel, byte[] data, int len)
        {
            if (data == null) return -1;
            if (!m_Logon) return -2;
            // len is the caller's byte count of data; the whole encoded buffer is the body.
            return SendFrame(channel, data, data.Length) ? len : -3;
        }

        /// <summary>Length of the body received, 0 when none came within timeOutMs, -2 when not logged on.</summary>
        public int jasCliRecv(ref string data, int timeOutMs)
        {
            lock (m_Recv)
            {
                DateTime end = DateTime.Now.AddMilliseconds(timeOutMs);
                while (m_Recv.Count == 0)
                {
                    if (!m_Logon) return -2;
                    int wait = (int)(end - DateTime.Now).TotalMilliseconds;
                    if (wait <= 0) return 0;
                    Monitor.Wait(m_Recv, wait);
                }
                data = m_Recv.Dequeue();
                return data.Length > 0 ? data.Length : 1;
            }
        }

        protected override void OnFrame(string channel, byte[] body)
        {
            string text = Encoding.Default.GetString(body);
            switch (channel)
            {
                case "Logon":
                    SetLogon(text == "0");
                    break;
                default:
                    lock (m_Recv)
                    {
                        m_Recv.Enqueue(text);
                        Monitor.PulseAll(m_Recv);
                    }
                    break;
            }
        }

        protected override void OnClosed()
        {
            SetLogon(false);
        }

        private void SetLogon(bool val)
        {
            lock (m_Recv)
            {
                if (m_Logon == val) return;
                m_Logon = val;
                Monitor.PulseAll(m_Recv);
            }
            dlgJas1<Jas1Client, bool> ev = OnJas1LogonStatusChangeEv;
            if (ev != null) ev(this, val);
        }
    }
}
