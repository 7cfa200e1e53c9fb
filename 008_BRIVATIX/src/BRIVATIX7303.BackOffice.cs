/*
 * Loads a customer's financial figures into a grid. A back-office query fills the shared DataSet
 * `dts` and the total-premium label, and the grid is then shown. Meanwhile a thread-pool worker
 * fetches foreign-account figures as XML over HTTP for each account in `htAaccount` and appends
 * them as extra rows to `dts.Tables[0]`. The worker touches controls and the table only through
 * `Global.frmMain` Invoke or BeginInvoke. It uses the shared key `EDSQuery.UK`, logging the
 * request URL with that key masked.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Threading;
using System.Linq;
using System.Xml;
namespace BRIVATIX
{
    public partial class BRIVATIX7303 : TBrivatixForm
    {
        /// <summary>
        /// Runs the domestic query synchronously, then starts the foreign query in the background
        /// without waiting for it.
        /// </summary>
        public void mm查凌群後台_客戶財務查詢()
        {
            try
            {
                double premium = 0;
                Boolean IsNPlarisCanUse = false;
                // A new DataSet is assigned before the worker is queued, so the worker's rows go
                // into this query's table rather than an earlier one.
                dts = new DataSet();
                // Fills `dts` and returns the premium total and the flag passed to ShowGrid
                // through the out parameters.
                Global.edsQuery.mm查凌群後台_客戶財務查詢(htAaccount, dts, out premium, out IsNPlarisCanUse);
                // The custom format groups thousands, e.g. 1234567 becomes "1,234,567".
                this.lblTotalPremiumValue.Text = string.Format("{0:0,0}", premium);
                // Exceptions escaping the worker are discarded here. UpdateVerifyInfoPolaris
                // catches its own errors and reports them on `labMsg`.
                ThreadPool.QueueUserWorkItem(o =>
                {
                    try
                    {
                        UpdateVerifyInfoPolaris();
                    }
                    catch
                    {
                    }
                }, "");

                // Runs right after queuing, so foreign rows can be added to the table after the
                // grid is first shown.
                ShowGrid(IsNPlarisCanUse);
            }
            catch (Exception ex)
            {
                // Any failure in the domestic query or grid display is shown to the user; the
                // worker may already have been queued.
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Masks the value of the first "UK=" parameter for logging, e.g. "a.aspx?UK=abc&amp;x=1"
        /// becomes "a.aspx?UK=***&amp;x=1". Without a following '&amp;' the mask runs to the end,
        /// and null, empty or key-less input is returned unchanged.
        /// </summary>
        private static string HideUserKey(string url)
        {
            if (string.IsNullOrEmpty(url))
                return url;
            int start = url.IndexOf("UK=");
            if (start < 0)
                return url;
            start += 3;
            int end = url.IndexOf('&', start);
            if (end < 0)
                end = url.Length;
            return url.Substring(0, start) + "***" + url.Substring(end);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so every control access and every read or write of `dts`
        /// that must happen on the UI thread goes through `Global.frmMain`.
        /// </summary>
        public void UpdateVerifyInfoPolaris()
        {
            // The key must be fetched before the URLs below are built, since each request embeds
            // `EDSQuery.UK`.
            EDSQuery.mm取B2BUK();
            HttpHelper helper = new HttpHelper();
            string strActno = "";
            string strReadPath = ByServer.GetEachTime("lib", "UKIP");
            try
            {
                Global.frmMain.BeginInvoke((MethodInvoker)(delegate ()
                {
                    this.labMsg.Text = "查詢中...請勿重覆查詢...";
                    this.labMsg.ForeColor = Color.Red;
                }));
                // Only a shown failure such as bad XML or a missing element ends the loop early;
                // it then jumps to the catch, and later accounts are not queried.
                foreach (var obj in htAaccount)
                {
                    // Queries only entries whose trimmed sub-account is "0000" or not exactly four
                    // characters, e.g. "0000" and "000" are queried but "0012" is skipped.
                    if (obj.Value.subAccount.Trim() == "0000" || obj.Value.subAccount.Trim().Length != 4)
                    {
                        // Sub-accounts "0000" and "000" are omitted from actno; any other value
                        // that passed the filter is appended to the account.
                        helper.Url = strReadPath + "/FutureGLWeb/fbscus3.aspx?UK=" + EDSQuery.UK + "&actno=" + obj.Value.account + ((obj.Value.subAccount == "0000" || obj.Value.subAccount == "000") ? ("") : (obj.Value.subAccount)) + "&company=" + obj.Value.branch_full + "&currency=ALL&qryOI=N&equivUSD=Y";
                        helper.Encode = Encoding.UTF8;
                        strActno = helper.Get("");

                        XmlDocument xml = new XmlDocument();
                        // A response that is not XML throws here and ends the whole run in the
                        // catch below.
                        xml.LoadXml(strActno);
                        XmlNodeList nodes = xml.DocumentElement.SelectNodes("fbscus");
                        // An empty result is treated as a possibly stale key: the key is
                        // re-fetched and the same request is retried once.
                        if (nodes.Count == 0)
                        {
                            EDSQuery.mm重取UK();
                            helper.Url = strReadPath + "/FutureGLWeb/fbscus3.aspx?UK=" + EDSQuery.UK + "&actno=" + obj.Value.account + ((obj.Value.subAccount == "0000" || obj.Value.subAccount == "000") ? ("") : (obj.Value.subAccount)) + "&company=" + obj.Value.branch_full + "&currency=ALL&qryOI=N&equivUSD=Y";
                            helper.Encode = Encoding.UTF8;
                            strActno = helper.Get("");

                            xml = new XmlDocument();
                            xml.LoadXml(strActno);
                            nodes = xml.DocumentElement.SelectNodes("fbscus");
                            // If the retry is also empty, a message is shown and logged, but the
                            // loop continues with zero rows for this account.
                            if (nodes.Count == 0)
                            {
                                Global.frmMain.BeginInvoke((MethodInvoker)(delegate ()
                                {
                                    this.labMsg.Text = "查無國外資料!!";
                                    this.labMsg.ForeColor = SystemColors.ControlText;
                                }));
                                Logger.TraceLogFlush("7309 國外資料查無資料 " + HideUserKey(helper.Url));
                            }
                        }
                        for (int i = 0; i < nodes.Count; i++)
                        {
                            DataRow dr = null;
                            // The row is created on the UI thread with a synchronous Invoke, so
                            // `dr` is set before the fields are filled here.
                            Global.frmMain.Invoke((MethodInvoker)(delegate ()
                            {
                                dr = dts.Tables[0].NewRow();
                            }));

                            //20180731 修改 帳號查詢國外無後七碼讀取帳號引數
                            string actno = nodes[i].SelectSingleNode("actno").InnerText;
                            // Codes longer than seven characters split into a seven-character
                            // account and a suffix, e.g. "1234567001" gives "1234567" and "001";
                            // shorter codes keep the whole text with suffix "000".
                            if (actno.Length > 7)
                            {
                                dr["rtn_account"] = actno.Substring(0, 7);
                                dr["rtn_da_ae"] = actno.Substring(7);
                            }
                            else
                            {
                                dr["rtn_account"] = nodes[i].SelectSingleNode("actno").InnerText;
                                dr["rtn_da_ae"] = "000";
                            }

                            // Only the "ZZZ" and "USA" summary currencies get a label and the two
                            // risk-rate columns, each defaulting to "0"; other currencies set the
                            // label only.
                            if (nodes[i].SelectSingleNode("currnm").InnerText == "ZZZ")
                            {
                                dr["account_name"] = "(外)基幣台幣";
                                if (nodes[i].SelectSingleNode("ntrate_c") != null)
                                    dr["rtn_risk_rate"] = nodes[i].SelectSingleNode("ntrate_c").InnerText;
                                else
                                    dr["rtn_risk_rate"] = "0";
                                if (nodes[i].SelectSingleNode("ntrate_b") != null)
                                    dr["all_risk_rate"] = nodes[i].SelectSingleNode("ntrate_b").InnerText;
                                else
                                    dr["all_risk_rate"] = "0";

                            }
                            else if (nodes[i].SelectSingleNode("currnm").InnerText == "USA")
                            {
                                dr["account_name"] = "(外)基幣美金";
                                if (nodes[i].SelectSingleNode("ntrate_c") != null)
                                    dr["rtn_risk_rate"] = nodes[i].SelectSingleNode("ntrate_c").InnerText;
                                else
                                    dr["rtn_risk_rate"] = "0";
                                if (nodes[i].SelectSingleNode("ntrate_b") != null)
                                    dr["all_risk_rate"] = nodes[i].SelectSingleNode("ntrate_b").InnerText;
                                else
                                    dr["all_risk_rate"] = "0";
                            }
                            else
                            {
                                dr["account_name"] = "(外)" + nodes[i].SelectSingleNode("currnm").InnerText;
                            }

                            // Unlike the numeric fields below, a missing currency element stores
                            // the string "0".
                            if (nodes[i].SelectSingleNode("currency") != null)
                                dr["rtn_currency"] = nodes[i].SelectSingleNode("currency").InnerText;
                            else
                                dr["rtn_currency"] = "0";

                            // Each numeric field is converted with lib.ConvertSafe<double>, and a
                            // missing element stores 0.
                            if (nodes[i].SelectSingleNode("ctdab") != null)
                                dr["rtn_cash_forward"] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("ctdab").InnerText);
                            else
                                dr["rtn_cash_forward"] = 0;

                            if (nodes[i].SelectSingleNode("fee") != null)
                                dr["commission"] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("fee").InnerText);
                            else
                                dr["commission"] = 0;
                            if (nodes[i].SelectSingleNode("prepremium") != null)
                                dr["rtn_order_premium"] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("prepremium").InnerText);
                            else
                                dr["rtn_order_premium"] = 0;
                            if (nodes[i].SelectSingleNode("premium") != null)
                                dr["rtn_premium"] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("premium").InnerText);
                            else
                                dr["rtn_premium"] = 0;
                            if (nodes[i].SelectSingleNode("val") != null)
                                dr["rtn_equity"] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("val").InnerText);
                            else
                                dr["rtn_equity"] = 0;
                            if (nodes[i].SelectSingleNode("prtlos") != null)
                                dr["rtn_float_margin"] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("prtlos").InnerText);
                            else
                                dr["rtn_float_margin"] = 0;

                            if (nodes[i].SelectSingleNode("tmiamt") != null)
                                dr["im"] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("tmiamt").InnerText);
                            else
                                dr["im"] = 0;
                            // For the "ZZZ" row the excess margin is also kept in the shared
                            // EDSQuery.FRcanuseMarginList under the seven-character account. A
                            // later row for the same account overwrites it.
                            if (nodes[i].SelectSingleNode("tmexcess") != null)
                            {
                                dr["margin"] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("tmexcess").InnerText);

                                //將可下單量存到全域
                                if (nodes[i].SelectSingleNode("currnm").InnerText == "ZZZ")
                                {
                                    if (EDSQuery.FRcanuseMarginList.ContainsKey(dr["rtn_account"].ToString()))
                                    {
                                        EDSQuery.FRcanuseMarginList[dr["rtn_account"].ToString()] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("tmexcess").InnerText);
                                    }
                                    else
                                    {
                                        EDSQuery.FRcanuseMarginList.Add(dr["rtn_account"].ToString(), lib.ConvertSafe<double>(nodes[i].SelectSingleNode("tmexcess").InnerText));
                                    }
                                }
                            }
                            else
                                dr["margin"] = 0;

                            if (nodes[i].SelectSingleNode("tmmamt") != null)
                                dr["mm"] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("tmmamt").InnerText);
                            else
                                dr["mm"] = 0;
                            if (nodes[i].SelectSingleNode("optequity") != null)
                                dr["equit_float_premium"] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("optequity").InnerText);
                            else
                                dr["equit_float_premium"] = 0;
                            if (nodes[i].SelectSingleNode("dwamt") != null)
                                dr["withdrawal"] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("dwamt").InnerText);
                            else
                                dr["withdrawal"] = 0;
                            if (nodes[i].SelectSingleNode("exrate") != null)
                                dr["exrate"] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("exrate").InnerText);
                            else
                                dr["exrate"] = 0;

                            //20180731 新增 對沖
                            if (nodes[i].SelectSingleNode("osprtlos") != null)
                                dr["offset"] = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("osprtlos").InnerText);
                            else
                                dr["offset"] = 0;

                            // Stored as text, e.g. equity 1000000 and mm 300000 give "700000".
                            dr["rtn_equity_mm"] = (lib.ConvertSafe<double>(dr["rtn_equity"]) - lib.ConvertSafe<double>(dr["mm"])).ToString();
                            // Computed from the values just stored, e.g. optequity 500, dwamt 100
                            // and ctdab 50 give 350.
                            dr["TodayProfit"] = Convert.ToDouble(dr["equit_float_premium"]) - Convert.ToDouble(dr["withdrawal"]) - Convert.ToDouble(dr["rtn_cash_forward"]);

                            Global.frmMain.Invoke((MethodInvoker)(delegate ()
                            {
                                // Adds the row only if no row has the same account, suffix and
                                // label; single quotes are doubled so the filter expression stays
                                // valid. The check and add run together on the UI thread, so a
                                // duplicate from another node or an earlier query is dropped.
                                if (dts.Tables[0].Select("rtn_account='" + dr["rtn_account"].ToString().Replace("'", "''") + "' and rtn_da_ae='" + dr["rtn_da_ae"].ToString().Replace("'", "''") + "' and account_name='" + dr["account_name"].ToString().Replace("'", "''") + "' ").Length == 0)
                                {
                                    dts.Tables[0].Rows.Add(dr);
                                }
                            }));
                        }
                    }
                }
                // Reached only when every account was processed without an exception; the grid's
                // font sizing is set up after rows are added.
                Global.frmMain.BeginInvoke((MethodInvoker)(delegate ()
                {
                    this.labMsg.Text = "查詢完成!!";
                    this.labMsg.ForeColor = SystemColors.ControlText;
                    fontSize1.init(this, new C1FlexGrid[] { gridCash });
                }));
            }
            catch (Exception ex)
            {
                // Rows already added stay in the table; only the message changes, and its red
                // colour from the start of the run is kept.
                Logger.TraceLogFlush("7309 國外查詢連線失敗 " + HideUserKey(helper.Url) + " " + ex.ToString());
                Global.frmMain.BeginInvoke((MethodInvoker)(delegate ()
                {
                    this.labMsg.Text = "國外接收失敗!!,請重新查詢";
                }));
            }
        }
    }
}
