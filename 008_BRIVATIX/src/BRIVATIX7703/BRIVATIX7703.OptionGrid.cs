/*
 * Lays out the option quote grid on this form, with call columns on the left, the strike price in
 * the middle and put columns on the right. The argument get_type picks one of three column sets:
 * prices, Greeks, or open interest. On the first call the method creates a sorted DataView over
 * the shared quote table, binds the grid to it, and creates the named cell styles; later calls
 * reuse these and only rebuild the columns. After building the layout it stores selected column
 * indexes in the col_ fields that other members of the form read. It also switches the grid to
 * owner drawing once, so cell painting goes through OptionQuoteGrid_OwnerDrawCell.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Web;


namespace BRIVATIX.BRIVATIX7703
{
    //選擇權即時報價
    public partial class BRIVATIX7703 : TBrivatixForm
    {
        //設定上半部：選擇權的格子
        private void ShowOptionGrid(string com, string month,string get_type)
        {
            // DvOptionQuote also serves as the first-call flag. The view and the binding are made
            // only while it is null, so com and month shape the filter only on that first call.
            // Later calls keep the existing view and do not use either argument.
            if (DvOptionQuote == null)
            {
                // The row filter is built as text, so each single quote in com or month is doubled
                // to keep it inside the quoted literal. For example, a commodity written O'X
                // becomes [Commodity] = 'O''X'. A null argument becomes an empty string, so the
                // filter then matches only rows whose field is empty. Rows are sorted by
                // StrikePrice ascending, which sets the top-to-bottom order of strikes in the
                // grid, and CurrentRows leaves deleted rows out.
                DvOptionQuote = new System.Data.DataView(Global.DsOptionQuote.Tables[0], "[Commodity] = '" + (com ?? "").Replace("'", "''") + "' AND [Month] = '" + (month ?? "").Replace("'", "''") + "'", "[StrikePrice] ASC", System.Data.DataViewRowState.CurrentRows);    //第一次執行時，自動抓近月合約的所有報價
                // The view sits on Global.DsOptionQuote.Tables[0], so row changes made to that
                // shared table reach the grid through this one binding. An empty data member binds
                // straight to the view itself.
                OptionQuoteGrid.SetDataBinding(DvOptionQuote, ""); //非常重要！查詢條件中的各個合約的即時報價，都會致靠這條statement
            }
            // If the TopPrc style exists, every custom style below exists too, so the styles and
            // the alternate-row color are set up once per grid. Colors read from ColorSetting are
            // copied at that moment, and later changes to ColorSetting do not reach these styles.
            if (OptionQuoteGrid.Styles["TopPrc"] == null)
            {
                // The Alternate style gives every other data row a pale yellow background.
                OptionQuoteGrid.Styles["Alternate"].BackColor = Color.FromArgb(255, 255, 204);
                // Styles.Add returns the new style object, which the next lines fill in. Other
                // code finds the style by this same name string, so renaming it here means
                // renaming every lookup.
                C1.Win.C1FlexGrid.CellStyle style = OptionQuoteGrid.Styles.Add("TopPrc");
                // White text is used on both colored price styles, so readability depends on the
                // ColorSetting backgrounds staying dark enough.
                style.ForeColor = System.Drawing.Color.White;
                style.BackColor = ColorSetting.Instance.ColorTopPrc;
                // BtmPrc has the same white text as TopPrc; only its background color, also taken
                // from ColorSetting, differs.
                C1.Win.C1FlexGrid.CellStyle style1 = OptionQuoteGrid.Styles.Add("BtmPrc");
                style1.ForeColor = System.Drawing.Color.White;
                style1.BackColor = ColorSetting.Instance.ColorBtmPrc;
                // Each layout assigns stk whole to the strike column's data cells and header
                // cells. Both kinds of cell therefore share this one object, and any change to it
                // shows in both.
                C1.Win.C1FlexGrid.CellStyle style2 = OptionQuoteGrid.Styles.Add("stk");
                // A new Font object is built here, giving the strike column regular Arial at 9
                // points.
                style2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
                style2.ForeColor = System.Drawing.Color.White;
                style2.BackColor = Color.FromArgb(60, 117, 188);
            }
            // i holds the index of the column just added. It starts at -1 so the first Add
            // followed by i++ gives index 0, and each later Add/i++ pair keeps i equal to
            // Cols.Count - 1.
            int i = -1;
            // Removing every column first means a call with a different get_type replaces the
            // previous layout rather than adding to it. The col_ fields keep their old values
            // until the chosen case rewrites them.
            OptionQuoteGrid.Cols.Count = 0;
            // Only "0", "1" and "2" build a layout. Any other value leaves the grid with no
            // columns and keeps the col_ fields from the previous call, though the owner-draw
            // setup after the switch still runs.
            switch(get_type)
            {
                // The price view has five call price columns, the strike, and five put price
                // columns. These are followed by eight hidden columns holding volume, reference
                // price, topmost price and bottommost price for each side.
                case "0":
                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "買價";
                    // The Name is the key for Cols["..."] lookups, including the index lookups at
                    // the end of this case. Each name must therefore stay unique within a layout
                    // and match those lookups.
                    OptionQuoteGrid.Cols[i].Name = "C_BidPrice";
                    // Visible price columns are typed float and use Format "0.00", so a value of
                    // 12.5 is displayed as 12.50.
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 48;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    // This changes only the header background of the column's own fixed style.
                    // Pink marks every call column and light blue marks every put column in all
                    // three layouts.
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "賣價";
                    OptionQuoteGrid.Cols[i].Name = "C_AskPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 48;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "漲跌";
                    OptionQuoteGrid.Cols[i].Name = "C_Diff";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 50;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "成交價";
                    OptionQuoteGrid.Cols[i].Name = "C_Price";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 48;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    // The theoretical price column has the same type, format and width as the bid,
                    // ask and last columns.
                    OptionQuoteGrid.Cols[i].Caption = "理論價";
                    OptionQuoteGrid.Cols[i].Name = "C_TheoyPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 48;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "履約價";
                    // In this layout StrikePrice sits at index 5, between the call block at 0 to 4
                    // and the put block at 6 to 10. It has no DataType set, and Format "0" shows
                    // it with no decimals.
                    OptionQuoteGrid.Cols[i].Name = "StrikePrice";
                    OptionQuoteGrid.Cols[i].Format = "0";
                    OptionQuoteGrid.Cols[i].Width = 50;
                    // Assigning the shared stk style replaces this column's own style objects.
                    // Unlike the other columns, no per-column BackColor is set on its header.
                    OptionQuoteGrid.Cols[i].Style = OptionQuoteGrid.Styles["stk"];
                    OptionQuoteGrid.Cols[i].StyleFixed = OptionQuoteGrid.Styles["stk"];
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;

                    //第二面
                    OptionQuoteGrid.Cols.Add(); i++;
                    // The put side repeats the call side in the same left-to-right order (bid,
                    // ask, change, last, theoretical), rather than mirroring it around the strike.
                    OptionQuoteGrid.Cols[i].Caption = "買價";
                    OptionQuoteGrid.Cols[i].Name = "P_BidPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 48;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "賣價";
                    OptionQuoteGrid.Cols[i].Name = "P_AskPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 48;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "漲跌";
                    OptionQuoteGrid.Cols[i].Name = "P_Diff";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 50;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "成交價";
                    OptionQuoteGrid.Cols[i].Name = "P_Price";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 48;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "理論價";
                    OptionQuoteGrid.Cols[i].Name = "P_TheoyPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 48;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    // From here on every column is hidden with Visible = false. Each keeps its
                    // name and type, so its values stay reachable through the grid by name, but no
                    // width is set because it takes no screen space.
                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "成交量";
                    OptionQuoteGrid.Cols[i].Name = "C_CumVolume";
                    OptionQuoteGrid.Cols[i].DataType = typeof(int);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "昨收價";
                    OptionQuoteGrid.Cols[i].Name = "C_ReferencePrice";
                    // Reference, topmost and bottommost prices are typed double, while the visible
                    // price columns use float.
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "C_TopmostPrice";
                    OptionQuoteGrid.Cols[i].Name = "C_TopmostPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "C_ButtommostPrice";
                    OptionQuoteGrid.Cols[i].Name = "C_ButtommostPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "成交量";
                    OptionQuoteGrid.Cols[i].Name = "P_CumVolume";
                    OptionQuoteGrid.Cols[i].DataType = typeof(int);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "昨收價";
                    OptionQuoteGrid.Cols[i].Name = "P_ReferencePrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "P_TopmostPrice";
                    OptionQuoteGrid.Cols[i].Name = "P_TopmostPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "P_ButtommostPrice";
                    OptionQuoteGrid.Cols[i].Name = "P_ButtommostPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    // After the last Add, i is 18 and Count is 19. The first assignment sets Count
                    // to 19 and i to 19, which changes nothing. The second sets Count to 20 and i
                    // to 20, so the layout ends with one extra column that has no name, caption or
                    // settings.
                    OptionQuoteGrid.Cols.Count = (i = i + 1); OptionQuoteGrid.Cols.Count = (i = i + 1);       //把格子數加足

                    //設定基本資訊內容
                    col_StrikePrice = OptionQuoteGrid.Cols["StrikePrice"].Index;
                    // These cached indexes let other members of the form reach key columns without
                    // a name lookup. In this layout they resolve to: strike 5; call bid 0, ask 1,
                    // change 2, last 3; put bid 6, ask 7, change 8, last 9. A rename of any of
                    // these columns above must be matched in these lookups.
                    col_C_BidPrice = OptionQuoteGrid.Cols["C_BidPrice"].Index;
                    col_C_AskPrice = OptionQuoteGrid.Cols["C_AskPrice"].Index;
                    col_C_Price = OptionQuoteGrid.Cols["C_Price"].Index;
                    col_C_Diff = OptionQuoteGrid.Cols["C_Diff"].Index;
                    col_P_BidPrice = OptionQuoteGrid.Cols["P_BidPrice"].Index;
                    col_P_AskPrice = OptionQuoteGrid.Cols["P_AskPrice"].Index;
                    col_P_Price = OptionQuoteGrid.Cols["P_Price"].Index;
                    col_P_Diff = OptionQuoteGrid.Cols["P_Diff"].Index;
                    break;
                // The Greeks view has six call columns (implied volatility, Delta, Gamma, Theta,
                // Vega, Rho), the strike at index 6, the same six for puts at 7 to 12, and two
                // hidden volume columns at 13 and 14. All Greek columns are double with two
                // decimals.
                case "1":
                    OptionQuoteGrid.Cols.Add(); i++;
                    // Caption is only the header text shown to the user; the Name on the next line
                    // is what other code uses to find the column.
                    OptionQuoteGrid.Cols[i].Caption = "I.V";
                    OptionQuoteGrid.Cols[i].Name = "C_Vol";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 40;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "Delta";
                    OptionQuoteGrid.Cols[i].Name = "C_Delta";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    // The Delta columns are 42 wide, while the other Greek columns are 40.
                    OptionQuoteGrid.Cols[i].Width = 42;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "Gamma";
                    OptionQuoteGrid.Cols[i].Name = "C_Gamma";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 40;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "Theta";
                    OptionQuoteGrid.Cols[i].Name = "C_Theta";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 40;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "Vega";
                    OptionQuoteGrid.Cols[i].Name = "C_Vega";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 40;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "Rho";
                    OptionQuoteGrid.Cols[i].Name = "C_Rho";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 40;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    // The call block here has six columns, so the strike lands at index 6 instead
                    // of the index 5 it has in the other two layouts.
                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "履約價";
                    OptionQuoteGrid.Cols[i].Name = "StrikePrice";
                    OptionQuoteGrid.Cols[i].Format = "0";
                    OptionQuoteGrid.Cols[i].Width = 50;
                    OptionQuoteGrid.Cols[i].Style = OptionQuoteGrid.Styles["stk"];
                    OptionQuoteGrid.Cols[i].StyleFixed = OptionQuoteGrid.Styles["stk"];
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "I.V";
                    OptionQuoteGrid.Cols[i].Name = "P_Vol";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 40;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    // The put Greek headers use light blue, matching the put columns of the other
                    // layouts, so switching views keeps the same side coloring.
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "Delta";
                    OptionQuoteGrid.Cols[i].Name = "P_Delta";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 42;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "Gamma";
                    OptionQuoteGrid.Cols[i].Name = "P_Gamma";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 40;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "Theta";
                    OptionQuoteGrid.Cols[i].Name = "P_Theta";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 40;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "Vega";
                    OptionQuoteGrid.Cols[i].Name = "P_Vega";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 40;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "Rho";
                    OptionQuoteGrid.Cols[i].Name = "P_Rho";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 40;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    // This layout hides only the two volume columns. No reference, topmost or
                    // bottommost price columns are created, so none of those names can be found in
                    // the grid while this view is shown.
                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "成交量";
                    OptionQuoteGrid.Cols[i].Name = "C_CumVolume";
                    OptionQuoteGrid.Cols[i].DataType = typeof(int);
                    OptionQuoteGrid.Cols[i].Visible = false;
                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "成交量";
                    OptionQuoteGrid.Cols[i].Name = "P_CumVolume";
                    OptionQuoteGrid.Cols[i].DataType = typeof(int);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    // Here the assignment runs only once: i goes from 14 to 15 and Count is set to
                    // 15, which it already equals. Unlike the other two layouts, no extra trailing
                    // column is added.
                    OptionQuoteGrid.Cols.Count = (i = i + 1);       //把格子數加足

                    //設定基本資訊內容
                    col_StrikePrice = -1;
                    // Every cached index is -1 in this layout, including col_StrikePrice, even
                    // though StrikePrice sits at index 6. Code that compares a column against
                    // these fields therefore matches none of them while the Greeks view is shown.
                    col_C_BidPrice = -1;
                    col_C_AskPrice = -1;
                    col_C_Price = -1;
                    col_C_Diff = -1;
                    col_P_BidPrice = -1;
                    col_P_AskPrice = -1;
                    col_P_Price = -1;
                    col_P_Diff = -1;
                    break;
                // The open-interest view shows, for each side, open interest, volume, change, last
                // price and theoretical price. The strike sits at index 5 and the put block at 6
                // to 10. Volume is a visible column here, unlike in the other two layouts.
                case "2":
                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "未平倉";
                    OptionQuoteGrid.Cols[i].Name = "C_OpenIntr";
                    OptionQuoteGrid.Cols[i].DataType = typeof(int);
                    // Format "###0" prints whole numbers with no grouping separator, so 12345
                    // shows as 12345; the final 0 placeholder makes zero show as 0 rather than
                    // blank.
                    OptionQuoteGrid.Cols[i].Format = "###0";
                    OptionQuoteGrid.Cols[i].Width = 48;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "成交量";
                    OptionQuoteGrid.Cols[i].Name = "C_CumVolume";
                    OptionQuoteGrid.Cols[i].DataType = typeof(int);
                    OptionQuoteGrid.Cols[i].Format = "###0";
                    OptionQuoteGrid.Cols[i].Width = 48;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    // The change column keeps the same float type and two-decimal format it has in
                    // the price view.
                    OptionQuoteGrid.Cols[i].Caption = "漲跌";
                    OptionQuoteGrid.Cols[i].Name = "C_Diff";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 50;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "成交價";
                    // In this layout the last-price columns are 50 wide, compared with 48 in the
                    // price view.
                    OptionQuoteGrid.Cols[i].Name = "C_Price";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 50;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "理論價";
                    OptionQuoteGrid.Cols[i].Name = "C_TheoyPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    // The theoretical price columns are 46 wide here, compared with 48 in the
                    // price view.
                    OptionQuoteGrid.Cols[i].Width = 46;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "履約價";
                    // The strike column is configured exactly as in the price view and again takes
                    // the shared stk style for both data and header cells.
                    OptionQuoteGrid.Cols[i].Name = "StrikePrice";
                    OptionQuoteGrid.Cols[i].Format = "0";
                    OptionQuoteGrid.Cols[i].Width = 50;
                    OptionQuoteGrid.Cols[i].Style = OptionQuoteGrid.Styles["stk"];
                    OptionQuoteGrid.Cols[i].StyleFixed = OptionQuoteGrid.Styles["stk"];
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;

                    //第二面
                    OptionQuoteGrid.Cols.Add(); i++;
                    // The put block repeats the call block's order (open interest, volume, change,
                    // last, theoretical) with light blue headers.
                    OptionQuoteGrid.Cols[i].Caption = "未平倉";
                    OptionQuoteGrid.Cols[i].Name = "P_OpenIntr";
                    OptionQuoteGrid.Cols[i].DataType = typeof(int);
                    OptionQuoteGrid.Cols[i].Format = "###0";
                    OptionQuoteGrid.Cols[i].Width = 48;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "成交量";
                    OptionQuoteGrid.Cols[i].Name = "P_CumVolume";
                    OptionQuoteGrid.Cols[i].DataType = typeof(int);
                    OptionQuoteGrid.Cols[i].Format = "###0";
                    OptionQuoteGrid.Cols[i].Width = 48;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "漲跌";
                    OptionQuoteGrid.Cols[i].Name = "P_Diff";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 50;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "成交價";
                    OptionQuoteGrid.Cols[i].Name = "P_Price";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 50;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "理論價";
                    OptionQuoteGrid.Cols[i].Name = "P_TheoyPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(float);
                    OptionQuoteGrid.Cols[i].Format = "0.00";
                    OptionQuoteGrid.Cols[i].Width = 46;
                    OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                    OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

                    OptionQuoteGrid.Cols.Add(); i++;
                    // The six hidden columns hold reference, topmost and bottommost prices for
                    // both sides. Volume is not among them because it is already a visible column
                    // in this layout.
                    OptionQuoteGrid.Cols[i].Caption = "昨收價";
                    OptionQuoteGrid.Cols[i].Name = "C_ReferencePrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "C_TopmostPrice";
                    OptionQuoteGrid.Cols[i].Name = "C_TopmostPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "C_ButtommostPrice";
                    OptionQuoteGrid.Cols[i].Name = "C_ButtommostPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "昨收價";
                    OptionQuoteGrid.Cols[i].Name = "P_ReferencePrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "P_TopmostPrice";
                    OptionQuoteGrid.Cols[i].Name = "P_TopmostPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    OptionQuoteGrid.Cols.Add(); i++;
                    OptionQuoteGrid.Cols[i].Caption = "P_ButtommostPrice";
                    OptionQuoteGrid.Cols[i].Name = "P_ButtommostPrice";
                    OptionQuoteGrid.Cols[i].DataType = typeof(double);
                    OptionQuoteGrid.Cols[i].Visible = false;

                    // After the last Add, i is 16 and Count is 17. The pair of assignments leaves
                    // Count at 18 and i at 18, adding one unnamed column at the end, as in the
                    // price view.
                    OptionQuoteGrid.Cols.Count = (i = i + 1); OptionQuoteGrid.Cols.Count = (i = i + 1);       //把格子數加足

                    //設定基本資訊內容
                    col_StrikePrice = OptionQuoteGrid.Cols["StrikePrice"].Index;
                    // This layout has no bid or ask columns, so those four indexes are -1. The
                    // rest resolve to: strike 5; call change 2, last 3; put change 8, last 9.
                    col_C_BidPrice = -1;
                    col_C_AskPrice = -1;
                    col_C_Price = OptionQuoteGrid.Cols["C_Price"].Index;
                    col_C_Diff = OptionQuoteGrid.Cols["C_Diff"].Index;
                    col_P_BidPrice = -1;
                    col_P_AskPrice = -1;
                    col_P_Price = OptionQuoteGrid.Cols["P_Price"].Index;
                    col_P_Diff = OptionQuoteGrid.Cols["P_Diff"].Index;
                    break;
            }
            
            // Once DrawMode is set to OwnerDraw here, this check fails on every later call. The
            // handler is therefore subscribed only once, whereas subscribing on each rebuild would
            // run it several times for the same cell.
            if (OptionQuoteGrid.DrawMode == DrawModeEnum.Normal)
            {
                // In OwnerDraw mode the grid raises OwnerDrawCell as it paints cells, which lets
                // the handler change how each cell looks.
                OptionQuoteGrid.DrawMode = DrawModeEnum.OwnerDraw;
                OptionQuoteGrid.OwnerDrawCell += new OwnerDrawCellEventHandler(OptionQuoteGrid_OwnerDrawCell);
            }
        }
    }
}
