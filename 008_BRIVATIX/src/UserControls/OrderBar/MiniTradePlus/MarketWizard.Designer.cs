namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    partial class MarketWizard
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nsTick = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.rbnTick = new System.Windows.Forms.RadioButton();
            this.rbnMarket = new System.Windows.Forms.RadioButton();
            this.btnSellMarket = new System.Windows.Forms.Button();
            this.btnBuyMarket = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nsTick);
            this.groupBox1.Controls.Add(this.rbnTick);
            this.groupBox1.Controls.Add(this.rbnMarket);
            this.groupBox1.Controls.Add(this.btnSellMarket);
            this.groupBox1.Controls.Add(this.btnBuyMarket);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(60, 219);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "市價";
            // 
            // nsTick
            // 
            this.nsTick.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nsTick.Location = new System.Drawing.Point(1, 187);
            this.nsTick.Name = "nsTick";
            this.nsTick.Size = new System.Drawing.Size(60, 30);
            this.nsTick.TabIndex = 23;
            // 
            // rbnTick
            // 
            this.rbnTick.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbnTick.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbnTick.Location = new System.Drawing.Point(-1, 156);
            this.rbnTick.Name = "rbnTick";
            this.rbnTick.Size = new System.Drawing.Size(53, 30);
            this.rbnTick.TabIndex = 24;
            this.rbnTick.TabStop = true;
            this.rbnTick.Text = "成交價±";
            this.rbnTick.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbnTick.UseVisualStyleBackColor = true;
            // 
            // rbnMarket
            // 
            this.rbnMarket.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbnMarket.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbnMarket.Location = new System.Drawing.Point(1, 123);
            this.rbnMarket.Name = "rbnMarket";
            this.rbnMarket.Size = new System.Drawing.Size(53, 30);
            this.rbnMarket.TabIndex = 25;
            this.rbnMarket.TabStop = true;
            this.rbnMarket.Text = "市價";
            this.rbnMarket.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbnMarket.UseVisualStyleBackColor = true;
            this.rbnMarket.CheckedChanged += new System.EventHandler(this.rbnMarket_CheckedChanged);
            // 
            // btnSellMarket
            // 
            this.btnSellMarket.BackColor = System.Drawing.SystemColors.Control;
            this.btnSellMarket.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSellMarket.Location = new System.Drawing.Point(5, 21);
            this.btnSellMarket.Name = "btnSellMarket";
            this.btnSellMarket.Size = new System.Drawing.Size(50, 45);
            this.btnSellMarket.TabIndex = 10;
            this.btnSellMarket.Text = "賣";
            this.btnSellMarket.UseVisualStyleBackColor = false;
            this.btnSellMarket.Click += new System.EventHandler(this.btnSellMarket_Click);
            // 
            // btnBuyMarket
            // 
            this.btnBuyMarket.BackColor = System.Drawing.SystemColors.Control;
            this.btnBuyMarket.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnBuyMarket.Location = new System.Drawing.Point(5, 72);
            this.btnBuyMarket.Name = "btnBuyMarket";
            this.btnBuyMarket.Size = new System.Drawing.Size(50, 45);
            this.btnBuyMarket.TabIndex = 9;
            this.btnBuyMarket.Text = "買";
            this.btnBuyMarket.UseVisualStyleBackColor = false;
            this.btnBuyMarket.Click += new System.EventHandler(this.btnBuyMarket_Click);
            // 
            // MarketWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "MarketWizard";
            this.Size = new System.Drawing.Size(60, 219);
            this.Load += new System.EventHandler(this.MarketWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSellMarket;
        private System.Windows.Forms.Button btnBuyMarket;
        private BRIVATIX.UserControls.CustomControls.NumberScroll nsTick;
        private System.Windows.Forms.RadioButton rbnTick;
        private System.Windows.Forms.RadioButton rbnMarket;
    }
}
