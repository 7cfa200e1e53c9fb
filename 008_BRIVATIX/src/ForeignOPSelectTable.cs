/*
 * Shows futures contracts and option strikes as clickable colored blocks and reports the clicked
 * contract through CommodxClick. Load attaches the owner-draw handlers, then builds the futures
 * grid and the option grid; ShowOptionGrid adds the series tabs and calls
 * tabOP_SelectedIndexChanged itself, which filters the shared DvOption, resizes the control and
 * scrolls to the middle strikes. Clicking a non-empty cell splits its text on ';' and raises the
 * event, and a futures click also fills Commodity and MaturityYearMonth first. Mouse handlers move
 * focus between the grids and tabOP so the focus-dependent highlight follows the pointer.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    public partial class ForeignOPSelectTable : UserControl
    {
        /// <summary>
        /// Raised with the part of the cell text before ';' and an integer; when nothing is
        /// subscribed, clicks do nothing.
        /// </summary>
        public event ReturnValue CommodxClick;

        public string Exchange = "";
        public string Commodity = "";
        public string MaturityYearMonth = "";

        public ForeignOPSelectTable()
        {
            InitializeComponent();
        }

        private void ForeignOPSelectTable_Load(object sender, EventArgs e)
        {
            // Grid setup reads the Global tables, so it is skipped inside the designer.
            if (this.DesignMode)
                return;

            gridFuture.OwnerDrawCell += new OwnerDrawCellEventHandler(gridFuture_OwnerDrawCell);
            gridOption.OwnerDrawCell += new OwnerDrawCellEventHandler(gridOption_OwnerDrawCell);

            ShowFuturesGrid();
            ShowOptionGrid();
        }

        private void gridFuture_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // The fixed header rows (two in gridFuture after ShowFuturesGrid) keep their default
            // drawing.
            if (e.Row < gridFuture.Rows.Fixed)
                return;

            // Any non-null contract cell is filled with the Selected color and its text cleared,
            // so the stored "symbol;number" value is never shown; the commodity column and empty
            // cells get the bold Commodity style.
            if (gridFuture.Cols[e.Col].Name != "commodity" && gridFuture[e.Row, e.Col] != DBNull.Value)
            {
                e.Style = gridFuture.Styles["Selected"];
                e.Text = "";
            }
            else
            {
                e.Style = gridFuture.Styles["Commodity"];
            }
        }

        private void gridOption_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Row < gridOption.Rows.Fixed)
                return;

            // Unlike the futures grid there is no else branch, so empty cells and the strike
            // column keep their column styles.
            if (gridOption.Cols[e.Col].Name != "StrikePrice" && gridOption[e.Row, e.Col] != DBNull.Value)
            {
                e.Style = gridOption.Styles["Selected"];
                e.Text = "";
            }
        }

        private void gridFuture_Click(object sender, EventArgs e)
        {
            // Col > 1 excludes the first two grid columns. For a cell holding "ABC;7", sa[0] is
            // "ABC" and the event receives 7; a missing or non-numeric second part makes
            // Convert.ToInt32 throw.
            if (gridFuture.Row >= gridFuture.Rows.Fixed && gridFuture.Col > 1 && gridFuture[gridFuture.Row, gridFuture.Col] != DBNull.Value && CommodxClick != null)
            {
                string[] sa = gridFuture[gridFuture.Row, gridFuture.Col].ToString().Split(';');
                // Commodity and MaturityYearMonth are filled by ref before the event is raised, so
                // handlers can read them.
                lib.ForeignSymbolSplit(sa[0], ref Commodity, ref MaturityYearMonth);
                CommodxClick(sa[0], Convert.ToInt32(sa[1]));
            }
        }

        private void gridOption_Click(object sender, EventArgs e)
        {
            // The strike column is recognized by its row-0 header text rather than its column
            // name; option clicks always pass 18 as the integer.
            if (gridOption.Row >= gridOption.Rows.Fixed && gridOption[0, gridOption.Col].ToString() != "履約價" && gridOption[gridOption.Row, gridOption.Col] != DBNull.Value && CommodxClick != null)
            {
                string[] sa = gridOption[gridOption.Row, gridOption.Col].ToString().Split(';');
                CommodxClick(sa[0], 18);
            }
        }

        private void ShowFuturesGrid()
        {
            DataTable dt = Global.DtForeignQuoteSymbolFutures;

            // The grid's columns come from the futures table, but only rows matching this fixed
            // exchange and commodity are shown.
            DataView dv = new DataView(dt, "exchange = 'EUREX' and commodity = 'UT'", "", DataViewRowState.CurrentRows);
            gridFuture.SetDataBinding(dv, "");

            // Two header rows hold the two halves of each contract column name set in the loop
            // below.
            gridFuture.Rows.Fixed = 2;

            // Merging on these columns and header rows lets equal adjacent cells merge under the
            // Spill mode set in the designer.
            gridFuture.Cols[0].AllowMerging = gridFuture.Cols[1].AllowMerging = true;
            gridFuture.Rows[0].AllowMerging = gridFuture.Rows[1].AllowMerging = true;

            gridFuture.Styles.Add("Selected").BackColor = Color.LightCoral;
            gridFuture.Styles.Add("LastMonth").BackColor = Color.Pink;
            gridFuture.Styles.Add("Commodity").Font = new Font("Microsoft Sans Serif", 8.5f, FontStyle.Bold, GraphicsUnit.Point, 0);

            Column col = null;
            col = gridFuture.Cols["exchange"];
            col.Visible = false;

            col = gridFuture.Cols["commodity"];
            col.Caption = "商品";
            col[1] = "商品";
            col.Width = 32;
            col.TextAlign = TextAlignEnum.CenterCenter;
            col.TextAlignFixed = TextAlignEnum.CenterCenter;
            col.StyleFixed.BackColor = Color.LightBlue;

            col = gridFuture.Cols["display"];
            col.Visible = false;

            //Show Contract
            for (int i = 3; i < dt.Columns.Count; i++)
            {
                // Table columns from index 3 onward are treated as contract columns; the last one
                // is drawn wider (27 pixels against 21).
                col = gridFuture.Cols[dt.Columns[i].ColumnName];
                if (i == dt.Columns.Count - 1)
                    col.Width = 27;
                else
                    col.Width = 21;
                col.TextAlign = TextAlignEnum.CenterCenter;
                col.TextAlignFixed = TextAlignEnum.CenterCenter;
                col.StyleFixed.BackColor = Color.Yellow;

                // A column named "ABCDEF" gets "ABCD" in header row 0 and "EF" in row 1; a name
                // shorter than four characters makes Substring throw.
                col[0] = dt.Columns[i].ColumnName.Substring(0, 4);
                col[1] = dt.Columns[i].ColumnName.Substring(4);
            }
        }

        private void ShowOptionGrid()
        {
            DataTable dtff = Global.DtForeignMonthDistinct;
            DataView dvforeigOption = new DataView(dtff, "Symbol3='UXO'", "Month", DataViewRowState.CurrentRows);
            // Covers every option row sorted by ascending strike; tabOP_SelectedIndexChanged
            // narrows it to one Com value.
            DvOption = new DataView(Global.Ds.Tables["ForeignQuoteSymbolOption"], "", "StrikePrice asc", DataViewRowState.CurrentRows);
           
            gridOption.SetDataBinding(DvOption, "");

            CellStyle cs = gridOption.Styles.Add("stk");
            cs.Font = new Font("Arial", 9, FontStyle.Bold, GraphicsUnit.Point, 136);
            cs.Format = "###0.#";
            cs.ForeColor = Color.Black;
            cs.BackColor = Color.PapayaWhip;

            gridOption.Styles.Add("Selected").BackColor = Color.LightCoral;
            gridOption.Styles.Add("LastMonth").BackColor = Color.Pink;

            //Call(Left)
            int index = -1;
            // index starts at -1, so grid columns are reassigned from position 0 in the order
            // calls, strike, puts. For table columns Com, StrikePrice, C1, P1 the layout becomes
            // C1, StrikePrice, P1 with captions "1" and "1"; "Com" is excluded because it also
            // starts with C.
            foreach (DataColumn dc in Global.Ds.Tables["ForeignQuoteSymbolOption"].Columns)
            {
                if (dc.ColumnName != "Com" && dc.ColumnName != "StrikePrice" && dc.ColumnName.StartsWith("C"))
                {
                    gridOption.Cols.Add();
                    index++;
                    gridOption.Cols[index].Caption = dc.ColumnName.Substring(1);
                    gridOption.Cols[index].Name = dc.ColumnName;
                    gridOption.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
                    gridOption.Cols[index].StyleFixed.BackColor = Color.Pink;
                }
            }

            //StrikePrice
            gridOption.Cols.Add();
            index++;
            gridOption.Cols[index].Caption = "履約價";
            gridOption.Cols[index].Name = "StrikePrice";
            gridOption.Cols[index].Width = 45;
            gridOption.Cols[index].Style = gridOption.Styles["stk"];
            gridOption.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            gridOption.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridOption.Cols[index].StyleFixed.BackColor = Color.White;

            //Put(Right)
            foreach (DataColumn dc in Global.Ds.Tables["ForeignQuoteSymbolOption"].Columns)
            {
                if (dc.ColumnName != "Com" && dc.ColumnName != "StrikePrice" && dc.ColumnName.StartsWith("P"))
                {
                    gridOption.Cols.Add();
                    index++;
                    gridOption.Cols[index].Caption = dc.ColumnName.Substring(1);
                    gridOption.Cols[index].Name = dc.ColumnName;
                    gridOption.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
                    gridOption.Cols[index].StyleFixed.BackColor = Color.LightBlue;
                }
            }

            // Trims the grid to exactly the columns assigned above, dropping the surplus left by
            // the Cols.Add calls.
            gridOption.Cols.Count = ++index;

            //Tabs
			DataView dvMonth = new DataView(Global.DtForeignMonthDistinct, "", "", DataViewRowState.CurrentRows);

			// Distinct Symbol3 values become tabs only for the five listed codes, in the order
			// they appear in that distinct table.
			foreach (DataRow drMonth in dvMonth.ToTable(true, "Symbol3").Rows)
			{
				if ((drMonth["Symbol3"].ToString() == "UXO" || drMonth["Symbol3"].ToString() == "UX1" || drMonth["Symbol3"].ToString() == "UX2" || drMonth["Symbol3"].ToString() == "UX4" || drMonth["Symbol3"].ToString() == "UX5"))
				{
					tabOP.TabPages.Add(drMonth["Symbol3"].ToString());
				}

			}

			// Applies the selected tab's filter and layout once at startup; with no tabs
			// SelectedTab is null and the handler returns.
			tabOP_SelectedIndexChanged(null, null);
        }

        private void tabOP_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DvOption != null)
            {
                if (tabOP.SelectedTab == null)
                    return;

                DvOption.RowFilter = "[Com] = '" + tabOP.SelectedTab.Text + "'";

                // Height needed to show every row: grid top plus last row bottom plus the
                // non-client border plus 2 pixels; with top 128, last bottom 300 and no border
                // this is 430.
                int jj = gridOption.Top + gridOption.Rows[gridOption.Rows.Count - 1].Bottom + (this.Height - this.ClientSize.Height) + 2;

                // The control is clipped so its bottom does not pass the primary screen's working
                // area.
                if (this.Top + jj < Screen.PrimaryScreen.WorkingArea.Height)
                    this.Height = jj;
                else
                    this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Top;

                // Remaining width is split evenly (integer division) among the non-strike columns,
                // minus 15 pixels for the vertical scrollbar when rows overflow; width 431, strike
                // 45, 11 columns and no scrollbar gives 38 each.
                int width = (gridOption.Width - gridOption.Cols["StrikePrice"].Width - (gridOption.Rows[gridOption.Rows.Count - 1].Bottom > gridOption.Height ? 15 : 0)) / (gridOption.Cols.Count - 1);

                foreach (Column col in gridOption.Cols)
                    if (col.Name != "StrikePrice")
                        col.Width = width;

                int num_rows = gridOption.Rows.Count;
                int first_visible = gridOption.TopRow;
                int num_visible = gridOption.BottomRow - first_visible;
                // Centers the strike list: 40 rows with 10 visible scroll to top row 20 - 5 = 15.
                int aa = (num_rows >> 1) - (num_visible >> 1);

                gridOption.TopRow = aa;
            }
        }

        private void gridFuture_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                HitTestInfo hti = gridFuture.HitTest(e.X, e.Y);

                // -1 means the pointer is not over any column.
                if (hti.Column == -1)
                    return;

                // Hovering a commodity cell shows the value of the column to its right as the
                // tooltip; anywhere else clears it.
                if (gridFuture.Rows.Fixed <= hti.Row && gridFuture.Cols[hti.Column].Name == "commodity")
                    toolTip1.SetToolTip(gridFuture, gridFuture[hti.Row, hti.Column + 1].ToString());
                else
                    toolTip1.SetToolTip(gridFuture, "");

                // The designer sets HighLight to WithFocus, so focusing the grid on hover makes
                // its selection visible; MouseLeave hands focus back to tabOP.
                gridFuture.Focus();
            }
            catch (Exception ex)
            {
                // Errors are written to the shared log and flushed at once, and not rethrown, so a
                // failed hover never reaches the UI.
                Global.swLog.WriteLine(ex.Message + ex.StackTrace);
                Global.swLog.Flush();
            }
        }

        private void gridFuture_MouseLeave(object sender, EventArgs e)
        {
            tabOP.Focus();
        }

        private void gridOption_MouseMove(object sender, MouseEventArgs e)
        {
            gridOption.Focus();
        }

        private void gridOption_MouseLeave(object sender, EventArgs e)
        {
            tabOP.Focus();
        }
   }
}
