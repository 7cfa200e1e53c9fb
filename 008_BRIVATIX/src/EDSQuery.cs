/*
 * Fetches account data from remote query pages over HTTP and copies the XML replies into DataSet
 * tables and shared global state. This covers margins and profit, money flow, offset applications
 * and offsettable positions, closed offsets, order feedback and prior-day positions, plus the call
 * that submits an offset. The account query methods first call mm取B2BUK so that the static UK key,
 * kept per day in the ByServer store, is current. They then build one URL per account, parse the
 * data_item nodes and fill rows. Account lists come from the caller or from make_dic_acnt, which
 * rebuilds dic_acnt from Global.DsAccount, and most failures are logged through Logger rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace BRIVATIX
{
	/// <summary>
	/// 本類別主要處理凌群後台條到EDS來做查詢相關動作，內有多支function，以mm開頭
	/// </summary>
	public class EDSQuery
    {
        /// <summary>
        /// Process-wide key placed in every query URL as the UK parameter. Only the static methods
        /// mm取B2BUK and mm重取UK assign it; the instance query methods only read it.
        /// </summary>
        public static string UK = "";
        /// <summary>
        /// Day stamp, in yyyy/MM/dd form, that belongs to the key in UK. While it is an empty
        /// string, the next mm取B2BUK loads both values from the ByServer store before it decides
        /// whether to fetch.
        /// </summary>
        public static string UKDate = "";
        /// <summary>
        /// Accounts keyed by account number joined to sub-account, built by make_dic_acnt. It stays
        /// null until first built and is shared by the methods that query every account of the
        /// current trader.
        /// </summary>
        Dictionary<string, AccountDetail> dic_acnt = null;

        /// <summary>
        /// 台指權益下，帳號與剩餘保證金
        /// </summary>
        public static Dictionary<string, double> TWcanuseMarginList = new Dictionary<string, double>();

        /// <summary>
        /// 外期權益下，帳號與剩餘保證金
        /// </summary>
        public static Dictionary<string, double> FRcanuseMarginList = new Dictionary<string, double>();

        /// <summary>
        /// 記憶化用DICTIONARY
        /// </summary>
        public static Dictionary<string, KeyValuePair<string, string>> B2CUK_List = new Dictionary<string, KeyValuePair<string, string>>();
        
        /// <summary>
        /// 中台UK先戳的自然人UK
        /// </summary>
        public static void mm取B2BUK()
        {
            // Builds the login URL from the UKIP and UKGetString store values with channel=YT
            // before any freshness check, so both store values are read on every call, even when
            // no request is sent.
            HttpHelper hpUK = new HttpHelper();
            string sBUKIP = string.Format("{0}/FutureGLWeb/login/atmOnlineLogin.aspx?{1}&channel=YT", ByServer.GetEachTime("lib", "UKIP"), ByServer.GetEachTime("lib", "UKGetString"));
            // The store is read here only while UKDate is empty, which is the case on the first
            // call of the process. Later calls compare against the static values they already
            // hold.
            if (EDSQuery.UKDate == "")
            {
                EDSQuery.UKDate = ByServer.GetEachTime("lib", "UKDate");
                EDSQuery.UK = ByServer.GetEachTime("lib", "UK");
            }
            // A new key is fetched when none is held or when its stamp differs from today's date
            // string. The comparison is a plain string match on yyyy/MM/dd, so a key stamped on an
            // earlier day is refetched by the first call after midnight.
            if (EDSQuery.UK == "" || EDSQuery.UKDate != DateTime.Now.ToString("yyyy/MM/dd"))
            {
                hpUK.Url = sBUKIP;
                // Sends a GET with an empty argument to the login page. The regex then takes group
                // 1 of the first <UK>...</UK> match, which is the text between the tags.
                string s = hpUK.Get("");
                System.Text.RegularExpressions.Regex regUK = new System.Text.RegularExpressions.Regex("<UK>(.*)</UK>");
                // A reply without <UK> keeps the old key and stores nothing, so a later call asks again.
                if (regUK.IsMatch(s))
                {                    
                    EDSQuery.UK = regUK.Matches(s)[0].Groups[1].Value;
                    // The new key goes both to the static field and to the store together with
                    // today's stamp, so later readers of the store, including mm重取UK, see it.
                    ByServer.Set("lib", "UKDate", DateTime.Now.ToString("yyyy/MM/dd"));
                    ByServer.Set("lib", "UK", EDSQuery.UK);
                }
            }
        }

        public static void mm重取UK()
        {
            // Overwrites both static values with whatever the ByServer store holds now, without
            // sending any HTTP request. The next mm取B2BUK then judges freshness from these
            // reloaded values.
            EDSQuery.UKDate = ByServer.GetEachTime("lib", "UKDate");
            EDSQuery.UK = ByServer.GetEachTime("lib", "UK");
        }

        /// <summary>
        /// 中台UK先戳的自然人UK
        /// </summary>
        public static void mm取B2CUK(string account, string company, out string uk)
        {
            // uk starts empty so that every path assigns the out parameter. If the post below
            // fails, the caller gets the cached key, which may be empty or may belong to an
            // earlier day.
            uk = string.Empty;
            string sDate = string.Empty;
            HttpHelper hpUK = new HttpHelper();
            // Only the base address goes into the URL; the credentials travel in the POST body
            // built on the next line.
            string sBUKIP = string.Format("{0}/FutureGLWeb/login/atmOnlineLogin.aspx", ByServer.GetEachTime("lib", "UKIP"));
            // Form body for the per-account login. Only the trader password is URL-encoded, while
            // account, company, internet IP and channel type are inserted as they are, and acck is
            // fixed at 4.
            string sContent = string.Format("UserID={0}&Company={1}&userpsw={2}&xx={3}&channel={4}&acck=4", account, company, System.Web.HttpUtility.UrlEncode(Global.Trader.Pwd), Global.InternetIp, Global.ChanncelType);
            // The first request for an account seeds the memo from AccountUK, even when that
            // yields an empty key or an old day. Later requests read the memo only, so
            // AccountUK.Get is not called again for that account.
            if (B2CUK_List.ContainsKey(account) == false)
            {
                AccountUK.Get(account, out sDate, out uk);
                B2CUK_List.Add(account, new KeyValuePair<string, string>(sDate, uk));
                Logger.TraceLog(string.Format("[7303_5]GetB2CUK exist 1,{0},{1},{2}", account,sDate,uk));
            }
            else
            {
                sDate = B2CUK_List[account].Key;
                uk = B2CUK_List[account].Value;
                Logger.TraceLog(string.Format("[7303_5]GetB2CUK exist 2,{0},{1},{2}", account, sDate, uk));
            }

            // Same freshness rule as the shared key: an empty key, or a day other than today,
            // triggers a login post.
            if (uk == "" || sDate != DateTime.Now.ToString("yyyy/MM/dd"))
            {
                try
                {
                    hpUK.Url = sBUKIP;
                    // The request is encoded as Big5. The reply must contain <result>00</result>
                    // and a <UK> element before the memo and AccountUK are updated. Any other
                    // reply only writes a trace line and leaves the old key in place.
                    hpUK.Encode = System.Text.Encoding.GetEncoding("big5");
                    string s = hpUK.Post(sContent);
                    System.Text.RegularExpressions.Regex regB2C = new System.Text.RegularExpressions.Regex("<result>(.*)</result>");
                    System.Text.RegularExpressions.Regex regB2CUK = new System.Text.RegularExpressions.Regex("<UK>(.*)</UK>");
                    if (regB2C.IsMatch(s))
                    {
                        string sREs = regB2C.Matches(s)[0].Groups[1].Value;
                        if (sREs == "00")
                        {
                            if (regB2CUK.IsMatch(s))
                            {
                                System.Text.RegularExpressions.Match ss = regB2CUK.Matches(s)[0];
                                uk = ss.Groups[1].Value;
                                // Memo and persistent store are updated together, and the memo is
                                // stamped with today's date, so later calls on the same day skip
                                // the post.
                                B2CUK_List[account] = new KeyValuePair<string, string>(DateTime.Now.ToString("yyyy/MM/dd"), uk);
                                AccountUK.Set(account, uk);
                                Logger.TraceLog(string.Format("[7303_5]re 00 and set ui,{0},{1},{2},{3}", sREs, account,DateTime.Now.ToString("yyyy/MM/dd"), uk));
                            }
                            else
                            {
                                Logger.TraceLog(string.Format("[7303_5]re 00 and reg not match,{0},{1}", sREs, account));
                            }
                        }
                        else
                        {
                            Logger.TraceLog(string.Format("[7303_5]mm取B2CUK error:{0}, response:{1}", sREs, s));
                        }
                    }
                    else
                    {
                        Logger.TraceLog(string.Format("[7303_5]mm取B2CUK error:{0}", s));
                    }
                }
                catch (Exception e)
                {
                    // Network and parsing exceptions are only logged here, so uk keeps the cached
                    // value read above.
                    Logger.TraceLog(string.Format("mm取B2CUK exception:{0}, trace:{1}", e.Message, e.StackTrace));
                }
            }
        }

        /// <summary>
        /// Rebuilds dic_acnt from scratch out of the first table of Global.DsAccount, discarding
        /// any earlier list. The key is account followed by sales_id, so account 1234567 with
        /// sales_id 0000 gives 12345670000.
        /// </summary>
        public void make_dic_acnt()
        {
            dic_acnt = new Dictionary<string, AccountDetail>();
            foreach (DataRow one in Global.DsAccount.Tables[0].Rows)
            {
                AccountDetail info = new AccountDetail();
                info.brach = one["branch"].ToString();
                info.branch_full = one["branch_full"].ToString();
                info.account = one["account"].ToString();
                info.subAccount = one["sales_id"].ToString();
                // When two rows produce the same key, the first one is kept and later duplicates
                // are ignored.
                if (!dic_acnt.ContainsKey(info.account + info.subAccount))
                {
                    dic_acnt.Add(info.account + info.subAccount, info);
                }
            }
        }

        /// <summary>
        /// 2009-02-09 add 凌群後台凌群後台->外期->查帳號黑名單
        /// </summary>
        public void mm查帳號_外期交易所_外期商品黑名單()
        {
            // Returns without any request when the trader ID has five characters or fewer, or when
            // FunctionGroup is 測試. In both cases the two blacklist globals keep their current
            // values.
            if (Global.Trader.Id.Length <= 5)
            {
                return;
            }
            //v2.1.0板正式IP才開此功能
            if (Global.FunctionGroup == "測試")
            {
                return;
            }

            HttpHelper hpB2C = new HttpHelper();
            //中台Router服務IP
            string sB2CIP = string.Format("{0}/FutureGLWeb/login/atmOnlineLogin.aspx", ByServer.GetEachTime("lib", "UKIP"));
            // The credentials are sent in the query string of a GET, with channel NYF and acck 3;
            // only the password is URL-encoded.
            string sContent = string.Format("UserID={0}&userpsw={1}&xx={2}&channel=NYF&acck=3", Global.Trader.Id,System.Web.HttpUtility.UrlEncode(Global.Trader.Pwd), Global.InternetIp);
            string result = string.Empty;
            try
            {
                hpB2C.Url = sB2CIP + "?" + sContent;
                // Encoding.Default is the system's active code page. This differs from the UTF-8
                // used by the query pages further down.
                hpB2C.Encode = System.Text.Encoding.Default;
                result = hpB2C.Get("");;
                System.Xml.XmlDocument dataXml = new System.Xml.XmlDocument();
                dataXml.LoadXml(result);
                // Scans the acc children of the root in order and stops at the first one that has
                // both dsbQT and dsbQT_comno. If no node has both, the globals are left unchanged.
                System.Xml.XmlNodeList dataNodes = dataXml.DocumentElement.SelectNodes("acc"); ;
                for (int i = 0; i < dataNodes.Count; i++)
                {
                    if (dataNodes[i].SelectSingleNode("dsbQT") != null
                        && dataNodes[i].SelectSingleNode("dsbQT_comno") != null)
                    {
                        Global.外期交易所黑名單 = dataNodes[i].SelectSingleNode("dsbQT").InnerText;
                        Global.外期商品黑名單 = dataNodes[i].SelectSingleNode("dsbQT_comno").InnerText; ;
                        Logger.TraceLog("dsbQT:"+Global.外期交易所黑名單+"/dsbQT_comno:"+Global.外期商品黑名單);
                        break;
                    }
                }
                
            }
            catch (Exception e)
            {
                // A reply that is not well-formed XML also ends up here, after LoadXml throws; the
                // globals are then left untouched.
                Logger.TraceLog("mm查帳號_外期交易所_外期商品黑名單 " + sB2CIP + " " + e.ToString());
            }            
        }

        /// <summary>
         /// 2009-02-09 add 凌群後台->中台->查保證金資訊
         /// </summary>
         /// <param name="htAaccount"></param>
         /// <param name="table"></param>
         public void mm查中台(Dictionary<string, AccountDetail> htAaccount, DataTable table)
         {
             // The shared key is refreshed first because every URL built below embeds EDSQuery.UK.
             mm取B2BUK();
             HttpHelper hp = new HttpHelper();
             string result = "";
             // The base address comes from the 中台檢核帳務IP store entry, whereas the other queries in
             // this class read EDSQueryIP.
             string sMarginCheckEDSIP = ByServer.GetEachTime("lib", "中台檢核帳務IP");
             try
             {
                 foreach (KeyValuePair<string, AccountDetail> info in htAaccount)
                 {
                     // The whole method returns at the first entry whose trimmed sub-account is
                     // not exactly 0000, so entries after it in dictionary order are not queried
                     // at all.
                     if (info.Value.subAccount.Trim() != "0000" || info.Value.subAccount.Trim().Length != 4)
                         return;

                     // A sub-account equal to 0000 adds nothing to actno, so main accounts are
                     // sent as the bare account number. The query is fixed to type 1 and currency
                     // TWD.
                     hp.Url = sMarginCheckEDSIP + "/EDSQuery/xml_queryRCMargin.aspx?UK=" + EDSQuery.UK + "&branch=" + info.Value.brach + "&actno=" + info.Value.account + (info.Value.subAccount == "0000" ? "" : info.Value.subAccount) + "&company=" + info.Value.branch_full + "&type=1&currency=TWD";
                     hp.Encode = System.Text.Encoding.UTF8;
                     result = hp.Get("");

                     System.Xml.XmlDocument dataXml = new System.Xml.XmlDocument();
                     dataXml.LoadXml(result);
                     System.Xml.XmlNodeList dataNodes = dataXml.DocumentElement.SelectNodes("data_item");
                     for (int i = 0; i < dataNodes.Count; i++)
                     {
                         DataRow row = table.NewRow();
                         string acno_da = dataNodes[i].SelectSingleNode("ACC_GRP_AE").InnerText;

                         // An ACC_GRP_AE value longer than 7 characters is split by position. The
                         // first 7 characters give the account and the 4 starting at index 10 give
                         // the da_ae code, so 1234567xxx0001 gives 1234567 and 0001. Such a value
                         // needs at least 14 characters, or Substring throws into the outer catch.
                         if (acno_da.Length > 7)
                         {
                             row["rtn_account"] = acno_da.Substring(0, 7);
                             row["rtn_da_ae"] = acno_da.Substring(10, 4);
                         }
                         else
                         {
                             // Values of 7 characters or fewer fall back to the item's own actno,
                             // with 000 as the da_ae code.
                             row["rtn_account"] = dataNodes[i].SelectSingleNode("actno").InnerText;
                             row["rtn_da_ae"] = "000";
                         }

                         // Values are copied as raw text into the row. SUPPLEMENT_MARGIN feeds
                         // both margin and rtn_supplement_mrg. A missing element makes
                         // SelectSingleNode return null, and reading InnerText then throws and
                         // stops the remaining accounts.
                         row["rtn_risk_rate"] = dataNodes[i].SelectSingleNode("RISK_RATE").InnerText;
                         row["all_risk_rate"] = dataNodes[i].SelectSingleNode("RISK_RATE_TOT").InnerText;
                         row["rtn_equity"] = dataNodes[i].SelectSingleNode("EQUITY").InnerText;
                         row["rtn_currency"] = dataNodes[i].SelectSingleNode("CURRENCY").InnerText;
                         row["rtn_cash_forward"] = dataNodes[i].SelectSingleNode("CASH_FORWARD").InnerText;
                         row["commission"] = dataNodes[i].SelectSingleNode("COMMISSION1").InnerText;
                         row["rtn_balance"] = dataNodes[i].SelectSingleNode("BALANCE").InnerText;
                         row["margin"] = dataNodes[i].SelectSingleNode("SUPPLEMENT_MARGIN").InnerText;
                         row["equit_float_premium"] = dataNodes[i].SelectSingleNode("EQUITY_TOT").InnerText;
                         row["offset"] = dataNodes[i].SelectSingleNode("OFFSET_GL").InnerText;
                         row["rtn_supplement_mrg"] = dataNodes[i].SelectSingleNode("SUPPLEMENT_MARGIN").InnerText;
                         row["rtn_tax_rate"] = dataNodes[i].SelectSingleNode("TAX_RATE").InnerText;
                         row["rtn_float_margin"] = dataNodes[i].SelectSingleNode("FLOAT_MARGIN").InnerText;
                         row["im"] = dataNodes[i].SelectSingleNode("IM").InnerText;
                         row["mm"] = dataNodes[i].SelectSingleNode("MM").InnerText;
                         row["rtn_premium"] = dataNodes[i].SelectSingleNode("PREMIUM").InnerText;
                         row["rtn_order_premium"] = dataNodes[i].SelectSingleNode("ORDER_PREMIUM").InnerText;
                         row["rtn_call_margin"] = dataNodes[i].SelectSingleNode("CALL_MARGIN").InnerText;
                         row["rtn_covered_oim"] = dataNodes[i].SelectSingleNode("COV_ORDER").InnerText;
                         row["rtn_covered_im"] = dataNodes[i].SelectSingleNode("COV_MATCH").InnerText;
                         row["rtn_float_premium"] = dataNodes[i].SelectSingleNode("FLOAT_PREMIUM").InnerText;
                     }
                 }
             }
             catch (Exception e)
             {
                 // The log entry carries the last URL tried together with the exception, so the
                 // failing account can be found from the log.
                 Logger.TraceLogFlush("mm查中台 " + hp.Url + " " + e.ToString());
             }
         }

         /// <summary>
         /// 2009-02-09 add 凌群後台->凌群後台->客戶財務查詢
         /// </summary>
         /// <param name="htAaccount"></param>
         public void mm查凌群後台_客戶財務查詢(Dictionary<string, AccountDetail> htAaccount)
         { 
             // Runs the full finance query into a throw-away DataSet and ignores both totals. What
             // remains are its side effects on TWcanuseMarginList, Global.DsOIReportSum and the
             // quantity check.
             double da = 0;
             bool hasContract = false;
             DataSet dataSet = new DataSet();
             mm查凌群後台_客戶財務查詢(htAaccount, dataSet, out da, out hasContract);
         }

         /// <summary>
         /// Queries the multi-currency margin page for each account and turns every type 1
         /// data_item into a row of a new eq_table in dts. totalPremium returns the summed total
         /// value, and HasContract reports whether any TWD summary row had a positive Contract.
         /// </summary>
         public void mm查凌群後台_客戶財務查詢(Dictionary<string, AccountDetail> htAaccount, DataSet dts, out double totalPremium, out bool HasContract)
        {
            mm取B2BUK();
            // The table is created and added outside the try block. A dts that already holds a
            // table named eq_table therefore makes DataSet.Tables.Add throw DuplicateNameException
            // to the caller. Rows are later created through dts.Tables[0], so dts is expected to
            // start empty.
            DataTable table = new DataTable("eq_table");
            dts.Tables.Add(table);
            table.Columns.Add("rtn_branch", typeof(string));
            table.Columns.Add("rtn_account", typeof(string));
            table.Columns.Add("rtn_currency", typeof(string));
            table.Columns.Add("rtn_cash_forward", typeof(double));
            table.Columns.Add("rtn_cover_value", typeof(double));
            table.Columns.Add("rtn_deposit", typeof(double));
            table.Columns.Add("rtn_widhdrawal", typeof(double));
            table.Columns.Add("rtn_float_margin", typeof(double));
            table.Columns.Add("rtn_balance", typeof(double));
            table.Columns.Add("rtn_im", typeof(double));
            table.Columns.Add("rtn_mm", typeof(double));
            table.Columns.Add("rtn_canuse_margin", typeof(double));
            table.Columns.Add("rtn_premium", typeof(double));
            table.Columns.Add("rtn_risk_rate", typeof(double));
            table.Columns.Add("rtn_equity", typeof(double));
            table.Columns.Add("rtn_call_margin", typeof(double));
            table.Columns.Add("rtn_offset_gl", typeof(double));
            table.Columns.Add("rtn_open_gl", typeof(double));
            table.Columns.Add("rtn_commission", typeof(double));
            table.Columns.Add("rtn_im_yen", typeof(double));
            table.Columns.Add("rtn_base_margin", typeof(double));
            table.Columns.Add("rtn_unrel", typeof(double));
            table.Columns.Add("rtn_vat", typeof(double));
            table.Columns.Add("rtn_clear_fee", typeof(double));
            table.Columns.Add("rtn_tax_rate", typeof(double));
            table.Columns.Add("rtn_margin_order", typeof(double));
            table.Columns.Add("rtn_swap_gl", typeof(double));
            table.Columns.Add("rtn_supplement_mrg", typeof(double));
            table.Columns.Add("rtn_update_time", typeof(string));
            table.Columns.Add("rtn_option_im", typeof(double));
            table.Columns.Add("rtn_option_mm", typeof(double));
            table.Columns.Add("rtn_float_premium", typeof(double));
            table.Columns.Add("rtn_order_im", typeof(double));
            table.Columns.Add("rtn_loption", typeof(double));
            table.Columns.Add("rtn_soption", typeof(double));
            table.Columns.Add("rtn_other_exp", typeof(double));
            table.Columns.Add("rtn_float_unrel", typeof(double));
            table.Columns.Add("rtn_open_gl_yes", typeof(double));
            table.Columns.Add("rtn_order_premium", typeof(double));
            table.Columns.Add("rtn_full_im", typeof(double));
            table.Columns.Add("rtn_full_mm", typeof(double));
            table.Columns.Add("rtn_commissionl", typeof(double));
            table.Columns.Add("rtn_host_id", typeof(string));
            table.Columns.Add("rtn_margin_call_count", typeof(double));
            table.Columns.Add("rtn_nonstk_margin", typeof(double));
            table.Columns.Add("rtn_com_1", typeof(double));
            table.Columns.Add("rtn_bond_amt", typeof(double));
            table.Columns.Add("rtn_nobond_amt", typeof(double));
            table.Columns.Add("rtn_bond_margin", typeof(double));
            table.Columns.Add("rtn_covered_im", typeof(double));
            table.Columns.Add("rtn_covered_oim", typeof(double));
            table.Columns.Add("rtn_reduce_im", typeof(double));
            table.Columns.Add("rtn_reduce_mm", typeof(double));
            table.Columns.Add("offset", typeof(double));
            table.Columns.Add("withdrawal", typeof(double));
            table.Columns.Add("im", typeof(double));
            table.Columns.Add("margin", typeof(double));
            table.Columns.Add("equit_float_premium", typeof(double));
            table.Columns.Add("all_risk_rate", typeof(double));
            table.Columns.Add("commission", typeof(double));
            table.Columns.Add("mm", typeof(double));
            table.Columns.Add("all_full_im", typeof(double));
            table.Columns.Add("rtn_da_ae", typeof(string));
            table.Columns.Add("account_name", typeof(string));
            // Deposit and Contract are int columns. They are filled only from the summary table
            // when its Contract is positive, and otherwise stay DBNull.
            table.Columns.Add("Deposit", typeof(int));
            table.Columns.Add("Contract", typeof(int));
            table.Columns.Add("TodayProfit", typeof(double));
            table.Columns.Add("TodayProfit%", typeof(double));
            table.Columns.Add("TotalProfit", typeof(double));
            table.Columns.Add("TotalProfit%", typeof(double));
            table.Columns.Add("rtn_equity_mm", typeof(double));
            table.Columns.Add("exrate", typeof(double));
            table.Columns.Add("daytrade_risk", typeof(double));
            table.Columns.Add("covered_left", typeof(double));
            table.Columns.Add("y_total_value", typeof(double));
            //一般客戶：0，最佳方案客戶：1，最佳方案做過大小台轉換的客戶：-1
            table.Columns.Add("best_flag", typeof(int));
            //即時損益
            table.Columns.Add("gl_today", typeof(double));


            HttpHelper hp = new HttpHelper();
            string result = "";
            string sMarginCheckEDSIP = ByServer.GetEachTime("lib", "EDSQueryIP");
            // The totals start at zero and grow account by account. If an exception stops the
            // loop, the caller still receives the partial values reached so far.
            totalPremium = 0;
            HasContract = false;

            try
            {
                foreach (KeyValuePair<string, AccountDetail> info in htAaccount)
                {
                    // actno is the account followed by the sub-account unless the sub-account is
                    // 0000, so 1234567 with 0001 is sent as 12345670001.
                    hp.Url = sMarginCheckEDSIP + "/EDSQuery/xml_queryMultiCurrMargin.aspx?UK=" + EDSQuery.UK + "&branch=" + info.Value.brach + "&actno=" + info.Value.account + (info.Value.subAccount == "0000" ? "" : info.Value.subAccount) + "&company=" + info.Value.branch_full;
                    hp.Encode = System.Text.Encoding.UTF8;
                    result = hp.Get("");

                    System.Xml.XmlDocument dataXml = new System.Xml.XmlDocument();
                    dataXml.LoadXml(result);
                    System.Xml.XmlElement dataItem = dataXml.DocumentElement;
                    System.Xml.XmlNodeList dataNodes = dataItem.SelectNodes("data_item");
                    for (int i = 0; i < dataNodes.Count; i++)
                    {
                        // Only items whose type element is 1 become rows. An item without a type
                        // element throws and ends the query for every remaining account.
                        if (dataNodes[i].SelectSingleNode("type").InnerText != "1")
                               continue;
                        DataRow row = dts.Tables[0].NewRow();
                        row["rtn_branch"] = info.Value.brach;
                        // The account comes from the root element's actno, cut to its first 7
                        // characters, so any suffix returned by the server is dropped. The
                        // sub-account stored in rtn_da_ae is the caller's.
                        row["rtn_account"] = dataItem.SelectSingleNode("actno").InnerText.Substring(0, 7);
                        row["rtn_da_ae"] = info.Value.subAccount;
                        row["rtn_currency"] = dataNodes[i].SelectSingleNode("currency").InnerText;

                        // Numeric fields pass through lib.ConvertSafe<double>. Several names
                        // change on the way: accounting becomes withdrawal, total_value becomes
                        // equit_float_premium, grantal becomes offset, increase_im becomes
                        // rtn_supplement_mrg and canuse_premium becomes margin.
                        row["rtn_equity"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("equity").InnerText);
                        row["all_full_im"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("all_full_im").InnerText);
                        row["rtn_canuse_margin"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("canuse_margin").InnerText);
                        row["rtn_risk_rate"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("risk_rate").InnerText);
                        row["all_risk_rate"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("all_risk_rate").InnerText);
                        row["rtn_cash_forward"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("cash_forward").InnerText);
                        row["rtn_open_gl_yes"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("open_gl_yes").InnerText);
                        row["rtn_update_time"] = dataNodes[i].SelectSingleNode("update_time").InnerText;
                        row["withdrawal"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("accounting").InnerText);
                        row["rtn_float_margin"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("float_margin").InnerText);
                        row["rtn_float_premium"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("float_premium").InnerText);
                        row["commission"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("commission_all").InnerText);
                        row["equit_float_premium"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("total_value").InnerText);
                        row["rtn_tax_rate"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("tax_rate").InnerText);
                        row["im"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("all_im").InnerText);
                        row["rtn_call_margin"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("call_margin").InnerText);
                        row["offset"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("grantal").InnerText);
                        row["mm"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("all_mm").InnerText);
                        row["rtn_order_im"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("order_im").InnerText);
                        row["rtn_premium"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("premium").InnerText);
                        row["rtn_order_premium"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("order_premium").InnerText);
                        row["rtn_balance"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("balance").InnerText);
                        row["margin"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("canuse_premium").InnerText);
                        // Keeps the latest canuse_premium per account for later readers of
                        // TWcanuseMarginList. When an account has several type 1 items, the one
                        // read last overwrites the others, whatever its currency.
                        if (!TWcanuseMarginList.ContainsKey(row["rtn_account"].ToString()))
                        {
                            TWcanuseMarginList.Add(row["rtn_account"].ToString(), lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("canuse_premium").InnerText));
                        }
                        else
                        {
                            TWcanuseMarginList[row["rtn_account"].ToString()] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("canuse_premium").InnerText);
                        }

                        row["rtn_covered_oim"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("covered_oim").InnerText);
                        row["rtn_bond_amt"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("bond_amt").InnerText);
                        row["rtn_nobond_amt"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("nobond_amt").InnerText);
                        row["rtn_bond_margin"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("bond_margin").InnerText);
                        row["rtn_covered_im"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("covered_im").InnerText);
                        row["rtn_reduce_im"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("reduce_im").InnerText);
                        row["rtn_supplement_mrg"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("increase_im").InnerText);
                        row["rtn_cover_value"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("covered_left").InnerText);
                        row["y_total_value"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("y_total_value").InnerText);
                        row["exrate"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("rate").InnerText);
                        row["best_flag"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("best_flag").InnerText);
                        row["rtn_loption"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("loption").InnerText);
                        row["rtn_soption"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("soption").InnerText);
                        row["gl_today"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("gl_today").InnerText);

                        // Equity minus maintenance margin; for example, equity 500000 and mm
                        // 120000 give 380000.
                        row["rtn_equity_mm"] = Convert.ToDouble(row["rtn_equity"]) - Convert.ToDouble(row["mm"]);

                        bool sub_flag = false;
                        // Rows.Find needs a primary key of (account, sub-account) on the account
                        // table. A match supplies the display name and the sub_flag.
                        DataRow subrow = Global.DsAccount.Tables[0].Rows.Find(new object[] { row["rtn_account"], row["rtn_da_ae"] });

                        if (subrow != null)
                        {
                            // The name is the Display text before its last hyphen, so ABC-0000
                            // gives ABC. A Display without a hyphen makes LastIndexOf return -1
                            // and Substring throw, which ends the query in the outer catch.
                            row["account_name"] = subrow["Display"].ToString().Substring(0, subrow["Display"].ToString().LastIndexOf("-"));
                            // sub_flag is true only when the trimmed value is Y.
                            sub_flag = subrow["sub_flag"].ToString().Trim() == "Y" ? true : false; ;
                        }

                        // The summary data set is created on demand, because the TWD branch below
                        // looks rows up in it.
                        if (Global.DsOIReportSum == null)
                        {
                            DataSetSum.CreateDataSetOIReportSum();
                        }

                        // TWD rows are matched against the summary table. Other currencies use the
                        // simpler profit rule in the else branch.
                        if (row["rtn_currency"].ToString() == "TWD")
                        {
                            DataRow subrow_sum = Global.DsOIReportSum.Tables[0].Rows.Find(new object[] { row["rtn_account"], row["rtn_da_ae"] });

                            if (subrow_sum != null)
                            {
                                // A non-zero other_comm_exp is subtracted from the commission,
                                // with both sides converted to int first; for example, 350 minus
                                // 50 stores 300.
                                if (Convert.ToInt32(subrow_sum["other_comm_exp"]) != 0)
                                {
                                    row["commission"] = Convert.ToInt32(row["commission"]) - Convert.ToInt32(subrow_sum["other_comm_exp"]);        
                                }
                                    // A sub-flagged account whose summary trader is 0000 reports
                                    // zero profit for the day. Otherwise profit is total value
                                    // plus other_comm_exp, minus today's money flow, minus the
                                    // previous account value: 1,000,000 + 200 - 50,000 - 900,000 =
                                    // 50,200.
                                    if (sub_flag && subrow_sum["trader"].ToString().Trim() == "0000")
                                    {
                                        row["TodayProfit"] = 0;
                                    }
                                    else
                                    {
                                        row["TodayProfit"] = Convert.ToDouble(row["equit_float_premium"])
                                                                + Convert.ToInt32(subrow_sum["other_comm_exp"])
                                                                - Convert.ToDouble(row["withdrawal"])
                                                                - Convert.ToDouble(subrow_sum["prev_account_value"]);
                                    }
                                // Only TWD rows that have a summary row add to totalPremium, and
                                // they add at face value.
                                totalPremium = totalPremium + Convert.ToDouble(row["equit_float_premium"]);
                                // A DBNull or non-positive Contract leaves Deposit, Contract and
                                // the percentage columns empty and HasContract unchanged.
                                if (subrow_sum["Contract"] != System.DBNull.Value && (int)subrow_sum["Contract"] > 0 )
                                {
                                    HasContract = true;
                                    row["Deposit"] = (int)subrow_sum["Deposit"];
                                    row["Contract"] = (int)subrow_sum["Contract"];
                                    // Both percentages are relative to Contract. With TodayProfit
                                    // 50,200 and Contract 500,000, TodayProfit% is 10.04.
                                    // TotalProfit is total value plus Deposit minus Contract, for
                                    // example 1,000,000 + 100,000 - 500,000 = 600,000, which gives
                                    // a TotalProfit% of 120.
                                    row["TodayProfit%"] = (Convert.ToDouble(row["TodayProfit"]) * 100) / (int)subrow_sum["Contract"];
                                    row["TotalProfit"] = Convert.ToDouble(row["equit_float_premium"]) + (int)subrow_sum["Deposit"] - (int)subrow_sum["Contract"];
                                    row["TotalProfit%"] = (Convert.ToDouble(row["TotalProfit"]) * 100) / (int)subrow_sum["Contract"];
                                }
                                // Today's money flow is written into the summary row before
                                // UpdateSum recalculates that row. A failure there is logged on
                                // its own and does not stop the loop.
                                subrow_sum["money_flow"] = row["withdrawal"];
                                try
                                {
                                    OIReport.UpdateSum(subrow_sum["account"].ToString(), subrow_sum["trader"].ToString(), false, false);
                                }
                                catch (Exception e2)
                                {
                                    Logger.TraceLogFlush("mm查凌群後台_客戶財務查詢 UpdateSum " + hp.Url + " " + e2.ToString());
                                }
                            }
                        }
                        else
                        {
                            // Non-TWD profit is total value minus money flow minus cash_forward,
                            // for example 20,000 - 1,000 - 18,000 = 1,000.
                            row["TodayProfit"] = Convert.ToDouble(row["equit_float_premium"])
                                                   - Convert.ToDouble(row["withdrawal"])
                                                   - Convert.ToDouble(row["rtn_cash_forward"]);

                            // TryGetValue resets exrate to 0 when the currency is not in
                            // Global.ExchangeRate, so such a row adds nothing to totalPremium.
                            // With a rate of 30, a total value of 1,000 adds 30,000.
                            double exrate = 1;
                            Global.ExchangeRate.TryGetValue(row["rtn_currency"].ToString(), out exrate);
                            totalPremium = totalPremium + lib.ConvertSafe<double>(row["equit_float_premium"]) * exrate;
                        }
                        // The row is added only after every lookup has succeeded, so an exception
                        // in the middle of a row leaves no partial row behind.
                        dts.Tables[0].Rows.Add(row);
                    }
                }
                // After all accounts are read, the TWD row with the largest total value is passed
                // to UpdateQtyCheck as a whole number. Convert.ToInt64 rounds, so 1,234,567.6
                // becomes 1,234,568. With no TWD rows the check is not called.
                DataRow[] rows = dts.Tables[0].Select("rtn_currency = 'TWD'", "equit_float_premium DESC");
                if (rows.Length > 0)
                {
                    DataSetSum.UpdateQtyCheck(Convert.ToInt64(rows[0]["equit_float_premium"]));
                }
            }
            catch (Exception e)
            {
                Logger.TraceLogFlush("mm查凌群後台_客戶財務查詢 " + hp.Url + " " + e.ToString());
            }            
        }

        /// <summary>
         /// 2009-02-09 add 凌群後台->凌群後台->客戶財務查詢
         /// </summary>
         /// <param name="dts"></param>
         public void mm查凌群後台_客戶財務查詢_更新moneyflow(DataSet dts)
         {
             // Refreshes the key and then builds a five-column eq_table in dts. As in the finance
             // query, dts must not already hold an eq_table, and rows go to dts.Tables[0].
             mm取B2BUK();
             DataTable table = new DataTable("eq_table");
             dts.Tables.Add(table);
             table.Columns.Add("rtn_branch", typeof(string));
             table.Columns.Add("rtn_account", typeof(string));
             table.Columns.Add("rtn_da_ae", typeof(string));
             table.Columns.Add("withdrawal", typeof(double));
             table.Columns.Add("rtn_currency", typeof(string));


             // Rebuilds dic_acnt from Global.DsAccount on every call, so the accounts queried
             // always come from the current account table rather than from a caller's list.
             make_dic_acnt();
             HttpHelper hp = new HttpHelper();
             string result = "";
             string sMarginCheckEDSIP = ByServer.GetEachTime("lib", "EDSQueryIP");
             try
             {
                 foreach (KeyValuePair<string, AccountDetail> info in dic_acnt)
                 {
                     // Only main accounts, with sub-account 0000, are queried, so the URL below
                     // carries no sub-account suffix.
                     if (info.Value.subAccount != "0000")
                         continue;

                     hp.Url = sMarginCheckEDSIP + "/EDSQuery/xml_queryMultiCurrMargin.aspx?UK=" + EDSQuery.UK + "&branch=" + info.Value.brach + "&actno=" + info.Value.account + (info.Value.subAccount == "0000" ? "" : info.Value.subAccount) + "&company=" + info.Value.branch_full;
                     hp.Encode = System.Text.Encoding.UTF8;
                     result = hp.Get("");

                     System.Xml.XmlDocument dataXml = new System.Xml.XmlDocument();
                     dataXml.LoadXml(result);
                     System.Xml.XmlElement dataItem = dataXml.DocumentElement;
                     System.Xml.XmlNodeList dataNodes = dataItem.SelectNodes("data_item");
                     for (int i = 0; i < dataNodes.Count; i++)
                     {
                         if (dataNodes[i].SelectSingleNode("type").InnerText != "1")
                             continue;
                         DataRow row = dts.Tables[0].NewRow();
                         row["rtn_branch"] = info.Value.brach;
                         // The account is the root actno cut to 7 characters, and rtn_da_ae is
                         // always 0000 here because of the filter above.
                         row["rtn_account"] = dataItem.SelectSingleNode("actno").InnerText.Substring(0, 7);
                         row["rtn_da_ae"] = info.Value.subAccount;
                         row["rtn_currency"] = dataNodes[i].SelectSingleNode("currency").InnerText;
                         // Only the accounting figure of type 1 items is kept, stored as
                         // withdrawal.
                         row["withdrawal"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("accounting").InnerText);

                         dts.Tables[0].Rows.Add(row);

                         if (row["rtn_currency"].ToString() == "TWD")
                         {
                             // Global.DsOIReportSum is not created in this method. If it is still
                             // null, this lookup throws and the outer catch ends the update for
                             // the remaining accounts.
                             DataRow subrow_sum = Global.DsOIReportSum.Tables[0].Rows.Find(new object[] { row["rtn_account"], row["rtn_da_ae"] });
                             if (subrow_sum != null)
                             {
                                 // Repeats the finance query's write-back: money_flow takes the
                                 // accounting value and UpdateSum recalculates the summary row.
                                 // UpdateSum has its own catch, so one failure does not stop the
                                 // loop.
                                 subrow_sum["money_flow"] = row["withdrawal"];
                                 try
                                 {
                                     OIReport.UpdateSum(subrow_sum["account"].ToString(), subrow_sum["trader"].ToString(), false, false);
                                 }
                                 catch (Exception e2)
                                 {
                                     Logger.TraceLogFlush("mm查凌群後台_客戶財務查詢_更新moneyflow UpdateSum " + hp.Url + " " + e2.ToString());
                                 }
                             }
                         }
                     }
                 }

             }
             catch (Exception e)
             {
                 Logger.TraceLogFlush("mm查凌群後台_客戶財務查詢_更新moneyflow " + hp.Url + " " + e.ToString());
             }
         }

         //為了解決oireportsum欄位DEPOSIT原本的計算方式，需要抓取EDS當日出入金的ACCOUNTING資訊。
         public void mm查凌群後台_客戶財務查詢_更新moneyflow2(DataSet dts)
         {
             // Follows the same flow as the method above, but queries the customer accounting page
             // and asks it directly for type 1 and TWD.
             mm取B2BUK();
             DataTable table = new DataTable("eq_table");
             dts.Tables.Add(table);
             table.Columns.Add("rtn_branch", typeof(string));
             table.Columns.Add("rtn_account", typeof(string));
             table.Columns.Add("rtn_da_ae", typeof(string));
             table.Columns.Add("withdrawal", typeof(double));
             table.Columns.Add("rtn_currency", typeof(string));


             make_dic_acnt();
             HttpHelper hp = new HttpHelper();
             string result = "";
             string sMarginCheckEDSIP = ByServer.GetEachTime("lib", "EDSQueryIP");
             try
             {
                 foreach (KeyValuePair<string, AccountDetail> info in dic_acnt)
                 {
                     if (info.Value.subAccount != "0000")
                         continue;

                     // Type and currency are sent as filters in the query string, which is why no
                     // type check is made on the returned items.
                     hp.Url = sMarginCheckEDSIP + "/EDSQuery/xml_queryCustAccounting.aspx?UK=" + EDSQuery.UK + "&branch=" + info.Value.brach + "&actno=" + info.Value.account + (info.Value.subAccount == "0000" ? "" : info.Value.subAccount) + "&company=" + info.Value.branch_full+ "&type=1&currency=TWD" ;
                     hp.Encode = System.Text.Encoding.UTF8;
                     result = hp.Get("");

                     System.Xml.XmlDocument dataXml = new System.Xml.XmlDocument();
                     dataXml.LoadXml(result);
                     System.Xml.XmlElement dataItem = dataXml.DocumentElement;
                     System.Xml.XmlNodeList dataNodes = dataItem.SelectNodes("data_item");
                     // Every data_item becomes a TWD row, so the currency test below always
                     // passes, and each item's accounting value is pushed into the matching
                     // summary row.
                     for (int i = 0; i < dataNodes.Count; i++)
                     {
                         DataRow row = dts.Tables[0].NewRow();
                         row["rtn_branch"] = info.Value.brach;
                         row["rtn_account"] = dataItem.SelectSingleNode("actno").InnerText.Substring(0, 7);
                         row["rtn_da_ae"] = info.Value.subAccount;
                         row["rtn_currency"] = "TWD";
                         row["withdrawal"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("accounting").InnerText);
                         dts.Tables[0].Rows.Add(row);

                         if (row["rtn_currency"].ToString() == "TWD")
                         {
                             // When several items come back for one account, each one writes
                             // money_flow in turn, so the summary row ends up with the last item's
                             // value.
                             DataRow drDOSum = Global.DsOIReportSum.Tables[0].Rows.Find(new object[] { row["rtn_account"], row["rtn_da_ae"] });
                             if (drDOSum != null)
                             {
                                 drDOSum["money_flow"] = row["withdrawal"];
                                 try
                                 {
                                     OIReport.UpdateSum(drDOSum["account"].ToString(), drDOSum["trader"].ToString(), false, false);
                                 }
                                 catch (Exception e2)
                                 {
                                     Logger.TraceLogFlush("mm查凌群後台_客戶財務查詢_更新moneyflow2 UpdateSum " + hp.Url + " " + e2.ToString());
                                 }
                             }
                         }
                     }
                 }

             }
             catch (Exception e)
             {
                 Logger.TraceLogFlush("mm查凌群後台_客戶財務查詢_更新moneyflow2 " + hp.Url + " " + e.ToString());
             }
         }


         /// <summary>
         /// 2009-03-20 add 凌群後台->凌群後台->大小台互抵申請查詢
         /// </summary>
         /// <param name="htAaccount"></param>
         /// <param name="dsLog"></param>
         public void mm查凌群後台_大小台互抵申請查詢(Dictionary<string, AccountDetail> htAaccount, DataSet dsLog)
         {
             // Refreshes the key, then reuses eq_table if dsLog already has one, clearing its
             // rows, or creates it otherwise. Unlike the finance query, this method can be called
             // repeatedly on the same data set.
             mm取B2BUK();

             if (!dsLog.Tables.Contains("eq_table"))
             {
                 DataTable eq_table = new DataTable("eq_table");
                 dsLog.Tables.Add(eq_table);
                 eq_table.Columns.Add("account", typeof(string));
                 eq_table.Columns.Add("apply_type", typeof(string));
                 eq_table.Columns.Add("month", typeof(string));
                 eq_table.Columns.Add("bs_fitx", typeof(string));
                 eq_table.Columns.Add("bs_fimtx", typeof(string));
                 eq_table.Columns.Add("bs_fitm", typeof(string));
                 eq_table.Columns.Add("apply_no", typeof(string));
                 eq_table.Columns.Add("apply_time", typeof(string));
                 eq_table.Columns.Add("lots_fitx", typeof(int));
                 eq_table.Columns.Add("lots_fimtx", typeof(int));
                 eq_table.Columns.Add("lots_fitm", typeof(int));
                 eq_table.Columns.Add("msg", typeof(string));
                 eq_table.Columns.Add("mts_no", typeof(string));
                 eq_table.Columns.Add("Trader", typeof(string));
             }
             else
             {
                 // Clearing drops the rows but keeps the column layout, so the table keeps the
                 // schema it was first created with.
                 dsLog.Tables["eq_table"].Clear();
             }

             HttpHelper hp = new HttpHelper();
             string result = "";
             string sMarginCheckEDSIP = ByServer.GetEachTime("lib", "EDSQueryIP");
             try
             {
                 foreach (KeyValuePair<string, AccountDetail> info in htAaccount)
                 {
                     // Queries the application list for every entry of htAaccount, whether main or
                     // sub-account, and appends the sub-account to actno unless it is 0000.
                     hp.Url = sMarginCheckEDSIP + "/EDSQuery/xml_queryTXMTXApplyData.aspx?UK=" + EDSQuery.UK + "&branch=" + info.Value.brach + "&actno=" + info.Value.account + (info.Value.subAccount == "0000" ? "" : info.Value.subAccount) + "&company=" + info.Value.branch_full;
                     hp.Encode = System.Text.Encoding.UTF8;
                     result = hp.Get("");

                     System.Xml.XmlDocument dataXml = new System.Xml.XmlDocument();
                     dataXml.LoadXml(result);
                     System.Xml.XmlElement dataItem = dataXml.DocumentElement;
                     System.Xml.XmlNodeList dataNodes = dataItem.SelectNodes("data_item");
                     for (int i = 0; i < dataNodes.Count; i++)
                     {
                         DataRow row = dsLog.Tables["eq_table"].NewRow();
                         // Each data_item becomes one row. The account is the root actno cut to 7
                         // characters, Trader is the caller's sub-account, and apply_no is left
                         // empty.
                         row["account"] = dataItem.SelectSingleNode("actno").InnerText.Substring(0, 7);
                         row["Trader"] = info.Value.subAccount;
                         row["month"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("month").InnerText);
                         row["apply_type"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("month").InnerText);
                         row["bs_fitx"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("bs_fitx").InnerText);
                         row["bs_fimtx"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("bs_fimtx").InnerText);
                         row["bs_fitm"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("bs_fitm").InnerText);
                         row["apply_no"] = "";
                         row["apply_time"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("apply_time").InnerText);
                         // Lot counts pass through lib.ConvertSafe<int> into int columns.
                         row["lots_fitx"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("lots_fitx").InnerText);
                         row["lots_fimtx"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("lots_fimtx").InnerText);
                         row["lots_fitm"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("lots_fitm").InnerText);
                         row["msg"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("msg").InnerText);
                         row["mts_no"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("mts_no").InnerText);
                         dsLog.Tables["eq_table"].Rows.Add(row);
                     }
                 }
             }
             catch (Exception e)
             {
                 // A failure on one account ends the whole loop, so dsLog keeps only the rows of
                 // accounts read before it.
                 Logger.TraceLogFlush("mm查凌群後台_大小台互抵申請查詢 " + hp.Url + " " + e.ToString());
             }
         }

         /// <summary>
         /// 以所有帳號查詢大小台互抵申請
         /// </summary>
         /// <param name="dsLog"></param>
         public void mm查凌群後台_大小台互抵申請查詢(DataSet dsLog)
         {
             // dic_acnt is built only when it is null or empty. A list built by an earlier call on
             // the same instance is reused as it stands, even if Global.DsAccount has changed
             // since then.
             if (dic_acnt == null || dic_acnt.Count == 0)
             {
                 make_dic_acnt();
             }
             mm查凌群後台_大小台互抵申請查詢(dic_acnt, dsLog);
         }


         /// <summary>
         /// 2009-03-20 add 凌群後台->凌群後台->大小台互抵可平倉部位查詢
         /// </summary>
         public void mm查凌群後台_大小台互抵可平倉部位查詢(Dictionary<string, AccountDetail> htAaccount, DataSet dsLog, int level)
         {
             // Refreshes the key and prepares eq_table_offset the same way as the application
             // query: it is created on first use and cleared on later calls.
             mm取B2BUK();

             if (!dsLog.Tables.Contains("eq_table_offset"))
             {
                 DataTable eq_table = new DataTable("eq_table_offset");
                 dsLog.Tables.Add(eq_table);

                 // Checked is set to true and the three ToExc quantities to zero on every row
                 // filled below.
                 eq_table.Columns.Add("Checked", typeof(bool));
                 eq_table.Columns.Add("Account", typeof(string));
                 eq_table.Columns.Add("Trader", typeof(string));
                 eq_table.Columns.Add("Com_FITX", typeof(string));
                 eq_table.Columns.Add("Month_FITX", typeof(string));
                 eq_table.Columns.Add("BS_FITX", typeof(string));
                 eq_table.Columns.Add("Lots_FITX", typeof(int));
                 eq_table.Columns.Add("Com_FIMTX", typeof(string));
                 eq_table.Columns.Add("Month_FIMTX", typeof(string));
                 eq_table.Columns.Add("BS_FIMTX", typeof(string));
                 eq_table.Columns.Add("Lots_FIMTX", typeof(int));
                 eq_table.Columns.Add("Com_FITM", typeof(string));
                 eq_table.Columns.Add("Month_FITM", typeof(string));
                 eq_table.Columns.Add("BS_FITM", typeof(string));
                 eq_table.Columns.Add("Lots_FITM", typeof(int));
                 eq_table.Columns.Add("CanExcQty", typeof(int));
                 eq_table.Columns.Add("CanExcMTXQty", typeof(int));
                 eq_table.Columns.Add("CanExcTMFQty", typeof(int));
                 eq_table.Columns.Add("ToExcQty", typeof(int));
                 eq_table.Columns.Add("ToExcMTXQty", typeof(int));
                 eq_table.Columns.Add("ToExcTMFQty", typeof(int));
                 eq_table.Columns.Add("dt", typeof(string));
                 eq_table.Columns.Add("orddt", typeof(string));
             }
             else
             {
                 dsLog.Tables["eq_table_offset"].Clear();
             }

             HttpHelper hp = new HttpHelper();
             string result = "";
             string sMarginCheckEDSIP = ByServer.GetEachTime("lib", "EDSQueryIP");
             try
             {
                 foreach (KeyValuePair<string, AccountDetail> info in htAaccount)
                 {
                     // Only main accounts pass, written either as 0000 or as 000. Because 000 is
                     // not equal to 0000, that form is appended to actno in the URL.
                     if (info.Value.subAccount != "0000" && info.Value.subAccount != "000")
                         continue;

                     hp.Url = sMarginCheckEDSIP + "/EDSQuery/xml_queryTXMTXPosition.aspx?UK=" + EDSQuery.UK + "&branch=" + info.Value.brach + "&actno=" + info.Value.account + (info.Value.subAccount == "0000" ? "" : info.Value.subAccount) + "&company=" + info.Value.branch_full;
                     // Level 2 asks for FIMTX positions at level 2. Any other value, including
                     // unexpected ones, sends level=3.
                     if (level == 2)
                     {
                         hp.Url = hp.Url + "&commodity=FIMTX&level=2";
                     }
                     else
                     {
                         hp.Url = hp.Url + "&level=3";
                     }
                     hp.Encode = System.Text.Encoding.UTF8;
                     result = hp.Get("");

                     System.Xml.XmlDocument dataXml = new System.Xml.XmlDocument();
                     dataXml.LoadXml(result);
                     System.Xml.XmlElement dataItem = dataXml.DocumentElement;
                     System.Xml.XmlNodeList dataNodes = dataItem.SelectNodes("data_item");
                     try
                     {
                         // A root RtnStatus of -1 logs RtnMsg with the account details and skips
                         // to the next account without adding rows. If RtnMsg is missing, the
                         // inner catch logs that instead, and the data_item nodes are still read.
                         System.Xml.XmlNodeList RtnStatus = dataItem.SelectNodes("RtnStatus");
                         System.Xml.XmlNodeList RtnMsg = dataItem.SelectNodes("RtnMsg");
                         if (RtnStatus.Count > 0)
                         {
                             if (RtnStatus[0].InnerText == "-1")
                             {
                                 Logger.TraceLogFlush(string.Format("mm查凌群後台_大小台互抵可平倉部位查詢 Error!({0}) acnt:{1}, subacnt:{2}, brch:{3}, company:{4}",
                                                                                                                                              RtnMsg[0].InnerText,
                                                                                                                                              info.Value.account,
                                                                                                                                              info.Value.subAccount,
                                                                                                                                              info.Value.brach,
                                                                                                                                              info.Value.branch_full
                                                                                                                                                              ));
                                 continue;
                             }
                         }
                     }
                     catch (Exception e1)
                     {
                         Logger.TraceLogFlush(string.Format("mm查凌群後台_大小台互抵可平倉部位查詢 Exception!({0},{1}) acnt:{2}, subacnt:{3}, brch:{4}, company:{5}",
                                                                                                                                              e1.Message,
                                                                                                                                              e1.StackTrace,
                                                                                                                                              info.Value.account,
                                                                                                                                              info.Value.subAccount,
                                                                                                                                              info.Value.brach,
                                                                                                                                              info.Value.branch_full
                                                                                                                    ));
                     }

                     for (int i = 0; i < dataNodes.Count; i++)
                     {
                         DataRow row = dsLog.Tables["eq_table_offset"].NewRow();
                         row["Checked"] = true;
                         // One row is added per data_item. dt and orddt come from the root
                         // element, so every row of one account shares them.
                         row["Account"] = dataItem.SelectSingleNode("actno").InnerText.Substring(0, 7);
                         row["Trader"] = info.Value.subAccount;
                         // At level 2 the legs are shifted by one. FITX gets no side and zero
                         // lots, FIMTX takes bs1 and fitx_lots, and FITM takes bs2 and fimtx_lots.
                         // The third quantity is off_lots times 5, so 3 off lots give 15.
                         if (level == 2)
                         {
                             row["Com_FITX"] = "FITX";
                             //2010/1/21 頁面顯示到期西元月碼, 但所有下單/平倉傳EDS的仍要減去1911轉回名稱月碼, 所以EDS回傳什麼就塞什麼回去
                             row["Month_FITX"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("month").InnerText);
                             row["BS_FITX"] = "";
                             row["Lots_FITX"] = 0;
                             row["Com_FIMTX"] = "FIMTX";
                             //2010/1/21 頁面顯示到期西元月碼, 但所有下單/平倉傳EDS的仍要減去1911轉回名稱月碼, 所以EDS回傳什麼就塞什麼回去
                             row["Month_FIMTX"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("month").InnerText);
                             row["BS_FIMTX"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("bs1").InnerText);
                             row["Lots_FIMTX"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("fitx_lots").InnerText);
                             row["Com_FITM"] = "FITM";
                             //2010/1/21 頁面顯示到期西元月碼, 但所有下單/平倉傳EDS的仍要減去1911轉回名稱月碼, 所以EDS回傳什麼就塞什麼回去
                             row["Month_FITM"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("month").InnerText);
                             row["BS_FITM"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("bs2").InnerText);
                             row["Lots_FITM"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("fimtx_lots").InnerText);
                             row["CanExcQty"] = 0;
                             row["CanExcMTXQty"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("off_lots").InnerText);
                             row["CanExcTMFQty"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("off_lots").InnerText) * 5;
                         }
                         else if (level == 3)
                         {
                             row["Com_FITX"] = "FITX";
                             //2010/1/21 頁面顯示到期西元月碼, 但所有下單/平倉傳EDS的仍要減去1911轉回名稱月碼, 所以EDS回傳什麼就塞什麼回去
                             row["Month_FITX"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("month").InnerText);
                             row["BS_FITX"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("bs1").InnerText);
                             row["Lots_FITX"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("fitx_lots").InnerText);
                             row["Com_FIMTX"] = "FIMTX";
                             //2010/1/21 頁面顯示到期西元月碼, 但所有下單/平倉傳EDS的仍要減去1911轉回名稱月碼, 所以EDS回傳什麼就塞什麼回去
                             row["Month_FIMTX"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("month").InnerText);
                             row["BS_FIMTX"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("bs2").InnerText);
                             row["Lots_FIMTX"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("fimtx_lots").InnerText);
                             row["Com_FITM"] = "FITM";
                             //2010/1/21 頁面顯示到期西元月碼, 但所有下單/平倉傳EDS的仍要減去1911轉回名稱月碼, 所以EDS回傳什麼就塞什麼回去
                             row["Month_FITM"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("month").InnerText);
                             row["BS_FITM"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("bs3").InnerText);
                             row["Lots_FITM"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("fitm_lots").InnerText);
                             row["CanExcQty"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("off_lots").InnerText);
                             row["CanExcMTXQty"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("off_lots_fimtx").InnerText);
                             row["CanExcTMFQty"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("off_lots_fitm").InnerText);
                         }
                         // For a level other than 2 or 3, only these columns and the identity
                         // columns are set, and the leg columns stay DBNull even though the
                         // request used level=3.
                         row["ToExcQty"] = 0;
                         row["ToExcMTXQty"] = 0;
                         row["ToExcTMFQty"] = 0;
                         row["dt"] = lib.ConvertSafe<string>(dataItem.SelectSingleNode("dt").InnerText);
                         row["orddt"] = lib.ConvertSafe<string>(dataItem.SelectSingleNode("orddt").InnerText);
                         dsLog.Tables["eq_table_offset"].Rows.Add(row);
                     }
                 }
             }
             catch (Exception e)
             {
                 // As elsewhere, one failure ends the loop, and rows already added stay in the
                 // table.
                 Logger.TraceLogFlush("mm查凌群後台_大小台互抵可平倉部位查詢 " + hp.Url + " " + e.ToString());
             }
         }

         /// <summary>
         /// 以所有帳號查詢大小台互抵可平倉部位
         /// </summary>
         /// <param name="dsLog"></param>
         /// <param name="level"></param>
         public void mm查凌群後台_大小台互抵可平倉部位查詢(DataSet dsLog, int level)
         {
             // Uses the same lazy build of dic_acnt as the application overload: an existing
             // non-empty list is reused.
             if (dic_acnt == null || dic_acnt.Count == 0)
             {
                 make_dic_acnt();
             }
             mm查凌群後台_大小台互抵可平倉部位查詢(dic_acnt, dsLog, level);
         }

         /// <summary>
         /// 凌群後台->凌群後台->執行大小台互抵
         /// </summary>
         public bool mm查凌群後台_執行大小台互抵(string branch, string account, string sales_id, string month, string bs,
             string bs_fimtx, string bs_fitm, int off_lots, int off_lots_fimtx, int off_lots_fitm, out string errmsg)
         {
             // errmsg is cleared first so that every return path sets it. It stays empty on
             // success and on exceptions, and carries the server's text for the two failure checks
             // below.
             errmsg = string.Empty;    
             mm取B2BUK();
             HttpHelper hp = new HttpHelper();
             string result = "";
             string sMarginCheckEDSIP = ByServer.GetEachTime("lib", "EDSQueryIP");
             try
             {
                 hp.Url = sMarginCheckEDSIP + "/EDSQuery/xml_applyTXMTXOffset.aspx";
                 // The form body is posted to the offset page. actno drops a 0000 sales_id, the
                 // three lot counts are written as plain numbers, and level is 3 in both branches.
                 string content = "UK=" + EDSQuery.UK + "&branch=" + branch + "&actno=" + account + (sales_id == "0000" ? "" : sales_id) + "&off_lots=" + (off_lots == 0 ? "0" : off_lots.ToString()) + "&off_lots_fimtx=" + off_lots_fimtx + "&off_lots_fitm=" + off_lots_fitm + "&month=" + month;
                 // With zero off_lots, the request names FITX as the commodity and sends an empty
                 // bs1, so only the FIMTX and FITM sides go out. Otherwise bs1 carries bs and no
                 // commodity is sent.
                 if (off_lots == 0)
                 {
                     content = content + "&commodity=FITX&bs1=&bs2=" + bs_fimtx + "&bs3=" + bs_fitm + "&level=3";
                 }
                 else
                 {
                     content = content + "&bs1=" + bs + "&bs2=" + bs_fimtx + "&bs3=" + bs_fitm + "&level=3";
                 }
                 hp.Encode = System.Text.Encoding.UTF8;
                 result = hp.Post(content);

                 System.Xml.XmlDocument dataXml = new System.Xml.XmlDocument();
                 // Every & in the reply is escaped before parsing, so a raw ampersand in a message
                 // does not break LoadXml. An entity already present in the reply, such as &lt;,
                 // then reads back as the literal text &lt; instead of the character it stands
                 // for.
                 dataXml.LoadXml(result.Replace("&", "&amp;"));
                 System.Xml.XmlElement dataItem = dataXml.DocumentElement;
                 System.Xml.XmlNodeList dataNodes = dataItem.SelectNodes("data_item");
                 // The request is logged only after the reply parses, so a reply that is not XML
                 // is recorded only by the catch below.
                 Logger.TraceLogFlush(string.Format("執行大小台互抵 A:{0}-{1}-{2} M:{3} B:{4}/{5}/{6} OFF:{7}/{8}/{9}", 
                     branch, account, sales_id, month, bs, bs_fimtx, bs_fitm, off_lots, off_lots_fimtx, off_lots_fitm));

                 // A RtnStatus other than 0 is a rejection, and its message is both returned and
                 // logged. A missing RtnStatus or RtnMsg throws instead, and the method then
                 // returns false with an empty errmsg.
                 if (dataItem.SelectSingleNode("RtnStatus").InnerText != "0")
                 {
                     errmsg = dataItem.SelectSingleNode("RtnMsg").InnerText;
                     Logger.TraceLogFlush("大小台互抵失敗:" + dataItem.SelectSingleNode("RtnMsg").InnerText);
                     return false;
                 }

                 // Even with status 0, a first data_item result text containing 互抵失敗 counts as a
                 // failure. True is returned only when neither check fires.
                 if (dataItem.SelectSingleNode("data_item/result").InnerText.Contains("互抵失敗"))
                 {
                     errmsg = dataItem.SelectSingleNode("data_item/result").InnerText;
                     Logger.TraceLogFlush(dataItem.SelectSingleNode("data_item/result").InnerText);
                     return false;
                 }
                 return true;
             }
             catch (Exception e)
             {
                 Logger.TraceLogFlush("大小台互抵例外:" + e.Message + "(" + e.StackTrace + ")");
                 return false;
             }

         }



         /// <summary>
         /// 2009-02-20 add 取得最近平倉資訊
         /// </summary>
         /// <param name="ds"></param>
         public void mm查凌群後台_當日平倉損益查詢(DataSet ds)
         {
             // Refreshes the key and reuses or creates the offset table, clearing old rows, so
             // each call holds only the latest replies.
             mm取B2BUK();

             if (!ds.Tables.Contains("offset"))
             {
                 DataTable includeTable = new DataTable("offset");
                 ds.Tables.Add(includeTable);
                 includeTable.Columns.Add("trans_no", typeof(string));
                 includeTable.Columns.Add("offset_no", typeof(string));
                 includeTable.Columns.Add("offset_gl", typeof(string));
                 includeTable.Columns.Add("price", typeof(double));
                 includeTable.Columns.Add("order_no", typeof(string));
                 includeTable.Columns.Add("c_position", typeof(int));
                 includeTable.Columns.Add("account", typeof(string));
                 includeTable.Columns.Add("trade_date", typeof(string));
                 includeTable.Columns.Add("commodity", typeof(string));
                 includeTable.Columns.Add("month", typeof(string));
                 includeTable.Columns.Add("bs", typeof(string));
             }
             else
             {
                 ds.Tables["offset"].Clear();
             }

             HttpHelper hp = new HttpHelper();
             string result = "";
             string sMarginCheckEDSIP = ByServer.GetEachTime("lib", "EDSQueryIP");
             try
             {
                 // Always rebuilds dic_acnt and queries main accounts only. The URL sends the bare
                 // account, with no sub-account, and type F.
                 make_dic_acnt();
                 foreach (KeyValuePair<string, AccountDetail> info in dic_acnt)
                 {
                     if (info.Value.subAccount != "0000")
                         continue;

                     hp.Url = sMarginCheckEDSIP + "/EDSQuery/xml_query_EtradeOffset.aspx?UK=" + EDSQuery.UK + "&branch=" + info.Value.brach + "&actno=" + info.Value.account + "&company=" + info.Value.branch_full + "&type=F";
                     hp.Encode = System.Text.Encoding.UTF8;
                     result = hp.Get("");

                     System.Xml.XmlDocument dataXml = new System.Xml.XmlDocument();
                     dataXml.LoadXml(result);
                     // Items are read from Data/DataItem below the root, a different layout from
                     // the data_item pages used elsewhere.
                     System.Xml.XmlNodeList dataNodes = dataXml.DocumentElement.SelectNodes("Data/DataItem");

                     for (int i = 0; i < dataNodes.Count; i++)
                     {
                         DataRow row = ds.Tables["offset"].NewRow();

                         // ACCOUNT is cut to its first 7 characters; a shorter value throws and
                         // ends the whole query.
                         row["account"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("ACCOUNT").InnerText.Substring(0,7));
                         row["month"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("MONTH").InnerText);
                         row["bs"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("BS").InnerText);
                         row["trans_no"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("TRANS_NO").InnerText);
                         // trade_date first holds TRADE_DATE alone, converted to DateTime and
                         // formatted with the current culture. It keeps that value if TRADE_TIME
                         // is empty, does not match hh:mm:ss, or fails to parse.
                         row["trade_date"] = lib.ConvertSafe<DateTime>(dataNodes[i].SelectSingleNode("TRADE_DATE").InnerText).ToString();

                         try
                         {
                             if (dataNodes[i].SelectSingleNode("TRADE_TIME").InnerText.Length > 0)
                             {
                                 System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"(?<hour>\d{2}):(?<minute>\d{2}):(?<sec>\d{2})");
                                 if (reg.Match(dataNodes[i].SelectSingleNode("TRADE_TIME").InnerText).Success)
                                 {
                                     int adddays = 0;
                                     int hour = int.Parse(reg.Match(dataNodes[i].SelectSingleNode("TRADE_TIME").InnerText).Groups["hour"].Value);
                                     int min = int.Parse(reg.Match(dataNodes[i].SelectSingleNode("TRADE_TIME").InnerText).Groups["minute"].Value);
                                     int sec = int.Parse(reg.Match(dataNodes[i].SelectSingleNode("TRADE_TIME").InnerText).Groups["sec"].Value);
                                     // Hours of 24 or more are folded back into the day and the
                                     // date is moved one day earlier. For example, 25:10:05
                                     // becomes 01:10:05 on the day before TRADE_DATE.
                                     if (hour >= 24)
                                     {
                                         hour = hour - 24;
                                         adddays = -1;
                                     }

                                     row["trade_date"] = lib.ConvertSafe<DateTime>(dataNodes[i].SelectSingleNode("TRADE_DATE").InnerText + " " + hour + ":" + min + ":" + sec).AddDays(adddays).ToString();
                                 }
                             }
                         }
                         catch (Exception e2)
                         {
                             // A bad time is logged, the row keeps the date-only value, and the
                             // rest of the row is still filled.
                             Logger.TraceLogFlush("mm查凌群後台_當日平倉損益查詢 trade_time parse ex:" + e2.ToString());
                         }
                         row["c_position"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("POSITION").InnerText);
                         row["commodity"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("COMMODITY").InnerText);
                         row["order_no"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("ORDER_NO").InnerText);
                         row["offset_no"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("C_TRANS_NO").InnerText);
                         row["offset_gl"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("OFFSET_GL").InnerText);
                         row["price"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("PRICE").InnerText);
                         //退貨平倉時塞的平倉成交紀錄&風險管理系統平倉成交單號才執行
                         if (row["offset_no"].ToString().StartsWith("AJ") == true || row["offset_no"].ToString().StartsWith("Off") == true)
                         {
                             // Rows that fail the prefix test are built but never added, and the
                             // test is case-sensitive on AJ and Off.
                             ds.Tables["offset"].Rows.Add(row);
                         }
                     }
                 }
             }
             catch (Exception e)
             {
                 // A failure while reading one account ends the loop, and rows added so far remain
                 // in the table.
                 Logger.TraceLogFlush("mm查凌群後台_當日平倉損益查詢 " + hp.Url + " " + e.ToString());
             }
         }

         /// <summary>
         /// 2009-02-10 add 凌群後台->凌群後台->委回資料查詢
         /// </summary>
         /// <param name="dsLog"></param>
         /// <param name="info"></param>
         public void mm查凌群後台_委回資料查詢(DataSet dsLog, AccountDetail info)
         {
             // Queries the single account given by the caller into table L, which is created once
             // and cleared on later calls.
             mm取B2BUK();

             if (!dsLog.Tables.Contains("L"))
             {
                 DataTable includeTable = new DataTable("L");
                 dsLog.Tables.Add(includeTable);

                 includeTable.Columns.Add("account", typeof(string));
                 includeTable.Columns.Add("order_no", typeof(string));
                 includeTable.Columns.Add("trade_time", typeof(string));
                 includeTable.Columns.Add("commodity", typeof(string));
                 includeTable.Columns.Add("cp", typeof(string));
                 includeTable.Columns.Add("bs", typeof(string));
                 includeTable.Columns.Add("price", typeof(decimal));
                 includeTable.Columns.Add("org_lots", typeof(decimal));
                 includeTable.Columns.Add("trans_lots", typeof(decimal));
                 includeTable.Columns.Add("reduce_lots", typeof(decimal));
                 includeTable.Columns.Add("off_position", typeof(decimal));
                 includeTable.Columns.Add("status", typeof(string));
                 includeTable.Columns.Add("channelcode", typeof(string));
                 includeTable.Columns.Add("ae", typeof(string));
                 includeTable.Columns.Add("month", typeof(string));
                 includeTable.Columns.Add("trade_date", typeof(string));
             }
             else
             {
                 dsLog.Tables["L"].Clear();
             }

             HttpHelper hp = new HttpHelper();
             string result = "";
             string sMarginCheckEDSIP = ByServer.GetEachTime("lib", "EDSQueryIP");

             try
             {
                 // The URL carries the bare account with no sub-account, so the reply covers the
                 // whole account.
                 hp.Url = sMarginCheckEDSIP + "/EDSQuery/xml_queryOrderFeedback.aspx?UK=" + EDSQuery.UK + "&branch=" + info.brach + "&actno=" + info.account + "&company=" + info.branch_full;

                 hp.Encode = System.Text.Encoding.UTF8;
                 result = hp.Get("");

                 System.Xml.XmlDocument dataXml = new System.Xml.XmlDocument();
                 dataXml.LoadXml(result);
                 System.Xml.XmlElement dataItem = dataXml.DocumentElement;
                 System.Xml.XmlNodeList dataNodes = dataItem.SelectNodes("data_item");
                 for (int i = 0; i < dataNodes.Count; i++)
                 {
                     DataRow row = dsLog.Tables["L"].NewRow();
                     try
                     {
                         row["channelcode"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("channelcode").InnerText);
                         
                         // Only items with channel code KYG become rows. The continue leaves the
                         // try block, and the unfinished row, which was never added, is dropped.
                         if (row["channelcode"].ToString() != "KYG")
                         {
                             continue;
                         }

                         // The account is the root actno cut to 7 characters, and it is the same
                         // for every row of the reply.
                         row["account"] = dataItem.SelectSingleNode("actno").InnerText.Substring(0, 7);
                         row["order_no"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("order_no").InnerText);
                         row["trade_date"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("trade_date").InnerText);
                         row["trade_time"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("order_time").InnerText);
                         row["commodity"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("commodx").InnerText);
                         try
                         {
                             // A futures spread (期貨價差) shows both months as x1/x2, takes the side
                             // of the second leg and marks cp as Y. Other items read month and
                             // side directly, with an empty cp shown as F. In both cases the
                             // Chinese buy and sell words are turned into B and S.
                             if (lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("commodity_type").InnerText) == "期貨價差")
                             {
                                 row["month"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("x1_month").InnerText) + "/" + lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("x2_month").InnerText);
                                 row["bs"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("x2_bs").InnerText).Replace("賣出", "S").Replace("買進", "B");
                                 row["cp"] = "Y";
                             }
                             else
                             {
                                 row["month"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("month").InnerText);
                                 row["bs"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("bs").InnerText).Replace("賣出", "S").Replace("買進", "B");
                                 row["cp"] = dataNodes[i].SelectSingleNode("cp").InnerText == string.Empty ? "F" : lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("cp").InnerText);
                             }
                         }
                         catch (Exception) { }

                         // A missing month, side or cp element is swallowed by the empty catch
                         // above. Those columns are then left DBNull while the rest of the row is
                         // still filled.
                         row["org_lots"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("org_lots").InnerText);
                         row["reduce_lots"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("reduce_lots").InnerText);
                         row["trans_lots"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("trans_lots").InnerText);
                         row["off_position"] = lib.ConvertSafe<int>(dataNodes[i].SelectSingleNode("off_position").InnerText);
                         // Lots pass through ConvertSafe<int> and the price through
                         // ConvertSafe<decimal>, all into decimal columns.
                         row["price"] = lib.ConvertSafe<decimal>(dataNodes[i].SelectSingleNode("price").InnerText);
                         row["ae"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("ae").InnerText);
                         row["status"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("status").InnerText);
                         row["channelcode"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("channelcode").InnerText);
                         dsLog.Tables["L"].Rows.Add(row);
                     }
                     catch (Exception e3)
                     {
                         // A parse failure in one item is logged with its message only, and the
                         // loop moves on, so one bad item does not drop the others.
                         Logger.TraceLogFlush("mm查凌群後台_委回資料查詢 Parse Data Error:" + e3.Message);
                     }
                 }
             }
             catch (Exception e)
             {
                 Logger.TraceLogFlush("mm查凌群後台_委回資料查詢 " + hp.Url + " " + e.ToString());
             }
         }

         /// <summary>
         /// 2010-01-12 add 凌群後台->凌群後台->單一商品查詢前日部位
         /// </summary>
         /// <param name="htAaccount"></param>
         /// <param name="dsLog"></param>
         public void mm查凌群後台_單一商品查詢前日部位(Dictionary<string, AccountDetail> htAaccount, DataSet dsLog)
         {
             // Refreshes the key and prepares eq_table_yoi like the other list queries: it is
             // created on first use and cleared later.
             mm取B2BUK();

             if (!dsLog.Tables.Contains("eq_table_yoi"))
             {
                 DataTable includeTable = new DataTable("eq_table_yoi");
                 dsLog.Tables.Add(includeTable);
                 includeTable.Columns.Add("branch", typeof(string));
                 includeTable.Columns.Add("actno", typeof(string));
                 includeTable.Columns.Add("trade_date", typeof(string));
                 includeTable.Columns.Add("trans_time", typeof(string));
                 includeTable.Columns.Add("exchange", typeof(string));
                 includeTable.Columns.Add("commodity", typeof(string));
                 includeTable.Columns.Add("commodity_new", typeof(string));
                 includeTable.Columns.Add("month", typeof(string));
                 includeTable.Columns.Add("strike_price", typeof(string));
                 includeTable.Columns.Add("cp", typeof(string));
                 includeTable.Columns.Add("order_no", typeof(string));
                 includeTable.Columns.Add("trans_no", typeof(string));
                 includeTable.Columns.Add("sub_no", typeof(string));
                 includeTable.Columns.Add("bs", typeof(string));
                 includeTable.Columns.Add("price", typeof(string));
                 includeTable.Columns.Add("off_position", typeof(string));
             }
             else
             {
                 dsLog.Tables["eq_table_yoi"].Clear();
             }

             HttpHelper hp = new HttpHelper();
             string result = "";
             string sMarginCheckEDSIP = ByServer.GetEachTime("lib", "EDSQueryIP");
             try
             {
                 foreach (KeyValuePair<string, AccountDetail> info in htAaccount)
                 {
                     // Every entry of htAaccount is queried, main or sub-account alike, with the
                     // sub-account suffix added unless it is 0000.
                     hp.Url = sMarginCheckEDSIP + "/EDSQuery/xml_query_SingalOpen.aspx?UK=" + EDSQuery.UK + "&branch=" + info.Value.brach + "&actno=" + info.Value.account + (info.Value.subAccount == "0000" ? "" : info.Value.subAccount) + "&company=" + info.Value.branch_full ;
                     hp.Encode = System.Text.Encoding.UTF8;
                     result = hp.Get("");

                     System.Xml.XmlDocument dataXml = new System.Xml.XmlDocument();
                     dataXml.LoadXml(result);
                     // Items sit under data/data_item here, one level deeper than on the margin
                     // pages.
                     System.Xml.XmlNodeList dataNodes = dataXml.DocumentElement.SelectNodes("data/data_item");

                     for (int i = 0; i < dataNodes.Count; i++)
                     {
                         DataRow row = dsLog.Tables["eq_table_yoi"].NewRow();

                         row["branch"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("branch").InnerText);
                         row["actno"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("actno").InnerText);
                         row["trade_date"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("trade_date").InnerText);
                         row["trans_time"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("trans_time").InnerText);
                         row["exchange"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("exchange").InnerText);
                         row["commodity"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("commodity").InnerText);
                         row["commodity_new"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("commodity_new").InnerText);
                         row["month"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("month").InnerText);
                         row["strike_price"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("strike_price").InnerText);
                         row["cp"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("cp").InnerText);
                         row["order_no"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("order_no").InnerText);
                         row["trans_no"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("trans_no").InnerText);
                         row["sub_no"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("sub_no").InnerText);
                         row["bs"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("bs").InnerText);
                         row["price"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("price").InnerText);
                         row["off_position"] = lib.ConvertSafe<string>(dataNodes[i].SelectSingleNode("off_position").InnerText);
                         // The item is stored as text in eq_table_yoi first. The same row object
                         // is then read below, and its order_no may still change.
                         dsLog.Tables["eq_table_yoi"].Rows.Add(row);

                         //修改前日部位沖銷後還能繼續下單的問題
                         DataRow symRow = Global.OrderTable.NewRow();
                         // lib.MonthEncode builds the symbol from commodity, month, strike and cp.
                         // cp must be exactly one character for Convert.ToChar; otherwise
                         // FormatException ends the query in the outer catch. A null symbol skips
                         // both the order row and the trade push for this item.
                         string symStr = lib.MonthEncode(row["commodity"].ToString(), row["month"].ToString(), row["strike_price"].ToString(), Convert.ToChar(row["cp"]));
                         if (symStr != null)
                         {
                             TMessagePacket M1 = new TMessagePacket();
                             M1.Symbol = symStr;
                             // The prior-day position is entered into Global.OrderTable as an
                             // order whose original quantity is off_position, with every traded
                             // and changed quantity at zero.
                             symRow["acno"] = row["actno"].ToString();
                             symRow["sales_id"] = info.Value.subAccount;
                             symRow["status"] = "委託";

                             // off_position must be an integer string, since Convert.ToInt32
                             // throws on anything else and ends the query.
                             symRow["orig_qty"] = System.Convert.ToInt32(row["off_position"].ToString());
                             symRow["orig_qty2"] = 0;
                             symRow["trade_qty"] = 0;
                             symRow["trade_qty2"] = 0;
                             symRow["change_qty"] = 0;
                             symRow["change_qty2"] = 0;
                             symRow["Sym"] = M1.Symbol;
                             symRow["bs"] = row["bs"].ToString();
                             symRow["cp"] = row["cp"].ToString();
                             symRow["order_date"] = row["trade_date"].ToString();
                             symRow["reply_date"] = row["trade_date"].ToString();
                             symRow["comm_type"] = row["cp"].ToString();
                             symRow["comm_id"] = row["commodity"].ToString();
                             symRow["comm_id_month"] = M1.MaturityYearMonth;
                             // The strike is 0 for DBNull and is otherwise converted from its
                             // text.
                             symRow["excercise_price"] = row["strike_price"] == System.DBNull.Value ? 0 : lib.ConvertSafe<double>(row["strike_price"]); ;
                             symRow["price"] = lib.ConvertSafe<double>(dataNodes[i].SelectSingleNode("price").InnerText);
                             symRow["comm_full_name"] = M1.SymbolFullName;
                             symRow["CNFullName"] = M1.中文名稱;
                             symRow["order_no"] = row["order_no"].ToString();
                             symRow["batch_no"] = 0;

                             symRow["total_trade_price"] = 0;
                             symRow["total_trade_price2"] = 0;
                             // Rows.Find needs OrderTable's primary key of (acno, order_no), and a
                             // key not yet present adds the row. For an existing row with the same
                             // symbol, off_position is added to orig_qty, so 2 plus 3 gives 5.
                             if (Global.OrderTable.Rows.Find(new object[] { symRow["acno"].ToString(), symRow["order_no"].ToString() }) == null)
                             {
                                 Global.OrderTable.Rows.Add(symRow);
                             }
                             else
                             {
                                 DataRow r = Global.OrderTable.Rows.Find(new object[] { symRow["acno"].ToString(), symRow["order_no"].ToString() });

                                 if (r["Sym"].ToString() == symRow["Sym"].ToString())
                                 {
                                     r["orig_qty"] = System.Convert.ToInt32(r["orig_qty"]) + System.Convert.ToInt32(row["off_position"].ToString());
                                 }
                                 else
                                 {
                                     // An existing row for another symbol makes the incoming order
                                     // number distinct by appending !, so A001 becomes A001!. The
                                     // change is written back into the eq_table_yoi row as well.
                                     row["order_no"] = row["order_no"].ToString() + "!";
                                     symRow["order_no"] = row["order_no"].ToString(); //區別筆數
                                     Global.OrderTable.Rows.Add(symRow);
                                 }
                             }

                             //召喚報價傳遞函數
                             YesClntTrd trade = new YesClntTrd();
                             // A trade record for the same position is built for the local trade
                             // feed, using the possibly suffixed order number as OrdId.
                             trade.IsForeign = false;
                             trade.Sym = M1.Symbol;
                             trade.BrnAcct.Acct = row["actno"].ToString();
                             trade.BrnAcct.Code = row["branch"].ToString();
                             trade.SalesId = info.Value.subAccount;
                             trade.OrdId = row["order_no"].ToString();
                             trade.Sz = System.Convert.ToInt32(row["off_position"]);
                             #region 解析價格
                             // lib.GetNumberNM fills jb, which selects the scale: the price is
                             // multiplied by 10 to the power jb and PrcUnit is 10 plus jb. For jb
                             // 2, 123.45 becomes Prc 12345 with PrcUnit 12. A jb outside 1 to 8
                             // keeps the price unscaled with PrcUnit 10.
                             int ib = 0, jb = 0;
                             double dd = lib.ConvertSafe<double>(row["price"]);
                             lib.GetNumberNM(dd, ref ib, ref jb);
                             switch (jb)
                             {
                                 case 1:
                                     trade.Prc = lib.ConvertSafe<int>(dd * 10);
                                     trade.PrcUnit = 11;
                                     break;
                                 case 2:
                                     trade.Prc = lib.ConvertSafe<int>(dd * 100);
                                     trade.PrcUnit = 12;
                                     break;
                                 case 3:
                                     trade.Prc = lib.ConvertSafe<int>(dd * 1000);
                                     trade.PrcUnit = 13;
                                     break;
                                 case 4:
                                     trade.Prc = lib.ConvertSafe<int>(dd * 10000);
                                     trade.PrcUnit = 14;
                                     break;
                                 case 5:
                                     trade.Prc = lib.ConvertSafe<int>(dd * 100000);
                                     trade.PrcUnit = 15;
                                     break;
                                 case 6:
                                     trade.Prc = lib.ConvertSafe<int>(dd * 1000000);
                                     trade.PrcUnit = 16;
                                     break;
                                 case 7:
                                     trade.Prc = lib.ConvertSafe<int>(dd * 10000000);
                                     trade.PrcUnit = 17;
                                     break;
                                 case 8:
                                     trade.Prc = lib.ConvertSafe<int>(dd * 100000000);
                                     trade.PrcUnit = 18;
                                     break;
                                 default:
                                     trade.Prc = lib.ConvertSafe<int>(dd);
                                     trade.PrcUnit = 10;
                                     break;
                             }
                             #endregion

                             // Only an exact B takes the first side code; any other value,
                             // including an empty one, takes the second.
                             if (row["bs"].ToString() == "B")
                             {
                                 trade.Side = 49;
                             }
                             else
                             {
                                 trade.Side = 50;
                             }
                             // ExecId is trans_no left-padded with zeros to 8 characters, so 1234
                             // becomes 00001234; longer values are kept as they are.
                             trade.ExecId = row["trans_no"].ToString().PadLeft(8, '0');
                             trade.ExecIdIdx = 48;
                             // trans_time is read by position: the first two characters are the
                             // hour, with 24 turned into 00, and the next four give minutes and
                             // seconds. The two characters at index 6 become milliseconds times
                             // ten, so 24153012 gives Time 001530 and MilliSec 120. A value
                             // shorter than 8 characters throws.
                             trade.Time = row["trans_time"].ToString().Substring(0, 2).Replace("24", "00") + row["trans_time"].ToString().Substring(2, 4);
                             trade.MilliSec = System.Convert.ToInt32(row["trans_time"].ToString().Substring(6, 2) + "0");
                             trade.TrdKind = 68;
                             // Control.Invoke runs PushServerTrade on the main form's UI thread
                             // and waits for it to finish, so the next item is processed only
                             // after each trade has been handled.
                             Global.frmMain.Invoke(new MethodInvoker(() => { ThreadCallBack.PushServerTrade(trade); }));
                         }
                     }
                 }
             }
             catch (Exception e)
             {
                 // The log entry carries the last URL. Items and orders handled before the failure
                 // are kept.
                 Logger.TraceLogFlush("mm查凌群後台_單一商品查詢前日部位 " + hp.Url + " " + e.ToString());
             }
         }
    }
}
