namespace BRIVATIX
{
    partial class BRIVATIX72272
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
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.simpleOrderUI10 = new BRIVATIX.UISetting.SimpleOrderUI();
            this.simpleOrderUI9 = new BRIVATIX.UISetting.SimpleOrderUI();
            this.simpleOrderUI8 = new BRIVATIX.UISetting.SimpleOrderUI();
            this.simpleOrderUI7 = new BRIVATIX.UISetting.SimpleOrderUI();
            this.simpleOrderUI6 = new BRIVATIX.UISetting.SimpleOrderUI();
            this.simpleOrderUI5 = new BRIVATIX.UISetting.SimpleOrderUI();
            this.simpleOrderUI4 = new BRIVATIX.UISetting.SimpleOrderUI();
            this.simpleOrderUI3 = new BRIVATIX.UISetting.SimpleOrderUI();
            this.simpleOrderUI2 = new BRIVATIX.UISetting.SimpleOrderUI();
            this.simpleOrderUI1 = new BRIVATIX.UISetting.SimpleOrderUI();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.Color.Transparent;
            this.UcGroupAccount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UcGroupAccount.Location = new System.Drawing.Point(0, 3);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(326, 24);
            this.UcGroupAccount.TabIndex = 66;
            // 
            // simpleOrderUI10
            // 
            this.simpleOrderUI10.Location = new System.Drawing.Point(3, 285);
            this.simpleOrderUI10.Name = "simpleOrderUI10";
            this.simpleOrderUI10.Size = new System.Drawing.Size(694, 22);
            this.simpleOrderUI10.TabIndex = 76;
            // 
            // simpleOrderUI9
            // 
            this.simpleOrderUI9.Location = new System.Drawing.Point(3, 257);
            this.simpleOrderUI9.Name = "simpleOrderUI9";
            this.simpleOrderUI9.Size = new System.Drawing.Size(694, 22);
            this.simpleOrderUI9.TabIndex = 75;
            // 
            // simpleOrderUI8
            // 
            this.simpleOrderUI8.Location = new System.Drawing.Point(3, 229);
            this.simpleOrderUI8.Name = "simpleOrderUI8";
            this.simpleOrderUI8.Size = new System.Drawing.Size(694, 22);
            this.simpleOrderUI8.TabIndex = 74;
            // 
            // simpleOrderUI7
            // 
            this.simpleOrderUI7.Location = new System.Drawing.Point(3, 201);
            this.simpleOrderUI7.Name = "simpleOrderUI7";
            this.simpleOrderUI7.Size = new System.Drawing.Size(694, 22);
            this.simpleOrderUI7.TabIndex = 73;
            // 
            // simpleOrderUI6
            // 
            this.simpleOrderUI6.Location = new System.Drawing.Point(3, 173);
            this.simpleOrderUI6.Name = "simpleOrderUI6";
            this.simpleOrderUI6.Size = new System.Drawing.Size(694, 22);
            this.simpleOrderUI6.TabIndex = 72;
            // 
            // simpleOrderUI5
            // 
            this.simpleOrderUI5.Location = new System.Drawing.Point(3, 145);
            this.simpleOrderUI5.Name = "simpleOrderUI5";
            this.simpleOrderUI5.Size = new System.Drawing.Size(694, 22);
            this.simpleOrderUI5.TabIndex = 71;
            // 
            // simpleOrderUI4
            // 
            this.simpleOrderUI4.Location = new System.Drawing.Point(3, 117);
            this.simpleOrderUI4.Name = "simpleOrderUI4";
            this.simpleOrderUI4.Size = new System.Drawing.Size(694, 22);
            this.simpleOrderUI4.TabIndex = 70;
            // 
            // simpleOrderUI3
            // 
            this.simpleOrderUI3.Location = new System.Drawing.Point(3, 89);
            this.simpleOrderUI3.Name = "simpleOrderUI3";
            this.simpleOrderUI3.Size = new System.Drawing.Size(694, 22);
            this.simpleOrderUI3.TabIndex = 69;
            // 
            // simpleOrderUI2
            // 
            this.simpleOrderUI2.Location = new System.Drawing.Point(3, 61);
            this.simpleOrderUI2.Name = "simpleOrderUI2";
            this.simpleOrderUI2.Size = new System.Drawing.Size(694, 22);
            this.simpleOrderUI2.TabIndex = 68;
            // 
            // simpleOrderUI1
            // 
            this.simpleOrderUI1.Location = new System.Drawing.Point(3, 33);
            this.simpleOrderUI1.Name = "simpleOrderUI1";
            this.simpleOrderUI1.Size = new System.Drawing.Size(694, 22);
            this.simpleOrderUI1.TabIndex = 67;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(576, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 78;
            this.label2.Text = "口數";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(526, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 77;
            this.label1.Text = "價格";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label7.ForeColor = System.Drawing.Color.Crimson;
            this.label7.Location = new System.Drawing.Point(342, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(284, 12);
            this.label7.TabIndex = 100;
            this.label7.Text = "※ 綜合帳戶請務必選擇開平倉設定，以利後續操作。";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(610, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 101;
            this.label3.Text = "開平倉";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(650, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 101;
            this.label4.Text = "策略組合";
            // 
            // BRIVATIX72272
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.UcGroupAccount);
            this.Controls.Add(this.simpleOrderUI10);
            this.Controls.Add(this.simpleOrderUI9);
            this.Controls.Add(this.simpleOrderUI8);
            this.Controls.Add(this.simpleOrderUI7);
            this.Controls.Add(this.simpleOrderUI6);
            this.Controls.Add(this.simpleOrderUI5);
            this.Controls.Add(this.simpleOrderUI4);
            this.Controls.Add(this.simpleOrderUI3);
            this.Controls.Add(this.simpleOrderUI2);
            this.Controls.Add(this.simpleOrderUI1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "BRIVATIX72272";
            this.Size = new System.Drawing.Size(660, 312);
            this.Load += new System.EventHandler(this.BRIVATIX72272_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        public BRIVATIX.UISetting.SimpleOrderUI simpleOrderUI10;
        public BRIVATIX.UISetting.SimpleOrderUI simpleOrderUI9;
        public BRIVATIX.UISetting.SimpleOrderUI simpleOrderUI8;
        public BRIVATIX.UISetting.SimpleOrderUI simpleOrderUI7;
        public BRIVATIX.UISetting.SimpleOrderUI simpleOrderUI6;
        public BRIVATIX.UISetting.SimpleOrderUI simpleOrderUI5;
        public BRIVATIX.UISetting.SimpleOrderUI simpleOrderUI4;
        public BRIVATIX.UISetting.SimpleOrderUI simpleOrderUI3;
        public BRIVATIX.UISetting.SimpleOrderUI simpleOrderUI2;
        public BRIVATIX.UISetting.SimpleOrderUI simpleOrderUI1;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label label1;
        public System.Collections.Generic.List<UISetting.SimpleOrderUI> orderInfoList = new System.Collections.Generic.List<BRIVATIX.UISetting.SimpleOrderUI>();
        public System.Windows.Forms.Label label7;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label label4;

        #endregion
    }
}
