/*
 * Shows, in a one-column grid, the profit values from the shared Global.OIReport table for the
 * selected accounts and the current symbol. The first call to PacketChange or AccountChange builds
 * a DataView over that table, binds it to the grid through ShowGrid and subscribes to the table's
 * RowChanged event. Each later call rebuilds the row filter from UcGroupAccount and the stored
 * packet's symbol. Owner drawing then styles each row by its hidden BS and Lots columns and colors
 * the profit by its sign.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace BRIVATIX.UserControls.InfoBar
{
    public partial class InfoOIProfit : UserControl
    {
        public Lib.ucGroupAccount UcGroupAccount;
        public DataView dv;
        string flter = "";
        TMessagePacket _packet = new TMessagePacket();

        public InfoOIProfit()
        {
            
            InitializeComponent();
        }

        public void PacketChange(TMessagePacket packet)
        {
            if (dv == null)
            {
                
                // Whichever of PacketChange or AccountChange runs first creates the view, so the
                // "account,trader" sort applies only when PacketChange comes first.
                dv = new DataView(Global.OIReport, " trader='' ", "account,trader", DataViewRowState.CurrentRows);
                Global.OIReport.RowChanged += new DataRowChangeEventHandler(InfoOIProfit_RowChanged);
                ShowGrid();
            }

            // The packet must be stored before AccountChange, which reads its Symbol for the
            // filter.
            _packet = packet;
            //20130620 若是海選商品且選不使用原幣時，顯示小數位數取到第一位
            if (packet.IsForeign && !Global.PersonalSetting.IsUseOriginalCurrency)
                fg.Cols["Profit"].Format = "#.0";

            AccountChange();

        }

        public void AccountChange()
        {
            if (dv == null)
            {
                dv = new DataView(Global.OIReport, " trader='' ", "", DataViewRowState.CurrentRows);
                Global.OIReport.RowChanged += new DataRowChangeEventHandler(InfoOIProfit_RowChanged);
                ShowGrid();
            }
            // UcGroupAccount must be assigned before the first call, since it is dereferenced
            // here.
            if (UcGroupAccount.WhereAccount != "")
            {
                // Renames the account filter's fields to this table's columns, e.g. "acno='A1'"
                // becomes "Account='A1'"; Replace is case-sensitive.
                flter = UcGroupAccount.WhereAccount.Replace("acno", "Account").Replace("sales_id", "Trader");
            }
            else
            {
                flter = " trader='' ";
            }
            // Quotes are doubled for the filter syntax, e.g. O'X becomes 'O''X'; a null symbol
            // filters on an empty one.
            flter += " AND [Symbol]='" + (_packet.Symbol ?? "").Replace("'", "''") + "'";
            dv.RowFilter = flter;

        }

        private void InfoOIProfit_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // The handler detaches itself before refiltering, and AccountChange only attaches it
            // again while dv is null.
            Global.OIReport.RowChanged -= new DataRowChangeEventHandler(InfoOIProfit_RowChanged);
            AccountChange();
        }

        /// <summary>
        /// 繫結grid
        /// 並初始化grid設定
        /// </summary>
        private void ShowGrid()
        {
            #region 将DataView绑定到网格
            fg.SetDataBinding(dv, "");
            #endregion

            #region set cells' color
            // Buy and Sell keep the default background when the configured color is black.
            CellStyle st = fg.Styles.Add("Buy");
            if(ColorSetting.Instance.ColorBF != Color.Black)
                st.BackColor = ColorSetting.Instance.ColorBF;
            
            st.DataType = typeof(double);
            st.Format = "0.###";

            st = fg.Styles.Add("Sell");
            if (ColorSetting.Instance.ColorSF != Color.Black)
                st.BackColor = ColorSetting.Instance.ColorSF;
            st.DataType = typeof(double);
            st.Format = "0.###";

            st = fg.Styles.Add("ProfitHigher");
            st.ForeColor = Color.Blue;
            st.DataType = typeof(int);
            st.Format = "#,##0";

            st = fg.Styles.Add("ProfitLower");
            st.ForeColor = Color.Red;
            st.DataType = typeof(int);
            st.Format = "#,##0";
            #endregion

            #region 创建列
            // Only Profit is visible; BS and Lots stay hidden and are read by fg_OwnerDrawCell.
            fg.Cols.Add();
            fg.Cols[0].Name = "Profit";
            fg.Cols[0].DataType = typeof(double);
            fg.Cols[0].Width = 95;
            fg.Cols[0].AllowEditing = false;
            fg.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
           
            fg.Cols.Add();
            fg.Cols[1].Name = "BS";            
            fg.Cols[1].AllowEditing = false;
            fg.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            fg.Cols[1].Visible = false;
            
            fg.Cols.Add();
            fg.Cols[2].Name = "Lots";
            fg.Cols[2].AllowEditing = false;
            fg.Cols[2].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            fg.Cols[2].Visible = false;

            // Trims the grid to these three columns after binding.
            fg.Cols.Count = 3;
            #endregion

            fg.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            fg.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(fg_OwnerDrawCell);
        }

        private void fg_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            if (e.Row < fg.Rows.Fixed)
                return;

            if (fg[e.Row, e.Col] == null)
                return;

            string colName = fg.Cols[e.Col].Name;
            try
            {
                if (colName == "Profit")
                {
                    // A zero-lot row gets the Normal style and blank text, though a zero profit
                    // still shows "--" below, e.g. Lots 0 and Profit 0 gives "--".
                    if (fg[e.Row, "Lots"] != null && (int)fg[e.Row, "Lots"] == 0)
                    {

                        fg.Rows[e.Row].Style = fg.Styles["Normal"];
                        e.Text = "";
                    }
                    else if (fg[e.Row, "BS"] != null)
                    {
                        if (fg[e.Row, "BS"].ToString() == "B")                            
                            fg.Rows[e.Row].Style = fg.Styles["Buy"];                        
                        else if (fg[e.Row, "BS"].ToString() == "S")
                            fg.Rows[e.Row].Style = fg.Styles["Sell"];
                    }

                    // Zero shows "--" in the positive color; negatives use ProfitLower.
                    if ((double)fg[e.Row, colName] == 0)
                    {
                        e.Text = "--";
                        e.Style = fg.Styles["ProfitHigher"];
                    }
                    else if ((double)fg[e.Row, colName] > 0)
                    {
                        e.Style = fg.Styles["ProfitHigher"];
                    }
                    else if ((double)fg[e.Row, colName] < 0)
                    {
                        e.Style = fg.Styles["ProfitLower"];
                    }
                }
            }
            catch (Exception ex)
            {
                // Failed casts, e.g. a non-int Lots value, are logged and the cell keeps default
                // drawing.
                Global.swLog.WriteLine("Info fg_OwnerDrawCell: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
            }
        }


        private void InfoOIProfit_Resize(object sender, EventArgs e)
        {

            // Stretches the single visible column to the control's width.
            fg.Cols[0].Width = fg.Width;
        }
    }
}
