namespace BRIVATIX
{
    partial class CommoditySelectTable
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommoditySelectTable));
            this.gridFuture = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.flpExchangeList = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageFuture = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageOption = new System.Windows.Forms.TabPage();
            this.gridOption = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tabOP = new System.Windows.Forms.TabControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.crossFuturesSelect1 = new BRIVATIX.UserControls.CrossFuturesSelect();
            ((System.ComponentModel.ISupportInitialize)(this.gridFuture)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageFuture.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridOption)).BeginInit();
            this.SuspendLayout();
            // 
            // gridFuture
            // 
            this.gridFuture.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridFuture.AllowEditing = false;
            this.gridFuture.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.FixedOnly;
            this.gridFuture.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.gridFuture.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridFuture.BackColor = System.Drawing.SystemColors.Window;
            this.gridFuture.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.gridFuture.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.gridFuture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gridFuture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFuture.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.gridFuture.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.gridFuture.Location = new System.Drawing.Point(0, 26);
            this.gridFuture.Name = "gridFuture";
            this.gridFuture.Rows.Count = 5;
            this.gridFuture.ShowSort = false;
            this.gridFuture.Size = new System.Drawing.Size(680, 422);
            this.gridFuture.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridFuture.Styles"));
            this.gridFuture.TabIndex = 3;
            this.gridFuture.Click += new System.EventHandler(this.gridFuture_Click);
            this.gridFuture.MouseLeave += new System.EventHandler(this.gridFuture_MouseLeave);
            this.gridFuture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridFuture_MouseMove);
            // 
            // flpExchangeList
            // 
            this.flpExchangeList.BackColor = System.Drawing.Color.LightGray;
            this.flpExchangeList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpExchangeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpExchangeList.Location = new System.Drawing.Point(0, 0);
            this.flpExchangeList.Margin = new System.Windows.Forms.Padding(0);
            this.flpExchangeList.Name = "flpExchangeList";
            this.flpExchangeList.Size = new System.Drawing.Size(688, 181);
            this.flpExchangeList.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flpExchangeList, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tabControl, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 181F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(688, 655);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageFuture);
            this.tabControl.Controls.Add(this.tabPageOption);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 181);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(688, 474);
            this.tabControl.TabIndex = 5;
            // 
            // tabPageFuture
            // 
            this.tabPageFuture.Controls.Add(this.gridFuture);
            this.tabPageFuture.Controls.Add(this.panel1);
            this.tabPageFuture.Location = new System.Drawing.Point(4, 22);
            this.tabPageFuture.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageFuture.Name = "tabPageFuture";
            this.tabPageFuture.Size = new System.Drawing.Size(680, 448);
            this.tabPageFuture.TabIndex = 0;
            this.tabPageFuture.Text = "期貨";
            this.tabPageFuture.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.crossFuturesSelect1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(680, 26);
            this.panel1.TabIndex = 4;
            this.panel1.Visible = false;
            // 
            // tabPageOption
            // 
            this.tabPageOption.Controls.Add(this.gridOption);
            this.tabPageOption.Controls.Add(this.tabOP);
            this.tabPageOption.Location = new System.Drawing.Point(4, 22);
            this.tabPageOption.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageOption.Name = "tabPageOption";
            this.tabPageOption.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOption.Size = new System.Drawing.Size(680, 448);
            this.tabPageOption.TabIndex = 1;
            this.tabPageOption.Text = "選擇權";
            this.tabPageOption.UseVisualStyleBackColor = true;
            // 
            // gridOption
            // 
            this.gridOption.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridOption.AllowEditing = false;
            this.gridOption.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.FixedOnly;
            this.gridOption.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.gridOption.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridOption.BackColor = System.Drawing.SystemColors.Window;
            this.gridOption.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.gridOption.ColumnInfo = "5,0,0,0,0,95,Columns:";
            this.gridOption.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gridOption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridOption.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.gridOption.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.gridOption.Location = new System.Drawing.Point(118, 3);
            this.gridOption.Name = "gridOption";
            this.gridOption.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gridOption.ShowSort = false;
            this.gridOption.Size = new System.Drawing.Size(559, 442);
            this.gridOption.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridOption.Styles"));
            this.gridOption.TabIndex = 7;
            this.gridOption.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.gridOption_OwnerDrawCell);
            this.gridOption.Click += new System.EventHandler(this.gridOption_Click);
            this.gridOption.MouseLeave += new System.EventHandler(this.gridOption_MouseLeave);
            this.gridOption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridOption_MouseMove);
            // 
            // tabOP
            // 
            this.tabOP.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabOP.Dock = System.Windows.Forms.DockStyle.Left;
            this.tabOP.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabOP.ItemSize = new System.Drawing.Size(20, 110);
            this.tabOP.Location = new System.Drawing.Point(3, 3);
            this.tabOP.Margin = new System.Windows.Forms.Padding(0);
            this.tabOP.Multiline = true;
            this.tabOP.Name = "tabOP";
            this.tabOP.SelectedIndex = 0;
            this.tabOP.Size = new System.Drawing.Size(115, 442);
            this.tabOP.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabOP.TabIndex = 0;
            this.tabOP.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabOption_DrawItem);
            this.tabOP.SelectedIndexChanged += new System.EventHandler(this.tabOP_SelectedIndexChanged);
            // 
            // crossFuturesSelect1
            // 
            this.crossFuturesSelect1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.crossFuturesSelect1.Location = new System.Drawing.Point(0, 0);
            this.crossFuturesSelect1.Name = "crossFuturesSelect1";
            this.crossFuturesSelect1.Size = new System.Drawing.Size(680, 26);
            this.crossFuturesSelect1.TabIndex = 7;
            // 
            // CommoditySelectTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CommoditySelectTable";
            this.Size = new System.Drawing.Size(688, 655);
            this.Load += new System.EventHandler(this.ForeignCommoditySelectTable_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridFuture)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageFuture.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPageOption.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridOption)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid gridFuture;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolTip toolTip1;
        public System.Windows.Forms.FlowLayoutPanel flpExchangeList;
        public System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageFuture;
        private System.Windows.Forms.TabPage tabPageOption;
        public System.Windows.Forms.TabControl tabOP;
        private C1.Win.C1FlexGrid.C1FlexGrid gridOption;
        private System.Windows.Forms.Panel panel1;
        private BRIVATIX.UserControls.CrossFuturesSelect crossFuturesSelect1;
    }
}
