/*
 * Keeps the price ladder table DtOwnBidAsk in step with live data for one symbol and one account
 * (or group), and runs the threads that pace quote and best bid/ask updates to the screen.
 * SetSymbol or ChangeAccount binds a symbol: BindSymbol moves the feed hooks and rebuilds the
 * ladder, then the order, best bid/ask and position views are filtered and the handlers recount
 * their columns. Quotes and best bid/ask either update the ladder at once or go through a one-item
 * pending slot that a worker thread posts to the UI thread at most once per filter interval.
 * Order, fill, refusal and position handlers rewrite the lot, mark and colour columns and drive
 * the wizard triggers. Close sets isClosed, unhooks every handler and wakes the workers so their
 * loops end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using BRIVATIX.Order;

namespace BRIVATIX
{
    /// <summary>
    /// The bar's feed side: symbol and account binding, the quote / best bid-ask / order / trade
    /// / position handlers that keep DtOwnBidAsk up to date, and the worker threads that
    /// MiniTradePlus_Load starts.
    /// </summary>
    public partial class MiniTradePlus
    {
        // PriceMark bits (see BestGrid_OwnerDrawCell): 0x0002 buy average, 0x0004 sell average,
        // 0x0100 last trade.
        private const ushort MarkBuyAvg = 0x0002;
        private const ushort MarkSellAvg = 0x0004;
        private const ushort MarkLastPrice = 0x0100;

        /// <summary>The symbol whose quote and best bid/ask feeds this bar is hooked to.</summary>
        private string subscribedSymbol = "";
        /// <summary>
        /// Set by Close and read by feed callbacks and worker loops on other threads; once true,
        /// callbacks unhook themselves and the loops stop at their next check.
        /// </summary>
        private bool isClosed;

        // Filtered mode: the newest item waiting for the next refresh.
        private readonly object quoteLock = new object();
        /// <summary>
        /// Only the newest quote is kept: each new one overwrites the slot, and PostPendingQuote
        /// takes it and sets it back to null under quoteLock, so a burst of quotes collapses into
        /// one screen update.
        /// </summary>
        private object quotePending;
        /// <summary>
        /// Time of the last post; the polling checker in forced-filter mode uses it to post only
        /// after a full interval has passed since the previous update.
        /// </summary>
        private DateTime quoteLastShown = DateTime.MinValue;
        private readonly object bestLock = new object();
        /// <summary>
        /// Same single-slot scheme as quotePending, for best bid/ask symbols; taken by
        /// BestBidAsk_ItemChanged_Dequeue.
        /// </summary>
        private object bestPending;

        #region 帳號 / 商品

        /// <summary>
        /// Binds the bar to Packet and to the account picked in UcGroupAccount (or the manual
        /// account): a new symbol hooks its feeds and builds the ladder, then the order, position
        /// and best bid/ask views are filtered again and the ladder columns refilled.
        /// </summary>
        public void ChangeAccount()
        {
            // With no symbol there is nothing to bind, and in the designer the feeds and tables
            // must not be touched.
            if (Packet == null || Packet.Symbol == null || Packet.Symbol == "" || this.DesignMode)
                return;
            // The host may bind a symbol before the bar has loaded; Load runs only once.
            if (DtOwnBidAsk == null)
                MiniTradePlus_Load(this, EventArgs.Empty);

            // The market / synchronise wizards order through these.
            syncharonizeSetting.Packet = Packet;
            // Hands over the shared order controls on every call, so the wizards always use the
            // current packet and account picker.
            syncharonizeSetting.UcGroupAccount = UcGroupAccount;
            syncharonizeSetting.txtQty = txtQty;
            syncharonizeSetting.comOpenClose = comOpenClose;

            // Only a change of symbol rehooks the feeds and rebuilds the ladder; a plain account
            // change keeps the ladder and only refilters below.
            if (Packet.Symbol != subscribedSymbol)
                BindSymbol();

            // Single quotes are doubled so a symbol that contains one stays a valid DataView
            // string literal in the filters below.
            string sym = Packet.Symbol.Replace("'", "''");
            string where = OrderAccountFilter();

            DvBestOrder.RowFilter = "Sym='" + sym + "'";
            // The account part is joined with AND only when present, e.g. "(acno='A')" gives
            // "(acno='A') AND Sym='X'", and an empty filter gives just "Sym='X'".
            DvOrder.RowFilter = where + (where == "" ? "" : " AND ") + "Sym='" + sym + "'";
            // The position view names its columns Account and Trader, so the order filter is
            // reused by renaming: "acno='A' AND sales_id='T'" becomes "Account='A' AND
            // Trader='T'".
            string oiWhere = where.Replace("acno", "Account").Replace("sales_id", "Trader");
            DvOIReport.RowFilter = oiWhere + (oiWhere == "" ? "" : " AND ") + "[Symbol]='" + sym + "'";

            // The views are filtered first because these handlers read them; passing null to
            // Order_ItemChanged forces a full recount without the order-limit check.
            BestBidAsk_ItemChanged_UIRefresh(Packet.Symbol);
            Order_ItemChanged(null);
            OIReport_ItemChanged(Packet.Symbol);
            // Trade counts are loaded only for a real picked account, not in manual-account mode
            // or with nothing selected.
            if (顯示買成賣成 && !isManualOrder && UcGroupAccount != null && UcGroupAccount.combo_Actno.SelectedIndex >= 0)
                LoadTradeCount(UcGroupAccount.Account, UcGroupAccount.SalesID);
        }

        /// <summary>Row filter (acno / sales_id) of the account the bar orders for; "" for all.</summary>
        private string OrderAccountFilter()
        {
            // In manual mode the filter pins the single manual account and sales id, quoted the
            // same way as the symbol.
            if (isManualOrder)
                return "acno='" + ManualOrderAccount.Replace("'", "''") + "' AND sales_id='" + ManualOrderSalesid.Replace("'", "''") + "'";
            // With no account picker the views show every account.
            if (UcGroupAccount == null)
                return "";
            string where = UcGroupAccount.WhereAccount;
            // The picker's clause is wrapped in parentheses so any OR inside it stays grouped when
            // ChangeAccount appends AND Sym=..., e.g. "(acno='A' OR acno='B') AND Sym='X'".
            return where == "" ? "" : "(" + where + ")";
        }

        /// <summary>
        /// Decides whether an order or fill row belongs to the account the bar orders for, using
        /// the same rules as OrderAccountFilter: manual account, single picked account, every
        /// account in the picked group, or everything when no group is chosen.
        /// </summary>
        private bool IsOwnAccount(DataRow dr)
        {
            if (isManualOrder)
                return dr["acno"].ToString() == ManualOrderAccount && dr["sales_id"].ToString() == ManualOrderSalesid;
            // With no picker or no selection nothing counts as own, so fill-driven actions such as
            // sync orders and take-profit stay off.
            if (UcGroupAccount == null || UcGroupAccount.combo_Actno.SelectedIndex < 0)
                return false;
            string acno = dr["acno"].ToString();
            string salesId = dr["sales_id"].ToString();
            // A non-empty Account means one account is picked, and both account and sales id must
            // match.
            if (UcGroupAccount.Account != "")
                return acno == UcGroupAccount.Account && salesId == UcGroupAccount.SalesID;
            // A whole group is picked: any of its accounts (the first item is the "all" entry);
            // no group means every account.
            if (UcGroupAccount.Group == "")
                return true;
            // Scans the group's listed accounts from index 1; a row matches only when both account
            // and sales id match.
            for (int i = 1; i < UcGroupAccount.combo_Actno.Items.Count; i++)
            {
                DataRowView drv = (DataRowView)UcGroupAccount.combo_Actno.Items[i];
                if (drv["account"].ToString() == acno && drv["sales_id"].ToString() == salesId)
                    return true;
            }
            return false;
        }

        /// <summary>Moves the quote and best bid/ask hooks to Packet's symbol and rebuilds the ladder.</summary>
        private void BindSymbol()
        {
            // Both quote handlers are removed because only one was added, depending on the
            // threaded setting; removing a delegate that isn't in the list leaves it unchanged,
            // and ContainsKey avoids the indexer's missing-key exception.
            if (subscribedSymbol != "")
            {
                if (ThreadCallBack.dictGotQuote_7205.ContainsKey(subscribedSymbol))
                {
                    ThreadCallBack.dictGotQuote_7205[subscribedSymbol] -= Quote_ItemChanged;
                    ThreadCallBack.dictGotQuote_7205[subscribedSymbol] -= Quote_ItemChanged_MT;
                }
                if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey(subscribedSymbol))
                    ThreadCallBack.dictGotBestBidAsk_7205[subscribedSymbol] -= BestBidAsk_ItemChanged;
            }

            // Marks any running worker as background before the bar changes symbol.
            MakeWorkersBackground();
            // From here on, feed callbacks compare against the new symbol and unhook themselves if
            // they still carry the old one.
            subscribedSymbol = Packet.Symbol;
            // Per-symbol quote state is reset so nothing from the previous contract is drawn on
            // the new ladder; the day high and low start at Double.MinValue.
            rowQuote = null;
            最新報價 = 0;
            前次報價 = 0;
            上一次報價 = 0;
            報價移動 = ' ';
            成交量 = "";
            當日最高價 = Double.MinValue;
            當日最低價 = Double.MinValue;
            is收到第一筆成交價 = false;
            Is上午盤是否開盤 = false;
            Is下午盤是否開盤 = false;
            lastMiddle = -1;
            if (wizardSetting != null)
                wizardSetting.Packet = Packet;
            legalInfoSetting.frm = this;

            // The ladder is emptied and rebuilt for the new symbol before the feeds are hooked, so
            // the first quote finds rows to mark.
            DtOwnBidAsk.Clear();
            DtOwnBidAskNewRow();

            // Threaded mode hooks the stacking handler that feeds l1Thread; otherwise the direct
            // or filtered handler is hooked.
            if (Global.isMini開啟用獨立Thread)
                ThreadCallBack.DelegateQuote(Packet.Symbol, Quote_ItemChanged_MT);
            else
                ThreadCallBack.DelegateQuote(Packet.Symbol, Quote_ItemChanged);
            ThreadCallBack.DelegateBidAsk(Packet.Symbol, BestBidAsk_ItemChanged);
        }

        /// <summary>
        /// Fills the 成交單位置 columns: the lots the account traded at each price, buys in
        /// BidTrdCnt and sells in AskTrdCnt.
        /// </summary>
        public void LoadTradeCount(string acno, string salesId)
        {
            // Nothing to fill before a symbol, a ladder and the global trade table exist.
            if (Packet == null || DtOwnBidAsk == null || Global.TradeTable == null)
                return;
            try
            {
                // Only rows that already hold counts are zeroed, which resets the columns without
                // writing every ladder row.
                foreach (DataRow dr in DtOwnBidAsk.Select("BidTrdCnt > 0 OR AskTrdCnt > 0"))
                {
                    dr["BidTrdCnt"] = 0;
                    dr["AskTrdCnt"] = 0;
                }
                // All fills of this symbol for the given account and sales id are summed per
                // price; a null account or sales id is treated as an empty string.
                DataRow[] trades = Global.TradeTable.Select("Sym='" + Packet.Symbol.Replace("'", "''") + "' AND acno='" + (acno ?? "").Replace("'", "''")
                    + "' AND sales_id='" + (salesId ?? "").Replace("'", "''") + "'");
                foreach (DataRow trade in trades)
                    AddTradeCount(trade);
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("BRIVATIX7205 LoadTradeCount: " + ex.Message + ex.StackTrace);
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Adds one fill's lots to its price row; a fill at a price not on the ladder is dropped.
        /// </summary>
        private void AddTradeCount(DataRow trade)
        {
            // Rows.Find goes through the table's primary key, here the price, so the fill price
            // must equal a ladder price exactly.
            DataRow row = DtOwnBidAsk.Rows.Find(lib.ConvertSafe<double>(trade["price"]));
            if (row == null)
                return;
            // Any side other than "B", in either case, counts as a sell.
            string col = trade["bs"].ToString().ToUpper() == "B" ? "BidTrdCnt" : "AskTrdCnt";
            // Example: a row showing 2 and a buy fill of 3 lots leaves BidTrdCnt at 5.
            row[col] = lib.ConvertSafe<double>(row[col]) + lib.ConvertSafe<double>(trade["trade_qty"]);
        }

        /// <summary>
        /// Shows packet's contract: hooks its feeds and builds its ladder afresh (also when it is
        /// the same symbol, so new price limits are drawn), then binds the account.
        /// </summary>
        public void SetSymbol(TMessagePacket packet)
        {
            if (packet == null || this.DesignMode)
                return;
            Packet = packet;
            // 預設口數: a contract without its own saved quantity starts at the default lot.
            if (DefaultLot > 0 && txtQty != null && string.IsNullOrEmpty(packet.MiniTradeQuantity))
                txtQty.Text = DefaultLot.ToString();
            // Load must run before BindSymbol, which clears and refills DtOwnBidAsk.
            if (DtOwnBidAsk == null)
                MiniTradePlus_Load(this, EventArgs.Empty);
            BindSymbol();
            // By now subscribedSymbol equals Packet.Symbol, so ChangeAccount only refilters and
            // recounts instead of binding a second time.
            ChangeAccount();
        }

        /// <summary>Unhooks every feed and stops the worker threads; the host calls it when it closes.</summary>
        public void Close()
        {
            // Set first, so any feed callback that arrives while the handlers are being removed
            // unhooks itself and returns.
            isClosed = true;
            // Each feed is unhooked in both its threaded and direct form, because only one of them
            // was added depending on the threaded setting.
            ThreadCallBack.GotOrder_7205 -= Order_ItemChanged_MT;
            ThreadCallBack.GotOrder_7205 -= Order_ItemChanged;
            OIReport.GotTrade_7205 -= Trade_ItemChanged_MT;
            OIReport.GotTrade_7205 -= Trade_ItemChanged;
            ThreadCallBack.GotFailOrder_7205 -= FailOrder_ItemChanged_MT;
            ThreadCallBack.GotFailOrder_7205 -= FailOrder_ItemChanged;
            OIReport.GotOIReport_7205 -= OIReport_ItemChanged_MT;
            OIReport.GotOIReport_7205 -= OIReport_ItemChanged;
            if (subscribedSymbol != "")
            {
                if (ThreadCallBack.dictGotQuote_7205.ContainsKey(subscribedSymbol))
                {
                    ThreadCallBack.dictGotQuote_7205[subscribedSymbol] -= Quote_ItemChanged;
                    ThreadCallBack.dictGotQuote_7205[subscribedSymbol] -= Quote_ItemChanged_MT;
                }
                if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey(subscribedSymbol))
                    ThreadCallBack.dictGotBestBidAsk_7205[subscribedSymbol] -= BestBidAsk_ItemChanged;
                // Cleared so a later BindSymbol has no old hooks left to remove.
                subscribedSymbol = "";
            }
            MakeWorkersBackground();
            // Wakes the workers so they see isClosed and end.
            if (l1Reset != null) l1Reset.Set();
            if (Quote_Reset != null) Quote_Reset.Set();
            if (Quote_CheckLastFilterItemReset != null) Quote_CheckLastFilterItemReset.Set();
            if (BestBidAsk_Reset != null) BestBidAsk_Reset.Set();
        }

        /// <summary>The feed workers never hold the program open once its windows are gone.</summary>
        private void MakeWorkersBackground()
        {
            // Each shown worker loop also marks itself background when it starts; this covers
            // threads that are already running when the symbol changes or the bar closes.
            foreach (Thread worker in new Thread[] { l1Thread, Quote_Thread, Quote_CheckLastFilterItemThread, BestBidAsk_Thread })
                if (worker != null && worker.IsAlive)
                    worker.IsBackground = true;
        }

        #endregion

        #region 報價 L1

        /// <summary>Threaded mode: the feed thread stacks the quote for l1Thread.</summary>
        private void Quote_ItemChanged_MT(object objItem)
        {
            // A quote that arrives after Close or disposal unhooks this handler from its own
            // symbol's list instead of queueing.
            if (isClosed || this.IsDisposed)
            {
                YesClntSymL1 data = (YesClntSymL1)objItem;
                if (ThreadCallBack.dictGotQuote_7205.ContainsKey(data.Sym.Sym))
                    ThreadCallBack.dictGotQuote_7205[data.Sym.Sym] -= Quote_ItemChanged_MT;
                return;
            }
            // Pushed before the event is set, so the woken l1Thread finds the item.
            l1Queue.Push(objItem);
            if (l1Reset != null)
                l1Reset.Set();
        }

        /// <summary>
        /// A quote for the bar's symbol. With a quote filter running only the newest item is kept
        /// and the filter thread shows it; otherwise it is shown at once.
        /// </summary>
        private void Quote_ItemChanged(object objItem)
        {
            // Filter mode is on only when both the filter thread and its UI delegate exist; the
            // quote replaces any waiting one, so older quotes of a burst are never drawn.
            if (Quote_Thread != null && Quote_UIRefresh != null)
            {
                lock (quoteLock)
                    quotePending = objItem;
                Quote_Reset.Set();
                return;
            }
            Quote_ItemChanged_UIRefresh(objItem);
        }

        private void Quote_ItemChanged_UIRefresh(object objItem)
        {
            filter_Quote_ItemChanged(objItem);
            // rowQuote is null right after BindSymbol until the quote state is refilled, so
            // nothing is drawn before then.
            if (this.IsDisposed || Packet == null || rowQuote == null)
                return;
            YesClntSymL1 data = (YesClntSymL1)objItem;
            // A quote posted for the previous symbol can still arrive after a switch; it is
            // ignored.
            if (data.Sym.Sym != Packet.Symbol)
                return;
            try
            {
                ShowLastPrice();
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("BRIVATIX7205 Quote_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine(""); Global.swLog.Flush();
            }
        }

        /// <summary>Moves the last-trade mark to 最新報價, runs the cloud triggers and re-centres.</summary>
        private void ShowLastPrice()
        {
            // The first non-zero trade price sets the flag, and nothing in these handlers resets
            // it except BindSymbol.
            if ((double)rowQuote["Price"] != 0)
                is收到第一筆成交價 = true;
            totalSz = lib.ConvertSafe<int>(rowQuote["Volume"]);
            成交量 = "(" + totalSz + ")";
            // A zero or missing bid or ask leaves the last known bid1 / ask1 in place.
            if (lib.ConvertSafe<double>(rowQuote["BidPrice"]) > 0) bid1 = (double)rowQuote["BidPrice"];
            if (lib.ConvertSafe<double>(rowQuote["AskPrice"]) > 0) ask1 = (double)rowQuote["AskPrice"];

            // DefaultView.Find searches the view's sort key and gives a view index, or -1 when
            // 最新報價 is not a ladder price.
            int idx = DtOwnBidAsk.DefaultView.Find(最新報價);
            idxMarketPrice = idx;
            // If the trade price row already carries the mark, the clear-and-set below is skipped.
            if (idx >= 0 && ((ushort)DtOwnBidAsk.DefaultView[idx]["PriceMark"] & MarkLastPrice) > 0)
            {
                // The mark already sits on the trade price.
            }
            else
            {
                // Any row carrying 0x0100 has a PriceMark of at least 256, so the Select narrows
                // the scan; the bit test is still needed because a row with only a higher bit also
                // passes. Example: 0x0102 becomes 0x0002 and keeps its buy-average bit.
                foreach (DataRow dr in DtOwnBidAsk.Select("PriceMark >= " + MarkLastPrice))
                    if (((ushort)dr["PriceMark"] & MarkLastPrice) > 0)
                        dr["PriceMark"] = (ushort)((ushort)dr["PriceMark"] & ~MarkLastPrice);
                // With idx of -1 the old mark is removed and no row gets a new one.
                if (idx >= 0)
                {
                    DataRowView drv = DtOwnBidAsk.DefaultView[idx];
                    drv["PriceMark"] = (ushort)((ushort)drv["PriceMark"] | MarkLastPrice);
                }
            }

            // The cloud triggers are checked against the new price on every shown quote while that
            // wizard is running.
            if (wizardSetting.CloudRun)
                UpdatePrice_Cloud(buyCloudList, sellCloudList);

            if (成交價永遠置中)
            {
                SetVerticalScrollbarToMiddle("");
            }
            else
            {
                switch (Global.PersonalSetting.MiniTradePrcMiddle)
                {
                    case Global.enumMiniTradePrcMiddle.Auto:
                        SetVerticalScrollbarToMiddle("");
                        break;
                    case Global.enumMiniTradePrcMiddle.OutWindow:
                        // OutWindow re-centres only while the mouse is outside the grid, so the
                        // ladder doesn't move under a user who is about to click a price.
                        Rectangle rect = dgBidAsk.RectangleToScreen(dgBidAsk.ClientRectangle);
                        if (!rect.Contains(Cursor.Position))
                            SetVerticalScrollbarToMiddle("");
                        break;
                    default:
                        // The trade price row (grid row = view row + 1) has left the visible rows.
                        if (價格移出畫面時自動捲動畫面 && idxMarketPrice >= 0 && idxMarketPrice + 1 < dgBidAsk.Rows.Count)
                        {
                            // Adding ScrollPosition.Y turns the row's top into its place in the
                            // visible area; it is off screen when it lies above the bottom of the
                            // fixed row 0 or its bottom lies below the client height.
                            int top = dgBidAsk.Rows[idxMarketPrice + 1].Top + dgBidAsk.ScrollPosition.Y;
                            if (top < dgBidAsk.Rows[0].Bottom || top + (dgBidAsk.Rows[idxMarketPrice + 1].Bottom - dgBidAsk.Rows[idxMarketPrice + 1].Top) > dgBidAsk.ClientSize.Height)
                                SetVerticalScrollbarToMiddle("");
                        }
                        break;
                }
            }
            dgBidAsk.Invalidate();
        }

        /// <summary>L1 filter: shows the newest waiting quote, then waits the minimum interval.</summary>
        private void Quote_ItemChanged_QueuePop()
        {
            // Background, so this loop never keeps the process running after the windows close.
            Thread.CurrentThread.IsBackground = true;
            while (!isClosed && !this.IsDisposed)
            {
                Quote_Reset.WaitOne();
                // After posting, the thread sleeps one interval so the screen gets at most one
                // quote per interval from this loop.
                if (PostPendingQuote())
                {
                    // A quote that came during the pause stays in quotePending; this loop and the
                    // checker both take it under quoteLock, so whichever runs first posts it and
                    // the other finds null.
                    Thread.Sleep(filter最快顯示報價速度);
                    // A quote that came during the pause is left to the checker thread.
                    if (Quote_CheckLastFilterItemReset != null)
                        Quote_CheckLastFilterItemReset.Set();
                }
            }
        }

        /// <summary>L1 filter: makes sure the last quote of a burst is shown too.</summary>
        private void Quote_CheckLastFilterItem()
        {
            Thread.CurrentThread.IsBackground = true;
            while (!isClosed && !this.IsDisposed)
            {
                Quote_CheckLastFilterItemReset.WaitOne();
                // The checker waits one interval before taking the slot, so the last quote of a
                // burst is drawn about one interval after the previous update.
                Thread.Sleep(filter最快顯示報價速度);
                PostPendingQuote();
            }
        }

        /// <summary>Forced filter (強制過濾帳號): as Quote_ItemChanged_QueuePop.</summary>
        private void Quote_ItemChanged_QueuePop2022()
        {
            Thread.CurrentThread.IsBackground = true;
            while (!isClosed && !this.IsDisposed)
            {
                Quote_Reset.WaitOne();
                if (PostPendingQuote())
                    Thread.Sleep(filter最快顯示報價速度);
            }
        }

        /// <summary>Forced filter: polls once per interval for a quote left waiting.</summary>
        private void Quote_CheckLastFilterItem2022()
        {
            Thread.CurrentThread.IsBackground = true;
            while (!isClosed && !this.IsDisposed)
            {
                // Sleeps at least 1 ms, so an interval of 0 doesn't turn this into a tight loop.
                Thread.Sleep(Math.Max(filter最快顯示報價速度, 1));
                // Posts only when a full interval has passed since the last update, so it cannot
                // break the pacing of the main loop.
                if ((DateTime.Now - quoteLastShown).TotalMilliseconds >= filter最快顯示報價速度)
                    PostPendingQuote();
            }
        }

        /// <summary>Posts the waiting quote to the UI thread; false when none was waiting.</summary>
        private bool PostPendingQuote()
        {
            object pending;
            lock (quoteLock)
            {
                // Take and clear happen together under the lock, so a quote is posted once only
                // even when two threads race for it.
                pending = quotePending;
                quotePending = null;
            }
            // BeginInvoke needs a window handle; without one, or after disposal, the quote is
            // dropped.
            if (pending == null || !this.IsHandleCreated || this.IsDisposed)
                return false;
            quoteLastShown = DateTime.Now;
            try
            {
                this.BeginInvoke(Quote_UIRefresh, pending);
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region 最佳五檔 L2

        /// <summary>
        /// Handles a best bid/ask change by symbol name; the argument is cast to string, so it must
        /// be one.
        /// </summary>
        private void BestBidAsk_ItemChanged(object iptSymbol)
        {
            // After Close, disposal or a symbol change, a callback for another symbol unhooks this
            // handler from that symbol's list, so stale hooks go away on their own.
            if (isClosed || this.IsDisposed || Packet == null || (string)iptSymbol != Packet.Symbol)
            {
                if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey((string)iptSymbol))
                    ThreadCallBack.dictGotBestBidAsk_7205[(string)iptSymbol] -= BestBidAsk_ItemChanged;
                return;
            }
            // In threaded mode a call from a feed thread is handed to BestBidAskItemChanged on the
            // UI thread and goes no further here.
            if (Global.isMini開啟用獨立Thread && BestBidAskItemChanged != null && this.InvokeRequired)
            {
                if (this.IsHandleCreated)
                    this.BeginInvoke(BestBidAskItemChanged, iptSymbol);
                return;
            }
            // Filter mode keeps only the newest symbol in bestPending and wakes the dequeue
            // thread.
            if (BestBidAsk_Thread != null && BestBidAsk_CallChanged != null)
            {
                lock (bestLock)
                    bestPending = iptSymbol;
                BestBidAsk_Reset.Set();
                return;
            }
            BestBidAsk_ItemChanged_UIRefresh(iptSymbol);
        }

        /// <summary>L2 filter: shows the newest best bid/ask at most once per interval.</summary>
        private void BestBidAsk_ItemChanged_Dequeue()
        {
            Thread.CurrentThread.IsBackground = true;
            while (!isClosed && !this.IsDisposed)
            {
                BestBidAsk_Reset.WaitOne();
                object pending;
                lock (bestLock)
                {
                    pending = bestPending;
                    bestPending = null;
                }
                // An empty slot means an earlier wake-up already took the item; the loop waits
                // again without sleeping.
                if (pending == null || !this.IsHandleCreated || this.IsDisposed)
                    continue;
                try
                {
                    this.BeginInvoke(BestBidAsk_CallChanged, pending);
                }
                catch (InvalidOperationException)
                {
                }
                // The sleep after each post caps best bid/ask updates at one per interval; items
                // that arrive meanwhile overwrite bestPending, so only the newest is drawn.
                Thread.Sleep(filter最快顯示報價速度);
            }
        }

        /// <summary>Writes the market's five best bid and ask sizes into BidSz / AskSz.</summary>
        private void BestBidAsk_ItemChanged_UIRefresh(object iptSymbol)
        {
            try
            {
                // A ladder of three rows or fewer is treated as not yet built and left alone.
                if (this.IsDisposed || DvBestOrder == null || DtOwnBidAsk.Rows.Count <= 3)
                    return;
                // The market size columns are zeroed before refilling, so levels that dropped out
                // of the best five no longer show.
                foreach (DataRow dr in DtOwnBidAsk.Select("BidSz > 0 OR AskSz > 0"))
                {
                    dr["BidSz"] = 0;
                    dr["AskSz"] = 0;
                }
                // The minimum starts at Count and the maximum at 0, so every level that is found
                // narrows them; if no level is found, they keep these values.
                idxMinBid = idxMinAsk = DtOwnBidAsk.Rows.Count;
                idxMaxBid = idxMaxAsk = 0;
                for (int i = 0; i < DvBestOrder.Count; i++)
                {
                    double bidPrc = lib.ConvertSafe<double>(DvBestOrder[i]["BidPrc"]);
                    int bidSz = lib.ConvertSafe<int>(DvBestOrder[i]["BidSz"]);
                    double askPrc = lib.ConvertSafe<double>(DvBestOrder[i]["AskPrc"]);
                    int askSz = lib.ConvertSafe<int>(DvBestOrder[i]["AskSz"]);
                    // The first best bid/ask row supplies bid1 and ask1, and only when its price
                    // is positive.
                    if (i == 0)
                    {
                        if (bidPrc > 0) bid1 = bidPrc;
                        if (askPrc > 0) ask1 = askPrc;
                    }
                    if (bidSz > 0)
                    {
                        // A level priced off the ladder is skipped and doesn't widen the index
                        // range.
                        int idx = DtOwnBidAsk.DefaultView.Find(bidPrc);
                        if (idx >= 0)
                        {
                            // Sizes are clamped to the ushort column range: 70000 is stored as
                            // 65535.
                            DtOwnBidAsk.DefaultView[idx]["BidSz"] = (ushort)Math.Min(bidSz, ushort.MaxValue);
                            idxMinBid = Math.Min(idxMinBid, idx);
                            idxMaxBid = Math.Max(idxMaxBid, idx);
                        }
                    }
                    if (askSz > 0)
                    {
                        int idx = DtOwnBidAsk.DefaultView.Find(askPrc);
                        if (idx >= 0)
                        {
                            DtOwnBidAsk.DefaultView[idx]["AskSz"] = (ushort)Math.Min(askSz, ushort.MaxValue);
                            idxMinAsk = Math.Min(idxMinAsk, idx);
                            idxMaxAsk = Math.Max(idxMaxAsk, idx);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("BRIVATIX7205 BestBidAsk_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine(""); Global.swLog.Flush();
            }
        }

        #endregion

        #region 委託 / 成交 / 失敗 / 在倉

        /// <summary>
        /// An order report (null: refresh all). The working lots of the account's orders are
        /// summed per price into OwnBid / OwnAsk (stop orders also mark BidStop / AskStop, stop
        /// limits BidStopLimit / AskStopLimit, part-filled ones the partial columns); row 0 holds
        /// each side's total.
        /// </summary>
        private void Order_ItemChanged(object iptDataRow)
        {
            try
            {
                if (this.IsDisposed || Packet == null || DvOrder == null || DtOwnBidAsk.Rows.Count <= 3)
                    return;
                DataRow report = iptDataRow as DataRow;
                // A deleted or detached report can't be checked for its symbol, so it goes on to a
                // full recount; a live report for another symbol is ignored.
                if (report != null && report.RowState != DataRowState.Deleted && report.RowState != DataRowState.Detached
                    && report["Sym"].ToString() != Packet.Symbol)
                    return;

                // Every own-order column is zeroed on rows that hold any value, because the loop
                // below rebuilds them all from DvOrder.
                foreach (DataRow dr in DtOwnBidAsk.Select("OwnBid > 0 OR OwnAsk > 0 OR BidStop > 0 OR AskStop > 0 OR BidStopLimit > 0 OR AskStopLimit > 0 OR BidPartialSz > 0 OR AskPartialSz > 0 OR BidRealTouch > 0 OR AskRealTouch > 0"))
                {
                    dr["OwnBid"] = dr["OwnAsk"] = dr["BidStop"] = dr["AskStop"] = dr["BidStopLimit"] = dr["AskStopLimit"] = 0;
                    dr["BidPartialSz"] = dr["AskPartialSz"] = dr["BidRealTouch"] = dr["AskRealTouch"] = 0;
                }

                int totalOwnBid = 0, totalOwnAsk = 0;
                foreach (DataRowView drv in DvOrder)
                {
                    string status = drv["status"].ToString();
                    // Only orders in the five working statuses listed can still trade; every other
                    // status is skipped.
                    if (status != "等待委託" && status != "委託" && status != "部份成交" && status != "減量" && status != "傳送中")
                        continue;
                    // Working lots are original minus reduced minus traded, e.g. 10 - 2 - 3 = 5;
                    // an order with none left is skipped.
                    int left = lib.ConvertSafe<int>(drv["orig_qty"]) - lib.ConvertSafe<int>(drv["change_qty"]) - lib.ConvertSafe<int>(drv["trade_qty"]);
                    if (left <= 0)
                        continue;
                    bool isBuy = drv["bs"].ToString() == "B";
                    double stopPrice = lib.ConvertSafe<double>(drv["stop_price"]);
                    // A stop order is shown at its trigger price, not at its limit price.
                    double price = stopPrice != 0 ? stopPrice : lib.ConvertSafe<double>(drv["price"]);
                    // The side totals count lots before the price lookup, so orders priced off the
                    // ladder still count in row 0.
                    if (isBuy) totalOwnBid += left; else totalOwnAsk += left;

                    DataRow row = DtOwnBidAsk.Rows.Find(price);
                    if (row == null)
                        continue;
                    string side = isBuy ? "Bid" : "Ask";
                    AddLots(row, "Own" + side, left);
                    // Example: a buy of 3 lots with stop 100 and limit 101 adds 3 to OwnBid,
                    // BidRealTouch and BidStopLimit on row 100; with limit 0 it adds to BidStop
                    // instead.
                    if (stopPrice != 0)
                    {
                        AddLots(row, side + "RealTouch", left);
                        if (lib.ConvertSafe<double>(drv["price"]) != 0)
                            AddLots(row, side + "StopLimit", left);
                        else
                            AddLots(row, side + "Stop", left);
                    }
                    if (status == "部份成交")
                        AddLots(row, side + "PartialSz", left);
                }
                // Row 0 holds each side's total of working lots, clamped to the ushort range like
                // every lot column.
                DtOwnBidAsk.Rows[0]["OwnBid"] = (ushort)Math.Min(totalOwnBid, ushort.MaxValue);
                DtOwnBidAsk.Rows[0]["OwnAsk"] = (ushort)Math.Min(totalOwnAsk, ushort.MaxValue);

                // 委託上限: a newly accepted order that takes its side past the limit has the
                // excess resting lots cancelled.
                if (wizardSetting.OrderLimitRun && report != null && report.RowState != DataRowState.Deleted
                    && report.RowState != DataRowState.Detached && report["status"].ToString() == "委託" && IsOwnAccount(report))
                {
                    // Example: a limit of 10 with 12 working buy lots calls CheckOrderLimit("B").
                    // Only a live report of an own order in status 委託 can trigger this, never a
                    // full recount with null.
                    if (report["bs"].ToString() == "B" && totalOwnBid > wizardSetting.OrderLimitLot) CheckOrderLimit("B");
                    if (report["bs"].ToString() == "S" && totalOwnAsk > wizardSetting.OrderLimitLot) CheckOrderLimit("S");
                }
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("BRIVATIX7205 Order_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine(""); Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Adds lots to a ushort column and stops at 65535 instead of wrapping.
        /// </summary>
        private static void AddLots(DataRow row, string column, int lots)
        {
            row[column] = (ushort)Math.Min(lib.ConvertSafe<int>(row[column]) + lots, ushort.MaxValue);
        }

        /// <summary>A fill: synchronised orders, take-profit, trade counts and the cross-month position.</summary>
        internal void Trade_ItemChanged(DataRow DrTrade)
        {
            try
            {
                if (this.IsDisposed || Packet == null || DrTrade == null)
                    return;
                string sym = DrTrade["Sym"].ToString();
                // Any side other than "B", in either case, counts as a sell.
                YOrder.SideEnum side = DrTrade["bs"].ToString().ToUpper() == "B" ? YOrder.SideEnum.買 : YOrder.SideEnum.賣;

                // 同步下單: a fill in the followed symbol sends this bar's order.
                if (syncharonizeSetting.SyncharonizeRun && syncharonizeSetting.SyncharonizePacket.Symbol == sym && IsOwnAccount(DrTrade))
                    SynchronizeOrderMode(side);

                // The rest of the handler acts only on the bar's own symbol and account.
                if (sym != Packet.Symbol || !IsOwnAccount(DrTrade))
                    return;

                // A fill of zero lots skips take-profit.
                ushort sz = lib.ConvertSafe<ushort>(DrTrade["trade_qty"]);
                if (wizardSetting.IsRunStopProfit && sz > 0)
                    RunStopProfit(DrTrade, sz);
                oldPos = lib.ConvertSafe<int>(lblPosition.Text);

                // Fills are added one at a time here; LoadTradeCount rebuilds the full count when
                // the account changes.
                if (顯示買成賣成)
                    AddTradeCount(DrTrade);
                if (isCrossFutures)
                    CalaCorssOI();
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("BRIVATIX7205 Trade_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine(""); Global.swLog.Flush();
            }
        }

        /// <summary>A refused order: the own-order columns are recounted.</summary>
        private void FailOrder_ItemChanged(object iptDataRow)
        {
            // A null or non-row argument still leads to a full recount; only a row for another
            // symbol is ignored.
            DataRow dr = iptDataRow as DataRow;
            if (dr != null && Packet != null && dr["Sym"].ToString() != Packet.Symbol)
                return;
            Order_ItemChanged(null);
        }

        /// <summary>
        /// A position change of symbol iptSym: the position label and colours, the average-price
        /// mark, and the touch (觸價) triggers that follow the position.
        /// </summary>
        public void OIReport_ItemChanged(object iptSym)
        {
            try
            {
                if (this.IsDisposed || Packet == null || DvOIReport == null || iptSym == null || iptSym.ToString() != Packet.Symbol)
                    return;

                int pos = 0;
                double avg = 0;
                // The net position is buy lots minus sell lots, e.g. 3 bought and 1 sold gives 2;
                // avg ends up as the last row's value of the column named by Avg2.
                foreach (DataRowView drv in DvOIReport)
                {
                    int lots = lib.ConvertSafe<int>(drv["Lots"]);
                    if (drv["BS"].ToString() == "B") pos += lots;
                    else if (drv["BS"].ToString() == "S") pos -= lots;
                    avg = lib.ConvertSafe<double>(drv[Avg2]);
                }

                // For cross-month futures CalaCorssOI works out the shown position instead of
                // ShowPosition.
                if (isCrossFutures)
                    CalaCorssOI();
                else
                    ShowPosition(pos);

                MarkAveragePrice(pos, avg);

                // intPosition keeps the previous net position; the trigger logic in
                // PositionChanged runs only when the net position changes.
                int before = intPosition;
                oldPostion = before;
                intPosition = pos;
                if (pos != before)
                    PositionChanged(before, pos, avg);
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("BRIVATIX7205 OIReport_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine(""); Global.swLog.Flush();
            }
        }

        private void ShowPosition(int pos)
        {
            lblPosition.Text = pos.ToString();
            if (wizardSetting.OnlyClickRun && wizardSetting.OnlyClick != null)
            {
                wizardSetting.OnlyClick.SetPosition(pos);
                wizardSetting.OnlyClick.SetAvgPrice();
                wizardSetting.OnlyClick.SetTotalProfit();
                wizardSetting.OnlyClick.SetOIProfit();
            }
            // Long shows red, short shows green, and flat shows black on a fixed panel tint.
            if (pos > 0)
            {
                lblPosition.ForeColor = Color.Red;
                if (ColorSetting.Instance.ColorBF != Color.Black)
                    panel1.BackColor = ColorSetting.Instance.ColorBF;
            }
            else if (pos < 0)
            {
                lblPosition.ForeColor = Color.Green;
                if (ColorSetting.Instance.ColorBF != Color.Black)
                    panel1.BackColor = ColorSetting.Instance.ColorSF;
            }
            else
            {
                lblPosition.ForeColor = Color.Black;
                panel1.BackColor = Color.FromArgb(255, 255, 230);
            }
        }

        /// <summary>
        /// Moves the average-price mark: both average bits are cleared on every row, then the
        /// side's bit is set on the row nearest the average.
        /// </summary>
        private void MarkAveragePrice(int pos, double avg)
        {
            // Only the two average bits are cleared; the last-trade bit and any other bits stay.
            foreach (DataRow dr in DtOwnBidAsk.Select("PriceMark > 0"))
            {
                ushort mark = (ushort)dr["PriceMark"];
                if ((mark & (MarkBuyAvg | MarkSellAvg)) > 0)
                    dr["PriceMark"] = (ushort)(mark & ~(MarkBuyAvg | MarkSellAvg));
            }
            // No mark is drawn when the option is off, the position is flat or there is no
            // average.
            if (!AvgMark || pos == 0 || avg == 0)
                return;
            // The average is rounded through the symbol's price format so it can match a ladder
            // price; with a format without decimals, 17523.6 becomes 17524.
            double shown = lib.ConvertSafe<double>(avg.ToString(lib.PriceFormat(Packet)));
            int idx = DtOwnBidAsk.DefaultView.Find(shown);
            if (idx < 0)
                idx = DtOwnBidAsk.DefaultView.Find(GetClosetPrice(avg, pos > 0 ? YOrder.SideEnum.買 : YOrder.SideEnum.賣));
            if (idx < 0)
                return;
            DataRowView drv = DtOwnBidAsk.DefaultView[idx];
            drv["PriceMark"] = (ushort)((ushort)drv["PriceMark"] | (pos > 0 ? MarkBuyAvg : MarkSellAvg));
        }

        /// <summary>
        /// Keeps the touch list in step with the position: auto mode recomputes the stop from the
        /// average; otherwise closed lots leave their automatic triggers, a reversal drops them,
        /// and with 移動停損 the added lots get an automatic trigger. A flat position restores the
        /// quantity box (平倉後口數回復) and may clear triggers and orders.
        /// </summary>
        private void PositionChanged(int before, int pos, double avg)
        {
            // All touch handling below runs only while the touch wizard is on; the flat-position
            // steps after it run regardless.
            if (wizardSetting.TouchRun)
            {
                if (wizardSetting.Touch_Move && wizardSetting.Touch_AutoMode == "A")
                {
                    GetAutoStopPrice();
                }
                else
                {
                    // Example: from 2 long to 1 short is a reversal; the automatic triggers on
                    // both lists are dropped and the touch lot count is reset.
                    bool reversed = (before > 0 && pos < 0) || (before < 0 && pos > 0);
                    if (reversed)
                    {
                        ReverseOI(buyList);
                        ReverseOI(sellList);
                        touchOIlot = 0;
                    }
                    else if (Math.Abs(pos) < Math.Abs(before))
                    {
                        // A smaller position on the same side is a partial or full exit; the side
                        // is taken from the position before the change.
                        if (before > 0) ExitLong(); else ExitShort();
                    }

                    if (wizardSetting.Touch_Move && (reversed || Math.Abs(pos) > Math.Abs(before)))
                    {
                        xx在倉均價 = lib.ConvertSafe<double>(avg.ToString(lib.PriceFormat(Packet)));
                        // The new lots are the whole new position after a reversal, else the
                        // change: from 1 to 3 long gives 2, from 2 long to 1 short gives -1.
                        xx在倉部位 = reversed ? pos : pos - before;
                        MixedAutoStopOrder();
                        if (xx在倉部位 > 0) sellPosCount++; else buyPosCount++;
                    }
                    RecalculateOrder();
                }
            }

            // Runs only on the change to flat from a non-zero position, not on repeated zero
            // reports.
            if (pos == 0 && before != 0)
            {
                if (isOffestReLot && txtQty != null)
                    txtQty.Text = OffestReLot.ToString();
                if (wizardSetting.Is_TouchClear)
                    ClearTouchPrice();
                // Working orders are removed only for a real picked account, passing int.MaxValue
                // as the lot count for each side.
                if (wizardSetting.Is_OrderClear && !isManualOrder && UcGroupAccount != null && UcGroupAccount.combo_Actno.SelectedIndex >= 0)
                {
                    DelOrder("B", int.MaxValue);
                    DelOrder("S", int.MaxValue);
                }
            }
        }

        #endregion
    }
}
