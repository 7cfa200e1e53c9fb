// Stand-in for the LINE Notify service (https://notify-api.line.me/api/notify) that LineNotifyLib.SendLineNotify (008,
// LineNotify.cs) posts the trader's notices to, reached through the config setting LineNotifyUrl: an HttpListener on
// 127.0.0.1 takes POST /api/notify (form field message) with "Authorization: Bearer <token>"; a token of tokens.txt
// (read at each request) gets {"status":200,"message":"ok"} and the rate-limit headers (1000 a token an hour), and the
// message is kept and printed to the log; any other token gets 401 {"status":401,"message":"Invalid access token"}.
// Start: mono LineNotify.exe [port] [tokens-file]   (defaults 8791, tokens.txt beside the exe)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace LineNotify
{
    public class Server : IDisposable
    {
        readonly HttpListener http = new HttpListener();
        readonly string tokensFile;
        readonly Dictionary<string, int> sent = new Dictionary<string, int>();
        DateTime hour = DateTime.UtcNow.Date.AddHours(DateTime.UtcNow.Hour + 1);
        /// <summary>The messages received, in order.</summary>
        public readonly List<string> Messages = new List<string>();
        public TextWriter Log = TextWriter.Null;
        public int Port { get; private set; }
        public string Url { get { return "http://127.0.0.1:" + Port + "/api/notify"; } }

        public Server(int port, string tokensFile)
        {
            this.tokensFile = tokensFile;
            Port = port;
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            new Thread(() =>
            {
                try { while (true) { var c = http.GetContext(); ThreadPool.QueueUserWorkItem(_ => Answer(c)); } }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { http.Close(); }

        public static int Main(string[] args)
        {
            var s = new Server(args.Length > 0 ? int.Parse(args[0]) : 8791,
                args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tokens.txt")) { Log = Console.Out };
            Console.WriteLine("LINE Notify stand-in on " + s.Url);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        void Answer(HttpListenerContext c)
        {
            string auth = c.Request.Headers["Authorization"] ?? "", token = auth.StartsWith("Bearer ") ? auth.Substring(7).Trim() : "";
            string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string reply;
            bool known = token != "" && File.ReadAllLines(tokensFile).Any(l => !l.StartsWith("#") && l.Trim() == token);
            if (c.Request.HttpMethod != "POST" || !c.Request.Url.AbsolutePath.TrimEnd('/').EndsWith("/api/notify"))
            {
                c.Response.StatusCode = 404;
                reply = "{\"status\":404,\"message\":\"Not found\"}";
            }
            else if (!known)
            {
                c.Response.StatusCode = 401;
                reply = "{\"status\":401,\"message\":\"Invalid access token\"}";
                lock (Messages) { Log.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " refused (token " + token + ")"); Log.Flush(); }
            }
            else
            {
                // A missing or empty message field still gets 200 here, and an empty message is
                // kept and logged, whereas the LINE Notify service answers 400 when the message is
                // empty.
                string message = HttpUtility.ParseQueryString(body, Encoding.UTF8)["message"] ?? "";
                int count;
                lock (Messages)
                {
                    if (DateTime.UtcNow >= hour) { sent.Clear(); hour = DateTime.UtcNow.Date.AddHours(DateTime.UtcNow.Hour + 1); }
                    sent.TryGetValue(token, out count);
                    sent[token] = ++count;
                    Messages.Add(message);
                    Log.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " message " + Messages.Count + ":\n" + message);
                    Log.Flush();
                }
                c.Response.Headers["X-RateLimit-Limit"] = "1000";
                // The count only lowers X-RateLimit-Remaining, which stops at 0, and this stub
                // never refuses a token past 1000 in the hour, unlike the LINE Notify service,
                // which answers 429 once the limit is used up.
                c.Response.Headers["X-RateLimit-Remaining"] = Math.Max(0, 1000 - count).ToString();
                c.Response.Headers["X-RateLimit-Reset"] = ((long)(hour - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
                reply = "{\"status\":200,\"message\":\"ok\"}";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            c.Response.ContentType = "application/json;charset=UTF-8";
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }
    }
}
