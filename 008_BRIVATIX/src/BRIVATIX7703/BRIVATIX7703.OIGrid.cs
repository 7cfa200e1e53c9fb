/*
 * Shows the open-position report held in Global.OIReport in GridOIReport and colours its cells as
 * they are painted. ShowOIGrid wraps the table in a sorted DataView, binds it, then renames, sizes
 * and formats the grid columns by position and registers extra styles. It must run before
 * painting, since OIGrid_OwnerDrawCell finds columns by the names set here and reads the hidden
 * reference-price columns of the same row. The paint handler recolours prices against those
 * references, replaces zero values with "--" and switches whole-row styles by the buy/sell field.
 */
namespace BRIVATIX.BRIVATIX7703
{
    using C1.Win.C1FlexGrid;
    using System;
    using System.Data;
    using System.Drawing;

    public partial class BRIVATIX7703 : TBrivatixForm
    {
        /// <summary>
        /// 將查詢的明細內容轉進網格顯示
        /// </summary>
        private void ShowOIGrid()
        {
            // An empty filter keeps every row, and CurrentRows leaves out deleted rows and shows
            // modified rows as they are now. The sort orders rows by account, then commodity,
            // month, strike, call/put and side. The view is stored in the OIDetail field.
            this.OIDetail = new DataView(Global.OIReport, "", "Account, Com,Month,StrikePrice,CP, BS", DataViewRowState.CurrentRows);

            // Binding creates the grid columns from the view. The block below addresses them by
            // position, so its order must match the column order of Global.OIReport.
            this.GridOIReport.SetDataBinding(this.OIDetail, "");

            // Starting at -1 and incrementing before each block makes the first configured column
            // index 0, and each later block the next position.
            int colIndex = -1;
            // 初始化網格欄位
            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "帳號";
            // Each Name set here becomes the column's key. OIGrid_OwnerDrawCell switches on these
            // names and reads cells through them, so renaming a column here needs the same change
            // there.
            this.GridOIReport.Cols[colIndex].Name = "Account";
            this.GridOIReport.Cols[colIndex].Width = 50;
            this.GridOIReport.Cols[colIndex].TextAlign = TextAlignEnum.CenterCenter;
            this.GridOIReport.Cols[colIndex].TextAlignFixed = TextAlignEnum.CenterCenter;

            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "買賣";
            this.GridOIReport.Cols[colIndex].Name = "BS";
            this.GridOIReport.Cols[colIndex].Width = 25;
            this.GridOIReport.Cols[colIndex].TextAlign = TextAlignEnum.CenterCenter;
            this.GridOIReport.Cols[colIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            // StyleFixed colours only the header cell, so header colours group the columns: yellow
            // for side, salmon for lots and average price, and red with white text for the market
            // figures.
            this.GridOIReport.Cols[colIndex].StyleFixed.BackColor = Color.Yellow;

            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "商品代號";
            this.GridOIReport.Cols[colIndex].Name = "CommodityFullName";
            this.GridOIReport.Cols[colIndex].Width = 110;
            this.GridOIReport.Cols[colIndex].TextAlign = TextAlignEnum.LeftBottom;
            this.GridOIReport.Cols[colIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.GridOIReport.Cols[colIndex].StyleFixed.BackColor = Color.White;

            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "口數";
            this.GridOIReport.Cols[colIndex].Name = "Lots";
            this.GridOIReport.Cols[colIndex].Width = 30;
            this.GridOIReport.Cols[colIndex].TextAlign = TextAlignEnum.RightBottom;
            this.GridOIReport.Cols[colIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.GridOIReport.Cols[colIndex].StyleFixed.BackColor = Color.Salmon;

            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "均價";
            this.GridOIReport.Cols[colIndex].Name = "AVGPrice";
            this.GridOIReport.Cols[colIndex].DataType = typeof(double);
            // "0.00" shows two decimals, for example 123.4 displays as 123.40.
            this.GridOIReport.Cols[colIndex].Format = "0.00";
            this.GridOIReport.Cols[colIndex].Width = 50;
            this.GridOIReport.Cols[colIndex].TextAlign = TextAlignEnum.RightBottom;
            this.GridOIReport.Cols[colIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.GridOIReport.Cols[colIndex].StyleFixed.BackColor = Color.Salmon;

            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "市　價";
            this.GridOIReport.Cols[colIndex].Name = "Price";
            this.GridOIReport.Cols[colIndex].DataType = typeof(double);
            this.GridOIReport.Cols[colIndex].Format = "0.00";
            this.GridOIReport.Cols[colIndex].Width = 50;
            this.GridOIReport.Cols[colIndex].TextAlign = TextAlignEnum.RightBottom;
            this.GridOIReport.Cols[colIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.GridOIReport.Cols[colIndex].StyleFixedDisplay.ForeColor = Color.White;
            this.GridOIReport.Cols[colIndex].StyleFixed.BackColor = Color.Red;

            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "理論價";
            this.GridOIReport.Cols[colIndex].Name = "TheoyPrice";
            this.GridOIReport.Cols[colIndex].DataType = typeof(double);
            this.GridOIReport.Cols[colIndex].Format = "0.00";
            this.GridOIReport.Cols[colIndex].Width = 50;
            this.GridOIReport.Cols[colIndex].TextAlign = TextAlignEnum.RightBottom;
            this.GridOIReport.Cols[colIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.GridOIReport.Cols[colIndex].StyleFixedDisplay.ForeColor = Color.White;
            this.GridOIReport.Cols[colIndex].StyleFixed.BackColor = Color.Red;

            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "單量";
            this.GridOIReport.Cols[colIndex].Name = "Volume";
            this.GridOIReport.Cols[colIndex].Width = 30;
            this.GridOIReport.Cols[colIndex].TextAlign = TextAlignEnum.RightBottom;
            this.GridOIReport.Cols[colIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.GridOIReport.Cols[colIndex].StyleFixedDisplay.ForeColor = Color.White;
            this.GridOIReport.Cols[colIndex].StyleFixed.BackColor = Color.Red;

            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "即時損益";
            this.GridOIReport.Cols[colIndex].Name = "Profit";
            this.GridOIReport.Cols[colIndex].DataType = typeof(int);
            // "#,##0" adds thousands separators and no decimals, so -12345 displays as -12,345.
            this.GridOIReport.Cols[colIndex].Format = "#,##0";
            this.GridOIReport.Cols[colIndex].Width = 60;
            this.GridOIReport.Cols[colIndex].TextAlign = TextAlignEnum.RightBottom;
            this.GridOIReport.Cols[colIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.GridOIReport.Cols[colIndex].StyleFixedDisplay.ForeColor = Color.White;
            this.GridOIReport.Cols[colIndex].StyleFixed.BackColor = Color.Red;

            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "理論損益";
            this.GridOIReport.Cols[colIndex].Name = "TheoyProfit";
            this.GridOIReport.Cols[colIndex].DataType = typeof(int);
            this.GridOIReport.Cols[colIndex].Format = "#,##0";
            this.GridOIReport.Cols[colIndex].Width = 60;
            this.GridOIReport.Cols[colIndex].TextAlign = TextAlignEnum.RightBottom;
            this.GridOIReport.Cols[colIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.GridOIReport.Cols[colIndex].StyleFixedDisplay.ForeColor = Color.White;
            this.GridOIReport.Cols[colIndex].StyleFixed.BackColor = Color.Red;

            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "ReferencePrice";
            this.GridOIReport.Cols[colIndex].Name = "ReferencePrice";
            // The three hidden price columns stay in the grid so the paint handler can compare
            // each row's market price with its reference, top and bottom values.
            this.GridOIReport.Cols[colIndex].Visible = false;

            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "TopmostPrice";
            this.GridOIReport.Cols[colIndex].Name = "TopmostPrice";
            this.GridOIReport.Cols[colIndex].Visible = false;

            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "ButtommostPrice";
            this.GridOIReport.Cols[colIndex].Name = "ButtommostPrice";
            this.GridOIReport.Cols[colIndex].Visible = false;

            colIndex++;
            this.GridOIReport.Cols[colIndex].Caption = "商品代號";
            this.GridOIReport.Cols[colIndex].Name = "Symbol";
            this.GridOIReport.Cols[colIndex].AllowEditing = false;
            this.GridOIReport.Cols[colIndex].Visible = false;
            // Pre-increment turns the last index 13 into a count of 14, so the grid keeps the
            // fourteen columns configured above and drops any others.
            this.GridOIReport.Cols.Count = ++colIndex;

            // The paint handler applies RowStyle to whole rows whose side is "B". For other rows
            // it falls back to the grid's built-in Normal style.
            this.GridOIReport.Styles.Add("RowStyle").BackColor = Color.Pink;

            // TopPrc and BtmPrc take their background from the shared ColorSetting instance.
            CellStyle top = this.GridOIReport.Styles.Add("TopPrc");
            top.ForeColor = Color.White;
            top.BackColor = ColorSetting.Instance.ColorTopPrc;

            CellStyle btm = this.GridOIReport.Styles.Add("BtmPrc");
            btm.ForeColor = Color.White;
            btm.BackColor = ColorSetting.Instance.ColorBtmPrc;

            // OwnerDraw makes the grid raise OwnerDrawCell for each cell it paints, which is where
            // the colouring below runs.
            this.GridOIReport.DrawMode = DrawModeEnum.OwnerDraw;
            this.GridOIReport.OwnerDrawCell += new OwnerDrawCellEventHandler(OIGrid_OwnerDrawCell);
        }
        
        /// <summary>
        /// Changes only the style or text carried by e, or a row's style. It never writes cell
        /// values back.
        /// </summary>
        private void OIGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // The catch at the end swallows any failure, such as a value Convert cannot turn into
            // a number, so painting goes on and the cell is drawn with whatever style and text e
            // held at that point.
            try
            {
                // Header rows hold captions rather than numbers, so they are skipped before any
                // conversion.
                if (e.Row < this.GridOIReport.Rows.Fixed)
                    return;

                switch (this.GridOIReport.Cols[e.Col].Name)
                {
                    case "Price":

                        double curPrice = Convert.ToDouble(this.GridOIReport[e.Row, "Price"]);

                        // Example: reference 100, top 110, bottom 90. A price of 110 gets TopPrc
                        // and 105 the rising colour. A price of 95 gets the declining colour and
                        // 90 gets BtmPrc. A price of exactly 100 matches neither branch and keeps
                        // the default style.
                        if (curPrice > Convert.ToDouble(this.GridOIReport[e.Row, "ReferencePrice"]))
                        {
                            if (curPrice == Convert.ToDouble(this.GridOIReport[e.Row, "TopmostPrice"]))
                            {
                                e.Style = this.FTQuoteFlexGrid.Styles["TopPrc"];
                            }
                            else
                            {
                                e.Style.ForeColor = ColorSetting.Instance.ColorRising;
                            }
                        }
                        else if (curPrice < Convert.ToDouble(this.GridOIReport[e.Row, "ReferencePrice"]))
                        {
                            if (curPrice == Convert.ToDouble(this.GridOIReport[e.Row, "ButtommostPrice"]))
                            {
                                e.Style = this.FTQuoteFlexGrid.Styles["BtmPrc"];
                            }
                            else
                            {
                                e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
                            }
                        }
                        break;

                    case "Profit":
                    case "TheoyProfit":

                        // Zero shows "--" in blue, a positive value stays blue with its number,
                        // and a negative one turns red. The cell is converted again for each test.
                        // A null cell value converts to 0 and so also shows "--".
                        if (Convert.ToInt32(this.GridOIReport[e.Row, this.GridOIReport.Cols[e.Col].Name]) == 0)
                        {
                            e.Text = "--";
                            e.Style.ForeColor = Color.Blue;
                        }
                        else if (Convert.ToInt32(this.GridOIReport[e.Row, this.GridOIReport.Cols[e.Col].Name]) > 0)
                        {
                            e.Style.ForeColor = Color.Blue;
                        }
                        else if (Convert.ToInt32(this.GridOIReport[e.Row, this.GridOIReport.Cols[e.Col].Name]) < 0)
                        {
                            e.Style.ForeColor = Color.Red;
                        }
                        break;

                    case "TheoyPrice":

                        // A theoretical price of exactly 0 is shown as "--" in blue. Any other
                        // value keeps its "0.00" formatting.
                        if (Convert.ToDouble(this.GridOIReport[e.Row, this.GridOIReport.Cols[e.Col].Name]) == 0)
                        {
                            e.Text = "--";
                            e.Style.ForeColor = Color.Blue;
                        }
                        break;

                    case "BS":

                        // A missing side value leaves the row's current style unchanged.
                        if (this.GridOIReport[e.Row, "bs"] == null)
                            break;

                        // Only the exact text "B" marks the row pink. Any other value, including a
                        // lower-case "b", resets the row to the Normal style.
                        if (this.GridOIReport[e.Row, "bs"].ToString() == "B")
                        {
                            // This sets the style of the whole row, not just the side cell, so
                            // every column of a buy row takes the pink background.
                            this.GridOIReport.Rows[e.Row].Style = this.GridOIReport.Styles["RowStyle"];
                        }
                        else
                        {
                            this.GridOIReport.Rows[e.Row].Style = this.GridOIReport.Styles["Normal"];
                        }
                        break;
                }
            }
            catch { }
        }
    }
}
