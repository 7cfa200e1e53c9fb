/*
 * Keeps one trailing auto-stop touch price for the open position, sends touch-price orders when
 * the latest trade crosses a stored level, and handles grid clicks that add or delete cloud touch
 * orders. RecalculateAutoStopOrder derives the stop level from xx在倉均價, xx在倉部位 and 最新報價 through
 * getPrice and stores it in sellList or buyList. It then calls UpdatePrice, which waits for
 * session-open conditions before touchPriceOrder checks both lists, sends orders and sets
 * touchPrice so that RecalculateOrder runs once. The cloud path is separate: clicks enqueue
 * CloudOrderInfo items and signal the wizard's arEvent, UpdatePrice_Cloud only marks crossed items
 * and re-queries the wizard, and ReDrawCloudOrder writes per-price and total lots into
 * DtOwnBidAsk. The remaining methods send a mirrored order, trim own orders to a lot limit, and
 * cancel one order found by its network id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BRIVATIX.Order;

namespace BRIVATIX
{
    public partial class MiniTradePlus
    {
        /// <summary>
        /// 重新計算【自動停損】部分的PriceList
        /// </summary>
        public void RecalculateAutoStopOrder()
        {
            // Without both an average price and a position there is nothing to protect, so the
            // touch lists are left untouched and nothing is recalculated.
            if (xx在倉均價 == 0 || xx在倉部位 == 0)
                return;

            // 檢查觸價長度
            YOrder.SideEnum side = YOrder.SideEnum.買;
            // These defaults (buy side, buyList) stay for a short position; a long position
            // switches both to the sell side below, so the stop always sits on the side that
            // closes the position.
            Dictionary<double, StopOrderInfo> list = buyList;
            // Touch_StartTick is the distance, in ticks from the average price, that the quote
            // must reach before any stop is placed; a value of 0 skips that requirement.
            int touchTick = lib.ConvertSafe<int>(wizardSetting.Touch_StartTick);
            bool 符合最低停利沒 = false;
            double touchprice = 0;
            double myprice = 0;
            if (xx在倉部位 > 0) //多單
            {
                side = YOrder.SideEnum.賣;
                list = sellList;
                // For a long position the threshold is the average moved up touchTick ticks; for a
                // short position it is moved down by the same count.
                myprice = lib.ConvertSafe<double>(getPrice(YOrder.SideEnum.買, Packet, xx在倉均價, touchTick));
            }
            else  //空單
            {
                myprice = lib.ConvertSafe<double>(getPrice(YOrder.SideEnum.賣, Packet, xx在倉均價, touchTick));
            }

            if (touchTick == 0) 符合最低停利沒 = true;
            if (!符合最低停利沒)
            {
                // Example: long at average 100 with a tick size of 1 and Touch_StartTick 3 gives
                // myprice 103. A latest quote of 102 returns here with no stop, while a quote of
                // 103 or above continues.
                if ((side == YOrder.SideEnum.買 && myprice < 最新報價) || (side == YOrder.SideEnum.賣 && myprice > 最新報價)) return; //停利點不超過最新報價
            }
            符合最低停利沒 = true;
            if (list.Count == 0)
            {
                // While the quote is beyond the average in the position's favour, the average is
                // moved to the quote. Repeated calls therefore shift the stop along with the price
                // and never move it against the position.
                if ((side == YOrder.SideEnum.賣 && xx在倉均價 < 最新報價) || (side == YOrder.SideEnum.買 && xx在倉均價 > 最新報價))
                {
                    xx在倉均價 = 最新報價;  //POS 在多且均價<最新報價  or POS 在空且均價>最新報價, 以最新報價為在倉均價
                }
                // Touch_AutoTick is the trailing distance. Example: long, average raised to 108,
                // tick size 1, Touch_AutoTick 5: getPrice on the sell side gives a stop at 103.
                touchprice = lib.ConvertSafe<double>(getPrice(side, Packet, xx在倉均價, lib.ConvertSafe<int>(wizardSetting.Touch_AutoTick)));

            }
            else
            {
                // This applies the same ratchet as the empty-list branch. Here the stop is
                // computed from the quote before the average is overwritten, which gives the same
                // value as computing it from the new average.
                if ((side == YOrder.SideEnum.賣 && xx在倉均價 < 最新報價) || (side == YOrder.SideEnum.買 && xx在倉均價 > 最新報價))
                {
                    touchprice = lib.ConvertSafe<double>(getPrice(side, Packet, 最新報價, lib.ConvertSafe<int>(wizardSetting.Touch_AutoTick)));  //"POS 在多方且均價<最新報價  or POS 在空方且均價>最新報價 建立自動停損動態陣列
                    xx在倉均價 = 最新報價; // 接著將觸價最高(低)那一筆報價重新計算為 最新報價+(跳動價格位數)或 最新報價-(跳動價格位數)也要把加一減一的在倉均價重新計算
                }
                else
                {
                    touchprice = lib.ConvertSafe<double>(getPrice(side, Packet, xx在倉均價, lib.ConvertSafe<int>(wizardSetting.Touch_AutoTick)));
                }

            }
            // Both lists are cleared so that only one auto-stop entry ever exists, on the side
            // that matches the position. Both lists are locked while they are cleared and refilled.
            lock (sellList)
            lock (buyList)
            {   //"1 呼叫此副程式意味著自動觸價清單都要重新計算 
                sellList.Clear();   // 刪除賣方靜態陣列
                buyList.Clear();    // 刪除買方靜態陣列
                // The key and the first StopOrderInfo argument are both the stop price, and the
                // quantity is the absolute position, so a short of -2 stores 2 lots. Add cannot
                // hit a duplicate key because both lists were just cleared.
                list.Add(touchprice,    // 根據觸價方向不同,建立賣單或 買單 觸價動態陣列
                     new StopOrderInfo(
                         touchprice,    // 設定觸價格是 最新報價+/- (跳動價格位數)
                         xx在倉均價,    // 更新POS均價
                         lib.ConvertSafe<int>(Math.Abs(xx在倉部位)))); // 更新POS口數
            }

            // The new level is checked against the current quote straight away rather than waiting
            // for the next quote.
            UpdatePrice();
            RecalculateOrder();
        }

        /// <summary>
        /// Drops the auto-stop state and empties both touch lists. The position fields are zeroed
        /// again inside ClearTouchPrice, which also triggers a recalculation.
        /// </summary>
        void ClearAutoStopOrder()
        {
            xx在倉均價 = 0d;
            xx在倉部位 = 0d;

            //1. 清空動態陣列
            ClearTouchPrice();
            Logger.TraceLog("刪除全部觸價 " + "\t" + Parent.Parent.Name);
        }

        /// <summary>
        /// Resets all touch-price state: both lists, which are locked one after the other, the
        /// pause flag, totals, counters and the remembered position.
        /// </summary>
        public void ClearTouchPrice()
        {
            lock (sellList)
                sellList.Clear();
            lock (buyList)
                buyList.Clear();

            //backtest調整
            pauseAutoTouch = false;
            xx在倉均價 = 0d;
            xx在倉部位 = 0d;
            totalSell = 0;
            totalBuy = 0;
            // The previous position is re-read from the label text, so it reflects what the screen
            // shows at the moment of the reset.
            oldPostion = lib.ConvertSafe<int>(lblPosition.Text);
            intPosition = 0;
            buyPosCount = 1;
            sellPosCount = 1;

            // With no trade yet, the reference price quote is used as the latest quote, so 上一次報價
            // starts from a nonzero value whenever such a quote exists.
            if (最新報價 == 0)
                最新報價 = lib.ConvertSafe<double>(lib.GetQuoteByKey("參考價", Packet.Symbol));

            上一次報價 = 最新報價;

            RecalculateOrder();
        }

        /// <summary>
        /// Checks both touch lists against 最新報價 once trading has opened. With no quote yet it does
        /// nothing, and foreign products skip the session checks.
        /// </summary>
        private void UpdatePrice()
        {
            if (最新報價 == 0)
                return;
            //FixBug指數適應
            if (Packet.IsForeign == false)
            {
                // For a product with an afternoon session, after the morning close and within
                // afternoon hours, touches are held back until a first trade has arrived. The
                // afternoon is then marked open once.
                if (Is下午盤是否開盤 == false && Packet.Is有下午盤 && Packet.mm上午盤_是否收盤() && Packet.mm下午盤_是否在交易時間不含預掛() == true)
                {
                    if (is收到第一筆成交價 == true)
                    {
                        Is下午盤是否開盤 = true;
                        Logger.TraceLog("mm下午開盤" + " " + Packet.Symbol + "\t" + Parent.Parent.Name);
                    }
                    else
                        return;
                }
                // The morning session counts as open only after a first trade together with a
                // nonzero volume or opening price. Until then every call returns before any touch
                // can fire.
                if (Is上午盤是否開盤 == false)
                {
                    if (is收到第一筆成交價 == true)
                    {
                        if (lib.ConvertSafe<double>(lib.GetQuoteByKey("成交量", Packet.Symbol)) > 0 || lib.ConvertSafe<double>(lib.GetQuoteByKey("開盤價", Packet.Symbol)) > 0)//開盤價與成交量本來就應該一起出現
                        {
                            Is上午盤是否開盤 = true;
                            Logger.TraceLog("mm上午開盤" + " " + Packet.Symbol + "\t" + Parent.Parent.Name);
                        }
                        else
                            return;
                    }
                    else return;
                }
            }

            // Sell entries are checked before buy entries against the same price. A trigger in
            // either list sets touchPrice, so RecalculateOrder runs once after both checks.
            touchPriceOrder(YOrder.SideEnum.賣, sellList, 最新報價);
            touchPriceOrder(YOrder.SideEnum.買, buyList, 最新報價);
            if (touchPrice == true)
            {
                RecalculateOrder();
                touchPrice = false;
            }
        }

        /// <summary>
        /// Sends an order for every entry in one list whose level the trade price has reached,
        /// removing each fired entry. Each fire sets touchPrice for the caller to act on.
        /// </summary>
        private void touchPriceOrder(YOrder.SideEnum side, Dictionary<double, StopOrderInfo> list, double 成交價)
        {
            //1. comOpenClose 一率使用ToString，避免使用Text讀不到
            //2. 當送出觸價單後，刪除原有單子
            List<double> myList = new List<double>();
            // Keys are copied first because entries are removed inside the loop, which would
            // invalidate an enumerator over list.Keys.
            foreach (double tmpTimeSpan in list.Keys)
                myList.Add(tmpTimeSpan);
            int count = 0;

            foreach (double tmpKeyValue in myList)
            {
                // An entry is skipped only while the price is still on the 追蹤移動價格 side of the
                // level. With level 103 and 追蹤移動價格 108, a trade at 104 is skipped while 103 or 102
                // fires. With 追蹤移動價格 98, 102 is skipped while 103 or 104 fires.
                if (!((成交價 < tmpKeyValue && tmpKeyValue > list[tmpKeyValue].追蹤移動價格) ||      //fix ISSUE #46538 (成交價為波段最高(低), 觸價價也為波段最高(低))
                    (成交價 > tmpKeyValue && tmpKeyValue < list[tmpKeyValue].追蹤移動價格)))
                {
                    int 送出總口數 = 0;
                    // Reading the quantity, adding to touchOIlot and removing the entry happen
                    // under one lock. An entry is therefore consumed once, even while another
                    // method holding the same lock clears or refills the list.
                    lock (list)
                    {
                        送出總口數 = list[tmpKeyValue].總停損口數;

                        //累計自動停損口數
                        touchOIlot += list[tmpKeyValue].自動停損口數;
                        list.Remove(tmpKeyValue);
                        Logger.TraceLog("觸價取值", tmpKeyValue, 送出總口數);
                    }
                    // The entry has already been removed, so a level with zero quantity is
                    // discarded without sending anything.
                    if (送出總口數 == 0)
                    {
                        Logger.TraceLog(side + "總停損口數為0 成交價 " + 成交價 + " 觸價價格 " + tmpKeyValue + " 自動停損口數 " + touchOIlot);
                        continue;
                    }

                    // Open/close, account, sales id and branch are read from the current UI
                    // selections at firing time; they are not stored with the entry. Sales id and
                    // branch come from the selected account row's sales_id and branch columns.
                    string tmpOpenClose = comOpenClose.SelectedValue.ToString();
                    string tmpAccount = UcGroupAccount.combo_Actno.SelectedValue.ToString();
                    string tmpSales = ((System.Data.DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString();
                    string tmpBroker = ((System.Data.DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["branch"].ToString();
                    string sentPrice = "";
                    // Touch_Tick moves the order price that many ticks in the order's direction.
                    // The base is the trade price when Is_SendbyQuoted is set, otherwise the
                    // stored level. Example: sell level 103, trade 101, Touch_Tick 2, tick size 1
                    // gives 99 with the setting on and 101 with it off.
                    if (wizardSetting.Is_SendbyQuoted)
                    {
                        sentPrice = getPrice(side, Packet, 成交價, lib.ConvertSafe<int>(wizardSetting.Touch_Tick));
                    }
                    else
                    {
                        sentPrice = getPrice(side, Packet, tmpKeyValue, lib.ConvertSafe<int>(wizardSetting.Touch_Tick));
                    }
                    // Convert.ToUInt16 throws OverflowException for a quantity outside 0 to 65535.
                    // That exception leaves this loop, and the entry has already been removed.
                    SendOrder(
                        tmpOpenClose,
                        tmpAccount,
                        tmpSales,
                        tmpBroker,
                        Packet, side, sentPrice, Convert.ToUInt16(送出總口數), YOrder.TmInForceEnum.ROD, true, false, false);

                    //OCO刪單 觸價成功後 刪除PUT CALL的另一邊
                    if (wizardSetting.IsOCO == true)
                    {
                        wizardSetting.OCOSendOrder = true;
                        wizardSetting.ocoForm.SendOrder();
                        wizardSetting.OCO觸價口數 = 送出總口數;
                        if (side == YOrder.SideEnum.買)
                        {
                            DelOrder("B", 送出總口數);
                        }
                        else
                        {
                            DelOrder("S", 送出總口數);
                        }
                        Logger.TraceLog("OCO刪單");
                    }

                    Logger.TraceLog(
                                    side.ToString(),
                                    string.Format("觸價{9}下單  報價{0} 總數{1} OC{2} {3}-{4}-{5} P {6} Q {7} 迴圈{8})",
                                        成交價, list.Count, tmpOpenClose, tmpBroker, tmpAccount, tmpSales, sentPrice, 送出總口數, count++, tmpKeyValue)
                        );

                    // In Touch_Move mode "A", the position fields are zeroed after a fire.
                    // RecalculateAutoStopOrder then returns at its first check until those fields
                    // are set again.
                    if (wizardSetting.Touch_Move && wizardSetting.Touch_AutoMode == "A")
                    {
                        xx在倉均價 = 0;
                        xx在倉部位 = 0;
                        pauseAutoTouch = true;
                    }

                    // This flag is set once per fired entry; skipped and zero-quantity entries
                    // leave it alone. UpdatePrice reads it and clears it.
                    touchPrice = true; //觸發變更
                }
            }
        }

        /// <summary>
        /// Returns price moved touchTick ticks up for buy and down for sell, as a string. A
        /// touchTick of 0 or less leaves the price unchanged, apart from the rounding in the bond
        /// branch.
        /// </summary>
        public string getPrice(YOrder.SideEnum side, TMessagePacket packet, double price, int touchTick)
        {
            if (packet.Is債券)
            {
                // For bonds the tick size is fetched once at the starting price. The m set by
                // GetNumberNM gives the decimal places for the final rounding.
                double tick = Formula.getTickPrice(packet, price);
                int n = 0;
                int m = 0;
                lib.GetNumberNM(tick, ref n, ref m);
                if (side == YOrder.SideEnum.買)
                {
                    for (int i = 0; i < touchTick; ++i)
                    {
                        price += tick;
                        // The two digits after the decimal point are read from the string padded
                        // with zeros to 8 characters. When they read 32, adding 0.68 carries the
                        // value to the next whole number, since .32 + .68 = 1.00.
                        if (price.ToString().PadRight(8, '0').Substring(price.ToString().PadRight(8, '0').IndexOf('.') + 1, 2) == "32")
                            price += 0.68;
                    }
                }
                else
                {
                    for (int i = 0; i < touchTick; ++i)
                    {
                        price -= tick;
                        // This mirrors the buy carry: a fraction reading 99 after a step down is
                        // lowered by 0.68, to .31 of the same whole number.
                        if (price.ToString().PadRight(8, '0').Substring(price.ToString().PadRight(8, '0').IndexOf('.') + 1, 2) == "99")
                            price -= 0.68;
                    }
                }
                return Math.Round(price, m).ToString();
            }
            else
            {
                if (side == YOrder.SideEnum.買)
                {
                    for (int i = 0; i < touchTick; ++i)
                    {
                        // The tick is looked up at each intermediate price, and the result is
                        // rounded to packet.m decimals after every step, so floating-point error
                        // does not build up across steps.
                        price += Formula.getTickPrice(packet, price);
                        price = Math.Round(price, packet.m);
                    }
                    // Domestic prices are capped at TopmostPrice here and floored at
                    // ButtommostPrice in the sell branch; foreign prices are not bounded.
                    if (!packet.IsForeign && price > TopmostPrice)
                        price = TopmostPrice;

                    return price.ToString();
                }
                else
                {
                    for (int i = 0; i < touchTick; ++i)
                    {
                        // The tick is looked up 0.0001 below the current price, while buying looks
                        // it up at the price itself. Where getTickPrice depends on price, a step
                        // down from a boundary thus uses the size that applies just under it.
                        price -= Formula.getTickPrice(packet, price - 0.0001);
                        price = Math.Round(price, packet.m);
                    }
                    if (!packet.IsForeign && price < ButtommostPrice)
                        price = ButtommostPrice;

                    return price.ToString();
                }
            }
        }

        /// <summary>
        /// Handles a grid click in cloud mode. The clicked row's Price cell gives the price, and
        /// the cloud wizard is taken from the parent form under the CloudWizard key.
        /// </summary>
        private void CloudOrderMode(YOrder.SideEnum iptSide, Queue<CloudOrderInfo> list, C1.Win.C1FlexGrid.HitTestInfo hti, System.Windows.Forms.MouseButtons button)
        {
            try
            {
                double tempPrice = (double)dgBidAsk[hti.Row, "Price"];
                var FrmParent = (BRIVATIX72052)wizardSetting.frm.Parent.Parent;
                var Key = BRIVATIX72052.Wizards.CloudWizard.ToString();
                var cloudwizard = (BRIVATIX.UserControls.OrderBar.MiniTradePlus.CloudWizard)FrmParent.wizardForm[Key].Controls[0];
                if (button == System.Windows.Forms.MouseButtons.Left)
                {
                    // A left click on a fixed or frozen header row deletes all cloud orders of
                    // that side instead of adding one.
                    if (hti.Row < dgBidAsk.Rows.Fixed + dgBidAsk.Rows.Frozen)  //fix ISSUE #51653
                    {
                        if (iptSide == YOrder.SideEnum.買)
                            cloudwizard.CLDeleteBuy();//刪除冷卻單+刪除雲端單
                        else
                            cloudwizard.CLDeleteSell();//刪除冷卻單+刪除雲端單
                    }
                    else
                    {
                        if (list == null) 
                            return;
                        //AddCloudOrder
                        CloudOrderInfo InputCloudOrder = new CloudOrderInfo(tempPrice, 最新報價, txtQty.TextBS<int>(iptSide), "");
                        InputCloudOrder.acnt = FrmParent.UcGroupAccount.Account;
                        InputCloudOrder.ae = FrmParent.UcGroupAccount.SalesID;
                        InputCloudOrder.ib = FrmParent.UcGroupAccount.Broker;
                        InputCloudOrder.broker_id = FrmParent.UcGroupAccount.GetBrokerFull();
                        InputCloudOrder.bs = (iptSide == YOrder.SideEnum.買) ? "buy" : "sell";
                        InputCloudOrder.openclose = FrmParent.comOpenClose.SelectedValue.ToString();
                        InputCloudOrder.isForeign = FrmParent.Packet.IsForeign;
                        InputCloudOrder.exchange = FrmParent.Packet.IsForeign ? FrmParent.Packet.Exchange : "TAIFEX";
                        InputCloudOrder.cp = FrmParent.Packet.CP.ToString();
                        InputCloudOrder.sym = FrmParent.Packet.Symbol;

                        // Enqueue and arEvent.Set happen under the queue's lock, so the item is
                        // already in the queue when the wizard's event is set.
                        if (FrmParent.wizardForm[Key] != null && cloudwizard != null)
                        {
                            lock (list)
                            {
                                list.Enqueue(InputCloudOrder);
                                cloudwizard.arEvent.Set();
                            }
                        }
                    }
                }
                else if (button == System.Windows.Forms.MouseButtons.Right)
                {
                    // Right clicks on header rows do nothing. On a price row, every cloud order
                    // listed at that price is collected by 單號 into one delete request.
                    if (hti.Row < dgBidAsk.Rows.Fixed + dgBidAsk.Rows.Frozen)  //fix ISSUE #51653
                        return;
                    if (iptSide == YOrder.SideEnum.買)
                    {
                        DeleteOrders3 buyDeleteOrders = new DeleteOrders3();
                        buyDeleteOrders.account = UcGroupAccount.Account;
                        buyDeleteOrders.nos = new List<DeleteOrders2>();
                        if (buyCloudList.ContainsKey(tempPrice))
                        {
                            Logger.TraceLog("刪除雲端觸價 " + iptSide + " " + tempPrice + " 總數(觸價中)" + buyCloudList[tempPrice].Count + "總雲端單數(觸價中)" + buyCloudList.Count);
                            foreach (var item in buyCloudList[tempPrice])
                            {
                                DeleteOrders2 deleteOrder = new DeleteOrders2();
                                deleteOrder.trade_no = item.單號;
                                buyDeleteOrders.nos.Add(deleteOrder);
                            }
                            // The wizard is re-queried only when CLDeleteAll2 reports success.
                            if (cloudwizard.CLDeleteAll2(UcGroupAccount.Account, UcGroupAccount.SalesID, Packet.IsForeign, buyDeleteOrders))
                                cloudwizard.CLQuery(UcGroupAccount.Account, UcGroupAccount.SalesID, UcGroupAccount.Broker, UcGroupAccount.GetBrokerFull(), "", "", "1");
                        }
                    }
                    else
                    {
                        DeleteOrders3 sellDeleteOrders = new DeleteOrders3();
                        sellDeleteOrders.account = UcGroupAccount.Account;
                        sellDeleteOrders.nos = new List<DeleteOrders2>();
                        if (sellCloudList.ContainsKey(tempPrice))
                        {
                            Logger.TraceLog("刪除雲端觸價 " + iptSide + " " + tempPrice + " 總數(觸價中)" + sellCloudList[tempPrice].Count + "總雲端單數(觸價中)" + sellCloudList.Count);
                            foreach (var item in sellCloudList[tempPrice])
                            {
                                DeleteOrders2 deleteOrder = new DeleteOrders2();
                                deleteOrder.trade_no = item.單號;
                                sellDeleteOrders.nos.Add(deleteOrder);
                            }
                            if (cloudwizard.CLDeleteAll2(UcGroupAccount.Account, UcGroupAccount.SalesID, Packet.IsForeign, sellDeleteOrders))
                                cloudwizard.CLQuery(UcGroupAccount.Account, UcGroupAccount.SalesID, UcGroupAccount.Broker, UcGroupAccount.GetBrokerFull(), "", "", "1");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a failed cast or a missing wizard entry, is logged with
                // the side, and the click is dropped.
                Logger.TraceLog(string.Format("[自點雲端單][{0}][Exception]{1} {2}", iptSide, ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Dealer variant of CloudOrderMode with the same click rules. It uses the
        /// CloudWizard_FuturesDealer wizard and side codes B/S, and deletes by account, sales id,
        /// symbol and, for right clicks, price, instead of listing order numbers.
        /// </summary>
        void CloudOrderMode自營(YOrder.SideEnum iptSide, Queue<CloudOrderInfo> list, C1.Win.C1FlexGrid.HitTestInfo hti, System.Windows.Forms.MouseButtons button)
        {
            try
            {
                double tempPrice = (double)dgBidAsk[hti.Row, "Price"];
                var FrmParent = (BRIVATIX72052)wizardSetting.frm.Parent.Parent;
                var Key = BRIVATIX72052.Wizards.CloudWizard_FuturesDealer.ToString();
                var cloudwizard = (BRIVATIX.UserControls.OrderBar.MiniTradePlus.CloudWizard_FuturesDealer)FrmParent.wizardForm[Key].Controls[0];
                if (button == System.Windows.Forms.MouseButtons.Left)
                {
                    if (hti.Row < dgBidAsk.Rows.Fixed + dgBidAsk.Rows.Frozen)  //fix ISSUE #51653
                    {
                        if (iptSide == YOrder.SideEnum.買)
                        {
                            Logger.TraceLog("刪除自營雲端 全 " + iptSide);
                            // A header left click deletes all orders of the side for this symbol;
                            // the list is refreshed only on success.
                            if(cloudwizard.CLDeleteBuy(FrmParent.UcGroupAccount.Account, FrmParent.UcGroupAccount.SalesID, FrmParent.Packet.Symbol))
                                cloudwizard.CLQuery(UcGroupAccount.Account, UcGroupAccount.SalesID);
                        }
                        else
                        {
                            Logger.TraceLog("刪除自營雲端 全 " + iptSide);
                            if(cloudwizard.CLDeleteSell(FrmParent.UcGroupAccount.Account, FrmParent.UcGroupAccount.SalesID, FrmParent.Packet.Symbol))
                                cloudwizard.CLQuery(UcGroupAccount.Account, UcGroupAccount.SalesID);
                        }
                    }
                    else
                    {
                        if (list == null)
                            return;
                        //AddCloudOrder
                        CloudOrderInfo InputCloudOrder = new CloudOrderInfo(tempPrice, 最新報價, txtQty.TextBS<int>(iptSide), "");
                        InputCloudOrder.acnt = FrmParent.UcGroupAccount.Account;
                        InputCloudOrder.ae = FrmParent.UcGroupAccount.SalesID;
                        InputCloudOrder.ib = FrmParent.UcGroupAccount.Broker;
                        InputCloudOrder.broker_id = FrmParent.UcGroupAccount.GetBrokerFull();
                        InputCloudOrder.bs = (iptSide == YOrder.SideEnum.買) ? "B" : "S";
                        InputCloudOrder.openclose = FrmParent.comOpenClose.SelectedValue.ToString();
                        InputCloudOrder.isForeign = FrmParent.Packet.IsForeign;
                        InputCloudOrder.exchange = FrmParent.Packet.IsForeign ? FrmParent.Packet.Exchange : "TAIFEX";

                        InputCloudOrder.cp = FrmParent.Packet.CP.ToString();
                        InputCloudOrder.sym = FrmParent.Packet.Symbol;

                        if (FrmParent.wizardForm[Key] != null && cloudwizard != null)
                        {
                            lock (list)
                            {
                                list.Enqueue(InputCloudOrder);
                                cloudwizard.arEvent.Set();
                            }
                        }
                    }
                }
                else if (button == System.Windows.Forms.MouseButtons.Right)
                {
                    if (hti.Row < dgBidAsk.Rows.Fixed + dgBidAsk.Rows.Frozen)  //fix ISSUE #51653
                        return;
                    if (iptSide == YOrder.SideEnum.買)
                    {
                        if (buyCloudList.ContainsKey(tempPrice))
                        {
                            Logger.TraceLog("刪除自營雲端觸價 " + iptSide + " " + tempPrice + " 總數(觸價中)" + buyCloudList[tempPrice].Count + "總雲端單數(觸價中)" + buyCloudList.Count);
                            if(cloudwizard.CLDeleteAll2(FrmParent.UcGroupAccount.Account, FrmParent.UcGroupAccount.SalesID, "B", FrmParent.Packet.Symbol, tempPrice))
                                cloudwizard.CLQuery(UcGroupAccount.Account, UcGroupAccount.SalesID);
                        }
                    }
                    else
                    {
                        if (sellCloudList.ContainsKey(tempPrice))
                        {
                            Logger.TraceLog("刪除自營雲端觸價 " + iptSide + " " + tempPrice + " 總數(觸價中)" + sellCloudList[tempPrice].Count + "總雲端單數(觸價中)" + sellCloudList.Count);
                            if(cloudwizard.CLDeleteAll2(FrmParent.UcGroupAccount.Account, FrmParent.UcGroupAccount.SalesID, "S", FrmParent.Packet.Symbol, tempPrice))
                                cloudwizard.CLQuery(UcGroupAccount.Account, UcGroupAccount.SalesID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog(string.Format("[自點自營雲端單][{0}][Exception]{1} {2}", iptSide, ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Marks cloud orders whose trigger price the latest quote has reached. It sends nothing
        /// itself; it only flags items and asks the wizard to re-query the orders.
        /// </summary>
        private void UpdatePrice_Cloud(Dictionary<double, Queue<CloudOrderInfo>> buy, Dictionary<double, Queue<CloudOrderInfo>> sell)
        {
            if (最新報價 == 0)   //FIX ISSUE#56864開盤前不允許雲端單
                return;
            // Domestic gating differs from UpdatePrice: a nonzero opening price alone marks the
            // morning open. For a product with an afternoon session, no check runs between the
            // morning close and the afternoon hours.
            if (Packet.IsForeign == false)
            {
                if (Is上午盤是否開盤 == false)
                {
                    if (lib.ConvertSafe<double>(lib.GetQuoteByKey("開盤價", Packet.Symbol)) == 0)
                        return;
                    Is上午盤是否開盤 = true;//防止價格回補晚於開盤時間改成收到價格即可
                }
                if (Packet.Is有下午盤 && !Packet.mm下午盤_是否在交易時間() && Packet.mm上午盤_是否收盤() == true)
                    return;
            }
            // Keys are copied before the scan. Items are flagged, not removed, and 是否處理 keeps each
            // item from being reported twice.
            List<double> tempt = new List<double>();
            foreach (var item in buy.Keys)
            {
                tempt.Add(item);
            }
            foreach (double price in tempt)
            {
                foreach (var item in buy[price])
                {
                    if (item.是否處理 == false)
                    {
                        // This is the same crossing test as in touchPriceOrder, but against the
                        // trade price at creation. An order at 100 created at 95 stays pending at
                        // 98 and is marked at 100 or 103.
                        if (!((最新報價 < price && price > item.建立時成交價) ||  //fix ISSUE #46538 發生在回測  paket.bidBuy==5200 要處理點在5300的觸價
                            (最新報價 > price && price < item.建立時成交價)))
                        {
                            item.是否處理 = true;
                            touchPrice_Cloud = true;
                            Logger.TraceLog(string.Format("[自點雲端單][虛擬觸價][觸發更新][買方] {0} [單號]{1} [觸價]{2} [建立成交價]{3} [最新報價]{4}", Packet.Symbol, item.單號, item.設定觸價價格, item.建立時成交價, 最新報價));
                        }
                    }
                }
            }
            tempt = new List<double>();
            foreach (var item in sell.Keys)
            {
                tempt.Add(item);
            }
            foreach (double price in tempt)
            {
                foreach (var item in sell[price])
                {
                    if (item.是否處理 == false)
                    {
                        if (!((最新報價 < price && price > item.建立時成交價) ||  //fix ISSUE #46538  發生在回測  paket.bidBuy==5200 要處理點在5300的觸價
                            (最新報價 > price && price < item.建立時成交價)))
                        {
                            item.是否處理 = true;
                            touchPrice_Cloud = true;
                            Logger.TraceLog(string.Format("[自點雲端單][虛擬觸價][觸發更新][賣方] {0} [單號]{1} [觸價]{2} [建立成交價]{3} [最新報價]{4}", Packet.Symbol, item.單號, item.設定觸價價格, item.建立時成交價, 最新報價));
                        }
                    }
                }
            }
            if (touchPrice_Cloud)//重新取單，處理反應太久的筆數
            {
                touchPrice_Cloud = false;
                var FrmParent = (BRIVATIX72052)wizardSetting.frm.Parent.Parent;
                var Key = BRIVATIX72052.Wizards.CloudWizard.ToString();
                //判斷是否是自營
                if (FrmParent.is自營雲端單)
                {
                    Key = BRIVATIX72052.Wizards.CloudWizard_FuturesDealer.ToString();
                    var cloudwizard = (BRIVATIX.UserControls.OrderBar.MiniTradePlus.CloudWizard_FuturesDealer)FrmParent.wizardForm[Key].Controls[0];
                    // Dealer refreshes are throttled: CLQuery runs only when more than 200 ms have
                    // passed since lastUpdate. The other wizard is queried every time, and the
                    // grid is redrawn right away.
                    if ((DateTime.Now - cloudwizard.lastUpdate).TotalMilliseconds > 200)
                        cloudwizard.CLQuery(UcGroupAccount.Account, UcGroupAccount.SalesID);
                }
                else 
                {
                    ((BRIVATIX.UserControls.OrderBar.MiniTradePlus.CloudWizard)FrmParent.wizardForm[Key].Controls[0]).CLQuery(UcGroupAccount.Account, UcGroupAccount.SalesID, UcGroupAccount.Broker, UcGroupAccount.GetBrokerFull(), "", "", "1");
                    ReDrawCloudOrder();
                }
                Logger.TraceLog("[自點雲端單][虛擬觸價更新紀錄] " + Packet.Symbol);
            }
        }
        /// <summary>
        /// Rebuilds the BidCloudTouch and AskCloudTouch columns of DtOwnBidAsk from buyCloudList
        /// and sellCloudList, with side totals written to row 0.
        /// </summary>
        public void ReDrawCloudOrder()
        {
            try
            {

                totalSell = 0;
                totalBuy = 0;

                // Rows that currently show a count are zeroed first, so prices no longer in the
                // lists lose their old count.
                foreach (DataRow item in DtOwnBidAsk.Select("BidCloudTouch > 0 OR AskCloudTouch > 0"))
                {
                    item["BidCloudTouch"] = 0;
                    item["AskCloudTouch"] = 0;
                }
                DataRow dr = null;
                foreach (double key in buyCloudList.Keys)
                {
                    // Rows.Find looks up by the table's primary key. A price without a row is
                    // skipped and its lots are left out of the totals too. Example: buy 100:[2,3]
                    // and 101:[1] give 5 and 1 on those rows and 6 in row 0.
                    dr = DtOwnBidAsk.Rows.Find(key);
                    if (dr != null)
                    {
                        int tempInt = 0;
                        foreach (var item in buyCloudList[key])
                        {
                            totalBuy = totalBuy + item.口數;
                            tempInt = tempInt + item.口數;
                        }
                        dr["BidCloudTouch"] = tempInt; //更新筆數
                    }
                }
                foreach (double key in sellCloudList.Keys)
                {
                    dr = DtOwnBidAsk.Rows.Find(key);
                    if (dr != null)
                    {
                        int tempInt = 0;
                        foreach (var item in sellCloudList[key])
                        {
                            totalSell = totalSell + item.口數;
                            tempInt = tempInt + item.口數;
                        }
                        dr["AskCloudTouch"] = tempInt; //更新筆數
                    }
                }
                if (DtOwnBidAsk.Rows.Count > 0)
                {
                    DtOwnBidAsk.Rows[0]["BidCloudTouch"] = totalBuy;
                    DtOwnBidAsk.Rows[0]["AskCloudTouch"] = totalSell;
                }
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine(ex.ToString());
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Sends one order derived from a trade on iptSide. Direction "S" keeps the side; any other
        /// value reverses it.
        /// </summary>
        public void SynchronizeOrderMode(YOrder.SideEnum iptSide)
        {
            if (Packet.Symbol == "")
                return;
            string tmpPrice;
            string tmpQty;
            YOrder.SideEnum tmpSide = YOrder.SideEnum.賣;
            string tmpSign;
            if (syncharonizeSetting.SyncharonizeDirection == "S")
            {
                tmpSide = iptSide;
            }
            else
            {
                if (iptSide == YOrder.SideEnum.賣)
                    tmpSide = YOrder.SideEnum.買;
                else
                    tmpSide = YOrder.SideEnum.賣;
            }

            if (tmpSide == YOrder.SideEnum.買)
            {
                // The sign put before SyncharonizeTick follows the order side; for example, a buy
                // with tick 2 passes "+2" to GetQuotePrice.
                tmpSign = "+";
            }
            else
            {
                tmpSign = "-";
            }
            tmpQty = syncharonizeSetting.SyncharonizeLot;
            // Market orders go out with an empty price and IOC and return before any price lookup;
            // limit orders use ROD.
            if (syncharonizeSetting.SyncharonizeKind == YOrder.LimitEnum.市價)
            {
                SendOrder(Packet, tmpSide, "", lib.ConvertSafe<ushort>(tmpQty), YOrder.TmInForceEnum.IOC, false, true, false);
                return;
            }
            tmpPrice = lib.GetQuotePrice(tmpSign + syncharonizeSetting.SyncharonizeTick, Packet.Symbol);
            SendOrder(Packet, tmpSide, tmpPrice, lib.ConvertSafe<ushort>(tmpQty), YOrder.TmInForceEnum.ROD, false, false, false);
        }

        /// <summary>
        /// Cancels own orders on side bs beyond LimitLot, using the counts in DtOwnBidAsk row 0.
        /// </summary>
        private void CheckOrderLimit(string bs)
        {
            LimitLot = wizardSetting.OrderLimitLot;
            //fix 自動偵測高水位單 issue #43492
            if (wizardSetting.OrderLimitFollowMax)
            {
                // The account filter is rewritten to the report's column names and narrowed to
                // this symbol. The limit rises to the absolute lots of the first matching row when
                // that is larger; for example, limit 5 with -8 lots gives 8.
                DataView dvLot = new DataView(Global.OIReport, UcGroupAccount.WhereAccount.Replace("acno", "Account").Replace("sales_id", "Trader") + " AND [Symbol]='" + Packet.Symbol + "'", "", DataViewRowState.CurrentRows);
                if (dvLot.Count > 0 && LimitLot < Math.Abs((int)dvLot[0].Row["Lots"]))
                    LimitLot = Convert.ToUInt16(Math.Abs((int)dvLot[0].Row["Lots"]));
            }

            // The count passed is own quantity minus the limit; for example, OwnBid 8 with limit 5
            // passes 3. It is zero or negative when own quantity does not exceed the limit, and a
            // bs other than B or S does nothing.
            if (bs == "B")
            {
                DelOrder(bs, (ushort)DtOwnBidAsk.Rows[0]["OwnBid"] - LimitLot);
            }
            else if (bs == "S")
            {
                DelOrder(bs, (ushort)DtOwnBidAsk.Rows[0]["OwnAsk"] - LimitLot);
            }
        }

        /// <summary>
        /// 改用ClOrdID來刪單
        /// </summary>
        /// <param name="ClOrdID"></param>
        public void DelOrderByClOrdID(string ClOrdID)
        {
            // Matches the network id, requires remaining quantity on either leg (orig minus change
            // minus trade), and excludes rows marked 不刪.
            DataRow[] drs = Global.OrderTable.Select("network_id = '" + ClOrdID + "' AND ((orig_qty-change_qty-trade_qty) > 0 OR (orig_qty2-change_qty2-trade_qty2) > 0)AND NOT [不刪]", "Sym");
            if (drs.Length == 0) return;

            try
            {
                DataTable dt_DelOrder = Global.OrderTable.Clone();

                // Only the first matching row is considered. An order still being transmitted, or
                // whose network id contains #E_, is left alone, and only the four listed statuses
                // are copied into the cloned table.
                if (drs[0]["status"].ToString() == "傳送中") return;//fix少掉的哪一次要補
                if (drs[0]["network_id"].ToString().IndexOf("#E_") >= 0) return;//fix回報未更新
                if (drs[0]["status"].ToString() == "等待委託" || drs[0]["status"].ToString() == "委託" || drs[0]["status"].ToString() == "部份成交" || drs[0]["status"].ToString() == "減量")
                    dt_DelOrder.ImportRow(drs[0]);
                if (dt_DelOrder.Rows.Count <= 0) return;

                YOrder tmpOrder = new YOrder();

                tmpOrder.UpdtFlag = YOrder.UpdtFlagEnum.刪單;
                foreach (DataRowView drv in dt_DelOrder.DefaultView)
                {
                    tmpOrder.Account = drv["acno"].ToString();
                    tmpOrder.SalesID = drv["sales_id"] is DBNull ? null : drv["sales_id"].ToString();
                    tmpOrder.OrderNo = drv["order_no"].ToString();
                    tmpOrder.SecondaryOrderNo = drv["secondary_orderid"].ToString();
                    // GetYOrderFromDtOrder fills the remaining order fields by reference from the
                    // values set above. A fresh ClOrdID is then generated for the delete request
                    // itself.
                    BRIVATIXOrderLib.GetYOrderFromDtOrder(ref tmpOrder);
                    tmpOrder.IsForeign = lib.ConvertSafe<bool>(drv["is_foreign"]);
                    tmpOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                    tmpOrder.SendOrder();
                }
                tmpOrder = null;
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("DelOrderByClOrdID: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }
    }
}
