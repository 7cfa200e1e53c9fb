/*
 * Shows the still-open orders for one account, sales id, symbol, side and price in a small window,
 * and lets a left click cancel them. The host form and the filter values live in static fields,
 * and these must be set before the control loads. Load fills the grid through ShowGrid and
 * registers the control in the trading form's wizard settings. A left click on a cell builds a row
 * filter over Global.OrderTable and asks for confirmation where the settings require it. It then
 * sends a cancel YOrder for each live order, or marks orders that have no reply yet as cancelled
 * locally. Paint, row-change and row-removal handlers keep the row colors, the window position and
 * its visibility in step with the data.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    /// <summary>
    /// 顯示各價位委託明細
    /// </summary>
    public partial class DeleteOrderWizard : UserControl
    {
        /// <summary>
        /// Shared by every instance. The constructor overwrites it, and all handlers reach the
        /// quantity box, the wizard settings and the repositioning call through it.
        /// </summary>
        public static BRIVATIX72052 frm72052;
        /// <summary>
        /// Filter values for ShowGrid. They are joined into the DataView expression as written,
        /// with price inserted unquoted, so they must be set before Load.
        /// </summary>
        public static string acnt, sale_id, symbol, bs, price;        
        /// <summary>
        /// Form that hosts this control. Load subscribes to its events, so it must be assigned
        /// before the control loads.
        /// </summary>
        public static Form DOWirzard ;
        public static int ShiftTop ;        
        /// <summary>
        /// Returns the control only while the host form exists and has a window handle. It expects
        /// this control to be the form's first child; otherwise the cast throws.
        /// </summary>
        public static DeleteOrderWizard GetDOWizard()
        {
            if (DOWirzard != null && DOWirzard.IsHandleCreated)
                return (DeleteOrderWizard)DOWirzard.Controls[0];
            else
                return null;
        }
        /// <summary>
        /// Clears the running flag that Load sets, so the trading form sees the window as gone,
        /// then logs the close.
        /// </summary>
        private void DeleteOrderWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            frm72052.miniTradePlus1.wizardSetting.IsRunDeleteOrder = false;
            Logger.TraceLogFlush("右鍵各價位委託明細視窗 關閉");
        }

        /// <summary>
        /// Builds the grid from the designer and stores the trading form in the static field, so
        /// the most recently built instance decides which form every instance talks to.
        /// </summary>
        public DeleteOrderWizard(BRIVATIX72052 frm)
        {
            InitializeComponent();
            frm72052 = frm;
        }

        /// <summary>
        /// Fills the grid, fits the host form's height to the rows, and publishes this control to
        /// the trading form's wizard settings.
        /// </summary>
        private void DeleteOrderWizard_Load(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("右鍵各價位委託明細視窗 啟動");
            ShowGrid();
            // The height follows the last row's bottom edge plus 40 pixels; a last row ending at
            // 120 makes the form 160 high. With no rows the height is left as it is. Parent must
            // be a Form or the cast throws.
            if (dgBidAsk.Rows.Count > 0)
                ((Form)this.Parent).Height = dgBidAsk.Rows[dgBidAsk.Rows.Count - 1].Bottom + 40;
            frm72052.miniTradePlus1.wizardSetting.IsRunDeleteOrder = true;
            frm72052.miniTradePlus1.wizardSetting.DeleteOrder = this;
            // Removing before adding keeps exactly one subscription each, even when Load runs
            // again on the same host form. Removal matches by target and method, so a new delegate
            // instance still finds the old one.
            DOWirzard.FormClosing -= new FormClosingEventHandler(DeleteOrderWizard_FormClosing);
            DOWirzard.MouseUp -= new MouseEventHandler(DeleteOrderWizard_MouseUp);
            DOWirzard.FormClosing += new FormClosingEventHandler(DeleteOrderWizard_FormClosing);
            DOWirzard.MouseUp += new MouseEventHandler(DeleteOrderWizard_MouseUp);
        }


        /// <summary>
        /// Moves focus back to the quantity box, or selects its text when it already has focus, so
        /// the user can type a new quantity right after clicking here.
        /// </summary>
        private void DeleteOrderWizard_MouseUp(object sender, MouseEventArgs e)
        {   
            if (!frm72052.miniTradePlus1.txtQty.Focused)
                frm72052.miniTradePlus1.txtQty.Focus();
            else
                frm72052.miniTradePlus1.txtQty.SelectAll();
        }

        private void DeleteOrderWizard_MouseClick(object sender, MouseEventArgs e)
        {

        }

        private void DeleteOrderWizard_Resize(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// 滑鼠按下格子時的動作
        /// </summary>
        private void dgBidAsk_BeforeMouseDown(object sender, BeforeMouseDownEventArgs e)
        {
            // Hit testing at the press point tells which cell is about to be clicked. A negative
            // row or column means the press landed outside any cell.
            HitTestInfo info = dgBidAsk.HitTest(e.X, e.Y);

            if (info.Row < 0 || info.Column < 0)
                return;

            if (e.Button == MouseButtons.Left)
            {
                // Fixed rows and columns are headers and never trigger a cancel.
                if (info.Row >= dgBidAsk.Rows.Fixed && info.Column >= dgBidAsk.Cols.Fixed)
                {
                    // && binds tighter than ||. With the cancel-on-click setting on, any column
                    // whose name is not 不刪 triggers a cancel; with it off, only a cell whose text
                    // is 刪 does.
                    if (Global.PersonalSetting.IsSelectOrderExecCancel && dgBidAsk.Cols[info.Column].Name != "不刪" || (dgBidAsk[info.Row, info.Column] != null && dgBidAsk[info.Row, info.Column].ToString() == "刪"))
                    {
                        /// 1.未成交前可刪單
                        /// 2.已等待委託，為等待完成的也可刪單
                        /// 3.部份成交可刪單
                        /// 4.減量可刪單   
                            #region 刪單
                            Order.YOrder order = new Order.YOrder();
                            // A batch number of 0 targets the single order by account and order
                            // number. Any other number targets every row in that batch whose 刪
                            // field is 刪, for example [batch_no]=5 and [刪]='刪'.
                            string strFilter = string.Empty;
                            if (Convert.ToInt16(dgBidAsk[info.Row, "batch_no"]) == 0)
                            {
                                strFilter = "[acno]='" + dgBidAsk[info.Row, "acno"].ToString()
                                            + "' and [order_no]='" + dgBidAsk[info.Row, "order_no"].ToString() + "'";
                            }
                            else
                            {
                                strFilter = "[batch_no]=" + Convert.ToInt16(dgBidAsk[info.Row, "batch_no"])
                                            + " and [刪]='刪'";
                            }
                            // Exchange and is_foreign fall back to an empty string and false when
                            // the cell is null or not a bool, so a row lacking them can still be
                            // cancelled.
                            try
                            {
                                order.Exchange = dgBidAsk[info.Row, "exchange"].ToString();
                                order.IsForeign = (bool)dgBidAsk[info.Row, "is_foreign"];
                            }
                            catch
                            {
                                order.Exchange = "";
                                order.IsForeign = false;
                            }

                            #region 刪單確認
                            // Any result other than OK from the confirmation dialog ends the click
                            // before anything is sent or changed.
                            if (Global.PersonalSetting.ConfirmCancel)
                            {
                                using (ChangeConfirm f = new ChangeConfirm("刪",
                                    dgBidAsk[info.Row, "comm_full_name"] + "\r\n單號 : " +
                                    dgBidAsk[info.Row, "order_no"] + "\r\n委託號 : " +
                                    dgBidAsk[info.Row, "secondary_orderid"] + "\r\n"
                                    , dgBidAsk[info.Row, "bs"], this))
                                {
                                    if (f.ShowDialog(this) != DialogResult.OK)
                                        return;
                                }
                            }
                            #endregion

                            #region 刪單其他分行確認
                            // For the Legal trader key, an order not flagged 本機 needs an extra
                            // Yes; answering No stops here.
                            if (Global.Trader.Key == "Legal" && !Convert.ToBoolean(dgBidAsk[info.Row, "本機"]))
                            {
                                if (MessageBox.Show("注意!! 非本機委託是否刪單", "請確認", MessageBoxButtons.YesNo) == DialogResult.No)
                                    return;
                            }
                            #endregion

                            // Set once. The same YOrder object is reused for every matching row,
                            // and the fields below are overwritten before each send.
                            order.UpdtFlag = Order.YOrder.UpdtFlagEnum.刪單;

                            // Rows come largest original quantity first. A cancel is sent only for
                            // rows in one of four live statuses; the other rows go to the else
                            // branch or are skipped.
                            foreach (DataRow dr in Global.OrderTable.Select(strFilter, "orig_qty DESC"))
                            {
                                if (dr["status"].ToString() == "等待委託" ||
                                    dr["status"].ToString() == "委託" ||
                                    dr["status"].ToString() == "部份成交" ||
                                    dr["status"].ToString() == "減量")
                                {
                                    // Identity fields come from the data row rather than the grid,
                                    // because the batch filter does not limit by symbol or price
                                    // and can match rows this grid does not show.
                                    order.ListID = dr["ListID"].ToString();
                                    order.Account = dr["acno"].ToString();
                                    // A DBNull sales id becomes null rather than an empty string.
                                    order.SalesID = dr["sales_id"] == DBNull.Value ? null : dr["sales_id"].ToString();
                                    order.OrderNo = dr["order_no"].ToString();
                                    order.SecondaryOrderNo = dr["secondary_orderid"].ToString();
                                    // The library fills the remaining order fields from the stored
                                    // row, then a fresh network id becomes ClOrdID, so each cancel
                                    // sent carries its own id.
                                    BRIVATIXOrderLib.GetYOrderFromDtOrder(ref order);
                                    order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                    order.SendOrder();
                                }
                                else if (Convert.ToInt16(dr["trade_qty"]) <= 0)
                                //若委託超過60秒，還沒收到ReplyRpt就只進行monitor顯示，送刪單的時候再把它更新即可。
                                {
                                    // Rows with no trades and no live status are marked cancelled
                                    // locally instead of sent. A row with an empty status is still
                                    // waiting for its first reply: one placed 30 seconds ago is
                                    // skipped, one placed 90 seconds ago is marked.
                                    if (dr["status"].ToString() == "")// 尚未收到回報者
                                    {
                                        if (DateTime.Now.Subtract(Convert.ToDateTime(dr["order_date"])).TotalSeconds <= 60)
                                            continue;
                                    }

                                    // Setting change_qty to orig_qty brings the remaining quantity
                                    // to zero. Types P and Q carry a second quantity, which is
                                    // zeroed the same way.
                                    dr["change_qty"] = dr["orig_qty"];
                                    if (dr["comm_type"].ToString() == "P" || dr["comm_type"].ToString() == "Q")
                                        dr["change_qty2"] = dr["orig_qty2"];
                                    // The description, the summary table and, when configured, the
                                    // database timer are refreshed so the local change reaches the
                                    // screens and storage.
                                    ThreadCallBack.UpdateDataRowDesc(dr);

                                    if (Global.DsOrderSum != null)
                                        DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], dr); //更新Summary
                                    if (Global.IsUpdateDBEachTime)
                                        Global.timerUpdateDB.Start();
                                }
                            }
                            // Called once after the loop, following every GetNetworkId call made
                            // by this click.
                            BRIVATIXOrderLib.WriteNetworkId();
                            order = null;
                            #endregion
                    }
                }
            }            
        }
        /// <summary>
        /// Same focus handling as the host form's MouseUp, applied to releases over the grid.
        /// </summary>
        private void dgBidAsk_MouseUp(object sender, MouseEventArgs e)
        {
            if (!frm72052.miniTradePlus1.txtQty.Focused)
                frm72052.miniTradePlus1.txtQty.Focus();
            else
                frm72052.miniTradePlus1.txtQty.SelectAll();
        }

        /// <summary>
        /// Creates the summary data set on first use and binds the open orders that match the
        /// static filter values. It then defines the row styles and the columns.
        /// </summary>
        public void ShowGrid()
        {
            if (Global.DsOrderSum == null)
                DataSetSum.CreateDataSetSum(ref Global.DsOrderSum, Global.OrderTable);

            // Only rows with quantity left pass. Original 10, traded 3, changed 2 leaves 5 and
            // shows; original 10, traded 6, changed 4 leaves 0 and is dropped, unless the second
            // quantity still has some left. Order numbers starting with ! are excluded, and the
            // newest order is listed first.
            DataView ordSumView = new DataView(Global.DsOrderSum.Tables[0], "acno='" + acnt + "' AND sales_id='" + sale_id + "' AND sym='" + symbol + "' AND price=" + price
                          + " AND BS='" + bs + "' AND (orig_qty > trade_qty + change_qty or orig_qty2 > trade_qty2 + change_qty2) AND order_no NOT LIKE '!%'", "order_date DESC , order_no DESC", DataViewRowState.CurrentRows);

            dgBidAsk.SetDataBinding(ordSumView, "");

            CellStyle c;
            int n = -1;
            
            // Styles are looked up by name. dgBidAsk_OwnerDrawCell applies Buy and Sell to each
            // row.
            dgBidAsk.Styles["Highlight"].Clear();
            c = dgBidAsk.Styles.Add("Highlight");
            c.ForeColor = ColorSetting.Instance.OrderHighlight;
            c = dgBidAsk.Styles.Add("HighlightAlignLeft");
            c.ForeColor = Color.White;
            c.BackColor = Color.Gold;
            c.TextAlign = TextAlignEnum.LeftCenter;
            c = dgBidAsk.Styles.Add("Buy");
            c.BackColor = ColorSetting.Instance.ColorBF;
            // When a configured back color is black, the fore color is switched so the text stays
            // readable.
            if (c.BackColor == Color.Black)
                c.ForeColor = ColorSetting.Instance.ColorTopPrc;
            c = dgBidAsk.Styles.Add("Sell");
            c.BackColor = ColorSetting.Instance.ColorSF;
            if (c.BackColor == Color.Black)
                c.ForeColor = ColorSetting.Instance.ColorBtmPrc;
            c = dgBidAsk.Styles.Add("BuyCancel");
            c.BackColor = ColorSetting.Instance.ColorBC;
            if (c.BackColor == Color.Black)
                c.ForeColor = Color.White;
            c = dgBidAsk.Styles.Add("SellCancel");
            c.BackColor = ColorSetting.Instance.ColorSC;
            if (c.BackColor == Color.Black)
                c.ForeColor = Color.White;
            c = dgBidAsk.Styles.Add("Quote");
            c.BackColor = ColorSetting.Instance.ColorQuote;
            if (c.BackColor == Color.Black)
                c.ForeColor = Color.White;
            c = dgBidAsk.Styles.Add("QuoteCancel");
            c.BackColor = ColorSetting.Instance.ColorQuoteC;
            if (c.BackColor == Color.Black)
                c.ForeColor = Color.White;
            c = dgBidAsk.Styles.Add("Error");
            c.ForeColor = Color.Gray;
            c.BackColor = Color.Gold; 

            // Each block appends one column and configures Cols[n], where n counts blocks from 0.
            // The names set here are the keys the handlers use to read cells, such as
            // dgBidAsk[row, "batch_no"].
            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Caption = "委託時間";
            dgBidAsk.Cols[n].Name = "order_date";
            dgBidAsk.Cols[n].DataType = typeof(DateTime);
            dgBidAsk.Cols[n].Format = "HH:mm:ss";
            dgBidAsk.Cols[n].Width = 60;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[n].AllowEditing = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Caption = "委託";
            dgBidAsk.Cols[n].Name = "orig_qty";
            dgBidAsk.Cols[n].DataType = typeof(int);
            dgBidAsk.Cols[n].Format = "#,####";
            dgBidAsk.Cols[n].Width = 30;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.RightCenter;
            dgBidAsk.Cols[n].AllowEditing = false;

            // A 2-pixel khaki column separates the quantity from the 刪 column.
            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Caption = "";
            dgBidAsk.Cols[n].Name = "Separate";
            dgBidAsk.Cols[n].Width = 2;
            dgBidAsk.Cols[n].Visible = true;
            dgBidAsk.Cols[n].Style.BackColor = Color.Khaki;
            dgBidAsk.Cols[n].AllowEditing = false;

            dgBidAsk.Cols.Add();  n++;
            dgBidAsk.Cols[n].Caption = "刪";
            dgBidAsk.Cols[n].Name = "刪";
            dgBidAsk.Cols[n].Width = 20;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[n].AllowSorting = false;
            dgBidAsk.Cols[n].AllowEditing = false;

            // Every column from here on is hidden. These columns only carry row data that the
            // click and paint handlers read.
            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "network_id";
            dgBidAsk.Cols[n].Width = 55;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "batch_no";
            dgBidAsk.Cols[n].DataType = typeof(Int16);
            dgBidAsk.Cols[n].Format = "####";
            dgBidAsk.Cols[n].Width = 30;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "acno";
            dgBidAsk.Cols[n].Width = 60;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "sales_id";
            dgBidAsk.Cols[n].Width = 40;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            // Without multiple sales ids this column also gets zero width.
            if (!Global.Trader.isMultipleSalesId)
                dgBidAsk.Cols[n].Width = 0;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "order_no";
            dgBidAsk.Cols[n].Width = 60;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "secondary_orderid";
            dgBidAsk.Cols[n].Width = 60;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "exchange";
            dgBidAsk.Cols[n].Width = 50;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "CNFullName";
            dgBidAsk.Cols[n].Width = 110;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.LeftCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "comm_full_name";
            dgBidAsk.Cols[n].Width = 110;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.LeftCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "price";
            dgBidAsk.Cols[n].DataType = typeof(decimal);
            dgBidAsk.Cols[n].Format = "#####0.#####";
            dgBidAsk.Cols[n].Width = 55;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.RightCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "bs";
            dgBidAsk.Cols[n].Width = 25;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

                dgBidAsk.Cols.Add(); n++;
                dgBidAsk.Cols[n].Caption = "取消";
                dgBidAsk.Cols[n].Name = "change_qty";
                dgBidAsk.Cols[n].DataType = typeof(int);
                dgBidAsk.Cols[n].Format = "#,####";
                dgBidAsk.Cols[n].Width = 40;
                dgBidAsk.Cols[n].TextAlign = TextAlignEnum.RightCenter;
                dgBidAsk.Cols[n].AllowEditing = false;
                dgBidAsk.Cols[n].Visible = false;

                dgBidAsk.Cols.Add(); n++;
                dgBidAsk.Cols[n].Name = "trade_qty";
                dgBidAsk.Cols[n].DataType = typeof(int);
                dgBidAsk.Cols[n].Format = "#,####";
                dgBidAsk.Cols[n].Width = 40;
                dgBidAsk.Cols[n].TextAlign = TextAlignEnum.RightCenter;
                dgBidAsk.Cols[n].AllowEditing = false;
                dgBidAsk.Cols[n].Visible = false;


            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "is_foreign";
            dgBidAsk.Cols[n].DataType = typeof(Boolean);
            dgBidAsk.Cols[n].Width = 30;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].AllowSorting = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "trade_price";
            dgBidAsk.Cols[n].DataType = typeof(decimal);
            dgBidAsk.Cols[n].Format = "#####0.#####";
            dgBidAsk.Cols[n].Width = 55;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.RightCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

            // These three price columns exist only for foreign traders, so the grid has 24 columns
            // without them and 27 with them.
            if (Global.isForeignTrader)
            {
                dgBidAsk.Cols.Add(); n++;
                dgBidAsk.Cols[n].Name = "adjust_prc";
                dgBidAsk.Cols[n].DataType = typeof(string);
                dgBidAsk.Cols[n].Format = "#####0.#####";
                dgBidAsk.Cols[n].Width = 50;
                dgBidAsk.Cols[n].TextAlign = TextAlignEnum.RightCenter;
                dgBidAsk.Cols[n].AllowEditing = false;
                dgBidAsk.Cols[n].Visible = false;

                dgBidAsk.Cols.Add(); n++;
                dgBidAsk.Cols[n].Name = "adjust_stopprc";
                dgBidAsk.Cols[n].DataType = typeof(string);
                dgBidAsk.Cols[n].Format = "#####0.#####";
                dgBidAsk.Cols[n].Width = 50;
                dgBidAsk.Cols[n].TextAlign = TextAlignEnum.RightCenter;
                dgBidAsk.Cols[n].AllowEditing = false;
                dgBidAsk.Cols[n].Visible = false;

                dgBidAsk.Cols.Add(); n++;
                dgBidAsk.Cols[n].Name = "adjust_lastprc";
                dgBidAsk.Cols[n].DataType = typeof(string);
                dgBidAsk.Cols[n].Format = "#####0.#####";
                dgBidAsk.Cols[n].Width = 50;
                dgBidAsk.Cols[n].TextAlign = TextAlignEnum.RightCenter;
                dgBidAsk.Cols[n].AllowEditing = false;
                dgBidAsk.Cols[n].Visible = false; 
            }

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "Remark";
            dgBidAsk.Cols[n].DataType = typeof(Boolean);
            dgBidAsk.Cols[n].Width = 30;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[n].AllowEditing = true;
            dgBidAsk.Cols[n].AllowSorting = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "status";
            dgBidAsk.Cols[n].Width = 50;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.LeftCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "proc_status";
            dgBidAsk.Cols[n].Width = 80;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.LeftCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "本機"; //將非本機下單的單子有特別顏色區分
            dgBidAsk.Cols[n].DataType = typeof(Boolean);
            dgBidAsk.Cols[n].Width = 30;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].AllowSorting = false;
            dgBidAsk.Cols[n].Visible = false;

            dgBidAsk.Cols.Add(); n++;
            dgBidAsk.Cols[n].Name = "ListID";
            dgBidAsk.Cols[n].DataType = typeof(string);
            dgBidAsk.Cols[n].Width = 80;
            dgBidAsk.Cols[n].TextAlign = TextAlignEnum.LeftCenter;
            dgBidAsk.Cols[n].AllowEditing = false;
            dgBidAsk.Cols[n].Visible = false;

            // Trims the grid to exactly the columns configured above.
            dgBidAsk.Cols.Count = n + 1;
            for (int i = 0; i <= n; i++)
                dgBidAsk.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;

            // Puts the current column on the separator, which keeps the cursor in a 2-pixel
            // column; the grid draws no focus rectangle.
            dgBidAsk.Col = dgBidAsk.Cols["Separate"].Index;


            // Owner drawing lets dgBidAsk_OwnerDrawCell recolor rows and replace the quantity text
            // as cells are painted.
            dgBidAsk.DrawMode = DrawModeEnum.OwnerDraw;
            dgBidAsk.OwnerDrawCell += new OwnerDrawCellEventHandler(dgBidAsk_OwnerDrawCell);
        }

        /// <summary>
        /// Colors each data row by side and shows the remaining quantity in the orig_qty column as
        /// cells are painted.
        /// </summary>
        private void dgBidAsk_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            C1FlexGrid c1FlexGrid = (C1FlexGrid)sender;

            // Header rows, rows past the end and rows without a side are painted normally.
            if (e.Row < c1FlexGrid.Rows.Fixed)
                return;

            if (c1FlexGrid.Rows.Count <= e.Row)
                return;

            if (c1FlexGrid[e.Row, "bs"] == null)
                return;

            try
            {
                // The row style is set while painting the column that crosses the grid's
                // horizontal middle, or the 刪 column. With width 211 the middle is 105 by integer
                // division, so at scroll 0 a column spanning 90 to 120 qualifies.
                if ((c1FlexGrid.Cols[e.Col].Left + c1FlexGrid.ScrollPosition.X < c1FlexGrid.Width / 2 &&
                    c1FlexGrid.Cols[e.Col].Right + c1FlexGrid.ScrollPosition.X >= c1FlexGrid.Width / 2)
                    || c1FlexGrid.Cols[e.Col].Name == "刪")
                {
                    if (((string)c1FlexGrid[e.Row, "bs"]) == "B")
                    {
                        // The style is assigned only when it differs, so repeated paints do not
                        // keep reassigning the same row style.
                        if ((c1FlexGrid.Rows[e.Row].Style == null) || (c1FlexGrid.Rows[e.Row].Style.Name != "Buy"))
                            c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["Buy"];
                    }
                    else if (((string)c1FlexGrid[e.Row, "bs"]) == "S")
                    {
                        if ((c1FlexGrid.Rows[e.Row].Style == null) || (c1FlexGrid.Rows[e.Row].Style.Name != "Sell"))
                            c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["Sell"];
                    }
                }
                // The displayed quantity is what remains: 10 original, 3 traded and 2 changed
                // shows 5. The casts expect boxed Int16 values; any other type throws before
                // e.Text is set.
                if (c1FlexGrid.Cols[e.Col].Name == "orig_qty")
                {
                    e.Text = ((Int16)c1FlexGrid[e.Row, "orig_qty"] - (Int16)c1FlexGrid[e.Row, "trade_qty"]
                        - (Int16)c1FlexGrid[e.Row, "change_qty"]).ToString();
                }
            }
            catch (Exception ex)
            {
                // Paint errors are logged with their stack trace and flushed, and the cell is then
                // drawn without the changes above.
                Global.swLog.WriteLine("DOW c1FlexGrid_OwnerDrawCell ERROR:" + ex.Message);
                Global.swLog.WriteLine(ex.StackTrace);
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Every row or column change asks the trading form to reposition this window.
        /// </summary>
        private void dgBidAsk_RowColChange(object sender, EventArgs e)
        {
            frm72052.DeleteOrderWizardLocationControl();
        }

        /// <summary>
        /// When a row leaves the grid, the host form is hidden if no rows remain, and the window is
        /// repositioned.
        /// </summary>
        private void dgBidAsk_GridChanged(object sender, GridChangedEventArgs e)
        {
            if (e.GridChangedType == GridChangedTypeEnum.RowRemoved)
            {
                if (dgBidAsk.Rows.Count == 0)
                    DOWirzard.Hide();
                frm72052.DeleteOrderWizardLocationControl();
            }
        }
    }
}
