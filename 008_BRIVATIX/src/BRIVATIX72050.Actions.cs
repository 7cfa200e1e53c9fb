/*
 * Handles the spread-trading window's mouse, button, timer and close events for a grid of prices
 * traded across two legs, A and B. Clicks on the size columns add lots to sop.buyList or
 * sop.sellList, keyed by the clicked price. Clicks on the own-order columns take lots back or
 * delete working orders. Each of these changes ends in RecalculateOrder, which rebuilds the grid's
 * OwnBid/OwnAsk counts and BidList/AskList text from those two dictionaries; MouseLeft later
 * parses that text back into dictionary keys, so both methods depend on its format. A one-second
 * timer stops the strategy and deletes all orders once the chosen end time has passed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Lib;

namespace BRIVATIX
{
    public partial class BRIVATIX72050 : TBrivatixForm
    {
        /// <summary>
        /// Ignores clicks on the grid's edge or outside it, and clicks made before PacketA is set.
        /// A right click centres the price ladder of each matching owned window. A left click in
        /// the header or frozen rows clears one side's orders, and any other left click goes to
        /// MouseLeft. Any exception is written to the log, flushed at once and shown in a message
        /// box, so it does not escape the event.
        /// </summary>
        private void dgBidAsk_BeforeMouseDown(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
        {
            try
            {
                //點到空白
                if (e.X <= 0 || e.X >= dgBidAsk.Width || e.Y <= 0 || e.Y >= dgBidAsk.Height)
                {
                    return;
                }

                if (PacketA == null)    //尚未報價
                {
                    return;
                }

                //右鍵大盤時做置中處理
                if (e.Button == MouseButtons.Right)
                {
                    // Each owned form is matched by its runtime type name, and its
                    // SetVerticalScrollbarToMiddle is queued with BeginInvoke, so the call runs
                    // later on that form's own UI thread and this handler does not wait for it.
                    foreach (Form frm in Global.frmMain.OwnedForms)
                    {
                        switch (frm.GetType().Name)
                        {
                            case "BRIVATIX7205":
                                BRIVATIX72052 f72051 = (BRIVATIX72052)frm;
                                f72051.BeginInvoke(new Global.EventHandlerArg3(f72051.SetVerticalScrollbarToMiddle), "");
                                break;
                            case "BRIVATIX72050":
                                BRIVATIX72050 f72050 = (BRIVATIX72050)frm;
                                f72050.BeginInvoke(new Global.EventHandlerArg3(f72050.SetVerticalScrollbarToMiddle), "");
                                break;
                            case "BRIVATIX72052":
                                BRIVATIX72052 f72052 = (BRIVATIX72052)frm;
                                f72052.BeginInvoke(new Global.EventHandlerArg3(f72052.SetVerticalScrollbarToMiddle), "");
                                break;
                        }
                    }
                    return;
                }

                if (e.Button == MouseButtons.Left)
                {
                    C1.Win.C1FlexGrid.HitTestInfo hti = dgBidAsk.HitTest(e.X, e.Y);
                    // Rows above Fixed + Frozen are the header and frozen rows; a left click there
                    // on the OwnBid or OwnAsk column cancels every order on that side, and a click
                    // on any other column there does nothing.
                    if (hti.Row < dgBidAsk.Rows.Fixed + dgBidAsk.Rows.Frozen)
                    {
                        RowDragOver = hti.Row;
                        ColDragOver = hti.Column;
                        if (dgBidAsk.Cols[ColDragOver].Name == "OwnBid"
                            && hti.Row == RowDragOver)
                        {//選中的欄位是自己買單掛在哪
                            mm清除所有買單();
                            RecalculateOrder();
                        }
                        else if (dgBidAsk.Cols[ColDragOver].Name == "OwnAsk" && hti.Row == RowDragOver)
                        {//選中的欄位是自己賣單掛在哪
                            mm清除所有賣單();
                            RecalculateOrder();
                        }
                    }
                    else
                    {
                        // Clicks in the scrolling price rows go to MouseLeft, which decides by
                        // column name.
                        MouseLeft(hti);
                    }
                }
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine(ex.ToString());
                Global.swLog.Flush();
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Sends a delete for each sell entry that has a working order, then empties sop.sellList;
        /// entries without an order are simply dropped. Clear comes after the loop because removing
        /// items while enumerating Values would throw, and the lock keeps other paths that lock
        /// this dictionary from seeing it half-cleared. The grid is not redrawn here; callers run
        /// RecalculateOrder when they need that.
        /// </summary>
        private void mm清除所有賣單()
        {
            lock (sop.sellList)
            {
                foreach (SpreadOrderInfo soi in sop.sellList.Values)
                {
                    if (soi.curAOrder != null)
                    {
                        Order_Delete(soi.curAOrder);
                    }
                }
                sop.sellList.Clear();
            }
        }

        /// <summary>
        /// Buy-side twin of mm清除所有賣單: deletes each working order in sop.buyList, then clears the
        /// dictionary under its lock.
        /// </summary>
        private void mm清除所有買單()
        {
            lock (sop.buyList)
            {
                foreach (SpreadOrderInfo soi in sop.buyList.Values)
                {
                    if (soi.curAOrder != null)
                    {
                        Order_Delete(soi.curAOrder);
                    }
                }
                sop.buyList.Clear();
            }

        }

        /// <summary>
        /// Toggles the low bit of the row's PriceMark: the odd values listed drop by one, 8 and 16
        /// are left alone, and any other value gets bit 0 set, so 4 becomes 5 and a second click
        /// turns 5 back into 4. AcceptChanges commits the edit so the table holds no pending change
        /// for it.
        /// </summary>
        public void Mark(C1.Win.C1FlexGrid.HitTestInfo hti, MouseButtons button)
        {
            switch ((UInt16)dgBidAsk[hti.Row, "PriceMark"])
            {
                case 1: //移除
                case 3:
                case 5:
                case 257:
                case 259:
                case 261:
                    dgBidAsk[hti.Row, "PriceMark"] = (UInt16)dgBidAsk[hti.Row, "PriceMark"] - 1;
                    DtOwnBidAsk.AcceptChanges();
                    break;

                case 8:
                case 16:
                    break;

                default: //新增
                    dgBidAsk[hti.Row, "PriceMark"] = (UInt16)dgBidAsk[hti.Row, "PriceMark"] | 1;
                    DtOwnBidAsk.AcceptChanges();
                    break;
            }
        }

        /// <summary>
        /// On OwnBid or OwnAsk, walks each "price\tlots" line in the row's BidList or AskList and
        /// takes the tbxSendLot size off that price's entry, deleting the order or dropping the
        /// entry when too little remains. On Price it toggles the row mark, and on BidSz or AskSz
        /// it adds the send size at the clicked price. Convert.ToUInt16 throws on a non-numeric or
        /// out-of-range size, which lands in the caller's catch.
        /// </summary>
        private void MouseLeft(C1.Win.C1FlexGrid.HitTestInfo hti)
        {
            dgBidAsk.Row = hti.Row;
            dgBidAsk.Col = hti.Column;
            decimal k;
            // k starts as the clicked row's price; the BidSz and AskSz cases use it as the key,
            // while the OwnBid and OwnAsk cases overwrite it with each price parsed from the list.
            k = (decimal)dgBidAsk[hti.Row, "Price"];
            SpreadOrderInfo k取消;
            string xx按欄位 = dgBidAsk.Cols[hti.Column].Name;
            switch (xx按欄位)       //選中的欄位是自己買單掛在哪
            {
                case "OwnBid":
                    if (dgBidAsk[hti.Row, "BidList"].ToString().Trim() == "")
                        return;
                    foreach (string xx庫存 in dgBidAsk[hti.Row, "BidList"].ToString().Split('\n'))
                    {
                        // Each list line is "price\tlots", so the part before the tab is the
                        // dictionary key; for example "100.5\t3" gives key 100.5.
                        k = Convert.ToDecimal(xx庫存.Split('\t')[0]);//get成交價
                        lock (sop.buyList)
                        {
                            if (sop.buyList.TryGetValue(k, out k取消))
                            {
                                if (k取消.curAOrder != null)
                                {
                                    // An order still flagged as unconfirmed counts as confirmed
                                    // once its order_no holds no "!"; an order whose number still
                                    // has "!" is left untouched by this click.
                                    if ((bool)k取消.curAOrder["is委託成功"] == false && k取消.curAOrder["order_no"].ToString().IndexOf("!") == -1)
                                    {
                                        k取消.curAOrder["is委託成功"] = true;
                                    }

                                    if ((bool)k取消.curAOrder["is委託成功"] == true)
                                    {
                                        // For a confirmed order, the entry's lot count is compared
                                        // with what the order still has open (orig_qty minus
                                        // trade_qty). With 5 lots against 4 open, the count drops
                                        // by the send size; with 4 lots against 4 open, the order
                                        // is deleted and the entry removed.
                                        if (k取消.總停損口數 > Convert.ToUInt16(k取消.curAOrder["orig_qty"]) - Convert.ToUInt16(k取消.curAOrder["trade_qty"]))
                                        {
                                            k取消.總停損口數 -= Convert.ToUInt16(tbxSendLot.txtQty.Text);
                                        }
                                        else
                                        {
                                            Order_Delete(k取消.curAOrder);
                                            sop.buyList.Remove(k);
                                        }
                                    }
                                }
                                else
                                {
                                    // With no order sent yet, the entry holds only a pending
                                    // count: 5 lots minus a send size of 2 leaves 3, while 2 lots
                                    // against a send size of 2 removes the entry.
                                    if (k取消.總停損口數 > Convert.ToUInt16(tbxSendLot.txtQty.Text))
                                    {
                                        k取消.總停損口數 -= Convert.ToUInt16(tbxSendLot.txtQty.Text);
                                    }
                                    else
                                    {
                                        sop.buyList.Remove(k);
                                    }
                                }
                            }
                        }
                    }
                    // Redraws the row counts and lists from the updated dictionary.
                    RecalculateOrder();
                    break;

                // Sell-side twin of the OwnBid case, working on AskList and sop.sellList.
                case "OwnAsk":
                    if (dgBidAsk[hti.Row, "AskList"].ToString().Trim() == "")
                        return;
                    foreach (string xx庫存 in dgBidAsk[hti.Row, "AskList"].ToString().Split('\n'))
                    {
                        k = Convert.ToDecimal(xx庫存.Split('\t')[0]);//get成交價
                        lock (sop.sellList)
                        {
                            if (sop.sellList.TryGetValue(k, out k取消))
                            {
                                if (k取消.curAOrder != null)
                                {
                                    if ((bool)k取消.curAOrder["is委託成功"] == false && k取消.curAOrder["order_no"].ToString().IndexOf("!") == -1)
                                    {
                                        k取消.curAOrder["is委託成功"] = true;
                                    }

                                    if ((bool)k取消.curAOrder["is委託成功"] == true)
                                    {
                                        if (k取消.總停損口數 > Convert.ToUInt16(k取消.curAOrder["orig_qty"]) - Convert.ToUInt16(k取消.curAOrder["trade_qty"]))
                                        {
                                            k取消.總停損口數 -= Convert.ToUInt16(tbxSendLot.txtQty.Text);
                                        }
                                        else
                                        {
                                            Order_Delete(k取消.curAOrder);
                                            sop.sellList.Remove(k);
                                        }
                                    }
                                }
                                else
                                {
                                    if (k取消.總停損口數 > Convert.ToUInt16(tbxSendLot.txtQty.Text))
                                    {
                                        k取消.總停損口數 -= Convert.ToUInt16(tbxSendLot.txtQty.Text);
                                    }
                                    else
                                    {
                                        sop.sellList.Remove(k);
                                    }
                                }
                            }
                        }
                    }
                    RecalculateOrder();
                    break;

                case "Price":
                    Mark(hti, MouseButtons.Left);
                    break;

                // s is declared under this label, but C# scopes it to the whole switch block,
                // which is why the AskSz case can use it too. A repeat click at a listed price
                // adds the send size to that entry; a first click creates an entry recording the
                // clicked price, sop.rmBid追1 at that moment and the current spreadSetting.
                case "BidSz": SpreadOrderInfo s;
                    lock (sop.buyList)
                    {
                        if (sop.buyList.TryGetValue(k, out s))
                        {
                            s.總停損口數 += Convert.ToUInt16(tbxSendLot.txtQty.Text);
                        }
                        else
                        {
                            sop.buyList.Add(k, new SpreadOrderInfo()
                            {
                                點擊價格 = k,
                                當時成交金額 = sop.rmBid追1,
                                總停損口數 = Convert.ToUInt16(tbxSendLot.txtQty.Text),
                                spreadSetting = spreadSetting
                            });
                        }
                    }
                    UpdatePrice();
                    RecalculateOrder();
                    break;

                // Mirror of BidSz for the sell list, storing sop.rmAsk追1 in the new entry.
                case "AskSz":
                    lock (sop.sellList)
                    {
                        if (sop.sellList.TryGetValue(k, out s))
                        {
                            s.總停損口數 += Convert.ToUInt16(tbxSendLot.txtQty.Text);
                        }
                        else
                        {
                            sop.sellList.Add(k, new SpreadOrderInfo()
                            {
                                點擊價格 = k,
                                當時成交金額 = sop.rmAsk追1,
                                總停損口數 = Convert.ToUInt16(tbxSendLot.txtQty.Text),
                                spreadSetting = spreadSetting
                            });
                        }
                    }
                    UpdatePrice();
                    RecalculateOrder();
                    break;
            }
        }

        /// <summary>
        /// 重新計算目前尚未成交口數
        /// </summary>
        private void RecalculateOrder()
        {
            try
            {
                // Rebuilds from scratch: rows showing own lots are blanked, then each buyList and
                // sellList price adds its lots to the row found by Rows.Find, which needs price as
                // the table's primary key. Prices with no matching row are left out of both the
                // grid and the totals.
                totalSell = 0;
                totalBuy = 0;

                foreach (DataRow dr in DtOwnBidAsk.Select("OwnBid > 0 OR OwnAsk > 0"))
                {
                    dr["OwnBid"] = 0;
                    dr["OwnAsk"] = 0;
                    dr["BidList"] = "";
                    dr["AskList"] = "";
                }

                DataRow drLoop = null;

                foreach (decimal p in sop.buyList.Keys)
                {
                    drLoop = DtOwnBidAsk.Rows.Find(p);
                    if (drLoop != null)
                    {
                        totalBuy += sop.buyList[p].總停損口數;
                        drLoop["OwnBid"] = (UInt16)drLoop["OwnBid"] + sop.buyList[p].總停損口數;
                        // Appends "price\tlots", with a newline in front when the row already has
                        // text; MouseLeft splits on these same two characters, so changing this
                        // format breaks cancelling by click. For example, 3 lots at 100.5 give
                        // "100.5\t3".
                        drLoop["BidList"] = drLoop["BidList"] + (drLoop["BidList"].ToString() == "" ? "" : "\n") + p + "\t" + sop.buyList[(p)].總停損口數;
                    }
                }

                foreach (decimal p in sop.sellList.Keys)
                {
                    drLoop = DtOwnBidAsk.Rows.Find(p);
                    if (drLoop != null)
                    {
                        totalSell += sop.sellList[p].總停損口數;
                        drLoop["OwnAsk"] = (UInt16)drLoop["OwnAsk"] + sop.sellList[p].總停損口數;
                        drLoop["AskList"] = drLoop["AskList"] + (drLoop["AskList"].ToString() == "" ? "" : "\n") + p + "\t" + sop.sellList[(p)].總停損口數;
                    }
                }

                // Row 0 shows the totals in units of leg A's send lot: 6 buy lots with SendLotA 2
                // give 3.
                DtOwnBidAsk.Rows[0]["OwnBid"] = totalBuy / spreadSetting.SendLotA;
                DtOwnBidAsk.Rows[0]["OwnAsk"] = totalSell / spreadSetting.SendLotA;

                // Commits row 0 so the table keeps no pending change for it.
                DtOwnBidAsk.Rows[0].AcceptChanges();
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine(ex.ToString());
                Global.swLog.Flush();
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Teardown on close, in order. The end-time timer is stopped, unhooked and disposed so it
        /// cannot fire on a closing form. Working orders on both sides are deleted, and the order,
        /// failed-order and trade handlers are detached. The two leg windows are closed, and the
        /// current leg and strategy inputs are saved through SetSettingItem.
        /// </summary>
        private void BRIVATIX72051_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (CheckTimer != null)
            {
                CheckTimer.Stop();
                CheckTimer.Elapsed -= new System.Timers.ElapsedEventHandler(CheckTimer_Elapsed);
                CheckTimer.Dispose();
                CheckTimer = null;
            }

            if (sop != null)
            {
                mm清除所有賣單();
                mm清除所有買單();
            }

            // Removing with a freshly built delegate works because delegate removal matches on
            // target and method, not on the delegate instance.
            ThreadCallBack.GotOrder_7205 -= new Global.EventHandlerArg1(Order_ItemChanged);
            ThreadCallBack.GotFailOrder_7205 -= new Global.EventHandlerArg1(FailOrder_ItemChanged);
            OIReport.GotTrade_7205 -= new Global.EventHandlerArg2(Trade_ItemChanged);

            // IsHandleCreated and IsDisposed skip a leg window that was never shown or is already
            // gone.
            if (frmA != null && frmA.IsHandleCreated && !frmA.IsDisposed)
            {
                frmA.Close();
            }
            if (frmB != null && frmB.IsHandleCreated && !frmB.IsDisposed)
            {
                frmB.Close();
            }
            if (sop != null)
            {
                // These save the text boxes' contents as typed, plus values read from
                // sop.spreadSetting, PacketA and PacketB.
                SetSettingItem("string", "SymbolA", sop.spreadSetting.SymbolA, "true");
                SetSettingItem("string", "GroupA", PacketA.Group, "true");
                SetSettingItem("string", "AccountA", PacketA.Account, "true");
                SetSettingItem("string", "SalesIDA", PacketA.Sales, "true");
                SetSettingItem("string", "SendLotA", tbxLotA.Text, "true");
                SetSettingItem("string", "基準價A", tbxReferenceValueA.Text, "true");
                SetSettingItem("string", "RateA", tbxRateA.Text, "true");

                SetSettingItem("string", "SymbolB", sop.spreadSetting.SymbolB, "true");
                SetSettingItem("string", "GroupB", PacketB.Group, "true");
                SetSettingItem("string", "AccountB", PacketB.Account, "true");
                SetSettingItem("string", "SalesIDB", PacketB.Sales, "true");
                SetSettingItem("string", "SendLotB", tbxLotB.Text, "true");
                SetSettingItem("string", "基準價B", tbxReferenceValueB.Text, "true");
                SetSettingItem("string", "RateB", tbxRateB.Text, "true");
                SetSettingItem("string", "可容忍最大偏離金額", itb可容忍最大偏離金額.Text, "true");

                SetSettingItem("string", "可容忍續掛金額委託量", itb可容忍續掛金額委託量.Text, "true");
                SetSettingItem("string", "A要成交B追1量", itbA要成交B追1量.Text, "true");
                SetSettingItem("string", "A續掛委1量", itbA續掛委1量.Text, "true");
                SetSettingItem("string", "可容認續掛金額差", itb可容認續掛金額差.Text, "true");
                SetSettingItem("string", "A改追委1量", itbA改追委1量.Text, "true");
                SetSettingItem("string", "B市價轉掛價追量", itbB市價轉掛價追量.Text, "true");
                SetSettingItem("string", "B市價轉掛價掛量", itbB市價轉掛價掛量.Text, "true");
                SetSettingItem("string", "停利金額", itb停利金額.Text, "true");


                SetSettingItem("string", "Tick", tbxTick.Text, "true");
            }
        }

        /// <summary>
        /// Sets side1 to SideEnum.賣 and side2 to SideEnum.買; btnSellMarket_Click sets the reverse
        /// pair.
        /// </summary>
        private void btnBuyMarket_Click(object sender, EventArgs e)
        {
            side1 = Order.YOrder.SideEnum.賣;
            side2 = Order.YOrder.SideEnum.買;
        }

        private void btnSellMarket_Click(object sender, EventArgs e)
        {
            side1 = Order.YOrder.SideEnum.買;
            side2 = Order.YOrder.SideEnum.賣;
        }

        /// <summary>
        /// Same clearing as mm清除所有賣單 followed by mm清除所有買單, then RecalculateOrder so the grid's
        /// own-lot columns empty and row 0 is recomputed from empty lists.
        /// </summary>
        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            lock (sop.sellList)
            {
                foreach (SpreadOrderInfo soi in sop.sellList.Values)
                {
                    if (soi.curAOrder != null)
                    {
                        Order_Delete(soi.curAOrder);
                    }
                }
                sop.sellList.Clear();
            }
            lock (sop.buyList)
            {
                foreach (SpreadOrderInfo soi in sop.buyList.Values)
                {
                    if (soi.curAOrder != null)
                    {
                        Order_Delete(soi.curAOrder);
                    }
                }
                sop.buyList.Clear();
            }
            RecalculateOrder();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            mm重新計數AB成交委託();
        }

        /// <summary>
        /// Zeroes the A and B counters of both Buy成交比 and Sell成交比 and shows the new values in the
        /// four ratio labels.
        /// </summary>
        private void mm重新計數AB成交委託()
        {
            spreadSetting.Buy成交比.A腳成交數 = 0;
            spreadSetting.Buy成交比.B腳已下單數 = 0;
            spreadSetting.Sell成交比.A腳成交數 = 0;
            spreadSetting.Sell成交比.B腳已下單數 = 0;
            lalRatioS_A.Text = spreadSetting.Sell成交比.A腳成交數.ToString();
            lalRatioS_B.Text = spreadSetting.Sell成交比.B腳已下單數.ToString();

            lalRatioB_A.Text = spreadSetting.Buy成交比.A腳成交數.ToString();
            lalRatioB_B.Text = spreadSetting.Buy成交比.B腳已下單數.ToString();
        }

        /// <summary>
        /// Shows or hides the 375-pixel settings column. Hiding shrinks the form only when more
        /// than 300 pixels remain, so 700 becomes 325 but 650 stays 650 while the column collapses;
        /// showing always widens by 375. The resize handler is then called directly so the layout
        /// follows.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (button1.Text == "←")
            {
                if (this.Width - 375 > 300)
                {
                    this.Width -= 375;
                }
                tableLayoutPanel1.ColumnStyles[1].Width = 0;
                button1.Text = "→";
                isSetting = false;
            }
            else
            {
                this.Width += 375;
                tableLayoutPanel1.ColumnStyles[1].Width = 375;
                button1.Text = "←";
                isSetting = true;
            }

            BRIVATIX72051_Resize(null, null);
        }

        private void cbxASendbyB_CheckedChanged(object sender, EventArgs e)
        {
            sop.is符合B委託的A丟單口數 = cbxASendbyB.Checked;
        }

        /// <summary>
        /// Swaps each leg-A input with its leg-B counterpart. All values are read into locals
        /// first, since writing A's controls before reading them would lose A's values. Group,
        /// account and sales ID travel as one ";"-joined string that is split back into three parts
        /// for SetAccount.
        /// </summary>
        private void btnChange_Click(object sender, EventArgs e)
        {
            string s1 = commodityList1.SelectedSymbol;
            string s2 = commodityList2.SelectedSymbol;
            string v1 = tbxReferenceValueA.Text;
            string v2 = tbxReferenceValueB.Text;
            string l1 = tbxLotA.Text;
            string l2 = tbxLotB.Text;
            string r1 = tbxRateA.Text;
            string r2 = tbxRateB.Text;
            string ga1 = ucGroupAccount1.Group + ";" + ucGroupAccount1.Account + ";" + ucGroupAccount1.SalesID;
            string ga2 = ucGroupAccount2.Group + ";" + ucGroupAccount2.Account + ";" + ucGroupAccount2.SalesID;

            commodityList1.SelectedSymbol = s2;
            commodityList2.SelectedSymbol = s1;

            tbxReferenceValueA.Text = v2;
            tbxReferenceValueB.Text = v1;

            tbxLotA.Text = l2;
            tbxLotB.Text = l1;

            tbxRateA.Text = r2;
            tbxRateB.Text = r1;

            ucGroupAccount1.SetAccount(ga2.Split(';')[0], ga2.Split(';')[1], ga2.Split(';')[2]);
            ucGroupAccount2.SetAccount(ga1.Split(';')[0], ga1.Split(';')[1], ga1.Split(';')[2]);
        }
        /// <summary>
        /// Start/stop toggle: stopping deletes all working orders and clears both lists before the
        /// flag drops; starting only sets the flag and colours the button.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            if (is執行中 == true)
            {
                btnDeleteAll_Click(null, null);

                btnRun.Text = "停用中";
                btnRun.BackColor = System.Windows.Forms.Control.DefaultBackColor;
                is執行中 = false;
            }
            else
            {
                btnRun.Text = "執行中";
                btnRun.BackColor = Color.Gold;
                is執行中 = true;
            }
        }

        /// <summary>
        /// Sends leg A a buy five ticks above A_Price and leg B a sell five ticks below B_Price;
        /// for example, A_Price 100 with TickA 0.5 gives an A price of 102.5. The characters 'B'
        /// and 'S' are cast to SideEnum by their character codes.
        /// </summary>
        private void btnMrkBuy_Click(object sender, EventArgs e)
        {
            Order_New(PacketA, (Order.YOrder.SideEnum)'B', (sop.A_Price + spreadSetting.TickA * 5).ToString(), spreadSetting.SendLotA);
            Order_New(PacketB, (Order.YOrder.SideEnum)'S', (sop.B_Price - spreadSetting.TickB * 5).ToString(), spreadSetting.SendLotB);
        }

        /// <summary>
        /// Reverse of btnMrkBuy_Click: A sells five ticks below A_Price and B buys five ticks above
        /// B_Price.
        /// </summary>
        private void buyMrkSell_Click(object sender, EventArgs e)
        {
            Order_New(PacketA, (Order.YOrder.SideEnum)'S', (sop.A_Price - spreadSetting.TickA * 5).ToString(), spreadSetting.SendLotA);
            Order_New(PacketB, (Order.YOrder.SideEnum)'B', (sop.B_Price + spreadSetting.TickB * 5).ToString(), spreadSetting.SendLotB);
        }

        private void btnGetDB_Click(object sender, EventArgs e)
        {
            DB2UI(commodityList1.SelectedSymbol, commodityList2.SelectedSymbol);
        }

        private void lblB_DoubleClick(object sender, EventArgs e)
        {
        }

        private void lblA_DoubleClick(object sender, EventArgs e)
        {
        }

        private void lblA_Click(object sender, EventArgs e)
        {
            ShowBRIVATIX72052();
        }

        /// <summary>
        /// Toggles the two leg windows. A missing window is opened through the main form, sized to
        /// this form's height and 80% of its width, and hooked so its resizes re-dock it; an open
        /// one is closed and forgotten. If PacketA is null, nothing changes; if only PacketB is
        /// null, leg A still toggles but the docking step at the end is skipped.
        /// </summary>
        private void ShowBRIVATIX72052()
        {
            if (PacketA == null)
            {
                return;
            }
            if (frmA == null)
            {
                // Each name ends with the incremented shared miniTradePlusCount, so every opened
                // window gets a different name; the new window is then read from
                // Global.frmMain.Frm72052, which this relies on Open72052 having set.
                Global.frmMain.Open72052("BRIVATIX72052." + PacketA.Symbol + "." + PacketA.Group + "." + PacketA.Account + "." + PacketA.Sales + "." + (++BRIVATIX72052.miniTradePlusCount));
                frmA = Global.frmMain.Frm72052;
                frmA.Resize += new EventHandler(frmAB_Resize);
                frmA.Height = this.Height;
                frmA.Width = Convert.ToInt32((this.Width) * 0.8);
            }
            else
            {
                frmA.Close();
                frmA = null;
            }

            if (PacketB == null)
            {
                return;
            }
            if (frmB == null)
            {
                Global.frmMain.Open72052("BRIVATIX72052." + PacketB.Symbol + "." + PacketB.Group + "." + PacketB.Account + "." + PacketB.Sales + "." + (++BRIVATIX72052.miniTradePlusCount));
                frmB = Global.frmMain.Frm72052;
                frmB.Resize += new EventHandler(frmAB_Resize);
                frmB.Height = this.Height;
                frmB.Width = Convert.ToInt32((this.Width) * 0.8);
            }
            else
            {
                frmB.Close();
                frmB = null;
            }

            // Docks whichever windows are now open beside this form.
            BRIVATIX72050_LocationChanged(null, null);
        }

        private void frmAB_Resize(object sender, EventArgs e)
        {
            BRIVATIX72050_LocationChanged(null, null);
        }

        private void lblB_Click(object sender, EventArgs e)
        {
            ShowBRIVATIX72052();
        }

        /// <summary>
        /// Places the leg windows to the left of this form at the same top: B right against this
        /// form, and A right against B, or against this form when B is hidden. For example, this
        /// form at X 1000 with B 400 wide and A 300 wide puts B at 600 and A at 300.
        /// </summary>
        private void BRIVATIX72050_LocationChanged(object sender, EventArgs e)
        {
            Int32 xx最左邊距 = 0;
            xx最左邊距 = this.Location.X;

            if (frmB != null && frmB.Visible)
            {
                xx最左邊距 -= frmB.Width;
                frmB.Left = xx最左邊距;
                frmB.Top = this.Top;
            }
            if (frmA != null && frmA.Visible)
            {
                frmA.Left = xx最左邊距 - frmA.Width;
                frmA.Top = this.Top;
            }
        }

        private void btnDeal_Click(object sender, EventArgs e)
        {

        }

        private void btnReSetting_Click(object sender, EventArgs e)
        {
            mm設定條件();
        }

        /// <summary>
        /// Runs on a timer thread each second, since no SynchronizingObject is set. The timer is
        /// stopped during the check and restarted after, so a slow Invoke cannot overlap the next
        /// tick. Once the end time is past while running, the UI thread deletes all orders, calls
        /// btnRun_Click and unchecks the picker. btnRun_Click takes its stop branch because is執行中
        /// is still true.
        /// </summary>
        void CheckTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            CheckTimer.Stop();

            if (is執行中 && DateTime.Now >= xx最後交易時間)
            {
                this.Invoke(new MethodInvoker(() =>
                    {
                        btnDeleteAll_Click(null, null);
                        btnRun_Click(null, null);
                        dateTimePickerEnd.Checked = false;
                    }));
            }
            CheckTimer.Start();
        }

        /// <summary>
        /// Checking the picker creates the one-second timer on first use and arms it; unchecking
        /// only stops it. A time already past is moved one hour ahead with seconds zeroed, so
        /// 10:15:42 becomes 11:15:00. Setting Value here raises this handler again, and that inner
        /// pass finds a future time. The title then shows the stop time, with both symbol names
        /// when both legs are loaded.
        /// </summary>
        private void dateTimePickerEnd_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerEnd.Checked)
            {
                if (CheckTimer == null)
                {
                    CheckTimer = new System.Timers.Timer();
                    CheckTimer.AutoReset = true;
                    CheckTimer.Interval = 1000;
                    CheckTimer.Elapsed += new System.Timers.ElapsedEventHandler(CheckTimer_Elapsed);
                }
                CheckTimer.Stop();

                if (dateTimePickerEnd.Value < DateTime.Now)
                {
                    DateTime xx下一小時 = DateTime.Now.AddHours(1);
                    dateTimePickerEnd.Value = new DateTime(xx下一小時.Year, xx下一小時.Month, xx下一小時.Day, xx下一小時.Hour, xx下一小時.Minute, 0);
                }
                xx最後交易時間 = dateTimePickerEnd.Value;
                if (PacketA != null && PacketB != null)
                {
                    this.Text = PacketA.SymbolFullName + "/" + PacketB.SymbolFullName + " 程式停止時間 " + xx最後交易時間.ToString("yyyy/MM/dd HH:mm:ss");
                }
                else
                {
                    this.Text = "程式停止時間 " + xx最後交易時間.ToString("yyyy/MM/dd HH:mm:ss");
                }
                CheckTimer.Start();
            }
            else
            {
                this.Text = "未設定程式停止時間";
                CheckTimer.Stop();
            }
        }

        /// <summary>
        /// Presets the stop time. Before 13:44:55 it picks 13:44:55 today; after that, both checks
        /// pass, so it picks 04:44:55 tomorrow. A changed Value runs
        /// dateTimePickerEnd_ValueChanged, which arms the timer when the picker is checked.
        /// </summary>
        private void btnCloseTime_Click(object sender, EventArgs e)
        {
            DateTime xx = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 13, 44, 55);
            if (DateTime.Now > xx)
            {
                xx = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 4, 44, 55);
            }
            if (DateTime.Now > xx)
            {
                xx = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 4, 44, 55);
                xx= xx.AddDays(1);
            }
            dateTimePickerEnd.Value = xx;
        }
    }
}
