/*
 * Sets up a C1FlexGrid as a quote board and decides how its data cells are painted.
 * BindingQuoteGrid registers two limit-price styles, appends and configures the named columns, and
 * sets the background and text colours. It then passes the grid to TChangeStyleForm, switches the
 * grid to owner drawing and attaches QuoteGrid_OwnerDrawCell. The draw handler reads other cells
 * of the same row by column name, so it depends on names given during binding such as Price,
 * CumVolume, ReferencePrice, TopmostPrice and ButtommostPrice. The static ForeColor set during
 * binding is shared with the handler, and ColoredStyle supplies derived styles for rising and
 * falling values.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// Has only static members; ForeColor is the only state kept between calls.
    /// </summary>
    class QuoteGrid
    {
        /// <summary>
        /// Neutral text colour used for placeholder and unchanged cells. BindingQuoteGrid
        /// overwrites it, and because it is static, the grid bound last sets it for every grid
        /// drawn by this handler.
        /// </summary>
        static Color ForeColor = Color.Black;
        /// <summary>
        /// Expects a grid with no columns yet. The index starts at -1 and rises by one after each
        /// Cols.Add, so each block configures index 0, 1, 2 and so on, in the order the columns are
        /// appended. The Name set in each block is the key the draw handler uses to look up values,
        /// so renaming a column breaks those lookups.
        /// </summary>
        internal static void BindingQuoteGrid(C1.Win.C1FlexGrid.C1FlexGrid gridQuote)
        {
            // Both styles are registered by name before any column uses them, because the
            // TopmostPrice and ButtommostPrice columns and the draw handler fetch them from
            // gridQuote.Styles by these exact names.
            CellStyle red = gridQuote.Styles.Add("TopPrc");
            red.ForeColor = Color.White;
            red.BackColor = ColorSetting.Instance.ColorTopPrc;
            CellStyle green = gridQuote.Styles.Add("BtmPrc");
            green.ForeColor = Color.White;
            green.BackColor = ColorSetting.Instance.ColorBtmPrc;

            int _idxCol = -1;
            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "代號";
            gridQuote.Cols[_idxCol].Name = "Symbol";
            gridQuote.Cols[_idxCol].Width = 50;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.CenterCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.Yellow;
            gridQuote.Cols[_idxCol].Style.BackColor = ColorSetting.Instance.ColorTextBackground;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "商　品　代　號";
            gridQuote.Cols[_idxCol].Name = "Name";
            gridQuote.Cols[_idxCol].Width = 100;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.CenterCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.Yellow;
            gridQuote.Cols[_idxCol].Style.BackColor = ColorSetting.Instance.ColorTextBackground;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "成交價";
            gridQuote.Cols[_idxCol].Name = "Price";
            gridQuote.Cols[_idxCol].DataType = typeof(decimal);
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "漲跌";
            gridQuote.Cols[_idxCol].Name = "Diff";
            gridQuote.Cols[_idxCol].DataType = typeof(decimal);
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "漲跌幅";
            gridQuote.Cols[_idxCol].Name = "DiffPer";
            gridQuote.Cols[_idxCol].DataType = typeof(float);
            // DiffPer is a float shown with two decimals, so 1.234 appears as "1.23". The draw
            // handler later adds an arrow and a percent sign to this text.
            gridQuote.Cols[_idxCol].Format = "0.00";
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "單量";
            gridQuote.Cols[_idxCol].Name = "Volume";
            gridQuote.Cols[_idxCol].DataType = typeof(int);
            gridQuote.Cols[_idxCol].Width = 40;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "成交量";
            gridQuote.Cols[_idxCol].Name = "CumVolume";
            gridQuote.Cols[_idxCol].DataType = typeof(int);
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "買量";
            gridQuote.Cols[_idxCol].Name = "BidSize";
            gridQuote.Cols[_idxCol].DataType = typeof(int);
            gridQuote.Cols[_idxCol].Width = 40;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
			gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;
            // Each of the four bid and ask columns takes its cell background from a per-user side
            // setting. 'B' picks ColorBC, 'S' picks ColorSC, and any other value leaves the
            // column's default background.
            if (Global.PersonalSetting.BidSzOrderSide == 'B') gridQuote.Cols[_idxCol].Style.BackColor = ColorSetting.Instance.ColorBC;
            else if (Global.PersonalSetting.BidSzOrderSide == 'S') gridQuote.Cols[_idxCol].Style.BackColor = ColorSetting.Instance.ColorSC;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "委買價";
            gridQuote.Cols[_idxCol].Name = "BidPrice";
            gridQuote.Cols[_idxCol].DataType = typeof(decimal);
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
			gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;
            if (Global.PersonalSetting.BidPriceOrderSide == 'B') gridQuote.Cols[_idxCol].Style.BackColor = ColorSetting.Instance.ColorBC;
            else if (Global.PersonalSetting.BidPriceOrderSide == 'S') gridQuote.Cols[_idxCol].Style.BackColor = ColorSetting.Instance.ColorSC;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "委賣價";
            gridQuote.Cols[_idxCol].Name = "AskPrice";
            gridQuote.Cols[_idxCol].DataType = typeof(decimal);
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
			gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;
            if (Global.PersonalSetting.AskPriceOrderSide == 'B') gridQuote.Cols[_idxCol].Style.BackColor = ColorSetting.Instance.ColorBC;
            else if (Global.PersonalSetting.AskPriceOrderSide == 'S') gridQuote.Cols[_idxCol].Style.BackColor = ColorSetting.Instance.ColorSC;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "賣量";
            gridQuote.Cols[_idxCol].Name = "AskSize";
            gridQuote.Cols[_idxCol].DataType = typeof(int);
            gridQuote.Cols[_idxCol].Width = 40;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
			gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;
            if (Global.PersonalSetting.AskSzOrderSide == 'B') gridQuote.Cols[_idxCol].Style.BackColor = ColorSetting.Instance.ColorBC;
            else if (Global.PersonalSetting.AskSzOrderSide == 'S') gridQuote.Cols[_idxCol].Style.BackColor = ColorSetting.Instance.ColorSC;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "漲停價";
            gridQuote.Cols[_idxCol].Name = "TopmostPrice";
            gridQuote.Cols[_idxCol].DataType = typeof(decimal);
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
			gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;
            // Assigning the shared "TopPrc" style replaces the column's whole data style, so these
            // cells show white text on ColorTopPrc instead of the text background. ButtommostPrice
            // is handled the same way with "BtmPrc".
            gridQuote.Cols[_idxCol].Style = gridQuote.Styles["TopPrc"];

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "跌停價";
            gridQuote.Cols[_idxCol].Name = "ButtommostPrice";
            gridQuote.Cols[_idxCol].DataType = typeof(decimal);
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
			gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;
            gridQuote.Cols[_idxCol].Style = gridQuote.Styles["BtmPrc"];

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "開盤價";
            gridQuote.Cols[_idxCol].Name = "OpenPrice";
            gridQuote.Cols[_idxCol].DataType = typeof(decimal);
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
			gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "最高價";
            gridQuote.Cols[_idxCol].Name = "HighestPrice";
            gridQuote.Cols[_idxCol].DataType = typeof(decimal);
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
			gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "最低價";
            gridQuote.Cols[_idxCol].Name = "LowestPrice";
            gridQuote.Cols[_idxCol].DataType = typeof(decimal);
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
			gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "參考價";
            gridQuote.Cols[_idxCol].Name = "ReferencePrice";
            gridQuote.Cols[_idxCol].DataType = typeof(decimal);
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
			gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "昨價";
            gridQuote.Cols[_idxCol].Name = "PreviousPrice";
            gridQuote.Cols[_idxCol].DataType = typeof(decimal);
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
			gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "昨量";
            gridQuote.Cols[_idxCol].Name = "PreviousVolume";
            gridQuote.Cols[_idxCol].DataType = typeof(int);
            gridQuote.Cols[_idxCol].Width = 65;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
			gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "股本/未平倉";
            gridQuote.Cols[_idxCol].Name = "OpenInterest";
            gridQuote.Cols[_idxCol].DataType = typeof(int);
            gridQuote.Cols[_idxCol].Width = 70;
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
			gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;

            gridQuote.Cols.Add();
            _idxCol++;
            gridQuote.Cols[_idxCol].Caption = "時間";
            gridQuote.Cols[_idxCol].Name = "Time";
            gridQuote.Cols[_idxCol].Width = 85;
            gridQuote.Cols[_idxCol].DataType = typeof(DateTime);
            // Time cells hold DateTime values but show only hours, minutes and seconds, for
            // example 09:05:07.
            gridQuote.Cols[_idxCol].Format = "HH:mm:ss";
            gridQuote.Cols[_idxCol].TextAlign = TextAlignEnum.RightCenter;
            gridQuote.Cols[_idxCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridQuote.Cols[_idxCol].StyleFixed.BackColor = Color.LightBlue;
            gridQuote.Cols[_idxCol].Style.BackColor = ColorSetting.Instance.ColorTextBackground;
            // After the last block the index points at the Time column, which is 20 for the 21st
            // column. It is raised once more so it becomes a count, and setting Cols.Count to 21
            // keeps exactly the columns configured above.
            _idxCol++;
            gridQuote.Cols.Count = _idxCol;

            gridQuote.Styles["Normal"].BackColor = ColorSetting.Instance.ColorTextBackground;
            // The colour from lib.ContrastColor is stored in ForeColor as well as on the Normal
            // style, because the draw handler resets placeholder and unchanged cells to this
            // value.
            ForeColor = lib.ContrastColor(ColorSetting.Instance.ColorTextBackground);
            gridQuote.Styles["Normal"].ForeColor = ForeColor;
            //帶出使用者設定過的格式
			TChangeStyleForm oChgStyle = new TChangeStyleForm(gridQuote, false);
            oChgStyle.ModifyField();
            // C1FlexGrid raises OwnerDrawCell only when DrawMode is OwnerDraw, so this setting is
            // what makes the handler below run.
            gridQuote.DrawMode = DrawModeEnum.OwnerDraw;

            // Each call adds one more subscription, so binding the same grid twice runs the
            // handler twice for every cell.
            gridQuote.OwnerDrawCell += QuoteGrid_OwnerDrawCell;   
        }

        /// <summary>
        /// Changes only the text and style used for the current draw and never the stored cell
        /// values. Other values in the row are read by name, for example _gridQuote[e.Row,
        /// "ReferencePrice"]. Columns outside the switch, such as Symbol, Time and ReferencePrice,
        /// are drawn as they are.
        /// </summary>
        internal static void QuoteGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            C1FlexGrid _gridQuote = (C1FlexGrid)sender;
            // Fixed rows hold the captions. They keep their normal drawing, because converting a
            // caption string to a number below would throw.
            if (e.Row < _gridQuote.Rows.Fixed) return;

            switch (_gridQuote.Cols[e.Col].Name)
            {
                case "Volume":
                case "CumVolume":
                case "PreviousVolume":
                case "BidSize":
                case "AskSize":
                    // A value of 0 is drawn as "--" instead of 0, and a null cell also converts to
                    // 0 and gets the same placeholder. Columns in this group leave the switch
                    // here, so none of the price colouring below applies to them.
                    if (Convert.ToInt32(_gridQuote[e.Row, _gridQuote.Cols[e.Col].Name]) == 0)
                        e.Text = "--"; 
                    break;
                // These checks run in a fixed order, and each one ends the draw with "--" in the
                // neutral colour. Infinity or NaN is tested first through double, because
                // converting either value to decimal throws an OverflowException. Zero is tested
                // next, then a row with no cumulative volume. Only a value that passes all three
                // checks is compared with ReferencePrice.
                case "Price":
                case "Diff":
                case "DiffPer":
                case "BidPrice":
                case "AskPrice":
                case "HighestPrice":
                case "LowestPrice":
                case "OpenPrice":
                    //判斷是否為三盤前PRICE，給予無限大及NAN值
                    if (Double.IsInfinity(Convert.ToDouble(_gridQuote[e.Row, _gridQuote.Cols[e.Col].Name])) || Double.IsNaN(Convert.ToDouble(_gridQuote[e.Row, _gridQuote.Cols[e.Col].Name])))
                    {
                        e.Text = "--";
                        e.Style.ForeColor = ForeColor; ;
                        break;
                    }
                    else if (Convert.ToDecimal(_gridQuote[e.Row, _gridQuote.Cols[e.Col].Name]) == 0)
                    {
                        // A price of exactly 0 gets the placeholder instead of being shown as a
                        // number.
                        e.Text = "--";
                        e.Style.ForeColor = ForeColor;
                        break;
                    }
                    else if (Convert.ToDecimal(_gridQuote[e.Row, "CumVolume"]) == 0 && _gridQuote.Cols[e.Col].Name != "BidPrice" && _gridQuote.Cols[e.Col].Name != "AskPrice" && _gridQuote.Cols[e.Col].Name != "BidSize" && _gridQuote.Cols[e.Col].Name != "AskSize")
                    {
                        // While CumVolume is 0, the row shows "--" for Price, Diff, DiffPer,
                        // OpenPrice, HighestPrice and LowestPrice. BidPrice and AskPrice still
                        // show their numbers.
                        e.Text = "--";
                        e.Style.ForeColor = ForeColor;
                        break;
                    }
                    //判斷是否漲跌, 以給予不同顏色和符號
                    decimal dCurrent;
                    // Diff and DiffPer hold a change, not a price, so their colour is decided by
                    // the row's Price. Every other column that reaches this point is compared
                    // using its own value.
                    if (_gridQuote.Cols[e.Col].Name == "Volume" || _gridQuote.Cols[e.Col].Name == "Diff" || _gridQuote.Cols[e.Col].Name == "DiffPer")
                        //跟"現價"相比
                        dCurrent = Convert.ToDecimal(_gridQuote[e.Row, "Price"]);
                    else if (_gridQuote.Cols[e.Col].Name == "BidSize")
                        //跟"委買一"相比
                        dCurrent = Convert.ToDecimal(_gridQuote[e.Row, "BidPrice"]);
                    else if (_gridQuote.Cols[e.Col].Name == "AskSize")
                        //跟"委賣一"相比
                        dCurrent = Convert.ToDecimal(_gridQuote[e.Row, "AskPrice"]);
                    else
                        dCurrent = Convert.ToDecimal(_gridQuote[e.Row, _gridQuote.Cols[e.Col].Name]);

                    // Example with ReferencePrice 100: a value of 103 takes the rising branch, 97
                    // takes the falling branch, and exactly 100 takes the unchanged branch.
                    if (dCurrent > Convert.ToDecimal(_gridQuote[e.Row, "ReferencePrice"]))
                    {
                        //若現價為漲停且有漲停價，則給予固定的顏色
                        //價格 >= 漲停價 則用固定顏色
                        if (dCurrent >= Convert.ToDecimal(_gridQuote[e.Row, "TopmostPrice"]) && Convert.ToDecimal(_gridQuote[e.Row, "TopmostPrice"]) != 0)
                            e.Style = _gridQuote.Styles["TopPrc"];
                        else
                        {
                            // Below the limit, or when TopmostPrice is 0 and so counts as absent,
                            // the cell gets a "_Rising" copy of its current style coloured
                            // ColorRising. With ReferencePrice 100 and TopmostPrice 110, a Price
                            // of 105 is drawn in ColorRising, while 110 or more gets the shared
                            // "TopPrc" style.
                            e.Style = ColoredStyle(_gridQuote, e.Style, "_Rising", ColorSetting.Instance.ColorRising);
                        }

                        // Only the change columns get an up arrow: Diff "2.5" becomes "▲2.5" and
                        // DiffPer "1.23" becomes "▲1.23%". The other columns keep their text and
                        // differ only in colour.
                        if (_gridQuote.Cols[e.Col].Name == "Diff")
                            e.Text = "▲" + e.Text;
                        else if (_gridQuote.Cols[e.Col].Name == "DiffPer")
                            e.Text = "▲" + e.Text + "%";
                    }
                    else if (dCurrent < Convert.ToDecimal(_gridQuote[e.Row, "ReferencePrice"]))
                    {
                        //若現價為跌停 則給予固定的顏色
                        //價格 <= 跌停價 則用固定的顏色
                        if (dCurrent <= Convert.ToDecimal(_gridQuote[e.Row, "ButtommostPrice"]) && Convert.ToDecimal(_gridQuote[e.Row, "ButtommostPrice"]) != 0)
                            e.Style = _gridQuote.Styles["BtmPrc"];
                        else
                        {
                            // Mirrors the rising case. At or below a non-zero ButtommostPrice the
                            // shared "BtmPrc" style is used; otherwise a "_Decline" copy in
                            // ColorDecline is used. With ReferencePrice 100 and ButtommostPrice
                            // 90, a Price of 95 gets ColorDecline, while 90 or 88 gets "BtmPrc".
                            e.Style = ColoredStyle(_gridQuote, e.Style, "_Decline", ColorSetting.Instance.ColorDecline);
                        }

                        // The minus sign is removed because the down arrow already shows the
                        // direction, so Diff "-2.5" is drawn as "▼2.5" and DiffPer "-1.23" as
                        // "▼1.23%".
                        if (_gridQuote.Cols[e.Col].Name == "Diff")
                            e.Text = "▼" + e.Text.Replace("-", "");
                        else if (_gridQuote.Cols[e.Col].Name == "DiffPer")
                            e.Text = "▼" + e.Text.Replace("-", "") + "%";
                    }
                    else
                    {
                        // A value equal to ReferencePrice gets no arrow, and its text takes the
                        // neutral colour set during binding.
                        e.Style.ForeColor = ForeColor;
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns a named copy of the given style with the given text colour, so the shared style
        /// itself keeps its own colour.
        /// </summary>
        private static CellStyle ColoredStyle(C1FlexGrid grid, CellStyle baseStyle, string suffix, Color foreColor)
        {
            // Each base style gets one derived style per suffix. For example, a base named
            // "Normal" yields "Normal_Rising" and "Normal_Decline", so repeated draws reuse these
            // styles instead of adding a new one for every cell.
            string name = baseStyle.Name + suffix;
            // A style created with a base style starts from the base's settings, such as back
            // colour and alignment, so only the text colour differs from the cell's usual look.
            CellStyle s = grid.Styles.Contains(name) ? grid.Styles[name] : grid.Styles.Add(name, baseStyle);
            // The text colour is written on every call, so a style that already exists still
            // follows the current ColorRising or ColorDecline setting.
            s.ForeColor = foreColor;
            return s;
        }
    }
}
