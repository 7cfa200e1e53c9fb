/*
 * Drives TClient's Connection against a one-connection gateway on loopback. LogOn accepts the
 * client's socket, checks its login frame and answers with a chosen return code; each test then
 * writes gateway frames with Write and reads the client's frames with ReadFrame. Client events go
 * into a BlockingCollection so the test thread can wait on them with a timeout. The StringBuilder
 * returned by LogOn holds bytes read past the last frame, so every read on that connection must go
 * through it.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using TClient;
using Xunit;

namespace BRIVATIX.Tests
{
    // TClient against a gateway played by a TcpListener on 127.0.0.1, framed with TClient's own Data class.
    public class TClientTests
    {
        /// <summary>
        /// Reads until the pending text holds an end mark, then cuts off the first frame with its
        /// mark; anything after it stays in pending for the next call, so two frames that arrive in
        /// one read are both seen.
        /// </summary>
        static Data ReadFrame(NetworkStream s, StringBuilder pending)
        {
            var buf = new byte[1024];
            int end;
            while ((end = pending.ToString().IndexOf(PublicVariable.EndMark)) < 0)
            {
                int n = s.Read(buf, 0, buf.Length);
                // A zero-byte read means the client closed the socket; throwing ends the test
                // instead of looping forever.
                if (n == 0) throw new Exception("closed");
                pending.Append(Encoding.Default.GetString(buf, 0, n));
            }
            var frame = new Data(pending.ToString(0, end + PublicVariable.EndMark.Length));
            pending.Remove(0, end + PublicVariable.EndMark.Length);
            return frame;
        }

        static void Write(NetworkStream s, Command cmd, string msg)
        {
            var d = new Data { cmdCommand = cmd, strMessage = msg };
            var b = d.ToByte();
            s.Write(b, 0, b.Length);
        }

        static (Connection, BlockingCollection<string>, TcpClient, NetworkStream, StringBuilder) LogOn(string retc)
        {
            // Port 0 lets the system pick a free port, and the listener is stopped once the one
            // expected client is accepted.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var events = new BlockingCollection<string>();
            var conn = new Connection("");
            conn.TClientEvent += x => events.Add(x);
            conn.SetTClientConnect(new Account("trader1", "pw&1", "1"), "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            var client = listener.AcceptTcpClient();
            listener.Stop();
            // A read that gets nothing fails after 5 s instead of hanging the test.
            client.ReceiveTimeout = 5000;
            var s = client.GetStream();
            var pending = new StringBuilder();
            var login = ReadFrame(s, pending);
            Assert.Equal(Command.Login, login.cmdCommand);
            // The password's ampersand must arrive XML-escaped inside the login message.
            Assert.Contains("<ID>trader1</ID><PASS>pw&amp;1</PASS>", login.strMessage);
            Write(s, Command.Login, "<Root><RETC>" + retc + "</RETC><DATA></DATA></Root>");
            string ev;
            // Earlier events are skipped until the one carrying the gateway's return code, so each
            // test starts with the login answer already consumed.
            do { Assert.True(events.TryTake(out ev, 5000)); } while (!ev.Contains("<RETC>" + retc));
            return (conn, events, client, s, pending);
        }

        [Fact]
        public void LoggedOnClientSendsOrderFramesAndReportsTheGatewayAnswer()
        {
            var (conn, events, client, s, pending) = LogOn("0004");
            using (client)
            {
                Assert.Contains("<RETC>0000</RETC>", conn.SendOrderF("K1", "<Order/>"));
                var order = ReadFrame(s, pending);
                Assert.Equal(Command.Order, order.cmdCommand);
                Assert.Equal("1|K1|<Order/>", order.strMessage);
                Assert.Contains("<RETC>0001</RETC>", conn.SendOrderF("K1", "<Order/>")); // a key is sent once

                // The gateway's answer names the same key K1, and the client reports it as a 0015
                // event.
                Write(s, Command.Order, "1|00000000|K1");
                string ev;
                Assert.True(events.TryTake(out ev, 5000));
                Assert.Contains("<RETC>0015</RETC>", ev);
                Assert.Contains("委託成功", ev);
            }
        }

        [Fact]
        public void LoggedOnClientSendsItsHeartBeat()
        {
            var (conn, events, client, s, pending) = LogOn("0004");
            using (client)
            {
                client.ReceiveTimeout = 40000; // the client's heartbeat timer runs every 30 s
                Assert.Equal(Command.HeartBeat, ReadFrame(s, pending).cmdCommand);
            }
        }

        [Fact]
        public void RefusedLogonLeavesTheClientDisconnected()
        {
            // With 0005 as the login answer the connection is left unusable, so a later send
            // returns 0008.
            var (conn, events, client, s, pending) = LogOn("0005");
            using (client)
            {
                Assert.Contains("<RETC>0008</RETC>", conn.SendOrderF("K2", "<Order/>"));
            }
        }

        [Fact]
        public void GatewayClosingTheLinkLeavesTheClientDisconnected()
        {
            var (conn, events, client, s, pending) = LogOn("0004");
            // Closing the gateway's end must raise a 0008 event on its own and make later sends
            // return the same code.
            client.Close();
            string ev;
            Assert.True(events.TryTake(out ev, 5000));
            Assert.Contains("<RETC>0008</RETC>", ev);
            Assert.Contains("<RETC>0008</RETC>", conn.SendOrderF("K3", "<Order/>"));
        }

        [Fact]
        public void AReportLongerThanOneReadArrivesWhole()
        {
            var (conn, events, client, s, pending) = LogOn("0004");
            using (client)
            {
                conn.SendOrderF("K4", "<Order/>");
                ReadFrame(s, pending);
                // A thousand characters of data make a frame that must be put together from
                // several socket reads and still equal the text written.
                string report = "<Root><TASK>ORpt</TASK><DATA>" + new string('委', 1000) + "</DATA></Root>";
                Write(s, Command.ORpt, report);
                string ev;
                Assert.True(events.TryTake(out ev, 5000));
                Assert.Equal(report, ev);
            }
        }
    }
}
