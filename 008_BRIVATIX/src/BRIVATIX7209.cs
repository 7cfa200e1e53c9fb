/*
 * Places a two-leg futures calendar-spread order from one form. The spread symbol arrives through
 * OnRecvMessage, either from another screen or from the symbol dialog, and is kept in Packet and
 * shown in lblSymbol. On send, btnGO_Click validates the inputs, splits the symbol into near and
 * far legs with SpreadLegs, and builds a single YOrder: the near leg goes on the chosen side and
 * the far leg on the opposite side at the same price. That order is then sent once for a single
 * account, or once per account of a selected group with its quantity scaled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRIVATIX.Order;

namespace BRIVATIX
{
    /// <summary>
    /// [7209] 跨月單: a calendar spread of domestic futures ("near/far", e.g. TXFA4/B4). The spread
    /// price goes with the near leg on the chosen side and the far leg on the other side.
    /// </summary>
    public partial class BRIVATIX7209 : TBrivatixForm
    {
        public BRIVATIX7209()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
            // Packet starts as a fresh packet so picSetSymbol_Click and btnGO_Click can read
            // Packet.Symbol before any message has arrived.
            Packet = new TMessagePacket();
        }

        private void BRIVATIX7209_Load(object sender, EventArgs e)
        {
            comROD.SelectedIndex = 0;
            // The handler is called directly because radBuy is checked before the designer
            // attaches CheckedChanged, so the buy background colour would otherwise not be applied
            // at load.
            radBuySell_CheckedChanged(radBuy, EventArgs.Empty);
        }

        /// <summary>Takes the spread symbol of the packet (from the main window or another screen).</summary>
        public override void OnRecvMessage(TMessagePacket Packet)
        {
            // A null packet or one with an empty symbol is ignored, and the current symbol stays.
            if (Packet == null || Packet.Symbol == "") return;
            this.Packet = Packet;
            lblSymbol.Text = Packet.Symbol;
            txtPrice.Focus();
        }

        private void picSetSymbol_Click(object sender, EventArgs e)
        {
            TMessagePacket packet = new TMessagePacket();
            packet.Symbol = Packet.Symbol;
            new BRIVATIX_Symbol(packet) { IsShowCrossFutures = true, IsShowForeignCommodity = false }.ShowDialog(this);
            // The dialog works on a copy; if it leaves the copy's symbol empty, the current symbol
            // is kept.
            if (packet.Symbol == "") return;
            OnRecvMessage(packet);
        }

        private void radBuySell_CheckedChanged(object sender, EventArgs e)
        {
            this.BackColor = radBuy.Checked ? ColorSetting.Instance.ColorBF : ColorSetting.Instance.ColorSF;
        }

        private void txtQty_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                new Qty(txtQty).ShowDialog();
        }

        /// <summary>The two legs of a spread symbol: "A/B", where a two-character B is A's month code.</summary>
        public static string[] SpreadLegs(string symbol)
        {
            // Example: "TXFA4/B4" splits into "TXFA4" and "B4"; because "B4" has two characters,
            // the last two characters of "TXFA4" are replaced, giving the legs "TXFA4" and
            // "TXFB4".
            string[] ss = symbol.Split('/');
            // Null is returned unless there is exactly one '/' and the first part has at least 3
            // characters.
            if (ss.Length != 2 || ss[0].Length < 3) return null;
            // A second part longer or shorter than two characters, such as "TXFC4", is used as the
            // far leg unchanged.
            string far = ss[1].Length == 2 ? ss[0].Substring(0, ss[0].Length - 2) + ss[1] : ss[1];
            return new string[] { ss[0], far };
        }

        private void btnGO_Click(object sender, EventArgs e)
        {
            string[] legs = Packet.Symbol == "" ? null : SpreadLegs(Packet.Symbol);
            if (legs == null)
            {
                MessageBox.Show("請選擇跨月商品!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (UcGroupAccount.combo_Actno.SelectedIndex == -1)
            {
                MessageBox.Show("請先選擇帳號!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            double price;
            if (!double.TryParse(txtPrice.Text.Trim(), out price))
            {
                MessageBox.Show("請輸入委託價差!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPrice.Focus();
                return;
            }
            ushort qty;
            // The quantity must parse as 1 to 65535; zero is rejected, and MaxLength 3 caps typed
            // input at 999.
            if (!ushort.TryParse(txtQty.Text.Trim(), out qty) || qty == 0)
            {
                MessageBox.Show("請輸入委託口數!!", "委託口數", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtQty.Focus();
                return;
            }

            // Only Symbol is set on these packets; their Commodity and MaturityYearMonth are read
            // below.
            TMessagePacket near = new TMessagePacket();
            near.Symbol = legs[0];
            TMessagePacket far = new TMessagePacket();
            far.Symbol = legs[1];

            YOrder order = new YOrder();
            order.UpdtFlag = YOrder.UpdtFlagEnum.新增;
            order.TradeKind = YOrder.TradeKindEnum.期貨;
            order.OrderKind = YOrder.OrderKindEnum.自動新平倉;
            switch (comROD.Text)
            {
                case "IOC": order.TmInForce = YOrder.TmInForceEnum.IOC; break;
                case "FOK": order.TmInForce = YOrder.TmInForceEnum.FOK; break;
                default: order.TmInForce = YOrder.TmInForceEnum.ROD; break;
            }
            order.IsCrossMonth = true;
            order.Limit = YOrder.LimitEnum.限價;
            order.Price = txtPrice.Text.Trim();
            order.Side = radBuy.Checked ? YOrder.SideEnum.買 : YOrder.SideEnum.賣;
            order.Symbol = near.Symbol;
            order.Commodity = near.Commodity;
            order.MaturityYearMonth = near.MaturityYearMonth;
            order.StrikePrice = "0";
            order.CP = 'F';
            // Side2 is always the opposite of Side, and Price2 copies Price, so both legs carry
            // the single spread price.
            order.Side2 = radBuy.Checked ? YOrder.SideEnum.賣 : YOrder.SideEnum.買;
            order.Symbol2 = far.Symbol;
            order.MaturityYearMonth2 = far.MaturityYearMonth;
            order.StrikePrice2 = "0";
            order.CP2 = 'F';
            order.Limit2 = order.Limit;
            order.Price2 = order.Price;

            if (Global.PersonalSetting.ConfirmOrder)
            {
                ChangeConfirm cc = new ChangeConfirm("新", Packet.Symbol + "\n" + order.Price + "\n" + qty + " 口\n",
                    order.Side == YOrder.SideEnum.買 ? "B" : "S", this);
                if (cc.ShowDialog(this) != DialogResult.OK) return;
            }

            // An empty SelectedValue means a group entry is selected; the group's accounts are the
            // items from index 1, so a count of 1 leaves none.
            if (UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                if (UcGroupAccount.combo_Actno.Items.Count == 1)
                {
                    MessageBox.Show("此群組無設定帳號!!", "群組帳號", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                for (int i = 1; i < UcGroupAccount.combo_Actno.Items.Count; i++)
                {
                    DataRowView drv = (DataRowView)UcGroupAccount.combo_Actno.Items[i];
                    // Example: qty 2 with an order_multiple of 3 gives 6 lots on each leg; a
                    // multiple of 0 gives 0, so that row is recorded but not sent.
                    order.OrdQty = order.OrdQty2 = (ushort)(qty * Convert.ToUInt16(drv["order_multiple"]));
                    order.Account = drv["account"].ToString();
                    order.SalesID = drv["sales_id"].ToString();
                    order.Broker = drv["branch"].ToString();
                    // The same order object is reused for every account, so each one gets a new
                    // ClOrdID before it is recorded.
                    order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                    BRIVATIXOrderLib.OrderNewRecord(ref order);
                    if (order.OrdQty > 0) order.SendOrder();
                }
            }
            else
            {
                order.OrdQty = order.OrdQty2 = qty;
                order.Account = UcGroupAccount.Account;
                order.SalesID = UcGroupAccount.SalesID;
                order.Broker = UcGroupAccount.Broker;
                order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                BRIVATIXOrderLib.OrderNewRecord(ref order);
                order.SendOrder();
            }
            // Runs once after every order of this click, whether one order or many were sent.
            BRIVATIXOrderLib.WriteNetworkId();
        }
    }
}
