/*
 * Sets up the open-position report grid. It wraps the shared Global.OIReport table in a sorted
 * DataView, binds the grid to that view, registers named cell styles coloured from
 * ColorSetting.Instance, then walks the grid columns by position to give each a caption, name,
 * width, format and alignment. Three global switches shape the layout:
 * Global.PersonalSetting.IsUseOriginalCurrency picks the money formats,
 * Global.Trader.isMultipleSalesId decides whether the Trader column gets any width, and
 * Global.IsCheckOpenCloseAmount adds eight extra columns. Once the layout is fixed, it sets header
 * alignment, calls TChangeStyleForm.ModifyField, works out the frozen columns, hides three price
 * columns by name and switches the grid to owner draw.
 */
using C1.Win.C1FlexGrid;
using System.Data;

namespace BRIVATIX
{
	// Token: 0x02000078 RID: 120
	public partial class BRIVATIX7303 : TBrivatixForm
	{
		// Token: 0x060014BF RID: 5311 RVA: 0x000BAF34 File Offset: 0x000B9134
		private void ShowGridOIReport()
		{
			// A new DataView is built on every call and stored in OIReportView, so the grid is
			// bound to the latest view over Global.OIReport rather than to the table itself.
			// Sorting happens in the view and leaves the table's own row order alone.
			OIReportView = new DataView(Global.OIReport);
			// Rows are ordered by Account, then Trader, Com, CP, Month, StrikePrice and BS, all
			// ascending. Each name must be a column of Global.OIReport or setting Sort throws. The
			// sort uses table columns, so it does not depend on which grid columns are visible or
			// where they sit.
			OIReportView.Sort = "Account, Trader, Com,CP,Month,StrikePrice, BS";

			// Binding comes first because the settings below address Cols by index, and the grid's
			// column collection is filled from the bound view. An empty data member makes the view
			// itself the source.
			GridOIReport.SetDataBinding(OIReportView, "");
			// Named styles go into the grid's style collection so other code can fetch them by
			// these exact strings; renaming one means changing every place that looks it up. Buy
			// takes ColorBF unless that value equals Color.Black, in which case a fixed light red
			// of RGB 255,192,192 is used.
			C1.Win.C1FlexGrid.CellStyle cellStyle = this.GridOIReport.Styles.Add("Buy");
			if (ColorSetting.Instance.ColorBF == System.Drawing.Color.Black)
			{
				cellStyle.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			}
			else
			{
				cellStyle.BackColor = ColorSetting.Instance.ColorBF;
			}
			// Same rule as Buy: ColorSF is used unless it equals Color.Black, which falls back to
			// PaleGreen.
			cellStyle = this.GridOIReport.Styles.Add("Sell");
			if (ColorSetting.Instance.ColorSF == System.Drawing.Color.Black)
			{
				cellStyle.BackColor = System.Drawing.Color.PaleGreen;
			}
			else
			{
				cellStyle.BackColor = ColorSetting.Instance.ColorSF;
			}
			// TopPrc and BtmPrc put white text on the configured colours with no Black fallback,
			// so ColorTopPrc and ColorBtmPrc are used as they are.
			cellStyle = this.GridOIReport.Styles.Add("TopPrc");
			cellStyle.ForeColor = System.Drawing.Color.White;
			cellStyle.BackColor = ColorSetting.Instance.ColorTopPrc;
			cellStyle = this.GridOIReport.Styles.Add("BtmPrc");
			cellStyle.ForeColor = System.Drawing.Color.White;
			cellStyle.BackColor = ColorSetting.Instance.ColorBtmPrc;
			// The two profit styles differ only in text colour. Both format as whole numbers with
			// thousand separators, so 1234567 shows as 1,234,567 and -2500 as -2,500, right
			// aligned.
			cellStyle = this.GridOIReport.Styles.Add("ProfitHigher");
			cellStyle.ForeColor = System.Drawing.Color.Blue;
			cellStyle.DataType = typeof(int);
			cellStyle.Format = "#,##0";
			cellStyle.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
			cellStyle = this.GridOIReport.Styles.Add("ProfitLower");
			cellStyle.ForeColor = System.Drawing.Color.Red;
			cellStyle.DataType = typeof(int);
			cellStyle.Format = "#,##0";
			cellStyle.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
			// ProfitTopmost and ProfitButtommost are solid blue and solid red backgrounds with
			// white text, and they set no DataType or Format.
			cellStyle = this.GridOIReport.Styles.Add("ProfitTopmost");
			cellStyle.ForeColor = System.Drawing.Color.White;
			cellStyle.BackColor = System.Drawing.Color.Blue;
			cellStyle.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
			cellStyle = this.GridOIReport.Styles.Add("ProfitButtommost");
			cellStyle.ForeColor = System.Drawing.Color.White;
			cellStyle.BackColor = System.Drawing.Color.Red;
			cellStyle.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
			// iCol starts at -1 and is incremented before each block, so the first block
			// configures index 0 and each later block the next index. The layout is purely
			// positional: inserting, removing or moving a block shifts every column after it. The
			// final column count at the end is derived from this counter.
			int iCol = -1;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "平倉損益";
			this.GridOIReport.Cols[iCol].Name = "float_margin";
			this.GridOIReport.Cols[iCol].Width = 60;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].DataType = typeof(int);
			// Money columns take their format from IsUseOriginalCurrency. With it set, up to two
			// decimals are allowed, so 1234.56 formats as 1,234.56; without it the same value
			// formats as 1,235. The same choice is repeated for columns 1 and 2 and for Profit,
			// EuroProfit and TheoyProfit.
			if (Global.PersonalSetting.IsUseOriginalCurrency)
			{
				this.GridOIReport.Cols[iCol].Format = "#,##0.##";
			}
			else
			{
				this.GridOIReport.Cols[iCol].Format = "#,##0";
			}
			// TextAlign governs the data cells and TextAlignFixed the header cell. The loop near
			// the end forces CenterCenter again on every visible column's header.
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "累積交易稅";
			this.GridOIReport.Cols[iCol].Name = "累積交易稅";
			this.GridOIReport.Cols[iCol].Width = 60;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].DataType = typeof(int);
			if (Global.PersonalSetting.IsUseOriginalCurrency)
			{
				this.GridOIReport.Cols[iCol].Format = "#,##0.##";
			}
			else
			{
				this.GridOIReport.Cols[iCol].Format = "#,##0";
			}
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "累積手續費";
			this.GridOIReport.Cols[iCol].Name = "累積手續費";
			this.GridOIReport.Cols[iCol].Width = 60;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].DataType = typeof(int);
			if (Global.PersonalSetting.IsUseOriginalCurrency)
			{
				this.GridOIReport.Cols[iCol].Format = "#,##0.##";
			}
			else
			{
				this.GridOIReport.Cols[iCol].Format = "#,##0";
			}
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "商品中文名稱";
			this.GridOIReport.Cols[iCol].Name = "CNFullName";
			this.GridOIReport.Cols[iCol].Width = 125;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			// StyleFixed changes only this column's header cell; data cells keep the grid's normal
			// style. Header colours group the columns: white for the two name columns and CP,
			// yellow for BS, pink for BuyLotsNew through SellAvgPriceNew, salmon for Lots,
			// AVGPrice and 市值, and red for Price, TheoyPrice and the three profit columns.
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.White;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "\u3000商\u3000品\u3000名\u3000稱\u3000  ";
			this.GridOIReport.Cols[iCol].Name = "CommodityFullName";
			this.GridOIReport.Cols[iCol].Width = 125;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.White;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "CP";
			this.GridOIReport.Cols[iCol].Name = "CP";
			this.GridOIReport.Cols[iCol].Width = 30;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.White;
			// CP is configured but hidden. Because Visible is false, the header-alignment loop at
			// the end also skips it.
			this.GridOIReport.Cols[iCol].Visible = false;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "買賣";
			this.GridOIReport.Cols[iCol].Name = "BS";
			this.GridOIReport.Cols[iCol].Width = 30;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.Yellow;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "昨口數";
			this.GridOIReport.Cols[iCol].Name = "LotsOld";
			this.GridOIReport.Cols[iCol].Width = 40;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "昨日均價";
			this.GridOIReport.Cols[iCol].Name = "AVGPriceOld";
			this.GridOIReport.Cols[iCol].DataType = typeof(double);
			// This pattern shows at least one integer digit and up to five decimals, with no
			// thousand separator, so 12.5 shows as 12.5 and 0.1234567 as 0.12346.
			this.GridOIReport.Cols[iCol].Format = "#####0.#####";
			this.GridOIReport.Cols[iCol].Width = 65;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftTop;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "今口數";
			this.GridOIReport.Cols[iCol].Name = "LotsNew";
			this.GridOIReport.Cols[iCol].Width = 40;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "今日在倉均價";
			this.GridOIReport.Cols[iCol].Name = "AVGPrice3";
			this.GridOIReport.Cols[iCol].DataType = typeof(double);
			this.GridOIReport.Cols[iCol].Format = "#####0.#####";
			this.GridOIReport.Cols[iCol].Width = 75;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftTop;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "今Ｂ數";
			this.GridOIReport.Cols[iCol].Name = "BuyLotsNew";
			this.GridOIReport.Cols[iCol].Width = 40;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.Pink;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "今Ｂ均價";
			this.GridOIReport.Cols[iCol].Name = "BuyAvgPriceNew";
			this.GridOIReport.Cols[iCol].DataType = typeof(double);
			// The buy and sell average prices allow six decimals instead of five, so 101.1234567
			// shows as 101.123457 here but as 101.12346 in AVGPriceNew.
			this.GridOIReport.Cols[iCol].Format = "#####0.######";
			this.GridOIReport.Cols[iCol].Width = 65;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftTop;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.Pink;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "今Ｓ數";
			this.GridOIReport.Cols[iCol].Name = "SellLotsNew";
			this.GridOIReport.Cols[iCol].Width = 40;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.Pink;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "今Ｓ均價";
			this.GridOIReport.Cols[iCol].Name = "SellAvgPriceNew";
			this.GridOIReport.Cols[iCol].DataType = typeof(double);
			this.GridOIReport.Cols[iCol].Format = "#####0.######";
			this.GridOIReport.Cols[iCol].Width = 65;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftTop;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.Pink;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "今日均價";
			this.GridOIReport.Cols[iCol].Name = "AVGPriceNew";
			this.GridOIReport.Cols[iCol].DataType = typeof(double);
			this.GridOIReport.Cols[iCol].Format = "#####0.#####";
			this.GridOIReport.Cols[iCol].Width = 65;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftTop;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "在倉數";
			this.GridOIReport.Cols[iCol].Name = "Lots";
			this.GridOIReport.Cols[iCol].Width = 40;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.Salmon;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "在倉均價";
			this.GridOIReport.Cols[iCol].Name = "AVGPrice";
			this.GridOIReport.Cols[iCol].DataType = typeof(double);
			this.GridOIReport.Cols[iCol].Format = "#####0.#####";
			this.GridOIReport.Cols[iCol].Width = 65;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftTop;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.Salmon;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "市\u3000價";
			this.GridOIReport.Cols[iCol].Name = "Price";
			this.GridOIReport.Cols[iCol].Width = 55;
			this.GridOIReport.Cols[iCol].DataType = typeof(double);
			this.GridOIReport.Cols[iCol].Format = "#####0.#####";
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			// This header gets white text on a red background; the same pair is applied to
			// TheoyPrice and the three profit columns.
			this.GridOIReport.Cols[iCol].StyleFixedDisplay.ForeColor = System.Drawing.Color.White;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.Red;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "市值(單位:萬)";
			this.GridOIReport.Cols[iCol].Name = "市值";
			this.GridOIReport.Cols[iCol].DataType = typeof(double);
			// At most one decimal and no thousand separator, so 12345.67 shows as 12345.7. No data
			// alignment is set, so the data cells keep the grid's default.
			this.GridOIReport.Cols[iCol].Format = "#######0.#";
			this.GridOIReport.Cols[iCol].Width = 85;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.Salmon;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "理論價";
			this.GridOIReport.Cols[iCol].Name = "TheoyPrice";
			this.GridOIReport.Cols[iCol].Width = 55;
			this.GridOIReport.Cols[iCol].DataType = typeof(double);
			// 0.## rounds to at most two decimals and always keeps a leading digit, so 3.14159
			// shows as 3.14 and 0.5 as 0.5.
			this.GridOIReport.Cols[iCol].Format = "0.##";
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixedDisplay.ForeColor = System.Drawing.Color.White;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.Red;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "即時損益";
			this.GridOIReport.Cols[iCol].Name = "Profit";
			this.GridOIReport.Cols[iCol].Width = 60;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].DataType = typeof(int);
			if (Global.PersonalSetting.IsUseOriginalCurrency)
			{
				this.GridOIReport.Cols[iCol].Format = "#,##0.##";
			}
			else
			{
				this.GridOIReport.Cols[iCol].Format = "#,##0";
			}
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixedDisplay.ForeColor = System.Drawing.Color.White;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.Red;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "外幣損益";
			this.GridOIReport.Cols[iCol].Name = "EuroProfit";
			this.GridOIReport.Cols[iCol].Width = 60;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].DataType = typeof(int);
			if (Global.PersonalSetting.IsUseOriginalCurrency)
			{
				this.GridOIReport.Cols[iCol].Format = "#,##0.##";
			}
			else
			{
				this.GridOIReport.Cols[iCol].Format = "#,##0";
			}
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixedDisplay.ForeColor = System.Drawing.Color.White;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.Red;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "理論損益";
			this.GridOIReport.Cols[iCol].Name = "TheoyProfit";
			this.GridOIReport.Cols[iCol].Width = 60;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].DataType = typeof(int);
			if (Global.PersonalSetting.IsUseOriginalCurrency)
			{
				this.GridOIReport.Cols[iCol].Format = "#,##0.##";
			}
			else
			{
				this.GridOIReport.Cols[iCol].Format = "#,##0";
			}
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
			this.GridOIReport.Cols[iCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.GridOIReport.Cols[iCol].StyleFixedDisplay.ForeColor = System.Drawing.Color.White;
			this.GridOIReport.Cols[iCol].StyleFixed.BackColor = System.Drawing.Color.Red;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "帳號";
			this.GridOIReport.Cols[iCol].Name = "Account";
			this.GridOIReport.Cols[iCol].Width = 50;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "分帳";
			this.GridOIReport.Cols[iCol].Name = "Trader";
			this.GridOIReport.Cols[iCol].Width = 40;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
			// When isMultipleSalesId is false, the Trader column gets width 0 instead of being
			// hidden. It stays Visible, so it still counts in the header-alignment loop while
			// taking no screen space.
			if (!Global.Trader.isMultipleSalesId)
			{
				this.GridOIReport.Cols[iCol].Width = 0;
			}
			//invisible columns
			iCol++;
			// This column and the next three are hidden. Their #,### format has no zero
			// placeholder, so a value of 0 formats as an empty string and 1234 as 1,234.
			this.GridOIReport.Cols[iCol].Caption = "未沖銷買方選擇權巿值+未沖銷賣方選擇權巿值";
			this.GridOIReport.Cols[iCol].Name = "opt_value";
			this.GridOIReport.Cols[iCol].Format = "#,###";
			this.GridOIReport.Cols[iCol].Width = 80;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].Visible = false;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "原始保證金";
			this.GridOIReport.Cols[iCol].Name = "im";
			this.GridOIReport.Cols[iCol].Format = "#,###";
			this.GridOIReport.Cols[iCol].Width = 80;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].Visible = false;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "維持保證金";
			this.GridOIReport.Cols[iCol].Name = "mm";
			this.GridOIReport.Cols[iCol].Format = "#,###";
			this.GridOIReport.Cols[iCol].Width = 80;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].Visible = false;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "權利金收支";
			this.GridOIReport.Cols[iCol].Name = "premium";
			this.GridOIReport.Cols[iCol].Format = "#,###";
			this.GridOIReport.Cols[iCol].Width = 65;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].Visible = false;
			iCol++;
			this.GridOIReport.Cols[iCol].Caption = "商品代號";
			this.GridOIReport.Cols[iCol].Name = "Symbol";
			this.GridOIReport.Cols[iCol].Width = 70;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			iCol++;

            // ReferencePrice, TopmostPrice and ButtommostPrice get only a caption and a name here.
            // They stay visible until the end of the method, where they are hidden by name, so the
            // header-alignment loop still reaches them.
            this.GridOIReport.Cols[iCol].Caption = "ReferencePrice";
            this.GridOIReport.Cols[iCol].Name = "ReferencePrice";
            iCol++;
            this.GridOIReport.Cols[iCol].Caption = "TopmostPrice";
            this.GridOIReport.Cols[iCol].Name = "TopmostPrice";
            iCol++;
            this.GridOIReport.Cols[iCol].Caption = "ButtommostPrice";
            this.GridOIReport.Cols[iCol].Name = "ButtommostPrice";
            iCol++;

			// stock_amt, avg_stock_amt and sum_dividend are typed int and, unlike the four columns
			// above, are not hidden.
			this.GridOIReport.Cols[iCol].Caption = "市場契約乘數";
			this.GridOIReport.Cols[iCol].Name = "stock_amt";
			this.GridOIReport.Cols[iCol].Width = 80;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].DataType = typeof(int);
			iCol++;

			this.GridOIReport.Cols[iCol].Caption = "成本契約乘數平均";
			this.GridOIReport.Cols[iCol].Name = "avg_stock_amt";
			this.GridOIReport.Cols[iCol].Width = 100;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			this.GridOIReport.Cols[iCol].DataType = typeof(int);
			iCol++;

			this.GridOIReport.Cols[iCol].Caption = "配息調整總值";
			this.GridOIReport.Cols[iCol].Name = "sum_dividend";
			this.GridOIReport.Cols[iCol].Width = 80;
			this.GridOIReport.Cols[iCol].AllowEditing = false;
			// No increment follows this block, so when IsCheckOpenCloseAmount is false iCol ends
			// at 36, the index of sum_dividend.
			this.GridOIReport.Cols[iCol].DataType = typeof(int);

			//新增開平倉欄位
			if (Global.IsCheckOpenCloseAmount)
			{
				// Each block in this branch increments first, continuing from sum_dividend at 36,
				// so the eight extra columns take indexes 37 to 44 and iCol ends at 44.
				iCol++;
				this.GridOIReport.Cols[iCol].Caption = "當沖在倉";
				this.GridOIReport.Cols[iCol].Name = "LotsDayTrade";
				this.GridOIReport.Cols[iCol].Width = 50;
				this.GridOIReport.Cols[iCol].AllowEditing = false;
				this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;

				iCol++;
				this.GridOIReport.Cols[iCol].Caption = "close_qty_Old";
				this.GridOIReport.Cols[iCol].Name = "close_qty_Old";
				this.GridOIReport.Cols[iCol].Width = 50;
				this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
				this.GridOIReport.Cols[iCol].DataType = typeof(double);
				this.GridOIReport.Cols[iCol].Format = "###0.##";

				iCol++;
				this.GridOIReport.Cols[iCol].Caption = "close_amt_Old";
				this.GridOIReport.Cols[iCol].Name = "close_amt_Old";
				this.GridOIReport.Cols[iCol].Width = 50;
				this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
				this.GridOIReport.Cols[iCol].DataType = typeof(double);
				this.GridOIReport.Cols[iCol].Format = "###0.##";

				iCol++;
				this.GridOIReport.Cols[iCol].Caption = "open_amt_Old";
				this.GridOIReport.Cols[iCol].Name = "open_amt_Old";
				this.GridOIReport.Cols[iCol].Width = 50;
				this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
				this.GridOIReport.Cols[iCol].DataType = typeof(double);
				this.GridOIReport.Cols[iCol].Format = "###0.##";

				iCol++;
				// Index 0 already carries the name float_margin, so with this switch on two
				// columns share that name and a lookup by name cannot tell them apart.
				this.GridOIReport.Cols[iCol].Caption = "float_margin";
				this.GridOIReport.Cols[iCol].Name = "float_margin";
				this.GridOIReport.Cols[iCol].Width = 50;
				this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
				this.GridOIReport.Cols[iCol].DataType = typeof(double);
				this.GridOIReport.Cols[iCol].Format = "###0.##";

				iCol++;
				this.GridOIReport.Cols[iCol].Caption = "f_comp_plus";
				this.GridOIReport.Cols[iCol].Name = "f_comp_plus";
				this.GridOIReport.Cols[iCol].Width = 50;
				this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
				this.GridOIReport.Cols[iCol].DataType = typeof(double);
				this.GridOIReport.Cols[iCol].Format = "###0.##";

				iCol++;
				this.GridOIReport.Cols[iCol].Caption = "f_comp_minus";
				this.GridOIReport.Cols[iCol].Name = "f_comp_minus";
				this.GridOIReport.Cols[iCol].Width = 50;
				this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
				this.GridOIReport.Cols[iCol].DataType = typeof(double);
				this.GridOIReport.Cols[iCol].Format = "###0.##";

				iCol++;
				this.GridOIReport.Cols[iCol].Caption = "reduce_im_amt";
				this.GridOIReport.Cols[iCol].Name = "reduce_im_amt";
				this.GridOIReport.Cols[iCol].Width = 50;
				this.GridOIReport.Cols[iCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
				this.GridOIReport.Cols[iCol].DataType = typeof(double);
				this.GridOIReport.Cols[iCol].Format = "###0.##";
			}

			// The pre-increment turns the last index into a count and sets the column collection
			// to exactly that size: 37 columns without the open-close switch and 45 with it.
			GridOIReport.Cols.Count = ++iCol;

			// Runs after Cols.Count is final, so it covers every configured column. Columns whose
			// Visible is false, such as CP, opt_value, im, mm and premium, keep whatever header
			// alignment they already had.
			for (int i = 0; i < this.GridOIReport.Cols.Count; i++)
			{
				if (GridOIReport.Cols[i].Visible)
				{
					this.GridOIReport.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
				}
			}

			// ModifyField runs on the fully configured grid, before the frozen-column count and
			// the hiding of the three price columns, so those later steps see the grid as that
			// call leaves it.
			TChangeStyleForm tChangeStyleForm = new TChangeStyleForm(this.GridOIReport, false);
			tChangeStyleForm.ModifyField();

			// Frozen is reset to 0, then raised by one for each of the first two positions whose
			// name is CommodityFullName or BS, so it ends at 0, 1 or 2. In the order built above,
			// positions 0 and 1 hold float_margin and 累積交易稅, so the count stays 0 unless the
			// columns are in a different order by this point. The loop needs at least two columns.
			this.GridOIReport.Cols.Frozen = 0;
			for (int i = 0; i < 2; i++)
			{
				if (GridOIReport.Cols[i].Name == "CommodityFullName" || GridOIReport.Cols[i].Name == "BS")
				{
					GridOIReport.Cols.Frozen++;
				}
			}

			// These three columns are hidden by name rather than by index, so the step works
			// whatever their position. It must come after the columns have been given these names.
			this.GridOIReport.Cols["ReferencePrice"].Visible = false;
			this.GridOIReport.Cols["TopmostPrice"].Visible = false;
			this.GridOIReport.Cols["ButtommostPrice"].Visible = false;

			// 指定 Owner-draw，來設定自已的顏色
			GridOIReport.DrawMode = DrawModeEnum.OwnerDraw;
			// The handler is attached last, after the layout and styles are set. With DrawMode set
			// to OwnerDraw, the grid raises OwnerDrawCell for cells as it paints them.
			GridOIReport.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.GridOIReport_OwnerDrawCell);
		}
    }
}
