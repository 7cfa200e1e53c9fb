namespace BRIVATIX
{
    partial class BRIVATIX7225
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSetting = new System.Windows.Forms.Button();
            this.C5 = new BRIVATIX.UserControls.OrderBar.MiniTradeBar();
            this.C4 = new BRIVATIX.UserControls.OrderBar.MiniTradeBar();
            this.C2 = new BRIVATIX.UserControls.OrderBar.MiniTradeBar();
            this.C1 = new BRIVATIX.UserControls.OrderBar.MiniTradeBar();
            this.C3 = new BRIVATIX.UserControls.OrderBar.MiniTradeBar();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Controls.Add(this.btnSetting, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.C5, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.C4, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.C2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.C1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.C3, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1015, 437);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.tableLayoutPanel1.SetColumnSpan(this.btnSetting, 5);
            this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(995, 0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 21);
            this.btnSetting.TabIndex = 73;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // C5
            // 
            this.C5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.C5.Location = new System.Drawing.Point(812, 21);
            this.C5.Margin = new System.Windows.Forms.Padding(0);
            this.C5.Name = "C5";
            this.C5.Size = new System.Drawing.Size(203, 437);
            this.C5.TabIndex = 4;
            // 
            // C4
            // 
            this.C4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.C4.Location = new System.Drawing.Point(609, 21);
            this.C4.Margin = new System.Windows.Forms.Padding(0);
            this.C4.Name = "C4";
            this.C4.Size = new System.Drawing.Size(203, 437);
            this.C4.TabIndex = 3;
            // 
            // C2
            // 
            this.C2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.C2.Location = new System.Drawing.Point(203, 21);
            this.C2.Margin = new System.Windows.Forms.Padding(0);
            this.C2.Name = "C2";
            this.C2.Size = new System.Drawing.Size(203, 437);
            this.C2.TabIndex = 2;
            // 
            // C1
            // 
            this.C1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.C1.Location = new System.Drawing.Point(0, 21);
            this.C1.Margin = new System.Windows.Forms.Padding(0);
            this.C1.Name = "C1";
            this.C1.Size = new System.Drawing.Size(203, 437);
            this.C1.TabIndex = 1;
            // 
            // C3
            // 
            this.C3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.C3.Location = new System.Drawing.Point(406, 21);
            this.C3.Margin = new System.Windows.Forms.Padding(0);
            this.C3.Name = "C3";
            this.C3.Size = new System.Drawing.Size(203, 437);
            this.C3.TabIndex = 0;
            // 
            // BRIVATIX7225
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1015, 437);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(48, 39);
            this.Name = "BRIVATIX7225";
            this.Text = "BRIVATIX[7225]選擇權群組";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7225_FormClosing);
            this.Load += new System.EventHandler(this.BRIVATIX7225_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private BRIVATIX.UserControls.OrderBar.MiniTradeBar C3;
        private BRIVATIX.UserControls.OrderBar.MiniTradeBar C5;
        private BRIVATIX.UserControls.OrderBar.MiniTradeBar C4;
        private BRIVATIX.UserControls.OrderBar.MiniTradeBar C2;
        private BRIVATIX.UserControls.OrderBar.MiniTradeBar C1;
        private System.Windows.Forms.Button btnSetting;
    }
}
