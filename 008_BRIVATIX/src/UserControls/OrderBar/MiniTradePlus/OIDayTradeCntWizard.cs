/*
 * Counts today's day-trade lots for the bar's symbol within the account group's filter, and shows
 * buys, sells and their difference once a second. Load shows the first count and starts the timer;
 * Dispose stops it. The optional host window's title follows the symbol.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    /// <summary>
    /// 未平倉當沖口數: the day-trade (沖) lots of the bar's account and symbol bought and sold
    /// today, and what of them is still open; refreshed every second.
    /// </summary>
    public class OIDayTradeCntWizard : UserControl
    {
        WizardSetting s;
        /// <summary>
        /// Set by whoever creates the window. When present, its title is set to the symbol on each
        /// refresh.
        /// </summary>
        public Form host;

        private IContainer components = null;
        private GroupBox groupBox1;
        private Label lblBuy;
        private Label lblSell;
        private Label lblOpen;
        private Timer timer1;

        public OIDayTradeCntWizard(WizardSetting setting)
        {
            InitializeComponent();
            s = setting;
        }

        private void OIDayTradeCntWizard_Load(object sender, EventArgs e)
        {
            ShowCount();
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            ShowCount();
        }

        private void ShowCount()
        {
            // Nothing is counted, and the labels keep their text, until a symbol, an account group
            // and the global trade table all exist.
            if (s.Packet == null || s.frm.UcGroupAccount == null || Global.TradeTable == null)
                return;
            try
            {
                string where = s.frm.UcGroupAccount.WhereAccount;
                // The account filter is wrapped in parentheses so an OR inside it cannot bind to
                // the symbol test. Single quotes in the symbol are doubled for the Select
                // expression, and only rows whose offset contains 沖 are counted.
                DataRow[] trades = Global.TradeTable.Select((where == "" ? "" : "(" + where + ") AND ")
                    + "Sym='" + s.Packet.Symbol.Replace("'", "''") + "' AND offset LIKE '%沖%'");
                int buy = 0, sell = 0;
                foreach (DataRow dr in trades)
                {
                    // "B" in any case counts as a buy, and every other bs value counts as a sell.
                    if (dr["bs"].ToString().ToUpper() == "B") buy += lib.ConvertSafe<int>(dr["trade_qty"]);
                    else sell += lib.ConvertSafe<int>(dr["trade_qty"]);
                }
                lblBuy.Text = "當沖買: " + buy;
                lblSell.Text = "當沖賣: " + sell;
                // For example, 3 bought and 1 sold shows 未平倉 2 in red. A negative figure is green,
                // and zero is black.
                lblOpen.Text = "未平倉: " + (buy - sell);
                lblOpen.ForeColor = buy > sell ? Color.Red : (buy < sell ? Color.Green : Color.Black);
                if (host != null)
                    host.Text = s.Packet.Symbol;
            }
            catch (Exception ex)
            {
                // A bad filter expression or value lands here, and the previous figures stay on
                // screen.
                Logger.TraceLog("OIDayTradeCntWizard " + ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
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
            this.lblBuy = new Label();
            this.lblSell = new Label();
            this.lblOpen = new Label();
            this.timer1 = new Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.lblBuy.Location = new Point(6, 18);
            this.lblBuy.Size = new Size(120, 16);
            this.lblBuy.ForeColor = Color.Red;
            this.lblSell.Location = new Point(6, 36);
            this.lblSell.Size = new Size(120, 16);
            this.lblSell.ForeColor = Color.Green;
            this.lblOpen.Location = new Point(6, 54);
            this.lblOpen.Size = new Size(120, 16);
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.groupBox1.Controls.AddRange(new Control[] { this.lblBuy, this.lblSell, this.lblOpen });
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "未平倉當沖口數";
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "OIDayTradeCntWizard";
            this.Size = new Size(134, 80);
            this.Load += new EventHandler(this.OIDayTradeCntWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
