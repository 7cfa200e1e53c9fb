// Stand-in for the broker's web service BRIVATIXService.asmx (SOAP 1.1, document/literal, namespace
// http://tempuri.org/), which 008 reaches through WSRouting and its proxy
// BRIVATIX.BRIVATIXWebReference.BRIVATIXWebService. An HttpListener on 127.0.0.1 answers the calls
// that the program makes while it starts and signs in, from the data files in WebServiceData/:
//
//   <ServiceName>.<ActionCode>.tsv  the tables that InvokeServiceReturnDataSet serves (ServerControl.L
//                                   = the settings, ServerControl.SA = per-user server addresses,
//                                   Initial.Trader, Initial.Account, Initial.Commodity ...). First line:
//                                   column names; a column named @Name is no column of the reply but a
//                                   filter: a row is served when its cell is empty or equals the
//                                   request's parameter Name. The table is named after the ActionCode
//                                   (or after a "# table: Name" line). In cells, {now} is the present
//                                   time (yyyy/MM/dd HH:mm:ss), {today} today's date (yyyyMMdd) and {date} as yyyy/MM/dd,
//                                   {seq} the service's counter, one up at each use (3 digits at least); an
//                                   empty cell is no value (DBNull); a column "name:int" (double,
//                                   decimal, datetime) has that type.
//                                   A string call (InvokeServiceReturnString) reads the same files and
//                                   returns the first reply cell of the first matching row.
//   users.tsv                       U_Login: id, password, the account list it returns. A wrong
//                                   password or an unknown id gets code 00001 (the program accepts only
//                                   00000 and 99999).
//   GetOrderServer.tsv              GetOrderServer's table (filters @configMode, @tradeKey).
//   Initial.Group.tsv,              the trader's order groups and their accounts, which [7101]'s group calls
//   Initial.GroupAccount.tsv        (ServiceName BRIVATIX7101: IG, DG, DGA, IGA) change in the data folder; a fresh
//                                   build folder starts from the shipped files. So do the quote groups
//                                   (CombineCommoditySetting.Query.tsv: Add, DelCommodity, DelCombine) and the
//                                   settings that ServerControl/S saves (ServerControl.L.tsv).
//   Initial.LineToken.tsv           the traders' LINE Notify tokens (Initial/LineToken); Initial/DeleteLineToken removes
//                                   the trader's row in the data folder, as the group calls do.
//   certs.tsv                       the certificates: id, serial, signing key. SignatureVerify_Network (and an
//                                   order's SignatureVerify) accepts the signature that the signing stand-in
//                                   (stubs/YuantaCAPI) makes of Data:
//                                   hex(HMAC-SHA256(key, Data)), and answers a 23-character receipt.
//
//   SybaseQuery_Cps_cust(_sum,_detail).tsv  [7309]'s account queries: the rows whose rtn_branch|rtn_account|rtn_da_ae is
//                                   one of the request's parmValue (rtn_branch is no column of the reply).
//   <method>.tsv                    another table call (GetGroupList, GetCommodityList: [7207]'s groups of contracts):
//                                   its rows, the call's arguments as the @ filters.
//   sybaseQueryCusCash.tsv          the money flow of the accounts that the request's parmBranchAccount pairs name.
//   http.<path>.tsv                 the HTTP back office that lib UKIP / EDSQueryIP point at (see BackOffice); [7311]'s
//                                   offset applications change http.EDSQuery.xml_queryTXMTX*.tsv there (ApplyOffset).
//
// Other calls are answered empty (and logged), as a service with nothing to say would.
// Start: mono WebService.exe [port] [data-folder]   (defaults 8780, WebServiceData beside the exe)
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace WebService
{
    public class Service : IDisposable
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/", T = "http://tempuri.org/";
        readonly HttpListener http = new HttpListener();
        readonly string dataDir;
        public int Port { get; private set; }
        /// <summary>Each call: method, or method/ServiceName/ActionCode for the InvokeService* calls.</summary>
        public readonly List<string> Calls = new List<string>();
        public TextWriter Log = TextWriter.Null;

        public string Url { get { return "http://127.0.0.1:" + Port + "/BRIVATIXWebService/BRIVATIXService.asmx"; } }

        /// <summary>Listens on 127.0.0.1:port (0 = a free port).</summary>
        public Service(int port, string dataDir)
        {
            this.dataDir = dataDir;
            if (port == 0)
            {
                var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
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
            int port = args.Length > 0 ? int.Parse(args[0]) : 8780;
            string dir = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebServiceData");
            var s = new Service(port, dir) { Log = Console.Out };
            Console.WriteLine("web service stand-in on " + s.Url + ", data " + dir);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        void Answer(HttpListenerContext c)
        {
            try
            {
                if (c.Request.HttpMethod == "GET" || c.Request.Url.AbsolutePath.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase))
                {
                    BackOffice(c);
                    return;
                }
                XElement call = XDocument.Load(c.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                string method = call.Name.LocalName;
                Func<string, string> arg = n => { var e = call.Element(T + n); return e == null ? "" : e.Value; };
                object result = null;
                string note = method;
                switch (method)
                {
                    case "InvokeServiceReturnDataSet":
                    case "InvokeServiceReturnString":
                    case "InvokeServiceNonReturn":
                    case "InvokeServiceNonReturnOneWay":
                        {
                            var p = ReadInput(arg("input"));
                            // [7101]'s group changes name the service "Service", its queries "ServiceName".
                            string service = Get(p, "ServiceName") != "" ? Get(p, "ServiceName") : Get(p, "Service");
                            note += "/" + service + "/" + Get(p, "ActionCode");
                            DataTable table = service == "BRIVATIX7101" ? Groups(Get(p, "ActionCode"), p)
                                : service == "CombineCommoditySetting" && Get(p, "ActionCode") != "Query" ? Combine(Get(p, "ActionCode"), p)
                                : service == "ServerControl" && Get(p, "ActionCode") == "S" ? Keep(p)
                                : service == "Initial" && Get(p, "ActionCode") == "DeleteLineToken" ? DeleteLineToken(Get(p, "TraderKey"))
                                : Table(service + "." + Get(p, "ActionCode"), Get(p, "ActionCode"), p);
                            if (method == "InvokeServiceReturnDataSet")
                            {
                                var ds = new DataSet("NewDataSet");
                                ds.Tables.Add(table ?? new DataTable(Get(p, "ActionCode")));
                                result = Gz64(ds.GetXmlSchema()) + "_" + Gz64(ds.GetXml());
                            }
                            else if (method == "InvokeServiceReturnString")
                                result = table != null && table.Rows.Count > 0 && table.Columns.Count > 0 ? table.Rows[0][0].ToString() : "";
                            note += " " + string.Join(",", p.Where(kv => kv.Key != "ServiceName" && kv.Key != "Service" && kv.Key != "ActionCode").Select(kv => kv.Key + "=" + kv.Value))
                                + (table == null ? " (no data file)" : " -> " + table.Rows.Count + " row(s)");
                            break;
                        }
                    case "U_Login":
                        result = Login(arg("LoginID"), arg("Password"));
                        note += " " + arg("LoginID") + " -> " + ((string[])result)[0];
                        break;
                    case "GetOrderServer":
                        {
                            var p = new Dictionary<string, string> { { "configMode", arg("configMode") }, { "tradeKey", arg("tradeKey") } };
                            var ds = new DataSet("NewDataSet");
                            ds.Tables.Add(Table("GetOrderServer", "Table", p) ?? new DataTable("Table"));
                            result = ds;
                            break;
                        }
                    case "SignatureVerify_Network":
                    case "SignatureVerify":     // an order's signature (Order/SignVerify.cs), with its account and order number
                        result = Verify(arg("ID"), arg("Data"), arg("Signature"));
                        note += " " + arg("ID") + (method == "SignatureVerify" ? " " + arg("account") + " " + arg("order_no") : "") + " -> " + result;
                        break;
                    case "Update_BRIVATIX_Login_Log":
                        result = "127.0.0.1";
                        break;
                    case "GetLastMonthCommodityInfo":
                    case "GetLastMonthFuturesCommodity":
                    case "GetLastMonthOptionCommodity":
                        result = "";   // no contract expired lately
                        break;
                    case "CheckLife":
                        break;
                    case "sybaseQueryCusCash":
                        {
                            // parmBranchAccount: (branch, account) pairs; the money flow of those accounts
                            var wanted = call.Element(T + "parmBranchAccount").Elements().Select(e => e.Elements().Skip(1).Select(x => x.Value).FirstOrDefault()).ToList();
                            DataTable dt = Table(method, "Table", new Dictionary<string, string>()) ?? new DataTable("Table");
                            foreach (DataRow r in dt.Select())
                                if (!wanted.Contains(r["account"].ToString())) dt.Rows.Remove(r);
                            var ds = new DataSet("NewDataSet");
                            ds.Tables.Add(dt);
                            result = ds;
                            note += " " + string.Join(",", wanted) + " -> " + dt.Rows.Count + " row(s)";
                            break;
                        }
                    case "SybaseQuery_Cps_cust":
                    case "SybaseQuery_Cps_cust_sum":
                    case "SybaseQuery_Cps_cust_detail":
                        {
                            // parmValue: "branch|account|sub-account" per account; the rows of those accounts
                            var wanted = call.Element(T + "parmValue").Elements().Select(e => e.Value).ToList();
                            DataTable dt = Table(method, "Table", new Dictionary<string, string>()) ?? new DataTable("Table");
                            foreach (DataRow r in dt.Select())
                                if (!wanted.Contains(r["rtn_branch"] + "|" + r["rtn_account"] + "|" + r["rtn_da_ae"])) dt.Rows.Remove(r);
                            if (dt.Columns.Contains("rtn_branch")) dt.Columns.Remove("rtn_branch");
                            var ds = new DataSet("NewDataSet");
                            ds.Tables.Add(dt);
                            result = ds;
                            note += " " + string.Join(",", wanted) + " -> " + dt.Rows.Count + " row(s)";
                            break;
                        }
                    default:
                        {
                            // A table call with a data file <method>.tsv: its rows, the call's arguments as filters
                            var p = call.Elements().GroupBy(e => e.Name.LocalName).ToDictionary(g => g.Key, g => g.First().Value);
                            DataTable dt = Table(method, "Table", p);
                            if (dt == null) { note += " (answered empty)"; break; }
                            var ds = new DataSet("NewDataSet");
                            ds.Tables.Add(dt);
                            result = ds;
                            note += " " + string.Join(",", p.Select(kv => kv.Key + "=" + kv.Value)) + " -> " + dt.Rows.Count + " row(s)";
                            break;
                        }
                }
                lock (Calls) Calls.Add(note);
                lock (Log) { Log.WriteLine(note); Log.Flush(); }

                var body = new XElement(T + method + "Response");
                if (result is string) body.Add(new XElement(T + method + "Result", (string)result));
                else if (result is string[]) body.Add(new XElement(T + method + "Result", ((string[])result).Select(s => new XElement(T + "string", s))));
                else if (result is DataSet)
                {
                    var ds = (DataSet)result;
                    var sw = new StringWriter();
                    ds.WriteXmlSchema(sw);
                    var sw2 = new StringWriter();
                    ds.WriteXml(sw2, XmlWriteMode.DiffGram);
                    body.Add(new XElement(T + method + "Result", XElement.Parse(sw.ToString()), XElement.Parse(sw2.ToString())));
                }
                byte[] bytes = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XElement(Soap + "Body", body)).ToString(SaveOptions.DisableFormatting));
                c.Response.ContentType = "text/xml; charset=utf-8";
                c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                c.Response.Close();
            }
            catch (Exception ex)
            {
                lock (Log) { Log.WriteLine("error: " + ex.Message); Log.Flush(); }
                try { c.Response.StatusCode = 500; c.Response.Close(); } catch (Exception) { }
            }
        }

        /// <summary>The key that the back office's login page hands out today (and accepts as UK).</summary>
        static string TodaysKey()
        {
            return Sign("back office", DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture)).Substring(0, 32);
        }

        /// <summary>
        /// The HTTP back office (lib UKIP, EDSQueryIP): GET .../login/atmOnlineLogin.aspx answers the day's key as
        /// &lt;UK&gt;; another page /A/B.aspx answers XML from data file http.A.B.tsv when its UK is the day's key
        /// (else an empty root): "# root: name" (default root), "# element: a/b" (the path of one row's element
        /// under the root; a parent a is made once), "# echo: p,q" (the request's parameters p, q as children of
        /// the root; "p={today}" a child p of that value, as in a cell); a column is a child element of the row's, a column @p a filter on parameter p.
        /// </summary>
        void BackOffice(HttpListenerContext c)
        {
            string path = c.Request.Url.AbsolutePath;
            var q = c.Request.QueryString;
            XElement root;
            string note = "GET " + path;
            if (path.EndsWith("/login/atmOnlineLogin.aspx", StringComparison.OrdinalIgnoreCase) && c.Request.HttpMethod == "POST")
            {
                // A customer's own key ([7310_1], [7303_5]): UserID is one of the accounts of a users.tsv user whose
                // password is userpsw; result 00 with the day's key, else 01.
                var form = System.Web.HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd());
                bool ok = Lines(Path.Combine(dataDir, "users.tsv")).Any(u => u.Length >= 3 && u[1] == form["userpsw"]
                    && u[2].Split(';').Any(a => a.Split(',').Length > 3 && a.Split(',')[3] == form["UserID"]));
                root = new XElement("root", new XElement("result", ok ? "00" : "01"), ok ? new XElement("UK", TodaysKey()) : null);
                note = "POST " + path + " " + form["UserID"] + " -> " + (ok ? "00" : "01");
            }
            else if (path.EndsWith("/login/atmOnlineLogin.aspx", StringComparison.OrdinalIgnoreCase))
                root = new XElement("root", new XElement("UK", TodaysKey()));
            else if (path.EndsWith("/EDSQuery/xml_applyTXMTXOffset.aspx", StringComparison.OrdinalIgnoreCase))
            {
                var form = System.Web.HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd());
                root = ApplyOffset(form);
                note = "POST " + path + " " + form + " -> " + root.Element("RtnMsg").Value + root.Elements("data_item").Select(e => e.Value).FirstOrDefault();
            }
            else
            {
                string name = "http" + path.Substring(0, path.Length - Path.GetExtension(path).Length).Replace('/', '.');
                string file = Path.Combine(dataDir, name + ".tsv");
                string rootName = "root", element = "item", echo = "";
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                    {
                        if (line.StartsWith("# root:")) rootName = line.Substring(7).Trim();
                        if (line.StartsWith("# element:")) element = line.Substring(10).Trim();
                        if (line.StartsWith("# echo:")) echo = line.Substring(7).Trim();
                    }
                root = new XElement(rootName);
                if (!File.Exists(file)) note += " (no data file)";
                else if (q["UK"] != TodaysKey()) note += " (not today's UK)";
                else
                {
                    foreach (string p in echo.Split(',').Where(p => p.Trim() != ""))
                        if (p.Contains("=")) root.Add(new XElement(p.Split('=')[0].Trim(), Expand(p.Substring(p.IndexOf('=') + 1).Trim())));
                        else root.Add(new XElement(p.Trim(), q[p.Trim()] ?? ""));
                    var query = q.AllKeys.Where(k => k != null).ToDictionary(k => k, k => q[k]);
                    DataTable dt = Table(name, element, query);
                    string[] steps = element.Split('/');
                    XElement parent = root;
                    foreach (string step in steps.Take(steps.Length - 1))
                    {
                        XElement next = parent.Element(step);
                        if (next == null) parent.Add(next = new XElement(step));
                        parent = next;
                    }
                    foreach (DataRow r in dt.Rows)
                        parent.Add(new XElement(steps.Last(), dt.Columns.Cast<DataColumn>().Select(col => new XElement(col.ColumnName, r[col].ToString()))));
                    note += " " + c.Request.Url.Query + " -> " + dt.Rows.Count + " row(s)";
                }
            }
            lock (Calls) Calls.Add(note);
            lock (Log) { Log.WriteLine(note); Log.Flush(); }
            byte[] bytes = Encoding.UTF8.GetBytes(new XDocument(new XDeclaration("1.0", "utf-8", null), root).ToString());
            c.Response.ContentType = "text/xml; charset=utf-8";
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }

        /// <summary>
        /// [7311]'s application to offset large against small TAIEX futures (POST /EDSQuery/xml_applyTXMTXOffset.aspx):
        /// with today's UK, when the account's month has at least off_lots, off_lots_fimtx and off_lots_fitm offsettable
        /// lots left (http.EDSQuery.xml_queryTXMTXPosition.tsv), they leave that row and the application joins
        /// http.EDSQuery.xml_queryTXMTXApplyData.tsv in the data folder, as the group calls keep theirs: result 互抵成功,
        /// else 互抵失敗; a wrong UK gets RtnStatus -1.
        /// </summary>
        XElement ApplyOffset(System.Collections.Specialized.NameValueCollection q)
        {
            if (q["UK"] != TodaysKey())
                return new XElement("root", new XElement("RtnStatus", "-1"), new XElement("RtnMsg", "UK錯誤"));
            string[] legs = { "off_lots", "off_lots_fimtx", "off_lots_fitm" };
            string result = "互抵失敗:可互抵口數不足";
            lock (keep)
            {
                Tsv pos = Read("http.EDSQuery.xml_queryTXMTXPosition"), apply = Read("http.EDSQuery.xml_queryTXMTXApplyData");
                string[] row = pos.Rows.FirstOrDefault(r => pos.Cell(r, "actno") == q["actno"] && pos.Cell(r, "month") == q["month"]);
                int[] left = row == null ? null : legs.Select(l => int.Parse(pos.Cell(row, l), CultureInfo.InvariantCulture) - int.Parse(q[l], CultureInfo.InvariantCulture)).ToArray();
                if (left != null && left.All(n => n >= 0))
                {
                    for (int i = 0; i < legs.Length; i++)
                        row[pos.Col(legs[i])] = left[i].ToString(CultureInfo.InvariantCulture);
                    string[] a = apply.NewRow();
                    foreach (string kv in new[] { "actno", "month", "bs_fitx=bs1", "bs_fimtx=bs2", "bs_fitm=bs3", "lots_fitx=off_lots", "lots_fimtx=off_lots_fimtx", "lots_fitm=off_lots_fitm" })
                        a[apply.Col(kv.Split('=')[0])] = q[kv.Split('=').Last()];
                    a[apply.Col("apply_time")] = DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                    a[apply.Col("msg")] = "申請成功";
                    a[apply.Col("mts_no")] = "M" + (apply.Rows.Count + 1).ToString("0000", CultureInfo.InvariantCulture);
                    apply.Rows.Add(a);
                    Write("http.EDSQuery.xml_queryTXMTXPosition", pos);
                    Write("http.EDSQuery.xml_queryTXMTXApplyData", apply);
                    result = "互抵成功";
                }
            }
            return new XElement("root", new XElement("RtnStatus", "0"), new XElement("RtnMsg", ""), new XElement("data_item", new XElement("result", result)));
        }

        static string Get(Dictionary<string, string> p, string name)
        {
            string v;
            return p.TryGetValue(name, out v) ? v : "";
        }

        // The InvokeService* input: a DataSet of Name/Value rows as XML, gzipped and base64.
        static Dictionary<string, string> ReadInput(string input)
        {
            var ds = new DataSet();
            ds.ReadXml(new StringReader(Gunzip64(input)));
            var p = new Dictionary<string, string>();
            if (ds.Tables.Count > 0)
                foreach (DataRow r in ds.Tables[0].Rows) p[r["Name"].ToString()] = r["Value"].ToString();
            return p;
        }

        static string Gz64(string text)
        {
            var ms = new MemoryStream();
            using (var z = new GZipStream(ms, CompressionMode.Compress)) { var b = Encoding.UTF8.GetBytes(text); z.Write(b, 0, b.Length); }
            return Convert.ToBase64String(ms.ToArray());
        }

        static string Gunzip64(string text)
        {
            var outp = new MemoryStream();
            using (var z = new GZipStream(new MemoryStream(Convert.FromBase64String(text)), CompressionMode.Decompress)) z.CopyTo(outp);
            return Encoding.UTF8.GetString(outp.ToArray());
        }

        static IEnumerable<string[]> Lines(string path)
        {
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                if (line.Trim() != "" && !line.StartsWith("#")) yield return line.Split('\t');
        }

        /// <summary>The rows of data file name.tsv that match the request, or null when there is no such file.</summary>
        DataTable Table(string name, string tableName, Dictionary<string, string> p)
        {
            string path = Path.Combine(dataDir, name + ".tsv");
            if (!File.Exists(path)) return null;
            lock (keep)
                return ReadTable(path, tableName, p);
        }

        DataTable ReadTable(string path, string tableName, Dictionary<string, string> p)
        {
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                if (line.StartsWith("# table:")) tableName = line.Substring(8).Trim();
            var rows = Lines(path).ToList();
            string[] head = rows[0];
            var dt = new DataTable(tableName);
            foreach (string h in head) if (!h.StartsWith("@")) dt.Columns.Add(h.Split(':')[0], ColumnType(h));
            foreach (string[] cells in rows.Skip(1))
            {
                bool match = true;
                for (int i = 0; i < head.Length; i++)
                    if (head[i].StartsWith("@") && i < cells.Length && cells[i] != "" && cells[i] != Get(p, head[i].Substring(1)))
                        match = false;
                if (!match) continue;
                DataRow r = dt.NewRow();
                for (int i = 0; i < head.Length; i++)
                    if (!head[i].StartsWith("@") && i < cells.Length && cells[i] != "")
                        r[head[i].Split(':')[0]] = Convert.ChangeType(Expand(cells[i]), dt.Columns[head[i].Split(':')[0]].DataType, CultureInfo.InvariantCulture);
                dt.Rows.Add(r);
            }
            return dt;
        }

        // The data files that the group calls rewrite: read and written whole under this lock.
        static readonly object keep = new object();

        /// <summary>A data file as its comment lines, its head and its rows.</summary>
        class Tsv
        {
            public List<string> Comments = new List<string>();
            public string[] Head;
            public List<string[]> Rows = new List<string[]>();
            public int Col(string name) { return Array.FindIndex(Head, h => h.TrimStart('@').Split(':')[0] == name); }
            public string Cell(string[] row, string name) { int i = Col(name); return i >= 0 && i < row.Length ? row[i] : ""; }
            public string[] NewRow() { return Enumerable.Repeat("", Head.Length).ToArray(); }
        }

        Tsv Read(string name)
        {
            var t = new Tsv();
            foreach (string line in File.ReadAllLines(Path.Combine(dataDir, name + ".tsv"), Encoding.UTF8))
                if (line.Trim() == "" || line.StartsWith("#")) t.Comments.Add(line);
                else if (t.Head == null) t.Head = line.Split('\t');
                else t.Rows.Add(line.Split('\t'));
            return t;
        }

        void Write(string name, Tsv t)
        {
            File.WriteAllLines(Path.Combine(dataDir, name + ".tsv"),
                t.Comments.Concat(new[] { string.Join("\t", t.Head) }).Concat(t.Rows.Select(r => string.Join("\t", r))), new UTF8Encoding(false));
        }

        /// <summary>
        /// [7101]'s group calls (ServiceName BRIVATIX7101), kept in Initial.Group.tsv and Initial.GroupAccount.tsv, the
        /// files that Initial/Group and Initial/GroupAccount answer from: Account lists the trader's accounts
        /// (Initial.Account), GroupAccount a group's accounts; IG adds a group and DG deletes one with its accounts (both
        /// answer the trader's groups as Initial/Group does), DGA empties a group, IGA adds an account to it.
        /// </summary>
        DataTable Groups(string action, Dictionary<string, string> p)
        {
            string trader = Get(p, "TraderKey"), group = Get(p, "GroupName");
            lock (keep)
            {
                Tsv groups = Read("Initial.Group"), members = Read("Initial.GroupAccount");
                Func<Tsv, string[], bool> mine = (t, r) => t.Cell(r, "TraderKey") == trader;
                switch (action)
                {
                    case "Account":
                        {
                            var dt = new DataTable("Account");
                            dt.Columns.Add("account"); dt.Columns.Add("sales_id"); dt.Columns.Add("account_name");
                            Tsv acc = Read("Initial.Account");
                            foreach (string[] r in acc.Rows.Where(r => mine(acc, r)))
                                dt.Rows.Add(acc.Cell(r, "account"), acc.Cell(r, "sales_id"), acc.Cell(r, "Display"));
                            return dt;
                        }
                    case "GroupAccount":
                        {
                            var dt = new DataTable("GroupAccount");
                            dt.Columns.Add("account"); dt.Columns.Add("sales_id"); dt.Columns.Add("account_name"); dt.Columns.Add("order_multiple", typeof(int));
                            foreach (string[] r in members.Rows.Where(r => mine(members, r) && members.Cell(r, "group_name") == group)
                                         .OrderBy(r => int.Parse(members.Cell(r, "order_sort"), CultureInfo.InvariantCulture)))
                                dt.Rows.Add(members.Cell(r, "account"), members.Cell(r, "sales_id"), members.Cell(r, "Display"),
                                    int.Parse(members.Cell(r, "order_multiple"), CultureInfo.InvariantCulture));
                            return dt;
                        }
                    case "IG":
                        if (group != "" && !groups.Rows.Any(r => mine(groups, r) && groups.Cell(r, "group_name") == group))
                        {
                            int sn = groups.Rows.Select(r => int.Parse(groups.Cell(r, "group_sn"), CultureInfo.InvariantCulture)).DefaultIfEmpty(0).Max() + 1;
                            string[] row = groups.NewRow();
                            row[groups.Col("TraderKey")] = trader;
                            row[groups.Col("group_sn")] = sn.ToString(CultureInfo.InvariantCulture);
                            row[groups.Col("group_id")] = "G" + sn;
                            row[groups.Col("group_name")] = group;
                            groups.Rows.Add(row);
                            Write("Initial.Group", groups);
                        }
                        break;
                    case "DG":
                        groups.Rows.RemoveAll(r => mine(groups, r) && groups.Cell(r, "group_name") == group);
                        members.Rows.RemoveAll(r => mine(members, r) && members.Cell(r, "group_name") == group);
                        Write("Initial.Group", groups);
                        Write("Initial.GroupAccount", members);
                        break;
                    case "DGA":
                        members.Rows.RemoveAll(r => mine(members, r) && members.Cell(r, "group_name") == group);
                        Write("Initial.GroupAccount", members);
                        break;
                    case "IGA":
                        {
                            string[] g = groups.Rows.FirstOrDefault(r => mine(groups, r) && groups.Cell(r, "group_name") == group);
                            Tsv acc = Read("Initial.Account");
                            string[] a = acc.Rows.FirstOrDefault(r => mine(acc, r) && acc.Cell(r, "account") == Get(p, "Account") && acc.Cell(r, "sales_id") == Get(p, "SalesId"));
                            if (g == null || a == null) throw new InvalidOperationException("IGA: no group " + group + " or account " + Get(p, "Account"));
                            string[] row = members.NewRow();
                            row[members.Col("TraderKey")] = trader;
                            row[members.Col("group_sn")] = groups.Cell(g, "group_sn");
                            row[members.Col("group_name")] = group;
                            row[members.Col("account")] = Get(p, "Account");
                            row[members.Col("sales_id")] = Get(p, "SalesId");
                            row[members.Col("branch")] = acc.Cell(a, "branch");
                            row[members.Col("Display")] = acc.Cell(a, "Display");
                            row[members.Col("order_sort")] = Get(p, "OrderSort");
                            row[members.Col("order_multiple")] = Get(p, "OrderMultiple") == "" ? "1" : Get(p, "OrderMultiple");
                            members.Rows.Add(row);
                            Write("Initial.GroupAccount", members);
                            break;
                        }
                    default:
                        return null;
                }
            }
            return Table("Initial.Group", "Group", p);
        }

        /// <summary>
        /// The quote groups' changes (ServiceName CombineCommoditySetting), kept in CombineCommoditySetting.Query.tsv: Add
        /// puts the contract (Commodity, CommodityName as Symbol3, ExchangeId, CommodityIndex) into group CombineName,
        /// DelCommodity takes the group's row of Commodity and CommodityIndex out, DelCombine the whole group.
        /// </summary>
        DataTable Combine(string action, Dictionary<string, string> p)
        {
            lock (keep)
            {
                Tsv t = Read("CombineCommoditySetting.Query");
                Func<string[], bool> group = r => t.Cell(r, "TraderKey") == Get(p, "TraderKey") && t.Cell(r, "Display") == Get(p, "CombineName");
                if (action == "Add")
                {
                    string[] row = t.NewRow();
                    foreach (var kv in new[] { "TraderKey", "Display=CombineName", "Symbol3=CommodityName", "Commodity", "ExchangeId", "CommodityIndex" })
                        row[t.Col(kv.Split('=')[0])] = Get(p, kv.Split('=').Last());
                    t.Rows.Add(row);
                }
                else if (action == "DelCommodity")
                    t.Rows.Remove(t.Rows.FirstOrDefault(r => group(r) && t.Cell(r, "Commodity") == Get(p, "Commodity") && t.Cell(r, "CommodityIndex") == Get(p, "CommodityIndex")));
                else if (action == "DelCombine")
                    t.Rows.RemoveAll(r => group(r));
                else
                    return null;
                Write("CombineCommoditySetting.Query", t);
            }
            return Table("CombineCommoditySetting.Query", "CombineCommoditySetting", p);
        }

        /// <summary>ServerControl/S (ByServer.Set): the setting Kind/FuncationName takes FuncationContent in ServerControl.L.tsv, which L reads.</summary>
        DataTable Keep(Dictionary<string, string> p)
        {
            lock (keep)
            {
                Tsv t = Read("ServerControl.L");
                string[] row = t.Rows.FirstOrDefault(r => t.Cell(r, "Kind") == Get(p, "Kind") && t.Cell(r, "FuncationName") == Get(p, "FuncationName"));
                if (row == null)
                {
                    t.Rows.Add(row = t.NewRow());
                    for (int i = 0; i < t.Head.Length; i++) row[i] = Get(p, t.Head[i].TrimStart('@'));
                }
                row[t.Col("FuncationContent")] = Get(p, "FuncationContent");
                Write("ServerControl.L", t);
            }
            return Table("ServerControl.L", "ServerControl", p);
        }

        /// <summary>Initial/DeleteLineToken: the trader's LINE token leaves Initial.LineToken.tsv (Initial/LineToken); no rows = deleted.</summary>
        DataTable DeleteLineToken(string trader)
        {
            lock (keep)
            {
                Tsv tokens = Read("Initial.LineToken");
                tokens.Rows.RemoveAll(r => tokens.Cell(r, "TraderKey") == trader);
                Write("Initial.LineToken", tokens);
            }
            return new DataTable("DeleteLineToken");
        }

        // A column "name:int" (or :double, :decimal, :datetime) has that type; others are strings.
        static Type ColumnType(string head)
        {
            switch (head.Contains(":") ? head.Split(':')[1] : "")
            {
                case "int": return typeof(int);
                case "double": return typeof(double);
                case "decimal": return typeof(decimal);
                case "datetime": return typeof(DateTime);
                default: return typeof(string);
            }
        }

        static int seq;

        static string Expand(string cell)
        {
            DateTime now = DateTime.Now;
            if (cell.Contains("{seq}")) cell = cell.Replace("{seq}", Interlocked.Increment(ref seq).ToString("000"));
            return cell.Replace("{now}", now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture))
                       .Replace("{today}", now.ToString("yyyyMMdd", CultureInfo.InvariantCulture))
                       .Replace("{date}", now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
        }

        string[] Login(string id, string password)
        {
            foreach (string[] u in Lines(Path.Combine(dataDir, "users.tsv")))
                if (u.Length >= 3 && u[0] == id)
                    return u[1] == password ? new[] { "00000", u[2] } : new[] { "00001", "密碼錯誤" };
            return new[] { "00001", "無此使用者" };
        }

        /// <summary>The signature the signing stand-in makes of data with the certificate key.</summary>
        public static string Sign(string key, string data)
        {
            using (var h = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
                return BitConverter.ToString(h.ComputeHash(Encoding.UTF8.GetBytes(data))).Replace("-", "");
        }

        string Verify(string id, string data, string signature)
        {
            foreach (string[] c in Lines(Path.Combine(dataDir, "certs.tsv")))
                if (c.Length >= 3 && c[0] == id && Sign(c[2], data) == signature)
                    return "0:" + DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture) + "0000";
            return "5001:簽章驗證失敗";
        }
    }
}
