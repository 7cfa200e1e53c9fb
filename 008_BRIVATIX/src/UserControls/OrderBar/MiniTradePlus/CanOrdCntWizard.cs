/*
 * Shows how many lots an account could order for the instrument in a WizardSetting packet, using
 * the account's margin from the back office. When the run button is clicked, foreign instruments
 * take a per-lot margin from the commodity table scaled by an exchange rate, and
 * UpdateVerifyInfoPolaris refreshes FRcanuseMarginList over HTTP. Domestic instruments take the
 * per-lot margin from Formula.CalGage and read TWcanuseMarginList after the back-office query.
 * Both paths divide available margin by the per-lot margin and write the counts to the labels. The
 * button stays disabled until the one-second timer ticks, which stops rapid repeat queries.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Threading;

using DallaTor;
using Newtonsoft.Json; //命名空間
using Newtonsoft.Json.Linq; //命名空間
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    public class CanOrdCntWizard : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Supplies the Packet being priced and the form (frm) whose account, sales ID and latest
        /// quote the calculations read.
        /// </summary>
        WizardSetting s;
        public Form host;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private Button btnRun;
        private Label label2;
        private Label label1;
        private System.Windows.Forms.Timer timer1;

        public CanOrdCntWizard(WizardSetting setting)
        {
            InitializeComponent();

            s = setting;
        }

        /// <summary>
        /// Runs the whole calculation on the UI thread, so the blocking HTTP and back-office
        /// queries freeze the control until they return. Every exception is logged and swallowed,
        /// and the timer then re-enables the button. When the list has no entry for the account,
        /// the labels keep their previous text.
        /// </summary>
        void btnRun_Click(object sender, System.EventArgs e)
        {
            btnRun.Enabled = false;
            // Records in the shared statistics table that this wizard has been used.
            Global.TraderStatisticsInfo["CanOrdCntWizard"] = "1";

            try
            {
                // Foreign instruments take the margin from the HTTP query below. Domestic ones
                // take it from the back-office financial query in the else branch.
                if (s.Packet.IsForeign)
                {
                    //海期
                    double exchange = Formula.getExchangeRate(s.Packet.Commodity);

                    int cim = 0;
                    // Looks the commodity up by primary key. If it is missing, cim stays 0 and the
                    // method returns early after showing the margin.
                    DataRow drCommodity = Global.DtForeignCommodityDistinct.Rows.Find(s.Packet.Commodity);
                    if (drCommodity != null)
                    {
                        cim = drCommodity["cim"] == DBNull.Value ? 0 : Convert.ToInt32(drCommodity["cim"]);
                        int cimLow = drCommodity["cim_low"] == DBNull.Value ? 0 : Convert.ToInt32(drCommodity["cim_low"]);
                        int cmm = drCommodity["cmm"] == DBNull.Value ? 0 : Convert.ToInt32(drCommodity["cmm"]);
                        int cmmLow = drCommodity["cmm_low"] == DBNull.Value ? 0 : Convert.ToInt32(drCommodity["cmm_low"]);
                        // Scales the per-lot margin by the exchange rate. For example, cim 2000 at
                        // rate 30 becomes 60000, truncated toward the nearest integer by
                        // Convert.ToInt32 rounding.
                        cim = Convert.ToInt32(cim * exchange);
                    }
                    
                    // Builds a one-entry account map in the form UpdateVerifyInfoPolaris expects.
                    // The domestic branch builds the same map for its own query.
                    AccountDetail ad = new AccountDetail();
                    ad.account = s.frm.UcGroupAccount.Account;
                    ad.brach = BRIVATIXOrderLib.AcnoGetBranch(ad.account);
                    ad.branch_full = BRIVATIXOrderLib.AcnoGetBranchFull(ad.account);
                    ad.subAccount = s.frm.UcGroupAccount.SalesID;
                    Dictionary<string, AccountDetail> htAaccount = new Dictionary<string, AccountDetail>();
                    htAaccount.Add(ad.account, ad);
                    
                    try
                    {
                        // Must run before the lookup below, because it writes this account's
                        // available equity into FRcanuseMarginList.
                        UpdateVerifyInfoPolaris(htAaccount);

                        if(BRIVATIX.EDSQuery.FRcanuseMarginList.ContainsKey(s.frm.UcGroupAccount.Account))
                        {
                            double margin = BRIVATIX.EDSQuery.FRcanuseMarginList[s.frm.UcGroupAccount.Account];

                            label1.Text = "保證金(後台) " + margin.ToString("C2") + "";
                            if (margin < 0)
                            {
                                label1.ForeColor = Color.Red;
                            }
                            else
                            {
                                label1.ForeColor = Color.Black;
                            }

                            // A zero per-lot margin would make the division meaningless. The
                            // method returns here with the button re-enabled and without starting
                            // the timer.
                            if (cim == 0)
                            {
                                btnRun.Enabled = true;
                                return;
                            }


                            groupBox1.Text = string.Format("每口 {0}，計算可下單數", cim.ToString("C2"));
                            // Day trades are counted at half the per-lot margin. With margin
                            // 120000 and cim 60000, this shows 2 lots to order and 4 for day
                            // trading.
                            label2.Text = "可委托 " + Math.Round(margin / cim, 2) + " 口，可當沖 " + Math.Round(margin / (cim / 2.0), 2) + " 口";

                            Logger.TraceLog("[COCWizard]acnt:" + s.frm.UcGroupAccount.Account + " foreign margin:" + margin + " sym:" + s.Packet.Symbol + " cim:" + cim);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.TraceLog("[COCWizard]btnRun_Click Get Foreign margin exception:" + ex.Message + " " + ex.StackTrace);
                    }
                }
                else
                {
                    double margin_amt = 0;//原始保證金
                    double margin_total = 0;//委託保證金
                    // Fills both margin values by reference. Only margin_amt, the original margin,
                    // is used below.
                    Formula.CalGage(s.Packet.Commodity, s.Packet.MaturityYearMonth, s.Packet.StrikePrice.ToString(), s.Packet.CP, 0, ref margin_amt, ref margin_total);

                    AccountDetail ad = new AccountDetail();
                    ad.account = s.frm.UcGroupAccount.Account;
                    ad.brach = BRIVATIXOrderLib.AcnoGetBranch(ad.account);
                    ad.branch_full = BRIVATIXOrderLib.AcnoGetBranchFull(ad.account);
                    ad.subAccount = s.frm.UcGroupAccount.SalesID;
                    Dictionary<string, AccountDetail> htAaccount = new Dictionary<string, AccountDetail>();
                    htAaccount.Add(ad.account, ad);

                    double 違約風險值 = 0;
                    bool 非專業投資人期貨 = false;

                    DataSet dt = new DataSet();

                    try
                    {
                        // Queries the back-office client finances. The code then reads this
                        // account's available margin from TWcanuseMarginList.
                        Global.edsQuery.mm查凌群後台_客戶財務查詢(htAaccount, dt, out 違約風險值, out 非專業投資人期貨);

                        if(BRIVATIX.EDSQuery.TWcanuseMarginList.ContainsKey(s.frm.UcGroupAccount.Account))
                        {
                            double margin = BRIVATIX.EDSQuery.TWcanuseMarginList[s.frm.UcGroupAccount.Account];

                            label1.Text = "保證金(後台) " + margin.ToString("C0") + "";
                            if (margin < 0)
                            {
                                label1.ForeColor = Color.Red;
                            }
                            else
                            {
                                label1.ForeColor = Color.Black;
                            }

                            // Same guard as the foreign path. With no per-lot margin it returns
                            // with the button enabled and the timer not started.
                            if (margin_amt == 0)
                            {
                                btnRun.Enabled = true;
                                return;
                            }


                            // For CP 'C' or 'P', the buy side is priced from the latest quote
                            // times 50, and the sell side uses margin_amt.
                            if (s.Packet.CP == 'C' || s.Packet.CP == 'P')
                            {
                                double buyMargin = s.frm.最新報價 * 50;
                                label2.Text = "可委買 " + Math.Round(margin / buyMargin, 2) + " 口、可委賣 " + Math.Round(margin / margin_amt, 2) + " 口";
                            }
                            else
                            {
                                groupBox1.Text = string.Format("每口 {0}，計算可下單數", margin_amt.ToString("C0"));
                                // With margin 100000 and margin_amt 25000, this shows 4 lots and 8
                                // for day trading.
                                label2.Text = "可委托 " + Math.Round(margin / margin_amt, 2) + " 口，可當沖 " + Math.Round(margin / (margin_amt / 2), 2) + " 口";
                            }

                            Logger.TraceLog("[COCWizard]acnt:" + s.frm.UcGroupAccount.Account + " margin:" + margin + " sym:" + s.Packet.Symbol + " mout:" + margin_amt);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.TraceLog("[COCWizard]btnRun_Click Get margin exception:" + ex.Message + " " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[COCWizard]btnRun_Click exception:" + ex.Message + " " + ex.StackTrace);
            }

            // Reached after success or a logged exception. The tick one second later re-enables
            // the button.
            timer1.Start();
        }


        /// <summary>
        /// Clears only the lot-count text. The margin label and group title keep their last values.
        /// </summary>
        public void Reset()
        {
            label2.Text = "";
        }



        private void CanOrdCntWizard_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Queries the foreign-futures web service for each eligible account. It stores the equity
        /// of rows whose currency name is "ZZZ" into the shared FRcanuseMarginList, keyed by the
        /// first seven characters of the returned account number. It retries once with a refreshed
        /// UK when the reply has no rows. Connection or parse failures are logged and end the loop.
        /// </summary>
        public void UpdateVerifyInfoPolaris(Dictionary<string, AccountDetail> htAaccount)
        {
            // Obtains the UK value that every request URL below embeds as EDSQuery.UK.
            EDSQuery.mm取B2BUK();
            HttpHelper httpRequest = new HttpHelper();
            string returnXML = "";

            // Base address of the service, read from server settings.
            string UKIP = BRIVATIX.ByServer.GetEachTime("lib", "UKIP");

            try
            {
                foreach (var item in htAaccount)
                {
                    // Skips accounts whose trimmed sub-account is four characters other than
                    // "0000". Only main accounts or other sub-account shapes are queried.
                    if (item.Value.subAccount.Trim() != "0000" && item.Value.subAccount.Trim().Length == 4)
                    {
                        continue;
                    }

                    // The sub-account is appended directly after the account number unless it is
                    // "0000" or "000".
                    httpRequest.Url = UKIP + "/FutureGLWeb/fbscus3.aspx?UK=" + EDSQuery.UK + "&actno=" + item.Value.account +
                               (item.Value.subAccount == "0000" || item.Value.subAccount == "000" ? "" : item.Value.subAccount) + "&company=" + item.Value.branch_full + "&currency=ALL&qryOI=N&equivUSD=Y";
                    httpRequest.Encode = System.Text.Encoding.UTF8;
                    returnXML = httpRequest.Get("");

                    XmlDocument doc = new XmlDocument();
                    // Prevents the XML loader from resolving external resources while parsing the
                    // reply.
                    doc.XmlResolver = null;
                    doc.LoadXml(returnXML);
                    XmlNodeList nodes = doc.DocumentElement.SelectNodes("fbscus");

                    // An empty result is treated as an expired UK. The code refreshes it and
                    // repeats the identical request once. A second empty reply is only logged.
                    if (nodes.Count == 0)
                    {
                        EDSQuery.mm重取UK();
                        httpRequest.Url = UKIP + "/FutureGLWeb/fbscus3.aspx?UK=" + EDSQuery.UK + "&actno=" + item.Value.account +
                                   (item.Value.subAccount == "0000" || item.Value.subAccount == "000" ? "" : item.Value.subAccount) + "&company=" + item.Value.branch_full + "&currency=ALL&qryOI=N&equivUSD=Y";
                        httpRequest.Encode = System.Text.Encoding.UTF8;
                        returnXML = httpRequest.Get("");

                        doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.LoadXml(returnXML);
                        nodes = doc.DocumentElement.SelectNodes("fbscus");

                        if (nodes.Count == 0)
                        {
                            Logger.TraceLogFlush("[CanOrdCntWizard] 國外資料查無資料 " + httpRequest.Url);
                        }
                    }

                    for (int i = 0; i < nodes.Count; i++)
                    {
                        string actno = nodes[i].SelectSingleNode("actno").InnerText;
                        string pactno;
                        // Account numbers longer than seven characters are cut to seven, so
                        // sub-account rows share the main account's key.
                        if (actno.Length > 7)
                        {
                            pactno = actno.Substring(0, 7);
                        }
                        else
                        {
                            pactno = nodes[i].SelectSingleNode("actno").InnerText;
                        }
                        double tmexcess;
                        //可用權益數
                        if (nodes[i].SelectSingleNode("tmexcess") != null)
                        {
                            tmexcess = lib.ConvertSafe<double>(nodes[i].SelectSingleNode("tmexcess").InnerText);
                            //幣別
                            if (nodes[i].SelectSingleNode("currnm").InnerText == "ZZZ")
                            {
                                if (!BRIVATIX.EDSQuery.FRcanuseMarginList.ContainsKey(pactno))
                                {
                                    BRIVATIX.EDSQuery.FRcanuseMarginList.Add(pactno, tmexcess);
                                }
                                else
                                {
                                    BRIVATIX.EDSQuery.FRcanuseMarginList[pactno] = tmexcess;
                                }
                            }
                        }
                        else
                        {
                            tmexcess = 0;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLogFlush("[CanOrdCntWizard] 國外查詢連線失敗 " + httpRequest.Url + " " + ex.ToString());
            }
        }

        #region 程式碼產生的元件設計工具
        /// <summary>
        /// 清理所有正在使用的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, which owns timer1.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRun = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnRun);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(132, 61);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "手動計算可下單數(後台資料)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(64, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 15);
            this.label1.TabIndex = 34;
            this.label1.Text = "保證金";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(64, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(28, 15);
            this.label2.TabIndex = 33;
            this.label2.Text = "?口";
            // 
            // btnRun
            // 
            this.btnRun.BackColor = System.Drawing.SystemColors.Control;
            this.btnRun.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new System.Drawing.Point(6, 19);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(50, 34);
            this.btnRun.TabIndex = 8;
            this.btnRun.Text = "試算";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // CanOrdCntWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "CanOrdCntWizard";
            this.Size = new System.Drawing.Size(132, 61);
            this.Load += new System.EventHandler(this.CanOrdCntWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        /// <summary>
        /// One-shot: disables itself so the button is re-enabled only once per run.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            btnRun.Enabled = true;
        }
    }
}
