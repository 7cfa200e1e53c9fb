/*
 * Builds and styles the order list grid. ShowOrderGrid binds OrderGrid to a newest-first view of
 * Global.OrderTable, defines its action and data columns, registers two named row styles and turns
 * on owner drawing. OrderGrid_OwnerDrawCell then recolours each data row from its status and bs
 * values whenever that row's bs cell is painted, using the styles ShowOrderGrid registered, so
 * ShowOrderGrid has to run first. OrderGrid_AfterDataRefresh scrolls back to the top when a row is
 * added, which under the descending date sort is where later-dated rows land.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using C1.Win.C1FlexGrid;

namespace BRIVATIX.BRIVATIX7703 {
    public partial class BRIVATIX7703 : TBrivatixForm {
        /// <summary>
        /// Sets up the whole grid in one pass: binding, column layout, trimming of extra columns,
        /// styles and the owner-draw hook.
        /// </summary>
        private void ShowOrderGrid() {
            // DvDetail is kept in a field. Sorting on "order_date Desc" puts the newest orders on
            // top. CurrentRows leaves deleted rows out.
            DvDetail = new DataView(Global.OrderTable, "", "order_date Desc", DataViewRowState.CurrentRows);
            OrderGrid.SetDataBinding(DvDetail, "");
            int cs = -1;//1.有刪
            // cs always holds the index of the column being configured. Each block adds a column
            // and then increments cs, so the setters that follow act on that new column. The
            // one-character columns are action columns with yellow headers, and sorting is
            // disabled on them.
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "刪"; OrderGrid.Cols[cs].Name = "刪"; OrderGrid.Cols[cs].Width = 20;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.Yellow;
            OrderGrid.Cols[cs].AllowSorting = false;
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "追"; OrderGrid.Cols[cs].Name = "追"; OrderGrid.Cols[cs].Width = 20;
            OrderGrid.Cols[cs].Visible = false;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.Yellow;
            OrderGrid.Cols[cs].AllowSorting = false;
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "改"; OrderGrid.Cols[cs].Name = "改"; OrderGrid.Cols[cs].Width = 20;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.Yellow;
            OrderGrid.Cols[cs].AllowSorting = false;
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "減"; OrderGrid.Cols[cs].Name = "減"; OrderGrid.Cols[cs].Width = 20;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.Yellow;
            OrderGrid.Cols[cs].AllowSorting = false;
            // A 2-pixel khaki column that visually separates the action columns from the data
            // columns.
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = ""; OrderGrid.Cols[cs].Name = ""; OrderGrid.Cols[cs].Width = 2;
            OrderGrid.Cols[cs].Visible = true;
            OrderGrid.Cols[cs].Style.BackColor = Color.Khaki;
            // Data columns are named after fields of the bound table, such as acno and order_no,
            // so the binding can fill them. Their headers are light blue.
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "帳　號"; OrderGrid.Cols[cs].Name = "acno"; OrderGrid.Cols[cs].Width = 50;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.LightBlue;
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "單號"; OrderGrid.Cols[cs].Name = "order_no"; OrderGrid.Cols[cs].Width = 36;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.LightBlue;
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "交易所"; OrderGrid.Cols[cs].Name = "exchange"; OrderGrid.Cols[cs].Width = 50;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].AllowEditing = false;
            OrderGrid.Cols[cs].Visible = false;
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "商品代號"; OrderGrid.Cols[cs].Name = "comm_full_name"; OrderGrid.Cols[cs].Width = 110;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.LeftCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.LightBlue;
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "BS"; OrderGrid.Cols[cs].Name = "bs"; OrderGrid.Cols[cs].Width = 25;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.LightBlue;
            cs++; OrderGrid.Cols[cs].Caption = ""; OrderGrid.Cols[cs].Name = "offset"; OrderGrid.Cols[cs].Width = 25;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.LightBlue;
            // "#,###" groups thousands, so 1500 is shown as "1,500".
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "委託"; OrderGrid.Cols[cs].Name = "orig_qty"; OrderGrid.Cols[cs].DataType=typeof(int);
            OrderGrid.Cols[cs].Format="#,###"; OrderGrid.Cols[cs].Width=30;   OrderGrid.Cols[cs].TextAlign = TextAlignEnum.RightCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.LightBlue;
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "取消"; OrderGrid.Cols[cs].Name = "change_qty"; OrderGrid.Cols[cs].DataType = typeof(int);
            OrderGrid.Cols[cs].Format = "#,###"; OrderGrid.Cols[cs].Width = 30; OrderGrid.Cols[cs].TextAlign = TextAlignEnum.RightCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.LightBlue;
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "成交"; OrderGrid.Cols[cs].Name = "trade_qty"; OrderGrid.Cols[cs].DataType = typeof(int);
            OrderGrid.Cols[cs].Format = "#,###"; OrderGrid.Cols[cs].Width = 30; OrderGrid.Cols[cs].TextAlign = TextAlignEnum.RightCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.LightBlue;
            // "###0.##" drops unneeded decimals: 12.5 shows "12.5", 12 shows "12", 3.456 shows
            // "3.46".
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "價格"; OrderGrid.Cols[cs].Name = "price"; OrderGrid.Cols[cs].DataType = typeof(double);
            OrderGrid.Cols[cs].Format = "###0.##"; OrderGrid.Cols[cs].Width = 40;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.RightCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.LightBlue;
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "狀　態"; OrderGrid.Cols[cs].Name = "status"; OrderGrid.Cols[cs].Width = 50;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.LightBlue;
            // Only the time of day is displayed, but sorting still uses the full DateTime value.
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "時間"; OrderGrid.Cols[cs].Name = "order_date"; OrderGrid.Cols[cs].DataType = typeof(DateTime);
            OrderGrid.Cols[cs].Format = "HH:mm:ss"; 
            OrderGrid.Cols[cs].Width = 50;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].TextAlignFixed = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].StyleFixed.BackColor = Color.LightBlue;
            // Hidden and read-only, but still present as a bound column.
            OrderGrid.Cols.Add(); cs++; OrderGrid.Cols[cs].Caption = "國外"; OrderGrid.Cols[cs].Name = "is_foreign"; OrderGrid.Cols[cs].DataType = typeof(bool);
            OrderGrid.Cols[cs].Width = 30;
            OrderGrid.Cols[cs].TextAlign = TextAlignEnum.CenterCenter;
            OrderGrid.Cols[cs].AllowEditing = false;
            OrderGrid.Cols[cs].AllowSorting = false;
            OrderGrid.Cols[cs].Visible = false;
            // Setting Count to the final cs + 1 removes every column after the last one configured
            // here, for example any columns the binding generated.
            OrderGrid.Cols.Count = ++cs;
            // Keeps the leading columns in place while the user scrolls horizontally.
            OrderGrid.Cols.Frozen = 4;
            OrderGrid.Col = 6;
            // OrderGrid_OwnerDrawCell looks these styles up by name ("RowStyle", "Error"), so
            // renaming one here breaks that lookup.
            OrderGrid.Styles.Add("RowStyle").BackColor = Color.Pink;
            CellStyle style = OrderGrid.Styles.Add("Error");
            style.ForeColor = Color.Gray;
            style.BackColor = Color.Gold;

            // Owner drawing is required for the OwnerDrawCell event to fire at all.
            OrderGrid.DrawMode = DrawModeEnum.OwnerDraw;
            OrderGrid.OwnerDrawCell += new OwnerDrawCellEventHandler(OrderGrid_OwnerDrawCell);
        }
        /// <summary>
        /// Does no drawing itself. It only assigns the row's style, and the grid then paints the
        /// cell normally.
        /// </summary>
        private void OrderGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e) {
            // Header rows are never restyled.
            if (e.Row < OrderGrid.Rows.Fixed) return;

            // Only the bs cell triggers the restyle, so the row style is decided once for each
            // painted bs cell rather than once for every cell.
            if (OrderGrid.Cols[e.Col].Name == "bs") {
                // An unrecognised status takes precedence over bs. Any non-empty status other than
                // 委託, 部份成交, 成交, 刪單 or 減量 gives gray text on gold, even for a "B" row. A null or
                // empty status skips this check.
                if (OrderGrid[e.Row, "status"] != null && OrderGrid[e.Row, "status"].ToString() != "" && OrderGrid[e.Row, "status"].ToString() != "委託" && OrderGrid[e.Row, "status"].ToString() != "部份成交" && OrderGrid[e.Row, "status"].ToString() != "成交" && OrderGrid[e.Row, "status"].ToString() != "刪單" && OrderGrid[e.Row, "status"].ToString() != "減量") {
                    OrderGrid.Rows[e.Row].Style = OrderGrid.Styles["Error"];
                    return;
                } 
                // Buy rows whose status is acceptable, or missing, are shown pink.
                if (OrderGrid[e.Row, "bs"] != null && OrderGrid[e.Row, "bs"].ToString() == "B") {
                    OrderGrid.Rows[e.Row].Style = OrderGrid.Styles["RowStyle"];
                    return;
                } 
                
                // Resets rows that are neither error nor buy to the grid's built-in Normal style.
                // Without this, a row that was once styled Error or pink would keep that style
                // after its values changed.
                OrderGrid.Rows[e.Row].Style = OrderGrid.Styles["Normal"];
            }
        }
        private void OrderGrid_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e) { //往上捲
            // Only insertions move the view. Edits and deletions leave the scroll position alone.
            if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded) {
                Point p = OrderGrid.ScrollPosition;
                // Only the vertical position is reset. The horizontal scroll offset in X is kept.
                p.Y = 0;
                OrderGrid.ScrollPosition = p;
            }
        }
    }
}
