/*
 * Sends trade requests to a remote server over plain TCP, one connection per call: each method
 * opens a TcpClient to the stored ip and port, writes one comma-joined text line that starts with
 * a verb (QUERY, ADD or DELETE), flushes it, and then reads until the server closes the
 * connection, handing that text back through responseJson. No connection or other state is kept
 * between calls, so the methods can be called in any order after construction. Exceptions are
 * caught, passed to Logger.TraceLog and turned into a false result or error text rather than
 * rethrown.
 */
using System;
using DallaTor;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using Newtonsoft.Json;

namespace BRIVATIX
{
    /// <summary>
    /// Holds only the server endpoint, and every request method builds a new connection from these
    /// two fields, so changing ip or port affects later calls only.
    /// </summary>
    public class CloudQuery自營
    {
        public string ip;
        public int port;
        public CloudQuery自營(string ip, int port)
        {
            this.ip = ip;
            this.port = port;
        }
        /// <summary>
        /// Sends QUERY,account,ae,sym and returns the raw reply. There is no return flag: on any
        /// exception, including a receive timeout, responseJson holds the exception message
        /// instead, so callers get error text in the same out value as a reply.
        /// </summary>
        public void CLQuery自營(string acnt, string ae, string sym, out string responseJson)
        {
            responseJson = string.Empty;

            try
            {
                DateTime start = DateTime.Now;
                QueryOrders qu = new QueryOrders();
                qu.account = acnt;
                qu.ae_no = ae;
                DateTime endme = DateTime.Now;

                using (TcpClient client = new TcpClient())
                {
                    client.Connect(ip, port);
                    // The timeout is set only on this connection. If the server sends nothing for
                    // 3000 ms, the read throws and the catch below reports the message.
                    client.ReceiveTimeout = 3000;
                    using (NetworkStream stream = client.GetStream())
                    using (StreamReader reader = new StreamReader(stream))
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        string msg = "";
                        msg = "QUERY" + "," + qu.account + "," + qu.ae_no +  "," + sym;
                        writer.WriteLine(msg);
                        writer.Flush();

                        // 讀取 Server 回傳的 JSON
                        responseJson = reader.ReadToEnd(); // Server 最後會主動斷線，所以這裡會拿到完整回應
                    }
                }


            }
            catch (Exception ex)
            {
                responseJson = ex.Message;
                Logger.TraceLog("[CloudQuery][CLQuery][" + ex.Message + "]" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Places an order with an ADD line. The side values "buy" and "sell" become B and S, and
        /// any other value passes through unchanged, so "B" stays "B". Returns true whenever the
        /// exchange completes, whatever the reply says, and returns false with the exception
        /// message in responseJson on failure.
        /// </summary>
        public bool CLOrder自營(string acnt, string ae, string side, string sym, int lot, double condition_value, double 當時成交價, double strike_price, Order.YOrder.LimitEnum CloudKind, string tick, DateTime? x最後交易日, string openclose, out string responseJson)
        {
            responseJson = string.Empty;

            try
            {
                DateTime start = DateTime.Now;
                Orders ord = new Orders();
                ord.trade_symbol = sym;
                ord.side = side;
                if (side == "buy")
                    ord.side = "B";
                if (side == "sell")
                    ord.side = "S";
                ord.condition_vlaue = condition_value;
                ord.account = acnt;
                ord.ae_no = ae;
                ord.order_qty = lot;
                ord.client_ip = Global.InternetIp;
                ord.ca_plain_text = "";
                ord.ca_signature = "";
                // The order is serialized while the CA fields are still empty, and that JSON is
                // what gets logged. ca_plain_text is filled afterwards, so the logged JSON does
                // not contain it.
                string orderJson = JsonConvert.SerializeObject(ord);
                ord.ca_plain_text = orderJson;
                Logger.TraceLog($"[CloudQuery][CLOrder][OrderJson]" + orderJson + " ");

                DateTime end1 = DateTime.Now;
                Console.WriteLine($"塞資料 ={(end1 - start).TotalSeconds}");

                using (TcpClient client = new TcpClient())
                {
                    // No ReceiveTimeout is set here, so the read below waits until the server
                    // closes the connection.
                    client.Connect(ip, port);

                    using (NetworkStream stream = client.GetStream())
                    using (StreamReader reader = new StreamReader(stream))
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        string msg = "";
                        // Comma-joined fields with no escaping, so a comma in any value shifts
                        // every later field on the server side. condition_value is written with
                        // the invariant culture's decimal format, so 12.5 goes out as "12.5".
                        // Only the raw sym argument is sent here, not
                        // ord.trade_symbol.
                        msg = "ADD" + "," + ord.account + "," + ord.ae_no + "," + sym + "," + ord.side + "," + condition_value.ToString(CultureInfo.InvariantCulture) + "," + ord.order_qty + "," + tick;
                        writer.WriteLine(msg);
                        writer.Flush();

                        // 讀取 Server 回傳的 JSON
                        responseJson = reader.ReadToEnd(); // Server 最後會主動斷線，所以這裡會拿到完整回應
                    }
                }
                // Runs only after the using blocks finish without throwing, so a reply is logged
                // only when the whole exchange succeeded.
                Logger.TraceLog("[CloudQuery][CLOrder][下單結果]" + responseJson);

                return true;
            }
            catch (Exception ex)
            {
                responseJson = ex.Message;
                Logger.TraceLog($"[CloudQuery][CLOrder][Exception][" + ex.Message + "]" + ex.StackTrace);
                return false;
            }
        }

        public bool CLDelete自營(string order_no)
        {
            try
            {
                return false;
            }
            catch (Exception ex)
            {
                Logger.TraceLog($"[CloudQuery][CLDelete][Exception][" + ex.Message + "]" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Sends DELETE,account,ae,sym,side,value, with condition_value in invariant format, so
        /// 100.25 goes out as "100.25" under any machine culture. Unlike CLOrder自營, side is sent
        /// exactly as given. On exception it returns false and responseJson stays empty, and the
        /// message goes only to the log.
        /// </summary>
        public bool CLDeleteAll自營2(string acnt, string ae, string side, string sym, double condition_value, out string responseJson)
        {
            responseJson = string.Empty;

            try
            {
                DateTime start = DateTime.Now;

                DateTime end1 = DateTime.Now;
                Console.WriteLine($"準備資料 =" + (end1 - start).TotalSeconds);

                using (TcpClient client = new TcpClient())
                {
                    client.Connect(ip, port);

                    using (NetworkStream stream = client.GetStream())
                    using (StreamReader reader = new StreamReader(stream))
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        string msg = "";
                        msg = "DELETE" + "," + acnt + "," + ae + "," + sym + "," + side + "," + condition_value.ToString(CultureInfo.InvariantCulture);
                        writer.WriteLine(msg);
                        writer.Flush();

                        // 讀取 Server 回傳的 JSON
                        responseJson = reader.ReadToEnd(); // Server 最後會主動斷線，所以這裡會拿到完整回應
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.TraceLog($"[CloudQuery][CLDeleteAll2][Exception][" + ex.Message + "]" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Sends the same DELETE line as CLDeleteAll自營2 but stops after side, so the server
        /// receives five fields and no condition value. Return values and failure handling match
        /// that method.
        /// </summary>
        public bool CLDeleteAll自營3(string acnt, string ae, string side, string sym, out string responseJson)
        {
            responseJson = string.Empty;

            try
            {
                DateTime start = DateTime.Now;
                DateTime end1 = DateTime.Now;
                Console.WriteLine($"準備資料 =" + (end1 - start).TotalSeconds);

                using (TcpClient client = new TcpClient())
                {
                    client.Connect(ip, port);

                    using (NetworkStream stream = client.GetStream())
                    using (StreamReader reader = new StreamReader(stream))
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        string msg = "";
                        msg = "DELETE" + "," + acnt + "," + ae + "," + sym + "," + side;
                        writer.WriteLine(msg);
                        writer.Flush();

                        // 讀取 Server 回傳的 JSON
                        responseJson = reader.ReadToEnd(); // Server 最後會主動斷線，所以這裡會拿到完整回應
                    }
                }


                return true;
            }
            catch (Exception ex)
            {
                Logger.TraceLog($"[CloudQuery][CLDeleteAll3][Exception][" + ex.Message + "]" + ex.StackTrace);
                return false;
            }
        }
    }
}
