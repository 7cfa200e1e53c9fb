namespace BRIVATIX
{
    partial class BRIVATIX7229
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
            this.components = new System.ComponentModel.Container();
            this.panelTop = new System.Windows.Forms.Panel();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.lblCommoditys = new System.Windows.Forms.Label();
            this.m_tbCommoditys = new System.Windows.Forms.TextBox();
            this.m_btnApply = new System.Windows.Forms.Button();
            this.lblTotalLimit = new System.Windows.Forms.Label();
            this.m_tbTotalLimit = new System.Windows.Forms.TextBox();
            this.m_cbStopCheck1 = new System.Windows.Forms.CheckBox();
            this.m_udDiffLimit1 = new System.Windows.Forms.NumericUpDown();
            this.m_cbStopCheck2 = new System.Windows.Forms.CheckBox();
            this.m_udDiffLimit2 = new System.Windows.Forms.NumericUpDown();
            this.m_cbStopCheck3 = new System.Windows.Forms.CheckBox();
            this.m_cbDDE = new System.Windows.Forms.CheckBox();
            this.m_tbDDEFilePath = new System.Windows.Forms.TextBox();
            this.m_btnCancelAll = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_udDiffLimit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_udDiffLimit2)).BeginInit();
            this.SuspendLayout();
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.Location = new System.Drawing.Point(6, 4);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(300, 24);
            this.UcGroupAccount.TabIndex = 0;
            // 
            // lblCommoditys
            // 
            this.lblCommoditys.Location = new System.Drawing.Point(312, 8);
            this.lblCommoditys.Name = "lblCommoditys";
            this.lblCommoditys.Size = new System.Drawing.Size(60, 18);
            this.lblCommoditys.Text = "造市商品";
            // 
            // m_tbCommoditys
            // 
            this.m_tbCommoditys.Location = new System.Drawing.Point(374, 5);
            this.m_tbCommoditys.Name = "m_tbCommoditys";
            this.m_tbCommoditys.Size = new System.Drawing.Size(160, 22);
            this.m_tbCommoditys.TabIndex = 1;
            // 
            // m_btnApply
            // 
            this.m_btnApply.Location = new System.Drawing.Point(538, 4);
            this.m_btnApply.Name = "m_btnApply";
            this.m_btnApply.Size = new System.Drawing.Size(50, 23);
            this.m_btnApply.TabIndex = 2;
            this.m_btnApply.Text = "套用";
            this.m_btnApply.UseVisualStyleBackColor = true;
            this.m_btnApply.Click += new System.EventHandler(this.m_btnApply_Click);
            // 
            // lblTotalLimit
            // 
            this.lblTotalLimit.Location = new System.Drawing.Point(6, 36);
            this.lblTotalLimit.Name = "lblTotalLimit";
            this.lblTotalLimit.Size = new System.Drawing.Size(130, 18);
            this.lblTotalLimit.Text = "今日淨總成交上限(含委託)";
            // 
            // m_tbTotalLimit
            // 
            this.m_tbTotalLimit.Location = new System.Drawing.Point(138, 33);
            this.m_tbTotalLimit.Name = "m_tbTotalLimit";
            this.m_tbTotalLimit.Size = new System.Drawing.Size(60, 22);
            this.m_tbTotalLimit.TabIndex = 3;
            this.m_tbTotalLimit.Text = "0";
            this.m_tbTotalLimit.Validating += new System.ComponentModel.CancelEventHandler(this.m_tbTotalLimit_Validating);
            // 
            // m_cbStopCheck1
            // 
            this.m_cbStopCheck1.Location = new System.Drawing.Point(206, 34);
            this.m_cbStopCheck1.Name = "m_cbStopCheck1";
            this.m_cbStopCheck1.Size = new System.Drawing.Size(150, 20);
            this.m_cbStopCheck1.TabIndex = 4;
            this.m_cbStopCheck1.Text = "核心價與市場均價差(檔)";
            this.m_cbStopCheck1.CheckedChanged += new System.EventHandler(this.m_cbStopCheck_CheckedChanged);
            // 
            // m_udDiffLimit1
            // 
            this.m_udDiffLimit1.Location = new System.Drawing.Point(356, 33);
            this.m_udDiffLimit1.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.m_udDiffLimit1.Name = "m_udDiffLimit1";
            this.m_udDiffLimit1.Size = new System.Drawing.Size(50, 22);
            this.m_udDiffLimit1.TabIndex = 5;
            this.m_udDiffLimit1.ValueChanged += new System.EventHandler(this.m_udDiffLimit_ValueChanged);
            // 
            // m_cbStopCheck2
            // 
            this.m_cbStopCheck2.Location = new System.Drawing.Point(414, 34);
            this.m_cbStopCheck2.Name = "m_cbStopCheck2";
            this.m_cbStopCheck2.Size = new System.Drawing.Size(120, 20);
            this.m_cbStopCheck2.TabIndex = 6;
            this.m_cbStopCheck2.Text = "核心價與成交價差(檔)";
            this.m_cbStopCheck2.CheckedChanged += new System.EventHandler(this.m_cbStopCheck_CheckedChanged);
            // 
            // m_udDiffLimit2
            // 
            this.m_udDiffLimit2.Location = new System.Drawing.Point(536, 33);
            this.m_udDiffLimit2.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.m_udDiffLimit2.Name = "m_udDiffLimit2";
            this.m_udDiffLimit2.Size = new System.Drawing.Size(50, 22);
            this.m_udDiffLimit2.TabIndex = 7;
            this.m_udDiffLimit2.ValueChanged += new System.EventHandler(this.m_udDiffLimit_ValueChanged);
            // 
            // m_cbStopCheck3
            // 
            this.m_cbStopCheck3.Location = new System.Drawing.Point(6, 60);
            this.m_cbStopCheck3.Name = "m_cbStopCheck3";
            this.m_cbStopCheck3.Size = new System.Drawing.Size(200, 20);
            this.m_cbStopCheck3.TabIndex = 8;
            this.m_cbStopCheck3.Text = "買價≧市場賣價或賣價≦市場買價時下撤";
            this.m_cbStopCheck3.CheckedChanged += new System.EventHandler(this.m_cbStopCheck_CheckedChanged);
            // 
            // m_cbDDE
            // 
            this.m_cbDDE.Location = new System.Drawing.Point(214, 60);
            this.m_cbDDE.Name = "m_cbDDE";
            this.m_cbDDE.Size = new System.Drawing.Size(80, 20);
            this.m_cbDDE.TabIndex = 9;
            this.m_cbDDE.Text = "連接DDE";
            this.m_cbDDE.CheckedChanged += new System.EventHandler(this.m_cbDDE_CheckedChanged);
            // 
            // m_tbDDEFilePath
            // 
            this.m_tbDDEFilePath.Location = new System.Drawing.Point(296, 59);
            this.m_tbDDEFilePath.Name = "m_tbDDEFilePath";
            this.m_tbDDEFilePath.Size = new System.Drawing.Size(200, 22);
            this.m_tbDDEFilePath.TabIndex = 10;
            // 
            // m_btnCancelAll
            // 
            this.m_btnCancelAll.ForeColor = System.Drawing.Color.Red;
            this.m_btnCancelAll.Location = new System.Drawing.Point(504, 58);
            this.m_btnCancelAll.Name = "m_btnCancelAll";
            this.m_btnCancelAll.Size = new System.Drawing.Size(84, 24);
            this.m_btnCancelAll.TabIndex = 11;
            this.m_btnCancelAll.Text = "全部取消";
            this.m_btnCancelAll.UseVisualStyleBackColor = true;
            this.m_btnCancelAll.Click += new System.EventHandler(this.m_btnCancelAll_Click);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.UcGroupAccount);
            this.panelTop.Controls.Add(this.lblCommoditys);
            this.panelTop.Controls.Add(this.m_tbCommoditys);
            this.panelTop.Controls.Add(this.m_btnApply);
            this.panelTop.Controls.Add(this.lblTotalLimit);
            this.panelTop.Controls.Add(this.m_tbTotalLimit);
            this.panelTop.Controls.Add(this.m_cbStopCheck1);
            this.panelTop.Controls.Add(this.m_udDiffLimit1);
            this.panelTop.Controls.Add(this.m_cbStopCheck2);
            this.panelTop.Controls.Add(this.m_udDiffLimit2);
            this.panelTop.Controls.Add(this.m_cbStopCheck3);
            this.panelTop.Controls.Add(this.m_cbDDE);
            this.panelTop.Controls.Add(this.m_tbDDEFilePath);
            this.panelTop.Controls.Add(this.m_btnCancelAll);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(600, 88);
            this.panelTop.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 1;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // BRIVATIX7229
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 480);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.panelTop);
            this.Name = "BRIVATIX7229";
            this.Text = "[7229] 簡易造市";
            this.Load += new System.EventHandler(this.BRIVATIX7229_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7229_FormClosing);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_udDiffLimit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_udDiffLimit2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private System.Windows.Forms.Label lblCommoditys;
        private System.Windows.Forms.TextBox m_tbCommoditys;
        private System.Windows.Forms.Button m_btnApply;
        private System.Windows.Forms.Label lblTotalLimit;
        public System.Windows.Forms.TextBox m_tbTotalLimit;
        public System.Windows.Forms.CheckBox m_cbStopCheck1;
        public System.Windows.Forms.NumericUpDown m_udDiffLimit1;
        public System.Windows.Forms.CheckBox m_cbStopCheck2;
        public System.Windows.Forms.NumericUpDown m_udDiffLimit2;
        public System.Windows.Forms.CheckBox m_cbStopCheck3;
        public System.Windows.Forms.CheckBox m_cbDDE;
        private System.Windows.Forms.TextBox m_tbDDEFilePath;
        public System.Windows.Forms.Button m_btnCancelAll;
        public System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Timer timer1;
    }
}
