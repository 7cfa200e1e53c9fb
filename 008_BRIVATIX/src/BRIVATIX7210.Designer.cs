namespace BRIVATIX
{
    partial class BRIVATIX7210
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form 設計工具產生的程式碼

        private void InitializeComponent()
        {
            this.lblStep = new System.Windows.Forms.Label();
            this.panelAccount = new System.Windows.Forms.Panel();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.panelSymbol = new System.Windows.Forms.Panel();
            this.commoditySelectList1 = new BRIVATIX.UserControls.CommoditySelectList();
            this.panelOrder = new System.Windows.Forms.Panel();
            this.radBuy = new System.Windows.Forms.RadioButton();
            this.radSell = new System.Windows.Forms.RadioButton();
            this.chkMarket = new System.Windows.Forms.CheckBox();
            this.lblPrice = new System.Windows.Forms.Label();
            this.txtPrice = new System.Windows.Forms.TextBox();
            this.lblQty = new System.Windows.Forms.Label();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.comOpenClose = new System.Windows.Forms.ComboBox();
            this.panelConfirm = new System.Windows.Forms.Panel();
            this.lblSummary = new System.Windows.Forms.Label();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.panelAccount.SuspendLayout();
            this.panelSymbol.SuspendLayout();
            this.panelOrder.SuspendLayout();
            this.panelConfirm.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblStep
            // 
            this.lblStep.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblStep.Location = new System.Drawing.Point(8, 8);
            this.lblStep.Name = "lblStep";
            this.lblStep.Size = new System.Drawing.Size(380, 22);
            this.lblStep.TabIndex = 0;
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.Location = new System.Drawing.Point(4, 4);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(300, 24);
            this.UcGroupAccount.TabIndex = 0;
            // 
            // panelAccount
            // 
            this.panelAccount.Controls.Add(this.UcGroupAccount);
            this.panelAccount.Location = new System.Drawing.Point(8, 34);
            this.panelAccount.Name = "panelAccount";
            this.panelAccount.Size = new System.Drawing.Size(380, 90);
            this.panelAccount.TabIndex = 1;
            // 
            // commoditySelectList1
            // 
            this.commoditySelectList1.IsOP = true;
            this.commoditySelectList1.Location = new System.Drawing.Point(4, 4);
            this.commoditySelectList1.Name = "commoditySelectList1";
            this.commoditySelectList1.Size = new System.Drawing.Size(370, 24);
            this.commoditySelectList1.TabIndex = 0;
            // 
            // panelSymbol
            // 
            this.panelSymbol.Controls.Add(this.commoditySelectList1);
            this.panelSymbol.Location = new System.Drawing.Point(8, 34);
            this.panelSymbol.Name = "panelSymbol";
            this.panelSymbol.Size = new System.Drawing.Size(380, 90);
            this.panelSymbol.TabIndex = 2;
            this.panelSymbol.Visible = false;
            // 
            // radBuy
            // 
            this.radBuy.Checked = true;
            this.radBuy.ForeColor = System.Drawing.Color.Red;
            this.radBuy.Location = new System.Drawing.Point(4, 4);
            this.radBuy.Name = "radBuy";
            this.radBuy.Size = new System.Drawing.Size(50, 22);
            this.radBuy.TabIndex = 0;
            this.radBuy.TabStop = true;
            this.radBuy.Text = "買";
            // 
            // radSell
            // 
            this.radSell.ForeColor = System.Drawing.Color.Green;
            this.radSell.Location = new System.Drawing.Point(60, 4);
            this.radSell.Name = "radSell";
            this.radSell.Size = new System.Drawing.Size(50, 22);
            this.radSell.TabIndex = 1;
            this.radSell.Text = "賣";
            // 
            // chkMarket
            // 
            this.chkMarket.Location = new System.Drawing.Point(120, 4);
            this.chkMarket.Name = "chkMarket";
            this.chkMarket.Size = new System.Drawing.Size(60, 22);
            this.chkMarket.TabIndex = 2;
            this.chkMarket.Text = "市價";
            this.chkMarket.CheckedChanged += new System.EventHandler(this.chkMarket_CheckedChanged);
            // 
            // lblPrice
            // 
            this.lblPrice.Location = new System.Drawing.Point(4, 36);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(50, 20);
            this.lblPrice.Text = "委託價";
            // 
            // txtPrice
            // 
            this.txtPrice.Location = new System.Drawing.Point(56, 34);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new System.Drawing.Size(80, 22);
            this.txtPrice.TabIndex = 3;
            this.txtPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblQty
            // 
            this.lblQty.Location = new System.Drawing.Point(144, 36);
            this.lblQty.Name = "lblQty";
            this.lblQty.Size = new System.Drawing.Size(36, 20);
            this.lblQty.Text = "口數";
            // 
            // txtQty
            // 
            this.txtQty.Location = new System.Drawing.Point(182, 34);
            this.txtQty.MaxLength = 3;
            this.txtQty.Name = "txtQty";
            this.txtQty.Size = new System.Drawing.Size(50, 22);
            this.txtQty.TabIndex = 4;
            this.txtQty.Text = "1";
            this.txtQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // comOpenClose
            // 
            this.comOpenClose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comOpenClose.Location = new System.Drawing.Point(240, 34);
            this.comOpenClose.Name = "comOpenClose";
            this.comOpenClose.Size = new System.Drawing.Size(80, 20);
            this.comOpenClose.TabIndex = 5;
            // 
            // panelOrder
            // 
            this.panelOrder.Controls.Add(this.radBuy);
            this.panelOrder.Controls.Add(this.radSell);
            this.panelOrder.Controls.Add(this.chkMarket);
            this.panelOrder.Controls.Add(this.lblPrice);
            this.panelOrder.Controls.Add(this.txtPrice);
            this.panelOrder.Controls.Add(this.lblQty);
            this.panelOrder.Controls.Add(this.txtQty);
            this.panelOrder.Controls.Add(this.comOpenClose);
            this.panelOrder.Location = new System.Drawing.Point(8, 34);
            this.panelOrder.Name = "panelOrder";
            this.panelOrder.Size = new System.Drawing.Size(380, 90);
            this.panelOrder.TabIndex = 3;
            this.panelOrder.Visible = false;
            // 
            // lblSummary
            // 
            this.lblSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSummary.Font = new System.Drawing.Font("新細明體", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.TabIndex = 0;
            // 
            // panelConfirm
            // 
            this.panelConfirm.Controls.Add(this.lblSummary);
            this.panelConfirm.Location = new System.Drawing.Point(8, 34);
            this.panelConfirm.Name = "panelConfirm";
            this.panelConfirm.Size = new System.Drawing.Size(380, 90);
            this.panelConfirm.TabIndex = 4;
            this.panelConfirm.Visible = false;
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(228, 130);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(75, 25);
            this.btnPrev.TabIndex = 5;
            this.btnPrev.Text = "上一步";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(313, 130);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 25);
            this.btnNext.TabIndex = 6;
            this.btnNext.Text = "下一步";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // BRIVATIX7210
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 164);
            this.Controls.Add(this.lblStep);
            this.Controls.Add(this.panelAccount);
            this.Controls.Add(this.panelSymbol);
            this.Controls.Add(this.panelOrder);
            this.Controls.Add(this.panelConfirm);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "BRIVATIX7210";
            this.Text = "[7210] 下單精靈";
            this.Load += new System.EventHandler(this.BRIVATIX7210_Load);
            this.panelAccount.ResumeLayout(false);
            this.panelSymbol.ResumeLayout(false);
            this.panelOrder.ResumeLayout(false);
            this.panelOrder.PerformLayout();
            this.panelConfirm.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblStep;
        private System.Windows.Forms.Panel panelAccount;
        private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private System.Windows.Forms.Panel panelSymbol;
        private BRIVATIX.UserControls.CommoditySelectList commoditySelectList1;
        private System.Windows.Forms.Panel panelOrder;
        private System.Windows.Forms.RadioButton radBuy;
        private System.Windows.Forms.RadioButton radSell;
        private System.Windows.Forms.CheckBox chkMarket;
        private System.Windows.Forms.Label lblPrice;
        private System.Windows.Forms.TextBox txtPrice;
        private System.Windows.Forms.Label lblQty;
        private System.Windows.Forms.TextBox txtQty;
        private System.Windows.Forms.ComboBox comOpenClose;
        private System.Windows.Forms.Panel panelConfirm;
        private System.Windows.Forms.Label lblSummary;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
    }
}
