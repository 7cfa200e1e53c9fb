/*
 * Sets up a trading form: on load it binds combo boxes to filtered views of the global commodity
 * and month tables, builds the order, report and quote grids, wires the account selector, and
 * replays a saved or default symbol through OnRecvMessage. On Shown it registers a default symbol
 * and places a chart. tChartCheckDataSource is a per-symbol callback held in
 * ThreadCallBack.dictGotTS_7405. It removes itself when the form is disposed or the symbol no
 * longer matches p.Symbol. Once the trade rows cover about 98% of the quoted cumulative volume, it
 * binds GridTS through ShowGrid and scrolls to the newest rows. ShowGrid caches column indices
 * that GridTS_OwnerDrawCell uses to colour cells against RefPrc, TopPrc and BtmPrc.
 */
using System;

using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using BRIVATIX.UserControls;

namespace BRIVATIX.BRIVATIX7703
{
    public partial class BRIVATIX7703 : TBrivatixForm
    {
        private void BRIVATIX7703_Load(object sender, EventArgs e)
        {
            Quote_Label.Text = "";
            // Global.sigma is shown multiplied by 100, so 0.25 is displayed as "25%".
            lbl_HisVol.Text = "歷史波動率:" + Convert.ToString(Global.sigma * 100) + "%";
            //產生期貨商品 Grid columns
            ShowFuturesGrid();

            //期貨報價選擇年月
            DvcomFTQuote = new DataView(Global.DtCommodityDistinct, "CP='F'", "SortIndex", DataViewRowState.CurrentRows);

            // The view shows only rows with CP='F', sorted by SortIndex; the combo shows Display
            // and yields Symbol3 as its value.
            comFTQuote.DataSource = DvcomFTQuote;
            comFTQuote.ValueMember = "Symbol3";
            comFTQuote.DisplayMember = "Display";
            // The guard matters on an empty view: MaxDropDownItems must be at least 1 and
            // SelectedIndex 0 would be out of range. Otherwise the list height is capped at 15, so
            // 40 items give 15 and 6 items give 6.
            if (comFTQuote.Items.Count > 0)
            {
                comFTQuote.MaxDropDownItems = Math.Min(comFTQuote.Items.Count, 15);
                comFTQuote.SelectedIndex = 0;
            }
            ShowOptionGrid("", "", "0");

            //期貨全月份
            DvMonth = new DataView(Global.DtMonthDistinct, "1=2", "Month", DataViewRowState.CurrentRows);
            // The "1=2" filter matches no row, so comMonth starts with no items.
            comMonth.DataSource = DvMonth;
            comMonth.ValueMember = "Month";
            comMonth.DisplayMember = "Month";

            comMonth.SelectedIndexChanged += new EventHandler(comMonth_SelectedIndexChanged);

            //商品代碼
            DvCom = new DataView(Global.DtCommodityDistinct, "CP = 'C'", "SortIndex", DataViewRowState.CurrentRows);
            comComno.DataSource = DvCom;
            comComno.ValueMember = "Com";
            comComno.DisplayMember = "Display";
            // The handler is attached before selecting index 0 so that later selection changes
            // reach it.
            comComno.SelectedIndexChanged += new EventHandler(comComno_SelectedIndexChanged);

            if (comComno.Items.Count > 0)
            {
                comComno.MaxDropDownItems = Math.Min(comComno.Items.Count, 15);
                comComno.SelectedIndex = 0;
                // Binding may already leave index 0 selected, and setting SelectedIndex to the
                // same value raises no event. The explicit call makes sure the handler runs at
                // least once, though it may then run twice.
                comComno_SelectedIndexChanged(comComno, EventArgs.Empty);
            }

            //下單表單
            ShowOrderGrid();

            //委託回報
            ShowReportGrid();

            //成交明細(0509)
            ShowOIGrid();

            // 先選擇 報價表格，將期貨表格關閉
            QuoteGrid.Visible = true;
            // The quote grid and order grid start visible; the futures quote grid, its selector,
            // the report grid and the OI grid start hidden.
            FTQuoteFlexGrid.Visible = false;
            comFTQuote.Visible = false;
            OrderGrid.Visible = true;
            ReportGrid.Visible = false;
            GridOIReport.Visible = false;

            ShowQuoteGrid();
            ShowBidAskGrid();
            ShowQuoteDetalGrid();

            // 下單可以用的帳號
            this.UcGroupAccount.AccountColumnName = "acno";
            this.UcGroupAccount.SalesIdColumnName = "sales_id";
            this.UcGroupAccount.Ext_Actno_SelectedIndexChanged = new EventHandler(combo_Actno_SelectedIndexChanged);

            // Invoked directly with null arguments so the initial account selection is applied
            // without user action.
            this.UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

            // The last symbol is stored per form under the form's Name plus "Symbol".
            String symbol = MDBPersonalSetting.GetMDBPersonalSetting(this.Name + "Symbol");
            if (symbol != null)
            {
                // Rows.Find searches by primary key. A saved symbol that is no longer in the table
                // is ignored, and in that case no default symbol is loaded either.
                if (Global.DsCommodity.Tables[0].Rows.Find(symbol) != null)
                {
                    TMessagePacket packet = new TMessagePacket();
                    packet.Symbol = symbol;
                    this.OnRecvMessage(packet);
                }
            }
            else
            {
                // Only when no setting exists is the default Global.FITX1stSymbol replayed.
                TMessagePacket packet = new TMessagePacket();
                packet.Symbol = Global.FITX1stSymbol;
                this.OnRecvMessage(packet);
            }
        }
        /// <summary>
        /// Runs after Load, once the form is first displayed.
        /// </summary>
        private void BRIVATIX7703_Shown(object sender, System.EventArgs e)
        {
            // 設定報價圖
            TMessagePacket packet = new TMessagePacket();
            packet.Symbol = Global.FITX1stSymbol;
            packet.MarketConnId = 10;
            packet.CommodityType = 1;

            // The packet fields must be filled before registration, since the same packet is later
            // handed to the chart.
            symbolHelperTWT.RegistrySymbol(packet, false, true, true);

            // The chart is placed at fixed pixel coordinates, 552x244 at y=400. SendToBack keeps
            // other controls drawn above it where they overlap.
            chartTWT.Left = 0;
            chartTWT.Top = 400;
            chartTWT.Width = 552;
            chartTWT.Height = 244;
            this.Controls.Add(chartTWT);
            chartTWT.SendToBack();

            chartTWT.PriceAxisVisible = true;
            chartTWT.ShowBottomLine = true;
            chartTWT.ShowMidLine = true;
            chartTWT.ShowTopLine = true;
            // Lets pending window messages, including those from adding the chart, be handled
            // before the symbol is assigned.
            Application.DoEvents();

            // Packet must be assigned before SetSymbol.
            chartTWT.Packet = packet;
            chartTWT.SetSymbol();
        }

        /// <summary>
        /// CalT's result is scaled by 260 to give the shown day count, so 0.1 becomes 26; the value
        /// is a double and may print with decimals. Substring(0, 10) needs last to have at least 10
        /// characters.
        /// </summary>
        private void showDueDay(string com, string month)
        {
            string last = null;
            double DueDay = 0;
            last = Formula.getEndDate(com, month);
            DueDay = Formula.CalT(com, month, last) * 260; 
            lbl_DueDay.Text = "到期日:" + last.Substring(0, 10) + ",剩下 " + DueDay + " 天";
        }

        private void tChartCheckDataSource(object iptSym)
        {
            // The callback unsubscribes itself when the form is gone or iptSym differs from
            // p.Symbol, so stale registrations stop firing.
            if (this.IsDisposed == true || iptSym.ToString() != p.Symbol)
            {
                // 如果表格已關閉或 商品不對，就將回呼函式移除
                if (ThreadCallBack.dictGotTS_7405.ContainsKey(iptSym.ToString()))
                {
                    // Removing a newly created delegate works because delegates compare equal by
                    // target and method.
                    ThreadCallBack.dictGotTS_7405[iptSym.ToString()] -= new Global.EventHandlerArg1(tChartCheckDataSource);
                }
                return;
            }

            // 設定成交明細的 DataSource
            if (GridTS.DataSource == null)
            {
                // Returning here leaves the callback registered, so it checks again on its next
                // call.
                if (Global.DsTS.Tables[p.Symbol] == null || Global.DsTS.Tables[p.Symbol].Rows.Count <= 0)
                {
                    return;
                }
                else
                {
                    DataRow row = Global.Ds.Tables["Quote"].Rows.Find(p.Symbol);
                    // The thresholds use integer division: CumVolume 1000 gives 1000/50*49 = 980,
                    // and CumVolume 99 gives 49. The unboxing casts need Vol stored as uint and
                    // CumVolume as int.
                    if (row != null && Convert.ToDouble(row["ReferencePrice"]) > 0 &&
                        (uint)Global.DsTS.Tables[p.Symbol].Rows[Global.DsTS.Tables[p.Symbol].Rows.Count - 1]["Vol"] >= (int)row["CumVolume"] / 50 * 49)
                    {
                        // 成交明細量已大於總量的98%，視為資料已收滿，停止訂閱排程
                        if (ThreadCallBack.dictGotTS_7405.ContainsKey(iptSym.ToString()))
                        {
                            ThreadCallBack.dictGotTS_7405[iptSym.ToString()] -= new Global.EventHandlerArg1(tChartCheckDataSource);
                        }
                        // Unsubscribing comes first, then binding; once DataSource is set, the
                        // null check above skips any later work.
                        ShowGrid();
                        // A synthetic ItemAdded event reuses the scroll logic to show the newest
                        // rows right after binding.
                        GridTS_AfterDataRefresh(this.GridTS, new ListChangedEventArgs(ListChangedType.ItemAdded, this.GridTS.Rows.Count, -1));
                    }
                }
            }
        }

        /// <summary>
        /// Each row is taken as 20 pixels high. With 30 rows (600) and a grid height of 300, the
        /// grid scrolls. ScrollPosition uses negative offsets, so -Rows.Count*20 asks for a
        /// position at or past the bottom.
        /// </summary>
        private void GridTS_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                C1.Win.C1FlexGrid.C1FlexGrid myGrid = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                if (myGrid.Rows.Count * 20 > myGrid.Height)
                {
                    Point pt = myGrid.ScrollPosition;
                    pt.Y = -myGrid.Rows.Count * 20;
                    myGrid.ScrollPosition = pt;
                }
            }
        }

        #region DataGrid格式

        /// <summary>
        /// Binds GridTS to this symbol's trade table, then defines seven columns by position and
        /// fixes their captions, types, widths and formats.
        /// </summary>
        private void ShowGrid()
        {
            //格子內的style
            GridTS.DataSource = Global.DsTS.Tables[p.Symbol];

            // Each style is added only when absent, so a repeated call does not add a same-named
            // style twice.
            if (this.GridTS.Styles["TopPrc"] == null)
            {
                C1.Win.C1FlexGrid.CellStyle style = this.GridTS.Styles.Add("TopPrc");
                style.ForeColor = Color.White;
                style.BackColor = ColorSetting.Instance.ColorTopPrc;
            }

            if (this.GridTS.Styles["BtmPrc"] == null)
            {
                C1.Win.C1FlexGrid.CellStyle style = this.GridTS.Styles.Add("BtmPrc");
                style.ForeColor = Color.White;
                style.BackColor = ColorSetting.Instance.ColorBtmPrc;
            }
            if (this.GridTS.Styles["Rising"] == null)
                this.GridTS.Styles.Add("Rising").ForeColor = ColorSetting.Instance.ColorRising;
            if (this.GridTS.Styles["Decline"] == null)
                this.GridTS.Styles.Add("Decline").ForeColor = ColorSetting.Instance.ColorDecline;

            // i starts at -1 and is incremented after each Add, so it always indexes the column
            // being configured.
            int i = -1;
            //成交明細
            GridTS.Cols.Add();
            i++;
            GridTS.Cols[i].Caption = "序號";
            GridTS.Cols[i].Name = "SeqNo";
            // SeqNo is kept as a column but hidden, with zero width.
            GridTS.Cols[i].Width = 0;
            GridTS.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            GridTS.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            GridTS.Cols[i].Visible = false;

            GridTS.Cols.Add();
            i++;
            GridTS.Cols[i].Caption = "時間";
            GridTS.Cols[i].Name = "Time";
            GridTS.Cols[i].DataType = typeof(DateTime);
            GridTS.Cols[i].Format = "HH:mm:ss";
            GridTS.Cols[i].Width = 49;
            GridTS.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            GridTS.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            GridTS.Cols.Add();
            i++;
            GridTS.Cols[i].Caption = "委買價";
            GridTS.Cols[i].Name = "BidPrc";
            GridTS.Cols[i].DataType = typeof(float);
            GridTS.Cols[i].Width = 43;
            GridTS.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            GridTS.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            GridTS.Cols[i].StyleFixed.BackColor = Color.Pink;

            GridTS.Cols.Add();
            i++;
            GridTS.Cols[i].Caption = "委賣價";
            GridTS.Cols[i].Name = "AskPrc";
            GridTS.Cols[i].DataType = typeof(float);
            GridTS.Cols[i].Width = 43;
            GridTS.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            GridTS.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            GridTS.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            GridTS.Cols.Add();
            i++;
            GridTS.Cols[i].Caption = "成交價";
            GridTS.Cols[i].Name = "Prc";
            GridTS.Cols[i].DataType = typeof(float);
            GridTS.Cols[i].Width = 43;
            GridTS.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            GridTS.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            GridTS.Cols[i].StyleFixed.BackColor = Color.Red;
            GridTS.Cols[i].StyleFixed.ForeColor = Color.White;

            GridTS.Cols.Add();
            i++;
            GridTS.Cols[i].Caption = "單量";
            GridTS.Cols[i].Name = "Sz";
            GridTS.Cols[i].DataType = typeof(int);
            GridTS.Cols[i].Format = "#";
            GridTS.Cols[i].Width = 30;
            GridTS.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            GridTS.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            GridTS.Cols.Add();
            i++;
            GridTS.Cols[i].Caption = "總量";
            GridTS.Cols[i].Name = "Vol";
            GridTS.Cols[i].DataType = typeof(int);
            GridTS.Cols[i].Format = "#";
            GridTS.Cols[i].Width = 40;
            GridTS.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            GridTS.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            // ++i makes the final count 7, dropping any column beyond the seven configured.
            GridTS.Cols.Count = ++i;

            string strPriceFmt = "0";
            double dTickPrice = Formula.getTickPrice(p);
            // The decimal places follow the tick size: 0.0005 gives "0.0000", 0.05 gives "0.00",
            // and 1 or more gives "0".
            if (dTickPrice < 0.001)
            {
                strPriceFmt = "0.0000";
            }
            else if (dTickPrice < 0.01)
            {
                strPriceFmt = "0.000";
            }
            else if (dTickPrice < 0.1)
            {
                strPriceFmt = "0.00";
            }
            else if (dTickPrice < 1)
            {
                strPriceFmt = "0.0";
            }
            else
            {
                strPriceFmt = "0";
            }
            for (int y = 0; y < GridTS.Cols.Count; y++)
            {
                // Only BidPrc, AskPrc and Prc are typed float, so only those get the price format.
                if (GridTS.Cols[y].DataType == typeof(float))
                {
                    GridTS.Cols[y].Format = strPriceFmt;
                }
            }
            // Indices are cached by name so GridTS_OwnerDrawCell can compare e.Col without name
            // lookups.
            for (int iCol = 0; iCol < GridTS.Cols.Count; iCol++)
            {
                switch (GridTS.Cols[iCol].Name)
                {
                    case "BidPrc":
                        colTSBidPrc = iCol;
                        break;
                    case "AskPrc":
                        colTSAskPrc = iCol;
                        break;
                    case "Prc":
                        colTSPrc = iCol;
                        break;
                    case "Sz":
                        colTSSz = iCol;
                        break;
                    case "Vol":
                        colTSVol = iCol;
                        break;
                }
            }
            //-----成交明細表格

            GridTS.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            // In OwnerDraw mode the grid raises this event for each cell, letting the style be
            // chosen per row.
            GridTS.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(GridTS_OwnerDrawCell);
        }

        private void GridTS_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            // Header rows keep their fixed styles.
            if (e.Row < ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed)
            {
                return;
            }

            // Size is coloured by trade side: with bid 100 and ask 101, a trade at 100 gets
            // Decline and one at 101 gets Rising. Conversion errors, such as an empty cell, are
            // swallowed and leave the default style.
            if (e.Col == colTSSz)
            {
                try
                {
                    dPrice = Convert.ToDouble(GridTS[e.Row, "Prc"]);
                    if (dPrice <= Convert.ToDouble(GridTS[e.Row, "BidPrc"]))
                    {
                        e.Style = GridTS.Styles["Decline"];
                    }
                    else if (dPrice >= Convert.ToDouble(GridTS[e.Row, "AskPrc"]))
                    {
                        e.Style = GridTS.Styles["Rising"];
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (e.Col == colTSPrc || e.Col == colTSBidPrc || e.Col == colTSAskPrc)
            {
                // A zero price, or a trade price whose size is 0, is drawn blank.
                if (Convert.ToDouble(GridTS[e.Row, e.Col]) == 0 ||
                    (e.Col == colTSPrc && Convert.ToInt32(GridTS[e.Row, "Sz"]) == 0))
                {
                    e.Text = "";
                }
                else if (RefPrc > 0)
                {
                    dPrice = Convert.ToDouble(GridTS[e.Row, e.Col]);

                    if (dPrice > RefPrc)
                    {
                        if (dPrice >= TopPrc && TopPrc > 0)
                            e.Style = GridTS.Styles["TopPrc"];
                        else
                            e.Style = GridTS.Styles["Rising"];
                    }
                    else if (dPrice < RefPrc)
                    {
                        // With BtmPrc 90, 90 gets BtmPrc and 95 gets Decline.
                        if (dPrice <= BtmPrc)
                            e.Style = GridTS.Styles["BtmPrc"];
                        else
                            e.Style = GridTS.Styles["Decline"];
                    }
                }
            }
        }
        #endregion
    }
}
