/*
 * Shows the child orders and fills of one parent order, given by ListID, and sends cancel, reprice
 * and reduce requests for them. In group mode there are two grids: the upper one is bound to DvSum
 * over the shared Global.DsOrderSum table, and the lower one to DvDetail over Global.OrderTable.
 * Otherwise only the lower grid shows. Account changes and the checkboxes rebuild the RowFilter
 * strings, and each one ends with a ListID clause. Selecting a summary row narrows the detail view
 * to that batch or order. Clicking a 刪/追/改/減 cell runs FlexGridClickOperation. Ticked 選擇 rows feed
 * ReCal, which writes the totals into the title and shows the batch buttons. Both of these depend
 * on the parent row dr that the constructor looks up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using DallaTor;
using BRIVATIX.Order;
using C1.Win.C1FlexGrid;
using System.Xml.Linq;

namespace BRIVATIX
{
    /// <summary>
    /// The grid and form events wired in InitializeComponent and the constructor are the entry
    /// points. The TitleBarButton_* and OnContactMenuClick overrides answer the base form's title
    /// bar and context menu.
    /// </summary>
    public class BRIVATIX7301CD : BRIVATIX.TBrivatixForm
    {
        #region 全域變數

        /// <summary>
        /// View over Global.DsOrderSum.Tables[0] that feeds the upper grid. It is created once, in
        /// combo_Actno_SelectedIndexChanged, with the filter "1=2", so it starts empty until
        /// ResetDataViewFilter gives it a real filter. It stays null when the upper grid is hidden.
        /// </summary>
        private DataView DvSum;
        /// <summary>
        /// View over Global.OrderTable, created in Load and bound to the lower grid. Each RowFilter
        /// set on it ends with the ListID clause, so rows of other parent orders never show here.
        /// </summary>
        private DataView DvDetail;

        #endregion

        #region 設定網格

        /// <summary>
        /// Upper summary grid. It is visible only when Global.Trader.is群組下單 is true, and several
        /// methods branch on its Visible flag to choose between the one-grid and two-grid paths.
        /// </summary>
        private C1FlexGrid c1FlexGrid1;
        /// <summary>
        /// Lower detail grid. Its column layout is the one that gets saved. SyncColIndex copies it
        /// onto the upper grid, and SyncColIndex2 copies it back after a drag in the upper grid.
        /// </summary>
        private C1FlexGrid c1FlexGrid2;
        private System.Windows.Forms.ContextMenu contextMenu2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button but_Dvc;
        private System.Windows.Forms.Button btnChangeStyle;
        private System.Windows.Forms.Button but_EX;
        /// <summary>
        /// Initialised in Load with both grids, so one font setting applies to each of them.
        /// </summary>
        private FontSize fontSize1;

        private Button btnSetting;
        #endregion

        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Supplies WhereAccount, the account clause placed in front of the detail and summary
        /// filters and in front of the cancel filters. It starts hidden in the designer.
        /// </summary>
        BRIVATIX.Lib.ucGroupAccount UcGroupAccount;

        /// <summary>
        /// Parent order id passed to the constructor. It is compared with SNID when the parent row
        /// is looked up, and with the ListID column in every row filter.
        /// </summary>
        private string ListID;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chg_D;
        private CheckBox chg_T;
        private Panel panel2;
        private CheckBox cbxFilterOption;
        private CheckBox cbxFilterFuture;
        private Button btnOrderStatusRequest;
        private Button btnDelSel;
        private Button btnAltSel;
        /// <summary>
        /// Parent order row, taken from CDWizardList or CDWizardList3. It stays null when neither
        /// list holds the id, and then ReCal, ClearSel and both cancel buttons return without doing
        /// anything.
        /// </summary>
        private System.Data.DataRow dr;
        /// <summary>
        /// Assigned from Owner in Load. The reprice paths read its manual price limit from it.
        /// </summary>
        private BRIVATIX72052 frm72052 = null;
        /// <summary>
        /// Stores the parent id, preselects group, account and sales, and then looks up the parent
        /// row. Any exception in the lookup is swallowed, so the form still opens with dr null and
        /// the default title.
        /// </summary>
        public BRIVATIX7301CD(string listid, string grp, string acnt, string sales)
        {
            this.Is顯示右上小框 = false;

            InitializeComponent();
            // Only the lower grid gets the base form's grid hooks and contextMenu2. The upper grid
            // gets the extra MouseDown handler on the next line instead.
            AddFlexGridEvent(c1FlexGrid2, null, this.contextMenu2);
            // The upper grid already has c1FlexGrid1_MouseDown from InitializeComponent, so a
            // press on it runs both handlers.
            c1FlexGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler(FlexGrid_MouseDown);
            this.ListID = listid;
            UcGroupAccount.SetAccount(grp, acnt, sales);
            try
            {
                // The first Select only tests for a match and the second fetches it. The first
                // matching row wins.
                if (CDWizardList.cdList.Columns.IndexOf("SNID") > 0 && CDWizardList.cdList.Select("SNID='" + this.ListID + "'").Length > 0)
                {
                    dr = CDWizardList.cdList.Select("SNID='" + this.ListID + "'")[0];
                    // This title stays until ReCal or ClearSel replaces it with pending and filled
                    // counts.
                    this.Text = string.Format("委託成交清單-母單：{0}", listid);
                }
                else if (CDWizardList3.cdList.Columns.IndexOf("SNID") > 0 && CDWizardList3.cdList.Select("SNID='" + this.ListID + "'").Length > 0)
                {
                    dr = CDWizardList3.cdList.Select("SNID='" + this.ListID + "'")[0];
                    this.Text = string.Format("委託成交清單-母單：{0}", listid);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Every argument is already a string, which lets ReCal and ClearSel pass "N/A" when no row
        /// is ticked.
        /// </summary>
        public void UpdateTitle(string listid, string OrdCount, string TrdCount, string TrdAvgPrice)
        {
            this.Text = string.Format("委託成交清單-母單：{0} , 待撮合：{1} , 成交：{2} , 成交均價：{3}", listid, OrdCount, TrdCount, TrdAvgPrice);
        }

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The flow panel docks at the top, the lower grid docks at the bottom
        /// under a splitter, and the upper grid fills the rest. Both grids send AfterEdit to
        /// c1FlexGrid1_AfterEdit, and both 加已成交 and 加已刪單 send Click to chg_D_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7301CD));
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
            this.btnDelSel = new System.Windows.Forms.Button();
            this.btnAltSel = new System.Windows.Forms.Button();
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
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid1.Size = new System.Drawing.Size(784, 150);
            this.c1FlexGrid1.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid1.Styles"));
            this.c1FlexGrid1.TabIndex = 11;
            this.c1FlexGrid1.AfterDragColumn += new C1.Win.C1FlexGrid.DragRowColEventHandler(this.c1FlexGrid1_AfterDragColumn);
            this.c1FlexGrid1.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.c1FlexGrid1_AfterSort);
            this.c1FlexGrid1.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FlexGrid1_AfterSelChange);
            this.c1FlexGrid1.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_AfterEdit);
            this.c1FlexGrid1.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGrid1_AfterDataRefresh);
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
            this.flowLayoutPanel1.Controls.Add(this.btnDelSel);
            this.flowLayoutPanel1.Controls.Add(this.btnAltSel);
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
            this.UcGroupAccount.Size = new System.Drawing.Size(279, 24);
            this.UcGroupAccount.TabIndex = 2;
            this.UcGroupAccount.Visible = false;
            // 
            // panel1
            // 
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.chg_D);
            this.panel1.Controls.Add(this.chg_T);
            this.panel1.Location = new System.Drawing.Point(314, 0);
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
            this.chg_T.Checked = true;
            this.chg_T.CheckState = System.Windows.Forms.CheckState.Checked;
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
            this.panel2.Location = new System.Drawing.Point(384, 0);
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
            this.cbxFilterOption.Visible = false;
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
            this.cbxFilterFuture.Visible = false;
            this.cbxFilterFuture.CheckedChanged += new System.EventHandler(this.cbxFilterFuture_CheckedChanged);
            // 
            // btnOrderStatusRequest
            // 
            this.btnOrderStatusRequest.Location = new System.Drawing.Point(418, 0);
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
            this.fontSize1.Location = new System.Drawing.Point(497, 3);
            this.fontSize1.Name = "fontSize1";
            this.fontSize1.Size = new System.Drawing.Size(101, 25);
            this.fontSize1.TabIndex = 12;
            // 
            // btnDelSel
            // 
            this.btnDelSel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDelSel.Font = new System.Drawing.Font("新細明體", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnDelSel.Location = new System.Drawing.Point(601, 0);
            this.btnDelSel.Margin = new System.Windows.Forms.Padding(0);
            this.btnDelSel.Name = "btnDelSel";
            this.btnDelSel.Size = new System.Drawing.Size(35, 30);
            this.btnDelSel.TabIndex = 13;
            this.btnDelSel.Text = "刪除";
            this.btnDelSel.Visible = false;
            this.btnDelSel.Click += new System.EventHandler(this.btnDelSel_Click);
            // 
            // btnAltSel
            // 
            this.btnAltSel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAltSel.Font = new System.Drawing.Font("新細明體", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnAltSel.Location = new System.Drawing.Point(636, 0);
            this.btnAltSel.Margin = new System.Windows.Forms.Padding(0);
            this.btnAltSel.Name = "btnAltSel";
            this.btnAltSel.Size = new System.Drawing.Size(35, 30);
            this.btnAltSel.TabIndex = 14;
            this.btnAltSel.Text = "改價";
            this.btnAltSel.Visible = false;
            this.btnAltSel.Click += new System.EventHandler(this.btnAltSel_Click);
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
            this.c1FlexGrid2.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid2.Size = new System.Drawing.Size(784, 60);
            this.c1FlexGrid2.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid2.Styles"));
            this.c1FlexGrid2.TabIndex = 13;
            this.c1FlexGrid2.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.c1FlexGrid2_AfterSort);
            this.c1FlexGrid2.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_AfterEdit);
            this.c1FlexGrid2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid2_MouseDown);
            // 
            // BRIVATIX7301CD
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
            this.Name = "BRIVATIX7301CD";
            this.Text = "委託成交清單";
            this.Closed += new System.EventHandler(this.BRIVATIX7301_Closed);
            this.Load += new System.EventHandler(this.BRIVATIX7301_Load);
            this.Shown += new System.EventHandler(this.BRIVATIX7301_Shown);
            this.LocationChanged += BRIVATIX7301CD_LocationChanged;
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

        #region 事件

        /// <summary>
        /// Runs once when the form loads. The order of steps matters: settings are read, the layout
        /// is chosen, the shared tables get their computed columns, DvDetail is bound, and then the
        /// account handler is fired to build the filters.
        /// </summary>
        private void BRIVATIX7301_Load(object sender, System.EventArgs e)
        {
            // Saved form settings are read before SettingInit(false) adds the title-bar button
            // items.
            base.LoadFormSetting(); //讀取設定檔
            this.SettingInit(false);
            // The owner must be an BRIVATIX72052, or this cast throws. Without an owner frm72052
            // stays null, and the reprice paths read frm72052.miniTradePlus1.
            this.frm72052 = (BRIVATIX72052)this.Owner;
            // Outside group mode, the summary grid and the splitter are hidden, and the detail
            // grid is docked to fill the form and brought to the front.
            if (!Global.Trader.is群組下單)
            {
                // 最下面委託明細
                c1FlexGrid1.Visible = false;
                splitter1.Visible = false;
                c1FlexGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
                c1FlexGrid2.BringToFront();
            }
            else
            {
                // The shared summary DataSet is built from OrderTable the first time any
                // order-list window needs it in group mode. BRIVATIX7301_Closed releases it again.
                if (Global.DsOrderSum == null)
                {
                    DataSetSum.CreateDataSetSum(ref Global.DsOrderSum, Global.OrderTable);
                }
                // The lower share is a fifth of the height below the toolbar, clamped to 50..150.
                // With the designer size 246 and a 31-pixel toolbar, (246-31)/5 = 43 is raised to
                // 50, and the upper grid gets 246-31-50 = 165.
                int gridheight = (this.ClientSize.Height - flowLayoutPanel1.Height) / 5;
                if (gridheight < 50) gridheight = 50;
                else if (gridheight > 150) gridheight = 150;
                c1FlexGrid1.Height = this.ClientSize.Height - flowLayoutPanel1.Height - gridheight;
            }
            // The shared OrderTable gets left_qty and 選擇 only once. The Contains check stops a
            // second window, or a reopened form, from adding them again.
            if (!Global.OrderTable.Columns.Contains("left_qty"))
            {
                Global.OrderTable.Columns.Add("left_qty");
                // The column is added without a type, so it holds the result of the expression as
                // a string, and ReCal parses it with int.Parse. For example, orig 10, change 2 and
                // trade 3 gives "5".
                Global.OrderTable.Columns["left_qty"].Expression = "orig_qty - change_qty - trade_qty";
                Global.OrderTable.Columns.Add("選擇");
                // The summary table gets the same two columns only on the pass that added them to
                // OrderTable.
                if (Global.DsOrderSum != null)
                {
                    Global.DsOrderSum.Tables[0].Columns.Add("left_qty");
                    Global.DsOrderSum.Tables[0].Columns["left_qty"].Expression = "orig_qty - change_qty - trade_qty";
                    Global.DsOrderSum.Tables[0].Columns.Add("選擇");
                }
            }

            // Starts from the account clause and the parent id, sorted by network_id, then order
            // date, then account. combo_Actno_SelectedIndexChanged sets the final filter right
            // after.
            DvDetail = new DataView(Global.OrderTable, UcGroupAccount.WhereAccount + String.Format(" AND ListID='{0}'", ListID), "network_id ASC , order_date ASC , acno ASC", DataViewRowState.CurrentRows);
            // With only one grid showing, the newest orders come first.
            if (!c1FlexGrid1.Visible) DvDetail.Sort = "order_date DESC, order_no DESC";

            // The detail grid is bound first, then its refresh handler is attached, and then
            // ShowGrid builds its columns, cell styles and owner draw.
            c1FlexGrid2.SetDataBinding(DvDetail, "");
            c1FlexGrid2.AfterDataRefresh += new ListChangedEventHandler(c1FlexGrid2_AfterDataRefresh);
            ShowGrid(ref c1FlexGrid2);

            // These names tell UcGroupAccount which columns to use when it builds WhereAccount.
            UcGroupAccount.AccountColumnName = "acno";
            UcGroupAccount.SalesIdColumnName = "sales_id";
            UIHelper.LoadAccount("BRIVATIX7301CDAccount", UcGroupAccount);

            // The handler is attached and the commit is then called directly with nulls, so the
            // filters and DvSum are set up before the form is shown and without any user action.
            UcGroupAccount.Ext_Actno_SelectedIndexChanged = new EventHandler(combo_Actno_SelectedIndexChanged);
            UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null); //觸發

            // The base calls this when title-bar settings change. Here it only re-fits the status
            // column.
            this.TitleBarButton_SettingChange(); // 顯示快捷列

            // Both grids are passed, including the upper one when it is hidden, so the font
            // setting covers each of them.
            fontSize1.init(this, new C1FlexGrid[] { this.c1FlexGrid1, this.c1FlexGrid2 });
        }

        /// <summary>
        /// Runs after the form first appears, so the Yunlin adjustments override what Load and the
        /// saved settings have set.
        /// </summary>
        private void BRIVATIX7301_Shown(object sender, EventArgs e)
        {
            // For Yunlin traders, sorting is turned off in both grids and the kind filters and the
            // export button are hidden.
            if (Global.Trader.isYunlin)
            {
                this.c1FlexGrid1.AllowSorting = AllowSortingEnum.None;
                this.c1FlexGrid2.AllowSorting = AllowSortingEnum.None;
                this.cbxFilterFuture.Visible = false;
                this.cbxFilterOption.Visible = false;
                this.but_EX.Visible = false;
                // When the group combo is hidden, the account control and its combo are narrowed
                // to fixed widths.
                if (!this.UcGroupAccount.combo_Group.Visible)
                {
                    this.UcGroupAccount.Width = 170;
                    this.UcGroupAccount.combo_Actno.Width = 110;
                }
            }

            // Focus goes to whichever grid is showing: the summary in group mode, the detail
            // otherwise.
            if (c1FlexGrid1.Visible) c1FlexGrid1.Focus();
            else c1FlexGrid2.Focus();
        }

        /// <summary>
        /// Runs whenever the account selection is committed, including the forced call from Load.
        /// In group mode it refilters the detail view, creates and binds DvSum on the first call,
        /// and selects the first summary row. It then rebuilds every filter and saves the account
        /// choice.
        /// </summary>
        private void combo_Actno_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (c1FlexGrid1.Visible)
            {
                // The detail view is narrowed to the account and parent id. ResetDataViewFilter
                // narrows it further once a summary row is selected.
                DvDetail.RowFilter = UcGroupAccount.WhereAccount + String.Format(" AND ListID='{0}'", ListID);

                // 執行resetdataviewfilter時會致使畫面殭屍(卡頓)
                c1FlexGrid1.AfterDataRefresh -= new ListChangedEventHandler(c1FlexGrid1_AfterDataRefresh);
                // DvSum is built only on the first call. Later account changes just change its
                // RowFilter in ResetDataViewFilter.
                if (DvSum == null)
                {
                    DvSum = new DataView(Global.DsOrderSum.Tables[0], "1=2", "order_date DESC , order_no DESC", DataViewRowState.CurrentRows);
                    c1FlexGrid1.SetDataBinding(DvSum, "");
                    ShowGrid(ref c1FlexGrid1);
                    // In group mode the 選擇 column is hidden in the detail grid, so checkbox
                    // selection is offered on the summary grid.
                    c1FlexGrid2.Cols["選擇"].Visible = false;
                }
                c1FlexGrid1.AfterDataRefresh += new ListChangedEventHandler(c1FlexGrid1_AfterDataRefresh);

                // When the summary already has data rows, an ItemAdded at index 0 is simulated,
                // which selects the first row, loads its detail and sets the scroll position.
                if (c1FlexGrid1.Rows.Count > c1FlexGrid1.Rows.Fixed)
                {
                    c1FlexGrid1_AfterDataRefresh(c1FlexGrid1, new ListChangedEventArgs(ListChangedType.ItemAdded, 0));
                }
            }

            // A full reset with IsResetDataViewSum true also rebuilds the summary filter.
            ResetDataViewFilter(true);
            UIHelper.SaveAccount("BRIVATIX7301Account", UcGroupAccount);
        }

        /// <summary>
        /// Handles clicks on both 加已成交 and 加已刪單. Each click rebuilds the filters from the current
        /// checkbox states.
        /// </summary>
        private void chg_D_Click(object sender, System.EventArgs e)
        {
            ResetDataViewFilter(true);
        }

        /// <summary>
        /// Rebuilds the row filters. In group mode the summary filter is rebuilt when asked, and
        /// the detail view follows the selected summary row. In one-grid mode the status filter
        /// goes straight onto DvDetail. chg_T adds fully filled rows and chg_D adds fully cancelled
        /// rows. The *2 fields cover a second leg, and a row stays visible if either leg qualifies.
        /// </summary>
        private void ResetDataViewFilter(bool IsResetDataViewSum)
        {
            if (c1FlexGrid1.Visible)
            {
                if (IsResetDataViewSum)
                {
                        string filter = "";
                        // With both boxes cleared, only rows with quantity still open are shown.
                        // For example, orig 5, trade 2, change 1 is shown, but orig 5, trade 5,
                        // change 0 is not.
                        if (!chg_T.Checked && !chg_D.Checked)
                        {
                            filter = "(orig_qty > trade_qty + change_qty or orig_qty2 > trade_qty2 + change_qty2)" + FilterKind() + String.Format(" AND ListID='{0}'", ListID);
                        }
                        else if (!chg_T.Checked)
                        {
                            // Without 加已成交, rows that are completely filled are hidden, but
                            // cancelled ones stay.
                            filter = "(orig_qty > trade_qty or orig_qty2 > trade_qty2)" + FilterKind() + String.Format(" AND ListID='{0}'", ListID);
                        }
                        else if (!chg_D.Checked)
                        {
                            // Without 加已刪單, rows that are completely cancelled are hidden, but
                            // filled ones stay.
                            filter = "(orig_qty > change_qty or orig_qty2 > change_qty2)" + FilterKind() + String.Format(" AND ListID='{0}'", ListID);
                        }
                        else
                        {
                            // " 1=1 " gives the FilterKind and ListID clauses, which start with
                            // AND, a left operand.
                            filter = " 1=1 " + FilterKind() + String.Format(" AND ListID='{0}'", ListID);
                        }

                        // Every branch above sets filter, so the join depends only on whether an
                        // account clause exists. " and " is added only when it does.
                        if (UcGroupAccount.WhereAccount != "" && filter != "")
                        {
                            DvSum.RowFilter = UcGroupAccount.WhereAccount + " and " + filter;
                        }
                        else
                        {
                            DvSum.RowFilter = UcGroupAccount.WhereAccount + filter;
                        }
                    // After a refilter, the cursor moves to the first data row when there is one.
                    if (c1FlexGrid1.Rows.Count > c1FlexGrid1.Rows.Fixed)
                    {
                        c1FlexGrid1.Row = 1;
                    }
                }

                // No data row is selected, so "1=2" empties the detail view.
                if (c1FlexGrid1.Row < c1FlexGrid1.Rows.Fixed)
                {
                    DvDetail.RowFilter = "1=2";
                }
                else if (Global.Trader.is群組下單 == true && Convert.ToInt16(c1FlexGrid1[c1FlexGrid1.Row, "batch_no"]) != 0)
                {
                    if (UcGroupAccount.WhereAccount != "")
                    {
                        DvDetail.RowFilter = "batch_no = " + c1FlexGrid1[c1FlexGrid1.Row, "batch_no"].ToString() + " and " + UcGroupAccount.WhereAccount + String.Format(" AND ListID='{0}'", ListID);
                    }
                    else
                    {
                        DvDetail.RowFilter = "batch_no = " + c1FlexGrid1[c1FlexGrid1.Row, "batch_no"].ToString() + String.Format(" AND ListID='{0}'", ListID);
                    }
                }
                else
                {
                    // A summary row with batch 0 stands for one order, so the detail view is
                    // narrowed to that account and order number.
                    DvDetail.RowFilter = "acno = '" + c1FlexGrid1[c1FlexGrid1.Row, "acno"].ToString() + "' and order_no = '" + c1FlexGrid1[c1FlexGrid1.Row, "order_no"].ToString() + "'" + String.Format(" AND ListID='{0}'", ListID);
                }
                // The title totals are refreshed, because the set of rows that can be ticked may
                // have changed.
                ReCal();
            }
            else
            {
                // One-grid mode uses the same four status cases, applied straight to DvDetail. The
                // account clause comes first and is followed by " and " only when it is non-empty.
                if (!chg_T.Checked && !chg_D.Checked)
                {
                    DvDetail.RowFilter = UcGroupAccount.WhereAccount + (UcGroupAccount.WhereAccount.Length > 0 ? " and " : "") + "(orig_qty > trade_qty + change_qty or orig_qty2 > trade_qty2 + change_qty2)" + FilterKind() + String.Format(" AND ListID='{0}'", ListID);
                }
                else if (!chg_T.Checked)
                {
                    DvDetail.RowFilter = UcGroupAccount.WhereAccount + (UcGroupAccount.WhereAccount.Length > 0 ? " and " : "") + "(orig_qty > trade_qty or orig_qty2 > trade_qty2)" + FilterKind() + String.Format(" AND ListID='{0}'", ListID);
                }
                else if (!chg_D.Checked)
                {
                    DvDetail.RowFilter = UcGroupAccount.WhereAccount + (UcGroupAccount.WhereAccount.Length > 0 ? " and " : "") + "(orig_qty > change_qty or orig_qty2 > change_qty2)" + FilterKind() + String.Format(" AND ListID='{0}'", ListID);
                }
                else
                {
                    // When there is no account clause, "1=1" stands in so the following " AND ..."
                    // text still parses.
                    DvDetail.RowFilter = (UcGroupAccount.WhereAccount.Length > 0 ? UcGroupAccount.WhereAccount : "1=1") + FilterKind() + String.Format(" AND ListID='{0}'", ListID);
                }
            }
        }

        /// <summary>
        /// Returns an extra filter clause that picks the kind of contract. With both boxes ticked
        /// there is no restriction. With only 期 ticked, names ending in -C or -P are excluded. With
        /// only 選 ticked, only those names are kept. The CheckedChanged handlers disable the other
        /// box when one is cleared, so the state with neither ticked is not reached through the UI.
        /// </summary>
        private string FilterKind()
        {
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
            return "";
        }
        /// <summary>
        /// Runs when a row is added to the summary view. The cursor moves to the new row, the
        /// detail view follows it, and the grid scrolls to the end where new rows appear: the top
        /// for a descending sort, the bottom otherwise.
        /// </summary>
        private void c1FlexGrid1_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // NewIndex counts data rows, so the fixed header rows are added to get the grid
                // row.
                c1FlexGrid1.Row = c1FlexGrid1.Rows.Fixed + e.NewIndex;
                ResetDataViewFilter(false);
                Point p = c1FlexGrid1.ScrollPosition;
                // Any sort string containing DESC after its first character counts as descending.
                // Sort strings here start with a column name, so a match at index 0 does not
                // occur.
                if (((DataView)c1FlexGrid1.DataSource).Sort.ToUpper().IndexOf("DESC") > 0)
                {
                    p.Y = 0;
                }
                else
                {
                    // A negative Y equal to the last row's Bottom scrolls as far down as the grid
                    // allows.
                    p.Y = -c1FlexGrid1.Rows[c1FlexGrid1.Rows.Count - 1].Bottom;
                }
                c1FlexGrid1.ScrollPosition = p;
            }
        }

        /// <summary>
        /// After the user sorts the summary grid by order_date alone, order_no is added as a
        /// tie-breaker in the same direction. Any other sort is left as the grid set it.
        /// </summary>
        private void c1FlexGrid1_AfterSort(object sender, SortColEventArgs e)
        {
            if (((DataView)c1FlexGrid1.DataSource).Sort == "order_date")
            {
                ((DataView)c1FlexGrid1.DataSource).Sort = "order_date, order_no";
            }
            else if (((DataView)c1FlexGrid1.DataSource).Sort == "order_date DESC")
            {
                ((DataView)c1FlexGrid1.DataSource).Sort = "order_date DESC, order_no DESC";
            }
        }

        /// <summary>
        /// Does the same order_date tie-breaking for the detail grid.
        /// </summary>
        private void c1FlexGrid2_AfterSort(object sender, SortColEventArgs e)
        {
            if (((DataView)c1FlexGrid2.DataSource).Sort == "order_date")
            {
                ((DataView)c1FlexGrid2.DataSource).Sort = "order_date, order_no";
            }
            else if (((DataView)c1FlexGrid2.DataSource).Sort == "order_date DESC")
            {
                ((DataView)c1FlexGrid2.DataSource).Sort = "order_date DESC, order_no DESC";
            }
        }

        /// <summary>
        /// Does the same follow-and-scroll as the summary handler, but it does not refilter
        /// anything, because the detail grid drives no other view.
        /// </summary>
        private void c1FlexGrid2_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                c1FlexGrid2.Row = c1FlexGrid2.Rows.Fixed + e.NewIndex;
                Point p = c1FlexGrid2.ScrollPosition;
                if (((DataView)c1FlexGrid2.DataSource).Sort.ToUpper().IndexOf("DESC") > 0)
                {
                    p.Y = 0;
                }
                else
                {
                    p.Y = -c1FlexGrid2.Rows[c1FlexGrid2.Rows.Count - 1].Bottom;
                }
                c1FlexGrid2.ScrollPosition = p;
            }
        }

        //畫OwnerDrawCell顏色
        private void c1FlexGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Sets the style of the whole row while the grid paints. The checks run in order:
            // quote types (comm_type P or Q) get Quote or QuoteCancel, unknown statuses get Error,
            // fully cancelled rows get BuyCancel or SellCancel, and the rest get Buy or Sell. A
            // row whose bs is neither B nor S keeps its style in the last two cases. Any exception
            // is logged to Global.swLog and painting goes on.
            C1FlexGrid fg = (C1FlexGrid)sender;
            // Header rows keep their fixed style.
            if (e.Row < fg.Rows.Fixed) { return; }
            try
            {
                // Only the column that straddles the horizontal middle of the grid, plus
                // change_qty, does the work. This limits style updates to about two cells per row.
                // For example, with a width of 784 the middle is 392, and a column running from
                // 380 to 420 after scrolling qualifies.
                if ((fg.Cols[e.Col].Left + fg.ScrollPosition.X < fg.Width / 2 && fg.Cols[e.Col].Right + fg.ScrollPosition.X >= fg.Width / 2)
                || fg.Cols[e.Col].Name == "change_qty")
                {
                    // Rows whose orig_qty cell is null are left alone.
                    if (fg[e.Row, "orig_qty"] == null) { return; }
                    if (fg[e.Row, "comm_type"].ToString() == "P"
                        || fg[e.Row, "comm_type"].ToString() == "Q")
                    {
                        // A quote row counts as cancelled only when both legs are cancelled in
                        // full.
                        if ((Int16)fg[e.Row, "change_qty"] >= (Int16)fg[e.Row, "orig_qty"]
                            && (Int16)fg[e.Row, "change_qty2"] >= (Int16)fg[e.Row, "orig_qty2"])
                        {
                            // The style is assigned only when the current style has a different
                            // name, so repeated paints do not keep setting it again.
                            if (fg.Rows[e.Row].Style == null || fg.Rows[e.Row].Style.Name != "QuoteCancel")
                                fg.Rows[e.Row].Style = fg.Styles["QuoteCancel"];
                        }
                        else
                        {
                            if (fg.Rows[e.Row].Style == null || fg.Rows[e.Row].Style.Name != "Quote")
                                fg.Rows[e.Row].Style = fg.Styles["Quote"];
                        }
                    }
                    else if (fg[e.Row, "status"].ToString() != ""
                        && fg[e.Row, "status"].ToString() != "傳送中"
                        && fg[e.Row, "status"].ToString() != "等待委託"
                        && fg[e.Row, "status"].ToString() != "委託"
                        && fg[e.Row, "status"].ToString() != "部份成交"
                        && fg[e.Row, "status"].ToString() != "成交"
                        && fg[e.Row, "status"].ToString() != "刪單" && fg[e.Row, "status"].ToString() != "減量")
                    {
                        fg.Rows[e.Row].Style = fg.Styles["Error"];
                    }
                    else if ((Int16)fg[e.Row, "change_qty"] >= (Int16)fg[e.Row, "orig_qty"])
                    {
                        if (((string)fg[e.Row, "bs"]) == "B")
                        {
                            if (fg.Rows[e.Row].Style == null || fg.Rows[e.Row].Style.Name != "BuyCancel")
                                fg.Rows[e.Row].Style = fg.Styles["BuyCancel"];
                        }
                        else if (((string)fg[e.Row, "bs"]) == "S")
                        {
                            if (fg.Rows[e.Row].Style == null || fg.Rows[e.Row].Style.Name != "SellCancel")
                                fg.Rows[e.Row].Style = fg.Styles["SellCancel"];
                        }
                    }
                    else
                    {
                        if (((string)fg[e.Row, "bs"]) == "B")
                        {
                            if (fg.Rows[e.Row].Style == null || fg.Rows[e.Row].Style.Name != "Buy")
                                fg.Rows[e.Row].Style = fg.Styles["Buy"];
                        }
                        else if (((string)fg[e.Row, "bs"]) == "S")
                        {
                            if (fg.Rows[e.Row].Style == null || fg.Rows[e.Row].Style.Name != "Sell")
                                fg.Rows[e.Row].Style = fg.Styles["Sell"];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("7301 c1FlexGrid_OwnerDrawCell ERROR:" + ex.Message);
                Global.swLog.WriteLine(ex.StackTrace);
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Global.DsOrderSum is shared and is disposed here when no other order list window
        /// (7301, 7301CD, 7301MONEY) is open. Load rebuilds it when it is null in group mode.
        /// </summary>
        private void BRIVATIX7301_Closed(object sender, System.EventArgs e)
        {
            if (Global.DsOrderSum != null && !BRIVATIX7301.IsOtherOrderListOpen(this))
            {
                Global.DsOrderSum.Dispose();
                Global.DsOrderSum = null;
            }
            // DvSum is null when the form never ran in group mode, so it is checked before it is
            // disposed.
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

        #endregion

        #region FlexGrid

        /// <summary>
        /// A selection on a header row is ignored. Otherwise only the detail view is refiltered to
        /// follow the new summary row, and the summary filter is left as it is.
        /// </summary>
        private void c1FlexGrid1_AfterSelChange(object sender, RangeEventArgs e)
        {
            if (c1FlexGrid1.Row < c1FlexGrid1.Rows.Fixed) { return; }
            ResetDataViewFilter(false);
        }

        /// <summary>
        /// Handles AfterEdit for both grids. Only the 不刪 column is acted on, and errors are logged
        /// to Global.swLog.
        /// </summary>
        private void c1FlexGrid1_AfterEdit(object sender, RowColEventArgs e)
        {
            C1FlexGrid fg = (C1FlexGrid)sender;
            try
            {
                // A ticked 不刪 clears a non-empty 刪 mark. An unticked one marks 刪 a row with
                // quantity left on either leg. AcceptChanges keeps the row from staying
                // Modified.
                if (fg.Cols[e.Col].Name == "不刪")  //上層
                {
                    // DataIndex maps the grid row to its index in the view, so the right DataRow
                    // is found after the grid has been sorted.
                    DataRow dataRow = ((DataView)fg.DataSource)[fg.Rows[e.Row].DataIndex].Row;
                    if (Convert.ToBoolean(fg.Rows[e.Row][e.Col]) == true)
                    {
                        if (dataRow["刪"].ToString() != "")
                        {
                            dataRow["刪"] = "";
                            dataRow.AcceptChanges();
                        }
                    }
                    else if ((Int16)dataRow["orig_qty"] > (Int16)dataRow["change_qty"] + (Int16)dataRow["trade_qty"]
                     || (Int16)dataRow["orig_qty2"] > (Int16)dataRow["change_qty2"] + (Int16)dataRow["trade_qty2"])
                    {
                        if (dataRow["刪"].ToString() != "刪")
                        {
                            dataRow["刪"] = "刪";
                            dataRow.AcceptChanges();
                        }
                    }

                    // Only an edit in the summary grid is copied down to OrderTable. A batch 0 row
                    // is matched by account and order number, and a batch row is matched by
                    // batch_no.
                    if (sender == c1FlexGrid1) //回寫下層資料
                    {
                        string filter = "";
                        if (Convert.ToInt16(dataRow["batch_no"]) == 0)
                        {
                            filter = "[acno]='" + dataRow["acno"].ToString() + "' and [order_no]='" + dataRow["order_no"].ToString() + "'";
                        }
                        else
                        {
                            filter = "[batch_no]=" + Convert.ToInt16(dataRow["batch_no"]);
                        }
                        // The loop variable hides the form's dr field inside this loop.
                        // AcceptChanges is called on each copied row, as on the summary row above.
                        foreach (DataRow dr in Global.OrderTable.Select(filter))
                        {
                            dr["不刪"] = dataRow["不刪"];
                            dr["刪"] = dataRow["刪"];
                            dr.AcceptChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("7301 c1FlexGrid1_AfterEdit ERROR:" + ex.Message);
                Global.swLog.WriteLine(ex.StackTrace);
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Builds the cell styles and the whole column layout of a grid. It appends columns in a
        /// fixed order, and some columns depend on trader flags. The lower grid then gets its
        /// column settings, action columns at the front, and the status width. The upper grid is
        /// synced to the lower one. Finally owner draw is turned on.
        /// </summary>
        public void ShowGrid(ref C1FlexGrid iptC1FlexGrid)
        {
            // index starts at -1 and is raised after each Cols.Add, so it always addresses the
            // column just configured, counting from 0.
            int index = -1;
            // 以代碼填入Cell StyeleName
            iptC1FlexGrid.Styles["Highlight"].Clear();
            CellStyle styleHighlightInt = iptC1FlexGrid.Styles.Add("Highlight");

            // The Highlight foreground comes from the user's colour settings.
            styleHighlightInt.ForeColor = ColorSetting.Instance.OrderHighlight;

            CellStyle styleHighlightInt2 = iptC1FlexGrid.Styles.Add("HighlightAlignLeft");
            styleHighlightInt2.ForeColor = Color.White;
            styleHighlightInt2.BackColor = Color.Gold;
            styleHighlightInt2.TextAlign = TextAlignEnum.LeftCenter;
            CellStyle styleBuy = iptC1FlexGrid.Styles.Add("Buy");
            styleBuy.BackColor = ColorSetting.Instance.ColorBF;

            // When a row background is black, the foreground is switched to a colour that shows up
            // on it. Each of the cell styles below does the same.
            if (styleBuy.BackColor == Color.Black)
            {
                styleBuy.ForeColor = ColorSetting.Instance.ColorTopPrc;
            }
            CellStyle styleSell = iptC1FlexGrid.Styles.Add("Sell");
            styleSell.BackColor = ColorSetting.Instance.ColorSF;

            if (styleSell.BackColor == Color.Black)
            {
                styleSell.ForeColor = ColorSetting.Instance.ColorBtmPrc;
            }

            CellStyle styleBuyCancel = iptC1FlexGrid.Styles.Add("BuyCancel");
            styleBuyCancel.BackColor = ColorSetting.Instance.ColorBC;

            if (styleBuyCancel.BackColor == Color.Black)
            {
                styleBuyCancel.ForeColor = Color.White;
            }

            CellStyle styleSellCancel = iptC1FlexGrid.Styles.Add("SellCancel");
            styleSellCancel.BackColor = ColorSetting.Instance.ColorSC;

            if (styleSellCancel.BackColor == Color.Black)
            {
                styleSellCancel.ForeColor = Color.White;
            }

            CellStyle styleQuote = iptC1FlexGrid.Styles.Add("Quote");
            styleQuote.BackColor = ColorSetting.Instance.ColorQuote;

            if (styleQuote.BackColor == Color.Black)
            {
                styleQuote.ForeColor = Color.White;
            }

            CellStyle styleQuoteCancel = iptC1FlexGrid.Styles.Add("QuoteCancel");
            styleQuoteCancel.BackColor = ColorSetting.Instance.ColorQuoteC;

            if (styleQuoteCancel.BackColor == Color.Black)
            {
                styleQuoteCancel.ForeColor = Color.White;
            }

            // This is the style c1FlexGrid_OwnerDrawCell gives to rows with an unknown status.
            CellStyle styleError = iptC1FlexGrid.Styles.Add("Error");
            styleError.ForeColor = Color.Gray;
            styleError.BackColor = Color.Gold;

            // 以程式填入FixedRow
            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "選擇";
            iptC1FlexGrid.Cols[index].Name = "選擇";
            iptC1FlexGrid.Cols[index].DataType = typeof(Boolean);
            iptC1FlexGrid.Cols[index].Width = 31;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
            iptC1FlexGrid.Cols[index].Visible = true;

            iptC1FlexGrid.Cols.Add();
            index++;
            // 不刪 starts hidden. ShowGrid and btnChangeStyle_Click move it to the front only when
            // it is visible.
            iptC1FlexGrid.Cols[index].Caption = "不刪";
            iptC1FlexGrid.Cols[index].Name = "不刪";
            iptC1FlexGrid.Cols[index].DataType = typeof(Boolean);
            iptC1FlexGrid.Cols[index].Width = 31;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
            iptC1FlexGrid.Cols[index].Visible = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            // The action columns 刪, 追, 改 and 減 are read-only. When an action applies, the cell
            // text equals the column name, and FG_MouseDown starts that action when it sees the
            // text.
            iptC1FlexGrid.Cols[index].Caption = "刪";
            iptC1FlexGrid.Cols[index].Name = "刪";
            iptC1FlexGrid.Cols[index].Width = 31;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "追";
            iptC1FlexGrid.Cols[index].Name = "追";
            iptC1FlexGrid.Cols[index].Width = 31;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "改";
            iptC1FlexGrid.Cols[index].Name = "改";
            iptC1FlexGrid.Cols[index].Width = 31;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "減";
            iptC1FlexGrid.Cols[index].Name = "減";
            iptC1FlexGrid.Cols[index].Width = 31;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "";
            // This is a 2-pixel khaki divider after the action columns. The grid's current column
            // is set to it at the end of ShowGrid and after each change to the layout.
            iptC1FlexGrid.Cols[index].Name = "Separate";
            iptC1FlexGrid.Cols[index].Width = 2;
            iptC1FlexGrid.Cols[index].Visible = true;
            iptC1FlexGrid.Cols[index].Style.BackColor = Color.Khaki;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "編號";
            iptC1FlexGrid.Cols[index].Name = "network_id";
            iptC1FlexGrid.Cols[index].Width = 55;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "批號";
            iptC1FlexGrid.Cols[index].Name = "batch_no";
            // The batch number is typed as short. Several places read it with Convert.ToInt16, and
            // 0 means the row is not part of a batch.
            iptC1FlexGrid.Cols[index].DataType = typeof(short);
            iptC1FlexGrid.Cols[index].Format = "####";
            iptC1FlexGrid.Cols[index].Width = 30;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "帳　號";
            iptC1FlexGrid.Cols[index].Name = "acno";
            iptC1FlexGrid.Cols[index].Width = 60;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "分帳";
            iptC1FlexGrid.Cols[index].Name = "sales_id";
            iptC1FlexGrid.Cols[index].Width = 40;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            // Without multiple sales ids, the 分帳 column stays in the layout with width 0.
            if (!Global.Trader.isMultipleSalesId)
            {
                iptC1FlexGrid.Cols[index].Width = 0;
            }

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "單號";
            iptC1FlexGrid.Cols[index].Name = "order_no";
            iptC1FlexGrid.Cols[index].Width = 60;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "網路單號";
            iptC1FlexGrid.Cols[index].Name = "secondary_orderid";
            iptC1FlexGrid.Cols[index].Width = 60;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "交易所";
            iptC1FlexGrid.Cols[index].Name = "exchange";

            iptC1FlexGrid.Cols[index].Width = 50;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "商品中文名稱";
            iptC1FlexGrid.Cols[index].Name = "CNFullName";
            iptC1FlexGrid.Cols[index].Width = 110;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "商　品　名　稱";
            iptC1FlexGrid.Cols[index].Name = "comm_full_name";
            iptC1FlexGrid.Cols[index].Width = 110;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "BS";
            iptC1FlexGrid.Cols[index].Name = "bs";
            iptC1FlexGrid.Cols[index].Width = 25;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "新平";
            iptC1FlexGrid.Cols[index].Name = "offset";
            iptC1FlexGrid.Cols[index].Width = 25;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "委託";
            iptC1FlexGrid.Cols[index].Name = "orig_qty";
            iptC1FlexGrid.Cols[index].DataType = typeof(int);
            iptC1FlexGrid.Cols[index].Format = "#,####";
            iptC1FlexGrid.Cols[index].Width = 40;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "取消";
            iptC1FlexGrid.Cols[index].Name = "change_qty";
            iptC1FlexGrid.Cols[index].DataType = typeof(int);
            iptC1FlexGrid.Cols[index].Format = "#,####";
            iptC1FlexGrid.Cols[index].Width = 40;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "成交";
            iptC1FlexGrid.Cols[index].Name = "trade_qty";
            iptC1FlexGrid.Cols[index].DataType = typeof(int);
            iptC1FlexGrid.Cols[index].Format = "#,####";
            iptC1FlexGrid.Cols[index].Width = 40;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            // This column shows the left_qty expression column that Load adds.
            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "待撮合";
            iptC1FlexGrid.Cols[index].Name = "left_qty";
            iptC1FlexGrid.Cols[index].DataType = typeof(int);
            iptC1FlexGrid.Cols[index].Format = "#,####";
            iptC1FlexGrid.Cols[index].Width = 40;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "國外";
            iptC1FlexGrid.Cols[index].Name = "is_foreign";
            iptC1FlexGrid.Cols[index].DataType = typeof(bool);
            iptC1FlexGrid.Cols[index].Width = 30;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;
            iptC1FlexGrid.Cols[index].AllowSorting = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "委託價格";
            iptC1FlexGrid.Cols[index].Name = "price";
            iptC1FlexGrid.Cols[index].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[index].Format = "#####0.#####";
            iptC1FlexGrid.Cols[index].Width = 55;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "改價前價格";
            iptC1FlexGrid.Cols[index].Name = "改價前價格";
            iptC1FlexGrid.Cols[index].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[index].Format = "#####0.#####";
            iptC1FlexGrid.Cols[index].Width = 55;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "停損價格";
            iptC1FlexGrid.Cols[index].Name = "stop_price";
            iptC1FlexGrid.Cols[index].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[index].Format = "#####0.#####";
            iptC1FlexGrid.Cols[index].Width = 55;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "成交價格";
            iptC1FlexGrid.Cols[index].Name = "trade_price";
            iptC1FlexGrid.Cols[index].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[index].Format = "#####0.#####";
            iptC1FlexGrid.Cols[index].Width = 55;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            // The three adjusted-price columns are added only for foreign traders.
            if (Global.isForeignTrader)
            {
                // 國外才需要調整成交價格
                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "實際委託";
                iptC1FlexGrid.Cols[index].Name = "adjust_prc";
                iptC1FlexGrid.Cols[index].DataType = typeof(string);
                iptC1FlexGrid.Cols[index].Format = "#####0.#####";
                iptC1FlexGrid.Cols[index].Width = 50;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "實際停損";
                iptC1FlexGrid.Cols[index].Name = "adjust_stopprc";
                iptC1FlexGrid.Cols[index].DataType = typeof(string);
                iptC1FlexGrid.Cols[index].Format = "#####0.#####";
                iptC1FlexGrid.Cols[index].Width = 50;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "實際成交";
                iptC1FlexGrid.Cols[index].Name = "adjust_lastprc";
                iptC1FlexGrid.Cols[index].DataType = typeof(string);
                iptC1FlexGrid.Cols[index].Format = "#####0.#####";
                iptC1FlexGrid.Cols[index].Width = 50;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;
            }

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "備註";
            iptC1FlexGrid.Cols[index].Name = "Remark";
            // The 備註 boolean column is hidden. Clicking its header toggles it for every row
            // through Remark_CheckedChanged.
            iptC1FlexGrid.Cols[index].DataType = typeof(Boolean);
            iptC1FlexGrid.Cols[index].Width = 30;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = true;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
            iptC1FlexGrid.Cols[index].Visible = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "狀　態";
            iptC1FlexGrid.Cols[index].Name = "status";
            iptC1FlexGrid.Cols[index].Width = 50;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "處理狀態";
            iptC1FlexGrid.Cols[index].Name = "proc_status";
            iptC1FlexGrid.Cols[index].Width = 80;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "委託時間";
            iptC1FlexGrid.Cols[index].Name = "order_date";
            iptC1FlexGrid.Cols[index].DataType = typeof(DateTime);
            // With the millisecond setting on, the time column shows .fff and is widened to 150.
            if (Global.MainFrmSettig.GetSettingItem<bool>("委成回顯示毫秒", false))
            {
                iptC1FlexGrid.Cols[index].Format = "HH:mm:ss.fff";
                iptC1FlexGrid.Cols[index].Width = 150;
            }
            else
            {
                iptC1FlexGrid.Cols[index].Format = "HH:mm:ss";
                iptC1FlexGrid.Cols[index].Width = 50;
            }
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "本機";
            iptC1FlexGrid.Cols[index].Name = "本機";
            iptC1FlexGrid.Cols[index].DataType = typeof(Boolean);
            iptC1FlexGrid.Cols[index].Width = 30;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;
            iptC1FlexGrid.Cols[index].AllowSorting = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "ListID";
            iptC1FlexGrid.Cols[index].Name = "ListID";
            iptC1FlexGrid.Cols[index].DataType = typeof(string);
            iptC1FlexGrid.Cols[index].Width = 80;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            // Market-maker traders also get columns for the second leg (the *2 fields).
            if (Global.Trader.isMarketMaket)
            {
                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "委託2";
                iptC1FlexGrid.Cols[index].Name = "orig_qty2";
                iptC1FlexGrid.Cols[index].DataType = typeof(int);
                iptC1FlexGrid.Cols[index].Format = "#,####";
                iptC1FlexGrid.Cols[index].Width = 40;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "取消2";
                iptC1FlexGrid.Cols[index].Name = "change_qty2";
                iptC1FlexGrid.Cols[index].DataType = typeof(int);
                iptC1FlexGrid.Cols[index].Format = "#,####";
                iptC1FlexGrid.Cols[index].Width = 40;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "成交2";
                iptC1FlexGrid.Cols[index].Name = "trade_qty2";
                iptC1FlexGrid.Cols[index].DataType = typeof(int);
                iptC1FlexGrid.Cols[index].Format = "#,####";
                iptC1FlexGrid.Cols[index].Width = 40;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "委託價格2";
                iptC1FlexGrid.Cols[index].Name = "price2";
                iptC1FlexGrid.Cols[index].DataType = typeof(double);
                iptC1FlexGrid.Cols[index].Format = "#####0.#####";
                iptC1FlexGrid.Cols[index].Width = 50;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;
            }

            //隱藏欄
            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Name = "comm_type";
            iptC1FlexGrid.Cols[index].Visible = false;
            iptC1FlexGrid.Cols[index].AllowEditing = false;


            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Name = "Sym";
            iptC1FlexGrid.Cols[index].Visible = false;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            // These three columns are added only when Global.IsCheckOpenCloseAmount is set.
            if (Global.IsCheckOpenCloseAmount)
            {
                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "IsFill";
                iptC1FlexGrid.Cols[index].Name = "IsFill";
                iptC1FlexGrid.Cols[index].Width = 30;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "order_premium";
                iptC1FlexGrid.Cols[index].Name = "order_premium";
                iptC1FlexGrid.Cols[index].DataType = typeof(double);
                iptC1FlexGrid.Cols[index].Format = "###0.##";
                iptC1FlexGrid.Cols[index].Width = 50;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "order_im";
                iptC1FlexGrid.Cols[index].Name = "order_im";
                iptC1FlexGrid.Cols[index].DataType = typeof(double);
                iptC1FlexGrid.Cols[index].Format = "###0.##";
                iptC1FlexGrid.Cols[index].Width = 50;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;
            }
            // Cols.Add makes the collection grow, while index addresses columns from 0. So the
            // configured columns are the first index+1, and setting Count drops anything that Add
            // left beyond them.
            iptC1FlexGrid.Cols.Count = index = index + 1;
            // Header text in every configured column is centred.
            for (int i = 0; i < index; ++i)
            {
                iptC1FlexGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            }

            // 右下格式設定
            if (iptC1FlexGrid == c1FlexGrid2)
            {
                // The style form is created but not shown. Only ModifyField is run on it, and only
                // for the lower grid.
                TChangeStyleForm tfrmStyleForm = new TChangeStyleForm(iptC1FlexGrid, false);
                tfrmStyleForm.ModifyField();

                // Exchange, stop price and the foreign flag are hidden for domestic traders.
                if (!Global.isForeignTrader)
                {
                    iptC1FlexGrid.Cols["exchange"].Visible = false;
                    iptC1FlexGrid.Cols["stop_price"].Visible = false;
                    iptC1FlexGrid.Cols["is_foreign"].Visible = false;
                }

                // The action columns are moved to the front in a fixed order: 選擇 always, then each
                // visible action column, then Separate. For example, with only 刪 and 改 visible,
                // the order is 選擇 0, 刪 1, 改 2, Separate 3.
                int idx = 0;
                c1FlexGrid2.Cols["選擇"].Move(idx++);
                if (c1FlexGrid2.Cols["不刪"].Visible) { c1FlexGrid2.Cols["不刪"].Move(idx++); }
                if (c1FlexGrid2.Cols["刪"].Visible) { c1FlexGrid2.Cols["刪"].Move(idx++); }
                if (c1FlexGrid2.Cols["追"].Visible) { c1FlexGrid2.Cols["追"].Move(idx++); }
                if (c1FlexGrid2.Cols["改"].Visible) { c1FlexGrid2.Cols["改"].Move(idx++); }
                if (c1FlexGrid2.Cols["減"].Visible) { c1FlexGrid2.Cols["減"].Move(idx++); }
                c1FlexGrid2.Cols["Separate"].Move(idx++);
                // The status column is fitted again to the new layout.
                BRIVATIX7301_Resize(this, EventArgs.Empty);
            }
            else
            {
                // The upper grid takes the lower grid's visibility and order. This relies on the
                // lower grid having been built first, as Load does before the account handler
                // builds the upper grid.
                SyncColIndex();  //同步欄位
            }

            // The grid's current column is set to the divider, and from here on rows are painted
            // through c1FlexGrid_OwnerDrawCell.
            iptC1FlexGrid.Col = iptC1FlexGrid.Cols["Separate"].Index;
            iptC1FlexGrid.DrawMode = DrawModeEnum.OwnerDraw;
            iptC1FlexGrid.OwnerDrawCell += new OwnerDrawCellEventHandler(this.c1FlexGrid_OwnerDrawCell);
        }

        /// <summary>
        /// Shows the column dialog for the lower grid and then puts the action columns back at the
        /// front. Unlike ShowGrid, 選擇 is not moved here. The upper grid is then synced to the
        /// result.
        /// </summary>
        private void btnChangeStyle_Click(object sender, System.EventArgs e)
        {
            TChangeStyleForm tfrmStyleForm = new TChangeStyleForm(c1FlexGrid2, false);
            tfrmStyleForm.ShowDialog();

            int idx = 0;
            if (c1FlexGrid2.Cols["不刪"].Visible) { c1FlexGrid2.Cols["不刪"].Move(idx++); }
            if (c1FlexGrid2.Cols["刪"].Visible) { c1FlexGrid2.Cols["刪"].Move(idx++); }
            if (c1FlexGrid2.Cols["追"].Visible) { c1FlexGrid2.Cols["追"].Move(idx++); }
            if (c1FlexGrid2.Cols["改"].Visible) { c1FlexGrid2.Cols["改"].Move(idx++); }
            if (c1FlexGrid2.Cols["減"].Visible) { c1FlexGrid2.Cols["減"].Move(idx++); }
            c1FlexGrid2.Cols["Separate"].Move(idx++);
            c1FlexGrid2.Col = c1FlexGrid2.Cols["Separate"].Index;
            SyncColIndex();  //同步欄位
        }
        /// <summary>
        /// Copies the visibility of each lower-grid column to the upper-grid column with the same
        /// name, and moves visible ones to the same index. The columns are walked in lower-grid
        /// order, so each move lands in its final place. Upper-only columns, and hidden ones, are
        /// not moved. It does nothing while the upper grid is hidden.
        /// </summary>
        private void SyncColIndex()
        {
            if (this.c1FlexGrid1.Visible)
            {
                foreach (Column column in c1FlexGrid2.Cols)
                {
                    if (c1FlexGrid1.Cols[column.Name] != null)
                    {
                        c1FlexGrid1.Cols[column.Name].Visible = column.Visible;
                        if (column.Visible)
                        {
                            c1FlexGrid1.Cols[column.Name].Move(column.Index);
                        }
                    }
                }
                c1FlexGrid1.Refresh();
                c1FlexGrid2.Col = c1FlexGrid2.Cols["Separate"].Index;
            }
        }
        /// <summary>
        /// Does the same as SyncColIndex in the other direction, from the upper grid to the lower
        /// one. It runs after a column drag in the upper grid.
        /// </summary>
        private void SyncColIndex2()
        {
            if (this.c1FlexGrid2.Visible)
            {
                foreach (Column column in c1FlexGrid1.Cols)
                {
                    if (c1FlexGrid2.Cols[column.Name] != null)
                    {
                        c1FlexGrid2.Cols[column.Name].Visible = column.Visible;
                        if (column.Visible)
                        {
                            c1FlexGrid2.Cols[column.Name].Move(column.Index);
                        }
                    }
                }
                c1FlexGrid2.Refresh();
                c1FlexGrid1.Col = c1FlexGrid1.Cols["Separate"].Index;
            }
        }

        /// <summary>
        /// Runs one action for a clicked cell whose text is 刪, 追, 改 or 減. It chooses the target
        /// rows of OrderTable and reuses a single YOrder for all of them, overwriting its keys for
        /// each row before SendOrder. Paths that finish the switch write the network ids and
        /// dispose the dialog. The early returns skip that step.
        /// </summary>
        private void FlexGridClickOperation(C1FlexGrid iptC1FlexGrid, int row, int col)
        {
            // ColName holds the cell's text, not the column's name. For action cells the two are
            // the same.
            string ColName = (iptC1FlexGrid[row, col] ?? "").ToString();
            Logger.TraceLogFlush("7301CD FlexGridClickOperation : " + ColName);
            ChangeConfirm myChangeConfirm = null;
            YOrder tempOrder;
            string filter = "";

            // A detail-grid row, or a summary row with batch 0, targets a single order, keyed by
            // account and order number.
            if (iptC1FlexGrid == c1FlexGrid2
                || Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) == 0)
            {
                tempOrder = new YOrder();
                filter = "[acno]='" + iptC1FlexGrid[row, "acno"].ToString() + "' and [order_no]='" + iptC1FlexGrid[row, "order_no"].ToString() + "'";
            }
            else
            {
                switch (ColName)
                {
                    case "追":
                        // The shared batch counter is raised before use. For example, if
                        // Global.batch_no_seq is 41, this request gets batch 42.
                        tempOrder = new YOrder(Global.batch_no_seq += 1);
                        // A whole batch is targeted, but only its rows that carry the same 追
                        // marker.
                        filter = "[batch_no]=" + Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) + " and [追]='" + ColName + "'";
                        break;
                    case "改":
                        tempOrder = new YOrder(Global.batch_no_seq += 1);
                        filter = "[batch_no]=" + Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) + " and [改]='" + ColName + "'";
                        break;
                    case "減":
                        // A batch reduce gets a new batch number only for foreign orders.
                        tempOrder = lib.ConvertSafe<bool>(iptC1FlexGrid[row, "is_foreign"]) ? new YOrder(++Global.batch_no_seq) : new YOrder();
                        filter = "[batch_no]=" + Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) + " and [減]='" + ColName + "'";
                        break;
                    default:
                        tempOrder = new YOrder();
                        // For 刪 and any other text, the batch rows marked 刪 are targeted.
                        filter = "[batch_no]=" + Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) + " and [刪]='刪'";
                        break;
                }
            }

            // If the exchange or is_foreign cell is null or not a bool, the read throws, and the
            // order falls back to an empty exchange and a domestic flag.
            try
            {
                tempOrder.Exchange = iptC1FlexGrid[row, "exchange"].ToString();
                tempOrder.IsForeign = (bool)iptC1FlexGrid[row, "is_foreign"];
            }
            catch
            {
                tempOrder.Exchange = "";
                tempOrder.IsForeign = false;
            }

            switch (ColName)
            {
                case "減":
                    {
                        // Closing the dialog without OK leaves the switch, so only the id write
                        // and the cleanup after it run.
                        myChangeConfirm = new ChangeConfirm(ColName, iptC1FlexGrid[row, "comm_full_name"], iptC1FlexGrid[row, "bs"], this);
                        if (myChangeConfirm.ShowDialog(this) != DialogResult.OK)
                        {
                            break;
                        }
                        tempOrder.UpdtFlag = YOrder.UpdtFlagEnum.減量;
                        // Rows come largest original quantity first. Rows whose order number
                        // starts with "!" are skipped.
                        DataRow[] drrr = Global.OrderTable.Select(filter, "orig_qty DESC");
                        for (int j = 0; j < drrr.Length; j++)
                        {
                            DataRow dr2 = drrr[j];
                            if (!dr2["order_no"].ToString().StartsWith("!"))
                            {
                                tempOrder.ListID = dr2["ListID"].ToString();
                                tempOrder.Account = dr2["acno"].ToString();
                                tempOrder.SalesID = dr2["sales_id"] != System.DBNull.Value ? dr2["sales_id"].ToString() : null;
                                tempOrder.OrderNo = dr2["order_no"].ToString();
                                tempOrder.SecondaryOrderNo = dr2["secondary_orderid"].ToString();

                                // This call comes after the key fields are set and before the
                                // quantity and ids, so the assignments made afterwards take
                                // precedence over anything it fills in.
                                BRIVATIXOrderLib.GetYOrderFromDtOrder(ref tempOrder);

                                // For a reduce, the dialog's price box carries the quantity.
                                // Empty or non-numeric text, or values outside 0..65535, stop
                                // the reduce without sending.
                                ushort reduceQty;
                                if (!UInt16.TryParse(myChangeConfirm.textBox_Price.Text.Trim(), out reduceQty)) { break; }
                                // The same parsed quantity is sent for every matching row, so each
                                // child order in a batch is asked for that amount.
                                tempOrder.OrdQty = reduceQty;
                                // Each row gets a fresh client order id. Foreign orders reuse it
                                // as ClOrdID2.
                                tempOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();

                                if (Convert.ToBoolean(dr2["is_foreign"]))
                                {
                                    tempOrder.ClOrdID2 = tempOrder.ClOrdID;
                                }

                                tempOrder.SendOrder();
                            }
                        }
                    }
                    break;
                case "追":
                case "改":
                    myChangeConfirm = new ChangeConfirm(ColName, iptC1FlexGrid[row, "comm_full_name"], iptC1FlexGrid[row, "bs"], this);
                    if (myChangeConfirm.ShowDialog(this) == DialogResult.OK)
                    {
                        // A ManualPriceLimit of 0 turns this check off. Otherwise ManualIsOver
                        // requires the new price to be at least the limit, and its absence
                        // requires at most the limit. For example, with a limit of 100 and
                        // ManualIsOver false, a new price of 101 is rejected and nothing is sent.
                        double iOverProtectionPrice = lib.ConvertSafe<double>(frm72052.miniTradePlus1.ManualPriceLimit);
                        double iPrc = lib.ConvertSafe<double>(myChangeConfirm.textBox_Price.Text.Trim());
                        if (iOverProtectionPrice != 0)
                        {
                            if (frm72052.miniTradePlus1.ManualIsOver && iOverProtectionPrice > iPrc || !frm72052.miniTradePlus1.ManualIsOver && iOverProtectionPrice < iPrc)
                            {
                                lib.ShowErrorBox(frm72052, "改價失敗：\r\n新價格" + myChangeConfirm.textBox_Price.Text.Trim() + " \r\n超過限制價格" + iOverProtectionPrice + "。");
                                return;
                            }
                        }

                        // With ConfirmCancel on, answering anything but Yes stops before any
                        // request is sent.
                        if (Global.PersonalSetting.ConfirmCancel)
                        {
                            string limitText = myChangeConfirm.textBox_Price.Text.Trim();
                            DialogResult opcode = MessageBox.Show("是否確定改價?" + "\n" +
                                                                 iptC1FlexGrid[row, "price"] + " → " + limitText,
                                                                 "改價", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (opcode != DialogResult.Yes)
                            {
                                return;
                            }
                        }

                        tempOrder.UpdtFlag = YOrder.UpdtFlagEnum.改價;
                        DataRow[] drrr = Global.OrderTable.Select(filter, "orig_qty DESC");
                        for (int j = 0; j < drrr.Length; j++)
                        {
                            DataRow dr2 = drrr[j];
                            if (!dr2["order_no"].ToString().StartsWith("!"))
                            {
                                // Only the open quantity is repriced. For example, orig 10, change
                                // 3 and trade 4 gives 3, which becomes OrdQty. Rows with nothing
                                // open are skipped.
                                int iQty = Convert.ToInt16(dr2["orig_qty"]) - Convert.ToInt16(dr2["change_qty"]) - Convert.ToInt16(dr2["trade_qty"]);
                                if (iQty > 0)
                                {
                                    tempOrder.ListID = dr2["ListID"].ToString();
                                    tempOrder.Account = dr2["acno"].ToString();
                                    tempOrder.SalesID = dr2["sales_id"] != System.DBNull.Value ? dr2["sales_id"].ToString() : null;
                                    tempOrder.OrderNo = dr2["order_no"].ToString();
                                    tempOrder.SecondaryOrderNo = dr2["secondary_orderid"].ToString();
                                    BRIVATIXOrderLib.GetYOrderFromDtOrder(ref tempOrder);

                                    tempOrder.Price = myChangeConfirm.textBox_Price.Text.Trim();
                                    // An empty price box sends a market IOC order. Any other text
                                    // sends a limit order at that price.
                                    if (myChangeConfirm.textBox_Price.Text == "")
                                    {
                                        tempOrder.Limit = YOrder.LimitEnum.市價;
                                        tempOrder.TmInForce = YOrder.TmInForceEnum.IOC;
                                    }
                                    else
                                    {
                                        tempOrder.Limit = YOrder.LimitEnum.限價;
                                    }
                                    tempOrder.OrdQty = Convert.ToUInt16(iQty);
                                    tempOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                    tempOrder.ClOrdID2 = BRIVATIXOrderLib.GetNetworkId();

                                    tempOrder.SendOrder();
                                }
                            }
                        }
                    }
                    break;
                case "刪":
                    {
                        // A row ticked 不刪 returns at once, without writing network ids.
                        if (!Convert.ToBoolean(iptC1FlexGrid[row, "不刪"]))
                        {
                            if (Global.PersonalSetting.ConfirmCancel)
                            {
                                myChangeConfirm = new ChangeConfirm(ColName,
                                    iptC1FlexGrid[row, "comm_full_name"] + "\r\n" +
                                    "單號 : " + iptC1FlexGrid[row, "order_no"] + "\r\n" +
                                    "委託號 : " + iptC1FlexGrid[row, "secondary_orderid"] + "\r\n",
                                    iptC1FlexGrid[row, "bs"], this);
                                if (myChangeConfirm.ShowDialog(this) != DialogResult.OK)
                                {
                                    break;
                                }
                            }

                            // For the Legal trader key, a row not placed from this machine asks
                            // for confirmation, and answering No stops here.
                            if (Global.Trader.Key== "Legal" &&  !Convert.ToBoolean(iptC1FlexGrid[row, "本機"]) &&  MessageBox.Show("注意!! 非本機委託是否刪單", "請確認", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                            { return; }

                            tempOrder.UpdtFlag = YOrder.UpdtFlagEnum.刪單;
                            DataRow[] drrr = Global.OrderTable.Select(filter, "orig_qty DESC");
                            for (int j = 0; j < drrr.Length; j++)
                            {
                                DataRow dr2 = drrr[j];
                                // Orders still working get a cancel request.
                                if (dr2["status"].ToString() == "等待委託" || dr2["status"].ToString() == "委託" || dr2["status"].ToString() == "部份成交" || dr2["status"].ToString() == "減量")
                                {
                                    tempOrder.ListID = dr2["ListID"].ToString();
                                    tempOrder.Account = dr2["acno"].ToString();
                                    tempOrder.SalesID = dr2["sales_id"] != System.DBNull.Value ? dr2["sales_id"].ToString() : null; 
                                    tempOrder.OrderNo = dr2["order_no"].ToString();
                                    tempOrder.SecondaryOrderNo = dr2["secondary_orderid"].ToString();
                                    BRIVATIXOrderLib.GetYOrderFromDtOrder(ref tempOrder);
                                    tempOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                    tempOrder.SendOrder();
                                }
                                else if (Convert.ToInt16(dr2["trade_qty"]) <= 0 && ( dr2["status"].ToString() != "" || (DateTime.Now.Subtract(Convert.ToDateTime(dr2["order_date"])).TotalSeconds > 60)))
                                {
                                    dr2["change_qty"] = dr2["orig_qty"];
                                    if (dr2["comm_type"].ToString() == "P" || dr2["comm_type"].ToString() == "Q")
                                    {
                                        dr2["change_qty2"] = dr2["orig_qty2"];
                                    }
                                    // The local change is copied to the row description and to the
                                    // summary table, and with per-update saving on, the database
                                    // timer is started.
                                    ThreadCallBack.UpdateDataRowDesc(dr2);

                                    if (Global.DsOrderSum != null)
                                    {
                                        DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], dr2);
                                    }

                                    if (Global.IsUpdateDBEachTime)
                                    {
                                        Global.timerUpdateDB.Start();
                                    }
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    break;
            }

            // This runs on every path that reaches the end of the switch, including a dialog
            // closed without OK.
            BRIVATIXOrderLib.WriteNetworkId();

            if (myChangeConfirm != null)
            {
                myChangeConfirm.Dispose();
                myChangeConfirm = null;
            }
            tempOrder = null;
        }
        private void c1FlexGrid1_MouseDown(object sender, MouseEventArgs e)
        {
            FG_MouseDown(c1FlexGrid1, e);
        }

        /// <summary>
        /// Handles mouse presses on either grid. A left press on an action cell runs that action, a
        /// press in the 選擇 or 不刪 column recomputes the totals, and a press on the 備註 header toggles
        /// remarks. A right press opens the average dialog.
        /// </summary>
        private void FG_MouseDown(C1FlexGrid fg, MouseEventArgs e)
        {
            HitTestInfo hitTestInfo = fg.HitTest(e.X, e.Y);
            // Presses outside any cell are ignored.
            if (hitTestInfo.Row < 0 || hitTestInfo.Column < 0)
            {
                return;
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Only data cells with a non-null value can start an action.
                if (hitTestInfo.Row >= fg.Rows.Fixed
                    && hitTestInfo.Column >= fg.Cols.Fixed
                    && fg[hitTestInfo.Row, hitTestInfo.Column] != null)
                {
                    if (fg[hitTestInfo.Row, hitTestInfo.Column].ToString() == "刪"
                        || fg[hitTestInfo.Row, hitTestInfo.Column].ToString() == "追"
                        || fg[hitTestInfo.Row, hitTestInfo.Column].ToString() == "改"
                        || fg[hitTestInfo.Row, hitTestInfo.Column].ToString() == "減")
                    {
                        this.FlexGridClickOperation(fg, hitTestInfo.Row, hitTestInfo.Column);
                    }
                }

                if (hitTestInfo.Row > fg.Cols.Fixed)
                {
                    if (fg.Cols[hitTestInfo.Column].Name == "選擇" || fg.Cols[hitTestInfo.Column].Name == "不刪")
                    {
                        this.ReCal();
                    }
                }

                // A press whose row index matches Cols.Fixed and whose cell text is 備註 flips the
                // remark flag on every data row.
                if (hitTestInfo.Row == fg.Cols.Fixed && fg[hitTestInfo.Row, hitTestInfo.Column].ToString() == "備註")
                {
                    this.Remark_CheckedChanged(fg);
                }
            }
            else //右鍵
            {
                // A right press does nothing when no rows are selected or when it lands on header
                // row 0.
                if (fg.Rows.Selected.Count == 0)
                {
                    return;
                }
                if (hitTestInfo.Row == 0) //標題
                {
                    return;
                }
                // The average dialog gets the whole grid and runs modal over this form.
                BRIVATIX7301AVG form = new BRIVATIX7301AVG(fg);
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(this);
            }
        }
        /// <summary>
        /// Sums the ticked rows and shows pending quantity, filled quantity and average fill price
        /// in the title. The upper grid counts only when it is visible, and the lower grid always
        /// counts. Each stage has its own try, so a parse failure in one grid is logged and the
        /// later stages still run. It returns at once when the parent row is missing or detached.
        /// </summary>
        public void ReCal()
        {
            if (dr == null)
            {
                return;
            }

            if (dr.RowState == DataRowState.Detached)
            {
                return;
            }

            int LeftQty = 0;
            int MatchQty = 0;
            int TotalRec = 0;
            int TotalDel = 0;
            int TotalAlt = 0;
            double TotalAmt = 0;
            bool IsChecked;
            try
            {
                if (this.c1FlexGrid1.Visible)
                {
                    foreach (Row r in c1FlexGrid1.Rows)
                    {
                        // The header row is walked too. Its 選擇 cell holds the caption, which
                        // bool.TryParse rejects, so it is skipped.
                        if (r["選擇"] != null && r["選擇"] != DBNull.Value
                           && bool.TryParse(r["選擇"].ToString(), out IsChecked))
                        {
                            if (IsChecked)
                            {
                                // int.Parse throws on an empty or non-numeric value. The catch
                                // then skips the rest of that grid, and the totals cover only the
                                // rows read so far.
                                int tradeQty = int.Parse(r["trade_qty"].ToString());
                                LeftQty += int.Parse(r["left_qty"].ToString());
                                MatchQty += tradeQty;

                                double price;
                                // A fill price that does not parse adds nothing to the amount, but
                                // its quantity still counts in MatchQty.
                                if (double.TryParse(r["trade_price"].ToString(), out price))
                                {
                                    TotalAmt += price * tradeQty;
                                }

                                // TotalDel and TotalAlt count ticked rows whose action cells show
                                // 刪 and 改. They decide whether the batch buttons are shown.
                                TotalRec++;
                                if (r["刪"].ToString() == "刪")
                                {
                                    TotalDel++;
                                }
                                if (r["改"].ToString() == "改")
                                {
                                    TotalAlt++;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog(String.Format("[CD單][BRIVATIX7301CD][ReCal()1][母單：{0}][錯誤{1}][{2}]", this.ListID, ex.Message, ex.StackTrace));
            }

            try
            {
                foreach (Row r in c1FlexGrid2.Rows)
                {
                    // The same sums run over the lower grid. A row that appears and is ticked in
                    // both grids is counted twice.
                    if (r["選擇"] != null && r["選擇"] != DBNull.Value
                       && bool.TryParse(r["選擇"].ToString(), out IsChecked))
                    {
                        if (IsChecked)
                        {
                            int tradeQty = int.Parse(r["trade_qty"].ToString());
                            LeftQty += int.Parse(r["left_qty"].ToString());
                            MatchQty += tradeQty;
                            double price;
                            if (double.TryParse(r["trade_price"].ToString(), out price))
                            {
                                TotalAmt += price * tradeQty;
                            }

                            TotalRec++;
                            if (r["刪"].ToString() == "刪")
                            {
                                TotalDel++;
                            }
                            if (r["改"].ToString() == "改")
                            {
                                TotalAlt++;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog(String.Format("[CD單][BRIVATIX7301CD][ReCal()2][母單：{0}][錯誤{1}][{2}]", this.ListID, ex.Message, ex.StackTrace));
            }

            try
            {
                // For example, two ticked rows with 3 filled at 100 and 1 filled at 104 give an
                // amount of 404, MatchQty 4, and an average of 101. With nothing filled, the
                // average shows "N/A".
                if (TotalRec > 0)
                {
                    if (MatchQty > 0)
                    {
                        this.UpdateTitle(dr["SNID"].ToString(),
                                                        LeftQty.ToString(),
                                                        MatchQty.ToString(),
                                                        lib.ConvertSafe<string>(TotalAmt / MatchQty));
                    }
                    else
                    {
                        this.UpdateTitle(dr["SNID"].ToString(),
                                                        LeftQty.ToString(),
                                                        MatchQty.ToString(),
                                                        "N/A");
                    }
                }
                else
                {
                    this.UpdateTitle(dr["SNID"].ToString(),
                                                    "N/A",
                                                    "N/A",
                                                    "N/A");
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog(String.Format("[CD單][BRIVATIX7301CD][ReCal()3][母單：{0}][錯誤{1}][{2}]", this.ListID, ex.Message, ex.StackTrace));
            }

            try
            {
                // The batch delete and batch reprice buttons are shown only when at least one
                // ticked row offers that action.
                if (TotalDel == 0)
                {
                    this.btnDelSel.Visible = false;
                }
                else
                {
                    this.btnDelSel.Visible = true;
                }
                if (TotalAlt == 0)
                {
                    this.btnAltSel.Visible = false;
                }
                else
                {
                    this.btnAltSel.Visible = true;
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog(String.Format("[CD單][BRIVATIX7301CD][ReCal()4][母單：{0}][錯誤{1}][{2}]", this.ListID, ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Clears every 選擇 checkbox whose value parses as a boolean, resets the title to "N/A" and
        /// hides the batch buttons. btnAltSel_Click calls it after sending.
        /// </summary>
        public void ClearSel()
        {
            if (dr == null)
            {
                return;
            }

            if (dr.RowState == DataRowState.Detached)
            {
                return;
            }

            bool IsChecked;
            if (this.c1FlexGrid1.Visible)
            {
                foreach (Row r in c1FlexGrid1.Rows)
                {
                    if (bool.TryParse(r["選擇"].ToString(), out IsChecked))
                    {
                        r["選擇"] = false;
                    }
                }
            }
            foreach (Row r in c1FlexGrid2.Rows)
            {
                if (bool.TryParse(r["選擇"].ToString(), out IsChecked))
                {
                    r["選擇"] = false;
                }
            }

            this.UpdateTitle(dr["SNID"].ToString(), "N/A", "N/A", "N/A");

            btnDelSel.Visible = false;
            btnAltSel.Visible = false;
        }

        private void c1FlexGrid2_MouseDown(object sender, MouseEventArgs e)
        {
            FG_MouseDown(c1FlexGrid2, e);
        }

        /// <summary>
        /// This single flag is shared by both grids, so each header press flips it no matter which
        /// grid was pressed.
        /// </summary>
        bool remarkChecked = false;
        private void Remark_CheckedChanged(C1FlexGrid sender)
        {
            if (sender.DataSource != null)
            {
                remarkChecked = !remarkChecked;
                // Every data row gets the new flag. Fixed rows are skipped.
                for (int i = sender.Rows.Fixed; i < sender.Rows.Count; i++)
                {
                    sender[i, "Remark"] = remarkChecked;
                }
            }
        }

        /// <summary>
        /// The 欄位設定 item of a grid context menu opens the column dialog and re-fits the status
        /// column. Every other item goes to the base form.
        /// </summary>
        public override void OnContactMenuClick(object sender, EventArgs e)
        {
            if (((MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
            {
                string MenuText = ((MenuItem)sender).Text;
                switch (MenuText)
                {
                    case "欄位設定":
                        btnChangeStyle_Click(null, null);
                        BRIVATIX7301_Resize(this, EventArgs.Empty);
                        return;
                }
            }

            base.OnContactMenuClick(sender, e);
        }

        /// <summary>
        /// Exports whichever grid is showing, using the same report name.
        /// </summary>
        private void but_EX_Click(object sender, System.EventArgs e)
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
        /// This guard is shared by 全刪 and the batch delete button. It is set while DoCancelAll runs
        /// and cleared after.
        /// </summary>
        bool isCancelAllClick = false;
        private void but_Dvc_Click(object sender, System.EventArgs e)
        {
            // 防止Enter連續快速觸發按鈕事件
            if (isCancelAllClick) { return; }
            // Without a parent row there is no SNID to scope the cancel, so nothing is sent.
            if (this.dr == null) { return; }
            isCancelAllClick = true;

            CancelAll cxlAll = new CancelAll();
            // Cancels every order matching the account clause and the parent's SNID.
            cxlAll.DoCancelAll(UcGroupAccount.WhereAccount + " AND ListID='" + this.dr["SNID"].ToString() + "'", 0);

            if (c1FlexGrid1.Visible) c1FlexGrid1.Focus();
            else c1FlexGrid2.Focus();

            isCancelAllClick = false;
        }

        /// <summary>
        /// Opens the best-price dialog for the current row's contract. When a price is picked, it
        /// is written into the row's IncreasePrice cell and true is returned. It returns false when
        /// there is no current column or no price was picked.
        /// </summary>
        private bool ShowCurrentBid(C1FlexGrid fg)
        {
            if (fg.Col == -1) return false;

            string Contract = fg[fg.Row, "comm_full_name"].ToString();
            BRIVATIX7301BEST bidfrm = new BRIVATIX7301BEST();

            TMessagePacket packet = new TMessagePacket();
            // The grid's contract name is converted by lib.unchg_option, and the packet is filled
            // with the commodity type and market connection that the dialog needs.
            packet.Symbol = lib.unchg_option(Contract);
            lib.FillPacketBySymbol(packet);

            bidfrm.Contract = packet.Symbol;
            bidfrm.CommodityType = packet.CommodityType;
            bidfrm.MarketConnId = packet.MarketConnId;

            bidfrm.StartPosition = FormStartPosition.CenterParent;
            bidfrm.ShowDialog();
            if (!bidfrm.SelecedPrice.HasValue)
                return false;
            else
                fg[fg.Row, "IncreasePrice"] = bidfrm.SelecedPrice.ToString();
            return true;
        }

        /// <summary>
        /// Sends a status request for every foreign order in the whole OrderTable that is not
        /// marked IsFill and still has quantity open. It is not limited to this parent order or
        /// account. Every request gets a fresh client id, and the ids are written afterwards.
        /// </summary>
        private void btnOrderStatusRequest_Click(object sender, EventArgs e)
        {
            DataView dv = new DataView(Global.OrderTable, "IsFill=false AND is_foreign = true AND (orig_qty > trade_qty + change_qty or orig_qty2 > trade_qty2 + change_qty2) ", "network_id ASC , order_date ASC , acno ASC", DataViewRowState.CurrentRows);

            string tempCommodity = "", tempYearMonth = "";
            for (int i = 0; i < dv.Count; i++)
            {
                YOrder target = new YOrder();
                target.OrigClOrdID = dv[i]["network_id"].ToString();
                // Order numbers starting with "!" are sent as empty.
                target.OrderNo = dv[i]["order_no"].ToString().IndexOf('!') == 0 ? "" : dv[i]["order_no"].ToString();
                target.SecondaryOrderNo = dv[i]["secondary_orderid"].ToString();
                target.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                target.Account = dv[i]["acno"].ToString();

                // The full contract name is split into commodity and maturity year-month, which
                // are passed back through the ref arguments.
                lib.ForeignSymbolSplit(dv[i]["comm_full_name"].ToString(), ref tempCommodity, ref tempYearMonth);

                target.Commodity = tempCommodity;
                target.MaturityYearMonth = tempYearMonth;

                // Any bs value other than B is sent as a sell.
                if (dv[i]["bs"].ToString() == "B")
                    target.Side = YOrder.SideEnum.買;
                else
                    target.Side = YOrder.SideEnum.賣;

                Global.oms.OrderStatusRequest(target);
            }

            BRIVATIXOrderLib.WriteNetworkId();
        }


        /// <summary>
        /// Clearing 期 disables 選, so one kind box always stays ticked. For example, after clearing
        /// 期, FilterKind keeps only names ending in -C or -P.
        /// </summary>
        private void cbxFilterFuture_CheckedChanged(object sender, EventArgs e)
        {
            cbxFilterOption.Enabled = cbxFilterFuture.Checked;
            ResetDataViewFilter(true);
        }

        /// <summary>
        /// Does the same in the other direction: clearing 選 disables 期.
        /// </summary>
        private void cbxFilterOption_CheckedChanged(object sender, EventArgs e)
        {
            cbxFilterFuture.Enabled = cbxFilterOption.Checked;
            ResetDataViewFilter(true);
        }

        #endregion

        #region 顯示快捷列

        /// <summary>
        /// Resetting the title bar adds the setting items again with their defaults.
        /// </summary>
        public override void TitleBarButton_Default()
        {
            this.SettingInit(true);
        }

        public override void TitleBarButton_Button1()
        {
            but_EX_Click(null, null);
        }

        /// <summary>
        /// The second title-bar button opens the column dialog and then re-fits the status column.
        /// </summary>
        public override void TitleBarButton_Button2()
        {
            btnChangeStyle_Click(null, null);
            BRIVATIX7301_Resize(this, EventArgs.Empty);
        }

        public override void TitleBarButton_SettingChange()
        {
            BRIVATIX7301_Resize(null, null);
        }

        /// <summary>
        /// After a column drag, the grid's new order is written back to its saved settings, and the
        /// upper grid is synced to the lower one.
        /// </summary>
        public override void FlexGrid_AfterDragColumn(object sender, DragRowColEventArgs e)
        {
            TChangeStyleForm tfrmStyleForm = new TChangeStyleForm((C1.Win.C1FlexGrid.C1FlexGrid)sender, false);
            tfrmStyleForm.UpdateTableByGrid(); // 調整欄位順要先調整c1FlexGrid.Cols.Fixed後才能使用【FlexGridColumnIndex】
            tfrmStyleForm.SaveColumnSetting();
            SyncColIndex();//同步欄位
        }

        /// <summary>
        /// Defines the two title-bar buttons, 報表 for export and 欄位 for column settings, plus the
        /// font-size control's settings. setDefault is passed through unchanged.
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            this.InitSettingItem("Button1", "報表", "產生", "true", setDefault);
            this.InitSettingItem("Button2", "欄位", "設定", "true", setDefault);
            this.fontSize1.SettingInit(setDefault);
        }

        /// <summary>
        /// A drag in the upper grid is first copied to the lower grid. The lower grid's layout is
        /// then the one saved.
        /// </summary>
        private void c1FlexGrid1_AfterDragColumn(object sender, DragRowColEventArgs e)
        {
            SyncColIndex2();//同步欄位

            TChangeStyleForm tfrmStyleForm = new TChangeStyleForm(c1FlexGrid2, false);
            tfrmStyleForm.UpdateTableByGrid(); // 調整欄位順要先調整c1FlexGrid.Cols.Fixed後才能使用【FlexGridColumnIndex】
            tfrmStyleForm.SaveColumnSetting();
        }

        /// <summary>
        /// Stretches the status column to fill the space to the right. It is moved to the last
        /// position, its width is set to what is left, and it is moved back. For example, with a
        /// client width of 784, a Left of 700 after the move and ScrollableRectangle.Y of 0, the
        /// width becomes 84.
        /// </summary>
        private void BRIVATIX7301_Resize(object sender, EventArgs e)
        {
            // 強制還原狀態欄寬度
            if (c1FlexGrid2.Cols.Contains("status") && c1FlexGrid2.Cols["status"].Visible)
            {
                int idx = c1FlexGrid2.Cols["status"].Index;
                c1FlexGrid2.Cols["status"].Move(c1FlexGrid2.Cols.Count - 1);
                c1FlexGrid2.Cols["status"].Width = c1FlexGrid2.ClientSize.Width - c1FlexGrid2.Cols["status"].Left - c1FlexGrid2.ScrollableRectangle.Y;
                c1FlexGrid2.Cols["status"].Move(idx);
            }
        }
        #endregion

        /// <summary>
        /// The small settings button does the same as the base form's top-right frame button.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            btn右上小框按鈕1_Click(null);
        }

        /// <summary>
        /// Cancels the ticked orders that are marked 刪. Their order numbers are collected from both
        /// grids, and the lower grid's numbers are deduplicated against the list. With the Legal
        /// trader key, each ticked non-local row asks for confirmation, and No aborts the whole
        /// operation. It then uses the same guard and DoCancelAll as 全刪.
        /// </summary>
        private void btnDelSel_Click(object sender, EventArgs e)
        {
            int cnt = 0;
            bool IsChecked;
            List<string> orderList = new List<string>();
            List<string> orderSideList = new List<string>();
            if (c1FlexGrid1.Visible)
            {
                foreach (Row r in c1FlexGrid1.Rows)
                {
                    if (bool.TryParse(r["選擇"].ToString(), out IsChecked))
                    {
                        if (IsChecked)
                        {
                            if (r["刪"].ToString() == "刪")
                            {
                                cnt++;
                                orderList.Add(r["order_no"].ToString());
                                orderSideList.Add(r["secondary_orderid"].ToString());
                            }
                            if (Global.Trader.Key== "Legal" &&  !Convert.ToBoolean(r["本機"]) &&  MessageBox.Show("注意!! 非本機委託是否刪單", "請確認", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                            { return; }
                        }
                    }
                }
            }
            foreach (Row r in c1FlexGrid2.Rows)
            {
                if (bool.TryParse(r["選擇"].ToString(), out IsChecked))
                {
                    if (IsChecked)
                    {
                        if (r["刪"].ToString() == "刪")
                        {
                            cnt++;
                            if (!orderList.Contains(r["order_no"].ToString()))
                            {
                                orderList.Add(r["order_no"].ToString());
                                orderSideList.Add(r["secondary_orderid"].ToString());
                            }
                        }
                        if (Global.Trader.Key== "Legal" &&  !Convert.ToBoolean(r["本機"]) &&  MessageBox.Show("注意!! 非本機委託是否刪單", "請確認", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                        { return; }
                    }
                }
            }

            // 防止Enter連續快速觸發按鈕事件
            if (isCancelAllClick) { return; }
            if (this.dr == null) { return; }
            isCancelAllClick = true;

            CancelAll cxlAll = new CancelAll();
            string filter = UcGroupAccount.WhereAccount + " AND ListID='" + this.dr["SNID"].ToString() + "'";
            // For example, orders A1 and A2 give "... AND order_no IN ('A1','A2')". With nothing
            // marked, the clause becomes IN (''), which matches only rows whose order_no is empty.
            cxlAll.DoCancelAll(filter + " AND order_no IN ('" + String.Join("','", orderList.ToArray()) + "')", 0);

            if (c1FlexGrid1.Visible) c1FlexGrid1.Focus();
            else c1FlexGrid2.Focus();

            isCancelAllClick = false;

            // The totals and button visibility are recomputed after the cancel is requested.
            this.ReCal();
        }

        /// <summary>
        /// Reprices the ticked orders marked 改 as one new batch. The order numbers come from both
        /// grids, and the dialog shows the side and contract of the first data row of the visible
        /// grid. After the price checks and the confirmation, each matching row with open quantity
        /// is sent, and the selection is cleared.
        /// </summary>
        private void btnAltSel_Click(object sender, EventArgs e)
        {
            int cnt = 0;
            bool IsChecked;
            List<string> orderList = new List<string>();
            List<string> orderSideList = new List<string>();
            string bs = "";
            string target = "";
            if (c1FlexGrid1.Visible)
            {
                foreach (Row r in c1FlexGrid1.Rows)
                {
                    if (bool.TryParse(r["選擇"].ToString(), out IsChecked))
                    {
                        if (IsChecked)
                        {
                            if (r["改"].ToString() == "改")
                            {
                                cnt++;
                                orderList.Add(r["order_no"].ToString());
                                orderSideList.Add(r["secondary_orderid"].ToString());
                            }
                        }
                    }
                }
                // Row 1 is the first data row below the single header row. Its side and contract
                // are only used as labels in the dialog.
                bs = c1FlexGrid1[1, "bs"].ToString();
                target = c1FlexGrid1[1, "comm_full_name"].ToString();
            }
            else
            {
                bs = c1FlexGrid2[1, "bs"].ToString();
                target = c1FlexGrid2[1, "comm_full_name"].ToString();
            }
            foreach (Row r in c1FlexGrid2.Rows)
            {
                if (bool.TryParse(r["選擇"].ToString(), out IsChecked))
                {
                    if (IsChecked)
                    {
                        if (r["改"].ToString() == "改")
                        {
                            cnt++;
                            if (!orderList.Contains(r["order_no"].ToString()))
                            {
                                orderList.Add(r["order_no"].ToString());
                                orderSideList.Add(r["secondary_orderid"].ToString());
                            }
                        }
                    }
                }
            }

            // The batch number is taken before the dialog appears, so closing the dialog without
            // OK still uses up one value of the shared counter.
            YOrder tempOrder = new YOrder(Global.batch_no_seq += 1);
            ChangeConfirm myChangeConfirm = new ChangeConfirm("改", target, bs, this);
            double iOverProtectionPrice;
            double iPrc;

            if (myChangeConfirm.ShowDialog(this) == DialogResult.OK)
            {
                iOverProtectionPrice = lib.ConvertSafe<double>(frm72052.miniTradePlus1.ManualPriceLimit);
                iPrc = lib.ConvertSafe<double>(myChangeConfirm.textBox_Price.Text.Trim());
                // This is the same price-limit rule as the single-cell reprice: 0 turns it off,
                // and ManualIsOver decides whether the limit is a floor or a ceiling.
                if (iOverProtectionPrice != 0)
                {
                    if (frm72052.miniTradePlus1.ManualIsOver && iOverProtectionPrice > iPrc || !frm72052.miniTradePlus1.ManualIsOver && iOverProtectionPrice < iPrc)
                    {
                        lib.ShowErrorBox(frm72052, "改價失敗：\r\n新價格" + myChangeConfirm.textBox_Price.Text.Trim() + " \r\n超過限制價格" + iOverProtectionPrice + "。");
                        return;
                    }                    
                }
            }
            else
            {
                return;
            }

            if (Global.PersonalSetting.ConfirmCancel)
            {
                string limitText = myChangeConfirm.textBox_Price.Text.Trim();
                DialogResult opcode = MessageBox.Show("是否確定將選取的委托改價?" + "\n改為 " + limitText,
                                                     "改價", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (opcode != DialogResult.Yes) return;
            }

            tempOrder.UpdtFlag = YOrder.UpdtFlagEnum.改價;
            // Rows are matched by account, the parent's SNID and the collected order numbers, and
            // they are sent largest original quantity first.
            string filter = UcGroupAccount.WhereAccount + " AND ListID='" + this.dr["SNID"].ToString() + "' AND order_no IN ('" + String.Join("','", orderList.ToArray()) + "')";
            foreach (DataRow dr2 in Global.OrderTable.Select(filter, "orig_qty DESC"))
            {
                if (!dr2["order_no"].ToString().StartsWith("!"))
                {
                    // Only the open quantity is sent. For example, orig 6, change 0 and trade 2
                    // gives 4. Rows with nothing open are skipped.
                    int iQty = Convert.ToInt16(dr2["orig_qty"]) - Convert.ToInt16(dr2["change_qty"]) - Convert.ToInt16(dr2["trade_qty"]);
                    if (iQty > 0)
                    {
                        tempOrder.ListID = dr2["ListID"].ToString();
                        tempOrder.Account = dr2["acno"].ToString();
                        tempOrder.SalesID = dr2["sales_id"] != System.DBNull.Value ? dr2["sales_id"].ToString() : null;
                        tempOrder.OrderNo = dr2["order_no"].ToString();
                        tempOrder.SecondaryOrderNo = dr2["secondary_orderid"].ToString();
                        BRIVATIXOrderLib.GetYOrderFromDtOrder(ref tempOrder);

                        tempOrder.Price = myChangeConfirm.textBox_Price.Text.Trim();
                        if (myChangeConfirm.textBox_Price.Text == "")
                        {
                            tempOrder.Limit = YOrder.LimitEnum.市價;
                            tempOrder.TmInForce = YOrder.TmInForceEnum.IOC;
                        }
                        else
                        {
                            tempOrder.Limit = YOrder.LimitEnum.限價;
                        }
                        tempOrder.OrdQty = Convert.ToUInt16(iQty);
                        tempOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                        tempOrder.ClOrdID2 = BRIVATIXOrderLib.GetNetworkId();

                        tempOrder.SendOrder();
                    }
                }
            }
            // Ticks are cleared after sending, which also resets the title and hides the batch
            // buttons.
            ClearSel();
        }

        /// <summary>
        /// Stores the owner's position minus this form's position in Tag whenever the form moves.
        /// For example, with the owner at (100,50) and this form at (400,300), Tag becomes
        /// {-300,-250}.
        /// </summary>
        private void BRIVATIX7301CD_LocationChanged(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                this.Tag = new int[] { Owner.Location.X - this.Location.X, Owner.Location.Y - this.Location.Y };
            }
        }
    }
}
