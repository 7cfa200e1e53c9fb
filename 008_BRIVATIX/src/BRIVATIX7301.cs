/*
 * Shows order reports in one or two C1FlexGrid grids and sends cancel, price-change and reduce
 * requests from them. DvDetail views Global.OrderTable and feeds c1FlexGrid2. When
 * Global.Trader.is群組下單 is set, c1FlexGrid1 also shows DvSum over Global.DsOrderSum.Tables[0], and
 * the selected summary row decides which detail rows DvDetail shows. ResetDataViewFilter rebuilds
 * the filters from the account selector, the chg_T/chg_D checkboxes and the 期/選 checkboxes. Load
 * binds c1FlexGrid2 and runs ShowGrid on it before the account hook first builds DvSum, so
 * c1FlexGrid1 can copy c1FlexGrid2's column layout; c1FlexGrid2's layout is the one that gets
 * saved.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRIVATIX.Lib;

namespace BRIVATIX
{
	/// <summary>
	/// BRIVATIX7301 委託回報
	/// </summary>
	public class BRIVATIX7301 : BRIVATIX.TBrivatixForm
	{
		/// <summary>
		/// Summary view over Global.DsOrderSum.Tables[0], bound to c1FlexGrid1. It is created
		/// lazily in combo_Actno_SelectedIndexChanged, only in two-grid mode, and stays null
		/// otherwise; ResetDataViewFilter(true) sets its RowFilter.
		/// </summary>
		private System.Data.DataView DvSum;
		/// <summary>
		/// Detail view over Global.OrderTable, bound to c1FlexGrid2 in Load. In two-grid mode its
		/// filter follows the selected summary row; in single-grid mode it carries the account,
		/// status and product filters itself.
		/// </summary>
		private System.Data.DataView DvDetail;
        private System.Windows.Forms.ContextMenu contextMenu2;
        private Splitter splitter1;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button but_Dvc;
        private Lib.ucGroupAccount UcGroupAccount;
        private Button btnChangeStyle;
        /// <summary>
        /// Summary grid, shown only in two-grid mode. Load hides it otherwise, and the filter,
        /// layout-sync and export code branch on its Visible flag to tell the two modes apart.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid2;
        private Button but_EX;
        private Panel panel1;
        /// <summary>
        /// chg_D and chg_T share chg_D_Click. In the filters, chg_T keeps fully traded rows and
        /// chg_D keeps fully cancelled rows.
        /// </summary>
        private CheckBox chg_D;
        private CheckBox chg_T;
        private Button btnOrderStatusRequest;
        private Panel panel2;
        /// <summary>
        /// Both product checkboxes start checked. Clearing one disables the other, so through the
        /// UI they cannot both be cleared.
        /// </summary>
        private CheckBox cbxFilterOption;
        private Button btnSetting;
        private CheckBox cbxFilterFuture;
        /// <summary>
        /// Given both grids in Load, including the hidden summary grid in single-grid mode.
        /// </summary>
        private FontSize fontSize1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Is顯示右上小框 is set before InitializeComponent runs. c1FlexGrid1 ends up with two MouseDown
        /// handlers: c1FlexGrid1_MouseDown from InitializeComponent first, then the base class's
        /// FlexGrid_MouseDown added below. A multicast event runs them in that order.
        /// </summary>
        public BRIVATIX7301()
		{
            this.Is顯示右上小框 = false;
			//
			// Windows Form 設計工具支援的必要項
			//
			InitializeComponent();
            // c1FlexGrid2 and contextMenu2 are handed to the base class's AddFlexGridEvent;
            // c1FlexGrid1 is registered only for its mouse handler.
            this.AddFlexGridEvent(c1FlexGrid2, null, contextMenu2);
            this.c1FlexGrid1.MouseDown += new MouseEventHandler(FlexGrid_MouseDown);
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on the explicit Dispose path; the base class runs in
			// both cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form 設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7301));
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.btnSetting = new System.Windows.Forms.Button();
            this.but_EX = new System.Windows.Forms.Button();
            this.btnChangeStyle = new System.Windows.Forms.Button();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.but_Dvc = new System.Windows.Forms.Button();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chg_D = new System.Windows.Forms.CheckBox();
            this.chg_T = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbxFilterOption = new System.Windows.Forms.CheckBox();
            this.cbxFilterFuture = new System.Windows.Forms.CheckBox();
            this.btnOrderStatusRequest = new System.Windows.Forms.Button();
            this.fontSize1 = new FontSize();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.c1FlexGrid2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSetting
            // 
            this.btnSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(763, 0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 30);
            this.btnSetting.TabIndex = 75;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // but_EX
            // 
            this.but_EX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.but_EX.Cursor = System.Windows.Forms.Cursors.Hand;
            this.but_EX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.but_EX.Image = ((System.Drawing.Image)(resources.GetObject("but_EX.Image")));
            this.but_EX.Location = new System.Drawing.Point(760, 32);
            this.but_EX.Margin = new System.Windows.Forms.Padding(0);
            this.but_EX.Name = "but_EX";
            this.but_EX.Size = new System.Drawing.Size(22, 30);
            this.but_EX.TabIndex = 9;
            this.but_EX.Visible = false;
            this.but_EX.Click += new System.EventHandler(this.but_EX_Click);
            // 
            // btnChangeStyle
            // 
            this.btnChangeStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangeStyle.BackColor = System.Drawing.Color.NavajoWhite;
            this.btnChangeStyle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnChangeStyle.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnChangeStyle.Location = new System.Drawing.Point(726, 31);
            this.btnChangeStyle.Margin = new System.Windows.Forms.Padding(0);
            this.btnChangeStyle.Name = "btnChangeStyle";
            this.btnChangeStyle.Size = new System.Drawing.Size(58, 30);
            this.btnChangeStyle.TabIndex = 8;
            this.btnChangeStyle.Text = "畫面設定";
            this.btnChangeStyle.UseVisualStyleBackColor = false;
            this.btnChangeStyle.Visible = false;
            this.btnChangeStyle.Click += new System.EventHandler(this.btnChangeStyle_Click);
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.AutoResize = false;
            this.c1FlexGrid1.BackColor = System.Drawing.SystemColors.Window;
            this.c1FlexGrid1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGrid1.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.c1FlexGrid1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid1.ExtendLastCol = true;
            this.c1FlexGrid1.Location = new System.Drawing.Point(0, 31);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.Count = 2;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid1.Size = new System.Drawing.Size(784, 150);
            this.c1FlexGrid1.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid1.Styles"));
            this.c1FlexGrid1.TabIndex = 11;
            this.c1FlexGrid1.AfterDragColumn += new C1.Win.C1FlexGrid.DragRowColEventHandler(this.c1FlexGrid1_AfterDragColumn);
            this.c1FlexGrid1.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.c1FlexGrid1_AfterSort);
            this.c1FlexGrid1.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FlexGrid1_AfterSelChange);
            this.c1FlexGrid1.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_AfterEdit);
            this.c1FlexGrid1.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGrid1_AfterDataRefresh);
            this.c1FlexGrid1.DoubleClick += new System.EventHandler(this.c1FlexGrid1_DoubleClick);
            this.c1FlexGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid1_MouseDown);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.but_Dvc);
            this.flowLayoutPanel1.Controls.Add(this.UcGroupAccount);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.btnOrderStatusRequest);
            this.flowLayoutPanel1.Controls.Add(this.fontSize1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(784, 31);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // but_Dvc
            // 
            this.but_Dvc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.but_Dvc.Font = new System.Drawing.Font("新細明體", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.but_Dvc.Location = new System.Drawing.Point(0, 0);
            this.but_Dvc.Margin = new System.Windows.Forms.Padding(0);
            this.but_Dvc.Name = "but_Dvc";
            this.but_Dvc.Size = new System.Drawing.Size(35, 30);
            this.but_Dvc.TabIndex = 1;
            this.but_Dvc.Text = "全刪";
            this.but_Dvc.Click += new System.EventHandler(this.but_Dvc_Click);
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.SystemColors.Control;
            this.UcGroupAccount.Location = new System.Drawing.Point(35, 0);
            this.UcGroupAccount.Margin = new System.Windows.Forms.Padding(0);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(374, 24);
            this.UcGroupAccount.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.chg_D);
            this.panel1.Controls.Add(this.chg_T);
            this.panel1.Location = new System.Drawing.Point(409, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(70, 31);
            this.panel1.TabIndex = 7;
            // 
            // chg_D
            // 
            this.chg_D.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chg_D.Font = new System.Drawing.Font("新細明體", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chg_D.Location = new System.Drawing.Point(0, 15);
            this.chg_D.Margin = new System.Windows.Forms.Padding(0);
            this.chg_D.Name = "chg_D";
            this.chg_D.Size = new System.Drawing.Size(69, 20);
            this.chg_D.TabIndex = 4;
            this.chg_D.Text = "加已刪單";
            this.chg_D.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chg_D.Click += new System.EventHandler(this.chg_D_Click);
            // 
            // chg_T
            // 
            this.chg_T.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chg_T.Font = new System.Drawing.Font("新細明體", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chg_T.Location = new System.Drawing.Point(0, -2);
            this.chg_T.Margin = new System.Windows.Forms.Padding(0);
            this.chg_T.Name = "chg_T";
            this.chg_T.Size = new System.Drawing.Size(69, 20);
            this.chg_T.TabIndex = 3;
            this.chg_T.Text = "加已成交";
            this.chg_T.Click += new System.EventHandler(this.chg_D_Click);
            // 
            // panel2
            // 
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel2.Controls.Add(this.cbxFilterOption);
            this.panel2.Controls.Add(this.cbxFilterFuture);
            this.panel2.Location = new System.Drawing.Point(479, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(34, 31);
            this.panel2.TabIndex = 11;
            // 
            // cbxFilterOption
            // 
            this.cbxFilterOption.Checked = true;
            this.cbxFilterOption.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxFilterOption.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbxFilterOption.Font = new System.Drawing.Font("新細明體", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cbxFilterOption.Location = new System.Drawing.Point(0, 15);
            this.cbxFilterOption.Margin = new System.Windows.Forms.Padding(0);
            this.cbxFilterOption.Name = "cbxFilterOption";
            this.cbxFilterOption.Size = new System.Drawing.Size(32, 20);
            this.cbxFilterOption.TabIndex = 4;
            this.cbxFilterOption.Text = "選";
            this.cbxFilterOption.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbxFilterOption.CheckedChanged += new System.EventHandler(this.cbxFilterOption_CheckedChanged);
            // 
            // cbxFilterFuture
            // 
            this.cbxFilterFuture.Checked = true;
            this.cbxFilterFuture.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxFilterFuture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbxFilterFuture.Font = new System.Drawing.Font("新細明體", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cbxFilterFuture.Location = new System.Drawing.Point(0, -2);
            this.cbxFilterFuture.Margin = new System.Windows.Forms.Padding(0);
            this.cbxFilterFuture.Name = "cbxFilterFuture";
            this.cbxFilterFuture.Size = new System.Drawing.Size(32, 20);
            this.cbxFilterFuture.TabIndex = 3;
            this.cbxFilterFuture.Text = "期";
            this.cbxFilterFuture.CheckedChanged += new System.EventHandler(this.cbxFilterFuture_CheckedChanged);
            // 
            // btnOrderStatusRequest
            // 
            this.btnOrderStatusRequest.Location = new System.Drawing.Point(513, 0);
            this.btnOrderStatusRequest.Margin = new System.Windows.Forms.Padding(0);
            this.btnOrderStatusRequest.Name = "btnOrderStatusRequest";
            this.btnOrderStatusRequest.Size = new System.Drawing.Size(76, 30);
            this.btnOrderStatusRequest.TabIndex = 10;
            this.btnOrderStatusRequest.Text = "查詢國外單";
            this.btnOrderStatusRequest.UseVisualStyleBackColor = true;
            this.btnOrderStatusRequest.Visible = false;
            this.btnOrderStatusRequest.Click += new System.EventHandler(this.btnOrderStatusRequest_Click);
            // 
            // fontSize1
            // 
            this.fontSize1.Location = new System.Drawing.Point(592, 3);
            this.fontSize1.Name = "fontSize1";
            this.fontSize1.Size = new System.Drawing.Size(101, 25);
            this.fontSize1.TabIndex = 12;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.Desktop;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 181);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(784, 5);
            this.splitter1.TabIndex = 12;
            this.splitter1.TabStop = false;
            // 
            // c1FlexGrid2
            // 
            this.c1FlexGrid2.AutoResize = false;
            this.c1FlexGrid2.BackColor = System.Drawing.SystemColors.Window;
            this.c1FlexGrid2.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGrid2.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.c1FlexGrid2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1FlexGrid2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.c1FlexGrid2.ExtendLastCol = true;
            this.c1FlexGrid2.Location = new System.Drawing.Point(0, 186);
            this.c1FlexGrid2.Name = "c1FlexGrid2";
            this.c1FlexGrid2.Rows.Count = 2;
            this.c1FlexGrid2.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid2.Size = new System.Drawing.Size(784, 60);
            this.c1FlexGrid2.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid2.Styles"));
            this.c1FlexGrid2.TabIndex = 13;
            this.c1FlexGrid2.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.c1FlexGrid2_AfterSort);
            this.c1FlexGrid2.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_AfterEdit);
            this.c1FlexGrid2.DoubleClick += new System.EventHandler(this.c1FlexGrid1_DoubleClick2);
            this.c1FlexGrid2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid2_MouseDown);
            // 
            // BRIVATIX7301
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(784, 246);
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.but_EX);
            this.Controls.Add(this.btnChangeStyle);
            this.Controls.Add(this.c1FlexGrid1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.c1FlexGrid2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX7301";
            this.Text = "BRIVATIX[7301]-委託回報 新制注意:成交價超過區間限制交易所將予以退單 (動態基準1~2% 各商品不同)";
            this.Closed += new System.EventHandler(this.BRIVATIX7301_Closed);
            this.Load += new System.EventHandler(this.BRIVATIX7301_Load);
            this.Shown += new System.EventHandler(this.BRIVATIX7301_Shown);
            this.Resize += new System.EventHandler(this.BRIVATIX7301_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

		/// <summary>
		/// Runs once per open. It sets up one or two grids depending on group mode and makes sure
		/// the left_qty expression column exists. It then binds DvDetail to c1FlexGrid2 and builds
		/// its columns, and finally restores the saved account so the first filters are applied.
		/// </summary>
		private void BRIVATIX7301_Load(object sender, EventArgs e)
		{
            LoadFormSetting();
            // Registers the three title-bar settings, including 雙擊帶下單, which the double-click
            // handlers read.
            SettingInit(false);

            // Single-grid mode hides the summary grid and splitter, and c1FlexGrid2 takes the
            // whole area. BringToFront puts c1FlexGrid2 at the front of the z-order. WinForms
            // docks that control last, so its Fill takes what flowLayoutPanel1 leaves.
            if (!Global.Trader.is群組下單)
            {
                c1FlexGrid1.Visible = false;
                this.splitter1.Visible = false;
                c1FlexGrid2.Dock = DockStyle.Fill;
                c1FlexGrid2.BringToFront();
                // This refresh handler is attached only in this mode. In two-grid mode, new rows
                // are followed through c1FlexGrid1_AfterDataRefresh instead.
                c1FlexGrid2.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGrid2_AfterDataRefresh);

            }
            else
            {
                if (Global.DsOrderSum == null)
                {
                    // The summary data set is shared through Global and built only when absent.
                    // BRIVATIX7301_Closed disposes it and sets it to null, so the next open builds
                    // it again.
                    DataSetSum.CreateDataSetSum(ref Global.DsOrderSum, Global.OrderTable);
                }

                // The height below flowLayoutPanel1 is split: one fifth, clamped to 50..150
                // pixels, is held back, and c1FlexGrid1.Height is set to the rest. Example:
                // ClientSize height 246 and panel 31 give 215; 215/5 = 43, which is raised to 50,
                // so the height becomes 165. With 1000 available, 200 is cut to 150 and the height
                // is 850.
                int iGrid1Height = (this.ClientSize.Height - flowLayoutPanel1.Height) / 5;

                if (iGrid1Height < 50)
                {
                    iGrid1Height = 50;
                }
                else if (iGrid1Height > 150)
                {
                    iGrid1Height = 150;
                }

                c1FlexGrid1.Height = (this.ClientSize.Height - flowLayoutPanel1.Height) - iGrid1Height;
            }

            // left_qty is added once to the shared Global.OrderTable as an expression column and
            // stays there for later opens. The summary table gets the same column only if it
            // exists at this moment. Example: orig_qty 10, change_qty 3 and trade_qty 2 give
            // left_qty 5, shown under 待撮合.
            if (!Global.OrderTable.Columns.Contains("left_qty"))
            {
                Global.OrderTable.Columns.Add("left_qty");
                Global.OrderTable.Columns["left_qty"].Expression = "orig_qty - change_qty - trade_qty";

                if (Global.DsOrderSum != null)
                {
                    Global.DsOrderSum.Tables[0].Columns.Add("left_qty");
                    Global.DsOrderSum.Tables[0].Columns["left_qty"].Expression = "orig_qty - change_qty - trade_qty";
                }
            }

            // The initial RowFilter is only the account clause; ResetDataViewFilter replaces it
            // once the account hook runs below.
            DvDetail = new DataView(Global.OrderTable, this.UcGroupAccount.WhereAccount, "network_id ASC , order_date ASC , acno ASC", DataViewRowState.CurrentRows);

            // Without the summary grid the detail list is the main list, so it is sorted newest
            // first, and c1FlexGrid2_AfterDataRefresh keeps the view at the top for new rows.
            if (!c1FlexGrid1.Visible)
            {
                DvDetail.Sort = "order_date DESC, order_no DESC";
            }

            // Binding comes before ShowGrid, which configures the bound grid's columns and, for
            // c1FlexGrid2, applies the saved layout.
            c1FlexGrid2.SetDataBinding(DvDetail, "");
            ShowGrid(ref c1FlexGrid2);

            // These column names are set before the saved account is loaded and before
            // WhereAccount is first read.
            UcGroupAccount.AccountColumnName = "acno";
            UcGroupAccount.SalesIdColumnName = "sales_id";

            UIHelper.LoadAccount("BRIVATIX7301Account", UcGroupAccount);
            // The hook is assigned before the direct call below. combo_Actno_SelectedIndexChanged
            // is the only place that creates DvSum and binds c1FlexGrid1, so in two-grid mode the
            // summary grid has no data until that handler runs.
            UcGroupAccount.Ext_Actno_SelectedIndexChanged = combo_Actno_SelectedIndexChanged;
            UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

            // Runs BRIVATIX7301_Resize, which stretches the status column of c1FlexGrid2.
            TitleBarButton_SettingChange();

            fontSize1.init(this, c1FlexGrid1, c1FlexGrid2);

            BRIVATIX7105.自動儲存();
		}

        /// <summary>
        /// When Global.Trader.isYunlin is set, sorting is turned off in both grids and the product
        /// checkboxes and export button are hidden. The checkboxes stay checked, so FilterKind adds
        /// no futures/options clause.
        /// </summary>
        private void BRIVATIX7301_Shown(object sender, EventArgs e)
        {
            if (Global.Trader.isYunlin)
            {
                this.c1FlexGrid1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
                this.c1FlexGrid2.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
                this.cbxFilterFuture.Visible = false;
                this.cbxFilterOption.Visible = false;
                this.but_EX.Visible = false;

                // The account control is narrowed only when its group combo is hidden.
                if (!UcGroupAccount.combo_Group.Visible)
                {
                    UcGroupAccount.Width = 170;
                    UcGroupAccount.combo_Actno.Width = 110;
                }
            }

            // Focus goes to whichever grid is the main list in this mode.
            if (c1FlexGrid1.Visible)
            {
                c1FlexGrid1.Focus();
            }
            else
            {
                c1FlexGrid2.Focus();
            }
        }

        /// <summary>
        /// Runs when the account selection changes and once from Load. In two-grid mode, the detail
        /// view first gets the bare account filter, DvSum is created on the first call, and the
        /// first summary row is re-selected. In both modes, ResetDataViewFilter(true) then rebuilds
        /// the filters and the choice is saved.
        /// </summary>
        private void combo_Actno_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (c1FlexGrid1.Visible)
            {
                DvDetail.RowFilter = this.UcGroupAccount.WhereAccount;

                // The refresh handler is removed while DvSum is created and bound, so the
                // binding's own refresh does not run it, and is added back afterwards. Removing a
                // handler that is not attached does nothing, so each call leaves exactly one
                // subscription.
                c1FlexGrid1.AfterDataRefresh -= new System.ComponentModel.ListChangedEventHandler(this.c1FlexGrid1_AfterDataRefresh);
                if (DvSum == null)
                {
                    // The first filter, 1=2, matches no row, so ShowGrid builds the columns on an
                    // empty grid; ResetDataViewFilter below sets the real filter. The sort is
                    // newest first.
                    DvSum = new DataView(Global.DsOrderSum.Tables[0], "1=2", "order_date DESC , order_no DESC", DataViewRowState.CurrentRows);
                    c1FlexGrid1.SetDataBinding(DvSum, "");
                    ShowGrid(ref c1FlexGrid1);
                }
                c1FlexGrid1.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGrid1_AfterDataRefresh);

                // With data rows present, the refresh handler is called as if view index 0 had
                // been added. That selects the first data row, filters the detail view for it, and
                // scrolls to the top of the descending list.
                if (c1FlexGrid1.Rows.Count > c1FlexGrid1.Rows.Fixed)
                {
                    c1FlexGrid1_AfterDataRefresh(c1FlexGrid1, new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemAdded, 0));
                }
            }

            ResetDataViewFilter(true);

            UIHelper.SaveAccount("BRIVATIX7301Account", UcGroupAccount);
        }

        /// <summary>
        /// Both status checkboxes use this handler. A change rebuilds the summary filter in
        /// two-grid mode, or the detail filter in single-grid mode.
        /// </summary>
        private void chg_D_Click(object sender, EventArgs e)
        {
            ResetDataViewFilter(true);
        }

        /// <summary>
        /// Builds RowFilter strings for DvSum and DvDetail. In two-grid mode, true rebuilds the
        /// summary filter and selects the first row, while false only refilters the detail view for
        /// the selected summary row; selection and refresh handlers pass false. In single-grid mode
        /// the argument is ignored and DvDetail gets the full filter.
        /// </summary>
        private void ResetDataViewFilter(bool IsResetDataViewSum)
        {
            if (c1FlexGrid1.Visible)
            {
                if (IsResetDataViewSum)
                {
                    string sFilterClass = "";

                    // With neither box checked, only rows still working on either leg pass (orig >
                    // trade + change). chg_D alone keeps rows not fully traded (orig > trade),
                    // chg_T alone keeps rows not fully cancelled (orig > change), and both keep
                    // every row. Example: orig 5, trade 5, change 0 fails the first two clauses
                    // and shows only when chg_T is checked.
                    if (!chg_T.Checked && !chg_D.Checked)
                    {
                        sFilterClass = "(orig_qty > trade_qty + change_qty or orig_qty2 > trade_qty2 + change_qty2)" + FilterKind();
                    }
                    else if (!chg_T.Checked)
                    {
                        sFilterClass = "(orig_qty > trade_qty or orig_qty2 > trade_qty2)" + FilterKind();
                    }
                    else if (!chg_D.Checked)
                    {
                        sFilterClass = "(orig_qty > change_qty or orig_qty2 > change_qty2)" + FilterKind();
                    }
                    else
                    {
                        sFilterClass = " 1=1 " + FilterKind();
                    }

                    // Every branch above leaves sFilterClass non-empty, so the else branch runs
                    // only when WhereAccount is empty, and the class filter is then used alone.
                    if (UcGroupAccount.WhereAccount != "" && sFilterClass != "")
                    {
                        DvSum.RowFilter = UcGroupAccount.WhereAccount + " and " + sFilterClass;
                    }
                    else
                    {
                        DvSum.RowFilter = UcGroupAccount.WhereAccount + sFilterClass;
                    }

                    // After a summary refilter the first data row is selected. Setting Row can
                    // raise AfterSelChange, which calls back with false and so never re-enters
                    // this branch.
                    if (c1FlexGrid1.Rows.Count > c1FlexGrid1.Rows.Fixed)
                    {
                        c1FlexGrid1.Row = 1;
                    }
                }

                // With no summary row selected, the always-false 1=2 empties the detail list.
                if (c1FlexGrid1.Row < c1FlexGrid1.Rows.Fixed)
                {
                    DvDetail.RowFilter = "1=2";
                }
                else
                {
                    // A group-order summary row with a non-zero batch_no shows every detail row of
                    // that batch, narrowed by account when one is selected; otherwise the detail
                    // shows that account's rows for the order_no. Status and product filters are
                    // not applied to the detail view here. Example: batch_no 7 with no account
                    // gives batch_no = 7.
                    if(Global.Trader.is群組下單 && Convert.ToInt16(c1FlexGrid1[c1FlexGrid1.Row, "batch_no"]) != 0)
                    {
                        if(UcGroupAccount.WhereAccount != "")
                        DvDetail.RowFilter = "batch_no = " + c1FlexGrid1[c1FlexGrid1.Row, "batch_no"].ToString() + " and " + UcGroupAccount.WhereAccount;
                        else
                        DvDetail.RowFilter = "batch_no = " + c1FlexGrid1[c1FlexGrid1.Row, "batch_no"].ToString();
                    }
                    else
                    DvDetail.RowFilter = "acno = '" + c1FlexGrid1[c1FlexGrid1.Row, "acno"].ToString() + "' and order_no = '" + c1FlexGrid1[c1FlexGrid1.Row, "order_no"].ToString() + "'";
                }
            }
            else
            {
                // Single-grid mode uses the same status clauses as the summary filter. They are
                // joined to the account clause with ' and ' only when that clause is non-empty,
                // and the product clause follows. With both boxes checked and no account, the
                // filter is 1=1 plus the product clause.
                if (!chg_T.Checked && !chg_D.Checked)
                {
                    DvDetail.RowFilter = this.UcGroupAccount.WhereAccount + (UcGroupAccount.WhereAccount.Length > 0 ? " and " : "") + "(orig_qty > trade_qty + change_qty or orig_qty2 > trade_qty2 + change_qty2)" + FilterKind();

                }
                else if (!chg_T.Checked)
                {
                    DvDetail.RowFilter = this.UcGroupAccount.WhereAccount + (UcGroupAccount.WhereAccount.Length > 0 ? " and " : "") + "(orig_qty > trade_qty or orig_qty2 > trade_qty2)" + FilterKind();
                }
                else if (!chg_D.Checked)
                {
                    DvDetail.RowFilter = this.UcGroupAccount.WhereAccount + (UcGroupAccount.WhereAccount.Length > 0 ? " and " : "") + "(orig_qty > change_qty or orig_qty2 > change_qty2)" + FilterKind();
                }
                else
                {
                    DvDetail.RowFilter = (UcGroupAccount.WhereAccount.Length > 0 ? UcGroupAccount.WhereAccount : "1=1") + FilterKind();
                }
            }
        }

        /// <summary>
        /// Returns either an empty string or a clause starting with ' AND ', so callers can append
        /// it to a non-empty condition. Options are recognised by comm_full_name ending in -C or
        /// -P, and every other row counts as a future. Example: 期 alone gives AND NOT(... -C ...
        /// -P), which drops a product named X-C.
        /// </summary>
        private string FilterKind()
        {
            // When Global.is使用逐筆留倉均價 is set, rows whose order_no begins with # are also excluded
            // whenever either box is checked. With neither box checked, no clause is returned and
            // those rows stay.
            if(Global.is使用逐筆留倉均價)
            {
                if (cbxFilterFuture.Checked && cbxFilterOption.Checked)
                {
                    return " AND order_no not like '#%'";
                }
                else if (cbxFilterFuture.Checked)
                {
                    return " AND NOT(comm_full_name like '*-C' OR comm_full_name like '*-P') AND order_no not like '#%'";
                }
                else if (cbxFilterOption.Checked)
                {
                    return " AND (comm_full_name like '*-C' OR comm_full_name like '*-P') AND order_no not like '#%'";
                }
                else
                {
                    return "";
                }
            }

            // Both checked means no product restriction. The two CheckedChanged handlers disable
            // one box when the other is cleared, so through the UI at least one stays checked; the
            // empty return for neither covers both being cleared by other means.
            if (cbxFilterFuture.Checked && cbxFilterOption.Checked)
            {
                return "";
            }
            else if (cbxFilterFuture.Checked)
            {
                return " AND NOT(comm_full_name like '*-C' OR comm_full_name like '*-P')";
            }
            else if (cbxFilterOption.Checked)
            {
                return " AND (comm_full_name like '*-C' OR comm_full_name like '*-P')";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Keeps the summary grid on the row that just arrived. On ItemAdded, the grid row is the
        /// fixed row count plus the view index, so Fixed 1 and NewIndex 0 give row 1. The detail
        /// view is then refiltered for that row without touching the summary filter.
        /// </summary>
        private void c1FlexGrid1_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded)
            {
                c1FlexGrid1.Row = c1FlexGrid1.Rows.Fixed + e.NewIndex;
                ResetDataViewFilter(false);

                var sp = c1FlexGrid1.ScrollPosition;
                // A descending sort puts new rows on top, so the grid scrolls to Y 0. Otherwise it
                // scrolls to the last row's bottom, negated because C1FlexGrid scroll offsets are
                // negative.
                if (((System.Data.DataView)c1FlexGrid1.DataSource).Sort.ToUpper().IndexOf("DESC") > 0)
                {
                    sp.Y = 0;
                }
                else
                {
                    sp.Y = -c1FlexGrid1.Rows[c1FlexGrid1.Rows.Count - 1].Bottom;
                }
                c1FlexGrid1.ScrollPosition = sp;
            }
        }

        /// <summary>
        /// When the view's sort is exactly order_date or order_date DESC, order_no is added as a
        /// tie-breaker in the same direction, so orders with the same time have a fixed order.
        /// Sorts on other columns are left as they are.
        /// </summary>
        private void c1FlexGrid1_AfterSort(object sender, C1.Win.C1FlexGrid.SortColEventArgs e)
        {
            if (((System.Data.DataView)c1FlexGrid1.DataSource).Sort == "order_date")
            {
                ((System.Data.DataView)c1FlexGrid1.DataSource).Sort = "order_date, order_no";
            }
            else if (((System.Data.DataView)c1FlexGrid1.DataSource).Sort == "order_date DESC")
            {
                ((System.Data.DataView)c1FlexGrid1.DataSource).Sort = "order_date DESC, order_no DESC";
            }
        }

        /// <summary>
        /// Same tie-breaker rule as c1FlexGrid1_AfterSort, applied to the detail view.
        /// </summary>
        private void c1FlexGrid2_AfterSort(object sender, C1.Win.C1FlexGrid.SortColEventArgs e)
        {
            if (((System.Data.DataView)c1FlexGrid2.DataSource).Sort == "order_date")
            {
                ((System.Data.DataView)c1FlexGrid2.DataSource).Sort = "order_date, order_no";
            }
            else if (((System.Data.DataView)c1FlexGrid2.DataSource).Sort == "order_date DESC")
            {
                ((System.Data.DataView)c1FlexGrid2.DataSource).Sort = "order_date DESC, order_no DESC";
            }
        }

        /// <summary>
        /// Single-grid counterpart of c1FlexGrid1_AfterDataRefresh. It selects the added row and
        /// scrolls to the top for a descending sort or to the bottom otherwise, with no filter
        /// change.
        /// </summary>
        private void c1FlexGrid2_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded)
            {
                c1FlexGrid2.Row = c1FlexGrid2.Rows.Fixed + e.NewIndex;

                var sp = c1FlexGrid2.ScrollPosition;
                if (((System.Data.DataView)c1FlexGrid2.DataSource).Sort.ToUpper().IndexOf("DESC") > 0)
                {
                    sp.Y = 0;
                }
                else
                {
                    sp.Y = -c1FlexGrid2.Rows[c1FlexGrid2.Rows.Count - 1].Bottom;
                }
                c1FlexGrid2.ScrollPosition = sp;
            }
        }

        /// <summary>
        /// Colours whole rows by setting the row's Style while cells are painted; it draws nothing
        /// itself. ShowGrid attaches it to both grids. Fixed rows are skipped, and any exception is
        /// written to Global.swLog so painting continues.
        /// </summary>
        private void c1FlexGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {

            C1.Win.C1FlexGrid.C1FlexGrid f = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
            if (e.Row < f.Rows.Fixed)
                return;

			try
			{
                // Work is done only for the cell whose column straddles the grid's horizontal
                // middle, plus the change_qty column, so one or two cells per row set the style
                // instead of every cell. ScrollPosition.X is added to get on-screen positions.
                // Example: Width 784 gives 392, and a column from 350 to 420 with no horizontal
                // scroll matches.
                if ((f.Cols[e.Col].Left + f.ScrollPosition.X < f.Width / 2 && f.Cols[e.Col].Right + f.ScrollPosition.X >= f.Width / 2) || (f.Cols[e.Col].Name == "change_qty"))
				{
                    // An empty orig_qty cell leaves the row's style unchanged.
                    if (f[e.Row, "orig_qty"] == null)
					{
						return;
					}

                    // comm_type P and Q rows are checked on both quantity pairs: QuoteCancel only
                    // when change_qty >= orig_qty and change_qty2 >= orig_qty2, else Quote. Here
                    // and below, a style is assigned only when the row's current style has a
                    // different name.
                    if (f[e.Row, "comm_type"].ToString() == "P"
                     || f[e.Row, "comm_type"].ToString() == "Q")
					{
                        if (Convert.ToInt16(f[e.Row, "change_qty"]) >= Convert.ToInt16(f[e.Row, "orig_qty"])
                         && Convert.ToInt16(f[e.Row, "change_qty2"]) >= Convert.ToInt16(f[e.Row, "orig_qty2"]))
						{
                            if (f.Rows[e.Row].Style == null || f.Rows[e.Row].Style.Name != "QuoteCancel")
                            {
                                f.Rows[e.Row].Style = f.Styles["QuoteCancel"];
                            }
						}
						else
						{
                            if (f.Rows[e.Row].Style == null || f.Rows[e.Row].Style.Name != "Quote")
                            {
                                f.Rows[e.Row].Style = f.Styles["Quote"];
                            }
						}
                    }
					else if	((f[e.Row, "status"].ToString() == "")
						   ||(f[e.Row, "status"].ToString() == "傳送中")
						   ||(f[e.Row, "status"].ToString() == "等待委託")
						   ||(f[e.Row, "status"].ToString() == "委託")
						   ||(f[e.Row, "status"].ToString() == "部份成交")
						   ||(f[e.Row, "status"].ToString() == "成交")
						   ||(f[e.Row, "status"].ToString() == "刪單")
						   ||(f[e.Row, "status"].ToString() == "減量"))
					{
                        // For the listed statuses, a row whose change_qty has reached orig_qty
                        // gets the Cancel style for its side, and any other row gets Buy or Sell.
                        // A bs other than B or S keeps its current style. Example: orig 3, change
                        // 3, bs S gives SellCancel.
                        if (Convert.ToInt16(f[e.Row, "change_qty"]) >= Convert.ToInt16(f[e.Row, "orig_qty"]))
						{
                            if (f[e.Row, "bs"].ToString() == "B")
							{
                                if (f.Rows[e.Row].Style == null || f.Rows[e.Row].Style.Name != "BuyCancel")
                                {
                                    f.Rows[e.Row].Style = f.Styles["BuyCancel"];
                                }
							}
                            else if (f[e.Row, "bs"].ToString() == "S" && ( f.Rows[e.Row].Style == null  ||  f.Rows[e.Row].Style.Name != "SellCancel"))
							{
                                f.Rows[e.Row].Style = f.Styles["SellCancel"];
							}
						}
						else
						{
                            if (f[e.Row, "bs"].ToString() == "B")
							{
                                if (f.Rows[e.Row].Style == null || f.Rows[e.Row].Style.Name != "Buy")
                                {
                                    f.Rows[e.Row].Style = f.Styles["Buy"];
                                }
							}
                            else if (f[e.Row, "bs"].ToString() == "S")
							{
                                if (f.Rows[e.Row].Style == null || f.Rows[e.Row].Style.Name != "Sell")
                                {
                                    f.Rows[e.Row].Style = f.Styles["Sell"];
                                }
							}
						}
					}
					else
					{
                        // Any other status value gets the Error style, which ShowGrid defines as
                        // gray on gold.
                        f.Rows[e.Row].Style = f.Styles["Error"];											
					}
				}
			}
            catch(Exception eX)
			{
				Global.swLog.WriteLine("7301 c1FlexGrid_OwnerDrawCell ERROR:" + eX.Message);
                Global.swLog.WriteLine(eX.StackTrace);
				Global.swLog.Flush();
			}
        }

        /// <summary>
        /// The summary data set lives in Global and is dropped here when no other order list
        /// window (7301, 7301CD, 7301MONEY) is open, so the next Load rebuilds it from the current
        /// order table.
        /// </summary>
        private void BRIVATIX7301_Closed(object sender, System.EventArgs e)
        {
            if (Global.DsOrderSum != null && !IsOtherOrderListOpen(this))
            {
                Global.DsOrderSum.Dispose();
                Global.DsOrderSum = null;
            }

            // The two views belong to this form and are disposed on every close, unlike the shared
            // summary set above.
            if (DvSum != null)
            {
                DvSum.Dispose();
                DvSum = null;
            }

            if (DvDetail != null)
            {
                DvDetail.Dispose();
                DvDetail = null;
            }
        }

        /// <summary>
        /// True while an order list window (7301, 7301CD, 7301MONEY) other than the closing one is
        /// open; they share Global.DsOrderSum.
        /// </summary>
        internal static bool IsOtherOrderListOpen(Form closing)
        {
            // OpenForms is a non-generic collection, so OfType<Form> makes Any usable on it. The
            // closing form is excluded by reference, so it does not count even if it is still
            // listed while its Closed event runs.
            return Application.OpenForms.OfType<Form>().Any(f => f != closing && (f is BRIVATIX7301 || f is BRIVATIX7301CD || f is BRIVATIX7301MONEY));
        }

        /// <summary>
        /// Ignores selections in the header. Otherwise it refilters only the detail view for the
        /// newly selected summary row. Passing false keeps the summary filter and selection, so
        /// this cannot trigger another row change.
        /// </summary>
        private void c1FlexGrid1_AfterSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (c1FlexGrid1.Row < c1FlexGrid1.Rows.Fixed)
            {
                return;
            }

            ResetDataViewFilter(false);
        }

        /// <summary>
        /// Both grids use this handler, and it reacts only to edits in the 不刪 column. Checking 不刪
        /// clears the row's 刪 mark; unchecking it sets 刪 again while either leg still has open
        /// quantity. AcceptChanges after each write leaves the rows in the Unchanged state, and
        /// errors go to Global.swLog.
        /// </summary>
        private void c1FlexGrid1_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            C1.Win.C1FlexGrid.C1FlexGrid f = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
            try
            {
                if (f.Cols[e.Col].Name == "不刪")
                {
                    // DataIndex maps the grid row to its position in the bound DataView, so dr is
                    // a row of Global.DsOrderSum or of Global.OrderTable, depending on the grid.
                    DataRow dr = ((DataView)f.DataSource)[f.Rows[e.Row].DataIndex].Row;
                    // The (Int16) casts in the next test unbox directly, so orig_qty, change_qty,
                    // trade_qty and their leg-2 columns must be stored as Int16; any other type
                    // throws and is logged. Example: orig 4, change 1, trade 2 leaves 1 open, so 刪
                    // is set.
                    if (Convert.ToBoolean(f.Rows[e.Row][e.Col]))
                    {
                        if (dr["刪"].ToString() != "")
                        {
                            dr["刪"] = "";
                            dr.AcceptChanges();
                        }
                    }
                    else if ((Int16)dr["orig_qty"] > ((Int16)dr["change_qty"] + (Int16)dr["trade_qty"])
                        || (Int16)dr["orig_qty2"] > ((Int16)dr["change_qty2"] + (Int16)dr["trade_qty2"]))
                    {
                        if (dr["刪"].ToString() != "刪")
                        {
                            dr["刪"] = "刪";
                            dr.AcceptChanges();
                        }
                    }

                    // Edits in the summary grid are copied to the detail rows the summary row
                    // covers: one order by acno and order_no when batch_no is 0, else every row of
                    // the batch. FlexGridClickOperation later uses [刪]='刪' on those rows to pick
                    // what a batch cancel applies to.
                    if (sender == c1FlexGrid1)
                    {
                        string sWhere = "";
                        if (Convert.ToInt16(dr["batch_no"]) == 0)
                        {
                            sWhere = "[acno]='" + dr["acno"].ToString() + "' and [order_no]='" + dr["order_no"].ToString() + "'";
                        }
                        else
                        {
                            sWhere = "[batch_no]=" + Convert.ToInt16(dr["batch_no"]);
                        }

                        DataRow[] oDataRows = Global.OrderTable.Select(sWhere);
                        foreach (DataRow oDataRow in oDataRows)
                        {
                            oDataRow["不刪"] = dr["不刪"];
                            oDataRow["刪"] = dr["刪"];
                            oDataRow.AcceptChanges();
                        }
                    }
                }
            }
            catch(Exception eX)
            {
                Global.swLog.WriteLine("7301 c1FlexGrid1_AfterEdit ERROR:" + eX.Message);
                Global.swLog.WriteLine(eX.StackTrace);
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Defines the row styles and the full column set for a bound grid. Columns are configured
        /// by position from 0 upward in a fixed order; some appear only under
        /// Global.isForeignTrader, Global.Trader.isMarketMaket or Global.IsCheckOpenCloseAmount.
        /// The rest of the form looks them up by Name. Called for c1FlexGrid2 from Load and for
        /// c1FlexGrid1 when DvSum is created.
        /// </summary>
        public void ShowGrid(ref C1.Win.C1FlexGrid.C1FlexGrid iptC1FlexGrid)
        {
            int intCol = -1;
            // Highlight takes its fore colour from ColorSetting; HighlightAlignLeft is white on
            // gold and left-aligned.
            iptC1FlexGrid.Styles["Highlight"].Clear();
            C1.Win.C1FlexGrid.CellStyle stledt = iptC1FlexGrid.Styles.Add("Highlight");
            stledt.ForeColor = ColorSetting.Instance.OrderHighlight;
            stledt = iptC1FlexGrid.Styles.Add("HighlightAlignLeft");
            stledt.ForeColor = Color.White;
            stledt.BackColor = Color.Gold;
            stledt.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;

            #region 委託回報顏色

            // Buy, Sell, BuyCancel, SellCancel, Quote and QuoteCancel are the style names
            // c1FlexGrid_OwnerDrawCell assigns. Each takes its back colour from ColorSetting, and
            // when that colour is black the fore colour is switched to a light or price colour so
            // text stays visible.
            stledt = iptC1FlexGrid.Styles.Add("Buy");
            stledt.BackColor = ColorSetting.Instance.ColorBF;
            if (stledt.BackColor == Color.Black)
                stledt.ForeColor = ColorSetting.Instance.ColorTopPrc;
            stledt = iptC1FlexGrid.Styles.Add("Sell");
            stledt.BackColor = ColorSetting.Instance.ColorSF;
            if (stledt.BackColor == Color.Black)
                stledt.ForeColor = ColorSetting.Instance.ColorBtmPrc;
            stledt = iptC1FlexGrid.Styles.Add("BuyCancel");
            stledt.BackColor = ColorSetting.Instance.ColorBC;
            if (stledt.BackColor == Color.Black)
                stledt.ForeColor = Color.White;

            stledt = iptC1FlexGrid.Styles.Add("SellCancel");
            stledt.BackColor = ColorSetting.Instance.ColorSC;
            if (stledt.BackColor == Color.Black)
                stledt.ForeColor = Color.White;            
            stledt = iptC1FlexGrid.Styles.Add("Quote");
            stledt.BackColor = ColorSetting.Instance.ColorQuote;
            if (stledt.BackColor == Color.Black)
                stledt.ForeColor = Color.White;

            stledt = iptC1FlexGrid.Styles.Add("QuoteCancel");
            stledt.BackColor = ColorSetting.Instance.ColorQuoteC;
            if (stledt.BackColor == Color.Black)
                stledt.ForeColor = Color.White;

            stledt = iptC1FlexGrid.Styles.Add("Error");
            stledt.ForeColor = Color.Gray;
            stledt.BackColor = Color.Gold;

            #endregion

            //委託回報"不刪"
            iptC1FlexGrid.Cols.Add();
            // intCol starts at -1 and is raised after each Cols.Add, so it is the index being
            // configured. Add appends at the end, but each call ensures index intCol exists
            // whatever columns binding created; the final Cols.Count assignment cuts off the
            // surplus.
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "不刪";
            iptC1FlexGrid.Cols[intCol].Name = "不刪";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(bool);
            iptC1FlexGrid.Cols[intCol].Width = 31;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            // 不刪 starts hidden. c1FlexGrid1_AfterEdit reacts to edits in it, and FG_MouseDown
            // never treats a click on it as a setting-driven cancel.
            iptC1FlexGrid.Cols[intCol].Visible = false;

            //委託回報"刪"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "刪";
            iptC1FlexGrid.Cols[intCol].Name = "刪";
            iptC1FlexGrid.Cols[intCol].Width = 31;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            // 刪, 追, 改 and 減 are read-only action cells. FG_MouseDown passes a left click on a cell
            // holding one of these words to FlexGridClickOperation.
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"追"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "追";
            iptC1FlexGrid.Cols[intCol].Name = "追";
            iptC1FlexGrid.Cols[intCol].Width = 31;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;


            //委託回報"改"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "改";
            iptC1FlexGrid.Cols[intCol].Name = "改";
            iptC1FlexGrid.Cols[intCol].Width = 31;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"減"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "減";
            iptC1FlexGrid.Cols[intCol].Name = "減";
            iptC1FlexGrid.Cols[intCol].Width = 31;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            // 委託回顯示分隔線欄位
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "";
            // Separate is a 2-pixel khaki divider. ShowGrid and btnChangeStyle_Click move it right
            // after the visible action columns and make it the grid's current column.
            iptC1FlexGrid.Cols[intCol].Name = "Separate";
            iptC1FlexGrid.Cols[intCol].Width = 2;
            iptC1FlexGrid.Cols[intCol].Visible = true;
            iptC1FlexGrid.Cols[intCol].Style.BackColor = Color.Khaki;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"ID(編號)"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "編號";
            iptC1FlexGrid.Cols[intCol].Name = "network_id";
            iptC1FlexGrid.Cols[intCol].Width = 55;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"批號(短整數)"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "批號";
            iptC1FlexGrid.Cols[intCol].Name = "batch_no";
            // batch_no 0 is treated as a single order; ResetDataViewFilter, c1FlexGrid1_AfterEdit
            // and FlexGridClickOperation all branch on it.
            iptC1FlexGrid.Cols[intCol].DataType = typeof(Int16);
            iptC1FlexGrid.Cols[intCol].Format = "####";
            iptC1FlexGrid.Cols[intCol].Width = 30;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"帳號"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "帳　號";
            iptC1FlexGrid.Cols[intCol].Name = "acno";
            iptC1FlexGrid.Cols[intCol].Width = 60;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"分帳id"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "分帳";
            iptC1FlexGrid.Cols[intCol].Name = "sales_id";
            iptC1FlexGrid.Cols[intCol].Width = 40;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            // Without multiple sales IDs, the column gets width 0 but stays Visible, so it still
            // counts as visible when layouts are synced and moved.
            if (!Global.Trader.isMultipleSalesId)
            {
                iptC1FlexGrid.Cols[intCol].Width = 0;
            }


            //委託回報"交易所委託書號碼"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "單號";
            iptC1FlexGrid.Cols[intCol].Name = "order_no";
            iptC1FlexGrid.Cols[intCol].Width = 60;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"分公司委託書號碼"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "網路單號";
            iptC1FlexGrid.Cols[intCol].Name = "secondary_orderid";
            iptC1FlexGrid.Cols[intCol].Width = 60;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"國內、外交易所"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "交易所";
            iptC1FlexGrid.Cols[intCol].Name = "exchange";
            iptC1FlexGrid.Cols[intCol].Width = 50;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"中文全名"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "商品中文名稱";
            iptC1FlexGrid.Cols[intCol].Name = "CNFullName";
            iptC1FlexGrid.Cols[intCol].Width = 110;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;    

            //委託回報"商品名稱"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "商　品　名　稱";
            iptC1FlexGrid.Cols[intCol].Name = "comm_full_name";
            iptC1FlexGrid.Cols[intCol].Width = 110;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"方向"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "BS";
            iptC1FlexGrid.Cols[intCol].Name = "bs";
            iptC1FlexGrid.Cols[intCol].Width = 25;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"開平倉"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "新平";
            iptC1FlexGrid.Cols[intCol].Name = "offset";
            iptC1FlexGrid.Cols[intCol].Width = 25;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"委託量"
            iptC1FlexGrid.Cols.Add();
            // orig_qty, change_qty and trade_qty drive the status filters and row colours;
            // left_qty below is the expression column added in Load.
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "委託";
            iptC1FlexGrid.Cols[intCol].Name = "orig_qty";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(Int32);
            iptC1FlexGrid.Cols[intCol].Format = "#,####";
            iptC1FlexGrid.Cols[intCol].Width = 40;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"刪改量"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "取消";
            iptC1FlexGrid.Cols[intCol].Name = "change_qty";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(Int32);
            iptC1FlexGrid.Cols[intCol].Format = "#,####";
            iptC1FlexGrid.Cols[intCol].Width = 40;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"成交量"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "成交";
            iptC1FlexGrid.Cols[intCol].Name = "trade_qty";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(Int32);
            iptC1FlexGrid.Cols[intCol].Format = "#,####";
            iptC1FlexGrid.Cols[intCol].Width = 40;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"待撮合"
            iptC1FlexGrid.Cols.Add();
            intCol++; ;
            iptC1FlexGrid.Cols[intCol].Caption = "待撮合";
            iptC1FlexGrid.Cols[intCol].Name = "left_qty";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(Int32);
            iptC1FlexGrid.Cols[intCol].Format = "#,####";
            iptC1FlexGrid.Cols[intCol].Width = 40;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"國外"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "國外";
            iptC1FlexGrid.Cols[intCol].Name = "is_foreign";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(bool);
            iptC1FlexGrid.Cols[intCol].Width = 30;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;            


            //委託回報"委託價格"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "委託價格";
            iptC1FlexGrid.Cols[intCol].Name = "price";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[intCol].Format = "#####0.#####";
            iptC1FlexGrid.Cols[intCol].Width = 55;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"改價前的委託價格"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "改價前價格";
            iptC1FlexGrid.Cols[intCol].Name = "改價前價格";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[intCol].Format = "#####0.#####";
            iptC1FlexGrid.Cols[intCol].Width = 55;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"停止損失價格"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "停損價格";
            iptC1FlexGrid.Cols[intCol].Name = "stop_price";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[intCol].Format = "#####0.#####";
            iptC1FlexGrid.Cols[intCol].Width = 55;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"平均成交價格"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "成交價格";
            iptC1FlexGrid.Cols[intCol].Name = "trade_price";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[intCol].Format = "#####0.#####";
            iptC1FlexGrid.Cols[intCol].Width = 55;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            // The three adjusted price columns exist only for foreign traders, so code reading
            // them by name depends on the same flag.
            if (Global.isForeignTrader)
            {
                //委託回報"實際委託價格"
                iptC1FlexGrid.Cols.Add();
                intCol++;
                iptC1FlexGrid.Cols[intCol].Caption = "實際委託";
                iptC1FlexGrid.Cols[intCol].Name = "adjust_prc";
                iptC1FlexGrid.Cols[intCol].DataType = typeof(String);
                iptC1FlexGrid.Cols[intCol].Format = "#####0.#####";
                iptC1FlexGrid.Cols[intCol].Width = 50;
                iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[intCol].AllowEditing = false;

                //委託回報"實際停止損失價格"
                iptC1FlexGrid.Cols.Add();
                intCol++;
                iptC1FlexGrid.Cols[intCol].Caption = "實際停損";
                iptC1FlexGrid.Cols[intCol].Name = "adjust_stopprc";
                iptC1FlexGrid.Cols[intCol].DataType = typeof(String);
                iptC1FlexGrid.Cols[intCol].Format = "#####0.#####";
                iptC1FlexGrid.Cols[intCol].Width = 50;
                iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[intCol].AllowEditing = false;

                //委託回報"實際平均成交價格"
                iptC1FlexGrid.Cols.Add();
                intCol++;
                iptC1FlexGrid.Cols[intCol].Caption = "實際成交";
                iptC1FlexGrid.Cols[intCol].Name = "adjust_lastprc";
                iptC1FlexGrid.Cols[intCol].DataType = typeof(String);
                iptC1FlexGrid.Cols[intCol].Format = "#####0.#####";
                iptC1FlexGrid.Cols[intCol].Width = 50;
                iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            }

            //委託回報"備註"
            iptC1FlexGrid.Cols.Add();
            intCol++;;
            iptC1FlexGrid.Cols[intCol].Caption = "備註";
            iptC1FlexGrid.Cols[intCol].Name = "Remark";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(bool);
            iptC1FlexGrid.Cols[intCol].Width = 30;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = true;            
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            // Remark starts hidden and allows editing. Clicking its 備註 caption toggles every row
            // through Remark_CheckedChanged.
            iptC1FlexGrid.Cols[intCol].Visible = false;

            //委託回報"狀態"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "狀　態";
            iptC1FlexGrid.Cols[intCol].Name = "status";
            iptC1FlexGrid.Cols[intCol].Width = 50;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"PROC"(處理狀態)
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "處理狀態";
            iptC1FlexGrid.Cols[intCol].Name = "proc_status";
            iptC1FlexGrid.Cols[intCol].Width = 80;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            //委託回報"委託時間"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "委託時間";
            iptC1FlexGrid.Cols[intCol].Name = "order_date";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(DateTime);
            // The 委成回顯示毫秒 setting switches the time format to milliseconds and widens the column
            // from 50 to 150.
            if (Global.MainFrmSettig.GetSettingItem<bool>("委成回顯示毫秒", false))
            {
                iptC1FlexGrid.Cols[intCol].Format = "HH:mm:ss.fff";
                iptC1FlexGrid.Cols[intCol].Width = 150;
            }
            else
            {
                iptC1FlexGrid.Cols[intCol].Format = "HH:mm:ss";
                iptC1FlexGrid.Cols[intCol].Width = 50;
            }
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            
            
            //委託回報"是否為本機委託列表"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "本機";
            iptC1FlexGrid.Cols[intCol].Name = "本機";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(bool);
            iptC1FlexGrid.Cols[intCol].Width = 30;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;


            //委託回報"ListID"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "ListID";
            iptC1FlexGrid.Cols[intCol].Name = "ListID";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(string);
            iptC1FlexGrid.Cols[intCol].Width = 80;
            iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            
            // The leg-2 quantity and price columns are added only when Global.Trader.isMarketMaket
            // is set.
            if (Global.Trader.isMarketMaket)
            {
                //委託回報"委託2口數"
                iptC1FlexGrid.Cols.Add();
                intCol++; ;
                iptC1FlexGrid.Cols[intCol].Caption = "委託2";
                iptC1FlexGrid.Cols[intCol].Name = "orig_qty2";
                iptC1FlexGrid.Cols[intCol].DataType = typeof(Int32);
                iptC1FlexGrid.Cols[intCol].Format = "#,####";
                iptC1FlexGrid.Cols[intCol].Width = 40;
                iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[intCol].AllowEditing = false;


                //委託回報"刪改量2"
                iptC1FlexGrid.Cols.Add();
                intCol++;
                iptC1FlexGrid.Cols[intCol].Caption = "取消2";
                iptC1FlexGrid.Cols[intCol].Name = "change_qty2";
                iptC1FlexGrid.Cols[intCol].DataType = typeof(Int32);
                iptC1FlexGrid.Cols[intCol].Format = "#,####";
                iptC1FlexGrid.Cols[intCol].Width = 40;
                iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[intCol].AllowEditing = false;

                //委託回報"成交口數"
                iptC1FlexGrid.Cols.Add();
                intCol++;
                iptC1FlexGrid.Cols[intCol].Caption = "成交2";
                iptC1FlexGrid.Cols[intCol].Name = "trade_qty2";
                iptC1FlexGrid.Cols[intCol].DataType = typeof(Int32);
                iptC1FlexGrid.Cols[intCol].Format = "#,####";
                iptC1FlexGrid.Cols[intCol].Width = 40;
                iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[intCol].AllowEditing = false;

                //委託回報"委託價格2"
                iptC1FlexGrid.Cols.Add();
                intCol++;
                iptC1FlexGrid.Cols[intCol].Caption = "委託價格2";
                iptC1FlexGrid.Cols[intCol].Name = "price2";
                iptC1FlexGrid.Cols[intCol].DataType = typeof(Double);
                iptC1FlexGrid.Cols[intCol].Format = "#####0.#####";
                iptC1FlexGrid.Cols[intCol].Width = 50;
                iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            }


            //委託回報"comm_type"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            // comm_type and Sym are hidden but still used: row colouring reads comm_type, and the
            // double-click handlers read Sym.
            iptC1FlexGrid.Cols[intCol].Name = "comm_type";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;


            //委託回報"Contract"
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "Sym";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;

            if (Global.IsCheckOpenCloseAmount)
            {
                //is full
                iptC1FlexGrid.Cols.Add();
                intCol++;
                iptC1FlexGrid.Cols[intCol].Caption = "IsFill";
                iptC1FlexGrid.Cols[intCol].Name = "IsFill";
                iptC1FlexGrid.Cols[intCol].Width = 30;
                iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                iptC1FlexGrid.Cols[intCol].AllowEditing = false;

                //order_premium
                iptC1FlexGrid.Cols.Add();
                intCol++;
                iptC1FlexGrid.Cols[intCol].Caption = "order_premium";
                iptC1FlexGrid.Cols[intCol].Name = "order_premium";
                iptC1FlexGrid.Cols[intCol].DataType = typeof(double);
                iptC1FlexGrid.Cols[intCol].Format = "###0.##";
                iptC1FlexGrid.Cols[intCol].Width = 50;
                iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[intCol].AllowEditing = false;

                //order_im
                iptC1FlexGrid.Cols.Add();
                intCol++;
                iptC1FlexGrid.Cols[intCol].Caption = "order_im";
                iptC1FlexGrid.Cols[intCol].Name = "order_im";
                iptC1FlexGrid.Cols[intCol].DataType = typeof(double);
                iptC1FlexGrid.Cols[intCol].Format = "###0.##";
                iptC1FlexGrid.Cols[intCol].Width = 50;
                iptC1FlexGrid.Cols[intCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            }

            // Trims the grid to exactly the configured columns. Example: a grid with 30 columns
            // from binding that got 35 Adds has 65, and setting Count to 35 keeps indexes 0..34.
            // The increment also makes intCol the column count for the loop below.
            iptC1FlexGrid.Cols.Count = (intCol = intCol + 1);

            for (int i = 0; i < intCol; i++)
            {
                iptC1FlexGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            }

            // For c1FlexGrid2, TChangeStyleForm.ModifyField applies the saved layout. Foreign-only
            // columns are then hidden for domestic traders whatever the layout says, and the
            // visible action columns and Separate are pinned at the left. c1FlexGrid1 instead
            // copies c1FlexGrid2's layout, which is why c1FlexGrid2 must be set up first.
            if (iptC1FlexGrid == this.c1FlexGrid2)
            {
                TChangeStyleForm t = new TChangeStyleForm(iptC1FlexGrid, false);
                
                t.ModifyField();

                if (!Global.isForeignTrader)
                {
                    iptC1FlexGrid.Cols["exchange"].Visible = false;
                    iptC1FlexGrid.Cols["stop_price"].Visible = false;
                    iptC1FlexGrid.Cols["is_foreign"].Visible = false;
                }

                int i = 0;
                // i counts only visible action columns, so a hidden one leaves no gap. Example:
                // with 不刪 and 追 hidden, 刪 goes to 0, 改 to 1, 減 to 2 and Separate to 3.
                if (c1FlexGrid2.Cols["不刪"].Visible) c1FlexGrid2.Cols["不刪"].Move(i++);
                if (c1FlexGrid2.Cols["刪"].Visible) c1FlexGrid2.Cols["刪"].Move(i++);
                if (c1FlexGrid2.Cols["追"].Visible) c1FlexGrid2.Cols["追"].Move(i++);
                if (c1FlexGrid2.Cols["改"].Visible) c1FlexGrid2.Cols["改"].Move(i++);
                if (c1FlexGrid2.Cols["減"].Visible) c1FlexGrid2.Cols["減"].Move(i++);
                c1FlexGrid2.Cols["Separate"].Move(i++);
                // After the moves, resizing stretches the status column over the rest of the grid
                // width.
                BRIVATIX7301_Resize(this, EventArgs.Empty);

            }
            else 
            {
                SyncColIndex();
            }

            iptC1FlexGrid.Col = Convert.ToInt32(iptC1FlexGrid.Cols["Separate"].Index);
            // OwnerDraw mode makes the grid raise OwnerDrawCell, which c1FlexGrid_OwnerDrawCell
            // uses for row colours. Each ShowGrid call adds one subscription, and each grid goes
            // through ShowGrid once.
            iptC1FlexGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            iptC1FlexGrid.OwnerDrawCell+= new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(c1FlexGrid_OwnerDrawCell);
           
        }

        /// <summary>
        /// Opens the column dialog for c1FlexGrid2 modally. It then re-pins the visible action
        /// columns and Separate at the left, whatever order the dialog left, and copies the result
        /// to c1FlexGrid1.
        /// </summary>
        private void btnChangeStyle_Click(object sender, EventArgs e)
        {
            TChangeStyleForm frm = new TChangeStyleForm(c1FlexGrid2, false);
            frm.ShowDialog();
            int i = 0;
            if (c1FlexGrid2.Cols["不刪"].Visible) c1FlexGrid2.Cols["不刪"].Move(i++);
            if (c1FlexGrid2.Cols["刪"].Visible) c1FlexGrid2.Cols["刪"].Move(i++);
            if (c1FlexGrid2.Cols["追"].Visible) c1FlexGrid2.Cols["追"].Move(i++);
            if (c1FlexGrid2.Cols["改"].Visible) c1FlexGrid2.Cols["改"].Move(i++);
            if (c1FlexGrid2.Cols["減"].Visible) c1FlexGrid2.Cols["減"].Move(i++);
            c1FlexGrid2.Cols["Separate"].Move(i++);

            c1FlexGrid2.Col = Convert.ToInt32(c1FlexGrid2.Cols["Separate"].Index);

            SyncColIndex();
        }

        /// <summary>
        /// Copies visibility and order from c1FlexGrid2 to c1FlexGrid1 for columns present in both,
        /// and only in two-grid mode. Walking c1FlexGrid2 in index order and moving each visible
        /// column to the same index rebuilds the order left to right: 刪, Separate, network_id land
        /// at 0, 1, 2. Hidden columns are hidden, not moved.
        /// </summary>
        private void SyncColIndex()
        {
            if (c1FlexGrid1.Visible)
            {
                foreach (C1.Win.C1FlexGrid.Column col in c1FlexGrid2.Cols)
                {
                    if (c1FlexGrid1.Cols[col.Name] != null)
                    {
                        c1FlexGrid1.Cols[col.Name].Visible = col.Visible;
                        if (col.Visible)
                        {
                            c1FlexGrid1.Cols[col.Name].Move(col.Index);
                        }
                    }
                }
                c1FlexGrid1.Refresh();
                c1FlexGrid2.Col = Convert.ToInt32(c1FlexGrid2.Cols["Separate"].Index);
            }

        }

        /// <summary>
        /// Reverse of SyncColIndex: copies c1FlexGrid1's visibility and order into c1FlexGrid2
        /// after a column is dragged in c1FlexGrid1.
        /// </summary>
        private void SyncColIndex2()
        {
            if (c1FlexGrid2.Visible)
            {
                foreach (C1.Win.C1FlexGrid.Column col in c1FlexGrid1.Cols)
                {
                    if (c1FlexGrid2.Cols[col.Name] != null)
                    {
                        c1FlexGrid2.Cols[col.Name].Visible = col.Visible;
                        if (col.Visible)
                        {
                            c1FlexGrid2.Cols[col.Name].Move(col.Index);
                        }
                    }
                }
                c1FlexGrid2.Refresh();
                c1FlexGrid1.Col = Convert.ToInt32(c1FlexGrid1.Cols["Separate"].Index);
            }

        }

        /// <summary>
        /// Turns a click on a grid cell into order requests. The cell text picks the operation: 減
        /// reduces, 追 or 改 changes the price, and anything else cancels. sWhere picks the
        /// Global.OrderTable rows it applies to, and one Order.YOrder is refilled and sent per
        /// matching row.
        /// </summary>
        private void FlexGridClickOperation(C1.Win.C1FlexGrid.C1FlexGrid iptC1FlexGrid,int row,int col)
        {
            String sOp=(iptC1FlexGrid[row,col]??"").ToString();
            ChangeConfirm f = null;

            Order.YOrder ordRq;
            string sWhere = "";
            // A detail-grid row, or a summary row with batch_no 0, stands for one order, found by
            // acno and order_no. A batched summary row applies to every row of the batch that
            // carries the same mark in the column named after the operation; a cancel uses rows
            // marked 刪.
            if (iptC1FlexGrid == c1FlexGrid2 || Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) == 0)
            {
                ordRq = new Order.YOrder();
                sWhere = "[acno]='" + iptC1FlexGrid[row, "acno"].ToString() + "' and [order_no]='" + iptC1FlexGrid[row, "order_no"].ToString() + "'";
            }
            else
            {
                switch (sOp)
                {
                    case "追":
                        // Price changes on a batch take a new batch number. += yields the
                        // incremented Global.batch_no_seq, so 41 becomes 42 and 42 is passed. A
                        // reduce does this only for foreign orders.
                        ordRq = new Order.YOrder(Global.batch_no_seq += 1);
                        sWhere = "[batch_no]=" + Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) + " and [追]='" + sOp + "'";
                        break;
                    case "改":
                        ordRq = new Order.YOrder(Global.batch_no_seq += 1);
                        sWhere = "[batch_no]=" + Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) + " and [改]='" + sOp + "'";
                        break;
                    case "減":
                        if (lib.ConvertSafe<bool>(iptC1FlexGrid[row, "is_foreign"]))
                        {
                            ordRq = new Order.YOrder(Global.batch_no_seq += 1);
                        }
                        else
                        {
                            ordRq = new Order.YOrder();
                        }
                        sWhere = "[batch_no]=" + Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) + " and [減]='" + sOp + "'";
                        break;
                    default:
                        ordRq = new Order.YOrder();
                        sWhere = "[batch_no]=" + Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) + " and [刪]='刪'";
                        break;
                }
            }

            // Exchange and IsForeign come from the clicked row. If reading them throws, for
            // example when the is_foreign cell is null, they fall back to empty and false.
            try
            {
                ordRq.Exchange = iptC1FlexGrid[row, "exchange"].ToString();
                ordRq.IsForeign = (bool)iptC1FlexGrid[row, "is_foreign"];
            }
            catch
            {
                ordRq.Exchange="";
                ordRq.IsForeign = false;
            }

			int iLeftQty=0,i=0;
            System.Data.DataRow[] rows;

            switch (sOp)
            {
                // Reduce: once the confirm dialog returns OK, rows are walked largest orig_qty
                // first. Each row whose order_no does not begin with ! is sent with the same
                // quantity from the dialog.
                case "減":
                    f = new ChangeConfirm(sOp, iptC1FlexGrid[row, "comm_full_name"], iptC1FlexGrid[row, "bs"], this);
                    if (f.ShowDialog(this) != DialogResult.OK) break;
                    ordRq.UpdtFlag = Order.YOrder.UpdtFlagEnum.減量;
                    rows = Global.OrderTable.Select(sWhere, " orig_qty DESC");
                    for (i = 0; i < rows.Length; i++)
                    {
                        System.Data.DataRow dr = rows[i];
                        if (dr["order_no"].ToString().StartsWith("!")) continue;
                        ordRq.ListID = dr["ListID"].ToString();
                        ordRq.Account = dr["acno"].ToString();
                        ordRq.SalesID = dr["sales_id"] != DBNull.Value ? dr["sales_id"].ToString() : null;
                        ordRq.OrderNo = dr["order_no"].ToString();
                        ordRq.SecondaryOrderNo = dr["secondary_orderid"].ToString();
                        BRIVATIXOrderLib.GetYOrderFromDtOrder(ref ordRq);
                        // For a reduce, the dialog's textBox_Price holds the quantity, not a
                        // price. Text that is no unsigned 16-bit number stops the reduce
                        // without sending.
                        ushort reduceQty;
                        if (!UInt16.TryParse(f.textBox_Price.Text.Trim(), out reduceQty)) break;
                        ordRq.OrdQty = reduceQty;
                        ordRq.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                        // Foreign rows get ClOrdID2 equal to ClOrdID.
                        if (Convert.ToBoolean(dr["is_foreign"]))
                        {
                            ordRq.ClOrdID2 = ordRq.ClOrdID;
                        }
                        ordRq.SendOrder();
                    }
                    break;
                // Price change: rows with nothing left are skipped, and each remaining row is
                // resent with its own open quantity at the new price. Example: orig 5, change 1,
                // trade 2 gives iLeftQty 2, so OrdQty is 2.
                case "追":
                case "改":
                    f = new ChangeConfirm(sOp, iptC1FlexGrid[row, "comm_full_name"], iptC1FlexGrid[row, "bs"], this);
                    if (f.ShowDialog(this) != DialogResult.OK) break;
                    ordRq.UpdtFlag = Order.YOrder.UpdtFlagEnum.改價;
                    rows = Global.OrderTable.Select(sWhere, "orig_qty DESC");
                    for (i = 0; i < rows.Length; i++)
                    {
                        DataRow dr = rows[i];
                        if (dr["order_no"].ToString().StartsWith("!")) continue;
                        iLeftQty = Convert.ToInt16(dr["orig_qty"]) - Convert.ToInt16(dr["change_qty"]) - Convert.ToInt16(dr["trade_qty"]);
                        if (iLeftQty <= 0) continue;
                        ordRq.ListID = dr["ListID"].ToString();
                        ordRq.Account = dr["acno"].ToString();
                        ordRq.SalesID = dr["sales_id"] != DBNull.Value ? dr["sales_id"].ToString() : null;
                        ordRq.OrderNo = dr["order_no"].ToString();
                        ordRq.SecondaryOrderNo = dr["secondary_orderid"].ToString();
                        BRIVATIXOrderLib.GetYOrderFromDtOrder(ref ordRq);
                        ordRq.Price = f.textBox_Price.Text.Trim();
                        // An empty price box makes the change a market order with IOC; any text
                        // makes it a limit order at that price.
                        if (f.textBox_Price.Text == "")
                        {
                            ordRq.Limit = Order.YOrder.LimitEnum.市價;
                            ordRq.TmInForce = Order.YOrder.TmInForceEnum.IOC;
                        }
                        else
                        {
                            ordRq.Limit = Order.YOrder.LimitEnum.限價;
                        }
                        ordRq.OrdQty = Convert.ToUInt16(iLeftQty);
                        ordRq.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                        // Both client IDs are newly taken for each row sent.
                        ordRq.ClOrdID2 = BRIVATIXOrderLib.GetNetworkId();
                        ordRq.SendOrder();
                    }
                    break;
                default:
                    // Cancel: a row marked 不刪 is never cancelled from a click, and the method
                    // returns before any request or WriteNetworkId.
                    if (Convert.ToBoolean(iptC1FlexGrid[row, "不刪"])) return;

                    // The confirm dialog appears only when the personal ConfirmCancel setting is
                    // on.
                    if(Global.PersonalSetting.ConfirmCancel)
                    {
                        f = new ChangeConfirm(sOp, iptC1FlexGrid[row, "comm_full_name"] + "\r\n單號 : " + iptC1FlexGrid[row, "order_no"] + "\r\n委託號 : " + iptC1FlexGrid[row, "secondary_orderid"] + "\r\n", iptC1FlexGrid[row, "bs"], this);
                        if (f.ShowDialog(this) != DialogResult.OK) { break; }
                    }

                    // For Global.Trader.Key Legal, cancelling an order whose 本機 flag is false
                    // needs a Yes in an extra message box.
                    if (Global.Trader.Key == "Legal")
                    {
                        if (!Convert.ToBoolean(iptC1FlexGrid[row, "本機"]))
                        {
                            if (System.Windows.Forms.MessageBox.Show("注意!! 非本機委託是否刪單", "請確認", System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                            {
                                return;
                            }
                        }
                    }

                    ordRq.UpdtFlag = Order.YOrder.UpdtFlagEnum.刪單;
                    rows = Global.OrderTable.Select(sWhere, " orig_qty DESC");
                    for (i = 0; i < rows.Length; i++)
                    {
                        System.Data.DataRow dr = rows[i];

                        // Rows in status 等待委託, 委託, 部份成交 or 減量 get a real cancel request.
                        if (dr["status"].ToString()=="等待委託" || dr["status"].ToString()=="委託" || dr["status"].ToString()=="部份成交" || dr["status"].ToString()=="減量")
                        {
                            ordRq.ListID = dr["ListID"].ToString();
                            ordRq.Account = dr["acno"].ToString();
                            ordRq.SalesID = dr["sales_id"] != DBNull.Value ? dr["sales_id"].ToString() : null;
                            ordRq.OrderNo = dr["order_no"].ToString();
                            ordRq.SecondaryOrderNo = dr["secondary_orderid"].ToString();
                            BRIVATIXOrderLib.GetYOrderFromDtOrder(ref ordRq);
                            ordRq.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                            ordRq.SendOrder();
                        }
                        else if (Convert.ToInt16(dr["trade_qty"]) <= 0 &&
                               (dr["status"].ToString() != ""
                              || DateTime.Now.Subtract(Convert.ToDateTime(dr["order_date"])).TotalSeconds > 60))
                        {
                            // Other rows with no trades are closed locally, without a request, if
                            // they have a status or are more than 60 seconds old. change_qty is
                            // set to orig_qty (both legs for P and Q), the row text and summary
                            // row are updated, and the database timer starts if
                            // Global.IsUpdateDBEachTime is set. Example: an empty-status order 90
                            // seconds old is closed; one 30 seconds old is left.
                            dr["change_qty"] = dr["orig_qty"];
                            if (dr["comm_type"].ToString() == "P" || dr["comm_type"].ToString() == "Q")
                            {
                                dr["change_qty2"] = dr["orig_qty2"];
                            }
                            ThreadCallBack.UpdateDataRowDesc(dr);
                            if (Global.DsOrderSum != null)
                            {
                                DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], dr);
                            }
                            if (Global.IsUpdateDBEachTime)
                            {
                                Global.timerUpdateDB.Start();
                            }
                        }
                    }
                    break;
            }
            // Called after every branch of the switch, including a declined dialog, so the network
            // IDs taken with GetNetworkId are handed to WriteNetworkId.
            BRIVATIXOrderLib.WriteNetworkId();

            if (f != null)
            {
                f.Dispose();
                f = null;
            }
            ordRq = null;
        }

        /// <summary>
        /// Delegates to FG_MouseDown; the base class's FlexGrid_MouseDown, subscribed in the
        /// constructor, runs after it.
        /// </summary>
        private void c1FlexGrid1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            FG_MouseDown(c1FlexGrid1, e);
           
           
        }

        /// <summary>
        /// Shared mouse handling for both grids; clicks outside any cell are ignored. A left click
        /// on a data cell runs FlexGridClickOperation when the cell holds 刪, 追, 改 or 減. With
        /// IsSelectOrderExecCancel on, a click in any column except 不刪 also does; the cell text is
        /// then an ordinary value, so the cancel branch runs.
        /// </summary>
        private void FG_MouseDown(C1.Win.C1FlexGrid.C1FlexGrid fg, System.Windows.Forms.MouseEventArgs e)
        {
            C1.Win.C1FlexGrid.HitTestInfo hitInfo = fg.HitTest(e.X, e.Y);

            if (hitInfo.Row < 0 || hitInfo.Column < 0)
                return;

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if ((hitInfo.Row >= fg.Rows.Fixed && hitInfo.Column >= fg.Cols.Fixed)
                  && ((Global.PersonalSetting.IsSelectOrderExecCancel && fg.Cols[hitInfo.Column].Name != "不刪")
                  || (fg[hitInfo.Row, hitInfo.Column] != null && (fg[hitInfo.Row, hitInfo.Column].ToString() == "刪"
                  || fg[hitInfo.Row, hitInfo.Column].ToString() == "追" || fg[hitInfo.Row, hitInfo.Column].ToString() == "改"
                  || fg[hitInfo.Row, hitInfo.Column].ToString() == "減"))))
                {
                    FlexGridClickOperation(fg, hitInfo.Row, hitInfo.Column);
                }


                // When the clicked cell in the row tested here holds 備註, the Remark caption, every
                // row's Remark is toggled.
                if (hitInfo.Row == fg.Cols.Fixed
                  && fg[hitInfo.Row, hitInfo.Column].ToString() == "備註")
                {
                    Remark_CheckedChanged(fg);
                    return;
                }
            }
            else
            {

                // A right click opens BRIVATIX7301AVG for the grid, but not from the header row and
                // not with nothing selected.
                if (fg.Rows.Selected.Count == 0)
                    return;

                if (hitInfo.Row == 0)
                    return;

                // The else branch covers every button other than the left one, so any of them
                // opens the dialog, modally and centred on this form.
                new BRIVATIX7301AVG(fg) { StartPosition = FormStartPosition.CenterParent }.ShowDialog();
            }
          
        }

        private void c1FlexGrid2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            FG_MouseDown(c1FlexGrid2, e);
        }

        /// <summary>
        /// remarkChecked is one flag for the whole form, so toggles on either grid flip the same
        /// state: a toggle on c1FlexGrid2 that sets true is followed by false on the next toggle
        /// from c1FlexGrid1. A grid without a data source is left alone.
        /// </summary>
        private void Remark_CheckedChanged(C1.Win.C1FlexGrid.C1FlexGrid sender)
        {
            if (sender.DataSource != null)
            {
                remarkChecked = !remarkChecked;

                for (int i = sender.Rows.Fixed; i < sender.Rows.Count; i++)
                {
                    sender[i, "Remark"] = remarkChecked;
                }

            }
        }

        /// <summary>
        /// For menus shown over a control whose type name is C1FlexGrid, the 欄位設定 item opens the
        /// column dialog and resizes. Every other item goes to the base class.
        /// </summary>
        public override void OnContactMenuClick(object sender, EventArgs e)
        {
            if (((MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
            {
                string sMenuItem = ((MenuItem)sender).Text;

                if (sMenuItem == "欄位設定")
                {
                    btnChangeStyle_Click(null, null);
                    BRIVATIX7301_Resize(this, EventArgs.Empty);
                    return;
                }
            }
           
            base.OnContactMenuClick(sender, e);

        }

        /// <summary>
        /// Exports whichever grid is the main list in this mode.
        /// </summary>
        private void but_EX_Click(object sender, EventArgs e)
        {
            if (c1FlexGrid1.Visible)
            {
                SaveGridToCsvFile(c1FlexGrid1, "委託回報表");
            }
            else
            {
                SaveGridToCsvFile(c1FlexGrid2, "委託回報表");
            }
        }

        /// <summary>
        /// Makes but_Dvc_Click ignore a click that arrives while the previous one is still being
        /// handled.
        /// </summary>
        private bool isCancelAllClick = false;
        private void but_Dvc_Click(object sender, EventArgs e)
        {
            if (isCancelAllClick) return;

            isCancelAllClick = true;
            CancelAll DvcCancelAll = new CancelAll();
            // Cancels through CancelAll for the current account selection, then returns focus to
            // the main grid.
            DvcCancelAll.DoCancelAll(UcGroupAccount.WhereAccount, 0);

            if (c1FlexGrid1.Visible)
            {
                c1FlexGrid1.Focus();
            }
            else
            {
                c1FlexGrid2.Focus();
            }

            isCancelAllClick = false;
        }

        /// <summary>
        /// Lets the user pick a price from BRIVATIX7301BEST for the current row's product and writes
        /// it to IncreasePrice. Returns false when there is no current column or no price was
        /// picked.
        /// </summary>
        private bool ShowCurrentBid(C1.Win.C1FlexGrid.C1FlexGrid fg)
        {
            if (fg.Col == -1)
                return false;

            string sC =fg[fg.Row,"comm_full_name"].ToString() ;

            // The row's product name goes through lib.unchg_option, and the packet is filled from
            // the result. Its contract, commodity type and market connection are handed to
            // BRIVATIX7301BEST before the dialog is shown modally.
            BRIVATIX7301BEST o = new BRIVATIX7301BEST();
            TMessagePacket mp = new TMessagePacket();

            mp.Symbol = lib.unchg_option(sC);

            lib.FillPacketBySymbol(mp);

            o.Contract = mp.Symbol;
            o.CommodityType = mp.CommodityType;
            o.MarketConnId = mp.MarketConnId;

            o.StartPosition = FormStartPosition.CenterParent;
            o.ShowDialog();

            if (!o.SelecedPrice.HasValue)
                return false;

            fg[fg.Row,"IncreasePrice"] = o.SelecedPrice.ToString();

            return true;
        }

        private Boolean remarkChecked = false;

        /// <summary>
        /// Sends a status query for every foreign order with IsFill false that still has open
        /// quantity on either leg. Each query names the earlier order by network_id as OrigClOrdID
        /// and takes a new ClOrdID. Product and maturity come from splitting comm_full_name, and
        /// WriteNetworkId runs once after the loop.
        /// </summary>
        private void btnOrderStatusRequest_Click(object sender, EventArgs e)
        {
            var oView = new DataView(Global.OrderTable, @"IsFill=false AND is_foreign = true AND (orig_qty > trade_qty + change_qty or orig_qty2 > trade_qty2 + change_qty2) ", "network_id ASC , order_date ASC , acno ASC", DataViewRowState.CurrentRows);
            string sCommodity = "";
            string sMaturityYearMonth = "";
            
            for (int i = 0; i < oView.Count; i++)
            {
                var s = new Order.YOrder();
                s.OrigClOrdID = oView[i]["network_id"].ToString();
                // An order_no beginning with ! is sent as empty.
                s.OrderNo = oView[i]["order_no"].ToString().IndexOf('!') == 0 ? "" : oView[i]["order_no"].ToString();
                s.SecondaryOrderNo = oView[i]["secondary_orderid"].ToString();
                s.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                s.Account = oView[i]["acno"].ToString();
                lib.ForeignSymbolSplit(oView[i]["comm_full_name"].ToString(),
                    ref sCommodity, ref sMaturityYearMonth);
                s.Commodity = sCommodity;
                s.MaturityYearMonth = sMaturityYearMonth;
                // Any bs other than B is sent as a sell.
                if (oView[i]["bs"].ToString() == "B")
                {
                    s.Side = Order.YOrder.SideEnum.買;
                }
                else
                {
                    s.Side = Order.YOrder.SideEnum.賣;
                }
                Global.oms.OrderStatusRequest(s);
            }
            BRIVATIXOrderLib.WriteNetworkId();
        }

        /// <summary>
        /// Clearing 期 disables 選 so it cannot be cleared too, and re-checking 期 enables it again.
        /// Both changes rebuild the filters with the summary reset.
        /// </summary>
        private void cbxFilterFuture_CheckedChanged(object sender, EventArgs e)
        {
            cbxFilterOption.Enabled = cbxFilterFuture.Checked;
            ResetDataViewFilter( true);
        }

        /// <summary>
        /// Mirror of cbxFilterFuture_CheckedChanged with the roles of the two boxes swapped.
        /// </summary>
        private void cbxFilterOption_CheckedChanged(object sender, EventArgs e)
        {
            cbxFilterFuture.Enabled = cbxFilterOption.Checked;
            ResetDataViewFilter(true);
        }

        #region TitleBarButton

        /// <summary>
        /// Restores the default title-bar settings by running SettingInit with setDefault true.
        /// </summary>
        public override void TitleBarButton_Default()
        {
            SettingInit(true);
        }

        public override void TitleBarButton_Button1()
        {
            this.but_EX_Click(null, null);
        }

        /// <summary>
        /// Same as the 欄位設定 menu item: column dialog, then the status-column stretch.
        /// </summary>
        public override void TitleBarButton_Button2()
        {
            this.btnChangeStyle_Click(null, null);
            BRIVATIX7301_Resize(this, EventArgs.Empty);
        }

        public override void TitleBarButton_SettingChange()
        {
            // BRIVATIX7301_Resize ignores its arguments, so null is passed.
            BRIVATIX7301_Resize(null, null);
        }

        /// <summary>
        /// Saves the layout of the dragged grid through TChangeStyleForm, then copies c1FlexGrid2's
        /// layout to c1FlexGrid1.
        /// </summary>
        public override void FlexGrid_AfterDragColumn(object sender, C1.Win.C1FlexGrid.DragRowColEventArgs e)
        {
            TChangeStyleForm frm = new TChangeStyleForm((C1.Win.C1FlexGrid.C1FlexGrid)sender, false);
            frm.UpdateTableByGrid();
            frm.SaveColumnSetting();
            SyncColIndex();
        }

        /// <summary>
        /// Registers the title-bar items: Button1 for the report export, Button2 for column
        /// settings, and the 雙擊帶下單 flag checked before a double-click opens an order window.
        /// setDefault is passed to InitSettingItem and to fontSize1.
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            this.InitSettingItem("Button1", "報表", "產生", "true", setDefault);
            this.InitSettingItem("Button2", "欄位", "設定", "true", setDefault);
            this.InitSettingItem("Bool", "雙擊帶下單", "是", "true", setDefault);
            fontSize1.SettingInit(setDefault);
        }

        #endregion

        /// <summary>
        /// A drag in the summary grid is first copied into c1FlexGrid2, and then c1FlexGrid2's
        /// layout is saved, so the stored layout is always c1FlexGrid2's.
        /// </summary>
        private void c1FlexGrid1_AfterDragColumn(object sender, C1.Win.C1FlexGrid.DragRowColEventArgs e)
        {
            SyncColIndex2();
            TChangeStyleForm frm = new TChangeStyleForm(c1FlexGrid2, false);
            frm.UpdateTableByGrid();
            frm.SaveColumnSetting();
         }

        /// <summary>
        /// Stretches c1FlexGrid2's status column. The column is moved to the last position so its
        /// Left covers every other column, sized to client width minus Left minus
        /// ScrollableRectangle.Y, then moved back. Example: width 784, Left 700, Y 0 give 84.
        /// Nothing happens when status is missing or hidden.
        /// </summary>
        private void BRIVATIX7301_Resize(object sender, EventArgs e)
        {
            if (c1FlexGrid2.Cols.Contains("status") && c1FlexGrid2.Cols["status"].Visible)
            {
                int status_index = c1FlexGrid2.Cols["status"].Index;
                c1FlexGrid2.Cols["status"].Move(c1FlexGrid2.Cols.Count - 1);
                c1FlexGrid2.Cols["status"].Width = c1FlexGrid2.ClientSize.Width -
                    c1FlexGrid2.Cols["status"].Left - c1FlexGrid2.ScrollableRectangle.Y;
                c1FlexGrid2.Cols["status"].Move(status_index);
            }
            
        }

        /// <summary>
        /// With 雙擊帶下單 on, opens an order window for the current summary row's Sym, account and
        /// sales ID through Global.frmMain.Copy7205. If its handle exists, the window is placed at
        /// this form's horizontal centre and a quarter of its own height above this form's top.
        /// Exceptions go to Logger.
        /// </summary>
        private void c1FlexGrid1_DoubleClick(object sender, EventArgs e)
        {
            if (!GetSettingItem<bool>("雙擊帶下單"))
                return;
            try
            {
                TMessagePacket mp = new TMessagePacket();
                mp.Symbol = c1FlexGrid1[c1FlexGrid1.Row, "Sym"].ToString();
                mp.Account = c1FlexGrid1[c1FlexGrid1.Row, "acno"].ToString();
                mp.Sales = c1FlexGrid1[c1FlexGrid1.Row, "sales_id"].ToString();
                BRIVATIX72052 y = BRIVATIX.Global.frmMain.Copy7205(mp, null);
                if (y.IsHandleCreated)
                {
                    y.Left = this.Left + this.Width / 2;
                    y.Top = this.Top - y.Height / 4;
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog(ex);
            }
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
           // Forwards to the base class's btn右上小框按鈕1_Click.
           btn右上小框按鈕1_Click(null);
        }

        /// <summary>
        /// Same as c1FlexGrid1_DoubleClick, for the current row of c1FlexGrid2.
        /// </summary>
        private void c1FlexGrid1_DoubleClick2(object sender, EventArgs e)
        {
            if (!GetSettingItem<bool>("雙擊帶下單"))
                return;
            try
            {
                TMessagePacket mp = new TMessagePacket();
                mp.Symbol = c1FlexGrid2[c1FlexGrid2.Row, "Sym"].ToString();
                mp.Account = c1FlexGrid2[c1FlexGrid2.Row, "acno"].ToString();
                mp.Sales = c1FlexGrid2[c1FlexGrid2.Row, "sales_id"].ToString();
                BRIVATIX72052 y = BRIVATIX.Global.frmMain.Copy7205(mp, null);
                if (y.IsHandleCreated)
                {
                    y.Left = this.Left + this.Width / 2;
                    y.Top = this.Top - y.Height / 4;
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog(ex);
            }
        }
    }
}
