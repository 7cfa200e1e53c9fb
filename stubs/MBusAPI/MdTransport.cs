// Stand-in for the class MdTransport of the COM server MBusAPI.dll (the MBus message bus client):
// the members that 008's BRIVATIX7227 calls, talking to the bus stand-in (stubs/MBus) over TCP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MBusAPI
{
	/// <summary>
	/// A session to the MBus message bus daemon (COM class MBusAPI.MdTransport of MBusAPI.dll),
	/// at the host and port given to Create. The daemon's own protocol is not in the source; this
	/// transport exchanges one message per line (UTF-8):
	///   subject|key|name=hex|name=hex...   (each field value as the hex of its UTF-8 bytes)
	/// both ways; received messages go to the listeners of their subject. A listener's subscription
	/// goes to the daemon as "+|subject|key" ("-|subject|key" when it ends), so that the daemon
	/// (stubs/MBus) sends each session only what its listeners take.
	/// </summary>
	public class MdTransport
	{
		private string host;
		private int port;
		private TcpClient client;
		private StreamWriter writer;
		private readonly List<MdListener> listeners = new List<MdListener>();

		public event IMdTransportEvents_OnConnectedEventHandler OnAppConnected;
		public event IMdTransportEvents_OnDisconnectedEventHandler OnAppDisconnected;
		public event IMdTransportEvents_OnErrorEventHandler OnAppError;

		public void Create(string Service, string ClientName, string Host, short Port, bool Reconnect)
		{
			host = Host;
			port = (ushort) Port;   // a port above 32767 comes as a negative short
		}

		public void Destroy()
		{
			Close(false);
		}

		public bool IsConnected()
		{
			TcpClient c = client;
			return c != null && c.Connected;
		}

		/// <summary>
		/// Connects within TimeoutSec; OnAppConnected, or OnAppError when the daemon cannot be
		/// reached.
		/// </summary>
		public void Connect(int TimeoutSec)
		{
			Close(false);
			TcpClient c = new TcpClient();
			try
			{
				IAsyncResult ar = c.BeginConnect(host, port, null, null);
				if (!ar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(Math.Max(1, TimeoutSec))))
					throw new TimeoutException("MBus " + host + ":" + port + " timeout");
				c.EndConnect(ar);
			}
			catch (Exception ex)
			{
				c.Close();
				IMdTransportEvents_OnErrorEventHandler e = OnAppError;
				if (e != null) e(this, ex.Message);
				return;
			}
			client = c;
			writer = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
			Thread t = new Thread(() => Read(c));
			t.IsBackground = true;
			t.Start();
			MdListener[] all;
			lock (listeners) all = listeners.ToArray();
			foreach (MdListener l in all)
				Subscribe("+", l);
			IMdTransportEvents_OnConnectedEventHandler h = OnAppConnected;
			if (h != null) h(this);
		}

		public void Disconnect()
		{
			Close(true);
		}

		public void Send(string Subject, string Key, MdMessage Msg)
		{
			StringBuilder line = new StringBuilder();
			line.Append(Subject).Append('|').Append(Key);
			foreach (KeyValuePair<string, object> f in Msg.Fields)
			{
				object bytes;
				Msg.GetBytesValue(f.Key, out bytes);
				line.Append('|').Append(f.Key).Append('=').Append(BitConverter.ToString((byte[])bytes).Replace("-", ""));
			}
			StreamWriter w = writer;
			if (w == null)
				throw new InvalidOperationException("MBus not connected");
			lock (w) w.WriteLine(line.ToString());
		}

		internal void AddListener(MdListener l)
		{
			lock (listeners) listeners.Add(l);
			Subscribe("+", l);
		}

		internal void RemoveListener(MdListener l)
		{
			lock (listeners) listeners.Remove(l);
			Subscribe("-", l);
		}

		/// <summary>
		/// Tells the daemon of a subscription ("+") or its end ("-"); before Connect there is no
		/// session, and Connect sends the listeners' subscriptions.
		/// </summary>
		private void Subscribe(string op, MdListener l)
		{
			StreamWriter w = writer;
			if (w == null) return;
			try
			{
				lock (w) w.WriteLine(op + "|" + l.Subject + "|" + l.Key);
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
		}

		private void Read(TcpClient c)
		{
			try
			{
				StreamReader reader = new StreamReader(c.GetStream(), Encoding.UTF8);
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					string[] f = line.Split('|');
					if (f.Length < 2) continue;
					MdMessage msg = new MdMessage();
					for (int i = 2; i < f.Length; i++)
					{
						int eq = f[i].IndexOf('=');
						if (eq <= 0) continue;
						string hex = f[i].Substring(eq + 1);
						byte[] b = new byte[hex.Length / 2];
						for (int k = 0; k < b.Length; k++) b[k] = Convert.ToByte(hex.Substring(k * 2, 2), 16);
						msg.SetField(f[i].Substring(0, eq), b);
					}
					MdListener[] all;
					lock (listeners) all = listeners.ToArray();
					foreach (MdListener l in all)
						if (l.Subject == f[0] && (l.Key == "all" || l.Key == f[1]))
							l.Raise(f[0], f[1], msg);
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			if (client == c) Close(true);
		}

		private void Close(bool raise)
		{
			TcpClient c = client;
			client = null;
			writer = null;
			if (c == null) return;
			c.Close();
			IMdTransportEvents_OnDisconnectedEventHandler h = OnAppDisconnected;
			if (raise && h != null) h(this);
		}
	}
}
