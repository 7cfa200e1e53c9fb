/*
 * Shows offsettable positions in three futures products, coded FITX, FIMTX and FITM, for a
 * selected account. The user picks quantities and submits an offset request to a backend service,
 * and the form then books the closed quantities into the locally held open-interest rows. The
 * account combo fills htAaccount, which both query handlers pass to Global.edsQuery. The position
 * query merges its result into the shared table Global.Ds.Tables["FitxOffset"], wraps it in
 * dvOffset and binds it through ShowGrid, while the log query binds its result through ShowGrid2.
 * btnSendAll_Click validates the checked rows and hands the first one that passes to
 * ExecFitxOffset, which calls the backend, adjusts Global.OIReport, Global.dvTradeCloseAmt and
 * Global.dvTrade, and queues a UI refresh that re-runs both queries. updateFitxOffset lets other
 * code push a single product's quantity into the same shared table.
 */
using System;
using System.Web.Services;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using BRIVATIX.Order;
using System.Linq;
using C1.Win.C1FlexGrid;
using System.Drawing;
using BRIVATIX.Lib;


namespace BRIVATIX
{
    /// <summary>
    /// 大小微台互抵
    /// </summary>
    public class BRIVATIX7311 : TBrivatixForm
    {
        #region Windows Form Designer 產生的變數
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private System.Windows.Forms.CheckBox cbxSelected;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnQuery;
        /// <summary>
        /// Lower grid, showing the offset request history returned by the log query; its columns
        /// are configured in ShowGrid2 after each binding.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid gridFitxOffsetLog;
        /// <summary>
        /// Upper grid, bound to dvOffset. ShowGrid configures its columns and
        /// gridFitxOffset_OwnerDrawCell colours its quantity cells by buy or sell side.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid gridFitxOffset;
        internal System.Windows.Forms.Button btnSendAll;
        private System.Windows.Forms.Splitter splitter1;
        /// <summary>
        /// InitializeComponent gives it a 30000 ms interval. ExecFitxOffset starts it after a
        /// manual submit, and its Tick re-enables btnSendAll in case the queued completion has not
        /// already done so and stopped it.
        /// </summary>
        private System.Windows.Forms.Timer timerWebService;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnQueryOffset;
        private System.Windows.Forms.Label labMsg;
        private System.Windows.Forms.Label labMsg2;
        private System.Windows.Forms.Label labMsg3;
        /// <summary>
        /// InitializeComponent sets this button to Visible = false; its Click handler is
        /// btnQueryMTXTMOffset_Click.
        /// </summary>
        private System.Windows.Forms.Button btnQueryMTXTMOffset;
        #endregion
        /// <summary>
        /// View over the current offset table, rebuilt by both position-query handlers and read by
        /// ShowGrid and btnSendAll_Click. It stays null until a position query has produced rows,
        /// which btnSendAll_Click checks before iterating.
        /// </summary>
        private DataView dvOffset;
        /// <summary>
        /// View of offsetlog filtered by the account selection and sorted by apply_time; ShowGrid2
        /// creates a new one on every call.
        /// </summary>
        private DataView dvOffestlog;
        private DataSet ds = new DataSet();
        /// <summary>
        /// Table behind the position grid. btnQueryOffset_Click points it at
        /// Global.Ds.Tables["FitxOffset"], while the switched path of btnQueryMTXTMOffset_Click
        /// points it at the backend's eq_table_offset table. cbxSelected_CheckedChanged edits its
        /// rows directly.
        /// </summary>
        private DataTable offset = new DataTable();
        /// <summary>
        /// Replaced by dsLog.Tables["eq_table"] on each log query, so the empty table created here
        /// is only the value before the first query.
        /// </summary>
        private DataTable offsetlog = new DataTable();
        private DataSet returnCode = new DataSet();
        /// <summary>
        /// Output DataSet passed to the backend by both kinds of query: the log query reads its
        /// "eq_table" and the position queries read its "eq_table_offset", so both results live
        /// side by side in this one DataSet.
        /// </summary>
        private DataSet dsLog = new DataSet();
        /// <summary>
        /// Schema defined in createGrid: serial, account, sales_id, three per-product quantities,
        /// bs and month.
        /// </summary>
        private DataTable TempOffsetRows = new DataTable();

        //y20160523
        private Dictionary<string, AccountDetail> htAaccount = new Dictionary<string, AccountDetail>();
        /// <summary>
        /// Snapshot of Global.國內可下單 taken at the start of btnSendAll_Click. The queued completion
        /// in ExecFitxOffset writes it back, so any change made to that global while the backend
        /// call runs is replaced by the snapshot.
        /// </summary>
        private bool 可下單狀況;
        /// <summary>
        /// The designer-generated controls are created first, then createGrid builds the
        /// TempOffsetRows schema. The grids get their columns later, when a query binds data.
        /// </summary>
        public BRIVATIX7311()
        {
            //
            // Windows Form 設計工具支援的必要項
            //
            InitializeComponent();

            createGrid();
        }
        /// <summary>
        /// Sets up the account selector and hooks its change event, so htAaccount is rebuilt
        /// whenever the selection changes.
        /// </summary>
        private void BRIVATIX7311_Load(object sender, System.EventArgs e)
        {
            // Fixed width applied at load, replacing the width from the designer's ClientSize.
            this.Width = 839;
            //讀取下單人可下單理的帳號，及分公司的關係            
            UcGroupAccount.AccountColumnName = "Account";
            // These are the account and trader column names of the FitxOffset rows the grid shows.
            UcGroupAccount.SalesIdColumnName = "Trader";
            // Routes the control's index-change notification to combo_Actno_SelectedIndexChanged,
            // which rebuilds htAaccount for the new selection.
            UcGroupAccount.Ext_Actno_SelectedIndexChanged = new System.EventHandler(combo_Actno_SelectedIndexChanged);
            // Called directly with null sender and arguments so the control's commit logic runs
            // once at load, before any user selection.
            UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

            // Trace entry marking that the form was opened.
            Logger.TraceLog("[開啟大小台互抵]");
        }
        /// <summary>
        /// Rebuilds htAaccount from the combo. A non-empty selection yields one entry keyed by the
        /// account. An empty selected value walks every combo item and keys each by account +
        /// sales_id. Example: items blank, A/x, A/y with blank selected gives keys "Ax" and "Ay",
        /// count 2, so the query buttons show "請指定要查詢的帳號" and stop.
        /// </summary>
        private void combo_Actno_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //在改變group帳號時,重新設定grid的選取位置在第一筆
            if (this.gridFitxOffset.Rows.Count > this.gridFitxOffset.Rows.Fixed)
                this.gridFitxOffset.Row = this.gridFitxOffset.Rows.Fixed;

            // Cleared first so entries from the previous selection never mix with the new one.
            htAaccount.Clear();
            // An empty string here is what selects the all-items branch below.
            string Account = UcGroupAccount.combo_Actno.SelectedValue.ToString();
            string brach = "";
            if (Account != "")
            {
                // Branch code and full branch name come from BRIVATIXOrderLib for this account and
                // are stored with it for the backend queries.
                brach = BRIVATIXOrderLib.AcnoGetBranch(Account);
                AccountDetail accountDetail = new AccountDetail();
                accountDetail.brach = brach;
                accountDetail.branch_full = BRIVATIXOrderLib.AcnoGetBranchFull(Account);
                accountDetail.account = Account;
                // The sales id is read from the selected item's underlying row, not from
                // SelectedValue.
                accountDetail.subAccount = ((System.Data.DataRowView)(this.UcGroupAccount.combo_Actno.Items[this.UcGroupAccount.combo_Actno.SelectedIndex])).Row["sales_id"].ToString();
                if (!htAaccount.ContainsKey(Account))
                {
                    htAaccount.Add(Account, accountDetail);
                }
            }
            else
            {
                // Starts at index 1, so combo item 0 is never added to htAaccount.
                for (int i = 1; i <= this.UcGroupAccount.combo_Actno.Items.Count - 1; i++)
                {
                    Account = ((System.Data.DataRowView)(this.UcGroupAccount.combo_Actno.Items[i])).Row["account"].ToString();
                    brach = BRIVATIXOrderLib.AcnoGetBranch(Account);

                    if (!htAaccount.ContainsKey(((System.Data.DataRowView)(this.UcGroupAccount.combo_Actno.Items[i])).Row["account"].ToString() + ((System.Data.DataRowView)(this.UcGroupAccount.combo_Actno.Items[i])).Row["account"].ToString()))
                    {
                        AccountDetail accountDetail = new AccountDetail();
                        accountDetail.account = Account;
                        accountDetail.brach = brach;

                        accountDetail.branch_full = BRIVATIXOrderLib.AcnoGetBranchFull(Account);
                        accountDetail.subAccount = ((System.Data.DataRowView)(this.UcGroupAccount.combo_Actno.Items[i])).Row["sales_id"].ToString();

                        // Duplicate account/sales_id pairs keep only the first item's details.
                        if (!htAaccount.ContainsKey(accountDetail.account + accountDetail.subAccount))
                        {
                            htAaccount.Add(accountDetail.account + accountDetail.subAccount, accountDetail);
                        }
                    }
                }
            }
        }

        #region 表格↓↓↓

        /// <summary>
        /// Writes one product's quantity into the shared FitxOffset table for an account/trader. It
        /// then copies each of that pair's ToExc quantities into the matching CanExc fields and
        /// re-ticks rows with FITX or FIMTX quantity. Exceptions are written to Global.swLog and
        /// not rethrown, so edits made before a failure remain in the table.
        /// </summary>
        internal void updateFitxOffset(string Acct, string Trader, string comm, string month, int qty, string bs1, string bs2, string bs3)
        {
            try
            {
                // Rows.Find matches these seven values against the table's primary key in this
                // order. The product slot is always "FITX", so a row is identified by account,
                // trader, the FITX side, the month and the FIMTX and FITM sides.
                object[] key = { Acct, Trader, "FITX", bs1, month, bs2, bs3 };
                DataRow dataRow = Global.Ds.Tables["FitxOffset"].Rows.Find(key);
                if (dataRow != null)
                {
                    // comm decides which lots column is written; any value other than "FITX" or
                    // "FIMTX" lands in Lots_FITM.
                    if (comm == "FITX")
                        dataRow["Lots_FITX"] = qty;
                    else if (comm == "FIMTX")
                        dataRow["Lots_FIMTX"] = qty;
                    else
                        dataRow["Lots_FITM"] = qty;
                }
                else
                {
                    // A zero quantity never creates a row; it only updates rows that already
                    // exist.
                    if (qty != 0)
                    {
                        // A new row carries the same month for all three products. Only the column
                        // named by comm gets qty and the other two get 0. Example: comm "FIMTX",
                        // qty 4 gives Lots_FITX 0, Lots_FIMTX 4, Lots_FITM 0.
                        DataRow newRow = Global.Ds.Tables["FitxOffset"].NewRow();
                        newRow["Account"] = Acct;//帳號
                        newRow["Trader"] = Trader;//人員
                        newRow["Com_FITX"] = "FITX";//大台商品
                        newRow["Month_FITX"] = month;//大台年月
                        newRow["BS_FITX"] = bs1;//大台買賣別
                        newRow["Lots_FITX"] = comm == "FITX" ? qty : 0;//大台口數
                        newRow["Com_FIMTX"] = "FIMTX";//小台商品
                        newRow["Month_FIMTX"] = month;//小台年月
                        newRow["BS_FIMTX"] = bs2;//小台買賣別
                        newRow["Lots_FIMTX"] = comm == "FIMTX" ? qty : 0;//小台口數
                        newRow["Com_FITM"] = "FITM";//微台商品
                        newRow["Month_FITM"] = month;//微台年月
                        newRow["BS_FITM"] = bs3;//微台買賣別
                        newRow["Lots_FITM"] = comm == "FITM" ? qty : 0;//微台口數
                        
                        Global.Ds.Tables["FitxOffset"].Rows.Add(newRow);
                    }
                }
                // On zero, the FITX side in key[3] is flipped ("B" becomes "S", anything else
                // becomes "B") and the same product column is zeroed on that opposite-side row
                // too. The FIMTX and FITM sides in the key stay as passed.
                if (qty == 0)
                {
                    if (key[3].ToString() == "B")
                        key[3] = "S";
                    else
                        key[3] = "B";
                    dataRow = Global.Ds.Tables["FitxOffset"].Rows.Find(key);
                    if (dataRow != null)
                    {
                        if (comm == "FITX")
                            dataRow["Lots_FITX"] = qty;
                        else if (comm == "FIMTX")
                            dataRow["Lots_FIMTX"] = qty;
                        else
                            dataRow["Lots_FITM"] = qty;
                    }
                }
                // The filter is built by string concatenation, so every row of this account/trader
                // pair is refreshed, not only the row touched above.
                DataRow[] rows = Global.Ds.Tables["FitxOffset"].Select("Account='" + Acct + "' and Trader = '" + Trader + "'");
                foreach (DataRow _dataRow in rows)
                {
                    // The CanExc fields are overwritten with the ToExc values, so after this call
                    // both hold the same quantity for every row of the pair.
                    _dataRow["CanExcQty"] = _dataRow["ToExcQty"];
                    _dataRow["CanExcMTXQty"] = _dataRow["ToExcMTXQty"];
                    _dataRow["CanExcTMFQty"] = _dataRow["ToExcTMFQty"];

                    //勾選
                    if ((_dataRow["CanExcQty"] != System.DBNull.Value && System.Convert.ToInt16(_dataRow["CanExcQty"] ) > 0) || (_dataRow["CanExcMTXQty"] != System.DBNull.Value && System.Convert.ToInt16(_dataRow["CanExcMTXQty"]) > 0))
                    {
                        // Only rows with a positive FITX or FIMTX quantity get ticked; a row whose
                        // only quantity is FITM keeps its current Checked value.
                        _dataRow["Checked"] = true;
                    }
                }
                // AcceptChanges commits the edits as the rows' current state, so the table shows
                // no pending changes afterwards.
                Global.Ds.Tables["FitxOffset"].AcceptChanges();
            }
            catch (Exception exec)
            {
                // Logged with message and stack trace, then flushed so the entry is written at
                // once.
                Global.swLog.WriteLine("7311.cs:" + exec.Message + exec.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Defines the TempOffsetRows schema only. The grids' columns are configured in ShowGrid
        /// and ShowGrid2 after their data is bound.
        /// </summary>
        private void createGrid()
        {
            TempOffsetRows = new DataTable("TempOffsetRows");
            TempOffsetRows.Columns.Add("serial", Type.GetType("System.Int32"));//大台交易序號
            TempOffsetRows.Columns.Add("account", Type.GetType("System.String"));//帳號
            TempOffsetRows.Columns.Add("sales_id", Type.GetType("System.String"));//人員
            TempOffsetRows.Columns.Add("qty", Type.GetType("System.Int16"));//大台執行
            TempOffsetRows.Columns.Add("qtymtx", Type.GetType("System.Int16"));//小台執行
            TempOffsetRows.Columns.Add("qtytmf", Type.GetType("System.Int16"));//微台執行
            TempOffsetRows.Columns.Add("bs", Type.GetType("System.String"));//商品
            TempOffsetRows.Columns.Add("month", Type.GetType("System.String"));//月份
        }
        /// <summary>
        /// Filters dvOffset, binds it to gridFitxOffset, adds the buy/sell styles, configures each
        /// column by field name and finally triggers the layout resize. It is called after every
        /// position query.
        /// </summary>
        private void ShowGrid()
        {
            try
            {
                // The account filter from UcGroupAccount is combined with a quantity condition.
                // Rows whose CanExcQty and CanExcMTXQty are both zero or less are hidden even if
                // CanExcTMFQty is positive.
                if (UcGroupAccount.WhereAccount != "")
                {
                    dvOffset.RowFilter = UcGroupAccount.WhereAccount + " and (CanExcQty > 0 or CanExcMTXQty > 0) ";
                }
                else
                {
                    dvOffset.RowFilter = " CanExcQty > 0 or CanExcMTXQty > 0 ";
                }

                // Binding to the view means ticking or editing cells writes straight into the
                // offset table rows.
                this.gridFitxOffset.SetDataBinding(dvOffset, "");

            }
            catch (System.Exception ee)
            {
                // A binding or filter error is shown in a message box, but the column setup below
                // still runs.
                MessageBox.Show(ee.ToString());
            }

            // Named styles read by gridFitxOffset_OwnerDrawCell: Buy/Sell set a background colour
            // and BuyFont/SellFont set a text colour, taken from ColorSetting.
            this.gridFitxOffset.Styles.Add("Buy").BackColor = ColorSetting.Instance.ColorBF;
            this.gridFitxOffset.Styles.Add("Sell").BackColor = ColorSetting.Instance.ColorSF;
            this.gridFitxOffset.Styles.Add("BuyFont").ForeColor = ColorSetting.Instance.ColorB;
            this.gridFitxOffset.Styles.Add("SellFont").ForeColor = ColorSetting.Instance.ColorS;
            // Starts at -1 so the first block's increment configures column 0; each block then
            // names a column after a field of the bound table.
            int iCol = -1;
            // Light yellow background for alternate rows.
            this.gridFitxOffset.Styles["Alternate"].BackColor = Color.FromArgb(255, 255, 204);

            // Tick-box column bound to Checked; it is one of only four editable columns, and
            // btnSendAll_Click reads it to pick rows.
            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Name = "Checked";
            this.gridFitxOffset.Cols[iCol].Caption = " ";
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Width = 30;
            this.gridFitxOffset.Cols[iCol].DataType = typeof(System.Boolean);
            this.gridFitxOffset.Cols[iCol].AllowEditing = true;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.White;

            // The FITX month is the only month shown. updateFitxOffset writes the same month into
            // all three month fields of a new row.
            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "年月";
            this.gridFitxOffset.Cols[iCol].Name = "Month_FITX";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffset.Cols[iCol].Width = 60;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.LightYellow;

            // Product code and side columns are hidden but stay in the grid, because
            // gridFitxOffset_OwnerDrawCell reads BS_FITX, BS_FIMTX and BS_FITM by name to colour
            // cells.
            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "商品";
            this.gridFitxOffset.Cols[iCol].Name = "Com_FITX";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffset.Cols[iCol].Width = 60;     
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.LightYellow;
            this.gridFitxOffset.Cols[iCol].Visible = false;

            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "買賣";
            this.gridFitxOffset.Cols[iCol].Name = "BS_FITX";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffset.Cols[iCol].Width = 60;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.LightYellow;
            this.gridFitxOffset.Cols[iCol].Visible =false;

            // Visible FITX position lots; the owner-draw handler paints its background by the FITX
            // side.
            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "大台口數";
            this.gridFitxOffset.Cols[iCol].Name = "Lots_FITX";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(int);
            this.gridFitxOffset.Cols[iCol].Format = "#,##0";
            this.gridFitxOffset.Cols[iCol].Width = 70;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.LightYellow;

            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "商品";
            this.gridFitxOffset.Cols[iCol].Name = "Com_FIMTX";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffset.Cols[iCol].Width = 60;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.LightYellow;
            this.gridFitxOffset.Cols[iCol].Visible =false;

            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "年月";
            this.gridFitxOffset.Cols[iCol].Name = "Month_FIMTX";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffset.Cols[iCol].Width = 60;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.LightYellow;
            this.gridFitxOffset.Cols[iCol].Visible = false;

            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "買賣";
            this.gridFitxOffset.Cols[iCol].Name = "BS_FIMTX";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffset.Cols[iCol].Width = 50;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.LightYellow;
            this.gridFitxOffset.Cols[iCol].Visible = false;

            // Visible FIMTX lots, coloured by the FIMTX side in the owner-draw handler.
            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "小台口數";
            this.gridFitxOffset.Cols[iCol].Name = "Lots_FIMTX";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(int);
            this.gridFitxOffset.Cols[iCol].Format = "#,##0";
            this.gridFitxOffset.Cols[iCol].Width = 70;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.Azure;

            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "商品";
            this.gridFitxOffset.Cols[iCol].Name = "Com_FITM";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffset.Cols[iCol].Width = 60;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.LightYellow;
            this.gridFitxOffset.Cols[iCol].Visible = false;

            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "年月";
            this.gridFitxOffset.Cols[iCol].Name = "Month_FITM";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffset.Cols[iCol].Width = 60;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.LightYellow;
            this.gridFitxOffset.Cols[iCol].Visible = false;

            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "買賣";
            this.gridFitxOffset.Cols[iCol].Name = "BS_FITM";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffset.Cols[iCol].Width = 50;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.LightYellow;
            this.gridFitxOffset.Cols[iCol].Visible = false;

            // Visible FITM lots, coloured by the FITM side in the owner-draw handler.
            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "微台口數";
            this.gridFitxOffset.Cols[iCol].Name = "Lots_FITM";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(int);
            this.gridFitxOffset.Cols[iCol].Format = "#,##0";
            this.gridFitxOffset.Cols[iCol].Width = 70;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.Azure;

            // The three available-quantity columns are hidden; btnSendAll_Click still compares
            // them against the requested quantities.
            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "大可抵口數";
            this.gridFitxOffset.Cols[iCol].Name = "CanExcQty";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(int);
            this.gridFitxOffset.Cols[iCol].Format = "#,##0";
            this.gridFitxOffset.Cols[iCol].Width = 80;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.LightYellow;
            this.gridFitxOffset.Cols[iCol].Visible = false;

            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "小可抵口數";
            this.gridFitxOffset.Cols[iCol].Name = "CanExcMTXQty";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(int);
            this.gridFitxOffset.Cols[iCol].Format = "#,##0";
            this.gridFitxOffset.Cols[iCol].Width = 80;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.Azure;
            this.gridFitxOffset.Cols[iCol].Visible =false;

            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "微可抵口數";
            this.gridFitxOffset.Cols[iCol].Name = "CanExcTMFQty";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(int);
            this.gridFitxOffset.Cols[iCol].Format = "#,##0";
            this.gridFitxOffset.Cols[iCol].Width = 80;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.Azure;
            this.gridFitxOffset.Cols[iCol].Visible = false;

            // Editable requested quantity for FITX. The position query initialises it from
            // CanExcQty, and the send handler rejects a row where it exceeds that value.
            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "大執行口數";
            this.gridFitxOffset.Cols[iCol].Name = "ToExcQty";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(int);
            this.gridFitxOffset.Cols[iCol].Format = "#,##0";
            this.gridFitxOffset.Cols[iCol].Width = 80;
            this.gridFitxOffset.Cols[iCol].AllowEditing = true;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.RightBottom;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.White;

            // Editable requested quantity for FIMTX, checked against CanExcMTXQty on send.
            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "小執行口數";
            this.gridFitxOffset.Cols[iCol].Name = "ToExcMTXQty";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(int);
            this.gridFitxOffset.Cols[iCol].Format = "#,##0";
            this.gridFitxOffset.Cols[iCol].Width = 80;
            this.gridFitxOffset.Cols[iCol].AllowEditing = true;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.RightBottom;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.White;

            // Editable requested quantity for FITM, checked against CanExcTMFQty on send.
            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "微執行口數";
            this.gridFitxOffset.Cols[iCol].Name = "ToExcTMFQty";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(int);
            this.gridFitxOffset.Cols[iCol].Format = "#,##0";
            this.gridFitxOffset.Cols[iCol].Width = 80;
            this.gridFitxOffset.Cols[iCol].AllowEditing = true;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.RightBottom;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.White;

            // Account column, so rows of several accounts can be told apart.
            this.gridFitxOffset.Cols.Add(); iCol++;
            this.gridFitxOffset.Cols[iCol].Caption = "帳號";
            this.gridFitxOffset.Cols[iCol].Name = "Account";
            this.gridFitxOffset.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffset.Cols[iCol].Width = 55;
            this.gridFitxOffset.Cols[iCol].AllowEditing = false;
            this.gridFitxOffset.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffset.Cols[iCol].Style.BackColor = Color.LightYellow;

            // Cuts the column count to the 21 configured here, dropping any extra columns the
            // binding produced.
            this.gridFitxOffset.Cols.Count = iCol + 1;

            // TChangeStyleForm is applied only after all columns exist, so it sees the final set.
            TChangeStyleForm csform = new TChangeStyleForm(gridFitxOffset, false);
            csform.ModifyField();

            // OwnerDrawCell events are raised only in OwnerDraw mode, and
            // gridFitxOffset_OwnerDrawCell depends on them.
            this.gridFitxOffset.DrawMode = DrawModeEnum.OwnerDraw;

            // A synthetic ItemAdded event runs the resize logic after every rebinding, even when
            // the grid raised no refresh event of its own.
            this.gridFitxOffset_AfterDataRefresh(gridFitxOffset, new ListChangedEventArgs(ListChangedType.ItemAdded, 0));
        }

        /// <summary>
        /// Chooses a cell style for the six quantity columns from the side stored in the matching
        /// BS_ column of the same row. Other columns keep their default style.
        /// </summary>
        private void gridFitxOffset_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // The sender cast keeps the handler tied to whichever grid raised the event.
            C1FlexGrid flexGrid = (C1FlexGrid)sender;

            // Header rows and empty cells are skipped, so a missing value is never read for its
            // side.
            if (e.Row < flexGrid.Rows.Fixed)
                return;
            if (flexGrid[e.Row, e.Col] == null)
                return;

            try
            {
                // Lots_ columns get a background (Buy/Sell) and ToExc columns a text colour
                // (BuyFont/SellFont). Any side value other than "B" is painted as sell. Example:
                // BS_FIMTX "S" paints Lots_FIMTX with the Sell background.
                switch (flexGrid.Cols[e.Col].Name)
                {
                    case "ToExcQty":
                        if (flexGrid[e.Row, "BS_FITX"].ToString() == "B")
                        {
                            e.Style = flexGrid.Styles["BuyFont"];
                        }
                        else
                        {
                            e.Style = flexGrid.Styles["SellFont"];
                        }
                        break;
                    case "Lots_FITX":
                        if (flexGrid[e.Row,"BS_FITX"].ToString() == "B")
                        {
                            e.Style = flexGrid.Styles["Buy"];
                        }
                        else
                        {
                            e.Style = flexGrid.Styles["Sell"];
                        }
                        break;
                    case "ToExcMTXQty":
                        if (flexGrid[e.Row, "BS_FIMTX"].ToString() == "B")
                        {
                            e.Style = flexGrid.Styles["BuyFont"];
                        }
                        else
                        {
                            e.Style = flexGrid.Styles["SellFont"];
                        }
                        break;
                    case "Lots_FIMTX":
                        if (flexGrid[e.Row, "BS_FIMTX"].ToString() == "B")
                        {
                            e.Style = flexGrid.Styles["Buy"];
                        }
                        else
                        {
                            e.Style = flexGrid.Styles["Sell"];
                        }
                        break;
                    case "ToExcTMFQty":
                        if (flexGrid[e.Row, "BS_FITM"].ToString() == "B")
                        {
                            e.Style = flexGrid.Styles["BuyFont"];
                        }
                        else
                        {
                            e.Style = flexGrid.Styles["SellFont"];
                        }
                        break;
                    case "Lots_FITM":
                        if (flexGrid[e.Row, "BS_FITM"].ToString() == "B")
                        {
                            e.Style = flexGrid.Styles["Buy"];
                        }
                        else
                        {
                            e.Style = flexGrid.Styles["Sell"];
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception excc)
            {
                // Drawing errors are only logged, so a failing cell keeps its default style and
                // painting continues.
                Global.swLog.WriteLine("BRIVATIX7311 gridFitxOffset_OwnerDrawCell: " + excc.ToString());
            }
        }

        /// <summary>
        /// 顯示查詢結果
        /// </summary>
        private void ShowGrid2()
        {
            // A new view is built on each call, filtered by the account selection and sorted by
            // apply_time, showing current rows only.
            dvOffestlog = new DataView(offsetlog, UcGroupAccount.WhereAccount, "apply_time", DataViewRowState.CurrentRows);
            // Binding first gives the grid the table's fields, which the blocks below then
            // configure by name.
            this.gridFitxOffsetLog.SetDataBinding(dvOffestlog, "");

            // Starts at -1 so the first block's increment configures column 0.
            int iCol = -1;

            // Light yellow background for alternate rows.
            this.gridFitxOffsetLog.Styles["Alternate"].BackColor = Color.FromArgb(255, 255, 204);

            // All log columns are read-only; the grid only displays the history.
            this.gridFitxOffsetLog.Cols.Add(); iCol++;
            this.gridFitxOffsetLog.Cols[iCol].Caption = "年月";
            this.gridFitxOffsetLog.Cols[iCol].Name = "month";
            this.gridFitxOffsetLog.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffsetLog.Cols[iCol].Width = 60;
            this.gridFitxOffsetLog.Cols[iCol].AllowEditing = false;
            this.gridFitxOffsetLog.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].Style.BackColor = Color.White;

            // FITX, FIMTX and FITM side/lots pairs are each given their own background colour so
            // the three products read as groups.
            this.gridFitxOffsetLog.Cols.Add(); iCol++;
            this.gridFitxOffsetLog.Cols[iCol].Caption = "大台買賣";
            this.gridFitxOffsetLog.Cols[iCol].Name = "bs_fitx";
            this.gridFitxOffsetLog.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffsetLog.Cols[iCol].Width = 60;
            this.gridFitxOffsetLog.Cols[iCol].AllowEditing = false;
            this.gridFitxOffsetLog.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].Style.BackColor = Color.LightYellow;

            this.gridFitxOffsetLog.Cols.Add(); iCol++;
            this.gridFitxOffsetLog.Cols[iCol].Caption = "大台口數";
            this.gridFitxOffsetLog.Cols[iCol].Name = "lots_fitx";
            this.gridFitxOffsetLog.Cols[iCol].DataType = typeof(int);
            this.gridFitxOffsetLog.Cols[iCol].Format = "#,##0";
            this.gridFitxOffsetLog.Cols[iCol].Width = 60;
            this.gridFitxOffsetLog.Cols[iCol].AllowEditing = false;
            this.gridFitxOffsetLog.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].Style.BackColor = Color.LightYellow;

            this.gridFitxOffsetLog.Cols.Add(); iCol++;
            this.gridFitxOffsetLog.Cols[iCol].Caption = "小台買賣";
            this.gridFitxOffsetLog.Cols[iCol].Name = "bs_fimtx";
            this.gridFitxOffsetLog.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffsetLog.Cols[iCol].Width = 60;
            this.gridFitxOffsetLog.Cols[iCol].AllowEditing = false;
            this.gridFitxOffsetLog.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].Style.BackColor = Color.Azure;

            this.gridFitxOffsetLog.Cols.Add(); iCol++;
            this.gridFitxOffsetLog.Cols[iCol].Caption = "小台口數";
            this.gridFitxOffsetLog.Cols[iCol].Name = "lots_fimtx";
            this.gridFitxOffsetLog.Cols[iCol].DataType = typeof(int);
            this.gridFitxOffsetLog.Cols[iCol].Format = "#,##0";
            this.gridFitxOffsetLog.Cols[iCol].Width = 60;
            this.gridFitxOffsetLog.Cols[iCol].AllowEditing = false;
            this.gridFitxOffsetLog.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].Style.BackColor = Color.Azure;

            this.gridFitxOffsetLog.Cols.Add(); iCol++;
            this.gridFitxOffsetLog.Cols[iCol].Caption = "微台買賣";
            this.gridFitxOffsetLog.Cols[iCol].Name = "bs_fitm";
            this.gridFitxOffsetLog.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffsetLog.Cols[iCol].Width = 60;
            this.gridFitxOffsetLog.Cols[iCol].AllowEditing = false;
            this.gridFitxOffsetLog.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].Style.BackColor = Color.SeaShell;

            this.gridFitxOffsetLog.Cols.Add(); iCol++;
            this.gridFitxOffsetLog.Cols[iCol].Caption = "微台口數";
            this.gridFitxOffsetLog.Cols[iCol].Name = "lots_fitm";
            this.gridFitxOffsetLog.Cols[iCol].DataType = typeof(int);
            this.gridFitxOffsetLog.Cols[iCol].Format = "#,##0";
            this.gridFitxOffsetLog.Cols[iCol].Width = 60;
            this.gridFitxOffsetLog.Cols[iCol].AllowEditing = false;
            this.gridFitxOffsetLog.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].Style.BackColor = Color.SeaShell;

            // Offset request number as returned by the backend.
            this.gridFitxOffsetLog.Cols.Add(); iCol++;
            this.gridFitxOffsetLog.Cols[iCol].Caption = "互抵單號";
            this.gridFitxOffsetLog.Cols[iCol].Name = "mts_no";
            this.gridFitxOffsetLog.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffsetLog.Cols[iCol].Width = 60;
            this.gridFitxOffsetLog.Cols[iCol].AllowEditing = false;
            this.gridFitxOffsetLog.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].Style.BackColor = Color.White;

            // Status text from the backend, given the widest column.
            this.gridFitxOffsetLog.Cols.Add(); iCol++;
            this.gridFitxOffsetLog.Cols[iCol].Caption = "狀態說明";
            this.gridFitxOffsetLog.Cols[iCol].Name = "msg";
            this.gridFitxOffsetLog.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffsetLog.Cols[iCol].Width = 160;
            this.gridFitxOffsetLog.Cols[iCol].AllowEditing = false;
            this.gridFitxOffsetLog.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].Style.BackColor = Color.White;

            // apply_time is also the sort key of dvOffestlog.
            this.gridFitxOffsetLog.Cols.Add(); iCol++;
            this.gridFitxOffsetLog.Cols[iCol].Caption = "申請時間";
            this.gridFitxOffsetLog.Cols[iCol].Name = "apply_time";
            this.gridFitxOffsetLog.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffsetLog.Cols[iCol].Width = 60;
            this.gridFitxOffsetLog.Cols[iCol].AllowEditing = false;
            this.gridFitxOffsetLog.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].Style.BackColor = Color.White;

            this.gridFitxOffsetLog.Cols.Add(); iCol++;
            this.gridFitxOffsetLog.Cols[iCol].Caption = "帳號";
            this.gridFitxOffsetLog.Cols[iCol].Name = "account";
            this.gridFitxOffsetLog.Cols[iCol].DataType = typeof(string);
            this.gridFitxOffsetLog.Cols[iCol].Width = 55;
            this.gridFitxOffsetLog.Cols[iCol].AllowEditing = false;
            this.gridFitxOffsetLog.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridFitxOffsetLog.Cols[iCol].Style.BackColor = Color.White;

            // Trims the grid to the ten configured columns.
            this.gridFitxOffsetLog.Cols.Count = iCol + 1;

            TChangeStyleForm csform = new TChangeStyleForm(gridFitxOffsetLog, false);
            csform.ModifyField();

            // Owner draw mode is set here as well, although only the position grid has an
            // OwnerDrawCell handler attached.
            this.gridFitxOffsetLog.DrawMode = DrawModeEnum.OwnerDraw;
        }
        #endregion

        #region Event↓↓↓

        /// <summary>
        /// 送出大小台互抵申請
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnSendAll_Click(object sender, EventArgs e)
        {
            // Captured before anything else so ExecFitxOffset's completion can restore this value
            // once the request finishes.
            可下單狀況 = Global.國內可下單;
            try
            {
                // Filled by SignSignature only in modes that sign.
                string signature = "";
                Logger.TraceLog("[大小台互抵]按下送出");
                // Refresh repaints the label at once, because the rest of the handler runs on the
                // UI thread without yielding.
                labMsg3.Text = "執行中...請勿重覆執行...";
                labMsg3.ForeColor = Color.Red;
                labMsg3.Refresh();
                

                // No query has bound data yet, or the filtered view is empty.
                if (dvOffset == null || dvOffset.Count == 0)
                {
                    labMsg3.Text = "無資料";
                    labMsg3.ForeColor = SystemColors.ControlText;
                    return;
                }

                // Rows are walked in view order. Each failed check leaves its message in labMsg3
                // and moves on to the next row. The first checked row that passes every check is
                // executed, and the handler then returns.
                foreach (DataRowView row in dvOffset)
                {
                    // Convert.ToBoolean reads the tick box bound to the Checked column.
                    if (System.Convert.ToBoolean(row["Checked"]))
                    {
                        // This zero test and the one below look only at the FITX and FIMTX
                        // quantities.
                        if (System.Convert.ToInt16(row["ToExcQty"]) == 0 && System.Convert.ToInt16(row["ToExcMTXQty"]) == 0)
                        {
                            labMsg3.Text = "已無可執行口數，";
                            continue;
                        }
                        if (System.Convert.ToInt16(row["CanExcQty"]) == 0 && System.Convert.ToInt16(row["CanExcMTXQty"]) == 0)
                        {
                            labMsg3.Text = "已無可抵口數，";
                            continue;
                        }
                        // Each product's requested quantity must not exceed its available
                        // quantity. Example: CanExcQty 2 with ToExcQty 3 skips the row with
                        // "可抵口數不足，".
                        if (System.Convert.ToInt16(row["CanExcQty"]) < System.Convert.ToInt16(row["ToExcQty"]))
                        {
                            labMsg3.Text = "可抵口數不足，";
                            continue;
                        }
                        if(System.Convert.ToInt16(row["CanExcMTXQty"]) < System.Convert.ToInt16(row["ToExcMTXQty"]))
                        {
                            labMsg3.Text = "可抵口數不足，";
                            continue;
                        }

                        if (System.Convert.ToInt16(row["CanExcTMFQty"]) < System.Convert.ToInt16(row["ToExcTMFQty"]))
                        {
                            labMsg3.Text = "可抵口數不足，";
                            continue;
                        }

                        // Buy-side quantities add to OpenQty and sell-side ones to CloseQty,
                        // weighted 20 for FITX, 5 for FIMTX and 1 for FITM. The totals must match.
                        // Example: FITX sell 1 gives CloseQty 20 and FIMTX buy 4 gives OpenQty 20,
                        // so the row proceeds; FIMTX buy 3 would give 15 and fail.
                        int OpenQty = 0;
                        int CloseQty = 0;

                        int temp = 0;

                        OpenQty = 0;

                        // A side or quantity that is DBNull, a side other than "B" or "S", or a
                        // quantity that does not parse adds nothing to either total.
                        if (row["BS_FITX"] != System.DBNull.Value && row["ToExcQty"] != System.DBNull.Value && row["BS_FITX"].ToString() == "B" && int.TryParse(row["ToExcQty"].ToString(), out temp))
                        {
                            OpenQty += 20* temp;
                        }
                        else if (row["BS_FITX"] != System.DBNull.Value && row["ToExcQty"] != System.DBNull.Value && row["BS_FITX"].ToString() == "S" && int.TryParse(row["ToExcQty"].ToString(), out temp))
                        {
                            CloseQty += 20 * temp;
                        }

                        if (row["BS_FIMTX"] != System.DBNull.Value && row["ToExcMTXQty"] != System.DBNull.Value && row["BS_FIMTX"].ToString() == "B" && int.TryParse(row["ToExcMTXQty"].ToString(), out temp))
                        {
                            OpenQty += 5 * temp;
                        }
                        else if (row["BS_FIMTX"] != System.DBNull.Value && row["ToExcMTXQty"] != System.DBNull.Value && row["BS_FIMTX"].ToString() == "S" && int.TryParse(row["ToExcMTXQty"].ToString(), out temp))
                        {
                            CloseQty +=5 * temp;
                        }

                        if (row["BS_FITM"] != System.DBNull.Value && row["ToExcTMFQty"] != System.DBNull.Value && row["BS_FITM"].ToString() == "B" && int.TryParse(row["ToExcTMFQty"].ToString(), out temp))
                        {
                            OpenQty += temp;
                        }
                        else if (row["BS_FITM"] != System.DBNull.Value && row["ToExcTMFQty"] != System.DBNull.Value && row["BS_FITM"].ToString() == "S" && int.TryParse(row["ToExcTMFQty"].ToString(), out temp))
                        {
                            CloseQty +=temp;
                        }

                        // An unbalanced row is skipped; a later checked row can still be sent.
                        if (OpenQty != CloseQty)
                        {
                            labMsg3.Text = "互抵口數比例不符，";
                            continue;
                        }

                        // Signing runs in every AppConfigMode except "0" and "4".
                        if (Global.AppConfigMode != "0" && Global.AppConfigMode != "4")
                        {
                            // Comma-joined plain text, in this order: trader key, account, trader,
                            // FITX month, then side and requested quantity for FITX, FIMTX and
                            // FITM.
                            string strPlain = Global.Trader.Key + "," + row["Account"].ToString() + "," + row["Trader"].ToString() + "," 
                                + row["Month_FITX"].ToString() + "," + row["BS_FITX"].ToString() + "," + row["ToExcQty"].ToString() + "," 
                                + row["BS_FIMTX"].ToString() + "," + row["ToExcMTXQty"].ToString() + "," 
                                + row["BS_FITM"].ToString() + "," + row["ToExcTMFQty"].ToString();
                            // A signing failure ends the whole click, not just this row, and
                            // labMsg3 keeps its in-progress text.
                            if (!SignSignature(strPlain, ref signature))
                            {
                                MessageBox.Show("簽章失敗 !!", "大小台互抵", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                Logger.TraceLog("[大小台互抵]簽章失敗");
                                return;
                            }
                        }

                        // The branch passed to the backend comes from Global.DsAccount. An account
                        // missing there is reported in a message box and its row skipped.
                        DataRow[] rows = Global.DsAccount.Tables[0].Select("account='" + row["Account"].ToString() + "'");
                        if (rows.Length == 0)
                        {
                            MessageBox.Show("找不到客戶分公司資料 !! (" + row["Account"].ToString() + ")", "大小台互抵", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }

                        // The row is unticked before the request is made, so it stays unticked
                        // whether or not the backend accepts it.
                        row.Row["Checked"] = false;

                        // Logs the three month/side/quantity triples that passed validation.
                        Logger.TraceLog("[大小台互抵]檢查OK: " + row["Month_FITX"].ToString() + " " + row["BS_FITX"].ToString() + " " + row["ToExcQty"].ToString() + " "
                            + row["Month_FIMTX"].ToString() + " " + row["BS_FIMTX"].ToString() + " " + row["ToExcMTXQty"].ToString()+ " "
                            + row["Month_FITM"].ToString() + " " + row["BS_FITM"].ToString() + " " + row["ToExcTMFQty"].ToString());
                        // Start time for the elapsed-milliseconds trace written after the call.
                        DateTime start = DateTime.Now;
                        // IsAuto false selects the interactive path in ExecFitxOffset: button
                        // disabling, the backend call and the queued UI refresh.
                        ExecFitxOffset(rows[0]["branch"].ToString(), row["Account"].ToString(), row["Trader"].ToString(), 
                            row["Month_FITX"].ToString(), row["BS_FITX"].ToString(), System.Convert.ToInt16(row["ToExcQty"]),
                            row["Month_FIMTX"].ToString(), row["BS_FIMTX"].ToString(), System.Convert.ToInt16(row["ToExcMTXQty"]),
                            row["Month_FITM"].ToString(), row["BS_FITM"].ToString(),System.Convert.ToInt16(row["ToExcTMFQty"]),
                            false);
                        DateTime end = DateTime.Now;
                        Logger.TraceLog("[大小台互抵]執行時間:" + (end - start).TotalMilliseconds);
                        // Returning here means one row is executed per click; other checked rows
                        // wait for another click.
                        return;
                    }
                }

                // Reached only when no row was executed. The text is appended, so a skip message
                // ending in "，" reads as one sentence with "執行完成".
                labMsg3.Text += "執行完成";
                labMsg3.ForeColor = SystemColors.ControlText;
            }
            catch(Exception ee)
            {
                Global.swLog.WriteLine("7311.btnSendAll_Click:" + ee.Message + ee.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();

                // Any exception resets the label to "無資料" after logging.
                labMsg3.Text = "無資料";
                labMsg3.ForeColor = SystemColors.ControlText;
                return;
            }
        }

        /// <summary>
        /// Books an offset of up to qty, qty_fimtx and qty_fitm lots. When IsAuto is false it first
        /// asks the backend and arranges the UI refresh. When the request succeeds, or IsAuto is
        /// true, it reduces the matching Global.OIReport rows and trade rows product by product. It
        /// then notifies the owned forms whose names start with BRIVATIX7205 or BRIVATIX72052.
        /// </summary>
        internal void ExecFitxOffset(string branch, string account, string sales_id, string month, string bs, int qty,string month_fimtx,string bs_fimtx,int qty_fimtx,string month_fitm,string bs_fitm,int qty_fitm, bool IsAuto)
        {
            // Automatic callers skip the backend call and go straight to local booking, because re
            // starts as true for them.
            bool re = IsAuto;
            if (!IsAuto)
            {
                string errmsg;

                // The button stays disabled until the queued completion or timerWebService_Tick
                // re-enables it.
                if (btnSendAll.Enabled)
                {
                    btnSendAll.Enabled = false;
                    btnSendAll.BackColor = Color.Gray;
                    btnSendAll.Refresh();
                }
                labMsg3.Text = "查詢中...請勿重覆執行...";
                labMsg3.ForeColor = Color.Red;
                labMsg3.Refresh();

                // Synchronous backend call on the UI thread. It returns success and fills errmsg,
                // which the completion shows on failure.
                re = Global.edsQuery.mm查凌群後台_執行大小台互抵(branch, account, sales_id, month, bs, bs_fimtx, bs_fitm, qty, qty_fimtx,qty_fitm, out errmsg);

                // The thread-pool item only posts the completion back with BeginInvoke. Because
                // this method keeps running on the UI thread, the posted work runs after the local
                // booking below and after the click handler returns.
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(delegate(object o)
                {
                    try
                    {
                        Global.frmMain.BeginInvoke(new MethodInvoker(() =>
                        {
                            // Stops the fallback timer, restores the button and the captured
                            // order-permission flag, shows the result, and re-runs the position
                            // query and then the log query.
                            timerWebService.Stop();
                            btnSendAll.Enabled = true;
                            btnSendAll.BackColor = Color.FromArgb(192, 192, 255);
                            btnSendAll.Refresh();
                            Global.國內可下單 = 可下單狀況;
                            if (re)
                            {
                                labMsg3.Text = "執行完成";
                                labMsg3.ForeColor = SystemColors.ControlText;
                            }
                            else
                            {
                                labMsg3.Text = errmsg;
                                labMsg3.ForeColor = Color.Red;
                            }

                            btnQueryOffset.PerformClick();
                            btnQuery.PerformClick();
                        }));
                    }
                    catch
                    {

                    }

                }), "");

                // Started after the completion is posted; it fires only if the completion has not
                // stopped it within 30 seconds.
                timerWebService.Start();
            }

            // Remaining quantities per product, reduced as lots are taken from old positions and
            // trade rows.
            int toExcQty =qty;
            int toExcMTXQty = qty_fimtx;
            int toExcTMFQty = qty_fitm;
            try
            {
                // Local books change only after backend success, or directly for automatic calls.
                if (re)
                {
                    // MonthEncode turns each product and month into the symbol used as a key in
                    // Global.OIReport and in the trade views.
                    string symbol = lib.MonthEncode("FITX", month, "", 'F');
                    string symbol_fimtx = lib.MonthEncode("FIMTX", month_fimtx, "", 'F');
                    string symbol_fitm = lib.MonthEncode("FITM", month_fitm, "", 'F');
                    // The same key array is reused for all three lookups; Rows.Find reads it at
                    // call time, so changing slots 2 and 3 afterwards does not affect earlier
                    // results.
                    object[] key = { account, sales_id, symbol, bs };
                    DataRow row = Global.OIReport.Rows.Find(key);
                    key[2] = symbol_fimtx;
                    key[3] = bs_fimtx;
                    DataRow row_fimtx= Global.OIReport.Rows.Find(key);
                    key[2] = symbol_fitm;
                    key[3] = bs_fitm;
                    DataRow row_fitm = Global.OIReport.Rows.Find(key);

                    // Booking happens only when at least two of the three products have an
                    // open-interest row. Example: FITX and FITM found with FIMTX missing passes;
                    // FITX alone fails, and the loop below still notifies the forms.
                    if (row != null && (row_fimtx != null || row_fitm != null) || (row_fimtx != null&&row_fitm!=null))
                    {
                        // Accumulators are reset inside each product block before use.
                        int tempVolumn = 0;
                        int BuyLotsNew = 0;
                        int SellLotsNew = 0;
                        double BuyAvgPriceNew = 0;
                        double SellAvgPriceNew = 0;
                        double open_amt = 0;
                        double close_amt = 0;
                        if (row != null)
                        {
                            //=================日盤平倉===============================================================
                            tempVolumn = 0;
                            // Older positions are consumed first. Available = |LotsOld| -
                            // close_qty_Old, taken up to the remaining quantity. Example: LotsOld
                            // -3, close_qty_Old 1, toExcQty 5 gives tempVolumn 2, close_qty_Old 3
                            // and toExcQty 3.
                            if (System.Math.Abs((int)row["LotsOld"]) - (int)row["close_qty_Old"] > 0)
                            {
                                tempVolumn = System.Math.Abs((int)row["LotsOld"]) - (int)row["close_qty_Old"] > toExcQty ? toExcQty : System.Math.Abs((int)row["LotsOld"]) - (int)row["close_qty_Old"];
                                row["close_qty_Old"] = (int)row["close_qty_Old"] + tempVolumn;
                                toExcQty = toExcQty - tempVolumn;

                                // close_amt_Old is positive when the row side is sell with
                                // positive LotsOld, or buy with negative LotsOld, and negative
                                // otherwise, using factor 200 times AVGPriceOld times closed lots.
                                if (((row["BS"].ToString() == "S" && (int)row["LotsOld"] > 0) || (row["BS"].ToString() == "B" && (int)row["LotsOld"] < 0)))
                                {
                                    row["close_amt_Old"] = (double)(200 * (double)row["AVGPriceOld"] * (int)row["close_qty_Old"]);
                                }
                                else
                                {
                                    row["close_amt_Old"] = (double)(-200 * (double)row["AVGPriceOld"] * (int)row["close_qty_Old"]);
                                }

                                // Once every old lot is closed, open_amt_Old becomes 0; otherwise
                                // it values the lots still open at AVGPriceOld.
                                if (System.Math.Abs((int)row["LotsOld"]) > (int)row["close_qty_Old"])
                                {
                                    row["open_amt_Old"] = (double)(200 * (double)row["AVGPriceOld"] * (System.Math.Abs((int)row["LotsOld"]) - (int)row["close_qty_Old"]));
                                }
                                else
                                {
                                    row["open_amt_Old"] = 0;
                                }
                                // Lots drops by the lots just closed from the old position.
                                row["Lots"] = Convert.ToInt16(row["Lots"]) - tempVolumn;
                            }
                            // Trade rows for this symbol and side, in the order dvTradeCloseAmt
                            // returns them, receive the remaining quantity in turn.
                            DataRowView[] tradeArray = Global.dvTradeCloseAmt.FindRows(new object[] { account, sales_id, symbol, bs });

                            // Once the remaining quantity reaches zero, later trade rows are left
                            // untouched.
                            for (int i = 0; i < tradeArray.Length; i++)
                                if (toExcQty > 0)
                                {
                                    // Each row gives up at most its unclosed lots. Example:
                                    // trade_qty 2, close_qty 0, remaining 3 gives tempVolumn 2,
                                    // leaving 1 for the next row.
                                    tempVolumn = (short)tradeArray[i]["trade_qty"] - (short)tradeArray[i]["close_qty"] > toExcQty ? toExcQty : (short)tradeArray[i]["trade_qty"] - (short)tradeArray[i]["close_qty"];
                                    tradeArray[i]["close_qty"] = Convert.ToInt16(tradeArray[i]["close_qty"]) + tempVolumn;
                                    // close_amt is negative for buy trades and positive otherwise,
                                    // 200 times price times total closed lots.
                                    tradeArray[i]["close_amt"] = (
                                    tradeArray[i]["bs"].ToString() == "B" ? -1 : 1) //委託別正負號，供顯像計算(小於0 才是平倉)
                                    * 200
                                    * System.Convert.ToDouble(tradeArray[i]["price"])
                                    * (short)tradeArray[i]["close_qty"];
                                    toExcQty -= tempVolumn;
                                    // A fully closed trade has no open amount; otherwise its
                                    // unclosed lots are valued at its price.
                                    if ((short)tradeArray[i]["close_qty"] >= (short)tradeArray[i]["trade_qty"])
                                    {
                                        tradeArray[i]["open_amt"] = 0;
                                    }
                                    else
                                    {
                                        tradeArray[i]["open_amt"] =
                                        200
                                        * (decimal)tradeArray[i]["price"]
                                        * ((short)tradeArray[i]["trade_qty"] - (short)tradeArray[i]["close_qty"]);
                                    }
                                    // Lots also drop per trade, and LotsDayTrade drops as well
                                    // when the trade's offset is "沖".
                                    row["Lots"] = Convert.ToInt16(row["Lots"]) - tempVolumn;
                                    if (tradeArray[i]["offset"].ToString() == "沖")
                                    {
                                        row["LotsDayTrade"] = Convert.ToInt16(row["LotsDayTrade"]) - tempVolumn;
                                    }
                                }

                            // IsClose is set on every fully closed row, including rows closed
                            // before this call.
                            for (int i = tradeArray.Length - 1; i >= 0; i--)
                                if ((short)tradeArray[i]["close_qty"] >= (short)tradeArray[i]["trade_qty"])
                                {
                                    tradeArray[i]["IsClose"] = true;
                                }

                            // Buy and sell totals are recomputed from scratch over all trades of
                            // this symbol.
                            BuyLotsNew = 0;
                            SellLotsNew = 0;
                            BuyAvgPriceNew = 0;
                            SellAvgPriceNew = 0;
                            // Amounts start from the old position's values, then add each matching
                            // trade's non-zero amounts.
                            open_amt = (double)row["open_amt_Old"];
                            close_amt = (double)row["close_amt_Old"];

                            // All trades of the account and sales id; rows of other symbols are
                            // skipped inside the loop.
                            DataRowView[] demoArray = Global.dvTrade.FindRows(new object[] { account, sales_id });
                            for (int i = 0; i < demoArray.Length; i++)
                            {
                                if (demoArray[i]["Sym"].ToString() != row["Symbol"].ToString())
                                    continue;
                                if (demoArray[i]["bs"].ToString() == "B")
                                {
                                    BuyLotsNew += (short)demoArray[i]["trade_qty"];
                                    BuyAvgPriceNew += ((short)demoArray[i]["trade_qty"] * System.Convert.ToDouble(demoArray[i]["price"]));
                                }
                                else
                                {
                                    SellLotsNew += (short)demoArray[i]["trade_qty"];
                                    SellAvgPriceNew += ((short)demoArray[i]["trade_qty"] * System.Convert.ToDouble(demoArray[i]["price"]));
                                }
                                if ((double)demoArray[i]["close_amt"] != 0)
                                {
                                    close_amt += (double)demoArray[i]["close_amt"];
                                }
                                if ((double)demoArray[i]["open_amt"] != 0)
                                {
                                    open_amt += (double)demoArray[i]["open_amt"];
                                }
                            }
                            // Averages are price sums divided by lots, or 0 with no lots. Example:
                            // buys 1@18000 and 1@18100 give BuyAvgPriceNew 18050.
                            row["BuyLotsNew"] = BuyLotsNew;
                            row["BuyAvgPriceNew"] = BuyLotsNew > 0 ? BuyAvgPriceNew / BuyLotsNew : 0;
                            row["SellLotsNew"] = SellLotsNew;
                            row["SellAvgPriceNew"] = SellLotsNew > 0 ? SellAvgPriceNew / SellLotsNew : 0;
                            // LotsNew is the net of today's trades expressed on the row's own
                            // side.
                            row["LotsNew"] = row["BS"].ToString() == "B" ? (BuyLotsNew - SellLotsNew) : (SellLotsNew - BuyLotsNew);
                            row["AVGPriceNew"] = (BuyAvgPriceNew + SellAvgPriceNew) / (BuyLotsNew + SellLotsNew);
                            // AVGPrice divides the open amount by the remaining lots and by 200.
                            // Example: open_amt 3,600,000 with Lots 1 gives 18000.
                            row["AVGPrice"] = (int)row["Lots"] != 0 ? open_amt / (int)row["Lots"] / 200 : 0;
                            // float_margin takes the accumulated close amount.
                            row["float_margin"] = close_amt;

                            // Margin is rechecked for the account and the row pushed through
                            // OIReport.UpdateRow after each product's changes.
                            OIReport.checkMarginComp(account, sales_id);
                            OIReport.UpdateRow(row, true);
                        }

                        // Same steps as the FITX block, for the FIMTX row with factor 50 and
                        // toExcMTXQty.
                        if (row_fimtx  != null)
                        {
                            //=================日盤平倉===============================================================
                            tempVolumn = 0;
                            if (System.Math.Abs((int)row_fimtx["LotsOld"]) - (int)row_fimtx["close_qty_Old"] > 0)
                            {
                                // Example: LotsOld 4, close_qty_Old 0, toExcMTXQty 6 closes 4 old
                                // lots and leaves 2 for the trade rows.
                                tempVolumn = System.Math.Abs((int)row_fimtx["LotsOld"]) - (int)row_fimtx["close_qty_Old"] > toExcMTXQty ? toExcMTXQty : System.Math.Abs((int)row_fimtx["LotsOld"]) - (int)row_fimtx["close_qty_Old"];
                                row_fimtx["close_qty_Old"] = (int)row_fimtx["close_qty_Old"] + tempVolumn;
                                toExcMTXQty = toExcMTXQty - tempVolumn;

                                if (((row_fimtx["BS"].ToString() == "S" && (int)row_fimtx["LotsOld"] > 0) || (row_fimtx["BS"].ToString() == "B" && (int)row_fimtx["LotsOld"] < 0)))
                                {
                                    row_fimtx["close_amt_Old"] = (double)(50 * (double)row_fimtx["AVGPriceOld"] * (int)row_fimtx["close_qty_Old"]);
                                }
                                else
                                {
                                    row_fimtx["close_amt_Old"] = (double)(-50 * (double)row_fimtx["AVGPriceOld"] * (int)row_fimtx["close_qty_Old"]);
                                }

                                if (System.Math.Abs((int)row_fimtx["LotsOld"]) > (int)row_fimtx["close_qty_Old"])
                                {
                                    row_fimtx["open_amt_Old"] = (double)(50 * (double)row_fimtx["AVGPriceOld"] * (System.Math.Abs((int)row_fimtx["LotsOld"]) - (int)row_fimtx["close_qty_Old"]));
                                }
                                else
                                {
                                    row_fimtx["open_amt_Old"] = 0;
                                }
                                row_fimtx["Lots"] = Convert.ToInt16(row_fimtx["Lots"]) - tempVolumn;
                            }
                            // Trade rows are matched on the FIMTX symbol and the FIMTX side.
                            DataRowView[] tradeArray = Global.dvTradeCloseAmt.FindRows(new object[] { account, sales_id, symbol_fimtx, bs_fimtx});

                            for (int i = 0; i < tradeArray.Length; i++)
                                if (toExcMTXQty > 0)
                                {
                                    tempVolumn = (short)tradeArray[i]["trade_qty"] - (short)tradeArray[i]["close_qty"] > toExcMTXQty ? toExcMTXQty : (short)tradeArray[i]["trade_qty"] - (short)tradeArray[i]["close_qty"];
                                    tradeArray[i]["close_qty"] = Convert.ToInt16(tradeArray[i]["close_qty"]) + tempVolumn;
                                    tradeArray[i]["close_amt"] = ((
                                    tradeArray[i]["bs"].ToString() == "B" ? -1 : 1) //委託別正負號，供顯像計算(小於0 才是平倉)
                                    * 50
                                    * (decimal)tradeArray[i]["price"]
                                    * (short)tradeArray[i]["close_qty"]);
                                    toExcMTXQty -= tempVolumn;
                                    if ((short)tradeArray[i]["close_qty"] >= (short)tradeArray[i]["trade_qty"])
                                    {
                                        tradeArray[i]["open_amt"] = 0;
                                    }
                                    else
                                    {
                                        tradeArray[i]["open_amt"] =
                                        50
                                        * (decimal)tradeArray[i]["price"]
                                        * ((short)tradeArray[i]["trade_qty"] - (short)tradeArray[i]["close_qty"]);
                                    }
                                    row_fimtx["Lots"] = Convert.ToInt16(row_fimtx["Lots"]) - tempVolumn;
                                    if (tradeArray[i]["offset"].ToString() == "沖")
                                    {
                                        row_fimtx["LotsDayTrade"] = Convert.ToInt16(row_fimtx["LotsDayTrade"]) - tempVolumn;
                                    }
                                }

                            for (int i = tradeArray.Length - 1; i >= 0; i--)
                                if ((short)tradeArray[i]["close_qty"] >= (short)tradeArray[i]["trade_qty"])
                                {
                                    tradeArray[i]["IsClose"] = true;
                                }

                            BuyLotsNew = 0;
                            SellLotsNew = 0;
                            BuyAvgPriceNew = 0;
                            SellAvgPriceNew = 0;
                            open_amt = (double)row_fimtx["open_amt_Old"];
                            close_amt = (double)row_fimtx["close_amt_Old"];

                            DataRowView[] demoArray = Global.dvTrade.FindRows(new object[] { account, sales_id });
                            for (int i = 0; i < demoArray.Length; i++)
                            {
                                if (demoArray[i]["Sym"].ToString() != row_fimtx["Symbol"].ToString())
                                    continue;
                                if (demoArray[i]["bs"].ToString() == "B")
                                {
                                    BuyLotsNew += (short)demoArray[i]["trade_qty"];
                                    BuyAvgPriceNew += ((short)demoArray[i]["trade_qty"] * System.Convert.ToDouble(demoArray[i]["price"]));
                                }
                                else
                                {
                                    SellLotsNew += (short)demoArray[i]["trade_qty"];
                                    SellAvgPriceNew += ((short)demoArray[i]["trade_qty"] * System.Convert.ToDouble(demoArray[i]["price"]));
                                }
                                if ((double)demoArray[i]["close_amt"] != 0)
                                {
                                    close_amt += (double)demoArray[i]["close_amt"];
                                }
                                if ((double)demoArray[i]["open_amt"] != 0)
                                {
                                    open_amt += (double)demoArray[i]["open_amt"];
                                }
                            }
                            row_fimtx["BuyLotsNew"] = BuyLotsNew;
                            row_fimtx["BuyAvgPriceNew"] = BuyLotsNew > 0 ? BuyAvgPriceNew / BuyLotsNew : 0;
                            row_fimtx["SellLotsNew"] = SellLotsNew;
                            row_fimtx["SellAvgPriceNew"] = SellLotsNew > 0 ? SellAvgPriceNew / SellLotsNew : 0;
                            row_fimtx["LotsNew"] = row_fimtx["BS"].ToString() == "B" ? (BuyLotsNew - SellLotsNew) : (SellLotsNew - BuyLotsNew);
                            row_fimtx["AVGPriceNew"] = (BuyAvgPriceNew + SellAvgPriceNew) / (BuyLotsNew + SellLotsNew);
                            // AVGPrice divides by 50 here, matching the factor used for this
                            // product's amounts.
                            row_fimtx["AVGPrice"] = (int)row_fimtx["Lots"] != 0 ? open_amt / (int)row_fimtx["Lots"] / 50 : 0;
                            row_fimtx["float_margin"] = close_amt;

                            OIReport.checkMarginComp(account, sales_id);
                            OIReport.UpdateRow(row_fimtx, true);
                        }

                        // Same steps again for the FITM row with factor 10 and toExcTMFQty.
                        if (row_fitm != null)
                        {
                            //=================日盤平倉===============================================================
                            tempVolumn = 0;
                            if (System.Math.Abs((int)row_fitm["LotsOld"]) - (int)row_fitm["close_qty_Old"] > 0)
                            {
                                tempVolumn = System.Math.Abs((int)row_fitm["LotsOld"]) - (int)row_fitm["close_qty_Old"] > toExcTMFQty ? toExcTMFQty : System.Math.Abs((int)row_fitm["LotsOld"]) - (int)row_fitm["close_qty_Old"];
                                row_fitm["close_qty_Old"] = (int)row_fitm["close_qty_Old"] + tempVolumn;
                                toExcTMFQty = toExcTMFQty - tempVolumn;

                                if (((row_fitm["BS"].ToString() == "S" && (int)row_fitm["LotsOld"] > 0) || (row_fitm["BS"].ToString() == "B" && (int)row_fitm["LotsOld"] < 0)))
                                {
                                    row_fitm["close_amt_Old"] = (double)(10 * (double)row_fitm["AVGPriceOld"] * (int)row_fitm["close_qty_Old"]);
                                }
                                else
                                {
                                    row_fitm["close_amt_Old"] = (double)(-10 * (double)row_fitm["AVGPriceOld"] * (int)row_fitm["close_qty_Old"]);
                                }

                                if (System.Math.Abs((int)row_fitm["LotsOld"]) > (int)row_fitm["close_qty_Old"])
                                {
                                    row_fitm["open_amt_Old"] = (double)(10 * (double)row_fitm["AVGPriceOld"] * (System.Math.Abs((int)row_fitm["LotsOld"]) - (int)row_fitm["close_qty_Old"]));
                                }
                                else
                                {
                                    row_fitm["open_amt_Old"] = 0;
                                }
                                row_fitm["Lots"] = Convert.ToInt16(row_fitm["Lots"]) - tempVolumn;
                            }
                            // Trade rows are matched on the FITM symbol and the FITM side.
                            DataRowView[] tradeArray = Global.dvTradeCloseAmt.FindRows(new object[] { account, sales_id, symbol_fitm, bs_fitm});

                            for (int i = 0; i < tradeArray.Length; i++)
                                if (toExcTMFQty > 0)
                                {
                                    tempVolumn = (short)tradeArray[i]["trade_qty"] - (short)tradeArray[i]["close_qty"] > toExcTMFQty ? toExcTMFQty : (short)tradeArray[i]["trade_qty"] - (short)tradeArray[i]["close_qty"];
                                    tradeArray[i]["close_qty"] = Convert.ToInt16(tradeArray[i]["close_qty"]) + tempVolumn;
                                    tradeArray[i]["close_amt"] = ((
                                    tradeArray[i]["bs"].ToString() == "B" ? -1 : 1) //委託別正負號，供顯像計算(小於0 才是平倉)
                                    * 10
                                    * (decimal)tradeArray[i]["price"]
                                    * (short)tradeArray[i]["close_qty"]);
                                    toExcTMFQty -= tempVolumn;
                                    if ((short)tradeArray[i]["close_qty"] >= (short)tradeArray[i]["trade_qty"])
                                    {
                                        tradeArray[i]["open_amt"] = 0;
                                    }
                                    else
                                    {
                                        tradeArray[i]["open_amt"] =
                                        10
                                        * (decimal)tradeArray[i]["price"]
                                        * ((short)tradeArray[i]["trade_qty"] - (short)tradeArray[i]["close_qty"]);
                                    }
                                    row_fitm["Lots"] = Convert.ToInt16(row_fitm["Lots"]) - tempVolumn;
                                    if (tradeArray[i]["offset"].ToString() == "沖")
                                    {
                                        row_fitm["LotsDayTrade"] = Convert.ToInt16(row_fitm["LotsDayTrade"]) - tempVolumn;
                                    }
                                }

                            for (int i = tradeArray.Length - 1; i >= 0; i--)
                                if ((short)tradeArray[i]["close_qty"] >= (short)tradeArray[i]["trade_qty"])
                                {
                                    tradeArray[i]["IsClose"] = true;
                                }

                            BuyLotsNew = 0;
                            SellLotsNew = 0;
                            BuyAvgPriceNew = 0;
                            SellAvgPriceNew = 0;
                            open_amt = (double)row_fitm["open_amt_Old"];
                            close_amt = (double)row_fitm["close_amt_Old"];

                            DataRowView[] demoArray = Global.dvTrade.FindRows(new object[] { account, sales_id });
                            for (int i = 0; i < demoArray.Length; i++)
                            {
                                if (demoArray[i]["Sym"].ToString() != row_fitm["Symbol"].ToString())
                                    continue;
                                if (demoArray[i]["bs"].ToString() == "B")
                                {
                                    BuyLotsNew += (short)demoArray[i]["trade_qty"];
                                    BuyAvgPriceNew += ((short)demoArray[i]["trade_qty"] * System.Convert.ToDouble(demoArray[i]["price"]));
                                }
                                else
                                {
                                    SellLotsNew += (short)demoArray[i]["trade_qty"];
                                    SellAvgPriceNew += ((short)demoArray[i]["trade_qty"] * System.Convert.ToDouble(demoArray[i]["price"]));
                                }
                                if ((double)demoArray[i]["close_amt"] != 0)
                                {
                                    close_amt += (double)demoArray[i]["close_amt"];
                                }
                                if ((double)demoArray[i]["open_amt"] != 0)
                                {
                                    open_amt += (double)demoArray[i]["open_amt"];
                                }
                            }
                            row_fitm["BuyLotsNew"] = BuyLotsNew;
                            row_fitm["BuyAvgPriceNew"] = BuyLotsNew > 0 ? BuyAvgPriceNew / BuyLotsNew : 0;
                            row_fitm["SellLotsNew"] = SellLotsNew;
                            row_fitm["SellAvgPriceNew"] = SellLotsNew > 0 ? SellAvgPriceNew / SellLotsNew : 0;
                            row_fitm["LotsNew"] = row_fitm["BS"].ToString() == "B" ? (BuyLotsNew - SellLotsNew) : (SellLotsNew - BuyLotsNew);
                            row_fitm["AVGPriceNew"] = (BuyAvgPriceNew + SellAvgPriceNew) / (BuyLotsNew + SellLotsNew);
                            // AVGPrice divides by 10 here, matching the factor used for this
                            // product's amounts.
                            row_fitm["AVGPrice"] = (int)row_fitm["Lots"] != 0 ? open_amt / (int)row_fitm["Lots"] / 10 : 0;
                            row_fitm["float_margin"] = close_amt;

                            OIReport.checkMarginComp(account, sales_id);
                            OIReport.UpdateRow(row_fitm, true);
                        }
                    }

                    //通知相關畫面更新大台、小台、微台部位
                    foreach (Form form in Global.frmMain.OwnedForms)
                    { 
                        // The separator after the number is what keeps the two form types apart.
                        // "BRIVATIX72052|..." does not start with "BRIVATIX7205|" or "BRIVATIX7205.",
                        // so it only matches the second branch.
                        if (form.Name.StartsWith("BRIVATIX7205|") || form.Name.StartsWith("BRIVATIX7205."))
                        {
                            (form as BRIVATIX72052).OIReport_ItemChanged(symbol);
                            (form as BRIVATIX72052).OIReport_ItemChanged(symbol_fimtx);
                            (form as BRIVATIX72052).OIReport_ItemChanged(symbol_fitm);
                        }
                        else if (form.Name.StartsWith("BRIVATIX72052|") || form.Name.StartsWith("BRIVATIX72052."))
                        {
                            (form as BRIVATIX72052).miniTradePlus1.OIReport_ItemChanged(symbol);
                            (form as BRIVATIX72052).miniTradePlus1.OIReport_ItemChanged(symbol_fimtx);
                            (form as BRIVATIX72052).miniTradePlus1.OIReport_ItemChanged(symbol_fitm);
                        }
                    }
                }
            }
            catch (System.Exception exec)
            {
                // Errors during booking are logged only, so books updated before the failure keep
                // their changes.
                Global.swLog.WriteLine("7311.Exec:" + exec.Message + exec.ToString());
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Fallback after 30 seconds: re-enables the send button with its original colour without
        /// touching the status label or running the queries.
        /// </summary>
        private void timerWebService_Tick(object sender, EventArgs e)
        {
            timerWebService.Stop();
            btnSendAll.Enabled = true;
            btnSendAll.BackColor = Color.FromArgb(192, 192, 255);
            btnSendAll.Refresh();
        }

        // 簽 Signature
        private bool SignSignature(string strPlain, ref string strSignSignature)
        {
            // Picks the certificate id: Global.CertIdNo when set, otherwise the trader key if it
            // has at least 8 characters, otherwise signing fails at once.
            string strCertIdNo = null;

            if (Global.CertIdNo != null)
            {
                strCertIdNo = Global.CertIdNo;
            }
            else if (Global.Trader.Key.Length >= 8)
            {
                strCertIdNo = Global.Trader.Key;
            }
            else
                return false;

            SignSignature s = null;

            try
            {
                // Loads the certificate and signs the plain text; the signed result comes back
                // through strSignSignature.
                s = new SignSignature(null, strCertIdNo);
                s.GetCert();
                strSignSignature = s.DoSignSignature(strPlain);

                // A result starting with "簽章失敗:" counts as failure even though no exception was
                // thrown.
                if (strSignSignature.StartsWith("簽章失敗:"))
                    return false;

            }
            catch (Exception ee)
            {
                // On an exception the caller receives the exception message in place of a
                // signature.
                strSignSignature = ee.Message;
                return false;
            }
            finally
            {
                s = null;
            }

            return true;
        }

        /// <summary>
        /// Applies the select-all box to every offset row matching the account filter. Nothing
        /// happens until the grid has a data source.
        /// </summary>
        private void cbxSelected_CheckedChanged(object sender, EventArgs e)
        {
            if (this.gridFitxOffset.DataSource != null)
            {
                string account = ((DataRowView)(this.UcGroupAccount.combo_Actno.Items[this.UcGroupAccount.combo_Actno.SelectedIndex])).Row["account"].ToString();

                // Rows are changed in the table itself, so the bound grid shows the new ticks
                // through dvOffset.
                foreach (DataRow row in offset.Select(UcGroupAccount.WhereAccount))
                {
                    row["Checked"] = cbxSelected.Checked;
                }
            }
        }

        /// <summary>
        /// 查詢大小台互抵申請記錄
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuery_Click(object sender, System.EventArgs e)
        {
            // Loads offset request history for the single account in htAaccount and binds it
            // through ShowGrid2.
            try
            {
                //y20160523
                if(htAaccount.Count>1)
                {
                    // More than one htAaccount entry means no single account is chosen, so the
                    // query is refused.
                    MessageBox.Show("請指定要查詢的帳號");
                    return;
                }
  
                labMsg2.Text = "查詢中...請勿重覆查詢...";
                labMsg2.ForeColor = Color.Red;
                labMsg2.Refresh();
                
                // The backend fills dsLog, and the results are read from its "eq_table".
                Global.edsQuery.mm查凌群後台_大小台互抵申請查詢(htAaccount, dsLog);
                
                offsetlog = dsLog.Tables["eq_table"];
                
                // A missing result table counts as no data.
                if (offsetlog == null)
                {
                    labMsg2.Text = "無資料!!";
                    labMsg2.ForeColor = SystemColors.ControlText;
                    return;
                }

                // An empty result clears the table behind the current binding, which is the
                // previous log table, so the grid empties without rebinding.
                if (offsetlog.Rows.Count == 0 && this.gridFitxOffsetLog.DataSource != null)
                {
                    ((DataView)this.gridFitxOffsetLog.DataSource).Table.Clear();
                    labMsg2.Text = "無資料!!";
                    labMsg2.ForeColor = SystemColors.ControlText;
                    return;
                }

                // Rebinds and reconfigures the log columns on every successful query.
                this.ShowGrid2();
                labMsg2.Text = "查詢完成!!";
                labMsg2.ForeColor = SystemColors.ControlText;
            }
            catch (System.Exception ee)
            {
                Global.swLog.WriteLine("7311.btnQuery_Click:" + ee.Message + ee.ToString());
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// 查詢大小台互抵可平倉部位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQueryOffset_Click(object sender, System.EventArgs e)
        {
           
            // Loads offsettable positions for the single account into the shared FitxOffset table,
            // initialises the requested quantities and rebinds the grid.
            try
            {
                //y20160523
                if (htAaccount.Count > 1)
                {
                    MessageBox.Show("請指定要查詢的帳號");
                    return;
                }

                DateTime start = DateTime.Now;
                labMsg.Text = "查詢中...請勿重覆查詢...";
                labMsg.ForeColor = Color.Red;
                labMsg.Refresh();

                // The backend call blocks the UI thread and writes its result into dsLog's
                // "eq_table_offset".
                Global.edsQuery.mm查凌群後台_大小台互抵可平倉部位查詢(htAaccount, dsLog, 3);

                DateTime end = DateTime.Now;

                // Cleared and merged rather than replaced, so Global.Ds keeps the same table
                // object and updateFitxOffset keeps writing into what the grid shows.
                Global.Ds.Tables["FitxOffset"].Clear();
                Global.Ds.Tables["FitxOffset"].Merge((DataTable)dsLog.Tables["eq_table_offset"]);
                offset = Global.Ds.Tables["FitxOffset"];

                if (offset == null)
                {
                    labMsg.Text = "無資料!!";
                    labMsg.ForeColor = SystemColors.ControlText;
                    return;
                }

                // An empty result clears the currently bound table and leaves the old view in
                // place.
                if (offset.Rows.Count == 0 && this.gridFitxOffset.DataSource != null)
                {
                    ((DataView)this.gridFitxOffset.DataSource).Table.Clear();
                    labMsg.Text = "無資料!!";
                    labMsg.ForeColor = SystemColors.ControlText;
                    return;
                }
                // No filter here; ShowGrid applies the account and quantity filter to this view.
                dvOffset = new DataView(offset, "", "", DataViewRowState.CurrentRows);

                // Rows with CanExcQty above 0 are ticked, and every requested quantity starts at
                // its available quantity, so an immediate send asks for the full amounts.
                foreach (DataRow dr in offset.Rows)
                {
                    if (System.Convert.ToInt16(dr["CanExcQty"]) > 0)
                    {
                        dr["Checked"] = true;
                    }
                    dr["ToExcQty"] = dr["CanExcQty"];
                    dr["ToExcMTXQty"] = dr["CanExcMTXQty"];
                    dr["ToExcTMFQty"] = dr["CanExcTMFQty"];
                }

                // Binding happens after the initialisation, so the grid shows the prepared values.
                this.ShowGrid();

                labMsg.Text = "查詢完成!!";
                labMsg.ForeColor = SystemColors.ControlText;
            }
            catch (System.Exception ee)
            {
                Global.swLog.WriteLine("7311.btnQueryOffset_Click:" + ee.Message + ee.ToString());
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// 查詢大台互抵的小台可平倉部位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQueryMTXTMOffset_Click(object sender, System.EventArgs e)
        {

            // Loads positions for the single account without resetting the requested quantities.
            // It ticks rows where FITX or FIMTX has quantity.
            try
            {
                //y20160523
                if (htAaccount.Count > 1)
                {
                    MessageBox.Show("請指定要查詢的帳號");
                    return;
                }

                labMsg.Text = "查詢中...請勿重覆查詢...";
                labMsg.ForeColor = Color.Red;
                labMsg.Refresh();

                // Without the switch flag the existing shared table is reused and no backend call
                // is made.
                if (!Global.is切換凌群後台)
                    offset = Global.Ds.Tables["FitxOffset"];
                else
                {
                    offset = Global.Ds.Tables["FitxOffset"];

                    // The switched path queries the backend and uses its result table directly.
                    // That table is not merged into Global.Ds, so updateFitxOffset does not write
                    // into the rows shown.
                    Global.edsQuery.mm查凌群後台_大小台互抵可平倉部位查詢(htAaccount, dsLog, 2);

                    offset = (DataTable)dsLog.Tables["eq_table_offset"];
                }

                if (offset == null)
                {
                    labMsg.Text = "無資料!!";
                    labMsg.ForeColor = SystemColors.ControlText;
                    return;
                }

                if (offset.Rows.Count == 0 && this.gridFitxOffset.DataSource != null)
                {
                    ((DataView)this.gridFitxOffset.DataSource).Table.Clear();
                    labMsg.Text = "無資料!!";
                    labMsg.ForeColor = SystemColors.ControlText;
                    return;
                }
                dvOffset = new DataView(offset, "", "", DataViewRowState.CurrentRows);

                // Unlike btnQueryOffset_Click, the ToExc quantities are left as the source table
                // holds them.
                foreach (DataRow dr in offset.Rows)
                {
                    if ((dr["CanExcQty"] != System.DBNull.Value && System.Convert.ToInt16(dr["CanExcQty"]) > 0) || (dr["CanExcMTXQty"] != System.DBNull.Value && System.Convert.ToInt16(dr["CanExcMTXQty"]) > 0))
                    {
                        dr["Checked"] = true;
                    }
                }

                this.ShowGrid();

                labMsg.Text = "查詢完成!!";
                labMsg.ForeColor = SystemColors.ControlText;
            }
            catch (System.Exception ee)
            {
                Global.swLog.WriteLine("7311.btnQueryOffset_Click:" + ee.Message + ee.ToString());
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        #endregion

        /// <summary>
        /// Resizes the layout after rows are added to the position grid. The splitter sits 23 px
        /// below the last row's bottom, never less than 88. Example: bottom 60 gives 88 and bottom
        /// 100 gives 123.
        /// </summary>
        private void gridFitxOffset_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                this.splitContainer1.SplitterDistance = Math.Max(88, this.gridFitxOffset.Rows[this.gridFitxOffset.Rows.Count - 1].Bottom + 23);
                // Form height = top of the log panel + log grid height (same 23 px and 88 minimum
                // rule) + position panel height.
                this.Height = this.splitContainer1.Panel2.Top + Math.Max(88, this.gridFitxOffsetLog.Rows[this.gridFitxOffsetLog.Rows.Count - 1].Bottom + 23) + splitContainer1.SplitterDistance;
                // Reapplied after the height change, which resizes the fill-docked
                // splitContainer1, so the position panel ends up matching its grid.
                this.splitContainer1.SplitterDistance = Math.Max(88, this.gridFitxOffset.Rows[this.gridFitxOffset.Rows.Count - 1].Bottom + 23);
            }
        }

        /// <summary>
        /// Same resize, triggered by the log grid, with 4 extra pixels of height and no second
        /// splitter assignment.
        /// </summary>
        private void gridFitxOffsetLog_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                this.splitContainer1.SplitterDistance = Math.Max(88, this.gridFitxOffset.Rows[this.gridFitxOffset.Rows.Count - 1].Bottom + 23);
                this.Height = this.splitContainer1.Panel2.Top + Math.Max(88, this.gridFitxOffsetLog.Rows[this.gridFitxOffsetLog.Rows.Count - 1].Bottom + 23) + splitContainer1.SplitterDistance + 4;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components such as timerWebService are disposed only on explicit disposal,
            // not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器來
        /// 修改此方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7311));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSendAll = new System.Windows.Forms.Button();
            this.cbxSelected = new System.Windows.Forms.CheckBox();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.btnQuery = new System.Windows.Forms.Button();
            this.gridFitxOffsetLog = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridFitxOffset = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.timerWebService = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnQueryOffset = new System.Windows.Forms.Button();
            this.btnQueryMTXTMOffset = new System.Windows.Forms.Button();
            this.labMsg3 = new System.Windows.Forms.Label();
            this.labMsg = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labMsg2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFitxOffsetLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridFitxOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnSendAll);
            this.panel1.Controls.Add(this.cbxSelected);
            this.panel1.Controls.Add(this.UcGroupAccount);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(990, 28);
            this.panel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.Location = new System.Drawing.Point(52, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "全部勾選/取消";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnSendAll
            // 
            this.btnSendAll.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnSendAll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnSendAll.Location = new System.Drawing.Point(3, 3);
            this.btnSendAll.Name = "btnSendAll";
            this.btnSendAll.Size = new System.Drawing.Size(47, 23);
            this.btnSendAll.TabIndex = 1;
            this.btnSendAll.Text = "送出";
            this.btnSendAll.UseVisualStyleBackColor = false;
            this.btnSendAll.Click += new System.EventHandler(this.btnSendAll_Click);
            // 
            // cbxSelected
            // 
            this.cbxSelected.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbxSelected.AutoSize = true;
            this.cbxSelected.BackColor = System.Drawing.SystemColors.Window;
            this.cbxSelected.Checked = true;
            this.cbxSelected.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxSelected.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxSelected.Location = new System.Drawing.Point(136, 10);
            this.cbxSelected.Name = "cbxSelected";
            this.cbxSelected.Size = new System.Drawing.Size(12, 11);
            this.cbxSelected.TabIndex = 138;
            this.cbxSelected.UseVisualStyleBackColor = false;
            this.cbxSelected.CheckedChanged += new System.EventHandler(this.cbxSelected_CheckedChanged);
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.SystemColors.Control;
            this.UcGroupAccount.Location = new System.Drawing.Point(160, 4);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(330, 24);
            this.UcGroupAccount.TabIndex = 3;
            // 
            // btnQuery
            // 
            this.btnQuery.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnQuery.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnQuery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQuery.Location = new System.Drawing.Point(887, 0);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(100, 27);
            this.btnQuery.TabIndex = 4;
            this.btnQuery.Text = "查詢互抵記錄";
            this.btnQuery.UseVisualStyleBackColor = false;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // gridFitxOffsetLog
            // 
            this.gridFitxOffsetLog.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridFitxOffsetLog.AutoResize = false;
            this.gridFitxOffsetLog.BackColor = System.Drawing.SystemColors.Window;
            this.gridFitxOffsetLog.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.gridFitxOffsetLog.ColumnInfo = "10,0,0,0,0,90,Columns:";
            this.gridFitxOffsetLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gridFitxOffsetLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFitxOffsetLog.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.gridFitxOffsetLog.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridFitxOffsetLog.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.gridFitxOffsetLog.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridFitxOffsetLog.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.gridFitxOffsetLog.Location = new System.Drawing.Point(0, 27);
            this.gridFitxOffsetLog.Name = "gridFitxOffsetLog";
            this.gridFitxOffsetLog.Rows.Count = 2;
            this.gridFitxOffsetLog.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridFitxOffsetLog.Size = new System.Drawing.Size(990, 104);
            this.gridFitxOffsetLog.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridFitxOffsetLog.Styles"));
            this.gridFitxOffsetLog.TabIndex = 6;
            this.gridFitxOffsetLog.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.gridFitxOffsetLog_AfterDataRefresh);
            // 
            // gridFitxOffset
            // 
            this.gridFitxOffset.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridFitxOffset.AutoResize = false;
            this.gridFitxOffset.BackColor = System.Drawing.SystemColors.Window;
            this.gridFitxOffset.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.gridFitxOffset.ColumnInfo = "10,0,0,0,0,90,Columns:";
            this.gridFitxOffset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gridFitxOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFitxOffset.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.gridFitxOffset.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridFitxOffset.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.gridFitxOffset.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridFitxOffset.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.gridFitxOffset.Location = new System.Drawing.Point(0, 27);
            this.gridFitxOffset.Name = "gridFitxOffset";
            this.gridFitxOffset.Rows.Count = 2;
            this.gridFitxOffset.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridFitxOffset.Size = new System.Drawing.Size(990, 108);
            this.gridFitxOffset.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridFitxOffset.Styles"));
            this.gridFitxOffset.TabIndex = 5;
            this.gridFitxOffset.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.gridFitxOffset_AfterDataRefresh);
            this.gridFitxOffset.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.gridFitxOffset_OwnerDrawCell);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.Desktop;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 28);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(990, 2);
            this.splitter1.TabIndex = 7;
            this.splitter1.TabStop = false;
            // 
            // timerWebService
            // 
            this.timerWebService.Interval = 30000;
            this.timerWebService.Tick += new System.EventHandler(this.timerWebService_Tick);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 30);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gridFitxOffset);
            this.splitContainer1.Panel1.Controls.Add(this.panel2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.gridFitxOffsetLog);
            this.splitContainer1.Panel2.Controls.Add(this.panel3);
            this.splitContainer1.Size = new System.Drawing.Size(990, 270);
            this.splitContainer1.SplitterDistance = 135;
            this.splitContainer1.TabIndex = 8;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnQueryOffset);
            this.panel2.Controls.Add(this.btnQueryMTXTMOffset);
            this.panel2.Controls.Add(this.labMsg3);
            this.panel2.Controls.Add(this.labMsg);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(990, 27);
            this.panel2.TabIndex = 6;
            // 
            // btnQueryOffset
            // 
            this.btnQueryOffset.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnQueryOffset.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(233)))));
            this.btnQueryOffset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQueryOffset.Location = new System.Drawing.Point(837, 0);
            this.btnQueryOffset.Name = "btnQueryOffset";
            this.btnQueryOffset.Size = new System.Drawing.Size(141, 27);
            this.btnQueryOffset.TabIndex = 5;
            this.btnQueryOffset.Text = "查詢大台可平倉部位";
            this.btnQueryOffset.UseVisualStyleBackColor = false;
            this.btnQueryOffset.Click += new System.EventHandler(this.btnQueryOffset_Click);
            // 
            // btnQueryMTXTMOffset
            // 
            this.btnQueryMTXTMOffset.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnQueryMTXTMOffset.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(233)))));
            this.btnQueryMTXTMOffset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQueryMTXTMOffset.Location = new System.Drawing.Point(863, 0);
            this.btnQueryMTXTMOffset.Name = "btnQueryMTXTMOffset";
            this.btnQueryMTXTMOffset.Size = new System.Drawing.Size(124, 27);
            this.btnQueryMTXTMOffset.TabIndex = 69;
            this.btnQueryMTXTMOffset.Text = "查詢小台可平倉部位";
            this.btnQueryMTXTMOffset.UseVisualStyleBackColor = false;
            this.btnQueryMTXTMOffset.Visible = false;
            this.btnQueryMTXTMOffset.Click += new System.EventHandler(this.btnQueryMTXTMOffset_Click);
            // 
            // labMsg3
            // 
            this.labMsg3.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labMsg3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labMsg3.Location = new System.Drawing.Point(3, 0);
            this.labMsg3.Name = "labMsg3";
            this.labMsg3.Size = new System.Drawing.Size(340, 27);
            this.labMsg3.TabIndex = 68;
            this.labMsg3.Text = ".";
            this.labMsg3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labMsg
            // 
            this.labMsg.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labMsg.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labMsg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labMsg.Location = new System.Drawing.Point(563, 0);
            this.labMsg.Name = "labMsg";
            this.labMsg.Size = new System.Drawing.Size(248, 27);
            this.labMsg.TabIndex = 67;
            this.labMsg.Text = ".";
            this.labMsg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.labMsg2);
            this.panel3.Controls.Add(this.btnQuery);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(990, 27);
            this.panel3.TabIndex = 7;
            // 
            // labMsg2
            // 
            this.labMsg2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labMsg2.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labMsg2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labMsg2.Location = new System.Drawing.Point(670, 0);
            this.labMsg2.Name = "labMsg2";
            this.labMsg2.Size = new System.Drawing.Size(211, 27);
            this.labMsg2.TabIndex = 68;
            this.labMsg2.Text = ".";
            this.labMsg2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BRIVATIX7311
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(990, 300);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Name = "BRIVATIX7311";
            this.Text = "BRIVATIX[7311]大小微互抵";
            this.Load += new System.EventHandler(this.BRIVATIX7311_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFitxOffsetLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridFitxOffset)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
