/*
 * Handles mouse-button release on the bid/ask grid of the MiniTradePlus control and turns it into
 * an order action. A left release acts on the column of the grid's current cell: touch columns
 * clear a pending buy or sell list and recalculate, cloud-touch columns start a cloud order for
 * one side, and own-order columns select matching rows from the global order table and pass each
 * to ChangeOrder. A right release on a positive own-order count opens a shared DeleteOrderWizard
 * host window for that price and side, when a setting allows it. Every other case hides that host
 * window. Unless an earlier branch returns, focus goes back to the quantity box at the end.
 */
using System;
using System.Timers;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1FlexGrid;
using System.Drawing.Drawing2D;
using System.Web;
using System.Security.Cryptography;
using System.Linq;
using BRIVATIX;
using BRIVATIX.Order;
using BRIVATIX.Lib;
using BRIVATIX.UserControls;
using Point = System.Drawing.Point;
using BRIVATIX.UserControls.OrderBar.MiniTradePlus;


namespace BRIVATIX
{
    #region
    public partial class MiniTradePlus : UserControl
    {
        /// <summary>
        /// Left-button actions only go ahead when the release row equals RowDragOver, the row
        /// recorded while dragging. A release elsewhere returns without acting and also skips the
        /// focus step at the end.
        /// </summary>
        private void dgBidAsk_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // For the left button, an open DeleteOrderWizard host is hidden before the bounds
                // check, so it closes even when the release falls outside the grid.
                if (DeleteOrderWizard.DOWirzard != null && DeleteOrderWizard.DOWirzard.IsHandleCreated && DeleteOrderWizard.DOWirzard.Visible)
                {
                    DeleteOrderWizard.DOWirzard.Hide();
                }

                // A release on the edge or outside the grid is ignored. Zero counts as outside
                // because the tests use <= and >=.
                if (e.X <= 0 ||
                   e.X >= this.dgBidAsk.Width ||
                   e.Y <= 0 ||
                   e.Y >= this.dgBidAsk.Height)
                {
                    return;
                }

                HitTestInfo hit = dgBidAsk.HitTest(e.X, e.Y);
                // The branch is chosen by the column of the grid's current cell (dgBidAsk.Col),
                // not by the column under the pointer.
                if (this.dgBidAsk.Cols[this.dgBidAsk.Col].Name == "BidTouch")
                {
                    // In touch-move auto mode "A", releases on the touch columns are ignored.
                    if (wizardSetting.Touch_Move == true && wizardSetting.Touch_AutoMode == "A")
                        return;

                    if (hit.Row != RowDragOver)
                        return;

                    // The list is cleared under its own lock, and RecalculateOrder runs only after
                    // the lock is released.
                    lock (buyList)
                    {
                        buyList.Clear();
                    }

                    RecalculateOrder();

                    if (wizardSetting.Touch_Move == true && wizardSetting.Touch_AutoMode == "A")
                        RecalculateAutoStopOrder();

                }
                else if (this.dgBidAsk.Cols[this.dgBidAsk.Col].Name == "AskTouch")
                {
                    if (wizardSetting.Touch_Move == true && wizardSetting.Touch_AutoMode == "A")
                        return;

                    if (hit.Row != RowDragOver)
                        return;

                    lock (sellList)
                    {
                        sellList.Clear();
                    }

                    RecalculateOrder();

                    if (wizardSetting.Touch_Move == true && wizardSetting.Touch_AutoMode == "A")
                        RecalculateAutoStopOrder();
                }
                else if (this.dgBidAsk.Cols[this.dgBidAsk.Col].Name == "BidCloudTouch")
                {
                    // Cloud orders pass the side, a null second argument, the hit info and the
                    // button. The parent form's flag picks which of the two methods runs.
                    if (hit.Row != RowDragOver)
                        return;

                    // The parent form decides whether the 自營 cloud order path or the normal one is
                    // used. The parent must be an BRIVATIX72052, or the cast throws.
                    if (((BRIVATIX72052)this.ParentForm).is自營雲端單)
                        CloudOrderMode自營(Order.YOrder.SideEnum.買, null, hit, e.Button);
                    else
                        CloudOrderMode(Order.YOrder.SideEnum.買, null, hit, e.Button);
                }
                else if (this.dgBidAsk.Cols[this.dgBidAsk.Col].Name == "AskCloudTouch")
                {
                    if (hit.Row != RowDragOver)
                        return;

                    if (((BRIVATIX72052)this.ParentForm).is自營雲端單)
                        CloudOrderMode自營(Order.YOrder.SideEnum.賣, null, hit, e.Button);
                    else
                        CloudOrderMode(Order.YOrder.SideEnum.賣, null, hit, e.Button);
                }
                else if (this.dgBidAsk.Cols[this.dgBidAsk.Col].Name == "OwnBid" ||
                         this.dgBidAsk.Cols[this.dgBidAsk.Col].Name == "OwnAsk")
                {
                    if (hit.Row != RowDragOver)
                        return;

                    // Rows in the fixed or frozen header area are ignored unless Delta is
                    // int.MinValue. In that case the price clause further down is skipped, so
                    // every order for the side passes the filter.
                    if (hit.Row < dgBidAsk.Rows.Fixed + dgBidAsk.Rows.Frozen
                        && e.Delta!=int.MinValue)
                    {
                        return;
                    }

                    // The current cell is moved to the drag-over cell, because the side and price
                    // used in the filter below are read from dgBidAsk.Row and dgBidAsk.Col.
                    dgBidAsk.Row = RowDragOver;
                    dgBidAsk.Col = ColDragOver;

                    string filter = "";

                    // With QuoteRun set, the existing view filter is reused as is. Otherwise a
                    // side clause is appended. For example, an empty RowFilter and OwnBid give "
                    // [bs]='B'", and a RowFilter "x" gives "x AND  [bs]='B'".
                    if (wizardSetting.QuoteRun)
                    {
                        filter = this.DvOrder.RowFilter == "" ? "" :
                            this.DvOrder.RowFilter;
                    }
                    else
                    {
                        filter = (this.DvOrder.RowFilter == "" ? "" :
                            this.DvOrder.RowFilter + " AND ") +
                            " [bs]='" + (this.dgBidAsk.Cols[this.dgBidAsk.Col].Name == "OwnBid" ? "B'" : "S'");
                    }

                    if(dgBidAsk.Row >= dgBidAsk.Rows.Fixed + dgBidAsk.Rows.Frozen)
                    {
                        // The first scrolling row on the bid side matches any order whose stop
                        // price, price or price2 equals the row price, and also orders with a null
                        // price.
                        if (dgBidAsk.Cols[dgBidAsk.Col].Name == "OwnBid" && dgBidAsk.Row == dgBidAsk.Rows.Fixed + dgBidAsk.Rows.Frozen)
                        {
                            filter = filter +
                             " AND ([stop_price] =" + dgBidAsk[dgBidAsk.Row, "Price"].ToString() +
                            " OR [price]=" + dgBidAsk[dgBidAsk.Row, "Price"].ToString() +
                            " OR [price] is null OR [price2]=" + dgBidAsk[dgBidAsk.Row, "Price"].ToString() +")";
                        }
                        else if (dgBidAsk.Cols[dgBidAsk.Col].Name == "OwnAsk" && dgBidAsk.Row == dgBidAsk.Rows.Count - 1)
                        {
                            filter = filter +
                            " AND ([stop_price] =" + dgBidAsk[dgBidAsk.Row, "Price"].ToString() +
                            " OR [price]=" + dgBidAsk[dgBidAsk.Row, "Price"].ToString() +
                            " OR [price] is null OR [price2]=" + dgBidAsk[dgBidAsk.Row, "Price"].ToString() + ")";
                        }
                        else
                        {
                            // Other rows match the row price as a stop price, as price2, or as a
                            // limit price only when stop_price is 0. For a row price of 100 the
                            // text is " AND ([stop_price] =100 OR ([price]=100 AND [stop_price]
                            // =0) OR [price2]=100)".
                            filter = filter +
                            " AND ([stop_price] =" + dgBidAsk[dgBidAsk.Row, "Price"].ToString() +
                            " OR ([price]=" + dgBidAsk[dgBidAsk.Row, "Price"].ToString() + " AND [stop_price] =0)" +
                            " OR [price2]=" + dgBidAsk[dgBidAsk.Row, "Price"].ToString() + ")";
                        }
                    }

                    // Rows whose [不刪] column is true are always excluded, whichever branch built
                    // the filter.
                    filter += " AND NOT [不刪]";

                    // When the packet's CP flag is 'Y', any occurrence of that fragment is removed
                    // from the filter text before querying.
                    if (Packet.CP == 'Y')
                    {
                        filter = filter.Replace("[stop_price] =0 OR","");
                    }

                    // Bid-side matches are sorted by highest price first and ask-side matches by
                    // lowest price first. Ties are broken by larger orig_qty first, and
                    // ChangeOrder is called in that order.
                    DataRow[] r = Global.OrderTable.Select(filter,
                        "price " + (this.dgBidAsk.Cols[this.dgBidAsk.Col].Name == "OwnBid" ? "desc" : "asc") +
                            ", orig_qty desc");

                    if (r.Length > 0)
                    {

                        // The confirmation prompt appears only when there is at least one match
                        // and the personal setting asks for it. Answering No cancels the whole
                        // batch.
                        if (Global.PersonalSetting.ConfirmCancel &&
                            MessageBox.Show("確定刪單?", "刪單", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        {
                            return;
                        }

                        for (int i = 0; i < r.Length; i++)
                        {
                            this.ChangeOrder(r[i], null);
                        }

                        // WriteNetworkId runs once after the loop, and only when some rows
                        // matched.
                        BRIVATIXOrderLib.WriteNetworkId();
                    }

                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // For the right button, the host is hidden only when the release is outside the
                // grid, and the method then returns without the focus step.
                if (e.X <= 0 ||
                    e.X >= this.dgBidAsk.Width ||
                    e.Y <= 0 ||
                    e.Y >= this.dgBidAsk.Height)
                {
                    if (DeleteOrderWizard.DOWirzard != null && DeleteOrderWizard.DOWirzard.IsHandleCreated && DeleteOrderWizard.DOWirzard.Visible)
                    {
                        DeleteOrderWizard.DOWirzard.Hide();
                    }

                    return;
                }

                HitTestInfo hit = dgBidAsk.HitTest(e.X, e.Y);

                // The per-price order detail window is opt-in through a main-form setting that
                // defaults to false.
                if (Global.MainFrmSettig.GetSettingItem<bool>("右鍵各價位委託明細", false))
                {
                    // An empty account selection hides the host and returns, because the wizard
                    // parameters below need an account and its sales_id.
                    if ((string)UcGroupAccount.combo_Actno.SelectedValue == string.Empty)
                    {
                        if (DeleteOrderWizard.DOWirzard != null && DeleteOrderWizard.DOWirzard.IsHandleCreated && DeleteOrderWizard.DOWirzard.Visible)
                        {
                            DeleteOrderWizard.DOWirzard.Hide();
                        }
                        return;
                    }
                    
                    // Unlike the left-button path, this path uses the column under the pointer.
                    if (this.dgBidAsk.Cols[hit.Column].Name == "OwnBid" ||
                        this.dgBidAsk.Cols[hit.Column].Name == "OwnAsk")
                    {
                        if (this.dgBidAsk[hit.Row, hit.Column] != DBNull.Value)
                        {
                            int i;
                            // The window opens only when the own-order cell parses as an integer
                            // greater than zero. DBNull, text that does not parse, and zero or
                            // negative counts all hide the host instead.
                            if (int.TryParse(this.dgBidAsk[hit.Row, hit.Column].ToString(), out i))
                            {
                                if (i > 0)
                                {
                                    // The parent form must be a BRIVATIX72052. It is used both as
                                    // the wizard's argument and as the owner of the host form.
                                    BRIVATIX72052 x = (BRIVATIX72052)this.ParentForm;
                                    DeleteOrderWizard wizard = new DeleteOrderWizard(x);

                                    // Account, sales id, symbol, price and side go into static
                                    // fields on DeleteOrderWizard. They are shared by every
                                    // instance and overwritten on each right-click.
                                    DeleteOrderWizard.acnt = (string)UcGroupAccount.combo_Actno.SelectedValue;
                                    DeleteOrderWizard.sale_id = ((DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString();
                                    DeleteOrderWizard.symbol = Packet.Symbol;
                                    DeleteOrderWizard.price = this.dgBidAsk[hit.Row, "Price"].ToString();

                                    if (this.dgBidAsk.Cols[hit.Column].Name == "OwnBid")
                                    {
                                        DeleteOrderWizard.bs = "B";
                                    }
                                    else if (this.dgBidAsk.Cols[hit.Column].Name == "OwnAsk")
                                    {
                                        DeleteOrderWizard.bs = "S";
                                    }

                                    Logger.TraceLogFlush("右鍵各價位委託明細視窗 參數:帳號=" + DeleteOrderWizard.acnt +
                                      ", SaleID=" + DeleteOrderWizard.sale_id +
                                      ", Symbol=" + Packet.Symbol +
                                      ", Price=" + DeleteOrderWizard.price + " " + this.ParentForm.Name);

                                    // One host form is reused. It is created only when none exists
                                    // or its handle was never created. Otherwise the previous
                                    // wizard at index 0 is disposed, the controls are cleared, and
                                    // the form is hidden before the new wizard goes in.
                                    if (DeleteOrderWizard.DOWirzard == null || !DeleteOrderWizard.DOWirzard.IsHandleCreated)
                                    {
                                        DeleteOrderWizard.DOWirzard = new System.Windows.Forms.Form();
                                        DeleteOrderWizard.DOWirzard.Owner = (Form)x;
                                        DeleteOrderWizard.DOWirzard.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                                        DeleteOrderWizard.DOWirzard.AutoSize = true;
                                        DeleteOrderWizard.DOWirzard.ShowInTaskbar = false;
                                    }
                                    else
                                    {
                                        DeleteOrderWizard.DOWirzard.Controls[0].Dispose();
                                        DeleteOrderWizard.DOWirzard.Controls.Clear();
                                        DeleteOrderWizard.DOWirzard.Hide();
                                    }         

                                    DeleteOrderWizard.DOWirzard.Controls.Add(wizard);
                                    // The title shows 委買 or 委賣 followed by the clicked price,
                                    // taken from the side stored above.
                                    DeleteOrderWizard.DOWirzard.Text = (DeleteOrderWizard.bs == "B" ? "委買" : "委賣") + " " + DeleteOrderWizard.price;
                                    DeleteOrderWizard.DOWirzard.Controls[0].Dock = DockStyle.Fill;

                                    // The border is switched to sizable after the wizard is
                                    // docked, and the width is fixed at 140 each time.
                                    DeleteOrderWizard.DOWirzard.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                                    DeleteOrderWizard.DOWirzard.Width = 140;
                                    // ShiftTop is the parent control's Y plus the Y of the clicked
                                    // row's cell in column 1. It is set before Show, and the
                                    // parent's DeleteOrderWizardLocationControl runs after Show.
                                    DeleteOrderWizard.ShiftTop = this.Parent.Location.Y + this.dgBidAsk.GetCellRect(hit.Row, 1).Y;

                                    DeleteOrderWizard.DOWirzard.Show();
                                    x.DeleteOrderWizardLocationControl();
                                }
                                else
                                {
                                    if (DeleteOrderWizard.DOWirzard != null && DeleteOrderWizard.DOWirzard.IsHandleCreated && DeleteOrderWizard.DOWirzard.Visible)
                                    {
                                        DeleteOrderWizard.DOWirzard.Hide();
                                    }
                                }
                            }
                            else
                            {
                                if (DeleteOrderWizard.DOWirzard != null && DeleteOrderWizard.DOWirzard.IsHandleCreated && DeleteOrderWizard.DOWirzard.Visible)
                                {
                                    DeleteOrderWizard.DOWirzard.Hide();
                                }
                            }
                        }
                        else
                        {
                            if (DeleteOrderWizard.DOWirzard != null && DeleteOrderWizard.DOWirzard.IsHandleCreated && DeleteOrderWizard.DOWirzard.Visible)
                            {
                                DeleteOrderWizard.DOWirzard.Hide();
                            }
                        }
                    }
                    else
                    {
                        if (DeleteOrderWizard.DOWirzard != null && DeleteOrderWizard.DOWirzard.IsHandleCreated && DeleteOrderWizard.DOWirzard.Visible)
                        {
                            DeleteOrderWizard.DOWirzard.Hide();
                        }
                    }
                }
            }
            else
            {
                // Any button other than left or right only hides the host.
                if (DeleteOrderWizard.DOWirzard != null && DeleteOrderWizard.DOWirzard.IsHandleCreated && DeleteOrderWizard.DOWirzard.Visible)
                {
                    DeleteOrderWizard.DOWirzard.Hide();
                }
            }

            // Paths that reach the end return focus to the quantity box. If the box already has
            // focus, its text is selected instead.
            if (!this.txtQty.Focused)
            {
                this.txtQty.Focus();
            }
            else
            {
                this.txtQty.SelectAll();
            }

        }
    }
    #endregion
}
