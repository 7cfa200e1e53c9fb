/*
 * Builds and paints a futures quote grid on a C1FlexGrid bound to the shared "Quote" table.
 * ShowFuturesGrid creates the bound view, registers two limit-price cell styles, lays out fourteen
 * named columns and switches the grid to owner draw with FTQuoteFlexGrid_OwnerDrawCell attached.
 * That handler reads cell values by column name, so the Name strings set in ShowFuturesGrid must
 * match the names it reads, including the hidden TopmostPrice and ButtommostPrice columns. The
 * "TopPrc" and "BtmPrc" styles must exist before any cell is painted, because the handler fetches
 * them from Styles by name.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using BRIVATIX;
using Newtonsoft.Json;

namespace BRIVATIX.BRIVATIX7703
{
    public partial class BRIVATIX7703 : TBrivatixForm
    {
        /// <summary>
        ///     顯示期貨報價
        /// </summary>
        private void ShowFuturesGrid()
        {
            // The filter "1=2" is false for every row, so the view starts empty and shows quotes
            // only once its RowFilter is replaced; rows are kept sorted by Name.
            DvFTQuote = new DataView(Global.Ds.Tables["Quote"], "1=2", "[Name] ASC", DataViewRowState.CurrentRows);
            FTQuoteFlexGrid.SetDataBinding(DvFTQuote, "");

            // White text on the configured limit-up and limit-down colors; the draw handler swaps
            // these in when a price reaches a limit.
            var TopPrcCellStyle = FTQuoteFlexGrid.Styles.Add("TopPrc");
            TopPrcCellStyle.ForeColor = Color.White;
            TopPrcCellStyle.BackColor = ColorSetting.Instance.ColorTopPrc;
            var BtmPrcCellStyle = FTQuoteFlexGrid.Styles.Add("BtmPrc");
            BtmPrcCellStyle.ForeColor = Color.White;
            BtmPrcCellStyle.BackColor = ColorSetting.Instance.ColorBtmPrc;

            // Idx starts at -1 and is bumped after each Cols.Add, so the blocks below configure
            // indexes 0 through 13 in order; inserting or reordering a block shifts every later
            // index, including the one used for Col below.
            int Idx = -1;
            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "代號";
            FTQuoteFlexGrid.Cols[Idx].Name = "Symbol";
            // Width 0 keeps the symbol column in the layout but invisible, unlike the limit price
            // columns further down, which use Visible = false.
            FTQuoteFlexGrid.Cols[Idx].Width = 0; //Hide
            FTQuoteFlexGrid.Cols[Idx].TextAlign = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].StyleFixed.BackColor = System.Drawing.Color.Yellow;

            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "商品代號";
            FTQuoteFlexGrid.Cols[Idx].Name = "Name";
            FTQuoteFlexGrid.Cols[Idx].Width = 88; //mod.2022/07/09
            FTQuoteFlexGrid.Cols[Idx].TextAlign = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].StyleFixed.BackColor = System.Drawing.Color.Yellow;

            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "委買價";
            FTQuoteFlexGrid.Cols[Idx].Name = "BidPrice";
            FTQuoteFlexGrid.Cols[Idx].DataType = typeof(Single);
            // "#.00" prints no leading zero, so 0.5 shows as ".50"; a zero price is not shown with
            // this format, because the draw handler replaces it with "--".
            FTQuoteFlexGrid.Cols[Idx].Format = "#.00";
            FTQuoteFlexGrid.Cols[Idx].Width = 56; //mod.2022/07/09
            FTQuoteFlexGrid.Cols[Idx].TextAlign = TextAlignEnum.RightBottom;
            FTQuoteFlexGrid.Cols[Idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "委賣價";
            FTQuoteFlexGrid.Cols[Idx].Name = "AskPrice";
            FTQuoteFlexGrid.Cols[Idx].DataType = typeof(Single);
            FTQuoteFlexGrid.Cols[Idx].Format = "#.00";
            FTQuoteFlexGrid.Cols[Idx].Width = 56; //mod.2022/07/09
            FTQuoteFlexGrid.Cols[Idx].TextAlign = TextAlignEnum.RightBottom;
            FTQuoteFlexGrid.Cols[Idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "成交價";
            FTQuoteFlexGrid.Cols[Idx].Name = "Price";
            FTQuoteFlexGrid.Cols[Idx].DataType = typeof(Single);
            FTQuoteFlexGrid.Cols[Idx].Format = "#.00";
            FTQuoteFlexGrid.Cols[Idx].Width = 56; //mod.2022/07/09
            FTQuoteFlexGrid.Cols[Idx].TextAlign = TextAlignEnum.RightBottom;
            FTQuoteFlexGrid.Cols[Idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "漲跌";
            FTQuoteFlexGrid.Cols[Idx].Name = "Diff";
            FTQuoteFlexGrid.Cols[Idx].DataType = typeof(Single);
            FTQuoteFlexGrid.Cols[Idx].Format = "0.00";
            FTQuoteFlexGrid.Cols[Idx].Width = 54; //mod.2022/07/09
            FTQuoteFlexGrid.Cols[Idx].TextAlign = TextAlignEnum.RightBottom;
            FTQuoteFlexGrid.Cols[Idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "漲跌幅";
            FTQuoteFlexGrid.Cols[Idx].Name = "DiffPer";
            FTQuoteFlexGrid.Cols[Idx].DataType = typeof(Double);
            FTQuoteFlexGrid.Cols[Idx].Format = "0.00";
            FTQuoteFlexGrid.Cols[Idx].Width = 54; //mod.2022/07/09
            FTQuoteFlexGrid.Cols[Idx].TextAlign = TextAlignEnum.RightBottom;
            FTQuoteFlexGrid.Cols[Idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "參考價";
            FTQuoteFlexGrid.Cols[Idx].Name = "ReferencePrice";
            FTQuoteFlexGrid.Cols[Idx].DataType = typeof(Single);
            FTQuoteFlexGrid.Cols[Idx].Format = "0.00";
            FTQuoteFlexGrid.Cols[Idx].Width = 52; //mod.2022/07/09
            FTQuoteFlexGrid.Cols[Idx].TextAlign = TextAlignEnum.RightBottom;
            FTQuoteFlexGrid.Cols[Idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "單量";
            FTQuoteFlexGrid.Cols[Idx].Name = "Volume";
            FTQuoteFlexGrid.Cols[Idx].Width = 30;
            FTQuoteFlexGrid.Cols[Idx].TextAlign = TextAlignEnum.RightBottom;
            FTQuoteFlexGrid.Cols[Idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "成交量";
            FTQuoteFlexGrid.Cols[Idx].Name = "CumVolume";
            FTQuoteFlexGrid.Cols[Idx].Width = 50; //mod.2022/07/09
            FTQuoteFlexGrid.Cols[Idx].TextAlign = TextAlignEnum.RightBottom;
            FTQuoteFlexGrid.Cols[Idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "未平倉";
            FTQuoteFlexGrid.Cols[Idx].Name = "OpenInterest";
            FTQuoteFlexGrid.Cols[Idx].Width = 50; //mod.2022/07/09
            FTQuoteFlexGrid.Cols[Idx].TextAlign = TextAlignEnum.RightBottom;
            FTQuoteFlexGrid.Cols[Idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "漲停價";
            FTQuoteFlexGrid.Cols[Idx].Name = "TopmostPrice";
            // Hidden but still needed: the draw handler reads this value to decide when a rising
            // price gets the TopPrc style.
            FTQuoteFlexGrid.Cols[Idx].Visible = false;

            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "跌停價";
            FTQuoteFlexGrid.Cols[Idx].Name = "ButtommostPrice";
            FTQuoteFlexGrid.Cols[Idx].Visible = false;

            FTQuoteFlexGrid.Cols.Add();
            Idx++;
            FTQuoteFlexGrid.Cols[Idx].Caption = "時間";
            FTQuoteFlexGrid.Cols[Idx].Name = "Time";
            FTQuoteFlexGrid.Cols[Idx].Width = 60; //mod.2022/07/09
            FTQuoteFlexGrid.Cols[Idx].DataType = typeof(DateTime);
            FTQuoteFlexGrid.Cols[Idx].Format = "HH:mm:ss";
            FTQuoteFlexGrid.Cols[Idx].TextAlign = TextAlignEnum.RightBottom;
            FTQuoteFlexGrid.Cols[Idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            FTQuoteFlexGrid.Cols[Idx].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            // With Idx at 13 this sets the count to 14, dropping any column beyond the ones
            // configured above.
            FTQuoteFlexGrid.Cols.Count = Idx + 1;
            // Index 6 is the DiffPer column in the order built above.
            FTQuoteFlexGrid.Col = 6;

            FTQuoteFlexGrid.Styles["Alternate"].BackColor = System.Drawing.Color.FromArgb(255, 255, 204);
            // Owner draw routes every cell through FTQuoteFlexGrid_OwnerDrawCell; without it the
            // limit styles, arrows and "--" placeholders never appear.
            FTQuoteFlexGrid.DrawMode = DrawModeEnum.OwnerDraw;
            FTQuoteFlexGrid.OwnerDrawCell += new OwnerDrawCellEventHandler(FTQuoteFlexGrid_OwnerDrawCell);
        }


        /// <summary>
        ///     設定 Grid 呈現的格式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FTQuoteFlexGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            // Header rows keep their captions and default drawing.
            if (e.Row < FTQuoteFlexGrid.Rows.Fixed) return; //沒有資料不管
            //get data column name
            string ColName = FTQuoteFlexGrid.Cols[e.Col].Name;
            // Holds the value that is compared against ReferencePrice to pick the cell's color.
            decimal p;
            // Only columns named in the cases are touched; any other column, such as Name or Time,
            // falls to default and is drawn normally.
            switch (ColName)
            {
                case "BidSize"://委買量
                case "AskSize"://委賣量
                case "PreviousVolume":
                case "Volume":
                case "CumVolume":
                    // A zero count is shown as "--" instead of 0; the grid's default drawing still
                    // paints the cell.
                    if (System.Convert.ToInt32(FTQuoteFlexGrid[e.Row, ColName]) == 0)
                    {
                        e.Text = "--";
                    }
                    break;
                case "Price"://成交價
                case "Diff"://Up-Down
                case "DiffPer":
                case "BidPrice":
                case "AskPrice":
                case "HighestPrice":
                case "LowestPrice":
                case "OpenPrice":
                    // A zero price means no quote yet, so the cell shows "--" in black.
                    if (System.Convert.ToDecimal(FTQuoteFlexGrid[e.Row, ColName]) == 0)
                    {
                        e.Text = "--";
                        e.Style.ForeColor = System.Drawing.Color.Black;
                    }
                    else
                        if (System.Convert.ToDecimal(FTQuoteFlexGrid[e.Row, "CumVolume"]) == 0 &&
                            ColName != "BidPrice" &&
                            ColName != "AskPrice" &&
                            ColName != "BidSize" &&
                            ColName != "AskSize")
                    {
                        // When nothing has traded (CumVolume is 0), a nonzero trade price or
                        // change is also blanked, while BidPrice and AskPrice stay visible because
                        // quotes can exist before the first trade.
                        e.Text = "--";
                        e.Style.ForeColor = System.Drawing.Color.Black;
                    }
                    else
                    {
                        // Diff and DiffPer are colored by the traded price rather than by their
                        // own value, since a change is not on the same scale as ReferencePrice;
                        // the other price columns compare their own value.
                        if (ColName == "Volume" || ColName == "Diff" || ColName == "DiffPer")
                        {
                            p = System.Convert.ToDecimal(FTQuoteFlexGrid[e.Row, "Price"]);
                        }
                        else
                            if (ColName == "BidSize")
                            {
                                p = System.Convert.ToDecimal(FTQuoteFlexGrid[e.Row, "BidPrice"]);
                            }
                            else
                                if (ColName == "AskSize")
                                {
                                    p = System.Convert.ToDecimal(FTQuoteFlexGrid[e.Row, "AskPrice"]);
                                }
                                else
                                {
                                    p = System.Convert.ToDecimal(FTQuoteFlexGrid[e.Row, ColName]);
                                }

                        // e.Style is a CellStyle shared by other cells, so its ForeColor is saved
                        // here and put back after drawing; changing it without restoring would
                        // recolor unrelated cells.
                        CellStyle sharedStyle = e.Style;
                        Color sharedFore = sharedStyle.ForeColor;

                        // Example: Price 18250 against ReferencePrice 18000 with TopmostPrice
                        // 19800 takes this branch and gets the rising color; a Price of 19800
                        // would get the TopPrc style instead. A TopmostPrice of 0 never triggers
                        // the limit style.
                        if (p > System.Convert.ToDecimal(FTQuoteFlexGrid[e.Row, "ReferencePrice"]))
                        {
                            if (p >= System.Convert.ToDecimal(FTQuoteFlexGrid[e.Row, "TopmostPrice"]) && System.Convert.ToDecimal(FTQuoteFlexGrid[e.Row, "TopmostPrice"]) != 0)
                            {
                                e.Style = FTQuoteFlexGrid.Styles["TopPrc"];
                            }
                            else
                            {
                                e.Style.ForeColor = ColorSetting.Instance.ColorRising;   //--------t++.2021/04/06 - 欌位底色紅字 渲染
                            }

                            // With Format "0.00", a Diff of 250 becomes "▲250.00" and a DiffPer of
                            // 1.39 becomes "▲1.39%".
                            if (ColName == "Diff") e.Text = "▲" + e.Text;

                            if (ColName == "DiffPer") e.Text = "▲" + e.Text + "%";
                        }
                        else
                            if (p < System.Convert.ToDecimal(FTQuoteFlexGrid[e.Row, "ReferencePrice"]))
                            {
                                // Mirror of the upper case: at or below a nonzero ButtommostPrice
                                // the whole cell takes the BtmPrc style; otherwise only the text
                                // turns the decline color.
                                if (p <= System.Convert.ToDecimal(FTQuoteFlexGrid[e.Row, "ButtommostPrice"]) && System.Convert.ToDecimal(FTQuoteFlexGrid[e.Row, "ButtommostPrice"]) != 0)
                                {
                                    e.Style = FTQuoteFlexGrid.Styles["BtmPrc"];
                                }
                                else
                                {
                                    e.Style.ForeColor = ColorSetting.Instance.ColorDecline;   //--------t++.2021/04/06 - 欌位底色綠字 渲染
                                }

                                // The minus sign is stripped because the arrow already shows
                                // direction: "-120.00" is drawn as "▼120.00".
                                if (ColName == "Diff") e.Text = "▼" + e.Text.Replace("-", "");

                                if (ColName == "DiffPer") e.Text = "▼" + e.Text.Replace("-", "") + "%";
                            }
                            else //= referece price
                            {
                                // Equal to the reference price: plain black with no arrow.
                                e.Style.ForeColor = System.Drawing.Color.Black;
                            }

                        // Drawing here with Handled set stops the grid from painting the cell a
                        // second time with the unmodified text.
                        e.DrawCell();
                        e.Handled = true;
                        // Restores the saved color on the original shared style; when e.Style was
                        // replaced by TopPrc or BtmPrc, this leaves the shared style as it was
                        // before.
                        sharedStyle.ForeColor = sharedFore;
                    }
                    break;
                default:
                    break;
            }
        }

    }
}
