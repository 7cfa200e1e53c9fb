/*
 * Fetches, clears and uses a per-trader LINE Notify token cached in Global.Trader.LineToken.
 * GetLineToken and DeleteLineToken call the routing web service with the trader key and update
 * that cached token. SendLineNotify fetches the token first when the cache is empty. It then POSTs
 * a form-encoded message with a bearer header and reads the JSON reply into SendNotifyResult. Each
 * method reports failure by returning false instead of letting an exception escape.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using System.Net;
using System.Text;

namespace BRIVATIX
{
    /// <summary>
    /// Holds the status and message fields of the JSON reply, where a status of 200 means the
    /// message was accepted.
    /// </summary>
    public class SendNotifyResult {
        public int status { get; set; }
        public string message { get; set; }
    }

    public class LineNotifyLib
    {
        /// <summary>
        /// Takes the "token" column of the first row of the first table. An empty table clears the
        /// cached token and returns false. An exception, such as a reply with no tables, also
        /// returns false but leaves the cached token as it was.
        /// </summary>
        public static bool GetLineToken()
        {
            try
            {
                System.Data.DataSet ds;
                ds = Global.wsRouting.InvokeServiceReturnDataSet(
                    new string[5] { "ServiceName", "ActionCode",
                                "TraderKey", "Branch", "Account" },
                    new string[5] { "Initial", "LineToken",
                                Global.Trader.Key,
                                "", "" });
                if ( ds.Tables[0].Rows.Count > 0 )
                {
                    Global.Trader.LineToken = ds.Tables[0].Rows[0]["token"].ToString();
                    return true;
                }
                else
                {
                    Global.Trader.LineToken = "";
                    return false;
                }
            } catch (Exception)
            {
                return false;
            }
        }

        public static bool DeleteLineToken()
        {
            try
            {
                System.Data.DataSet ds;
                ds = Global.wsRouting.InvokeServiceReturnDataSet(
                    new string[5] { "ServiceName", "ActionCode",
                                "TraderKey", "Branch", "Account" },
                    new string[5] { "Initial", "DeleteLineToken",
                                Global.Trader.Key,
                                "", "" });
                // The cache is cleared before the reply is checked, so even a reported failure
                // makes the next send fetch a token again.
                Global.Trader.LineToken = "";
                // Any returned row counts as failure, and only an empty first table counts as a
                // successful delete.
                if ( ds.Tables[0].Rows.Count > 0 )
                {
                    return false;
                } else
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// remain starts as "0" and errStr as empty. remain changes only on a status 200 reply, and
        /// errStr gets the service message or the exception text on failure. A failed token lookup
        /// returns false with both still at those starting values.
        /// </summary>
        public static bool SendLineNotify(string message, out string remain, out string errStr)
        {
            errStr = string.Empty;
            remain = "0";
            try
            {
                try
                {
                    if ( string.IsNullOrEmpty(Global.Trader.LineToken) )
                    {
                        if (!GetLineToken())
                        {
                            return false;
                        }
                    }
                    // A notify address named in BRIVATIX.exe.config comes before the fixed one
                    string configUrl = System.Configuration.ConfigurationManager.AppSettings["LineNotifyUrl"];
                    WebRequest request = WebRequest.Create(new Uri(!String.IsNullOrEmpty(configUrl) ? configUrl : "https://notify-api.line.me/api/notify"));
                    request.Method = "POST";
                    // 本文參數部分
                    string postData = string.Format("message={0}", Uri.EscapeDataString(message ?? string.Empty));

                    // set body
                    byte[] byteArray = Encoding.UTF8.GetBytes(postData);

                    request.Timeout = 30000;
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.Headers.Add("Authorization", "Bearer " + Global.Trader.LineToken);
                    // The length comes from the encoded byte array and must be set before
                    // GetRequestStream opens the body.
                    request.ContentLength = byteArray.Length;

                    using (Stream dataStream = request.GetRequestStream())
                    {
                        dataStream.Write(byteArray, 0, byteArray.Length);
                    }

                    using (var response = request.GetResponse())
                    using (Stream stream = response.GetResponseStream())
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        // The whole body is read and deserialized, and success is judged by the
                        // status field in the JSON rather than by the HTTP status line.
                        var result = JsonConvert.DeserializeObject<SendNotifyResult>(reader.ReadToEnd());

                        if (result.status == (Int32)200)
                        {
                            // X-RateLimit-Limit 在 Token 1 小時內最多能發送訊息的數量
                            // X-RateLimit-Remaining 在此 Token 這 1 小時內還可以發送訊息的次數
                            // X-RateLimit-Reset UTC epoch 時間戳，紀錄再次可發送訊息的時間點
                            string[] v = response.Headers.GetValues("X-RateLimit-Remaining");
                            // Only the first Remaining header value is passed back as text, so a
                            // header of "998" gives remain "998".
                            remain = v[0];
                            long reset;
                            long.TryParse(response.Headers.GetValues("X-RateLimit-Reset")[0], out reset);

                            return true;
                        }
                        else
                        {
                            errStr = result.message;
                            return false;
                        }
                    }
                } catch ( Exception e)
                {
                    // Any failure ends here with its message in errStr, including a missing
                    // rate-limit header or the WebException that GetResponse raises for an error
                    // HTTP status.
                    errStr = e.Message;
                    return false;
                }
            }
            catch ( WebException )
            {
                return false;
            }
        }
    }
}
