/*
 * Drives a one-symbol order bar: the header picks account, symbol and quantity, and a three-column
 * grid lists a ladder of prices between buy and sell cells. SetSymbol unhooks the old symbol's
 * quote callback, hooks the new one and builds the ladder. Each quote marks the row equal to the
 * last price, and the ladder is rebuilt when no row matches. A left click on a side cell, or a
 * caller's SendOrder, turns a price and the quantity box into a limit ROD order for one account or
 * for each account of a group.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Lib;
using BRIVATIX.Order;
using BRIVATIX.UserControls.CustomControls;
using C1.Win.C1FlexGrid;

namespace BRIVATIX.UserControls.OrderBar
{
    /// <summary>
    /// Narrow order bar of one symbol: account, symbol button, quantity and a price ladder whose
    /// 買/賣 cells send a limit order at the row's price. The ladder is built in ticks around the
    /// last price and follows the symbol's quotes.
    /// </summary>
    public class MiniTradeBar : UserControl
    {
        /// <summary>
        /// 20 ticks on each side of the centre price, plus the centre row.
        /// </summary>
        private const int LadderRows = 41;

        public ucGroupAccount UcGroupAccount;
        public Button picSetSymbol;
        public NumberScroll numberScroll1;
        private Label lblSymbol;
        private Panel panelTop;
        private C1FlexGrid dgBidAsk;

        public TMessagePacket Packet = new TMessagePacket();
        private bool isShowAccount = true;
        private string centerPrice = "";

        public MiniTradeBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// After this layout the grid keeps only its header row, so it stays empty until a symbol
        /// is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new Panel();
            this.UcGroupAccount = new ucGroupAccount();
            this.picSetSymbol = new Button();
            this.lblSymbol = new Label();
            this.numberScroll1 = new NumberScroll();
            this.dgBidAsk = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.dgBidAsk)).BeginInit();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.Location = new Point(0, 0);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new Size(240, 24);
            this.UcGroupAccount.TabIndex = 0;
            // 
            // picSetSymbol
            // 
            this.picSetSymbol.Location = new Point(0, 26);
            this.picSetSymbol.Name = "picSetSymbol";
            this.picSetSymbol.Size = new Size(40, 23);
            this.picSetSymbol.TabIndex = 1;
            this.picSetSymbol.Text = "商品";
            this.picSetSymbol.UseVisualStyleBackColor = true;
            this.picSetSymbol.Click += new EventHandler(this.picSetSymbol_Click);
            // 
            // lblSymbol
            // 
            this.lblSymbol.Location = new Point(44, 26);
            this.lblSymbol.Name = "lblSymbol";
            this.lblSymbol.Size = new Size(110, 23);
            this.lblSymbol.TabIndex = 2;
            this.lblSymbol.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numberScroll1
            // 
            this.numberScroll1.Location = new Point(156, 26);
            this.numberScroll1.Name = "numberScroll1";
            this.numberScroll1.Size = new Size(80, 23);
            this.numberScroll1.TabIndex = 3;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.UcGroupAccount);
            this.panelTop.Controls.Add(this.picSetSymbol);
            this.panelTop.Controls.Add(this.lblSymbol);
            this.panelTop.Controls.Add(this.numberScroll1);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new Size(240, 52);
            this.panelTop.TabIndex = 0;
            // 
            // dgBidAsk
            // 
            this.dgBidAsk.AllowEditing = false;
            this.dgBidAsk.Dock = DockStyle.Fill;
            this.dgBidAsk.Name = "dgBidAsk";
            this.dgBidAsk.TabIndex = 1;
            this.dgBidAsk.MouseUp += new MouseEventHandler(this.dgBidAsk_MouseUp);
            // 
            // MiniTradeBar
            // 
            this.Controls.Add(this.dgBidAsk);
            this.Controls.Add(this.panelTop);
            this.Name = "MiniTradeBar";
            this.Size = new Size(240, 640);
            this.Resize += new EventHandler(this.BRIVATIX7205_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dgBidAsk)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

            this.dgBidAsk.Cols.Count = 3;
            this.dgBidAsk.Cols.Fixed = 0;
            this.dgBidAsk.Rows.Count = 1;
            this.dgBidAsk.Rows.Fixed = 1;
            this.dgBidAsk[0, 0] = "買";
            this.dgBidAsk[0, 1] = "價格";
            this.dgBidAsk[0, 2] = "賣";
        }

        /// <summary>The account picker is shown.</summary>
        public bool IsShowAccount
        {
            get { return isShowAccount; }
            set
            {
                isShowAccount = value;
                UcGroupAccount.Visible = value;
                // Lays out again at once, since the header height depends on this flag.
                BRIVATIX7205_Resize(this, EventArgs.Empty);
            }
        }

        /// <summary>Order quantity shown in the quantity box.</summary>
        public string SetQty
        {
            set { numberScroll1.txtQty.Text = value; }
        }

        /// <summary>Shows the symbol, builds its price ladder and follows its quotes.</summary>
        public void SetSymbol(TMessagePacket packet)
        {
            // Runs while Packet still holds the previous symbol, so that symbol's quote entry
            // drops this handler before Packet is replaced.
            Closeing();
            Packet = packet;
            lblSymbol.Text = packet.Symbol == "" ? "" : lib.chg_option(packet.Symbol);
            // An empty symbol only clears the label: no quotes are followed and the grid keeps its
            // previous rows.
            if (packet.Symbol == "") return;
            ThreadCallBack.DelegateQuote(packet.Symbol, Quote_ItemChanged);
            SetVerticalScrollbarToMiddle("");
        }

        public void picSetSymbol_Click(object sender, EventArgs e)
        {
            TMessagePacket packet = new TMessagePacket();
            packet.Symbol = Packet.Symbol;
            // The dialog works on a copy, and its choice is read back from that same object. An
            // empty result leaves the bar unchanged.
            new BRIVATIX_Symbol(packet) { IsShowFlex = false }.ShowDialog();
            if (packet.Symbol == "") return;
            SetSymbol(packet);
        }

        /// <summary>
        /// Rebuilds the ladder around price (the last price when empty) and scrolls that row to
        /// the middle of the grid.
        /// </summary>
        public void SetVerticalScrollbarToMiddle(string price)
        {
            if (Packet == null || Packet.Symbol == "") return;
            if (price == "") price = lib.GetQuotePrice("+0", Packet.Symbol);
            centerPrice = price;
            int half = LadderRows / 2;
            dgBidAsk.Rows.Count = dgBidAsk.Rows.Fixed + LadderRows;
            for (int i = 0; i < LadderRows; i++)
            {
                // Row i holds the price half - i ticks away. Rows 0 to 20 (20 down to 0 ticks) go
                // through the 賣 side, and rows 21 to 40 go through the 買 side with the count made
                // positive, so the centre price lands in grid row Fixed + 20.
                int ticks = half - i;
                string p = ticks >= 0
                    ? lib.GetTickPriceByHotKey(YOrder.SideEnum.賣, price, ticks.ToString(), Packet.Symbol)
                    : lib.GetTickPriceByHotKey(YOrder.SideEnum.買, price, (-ticks).ToString(), Packet.Symbol);
                int row = dgBidAsk.Rows.Fixed + i;
                dgBidAsk[row, 0] = "";
                dgBidAsk[row, 1] = p;
                dgBidAsk[row, 2] = "";
            }
            int visible = Math.Max(1, dgBidAsk.BottomRow - dgBidAsk.TopRow + 1);
            // Scrolls so that the centre row sits mid-view. With one fixed row and 15 visible
            // rows, TopRow = 1 + 20 - 7 = 14, which shows rows 14 to 28 around row 21.
            dgBidAsk.TopRow = Math.Max(dgBidAsk.Rows.Fixed, dgBidAsk.Rows.Fixed + half - visible / 2);
        }

        /// <summary>
        /// Sends a limit order of the bar's quantity at pos ticks from the last price
        /// (lib.GetQuotePrice "+n"/"-n").
        /// </summary>
        public void SendOrder(YOrder.SideEnum side, int pos)
        {
            // pos 3 gives "+3", pos -2 gives "-2" and 0 gives "+0", the same key used elsewhere
            // for the last price.
            string kind = pos >= 0 ? "+" + pos : "-" + (-pos);
            SendOrder(side, lib.GetQuotePrice(kind, Packet.Symbol), lib.ConvertSafe<ushort>(numberScroll1.txtQty.Text));
        }

        /// <summary>
        /// Sends a limit ROD order of the symbol for the chosen account, or for every account of
        /// the chosen group (quantity times the account's order_multiple).
        /// </summary>
        public void SendOrder(YOrder.SideEnum side, string price, ushort qty)
        {
            if (Packet == null || Packet.Symbol == "") return;
            if (UcGroupAccount.combo_Actno.SelectedIndex == -1)
            {
                MessageBox.Show("請先選擇帳號!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (qty == 0)
            {
                MessageBox.Show("請輸入委託口數 !!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            YOrder order = new YOrder();
            order.UpdtFlag = YOrder.UpdtFlagEnum.新增;
            // Only CP 'F' is treated as a future; any other value is sent as a single option.
            order.TradeKind = Packet.CP == 'F' ? YOrder.TradeKindEnum.期貨 : YOrder.TradeKindEnum.單式選擇權;
            order.OrderKind = YOrder.OrderKindEnum.自動新平倉;
            order.TmInForce = YOrder.TmInForceEnum.ROD;
            order.Limit = YOrder.LimitEnum.限價;
            order.Symbol = Packet.Symbol;
            order.Commodity = Packet.Commodity;
            order.MaturityYearMonth = Packet.MaturityYearMonth;
            order.StrikePrice = Packet.StrikePrice.ToString();
            order.CP = Packet.CP;
            order.IsForeign = Packet.IsForeign;
            order.Exchange = Packet.Exchange;
            order.Side = side;
            order.Price = price;

            // The database timer is paused while orders go out and is restarted afterwards
            // whenever IsUpdateDBEachTime is set.
            if (Global.IsUpdateDBEachTime && Global.timerUpdateDB.Enabled)
                Global.timerUpdateDB.Stop();
            if (UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                // Item 0 is the whole group; the accounts follow it.
                for (int i = 1; i < UcGroupAccount.combo_Actno.Items.Count; i++)
                {
                    DataRowView drv = (DataRowView)UcGroupAccount.combo_Actno.Items[i];
                    // One order object is reused, and each account overwrites the quantity, the
                    // account fields and ClOrdID. Example: qty 2 and order_multiple 3 give 6 lots,
                    // while a multiple of 0 still records the order but does not send it.
                    order.OrdQty = (ushort)(qty * Convert.ToUInt16(drv["order_multiple"]));
                    order.Account = drv["account"].ToString();
                    order.SalesID = drv["sales_id"].ToString();
                    order.Broker = drv["branch"].ToString();
                    order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                    BRIVATIXOrderLib.OrderNewRecord(ref order);
                    if (order.OrdQty > 0)
                        order.SendOrder();
                }
            }
            else
            {
                order.OrdQty = qty;
                order.Account = UcGroupAccount.Account;
                order.SalesID = UcGroupAccount.SalesID;
                order.Broker = UcGroupAccount.Broker;
                order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                BRIVATIXOrderLib.OrderNewRecord(ref order);
                order.SendOrder();
            }
            // Written once, after every account of this call has taken its ID.
            BRIVATIXOrderLib.WriteNetworkId();
            if (Global.IsUpdateDBEachTime)
                Global.timerUpdateDB.Start();
        }

        /// <summary>Stops following the symbol's quotes (the hosting screen is closing).</summary>
        public void Closeing()
        {
            // The key check keeps the indexer from failing for a symbol that was never hooked.
            if (Packet != null && Packet.Symbol != "" && ThreadCallBack.dictGotQuote_7205.ContainsKey(Packet.Symbol))
                ThreadCallBack.dictGotQuote_7205[Packet.Symbol] -= Quote_ItemChanged;
        }

        public void BRIVATIX7205_Resize(object sender, EventArgs e)
        {
            panelTop.Height = isShowAccount ? 52 : 26;
            int top = isShowAccount ? 26 : 0;
            UcGroupAccount.Width = Width;
            picSetSymbol.Top = lblSymbol.Top = numberScroll1.Top = top;
            // Keeps the quantity box 2 pixels from the right edge but never left of the label. At
            // Width 240 it sits at 158, and the label gets 158 - 44 - 2 = 112 pixels.
            numberScroll1.Left = Math.Max(lblSymbol.Left, Width - numberScroll1.Width - 2);
            lblSymbol.Width = Math.Max(0, numberScroll1.Left - lblSymbol.Left - 2);
            // Three equal columns of at least 30 pixels each; a 242-pixel client area gives 80
            // each.
            int w = Math.Max(30, (dgBidAsk.ClientSize.Width - 2) / 3);
            dgBidAsk.Cols[0].Width = w;
            dgBidAsk.Cols[1].Width = w;
            dgBidAsk.Cols[2].Width = w;
        }

        /// <summary>Recentres the ladder when the last price leaves it.</summary>
        private void Quote_ItemChanged(object item)
        {
            // Quotes arrive through the quote callback, and this check drops calls that come
            // before the handle exists or after disposal, when BeginInvoke cannot be used.
            if (IsDisposed || !IsHandleCreated) return;
            BeginInvoke((MethodInvoker)delegate
            {
                string last = lib.GetQuotePrice("+0", Packet.Symbol);
                bool inLadder = false;
                for (int r = dgBidAsk.Rows.Fixed; r < dgBidAsk.Rows.Count; r++)
                {
                    // Matching is by text, so the quote string must equal the ladder's formatting
                    // of that price. Every row's markers are set or cleared on each quote.
                    bool isLast = Convert.ToString(dgBidAsk[r, 1]) == last;
                    if (isLast) inLadder = true;
                    dgBidAsk[r, 0] = isLast ? "▶" : "";
                    dgBidAsk[r, 2] = isLast ? "◀" : "";
                }
                // A rebuild blanks the side columns, so the new last-price row is marked on the
                // next quote.
                if (!inLadder) SetVerticalScrollbarToMiddle(last);
            });
        }

        /// <summary>A click on a 買 or 賣 cell sends an order at the row's price.</summary>
        private void dgBidAsk_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            HitTestInfo hti = dgBidAsk.HitTest(e.X, e.Y);
            // Only the 買 (column 0) and 賣 (column 2) cells of data rows act; the header row and
            // the price column are ignored.
            if (hti.Row < dgBidAsk.Rows.Fixed || (hti.Column != 0 && hti.Column != 2)) return;
            string price = Convert.ToString(dgBidAsk[hti.Row, 1]);
            if (price == "") return;
            SendOrder(hti.Column == 0 ? YOrder.SideEnum.買 : YOrder.SideEnum.賣, price, lib.ConvertSafe<ushort>(numberScroll1.txtQty.Text));
        }
    }
}
