/*
 * Keeps a table of price-triggered orders and sends each one when the last price of its symbol
 * crosses its trigger. Adding a condition stores a row marked 等待 and, the first time a symbol is
 * used, subscribes its quotes and registers Quote_ItemChanged. Every quote callback queues
 * CheckCondition on the UI thread. CheckCondition scans all waiting rows, not only the symbol that
 * changed, and it marks a row as triggered before sending that row's order. The Packet field holds
 * the symbol used for the next condition and is set by OnRecvMessage or by the symbol dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BRIVATIX.Order;

namespace BRIVATIX
{
    /// <summary>
    /// [7221] 期/權條件式下單: orders waiting for a price condition. Each condition names a
    /// symbol, a trigger (last price at or above / at or below a level) and the order (account,
    /// side, price or market, lots); the symbol's quotes are followed and the order goes out once
    /// when the condition is met.
    /// </summary>
    public partial class BRIVATIX7221 : TBrivatixForm
    {
        /// <summary>
        /// One row per condition, bound to dgvCondition; 委託價 holds "市價" for market orders and 狀態 is
        /// "等待" until triggered.
        /// </summary>
        private DataTable dtCondition;
        /// <summary>
        /// Symbols already registered for quotes, so each one is subscribed and handled once
        /// however many conditions use it.
        /// </summary>
        private List<string> subscribed = new List<string>();

        public BRIVATIX7221()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
            // Set here so btnAdd_Click and picSetSymbol_Click can read Packet.Symbol before any
            // symbol has arrived.
            Packet = new TMessagePacket();

            dtCondition = new DataTable("Condition");
            dtCondition.Columns.Add("商品", typeof(string));
            dtCondition.Columns.Add("條件", typeof(string));
            dtCondition.Columns.Add("觸發價", typeof(double));
            dtCondition.Columns.Add("買賣", typeof(string));
            dtCondition.Columns.Add("委託價", typeof(string));
            dtCondition.Columns.Add("口數", typeof(int));
            dtCondition.Columns.Add("帳號", typeof(string));
            dtCondition.Columns.Add("子帳", typeof(string));
            dtCondition.Columns.Add("分公司", typeof(string));
            dtCondition.Columns.Add("狀態", typeof(string));
        }

        private void BRIVATIX7221_Load(object sender, EventArgs e)
        {
            // Index 0 is "成交價 >=", which btnAdd_Click stores as ">=".
            comCondition.SelectedIndex = 0;
            dgvCondition.DataSource = dtCondition;
        }

        /// <summary>Takes the symbol of the packet as the symbol of the next condition.</summary>
        public override void OnRecvMessage(TMessagePacket Packet)
        {
            // A null packet or an empty symbol leaves the current symbol and trigger untouched.
            if (Packet == null || Packet.Symbol == "") return;
            this.Packet = Packet;
            lblSymbol.Text = Packet.Symbol;
            txtTrigger.Text = lib.GetQuotePrice("+0", Packet.Symbol);
            txtTrigger.Focus();
        }

        private void picSetSymbol_Click(object sender, EventArgs e)
        {
            TMessagePacket packet = new TMessagePacket();
            // The dialog works on a copy seeded with the current symbol; an empty symbol
            // afterwards leaves the form unchanged.
            packet.Symbol = Packet.Symbol;
            new BRIVATIX_Symbol(packet).ShowDialog(this);
            if (packet.Symbol == "") return;
            OnRecvMessage(packet);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (Packet.Symbol == "")
            {
                MessageBox.Show("請選擇商品!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (UcGroupAccount.Account == "")
            {
                MessageBox.Show("請先選擇帳號!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            double trigger;
            if (!double.TryParse(txtTrigger.Text.Trim(), out trigger))
            {
                MessageBox.Show("請輸入觸發價!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtTrigger.Focus();
                return;
            }
            double price;
            // An empty price means a market order; any other text must parse as a number.
            if (txtPrice.Text.Trim() != "" && !double.TryParse(txtPrice.Text.Trim(), out price))
            {
                MessageBox.Show("請輸入委託價格!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPrice.Focus();
                return;
            }
            int qty;
            // Lots must be a positive int; the box takes at most three typed characters, so the
            // value fits SendOrder's UInt16 conversion.
            if (!int.TryParse(txtQty.Text.Trim(), out qty) || qty <= 0)
            {
                MessageBox.Show("請輸入委託口數!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtQty.Focus();
                return;
            }

            // Stores ">=" or "<=", side "B" or "S", and status "等待"; CheckCondition and SendOrder
            // compare against exactly these strings.
            dtCondition.Rows.Add(Packet.Symbol, comCondition.SelectedIndex == 0 ? ">=" : "<=", trigger,
                radBuy.Checked ? "B" : "S", txtPrice.Text.Trim() == "" ? "市價" : txtPrice.Text.Trim(), qty,
                UcGroupAccount.Account, UcGroupAccount.SalesID, UcGroupAccount.Broker, "等待");

            if (!subscribed.Contains(Packet.Symbol))
            {
                subscribed.Add(Packet.Symbol);
                YesClntSym[] array = new YesClntSym[] { new YesClntSym(1, Packet.Symbol) };
                // Subscribes and registers the callback only for the first condition on each
                // symbol.
                Global.clsPushServer.RegSymL1(10, array);
                ThreadCallBack.DelegateQuote(Packet.Symbol, Quote_ItemChanged);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (dgvCondition.CurrentRow == null || !(dgvCondition.CurrentRow.DataBoundItem is DataRowView)) return;
            ((DataRowView)dgvCondition.CurrentRow.DataBoundItem).Row.Delete();
            // Commits the deletion so the row leaves the table and the grid at once.
            dtCondition.AcceptChanges();
        }

        private void Quote_ItemChanged(object item)
        {
            // Callbacks after the form is closed or before its handle exists are dropped;
            // BeginInvoke moves the check onto the thread that owns dtCondition.
            if (IsDisposed || !IsHandleCreated) return;
            BeginInvoke((MethodInvoker)CheckCondition);
        }

        /// <summary>Sends the order of every waiting condition whose trigger is met.</summary>
        public void CheckCondition()
        {
            // Select returns an array, so changing 狀態 inside the loop does not disturb the
            // iteration.
            foreach (DataRow row in dtCondition.Select("狀態='等待'"))
            {
                string symbol = row["商品"].ToString();
                double last = lib.ConvertSafe<double>(lib.GetQuotePrice("+0", symbol));
                // A last price of 0 is skipped, so a "<=" condition cannot fire on it.
                if (last == 0) continue;
                double trigger = Convert.ToDouble(row["觸發價"]);
                // For ">=" with trigger 17500, a last price of 17505 meets it and the status
                // becomes "已觸發 17505".
                bool met = row["條件"].ToString() == ">=" ? last >= trigger : last <= trigger;
                if (!met) continue;
                // Status changes before sending, so the row leaves the waiting set and its order
                // goes out once, even if SendOrder throws.
                row["狀態"] = "已觸發 " + last;
                SendOrder(row);
            }
        }

        private void SendOrder(DataRow row)
        {
            TMessagePacket p = new TMessagePacket();
            p.Symbol = row["商品"].ToString();

            YOrder order = new YOrder();
            order.UpdtFlag = YOrder.UpdtFlagEnum.新增;
            order.TradeKind = p.CP == 'F' ? YOrder.TradeKindEnum.期貨 : YOrder.TradeKindEnum.單式選擇權;
            // Conditional orders always use 自動新平倉; this form has no open/close choice.
            order.OrderKind = YOrder.OrderKindEnum.自動新平倉;
            order.Symbol = p.Symbol;
            order.Commodity = p.Commodity;
            order.MaturityYearMonth = p.MaturityYearMonth;
            order.StrikePrice = p.CP == 'F' ? "0" : p.StrikePrice.ToString();
            order.CP = p.CP;
            order.IsForeign = p.IsForeign;
            order.Exchange = p.Exchange;
            order.Side = row["買賣"].ToString() == "B" ? YOrder.SideEnum.買 : YOrder.SideEnum.賣;
            // Market rows go out at price "0" with IOC; any other stored price goes out as a limit
            // with ROD.
            if (row["委託價"].ToString() == "市價")
            {
                order.Limit = YOrder.LimitEnum.市價;
                order.Price = "0";
                order.TmInForce = YOrder.TmInForceEnum.IOC;
            }
            else
            {
                order.Limit = YOrder.LimitEnum.限價;
                order.Price = row["委託價"].ToString();
                order.TmInForce = YOrder.TmInForceEnum.ROD;
            }
            order.OrdQty = Convert.ToUInt16(row["口數"]);
            order.Account = row["帳號"].ToString();
            order.SalesID = row["子帳"].ToString();
            order.Broker = row["分公司"].ToString();
            // Uses the same ID, record, send and WriteNetworkId order as the wizard form.
            order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
            BRIVATIXOrderLib.OrderNewRecord(ref order);
            order.SendOrder();
            BRIVATIXOrderLib.WriteNetworkId();
            Logger.TraceLog("[7221]條件觸發", order.Symbol, row["條件"], row["觸發價"], order.Side, order.Price, order.OrdQty, order.Account);
        }

        private void BRIVATIX7221_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removes this form's callback from each subscribed symbol's entry in
            // ThreadCallBack.dictGotQuote_7205 that exists.
            foreach (string symbol in subscribed)
            {
                if (ThreadCallBack.dictGotQuote_7205.ContainsKey(symbol))
                    ThreadCallBack.dictGotQuote_7205[symbol] -= Quote_ItemChanged;
            }
        }
    }
}
