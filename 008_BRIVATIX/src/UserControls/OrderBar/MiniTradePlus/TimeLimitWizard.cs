/*
 * A panel that cancels working orders left open too long. The run button stores the seconds box in
 * TLWInterval, flips TimeLimitRun, copies it into IsRunTimeLimit, and empties TLWlist. ShowRun
 * then starts or stops a 500 ms timer. Each tick selects open orders for the account filter and
 * the bar's symbol, and gives every order not yet in TLWlist a deadline of now plus TLWInterval.
 * It collects the orders whose deadline has passed and prunes the list under a lock. It then asks
 * the host form to delete each expired order after the lock is released.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.UserControls.CustomControls;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    /// <summary>
    /// 限時刪單: while running, every working order of the account in the bar's symbol that is
    /// still not fully filled TLWInterval seconds after it was first seen is cancelled.
    /// </summary>
    public class TimeLimitWizard : UserControl
    {
        WizardSetting s;

        private IContainer components = null;
        private GroupBox groupBox1;
        private Button btnRun;
        private Label label1;
        private NumberScroll nsSecond;
        private Label lblCount;
        private Timer timer1;

        public TimeLimitWizard(WizardSetting setting)
        {
            InitializeComponent();
            s = setting;
        }

        private void TimeLimitWizard_Load(object sender, EventArgs e)
        {
            // The seconds box cannot scroll below 1.
            nsSecond.scrollBarQty.Minimum = 1;
            // A stored interval of 0 or less is shown as 5 seconds; nothing reaches the setting
            // until run is pressed.
            nsSecond.txtQty.Text = (s.TLWInterval > 0 ? s.TLWInterval : 5).ToString();
            ShowRun();
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["TimeLimitWizard"] = "1";
            // The interval is parsed only here, so editing the seconds while running has no effect
            // until the next press.
            s.TLWInterval = lib.ConvertSafe<int>(nsSecond.txtQty.Text);
            s.TimeLimitRun = !s.TimeLimitRun;
            s.IsRunTimeLimit = s.TimeLimitRun;
            // Cleared on both start and stop, so after a start every order's clock begins again
            // from the first tick.
            lock (s.TLWlist)
                s.TLWlist.Clear();
            ShowRun();
        }

        private void ShowRun()
        {
            btnRun.Text = s.TimeLimitRun ? "停用" : "啟動";
            btnRun.FlatStyle = s.TimeLimitRun ? FlatStyle.Popup : FlatStyle.Standard;
            this.BackColor = s.TimeLimitRun ? Color.Orange : SystemColors.Control;
            // The timer runs only while TimeLimitRun is set; Load restores this from the setting.
            timer1.Enabled = s.TimeLimitRun;
        }

        /// <summary>Records new working orders and cancels those past their time limit.</summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Until the symbol, the account group and the order table all exist, the tick does
            // nothing.
            if (!s.TimeLimitRun || s.Packet == null || s.frm.UcGroupAccount == null || Global.OrderTable == null)
                return;
            try
            {
                string where = s.frm.UcGroupAccount.WhereAccount;
                // The account clause is bracketed so its own ORs cannot bind to the conditions
                // after it, and quotes in the symbol are doubled for the DataTable filter syntax,
                // as in AB'C becoming 'AB''C'.
                DataRow[] working = Global.OrderTable.Select((where == "" ? "" : "(" + where + ") AND ")
                    + "Sym='" + s.Packet.Symbol.Replace("'", "''") + "' AND (orig_qty-change_qty-trade_qty) > 0"
                    + " AND (status='委託' OR status='部份成交' OR status='減量')");
                // One timestamp per tick, so every order first seen in the same tick gets the same
                // deadline.
                DateTime now = DateTime.Now;
                List<string> expired = new List<string>();
                HashSet<string> alive = new HashSet<string>();
                lock (s.TLWlist)
                {
                    foreach (DataRow dr in working)
                    {
                        string id = dr["network_id"].ToString();
                        alive.Add(id);
                        // With an interval of 5, an order first seen at time t gets deadline t+5
                        // s, and the first tick at or after that adds it to expired. Because
                        // expired ids are removed from the list, an order still working on the
                        // next tick is treated as new and gets a fresh deadline.
                        if (!s.TLWlist.ContainsKey(id))
                            s.TLWlist.Add(id, new KeyValuePair<DataRow, DateTime>(dr, now.AddSeconds(s.TLWInterval)));
                        else if (s.TLWlist[id].Value <= now)
                            expired.Add(id);
                    }
                    // Orders that are done no longer need watching.
                    foreach (string id in new List<string>(s.TLWlist.Keys))
                        if (!alive.Contains(id) || expired.Contains(id))
                            s.TLWlist.Remove(id);
                }
                // Deletes run after the lock is released, so DelOrderByClOrdID is never called
                // while TLWlist is held.
                foreach (string id in expired)
                {
                    Logger.TraceLog("限時刪單 " + s.Packet.Symbol + " " + id);
                    s.frm.DelOrderByClOrdID(id);
                }
                // The count is taken after pruning, so it shows only the orders still being timed.
                lblCount.Text = "監控 " + s.TLWlist.Count + " 筆";
            }
            catch (Exception ex)
            {
                // A failing tick is only logged; the timer keeps running and the next tick tries
                // again.
                Logger.TraceLog("TimeLimitWizard " + ex.Message + ex.StackTrace);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is stopped first so it raises no more ticks while the control is torn
                // down.
                timer1.Stop();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer is created inside components, so Dispose releases it with the container.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupBox1 = new GroupBox();
            this.btnRun = new Button();
            this.label1 = new Label();
            this.nsSecond = new NumberScroll();
            this.lblCount = new Label();
            this.timer1 = new Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.btnRun.Font = new Font("新細明體", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new Point(6, 17);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(120, 30);
            this.btnRun.Text = "啟動";
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            this.label1.Location = new Point(6, 56);
            this.label1.Size = new Size(50, 16);
            this.label1.Text = "秒數";
            this.nsSecond.Location = new Point(56, 52);
            this.nsSecond.Size = new Size(70, 22);
            this.lblCount.Location = new Point(6, 80);
            this.lblCount.Size = new Size(120, 16);
            this.timer1.Interval = 500;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.groupBox1.Controls.AddRange(new Control[] { this.btnRun, this.label1, this.nsSecond, this.lblCount });
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "限時刪單";
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "TimeLimitWizard";
            this.Size = new Size(134, 104);
            this.Load += new EventHandler(this.TimeLimitWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
