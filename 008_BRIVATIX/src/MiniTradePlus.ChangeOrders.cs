/*
 * Builds and sends new orders from the mini trade panel, and sends price changes or 刪單 requests
 * for existing order rows. SendOrder turns a quote packet plus side, price and quantity into a
 * YOrder. It picks the limit type from the touch and market flags, and can turn the order into a
 * two-sided quote whose second leg is offset by a DQuoteDiff tier and snapped onto DtOwnBidAsk by
 * GetClosetPrice. It then confirms, records and sends the order once per account. ChangeOrder
 * rebuilds a YOrder from a stored order row and sends it, and the mouse-enter handler moves focus
 * to the quantity box.
 */
using System.Diagnostics;

namespace BRIVATIX
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Order;
    using C1.Win.C1FlexGrid;

    public partial class MiniTradePlus : UserControl
    {
        /// <summary>
        /// Returns the populated order, or null when the confirmation dialog is cancelled or the
        /// selected group has no accounts. In group mode one YOrder is reused for every account, so
        /// the returned object carries the last account's fields.
        /// </summary>
        public YOrder SendOrder(
          string OpenClose,
          string account,
          string sales_id,
          string branch,
          TMessagePacket packet,
          YOrder.SideEnum iptSide,
          string iprPrice,
          ushort BaseQty,
          YOrder.TmInForceEnum TmInForce,
          bool isTouch,
          bool isMarket,
          bool isRealTouch)
        {
            YOrder SOrder = new YOrder();
            SOrder.ListID = this.ManualOrderListID;
            SOrder.UpdtFlag = YOrder.UpdtFlagEnum.新增;
            // packet.CP picks the trade kind: 'F' is 期貨, 'Y' is 期貨 with IsCrossMonth set, and any
            // other value is 單式選擇權. The quote branch below may later change these to the matching
            // 報價 kinds.
            switch (packet.CP)
            {
                case 'F':
                    SOrder.TradeKind = YOrder.TradeKindEnum.期貨;
                    break;
                case 'Y':
                    SOrder.TradeKind = YOrder.TradeKindEnum.期貨;
                    SOrder.IsCrossMonth = true;
                    break;
                default:
                    SOrder.TradeKind = YOrder.TradeKindEnum.單式選擇權;
                    break;
            }
            // Real touch applies only when the wizard also has RealTouchRun on; otherwise the flag
            // is ignored and the order falls to the later branches. The incoming price becomes the
            // stop price, and TmInForce is not set here unless the quote branch sets it later.
            if (isRealTouch && this.wizardSetting.RealTouchRun)
            {
                SOrder.Limit = this.wizardSetting.RealTouchKind;
                SOrder.StopPrice = iprPrice;
                if (SOrder.Limit == YOrder.LimitEnum.停損限價)
                {
                    // For 停損限價 the limit price is derived by getPrice from the stop price, the
                    // side and Real_LimitTick ticks; other real-touch kinds send Price "0".
                    SOrder.Price = this.getPrice(iptSide, packet, lib.ConvertSafe<double>(SOrder.StopPrice), lib.ConvertSafe<int>(this.wizardSetting.Real_LimitTick));
                }
                else
                {
                    SOrder.Price = "0";
                }
            }
            else if ((isTouch && this.wizardSetting.TouchRun && this.wizardSetting.TouchKind == YOrder.LimitEnum.市價) | isMarket)
            {
                SOrder.Limit = YOrder.LimitEnum.市價;
                SOrder.Price = "0";
                SOrder.TmInForce = YOrder.TmInForceEnum.IOC;
            }
            else
            {
                // Otherwise a plain limit order is built at the caller's price with the caller's
                // TmInForce.
                SOrder.Limit = YOrder.LimitEnum.限價;
                SOrder.Price = iprPrice;
                SOrder.TmInForce = TmInForce;
            }
            // Strike price and CP come from the control's current fields, not from the packet.
            SOrder.Symbol = packet.Symbol;
            SOrder.StrikePrice = this.thisStrikePrice;
            SOrder.CP = this.thisCP;
            SOrder.Side = iptSide;
            // The assignment inside the condition both stores IsForeign on the order and tests it.
            // Foreign orders take exchange, commodity and month from the packet; domestic ones
            // take commodity and month from the control's current selection.
            if ((SOrder.IsForeign = packet.IsForeign))
            {
                SOrder.Exchange = packet.Exchange;
                SOrder.Commodity = packet.Commodity;
                SOrder.MaturityYearMonth = packet.MaturityYearMonth;
            }
            else
            {
                if (packet.CP == 'Y')
                {
                    // For cross-month packets thisCom holds two parts joined by '→', and only the
                    // first segment is sent as the commodity, e.g. "A→B" gives "A".
                    string[] strArray = this.thisCom.Split('→');
                    SOrder.Commodity = strArray.Length == 0 ? this.thisCom : strArray[0];
                }
                else
                    SOrder.Commodity = this.thisCom;
                SOrder.MaturityYearMonth = this.thisMonth;
            }
            // With QuoteRun on, the order becomes a two-sided quote unless IsQuote不足20口切換為一般單 is
            // set and the quantity is under 20. For example, with that setting on, 10 lots stays
            // an ordinary order while 20 lots becomes a quote.
            if (this.wizardSetting.QuoteRun && (!this.wizardSetting.IsQuote不足20口切換為一般單 || (int) BaseQty >= 20))
            {
                double num = 0.0;
                Initial.clsInitial clsInitial = new Initial.clsInitial();
                // Global.Fut1stYearMonth is refreshed on every quote, so the TXO near-month test
                // below compares against the value just read by Get1stYearMonth.
                Global.Fut1stYearMonth = clsInitial.Get1stYearMonth();
                // The tier table is chosen by this.Packet.Commodity, the control's packet, while
                // the stock-futures test in the default case reads the packet argument. num is the
                // order's own price. That price is "0" for market orders and for real-touch kinds
                // other than 停損限價, so those land in the lowest tier.
                switch (this.Packet.Commodity)
                {
                    case "TXO":
                        num = lib.ConvertSafe<double>(SOrder.Price);
                        if (SOrder.Side == YOrder.SideEnum.買)
                        {
                            // This test reads as near month OR (last trading day is today AND
                            // mm下午盤_是否在交易時間() is true), because && binds tighter than ||. When it
                            // holds, buys use the narrower spreads 2 to 20; otherwise the wider 4
                            // to 40. Each break leaves the switch, so the first threshold the
                            // price is under wins: a buy at 30 gets 3 in the near month and 5
                            // otherwise.
                            if (this.Packet.MaturityYearMonth == Global.Fut1stYearMonth || this.Packet.x最後交易日.HasValue && this.Packet.x最後交易日.Value.ToString("yyyyMMdd") == DateTime.Now.ToString("yyyyMMdd") && this.Packet.mm下午盤_是否在交易時間())
                            {
                                if (num < 15.0)
                                {
                                    this.wizardSetting.DQuoteDiff = 2.0;
                                    break;
                                }

                                if (num < 50.0)
                                {
                                    this.wizardSetting.DQuoteDiff = 3.0;
                                    break;
                                }

                                if (num < 100.0)
                                {
                                    this.wizardSetting.DQuoteDiff = 5.0;
                                    break;
                                }

                                if (num < 250.0)
                                {
                                    this.wizardSetting.DQuoteDiff = 8.0;
                                    break;
                                }

                                if (num < 500.0)
                                {
                                    this.wizardSetting.DQuoteDiff = 10.0;
                                    break;
                                }

                                if (num < 1000.0)
                                {
                                    this.wizardSetting.DQuoteDiff = 15.0;
                                    break;
                                }

                                this.wizardSetting.DQuoteDiff = 20.0;
                                break;
                            }

                            // Buy side outside the near-month case: wider spreads over the same
                            // price boundaries.
                            if (num < 15.0)
                            {
                                this.wizardSetting.DQuoteDiff = 4.0;
                                break;
                            }

                            if (num < 50.0)
                            {
                                this.wizardSetting.DQuoteDiff = 5.0;
                                break;
                            }

                            if (num < 100.0)
                            {
                                this.wizardSetting.DQuoteDiff = 8.0;
                                break;
                            }

                            if (num < 250.0)
                            {
                                this.wizardSetting.DQuoteDiff = 15.0;
                                break;
                            }

                            if (num < 500.0)
                            {
                                this.wizardSetting.DQuoteDiff = 20.0;
                                break;
                            }

                            if (num < 1000.0)
                            {
                                this.wizardSetting.DQuoteDiff = 30.0;
                                break;
                            }

                            this.wizardSetting.DQuoteDiff = 40.0;
                            break;
                        }

                        // Sells use the same spreads as buys but slightly higher boundaries: 18,
                        // 55, 108, 260, 515 and 1020 in the near-month case, and 20, 58, 115, 270,
                        // 530 and 1040 otherwise. A near-month sell at 16 gets 2, where a buy at
                        // 16 gets 3.
                        if (this.Packet.MaturityYearMonth == Global.Fut1stYearMonth || this.Packet.x最後交易日.HasValue && this.Packet.x最後交易日.Value.ToString("yyyyMMdd") == DateTime.Now.ToString("yyyyMMdd") && this.Packet.mm下午盤_是否在交易時間())
                        {
                            if (num < 18.0)
                            {
                                this.wizardSetting.DQuoteDiff = 2.0;
                                break;
                            }

                            if (num < 55.0)
                            {
                                this.wizardSetting.DQuoteDiff = 3.0;
                                break;
                            }

                            if (num < 108.0)
                            {
                                this.wizardSetting.DQuoteDiff = 5.0;
                                break;
                            }

                            if (num < 260.0)
                            {
                                this.wizardSetting.DQuoteDiff = 8.0;
                                break;
                            }

                            if (num < 515.0)
                            {
                                this.wizardSetting.DQuoteDiff = 10.0;
                                break;
                            }

                            if (num < 1020.0)
                            {
                                this.wizardSetting.DQuoteDiff = 15.0;
                                break;
                            }

                            this.wizardSetting.DQuoteDiff = 20.0;
                            break;
                        }

                        if (num < 20.0)
                        {
                            this.wizardSetting.DQuoteDiff = 4.0;
                            break;
                        }

                        if (num < 58.0)
                        {
                            this.wizardSetting.DQuoteDiff = 5.0;
                            break;
                        }

                        if (num < 115.0)
                        {
                            this.wizardSetting.DQuoteDiff = 8.0;
                            break;
                        }

                        if (num < 270.0)
                        {
                            this.wizardSetting.DQuoteDiff = 15.0;
                            break;
                        }

                        if (num < 530.0)
                        {
                            this.wizardSetting.DQuoteDiff = 20.0;
                            break;
                        }

                        if (num < 1040.0)
                        {
                            this.wizardSetting.DQuoteDiff = 30.0;
                            break;
                        }

                        this.wizardSetting.DQuoteDiff = 40.0;
                        break;
                    // These commodities skip the month test and always use the narrower spreads.
                    // Their buy and sell boundaries are the same as TXO's near-month case.
                    case "TX1":
                    case "TX2":
                    case "TX4":
                    case "TX5":
                    case "TXU":
                    case "TXV":
                    case "TXX":
                    case "TXY":
                    case "TXZ":
                        num = lib.ConvertSafe<double>(SOrder.Price);
                        if (SOrder.Side == YOrder.SideEnum.買)
                        {
                            if (num < 15.0)
                            {
                                this.wizardSetting.DQuoteDiff = 2.0;
                                break;
                            }

                            if (num < 50.0)
                            {
                                this.wizardSetting.DQuoteDiff = 3.0;
                                break;
                            }

                            if (num < 100.0)
                            {
                                this.wizardSetting.DQuoteDiff = 5.0;
                                break;
                            }

                            if (num < 250.0)
                            {
                                this.wizardSetting.DQuoteDiff = 8.0;
                                break;
                            }

                            if (num < 500.0)
                            {
                                this.wizardSetting.DQuoteDiff = 10.0;
                                break;
                            }

                            if (num < 1000.0)
                            {
                                this.wizardSetting.DQuoteDiff = 15.0;
                                break;
                            }

                            this.wizardSetting.DQuoteDiff = 20.0;
                            break;
                        }

                        if (num < 18.0)
                        {
                            this.wizardSetting.DQuoteDiff = 2.0;
                            break;
                        }

                        if (num < 55.0)
                        {
                            this.wizardSetting.DQuoteDiff = 3.0;
                            break;
                        }

                        if (num < 108.0)
                        {
                            this.wizardSetting.DQuoteDiff = 5.0;
                            break;
                        }

                        if (num < 260.0)
                        {
                            this.wizardSetting.DQuoteDiff = 8.0;
                            break;
                        }

                        if (num < 515.0)
                        {
                            this.wizardSetting.DQuoteDiff = 10.0;
                            break;
                        }

                        if (num < 1020.0)
                        {
                            this.wizardSetting.DQuoteDiff = 15.0;
                            break;
                        }

                        this.wizardSetting.DQuoteDiff = 20.0;
                        break;
                    default:
                        // Stock futures set the spread to 1% of the order price, e.g. a price of
                        // 250 gives 2.5. Any other commodity leaves DQuoteDiff at the value it
                        // already held, which may come from an earlier call.
                        if (packet.Is個股期貨)
                        {
                            this.wizardSetting.DQuoteDiff = lib.ConvertSafe<double>(SOrder.Price) * 0.01;
                            break;
                        }

                        break;
                }

                // The second leg takes the opposite side. For a buy the spread is added to the
                // caller's price and for a sell it is subtracted, passed to CalcDiffPrice as a
                // signed string such as "+3". The result is then snapped by GetClosetPrice using
                // the first leg's side.
                if (SOrder.Side == YOrder.SideEnum.買)
                {
                    SOrder.Side2 = YOrder.SideEnum.賣;
                    double p = lib.CalcDiffPrice(lib.ConvertSafe<double>(iprPrice), "+" + (object) wizardSetting.DQuoteDiff, Packet.Symbol);
                  
                    double num2 = this.GetClosetPrice(p, SOrder.Side);
                    SOrder.Price2 = num2.ToString();
                }
                else
                {
                    SOrder.Side2 = YOrder.SideEnum.買;
                    double p = lib.CalcDiffPrice(lib.ConvertSafe<double>(iprPrice), "-" + (object) this.wizardSetting.DQuoteDiff, Packet.Symbol);

                    double num3 = this.GetClosetPrice(p, SOrder.Side);
                    SOrder.Price2 = num3.ToString();
                    // A sell quote's second leg is never sent at "0"; a snapped result of zero
                    // becomes "0.1".
                    if (SOrder.Price2 == "0")
                        SOrder.Price2 = "0.1";
                }
                // The second leg mirrors the first: same quantity, CP, symbol, month, strike and
                // limit type. The trade kind moves to the matching 報價 kind, and TmInForce is
                // replaced by the wizard's setting.
                SOrder.OrdQty2 = BaseQty;
                if (SOrder.TradeKind == YOrder.TradeKindEnum.期貨)
                    SOrder.TradeKind = YOrder.TradeKindEnum.期貨報價;
                else
                    SOrder.TradeKind = YOrder.TradeKindEnum.選擇權報價;
                SOrder.TmInForce = this.wizardSetting.TmInForce;
                SOrder.CP2 = SOrder.CP;
                SOrder.Symbol2 = SOrder.Symbol;
                SOrder.MaturityYearMonth2 = SOrder.MaturityYearMonth;
                SOrder.StrikePrice2 = SOrder.StrikePrice;
                SOrder.Limit2 = SOrder.Limit;
            }
            // OpenClose codes "0", "1" and "2" map to 新倉, 平倉 and 當沖; anything else, including
            // null, becomes 自動新平倉.
            switch (OpenClose)
            {
                case "0":
                    SOrder.OrderKind = YOrder.OrderKindEnum.新倉;
                    break;
                case "1":
                    SOrder.OrderKind = YOrder.OrderKindEnum.平倉;
                    break;
                case "2":
                    SOrder.OrderKind = YOrder.OrderKindEnum.當沖;
                    break;
                default:
                    SOrder.OrderKind = YOrder.OrderKindEnum.自動新平倉;
                    break;
            }
            // ConfirmOrder governs non-touch orders and ConfirmTouch governs touch orders, and the
            // dialog appears only when FirstConfirm is also set. This step comes before the DB
            // timer pause, so a cancel can return null without restarting the timer.
            if ((Global.PersonalSetting.ConfirmOrder && !isTouch) || (Global.PersonalSetting.ConfirmTouch & isTouch))
            {
                if (FirstConfirm)
                {
                    System.Diagnostics.Debug.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.fff") + " => ChangeConfirm(MiniTradePlus)");
                    // The dialog text lists the symbol from chg_option, the price and the lot
                    // count, plus the order kind on a further line unless it is 自動新平倉. The side
                    // code is "B", "S" or empty.
                    ChangeConfirm cf = new ChangeConfirm("新", lib.chg_option(SOrder.Symbol) + "\n" + SOrder.Price + "\n" + BaseQty.ToString() + " 口" + (SOrder.OrderKind == YOrder.OrderKindEnum.自動新平倉 ? "\n" : "\n" + SOrder.OrderKind.ToString()), SOrder.Side == YOrder.SideEnum.買 ? "B" : (SOrder.Side == YOrder.SideEnum.賣 ? "S" : ""), null);
                    if (cf.ShowDialog(this) != DialogResult.OK)
                    {
                        Logger.TraceLog(this.Name + " 使用下單確認框:Cancel");
                        return null;
                    }
                    else
                    {
                        Logger.TraceLog(this.Name + " 使用下單確認框:OK");
                    }
                    System.Diagnostics.Debug.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.fff") + " => ChangeConfirm(MiniTradePlus) End");
                }
            }
            // The periodic DB update is paused while orders are recorded. It restarts below once
            // the orders have been sent.
            bool timerStopped = false;
            if (Global.IsUpdateDBEachTime && (Global.timerUpdateDB.Enabled))
            {
                Global.timerUpdateDB.Stop();
                timerStopped = true;
            }
            // An empty selected account value means a group is chosen, and its accounts are the
            // combo items after index 0. With only one item the group has no accounts, so the user
            // is warned, a paused timer is restarted and null is returned.
            if (this.UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                if (this.UcGroupAccount.combo_Actno.Items.Count == 1)
                {
                    MessageBox.Show("此群組無設定帳號!!", "群組帳號", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (timerStopped)
                        Global.timerUpdateDB.Start();
                    return null;
                }
                // Each member account reuses the same SOrder. Its quantity is BaseQty times that
                // row's order_multiple, e.g. 2 lots with a multiple of 3 sends 6. A fresh ClOrdID
                // is taken for each account before recording and sending.
                for (int index = 1; index <= this.UcGroupAccount.combo_Actno.Items.Count - 1; ++index)
                {
                    DataRowView selectedItem = (DataRowView) this.UcGroupAccount.combo_Actno.Items[index];
                    SOrder.OrdQty = (ushort) ((int) BaseQty * Convert.ToUInt16(selectedItem["order_multiple"]));
                    SOrder.Account = selectedItem["account"].ToString();
                    SOrder.SalesID = selectedItem["sales_id"].ToString();
                    SOrder.Broker = selectedItem["branch"].ToString();
                    if (Global.isMini開啟用獨立Thread)
                    {
                        // Record and send run on frmMain's thread through Control.Invoke, which
                        // blocks until the delegate finishes. The loop therefore does not change
                        // SOrder for the next account before the current one has been sent.
                        Global.frmMain.Invoke(
                          (Delegate) new MethodInvoker(
                                    () => 
                                    {
                                        SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                        BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                                        SOrder.SendOrder();
                                    }
                            )
                          );
                    }
                    else
                    {
                        SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                        BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                        SOrder.SendOrder();
                    }
                    
                }
            }
            else
            {
                // A single account uses the account and sales ID passed in, with BaseQty
                // unchanged, and then follows the same record-then-send steps.
                SOrder.OrdQty = BaseQty;
                SOrder.Account = account;
                SOrder.SalesID = sales_id;
                if (Global.isMini開啟用獨立Thread)
                {
                    Global.frmMain.Invoke(
                              (Delegate)
                              new MethodInvoker(
                                   () =>
                                   {
                                       SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                       BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                                       SOrder.SendOrder();
                                   }
                                   )

                              );
                }
                else
                {
                    SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                    BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                    SOrder.SendOrder();
                }
            }
            // WriteNetworkId runs once after all orders, whether one account or many were used.
            BRIVATIXOrderLib.WriteNetworkId();
            // The timer is started again when this call paused it. It is also started in group
            // mode, as long as IsUpdateDBEachTime is on, even if this call did not pause it.
            if (Global.IsUpdateDBEachTime
              && (timerStopped || this.UcGroupAccount.combo_Actno.SelectedValue.ToString() == ""))
                Global.timerUpdateDB.Start();
            return SOrder;
        }

        /// <summary>
        /// Snaps a price onto DtOwnBidAsk. If p is already a key of the table (Rows.Find needs a
        /// primary key) it is returned unchanged. Otherwise rows are walked in their stored order,
        /// skipping price 65535, which is also the starting value; with no usable rows 65535 is
        /// returned.
        /// </summary>
        public double GetClosetPrice(double p, YOrder.SideEnum side)
        {
            if (side == YOrder.SideEnum.買)
            {
                if (this.DtOwnBidAsk.Rows.Find((object)p) == null)
                {
                    // For a buy, the loop keeps taking the next price while the last one taken is
                    // not below p. The result is the first price taken that is below p, or the
                    // last price if none is. With rows 105, 104, 103, 102 and p = 103.5 this
                    // returns 103.
                    double num = 65535.0;
                    foreach (DataRow dataRow in (InternalDataCollectionBase)this.DtOwnBidAsk.Rows)
                    {
                        if (Convert.ToDouble(dataRow["price"]) != 65535.0)
                        {
                            if (num < p)
                                break;
                            num = lib.ConvertSafe<double>(dataRow["price"]);
                        }
                    }

                    return num;
                }
            }
            else
            {
                if (this.DtOwnBidAsk.Rows.Find((object)p) == null)
                {
                    // For a sell, num2 trails num1 by one row, so it holds the price taken just
                    // before the first one below p. With the same rows and p = 103.5, num1 ends at
                    // 103 and 104 is returned. When p is zero or negative, num1 is returned
                    // instead.
                    double num1 = 65535.0;
                    double num2 = 65535.0;
                    foreach (DataRow dataRow in (InternalDataCollectionBase)this.DtOwnBidAsk.Rows)
                    {
                        if (Convert.ToDouble(dataRow["price"]) != 65535.0)
                        {
                            if (num1 < p)
                                break;
                            num2 = num1;
                            num1 = lib.ConvertSafe<double>(dataRow["price"]);
                        }
                    }

                    return p <= 0.0 ? num1 : num2;
                }
            }
            return p;
        }

        /// <summary>
        /// Sends a request for an existing order row: with ChangeNewPrice null it goes out as 刪單,
        /// otherwise as 改價 at the new price. Fields come from the row's ListID, acno, sales_id,
        /// order_no, secondary_orderid, condition, price, stop_price, offset and quantity columns.
        /// </summary>
        public void ChangeOrder(DataRow DrOrderOrig, string ChangeNewPrice)
        {
          
            YOrder order;
            // A price change on a batched order maps the row's batch_no to one new batch number.
            // The first change of a batch takes the next Global.batch_no_seq and stores it in
            // htChgPriceBatchNo, and later rows of that batch reuse it. Rows with batch_no 0, and
            // deletions, use the parameterless constructor.
            if (ChangeNewPrice != null && (short) DrOrderOrig["batch_no"] != (short) 0)
            {
                if (this.htChgPriceBatchNo[DrOrderOrig["batch_no"]] == null)
                    this.htChgPriceBatchNo[DrOrderOrig["batch_no"]] = (object) ++Global.batch_no_seq;
                order = new YOrder(Convert.ToUInt16(this.htChgPriceBatchNo[DrOrderOrig["batch_no"]]));
            }
            else
                order = new YOrder();
            // Exchange, commodity and month come from the control's packet and selection, not from
            // the row.
            if ((order.IsForeign = this.Packet.IsForeign))
            {
                order.Exchange = this.Packet.Exchange;
                order.Commodity = this.Packet.Commodity;
                order.MaturityYearMonth = this.Packet.MaturityYearMonth;
            }
            else
            {
                order.Commodity = this.thisCom;
                order.MaturityYearMonth = this.thisMonth;
            }
            order.ListID = DrOrderOrig["ListID"].ToString();
            order.UpdtFlag = YOrder.UpdtFlagEnum.刪單;
            order.Account = DrOrderOrig["acno"].ToString();
            // A DBNull sales_id becomes null rather than an empty string.
            order.SalesID = DrOrderOrig["sales_id"] != (object) DBNull.Value ? DrOrderOrig["sales_id"].ToString() : (string) null;
            order.OrderNo = DrOrderOrig["order_no"].ToString();
            order.SecondaryOrderNo = DrOrderOrig["secondary_orderid"].ToString();
            // Rows whose condition is "Q" are sent with QUO time in force.
            if (DrOrderOrig["condition"].ToString() == "Q")
                order.TmInForce = YOrder.TmInForceEnum.QUO;
            // GetYOrderFromDtOrder runs after the row fields are copied, and the ClOrdID is taken
            // after it.
            BRIVATIXOrderLib.GetYOrderFromDtOrder(ref order);
            order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
            if (ChangeNewPrice != null)
            {
                double num1 = lib.ConvertSafe<double>(DrOrderOrig["price"]);
                double num2 = lib.ConvertSafe<double>(DrOrderOrig["stop_price"]);
                order.UpdtFlag = YOrder.UpdtFlagEnum.改價;
                // The row's offset text 新, 平 or 沖 maps back to the order kind; any other value
                // becomes 自動新平倉.
                switch (DrOrderOrig["offset"].ToString())
                {
                    case "新":
                        order.OrderKind = YOrder.OrderKindEnum.新倉;
                        break;
                    case "平":
                        order.OrderKind = YOrder.OrderKindEnum.平倉;
                        break;
                    case "沖":
                        order.OrderKind = YOrder.OrderKindEnum.當沖;
                        break;
                    default:
                        order.OrderKind = YOrder.OrderKindEnum.自動新平倉;
                        break;
                }

                // The stored prices pick the order type. With no stop price it is a plain limit at
                // the new price, and a stop with zero limit price becomes 停損價 moved to the new
                // stop. With both set, the limit moves by the same amount as the stop: price 100,
                // stop 98 and new 95 give a delta of -3, so limit 97 and stop 95.
                if (num2 == 0.0)
                {
                    order.Limit = YOrder.LimitEnum.限價;
                    order.Price = ChangeNewPrice;
                }
                else if (num1 == 0.0)
                {
                    order.Limit = YOrder.LimitEnum.停損價;
                    order.Price = "0";
                    order.StopPrice = ChangeNewPrice;
                }
                else
                {
                    double num3 = lib.ConvertSafe<double>(ChangeNewPrice) - num2;
                    order.Limit = YOrder.LimitEnum.停損限價;
                    order.Price = (num1 + num3).ToString();
                    order.StopPrice = ChangeNewPrice;
                }

                // Only the open remainder is changed: original minus changed minus traded
                // quantity, e.g. 10 - 2 - 3 = 5 lots.
                order.OrdQty = (ushort) ((int) (short) DrOrderOrig["orig_qty"] - (int) (short) DrOrderOrig["change_qty"] - (int) (short) DrOrderOrig["trade_qty"]);
                // A price change also takes a second network ID for ClOrdID2.
                order.ClOrdID2 = BRIVATIXOrderLib.GetNetworkId();
            }

            order.SendOrder();
            order = (YOrder) null;
        }

        /// <summary>
        /// When MouseInFocus is on, hovering over the bid/ask grid activates the window and focuses
        /// the quantity box with its text selected, so typing replaces the quantity.
        /// </summary>
        private void dgBidAsk_MouseEnter(object sender, EventArgs e)
        {
            if (!Global.PersonalSetting.MouseInFocus)
                return;
            BRIVATIX72052.FormHelper.ActivateWindow();
            this.txtQty.Focus();
            this.txtQty.SelectAll();
        }
    }
}
