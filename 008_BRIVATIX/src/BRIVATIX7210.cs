/*
 * Runs a four-step order wizard in which the field step chooses which of the four panels is
 * visible and which caption from StepText is shown. Next calls CheckStep for the current step and
 * only then moves forward. On the last step it calls SendOrder and goes back to step 2, so the
 * next order keeps the chosen account and symbol. SendOrder reads its values straight from the
 * controls, not from the confirmation text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRIVATIX.Order;

namespace BRIVATIX
{
    /// <summary>
    /// [7210] 下單精靈: an order in four steps (account, symbol, side/price/lots, confirmation),
    /// sent when the last step is confirmed.
    /// </summary>
    public partial class BRIVATIX7210 : TBrivatixForm
    {
        /// <summary>
        /// Indexed by step, so its order must match the panels array built in the constructor.
        /// </summary>
        private static readonly string[] StepText = { "1. 選擇帳號", "2. 選擇商品", "3. 買賣、價格與口數", "4. 確認送出" };
        private Panel[] panels;
        /// <summary>
        /// Always between 0 and 3, the index of the visible panel; btnPrev and btnNext keep it in
        /// that range.
        /// </summary>
        private int step = 0;

        public BRIVATIX7210()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
            // Panel order here defines what each step means to ShowStep, CheckStep and
            // btnNext_Click.
            panels = new Panel[] { panelAccount, panelSymbol, panelOrder, panelConfirm };
        }

        private void BRIVATIX7210_Load(object sender, EventArgs e)
        {
            // Lists the rows of Global.DtComboBox whose Type is 'OpenClose', sorted by Value; the
            // default "3" falls to the default branch in SendOrder, 自動新平倉.
            comOpenClose.DataSource = new DataView(Global.DtComboBox, "[Type]='OpenClose'", "Value", DataViewRowState.CurrentRows);
            comOpenClose.ValueMember = "Value";
            comOpenClose.DisplayMember = "Display";
            comOpenClose.SelectedValue = "3";
            ShowStep();
        }

        private void ShowStep()
        {
            // Only the panel at index step is shown, and the others are hidden.
            for (int i = 0; i < panels.Length; i++)
                panels[i].Visible = i == step;
            lblStep.Text = StepText[step];
            btnPrev.Enabled = step > 0;
            btnNext.Text = step == panels.Length - 1 ? "送出" : "下一步";
            // Fills in a quoted price only when the price box is empty, so a price the user typed
            // survives going back and forth.
            if (step == 2 && !chkMarket.Checked && txtPrice.Text == "")
                txtPrice.Text = lib.GetQuotePrice("+0", commoditySelectList1.SelectedSymbol);
            // Built from the live controls; a buy limit at 17500 for 2 lots reads "買 17500  2 口".
            if (step == 3)
                lblSummary.Text = "帳號：" + UcGroupAccount.Account + "-" + UcGroupAccount.SalesID + "\n"
                    + "商品：" + lib.chg_option(commoditySelectList1.SelectedSymbol) + "\n"
                    + (radBuy.Checked ? "買 " : "賣 ") + (chkMarket.Checked ? "市價" : txtPrice.Text) + "  " + txtQty.Text + " 口";
        }

        private void chkMarket_CheckedChanged(object sender, EventArgs e)
        {
            // The price text is kept while disabled; SendOrder ignores it for market orders.
            txtPrice.Enabled = !chkMarket.Checked;
        }

        /// <summary>Checks the current step's input; false keeps the wizard on it.</summary>
        private bool CheckStep()
        {
            // Step 3 has no case, so confirming always passes.
            switch (step)
            {
                case 0:
                    if (UcGroupAccount.Account == "")
                    {
                        MessageBox.Show("請先選擇帳號!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                    break;
                case 1:
                    if (string.IsNullOrEmpty(commoditySelectList1.SelectedSymbol))
                    {
                        MessageBox.Show("請選擇商品!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                    break;
                case 2:
                    double price;
                    // A limit order needs a price that parses and is nonzero; a market order skips
                    // the check.
                    if (!chkMarket.Checked && (!double.TryParse(txtPrice.Text.Trim(), out price) || price == 0))
                    {
                        MessageBox.Show("請輸入委託價格!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    ushort qty;
                    // Lots must parse as ushort, so "0", "-1" and "70000" are all rejected;
                    // SendOrder's Convert.ToUInt16 relies on this.
                    if (!ushort.TryParse(txtQty.Text.Trim(), out qty) || qty == 0)
                    {
                        MessageBox.Show("請輸入委託口數!!", "委託口數", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    break;
            }
            return true;
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            if (step == 0) return;
            step--;
            ShowStep();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // A failed check leaves step unchanged and the same panel visible.
            if (!CheckStep()) return;
            if (step < panels.Length - 1)
            {
                step++;
                ShowStep();
                return;
            }
            SendOrder();
            // Returns to the side/price/lots panel after sending, with the account and symbol
            // still selected.
            step = 2;
            ShowStep();
        }

        private void SendOrder()
        {
            TMessagePacket p = new TMessagePacket();
            p.Symbol = commoditySelectList1.SelectedSymbol;

            YOrder order = new YOrder();
            order.UpdtFlag = YOrder.UpdtFlagEnum.新增;
            // A packet whose CP is 'F' is sent as a future; any other value is sent as a single
            // option.
            order.TradeKind = p.CP == 'F' ? YOrder.TradeKindEnum.期貨 : YOrder.TradeKindEnum.單式選擇權;
            // A null selection is treated as "3", the same value the form selects at load.
            switch (comOpenClose.SelectedValue == null ? "3" : comOpenClose.SelectedValue.ToString())
            {
                case "0": order.OrderKind = YOrder.OrderKindEnum.新倉; break;
                case "1": order.OrderKind = YOrder.OrderKindEnum.平倉; break;
                case "2": order.OrderKind = YOrder.OrderKindEnum.當沖; break;
                default: order.OrderKind = YOrder.OrderKindEnum.自動新平倉; break;
            }
            order.Symbol = p.Symbol;
            order.Commodity = p.Commodity;
            order.MaturityYearMonth = p.MaturityYearMonth;
            // Futures always send strike "0".
            order.StrikePrice = p.CP == 'F' ? "0" : p.StrikePrice.ToString();
            order.CP = p.CP;
            order.IsForeign = p.IsForeign;
            order.Exchange = p.Exchange;
            order.Side = radBuy.Checked ? YOrder.SideEnum.買 : YOrder.SideEnum.賣;
            // Market orders go out at price "0" with IOC; limit orders use the typed price with
            // ROD.
            if (chkMarket.Checked)
            {
                order.Limit = YOrder.LimitEnum.市價;
                order.Price = "0";
                order.TmInForce = YOrder.TmInForceEnum.IOC;
            }
            else
            {
                order.Limit = YOrder.LimitEnum.限價;
                order.Price = txtPrice.Text.Trim();
                order.TmInForce = YOrder.TmInForceEnum.ROD;
            }
            order.OrdQty = Convert.ToUInt16(txtQty.Text.Trim());
            order.Account = UcGroupAccount.Account;
            order.SalesID = UcGroupAccount.SalesID;
            order.Broker = UcGroupAccount.Broker;
            // The client order ID is taken first, then the order is recorded and sent, and
            // WriteNetworkId runs last.
            order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
            BRIVATIXOrderLib.OrderNewRecord(ref order);
            order.SendOrder();
            BRIVATIXOrderLib.WriteNetworkId();
        }
    }
}
