/*
 * Handles drawing and user interaction for the form's quote and report grids. Two owner-draw
 * handlers turn zero values into "--". They also color prices against a reference price and the
 * limit prices. ShowBidAskGrid binds the best-quote view, builds four columns and attaches the
 * bid/ask draw handler. The tab and combo handlers switch which grid is visible and move the "●"
 * marker between tab captions. When the selection changes, they register the new symbols with the
 * push server, unregister the symbols still shown in the bound view, and then refilter that view.
 * The account handler refilters the order, deal and open-position views and scrolls each grid to
 * the top.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using C1.Win.C1FlexGrid;

using AlroLio;


namespace BRIVATIX.BRIVATIX7703
{
	#region BRIVATIX7703

    public partial class BRIVATIX7703 : TBrivatixForm
	{
        #region Event Hanler

        /// <summary>
        /// Skips the strike column, fixed rows and null cells. It then works out from the column
        /// whether the cell belongs to the call side or the put side, and the rest of the handler
        /// reads that side's companion columns by name.
        /// </summary>
        private void OptionQuoteGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Col == col_StrikePrice) // 履約價

                return;

            if (e.Row < OptionQuoteGrid.Rows.Fixed)

                return;

            if (OptionQuoteGrid[e.Row, e.Col] == null)

                return;

            char cp;

            if (e.Col == col_C_BidPrice || e.Col == col_C_AskPrice || e.Col == col_C_Price || e.Col == col_C_Diff) // Call
                cp = 'C';
            else if (e.Col == col_P_BidPrice || e.Col == col_P_AskPrice || e.Col == col_P_Price || e.Col == col_P_Diff) // Put
                cp = 'P';
            else
            {
                // Columns that belong to neither side only get "--" for a zero value, and only
                // when the column's DataType is int, double or float. A column of any other type
                // keeps its text. Both cases return here without any coloring.
                if ((OptionQuoteGrid.Cols[e.Col].DataType == typeof(int) && Convert.ToInt32(OptionQuoteGrid[e.Row, e.Col]) == 0) ||
                    (OptionQuoteGrid.Cols[e.Col].DataType == typeof(double) && Convert.ToDouble(OptionQuoteGrid[e.Row, e.Col]) == 0) ||
                    (OptionQuoteGrid.Cols[e.Col].DataType == typeof(float) && Convert.ToSingle(OptionQuoteGrid[e.Row, e.Col]) == 0))
                    e.Text = "--";
                
                return;
            }

            // The unboxing cast expects every call/put column cell to hold a double. A zero price
            // is shown as "--" in black.
            if ((double)(OptionQuoteGrid[e.Row, e.Col]) == 0) // 沒價格
            {
                e.Text = "--";
                e.Style.ForeColor = Color.Black;                
                return;
            }

            // With no traded volume on that side, the last-price and diff cells show "--". Bid and
            // ask cells still go on to be colored, because quotes can exist without trades. For
            // example, with C_CumVolume 0, col_C_Price becomes "--" but col_C_BidPrice continues.
            if ((int)(OptionQuoteGrid[e.Row, cp == 'C' ? "C_CumVolume" : "P_CumVolume"]) == 0 && e.Col != col_C_BidPrice && e.Col != col_C_AskPrice && e.Col != col_P_BidPrice && e.Col != col_P_AskPrice)
            {
                e.Text = "--"; // 沒成交量
                e.Style.ForeColor = Color.Black;                
                return;
            }

            // The side's reference price is the baseline for rising and falling. When it is zero,
            // the cell keeps the style the grid gave it.
            double Ref = (double)OptionQuoteGrid[e.Row, cp == 'C' ? "C_ReferencePrice" : "P_ReferencePrice"]; // 昨收

            if (Ref == 0)
                return;

            double price;

            // The diff cell is judged by the side's last price, not by its own value. For example,
            // Ref 50 and C_Price 55 with diff 5 compares 55 > 50, so the cell is drawn as rising
            // and shows "▲5".
            if (e.Col == col_C_Diff || e.Col == col_P_Diff) // Diff ====> Price
                price = (double)OptionQuoteGrid[e.Row, cp == 'C' ? "C_Price" : "P_Price"];
            else
                price = (double)OptionQuoteGrid[e.Row, e.Col];

            if (price > Ref) // 漲-紅
            {
                // At or above the limit-up price the whole cell style is swapped for "TopPrc".
                // Otherwise only the foreground color changes, and only when it differs from the
                // rising color.
                if (price >= (double)OptionQuoteGrid[e.Row, cp == 'C' ? "C_TopmostPrice" : "P_TopmostPrice"]) // 漲停
                    e.Style = OptionQuoteGrid.Styles["TopPrc"];
                else if (e.Style.ForeColor != ColorSetting.Instance.ColorRising)
                    e.Style.ForeColor = ColorSetting.Instance.ColorRising;

                if (e.Col == col_C_Diff || e.Col == col_P_Diff)
                    e.Text = "▲" + e.Text;
            }
            else if (price < Ref) // 跌-綠
            {
                if (price <= (double)OptionQuoteGrid[e.Row, cp == 'C' ? "C_ButtommostPrice" : "P_ButtommostPrice"]) // 跌停
                    e.Style = OptionQuoteGrid.Styles["BtmPrc"];
                else if (e.Style.ForeColor != ColorSetting.Instance.ColorDecline)
                    e.Style.ForeColor = ColorSetting.Instance.ColorDecline;

                if (e.Col == col_C_Diff || e.Col == col_P_Diff)
                    e.Text = "▼" + e.Text.Replace("-", "");
            }
            else
            {
                // A price equal to the reference is drawn in black.
                if (e.Style.ForeColor != Color.Black)
                    e.Style.ForeColor = Color.Black;
            }
        }

        #region ================== Tab ==================

        private void ShowBidAskGrid()
        {
            // The view filters on Sym and is sorted by TickNo ascending. It is kept in BestQuote
            // so the draw handler can total all its rows.
            BestQuote = new DataView(Global.DsBestOrder.Tables[0], "[Sym] = ''", "TickNo ASC", DataViewRowState.CurrentRows);
            BidAskGrid.SetDataBinding(BestQuote, ""); // 建GridLayout

            // These named styles are the ones BidAskGrid_OwnerDrawCell applies to cells at the
            // limit prices.
            CellStyle style1 = BidAskGrid.Styles.Add("TopPrc");
            style1.ForeColor = Color.White;
            style1.BackColor = ColorSetting.Instance.ColorTopPrc;

            CellStyle style2 = BidAskGrid.Styles.Add("BtmPrc");
            style2.ForeColor = Color.White;
            style2.BackColor = ColorSetting.Instance.ColorBtmPrc;

            // i starts at -1 and is incremented after each Cols.Add, so it indexes the column
            // being set up: 0 for BidSz through 3 for AskSz.
            int i = -1;
            BidAskGrid.Cols.Add(); // BidSz
            i++;
            BidAskGrid.Cols[i].Caption = "買量";
            BidAskGrid.Cols[i].Name = "BidSz";
            BidAskGrid.Cols[i].Width = 40;
            BidAskGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            BidAskGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            BidAskGrid.Cols[i].StyleFixed.BackColor = Color.Pink;
            BidAskGrid.Cols[i].Style.ForeColor = Color.Red;

            // The personal setting picks the background color: 'B' uses ColorBC, 'S' uses ColorSC,
            // and any other value keeps the default.
            if (Global.PersonalSetting.BidSzOrderSide == 'B')
                BidAskGrid.Cols[i].Style.BackColor = ColorSetting.Instance.ColorBC;
            else if (Global.PersonalSetting.BidSzOrderSide == 'S')
                BidAskGrid.Cols[i].Style.BackColor = ColorSetting.Instance.ColorSC;

            BidAskGrid.Cols.Add(); // BidPrc
            i++;
            BidAskGrid.Cols[i].Caption = "買價";
            BidAskGrid.Cols[i].Name = "BidPrc";
            BidAskGrid.Cols[i].Width = 55;
            BidAskGrid.Cols[i].DataType = typeof(double);
            BidAskGrid.Cols[i].Format = "0.00";
            BidAskGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            BidAskGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            BidAskGrid.Cols[i].StyleFixed.BackColor = Color.Pink;
            BidAskGrid.Cols[i].Style.ForeColor = Color.Red;
            
            if (Global.PersonalSetting.BidPriceOrderSide == 'B')
                BidAskGrid.Cols[i].Style.BackColor = ColorSetting.Instance.ColorBC;
            else if (Global.PersonalSetting.BidPriceOrderSide == 'S')
                BidAskGrid.Cols[i].Style.BackColor = ColorSetting.Instance.ColorSC;

            BidAskGrid.Cols.Add(); // AskPrc
            i++;
            BidAskGrid.Cols[i].Caption = "賣價";
            BidAskGrid.Cols[i].Name = "AskPrc";
            BidAskGrid.Cols[i].Width = 55;
            BidAskGrid.Cols[i].DataType = typeof(double);
            BidAskGrid.Cols[i].Format = "0.00";            
            BidAskGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            BidAskGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            BidAskGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;
            BidAskGrid.Cols[i].Style.ForeColor = Color.Green;

            if (Global.PersonalSetting.AskPriceOrderSide == 'B')
                BidAskGrid.Cols[i].Style.BackColor = ColorSetting.Instance.ColorBC;
            else if (Global.PersonalSetting.AskPriceOrderSide == 'S')
                BidAskGrid.Cols[i].Style.BackColor = ColorSetting.Instance.ColorSC;

            BidAskGrid.Cols.Add(); // AskSz
            i++;
            BidAskGrid.Cols[i].Caption = "賣量";
            BidAskGrid.Cols[i].Name = "AskSz";
            BidAskGrid.Cols[i].Width = 40;            
            BidAskGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            BidAskGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            BidAskGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;
            BidAskGrid.Cols[i].Style.ForeColor = Color.Green;
            
            if (Global.PersonalSetting.AskSzOrderSide == 'B')
                BidAskGrid.Cols[i].Style.BackColor = ColorSetting.Instance.ColorBC;
            else if (Global.PersonalSetting.AskSzOrderSide == 'S')
                BidAskGrid.Cols[i].Style.BackColor = ColorSetting.Instance.ColorSC;

            // ++i makes the count 4, so any columns past AskSz are removed.
            BidAskGrid.Cols.Count = ++i;

            // The grid raises OwnerDrawCell only in OwnerDraw mode, so this line must stay for the
            // handler attached below to run.
            BidAskGrid.DrawMode = DrawModeEnum.OwnerDraw;

            // Each call of ShowBidAskGrid attaches one more handler.
            BidAskGrid.OwnerDrawCell += new OwnerDrawCellEventHandler(BidAskGrid_OwnerDrawCell);
        }

        private void BidAskGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // The header row and any fixed rows are drawn unchanged.
            if (e.Row <= 0 || e.Row < BidAskGrid.Rows.Fixed) // Excluding : Fixed-Header , Fixed-Row
                return;

            double val;

            // The column is identified by the Name set in ShowBidAskGrid, not by its index. Checks
            // therefore follow the column even if the column order changes.
            string ColName = BidAskGrid.Cols[e.Col].Name; // 比畫面欄位名稱!!, 頁碼一改, 欄位順序不同可能差很多!

            if (ColName == "BidSz" || ColName == "AskSz")
            {
                // A zero size is shown as "--" and returns before the totals are computed.
                if (Convert.ToInt32(BidAskGrid[e.Row, ColName]) == 0)
                {
                    e.Text = "--";
                    return;
                }                               
                else if (e.Row == BidAskGrid.Rows.Count - 1) // 寫Sum的Label
                {                    
                    int Ask_Sum_int = 0;
                    int Bid_Sum_int = 0;
                    foreach (DataRowView drv in BestQuote)
                    {
                        Ask_Sum_int += Convert.ToInt32(drv["AskSz"]);
                        Bid_Sum_int += Convert.ToInt32(drv["BidSz"]);
                    }
                    Ask_Sum.Text = Ask_Sum_int.ToString();
                    Bid_Sum.Text = Bid_Sum_int.ToString();

                    // The bid bar's width is the bid share of the total, scaled to Pan_Ask's
                    // width. For example, a width of 200 with bid 300 and ask 100 gives 200 * 300
                    // / 400 = 150.
                    int n = (int)((Pan_Ask.Width * Convert.ToDouble(Bid_Sum_int)) / (Ask_Sum_int + Bid_Sum_int));
                    
                    // The panel is resized only when the change is more than 3 pixels, so small
                    // differences during repeated redraws do not cause a relayout.
                    if (Math.Abs(n - Pan_Bid.Width) > 3)
                    {
                        Pan_Bid.Width = n;
                    }
                }
            }

            if (ColName == "BidPrc" || ColName == "AskPrc")
            {
                if (Convert.ToDouble(BidAskGrid[e.Row, ColName]) == 0)
                {
                    e.Text = "--";
                    return;
                }

                val = Convert.ToDouble(BidAskGrid[e.Row, ColName]);

                // The TopPrc > 0 test stops an unset limit-up value from painting every price with
                // the limit style.
                if (val >= TopPrc && TopPrc > 0) // 漲停價
                {
                    e.Style = BidAskGrid.Styles["TopPrc"];

                    return;
                }

                // val is already nonzero at this point, so only BtmPrc decides whether the cell
                // gets the limit-down style.
                if (val <= BtmPrc && val > 0) // 跌停價
                    e.Style = BidAskGrid.Styles["BtmPrc"];
                
                return;
            }
        }

		#endregion

		private void Futures_Tab_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The "●" marker is removed before the caption is compared. Without this, a tab that
			// is already marked would match no case.
			Futures_Tab.SelectedTab.Text = Futures_Tab.SelectedTab.Text.Replace("●","");

			// Each case shows its own grid, marks the selected tab and removes the marker from the
			// other page. A caption that matches no case leaves the marker removed.
			switch (Futures_Tab.SelectedTab.Text.ToString().Trim())
			{
				case "類股報價":
					QuoteGrid.Visible = true;
					FTQuoteFlexGrid.Visible = false;					
					comFTQuote.Visible = false;
					
					Futures_Tab.SelectedTab.Text = "●" + Futures_Tab.SelectedTab.Text;
					Futures_TabPage.Text = Futures_TabPage.Text.Replace("●","");
					Futures_TabPage.ForeColor = Color.Red;
					break;

				case "期貨報價":
                    QuoteGrid.Visible = false;
					FTQuoteFlexGrid.Visible = true;					
					comFTQuote.Visible = true;

					Futures_Tab.SelectedTab.Text = "●" + Futures_Tab.SelectedTab.Text;
					Quote_TabPage.Text = Quote_TabPage.Text.Replace("●","");
                    break;
			}			
		}

        private void comFTQuote_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 副頁面 - 期貨報價 - 訂閱
            
            DataView DvCommodity = new DataView(Global.DsCommodity.Tables[0], "[commodx] LIKE '" + comFTQuote.SelectedValue.ToString() + "%'", "", DataViewRowState.CurrentRows);
            if (DvCommodity.Count > 0)
            {
                YesClntSym[] RegSyms = new YesClntSym[DvCommodity.Count];

                for (int j = 0; j < DvCommodity.Count; j++)
                {
                    RegSyms[j] = new YesClntSym(1, DvCommodity[j]["commodx"].ToString());
                }
                Global.clsPushServer.RegSymL1(10, RegSyms);

                // The first symbol's tick price sets how many decimals every float column shows.
                // For example, a tick of 0.05 is below .1, giving "0.00"; 0.25 gives "0.0"; a tick
                // of 1 or more gives "0".
                double TickPrice = Formula.getTickPrice(new TMessagePacket() { Symbol = DvCommodity[0]["commodx"].ToString() });
                string format = "0";
                if (TickPrice < .001)
                {
                    format = "0.0000";
                }
                else if (TickPrice < .01)
                {
                    format = "0.000";
                }
                else if (TickPrice < .1)
                {
                    format = "0.00";
                }
                else if (TickPrice < 1)
                {
                    format = "0.0";
                }
                for (int i = 0; i < FTQuoteFlexGrid.Cols.Count; i++)
                {
                    if (FTQuoteFlexGrid.Cols[i].DataType == typeof(float))
                    {
                        FTQuoteFlexGrid.Cols[i].Format = format;
                    }
                }
            }

            // 訂閱-Grid-移除
            if (DvFTQuote.Count > 0)
            {
                // This list is built before DvFTQuote's RowFilter changes, so it holds the symbols
                // the grid was showing before the new selection.
                YesClntSym[] UnRegSyms = new YesClntSym[DvFTQuote.Count];

                for (int i = 0; i < DvFTQuote.Count; i++)
                {
                    UnRegSyms[i] = new YesClntSym(1, DvFTQuote[i]["Symbol"].ToString());
                }
                Global.clsPushServer.UnRegSymL1(10, UnRegSyms);
            }

            // 訂閱Grid-更改
            DvFTQuote.RowFilter = "[Symbol] LIKE '" + comFTQuote.SelectedValue.ToString() + "%'";
        }

		/// <summary>
		/// The same marker handling as the futures tabs. Each option tab calls ShowOptionGrid with
		/// the selected commodity, the selected month and its own mode string.
		/// </summary>
		private void Option_Tab_SelectedIndexChanged(object sender, EventArgs e)
		{
			Option_Tab.SelectedTab.Text = Option_Tab.SelectedTab.Text.Replace("●","");

			switch (Option_Tab.SelectedTab.Text.ToString().Trim())
			{
				case "選擇權綜合行情":
					ShowOptionGrid(comComno.SelectedValue.ToString(),  comMonth.SelectedValue.ToString(), "0" );
					Option_Tab.SelectedTab.Text = "●" + Option_Tab.SelectedTab.Text;
					Option_TabPage2.Text = Option_TabPage2.Text.Replace("●","");
					Option_TabPage3.Text = Option_TabPage3.Text.Replace("●","");
					break;
				case "選擇權風險係數":
					ShowOptionGrid(comComno.SelectedValue.ToString(),  comMonth.SelectedValue.ToString(), "1" );
					Option_Tab.SelectedTab.Text = "●" + Option_Tab.SelectedTab.Text;
					Option_TabPage1.Text = Option_TabPage1.Text.Replace("●","");
					Option_TabPage3.Text = Option_TabPage3.Text.Replace("●","");
					break;
				case "選擇權未平倉分析":
					ShowOptionGrid(comComno.SelectedValue.ToString(),  comMonth.SelectedValue.ToString(), "2" );
					Option_Tab.SelectedTab.Text = "●" + Option_Tab.SelectedTab.Text;
					Option_TabPage1.Text = Option_TabPage1.Text.Replace("●","");
					Option_TabPage2.Text = Option_TabPage2.Text.Replace("●","");
					break;
			}			
		}

		private void comComno_SelectedIndexChanged(object sender, EventArgs e)
		{
            // Returns until DvMonth exists.
            if (DvMonth == null)
                return;

			// Limits the month list to the chosen commodity.
			DvMonth.RowFilter = "Com = '" + comComno.SelectedValue.ToString() + "'";
			
			// MaxDropDownItems is set to the item count so the whole refiltered month list shows
			// without scrolling.
			if (comMonth.Items.Count > 0)
				comMonth.MaxDropDownItems = comMonth.Items.Count;
			// Under Mono the refiltered list keeps no selection (SelectedValue null at 432).
			if (comMonth.Items.Count > 0 && comMonth.SelectedIndex < 0) comMonth.SelectedIndex = 0;

            // Called directly so that the subscriptions and the option grid follow the new
            // commodity even when the month selection itself does not change.
            comMonth_SelectedIndexChanged(comMonth, EventArgs.Empty);
        }                
        
        private void comMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 副頁面 - 選擇權報價 - 訂閱

            DataRow[] drCommodity = Global.DsCommodity.Tables[0].Select("[commodity] = '" + comComno.SelectedValue.ToString() + "' AND [month] = '" + comMonth.SelectedValue.ToString() + "'");
            if (drCommodity.Length > 0)
            {
                YesClntSym[] RegSyms = new YesClntSym[drCommodity.Length];

                for (int j = 0; j < drCommodity.Length; j++)
                {
                    RegSyms[j] = new YesClntSym(1, drCommodity[j]["commodx"].ToString());                    
                }
                Global.clsPushServer.RegSymL1(10, RegSyms);

                double TickPrice = Formula.getTickPrice(new TMessagePacket() { Symbol = drCommodity[0]["commodx"].ToString() });
                string format = "0";
                if (TickPrice < .001)
                {
                    format = "0.0000";
                }
                else if (TickPrice < .01)
                {
                    format = "0.000";
                }
                else if (TickPrice < .1)
                {
                    format = "0.00";
                }
                else if (TickPrice < 1)
                {
                    format = "0.0";
                }
                for (int i = 0; i < OptionQuoteGrid.Cols.Count; i++)
                {
                    if (OptionQuoteGrid.Cols[i].DataType == typeof(float))
                    {
                        OptionQuoteGrid.Cols[i].Format = format;
                    }
                }
            }

            // 訂閱-Grid-移除
            if (DvOptionQuote.Count > 0)
            {
                // Each strike row stands for two symbols, so slot 2i holds the call and slot 2i+1
                // holds the put. For example, 3 rows give 6 symbols. The list is built before the
                // RowFilter changes, so these are the previously shown strikes.
                YesClntSym[] UnRegSyms = new YesClntSym[DvOptionQuote.Count * 2];
                
                for (int i = 0; i < DvOptionQuote.Count; i++)
                {
                    UnRegSyms[i * 2] = new YesClntSym(1, lib.MonthEncode(DvOptionQuote[i]["Commodity"].ToString(), DvOptionQuote[i]["Month"].ToString(), DvOptionQuote[i]["StrikePrice"].ToString(), 'C'));
                    UnRegSyms[i * 2 + 1] = new YesClntSym(1, lib.MonthEncode(DvOptionQuote[i]["Commodity"].ToString(), DvOptionQuote[i]["Month"].ToString(), DvOptionQuote[i]["StrikePrice"].ToString(), 'P'));
                }
                Global.clsPushServer.UnRegSymL1(10, UnRegSyms);
            }

            // 訂閱Grid-更改
            DvOptionQuote.RowFilter = "[Commodity] = '" + comComno.SelectedValue.ToString() + "' AND [Month] = '" + comMonth.SelectedValue.ToString() + "'";

            // Runs after the refilter with the same commodity and month values.
            showDueDay(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString());
        }

		/// <summary>
		/// Applies the account filter to the order and deal views, then scrolls each grid back to
		/// the top. Only Y is reset, so the horizontal scroll position is kept.
		/// </summary>
		private void combo_Actno_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 委託回報
            DvDetail.RowFilter = UcGroupAccount.WhereAccount;
            
            // 委託回報往上
            Point point = OrderGrid.ScrollPosition;
            point.Y = 0;
            OrderGrid.ScrollPosition = point;

            // 成交回報
            DrDetail.RowFilter = UcGroupAccount.WhereAccount;

            // 成交回報往上
            point = ReportGrid.ScrollPosition;
            point.Y = 0;
            ReportGrid.ScrollPosition = point;

            // 持有未平倉查詢
            string oi_filter = "";
            if (UcGroupAccount.WhereAccount != "")
            {
                // The open-position view uses different column names, so acno becomes account and
                // sales_id becomes Trader. "and" is added only when there is a filter. For
                // example, "acno = 'X'" becomes "account = 'X' and Lots > 0", while an empty
                // filter gives just "Lots > 0".
                oi_filter = UcGroupAccount.WhereAccount.Replace("acno", "account").Replace("sales_id", "Trader") + " and ";                
            }
            OIDetail.RowFilter = oi_filter + "Lots > 0";
            
            // 持有未平倉查詢往上
            point = GridOIReport.ScrollPosition;
            point.Y = 0;
            GridOIReport.ScrollPosition = point;
		}

        /// <summary>
        /// Header clicks return at once.
        /// </summary>
        private void OrderGrid_Click(object sender, System.EventArgs e)
        {
            if (OrderGrid.Row < OrderGrid.Rows.Fixed)
                return;

			if (OrderGrid[OrderGrid.Row, OrderGrid.Col] != null)
			{
				string cht = OrderGrid[OrderGrid.Row, OrderGrid.Col].ToString();
				// Only cells whose text is one of these four action characters are passed, by ref,
				// to FlexGridClickOperation.
				if (cht == "刪" || cht == "追" || cht == "改" || cht == "減")
                    FlexGridClickOperation(ref OrderGrid);
			}
            // Every click on a data row, including one that triggers no action, moves the current
            // column to 6.
            OrderGrid.Col = 6;
        }
        #endregion


    }

	#endregion
}
