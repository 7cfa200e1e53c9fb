namespace BRIVATIX
{
    partial class BRIVATIX72273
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
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxParticipant_fcm_id = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbxfcm_id = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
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
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(505, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 91;
            this.label2.Text = "口數";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(465, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 90;
            this.label1.Text = "價格";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 93;
            this.label3.Text = "參與期貨商";
            // 
            // tbxParticipant_fcm_id
            // 
            this.tbxParticipant_fcm_id.Location = new System.Drawing.Point(84, 41);
            this.tbxParticipant_fcm_id.Name = "tbxParticipant_fcm_id";
            this.tbxParticipant_fcm_id.Size = new System.Drawing.Size(363, 22);
            this.tbxParticipant_fcm_id.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(500, 368);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "申請";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(459, 45);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(125, 12);
            this.label4.TabIndex = 95;
            this.label4.Text = "最多4個參與商以,分開 ";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 96;
            this.label5.Text = "發起期貨商";
            // 
            // tbxfcm_id
            // 
            this.tbxfcm_id.Location = new System.Drawing.Point(83, 6);
            this.tbxfcm_id.Name = "tbxfcm_id";
            this.tbxfcm_id.Size = new System.Drawing.Size(121, 22);
            this.tbxfcm_id.TabIndex = 0;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(210, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(61, 12);
            this.label6.TabIndex = 98;
            this.label6.Text = "ex F021919";
            // 
            // simpleOrderUI10
            // 
            this.simpleOrderUI10.Location = new System.Drawing.Point(12, 337);
            this.simpleOrderUI10.Name = "simpleOrderUI10";
            this.simpleOrderUI10.Size = new System.Drawing.Size(608, 22);
            this.simpleOrderUI10.TabIndex = 11;
            // 
            // simpleOrderUI9
            // 
            this.simpleOrderUI9.Location = new System.Drawing.Point(12, 309);
            this.simpleOrderUI9.Name = "simpleOrderUI9";
            this.simpleOrderUI9.Size = new System.Drawing.Size(608, 22);
            this.simpleOrderUI9.TabIndex = 10;
            // 
            // simpleOrderUI8
            // 
            this.simpleOrderUI8.Location = new System.Drawing.Point(12, 281);
            this.simpleOrderUI8.Name = "simpleOrderUI8";
            this.simpleOrderUI8.Size = new System.Drawing.Size(608, 22);
            this.simpleOrderUI8.TabIndex = 9;
            // 
            // simpleOrderUI7
            // 
            this.simpleOrderUI7.Location = new System.Drawing.Point(12, 253);
            this.simpleOrderUI7.Name = "simpleOrderUI7";
            this.simpleOrderUI7.Size = new System.Drawing.Size(608, 22);
            this.simpleOrderUI7.TabIndex = 8;
            // 
            // simpleOrderUI6
            // 
            this.simpleOrderUI6.Location = new System.Drawing.Point(12, 225);
            this.simpleOrderUI6.Name = "simpleOrderUI6";
            this.simpleOrderUI6.Size = new System.Drawing.Size(608, 22);
            this.simpleOrderUI6.TabIndex = 7;
            // 
            // simpleOrderUI5
            // 
            this.simpleOrderUI5.Location = new System.Drawing.Point(12, 197);
            this.simpleOrderUI5.Name = "simpleOrderUI5";
            this.simpleOrderUI5.Size = new System.Drawing.Size(608, 22);
            this.simpleOrderUI5.TabIndex = 6;
            // 
            // simpleOrderUI4
            // 
            this.simpleOrderUI4.Location = new System.Drawing.Point(12, 169);
            this.simpleOrderUI4.Name = "simpleOrderUI4";
            this.simpleOrderUI4.Size = new System.Drawing.Size(608, 22);
            this.simpleOrderUI4.TabIndex = 5;
            // 
            // simpleOrderUI3
            // 
            this.simpleOrderUI3.Location = new System.Drawing.Point(12, 141);
            this.simpleOrderUI3.Name = "simpleOrderUI3";
            this.simpleOrderUI3.Size = new System.Drawing.Size(608, 22);
            this.simpleOrderUI3.TabIndex = 4;
            // 
            // simpleOrderUI2
            // 
            this.simpleOrderUI2.Location = new System.Drawing.Point(12, 113);
            this.simpleOrderUI2.Name = "simpleOrderUI2";
            this.simpleOrderUI2.Size = new System.Drawing.Size(608, 22);
            this.simpleOrderUI2.TabIndex = 3;
            // 
            // simpleOrderUI1
            // 
            this.simpleOrderUI1.Location = new System.Drawing.Point(12, 85);
            this.simpleOrderUI1.Name = "simpleOrderUI1";
            this.simpleOrderUI1.Size = new System.Drawing.Size(608, 22);
            this.simpleOrderUI1.TabIndex = 2;
            // 
            // BRIVATIX72273
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(586, 401);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbxfcm_id);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbxParticipant_fcm_id);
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
            this.Name = "BRIVATIX72273";
            this.Text = "BRIVATIX72273";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.BRIVATIX72273_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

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
        private System.Collections.Generic.List<UISetting.SimpleOrderUI> orderInfoList = new System.Collections.Generic.List<BRIVATIX.UISetting.SimpleOrderUI>();
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbxParticipant_fcm_id;
        private System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbxfcm_id;
        public System.Windows.Forms.Label label6;


        #endregion
    }
}
