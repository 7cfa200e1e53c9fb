namespace BRIVATIX
{
    partial class BRIVATIX7312
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該公開 Disposal 則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.accoutCommoditySelect1 = new BRIVATIX.UserControls.AccoutCommoditySelect();
            this.openInterestProfit1 = new BRIVATIX.UserControls.OpenInterestProfit();
            this.btnAccount = new System.Windows.Forms.Button();
            this.infoAvgPrice1 = new BRIVATIX.UserControls.InfoBar.InfoAvgPrice();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.SuspendLayout();
            // 
            // accoutCommoditySelect1
            // 
            this.accoutCommoditySelect1.Dock = System.Windows.Forms.DockStyle.Top;
            this.accoutCommoditySelect1.Location = new System.Drawing.Point(0, 0);
            this.accoutCommoditySelect1.Name = "accoutCommoditySelect1";
            this.accoutCommoditySelect1.Size = new System.Drawing.Size(235, 43);
            this.accoutCommoditySelect1.TabIndex = 0;
            // 
            // openInterestProfit1
            // 
            this.openInterestProfit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.openInterestProfit1.Location = new System.Drawing.Point(0, 59);
            this.openInterestProfit1.Name = "openInterestProfit1";
            this.openInterestProfit1.Size = new System.Drawing.Size(235, 125);
            this.openInterestProfit1.TabIndex = 1;
            // 
            // btnAccount
            // 
            this.btnAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAccount.BackColor = System.Drawing.Color.Gold;
            this.btnAccount.Location = new System.Drawing.Point(223, 0);
            this.btnAccount.Name = "btnAccount";
            this.btnAccount.Size = new System.Drawing.Size(12, 11);
            this.btnAccount.TabIndex = 13;
            this.btnAccount.UseVisualStyleBackColor = false;
            this.btnAccount.Click += new System.EventHandler(this.btnAccount_Click);
            // 
            // infoAvgPrice1
            // 
            this.infoAvgPrice1.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoAvgPrice1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.infoAvgPrice1.Location = new System.Drawing.Point(0, 43);
            this.infoAvgPrice1.Margin = new System.Windows.Forms.Padding(0);
            this.infoAvgPrice1.Name = "infoAvgPrice1";
            this.infoAvgPrice1.Size = new System.Drawing.Size(235, 16);
            this.infoAvgPrice1.TabIndex = 14;
            // 
            // BRIVATIX7312
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(235, 184);
            this.Controls.Add(this.btnAccount);
            this.Controls.Add(this.openInterestProfit1);
            this.Controls.Add(this.infoAvgPrice1);
            this.Controls.Add(this.accoutCommoditySelect1);
            this.Name = "BRIVATIX7312";
            this.Text = "BRIVATIX[7312]簡易在倉";
            this.Load += new System.EventHandler(this.BRIVATIX7312_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7312_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private UserControls.AccoutCommoditySelect accoutCommoditySelect1;
        private UserControls.OpenInterestProfit openInterestProfit1;
        private System.Windows.Forms.Button btnAccount;
        private BRIVATIX.UserControls.InfoBar.InfoAvgPrice infoAvgPrice1;
    }
}
