namespace BRIVATIX
{
    partial class ForeignOPSelectTable
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ForeignOPSelectTable));
            this.gridOption = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tabOP = new System.Windows.Forms.TabControl();
            this.gridFuture = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridOption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridFuture)).BeginInit();
            this.SuspendLayout();
            // 
            // gridOption
            // 
            this.gridOption.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridOption.AllowEditing = false;
            this.gridOption.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.gridOption.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridOption.AutoResize = false;
            this.gridOption.BackColor = System.Drawing.SystemColors.Window;
            this.gridOption.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.gridOption.ColumnInfo = "5,0,0,0,0,95,Columns:";
            this.gridOption.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gridOption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridOption.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.gridOption.ExtendLastCol = true;
            this.gridOption.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.gridOption.Location = new System.Drawing.Point(0, 128);
            this.gridOption.Name = "gridOption";
            this.gridOption.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gridOption.ShowSort = false;
            this.gridOption.Size = new System.Drawing.Size(431, 323);
            this.gridOption.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridOption.Styles"));
            this.gridOption.TabIndex = 5;
            this.gridOption.Click += new System.EventHandler(this.gridOption_Click);
            this.gridOption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridOption_MouseMove);
            this.gridOption.MouseLeave += new System.EventHandler(this.gridOption_MouseLeave);
            // 
            // tabOP
            // 
            this.tabOP.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabOP.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabOP.ItemSize = new System.Drawing.Size(120, 20);
            this.tabOP.Location = new System.Drawing.Point(0, 108);
            this.tabOP.Margin = new System.Windows.Forms.Padding(0);
            this.tabOP.Name = "tabOP";
            this.tabOP.SelectedIndex = 0;
            this.tabOP.Size = new System.Drawing.Size(431, 20);
            this.tabOP.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabOP.TabIndex = 4;
            this.tabOP.SelectedIndexChanged += new System.EventHandler(this.tabOP_SelectedIndexChanged);
            // 
            // gridFuture
            // 
            this.gridFuture.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridFuture.AllowEditing = false;
            this.gridFuture.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            this.gridFuture.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.gridFuture.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridFuture.BackColor = System.Drawing.SystemColors.Window;
            this.gridFuture.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.gridFuture.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.gridFuture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gridFuture.Dock = System.Windows.Forms.DockStyle.Top;
            this.gridFuture.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.gridFuture.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.gridFuture.Location = new System.Drawing.Point(0, 0);
            this.gridFuture.Name = "gridFuture";
            this.gridFuture.Rows.Count = 5;
            this.gridFuture.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gridFuture.ShowSort = false;
            this.gridFuture.Size = new System.Drawing.Size(431, 108);
            this.gridFuture.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridFuture.Styles"));
            this.gridFuture.TabIndex = 3;
            this.gridFuture.Click += new System.EventHandler(this.gridFuture_Click);
            this.gridFuture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridFuture_MouseMove);
            this.gridFuture.MouseLeave += new System.EventHandler(this.gridFuture_MouseLeave);
            // 
            // ForeignOPSelectTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridOption);
            this.Controls.Add(this.tabOP);
            this.Controls.Add(this.gridFuture);
            this.Name = "ForeignOPSelectTable";
            this.Size = new System.Drawing.Size(431, 451);
            this.Load += new System.EventHandler(this.ForeignOPSelectTable_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridOption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridFuture)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid gridOption;
        private System.Data.DataView DvOption;
        private System.Windows.Forms.TabControl tabOP;
        private C1.Win.C1FlexGrid.C1FlexGrid gridFuture;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
