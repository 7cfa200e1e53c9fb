/*
 * Handles mouse and drag input on the dgBidAsk price-ladder grid, and sizes and scrolls that grid.
 * BeforeMouseDown picks a path from the mouse button and the Name of the clicked column, then
 * routes to order entry, touch orders, cloud orders, price marking or re-pricing. Dragging an
 * own-order cell to another row re-prices the matching orders in Global.OrderTable. RowDragOver
 * and ColDragOver are shared: DragOver and DragDrop overwrite them while DoDragDrop blocks, so the
 * click handler reads the drop target after that call returns. SetVerticalScrollbarToMiddle
 * centers the ladder on a chosen price, MiniTradePlus_Resize spreads column widths across the
 * grid, and CalaCorssOI nets filled quantities into a displayed position.
 */
using System;
using System.Data;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using TClient;
using BRIVATIX.Lib;
using BRIVATIX.Order;
using BRIVATIX;
using DallaTor;
using System.Xml.Linq;

namespace BRIVATIX
{
    public partial class MiniTradePlus : UserControl
    {
        #region event handler
        /// <summary>
        /// Runs before the grid's own mouse handling. The grid's current cell is changed only on a
        /// left click, so the other paths act on the hit-tested cell alone.
        /// </summary>
        private void dgBidAsk_BeforeMouseDown(object sender, BeforeMouseDownEventArgs e)
        {
            // Points on or beyond the grid's edges are logged and ignored before HitTest runs.
            // Every later branch indexes Cols with hti.Column, so only points strictly inside the
            // grid reach that code.
            if (e.X <= 0 || e.X >= dgBidAsk.Width || e.Y <= 0 || e.Y >= dgBidAsk.Height)
            {
                Logger.TraceLogFlush("MiniTradePlus dgBidAsk_BeforeMouseDown() e.X=" + e.X + ",e.Y=" + e.Y + "," + e.Button.ToString() + " " + ParentForm.Name);
                return;
            }

            HitTestInfo hti = dgBidAsk.HitTest(e.X, e.Y);

            // Right-click. The touch and cloud columns reuse the same handlers as a left click and
            // pass e.Button through. Any other column re-centers the ladder.
            if (e.Button == MouseButtons.Right)
            {
                // When both Touch_Move is on and Touch_AutoMode is "A", a click on a touch column
                // does nothing.
                if (dgBidAsk.Cols[hti.Column].Name == "BidTouch")  // 多方停損觸價
                {
                    if (wizardSetting.Touch_Move == true && wizardSetting.Touch_AutoMode == "A") // 自動移動只能用msg模式，不能用滑鼠點雲端單
                    {
                        return;
                    }

                    TouchOrderMode(Order.YOrder.SideEnum.買, buyList, hti, e.Button);
                }
                else if (dgBidAsk.Cols[hti.Column].Name == "AskTouch") // 空方停損觸價
                {
                    if (wizardSetting.Touch_Move == true && wizardSetting.Touch_AutoMode == "A") // 自動移動只能用msg模式，不能用滑鼠點雲端單
                    {
                        return;
                    }

                    TouchOrderMode(Order.YOrder.SideEnum.賣, sellList, hti, e.Button);
                }
                else if (dgBidAsk.Cols[hti.Column].Name == "BidCloudTouch") // 多方雲端單
                {
                    // ParentForm is cast directly to BRIVATIX72052, so this control must be hosted
                    // by that form type for the cloud columns to work.
                    if (((BRIVATIX72052)ParentForm).is自營雲端單)
                    {
                        // is自營雲端單 on the hosting form decides between CloudOrderMode自營 and
                        // CloudOrderMode. Both receive the same side, list, hit info and button.
                        CloudOrderMode自營(Order.YOrder.SideEnum.買, orderCloudList, hti, e.Button);
                    }
                    else
                    {
                        CloudOrderMode(Order.YOrder.SideEnum.買, orderCloudList, hti, e.Button);
                    }
                }
                else if (dgBidAsk.Cols[hti.Column].Name == "AskCloudTouch") // 空方雲端單
                {
                    if (((BRIVATIX72052)ParentForm).is自營雲端單)
                    {
                        CloudOrderMode自營(Order.YOrder.SideEnum.賣, orderCloudList, hti, e.Button);
                    }
                    else
                    {
                        CloudOrderMode(Order.YOrder.SideEnum.賣, orderCloudList, hti, e.Button);
                    }
                }
                else if (Global.MainFrmSettig.GetSettingItem<bool>("右鍵各價位委託明細") == true
                    && dgBidAsk.Cols[hti.Column].Name == "OwnBid" &&
                    dgBidAsk[hti.Row, hti.Column] != DBNull.Value && int.TryParse(dgBidAsk[hti.Row, hti.Column].ToString(), out int qty) && qty> 0)
                {
                }
                else if (Global.MainFrmSettig.GetSettingItem<bool>("右鍵各價位委託明細") == true
                    && dgBidAsk.Cols[hti.Column].Name == "OwnAsk" &&
                    dgBidAsk[hti.Row, hti.Column] != DBNull.Value && int.TryParse(dgBidAsk[hti.Row, hti.Column].ToString(), out qty) && qty > 0)
                {
                }
                else
                {

                    // Reached for right-clicks that match none of the cases above. A right-click
                    // on an OwnBid or OwnAsk cell holding a positive quantity, with the per-price
                    // detail setting on, enters one of the empty branches above and so never
                    // reaches this centering. Clearing is暫停置中 first is required, because
                    // SetVerticalScrollbarToMiddle returns at once while that flag is set.
                    is暫停置中 = false;
                    // With the independent-centering setting on, only this control re-centers.
                    // Otherwise every ladder form in the application is asked to re-center.
                    if (Global.MainFrmSettig.GetSettingItem<bool>("成交價獨立置中") == true)
                    {
                        SetVerticalScrollbarToMiddle("");
                    }
                    else
                    {
                        // Forms are matched by runtime type name. BeginInvoke queues each
                        // SetVerticalScrollbarToMiddle call onto the target form's UI thread and
                        // returns without waiting for it.
                        var ownedForms = Global.frmMain.OwnedForms;
                        for (int i = 0; i < ownedForms.Length; i++) // 改以前置中按右鍵沒有反應
                        {
                            var _form = ownedForms[i];
                            switch (_form.GetType().Name)
                            {
                                case "BRIVATIX7205":
                                    BRIVATIX72052 fm7205 = (BRIVATIX72052)_form;
                                    fm7205.BeginInvoke(new Global.EventHandlerArg3(fm7205.SetVerticalScrollbarToMiddle), new[] { ("") });
                                    break;
                                case "BRIVATIX72050":
                                    BRIVATIX72050 fm72050 = (BRIVATIX72050)_form;
                                    fm72050.BeginInvoke(new Global.EventHandlerArg3(fm72050.SetVerticalScrollbarToMiddle), new[] { ("") });
                                    break;
                                case "BRIVATIX72052":
                                    BRIVATIX72052 fm72052 = (BRIVATIX72052)_form;
                                    fm72052.BeginInvoke(new Global.EventHandlerArg3(fm72052.SetVerticalScrollbarToMiddle), new[] { ("") });
                                    break;
                            }
                        }

                        // Forms running on their own threads are not owned by the main form, so
                        // they are reached through Global.FormThreadList instead. BeginInvoke is
                        // what lets a call cross onto those threads.
                        if (Global.isMini開啟用獨立Thread == true)
                        {
                            foreach (Form _form in Global.FormThreadList)
                            {
                                switch (_form.GetType().Name)
                                {
                                    case "BRIVATIX7205":
                                        BRIVATIX72052 fm7205 = (BRIVATIX72052)_form;
                                        fm7205.BeginInvoke(new Global.EventHandlerArg3(fm7205.SetVerticalScrollbarToMiddle), new[] { ("") });
                                        break;
                                    case "BRIVATIX72052":
                                        BRIVATIX72052 fm72052 = (BRIVATIX72052)_form;
                                        fm72052.BeginInvoke(new Global.EventHandlerArg3(fm72052.SetVerticalScrollbarToMiddle), new[] { ("") });
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Moves the grid's current cell to the clicked cell first. The drag path below
                // uses dgBidAsk.Row as the source row and later compares it with the drop row.
                dgBidAsk.Row = hti.Row;
                dgBidAsk.Col = hti.Column;

                // A double click on the Price header row, outside manual-order mode, calls the
                // symbol-label double-click handler on the grandparent control. That control is
                // cast to BRIVATIX72052.
                if (e.Clicks == 2 && dgBidAsk.Cols[hti.Column].Name == "Price" && hti.Row == 0 && isManualOrder == false)   // 回商品單
                {
                    ((BRIVATIX72052)this.Parent.Parent).lblSymbol_DoubleClick(null, null);
                    Logger.TraceLogFlush("MiniTradePlus dgBidAsk_BeforeMouseDown() double click hti.Row=" + hti.Row + ",hti.Column=" + hti.Column + " " + ParentForm.Name);
                }
                else if (hti.Row < dgBidAsk.Rows.Fixed + dgBidAsk.Rows.Frozen && dgBidAsk.Cols[hti.Column].Name != "BidCloudTouch" && dgBidAsk.Cols[hti.Column].Name != "AskCloudTouch")  // 委託明細
                {
                    // Clicks in fixed or frozen rows, other than the two cloud columns, record the
                    // clicked cell and call the mouse-up handler directly with a synthetic single
                    // left click.
                    RowDragOver = hti.Row;     // 只有委託明細會處理Drag Drop
                    ColDragOver = hti.Column;

                    // The delta argument is int.MinValue here and 0 in the click-without-drag call
                    // further down. The button, click count and coordinates are the same in both
                    // calls.
                    dgBidAsk_MouseUp(dgBidAsk, new MouseEventArgs(MouseButtons.Left, 1, e.X, e.Y, int.MinValue));
                    Logger.TraceLogFlush("MiniTradePlus dgBidAsk_BeforeMouseDown() hti.Row=" + hti.Row + ",hti.Column=" + hti.Column + " " + ParentForm.Name);
                }
                else if (dgBidAsk.Cols[hti.Column].Name == "Price")
                {
                    if (CustMark)
                    {
                        Mark(hti, e.Button);
                    }
                }
                else if (dgBidAsk.Cols[hti.Column].Name == "BidSz" || dgBidAsk.Cols[hti.Column].Name == "AskSz")                             // 快速下單、不同價位留倉推
                {
                    Logger.TraceLog("MiniTradePlus BidSz/AskSz Click " + ParentForm.Name);
                    // The inside count from cbxInside selects the order path. Any value above 1
                    // goes to SimpleSettingOrderMode with that count. A value of 1 or less goes to
                    // mm準造市 when BeQuoteRun is set, and to NewOrderMode otherwise.
                    var intInside = lib.ConvertSafe<int>(cbxInside.Text);
                    if (intInside > 1)
                    {
                        SimpleSettingOrderMode(hti, intInside);
                    }
                    else if (wizardSetting.BeQuoteRun)
                    {
                        mm準造市(hti);
                    }
                    else
                    {
                        NewOrderMode(hti);
                    }
                }
                else if (dgBidAsk.Cols[hti.Column].Name == "BidSetting" || dgBidAsk.Cols[hti.Column].Name == "AskSetting")
                {
                    SettingOrderMode(hti);
                }
                else if (dgBidAsk.Cols[hti.Column].Name == "BidTouch")                           // 多方停損觸價
                {
                    if (wizardSetting.Touch_Move == true && wizardSetting.Touch_AutoMode == "A") // 自動移動只能用msg模式，不能用滑鼠點雲端單
                    {
                        return;
                    }

                    TouchOrderMode(Order.YOrder.SideEnum.買, buyList, hti, e.Button);
                }
                else if (dgBidAsk.Cols[hti.Column].Name == "AskTouch")                           // 空方停損觸價
                {
                    if (wizardSetting.Touch_Move == true && wizardSetting.Touch_AutoMode == "A") // 自動移動只能用msg模式，不能用滑鼠點雲端單
                    {
                        return;
                    }

                    TouchOrderMode(Order.YOrder.SideEnum.賣, sellList, hti, e.Button);
                }
                else if (dgBidAsk.Cols[hti.Column].Name == "BidCloudTouch")                       // 多方雲端單
                {
                    if (((BRIVATIX72052)ParentForm).is自營雲端單)
                    {
                        CloudOrderMode自營(Order.YOrder.SideEnum.買, orderCloudList, hti, e.Button);
                    }
                    else
                    {
                        CloudOrderMode(Order.YOrder.SideEnum.買, orderCloudList, hti, e.Button);
                    }
                }
                else if (dgBidAsk.Cols[hti.Column].Name == "AskCloudTouch")                       // 空方雲端單
                {
                    if (((BRIVATIX72052)ParentForm).is自營雲端單)
                    {
                        CloudOrderMode自營(Order.YOrder.SideEnum.賣, orderCloudList, hti, e.Button);
                    }
                    else
                    {
                        CloudOrderMode(Order.YOrder.SideEnum.賣, orderCloudList, hti, e.Button);
                    }
                }
                else if (dgBidAsk.Cols[hti.Column].Name == "BidRealTouch")                       // 直接觸價 多單
                {
                    // The real-touch columns call NewOrder with true as the third argument. The
                    // size columns reach NewOrder through NewOrderMode with false.
                    NewOrder(Order.YOrder.SideEnum.買, hti, true);
                }
                else if (dgBidAsk.Cols[hti.Column].Name == "AskRealTouch")                       // 直接觸價 空單
                {
                    NewOrder(Order.YOrder.SideEnum.賣, hti, true);
                }
                else if (dgBidAsk.Cols[hti.Column].Name == "OwnBid" || dgBidAsk.Cols[hti.Column].Name == "OwnAsk")
                {
                    // The cell value is parsed as a number, so OwnBid and OwnAsk cells without a
                    // positive quantity are only logged.
                    if (int.TryParse(Convert.ToString(dgBidAsk[hti.Row, hti.Column]), out int ownQty) && ownQty > 0) // 委託明細
                    {
                        // Own-order cells with a positive quantity start a move drag. The drag
                        // source is the current cell, which was set to the clicked cell above.
                        RowDragOver = hti.Row;
                        ColDragOver = hti.Column;
                        // DoDragDrop blocks until the drag ends. Meanwhile dgBidAsk_DragOver and
                        // dgBidAsk_DragDrop overwrite RowDragOver with the row under the pointer.
                        // Re-pricing happens only when the drop reports Move on a row other than
                        // the source row.
                        if (dgBidAsk.DoDragDrop(dgBidAsk.Clip, DragDropEffects.Move) == DragDropEffects.Move && RowDragOver != dgBidAsk.Row)
                        {
                            // Price changes by drag are applied only when Packet.IsForeign is
                            // false.
                            if (Packet.IsForeign == false)
                            {
                                if (isManualOrder)
                                {
                                    if (ManualPriceLimit.Trim().Length > 0)
                                    {
                                        // In manual mode with a non-blank ManualPriceLimit, the
                                        // new price is checked against that limit. The check runs
                                        // when the limit is non-zero or when Packet.CP is 'Y'.
                                        // With ManualIsOver true the new price must not be below
                                        // the limit; with it false the new price must not be above
                                        // it. Example: limit 100 with ManualIsOver true rejects a
                                        // drop on price 99 and accepts 101.
                                        var limit = lib.ConvertSafe<double>(ManualPriceLimit);
                                        var row = dgBidAsk[RowDragOver, "Price"].ToString();
                                        var bidPrice = lib.ConvertSafe<double>(row);
                                        if (limit != 0 || Packet.CP == 'Y')
                                        {
                                            if ((ManualIsOver && limit > bidPrice) || // 加價跳值的改價幅度控制(=:多內(C) 空外(P) ; .:買內(L) 賣外(T))
                                               (!ManualIsOver && limit < bidPrice))
                                            {
                                                lib.ShowErrorBox(this.ParentForm, string.Format("改價失敗：\r\n新價格{0} \r\n超過限制價格{1}。", (object)row, (object)limit));
                                                Logger.TraceLog(string.Format("[CD單]改價失敗({0})({1})", limit, row));
                                                return;
                                            }
                                        }
                                    }
                                }
                                // 這裡要改價
                                if (Global.PersonalSetting.ConfirmCancel)
                                {
                                    // When ConfirmCancel is on, the user must confirm the move
                                    // from the source price to the drop price. Any answer other
                                    // than Yes abandons the whole drag.
                                    string str1 = dgBidAsk[dgBidAsk.Row, "Price"].ToString();
                                    string str2 = dgBidAsk[RowDragOver, "Price"].ToString();
                                    if (MessageBox.Show("是否確定改價?" + '\n' + str1 + " → " + str2, "改價", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                                    {
                                        return;
                                    }
                                }

                                // Starts from the view's current RowFilter and narrows it to the
                                // dragged side: B for OwnBid and S for OwnAsk. It excludes rows
                                // whose condition is 'Q' but keeps rows where condition is null.
                                // Cell text is placed unquoted into the expression, so the Price
                                // cells must hold plain numeric text.
                                string filter = DvOrder.RowFilter + " AND [bs]='" + (dgBidAsk.Cols[hti.Column].Name == "OwnBid" ? "B'" : "S'") + " AND ([condition] is null OR [condition]<>'Q')";
                                // The source cell is the first non-fixed row of OwnBid or the last
                                // row of OwnAsk. In that case, rows with a null price are also
                                // matched alongside the cell's price. In every case, only rows
                                // with stop_price equal to 0 are selected.
                                if ((dgBidAsk.Cols[dgBidAsk.Col].Name == "OwnBid" && dgBidAsk.Row == dgBidAsk.Rows.Fixed + dgBidAsk.Rows.Frozen)
                                    || (dgBidAsk.Cols[dgBidAsk.Col].Name == "OwnAsk" && dgBidAsk.Row == dgBidAsk.Rows.Count - 1))
                                {
                                    filter += " AND [stop_price]=0 AND ([price]=" + dgBidAsk[dgBidAsk.Row, "Price"].ToString() + " OR [price] is null)";
                                }
                                else
                                {
                                    filter += " AND [stop_price]=0 AND [price]=" + dgBidAsk[dgBidAsk.Row, "Price"].ToString();
                                }

                                // The batch-number table is emptied once per drag, before the
                                // loop. All orders re-priced by this drop then share one batch.
                                htChgPriceBatchNo.Clear();   // 改價，同一批次改完一個新BatchNo
                                // Matching orders are changed in descending orig_qty order, each
                                // to the drop row's price.
                                DataRow[] foundRows = Global.OrderTable.Select(filter, "orig_qty desc");
                                for (int i = 0; i < foundRows.Length; i++)
                                {
                                    DataRow row = foundRows[i];
                                    ChangeOrder(row, dgBidAsk[RowDragOver, "Price"].ToString());
                                }
                                BRIVATIXOrderLib.WriteNetworkId();
                                // After re-pricing, the current cell follows the orders to the
                                // drop cell.
                                dgBidAsk.Row = RowDragOver;
                                dgBidAsk.Col = ColDragOver;
                            }
                        }
                        else if (RowDragOver == dgBidAsk.Row && ColDragOver == dgBidAsk.Col)
                        {
                            // A drag that ends back on the source cell is treated as a plain click
                            // and passed to the mouse-up handler.
                            dgBidAsk_MouseUp(dgBidAsk, new MouseEventArgs(MouseButtons.Left, 1, e.X, e.Y, 0));
                        }

                        // Both drag coordinates are reset to -1 after any own-order drag, whatever
                        // its outcome.
                        ColDragOver = RowDragOver = -1;
                    }
                    else
                    {
                        Logger.TraceLogFlush("MiniTradePlus dgBidAsk_BeforeMouseDown() hti.Row=" + hti.Row + ",hti.Column=" + hti.Column + ", ColumnName=" + dgBidAsk.Cols[hti.Column].Name);
                    }
                }
                else
                {
                    Logger.TraceLogFlush("MiniTradePlus dgBidAsk_BeforeMouseDown() hti.Row=" + hti.Row + ",hti.Column=" + hti.Column + ", ColumnName=" + dgBidAsk.Cols[hti.Column].Name);
                }
            }
            else
            {
                Logger.TraceLogFlush("MiniTradePlus dgBidAsk_BeforeMouseDown() e.Button=" + e.Button.ToString());
            }
        }

        // 直接觸價委託(非停損單)
        private void NewRealTouchOrder(HitTestInfo hti)
        {
        }

        #region 下單
        // 快按後的下單模式
        private void NewOrderMode(HitTestInfo hti)
        {
            // Validates the clicked side for manual mode, then sends a new order through NewOrder.
            // The buy and sell blocks differ only in the side, the restricted ManualSide value
            // ("2" blocks buys, "1" blocks sells) and the own-quantity column read.
            if (dgBidAsk.Cols[hti.Column].Name == "BidSz")               // 買方
            {
                if (isManualOrder)                                       // 是否為手動下單模式，用來限制下單限制在哪一個欄位買賣
                {
                    if (ManualSide == "2")                               // 如果為手動下單，且限制為只能下空單
                    {
                        MessageBox.Show("限制只可空單");
                        Logger.TraceLog("[CD單][多單]限制只可空單");
                        return;
                    }
                    int MinQty = 9999;
                    int CurQty = 0;
                    // Qty comes from txtQty. An empty Packet.Account selects the group check;
                    // otherwise the single-account cumulative check runs.
                    int Qty = lib.ConvertSafe<int>(txtQty.Text);
                    if (Packet.Account == string.Empty)
                    {
                        // The group check looks up cdList rows whose GSNID equals the first nine
                        // characters of ManualOrderListID, so that ID must be at least nine
                        // characters long. It runs only when cdList exists, has a GSNID column and
                        // contains that group.
                        if (CDWizardList3.cdList != null && CDWizardList3.cdList.Columns.Contains("GSNID") && CDWizardList3.cdList.Select("GSNID='" + ManualOrderListID.Substring(0, 9) + "'").Length > 0)
                        {
                            // MinQty becomes the smallest LastLot among the group's rows whose
                            // Account is not '-'. It stays 9999 when no such row exists. Example:
                            // LastLot values 3 and 5 give MinQty 3, so a Qty of 4 is rejected.
                            foreach (DataRow row in CDWizardList3.cdList.Select("GSNID='" + ManualOrderListID.Substring(0, 9) + "' And Account<>'-'"))
                                if (int.Parse(row["LastLot"].ToString()) < MinQty)
                                    MinQty = int.Parse(row["LastLot"].ToString());

                            if (Qty > MinQty)
                            {
                                MessageBox.Show("群組下單有部分超過限制口數 " + ManualOrderQty);
                                Logger.TraceLog(string.Format("[CD單][多單][群組單]超過限制口數 {0} > {1}", Qty, MinQty));
                                return;
                            }
                        }
                    }
                    else
                    {
                        // The single-account limit adds prior cumulative quantity, the current
                        // OwnBid figure from the first row of DtOwnBidAsk, and the new Qty.
                        // Example: 2 + 1 + 3 = 6 exceeds a ManualOrderQty of 5, so nothing is
                        // sent.
                        CurQty = lib.ConvertSafe<int>(DtOwnBidAsk.Rows[0]["OwnBid"]);
                        if (ManualCumQty + CurQty + Qty > ManualOrderQty)
                        {
                            MessageBox.Show("超過限制口數 " + ManualOrderQty);
                            Logger.TraceLog(string.Format("[CD單][多單]超過限制口數 {0} + {1} + {2} > {3}", ManualCumQty, CurQty, Qty, ManualOrderQty));
                            return;
                        }
                    }
                    Logger.TraceLog(string.Format("[CD單][多單] {0} {1}", CurQty, Qty));
                }
                NewOrder(Order.YOrder.SideEnum.買, hti, false);
            }
            else if (dgBidAsk.Cols[hti.Column].Name == "AskSz")
            {
                if (isManualOrder)                                       // 是否為手動下單模式，用來限制下單限制在哪一個欄位買賣
                {
                    if (ManualSide == "1")                               // 如果為手動下單，且限制為只能下多單
                    {
                        MessageBox.Show("限制只可多單");
                        Logger.TraceLog("[CD單][空單]限制只可多單");
                        return;
                    }
                    int MinQty = 9999;
                    int CurQty = 0;
                    int Qty = lib.ConvertSafe<int>(txtQty.Text);
                    if (Packet.Account == string.Empty)
                    {
                        if (CDWizardList3.cdList != null && CDWizardList3.cdList.Columns.Contains("GSNID") && CDWizardList3.cdList.Select("GSNID='" + ManualOrderListID.Substring(0, 9) + "'").Length > 0)
                        {
                            foreach (DataRow row in CDWizardList3.cdList.Select("GSNID='" + ManualOrderListID.Substring(0, 9) + "' And Account<>'-'"))
                                if (int.Parse(row["LastLot"].ToString()) < MinQty)
                                    MinQty = int.Parse(row["LastLot"].ToString());

                            if (Qty > MinQty)
                            {
                                MessageBox.Show("群組下單有部分超過限制口數 " + ManualOrderQty);
                                Logger.TraceLog(string.Format("[CD單][空單][群組單]超過限制口數 {0} > {1}", Qty, MinQty));
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Same limit as the buy side, using the OwnAsk figure from the first row
                        // of DtOwnBidAsk.
                        CurQty = lib.ConvertSafe<int>(DtOwnBidAsk.Rows[0]["OwnAsk"]);
                        if (ManualCumQty + CurQty + Qty > ManualOrderQty)
                        {
                            MessageBox.Show("超過限制口數 " + ManualOrderQty);
                            Logger.TraceLog(string.Format("[CD單][空單]超過限制口數 {0} + {1} + {2} > {3}", ManualCumQty, CurQty, Qty, ManualOrderQty));
                            return;
                        }
                    }
                    Logger.TraceLog(string.Format("[CD單][空單] {0} {1}", CurQty, Qty));
                }
                NewOrder(Order.YOrder.SideEnum.賣, hti, false);
            }
        }
        #endregion

        /// <summary>
        /// Runs repeatedly during a drag. It keeps RowDragOver and ColDragOver on the cell under
        /// the pointer, which is what the blocked DoDragDrop caller reads after the drop.
        /// </summary>
        private void dgBidAsk_DragOver(object sender, DragEventArgs e)
        {
            if (sender.Equals(dgBidAsk) == true)
            {
                // Drag event coordinates are in screen space, so they are converted to grid client
                // coordinates before HitTest.
                var p = dgBidAsk.PointToClient(new Point(e.X, e.Y));
                var hti = dgBidAsk.HitTest(p.X, p.Y);

                RowDragOver = hti.Row;
                ColDragOver = hti.Column;

                // A drop is allowed only in the source column and on a row index greater than
                // Rows.Fixed. For example, with one fixed row, row 2 and below accept the drop.
                // Elsewhere the effect is None, and DoDragDrop then does not return Move.
                if (hti.Column == dgBidAsk.Col && hti.Row > dgBidAsk.Rows.Fixed)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Records the final drop cell, so RowDragOver matches the release point even if the last
        /// DragOver reported a different cell.
        /// </summary>
        private void dgBidAsk_DragDrop(object sender, DragEventArgs e)
        {
            var p = dgBidAsk.PointToClient(new System.Drawing.Point(e.X, e.Y));
            var hti = dgBidAsk.HitTest(p.X, p.Y);
            RowDragOver = hti.Row;
            ColDragOver = hti.Column;
        }

        private void dgBidAsk_Resize(object sender, System.EventArgs e)
        {
            SetVerticalScrollbarToMiddle("");
        }

        /// <summary>
        /// With an empty FlowSymbol the price comes from rowQuote; otherwise it is the traded price
        /// looked up for FlowSymbol, and BidPrice and AskPrice stay 0. The row for that price is
        /// found in DtOwnBidAsk.DefaultView, and the grid is scrolled so that row sits at
        /// mid-height.
        /// </summary>
        public void SetVerticalScrollbarToMiddle(string FlowSymbol)
        {
            if (is暫停置中)
                return;

            if (rowQuote == null)
                return;

            double Middle = 0;
            double BidPrice = 0;
            double AskPrice = 0;
            if (FlowSymbol == "")
            {
                // Symbols containing "/" after the first character use the raw quote prices. All
                // other symbols substitute ReferencePrice for any price that is 0 or negative.
                if (Packet.Symbol.IndexOf("/") > 0)
                {
                    Middle = (double)rowQuote["Price"];
                    BidPrice = (double)rowQuote["BidPrice"];
                    AskPrice = (double)rowQuote["AskPrice"];
                }
                else
                {
                    Middle = (double)rowQuote["Price"] > 0 ? (double)rowQuote["Price"] : (double)rowQuote["ReferencePrice"];
                    BidPrice = (double)rowQuote["BidPrice"] > 0 ? (double)rowQuote["BidPrice"] : (double)rowQuote["ReferencePrice"];
                    AskPrice = (double)rowQuote["AskPrice"] > 0 ? (double)rowQuote["AskPrice"] : (double)rowQuote["ReferencePrice"];
                }
                // lastMiddle set to -1 marks the first call, which centers on the last price
                // without any tick test. After that it holds which price was chosen: 0 for last, 1
                // for bid, 2 for ask.
                if (lastMiddle == -1)
                {
                    lastMiddle = 0;
                }
                else
                {
                    int seg = 0;
                    // When the center price is more than 6 ticks from the bid, the bid is used
                    // instead. The second test then measures from that possibly replaced value.
                    // Example with a tick of 1, last 100, bid 90, ask 110: 10 ticks from the bid
                    // selects 90, then 20 ticks from the ask selects 110 unless the previous
                    // choice was the ask.
                    if (Math.Abs(Middle - BidPrice) / Formula.getTickPrice(Packet, Middle) > 6)
                    {
                        Middle = BidPrice;
                        seg = 1;
                    }
                    if (Math.Abs(Middle - AskPrice) / Formula.getTickPrice(Packet, Middle) > 6)
                    {
                        if (Middle != BidPrice || lastMiddle != 2)
                        {
                            Middle = AskPrice;
                            seg = 2;
                        }
                    }
                    lastMiddle = seg;
                }
            }
            else
            {
                Middle = lib.ConvertSafe<double>(lib.GetQuoteByKey("成交價", FlowSymbol));
            }
            // DataView.Find searches the view's Sort key and returns -1 when no row matches. The
            // lookup tries the center price, then the bid, then the ask.
            var rowIndex = DtOwnBidAsk.DefaultView.Find(Middle);
            if (rowIndex == -1)
            {
                rowIndex = DtOwnBidAsk.DefaultView.Find(BidPrice);
                if (rowIndex == -1)
                {
                    rowIndex = DtOwnBidAsk.DefaultView.Find(AskPrice);
                }
            }

            if (rowIndex >= 0 && rowIndex + 1 < dgBidAsk.Rows.Count)
            {
                var scrollPos = dgBidAsk.ScrollPosition;
                // Setting ScrollPosition.Y to minus the row's Top plus half the grid height places
                // that row's top at mid-height. Example: Top 400 and height 300 give -250.
                scrollPos.Y = -dgBidAsk.Rows[rowIndex + 1].Top + dgBidAsk.Height / 2;        // +1是因為要減掉fixed cell
                dgBidAsk.ScrollPosition = scrollPos;
            }
        }

        /// <summary>
        /// Calling this with a null e skips the early exit and always recomputes the widths.
        /// </summary>
        public void MiniTradePlus_Resize(object sender, EventArgs e)
        {
            if (dgBidAsk.Cols["Price"] == null) return;
            // Fault is the grid's non-client width, such as borders and a scrollbar. Below 10 it
            // is forced to 21.
            int Fault = dgBidAsk.Width - dgBidAsk.ClientSize.Width;
            if (Fault < 10) Fault = 21; // 預設21，不然calc出來會是0
            // Skips the resize when the last column already ends within 5 pixels of the usable
            // width.
            if (e != null && Math.Abs(dgBidAsk.Width - Fault - dgBidAsk.Cols[dgBidAsk.Cols.Count - 1].Right) < 5)
                return; // 跟右邊差距不到5 Pixel，沒有必要改

            int count = 0;
            for (int i = 0; i < dgBidAsk.Cols.Count; i++)
            {
                if (dgBidAsk.Cols[i].Visible)
                {
                    count++;
                }
            }

            // Each visible column counts as one unit, and Price counts as 2 units with DomesticSz
            // on or 1.5 with it off. Example: 420 usable pixels and 6 visible columns with
            // DomesticSz on give 420 / 7 = 60, so Price is 120 and the other five are 60 each.
            var width = (int)((dgBidAsk.Width - Fault) / (count + (Global.PersonalSetting.DomesticSz ? 1.0 : 0.5)));
            for (int i = 0; i < dgBidAsk.Cols.Count; i++)
            {
                if (dgBidAsk.Cols[i].Visible)
                {
                    if (dgBidAsk.Cols[i].Name == "Price")
                        dgBidAsk.Cols[i].Width = (int)(width * (Global.PersonalSetting.DomesticSz ? 2.0 : 1.5));
                    else
                        dgBidAsk.Cols[i].Width = (int)width;
                }
            }
        }
        #endregion

        /// <summary>
        /// Nets filled quantities for the selected account and the current symbol. Buys add
        /// trade_qty, sells subtract it, and rows with another BS value are ignored. Example: fills
        /// of B 3 and S 1 give 2.
        /// </summary>
        public void CalaCorssOI()
        {
            int iOI = 0;
            var rows = Global.OrderTable.Select(UcGroupAccount.WhereAccount + " AND sym='" + Packet.Symbol + "' AND (status='成交' OR status='部份成交') ");
            foreach (DataRow row in rows)
            {
                if (row["BS"].ToString() == "B")
                {
                    iOI += row["trade_qty"].ConvertSafe<int>();
                }
                if (row["BS"].ToString() == "S")
                {
                    iOI -= row["trade_qty"].ConvertSafe<int>();
                }
            }
            lblPosition.Text = iOI.ToString();
            // When OnlyClickRun is set, the position is passed to OnlyClick before its average
            // price and profit figures are refreshed, in that order.
            if (wizardSetting.OnlyClickRun)
            {
                wizardSetting.OnlyClick.SetPosition(iOI);
                wizardSetting.OnlyClick.SetAvgPrice();
                wizardSetting.OnlyClick.SetTotalProfit();
                wizardSetting.OnlyClick.SetOIProfit();
            }

            // A long position is shown in red and a short one in green. In both cases panel1 is
            // tinted only when ColorBF is not black. A flat position always resets the label to
            // black and the panel to a fixed pale color.
            if (iOI > 0)
            {
                lblPosition.ForeColor = Color.Red;
                if (ColorSetting.Instance.ColorBF != Color.Black)
                {
                    panel1.BackColor = ColorSetting.Instance.ColorBF;
                }
            }
            else if (iOI < 0)
            {
                lblPosition.ForeColor = Color.Green;
                if (ColorSetting.Instance.ColorBF != Color.Black)
                {
                    panel1.BackColor = ColorSetting.Instance.ColorSF;
                }
            }
            else
            {
                lblPosition.ForeColor = Color.Black;
                panel1.BackColor = Color.FromArgb(255, 255, 230);
            }
        }
    }
}
