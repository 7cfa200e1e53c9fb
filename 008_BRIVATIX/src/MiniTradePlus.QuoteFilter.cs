/*
 * Processes level-1 quote updates for the symbol shown in this mini trading control, and marks the
 * price ladder. An update for another symbol, or one that arrives after disposal, unsubscribes the
 * handler; otherwise the latest price is read from the cached row of the shared "Quote" table.
 * That price is then passed in a fixed order to each automatic feature whose wizardSetting flag is
 * on: center order, high/low moving stop loss, touch/moving stop, anti-clearance stop, then
 * one-click stop-profit/stop-loss and touch-price orders. The high/low marker methods keep the
 * day's extremes and their ladder indexes in fields, so each call moves a mark bit from the old
 * row to the new one. A separate method sets a mark bit on every TenMarkNumber-th ladder row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BRIVATIX.Lib;
using BRIVATIX.Order;
using System.Diagnostics;


namespace BRIVATIX
{
    ///<summary>迷你報價選單介面</summary>
    public partial class MiniTradePlus : UserControl
    {
        /// <summary>
        /// 價量報價事件
        /// </summary>
        /// <param name="objItem"></param>
        private void filter_Quote_ItemChanged(object objItem)
        {
            // The whole handler runs inside one try. Any exception is written with its stack trace
            // to Global.swLog and the update is dropped. Any feature after the failing step is
            // skipped for this tick only.
            try
            {
                // The payload must be a YesClntSymL1. Any other type throws InvalidCastException
                // here, which the outer catch logs.
                YesClntSymL1 data = (YesClntSymL1)objItem;

                // A disposed control, or an update for a symbol other than Packet.Symbol, detaches
                // this control instead of processing. The key used is the incoming symbol, not
                // Packet.Symbol. The flag picks between Quote_ItemChanged_MT and
                // Quote_ItemChanged, so it must match the delegate that was added for that key, or
                // the -= removes nothing.
                if (
                    (this.IsDisposed) ||
                    (data.Sym.Sym != this.Packet.Symbol))
                {
                    // ContainsKey guards the indexer, which would throw KeyNotFoundException for
                    // an unregistered symbol.
                    if (ThreadCallBack.dictGotQuote_7205.ContainsKey(data.Sym.Sym))
                    {
                        if (Global.isMini開啟用獨立Thread)
                        {
                            ThreadCallBack.dictGotQuote_7205[data.Sym.Sym] -= Quote_ItemChanged_MT;
                        }
                        else
                        {
                            ThreadCallBack.dictGotQuote_7205[data.Sym.Sym] -= Quote_ItemChanged;
                        }
                    }

                    return;
                }

                // With three or fewer rows, the ladder is rebuilt by DtOwnBidAskNewRow before any
                // price is looked up in it. A ladder this small would make the DefaultView.Find
                // calls below return -1.
                if (DtOwnBidAsk.Rows.Count <= 3)
                {
                    this.DtOwnBidAskNewRow();
                }


                //**** 即時報價 ****
                if ((data.Mask & (int)YesClntSymMask.YSCM_PRICE) > 0 || (Global.PersonalSetting.DomesticSz && (data.Mask & (int)YesClntSymMask.YSCM_CHANGE) > 0))//內盤只有計算漲跌價跟報價
                {
                    //輸入最初的資料
                    if (this.rowQuote == null)
                    {
                        // The quote row is looked up by primary key once and then cached in
                        // rowQuote, so later ticks read the same DataRow without a search.
                        // Rows.Find needs the Quote table to have a primary key.
                        this.rowQuote = Global.Ds.Tables["Quote"].Rows.Find(this.Packet.Symbol);
                    }
                    // If no row matches, the handler returns and rowQuote stays null, so the
                    // lookup is tried again on the next update.
                    if (this.rowQuote == null)
                    {
                        //不可能會找不到的，但是以防萬一，要是找不到，就告吧
                        return;
                    }

                    //有可能報價為0的情況，則會以參考價來填入
                    this.最新報價 = ((double)this.rowQuote["Price"] != 0) ? (double)this.rowQuote["Price"] : (double)this.rowQuote["ReferencePrice"];


                    //判斷累積成交量

                    if (this.顯示累積成交量)
                    {
                        // The cast assumes CumVolume holds an int. A DBNull there throws
                        // InvalidCastException, which the outer catch logs.
                        this.累積成交量 = ((int)this.rowQuote["CumVolume"] != 0) ? (int)this.rowQuote["CumVolume"] : 0;
                    }


                    //判斷是否有顏色移動
                    if (this.MoveColor)
                    {
                        // A 前次報價 of 0 means no earlier price has been seen, so the first tick sets
                        // no direction. Example: 前次報價 100 and 最新報價 101 give '+', and 100 then 99
                        // give '-'. An unchanged price leaves 報價移動 as it was.
                        if ((this.前次報價 != 0) && (this.前次報價 != this.最新報價))
                        {
                            if (this.最新報價 > this.前次報價) this.報價移動 = '+';
                            else if (this.最新報價 < this.前次報價) this.報價移動 = '-';
                        }

                        // The previous price is stored only while MoveColor is on. Turning
                        // MoveColor on later compares against a stale value.
                        this.前次報價 = this.最新報價;
                    }

                    // DefaultView.Find searches on the view's sort key, so this gives the ladder
                    // row index holding the latest price. It is -1 when that price is outside the
                    // ladder.
                    this.idxMarketPrice = DtOwnBidAsk.DefaultView.Find(this.最新報價);

                    if (wizardSetting.IsRunCenterOrder)
                    {
                        // Exceptions from CenterOrder are swallowed so that the stop-loss, touch,
                        // clearance and one-click features below still get this tick.
                        try
                        {
                            wizardSetting.CenterOrder.Quote_ItemChanged(this.最新報價);
                        }
                        catch
                        {
                        }
                    }

                    //最高最低價移停損Start
                    if (wizardSetting.IsRunMPriceStopLoss)
                    {
                        // A failure in the high/low stop-loss block is swallowed for the same
                        // reason: later features must still run.
                        try
                        {
                            // A zero latest price (zero Price and zero ReferencePrice) skips the
                            // whole high/low stop-loss update.
                            if (最新報價 != 0)//最新價Maxvalue是掛牌基準價
                            {
                                //最高價更新
                                if (((int)data.Mask & (int)YesClntSymMask.YSCM_HIS_HIGH_PRC) > 0 && rowQuote != null)
                                {
                                    // The feed's raw high is divided by PriceUnit to get the
                                    // display price. Example: HighPrc 1805000 with PriceUnit 100
                                    // stores 18050. A missing or non-positive PriceUnit leaves
                                    // HighestPrice as it was.
                                    if (rowQuote["PriceUnit"] != DBNull.Value && (double)rowQuote["PriceUnit"] > 0)
                                    {
                                        rowQuote["HighestPrice"] = data.HighPrc / (double)rowQuote["PriceUnit"];
                                    }

                                    // A zero HighestPrice is passed on as Double.MinValue, meaning
                                    // "no high known".
                                    wizardSetting.MPSL_當日最高價 = ((double)rowQuote["HighestPrice"] != 0) ? (double)rowQuote["HighestPrice"] : System.Double.MinValue;
                                    Logger.TraceLog(string.Format("[MPSL]最高價更新紀錄 {0} 高:{1} 低:{2}", Packet.Symbol, wizardSetting.MPSL_當日最高價, wizardSetting.MPSL_當日最低價));
                                }

                                //最低價更新
                                if (((int)data.Mask & (int)YesClntSymMask.YSCM_HIS_LOW_PRC) > 0 && rowQuote != null)
                                {
                                    if (rowQuote["PriceUnit"] != DBNull.Value && (double)rowQuote["PriceUnit"] > 0)
                                    {
                                        rowQuote["LowestPrice"] = data.LowPrc / (double)rowQuote["PriceUnit"];
                                    }
                                    // A zero LowestPrice is likewise passed on as Double.MinValue.
                                    wizardSetting.MPSL_當日最低價 = ((double)rowQuote["LowestPrice"] != 0) ? (double)rowQuote["LowestPrice"] : System.Double.MinValue;
                                    Logger.TraceLog(string.Format("[MPSL]最低價更新紀錄 {0} 高:{1} 低:{2}", Packet.Symbol, wizardSetting.MPSL_當日最高價, wizardSetting.MPSL_當日最低價));
                                }

                                // MPStopLoss gets the price only after both extremes are updated,
                                // so it sees this tick's high and low.
                                wizardSetting.MPStopLoss.Quote_ItemChanged(最新報價);
                            }
                        }
                        catch
                        {
                        }
                    }
                    //最高最低價移停損End
                    //回到最新報價，填寫移動停損
                    if (wizardSetting.TouchRun && (data.Mask & (int)YesClntSymMask.YSCM_PRICE) > 0)
                    {
                        // UpdatePrice and the moving-stop recalculation need the price bit itself.
                        // A change-only domestic update (DomesticSz) enters the outer block but
                        // skips this one.
                        UpdatePrice();

                        //移停損移動
                        if (wizardSetting.Touch_Move)
                        {

                            // Only the exact string "A" selects the automatic recalculation. Any
                            // other value, null included, uses RecalculateMoveStopOrder.
                            if (wizardSetting.Touch_AutoMode == "A")
                            {
                                this.RecalculateAutoStopOrder();
                            }
                            else
                            {
                                this.RecalculateMoveStopOrder();
                            }

                        }
                    }

                    //防洗倉Start   mm因為最後成交才能判斷是否成交，故因呼叫此程式在取在倉.
                    if (wizardSetting.ClearanceRun)
                    {

                        // Position size and average price are refreshed on every tick before the
                        // checks, so xx在倉部位 and xx在倉均價 reflect the latest fills.
                        mm取得在倉均價和部位();

                        // A flat position clears IsSendStopOrder, so the next position that opens
                        // can trigger one new protective order.
                        if (xx在倉部位 == 0)
                        {
                            wizardSetting.IsSendStopOrder = false;
                        }
                        else if (wizardSetting.IsSendStopOrder == false)//不知道為什麼防止多次送防洗倉的選項與在倉部為不為0分割，故另外在加另一項
                        {
                            // Long case example: position 2, average 100, LowPrice 98, latest 97.
                            // Then 100 > 97, 98 > 97 and 100 >= 98 all hold, so 2 lots are sold.
                            // IsSendStopOrder then blocks repeats until the position is flat
                            // again.
                            if (xx在倉部位 > 0 && xx在倉均價 > 最新報價 && wizardSetting.LowPrice > 最新報價 && xx在倉均價 >= wizardSetting.LowPrice)
                            {
                                // Convert.ToUInt16 throws OverflowException for more than 65535
                                // lots. The outer catch logs it and no order is sent.
                                SendOrder(YOrder.SideEnum.賣, lib.GetQuotePrice("-10", Packet.Symbol), Convert.ToUInt16(Math.Abs(xx在倉部位)));
                                wizardSetting.IsSendStopOrder = true;
                            }
                            else if (xx在倉部位 < 0 && xx在倉均價 < 最新報價 && wizardSetting.HighPrice < 最新報價 && xx在倉均價 <= wizardSetting.HighPrice)
                            {
                                // Short case example: position -3, average 100, HighPrice 102,
                                // latest 103. Then 100 < 103, 102 < 103 and 100 <= 102 all hold,
                                // so 3 lots are bought at the "+10" quote price.
                                SendOrder(YOrder.SideEnum.買, lib.GetQuotePrice("+10", Packet.Symbol), Convert.ToUInt16(Math.Abs(xx在倉部位)));
                                wizardSetting.IsSendStopOrder = true;
                            }
                        }
                    }

                    #region ONLYCLICK
                    //單一出場停損停利
                    if (wizardSetting.OnlyClickRun)
                    {
                        // SetOIProfit runs before the scan so that the click entries are refreshed
                        // first.
                        wizardSetting.OnlyClick.SetOIProfit();

                        Dictionary<string, ClickClick.ClickClass> tmp_clickdic = null;

                        lock (wizardSetting.OnlyClick.dic_Click)
                        {
                            // The dictionary is copied under lock so the scan can run without
                            // holding it. The copied values are the same ClickClass objects,
                            // because assigning fields through the indexer below requires a
                            // reference type. Those field writes therefore change the shared
                            // entries.
                            tmp_clickdic = new Dictionary<string, ClickClick.ClickClass>(wizardSetting.OnlyClick.dic_Click);
                        }

                        if (tmp_clickdic.Count > 0)
                        {
                            List<string> list_符合的單號查詢清單 = new List<string>();
                            foreach (KeyValuePair<string, ClickClick.ClickClass> item in tmp_clickdic)
                            {
                                // An entry is a candidate only if it has at least one profit or
                                // loss tick, has not been marked finished (CusIsStopProfitLoss),
                                // and is not disabled.
                                if ((item.Value.CusProfitTick >= 1 || item.Value.CusLossTick >= 1))
                                {
                                    if (item.Value.CusIsStopProfitLoss == false && !item.Value.CusIsDisableFunction)
                                    {
                                        list_符合的單號查詢清單.Add(item.Key);
                                    }
                                }
                            }


                            if (list_符合的單號查詢清單.Count > 0)
                            {
                                string symbol = Packet.Symbol;
                                // This selects filled or partly filled orders for this symbol
                                // whose network_id is a candidate key. Example: candidates A1 and
                                // B2 give "network_id IN ('A1','B2')".
                                DataRow[] rows_filter = Global.OrderTable.Select("Sym='" + symbol + "' AND (status='成交' OR status='部份成交') AND network_id IN ('" + string.Join("','", list_符合的單號查詢清單.ToArray()) + "') ");

                                if (rows_filter != null)
                                {
                                    foreach (DataRow row in rows_filter)
                                    {
                                        string network_id = row["network_id"].ToString();
                                        string status = row["status"].ToString();

                                        // Every selected network_id came from tmp_clickdic's keys,
                                        // so this indexer finds its entry.
                                        string Symbol = tmp_clickdic[network_id].sym;
                                        string Commodity = Packet.Commodity;
                                        char bs = Convert.ToChar(row["bs"]);

                                        // The order table's trade price is snapped by
                                        // GetClosetPrice for the entry side (B maps to buy,
                                        // anything else to sell), then stored on the shared entry.
                                        double trade_price = Convert.ToDouble(row["trade_price"]);
                                        //修正入場成交價
                                        trade_price = GetClosetPrice(trade_price, (bs == 'B') ? Order.YOrder.SideEnum.買 : Order.YOrder.SideEnum.賣);
                                        tmp_clickdic[network_id].trade_price = trade_price;

                                        double TickPrice = Formula.getTickPriceBySymbol(Symbol);
                                        int CusProfitTick = tmp_clickdic[network_id].CusProfitTick;
                                        int CusLossTick = tmp_clickdic[network_id].CusLossTick;
                                        // 已觸發停損利口數 is the number of filled lots already covered by
                                        // earlier exit orders. TradeCount minus it is the number
                                        // of new fills still unprotected.
                                        ushort tmpCount = tmp_clickdic[network_id].已觸發停損利口數;
                                        ushort OrigCount = Convert.ToUInt16(row["orig_qty"]);
                                        ushort TradeCount = Convert.ToUInt16(row["trade_qty"]);
                                        ushort ChangeCount = Convert.ToUInt16(row["change_qty"]);
                                        tmp_clickdic[network_id].委託口數 = OrigCount;
                                        tmp_clickdic[network_id].成交口數 = TradeCount;
                                        tmp_clickdic[network_id].取消口數 = ChangeCount;

                                        // An exit is built only when new fills exist. Example:
                                        // TradeCount 3 and 1 already handled give an exit order
                                        // for 2 lots.
                                        if ((TradeCount - tmpCount) != 0)
                                        {
                                            // The exit is a limit ROD futures order, placed as an
                                            // automatic new/close order on the same account and
                                            // sales ID as the group account control.
                                            YOrder yo = new YOrder();
                                            yo.UpdtFlag = YOrder.UpdtFlagEnum.新增;
                                            yo.Account = this.UcGroupAccount.Account;
                                            yo.SalesID = this.UcGroupAccount.SalesID;
                                            yo.Commodity = Commodity;
                                            yo.MaturityYearMonth = Packet.MaturityYearMonth;
                                            yo.Limit = YOrder.LimitEnum.限價;
                                            yo.TmInForce = YOrder.TmInForceEnum.ROD;
                                            yo.OrderKind = YOrder.OrderKindEnum.自動新平倉;
                                            yo.TradeKind = YOrder.TradeKindEnum.期貨;
                                            yo.Symbol = Symbol;
                                            yo.CP = 'F';

                                            if (bs == 'B')
                                            {
                                                // A long entry exits when the price reaches
                                                // stopProfit_p with profit ticks set, or falls to
                                                // stopLoss_p with loss ticks set.
                                                if ((最新報價 >= tmp_clickdic[network_id].stopProfit_p && CusProfitTick > 0) || (最新報價 <= tmp_clickdic[network_id].stopLoss_p && CusLossTick > 0))
                                                {
                                                    int 目前倉位口數 = 0;
                                                    // The current position is parsed from lblPosition's
                                                    // text. Non-numeric text skips the exit and logs
                                                    // that the position could not be read.
                                                    if (int.TryParse(this.lblPosition.Text, out 目前倉位口數))
                                                    {
                                                        // A negative displayed position means this buy is
                                                        // treated as a closing order. It is logged and not
                                                        // protected.
                                                        if (目前倉位口數 >= 0)
                                                        {
                                                            yo.Side = YOrder.SideEnum.賣;
                                                            if (最新報價 >= tmp_clickdic[network_id].stopProfit_p && CusProfitTick > 0)
                                                            {
                                                                // The limit price is derived by
                                                                // lib.GetTickPriceByHotKey from whichever trigger
                                                                // fired, with the buy side and the argument "10".
                                                                yo.Price = lib.GetTickPriceByHotKey(YOrder.SideEnum.買, tmp_clickdic[network_id].stopProfit_p.ToString(), "10", Symbol);
                                                            }
                                                            else
                                                            {
                                                                yo.Price = lib.GetTickPriceByHotKey(YOrder.SideEnum.買, tmp_clickdic[network_id].stopLoss_p.ToString(), "10", Symbol);
                                                            }
                                                            yo.OrdQty = (ushort)(TradeCount - tmpCount);

                                                            // The call order matters. A network id is obtained
                                                            // first, then the order is recorded, then sent, then
                                                            // the id is written back. ClOrdID must be set before
                                                            // OrderNewRecord and before it is used as the info
                                                            // key below.
                                                            yo.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                                            BRIVATIXOrderLib.OrderNewRecord(ref yo);
                                                            yo.SendOrder();
                                                            BRIVATIXOrderLib.WriteNetworkId();

                                                            // The entry is finished when fully traded, or when
                                                            // partly traded with orig minus changed equal to the
                                                            // lots already handled. Example: orig 5, changed 2,
                                                            // handled 3 gives 5 - 2 = 3, so the entry is marked
                                                            // done.
                                                            if (status == "成交" || (status == "部份成交" && OrigCount - ChangeCount == tmpCount))//若被關度鎖定時則會發生status為部分成交，但丟出後為0，故要判斷，因為如果改status會使判斷else錯誤
                                                            {
                                                                lock (wizardSetting.OnlyClick.dic_Click)
                                                                {
                                                                    wizardSetting.OnlyClick.dic_Click[network_id].CusIsStopProfitLoss = true;
                                                                }
                                                            }

                                                            lock (wizardSetting.OnlyClick.dic_Click)
                                                            {
                                                                // Handled lots are set to TradeCount on the shared
                                                                // dictionary, under its lock, so the next tick only
                                                                // covers fills beyond this count.
                                                                wizardSetting.OnlyClick.dic_Click[network_id].已觸發停損利口數 = TradeCount;
                                                            }

                                                            // Dictionary.Add throws on a ClOrdID that is already
                                                            // a key. That exception happens after the order was
                                                            // sent and is logged by the outer catch. The label
                                                            // appends 停利 when the price is at or above
                                                            // stopProfit_p, otherwise 停損.
                                                            wizardSetting.OnlyClick.dic_StopProfitLoss_Info.Add(yo.ClOrdID, row["order_no"] + ((最新報價 >= tmp_clickdic[network_id].stopProfit_p) ? "停利" : "停損"));
                                                            wizardSetting.OnlyClick.list_不扣停損利之單號清單.Add(yo.ClOrdID);

                                                            Logger.TraceLog("ONLYCLICK:買方停損停利，商品:" + Symbol + " 現價:" + 最新報價 + " BS:" + bs + " ACNO:" + row["acno"] + " SID:" + row["sales_id"] + " order_no:" + row["order_no"] + " Status:" + row["status"] + " 委託:" + row["orig_qty"] + " " + row["change_qty"] + " 成交:" + row["trade_qty"] + " 停損:" + CusLossTick + " 停損價:" + tmp_clickdic[network_id].stopLoss_p + " 停利:" + CusProfitTick + " 停利價:" + tmp_clickdic[network_id].stopProfit_p + " 已處理筆數:" + tmpCount + " 委託價:" + row["price"] + " 成交價:" + trade_price);
                                                        }
                                                        else
                                                        {

                                                            Logger.TraceLog("ONLYCLICK: 目前持倉 " + 目前倉位口數 + " 口，單號" + row["order_no"] + " BS:" + bs + " 為平倉單，不觸發停損停利");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        Logger.TraceLog("ONLYCLICK: 無法取得目前持倉口數，不觸發停損停利");
                                                    }
                                                }
                                            }
                                            else if (bs == 'S')
                                            {
                                                // A short entry mirrors the long one: it exits when
                                                // the price falls to stopProfit_p or rises to
                                                // stopLoss_p, each only with its ticks set.
                                                if ((最新報價 <= tmp_clickdic[network_id].stopProfit_p && CusProfitTick > 0) || (最新報價 >= tmp_clickdic[network_id].stopLoss_p && CusLossTick > 0))
                                                {
                                                    int 目前倉位口數 = 0;
                                                    if (int.TryParse(this.lblPosition.Text, out 目前倉位口數))
                                                    {

                                                        // A positive displayed position means this sell is
                                                        // treated as closing, and no exit is sent. Unlike
                                                        // the long branch, this case writes no log line.
                                                        if (目前倉位口數 <= 0)
                                                        {
                                                            yo.Side = YOrder.SideEnum.買;
                                                            if (最新報價 <= tmp_clickdic[network_id].stopProfit_p && CusProfitTick > 0)
                                                            {
                                                                // The buy-back limit price is derived from the fired
                                                                // trigger by GetTickPriceByHotKey with the sell side
                                                                // and "10".
                                                                yo.Price = lib.GetTickPriceByHotKey(YOrder.SideEnum.賣, tmp_clickdic[network_id].stopProfit_p.ToString(), "10", Symbol);
                                                            }
                                                            else
                                                            {
                                                                yo.Price = lib.GetTickPriceByHotKey(YOrder.SideEnum.賣, tmp_clickdic[network_id].stopLoss_p.ToString(), "10", Symbol);
                                                            }
                                                            yo.OrdQty = (ushort)(TradeCount - tmpCount);

                                                            yo.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                                            BRIVATIXOrderLib.OrderNewRecord(ref yo);
                                                            yo.SendOrder();
                                                            BRIVATIXOrderLib.WriteNetworkId();

                                                            // The completion test is the same as on the long
                                                            // side: a full fill, or a partial fill whose orig
                                                            // minus changed equals the lots already handled.
                                                            if (status == "成交" || (status == "部份成交" && OrigCount - ChangeCount == tmpCount))
                                                            {
                                                                lock (wizardSetting.OnlyClick.dic_Click)
                                                                {
                                                                    wizardSetting.OnlyClick.dic_Click[network_id].CusIsStopProfitLoss = true;
                                                                }
                                                            }

                                                            lock (wizardSetting.OnlyClick.dic_Click)
                                                            {
                                                                // The handled count advances to TradeCount, so the
                                                                // same short fills are not covered twice.
                                                                wizardSetting.OnlyClick.dic_Click[network_id].已觸發停損利口數 = TradeCount;
                                                            }

                                                            wizardSetting.OnlyClick.dic_StopProfitLoss_Info.Add(yo.ClOrdID, row["order_no"] + ((最新報價 <= tmp_clickdic[network_id].stopProfit_p) ? "停利" : "停損"));
                                                            wizardSetting.OnlyClick.list_不扣停損利之單號清單.Add(yo.ClOrdID);

                                                            Logger.TraceLog("ONLYCLICK:賣方停損停利，商品:" + Symbol + " 現價:" + 最新報價 + " BS:" + bs + " ACNO:" + row["acno"] + " SID:" + row["sales_id"] + " order_no:" + row["order_no"] + " Status:" + row["status"] + " 委託:" + row["orig_qty"] + " " + row["change_qty"] + " 成交:" + row["trade_qty"] + " 停損:" + CusLossTick + " 停損價:" + tmp_clickdic[network_id].stopLoss_p + " 停利:" + CusProfitTick + " 停利價:" + tmp_clickdic[network_id].stopProfit_p + " 已處理筆數:" + tmpCount + " 委託價:" + row["price"] + " 成交價:" + trade_price);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        Logger.TraceLog("ONLYCLICK: 無法取得目前持倉口數，不觸發停損停利");
                                                    }
                                                }
                                            }

                                            yo = null;
                                        }

                                    }
                                }
                            }
                        }

                        //觸價
                        List<ClickClick.ClickClass> tmp_ClickList = null;

                        lock (wizardSetting.OnlyClick.list_Touch)
                        {
                            // The touch list is copied under lock. Its items are shared
                            // references, so setting CusIsStopTouch on the copy marks the live
                            // item. The RemoveAll below depends on this.
                            tmp_ClickList = new List<ClickClick.ClickClass>(wizardSetting.OnlyClick.list_Touch);
                        }


                        if (tmp_ClickList.Count > 0)
                        {

                            foreach (var item in tmp_ClickList)
                            {

                                // An item already triggered is skipped, so each touch order fires
                                // at most once.
                                if (item.CusIsStopTouch == false)
                                {

                                    // The sign of trade_price encodes direction. A positive value
                                    // fires when the price rises to it or above. A negative value
                                    // fires when the price falls to its absolute value or below.
                                    // Example: -100 fires at 99.5 but not at 100.5.
                                    if ((item.trade_price > 0 && 最新報價 >= Math.Abs(item.trade_price)) || (item.trade_price < 0 && 最新報價 <= Math.Abs(item.trade_price)))
                                    {

                                        // The item is flagged before the order is built, so a
                                        // later failure in this block cannot make it fire again.
                                        item.CusIsStopTouch = true;

                                        YOrder yo = new YOrder();
                                        yo.UpdtFlag = YOrder.UpdtFlagEnum.新增;
                                        yo.Account = this.UcGroupAccount.Account;
                                        yo.SalesID = this.UcGroupAccount.SalesID;
                                        yo.Commodity = this.Packet.Commodity;
                                        yo.MaturityYearMonth = Packet.MaturityYearMonth;
                                        yo.Limit = YOrder.LimitEnum.限價;
                                        yo.TmInForce = YOrder.TmInForceEnum.ROD;
                                        // The day-trade order kind is used only when the item asks
                                        // for it and Global.國內可當沖 allows it. Otherwise the order
                                        // is an automatic new/close order.
                                        if (!item.is當沖 || !Global.國內可當沖)
                                        {
                                            yo.OrderKind = YOrder.OrderKindEnum.自動新平倉;
                                        }
                                        else
                                        {
                                            yo.OrderKind = YOrder.OrderKindEnum.當沖;
                                        }
                                        yo.TradeKind = YOrder.TradeKindEnum.期貨;
                                        yo.Symbol = Packet.Symbol;
                                        yo.CP = 'F';


                                        // A bs other than "B" or "S" leaves Side and Price at the
                                        // YOrder defaults.
                                        if (item.bs == "B")
                                        {
                                            yo.Side = YOrder.SideEnum.買;
                                            yo.Price = lib.GetTickPriceByHotKey(YOrder.SideEnum.賣, Math.Abs(item.trade_price).ToString(), "10", Packet.Symbol);
                                        }
                                        else if (item.bs == "S")
                                        {
                                            yo.Side = YOrder.SideEnum.賣;
                                            yo.Price = lib.GetTickPriceByHotKey(YOrder.SideEnum.買, Math.Abs(item.trade_price).ToString(), "10", Packet.Symbol);
                                        }
                                        // The quantity comes from the item's 委託口數, not from the
                                        // current position.
                                        yo.OrdQty = item.委託口數;

                                        yo.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                        BRIVATIXOrderLib.OrderNewRecord(ref yo);
                                        yo.SendOrder();
                                        BRIVATIXOrderLib.WriteNetworkId();

                                        // Add throws if this ClOrdID is already a key, and the
                                        // outer catch then ends the whole scan.
                                        wizardSetting.OnlyClick.dic_StopProfitLoss_Info.Add(yo.ClOrdID, "觸價:" + Math.Abs(item.trade_price).ToString());
                                        Logger.TraceLog("ONLYCLICK:觸價，商品:" + item.sym + " 現價:" + 最新報價 + " BS:" + item.bs + " 觸價:" + Math.Abs(item.trade_price));


                                        int 目前倉位口數 = 0;
                                        if (int.TryParse(this.lblPosition.Text, out 目前倉位口數))
                                        {

                                            // An exit entry is registered only when the resulting
                                            // position lies on the order's side. Example: position
                                            // -1 plus a buy of 3 gives 2 > 0, so it is registered.
                                            // Position 0 with a sell of 2 gives -2 < 0, so it is
                                            // registered too.
                                            if ((目前倉位口數 + yo.OrdQty > 0 && yo.Side == YOrder.SideEnum.買) || (目前倉位口數 - yo.OrdQty < 0 && yo.Side == YOrder.SideEnum.賣))
                                            {
                                                lock (wizardSetting.OnlyClick.dic_Click)
                                                {
                                                // The ContainsKey check keeps Add from throwing if
                                                // this ClOrdID is already present.
                                                if (!wizardSetting.OnlyClick.dic_Click.ContainsKey(yo.ClOrdID))
                                                {
                                                    ClickClick.ClickClass cc = new ClickClick.ClickClass();
                                                    cc.sym = Packet.Symbol;
                                                    cc.tick_p = Formula.getTickPrice(Packet);

                                                    cc.bs = item.bs;
                                                    // For a buy against a short (or a sell against a
                                                    // long), the lots that only close the old position
                                                    // are counted as already handled. Example: position
                                                    // -1 and a buy of 3 set the handled count to 1, so
                                                    // later exits cover just the 2 new lots.
                                                    if (目前倉位口數 < 0 && yo.Side == YOrder.SideEnum.買)
                                                    {
                                                        cc.已觸發停損利口數 = (ushort)Math.Abs(Math.Min(0, 目前倉位口數));
                                                    }
                                                    else if (目前倉位口數 > 0 && yo.Side == YOrder.SideEnum.賣)
                                                    {
                                                        cc.已觸發停損利口數 = (ushort)Math.Max(0, 目前倉位口數);
                                                    }
                                                    cc.委託口數 = yo.OrdQty;
                                                    cc.trade_price = item.trade_price;
                                                    cc.CusProfitTick = item.CusProfitTick;
                                                    // A CusLossTick of 0 is replaced with 250 ticks, so
                                                    // the new entry passes the at-least-one-tick filter
                                                    // of the stop scan above.
                                                    if (item.CusLossTick == 0)//觸發的只會是停利或停損，用來判斷是在觸發停損
                                                    {
                                                        cc.CusLossTick = 250;
                                                    }
                                                    else
                                                    {
                                                        cc.CusLossTick = item.CusLossTick;
                                                    }

                                                    wizardSetting.OnlyClick.dic_Click.Add(yo.ClOrdID, cc);
                                                }
                                                }
                                            }
                                        }

                                        // The log line reports the stop settings only when an
                                        // entry was actually registered for this ClOrdID.
                                        if (wizardSetting.OnlyClick.dic_Click.ContainsKey(yo.ClOrdID))
                                        {
                                            Logger.TraceLog("ONLYCLICK send order. 停損:" + wizardSetting.OnlyClick.dic_Click[yo.ClOrdID].CusLossTick + "t, " + "停利:" + wizardSetting.OnlyClick.dic_Click[yo.ClOrdID].CusProfitTick + "t, " + "ClOrdID:" + yo.ClOrdID);
                                        }
                                        else
                                        {
                                            Logger.TraceLog("ONLYCLICK send order (無停損停利). ClOrdID:" + yo.ClOrdID);
                                        }

                                        yo = null;

                                        // UpdateTouch is called after each trigger, so the touch
                                        // display follows every order sent.
                                        wizardSetting.OnlyClick.UpdateTouch();
                                    }
                                }
                            }

                            //刪掉已處理成功的觸價單
                            lock (wizardSetting.OnlyClick.list_Touch)
                            {
                                // Removal runs on the live list, so it also drops items flagged on
                                // earlier ticks whose removal did not happen.
                                wizardSetting.OnlyClick.list_Touch.RemoveAll(tmpT => tmpT.CusIsStopTouch == true);
                                wizardSetting.OnlyClick.UpdateTouch();
                            }
                        }
                    }
                    #endregion


                    //繪出High/Low註記
                    if (this.HLMark)
                    {
                        // The high/low marks are redrawn only while HLMark is on, after all order
                        // logic for this tick.
                        this.mm畫出最高最低價();
                    }

                }
                //**** 即時報價 ****
            }
            catch (Exception e)
            {
                // The log line goes to Global.swLog with a blank separator line, and the log is
                // flushed at once.
                Global.swLog.WriteLine("BRIVATIX7205 Quote_ItemChanged: " + e.Message + e.StackTrace);
                Global.swLog.WriteLine(""); Global.swLog.Flush();
            }
        }

        /// <summary>畫出高低價註記</summary>
        private void filter_畫出最高最低價II()
        {
            //最高價
            if (當日最高價 == System.Double.MinValue)
            {
                // Double.MinValue is the "no high yet" state. The high is seeded from the quote
                // row's HighestPrice, and a zero there keeps the sentinel.
                if (rowQuote != null)
                {
                    當日最高價 = ((double)rowQuote["HighestPrice"] != 0) ? (double)rowQuote["HighestPrice"] : System.Double.MinValue;
                    if (當日最高價 != System.Double.MinValue)
                    {
                        // The high flag is OR-ed into the row's PriceMark bits, leaving other
                        // flags intact. AcceptChanges then commits the row so it is not left in a
                        // modified state.
                        idxHighPrice = DtOwnBidAsk.DefaultView.Find(當日最高價);
                        if (idxHighPrice >= 0)
                        {
                            DataRowView drv = DtOwnBidAsk.DefaultView[idxHighPrice];
                            drv["PriceMark"] = (Convert.ToUInt16(drv["PriceMark"]) | (ushort)PriceMarkEnum.最高價);
                            drv.Row.AcceptChanges();
                        }
                    }
                }
            }
            else if (當日最高價 < 最新報價)
            {
                // A new high replaces the stored one. The mark is then moved off the row saved in
                // idxHighPrice.
                當日最高價 = 最新報價;
                DataRowView drv_high = DtOwnBidAsk.DefaultView[idxHighPrice];

                // UInt16 minus ushort is computed as int, so a result below zero can appear and
                // resets the mark to 0. Example: a PriceMark of 0 minus the flag value is
                // negative, giving 0.
                if ((UInt16)drv_high["PriceMark"] - (ushort)PriceMarkEnum.最高價 < 0)
                {
                    drv_high["PriceMark"] = 0;
                }
                else
                {
                    drv_high["PriceMark"] = (ushort)drv_high["PriceMark"] - (ushort)PriceMarkEnum.最高價;
                }


                // The new high's row is looked up. If it is off the ladder, idxHighPrice becomes
                // -1 and no row is marked.
                idxHighPrice = DtOwnBidAsk.DefaultView.Find(當日最高價);
                if (idxHighPrice >= 0)
                {
                    drv_high = DtOwnBidAsk.DefaultView[idxHighPrice];
                    drv_high["PriceMark"] = (Convert.ToUInt16(drv_high["PriceMark"]) | (ushort)PriceMarkEnum.最高價);
                    drv_high.Row.AcceptChanges();
                }
            }

            //最低價
            if (當日最低價 == System.Double.MaxValue)
            {
                // Double.MaxValue is the "no low yet" state here. It is seeded from LowestPrice,
                // and a zero there keeps the sentinel.
                if (rowQuote != null)
                {
                    當日最低價 = ((double)rowQuote["LowestPrice"] != 0) ? (double)rowQuote["LowestPrice"] : System.Double.MaxValue;
                    if (當日最低價 != System.Double.MaxValue)
                    {
                        idxLowPrice = DtOwnBidAsk.DefaultView.Find(當日最低價);
                        if (idxLowPrice >= 0)
                        {
                            DataRowView drv = DtOwnBidAsk.DefaultView[idxLowPrice];
                            drv["PriceMark"] = (Convert.ToUInt16(drv["PriceMark"]) | (ushort)PriceMarkEnum.最低價);
                            drv.Row.AcceptChanges();
                        }
                    }
                }
            }
            else if (當日最低價 > 最新報價)
            {
                // A new low clears the low flag from the row saved in idxLowPrice, then marks the
                // row at the new price.
                當日最低價 = 最新報價;
                DataRowView drv_low = DtOwnBidAsk.DefaultView[idxLowPrice];


                // As for the high, the int result of the subtraction is checked for a negative
                // value before the flag is removed.
                if ((UInt16)drv_low["PriceMark"] - (ushort)PriceMarkEnum.最低價 < 0)
                {
                    drv_low["PriceMark"] = 0;
                }
                else
                {
                    drv_low["PriceMark"] = ((ushort)drv_low["PriceMark"] - ((ushort)PriceMarkEnum.最低價));
                }

                idxLowPrice = DtOwnBidAsk.DefaultView.Find(當日最低價);
                if (idxLowPrice >= 0)
                {
                    drv_low = DtOwnBidAsk.DefaultView[idxLowPrice];
                    drv_low["PriceMark"] = (Convert.ToUInt16(drv_low["PriceMark"]) | (ushort)PriceMarkEnum.最低價);
                    drv_low.Row.AcceptChanges();
                }
            }
        }


        /// <summary>
        /// Like filter_畫出最高最低價II, this keeps 當日最高價/當日最低價 and their ladder indexes across calls. The
        /// first call seeds them from the quote row; later calls move the flags whenever 最新報價 sets
        /// a new extreme.
        /// </summary>
        private void mm畫出最高最低價()
        {
            //最高價
            if (當日最高價 == System.Double.MinValue)
            {
                if (rowQuote != null)
                {
                    // A zero HighestPrice keeps the Double.MinValue sentinel, so the seeding is
                    // retried on every call until a high is known.
                    當日最高價 = ((double)rowQuote["HighestPrice"] != 0) ? (double)rowQuote["HighestPrice"] : System.Double.MinValue;
                    if (當日最高價 != System.Double.MinValue)
                    {
                        idxHighPrice = DtOwnBidAsk.DefaultView.Find(當日最高價);
                        if (idxHighPrice >= 0)
                        {
                            DataRowView drv = DtOwnBidAsk.DefaultView[idxHighPrice];
                            drv["PriceMark"] = (Convert.ToUInt16(drv["PriceMark"]) | (ushort)PriceMarkEnum.最高價);
                            drv.Row.AcceptChanges();
                        }
                    }
                }
            }
            else if (當日最高價 < 最新報價)
            {
                當日最高價 = 最新報價;
                // The old high's row index comes from the previous call. The flag is taken off
                // that row before the new row is found.
                DataRowView drv_high = DtOwnBidAsk.DefaultView[idxHighPrice];

                if ((UInt16)drv_high["PriceMark"] - (ushort)PriceMarkEnum.最高價 < 0)
                {
                    drv_high["PriceMark"] = 0;
                }
                else
                {
                    drv_high["PriceMark"] = (ushort)drv_high["PriceMark"] - (ushort)PriceMarkEnum.最高價;
                }


                // DefaultView.Find returns -1 when the new high is off the ladder. In that case
                // nothing is marked until a later high lands on a row.
                idxHighPrice = DtOwnBidAsk.DefaultView.Find(當日最高價);
                if (idxHighPrice >= 0)
                {
                    drv_high = DtOwnBidAsk.DefaultView[idxHighPrice];
                    drv_high["PriceMark"] = (Convert.ToUInt16(drv_high["PriceMark"]) | (ushort)PriceMarkEnum.最高價);
                    drv_high.Row.AcceptChanges();
                }
            }

            //最低價
            if (當日最低價 == System.Double.MaxValue)
            {
                if (rowQuote != null)
                {
                    // A zero LowestPrice keeps the Double.MaxValue sentinel, so the low seeding is
                    // retried on every call until a low is known.
                    當日最低價 = ((double)rowQuote["LowestPrice"] != 0) ? (double)rowQuote["LowestPrice"] : System.Double.MaxValue;
                    if (當日最低價 != System.Double.MaxValue)
                    {
                        idxLowPrice = DtOwnBidAsk.DefaultView.Find(當日最低價);
                        if (idxLowPrice >= 0)
                        {
                            DataRowView drv = DtOwnBidAsk.DefaultView[idxLowPrice];
                            drv["PriceMark"] = (Convert.ToUInt16(drv["PriceMark"]) | (ushort)PriceMarkEnum.最低價);
                            drv.Row.AcceptChanges();
                        }
                    }
                }
            }
            else if (當日最低價 > 最新報價)
            {
                當日最低價 = 最新報價;
                // The old low's row index is reused from the previous call to strip its flag
                // before the new low is marked.
                DataRowView drv_low = DtOwnBidAsk.DefaultView[idxLowPrice];


                if ((UInt16)drv_low["PriceMark"] - (ushort)PriceMarkEnum.最低價 < 0)
                {
                    drv_low["PriceMark"] = 0;
                }
                else
                {
                    drv_low["PriceMark"] = ((ushort)drv_low["PriceMark"] - ((ushort)PriceMarkEnum.最低價));
                }

                // The new low's ladder row is found by price. A row outside the ladder leaves
                // idxLowPrice at -1.
                idxLowPrice = DtOwnBidAsk.DefaultView.Find(當日最低價);
                if (idxLowPrice >= 0)
                {
                    drv_low = DtOwnBidAsk.DefaultView[idxLowPrice];
                    drv_low["PriceMark"] = (Convert.ToUInt16(drv_low["PriceMark"]) | (ushort)PriceMarkEnum.最低價);
                    drv_low.Row.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Sets the 十的倍數 flag on every TenMarkNumber-th row of the ladder view. It starts at the
        /// row whose price is a multiple of tick size times TenMarkNumber, and falls back to row 0
        /// when no such row exists.
        /// </summary>
        private void mm畫出間隔十的標計()
        {
            try
            {
                // The row count comes from the table, while the loops index DefaultView. An
                // out-of-range index is absorbed by the per-row try.
                int iCount = DtOwnBidAsk.Rows.Count;//取得列數總共有幾筆

                // The base price is taken from view row 1, so the ladder needs at least two rows.
                // Otherwise the outer catch logs the error.
                double base_p = (double)DtOwnBidAsk.DefaultView[1]["Price"];
                // The tick size is taken at the base price, so tick sizes that depend on price
                // level are used correctly.
                double tick_p = Formula.getTickPrice(Packet, base_p);

                if (tick_p > 0)
                {
                    // The base is rounded down to a multiple of tick × TenMarkNumber. Example:
                    // base 18057, tick 1 and TenMarkNumber 10 give 18057 % 10 = 7, so the target
                    // is 18050.
                    double mod_p = base_p % (tick_p * TenMarkNumber);
                    double tarPrice = base_p - mod_p;

                    // If the target price is on the ladder, marking starts at its row and steps
                    // TenMarkNumber rows at a time. This assumes adjacent rows are one tick apart;
                    // rows before the found index get no mark.
                    int found = DtOwnBidAsk.DefaultView.Find(tarPrice);
                    if (found >= 0)
                    {
                        for (int i = found; i < iCount; i += TenMarkNumber)
                        {
                            // Each row has its own try, so one bad row does not stop the marking
                            // of the rows after it.
                            try
                            {
                                DtOwnBidAsk.DefaultView[i]["PriceMark"] = (Convert.ToUInt16(DtOwnBidAsk.DefaultView[i]["PriceMark"]) | (ushort)PriceMarkEnum.十的倍數);
                            }
                            catch (Exception)
                            {

                            }
                        }//註記價差間隔是10倍走到最末端
                    }
                    else
                    {
                        //理論上會走這行兩種情況 1.報表表格設定有誤 2.可能統一登錄合約修改及上架。假設原是tick=0.25上架tick=0.1 這樣會使上架檔取的基本價是<原先計算的值
                        for (int i = 0; i < iCount; i += TenMarkNumber)
                        {
                            // When the target price is not on the ladder, marking falls back to
                            // starting at view row 0 with the same step.
                            try
                            {
                                DtOwnBidAsk.DefaultView[i]["PriceMark"] = (Convert.ToUInt16(DtOwnBidAsk.DefaultView[i]["PriceMark"]) | (ushort)PriceMarkEnum.十的倍數);
                            }
                            catch (Exception)
                            {

                            }
                        }//註記價差間隔是10倍走到最末端
                    }
                }
                else
                {
                    //假設tick=0
                    for (int i = 0; i < iCount; i += TenMarkNumber)
                    {
                        // A tick size of zero or less cannot give a target, so marking also starts
                        // at row 0.
                        try
                        {
                            DtOwnBidAsk.DefaultView[i]["PriceMark"] = (Convert.ToUInt16(DtOwnBidAsk.DefaultView[i]["PriceMark"]) | (ushort)PriceMarkEnum.十的倍數);
                        }
                        catch (Exception)
                        {

                        }
                    }//註記價差間隔是10倍走到最末端
                }
            }
            catch (Exception e)
            {
                // Errors outside the per-row tries, such as a ladder with fewer than two rows, are
                // logged to Global.swLog with their stack trace and then flushed.
                Global.swLog.WriteLine("BRIVATIX7205 mm畫出間隔十的標計: " + e.Message + e.StackTrace);
                Global.swLog.WriteLine(""); Global.swLog.Flush();
            }

        }
    }
}
