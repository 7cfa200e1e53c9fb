/*
 * Queries balance, margin and profit figures for one selected account, or every account in the
 * group picker, and shows one row per account and currency in a C1FlexGrid. Selecting an account,
 * or the form first appearing, goes through combo_Actno_SelectedIndexChanged into btnQuery_Click.
 * That method fills htAaccount and either calls the web service, whose completed handler derives
 * extra columns into dts, or calls mm查凌群後台_客戶財務查詢. Both paths end in ShowGrid, which wraps dts in
 * the filtered DataView dv and lays out the columns. UpdateVerifyInfoPolaris then runs on a
 * thread-pool thread, fetches XML per account over HTTP, and posts each parsed row back to the UI
 * thread to append it to dts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Web;
using BRIVATIX.BRIVATIXWebReference;
using BRIVATIX.Lib;
using System.Text;
using System.Xml;
using C1.Win.C1FlexGrid;


namespace BRIVATIX
{
    /// <summary>
    /// Query form built on TBrivatixForm. The fields dts, dv and htAaccount carry state from one
    /// query step to the next, and UpdateVerifyInfoPolaris also reads them from a worker thread.
    /// </summary>
    public  class BRIVATIX7309 : TBrivatixForm
    {
        /// <summary>
        /// View bound to gridCash, built by ShowGrid with the shared row filter and sorted by
        /// account then sub account. It stays null until the first result is shown, and once set it
        /// makes every selection change re-run the query.
        /// </summary>
        DataView dv;
        /// <summary>
        /// Latest result set. Each completed query replaces it with a new DataSet, and
        /// UpdateVerifyInfoPolaris reads its first table and appends rows to it.
        /// </summary>
        DataSet dts ;

        #region 設計工具建立的變數...
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button butQuery;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnChangeStyle;
        private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private C1.Win.C1FlexGrid.C1FlexGrid gridCash;
        private System.Windows.Forms.ContextMenu contextMenu2;
        private System.Windows.Forms.Label lblTotalPremium;
        private System.Windows.Forms.CheckBox chkTWD;
        private System.Windows.Forms.Label lblTotalPremiumValue;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labMsg;
        FontSize fontSize1;
        private System.Windows.Forms.Button btnSetting;
        #endregion

        /// <summary>
        /// Accounts used by the last query. A single selected account is keyed by account number
        /// alone, and an "all accounts" query is keyed by account plus sub account. The
        /// middle-office check, the fallback query and UpdateVerifyInfoPolaris all read this
        /// dictionary.
        /// </summary>
        Dictionary<string, AccountDetail> htAaccount = new Dictionary<string, AccountDetail>();

       // USA美金跟台幣(整數)將一起顯示
        public BRIVATIX7309()
        {
            // Set before InitializeComponent so the base form sees the value while the designer
            // controls are built. AddFlexGridEvent then registers the grid and contextMenu2 with
            // the base form's handlers.
            this.Is顯示右上小框 = false;
            InitializeComponent();
            AddFlexGridEvent(gridCash, null, contextMenu2);
        }
        //'--------------------------------------------------------------------------
        private void BRIVATIX7309_Load(object sender, System.EventArgs e)
        {
            // Stored settings load first, and SettingInit(false) registers the settings items
            // without resetting them to defaults.
            LoadFormSetting();
            SettingInit(false);

            // These names tell the account picker which result columns hold the account number and
            // the sub account, and WhereAccount is built from them.
            UcGroupAccount.AccountColumnName = "rtn_account";
            UcGroupAccount.SalesIdColumnName = "rtn_da_ae";
            // Restores the last saved selection under the same key that
            // combo_Actno_SelectedIndexChanged saves to. The selection handler is attached only
            // after the restore.
            UIHelper.LoadAccount("BRIVATIX7309Account",UcGroupAccount);
            UcGroupAccount.Ext_Actno_SelectedIndexChanged = new EventHandler(combo_Actno_SelectedIndexChanged);

            // The TWD-conversion checkbox is already hidden at design time. This line keeps it
            // hidden for any OMS kind other than "0", and the completed handler can still change
            // its visibility later.
            if (Global.OMSKind != "0")
            {
                chkTWD.Visible = false;
            }

            // Applies the font-size control's setting to the form and the grid.
            fontSize1.init(this, gridCash);
        }

        /// <summary>
        /// Runs the selection logic once the window is visible, so an automatic first query can
        /// happen without any user action.
        /// </summary>
        private void BRIVATIX7309_Shown(object sender, EventArgs e)
        {
            combo_Actno_SelectedIndexChanged(UcGroupAccount, EventArgs.Empty);
        }

        //'--------------------------------------------------------------------------
        private void combo_Actno_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Queries automatically when there is no group combo, when a specific group is chosen
            // (index above 0), when the account list has five or fewer entries, or when a result
            // is already shown. For example, with the group combo visible on entry 0 and twelve
            // accounts listed before any result exists, no query is sent and the user must press
            // the query button.
            if (UcGroupAccount.combo_Group.Visible == false ||
                UcGroupAccount.combo_Group.SelectedIndex > 0 || 
                ((DataView)UcGroupAccount.combo_Actno.DataSource).Count <= 5 ||
                dv != null
                )
            {
                btnQuery_Click(butQuery, EventArgs.Empty);
            }

            // Re-applies the same filter that ShowGrid uses to the current view, so a change of
            // WhereAccount narrows the rows at once. TWD rows always pass the filter. Other
            // currencies pass only when equity or withdrawal is non-zero, so a USD row with both
            // at 0 is hidden.
            if (dv != null)
            {
                if (UcGroupAccount.WhereAccount == "" || UcGroupAccount.WhereAccount == null)
                {
                    dv.RowFilter = "rtn_currency='TWD' or equit_float_premium<>0 or withdrawal<>0";
                }
                else
                {
                    dv.RowFilter = "(rtn_currency='TWD' or equit_float_premium<>0 or withdrawal<>0) and " + UcGroupAccount.WhereAccount;
                }
            }

            // Saves the selection under the key that the Load handler restores from.
            UIHelper.SaveAccount("BRIVATIX7309Account", UcGroupAccount);
        }
        //'--------------------------------------------------------------------------
        private void chkTWD_CheckedChanged(object sender, System.EventArgs e)
        {
            // Toggling conversion re-runs the selection logic. Once a result exists this always
            // re-queries, because the rows are converted in place while the result is processed.
            combo_Actno_SelectedIndexChanged(UcGroupAccount.combo_Actno, EventArgs.Empty);
        }
        //'--------------------------------------------------------------------------
        public void btnQuery_Click(object sender, System.EventArgs e)
        {
            // Any exception while building the account list or starting the query is shown in a
            // message box and leaves the grid unchanged.
            try {
                //-------------------判斷分行-----------------------------------------
                string branch = "";
                // A local dictionary is built from scratch for every query and replaces the field
                // only after it is complete.
                Dictionary<string, AccountDetail> htAaccount = new Dictionary<string, AccountDetail>();
                string acctno;
                // An empty SelectedValue means the "all accounts" entry is selected. Any other
                // value queries just that account, and its sub account comes from the sales_id
                // column of the selected row.
                if (UcGroupAccount.combo_Actno.SelectedValue.ToString() != "")
                {
                    acctno = UcGroupAccount.combo_Actno.SelectedValue.ToString();
                    branch = BRIVATIXOrderLib.AcnoGetBranch(acctno);
                    AccountDetail objAcctdetail = new AccountDetail();
                    objAcctdetail.brach = branch;
                    objAcctdetail.branch_full = BRIVATIXOrderLib.AcnoGetBranchFull(acctno);
                    objAcctdetail.account = acctno;

                    objAcctdetail.subAccount = ((DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString();


                    // This path's key is the account number alone, unlike the
                    // account-plus-sub-account keys built when querying all accounts.
                    if (!htAaccount.ContainsKey(acctno))
                        htAaccount.Add(acctno, objAcctdetail);
                }
                else
                {
                    //全部查詢
                    for (int i = 1; i <= UcGroupAccount.combo_Actno.Items.Count - 1; i++)
                    {
                        // The loop starts at index 1, so item 0 of the account list is never
                        // queried.
                        acctno = ((DataRowView)UcGroupAccount.combo_Actno.Items[i])["account"].ToString();
                        branch = BRIVATIXOrderLib.AcnoGetBranch(acctno);
                        if (
                            !htAaccount.ContainsKey(((DataRowView)UcGroupAccount.combo_Actno.Items[i])["account"].ToString() +
                              ((DataRowView)UcGroupAccount.combo_Actno.Items[i])["account"].ToString())
                            )
                        {
                            AccountDetail accountDetail = new AccountDetail();
                            accountDetail.account = acctno;
                            accountDetail.brach = branch;
                            accountDetail.branch_full = BRIVATIXOrderLib.AcnoGetBranchFull(acctno);
                            accountDetail.subAccount = ((DataRowView)UcGroupAccount.combo_Actno.Items[i])["sales_id"].ToString();

                            // Keys join account and sub account, so one account with two sub
                            // accounts gives two entries, and a repeated pair is added only once.
                            if (!htAaccount.ContainsKey(accountDetail.account + accountDetail.subAccount))
                                htAaccount.Add(accountDetail.account + accountDetail.subAccount, accountDetail);
                        }
                    }        
                }

                //-------------------判斷分行-----------------------------------------

                this.htAaccount = htAaccount;
                // Nothing is sent when no account was collected, so the grid keeps its previous
                // result.
                if ( htAaccount.Count > 0)
                {
                    // The global switch picks the backend: the web service with an asynchronous
                    // completed event, or the synchronous mm查凌群後台_客戶財務查詢 call.
                    if (!Global.is切換凌群後台)
                    {
                        // Each account becomes "branch|account|subAccount". For example, branch B,
                        // account A and sub account S give "B|A|S".
                        string[] accantoArray = new string[htAaccount.Count];
                        int j = 0;
                        foreach (KeyValuePair<string, AccountDetail> d in htAaccount)
                        {
                            accantoArray[j++] = d.Value.brach + "|" + d.Value.account + "|" + d.Value.subAccount;
                        }
                        // The completed handler is attached to the object the call returns, and
                        // the handler detaches itself from its sender when it runs.
                        Global.wsRouting.SybaseQuery_Cps_cust("sybase_brivatix", accantoArray).SybaseQuery_Cps_custCompleted += new BRIVATIX.BRIVATIXWebReference.SybaseQuery_Cps_custCompletedEventHandler(brivatixWs_SybaseQuery_Cps_custCompleted_Polaris);

                    }
                    else
                    {
                        mm查凌群後台_客戶財務查詢();
                    }
                }

                // Focus returns to the account picker on both backends and even when no account
                // was found.
                UcGroupAccount.Focus();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }
        //'--------------------------------------------------------------------------
        void brivatixWs_SybaseQuery_Cps_custCompleted(object sender, SybaseQuery_Cps_custCompletedEventArgs e)
        {
                    // Processes a web service result and re-enables the query button first, even
                    // when the result is an error or null and the method returns early. Unlike the
                    // Polaris handler, it can convert non-TWD rows into TWD and it decides whether
                    // the conversion checkbox and the total labels are visible.
                    butQuery.Enabled = true;

                    ((BRIVATIXWebService)sender).SybaseQuery_Cps_custCompleted -= new BRIVATIX.BRIVATIXWebReference.SybaseQuery_Cps_custCompletedEventHandler(brivatixWs_SybaseQuery_Cps_custCompleted);
                    // An error or a missing result is dropped silently, and the previous grid
                    // stays in place.
                    if (e.Error != null) return;
                    if (e.Result == null) return;
                    dts = e.Result as DataSet;
                    // Conversion is switched off only on the first result that contains USA rows.
                    // Setting Checked raises chkTWD_CheckedChanged, which runs the selection logic
                    // again and can start another query.
                    if (dv == null && dts.Tables[0].Select("[rtn_currency] = 'USA'").Length != 0) 
                    {
                    chkTWD.Checked = false;
                    }

                    // When every row is TWD the checkbox is hidden, and the total is shown only
                    // when there is more than one row. Any other currency shows both the checkbox
                    // and the total.
                    if (dts.Tables[0].Select("[rtn_currency] <> 'TWD'").Length  == 0)
                    {
                        chkTWD.Visible = false;
                        if (dts.Tables[0].Rows.Count == 1)
                        {
                            lblTotalPremium.Visible = false;
                            lblTotalPremiumValue.Visible = false;
                        }
                        else
                        {
                            lblTotalPremium.Visible = true;
                            lblTotalPremiumValue.Visible = true;
                        }
                    }
                    else
                    {
                        chkTWD.Visible = true;
                        lblTotalPremium.Visible = true;
                        lblTotalPremiumValue.Visible = true;
                    }

                    try
                    {
                        // The derived columns are added only when account_name is missing, so a
                        // table that already has them is not altered.
                        if (!dts.Tables[0].Columns.Contains("account_name"))
                        {
                            dts.Tables[0].Columns.Add("account_name", typeof(string));
                            dts.Tables[0].Columns.Add("Deposit", typeof(int));
                            dts.Tables[0].Columns.Add("Contract", typeof(int));
                            dts.Tables[0].Columns.Add("TodayProfit", typeof(double));
                            dts.Tables[0].Columns.Add("TodayProfit%", typeof(double));
                            dts.Tables[0].Columns.Add("TotalProfit", typeof(double));
                            dts.Tables[0].Columns.Add("TotalProfit%", typeof(double));
                            dts.Tables[0].Columns.Add("rtn_equity_mm", typeof(double));
                        }

                        // Creates the shared OI summary set on demand, because its first table is
                        // searched by account and trader below.
                        if (Global.DsOIReportSum == null)
                        {
                            DataSetSum.CreateDataSetOIReportSum();
                        }

                        DataRow drSum = null;
                        DataRow dr = null;
                        bool HasContract = false;

                        double lblTotalPremiumv = 0;

                        // Each row gets its display name and derived figures here. TWD rows take
                        // profit data from the OI summary, and other currencies are optionally
                        // converted to TWD.
                        foreach (DataRow r in dts.Tables[0].Rows)
                        {
                            // The account table's key is (account, sub account), matching
                            // rtn_account and rtn_da_ae.
                            dr = Global.DsAccount.Tables[0].Rows.Find(new object[] { r["rtn_account"], r["rtn_da_ae"] });
                            if (dr != null)
                            {
                                // Keeps Display up to its last '-', so "A-B-C" becomes "A-B". A
                                // Display with no '-' makes Substring throw, and the catch below
                                // then shows the message and skips the remaining rows.
                                r["account_name"] = dr["Display"].ToString().Substring(0, dr["Display"].ToString().LastIndexOf("-"));
                            }

                            if (r["rtn_currency"].ToString() == "TWD")
                            {
                                // Only TWD rows with a matching OI summary row get the commission
                                // adjustment, the profit figures and a summary update.
                                drSum = Global.DsOIReportSum.Tables[0].Rows.Find(new object[] { r["rtn_account"], r["rtn_da_ae"] });

                                if (drSum != null)
                                {
                                    // A non-zero other_comm_exp is subtracted from the row's
                                    // commission and added back into TodayProfit below.
                                    if (Convert.ToInt32(drSum["other_comm_exp"]) != 0)
                                    {
                                        r["commission"] = Convert.ToInt32(r["commission"]) - Convert.ToInt32(drSum["other_comm_exp"]);
                                    }

                                    // For example, equity 1,050,000 plus other_comm_exp 200, minus
                                    // withdrawal 50,000, minus prev_account_value 1,000,000 gives
                                    // a TodayProfit of 200.
                                    r["TodayProfit"] = Convert.ToDouble(r["equit_float_premium"]) + Convert.ToInt32(drSum["other_comm_exp"]) - Convert.ToDouble(r["withdrawal"]) -
                                        Convert.ToDouble(drSum["prev_account_value"]);

                                    // The TWD equity is added to the total as is, while other
                                    // currencies are scaled by their exchange rate in the else
                                    // branch.
                                    lblTotalPremiumv += Convert.ToDouble(r["equit_float_premium"]);

                                    // Return figures are filled only for accounts with a positive
                                    // contract amount, which also makes ShowGrid add the five
                                    // contract columns. A zero contract is excluded, so the
                                    // divisions below never divide by zero.
                                    if ((int)drSum["Contract"] > 0)
                                    {
                                        HasContract = true;
                                        r["Deposit"] = (int)drSum["Deposit"];
                                        r["Contract"] = (int)drSum["Contract"];
                                        // Continuing the example with Contract 1,000,000:
                                        // TodayProfit% is 200 * 100 / 1,000,000 = 0.02.
                                        // TotalProfit is 1,050,000 + Deposit 0 - 1,000,000 =
                                        // 50,000, so TotalProfit% is 5.
                                        r["TodayProfit%"] = Convert.ToDouble(r["TodayProfit"]) * 100 / (int)drSum["Contract"];
                                        r["TotalProfit"] = Convert.ToDouble(r["equit_float_premium"]) + (int)drSum["Deposit"] - (int)drSum["Contract"];
                                        r["TotalProfit%"] = Convert.ToDouble(r["TotalProfit"]) * 100 / (int)drSum["Contract"];
                                    }
                                    // The withdrawal is written back into the summary row before
                                    // OIReport.UpdateSum recomputes that account and trader.
                                    drSum["money_flow"] = r["withdrawal"];
                                    OIReport.UpdateSum(drSum["account"].ToString(), drSum["trader"].ToString(), false, false);
                                }
                            }
                            else 
                            {
                                // For non-TWD rows, TodayProfit is equity minus withdrawal minus
                                // the previous balance. For example, 500 - 100 - 300 = 100.
                                r["TodayProfit"] = Convert.ToDouble(r["equit_float_premium"]) - Convert.ToDouble(r["withdrawal"]) - Convert.ToDouble(r["rtn_cash_forward"]);
                                double vv = 1;
                                // TryGetValue sets vv to 0 when the currency is not in the rate
                                // table. Such a row then adds 0 to the total and, with conversion
                                // on, has its amounts rounded to 0.
                                Global.ExchangeRate.TryGetValue(r["rtn_currency"].ToString(), out vv);
                                lblTotalPremiumv += lib.ConvertSafe<double>(r["equit_float_premium"]) * vv;
                                // With conversion on, every double column of this row is
                                // multiplied by the rate and rounded to a whole number, in place.
                                // Ratio and percentage columns are skipped.
                                if (chkTWD.Checked)
                                { 
                                    foreach (DataColumn col in dts.Tables[0].Columns)
                                    {
                                        if (col.DataType == typeof(double))
                                        {
                                            string cc = col.ColumnName;
                                            if (cc == "rtn_risk_rate" || cc == "all_risk_rate"
                                                || cc == "TodayProfit%" || cc == "TotalProfit%")
                                            { 
                                                continue; 
                                            }

                                            // For example, a rate of 30.5 turns 1,000.4 into
                                            // 30,512.2, which rounds to 30,512. TodayProfit,
                                            // computed above, is converted as well.
                                            r[col] = Math.Round(lib.ConvertSafe<double>(r[col]) * vv, 0);
                                        }
                                    }
                                }
                            }

                            // This runs after any conversion, so equity minus maintenance margin
                            // is in the same currency as the displayed values.
                            r["rtn_equity_mm"] = Convert.ToDouble(r["rtn_equity"]) - Convert.ToDouble(r["mm"]);
                            // The direct cast needs a non-null double in all_risk_rate. The stored
                            // ratio becomes a percentage, so 1.25 becomes 125.
                            r["all_risk_rate"] = (double)r["all_risk_rate"] * 100;
                        }

                        // The "0,0" format adds thousands separators with no decimals, so
                        // 1234567.8 shows as 1,234,568.
                        lblTotalPremiumValue.Text = String.Format("{0:0,0}", lblTotalPremiumv);
                        // Only the TWD row with the largest equity is passed on. Convert.ToInt32
                        // throws OverflowException outside the Int32 range, and the catch below
                        // reports it.
                        DataRow[] drs = dts.Tables[0].Select("rtn_currency = 'TWD'", "equit_float_premium DESC");
                        if (drs.Length != 0) DataSetSum.UpdateQtyCheck(Convert.ToInt32(drs[0]["equit_float_premium"]));

                        // Rebuilds the view and the columns, with the contract columns only when
                        // at least one row had a positive contract.
                        ShowGrid(HasContract);
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(ex.Message.ToString());
                    }
        }

        //'--------------------------------------------------------------------------
        void brivatixWs_SybaseQuery_Cps_custCompleted_Polaris(object sender, SybaseQuery_Cps_custCompletedEventArgs e)
        {
            ((BRIVATIXWebService)sender).SybaseQuery_Cps_custCompleted -= new BRIVATIX.BRIVATIXWebReference.SybaseQuery_Cps_custCompletedEventHandler(brivatixWs_SybaseQuery_Cps_custCompleted_Polaris);
            // Handles the web service result on the active path. It detaches itself first, and any
            // error is shown to the user before returning. Because the early returns skip the
            // final line, the query button is not re-enabled by this handler on error or on a null
            // result.
            if (e.Error != null) { MessageBox.Show(e.Error.Message); return; }
            if (e.Result == null) return;
            dts = e.Result as DataSet;

            // When the server lists the current trader under the middle-office check, the accounts
            // and the result table are passed to edsQuery before any derived columns are added.
            if (ByServer.IsExist("lib", "中台檢核", Global.Trader.Key))
            {
                Global.edsQuery.mm查中台(htAaccount, dts.Tables[0]);
            }

            try
            {
                // Same derived columns as the other handler plus exrate, which
                // UpdateVerifyInfoPolaris fills for the rows it appends.
                if (!dts.Tables[0].Columns.Contains("account_name"))
                {
                    dts.Tables[0].Columns.Add("account_name", typeof(string));
                    dts.Tables[0].Columns.Add("Deposit", typeof(int));
                    dts.Tables[0].Columns.Add("Contract", typeof(int));
                    dts.Tables[0].Columns.Add("TodayProfit", typeof(double));
                    dts.Tables[0].Columns.Add("TodayProfit%", typeof(double));
                    dts.Tables[0].Columns.Add("TotalProfit", typeof(double));
                    dts.Tables[0].Columns.Add("TotalProfit%", typeof(double));
                    dts.Tables[0].Columns.Add("rtn_equity_mm", typeof(double));
                    dts.Tables[0].Columns.Add("exrate", typeof(double));
                }

                if (Global.DsOIReportSum == null)
                {
                    DataSetSum.CreateDataSetOIReportSum();
                }

                DataRow drSum = null;
                DataRow dr = null;
                bool HasContract = false;

                double lblTotalPremiumv = 0;
                // Set from the account table's sub_flag. It is not reset when a row has no match
                // in the account table, so such a row keeps the value from the previous matching
                // row.
                bool issub_flag = false;

                foreach (DataRow r in dts.Tables[0].Rows)
                {
                    dr = Global.DsAccount.Tables[0].Rows.Find(new object[] { r["rtn_account"], r["rtn_da_ae"] });
                    if (dr != null)
                    {
                        r["account_name"] = dr["Display"].ToString().Substring(0, dr["Display"].ToString().LastIndexOf("-"));
                        // Only a trimmed "Y" counts as a sub-flagged account.
                        issub_flag = dr["sub_flag"].ToString().Trim() == "Y" ? true : false;

                    }


                    // Only TWD rows are matched with the OI summary here. Rows in other currencies
                    // are never converted on this path.
                    if (r["rtn_currency"].ToString() == "TWD")
                    {
                        drSum = Global.DsOIReportSum.Tables[0].Rows.Find(new object[] { r["rtn_account"], r["rtn_da_ae"] });

                        if (drSum != null)
                        {
                            // A non-zero other_comm_exp is moved out of the commission and into
                            // TodayProfit, the same as in the other handler.
                            if (Convert.ToInt32(drSum["other_comm_exp"]) != 0)
                            {
                                r["commission"] = Convert.ToInt32(r["commission"]) - Convert.ToInt32(drSum["other_comm_exp"]);
                            }

                            // A sub-flagged account whose summary trader is "0000" shows a
                            // TodayProfit of 0. Every other account uses equity + other_comm_exp -
                            // withdrawal - prev_account_value.
                            if (issub_flag && drSum["trader"].ToString().Trim() == "0000")
                                r["TodayProfit"] = 0;
                            else
                                r["TodayProfit"] = Convert.ToDouble(r["equit_float_premium"]) + Convert.ToInt32(drSum["other_comm_exp"]) - Convert.ToDouble(r["withdrawal"]) -
                                    Convert.ToDouble(drSum["prev_account_value"]);

                            // Sums TWD equity only, since no exchange rate is applied on this
                            // path.
                            lblTotalPremiumv += Convert.ToDouble(r["equit_float_premium"]);

                            // A positive contract fills Deposit, Contract and both return
                            // percentages, and makes ShowGrid add those columns. A zero contract
                            // never reaches the division.
                            if ((int)drSum["Contract"] > 0)
                            {
                                HasContract = true;
                                r["Deposit"] = (int)drSum["Deposit"];
                                r["Contract"] = (int)drSum["Contract"];
                                r["TodayProfit%"] = Convert.ToDouble(r["TodayProfit"]) * 100 / (int)drSum["Contract"];
                                r["TotalProfit"] = Convert.ToDouble(r["equit_float_premium"]) + (int)drSum["Deposit"] - (int)drSum["Contract"];
                                r["TotalProfit%"] = Convert.ToDouble(r["TotalProfit"]) * 100 / (int)drSum["Contract"];
                            }
                            // The withdrawal is copied into the summary row before
                            // OIReport.UpdateSum recomputes it.
                            drSum["money_flow"] = r["withdrawal"];
                                OIReport.UpdateSum(drSum["account"].ToString(), drSum["trader"].ToString(), false, false);
                        }
                    }

                    // Equity minus maintenance margin for every row, whatever its currency.
                    r["rtn_equity_mm"] = Convert.ToDouble(r["rtn_equity"]) - Convert.ToDouble(r["mm"]);

                    // The guard checks im plus supplementary margin only, but the divisor below
                    // also adds rtn_float_premium. A non-positive guard sum gives a risk rate of
                    // 0.
                    if (Convert.ToDouble(r["im"]) + (double)r["rtn_supplement_mrg"] <= 0)
                    {
                        r["all_risk_rate"] = 0;
                    }
                    else
                    {
                        // For example, equity 300,000 over (im 100,000 + float premium 50,000 +
                        // supplement 0) gives 300,000 / 150,000 * 100 = 200.
                        r["all_risk_rate"] = (double)r["equit_float_premium"] / ((double)r["im"] + (double)r["rtn_float_premium"] + (double)r["rtn_supplement_mrg"] ) * 100;
                    }
                }

                // Thousands separators and no decimals, as in the other handler.
                lblTotalPremiumValue.Text = String.Format("{0:0,0}", lblTotalPremiumv);        
                DataRow[] drs = dts.Tables[0].Select("rtn_currency = 'TWD'", "equit_float_premium DESC");
                // The largest TWD equity is passed as Int64 here, so values beyond the Int32 range
                // do not overflow.
                if (drs.Length != 0) DataSetSum.UpdateQtyCheck(Convert.ToInt64(drs[0]["equit_float_premium"]));

                // The grid is bound before the foreign rows arrive. Rows that
                // UpdateVerifyInfoPolaris appends later show up in the live view when they pass
                // its filter.
                ShowGrid(HasContract);

                // Foreign-account data is fetched on a thread-pool thread. Any exception escaping
                // UpdateVerifyInfoPolaris is swallowed.
                ThreadPool.QueueUserWorkItem(delegate { try { UpdateVerifyInfoPolaris(); } catch { } }, "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }

            // Re-enabled after the try, so a failure while processing the rows still leaves the
            // button usable.
            butQuery.Enabled = true;
        }
        /// <summary>
        /// Fills a fresh DataSet and returns the total and the contract flag. Any exception is
        /// shown in a message box, and the grid keeps its previous data.
        /// </summary>
        public void mm查凌群後台_客戶財務查詢()
        {
            // Both output values come from edsQuery. The total is written to the label, while the
            // contract flag only decides which columns ShowGrid adds.
            try
            {
                double lblTotalPremiumv = 0;
                bool HasContract = false;
                // A new DataSet is assigned before the call, so the grid's old view keeps pointing
                // at the previous table until ShowGrid rebinds.
                dts = new DataSet();
                // Uses the account dictionary that btnQuery_Click just stored and fills the new
                // set through the same Global.edsQuery object.
                Global.edsQuery.mm查凌群後台_客戶財務查詢(htAaccount, dts, out lblTotalPremiumv, out HasContract);

                lblTotalPremiumValue.Text = String.Format("{0:0,0}", lblTotalPremiumv);

                // Queued before ShowGrid, unlike the Polaris handler. This method runs on the UI
                // thread, so row additions the worker posts with BeginInvoke run only after
                // ShowGrid has bound the view.
                ThreadPool.QueueUserWorkItem(delegate { try { UpdateVerifyInfoPolaris(); } catch { } }, "");

                // Any exception from edsQuery skips both the label update and the rebind.
                ShowGrid(HasContract);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }
        /// <summary>
        /// Runs on a worker thread, so every change to labels or the result table is posted to the
        /// main form with BeginInvoke. It requests XML for each main account over HTTP and turns
        /// each fbscus node into a row that is appended to dts. One retry with a fresh UK value
        /// covers an empty reply.
        /// </summary>
        public void UpdateVerifyInfoPolaris()
        {
            // Loads EDSQuery.UK, which is sent in every request URL below.
            EDSQuery.mm取B2BUK();
            HttpHelper httpReq = new HttpHelper();
            string strXml = "";
            // Base address of the HTTP service, read from the server settings each time the method
            // runs.
            string url = ByServer.GetEachTime("lib", "UKIP");
            try
            {
                // Red status text marks the fetch as running. It is reset only on success or on an
                // empty reply.
                Global.frmMain.BeginInvoke((System.Delegate)new System.Windows.Forms.MethodInvoker(() => { labMsg.Text = "查詢中...請勿重覆查詢..."; labMsg.ForeColor = Color.Red; }));
                // The target is captured once, so rows from this fetch go into the table that was
                // current when it started, even if a new query replaces dts meanwhile.
                DataTable tblTarget = dts.Tables[0];
                // Clone copies the schema without rows, so NewRow yields detached rows with the
                // target's columns. None of them is ever added to tblWork.
                DataTable tblWork = tblTarget.Clone();
                foreach (KeyValuePair<string, AccountDetail> acct in htAaccount)
                {
                    // Any four-character sub account other than "0000" is skipped. For example,
                    // "0000", "000" and "" are queried, while "0012" is not.
                    if (acct.Value.subAccount.Trim() != "0000" && acct.Value.subAccount.Trim().Length == 4) continue;

                    // Sub accounts "0000" and "000" are left out of actno, and any other value is
                    // appended. Account 1234567 with sub account "000" is sent as actno=1234567.
                    httpReq.Url = url + @"/FutureGLWeb/fbscus3.aspx?UK=" + EDSQuery.UK + "&actno=" + acct.Value.account +
                    (acct.Value.subAccount == "0000" || acct.Value.subAccount == "000" ? "" : acct.Value.subAccount) + "&company=" + acct.Value.branch_full + @"&currency=ALL&qryOI=N&equivUSD=Y";


                    httpReq.Encode = Encoding.UTF8;

                    strXml = httpReq.Get("");

                    XmlDocument xd = new XmlDocument();
                    // A null resolver stops XmlDocument from fetching external DTDs or entities
                    // named in the reply.
                    xd.XmlResolver = null;
                    xd.LoadXml(strXml);
                    // Only direct fbscus children of the root element are read as data rows.
                    XmlNodeList xxnl = xd.DocumentElement.SelectNodes("fbscus");


                    // An empty reply is taken as a stale UK. The value is refreshed, and the same
                    // request is sent once more.
                    if (xxnl.Count == 0)
                    {
                        EDSQuery.mm重取UK();
                        httpReq.Url = url + @"/FutureGLWeb/fbscus3.aspx?UK=" + EDSQuery.UK + "&actno=" + acct.Value.account +
                         (acct.Value.subAccount == "0000" || acct.Value.subAccount == "000" ? "" : acct.Value.subAccount) + "&company=" + acct.Value.branch_full + @"&currency=ALL&qryOI=N&equivUSD=Y";


                        httpReq.Encode = Encoding.UTF8;

                        strXml = httpReq.Get("");

                        XmlDocument xd1 = new XmlDocument();
                        xd1.XmlResolver = null;
                        xd1.LoadXml(strXml);
                        xxnl = xd1.DocumentElement.SelectNodes("fbscus");
                        // When the retry is also empty, the user sees "no foreign data" and the
                        // URL is logged with its UK value masked. The account then contributes no
                        // rows.
                        if (xxnl.Count == 0)
                        {
                            Global.frmMain.BeginInvoke((System.Delegate)new System.Windows.Forms.MethodInvoker(() => { labMsg.Text = "查無國外資料!!"; labMsg.ForeColor = SystemColors.ControlText; }));
                            Logger.TraceLogFlush("7309 國外資料查無資料 " + System.Text.RegularExpressions.Regex.Replace(httpReq.Url ?? "", "UK=[^&]*", "UK=***"));
                        }
                    }

                    // Each fbscus node becomes one row. A missing actno or currnm node makes
                    // InnerText throw, which ends the whole fetch in the catch below.
                    for (int i = 0; i < xxnl.Count; i++)
                    {

                        DataRow newRow = tblWork.NewRow();

                        string actno = xxnl[i].SelectSingleNode("actno").InnerText;
                        // An actno longer than seven characters is split into account and sub
                        // account, so "1234567001" gives "1234567" and "001". A shorter actno is
                        // kept whole with sub account "000".
                        if (actno.Length > 7)
                        {
                            newRow["rtn_account"] = actno.Substring(0, 7);
                            newRow["rtn_da_ae"] = actno.Substring(7);
                        }
                        else
                        {
                            newRow["rtn_account"] = xxnl[i].SelectSingleNode("actno").InnerText;
                            newRow["rtn_da_ae"] = "000";
                        }

                        // ZZZ and USA rows get fixed display names and both risk rates, with "0"
                        // when a rate node is missing. Other currencies get "(外)" plus their code
                        // and no rates.
                        if (xxnl[i].SelectSingleNode("currnm").InnerText == "ZZZ")
                        {
                            newRow["account_name"] = "(外)基幣台幣";
                            if (xxnl[i].SelectSingleNode("ntrate_c") != null)
                                newRow["rtn_risk_rate"] = xxnl[i].SelectSingleNode("ntrate_c").InnerText;
                            else
                                newRow["rtn_risk_rate"] = "0";
                            if (xxnl[i].SelectSingleNode("ntrate_b") != null)
                                newRow["all_risk_rate"] = xxnl[i].SelectSingleNode("ntrate_b").InnerText;
                            else
                                newRow["all_risk_rate"] = "0";

                        }
                        else if (xxnl[i].SelectSingleNode("currnm").InnerText == "USA")
                        {
                            newRow["account_name"] = "(外)基幣美金";
                            if (xxnl[i].SelectSingleNode("ntrate_c") != null)
                                newRow["rtn_risk_rate"] = xxnl[i].SelectSingleNode("ntrate_c").InnerText;
                            else
                                newRow["rtn_risk_rate"] = "0";

                            if (xxnl[i].SelectSingleNode("ntrate_b") != null)
                                newRow["all_risk_rate"] = xxnl[i].SelectSingleNode("ntrate_b").InnerText;
                            else
                                newRow["all_risk_rate"] = "0";

                        }
                        else
                        {
                            newRow["account_name"] = "(外)" + xxnl[i].SelectSingleNode("currnm").InnerText;

                        };

                        // A missing currency node stores "0". That row then passes the view filter
                        // only if its equity or withdrawal is non-zero.
                        if (xxnl[i].SelectSingleNode("currency") != null)
                            newRow["rtn_currency"] = xxnl[i].SelectSingleNode("currency").InnerText;
                        else
                            newRow["rtn_currency"] = "0";

                        // Each numeric node is parsed with lib.ConvertSafe<double>, and a missing
                        // node stores 0 in the matching column.
                        if (xxnl[i].SelectSingleNode("ctdab") != null)
                            newRow["rtn_cash_forward"] = lib.ConvertSafe<double>(xxnl[i].SelectSingleNode("ctdab").InnerText);
                        else
                            newRow["rtn_cash_forward"] = 0;

                        if (xxnl[i].SelectSingleNode("fee") != null)
                            newRow["commission"] = lib.ConvertSafe<double>(xxnl[i].SelectSingleNode("fee").InnerText);
                        else
                            newRow["commission"] = 0;

                        if (xxnl[i].SelectSingleNode("prepremium") != null)
                            newRow["rtn_order_premium"] = lib.ConvertSafe<double>(xxnl[i].SelectSingleNode("prepremium").InnerText);
                        else
                            newRow["rtn_order_premium"] = 0;

                        if (xxnl[i].SelectSingleNode("premium") != null)
                            newRow["rtn_premium"] = lib.ConvertSafe<double>(xxnl[i].SelectSingleNode("premium").InnerText);
                        else
                            newRow["rtn_premium"] = 0;

                        if (xxnl[i].SelectSingleNode("val") != null)
                            newRow["rtn_equity"] = lib.ConvertSafe<double>(xxnl[i].SelectSingleNode("val").InnerText);
                        else
                            newRow["rtn_equity"] = 0;

                        if (xxnl[i].SelectSingleNode("prtlos") != null)
                            newRow["rtn_float_margin"] = lib.ConvertSafe<double>(xxnl[i].SelectSingleNode("prtlos").InnerText);
                        else
                            newRow["rtn_float_margin"] = 0;

                        if (xxnl[i].SelectSingleNode("tmiamt") != null)
                            newRow["im"] = lib.ConvertSafe<double>(xxnl[i].SelectSingleNode("tmiamt").InnerText);
                        else
                            newRow["im"] = 0;

                        if (xxnl[i].SelectSingleNode("tmexcess") != null)
                            newRow["margin"] = lib.ConvertSafe<double>(xxnl[i].SelectSingleNode("tmexcess").InnerText);
                        else
                            newRow["margin"] = 0;

                        if (xxnl[i].SelectSingleNode("tmmamt") != null)
                            newRow["mm"] = lib.ConvertSafe<double>(xxnl[i].SelectSingleNode("tmmamt").InnerText);
                        else
                            newRow["mm"] = 0;

                        // optequity fills equit_float_premium, the value the view filter and
                        // TodayProfit depend on.
                        if (xxnl[i].SelectSingleNode("optequity") != null)
                            newRow["equit_float_premium"] = lib.ConvertSafe<double>(xxnl[i].SelectSingleNode("optequity").InnerText);
                        else
                            newRow["equit_float_premium"] = 0;

                        if (xxnl[i].SelectSingleNode("dwamt") != null)
                            newRow["withdrawal"] = lib.ConvertSafe<double>(xxnl[i].SelectSingleNode("dwamt").InnerText);
                        else
                            newRow["withdrawal"] = 0;

                        // exrate exists only on tables that have that column, such as the ones the
                        // Polaris handler extends.
                        if (xxnl[i].SelectSingleNode("exrate") != null)
                            newRow["exrate"] = lib.ConvertSafe<double>(xxnl[i].SelectSingleNode("exrate").InnerText);
                        else
                            newRow["exrate"] = 0;
                        if (xxnl[i].SelectSingleNode("osprtlos") != null)
                            newRow["offset"] = lib.ConvertSafe<double>(xxnl[i].SelectSingleNode("osprtlos").InnerText);
                        else
                            newRow["offset"] = 0;

                        // Equity minus maintenance margin. It is built as text, and the double
                        // column converts it when it is stored.
                        newRow["rtn_equity_mm"] = (lib.ConvertSafe<double>(newRow["rtn_equity"])- lib.ConvertSafe<double>(newRow["mm"])).ToString();
                        // For example, optequity 500 minus dwamt 100 minus ctdab 300 gives a
                        // TodayProfit of 100.
                        newRow["TodayProfit"] = Convert.ToDouble(newRow["equit_float_premium"]) - Convert.ToDouble(newRow["withdrawal"]) -
                                            Convert.ToDouble(newRow["rtn_cash_forward"]);

                        // newRow is declared inside the loop body, so each posted action captures
                        // its own row.
                        Global.frmMain.BeginInvoke((System.Delegate)new System.Windows.Forms.MethodInvoker(() => {
                        // Quotes are doubled for the filter literal, so O'B is written as O''B. A
                        // row is added only when no row with the same account, sub account and
                        // name exists, so a second pass over the same table adds no duplicates.
                        if (tblTarget.Select(
                            "rtn_account='" + newRow["rtn_account"].ToString().Replace("'", "''") + "' and rtn_da_ae='" + newRow["rtn_da_ae"].ToString().Replace("'", "''") + "' and account_name='" + newRow["account_name"].ToString().Replace("'", "''") + "' ").Length == 0)
                        {
                            // The values are copied as an array because newRow belongs to tblWork.
                            // Rows.Add(object[]) creates a fresh row owned by tblTarget.
                            tblTarget.Rows.Add(newRow.ItemArray);
                        }
                        }));
                    }
                };

                // Posted after every row addition, so it runs after them, marks the fetch complete
                // and re-applies the font setting to the grid.
                Global.frmMain.BeginInvoke((System.Delegate)new System.Windows.Forms.MethodInvoker(() => { labMsg.Text = "查詢完成!!"; labMsg.ForeColor = SystemColors.ControlText; fontSize1.init(this, gridCash); }));

            }
            catch (System.Exception ex)
            {
                // The URL is logged with its UK value replaced, so "UK=abc&actno=1" is written as
                // "UK=***&actno=1".
                Logger.TraceLogFlush("7309 國外查詢連線失敗 " + System.Text.RegularExpressions.Regex.Replace(httpReq.Url ?? "", "UK=[^&]*", "UK=***") + " " + ex.ToString());
                // A failure at any point stops the remaining accounts. Rows already posted stay in
                // the table.
                Global.frmMain.BeginInvoke((System.Delegate)new System.Windows.Forms.MethodInvoker(() => { labMsg.Text = "國外接收失敗!!,請重新查詢"; }));
            }
        }

        //'--------------------------------------------------------------------------
        private void ShowGrid(bool HasContract)
        {
            #region FlexGrid美工之程式碼 這邊自動產生的程式碼 用來設定欄位名稱 欄位寬度等 不應該自已手動輸入程式碼

            // Builds the same filter text as combo_Actno_SelectedIndexChanged, so the first view
            // and later re-filters agree.
            string strDefaultView;

            if (UcGroupAccount.WhereAccount == "" || UcGroupAccount.WhereAccount == null)
            {
                strDefaultView = "rtn_currency='TWD' or equit_float_premium<>0 or withdrawal<>0";
            }
            else
            {
                strDefaultView = "(rtn_currency='TWD' or equit_float_premium<>0 or withdrawal<>0) and " + UcGroupAccount.WhereAccount;
            }

            // A new view is created on every call over the current first table, sorted by account
            // then sub account. Only current rows are shown.
            dv = new DataView(dts.Tables[0], strDefaultView, "rtn_account,rtn_da_ae", DataViewRowState.CurrentRows);
            // Binding replaces the grid's columns with those of the view, which the code below
            // then reorders and trims.
            gridCash.SetDataBinding(dv, "");

            // Columns are set up by index starting at 0, since the grid has no fixed column. Each
            // block adds a column and then configures the one at the new index.
            int col = -1;

            // Light yellow is used for alternate rows.
            gridCash.Styles["Alternate"].BackColor = Color.FromArgb(0xFF, 0xFF, 0xCC);

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "帳　戶";
            gridCash.Cols[col].Name = "rtn_account";
            gridCash.Cols[col].DataType = typeof(System.String);
            gridCash.Cols[col].Width = 55;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "帳　戶　名　稱";
            gridCash.Cols[col].Name = "account_name";
            gridCash.Cols[col].DataType = typeof(System.String);
            gridCash.Cols[col].Width = 90;
            gridCash.Cols[col].TextAlign = TextAlignEnum.LeftBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "分帳";
            gridCash.Cols[col].Name = "rtn_da_ae";
            gridCash.Cols[col].DataType = typeof(System.String);
            gridCash.Cols[col].Width = 40;
            gridCash.Cols[col].TextAlign = TextAlignEnum.LeftBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "幣　別";
            gridCash.Cols[col].Name = "rtn_currency";
            gridCash.Cols[col].DataType = typeof(System.String);
            gridCash.Cols[col].Width = 40;
            gridCash.Cols[col].TextAlign = TextAlignEnum.LeftBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "權　益　數";
            gridCash.Cols[col].Name = "rtn_equity";
            gridCash.Cols[col].DataType = typeof(System.Double);
            // "#,##0.##" shows up to two decimals with thousands separators, so 1234.5 appears as
            // 1,234.5.
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 88;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "風險指標";
            gridCash.Cols[col].Name = "all_risk_rate";
            gridCash.Cols[col].DataType = typeof(System.Double);
            // The risk rate always shows two decimals, for example 125.00.
            gridCash.Cols[col].Format = "#,##0.00";
            gridCash.Cols[col].Width = 70;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "權益總值";
            gridCash.Cols[col].Name = "equit_float_premium";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 88;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;


            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "本日損益";
            gridCash.Cols[col].Name = "TodayProfit";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 70;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;


            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "匯率";
            gridCash.Cols[col].Name = "exrate";
            gridCash.Cols[col].DataType = typeof(System.Double);
            // The exchange rate shows up to four decimals and no thousands separator.
            gridCash.Cols[col].Format = "##0.####";
            gridCash.Cols[col].Width = 70;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            // These five columns appear only when some row had a positive contract amount. That
            // makes the column count 39 instead of 34.
            if (HasContract == true)
            {
                gridCash.Cols.Add(); col++;
                gridCash.Cols[col].Caption = "本日報酬率";
                gridCash.Cols[col].Name = "TodayProfit%";
                gridCash.Cols[col].DataType = typeof(System.Double);
                gridCash.Cols[col].Format = "#,##0.##";
                gridCash.Cols[col].Width = 60;
                gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
                gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

                gridCash.Cols.Add(); col++;
                gridCash.Cols[col].Caption = "累計損益";
                gridCash.Cols[col].Name = "TotalProfit";
                gridCash.Cols[col].DataType = typeof(System.Double);
                gridCash.Cols[col].Format = "#,##0.##";
                gridCash.Cols[col].Width = 80;
                gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
                gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

                gridCash.Cols.Add(); col++;
                gridCash.Cols[col].Caption = "累計報酬率";
                gridCash.Cols[col].Name = "TotalProfit%";
                gridCash.Cols[col].DataType = typeof(System.Double);
                gridCash.Cols[col].Format = "#,##0.##";
                gridCash.Cols[col].Width = 60;
                gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
                gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

                gridCash.Cols.Add(); col++;
                gridCash.Cols[col].Caption = "銀行存款";
                gridCash.Cols[col].Name = "Deposit";
                gridCash.Cols[col].DataType = typeof(System.Int32);
                // Deposit and Contract are whole numbers, so no decimals are shown.
                gridCash.Cols[col].Format = "#,##0";
                gridCash.Cols[col].Width = 70;
                gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
                gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

                gridCash.Cols.Add(); col++;
                gridCash.Cols[col].Caption = "委任金額";
                gridCash.Cols[col].Name = "Contract";
                gridCash.Cols[col].DataType = typeof(System.Int32);
                gridCash.Cols[col].Format = "#,##0";
                gridCash.Cols[col].Width = 80;
                gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
                gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;
            }


            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "未沖銷買方選擇權巿值+未沖銷賣方選擇權巿值";
            gridCash.Cols[col].Name = "rtn_float_premium";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 250;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "本日餘額";
            gridCash.Cols[col].Name = "rtn_balance";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 88;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "前日餘額";
            gridCash.Cols[col].Name = "rtn_cash_forward";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 88;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "存/提";
            gridCash.Cols[col].Name = "withdrawal";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 70;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "可運用保證金";
            gridCash.Cols[col].Name = "rtn_canuse_margin";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 88;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "加收保證金";
            gridCash.Cols[col].Name = "rtn_supplement_mrg";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 88;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "可動用(出金)保證金(含抵委)";
            gridCash.Cols[col].Name = "margin";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 160;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "本日期貨平倉損益淨額+到期履約損益";
            gridCash.Cols[col].Name = "offset";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 200;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "手續費";
            gridCash.Cols[col].Name = "commission";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 60;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "期交稅";
            gridCash.Cols[col].Name = "rtn_tax_rate";
            gridCash.Cols[col].DataType = typeof(System.Double);
            // The tax column is shown without decimals.
            gridCash.Cols[col].Format = "#,##0";
            gridCash.Cols[col].Width = 60;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "昨日未平倉損益";
            gridCash.Cols[col].Name = "rtn_open_gl_yes";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 90;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "未沖銷期貨浮動損益";
            gridCash.Cols[col].Name = "rtn_float_margin";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 120;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "委託原始保證金";
            gridCash.Cols[col].Name = "rtn_order_im";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 90;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "原始保證金";
            gridCash.Cols[col].Name = "im";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 80;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "維持保證金";
            gridCash.Cols[col].Name = "mm";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 80;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "權益數-維持";
            gridCash.Cols[col].Name = "rtn_equity_mm";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 90;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "權利金收入與支出";
            gridCash.Cols[col].Name = "rtn_premium";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 100;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "委託權利金";
            gridCash.Cols[col].Name = "rtn_order_premium";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 70;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;


            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "追繳保證金";
            gridCash.Cols[col].Name = "rtn_call_margin";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 70;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;


            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "委託抵繳保證金";
            gridCash.Cols[col].Name = "rtn_covered_oim";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 90;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "有價證券抵繳總額";
            gridCash.Cols[col].Name = "rtn_covered_im";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 100;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "抵押品市價";
            gridCash.Cols[col].Name = "rtn_cover_value";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 70;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "債券實物交割款";
            gridCash.Cols[col].Name = "rtn_bond_amt";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 90;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "債券實物不足交割款";
            gridCash.Cols[col].Name = "rtn_nobond_amt";
            gridCash.Cols[col].DataType = typeof(System.Double);
            gridCash.Cols[col].Format = "#,##0.##";
            gridCash.Cols[col].Width = 110;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;

            gridCash.Cols.Add(); col++;
            gridCash.Cols[col].Caption = "權益比率";
            gridCash.Cols[col].Name = "rtn_risk_rate";
            gridCash.Cols[col].DataType = typeof(System.Double);
            // The equity ratio has no thousands separator and up to two decimals.
            gridCash.Cols[col].Format = "0.##";
            gridCash.Cols[col].Width = 60;
            gridCash.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            gridCash.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;


            // Cuts off every column past the last one configured, so data columns left out above,
            // such as rtn_equity_mm's sources on other tables, do not show.
            gridCash.Cols.Count = col + 1;
            #endregion

            // ModifyField is run without a dialog each time the grid is rebuilt, with the same
            // TChangeStyleForm class that btnChangeStyle_Click shows as a dialog.
            TChangeStyleForm changeStyle = new TChangeStyleForm(gridCash, false);
            changeStyle.ModifyField();

            // Owner-draw mode lets the grid's drawing events paint the cells.
            gridCash.DrawMode = DrawModeEnum.OwnerDraw;
        }

        //'--------------------------------------------------------------------------
        private void btnChangeStyle_Click(object sender, System.EventArgs e)
        {
            // Opens the column settings dialog on gridCash and redraws the grid only when the user
            // confirms.
            TChangeStyleForm changeStyle = new TChangeStyleForm(gridCash, false);

            if (changeStyle.ShowDialog() == DialogResult.OK)
            {
                gridCash.Refresh();
            }
        }

        //'--------------------------------------------------------------------------
        public override void OnContactMenuClick(object sender, EventArgs e)
        {
            // The 欄位設定 item opens the column settings only when the menu was opened on a
            // C1FlexGrid. Every other case goes to the base handler.
            if (((System.Windows.Forms.MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
            {
                string sMenuText = ((System.Windows.Forms.MenuItem)sender).Text;
                if (sMenuText == "欄位設定")
                {
                    btnChangeStyle_Click(null, null);
                    return;
                }
            }

            // Any other item, or a menu opened on another control, is handled by the base form.
            base.OnContactMenuClick(sender, e);
        }

        #region Title 品名設定(無用) + 右上視窗 + 一般設定+一般設定按鈕(無用)
        /// <summary>
        /// Re-registers the settings items with setDefault true, which passes the reset on to the
        /// font-size control as well.
        /// </summary>
        public override void TitleBarButton_Default()
        {
            SettingInit(true);
        }

        /// <summary>
        /// Title-bar button 1 opens the same column settings dialog as the context menu.
        /// </summary>
        public override void TitleBarButton_Button1()
        {
            btnChangeStyle_Click(null, null);
        }


        /// <summary>
        /// Registers "Button1" with its two captions and lets the font-size control register its
        /// own settings. The Load handler calls it with false, and the default button calls it with
        /// true.
        /// </summary>
        void SettingInit(bool setDefault)
        {
            InitSettingItem("Button1", "欄位", "設定", "true", setDefault);

            fontSize1.SettingInit(setDefault);
        }
        #endregion


        /// <summary>
        /// The overflow button on the right of the panel forwards to the base form's first
        /// top-right button handler.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            btn右上小框按鈕1_Click(null);
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose(), then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. chkTWD starts checked but hidden, and its handler is attached
        /// after Checked is set, so no query is triggered during setup. The total labels and
        /// btnChangeStyle also start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7309));
            this.butQuery = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.fontSize1 = new FontSize();
            this.label3 = new System.Windows.Forms.Label();
            this.lblTotalPremiumValue = new System.Windows.Forms.Label();
            this.lblTotalPremium = new System.Windows.Forms.Label();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.chkTWD = new System.Windows.Forms.CheckBox();
            this.btnChangeStyle = new System.Windows.Forms.Button();
            this.labMsg = new System.Windows.Forms.Label();
            this.gridCash = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.btnSetting = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCash)).BeginInit();
            this.SuspendLayout();
            // 
            // butQuery
            // 
            this.butQuery.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.butQuery.Location = new System.Drawing.Point(1, 0);
            this.butQuery.Name = "butQuery";
            this.butQuery.Size = new System.Drawing.Size(52, 24);
            this.butQuery.TabIndex = 2;
            this.butQuery.Text = "查詢";
            this.butQuery.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.butQuery.UseVisualStyleBackColor = false;
            this.butQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSetting);
            this.panel1.Controls.Add(this.fontSize1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.lblTotalPremiumValue);
            this.panel1.Controls.Add(this.lblTotalPremium);
            this.panel1.Controls.Add(this.UcGroupAccount);
            this.panel1.Controls.Add(this.chkTWD);
            this.panel1.Controls.Add(this.butQuery);
            this.panel1.Controls.Add(this.btnChangeStyle);
            this.panel1.Controls.Add(this.labMsg);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(740, 42);
            this.panel1.TabIndex = 0;
            // 
            // fontSize1
            // 
            this.fontSize1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fontSize1.Location = new System.Drawing.Point(621, 3);
            this.fontSize1.Name = "fontSize1";
            this.fontSize1.Size = new System.Drawing.Size(97, 20);
            this.fontSize1.TabIndex = 67;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(3, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(245, 12);
            this.label3.TabIndex = 65;
            this.label3.Text = "帳務查詢內容僅供參考，請以買賣報告書為主";
            // 
            // lblTotalPremiumValue
            // 
            this.lblTotalPremiumValue.AutoSize = true;
            this.lblTotalPremiumValue.Font = new System.Drawing.Font("新細明體", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblTotalPremiumValue.Location = new System.Drawing.Point(207, 25);
            this.lblTotalPremiumValue.Name = "lblTotalPremiumValue";
            this.lblTotalPremiumValue.Size = new System.Drawing.Size(0, 14);
            this.lblTotalPremiumValue.TabIndex = 7;
            this.lblTotalPremiumValue.Visible = false;
            // 
            // lblTotalPremium
            // 
            this.lblTotalPremium.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblTotalPremium.Location = new System.Drawing.Point(382, 25);
            this.lblTotalPremium.Name = "lblTotalPremium";
            this.lblTotalPremium.Size = new System.Drawing.Size(91, 12);
            this.lblTotalPremium.TabIndex = 5;
            this.lblTotalPremium.Text = "總市值(台幣)：";
            this.lblTotalPremium.Visible = false;
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.SystemColors.Control;
            this.UcGroupAccount.Location = new System.Drawing.Point(72, 0);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(330, 24);
            this.UcGroupAccount.TabIndex = 2;
            // 
            // chkTWD
            // 
            this.chkTWD.AutoSize = true;
            this.chkTWD.Checked = true;
            this.chkTWD.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTWD.Location = new System.Drawing.Point(264, 24);
            this.chkTWD.Name = "chkTWD";
            this.chkTWD.Size = new System.Drawing.Size(72, 16);
            this.chkTWD.TabIndex = 6;
            this.chkTWD.Text = "換算台幣";
            this.chkTWD.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkTWD.UseVisualStyleBackColor = true;
            this.chkTWD.Visible = false;
            this.chkTWD.CheckedChanged += new System.EventHandler(this.chkTWD_CheckedChanged);
            // 
            // btnChangeStyle
            // 
            this.btnChangeStyle.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnChangeStyle.BackColor = System.Drawing.Color.NavajoWhite;
            this.btnChangeStyle.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnChangeStyle.Location = new System.Drawing.Point(541, 2);
            this.btnChangeStyle.Name = "btnChangeStyle";
            this.btnChangeStyle.Size = new System.Drawing.Size(72, 21);
            this.btnChangeStyle.TabIndex = 4;
            this.btnChangeStyle.Text = "畫面設定";
            this.btnChangeStyle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnChangeStyle.UseVisualStyleBackColor = false;
            this.btnChangeStyle.Visible = false;
            this.btnChangeStyle.Click += new System.EventHandler(this.btnChangeStyle_Click);
            // 
            // labMsg
            // 
            this.labMsg.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labMsg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labMsg.Location = new System.Drawing.Point(408, 3);
            this.labMsg.Name = "labMsg";
            this.labMsg.Size = new System.Drawing.Size(121, 18);
            this.labMsg.TabIndex = 66;
            this.labMsg.Text = ".";
            this.labMsg.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // gridCash
            // 
            this.gridCash.AllowEditing = false;
            this.gridCash.AutoResize = false;
            this.gridCash.BackColor = System.Drawing.SystemColors.Window;
            this.gridCash.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.gridCash.ColumnInfo = "10,0,0,0,0,90,Columns:";
            this.gridCash.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCash.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridCash.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.gridCash.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridCash.Location = new System.Drawing.Point(0, 42);
            this.gridCash.Name = "gridCash";
            this.gridCash.Rows.Count = 2;
            this.gridCash.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridCash.Size = new System.Drawing.Size(740, 168);
            this.gridCash.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridCash.Styles"));
            this.gridCash.TabIndex = 5;
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(720, 0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 42);
            this.btnSetting.TabIndex = 74;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // BRIVATIX7309
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(740, 210);
            this.Controls.Add(this.gridCash);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(60, 39);
            this.Name = "BRIVATIX7309";
            this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultBounds;
            this.Text = "BRIVATIX[7309]帳務查詢";
            this.Load += new System.EventHandler(this.BRIVATIX7309_Load);
            this.Shown += new System.EventHandler(this.BRIVATIX7309_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCash)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
