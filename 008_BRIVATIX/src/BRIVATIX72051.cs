/*
 * Combines live quotes of two symbols into one spread value, shows it on a price ladder built
 * around a reference, and sends a pair of leg orders when a spread level the user armed is
 * reached. Quote events feed CalcQuote, which calls UpdatePrice. UpdatePrice recomputes three
 * spread values, snaps them to ladder rows, fires armed levels from buyList and sellList, and
 * repaints. Clicks handled by MouseLeft arm or remove levels, and RecalculateOrder draws them.
 * After a fire, ordering stays off until Order_ItemChanged finds no working orders at the sent
 * prices. picSetSymbol_Click must run first to pick the legs, build the ladder and subscribe.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Order;

namespace BRIVATIX
{
    /// <summary>
    /// Every handler here shares the same instance state: the six leg prices, the three spread
    /// values, the trigger lists and the ladder table. Quote, order, timer and mouse handlers all
    /// read and write these fields.
    /// </summary>
    public class BRIVATIX72051 : TBrivatixForm
    {
        public BRIVATIX72051()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
        }

        /// <summary>
        /// These hold the last bid, trade and ask prices of leg 1 (price1*) and leg 2 (price2*).
        /// CalcQuote and SetSymbol fill them, and UpdatePrice does nothing while price1 or price2
        /// is zero.
        /// </summary>
        private decimal price1Ask = 0.0m;
        private decimal price1 = 0.0m;
        private decimal price1Bid = 0.0m;
        private decimal price2Ask = 0.0m;
        private decimal price2 = 0.0m;
        private decimal price2Bid = 0.0m;


        /// <summary>
        /// These are spread values from calc. The ask variant pairs leg 1 ask with leg 2 bid, the
        /// middle one uses both trade prices, and the bid variant pairs leg 1 bid with leg 2 ask.
        /// Buy levels compare against realPriceAsk and sell levels against realPriceBid.
        /// </summary>
        private decimal realPriceAsk = 0.0m;
        private decimal realPrice = 0.0m;
        private decimal realPriceBid = 0.0m;

        /// <summary>
        /// These are the same three spreads snapped by mappingPrice to a ladder price and used to
        /// find the rows to mark. When no ladder row lies within half a tick, they equal the real
        /// value, and Rows.Find then finds nothing.
        /// </summary>
        private decimal virtualPriceAsk = 0.0m;
        private decimal virtualPrice = 0.0m;
        private decimal virtualPriceBid = 0.0m;

        /// <summary>
        /// Holds the text of the three calc formulas from one UpdatePrice pass, shown in label3. It
        /// is reset at the start of each pass.
        /// </summary>
        private string log = "";

        /// <summary>
        /// These are the leg prices, as text, of the last pair sent by a fired level or by the
        /// buy/sell buttons. Order_ItemChanged compares an order's price string with them, so the
        /// match is textual and "100" does not equal "100.0".
        /// </summary>
        private string orderPrice1 = "";
        private string orderPrice2 = "";

        /// <summary>
        /// Ladder table bound to dgBidAsk. Price is its key, so Rows.Find and mappingPrice can
        /// locate rows, and its default view is sorted by descending price.
        /// </summary>
        private DataTable DtOwnBidAsk;
        private BRIVATIX.UserControls.SpreadCommodity commodity = new BRIVATIX.UserControls.SpreadCommodity();
        /// <summary>
        /// Rows of the shared quote table for the two legs. They are found once in SetSymbol and
        /// re-read by CalcQuote on every quote event.
        /// </summary>
        private DataRow rowQuote1;
        private DataRow rowQuote2;

        /// <summary>
        /// Set by touchBuyPirce or touchSellPirce when a level fires. The same UpdatePrice pass
        /// then applies the block time, the optional clearing and the redraw, and resets the flag.
        /// </summary>
        private bool touchPrice = false;
        /// <summary>
        /// Leg sides of the last pair sent. Order_ItemChanged uses them to build its side filter,
        /// 'B' for 買 and 'S' otherwise.
        /// </summary>
        private YOrder.SideEnum side1;
        private YOrder.SideEnum side2;
        /// <summary>
        /// Armed levels keyed by ladder price. Each value holds the spread at arming time and a
        /// remaining count. A fire uses one count, and the entry is removed when its last count
        /// fires.
        /// </summary>
        private Dictionary<decimal, SpreadOrderInfoOld> buyList;
        private Dictionary<decimal, SpreadOrderInfoOld> sellList;
        /// <summary>
        /// Views over the shared order table, created in picSetSymbol_Click. Order_ItemChanged
        /// replaces their filters to count still-working orders.
        /// </summary>
        DataView dvSymbol1Order;
        DataView dvSymbol2Order;

        /// <summary>
        /// True only while both legs are armed. The getter also repaints btnRun, so merely reading
        /// it updates the button. The setter arms or disarms both legs at once.
        /// </summary>
        private bool CheckOrder
        {
            get
            {
                if (checkOrder1 && checkOrder2)
                {
                    btnRun.Text = "下單中";
                    btnRun.BackColor = Color.Gold;
                    return true;
                }
                else
                {
                    btnRun.Text = "停止";
                    btnRun.BackColor = Color.White;
                    return false;
                }
            }
            set
            {
                checkOrder1 = value;
                checkOrder2 = value;
                if (value)
                {
                    btnRun.Text = "下單中";
                    btnRun.BackColor = Color.Gold;
                }
                else
                {
                    btnRun.Text = "停止";
                    btnRun.BackColor = Color.White;
                }
            }
        }
        /// <summary>
        /// Per-leg arm flags. A fire clears both through CheckOrder, and Order_ItemChanged sets
        /// each back separately. Ordering therefore resumes only after both legs have no working
        /// orders at the sent prices.
        /// </summary>
        bool checkOrder1 = true;
        bool checkOrder2 = true;

        /// <summary>
        /// Seconds to block further fires after one fires; 0 means no block. It is set from the
        /// nsInterval text.
        /// </summary>
        private int orderInterval;
        // 最後單時間=>X秒內不在觸價下單
        private DateTime 最後下單時間 = DateTime.Now;

        /// <summary>
        /// Zeroes every price and spread and replaces both trigger lists with empty ones, so armed
        /// levels are dropped whenever SetSymbol runs. The arm flags and the last order prices are
        /// left as they are.
        /// </summary>
        private void Init()
        {
            price1Ask = 0.0m;
            price1 = 0.0m;
            price1Bid = 0.0m;
            price2Ask = 0.0m;
            price2 = 0.0m;
            price2Bid = 0.0m;
            realPriceAsk = 0.0m;
            realPrice = 0.0m;
            realPriceBid = 0.0m;
            virtualPriceAsk = 0.0m;
            virtualPrice = 0.0m;
            virtualPriceBid = 0.0m;
            touchPrice = false;
            log = "";
            buyList = new Dictionary<decimal, SpreadOrderInfoOld>();
            sellList = new Dictionary<decimal, SpreadOrderInfoOld>();
        }

        /// <summary>
        /// Does nothing in the designer. DtOwnBidAsk must be created before ShowBest, because
        /// ShowBest binds the grid to its default view.
        /// </summary>
        private void BRIVATIX72051_Load(object sender, EventArgs e)
        {
            if (this.DesignMode) return;
            btnSellMarket.BackColor = ColorSetting.Instance.ColorSF;
            btnBuyMarket.BackColor = ColorSetting.Instance.ColorBF;
            // Only config mode "1" starts with the full three-column layout; every other mode
            // starts spread-only.
            if (Global.AppConfigMode != "1")
            {
                this.OnlyDiff(true);
            }

            // The auto-stop time can be chosen only from now up to two days ahead.
            dateTimePickerEnd.MinDate = DateTime.Now;
            dateTimePickerEnd.MaxDate = DateTime.Now.AddDays(2);

            lalReferenceValue1.BackColor = ColorSetting.Instance.ColorB;
            lalReferenceValue2.BackColor = ColorSetting.Instance.ColorS;
            // Hides the trade bars' own symbol pickers; the legs are set through
            // picSetSymbol_Click.
            miniTradeBar1.picSetSymbol.Visible = false;
            miniTradeBar2.picSetSymbol.Visible = false;

            // Column order here must match the value order of the Rows.Add calls in SetSymbol,
            // which fill rows by position.
            DtOwnBidAsk = new DataTable("OwnBidAsk");
            DtOwnBidAsk.Columns.Add("BidList", typeof(string));
            DtOwnBidAsk.Columns.Add("BidStopLimit", typeof(ushort));
            DtOwnBidAsk.Columns.Add("BidStop", typeof(ushort));
            DtOwnBidAsk.Columns.Add("OwnBid", typeof(ushort));
            DtOwnBidAsk.Columns.Add("BidSz", typeof(string));
            DtOwnBidAsk.Columns.Add("BidPartialSz", typeof(ushort));
            DtOwnBidAsk.Columns.Add("PriceMark", typeof(ushort));
            DtOwnBidAsk.Columns.Add("Price", typeof(decimal));
            DtOwnBidAsk.Columns.Add("AskPartialSz", typeof(ushort));
            DtOwnBidAsk.Columns.Add("AskSz", typeof(string));
            DtOwnBidAsk.Columns.Add("OwnAsk", typeof(ushort));
            DtOwnBidAsk.Columns.Add("AskStop", typeof(ushort));
            DtOwnBidAsk.Columns.Add("AskStopLimit", typeof(ushort));
            DtOwnBidAsk.Columns.Add("AskList", typeof(string));
            // The Price key lets Rows.Find look rows up by price. The descending sort puts the
            // highest price on top and is the key DefaultView.Find searches.
            DtOwnBidAsk.PrimaryKey = new DataColumn[] { DtOwnBidAsk.Columns["Price"] };
            DtOwnBidAsk.DefaultView.Sort = "Price desc";

            ShowBest();

            // Removed in BRIVATIX72051_FormClosing. A new delegate with the same target and method
            // removes this one.
            ThreadCallBack.GotOrder_7205 += new Global.EventHandlerArg1(Order_ItemChanged);

            // Both number boxes update state on every text change: nsDiff recalculates the lots
            // sent, and nsInterval the block time.
            nsDiff.txtQty.TextChanged += txtDiff_TextChanged;
            nsInterval.txtQty.TextChanged += txtInterval_TextChanged;
        }

        /// <summary>
        /// 下單間隔秒數
        /// </summary>
        private void txtInterval_TextChanged(object sender, EventArgs e)
        {
            // Seconds of block taken from the text; UpdatePrice reads this value when a level
            // fires.
            this.orderInterval = lib.ConvertSafe<int>(nsInterval.txtQty.Text);
        }

        /// <summary>
        /// 倍數
        /// </summary>
        private void txtDiff_TextChanged(object sender, EventArgs e)
        {
            // Lots sent per leg equal the base lot times the multiplier text; for example,
            // BaseLot1 2 with multiplier 3 sends 6. Manual and triggered orders both use SendLot1
            // and SendLot2.
            commodity.SendLot1 = lib.ConvertSafe<ushort>(commodity.BaseLot1 * lib.ConvertSafe<int>(nsDiff.txtQty.Text));
            commodity.SendLot2 = lib.ConvertSafe<ushort>(commodity.BaseLot2 * lib.ConvertSafe<int>(nsDiff.txtQty.Text));
        }

        /// <summary>
        /// Re-arms a leg once its last sent order is no longer working. The event counts only when
        /// its symbol is a leg, its price is set, and its price text equals that leg's last sent
        /// price. The leg's view is then filtered to orders on that side and price still working
        /// (委託, 減量, or 部份成交 with quantity left). An empty result re-arms the leg and recalculates.
        /// Errors are logged rather than raised.
        /// </summary>
        private void Order_ItemChanged(object iptDataRow)
        {
            // There is nothing to match until a pair has been chosen.
            if (this.commodity.Packet1 == null) return;
            if (this.commodity.Packet1.Symbol == null) return;
            try
            {
                if (iptDataRow == null) return;
                DataRow dr = iptDataRow as DataRow;
                if (dr["Sym"].ToString() != commodity.Packet1.Symbol && dr["Sym"].ToString() != commodity.Packet2.Symbol) return;
                if (dr["price"] == DBNull.Value) return;
                string contractPrice = dr["price"].ToString();
                if (contractPrice == orderPrice1 && dr["Sym"].ToString() == commodity.Packet1.Symbol)
                {
                    // Quantity left is original minus traded minus changed, checked for either
                    // quantity set; a part-filled order with none left counts as done.
                    dvSymbol1Order.RowFilter = "bs='" + (side1 == YOrder.SideEnum.買 ? "B" : "S") + "' AND price='" + orderPrice1 + "' AND ([status]='委託' OR [status]='減量' OR ([status]='部份成交' AND ([orig_qty]-[trade_qty]-[change_qty]>0 OR [orig_qty2]-[trade_qty2]-[change_qty2]>0))) ";
                    if (dvSymbol1Order.Count == 0)
                    {
                        checkOrder1 = true;
                        // If the other leg is also armed, UpdatePrice can fire a waiting level
                        // right away.
                        UpdatePrice();
                    }
                }
                if (contractPrice == orderPrice2 && dr["Sym"].ToString() == commodity.Packet2.Symbol)
                {
                    dvSymbol2Order.RowFilter = "bs='" + (side2 == YOrder.SideEnum.買 ? "B" : "S") + "' AND price='" + orderPrice2 + "' AND ([status]='委託' OR [status]='減量' OR ([status]='部份成交' AND ([orig_qty]-[trade_qty]-[change_qty]>0 OR [orig_qty2]-[trade_qty2]-[change_qty2]>0))) ";
                    if (dvSymbol2Order.Count == 0)
                    {
                        checkOrder2 = true;
                        UpdatePrice();
                    }
                }
            }
            catch (Exception ex) {
                Global.swLog.WriteLine("BRIVATIX7205 Order_ItemChanged: "+ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Quote handler registered per symbol in picSetSymbol_Click. When the form is disposed,
        /// stopped, or the symbol is no longer a leg, it removes itself from that symbol's
        /// delegate, so old subscriptions end on their next quote. Otherwise it recalculates.
        /// </summary>
        private void Quote_ItemChanged(object objItem)
        {
            // The event argument must be a YesClntSymL1; any other type throws here, before the
            // try.
            YesClntSymL1 item = (YesClntSymL1)objItem;

            if (IsDisposed || !commodity.IsRun || (item.Sym.Sym != commodity.Packet1.Symbol && item.Sym.Sym != commodity.Packet2.Symbol))
            {
                if (ThreadCallBack.dictGotQuote_7205.ContainsKey(item.Sym.Sym))
                    ThreadCallBack.dictGotQuote_7205[item.Sym.Sym] -= new Global.EventHandlerArg1(Quote_ItemChanged);
                return;
            }
            // Exceptions from the recalculation are logged, so they do not propagate back to the
            // code raising the event.
            try {
            CalcQuote(item);
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("BRIVATIX72051 Quote_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Only removes itself from the best bid/ask delegate when the form is disposed or stopped,
        /// or the symbol is no longer a leg; it does no other work.
        /// </summary>
        private void BestBidAsk_ItemChanged(object iptSymbol)
        {
            try
            {
                if (IsDisposed || !commodity.IsRun || (iptSymbol.ToString() != commodity.Packet1.Symbol && iptSymbol.ToString() != commodity.Packet2.Symbol))
                {
                    if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey((string)iptSymbol))
                        ThreadCallBack.dictGotBestBidAsk_7205[(string)iptSymbol] -= new Global.EventHandlerArg1(BestBidAsk_ItemChanged);
                }
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("BRIVATIX72051 BestBidAsk_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Refreshes all six leg prices from the quote rows, not from the event item, which only
        /// decides whether to run. A price of zero or less falls back to the row's ReferencePrice,
        /// so a leg without bids or asks still yields a spread.
        /// </summary>
        private void CalcQuote(YesClntSymL1 item)
        {
            if (item.Sym.Sym == commodity.Packet1.Symbol || item.Sym.Sym == commodity.Packet2.Symbol)
            {
                this.price1Ask = Convert.ToDecimal(rowQuote1["AskPrice"]) > 0 ? Convert.ToDecimal(rowQuote1["AskPrice"]) : Convert.ToDecimal(rowQuote1["ReferencePrice"]);
                this.price1 = Convert.ToDecimal(rowQuote1["Price"]) > 0 ? Convert.ToDecimal(rowQuote1["Price"]) : Convert.ToDecimal(rowQuote1["ReferencePrice"]);
                this.price1Bid = Convert.ToDecimal(rowQuote1["BidPrice"]) > 0 ? Convert.ToDecimal(rowQuote1["BidPrice"]) : Convert.ToDecimal(rowQuote1["ReferencePrice"]);
                this.price2Ask = Convert.ToDecimal(rowQuote2["AskPrice"]) > 0 ? Convert.ToDecimal(rowQuote2["AskPrice"]) : Convert.ToDecimal(rowQuote2["ReferencePrice"]);
                this.price2 = Convert.ToDecimal(rowQuote2["Price"]) > 0 ? Convert.ToDecimal(rowQuote2["Price"]) : Convert.ToDecimal(rowQuote2["ReferencePrice"]);
                this.price2Bid = Convert.ToDecimal(rowQuote2["BidPrice"]) > 0 ? Convert.ToDecimal(rowQuote2["BidPrice"]) : Convert.ToDecimal(rowQuote2["ReferencePrice"]);
                UpdatePrice();
            }
        }

        /// <summary>
        /// Recomputes the spread, fires armed levels and repaints the ladder. Levels fire only when
        /// both legs are armed and the block time from the last fire has passed. The sell check
        /// runs before the buy check, and each can fire one level per call.
        /// </summary>
        private void UpdatePrice()
        {
            if (price1 == 0.0m || price2 == 0.0m) return;
            log = "";
            // The ask-side spread pairs leg 1 ask with leg 2 bid, the same quotes touchBuyPirce
            // and btnBuyMarket price from. The bid side below pairs the opposite quotes.
            realPriceAsk = calc(price1Ask, price2Bid);
            virtualPriceAsk = mappingPrice(realPriceAsk);
            log += "(" + virtualPriceAsk + ")\r\n";
            realPrice = calc(price1, price2);
            virtualPrice = mappingPrice(realPrice);
            log += "(" + virtualPrice + ")\r\n";
            realPriceBid = calc(price1Bid, price2Ask);
            virtualPriceBid = mappingPrice(realPriceBid);
            log += "(" + virtualPriceBid + ")\r\n";
            // 最後下單時間 starts at construction time, so the first fire is never blocked. After a fire
            // with a nonzero interval, it moves that many seconds ahead.
            if (CheckOrder && 最後下單時間 < System.DateTime.Now)
            {
                touchSellPirce();
                touchBuyPirce();
            }
            // Post-fire work: block further fires for orderInterval seconds, drop every armed
            // level if 觸價全刪 is checked, and redraw the counts.
            if (touchPrice)
            {
                // 設定X秒內不在觸價下單
                if (orderInterval != 0) 最後下單時間 = System.DateTime.Now.AddSeconds(orderInterval);
                if (cbxTouchCancel.Checked)
                {
                    lock (buyList)
                        buyList.Clear();
                    lock (sellList)
                        sellList.Clear();
                }
                RecalculateOrder();
                touchPrice = false;
            }
            // Bit 0x100 marks the row of the middle spread. It is cleared from every row, then set
            // on the row matching virtualPrice, and other bits are kept; for example, a top row at
            // 0x120 drops back to 0x20.
            foreach (DataRow dr in DtOwnBidAsk.Select("PriceMark <> 0"))
                if (((ushort)dr["PriceMark"] & 0x100) > 0)
                    dr["PriceMark"] = (ushort)dr["PriceMark"] - 0x100;
            DataRow row;
            // Rows.Find needs the exact snapped value. A spread off the ladder finds nothing, and
            // no row is marked.
            row = DtOwnBidAsk.Rows.Find(virtualPrice);
            if (row != null)
            {
                row["PriceMark"] = (ushort)row["PriceMark"] | 0x100;
                // The grid scrolls to follow the spread only while the mouse is outside the grid.
                Point point = dgBidAsk.PointToClient(Cursor.Position);
                if (point.X < 0 || point.X > dgBidAsk.Right || point.Y < 0 || point.Y > dgBidAsk.Height)
                {
                    // Keeps the neighbours of the marked row in view: scroll up when the row above
                    // is above the view, otherwise down when the row below is past the bottom.
                    // ScrollPosition.Y is negative, measuring how far the content is scrolled.
                    int FindRow = DtOwnBidAsk.DefaultView.Find(virtualPrice);
                    Point itemPos = dgBidAsk.ScrollPosition;
                    if (FindRow >= 1 && itemPos.Y < -dgBidAsk.Rows[FindRow - 1].Top)
                    {
                        itemPos.Y = -dgBidAsk.Rows[FindRow - 1].Top;
                        dgBidAsk.ScrollPosition = itemPos;
                    }
                    else if (FindRow + 1 < dgBidAsk.Rows.Count && itemPos.Y > -dgBidAsk.Rows[FindRow + 1].Bottom + dgBidAsk.Height)
                    {
                        itemPos.Y = -dgBidAsk.Rows[FindRow + 1].Bottom + dgBidAsk.Height;
                        dgBidAsk.ScrollPosition = itemPos;
                    }
                }
            }

            // AskSz and BidSz show only the current snapped ask and bid spreads. All old text is
            // cleared, then the matching row gets its value: the ask with up to five decimals, the
            // bid with up to four.
            foreach (DataRow dr in DtOwnBidAsk.Select("AskSz <> '' "))
                dr["AskSz"] = "";
            row = DtOwnBidAsk.Rows.Find(virtualPriceAsk);
            if (row != null)
            {
                row["AskSz"] = ((decimal)virtualPriceAsk).ToString("0.#####");
            }
            foreach (DataRow dr in DtOwnBidAsk.Select("BidSz <> '' "))
                dr["BidSz"] = "";
            row = DtOwnBidAsk.Rows.Find(virtualPriceBid);
            if (row != null)
            {
                row["BidSz"] = ((decimal)virtualPriceBid).ToString("0.####");
            }

            label3.Text=log;
            // Auto centres the ladder on the middle spread on every pass, while OutWindow does so
            // only when the mouse is outside the grid's screen rectangle. Any other setting leaves
            // scrolling to the step above.
            switch (Global.PersonalSetting.MiniTradePrcMiddle)
            {
                case Global.enumMiniTradePrcMiddle.Auto:
                    SetVerticalScrollbarToMiddle(virtualPrice);
                    break;

                case Global.enumMiniTradePrcMiddle.OutWindow:
                    Point curMouse = Cursor.Position;
                    Rectangle dgRect = dgBidAsk.RectangleToScreen(dgBidAsk.ClientRectangle);
                    if (curMouse.X < dgRect.Left || curMouse.X > dgRect.Right || curMouse.Y < dgRect.Top || curMouse.Y > dgRect.Bottom)
                    {
                        SetVerticalScrollbarToMiddle(virtualPrice);
                    }
                    break;
            }

            dgBidAsk.Invalidate();
            // Row 1 gets the unsnapped ask and bid spreads. The placeholder row with Price
            // decimal.MaxValue sorts first in the descending view and is kept on screen by
            // Rows.Frozen.
            dgBidAsk[1, "AskSz"] = realPriceAsk.ToString();
            dgBidAsk[1, "BidSz"] = realPriceBid.ToString();
        }

        /// <summary>
        /// Fires the first armed buy level the ask-side spread has reached. A level is skipped
        /// while the spread stays on the side it was on at arming. With the spread armed at 10, a
        /// level of 8 fires once realPriceAsk is 8 or less, 12 fires at 12 or more, and 10 fires at
        /// once. Keys are copied first so an entry can be removed inside the loop.
        /// </summary>
        private void touchBuyPirce()
        {
            List<decimal> removeIndex = new List<decimal>();
            foreach (decimal key in buyList.Keys)
                removeIndex.Add(key);

            foreach (decimal key in removeIndex)
            {
                if ((realPriceAsk < key && key > buyList[key].當時市場價格) ||
                    (realPriceAsk > key && key < buyList[key].當時市場價格))
                    continue;

                // Leg sides follow commodity.Side1: buying the spread trades leg 1 on Side1 and
                // leg 2 the other way.
                if (commodity.Side1 == YOrder.SideEnum.買)
                {
                    side1 = YOrder.SideEnum.買;
                    side2 = YOrder.SideEnum.賣;
                }
                else
                {
                    side1 = YOrder.SideEnum.賣;
                    side2 = YOrder.SideEnum.買;
                }
                // Leg 1 is priced from its ask and leg 2 from its bid, then adjusted through
                // getPrice by the choices in cbxKind1 and cbxKind2.
                orderPrice1 = getPrice(cbxKind1.Text, commodity.Packet1.Symbol, side1, price1Ask.ToString());
                orderPrice2 = getPrice(cbxKind2.Text, commodity.Packet2.Symbol, side2, price2Bid.ToString());
                miniTradeBar1.SendOrder(side1, orderPrice1, commodity.SendLot1);
                miniTradeBar2.SendOrder(side2, orderPrice2, commodity.SendLot2);
                // One count is used per fire, and the level is removed when its last count fires.
                if (buyList[key].總停損口數 == 1)
                    buyList.Remove(key);
                else
                    buyList[key].總停損口數--;
                Logger.TraceLog("72051 觸價價格 B " + key);
                // Disarms both legs until Order_ItemChanged re-arms them, and tells UpdatePrice to
                // run its post-fire steps. The break lets only one buy level fire per call.
                CheckOrder = false;
                touchPrice = true;
                break;
            }
        }

        /// <summary>
        /// 取得下單價格
        /// </summary>
        /// <param name="kind">檔1 or 檔5</param>
        /// <param name="symbol">商品代號</param>
        /// <param name="side">買賣別</param>
        /// <param name="price">價格</param>
        /// <returns></returns>
        private string getPrice(string kind, string symbol, YOrder.SideEnum side, string price)
        {
            // "檔1" returns the passed best quote. "檔2" to "檔5" read that depth level on the
            // opposite book for the symbol, so a buy takes 賣N and a sell 買N. Any other text, such
            // as the combo items "1" to "5", is passed with the opposite side and the price to
            // lib.GetTickPriceByHotKey.
            switch (kind)
            {
                case "檔1":
                    return price;

                case "檔2":
                    return lib.GetQuoteByKey(side == YOrder.SideEnum.買 ? "賣2" : "買2", symbol);

                case "檔3":
                    return lib.GetQuoteByKey(side == YOrder.SideEnum.買 ? "賣3" : "買3", symbol);

                case "檔4":
                    return lib.GetQuoteByKey(side == YOrder.SideEnum.買 ? "賣4" : "買4", symbol);

                case "檔5":
                    return lib.GetQuoteByKey(side == YOrder.SideEnum.買 ? "賣5" : "買5", symbol);

                default:
                    return lib.GetTickPriceByHotKey(side == YOrder.SideEnum.買 ? YOrder.SideEnum.賣 : YOrder.SideEnum.買, price, kind, symbol);
            }
        }

        /// <summary>
        /// Sell counterpart of touchBuyPirce. It compares with realPriceBid, sends leg 1 opposite
        /// to Side1 priced from its bid and leg 2 priced from its ask, and uses the same crossing
        /// rule, count handling and one-fire limit.
        /// </summary>
        private void touchSellPirce()
        {
            List<decimal> removeIndex = new List<decimal>();

            foreach (decimal key in sellList.Keys)
                removeIndex.Add(key);

            foreach (decimal key in removeIndex)
            {
                if ((realPriceBid < key && key > sellList[key].當時市場價格) ||
                    (realPriceBid > key && key < sellList[key].當時市場價格))
                    continue;

                if (commodity.Side1 == YOrder.SideEnum.買)
                {
                    side1 = YOrder.SideEnum.賣;
                    side2 = YOrder.SideEnum.買;
                }
                else
                {
                    side1 = YOrder.SideEnum.買;
                    side2 = YOrder.SideEnum.賣;
                }
                orderPrice1 = getPrice(cbxKind1.Text, commodity.Packet1.Symbol, side1, price1Bid.ToString());
                orderPrice2 = getPrice(cbxKind2.Text, commodity.Packet2.Symbol, side2, price2Ask.ToString());
                miniTradeBar1.SendOrder(side1, orderPrice1, commodity.SendLot1);
                miniTradeBar2.SendOrder(side2, orderPrice2, commodity.SendLot2);
                if (sellList[key].總停損口數 == 1)
                    sellList.Remove(key);
                else
                    sellList[key].總停損口數--;
                Logger.TraceLog("72051 觸價價格 S " + key);
                CheckOrder = false;
                touchPrice = true;
                break;
            }
        }

        /// <summary>
        /// Returns the Price of the first table row within half a tick of the input, or the input
        /// unchanged if none. With Tick 1, 10.3 searches 9.8 to 10.8 and returns 10. A value
        /// exactly halfway matches two rows, and the first one Select returns wins.
        /// </summary>
        private decimal mappingPrice(decimal realPrice)
        {
            decimal realPriceAdd = realPrice + commodity.Tick / 2;
            decimal realPriceSub = realPrice - commodity.Tick / 2;
            DataRow[] rows = DtOwnBidAsk.Select("Price <= " + realPriceAdd + " and Price >= " + realPriceSub);
            if (rows.Length != 0)
                realPrice = (decimal)rows[0]["Price"];
            return realPrice;
        }

        /// <summary>
        /// Scrolls so the row for the price sits near the grid's vertical middle. The index from
        /// DefaultView.Find, plus one, is used as the grid row. Nothing happens when the price is
        /// not on the ladder.
        /// </summary>
        internal void SetVerticalScrollbarToMiddle(decimal price)
        {
            int row = DtOwnBidAsk.DefaultView.Find(price);
            if (row >= 0 && row + 1 < dgBidAsk.Rows.Count)
            {
                Point ps = dgBidAsk.ScrollPosition;
                ps.Y = -dgBidAsk.Rows[row + 1].Top + dgBidAsk.Height / 2;
                dgBidAsk.ScrollPosition = ps;
            }
        }

        /// <summary>
        /// Opens the spread settings dialog and, if a pair was chosen, rebuilds everything for it.
        /// Mode "3" forces the spread-only layout and locks both layout options.
        /// </summary>
        private void picSetSymbol_Click(object sender, EventArgs e)
        {
            UserControls.SpreadCommoditySetting commoditySetting = new BRIVATIX.UserControls.SpreadCommoditySetting(commodity);
            if (Global.AppConfigMode == "3")
            {
                commodity.IsOnlyDiff = true;
                commoditySetting.cbxOnlyDiff.Enabled = false;
                commoditySetting.cbxShowCalc.Enabled = false;
            }
            Form f = new Form
            {
                Controls = { commoditySetting },
                Width = commoditySetting.Width,
                Height = commoditySetting.Height + 20,
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                StartPosition = FormStartPosition.CenterParent
            };
            f.ShowDialog();
            // Cancelling the dialog, or choosing no pair, leaves the current setup untouched.
            if (commodity.Packet1 == null) return;
            if (commodity.Selected == false) return;

            miniTradeBar1.SetSymbol(commodity.Packet1);
            miniTradeBar2.SetSymbol(commodity.Packet2);
            // Blocks the UI thread for one second before SetSymbol reads the quote table.
            System.Threading.Thread.Sleep(1000);
            // If SetSymbol fails because quotes are missing and the user declined reference
            // prices, no quote subscription is made.
            if (SetSymbol() == false) return;
            // Adds Quote_ItemChanged to each leg's delegate only if it is not already there.
            // Delegate equality compares target and method, so a new delegate for this method on
            // this form matches an earlier one. Without the check, each symbol change would add
            // another copy, and CalcQuote would run several times per quote.
            if (ThreadCallBack.dictGotQuote_7205.ContainsKey(commodity.Packet1.Symbol))
            {
                // 該代號已經有註冊, 先判斷有沒有註冊YMF7205
                var delegates = ThreadCallBack.dictGotQuote_7205[commodity.Packet1.Symbol];
                bool BRIVATIX7205_Exists = false;
                if (delegates != null)
                {
                    foreach (Delegate exits in delegates.GetInvocationList())
                    {
                        if (exits.Equals(new Global.EventHandlerArg1(Quote_ItemChanged)))
                        {
                            BRIVATIX7205_Exists = true;
                            break;
                        }
                    }
                }
                // 沒有註冊則重新註冊
                if (!BRIVATIX7205_Exists)
                    ThreadCallBack.dictGotQuote_7205[commodity.Packet1.Symbol] += new Global.EventHandlerArg1(Quote_ItemChanged);
            }
            else
            {
                ThreadCallBack.dictGotQuote_7205.Add(commodity.Packet1.Symbol, new Global.EventHandlerArg1(Quote_ItemChanged));
            }
            if (ThreadCallBack.dictGotQuote_7205.ContainsKey(commodity.Packet2.Symbol))
            {
                // 該代號已經有註冊, 先判斷有沒有註冊YMF7205
                var delegates = ThreadCallBack.dictGotQuote_7205[commodity.Packet2.Symbol];
                bool BRIVATIX7205_Exists = false;
                if (delegates != null)
                {
                    foreach (Delegate exits in delegates.GetInvocationList())
                    {
                        if (exits.Equals(new Global.EventHandlerArg1(Quote_ItemChanged)))
                        {
                            BRIVATIX7205_Exists = true;
                            break;
                        }
                    }
                }
                // 沒有註冊則重新註冊
                if (!BRIVATIX7205_Exists)
                    ThreadCallBack.dictGotQuote_7205[commodity.Packet2.Symbol] += new Global.EventHandlerArg1(Quote_ItemChanged);
            }
            else
            {
                ThreadCallBack.dictGotQuote_7205.Add(commodity.Packet2.Symbol, new Global.EventHandlerArg1(Quote_ItemChanged));
            }
            // Ordering is switched on after a pair is chosen; btnRun_Click still asks for
            // confirmation.
            if (!CheckOrder) btnRun_Click(null, null);

            // Order views start filtered by leg symbol and sorted by price; Order_ItemChanged
            // later replaces the filter.
            dvSymbol1Order = new System.Data.DataView(Global.OrderTable, "Sym='" + commodity.Packet1.Symbol + "' ", "Price asc", DataViewRowState.CurrentRows);
            dvSymbol2Order = new System.Data.DataView(Global.OrderTable, "Sym='" + commodity.Packet2.Symbol + "' ", "Price asc", DataViewRowState.CurrentRows);

            OnlyDiff(commodity.IsOnlyDiff);
            // Layout row 1 holds label3 with the calc text: a height of 88 shows it and 0 hides
            // it.
            if (commodity.IsShowCalc)
            {
                tableLayoutPanel2.RowStyles[0].Height = 100;
                tableLayoutPanel2.RowStyles[1].Height = 88;
            }
            else
            {
                tableLayoutPanel2.RowStyles[0].Height = 100;
                tableLayoutPanel2.RowStyles[1].Height = 0;
            }
            // Resets the multiplier to 1 and the interval to 0, with minimums of 1 and 0.
            nsDiff.scrollBarQty.Minimum = 1;
            nsDiff.txtQty.Text = "1";
            nsInterval.scrollBarQty.Minimum = 0;
            nsInterval.txtQty.Text = "0";
            BRIVATIX72051_Resize(null, null);
        }

        /// <summary>
        /// The spread-only layout gives all width to the middle column and shrinks the form to 340.
        /// The full layout splits 30/40/30 across the leg 1 bar, the ladder and the leg 2 bar at
        /// 870 wide.
        /// </summary>
        private void OnlyDiff(bool IsOnlyDiff)
        {
            if (IsOnlyDiff)
            {
                tableLayoutPanel2.ColumnStyles[0].Width = 0;
                tableLayoutPanel2.ColumnStyles[1].Width = 100;
                tableLayoutPanel2.ColumnStyles[2].Width = 0;
                this.Width = 340;
            }
            else
            {
                tableLayoutPanel2.ColumnStyles[0].Width = 30;
                tableLayoutPanel2.ColumnStyles[1].Width = 40;
                tableLayoutPanel2.ColumnStyles[2].Width = 30;
                this.Width = 870;
            }
        }

        /// <summary>
        /// 中間價格那欄
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BestGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            // Only Price cells of data rows are restyled, and the first data row draws realPrice
            // as text. Elsewhere, PriceMark 0x100 alone uses LastPrice, 0x100 with the top bit
            // 0x20 uses LastTopPrc, and 0x100 with the bottom bit 0x40 uses LastBtmPrc. Rows
            // without 0x100 keep the column style.
            try
            {
                if (e.Row < dgBidAsk.Rows.Fixed || e.Row >= dgBidAsk.Rows.Count) return;
                string colName = dgBidAsk.Cols[e.Col].Name;
                if (colName == "Price")
                {
                    if (e.Row == dgBidAsk.Rows.Fixed)
                    {
                        e.Text = realPrice.ToString();
                    }
                    else
                    {
                        if (dgBidAsk[e.Row, "PriceMark"] != null && ((ushort)dgBidAsk[e.Row, "PriceMark"]) > 0)
                        {
                            // 中間價格那欄
                            if (((ushort)dgBidAsk[e.Row, "PriceMark"]) == 0x100)
                            {
                                e.Style = dgBidAsk.Styles["LastPrice"];
                            }
                            else if ((((ushort)dgBidAsk[e.Row, "PriceMark"]) & 0x100) > 0 && (((ushort)dgBidAsk[e.Row, "PriceMark"]) & 0x20) > 0)
                            {
                                e.Style = dgBidAsk.Styles["LastTopPrc"];
                            }
                            else if ((((ushort)dgBidAsk[e.Row, "PriceMark"]) & 0x100) > 0 && (((ushort)dgBidAsk[e.Row, "PriceMark"]) & 0x40) > 0)
                            {
                                e.Style = dgBidAsk.Styles["LastBtmPrc"];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("BRIVATIX7205 BestGrid_OwnerDrawCell: "+ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Resets state and builds the ladder for the chosen pair, then runs one UpdatePrice. It
        /// returns false when quotes are missing and the user declines reference prices, which also
        /// sets IsRun false. It also returns false when building the price list throws.
        /// </summary>
        internal bool SetSymbol()
        {
            Init();
            // 抓最新報價
            rowQuote1 = Global.Ds.Tables["Quote"].Rows.Find(commodity.Packet1.Symbol);
            rowQuote2 = Global.Ds.Tables["Quote"].Rows.Find(commodity.Packet2.Symbol);
            this.price1Bid = Convert.ToDecimal(rowQuote1["BidPrice"]);
            this.price1 = Convert.ToDecimal(rowQuote1["Price"]);
            this.price1Ask = Convert.ToDecimal(rowQuote1["AskPrice"]);
            this.price2Bid = Convert.ToDecimal(rowQuote2["BidPrice"]);
            this.price2 = Convert.ToDecimal(rowQuote2["Price"]);
            this.price2Ask = Convert.ToDecimal(rowQuote2["AskPrice"]);
            // Any zero leg price counts as no quote. Accepting the prompt uses each leg's
            // reference price for bid, trade and ask alike, so all three spreads start equal.
            if (price1Bid == 0 || price1 == 0 || price1Ask == 0 || price2Bid == 0 || price2 == 0 || price2Ask == 0)
            {
                if (MessageBox.Show("商品未開盤或未取得報價,是否以參考價代入", "", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    commodity.IsRun = false;
                    return false;
                }
                else
                {
                    // 取得參考價
                    price1 = lib.ConvertSafe<decimal>(lib.GetQuotePrice("參考價", commodity.Packet1.Symbol));
                    price1Bid = price1Ask = price1;
                    price2 = lib.ConvertSafe<decimal>(lib.GetQuotePrice("參考價", commodity.Packet2.Symbol));
                    price2Bid = price2Ask = price2;
                }
            }

            commodity.IsRun = true;
            lalReferenceValue1.Text = commodity.ReferenceValue1.ToString();
            lalReferenceValue2.Text = commodity.ReferenceValue2.ToString();
            this.miniTradeBar1.SetQty = commodity.BaseLot1.ToString();
            this.miniTradeBar2.SetQty = commodity.BaseLot2.ToString();
            // 開始模擬累加價格
            decimal price = calc(price1, price2);
            DataTable dtTemp;
            dtTemp = new DataTable();
            dtTemp.Columns.Add("Price", typeof(decimal));
            try
            {
                // Ladder prices are the reference plus and minus each multiple of the tick up to
                // TickCount. Reference 0, Tick 5 and TickCount 3 give 0, ±5, ±10 and ±15, seven
                // prices.
                dtTemp.Rows.Add(commodity.Reference);
                decimal add = commodity.Reference, subtract = commodity.Reference;
                for (decimal i = 0; i < commodity.TickCount; i++)
                {
                    add = add + commodity.Tick;
                    subtract = subtract - commodity.Tick;
                    dtTemp.Rows.Add(add);
                    dtTemp.Rows.Add(subtract);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLogFlush(ex.ToString());
                return false;
            }
            // Distinct prices sorted ascending. Find returns the index of the current spread, or
            // -1 when it is not exactly on a step.
            var DvTemp = dtTemp.DefaultView.ToTable(true, "Price").DefaultView;
            DvTemp.Sort = "Price ASC";
            // 從中間高度求出 一開始的位置,之後往上往下只需要用index++ , index--即可
            int StartIndex = DvTemp.Find(price);
            DtOwnBidAsk.Clear();
            // The "1=2" filter hides every row from the bound grid while rows are added; it is
            // removed after AcceptChanges.
            DtOwnBidAsk.DefaultView.RowFilter = "1=2";
            // The first row is a placeholder with Price decimal.MaxValue, so it stays at the top
            // of the descending view, where Rows.Frozen keeps it.
            DtOwnBidAsk.Rows.Add("", 0, 0, 0, "", 0, 0, decimal.MaxValue, 0, "", 0, 0, 0, "");
            // Adds prices from highest to lowest. The second value fills BidStopLimit with the
            // distance in steps from the start index; with a start index of -1, that is the index
            // plus one.
            for (int i = DvTemp.Count - 1; i > -1; i--)
            {
                DtOwnBidAsk.Rows.Add("", Math.Abs(i - StartIndex), 0, 0, "", 0, 0, DvTemp[i][0], 0, "", 0, 0, 0, "");
            }
            // Rows[1], the highest price, gets the top bit 0x20, and the last row, the lowest,
            // gets the bottom bit 0x40; BestGrid_OwnerDrawCell reads both.
            DtOwnBidAsk.Rows[1]["PriceMark"] = (ushort)DtOwnBidAsk.Rows[1]["PriceMark"] | 0x20;
            DtOwnBidAsk.Rows[DtOwnBidAsk.Rows.Count - 1]["PriceMark"] = (ushort)DtOwnBidAsk.Rows[DtOwnBidAsk.Rows.Count - 1]["PriceMark"] | 0x40;
            DtOwnBidAsk.AcceptChanges();
            DtOwnBidAsk.DefaultView.RowFilter = "";
            dgBidAsk.Rows.Frozen = 1;
            UpdatePrice();
            return true;
        }

        /// <summary>
        /// Turns two leg prices into the spread: each leg's distance from its reference value times
        /// its tick value, summed. When Side1 is buy, leg 2 counts reference minus price, so a
        /// falling leg 2 raises the spread; otherwise both count price minus reference. For a buy,
        /// (105 - 100) * 50 + (200 - 198) * 10 = 270. Each call also appends its formula to log.
        /// </summary>
        private decimal calc(decimal price1, decimal price2)
        {
            //A商品  * A商品Price量 - AX  +  B商品 * B商品Price量 - BX  * 量
            decimal p1 = price1;
            decimal p1Value = commodity.ReferenceValue1;
            decimal p2 = price2;
            decimal p2Value = commodity.ReferenceValue2;
            if (commodity.Side1 == YOrder.SideEnum.買)
            {
                log += string.Format("({0} - {1}) * {2} + ({3} - {4}) * {5} = {6}"
                    , p1, p1Value, commodity.TickValue1, p2Value, p2, commodity.TickValue2
                    , ((p1 - p1Value) * commodity.TickValue1) + ((p2Value - p2) * commodity.TickValue2)
                    );
                return ((p1 - p1Value) * commodity.TickValue1) + ((p2Value - p2) * commodity.TickValue2);
            }
            else
            {
                log += string.Format("({0} - {1}) * {2} + ({3} - {4}) * {5} = {6}"
                    , p1, p1Value, commodity.TickValue1, p2, p2Value, commodity.TickValue2
                    , ((p1 - p1Value) * commodity.TickValue1) + ((p2 - p2Value) * commodity.TickValue2)
                    );
                return ((p1 - p1Value) * commodity.TickValue1) + ((p2 - p2Value) * commodity.TickValue2);
            }
        }

        /// <summary>
        /// Binds the grid to the ladder view, creates the named cell styles, and sets up fourteen
        /// grid columns by index in table column order. Only OwnBid, the two size columns, Price
        /// and OwnAsk stay visible.
        /// </summary>
        private void ShowBest()
        {
            dgBidAsk.SetDataBinding(DtOwnBidAsk.DefaultView, "");

            dgBidAsk.Font = new Font("Arial", (float)Global.PersonalSetting.MiniTradeFontSize, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            dgBidAsk.Styles["Fixed"].Font = new Font("新細明體", (float)Global.PersonalSetting.MiniTradeFontSize - 1, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
            dgBidAsk.Styles["Fixed"].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterBottom;
            dgBidAsk.Styles["Frozen"].Font = new Font("Arial", (float)Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));

            // Of these styles, BestGrid_OwnerDrawCell picks LastPrice, LastTopPrc and LastBtmPrc,
            // and Price and PriceFixed are given to the Price column below.
            C1.Win.C1FlexGrid.CellStyle cs1000 = dgBidAsk.Styles.Add("BidPartialFill");
            cs1000.ForeColor = ColorSetting.Instance.ColorB;
            cs1000.BackColor = Color.Yellow;
            C1.Win.C1FlexGrid.CellStyle cs2000 = dgBidAsk.Styles.Add("AskPartialFill");
            cs2000.ForeColor = ColorSetting.Instance.ColorS;
            cs2000.BackColor = Color.Yellow;
            C1.Win.C1FlexGrid.CellStyle cs1100 = dgBidAsk.Styles.Add("BidStop");
            cs1100.ForeColor = ColorSetting.Instance.ColorB;
            cs1100.BackColor = Color.YellowGreen;
            C1.Win.C1FlexGrid.CellStyle cs2100 = dgBidAsk.Styles.Add("AskStop");
            cs2100.ForeColor = ColorSetting.Instance.ColorS;
            cs2100.BackColor = Color.YellowGreen;
            C1.Win.C1FlexGrid.CellStyle cs1200 = dgBidAsk.Styles.Add("BidStopLimit");
            cs1200.ForeColor = ColorSetting.Instance.ColorB;
            cs1200.BackColor = Color.Gray;
            C1.Win.C1FlexGrid.CellStyle cs2200 = dgBidAsk.Styles.Add("AskStopLimit");
            cs2200.ForeColor = ColorSetting.Instance.ColorS;
            cs2200.BackColor = Color.Gray;

            C1.Win.C1FlexGrid.CellStyle cs5000 = dgBidAsk.Styles.Add("Price");
            cs5000.Font = new Font("Arial", (float)Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
            cs5000.ForeColor = Color.Black;
            cs5000.BackColor = Color.FromArgb(255, 255, 230);
            C1.Win.C1FlexGrid.CellStyle cs5100 = dgBidAsk.Styles.Add("PriceFixed");
            // The Price header font is 74% of the font-size setting but never below 9.5.
            cs5100.Font = new Font("Arial Narrow", Math.Max(9.5f, (float)Math.Round((float)(Global.PersonalSetting.MiniTradeFontSize * 0.74f), 1)), FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            cs5100.ForeColor = Color.Black;
            cs5100.BackColor = Color.White;
            cs5100.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterTop;

            C1.Win.C1FlexGrid.CellStyle cs200 = dgBidAsk.Styles.Add("TopPrc");
            cs200.Font = new Font("Arial", (float)Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
            cs200.ForeColor = Color.White;
            cs200.BackColor = ColorSetting.Instance.ColorTopPrc;
            C1.Win.C1FlexGrid.CellStyle cs201 = dgBidAsk.Styles.Add("BtmPrc");
            cs201.Font = new Font("Arial", (float)Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
            cs201.ForeColor = Color.White;
            cs201.BackColor = ColorSetting.Instance.ColorBtmPrc;
            C1.Win.C1FlexGrid.CellStyle cs202 = dgBidAsk.Styles.Add("LastPrice");
            cs202.Font = new Font("Arial", (float)Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
            cs202.ForeColor = ColorSetting.Instance.MiniPrice;
            cs202.BackColor = ColorSetting.Instance.MiniPriceBg;
            C1.Win.C1FlexGrid.CellStyle cs203 = dgBidAsk.Styles.Add("LastTopPrc");
            cs203.Font = new Font("Arial", (float)Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
            cs203.ForeColor = Color.Yellow;
            cs203.BackColor = ColorSetting.Instance.ColorTopPrc;
            C1.Win.C1FlexGrid.CellStyle cs204 = dgBidAsk.Styles.Add("LastBtmPrc");
            cs204.Font = new Font("Arial", (float)Global.PersonalSetting.MiniTradeFontSize, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
            cs204.ForeColor = Color.Yellow;
            cs204.BackColor = ColorSetting.Instance.ColorBtmPrc;
            C1.Win.C1FlexGrid.CellStyle cs2 = dgBidAsk.Styles.Add("BidSz");
            cs2.Font = new Font("Arial", (float)Global.PersonalSetting.MiniTradeFontSize, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            cs2.ForeColor = ColorSetting.Instance.ColorTopPrc;
            cs2.BackColor = ColorSetting.Instance.ColorBC;
            C1.Win.C1FlexGrid.CellStyle cs3 = dgBidAsk.Styles.Add("AskSz");
            cs3.Font = new Font("Arial", (float)Global.PersonalSetting.MiniTradeFontSize, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            cs3.ForeColor = ColorSetting.Instance.ColorBtmPrc;
            cs3.BackColor = ColorSetting.Instance.ColorSC;

            // i starts at -1, so each Cols.Add is followed by setting up column i; Cols.Count is
            // then set to fourteen.
            int i = -1;
            dgBidAsk.Cols.Add();
            i++;
            dgBidAsk.Cols[i].Caption = "BidSize";
            dgBidAsk.Cols[i].Name = "BidList";
            dgBidAsk.Cols[i].DataType = typeof(string);
            dgBidAsk.Cols[i].Visible = false;
            dgBidAsk.Cols.Add();
            i++;
            dgBidAsk.Cols[i].Caption = "SL";
            dgBidAsk.Cols[i].Name = "BidStopLimit";
            dgBidAsk.Cols[i].DataType = typeof(ushort);
            dgBidAsk.Cols[i].Visible = false;
            dgBidAsk.Cols.Add();
            i++;
            dgBidAsk.Cols[i].Caption = "S";
            dgBidAsk.Cols[i].Name = "BidStop";
            dgBidAsk.Cols[i].DataType = typeof(ushort);
            dgBidAsk.Cols[i].Visible = false;
            dgBidAsk.Cols.Add();
            i++;
            dgBidAsk.Cols[i].Caption = "委買";
            dgBidAsk.Cols[i].Name = "OwnBid";
            dgBidAsk.Cols[i].DataType = typeof(ushort);
            dgBidAsk.Cols[i].Format = "####";
            dgBidAsk.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[i].Style.ForeColor = ColorSetting.Instance.ColorTopPrc;
            dgBidAsk.Cols[i].StyleFixed.BackColor = Color.Yellow;
            dgBidAsk.Cols.Add();
            i++;
            // MiniTradeColumn 2 swaps the size columns: the one left of Price is named AskSz and
            // the one right of it BidSz. Otherwise bids are on the left and asks on the right.
            if (Global.PersonalSetting.MiniTradeColumn == 2)
            {
                dgBidAsk.Cols[i].Caption = "賣";
                dgBidAsk.Cols[i].Name = "AskSz";
            }
            else
            {
                dgBidAsk.Cols[i].Caption = "買";
                dgBidAsk.Cols[i].Name = "BidSz";
            }
            dgBidAsk.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols.Add();
            i++;
            dgBidAsk.Cols[i].Caption = "BidPartialSz";
            dgBidAsk.Cols[i].Name = "BidPartialSz";
            dgBidAsk.Cols[i].DataType = typeof(ushort);
            dgBidAsk.Cols[i].Visible = false;
            dgBidAsk.Cols.Add();
            i++;
            dgBidAsk.Cols[i].Caption = "PriceMark";
            dgBidAsk.Cols[i].Name = "PriceMark";
            dgBidAsk.Cols[i].DataType = typeof(ushort);
            dgBidAsk.Cols[i].Visible = false;
            dgBidAsk.Cols.Add();
            i++;
            dgBidAsk.Cols[i].Caption = "";
            dgBidAsk.Cols[i].Name = "Price";
            dgBidAsk.Cols[i].Style = dgBidAsk.Styles["Price"];
            dgBidAsk.Cols[i].Format = "0.#####";
            dgBidAsk.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterBottom;
            dgBidAsk.Cols["Price"].StyleFixed = dgBidAsk.Styles["PriceFixed"];
            dgBidAsk.Cols.Add();
            i++;
            dgBidAsk.Cols[i].Caption = "AskPartialSz";
            dgBidAsk.Cols[i].Name = "AskPartialSz";
            dgBidAsk.Cols[i].DataType = typeof(ushort);
            dgBidAsk.Cols[i].Visible = false;
            dgBidAsk.Cols.Add();
            i++;
            if (Global.PersonalSetting.MiniTradeColumn == 2)
            {
                dgBidAsk.Cols[i].Caption = "買";
                dgBidAsk.Cols[i].Name = "BidSz";
            }
            else
            {
                dgBidAsk.Cols[i].Caption = "賣";
                dgBidAsk.Cols[i].Name = "AskSz";
            }
            dgBidAsk.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols.Add();
            i++;
            dgBidAsk.Cols[i].Caption = "委賣";
            dgBidAsk.Cols[i].Name = "OwnAsk";
            dgBidAsk.Cols[i].DataType = typeof(ushort);
            dgBidAsk.Cols[i].Format = "####";
            dgBidAsk.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[i].Style.ForeColor = ColorSetting.Instance.ColorS;
            dgBidAsk.Cols[i].StyleFixed.BackColor = Color.Yellow;
            dgBidAsk.Cols.Add();
            i++;
            dgBidAsk.Cols[i].Caption = "S";
            dgBidAsk.Cols[i].Name = "AskStop";
            dgBidAsk.Cols[i].DataType = typeof(ushort);
            dgBidAsk.Cols[i].Visible = false;
            dgBidAsk.Cols.Add();
            i++;
            dgBidAsk.Cols[i].Caption = "SL";
            dgBidAsk.Cols[i].Name = "AskStopLimit";
            dgBidAsk.Cols[i].DataType = typeof(ushort);
            dgBidAsk.Cols[i].Visible = false;
            dgBidAsk.Cols.Add();
            i++;
            dgBidAsk.Cols[i].Caption = "AskSize";
            dgBidAsk.Cols[i].Name = "AskList";
            dgBidAsk.Cols[i].DataType = typeof(string);
            dgBidAsk.Cols[i].Visible = false;
            dgBidAsk.Cols.Count = ++i;

            dgBidAsk.Cols["BidSz"].StyleFixed.BackColor = ColorSetting.Instance.ColorTopPrc;
            dgBidAsk.Cols["BidSz"].Style.ForeColor = ColorSetting.Instance.ColorB;
            dgBidAsk.Cols["BidSz"].Style.BackColor = ColorSetting.Instance.ColorBC;
            dgBidAsk.Cols["AskSz"].StyleFixed.BackColor = ColorSetting.Instance.ColorBtmPrc;
            dgBidAsk.Cols["AskSz"].Style.ForeColor = ColorSetting.Instance.ColorS;
            dgBidAsk.Cols["AskSz"].Style.BackColor = ColorSetting.Instance.ColorSC;
            dgBidAsk.Cols["OwnBid"].Style.BackColor = ColorSetting.Instance.ColorBC2;
            dgBidAsk.Cols["OwnAsk"].Style.BackColor = ColorSetting.Instance.ColorSC2;
            // 按照欄位自動縮放
            BRIVATIX72051_Resize(null, null);

            // Leaves the ladder empty; rows are added only by SetSymbol.
            DtOwnBidAsk.Clear();
            // Owner draw lets BestGrid_OwnerDrawCell restyle price cells.
            dgBidAsk.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            dgBidAsk.OwnerDrawCell += BestGrid_OwnerDrawCell;
        }

        /// <summary>
        /// Splits the usable grid width into 5.5 units: OwnBid, BidSz, AskSz and OwnAsk get one
        /// unit each, and Price gets one and a half. A 322-pixel grid with a 21-pixel scrollbar
        /// gives 54 per size column and 81 for Price.
        /// </summary>
        private void BRIVATIX72051_Resize(object sender, EventArgs e)
        {
            if (dgBidAsk.Cols.Count < 10) return; // 還沒初始化
            // Scrollbar width is outer width minus client width; anything below 10 is taken as 21.
            int SBWidth = dgBidAsk.Width - dgBidAsk.ClientSize.Width;
            if (SBWidth < 10)
                SBWidth = 21;

            // 修正最後一欄需要顯示不全的bug
            if (e!=null && Math.Abs(dgBidAsk.Width - SBWidth - dgBidAsk.Cols[dgBidAsk.Cols.Count - 1].Right) < 5)
                return;

            C1.Win.C1FlexGrid.Column C4 = dgBidAsk.Cols["OwnBid"];
            C1.Win.C1FlexGrid.Column C5 = dgBidAsk.Cols["BidSz"];
            dgBidAsk.Cols["AskSz"].Width = dgBidAsk.Cols["OwnAsk"].Width = (int)((dgBidAsk.Width - SBWidth) / 5.5);
            C4.Width = C5.Width = dgBidAsk.Cols["AskSz"].Width;
            dgBidAsk.Cols["Price"].Width = (int)(dgBidAsk.Cols["OwnBid"].Width * 1.5);
        }

        /// <summary>
        /// Row and column hit by the last left click in the header rows.
        /// </summary>
        private int RowDragOver;
        private int ColDragOver;

        /// <summary>
        /// B: Buy->增加+-,小賺大賠(減少止損)
        /// A: Sell->減少+-,小賠大賺(加碼空單)
        /// 中間點往上表示升,往下下表示空
        ///             +-
        /// 減少止損    B 中間價
        ///            A +-
        /// </summary>
        private void dgBidAsk_BeforeMouseDown(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
        {
            // Clicks on the grid's edge or outside it are ignored, as are clicks before a pair is
            // set. A right click recentres this ladder and both leg ladders.
            try
            {
                if (e.X <= 0 || e.X >= dgBidAsk.Width || e.Y <= 0 || e.Y >= dgBidAsk.Height) return;
                if (this.commodity.Packet1 == null) return;
                // 右鍵
                if (e.Button == MouseButtons.Right)
                {
                    SetVerticalScrollbarToMiddle(virtualPrice);
                    miniTradeBar1.SetVerticalScrollbarToMiddle("");
                    miniTradeBar2.SetVerticalScrollbarToMiddle("");
                    return;
                }
                // 左鍵
                if (e.Button == MouseButtons.Left)
                {
                    C1.Win.C1FlexGrid.HitTestInfo h = dgBidAsk.HitTest(e.X, e.Y);
                    // A left click on a header or frozen row clears every buy level (OwnBid) or
                    // every sell level (OwnAsk). A click on a price row goes to MouseLeft.
                    if (h.Row < dgBidAsk.Rows.Fixed + dgBidAsk.Rows.Frozen)
                    {
                        RowDragOver = h.Row;
                        ColDragOver = h.Column;

                        if (dgBidAsk.Cols[ColDragOver].Name == "OwnBid")
                        {
                            if (h.Row != RowDragOver) return;
                            lock (buyList)
                                buyList.Clear();
                            RecalculateOrder();
                            return;

                        }
                        else if (dgBidAsk.Cols[ColDragOver].Name == "OwnAsk")
                        {
                            if (h.Row != RowDragOver) return;
                            lock (sellList)
                                sellList.Clear();
                            RecalculateOrder();
                            return;
                        }
                    }
                    else
                    {
                        MouseLeft(h);
                    }
                }
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine(ex.ToString());
                Global.swLog.Flush();
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 滑鼠(左鍵)
        /// </summary>
        private void MouseLeft(C1.Win.C1FlexGrid.HitTestInfo hti)
        {
            // Acts on the clicked row's ladder price. OwnBid and OwnAsk remove every level listed
            // in that row's BidList or AskList, whose lines are "key, tab, count" as written by
            // RecalculateOrder.
            dgBidAsk.Row = hti.Row;
            dgBidAsk.Col = hti.Column;
            decimal key = (decimal)dgBidAsk[hti.Row, "Price"];
            switch (dgBidAsk.Cols[hti.Column].Name)
            {
                case "OwnBid": // 刪除買單
                    if (((dgBidAsk)[hti.Row, "BidList"]).ToString().Trim() == "") return;
                    foreach (string item in ((dgBidAsk)[hti.Row, "BidList"]).ToString().Split('\n'))
                    {
                        // The text before the tab is the level key; keys no longer in the list are
                        // skipped.
                        key = Convert.ToDecimal(item.Split('\t')[0]);
                        lock (buyList)
                            if (buyList.ContainsKey(key))
                                buyList.Remove(key);
                    }
                    RecalculateOrder();
                    break;

                case "OwnAsk": // 刪除賣單
                    if (((dgBidAsk)[hti.Row, "AskList"]).ToString().Trim() == "") return;
                    foreach (string item in ((dgBidAsk)[hti.Row, "AskList"]).ToString().Split('\n'))
                    {
                        key = Convert.ToDecimal(item.Split('\t')[0]);
                        lock (sellList)
                            if (sellList.ContainsKey(key))
                                sellList.Remove(key);
                    }
                    RecalculateOrder();
                    break;

                // Arms a buy level at the row price, recording realPriceAsk as the spread at
                // arming; clicking again adds one count. UpdatePrice runs right away, so when
                // ordering is on, a level equal to that spread fires at once.
                case "BidSz": // 買法
                    SpreadOrderInfoOld outO;
                    lock (buyList)
                    {
                        if (buyList.TryGetValue(key, out outO))
                        {
                            outO.總停損口數++;
                        }
                        else
                        {
                            buyList.Add(key, new SpreadOrderInfoOld(key, realPriceAsk, 1));
                        }
                    }
                    UpdatePrice();
                    RecalculateOrder();
                    break;

                // Same for sell levels, recording realPriceBid instead.
                case "AskSz": // 賣法
                    SpreadOrderInfoOld outO1;
                    lock (sellList)
                    {
                        if (sellList.TryGetValue(key, out outO1))
                        {
                            outO1.總停損口數++;
                        }
                        else
                        {
                            sellList.Add(key, new SpreadOrderInfoOld(key, realPriceBid, 1));
                        }
                    }
                    UpdatePrice();
                    RecalculateOrder();
                    break;
            }
        }
        /// <summary>
        /// Total counts of armed sell and buy levels that map to a ladder row; RecalculateOrder
        /// rebuilds them.
        /// </summary>
        int totalSell;
        int totalBuy;
        /// <summary>
        /// Redraws armed levels on the ladder. All counts and lists are cleared, then each level is
        /// snapped with mappingPrice and its count added to that row; levels with no row are left
        /// out of the grid and the totals. With Tick 1, levels 10 (2 counts) and 10.2 (1) both land
        /// on row 10, giving OwnBid 3 and BidList "10\t2\n10.2\t1".
        /// </summary>
        private void RecalculateOrder()
        {
            try
            {
                totalSell = 0;
                totalBuy = 0;
                // 初始化
                foreach (DataRow dr in DtOwnBidAsk.Select("OwnBid > 0 OR OwnAsk > 0"))
                {
                    dr["OwnBid"] = 0;
                    dr["OwnAsk"] = 0;
                    dr["BidList"] = "";
                    dr["AskList"] = "";
                }
                // 整理buy
                DataRow dr2 = null;

                foreach (decimal key in buyList.Keys)
                {
                    dr2 = DtOwnBidAsk.Rows.Find(mappingPrice(key));
                    if (dr2 != null)
                    {
                        totalBuy += buyList[key].總停損口數;
                        dr2["OwnBid"] = (ushort)dr2["OwnBid"] + buyList[key].總停損口數;
                        dr2["BidList"] += (dr2["BidList"].ToString() == "" ? "" : "\n") + key + "\t" + buyList[key].總停損口數;
                    }
                }
                // 整理sell
                foreach (decimal key in sellList.Keys)
                {
                    dr2 = DtOwnBidAsk.Rows.Find(mappingPrice(key));
                    if (dr2 != null)
                    {
                        totalSell += sellList[key].總停損口數;
                        dr2["OwnAsk"] = (ushort)dr2["OwnAsk"] + sellList[key].總停損口數;
                        dr2["AskList"] += (dr2["AskList"].ToString() == "" ? "" : "\n") + key + "\t" + sellList[key].總停損口數;
                    }
                }
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine(ex.ToString());
                Global.swLog.Flush();
                MessageBox.Show(ex.ToString());
            }
        }

        private void btnTick1_Click(object sender, EventArgs e)
        {
            TMessagePacket packet1 = commodity.Packet1;
        }
        /// <summary>
        /// On an OwnBid or OwnAsk cell of a data row, the tooltip lists that row's level entries,
        /// one per line; anywhere else it is cleared.
        /// </summary>
        private void dgBidAsk_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                C1.Win.C1FlexGrid.HitTestInfo hti = dgBidAsk.HitTest(e.X, e.Y);
                if (hti.Column == -1) return;
                //  有訂單 and y標軸
                if (hti.Row >= dgBidAsk.Rows.Fixed && (dgBidAsk.Cols[hti.Column].Name == "OwnBid" || dgBidAsk.Cols[hti.Column].Name == "OwnAsk"))
                {
                    if (dgBidAsk.Cols[hti.Column].Name == "OwnBid")
                        toolTip1.SetToolTip(dgBidAsk, (dgBidAsk)[hti.Row, "BidList"].ToString());
                    else
                        toolTip1.SetToolTip(dgBidAsk, (dgBidAsk)[hti.Row, "AskList"].ToString());
                }
                else
                {
                    toolTip1.SetToolTip(dgBidAsk, "");
                }

            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine(ex.Message + ex.StackTrace);
                Global.swLog.Flush();
            }
        }
        /// <summary>
        /// Toggles ordering, asking for confirmation only when switching on. Switching on cancels a
        /// pending auto-start. UpdatePrice then runs so armed levels are checked against current
        /// prices at once.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            if (CheckOrder == false && MessageBox.Show(this, "是否確認啟動!!", "注意", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No) return;
            CheckOrder = !CheckOrder;
            if (CheckOrder == true && dateTimePickerStart.Checked)
            {
                dateTimePickerStart.Checked = false;
                lastStateStart = false;
            }
            UpdatePrice();
        }

        private void BRIVATIX72051_FormClosing(object sender, FormClosingEventArgs e)
        {
            ThreadCallBack.GotOrder_7205 -= new Global.EventHandlerArg1(Order_ItemChanged);
            miniTradeBar1.Closeing();
            miniTradeBar2.Closeing();
        }

        /// <summary>
        /// Last seen Checked state of each picker. The ValueChanged handlers compare against these,
        /// so they act only when a picker is checked or unchecked, not on time edits.
        /// </summary>
        private bool lastStateEnd = false;
        private bool lastStateStart = false;

        /// <summary>
        /// Arming auto-stop with a time already past moves it to one hour from now, seconds
        /// dropped: 14:27:45 becomes 15:27:00. The timer runs while either picker is armed.
        /// </summary>
        private void dateTimePickerEnd_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerEnd.Checked != lastStateEnd)
            {
                lastStateEnd = dateTimePickerEnd.Checked;
                if (dateTimePickerEnd.Checked && dateTimePickerEnd.Value < DateTime.Now)
                {
                    DateTime nextHour = DateTime.Now.AddHours(1);
                    dateTimePickerEnd.Value = new DateTime(nextHour.Year, nextHour.Month, nextHour.Day, nextHour.Hour, nextHour.Minute, 0);
                }
                timerStopTime.Enabled = dateTimePickerStart.Checked || dateTimePickerEnd.Checked;
            }
        }
        /// <summary>
        /// 自動啟動 & 自動停止
        /// </summary>
        private void timerStopTime_Tick(object sender, EventArgs e)
        {
            // Each action runs once. The picker is unchecked, and the timer stops once no time is armed.
            if (dateTimePickerStart.Checked && dateTimePickerStart.Value < DateTime.Now)
            {
                // Auto-start switches ordering on and checks armed levels at once; auto-stop below
                // switches ordering off. Both run on the same tick, so if both times have passed,
                // the stop wins.
                timerStopTime.Enabled = false;
                dateTimePickerStart.Checked = false;
                lastStateStart = false;
                timerStopTime.Enabled = dateTimePickerEnd.Checked;
                CheckOrder = true;
                UpdatePrice();
            }
            if (dateTimePickerEnd.Checked && dateTimePickerEnd.Value < DateTime.Now)
            {
                timerStopTime.Enabled = false;
                dateTimePickerEnd.Checked = false;
                lastStateEnd = false;
                timerStopTime.Enabled = dateTimePickerStart.Checked;
                CheckOrder = false;
                UpdatePrice();
            }
        }

        /// <summary>
        /// Uses the same arming rule as the stop picker. Arming a start time while ordering is on
        /// switches ordering off and shows the restart time.
        /// </summary>
        private void dateTimePickerStart_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerStart.Checked != lastStateStart)
            {
                lastStateStart = dateTimePickerStart.Checked;
                if (dateTimePickerStart.Checked && dateTimePickerStart.Value < DateTime.Now)
                {
                    DateTime nextHour = DateTime.Now.AddHours(1);
                    dateTimePickerStart.Value = new DateTime(nextHour.Year, nextHour.Month, nextHour.Day, nextHour.Hour, nextHour.Minute, 0);
                }
                timerStopTime.Enabled = dateTimePickerStart.Checked || dateTimePickerEnd.Checked;

                if (dateTimePickerStart.Checked && CheckOrder)
                {
                    CheckOrder = false;
                    lib.ShowErrorBox("停止下單 將於" , dateTimePickerStart.Value , "啟動");
                }
            }
        }

        /// <summary>
        /// Sends the buy pair at once, with the same sides and prices as a fired buy level, but
        /// without disarming or the block time. orderPrice1 and orderPrice2 still change, so
        /// Order_ItemChanged matches orders from this click.
        /// </summary>
        private void btnBuyMarket_Click(object sender, EventArgs e)
        {
            if (commodity.Side1 == YOrder.SideEnum.買)
            {
                side1 = YOrder.SideEnum.買;
                side2 = YOrder.SideEnum.賣;
            }
            else
            {
                side1 = YOrder.SideEnum.賣;
                side2 = YOrder.SideEnum.買;
            }
            orderPrice1 = getPrice(cbxKind1.Text, commodity.Packet1.Symbol, side1, price1Ask.ToString());
            orderPrice2 = getPrice(cbxKind2.Text, commodity.Packet2.Symbol, side2, price2Bid.ToString());
            miniTradeBar1.SendOrder(side1, orderPrice1, commodity.SendLot1);
            miniTradeBar2.SendOrder(side2, orderPrice2, commodity.SendLot2);
        }

        /// <summary>
        /// Sell counterpart: leg 1 is priced from its bid and leg 2 from its ask.
        /// </summary>
        private void btnSellMarket_Click(object sender, EventArgs e)
        {
            if (commodity.Side1 == YOrder.SideEnum.買)
            {
                side1 = YOrder.SideEnum.賣;
                side2 = YOrder.SideEnum.買;
            }
            else
            {
                side1 = YOrder.SideEnum.買;
                side2 = YOrder.SideEnum.賣;
            }
            orderPrice1 = getPrice(cbxKind1.Text, commodity.Packet1.Symbol, side1, price1Bid.ToString());
            orderPrice2 = getPrice(cbxKind2.Text, commodity.Packet2.Symbol, side2, price2Ask.ToString());
            miniTradeBar1.SendOrder(side1, orderPrice1, commodity.SendLot1);
            miniTradeBar2.SendOrder(side2, orderPrice2, commodity.SendLot2);
        }

        private void trackBar1_MouseLeave(object sender, EventArgs e)
        {
            // Returns keyboard focus to the ladder grid.
            dgBidAsk.Focus();
        }

        /// <summary>
        /// Designer container released by Dispose; it holds the tooltip and the timer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private BRIVATIX.UserControls.OrderBar.MiniTradeBar miniTradeBar1;
        private BRIVATIX.UserControls.OrderBar.MiniTradeBar miniTradeBar2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Ladder grid, bound to DtOwnBidAsk. Its price cells are owner-drawn, and its mouse clicks
        /// arm and remove levels.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid dgBidAsk;
        private System.Windows.Forms.Label lalReferenceValue2;
        private System.Windows.Forms.Label lalReferenceValue1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox picSetSymbol;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.ComboBox cbxKind2;
        private System.Windows.Forms.ComboBox cbxKind1;
        private System.Windows.Forms.Timer timerStopTime;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        public BRIVATIX.UserControls.CustomControls.NumberScroll nsDiff;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DateTimePicker dateTimePickerStart;
        private System.Windows.Forms.CheckBox cbxTouchCancel;
        public BRIVATIX.UserControls.CustomControls.NumberScroll nsInterval;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnBuyMarket;
        private System.Windows.Forms.Button btnSellMarket;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a three-column table with the leg 1 trade bar on the left, the
        /// settings panel and ladder grid in the middle, and the leg 2 trade bar on the right. A
        /// second row for label3 starts at height 0. Both combo boxes default to 檔1, both pickers
        /// start unchecked, and the timer ticks every 1000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX72051));
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.miniTradeBar1 = new BRIVATIX.UserControls.OrderBar.MiniTradeBar();
            this.miniTradeBar2 = new BRIVATIX.UserControls.OrderBar.MiniTradeBar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dgBidAsk = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnBuyMarket = new System.Windows.Forms.Button();
            this.btnSellMarket = new System.Windows.Forms.Button();
            this.nsInterval = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.label7 = new System.Windows.Forms.Label();
            this.cbxTouchCancel = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.nsDiff = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.cbxKind2 = new System.Windows.Forms.ComboBox();
            this.cbxKind1 = new System.Windows.Forms.ComboBox();
            this.btnRun = new System.Windows.Forms.Button();
            this.lalReferenceValue2 = new System.Windows.Forms.Label();
            this.lalReferenceValue1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.picSetSymbol = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timerStopTime = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgBidAsk)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetSymbol)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.miniTradeBar1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.miniTradeBar2, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(820, 646);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel2.SetColumnSpan(this.label3, 3);
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(3, 646);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(814, 1);
            this.label3.TabIndex = 50;
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // miniTradeBar1
            // 
            this.miniTradeBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.miniTradeBar1.Location = new System.Drawing.Point(3, 3);
            this.miniTradeBar1.Name = "miniTradeBar1";
            this.miniTradeBar1.Size = new System.Drawing.Size(240, 640);
            this.miniTradeBar1.TabIndex = 0;
            // 
            // miniTradeBar2
            // 
            this.miniTradeBar2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.miniTradeBar2.Location = new System.Drawing.Point(577, 3);
            this.miniTradeBar2.Name = "miniTradeBar2";
            this.miniTradeBar2.Size = new System.Drawing.Size(240, 640);
            this.miniTradeBar2.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dgBidAsk);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(249, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(322, 640);
            this.panel2.TabIndex = 2;
            // 
            // dgBidAsk
            // 
            this.dgBidAsk.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.dgBidAsk.AllowEditing = false;
            this.dgBidAsk.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.dgBidAsk.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.dgBidAsk.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgBidAsk.AutoResize = false;
            this.dgBidAsk.BackColor = System.Drawing.SystemColors.Window;
            this.dgBidAsk.ColumnInfo = "5,0,0,0,0,90,Columns:0{TextAlignFixed:CenterBottom;}\t1{TextAlignFixed:CenterBottom;}\t2{TextAlignFixed:CenterBottom;}\t3{TextAlignFixed:CenterBottom;}\t4{TextAlignFixed:CenterBottom;}\t";
            this.dgBidAsk.DropMode = C1.Win.C1FlexGrid.DropModeEnum.Manual;
            this.dgBidAsk.ExtendLastCol = true;
            this.dgBidAsk.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.dgBidAsk.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgBidAsk.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dgBidAsk.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.dgBidAsk.Location = new System.Drawing.Point(0, 140);
            this.dgBidAsk.Name = "dgBidAsk";
            this.dgBidAsk.Rows.Count = 2;
            this.dgBidAsk.Rows.Frozen = 1;
            this.dgBidAsk.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgBidAsk.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.dgBidAsk.ShowSort = false;
            this.dgBidAsk.Size = new System.Drawing.Size(322, 500);
            this.dgBidAsk.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("dgBidAsk.Styles"));
            this.dgBidAsk.TabIndex = 35;
            this.dgBidAsk.TabStop = false;
            this.dgBidAsk.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgBidAsk_MouseMove);
            this.dgBidAsk.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.dgBidAsk_BeforeMouseDown);
            // 
            // panel3
            // 
            this.panel3.AutoSize = true;
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.panel3.Controls.Add(this.btnBuyMarket);
            this.panel3.Controls.Add(this.btnSellMarket);
            this.panel3.Controls.Add(this.nsInterval);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.cbxTouchCancel);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.dateTimePickerStart);
            this.panel3.Controls.Add(this.nsDiff);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.dateTimePickerEnd);
            this.panel3.Controls.Add(this.cbxKind2);
            this.panel3.Controls.Add(this.cbxKind1);
            this.panel3.Controls.Add(this.btnRun);
            this.panel3.Controls.Add(this.lalReferenceValue2);
            this.panel3.Controls.Add(this.lalReferenceValue1);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.picSetSymbol);
            this.panel3.ForeColor = System.Drawing.Color.DarkViolet;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(322, 140);
            this.panel3.TabIndex = 36;
            // 
            // btnBuyMarket
            // 
            this.btnBuyMarket.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBuyMarket.Location = new System.Drawing.Point(6, 105);
            this.btnBuyMarket.Margin = new System.Windows.Forms.Padding(0);
            this.btnBuyMarket.Name = "btnBuyMarket";
            this.btnBuyMarket.Size = new System.Drawing.Size(149, 26);
            this.btnBuyMarket.TabIndex = 69;
            this.btnBuyMarket.Text = "買進";
            this.btnBuyMarket.UseVisualStyleBackColor = true;
            this.btnBuyMarket.Click += new System.EventHandler(this.btnBuyMarket_Click);
            // 
            // btnSellMarket
            // 
            this.btnSellMarket.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSellMarket.Location = new System.Drawing.Point(168, 105);
            this.btnSellMarket.Margin = new System.Windows.Forms.Padding(0);
            this.btnSellMarket.Name = "btnSellMarket";
            this.btnSellMarket.Size = new System.Drawing.Size(149, 26);
            this.btnSellMarket.TabIndex = 70;
            this.btnSellMarket.Text = "賣出";
            this.btnSellMarket.UseVisualStyleBackColor = true;
            this.btnSellMarket.Click += new System.EventHandler(this.btnSellMarket_Click);
            // 
            // nsInterval
            // 
            this.nsInterval.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nsInterval.Location = new System.Drawing.Point(134, 7);
            this.nsInterval.Name = "nsInterval";
            this.nsInterval.Size = new System.Drawing.Size(55, 28);
            this.nsInterval.TabIndex = 68;
            // 
            // label7
            // 
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(103, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 27);
            this.label7.TabIndex = 67;
            this.label7.Text = "單套\r\n間隔";
            // 
            // cbxTouchCancel
            // 
            this.cbxTouchCancel.AutoSize = true;
            this.cbxTouchCancel.Location = new System.Drawing.Point(195, 9);
            this.cbxTouchCancel.Name = "cbxTouchCancel";
            this.cbxTouchCancel.Size = new System.Drawing.Size(72, 16);
            this.cbxTouchCancel.TabIndex = 66;
            this.cbxTouchCancel.Text = "觸價全刪";
            this.cbxTouchCancel.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(3, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 27);
            this.label6.TabIndex = 65;
            this.label6.Text = "自動\r\n啟動";
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerStart.Checked = false;
            this.dateTimePickerStart.CustomFormat = "MM/dd HH:mm";
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerStart.Location = new System.Drawing.Point(40, 41);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.ShowCheckBox = true;
            this.dateTimePickerStart.ShowUpDown = true;
            this.dateTimePickerStart.Size = new System.Drawing.Size(99, 22);
            this.dateTimePickerStart.TabIndex = 64;
            this.dateTimePickerStart.ValueChanged += new System.EventHandler(this.dateTimePickerStart_ValueChanged);
            // 
            // nsDiff
            // 
            this.nsDiff.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nsDiff.Location = new System.Drawing.Point(40, 7);
            this.nsDiff.Name = "nsDiff";
            this.nsDiff.Size = new System.Drawing.Size(55, 28);
            this.nsDiff.TabIndex = 63;
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(4, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 27);
            this.label5.TabIndex = 62;
            this.label5.Text = "單套\r\n倍數";
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(3, 69);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 27);
            this.label4.TabIndex = 61;
            this.label4.Text = "自動\r\n停止";
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerEnd.Checked = false;
            this.dateTimePickerEnd.CustomFormat = "MM/dd HH:mm";
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(40, 69);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.ShowCheckBox = true;
            this.dateTimePickerEnd.ShowUpDown = true;
            this.dateTimePickerEnd.Size = new System.Drawing.Size(99, 22);
            this.dateTimePickerEnd.TabIndex = 60;
            this.dateTimePickerEnd.ValueChanged += new System.EventHandler(this.dateTimePickerEnd_ValueChanged);
            // 
            // cbxKind2
            // 
            this.cbxKind2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxKind2.FormattingEnabled = true;
            this.cbxKind2.Items.AddRange(new object[] {
            "檔1",
            "檔2",
            "檔3",
            "檔4",
            "檔5",
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.cbxKind2.Location = new System.Drawing.Point(200, 40);
            this.cbxKind2.Name = "cbxKind2";
            this.cbxKind2.Size = new System.Drawing.Size(48, 20);
            this.cbxKind2.TabIndex = 58;
            this.cbxKind2.Text = "檔1";
            // 
            // cbxKind1
            // 
            this.cbxKind1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxKind1.FormattingEnabled = true;
            this.cbxKind1.Items.AddRange(new object[] {
            "檔1",
            "檔2",
            "檔3",
            "檔4",
            "檔5",
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.cbxKind1.Location = new System.Drawing.Point(146, 40);
            this.cbxKind1.Name = "cbxKind1";
            this.cbxKind1.Size = new System.Drawing.Size(48, 20);
            this.cbxKind1.TabIndex = 57;
            this.cbxKind1.Text = "檔1";
            // 
            // btnRun
            // 
            this.btnRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRun.BackColor = System.Drawing.Color.Gold;
            this.btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRun.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRun.Location = new System.Drawing.Point(145, 65);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(51, 28);
            this.btnRun.TabIndex = 56;
            this.btnRun.Text = "下單中";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // lalReferenceValue2
            // 
            this.lalReferenceValue2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lalReferenceValue2.BackColor = System.Drawing.Color.Green;
            this.lalReferenceValue2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lalReferenceValue2.ForeColor = System.Drawing.Color.White;
            this.lalReferenceValue2.Location = new System.Drawing.Point(249, 77);
            this.lalReferenceValue2.Name = "lalReferenceValue2";
            this.lalReferenceValue2.Size = new System.Drawing.Size(68, 18);
            this.lalReferenceValue2.TabIndex = 48;
            this.lalReferenceValue2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lalReferenceValue1
            // 
            this.lalReferenceValue1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lalReferenceValue1.BackColor = System.Drawing.Color.Red;
            this.lalReferenceValue1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lalReferenceValue1.ForeColor = System.Drawing.Color.White;
            this.lalReferenceValue1.Location = new System.Drawing.Point(249, 47);
            this.lalReferenceValue1.Name = "lalReferenceValue1";
            this.lalReferenceValue1.Size = new System.Drawing.Size(68, 18);
            this.lalReferenceValue1.TabIndex = 47;
            this.lalReferenceValue1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(254, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 46;
            this.label2.Text = "賣基準值";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(254, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 44;
            this.label1.Text = "買基準值";
            // 
            // picSetSymbol
            // 
            this.picSetSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picSetSymbol.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picSetSymbol.BackgroundImage")));
            this.picSetSymbol.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picSetSymbol.Location = new System.Drawing.Point(201, 70);
            this.picSetSymbol.Name = "picSetSymbol";
            this.picSetSymbol.Size = new System.Drawing.Size(44, 20);
            this.picSetSymbol.TabIndex = 43;
            this.picSetSymbol.TabStop = false;
            this.picSetSymbol.Click += new System.EventHandler(this.picSetSymbol_Click);
            // 
            // timerStopTime
            // 
            this.timerStopTime.Interval = 1000;
            this.timerStopTime.Tick += new System.EventHandler(this.timerStopTime_Tick);
            // 
            // BRIVATIX72051
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 646);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "BRIVATIX72051";
            this.Text = "BRIVATIX72051";
            this.Load += new System.EventHandler(this.BRIVATIX72051_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX72051_FormClosing);
            this.Resize += new System.EventHandler(this.BRIVATIX72051_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgBidAsk)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetSymbol)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
