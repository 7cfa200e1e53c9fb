/*
 * Arms a timed order. The user picks a time, a side, limit or market, a tick offset and a
 * quantity, and a 200 ms timer then compares the clock with that time. When the time arrives it
 * sends one order through the setting's frm and disarms. The isRun flag drives both the timer and
 * the panel's look through ShowRun, which has to run after every change of isRun. The setting's
 * Packet supplies the symbol, and while Packet is null the timer sends nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Order;
using BRIVATIX.UserControls.CustomControls;

namespace BRIVATIX
{
    /// <summary>
    /// 定時下單 (the bar's TimerWizard): once armed, sends one order in the bar's symbol and
    /// account when the clock reaches the chosen time, priced the chosen ticks from the last
    /// price (or at market), then disarms.
    /// </summary>
    public class CDWizard : UserControl
    {
        /// <summary>
        /// Supplies Packet, whose Symbol names the contract, and frm, which sends the order.
        /// </summary>
        WizardSetting s;

        private IContainer components = null;
        private GroupBox groupBox1;
        private Button btnRun;
        private DateTimePicker dtpTime;
        private ComboBox cbxSide;
        private ComboBox cbxKind;
        private Label label1;
        private NumberScroll nsTick;
        private Label label2;
        private NumberScroll nsQty;
        private Label lblStatus;
        private Timer timer1;
        /// <summary>
        /// Armed state; ShowRun mirrors it into the timer, colours, enabled inputs and status text.
        /// </summary>
        private bool isRun;

        public CDWizard(WizardSetting setting)
        {
            InitializeComponent();
            s = setting;
        }

        private void CDWizard_Load(object sender, EventArgs e)
        {
            // With the time a minute ahead, arming at once waits about a minute rather than firing
            // on the first tick.
            dtpTime.Value = DateTime.Now.AddMinutes(1);
            cbxSide.SelectedIndex = 0;
            cbxKind.SelectedIndex = 0;
            nsTick.scrollBarQty.Minimum = 0;
            nsTick.txtQty.Text = "0";
            nsQty.txtQty.Text = "1";
            ShowRun();
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["TimerWizard"] = "1";
            // Only arming checks the quantity, so disarming always works; a quantity converting to
            // 0 blocks arming.
            if (!isRun && lib.ConvertSafe<ushort>(nsQty.txtQty.Text) == 0)
            {
                MessageBox.Show("請輸入委託口數!!", "委託口數", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            isRun = !isRun;
            ShowRun();
        }

        private void ShowRun()
        {
            btnRun.Text = isRun ? "停用" : "啟動";
            btnRun.FlatStyle = isRun ? FlatStyle.Popup : FlatStyle.Standard;
            this.BackColor = isRun ? Color.Orange : SystemColors.Control;
            // The tick and quantity boxes stay editable while armed; timer1_Tick reads them only
            // when it sends.
            dtpTime.Enabled = cbxSide.Enabled = cbxKind.Enabled = !isRun;
            timer1.Enabled = isRun;
            lblStatus.Text = isRun ? dtpTime.Value.ToString("HH:mm:ss") + " 送出" : "";
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Only time of day is compared, so a time already past fires on the next tick; e.g.
            // arming at 10:05 for 10:00 sends within 200 ms.
            if (!isRun || s.Packet == null || DateTime.Now.TimeOfDay < dtpTime.Value.TimeOfDay)
                return;
            // Disarmed before sending, so the order goes out once.
            isRun = false;
            YOrder.SideEnum side = cbxSide.SelectedIndex == 0 ? YOrder.SideEnum.買 : YOrder.SideEnum.賣;
            ushort qty = lib.ConvertSafe<ushort>(nsQty.txtQty.Text);
            YOrder order;
            // Index 1 is 市價, which needs no price; index 0, 限價, is priced from the tick offset.
            if (cbxKind.SelectedIndex == 1)
            {
                order = s.frm.SendOrderMarket(side, qty);
            }
            else
            {
                int tick = lib.ConvertSafe<int>(nsTick.txtQty.Text);
                // The offset goes up for a buy and down for a sell; e.g. 3 ticks gives "+3" or
                // "-3", passed with the symbol.
                string price = lib.GetQuotePrice((side == YOrder.SideEnum.買 ? "+" : "-") + tick, s.Packet.Symbol);
                order = s.frm.SendOrder(side, price, qty);
            }
            Logger.TraceLog("定時下單 " + s.Packet.Symbol + " " + side + " " + qty + (order == null ? " 未送出" : " " + order.Price));
            // ShowRun clears lblStatus once disarmed, so the result text is set after it.
            ShowRun();
            lblStatus.Text = order == null ? "未送出" : "已送出";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops the timer so no tick runs while the controls are disposed.
                timer1.Stop();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupBox1 = new GroupBox();
            this.btnRun = new Button();
            this.dtpTime = new DateTimePicker();
            this.cbxSide = new ComboBox();
            this.cbxKind = new ComboBox();
            this.label1 = new Label();
            this.nsTick = new NumberScroll();
            this.label2 = new Label();
            this.nsQty = new NumberScroll();
            this.lblStatus = new Label();
            this.timer1 = new Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.btnRun.Font = new Font("新細明體", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new Point(6, 17);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(140, 30);
            this.btnRun.Text = "啟動";
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            this.dtpTime.Format = DateTimePickerFormat.Time;
            this.dtpTime.ShowUpDown = true;
            this.dtpTime.Location = new Point(6, 52);
            this.dtpTime.Size = new Size(140, 22);
            this.cbxSide.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxSide.Items.AddRange(new object[] { "買", "賣" });
            this.cbxSide.Location = new Point(6, 78);
            this.cbxSide.Size = new Size(66, 20);
            this.cbxKind.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxKind.Items.AddRange(new object[] { "限價", "市價" });
            this.cbxKind.Location = new Point(80, 78);
            this.cbxKind.Size = new Size(66, 20);
            this.label1.Location = new Point(6, 108);
            this.label1.Size = new Size(60, 16);
            this.label1.Text = "跳數";
            this.nsTick.Location = new Point(76, 104);
            this.nsTick.Size = new Size(70, 22);
            this.label2.Location = new Point(6, 132);
            this.label2.Size = new Size(60, 16);
            this.label2.Text = "口數";
            this.nsQty.Location = new Point(76, 128);
            this.nsQty.Size = new Size(70, 22);
            this.lblStatus.Location = new Point(6, 154);
            this.lblStatus.Size = new Size(140, 16);
            this.timer1.Interval = 200;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.groupBox1.Controls.AddRange(new Control[] { this.btnRun, this.dtpTime, this.cbxSide, this.cbxKind,
                this.label1, this.nsTick, this.label2, this.nsQty, this.lblStatus });
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "定時下單";
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "CDWizard";
            this.Size = new Size(154, 178);
            this.Load += new EventHandler(this.CDWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
