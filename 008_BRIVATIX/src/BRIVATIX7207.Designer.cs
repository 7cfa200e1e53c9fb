namespace BRIVATIX
{
    partial class BRIVATIX7207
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7207));
            this.cbxGroup = new System.Windows.Forms.ComboBox();
            this.cbxCommodx = new System.Windows.Forms.ComboBox();
            this.btnCommoditySet = new System.Windows.Forms.Button();
            this.btnBidSelected = new System.Windows.Forms.Button();
            this.btnMarketPrice = new System.Windows.Forms.Button();
            this.btnReverse = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnLimitPrice = new System.Windows.Forms.Button();
            this.tbxMultiple = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxSelected = new System.Windows.Forms.CheckBox();
            this.fgTradeList = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgTradeList)).BeginInit();
            this.SuspendLayout();
            // 
            // cbxGroup
            // 
            this.cbxGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbxGroup.FormattingEnabled = true;
            this.cbxGroup.Location = new System.Drawing.Point(99, 6);
            this.cbxGroup.Name = "cbxGroup";
            this.cbxGroup.Size = new System.Drawing.Size(142, 20);
            this.cbxGroup.TabIndex = 44;
            // 
            // cbxCommodx
            // 
            this.cbxCommodx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxCommodx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCommodx.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbxCommodx.FormattingEnabled = true;
            this.cbxCommodx.Location = new System.Drawing.Point(247, 6);
            this.cbxCommodx.Name = "cbxCommodx";
            this.cbxCommodx.Size = new System.Drawing.Size(454, 20);
            this.cbxCommodx.TabIndex = 45;
            // 
            // btnCommoditySet
            // 
            this.btnCommoditySet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCommoditySet.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCommoditySet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCommoditySet.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCommoditySet.Location = new System.Drawing.Point(718, 3);
            this.btnCommoditySet.Name = "btnCommoditySet";
            this.btnCommoditySet.Size = new System.Drawing.Size(75, 22);
            this.btnCommoditySet.TabIndex = 46;
            this.btnCommoditySet.Text = "商品設定";
            this.btnCommoditySet.UseVisualStyleBackColor = true;
            this.btnCommoditySet.Click += new System.EventHandler(this.btnCommoditySet_Click);
            // 
            // btnBidSelected
            // 
            this.btnBidSelected.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBidSelected.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBidSelected.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnBidSelected.Location = new System.Drawing.Point(248, 30);
            this.btnBidSelected.Name = "btnBidSelected";
            this.btnBidSelected.Size = new System.Drawing.Size(75, 22);
            this.btnBidSelected.TabIndex = 50;
            this.btnBidSelected.Text = "勾選傳送";
            this.btnBidSelected.UseVisualStyleBackColor = true;
            this.btnBidSelected.Click += new System.EventHandler(this.btnBidSelected_Click);
            // 
            // btnMarketPrice
            // 
            this.btnMarketPrice.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnMarketPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMarketPrice.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnMarketPrice.Location = new System.Drawing.Point(349, 30);
            this.btnMarketPrice.Name = "btnMarketPrice";
            this.btnMarketPrice.Size = new System.Drawing.Size(75, 22);
            this.btnMarketPrice.TabIndex = 51;
            this.btnMarketPrice.Text = "市價(全)";
            this.btnMarketPrice.UseVisualStyleBackColor = true;
            this.btnMarketPrice.Click += new System.EventHandler(this.btnMarketPrice_Click);
            // 
            // btnReverse
            // 
            this.btnReverse.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnReverse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReverse.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnReverse.Location = new System.Drawing.Point(551, 30);
            this.btnReverse.Name = "btnReverse";
            this.btnReverse.Size = new System.Drawing.Size(75, 22);
            this.btnReverse.TabIndex = 52;
            this.btnReverse.Text = "&R買賣反轉";
            this.btnReverse.UseVisualStyleBackColor = true;
            this.btnReverse.Click += new System.EventHandler(this.btnReverse_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnLimitPrice);
            this.panel1.Controls.Add(this.tbxMultiple);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnReverse);
            this.panel1.Controls.Add(this.btnMarketPrice);
            this.panel1.Controls.Add(this.btnBidSelected);
            this.panel1.Controls.Add(this.btnCommoditySet);
            this.panel1.Controls.Add(this.cbxCommodx);
            this.panel1.Controls.Add(this.cbxGroup);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 55);
            this.panel1.TabIndex = 0;
            // 
            // btnLimitPrice
            // 
            this.btnLimitPrice.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnLimitPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLimitPrice.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnLimitPrice.Location = new System.Drawing.Point(450, 30);
            this.btnLimitPrice.Name = "btnLimitPrice";
            this.btnLimitPrice.Size = new System.Drawing.Size(75, 22);
            this.btnLimitPrice.TabIndex = 57;
            this.btnLimitPrice.Text = "限價(全)";
            this.btnLimitPrice.UseVisualStyleBackColor = true;
            this.btnLimitPrice.Click += new System.EventHandler(this.btnLimitPrice_Click);
            // 
            // tbxMultiple
            // 
            this.tbxMultiple.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxMultiple.Location = new System.Drawing.Point(99, 31);
            this.tbxMultiple.Name = "tbxMultiple";
            this.tbxMultiple.Size = new System.Drawing.Size(142, 22);
            this.tbxMultiple.TabIndex = 56;
            this.tbxMultiple.Text = "1";
            this.tbxMultiple.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxMultiple.TextChanged += new System.EventHandler(this.tbxMultiple_TextChanged);
            this.tbxMultiple.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxMultiple_KeyPress);
            this.tbxMultiple.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbxMultiple_MouseDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(54, 34);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 55;
            this.label3.Text = "倍數：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 54;
            this.label2.Text = "投資組合編號：";
            // 
            // cbxSelected
            // 
            this.cbxSelected.AutoSize = true;
            this.cbxSelected.BackColor = System.Drawing.Color.Yellow;
            this.cbxSelected.Checked = true;
            this.cbxSelected.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxSelected.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxSelected.Location = new System.Drawing.Point(40, 58);
            this.cbxSelected.Name = "cbxSelected";
            this.cbxSelected.Size = new System.Drawing.Size(12, 11);
            this.cbxSelected.TabIndex = 57;
            this.cbxSelected.UseVisualStyleBackColor = false;
            this.cbxSelected.CheckedChanged += new System.EventHandler(this.cbxSelected_CheckedChanged);
            // 
            // fgTradeList
            // 
            this.fgTradeList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgTradeList.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgTradeList.AutoResize = false;
            this.fgTradeList.BackColor = System.Drawing.SystemColors.Window;
            this.fgTradeList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.fgTradeList.ColumnInfo = "0,0,0,0,0,95,Columns:";
            this.fgTradeList.Cursor = System.Windows.Forms.Cursors.Hand;
            this.fgTradeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgTradeList.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.fgTradeList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.fgTradeList.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fgTradeList.Location = new System.Drawing.Point(0, 55);
            this.fgTradeList.Name = "fgTradeList";
            this.fgTradeList.Rows.Count = 2;
            this.fgTradeList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.fgTradeList.Size = new System.Drawing.Size(800, 122);
            this.fgTradeList.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("fgTradeList.Styles"));
            this.fgTradeList.TabIndex = 9;
            this.fgTradeList.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgTradeList_AfterEdit);
            this.fgTradeList.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.fgTradeList_OwnerDrawCell);
            this.fgTradeList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BRIVATIX7207_MouseClick);
            // 
            // BRIVATIX7207
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 177);
            this.Controls.Add(this.cbxSelected);
            this.Controls.Add(this.fgTradeList);
            this.Controls.Add(this.panel1);
            this.Name = "BRIVATIX7207";
            this.Text = "BRIVATIX[7207]商品組合下單";
            this.Load += new System.EventHandler(this.BRIVATIX7207_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BRIVATIX7207_MouseClick);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgTradeList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cbxGroup;
        private System.Windows.Forms.ComboBox cbxCommodx;
        private System.Windows.Forms.Button btnCommoditySet;
        private System.Windows.Forms.Button btnBidSelected;
        private System.Windows.Forms.Button btnMarketPrice;
        private System.Windows.Forms.Button btnReverse;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private C1.Win.C1FlexGrid.C1FlexGrid fgTradeList;
        private System.Windows.Forms.TextBox tbxMultiple;
        private System.Windows.Forms.CheckBox cbxSelected;
        private System.Windows.Forms.Button btnLimitPrice;
    }
}
