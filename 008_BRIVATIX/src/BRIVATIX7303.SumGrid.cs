/*
 * Builds the summary grid of account-value figures for this form. It makes sure the shared summary
 * data set exists, binds its first table through a view sorted by account and trader, and
 * registers named number and colour styles. It then lays out the columns one after another by
 * position, giving each a caption, name, width, read-only flag and number style, and adds a rebate
 * column only when some row holds a nonzero rebate. Last, it trims the column count to what was
 * laid out, centres the headers, hands the grid to TChangeStyleForm, freezes the leading identity
 * columns and switches to owner drawing so GridOIReportSum_OwnerDrawCell paints the cells.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    //權益總值
    public partial class BRIVATIX7303 : TBrivatixForm
    {
        /// <summary>
        /// Show資料表格的內容
        /// </summary>
        private void ShowGridOIReportSum()
        {
            // The global data set is built only on the first display and reused on later calls.
            // Everything below reads Tables[0], including the rebate check, so the data set must
            // exist from this point on.
            if (Global.DsOIReportSum == null)
                DataSetSum.CreateDataSetOIReportSum();

            // A new view is made on each call and kept in the OIReportSumView field. Sorting by
            // "account,trader" orders rows by account first and by trader within each account, so
            // rows (A2,1), (A1,2), (A1,1) show as (A1,1), (A1,2), (A2,1).
            OIReportSumView = new System.Data.DataView(Global.DsOIReportSum.Tables[0]);
            OIReportSumView.Sort = "account,trader";//排序
            // An empty data member binds the grid to the view itself, so the grid shows the rows
            // in the view's sort order.
            GridOIReportSum.SetDataBinding(OIReportSumView, "");

            // Every other row gets a pale yellow background, and highlighted cells show black text
            // on cyan.
            GridOIReportSum.Styles["Alternate"].BackColor = Color.FromArgb(255, 255, 204);
            GridOIReportSum.Styles["Highlight"].BackColor = Color.Cyan;
            GridOIReportSum.Styles["Highlight"].ForeColor = Color.Black;

            // Whole-number style for the money columns: with the format "#,##0", a value of
            // 1234567 shows as 1,234,567, right aligned.
            CellStyle Style = GridOIReportSum.Styles.Add("D0");
            Style.DataType = typeof(System.Int32);
            Style.Format = "#,##0";
            Style.TextAlign = TextAlignEnum.RightCenter;

            // Two-decimal style, used below only by the return and risk indicator columns; 12.3456
            // shows as 12.35.
            CellStyle Style2 = GridOIReportSum.Styles.Add("D2");
            Style2.DataType = typeof(System.Double);
            Style2.Format = "#,##0.00";
            Style2.TextAlign = TextAlignEnum.RightCenter;

            // ProfitHigher and ProfitLower, and the three Total styles after them, are registered
            // here by name: blue text for higher, red for lower, and a khaki background for the
            // total variants. No column in this method is given any of them.
            CellStyle ProfitHigher = GridOIReportSum.Styles.Add("ProfitHigher");
            ProfitHigher.ForeColor = Color.Blue;
            ProfitHigher.DataType = typeof(System.Double);
            ProfitHigher.Format = "#,##0";
            ProfitHigher.TextAlign = TextAlignEnum.RightCenter;

            CellStyle ProfitLower = GridOIReportSum.Styles.Add("ProfitLower");
            ProfitLower.ForeColor = Color.Red;
            ProfitLower.DataType = typeof(System.Double);
            ProfitLower.Format = "#,##0";
            ProfitLower.TextAlign = TextAlignEnum.RightCenter;

            CellStyle TotalProfit = GridOIReportSum.Styles.Add("TotalProfit");
            TotalProfit.ForeColor = Color.Black;
            TotalProfit.BackColor = Color.Khaki;
            TotalProfit.TextAlign = TextAlignEnum.RightCenter;

            CellStyle TotalProfitHigher = GridOIReportSum.Styles.Add("TotalProfitHigher");
            TotalProfitHigher.ForeColor = Color.Blue;
            TotalProfitHigher.BackColor = Color.Khaki;
            TotalProfitHigher.DataType = typeof(System.Double);
            TotalProfitHigher.Format = "#,##0";
            TotalProfitHigher.TextAlign = TextAlignEnum.RightCenter;

            CellStyle TotalProfitLower = GridOIReportSum.Styles.Add("TotalProfitLower");
            TotalProfitLower.ForeColor = Color.Red;
            TotalProfitLower.BackColor = Color.Khaki;
            TotalProfitLower.DataType = typeof(System.Double);
            TotalProfitLower.Format = "#,##0";
            TotalProfitLower.TextAlign = TextAlignEnum.RightCenter;

            // Starting at -1 and incrementing before each block makes the first column index 0.
            // Each block then sets up Cols[ColumeCount] by position, so the order of the blocks is
            // the left-to-right order of the columns.
            int ColumeCount = -1;
            ColumeCount++;
            GridOIReportSum.Cols.Add();
            // The caption is the header text the user sees; the Name is what the frozen-column
            // check near the end matches against.
            GridOIReportSum.Cols[ColumeCount].Caption = "帳　戶";
            GridOIReportSum.Cols[ColumeCount].Name = "account";
            GridOIReportSum.Cols[ColumeCount].Width = 55;
            // Every column in this method is set to read-only, so no cell of the summary can be
            // edited.
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].TextAlign = TextAlignEnum.CenterCenter;

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "帳　戶　名　稱";
            GridOIReportSum.Cols[ColumeCount].Name = "AccountName";
            GridOIReportSum.Cols[ColumeCount].Width = 60;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].TextAlign = TextAlignEnum.LeftCenter;

            ColumeCount++;
            GridOIReportSum.Cols[ColumeCount].Caption = "分帳";
            GridOIReportSum.Cols[ColumeCount].Name = "trader";
            GridOIReportSum.Cols[ColumeCount].Width = 40;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].TextAlign = TextAlignEnum.CenterCenter;
            // With a single sales id, the trader column stays at index 2 but gets zero width. It
            // then takes no screen space, while later column indices and the frozen-column count
            // stay the same.
            if (!Global.Trader.isMultipleSalesId) GridOIReportSum.Cols[ColumeCount].Width = 0;

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "在倉即時損益";
            GridOIReportSum.Cols[ColumeCount].Name = "Profit";
            GridOIReportSum.Cols[ColumeCount].Width = 70;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            // Profit, theoretical profit, today's profit and most of the money columns after them
            // share the D0 style, so they display as grouped whole numbers.
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "在倉理論損益";
            GridOIReportSum.Cols[ColumeCount].Name = "TheoyProfit";
            GridOIReportSum.Cols[ColumeCount].Width = 70;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "本日損益";
            GridOIReportSum.Cols[ColumeCount].Name = "TodayProfit";
            GridOIReportSum.Cols[ColumeCount].Width = 70;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "簽約金";
            GridOIReportSum.Cols[ColumeCount].Name = "Contract";
            GridOIReportSum.Cols[ColumeCount].Width = 70;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "昨日權益總值";
            GridOIReportSum.Cols[ColumeCount].Name = "prev_account_value";
            GridOIReportSum.Cols[ColumeCount].Width = 80;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "權益總值";
            GridOIReportSum.Cols[ColumeCount].Name = "account_value";
            GridOIReportSum.Cols[ColumeCount].Width = 80;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "銀行存款";
            GridOIReportSum.Cols[ColumeCount].Name = "Deposit";
            GridOIReportSum.Cols[ColumeCount].Width = 70;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "報酬率";
            GridOIReportSum.Cols[ColumeCount].Name = "Return";
            GridOIReportSum.Cols[ColumeCount].Width = 50;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            // Return uses D2, so it shows two decimals, such as 3.14, instead of the whole number
            // 3.
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D2"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "本日餘額";
            GridOIReportSum.Cols[ColumeCount].Name = "cash_forward";
            GridOIReportSum.Cols[ColumeCount].Width = 80;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];
            

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "期貨平倉損益";
            GridOIReportSum.Cols[ColumeCount].Name = "float_margin";//期貨平倉損益
            GridOIReportSum.Cols[ColumeCount].Width = 80;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "可運用保證金";
            GridOIReportSum.Cols[ColumeCount].Name = "canuse_order_mrg";
            GridOIReportSum.Cols[ColumeCount].Width = 80;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "委託權利金";
            GridOIReportSum.Cols[ColumeCount].Name = "order_premium";
            GridOIReportSum.Cols[ColumeCount].Width = 80;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "委託原始保證金";
            GridOIReportSum.Cols[ColumeCount].Name = "order_im";
            GridOIReportSum.Cols[ColumeCount].Width = 90;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "原始保證金";
            GridOIReportSum.Cols[ColumeCount].Name = "im";
            GridOIReportSum.Cols[ColumeCount].Width = 80;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "未沖銷買方選擇權巿值+未沖銷賣方選擇權巿值";
            GridOIReportSum.Cols[ColumeCount].Name = "opt_value";//買賣選擇權選值
            // This column is much wider than the others so that its long two-part caption fits.
            GridOIReportSum.Cols[ColumeCount].Width = 250;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "昨未平損益";
            GridOIReportSum.Cols[ColumeCount].Name = "open_gl";//昨盤未實現損益
            GridOIReportSum.Cols[ColumeCount].Width = 60;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "維持保證金";
            GridOIReportSum.Cols[ColumeCount].Name = "mm";
            GridOIReportSum.Cols[ColumeCount].Width = 80;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "風險指標";
            GridOIReportSum.Cols[ColumeCount].Name = "risk_rate";
            GridOIReportSum.Cols[ColumeCount].Width = 60;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D2"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "權利金收入與支出";
            GridOIReportSum.Cols[ColumeCount].Name = "premium";
            GridOIReportSum.Cols[ColumeCount].Width = 100;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "期交稅";
            GridOIReportSum.Cols[ColumeCount].Name = "tax";
            GridOIReportSum.Cols[ColumeCount].Width = 60;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "手續費";
            GridOIReportSum.Cols[ColumeCount].Name = "fee";
            GridOIReportSum.Cols[ColumeCount].Width = 60;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "存/提";
            GridOIReportSum.Cols[ColumeCount].Name = "money_flow";
            GridOIReportSum.Cols[ColumeCount].Width = 80;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];

            // Select returns the rows whose other_comm_exp is nonzero, and the rebate column is
            // added only if there is at least one such row. When every row is zero, the column is
            // left out and supplement_mrg takes index 25 instead of 26.
            if (Global.DsOIReportSum.Tables[0].Select("other_comm_exp <> 0").Length != 0)
            {
                ColumeCount++;
                GridOIReportSum.Cols.Add();
                GridOIReportSum.Cols[ColumeCount].Caption = "退佣";
                GridOIReportSum.Cols[ColumeCount].Name = "other_comm_exp";
                GridOIReportSum.Cols[ColumeCount].Width = 50;
                GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
                GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];
            }

            ColumeCount++;
            GridOIReportSum.Cols.Add();
            GridOIReportSum.Cols[ColumeCount].Caption = "加收保證金";
            GridOIReportSum.Cols[ColumeCount].Name = "supplement_mrg";//加收保證金
            GridOIReportSum.Cols[ColumeCount].Width = 80;
            GridOIReportSum.Cols[ColumeCount].AllowEditing = false;
            GridOIReportSum.Cols[ColumeCount].Style = GridOIReportSum.Styles["D0"];
            // ++ColumeCount turns the last index into a count: 26 columns without the rebate
            // column (indices 0 to 25) and 27 with it. Setting Cols.Count to this value drops any
            // columns beyond the ones set up above.
            GridOIReportSum.Cols.Count = ++ColumeCount;

            // The header cells of visible columns get centred text, separate from the data
            // alignment set for each column.
            for (int i = 0; i < GridOIReportSum.Cols.Count; i++)
                if (GridOIReportSum.Cols[i].Visible)
                    GridOIReportSum.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;

            // This runs after every column exists and has its name, so it gets the full layout.
            TChangeStyleForm CS = new TChangeStyleForm(GridOIReportSum, false);
            CS.ModifyField();

            //col凍結(固定列)=4
            GridOIReportSum.Cols.Frozen = 0;
            // Frozen is counted up from zero, adding one for each of the first four columns that
            // is an identity column. In the order laid out above, the first four are account,
            // AccountName, trader and Profit, so three match and three columns freeze. Trader
            // counts even when its width is zero. TodayProfit would count only if it sat within
            // the first four positions.
            for (int i = 0; i < 4; i++)
            {
                if (GridOIReportSum.Cols[i].Name == "account" ||
                GridOIReportSum.Cols[i].Name == "AccountName" ||
                GridOIReportSum.Cols[i].Name == "trader" ||
                GridOIReportSum.Cols[i].Name == "TodayProfit")
                    GridOIReportSum.Cols.Frozen++;
            }
            // Owner drawing must be on for the OwnerDrawCell event to fire; the attached handler
            // then takes part in painting this grid's cells.
            GridOIReportSum.DrawMode = DrawModeEnum.OwnerDraw;
            GridOIReportSum.OwnerDrawCell += new OwnerDrawCellEventHandler(GridOIReportSum_OwnerDrawCell);

        }
    }
}
