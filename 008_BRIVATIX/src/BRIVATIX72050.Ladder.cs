/*
 * Sets up and sizes the bid/ask price ladder grid `dgBidAsk`, which is bound to the `DtOwnBidAsk`
 * table. `ShowBest` first creates named cell styles from the personal font size and
 * `ColorSetting`. It then adds fourteen columns in a fixed order: bid detail columns, the central
 * Price column, then the mirrored ask columns. Finally it sizes the columns, clears the table and
 * switches to owner drawing through `BestGrid_OwnerDrawCell`. `BRIVATIX72051_Resize` splits the
 * grid's usable width among the visible columns by fixed weights, so only Price, the two size
 * columns and the two OwnBid/OwnAsk columns take space while the rest stay hidden.
 */
using System;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using Newtonsoft.Json;
using C1.Win.C1FlexGrid.Util;
using System.Runtime.Remoting;
using System.Linq;
using System.Security.Cryptography;

namespace BRIVATIX
{
	public partial class BRIVATIX72050 : TBrivatixForm
	{
		void ShowBest()
		{
			// Binds the grid to the table's default view before any styles or columns are
			// configured, with an empty data member.
			this.dgBidAsk.SetDataBinding(DtOwnBidAsk.DefaultView, "");

			dgBidAsk.Font = new System.Drawing.Font("Arial", Global.PersonalSetting.MiniTradeFontSize, Global.PersonalSetting.MiniTradeFontBidAskBold, GraphicsUnit.Pixel, ((byte)(136)));
			dgBidAsk.Styles["Fixed"].Font = new System.Drawing.Font("新細明體", Global.PersonalSetting.MiniTradeFontSize - 1f, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
			dgBidAsk.Styles["Fixed"].TextAlign = TextAlignEnum.CenterCenter;
			dgBidAsk.Styles["Frozen"].Font = new System.Drawing.Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);

			// These named styles are registered on the grid but not given to any column here,
			// except Price and PriceFixed further down. Code that refers to them by name expects
			// these exact strings.
			CellStyle StyleBidPartial = dgBidAsk.Styles.Add("BidPartialFill");
			StyleBidPartial.ForeColor = ColorSetting.Instance.ColorTopPrc;
			StyleBidPartial.BackColor = Color.Yellow;

			CellStyle StyleAskPartial = dgBidAsk.Styles.Add("AskPartialFill");
			StyleAskPartial.ForeColor = ColorSetting.Instance.ColorBtmPrc;
			StyleAskPartial.BackColor = Color.Yellow;

			CellStyle StyleBidStop = dgBidAsk.Styles.Add("BidStop");
			StyleBidStop.ForeColor = ColorSetting.Instance.ColorB;
			StyleBidStop.BackColor = Color.YellowGreen;

			CellStyle StyleAskStop = dgBidAsk.Styles.Add("AskStop");
			StyleAskStop.ForeColor = ColorSetting.Instance.ColorS;
			StyleAskStop.BackColor = Color.YellowGreen;

			CellStyle StyleBidStopLimit = dgBidAsk.Styles.Add("BidStopLimit");
			StyleBidStopLimit.ForeColor = ColorSetting.Instance.ColorB;
			StyleBidStopLimit.BackColor = Color.Gray;

			CellStyle StyleAskStopLimit = dgBidAsk.Styles.Add("AskStopLimit");
			StyleAskStopLimit.ForeColor = ColorSetting.Instance.ColorS;
			StyleAskStopLimit.BackColor = Color.Gray;

			CellStyle StylePrice = dgBidAsk.Styles.Add("Price");
			StylePrice.Font = new System.Drawing.Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
			StylePrice.ForeColor = ColorSetting.Instance.MiniMid;
			StylePrice.BackColor = ColorSetting.Instance.MiniMidBg;

			CellStyle StylePriceFixed = dgBidAsk.Styles.Add("PriceFixed");
			// The header font shrinks with the setting but never drops below 9.5 pixels. For
			// example, size 16 gives 16 × 0.74 = 11.84, rounded to 11.8; size 12 gives 8.88,
			// rounded to 8.9, which is then raised to 9.5.
			StylePriceFixed.Font = new System.Drawing.Font("Arial Narrow", Math.Max(9.5f, (float)Math.Round(Global.PersonalSetting.MiniTradeFontSize * 0.74f, 1)), FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
			StylePriceFixed.ForeColor = Color.Black;
			StylePriceFixed.BackColor = Color.White;
			StylePriceFixed.TextAlign = TextAlignEnum.CenterBottom;

			CellStyle StyleTopPrc = dgBidAsk.Styles.Add("TopPrc");
			StyleTopPrc.Font = new System.Drawing.Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
			StyleTopPrc.ForeColor = Color.White;
			StyleTopPrc.BackColor = ColorSetting.Instance.ColorTopPrc;

			CellStyle StyleBtmPrc = dgBidAsk.Styles.Add("BtmPrc");
			StyleBtmPrc.Font = new System.Drawing.Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
			StyleBtmPrc.ForeColor = Color.White;
			StyleBtmPrc.BackColor = ColorSetting.Instance.ColorBtmPrc;

			CellStyle StyleLastPrice = dgBidAsk.Styles.Add("LastPrice");
			StyleLastPrice.Font = new System.Drawing.Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
			StyleLastPrice.ForeColor = ColorSetting.Instance.MiniPrice;
			StyleLastPrice.BackColor = ColorSetting.Instance.MiniPriceBg;

			CellStyle StyleLastTopPrc = dgBidAsk.Styles.Add("LastTopPrc");
			StyleLastTopPrc.Font = new System.Drawing.Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
			StyleLastTopPrc.ForeColor = Color.Yellow;
			StyleLastTopPrc.BackColor = ColorSetting.Instance.ColorTopPrc;

			CellStyle StyleLastBtmPrc = dgBidAsk.Styles.Add("LastBtmPrc");
			StyleLastBtmPrc.Font = new System.Drawing.Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
			StyleLastBtmPrc.ForeColor = Color.Yellow;
			StyleLastBtmPrc.BackColor = ColorSetting.Instance.ColorBtmPrc;

			CellStyle StyleBidSz = dgBidAsk.Styles.Add("BidSz");
			StyleBidSz.Font = new System.Drawing.Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
			StyleBidSz.ForeColor = ColorSetting.Instance.ColorTopPrc;
			StyleBidSz.BackColor = ColorSetting.Instance.ColorBC;

			CellStyle StyleAskSz = dgBidAsk.Styles.Add("AskSz");
			StyleAskSz.Font = new System.Drawing.Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
			StyleAskSz.ForeColor = ColorSetting.Instance.ColorBtmPrc;
			StyleAskSz.BackColor = ColorSetting.Instance.ColorSC;

			// Mark and LastPriceMark share the bold font, royal-blue text and single 1-pixel
			// border; they differ only in background colour.
			CellStyle StyleMark = dgBidAsk.Styles.Add("Mark");
			StyleMark.Font = new System.Drawing.Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
			StyleMark.ForeColor = Color.RoyalBlue;
			StyleMark.Border.Color = Color.RoyalBlue;
			StyleMark.BackColor = Color.FromArgb(255, 255, 230);
			StyleMark.Border.Style = BorderStyleEnum.Single;
			StyleMark.Border.Width = 1;

			CellStyle StyleLastPriceMark = dgBidAsk.Styles.Add("LastPriceMark");
			StyleLastPriceMark.Font = new System.Drawing.Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
			StyleLastPriceMark.ForeColor = Color.RoyalBlue;
			StyleLastPriceMark.Border.Color = Color.RoyalBlue;
			StyleLastPriceMark.BackColor = ColorSetting.Instance.MiniPriceBg;
			StyleLastPriceMark.Border.Style = BorderStyleEnum.Single;
			StyleLastPriceMark.Border.Width = 1;

			// Starting at -1 and incrementing after each `Cols.Add` keeps `i` equal to the index
			// of the column just added, so the next lines configure that column.
			int i = -1;

			// BidList and AskList hold string data and sit at the two outer ends; like the stop,
			// stop-limit, partial and mark columns, they are hidden and are not given width.
			dgBidAsk.Cols.Add(); i++;
			dgBidAsk.Cols[i].Caption = "BidSize";
			dgBidAsk.Cols[i].Name = "BidList";
			dgBidAsk.Cols[i].DataType = typeof(string);
			dgBidAsk.Cols[i].Visible = false;

			dgBidAsk.Cols.Add(); i++;
			dgBidAsk.Cols[i].Caption = "SL";
			dgBidAsk.Cols[i].Name = "BidStopLimit";
			dgBidAsk.Cols[i].DataType = typeof(UInt16);
			dgBidAsk.Cols[i].Visible = false;

			dgBidAsk.Cols.Add(); i++;
			dgBidAsk.Cols[i].Caption = "價優";
			dgBidAsk.Cols[i].Name = "BidStop";
			dgBidAsk.Cols[i].DataType = typeof(UInt16);
			dgBidAsk.Cols[i].Format = "####";
			dgBidAsk.Cols[i].TextAlign = TextAlignEnum.RightCenter;
			dgBidAsk.Cols[i].TextAlignFixed = TextAlignEnum.GeneralCenter;
			dgBidAsk.Cols[i].Style.ForeColor = ColorSetting.Instance.ColorB;
			dgBidAsk.Cols[i].StyleFixed.BackColor = Color.Yellow;
			dgBidAsk.Cols[i].Visible = false;

			dgBidAsk.Cols.Add(); i++;
			dgBidAsk.Cols[i].Caption = "成優";
			dgBidAsk.Cols[i].Name = "OwnBid";
			dgBidAsk.Cols[i].DataType = typeof(UInt16);
			dgBidAsk.Cols[i].Format = "####";
			dgBidAsk.Cols[i].TextAlign = TextAlignEnum.RightCenter;
			dgBidAsk.Cols[i].TextAlignFixed = TextAlignEnum.GeneralCenter;
			dgBidAsk.Cols[i].Style.ForeColor = ColorSetting.Instance.ColorB;
			dgBidAsk.Cols[i].StyleFixed.BackColor = Color.Yellow;

			dgBidAsk.Cols.Add(); i++;
			dgBidAsk.Cols[i].Caption = "買";
			dgBidAsk.Cols[i].Name = "BidSz";
			dgBidAsk.Cols[i].TextAlign = TextAlignEnum.RightCenter;
			dgBidAsk.Cols[i].TextAlignFixed = TextAlignEnum.GeneralCenter;

			dgBidAsk.Cols.Add(); i++;
			dgBidAsk.Cols[i].Caption = "BidPartialSz";
			dgBidAsk.Cols[i].Name = "BidPartialSz";
			dgBidAsk.Cols[i].DataType = typeof(UInt16);
			dgBidAsk.Cols[i].Visible = false;

			dgBidAsk.Cols.Add(); i++;
			dgBidAsk.Cols[i].Caption = "PriceMark";
			dgBidAsk.Cols[i].Name = "PriceMark";
			dgBidAsk.Cols[i].DataType = typeof(UInt16);
			dgBidAsk.Cols[i].Visible = false;

			// Price is the only column using the shared "Price" style object, and its header uses
			// PriceFixed, so both must already be added to `dgBidAsk.Styles` above.
			dgBidAsk.Cols.Add(); i++;
			dgBidAsk.Cols[i].Caption = "";
			dgBidAsk.Cols[i].Name = "Price";
			dgBidAsk.Cols[i].Style = dgBidAsk.Styles["Price"];
			dgBidAsk.Cols[i].Format = "#";
			dgBidAsk.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
			dgBidAsk.Cols["Price"].StyleFixed = dgBidAsk.Styles["PriceFixed"];

			dgBidAsk.Cols.Add(); i++;
			dgBidAsk.Cols[i].Caption = "AskPartialSz";
			dgBidAsk.Cols[i].Name = "AskPartialSz";
			dgBidAsk.Cols[i].DataType = typeof(UInt16);
			dgBidAsk.Cols[i].Visible = false;

			dgBidAsk.Cols.Add(); i++;
			dgBidAsk.Cols[i].Caption = "賣";
			dgBidAsk.Cols[i].Name = "AskSz";
			dgBidAsk.Cols[i].TextAlign = TextAlignEnum.RightCenter;
			dgBidAsk.Cols[i].TextAlignFixed = TextAlignEnum.GeneralCenter;

			dgBidAsk.Cols.Add(); i++;
			dgBidAsk.Cols[i].Caption = "成優";
			dgBidAsk.Cols[i].Name = "OwnAsk";
			dgBidAsk.Cols[i].DataType = typeof(UInt16);
			dgBidAsk.Cols[i].Format = "####";
			dgBidAsk.Cols[i].TextAlign = TextAlignEnum.RightCenter;
			dgBidAsk.Cols[i].TextAlignFixed = TextAlignEnum.GeneralCenter;
			dgBidAsk.Cols[i].Style.ForeColor = ColorSetting.Instance.ColorS;
			dgBidAsk.Cols[i].StyleFixed.BackColor = Color.Yellow;

			dgBidAsk.Cols.Add(); i++;
			dgBidAsk.Cols[i].Caption = "價優";
			dgBidAsk.Cols[i].Name = "AskStop";
			dgBidAsk.Cols[i].DataType = typeof(UInt16);
			dgBidAsk.Cols[i].Format = "####";
			dgBidAsk.Cols[i].TextAlign = TextAlignEnum.RightCenter;
			dgBidAsk.Cols[i].TextAlignFixed = TextAlignEnum.GeneralCenter;
			dgBidAsk.Cols[i].Style.ForeColor = ColorSetting.Instance.ColorS;
			dgBidAsk.Cols[i].StyleFixed.BackColor = Color.Yellow;
			dgBidAsk.Cols[i].Visible = false;

			dgBidAsk.Cols.Add(); i++;
			dgBidAsk.Cols[i].Caption = "SL";
			dgBidAsk.Cols[i].Name = "AskStopLimit";
			dgBidAsk.Cols[i].DataType = typeof(UInt16);
			dgBidAsk.Cols[i].Visible = false;

			dgBidAsk.Cols.Add(); i++;			
			dgBidAsk.Cols[i].Caption = "AskSize";
			dgBidAsk.Cols[i].Name = "AskList";
			dgBidAsk.Cols[i].DataType = typeof(string);
			dgBidAsk.Cols[i].Visible = false;

			// After the fourteenth Add, `i` is 13, so this sets the column count to 14, exactly
			// the columns configured above.
			dgBidAsk.Cols.Count = ++i;

			// These colour overrides are applied by name once all columns exist, on top of the
			// per-column settings made while adding them.
			dgBidAsk.Cols["BidSz"].StyleFixed.BackColor = ColorSetting.Instance.ColorTopPrc;
			dgBidAsk.Cols["BidSz"].Style.ForeColor = ColorSetting.Instance.ColorB;
			dgBidAsk.Cols["BidSz"].Style.BackColor = ColorSetting.Instance.ColorBC;

			dgBidAsk.Cols["AskSz"].StyleFixed.BackColor = ColorSetting.Instance.ColorBtmPrc;
			dgBidAsk.Cols["AskSz"].Style.ForeColor = ColorSetting.Instance.ColorS;
			dgBidAsk.Cols["AskSz"].Style.BackColor = ColorSetting.Instance.ColorSC;

			dgBidAsk.Cols["OwnBid"].Style.BackColor = ColorSetting.Instance.ColorBC2;
			dgBidAsk.Cols["OwnAsk"].Style.BackColor = ColorSetting.Instance.ColorSC2;

			// Passing a null event skips the resize handler's "already fits" shortcut, so widths
			// are always computed here; the column count now meets the handler's minimum of 10.
			BRIVATIX72051_Resize(null, null);

			DtOwnBidAsk.Clear();
			// Owner drawing is enabled and the handler attached only after the columns and styles
			// it may read exist.
			dgBidAsk.DrawMode = DrawModeEnum.OwnerDraw;
			dgBidAsk.OwnerDrawCell += new OwnerDrawCellEventHandler(BestGrid_OwnerDrawCell);
		}
		/// <summary>
		/// Gives each visible column a share of the usable width in proportion to its weight: Price
		/// 1.1, OwnBid and OwnAsk 0.5, BidSz and AskSz 1, any other visible column 0.8.
		/// </summary>
		void BRIVATIX72051_Resize(object sender, System.EventArgs e)
		{
			// Returns until `ShowBest` has built the columns, for example when a resize event
			// fires before the grid is set up.
			if (dgBidAsk.Cols.Count < 10)
			{
				return;
			}

			// The non-client border is the outer width minus the client width. A measured value
			// under 10 is replaced by 21 pixels.
			int Border = dgBidAsk.Width - dgBidAsk.ClientSize.Width;
			if (Border < 10)
			{
				Border = (int)21;
			}

			// Only real resize events can take this shortcut. If the last column's right edge
			// already lies within 5 pixels of the usable width, the layout is left as it is.
			if (e != null)
			{
				if (Math.Abs(dgBidAsk.Width - Border - dgBidAsk.Cols[dgBidAsk.Cols.Count - 1].Right) < 5)
				{
					return;
				}
			}

			// `Rate` scales each column's deviation from a base weight of 1; the first loop totals
			// the weights of visible columns.
			double WidthTmp = 0;
			double Rate = 0.1;

			for (int C = 0; C < dgBidAsk.Cols.Count; C++)
			{
				if (dgBidAsk.Cols[C].Visible)
				{
					if (dgBidAsk.Cols[C].Name == "Price")
					{
						WidthTmp += 1 + Rate * 1;
					}
					else if (dgBidAsk.Cols[C].Name == "OwnBid")
					{
						WidthTmp += 1 - Rate * 5;
					}
					else if (dgBidAsk.Cols[C].Name == "OwnAsk")
					{
						WidthTmp += 1 - Rate * 5;
					}
					else if (dgBidAsk.Cols[C].Name == "BidSz")
					{
						WidthTmp += 1;
					}
					else if (dgBidAsk.Cols[C].Name == "AskSz")
					{
						WidthTmp += 1;
					}
					else
					{
						WidthTmp += 1 - Rate * 2;
					}
				}
			}
			// The unit width is the usable width divided by the summed weights, rounded to two
			// decimals to drop floating-point noise from the repeated `Rate` multiplications. With
			// the default visible set the total is 0.5 + 1 + 1.1 + 1 + 0.5 = 4.1. A width of 431
			// with a 21-pixel border gives (431 − 21) / 4.1 = 100.
			int W = (int)((dgBidAsk.Width - Border) / (Math.Round(WidthTmp, 2)));
			// This loop must use the same weights as the first, or the columns will not fill the
			// width. With W = 100, Price gets 110, BidSz and AskSz get 100 each, and OwnBid and
			// OwnAsk get 50 each, totalling 410. Each width is truncated to an integer, so a few
			// pixels can be left over.
			for (int i = 0; i < dgBidAsk.Cols.Count; i++)
			{
				if (dgBidAsk.Cols[i].Visible)
				{
					if (dgBidAsk.Cols[i].Name == "Price")
					{
						dgBidAsk.Cols[i].Width = (int)(W * (1 + Rate * 1));
					}
					else if (dgBidAsk.Cols[i].Name == "OwnBid")
					{
						dgBidAsk.Cols[i].Width = (int)(W * (1 - Rate * 5));
					}
					else if (dgBidAsk.Cols[i].Name == "OwnAsk")
					{
						dgBidAsk.Cols[i].Width = (int)(W * (1 - Rate * 5));
					}
					else if (dgBidAsk.Cols[i].Name == "BidSz")
					{
						dgBidAsk.Cols[i].Width = W;
					}
					else if (dgBidAsk.Cols[i].Name == "AskSz")
					{
						dgBidAsk.Cols[i].Width = W;
					}
					else
					{
						dgBidAsk.Cols[i].Width = (int)(W * (1 - Rate * 2));
					}
				}
			}
		}
	}
}
