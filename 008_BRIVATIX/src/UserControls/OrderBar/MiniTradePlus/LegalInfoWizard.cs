/*
 * Keeps the bar's 法人資訊 setting in step with its on-screen controls and refreshes the lot counts
 * once a second. Init must run before anything is shown or counted, because every handler and the
 * timer do nothing until it has set the shared setting. The counts are written into the setting as
 * well as the labels. The setting holds a reference back to this control until it is disposed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    /// <summary>
    /// 法人資訊: the remark the bar's orders carry (LegalInfoSetting.Text) and, for the bar's
    /// symbol and account, the resting buy/sell lots and the open buy/sell lots.
    /// </summary>
    public class LegalInfoWizard : UserControl
    {
        /// <summary>
        /// Shared with the bar; written by the check box, text box, resize and timer.
        /// </summary>
        LegalInfoSetting s;
        TMessagePacket packet;
        /// <summary>
        /// Ladder table and position view supplied by Init and read again on each tick.
        /// </summary>
        DataTable dtOwnBidAsk;
        DataView dvOIReport;

        private IContainer components = null;
        private CheckBox cbxUse;
        private TextBox txtText;
        private Label lblBuy;
        private Label lblSell;
        private Timer timer1;

        public LegalInfoWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fields are assigned before ShowCount and the timer start, because both read them.
        /// Setting the check box and text fires their handlers, which only write the same values
        /// back into the setting.
        /// </summary>
        public void Init(LegalInfoSetting setting, TMessagePacket iptPacket, DataTable iptDtOwnBidAsk, DataView iptDvOIReport)
        {
            s = setting;
            packet = iptPacket;
            dtOwnBidAsk = iptDtOwnBidAsk;
            dvOIReport = iptDvOIReport;
            // Registers this control as the setting's UI; Dispose removes it.
            s.UIFrom = this;
            cbxUse.Checked = s.isUse;
            txtText.Text = s.Text;
            ShowCount();
            timer1.Start();
        }

        private void cbxUse_CheckedChanged(object sender, EventArgs e)
        {
            if (s != null) s.isUse = cbxUse.Checked;
        }

        private void txtText_TextChanged(object sender, EventArgs e)
        {
            if (s != null) s.Text = txtText.Text;
        }

        private void LegalInfoWizard_Resize(object sender, EventArgs e)
        {
            // Size is saved only in the normal window state, so a minimized or maximized size
            // never replaces the saved one.
            if (s != null && this.ParentForm != null && this.ParentForm.WindowState == FormWindowState.Normal)
            {
                s.H = this.ParentForm.Height;
                s.W = this.ParentForm.Width;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            ShowCount();
        }

        /// <summary>Resting lots come from row 0 of the bar's ladder, open lots from its position view.</summary>
        private void ShowCount()
        {
            if (s == null)
                return;
            try
            {
                // When the ladder has no rows, the resting counts keep their previous values while
                // the open counts are still recalculated.
                if (dtOwnBidAsk != null && dtOwnBidAsk.Rows.Count > 0)
                {
                    s.BOrderCount = lib.ConvertSafe<int>(dtOwnBidAsk.Rows[0]["OwnBid"]);
                    s.SOrderCount = lib.ConvertSafe<int>(dtOwnBidAsk.Rows[0]["OwnAsk"]);
                }
                int b = 0, sl = 0;
                if (dvOIReport != null)
                {
                    foreach (DataRowView drv in dvOIReport)
                    {
                        // Rows whose BS is neither "B" nor "S" are skipped. For example, rows B 2,
                        // B 1 and S 3 give 在倉 3 on each side.
                        if (drv["BS"].ToString() == "B") b += lib.ConvertSafe<int>(drv["Lots"]);
                        else if (drv["BS"].ToString() == "S") sl += lib.ConvertSafe<int>(drv["Lots"]);
                    }
                }
                s.BTraderCount = b;
                s.STraderCount = sl;
                lblBuy.Text = "買 委託:" + s.BOrderCount + " 在倉:" + s.BTraderCount;
                lblSell.Text = "賣 委託:" + s.SOrderCount + " 在倉:" + s.STraderCount;
            }
            catch (Exception ex)
            {
                // On failure the labels keep their last text.
                Logger.TraceLog("LegalInfoWizard " + ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer1.Stop();
                // Cleared only if no other control has registered itself since.
                if (s != null && s.UIFrom == this)
                    s.UIFrom = null;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Fill text box is added first, so the Top-docked controls added after it take their
        /// strips first. From the top down the stack is the check box, the buy line, the sell line,
        /// then the text box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.cbxUse = new CheckBox();
            this.txtText = new TextBox();
            this.lblBuy = new Label();
            this.lblSell = new Label();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            this.cbxUse.Dock = DockStyle.Top;
            this.cbxUse.Text = "使用法人資訊";
            this.cbxUse.CheckedChanged += new EventHandler(this.cbxUse_CheckedChanged);
            this.lblBuy.Dock = DockStyle.Top;
            this.lblBuy.ForeColor = Color.Red;
            this.lblBuy.Height = 18;
            this.lblSell.Dock = DockStyle.Top;
            this.lblSell.ForeColor = Color.Green;
            this.lblSell.Height = 18;
            this.txtText.Dock = DockStyle.Fill;
            this.txtText.Multiline = true;
            this.txtText.TextChanged += new EventHandler(this.txtText_TextChanged);
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.txtText);
            this.Controls.Add(this.lblSell);
            this.Controls.Add(this.lblBuy);
            this.Controls.Add(this.cbxUse);
            this.Name = "LegalInfoWizard";
            this.Size = new Size(200, 160);
            this.Resize += new EventHandler(this.LegalInfoWizard_Resize);
            this.ResumeLayout(false);
        }
    }
}
