/*
 * Shows the still-open orders that match one account, sales id, symbol, price and side in a small
 * popup grid, and cancels them when a cell is clicked. Callers set the static filter fields before
 * the control loads. Load calls ShowGrid, which binds a DataView over Global.DsOrderSum, defines
 * row styles and columns, and then sizes the host form to the rows. BeforeMouseDown builds a
 * filter into Global.OrderTable for either one order or a whole batch and asks for confirmation.
 * It then sends a cancel request for each live row, or marks stale unfilled rows as cancelled
 * locally. Mouse-ups return focus to the quantity box on frm72052, and row changes ask frm72052 to
 * reposition the popup.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using FIXOMS;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    public partial class GroupSymbolWizard : UserControl
    {
        /// <summary>
        /// Static, so every instance shares it, and each constructor call overwrites it with its
        /// own argument.
        /// </summary>
        public static BRIVATIX72052 frm72052;
        /// <summary>
        /// These five values are placed straight into ShowGrid's row filter. All but price are
        /// wrapped in single quotes, while price goes in unquoted, so it must be the text of a
        /// numeric literal (for example "12.5" gives "price=12.5"). An empty price makes the
        /// expression invalid, and the DataView constructor throws.
        /// </summary>
        public static string acnt;
        public static string sale_id;
        public static string symbol;
        public static string bs;
        public static string price;

        /// <summary>
        /// The form hosting this control. GetDOWizard expects the control to be that form's first
        /// child.
        /// </summary>
        public static Form GSWirzard;
        public static int ShiftTop;

        #region Property
        /// <summary>
        /// Returns the hosted control only after GSWirzard exists and has a window handle, and
        /// returns null otherwise, so callers must check for null. The cast fails if Controls[0] is
        /// not a GroupSymbolWizard.
        /// </summary>
        public static GroupSymbolWizard GetDOWizard()
        {
            if (GSWirzard != null && GSWirzard.IsHandleCreated)
            {
                return (GroupSymbolWizard)GSWirzard.Controls[0];
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Stores frm in the static frm72052. The mouse-up and reposition handlers of every
        /// instance then use the form passed most recently.
        /// </summary>
        public GroupSymbolWizard(BRIVATIX72052 frm)
        {
            InitializeComponent();
            frm72052 = frm;
        }
        /// <summary>
        /// Load attaches this handler to the host form's FormClosing. Its body is empty, so closing
        /// goes ahead unchanged.
        /// </summary>
        private void GroupSymbolWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        /// <summary>
        /// Parent is cast to Form here, so the control must sit directly on a Form, or the cast
        /// throws InvalidCastException. The grid is filled first so that the last row's Bottom is
        /// known. The form height becomes that bottom plus 40 pixels, so a last row ending at 120
        /// gives 160. With no rows, the height is left as it was.
        /// </summary>
        private void GroupSymbolWizard_Load(object sender, EventArgs e)
        {
            ShowGrid();
            if (dgBidAsk.Rows.Count > 0)
            {
               ((Form)this.Parent).Height = dgBidAsk.Rows[dgBidAsk.Rows.Count - 1].Bottom + 40;
            }
            ((Form)this.Parent).FormClosing += new FormClosingEventHandler(GroupSymbolWizard_FormClosing);
            ((Form)this.Parent).MouseUp += new MouseEventHandler(GroupSymbolWizard_MouseUp);
        }
        /// <summary>
        /// Attached to the host form's MouseUp. If the quantity box lacks focus it gets focus; if
        /// it already has focus its text is selected, so the next keystrokes replace the quantity.
        /// </summary>
        private void GroupSymbolWizard_MouseUp(object sender, MouseEventArgs e)
        {
            if (!frm72052.miniTradePlus1.txtQty.Focused)
                frm72052.miniTradePlus1.txtQty.Focus();
            else
                frm72052.miniTradePlus1.txtQty.SelectAll();
        }

        private void GroupSymbolWizard_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void GroupSymbolWizard_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the click that cancels orders. It runs before the grid's own mouse-down
        /// handling, so the work happens on press, not on release.
        /// </summary>
        private void dgBidAsk_BeforeMouseDown(object sender, BeforeMouseDownEventArgs e)
        {
            // A click outside any cell gives a negative row or column and is ignored.
            HitTestInfo hti = dgBidAsk.HitTest(e.X, e.Y);
            if (hti.Row < 0 || hti.Column < 0)
                return;

            // Only the left button on a non-fixed cell goes on.
            if (e.Button == MouseButtons.Left &&
                hti.Row >= dgBidAsk.Rows.Fixed &&
                hti.Column >= dgBidAsk.Cols.Fixed)
            {
                // A click qualifies in either of two cases. The first is when
                // IsSelectOrderExecCancel is on and the column is not named 不刪. ShowGrid adds no
                // column by that name, so with the setting on, any data cell qualifies. The second
                // is when the clicked cell's text is exactly 刪.
                if ((Global.PersonalSetting.IsSelectOrderExecCancel &&
                    dgBidAsk.Cols[hti.Column].Name != "不刪")
                    ||
                    (dgBidAsk[hti.Row, hti.Column] != null && dgBidAsk[hti.Row, hti.Column].ToString() == "刪")
                   )
                {
                    Order.YOrder YM_Order = new Order.YOrder();
                    string strFilter = String.Empty;
                    // A batch_no of 0 means a single order, matched by acno and order_no.
                    // Convert.ToInt16 turns a null cell into 0. Any other number selects every row
                    // of that batch whose 刪 field is 刪; for example, batch 7 gives "[batch_no]=7
                    // and [刪]='刪'".
                    if (Convert.ToInt16(dgBidAsk[hti.Row, "batch_no"]) == 0)
                    {
                        strFilter = "[acno]='" + dgBidAsk[hti.Row, "acno"].ToString() + "' and [order_no]='" + dgBidAsk[hti.Row, "order_no"].ToString() + "'";
                    }
                    else
                    {
                        strFilter = "[batch_no]=" + Convert.ToInt16(dgBidAsk[hti.Row, "batch_no"]) + " and [刪]='刪'";
                    }



                    // If reading either cell throws, for example ToString on a null exchange or a
                    // cast of a non-bool is_foreign, both values fall back together. The exchange
                    // is cleared even if it was read successfully.
                    try
                    {
                        YM_Order.Exchange = dgBidAsk[hti.Row, "exchange"].ToString();
                        YM_Order.IsForeign = (bool)dgBidAsk[hti.Row, "is_foreign"];
                    }
                    catch
                    {
                        YM_Order.Exchange = "";
                        YM_Order.IsForeign = false;
                    }
                    

                    // When ConfirmCancel is set, the dialog shows the order's full name, order
                    // number and secondary id. Any result other than OK returns before a request
                    // is sent or a row is changed. The using block disposes the dialog either way.
                    if (Global.PersonalSetting.ConfirmCancel)
                    {
                        using (ChangeConfirm frmChgConfirm = new ChangeConfirm("刪", dgBidAsk[hti.Row, "comm_full_name"] + "\r\n" +
                                                                                         "單號 : " + dgBidAsk[hti.Row, "order_no"] + "\r\n" +
                                                                                         "委託號 : " + dgBidAsk[hti.Row, "secondary_orderid"] + "\r\n"
                                                                             , dgBidAsk[hti.Row, "bs"], this))
                        {
                            if (frmChgConfirm.ShowDialog(this) != DialogResult.OK)
                            {
                                return;
                            }
                        }
                    }
                    // For the "Legal" trader key, a row whose 本機 flag is false needs an extra
                    // Yes/No answer. Convert.ToBoolean turns a null into false, so a null flag
                    // also prompts. Answering No aborts the whole cancel.
                    if (Global.Trader.Key == "Legal")
                    {
                        if (!Convert.ToBoolean(dgBidAsk[hti.Row, "本機"]))
                        {
                            if (MessageBox.Show("注意!! 非本機委託是否刪單", "請確認", MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                return;
                            }
                     
                        }
                        
                           
                    }

                    // The flag is set once. The same YM_Order object is reused for every matching
                    // row, and its identifying fields are overwritten on each pass.
                    YM_Order.UpdtFlag = Order.YOrder.UpdtFlagEnum.刪單;
                    // Selects from Global.OrderTable, not from the grid's view. Rows the view
                    // hides still arrive here and are sorted by status below. Ordering by orig_qty
                    // DESC handles the largest original order first.
                    foreach (DataRow dr in Global.OrderTable.Select(strFilter, "orig_qty DESC"))
                    {
                        // Only these four statuses get a cancel request sent to the server.
                        if (dr["status"].ToString() == "等待委託" ||
                            dr["status"].ToString() == "委託" ||
                            dr["status"].ToString() == "部份成交" ||
                            dr["status"].ToString() == "減量")
                        {
                            YM_Order.ListID = dr["ListID"].ToString();
                            YM_Order.Account = dr["acno"].ToString();
                            // A DBNull sales_id becomes null rather than an empty string.
                            YM_Order.SalesID = dr["sales_id"] != DBNull.Value ? dr["sales_id"].ToString() : null;
                            YM_Order.OrderNo = dr["order_no"].ToString();
                            YM_Order.SecondaryOrderNo = dr["secondary_orderid"].ToString();
                           
                            // The order is passed by ref, so this call may fill in or replace the
                            // rest of YM_Order from the order data before it is sent.
                            BRIVATIXOrderLib.GetYOrderFromDtOrder(ref YM_Order);
                            // A new ClOrdID is drawn for each request, so the cancels within one
                            // batch never share an id.
                            YM_Order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                            YM_Order.SendOrder();
                        }
                        else if (Convert.ToInt16(dr["trade_qty"]) <= 0 && (dr["status"].ToString() != "" || (DateTime.Now.Subtract(Convert.ToDateTime(dr["order_date"])).TotalSeconds > 60)))
                        {
                            // Setting change_qty to orig_qty makes orig_qty > trade_qty +
                            // change_qty false. For example, orig 5, traded 0 and changed 5 gives
                            // 5 > 5, which is false. The row then fails ShowGrid's open-order
                            // filter once the summary row is updated.
                            dr["change_qty"] = dr["orig_qty"];
                            // Only comm_type P or Q also zeroes the second leg, which is checked
                            // by the orig_qty2 half of the filter.
                            if (dr["comm_type"].ToString() == "P" || dr["comm_type"].ToString() == "Q")
                                dr["change_qty2"] = dr["orig_qty2"];
                            ThreadCallBack.UpdateDataRowDesc(dr);
                            // The summary table that backs the grid's view is updated only when it
                            // already exists.
                            if (Global.DsOrderSum != null)
                                DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], dr);
                            // A database write is scheduled through the timer only when
                            // IsUpdateDBEachTime is set.
                            if (Global.IsUpdateDBEachTime)
                            {
                                Global.timerUpdateDB.Start();
                            }
                        }
                    }



                    // Called once per qualifying click after the loop, even when no request was
                    // sent.
                    BRIVATIXOrderLib.WriteNetworkId();
                    YM_Order = null;
                }
            }
        }
        /// <summary>
        /// Same focus rule as the host form's mouse-up: after a click on the grid, keyboard input
        /// goes back to the quantity box.
        /// </summary>
        private void dgBidAsk_MouseUp(object sender, MouseEventArgs e)
        {
            if (!frm72052.miniTradePlus1.txtQty.Focused)
                frm72052.miniTradePlus1.txtQty.Focus();
            else
                frm72052.miniTradePlus1.txtQty.SelectAll();
        }
        /// <summary>
        /// Binds the popup grid to the matching open orders and then configures its styles and
        /// columns. Load calls it before sizing the host form.
        /// </summary>
        public void ShowGrid()
        {
            // The summary DataSet is built from Global.OrderTable the first time it is needed,
            // then reused.
            if (Global.DsOrderSum == null)
                DataSetSum.CreateDataSetSum(ref Global.DsOrderSum, Global.OrderTable);

            // Keeps rows where the original quantity exceeds traded plus changed, on either leg.
            // Order numbers starting with '!' are dropped. Rows are sorted newest first by
            // order_date, with order_no breaking ties.
            DataView dv = new DataView(Global.DsOrderSum.Tables[0], "acno='" + acnt + "' AND sales_id='" + sale_id + "' AND sym='" + symbol + "' AND price=" + price + " AND BS='" + bs + "' AND (orig_qty > trade_qty + change_qty or orig_qty2 > trade_qty2 + change_qty2) AND order_no NOT LIKE '!%'", 
            "order_date DESC , order_no DESC", DataViewRowState.CurrentRows);
            dgBidAsk.SetDataBinding(dv, "");

            // cCols starts at -1, so each block's cCols++ makes it the index of the column that
            // block configures.
            int cCols = -1;
            dgBidAsk.Styles["Highlight"].Clear();
            CellStyle st = dgBidAsk.Styles.Add("Highlight");
            st.ForeColor = ColorSetting.Instance.OrderHighlight;
            st = dgBidAsk.Styles.Add("HighlightAlignLeft");
            st.ForeColor = Color.White;
            st.BackColor = Color.Gold;
            st.TextAlign = TextAlignEnum.LeftCenter;
            st = dgBidAsk.Styles.Add("Buy");
            st.BackColor = ColorSetting.Instance.ColorBF;
            // The foreground is replaced only when the configured background equals Color.Black.
            // Color equality also compares a color's name state, so a black built from ARGB values
            // does not match.
            if (st.BackColor == Color.Black)
            {
                st.ForeColor = ColorSetting.Instance.ColorTopPrc;
            }
            st = dgBidAsk.Styles.Add("Sell");
            st.BackColor = ColorSetting.Instance.ColorSF;
            if (st.BackColor == Color.Black)
            {
                st.ForeColor = ColorSetting.Instance.ColorBtmPrc;
            }
            st = dgBidAsk.Styles.Add("BuyCancel");
            st.BackColor = ColorSetting.Instance.ColorBC;
            if (st.BackColor == Color.Black)
            {
                st.ForeColor = Color.White;
            }
            st = dgBidAsk.Styles.Add("SellCancel");
            st.BackColor = ColorSetting.Instance.ColorSC;
            if (st.BackColor == Color.Black)
            {
                st.ForeColor = Color.White;
            }
            st = dgBidAsk.Styles.Add("Quote");
            st.BackColor = ColorSetting.Instance.ColorQuote;
            if (st.BackColor == Color.Black)
            {
                st.ForeColor = Color.White;
            }
            st = dgBidAsk.Styles.Add("QuoteCancel");
            st.BackColor = ColorSetting.Instance.ColorQuoteC;
            if (st.BackColor == Color.Black)
            {
                st.ForeColor = Color.White;
            }
            st = dgBidAsk.Styles.Add("Error");
            st.ForeColor = Color.Gray;
            st.BackColor = Color.Gold;

            // Only the first four columns (time, remaining quantity, separator and 刪) are visible.
            // The rest are hidden, so the click and draw handlers can read them by name.
            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Caption = "委託時間";
            dgBidAsk.Cols[cCols].Name = "order_date";
            dgBidAsk.Cols[cCols].DataType = typeof(DateTime);
            dgBidAsk.Cols[cCols].Format = "HH:mm:ss";
            dgBidAsk.Cols[cCols].Width = 60;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Caption = "委託";
            dgBidAsk.Cols[cCols].Name = "orig_qty";
            dgBidAsk.Cols[cCols].DataType = typeof(int);
            dgBidAsk.Cols[cCols].Format = "#,####";
            dgBidAsk.Cols[cCols].Width = 30;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.RightCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Caption = "";
            dgBidAsk.Cols[cCols].Name = "Separate";
            dgBidAsk.Cols[cCols].Width = 2;
            dgBidAsk.Cols[cCols].Visible = true;
            dgBidAsk.Cols[cCols].Style.BackColor = Color.Khaki;
            dgBidAsk.Cols[cCols].AllowEditing = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Caption = "刪";
            dgBidAsk.Cols[cCols].Name = "刪";
            dgBidAsk.Cols[cCols].Width = 20;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[cCols].AllowSorting = false;
            dgBidAsk.Cols[cCols].AllowEditing = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "network_id";
            dgBidAsk.Cols[cCols].Width = 55;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "batch_no";
            dgBidAsk.Cols[cCols].DataType = typeof(Int16);
            dgBidAsk.Cols[cCols].Format = "####";
            dgBidAsk.Cols[cCols].Width = 30;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "acno";
            dgBidAsk.Cols[cCols].Width = 60;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "sales_id";
            dgBidAsk.Cols[cCols].Width = 40;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            // With a single sales id the column's width is set to 0. It is hidden in either case.
            if (!Global.Trader.isMultipleSalesId)
                dgBidAsk.Cols[cCols].Width = 0;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "order_no";
            dgBidAsk.Cols[cCols].Width = 60;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "secondary_orderid";
            dgBidAsk.Cols[cCols].Width = 60;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "exchange";
            dgBidAsk.Cols[cCols].Width = 50;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "CNFullName";
            dgBidAsk.Cols[cCols].Width = 110;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.LeftCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "comm_full_name";
            dgBidAsk.Cols[cCols].Width = 110;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.LeftCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "price";
            dgBidAsk.Cols[cCols].DataType = typeof(decimal);
            dgBidAsk.Cols[cCols].Format = "#####0.#####";
            dgBidAsk.Cols[cCols].Width = 55;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.RightCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "bs";
            dgBidAsk.Cols[cCols].Width = 25;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Caption = "取消";
            dgBidAsk.Cols[cCols].Name = "change_qty";
            dgBidAsk.Cols[cCols].DataType = typeof(int);
            dgBidAsk.Cols[cCols].Format = "#,####";
            dgBidAsk.Cols[cCols].Width = 40;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.RightCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "trade_qty";
            dgBidAsk.Cols[cCols].DataType = typeof(int);
            dgBidAsk.Cols[cCols].Format = "#,####";
            dgBidAsk.Cols[cCols].Width = 40;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.RightCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "is_foreign";
            dgBidAsk.Cols[cCols].DataType = typeof(bool);
            dgBidAsk.Cols[cCols].Width = 30;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].AllowSorting = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "trade_price";
            dgBidAsk.Cols[cCols].DataType = typeof(decimal);
            dgBidAsk.Cols[cCols].Format = "#####0.#####";
            dgBidAsk.Cols[cCols].Width = 55;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.RightCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            // Foreign traders get three more hidden columns, which shifts the index of every later
            // column by three. Other code here looks columns up by name, not by index.
            if (Global.isForeignTrader)
            {
                dgBidAsk.Cols.Add();
                cCols++;
                dgBidAsk.Cols[cCols].Name = "adjust_prc";
                dgBidAsk.Cols[cCols].DataType = typeof(string);
                dgBidAsk.Cols[cCols].Format = "#####0.#####";
                dgBidAsk.Cols[cCols].Width = 50;
                dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.RightCenter;
                dgBidAsk.Cols[cCols].AllowEditing = false;
                dgBidAsk.Cols[cCols].Visible = false;

                dgBidAsk.Cols.Add();
                cCols++;
                dgBidAsk.Cols[cCols].Name = "adjust_stopprc";
                dgBidAsk.Cols[cCols].DataType = typeof(string);
                dgBidAsk.Cols[cCols].Format = "#####0.#####";
                dgBidAsk.Cols[cCols].Width = 50;
                dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.RightCenter;
                dgBidAsk.Cols[cCols].AllowEditing = false;
                dgBidAsk.Cols[cCols].Visible = false;

                dgBidAsk.Cols.Add();
                cCols++;
                dgBidAsk.Cols[cCols].Name = "adjust_lastprc";
                dgBidAsk.Cols[cCols].DataType = typeof(string);
                dgBidAsk.Cols[cCols].Format = "#####0.#####";
                dgBidAsk.Cols[cCols].Width = 50;
                dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.RightCenter;
                dgBidAsk.Cols[cCols].AllowEditing = false;
                dgBidAsk.Cols[cCols].Visible = false;
            }

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "Remark";
            dgBidAsk.Cols[cCols].DataType = typeof(bool);
            dgBidAsk.Cols[cCols].Width = 30;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[cCols].AllowEditing = true;
            dgBidAsk.Cols[cCols].AllowSorting = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "status";
            dgBidAsk.Cols[cCols].Width = 50;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.LeftCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "proc_status";
            dgBidAsk.Cols[cCols].Width = 80;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.LeftCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "本機";
            dgBidAsk.Cols[cCols].DataType = typeof(bool);
            dgBidAsk.Cols[cCols].Width = 30;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].AllowSorting = false;
            dgBidAsk.Cols[cCols].Visible = false;

            dgBidAsk.Cols.Add();
            cCols++;
            dgBidAsk.Cols[cCols].Name = "ListID";
            dgBidAsk.Cols[cCols].DataType = typeof(string);
            dgBidAsk.Cols[cCols].Width = 80;
            dgBidAsk.Cols[cCols].TextAlign = TextAlignEnum.LeftCenter;
            dgBidAsk.Cols[cCols].AllowEditing = false;
            dgBidAsk.Cols[cCols].Visible = false;


            // Sets the column count to the number of configured columns and drops any beyond them.
            // That is 24 columns (last index 23) normally, or 27 for a foreign trader.
            dgBidAsk.Cols.Count = ++cCols;
            for (int i = 0; i < cCols; i++)
                dgBidAsk.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            // The current cell starts on the thin separator column, not on the 刪 column.
            dgBidAsk.Col = dgBidAsk.Cols["Separate"].Index;


            // Owner drawing lets dgBidAsk_OwnerDrawCell color rows and rewrite the quantity text
            // as each cell is painted.
            dgBidAsk.DrawMode = DrawModeEnum.OwnerDraw;
            dgBidAsk.OwnerDrawCell += new OwnerDrawCellEventHandler(dgBidAsk_OwnerDrawCell);
        }
        /// <summary>
        /// Runs for every painted cell. It sets the row's buy or sell style and shows the remaining
        /// quantity in place of the original.
        /// </summary>
        private void dgBidAsk_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            C1FlexGrid grid = (C1FlexGrid)sender;
            // Fixed rows, rows past the end, and rows with no bs value are drawn unchanged.
            if (e.Row < grid.Rows.Fixed)
                return;
            if (grid.Rows.Count <= e.Row)
                return;

            if (grid[e.Row, "bs"] == null)
                return;

            try
            {
                // Acts only for the cell whose column spans the grid's horizontal midpoint, or for
                // any 刪 cell. At the designer width of 211 the midpoint is 105. With widths 60,
                // 30, 2 and 20, that falls in the 刪 column (92 to 112). The style is assigned only
                // when it differs, so repaints do not keep reassigning it.
                if ((grid.Cols[e.Col].Left + grid.ScrollPosition.X < grid.Width / 2 && grid.Cols[e.Col].Right + grid.ScrollPosition.X >= grid.Width / 2) ||
                     grid.Cols[e.Col].Name == "刪")
                {
                    // adjust by customization
                    if ((string)grid[e.Row, "bs"] == "B")
                    {
                        if (grid.Rows[e.Row].Style == null ||
                            grid.Rows[e.Row].Style.Name != "Buy")
                        {
                            grid.Rows[e.Row].Style = grid.Styles["Buy"];
                        }
                    }
                    else if ((string)grid[e.Row, "bs"] == "S")
                    {
                        if (grid.Rows[e.Row].Style == null ||
                            grid.Rows[e.Row].Style.Name != "Sell")
                        {
                            grid.Rows[e.Row].Style = grid.Styles["Sell"];
                        }
                    }
                }

                // Shows what is still open instead of the original quantity; for example 10
                // ordered, 3 traded and 2 changed displays 7.
                if (grid.Cols[e.Col].Name == "orig_qty")
                {
                    // Each value is unboxed as Int16. A value stored as another type throws, and
                    // the catch below handles it.
                    e.Text = ((Int16)grid[e.Row, "orig_qty"] - (Int16)grid[e.Row, "trade_qty"] - (Int16)grid[e.Row, "change_qty"]).ToString();
                }
            }
            catch (Exception ex)
            {
                // Draw errors are written and flushed to Global.swLog. The cell then keeps its
                // default text, and painting goes on.
                Global.swLog.WriteLine("DOW c1FlexGrid_OwnerDrawCell ERROR:" + ex.Message);
                Global.swLog.WriteLine(ex.StackTrace);
                Global.swLog.Flush();
            }
        }
        /// <summary>
        /// Moving to another row or column asks frm72052 to reposition the popup.
        /// </summary>
        private void dgBidAsk_RowColChange(object sender, EventArgs e)
        {
            frm72052.DeleteOrderWizardLocationControl();
        }
        private void dgBidAsk_GridChanged(object sender, GridChangedEventArgs e)
        {
            // Only row-count changes are handled, such as rows dropping out of the view after a
            // cancel marks them as changed.
            if (e.GridChangedType == GridChangedTypeEnum.RowCount)
            {
                if (dgBidAsk.Rows.Count == 0)
                {
                    // When the last row leaves the view, the form hosting this popup is hidden,
                    // then repositioned.
                    Form hostForm = this.FindForm();
                    if (hostForm != null)
                        hostForm.Hide();
                }

                // Called whether or not the host form was just hidden.
                frm72052.DeleteOrderWizardLocationControl();
            }
        }
    }
}
