/*
 * Builds and sends new orders from this quote form, keeps its position and quantity labels
 * current, and handles the form's own control events. SendOrder reads the shared Packet, the
 * account combo in UcGroupAccount and the open/close combo. It fills one Order.YOrder, optionally
 * asks for confirmation, then records and sends it for the selected account or for every account
 * of a group. The event handlers move between contracts, open windows kept in the wizardForm and
 * shortcutForm dictionaries, reorder and resize the forms sharing one groupForm list, and check
 * other open BRIVATIX72052 forms for the same symbol and account.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

#pragma warning disable 649

namespace BRIVATIX
{
    public partial class BRIVATIX72052 : TBrivatixForm, IHotKey
    {
        #region 公用函式
        public void SendOrder(TMessagePacket Packet, Order.YOrder.SideEnum iptSide, string iprPrice, ushort BaseQty, Order.YOrder.LimitEnum limit, Order.YOrder.TmInForceEnum TmInForce)
        {
            // Index -1 means no account row is selected, so the method stops before any order
            // object is built or any timer is touched.
            if (UcGroupAccount.combo_Actno.SelectedIndex == -1)
            {
                MessageBox.Show("請先選擇帳號!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A blank SelectedValue marks the group entry, so the group combo's commit handler is
            // run as if the user had committed the group again.
            if (UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                UcGroupAccount.combo_Group_SelectionChangeCommitted(UcGroupAccount.combo_Group, EventArgs.Empty);
            }

            Order.YOrder SOrder;
            // Group sends get a YOrder built with a pre-incremented Global.batch_no_seq. The same
            // object is reused for every account in the loop below, so all of them share that
            // sequence value.
            if (UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                SOrder = new Order.YOrder(++Global.batch_no_seq);
            }
            else
            {
                SOrder = new Order.YOrder();
            }

            SOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;
            // Packet.CP picks the trade kind: 'F' is plain 期貨, 'Y' is 期貨 with IsCrossMonth set,
            // and every other value is treated as 單式選擇權.
            switch (Packet.CP)
            {
                case 'F':
                    SOrder.TradeKind =Order.YOrder.TradeKindEnum.期貨;
                    break;
                case 'Y':
                    SOrder.TradeKind = Order.YOrder.TradeKindEnum.期貨;
                    SOrder.IsCrossMonth = true;
                    break;
                default:
                    SOrder.TradeKind = Order.YOrder.TradeKindEnum.單式選擇權;
                    break;
            }

            SOrder.Limit = limit;
            SOrder.Price = iprPrice;
            SOrder.TmInForce = TmInForce;
            SOrder.Symbol = Packet.Symbol;
            SOrder.StrikePrice = Packet.StrikePrice.ToString();
            SOrder.CP = Packet.CP;
            SOrder.Side = iptSide;
            SOrder.IsForeign = Packet.IsForeign;

            // Both branches copy Commodity and MaturityYearMonth; only foreign contracts also
            // carry the Exchange.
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

            // Orders from the manual-order mode carry its list id so they can be tied back to that
            // list.
            if (miniTradePlus1.isManualOrder)
            {
                SOrder.ListID = miniTradePlus1.ManualOrderListID;
            }

            // The combo value "0" to "3" selects the order kind; any other value falls back to
            // 自動新平倉, the same as "3".
            switch (comOpenClose.SelectedValue.ToString())
            {
                case "0":
                    SOrder.OrderKind = Order.YOrder.OrderKindEnum.新倉;
                    break;
                case "1":
                    SOrder.OrderKind = Order.YOrder.OrderKindEnum.平倉;
                    break;
                case "2":
                    SOrder.OrderKind = Order.YOrder.OrderKindEnum.當沖;
                    break;
                case "3":
                    SOrder.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                    break;
                default:
                    SOrder.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                    break;
            }

            // The confirmation text is the converted symbol, the price and the base quantity with
            // " 口", each on its own line, then the order kind unless it is 自動新平倉. For example,
            // buying 2 lots of kind 平倉 gives the lines symbol, price, "2 口", "平倉", and the side
            // letter "B".
            if (Global.PersonalSetting.ConfirmOrder)
            {
                string sOrderInfo = lib.chg_option(SOrder.Symbol) + "\n" + SOrder.Price + "\n" + BaseQty + " 口";
                string prefix = (SOrder.OrderKind == Order.YOrder.OrderKindEnum.自動新平倉) ? "\n" : "\n" + SOrder.OrderKind;
                string AlertMessage = sOrderInfo + prefix;

                // Side letter for the dialog: "B" for 買, "S" for 賣, empty for any other side.
                string s = (SOrder.Side == Order.YOrder.SideEnum.買) ? "B" : (SOrder.Side == Order.YOrder.SideEnum.賣) ? "S" : "";

                ChangeConfirm fc = new ChangeConfirm("新", AlertMessage, s, this);
                // Any result other than OK cancels the whole send. This happens before the DB
                // timer is stopped, so nothing has to be restored.
                if (fc.ShowDialog(this) != DialogResult.OK)
                {
                    Logger.TraceLog(this.Name + " 使用下單確認框:Cancel");
                    return;
                }
                Logger.TraceLog(this.Name + " 使用下單確認框:OK");
            }

            // While per-order DB updates are on, the update timer is paused so it does not run in
            // the middle of a send; it is restarted below once the orders are sent.
            bool isTimerStopped = false;
            if (Global.IsUpdateDBEachTime && Global.timerUpdateDB.Enabled)
            {
                Global.timerUpdateDB.Stop();
                isTimerStopped = true;
            }

            if (UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                // When the only item is the blank group entry, the group has no accounts and
                // nothing is sent.
                if (UcGroupAccount.combo_Actno.Items.Count == 1)
                {
                    MessageBox.Show("此群組無設定帳號!!", "群組帳號", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // This early exit restarts the timer whenever per-order updates are on,
                    // whether or not it was stopped above.
                    if (Global.IsUpdateDBEachTime)
                    {
                        Global.timerUpdateDB.Start();
                    }
                    return;
                }

                // Index 0 is the blank group entry, so the loop walks the account rows from index
                // 1 to the end.
                for (int i = 1; i <= UcGroupAccount.combo_Actno.Items.Count - 1; i++)
                {
                    DataRowView row = (DataRowView)UcGroupAccount.combo_Actno.Items[i];
                    // Quantity is the base lots times the row's order_multiple. For example, 3
                    // lots with a multiple of 2 sends 6. The product is computed as int and cast
                    // to ushort, so in the default unchecked context a result above 65535 wraps.
                    // Convert.ToUInt16 throws for a multiple that is negative, above 65535 or
                    // DBNull.
                    SOrder.OrdQty = (ushort)(BaseQty * Convert.ToUInt16(row["order_multiple"]));
                    SOrder.Account = row["account"].ToString();
                    SOrder.SalesID = row["sales_id"].ToString();

                    // Accounts whose multiple yields zero lots are skipped, so a multiple of 0
                    // excludes an account from the group send.
                    if (SOrder.OrdQty > 0)
                    {
                        // In separate-thread mode the id, record and send steps run on the main
                        // form's thread through Invoke. Invoke waits, so the shared SOrder is not
                        // changed for the next account until this one is sent.
                        if (Global.isMini開啟用獨立Thread)
                        {
                            Global.frmMain.Invoke(new MethodInvoker(() =>
                            {
                                // A new network id is taken per account before the record is
                                // written, so each sent order gets its own ClOrdID even though the
                                // object is reused.
                                SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                                SOrder.SendOrder();
                            }));
                        }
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
                // For a single account the base quantity is sent unchanged, with that account's
                // sales id and broker.
                SOrder.OrdQty = BaseQty;
                SOrder.Account = UcGroupAccount.combo_Actno.SelectedValue.ToString();
                SOrder.SalesID = UcGroupAccount.SalesID;
                SOrder.Broker = UcGroupAccount.Broker;//指定下單券商帳號，PlusForm 返回校正時拆單使用

                if (Global.isMini開啟用獨立Thread)
                {
                    Global.frmMain.Invoke(new MethodInvoker(() =>
                    {
                        SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                        BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                        SOrder.SendOrder();
                    }));
                }
                else
                {
                    SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                    BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                    SOrder.SendOrder();
                }
            }


            // The network id state is written once per call, after every order of this call has
            // been sent.
            BRIVATIXOrderLib.WriteNetworkId();

            // The timer restarts when it was stopped above, or when the group entry is selected.
            if (Global.IsUpdateDBEachTime && (isTimerStopped || UcGroupAccount.combo_Actno.SelectedValue.ToString() == ""))
            {
                Global.timerUpdateDB.Start();
            }

            // Focus returns to the quantity box with its text selected, ready for the next order.
            txtQty.Focus();
            txtQty.SelectAll();
        }

        public void ChangeAvgPrice(string price)
        {
            // Shows the average price text as given.
            lalAvgPrice.Text = price;
        }

        public void ChangeOrderQty(string qty)
        {
            // The quantity is also forwarded to the CDWizard2 window, but only when that window
            // exists and still has a handle.
            lalOrderQty.Text = qty;

            // The dictionary key is the enum member's name, the same key used when that wizard is
            // stored.
            string formName = BRIVATIX72052.Wizards.CDWizard2.ToString();
            if (wizardForm.ContainsKey(formName) == true && wizardForm[formName].IsHandleCreated)
            {
                ((CDWizard2)wizardForm[formName].Controls[0]).UpdateTotalLot(qty);
            }
        }

        public void ChangeCumQty(string qty)
        {
            lblPosition.Text = qty;
            lbl總成交.Text = qty;

            // lib.ConvertSafe parses the cumulative quantity; its sign then drives the colors
            // below.
            int i = lib.ConvertSafe<int>(qty);
            // When the OnlyClick helper is running, it is given the new position.
            if (miniTradePlus1.wizardSetting.OnlyClickRun) miniTradePlus1.wizardSetting.OnlyClick.SetPosition(i);

            // A positive position shows red text, a negative one green. In both branches the panel
            // background is replaced only when ColorSetting.ColorBF is not Black.
            if (i > 0) //多單
            {
                lblPosition.ForeColor = Color.Red;
                if (ColorSetting.Instance.ColorBF != Color.Black)
                {
                    panel1.BackColor = ColorSetting.Instance.ColorBF;
                }
            }
            else if (i < 0) //空單
            {
                lblPosition.ForeColor = Color.Green;
                if (ColorSetting.Instance.ColorBF != Color.Black)
                {
                    panel1.BackColor = ColorSetting.Instance.ColorSF;
                }
            }
            else
            {
                // A flat position always resets to black text and the fixed light background,
                // whatever the color settings.
                lblPosition.ForeColor = Color.Black;
                panel1.BackColor = Color.FromArgb(255, 255, 230);
            }
            // The four flow panels copy panel1's final color, so they stay in step with every
            // branch above.
            flowLayoutPanel1.BackColor = panel1.BackColor;
            flowLayoutPanel2.BackColor = panel1.BackColor;
            flowLayoutPanel3.BackColor = panel1.BackColor;
            flowLayoutPanel4.BackColor = panel1.BackColor;
        }

        public void Change已委託(string qty)
        {
            lbl已委託.Text = qty;
        }

        public void Change可委託(string qty)
        {
            lbl可委託.Text = qty;
        }

        #endregion

        #region 控制項事件

        private void BRIVATIX72052_Shown(object sender, EventArgs e)
        {
            // The taskbar setting defaults to false when the item is absent.
            ShowInTaskbar = Global.MainFrmSettig.GetSettingItem("視窗顯示在工作列", false);

            // A form shown in the taskbar also gets a resizable border.
            if (ShowInTaskbar)
            {
                FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            }
        }

        private void BRIVATIX72052_MouseEnter(object sender, EventArgs e)
        {
            if (Global.PersonalSetting.MouseInFocus)
            {
                // While the content pop-up is open and visible, hovering does not steal focus from
                // it.
                if (contentForm != null && !contentForm.IsDisposed && contentForm.Visible) return;

                // With MouseInFocus on, entering the form activates it and selects the quantity
                // text, so typing replaces the lot count at once.
                FormHelper.ActivateWindow();
                numberScroll1.Focus();
                numberScroll1.txtQty.SelectAll();
            }
        }

        private void BRIVATIX72052_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void BRIVATIX72052_MouseLeave(object sender, System.EventArgs e)
        {
            // The context menu closes as soon as the pointer leaves the form.
            contextMenuStrip1.Hide();
        }

        /// <summary>
        /// 複製按鈕左鍵點選
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Same action as the top-right small-frame button 2.
            btn右上小框按鈕2_Click();
        }

        /// <summary>
        /// 群組按鈕按下左鍵或右鍵時
        /// </summary>
        private void btnMakeGroup_MouseDown(object sender, MouseEventArgs e)
        {
            // Left click passes false and right click passes true to the same group handler; other
            // buttons do nothing.
            if (e.Button == MouseButtons.Left)
            {
                btn右上小框按鈕3_Click(false);
            }
            else if (e.Button == MouseButtons.Right)
            {
                btn右上小框按鈕3_Click(true);
            }
        }

        /// <summary>
        /// 設定按鈕
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            // The sender is passed on so the settings handler knows which control opened it.
            btn右上小框按鈕1_Click(sender);
        }

        private void btnLock_Click(object sender, EventArgs e)
        {
            // The lock is one global flag, so toggling it here locks or unlocks every form at
            // once.
            Global.isLockOrder = !Global.isLockOrder;
            Logger.TraceLog("Global.isLockOrder", Global.isLockOrder);

            string typeName;
            // Each BRIVATIX72052 owned by the main form refreshes its lock button through
            // BeginInvoke on its own thread. Forms are matched by type name.
            foreach (var owner in Global.frmMain.OwnedForms)
            {
                typeName = owner.GetType().Name;
                if (typeName == "BRIVATIX72052")
                {
                    var frm = (BRIVATIX72052)owner;
                    frm.BeginInvoke(new Global.EventHandlerArg3(frm.CheckLockOrder), new object[] { "" });
                }
            }

            // In separate-thread mode, forms in FormThreadList are not owned by the main form, so
            // they are refreshed in a second pass.
            if (Global.isMini開啟用獨立Thread && Global.FormThreadList.Count > 0)
            {
                foreach (var owner in Global.FormThreadList)
                {
                    typeName = owner.GetType().Name;
                    if (typeName == "BRIVATIX72052")
                    {
                        var frm = (BRIVATIX72052)owner;
                        frm.BeginInvoke(new Global.EventHandlerArg3(frm.CheckLockOrder), new object[] { "" });
                    }
                }
            }

            numberScroll1.Focus();
        }

        public void CheckLockOrder(string tmp)
        {
            // Locked shows an orange button with one image. Unlocking restores btnShortcut's color
            // only if the button is still orange, so any other color set elsewhere is kept.
            if (Global.isLockOrder)
            {
                btnLock.BackColor = Color.Orange;
                btnLock.BackgroundImage = Properties.Resources.pointer_hand_large;
            }
            else
            {
                if (btnLock.BackColor == Color.Orange)
                    btnLock.BackColor = btnShortcut.BackColor;
                btnLock.BackgroundImage = Properties.Resources.pointer_hand_large__3_;
            }
        }

        private void comOpenClose_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Open/close changes are logged, with a flush, only once an account filter exists.
            if (UcGroupAccount.WhereAccount != null)
            {
                Logger.TraceLogFlush("72052 OpenClose_Changed " +
                    UcGroupAccount.WhereAccount + " " + Packet.Symbol + " " + comOpenClose.SelectedIndex);
            }
        }

        /// <summary>
        /// 合約上個月合約
        /// </summary>
        public void lblSymLeft_Click(object sender, EventArgs e)
        {
            // An empty symbol has nothing to step from, so the click is ignored.
            if (Packet.Symbol != "")
            {
                string tmpSym = Packet.Symbol;

                string commodity = "", month = "";
                char cp = ' ';
                double stk = 0;
                bool is_stock = false;

                // MonthDecode splits the symbol into commodity, month, strike, call/put code and a
                // flag that picks the foreign lookup.
                lib.MonthDecode(tmpSym, ref commodity, ref month, ref stk, ref cp, ref is_stock);

                string newSymbol = "";
                if (is_stock)
                {
                    // Foreign 'F' contracts look for an earlier month without a cp filter. Other
                    // foreign contracts look for a lower strike in the same month and cp.
                    // Descending order makes the first row the nearest one.
                    if (cp == 'F')
                        newSymbol = CommodxHelper.GetCommodxForeign("Commodity='" + commodity + "' AND month < '" + month + "'", "month DESC");
                    else
                        newSymbol = CommodxHelper.GetCommodxForeign("Commodity='" + commodity + "' AND month = '" + month + "' AND Strike_Price < '" + stk + "' AND cp='" + cp + "'", "Strike_Price DESC");
                }
                else
                {
                    // Futures ('F' or 'Y') step to the nearest earlier month of the same commodity
                    // and cp. Options step to the nearest lower strike within the same month and
                    // cp.
                    if (cp == 'F' || cp == 'Y')
                        newSymbol = CommodxHelper.GetCommodx("Commodity='" + commodity + "' AND month < '" + month + "' AND cp='" + cp + "'", "month DESC");
                    else
                        newSymbol = CommodxHelper.GetCommodx("Commodity='" + commodity + "' AND month = '" + month + "' AND Strike_Price < '" + stk + "' AND cp='" + cp + "'", "Strike_Price DESC");
                }
                // When no earlier month or lower strike exists the lookup returns "", and the
                // symbol stays as it is.
                if (newSymbol != "")
                {
                    Logger.TraceLog("SymRight " + Packet.Symbol + "→" + newSymbol);
                    // The new packet carries only the symbol; SetSymbol works the rest out from
                    // it.
                    TMessagePacket symPacket = new TMessagePacket();
                    symPacket.Symbol = newSymbol;
                    SetSymbol(symPacket);
                }
            }
        }

        /// <summary>
        /// 合約下個月合約
        /// </summary>
        public void lblSymRight_Click(object sender, EventArgs e)
        {
            // Mirror of lblSymLeft_Click: the same filters with > instead of < and ascending
            // order, so the first row is the nearest later month or higher strike.
            if (Packet.Symbol != "")
            {
                string tmpSym = Packet.Symbol;

                string commodity = "", month = "";
                char cp = ' ';
                double stk = 0;
                bool is_stock = false;

                lib.MonthDecode(tmpSym, ref commodity, ref month, ref stk, ref cp, ref is_stock);

                string newSymbol = "";
                if (is_stock)
                {
                    if (cp == 'F')
                        newSymbol = CommodxHelper.GetCommodxForeign("Commodity='" + commodity + "' AND month > '" + month + "'", "month ASC");
                    else
                        newSymbol = CommodxHelper.GetCommodxForeign("Commodity='" + commodity + "' AND month = '" + month + "' AND Strike_Price > '" + stk + "' AND cp='" + cp + "'", "Strike_Price ASC");
                }
                else
                {
                    if (cp == 'F' || cp == 'Y')
                        newSymbol = CommodxHelper.GetCommodx("Commodity='" + commodity + "' AND month > '" + month + "' AND cp='" + cp + "'", "month ASC");
                    else
                        newSymbol = CommodxHelper.GetCommodx("Commodity='" + commodity + "' AND month = '" + month + "' AND Strike_Price > '" + stk + "' AND cp='" + cp + "'", "Strike_Price ASC");
                }
                // An empty result means this is already the last month or highest strike, so
                // nothing changes.
                if (newSymbol != "")
                {
                    Logger.TraceLog("SymRight " + Packet.Symbol + "→" + newSymbol);
                    TMessagePacket symPacket = new TMessagePacket();
                    symPacket.Symbol = newSymbol;
                    SetSymbol(symPacket);
                }
            }
        }

        /// <summary>
        /// 切換上下合約
        /// </summary>
        private void lblReSym_Click(object sender, EventArgs e)
        {
            // No previous symbol, or one equal to the current one, means there is nothing to swap
            // to.
            if (lastSymbol == "")
                return;
            if (Packet.Symbol == lastSymbol)
                return;

            Logger.TraceLog("ReSym " + Packet.Symbol + "→" + lastSymbol);

            string tmpSym = Packet.Symbol;
            TMessagePacket symPacket = new TMessagePacket();
            symPacket.Symbol = lastSymbol;

            // The current symbol becomes lastSymbol before switching, so repeated clicks toggle
            // between the two contracts.
            lastSymbol = tmpSym;
            SetSymbol(symPacket);
        }

        /// <summary>
        /// 手續費計算
        /// </summary>
        private void menuItem74053_Click(object sender, EventArgs e)
        {
            // Each shortcut window is kept in shortcutForm under its enum name. It is created
            // again only when missing or when its handle is gone, otherwise the existing window is
            // shown.
            var key = ShortcutWindow.BRIVATIX74053.ToString();
            if (shortcutForm.ContainsKey(key) == false || shortcutForm[key].IsHandleCreated == false)
            {
                shortcutForm[key] = new BRIVATIX74053();
                shortcutForm[key].Name = key;
                shortcutForm[key].Show();
                shortcutForm[key].TopLevel = true;
                // Owner is set to this form so the window stays with it. The window then receives
                // this form's packet, with symbol changes in its commodity selector turned off.
                shortcutForm[key].Owner = this;

                ((BRIVATIX74053)shortcutForm[key]).SetSymbol(Packet);
                ((BRIVATIX74053)shortcutForm[key]).commoditySelect1.SetNoSymbolChange();
                ShortcutFormSetting(key, guid);
            }
            shortcutForm[key].Show();
        }

        /// <summary>
        /// 18檔報價
        /// </summary>
        private void menuItem74051_Click(object sender, EventArgs e)
        {
            // Same create-or-reuse pattern. The quote window gets the symbol, market connection
            // and commodity type, and its setup picture is hidden.
            var key = ShortcutWindow.BRIVATIX74051.ToString();
            if (shortcutForm.ContainsKey(key) == false || shortcutForm[key].IsHandleCreated == false)
            {
                shortcutForm[key] = new BRIVATIX74051();
                shortcutForm[key].Name = key;
                shortcutForm[key].Show();
                shortcutForm[key].TopLevel = true;
                shortcutForm[key].Owner = this;

                ((BRIVATIX74051)shortcutForm[key]).SetSymbol(Packet.Symbol, Packet.MarketConnId, Packet.CommodityType);
                ((BRIVATIX74051)shortcutForm[key]).pic_Setup.Visible = false;
                ShortcutFormSetting(key, guid);
            }
            shortcutForm[key].Show();
        }

        /// <summary>
        /// 大報價(5檔)
        /// </summary>
        private void menuItem7401_Click(object sender, EventArgs e)
        {
            // Unlike the other shortcut windows, this one gets no Name or Owner before
            // ShortcutFormSetting is applied.
            var key = ShortcutWindow.BRIVATIX74012.ToString();
            if (shortcutForm.ContainsKey(key) == false || shortcutForm[key].IsHandleCreated == false)
            {
                shortcutForm[key] = new BRIVATIX74012();
                shortcutForm[key].Show();
                shortcutForm[key].TopLevel = true;
                ShortcutFormSetting(key, guid);
            }
            shortcutForm[key].Show();
        }

        /// <summary>
        /// 類群功能，關閉
        /// </summary>
        private void btnGrpAllClose_Click(object sender, EventArgs e)
        {
            // Closing runs from the last index down and skips this form, which closes last. A
            // backward walk keeps the lower indices valid if closed forms leave the shared list.
            Logger.TraceLog("[Group Symbol]AllClose Click, ID:" + groupID + ",CNT:" + groupForm.Count);
            int i = groupForm.Count - 1;
            while (i >= 0)
            {
                BRIVATIX72052 frm = groupForm[i];
                if (frm != this)
                {
                    frm.Close();
                    // DoEvents and a short sleep let each closing form finish its message handling
                    // before the next one is closed.
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                i--;
            }
            Close();
            Application.DoEvents();
            Thread.Sleep(10);
        }

        /// <summary>
        /// 類群功能，下一個
        /// </summary>
        private void btnGrpMoveNext_Click(object sender, EventArgs e)
        {
            Logger.TraceLog("[Group Symbol]MoveNext Click, ID:" + groupID + ",CNT:" + groupForm.Count);
            // Builds a new order in which this form swaps with the one after it. For [A, this, C,
            // D] the result is [A, C, this, D]. For [this, B, C], B moves to this form's spot and
            // the result is [B, this, C].
            List<BRIVATIX72052> tmpList = new List<BRIVATIX72052>();
            bool isSelthis = false;
            foreach (BRIVATIX72052 frm in groupForm)
            {
                if (frm == this)
                    isSelthis = true;
                else
                {
                    if (isSelthis)
                    {
                        // The following form takes this form's position only when this form was
                        // first, since only then does the group's leading window change.
                        if (tmpList.Count == 0)
                        {
                            frm.Left = this.Left;
                            frm.Top = this.Top;
                        }
                        if (tmpList.Contains(frm) == false)
                            tmpList.Add(frm);
                        tmpList.Add(this);
                        isSelthis = false;
                    }
                    if (tmpList.Contains(frm) == false)
                        tmpList.Add(frm);
                }
            }
            // If this form was last, no later form reset the flag, so it is appended and the order
            // stays the same.
            if (isSelthis)
                tmpList.Add(this);
            int order = 0;
            string res = string.Empty;
            foreach (BRIVATIX72052 frm in tmpList)
            {
                // The first character of each groupID is replaced by the new position. For
                // example, "2abc" at position 0 becomes "0abc". Every member then shares the same
                // new list instance.
                frm.groupID = order + frm.groupID.Substring(1);
                frm.groupForm = tmpList;
                res += "[" + frm.Name + "," + frm.Symbol + "," + groupID + "]";
                order++;
            }
            Logger.TraceLog("[Group Symbol]MoveNext Result, :" + res + ",CNT:" + groupForm.Count);
            // Layout is redone from the first form of the new order.
            if (groupForm.Count > 0)
            {
                groupForm[0].GroupLocationControl();
            }

        }

        /// <summary>
        /// 類群功能，上一個
        /// </summary>
        private void btnGrpMovePrev_Click(object sender, EventArgs e)
        {
            Logger.TraceLog("[Group Symbol]MovePrev Click, ID:" + groupID + ",CNT:" + groupForm.Count);
            // Builds a new order in which this form swaps with the one before it. For [A, B, this,
            // D], this is inserted before B, giving [A, this, B, D].
            List<BRIVATIX72052> tmpList = new List<BRIVATIX72052>();
            foreach (BRIVATIX72052 frm in groupForm)
            {
                // A form already first leaves tmpList empty here, so it is just added and the
                // order stays the same.
                if (frm == this && tmpList.Count > 0)
                {
                    // When the previous form is the first one, this form takes the first form's
                    // location before moving to the front. For [A, this] the result is [this, A].
                    if (tmpList.Count - 1 == 0)
                    {
                        frm.Left = groupForm[0].Left;
                        frm.Top = groupForm[0].Top;
                    }
                    tmpList.Insert(tmpList.Count - 1, frm);
                }
                if (tmpList.Contains(frm) == false)
                    tmpList.Add(frm);
            }
            int order = 0;
            string res = string.Empty;
            foreach (BRIVATIX72052 frm in tmpList)
            {
                // The positions are renumbered and the list is shared exactly as in
                // btnGrpMoveNext_Click.
                frm.groupID = order + frm.groupID.Substring(1);
                frm.groupForm = tmpList;
                res += "[" + frm.Name + "," + frm.Symbol + "," + groupID + "]";
                order++;
            }
            Logger.TraceLog("[Group Symbol]MoveNext Result, :" + res + ",CNT:" + groupForm.Count);
            if (groupForm.Count > 0)
            {
                groupForm[0].GroupLocationControl();
            }
        }

        /// <summary>
        ///  類群功能，設定相同高度
        /// </summary>
        private void btnGrpSameHeight_Click(object sender, EventArgs e)
        {
            Logger.TraceLog("[Group Symbol]Same Height Click, ID:" + groupID + ",CNT:" + groupForm.Count);
            // Every other group member takes this form's height and re-places its wizard windows;
            // the first member then lays out the whole group.
            foreach (BRIVATIX72052 frm in groupForm)
            {
                if (frm != this)
                {
                    frm.Height = this.Height;
                    frm.WizardLocationControl();
                }
            }
            if (groupForm.Count > 0)
            {
                groupForm[0].GroupLocationControl();
            }
        }

        /// <summary>
        ///  類群功能，設定相同寬度
        /// </summary>
        private void btnGrpSameWidth_Click(object sender, EventArgs e)
        {
            Logger.TraceLog("[Group Symbol]Same Width Click, ID:" + groupID + ",CNT:" + groupForm.Count);
            // Same as the height handler, but for width.
            foreach (BRIVATIX72052 frm in groupForm)
            {
                if (frm != this)
                {
                    frm.Width = this.Width;
                    frm.WizardLocationControl();
                }
            }
            if (groupForm.Count > 0)
            {
                groupForm[0].GroupLocationControl();
            }
        }

        /// <summary>
        ///  類群功能，設定相同大小
        /// </summary>
        private void btnGrpSameSize_Click(object sender, EventArgs e)
        {
            Logger.TraceLog("[Group Symbol]Same Size Click, ID:" + groupID + ",CNT:" + groupForm.Count);
            // Copies both width and height, then re-places the wizard windows and group layout the
            // same way.
            foreach (BRIVATIX72052 frm in groupForm)
            {
                if (frm != this)
                {
                    frm.Width = this.Width;
                    frm.Height = this.Height;
                    frm.WizardLocationControl();
                }
            }
            if (groupForm.Count > 0)
            {
                groupForm[0].GroupLocationControl();
            }
        }

        /// <summary>
        /// 類群功能，設定相同帳號
        /// </summary>
        private void btnGrpSameAcnt_Click(object sender, EventArgs e)
        {
            Logger.TraceLog("[Group Symbol]Same Acnt Click, ID:" + groupID + ",CNT:" + groupForm.Count);
            // Group, account and sales id are read once here, then applied to every member, this
            // form included, on each form's own thread.
            var acnt = UcGroupAccount.Account;
            var salesid = UcGroupAccount.SalesID;
            var gp = UcGroupAccount.Group;

            foreach (BRIVATIX72052 frm in groupForm)
            {
                frm.BeginInvoke((MethodInvoker)delegate
                {
                    frm.UcGroupAccount.SetAccount(gp, acnt, salesid);
                });
            }
        }

        /// <summary>
        /// 類群功能，設定相同口數
        /// </summary>
        private void btnGrpSameLot_Click(object sender, EventArgs e)
        {
            Logger.TraceLog("[Group Symbol]Same Lot Click, ID:" + groupID + ",CNT:" + groupForm.Count);
            // Both quantity boxes of every member, this form included, are set to this form's
            // values through BeginInvoke.
            foreach (BRIVATIX72052 frm in groupForm)
            {
                frm.BeginInvoke((MethodInvoker)delegate
                {
                    frm.numberScroll1.txtQty.Text = numberScroll1.txtQty.Text;
                    frm.numberScroll2.txtQty.Text = numberScroll2.txtQty.Text;
                });
            }
        }

        /// <summary>
        /// 類群功能，設定相同合約
        /// </summary>
        private void btnGrpSameSymbol_Click(object sender, EventArgs e)
        {
            Logger.TraceLog("[Group Symbol]Same Symbol Click, ID:" + groupID + ",CNT:" + groupForm.Count);
            foreach (BRIVATIX72052 frm in groupForm)
            {
                // Each member gets its own clone of this form's packet, so no two forms share one
                // packet object.
                var tmpPacket = this.Packet.Clone();
                tmpPacket.Account = frm.Account; //保留對方帳號，否則會讓目標報價的帳號變更一樣
                frm.BeginInvoke((MethodInvoker)delegate
                {
                    // After SetSymbol the account combo is set back to the member's own account.
                    frm.SetSymbol(tmpPacket);
                    frm.UcGroupAccount.combo_Actno.SelectedValue = tmpPacket.Account;
                });
            }
        }

        /// <summary>
        /// 喚醒Form下所有小視窗
        /// </summary>
        public void BRIVATIX72052_Activated(object sender, System.EventArgs e)
        {
            // On activation, every BRIVATIX72052 owned by the main form hides its content pop-up.
            foreach (var owner in Global.frmMain.OwnedForms)
            {
                string typeName = owner.GetType().Name;
                if (typeName == "BRIVATIX72052")
                {
                    var frm = (BRIVATIX72052)owner;
                    frm.BeginInvoke(new Global.EventHandlerArg0(frm.contentFormHide));

                    // With 只顯示使用中的72052子視窗 on, other visible forms hide their wizard and shortcut
                    // windows. This form, and any hidden form, shows its own.
                    if (Global.PersonalSetting.is只顯示使用中的72052子視窗)
                    {
                        if (owner != this && owner.Visible == true)
                        {
                            frm.BeginInvoke(new Global.EventHandlerArg0(frm.wizardFormHide));
                        }
                        else
                        {
                            frm.BeginInvoke(new Global.EventHandlerArg0(frm.wizardFormShow));
                        }
                    }
                }
            }
        }

        public void contentFormHide()
        {
            // Hides the pop-up only if it exists, is not disposed and is visible, so it is safe to
            // call at any time.
            if (contentForm != null && !contentForm.IsDisposed && contentForm.Visible == true)
            {

                contentForm.Hide();
            }
        }

        public void wizardFormHide()
        {
            // Only windows that still have a handle are hidden; closed or never-shown entries stay
            // in the dictionaries untouched.
            if (wizardForm != null)
            {
                foreach (var owneWizard in wizardForm)
                {
                    if (owneWizard.Value != null && owneWizard.Value.IsHandleCreated == true)
                    {
                        owneWizard.Value.Visible = false;
                    }
                }
            }

            if (shortcutForm != null)
            {
                foreach (var owneWizard in shortcutForm)
                {
                    if (owneWizard.Value != null && owneWizard.Value.IsHandleCreated == true)
                    {
                        owneWizard.Value.Visible = false;
                    }
                }
            }
        }

        public void wizardFormShow()
        {
            // Counterpart of wizardFormHide, with the same null and handle checks.
            if (wizardForm != null)
            {
                foreach (var owneWizard in wizardForm)
                {
                    if (owneWizard.Value != null && owneWizard.Value.IsHandleCreated == true)
                    {
                        owneWizard.Value.Visible = true;
                    }
                }
            }

            if (shortcutForm != null)
            {
                foreach (var owneWizard in shortcutForm)
                {
                    if (owneWizard.Value != null && owneWizard.Value.IsHandleCreated == true)
                    {
                        owneWizard.Value.Visible = true;
                    }
                }
            }
        }

        private void btnAddinsClose_Click(object sender, EventArgs e)
        {
            // The add-ins, shortcut and group-settings close buttons all just hide the shared
            // content pop-up.
            contentFormHide();
        }

        private void btnShortcutClose_Click(object sender, EventArgs e)
        {
            contentFormHide();
        }

        private void btnGrpsetClose_Click(object sender, EventArgs e)
        {
            contentFormHide();
        }

        private void btnSendManual_Click(object sender, EventArgs e)
        {
            var key = Wizards.ManualSend.ToString();
            // The manual-price confirm window is created on first use or after it was closed,
            // seeded with the symbol and the manual side.
            if (wizardForm.ContainsKey(key) == false || wizardForm[key].IsHandleCreated == false)
            {
                wizardForm[key] = new ChangeConfirm2("自鍵價位", this.Packet.Symbol, this.miniTradePlus1.ManualSide, this);
                this.FormSetting(key);
            }
            wizardForm[key].Show();
            // KeyPreview is set on every show, so the window sees keys before its controls do.
            wizardForm[key].KeyPreview = true;
        }

        private void btnStockQ_Click(object sender, EventArgs e)
        {
            // Opens the spot quote for this contract's 個股期貨代碼 with the same create-or-reuse
            // pattern as the other shortcut windows.
            var key = ShortcutWindow.BRIVATIX74041.ToString();
            if (shortcutForm.ContainsKey(key) == false || shortcutForm[key].IsHandleCreated == false)
            {
                shortcutForm[key] = new BRIVATIX74041();
                shortcutForm[key].Name = key;
                shortcutForm[key].Show();
                shortcutForm[key].TopLevel = true;
                shortcutForm[key].Owner = this;

                ((BRIVATIX74041)shortcutForm[key]).SetSymbol(this.Packet.個股期貨代碼, 11, 1);
                ((BRIVATIX74041)shortcutForm[key]).pic_Box.Visible = false;
                ((BRIVATIX74041)shortcutForm[ShortcutWindow.BRIVATIX74041.ToString()]).Text = "現貨報價";
                var 公司別 = Packet.中文名稱;
                // Names longer than four characters lose their last four for the label. For
                // example, a six-character name shows only its first two characters; shorter names
                // are shown whole.
                if (公司別.Length > 4)
                {
                    ((BRIVATIX74041)shortcutForm[ShortcutWindow.BRIVATIX74041.ToString()]).Quote_Label.Text = 公司別.Substring(0, 公司別.Length - 4);
                }
                else
                {
                    ((BRIVATIX74041)shortcutForm[ShortcutWindow.BRIVATIX74041.ToString()]).Quote_Label.Text = 公司別;
                }
                ShortcutFormSetting(key, guid);
            }
            shortcutForm[key].Show();
        }

        /// <summary>
        /// 觸發代碼查詢快捷鍵
        /// </summary>
        public void lblSymbol_DoubleClick(object sender, EventArgs e)
        {
            // Symbol search is blocked while a manual order is in progress.
            if (isManualOrder)
                return;

            // The search starts with no filter when there is no symbol, with the CP character for
            // domestic contracts, and with "F" plus CP for foreign ones. Domestic futures give "F"
            // and foreign futures give "FF".
            frmSymSearchForm = new BRIVATIX_SymbolSearch(Packet.Symbol == "" ? "" : !Packet.IsForeign ? ((char)Packet.CP).ToString() : "F" + ((char)Packet.CP).ToString());
            // Cancel, a missing packet, an empty symbol or the same symbol all leave the form
            // unchanged.
            if (frmSymSearchForm.ShowDialog(this) == DialogResult.Cancel) return;

            if (frmSymSearchForm.Packet == null) return;
            if (frmSymSearchForm.Packet.Symbol == "") return;
            if (frmSymSearchForm.Packet.Symbol == Packet.Symbol) return;

            // The old symbol is kept for lblReSym_Click. The arrow appears only when there was an
            // old symbol to return to.
            lastSymbol = Packet.Symbol;
            if (lastSymbol != "")
                lblReSym.Text = "↑";
            // Every hotkey's running flag is cleared before switching, so none carries over to the
            // new contract.
            for (int i = 0; i < BHotKeyList.Count; i++)
            {
                BHotKeyList[i].IsRun = false;
            }
            SetSymbol(frmSymSearchForm.Packet);
        }

        public bool 檢查是否有同帳號同商品的72052也開啟停利()
        {
            // Only forms owned by the main form are scanned. This form is skipped by comparing
            // miniTradePlus1 instances, and the first form with the same symbol, the same account
            // and stop-profit running returns true.
            string symbol = this.Packet.Symbol;
            string account = this.Packet.Account;
            foreach (var owner in Global.frmMain.OwnedForms)
            {
                string typeName = owner.GetType().Name;
                if (typeName == "BRIVATIX72052")
                {
                    var frm = (BRIVATIX72052)owner;
                    if (frm.miniTradePlus1 == miniTradePlus1) continue;
                    if (frm.Packet.Symbol == symbol
                        && frm.Packet.Account == account
                        && frm.miniTradePlus1.wizardSetting.IsRunStopProfit)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool 檢查是否有同帳號同商品的72052也開啟雲端單()
        {
            // Same scan, matching forms whose cloud order is running.
            string symbol = this.Packet.Symbol;
            string account = this.Packet.Account;
            foreach (var owner in Global.frmMain.OwnedForms)
            {
                string typeName = owner.GetType().Name;
                if (typeName == "BRIVATIX72052")
                {
                    var frm = (BRIVATIX72052)owner;
                    if (frm.miniTradePlus1 == miniTradePlus1) continue;
                    if (frm.Packet.Symbol == symbol
                        && frm.Packet.Account == account
                        && frm.miniTradePlus1.wizardSetting.CloudRun)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool 檢查是否有同帳號同商品的72052也開啟虛單觸價()
        {
            // Same scan, but the sales id must also match, and the virtual touch-price order must
            // be running.
            string symbol = this.Packet.Symbol;
            string account = this.Packet.Account;
            string sales = this.Packet.Sales;
            foreach (var owner in Global.frmMain.OwnedForms)
            {
                string typeName = owner.GetType().Name;
                if (typeName == "BRIVATIX72052")
                {
                    var frm = (BRIVATIX72052)owner;
                    if (frm.miniTradePlus1 == miniTradePlus1) continue;
                    if (frm.Packet.Symbol == symbol
                        && frm.Packet.Account == account
                        && frm.Packet.Sales == sales
                        && frm.miniTradePlus1.wizardSetting.TouchRun)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
