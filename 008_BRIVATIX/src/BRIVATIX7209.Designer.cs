namespace BRIVATIX
{
    partial class BRIVATIX7209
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
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.picSetSymbol = new System.Windows.Forms.Button();
            this.lblSymbol = new System.Windows.Forms.Label();
            this.radBuy = new System.Windows.Forms.RadioButton();
            this.radSell = new System.Windows.Forms.RadioButton();
            this.lblPrice = new System.Windows.Forms.Label();
            this.txtPrice = new System.Windows.Forms.TextBox();
            this.lblQty = new System.Windows.Forms.Label();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.comROD = new System.Windows.Forms.ComboBox();
            this.btnGO = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.Location = new System.Drawing.Point(8, 8);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(300, 24);
            this.UcGroupAccount.TabIndex = 0;
            // 
            // picSetSymbol
            // 
            this.picSetSymbol.Location = new System.Drawing.Point(8, 38);
            this.picSetSymbol.Name = "picSetSymbol";
            this.picSetSymbol.Size = new System.Drawing.Size(50, 23);
            this.picSetSymbol.TabIndex = 1;
            this.picSetSymbol.Text = "商品";
            this.picSetSymbol.UseVisualStyleBackColor = true;
            this.picSetSymbol.Click += new System.EventHandler(this.picSetSymbol_Click);
            // 
            // lblSymbol
            // 
            this.lblSymbol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSymbol.Location = new System.Drawing.Point(64, 38);
            this.lblSymbol.Name = "lblSymbol";
            this.lblSymbol.Size = new System.Drawing.Size(244, 23);
            this.lblSymbol.TabIndex = 2;
            this.lblSymbol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // radBuy
            // 
            this.radBuy.Checked = true;
            this.radBuy.ForeColor = System.Drawing.Color.Red;
            this.radBuy.Location = new System.Drawing.Point(8, 68);
            this.radBuy.Name = "radBuy";
            this.radBuy.Size = new System.Drawing.Size(50, 22);
            this.radBuy.TabIndex = 3;
            this.radBuy.TabStop = true;
            this.radBuy.Text = "買";
            this.radBuy.CheckedChanged += new System.EventHandler(this.radBuySell_CheckedChanged);
            // 
            // radSell
            // 
            this.radSell.ForeColor = System.Drawing.Color.Green;
            this.radSell.Location = new System.Drawing.Point(64, 68);
            this.radSell.Name = "radSell";
            this.radSell.Size = new System.Drawing.Size(50, 22);
            this.radSell.TabIndex = 4;
            this.radSell.Text = "賣";
            this.radSell.CheckedChanged += new System.EventHandler(this.radBuySell_CheckedChanged);
            // 
            // lblPrice
            // 
            this.lblPrice.Location = new System.Drawing.Point(120, 70);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(50, 20);
            this.lblPrice.Text = "價差";
            // 
            // txtPrice
            // 
            this.txtPrice.Location = new System.Drawing.Point(172, 68);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new System.Drawing.Size(70, 22);
            this.txtPrice.TabIndex = 5;
            this.txtPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblQty
            // 
            this.lblQty.Location = new System.Drawing.Point(120, 98);
            this.lblQty.Name = "lblQty";
            this.lblQty.Size = new System.Drawing.Size(50, 20);
            this.lblQty.Text = "口數";
            // 
            // txtQty
            // 
            this.txtQty.Location = new System.Drawing.Point(172, 96);
            this.txtQty.MaxLength = 3;
            this.txtQty.Name = "txtQty";
            this.txtQty.Size = new System.Drawing.Size(70, 22);
            this.txtQty.TabIndex = 6;
            this.txtQty.Text = "1";
            this.txtQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQty.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txtQty_MouseUp);
            // 
            // comROD
            // 
            this.comROD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comROD.Items.AddRange(new object[] { "ROD", "IOC", "FOK" });
            this.comROD.Location = new System.Drawing.Point(8, 96);
            this.comROD.Name = "comROD";
            this.comROD.Size = new System.Drawing.Size(60, 20);
            this.comROD.TabIndex = 7;
            // 
            // btnGO
            // 
            this.btnGO.Location = new System.Drawing.Point(248, 68);
            this.btnGO.Name = "btnGO";
            this.btnGO.Size = new System.Drawing.Size(60, 50);
            this.btnGO.TabIndex = 8;
            this.btnGO.Text = "下單";
            this.btnGO.UseVisualStyleBackColor = true;
            this.btnGO.Click += new System.EventHandler(this.btnGO_Click);
            // 
            // BRIVATIX7209
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 128);
            this.Controls.Add(this.UcGroupAccount);
            this.Controls.Add(this.picSetSymbol);
            this.Controls.Add(this.lblSymbol);
            this.Controls.Add(this.radBuy);
            this.Controls.Add(this.radSell);
            this.Controls.Add(this.lblPrice);
            this.Controls.Add(this.txtPrice);
            this.Controls.Add(this.lblQty);
            this.Controls.Add(this.txtQty);
            this.Controls.Add(this.comROD);
            this.Controls.Add(this.btnGO);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "BRIVATIX7209";
            this.Text = "[7209] 跨月單";
            this.Load += new System.EventHandler(this.BRIVATIX7209_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private System.Windows.Forms.Button picSetSymbol;
        private System.Windows.Forms.Label lblSymbol;
        private System.Windows.Forms.RadioButton radBuy;
        private System.Windows.Forms.RadioButton radSell;
        private System.Windows.Forms.Label lblPrice;
        private System.Windows.Forms.TextBox txtPrice;
        private System.Windows.Forms.Label lblQty;
        private System.Windows.Forms.TextBox txtQty;
        private System.Windows.Forms.ComboBox comROD;
        private System.Windows.Forms.Button btnGO;
    }
}
