using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using BRIVATIX.Initial;
using Xunit;

namespace BRIVATIX.Tests
{
    // 008's shell: the web service client (WSRouting over its SOAP proxy BRIVATIXWebService) against a
    // BRIVATIXService.asmx played by an HttpListener on 127.0.0.1, ByServer's look-ups on the served
    // ServerControl table, and clsInitial's contract months.
    // WSRouting reads no setting for its address: its constructor tries fixed URLs unless an earlier
    // WSRouting found one alive (the private static aliveUrl), which is the state set here.
    public class ShellTests : IDisposable
    {
        static readonly FieldInfo AliveUrl = typeof(WSRouting).GetField("aliveUrl", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// ByServer's static setting cache, cleared in Dispose so that a value cached by one test
        /// is not returned to the next without a request.
        /// </summary>
        static readonly FieldInfo ByServerCache = typeof(ByServer).GetField("Setting", BindingFlags.NonPublic | BindingFlags.Static);
        readonly HttpListener http = new HttpListener();
        /// <summary>
        /// Every decoded input is added here by the listener thread, under a lock on the list.
        /// </summary>
        readonly List<Dictionary<string, string>> requests = new List<Dictionary<string, string>>();
        /// <summary>
        /// Holds the SOAP method names in order of arrival, CheckLife included, so a test can
        /// compare the whole sequence.
        /// </summary>
        readonly List<string> calls = new List<string>();
        /// <summary>
        /// Works once: Answer clears it at the first call that is not CheckLife and answers that
        /// call with a bare 500.
        /// </summary>
        bool failNextCall;
        readonly WSRouting oldRouting = Global.wsRouting;
        readonly SecurityProtocolType oldProtocol = ServicePointManager.SecurityProtocol;
        /// <summary>
        /// Called on the listener thread. If it is unset or throws, the exception leaves Answer,
        /// the thread's catch ends the loop, and no later request gets an answer.
        /// </summary>
        Func<Dictionary<string, string>, DataTable> serve;

        public ShellTests()
        {
            // Port 0 lets the system choose a free port; the probe is stopped so that the
            // HttpListener can bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            http.Prefixes.Add(root);
            http.Start();
            new Thread(() =>
            {
                // GetContext throws once Dispose closes the listener, and the catch then ends the
                // thread quietly; being a background thread, it does not keep the test process
                // alive.
                try { while (true) Answer(http.GetContext()); }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            // Must be set before the WSRouting is built, since its constructor reads this field.
            AliveUrl.SetValue(null, root + "BRIVATIXWebService/BRIVATIXService.asmx");
            Global.wsRouting = new WSRouting();
        }

        public void Dispose()
        {
            // An empty address makes any later WSRouting look for a service again instead of
            // reusing this closed listener.
            AliveUrl.SetValue(null, "");
            ((IDictionary)ByServerCache.GetValue(null)).Clear();
            Global.wsRouting = oldRouting;
            ServicePointManager.SecurityProtocol = oldProtocol;
            http.Close();
        }

        static string Gz64(string text)
        {
            var ms = new MemoryStream();
            // The GZipStream has to be closed before ToArray so that the gzip trailer is in the
            // buffer; ToArray still works after the MemoryStream is closed.
            using (var z = new GZipStream(ms, CompressionMode.Compress)) { var b = Encoding.UTF8.GetBytes(text); z.Write(b, 0, b.Length); }
            return Convert.ToBase64String(ms.ToArray());
        }

        static string Gunzip64(string text)
        {
            var outp = new MemoryStream();
            using (var z = new GZipStream(new MemoryStream(Convert.FromBase64String(text)), CompressionMode.Decompress)) z.CopyTo(outp);
            return Encoding.UTF8.GetString(outp.ToArray());
        }

        // The service's InvokeServiceReturnDataSet: the input is a gzipped, base64 DataSet of Name/Value rows
        // (WSRouting sends the whole MemoryStream buffer, NUL padding included); the reply is the schema and the
        // data of the served table, each gzipped and base64, joined by '_'.
        void Answer(HttpListenerContext c)
        {
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", t = "http://tempuri.org/";
            // The operation element is the first child of the SOAP Body, and its local name is the
            // method being called.
            var call = XDocument.Load(c.Request.InputStream).Root.Element(soap + "Body").Elements().First();
            string method = call.Name.LocalName, result = null;
            lock (calls) calls.Add(method);
            // CheckLife is never failed, so the route check that follows a failed call succeeds.
            if (failNextCall && method != "CheckLife")
            {
                failNextCall = false;
                c.Response.StatusCode = 500;
                c.Response.Close();
                return;
            }
            if (method == "InvokeServiceReturnDataSet")
            {
                var input = new DataSet();
                input.ReadXml(new StringReader(Gunzip64(call.Element(t + "input").Value).TrimEnd('\0')));
                // Duplicate Name values in the input would make ToDictionary throw.
                var p = input.Tables[0].Rows.Cast<DataRow>().ToDictionary(r => r["Name"].ToString(), r => r["Value"].ToString());
                lock (requests) requests.Add(p);
                var ds = new DataSet("NewDataSet");
                ds.Tables.Add(serve(p));
                result = Gz64(ds.GetXmlSchema()) + "_" + Gz64(ds.GetXml());
            }
            var reply = new XElement(soap + "Envelope", new XElement(soap + "Body",
                new XElement(t + method + "Response", result == null ? null : new XElement(t + method + "Result", result))));
            byte[] body = Encoding.UTF8.GetBytes(reply.ToString());
            c.Response.ContentType = "text/xml; charset=utf-8";
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }

        // The ServerControl table as the service serves it for ActionCode L.
        static DataTable ServerControl(string content)
        {
            var dt = new DataTable("ServerControl");
            dt.Columns.Add("Kind");
            dt.Columns.Add("FuncationName");
            dt.Columns.Add("FuncationContent");
            // The FuncationName is always "x" whatever was asked, and the tests still expect the
            // content back.
            dt.Rows.Add("lib", "x", content);
            return dt;
        }

        [Fact]
        public void ByServerGetAsksTheServiceAndReadsTheServedSetting()
        {
            serve = p => ServerControl("14:50");

            Assert.Equal("14:50", ByServer.Get("lib", "轉檔結束時間"));

            var req = requests.Single();
            // A Get sends ActionCode L with the kind and name asked for and an empty content.
            Assert.Equal(new[] { "ServerControl", "L", "lib", "轉檔結束時間", "" },
                new[] { req["ServiceName"], req["ActionCode"], req["Kind"], req["FuncationName"], req["FuncationContent"] });
        }

        [Theory]
        [InlineData("AB", true)]
        [InlineData("C", true)]
        [InlineData("A", false)]
        [InlineData("B", false)]
        public void IsExistMatchesWholeItemsOfTheServedList(string value, bool expected)
        {
            // The list is wrapped in commas. Whole items "AB" and "C" match, while "A" and "B"
            // only occur inside "AB" and must not.
            serve = p => ServerControl(",AB,C,");

            Assert.Equal(expected, ByServer.IsExist("lib", "使用新WS", value));
        }

        [Fact]
        public void SettingsAreCachedButTheServerClockIsAskedEachTime()
        {
            int n = 0;
            // n rises on each clock request, so two clock replies differ: 08:45:01, then 08:45:02.
            serve = p => ServerControl(p["Kind"] == "日期時間" ? "2026/12/16 08:45:0" + (++n) : "Y");

            Assert.Equal("Y", ByServer.Get("lib", "切換凌群後台"));
            Assert.Equal("Y", ByServer.Get("lib", "切換凌群後台"));
            Assert.Equal("2026/12/16 08:45:01", ByServer.Get("日期時間", "台灣"));
            Assert.Equal("2026/12/16 08:45:02", ByServer.Get("日期時間", "台灣"));
            // One request for 切換凌群後台 (its second Get is served from the cache) plus two for the
            // clock.
            Assert.Equal(3, requests.Count);
        }

        // A call that fails is sent again once WSRouting has checked that its address still answers (CheckWS).
        [Fact]
        public void AFailedCallIsRetriedAfterTheRouteIsChecked()
        {
            failNextCall = true;
            serve = p =>
            {
                var dt = new DataTable("ForeignMonthDistinct");
                dt.Columns.Add("Com");
                dt.Columns.Add("month");
                dt.Rows.Add("CN", "202701");
                return dt;
            };

            DataTable months = new ForeignCommodity().GetMonth();

            Assert.Equal("202701", months.Rows.Find("CN")["month"]);
            // The first call gets a 500, CheckLife confirms the address, and the same call is then
            // sent again and succeeds.
            Assert.Equal(new[] { "InvokeServiceReturnDataSet", "CheckLife", "InvokeServiceReturnDataSet" }, calls);
        }

        // GetCommodity's call: the whole domestic contract list comes back in one reply.
        [Fact]
        public void ALargeServedTableComesBackWhole()
        {
            serve = p =>
            {
                var dt = new DataTable("Commodity");
                dt.Columns.Add("commodity");
                dt.Columns.Add("month");
                dt.Columns.Add("cp");
                dt.Columns.Add("display");
                // Months cycle through 202601 to 202612 by i % 12, and each display text carries
                // its row index.
                for (int i = 0; i < 4000; i++) dt.Rows.Add("TXO C", (202601 + i % 12).ToString(), "C", "臺指選擇權 " + i);
                return dt;
            };

            // Calls WSRouting directly, without ByServer, passing five parallel name and value
            // pairs.
            DataSet ds = Global.wsRouting.InvokeServiceReturnDataSet(
                new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" },
                new string[] { "Initial", "Commodity", "", "", "" });

            Assert.Equal(4000, ds.Tables[0].Rows.Count);
            Assert.Equal("臺指選擇權 3999", ds.Tables[0].Rows[3999]["display"]);
            Assert.Equal("Commodity", requests.Single()["ActionCode"]);
        }

        // The near month runs up to and including the settlement day, the third Wednesday.
        [Theory]
        [InlineData("2026-12-16 13:45", "202612", "202701")]
        [InlineData("2026-12-17 08:45", "202701", "202702")]
        [InlineData("2026-11-30 08:45", "202612", "202701")]
        [InlineData("2026-07-15 08:45", "202607", "202608")]
        [InlineData("2026-07-16 08:45", "202608", "202609")]
        public void ContractMonthsRollAfterTheThirdWednesday(string now, string first, string second)
        {
            var day = DateTime.ParseExact(now, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            var ini = new clsInitial();

            // In December 2026 the Wednesdays fall on the 2nd, 9th and 16th, so the 16th is still
            // 202612 and the 17th rolls to 202701; November's third Wednesday is the 18th, so the
            // 30th already gives 202612.
            Assert.Equal(first, ini.Get1stYearMonth(day));
            Assert.Equal(second, ini.Get2ndYearMonth(day));
        }
    }
}
