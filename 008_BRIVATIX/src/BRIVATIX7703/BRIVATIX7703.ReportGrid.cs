/*
 * Builds and drives a trade report grid for the form. ShowReportGrid binds the grid to a view of
 * Global.TradeTable sorted newest first, lays out nine columns and turns on owner drawing so buy
 * rows get a pink style. Clicking a cell holding "沖" opens a ChangeConfirm dialog. On OK, matching
 * rows are looked up in Global.OrderTable and one opposite-side order is sent per row with a
 * positive quantity. When a row is added to the bound view, the grid scrolls back to the top,
 * where the newest row sorts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Drawing;
using System.Windows.Forms;

using DallaTor;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

namespace BRIVATIX.BRIVATIX7703
{
    public partial class BRIVATIX7703 : TBrivatixForm
    {
        private void ShowReportGrid()
        {
            #region 登錄訂單主檔
            // CurrentRows leaves deleted rows out, and the descending reply_date sort puts the
            // latest trade in row one.
            DrDetail = new System.Data.DataView(Global.TradeTable, "", "reply_date Desc", System.Data.DataViewRowState.CurrentRows);

            ReportGrid.SetDataBinding(DrDetail, "");

            // i starts at -1 so that the first i++ addresses column 0; each block below
            // pre-increments it.
            int i = -1;

            i++; ReportGrid.Cols[i].Caption = "沖";
            ReportGrid.Cols[i].Name = "沖";
            ReportGrid.Cols[i].Width = 25;
            ReportGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.Yellow;
            ReportGrid.Cols[i].AllowSorting = false;

            i++; ReportGrid.Cols[i].Caption = "帳號";
            ReportGrid.Cols[i].Name = "acno";
            ReportGrid.Cols[i].Width = 60;
            ReportGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            i++; ReportGrid.Cols[i].Caption = "單號";
            ReportGrid.Cols[i].Name = "order_no";
            ReportGrid.Cols[i].Width = 40;
            ReportGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            // Unlike the other blocks, this inserts a new column at index 3 instead of reusing the
            // next existing one, which pushes the following columns one place right.
            ReportGrid.Cols.Insert(++i);
            ReportGrid.Cols[i].Caption = "商品代號";
            ReportGrid.Cols[i].Name = "comm_full_name";
            ReportGrid.Cols[i].Width = 110;
            ReportGrid.Cols[i].TextAlign = TextAlignEnum.LeftCenter;
            ReportGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            i++; ReportGrid.Cols[i].Caption = "BS";
            ReportGrid.Cols[i].Name = "bs";
            ReportGrid.Cols[i].Width = 25;
            ReportGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            i++; ReportGrid.Cols[i].Caption = "";
            ReportGrid.Cols[i].Name = "offset";
            ReportGrid.Cols[i].Width = 25;
            ReportGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            i++; ReportGrid.Cols[i].Caption = "成交量";
            ReportGrid.Cols[i].Name = "trade_qty";
            ReportGrid.Cols[i].Width = 40;
            ReportGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
            ReportGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            ReportGrid.Cols[i].DataType = typeof(int);
            ReportGrid.Cols[i].Format = "#,###";

            i++; ReportGrid.Cols[i].Caption = "價格";
            ReportGrid.Cols[i].Name = "price";
            ReportGrid.Cols[i].Width = 50;
            ReportGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
            ReportGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            ReportGrid.Cols[i].DataType = typeof(double);
            ReportGrid.Cols[i].Format = "###0.##";

            i++; ReportGrid.Cols[i].Caption = "時間";
            ReportGrid.Cols[i].Name = "reply_date";
            ReportGrid.Cols[i].DataType = typeof(DateTime);
            ReportGrid.Cols[i].Format = "HH:mm:ss";
            ReportGrid.Cols[i].Width = 54;
            ReportGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            ReportGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            // i is 8 after the time column, so this sets the count to 9 and drops any columns past
            // index 8.
            ReportGrid.Cols.Count = ++i;

            // Puts the cursor on the 商品代號 column rather than the 沖 column, so the click check does
            // not match until the user picks that cell.
            ReportGrid.Col = 3;

            ReportGrid.Styles.Add("RowStyle").BackColor = System.Drawing.Color.Pink;
            // With OwnerDraw, ReportGrid_OwnerDrawCell runs for each cell painted; the RowStyle
            // added above is the style it applies.
            ReportGrid.DrawMode = DrawModeEnum.OwnerDraw;

            ReportGrid.OwnerDrawCell += new OwnerDrawCellEventHandler(this.ReportGrid_OwnerDrawCell);
            #endregion
        }

        private void ReportGrid_Click(object sender, System.EventArgs e)
        {
            // Clicks on header rows are ignored.
            if (ReportGrid.Row < ReportGrid.Rows.Fixed) return;

            // Only a cell whose value is exactly "沖" starts the dialog; other cells just fall
            // through to the cursor reset.
            if (ReportGrid[ReportGrid.Row, ReportGrid.Col].ToString() == "沖")
            {
                // The dialog is given the opposite of the row's side: a "B" row proposes "S",
                // anything else proposes "B".
                ChangeConfirm ChangeForm = new ChangeConfirm("沖", ReportGrid[ReportGrid.Row, "comm_full_name"], ReportGrid[ReportGrid.Row, "bs"].ToString() == "B" ? "S" : "B", this);
                if (ChangeForm.ShowDialog(this) == DialogResult.OK)
                {
                    //對沖
                    Order.YOrder oYOrder = null;
                    string RowFilter = "";
                    // Single quotes are doubled so the values stay valid inside the DataTable
                    // filter expression; trade_qty>0 skips rows with nothing left to offset.
                    RowFilter = "acno='" + ReportGrid[ReportGrid.Row, "acno"].ToString().Replace("'", "''") + "' and order_no='" + ReportGrid[ReportGrid.Row, "order_no"].ToString().Replace("'", "''") + "' and trade_qty>0";
                    oYOrder = new Order.YOrder();

                    System.Data.DataRow[] findRows;
                    findRows = Global.OrderTable.Select(RowFilter);
                    // With no matching order rows, the handler returns before any order is built.
                    if (findRows.Length == 0) return;

                    // Fields shared by every order sent below come from the first matching row
                    // only; account, sales ID and quantity are set per row in the loop.
                    oYOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;
                    oYOrder.Side = findRows[0]["bs"].ToString() == "B" ? Order.YOrder.SideEnum.賣 : Order.YOrder.SideEnum.買;
                    oYOrder.Symbol = findRows[0]["Sym"].ToString();
                    oYOrder.Commodity = findRows[0]["comm_id"].ToString();
                    oYOrder.MaturityYearMonth = findRows[0]["comm_id_month"].ToString();
                    oYOrder.Exchange = findRows[0]["exchange"].ToString();
                    oYOrder.IsForeign = Convert.ToBoolean(findRows[0]["is_foreign"]);
                    // Only "F" and "O" set a trade kind; any other comm_type leaves TradeKind at
                    // whatever YOrder starts with.
                    if (findRows[0]["comm_type"].ToString() == "F")
                    {
                        oYOrder.TradeKind = Order.YOrder.TradeKindEnum.期貨;
                    }
                    else if (findRows[0]["comm_type"].ToString() == "O")
                    {
                        oYOrder.TradeKind = Order.YOrder.TradeKindEnum.單式選擇權;
                    }
                    oYOrder.TmInForce = Order.YOrder.TmInForceEnum.ROD;
                    if (oYOrder.TradeKind == Order.YOrder.TradeKindEnum.單式選擇權 || oYOrder.TradeKind == Order.YOrder.TradeKindEnum.複式選擇權)
                    {
                        // The format keeps up to five decimals and drops trailing zeros, so
                        // 17500.50000 becomes "17500.5".
                        oYOrder.StrikePrice = Convert.ToDecimal(findRows[0]["excercise_price"]).ToString("####0.#####");
                        oYOrder.CP = Convert.ToChar(findRows[0]["cp"]);

                        //新平倉
                        if (findRows[0]["offset"].ToString() == "新")
                        {//平倉
                            oYOrder.OrderKind = Order.YOrder.OrderKindEnum.平倉;
                        }
                        else if (findRows[0]["offset"].ToString() == "平")
                        {//新倉
                            oYOrder.OrderKind = Order.YOrder.OrderKindEnum.新倉;
                        }
                        else
                        {//自動新平倉
                            oYOrder.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                        }
                    }
                    else
                    {
                        // For non-option kinds only a "沖" offset maps to 當沖; every other value
                        // falls back to 自動新平倉.
                        if (findRows[0]["offset"].ToString() == "沖")
                        {//當沖
                            oYOrder.OrderKind = Order.YOrder.OrderKindEnum.當沖;
                        }
                        else
                        {
                            oYOrder.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                        }
                    }
                    // An empty price box means a market order; otherwise the trimmed text becomes
                    // the limit price.
                    if (ChangeForm.textBox_Price.Text == "")
                    {
                        oYOrder.Limit = Order.YOrder.LimitEnum.市價;
                    }
                    else
                    {
                        oYOrder.Limit = Order.YOrder.LimitEnum.限價;
                        oYOrder.Price = ChangeForm.textBox_Price.Text.Trim();
                    }

                    // The same oYOrder object is reused for each row, so only the per-row fields
                    // change between sends. Each send gets a fresh ClOrdID.
                    for (int j = 0; j < findRows.Length; j++)
                    {
                        if (Convert.ToInt16(findRows[j]["trade_qty"]) > 0)
                        {//一口單交易全沖
                            oYOrder.Account = findRows[j]["acno"].ToString();
                            oYOrder.SalesID = (findRows[j]["sales_id"] != DBNull.Value) ? findRows[j]["sales_id"].ToString() : null;
                            // The full traded quantity of the row is offset; a row with trade_qty
                            // 3 sends OrdQty 3.
                            oYOrder.OrdQty = Convert.ToUInt16(findRows[j]["trade_qty"]);
                            oYOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();

                            // The order is recorded through OrderNewRecord before SendOrder, and
                            // the call may replace oYOrder through the ref parameter.
                            BRIVATIXOrderLib.OrderNewRecord(ref oYOrder);
                            oYOrder.SendOrder();
                        }
                    }
                    // Called once after the loop, after all IDs for this batch have been taken.
                    BRIVATIXOrderLib.WriteNetworkId();

                    oYOrder = null;
                }

                ChangeForm = null;
            }
            // Resets the cursor to column 3 after every click, so the selection is off the 沖
            // column again.
            ReportGrid.Col = 3;
        }

        private void ReportGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Header rows keep their fixed styling.
            if (e.Row < ReportGrid.Rows.Fixed) return;

            // The row style is only reassigned while the bs cell is being painted, and that change
            // colours the whole row. A row with "B" gets the pink RowStyle; any other value, or
            // null, gets Normal.
            if (ReportGrid.Cols[e.Col].Name == "bs")
            {
                if (ReportGrid[e.Row, "bs"] != null && ReportGrid[e.Row, "bs"].ToString() == "B")
                {
                    ReportGrid.Rows[e.Row].Style = ReportGrid.Styles["RowStyle"];
                }
                else
                {
                    ReportGrid.Rows[e.Row].Style = ReportGrid.Styles["Normal"];
                }
            }
        }

        /// <summary>
        /// 回補處在最前面(反之要取消 DataView 的 sort, rowfilter...)
        /// </summary>
        private void ReportGrid_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Only additions scroll the grid; edits, deletes and resets leave the scroll position
            // as it is.
            if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded)
            {
                Point point = ReportGrid.ScrollPosition;
                // Only the vertical position is reset, so the horizontal scroll stays where the
                // user left it.
                point.Y = 0;
                ReportGrid.ScrollPosition = point;
            }
        }            
    }
}
