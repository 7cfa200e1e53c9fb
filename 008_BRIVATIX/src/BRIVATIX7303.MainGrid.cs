/*
 * Binds a filtered, sorted view of the first table in the form's dataset to the cash grid, then
 * lays out the grid's columns one at a time. ShowGrid first builds a row filter from the account
 * selection control and returns early when there is no data. Otherwise it creates the DataView,
 * stores it in the shared dv field and binds gridCash to it. Each column is then added and given a
 * caption, bound field name, type, width, display format and alignment, with five extra columns
 * only when HasContract is true. After the last column, the column count is cut to the number
 * configured, a style helper is run over the grid and owner drawing is switched on.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;//要加入的Reference
namespace BRIVATIX
{
    public partial class BRIVATIX7303 : TBrivatixForm
    {

        /// <summary>
        /// Rebuilds the grid layout from dts and the current account selection. HasContract decides
        /// whether the five contract columns appear between exrate and rtn_float_premium, which
        /// gives 39 columns instead of 34.
        /// </summary>
        private void ShowGrid(bool HasContract)
        {
            // Row filter in DataView RowFilter syntax. It keeps every TWD row, plus any row whose
            // equit_float_premium or withdrawal is nonzero, whatever its currency.
            string strMask = "";
            // IsNullOrEmpty treats a null and an empty account condition alike: both mean no
            // account restriction.
            if (string.IsNullOrEmpty(this.ucGroupAccount2.WhereAccount))
            {
                // With no account restriction, the base condition is the whole filter.
                strMask = "rtn_currency='TWD' or equit_float_premium<>0 or withdrawal<>0";
            }
            else {
                // The account control's condition uses the names Account and Trader; these are
                // rewritten to this table's rtn_account and rtn_da_ae before being joined with
                // AND, so "Account='A1'" becomes "... and rtn_account='A1'". The base condition is
                // wrapped in brackets so its ORs do not bind to the appended clause.
                strMask = "(rtn_currency='TWD' or equit_float_premium<>0 or withdrawal<>0) and "
                + this.ucGroupAccount2.WhereAccount.Replace("Account", "rtn_account").Replace("Trader", "rtn_da_ae");
            }
            // With no dataset or no tables, the method returns before binding, so the grid, its
            // columns and dv keep whatever they held before the call.
            if (this.dts == null || this.dts.Tables.Count == 0) { return; }

            // Only the first table is used. Rows are sorted by account and then by rtn_da_ae, and
            // CurrentRows hides deleted rows and shows the current values of modified ones. The
            // view is kept in the dv field, so later reads of dv see this filtered, sorted row
            // set.
            dv = new DataView(this.dts.Tables[0], strMask, "rtn_account,rtn_da_ae", DataViewRowState.CurrentRows);
            // Binding comes before the column setup; the Name set on each column below is the
            // field of dv that the column shows.
            this.gridCash.SetDataBinding(dv, "");
            // Starts at -1 so that the first Add followed by the increment configures index 0.
            // After each Add, the index points at a column that exists.
            int ColIndex = -1;
            // Rows drawn with the Alternate style get a pale yellow background, which gives
            // striped rows.
            this.gridCash.Styles["Alternate"].BackColor = Color.FromArgb(255, 255, 204);
            // Each block repeats the same pattern: add a column, step ColIndex onto it, then set
            // caption, field name, type, width, format and alignment. Moving a block moves that
            // column's position in the grid.
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "帳　戶";
            // Field names such as rtn_account and rtn_da_ae also appear in the filter and sort
            // strings above, so renaming a field means changing it in all of those places.
            this.gridCash.Cols[ColIndex].Name = "rtn_account";
            this.gridCash.Cols[ColIndex].DataType = typeof(string);
            this.gridCash.Cols[ColIndex].Width = 55;
            // Data cells align to the bottom right and header cells are centred. The account
            // number is right-aligned, while the other text columns below use LeftBottom.
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "帳　戶　名　稱";
            this.gridCash.Cols[ColIndex].Name = "account_name";
            this.gridCash.Cols[ColIndex].DataType = typeof(string);
            this.gridCash.Cols[ColIndex].Width = 90;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.LeftBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "分帳";
            this.gridCash.Cols[ColIndex].Name = "rtn_da_ae";
            this.gridCash.Cols[ColIndex].DataType = typeof(string);
            this.gridCash.Cols[ColIndex].Width = 40;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.LeftBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "幣　別";
            this.gridCash.Cols[ColIndex].Name = "rtn_currency";
            this.gridCash.Cols[ColIndex].DataType = typeof(string);
            this.gridCash.Cols[ColIndex].Width = 40;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.LeftBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "權　益　數";
            this.gridCash.Cols[ColIndex].Name = "rtn_equity";
            // This column and the numeric ones after it are typed Double, so their values are
            // formatted as numbers rather than shown as raw text.
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            // "#,##0.##" groups thousands and shows up to two decimals, dropping trailing zeros:
            // 1234567.891 shows as 1,234,567.89 and 500.0 shows as 500.
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 88;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "風險指標";
            this.gridCash.Cols[ColIndex].Name = "all_risk_rate";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            // "#.00" always shows two decimals but no leading zero, so 0.5 shows as .50 and 1.234
            // shows as 1.23.
            this.gridCash.Cols[ColIndex].Format = "#.00";
            this.gridCash.Cols[ColIndex].Width = 70;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "權益總值";
            this.gridCash.Cols[ColIndex].Name = "equit_float_premium";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 88;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "本日損益";
            this.gridCash.Cols[ColIndex].Name = "TodayProfit";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 70;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "匯率";
            this.gridCash.Cols[ColIndex].Name = "exrate";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            // Up to four decimals and no thousands separator: 31.5 shows as 31.5 and 0 shows as 0.
            this.gridCash.Cols[ColIndex].Format = "##0.####";
            this.gridCash.Cols[ColIndex].Width = 70;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            // The five columns in this block exist only when HasContract is true. Every column
            // after the block then sits five indices further right; for example, rtn_float_premium
            // is at index 9 without them and at index 14 with them.
            if (HasContract)
            {
                this.gridCash.Cols.Add(); ColIndex++;
                this.gridCash.Cols[ColIndex].Caption = "本日報酬率";
                // The field names TodayProfit% and TotalProfit% are matched as written, percent
                // sign included.
                this.gridCash.Cols[ColIndex].Name = "TodayProfit%";
                this.gridCash.Cols[ColIndex].DataType = typeof(Double);
                this.gridCash.Cols[ColIndex].Format = "#,##0.##";
                this.gridCash.Cols[ColIndex].Width = 60;
                this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
                this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
                this.gridCash.Cols.Add(); ColIndex++;
                this.gridCash.Cols[ColIndex].Caption = "累計損益";
                this.gridCash.Cols[ColIndex].Name = "TotalProfit";
                this.gridCash.Cols[ColIndex].DataType = typeof(Double);
                this.gridCash.Cols[ColIndex].Format = "#,##0.##";
                this.gridCash.Cols[ColIndex].Width = 80;
                this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
                this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
                this.gridCash.Cols.Add(); ColIndex++;
                this.gridCash.Cols[ColIndex].Caption = "累計報酬率";
                this.gridCash.Cols[ColIndex].Name = "TotalProfit%";
                this.gridCash.Cols[ColIndex].DataType = typeof(Double);
                this.gridCash.Cols[ColIndex].Format = "#,##0.##";
                this.gridCash.Cols[ColIndex].Width = 60;
                this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
                this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
                this.gridCash.Cols.Add(); ColIndex++;
                this.gridCash.Cols[ColIndex].Caption = "銀行存款";
                this.gridCash.Cols[ColIndex].Name = "Deposit";
                // Deposit and Contract are typed Int32 and formatted without decimals, so 1500000
                // shows as 1,500,000.
                this.gridCash.Cols[ColIndex].DataType = typeof(Int32);
                this.gridCash.Cols[ColIndex].Format = "#,##0";
                this.gridCash.Cols[ColIndex].Width = 70;
                this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
                this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
                this.gridCash.Cols.Add(); ColIndex++;
                this.gridCash.Cols[ColIndex].Caption = "委任金額";
                this.gridCash.Cols[ColIndex].Name = "Contract";
                this.gridCash.Cols[ColIndex].DataType = typeof(Int32);
                this.gridCash.Cols[ColIndex].Format = "#,##0";
                this.gridCash.Cols[ColIndex].Width = 80;
                this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
                this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            }
            // From here on, the columns are added whatever the value of HasContract.
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "未沖銷買方選擇權巿值+未沖銷賣方選擇權巿值";
            this.gridCash.Cols[ColIndex].Name = "rtn_float_premium";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            // Widths follow caption length; this long combined caption gets 250, the widest in the
            // grid.
            this.gridCash.Cols[ColIndex].Width = 250;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
             
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "本日餘額";
            this.gridCash.Cols[ColIndex].Name = "rtn_balance";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 88;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "前日餘額";
            this.gridCash.Cols[ColIndex].Name = "rtn_cash_forward";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 88;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "存/提";
            this.gridCash.Cols[ColIndex].Name = "withdrawal";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 70;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "可運用保證金";
            this.gridCash.Cols[ColIndex].Name = "rtn_canuse_margin";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 88;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "加收保證金";
            this.gridCash.Cols[ColIndex].Name = "rtn_supplement_mrg";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 88;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            // The caption and the field name margin are independent, so changing the heading text
            // does not change which field the column shows.
            this.gridCash.Cols[ColIndex].Caption = "可動用(出金)保證金(含抵委)";
            this.gridCash.Cols[ColIndex].Name = "margin";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 160;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "本日期貨平倉損益淨額+到期履約損益";
            this.gridCash.Cols[ColIndex].Name = "offset";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 200;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "手續費";
            this.gridCash.Cols[ColIndex].Name = "commission";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 60;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "期交稅";
            this.gridCash.Cols[ColIndex].Name = "rtn_tax_rate";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            // The tax column is typed Double but formatted with no decimals, so 12.6 shows as 13.
            this.gridCash.Cols[ColIndex].Format = "#,##0";
            this.gridCash.Cols[ColIndex].Width = 60;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "昨日未平倉損益";
            this.gridCash.Cols[ColIndex].Name = "rtn_open_gl_yes";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 90;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "未沖銷期貨浮動損益";
            this.gridCash.Cols[ColIndex].Name = "rtn_float_margin";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 120;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "委託原始保證金";
            this.gridCash.Cols[ColIndex].Name = "rtn_order_im";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 90;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "原始保證金";
            this.gridCash.Cols[ColIndex].Name = "im";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 80;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "維持保證金";
            this.gridCash.Cols[ColIndex].Name = "mm";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 80;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "權益數-維持";
            this.gridCash.Cols[ColIndex].Name = "rtn_equity_mm";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 90;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "權利金收入與支出";
            this.gridCash.Cols[ColIndex].Name = "rtn_premium";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 100;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "委託權利金";
            this.gridCash.Cols[ColIndex].Name = "rtn_order_premium";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 70;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "追繳保證金";
            this.gridCash.Cols[ColIndex].Name = "rtn_call_margin";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 70;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "委託抵繳保證金";
            this.gridCash.Cols[ColIndex].Name = "rtn_covered_oim";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 90;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "有價證券抵繳總額";
            this.gridCash.Cols[ColIndex].Name = "rtn_covered_im";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 100;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "抵押品市價";
            this.gridCash.Cols[ColIndex].Name = "rtn_cover_value";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 70;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "債券實物交割款";
            this.gridCash.Cols[ColIndex].Name = "rtn_bond_amt";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 90;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "債券實物不足交割款";
            this.gridCash.Cols[ColIndex].Name = "rtn_nobond_amt";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            this.gridCash.Cols[ColIndex].Format = "#,##0.##";
            this.gridCash.Cols[ColIndex].Width = 110;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.gridCash.Cols.Add(); ColIndex++;
            this.gridCash.Cols[ColIndex].Caption = "權益比率";
            this.gridCash.Cols[ColIndex].Name = "rtn_risk_rate";
            this.gridCash.Cols[ColIndex].DataType = typeof(Double);
            // "0.##" keeps a leading zero and shows up to two decimals: 0.456 shows as 0.46 and 2
            // shows as 2.
            this.gridCash.Cols[ColIndex].Format = "0.##";
            this.gridCash.Cols[ColIndex].Width = 60;
            this.gridCash.Cols[ColIndex].TextAlign = TextAlignEnum.RightBottom;
            this.gridCash.Cols[ColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            // ColIndex is now the index of the last configured column, 33 or 38 with HasContract.
            // Incrementing it gives the count, 34 or 39. Setting Count to that value drops any
            // columns beyond the configured ones, such as those the grid already held from the
            // binding or a previous call, because each Add appended at the end while configuration
            // started at index 0.
            this.gridCash.Cols.Count = ++ColIndex;
            
            //顯示統一格式的資料
            TChangeStyleForm TMF = new TChangeStyleForm(this.gridCash, false);
            // ModifyField runs only after the column count is fixed, so it works on the final set
            // of 34 or 39 configured columns.
            TMF.ModifyField();
            // OwnerDraw makes the grid raise its OwnerDrawCell event for the cells it paints,
            // which lets handlers change how cells are drawn. It is set last, after all columns
            // and styles are in place.
            this.gridCash.DrawMode = DrawModeEnum.OwnerDraw;


        }
    }
}
