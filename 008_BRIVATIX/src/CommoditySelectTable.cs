/*
 * A user control for picking a foreign futures or option contract. On load it builds one radio
 * button per exchange name, binds a futures grid and an option grid to global quote tables, and
 * filters the option grid for the first commodity tab. Checking an exchange stores its id list in
 * Exchange, refilters the futures grid and rebuilds the option commodity tabs, hiding the option
 * page when none apply. Clicking a filled cell raises CommodxClick with the cell's symbol, unless
 * cross-futures mode is on, in which case a futures click fills the cross-month boxes of
 * crossFuturesSelect1 instead.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    public partial class CommoditySelectTable : UserControl
    {
        public CommoditySelectTable()
        {
            InitializeComponent();  
        }

        /// <summary>
        /// Raised with the symbol part of a clicked cell and an integer: the cell's own index for
        /// futures, the fixed value 18 for options.
        /// </summary>
        public event BRIVATIX.ReturnValue CommodxClick;
        /// <summary>
        /// Quoted id list for the checked exchange, spliced into an IN filter; merged exchanges
        /// give a value like A','B so the filter reads exchange in ('A','B').
        /// </summary>
        public string Exchange = "";
        /// <summary>
        /// Set by lib.ForeignSymbolSplit from the clicked futures symbol, as is MaturityYearMonth.
        /// </summary>
        public string Commodity = "";
        public string MaturityYearMonth = "";
        /// <summary>
        /// Stays null until ShowOptionGrid first runs, which tabOP_SelectedIndexChanged uses to
        /// skip work during the first exchange selection.
        /// </summary>
        DataView DvOption;

        public List<RadioButton> RadioButtonExchangeList = new List<RadioButton>();
        /// <summary>
        /// Keeps both main tab pages so the option page can be taken off tabControl and put back
        /// later.
        /// </summary>
        public List<TabPage> PageList = new List<TabPage>();


        private void ForeignCommoditySelectTable_Load(object sender, EventArgs e)
        {
            // Global data is not available in the designer, so building stops here.
            if (this.DesignMode == true) { return; }
            if (Global.UseForeignCrossFuture) {
                panel1.Visible = true;
            } 
            gridFuture.OwnerDrawCell += new OwnerDrawCellEventHandler(gridFuture_OwnerDrawCell);
            gridOption.OwnerDrawCell += new OwnerDrawCellEventHandler(gridOption_OwnerDrawCell);

            // These must be captured before ShowExList, because checking the first radio button
            // runs MakeTabOPTP, which reads PageList[1].
            PageList.Add(tabControl.TabPages[0]);
            PageList.Add(tabControl.TabPages[1]);

            // Checking the first button inside ShowExList already binds the futures grid and
            // builds option tabs; the calls below then bind the option grid and filter it for the
            // selected tab.
            ShowExList();
            ShowFuturesGrid();
            ShowOptionGrid();
            tabOP_SelectedIndexChanged(null, null);
        }

        #region Exchange List
        /// <summary>
        /// Exchanges with the same display name share one button whose Tag collects all of their
        /// ids.
        /// </summary>
        private void ShowExList()
        {
            DataTable dt = Global.DtExchange;

            Graphics G = CreateGraphics();
            flpExchangeList.Controls.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                RadioButton rb = new RadioButton();
                rb.CheckedChanged +=new EventHandler(rb_CheckedChanged);
                rb.Text = dt.Rows[i]["exchange_name"].ToString();
                rb.Tag = dt.Rows[i]["exchange_id"].ToString();
                // Width is the measured text width plus a fixed 19-pixel allowance.
                rb.Width = (int)G.MeasureString(rb.Text, rb.Font).Width + 19;

                for (int j = 0; j < flpExchangeList.Controls.Count; j++)
                {
                    if (flpExchangeList.Controls[j].Text == rb.Text)
                    {
                        // A repeated name extends the existing button's Tag instead of adding a
                        // button; for ids X then Y, the Tag becomes X','Y.
                        flpExchangeList.Controls[j].Tag += "','" + rb.Tag;
                        rb = null;
                        break;
                    }
                }
                if (rb != null) { flpExchangeList.Controls.Add(rb); }
                // Checking the first button fires rb_CheckedChanged at once, so Exchange is set
                // and the grids are filled before this loop ends.
                if (i == 0) { rb.Checked = true; }

                RadioButtonExchangeList.Add(rb);
            }
        } // ShowExchangeList
        #endregion

        #region Futures Grid
        /// <summary>
        /// Rebinds the futures grid to the symbols of the current Exchange, one row per commodity
        /// and one column per month, sorted by commodity.
        /// </summary>
        private void ShowFuturesGrid()
        {
            DataTable dt = Global.DtForeignQuoteSymbolFutures;
            // Rows whose commodity is one of the listed codes are left out of the grid.
            DataView dv = new DataView(dt, "exchange in ('" + Exchange + "') and commodity <> 'UT' and commodity <> 'UXO' and commodity <> 'UX1' and commodity <> 'UX2' and commodity <> 'UX4' and commodity <> 'UX5'", "commodity", DataViewRowState.CurrentRows);

            gridFuture.SetDataBinding(dv, "");

            // Two fixed rows form a split header: the first four characters of a month column name
            // go in row 0 and the rest in row 1.
            gridFuture.Rows.Fixed = 2;
            if (dv.Count > 0)
            {
                gridFuture.Cols[0].AllowMerging = gridFuture.Cols[1].AllowMerging = gridFuture.Cols[2].AllowMerging = true;
                gridFuture.Rows[0].AllowMerging = gridFuture.Rows[1].AllowMerging = gridFuture.Rows[2].AllowMerging = true;
            }

            C1.Win.C1FlexGrid.CellStyle cs;

            cs = gridFuture.Styles.Add("Selected");
            cs.BackColor = Color.LightCoral;

            cs = gridFuture.Styles.Add("LastMonth");
            cs.BackColor = Color.Pink;

            cs = gridFuture.Styles.Add("Commodity");
            cs.Font = new Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            Column c;

            c = gridFuture.Cols["exchange"];
            c.Visible = false;

            c = gridFuture.Cols["display"];
            c.Caption = "商品";
            c[1] = "商品";
            c.Width = 120;
            c.TextAlign = TextAlignEnum.LeftCenter;
            c.TextAlignFixed = TextAlignEnum.CenterCenter;
            c.StyleFixed.BackColor = Color.LightBlue;

            c = gridFuture.Cols["commodity"];
            c.Visible = false;

            // The first three table columns are skipped; every later column is treated as a month
            // column and gets a narrow centred layout.
            for (int i = 3; i < dt.Columns.Count; i++)
            {
                c = gridFuture.Cols[dt.Columns[i].ColumnName];
                // The last month column is 27 pixels wide, the others 21.
                if (i == dt.Columns.Count - 1)
                    c.Width = 27; //最後一個月份
                else
                    c.Width = 21;
                c.TextAlign = TextAlignEnum.CenterCenter;
                c.TextAlignFixed = TextAlignEnum.CenterCenter;
                c.StyleFixed.BackColor = Color.Yellow;
                // For a column named 202406 this gives 2024 in row 0 and 06 in row 1.
                c[0] = dt.Columns[i].ColumnName.Substring(0, 4);
                c[1] = dt.Columns[i].ColumnName.Substring(4);
            }


        } // ShowFuturesGrid
        #endregion

        #region Option grid
        /// <summary>
        /// Rebuilds the option grid with call month columns, the strike column in the middle and
        /// put month columns, each headed by a year (row 0) and a month (row 1).
        /// </summary>
        private void ShowOptionGrid()
        {
            int month = DateTime.Now.Month;
            int year = DateTime.Now.Year;

            // Recreated on every call, so any earlier RowFilter is lost;
            // tabOP_SelectedIndexChanged sets the filter again afterwards.
            DvOption = new DataView(Global.Ds.Tables["ForeignQuoteSymbolOption"], "", "StrikePrice asc", DataViewRowState.CurrentRows);
            gridOption.SetDataBinding(DvOption, "");
            gridOption.Rows.Fixed = 2;


            // Each guard keeps an index from going past Rows.Count when the table has few rows.
            if (gridOption.Rows.Count > 0) { gridOption.Rows[0].AllowMerging = true; }
            if (gridOption.Rows.Count > 1) { gridOption.Rows[1].AllowMerging = true; }
            if (gridOption.Rows.Count > 2) { gridOption.Rows[2].AllowMerging = true; }

            C1.Win.C1FlexGrid.CellStyle cs1 = gridOption.Styles.Add("stk");
            cs1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            cs1.Format = "###0.###";
            cs1.ForeColor = System.Drawing.Color.Black;
            cs1.BackColor = System.Drawing.Color.PapayaWhip;

            cs1 = gridOption.Styles.Add("Selected");
            cs1.BackColor = Color.LightCoral;

            cs1 = gridOption.Styles.Add("LastMonth");
            cs1.BackColor = Color.Pink;

            int colIdx = -1;
            // Call month numbers are pushed in column order so that popping visits them from the
            // last column back to the first.
            Stack<int> months = new Stack<int>();

            foreach (DataColumn dc in Global.Ds.Tables["ForeignQuoteSymbolOption"].Columns)
            {
                int monthVal;
                if (dc.ColumnName != "Com" && dc.ColumnName != "StrikePrice" &&
                    dc.ColumnName.StartsWith("C") && int.TryParse(dc.ColumnName.Substring(1), out monthVal))
                {
                    months.Push(monthVal);
                }
            }

            int currMonth = month;
            int currYear = year;

            // Adds one to the year each time a popped month is lower than the month before it;
            // with a single column C3 in month 8 of 2024, the year becomes 2025.
            while (months.Count > 0)
            {
                int popped = months.Pop();
                if (popped < currMonth) currYear++;
                currMonth = popped;
            }
            currMonth = 13;
            // The forward pass starts from the year found above and subtracts one each time a
            // month is higher than the previous one, so a lone C3 column is headed 2025 / 3.
            foreach (DataColumn dc in Global.Ds.Tables["ForeignQuoteSymbolOption"].Columns)
            {
                int monthVal;
                if (dc.ColumnName != "Com" && dc.ColumnName != "StrikePrice" &&
                    dc.ColumnName.StartsWith("C") && int.TryParse(dc.ColumnName.Substring(1), out monthVal))
                {
                    gridOption.Cols.Add();
                    ++colIdx;
                    gridOption.Cols[colIdx].Caption = currMonth.ToString();
                    gridOption.Cols[colIdx].Name = dc.ColumnName;
                    gridOption.Cols[colIdx].TextAlignFixed = TextAlignEnum.CenterCenter; ;
                    gridOption.Cols[colIdx].StyleFixed.BackColor = Color.Pink;

                    if (monthVal > currMonth) currYear--;
                    currMonth = monthVal;
                    gridOption.Cols[colIdx][0] = currYear.ToString();
                    gridOption.Cols[colIdx][1] = currMonth.ToString();


                }
            }

            // The strike column sits between the call and put columns, with a fixed width of 45
            // and the stk format ###0.###, so 1234.5000 shows as 1234.5.
            gridOption.Cols.Add();
            ++colIdx;
            gridOption.Cols[colIdx].Caption = "履約價";
            gridOption.Cols[colIdx][1] = "履約價";
            gridOption.Cols[colIdx].Name = "StrikePrice";
            gridOption.Cols[colIdx].Width = 45;
            gridOption.Cols[colIdx].Style = gridOption.Styles["stk"];
            gridOption.Cols[colIdx].TextAlign = TextAlignEnum.CenterCenter; ;
            gridOption.Cols[colIdx].TextAlignFixed = TextAlignEnum.CenterCenter; ;
            gridOption.Cols[colIdx].StyleFixed.BackColor = Color.White;
            gridOption.Cols[colIdx].AllowMerging = true;
            // Put headers start from the current month and year and add one to the year when a
            // month is lower than the previous one; in month 8 of 2024, P9, P12, P3 read 2024/9,
            // 2024/12, 2025/3.
            currMonth = month;
            currYear = year;

            foreach (DataColumn dc in Global.Ds.Tables["ForeignQuoteSymbolOption"].Columns)
            {
                int monthVal;
                if (dc.ColumnName != "Com" && dc.ColumnName != "StrikePrice" &&
                    dc.ColumnName.StartsWith("P") && int.TryParse(dc.ColumnName.Substring(1), out monthVal))
                {
                    gridOption.Cols.Add();
                    ++colIdx;
                    gridOption.Cols[colIdx].Caption = dc.ColumnName.Substring(1);
                    gridOption.Cols[colIdx].Name = dc.ColumnName;
                    gridOption.Cols[colIdx].TextAlignFixed = TextAlignEnum.CenterCenter; ;
                    gridOption.Cols[colIdx].StyleFixed.BackColor = Color.LightBlue;

                    if (monthVal < currMonth) currYear++;
                    currMonth = monthVal;
                    gridOption.Cols[colIdx][0] = currYear.ToString();
                    gridOption.Cols[colIdx][1] = currMonth.ToString();

                }
            }

            // Cuts the column count back to the columns placed above.
            gridOption.Cols.Count = ++colIdx;
        }
        #endregion

        #region Options Filter
        /// <summary>
        /// Builds one vertical tab per option commodity of the current exchange, storing the
        /// commodity code in the tab's Tag.
        /// </summary>
        private void MakeTabOPTP()
        {  // 依 Exchange 篩選有的 CP
            
            tabOP.TabPages.Clear();

            DataTable dt = new DataTable();
            // Only the exact value CME yields rows; for any other Exchange the table stays empty
            // and no tabs are made.
            if (Exchange == "CME")
            {
                dt = new DataView(Global.DtForeignCommodityDistinct,
                    "exchange_id<>'EUREX' and Com<>'OTX' and Com<>'OTX1' and Com<>'OTX2' and Com<>'OTX4' and Com<>'OTX5' and CP<>'F'", 
                    "Display", DataViewRowState.CurrentRows).ToTable(true,
                    new string[] { "Com", "Display" });
            }

            foreach (DataRow dr in dt.Rows)
            {
                TabPage tp = new TabPage(dr["Display"].ToString());
                tp.Tag = dr["Com"];
                tabOP.TabPages.Add(tp);
            }

            // With tabs, the option page is put back into tabControl and the grid is filtered for
            // the first tab; without tabs, the page is detached so it is not shown.
            if (tabOP.TabCount > 0)
            {
                PageList[1].Parent = tabControl;
                tabOP_SelectedIndexChanged(null, null);
            }
            else
            {
                PageList[1].Parent = null;
            }
        }
        #endregion

        #region Grid Events

        /// <summary>
        /// Contract cells that hold a value are drawn as solid coloured blocks with the text
        /// blanked; display cells and empty cells get the bold Commodity style.
        /// </summary>
        void gridFuture_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Row < gridFuture.Rows.Fixed) { return; }

            if (gridFuture.Cols[e.Col].Name != "display" && gridFuture[e.Row, e.Col] != DBNull.Value)
            {
                e.Style = gridFuture.Styles["Selected"];
                e.Text = "";
            }
            else
                e.Style = gridFuture.Styles["Commodity"];   
        }

        /// <summary>
        /// Same blanking as the futures grid, but empty cells and the strike column keep their
        /// default style.
        /// </summary>
        void gridOption_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Row < gridOption.Rows.Fixed) { return; }

            if (gridOption.Cols[e.Col].Name != "StrikePrice" && gridOption[e.Row, e.Col] != DBNull.Value)
            {
                e.Style = gridOption.Styles["Selected"];
                e.Text = "";
            }
        }

        /// <summary>
        /// Only data rows beyond the first three columns with a value count; the cell text is the
        /// symbol and an index separated by a semicolon.
        /// </summary>
        private void gridFuture_Click(object sender, EventArgs e)
        {
            if (gridFuture.Row >= gridFuture.Rows.Fixed && gridFuture.Col > 2 &&
                gridFuture[gridFuture.Row, gridFuture.Col] != DBNull.Value)
            {
                if (CommodxClick != null)
                {
                    string[] strSymbol_ExEnCode = gridFuture[gridFuture.Row, gridFuture.Col].ToString().Split(';'); 
                    //左邊是 Symbol ;右邊是buff索引

                     //如果有啟動國外海外期交叉功能
                    string contract_name = "", yy_mm = "";
                    double l_staff_id = 0;
                    char c_ExType = '\0';
                    bool b_order_type = true;                           

                    // Commodity and MaturityYearMonth are updated by reference before either
                    // branch runs, so they reflect the last click even in cross mode.
                    lib.ForeignSymbolSplit( strSymbol_ExEnCode[0], ref Commodity, ref MaturityYearMonth );

                    lib.MonthDecode( strSymbol_ExEnCode[0], ref contract_name, ref yy_mm, ref l_staff_id, ref c_ExType, ref b_order_type);

                    // In cross mode the click fills the month boxes of crossFuturesSelect1 instead
                    // of raising the event.
                    if (Global.UseForeignCrossFuture && crossFuturesSelect1.chb_enable_cross.Checked)
                    {                
                        // Picking a different commodity clears the earlier cross settings.
                        if (crossFuturesSelect1.com != Commodity) { crossFuturesSelect1.clear_cross_setting(); }
                        crossFuturesSelect1.IsForeign = true;
                        crossFuturesSelect1.com = Commodity;
                        crossFuturesSelect1.lblComName.Text = crossFuturesSelect1.com;
                        // Removing before adding keeps the handler attached only once however many
                        // clicks arrive.
                        crossFuturesSelect1.CommodxClick -= CommodxClick;
                        crossFuturesSelect1.CommodxClick += CommodxClick;

                        if (string.IsNullOrEmpty(crossFuturesSelect1.tb_cross_month1.Text))
                        {
                            crossFuturesSelect1.tb_cross_month1.Text = yy_mm;
                        }
                        else if (yy_mm != crossFuturesSelect1.tb_cross_month1.Text)
                        {
                            int i1, i2;
                            // When both texts are integers, the smaller goes in the first box and
                            // the larger in the second: box 2409 plus click 2406 gives 2406 and
                            // 2409.
                            if (int.TryParse(crossFuturesSelect1.tb_cross_month1.Text, out i1) && int.TryParse(yy_mm, out i2))
                            {

                                crossFuturesSelect1.tb_cross_month1.Text = Math.Min(i1, i2).ToString();
                                crossFuturesSelect1.tb_cross_month2.Text = Math.Max(i1, i2).ToString();
                            }
                            else
                            {
                                crossFuturesSelect1.tb_cross_month2.Text = yy_mm;
                            }
                        }
                    }
                    else
                    {                
                        // The second part of the cell text is parsed as the integer argument.
                        CommodxClick.Invoke(strSymbol_ExEnCode[0],  Convert.ToInt32(strSymbol_ExEnCode[1])  );
                    }
                }//if fCommodxClick != null

            }//if
        }

        private void gridOption_Click(object sender, EventArgs e)
        {
            // The strike column is recognised by its row-0 caption, so clicks on strike prices are
            // ignored.
            if (gridOption.Row >= gridOption.Rows.Fixed &&
                gridOption.GetData(0, gridOption.Col).ToString() != "履約價" &&
                gridOption[gridOption.Row, gridOption.Col] != DBNull.Value)
            {
                if (CommodxClick != null)
                {
                    string[] strSymbol_ExEnCode = gridOption[gridOption.Row, gridOption.Col].ToString().Split(';');
                    //左邊是 Symbol ;右邊是buff索引
                    CommodxClick(strSymbol_ExEnCode[0], 18);
                }//if fCommodxClick != null
            }//if
        }

        /// <summary>
        /// Shows the commodity text as a tooltip over display cells and clears it elsewhere.
        /// </summary>
        private void gridFuture_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                HitTestInfo hti = gridFuture.HitTest(e.X, e.Y);

                // A column of -1 means the pointer is outside any column.
                if (hti.Column == -1) { return; }

                if (hti.Row >= gridFuture.Rows.Fixed && gridFuture.Cols[hti.Column].Name == "display")
                {
                    toolTip1.SetToolTip(gridFuture, gridFuture[hti.Row, hti.Column].ToString());
                }
                else
                {
                    toolTip1.SetToolTip(gridFuture, "");
                }

                // The grid highlights only with focus, so taking focus on hover makes the
                // selection visible; the MouseLeave handlers move focus to the tab page to remove
                // it.
                gridFuture.Focus();
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine(ex.Message + ex.StackTrace);
                Global.swLog.Flush();
            }
        }

        private void gridOption_MouseMove(object sender, MouseEventArgs e)
        {
            gridOption.Focus();
        }

        private void gridFuture_MouseLeave(object sender, EventArgs e)
        {
            tabPageFuture.Focus();
        }

        private void gridOption_MouseLeave(object sender, EventArgs e)
        {
            tabPageOption.Focus();
        }
        #endregion


        /// <summary>
        /// Rebuilds the option grid, filters it to the selected commodity, then resizes the
        /// control, spreads column widths and scrolls to the middle strikes.
        /// </summary>
        private void tabOP_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DvOption != null)
            {
                // Returns when there are no commodity tabs to filter by.
                if (tabOP.SelectedTab == null) { return; }

                ShowOptionGrid();
                DvOption.RowFilter = "[Com] = '" + tabOP.SelectedTab.Tag + "'";


                // Height needed to show every row: grid top plus bottom of the last row plus the
                // control's border height plus 2.
                int nHeight = gridOption.Top
                            + gridOption.Rows[gridOption.Rows.Count - 1].Bottom
                            + (this.Height - this.ClientSize.Height) + 2;

                // If the control would pass the working area's height, it is cut to fit: with Top
                // 100 and a working area of 1040, the height is at most 940.
                if (this.Top + nHeight < Screen.PrimaryScreen.WorkingArea.Height)
                {
                    this.Height = nHeight;
                }
                else
                {
                    this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Top;
                }

                // 履約價格寬度固定 其餘欄幅自動填補
                if (gridOption.Cols.Count > 1)
                {
                    // Space left after the strike column, and 15 pixels more when rows overflow
                    // the grid, is shared equally: (559 - 45 - 15) / 10 gives 49 per column.
                    int nWidth = (gridOption.Width
                        - gridOption.Cols["StrikePrice"].Width
                        - (gridOption.Rows[gridOption.Rows.Count - 1].Bottom > gridOption.Height ? 15 : 0)
                        ) / (gridOption.Cols.Count - 1);

                    foreach (Column col in gridOption.Cols)
                    {
                        if (col.Name != "StrikePrice") { col.Width = nWidth; }
                    }
                }


                int rows = gridOption.Rows.Count;
                int currTopRow = gridOption.TopRow;
                int currRowsShown = gridOption.BottomRow - currTopRow;
                // Centres the view on the middle row: 41 rows with 20 shown gives TopRow 20 - 10 =
                // 10.
                int newTopRow = (rows >> 1) - (currRowsShown >> 1);
                gridOption.TopRow = newTopRow;
            }
        }

        /// <summary>
        /// Tabs are owner-drawn, so each title is drawn here, centred in its tab bounds.
        /// </summary>
        private void tabOption_DrawItem(object sender, DrawItemEventArgs e)
        {
            string s = ((TabControl)sender).TabPages[e.Index].Text;
            e.Graphics.DrawString(s, SystemInformation.MenuFont, new SolidBrush(Color.Black),e.Bounds, new StringFormat(StringFormatFlags.DirectionRightToLeft)
            { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center });
        }


        /// <summary>
        /// Fires for the button being unchecked as well as the one being checked; only the checked
        /// one rebuilds the grids.
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();
            RadioButton rb = (RadioButton)sender;
            if (rb.Checked == true)
            {
                Exchange = rb.Tag.ToString();
                ShowFuturesGrid();
                MakeTabOPTP();
                // A new exchange makes any earlier cross selection meaningless, so it is cleared.
                if (Global.UseForeignCrossFuture) {
                    crossFuturesSelect1.clear_cross_setting();            
                }
            }
            this.ResumeLayout();
        }
    }
}
