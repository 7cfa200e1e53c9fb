/*
 * A WinForms control for repeated market orders: one button arms continuous buying and the other
 * continuous selling, and each arm submits one market IOC order at a time for the current symbol.
 * A click checks that an account is selected, marks the chosen side in curSig and starts a 90 ms
 * timer. The timer tick stops the timer and sends one order through SendOrder, which marshals the
 * actual submission onto the main form. Order callbacks for this symbol and account then decide
 * the next step. A fill ends the run, a live remainder resets the control, and an order that ends
 * with nothing filled restarts the timer for another attempt.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Common;
using System.Threading;
using System.Reflection;
using DallaTor;
using BRIVATIX.Order;
using System.Timers;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    public class ContinueMarketWizard : UserControl
    {
        /// <summary>
        /// Shared order-bar settings, giving the quote packet, the account combo, the quantity box
        /// and the market fields this control writes.
        /// </summary>
        SyncharonizeSetting s;
        /// <summary>
        /// Current run side: '+' is buy, '-' is sell, and ' ' is idle, in which case a timer tick
        /// sends nothing.
        /// </summary>
        char curSig = ' ';
        /// <summary>
        /// Created in Load and stopped on each tick, so it fires once per Start; it is set to null
        /// once it finds the control disposed.
        /// </summary>
        System.Timers.Timer CheckTimer;
        ElapsedEventHandler CallTime;
        /// <summary>
        /// Counts filled orders in the current run and is reset to zero on every arm.
        /// </summary>
        int runCnt;

        ///下單人資訊
        String SOrderAccount = "";

        ///營業員帳號
        String SOrderSalesID = "";
        /// <summary>
        /// Only stores the settings; the timer and order-callback wiring wait for Load.
        /// </summary>
        public ContinueMarketWizard(SyncharonizeSetting setting)
        {
            this.InitializeComponent();
            s = setting;
        }

        /// <summary>
        /// Forces market order kind, hooks the tick box to s.MarketTick, builds the timer and
        /// subscribes to order updates.
        /// </summary>
        private void ContinueMarketWizard_Load(object sender, EventArgs e)
        {
            nsTick.txtQty.TextChanged += new System.EventHandler(this.txtQty_TextChanged);
            s.MarketKind = YOrder.LimitEnum.市價;
            ChangeExchange();
            CallTime = new ElapsedEventHandler(CheckTimer_Elapsed);
            CheckTimer = new System.Timers.Timer();
            CheckTimer.AutoReset = true;
            CheckTimer.Interval = 90;
            CheckTimer.Elapsed += CallTime;
            nsTick.txtQty.Text = "1";
            nsTick.Enabled = false;
            // Removing before adding keeps a single subscription if Load runs more than once.
            ThreadCallBack.GotOrder_7205 -= new Global.EventHandlerArg1(Order_ItemChanged);
            ThreadCallBack.GotOrder_7205 += new Global.EventHandlerArg1(Order_ItemChanged);
        }
        /// <summary>
        /// Disables both buttons when the packet's exchange row lists no market order type; if no
        /// row matches, the buttons are left as they are.
        /// </summary>
        public void ChangeExchange()
        {
            DataRow[] dr = Global.DtExchange.Select("exchange_id = '" + s.Packet.Exchange + "'");
            if (dr.Length > 0)
            {
                if (dr[0]["order_type"].ToString().IndexOf("市價") < 0)
                {
                    btnBuyMarket.Enabled = false;
                    btnSellMarket.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Mirrors the tick box text into the shared settings on every edit, including the initial
        /// "1" set in Load.
        /// </summary>
        private void txtQty_TextChanged(object sender, EventArgs e)
        {
            s.MarketTick = nsTick.txtQty.Text;
        }
        /// <summary>
        /// Records the side and styles the buttons. An armed side gets its side colour and Popup
        /// style, the other button is hidden and the control turns orange; ' ' restores both
        /// buttons to Standard and visible.
        /// </summary>
        void CheckColor(char sig)
        {
            curSig = sig;
            switch (sig)
            {
                case '+':
                    btnBuyMarket.BackColor = ColorSetting.Instance.ColorBF;
                    btnBuyMarket.FlatStyle = FlatStyle.Popup;
                    btnSellMarket.BackColor = System.Windows.Forms.Control.DefaultBackColor;
                    btnSellMarket.Visible = false;
                    this.BackColor = System.Drawing.Color.Orange;
                    break;
                case '-':
                    btnSellMarket.BackColor = ColorSetting.Instance.ColorSF;
                    btnSellMarket.FlatStyle = FlatStyle.Popup;
                    btnBuyMarket.BackColor = System.Windows.Forms.Control.DefaultBackColor;
                    btnBuyMarket.Visible = false;
                    this.BackColor = System.Drawing.Color.Orange;
                    break;
                default:
                    btnBuyMarket.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                    btnSellMarket.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                    btnSellMarket.BackColor = System.Windows.Forms.Control.DefaultBackColor;
                    btnBuyMarket.BackColor = System.Windows.Forms.Control.DefaultBackColor;
                    btnBuyMarket.Visible = true;
                    btnSellMarket.Visible = true;
                    this.BackColor = System.Windows.Forms.Control.DefaultBackColor;
                    break;

            }
        }
        /// <summary>
        /// Caches the selected account and its sales_id for SendOrder; it returns false with no
        /// selection or an empty account value.
        /// </summary>
        bool preCheck()
        {
            if (s.UcGroupAccount.combo_Actno.SelectedIndex == -1) return false;
            if (s.UcGroupAccount.combo_Actno.SelectedValue.ToString() == "") return false;
            SOrderAccount = s.UcGroupAccount.combo_Actno.SelectedValue.ToString();
            SOrderSalesID = ((DataRowView)s.UcGroupAccount.combo_Actno.Items[s.UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString();
            return true;
        }


        /// <summary>
        /// FlatStyle doubles as the on/off state: Standard means idle, so the click arms buying,
        /// while Popup means armed, so the click stops the timer and resets the styling.
        /// </summary>
        private void btnBuyMarket_Click(object sender, EventArgs e)
        {
            if (btnBuyMarket.FlatStyle == FlatStyle.Standard)
            {
                if (!preCheck())
                {
                    lib.ShowErrorBox("請先選擇帳號!!");
                    return;
                }
                Logger.TraceLog("btnBuyMarket_Click On");
                CheckColor('+');
                runCnt = 0;
                CheckTimer.Start();
            }
            else
            {
                CheckTimer.Stop();
                CheckColor(' ');
                Logger.TraceLog("btnBuyMarket_Click Off");
            }
        }

        /// <summary>
        /// Same toggle as the buy button, arming the '-' side.
        /// </summary>
        private void btnSellMarket_Click(object sender, EventArgs e)
        {
            if (btnSellMarket.FlatStyle == FlatStyle.Standard)
            {
                if (!preCheck())
                {
                    lib.ShowErrorBox("請先選擇帳號!!");
                    return;
                }
                Logger.TraceLog("btnSellMarket_Click On");
                CheckColor('-');
                runCnt = 0;
                CheckTimer.Start();
            }
            else
            {
                CheckTimer.Stop();
                CheckColor(' ');
                Logger.TraceLog("btnSellMarket_Click Off");

            }
        }

        /// <summary>
        /// Runs on a timer thread. A disposed control, or an exception while checking it, tears the
        /// timer down instead of ordering.
        /// </summary>
        void CheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (this.IsDisposed)
                {
                    CheckTimer.Stop();
                    CheckTimer.Close();
                    CheckTimer.Dispose();
                    CheckTimer = null;
                    return;
                }
            }
            catch
            {
                CheckTimer.Stop();
                CheckTimer.Close();
                CheckTimer.Dispose();
                CheckTimer = null;
                return;
            }
            // Stopping first means each Start produces at most one order; the next one waits for
            // Order_ItemChanged to restart the timer.
            CheckTimer.Stop();
            switch (curSig)
            {
                case '+':
                    // Price "0" with LimitEnum.市價 and IOC; the quantity is read from s.txtQty, not
                    // from the tick box.
                    SendOrder(s.Packet, YOrder.SideEnum.買, "0", lib.ConvertSafe<ushort>(s.txtQty.Text), YOrder.LimitEnum.市價, YOrder.TmInForceEnum.IOC);
                    break;
                case '-':
                    SendOrder(s.Packet, YOrder.SideEnum.賣, "0", lib.ConvertSafe<ushort>(s.txtQty.Text), YOrder.LimitEnum.市價, YOrder.TmInForceEnum.IOC);
                    break;
            }
        }

        /// <summary>
        /// Builds a new YOrder from the packet and the cached account and sales ID, submits it on
        /// the main form's thread and returns the record created for it.
        /// </summary>
        public DataRow SendOrder(TMessagePacket Packet, YOrder.SideEnum iptSide, string iprPrice, ushort BaseQty, YOrder.LimitEnum limit, YOrder.TmInForceEnum TmInForce)
        {
            DataRow drTmp = null;
            YOrder SOrder = new YOrder();
            SOrder.UpdtFlag = YOrder.UpdtFlagEnum.新增;
            // CP 'F' marks a futures order; any other value is sent as a single option.
            if (Packet.CP == 'F')
            {
                SOrder.TradeKind = YOrder.TradeKindEnum.期貨;
            }
            else
            {
                SOrder.TradeKind = YOrder.TradeKindEnum.單式選擇權;
            }
            SOrder.Limit = limit;
            SOrder.Price = iprPrice;
            SOrder.TmInForce = TmInForce;
            SOrder.Symbol = Packet.Symbol;
            SOrder.StrikePrice = Packet.StrikePrice.ToString();
            SOrder.CP = Packet.CP;
            SOrder.Side = iptSide;
            SOrder.IsForeign = Packet.IsForeign;
            if (SOrder.IsForeign)
            {
                SOrder.Exchange = Packet.Exchange;
                SOrder.Commodity = Packet.Commodity;
                SOrder.MaturityYearMonth = Packet.MaturityYearMonth;
            }
            else
            {

                SOrder.Commodity = Packet.Commodity;
                SOrder.MaturityYearMonth = Packet.MaturityYearMonth;
            }

            SOrder.OrderKind = YOrder.OrderKindEnum.自動新平倉;
            bool updateDBPaused = false;
            // Pauses the periodic database update during submission when per-order updating is on,
            // and restarts it only if this call stopped it.
            if (Global.IsUpdateDBEachTime && Global.timerUpdateDB.Enabled)
            {
                Global.timerUpdateDB.Stop();
                updateDBPaused = true;
            }

            SOrder.OrdQty = BaseQty;
            SOrder.Account = SOrderAccount;
            SOrder.SalesID = SOrderSalesID;

            // 開始下單
            Global.frmMain.Invoke(
                new MethodInvoker(
                    delegate ()
                    {
                        // The ID is taken, the record created and the order sent in this order on
                        // the UI thread, so the record carries the ClOrdID before sending.
                        SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                        drTmp = BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                        SOrder.SendOrder();
                    }
                )
            );

            // Saves the network ID after the invoked block has finished.
            BRIVATIXOrderLib.WriteNetworkId();

            if (updateDBPaused)
            {
                Global.timerUpdateDB.Start();
            }
            return drTmp;
        }
        /// <summary>
        /// Reacts only to locally placed orders for this symbol and account whose price is empty,
        /// the form market orders take here.
        /// </summary>
        void Order_ItemChanged(object iptDataRow)
        {
            // A control without a handle unsubscribes itself and ignores the event.
            if (!this.IsHandleCreated)
            {
                ThreadCallBack.GotOrder_7205 -= new Global.EventHandlerArg1(Order_ItemChanged);
                return;
            }
            if (iptDataRow == null) return;
            DataRow dr = iptDataRow as DataRow;
            if (dr["本機"].ToString() == "True" && dr["Sym"].ToString() == s.Packet.Symbol && dr["acno"].ToString() == s.Packet.Account)
            {
                if (dr["price"].ToString() == "")
                {
                    // The quantity fields are read as ints and held as doubles for the remainder
                    // arithmetic.
                    double orderQty = lib.ConvertSafe<int>(dr["orig_qty"]);
                    double changeQty = lib.ConvertSafe<int>(dr["change_qty"]);
                    double tradeQty = lib.ConvertSafe<int>(dr["trade_qty"]);
                    Logger.WriteDebug(orderQty, changeQty, tradeQty);
                    // Remaining equals original minus changed minus traded; for example 2 − 0 − 1
                    // = 1 means part of the order is still live.
                    if (orderQty - changeQty - tradeQty > 0)
                    {
                        // A live remainder with a status and no 改 mark ends the run by resetting
                        // to idle; the timer is already stopped.
                        if (dr["status"].ToString() != "" && dr["改"].ToString() == "")
                        {
                            CheckColor(' ');
                        }
                    }
                    else
                    {
                        // Any traded quantity on a finished order ends the run here, since runCnt
                        // is at least 1 after the increment.
                        if (tradeQty > 0)
                        {
                            runCnt++;
                            if (runCnt > 0)
                            {
                                CheckColor(' ');
                                return;
                            }
                        }
                        // The order finished with nothing traded, so the timer restarts and the
                        // next tick sends another order on the same side.
                        CheckTimer.Start();
                    }
                }
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSellMarket;
        private System.Windows.Forms.Button btnBuyMarket;
        private BRIVATIX.UserControls.CustomControls.NumberScroll nsTick;

        /// <summary>
        /// Disposes designer components; CheckTimer is not part of components and is cleaned up
        /// from its own tick.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout places sell above buy inside a group box and wires the click and Load
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nsTick = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.btnSellMarket = new System.Windows.Forms.Button();
            this.btnBuyMarket = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nsTick);
            this.groupBox1.Controls.Add(this.btnSellMarket);
            this.groupBox1.Controls.Add(this.btnBuyMarket);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(73, 126);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "連續市價";
            // 
            // nsTick
            // 
            this.nsTick.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nsTick.Location = new System.Drawing.Point(5, 128);
            this.nsTick.Name = "nsTick";
            this.nsTick.Size = new System.Drawing.Size(62, 30);
            this.nsTick.TabIndex = 23;
            // 
            // btnSellMarket
            // 
            this.btnSellMarket.BackColor = System.Drawing.SystemColors.Control;
            this.btnSellMarket.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSellMarket.Location = new System.Drawing.Point(5, 21);
            this.btnSellMarket.Name = "btnSellMarket";
            this.btnSellMarket.Size = new System.Drawing.Size(62, 45);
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
            this.btnBuyMarket.Size = new System.Drawing.Size(62, 45);
            this.btnBuyMarket.TabIndex = 9;
            this.btnBuyMarket.Text = "買";
            this.btnBuyMarket.UseVisualStyleBackColor = false;
            this.btnBuyMarket.Click += new System.EventHandler(this.btnBuyMarket_Click);
            // 
            // ContinueMarketWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ContinueMarketWizard";
            this.Size = new System.Drawing.Size(73, 126);
            this.Load += new System.EventHandler(this.ContinueMarketWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
