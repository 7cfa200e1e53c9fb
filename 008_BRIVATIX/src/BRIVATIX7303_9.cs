/*
 * Shows a four-row margin summary for the chosen futures account or account group, with a domestic
 * column, a foreign column and their sum. Picking an account, or loading the form, runs
 * btnQuery_Click, which gathers the accounts into htAaccount and calls mm查凌群後台_客戶財務查詢. That method
 * fills the domestic column from a backend DataSet, binds the grid, then queues
 * UpdateVerifyInfoPolaris on the thread pool to fetch foreign figures over HTTP as XML and append
 * them to the same DataSet. Back on the UI thread, the foreign column is filled from the row whose
 * rtn_currency is ZZZ, unless a newer query has replaced dts meanwhile. InitDT must run before any
 * query, because queries write into rows 0 to 3 of dt by position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    /// <summary>
    /// Query state lives in three fields: htAaccount holds the accounts of the latest query, dts
    /// holds the latest backend result and also detects stale background work, and dt is the fixed
    /// display table.
    /// </summary>
    public class BRIVATIX7303_9 : TBrivatixForm
    {
        /// <summary>
        /// Passed to AddFlexGridEvent in the constructor; its item clicks return through
        /// OnContactMenuClick.
        /// </summary>
        private ContextMenu contextMenu3;
        private BRIVATIX.Lib.ucGroupAccount ucGroupAccount2;
        private System.Windows.Forms.Panel panel4;
        private C1.Win.C1FlexGrid.C1FlexGrid gridCash;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Hidden, but initialized with gridCash on load and again after each foreign fetch
        /// completes; its settings are reset through SettingInit.
        /// </summary>
        FontSize fontSize2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblTotalPremiumValue;
        private System.Windows.Forms.Label lblTotalPremium;
        /// <summary>
        /// Hidden and checked by default; toggling it re-runs the account-change handler, which may
        /// start a query.
        /// </summary>
        private System.Windows.Forms.CheckBox chkTWD;
        private Button butQuery;
        private Button btnChangeStyle2;
        /// <summary>
        /// Null until the first ShowGrid and rebuilt over dt on every ShowGrid; once it is
        /// non-null, every account change triggers a query.
        /// </summary>
        private System.Data.DataView dv;
        /// <summary>
        /// Status text; UpdateVerifyInfoPolaris writes it through Global.frmMain.BeginInvoke
        /// because that method runs on a pool thread.
        /// </summary>
        private Label labMsg;
        /// <summary>
        /// 必要的設計工具變數。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Replaced by each query; the background callback compares its captured copy against this
        /// field to drop results from an older query.
        /// </summary>
        System.Data.DataSet dts;
        /// <summary>
        /// Built once by InitDT with four fixed rows; queries only overwrite the tw and foreign
        /// cells, and total is computed.
        /// </summary>
        System.Data.DataTable dt = new System.Data.DataTable();
        /// <summary>
        /// Keyed by the account alone for a single selection, or by account plus subAccount for a
        /// whole list; read by both query methods.
        /// </summary>
        Dictionary<string, AccountDetail> htAaccount = new Dictionary<string, AccountDetail>();

        public BRIVATIX7303_9()
        {
            Is顯示右上小框 = false;
            Is顯示右上小框按鈕2 = true;
            //
            // Windows Form 設計工具支援的必要項
            //
            InitializeComponent();
            // Must follow InitializeComponent, because gridCash and contextMenu3 are null before
            // it runs.
            AddFlexGridEvent(this.gridCash, null, this.contextMenu3);
        }
        #region Windows Form 設計工具產生的程式碼
        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components stays null unless the designer creates a container, hence the check.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7303_9));
            this.contextMenu3 = new System.Windows.Forms.ContextMenu();
            this.gridCash = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel3 = new System.Windows.Forms.Panel();
            this.fontSize2 = new BRIVATIX.FontSize();
            this.label4 = new System.Windows.Forms.Label();
            this.lblTotalPremiumValue = new System.Windows.Forms.Label();
            this.lblTotalPremium = new System.Windows.Forms.Label();
            this.chkTWD = new System.Windows.Forms.CheckBox();
            this.butQuery = new System.Windows.Forms.Button();
            this.btnChangeStyle2 = new System.Windows.Forms.Button();
            this.labMsg = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.ucGroupAccount2 = new BRIVATIX.Lib.ucGroupAccount();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCash)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridCash
            // 
            this.gridCash.AllowEditing = false;
            this.gridCash.AutoResize = false;
            this.gridCash.BackColor = System.Drawing.SystemColors.Window;
            this.gridCash.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.gridCash.ColumnInfo = ((string)(resources.GetObject("gridCash.ColumnInfo")));
            this.gridCash.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCash.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridCash.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.gridCash.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridCash.Location = new System.Drawing.Point(0, 66);
            this.gridCash.Name = "gridCash";
            this.gridCash.Rows.Count = 2;
            this.gridCash.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridCash.Size = new System.Drawing.Size(426, 152);
            this.gridCash.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(((string)(resources.GetObject("gridCash.Styles"))));
            this.gridCash.TabIndex = 71;
            this.gridCash.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.gridCash_OwnerDrawCell);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.fontSize2);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.lblTotalPremiumValue);
            this.panel3.Controls.Add(this.lblTotalPremium);
            this.panel3.Controls.Add(this.chkTWD);
            this.panel3.Controls.Add(this.butQuery);
            this.panel3.Controls.Add(this.btnChangeStyle2);
            this.panel3.Controls.Add(this.labMsg);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 24);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(426, 42);
            this.panel3.TabIndex = 70;
            // 
            // fontSize2
            // 
            this.fontSize2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fontSize2.Location = new System.Drawing.Point(326, 3);
            this.fontSize2.Name = "fontSize2";
            this.fontSize2.Size = new System.Drawing.Size(97, 20);
            this.fontSize2.TabIndex = 67;
            this.fontSize2.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(3, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(245, 12);
            this.label4.TabIndex = 65;
            this.label4.Text = "帳務查詢內容僅供參考，請以買賣報告書為主";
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
            // btnChangeStyle2
            // 
            this.btnChangeStyle2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangeStyle2.BackColor = System.Drawing.Color.NavajoWhite;
            this.btnChangeStyle2.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnChangeStyle2.Location = new System.Drawing.Point(249, 2);
            this.btnChangeStyle2.Name = "btnChangeStyle2";
            this.btnChangeStyle2.Size = new System.Drawing.Size(72, 21);
            this.btnChangeStyle2.TabIndex = 4;
            this.btnChangeStyle2.Text = "畫面設定";
            this.btnChangeStyle2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnChangeStyle2.UseVisualStyleBackColor = false;
            this.btnChangeStyle2.Visible = false;
            this.btnChangeStyle2.Click += new System.EventHandler(this.btnChangeStyle_Click);
            // 
            // labMsg
            // 
            this.labMsg.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labMsg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labMsg.Location = new System.Drawing.Point(104, 4);
            this.labMsg.Name = "labMsg";
            this.labMsg.Size = new System.Drawing.Size(121, 18);
            this.labMsg.TabIndex = 66;
            this.labMsg.Text = ".";
            this.labMsg.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.ucGroupAccount2);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(426, 24);
            this.panel4.TabIndex = 69;
            // 
            // ucGroupAccount2
            // 
            this.ucGroupAccount2.AutoSize = true;
            this.ucGroupAccount2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucGroupAccount2.BackColor = System.Drawing.SystemColors.Control;
            this.ucGroupAccount2.Dock = System.Windows.Forms.DockStyle.Left;
            this.ucGroupAccount2.Location = new System.Drawing.Point(0, 0);
            this.ucGroupAccount2.Name = "ucGroupAccount2";
            this.ucGroupAccount2.Size = new System.Drawing.Size(336, 24);
            this.ucGroupAccount2.TabIndex = 68;
            // 
            // BRIVATIX7303_9
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(426, 218);
            this.Controls.Add(this.gridCash);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX7303_9";
            this.Text = "BRIVATIX[7303_9]-國內外保證金查詢";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BRIVATIX7303_9_FormClosed);
            this.Load += new System.EventHandler(this.BRIVATIX7303_9_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCash)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region loading 區  ####################################################################################################################
        /// <summary>
        /// Order matters here: the account control's column names are set before LoadAccount
        /// restores the saved choice, and InitDT runs before the handler is attached and fired,
        /// because a query writes into dt's rows.
        /// </summary>
        private void BRIVATIX7303_9_Load(object sender, System.EventArgs e)
        {
            LoadFormSetting();
            // false keeps saved values; TitleBarButton_Default passes true to reset them to
            // defaults.
            SettingInit(false);

            ucGroupAccount2.AccountColumnName = "Account";
            ucGroupAccount2.SalesIdColumnName = "Trader";
            UIHelper.LoadAccount("BRIVATIX7303_9Account", this.ucGroupAccount2);

            InitDT();

            // The handler is attached before the commit routine is called by hand with null
            // arguments, so any handler call that routine makes reaches this form at startup.
            ucGroupAccount2.Ext_Actno_SelectedIndexChanged = new EventHandler(combo_Actno_SelectedIndexChanged);
            ucGroupAccount2.combo_Actno_SelectionChangeCommitted(null, null);

            fontSize2.init(this, new C1.Win.C1FlexGrid.C1FlexGrid[] { gridCash });
        }
        #endregion

        /// <summary>
        /// The column-count guard makes repeat calls harmless: existing rows and values stay as
        /// they are.
        /// </summary>
        private void InitDT()
        {
            if (dt.Columns.Count == 0)
            {
                Logger.TraceLogFlush("[自訂保證金][INIT DT]");

                dt.Columns.Add("title", typeof(string));
                dt.Columns.Add("tw", typeof(double));
                dt.Columns.Add("foreign", typeof(double));
                dt.Columns.Add("total", typeof(double));
                // An expression column never needs setting; with tw 1200 and foreign 300 it reads
                // 1500. Both inputs start at 0.0, so total never begins as DBNull.
                dt.Columns["total"].Expression = "tw + foreign";

                // Row positions are relied on elsewhere: 0 is 權益總值, 1 is 可動用保證金, 2 is 未平倉浮損 and 3
                // is 風險指標. Both query paths and the red colouring in gridCash_OwnerDrawCell
                // address rows by index.
                DataRow dr1 = dt.NewRow();
                dr1["title"] = "權益總值";
                dr1["tw"] = 0.0;
                dr1["foreign"] = 0.0;
                dt.Rows.Add(dr1);

                DataRow dr2 = dt.NewRow();
                dr2["title"] = "可動用保證金";
                dr2["tw"] = 0.0;
                dr2["foreign"] = 0.0;
                dt.Rows.Add(dr2);

                DataRow dr3 = dt.NewRow();
                dr3["title"] = "未平倉浮損";
                dr3["tw"] = 0.0;
                dr3["foreign"] = 0.0;
                dt.Rows.Add(dr3);

                DataRow dr4 = dt.NewRow();
                dr4["title"] = "風險指標";
                dr4["tw"] = 0.0;
                dr4["foreign"] = 0.0;
                dt.Rows.Add(dr4);
            }
        }

        #region 客戶下拉選單  選擇改變時  觸發查詢
        /// <summary>
        /// Persists the choice, then queries automatically only when the situation allows it, so
        /// that picking from a long list does not fire a backend call on every change.
        /// </summary>
        private void combo_Actno_SelectedIndexChanged(object sender, EventArgs e)
        {
            UIHelper.SaveAccount("BRIVATIX7303_9Account", this.ucGroupAccount2);

            // The query runs if a group is chosen, or the account list has at most five entries,
            // or the grid was shown before. For example, six accounts with no group and no prior
            // grid do not query, while five do.
            if (ucGroupAccount2.combo_Group.SelectedIndex > 0 ||
                (ucGroupAccount2.combo_Actno.DataSource is DataTable && ((DataTable)ucGroupAccount2.combo_Actno.DataSource).Rows.Count <= 5) ||
                (ucGroupAccount2.combo_Actno.DataSource is DataView && ((DataView)ucGroupAccount2.combo_Actno.DataSource).Count <= 5) ||
                this.dv != null)
            {
                btnQuery_Click(this.butQuery, EventArgs.Empty);
            }

            // Saved on both sides of the query, so the choice persists whether or not a query ran.
            UIHelper.SaveAccount("BRIVATIX7303_9Account", this.ucGroupAccount2);
        }
        #endregion

        #region 開啟欄位設定視窗  btnChangeStyle_Click
        /// <summary>
        /// Refreshes only on OK; a cancelled dialog leaves the grid untouched.
        /// </summary>
        private void btnChangeStyle_Click(object sender, EventArgs e)
        {
            TChangeStyleForm frm = new TChangeStyleForm(this.gridCash, false);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.gridCash.Refresh();
            }
        }
        #endregion

        #region 接收MenuItem的trigger ########参考YMF7302_8########

        /// <summary>
        /// Handles only the 欄位設定 item, and only when the menu opened over gridCash. The source is
        /// matched by type name and grid name; every other item falls through to the base class.
        /// </summary>
        public override void OnContactMenuClick(object sender, EventArgs e)
        {
            object sourceControl = ((MenuItem)sender).GetContextMenu().SourceControl;
            if (sourceControl.GetType().Name == "C1FlexGrid")
            {
                C1FlexGrid gridName = (C1.Win.C1FlexGrid.C1FlexGrid)sourceControl;
                string strMenuItemName = ((MenuItem)sender).Text;
                if (gridName.Name == "gridCash")
                {
                    if (strMenuItemName == "欄位設定")
                    {
                        btnChangeStyle_Click(this.btnChangeStyle2, null);
                        return;
                    }
                }
            }
            base.OnContactMenuClick(sender, e);
        }
        #endregion

        #region 視窗關閉
        private void BRIVATIX7303_9_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Re-registers the setting items with their default values.
        /// </summary>
        public override void TitleBarButton_Default()
        {
            SettingInit(true);
        }

        /// <summary>
        /// Exports the grid as currently displayed to a CSV file under the given report name.
        /// </summary>
        public override void TitleBarButton_Button1()
        {
            SaveGridToCsvFile(gridCash, "帳務報表");
        }

        /// <summary>
        /// Opens the same column-style dialog as the 欄位設定 menu item.
        /// </summary>
        public override void TitleBarButton_Button2()
        {
            btnChangeStyle2_Click(this.btnChangeStyle2, null);
        }

        /// <summary>
        /// Registers three title-bar setting items and the font-size settings; setDefault decides
        /// whether stored values are overwritten.
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            InitSettingItem("Button1", "國內帳務報表", "產生", "true", setDefault);
            InitSettingItem("Button2", "國內帳務欄位", "設定", "true", setDefault);
            InitSettingItem("String", "產生預設位置", "", "true", setDefault);
            fontSize2.SettingInit(setDefault);
        }

        /// <summary>
        /// Routes through the account-change handler, so the same auto-query conditions apply.
        /// </summary>
        private void chkTWD_CheckedChanged(object sender, EventArgs e)
        {
            combo_Actno_SelectedIndexChanged(this.ucGroupAccount2, EventArgs.Empty);
        }

        public void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                string sBranch = "";
                Dictionary<string, AccountDetail> htAaccount = new Dictionary<string, AccountDetail>();
                // If nothing is selected, SelectedValue is null and ToString throws; the catch
                // below shows that as a message box.
                string account = ucGroupAccount2.combo_Actno.SelectedValue.ToString();
                // A non-empty value is a single account; an empty value means every account in the
                // list.
                if (account != "")
                {
                    sBranch = BRIVATIXOrderLib.AcnoGetBranch(account);  //取得客戶所屬分公司代號
                    AccountDetail detail = new AccountDetail();
                    detail.brach = sBranch;
                    detail.branch_full = BRIVATIXOrderLib.AcnoGetBranchFull(account);
                    detail.account = account;
                    // subAccount comes from the sales_id column of the selected list row.
                    detail.subAccount = ((System.Data.DataRowView)ucGroupAccount2.combo_Actno.Items[ucGroupAccount2.combo_Actno.SelectedIndex])["sales_id"].ToString();
                    if (!htAaccount.ContainsKey(account))
                    {
                        htAaccount.Add(account, detail);
                    }
                }
                else
                {
                    // Starts at 1, skipping item 0. Each later item is keyed by account plus
                    // sales_id, so an account listed with sales ids 01 and 02 yields two separate
                    // entries.
                    for (int i = 1; i <= (ucGroupAccount2.combo_Actno.Items.Count - 1); i++)
                    {
                        account = ((System.Data.DataRowView)ucGroupAccount2.combo_Actno.Items[i])["account"].ToString();
                        sBranch = BRIVATIXOrderLib.AcnoGetBranch(account);  //取得客戶所屬分公司代號
                        if (!htAaccount.ContainsKey(((System.Data.DataRowView)ucGroupAccount2.combo_Actno.Items[i])["account"].ToString() + ((System.Data.DataRowView)ucGroupAccount2.combo_Actno.Items[i])["account"].ToString()))
                        {
                            AccountDetail detail = new AccountDetail();
                            detail.account = account;
                            detail.brach = sBranch;
                            detail.branch_full = BRIVATIXOrderLib.AcnoGetBranchFull(account);
                            detail.subAccount = ((System.Data.DataRowView)ucGroupAccount2.combo_Actno.Items[i])["sales_id"].ToString();
                            if (!htAaccount.ContainsKey(detail.account + detail.subAccount))
                            {
                                htAaccount.Add(detail.account + detail.subAccount, detail);
                            }
                        }
                    }
                }

                // The field is replaced only here, so a failure while building the dictionary
                // leaves the previous account set in place.
                this.htAaccount = htAaccount;
                // With no accounts, nothing is queried and dt keeps its previous values.
                if (htAaccount.Count > 0)
                {
                    mm查凌群後台_客戶財務查詢();
                }

                ucGroupAccount2.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        public void mm查凌群後台_客戶財務查詢()
        {
            try
            {
                double sdTotalPremium = 0;
                bool bHasContract = false;
                dts = new DataSet();
                // Fills dts and returns the total premium and the contract flag through out
                // parameters.
                Global.edsQuery.mm查凌群後台_客戶財務查詢(htAaccount, dts, out sdTotalPremium, out bHasContract);

                        // The domestic column comes from the first row of the first table.
                        // double.Parse throws on empty or non-numeric text; the catch turns that
                        // into a message box, and rows already written stay updated.
                        dt.Rows[0]["tw"] = dts.Tables[0].Rows[0]["equit_float_premium"];
                        dt.Rows[1]["tw"] = double.Parse(dts.Tables[0].Rows[0]["margin"].ToString());
                        dt.Rows[2]["tw"] = double.Parse(dts.Tables[0].Rows[0]["rtn_float_margin"].ToString());
                        dt.Rows[3]["tw"] = double.Parse(dts.Tables[0].Rows[0]["all_risk_rate"].ToString());
                        // For example, 1234567.8 is shown as "1,234,568".
                        lblTotalPremiumValue.Text = string.Format("{0:0,0}", sdTotalPremium);

                        // Domestic figures are shown before the foreign fetch starts, so they
                        // appear without waiting for HTTP.
                        ShowGrid(bHasContract);

                        // Captures this query's DataSet, so the callback can tell whether a newer
                        // query has started since.
                        DataSet ds = dts;
                        ThreadPool.QueueUserWorkItem(new WaitCallback(o =>
                        {
                            try
                            {
                                // Runs the HTTP fetch on the pool thread; it appends foreign rows
                                // to dts.Tables[0] before the UI callback reads them.
                                UpdateVerifyInfoPolaris();  //暫時先凌群查國外
                                this.BeginInvoke(new MethodInvoker(delegate()
                                {
                                try
                                {
                                // If another query replaced dts while this fetch ran, these
                                // results belong to an older account set and are dropped.
                                if (ds != dts) return;

                                // Only the summary row with currency ZZZ feeds the foreign column;
                                // if none arrived, the column keeps its previous values.
                                DataRow[] drsSubTotal = ds.Tables[0].Select("rtn_currency='ZZZ'");
                                if (drsSubTotal != null && drsSubTotal.Length > 0)
                                {
                                    // Row 0 takes the value as stored, while rows 1 to 3 are
                                    // parsed from text. A parse failure is swallowed by the empty
                                    // catch below.
                                    dt.Rows[0]["foreign"] = drsSubTotal[0]["equit_float_premium"];
                                    dt.Rows[1]["foreign"] = double.Parse(drsSubTotal[0]["margin"].ToString());
                                    dt.Rows[2]["foreign"] = double.Parse(drsSubTotal[0]["rtn_float_margin"].ToString());
                                    dt.Rows[3]["foreign"] = double.Parse(drsSubTotal[0]["all_risk_rate"].ToString());
                                }
                                }
                                catch { }
                                }));
                            }
                            catch { }
                        }), "");

                // Runs right after queuing, without waiting for the foreign fetch.
                ShowGrid(bHasContract);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        #region 網路查詢 AP_Cast 7399_1  國內外保證金帳款
        /// <summary>
        /// Runs on a pool thread, called from mm查凌群後台_客戶財務查詢. For each account it fetches the
        /// foreign margin XML and appends one row per fbscus node to dts.Tables[0].
        /// </summary>
        public void UpdateVerifyInfoPolaris()  //98-7-29 add 客戶財務資訊顯示
        {
            // Obtains the token that ends up in EDSQuery.UK, which every URL below carries.
            EDSQuery.mm取B2BUK();
            HttpHelper objhttp = new HttpHelper();
            string strXML = "";
            string sAddress = ByServer.GetEachTime("lib", "UKIP");
            try
            {
            // UI updates go through Global.frmMain.BeginInvoke, because this code is not on the UI
            // thread.
            Global.frmMain.BeginInvoke(new MethodInvoker(delegate()
            {
                this.labMsg.Text = "查詢中...請勿重覆查詢...";
                this.labMsg.ForeColor = Color.Red;
            }));
            // Reads the field set by btnQuery_Click, not a copy.
            foreach (KeyValuePair<string, AccountDetail> act in htAaccount)
            {
                // A four-character subAccount other than "0000" is skipped. For example, "0012" is
                // skipped, while "0000", "000" and "01" are fetched.
                if (act.Value.subAccount.Trim() != "0000" && act.Value.subAccount.Trim().Length == 4)  //公司主機4位客戶一律視為凌群下單單純解碼公司主機回應  不另查國外保證金
                {
                    continue;
                }

                // actno is the account plus subAccount, except for "0000" and "000". For example,
                // account 1234567 with subAccount 000 gives actno=1234567, and with 01 gives
                // actno=123456701.
                objhttp.Url = sAddress + "/FutureGLWeb/fbscus3.aspx?UK=" + EDSQuery.UK + "&actno=" + act.Value.account + ((act.Value.subAccount == "0000" || act.Value.subAccount == "000") ? "" : act.Value.subAccount) + "&company=" + act.Value.branch_full + "&currency=ALL&qryOI=N&equivUSD=Y";
                objhttp.Encode = Encoding.UTF8;
                strXML = objhttp.Get("");

                XmlDocument Doc = new XmlDocument();
                // A null resolver stops LoadXml from fetching external resources such as DTDs
                // referenced by the response.
                Doc.XmlResolver = null;
                Doc.LoadXml(strXML);
                XmlNodeList xmlNode = Doc.DocumentElement.SelectNodes("fbscus");

                // An empty reply is retried exactly once, with a freshly obtained token.
                if (xmlNode.Count == 0)
                {
                    EDSQuery.mm重取UK();
                    objhttp.Url = sAddress + "/FutureGLWeb/fbscus3.aspx?UK=" + EDSQuery.UK + "&actno=" + act.Value.account + ((act.Value.subAccount == "0000" || act.Value.subAccount == "000") ? "" : act.Value.subAccount) + "&company=" + act.Value.branch_full + "&currency=ALL&qryOI=N&equivUSD=Y";
                    objhttp.Encode = Encoding.UTF8;
                    strXML = objhttp.Get("");
                    XmlDocument Doc_Resend = new XmlDocument();
                    Doc_Resend.XmlResolver = null;
                    Doc_Resend.LoadXml(strXML);
                    xmlNode = Doc_Resend.DocumentElement.SelectNodes("fbscus");

                    // After a second empty reply this account adds no rows. The completion message
                    // posted after the loop later replaces this status text.
                    if (xmlNode.Count == 0)
                    {
                        Global.frmMain.BeginInvoke(new MethodInvoker(delegate()
                        {
                            this.labMsg.Text = "查無國外資料!!";
                            this.labMsg.ForeColor = SystemColors.ControlText;
                        }));
                        Logger.TraceLogFlush("7309 國外資料查無資料 " + objhttp.Url);
                    }
                }

                // Each fbscus node becomes one candidate row in the first table of dts.
                for (int j = 0; j < xmlNode.Count; j++)
                {
                    System.Data.DataRow New_dr;
                    New_dr = dts.Tables[0].NewRow();
                    string sActno = xmlNode[j].SelectSingleNode("actno").InnerText;
                    // Splits the account from its suffix: "12345670001" gives "1234567" and
                    // "0001". Values of seven characters or fewer get the suffix "000".
                    if (sActno.Length > 7)
                    {
                        New_dr["rtn_account"] = sActno.Substring(0, 7);
                        New_dr["rtn_da_ae"] = sActno.Substring(7);
                    }
                    else
                    {
                        New_dr["rtn_account"] = xmlNode[j].SelectSingleNode("actno").InnerText;
                        New_dr["rtn_da_ae"] = "000";
                    }
                    // Only ZZZ and USA nodes set rtn_risk_rate and all_risk_rate; other currencies
                    // leave both unset.
                    if (xmlNode[j].SelectSingleNode("currnm").InnerText == "ZZZ")
                    {
                        New_dr["account_name"] = "(外)基幣台幣";
                        if (xmlNode[j].SelectSingleNode("ntrate_c") != null)
                            New_dr["rtn_risk_rate"] = xmlNode[j].SelectSingleNode("ntrate_c").InnerText;
                        else
                            New_dr["rtn_risk_rate"] = "0";
                        if (xmlNode[j].SelectSingleNode("ntrate_b") != null)
                            New_dr["all_risk_rate"] = xmlNode[j].SelectSingleNode("ntrate_b").InnerText;
                        else
                            New_dr["all_risk_rate"] = "0";
                    }
                    else if (xmlNode[j].SelectSingleNode("currnm").InnerText == "USA")
                    {
                        New_dr["account_name"] = "(外)基幣美金";
                        if (xmlNode[j].SelectSingleNode("ntrate_c") != null)
                            New_dr["rtn_risk_rate"] = xmlNode[j].SelectSingleNode("ntrate_c").InnerText;
                        else
                            New_dr["rtn_risk_rate"] = "0";
                        if (xmlNode[j].SelectSingleNode("ntrate_b") != null)
                            New_dr["all_risk_rate"] = xmlNode[j].SelectSingleNode("ntrate_b").InnerText;
                        else
                            New_dr["all_risk_rate"] = "0";
                    }
                    else
                    {
                        New_dr["account_name"] = "(外)" + xmlNode[j].SelectSingleNode("currnm").InnerText;
                    }
                    // A missing currency node stores the string "0". Numeric fields below use
                    // ConvertSafe and default to 0 when their node is missing.
                    if (xmlNode[j].SelectSingleNode("currency") != null)
                        New_dr["rtn_currency"] = xmlNode[j].SelectSingleNode("currency").InnerText;
                    else
                        New_dr["rtn_currency"] = "0";
                    if (xmlNode[j].SelectSingleNode("ctdab") != null)
                        New_dr["rtn_cash_forward"] = lib.ConvertSafe<double>(xmlNode[j].SelectSingleNode("ctdab").InnerText);
                    else
                        New_dr["rtn_cash_forward"] = 0;
                    if (xmlNode[j].SelectSingleNode("fee") != null)
                        New_dr["commission"] = lib.ConvertSafe<double>(xmlNode[j].SelectSingleNode("fee").InnerText);
                    else
                        New_dr["commission"] = 0;
                    if (xmlNode[j].SelectSingleNode("prepremium") != null)
                        New_dr["rtn_order_premium"] = lib.ConvertSafe<double>(xmlNode[j].SelectSingleNode("prepremium").InnerText);
                    else
                        New_dr["rtn_order_premium"] = 0;
                    if (xmlNode[j].SelectSingleNode("premium") != null)
                        New_dr["rtn_premium"] = lib.ConvertSafe<double>(xmlNode[j].SelectSingleNode("premium").InnerText);
                    else
                        New_dr["rtn_premium"] = 0;
                    if (xmlNode[j].SelectSingleNode("val") != null)
                        New_dr["rtn_equity"] = lib.ConvertSafe<double>(xmlNode[j].SelectSingleNode("val").InnerText);
                    else
                        New_dr["rtn_equity"] = 0;
                    if (xmlNode[j].SelectSingleNode("prtlos") != null)
                        New_dr["rtn_float_margin"] = lib.ConvertSafe<double>(xmlNode[j].SelectSingleNode("prtlos").InnerText);
                    else
                        New_dr["rtn_float_margin"] = 0;
                    if (xmlNode[j].SelectSingleNode("tmiamt") != null)
                        New_dr["im"] = lib.ConvertSafe<double>(xmlNode[j].SelectSingleNode("tmiamt").InnerText);
                    else
                        New_dr["im"] = 0;
                    if (xmlNode[j].SelectSingleNode("tmexcess") != null)
                        New_dr["margin"] = lib.ConvertSafe<double>(xmlNode[j].SelectSingleNode("tmexcess").InnerText);
                    else
                        New_dr["margin"] = 0;
                    if (xmlNode[j].SelectSingleNode("tmmamt") != null)
                        New_dr["mm"] = lib.ConvertSafe<double>(xmlNode[j].SelectSingleNode("tmmamt").InnerText);
                    else
                        New_dr["mm"] = 0;
                    if (xmlNode[j].SelectSingleNode("optequity") != null)
                        New_dr["equit_float_premium"] = lib.ConvertSafe<double>(xmlNode[j].SelectSingleNode("optequity").InnerText);
                    else
                        New_dr["equit_float_premium"] = 0;
                    if (xmlNode[j].SelectSingleNode("dwamt") != null)
                        New_dr["withdrawal"] = lib.ConvertSafe<double>(xmlNode[j].SelectSingleNode("dwamt").InnerText);
                    else
                        New_dr["withdrawal"] = 0;
                    if (xmlNode[j].SelectSingleNode("exrate") != null)
                        New_dr["exrate"] = lib.ConvertSafe<double>(xmlNode[j].SelectSingleNode("exrate").InnerText);
                    else
                        New_dr["exrate"] = 0;
                    if (xmlNode[j].SelectSingleNode("osprtlos") != null)
                        New_dr["offset"] = lib.ConvertSafe<double>(xmlNode[j].SelectSingleNode("osprtlos").InnerText);
                    else
                        New_dr["offset"] = 0;

                    // Stored as text; for example, equity 50000 and mm 20000 give "30000".
                    New_dr["rtn_equity_mm"] = (lib.ConvertSafe<double>(New_dr["rtn_equity"]) - lib.ConvertSafe<double>(New_dr["mm"])).ToString();
                    // For example, equit_float_premium 1000, withdrawal 200 and rtn_cash_forward
                    // 300 give 500.
                    New_dr["TodayProfit"] = Convert.ToDouble(New_dr["equit_float_premium"]) - Convert.ToDouble(New_dr["withdrawal"]) - Convert.ToDouble(New_dr["rtn_cash_forward"]);
                    // A row is added only if no row has the same account, suffix and account_name.
                    // Single quotes are doubled so a value containing ' stays inside the filter
                    // literal.
                    if (dts.Tables[0].Select("rtn_account='" + New_dr["rtn_account"].ToString().Replace("'", "''") + "' and " + "rtn_da_ae='" + New_dr["rtn_da_ae"].ToString().Replace("'", "''")
                        + "' and " + "account_name='" + New_dr["account_name"].ToString().Replace("'", "''") + "' ").Length == 0)
                    {
                        dts.Tables[0].Rows.Add(New_dr);
                    }
                }
            }
            // Posted after every account is processed; it also re-initializes the font-size
            // control for gridCash.
            Global.frmMain.BeginInvoke(new MethodInvoker(delegate()
            {
                this.labMsg.Text = "查詢完成!!";
                this.labMsg.ForeColor = SystemColors.ControlText;
                fontSize2.init(this, new C1.Win.C1FlexGrid.C1FlexGrid[] { gridCash });
            }));
            }
            catch (Exception e)
            {
                // Any exception ends the whole loop, so accounts after the failing one are not
                // fetched. The log line carries the last URL used.
                Logger.TraceLogFlush("7303_9 國外查詢連線失敗 " + objhttp.Url + " " + e.ToString());
                Global.frmMain.BeginInvoke(new MethodInvoker(delegate()
                {
                    this.labMsg.Text = "國外接收失敗!!,請重新查詢";
                }));
            }
        }
        #endregion

        /// <summary>
        /// Rebinds the grid to dt and rebuilds the column layout. Calling it more than once is
        /// expected, because it resets the columns each time.
        /// </summary>
        private void ShowGrid(bool HasContract)
        {
            // A new view over the same dt is created on every call; this also makes dv non-null,
            // which enables auto-query on later account changes.
            dv = new DataView(dt, "", "", DataViewRowState.CurrentRows);
            this.gridCash.SetDataBinding(dv, "");

            //產生C1Flex格索的欄位
            int intCol = -1;
            this.gridCash.Styles["Fixed"].BackColor = Color.FromArgb(31, 73, 125);
            this.gridCash.Styles["Fixed"].ForeColor = Color.FromArgb(165, 205, 255);
            this.gridCash.Styles["Normal"].BackColor = Color.FromArgb(0, 0, 0);
            this.gridCash.Styles["Normal"].ForeColor = Color.FromArgb(255, 255, 255);
            this.gridCash.Styles["Highlight"].BackColor = Color.FromArgb(0, 0, 0);
            this.gridCash.Styles["Highlight"].ForeColor = Color.FromArgb(255, 255, 255);
            this.gridCash.Cols.Add();
            intCol++;
            this.gridCash.Cols[intCol].Caption = "(約當台幣)";
            this.gridCash.Cols[intCol].Name = "title";
            this.gridCash.Cols[intCol].DataType = typeof(System.String);
            this.gridCash.Cols[intCol].Width = 100;
            this.gridCash.Cols[intCol].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[intCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add();
            intCol++;
            this.gridCash.Cols[intCol].Caption = "國內";
            this.gridCash.Cols[intCol].Name = "tw";
            this.gridCash.Cols[intCol].DataType = typeof(System.Double);
            this.gridCash.Cols[intCol].Width = 200;
            this.gridCash.Cols[intCol].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[intCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add();
            intCol++;
            this.gridCash.Cols[intCol].Caption = "國外(約合台幣)";
            this.gridCash.Cols[intCol].Name = "foreign";
            this.gridCash.Cols[intCol].DataType = typeof(System.Double);
            this.gridCash.Cols[intCol].Width = 200;
            this.gridCash.Cols[intCol].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[intCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add();
            intCol++;
            this.gridCash.Cols[intCol].Caption = "合計";
            this.gridCash.Cols[intCol].Name = "total";
            this.gridCash.Cols[intCol].DataType = typeof(System.Double);
            this.gridCash.Cols[intCol].Width = 200;
            this.gridCash.Cols[intCol].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[intCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Count = intCol + 1;

            // ModifyField runs after the default column setup, so its changes take precedence over
            // the captions and widths set above.
            TChangeStyleForm stf = new TChangeStyleForm(this.gridCash, false);
            stf.ModifyField();
            // Without OwnerDraw, gridCash_OwnerDrawCell would not be raised.
            this.gridCash.DrawMode = DrawModeEnum.OwnerDraw;
        }

        /// <summary>
        /// Title-bar entry point; same dialog and same refresh-on-OK rule as btnChangeStyle_Click.
        /// </summary>
        private void btnChangeStyle2_Click(object sender, EventArgs e)
        {
            TChangeStyleForm frm = new TChangeStyleForm(this.gridCash, false);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.gridCash.Refresh();
            }
        }

        private void gridCash_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Fixed rows keep the Fixed style set in ShowGrid.
            if (e.Row < gridCash.Rows.Fixed)
                return;

            if (gridCash[e.Row, e.Col] == null)
                return;
            try
            {
                // Grid row 3, counted with fixed rows included, is drawn red in every column
                // except the first. Every other data cell is set to white explicitly.
                if (e.Row == 3 && e.Col != 0)
                {
                    e.Style.ForeColor = Color.Red;
                }
                else
                {
                    e.Style.ForeColor = Color.White;
                }
            }
            catch (Exception ex)
            {
                // Drawing errors are only written to the log; no message is shown to the user.
                Global.swLog.WriteLine("BRIVATIX7303_9 gridCash_OwnerDrawCell ERROR:" + ex.Message);
                Global.swLog.WriteLine(ex.StackTrace);
                Global.swLog.Flush();
            }
        }

    }
}
