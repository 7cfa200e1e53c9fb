/*
 * A WinForms control that manages conditional "cloud" orders for one futures symbol through a
 * CloudQuery自營 client. On Load it hooks the host form's events, shows the bid/ask touch columns,
 * and starts a worker thread running Process along with a one-second timer. Process drains
 * s.frm.orderCloudList under a lock and sends each entry as a new order or a deletion. When the
 * queue is empty, it refreshes the list through CLQuery on the UI thread and then blocks on
 * arEvent. CLQuery fetches rows from the server, and CLRedraw rebuilds buyCloudList and
 * sellCloudList keyed by price before asking s.frm to redraw. Closing the host hides the columns,
 * clears CloudRun and stops the worker.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;

using BRIVATIX.UserControls;
using BRIVATIX.UserControls.CustomControls;
using BRIVATIX.UserControls.OrderBar.MiniTradePlus;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    public class CloudWizard_FuturesDealer : UserControl
    {
        public System.Data.DataTable dt = new System.Data.DataTable();
        public DateTime lastUpdate = DateTime.MinValue;
        /// <summary>
        /// Width in pixels given to the host form when the control loads.
        /// </summary>
        int 不展寬 = 80;
        /// <summary>
        /// Starts unsignalled. Process waits on it whenever the queue is empty, and each Set
        /// releases one wait.
        /// </summary>
        public AutoResetEvent arEvent = new AutoResetEvent(false);
        /// <summary>
        /// Must be assigned before the control loads, because Load dereferences it to attach
        /// handlers and set its width.
        /// </summary>
        public Form host;
        public BRIVATIX72052 frm72052;
        private WizardSetting s;
        /// <summary>
        /// SetCLWForm applies its row filter only when this view is non-null.
        /// </summary>
        public DataView DvCloudlist;
        private Thread ThreadCloudAPI;
        private IContainer components;
        public  CloudQuery自營 cq;
        string sym = string.Empty;
        public CloudWizard_FuturesDealer(WizardSetting setting)
        {            
            s = setting;
            InitializeComponent();
            // The server setting is expected as "host:port". Anything that does not split into
            // exactly two parts falls back to the built-in local endpoint.
            string[] ipport = BRIVATIX.ByServer.Get("lib", "自營雲端IPPORT").Split(':');
            if (ipport.Length == 2)
            {                
                cq = new CloudQuery自營(ipport[0], lib.ConvertSafe<Int32>(ipport[1]));
            }
            else
            {
                cq = new CloudQuery自營("127.0.0.1", 9550);
            }
        }
        private void CloudWizard_Load(object sender, EventArgs e)
        {
            // This needs s.frm to sit two parents below an BRIVATIX72052, or the cast throws.
            frm72052 = (BRIVATIX72052)s.frm.Parent.Parent;
            // Each handler is removed before it is added, so a repeated Load on the same host does
            // not attach it twice. Removing a handler that was never attached does nothing.
            host.FormClosing -= new FormClosingEventHandler(CloudWizard_FormClosing);
            host.FormClosed -= new FormClosedEventHandler(CloudWizard_FormClosed);
            host.MouseUp -= new MouseEventHandler(CloudWizard_MouseUp);
            host.FormClosing += new FormClosingEventHandler(CloudWizard_FormClosing);
            host.FormClosed += new FormClosedEventHandler(CloudWizard_FormClosed);
            host.MouseUp += new MouseEventHandler(CloudWizard_MouseUp);
            host.Width = 不展寬;
            nsTick.txtQty.TextChanged += new EventHandler(txtQty_TextChanged);
            // This check runs before CloudRun is set true below, so it reflects the state left
            // from an earlier session.
            if (s.CloudRun)
            {
                groupBox1.BackColor = Color.Orange;
            }
            s.CloudKind = Order.YOrder.LimitEnum.限價;
            rbnTick.Checked = true;
            // txtQty_TextChanged is already hooked at this point, so restoring the text also
            // writes the value straight back into s.Cloud_Tick.
            nsTick.txtQty.Text = s.Cloud_Tick;
            nsTick.scrollBarQty.Minimum = 0; nsTick.scrollBarQty.Maximum = 999;
            (s.frm.dgBidAsk.Cols["BidCloudTouch"]).Visible = true;
            (s.frm.dgBidAsk.Cols["AskCloudTouch"]).Visible = true;
            // Re-lays out the order bar so that the two newly visible columns fit.
            s.frm.MiniTradePlus_Resize(null, null);
            s.CloudRun = true;
            SetCLWForm();
            // The thread is foreground by default, so it keeps the process alive until
            // CloudWizard_FormClosed stops it.
            ThreadCloudAPI = new Thread(Process);
            ThreadCloudAPI.Priority = ThreadPriority.Normal;
            ThreadCloudAPI.Start();
            timer1.Start();
            Global.TraderStatisticsInfo["CloudWizard"] = "1";
            s.CloudRun = true;
            SetCLWForm();
            Logger.TraceLog("[自營雲端單][啟動] " + s.Packet.Symbol);
        }
        /// <summary>
        /// Shows the symbol in the host title and limits the view to rows matching the symbol,
        /// account and sales ID. Each value is escaped before it goes into the filter literal.
        /// </summary>
        public void SetCLWForm()
        {
            host.Text = frm72052.Symbol;
            if (DvCloudlist != null)
            {
                sym = s.frm.Packet.Symbol;
                DvCloudlist.RowFilter = "[trade_symbol]='" + EscapeFilterValue(sym) + "' AND [account]='" + EscapeFilterValue(s.frm.UcGroupAccount.Account) + "' AND [ae_no]='" + EscapeFilterValue(s.frm.UcGroupAccount.SalesID) + "'";
            }
        }
        /// <summary>
        /// Doubles single quotes, so a'b becomes a''b inside a RowFilter string literal. A null
        /// value becomes an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }
        /// <summary>
        /// Hides the touch columns and clears CloudRun, so the timer will not restart itself.
        /// Exceptions are only logged, so the close goes ahead anyway.
        /// </summary>
        void CloudWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                (s.frm.dgBidAsk.Cols["BidCloudTouch"]).Visible = false;
                (s.frm.dgBidAsk.Cols["AskCloudTouch"]).Visible = false;
                s.frm.MiniTradePlus_Resize(null, null);
                s.CloudRun = false;
                timer1.Stop();
                Logger.TraceLog("[自營雲端單][關閉中] " + s.Packet.Symbol);
            }
            catch (Exception ee)
            {
                Logger.TraceLog("[自營雲端單][關閉錯誤]Exception:" + ee.Message);
            }
        }
        void CloudWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (ThreadCloudAPI != null)
            {
                // While entries are still queued, this blocks the UI thread for 5 seconds to give
                // the worker time to send them before the abort.
                if (s.frm.orderCloudList.Count > 0) { System.Threading.Thread.Sleep(5000); }//等5秒
                ThreadCloudAPI.Abort();
                //Wait For Complete 
                bool Finish = ThreadCloudAPI.Join(3 * 1000);
                if (false == Finish)
                {
                    ThreadCloudAPI.Interrupt();
                }
                ThreadCloudAPI = null;
            }
             Logger.TraceLog("[自營雲端單][關閉] " + s.Packet.Symbol);
        }
        /// <summary>
        /// A click on the host moves focus to the order bar's quantity box. If the box already has
        /// focus, the click selects its text instead.
        /// </summary>
        void CloudWizard_MouseUp(object sender, MouseEventArgs e)
        {
            if (!frm72052.miniTradePlus1.txtQty.Focused)
            {
                frm72052.miniTradePlus1.txtQty.Focus();
            }
            else
            {
                frm72052.miniTradePlus1.txtQty.SelectAll();
            }
        }
        #region 一般事件
        /// <summary>
        /// Keeps s.Cloud_Tick in step with the tick box. CLOrder sends that value with every order.
        /// </summary>
        void txtQty_TextChanged(object sender, System.EventArgs e)
        {
            s.Cloud_Tick = nsTick.txtQty.Text;
        }
        #endregion
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Stopping first means a slow CLQuery cannot overlap the next tick.
            timer1.Stop();

            // A refresh runs only after more than 600,000 ms (10 minutes) since lastUpdate. For
            // example, with lastUpdate at 10:00:00, a tick at 10:10:01 gives 601,000 ms and
            // queries.
            if ((DateTime.Now - lastUpdate).TotalMilliseconds > 60 * 10 * 1000 && s.frm.UcGroupAccount.Account != string.Empty)
            {
                CLQuery(s.frm.UcGroupAccount.Account, s.frm.UcGroupAccount.SalesID);
                Logger.TraceLog("[自營雲端單Timer]" + s.Packet.Symbol + " ");
            }

            if (s.CloudRun) { timer1.Start(); }
        }
        /// <summary>
        /// Worker loop. It runs until the host is disposed, and any exception is logged and the
        /// loop continues.
        /// </summary>
        public void Process()
        {
            CloudOrderInfo cr = null;//觸價中資料暫存
            while (true)
            {
                try
                {
                    //實際送下單機
                    lock (s.frm.orderCloudList)
                    {
                        // The dequeue happens inside a lock on the queue object itself, so
                        // anything enqueueing must lock the same object.
                        if (s.frm.orderCloudList.Count > 0)
                            cr = s.frm.orderCloudList.Dequeue();
                        else
                            cr = null;
                    }
                    if (cr == null)
                    {
                        //先更新畫面再等待。
                        if (host.IsHandleCreated)
                        {
                            // Invoke runs CLQuery synchronously on the UI thread, which it needs
                            // because it touches the timer, the host and the redraw. The
                            // IsHandleCreated check avoids Invoke before a window handle exists.
                            host.Invoke((MethodInvoker)(() =>
                            {
                                CLQuery(s.frm.UcGroupAccount.Account, frm72052.UcGroupAccount.SalesID);
                            }));
                        }
                        // There is no timeout, so a newly queued entry is picked up only after
                        // arEvent is set.
                        this.arEvent.WaitOne();
                        //等待資料進來
                    }
                    else
                    {
                        // Deletion entries use cr.單號 as the order number. For new orders, CLOrder
                        // stores the server's response text into cr.單號 through its out parameter.
                        if (cr.is刪單)
                        {                            
                            if (CLDelete(cr.單號))
                            {
                                Logger.TraceLog("自營雲端單刪除成功 " + cr.sym + " " + cr.acnt + " " + cr.ae + " 觸價位置 " + cr.bs + " " + cr.設定觸價價格);
                            }
                            else
                            {
                                Logger.TraceLog("自營雲端單刪除失敗 " + cr.sym + " " + cr.acnt + " " + cr.ae + " 觸價位置 " + cr.bs + " " + cr.設定觸價價格);
                            }
                        }
                        else if (CLOrder(cr.acnt, cr.ae, cr.bs, cr.openclose, cr.sym, cr.口數, cr.設定觸價價格, cr.建立時成交價, frm72052.Packet.StrikePrice, out cr.單號))
                        {
                            Logger.TraceLog("自營自點雲端單成功 " + cr.sym + " " + cr.acnt + " " + cr.ae + " 觸價位置 " + cr.bs + " " + cr.設定觸價價格 + " TICK " + s.Cloud_Tick + " 目前成交價 " + s.frm.最新報價 + " 總雲端單數(觸價中)" + (s.frm.buyCloudList.Count + s.frm.sellCloudList.Count));
                        }
                        else
                        {
                            Logger.TraceLog("自營自點雲端單失敗 " + cr.sym + " " + cr.acnt + " " + cr.ae + " 觸價位置 " + cr.bs + " " + cr.設定觸價價格 + " TICK " + s.Cloud_Tick + " 目前成交價 " + s.frm.最新報價 + " 總雲端單數(觸價中)" + (s.frm.buyCloudList.Count + s.frm.sellCloudList.Count));
                        }
                    }
                    // Checked only after an item is handled or a wait ends, so a blocked wait
                    // keeps the loop alive.
                    if (host.IsDisposed)
                        break;

                }
                catch (Exception e)
                {
                    Logger.TraceLog("Process " + e.Message);
                }
            }
        }
        /// <summary>
        /// Returns at once when either the account or the sales ID is empty. A response starting
        /// with "無法" is treated as an error: it shows a message box, stops the timer and closes the
        /// host.
        /// </summary>
        public virtual void CLQuery(string acnt, string ae)
        {
            if (acnt == string.Empty || ae == string.Empty) return;
            try
            {
                DateTime start = DateTime.Now;
                string responseJson;
                cq.CLQuery自營(acnt, ae, s.Packet.Symbol, out responseJson);
                if (responseJson.StartsWith("無法"))
                {
                    lib.ShowErrorBox(responseJson);
                    timer1.Stop();
                    host.Close();
                    return;
                }
                DateTime post = DateTime.Now;
                DateTime redraw;
                CLRedraw(responseJson);
                redraw = DateTime.Now;

                DateTime end = DateTime.Now;
                Logger.TraceLog("[自營雲端單][取資料][成功][耗時]" + (end - start).TotalSeconds);
                lastUpdate = DateTime.Now;
            }
            catch (System.InvalidOperationException ie)
            {
                // InvalidOperationException and TimeoutException still stamp lastUpdate, which
                // defers the timer's retry by 10 minutes. Other exceptions leave it unchanged, so
                // a stale lastUpdate brings another query on the next one-second tick.
                lastUpdate = DateTime.Now;
                Logger.TraceLog("[自營雲端單][QueryIOE][" + ie.Message + "]" + ie.StackTrace);

            }
            catch (System.TimeoutException te)
            {
                lastUpdate = DateTime.Now;
                Logger.TraceLog("[自營雲端單][Query逾時][" + te.Message + "]" + te.StackTrace);
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[自營雲端單][Query][" + ex.Message + "]" + ex.StackTrace);
            }
        }
        /// <summary>
        /// An empty response clears both price lists and redraws. Otherwise each row must have at
        /// least six comma-separated cells, read as side in cell 3, price in cell 4 and quantity in
        /// cell 5.
        /// </summary>
        public void CLRedraw(string responseJson)
        {
            if (responseJson.Length == 0)
            {
                lastUpdate = DateTime.Now;
                dt.Clear();
                lock (s.frm.buyCloudList) { s.frm.buyCloudList.Clear(); }
                lock (s.frm.sellCloudList) { s.frm.sellCloudList.Clear(); }
                s.frm.ReDrawCloudOrder();
                return;
            }
            // Rows are split on CRLF, and blank lines are dropped.
            string[] rows = responseJson.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            dt.Clear();
            lock (s.frm.buyCloudList) { s.frm.buyCloudList.Clear(); }
            lock (s.frm.sellCloudList) { s.frm.sellCloudList.Clear(); }
            foreach (string row in rows)
            {
                string[] cells = row.Split(',');
                double price = lib.ConvertSafe<double>(cells[4]);
                string side = cells[3].ToString();
                int qty = lib.ConvertSafe<int>(cells[5]);
                string sGuid;
                Guid gu = Guid.NewGuid();
                sGuid = gu.ToString();

                // Only "B" counts as buy, and every other side value goes to the sell list. A row
                // with cells 3, 4 and 5 of B, 100.5 and 2 adds a quantity-2 entry under
                // buyCloudList[100.5]. Entries at the same price queue up in arrival order.
                if (side == "B")
                {
                    lock (s.frm.buyCloudList)
                    {
                        if (!s.frm.buyCloudList.ContainsKey(price))
                        {
                            s.frm.buyCloudList.Add(price, new Queue<CloudOrderInfo>());
                        }
                        s.frm.buyCloudList[price].Enqueue(new CloudOrderInfo(price,s.frm.最新報價, qty, sGuid));
                    }
                }
                else
                {
                    lock (s.frm.sellCloudList)
                    {
                        if (!s.frm.sellCloudList.ContainsKey(price))
                        {
                            s.frm.sellCloudList.Add(price, new Queue<CloudOrderInfo>());
                        }
                        s.frm.sellCloudList[price].Enqueue(new CloudOrderInfo(price, s.frm.最新報價, qty, sGuid));
                    }
                }
            }
            s.frm.ReDrawCloudOrder();
        }
        private void btnQuery_Click(object sender, EventArgs e)
        {
            // A manual refresh that ignores the 10-minute timer threshold.
            Logger.TraceLog("[自營雲端單][查詢雲端單] " + s.Packet.Symbol);
            CLQuery(s.frm.UcGroupAccount.Account, s.frm.UcGroupAccount.SalesID);
        }
        /// <summary>
        /// Sends the order with s.CloudKind, s.Cloud_Tick and the contract's last trading day. On
        /// success the server message is redrawn on the UI thread and returned. On failure it shows
        /// an error box and returns false. On an exception it returns false, and responseJson stays
        /// empty.
        /// </summary>
        public virtual bool CLOrder(string acnt, string ae, string side, string openclose, string sym, int lot, double condition_value, double 當時成交價, double strike_price, out string responseJson)
        {
            responseJson = string.Empty;
            try
            {
                DateTime start = DateTime.Now;
                string msg;
                if (cq.CLOrder自營(acnt, ae, side, sym, lot, condition_value, 當時成交價, strike_price, s.CloudKind, s.Cloud_Tick, s.Packet.x最後交易日, openclose, out msg))
                {
                    responseJson = msg;
                    // Process calls this from the worker thread, so the redraw is marshalled
                    // through Invoke. A call already on the UI thread redraws directly.
                    if (host.InvokeRequired)
                        host.Invoke((MethodInvoker)(() => { CLRedraw(msg); }));
                    else
                        CLRedraw(responseJson);
                    DateTime done = DateTime.Now;
                    Console.WriteLine("Total Order =" + (done - start).TotalSeconds);
                    Logger.TraceLog("[自營雲端單][下單][成功][耗時]" + (done - start).TotalSeconds);
                    return true;
                }
                else
                {
                    DateTime done = DateTime.Now;
                    Console.WriteLine("Total Order =" + (done - start).TotalSeconds);
                    Logger.TraceLog("[自營雲端單][下單][失敗][耗時]" + (done - start).TotalSeconds);
                    lib.ShowErrorBox("下單失敗! " + msg);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[自營雲端單][下單][例外錯誤][" + ex.Message + "]" + ex.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Returns the client's result as is and does not redraw. Any exception is logged and
        /// turned into false.
        /// </summary>
        public virtual bool CLDelete(string order_no)
        {
            try
            {
                DateTime start = DateTime.Now;
                if (cq.CLDelete自營(order_no))
                {
                    DateTime done = DateTime.Now;
                    Console.WriteLine("Total Delete =" + (done - start).TotalSeconds);
                    Logger.TraceLog("[自營雲端單][取消][成功][耗時]" + (done - start).TotalSeconds);
                    return true;
                }
                else
                {
                    DateTime done = DateTime.Now;
                    Console.WriteLine("Total Delete =" + (done - start).TotalSeconds);
                    Logger.TraceLog("[自營雲端單][取消][失敗1][耗時]" + (done - start).TotalSeconds);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[自營雲端單][取消][例外錯誤][" + ex.Message + "]" + ex.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Delegates to the client with the given side, symbol and condition value. The client's
        /// message is discarded, and only its boolean result is returned.
        /// </summary>
        public bool CLDeleteAll2(string acnt, string ae, string side, string sym, double condition_value)
        {
            string msg=string.Empty;
            return cq.CLDeleteAll自營2(acnt, ae, side, sym, condition_value, out msg);
        }
        
        /// <summary>
        /// CLDeleteBuy and CLDeleteSell differ only in the fixed side, "B" or "S", passed to
        /// CLDeleteAll自營3.
        /// </summary>
        public bool CLDeleteBuy(string acnt, string ae, string sym)
        {
            string msg = string.Empty;
            return cq.CLDeleteAll自營3(acnt, ae, "B", sym, out msg);
        }
        public bool CLDeleteSell(string acnt, string ae, string sym)
        {
            string msg = string.Empty;
            return cq.CLDeleteAll自營3(acnt, ae, "S", sym, out msg);
        }
        /// <summary>
        /// Disposing components also disposes timer1, which the designer created inside that
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing) { if (disposing && components != null) { components.Dispose(); } base.Dispose(disposing); }
        /// <summary>
        /// Builds a group box docked left that holds the tick box, the limit radio button and the
        /// query button. It also creates the 1000 ms timer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nsTick = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.rbnTick = new System.Windows.Forms.RadioButton();
            this.btnQuery = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nsTick);
            this.groupBox1.Controls.Add(this.rbnTick);
            this.groupBox1.Controls.Add(this.btnQuery);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(67, 150);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "雲端單";
            // 
            // nsTick
            // 
            this.nsTick.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nsTick.Location = new System.Drawing.Point(6, 60);
            this.nsTick.Name = "nsTick";
            this.nsTick.Size = new System.Drawing.Size(55, 28);
            this.nsTick.TabIndex = 3;
            // 
            // rbnTick
            // 
            this.rbnTick.AutoSize = true;
            this.rbnTick.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbnTick.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbnTick.Location = new System.Drawing.Point(12, 24);
            this.rbnTick.Name = "rbnTick";
            this.rbnTick.Size = new System.Drawing.Size(39, 29);
            this.rbnTick.TabIndex = 6;
            this.rbnTick.TabStop = true;
            this.rbnTick.Text = "限價±";
            this.rbnTick.UseVisualStyleBackColor = true;
            // 
            // btnQuery
            // 
            this.btnQuery.BackColor = System.Drawing.SystemColors.Control;
            this.btnQuery.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnQuery.Location = new System.Drawing.Point(5, 99);
            this.btnQuery.Margin = new System.Windows.Forms.Padding(0);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(55, 40);
            this.btnQuery.TabIndex = 34;
            this.btnQuery.Text = "查詢\r\n觸價中";
            this.btnQuery.UseVisualStyleBackColor = false;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // CloudWizard_FuturesDealer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CloudWizard_FuturesDealer";
            this.Size = new System.Drawing.Size(66, 150);
            this.Load += new System.EventHandler(this.CloudWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        private GroupBox groupBox1;
        private RadioButton rbnTick;
        private UserControls.CustomControls.NumberScroll nsTick;
        private Button btnQuery;
        private System.Windows.Forms.Timer timer1;
    }
}
