/*
 * Builds the bid/ask price-ladder grid for the MiniTradePlus control: a single method binds the
 * grid to the DtOwnBidAsk table's default view, registers dozens of named cell styles, then
 * creates a mirrored column layout with bid-side columns, a central Price column and ask-side
 * columns in reverse order. The column indices of the key columns are stored in the class's
 * intCol* fields, so code elsewhere in the partial class can address them by position. Column
 * widths are measured from one temporary sample row and then frozen, and the control's width is
 * set from the visible columns. Owner drawing is switched on only after all styles and columns
 * exist.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection.Emit;

namespace BRIVATIX
{
    public partial class MiniTradePlus : UserControl
    {
        /// <summary>
        /// Sets up dgBidAsk in a fixed order: data binding, fonts, named styles, columns,
        /// per-column colours, width measurement, then owner drawing. Nearly every font uses
        /// Global.PersonalSetting.MiniTradeFontSize in pixel units, so one setting scales the whole
        /// ladder. Colours come from ColorSetting.Instance and are copied into the styles here, so
        /// later changes to those settings show only after the styles are rebuilt.
        /// </summary>
        private void ShowBest()
        {
            // Binding to DefaultView rather than to the table lets the RowFilter changes near the
            // end of this method hide and show rows without touching the table's data.
            dgBidAsk.SetDataBinding(DtOwnBidAsk.DefaultView, "");

			// The body font for normal cells takes its FontStyle straight from
			// MiniTradeFontBidAskBold, so the user setting decides whether bid/ask numbers are
			// bold.
			dgBidAsk.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize,
                Global.PersonalSetting.MiniTradeFontBidAskBold, GraphicsUnit.Pixel, (byte)136);
            // Header cells use a font one pixel smaller than the body and always bold; for example
            // a font size of 14 gives 13-pixel bold headers.
            dgBidAsk.Styles["Fixed"].Font = new Font("新細明體", Global.PersonalSetting.MiniTradeFontSize - 1, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            // Bottom-centred header text keeps captions next to the data rows beneath them.
            dgBidAsk.Styles["Fixed"].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterBottom;
            // Frozen cells share the body size but are always bold, whatever
            // MiniTradeFontBidAskBold says.
            dgBidAsk.Styles["Frozen"].Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            
            // The partial-fill styles keep the side colour in the text (ColorTopPrc for bids,
            // ColorBtmPrc for asks) on a shared yellow background, so only the text colour tells
            // the sides apart. Every style added below is registered under a string name and can
            // be fetched later through dgBidAsk.Styles[name].
            C1.Win.C1FlexGrid.CellStyle sytBidPartialFill = dgBidAsk.Styles.Add("BidPartialFill");
            sytBidPartialFill.ForeColor = ColorSetting.Instance.ColorTopPrc;
            sytBidPartialFill.BackColor = Color.Yellow;
            C1.Win.C1FlexGrid.CellStyle sytAskPartialFill = dgBidAsk.Styles.Add("AskPartialFill");
            sytAskPartialFill.ForeColor = ColorSetting.Instance.ColorBtmPrc;
            sytAskPartialFill.BackColor = Color.Yellow;
            
            // Stop styles pair the buy/sell colours ColorB and ColorS with a YellowGreen
            // background; the stop-limit pair below uses Gray, so the two order kinds differ only
            // in background.
            C1.Win.C1FlexGrid.CellStyle sytBidStop = dgBidAsk.Styles.Add("BidStop");
            sytBidStop.ForeColor = ColorSetting.Instance.ColorB;
            sytBidStop.BackColor = Color.YellowGreen;
            C1.Win.C1FlexGrid.CellStyle sytAskStop = dgBidAsk.Styles.Add("AskStop");
            sytAskStop.ForeColor = ColorSetting.Instance.ColorS;
            sytAskStop.BackColor = Color.YellowGreen;
            // Same foreground rule as the stop styles, so a stop-limit level on the bid side is
            // still shown in the buy colour.
            C1.Win.C1FlexGrid.CellStyle sytBidStopLimit = dgBidAsk.Styles.Add("BidStopLimit");
            sytBidStopLimit.ForeColor = ColorSetting.Instance.ColorB;
            sytBidStopLimit.BackColor = Color.Gray;
            C1.Win.C1FlexGrid.CellStyle sytAskStopLimit = dgBidAsk.Styles.Add("AskStopLimit");
            sytAskStopLimit.ForeColor = ColorSetting.Instance.ColorS;
            sytAskStopLimit.BackColor = Color.Gray;
            
            // The Price style is given to the whole Price column further down, so its font,
            // colours and alignment become the default for every price cell.
            C1.Win.C1FlexGrid.CellStyle sytPrice = dgBidAsk.Styles.Add("Price");
            sytPrice.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytPrice.ForeColor = ColorSetting.Instance.MiniMid;
            sytPrice.BackColor = ColorSetting.Instance.MiniMidBg;
            // The configurable PriceTextAlign applies only when DomesticSz is true; otherwise
            // price text is always centred.
            sytPrice.TextAlign = Global.PersonalSetting.DomesticSz ? Global.PersonalSetting.PriceTextAlign : C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            // PriceFixed styles the Price column header. Its font size is 74% of the body size
            // rounded to one decimal, with 9.5 pixels as the floor: a size of 16 gives 11.84,
            // rounded to 11.8; a size of 12 gives 8.88, rounded to 8.9, which is raised to 9.5.
            C1.Win.C1FlexGrid.CellStyle sytPriceFixed = dgBidAsk.Styles.Add("PriceFixed");
            // Math.Round with one digit runs before Math.Max, so the 9.5 floor is compared against
            // the already rounded value.
            sytPriceFixed.Font = new Font("Arial Narrow",
                Math.Max(9.5f, (float)Math.Round(Global.PersonalSetting.MiniTradeFontSize * 0.74f, 1)), FontStyle.Regular, GraphicsUnit.Pixel, (byte)136);
            sytPriceFixed.ForeColor = Color.Black;
            sytPriceFixed.BackColor = Color.White;
            sytPriceFixed.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterTop;
            
            // TopPrc, TopPrc2 and TopPrc3 are built with identical settings (white bold text on
            // ColorTopPrc). They exist as separate names, so each can be changed on its own
            // without affecting cells that use the others.
            C1.Win.C1FlexGrid.CellStyle sytTopPrc = dgBidAsk.Styles.Add("TopPrc");
            sytTopPrc.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytTopPrc.ForeColor = Color.White;
            sytTopPrc.BackColor = ColorSetting.Instance.ColorTopPrc;
            // Identical to TopPrc at this point; only the name differs.
            C1.Win.C1FlexGrid.CellStyle sytTopPrc2 = dgBidAsk.Styles.Add("TopPrc2");
            sytTopPrc2.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytTopPrc2.ForeColor = Color.White;
            sytTopPrc2.BackColor = ColorSetting.Instance.ColorTopPrc;
            C1.Win.C1FlexGrid.CellStyle sytTopPrc3 = dgBidAsk.Styles.Add("TopPrc3");
            sytTopPrc3.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytTopPrc3.ForeColor = Color.White;
            sytTopPrc3.BackColor = ColorSetting.Instance.ColorTopPrc;
            
            // The Mark variants repeat the matching base style and add a one-pixel double
            // RoyalBlue border. That same border is the marked-cell signal across this method:
            // every style whose name ends in Mark gets it, while the base style keeps its own
            // border or none.
            C1.Win.C1FlexGrid.CellStyle sytTopPrcMark = dgBidAsk.Styles.Add("TopPrcMark");
            sytTopPrcMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytTopPrcMark.ForeColor = Color.White;
            sytTopPrcMark.BackColor = ColorSetting.Instance.ColorTopPrc;
            sytTopPrcMark.Border.Color = Color.RoyalBlue;
            sytTopPrcMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytTopPrcMark.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytTopPrcMark2 = dgBidAsk.Styles.Add("TopPrcMark2");
            sytTopPrcMark2.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytTopPrcMark2.ForeColor = Color.White;
            sytTopPrcMark2.BackColor = ColorSetting.Instance.ColorTopPrc;
            sytTopPrcMark2.Border.Color = Color.RoyalBlue;
            sytTopPrcMark2.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytTopPrcMark2.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytTopPrcMark3 = dgBidAsk.Styles.Add("TopPrcMark3");
            sytTopPrcMark3.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytTopPrcMark3.ForeColor = Color.White;
            sytTopPrcMark3.BackColor = ColorSetting.Instance.ColorTopPrc;
            sytTopPrcMark3.Border.Color = Color.RoyalBlue;
            sytTopPrcMark3.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytTopPrcMark3.Border.Width = 1;

            // Bottom-price counterparts of the TopPrc family: white bold text on ColorBtmPrc,
            // again in three identical named copies.
            C1.Win.C1FlexGrid.CellStyle sytBtmPrc = dgBidAsk.Styles.Add("BtmPrc");
            sytBtmPrc.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytBtmPrc.ForeColor = Color.White;
            sytBtmPrc.BackColor = ColorSetting.Instance.ColorBtmPrc;
            C1.Win.C1FlexGrid.CellStyle sytBtmPrc2 = dgBidAsk.Styles.Add("BtmPrc2");
            sytBtmPrc2.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytBtmPrc2.ForeColor = Color.White;
            sytBtmPrc2.BackColor = ColorSetting.Instance.ColorBtmPrc;
            C1.Win.C1FlexGrid.CellStyle sytBtmPrc3 = dgBidAsk.Styles.Add("BtmPrc3");
            sytBtmPrc3.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytBtmPrc3.ForeColor = Color.White;
            sytBtmPrc3.BackColor = ColorSetting.Instance.ColorBtmPrc;
            
            // Marked versions of the three BtmPrc styles, each adding the same RoyalBlue double
            // border used by the TopPrcMark family.
            C1.Win.C1FlexGrid.CellStyle sytBtmPrcMark = dgBidAsk.Styles.Add("BtmPrcMark");
            sytBtmPrcMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytBtmPrcMark.ForeColor = Color.White;
            sytBtmPrcMark.BackColor = ColorSetting.Instance.ColorBtmPrc;
            sytBtmPrcMark.Border.Color = Color.RoyalBlue;
            sytBtmPrcMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytBtmPrcMark.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytBtmPrcMark2 = dgBidAsk.Styles.Add("BtmPrcMark2");
            sytBtmPrcMark2.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytBtmPrcMark2.ForeColor = Color.White;
            sytBtmPrcMark2.BackColor = ColorSetting.Instance.ColorBtmPrc;
            sytBtmPrcMark2.Border.Color = Color.RoyalBlue;
            sytBtmPrcMark2.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytBtmPrcMark2.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytBtmPrcMark3 = dgBidAsk.Styles.Add("BtmPrcMark3");
            sytBtmPrcMark3.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytBtmPrcMark3.ForeColor = Color.White;
            sytBtmPrcMark3.BackColor = ColorSetting.Instance.ColorBtmPrc;
            sytBtmPrcMark3.Border.Color = Color.RoyalBlue;
            sytBtmPrcMark3.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytBtmPrcMark3.Border.Width = 1;
            
            // LastPrice uses the MiniPrice colours. The Up and Down variants replace them with the
            // buy pair (ColorBC on ColorB) or the sell pair (ColorSC on ColorS), so the colour of
            // the last-price cell reflects direction.
            C1.Win.C1FlexGrid.CellStyle sytLastPrice = dgBidAsk.Styles.Add("LastPrice");
            sytLastPrice.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastPrice.ForeColor = ColorSetting.Instance.MiniPrice;
            sytLastPrice.BackColor = ColorSetting.Instance.MiniPriceBg;
            // Up uses ColorBC as text on a ColorB background, the reverse of how the bid columns
            // pair those two colours.
            C1.Win.C1FlexGrid.CellStyle sytLastPriceUp = dgBidAsk.Styles.Add("LastPriceUp");
            sytLastPriceUp.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastPriceUp.ForeColor = ColorSetting.Instance.ColorBC;
            sytLastPriceUp.BackColor = ColorSetting.Instance.ColorB;
            // Same as LastPriceUp plus the RoyalBlue mark border.
            C1.Win.C1FlexGrid.CellStyle sytLastPriceUpMark = dgBidAsk.Styles.Add("LastPriceUpMark");
            sytLastPriceUpMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastPriceUpMark.ForeColor = ColorSetting.Instance.ColorBC;
            sytLastPriceUpMark.BackColor = ColorSetting.Instance.ColorB;
            sytLastPriceUpMark.Border.Color = Color.RoyalBlue;
            sytLastPriceUpMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLastPriceUpMark.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytLastPriceDown = dgBidAsk.Styles.Add("LastPriceDown");
            sytLastPriceDown.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastPriceDown.ForeColor = ColorSetting.Instance.ColorSC;
            sytLastPriceDown.BackColor = ColorSetting.Instance.ColorS;
            C1.Win.C1FlexGrid.CellStyle sytLastPriceDownMark = dgBidAsk.Styles.Add("LastPriceDownMark");
            sytLastPriceDownMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastPriceDownMark.ForeColor = ColorSetting.Instance.ColorSC;
            sytLastPriceDownMark.BackColor = ColorSetting.Instance.ColorS;
            sytLastPriceDownMark.Border.Color = Color.RoyalBlue;
            sytLastPriceDownMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLastPriceDownMark.Border.Width = 1;

            // Average-price styles come in a buy family (red text and border on AvgBuyColorBG) and
            // a sell family (green on AvgSellColorBG). In the Mark variants the red or green
            // border is replaced by RoyalBlue, which keeps them consistent with the other marked
            // styles.
            C1.Win.C1FlexGrid.CellStyle sytBAvgPrice = dgBidAsk.Styles.Add("BAvgPrice");
            sytBAvgPrice.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytBAvgPrice.ForeColor = Color.Red;
            sytBAvgPrice.Border.Color = Color.Red;
            sytBAvgPrice.BackColor = ColorSetting.Instance.AvgBuyColorBG;
            sytBAvgPrice.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytBAvgPrice.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytBAvgPriceMark = dgBidAsk.Styles.Add("BAvgPriceMark");
            sytBAvgPriceMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytBAvgPriceMark.ForeColor = Color.Red;
            sytBAvgPriceMark.Border.Color = Color.RoyalBlue;
            sytBAvgPriceMark.BackColor = ColorSetting.Instance.AvgBuyColorBG;
            sytBAvgPriceMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytBAvgPriceMark.Border.Width = 1;
            // The LastBAvgPrice and LastSAvgPrice variants swap the average-price background for
            // MiniPriceBg but keep the red or green text and border. A cell that is both the last
            // price and an average price therefore still shows the last-price background.
            C1.Win.C1FlexGrid.CellStyle sytLastBAvgPrice = dgBidAsk.Styles.Add("LastBAvgPrice");
            sytLastBAvgPrice.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastBAvgPrice.ForeColor = Color.Red;
            sytLastBAvgPrice.Border.Color = Color.Red;
            sytLastBAvgPrice.BackColor = ColorSetting.Instance.MiniPriceBg;
            sytLastBAvgPrice.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLastBAvgPrice.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytLastBAvgPriceMark = dgBidAsk.Styles.Add("LastBAvgPriceMark");
            sytLastBAvgPriceMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastBAvgPriceMark.ForeColor = Color.Red;
            sytLastBAvgPriceMark.Border.Color = Color.RoyalBlue;
            sytLastBAvgPriceMark.BackColor = ColorSetting.Instance.MiniPriceBg;
            sytLastBAvgPriceMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLastBAvgPriceMark.Border.Width = 1;
            // Sell-side mirror of the buy average styles, built in the same four forms: plain,
            // marked, last and last marked.
            C1.Win.C1FlexGrid.CellStyle sytSAvgPrice = dgBidAsk.Styles.Add("SAvgPrice");
            sytSAvgPrice.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytSAvgPrice.ForeColor = Color.Green;
            sytSAvgPrice.Border.Color = Color.Green;
            sytSAvgPrice.BackColor = ColorSetting.Instance.AvgSellColorBG;
            sytSAvgPrice.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytSAvgPrice.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytSAvgPriceMark = dgBidAsk.Styles.Add("SAvgPriceMark");
            sytSAvgPriceMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytSAvgPriceMark.ForeColor = Color.Green;
            sytSAvgPriceMark.Border.Color = Color.RoyalBlue;
            sytSAvgPriceMark.BackColor = ColorSetting.Instance.AvgSellColorBG;
            sytSAvgPriceMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytSAvgPriceMark.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytLastSAvgPrice = dgBidAsk.Styles.Add("LastSAvgPrice");
            sytLastSAvgPrice.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastSAvgPrice.ForeColor = Color.Green;
            sytLastSAvgPrice.Border.Color = Color.Green;
            sytLastSAvgPrice.BackColor = ColorSetting.Instance.MiniPriceBg;
            sytLastSAvgPrice.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLastSAvgPrice.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytLastSAvgPriceMark = dgBidAsk.Styles.Add("LastSAvgPriceMark");
            sytLastSAvgPriceMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastSAvgPriceMark.ForeColor = Color.Green;
            sytLastSAvgPriceMark.Border.Color = Color.RoyalBlue;
            sytLastSAvgPriceMark.BackColor = ColorSetting.Instance.MiniPriceBg;
            sytLastSAvgPriceMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLastSAvgPriceMark.Border.Width = 1;

            // Mark is the plain marked style with RoyalBlue text and border on MarkBG;
            // LastPriceMark uses the same border on the last-price background.
            C1.Win.C1FlexGrid.CellStyle sytMark = dgBidAsk.Styles.Add("Mark");
            sytMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytMark.ForeColor = Color.RoyalBlue;
            sytMark.Border.Color = Color.RoyalBlue;
            sytMark.BackColor = ColorSetting.Instance.MarkBG;
            sytMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytMark.Border.Width = 1;
            // Combines the last-price background with the mark border and RoyalBlue text, so a
            // marked cell that is also the last price differs from a plain marked cell only by its
            // background.
            C1.Win.C1FlexGrid.CellStyle sytLastPriceMark = dgBidAsk.Styles.Add("LastPriceMark");
            sytLastPriceMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastPriceMark.ForeColor = Color.RoyalBlue;
            sytLastPriceMark.Border.Color = Color.RoyalBlue;
            sytLastPriceMark.BackColor = ColorSetting.Instance.MiniPriceBg;
            sytLastPriceMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLastPriceMark.Border.Width = 1;

            // LastTopPrc and LastBtmPrc use last-price colours with a double border in ColorTopPrc
            // or ColorBtmPrc, so the side colour moves from the fill to the border.
            C1.Win.C1FlexGrid.CellStyle sytLastTopPrc = dgBidAsk.Styles.Add("LastTopPrc");
            sytLastTopPrc.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastTopPrc.ForeColor = ColorSetting.Instance.MiniPrice;
            sytLastTopPrc.BackColor = ColorSetting.Instance.MiniPriceBg;
            sytLastTopPrc.Border.Color = ColorSetting.Instance.ColorTopPrc;
            sytLastTopPrc.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLastTopPrc.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytLastBtmPrc = dgBidAsk.Styles.Add("LastBtmPrc");
            sytLastBtmPrc.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastBtmPrc.ForeColor = ColorSetting.Instance.MiniPrice;
            sytLastBtmPrc.BackColor = ColorSetting.Instance.MiniPriceBg;
            sytLastBtmPrc.Border.Color = ColorSetting.Instance.ColorBtmPrc;
            sytLastBtmPrc.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLastBtmPrc.Border.Width = 1;

            // BidSz and AskSz follow the body font's bold setting instead of forcing bold,
            // matching the plain size cells set up on the first font line.
            C1.Win.C1FlexGrid.CellStyle sytBidSz = dgBidAsk.Styles.Add("BidSz");
            sytBidSz.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize,
                Global.PersonalSetting.MiniTradeFontBidAskBold, GraphicsUnit.Pixel, (byte)136);
            sytBidSz.ForeColor = ColorSetting.Instance.ColorTopPrc;
            sytBidSz.BackColor = ColorSetting.Instance.ColorBC;
            C1.Win.C1FlexGrid.CellStyle sytAskSz = dgBidAsk.Styles.Add("AskSz");
            sytAskSz.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize,
                Global.PersonalSetting.MiniTradeFontBidAskBold, GraphicsUnit.Pixel, (byte)136);
            sytAskSz.ForeColor = ColorSetting.Instance.ColorBtmPrc;
            sytAskSz.BackColor = ColorSetting.Instance.ColorSC;
            
            // High and low styles put black text on the configured highest/lowest backgrounds.
            // Their Last versions below switch to the last-price colours and show high or low only
            // through a Pink or LightGreen border.
            C1.Win.C1FlexGrid.CellStyle sytHighPrc = dgBidAsk.Styles.Add("HighPrc");
            sytHighPrc.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytHighPrc.ForeColor = Color.Black;
            sytHighPrc.BackColor = ColorSetting.Instance.HighestPriceColorBG;
            C1.Win.C1FlexGrid.CellStyle sytLowPrc = dgBidAsk.Styles.Add("LowPrc");
            sytLowPrc.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLowPrc.ForeColor = Color.Black;
            sytLowPrc.BackColor = ColorSetting.Instance.LowestPriceColorBG;

            // The border colour is the only thing that separates LastHighPrc from LastLowPrc,
            // since both take the MiniPrice foreground and background.
            C1.Win.C1FlexGrid.CellStyle sytLastHighPrc = dgBidAsk.Styles.Add("LastHighPrc");
            sytLastHighPrc.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastHighPrc.ForeColor = ColorSetting.Instance.MiniPrice;
            sytLastHighPrc.BackColor = ColorSetting.Instance.MiniPriceBg;
            sytLastHighPrc.Border.Color = Color.Pink;
            sytLastHighPrc.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLastHighPrc.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytLastLowPrc = dgBidAsk.Styles.Add("LastLowPrc");
            sytLastLowPrc.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastLowPrc.ForeColor = ColorSetting.Instance.MiniPrice;
            sytLastLowPrc.BackColor = ColorSetting.Instance.MiniPriceBg;
            sytLastLowPrc.Border.Color = Color.LightGreen;
            sytLastLowPrc.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLastLowPrc.Border.Width = 1;

            // Marked high/low styles keep the high/low background and use the RoyalBlue border in
            // place of any colour border.
            C1.Win.C1FlexGrid.CellStyle sytHighPrcMark = dgBidAsk.Styles.Add("HighPrcMark");
            sytHighPrcMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytHighPrcMark.ForeColor = Color.Black;
            sytHighPrcMark.BackColor = ColorSetting.Instance.HighestPriceColorBG;
            sytHighPrcMark.Border.Color = Color.RoyalBlue;
            sytHighPrcMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytHighPrcMark.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytLowPrcMark = dgBidAsk.Styles.Add("LowPrcMark");
            sytLowPrcMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLowPrcMark.ForeColor = Color.Black;
            sytLowPrcMark.BackColor = ColorSetting.Instance.LowestPriceColorBG;
            sytLowPrcMark.Border.Color = Color.RoyalBlue;
            sytLowPrcMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLowPrcMark.Border.Width = 1;

            // When a last-price cell is also marked, the RoyalBlue border replaces the
            // Pink/LightGreen one, so the high/low hint is no longer visible on that cell.
            C1.Win.C1FlexGrid.CellStyle sytLastHighPrcMark = dgBidAsk.Styles.Add("LastHighPrcMark");
            sytLastHighPrcMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastHighPrcMark.ForeColor = ColorSetting.Instance.MiniPrice;
            sytLastHighPrcMark.BackColor = ColorSetting.Instance.MiniPriceBg;
            sytLastHighPrcMark.Border.Color = Color.RoyalBlue;
            sytLastHighPrcMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLastHighPrcMark.Border.Width = 1;
            C1.Win.C1FlexGrid.CellStyle sytLastLowPrcMark = dgBidAsk.Styles.Add("LastLowPrcMark");
            sytLastLowPrcMark.Font = new Font("Arial", Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            sytLastLowPrcMark.ForeColor = ColorSetting.Instance.MiniPrice;
            sytLastLowPrcMark.BackColor = ColorSetting.Instance.MiniPriceBg;
            sytLastLowPrcMark.Border.Color = Color.RoyalBlue;
            sytLastLowPrcMark.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            sytLastLowPrcMark.Border.Width = 1;

            // j tracks the index of the column just added: each Cols.Add() is followed by ++j, and
            // the new column is then configured through Cols[j]. This lines up only while the grid
            // starts this sequence with no columns. Adding, removing or reordering a block shifts
            // every later index, including the values stored in the intCol* fields.
            int j = -1;
            #region BidSide
            // First bid-side column, at index 0. The double type and the "0.#" format show at most
            // one decimal: 2.5 displays as "2.5", 3 as "3".
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "成交單位置";
            dgBidAsk.Cols[j].Name = "BidTrdCnt";
            dgBidAsk.Cols[j].DataType = typeof(double);
            dgBidAsk.Cols[j].Format = "0.#";
            dgBidAsk.Cols[j].Visible = false;
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            // Stores the index so this column can be addressed by position rather than by name.
            intColBidTrdCnt = j;
            
            // Hidden columns such as this one still exist in the grid and can hold bound values;
            // they are just left out of the layout and out of the width sum at the end.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "BidSize";
            dgBidAsk.Cols[j].Name = "Bid";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Visible = false;

            // Stop-limit comes before stop on the bid side; the ask side uses the reverse order
            // (stop, then stop-limit), so the layout mirrors around the Price column.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "SL";
            dgBidAsk.Cols[j].Name = "BidStopLimit";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Visible = false;
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "S";
            dgBidAsk.Cols[j].Name = "BidStop";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Visible = false;

            // The "####" format prints nothing for zero, so empty levels show as blank cells: 0
            // displays as an empty cell and 25 as "25". The same format is used on the other
            // visible-capable count columns.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "雲端";
            dgBidAsk.Cols[j].Name = "BidCloudTouch";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[j].Style.ForeColor = ColorSetting.Instance.ColorB;
            dgBidAsk.Cols[j].StyleFixed.BackColor = Color.Yellow;
            dgBidAsk.Cols[j].Visible = false;
            
            // Hidden by default, like the cloud column above; both share the yellow header and
            // buy-coloured text.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "實單";
            dgBidAsk.Cols[j].Name = "BidRealTouch";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[j].Style.ForeColor = ColorSetting.Instance.ColorB;
            dgBidAsk.Cols[j].StyleFixed.BackColor = Color.Yellow;
            dgBidAsk.Cols[j].Visible = false;

            // Unlike the cloud and real columns, this column gets no foreground or header colour
            // here; its colours are set in the per-column block after the layout is complete.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "虛單";
            dgBidAsk.Cols[j].Name = "BidTouch";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[j].Visible = false;

            // Configured like the touch column; its colours, including a Groove border, are also
            // applied after the layout loop.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "撲價";
            dgBidAsk.Cols[j].Name = "BidSetting";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[j].Visible = false;

            // OwnBid is one of the five columns left visible by default, along with BidSz, Price,
            // AskSz and OwnAsk.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "委買";
            dgBidAsk.Cols[j].Name = "OwnBid";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[j].Style.ForeColor = ColorSetting.Instance.ColorB;
            dgBidAsk.Cols[j].StyleFixed.BackColor = Color.Yellow;
            // Stored index of the own-bid column, at position 8 in the current layout.
            intColOwnBid = j;

            // Visible market bid-size column; its fore/back colours are set by name after all
            // columns exist.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "買量";
            dgBidAsk.Cols[j].Name = "BidSz";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            
            // The partial-size columns sit directly next to Price on both sides (indices 11 and 13
            // before PriceMark is counted), hidden.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "BidPartialSz";
            dgBidAsk.Cols[j].Name = "BidPartialSz";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Visible = false;

            // PriceMark is hidden and sits just left of Price; its index is kept in
            // intColPriceMark so the value can be reached without a name lookup.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "PriceMark";
            dgBidAsk.Cols[j].Name = "PriceMark";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Visible = false;
            intColPriceMark = j;
            #endregion
            
            // Price is the centre column, at index 12: twelve bid-side columns come before it and
            // twelve ask-side columns after it.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "";
            dgBidAsk.Cols[j].Name = "Price";
            // Assigning the named Price style makes every cell in the column share that one style
            // object, so changes to Styles["Price"] reach the whole column.
            dgBidAsk.Cols[j].Style = dgBidAsk.Styles["Price"];
            // "0.#####" shows up to five decimals and drops trailing zeros: 123.45 displays as
            // "123.45" and 100 as "100".
            dgBidAsk.Cols[j].Format = "0.#####";
            dgBidAsk.Cols["Price"].StyleFixed = dgBidAsk.Styles["PriceFixed"];
            intColPrice = j;

            #region AskSide
            // Ask side starts here and lists the bid-side columns in reverse order, so partial
            // size, size and own orders lie nearest the price on both sides.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "AskPartialSz";
            dgBidAsk.Cols[j].Name = "AskPartialSz";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Visible = false;

            // Visible ask-size column at index 14, mirroring BidSz at index 9.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "賣量";
            dgBidAsk.Cols[j].Name = "AskSz";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            
            // Stored index of the own-ask column (index 15). It uses the sell colour ColorS where
            // OwnBid uses ColorB.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "委賣";
            dgBidAsk.Cols[j].Name = "OwnAsk";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[j].Style.ForeColor = ColorSetting.Instance.ColorS;
            dgBidAsk.Cols[j].StyleFixed.BackColor = Color.Yellow;
            intColOwnAsk = j;

            // Mirror of BidSetting; its colours and Groove border are also applied after the
            // layout.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "撲價";
            dgBidAsk.Cols[j].Name = "AskSetting";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[j].Visible = false;

            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "虛單";
            dgBidAsk.Cols[j].Name = "AskTouch";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[j].Visible = false;

            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "實單";
            dgBidAsk.Cols[j].Name = "AskRealTouch";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[j].Style.ForeColor = ColorSetting.Instance.ColorS;
            dgBidAsk.Cols[j].StyleFixed.BackColor = Color.Yellow;
            dgBidAsk.Cols[j].Visible = false;

            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "雲端";
            dgBidAsk.Cols[j].Name = "AskCloudTouch";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[j].Style.ForeColor = ColorSetting.Instance.ColorS;
            dgBidAsk.Cols[j].StyleFixed.BackColor = Color.Yellow;
            dgBidAsk.Cols[j].Visible = false;
            
            // The stop column comes before stop-limit on this side, which is the reverse of the
            // bid side.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "S";
            dgBidAsk.Cols[j].Name = "AskStop";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Visible = false;
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "SL";
            dgBidAsk.Cols[j].Name = "AskStopLimit";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Visible = false;

            // Hidden ask-size column, the mirror of the hidden "Bid" column at index 1.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "AskSize";
            dgBidAsk.Cols[j].Name = "Ask";
            dgBidAsk.Cols[j].DataType = typeof(ushort);
            dgBidAsk.Cols[j].Visible = false;

            // Last column, at index 23, mirroring BidTrdCnt at index 0 with the same double type
            // and "0.#" format.
            dgBidAsk.Cols.Add();
            ++j;
            dgBidAsk.Cols[j].Caption = "成交單位置";
            dgBidAsk.Cols[j].Name = "AskTrdCnt";
            dgBidAsk.Cols[j].DataType = typeof(double);
            dgBidAsk.Cols[j].Format = "0.#";
            dgBidAsk.Cols[j].Visible = false;
            dgBidAsk.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            intColAskTrdCnt = j;
            #endregion

            // ++j turns the last index, 23, into a count of 24 and fixes the grid at exactly the
            // columns defined above; any column past that index is dropped.
            dgBidAsk.Cols.Count = ++j;

            // Name-based styling runs only now, because every column must exist before Cols["..."]
            // can find it. The bid columns get the buy colours and the ask columns the sell
            // colours.
            dgBidAsk.Cols["BidSz"].StyleFixed.BackColor = ColorSetting.Instance.ColorTopPrc;
            dgBidAsk.Cols["BidSz"].Style.ForeColor = ColorSetting.Instance.ColorB;
            dgBidAsk.Cols["BidSz"].Style.BackColor = ColorSetting.Instance.ColorBC;
            dgBidAsk.Cols["AskSz"].StyleFixed.BackColor = ColorSetting.Instance.ColorBtmPrc;
            dgBidAsk.Cols["AskSz"].Style.ForeColor = ColorSetting.Instance.ColorS;
            dgBidAsk.Cols["AskSz"].Style.BackColor = ColorSetting.Instance.ColorSC;
            dgBidAsk.Cols["BidTrdCnt"].Style.ForeColor = ColorSetting.Instance.ColorB;
            dgBidAsk.Cols["BidTrdCnt"].Style.BackColor = ColorSetting.Instance.ColorBC;
            dgBidAsk.Cols["AskTrdCnt"].Style.ForeColor = ColorSetting.Instance.ColorS;
            dgBidAsk.Cols["AskTrdCnt"].Style.BackColor = ColorSetting.Instance.ColorSC;
            // The setting and touch columns on both sides get LightSkyBlue headers and Groove cell
            // borders. Their text keeps the side colour (ColorTopPrc/ColorBtmPrc), while the
            // background differs: the setting columns use ColorBC/ColorSC and the touch columns
            // use MiniTouch.
            dgBidAsk.Cols["BidSetting"].StyleFixed.BackColor = Color.LightSkyBlue;
            dgBidAsk.Cols["BidSetting"].Style.ForeColor = ColorSetting.Instance.ColorTopPrc;
            dgBidAsk.Cols["BidSetting"].Style.BackColor = ColorSetting.Instance.ColorBC;
            dgBidAsk.Cols["BidSetting"].Style.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Groove;
            dgBidAsk.Cols["AskSetting"].StyleFixed.BackColor = Color.LightSkyBlue;
            dgBidAsk.Cols["AskSetting"].Style.ForeColor = ColorSetting.Instance.ColorBtmPrc;
            dgBidAsk.Cols["AskSetting"].Style.BackColor = ColorSetting.Instance.ColorSC;
            dgBidAsk.Cols["AskSetting"].Style.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Groove;
            // BidTouch and AskTouch share the MiniTouch background and differ only in text colour.
            dgBidAsk.Cols["BidTouch"].StyleFixed.BackColor = Color.LightSkyBlue;
            dgBidAsk.Cols["BidTouch"].Style.ForeColor = ColorSetting.Instance.ColorTopPrc;
            dgBidAsk.Cols["BidTouch"].Style.BackColor = ColorSetting.Instance.MiniTouch;
            dgBidAsk.Cols["BidTouch"].Style.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Groove;
            dgBidAsk.Cols["AskTouch"].StyleFixed.BackColor = Color.LightSkyBlue;
            dgBidAsk.Cols["AskTouch"].Style.ForeColor = ColorSetting.Instance.ColorBtmPrc;
            dgBidAsk.Cols["AskTouch"].Style.BackColor = ColorSetting.Instance.MiniTouch;
            dgBidAsk.Cols["AskTouch"].Style.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Groove;
            // The cloud columns use fixed PowderBlue headers and an AliceBlue background instead
            // of configured colours. This overrides the Color.Yellow header set when these columns
            // were created.
            dgBidAsk.Cols["BidCloudTouch"].StyleFixed.BackColor = Color.PowderBlue;
            dgBidAsk.Cols["BidCloudTouch"].Style.ForeColor = ColorSetting.Instance.ColorTopPrc;
            dgBidAsk.Cols["BidCloudTouch"].Style.BackColor = Color.AliceBlue;
            dgBidAsk.Cols["BidCloudTouch"].Style.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Groove;
            dgBidAsk.Cols["AskCloudTouch"].StyleFixed.BackColor = Color.PowderBlue;
            dgBidAsk.Cols["AskCloudTouch"].Style.ForeColor = ColorSetting.Instance.ColorBtmPrc;
            dgBidAsk.Cols["AskCloudTouch"].Style.BackColor = Color.AliceBlue;
            dgBidAsk.Cols["AskCloudTouch"].Style.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Groove;
            
            // OwnBid/OwnAsk and the real-touch columns share the second background shades
            // ColorBC2/ColorSC2, which separate them from the market-size columns.
            dgBidAsk.Cols["OwnBid"].Style.BackColor = ColorSetting.Instance.ColorBC2;
            dgBidAsk.Cols["OwnAsk"].Style.BackColor = ColorSetting.Instance.ColorSC2;
            dgBidAsk.Cols["BidRealTouch"].Style.BackColor = ColorSetting.Instance.ColorBC2;
            dgBidAsk.Cols["AskRealTouch"].Style.BackColor = ColorSetting.Instance.ColorSC2;

            // Width measurement: the "1=2" filter first hides every row in the view, so adding the
            // sample row below does not show it until the filter is removed.
            DtOwnBidAsk.DefaultView.RowFilter = "1=2";
            // AutoResize is turned on only for the moment the sample row becomes visible, so
            // column widths are fitted to that row's content.
            dgBidAsk.AutoResize = true;
            // Sample row with 16 values: 100 fills the size-type fields and 123.45 is the one
            // decimal value, giving every column a content width to measure. The value count must
            // match DtOwnBidAsk's column count, or Rows.Add fails.
            DtOwnBidAsk.Rows.Add(new object[] { 0, 0, 100, 100, 100, 100, 0, 0, 123.45, 0, 100, 100, 100, 100, 0, 0 });
            // Clearing the filter makes the sample row visible, and the grid sizes its columns to
            // fit it.
            DtOwnBidAsk.DefaultView.RowFilter = "";
            // Turning AutoResize off freezes the widths just measured, so later data does not
            // change the layout.
            dgBidAsk.AutoResize = false;
            // Removes the sample row; the measured column widths remain.
            DtOwnBidAsk.Clear();
            
			// The control width is computed from the visible columns only; hidden columns add
			// nothing even though they exist.
			int totalWidth = 0;
            foreach (C1.Win.C1FlexGrid.Column col in dgBidAsk.Cols)
            {
                // Each visible column adds its width plus 1 pixel. With the five default visible
                // columns at 40 pixels each, the total is 5 × 41 = 205.
                if (col.Visible) totalWidth += col.Width + 1;
            }
			// The fixed 21 pixels plus the non-client border (Width minus ClientSize.Width) are
			// added, so the client area fits the columns. Continuing the example with a 4-pixel
			// border: 205 + 21 + 4 = 230.
			this.Width = totalWidth + 21 + (this.Width - this.ClientSize.Width);
			
			// Owner drawing is enabled last, after every named style and column exists, so the
			// draw handler can find all of them.
			dgBidAsk.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            // From here on, BestGrid_OwnerDrawCell is called for each cell the grid paints.
            dgBidAsk.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(BestGrid_OwnerDrawCell);
        }
    }
}
