namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    partial class OrderLimitWizard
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
            this.label2 = new System.Windows.Forms.Label();
            this.btnRun = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.nsQty1 = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.cbxFollowMax = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbnFarthest = new System.Windows.Forms.RadioButton();
            this.rbnOrder = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(9, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 15);
            this.label2.TabIndex = 33;
            // 
            // btnRun
            // 
            this.btnRun.BackColor = System.Drawing.SystemColors.Control;
            this.btnRun.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new System.Drawing.Point(17, 17);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(55, 34);
            this.btnRun.TabIndex = 8;
            this.btnRun.Text = "啟動";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnRun);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(92, 503);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "委託數限制";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.nsQty1);
            this.groupBox3.Controls.Add(this.cbxFollowMax);
            this.groupBox3.Location = new System.Drawing.Point(3, 70);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(86, 130);
            this.groupBox3.TabIndex = 41;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "委託數上限";
            // 
            // nsQty1
            // 
            this.nsQty1.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nsQty1.Location = new System.Drawing.Point(11, 27);
            this.nsQty1.Name = "nsQty1";
            this.nsQty1.Size = new System.Drawing.Size(68, 28);
            this.nsQty1.TabIndex = 34;
            // 
            // cbxFollowMax
            // 
            this.cbxFollowMax.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cbxFollowMax.Location = new System.Drawing.Point(4, 66);
            this.cbxFollowMax.Name = "cbxFollowMax";
            this.cbxFollowMax.Size = new System.Drawing.Size(77, 59);
            this.cbxFollowMax.TabIndex = 35;
            this.cbxFollowMax.Text = "以平倉數\r\n為上限";
            this.cbxFollowMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbxFollowMax.UseVisualStyleBackColor = true;
            this.cbxFollowMax.CheckedChanged += new System.EventHandler(this.cbxFollowMax_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbnFarthest);
            this.groupBox2.Controls.Add(this.rbnOrder);
            this.groupBox2.Location = new System.Drawing.Point(3, 217);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(86, 115);
            this.groupBox2.TabIndex = 40;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "刪除順序";
            // 
            // rbnFarthest
            // 
            this.rbnFarthest.AutoSize = true;
            this.rbnFarthest.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbnFarthest.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbnFarthest.Location = new System.Drawing.Point(15, 26);
            this.rbnFarthest.Name = "rbnFarthest";
            this.rbnFarthest.Size = new System.Drawing.Size(57, 28);
            this.rbnFarthest.TabIndex = 36;
            this.rbnFarthest.TabStop = true;
            this.rbnFarthest.Text = "最遠價格";
            this.rbnFarthest.UseVisualStyleBackColor = true;
            this.rbnFarthest.CheckedChanged += new System.EventHandler(this.rbnFarthest_CheckedChanged);
            // 
            // rbnOrder
            // 
            this.rbnOrder.AutoSize = true;
            this.rbnOrder.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbnOrder.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbnOrder.Location = new System.Drawing.Point(15, 70);
            this.rbnOrder.Name = "rbnOrder";
            this.rbnOrder.Size = new System.Drawing.Size(57, 28);
            this.rbnOrder.TabIndex = 37;
            this.rbnOrder.TabStop = true;
            this.rbnOrder.Text = "委託順序";
            this.rbnOrder.UseVisualStyleBackColor = true;
            this.rbnOrder.CheckedChanged += new System.EventHandler(this.rbnOrder_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(-58, 338);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(201, 12);
            this.label3.TabIndex = 39;
            this.label3.Text = "-------------------------------------------------";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.SystemColors.Control;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(11, 359);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(79, 130);
            this.label11.TabIndex = 38;
            this.label11.Text = "用途：\r\n自動刪除\r\n超出委託數\r\n上限數量\r\n\r\n注意：\r\n行情與網速\r\n影響刪單速度\r\n有機率成交\r\n無法刪單";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-58, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(201, 12);
            this.label1.TabIndex = 26;
            this.label1.Text = "-------------------------------------------------";
            // 
            // OrderLimitWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "OrderLimitWizard";
            this.Size = new System.Drawing.Size(92, 503);
            this.Load += new System.EventHandler(this.OrderLimitWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        public BRIVATIX.UserControls.CustomControls.NumberScroll nsQty1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbxFollowMax;
        private System.Windows.Forms.RadioButton rbnOrder;
        private System.Windows.Forms.RadioButton rbnFarthest;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
