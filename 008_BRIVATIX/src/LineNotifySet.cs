/*
 * Windows Forms window that pushes trading events to LINE through LineNotifyLib.SendLineNotify. It
 * sends order and fill reports raised by ThreadCallBack.GotOrder_LINE and OIReport.GotTrade_7205,
 * stepped profit and loss alerts per product, periodic position profit summaries and, on start, a
 * snapshot of positions, working orders and stop-order lists. Load picks the registered or
 * unregistered layout from the stored token and restores checkbox and threshold settings from an
 * XML file, which FormClosing writes back. The start button subscribes the handlers and starts
 * timer1 and timer3, stopping reverses both, and timer2 presses start after the cursor stays idle.
 * Every message goes through Send, gated by canLine, while profit_dic holds per-product thresholds
 * shared by the timers and the checkbox handlers.
 */
using System;
using System.Collections.Generic;
using BRIVATIX.UserControls.CustomControls;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace BRIVATIX
{
    public class LineNotifySet : TBrivatixForm
    {
        public LineNotifySet()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Also called directly from btnReg_Click, btnUnReg_Click and Send to refresh the layout
        /// after the token changes. Each call rereads the settings file, so unsaved edits in the
        /// number boxes are replaced, and rebuilds both DataViews.
        /// </summary>
        private void LineNotifySet_Load(object sender, EventArgs e)
        {
            // After LineNotifyLib.GetLineToken runs, an empty Global.Trader.LineToken selects the
            // unregistered layout and a non-empty one the registered layout.
            LineNotifyLib.GetLineToken();
            if (string.IsNullOrEmpty(Global.Trader.LineToken))
            {
                Logger.TraceLog("[未登陸載入]");
                this.btnStart.Visible = false;
                this.btnReg.Visible = true;
                // With btnStart and btnUnReg hidden, the register button is widened and moved left
                // to fill the top row alone.
                btnReg.Size = new System.Drawing.Size(273, 31);
                btnReg.Location = new Point(12, 8);
                btnReg.Enabled = true;
                btnUnReg.Visible = false;
                // Without a token the notification options and the idle auto-start checkbox cannot
                // be changed, and canLine stays false so Send returns false without calling the
                // library.
                grp_setting.Enabled = cb_autorun.Enabled = false;
                this.canLine = false;
            }
            else
            {
                Logger.TraceLog("[已登陸載入]");
                this.btnStart.Visible = true;
                this.btnReg.Visible = false;
                this.btnUnReg.Visible = true;
                grp_setting.Enabled = cb_autorun.Enabled = true;
                // canLine becomes true here even before start is pressed, so Send can already
                // deliver messages once a token exists.
                this.canLine = true;
            }
            this.LoadSetting();

            // The "1=2" filter matches no rows, so this view stays empty until SendInfo clears the
            // filter or Trade_ItemChanged sets a Symbol filter. The sort on Account and Trader
            // keeps one account's rows adjacent, which SendInfo's grouping depends on.
            this.DvOIReport = new DataView(Global.OIReport, "1=2", "Account,Trader,CNFullName,BS", DataViewRowState.CurrentRows);
            // Only orders whose status is 委託 are listed, sorted by acno and sales_id so SendInfo
            // can group them by account.
            this.DvOrderReport = new DataView(Global.OrderTable, "status='委託'", "acno,sales_id, CNFullName, order_date", DataViewRowState.CurrentRows);

            DualTextBox t1 = this.ns_profit_base.txtQty, t2 = this.ns_profit_gap.txtQty, t3 = this.ns_loss_base.txtQty, t4 = this.ns_loss_gap.txtQty;
            t4.Width = t3.Width = t2.Width = t1.Width = 70;
            VScrollBar v1 = this.ns_profit_base.scrollBarQty, v2 = this.ns_profit_gap.scrollBarQty, v3 = this.ns_loss_base.scrollBarQty, v4 = this.ns_loss_gap.scrollBarQty;
            v4.Left = v3.Left = v2.Left = this.ns_profit_base.scrollBarQty.Left = 70;
            NumberScroll m1 = this.ns_profit_base, m2 = this.ns_profit_gap, m3 = this.ns_loss_base, m4 = this.ns_loss_gap;
            // Each scroll step on the four threshold boxes moves the value by 500, and their upper
            // limit below is 9999999.
            m4.ScrollGap = m3.ScrollGap = m2.ScrollGap = m1.ScrollGap = 500;
            VScrollBar t11 = this.ns_profit_base.scrollBarQty, t22 = this.ns_profit_gap.scrollBarQty, t33 = this.ns_loss_base.scrollBarQty, t44 = this.ns_loss_gap.scrollBarQty;
            t44.Maximum = t33.Maximum = t22.Maximum = t11.Maximum = 9999999;
            // The summary interval is capped at 120 minutes and the idle auto-start delay at 600
            // minutes.
            this.ns_oi_profit.scrollBarQty.Maximum = 120;
            this.ns_autorun_time.scrollBarQty.Maximum = 600;

            // Seeds the idle-detection state: timer2 compares the cursor with this position and
            // measures idle time with t2.
            cursorPosition = Cursor.Position;
            this.t2 = System.Diagnostics.Stopwatch.StartNew();
        }

        /// <summary>
        /// Answering No cancels the close and skips both the save and the unsubscribing. Otherwise
        /// the current checkbox and box values are copied into setting before SaveSetting writes
        /// them.
        /// </summary>
        private void LineNotifySet_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MessageBox.Show("關閉LINE訊息通知視窗後，將停止LINE通知。\n請確認是否關閉視窗？",
                "確認視窗", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
                e.Cancel = true;
                return;
            }

            this.setting.orderNotify = this.cb_order.Checked;
            this.setting.tradeNotify = this.cb_trade.Checked;
            this.setting.profitNotify = this.cb_profit_notify.Checked;
            this.setting.lossNotify = this.cb_loss_notify.Checked;
            this.setting.autorunNotify = this.cb_autorun.Checked;
            this.setting.oiprofitNotify = this.cb_oiprofit.Checked;
            this.setting.oiprofit_add_lots = this.cb_oiprofit_add_lots.Checked;
            this.setting.profit_base = this.ns_profit_base.txtQty.Text;
            this.setting.profit_gap = this.ns_profit_gap.txtQty.Text;
            this.setting.loss_base = this.ns_loss_base.txtQty.Text;
            this.setting.loss_gap = this.ns_loss_gap.txtQty.Text;
            this.setting.autorunTime = this.ns_autorun_time.txtQty.Text;
            this.setting.oi_profit = this.ns_oi_profit.txtQty.Text;
            this.SaveSetting();

            // Removal with a new delegate works because delegates match on target and method, so
            // the handlers added in btnStart_Click are detached.
            ThreadCallBack.GotOrder_LINE -= new Global.EventHandlerArg1(Order_ItemChanged);
            OIReport.GotTrade_7205 -= new Global.EventHandlerArg2(Trade_ItemChanged);

            Logger.TraceLogFlush("[關閉LINE訊息通知視窗]");
        }

        /// <summary>
        /// Sends a fixed test text through Send, so nothing goes out while canLine is false. The
        /// button is hidden in the designer.
        /// </summary>
        private void btnSendMsg_Click(object sender, EventArgs e)
        {
            Send("Hi~I'am BRIVATIX!");
        }

        /// <summary>
        /// Toggles between started and stopped, keyed on isStart. The button is disabled for the
        /// whole call so a second click cannot start the other branch while SendInfo is still
        /// sending.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            btnStart.Enabled = false;
            if (isStart == false)
            {
                Logger.TraceLog("[LINE][啟動]");
                isStart = true;
                canLine = true;
                btnStart.Text = "關閉";
                btnStart.BackColor = Color.Orange;
                // Lets the button repaint as 關閉 before SendInfo, which may send many messages and
                // block the UI thread.
                Application.DoEvents();

                this.SendInfo();

                // Handlers are attached only after the startup snapshot, so reports for events
                // during SendInfo are not delivered.
                ThreadCallBack.GotOrder_LINE += new Global.EventHandlerArg1(Order_ItemChanged);
                OIReport.GotTrade_7205 += new Global.EventHandlerArg2(Trade_ItemChanged);

                isStopTimer = false;
                // timer3 is started even when cb_oiprofit is unchecked. Its tick then returns at
                // once and leaves itself disabled.
                timer1.Start();
                timer3.Start();
            }
            else
            {
                Logger.TraceLog("[LINE][關閉]");

                // Set before stopping so a tick already running does not re-enable its timer in
                // its finally block.
                isStopTimer = true;
                timer1.Stop();
                timer3.Stop();

                ThreadCallBack.GotOrder_LINE -= new Global.EventHandlerArg1(Order_ItemChanged);
                OIReport.GotTrade_7205 -= new Global.EventHandlerArg2(Trade_ItemChanged);

                btnStart.Text = "啟動";
                btnStart.BackColor = System.Drawing.SystemColors.Control;
                // Restarts the idle stopwatch so timer2 counts idle time from the moment of
                // stopping, not from before the run.
                t2 = System.Diagnostics.Stopwatch.StartNew();
                canLine = false;
                this.isStart = false;
            }
            btnStart.Enabled = true;
        }

        private void btnReg_Click(object sender, EventArgs e)
        {
            Logger.TraceLog("[LINE][按下登陸連接]");
            // Shown modally, so the layout refresh below runs only after the registration window
            // closes.
            LineNotifyReg LNR = new LineNotifyReg { Owner = this, TopLevel = true };
            LNR.ShowDialog();
            this.LineNotifySet_Load(this, null);
        }

        private void btnUnReg_Click(object sender, EventArgs e)
        {
            // Only a successful delete refreshes the layout to its unregistered state. A failure
            // is logged and the window keeps showing the registered layout.
            if (LineNotifyLib.DeleteLineToken())
            {
                MessageBox.Show("刪除連接成功!", "提醒視窗", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Logger.TraceLog("[LINE][刪除連接成功]");
                this.LineNotifySet_Load(this, null);
            }
            else
                Logger.TraceLog("[LINE][刪除連接失敗]");
        }

        private void ll_linenotify_link_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://notify-bot.line.me/zh_TW/");
        }

        /// <summary>
        /// Checking resets slot 0 of every tracked product to the base threshold, so any product
        /// already above it is reported again on the next timer1 pass. Base and step are then
        /// raised to at least 1000, and a text that is not a number also becomes 1000. The two
        /// boxes are locked while the option is on.
        /// </summary>
        private void cb_profit_notify_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cb_profit_notify.Checked)
            {
                Logger.TraceLog("[LINE][勾選單商品獲利通知]");
                lock (this.profit_dic)
                {
                    // Holds the lock while overwriting every product's slot 0.
                    foreach (KeyValuePair<string, Dictionary<string, object[]>> LDicA1 in this.profit_dic)
                    {
                        foreach (KeyValuePair<string, object[]> LDicA2 in LDicA1.Value)
                            LDicA2.Value[0] = double.Parse(ns_profit_base.txtQty.Text);
                    }
                }

                int num;
                if (!int.TryParse(this.ns_profit_base.txtQty.Text, out num))
                    this.ns_profit_base.txtQty.Text = "1000";
                else if (num < 1000)
                    this.ns_profit_base.txtQty.Text = "1000";

                if (!int.TryParse(this.ns_profit_gap.txtQty.Text, out num))
                    this.ns_profit_gap.txtQty.Text = "1000";
                else if (num < 1000)
                    this.ns_profit_gap.txtQty.Text = "1000";
            }
            else
                Logger.TraceLog("[LINE][取消勾選單商品獲利通知]");
            ns_profit_gap.Enabled = ns_profit_base.Enabled = !this.cb_profit_notify.Checked;
        }

        /// <summary>
        /// Mirrors the profit handler for losses. Slot 1 is reset to the negated base, for example
        /// a base of 10000 gives -10000, and base and step are raised to at least 1000.
        /// </summary>
        private void cb_loss_notify_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cb_loss_notify.Checked)
            {
                Logger.TraceLog("[LINE][勾選單商品損失通知]");

                lock (this.profit_dic)
                {
                    foreach (KeyValuePair<string, Dictionary<string, object[]>> LDicA1 in this.profit_dic)
                    {
                        foreach (KeyValuePair<string, object[]> LDicA2 in LDicA1.Value)
                            LDicA2.Value[1] = -double.Parse(ns_loss_base.txtQty.Text);
                    }
                }
                int num;
                if (!int.TryParse(this.ns_loss_base.txtQty.Text, out num))
                    this.ns_loss_base.txtQty.Text = "1000";
                else if (num < 1000)
                    this.ns_loss_base.txtQty.Text = "1000";

                if (!int.TryParse(this.ns_loss_gap.txtQty.Text, out num))
                    this.ns_loss_gap.txtQty.Text = "1000";
                else if (num < 1000)
                    this.ns_loss_gap.txtQty.Text = "1000";
            }
            else
                Logger.TraceLog("[LINE][取消勾選單商品損失通知]");
            ns_loss_gap.Enabled = ns_loss_base.Enabled = !this.cb_loss_notify.Checked;
        }

        /// <summary>
        /// Checking raises the idle delay to at least 5 minutes, and a non-numeric text also
        /// becomes 5. The box is locked while auto-start is on.
        /// </summary>
        private void cb_autorun_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cb_autorun.Checked)
            {
                Logger.TraceLog("[LINE][勾選滑鼠靜止自動啟動]");
                int num;
                if (!int.TryParse(this.ns_autorun_time.txtQty.Text, out num))
                    this.ns_autorun_time.txtQty.Text = "5";
                else if (num < 5)
                    this.ns_autorun_time.txtQty.Text = "5";
            }
            else
                Logger.TraceLog("[LINE][取消勾選滑鼠靜止自動啟動]");
            this.ns_autorun_time.Enabled = !this.cb_autorun.Checked;
        }

        /// <summary>
        /// Checking raises the interval to at least 1 minute and restarts timer3 with it, for
        /// example 5 gives 300000 ms. Unchecking stops timer3. The box is locked while the option
        /// is on.
        /// </summary>
        private void cb_oiprofit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cb_oiprofit.Checked)
            {
                Logger.TraceLog("[LINE][勾選定期通知在倉損益]");
                int num;
                if (!int.TryParse(this.ns_oi_profit.txtQty.Text, out num))
                {
                    num = 1;
                    this.ns_oi_profit.txtQty.Text = "1";
                }
                else if (num < 1)
                {
                    num = 1;
                    this.ns_oi_profit.txtQty.Text = "1";
                }
                timer3.Interval = num * 60000;
                timer3.Start();
            }
            else
            {
                timer3.Stop();
                Logger.TraceLog("[LINE][取消勾選定期通知在倉損益]");
            }
            this.ns_oi_profit.Enabled = !this.cb_oiprofit.Checked;
        }

        private void cb_trade_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cb_trade.Checked)
                Logger.TraceLog("[LINE][勾選成交回報]");
            else
                Logger.TraceLog("[LINE][取消勾選成交回報]");
        }

        private void cb_order_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cb_order.Checked)
                Logger.TraceLog("[LINE][勾選委託回報]");
            else
                Logger.TraceLog("[LINE][取消勾選委託回報]");
        }

        /// <summary>
        /// Formats an order event as a 委託回報 message. Events are ignored when cb_order is off or
        /// when the status is 成交 or 部份成交, so fills are reported only by Trade_ItemChanged. A status
        /// of 委託 is shown as 成功, and any other status is shown as it is.
        /// </summary>
        private void Order_ItemChanged(object iptDataRow)
        {
            try
            {
                if (!cb_order.Checked)
                    return;

                // A non-DataRow argument makes odrow null. The indexer below then throws, and the
                // catch logs the error.
                var odrow = iptDataRow as DataRow;

                if (odrow["status"].ToString() == "成交")
                    return;
                if (odrow["status"].ToString() == "部份成交")
                    return;

                string msg = string.Concat(new object[]
                {
                    "【委託回報】\n帳號：",
                    odrow["acno"],
                    "-",
                    odrow["sales_id"],
                    "\n時間：",
                    Convert.ToDateTime(odrow["order_date"]).ToString("MM/dd HH:mm:ss"),
                    "\n狀態：",
                    (odrow["status"].ToString() == "委託") ? "成功" : (odrow["status"].ToString() ?? ""),
                    "\n單號：",
                    odrow["order_no"],
                    "\n商品名稱：",
                    odrow["CNFullName"].ToString(),
                    "\n委託價格：",
                    (odrow["bs"].ToString() == "B") ? "買進 " : "賣出 ", odrow["price"],
                    "\n口數：",
                    odrow["orig_qty"]
                });
                Send(msg);
            }
            catch (Exception ex)
            {
                // Errors go to both Logger and Global.swLog, and the event is dropped without a
                // message.
                Logger.TraceLog("[LINE][委託回報錯誤]", ex);
                Global.swLog.WriteLine("LineNotifySet Order_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Formats a fill as a 成交回報 message and adds the current position size for the product from
        /// DvOIReport. Nothing is sent when cb_trade is off.
        /// </summary>
        internal void Trade_ItemChanged(DataRow DrTrade)
        {
            if (!this.cb_trade.Checked)
                return;
            try
            {
                // Single quotes are doubled so the fill's symbol (Sym, which OIReport keeps as
                // Symbol) stays a valid DataView filter literal. If several rows match, the last
                // row's Lots wins. "0" is shown when none match.
                this.DvOIReport.RowFilter = "Symbol='" + DrTrade["Sym"].ToString().Replace("'", "''") + "'";
                string text = "0";
                foreach (DataRowView dataRowView in this.DvOIReport)
                    text = dataRowView["Lots"].ToString();
                string msg = string.Concat(new object[]
                {
                    "【成交回報】\n帳號：",
                    DrTrade["acno"],
                    "-",
                    DrTrade["sales_id"],
                    "\n時間：",
                    Convert.ToDateTime(DrTrade["order_date"]).ToString("MM/dd HH:mm:ss"),
                    "\n狀態：",
                    DrTrade["status"].ToString(),
                    "\n單號：",
                    DrTrade["order_no"],
                    "\n商品名稱：",
                    DrTrade["CNFullName"].ToString(),
                    "\n成交價格：",
                    (DrTrade["bs"].ToString() == "B") ? "買進 " : "賣出 ",
                    DrTrade["price"],
                    "\n口數：",
                    DrTrade["trade_qty"],
                    "\n在倉口數：",
                    text
                });
                Send(msg);
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[LINE][成交回報錯誤]", ex);
                Global.swLog.WriteLine("LineNotifySet Trade_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Profit and loss alert pass, run every timer1 interval of 2000 ms. The timer is disabled
        /// first so a slow pass cannot overlap the next tick, and the finally block re-enables it
        /// unless isStopTimer is set.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;

            Logger.TraceLog("[LINE][商品獲利/損失通知開始]");
            try
            {
                // If Send cleared canLine while running, for example after an unauthorized reply,
                // this presses the button into its stop branch. That sets isStopTimer, so this
                // pass does not restart the timer.
                if (!this.canLine && this.isStart)
                    this.btnStart.PerformClick();

                // Rebuilt on each pass so only products with a non-zero Profit are visited.
                this.DvOIProfitReport = new DataView(Global.OIReport, "Profit<>0", "Account,Trader,CNFullName,BS", DataViewRowState.CurrentRows);
                // A step text that does not parse throws here. The outer catch then skips the
                // whole pass.
                int profitsb = int.Parse(this.ns_profit_gap.txtQty.Text);
                int lossb = int.Parse(this.ns_loss_gap.txtQty.Text);

                Stopwatch sw = Stopwatch.StartNew();
                foreach (DataRowView Drv in this.DvOIProfitReport)
                {
                    try
                    {
                        #region
                        // Entries are keyed by "Account-Trader", then by CNFullName. A parse error
                        // in one row is caught per row, so the other rows are still checked.
                        string acc = Drv["Account"].ToString(), trader = Drv["Trader"].ToString();
                        string key0 = acc + "-" + trader, key = Drv["CNFullName"].ToString();
                        string stp = Drv["Profit"].ToString(), substp = Drv["Lots"].ToString();
                        double pft = double.Parse(stp);

                        double profitbase = double.Parse(this.ns_profit_base.txtQty.Text);
                        double lossbase = double.Parse(this.ns_loss_base.txtQty.Text);

                        #region
                        // A flat product removes only its own entry, so it starts again from the
                        // base thresholds if it reopens. The account-trader entry goes with its
                        // last product; its other products keep their thresholds.
                        if (substp == "0")
                        {
                            if (this.profit_dic.ContainsKey(key0) && this.profit_dic[key0].Remove(key) && this.profit_dic[key0].Count == 0)
                                this.profit_dic.Remove(key0);
                            continue;
                        }
                        #endregion
                        // A new product gets the slots [0] next profit threshold, [1] next loss
                        // threshold (negative), [2] profit text and [3] lots text. Both thresholds
                        // start from the bases read above.
                        if (profit_dic.ContainsKey(key0) == false)
                            this.profit_dic.Add(key0, new Dictionary<string, object[]>());
                        if (profit_dic[key0].ContainsKey(key) == false)
                            profit_dic[key0].Add(key, new object[] { profitbase, -lossbase, stp, substp });

                        if (profit_dic[key0][key].ToString() != stp)
                            profit_dic[key0][key][2] = stp;
                        profit_dic[key0][key][3] = substp;
                        string str = string.Empty;

                        // Only one alert per product per pass: the loss branch is evaluated only
                        // when the profit threshold was not crossed. When it was crossed but
                        // profit alerts are off, nothing is sent and slot 0 stays unchanged.
                        if ((double)profit_dic[key0][key][0] < pft)
                        {
                            if (this.cb_profit_notify.Checked)
                            {
                                // The next threshold is the first base-plus-steps value above the
                                // current profit. For base 10000, step 5000 and profit 17300, mtmp
                                // goes 10000, then 15000 (still ≤ 17300), then 20000, so the next
                                // alert comes above 20000.
                                double mtmp = profitbase;
                                do
                                {
                                    mtmp += profitsb;
                                } while (mtmp <= pft);

                                profit_dic[key0][key][0] = mtmp;

                                str = "【獲利回報】\n帳號：" + key0 + "\n" + key + ", 獲利" + stp + "\n下次回報：" + profit_dic[key0][key][0];
                                Send(str);

                            }
                        }
                        else if ((double)profit_dic[key0][key][1] > pft && this.cb_loss_notify.Checked)
                        {
                            // Same stepping downward from the negated base. For base 10000, step
                            // 5000 and profit -17300, mtmp goes -10000, then -15000 (still ≥
                            // -17300), then -20000, which becomes the next loss threshold.
                            double mtmp = -lossbase;
                            do
                            {
                                mtmp -= lossb;
                            } while (mtmp >= pft);

                            profit_dic[key0][key][1] = mtmp;

                            str = "【損失回報】\n帳號：" + key0 + "\n" + key + ", 損失" + stp + "\n下次回報：" + profit_dic[key0][key][1];
                            Send(str);
                        }
                        #endregion

                    }
                    catch (Exception ex)
                    {
                        Logger.TraceLog("[LINE][商品獲利/損失通知錯誤]2", ex);
                    }
                }
                sw.Stop();
                Logger.TraceLog("[LINE][耗時 " + sw.ElapsedMilliseconds + " 毫秒]");
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[LINE][商品獲利/損失通知錯誤]", ex);
            }
            finally
            {
                Logger.TraceLog("[LINE][商品獲利/損失通知結束，下次通知" + timer1.Interval + "毫秒後]");

                if (!isStopTimer)
                    timer1.Enabled = true;
            }
        }

        /// <summary>
        /// Idle auto-start, checked every 30000 ms because timer2 is enabled from the start. It
        /// does nothing while started or when cb_autorun is off. Any cursor movement restarts the
        /// idle stopwatch.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            if (this.isStart || !cb_autorun.Checked)
                return;

            if (cursorPosition != Cursor.Position)
            {
                Logger.TraceLogFlush("[LINE][滑鼠移動了: (" + cursorPosition.X + "," + cursorPosition.Y + ") → (" + Cursor.Position.X + "," + Cursor.Position.Y + ")]");
                t2 = System.Diagnostics.Stopwatch.StartNew();
                cursorPosition = Cursor.Position;
            }

            // For an idle setting of 15 the limit is 900000 ms. Because checks run every 30 s,
            // start fires on the first tick after 15 minutes. A non-numeric setting throws out of
            // this handler.
            if (t2.ElapsedMilliseconds > int.Parse(ns_autorun_time.txtQty.Text) * 60000)
            {
                // Reset stops and zeroes t2. The start branch then sets isStart, so later ticks
                // return early until the user stops again.
                t2.Reset();
                btnStart.PerformClick();
            }
            else
            {
                Logger.TraceLogFlush("[LINE]滑鼠靜止時間: " + t2.Elapsed.TotalMinutes.ToString());
            }


        }

        /// <summary>
        /// Periodic position profit summary. The timer disables itself first, and the early returns
        /// below leave it disabled until btnStart_Click or cb_oiprofit_CheckedChanged starts it
        /// again.
        /// </summary>
        private void timer3_Tick(object sender, EventArgs e)
        {
            timer3.Enabled = false;

            if (!isStart)
                return;

            if (!cb_oiprofit.Checked)
                return;

            // The interval is recomputed on each tick from the box. A value below 1 minute is
            // raised to 1, and 2.5 minutes gives 150000 ms.
            double t3 = lib.ConvertSafe<double>(ns_oi_profit.txtQty.Text);
            if (t3 < 1)
            {
                t3 = 1;
                ns_oi_profit.txtQty.Text = t3.ToString();
            }
            timer3.Interval = Convert.ToInt32(t3 * 60000);

            try
            {
                Logger.TraceLog("[LINE][持倉損益通知開始]");

                Stopwatch sw = Stopwatch.StartNew();
                // Sends one message per account-trader entry of profit_dic, listing each product
                // with its last profit text and, when cb_oiprofit_add_lots is checked, its lots.
                // Only products timer1 has seen with non-zero profit and lots appear.
                foreach (var i1 in profit_dic)
                {
                    string acc = i1.Key;
                    Dictionary<string, object[]> dic = i1.Value;

                    string msg = "【損益回報】\n";
                    msg += "帳號：" + acc + "\n";
                    foreach (var i2 in dic)
                    {
                        if (cb_oiprofit_add_lots.Checked)
                            msg += i2.Key + ", " + i2.Value[2] + ", " + i2.Value[3] + "\n";
                        else
                            msg += i2.Key + ", " + i2.Value[2] + "\n";
                    }
                    if (msg.Length > 8)
                        Send(msg);
                }
                sw.Stop();
                Logger.TraceLog("[LINE][耗時 " + sw.ElapsedMilliseconds + " 毫秒]");
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[LINE][持倉損益通知錯誤]", ex);
            }
            finally
            {
                Logger.TraceLogFlush("[LINE][持倉損益通知結束，下次通知" + timer3.Interval + "毫秒後]");

                if (!isStopTimer)
                    timer3.Enabled = true;
            }
        }

        #region
        /// <summary>
        /// Startup snapshot sent from btnStart_Click in three sections: open positions, working
        /// orders and stop-order lists. Any exception aborts the remaining sections and is logged
        /// to Logger and Global.swLog.
        /// </summary>
        private void SendInfo()
        {
            try
            {
                string message = string.Empty, temp2 = string.Empty;
                string str = string.Empty;
                // Clears the "1=2" or Symbol filter so every position row is visited.
                this.DvOIReport.RowFilter = "";
                Logger.TraceLog("[LINE][啟動傳送帳戶資料]");

                #region 傳送在倉回報
                Logger.TraceLog("[LINE][傳送在倉部位]");
                // Rows with Lots "0" are skipped. A new header is started whenever the
                // Account-Trader pair changes, and the previous group is sent first. For rows A-1,
                // A-1, A-2, the A-1 message with two lines goes out when the A-2 row arrives.
                foreach (DataRowView item in this.DvOIReport)
                {
                    if (item["Lots"].ToString() != "0")
                    {
                        str = item["Account"].ToString() + "-" + item["Trader"].ToString();
                        if (temp2 != str)
                        {
                            if (temp2 != string.Empty)
                            {
                                Send(message);
                                message = string.Empty;
                            }
                            message += "【在倉部位回報】\n";
                            message += "帳號：" + str + "\n";
                            temp2 = str;
                        }

                        // The cast requires AVGPrice to hold a boxed double. Any other type throws
                        // an InvalidCastException and ends the snapshot.
                        message += item["CNFullName"] + ", " + item["BS"] + ", "
                            + Math.Round((double)item["AVGPrice"], 2) + ", " + item["Lots"] + "\n";
                        // Messages over 900 characters are sent at once. Clearing temp2 makes the
                        // next row start a fresh message with its own header, even for the same
                        // account.
                        if (message.Length > 900)
                        {
                            Send(message);
                            message = string.Empty;
                            temp2 = string.Empty;
                        }
                    }
                }
                // Sends the last, still unsent group.
                if (message.Length > 0)
                    Send(message);
                #endregion

                #region 傳送委託單回報
                Logger.TraceLog("[LINE][傳送委託單]");
                message = string.Empty;
                temp2 = string.Empty;
                // Same grouping and 900-character split as the position section, over the 委託
                // orders in DvOrderReport.
                foreach (DataRowView item in this.DvOrderReport)
                {
                    str = item["acno"].ToString() + "-" + item["sales_id"].ToString();
                    if (temp2 != str)
                    {
                        if (temp2 != string.Empty)
                        {
                            Send(message);
                            message = string.Empty;
                        }
                        message += "【委託清單】\n";
                        message += "帳號：" + str + "\n";
                        temp2 = str;
                    }

                    message += item["order_no"] + ", "
                        + item["CNFullName"] + ", " + item["bs"] + ", "
                        + Math.Round(Convert.ToDouble(item["price"]), 2) + ", " + item["orig_qty"] + "\n";
                    if (message.Length > 900)
                    {
                        Send(message);
                        message = string.Empty;
                        temp2 = string.Empty;
                    }
                }
                if (message.Length > 0)
                    Send(message);
                #endregion

                #region 傳送虛單
                Logger.TraceLog("[LINE][傳送虛單]");
                message = string.Empty;
                temp2 = string.Empty;

                // Scans the forms owned by the main window by type name. Only BRIVATIX72052 windows
                // that have buy or sell entries contribute a stop-order list.
                foreach (Form form in Global.frmMain.OwnedForms)
                {
                    string LFormType = form.GetType().Name;
                    switch (LFormType)
                    {
                        case "BRIVATIX72052":
                            BRIVATIX72052 LForm = (BRIVATIX72052)form;
                            if (LForm.miniTradePlus1.buyList.Count != 0 || LForm.miniTradePlus1.sellList.Count != 0)
                            {
                                message += "【虛單清單】\n";
                                message += "帳號：" + LForm.Account + "-" + LForm.SalesID + "\n";
                                message += "商品：" + LForm.Symbol + "\n";
                                foreach (var LDic1 in LForm.miniTradePlus1.buyList)
                                    message += "買, 停損所在價格：" + LDic1.Key + ", 總停損口數：" + LDic1.Value.總停損口數 + "\n";
                                foreach (var LDic2 in LForm.miniTradePlus1.sellList)
                                    message += "賣, 停損所在價格：" + LDic2.Key + ", 總停損口數：" + LDic2.Value.總停損口數 + "\n";
                                // Each matching window is sent as its own message, with no length
                                // split.
                                Send(message);
                                message = string.Empty;
                            }
                            break;
                    }
                }
                #endregion
                Logger.TraceLogFlush("[LINE][傳送帳戶資料結束]");
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[LINE][傳送帳戶資料錯誤]", ex);
                Logger.TraceLogFlush("");
                Global.swLog.WriteLine("LineNotifySet SendInfo exception: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Single sending path for the whole form. It returns false without calling the library
        /// while canLine is false, and it logs a message only when delivery succeeded.
        /// </summary>
        private bool Send(string msg)
        {
            string includeStr = string.Empty;
            string accessToken = string.Empty;
            if (!this.canLine)
                return false;

            // The first out string is shown in lb_remain on success, and the second is searched
            // for 未經授權 on failure.
            bool aT = LineNotifyLib.SendLineNotify(msg, out accessToken, out includeStr);
            if (!aT)
            {
                // An unauthorized reply deletes the stored token and clears canLine. Every later
                // Send returns false until the form is loaded with a new token. Without a token
                // the form is loaded again to offer 登陸連接; other failures leave it as it is.
                if (includeStr.Contains("未經授權"))
                {
                    MessageBox.Show("未經授權，無法傳送訊息，請重新登錄連接!", "提醒視窗", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    LineNotifyLib.DeleteLineToken();
                    this.canLine = false;
                    Logger.TraceLog("[LINE][未經授權，無法傳送訊息]");
                }
                else if (string.IsNullOrEmpty(Global.Trader.LineToken))
                    this.LineNotifySet_Load(this, null);
            }
            else
                Logger.TraceLog("[LINE]" + msg);

            if (aT)
                this.lb_remain.Text = accessToken ?? "";
            return aT;
        }

        /// <summary>
        /// Writes setting as XML under the application's startup folder. StreamWriter replaces an
        /// existing file. A missing FormSetting\LineSetting folder or any other error is only
        /// logged, so the settings are not saved.
        /// </summary>
        public void SaveSetting()
        {
            try
            {
                Logger.TraceLog("[LINE][儲存設定]");
                string fileName = Path.Combine(Application.StartupPath, "FormSetting", "LineSetting", "LineNotifySetting.xml");
                XmlSerializer formatter = new XmlSerializer(typeof(LNSetting));
                using (StreamWriter stream = new StreamWriter(fileName))
                {
                    formatter.Serialize(stream, this.setting);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[LINE][儲存設定錯誤]", ex);
            }
        }

        /// <summary>
        /// Reads the XML written by SaveSetting, or uses the LNSetting defaults when the file is
        /// absent. The relative path is resolved against the process's current directory. A read or
        /// parse error is logged, and the controls keep their values.
        /// </summary>
        private void LoadSetting()
        {
            try
            {
                Logger.TraceLog("[LINE][讀取設定]");
                string path = Path.Combine("FormSetting", "LineSetting");
                if (File.Exists(Path.Combine(path, "LineNotifySetting.xml")))
                {
                    XmlSerializer formatter = new XmlSerializer(typeof(LNSetting));
                    using (StreamReader stream = new StreamReader(Path.Combine(path, "LineNotifySetting.xml")))
                    {
                        this.setting = (LNSetting)formatter.Deserialize(stream);
                    }
                }
                else
                    this.setting = new LNSetting();

                // Changing Checked raises the CheckedChanged handlers. They run before the number
                // boxes are filled below, so their clamping applies to the previous texts, which
                // the loaded texts then overwrite. A loaded cb_oiprofit also starts timer3 this
                // way.
                this.cb_trade.Checked = this.setting.tradeNotify;
                this.cb_order.Checked = this.setting.orderNotify;
                this.cb_profit_notify.Checked = this.setting.profitNotify;
                this.cb_loss_notify.Checked = this.setting.lossNotify;
                this.cb_autorun.Checked = this.setting.autorunNotify;
                this.cb_oiprofit.Checked = this.setting.oiprofitNotify;
                this.cb_oiprofit_add_lots.Checked = this.setting.oiprofit_add_lots;
                this.ns_profit_base.txtQty.Text = this.setting.profit_base;
                this.ns_profit_gap.txtQty.Text = this.setting.profit_gap;
                this.ns_loss_base.txtQty.Text = this.setting.loss_base;
                this.ns_loss_gap.txtQty.Text = this.setting.loss_gap;
                this.ns_autorun_time.txtQty.Text = this.setting.autorunTime;
                this.ns_oi_profit.txtQty.Text = this.setting.oi_profit;
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[LINE][讀取設定錯誤]", ex);
            }
        }

        private DataView DvOIReport;
        private DataView DvOIProfitReport;
        private DataView DvOrderReport;
        private LNSetting setting;
        /// <summary>
        /// Shared alert state: account-trader key, then product name, then object[4] of next profit
        /// threshold, next loss threshold, profit text and lots text. timer1 adds and removes
        /// entries, timer3 reads them, and the checkbox handlers reset thresholds under a lock.
        /// </summary>
        private Dictionary<string, Dictionary<string, object[]>> profit_dic = new Dictionary<string, Dictionary<string, object[]>>();
        /// <summary>
        /// Persisted form options. XmlSerializer needs the public parameterless constructor and
        /// public fields. Thresholds and times are kept as the raw box texts and copied back
        /// verbatim.
        /// </summary>
        public class LNSetting
        {
            public bool tradeNotify, orderNotify, profitNotify, lossNotify, autorunNotify, oiprofitNotify, oiprofit_add_lots;
            public string profit_base, profit_gap, loss_base, loss_gap, autorunTime, oi_profit;
            public LNSetting()
            {
                this.tradeNotify = false;
                this.orderNotify = false;
                this.profitNotify = false;
                this.lossNotify = false;
                this.autorunNotify = false;
                this.oiprofitNotify = false;
                this.oiprofit_add_lots = false;
                // Defaults: profit and loss alerts from 10000 in steps of 5000, idle auto-start
                // after 15 minutes, summaries every 5 minutes.
                this.profit_base = "10000";
                this.profit_gap = "5000";
                this.loss_base = "10000";
                this.loss_gap = "5000";
                this.autorunTime = "15";
                this.oi_profit = "5";
            }
        }

        /// <summary>
        /// cursorPosition and t2 track cursor idle time for timer2. isStart records the started
        /// state. isStopTimer keeps the timer ticks from re-enabling themselves, and canLine gates
        /// Send.
        /// </summary>
        Point cursorPosition;
        Stopwatch t2;
        bool isStart;
        bool isStopTimer;
        bool canLine;
        #endregion

        #region UI Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. timer1 ticks every 2000 ms and timer3 every 6000 ms until an
        /// interval is set, and both start only through code. timer2 is enabled here with 30000 ms,
        /// so the idle check runs as soon as the form exists.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ll_linenotify_link = new System.Windows.Forms.LinkLabel();
            this.btnUnReg = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ns_autorun_time = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.lb_remain = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_autorun = new System.Windows.Forms.CheckBox();
            this.grp_setting = new System.Windows.Forms.GroupBox();
            this.cb_oiprofit_add_lots = new System.Windows.Forms.CheckBox();
            this.ns_oi_profit = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.cb_oiprofit = new System.Windows.Forms.CheckBox();
            this.ns_loss_gap = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.ns_loss_base = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ns_profit_gap = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.ns_profit_base = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.cb_trade = new System.Windows.Forms.CheckBox();
            this.cb_order = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cb_profit_notify = new System.Windows.Forms.CheckBox();
            this.cb_loss_notify = new System.Windows.Forms.CheckBox();
            this.btnReg = new System.Windows.Forms.Button();
            this.btnSendMsg = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.panel1.SuspendLayout();
            this.grp_setting.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ll_linenotify_link);
            this.panel1.Controls.Add(this.btnUnReg);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.ns_autorun_time);
            this.panel1.Controls.Add(this.lb_remain);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cb_autorun);
            this.panel1.Controls.Add(this.grp_setting);
            this.panel1.Controls.Add(this.btnReg);
            this.panel1.Controls.Add(this.btnSendMsg);
            this.panel1.Controls.Add(this.btnStart);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(295, 512);
            this.panel1.TabIndex = 9;
            // 
            // ll_linenotify_link
            // 
            this.ll_linenotify_link.AutoSize = true;
            this.ll_linenotify_link.Location = new System.Drawing.Point(196, 43);
            this.ll_linenotify_link.Name = "ll_linenotify_link";
            this.ll_linenotify_link.Size = new System.Drawing.Size(91, 12);
            this.ll_linenotify_link.TabIndex = 23;
            this.ll_linenotify_link.TabStop = true;
            this.ll_linenotify_link.Text = "LINE Notify 官網";
            this.ll_linenotify_link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_linenotify_link_LinkClicked);
            // 
            // btnUnReg
            // 
            this.btnUnReg.Location = new System.Drawing.Point(203, 8);
            this.btnUnReg.Name = "btnUnReg";
            this.btnUnReg.Size = new System.Drawing.Size(75, 31);
            this.btnUnReg.TabIndex = 22;
            this.btnUnReg.Text = "刪除連接";
            this.btnUnReg.UseVisualStyleBackColor = true;
            this.btnUnReg.Visible = false;
            this.btnUnReg.Click += new System.EventHandler(this.btnUnReg_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label8.Location = new System.Drawing.Point(12, 51);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(113, 12);
            this.label8.TabIndex = 21;
            this.label8.Text = "剩餘可發筆數/小時\r\n";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(176, 353);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 12);
            this.label6.TabIndex = 17;
            this.label6.Text = "分鐘後自動啟動";
            // 
            // ns_autorun_time
            // 
            this.ns_autorun_time.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ns_autorun_time.Location = new System.Drawing.Point(91, 345);
            this.ns_autorun_time.Name = "ns_autorun_time";
            this.ns_autorun_time.Size = new System.Drawing.Size(72, 27);
            this.ns_autorun_time.TabIndex = 20;
            // 
            // lb_remain
            // 
            this.lb_remain.AutoSize = true;
            this.lb_remain.Font = new System.Drawing.Font("新細明體", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lb_remain.ForeColor = System.Drawing.Color.Red;
            this.lb_remain.Location = new System.Drawing.Point(133, 45);
            this.lb_remain.Name = "lb_remain";
            this.lb_remain.Size = new System.Drawing.Size(54, 21);
            this.lb_remain.TabIndex = 18;
            this.lb_remain.Text = "1000";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(9, 380);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(272, 112);
            this.label1.TabIndex = 8;
            this.label1.Text = "※本功用使用LINE公司提供服務\r\n    第一次需設定YMF與Line\"登錄連接\"\r\n\r\n" +
    "※訊息由個人電腦送出\r\n    YMF需開啟且網路正常才能傳訊\r\n\r\n※LINE 限制一小時最多一千筆" +
    "";
            // 
            // cb_autorun
            // 
            this.cb_autorun.AutoSize = true;
            this.cb_autorun.Location = new System.Drawing.Point(15, 351);
            this.cb_autorun.Name = "cb_autorun";
            this.cb_autorun.Size = new System.Drawing.Size(72, 16);
            this.cb_autorun.TabIndex = 13;
            this.cb_autorun.Text = "游標靜止";
            this.cb_autorun.UseVisualStyleBackColor = true;
            this.cb_autorun.CheckedChanged += new System.EventHandler(this.cb_autorun_CheckedChanged);
            // 
            // grp_setting
            // 
            this.grp_setting.Controls.Add(this.cb_oiprofit_add_lots);
            this.grp_setting.Controls.Add(this.ns_oi_profit);
            this.grp_setting.Controls.Add(this.cb_oiprofit);
            this.grp_setting.Controls.Add(this.ns_loss_gap);
            this.grp_setting.Controls.Add(this.ns_loss_base);
            this.grp_setting.Controls.Add(this.label5);
            this.grp_setting.Controls.Add(this.label4);
            this.grp_setting.Controls.Add(this.ns_profit_gap);
            this.grp_setting.Controls.Add(this.ns_profit_base);
            this.grp_setting.Controls.Add(this.cb_trade);
            this.grp_setting.Controls.Add(this.cb_order);
            this.grp_setting.Controls.Add(this.label3);
            this.grp_setting.Controls.Add(this.label2);
            this.grp_setting.Controls.Add(this.cb_profit_notify);
            this.grp_setting.Controls.Add(this.cb_loss_notify);
            this.grp_setting.Location = new System.Drawing.Point(9, 76);
            this.grp_setting.Name = "grp_setting";
            this.grp_setting.Size = new System.Drawing.Size(275, 260);
            this.grp_setting.TabIndex = 7;
            this.grp_setting.TabStop = false;
            this.grp_setting.Text = "通知內容";
            // 
            // cb_oiprofit_add_lots
            // 
            this.cb_oiprofit_add_lots.AutoSize = true;
            this.cb_oiprofit_add_lots.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cb_oiprofit_add_lots.Location = new System.Drawing.Point(51, 226);
            this.cb_oiprofit_add_lots.Name = "cb_oiprofit_add_lots";
            this.cb_oiprofit_add_lots.Size = new System.Drawing.Size(106, 16);
            this.cb_oiprofit_add_lots.TabIndex = 21;
            this.cb_oiprofit_add_lots.Text = "加上\"在倉部位\"";
            this.cb_oiprofit_add_lots.UseVisualStyleBackColor = true;
            // 
            // ns_oi_profit
            // 
            this.ns_oi_profit.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ns_oi_profit.Location = new System.Drawing.Point(113, 193);
            this.ns_oi_profit.Name = "ns_oi_profit";
            this.ns_oi_profit.Size = new System.Drawing.Size(72, 27);
            this.ns_oi_profit.TabIndex = 19;
            // 
            // cb_oiprofit
            // 
            this.cb_oiprofit.AutoSize = true;
            this.cb_oiprofit.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cb_oiprofit.Location = new System.Drawing.Point(6, 197);
            this.cb_oiprofit.Name = "cb_oiprofit";
            this.cb_oiprofit.Size = new System.Drawing.Size(216, 16);
            this.cb_oiprofit.TabIndex = 17;
            this.cb_oiprofit.Text = "在倉損益通知 每                           分鐘";
            this.cb_oiprofit.UseVisualStyleBackColor = true;
            this.cb_oiprofit.CheckedChanged += new System.EventHandler(this.cb_oiprofit_CheckedChanged);
            // 
            // ns_loss_gap
            // 
            this.ns_loss_gap.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ns_loss_gap.Location = new System.Drawing.Point(113, 155);
            this.ns_loss_gap.Name = "ns_loss_gap";
            this.ns_loss_gap.Size = new System.Drawing.Size(90, 27);
            this.ns_loss_gap.TabIndex = 11;
            // 
            // ns_loss_base
            // 
            this.ns_loss_base.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ns_loss_base.Location = new System.Drawing.Point(113, 124);
            this.ns_loss_base.Name = "ns_loss_base";
            this.ns_loss_base.Size = new System.Drawing.Size(90, 27);
            this.ns_loss_base.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(46, 162);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(215, 12);
            this.label5.TabIndex = 16;
            this.label5.Text = "損失每增加                                  通知一次";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 131);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(239, 12);
            this.label4.TabIndex = 15;
            this.label4.Text = "單商品損失超過                                  開始通知";
            // 
            // ns_profit_gap
            // 
            this.ns_profit_gap.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ns_profit_gap.Location = new System.Drawing.Point(113, 82);
            this.ns_profit_gap.Name = "ns_profit_gap";
            this.ns_profit_gap.Size = new System.Drawing.Size(90, 27);
            this.ns_profit_gap.TabIndex = 8;
            // 
            // ns_profit_base
            // 
            this.ns_profit_base.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ns_profit_base.Location = new System.Drawing.Point(113, 49);
            this.ns_profit_base.Name = "ns_profit_base";
            this.ns_profit_base.Size = new System.Drawing.Size(90, 27);
            this.ns_profit_base.TabIndex = 7;
            // 
            // cb_trade
            // 
            this.cb_trade.AutoSize = true;
            this.cb_trade.Location = new System.Drawing.Point(6, 21);
            this.cb_trade.Name = "cb_trade";
            this.cb_trade.Size = new System.Drawing.Size(72, 16);
            this.cb_trade.TabIndex = 5;
            this.cb_trade.Text = "成交回報";
            this.cb_trade.UseVisualStyleBackColor = true;
            this.cb_trade.CheckedChanged += new System.EventHandler(this.cb_trade_CheckedChanged);
            // 
            // cb_order
            // 
            this.cb_order.AutoSize = true;
            this.cb_order.Location = new System.Drawing.Point(94, 21);
            this.cb_order.Name = "cb_order";
            this.cb_order.Size = new System.Drawing.Size(72, 16);
            this.cb_order.TabIndex = 6;
            this.cb_order.Text = "委託回報";
            this.cb_order.UseVisualStyleBackColor = true;
            this.cb_order.CheckedChanged += new System.EventHandler(this.cb_order_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(46, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(215, 24);
            this.label3.TabIndex = 14;
            this.label3.Text = "\r\n獲利每增加                                  通知一次";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(239, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "單商品獲利超過                                  開始通知";
            // 
            // cb_profit_notify
            // 
            this.cb_profit_notify.AutoSize = true;
            this.cb_profit_notify.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cb_profit_notify.Location = new System.Drawing.Point(6, 56);
            this.cb_profit_notify.Name = "cb_profit_notify";
            this.cb_profit_notify.Size = new System.Drawing.Size(27, 16);
            this.cb_profit_notify.TabIndex = 9;
            this.cb_profit_notify.Text = " ";
            this.cb_profit_notify.UseVisualStyleBackColor = true;
            this.cb_profit_notify.CheckedChanged += new System.EventHandler(this.cb_profit_notify_CheckedChanged);
            // 
            // cb_loss_notify
            // 
            this.cb_loss_notify.AutoSize = true;
            this.cb_loss_notify.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cb_loss_notify.Location = new System.Drawing.Point(6, 128);
            this.cb_loss_notify.Name = "cb_loss_notify";
            this.cb_loss_notify.Size = new System.Drawing.Size(27, 16);
            this.cb_loss_notify.TabIndex = 12;
            this.cb_loss_notify.Text = " ";
            this.cb_loss_notify.UseVisualStyleBackColor = true;
            this.cb_loss_notify.CheckedChanged += new System.EventHandler(this.cb_loss_notify_CheckedChanged);
            // 
            // btnReg
            // 
            this.btnReg.Location = new System.Drawing.Point(204, 8);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new System.Drawing.Size(75, 31);
            this.btnReg.TabIndex = 3;
            this.btnReg.Text = "登錄連接";
            this.btnReg.UseVisualStyleBackColor = true;
            this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
            // 
            // btnSendMsg
            // 
            this.btnSendMsg.Location = new System.Drawing.Point(342, 90);
            this.btnSendMsg.Name = "btnSendMsg";
            this.btnSendMsg.Size = new System.Drawing.Size(75, 23);
            this.btnSendMsg.TabIndex = 4;
            this.btnSendMsg.Text = "發送";
            this.btnSendMsg.UseVisualStyleBackColor = true;
            this.btnSendMsg.Visible = false;
            this.btnSendMsg.Click += new System.EventHandler(this.btnSendMsg_Click);
            // 
            // btnStart
            // 
            this.btnStart.Font = new System.Drawing.Font("新細明體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnStart.Location = new System.Drawing.Point(12, 6);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(182, 33);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "啟動";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Enabled = true;
            this.timer2.Interval = 30000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // timer3
            // 
            this.timer3.Interval = 6000;
            this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
            // 
            // LineNotifySet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(295, 512);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MinimumSize = new System.Drawing.Size(60, 38);
            this.Name = "LineNotifySet";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LINE訊息通知";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LineNotifySet_FormClosing);
            this.Load += new System.EventHandler(this.LineNotifySet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grp_setting.ResumeLayout(false);
            this.grp_setting.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Controls created in InitializeComponent. Each ns_ box is a NumberScroll whose txtQty
        /// text is parsed by the handlers above.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnReg;
        private System.Windows.Forms.Button btnSendMsg;
        private System.Windows.Forms.CheckBox cb_trade;
        private System.Windows.Forms.CheckBox cb_order;
        private System.Windows.Forms.GroupBox grp_setting;
        private BRIVATIX.UserControls.CustomControls.NumberScroll ns_profit_base;
        private BRIVATIX.UserControls.CustomControls.NumberScroll ns_profit_gap; 
        private System.Windows.Forms.CheckBox cb_profit_notify;
        private BRIVATIX.UserControls.CustomControls.NumberScroll ns_loss_gap; 
        private BRIVATIX.UserControls.CustomControls.NumberScroll ns_loss_base; 
        private System.Windows.Forms.CheckBox cb_loss_notify;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.CheckBox cb_autorun;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lb_remain;
        private System.Windows.Forms.CheckBox cb_oiprofit;
        private BRIVATIX.UserControls.CustomControls.NumberScroll ns_oi_profit;
        private System.Windows.Forms.Timer timer3;
        private BRIVATIX.UserControls.CustomControls.NumberScroll ns_autorun_time;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox cb_oiprofit_add_lots;
        private System.Windows.Forms.Button btnUnReg;
        private System.Windows.Forms.LinkLabel ll_linenotify_link;
        #endregion
    }
}
