/*
 * Prepares a trading control when it loads: it reads display and close-out settings, builds a
 * price-keyed order-book table and empty filtered views, and then hooks order, trade, failure and
 * query events. In one mode, wrapper methods and a background loop that drains queued quotes hand
 * those events and quotes to the UI thread through delegate fields. In the other mode the handlers
 * are subscribed directly, and optional quote and order-book filter threads are started. The
 * wrappers and the loop call delegate fields that only the load handler assigns, so it must finish
 * before they are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using Newtonsoft.Json.Linq;
using System.Windows.Forms.DataVisualization.Charting;

using FIXOMS;

namespace BRIVATIX
{
    public partial class MiniTradePlus : UserControl
    {
        private void MiniTradePlus_Load(object sender, EventArgs e)
        {
            #region 設計工具上不執行

            // The Visual Studio designer also raises Load, so setup stops here to keep it from
            // starting threads or reading global settings there.
            if (this.DesignMode)
            {
                return;
            }

            #endregion
            // A non-null DvBestOrder means setup has already run; returning keeps a second Load
            // from subscribing handlers twice and starting duplicate threads.
            if (DvBestOrder != null)
            {
                return;
            }

            wizardSetting = new WizardSetting();
            wizardSetting.frm = this;

            legalInfoSetting.frm = this;

            // Picks the average-price column name: "AVGPrice2" when this setting is true,
            // otherwise the default "AVGPrice".
            if (Global.MainFrmSettig.GetSettingItem<bool>("海龜均價", false))
            {
                Avg2 = "AVGPrice2";
            }
            else
            {
                Avg2 = "AVGPrice";
            }

            AvgMark = Global.MainFrmSettig.GetSettingItem<bool>("均價標記", true);

            CustMark = Global.MainFrmSettig.GetSettingItem<bool>("自訂標記", true);

            HLMark = Global.MainFrmSettig.GetSettingItem<bool>("最高低標記", true);

            TenMark = Global.MainFrmSettig.GetSettingItem<bool>("每十個tick標記", false);

            // Tick interval for marks, default 10, read alongside the on/off flag above, which
            // defaults to false.
            TenMarkNumber = Global.MainFrmSettig.GetSettingItem<int>("每幾個tick標記", 10);

            MoveColor = Global.MainFrmSettig.GetSettingItem<bool>("價移變色", false);

            filter最快顯示報價速度 = Global.MainFrmSettig.GetSettingItem<int>("報價過瀘L1最快顯示", 50);

            // Read as a pair: a flag, default false, and a lot count, default 1.
            isOffestReLot = Global.MainFrmSettig.GetSettingItem<bool>("平倉後口數回復", false);

            OffestReLot = Global.MainFrmSettig.GetSettingItem<int>("平倉後口數回復口數", 1);

            // Keyed by price as a double, so a lookup only hits on an exactly equal price value.
            buyList = new Dictionary<double, StopOrderInfo>();
            sellList = new Dictionary<double, StopOrderInfo>();

            // Each price maps to its own queue, so several cloud orders at one price keep their
            // insertion order.
            buyCloudList = new Dictionary<double, Queue<CloudOrderInfo>>();
            orderCloudList = new Queue<CloudOrderInfo>();
            sellCloudList = new Dictionary<double, Queue<CloudOrderInfo>>();
            deleteCloudList = new Queue<CloudOrderInfo>();

            #region BestBidAsk

            //委託簿
            DtOwnBidAsk = new DataTable("OwnBidAsk");
            // The quantity columns are UInt16, so only whole values from 0 to 65535 can be stored
            // in them.
            DtOwnBidAsk.Columns.Add("Bid", typeof(UInt16));        //買
            DtOwnBidAsk.Columns.Add("BidStopLimit", typeof(UInt16));//觸止
            DtOwnBidAsk.Columns.Add("BidStop", typeof(UInt16));    //觸價
            DtOwnBidAsk.Columns.Add("OwnBid", typeof(UInt16));     //自買
            DtOwnBidAsk.Columns.Add("BidSz", typeof(UInt16));      //買組
            DtOwnBidAsk.Columns.Add("BidPartialSz", typeof(UInt16));//部買
            DtOwnBidAsk.Columns.Add("PriceMark", typeof(UInt16));  //價標
            DtOwnBidAsk.Columns.Add("Price", Type.GetType("System.Double"));
            DtOwnBidAsk.Columns.Add("AskPartialSz", typeof(UInt16));//部賣
            DtOwnBidAsk.Columns.Add("AskSz", typeof(UInt16));      //賣組
            DtOwnBidAsk.Columns.Add("OwnAsk", typeof(UInt16));     //自賣
            DtOwnBidAsk.Columns.Add("AskStop", typeof(UInt16));    //觸價
            DtOwnBidAsk.Columns.Add("AskStopLimit", typeof(UInt16));//觸止
            DtOwnBidAsk.Columns.Add("Ask", typeof(UInt16));        //賣

            DtOwnBidAsk.Columns.Add("BidSetting", typeof(UInt16));//預設下單買碼
            DtOwnBidAsk.Columns.Add("AskSetting", typeof(UInt16));//預設下單賣碼

            DtOwnBidAsk.Columns.Add("BidTouch", typeof(UInt16));//觸損
            DtOwnBidAsk.Columns.Add("AskTouch", typeof(UInt16));//觸損

            DtOwnBidAsk.Columns.Add("BidRealTouch", typeof(UInt16));//預設下單買碼
            DtOwnBidAsk.Columns.Add("AskRealTouch", typeof(UInt16));//預設下單賣碼

            DtOwnBidAsk.Columns.Add("BidCloudTouch", typeof(UInt16)); //雲端預設下單買碼
            DtOwnBidAsk.Columns.Add("AskCloudTouch", typeof(UInt16)); //雲端預設下單賣碼

            // Unlike the other count columns, the running trade totals are Double, so they are not
            // capped at 65535.
            DtOwnBidAsk.Columns.Add("BidTrdCnt", typeof(Double)); //成交累計
            DtOwnBidAsk.Columns.Add("AskTrdCnt", typeof(Double)); //成交累計

            // Price is the key, so there is exactly one row per price, rows can be found by price,
            // and adding a second row with the same price throws.
            DtOwnBidAsk.PrimaryKey = new DataColumn[] { DtOwnBidAsk.Columns["Price"] };
            // Sorts the default view highest price first, e.g. 101, 100, 99, so asks sit above
            // bids.
            DtOwnBidAsk.DefaultView.Sort = "Price desc";
            #endregion

            #region BestOrder
            // The filter "1=2" is never true, so all three views start empty until their RowFilter
            // is replaced; only the sort orders are fixed here.
            DvBestOrder = new DataView(Global.DsBestOrder.Tables["BestOrder"], "1=2", "TickNo asc", DataViewRowState.CurrentRows);
            DvOrder = new DataView(Global.OrderTable, "1=2", "Price asc", DataViewRowState.CurrentRows);
            DvOIReport = new DataView(Global.OIReport, "1=2", "", DataViewRowState.CurrentRows);
            #endregion

            ShowBest();

            // Threaded mode: events arrive on worker threads and the _MT wrappers forward them to
            // the UI thread through the delegate fields set below.
            if (Global.isMini開啟用獨立Thread)
            {
                //註冊委託資訊
                ThreadCallBack.GotOrder_7205 += Order_ItemChanged_MT;
                //註冊成交資訊
                OIReport.GotTrade_7205 += Trade_ItemChanged_MT;
                //註冊失敗訊息
                ThreadCallBack.GotFailOrder_7205 += FailOrder_ItemChanged_MT;
                //註冊查詢台訊息
                OIReport.GotOIReport_7205 += OIReport_ItemChanged_MT;

                QuoteItemChanged = Quote_ItemChanged;
                BestBidAskItemChanged = BestBidAsk_ItemChanged;
                OrderItemChanged = Order_ItemChanged;
                TradeItemChanged = Trade_ItemChanged;
                FailOrderItemChanged = FailOrder_ItemChanged;
                OIReportItemChanged = OIReport_ItemChanged;

                // On dispose the stop flag is set before the event is signalled, so the waiting
                // loop wakes, sees the flag and exits instead of waiting again.
                l1Reset = new AutoResetEvent(false);
                this.Disposed += (s, a) => { l1Stopped = true; l1Reset.Set(); };
                l1Thread = new Thread(new ThreadStart(ItemDequeueL1));
                // A background thread does not keep the process alive after the UI closes.
                l1Thread.IsBackground = true;
                l1Thread.Priority = ThreadPriority.Highest;
                l1Thread.Start();
            }
            else
            {
                //註冊委託資訊
                ThreadCallBack.GotOrder_7205 += Order_ItemChanged;
                //註冊成交資訊
                OIReport.GotTrade_7205 += Trade_ItemChanged;
                //註冊失敗訊息
                ThreadCallBack.GotFailOrder_7205 += FailOrder_ItemChanged;
                //註冊查詢台訊息
                OIReport.GotOIReport_7205 += OIReport_ItemChanged;

                // Whether this trader's key is listed on the server decides forced quote
                // filtering, which takes precedence over the L1 filter setting through the else-if
                // below.
                if (ByServer.IsExist("lib", "強制過濾帳號", Global.Trader.Key))
                {
                    isMini強制開啟報價過瀘 = true;
                }
                else
                {
                    isMini強制開啟報價過瀘 = false;
                }

                if (isMini強制開啟報價過瀘)
                {
                    //註冊報價資訊
                    Quote_UIRefresh = Quote_ItemChanged_UIRefresh;
                    Quote_Reset = new AutoResetEvent(false);
                    // The forced-filter variant starts its checker thread without a reset event,
                    // unlike the L1 branch.
                    Quote_Thread = new Thread(new ThreadStart(Quote_ItemChanged_QueuePop2022));
                    Quote_Thread.Priority = ThreadPriority.Highest;
                    Quote_Thread.Start();

                    Quote_CheckLastFilterItemThread = new Thread(new ThreadStart(Quote_CheckLastFilterItem2022));
                    Quote_CheckLastFilterItemThread.Priority = ThreadPriority.Normal;
                    Quote_CheckLastFilterItemThread.Start();
                }
                else if (Global.isMini開啟報價過瀘L1)
                {
                    //註冊報價資訊
                    Quote_UIRefresh = Quote_ItemChanged_UIRefresh;
                    Quote_Reset = new AutoResetEvent(false);
                    Quote_Thread = new Thread(new ThreadStart(Quote_ItemChanged_QueuePop));
                    Quote_Thread.Priority = ThreadPriority.Highest;
                    Quote_Thread.Start();

                    Quote_CheckLastFilterItemReset = new AutoResetEvent(false);
                    Quote_CheckLastFilterItemThread = new Thread(new ThreadStart(Quote_CheckLastFilterItem));
                    Quote_CheckLastFilterItemThread.Priority = ThreadPriority.Normal;
                    Quote_CheckLastFilterItemThread.Start();
                }

                // The L2 order-book filter is checked on its own, so it can run together with
                // either quote-filter branch or with neither.
                if (Global.isMini開啟報價過瀘L2)
                {
                    //註冊委託簿變動事件
                    BestBidAsk_CallChanged = BestBidAsk_ItemChanged_UIRefresh;
                    BestBidAsk_Reset = new AutoResetEvent(false);
                    BestBidAsk_Thread = new Thread(new ThreadStart(BestBidAsk_ItemChanged_Dequeue));
                    BestBidAsk_Thread.Priority = ThreadPriority.Highest;
                    BestBidAsk_Thread.Start();
                }
            }

            // Calls the resize handler once with null arguments to lay the control out after
            // setup.
            MiniTradePlus_Resize(null, null);
        }

        /// <summary>
        /// 檢查上午盤是否收盤, 收盤的話，就關閉此報價
        /// </summary>
        public void mm檢查上午盤是否收盤()
        {
            // If no Packet has been assigned yet, the call does nothing.
            if (Packet == null)
            {
                return;
            }

            Packet.mm上午盤_是否收盤();
        }

        #region L1 事件

        /// <summary>
        /// Volatile so the loop thread sees the flag set by the Disposed handler on the UI thread.
        /// </summary>
        private volatile bool l1Stopped;

        private void ItemDequeueL1()
        {
            while (!l1Stopped)
            {
                // Items are drained while any remain; the loop blocks on l1Reset only when the
                // queue is empty, so new items are processed only after that event is signalled.
                if (l1Queue.Count > 0)
                {
                    #region SKQuoteLib_EventHandler

                    try
                    {
                        // item and lastTime are fields, so they carry the last popped quote and
                        // its time into the stale check below.
                        item = (YesClntSymL1)l1Queue.Pop();
                        lastTime = item.Time.ConvertSafe<int>();
                        // Items are dropped if the control is gone, has no window handle yet, or
                        // quotes a symbol other than Packet's; the threaded quote handler is then
                        // removed from that symbol's subscription.
                        if (this.IsDisposed || !this.IsHandleCreated || item.Sym.Sym != Packet.Symbol)
                        {
                            if (ThreadCallBack.dictGotQuote_7205.ContainsKey(item.Sym.Sym))
                            {
                                ThreadCallBack.dictGotQuote_7205[item.Sym.Sym] -= Quote_ItemChanged_MT;
                            }

                            // Goes straight back to the queue without waiting, so the remaining
                            // items are still drained.
                            continue;
                        }

                        // BeginInvoke posts the update without waiting, so this loop is not held
                        // up by UI work.
                        this.BeginInvoke(QuoteItemChanged, item);
                        if (l1Queue.Count>0)
                        {
                            // If the next queued quote is older than the one just posted, the
                            // whole queue is discarded; e.g. lastTime 93001 and a next item at
                            // 92959 clears it.
                            if(((YesClntSymL1)l1Queue.Peek()).Time.ConvertSafe<int>()<lastTime)
                            {
                                l1Queue.Clear();
                            }
                        }
                        
                    }
                    catch
                    {
                        // Any exception is only logged, and the loop carries on with the next
                        // item.
                        Logger.TraceLog("72052 Stock Error");
                    }
                    #endregion

                    continue;
                }

                //等下一次觸發了才有反應
                l1Reset.WaitOne();
            }
        }

        #endregion
        #region Mini Trade 事件

        /// <summary>
        /// Invoke blocks the calling thread until the UI handler returns; events that arrive before
        /// the window handle exists are dropped.
        /// </summary>
        private void Order_ItemChanged_MT(object obj)
        {
            if (this.IsHandleCreated)
            {
                this.Invoke(OrderItemChanged, obj);
            }
        }

        internal void Trade_ItemChanged_MT(DataRow obj)
        {
            if (this.IsHandleCreated)
            {
                this.Invoke(TradeItemChanged, obj);
            }
        }

        private void FailOrder_ItemChanged_MT(object obj)
        {
            if (this.IsHandleCreated)
            {
                this.Invoke(FailOrderItemChanged, obj);
            }
        }

        internal void OIReport_ItemChanged_MT(object obj)
        {
            if (this.IsHandleCreated)
            {
                this.Invoke(OIReportItemChanged, obj);
            }
        }

        #endregion
    }
}
