/*
 * Sets up and runs a two-leg order form: picSetSymbol_Click reads the form inputs into a new
 * spreadSetting and the PacketA and PacketB packets through FullData, closes the child forms, and
 * hooks order, fail-order and trade callbacks. It then subscribes quote and best bid/ask handlers
 * per symbol. SetSymbol creates the SpreadOrderPart (sop), wires its order events to Order_New,
 * OrderB_New and Order_Change, and rebuilds the DtOwnBidAsk price ladder around a reference
 * computed by sop.Calc. Order_New records a row for each order before sending it and returns that
 * row through the shared drCurOrder field. Order_Change sends a delete, quantity reduction or
 * price change built from an existing order row. The mapping helpers snap prices to Tick steps,
 * and BestGrid_OwnerDrawCell colours ladder cells by their PriceMark value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics.Eventing.Reader;
using C1.Win.C1FlexGrid;
using System.Media;
using System.Linq;

namespace BRIVATIX
{
    // cbxAvgTick 均價 / cbxMarket 追B市價
    // ============================= SpreadOrderPart 回傳 =============================
    public partial class BRIVATIX72050 : TBrivatixForm
    {
        /// <summary>
        /// Sends a leg-B order through Order_New with PacketB; symbol is not read. Any iptSide
        /// other than '+' becomes a sell. Price "0" is passed through as "0" only when
        /// PacketB.Is可市價 is set. Otherwise the fifth-level price on the opposite side is used as a
        /// limit: B_Ask5_Price for a buy, B_Bid5_Price for a sell.
        /// </summary>
        private DataRow OrderB_New(string symbol, char iptSide, string iprPrice, UInt16 BaseQty)
        {
            if (iptSide == '+')
            {
                if (iprPrice == "0")
                {
                    //市價
                    if (PacketB.Is可市價)
                    {
                        drCurOrder = Order_New(PacketB, Order.YOrder.SideEnum.Buy, "0", BaseQty);
                    }
                    else
                    {
                        //訊號比對時送限價
                        drCurOrder = Order_New(PacketB, Order.YOrder.SideEnum.Buy, sop.B_Ask5_Price.ToString(), BaseQty);
                    }

                }
                else
                {
                    //限價
                    drCurOrder = Order_New(PacketB, Order.YOrder.SideEnum.Buy, iprPrice, BaseQty);
                }
            }
            else
            {
                if (iprPrice == "0")
                {
                    //市價
                    if (PacketB.Is可市價)
                    {
                        drCurOrder = Order_New(PacketB, Order.YOrder.SideEnum.Sell, "0", BaseQty);
                    }
                    else
                    {
                        //訊號比對時送限價
                        drCurOrder = Order_New(PacketB, Order.YOrder.SideEnum.Sell, sop.B_Bid5_Price.ToString(), BaseQty);
                    }
                }
                else
                {
                    //限價
                    drCurOrder = Order_New(PacketB, Order.YOrder.SideEnum.Sell, iprPrice, BaseQty);
                }
            }

            // Same row that Order_New stored in the shared drCurOrder field.
            return drCurOrder;
        }

        /// <summary>
        /// Builds a YOrder from the packet's symbol, strike, CP, commodity, account and sales
        /// fields. It adds the order's table row before sending and returns that row. Defaults are
        /// ROD and 自動新平倉.
        /// </summary>
        private DataRow Order_New(TMessagePacket Packet, Order.YOrder.SideEnum iptSide, string iprPrice, UInt16 BaseQty)
        {
            // Cleared first, so an exception in a later step leaves drCurOrder null rather than
            // holding the previous order's row.
            drCurOrder = null;

            Order.YOrder yorder = new Order.YOrder();
            yorder.Symbol = Packet.Symbol;
            yorder.StrikePrice = Packet.StrikePrice.ToString();
            yorder.CP = Packet.CP;
            yorder.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;
            // Only CP 'F' selects 期貨; every other CP value goes to 單式選擇權.
            if (yorder.CP == 'F') { yorder.TradeKind = Order.YOrder.TradeKindEnum.期貨; }
            else { yorder.TradeKind = Order.YOrder.TradeKindEnum.單式選擇權; }
            yorder.Side = iptSide;
            yorder.Price = iprPrice;
            yorder.IsForeign = Packet.IsForeign;
            // Both branches copy Commodity and MaturityYearMonth; only the foreign branch also
            // copies Exchange.
            if (yorder.IsForeign)
            {
                yorder.Exchange = Packet.Exchange;
                yorder.Commodity = Packet.Commodity;
                yorder.MaturityYearMonth = Packet.MaturityYearMonth;
            }
            else
            {
                yorder.Commodity = Packet.Commodity;
                yorder.MaturityYearMonth = Packet.MaturityYearMonth;
            }

            // ROD holds unless the price is "0", in which case the block below overwrites it.
            yorder.TmInForce = Order.YOrder.TmInForceEnum.ROD;
            yorder.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
            yorder.OrdQty = BaseQty;
            yorder.Account = Packet.Account;
            yorder.SalesID = Packet.Sales;
            // Example: OrderB_New with price "0" and Is可市價 set arrives here and gets 市價 with IOC.
            // A fifth-level fallback price such as "17250" keeps ROD, and Limit is left unassigned
            // in this method.
            if (iprPrice == "0")
            {
                yorder.Limit = Order.YOrder.LimitEnum.市價;
                yorder.TmInForce = Order.YOrder.TmInForceEnum.IOC;
            }

            // Records whether this call stopped timerUpdateDB, so only a timer stopped here is
            // restarted after the send. A timer that was already stopped stays stopped.
            bool w0Timer已停 = false;
            if (Global.IsUpdateDBEachTime)
            {
                // 停止 Timer
                if (Global.timerUpdateDB.Enabled) { Global.timerUpdateDB.Stop(); w0Timer已停 = true; }
            }
            // ClOrdID is assigned before OrderNewRecord receives yorder by ref, so the record is
            // made from an order that already carries its id.
            yorder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();

            // 資料表新增委託記錄
            drCurOrder = BRIVATIXOrderLib.OrderNewRecord(ref yorder);
            // The row is created and flagged before SendOrder, so it is already in the table when
            // the order goes out.
            drCurOrder["本機"] = false;
            drCurOrder["is送單中"] = true;

            // send
            yorder.SendOrder();
            // Called once per new order, after the send; Order_Change takes ids from GetNetworkId
            // without calling this.
            BRIVATIXOrderLib.WriteNetworkId();

            // The timer is restarted when it was running before the send.
            if (Global.IsUpdateDBEachTime)
            {
                // 啟動 Timer
                if (w0Timer已停)
                    Global.timerUpdateDB.Start();
            }


            yorder = null;
            return drCurOrder;
        }

        // 刪改單
        private void Order_Change(DataRow row, string newPrice, UInt16 qty)
        {
            // Starts as a 刪單 request built from the order row. A nonzero qty turns it into 減量;
            // otherwise a non-null newPrice turns it into 改價. Foreign rows have newPrice forced to
            // null and qty to 0, so they are always sent as 刪單.
            Order.YOrder yorder = new Order.YOrder();
            yorder.IsForeign = lib.ConvertSafe<bool>(row["is_foreign"]);
            if (yorder.IsForeign)
            {
                yorder.Exchange = row["exchange"].ToString();
                yorder.Commodity = row["comm_id"].ToString();
                yorder.MaturityYearMonth = row["comm_id_month"].ToString();
                newPrice = null;
                qty = 0;
                // Remaining quantity is orig_qty − change_qty − trade_qty, for example 5 − 1 − 2 =
                // 2. The unboxing casts require these columns to hold Int16 values.
                yorder.OrdQty = (UInt16)((Int16)row["orig_qty"] - (Int16)row["change_qty"] - (Int16)row["trade_qty"]);
            }
            else
            {
                yorder.Commodity = row["comm_id"].ToString();
                yorder.MaturityYearMonth = row["comm_id_month"].ToString();
            }
            yorder.UpdtFlag = Order.YOrder.UpdtFlagEnum.刪單;
            yorder.Account = row["acno"].ToString();
            // A DBNull sales_id becomes null, not an empty string.
            yorder.SalesID = row["sales_id"] != DBNull.Value ? row["sales_id"].ToString() : null;
            yorder.OrderNo = row["order_no"].ToString();
            yorder.SecondaryOrderNo = row["secondary_orderid"].ToString();
            // Fields assigned after this call take precedence over anything it sets on yorder.
            BRIVATIXOrderLib.GetYOrderFromDtOrder(ref yorder);
            yorder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();


            // qty is checked first, so when both qty and newPrice are given only the reduction is
            // sent.
            if (qty != 0) // 減量
            {
                yorder.UpdtFlag = Order.YOrder.UpdtFlagEnum.減量;
                yorder.OrdQty = qty;
            }
            else if (newPrice != null) // 改價
            {
                decimal oldPrice = lib.ConvertSafe<decimal>(row["price"]);
                decimal oldStopPrice = lib.ConvertSafe<decimal>(row["stop_price"]);
                yorder.UpdtFlag = Order.YOrder.UpdtFlagEnum.改價;
                // Maps the row's offset text to OrderKind; any value not listed, including an
                // empty string, falls to 自動新平倉.
                switch (row["offset"].ToString())
                {
                    case "新":
                        yorder.OrderKind = Order.YOrder.OrderKindEnum.新倉;
                        break;
                    case "平":
                        yorder.OrderKind = Order.YOrder.OrderKindEnum.平倉;
                        break;
                    case "沖":
                        yorder.OrderKind = Order.YOrder.OrderKindEnum.當沖;
                        break;
                    default://"自":
                        yorder.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                        break;
                }
                if (newPrice == "0")
                {
                    // Price "0" resends the row's remaining quantity as 市價 with IOC, computed the
                    // same way as the foreign remaining quantity above.
                    yorder.TmInForce = Order.YOrder.TmInForceEnum.IOC;//FOK不允許改價時成交
                    yorder.Limit = Order.YOrder.LimitEnum.市價;
                    yorder.Price = "0";
                    yorder.OrdQty = (UInt16)((Int16)row["orig_qty"] - (Int16)row["change_qty"] - (Int16)row["trade_qty"]);
                }
                else if (oldStopPrice == 0)
                {
                    // The row has no stop price, so only the limit price changes.
                    yorder.Limit = Order.YOrder.LimitEnum.限價;
                    yorder.Price = newPrice;
                }
                else if (oldPrice == 0)
                {
                    // The row has a stop price but a zero price, so the new value becomes the stop
                    // price and the price stays "0".
                    yorder.Limit = Order.YOrder.LimitEnum.停損價;
                    yorder.Price = "0";
                    yorder.StopPrice = newPrice;
                }
                else
                {
                    // Both prices are set, so the limit keeps its distance from the stop. Example:
                    // price 100, stop 98, newPrice "101" gives spread 3, price "103" and stop
                    // "101".
                    decimal spread = lib.ConvertSafe<decimal>(newPrice) - oldStopPrice;
                    yorder.Limit = Order.YOrder.LimitEnum.停損限價;
                    yorder.Price = (oldPrice + spread).ToString();
                    yorder.StopPrice = newPrice;
                }
                // Only the 改價 path receives a second id in ClOrdID2.
                yorder.ClOrdID2 = BRIVATIXOrderLib.GetNetworkId();
            }

            // Flags the row before the send, as Order_New does for new rows.
            row["is送單中"] = true;
            yorder.SendOrder();

            yorder = null;
        }

        #region 價差處理
        // 成功價差
        private decimal mappingPrice(decimal realPrice)
        {
            // Snaps realPrice to the first DtOwnBidAsk row whose Price lies within half a Tick on
            // either side, and returns the input unchanged when no row matches. Example: Tick 1
            // and realPrice 100.3 give bounds 99.8 to 100.8, which picks a ladder row of 100.
            decimal s價差上界 = realPrice + spreadSetting.Tick / 2;
            decimal s價差下界 = realPrice - spreadSetting.Tick / 2;
            DataRow[] s上下界curPrices = DtOwnBidAsk.Select("Price <= " + s價差上界 + " and Price >= " + s價差下界);
            if (s上下界curPrices.Length > 0)
            {
                realPrice = (Decimal)(s上下界curPrices[0]["Price"]);
            }
            return realPrice;
        }

        private decimal mappingPriceAsk(decimal realPrice)
        {
            // Rounds down to a Tick multiple, for example Tick 5 turns 1233 into 1230. Exact
            // multiples are unchanged, and a Tick of zero throws DivideByZeroException.
            return System.Math.Floor(realPrice / spreadSetting.Tick) * spreadSetting.Tick;
        }

        private decimal mappingPriceBid(decimal realPrice)
        {
            // Rounds up to a Tick multiple, for example Tick 5 turns 1233 into 1235. Exact
            // multiples are unchanged.
            return System.Math.Ceiling(realPrice / spreadSetting.Tick) * spreadSetting.Tick;
        }
        #endregion

        public void SetVerticalScrollbarToMiddle(string FlowSymbol)
        {
            if (sop == null) return;
            // Centres the grid on sop.vm成x成, or on spreadSetting.Reference when that value is 0.
            decimal dRowPoint = sop.vm成x成;
            if (dRowPoint == 0)
            {
                dRowPoint = spreadSetting.Reference;
            }
            // Find searches on the DefaultView sort key and returns -1 when the price is absent,
            // in which case nothing scrolls.
            var dRowPointIndex = DtOwnBidAsk.DefaultView.Find(dRowPoint);

            if (dRowPointIndex >= 0 && dRowPointIndex + 1 < dgBidAsk.Rows.Count)
            {
                var pt = dgBidAsk.ScrollPosition;
                // The grid row is taken as the view index plus one. Scrolling to minus that row's
                // Top plus half the grid height places the row at the vertical centre.
                pt.Y = -dgBidAsk.Rows[dRowPointIndex + 1].Top + dgBidAsk.Height / 2;
                dgBidAsk.ScrollPosition = pt;
            }
        }
        #region 報價更動
        private void FullData()
        {
            // Tolerance and follow-up settings are loaded first, then base prices, lots and
            // packets.
            mm設定條件();

            spreadSetting.xx基準價A = lib.ConvertSafe<decimal>(tbxReferenceValueA.Text);
            spreadSetting.xx基準價B = lib.ConvertSafe<decimal>(tbxReferenceValueB.Text);
            spreadSetting.xx口數A = lib.ConvertSafe<int>(tbxLotA.Text);
            spreadSetting.xx口數B = lib.ConvertSafe<int>(tbxLotB.Text);
            // The lot fields keep their sign in xx口數 but have "-" stripped for SendLot: "-2" gives
            // xx口數A = -2 and SendLotA = 2.
            spreadSetting.SendLotA = lib.ConvertSafe<UInt16>(tbxLotA.Text.Replace("-", ""));
            spreadSetting.SendLotB = lib.ConvertSafe<UInt16>(tbxLotB.Text.Replace("-", ""));

            PacketA = FillPacket(commodityList1.SelectedSymbol);
            PacketB = FillPacket(commodityList2.SelectedSymbol);

            PacketA.Group = (String)ucGroupAccount1.combo_Group.SelectedValue;
            PacketA.Account = ucGroupAccount1.combo_Actno.SelectedValue.ToString();
            // Reads sales_id from the selected account item's DataRowView, so an account must be
            // selected in each combo.
            PacketA.Sales = ((DataRowView)ucGroupAccount1.combo_Actno.Items[ucGroupAccount1.combo_Actno.SelectedIndex])["sales_id"].ToString();
            PacketB.Group = (String)ucGroupAccount2.combo_Group.SelectedValue;
            PacketB.Account = ucGroupAccount2.combo_Actno.SelectedValue.ToString();
            PacketB.Sales = ((DataRowView)ucGroupAccount2.combo_Actno.Items[ucGroupAccount2.combo_Actno.SelectedIndex])["sales_id"].ToString();

            // TickValue is lots × point value × rate, for example −2 × 50 × 1 = −100, so its sign
            // follows the lot text.
            spreadSetting.TickValue1 = ((decimal)spreadSetting.xx口數A) * Convert.ToDecimal(Formula.getComPointValue(commodityList1.SelectedCommodityValue)) * lib.ConvertSafe<decimal>(tbxRateA.Text.ToString());
            spreadSetting.TickValue2 = ((decimal)spreadSetting.xx口數B) * Convert.ToDecimal(Formula.getComPointValue(commodityList2.SelectedCommodityValue)) * lib.ConvertSafe<decimal>(tbxRateB.Text.ToString());
            spreadSetting.TickA = Convert.ToDecimal(Formula.getMultiplyTick(commodityList1.SelectedSymbol, Convert.ToDouble(spreadSetting.xx基準價A)));
            spreadSetting.TickB = Convert.ToDecimal(Formula.getMultiplyTick(commodityList2.SelectedSymbol, Convert.ToDouble(spreadSetting.xx基準價B)));
            // Set only after every field above has been filled without an exception;
            // picSetSymbol_Click checks it before subscribing.
            spreadSetting.Selected = true;
        }

        void mm設定條件()
        {
            // Copies each text box into spreadSetting through ConvertSafe; no range checks are
            // made here.
            spreadSetting.xx可容忍續掛金額差 = lib.ConvertSafe<decimal>(itb可容認續掛金額差.Text);
            spreadSetting.可容忍續掛委1量 = lib.ConvertSafe<int>(itb可容忍續掛金額委託量.Text);
            spreadSetting.可容忍最大偏離金額 = lib.ConvertSafe<int>(itb可容忍最大偏離金額.Text);
            spreadSetting.A續掛委1量 = lib.ConvertSafe<int>(itbA續掛委1量.Text);
            spreadSetting.A要成交B追1量 = lib.ConvertSafe<int>(itbA要成交B追1量.Text);
            spreadSetting.A改追委1量 = lib.ConvertSafe<int>(itbA改追委1量.Text);
            spreadSetting.B市價轉掛價追量 = lib.ConvertSafe<int>(itbB市價轉掛價追量.Text);
            spreadSetting.B市價轉掛價掛量 = lib.ConvertSafe<int>(itbB市價轉掛價掛量.Text);
            spreadSetting.A預掛檔數 = lib.ConvertSafe<int>(itbA預掛檔數.Text);
            spreadSetting.A調整續掛 = lib.ConvertSafe<int>(itbA調整續掛.Text);
            spreadSetting.is停利 = cbxStopProfit.Checked;
            spreadSetting.xx停利金額 = lib.ConvertSafe<decimal>(itb停利金額.Text);
            spreadSetting.is補回 = cbxCover.Checked;
        }

        // 填充 Packet 資料
        private TMessagePacket FillPacket(String symbol)
        {
            // Only Symbol is set here; FillPacketBySymbol fills in the remaining packet fields.
            TMessagePacket packet = new TMessagePacket { Symbol = symbol };
            lib.FillPacketBySymbol(packet);
            return packet;
        }

        private void picSetSymbol_Click(object sender, EventArgs e)
        {
            // Clears the old sop's sell and then buy orders before its settings object is
            // replaced.
            if (sop != null)
            {
                mm清除所有賣單();
                mm清除所有買單();
            }
            // A fresh settings object is created; SetSymbol later hands this same object to the
            // new sop, so both share it.
            spreadSetting = new SpreadSetting();
            FullData();
            mm重新計數AB成交委託();
            spreadSetting.Tick = lib.ConvertSafe<decimal>(tbxTick.Text.Trim());
            // The entry counts both sides, so it is halved with integer division: 20 or 21 both
            // give 10 ticks above and below the reference, for a ladder of 21 prices.
            spreadSetting.TickCount = lib.ConvertSafe<int>(tbxTickCount.Text.Trim()) / 2;
            spreadSetting.xx作均價 = lib.ConvertSafe<int>(cbxAvgTick.Text);
            spreadSetting.is追B市價 = cbxMarket.Checked;
            switch (cbxABidAsk.Text)
            {
                case "委1": spreadSetting.xxB買賣價 = SpreadSetting.mm買賣價.委1; break;
                case "追1": spreadSetting.xxB買賣價 = SpreadSetting.mm買賣價.追1; break;
            }
            switch (cbxBBidAsk.Text)
            {
                case "委2": spreadSetting.xxB買賣價 = SpreadSetting.mm買賣價.委2; break;
                case "委1": spreadSetting.xxB買賣價 = SpreadSetting.mm買賣價.委1; break;
                case "追2": spreadSetting.xxB買賣價 = SpreadSetting.mm買賣價.追2; break;
                case "追1": spreadSetting.xxB買賣價 = SpreadSetting.mm買賣價.追1; break;
            }
            if (PacketA == null) return;
            // Resize handlers are detached before Close so that frmAB_Resize does not run for
            // forms being discarded.
            if (frmA != null)
            {
                frmA.Resize -= frmAB_Resize;
                frmA.Close();
                frmA = null;
            }
            if (frmB != null)
            {
                frmB.Resize -= frmAB_Resize;
                frmB.Close();
                frmB = null;
            }
            button1_Click(null, null);
            System.Threading.Thread.Sleep(0);//重新建構事件分派的合作訊息循環
            Application.DoEvents();
            // Returns without any subscriptions when Selected is false.
            if (!spreadSetting.Selected) return;


            // 新增 委託回報的 Callback Function
            ThreadCallBack.GotOrder_7205 -= Order_ItemChanged;
            // Removing before adding keeps exactly one subscription across repeated clicks,
            // because removing a handler that is not attached does nothing.
            ThreadCallBack.GotOrder_7205 += Order_ItemChanged;
            // 新增 委託回報 FailOrder 的 Callback Function
            ThreadCallBack.GotFailOrder_7205 -= FailOrder_ItemChanged;
            ThreadCallBack.GotFailOrder_7205 += FailOrder_ItemChanged;
            // 新增 成交回報的 Callback Function
            OIReport.GotTrade_7205 -= Trade_ItemChanged;
            OIReport.GotTrade_7205 += Trade_ItemChanged;

            tbxSendLot.txtQty.Text = spreadSetting.SendLotA.ToString();
            infoOIProfit1.is顯示損益金額 = false;
            infoOIProfit2.is顯示損益金額 = false;
            infoOIProfit1.UcGroupAccount = ucGroupAccount1;
            infoOIProfit2.UcGroupAccount = ucGroupAccount2;
            infoOIProfit1.PacketChange(PacketA);
            infoOIProfit2.PacketChange(PacketB);
            ShowBRIVATIX72052();
            // On failure the form has already hooked the order and trade callbacks, but the quote
            // subscriptions below are skipped.
            if (!SetSymbol()) return;
            frmA.numberScroll1.txtQty.Text = Math.Abs((int)sop.spreadSetting.SendLotA).ToString();
            frmB.numberScroll1.txtQty.Text = Math.Abs((int)sop.spreadSetting.SendLotB).ToString();

            // Hands the open-interest views from both info panels to sop.
            sop.A_OI = infoOIProfit1.dvOI;
            sop.B_OI = infoOIProfit2.dvOI;
            #region 行情訂閱
            // Quote handlers are kept per symbol. Delegate equality compares both the target and
            // the method, so this form's handler is added only if it is not already in the
            // invocation list. If A and B share one symbol, both handlers end up on that key.
            if (ThreadCallBack.dictGotQuote_7205.ContainsKey(PacketA.Symbol))
            {
                bool w不重複訂閱 = false;
                if (ThreadCallBack.dictGotQuote_7205[PacketA.Symbol] != null)
                {
                    foreach (Delegate de in ThreadCallBack.dictGotQuote_7205[PacketA.Symbol].GetInvocationList())
                    {
                        if (de.Equals(new Global.EventHandlerArg1(A_Quote_ItemChanged)))
                        {
                            w不重複訂閱 = true;
                            break;
                        }
                    }
                }
                if (!w不重複訂閱)
                {
                    ThreadCallBack.dictGotQuote_7205[PacketA.Symbol] = (Global.EventHandlerArg1)Delegate.Combine(ThreadCallBack.dictGotQuote_7205[PacketA.Symbol], new Global.EventHandlerArg1(A_Quote_ItemChanged));
                }
            }
            else
            {
                // The first subscriber for a symbol creates the dictionary entry.
                ThreadCallBack.dictGotQuote_7205.Add(PacketA.Symbol, new Global.EventHandlerArg1(A_Quote_ItemChanged));
            }

            if (ThreadCallBack.dictGotQuote_7205.ContainsKey(PacketB.Symbol))
            {
                bool w不重複訂閱 = false;
                if (ThreadCallBack.dictGotQuote_7205[PacketB.Symbol] != null)
                {
                    foreach (Delegate de in ThreadCallBack.dictGotQuote_7205[PacketB.Symbol].GetInvocationList())
                    {
                        if (de.Equals(new Global.EventHandlerArg1(B_Quote_ItemChanged)))
                        {
                            w不重複訂閱 = true;
                            break;
                        }
                    }
                }
                if (!w不重複訂閱)
                {
                    ThreadCallBack.dictGotQuote_7205[PacketB.Symbol] = (Global.EventHandlerArg1)Delegate.Combine(ThreadCallBack.dictGotQuote_7205[PacketB.Symbol], new Global.EventHandlerArg1(B_Quote_ItemChanged));
                }
            }
            else
            {
                ThreadCallBack.dictGotQuote_7205.Add(PacketB.Symbol, new Global.EventHandlerArg1(B_Quote_ItemChanged));
            }
            #endregion
            #region 最優價訂閱
            // Uses the same de-duplicating pattern as the quote subscriptions, this time for best
            // bid/ask handlers.
            if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey(PacketA.Symbol))
            {
                bool w不重複訂閱 = false;
                if (ThreadCallBack.dictGotBestBidAsk_7205[PacketA.Symbol] != null)
                {
                    foreach (Delegate de in ThreadCallBack.dictGotBestBidAsk_7205[PacketA.Symbol].GetInvocationList())
                    {
                        if (de.Equals(new Global.EventHandlerArg1(A_BestBidAsk_ItemChanged)))
                        {
                            w不重複訂閱 = true;
                            break;
                        }
                    }
                }
                if (!w不重複訂閱)
                {
                    ThreadCallBack.dictGotBestBidAsk_7205[PacketA.Symbol] = (Global.EventHandlerArg1)Delegate.Combine(ThreadCallBack.dictGotBestBidAsk_7205[PacketA.Symbol], new Global.EventHandlerArg1(A_BestBidAsk_ItemChanged));
                }
            }
            else
            {
                ThreadCallBack.dictGotBestBidAsk_7205.Add(PacketA.Symbol, new Global.EventHandlerArg1(A_BestBidAsk_ItemChanged));
            }

            if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey(PacketB.Symbol))
            {
                bool w不重複訂閱 = false;
                if (ThreadCallBack.dictGotBestBidAsk_7205[PacketB.Symbol] != null)
                {
                    foreach (Delegate de in ThreadCallBack.dictGotBestBidAsk_7205[PacketB.Symbol].GetInvocationList())
                    {
                        if (de.Equals(new Global.EventHandlerArg1(B_BestBidAsk_ItemChanged)))
                        {
                            w不重複訂閱 = true;
                            break;
                        }
                    }
                }

                if (!w不重複訂閱)
                {
                    ThreadCallBack.dictGotBestBidAsk_7205[PacketB.Symbol] = (Global.EventHandlerArg1)Delegate.Combine(ThreadCallBack.dictGotBestBidAsk_7205[PacketB.Symbol], new Global.EventHandlerArg1(B_BestBidAsk_ItemChanged));
                }
            }
            else
            {
                ThreadCallBack.dictGotBestBidAsk_7205.Add(PacketB.Symbol, new Global.EventHandlerArg1(B_BestBidAsk_ItemChanged));
            }
            #endregion
            // Row-filtered views on the shared BestOrder table, one per symbol, ordered by
            // ascending TickNo.
            DvBestOrderA = new DataView(Global.DsBestOrder.Tables["BestOrder"]
            , "Sym='" + PacketA.Symbol + "'", "TickNo asc", DataViewRowState.CurrentRows);
            DvBestOrderB = new DataView(Global.DsBestOrder.Tables["BestOrder"]
            , "Sym='" + PacketB.Symbol + "'", "TickNo asc", DataViewRowState.CurrentRows);
            cbxASendbyB_CheckedChanged(null, null);
            BRIVATIX72051_Resize(null, null);
            is執行中 = false;
            btnRun_Click(null, null);
        }

        // 委託價格位置及最新價格 Mark 色彩
        private void BestGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                // Ignores fixed rows and any row index outside the grid.
                if (e.Row < dgBidAsk.Rows.Fixed || e.Row >= dgBidAsk.Rows.Count) return;
                string s0列名字 = dgBidAsk.Cols[e.Col].Name;
                if (s0列名字.Equals("Price"))
                    if (e.Row == dgBidAsk.Rows.Fixed)
                    {
                        // The first non-fixed row, kept in place by Rows.Frozen = 1, shows
                        // sop.rm成x成 without decimals instead of its own price.
                        e.Text = sop.rm成x成.ToString("0");
                    }
                    else if (dgBidAsk[e.Row, "PriceMark"] != null
                     && (UInt16)dgBidAsk[e.Row, "PriceMark"] > (UInt16)0)
                    {
                        // Matches exact PriceMark values only. A value combined with the 32 or 64
                        // bits set in SetSymbol, such as 1 | 32 = 33, matches no case and keeps
                        // the default style.
                        switch ((UInt16)dgBidAsk[e.Row, "PriceMark"])
                        {
                            case 256://最後價格的價格底色
                                e.Style = dgBidAsk.Styles["LastPrice"];
                                break;
                            case 2:
                            case 3:
                                e.Style = dgBidAsk.Styles["BAvgPrice"];
                                break;
                            case 4:
                            case 5:
                                e.Style = dgBidAsk.Styles["SAvgPrice"];
                                break;
                            case 1:
                                e.Style = dgBidAsk.Styles["Mark"];
                                break;
                            case 257://最後價格的價格顏色
                                e.Style = dgBidAsk.Styles["LastPriceMark"];
                                break;
                        }
                    }
            }
            catch (Exception ex)
            {
                // Errors are logged and flushed, and painting of other cells continues.
                Global.swLog.WriteLine("BRIVATIX7205 BestGrid_OwnerDrawCell: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        private Boolean SetSymbol()
        {
            // Each call creates a new sop with empty buy and sell dictionaries. It shares
            // this.spreadSetting, so later changes made through either reference are seen by both.
            sop = new SpreadOrderPart();
            sop.Push比Socket先收到委託 = Global.Push比Socket先收到委託;
            sop.swLog = Global.swTraceLog;
            sop.buyList = new Dictionary<Decimal, SpreadOrderInfo>();
            sop.sellList = new Dictionary<Decimal, SpreadOrderInfo>();
            sop.spreadSetting = this.spreadSetting;
            sop.spreadSetting.SymbolA = PacketA.Symbol;
            sop.spreadSetting.SymbolB = PacketB.Symbol;
            //Callback
            sop.Order_New += new SpreadOrderPart.Order_New_Evnet(Order_New);
            sop.OrderA_New += new SpreadOrderPart.Order_New_Evnet(OrderA_New);
            sop.OrderB_New += new SpreadOrderPart.Order_New_Evnet(OrderB_New);
            sop.Order_Change += new SpreadOrderPart.Order_Change_Evnet(Order_Change);
            sop.Order_Delete += new SpreadOrderPart.Order_Delete_Evnet(Order_Delete);

            // Rows.Find searches by primary key, so both symbols need rows in the Quote table.
            rowQuote1 = Global.Ds.Tables["Quote"].Rows.Find(PacketA.Symbol);
            rowQuote2 = Global.Ds.Tables["Quote"].Rows.Find(PacketB.Symbol);
            sop.A_Ask1_Price = Convert.ToDecimal(rowQuote1["AskPrice"]);
            sop.A_Ask1_Size = Convert.ToInt32(rowQuote1["AskSize"]);
            sop.A_Price = Convert.ToDecimal(rowQuote1["Price"]);
            sop.A_Bid1_Price = Convert.ToDecimal(rowQuote1["BidPrice"]);
            sop.A_Bid1_Size = Convert.ToInt32(rowQuote1["BidSize"]);

            sop.B_Ask1_Price = Convert.ToDecimal(rowQuote2["AskPrice"]);
            sop.B_Ask1_Size = Convert.ToInt32(rowQuote2["AskSize"]);
            sop.B_Price = Convert.ToDecimal(rowQuote2["Price"]);
            sop.B_Bid1_Price = Convert.ToDecimal(rowQuote2["BidPrice"]);
            sop.B_Bid1_Size = Convert.ToInt32(rowQuote2["BidSize"]);

            // If any of the six prices is 0, empty reference boxes are filled from
            // GetQuotePrice("參考價") and read again. The loop runs at most 33 passes of 100 ms,
            // about 3.3 seconds, and stops once both last prices are nonzero.
            if (
              sop.A_Bid1_Price == 0 || sop.A_Price == 0 || sop.A_Ask1_Price == 0
              || sop.B_Bid1_Price == 0 || sop.B_Price == 0 || sop.B_Ask1_Price == 0
              )
            {
                MessageBox.Show("商品未開盤或未取得報價,將以參考價或設定值代入", "");
                for (int w0等候次數 = 0; w0等候次數 <= 32; w0等候次數++)
                {
                    if (itbRefA.Text == "")
                    {
                        itbRefA.Text = lib.GetQuotePrice("參考價", PacketA.Symbol);
                    }
                    sop.A_Price = lib.ConvertSafe<decimal>(itbRefA.Text);
                    if (itbRefB.Text == "")
                    {
                        itbRefB.Text = lib.GetQuotePrice("參考價", PacketB.Symbol);
                    }

                    sop.B_Price = lib.ConvertSafe<decimal>(itbRefB.Text);
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);

                    if (sop.A_Price != 0 && sop.B_Price != 0)
                    {
                        break;
                    }
                }
            }

            // Every bid and ask level from 1 to 4 on each leg starts equal to the last price.
            sop.A_Bid4_Price = sop.A_Ask4_Price = sop.A_Bid3_Price = sop.A_Ask3_Price = sop.A_Bid2_Price = sop.A_Ask2_Price = sop.A_Bid1_Price = sop.A_Ask1_Price = sop.A_Price;
            sop.B_Bid4_Price = sop.B_Ask4_Price = sop.B_Bid3_Price = sop.B_Ask3_Price = sop.B_Bid2_Price = sop.B_Ask2_Price = sop.B_Bid1_Price = sop.B_Ask1_Price = sop.B_Price;
            spreadSetting.IsRun = true;
            decimal result = sop.Calc(sop.A_Price, sop.B_Price);
            DataTable priceTable = new DataTable();
            priceTable.Columns.Add("Price", typeof(decimal));

            try
            {
                // Reference is result rounded to the nearest Tick multiple: result 123.4 with Tick
                // 0.5 gives Round(246.8) = 247, times 0.5 = 123.5. Decimal Math.Round sends
                // midpoints to the even value. A Tick of 0 throws here, and the catch then returns
                // false.
                spreadSetting.Reference = Math.Round(result / spreadSetting.Tick) * spreadSetting.Tick;
                priceTable.Rows.Add(new Object[] { spreadSetting.Reference });
                // Example: Reference 100, Tick 1 and TickCount 2 add 100, 101, 99, 102 and 98.
                for (decimal i = (decimal)0; i < (decimal)spreadSetting.TickCount; i++)
                {
                    decimal up = spreadSetting.Reference + ((i + 1) * spreadSetting.Tick);
                    decimal down = spreadSetting.Reference - ((i + 1) * spreadSetting.Tick);

                    priceTable.Rows.Add(new Object[] { up });
                    priceTable.Rows.Add(new Object[] { down });
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLogFlush(ex.ToString());
                return false;
            }

            DataTable distinctPriceTable = priceTable.DefaultView.ToTable(true, "Price");
            // 報價排列
            DataView dv = distinctPriceTable.DefaultView; dv.Sort = "Price ASC"; //createView
            // Position of the unrounded result in the ascending list. When result is not exactly a
            // ladder price, Find returns -1 and the distance column below becomes i + 1.
            var dv_index = dv.Find(result);

            DtOwnBidAsk.Clear();
            // The "1=2" filter hides every row from the bound view while the table is refilled; it
            // is cleared after AcceptChanges.
            DtOwnBidAsk.DefaultView.RowFilter = "1=2"; //CreateView

            // A leading row whose Price is decimal.MaxValue is added before the ladder prices.
            DtOwnBidAsk.Rows.Add(new Object[] { "", 0, 0, 0, "", 0, 0, decimal.MaxValue, 0, "", 0, 0, 0, "" });
            // The loop walks the ascending view backwards, so prices are added from highest to
            // lowest. Each row's second column is its distance in ticks from result: for the
            // ladder 98 to 102 with result 100 at index 2, row 102 gets 2 and row 100 gets 0.
            for (int i = dv.Count - 1; i > -1; i--)
            {
                DtOwnBidAsk.Rows.Add(new Object[]
                {"", Math.Abs(i- dv_index), 0, 0, "", 0 , 0, dv[i][0], 0,"", 0, 0 , 0, ""});
            }
            // Bit 32 marks the highest ladder price (row 1, after the leading row) and bit 64 the
            // lowest. PriceMark must hold UInt16 values for these unboxing casts.
            DtOwnBidAsk.Rows[1]["PriceMark"] = (UInt16)DtOwnBidAsk.Rows[1]["PriceMark"] | 32;
            DtOwnBidAsk.Rows[DtOwnBidAsk.Rows.Count - 1]["PriceMark"] = (UInt16)DtOwnBidAsk.Rows[DtOwnBidAsk.Rows.Count - 1]["PriceMark"] | 64;
            DtOwnBidAsk.AcceptChanges();
            DtOwnBidAsk.DefaultView.RowFilter = "";
            // Pins the leading row above the scrolling ladder.
            dgBidAsk.Rows.Frozen = 1;
            // The ladder must be populated before UpdatePrice and the centring scroll run.
            UpdatePrice();

            SetVerticalScrollbarToMiddle("");
            mm計數在倉金額套數();

            // The stop time appears in the title only when dateTimePickerEnd is checked.
            if (dateTimePickerEnd.Checked)
            {
                this.Text = PacketA.SymbolFullName + "/" + PacketB.SymbolFullName
                    + " 程式停止時間 " + xx最後交易時間.ToString("yyyy/MM/dd HH:mm:ss");
            }
            else
            {
                this.Text = "未設定程式停止時間";
            }
            return true;
        }
        #endregion
    }
}
