/*
 * Turns quote mode on and off for the bar and keeps the quote spread and two quote options in the
 * shared setting. The button's flat style holds the on/off state: starting sets QuoteRun and the
 * QUO time-in-force, and stopping restores ROD. Load passes the spread text box itself to the
 * setting as QuoteDiff, so the bar can read it live, and restores the saved spread and options.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Order;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    /// <summary>
    /// 報價精靈: while running, a price click sends a two-sided quote (QUO) whose other side lies
    /// the quote spread away; the bar's SendOrder picks the spread band.
    /// </summary>
    public class QuoteWizard : UserControl
    {
        WizardSetting s;

        private IContainer components = null;
        private GroupBox groupBox1;
        public BRIVATIX.UserControls.CustomControls.NumberScroll nsDiff;
        private Label label2;
        private Button btnRun;
        private CheckBox cbx不足20口;
        private CheckBox cbx全部成交刪單;

        public QuoteWizard(WizardSetting setting)
        {
            InitializeComponent();
            s = setting;
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["QuoteWizard"] = "1";

            // The Standard flat style means stopped. The state is read from the button, not from
            // s.QuoteRun.
            if (btnRun.FlatStyle == FlatStyle.Standard)
            {
                btnRun.Text = "停用";
                btnRun.FlatStyle = FlatStyle.Popup;
                this.BackColor = Color.Orange;
                s.QuoteRun = true;
                // Every order the bar sends while running uses QUO. Stopping sets ROD back for
                // later orders.
                s.TmInForce = YOrder.TmInForceEnum.QUO;
            }
            else
            {
                btnRun.Text = "啟動";
                btnRun.FlatStyle = FlatStyle.Standard;
                this.BackColor = SystemColors.Control;
                s.QuoteRun = false;
                s.TmInForce = YOrder.TmInForceEnum.ROD;
            }
        }

        private void QuoteWizard_Load(object sender, EventArgs e)
        {
            // Attached before the saved spread is loaded, so loading it writes the same text back
            // to QuoteTick.
            nsDiff.txtQty.TextChanged += new EventHandler(txtDiff_TextChanged);

            // A wizard reopened while quoting shows as running. The time-in-force is left as it
            // is.
            if (s.QuoteRun)
            {
                btnRun.Text = "停用";
                btnRun.FlatStyle = FlatStyle.Popup;
                this.BackColor = Color.Orange;
            }
            // The spread cannot be scrolled below one.
            nsDiff.scrollBarQty.Minimum = 1;
            s.QuoteDiff = nsDiff.txtQty;
            nsDiff.txtQty.Text = s.QuoteTick;
            cbx不足20口.Checked = s.IsQuote不足20口切換為一般單;
            cbx全部成交刪單.Checked = s.IsQuote一邊全部成交即刪單;
            // Attached after the saved states are applied, so loading does not fire them.
            cbx不足20口.CheckedChanged += new EventHandler(cbx_CheckedChanged);
            cbx全部成交刪單.CheckedChanged += new EventHandler(cbx_CheckedChanged);
        }

        private void txtDiff_TextChanged(object sender, EventArgs e)
        {
            s.QuoteTick = nsDiff.txtQty.Text;
        }

        private void cbx_CheckedChanged(object sender, EventArgs e)
        {
            // Both options are re-read whichever box changed.
            s.IsQuote不足20口切換為一般單 = cbx不足20口.Checked;
            s.IsQuote一邊全部成交即刪單 = cbx全部成交刪單.Checked;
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
            this.cbx不足20口 = new CheckBox();
            this.cbx全部成交刪單 = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.btnRun.Font = new Font("新細明體", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new Point(6, 17);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(50, 34);
            this.btnRun.Text = "啟動";
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(62, 27);
            this.label2.Text = "價差";
            this.nsDiff.Location = new Point(96, 22);
            this.nsDiff.Name = "nsDiff";
            this.nsDiff.Size = new Size(60, 24);
            this.cbx不足20口.Location = new Point(6, 56);
            this.cbx不足20口.Size = new Size(160, 18);
            this.cbx不足20口.Text = "不足20口改一般單";
            this.cbx全部成交刪單.Location = new Point(6, 76);
            this.cbx全部成交刪單.Size = new Size(160, 18);
            this.cbx全部成交刪單.Text = "一邊全部成交即刪單";
            this.groupBox1.Controls.AddRange(new Control[] { this.btnRun, this.label2, this.nsDiff, this.cbx不足20口, this.cbx全部成交刪單 });
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "報價";
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "QuoteWizard";
            this.Size = new Size(170, 100);
            this.Load += new EventHandler(this.QuoteWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
