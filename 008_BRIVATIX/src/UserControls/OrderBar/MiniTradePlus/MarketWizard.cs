/*
 * Runs a narrow order panel whose sell and buy buttons send either a market order or a limit order
 * priced by lib.GetQuotePrice from a signed offset. All choices live in the shared setting s,
 * which supplies the instrument, quantity, account combo and open/close combo. Load copies s into
 * the radio buttons and offset box, then ChangeExchange may force limit mode for the current
 * exchange. Each click picks price, limit kind and time-in-force, and SendOrder checks the
 * account, asks for confirmation if configured, pauses the DB update timer, and sends one order
 * per group account or one for a single account.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using BRIVATIX;
using BRIVATIX.Order;

using DallaTor;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    public partial class MarketWizard : UserControl
    {
        /// <summary>
        /// Shared setting object. Every handler reads or writes it, so values chosen here persist
        /// with the setting rather than the control.
        /// </summary>
        SyncharonizeSetting s;
        public MarketWizard(SyncharonizeSetting setting)
        {
            InitializeComponent();
            s = setting;
        }

        private void MarketWizard_Load(object sender, EventArgs e)
        {
            nsTick.txtQty.TextChanged += new EventHandler(txtQty_TextChanged);
            btnSellMarket.BackColor = BRIVATIX.ColorSetting.Instance.ColorSF;
            btnBuyMarket.BackColor = BRIVATIX.ColorSetting.Instance.ColorBF;
            this.BackColor = System.Drawing.Color.Orange;
            // Any CP other than 'F' forces limit mode before the radio buttons are set, so only
            // futures can open in market mode.
            if (s.Packet.CP != 'F')
            {
                s.MarketKind = YOrder.LimitEnum.限價;
            }
            if (s.MarketKind == YOrder.LimitEnum.市價)
            {
                rbnMarket.Checked = true;
            }
            else
            {
                rbnTick.Checked = true;
            }
            // Runs after the radio choice so it can override it: checking rbnTick unchecks
            // rbnMarket, whose CheckedChanged handler switches s.MarketKind to limit.
            ChangeExchange();

            // A minimum of -10 lets the offset go negative. The text is assigned after the
            // TextChanged hook from Load's first line, so this assignment also writes the value
            // back to s.MarketTick.
            nsTick.scrollBarQty.Minimum = -10;
            nsTick.txtQty.Text = s.MarketTick;
        }

        public void ChangeExchange()
        {
            // If no exchange row matches, nothing changes and market mode stays available.
            DataRow[] dataRows = Global.DtExchange.Select("exchange_id = '" + s.Packet.Exchange + "'");
            if (dataRows.Length > 0)
            {
                if (dataRows[0]["order_type"].ToString().IndexOf("市價") < 0)
                {
                    rbnMarket.Enabled = false;
                    rbnTick.Checked = true;
                }
            }
        }

        /// <summary>
        /// Stores the raw text unparsed; the click handlers later prefix it with a sign.
        /// </summary>
        void txtQty_TextChanged(object sender, EventArgs e)
        {
            s.MarketTick = nsTick.txtQty.Text;
        }

        /// <summary>
        /// Limit mode prices at the quote with a "+" offset and uses ROD; market mode sends price
        /// "0" with IOC. For example, MarketTick "2" is passed as "+2".
        /// </summary>
        private void btnBuyMarket_Click(object sender, EventArgs e)
        {
            string price = "0";
            YOrder.LimitEnum le = YOrder.LimitEnum.市價;
            YOrder.TmInForceEnum tie = YOrder.TmInForceEnum.IOC;

            if (s.MarketKind == YOrder.LimitEnum.限價)
            {
                price = lib.GetQuotePrice("+" + s.MarketTick, s.Packet.Symbol);
                le = YOrder.LimitEnum.限價;
                tie = YOrder.TmInForceEnum.ROD;
            }
            else
                price = "0";

            // Quantity comes from the setting's own quantity box, not from this panel.
            SendOrder(s.Packet, YOrder.SideEnum.買, price, lib.ConvertSafe<ushort>(s.txtQty.Text), le, tie);
        }

        private void btnSellMarket_Click(object sender, EventArgs e)
        {
            string price = "0";
            YOrder.LimitEnum le = YOrder.LimitEnum.市價;
            YOrder.TmInForceEnum tie = YOrder.TmInForceEnum.IOC;

            if (s.MarketKind == YOrder.LimitEnum.限價)
            {
                // The sell side mirrors the buy side but uses a "-" offset, so "2" becomes "-2".
                price = lib.GetQuotePrice("-" + s.MarketTick, s.Packet.Symbol);
                le = YOrder.LimitEnum.限價;
                tie = YOrder.TmInForceEnum.ROD;
            }
            else
                price = "0";

            SendOrder(s.Packet, YOrder.SideEnum.賣, price, lib.ConvertSafe<ushort>(s.txtQty.Text), le, tie);
        }

        public void SendOrder(BRIVATIX.TMessagePacket Packet, YOrder.SideEnum iptSide, string iprPrice, ushort BaseQty, YOrder.LimitEnum limit, YOrder.TmInForceEnum TmInForce)
        {
            // With no account or group selected, nothing is built and the timer is left untouched.
            if (s.UcGroupAccount.combo_Actno.SelectedIndex == -1)
            {
                MessageBox.Show("請先選擇帳號!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // An empty SelectedValue marks a group entry. The group combo's commit handler is
            // called as if the group were chosen again before its account rows are read below.
            if (s.UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                s.UcGroupAccount.combo_Group_SelectionChangeCommitted(s.UcGroupAccount.combo_Group, EventArgs.Empty);
            }

            YOrder SOrder;

            // Group orders are built with the next Global.batch_no_seq. The same YOrder is reused
            // for every account in the loop, so all of them carry that one batch number.
            if (s.UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                SOrder = new YOrder(++Global.batch_no_seq);
            }
            else
            {
                SOrder = new YOrder();
            }

            SOrder.UpdtFlag = YOrder.UpdtFlagEnum.新增;

            if (Packet.CP == 'F')
                SOrder.TradeKind = YOrder.TradeKindEnum.期貨;
            else
                SOrder.TradeKind = YOrder.TradeKindEnum.單式選擇權;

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

            // Values "0" to "3" map to the four order kinds. Any other value falls back to the
            // same kind as "3".
            switch (s.comOpenClose.SelectedValue.ToString())
            {
                case "0":
                    SOrder.OrderKind = YOrder.OrderKindEnum.新倉;
                    break;
                case "1":
                    SOrder.OrderKind = YOrder.OrderKindEnum.平倉;
                    break;
                case "2":
                    SOrder.OrderKind = YOrder.OrderKindEnum.當沖;
                    break;
                case "3":
                    SOrder.OrderKind = YOrder.OrderKindEnum.自動新平倉;
                    break;
                default:
                    SOrder.OrderKind = YOrder.OrderKindEnum.自動新平倉;
                    break;
            }

            if (Global.PersonalSetting.ConfirmOrder)
            {
                // The kind line is left off the confirmation text when the kind is the automatic
                // open/close one. Cancel returns here, before the DB timer is stopped, so there is
                // nothing to restart.
                ChangeConfirm cForm = new ChangeConfirm("新", lib.chg_option(SOrder.Symbol) + "\n"
                                                             + SOrder.Price + "\n"
                                                             + BaseQty.ToString() + " 口"
                                                             + (SOrder.OrderKind == YOrder.OrderKindEnum.自動新平倉 ? "\n" : "\n" + SOrder.OrderKind.ToString())
                                                             , SOrder.Side == YOrder.SideEnum.買 ? "B" : SOrder.Side == YOrder.SideEnum.賣 ? "S" : "", this);
                if (cForm.ShowDialog(this) == DialogResult.OK)
                {
                    Logger.TraceLog(this.Name + " 使用下單確認框:OK");
                }
                else
                {
                    Logger.TraceLog(this.Name + " 使用下單確認框:Cancel");
                    return;
                }
            }

            // The DB timer is stopped before sending. It is restarted below after sending.
            if (Global.IsUpdateDBEachTime && Global.timerUpdateDB.Enabled)
            {
                Global.timerUpdateDB.Stop();
            }
            #region 是否開啟獨立Thread
            #region 下單主線程

            // Group path: combo item 0 is skipped, so a count of 1 means the group has no
            // accounts. That early return restarts the timer it stopped above.
            if (s.UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                if (s.UcGroupAccount.combo_Actno.Items.Count == 1)
                {
                    MessageBox.Show("此群組無設定帳號!!", "群組帳號", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (Global.IsUpdateDBEachTime)
                        Global.timerUpdateDB.Start();
                    return;
                }

                for (int i = 1; i <= s.UcGroupAccount.combo_Actno.Items.Count - 1; i++)
                {
                    DataRowView drv = (DataRowView)s.UcGroupAccount.combo_Actno.Items[i];                    
                    // Each account's quantity is BaseQty times its order_multiple, computed as an
                    // int and cast to ushort. For example, 2 lots times a multiple of 3 gives 6.
                    // Accounts whose product is 0 are skipped.
                    SOrder.OrdQty = (ushort)(BaseQty * Convert.ToUInt16(drv["order_multiple"]));
                    SOrder.Account = drv["account"].ToString();
                    SOrder.SalesID = drv["sales_id"].ToString();
                    if (SOrder.OrdQty > 0)
                    {
                        // With the flag on, ID, record and send run on the main form's thread
                        // through Invoke. Invoke waits for completion, so each send finishes
                        // before the next account overwrites the shared SOrder fields.
                        if (Global.isMini開啟用獨立Thread)
                            Global.frmMain.Invoke(new MethodInvoker(() =>
                            {
                                SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                                SOrder.SendOrder();
                            }));
                        else
                        {
                            SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                            BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                            SOrder.SendOrder();
                        }
                    }
                }
            }
            else
            {
                // Single-account path: BaseQty is sent unmultiplied, with the sales ID taken from
                // the selected row.
                SOrder.OrdQty = BaseQty;
                SOrder.Account = s.UcGroupAccount.combo_Actno.SelectedValue.ToString();
                SOrder.SalesID = ((DataRowView)s.UcGroupAccount.combo_Actno.Items[s.UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString();
                if (Global.isMini開啟用獨立Thread)
                    Global.frmMain.Invoke(new MethodInvoker(() =>
                    {
                        SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                        BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                        SOrder.SendOrder();
                    }));
                else
                {
                    SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                    BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                    SOrder.SendOrder();
                }
            }
            // Called once per SendOrder, after all sends, whichever path ran.
            BRIVATIXOrderLib.WriteNetworkId();
            #endregion

            #endregion
            // Restarts the timer whenever per-update mode is on, then returns focus to the
            // quantity box with its text selected for the next entry.
            if (Global.IsUpdateDBEachTime)
            {
                Global.timerUpdateDB.Start();
            }
            s.txtQty.Focus();
            s.txtQty.SelectAll();
        }

        /// <summary>
        /// Only the market button is wired. Checking the tick button unchecks this one, which sets
        /// limit mode.
        /// </summary>
        private void rbnMarket_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnMarket.Checked)
                s.MarketKind = YOrder.LimitEnum.市價;
            else
                s.MarketKind = YOrder.LimitEnum.限價;
        }
    }
}
