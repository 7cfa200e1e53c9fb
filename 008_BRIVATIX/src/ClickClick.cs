/*
 * Shows a one-click trading panel for one account and one symbol. It lists that symbol's orders in
 * a grid, sends market or limit futures orders, queues touch-price orders, and keeps stop-loss and
 * take-profit settings for each order. Position, average price, profit and pending-lot labels come
 * from the global order and open-interest tables through two DataViews built in Load. The
 * SetPosition/SetOrderCount/SetAvgPrice/SetOIProfit/UpdateTouch methods are public so outside code
 * can refresh the panel when data changes. Stop settings live in dic_Click, keyed by the network
 * id that the grid shows in its network_id column. The owner-drawn grid reads dic_Click to fill
 * its unbound columns.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    public partial class ClickClick : UserControl
    {
        /// <summary>
        /// Account code. It is used in the window title, in the flatten-all and cancel-all filters,
        /// and on every new order.
        /// </summary>
        public string accnt = string.Empty;
        /// <summary>
        /// Trader id. It is paired with accnt in the flatten-all and cancel-all filters and is set
        /// on new orders.
        /// </summary>
        public string sales_id = string.Empty;
        /// <summary>
        /// Filter fragment written with order-table column names (acno, sales_id). Load uses it as
        /// it stands for the order view and SetOrderCount, and rewrites it to Account/Trader for
        /// the open-interest view.
        /// </summary>
        public string whereaccnt = string.Empty;
        /// <summary>
        /// Full symbol this panel trades. It is string-concatenated into every row filter and quote
        /// lookup.
        /// </summary>
        public string symbol = string.Empty;
        /// <summary>
        /// Copied into each order built by SendOrder, together with Commodity.
        /// </summary>
        public string MaturityYearMonth = string.Empty;
        public string Commodity = string.Empty;
        /// <summary>
        /// Shared settings object. Its OnlyClickRun flag is raised in the constructor and lowered
        /// when the handle is destroyed.
        /// </summary>
        private WizardSetting s;
        /// <summary>
        /// Hidden host form. It supplies the starting position text and the price-rounding helper
        /// used by the grid. It is closed when this control's handle is destroyed.
        /// </summary>
        private BRIVATIX72052 frm72052;
        /// <summary>
        /// Must be assigned before Load runs. Load sets its title and border, and it owns every
        /// dialog this control shows.
        /// </summary>
        public Form parentFrm;
        /// <summary>
        /// Order rows for this account and symbol, bound to c1FlexGrid1, newest first.
        /// </summary>
        private DataView DvDetail;
        /// <summary>
        /// Open-interest rows for this account and symbol. The profit and average-price setters
        /// update labels only when it holds exactly one row.
        /// </summary>
        private DataView dv;
        /// <summary>
        /// Profit detail window, created on the first link click and reused while it is still open.
        /// </summary>
        private BRIVATIX7303_5 Frm7303_5;
        /// <summary>
        /// Static, so the one-second guard in btnAllClear_Click applies across every instance of
        /// this control.
        /// </summary>
        public static DateTime 最後按下全部平倉時間 = DateTime.MinValue;
        /// <summary>
        /// Stop-loss/take-profit state per order, keyed by ClOrdID. The grid matches it against
        /// each row's network_id. btnAllClear_Click empties it.
        /// </summary>
        public Dictionary<string, ClickClass> dic_Click = new Dictionary<string, ClickClass>();

        /// <summary>
        /// 分盤下觸價單
        /// </summary>
        public List<ClickClass> list_Touch = new List<ClickClass>();

        /// <summary>
        /// 加強 10%=>5% 後,28點以下觸發的停損利不上盤
        /// </summary>
        public List<string> list_不扣停損利之單號清單 = new List<string>();

        /// <summary>
        /// 每筆停損利的處理結果
        /// </summary>
        public Dictionary<string, string> dic_StopProfitLoss_Info = new Dictionary<string, string>();
        /// <summary>
        /// Holds per-order trading state. For a sent order it records side, fill price, tick size
        /// and stop distances in ticks. For a queued touch order, trade_price holds the trigger
        /// price instead, with its sign giving the trigger direction.
        /// </summary>
        public class ClickClass
        {
            #region 自動下單屬性

            /// <summary>
            /// Set to a new GUID by the constructor. lbTouch uses it as ValueMember.
            /// </summary>
            public string uid = string.Empty;
            /// <summary>
            /// 商品月份 FITX202206
            /// </summary>
            public string sym = string.Empty;
            /// <summary>
            /// 1tick的價差
            /// </summary>
            public double tick_p;
            /// <summary>
            /// 成交價
            /// </summary>
            public double trade_price;
            /// <summary>
            /// 委託口數
            /// </summary>
            public ushort 委託口數;
            /// <summary>
            /// 取消口數
            /// </summary>
            public ushort 取消口數;
            /// <summary>
            /// 成交口數
            /// </summary>
            public ushort 成交口數;
            /// <summary>
            /// 已觸發停損利口數
            /// </summary>
            public ushort 已觸發停損利口數;
            /// <summary>
            /// Take-profit distance in ticks. Zero means no take-profit price is shown in the grid.
            /// </summary>
            public int CusProfitTick;
            /// <summary>
            /// Stop-loss distance in ticks. SendOrder stores 250 when the box reads "0".
            /// </summary>
            public int CusLossTick;
            /// <summary>
            /// 多/空單
            /// </summary>
            public string bs = string.Empty;
            /// <summary>
            /// Shown as 已處理/處理中 in the grid. When true, the grid hides the cancel link and the
            /// adjust box will not open.
            /// </summary>
            public bool CusIsStopProfitLoss;
            /// <summary>
            /// Set when the user clicks the 停損利 cell. It blanks the tick and price columns and
            /// blocks later adjustment, while the entry stays in dic_Click.
            /// </summary>
            public bool CusIsDisableFunction;
            /// <summary>
            /// Appends (已觸) to the touch-list text when set.
            /// </summary>
            public bool CusIsStopTouch;
            /// <summary>
            /// 成交時間
            /// </summary>
            public DateTime TradeDate = DateTime.MinValue;
            /// <summary>
            /// 當沖單
            /// </summary>
            public bool is當沖;

            #endregion

            /// <summary>
            /// Each instance gets its own uid so lbTouch items can be told apart even when every
            /// other field matches.
            /// </summary>
            public ClickClass()
            {
                uid = Guid.NewGuid().ToString();
            }
            /// <summary>
            /// Take-profit price: a buy exits above the fill and a sell below it. Example: fill
            /// 17000, tick 1, CusProfitTick 20 gives 17020 for "B" and 16980 for any other side.
            /// </summary>
            public double stopProfit_p
            {
                get
                {
                    return bs == "B" ? trade_price + CusProfitTick * tick_p : trade_price - CusProfitTick * tick_p;
                }
            }
            /// <summary>
            /// Stop-loss price, mirrored from the take-profit price. Example: fill 17000, tick 1,
            /// CusLossTick 250 gives 16750 for "B" and 17250 otherwise.
            /// </summary>
            public double stopLoss_p
            {
                get
                {
                    return bs == "B" ? trade_price - CusLossTick * tick_p : trade_price + CusLossTick * tick_p;
                }
            }
            /// <summary>
            /// 觸價單顯示
            /// </summary>
            public string GetTouchInfo
            {
                get
                {
                    // The sign of trade_price picks the comparison: positive means trigger at or
                    // above, negative means trigger at or below the absolute value. Example: bs
                    // "B", trade_price -16950, 委託口數 2 gives "<= 16950 下多 2口".
                    return (
                           (bs == "B" ? (trade_price > 0 ? ">= " + trade_price + " 下多" : "<= " + Math.Abs(trade_price) + " 下多") : (trade_price > 0 ? ">= " + trade_price + " 下空" : "<= " + Math.Abs(trade_price) + " 下空"))
                           + " " + 委託口數 + "口" + (CusIsStopTouch ? "(已觸)" : ""));
                }
            }
            /// <summary>
            /// 可觸發停損利口數
            /// </summary>
            public ushort 可觸發停損利口數
            {
                get
                {
                    // Filled lots not yet handed to a stop. Example: 成交口數 5, 已觸發停損利口數 2 gives 3.
                    return (ushort)(成交口數 - 已觸發停損利口數);
                }
            }
            /// <summary>
            /// 最大應觸發停損利口數
            /// </summary>
            public ushort 最大應觸發停損利口數
            {
                get
                {
                    // Lots that can still end up filled. Example: 委託口數 5, 取消口數 1 gives 4.
                    return (ushort)(委託口數 - 取消口數);
                }
            }
        }
        /// <summary>
        /// Both arguments are used without null checks. The host form is shrunk to zero height, and
        /// the numeric inputs get their ranges and start values before any handler can read them.
        /// </summary>
        public ClickClick(BRIVATIX72052 frm, WizardSetting setting)
        {
            InitializeComponent();
            frm72052 = frm;
            s = setting;
            s.OnlyClickRun = true;
            frm72052.Height = 0;
            // Price inputs accept up to 99999. Only the maximum is changed for these two.
            nsQuoteTick.scrollBarQty.Maximum = 99999;
            nsTouchTick.scrollBarQty.Maximum = 99999;
            nsProfitTick.scrollBarQty.Maximum = 99999;
            nsProfitTick.scrollBarQty.Minimum = 0;
            // Text and scroll value are both set to zero so the box and its scrollbar start out
            // agreeing.
            nsProfitTick.txtQty.Text = "0";
            nsProfitTick.scrollBarQty.Value = 0;
            nsAdjProfitTick.scrollBarQty.Maximum = 99999;
            nsAdjProfitTick.scrollBarQty.Minimum = 0;
            nsAdjProfitTick.txtQty.Text = "0";
            nsAdjProfitTick.scrollBarQty.Value = 0;

            nsLossTick.scrollBarQty.Maximum = 99999;
            nsLossTick.scrollBarQty.Minimum = 0;
            nsLossTick.txtQty.Text = "0";
            nsLossTick.scrollBarQty.Value = 0;
            nsAdjLossTick.scrollBarQty.Maximum = 99999;
            nsAdjLossTick.scrollBarQty.Minimum = 0;
            nsAdjLossTick.txtQty.Text = "0";
            nsAdjLossTick.scrollBarQty.Value = 0;

            // Quantity starts at one lot, matching btnLot1.
            nsQty.txtQty.Text = "1";
            nsQty.scrollBarQty.Value = 1;
        }
        /// <summary>
        /// Runs when the control's window goes away. It releases the views and clears shared state
        /// in a set order before the base handler runs.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (Global.DsOrderSum != null)
            {
                // The global summary set is disposed and nulled. Code that checks it for null,
                // such as the delete path below, then skips it.
                Global.DsOrderSum.Dispose();
                Global.DsOrderSum = null;
            }

            if (DvDetail != null)
            {
                DvDetail.Dispose();
                DvDetail = null;
            }

            // Lowers the flag raised in the constructor, then closes the hidden host form and
            // flushes the trace log.
            s.OnlyClickRun = false;
            frm72052.Close();
            Logger.TraceLogFlush("ONLYCLICK 關閉");
            base.OnHandleDestroyed(e);
        }
        /// <summary>
        /// Fixes the panel's title and border, binds the grid, and fills the labels once. parentFrm
        /// must be set before this runs.
        /// </summary>
        private void ClickClick_Load(object sender, EventArgs e)
        {
            parentFrm.Text = "商品:" + symbol + ", 帳號:" + accnt;
            parentFrm.FormBorderStyle = FormBorderStyle.FixedSingle;
            Dock = DockStyle.Fill;

            // The filter limits rows to this account and symbol. The sort given here is replaced
            // on the next line.
            DvDetail = new DataView(Global.OrderTable, whereaccnt + " AND Sym='" + symbol + "'", "network_id ASC , order_date ASC , acno ASC",
                DataViewRowState.CurrentRows);
            // Newest first. c1FlexGrid1_AfterDataRefresh looks for "DESC" in this string to decide
            // whether to scroll to the top or the bottom.
            DvDetail.Sort = "order_date DESC, order_no DESC";
            c1FlexGrid1.SetDataBinding(DvDetail, "");
            ShowGrid(ref c1FlexGrid1);

            // Maps the order-table column names to the open-interest report's names. Example:
            // "acno='A1' AND sales_id='T1'" becomes "Account='A1' AND Trader='T1' AND
            // [Symbol]='X'".
            string sOI = whereaccnt.Replace("acno", "Account").Replace("sales_id", "Trader") + " AND [Symbol]='" + symbol + "'";
            dv = new DataView(Global.OIReport, sOI, "", DataViewRowState.CurrentRows);
            // An empty host label leaves the position at its designer default of 0.
            if (!string.IsNullOrEmpty(frm72052.lblPosition.Text))
            {
                // Convert.ToInt32 throws here if the host label holds non-numeric text.
                SetPosition(Convert.ToInt32(frm72052.lblPosition.Text));
            }

            // SetOIProfit also recomputes the total, so SetTotalProfit runs twice during load.
            SetAvgPrice();
            SetOrderCount();
            SetTotalProfit();
            SetOIProfit();
            Logger.TraceLog("ONLYCLICK 啟動");
        }
        /// <summary>
        /// While this control is visible, the host form is forced hidden and top-level, so only
        /// this panel shows.
        /// </summary>
        private void ClickClick_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible == true)
            {
                frm72052.FormBorderStyle = FormBorderStyle.FixedSingle;
                frm72052.TopLevel = true;
                frm72052.Visible = false;
            }
        }
        /// <summary>
        /// Colours the position label and panel: red for long, green for short, black for flat. A
        /// flat position also resets the panel to a light yellow and repaints the grid.
        /// </summary>
        public void SetPosition(int position)
        {
            try
            {
                lblPosition.Text = position.ToString();
                switch (position > 0)
                {
                    case true:
                        lblPosition.ForeColor = Color.Red;
                        // Black in the colour setting leaves the panel background as it is.
                        if (ColorSetting.Instance.ColorBF != Color.Black)
                        {
                            panel1.BackColor = ColorSetting.Instance.ColorBF;
                        }
                        break;
                    default:
                        switch (position < 0)
                        {
                            case true:
                                lblPosition.ForeColor = Color.Green;
                                if (ColorSetting.Instance.ColorBF != Color.Black)
                                {
                                    panel1.BackColor = ColorSetting.Instance.ColorSF;
                                }
                                break;
                            default:
                                lblPosition.ForeColor = Color.Black;
                                panel1.BackColor = Color.FromArgb(255, 255, 230);
                                c1FlexGrid1.Refresh();
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a bad colour setting never reaches the
                // caller.
                Logger.TraceLog("ONLYCLICK SetPosition Error:" + ex.Message + "(" + ex.StackTrace + ")");
            }
        }
        /// <summary>
        /// 設定委託口數
        /// </summary>
        public void SetOrderCount()
        {
            // Counts lots still working on each side from this account's live orders (status 委託 or
            // 部份成交).
            try
            {
                // Lower-case sym works because DataTable.Select column names are case-insensitive.
                DataRow[] rows = Global.OrderTable.Select(whereaccnt + " AND sym='" + symbol + "' AND (status='委託' OR status='部份成交') ");
                int iTradeBuyCount = 0;
                int iTradeSellCount = 0;
                if (rows != null && rows.Length > 0)
                {
                    foreach (DataRow dr in rows)
                    {
                        if (dr["BS"].ToString() == "B")
                        {
                            // Remaining lots = original - traded - cancelled. Example: orig 5,
                            // trade 2, change 1 adds 2. The casts require the columns to hold
                            // Int16 values, or the cast throws and the error is logged.
                            iTradeBuyCount += ((Int16)dr["orig_qty"] - (Int16)dr["trade_qty"] - (Int16)dr["change_qty"]);
                        }
                        if (dr["BS"].ToString() == "S")
                        {
                            iTradeSellCount += ((Int16)dr["orig_qty"] - (Int16)dr["trade_qty"] - (Int16)dr["change_qty"]);
                        }
                    }
                }
                // With no matching rows, both labels read 0.
                lblBuy.Text = iTradeBuyCount.ToString();
                lblSell.Text = iTradeSellCount.ToString();
                // Repaint so owner-drawn row styles follow the new counts.
                c1FlexGrid1.Refresh();
            }
            catch (Exception ex)
            {
                Logger.TraceLog("ONLYCLICK SetOrderCount Error:" + ex.Message + "(" + ex.StackTrace + ")");
            }
        }
        /// <summary>
        /// 設定均價
        /// </summary>
        public void SetAvgPrice()
        {
            try
            {
                // Zero or several open-interest rows leave the previous label text in place.
                if (dv.Count == 1)
                {
                    lblAvgPrice.Text = string.Format("{0:N1}", dv[0]["AVGPrice"]);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("ONLYCLICK SetAvgPrice Error:" + ex.Message + "(" + ex.StackTrace + ")");
            }
        }
        /// <summary>
        /// 設定 在倉損益 + 即時損益
        /// </summary>
        public void SetTotalProfit()
        {
            try
            {
                // Adds floating margin to the report's Profit value. Example: Profit 1200 and
                // float_margin -300 show "900.0". Values that won't convert are handled by
                // lib.ConvertSafe.
                if (dv.Count == 1)
                {
                    double oi_profit = lib.ConvertSafe<double>(dv[0]["float_margin"]);
                    double total_profit = lib.ConvertSafe<double>(dv[0]["Profit"]);
                    total_profit += oi_profit;
                    lblTotalProfitOneSymbol.Text = string.Format("{0:N1}", total_profit);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("ONLYCLICK SetTotalProfit Error:" + ex.Message + "(" + ex.StackTrace + ")");
            }
        }
        /// <summary>
        /// 設定 即時損益
        /// </summary>
        public void SetOIProfit()
        {
            try
            {
                if (dv.Count == 1)
                {
                    // Shows the report's Profit column here, then refreshes the total because it
                    // includes this figure.
                    lblOIProfit.Text = string.Format("{0:N1}", dv[0]["Profit"]);
                    SetTotalProfit();   // 即時損益變動時要重算總損益
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("ONLYCLICK SetOIProfit Error:" + ex.Message + "(" + ex.StackTrace + ")");
            }
        }
        /// <summary>
        /// 更新觸價清單
        /// </summary>
        public void UpdateTouch()
        {
            try
            {
                // The same list instance is rebound, and List<T> raises no change events. Clearing
                // DataSource first makes the list box reread the items.
                lbTouch.DataSource = null;
                // DisplayMember and ValueMember are set before DataSource, so the rebind uses the
                // touch text and uid from the start.
                lbTouch.DisplayMember = "GetTouchInfo";
                lbTouch.ValueMember = "uid";
                lbTouch.DataSource = list_Touch;
            }
            catch (Exception ex)
            {
                Logger.TraceLog("ONLYCLICK UpdateTouch Error:" + ex.Message + "(" + ex.StackTrace + ")");
            }
        }
        /// <summary>
        /// On a new row, selects it and scrolls to where new rows land.
        /// </summary>
        private void c1FlexGrid1_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                //最新資料
                c1FlexGrid1.Row = c1FlexGrid1.Rows.Fixed + e.NewIndex;
                Point p = c1FlexGrid1.ScrollPosition;
                // With a descending sort new rows sit at the top, so the grid scrolls to Y = 0.
                // Otherwise it scrolls to the last row's bottom edge.
                if ((c1FlexGrid1.DataSource as DataView).Sort.ToUpper().IndexOf("DESC") > 0)
                {
                    p.Y = 0;
                }
                else
                {
                    p.Y = -c1FlexGrid1.Rows[c1FlexGrid1.Rows.Count - 1].Bottom;
                }
                c1FlexGrid1.ScrollPosition = p;
            }
        }
        /// <summary>
        /// Builds the row styles and the fixed column layout for a grid already bound to DvDetail,
        /// then hooks owner drawing. The unbound columns it defines (刪, 停損利, Separate and the Cus*
        /// columns) get their text in c1FlexGrid_OwnerDrawCell.
        /// </summary>
        public void ShowGrid(ref C1FlexGrid iptC1FlexGrid)
        {
            int intCol = -1;
            // Clears the existing Highlight style before Add recreates it with the order-highlight
            // colour.
            iptC1FlexGrid.Styles["Highlight"].Clear();

            CellStyle _Style = iptC1FlexGrid.Styles.Add("Highlight");
            _Style.ForeColor = ColorSetting.Instance.OrderHighlight;
            _Style = iptC1FlexGrid.Styles.Add("HighlightAlignLeft");
            _Style.ForeColor = Color.White;
            _Style.BackColor = Color.Gold;
            _Style.TextAlign = TextAlignEnum.LeftCenter;
            _Style = iptC1FlexGrid.Styles.Add("Buy");
            _Style.BackColor = Color.White;
            _Style.ForeColor = Color.Red;
            _Style = iptC1FlexGrid.Styles.Add("Sell");
            _Style.BackColor = Color.White;
            _Style.ForeColor = Color.Green;
            _Style = iptC1FlexGrid.Styles.Add("BuyCancel");
            _Style.BackColor = ColorSetting.Instance.ColorBC;
            // When a cancel colour setting is black, the text is switched to white so it stays
            // readable. The same rule is repeated for each configurable style.
            if (_Style.BackColor == Color.Black)
            {
                _Style.ForeColor = Color.White;
            }
            _Style = iptC1FlexGrid.Styles.Add("SellCancel");
            _Style.BackColor = ColorSetting.Instance.ColorSC;
            if (_Style.BackColor == Color.Black)
            {
                _Style.ForeColor = Color.White;
            }
            _Style = iptC1FlexGrid.Styles.Add("Quote");
            _Style.BackColor = ColorSetting.Instance.ColorQuote;
            if (_Style.BackColor == Color.Black)
            {
                _Style.ForeColor = Color.White;
            }
            _Style = iptC1FlexGrid.Styles.Add("QuoteCancel");
            _Style.BackColor = ColorSetting.Instance.ColorQuoteC;
            if (_Style.BackColor == Color.Black)
            {
                _Style.ForeColor = Color.White;
            }
            _Style = iptC1FlexGrid.Styles.Add("Error");
            _Style.ForeColor = Color.Gray;
            _Style.BackColor = Color.Gold;

            // Each block appends a column and then configures the column at index intCol. The
            // first intCol+1 columns therefore end up with the names set below, whatever the bound
            // table's own column order.
            iptC1FlexGrid.Cols.Add();
            intCol++;
            // Clickable delete column. c1FlexGrid1_MouseDown acts only when the cell text is
            // exactly 刪.
            iptC1FlexGrid.Cols[intCol].Caption = "刪";
            iptC1FlexGrid.Cols[intCol].Name = "刪";
            iptC1FlexGrid.Cols[intCol].Width = 30;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowResizing = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            // Shows 取消 for orders whose stops are still active. Clicking it disables them.
            iptC1FlexGrid.Cols[intCol].Caption = "停損利";
            iptC1FlexGrid.Cols[intCol].Name = "停損利";
            iptC1FlexGrid.Cols[intCol].Width = 70;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowResizing = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "";
            // Two-pixel khaki divider. It is also made the current column at the end, so the
            // selection starts there.
            iptC1FlexGrid.Cols[intCol].Name = "Separate";
            iptC1FlexGrid.Cols[intCol].Width = 2;
            iptC1FlexGrid.Cols[intCol].Visible = true;
            iptC1FlexGrid.Cols[intCol].Style.BackColor = Color.Khaki;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols[intCol].AllowResizing = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "商品";
            iptC1FlexGrid.Cols[intCol].Name = "comm_full_name";
            iptC1FlexGrid.Cols[intCol].Width = 110;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "編號";
            iptC1FlexGrid.Cols[intCol].Name = "network_id";
            iptC1FlexGrid.Cols[intCol].Width = 55;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "單號";
            iptC1FlexGrid.Cols[intCol].Name = "order_no";
            iptC1FlexGrid.Cols[intCol].Width = 70;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "多空";
            iptC1FlexGrid.Cols[intCol].Name = "bs";
            iptC1FlexGrid.Cols[intCol].Width = 50;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "委託";
            iptC1FlexGrid.Cols[intCol].Name = "orig_qty";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(int);
            iptC1FlexGrid.Cols[intCol].Format = "#,####";
            iptC1FlexGrid.Cols[intCol].Width = 50;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "委託價格";
            iptC1FlexGrid.Cols[intCol].Name = "price";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[intCol].Format = "#####0.#####";
            iptC1FlexGrid.Cols[intCol].Width = 90;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "委託時間";
            iptC1FlexGrid.Cols[intCol].Name = "order_date";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(DateTime);
            // The same setting switches both time columns between second and millisecond formats.
            if (Global.MainFrmSettig.GetSettingItem<bool>("委成回顯示毫秒", false))
            {
                iptC1FlexGrid.Cols[intCol].Format = "HH:mm:ss.fff";
                iptC1FlexGrid.Cols[intCol].Width = 120;
            }
            else
            {
                iptC1FlexGrid.Cols[intCol].Format = "HH:mm:ss";
                iptC1FlexGrid.Cols[intCol].Width = 100;
            }
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "成交";
            iptC1FlexGrid.Cols[intCol].Name = "trade_qty";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(int);
            iptC1FlexGrid.Cols[intCol].Format = "#,####";
            iptC1FlexGrid.Cols[intCol].Width = 50;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "成交價格";
            iptC1FlexGrid.Cols[intCol].Name = "trade_price";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[intCol].Format = "#####0.#####";
            iptC1FlexGrid.Cols[intCol].Width = 90;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "成交時間";
            iptC1FlexGrid.Cols[intCol].Name = "trade_date";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(DateTime);
            if (Global.MainFrmSettig.GetSettingItem<bool>("委成回顯示毫秒", false))
            {
                iptC1FlexGrid.Cols[intCol].Format = "HH:mm:ss.fff";
                iptC1FlexGrid.Cols[intCol].Width = 100;
            }
            else
            {
                iptC1FlexGrid.Cols[intCol].Format = "HH:mm:ss";
                iptC1FlexGrid.Cols[intCol].Width = 100;
            }
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "狀態";
            iptC1FlexGrid.Cols[intCol].Name = "status";
            iptC1FlexGrid.Cols[intCol].Width = 80;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "停損";
            // This column and the three after it are filled from dic_Click at draw time, not from
            // the bound data.
            iptC1FlexGrid.Cols[intCol].Name = "CusLossTick";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(int);
            iptC1FlexGrid.Cols[intCol].Width = 50;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;

            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "停損價";
            iptC1FlexGrid.Cols[intCol].Name = "CusLossPrice";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(double);
            iptC1FlexGrid.Cols[intCol].Width = 80;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;

            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "停利";
            iptC1FlexGrid.Cols[intCol].Name = "CusProfitTick";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(int);
            iptC1FlexGrid.Cols[intCol].Width = 45;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;

            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "停利價";
            iptC1FlexGrid.Cols[intCol].Name = "CusProfitPrice";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(int);
            iptC1FlexGrid.Cols[intCol].Width = 80;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;

            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "說明";
            iptC1FlexGrid.Cols[intCol].Name = "CusInformation";
            iptC1FlexGrid.Cols[intCol].Width = 140;
            iptC1FlexGrid.Cols[intCol].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;

            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "已停";
            // Hidden columns still carry values that OwnerDrawCell and the click handlers read by
            // name, such as comm_type, orig_qty2, offset, exchange and 本機.
            iptC1FlexGrid.Cols[intCol].Name = "CusTradeQty";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(ushort);
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "已處理";
            iptC1FlexGrid.Cols[intCol].Name = "CusIsStopProfitLoss";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(bool);
            iptC1FlexGrid.Cols[intCol].AllowEditing = false;
            iptC1FlexGrid.Cols[intCol].AllowSorting = false;
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "追";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "改";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "減";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Caption = "取消";
            iptC1FlexGrid.Cols[intCol].Name = "change_qty";
            iptC1FlexGrid.Cols[intCol].DataType = typeof(int);
            iptC1FlexGrid.Cols[intCol].Format = "#,####";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "batch_no";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "acno";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "sales_id";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "secondary_orderid";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "exchange";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "CNFullName";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "offset";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "is_foreign";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "stop_price";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "adjust_prc";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "adjust_stopprc";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "adjust_lastprc";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "Remark";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "proc_status";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "本機";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "ListID";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "orig_qty2";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "change_qty2";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "trade_qty2";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "price2";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "comm_type";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "Sym";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "IsFill";
            iptC1FlexGrid.Cols[intCol].Visible = false;
            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "order_premium";
            iptC1FlexGrid.Cols[intCol].Visible = false;

            iptC1FlexGrid.Cols.Add();
            intCol++;
            iptC1FlexGrid.Cols[intCol].Name = "order_im";
            iptC1FlexGrid.Cols[intCol].Visible = false;


            // Trims the grid to exactly the columns defined above, dropping anything past them.
            iptC1FlexGrid.Cols.Count = (intCol = intCol + 1);
            for (int inti = 0; inti < intCol; inti++)
            {
                iptC1FlexGrid.Cols[inti].TextAlignFixed = TextAlignEnum.CenterCenter;
            }
            iptC1FlexGrid.Col = iptC1FlexGrid.Cols["Separate"].Index;
            // Owner draw is needed because several columns show text taken from dic_Click rather
            // than from the data source.
            iptC1FlexGrid.DrawMode = DrawModeEnum.OwnerDraw;
            iptC1FlexGrid.OwnerDrawCell += new OwnerDrawCellEventHandler(c1FlexGrid_OwnerDrawCell);
        }
        /// <summary>
        /// Does two jobs while a cell paints: it picks a style for the whole row from its order
        /// state, and it replaces the text of the side column and the stop-related columns.
        /// </summary>
        private void c1FlexGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            #region changeOwnerEvent
            C1FlexGrid sender2 = (C1FlexGrid)sender;
            #endregion
            // Header rows keep their default drawing.
            if (e.Row < sender2.Rows.Fixed)
            {
                return;
            }
            try
            {
                // Row styling runs only for the column spanning the grid's horizontal midpoint
                // (after scrolling) or the change_qty column. This way the style is decided once
                // per row rather than for every cell.
                if ((sender2.Cols[e.Col].Left + sender2.ScrollPosition.X < sender2.Width / 2 &&
                    sender2.Cols[e.Col].Right + sender2.ScrollPosition.X >= sender2.Width / 2) ||
                    sender2.Cols[e.Col].Name == "change_qty")
                {
                    // Rows without an orig_qty value, such as placeholders, are skipped.
                    if (sender2[e.Row, "orig_qty"] == null)
                        return;

                    //報價委託(買賣權VH)的判斷邏輯
                    if (sender2[e.Row, "comm_type"].ToString() == "P" || sender2[e.Row, "comm_type"].ToString() == "Q")
                    {
                        // Quote orders have two legs and count as cancelled only when both legs
                        // are fully cancelled. The style is reassigned only when it differs, to
                        // avoid needless style changes during painting.
                        if (Convert.ToInt16(sender2[e.Row, "change_qty"]) >= Convert.ToInt16(sender2[e.Row, "orig_qty"]) &&
                            Convert.ToInt16(sender2[e.Row, "change_qty2"]) >= Convert.ToInt16(sender2[e.Row, "orig_qty2"]))
                        {
                            if (sender2.Rows[e.Row].Style == null || sender2.Rows[e.Row].Style.Name != "QuoteCancel")
                                sender2.Rows[e.Row].Style = sender2.Styles["QuoteCancel"];
                        }
                        else
                        {
                            if (sender2.Rows[e.Row].Style == null || sender2.Rows[e.Row].Style.Name != "Quote")
                                sender2.Rows[e.Row].Style = sender2.Styles["Quote"];
                        }
                    }
                    //期貨委託的判斷邏輯
                    else
                    {
                        //根本沒進檯沒報價 (沒序號)
                        if (sender2[e.Row, "status"].ToString() != "" &&
                            sender2[e.Row, "status"].ToString() != "傳送中" &&
                            sender2[e.Row, "status"].ToString() != "等待委託" &&
                            sender2[e.Row, "status"].ToString() != "委託" &&
                            sender2[e.Row, "status"].ToString() != "部份成交" &&
                            sender2[e.Row, "status"].ToString() != "成交" &&
                            sender2[e.Row, "status"].ToString() != "刪單" &&
                            sender2[e.Row, "status"].ToString() != "減量")
                        {
                            // Any status outside the known set, including rejections, gets the
                            // grey-on-gold Error style.
                            sender2.Rows[e.Row].Style = sender2.Styles["Error"];
                        }
                        else if (Convert.ToInt16(sender2[e.Row, "change_qty"]) >= Convert.ToInt16(sender2[e.Row, "orig_qty"]))
                        {
                            if ((string)sender2[e.Row, "bs"] == "B")
                            {
                                if (sender2.Rows[e.Row].Style == null || sender2.Rows[e.Row].Style.Name != "BuyCancel")
                                    sender2.Rows[e.Row].Style = sender2.Styles["BuyCancel"];
                            }
                            else if ((string)sender2[e.Row, "bs"] == "S")
                            {
                                if (sender2.Rows[e.Row].Style == null || sender2.Rows[e.Row].Style.Name != "SellCancel")
                                    sender2.Rows[e.Row].Style = sender2.Styles["SellCancel"];
                            }
                        }
                        else
                        {
                            if ((string)sender2[e.Row, "bs"] == "B")
                            {
                                if (sender2.Rows[e.Row].Style == null || sender2.Rows[e.Row].Style.Name != "Buy")
                                    sender2.Rows[e.Row].Style = sender2.Styles["Buy"];
                            }
                            else if ((string)sender2[e.Row, "bs"] == "S")
                            {
                                if (sender2.Rows[e.Row].Style == null || sender2.Rows[e.Row].Style.Name != "Sell")
                                    sender2.Rows[e.Row].Style = sender2.Styles["Sell"];
                            }
                        }
                    }
                }
                else if (sender2.Cols[e.Col].Name == "bs")
                {
                    // Replaces the stored B/S code with 多/空 for display only.
                    switch ((string)sender2[e.Row, "bs"])
                    {
                        case "B":
                            e.Text = "多";
                            break;
                        case "S":
                            e.Text = "空";
                            break;
                    }
                }
                else if (sender2.Cols[e.Col].Name == "CusLossTick" || sender2.Cols[e.Col].Name == "CusProfitTick" ||
                         sender2.Cols[e.Col].Name == "CusTradeQty" || sender2.Cols[e.Col].Name == "CusIsStopProfitLoss" ||
                         sender2.Cols[e.Col].Name == "trade_date" || sender2.Cols[e.Col].Name == "停損利" || sender2.Cols[e.Col].Name == "CusLossPrice" ||
                         sender2.Cols[e.Col].Name == "CusProfitPrice" || sender2.Cols[e.Col].Name == "CusInformation")
                {
                    // Deleted orders show no stop information, even if they still have an entry in
                    // dic_Click.
                    if (sender2[e.Row, "status"].ToString() != "刪單")
                    {
                        object ID = sender2[e.Row, "network_id"];
                        if (ID != null)
                        {
                            if (dic_Click.ContainsKey(ID.ToString()))
                            {
                                if (sender2.Cols[e.Col].Name == "CusLossTick" || sender2.Cols[e.Col].Name == "CusProfitTick")
                                {
                                    // Disabled entries show blank tick counts.
                                    if (dic_Click[ID.ToString()].CusIsDisableFunction)
                                    {
                                        e.Text = "";
                                    }
                                    else
                                    {
                                        if (sender2.Cols[e.Col].Name == "CusLossTick")
                                        {
                                            e.Text = dic_Click[ID.ToString()].CusLossTick.ToString();
                                        }
                                        else if (sender2.Cols[e.Col].Name == "CusProfitTick")
                                        {
                                            e.Text = dic_Click[ID.ToString()].CusProfitTick.ToString();
                                        }

                                    }
                                }
                                if (sender2.Cols[e.Col].Name == "CusTradeQty")
                                {
                                    e.Text = dic_Click[ID.ToString()].已觸發停損利口數.ToString();
                                }
                                if (sender2.Cols[e.Col].Name == "CusIsStopProfitLoss")
                                {
                                    // The hidden column shows whether the stop logic has finished
                                    // with this order.
                                    e.Text = dic_Click[ID.ToString()].CusIsStopProfitLoss ? "已處理" : "處理中";
                                }
                                if (sender2.Cols[e.Col].Name == "trade_date")
                                {
                                    // Shows the fill time stored in the entry, not the data-source
                                    // value.
                                    e.Text = dic_Click[ID.ToString()].TradeDate.ToString("HH:mm:ss");
                                }
                                if (sender2.Cols[e.Col].Name == "停損利")
                                {
                                    e.Text = (dic_Click[ID.ToString()].CusIsStopProfitLoss || dic_Click[ID.ToString()].CusIsDisableFunction) ? "" : "取消";
                                }
                                if (sender2.Cols[e.Col].Name == "CusLossPrice" || sender2.Cols[e.Col].Name == "CusProfitPrice")
                                {
                                    if (dic_Click[ID.ToString()].CusIsDisableFunction)
                                    {
                                        e.Text = "";
                                    }
                                    else if (sender2.Cols[e.Col].Name == "CusProfitPrice" && dic_Click[ID.ToString()].CusProfitTick == 0)
                                    {
                                        e.Text = "";
                                    }
                                    else
                                    {
                                        object P = sender2[e.Row, "trade_price"];
                                        double price = 0;
                                        // A missing or non-numeric fill price leaves both price
                                        // cells blank.
                                        if (P != null && double.TryParse(P.ToString(), out price))
                                        {
                                            // Side effect of painting: the grid's fill price,
                                            // rounded by the host's helper for the entry's side,
                                            // is written back into the tracked entry. Later reads
                                            // of stopLoss_p and stopProfit_p then use it.
                                            dic_Click[ID.ToString()].trade_price = frm72052.miniTradePlus1.GetClosetPrice(price, dic_Click[ID.ToString()].bs == "B" ? Order.YOrder.SideEnum.買 : Order.YOrder.SideEnum.賣);
                                            if (sender2.Cols[e.Col].Name == "CusLossPrice")
                                            {
                                                e.Text = (dic_Click[ID.ToString()].stopLoss_p).ToString();
                                            }
                                            else if (sender2.Cols[e.Col].Name == "CusProfitPrice")
                                            {
                                                e.Text = (dic_Click[ID.ToString()].stopProfit_p).ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            // Status text from the stop logic is shown for any row that has it,
                            // whether or not the row is in dic_Click.
                            if (dic_StopProfitLoss_Info.ContainsKey(ID.ToString()) && sender2.Cols[e.Col].Name == "CusInformation")
                            {
                                e.Text = dic_StopProfitLoss_Info[ID.ToString()];
                            }
                            // Offsetting orders get a [沖] prefix in front of whatever text the
                            // column already has.
                            if (sender2[e.Row, "offset"].ToString() == "沖" && sender2.Cols[e.Col].Name == "CusInformation")
                            {
                                e.Text = "[沖] " + e.Text;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Paint errors are written to the shared log and never rethrown, so one bad row
                // cannot stop the grid from painting.
                Global.swLog.WriteLine("click click c1FlexGrid_OwnerDrawCell ERROR:" + ex.Message);
                Global.swLog.WriteLine(ex.StackTrace);
                Global.swLog.Flush();
            }
        }
        private void btnLot1_Click(object sender, EventArgs e)
        {
            // Only the text is set, and the scrollbar value is left as it is. Orders read the
            // text.
            nsQty.txtQty.Text = "1";
            Logger.TraceLog("ONLYCLICK Click Qty 1");
        }
        private void btnLot2_Click(object sender, EventArgs e)
        {
            nsQty.txtQty.Text = "2";
            Logger.TraceLog("ONLYCLICK Click Qty 2");
        }
        private void btnLot3_Click(object sender, EventArgs e)
        {
            nsQty.txtQty.Text = "3";
            Logger.TraceLog("ONLYCLICK Click Qty 3");
        }
        private void btnLot4_Click(object sender, EventArgs e)
        {
            nsQty.txtQty.Text = "4";
            Logger.TraceLog("ONLYCLICK Click Qty 4");
        }
        private void btnLot5_Click(object sender, EventArgs e)
        {
            nsQty.txtQty.Text = "5";
            Logger.TraceLog("ONLYCLICK Click Qty 5");
        }
        private void btnBuy_Click(object sender, EventArgs e)
        {
            // The order goes out before the log line is written.
            SendOrder(Order.YOrder.SideEnum.買);
            Logger.TraceLog("ONLYCLICK Click Buy");
        }
        private void btnGetQuote_Click(object sender, EventArgs e)
        {
            // Fills the limit price with the last trade price for this symbol.
            nsQuoteTick.txtQty.Text = lib.GetQuotePrice("成交價", symbol);
            Logger.TraceLog("ONLYCLICK Click GetQuote 成交價:" + nsQuoteTick.txtQty.Text);
        }
        private void btnGetTouch_Click(object sender, EventArgs e)
        {
            // Fills the touch trigger with the last trade price for this symbol.
            nsTouchTick.txtQty.Text = lib.GetQuotePrice("成交價", symbol);
            Logger.TraceLog("ONLYCLICK Click GetTouch 成交價:" + nsTouchTick.txtQty.Text);
        }
        /// <summary>
        /// Flattens this symbol: it cancels working orders, then sends an opposite limit order for
        /// every open lot. The whole job runs on the main form's thread.
        /// </summary>
        private void btnAllClear_Click(object sender, EventArgs e)
        {
            Logger.TraceLog("ONLYCLICK Click Clear All");
            // A second click within one second of the last one, from any instance, is ignored.
            if (DateTime.Now.Subtract(最後按下全部平倉時間).TotalSeconds < 1)//防止重複執行
                return;
            最後按下全部平倉時間 = DateTime.Now;
            Order.YOrder SOrder = null;
            String Symbol = "";
            string price = "";

            Global.frmMain.Invoke(new MethodInvoker(() =>
            {
                SOrder = new Order.YOrder();
                SOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;
                // Filter in open-interest column names. It is rewritten to order-table names for
                // the cancel-all step.
                Symbol = "Account = '" + accnt + "' AND Trader = '" + sales_id + "' AND Symbol = '" + symbol + "' ";

                // Only rows with a positive lot count are closed, highest profit first.
                DataRow[] rows = Global.OIReport.Select(Symbol + " and Lots > 0", "Profit desc");
                String srcSymbol = Symbol.Replace("Symbol", "Sym").Replace("Account", "acno").Replace("Trader", "sales_id");
                BRIVATIX.CancelAll cancelAll = new BRIVATIX.CancelAll();
                // Working orders are cancelled before the closing orders go out.
                cancelAll.DoCancelAll(srcSymbol, 0);
                for (Int32 inti = 0; inti < rows.Length; inti++)
                {

                    // Long rows are closed with a sell and short rows with a buy. The price comes
                    // from the last trade price, or the reference price, passed through the
                    // hot-key tick helper.
                    switch (rows[inti]["BS"].ToString())
                    {
                        case "B":
                            SOrder.Side = Order.YOrder.SideEnum.賣;
                            SOrder.Price = lib.GetTickPriceByHotKey(Order.YOrder.SideEnum.買, lib.GetQuoteByKey("成交價", "參考價", symbol), "10", rows[inti]["Symbol"].ToString());
                            break;
                        case "S":
                            SOrder.Side = Order.YOrder.SideEnum.買;
                            SOrder.Price = lib.GetTickPriceByHotKey(Order.YOrder.SideEnum.賣, lib.GetQuoteByKey("成交價", "參考價", symbol), "10", rows[inti]["Symbol"].ToString());
                            break;
                    }
                    price = SOrder.Price;
                    SOrder.TmInForce = Order.YOrder.TmInForceEnum.ROD;
                    // A missing price skips that row and only shows an error box. The other rows
                    // are still processed.
                    if (price == "" || price == "0")
                    {
                        lib.ShowErrorBox(rows[inti]["Symbol"].ToString() + " 目前無報價 或 未開啟該商品下單框");
                    }
                    else
                    {
                        SOrder.Price = price;
                        SOrder.Limit = Order.YOrder.LimitEnum.限價;
                        SOrder.Symbol = rows[inti]["Symbol"].ToString();
                        double dblStrikePrice = 0;
                        char cPC = ' ';
                        // Decodes the symbol into commodity, month, strike and call/put code. 'F'
                        // marks a future, and anything else is sent as a single option.
                        lib.MonthDecode(SOrder.Symbol, ref SOrder.Commodity, ref SOrder.MaturityYearMonth, ref dblStrikePrice, ref cPC);
                        if (cPC == 'F')
                        {
                            SOrder.TradeKind = Order.YOrder.TradeKindEnum.期貨;
                            SOrder.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                            SOrder.CP = 'F';
                        }
                        else
                        {
                            SOrder.TradeKind = Order.YOrder.TradeKindEnum.單式選擇權;
                            SOrder.StrikePrice = dblStrikePrice.ToString("####.#");
                            SOrder.CP = Convert.ToChar(cPC);
                            SOrder.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                        }
                        SOrder.IsForeign = (bool)rows[inti]["is_foreign"];
                        if (SOrder.IsForeign)
                        {
                            // Foreign orders take their exchange from a message packet built for
                            // the symbol.
                            TMessagePacket mp = new TMessagePacket();
                            mp.IsForeign = true;
                            mp.Symbol = SOrder.Symbol;
                            SOrder.Exchange = mp.Exchange;
                        }

                        // Per-order size cap: 100 lots for futures, 200 for options.
                        Int32 intMaxQty = cPC == 'F' ? 100 : 200;
                        SOrder.OrdQty = lib.ConvertSafe<ushort>(rows[inti]["Lots"]);
                        SOrder.Account = rows[inti]["Account"].ToString();
                        SOrder.SalesID = rows[inti]["Trader"].ToString();
                        // With the separate-thread setting on, sending is marshalled through a
                        // second Invoke on the main form.
                        if (Global.isMini開啟用獨立Thread)
                        {
                            Global.frmMain.Invoke(new MethodInvoker(() =>
                            {
                                // Large positions are split into capped chunks. Example: 250
                                // futures lots go out as 100, 100 and 50. Each chunk gets its own
                                // network id and order record.
                                if (SOrder.OrdQty > intMaxQty)
                                {
                                    Int32 intAllQty = SOrder.OrdQty;
                                    while (intAllQty > 0)
                                    {
                                        Int32 intSplitQty = Math.Min(intAllQty, intMaxQty);
                                        intAllQty -= intSplitQty;
                                        SOrder.OrdQty = (ushort)intSplitQty;
                                        SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                        BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                                        SOrder.SendOrder();
                                    }
                                }
                                else
                                {
                                    SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                    BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                                    SOrder.SendOrder();
                                }
                            }));
                        }
                        else
                        {
                            // Same chunking as above, run directly on the current thread.
                            if (SOrder.OrdQty > intMaxQty)
                            {
                                Int32 intAllQty = SOrder.OrdQty;
                                while (intAllQty > 0)
                                {
                                    // The same YOrder instance is reused for every row and chunk.
                                    // Each send overwrites quantity and id, and the row loop
                                    // overwrites the rest.
                                    Int32 intSplitQty = Math.Min(intAllQty, intMaxQty);
                                    intAllQty -= intSplitQty;
                                    SOrder.OrdQty = (ushort)intSplitQty;
                                    SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                    BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                                    SOrder.SendOrder();
                                }
                            }
                            else
                            {
                                SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                                SOrder.SendOrder();
                            }
                        }


                    }
                }
                // Called once after all the sends, as in SendOrder.
                BRIVATIXOrderLib.WriteNetworkId();
                Logger.TraceLog("ONLYCLICK 執行全部平倉結束");
                // All stop settings are dropped along with the position, and the grid is repainted
                // to clear their columns.
                dic_Click.Clear();
                c1FlexGrid1.Refresh();
                Logger.TraceLog("ONLYCLICK 按下全平 清空所有停損利");
            }));
        }
        private void btnAllCancel_Click(object sender, EventArgs e)
        {
            Logger.TraceLog("ONLYCLICK Click Cancel All");
            // Same account/trader/symbol filter as flatten-all, using the order table's column
            // names.
            string CancelAllWhere = "acno = '" + accnt + "' AND sales_id = '" + sales_id + "' AND Sym = '" + symbol + "' ";
            CancelAll cancelAll = new BRIVATIX.CancelAll();
            cancelAll.DoCancelAll(CancelAllWhere, 0);
        }
        private void btnSell_Click(object sender, EventArgs e)
        {
            SendOrder(Order.YOrder.SideEnum.賣);
            Logger.TraceLog("ONLYCLICK Click Sell");
        }
        /// <summary>
        /// Validates the inputs and then either sends a futures order (market or limit) or queues a
        /// touch order locally. For sent orders that open or reverse a position, it records stop
        /// settings in dic_Click.
        /// </summary>
        private void SendOrder(Order.YOrder.SideEnum side)
        {
            try
            {
                // Both non-numeric text and non-positive prices end up in the same FormatException
                // handler.
                if (rbnQuote.Checked && Convert.ToDouble(nsQuoteTick.txtQty.Text) <= 0)
                    throw new FormatException();

                if (rbnTouch.Checked && Convert.ToDouble(nsTouchTick.txtQty.Text) <= 0)
                    throw new FormatException();
            }
            catch (FormatException)
            {
                // Focus goes back to whichever price box is active so the user can retype it.
                MessageBox.Show("請輸入委託價格!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (rbnQuote.Checked)
                {
                    nsQuoteTick.txtQty.Focus();
                    nsQuoteTick.txtQty.SelectAll();
                }
                else if (rbnTouch.Checked)
                {
                    nsTouchTick.txtQty.Focus();
                    nsTouchTick.txtQty.SelectAll();
                }
                return;
            }
            try
            {
                // The quantity must be a positive integer. Text that won't parse throws
                // FormatException and shows the same prompt.
                if (Convert.ToInt32(nsQty.txtQty.Text) <= 0)
                    throw new FormatException();
            }
            catch (FormatException)
            {
                MessageBox.Show("請輸入委託口數!!", "委託口數", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                nsQty.txtQty.Focus();
                nsQty.txtQty.SelectAll();
                return;
            }
            int iMax = 100;
            // Orders over 100 lots need an explicit Yes. The dialog defaults to No.
            if (Convert.ToInt32(nsQty.txtQty.Text) > iMax)
            {
                DialogResult dgr = MessageBox.Show(this.parentFrm, "委託口數大於 " + iMax.ToString() + " 口\n是否確定下單", "委託口數", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (dgr != DialogResult.Yes)
                {
                    nsQty.txtQty.Focus();
                    nsQty.txtQty.SelectAll();
                    return;
                }
            }
            Order.YOrder SOrder = new Order.YOrder();
            SOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;
            SOrder.Account = accnt;
            SOrder.SalesID = sales_id;
            SOrder.Commodity = Commodity;
            SOrder.MaturityYearMonth = MaturityYearMonth;
            SOrder.Side = side;
            if (rbnMarket.Checked)
            {
                // Market orders carry price "0" and immediate-or-cancel.
                SOrder.Limit = Order.YOrder.LimitEnum.市價;
                SOrder.Price = "0";
                SOrder.TmInForce = Order.YOrder.TmInForceEnum.IOC;
            }
            else if (rbnQuote.Checked)
            {
                // Limit orders use the typed price and stay until cancelled.
                SOrder.Limit = Order.YOrder.LimitEnum.限價;
                SOrder.Price = nsQuoteTick.txtQty.Text;
                SOrder.TmInForce = Order.YOrder.TmInForceEnum.ROD;
            }
            else if (rbnTouch.Checked)
            {
                // Touch orders are not sent here. They are queued in list_Touch for other code to
                // act on.
                ClickClick.ClickClass c = new ClickClick.ClickClass();
                c.sym = this.symbol;
                c.tick_p = Formula.getTickPriceBySymbol(this.symbol);
                c.bs = side == Order.YOrder.SideEnum.買 ? "B" : "S";
                c.已觸發停損利口數 = 0;
                c.已觸發停損利口數 = 0;
                c.委託口數 = System.Convert.ToUInt16(nsQty.txtQty.Text);
                c.CusProfitTick = Convert.ToInt32(nsProfitTick.txtQty.Text);
                c.is當沖 = chk_Is當沖.Checked;
                // A stop-loss of "0" is stored as 250 ticks, so a touch order always carries a
                // stop distance.
                if (nsLossTick.txtQty.Text == "0")
                {
                    c.CusLossTick = 250;
                }
                else
                {
                    c.CusLossTick = Convert.ToInt32(nsLossTick.txtQty.Text);
                }
                // The sign of the trigger records its direction relative to the current price.
                // Example: current 17000 and trigger 16950 store -16950 (fire at or below). A
                // trigger of 17050 stays positive (fire at or above), and an equal price also
                // stays positive.
                double dblCurPx = lib.ConvertSafe<double>(lib.GetQuotePrice("成交價", symbol));
                c.trade_price = lib.ConvertSafe<double>(nsTouchTick.txtQty.Text);
                if (c.trade_price < dblCurPx)
                    c.trade_price *= -1;
                // list_Touch is locked for every change, which suggests other threads read it.
                lock (list_Touch)
                    list_Touch.Add(c);
                UpdateTouch();
                return;
            }
            SOrder.OrdQty = System.Convert.ToUInt16(nsQty.txtQty.Text);
            // Day-trade orders need both the checkbox and the global permission. Otherwise the
            // order is sent as automatic open/close.
            if (!chk_Is當沖.Checked || !Global.國內可當沖)
            {
                SOrder.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;//一般
            }
            else
            {
                SOrder.OrderKind = Order.YOrder.OrderKindEnum.當沖;//當沖
            }
            // Orders from this panel are always futures orders on this symbol.
            SOrder.TradeKind = Order.YOrder.TradeKindEnum.期貨;
            SOrder.Symbol = symbol;
            SOrder.CP = 'F';
            if (Global.PersonalSetting.ConfirmOrder)
            {
                // The confirmation shows symbol, price (or 市價), quantity and any non-default order
                // kind. Cancelling it sends nothing.
                ChangeConfirm f = new ChangeConfirm("新", lib.chg_option(SOrder.Symbol) + "\n" + (SOrder.Limit == BRIVATIX.Order.YOrder.LimitEnum.限價 ? SOrder.Price : "市價") + "\n" + SOrder.OrdQty + " 口" +
                    (SOrder.OrderKind == BRIVATIX.Order.YOrder.OrderKindEnum.自動新平倉 ? "\n" : "\n" + SOrder.OrderKind.ToString()), SOrder.Side == BRIVATIX.Order.YOrder.SideEnum.買 ? "B" : (SOrder.Side == BRIVATIX.Order.YOrder.SideEnum.賣 ? "S" : "")
                , this.parentFrm);

                if (f.ShowDialog(this.parentFrm) != DialogResult.OK)
                {
                    return;
                }
            }
            // A new network id becomes the order's ClOrdID and is also the key used in dic_Click.
            SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
            BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
            SOrder.SendOrder();
            BRIVATIXOrderLib.WriteNetworkId();
            int ipos = 0;
            // Stops are tracked only when the order leaves a position on its own side. Example:
            // position -2, buy 3 gives -2+3=1 > 0, so the order is tracked. Position 3, sell 2
            // gives 1, not below 0, so it is not tracked.
            if (int.TryParse(lblPosition.Text, out ipos))
            {
                if (((ipos + SOrder.OrdQty > 0 && SOrder.Side == Order.YOrder.SideEnum.買) || (ipos - SOrder.OrdQty < 0 && SOrder.Side == Order.YOrder.SideEnum.賣)) && !dic_Click.ContainsKey(SOrder.ClOrdID))
                {
                    ClickClick.ClickClass c = new ClickClick.ClickClass();
                    c.sym = this.symbol;
                    c.tick_p = Formula.getTickPriceBySymbol(this.symbol);
                    c.bs = side == Order.YOrder.SideEnum.買 ? "B" : "S";
                    // Lots that only close the opposite position are counted as already handled.
                    // Example: short 2 and buy 3 sets 已觸發停損利口數 to 2, leaving 1 lot for stops once
                    // filled.
                    if (ipos < 0 && SOrder.Side == Order.YOrder.SideEnum.買)
                        c.已觸發停損利口數 = (ushort)Math.Abs(Math.Min(0, ipos));
                    else if (ipos > 0 && SOrder.Side == Order.YOrder.SideEnum.賣)
                        c.已觸發停損利口數 = (ushort)Math.Max(0, ipos);

                    c.委託口數 = SOrder.OrdQty;
                    c.CusProfitTick = Convert.ToInt32(nsProfitTick.txtQty.Text);
                    // Same 250-tick default for a "0" stop-loss as for touch orders.
                    if (nsLossTick.txtQty.Text == "0")
                    {
                        c.CusLossTick = 250;
                    }
                    else
                    {
                        c.CusLossTick = Convert.ToInt32(nsLossTick.txtQty.Text);
                    }
                    dic_Click.Add(SOrder.ClOrdID, c);
                }
            }

            if (dic_Click.ContainsKey(SOrder.ClOrdID))
            {
                Logger.TraceLog("ONLYCLICK send order. 停損:" + dic_Click[SOrder.ClOrdID].CusLossTick + "t, 停利:" + dic_Click[SOrder.ClOrdID].CusProfitTick + "t, ClOrdID:" + SOrder.ClOrdID);
            }
            else
            {
                Logger.TraceLog("ONLYCLICK send order (無停損停利). ClOrdID:" + SOrder.ClOrdID);
            }
            // Drops the local reference once the order has been sent and logged.
            SOrder = null;
        }
        /// <summary>
        /// Dispatches left clicks on data cells to FlexGridClickOperation. Each action's failure is
        /// caught and logged under its own message.
        /// </summary>
        private void c1FlexGrid1_MouseDown(object sender, MouseEventArgs e)
        {
            HitTestInfo hit = c1FlexGrid1.HitTest(e.X, e.Y);
            if (hit.Row < 0 || hit.Column < 0)
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                if (hit.Row >= c1FlexGrid1.Rows.Fixed && hit.Column >= c1FlexGrid1.Cols.Fixed)
                {
                    // Only the 刪 column counts, and only when the cell actually holds the text 刪.
                    if (c1FlexGrid1.Cols[hit.Column].Name == "刪" && c1FlexGrid1[hit.Row, hit.Column] != null && c1FlexGrid1[hit.Row, hit.Column].ToString() == "刪")
                    {
                        try
                        {
                            FlexGridClickOperation(hit.Row, hit.Column);
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog("ONLYCLICK 刪單失敗:" + ex.Message + "(" + ex.StackTrace + ")");
                        }
                    }
                    else if (c1FlexGrid1.Cols[hit.Column].Name == "停損利")
                    {
                        try
                        {
                            FlexGridClickOperation(hit.Row, hit.Column);
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog("ONLYCLICK 取消停損停利失敗:" + ex.Message + "(" + ex.StackTrace + ")");
                        }
                    }
                    else if (c1FlexGrid1.Cols[hit.Column].Name == "CusLossTick" || c1FlexGrid1.Cols[hit.Column].Name == "CusProfitTick")
                    {
                        try
                        {
                            FlexGridClickOperation(hit.Row, hit.Column);
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog("ONLYCLICK 調整停損停利失敗:" + ex.Message + "(" + ex.StackTrace + ")");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 刪單 與 取消停損停利
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        private void FlexGridClickOperation(int row, int col)
        {
            string sCol = c1FlexGrid1.Cols[col].Name;
            string sVal = (c1FlexGrid1[row, col] ?? "").ToString();
            if (sCol == "刪" && sVal == "刪")
            {
                ChangeConfirm f2 = null;
                Order.YOrder StopOrder;
                string sfws = "";
                StopOrder = new Order.YOrder();
                // Matches every order-table row with this account and order number.
                sfws = "[acno]='" + c1FlexGrid1[row, "acno"].ToString() + "' and [order_no]='" + c1FlexGrid1[row, "order_no"].ToString() + "'";
                try
                {
                    // If the row lacks usable exchange or is_foreign values, the defaults are
                    // empty exchange and domestic.
                    StopOrder.Exchange = c1FlexGrid1[row, "exchange"].ToString();
                    StopOrder.IsForeign = (bool)c1FlexGrid1[row, "is_foreign"];
                }
                catch
                {
                    StopOrder.Exchange = "";
                    StopOrder.IsForeign = false;
                }
                if (Global.PersonalSetting.ConfirmCancel)
                {
                    f2 = new ChangeConfirm(sVal, c1FlexGrid1[row, "comm_full_name"] + "\r\n單號 : " + c1FlexGrid1[row, "order_no"] + "\r\n委託號 : " + c1FlexGrid1[row, "secondary_orderid"] + "\r\n", c1FlexGrid1[row, "bs"], parentFrm);

                    if (f2.ShowDialog(parentFrm) != DialogResult.OK)
                    {
                        return;
                    }
                }

                // Under the "Legal" trader key, cancelling an order not placed on this machine
                // asks for a second confirmation.
                if (Global.Trader.Key == "Legal" && !Convert.ToBoolean(c1FlexGrid1[row, "本機"]))
                {
                    if (MessageBox.Show("注意!! 非本機委託是否刪單", "請確認", MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                }

                StopOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.刪單;
                foreach (DataRow r in Global.OrderTable.Select(sfws, "orig_qty DESC"))
                {
                    // Orders still working at the exchange are cancelled by sending a delete
                    // request, each with a new network id.
                    if (r["status"].ToString() == "等待委託" ||
                        r["status"].ToString() == "委託" ||
                        r["status"].ToString() == "部份成交" ||
                        r["status"].ToString() == "減量")
                    {
                        {
                            StopOrder.ListID = r["ListID"].ToString();
                            StopOrder.Account = r["acno"].ToString();
                            StopOrder.SalesID = (r["sales_id"] == DBNull.Value) ? null : r["sales_id"].ToString();
                            StopOrder.OrderNo = r["order_no"].ToString();
                            StopOrder.SecondaryOrderNo = r["secondary_orderid"].ToString();
                            BRIVATIXOrderLib.GetYOrderFromDtOrder(ref StopOrder);
                            StopOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                            StopOrder.SendOrder();
                        }
                        Logger.TraceLog("ONLYCLICK 刪單 OrderNo:" + StopOrder.OrderNo);
                    }
                    else if (Convert.ToInt16(r["trade_qty"]) <= 0 && (r["status"].ToString() != "" || DateTime.Now.Subtract(Convert.ToDateTime(r["order_date"])).TotalSeconds > 60))
                    {
                        r["change_qty"] = r["orig_qty"];
                        // Quote orders also have their second leg marked fully cancelled.
                        if (r["comm_type"].ToString() == "P" || r["comm_type"].ToString() == "Q")//Option
                            r["change_qty2"] = r["orig_qty2"];

                        ThreadCallBack.UpdateDataRowDesc(r);
                        if (Global.DsOrderSum != null)
                            DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], r);

                        // Queues a database write when the setting asks for one after each change.
                        if (Global.IsUpdateDBEachTime)
                            Global.timerUpdateDB.Start();
                    }
                }
                BRIVATIXOrderLib.WriteNetworkId();
                if (f2 != null)
                {
                    f2.Dispose();
                    f2 = null;
                }
                StopOrder = null;
            }
            else if (sCol == "停損利")
            {
                string ID = c1FlexGrid1[row, "network_id"].ToString();
                if (dic_Click.ContainsKey(ID))
                {
                    // Disabling keeps the entry in dic_Click. The grid then blanks its stop
                    // columns and hides the cancel link.
                    dic_Click[ID].CusIsDisableFunction = true;
                    c1FlexGrid1.Refresh();
                    Logger.TraceLog("ONLYCLICK 取消停損停利: network_id:" + ID);
                }
            }
            else if (sCol == "CusLossTick" || sCol == "CusProfitTick")
            {
                string ID = c1FlexGrid1[row, "network_id"].ToString();
                // The adjust box opens only for entries still active. For any other row, a click
                // on these columns hides the box.
                if (dic_Click.ContainsKey(ID) && !dic_Click[ID].CusIsDisableFunction && !dic_Click[ID].CusIsStopProfitLoss)
                {
                    groupBox1.Visible = true;
                    // The label holds the order id that btnAdjProfitLossSubmit_Click reads back.
                    lblAdjOrdNo.Text = ID;
                    nsAdjProfitTick.txtQty.Text = dic_Click[ID].CusProfitTick.ToString();
                    nsAdjLossTick.txtQty.Text = dic_Click[ID].CusLossTick.ToString();
                    Logger.TraceLog("ONLYCLICK 調整停損停利: network_id:" + ID);
                }
                else
                {
                    groupBox1.Visible = false;
                }
            }
        }
        private void rbnQuote_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnQuote.Checked)
            {
                // Switching to limit prefills the price with the last trade price and shows only
                // the limit price input.
                nsQuoteTick.txtQty.Text = lib.GetQuotePrice("成交價", symbol);
                btnGetQuote.Visible = true;
                nsQuoteTick.Visible = true;
                btnGetTouch.Visible = false;
                nsTouchTick.Visible = false;
                Logger.TraceLog("ONLYCLICK 切換限價自動取得成交價:" + nsQuoteTick.txtQty.Text);
            }
        }
        private void rbnMarket_CheckedChanged(object sender, EventArgs e)
        {
            // Market orders need no price, so both price inputs and their buttons are hidden.
            if (rbnMarket.Checked)
            {
                btnGetQuote.Visible = false;
                nsQuoteTick.Visible = false;
                btnGetTouch.Visible = false;
                nsTouchTick.Visible = false;
                Logger.TraceLog("ONLYCLICK 切換市價");
            }
        }
        private void rbnTouch_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnTouch.Checked)
            {
                // Switching to touch prefills the trigger with the last trade price and shows only
                // the touch input.
                nsTouchTick.txtQty.Text = lib.GetQuotePrice("成交價", symbol);
                btnGetQuote.Visible = false;
                nsQuoteTick.Visible = false;
                btnGetTouch.Visible = true;
                nsTouchTick.Visible = true;
                Logger.TraceLog("ONLYCLICK 切換觸價自動取得成交價:" + nsTouchTick.txtQty.Text);
            }
        }
        /// <summary>
        /// Queues a buy touch entry at the typed trigger price with zero stop distances. Unlike
        /// SendOrder, it applies no sign to the trigger and does not refresh lbTouch.
        /// </summary>
        private void btnTouch_Click(object sender, EventArgs e)
        {
            string sBS = "B";
            UInt16 iQty = System.Convert.ToUInt16(nsQty.txtQty.Text);
            double dTradePrice = lib.ConvertSafe<double>(nsTouchTick.txtQty.Text);

            ClickClick.ClickClass c = new ClickClick.ClickClass();
            c.sym = this.symbol;
            c.tick_p = Formula.getTickPriceBySymbol(this.symbol);
            c.bs = sBS;
            c.已觸發停損利口數 = 0;
            c.已觸發停損利口數 = 0;
            c.委託口數 = iQty;
            c.trade_price = dTradePrice;
            c.CusProfitTick = 0;
            c.CusLossTick = 0;
            lock (list_Touch)
                list_Touch.Add(c);
        }
        private void clearTouched_Click(object sender, EventArgs e)
        {
            // Empties every queued touch order and rebinds the list box.
            lock (list_Touch)
                list_Touch.Clear();
            UpdateTouch();
        }
        private void DeleteTouch_Click(object sender, EventArgs e)
        {
            if (lbTouch.SelectedItem == null) return;

            // The selected item is the ClickClass instance itself, because lbTouch is bound to
            // list_Touch.
            ClickClick.ClickClass cc = lbTouch.SelectedItem as ClickClass;

            lock (list_Touch)
                list_Touch.Remove(cc);
            UpdateTouch();
        }
        private void btnAdjProfitLossSubmit_Click(object sender, EventArgs e)
        {
            // Values are stored as entered. The 250-tick default for a zero stop-loss, applied
            // when an entry is created, is not applied here.
            if (dic_Click.ContainsKey(lblAdjOrdNo.Text))
            {
                string ID = lblAdjOrdNo.Text;
                dic_Click[ID].CusProfitTick = Convert.ToInt32(nsAdjProfitTick.txtQty.Text);
                dic_Click[ID].CusLossTick = Convert.ToInt32(nsAdjLossTick.txtQty.Text);
                c1FlexGrid1.Refresh();
            }
            groupBox1.Visible = false;
        }
        private void btnAdjCancel_Click(object sender, EventArgs e)
        {
            groupBox1.Visible = false;
        }
		/// <summary>
		/// Opens the profit detail window, or focuses it if one is already open. A disposed window
		/// is replaced with a new one.
		/// </summary>
		private void lblTotalProfitOneSymbol_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.Frm7303_5 == null || this.Frm7303_5.IsDisposed)
            {
                this.Frm7303_5 = new BRIVATIX7303_5();
                this.Frm7303_5.SetFormsTab(Global.frmMain.FFormsTab);
                this.Frm7303_5.SeletedPageIndex = 0;
                this.Frm7303_5.Show();
                this.Frm7303_5.TopLevel = true;
                // Owned by parentFrm, so it stays above the trading panel.
                this.Frm7303_5.Owner = this.parentFrm;
            }
            else
            {
                this.Frm7303_5.Focus();
            }
        }
    }
}
