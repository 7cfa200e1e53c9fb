/*
 * Panel that switches a WizardSetting's BeQuoteRun flag on and off and keeps its spread value in
 * step with a NumberScroll. The button's FlatStyle holds the on/off state, and the load handler
 * restores that look from the saved flag. The spread text box is handed to the setting as
 * QuoteDiff, and every edit to it is copied into BeQuoteTick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Order;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    public class BeQuoteWizard : UserControl
    {
        WizardSetting s;

        private IContainer components = null;
        private GroupBox groupBox1;
        public BRIVATIX.UserControls.CustomControls.NumberScroll nsDiff;
        private Label label2;
        private Button btnRun;
        private Label label1;

        public BeQuoteWizard(WizardSetting setting)
        {
            InitializeComponent();
            s = setting;
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["BeQuoteWizard"] = "1";

            // FlatStyle is the on/off state, so the caption, style, colour and flag must change
            // together or the next click reads the wrong state.
            if (btnRun.FlatStyle == FlatStyle.Standard)
            {
                btnRun.Text = "停用";
                btnRun.FlatStyle = FlatStyle.Popup;
                this.BackColor = Color.Orange;
                s.BeQuoteRun = true;
            }
            else
            {
                btnRun.Text = "啟動";
                btnRun.FlatStyle = FlatStyle.Standard;
                this.BackColor = SystemColors.Control;
                s.BeQuoteRun = false;
            }

            // Time-in-force is set to ROD on every click, whichever way the toggle went.
            s.TmInForce = YOrder.TmInForceEnum.ROD;
        }

        private void QuoteWizard_Load(object sender, EventArgs e)
        {
            // The handler is attached before Text is set below, so loading the saved BeQuoteTick
            // raises TextChanged and writes the same value back.
            nsDiff.txtQty.TextChanged += new EventHandler(txtDiff_TextChanged);

            if (s.BeQuoteRun)
            {
                btnRun.Text = "停用";
                btnRun.FlatStyle = FlatStyle.Popup;
                this.BackColor = Color.Orange;
            }
            nsDiff.scrollBarQty.Minimum = 1;
            s.QuoteDiff = nsDiff.txtQty;
            nsDiff.txtQty.Text = s.BeQuoteTick;
        }

        private void txtDiff_TextChanged(object sender, EventArgs e)
        {
            s.BeQuoteTick = nsDiff.txtQty.Text;
        }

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
            this.groupBox1 = new GroupBox();
            this.nsDiff = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.label2 = new Label();
            this.btnRun = new Button();
            this.label1 = new Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nsDiff);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnRun);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(60, 118);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "準造市";
            // 
            // nsDiff
            // 
            this.nsDiff.Font = new Font("新細明體", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.nsDiff.Location = new Point(2, 83);
            this.nsDiff.Name = "nsDiff";
            this.nsDiff.Size = new Size(55, 28);
            this.nsDiff.TabIndex = 34;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(12, 66);
            this.label2.Name = "label2";
            this.label2.Size = new Size(31, 15);
            this.label2.TabIndex = 33;
            this.label2.Text = "價差";
            // 
            // btnRun
            // 
            this.btnRun.BackColor = SystemColors.Control;
            this.btnRun.Font = new Font("新細明體", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new Point(6, 17);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(50, 34);
            this.btnRun.TabIndex = 8;
            this.btnRun.Text = "啟動";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(-6, 53);
            this.label1.Name = "label1";
            this.label1.Size = new Size(201, 12);
            this.label1.TabIndex = 26;
            this.label1.Text = "-------------------------------------------------";
            // 
            // BeQuoteWizard
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "BeQuoteWizard";
            this.Size = new Size(60, 118);
            this.Load += new EventHandler(this.QuoteWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
