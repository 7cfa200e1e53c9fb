/*
 * Builds a quote-detail panel out of ten single-column FlexGrids, all bound to one DataView over
 * the "Quote" table, plus a label grid, QuoteDetalGrid, that names each figure. ShowQuoteDetalGrid
 * must run before any cell is drawn, because it creates DvDetal and the owner-draw handler reads
 * it. The handler shows zero volumes and prices as "--". It colors each price by comparing it
 * against the ReferencePrice, TopmostPrice and ButtommostPrice of the view's first row, using the
 * colors from ColorSetting.Instance.
 */
using System;
using System.Data;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using System.Drawing;

namespace BRIVATIX.BRIVATIX7703 {
    public partial class BRIVATIX7703 : TBrivatixForm {
        #region 報價明細表

        private void ShowQuoteDetalGrid() {
            // DvDetal is replaced on each call and excludes deleted rows. The draw handler reads
            // only DvDetal[0], so the first row of this Symbol-sorted view supplies the reference
            // and limit prices.
            DvDetal = new DataView(Global.Ds.Tables["Quote"], "[Symbol] = ''", "[Symbol] ASC", DataViewRowState.CurrentRows);

            // All ten grids share one view, so their rows stay in step; each grid then keeps just
            // the one column set up below.
            Grid1.SetDataBinding(DvDetal, "");
            Grid2.SetDataBinding(DvDetal, "");
            Grid3.SetDataBinding(DvDetal, "");
            Grid4.SetDataBinding(DvDetal, "");
            Grid5.SetDataBinding(DvDetal, "");
            Grid6.SetDataBinding(DvDetal, "");
            Grid7.SetDataBinding(DvDetal, "");
            Grid8.SetDataBinding(DvDetal, "");
            Grid9.SetDataBinding(DvDetal, "");
            Grid0.SetDataBinding(DvDetal, "");

            // Column 0's Name is the key the draw handler switches on and uses to read the cell
            // value, so renaming it silently disables the "--" and color handling. Setting
            // Cols.Count to 1 trims the grid back to that single column.
            Grid1.Cols.Add();
            Grid1.Cols[0].Caption = "成交價";
            Grid1.Cols[0].Name = "Price";
            Grid1.Cols[0].DataType = typeof(double);
            Grid1.Cols[0].Format = "0.00";
            Grid1.Cols[0].Width = 60;
            Grid1.Cols[0].TextAlign = TextAlignEnum.RightCenter;
            Grid1.Cols.Count = 1;

            Grid2.Cols.Add();
            Grid2.Cols[0].Caption = "漲跌";
            Grid2.Cols[0].Name = "Diff";
            Grid2.Cols[0].DataType = typeof(double);
            Grid2.Cols[0].Format = "0.00";
            Grid2.Cols[0].Width = 60;
            Grid2.Cols[0].TextAlign = TextAlignEnum.RightCenter;
            Grid2.Cols.Count = 1;

            Grid3.Cols.Add();
            Grid3.Cols[0].Caption = "單量";
            // Unlike the price grids, no DataType or Format is set here; the draw handler reads
            // this value with Convert.ToInt32.
            Grid3.Cols[0].Name = "Volume";
            Grid3.Cols[0].Width = 60;
            Grid3.Cols[0].TextAlign = TextAlignEnum.RightCenter;
            Grid3.Cols.Count = 1;

            Grid4.Cols.Add();
            Grid4.Cols[0].Caption = "開盤價";
            Grid4.Cols[0].Name = "OpenPrice";
            Grid4.Cols[0].DataType = typeof(double);
            Grid4.Cols[0].Format = "0.00";
            Grid4.Cols[0].Width = 60;
            Grid4.Cols[0].TextAlign = TextAlignEnum.RightCenter;
            Grid4.Cols.Count = 1;

            Grid5.Cols.Add();
            Grid5.Cols[0].Caption = "昨價";
            Grid5.Cols[0].Name = "ReferencePrice";
            Grid5.Cols[0].DataType = typeof(double);
            Grid5.Cols[0].Format = "0.00";
            Grid5.Cols[0].Width = 60;
            Grid5.Cols[0].TextAlign = TextAlignEnum.RightCenter;
            Grid5.Cols.Count = 1;

            Grid6.Cols.Add();
            Grid6.Cols[0].Caption = "最高價";
            Grid6.Cols[0].Name = "HighestPrice";
            Grid6.Cols[0].DataType = typeof(double);
            Grid6.Cols[0].Format = "0.00";
            Grid6.Cols[0].Width = 60;
            Grid6.Cols[0].TextAlign = TextAlignEnum.RightCenter;
            Grid6.Cols.Count = 1;

            Grid7.Cols.Add();
            Grid7.Cols[0].Caption = "最低價";
            Grid7.Cols[0].Name = "LowestPrice";
            Grid7.Cols[0].DataType = typeof(double);
            Grid7.Cols[0].Format = "0.00";
            Grid7.Cols[0].Width = 60;
            Grid7.Cols[0].TextAlign = TextAlignEnum.RightCenter;
            Grid7.Cols.Count = 1;

            Grid8.Cols.Add();
            Grid8.Cols[0].Caption = "漲停價";
            Grid8.Cols[0].Name = "TopmostPrice";
            Grid8.Cols[0].DataType = typeof(double);
            Grid8.Cols[0].Format = "0.00";
            Grid8.Cols[0].Width = 60;
            // The limit-up column always has the white-on-ColorTopPrc style, the same style the
            // handler gives a price that reaches the limit.
            Grid8.Cols[0].Style.ForeColor = Color.White;
            Grid8.Cols[0].Style.BackColor = ColorSetting.Instance.ColorTopPrc;
            Grid8.Cols[0].TextAlign = TextAlignEnum.RightCenter;
            Grid8.Cols.Count = 1;

            Grid9.Cols.Add();
            Grid9.Cols[0].Caption = "跌停價";
            // The limit-down column always has the white-on-ColorBtmPrc style.
            Grid9.Cols[0].Name = "ButtommostPrice";
            Grid9.Cols[0].DataType = typeof(double);
            Grid9.Cols[0].Format = "0.00";
            Grid9.Cols[0].Width = 60;
            Grid9.Cols[0].Style.ForeColor = Color.White;
            Grid9.Cols[0].Style.BackColor = ColorSetting.Instance.ColorBtmPrc;
            Grid9.Cols[0].TextAlign = TextAlignEnum.RightCenter;
            Grid9.Cols.Count = 1;

            Grid0.Cols.Add();
            Grid0.Cols[0].Caption = "成交量";
            Grid0.Cols[0].Name = "CumVolume";
            Grid0.Cols[0].DataType = typeof(int);
            // "###0" prints whole numbers with no thousands separator, for example 12345 rather
            // than 12,345.
            Grid0.Cols[0].Format = "###0";
            Grid0.Cols[0].Width = 60;
            Grid0.Cols[0].TextAlign = TextAlignEnum.RightCenter;
            Grid0.Cols.Count = 1;

            // The labels are indexed [row, column] and run in the same order as Grid1 through
            // Grid0, so label row n describes the grid holding the nth figure.
            QuoteDetalGrid[0, 0] = "成交價";
            QuoteDetalGrid[1, 0] = "漲　跌";
            QuoteDetalGrid[2, 0] = "單　量";
            QuoteDetalGrid[3, 0] = "開　盤";
            QuoteDetalGrid[4, 0] = "昨　收";
            QuoteDetalGrid[5, 0] = "最　高";
            QuoteDetalGrid[6, 0] = "最　低";
            QuoteDetalGrid[7, 0] = "漲　停";
            QuoteDetalGrid[8, 0] = "跌　停";
            QuoteDetalGrid[9, 0] = "總　量";
            QuoteDetalGrid.Cols[0].TextAlign = TextAlignEnum.LeftCenter;

            //白黃交錯顯示
            QuoteDetalGrid.Styles["Normal"].BackColor = Color.White;
            QuoteDetalGrid.Styles["Alternate"].BackColor = Color.FromArgb(255, 255, 204);
        }
        #endregion
        #region QuoteDetalGrid

        private void Grid1_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e) {
            // The column name is taken from the sender rather than from a fixed grid, so one
            // handler can serve any grid whose column uses these names.
            String ColName = ((C1FlexGrid)sender).Cols[e.Col].Name;

            switch (ColName) {
                case "Volume":
                case "CumVolume":
                    if (Convert.ToInt32(((C1FlexGrid)sender)[e.Row, ColName]) == 0)
                        e.Text = "--";
                    break;
                case "Price":
                case "Diff":
                case "OpenPrice":
                case "HighestPrice":
                case "LowestPrice":
                    // A zero price is forced to black on white and returns early, so the
                    // limit-column styles and the rise/fall colors never apply to it.
                    if (Convert.ToDouble(((C1FlexGrid)sender)[e.Row, ColName]) == 0) {
                        e.Text = "--";
                        e.Style.ForeColor = Color.Black;
                        e.Style.BackColor = Color.White;
                        return;
                    }

                    // Coloring only happens when the view has a row and a nonzero ReferencePrice;
                    // otherwise the cell keeps its column style. The (double) unboxing casts
                    // require these columns to hold double values.
                    if(DvDetal.Count > 0 && (double)DvDetal[0]["ReferencePrice"] != 0) {
                        double dPrice;

                        // Diff is judged by row 0's Price, not by its own value; other price
                        // columns compare their own cell value. Example: ReferencePrice 50, Price
                        // 52 and Diff 2 make Diff rising, because 52 > 50.
                        if(ColName == "Volume" || ColName == "Diff" || ColName == "DiffPer")
                            dPrice = (double)DvDetal[0]["Price"];
                        else if(ColName == "BidSize")
                            dPrice = (double)DvDetal[0]["BidPrice"];
                        else if(ColName == "AskSize")
                            dPrice = (double)DvDetal[0]["AskPrice"];
                        else
                            dPrice = Convert.ToDouble(((C1FlexGrid)sender)[e.Row, ColName]);

                        if (dPrice > (double)DvDetal[0]["ReferencePrice"]) {
                            // A zero TopmostPrice means no limit check. Example: with reference 50
                            // and top 55, a price of 55 gets the limit-up style, while 53 gets
                            // ColorRising.
                            if (dPrice >= (double)DvDetal[0]["TopmostPrice"] && (double)DvDetal[0]["TopmostPrice"] != 0) {
                                e.Style.ForeColor = Color.White;
                                e.Style.BackColor = ColorSetting.Instance.ColorTopPrc;
                            }
                            else {
                                e.Style.ForeColor = ColorSetting.Instance.ColorRising;
                                e.Style.BackColor = Color.White;
                            }

                            // The arrow is prefixed to the already formatted text, so 2 shows as
                            // "▲2.00".
                            if (ColName == "Diff") e.Text = "▲" + e.Text;
                        }
                        else if (dPrice < (double)DvDetal[0]["ReferencePrice"]) {
                            if (dPrice <= (double)DvDetal[0]["ButtommostPrice"] && (double)DvDetal[0]["ButtommostPrice"] != 0) {
                                e.Style.ForeColor = Color.White;
                                e.Style.BackColor = ColorSetting.Instance.ColorBtmPrc;
                            }
                            else {
                                e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
                                e.Style.BackColor = Color.White;
                            }

                            // The minus sign is stripped because the arrow carries the direction,
                            // so -1.50 shows as "▼1.50".
                            if (ColName == "Diff") e.Text = "▼" + e.Text.Replace("-", "");
                        }
                        else {
                            // A price equal to the reference gets black text; the background is
                            // left as the column style set it.
                            e.Style.ForeColor = Color.Black;
                        }
                    }
                    break;
            }
        }
        #endregion
    }
}
