/*
 * Handles what this form does with the selected symbol and with order actions taken from its
 * grids. OnRecvMessage registers the packet's symbol and stores it in p, then points the quote
 * filters, limit prices, tick list, chart and saved setting at that symbol. BidAskGrid_Click
 * builds a new order from p at the clicked price level. The cancel, reduce and re-price actions
 * look up rows in Global.OrderTable and send one order object per row. The network id is written
 * once after each batch. FormClosing undoes the tick subscription and both quote registrations.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace BRIVATIX.BRIVATIX7703
{
    /// <summary>
    /// Symbol switch, the order-report actions, the bid/ask click and the tab and close handlers
    /// the designer part wires.
    /// </summary>
    public partial class BRIVATIX7703 : TBrivatixForm
    {
        /// <summary>
        /// 切換商品: the quote grids, the best five, the tick list and the right-hand chart follow
        /// the packet's symbol, which is kept for the next start.
        /// </summary>
        public override void OnRecvMessage(TMessagePacket Packet)
        {
            // A failed registration shows a warning and returns, so p and every view keep the
            // previous symbol.
            if (Packet == null || string.IsNullOrEmpty(Packet.Symbol)) return;
            if (!symbolHelper.RegistrySymbol(Packet, true, true, true))
            {
                MessageBox.Show("7703報價註冊失敗 !!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The old symbol is read before p is replaced so that the tick list is only cleared on
            // a real switch.
            string previousSymbol = p == null ? "" : p.Symbol;
            p = Packet;
            // Single quotes are doubled so the symbol stays inside the string literal of both
            // RowFilter expressions.
            string symbol = p.Symbol.Trim().Replace("'", "''");

            Quote_Label.Text = lib.chg_option(p.Symbol);
            // The three prices are reset first, so they stay 0 unless exactly one detail row
            // matches below.
            RefPrc = TopPrc = BtmPrc = 0;
            DvDetal.RowFilter = "[Symbol] = '" + symbol + "'";
            if (DvDetal.Count == 1)
            {
                RefPrc = Convert.ToDouble(DvDetal[0]["ReferencePrice"]);
                TopPrc = Convert.ToDouble(DvDetal[0]["TopmostPrice"]);
                BtmPrc = Convert.ToDouble(DvDetal[0]["ButtommostPrice"]);
            }
            BestQuote.RowFilter = "[Sym] = '" + symbol + "'";

            // The tick list is unbound on a switch; tChartCheckDataSource binds it again once the
            // new symbol's ticks are in.
            if (previousSymbol != p.Symbol && GridTS.DataSource != null)
            {
                GridTS.DataSource = null;
                GridTS.Clear(ClearFlags.Content);
                GridTS.Rows.Count = 1;
                GridTS.Refresh();
            }
            // Ticks already collected for the symbol are bound at once, without waiting for the
            // next tick callback.
            if (Global.DsTS.Tables[p.Symbol] != null && Global.DsTS.Tables[p.Symbol].Rows.Count > 0)
            {
                tChartCheckDataSource(p.Symbol);
            }
            // Whether the key is new or already present, tChartCheckDataSource ends up in the
            // symbol's callback exactly once.
            if (ThreadCallBack.dictGotTS_7405.ContainsKey(p.Symbol))
            {
                bool isExist = false;
                if (ThreadCallBack.dictGotTS_7405[p.Symbol] != null)
                {
                    foreach (Delegate del in ThreadCallBack.dictGotTS_7405[p.Symbol].GetInvocationList())
                    {
                        // Delegate equality compares target and method, so a fresh delegate
                        // matches one already in the invocation list.
                        if (del.Equals(new Global.EventHandlerArg1(tChartCheckDataSource)))
                        {
                            isExist = true;
                            break;
                        }
                    }
                }
                if (!isExist)
                    ThreadCallBack.dictGotTS_7405[p.Symbol] += new Global.EventHandlerArg1(tChartCheckDataSource);
            }
            else
            {
                // A symbol with no entry yet gets the handler as its first delegate.
                ThreadCallBack.dictGotTS_7405.Add(p.Symbol, new Global.EventHandlerArg1(tChartCheckDataSource));
            }

            // The chosen symbol's chart sits right of the front-month chart (chartTWT).
            if (!Controls.Contains(chart))
            {
                // The chart is placed and added only once; for example, a client width of 1000
                // gives a chart 448 pixels wide.
                chart.Left = 552;
                chart.Top = 400;
                chart.Width = ClientSize.Width - 552;
                chart.Height = ClientSize.Height - 400;
                Controls.Add(chart);
                // Sending the chart to the back keeps the other controls drawn on top of it.
                chart.SendToBack();
                chart.PriceAxisVisible = true;
                chart.ShowBottomLine = true;
                chart.ShowMidLine = true;
                chart.ShowTopLine = true;
            }
            chart.Packet = p;
            chart.SetSymbol();

            // Load reads this back and looks the symbol up in the commodity table.
            MDBPersonalSetting.SetMDBPersonalSetting(this.Name + "Symbol", p.Symbol);
            // The base handler runs only after this form has switched to the new symbol.
            base.OnRecvMessage(Packet);
        }

        /// <summary>
        /// A click on a best-five cell opens an order for the symbol at that level's price; the
        /// side of each column comes from the personal settings (BidSzOrderSide, …).
        /// </summary>
        private void BidAskGrid_Click(object sender, EventArgs e)
        {
            // A click on a header row, or with no current column, does nothing.
            if (p == null || BidAskGrid.Row < BidAskGrid.Rows.Fixed || BidAskGrid.Col < 0) return;

            char side;
            string priceCol;
            // Size columns take their price from the same side, so BidSz orders at BidPrc and
            // AskSz at AskPrc.
            switch (BidAskGrid.Cols[BidAskGrid.Col].Name)
            {
                case "BidSz": side = Global.PersonalSetting.BidSzOrderSide; priceCol = "BidPrc"; break;
                case "BidPrc": side = Global.PersonalSetting.BidPriceOrderSide; priceCol = "BidPrc"; break;
                case "AskPrc": side = Global.PersonalSetting.AskPriceOrderSide; priceCol = "AskPrc"; break;
                case "AskSz": side = Global.PersonalSetting.AskSzOrderSide; priceCol = "AskPrc"; break;
                default: return;
            }
            // Any side setting other than 'B' or 'S' sends nothing.
            if (side != 'B' && side != 'S') return;

            // An empty level reads as 0 and opens no order.
            double price = Convert.ToDouble(BidAskGrid[BidAskGrid.Row, priceCol]);
            if (price == 0) return;

            TMessagePacket packet = p.Clone();
            packet.FormID = "";
            packet.Type = side.ToString();
            // The price text uses the price format that lib.PriceFormat gives for p.
            packet.Price = price.ToString(lib.PriceFormat(p));
            packet.Status = "Order";
            Global.frmMain.OpenForm(packet);
        }

        /// <summary>
        /// 委託回報 / 成交回報 / 未平倉部位: the tab shows its grid, and its caption gets the "●"
        /// marker (as Futures_Tab does).
        /// </summary>
        private void OIReport_Tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            OrderGrid.Visible = OIReport_Tab.SelectedTab == Order_TabPage;
            ReportGrid.Visible = OIReport_Tab.SelectedTab == Report_TabPage;
            GridOIReport.Visible = OIReport_Tab.SelectedTab == OI_TabPage;

            // The marker is stripped from every caption first, so only the selected tab carries
            // it. For example, switching away from "●委託回報" turns it back into "委託回報".
            foreach (TabPage page in OIReport_Tab.TabPages)
            {
                page.Text = page.Text.Replace("●", "");
            }
            OIReport_Tab.SelectedTab.Text = "●" + OIReport_Tab.SelectedTab.Text;
        }

        /// <summary>
        /// Cancels every working order listed in the order report (the chosen accounts).
        /// </summary>
        private void Canel_All_Click(object sender, EventArgs e)
        {
            // With no order view there is nothing to cancel, and the dialog is not shown.
            if (DvDetail == null) return;
            if (MessageBox.Show("是否刪除全部委託?", "請確認", MessageBoxButtons.YesNo) != DialogResult.Yes) return;

            foreach (DataRowView drv in DvDetail)
            {
                DataRow row = drv.Row;
                // Rows whose status is not a working one are skipped.
                if (!IsWorking(row)) continue;
                Order.YOrder objOrder = new Order.YOrder();
                SetFromRow(objOrder, row);
                objOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.刪單;
                BRIVATIXOrderLib.GetYOrderFromDtOrder(ref objOrder);
                // Each cancel gets its own network id; the id is written once after the loop.
                objOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                objOrder.SendOrder();
            }
            BRIVATIXOrderLib.WriteNetworkId();
        }

        private void BRIVATIX7703_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The same delegate that OnRecvMessage added is removed, so the symbol's callback no
            // longer reaches this closed form.
            if (p != null && ThreadCallBack.dictGotTS_7405.ContainsKey(p.Symbol))
            {
                ThreadCallBack.dictGotTS_7405[p.Symbol] -= new Global.EventHandlerArg1(tChartCheckDataSource);
            }
            symbolHelper.UnregistrySymbol();
            symbolHelperTWT.UnregistrySymbol();
        }

        /// <summary>
        /// Runs the action of the clicked cell (刪 cancel, 追/改 new price, 減 smaller quantity) on
        /// the order of that row, after the confirm dialog.
        /// </summary>
        private void FlexGridClickOperation(ref C1FlexGrid grid)
        {
            // The text of the clicked cell chooses the action; any other text leads to the default
            // case and nothing is sent.
            int row = grid.Row;
            string fireBy = (grid[row, grid.Col] ?? "").ToString();
            // Rows are matched on both account and order number, with quotes doubled as in
            // OnRecvMessage.
            string filter = "[acno]='" + (grid[row, "acno"] ?? "").ToString().Replace("'", "''") + "' and [order_no]='" + (grid[row, "order_no"] ?? "").ToString().Replace("'", "''") + "'";
            // Matching rows are taken by original quantity, largest first; with no match no dialog
            // opens.
            DataRow[] rows = Global.OrderTable.Select(filter, "orig_qty DESC");
            if (rows.Length == 0) return;

            ChangeConfirm confirm;
            switch (fireBy)
            {
                case "減":
                    confirm = new ChangeConfirm(fireBy, grid[row, "comm_full_name"], grid[row, "bs"], this);
                    if (confirm.ShowDialog(this) != DialogResult.OK) return;
                    foreach (DataRow dr in rows)
                    {
                        // Order numbers starting with "!" are skipped.
                        if (dr["order_no"].ToString().StartsWith("!")) continue;
                        Order.YOrder objOrder = new Order.YOrder();
                        SetFromRow(objOrder, dr);
                        objOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.減量;
                        BRIVATIXOrderLib.GetYOrderFromDtOrder(ref objOrder);
                        // For 減 the dialog's textBox_Price carries the quantity; text that is no
                        // unsigned 16-bit number stops the reduce without sending.
                        ushort reduceQty;
                        if (!UInt16.TryParse(confirm.textBox_Price.Text.Trim(), out reduceQty)) break;
                        objOrder.OrdQty = reduceQty;
                        objOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                        // Foreign orders carry the same id in ClOrdID2.
                        if (Convert.ToBoolean(dr["is_foreign"])) objOrder.ClOrdID2 = objOrder.ClOrdID;
                        objOrder.SendOrder();
                    }
                    break;
                case "追":
                case "改":
                    confirm = new ChangeConfirm(fireBy, grid[row, "comm_full_name"], grid[row, "bs"], this);
                    if (confirm.ShowDialog(this) != DialogResult.OK) return;
                    foreach (DataRow dr in rows)
                    {
                        if (dr["order_no"].ToString().StartsWith("!")) continue;
                        // Only the quantity still working is sent again at the new price.
                        int balance = Convert.ToInt16(dr["orig_qty"]) - Convert.ToInt16(dr["change_qty"]) - Convert.ToInt16(dr["trade_qty"]);
                        if (balance <= 0) continue;
                        Order.YOrder objOrder = new Order.YOrder();
                        SetFromRow(objOrder, dr);
                        objOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.改價;
                        BRIVATIXOrderLib.GetYOrderFromDtOrder(ref objOrder);
                        objOrder.Price = confirm.textBox_Price.Text.Trim();
                        // An empty price box sends a market IOC order instead of a limit order.
                        if (confirm.textBox_Price.Text == "")
                        {
                            objOrder.Limit = Order.YOrder.LimitEnum.市價;
                            objOrder.TmInForce = Order.YOrder.TmInForceEnum.IOC;
                        }
                        else
                            objOrder.Limit = Order.YOrder.LimitEnum.限價;
                        objOrder.OrdQty = Convert.ToUInt16(balance);
                        objOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                        // Unlike 減, ClOrdID2 here gets a second fresh id.
                        objOrder.ClOrdID2 = BRIVATIXOrderLib.GetNetworkId();
                        objOrder.SendOrder();
                    }
                    break;
                case "刪":
                    // With ConfirmCancel off, the cancel is sent without a dialog.
                    if (Global.PersonalSetting.ConfirmCancel)
                    {
                        confirm = new ChangeConfirm(fireBy, grid[row, "comm_full_name"] + "\r\n單號 : " + grid[row, "order_no"] + "\r\n", grid[row, "bs"], this);
                        if (confirm.ShowDialog(this) != DialogResult.OK) return;
                    }
                    foreach (DataRow dr in rows)
                    {
                        if (!IsWorking(dr)) continue;
                        Order.YOrder objOrder = new Order.YOrder();
                        SetFromRow(objOrder, dr);
                        objOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.刪單;
                        BRIVATIXOrderLib.GetYOrderFromDtOrder(ref objOrder);
                        objOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                        objOrder.SendOrder();
                    }
                    break;
                default:
                    return;
            }
            // The id is written only after a batch that passed its dialog; the return paths skip
            // it.
            BRIVATIXOrderLib.WriteNetworkId();
        }

        /// <summary>
        /// The statuses on which a cancel request is sent.
        /// </summary>
        private static bool IsWorking(DataRow row)
        {
            string status = row["status"].ToString();
            // These four statuses are the ones both cancel paths treat as still working.
            return status == "等待委託" || status == "委託" || status == "部份成交" || status == "減量";
        }

        /// <summary>
        /// The keys of an order-table row that GetYOrderFromDtOrder looks the rest up by.
        /// </summary>
        private static void SetFromRow(Order.YOrder objOrder, DataRow row)
        {
            objOrder.ListID = row["ListID"].ToString();
            objOrder.Account = row["acno"].ToString();
            // A DBNull sales id becomes null rather than an empty string.
            objOrder.SalesID = row["sales_id"] == DBNull.Value ? null : row["sales_id"].ToString();
            objOrder.OrderNo = row["order_no"].ToString();
            objOrder.SecondaryOrderNo = row["secondary_orderid"].ToString();
            objOrder.Exchange = row["exchange"].ToString();
            objOrder.IsForeign = Convert.ToBoolean(row["is_foreign"]);
        }
    }
}
