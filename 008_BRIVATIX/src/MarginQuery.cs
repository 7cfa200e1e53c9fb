/*
 * Sends per-account requests, each named by a processid, to a remote service as XML over HTTP, and
 * turns the XML replies into DataTables of string columns or into a status string. Every public
 * instance method follows the same order. It first calls the static mm取UK so the shared UK value
 * is loaded or refreshed. It then passes its processid and arguments to mm出金功能, which builds the
 * body and posts it with UK in the query string, and finally parses the reply. A reply whose root
 * has rtn equal to "0" is a refusal, anything else is read as success, and errors raised after the
 * UK step are logged through Logger and returned as false with err set.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace BRIVATIX
{
    /// <summary>
    /// Every field of this class is static, so all instances and the static mm取UK share one cached
    /// UK value and one date stamp for the whole process; the instance methods keep no state of
    /// their own between calls.
    /// </summary>
    public class MarginQuery
    {
        #region 查詢方法
        /// <summary>
        /// 取期貨系統的UK
        /// </summary>
        public static string UK = "";
        /// <summary>
        /// Holds the date stamp read from ByServer storage on the first mm取UK call; mm取UK compares
        /// it with today's yyyy/MM/dd string to decide whether a new UK must be requested.
        /// </summary>
        public static string UKDate = "";
        public static Dictionary<string, KeyValuePair<string, string>> B2CUK_List = new Dictionary<string, KeyValuePair<string, string>> { };
        /// <summary>
        /// Makes sure UK holds a value. On the first call it reads UK and its date stamp from
        /// ByServer. When UK is still empty, or the in-memory stamp is not today's date, it asks
        /// the remote login page for a new one and writes both values back to ByServer. It returns
        /// nothing, and callers read the static UK afterwards.
        /// </summary>
        public static void mm取UK()
        {
            HttpHelper hh = new HttpHelper();
            // The host and the extra query string both come from ByServer settings, and the URL is
            // built on every call, even when the cached UK turns out to be usable and no request
            // is sent.
            string ip = ByServer.GetEachTime("lib", "UKIP");
            string url = ip + "/FutureGLWeb/login/atmOnlineLogin.aspx?" + ByServer.GetEachTime("lib", "UKGetString") + "&channel=YT";

            // An empty UKDate marks the first call in this process, so only then are the persisted
            // values loaded. If storage itself hands back an empty stamp, this branch runs again
            // on the next call.
            if (UKDate == "")
            {
                UKDate = ByServer.GetEachTime("lib", "UKDate");
                UK = ByServer.GetEachTime("lib", "UK");
            }
            // Example: if the stamp loaded from storage is an earlier day's date, this test is
            // true and a new UK is requested even though UK is not empty. Both the stored stamp
            // and this comparison use the same format string, so under the same culture they match
            // on the same day.
            if (UK == "" || UKDate != DateTime.Now.ToString("yyyy/MM/dd"))
            {
                hh.Url = url;
                // Sends a GET with an empty argument to the login URL; the reply is scanned as
                // plain text for a <UK> element rather than loaded as XML.
                string backstring = hh.Get("");
                // The capture group is greedy and '.' does not match line breaks, so the capture
                // runs from the first <UK> to the last </UK> on the same line.
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"<UK>(.*)</UK>");
                // When the reply has no <UK> element, UK keeps its previous value and nothing is
                // stamped, so the next call tries again.
                if (r.IsMatch(backstring))
                {
                    // Only the first group of the first match is kept as the new UK.
                    UK = r.Matches(backstring)[0].Groups[1].Value;
                    // The new stamp and UK go to ByServer storage. The in-memory UKDate keeps the
                    // value it got when it was loaded, since it is only assigned inside the empty
                    // check above.
                    ByServer.Set("lib", "UKDate", DateTime.Now.ToString("yyyy/MM/dd"));
                    ByServer.Set("lib", "UK", UK);
                }
            }
        }

        //通用
        void mm出金功能(string fun, string acno, string company, out string result, string currency = "", string orignamt = "", string bankid = "", string bankaccno = "", string applydate = "", string serialno = "", string swaptype = "", string ex_currency = "", string sign = "")
        {
            // Every public method already calls mm取UK before this, so the call here only repeats
            // the freshness check.
            mm取UK();
            // Shared sender for all processids. It builds the endpoint URL, picks one of six body
            // layouts by fun, posts the body and hands the raw reply text back through result.
            HttpHelper hh = new HttpHelper();
            // result is assigned before the try, so the out parameter is set on every path. When
            // the post throws, callers receive this empty string, which several of them test for
            // before parsing.
            result = string.Empty;
            // The endpoint host is read outside the try so the catch below can include it in the
            // log line.
            string EDSurl = ByServer.GetEachTime("lib", "EDSQueryIP");
            try
            {
                // Each request carries the cached UK from mm取UK, plus the local and internet
                // addresses held in Global, as query string values.
                hh.Url = EDSurl + $"/IBQry/IBIntabf.aspx?UK={UK}&vip={Global.LocalIp}&rip={Global.InternetIp}";
                // UTF-8 matches the encoding declared in the XML prolog of every body posted
                // below.
                hh.Encode = System.Text.Encoding.UTF8;
                // Six body layouts are chosen by an exact match on fun. twmarginout and
                // frmarginout both send currency, amount and bank fields, but only frmarginout
                // fills ex_currency; twmarginout always writes it empty. canceltwmarginout sends
                // applydate and serialno instead of bank fields, marginswap sends swaptype with
                // both currencies, and frexchange sends both currencies without swaptype. These
                // five wrap intabf in a content element followed by sign. Any other fun, which
                // covers every query method here, sends only processid, actno, company and channel
                // directly under root, with no sign.
                if (fun == "twmarginout") result = hh.Post($"<?xml version=\"1.0\" encoding=\"utf-8\"?><root><content><intabf><processid>{fun}</processid><actno>{acno}</actno><company>{company}</company><channel>{Global.ChanncelType}</channel><currency>{currency}</currency><ex_currency></ex_currency><orignamt>{orignamt}</orignamt><bankid>{bankid}</bankid><bankaccno>{bankaccno}</bankaccno></intabf></content><sign>{sign}</sign></root>");
                else if (fun == "frmarginout") result = hh.Post($"<?xml version=\"1.0\" encoding=\"utf-8\"?><root><content><intabf><processid>{fun}</processid><actno>{acno}</actno><company>{company}</company><channel>{Global.ChanncelType}</channel><currency>{currency}</currency><ex_currency>{ex_currency}</ex_currency><orignamt>{orignamt}</orignamt><bankid>{bankid}</bankid><bankaccno>{bankaccno}</bankaccno></intabf></content><sign>{sign}</sign></root>");
                else if (fun == "canceltwmarginout") result = hh.Post($"<?xml version=\"1.0\" encoding=\"utf-8\"?><root><content><intabf><processid>{fun}</processid><actno>{acno}</actno><company>{company}</company><channel>{Global.ChanncelType}</channel><currency>{currency}</currency><orignamt>{orignamt}</orignamt><applydate>{applydate}</applydate><serialno>{serialno}</serialno></intabf></content><sign>{sign}</sign></root>");
                else if (fun == "marginswap") result = hh.Post($"<?xml version=\"1.0\" encoding=\"utf-8\"?><root><content><intabf><processid>{fun}</processid><actno>{acno}</actno><company>{company}</company><channel>{Global.ChanncelType}</channel><swaptype>{swaptype}</swaptype><currency>{currency}</currency><ex_currency>{ex_currency}</ex_currency><orignamt>{orignamt}</orignamt></intabf></content><sign>{sign}</sign></root>");
                else if (fun == "frexchange") result = hh.Post($"<?xml version=\"1.0\" encoding=\"utf-8\"?><root><content><intabf><processid>{fun}</processid><actno>{acno}</actno><company>{company}</company><channel>{Global.ChanncelType}</channel><currency>{currency}</currency><ex_currency>{ex_currency}</ex_currency><orignamt>{orignamt}</orignamt></intabf></content><sign>{sign}</sign></root>");
                else result = hh.Post($"<?xml version=\"1.0\" encoding=\"utf-8\"?><root><intabf><processid>{fun}</processid><actno>{acno}</actno><company>{company}</company><channel>{Global.ChanncelType}</channel></intabf></root>");
            }
            catch (Exception ex)
            {
                // The exception is logged with the endpoint and then swallowed, so result stays
                // empty and each caller decides how to report the failure.
                Logger.TraceLogFlush("mm出金功能錯誤 " + EDSurl + " " + ex.ToString() + " " + ex.StackTrace);
            }
        }

        //國內出金

        /// <summary>
        /// 查詢客戶國內約定出金銀行帳號
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="dt"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm查詢客戶國內約定出金銀行帳號(string acno, string company, out System.Data.DataTable dt, out string err)
        {
            // Lists the account entries in the reply. It returns true with one row per <cur> child
            // of the root. It returns false with err set when the reply is empty, when rtn is "0",
            // or when any expected element is missing.
            string processid = "twbankinfo";
            string info = string.Empty;
            err = string.Empty;
            // dt stays null on every failure that happens before rtn has been checked; the table
            // is only created on the success branch.
            dt = null;
            mm取UK();
            try
            {
                // Only processid, acno and company are passed, so mm出金功能 uses its default body
                // layout with no sign.
                mm出金功能(processid, acno, company, out info);
                // An empty string is what mm出金功能 leaves when its post threw, so it is caught here
                // before LoadXml, which would throw on empty input.
                if (info == string.Empty)
                {
                    err = "處理失敗";
                    return false;
                }
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                // With XmlResolver set to null, LoadXml does not fetch any external DTD or entity
                // that the reply text refers to.
                xml.XmlResolver = null;
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                // rtn is looked up as a direct child of the root. If it is absent,
                // SelectSingleNode returns null, the InnerText access throws, and the outer catch
                // returns false. Only the exact text "0" counts as a refusal; any other text,
                // including an empty one, is taken as success.
                if (root.SelectSingleNode("rtn").InnerText == "0")
                {
                    // On refusal the reply's own status text becomes err. If the refusal has no
                    // status element, the access throws and the outer catch puts the exception
                    // text in err instead.
                    err = root.SelectSingleNode("status").InnerText;
                    return false;
                }
                else
                {
                    //取出明細
                    dt = new System.Data.DataTable(processid);
                    // The table is named after the processid and every column is typed string, so
                    // values are kept exactly as the reply spells them, with no number or date
                    // parsing.
                    dt.Columns.Add("bank_id", typeof(string));
                    dt.Columns.Add("bank_accno", typeof(string));
                    dt.Columns.Add("bank_name", typeof(string));
                    dt.Columns.Add("currency", typeof(string));
                    // A bare element name selects only <cur> elements directly under the root.
                    // When there are none, the table stays empty and the method still returns
                    // true.
                    System.Xml.XmlNodeList curs = root.SelectNodes("cur");
                    for (int i = 0; i < curs.Count; i++)
                    {
                        // Each entry has its own try. A <cur> missing any of its four children
                        // throws on InnerText, and the method returns false while dt keeps the
                        // rows added before that entry.
                        try
                        {
                            System.Data.DataRow dr = dt.NewRow();
                            string bank_id = curs[i].SelectSingleNode("bank_id").InnerText;
                            string bank_accno = curs[i].SelectSingleNode("bank_accno").InnerText;
                            string bank_name = curs[i].SelectSingleNode("bank_name").InnerText;
                            string currency = curs[i].SelectSingleNode("currency").InnerText;

                            dr["bank_id"] = bank_id;
                            dr["bank_accno"] = bank_accno;
                            dr["bank_name"] = bank_name;
                            dr["currency"] = currency;

                            // The row is added only after all four values were read, so a failing
                            // entry never leaves a half-filled row in the table.
                            dt.Rows.Add(dr);
                        }
                        catch (Exception ex)
                        {
                            err = ex.ToString();
                            Logger.TraceLogFlush("mm查詢客戶國內約定出金銀行帳號 Parse Data Error:" + ex.Message);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm查詢客戶國內約定出金銀行帳號錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            // Reached only when rtn was not "0" and every <cur> entry parsed.
            return true;
        }

        /// <summary>
        /// 查詢國內出金時段
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="dt"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm查詢國內出金時段(string acno, string company, out System.Data.DataTable dt, out string err)
        {
            // Returns the time windows in the reply as seq, beg and end rows. Unlike the other
            // queries it has no empty-reply check and no rtn check. An empty reply fails inside
            // LoadXml and is reported through the outer catch, while a well-formed reply without
            // <time> elements gives an empty table and true.
            string processid = "getmarginouttime";
            string info = string.Empty;
            err = string.Empty;
            dt = null;
            mm取UK();
            try
            {
                mm出金功能(processid, acno, company, out info);
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                // LoadXml throws an XmlException on empty or malformed text. The outer catch turns
                // that into false with the exception text in err, and dt then stays null.
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                {
                    //取出明細
                    dt = new System.Data.DataTable(processid);
                    dt.Columns.Add("seq", typeof(string));
                    dt.Columns.Add("beg", typeof(string));
                    dt.Columns.Add("end", typeof(string));
                    // Each <time> element directly under the root becomes one row, in document
                    // order.
                    System.Xml.XmlNodeList times = root.SelectNodes("time");
                    for (int i = 0; i < times.Count; i++)
                    {
                        try
                        {
                            // A <time> without any one of seq, beg or end throws on InnerText
                            // below and ends the whole call with false.
                            System.Data.DataRow dr = dt.NewRow();
                            string seq = times[i].SelectSingleNode("seq").InnerText;
                            string beg = times[i].SelectSingleNode("beg").InnerText;
                            string end = times[i].SelectSingleNode("end").InnerText;

                            // The stored seq is the 1-based position of the entry. Example: three
                            // <time> elements give 1, 2 and 3, whatever seq values the reply
                            // holds.
                            dr["seq"] = i + 1;
                            dr["beg"] = beg;
                            dr["end"] = end;

                            dt.Rows.Add(dr);
                        }
                        catch (Exception ex)
                        {
                            err = ex.ToString();
                            Logger.TraceLogFlush("mm查詢國內出金時段 Parse Data Error:" + ex.Message);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm查詢國內出金時段錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            // True also covers a reply with zero <time> entries, so callers that need at least one
            // window must check the row count.
            return true;
        }

        /// <summary>
        /// 查詢客戶國內可轉出金額
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="dt"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm查詢客戶國內可轉出金額(string acno, string company, out System.Data.DataTable dt, out string err)
        {
            // Returns one row per <currency> element. Each row also carries four totals read once
            // from the root, so the same caltime, ntexcess, maxntexcess and ntnetequity repeat on
            // every row.
            string processid = "twfbscus";
            string info = string.Empty;
            err = string.Empty;
            dt = null;
            mm取UK();
            try
            {
                mm出金功能(processid, acno, company, out info);
                if (info == string.Empty)
                {
                    // Here an empty reply returns false with err still empty, while most of the
                    // sibling queries set a fixed message in this case.
                    return false;
                }
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                // A refusal gets the fixed message rather than the reply's status text.
                if (root.SelectSingleNode("rtn").InnerText == "0")
                {
                    err = "處理失敗";
                    return false;
                }
                else
                {
                    //取出明細
                    dt = new System.Data.DataTable(processid);
                    // The first four columns are per currency and the last four are root-level
                    // totals, so a caller can read the totals from any row.
                    dt.Columns.Add("curr", typeof(string));
                    dt.Columns.Add("tmexcess", typeof(string));
                    dt.Columns.Add("rate", typeof(string));
                    dt.Columns.Add("netequity", typeof(string));
                    dt.Columns.Add("caltime", typeof(string));
                    dt.Columns.Add("ntexcess", typeof(string));
                    dt.Columns.Add("maxntexcess", typeof(string));
                    dt.Columns.Add("ntnetequity", typeof(string));
                    System.Xml.XmlNodeList currencys = root.SelectNodes("currency");
                    // These four root-level values are read outside the per-row try. If one is
                    // missing, the access throws into the outer catch after dt was created, so dt
                    // comes back as an empty table together with false.
                    string caltime = root.SelectSingleNode("caltime").InnerText;
                    string ntexcess = root.SelectSingleNode("ntexcess").InnerText;
                    string maxntexcess = root.SelectSingleNode("maxntexcess").InnerText;
                    string ntnetequity = root.SelectSingleNode("ntnetequity").InnerText;
                    // Example: a reply with two <currency> children gives two rows that share the
                    // same caltime. Zero children give an empty table and true, as long as the
                    // four totals are present.
                    for (int i = 0; i < currencys.Count; i++)
                    {
                        try
                        {
                            // A <currency> lacking curr, tmexcess, rate or netequity throws here;
                            // the call then returns false and keeps the rows built so far.
                            System.Data.DataRow dr = dt.NewRow();
                            string curr = currencys[i].SelectSingleNode("curr").InnerText;
                            string tmexcess = currencys[i].SelectSingleNode("tmexcess").InnerText;
                            string rate = currencys[i].SelectSingleNode("rate").InnerText;
                            string netequity = currencys[i].SelectSingleNode("netequity").InnerText;

                            dr["curr"] = curr;
                            dr["tmexcess"] = tmexcess;
                            dr["rate"] = rate;
                            dr["netequity"] = netequity;

                            // The totals are copied onto every row, because the table has no
                            // separate place to hold them.
                            dr["caltime"] = caltime;
                            dr["ntexcess"] = ntexcess;
                            dr["maxntexcess"] = maxntexcess;
                            dr["ntnetequity"] = ntnetequity;

                            dt.Rows.Add(dr);
                        }
                        catch (Exception ex)
                        {
                            err = ex.ToString();
                            Logger.TraceLogFlush("mm查詢客戶國內可轉出金額 Parse Data Error:" + ex.Message);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm查詢客戶國內可轉出金額錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 查詢客戶國內出金紀錄
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="dt"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm查詢客戶國內出金紀錄(string acno, string company, out System.Data.DataTable dt, out string err)
        {
            // Returns one row per <intabf> element under the root, with all twenty of its children
            // copied as text into the columns below, in the same order.
            string processid = "gettwmarginoutdata";
            string info = string.Empty;
            err = string.Empty;
            dt = null;
            mm取UK();
            try
            {
                mm出金功能(processid, acno, company, out info);
                // An empty reply is reported with the fixed message before any parsing.
                if (info == string.Empty)
                {
                    err = "處理失敗";
                    return false;
                }
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                if (root.SelectSingleNode("rtn").InnerText == "0")
                {
                    err = "處理失敗";
                    return false;
                }
                else
                {
                    //取出明細
                    dt = new System.Data.DataTable(processid);
                    dt.Columns.Add("source", typeof(string));
                    dt.Columns.Add("seqno", typeof(string));
                    dt.Columns.Add("actno", typeof(string));
                    dt.Columns.Add("company", typeof(string));
                    dt.Columns.Add("ibno", typeof(string));
                    dt.Columns.Add("txdt", typeof(string));
                    dt.Columns.Add("txtime", typeof(string));
                    dt.Columns.Add("occtp", typeof(string));
                    dt.Columns.Add("occtp_old", typeof(string));
                    dt.Columns.Add("kind", typeof(string));
                    dt.Columns.Add("currency", typeof(string));
                    dt.Columns.Add("orignamt", typeof(string));
                    dt.Columns.Add("ex_currency", typeof(string));
                    dt.Columns.Add("rate", typeof(string));
                    dt.Columns.Add("ntamt", typeof(string));
                    dt.Columns.Add("status", typeof(string));
                    dt.Columns.Add("bankaccno", typeof(string));
                    dt.Columns.Add("bankname", typeof(string));
                    dt.Columns.Add("can_cancel", typeof(string));
                    dt.Columns.Add("apply_source", typeof(string));
                    // Each <intabf> must contain all twenty children. A missing one throws on
                    // InnerText, and the call returns false with the rows read so far still in dt.
                    System.Xml.XmlNodeList intabfs = root.SelectNodes("intabf");
                    for (int i = 0; i < intabfs.Count; i++)
                    {
                        try
                        {
                            System.Data.DataRow dr = dt.NewRow();
                            string source = intabfs[i].SelectSingleNode("source").InnerText;
                            string seqno = intabfs[i].SelectSingleNode("seqno").InnerText;
                            string actno = intabfs[i].SelectSingleNode("actno").InnerText;
                            // The local is called comp because a local named company would clash
                            // with the method's company parameter.
                            string comp = intabfs[i].SelectSingleNode("company").InnerText;
                            string ibno = intabfs[i].SelectSingleNode("ibno").InnerText;
                            string txdt = intabfs[i].SelectSingleNode("txdt").InnerText;
                            string txtime = intabfs[i].SelectSingleNode("txtime").InnerText;
                            string occtp = intabfs[i].SelectSingleNode("occtp").InnerText;
                            string occtp_old = intabfs[i].SelectSingleNode("occtp_old").InnerText;
                            string kind = intabfs[i].SelectSingleNode("kind").InnerText;
                            string currency = intabfs[i].SelectSingleNode("currency").InnerText;
                            string orignamt = intabfs[i].SelectSingleNode("orignamt").InnerText;
                            string ex_currency = intabfs[i].SelectSingleNode("ex_currency").InnerText;
                            string rate = intabfs[i].SelectSingleNode("rate").InnerText;
                            string ntamt = intabfs[i].SelectSingleNode("ntamt").InnerText;
                            string status = intabfs[i].SelectSingleNode("status").InnerText;
                            string bankaccno = intabfs[i].SelectSingleNode("bankaccno").InnerText;
                            string bankname = intabfs[i].SelectSingleNode("bankname").InnerText;
                            string can_cancel = intabfs[i].SelectSingleNode("can_cancel").InnerText;
                            string apply_source = intabfs[i].SelectSingleNode("apply_source").InnerText;

                            dr["source"] = source;
                            dr["seqno"] = seqno;
                            dr["actno"] = actno;
                            dr["company"] = comp;
                            dr["ibno"] = ibno;
                            dr["txdt"] = txdt;
                            dr["txtime"] = txtime;
                            dr["occtp"] = occtp;
                            dr["occtp_old"] = occtp_old;
                            dr["kind"] = kind;
                            dr["currency"] = currency;
                            dr["orignamt"] = orignamt;
                            dr["ex_currency"] = ex_currency;
                            dr["rate"] = rate;
                            dr["ntamt"] = ntamt;
                            dr["status"] = status;
                            dr["bankaccno"] = bankaccno;
                            dr["bankname"] = bankname;
                            dr["can_cancel"] = can_cancel;
                            dr["apply_source"] = apply_source;

                            // Rows are added in document order, so dt keeps the order in which the
                            // service listed the entries.
                            dt.Rows.Add(dr);
                        }
                        catch (Exception ex)
                        {
                            err = ex.ToString();
                            Logger.TraceLogFlush("mm查詢客戶國內出金紀錄 Parse Data Error:" + ex.Message);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm查詢客戶國內出金紀錄錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 查詢客戶國內外轉匯紀錄
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="GLTW"></param>
        /// <param name="dt"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm查詢客戶國內外轉匯紀錄(string acno, string company, string GLTW, out System.Data.DataTable dt, out string err)
        {
            // Uses the same twenty-column layout as the gettwmarginoutdata query. It keeps only
            // the <intabf> entries whose source equals GLTW, and fills the four columns this reply
            // is not read for with empty strings.
            string processid = "getmarginswapdata";
            string info = string.Empty;
            err = string.Empty;
            dt = null;
            mm取UK();
            try
            {
                mm出金功能(processid, acno, company, out info);
                if (info == string.Empty)
                {
                    err = "處理失敗";
                    return false;
                }
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                // A refusal gets the fixed message, and dt stays null.
                if (root.SelectSingleNode("rtn").InnerText == "0")
                {
                    err = "處理失敗";
                    return false;
                }
                else
                {
                    //取出明細
                    dt = new System.Data.DataTable(processid);
                    dt.Columns.Add("source", typeof(string));
                    dt.Columns.Add("seqno", typeof(string));
                    dt.Columns.Add("actno", typeof(string));
                    dt.Columns.Add("company", typeof(string));
                    dt.Columns.Add("ibno", typeof(string));
                    dt.Columns.Add("txdt", typeof(string));
                    dt.Columns.Add("txtime", typeof(string));
                    dt.Columns.Add("occtp", typeof(string));
                    dt.Columns.Add("occtp_old", typeof(string));
                    dt.Columns.Add("kind", typeof(string));
                    dt.Columns.Add("currency", typeof(string));
                    dt.Columns.Add("orignamt", typeof(string));
                    dt.Columns.Add("ex_currency", typeof(string));
                    dt.Columns.Add("rate", typeof(string));
                    dt.Columns.Add("ntamt", typeof(string));
                    dt.Columns.Add("status", typeof(string));
                    dt.Columns.Add("bankaccno", typeof(string));
                    dt.Columns.Add("bankname", typeof(string));
                    dt.Columns.Add("can_cancel", typeof(string));
                    dt.Columns.Add("apply_source", typeof(string));
                    // Entries are read from direct <intabf> children of the root, the same element
                    // name the record queries use.
                    System.Xml.XmlNodeList intabfs = root.SelectNodes("intabf");
                    for (int i = 0; i < intabfs.Count; i++)
                    {
                        try
                        {
                            // All sixteen children are read before the source filter below. An
                            // entry that would be skipped still ends the call with false if any of
                            // them is missing.
                            System.Data.DataRow dr = dt.NewRow();
                            string source = intabfs[i].SelectSingleNode("source").InnerText;
                            string seqno = intabfs[i].SelectSingleNode("seqno").InnerText;
                            string actno = intabfs[i].SelectSingleNode("actno").InnerText;
                            string comp = intabfs[i].SelectSingleNode("company").InnerText;
                            string ibno = intabfs[i].SelectSingleNode("ibno").InnerText;

                            string txdt = intabfs[i].SelectSingleNode("txdt").InnerText;
                            string txtime = intabfs[i].SelectSingleNode("txtime").InnerText;
                            string occtp = intabfs[i].SelectSingleNode("occtp").InnerText;
                            string occtp_old = intabfs[i].SelectSingleNode("occtp_old").InnerText;
                            string kind = intabfs[i].SelectSingleNode("kind").InnerText;
                            string currency = intabfs[i].SelectSingleNode("currency").InnerText;
                            string orignamt = intabfs[i].SelectSingleNode("orignamt").InnerText;
                            string ex_currency = intabfs[i].SelectSingleNode("ex_currency").InnerText;
                            string rate = intabfs[i].SelectSingleNode("rate").InnerText;
                            string ntamt = intabfs[i].SelectSingleNode("ntamt").InnerText;
                            string status = intabfs[i].SelectSingleNode("status").InnerText;
                            // The filter is an exact, case-sensitive string comparison. Example:
                            // with GLTW "A" and entries whose source is A, B and A, the table gets
                            // two rows, the first and the third.
                            if (source != GLTW)
                            {
                                // The row made by NewRow is simply not added, so the skipped entry
                                // leaves no trace in the table.
                                continue;
                            }
                            dr["source"] = source;
                            dr["seqno"] = seqno;
                            dr["actno"] = actno;
                            dr["company"] = comp;
                            dr["ibno"] = ibno;
                            dr["txdt"] = txdt;
                            dr["txtime"] = txtime;
                            dr["occtp"] = occtp;
                            dr["occtp_old"] = occtp_old;
                            dr["kind"] = kind;
                            dr["currency"] = currency;
                            dr["orignamt"] = orignamt;
                            dr["ex_currency"] = ex_currency;
                            dr["rate"] = rate;
                            dr["ntamt"] = ntamt;
                            dr["status"] = status;
                            // bankaccno, bankname, can_cancel and apply_source are not read from
                            // this reply. Empty strings keep those columns filled, so the table
                            // has the same shape as the record tables.
                            dr["bankaccno"] = "";
                            dr["bankname"] = "";
                            dr["can_cancel"] = "";
                            dr["apply_source"] = "";

                            dt.Rows.Add(dr);
                        }
                        catch (Exception ex)
                        {
                            err = ex.ToString();
                            Logger.TraceLogFlush("mm查詢客戶國內出金紀錄 Parse Data Error:" + ex.Message);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm查詢客戶國內出金紀錄錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 執行國內出金作業
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="bankid"></param>
        /// <param name="bankaccno"></param>
        /// <param name="currency"></param>
        /// <param name="orignamt"></param>
        /// <param name="sign"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm執行國內出金作業(string acno, string company, string bankid, string bankaccno, string currency, string orignamt, string sign, out string status, out string err)
        {
            // Submits the request and reports the reply's status text. It returns true when rtn is
            // anything but "0". It returns false with both err and status set to that text when
            // rtn is "0".
            string processid = "twmarginout";
            string info = string.Empty;
            err = string.Empty;
            // status starts empty, so every path that fails before the status node is read returns
            // an empty status.
            status = string.Empty;
            mm取UK();
            try
            {
                // Arguments after out info fill the optional parameters by position: currency,
                // orignamt, bankid, bankaccno, applydate, serialno, swaptype, ex_currency, sign.
                // Here applydate, serialno, swaptype and ex_currency are empty, so inserting or
                // reordering a parameter in mm出金功能 would shift every value.
                mm出金功能(processid, acno, company, out info, currency, orignamt, bankid, bankaccno, string.Empty, string.Empty, string.Empty, string.Empty, sign);
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                // There is no empty-reply check. An empty info makes LoadXml throw, and the outer
                // catch returns false with the exception text in err.
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                System.Xml.XmlNode rtn = root.SelectSingleNode("rtn");
                // Both nodes are looked up before the branch and either can be null. A null rtn
                // throws on the test below and lands in the outer catch.
                System.Xml.XmlNode status_node = root.SelectSingleNode("status");
                if (rtn.InnerText == "0")
                {
                    // The inner try covers a refusal reply without a status element: err falls
                    // back to the fixed message and status stays empty.
                    try
                    {
                        err = status_node.InnerText;
                        status = status_node.InnerText;
                    }
                    catch (Exception)
                    {
                        err = "處理失敗";
                    }
                    return false;
                }
                else
                {
                    // The success path needs the status element too. Without it the InnerText
                    // access throws and the outer catch returns false.
                    status = status_node.InnerText;
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm執行國內出金作業錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            // true means only that rtn was not "0" and a status element existed; the status text
            // itself is passed through unread.
            return true;
        }

        /// <summary>
        /// 執行國內出金取消作業
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="applydate"></param>
        /// <param name="serialno"></param>
        /// <param name="currency"></param>
        /// <param name="orignamt"></param>
        /// <param name="sign"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm執行國內出金取消作業(string acno, string company, string applydate, string serialno, string currency, string orignamt, string sign, out string status, out string err)
        {
            // Same flow as the twmarginout request, with processid canceltwmarginout. The entry to
            // cancel is identified by applydate and serialno, and no bank fields are sent.
            string processid = "canceltwmarginout";
            string info = string.Empty;
            err = string.Empty;
            status = string.Empty;
            mm取UK();
            try
            {
                // applydate and serialno take the fifth and sixth optional positions; bankid and
                // bankaccno before them, and swaptype and ex_currency after them, are passed
                // empty.
                mm出金功能(processid, acno, company, out info, currency, orignamt, string.Empty, string.Empty, applydate, serialno, string.Empty, string.Empty, sign);
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                // As with the other action requests, an empty info fails here and is reported
                // through the outer catch.
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                System.Xml.XmlNode rtn = root.SelectSingleNode("rtn");
                System.Xml.XmlNode status_node = root.SelectSingleNode("status");
                // Only the exact text "0" counts as a refusal; any other rtn text, even an empty
                // one, leads to the success branch.
                if (rtn.InnerText == "0")
                {
                    try
                    {
                        err = status_node.InnerText;
                        status = status_node.InnerText;
                    }
                    catch (Exception)
                    {
                        // Fixed message used when the refusal carries no status element to report.
                        err = "處理失敗";
                    }
                    return false;
                }
                else
                {
                    // A missing status element on this path throws and turns the call into false
                    // through the outer catch.
                    status = status_node.InnerText;
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm執行國內出金取消作業錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            return true;
        }
        #endregion

        #region 國外出金相關

        /// <summary>
        /// 查詢客戶國外約定出金銀行帳號
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="dt"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm查詢客戶國外約定出金銀行帳號(string acno, string company, out System.Data.DataTable dt, out string err)
        {
            // Same parsing as the twbankinfo query, with processid frbankinfo: one row per <cur>
            // under the root, and the reply's status text as err when rtn is "0".
            string processid = "frbankinfo";
            string info = string.Empty;
            err = string.Empty;
            dt = null;
            mm取UK();
            try
            {
                mm出金功能(processid, acno, company, out info);
                // An empty reply, which is what mm出金功能 leaves after a failed post, is stopped
                // before LoadXml.
                if (info == string.Empty)
                {
                    err = "處理失敗";
                    return false;
                }
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                if (root.SelectSingleNode("rtn").InnerText == "0")
                {
                    // If a refusal has no status element, the InnerText access throws and the
                    // outer catch replaces err with the exception text.
                    err = root.SelectSingleNode("status").InnerText;
                    return false;
                }
                else
                {
                    //取出明細
                    dt = new System.Data.DataTable(processid);
                    dt.Columns.Add("bank_id", typeof(string));
                    dt.Columns.Add("bank_accno", typeof(string));
                    dt.Columns.Add("bank_name", typeof(string));
                    dt.Columns.Add("currency", typeof(string));
                    // No <cur> entries give an empty table and true.
                    System.Xml.XmlNodeList curs = root.SelectNodes("cur");
                    for (int i = 0; i < curs.Count; i++)
                    {
                        try
                        {
                            System.Data.DataRow dr = dt.NewRow();
                            string bank_id = curs[i].SelectSingleNode("bank_id").InnerText;
                            string bank_accno = curs[i].SelectSingleNode("bank_accno").InnerText;
                            string bank_name = curs[i].SelectSingleNode("bank_name").InnerText;
                            string currency = curs[i].SelectSingleNode("currency").InnerText;

                            dr["bank_id"] = bank_id;
                            dr["bank_accno"] = bank_accno;
                            dr["bank_name"] = bank_name;
                            dr["currency"] = currency;

                            // Rows are added only after all four values were read, so a failing
                            // entry adds nothing.
                            dt.Rows.Add(dr);
                        }
                        catch (Exception ex)
                        {
                            err = ex.ToString();
                            Logger.TraceLogFlush("mm查詢客戶國外約定出金銀行帳號 Parse Data Error:" + ex.Message);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm查詢客戶國外約定出金銀行帳號錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 查詢客戶國外可轉出金額
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="dt"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm查詢客戶國外可轉出金額(string acno, string company, out System.Data.DataTable dt, out string err)
        {
            // Builds the same table as the twfbscus query, with processid frfbscus. There is no
            // empty-reply check, so an empty info fails in LoadXml and comes back as false with
            // the exception text in err.
            string processid = "frfbscus";
            string info = string.Empty;
            err = string.Empty;
            dt = null;
            mm取UK();
            try
            {
                mm出金功能(processid, acno, company, out info);
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                if (root.SelectSingleNode("rtn").InnerText == "0")
                {
                    // A refusal gets the fixed message, and dt stays null.
                    err = "處理失敗";
                    return false;
                }
                else
                {
                    //取出明細
                    dt = new System.Data.DataTable(processid);
                    dt.Columns.Add("curr", typeof(string));
                    dt.Columns.Add("tmexcess", typeof(string));
                    dt.Columns.Add("rate", typeof(string));
                    dt.Columns.Add("netequity", typeof(string));
                    dt.Columns.Add("caltime", typeof(string));
                    dt.Columns.Add("ntexcess", typeof(string));
                    dt.Columns.Add("maxntexcess", typeof(string));
                    dt.Columns.Add("ntnetequity", typeof(string));
                    System.Xml.XmlNodeList currencys = root.SelectNodes("currency");
                    // These totals are read before the loop and outside its try. A missing one
                    // aborts through the outer catch and leaves dt as an empty table.
                    string caltime = root.SelectSingleNode("caltime").InnerText;
                    string ntexcess = root.SelectSingleNode("ntexcess").InnerText;
                    string maxntexcess = root.SelectSingleNode("maxntexcess").InnerText;
                    string ntnetequity = root.SelectSingleNode("ntnetequity").InnerText;
                    // One row per <currency> child; each row repeats the four totals read above.
                    for (int i = 0; i < currencys.Count; i++)
                    {
                        try
                        {
                            System.Data.DataRow dr = dt.NewRow();
                            string curr = currencys[i].SelectSingleNode("curr").InnerText;
                            string tmexcess = currencys[i].SelectSingleNode("tmexcess").InnerText;
                            string rate = currencys[i].SelectSingleNode("rate").InnerText;
                            string netequity = currencys[i].SelectSingleNode("netequity").InnerText;

                            dr["curr"] = curr;
                            dr["tmexcess"] = tmexcess;
                            dr["rate"] = rate;
                            dr["netequity"] = netequity;

                            // The same four totals are written onto every row.
                            dr["caltime"] = caltime;
                            dr["ntexcess"] = ntexcess;
                            dr["maxntexcess"] = maxntexcess;
                            dr["ntnetequity"] = ntnetequity;

                            dt.Rows.Add(dr);
                        }
                        catch (Exception ex)
                        {
                            err = ex.ToString();
                            Logger.TraceLogFlush("mm查詢客戶國外可轉出金額 Parse Data Error:" + ex.Message);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm查詢客戶國外可轉出金額錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 查詢客戶國外出金紀錄
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="dt"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm查詢客戶國外出金紀錄(string acno, string company, out System.Data.DataTable dt, out string err)
        {
            // Same twenty-column parse as the gettwmarginoutdata query, for processid
            // getfrmarginoutdata. All children, including bankaccno, bankname, can_cancel and
            // apply_source, are required on each <intabf>.
            string processid = "getfrmarginoutdata";
            string info = string.Empty;
            err = string.Empty;
            dt = null;
            mm取UK();
            try
            {
                mm出金功能(processid, acno, company, out info);
                if (info == string.Empty)
                {
                    err = "處理失敗";
                    return false;
                }
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                // A refusal gets the fixed message, and dt stays null.
                if (root.SelectSingleNode("rtn").InnerText == "0")
                {
                    err = "處理失敗";
                    return false;
                }
                else
                {
                    //取出明細
                    dt = new System.Data.DataTable(processid);
                    dt.Columns.Add("source", typeof(string));
                    dt.Columns.Add("seqno", typeof(string));
                    dt.Columns.Add("actno", typeof(string));
                    dt.Columns.Add("company", typeof(string));
                    dt.Columns.Add("ibno", typeof(string));
                    dt.Columns.Add("txdt", typeof(string));
                    dt.Columns.Add("txtime", typeof(string));
                    dt.Columns.Add("occtp", typeof(string));
                    dt.Columns.Add("occtp_old", typeof(string));
                    dt.Columns.Add("kind", typeof(string));
                    dt.Columns.Add("currency", typeof(string));
                    dt.Columns.Add("orignamt", typeof(string));
                    dt.Columns.Add("ex_currency", typeof(string));
                    dt.Columns.Add("rate", typeof(string));
                    dt.Columns.Add("ntamt", typeof(string));
                    dt.Columns.Add("status", typeof(string));
                    dt.Columns.Add("bankaccno", typeof(string));
                    dt.Columns.Add("bankname", typeof(string));
                    dt.Columns.Add("can_cancel", typeof(string));
                    dt.Columns.Add("apply_source", typeof(string));
                    // Only direct <intabf> children of the root are read; zero entries give an
                    // empty table and true.
                    System.Xml.XmlNodeList intabfs = root.SelectNodes("intabf");
                    for (int i = 0; i < intabfs.Count; i++)
                    {
                        try
                        {
                            // Any missing child of this entry throws and ends the call with false,
                            // with earlier rows kept in dt.
                            System.Data.DataRow dr = dt.NewRow();
                            string source = intabfs[i].SelectSingleNode("source").InnerText;
                            string seqno = intabfs[i].SelectSingleNode("seqno").InnerText;
                            string actno = intabfs[i].SelectSingleNode("actno").InnerText;
                            string comp = intabfs[i].SelectSingleNode("company").InnerText;
                            string ibno = intabfs[i].SelectSingleNode("ibno").InnerText;
                            string txdt = intabfs[i].SelectSingleNode("txdt").InnerText;
                            string txtime = intabfs[i].SelectSingleNode("txtime").InnerText;
                            string occtp = intabfs[i].SelectSingleNode("occtp").InnerText;
                            string occtp_old = intabfs[i].SelectSingleNode("occtp_old").InnerText;
                            string kind = intabfs[i].SelectSingleNode("kind").InnerText;
                            string currency = intabfs[i].SelectSingleNode("currency").InnerText;
                            string orignamt = intabfs[i].SelectSingleNode("orignamt").InnerText;
                            string ex_currency = intabfs[i].SelectSingleNode("ex_currency").InnerText;
                            string rate = intabfs[i].SelectSingleNode("rate").InnerText;
                            string ntamt = intabfs[i].SelectSingleNode("ntamt").InnerText;
                            string status = intabfs[i].SelectSingleNode("status").InnerText;
                            string bankaccno = intabfs[i].SelectSingleNode("bankaccno").InnerText;
                            string bankname = intabfs[i].SelectSingleNode("bankname").InnerText;
                            string can_cancel = intabfs[i].SelectSingleNode("can_cancel").InnerText;
                            string apply_source = intabfs[i].SelectSingleNode("apply_source").InnerText;

                            dr["source"] = source;
                            dr["seqno"] = seqno;
                            dr["actno"] = actno;
                            dr["company"] = comp;
                            dr["ibno"] = ibno;
                            dr["txdt"] = txdt;
                            dr["txtime"] = txtime;
                            dr["occtp"] = occtp;
                            dr["occtp_old"] = occtp_old;
                            dr["kind"] = kind;
                            dr["currency"] = currency;
                            dr["orignamt"] = orignamt;
                            dr["ex_currency"] = ex_currency;
                            dr["rate"] = rate;
                            dr["ntamt"] = ntamt;
                            dr["status"] = status;
                            dr["bankaccno"] = bankaccno;
                            dr["bankname"] = bankname;
                            dr["can_cancel"] = can_cancel;
                            dr["apply_source"] = apply_source;

                            // Rows keep the order of the reply's entries.
                            dt.Rows.Add(dr);
                        }
                        catch (Exception ex)
                        {
                            err = ex.ToString();
                            Logger.TraceLogFlush("mm查詢客戶國內出金紀錄 Parse Data Error:" + ex.Message);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm查詢客戶國內出金紀錄錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 查詢客戶國外換匯紀錄
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="dt"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm查詢客戶國外換匯紀錄(string acno, string company, out System.Data.DataTable dt, out string err)
        {
            // Reads sixteen children per <intabf>, with no source filter, and leaves the other
            // four columns empty. This is the same table shape the getmarginswapdata query
            // produces.
            string processid = "getfrexchangedata";
            string info = string.Empty;
            err = string.Empty;
            dt = null;
            mm取UK();
            try
            {
                mm出金功能(processid, acno, company, out info);
                if (info == string.Empty)
                {
                    err = "處理失敗";
                    return false;
                }
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                // A refusal gets the fixed message, and dt stays null.
                if (root.SelectSingleNode("rtn").InnerText == "0")
                {
                    err = "處理失敗";
                    return false;
                }
                else
                {
                    //取出明細
                    dt = new System.Data.DataTable(processid);
                    dt.Columns.Add("source", typeof(string));
                    dt.Columns.Add("seqno", typeof(string));
                    dt.Columns.Add("actno", typeof(string));
                    dt.Columns.Add("company", typeof(string));
                    dt.Columns.Add("ibno", typeof(string));
                    dt.Columns.Add("txdt", typeof(string));
                    dt.Columns.Add("txtime", typeof(string));
                    dt.Columns.Add("occtp", typeof(string));
                    dt.Columns.Add("occtp_old", typeof(string));
                    dt.Columns.Add("kind", typeof(string));
                    dt.Columns.Add("currency", typeof(string));
                    dt.Columns.Add("orignamt", typeof(string));
                    dt.Columns.Add("ex_currency", typeof(string));
                    dt.Columns.Add("rate", typeof(string));
                    dt.Columns.Add("ntamt", typeof(string));
                    dt.Columns.Add("status", typeof(string));
                    dt.Columns.Add("bankaccno", typeof(string));
                    dt.Columns.Add("bankname", typeof(string));
                    dt.Columns.Add("can_cancel", typeof(string));
                    dt.Columns.Add("apply_source", typeof(string));
                    // Every direct <intabf> child becomes a row, whatever its source value.
                    System.Xml.XmlNodeList intabfs = root.SelectNodes("intabf");
                    for (int i = 0; i < intabfs.Count; i++)
                    {
                        try
                        {
                            // An entry missing any of the sixteen children read below throws, and
                            // the call returns false with the rows added so far.
                            System.Data.DataRow dr = dt.NewRow();
                            string source = intabfs[i].SelectSingleNode("source").InnerText;
                            string seqno = intabfs[i].SelectSingleNode("seqno").InnerText;
                            string actno = intabfs[i].SelectSingleNode("actno").InnerText;
                            string comp = intabfs[i].SelectSingleNode("company").InnerText;
                            string ibno = intabfs[i].SelectSingleNode("ibno").InnerText;
                            string txdt = intabfs[i].SelectSingleNode("txdt").InnerText;
                            string txtime = intabfs[i].SelectSingleNode("txtime").InnerText;
                            string occtp = intabfs[i].SelectSingleNode("occtp").InnerText;
                            string occtp_old = intabfs[i].SelectSingleNode("occtp_old").InnerText;
                            string kind = intabfs[i].SelectSingleNode("kind").InnerText;
                            string currency = intabfs[i].SelectSingleNode("currency").InnerText;
                            string orignamt = intabfs[i].SelectSingleNode("orignamt").InnerText;
                            string ex_currency = intabfs[i].SelectSingleNode("ex_currency").InnerText;
                            string rate = intabfs[i].SelectSingleNode("rate").InnerText;
                            string ntamt = intabfs[i].SelectSingleNode("ntamt").InnerText;
                            string status = intabfs[i].SelectSingleNode("status").InnerText;

                            dr["source"] = source;
                            dr["seqno"] = seqno;
                            dr["actno"] = actno;
                            dr["company"] = comp;
                            dr["ibno"] = ibno;
                            dr["txdt"] = txdt;
                            dr["txtime"] = txtime;
                            dr["occtp"] = occtp;
                            dr["occtp_old"] = occtp_old;
                            dr["kind"] = kind;
                            dr["currency"] = currency;
                            dr["orignamt"] = orignamt;
                            dr["ex_currency"] = ex_currency;
                            dr["rate"] = rate;
                            dr["ntamt"] = ntamt;
                            dr["status"] = status;
                            // These four columns are not read from this reply and are filled with
                            // empty strings so the column set matches the record tables.
                            dr["bankaccno"] = "";
                            dr["bankname"] = "";
                            dr["can_cancel"] = "";
                            dr["apply_source"] = "";

                            dt.Rows.Add(dr);
                        }
                        catch (Exception ex)
                        {
                            err = ex.ToString();
                            Logger.TraceLogFlush("mm查詢客戶國內出金紀錄 Parse Data Error:" + ex.Message);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm查詢客戶國內出金紀錄錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 執行國外出金作業
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="bankid"></param>
        /// <param name="bankaccno"></param>
        /// <param name="currency"></param>
        /// <param name="orignamt"></param>
        /// <param name="ex_currency"></param>
        /// <param name="sign"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm執行國外出金作業(string acno, string company, string bankid, string bankaccno, string currency, string orignamt, string ex_currency, string sign, out string status, out string err)
        {
            // Submits the frmarginout request. ex_currency is the eighth optional argument, and in
            // this layout it is written into the body, while the twmarginout layout leaves it
            // empty.
            string processid = "frmarginout";
            string info = string.Empty;
            err = string.Empty;
            status = string.Empty;
            mm取UK();
            try
            {
                // Positional optional arguments: currency, orignamt, bankid, bankaccno, then
                // applydate, serialno and swaptype empty, then ex_currency and sign.
                mm出金功能(processid, acno, company, out info, currency, orignamt, bankid, bankaccno, string.Empty, string.Empty, string.Empty, ex_currency, sign);
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                // An empty info makes LoadXml throw, and the outer catch returns false with the
                // exception text in err.
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                System.Xml.XmlNode rtn = root.SelectSingleNode("rtn");
                System.Xml.XmlNode status_node = root.SelectSingleNode("status");
                // Only the exact text "0" is a refusal. The refusal's status text goes to both err
                // and status, or err gets the fixed message when no status element exists.
                if (rtn.InnerText == "0")
                {
                    try
                    {
                        err = status_node.InnerText;
                        status = status_node.InnerText;
                    }
                    catch (Exception)
                    {
                        err = "處理失敗";
                    }
                    return false;
                }
                else
                {
                    // The success path reads the same status element; if it is absent, the outer
                    // catch returns false.
                    status = status_node.InnerText;
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm執行國外出金作業錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            return true;
        }

        #endregion

        #region 換匯作業

        /// <summary>
        /// 執行國內外轉匯作業
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="currency"></param>
        /// <param name="orignamt"></param>
        /// <param name="swaptype"></param>
        /// <param name="ex_currency"></param>
        /// <param name="sign"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm執行國內外轉匯作業(string acno, string company, string currency, string orignamt, string swaptype, string ex_currency, string sign, out string status, out string err)
        {
            // Posts a marginswap body with swaptype, both currencies and the amount, and no bank
            // fields. Result handling matches the other action methods: rtn "0" means false with
            // the status text, and anything else means true with the status text.
            string processid = "marginswap";
            string info = string.Empty;
            err = string.Empty;
            status = string.Empty;
            mm取UK();
            try
            {
                // swaptype takes the seventh optional position and ex_currency the eighth; bankid,
                // bankaccno, applydate and serialno are passed empty.
                mm出金功能(processid, acno, company, out info, currency, orignamt, string.Empty, string.Empty, string.Empty, string.Empty, swaptype, ex_currency, sign);
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                // An empty or malformed info fails here and is reported through the outer catch.
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                System.Xml.XmlNode rtn = root.SelectSingleNode("rtn");
                System.Xml.XmlNode status_node = root.SelectSingleNode("status");
                if (rtn.InnerText == "0")
                {
                    try
                    {
                        err = status_node.InnerText;
                        // err and status hold the same text on a refusal with a status element.
                        status = status_node.InnerText;
                    }
                    catch (Exception)
                    {
                        err = "處理失敗";
                    }
                    return false;
                }
                else
                {
                    // A success reply without a status element throws here and ends in the outer
                    // catch with false.
                    status = status_node.InnerText;
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm執行國內轉匯作業錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 執行國外純換匯作業
        /// </summary>
        /// <param name="acno"></param>
        /// <param name="company"></param>
        /// <param name="currency"></param>
        /// <param name="orignamt"></param>
        /// <param name="ex_currency"></param>
        /// <param name="sign"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool mm執行國外純換匯作業(string acno, string company, string currency, string orignamt, string ex_currency, string sign, out string status, out string err)
        {
            // Like the marginswap request without swaptype: currency, ex_currency and the amount
            // are sent with sign, and status and err follow the same rtn rule.
            string processid = "frexchange";
            string info = string.Empty;
            err = string.Empty;
            status = string.Empty;
            mm取UK();
            try
            {
                // Every optional position except currency, orignamt, ex_currency and sign is
                // passed empty, which selects the frexchange layout's fields.
                mm出金功能(processid, acno, company, out info, currency, orignamt, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, ex_currency, sign);
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(info);
                System.Xml.XmlElement root = xml.DocumentElement;
                System.Xml.XmlNode rtn = root.SelectSingleNode("rtn");
                System.Xml.XmlNode status_node = root.SelectSingleNode("status");
                // Only the exact text "0" counts as a refusal.
                if (rtn.InnerText == "0")
                {
                    try
                    {
                        err = status_node.InnerText;
                        status = status_node.InnerText;
                    }
                    catch (Exception)
                    {
                        // Fixed message used when a refusal reply has no status element; status
                        // then stays empty.
                        err = "處理失敗";
                    }
                    return false;
                }
                else
                {
                    // status is copied only on success; a missing element here throws and the
                    // outer catch returns false.
                    status = status_node.InnerText;
                }
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                Logger.TraceLogFlush("mm執行國外純換匯作業錯誤 " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
            return true;
        }

        #endregion
    }
}
