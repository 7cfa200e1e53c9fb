/*
 * Lists an account's cloud orders for a date range in a grid, and can delete one. The grid is
 * bound to the DataTable returned by CloudQuery. On load the form restores the account last used
 * for a query and sets both dates to today. 查詢 needs an account, saves it, and sends the market
 * choice as a nullable bool and the dates as yyyy-MM-dd strings, keeping the result in dt. 刪單
 * reads trade_no from the current grid row, asks for confirmation, calls CLDelete, and runs the
 * query again on success. Until a query has returned a table, dt is null and 刪單 does nothing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    /// <summary>
    /// [7320] 雲端單查詢: lists the cloud (conditional) orders of the chosen account between two
    /// dates, domestic, foreign or both, as the cloud service returns them (CloudQuery
    /// .CLQuery2Table), and cancels the selected one (CLDelete).
    /// </summary>
    public class BRIVATIX7320 : TBrivatixForm
    {
        private Panel panel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private RadioButton rdoAll;
        private RadioButton rdoDomestic;
        private RadioButton rdoForeign;
        private DateTimePicker dtpStart;
        private Label lblTo;
        private DateTimePicker dtpEnd;
        private Button butQuery;
        private Button btnDelete;
        private Label labMsg;
        private C1FlexGrid c1FlexGrid1;
        private ContextMenu contextMenu1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// One instance serves both queries and deletes for the life of the form.
        /// </summary>
        private CloudQuery cq = new CloudQuery();
        /// <summary>
        /// Holds the last query result; it stays null before the first query and becomes null when
        /// a query finds nothing.
        /// </summary>
        private DataTable dt;

        public BRIVATIX7320()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
            // Called after InitializeComponent, because the grid and menu exist only from then on.
            AddFlexGridEvent(c1FlexGrid1, contextMenu1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.rdoAll = new System.Windows.Forms.RadioButton();
            this.rdoDomestic = new System.Windows.Forms.RadioButton();
            this.rdoForeign = new System.Windows.Forms.RadioButton();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.butQuery = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.labMsg = new System.Windows.Forms.Label();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this.dtpStart);
            this.panel1.Controls.Add(this.lblTo);
            this.panel1.Controls.Add(this.dtpEnd);
            this.panel1.Controls.Add(this.butQuery);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.labMsg);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(760, 52);
            this.panel1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.UcGroupAccount);
            this.flowLayoutPanel1.Controls.Add(this.rdoAll);
            this.flowLayoutPanel1.Controls.Add(this.rdoDomestic);
            this.flowLayoutPanel1.Controls.Add(this.rdoForeign);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(760, 24);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.Location = new System.Drawing.Point(0, 0);
            this.UcGroupAccount.Margin = new System.Windows.Forms.Padding(0);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(330, 24);
            this.UcGroupAccount.TabIndex = 0;
            // 
            // rdoAll
            // 
            this.rdoAll.AutoSize = true;
            this.rdoAll.Checked = true;
            this.rdoAll.Location = new System.Drawing.Point(340, 3);
            this.rdoAll.Margin = new System.Windows.Forms.Padding(10, 3, 0, 0);
            this.rdoAll.Name = "rdoAll";
            this.rdoAll.Size = new System.Drawing.Size(47, 16);
            this.rdoAll.TabIndex = 1;
            this.rdoAll.TabStop = true;
            this.rdoAll.Text = "全部";
            // 
            // rdoDomestic
            // 
            this.rdoDomestic.AutoSize = true;
            this.rdoDomestic.Location = new System.Drawing.Point(392, 3);
            this.rdoDomestic.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.rdoDomestic.Name = "rdoDomestic";
            this.rdoDomestic.Size = new System.Drawing.Size(47, 16);
            this.rdoDomestic.TabIndex = 2;
            this.rdoDomestic.Text = "國內";
            // 
            // rdoForeign
            // 
            this.rdoForeign.AutoSize = true;
            this.rdoForeign.Location = new System.Drawing.Point(444, 3);
            this.rdoForeign.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.rdoForeign.Name = "rdoForeign";
            this.rdoForeign.Size = new System.Drawing.Size(47, 16);
            this.rdoForeign.TabIndex = 3;
            this.rdoForeign.Text = "國外";
            // 
            // dtpStart
            // 
            this.dtpStart.CustomFormat = "yyyy-MM-dd";
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.Location = new System.Drawing.Point(4, 27);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(96, 22);
            this.dtpStart.TabIndex = 4;
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(104, 31);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(17, 12);
            this.lblTo.TabIndex = 5;
            this.lblTo.Text = "～";
            // 
            // dtpEnd
            // 
            this.dtpEnd.CustomFormat = "yyyy-MM-dd";
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(124, 27);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(96, 22);
            this.dtpEnd.TabIndex = 6;
            // 
            // butQuery
            // 
            this.butQuery.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.butQuery.Location = new System.Drawing.Point(228, 26);
            this.butQuery.Name = "butQuery";
            this.butQuery.Size = new System.Drawing.Size(52, 24);
            this.butQuery.TabIndex = 7;
            this.butQuery.Text = "查詢";
            this.butQuery.UseVisualStyleBackColor = false;
            this.butQuery.Click += new System.EventHandler(this.butQuery_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(286, 26);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(52, 24);
            this.btnDelete.TabIndex = 8;
            this.btnDelete.Text = "刪單";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // labMsg
            // 
            this.labMsg.Location = new System.Drawing.Point(344, 31);
            this.labMsg.Name = "labMsg";
            this.labMsg.Size = new System.Drawing.Size(300, 16);
            this.labMsg.TabIndex = 9;
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.AllowEditing = false;
            this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid1.Location = new System.Drawing.Point(0, 52);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid1.Size = new System.Drawing.Size(760, 300);
            this.c1FlexGrid1.TabIndex = 1;
            // 
            // BRIVATIX7320
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(760, 352);
            this.Controls.Add(this.c1FlexGrid1);
            this.Controls.Add(this.panel1);
            this.Name = "BRIVATIX7320";
            this.Text = "BRIVATIX[7320]雲端單查詢";
            this.Load += new System.EventHandler(this.BRIVATIX7320_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private void BRIVATIX7320_Load(object sender, EventArgs e)
        {
            LoadFormSetting();
            UcGroupAccount.AccountColumnName = "acno";
            UcGroupAccount.SalesIdColumnName = "sales_id";
            // This uses the same key that butQuery_Click saves to, so the account restored here is
            // the one last queried.
            UIHelper.LoadAccount("BRIVATIX7320Account", UcGroupAccount);
            UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);
            dtpStart.Value = DateTime.Today;
            dtpEnd.Value = DateTime.Today;
        }

        /// <summary>
        /// 全部 sends no market, 國內 market 11, 國外 market 12.
        /// </summary>
        private bool? IsForeign
        {
            get
            {
                if (rdoDomestic.Checked) return false;
                if (rdoForeign.Checked) return true;
                return null;
            }
        }

        private void butQuery_Click(object sender, EventArgs e)
        {
            string account = UcGroupAccount.Account;
            if (string.IsNullOrEmpty(account))
            {
                labMsg.Text = "請選擇帳號";
                return;
            }
            UIHelper.SaveAccount("BRIVATIX7320Account", UcGroupAccount);
            labMsg.Text = "查詢中...";
            // Refresh paints 查詢中... at once, because the query call blocks the UI thread until it
            // returns.
            labMsg.Refresh();

            dt = cq.CLQuery2Table(account, UcGroupAccount.SalesID, UcGroupAccount.Broker, UcGroupAccount.GetBrokerFull(), IsForeign,
                dtpStart.Value.ToString("yyyy-MM-dd"), dtpEnd.Value.ToString("yyyy-MM-dd"), "");
            // A null result clears the grid; an empty but non-null table still binds and reports 共
            // 0 筆.
            if (dt == null)
            {
                c1FlexGrid1.DataSource = null;
                labMsg.Text = "查無資料";
                return;
            }
            c1FlexGrid1.SetDataBinding(dt, "");
            labMsg.Text = "查詢完成!! 共 " + dt.Rows.Count + " 筆";
        }

        /// <summary>
        /// Cancels the selected cloud order (by its trade_no) and lists again.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Returns when there is no table, when the cursor is on a header row or on no row (Row
            // below Rows.Fixed), or when there is no trade_no column.
            if (dt == null || c1FlexGrid1.Row < c1FlexGrid1.Rows.Fixed || c1FlexGrid1.Cols["trade_no"] == null) return;
            // A null cell becomes "", which the next check rejects.
            string tradeNo = (c1FlexGrid1[c1FlexGrid1.Row, "trade_no"] ?? "").ToString();
            if (tradeNo == "") return;
            if (MessageBox.Show("是否刪除雲端單 " + tradeNo + " ?", "請確認", MessageBoxButtons.YesNo) != DialogResult.Yes) return;

            // `IsForeign == true` turns null into false, so with 全部 checked the delete is sent the
            // same way as 國內.
            if (cq.CLDelete(UcGroupAccount.Account, UcGroupAccount.SalesID, IsForeign == true, tradeNo))
            {
                // The grid is listed again with the current account, dates and market, which may
                // differ from those used for the shown rows.
                butQuery_Click(butQuery, EventArgs.Empty);
            }
            else
            {
                // On failure the grid is left as it was.
                labMsg.Text = "刪單失敗";
            }
        }
    }
}
