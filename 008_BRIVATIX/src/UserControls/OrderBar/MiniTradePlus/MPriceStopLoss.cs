/*
 * Opening the control registers it in the shared setting, so the bar can pass it trade prices.
 * Load marks the wizard as open, and closing the parent form clears both the open and armed flags.
 * The run button toggles arming and records the lot count at that moment. Each price recomputes
 * the tick-rounded middle and both stop prices from the day's high and low held in the setting.
 * The signed lot count shown on the bar decides which side is checked and how many lots the
 * closing order carries.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Order;
using BRIVATIX.UserControls.CustomControls;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    /// <summary>
    /// 中價停損 (最高最低價移停損): the stop follows the middle of the day's high and low. Once
    /// armed, a long position is sold when the price falls to the middle less the stop ticks, a
    /// short one bought back when it rises to the middle plus them; the stop then disarms, so it
    /// sends its order once. The bar feeds every trade price through Quote_ItemChanged.
    /// </summary>
    public class MPriceStopLoss : UserControl
    {
        WizardSetting s;

        private IContainer components = null;
        private GroupBox groupBox1;
        private Button btnRun;
        private Label lblHigh;
        private Label lblLow;
        private Label lblMid;
        private Label lblStop;
        private Label label1;
        private NumberScroll nsMidAdjust;
        private Label label2;
        private NumberScroll nsStopAdjust;

        public MPriceStopLoss(WizardSetting setting)
        {
            InitializeComponent();
            s = setting;
            // Registration lets the bar find this instance. The close handler clears it again.
            s.MPStopLoss = this;
        }

        private void MPriceStopLoss_Load(object sender, EventArgs e)
        {
            nsMidAdjust.scrollBarQty.Minimum = 0;
            nsStopAdjust.scrollBarQty.Minimum = 0;
            // The boxes are filled before their TextChanged handlers are attached, so loading the
            // saved values does not fire Adjust_TextChanged.
            nsMidAdjust.txtQty.Text = s.MPSL_中價調整.ToString();
            nsStopAdjust.txtQty.Text = s.MPSL_停損價調整.ToString();
            nsMidAdjust.txtQty.TextChanged += new EventHandler(Adjust_TextChanged);
            nsStopAdjust.txtQty.TextChanged += new EventHandler(Adjust_TextChanged);
            // Marks the wizard as open. Only ParentForm_FormClosed sets it back to false, so it is
            // tied to the parent form's lifetime.
            s.IsRunMPriceStopLoss = true;
            if (this.ParentForm != null)
                this.ParentForm.FormClosed += new FormClosedEventHandler(ParentForm_FormClosed);
            ShowRun();
            ShowPrices();
        }

        private void ParentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            s.IsRunMPriceStopLoss = false;
            s.MPriceStopLossRun = false;
            // Left alone if a newer instance has replaced this one in the setting.
            if (s.MPStopLoss == this)
                s.MPStopLoss = null;
        }

        private void Adjust_TextChanged(object sender, EventArgs e)
        {
            // Both boxes are re-read whichever one changed, and the stop prices on screen are
            // redrawn at once.
            s.MPSL_中價調整 = lib.ConvertSafe<int>(nsMidAdjust.txtQty.Text);
            s.MPSL_停損價調整 = lib.ConvertSafe<int>(nsStopAdjust.txtQty.Text);
            ShowPrices();
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["MPriceStopLoss"] = "1";
            // Takes the current box values before arming, so the stop uses what is on screen.
            Adjust_TextChanged(sender, e);
            s.MPriceStopLossRun = !s.MPriceStopLossRun;
            // Recorded on both arming and disarming, from the bar's position label at that moment.
            s.MPSL_基準口數 = lib.ConvertSafe<int>(s.frm.lblPosition.Text);
            Logger.TraceLog(string.Format("[MPSL]{0} {1} 基準口數:{2}", s.MPriceStopLossRun ? "啟動" : "停用", s.Packet == null ? "" : s.Packet.Symbol, s.MPSL_基準口數));
            ShowRun();
        }

        private bool HasHighLow
        {
            get
            {
                // MinValue and MaxValue serve as "not yet known" marks. Until both the high and
                // low are real prices, nothing is calculated or sent.
                return s.MPSL_當日最高價 != Double.MinValue && s.MPSL_當日最高價 != Double.MaxValue
                    && s.MPSL_當日最低價 != Double.MinValue && s.MPSL_當日最低價 != Double.MaxValue;
            }
        }

        /// <summary>Recomputes the middle and both stop prices from the day's high and low.</summary>
        private void Calculate(double price)
        {
            // The price argument only picks the tick size. The middle always comes from the stored
            // high and low.
            double tick = Formula.getTickPrice(s.Packet, price);
            double mid = (s.MPSL_當日最高價 + s.MPSL_當日最低價) / 2;
            // The middle is rounded to the nearest whole tick, with .5 going to the even tick, and
            // then to 6 decimals to drop floating-point noise. For example, high 17530, low 17481
            // and tick 1 give 17505.5, which becomes 17506. A tick of 0 or less keeps the raw
            // middle.
            s.MPSL_中價 = tick > 0 ? Math.Round(Math.Round(mid / tick) * tick, 6) : mid;
            s.MPSL_調整中價 = s.MPSL_中價;
            // Both adjustments widen the stop by the same number of ticks on each side. With a
            // middle of 17506, 中價調整 2, 停損價調整 3 and tick 1, the long stop is 17501 and the short
            // stop is 17511. If the tick is 0 or less, both stops equal the middle.
            s.MPSL_調整中價_B = Math.Round(s.MPSL_中價 - (s.MPSL_中價調整 + s.MPSL_停損價調整) * tick, 6);
            s.MPSL_調整中價_S = Math.Round(s.MPSL_中價 + (s.MPSL_中價調整 + s.MPSL_停損價調整) * tick, 6);
        }

        /// <summary>A new trade price (called by the bar on every quote while this wizard is open).</summary>
        public void Quote_ItemChanged(double price)
        {
            // A price of 0 is ignored, and so is any price before the day's high and low are
            // known.
            if (s.Packet == null || price == 0 || !HasHighLow)
                return;
            Calculate(price);

            // The sign of the position shown on the bar picks the direction. A flat position sends
            // nothing and leaves the stop armed.
            int position = lib.ConvertSafe<int>(s.frm.lblPosition.Text);
            s.MPSL_即時口數 = position;
            if (s.MPriceStopLossRun && position != 0)
            {
                bool hitLong = position > 0 && price <= s.MPSL_調整中價_B;
                bool hitShort = position < 0 && price >= s.MPSL_調整中價_S;
                if (hitLong || hitShort)
                {
                    // Disarmed first, so later ticks cannot send it again.
                    s.MPriceStopLossRun = false;
                    s.MPSL_side = hitLong ? YOrder.SideEnum.賣 : YOrder.SideEnum.買;
                    s.MPSL_停損口數 = Math.Abs(position);
                    // The closing order sells a long position and buys back a short one, for the
                    // full absolute position.
                    string orderPrice = lib.GetQuotePrice(hitLong ? "-10" : "+10", s.Packet.Symbol);
                    s.frm.SendOrder(s.MPSL_side, orderPrice, (ushort)s.MPSL_停損口數);
                    Logger.TraceLog(string.Format("[MPSL]停損 {0} {1} 成交:{2} 高:{3} 低:{4} 中價:{5} 口數:{6} 價格:{7}",
                        s.Packet.Symbol, s.MPSL_side, price, s.MPSL_當日最高價, s.MPSL_當日最低價, s.MPSL_中價, s.MPSL_停損口數, orderPrice));
                }
            }
            // The redraw is queued to the control's thread and skipped before the handle exists or
            // after disposal.
            if (this.IsHandleCreated && !this.IsDisposed)
                this.BeginInvoke(new MethodInvoker(() => { ShowRun(); ShowPrices(); }));
        }

        private void ShowRun()
        {
            btnRun.Text = s.MPriceStopLossRun ? "停用" : "啟動";
            btnRun.FlatStyle = s.MPriceStopLossRun ? FlatStyle.Popup : FlatStyle.Standard;
            this.BackColor = s.MPriceStopLossRun ? Color.Orange : SystemColors.Control;
        }

        private void ShowPrices()
        {
            if (!HasHighLow)
            {
                lblHigh.Text = "高: -";
                lblLow.Text = "低: -";
                lblMid.Text = "中價: -";
                lblStop.Text = "停損: -";
                return;
            }
            // Without a packet the last calculated values are shown again, with the day's high
            // passed only to choose the tick size.
            if (s.Packet != null)
                Calculate(s.MPSL_當日最高價);
            lblHigh.Text = "高: " + s.MPSL_當日最高價;
            lblLow.Text = "低: " + s.MPSL_當日最低價;
            lblMid.Text = "中價: " + s.MPSL_中價;
            lblStop.Text = "停損: " + s.MPSL_調整中價_B + " / " + s.MPSL_調整中價_S;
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
            this.btnRun = new Button();
            this.lblHigh = new Label();
            this.lblLow = new Label();
            this.lblMid = new Label();
            this.lblStop = new Label();
            this.label1 = new Label();
            this.nsMidAdjust = new NumberScroll();
            this.label2 = new Label();
            this.nsStopAdjust = new NumberScroll();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.btnRun.Font = new Font("新細明體", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new Point(6, 17);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(150, 30);
            this.btnRun.Text = "啟動";
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            this.lblHigh.Location = new Point(6, 52);
            this.lblHigh.Size = new Size(150, 16);
            this.lblLow.Location = new Point(6, 70);
            this.lblLow.Size = new Size(150, 16);
            this.lblMid.Location = new Point(6, 88);
            this.lblMid.Size = new Size(150, 16);
            this.lblStop.Location = new Point(6, 106);
            this.lblStop.Size = new Size(150, 16);
            this.label1.Location = new Point(6, 130);
            this.label1.Size = new Size(76, 16);
            this.label1.Text = "中價調整";
            this.nsMidAdjust.Location = new Point(86, 126);
            this.nsMidAdjust.Size = new Size(70, 22);
            this.label2.Location = new Point(6, 154);
            this.label2.Size = new Size(76, 16);
            this.label2.Text = "停損跳數";
            this.nsStopAdjust.Location = new Point(86, 150);
            this.nsStopAdjust.Size = new Size(70, 22);
            this.groupBox1.Controls.AddRange(new Control[] { this.btnRun, this.lblHigh, this.lblLow, this.lblMid, this.lblStop,
                this.label1, this.nsMidAdjust, this.label2, this.nsStopAdjust });
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "中價停損";
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "MPriceStopLoss";
            this.Size = new Size(164, 180);
            this.Load += new EventHandler(this.MPriceStopLoss_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
