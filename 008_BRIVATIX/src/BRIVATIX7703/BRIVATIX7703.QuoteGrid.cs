/*
 * Builds a filtered, sorted view over the shared "Quote" table and binds it to QuoteGrid. It then
 * sets up the grid's columns by name and switches the grid to owner draw, so
 * QuoteGrid_OwnerDrawCell can rewrite each data cell's text and color as it is painted.
 * ShowQuoteGrid has to run first, because the handler finds cells by the column names set there
 * ("Symbol", "Diff" and the others). Those names are also how the handler tells one column from
 * another.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DallaTor;
using System.Media;
using C1.Win.C1FlexGrid;

namespace BRIVATIX.BRIVATIX7703
{
    public partial class BRIVATIX7703 : BRIVATIX.TBrivatixForm
    {
        /// <summary>
        /// Binds the quote view and gives nine columns, by position, their caption, name, width,
        /// alignment and format. Header colors are white for the two identifying columns and light
        /// blue for the numeric ones.
        /// </summary>
        private void ShowQuoteGrid()
        {            
            // Keeps three exact symbols, whose text comes from Global and lib.MonthEncode, plus
            // any symbol containing TWT or TWS anywhere. LIKE '%..%' matches the text at any
            // position.
            string strFilter = "Symbol='" + Global.FITX1stSymbol + "' or Symbol='" + lib.MonthEncode("FITE", Global.Fut1stYearMonth, "0", 'F') + "' or Symbol='" + lib.MonthEncode("FITF", Global.Fut1stYearMonth, "0", 'F') + "' or Symbol like '%TWT%' or Symbol like '%TWS%' ";

            // Rows are sorted by ind first and then by Name. CurrentRows leaves out deleted rows.
            // Because a DataView reads the table live, later changes to the table show in the grid
            // without binding again.
            DvQuote = new DataView(Global.Ds.Tables["Quote"], strFilter, "ind , Name", DataViewRowState.CurrentRows);
            // An empty data member binds the view itself rather than a child relation.
            QuoteGrid.SetDataBinding(DvQuote, "");

            // col starts at -1, so it is 0 after the first step and tracks which column index is
            // being configured.
            int col = -1;
            this.QuoteGrid.Cols.Add(); col = col + 1;
            this.QuoteGrid.Cols[col].Caption = "標的指數";
            // The handler and every QuoteGrid[row, name] lookup find the column by this Name, not
            // by its caption.
            this.QuoteGrid.Cols[col].Name = "Name";
            this.QuoteGrid.Cols[col].Width = 90;
            this.QuoteGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter;
            this.QuoteGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.QuoteGrid.Cols[col].StyleFixed.BackColor = Color.White;


            this.QuoteGrid.Cols.Add(); col = col + 1;
            this.QuoteGrid.Cols[col].Caption = "Symbol";
            this.QuoteGrid.Cols[col].Name = "Symbol";
            // A width of zero hides the Symbol column. Its value can still be read by the handler
            // when it checks the third character of the symbol.
            this.QuoteGrid.Cols[col].Width = 00;
            this.QuoteGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter;
            this.QuoteGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.QuoteGrid.Cols[col].StyleFixed.BackColor = Color.White;

            this.QuoteGrid.Cols.Add(); col = col + 1;
            this.QuoteGrid.Cols[col].Caption = "開盤價";
            this.QuoteGrid.Cols[col].Name = "OpenPrice";
            // Type.GetType("System.Double") gives the same type as typeof(double). The "0.00"
            // format below then fixes the drawn text to two decimals.
            this.QuoteGrid.Cols[col].DataType = Type.GetType("System.Double");
            this.QuoteGrid.Cols[col].Format = "0.00";
            this.QuoteGrid.Cols[col].Width = 70;
            this.QuoteGrid.Cols[col].TextAlign = TextAlignEnum.RightBottom;
            this.QuoteGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.QuoteGrid.Cols[col].StyleFixed.BackColor = Color.LightBlue;

            this.QuoteGrid.Cols.Add(); col = col + 1;
            this.QuoteGrid.Cols[col].Caption = "指數";
            this.QuoteGrid.Cols[col].Name = "Price";
            this.QuoteGrid.Cols[col].DataType = Type.GetType("System.Double");
            this.QuoteGrid.Cols[col].Format = "0.00";
            this.QuoteGrid.Cols[col].Width = 70;
            this.QuoteGrid.Cols[col].TextAlign = TextAlignEnum.RightCenter;
            this.QuoteGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.QuoteGrid.Cols[col].StyleFixed.BackColor = Color.LightBlue;

            this.QuoteGrid.Cols.Add(); col = col + 1;
            this.QuoteGrid.Cols[col].Caption = "漲跌";
            this.QuoteGrid.Cols[col].Name = "Diff";
            this.QuoteGrid.Cols[col].DataType = Type.GetType("System.Double");
            this.QuoteGrid.Cols[col].Format = "0.00";
            this.QuoteGrid.Cols[col].Width = 60;
            this.QuoteGrid.Cols[col].TextAlign = TextAlignEnum.RightCenter;
            this.QuoteGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.QuoteGrid.Cols[col].StyleFixed.BackColor = Color.LightBlue;

            this.QuoteGrid.Cols.Add(); col = col + 1;
            this.QuoteGrid.Cols[col].Caption = "漲跌幅";
            this.QuoteGrid.Cols[col].Name = "DiffPer";
            this.QuoteGrid.Cols[col].Width = 60;
            this.QuoteGrid.Cols[col].DataType = Type.GetType("System.Double");
            this.QuoteGrid.Cols[col].Format = "0.00";
            this.QuoteGrid.Cols[col].TextAlign = TextAlignEnum.RightCenter;
            this.QuoteGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.QuoteGrid.Cols[col].StyleFixed.BackColor = Color.LightBlue;

            this.QuoteGrid.Cols.Add(); col = col + 1;
            // This column and the next get no DataType or Format. The handler supplies their text
            // for rows that are not F or O symbols.
            this.QuoteGrid.Cols[col].Caption = "成交量/值";
            this.QuoteGrid.Cols[col].Name = "CumVolume";
            this.QuoteGrid.Cols[col].Width = 70;
            this.QuoteGrid.Cols[col].TextAlign = TextAlignEnum.RightCenter;
            this.QuoteGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.QuoteGrid.Cols[col].StyleFixed.BackColor = Color.LightBlue;

            this.QuoteGrid.Cols.Add(); col = col + 1;
            this.QuoteGrid.Cols[col].Caption = "昨日量/值";
            this.QuoteGrid.Cols[col].Name = "PreviousVolume";
            this.QuoteGrid.Cols[col].Width = 70;
            this.QuoteGrid.Cols[col].TextAlign = TextAlignEnum.RightCenter;
            this.QuoteGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.QuoteGrid.Cols[col].StyleFixed.BackColor = Color.LightBlue;

            this.QuoteGrid.Cols.Add(); col = col + 1;
            this.QuoteGrid.Cols[col].Caption = "時間";
            this.QuoteGrid.Cols[col].Name = "Time";
            this.QuoteGrid.Cols[col].Width = 60;
            this.QuoteGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter;
            this.QuoteGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.QuoteGrid.Cols[col].DataType = Type.GetType("System.DateTime");
            // Only the time of day is shown; the date part of the value is hidden.
            this.QuoteGrid.Cols[col].Format = "HH:mm:ss";
            this.QuoteGrid.Cols[col].StyleFixed.BackColor = Color.LightBlue;

            // col ends at 8, so the grid keeps exactly nine columns and drops any others the
            // binding produced.
            this.QuoteGrid.Cols.Count = col + 1;
            // Puts the cursor on the second column.
            this.QuoteGrid.Col = 1;

            // The Alternate style tints every other data row.
            this.QuoteGrid.Styles["Alternate"].BackColor = Color.FromArgb(255, 255, 204);
            // OwnerDrawCell events fire only when DrawMode is OwnerDraw.
            this.QuoteGrid.DrawMode = DrawModeEnum.OwnerDraw;
            this.QuoteGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.QuoteGrid_OwnerDrawCell);


        }

        /// <summary>
        /// Runs before each cell is painted. It changes e.Text and e.Style for that cell, and when
        /// e.Text is left alone the grid draws its own formatted text.
        /// </summary>
        private void QuoteGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            // Header rows keep their captions unchanged.
            if (e.Row < QuoteGrid.Rows.Fixed) return;
            // The switch uses the column Name, so it depends on the names set in ShowQuoteGrid.
            string sCaption = QuoteGrid.Cols[e.Col].Name;
            switch (sCaption)
            {
                case "Name":
                    // An empty name is drawn as "-".
                    if (this.QuoteGrid[e.Row, sCaption] == System.DBNull.Value)
                    {
                        e.Text = "-";
                    }
                    else
                    {
                        // Only the first two characters are compared, and a name shorter than two
                        // characters throws here. Any prefix not listed below keeps the grid's own
                        // text.
                        string sName = this.QuoteGrid[e.Row, sCaption].ToString().Substring(0, 2);
                        switch (sName)
                        {
                            case "大台":
                                e.Text = "台指期貨";
                                break;
                            case "電指":
                                e.Text = "電指期貨";
                                break;
                            case "金指":
                                e.Text = "金指期貨";
                                break;

                        }

                    }
                    break;
                case "CumVolume":
                case "PreviousVolume":
                    // A zero volume is drawn as "--" in black instead of "0".
                    if (Convert.ToInt32(this.QuoteGrid[e.Row, sCaption]) == 0)
                    {
                        e.Text = "--";
                        e.Style.ForeColor = Color.Black;
                    }
                    else
                    {
                        // The third character of Symbol picks the branch, and a symbol shorter
                        // than three characters throws. For 'F' or 'O' the number is grayed but
                        // keeps its raw text.
                        if (this.QuoteGrid[e.Row, "Symbol"].ToString().Substring(2, 1) == "F" || this.QuoteGrid[e.Row, "Symbol"].ToString().Substring(2, 1) == "O")
                        {
                            e.Style.ForeColor = Color.Gray;
                        }
                        else
                        {
                            // The stored value is divided by 10000 and shown with two decimals.
                            // For example, 1234567 becomes 123.4567, shown as "123.46". 5000
                            // becomes 0.5, which "#.00" shows as ".50" with no leading zero.
                            double dPrice = Convert.ToDouble(this.QuoteGrid[e.Row, sCaption].ToString()) / 10000;
                            string sResult = dPrice.ToString("#.00");
                            e.Text = sResult;
                            e.Style.ForeColor = Color.Blue;
                        }
                    }
                    break;
                case "OpenPrice":
                case "Price":
                    // A zero open price or price is drawn as "--".
                    if (Convert.ToDouble(this.QuoteGrid[e.Row, sCaption]) == 0)
                    {
                        e.Text = "--";
                        e.Style.ForeColor = Color.Black;
                    }
                    else
                    {                        
                        // Prices take their color from the same row's Diff. A Diff of zero or less
                        // gets the decline color.
                        if (Convert.ToDouble(this.QuoteGrid[e.Row, "Diff"]) > 0)
                        {
                            e.Style.ForeColor = ColorSetting.Instance.ColorRising;
                        }
                        else
                        {
                            e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
                        }
                    }
                    break;
                case "Diff":
                case "DiffPer":
                    if (Convert.ToDouble(this.QuoteGrid[e.Row, sCaption]) == 0)
                    {
                        e.Text = "--";
                        e.Style.ForeColor = Color.Black;
                    }
                    else
                    {
                        // e.Text already holds the grid's "0.00" text, so only the arrow is added
                        // in front of it.
                        if (Convert.ToDouble(this.QuoteGrid[e.Row, sCaption]) > 0)
                        {
                            e.Text = "▲" + e.Text;
                            e.Style.ForeColor = ColorSetting.Instance.ColorRising;
                        }
                        else
                        {
                            // The minus sign is dropped because the down arrow shows the
                            // direction. For example, "-12.50" becomes "▼12.50".
                            e.Text = "▼" + e.Text.Replace("-", "");
                            e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
                        }
                    }
                    break;

            }

        }
    }
}
