namespace BRIVATIX
{
    partial class BRIVATIX7213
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7213));
            this.panel_photo = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.com_GroupSelect = new System.Windows.Forms.ComboBox();
            this.btnReLot = new System.Windows.Forms.Button();
            this.comROD = new System.Windows.Forms.ComboBox();
            this.fgTradeList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.comOpenClose = new System.Windows.Forms.ComboBox();
            this.groupBox_BS = new System.Windows.Forms.GroupBox();
            this.radSell = new System.Windows.Forms.RadioButton();
            this.radBuy = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtPrice = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.chkMarket = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.foreignCommoditySelectList1 = new BRIVATIX.UserControls.CommoditySelectList();
            this.btnClear = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.panel_photo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fgTradeList)).BeginInit();
            this.groupBox_BS.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_photo
            // 
            this.panel_photo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.panel_photo.Controls.Add(this.label4);
            this.panel_photo.Controls.Add(this.pictureBox5);
            this.panel_photo.Controls.Add(this.com_GroupSelect);
            this.panel_photo.Controls.Add(this.btnReLot);
            this.panel_photo.Controls.Add(this.comROD);
            this.panel_photo.Controls.Add(this.fgTradeList);
            this.panel_photo.Controls.Add(this.comOpenClose);
            this.panel_photo.Controls.Add(this.groupBox_BS);
            this.panel_photo.Controls.Add(this.groupBox4);
            this.panel_photo.Controls.Add(this.groupBox3);
            this.panel_photo.Controls.Add(this.groupBox2);
            this.panel_photo.Controls.Add(this.btnClear);
            this.panel_photo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_photo.Location = new System.Drawing.Point(0, 0);
            this.panel_photo.Name = "panel_photo";
            this.panel_photo.Size = new System.Drawing.Size(402, 366);
            this.panel_photo.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.DimGray;
            this.label4.Font = new System.Drawing.Font("細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label4.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label4.Location = new System.Drawing.Point(14, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 13);
            this.label4.TabIndex = 47;
            this.label4.Text = "群 組";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox5.BackgroundImage")));
            this.pictureBox5.Location = new System.Drawing.Point(2, 2);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(62, 22);
            this.pictureBox5.TabIndex = 46;
            this.pictureBox5.TabStop = false;
            // 
            // com_GroupSelect
            // 
            this.com_GroupSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.com_GroupSelect.Location = new System.Drawing.Point(70, 3);
            this.com_GroupSelect.Name = "com_GroupSelect";
            this.com_GroupSelect.Size = new System.Drawing.Size(320, 20);
            this.com_GroupSelect.TabIndex = 45;
            this.com_GroupSelect.SelectedIndexChanged += new System.EventHandler(this.com_GroupSelect_SelectedIndexChanged);
            // 
            // btnReLot
            // 
            this.btnReLot.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnReLot.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnReLot.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnReLot.Location = new System.Drawing.Point(326, 93);
            this.btnReLot.Name = "btnReLot";
            this.btnReLot.Size = new System.Drawing.Size(66, 48);
            this.btnReLot.TabIndex = 44;
            this.btnReLot.TabStop = false;
            this.btnReLot.Text = "還原口數";
            this.btnReLot.UseVisualStyleBackColor = false;
            this.btnReLot.Click += new System.EventHandler(this.btnReLot_Click);
            // 
            // comROD
            // 
            this.comROD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comROD.Location = new System.Drawing.Point(12, 84);
            this.comROD.Name = "comROD";
            this.comROD.Size = new System.Drawing.Size(70, 20);
            this.comROD.TabIndex = 14;
            // 
            // fgTradeList
            // 
            this.fgTradeList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.fgTradeList.AutoResize = false;
            this.fgTradeList.BackColor = System.Drawing.SystemColors.Window;
            this.fgTradeList.ColumnInfo = "3,0,0,0,0,95,Columns:";
            this.fgTradeList.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.fgTradeList.ExtendLastCol = true;
            this.fgTradeList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.fgTradeList.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fgTradeList.Location = new System.Drawing.Point(0, 153);
            this.fgTradeList.Name = "fgTradeList";
            this.fgTradeList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.fgTradeList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.fgTradeList.ShowSort = false;
            this.fgTradeList.Size = new System.Drawing.Size(402, 213);
            this.fgTradeList.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("fgTradeList.Styles"));
            this.fgTradeList.TabIndex = 42;
            this.fgTradeList.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.fgTradeList_OwnerDrawCell);
            this.fgTradeList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.fgTradeList_MouseClick);
            // 
            // comOpenClose
            // 
            this.comOpenClose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comOpenClose.FormattingEnabled = true;
            this.comOpenClose.Location = new System.Drawing.Point(100, 84);
            this.comOpenClose.Name = "comOpenClose";
            this.comOpenClose.Size = new System.Drawing.Size(63, 20);
            this.comOpenClose.TabIndex = 15;
            // 
            // groupBox_BS
            // 
            this.groupBox_BS.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_BS.Controls.Add(this.radSell);
            this.groupBox_BS.Controls.Add(this.radBuy);
            this.groupBox_BS.Location = new System.Drawing.Point(12, 108);
            this.groupBox_BS.Name = "groupBox_BS";
            this.groupBox_BS.Size = new System.Drawing.Size(70, 39);
            this.groupBox_BS.TabIndex = 0;
            this.groupBox_BS.TabStop = false;
            this.groupBox_BS.Text = "買賣";
            // 
            // radSell
            // 
            this.radSell.BackColor = System.Drawing.Color.Transparent;
            this.radSell.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radSell.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radSell.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radSell.Location = new System.Drawing.Point(39, 13);
            this.radSell.Name = "radSell";
            this.radSell.Size = new System.Drawing.Size(31, 24);
            this.radSell.TabIndex = 2;
            this.radSell.TabStop = true;
            this.radSell.Text = "S";
            this.radSell.UseVisualStyleBackColor = false;
            this.radSell.CheckedChanged += new System.EventHandler(this.radBuySell_CheckedChanged);
            // 
            // radBuy
            // 
            this.radBuy.BackColor = System.Drawing.Color.Transparent;
            this.radBuy.Checked = true;
            this.radBuy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radBuy.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radBuy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radBuy.Location = new System.Drawing.Point(6, 13);
            this.radBuy.Name = "radBuy";
            this.radBuy.Size = new System.Drawing.Size(29, 24);
            this.radBuy.TabIndex = 1;
            this.radBuy.TabStop = true;
            this.radBuy.Text = "B";
            this.radBuy.UseVisualStyleBackColor = false;
            this.radBuy.CheckedChanged += new System.EventHandler(this.radBuySell_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.txtQty);
            this.groupBox4.Location = new System.Drawing.Point(100, 108);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(63, 39);
            this.groupBox4.TabIndex = 12;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "倍數";
            // 
            // txtQty
            // 
            this.txtQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtQty.Location = new System.Drawing.Point(7, 13);
            this.txtQty.MaxLength = 3;
            this.txtQty.Name = "txtQty";
            this.txtQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtQty.Size = new System.Drawing.Size(50, 22);
            this.txtQty.TabIndex = 13;
            this.txtQty.Text = "1";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtPrice);
            this.groupBox3.Controls.Add(this.chkMarket);
            this.groupBox3.Location = new System.Drawing.Point(174, 84);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(75, 63);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "委託價";
            // 
            // txtPrice
            // 
            this.txtPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPrice.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtPrice.Location = new System.Drawing.Point(6, 35);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new System.Drawing.Size(56, 22);
            this.txtPrice.TabIndex = 43;
            // 
            // chkMarket
            // 
            this.chkMarket.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkMarket.Location = new System.Drawing.Point(6, 13);
            this.chkMarket.Name = "chkMarket";
            this.chkMarket.Size = new System.Drawing.Size(48, 24);
            this.chkMarket.TabIndex = 10;
            this.chkMarket.TabStop = false;
            this.chkMarket.Text = "市價";
            this.chkMarket.CheckedChanged += new System.EventHandler(this.chkMarket_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.foreignCommoditySelectList1);
            this.groupBox2.Location = new System.Drawing.Point(0, 29);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(400, 49);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "商品代號";
            // 
            // foreignCommoditySelectList1
            // 
            this.foreignCommoditySelectList1.DisplayMonth = true;
            this.foreignCommoditySelectList1.IsOP = true;
            this.foreignCommoditySelectList1.IsShowCombine = false;
            this.foreignCommoditySelectList1.isShowNearbyMonth = false;
            this.foreignCommoditySelectList1.IsShowTIMEX = true;
            this.foreignCommoditySelectList1.Location = new System.Drawing.Point(6, 18);
            this.foreignCommoditySelectList1.Margin = new System.Windows.Forms.Padding(0);
            this.foreignCommoditySelectList1.Name = "foreignCommoditySelectList1";
            this.foreignCommoditySelectList1.OnlyShowTIMEX = false;
            this.foreignCommoditySelectList1.Price_Sft = 100D;
            this.foreignCommoditySelectList1.SelectedCommodityText = null;
            this.foreignCommoditySelectList1.SelectedCommodityValue = null;
            this.foreignCommoditySelectList1.SelectedExchangeValue = null;
            this.foreignCommoditySelectList1.SelectedSymbol = " ";
            this.foreignCommoditySelectList1.Size = new System.Drawing.Size(386, 20);
            this.foreignCommoditySelectList1.TabIndex = 0;
            this.foreignCommoditySelectList1.CommoditySelectedIndexChanged += new System.EventHandler(this.foreignCommoditySelectList1_CommoditySelectedIndexChanged);
            this.foreignCommoditySelectList1.MonthSelectedIndexChanged += new System.EventHandler(this.comMonth_SelectedIndexChanged);
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClear.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnClear.Location = new System.Drawing.Point(272, 93);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(48, 48);
            this.btnClear.TabIndex = 16;
            this.btnClear.TabStop = false;
            this.btnClear.Text = "清除";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // BRIVATIX7213
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 366);
            this.Controls.Add(this.panel_photo);
            this.Name = "BRIVATIX7213";
            this.Text = "BRIVATIX7213";
            this.Load += new System.EventHandler(this.BRIVATIX7213_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.panel_photo.ResumeLayout(false);
            this.panel_photo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fgTradeList)).EndInit();
            this.groupBox_BS.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_photo;
        private System.Windows.Forms.ComboBox comOpenClose;
        private System.Windows.Forms.GroupBox groupBox_BS;
        private System.Windows.Forms.RadioButton radSell;
        private System.Windows.Forms.RadioButton radBuy;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox comROD;
        private System.Windows.Forms.TextBox txtQty;
        private System.Windows.Forms.GroupBox groupBox3;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox txtPrice;
        private System.Windows.Forms.CheckBox chkMarket;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnClear;
        private C1.Win.C1FlexGrid.C1FlexGrid fgTradeList;
        private BRIVATIX.UserControls.CommoditySelectList foreignCommoditySelectList1;
        private System.Windows.Forms.Button btnReLot;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.ComboBox com_GroupSelect;
    }
}
