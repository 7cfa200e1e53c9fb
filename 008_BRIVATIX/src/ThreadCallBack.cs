/*
 * Turns push-server callbacks into updates of the shared DataTables held by Global: level-1 quotes
 * and option chains, five-level depth, tick and one-minute series, order reports, fills and direct
 * send replies. Order reports and fills meet in OrderTable, keyed by account and order number. A
 * fill that arrives before its order is parked in DtTradeNoOrder and replayed when PushServerOrder
 * or SocketOrder later adds that order. Each order change passes through UpdateDataRowDesc for
 * status and action columns and CalOrderPremium for margin, then reaches listeners through the
 * static events and per-symbol delegate dictionaries. Fills can also fire stop-profit and paired
 * B-leg orders, and quotes can fire price-triggered GoTrade orders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BRIVATIX;
using BRIVATIX.Order;
using BRIVATIX.UISetting;
using BRIVATIX.UISetting.SynchronizeHotKey;
using System.Timers;
using System.IO;
using BRIVATIX.Initial;

namespace BRIVATIX
{
    #region 下單毛利

    /// <summary>
    /// All members are static; every handler reads and writes the same Global tables and the
    /// per-symbol delegate dictionaries declared at the bottom of the class.
    /// </summary>
    public class ThreadCallBack
    {
        /// <summary>
        /// Marker texts that UpdateDataRowDesc writes into the 刪, 追, 改 and 減 columns; an empty
        /// string in one of those columns means the action is not offered for that row.
        /// </summary>
        public const string CancelText = "刪";
        public const string PursueText = "追";
        public const string AlterText = "改";
        public const string ReduceText = "減";
        /// <summary>
        /// Written into the 沖 column of trade rows whose trade_qty is above zero;
        /// CreateNewTradeRecord writes the same literal directly.
        /// </summary>
        public const string DayTaderText = "沖";

        #region 計算每筆委託原始保證金及權利金

        /// <summary>
        /// Refreshes order_im (margin) and order_premium for an order, or in the futures case for
        /// every working order of its account and symbol, then optionally rebuilds the account
        /// totals. The listener events are raised first, so screens see every change even for
        /// foreign orders and after the cut-off. Futures ('F') walk the account's working orders
        /// against a running net position; options ('O') price a single row, buys by premium and
        /// sells by the option quote's initial margin.
        /// </summary>
        public static void CalOrderPremium(DataRow DrOrder, bool IsUpdateSum)
        {
            if (GotOrder_7205 != null)
            {
                GotOrder_7205(DrOrder);
            }
            // GotOrder_LINE is held back until the initial push load has finished, so replayed
            // history does not reach that listener.
            if (Global.IsPushLoadComplete && GotOrder_LINE != null)
            {
                GotOrder_LINE(DrOrder);
            }

            // Foreign orders keep whatever margin fields they already have; nothing below runs for
            // them.
            if (lib.ConvertSafe<bool>(DrOrder["is_foreign"])) return;

            // The HHmm text of the last first-month quote time is compared as a string, which
            // orders correctly because both sides are four digits: "1400" is after "1345", "0930"
            // is before. From 13:45 on, outside config modes "0", "4" and "7", the order is
            // treated as needing no margin and no premium.
            if (Global.QuoteTime.ToString("HHmm").CompareTo("1345") >= 0 && Global.AppConfigMode != "0" && Global.AppConfigMode != "4" && Global.AppConfigMode != "7")
            {
                DrOrder["order_im"] = 0;
                DrOrder["order_premium"] = 0;
                return;
            }

            // Limit orders carry a price; a DBNull price (market order) falls back to the symbol's
            // last quote price, and stays 0 when the symbol has no quote row.
            double dPrice = 0;
            if (DrOrder["price"] != DBNull.Value)
            {
                dPrice = Convert.ToDouble(DrOrder["price"]);
            }
            else
            {
                DataRow DrQuote = Global.Ds.Tables["Quote"].Rows.Find(DrOrder["Sym"]);
                if (DrQuote != null)
                {
                    dPrice = (double)DrQuote["Price"];
                }
            }

            if (DrOrder["comm_type"].ToString() == "F")
            {
                double dDecimal;
                // OIReport is keyed by account, sales id, symbol and side. A buy-side row gives a
                // positive starting position and a sell-side row a negative one, so the sign of
                // iLastQty carries the direction; with neither row the account is flat at 0.
                DataRow DrOIReport = Global.OIReport.Rows.Find(new object[] { DrOrder["acno"].ToString(), DrOrder["sales_id"].ToString(), DrOrder["Sym"].ToString(), "B" });
                int iLastQty;
                if (DrOIReport != null)
                {
                    // GetLastQty returns a weighted lot count rather than the plain Lots value;
                    // see that method.
                    iLastQty = GetLastQty(DrOIReport);
                }
                else
                {
                    DrOIReport = Global.OIReport.Rows.Find(new object[] { DrOrder["acno"].ToString(), DrOrder["sales_id"].ToString(), DrOrder["Sym"].ToString(), "S" });
                    if (DrOIReport != null)
                    {
                        iLastQty = -GetLastQty(DrOIReport);
                    }
                    else
                    {
                        iLastQty = 0;
                    }
                }

                // iFee and iTax are filled by Formula.CalGage on first need and reused for every
                // later order in the loop, since all share this order's commodity, month, strike
                // and price. A fee of 0 counts as not yet computed, so CalGage is called again
                // each time it yields 0.
                double iFee = 0;
                double iTax = 0;
                // dvOrderIm is searched by account and sales id only, so every order of the
                // account comes back and the symbol and foreign filters below narrow it to this
                // contract. Rows are visited in the view's sort order, and that order decides
                // which orders are margined as opening and which as closing.
                foreach (DataRowView drv in Global.dvOrderIm.FindRows(new object[] { DrOrder["acno"], DrOrder["sales_id"] }))
                {
                    if (drv["Sym"].ToString() != DrOrder["Sym"].ToString()) continue;
                    if (lib.ConvertSafe<bool>(drv["is_foreign"])) continue;

                    // Remaining working quantity, made negative for sells so it can be added to
                    // the signed position: orig 5, change 1, trade 2 gives 2, or -2 for a sell.
                    dDecimal = (Int16)drv["orig_qty"] - (Int16)drv["change_qty"] - (Int16)drv["trade_qty"];
                    if (drv["bs"].ToString() == "S") dDecimal *= -1;
                    // Rows with nothing left, or whose status is anything but empty, 委託, 部份成交 or
                    // 減量, carry no margin and do not move the running position.
                    if (dDecimal == 0) drv["order_im"] = 0;
                    else if ((string)drv["status"] != "" && (string)drv["status"] != "委託" && (string)drv["status"] != "部份成交" && (string)drv["status"] != "減量") drv["order_im"] = 0;
                    else
                    {
                        // Day-trade orders (offset 沖) count half in this flat test. If position
                        // plus this order nets to exactly zero the order only closes and its
                        // margin is 0, for example a long of 2 and a normal sell of -2.
                        if (Math.Abs(iLastQty + dDecimal * (drv["offset"].ToString() == "沖" ? 0.5 : 1)) > 0)
                        {
                            // Opposite signs mean the order works against the position, and only
                            // the part that overshoots it needs margin. Position 3 and a sell of
                            // -5 leaves |3-5| = 2 lots margined; a sell of -2 against 3 only
                            // reduces and gets 0.
                            if (Math.Sign(iLastQty) != Math.Sign(dDecimal))
                            {
                                if (Math.Abs(iLastQty) < Math.Abs(dDecimal))
                                {
                                    if (iFee == 0) Formula.CalGage(DrOrder["comm_id"].ToString(), DrOrder["comm_id_month"].ToString(), DrOrder["excercise_price"] != DBNull.Value ? Convert.ToDecimal(DrOrder["excercise_price"]).ToString("####0.#####") : "", DrOrder["cp"] != DBNull.Value ? Convert.ToChar(DrOrder["cp"]) : 'F', dPrice, ref iFee, ref iTax);
                                    int iFldOrderIM;
                                    if (drv["offset"].ToString() != "沖")
                                    {
                                        // Normal orders: margined lots times the CalGage fee,
                                        // rounded by Convert.ToInt32, which rounds halves to even.
                                        iFldOrderIM = Convert.ToInt32(Math.Abs(iLastQty + dDecimal) * iFee);
                                    }
                                    else
                                    {
                                        // Day-trade orders use the account's dm_rate percentage of
                                        // the fee, rounded up to the next 1000 per lot: fee 83000
                                        // at dm_rate 50 is 41500, rounded to 42000, then times the
                                        // margined lots. When no row matches account and sales id,
                                        // the first row for the account alone is used.
                                        DataRow drAccount = Global.DsAccount.Tables["Account"].Rows.Find(new object[] { DrOrder["acno"], DrOrder["sales_id"] });
                                        if (drAccount == null) drAccount = Global.DsAccount.Tables["Account"].Select("Account='" + DrOrder["acno"].ToString() + "'")[0];
                                        double dbl = Convert.ToInt32(drAccount["dm_rate"]) / 100.0;
                                        iFldOrderIM = Convert.ToInt32(Math.Abs(iLastQty + dDecimal) * Math.Ceiling(iFee * dbl / 1000) * 1000);
                                    }
                                    // The value is written only when it differs, so rows whose
                                    // margin is unchanged are not touched again.
                                    if (drv["order_im"] == System.DBNull.Value || Convert.ToInt32(drv["order_im"]) != iFldOrderIM) { drv["order_im"] = iFldOrderIM; }
                                }
                                else if (drv["order_im"] == DBNull.Value || Convert.ToInt32(drv["order_im"]) != 0) drv["order_im"] = 0;
                            }
                            else
                            {
                                // Same sign, or a flat position: the whole remaining quantity adds
                                // exposure and is margined in full.
                                if (iFee == 0) Formula.CalGage(DrOrder["comm_id"].ToString(), DrOrder["comm_id_month"].ToString(), DrOrder["excercise_price"] != DBNull.Value ? Convert.ToDecimal(DrOrder["excercise_price"]).ToString("####0.#####") : "", DrOrder["cp"] != DBNull.Value ? Convert.ToChar(DrOrder["cp"]) : 'F', dPrice, ref iFee, ref iTax);
                                int iFldOrderIM;
                                if (drv["offset"].ToString() != "沖")
                                {
                                    iFldOrderIM = Convert.ToInt32(Math.Abs(dDecimal) * iFee);
                                }
                                else
                                {
                                    DataRow drAccount = Global.DsAccount.Tables["Account"].Rows.Find(new object[] { DrOrder["acno"], DrOrder["sales_id"] });
                                    if (drAccount == null) drAccount = Global.DsAccount.Tables["Account"].Select("Account='" + DrOrder["acno"].ToString() + "'")[0];
                                    double dbl = Convert.ToInt32(drAccount["dm_rate"]) / 100.0;
                                    iFldOrderIM = Convert.ToInt32(Math.Abs(dDecimal) * Math.Ceiling(iFee * dbl / 1000) * 1000);
                                }
                                if (drv["order_im"] == System.DBNull.Value || Convert.ToInt32(drv["order_im"]) != iFldOrderIM) { drv["order_im"] = iFldOrderIM; }
                            }
                        }
                        else if (drv["order_im"] == DBNull.Value || Convert.ToInt32(drv["order_im"]) != 0) drv["order_im"] = 0;
                        // The running position moves by this order's full remaining quantity,
                        // day-trade orders included, so each later order of the same symbol is
                        // judged against the position plus all earlier working orders.
                        iLastQty += (int)dDecimal;
                    }
                }
            }
            else if (DrOrder["comm_type"].ToString() == "O")
            {
                // Options price only this order row; positions and other working orders are not
                // considered here.
                int iOrdQty = (Int16)DrOrder["orig_qty"] - (Int16)DrOrder["change_qty"] - (Int16)DrOrder["trade_qty"];
                // Nothing left to work, or a closing (平) order: both margin and premium become 0.
                if (iOrdQty == 0 || DrOrder["offset"].ToString() == "平")
                {
                    DrOrder["order_im"] = 0;
                    DrOrder["order_premium"] = 0;
                }
                else if ((string)DrOrder["status"] != "" && (string)DrOrder["status"] != "委託" && (string)DrOrder["status"] != "部份成交" && (string)DrOrder["status"] != "減量")
                {
                    DrOrder["order_im"] = 0;
                    DrOrder["order_premium"] = 0;
                }
                else if (DrOrder["BS"].ToString() == "B")
                {
                    // Buy premium per lot is point value times price, plus the same times
                    // Global.TaxOption, each rounded half away from zero, plus 25. With point
                    // value 50, price 120.5 and TaxOption 0.001: 6025 + 6 + 25 = 6056, times 3
                    // lots = 18168.
                    double dbl = Formula.getComPointValue(DrOrder["comm_id"].ToString());

                    int fldBig5 = Convert.ToInt32(Math.Round(dbl * dPrice, MidpointRounding.AwayFromZero))
                               + Convert.ToInt32(Math.Round(dbl * dPrice * Global.TaxOption, MidpointRounding.AwayFromZero))
                               + 25;
                    DrOrder["order_premium"] = fldBig5 * iOrdQty;
                }
                else if (DrOrder["BS"].ToString() == "S")
                {
                    // Sell margin comes from the option chain row keyed by commodity, month and
                    // strike, in the column named by cp such as "C_InitMargin". If the row or the
                    // column is missing, order_im keeps its old value.
                    DataRow DrOptionQuote = Global.DsOptionQuote.Tables["OptionQuote"].Rows.Find(new object[] { DrOrder["comm_id"], DrOrder["comm_id_month"], DrOrder["excercise_price"] });
                    if (DrOptionQuote != null && DrOptionQuote.Table.Columns[DrOrder["cp"].ToString() + "_InitMargin"] != null)
                        DrOrder["order_im"] = (double)DrOptionQuote[DrOrder["cp"].ToString() + "_InitMargin"] * iOrdQty;
                }
            }

            // Account totals are rebuilt only when the caller asks; PushServerTrade passes false
            // here.
            if (IsUpdateSum) OIReport.UpdateSum(DrOrder["acno"].ToString(), DrOrder["sales_id"].ToString(), true, false);
        }

        /// <summary>
        /// Position lots weighted by kind: lots not covered by f_comp_plus, f_comp_minus or
        /// LotsDayTrade count twice, covered ones once. Lots 5, comp plus 1, comp minus 0 and day
        /// trade 2 give (5-1-0-2)*2 + 1+0+2 = 7. Callers attach the sign from the row's side.
        /// </summary>
        private static int GetLastQty(DataRow DrOIReport)
        {
            int iLots = Convert.ToInt32(DrOIReport["Lots"]);
            int iCompPlus = Convert.ToInt32(DrOIReport["f_comp_plus"]);
            int iCompMinus = Convert.ToInt32(DrOIReport["f_comp_minus"]);
            int iDayTrade = Convert.ToInt32(DrOIReport["LotsDayTrade"]);
            return (iLots - iCompPlus - iCompMinus - iDayTrade) * 2 + iCompPlus + iCompMinus + iDayTrade;
        }

        /// <summary>
        /// Checks, before an order is sent, whether the account's remaining order margin covers it,
        /// and on success subtracts the margin from canuse_order_mrg in the OIReport summary. An
        /// order that only offsets position plus working orders returns true with no deduction, and
        /// IsEven reports the offset. Any exception returns false. takeMargin and canUseMargin on
        /// the order report the amount and the balance after it.
        /// </summary>
        public static bool MarginCheck(YOrder Order, double DayTradeDiscount, ref bool IsEven)
        {
            try
            {
                double dblMargin = 0;
                IsEven = false;
                if (Order.TradeKind == YOrder.TradeKindEnum.單式選擇權 || Order.TradeKind == YOrder.TradeKindEnum.複式選擇權)
                {
                    int iBuyOrder = 0, iSellOrder = 0, iBuyPos = 0, iSellPos = 0;
                    // The opposite-side position row is tried first, so a buy looks for a sell
                    // row. When one exists and holds at least OrdQty lots the order is flagged
                    // IsEven; otherwise the same-side row is looked up.
                    object[] keyOIReport = new object[] { Order.Account, Order.SalesID, Order.Symbol, Order.Side == YOrder.SideEnum.買 ? "S" : "B" };
                    DataRow drOIReport = Global.OIReport.Rows.Find(keyOIReport);
                    if (drOIReport == null)
                    {
                        keyOIReport[3] = Order.Side == YOrder.SideEnum.買 ? "B" : "S";
                        drOIReport = Global.OIReport.Rows.Find(keyOIReport);
                    }
                    else if (Convert.ToInt16(drOIReport["Lots"]) >= Order.OrdQty) IsEven = true;

                    if (drOIReport != null)
                    {
                        if (drOIReport["bs"].ToString() == "B") iBuyPos = Convert.ToInt16(drOIReport["Lots"]);
                        else iSellPos = Convert.ToInt16(drOIReport["Lots"]);
                    }

                    // Working quantity of the account's other orders on the same symbol, split by
                    // side; this order itself (network_id equal to ClOrdID) and foreign orders are
                    // left out.
                    foreach (DataRowView drv in Global.dvOrderIm.FindRows(new object[] { Order.Account, Order.SalesID }))
                    {
                        if (drv["Sym"].ToString() != Order.Symbol || drv["network_id"].ToString() == Order.ClOrdID || lib.ConvertSafe<bool>(drv["is_foreign"])) continue;
                        if ((string)drv["status"] == "" || (string)drv["status"] == "委託" || (string)drv["status"] == "部份成交" || (string)drv["status"] == "減量")
                        {
                            if (drv["bs"].ToString() == "B") iBuyOrder += (Int16)drv["orig_qty"] - (Int16)drv["change_qty"] - (Int16)drv["trade_qty"];
                            else iSellOrder += (Int16)drv["orig_qty"] - (Int16)drv["change_qty"] - (Int16)drv["trade_qty"];
                        }
                    }

                    double dPrice = Convert.ToDouble(Order.Price);
                    // Positions and working orders are merged per side before the offset test.
                    iBuyPos += iBuyOrder;
                    iSellPos += iSellOrder;
                    if (Order.Side == YOrder.SideEnum.買)
                    {
                        // A buy needs no margin when all buys, this one included, stay within the
                        // sells: 2 held or working plus 3 new against 5 sells returns true.
                        if (iBuyPos + Order.OrdQty <= iSellPos) return true;
                        // Option buy margin is the premium: point value times price, rounded half
                        // away from zero, times OrdQty.
                        dblMargin = Convert.ToInt32(Math.Round(Formula.getComPointValue(Order.Commodity) * dPrice, MidpointRounding.AwayFromZero)) * (short)Order.OrdQty;
                    }
                    else if (Order.Side == YOrder.SideEnum.賣)
                    {
                        // A sell needs no margin when all sells stay within the buys. Otherwise
                        // margin is the option's initial margin times OrdQty; without a chain row
                        // it stays 0 and the check only needs a non-negative balance.
                        if (iSellPos + Order.OrdQty <= iBuyPos) return true;
                        DataRow drOptionQuote = Global.DsOptionQuote.Tables["OptionQuote"].Rows.Find(new object[] { Order.Commodity, Order.MaturityYearMonth, Order.StrikePrice });
                        if (drOptionQuote != null) dblMargin = (double)drOptionQuote[Order.CP.ToString() + "_InitMargin"] * (short)Order.OrdQty;
                    }

                    // The summary row is keyed by account and sales id; if it is missing the next
                    // line throws and the catch returns false.
                    DataRow drOptionSum = Global.DsOIReportSum.Tables[0].Rows.Find(new object[] { Order.Account, Order.SalesID });
                    // On success the margin leaves the shared balance at once, so later checks see
                    // the reduced amount before any report arrives.
                    if (Convert.ToInt32(drOptionSum["canuse_order_mrg"]) - dblMargin >= 0)
                    {
                        drOptionSum["canuse_order_mrg"] = Convert.ToInt32(drOptionSum["canuse_order_mrg"]) - dblMargin;
                        Order.takeMargin = dblMargin;
                        Order.canUseMargin = Convert.ToDouble(drOptionSum["canuse_order_mrg"]);
                        return true;
                    }
                    // On failure nothing is deducted; canUseMargin is set to the balance the order
                    // would have left, which is negative.
                    Order.takeMargin = dblMargin;
                    Order.canUseMargin = Convert.ToInt32(drOptionSum["canuse_order_mrg"]) - dblMargin;
                    return false;
                }

                // Futures path. Positions use GetLastQty's weighted count and day-trade working
                // orders count half, in line with CalOrderPremium.
                double dBuyPos = 0, dSellPos = 0;
                int iFutBuyOrder = 0, iFutSellOrder = 0, iBuyDayTrade = 0, iSellDayTrade = 0;
                object[] keyFutOIReport = new object[] { Order.Account, Order.SalesID, Order.Symbol, Order.Side == YOrder.SideEnum.買 ? "S" : "B" };
                DataRow drFutOIReport = Global.OIReport.Rows.Find(keyFutOIReport);

                foreach (DataRowView drv in Global.dvOrderIm.FindRows(new object[] { Order.Account, Order.SalesID }))
                {
                    if (drv["Sym"].ToString() != Order.Symbol || drv["network_id"].ToString() == Order.ClOrdID || lib.ConvertSafe<bool>(drv["is_foreign"])) continue;
                    if ((string)drv["status"] == "" || (string)drv["status"] == "委託" || (string)drv["status"] == "部份成交" || (string)drv["status"] == "減量")
                    {
                        int iRest = (Int16)drv["orig_qty"] - (Int16)drv["change_qty"] - (Int16)drv["trade_qty"];
                        // The split depends on the new order's kind: when it is a day trade, every
                        // other working order of the symbol is counted as day-trade quantity,
                        // whatever its own kind.
                        if (Order.OrderKind == YOrder.OrderKindEnum.當沖)
                        {
                            if (drv["bs"].ToString() == "B") iBuyDayTrade += iRest;
                            else iSellDayTrade += iRest;
                        }
                        else if (drv["bs"].ToString() == "B") iFutBuyOrder += iRest;
                        else iFutSellOrder += iRest;
                    }
                }

                // Same lookup order as the option path, opposite side first, but here IsEven is
                // set only by the offset test below.
                if (drFutOIReport == null)
                {
                    keyFutOIReport[3] = Order.Side == YOrder.SideEnum.買 ? "B" : "S";
                    drFutOIReport = Global.OIReport.Rows.Find(keyFutOIReport);
                }
                if (drFutOIReport != null)
                {
                    if (drFutOIReport["bs"].ToString() == "B") dBuyPos = GetLastQty(drFutOIReport);
                    else dSellPos = GetLastQty(drFutOIReport);
                }
                // Example: buy position weight 4, normal buy working 1 and day-trade buy working 2
                // give 4 + 1 + 1 = 6.
                dBuyPos += iFutBuyOrder + iBuyDayTrade * 0.5;
                dSellPos += iFutSellOrder + iSellDayTrade * 0.5;

                double dSidePos = Order.Side == YOrder.SideEnum.買 ? dBuyPos : dSellPos;
                double dOtherPos = Order.Side == YOrder.SideEnum.買 ? dSellPos : dBuyPos;
                // Offset test where a day-trade order counts half. With buy side 2, sell side 4
                // and a normal buy of 2, 4 <= 4, so the order is even and passes without
                // deduction.
                if (dSidePos + Order.OrdQty * (Order.OrderKind == YOrder.OrderKindEnum.當沖 ? 0.5 : 1) <= dOtherPos)
                {
                    IsEven = true;
                    return true;
                }

                // cim is looked up per commodity; a missing commodity row throws and the catch
                // returns false.
                DataRow drCommodity = Global.DtCommodityDistinct.Rows.Find(Order.Commodity);
                // Margined lots are this side plus the order minus the larger side, with OrdQty
                // counted in full even for day trades: side 2, order 3, buy 2, sell 1 gives 2+3-2
                // = 3 lots. Day trades use cim times DayTradeDiscount rounded up to the next 1000:
                // cim 184000 at 0.45 is 82800, rounded to 83000.
                if (Order.OrderKind == YOrder.OrderKindEnum.當沖)
                    dblMargin = (dSidePos + Order.OrdQty - Math.Max(dBuyPos, dSellPos)) * (Math.Ceiling(Convert.ToInt32(drCommodity["cim"]) * DayTradeDiscount / 1000) * 1000);
                else
                    dblMargin = (dSidePos + Order.OrdQty - Math.Max(dBuyPos, dSellPos)) * Convert.ToInt32(drCommodity["cim"]);

                DataRow drSum = Global.DsOIReportSum.Tables[0].Rows.Find(new object[] { Order.Account, Order.SalesID });
                // Without a summary row the order is allowed and nothing is deducted.
                if (drSum == null) return true;
                if (Convert.ToInt32(drSum["canuse_order_mrg"]) - dblMargin >= 0)
                {
                    drSum["canuse_order_mrg"] = Convert.ToInt32(drSum["canuse_order_mrg"]) - dblMargin;
                    Order.takeMargin = dblMargin;
                    Order.canUseMargin = Convert.ToDouble(drSum["canuse_order_mrg"]);

                    // The deducted margin is also stored on the sent order's row. The OrderTable
                    // key is the account plus ClOrdID read as a decimal number, written in hex and
                    // left-padded with '!' to 5 characters; for OMSKind "0" the first two
                    // characters are dropped first. "AB123" gives 123, hex "7B", key "!!!7B".
                    object[] keyOrder = new object[2];
                    keyOrder[0] = Order.Account;
                    if (Global.OMSKind == "0") keyOrder[1] = Convert.ToInt32(Order.ClOrdID.Substring(2)).ToString("X").PadLeft(5, '!');
                    else keyOrder[1] = Convert.ToInt32(Order.ClOrdID).ToString("X").PadLeft(5, '!');
                    DataRow drOrder = Global.OrderTable.Rows.Find(keyOrder);
                    drOrder["order_im"] = dblMargin;
                    // AcceptChanges leaves the row unmodified after the margin write.
                    drOrder.AcceptChanges();
                    return true;
                }
                Order.takeMargin = dblMargin;
                Order.canUseMargin = Convert.ToDouble(drSum["canuse_order_mrg"]) - dblMargin;
                return false;
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("ThreadCallBack.cs MarginCheck(): " + ex.Message + ex.StackTrace);
                return false;
            }
        }

        #endregion

        #region 自動重載損益表

        /// <summary>
        /// One-shot timer created by PushServerQuote around 13:44; nothing in this class sets it
        /// back to null, so that code creates it at most once.
        /// </summary>
        internal static System.Timers.Timer timerAutoSendLog = null;
        /// <summary>
        /// Creates a BRIVATIX7804 instance only to call SendLog on it.
        /// </summary>
        private static void timerAutoSendLog_Tick(object sender, ElapsedEventArgs e)
        {
            BRIVATIX7804 f = new BRIVATIX7804();
            f.SendLog();
            // Setting Interval on a stopped non-repeating System.Timers.Timer starts it again, so
            // Int32.MaxValue (about 24.8 days) moves any next firing out of the session.
            timerAutoSendLog.Interval = Int32.MaxValue;
        }
        /// <summary>
        /// Time of the last scheduled upload; comparing its HHmm with the current quote's keeps
        /// each trigger minute from scheduling more than once.
        /// </summary>
        internal static DateTime DateUploadPos = DateTime.MinValue;
        private static DateTime DateCheckChangeMonth = DateTime.MinValue;
        /// <summary>
        /// One-shot timer restarted by PushServerQuote at the trigger minutes; each tick ends by
        /// pushing Interval to int.MaxValue.
        /// </summary>
        internal static System.Timers.Timer timerUploadPos = null;
        /// <summary>
        /// Builds a "Pos" table of FITX and FIMTX positions and sends it through
        /// Global.wsRouting.UploadPos. It does nothing for trader key "Legal" or when NetworkIdSeq
        /// is not positive, and it needs both commodities present in OIReport.
        /// </summary>
        internal static void timerUploadPos_Tick(object sender, ElapsedEventArgs e)
        {
            if (Global.Trader.Key == "Legal" || Global.NetworkIdSeq <= 0)
            {
                if (timerUploadPos != null) timerUploadPos.Interval = int.MaxValue;
                return;
            }

            if (Global.OIReport.Select("Com='FITX'").Length == 0 || Global.OIReport.Select("Com='FIMTX'").Length == 0)
            {
                //如果沒有大小台部位時不通知凌群
                if (timerUploadPos != null) timerUploadPos.Interval = int.MaxValue;
                return;
            }

            // Columns branch, account, ae, commodity, month, net_lots_b and net_lots_s; each
            // position row fills one of the two lot columns by its BS and puts 0 in the other.
            DataSet dsNet = new DataSet();
            dsNet.Tables.Add(new DataTable("Pos"));
            dsNet.Tables["Pos"].Columns.Add("branch", typeof(string));
            dsNet.Tables["Pos"].Columns.Add("account", typeof(string));
            dsNet.Tables["Pos"].Columns.Add("ae", typeof(string));
            dsNet.Tables["Pos"].Columns.Add("commodity", typeof(string));
            dsNet.Tables["Pos"].Columns.Add("month", typeof(string));
            dsNet.Tables["Pos"].Columns.Add("net_lots_b", typeof(decimal));
            dsNet.Tables["Pos"].Columns.Add("net_lots_s", typeof(decimal));

            DataRow drOIReportAccount = null;
            // Sorting by account lets the account row be looked up once per run of rows for the
            // same account.
            foreach (DataRow drNet in Global.OIReport.Select("Com='FITX' or Com='FIMTX'", "Account,Month"))
            {
                // The cached row is reused while the account text is unchanged, even if Trader
                // differs between rows.
                if (drOIReportAccount == null || drOIReportAccount["account"].ToString() != drNet["Account"].ToString())
                    drOIReportAccount = Global.DsAccount.Tables[0].Rows.Find(new object[] { drNet["Account"], drNet["Trader"] });
                // Only accounts whose optimum_type is "N" are uploaded; unknown accounts are
                // skipped.
                if (drOIReportAccount != null && drOIReportAccount["optimum_type"].ToString() == "N")
                {
                    DataRow dr = dsNet.Tables["Pos"].NewRow();
                    dr["branch"] = drOIReportAccount["branch"];
                    dr["ae"] = drNet["Trader"];
                    dr["account"] = drNet["Account"];
                    dr["commodity"] = drNet["Com"];
                    dr["month"] = drNet["Month"];
                    dr["net_lots_b"] = drNet["BS"].ToString() == "B" ? drNet["Lots"] : 0;
                    dr["net_lots_s"] = drNet["BS"].ToString() == "S" ? drNet["Lots"] : 0;
                    dsNet.Tables["Pos"].Rows.Add(dr);
                }
            }
            // Nothing is sent when no account qualified, but the timer is still pushed out.
            if (dsNet.Tables["Pos"].Rows.Count > 0) Global.wsRouting.UploadPos("sybase_brivatix", dsNet);
            if (timerUploadPos != null) timerUploadPos.Interval = int.MaxValue;
        }
        #endregion

        #region 報價委託回報
        /// <summary>
        /// Applies one level-1 quote update. Mask bits say which fields are present, and prices
        /// arrive as integers to divide by the price unit. The quote row is created if needed,
        /// fields written, quote listeners notified, the option chain row (for C/P symbols) or
        /// index globals updated, and the symbol's positions refreshed on price or reference
        /// changes. Every exception is swallowed, so a bad update is dropped silently.
        /// </summary>
        public static void PushServerQuote(YesClntSymL1 item)
        {
            try
            {
                bool isFor2Price = false;
                string SymbolFull = item.Sym.Sym;
                double priceunit = 1;
                //報價
                string strMonthMonth = "", Mon = "";
                double ExercisePrice = 0;
                char chrP_C = ' ';

                // MonthDecode splits the symbol into commodity, month, strike and call/put flag;
                // strMonthMonth receives the commodity part.
                lib.MonthDecode(SymbolFull, ref strMonthMonth, ref Mon, ref ExercisePrice, ref chrP_C);

                // These commodities get an "F" prefix on the item itself as well, so later code
                // and delegate lookups by item.Sym.Sym use the prefixed symbol.
                if (strMonthMonth == "GBL" || strMonthMonth == "GBM" || strMonthMonth == "GBS" || strMonthMonth == "GBX" || strMonthMonth == "ESX")
                {
                    item.Sym.Sym = "F" + item.Sym.Sym;
                    SymbolFull = "F" + SymbolFull;
                    strMonthMonth = "F" + strMonthMonth;
                }

                DataRow DrQuote = Global.Ds.Tables["Quote"].Rows.Find(SymbolFull);
                if (DrQuote == null)
                {
                    DrQuote = QuoteNewRow(SymbolFull, "", "");
                }

                // Price unit code: 1 and 10 mean 1, and 11 to 18 mean 10 to the power (code - 10),
                // so code 12 turns raw 1234500 into 12345. An unknown code sets 1 when the row has
                // no unit yet; otherwise the whole update is dropped.
                if ((item.Mask & 2) > 0)
                {
                    switch (item.PrcUnit)
                    {
                        case 1:
                        case 10:
                            DrQuote["PriceUnit"] = 1; break;
                        case 11:
                            DrQuote["PriceUnit"] = 10; break;
                        case 12:
                            DrQuote["PriceUnit"] = 100; break;
                        case 13:
                            DrQuote["PriceUnit"] = 1000; break;
                        case 14:
                            DrQuote["PriceUnit"] = 10000; break;
                        case 15:
                            DrQuote["PriceUnit"] = 100000; break;
                        case 16:
                            DrQuote["PriceUnit"] = 1000000; break;
                        case 17:
                            DrQuote["PriceUnit"] = 10000000; break;
                        case 18:
                            DrQuote["PriceUnit"] = 100000000; break;
                        default:
                            if (DrQuote["PriceUnit"] == DBNull.Value || (double)DrQuote["PriceUnit"] == 0) DrQuote["PriceUnit"] = 1;
                            else return;
                            break;
                    }
                }
                // When no unit is stored: third character 'F' or a leading '$' means 100, anything
                // else 1000.
                if (DrQuote["PriceUnit"] != DBNull.Value)
                {
                    priceunit = Convert.ToDouble(DrQuote["PriceUnit"]);
                }
                else
                {
                    if (item.Sym.Sym.Substring(2, 1) == "F") priceunit = 100;
                    else if (item.Sym.Sym.StartsWith("$")) priceunit = 100;
                    else priceunit = 1000;
                }

                if ((item.Mask & 1024) > 0) { DrQuote["CumVolume"] = item.Vol; }
                if ((item.Mask & 512) > 0) { DrQuote["Volume"] = item.Sz; }
                // Reference price. For the first-month FITX symbol it also sets Global.SRef and
                // seeds Global.S while Global.S is not yet positive.
                if ((item.Mask & 16) > 0)
                {
                    DrQuote["ReferencePrice"] = item.RefPrc / priceunit;
                    if (SymbolFull == Global.FITX1stSymbol)
                    {
                        Global.SRef = item.RefPrc / priceunit;
                        if (Global.S <= 0) Global.S = Global.SRef;
                    }
                }
                if ((item.Mask & 32) > 0) { DrQuote["TopmostPrice"] = item.TopPrc / priceunit; }
                if ((item.Mask & 8388608) > 0) DrQuote["TopmostPrice2"] = item.TopPrc2 / priceunit;
                if ((item.Mask & 33554432) > 0) DrQuote["TopmostPrice3"] = item.TopPrc3 / priceunit;
                if ((item.Mask & 64) > 0) { DrQuote["ButtommostPrice"] = item.BtmPrc / priceunit; }
                if ((item.Mask & 16777216) > 0) DrQuote["ButtommostPrice2"] = item.BtmPrc2 / priceunit;
                if ((item.Mask & 67108864) > 0) DrQuote["ButtommostPrice3"] = item.BtmPrc3 / priceunit;
                // A new last price is taken only if it changed and lies within the top and bottom
                // limits, a limit of 0 meaning none. A price equal to the stored one clears bit
                // 256 on the item, so the delegates, GoTrade check and position refresh below
                // treat the update as carrying no price.
                if ((item.Mask & 256) > 0)
                {
                    if (item.Prc / priceunit != (double)DrQuote["Price"])
                    {
                        if (((double)DrQuote["TopmostPrice"] == 0 || item.Prc / priceunit <= (double)DrQuote["TopmostPrice"]) &&
                            ((double)DrQuote["ButtommostPrice"] == 0 || item.Prc / priceunit >= (double)DrQuote["ButtommostPrice"]))
                        {
                            DrQuote["Price"] = item.Prc / priceunit;
                            // Diff and DiffPer are computed in decimal: price 17250 against
                            // reference 17000 gives Diff 250 and DiffPer 1.47.
                            if (DrQuote["ReferencePrice"] != DBNull.Value && (double)DrQuote["ReferencePrice"] != 0)
                            {
                                DrQuote["Diff"] = Convert.ToDecimal(item.Prc / priceunit) - Convert.ToDecimal(DrQuote["ReferencePrice"]);
                                try
                                {
                                    DrQuote["DiffPer"] = Math.Round(Convert.ToDecimal(DrQuote["Diff"]) * new decimal(100) / Convert.ToDecimal(DrQuote["ReferencePrice"]), 2);
                                }
                                catch (DivideByZeroException) { }
                            }
                            // Global.S follows the first-month FITX last price.
                            if (SymbolFull == Global.FITX1stSymbol)
                            {
                                Global.S = item.Prc / priceunit;
                            }
                        }
                        else Global.swLog.Flush();
                    }
                    else item.Mask -= 256;
                }
                // Quote delegates fire before bid and ask are written, so handlers see the new
                // last price with the previous bid and ask. 1888 is bits 1024, 512, 256, 64 and 32
                // (cumulative volume, volume, last, bottom and top prices as assigned above); 352
                // is only 256, 64 and 32, and DomesticSz widens the set. A null entry is removed
                // instead of called.
                if (dictGotQuote_7205.ContainsKey(item.Sym.Sym))
                {
                    if ((Global.PersonalSetting.DomesticSz && ((item.Mask & 1888) > 0)) || ((item.Mask & 352) > 0))
                    {
                        if (dictGotQuote_7205[item.Sym.Sym] == null)
                            dictGotQuote_7205.Remove(item.Sym.Sym);
                        else
                            dictGotQuote_7205[item.Sym.Sym](item);
                    }
                }

                // A zero size forces the matching bid or ask price to 0, whatever price came with
                // it.
                if ((item.Mask & 8192) > 0) { DrQuote["BidSize"] = item.BidSz; }
                if ((item.Mask & 4096) > 0)
                {
                    if (item.BidSz == 0) DrQuote["BidPrice"] = 0;
                    else DrQuote["BidPrice"] = item.BidPrc / priceunit;
                }
                if ((item.Mask & 32768) > 0) { DrQuote["AskSize"] = item.AskSz; }
                if ((item.Mask & 16384) > 0)
                {
                    if (item.AskSz == 0) DrQuote["AskPrice"] = 0;
                    else DrQuote["AskPrice"] = item.AskPrc / priceunit;
                }

                // Quote time. For the first-month FITX symbol it becomes Global.QuoteTime, which
                // CalOrderPremium and the tick trimming compare against, and certain minutes
                // schedule the timers below. A parse failure skips all of this silently.
                if ((item.Mask & 8) > 0)
                {
                    try
                    {
                        DrQuote["Time"] = DateTime.ParseExact(item.Time, "HHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                        if (SymbolFull == Global.FITX1stSymbol)
                        {
                            Global.QuoteTime = (DateTime)DrQuote["Time"];

                            // Between 13:44:00 and 13:44:54: the clock helper starts while
                            // MarketCloseStartNTPClock is 0, the position upload is scheduled 65
                            // to 70 seconds out, and the log timer may be created.
                            if (item.Time.StartsWith("1344") && item.Time.CompareTo("134455") < 0)
                            {
                                if (Script.StartNTPClock.MarketCloseStartNTPClock == 0) new Script.StartNTPClock();
                                // DateUploadPos keeps the upload from being rescheduled on every
                                // quote within the same minute; the timer object is created once
                                // and reused.
                                if (!Global.is切換凌群後台 && Global.自動大小台互抵 && DateUploadPos.ToString("HHmm") != "1344")
                                {
                                    DateUploadPos = DateTime.ParseExact(item.Time, "HHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                                    if (timerUploadPos == null)
                                    {
                                        timerUploadPos = new System.Timers.Timer();
                                        timerUploadPos.AutoReset = false;
                                        timerUploadPos.Elapsed += new ElapsedEventHandler(timerUploadPos_Tick);
                                    }
                                    timerUploadPos.Interval = new System.Random().Next(65000, 70000);
                                    timerUploadPos.Start();
                                }

                                // The log timer is created only while null, only for trader keys
                                // of 8 or more characters, and only after more than 50 network
                                // ids, or more than 3 when any account has IsClientChkMargin other
                                // than 'N'. It fires 90 to 120 seconds later.
                                if (timerAutoSendLog == null && Global.Trader.Key.Length >= 8 && (Global.NetworkIdSeq > 50 || (Global.DsAccount.Tables["Account"].Select("IsClientChkMargin <> 'N'").Length > 0 && Global.NetworkIdSeq > 3)))
                                {
                                    Global.swLog.Flush();
                                    timerAutoSendLog = new System.Timers.Timer();
                                    timerAutoSendLog.AutoReset = false;
                                    timerAutoSendLog.Interval = new System.Random().Next(90000, 120000);
                                    timerAutoSendLog.Elapsed += new ElapsedEventHandler(timerAutoSendLog_Tick);

                                    timerAutoSendLog.Start();
                                }
                            }
                            else if (!Global.is切換凌群後台 && Global.自動大小台互抵)
                            {
                                // At minutes 13:32 and 13:15 the upload is scheduled within 0 to 5
                                // seconds, again once per minute.
                                if ((item.Time.StartsWith("1332") && DateUploadPos.ToString("HHmm") != "1332") ||
                                    (item.Time.StartsWith("1315") && DateUploadPos.ToString("HHmm") != "1315"))
                                {
                                    DateUploadPos = DateTime.ParseExact(item.Time, "HHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                                    if (timerUploadPos == null)
                                    {
                                        timerUploadPos = new System.Timers.Timer();
                                        timerUploadPos.AutoReset = false;
                                        timerUploadPos.Elapsed += new ElapsedEventHandler(timerUploadPos_Tick);
                                    }
                                    timerUploadPos.Interval = new System.Random().Next(0, 5000);
                                    timerUploadPos.Start();
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                }

                if ((item.Mask & 131072) > 0) { DrQuote["HighestPrice"] = item.HighPrc / priceunit; }
                if ((item.Mask & 262144) > 0) { DrQuote["LowestPrice"] = item.LowPrc / priceunit; }
                if ((item.Mask & 65536) > 0) { DrQuote["OpenPrice"] = item.OpenPrc / priceunit; }
                if ((item.Mask & 2097152) > 0) DrQuote["PreviousPrice"] = item.YestPrc / priceunit;
                if ((item.Mask & 4194304) > 0) DrQuote["PreviousVolume"] = item.YestVol;
                if ((item.Mask & 1048576) > 0) { DrQuote["OpenInterest"] = item.OpenIntr; }
                // Price-triggered orders are checked only when such rows exist, cumulative volume
                // is positive, Mask2 bit 32 is clear, and the update carries a price (bit 256) or
                // bit 1.
                if (Global.DtGoTrade != null && Global.DtGoTrade.Rows.Count > 0 && item.Vol > 0 && (item.Mask2 & 32) <= 0)
                {
                    if (((item.Mask & 256) > 0) || ((item.Mask & 1) > 0))
                    {
                        CheckGoTrade(item);
                    }
                }

                // Option symbols also update the chain row, which holds both call and put columns
                // for one commodity, month and strike.
                if (chrP_C == 'C' || chrP_C == 'P')
                {
                    string CP = chrP_C.ToString();
                    DataRow DrOptionQuote = Global.DsOptionQuote.Tables["OptionQuote"].Rows.Find(new object[] { strMonthMonth, Mon, ExercisePrice });
                    if (DrOptionQuote == null)
                    {
                        DrOptionQuote = OptionNewRow(strMonthMonth, Mon, ExercisePrice);
                    }
                    else
                    {
                        // Bit 1, which the depth and tick handlers also treat as a reset, zeroes
                        // every double and int column except StrikePrice, call and put alike, but
                        // only when this side already has a reference price.
                        if ((item.Mask & 1) > 0)
                        {
                            if ((CP == "C" && Convert.ToDouble(DrOptionQuote["C_ReferencePrice"]) != 0) || (CP == "P" && Convert.ToDouble(DrOptionQuote["P_ReferencePrice"]) != 0))
                            {
                                for (int i = 0; i < DrOptionQuote.Table.Columns.Count; i++)
                                {
                                    if (DrOptionQuote.Table.Columns[i].DataType == System.Type.GetType("System.Double") ||
                                        DrOptionQuote.Table.Columns[i].DataType == System.Type.GetType("System.Int32"))
                                    {
                                        if (DrOptionQuote.Table.Columns[i].ColumnName != "StrikePrice")
                                            DrOptionQuote[i] = 0;
                                    }
                                }
                            }
                        }
                    }
                    if (CP == "C")
                    {
                        if ((item.Mask & 1024) > 0) { DrOptionQuote["C_CumVolume"] = item.Vol; }
                        if ((item.Mask & 512) > 0) { DrOptionQuote["C_Volume"] = item.Sz; }
                        if ((item.Mask & 16) > 0) { DrOptionQuote["C_ReferencePrice"] = item.RefPrc / priceunit; }
                        if ((item.Mask & 32) > 0) { DrOptionQuote["C_TopmostPrice"] = item.TopPrc / priceunit; }
                        if ((item.Mask & 64) > 0) { DrOptionQuote["C_ButtommostPrice"] = item.BtmPrc / priceunit; }

                        // On a new call price: premium is point value times price, Buy_P1 and
                        // Sell_P1 sit one tick below and above, Diff is measured against the
                        // reference, and isFor2Price asks for the valuation below.
                        if ((item.Mask & 256) > 0)
                        {
                            if ((double)DrOptionQuote["C_Price"] != item.Prc / priceunit)
                            {
                                DrOptionQuote["C_Price"] = item.Prc / priceunit;
                                DrOptionQuote["C_Premium"] = Convert.ToDouble(Formula.getComPointValue(strMonthMonth)) * item.Prc / priceunit;

                                DrOptionQuote["C_Buy_P1"] = item.Prc / priceunit - Formula.getTickPrice(SymbolFull, Convert.ToDouble(DrOptionQuote["C_Price"]));
                                DrOptionQuote["C_Sell_P1"] = item.Prc / priceunit + Formula.getTickPrice(SymbolFull, Convert.ToDouble(DrOptionQuote["C_Price"]));

                                if (DrOptionQuote["C_ReferencePrice"] != DBNull.Value)
                                {
                                    DrOptionQuote["C_Diff"] = item.Prc / priceunit - Convert.ToDouble(DrOptionQuote["C_ReferencePrice"]);
                                }
                                isFor2Price = true;
                            }
                        }

                        // Bid and ask fields are written only when they differ from the stored
                        // values.
                        if ((item.Mask & 8192) > 0 && (int)DrOptionQuote["C_BidSz"] != item.BidSz) { DrOptionQuote["C_BidSz"] = item.BidSz; }
                        if ((item.Mask & 32768) > 0 && (int)DrOptionQuote["C_AskSz"] != item.AskSz) { DrOptionQuote["C_AskSz"] = item.AskSz; }
                        if ((item.Mask & 4096) > 0 && (double)DrOptionQuote["C_BidPrice"] != item.BidPrc / priceunit)
                        {
                            DrOptionQuote["C_BidPrice"] = item.BidPrc / priceunit;
                        }
                        if ((item.Mask & 16384) > 0 && (double)DrOptionQuote["C_AskPrice"] != item.AskPrc / priceunit)
                        {
                            DrOptionQuote["C_AskPrice"] = item.AskPrc / priceunit;
                        }

                        if ((item.Mask & 1048576) > 0) DrOptionQuote["C_OpenIntr"] = item.OpenIntr;
                    }
                    else if (CP == "P")
                    {
                        if ((item.Mask & 1024) > 0) { DrOptionQuote["P_CumVolume"] = item.Vol; }
                        if ((item.Mask & 512) > 0) { DrOptionQuote["P_Volume"] = item.Sz; }
                        if ((item.Mask & 16) > 0) { DrOptionQuote["P_ReferencePrice"] = item.RefPrc / priceunit; }
                        if ((item.Mask & 32) > 0) { DrOptionQuote["P_TopmostPrice"] = item.TopPrc / priceunit; }
                        if ((item.Mask & 64) > 0) { DrOptionQuote["P_ButtommostPrice"] = item.BtmPrc / priceunit; }

                        // Same steps for the put side with column prefix P_.
                        if ((item.Mask & 256) > 0)
                        {
                            if ((double)DrOptionQuote["P_Price"] != item.Prc / priceunit)
                            {
                                DrOptionQuote["P_Price"] = item.Prc / priceunit;
                                DrOptionQuote["P_Premium"] = Convert.ToDouble(Formula.getComPointValue(strMonthMonth)) * item.Prc / priceunit;

                                DrOptionQuote["P_Buy_P1"] = item.Prc / priceunit - Formula.getTickPrice(SymbolFull, Convert.ToDouble(DrOptionQuote["P_Price"]));
                                DrOptionQuote["P_Sell_P1"] = item.Prc / priceunit + Formula.getTickPrice(SymbolFull, Convert.ToDouble(DrOptionQuote["P_Price"]));

                                if (DrOptionQuote["P_ReferencePrice"] != DBNull.Value)
                                {
                                    DrOptionQuote["P_Diff"] = item.Prc / priceunit - Convert.ToDouble(DrOptionQuote["P_ReferencePrice"]);
                                }
                                isFor2Price = true;
                            }
                        }

                        if ((item.Mask & 8192) > 0 && (int)DrOptionQuote["P_BidSz"] != item.BidSz) { DrOptionQuote["P_BidSz"] = item.BidSz; }
                        if ((item.Mask & 32768) > 0 && (int)DrOptionQuote["P_AskSz"] != item.AskSz) { DrOptionQuote["P_AskSz"] = item.AskSz; }
                        if ((item.Mask & 4096) > 0 && (double)DrOptionQuote["P_BidPrice"] != item.BidPrc / priceunit)
                        {
                            DrOptionQuote["P_BidPrice"] = item.BidPrc / priceunit;
                        }
                        if ((item.Mask & 16384) > 0 && (double)DrOptionQuote["P_AskPrice"] != item.AskPrc / priceunit)
                        {
                            DrOptionQuote["P_AskPrice"] = item.AskPrc / priceunit;
                        }

                        if ((item.Mask & 1048576) > 0) DrOptionQuote["P_OpenIntr"] = item.OpenIntr;
                    }
                    // Valuation runs on a price change, or while both price and initial margin are
                    // still 0 or below, so a first margin gets computed. It needs a positive
                    // underlying price from Formula.getFTPrice.
                    if (isFor2Price || ((double)DrOptionQuote[CP + "_Price"] <= 0 && (double)DrOptionQuote[CP + "_InitMargin"] <= 0))
                    {
                        #region 股票隱波與Greeks值
                        double FTPrc = 0;
                        double BestBidPrc = 0;
                        Formula.getFTPrice(strMonthMonth, ref FTPrc, ref BestBidPrc);
                        if (FTPrc > 0)
                        {
                            double dblPrice;
                            // The last price is used when positive, otherwise the reference price.
                            if ((double)DrOptionQuote[CP + "_Price"] > 0) dblPrice = (double)DrOptionQuote[CP + "_Price"];
                            else dblPrice = (double)DrOptionQuote[CP + "_ReferencePrice"];

                            // Call intrinsic value is max(0, F - K). Put intrinsic is max(0, K -
                            // F) capped at the option price: K 17000, F 16800 and price 150 give
                            // 150, not 200, so time value becomes 0.
                            if (CP == "C") DrOptionQuote[CP + "_IntrValue"] = Math.Max(0, FTPrc - Convert.ToDouble(ExercisePrice));
                            else if (CP == "P")
                            {
                                DrOptionQuote[CP + "_IntrValue"] = Math.Max(0, Convert.ToDouble(ExercisePrice) - FTPrc);
                                if (Math.Max(0, Convert.ToDouble(ExercisePrice) - FTPrc) >= dblPrice)
                                    DrOptionQuote[CP + "_IntrValue"] = dblPrice;
                            }
                            // Time value is price minus intrinsic, never below 0.
                            DrOptionQuote[CP + "_TimeValue"] = Math.Max(0, dblPrice - Convert.ToDouble(DrOptionQuote[CP + "_IntrValue"]));
                            if (Convert.ToDouble(DrOptionQuote[CP + "_TimeValue"]) > 0) //加權指數Price若為0 ,TimeValue一定為0 不需要再做
                                Formula.CalRiskParameter(CP.ToLower(), strMonthMonth, FTPrc, Mon, Convert.ToDouble(ExercisePrice));

                            double dblMarginInit = 0, dblMarginMaint = 0;
                            // Margins come from Formula.CalGage with the strike formatted
                            // "####.##".
                            Formula.CalGage(strMonthMonth, Mon, ExercisePrice.ToString("####.##"), Convert.ToChar(CP), dblPrice, ref dblMarginInit, ref dblMarginMaint);
                            DrOptionQuote[CP + "_InitMargin"] = dblMarginInit;
                            DrOptionQuote[CP + "_MaintainMargin"] = dblMarginMaint;
                        }
                        #endregion
                    }

                    // Accepting the changes keeps chain rows from accumulating pending edits.
                    if (DrOptionQuote.RowState == DataRowState.Added || DrOptionQuote.RowState == DataRowState.Modified) DrOptionQuote.AcceptChanges();
                }
                else if (SymbolFull.StartsWith("$TWT") || SymbolFull.StartsWith("TW"))
                {
                    switch (SymbolFull)
                    {
                        case "$TWT":
                            if ((item.Mask & 16) > 0) { Global.TWTRef = item.RefPrc / priceunit; }
                            if ((item.Mask & 256) > 0) { Global.TWT = item.Prc / priceunit; }
                            break;
                        case "$TWT13":
                            if ((item.Mask & 16) > 0) { Global.TWT13Ref = item.RefPrc / priceunit; }
                            if ((item.Mask & 256) > 0) { Global.TWT13 = item.Prc / priceunit; }
                            break;
                        case "$TWT17":
                            if ((item.Mask & 16) > 0) { Global.TWT17Ref = item.RefPrc / priceunit; }
                            if ((item.Mask & 256) > 0) { Global.TWT17 = item.Prc / priceunit; }
                            break;
                        case "TWS":
                            if ((item.Mask & 16) > 0) { Global.TWSRef = item.RefPrc / priceunit; }
                            if ((item.Mask & 256) > 0) { Global.TWS = item.Prc / priceunit; }
                            break;
                    }
                }

                // Quote row edits are accepted on every update, whether or not anything changed.
                DrQuote.AcceptChanges();
                // Price or reference changes refresh the symbol's positions. While OIReportRefresh
                // is null, the update creates it and refreshes the matching rows at once; once it
                // exists, updates only enqueue the symbol.
                if (((item.Mask & 256) > 0 || (item.Mask & 16) > 0))
                {
                    if (Global.Trader.Key != "Legal" && Global.OIReport != null)
                    {
                        if (Global.OIReportRefresh == null)
                        {
                            Global.OIReportRefresh = new System.Collections.Generic.Queue<string>(2048);
                            foreach (DataRowView dr in Global.dvOIReportSymbol.FindRows(item.Sym.Sym))
                            {
                                OIReport.UpdateRow(dr.Row, false);
                            }
                        }
                        else
                        {
                            Global.OIReportRefresh.Enqueue(item.Sym.Sym);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns the quote row for a symbol, creating it when missing. An existing row only gains
        /// a name if it had none and the group if not yet listed; Group is a list of names each
        /// ended by '|', so "A|" plus "B" becomes "A|B|". Each build step has its own try, logged
        /// under one trace id, so a failing step still lets the row be added. Option symbols also
        /// get their chain row.
        /// </summary>
        public static DataRow QuoteNewRow(string Symbol, string Name, string Group)
        {
            Guid traceId = Guid.NewGuid();
            Logger.TraceLog(string.Format("TCB QuoteNewRow Start:{0}, {1}, {2}, {3}", traceId.ToString(), Symbol, Name, Group));
            DataRow DrQuote = Global.Ds.Tables["Quote"].Rows.Find(Symbol);
            if (DrQuote != null)
            {
                try
                {
                    if (DrQuote["Name"].ToString() == "" && Name != "") DrQuote["Name"] = Name;
                    if (Group != "" && DrQuote["Group"].ToString().IndexOf(Group + "|") < 0) DrQuote["Group"] = DrQuote["Group"].ToString() + Group + "|";
                }
                catch (Exception ex)
                {
                    Logger.TraceLog(string.Format("TCB QuoteNewRow ({0}, {1}, {2}) ex1:{3}, {4}, {5}", Symbol, Name, Group, traceId.ToString(), ex.Message, ex.StackTrace));
                }
                return DrQuote;
            }

            try
            {
                DrQuote = Global.Ds.Tables["Quote"].NewRow();
                // Numeric columns start at 0 rather than DBNull, which the (double) casts on Price
                // and the limits in PushServerQuote rely on.
                for (int i = 0; i < DrQuote.Table.Columns.Count; i++)
                {
                    if (DrQuote.Table.Columns[i].DataType == System.Type.GetType("System.Double") ||
                        DrQuote.Table.Columns[i].DataType == System.Type.GetType("System.Int32"))
                        DrQuote[i] = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog(string.Format("TCB QuoteNewRow ({0}, {1}, {2}) ex2:{3}, {4}, {5}", Symbol, Name, Group, traceId.ToString(), ex.Message, ex.StackTrace));
            }

            try
            {
                DrQuote["Symbol"] = Symbol;
                TMessagePacket TM = new TMessagePacket();
                TM.Symbol = Symbol;
                // AMPM is 2 inside the 下午盤 trading hours, 1 for symbols that have one but are
                // outside it, 0 for symbols without one.
                if (TM.Is有下午盤)
                {
                    if (TM.mm下午盤_是否在交易時間()) DrQuote["AMPM"] = 2;
                    else DrQuote["AMPM"] = 1;
                }
                else DrQuote["AMPM"] = 0;

                // Name order: the caller's name, then the full name when the 商品中文名稱 setting is on,
                // else lib.chg_option's form of the symbol.
                if (Name != "") DrQuote["Name"] = Name;
                else if (Global.MainFrmSettig.GetSettingItem<bool>("商品中文名稱", false)) DrQuote["Name"] = TM.SymbolFullName;
                else DrQuote["Name"] = lib.chg_option(Symbol);

                if (Group != "") DrQuote["Group"] = Group + "|";
                else DrQuote["Group"] = "";

                // "$TWT13" and "$TWT17" are tested before "$TWT" because StartsWith("$TWT") would
                // match them too; the index entries also get fixed names.
                if (Symbol.StartsWith("$TWT13"))
                {
                    DrQuote["ind"] = "3";
                    DrQuote["Name"] = "電子指數";
                }
                else if (Symbol.StartsWith("EXF")) DrQuote["ind"] = "4";
                else if (Symbol.StartsWith("$TWT17"))
                {
                    DrQuote["ind"] = "5";
                    DrQuote["Name"] = "金融指數";
                }
                else if (Symbol.StartsWith("FXF")) DrQuote["ind"] = "6";
                else if (Symbol.StartsWith("$TWT"))
                {
                    DrQuote["ind"] = "1";
                    DrQuote["Name"] = "加權指數";
                }
                else if (Symbol.StartsWith("TXF")) DrQuote["ind"] = "2";
                else if (Symbol.Trim() == "TWS")
                {
                    DrQuote["ind"] = "7";
                    DrQuote["Name"] = "摩根台指";
                }
                else if (Symbol.Trim() == "TWS1")
                {
                    DrQuote["ind"] = "8";
                    DrQuote["Name"] = "摩根台近";
                }
                DrQuote["B"] = "B";
                DrQuote["S"] = "S";
                DrQuote["Display"] = TM.中文名稱;
            }
            catch (Exception ex)
            {
                Logger.TraceLog(string.Format("TCB QuoteNewRow ({0}, {1}, {2}) ex3:{3}, {4}, {5}", Symbol, Name, Group, traceId.ToString(), ex.Message, ex.StackTrace));
            }

            try
            {
                Global.Ds.Tables["Quote"].Rows.Add(DrQuote);
                DrQuote.AcceptChanges();
            }
            catch (Exception ex)
            {
                Logger.TraceLog(string.Format("TCB QuoteNewRow ({0}, {1}, {2}) ex4:{3}, {4}, {5}", Symbol, Name, Group, traceId.ToString(), ex.Message, ex.StackTrace));
            }

            try
            {
                // Symbols of 10 or more characters whose third character is 'O' are treated as
                // options and get a chain row.
                if (Symbol.Length >= 10 && Symbol.Substring(2, 1) == "O")
                {
                    string strCom = "";
                    string strMonth = "";
                    char chrP_C = ' ';
                    double dblStrike = 0;
                    lib.MonthDecode(Symbol, ref strCom, ref strMonth, ref dblStrike, ref chrP_C);
                    OptionNewRow(strCom, strMonth, dblStrike);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog(string.Format("TCB QuoteNewRow ({0}, {1}, {2}) ex5:{3}, {4}, {5}", Symbol, Name, Group, traceId.ToString(), ex.Message, ex.StackTrace));
            }
            return DrQuote;
        }

        /// <summary>
        /// Returns the chain row for commodity, month and strike, creating a zeroed one with B/S
        /// label columns if missing; a null commodity yields null.
        /// </summary>
        private static DataRow OptionNewRow(string sCom, string sMonth, double dStrikePrice)
        {
            if (sCom == null) return null;
            DataRow DrOptionQuote = Global.DsOptionQuote.Tables["OptionQuote"].Rows.Find(new object[] { sCom, sMonth, dStrikePrice });
            if (DrOptionQuote != null) return DrOptionQuote;

            DrOptionQuote = Global.DsOptionQuote.Tables["OptionQuote"].NewRow();
            for (int i = 0; i < DrOptionQuote.Table.Columns.Count; i++)
            {
                if (DrOptionQuote.Table.Columns[i].DataType == System.Type.GetType("System.Double") ||
                    DrOptionQuote.Table.Columns[i].DataType == System.Type.GetType("System.Int32"))
                    DrOptionQuote[i] = 0;
            }
            DrOptionQuote["Commodity"] = sCom;
            DrOptionQuote["Month"] = sMonth;
            DrOptionQuote["StrikePrice"] = dStrikePrice;
            DrOptionQuote["C_B"] = "B";
            DrOptionQuote["C_S"] = "S";
            DrOptionQuote["P_B"] = "B";
            DrOptionQuote["P_S"] = "S";
            DrOptionQuote["C_CumVolume"] = 0;
            DrOptionQuote["P_CumVolume"] = 0;
            Global.DsOptionQuote.Tables["OptionQuote"].Rows.Add(DrOptionQuote);
            DrOptionQuote.AcceptChanges();
            return DrOptionQuote;
        }

        /// <summary>
        /// Fires price-triggered orders held in DtGoTrade for this symbol. DvGoTradeSymbol keeps a
        /// symbol's rows together, so Find gives the first and the loop stops at the first row of
        /// another symbol. Doing is cleared before the order is built, so a row fires once. Fired
        /// rows are logged afterwards through LogGoTrade.
        /// </summary>
        public static void CheckGoTrade(YesClntSymL1 item)
        {
            if (Global.DtGoTrade.Rows.Count > 0)
            {
                int iKeyIdx = Global.DvGoTradeSymbol.Find(item.Sym.Sym);
                if (iKeyIdx < 0) return;

                DataRow DrQuote = null;
                DrQuote = Global.Ds.Tables["Quote"].Rows.Find(item.Sym.Sym);
                // Stops when there is no usable quote price, unless the update carries bit 1.
                if (DrQuote == null || DrQuote["Price"] == DBNull.Value || (Convert.ToDouble(DrQuote["Price"]) <= 0 && (item.Mask & 1) <= 0))
                    return;  //防止 得到行情 資料列在等待快取建立
                Dictionary<int, string> GroupGoTradeIndex = new Dictionary<int, string>();
                DataRow DrGoTrade = null;
                for (int i = iKeyIdx; i < Global.DvGoTradeSymbol.Count; i++)
                {
                    if (Global.DvGoTradeSymbol[i]["Symbol"].ToString() != item.Sym.Sym) break;
                    DrGoTrade = Global.DvGoTradeSymbol[i].Row;
                    // The row's Price follows the quote on a price update and is cleared on bit 1,
                    // so a cleared row cannot fire until the next trade price.
                    if ((item.Mask & 256) > 0) DrGoTrade["Price"] = DrQuote["Price"];
                    else if ((item.Mask & 1) > 0) DrGoTrade["Price"] = DBNull.Value;

                    if (DrGoTrade["Doing"] != System.DBNull.Value && (bool)DrGoTrade["Doing"] == true && DrGoTrade["Price"] != System.DBNull.Value && (double)DrGoTrade["Price"] > 0)
                    {
                        #region [ 或 ]

                        // Types [ and ] are relative to the open price: once it is known they
                        // become < and > with Get_Price turned into a price that many ticks from
                        // the open, e.g. "+3". Rows wait while the open price is 0, and after
                        // conversion behave like plain types.
                        if (DrGoTrade["Get_type"].ToString() == "[" || DrGoTrade["Get_type"].ToString() == "]")
                        {
                            double dbl開盤價 = lib.ConvertSafe<double>(DrQuote["OpenPrice"]);
                            if (dbl開盤價 == 0) continue;
                            DrGoTrade["Get_type"] = DrGoTrade["Get_type"].ToString().Trim().Replace("]", ">").Replace("[", "<");
                            DrGoTrade["Get_Price"] = lib.CalcTickPrice(dbl開盤價, (double)DrGoTrade["Get_Price"] > 0 ? "+" + DrGoTrade["Get_Price"].ToString() : DrGoTrade["Get_Price"].ToString(), item.Sym.Sym);
                        }

                        #endregion

                        // > fires when price + 0.001 >= Get_Price and < when price - 0.001 <=
                        // Get_Price; the 0.001 absorbs floating error, so 16999.9995 meets a 17000
                        // target.
                        if ((DrGoTrade["Get_type"].ToString().Trim() == ">" && (double)DrGoTrade["Price"] + 0.001 >= (double)DrGoTrade["Get_Price"])
                           || (DrGoTrade["Get_type"].ToString().Trim() == "<" && (double)DrGoTrade["Price"] - 0.001 <= (double)DrGoTrade["Get_Price"]))
                        {
                            DrGoTrade["Doing"] = false;
                            string[] strGroupAccount = Convert.ToString(DrGoTrade["GroupAccount"]).Split(new char[] { '|' });
                            string strGId = null;

                            YOrder order;
                            // GroupAccount is "G|group" for a group or "A|account|sales" for one
                            // account; group orders are numbered with the incremented
                            // Global.batch_no_seq.
                            switch (strGroupAccount[0])
                            {
                                case "G":
                                    order = new YOrder(Global.batch_no_seq = (ushort)(Global.batch_no_seq + 1));
                                    strGId = "Yes";
                                    break;
                                case "A":
                                    order = new YOrder();
                                    strGId = null;
                                    break;
                                default:
                                    MessageBox.Show("取得帳號失敗!!");
                                    return;
                            }

                            #region 設定委託基本條件

                            order.UpdtFlag = YOrder.UpdtFlagEnum.新增;
                            switch (Convert.ToString(DrGoTrade["BS"]).Trim())
                            {
                                case "B": order.Side = YOrder.SideEnum.買; break;
                                case "S": order.Side = YOrder.SideEnum.賣; break;
                            }
                            order.TmInForce = YOrder.TmInForceEnum.ROD;
                            // First_Price above 0 is a limit price, 0 is a market IOC order, and
                            // below 0 uses the triggering price with the default Limit.
                            if ((double)DrGoTrade["First_Price"] > 0)
                            {
                                order.Limit = YOrder.LimitEnum.限價;
                                order.Price = Convert.ToString(DrGoTrade["First_Price"]);
                            }
                            else if ((double)DrGoTrade["First_Price"] == 0)
                            {
                                order.Limit = YOrder.LimitEnum.市價;
                                order.Price = "0";
                                order.TmInForce = YOrder.TmInForceEnum.IOC;
                            }
                            else
                            {
                                order.Price = Convert.ToString(DrGoTrade["Price"]);
                            }
                            // NP "0", "1" and "2" map to new, close and day trade; anything else
                            // to automatic open/close.
                            switch (Convert.ToString(DrGoTrade["NP"]).ToString().Trim())
                            {
                                case "0": order.OrderKind = YOrder.OrderKindEnum.新倉; break;
                                case "1": order.OrderKind = YOrder.OrderKindEnum.平倉; break;
                                case "2": order.OrderKind = YOrder.OrderKindEnum.當沖; break;
                                default: order.OrderKind = YOrder.OrderKindEnum.自動新平倉; break;
                            }

                            // Symbol2, when set, is the contract actually ordered; Symbol only
                            // triggers.
                            if (Convert.ToString(DrGoTrade["Symbol2"]).Trim() != "")
                            {
                                order.Symbol = Convert.ToString(DrGoTrade["Symbol2"]).Trim();
                            }
                            else
                            {
                                order.Symbol = Convert.ToString(DrGoTrade["Symbol"]).Trim();
                            }

                            double ExercisePrice = 0;
                            char OP_C = ' ';
                            // A call/put flag of 'F' means futures; otherwise a single option with
                            // strike and C/P taken from the symbol.
                            lib.MonthDecode(order.Symbol, ref order.Commodity, ref order.MaturityYearMonth, ref ExercisePrice, ref OP_C);
                            if (OP_C == 'F') order.TradeKind = YOrder.TradeKindEnum.期貨;
                            else
                            {
                                order.TradeKind = YOrder.TradeKindEnum.單式選擇權;
                                order.StrikePrice = ExercisePrice.ToString("####.#");
                                order.CP = Convert.ToChar(OP_C);
                            }
                            #endregion

                            // Group orders go to each member account with Get_Qty times its
                            // order_multiple. One YOrder object is reused with a fresh network id
                            // per member, and members with 0 quantity are recorded but not sent.
                            if (strGId == "Yes")
                            {
                                string strCondition = "group_name = '" + strGroupAccount[1] + "'";
                                DataRow[] drsGroup = Global.DsGroupAccount.Tables[0].Select(strCondition, "account");
                                foreach (DataRow drG in drsGroup)
                                {
                                    order.OrdQty = (ushort)(Convert.ToInt16(DrGoTrade["Get_Qty"]) * Convert.ToUInt16(drG["order_multiple"]));
                                    order.Account = drG["account"].ToString();
                                    order.SalesID = drG["sales_id"].ToString();
                                    order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                    BRIVATIXOrderLib.OrderNewRecord(ref order);
                                    if (order.OrdQty > 0) order.SendOrder();
                                }
                            }
                            else
                            {
                                // Single account: sales id from the third GroupAccount field,
                                // "0000" when absent or blank.
                                order.OrdQty = (ushort)Convert.ToInt16(DrGoTrade["Get_Qty"]);
                                order.Account = strGroupAccount[1];
                                if (strGroupAccount.Length > 2 && strGroupAccount[2].Trim() != "") order.SalesID = strGroupAccount[2];
                                else order.SalesID = "0000";

                                DataRow[] drs = Global.DsAccount.Tables[0].Select("account = '" + order.Account + "'");

                                order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                BRIVATIXOrderLib.OrderNewRecord(ref order);
                                order.SendOrder();
                            }

                            // The network id counter is saved once after all sends of this row.
                            BRIVATIXOrderLib.WriteNetworkId();

                            order = null;
                            Sound s = new Sound();
                            s.PlaySoundFile("Order.wav");
                            DrGoTrade["toto"] = "執行";
                            // The view index is stored with the row's IdNo so the row can be found
                            // again for logging.
                            GroupGoTradeIndex[i] = DrGoTrade["IdNo"].ToString();
                        }
                    }
                }
                // Rows are logged after the loop; if the saved index no longer holds the same
                // IdNo, the symbol's rows are searched again from the first index.
                if (GroupGoTradeIndex.Count > 0)
                {
                    foreach (KeyValuePair<int, string> kvp in GroupGoTradeIndex)
                    {
                        if (Global.DvGoTradeSymbol[kvp.Key]["IdNo"].ToString() == kvp.Value)
                        {
                            LogGoTrade(Global.DvGoTradeSymbol[kvp.Key].Row);
                        }
                        else
                        {
                            for (int i = iKeyIdx; i < Global.DvGoTradeSymbol.Count; i++)
                            {
                                if (Global.DvGoTradeSymbol[i]["IdNo"].ToString() == kvp.Value)
                                {
                                    LogGoTrade(Global.DvGoTradeSymbol[i].Row);
                                    break;
                                }

                                if (Global.DvGoTradeSymbol[i]["Symbol"].ToString() != item.Sym.Sym) break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends a snapshot of a GoTrade row to the routing service as parallel name and value
        /// arrays. A live row is sent as is and accepted; a deleted row is sent from its original
        /// values with toto "刪除" and then removed from DtGoTrade. Returns 0 on success and -1 after
        /// logging an exception.
        /// </summary>
        public static int LogGoTrade(DataRow rowGoTrade)
        {
            int intResult = -1;
            try
            {
                string[] strKeyColumns = new string[] {
                                            "ServiceName","Doing","Idno","GroupAccount","NP","BS","Symbol_Type","Symbol","Symbol2","Get_Type","Get_Price","Get_Qty","First_Price","toto","trader_key"
                                            };
                string[] strKeyValues;
                if (rowGoTrade.RowState != DataRowState.Deleted)
                {

                    // The "Symbol" and "Symbol2" entries carry the row's SymbolName and
                    // SymbolName2 values.
                    strKeyValues = new string[] {
                                            "ThreadCallBack",
                                            (rowGoTrade["Doing"]== System.DBNull.Value || (bool)rowGoTrade["Doing"] == false ? "0" : "1"),
                                            rowGoTrade["Idno"].ToString(),
                                            rowGoTrade["GroupAccount"].ToString(),
                                            rowGoTrade["NP"].ToString(),
                                            rowGoTrade["BS"].ToString(),
                                            rowGoTrade["Symbol_Type"].ToString(),
                                            rowGoTrade["SymbolName"].ToString(),
                                            rowGoTrade["SymbolName2"].ToString(),
                                            rowGoTrade["Get_Type"].ToString(),
                                            rowGoTrade["Get_Price"].ToString(),
                                            rowGoTrade["Get_Qty"].ToString(),
                                            rowGoTrade["First_Price"].ToString(),
                                            rowGoTrade["toto"].ToString(),
                                            Global.Trader.Key
                                            };
                    rowGoTrade.AcceptChanges();
                }
                else
                {

                    strKeyValues = new string[] {
                                            "ThreadCallBack",
                                            (rowGoTrade["Doing",DataRowVersion.Original]== System.DBNull.Value || (bool)rowGoTrade["Doing",DataRowVersion.Original] == false ? "0" : "1"),
                                            rowGoTrade["Idno",DataRowVersion.Original].ToString(),
                                            rowGoTrade["GroupAccount",DataRowVersion.Original].ToString(),
                                            rowGoTrade["NP",DataRowVersion.Original].ToString(),
                                            rowGoTrade["BS",DataRowVersion.Original].ToString(),
                                            rowGoTrade["Symbol_Type",DataRowVersion.Original].ToString(),
                                            rowGoTrade["SymbolName",DataRowVersion.Original].ToString(),
                                            rowGoTrade["SymbolName2",DataRowVersion.Original].ToString(),
                                            rowGoTrade["Get_Type",DataRowVersion.Original].ToString(),
                                            rowGoTrade["Get_Price",DataRowVersion.Original].ToString(),
                                            rowGoTrade["Get_Qty",DataRowVersion.Original].ToString(),
                                            rowGoTrade["First_Price",DataRowVersion.Original].ToString(),
                                            "刪除",
                                            Global.Trader.Key
                                            };
                    Global.DtGoTrade.Rows.Remove(rowGoTrade);
                }

                Global.wsRouting.InvokeServiceNonReturn(strKeyColumns, strKeyValues);
                return 0;
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("BRIVATIX7221.cs OnRecvMessage: " + ex.Message);
                Global.swLog.WriteLine(ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }

            return intResult;
        }
        #endregion

        #region 五檔委託回報
        /// <summary>
        /// Writes one row per depth level into BestOrder, keyed by symbol and level (TickNo), then
        /// calls the symbol's depth delegate. Prices are divided by the unit from PrcUnit, else the
        /// quote row's PriceUnit, else the same default as PushServerQuote.
        /// </summary>
        public static void PushServerBestOrder(YesClntSymBestV2 item)
        {
            double PriceUnit = 0;
            // Nat 13 symbols with these prefixes get the same "F" prefix as in PushServerQuote so
            // rows line up across tables.
            if (item.Sym.Nat == 13)
            {
                string prefix = item.Sym.Sym.Substring(0, 3);
                if (prefix == "GBL" || prefix == "GBM" || prefix == "GBS" || prefix == "GBX" || prefix == "ESX")
                    item.Sym.Sym = "F" + item.Sym.Sym;
            }
            #region 取得報價放大倍數

            if ((item.Mask & 2) > 0)
            {
                switch ((byte)item.PrcUnit)
                {
                    case 1:
                    case 10:
                        PriceUnit = 1; break;
                    case 11:
                        PriceUnit = 10; break;
                    case 12:
                        PriceUnit = 100; break;
                    case 13:
                        PriceUnit = 1000; break;
                    case 14:
                        PriceUnit = 10000; break;
                    case 15:
                        PriceUnit = 100000; break;
                    case 16:
                        PriceUnit = 1000000; break;
                    case 17:
                        PriceUnit = 10000000; break;
                    case 18:
                        PriceUnit = 100000000; break;
                }
            }

            if (PriceUnit == 0)
            {
                DataRow DrQuote = Global.Ds.Tables["Quote"].Rows.Find(item.Sym.Sym);
                if (DrQuote != null && DrQuote["PriceUnit"] != DBNull.Value)
                {
                    PriceUnit = Convert.ToDouble(DrQuote["PriceUnit"]);
                }
                else
                {
                    if (item.Sym.Sym.Substring(2, 1) == "F") PriceUnit = 100;
                    else if (item.Sym.Sym.StartsWith("$")) PriceUnit = 100;
                    else PriceUnit = 1000;
                    // Falling back to a default unit is logged only before 09:00.
                    if (DateTime.Now.Hour < 9) Global.swLog.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " ThreadCallBack.cs PushServerBestOrder DrQuote[\"PriceUnit\"] null: " + item.Sym.Sym + " PriceUnit=" + PriceUnit.ToString());
                }
            }
            #endregion
            object[] keyValues = new object[2];
            keyValues[0] = item.Sym.Sym;

            DataRow DrBestOrder = null;
            int idxBestOrder = -1;

            // Levels processed: the larger of BidCnt and AskCnt, capped at the longer array.
            // BidCnt 5, AskCnt 3 and arrays of 5 give 5.
            int iCnt = Math.Min(Math.Max(item.BidCnt, item.AskCnt), Math.Max(item.Bid.Length, item.Ask.Length));
            for (int i = 0; i < iCnt; i++)
            {
                keyValues[1] = i;

                // After a hit, the next level is tried at the next physical row index, usually the
                // same symbol's next level; if that row does not match, the keyed Find is used.
                if (idxBestOrder >= 0)
                {
                    idxBestOrder++;
                    if (idxBestOrder < Global.DsBestOrder.Tables["BestOrder"].Rows.Count)
                    {
                        if (Global.DsBestOrder.Tables["BestOrder"].Rows[idxBestOrder]["Sym"].ToString() == item.Sym.Sym &&
                            Convert.ToInt32(Global.DsBestOrder.Tables["BestOrder"].Rows[idxBestOrder]["TickNo"]) == i)
                        {
                            DrBestOrder = Global.DsBestOrder.Tables["BestOrder"].Rows[idxBestOrder];
                        }
                        else
                        {
                            idxBestOrder = -1;
                            DrBestOrder = Global.DsBestOrder.Tables["BestOrder"].Rows.Find(keyValues);
                        }
                    }
                    else
                    {
                        idxBestOrder = -1;
                        DrBestOrder = Global.DsBestOrder.Tables["BestOrder"].Rows.Find(keyValues);
                    }
                }
                else
                {
                    DrBestOrder = Global.DsBestOrder.Tables["BestOrder"].Rows.Find(keyValues);
                }

                // New rows start with zero prices and sizes and stay detached until filled.
                if (DrBestOrder == null)
                {
                    DrBestOrder = Global.DsBestOrder.Tables["BestOrder"].NewRow();
                    DrBestOrder["BidPrc"] = DrBestOrder["BidSz"] = DrBestOrder["AskPrc"] = DrBestOrder["AskSz"] = 0;
                    DrBestOrder["Sym"] = item.Sym.Sym;
                    DrBestOrder["TickNo"] = i;
                }
                else if ((item.Mask & 1) > 0)
                {
                    // On bit 1, an existing level clears every field the level's own mask does not
                    // carry.
                    if (i < item.Bid.Length)
                    {
                        if ((item.Bid[i].Mask & 0x10000) <= 0) DrBestOrder["BidPrc"] = 0;
                        if ((item.Bid[i].Mask & 0x20000) <= 0) DrBestOrder["BidSz"] = 0;
                    }
                    if (i < item.Ask.Length)
                    {
                        if ((item.Ask[i].Mask & 0x10000) <= 0) DrBestOrder["AskPrc"] = 0;
                        if ((item.Ask[i].Mask & 0x20000) <= 0) DrBestOrder["AskSz"] = 0;
                    }
                }

                // 無五檔資料設為0
                if ((item.Mask & 1) > 0 || i >= item.BidCnt) DrBestOrder["BidPrc"] = DrBestOrder["BidSz"] = 0;
                // Like the bid line above: bit 1 or a level beyond AskCnt clears the ask side
                // before new values are applied.
                if ((item.Mask & 1) > 0 || i >= item.AskCnt) DrBestOrder["AskPrc"] = DrBestOrder["AskSz"] = 0;
                // Level mask bit 0x10000 supplies a price and 0x20000 a size; negative sizes
                // become 0.
                if (i < item.Bid.Length)
                {
                    if ((item.Bid[i].Mask & 0x10000) > 0) DrBestOrder["BidPrc"] = item.Bid[i].Prc / PriceUnit;
                    if ((item.Bid[i].Mask & 0x20000) > 0) DrBestOrder["BidSz"] = item.Bid[i].Sz > 0 ? item.Bid[i].Sz : 0;
                }
                if (i < item.Ask.Length)
                {
                    if ((item.Ask[i].Mask & 0x10000) > 0) DrBestOrder["AskPrc"] = item.Ask[i].Prc / PriceUnit;
                    if ((item.Ask[i].Mask & 0x20000) > 0) DrBestOrder["AskSz"] = item.Ask[i].Sz > 0 ? item.Ask[i].Sz : 0;
                }

                // Adding a row resets the index shortcut; an existing row's index seeds it for the
                // next level.
                if (DrBestOrder.RowState == DataRowState.Detached)
                {
                    Global.DsBestOrder.Tables["BestOrder"].Rows.Add(DrBestOrder);
                    idxBestOrder = -1;
                }
                else if (idxBestOrder < 0)
                {
                    idxBestOrder = Global.DsBestOrder.Tables["BestOrder"].Rows.IndexOf(DrBestOrder);
                }

                DrBestOrder.AcceptChanges();
            }

            // Depth delegates receive the symbol text; a null entry is removed.
            if (dictGotBestBidAsk_7205.ContainsKey(item.Sym.Sym))
            {
                if (dictGotBestBidAsk_7205[item.Sym.Sym] == null)
                    dictGotBestBidAsk_7205.Remove(item.Sym.Sym);
                else
                    dictGotBestBidAsk_7205[item.Sym.Sym](item.Sym.Sym);
            }
        }
        #endregion

        #region 重置報價機委託成交回報
        //攔截重置回報，前次時間與此次時間小於60秒則不處理
        static private DateTime LastPushClearTime = DateTime.MinValue;
        /// <summary>
        /// 重置報價機委託成交回報
        /// </summary>
        public static void PushServerClear()
        {
            // The stamp is taken before any work, so a run that throws part way still holds off
            // the next reset for the full interval. A reset reloads orders, positions and reports,
            // and on a new calendar day also rolls the logs, switches first-month symbols and
            // reconnects.
            if (DateTime.Now.Subtract(LastPushClearTime).TotalSeconds < 60) return;
            LastPushClearTime = DateTime.Now;

            clsInitial clsIni = new clsInitial();

            if (Global.Trader.Type == "2" || Global.Trader.Type == "5" || Global.Trader.Type == "6")
            {
                // 單機及固定機10秒要更新一次DB
                Global.frmMain.timerUpdateDB_Tick(Global.timerUpdateDB, null);
            }

            // The title's order-date suffix is replaced with the server's current date.
            if (Global.frmMain.Text.IndexOf(" - 國內委託有效日：") > 0)
            {
                Global.frmMain.Text = Global.frmMain.Text.Substring(0, Global.frmMain.Text.IndexOf(" - 國內委託有效日：")) + " - 國內委託有效日：" + ByServer.Get("日期", "台灣");
            }

            // A new calendar day: background threads stop, both log writers move to files named by
            // the new date in Big5, and the first-month subscriptions may change.
            if (Global.xx本日交易日期StringF2 != DateTime.Today.ToString("yyyy-MM-dd"))
            {
                if (Global.clsQualeniaComF00 != null) Global.clsQualeniaComF00.StopThread();
                if (Global.clsQualeniaCom999 != null) Global.clsQualeniaCom999.StopThread();
                if (Global.clsQualeniaComSpeedy != null) Global.clsQualeniaComSpeedy.StopThread();
                if (Global.clsQualeniaComSpeedyII != null) Global.clsQualeniaComSpeedyII.StopThread();
                if (Global.clsQualeniaCom大一統 != null) Global.clsQualeniaCom大一統.StopThread();

                Global.swLog.Close();
                Global.xx本日交易日期StringF2 = DateTime.Today.ToString("yyyy-MM-dd");
                Global.swLog = new StreamWriter(Global.LogDirectory + Global.xx本日交易日期StringF2 + ".log", true, Encoding.GetEncoding("Big5"));
                Global.swTraceLog = new StreamWriter(Global.LogDirectory + Global.xx本日交易日期StringF2 + ".trace.log", true, Encoding.GetEncoding("Big5"));

                string new1stMonth = clsIni.Get1stYearMonth();
                if (new1stMonth != Global.Fut1stYearMonth)
                {
                    // The three old first-month symbols are unregistered before Fut1stYearMonth
                    // changes, since they are encoded from the old month; the new ones are
                    // registered after it.
                    YesClntSym[] syms = new YesClntSym[3];
                    syms[0] = new YesClntSym(1, Global.FITX1stSymbol);
                    syms[1] = new YesClntSym(1, lib.MonthEncode("FITE", Global.Fut1stYearMonth, "0", 'F'));
                    syms[2] = new YesClntSym(1, lib.MonthEncode("FITF", Global.Fut1stYearMonth, "0", 'F'));
                    Global.clsPushServer.UnRegSymL1(10, syms);

                    Global.Fut1stYearMonth = Global.Opt1stYearMonth = new1stMonth;
                    Global.FITX1stSymbol = lib.MonthEncode("FITX", Global.Fut1stYearMonth, "0", 'F');

                    syms[0] = new YesClntSym(1, Global.FITX1stSymbol);
                    syms[1] = new YesClntSym(1, lib.MonthEncode("FITE", Global.Fut1stYearMonth, "0", 'F'));
                    syms[2] = new YesClntSym(1, lib.MonthEncode("FITF", Global.Fut1stYearMonth, "0", 'F'));
                    Global.clsPushServer.RegSymL1(10, syms);
                }

                // These trader types reconnect to the domestic order host on a new day.
                if (Global.Trader.Type == "1" || Global.Trader.Type == "V" || Global.Trader.Type == "M" || Global.Trader.Type == "P" ||
                    Global.Trader.Type == "2" || Global.Trader.Type == "5" || Global.Trader.Type == "6")
                {
                    Logger.TraceLog("PushServerClear mm連線國內下單主機");
                    clsIni.mm連線國內下單主機();
                }
            }

            // Every reset rebuilds report tables, forgets parked fills and pending cancels, then
            // reloads sequence numbers and positions.
            clsIni.CreateReportDataSet();
            Global.DtTradeNoOrder.Clear();
            Global.htCancelOrder.Clear();

            clsIni.GetNetworkidBatchnoSeq();
            clsIni.mm取得未平倉();
            clsIni.mm註冊未平倉商品及大小台互抵();
            if (Global.DsOIReportSum != null) DataSetSum.CreateDataSetOIReportSum();
            // Listeners get null here after the tables were reloaded; handlers must accept a null
            // row.
            if (GotOrder_7205 != null) GotOrder_7205(null);

            // 重置以更改接收的的五檔筆數或報價號碼
            Global.frmMain.ReloadForm(new string[] { "BRIVATIX7301", "BRIVATIX7302" });

            // Foreign traders reconnect by server kind. The last path disconnects, pumps UI
            // messages, sleeps 3 seconds on the calling thread and connects again.
            if (Global.isForeignTrader)
            {
                if (Global.thisServerOrder == '1')
                {
                    clsIni.mm連線大一統Speedy下單主機();
                    Global.is國外使用大一統下單 = clsIni.is連線大一統Speedy;
                }
                else if (ByServer.IsExist("lib", "SpeedyII", Global.Trader.Key))
                {
                    if (clsIni != null) clsIni.mm連線國外SpeedyII下單主機();
                }
                else if (Global.oms != null)
                {
                    Global.oms.Disconnect();
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(3000);
                    Global.oms.Connect();
                }
            }
            clsIni = null;
            Logger.TraceLog("PushServerClear");
        }

        #endregion

        #region 委託回報
        /// <summary>
        /// Raised with an order row on each change, and with null after a reset.
        /// </summary>
        public static event Global.EventHandlerArg1 GotOrder_7205;
        /// <summary>
        /// Raised from CalOrderPremium only after the initial push load.
        /// </summary>
        public static event Global.EventHandlerArg1 GotOrder_LINE;
        /// <summary>
        /// Raised from UpdateDataRowDesc for loaded rows whose status is outside the working set
        /// and is not 成交.
        /// </summary>
        public static event Global.EventHandlerArg1 GotFailOrder_7205;
        /// <summary>
        /// Applies one order report. Foreign reports pass through ForeignLogic, which may consume
        /// them. An existing row (account, order id) takes a price change (UpdtFlag 55), a quantity
        /// change, or the missing side of a two-sided order; an unknown order gets a row if the
        /// account belongs to this user, and fills that came first are replayed. Afterwards offset,
        /// the summary row, margin and cancel bookkeeping are updated.
        /// </summary>
        public static void PushServerOrder(YesClntOrd item)
        {
            try
            {
                if (!ForeignLogic(item)) return;

                object[] keyValues = new object[2];
                keyValues[0] = item.BrnAcct.Acct;
                keyValues[1] = item.OrdId;

                if (item.OrdId.IndexOf('Y') == 0)
                {
                    Logger.TraceLog("Y委", item.Time, item.BrnAcct.Acct, item.SalesId, item.Sym, item.OrdId, item.OrdKind, item.TrdKind, item.Side, item.AftQty, item.BefQty);
                }

                DataRow DrOrders = Global.OrderTable.Rows.Find(keyValues);
                if (DrOrders != null)
                {
                    //改價
                    if (item.UpdtFlag == 55)
                    {
                        //記錄改價前的價格
                        DrOrders["改價前價格"] = DrOrders["price"];

                        #region 目前無改價
                        // The price is stored unscaled: code 12 with raw 1234500 stores 12345. An
                        // unknown code leaves the old price.
                        switch (item.PrcUnit)
                        {
                            case 1:
                            case 10:
                                DrOrders["price"] = item.Prc; break;
                            case 11:
                                DrOrders["price"] = item.Prc / 10.0; break;
                            case 12:
                                DrOrders["price"] = item.Prc / 100.0; break;
                            case 13:
                                DrOrders["price"] = item.Prc / 1000.0; break;
                            case 14:
                                DrOrders["price"] = item.Prc / 10000.0; break;
                            case 15:
                                DrOrders["price"] = item.Prc / 100000.0; break;
                            case 16:
                                DrOrders["price"] = item.Prc / 1000000.0; break;
                            case 17:
                                DrOrders["price"] = item.Prc / 10000000.0; break;
                            case 18:
                                DrOrders["price"] = item.Prc / 100000000.0; break;
                        }
                        #endregion

                        #region OrderTable網路回報改價資料及時間更正統一格式
                        // GetReportDateTime may put the time on the next trading date; if it
                        // throws, today's trading date string is used.
                        try { DrOrders["order_date"] = GetReportDateTime(item.Time.Substring(0, 2), item.Time.Substring(2, 2), item.Time.Substring(4, 2)); }
                        catch { DrOrders["order_date"] = Convert.ToDateTime(Global.xx本日交易日期StringF2 + " " + item.Time.Substring(0, 2) + ":" + item.Time.Substring(2, 2) + ":" + item.Time.Substring(4, 2)); }
                        // network_id takes UserData with trailing white space removed.
                        DrOrders["network_id"] = item.UserData.TrimEnd(new char[] { });
                        #endregion

                        #region OrderSum改價資料及時間
                        if (Global.DsOrderSum != null)
                        {
                            object[] keyOrderSum = new object[3];
                            // OrderSum key: account, batch 0 and order number for single orders;
                            // an empty account and order number with the batch number for batched
                            // ones.
                            keyOrderSum[0] = (Int16)DrOrders["batch_no"] == 0 ? DrOrders["acno"] : "";
                            keyOrderSum[1] = DrOrders["batch_no"];
                            keyOrderSum[2] = (Int16)DrOrders["batch_no"] == 0 ? DrOrders["order_no"] : "";
                            DataRow drSum = Global.DsOrderSum.Tables[0].Rows.Find(keyOrderSum);
                            if (drSum == null)
                            {
                                Logger.TraceLogFlush("改價OrderSum找不到原委託 acno " + keyOrderSum[0] + " batch_no  " + keyOrderSum[1] + " order_no " + keyOrderSum[2]);
                            }
                            else
                            {
                                drSum["price"] = (decimal)DrOrders["price"];
                                drSum["order_date"] = (DateTime)DrOrders["order_date"];
                            }
                        }
                        #endregion

                        #region  期貨、報價改價
                        // Futures only notify listeners; options also recompute premium and
                        // account totals.
                        if (DrOrders["CP"].ToString() == "F")
                        {
                            if (GotOrder_7205 != null) GotOrder_7205(DrOrders);
                        }
                        else CalOrderPremium(DrOrders, true);
                        #endregion
                        return;
                    }
                    else if (item.UpdtFlag == 49)
                    {
                        // UpdtFlag 49 resets the quantities so the report runs as a new order,
                        // with BefQty 0 and AftQty = OrdQty.
                        item.BefQty = 0;
                        item.AftQty = item.OrdQty;
                    }

                    // OrdKind 75 is handled as TmInForce 57, the two-sided Q kind in this code.
                    if (item.OrdKind == 75) item.TmInForce = 57;

                    // BefQty above 0 is a quantity change on an existing order; an order with
                    // nothing left on both legs ignores it.
                    if (item.BefQty > 0)
                    {
                        if ((Int16)DrOrders["orig_qty"] - (Int16)DrOrders["trade_qty"] - (Int16)DrOrders["change_qty"] == 0 && ((Int16)DrOrders["orig_qty2"] == 0 || ((Int16)DrOrders["orig_qty2"] - (Int16)DrOrders["trade_qty2"] - (Int16)DrOrders["change_qty2"] == 0))) return;

                        // Foreign times and 19-character strings are parsed as full date-times;
                        // six-digit domestic times get a trading date from GetReportDateTime.
                        if (item.Time != null && item.Time != string.Empty)
                        {
                            //海外
                            if (item.IsForeign) DrOrders["reply_date"] = Convert.ToDateTime(item.Time);
                            else if (item.Time.Length == 19) DrOrders["reply_date"] = Convert.ToDateTime(item.Time);
                            else
                            {
                                try { DrOrders["reply_date"] = GetReportDateTime(item.Time.Substring(0, 2), item.Time.Substring(2, 2), item.Time.Substring(4, 2)); }
                                catch { DrOrders["reply_date"] = Convert.ToDateTime(Global.xx本日交易日期StringF2 + " " + item.Time.Substring(0, 2) + ":" + item.Time.Substring(2, 2) + ":" + item.Time.Substring(4, 2)); }
                            }
                        }


                        // change_qty is derived from the new working quantity on the leg whose
                        // side matches: orig 10, traded 3 and AftQty 5 give change 2.
                        if (item.Side == 49 && DrOrders["bs"].ToString() == "B" || item.Side == 50 && DrOrders["bs"].ToString() == "S")
                        {
                            DrOrders["change_qty"] = Convert.ToInt32(DrOrders["orig_qty"]) - Convert.ToInt32(DrOrders["trade_qty"]) - item.AftQty;
                        }
                        else if (DrOrders["bs2"] != DBNull.Value && ((item.Side == 49 && DrOrders["bs2"].ToString() == "B") || (item.Side == 50 && DrOrders["bs2"].ToString() == "S")))
                        {
                            DrOrders["change_qty2"] = Convert.ToInt32(DrOrders["orig_qty2"]) - Convert.ToInt32(DrOrders["trade_qty2"]) - item.AftQty;
                        }

                        UpdateDataRowDesc(DrOrders);
                    }
                    else
                    {
                        // A row without comm_full_name has not had its descriptions built yet.
                        if (DrOrders["comm_full_name"] == DBNull.Value) UpdateDataRowDesc(DrOrders);

                        // For two-sided (57) orders the buy side fills the first leg while its
                        // quantity is 0 or less, and the sell side fills the *2 columns, so each
                        // side may arrive in its own report.
                        if (item.TmInForce == 57)
                        {
                            if (item.Side == 49 && Convert.ToInt16(DrOrders["orig_qty"]) <= 0)
                            {
                                #region Q單換邊
                                DrOrders["bs"] = "B";
                                DrOrders["orig_qty"] = item.AftQty;
                                DrOrders["change_qty"] = 0;
                                DrOrders["trade_qty"] = 0;

                                DrOrders["Sym"] = item.Sym;
                                if (item.OrdType == 49) DrOrders["price"] = DBNull.Value;
                                else
                                {
                                    switch (item.PrcUnit)
                                    {
                                        case 1:
                                        case 10:
                                            DrOrders["price"] = item.Prc; break;
                                        case 11:
                                            DrOrders["price"] = item.Prc / 10.0; break;
                                        case 12:
                                            DrOrders["price"] = item.Prc / 100.0; break;
                                        case 13:
                                            DrOrders["price"] = item.Prc / 1000.0; break;
                                        case 14:
                                            DrOrders["price"] = item.Prc / 10000.0; break;
                                        case 15:
                                            DrOrders["price"] = item.Prc / 100000.0; break;
                                        case 16:
                                            DrOrders["price"] = item.Prc / 1000000.0; break;
                                        case 17:
                                            DrOrders["price"] = item.Prc / 10000000.0; break;
                                        case 18:
                                            DrOrders["price"] = item.Prc / 100000000.0; break;
                                    }
                                }
                                #endregion
                            }
                            else if (item.Side == 50 && Convert.ToInt16(DrOrders["orig_qty2"]) <= 0)
                            {
                                #region Q單換邊
                                DrOrders["bs2"] = "S";
                                DrOrders["orig_qty2"] = item.AftQty;
                                DrOrders["change_qty2"] = 0;
                                DrOrders["trade_qty2"] = 0;

                                DrOrders["Sym2"] = item.Sym;
                                if (item.OrdType == 49) DrOrders["price2"] = DBNull.Value;
                                else
                                {
                                    switch (item.PrcUnit)
                                    {
                                        case 1:
                                        case 10:
                                            DrOrders["price2"] = item.Prc; break;
                                        case 11:
                                            DrOrders["price2"] = item.Prc / 10.0; break;
                                        case 12:
                                            DrOrders["price2"] = item.Prc / 100.0; break;
                                        case 13:
                                            DrOrders["price2"] = item.Prc / 1000.0; break;
                                        case 14:
                                            DrOrders["price2"] = item.Prc / 10000.0; break;
                                        case 15:
                                            DrOrders["price2"] = item.Prc / 100000.0; break;
                                        case 16:
                                            DrOrders["price2"] = item.Prc / 1000000.0; break;
                                        case 17:
                                            DrOrders["price2"] = item.Prc / 10000000.0; break;
                                        case 18:
                                            DrOrders["price2"] = item.Prc / 100000000.0; break;
                                    }
                                    // RHF symbols, and RTF symbols without '/', mark the row as
                                    // comm_type "P".
                                    if (item.Sym.IndexOf("RHF") > -1 || (item.Sym.IndexOf("RTF") > -1 && item.Sym.IndexOf("/") == -1))
                                        DrOrders["comm_type"] = "P";
                                }
                                #endregion
                            }
                        }
                    }
                }
                else if (Global.Trader.Type != "2")
                {
                    // Rows are created only for accounts this user holds: sales id "0000", or an
                    // Account row for the account with "0000" or with the report's sales id.
                    // Trader type "2" does not create rows here.
                    if (item.SalesId == "0000" || Global.DsAccount.Tables["Account"].Rows.Find(new object[] { item.BrnAcct.Acct, "0000" }) != null ||
                        Global.DsAccount.Tables["Account"].Rows.Find(new object[] { item.BrnAcct.Acct, item.SalesId }) != null)
                    {
                        #region 不是重置產生出來的
                        DrOrders = Global.OrderTable.NewRow();
                        DrOrders["order_no"] = item.OrdId;
                        DrOrders["network_id"] = DBNull.Value;
                        DrOrders["batch_no"] = 0;
                        DrOrders["acno"] = item.BrnAcct.Acct;
                        DataRow[] drAccout = Global.DsAccount.Tables["Account"].Select("Account='" + item.BrnAcct.Acct + "'");
                        // Foreign and domestic rows take sales id "0000" when the account is
                        // unknown or its sub flag is "N".
                        if (item.IsForeign)
                        {
                            if (drAccout.Length == 0 || drAccout[0]["sub_flagForeign"].ToString() == "N")
                                DrOrders["sales_id"] = "0000";
                            else
                                DrOrders["sales_id"] = item.SalesId != null ? item.SalesId : "0000";
                            DrOrders["order_date"] = Convert.ToDateTime(item.Time);
                            DrOrders["reply_date"] = Convert.ToDateTime(item.Time);
                            DrOrders["stop_price"] = item.StopPx;
                            DrOrders["is_foreign"] = true;
                        }
                        else
                        {
                            if (drAccout.Length == 0 || drAccout[0]["sub_flag"].ToString() == "N")
                                DrOrders["sales_id"] = "0000";
                            else
                                DrOrders["sales_id"] = item.SalesId != null ? item.SalesId : "0000";

                            try
                            {
                                // Domestic times become "<trading date> HH:mm:ss.<MilliSec>" text,
                                // which the column converts on assignment.
                                DrOrders["reply_date"] = GetReportDateTime(item.Time.Substring(0, 2), item.Time.Substring(2, 2), item.Time.Substring(4, 2)) + "." + item.MilliSec;
                                DrOrders["order_date"] = GetReportDateTime(item.Time.Substring(0, 2), item.Time.Substring(2, 2), item.Time.Substring(4, 2)) + "." + item.MilliSec;
                            }
                            catch
                            {
                                DrOrders["reply_date"] = Convert.ToDateTime(Global.xx本日交易日期StringF2 + " " + item.Time.Substring(0, 2) + ":" + item.Time.Substring(2, 2) + ":" + item.Time.Substring(4, 2));
                                DrOrders["order_date"] = Convert.ToDateTime(Global.xx本日交易日期StringF2 + " " + item.Time.Substring(0, 2) + ":" + item.Time.Substring(2, 2) + ":" + item.Time.Substring(4, 2));
                            }
                        }

                        if (item.OrdKind == 75) item.TmInForce = 57;

                        // comm_type: two-sided 57 orders are "P" for TrdKind 68 and "Q" otherwise;
                        // single orders are "F" for 68, "O" for 69, else a space.
                        if (item.TmInForce == 57)  //Q單
                        {
                            if (item.TrdKind == 68) DrOrders["comm_type"] = "P";
                            else DrOrders["comm_type"] = "Q";
                        }
                        else if (item.TrdKind == 68) DrOrders["comm_type"] = "F";
                        else if (item.TrdKind == 69) DrOrders["comm_type"] = "O";
                        else DrOrders["comm_type"] = " ";
                        string strMonthMonth = "";
                        string Mon = "";
                        double ExercisePrice = 0;
                        char chrP_C = ' ';
                        // Non-futures rows split the symbol and map TmInForce 48, 51, 52 and 57 to
                        // conditions R, I, F and Q.
                        if (DrOrders["comm_type"].ToString() != "F")
                        {
                            lib.MonthDecode(item.Sym, ref strMonthMonth, ref Mon, ref ExercisePrice, ref chrP_C);
                            DrOrders["comm_id"] = strMonthMonth;
                            DrOrders["comm_id_month"] = Mon;
                            DrOrders["excercise_price"] = ExercisePrice;
                            DrOrders["cp"] = chrP_C;

                            DrOrders["CNFullName"] = item.Sym;
                            switch (item.TmInForce)
                            {
                                case 48: DrOrders["condition"] = "R"; break;
                                case 51: DrOrders["condition"] = "I"; break;
                                case 52: DrOrders["condition"] = "F"; break;
                                case 57: DrOrders["condition"] = "Q"; break;
                                default: DrOrders["condition"] = ""; break;
                            }
                        }
                        else
                        {
                            // Plain futures symbols end in a six-character month: "ABCD123456"
                            // gives comm_id "ABCD" and month "123456". IsSpeedy, short or '/'
                            // symbols are decoded instead and get CNFullName from the commodity's
                            // Display without its code prefix and 期貨, plus "-" and the month.
                            if (!item.IsSpeedy && item.Sym.Length > 6 && item.Sym.IndexOf("/") == -1)
                            {
                                DrOrders["comm_id"] = item.Sym.Substring(0, item.Sym.Length - 6);
                                DrOrders["comm_id_month"] = item.Sym.Substring(item.Sym.Length - 6);
                            }
                            else
                            {
                                lib.MonthDecode(item.Sym, ref strMonthMonth, ref Mon, ref ExercisePrice, ref chrP_C);
                                DrOrders["comm_id"] = strMonthMonth;
                                DrOrders["comm_id_month"] = Mon;
                                DataRow[] dr = Global.DtCommodityDistinct.Select("Com in ('" + strMonthMonth + "')");
                                if (dr.Length != 0) DrOrders["CNFullName"] = dr[0]["Display"].ToString().Replace(strMonthMonth + "-", "").Replace("期貨", "") + "-" + Mon;

                            }
                            DrOrders["cp"] = 'F';
                        }
                        // Single orders and the buy side of a two-sided order fill the first leg
                        // and zero the second; a sell side alone fills only the second leg and
                        // zeroes the first.
                        if (item.TmInForce != 57 || item.Side == 49)
                        {
                            if (item.Side == 49) DrOrders["bs"] = "B";
                            else if (item.Side == 50) DrOrders["bs"] = "S";
                            else DrOrders["bs"] = " ";

                            DrOrders["orig_qty"] = item.AftQty;
                            DrOrders["change_qty"] = 0;
                            DrOrders["trade_qty"] = 0;
                            DrOrders["total_trade_price"] = 0;

                            DrOrders["Sym"] = item.Sym;
                            if (item.OrdType == 49) DrOrders["price"] = System.DBNull.Value;
                            else
                            {
                                switch (item.PrcUnit)
                                {
                                    case 1:
                                    case 10:
                                        DrOrders["price"] = item.Prc; break;
                                    case 11:
                                        DrOrders["price"] = item.Prc / 10.0; break;
                                    case 12:
                                        DrOrders["price"] = item.Prc / 100.0; break;
                                    case 13:
                                        DrOrders["price"] = item.Prc / 1000.0; break;
                                    case 14:
                                        DrOrders["price"] = item.Prc / 10000.0; break;
                                    case 15:
                                        DrOrders["price"] = item.Prc / 100000.0; break;
                                    case 16:
                                        DrOrders["price"] = item.Prc / 1000000.0; break;
                                    case 17:
                                        DrOrders["price"] = item.Prc / 10000000.0; break;
                                    case 18:
                                        DrOrders["price"] = item.Prc / 100000000.0; break;
                                }
                            }

                            DrOrders["orig_qty2"] = DrOrders["change_qty2"] = DrOrders["trade_qty2"] = DrOrders["total_trade_price2"] = 0;
                        }
                        else
                        {
                            DrOrders["bs2"] = "S";
                            DrOrders["orig_qty2"] = item.AftQty;
                            DrOrders["change_qty2"] = 0;
                            DrOrders["trade_qty2"] = 0;
                            DrOrders["total_trade_price2"] = 0;

                            DrOrders["Sym2"] = item.Sym;
                            if (item.OrdType == 49) DrOrders["price2"] = System.DBNull.Value;
                            else
                            {
                                switch (item.PrcUnit)
                                {
                                    case 1:
                                    case 10:
                                        DrOrders["price2"] = item.Prc; break;
                                    case 11:
                                        DrOrders["price2"] = item.Prc / 10.0; break;
                                    case 12:
                                        DrOrders["price2"] = item.Prc / 100.0; break;
                                    case 13:
                                        DrOrders["price2"] = item.Prc / 1000.0; break;
                                    case 14:
                                        DrOrders["price2"] = item.Prc / 10000.0; break;
                                    case 15:
                                        DrOrders["price2"] = item.Prc / 100000.0; break;
                                    case 16:
                                        DrOrders["price2"] = item.Prc / 1000000.0; break;
                                    case 17:
                                        DrOrders["price2"] = item.Prc / 10000000.0; break;
                                    case 18:
                                        DrOrders["price2"] = item.Prc / 100000000.0; break;
                                }
                            }
                            if (item.Sym.IndexOf("RHF") > -1 || (item.Sym.IndexOf("RTF") > -1 && item.Sym.IndexOf("/") == -1))
                                DrOrders["comm_type"] = "P";

                            DrOrders["orig_qty"] = DrOrders["change_qty"] = DrOrders["trade_qty"] = DrOrders["total_trade_price"] = 0;
                        }

                        // The first 10 characters of UserData, trimmed, become ListID.
                        if (item.UserData != null && item.UserData.Length > 10)
                        {
                            DrOrders["ListID"] = item.UserData.Substring(0, 10).Trim();
                        }

                        // The row must be in OrderTable before parked fills are replayed, because
                        // PushServerTrade looks the order up by key.
                        Global.OrderTable.Rows.Add(DrOrders);

                        #region 委託比成交先到，去取得原成交單
                        try
                        {
                            if (Global.DtTradeNoOrder.Rows.Count > 0)
                            {
                                // Parked fills are found by account, order id and side byte 49 or
                                // 50.
                                DataRowView[] drvTradeNoOrder = Global.dvTradeNoOrder.FindRows(new object[] { item.BrnAcct.Acct, item.OrdId, item.Side == 49 ? (byte)49 : (byte)50 });
                                if (drvTradeNoOrder.Length > 0)
                                {
                                    YesClntTrd tradeOrd = new YesClntTrd();
                                    // Fills are replayed last to first, each deleted after replay.
                                    // One YesClntTrd is reused, and fields not copied, such as
                                    // MilliSec and UserData, keep their defaults.
                                    for (int ii = drvTradeNoOrder.Length - 1; ii >= 0; ii--)
                                    {
                                        tradeOrd.BrnAcct.Acct = drvTradeNoOrder[ii]["Acct"].ToString();
                                        tradeOrd.OrdId = drvTradeNoOrder[ii]["OrdId"].ToString();
                                        tradeOrd.Side = Convert.ToByte(drvTradeNoOrder[ii]["Side"]);
                                        tradeOrd.ExecId = drvTradeNoOrder[ii]["ExecId"].ToString();
                                        tradeOrd.ExecIdIdx = Convert.ToByte(drvTradeNoOrder[ii]["ExecIdIdx"]);
                                        tradeOrd.BrnAcct.Exch = Convert.ToInt32(drvTradeNoOrder[ii]["Exch"]);
                                        tradeOrd.BrnAcct.Code = drvTradeNoOrder[ii]["Code"].ToString();
                                        tradeOrd.Sym = drvTradeNoOrder[ii]["Sym"].ToString();
                                        tradeOrd.Time = drvTradeNoOrder[ii]["Time"].ToString();
                                        tradeOrd.ExecDest = Convert.ToByte(drvTradeNoOrder[ii]["ExecDest"]);
                                        tradeOrd.OrdType = Convert.ToByte(drvTradeNoOrder[ii]["OrdType"]);
                                        tradeOrd.OrdKind = Convert.ToByte(drvTradeNoOrder[ii]["OrdKind"]);
                                        tradeOrd.TrdKind = Convert.ToByte(drvTradeNoOrder[ii]["TrdKind"]);
                                        tradeOrd.PrcUnit = Convert.ToByte(drvTradeNoOrder[ii]["PrcUnit"]);
                                        tradeOrd.Prc = Convert.ToInt32(drvTradeNoOrder[ii]["Prc"]);
                                        tradeOrd.Sz = Convert.ToInt32(drvTradeNoOrder[ii]["Sz"]);
                                        tradeOrd.SeqNo = Convert.ToInt32(drvTradeNoOrder[ii]["SeqNo"]);
                                        tradeOrd.IsForeign = item.IsForeign;
                                        Logger.TraceLog("[成比(委)先~委到了]", tradeOrd.Time, tradeOrd.ExecId, tradeOrd.BrnAcct.Acct, tradeOrd.SalesId, tradeOrd.IsForeign,
                                            tradeOrd.Sym, tradeOrd.Side, tradeOrd.IsSpeedy, tradeOrd.OrdId, tradeOrd.OrdKind, tradeOrd.OrdType, tradeOrd.Sz, tradeOrd.Prc, tradeOrd.PrcUnit);
                                        PushServerTrade(tradeOrd);

                                        Global.DtTradeNoOrder.Rows.Remove(drvTradeNoOrder[ii].Row);
                                        Logger.TraceLog("DtTradeNoOrder OrdId", tradeOrd.OrdId);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog("DtTradeNoOrder Exception", ex.Message, ex.StackTrace);
                        }
                        #endregion

                        UpdateDataRowDesc(DrOrders);
                        #endregion
                    }
                }

                #region 計算保證金
                if (DrOrders != null)
                {
                    // offset is derived once: futures OrdKind 72 is 沖 and 77 is 自, other kinds
                    // empty; options 65 is 新, 66 is 平, others 自.
                    if (DrOrders["offset"] == DBNull.Value)
                    {
                        if (item.TrdKind == 68)
                        {
                            if (item.OrdKind == 72) DrOrders["offset"] = "沖";
                            else if (item.OrdKind == 77) DrOrders["offset"] = "自";
                            else DrOrders["offset"] = "";
                        }
                        else if (item.TrdKind == 69)
                        {
                            switch (item.OrdKind)
                            {
                                case 65: DrOrders["offset"] = "新"; break;
                                case 66: DrOrders["offset"] = "平"; break;
                                default: DrOrders["offset"] = "自"; break;
                            }
                        }
                    }

                    #region DsOrderSum and GotOrder_7205

                    if (Global.DsOrderSum != null)
                        DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], DrOrders);

                    #endregion
                    // Margin needs a commodity id; rows without one skip it.
                    if (DrOrders["comm_id"].ToString() != "") ThreadCallBack.CalOrderPremium(DrOrders, true);

                    // Pending-cancel entries, keyed by order number plus account, are dropped once
                    // nothing remains on the first leg.
                    if ((Int16)DrOrders["orig_qty"] <= (Int16)DrOrders["trade_qty"] + (Int16)DrOrders["change_qty"] && Global.htCancelOrder[DrOrders["order_no"].ToString() + DrOrders["acno"].ToString()] != null)
                        Global.htCancelOrder.Remove(DrOrders["order_no"].ToString() + DrOrders["acno"].ToString());

                    // The order sound plays only after the initial load.
                    if (Global.PersonalSetting.WavOrder && Global.IsPushLoadComplete)
                    {
                        Sound wav = new Sound();
                        wav.PlaySoundFile("Order.wav");
                    }
                }
                #endregion
            }
            catch (RowNotInTableException)
            {
                // A row removed while the report was processed is only traced.
                Global.swTraceLog.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " System.Data.RowNotInTableException");
                Global.swTraceLog.Flush();
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("委託回報重覆接收或錯誤格式 ThreadCallBack.cs PushServerOrder: " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Recomputes status and the 刪, 追, 改 and 減 action columns for order rows, and status and 沖
        /// for trade rows. Working statuses are rebuilt from quantities; any other status, such as
        /// a rejection text, is kept and, once loaded, reported through GotFailOrder_7205.
        /// </summary>
        public static void UpdateDataRowDesc(DataRow Dr)
        {
            if (Dr.Table == Global.OrderTable || (Global.DsOrderSum != null && Dr.Table == Global.DsOrderSum.Tables["Orders"]))
            {
                if (Dr["status"] == DBNull.Value || Dr["status"].ToString() == "傳送中" || Dr["status"].ToString() == "等待委託" || Dr["status"].ToString() == "委託" ||
                    Dr["status"].ToString() == "部份成交" || Dr["status"].ToString() == "刪單" || Dr["status"].ToString() == "減量")
                {
                    // 傳送中 rows are marked foreign, and 等待委託 rows keep their status and actions
                    // untouched.
                    if (Dr["status"].ToString() == "傳送中") Dr["is_foreign"] = true;
                    if (Dr["status"].ToString() == "等待委託") return;

                    // Any fill gives 成交 or 部份成交; no fill and no change is 委託; both legs fully
                    // changed is 刪單; otherwise 減量.
                    if ((Int16)Dr["trade_qty"] > 0 || (Int16)Dr["trade_qty2"] > 0)
                    {
                        // 成交 needs the first leg fully traded and either no second leg, or a
                        // second leg traded in full: orig 5 traded 5 with orig_qty2 0 is 成交, while
                        // orig_qty2 3 traded 1 stays 部份成交.
                        if (((Int16)Dr["trade_qty"] >= (Int16)Dr["orig_qty"] && (Int16)Dr["orig_qty2"] == 0) ||
                            ((Int16)Dr["trade_qty"] >= (Int16)Dr["orig_qty"] && (Int16)Dr["trade_qty2"] > 0 && (Int16)Dr["trade_qty2"] >= (Int16)Dr["orig_qty2"]))
                            Dr["status"] = "成交";
                        else
                            Dr["status"] = "部份成交";
                    }
                    else if ((Int16)Dr["change_qty"] <= 0 && (Int16)Dr["change_qty2"] <= 0) Dr["status"] = "委託";
                    else if ((Int16)Dr["orig_qty"] <= (Int16)Dr["change_qty"] && (Int16)Dr["orig_qty2"] <= (Int16)Dr["change_qty2"]) Dr["status"] = "刪單";
                    else Dr["status"] = "減量";

                    // Actions are offered while either leg has quantity left.
                    if ((Int16)Dr["orig_qty"] > (Int16)Dr["change_qty"] + (Int16)Dr["trade_qty"] || (Int16)Dr["orig_qty2"] > (Int16)Dr["change_qty2"] + (Int16)Dr["trade_qty2"])
                    {
                        Dr["刪"] = CancelText;
                        if (Dr["comm_type"].ToString() != "P" && Dr["comm_type"].ToString() != "Q")
                        {
                            // 追 and 改 are offered only when stop_price reads "0"; a DBNull stop
                            // price reads "" and hides them.
                            if (Dr["stop_price"].ToString() == "0")
                            {
                                Dr["追"] = PursueText;
                                Dr["改"] = AlterText;
                            }
                            else
                            {
                                Dr["追"] = "";
                                Dr["改"] = "";
                            }
                            // 減 needs at least 2 lots left on the first leg: orig 5, traded 2,
                            // changed 1 leaves 2 and shows it; 1 left hides it.
                            if ((Int16)Dr["orig_qty"] > (Int16)Dr["change_qty"] + (Int16)Dr["trade_qty"] + 1) Dr["減"] = ReduceText;
                            else Dr["減"] = "";
                        }
                        else
                        {
                            Dr["追"] = Dr["改"] = Dr["減"] = "";
                        }
                    }
                    else
                    {
                        Dr["刪"] = Dr["追"] = Dr["改"] = Dr["減"] = "";
                    }
                }
                else
                {
                    // Non-working statuses still allow a cancel while quantity remains; only
                    // summary rows also offer 追, 改 and 減.
                    if ((Int16)Dr["orig_qty"] > (Int16)Dr["change_qty"] + (Int16)Dr["trade_qty"] || (Int16)Dr["orig_qty2"] > (Int16)Dr["change_qty2"] + (Int16)Dr["trade_qty2"])
                    {
                        Dr["刪"] = CancelText;
                        if (Dr.Table == Global.OrderTable)
                        {
                            Dr["追"] = Dr["改"] = Dr["減"] = "";
                        }
                        else
                        {
                            Dr["追"] = PursueText;
                            Dr["改"] = AlterText;
                            Dr["減"] = ReduceText;
                        }
                    }
                    else
                    {
                        Dr["刪"] = Dr["追"] = Dr["改"] = Dr["減"] = "";
                    }
                    if (GotFailOrder_7205 != null && Global.IsPushLoadComplete && Dr["status"].ToString() != "成交") GotFailOrder_7205(Dr);
                }

                // This method only sets IsFill to true; it does not clear it.
                if ((Int16)Dr["orig_qty"] <= (Int16)Dr["change_qty"] + (Int16)Dr["trade_qty"]) Dr["IsFill"] = true;
                CheckArtificialOrder(Dr);
                // Foreign rows can only be cancelled from these columns.
                if ((bool)Dr["is_foreign"])
                {
                    Dr["追"] = Dr["改"] = Dr["減"] = "";
                }
            }

            // Trade rows: 成交 when trade_qty is positive and covers orig_qty, else 部份成交; 沖 is shown
            // for any positive fill.
            if (Dr.Table == Global.TradeTable || (Global.DsTradeSum != null && Dr.Table == Global.DsTradeSum.Tables["Trade"]))
            {
                if ((Int16)Dr["trade_qty"] > 0 && (Int16)Dr["trade_qty"] >= (Int16)Dr["orig_qty"]) Dr["status"] = "成交";
                else Dr["status"] = "部份成交";

                if ((Int16)Dr["trade_qty"] > 0) Dr["沖"] = DayTaderText;
                else Dr["沖"] = "";
            }
        }

        /// <summary>
        /// Orders whose network_id contains "#E_" offer no actions at all.
        /// </summary>
        private static void CheckArtificialOrder(DataRow Dr)
        {
            if (Dr["network_id"].ToString().IndexOf("#E_") >= 0)
            {
                Dr["刪"] = Dr["追"] = Dr["改"] = Dr["減"] = "";
            }
        }

        #region 委託回報時間判斷
        /// <summary>
        /// Builds "&lt;date&gt; hh:mm:ss" text. Times up to Global.tt交易停止時間, read as an hhmm
        /// number, get the next trading date and later ones today's: with a limit of 500, "0230" is
        /// 230 and takes the next date.
        /// </summary>
        static private string GetReportDateTime(string hh, string mm, string ss)
        {
            int xxxx = Convert.ToInt32(hh + mm);

            //正常交易時間
            if (Global.tt交易停止時間 >= xxxx && xxxx >= 0000)
                return Global.xx次日交易日期StringF2 + " " + hh + ":" + mm + ":" + ss;

            else
                return Global.xx本日交易日期StringF2 + " " + hh + ":" + mm + ":" + ss;
        }
        #endregion
        #endregion

        #region 成交回報

        #region 創建成交記錄

        /// <summary>
        /// Builds and adds one TradeTable row for a fill, or returns null for size 0. Columns
        /// before match_no are copied by name from the order, so each of those TradeTable columns
        /// must exist in OrderTable. A fill on the second leg takes that leg's contract and
        /// quantities.
        /// </summary>
        private static DataRow CreateNewTradeRecord(YesClntTrd item, DataRow DrOrders)
        {
            if (item.Sz == 0) return null;

            DataRow DrTrade = Global.TradeTable.NewRow();
            for (int i = 0; i < DrTrade.ItemArray.Length; i++)
            {
                if (DrTrade.Table.Columns[i].ColumnName == "match_no") break;
                DrTrade[i] = DrOrders[DrTrade.Table.Columns[i].ColumnName];
            }

            if (DrOrders["bs2"] != System.DBNull.Value)
            {
                // Second-leg fields override the copy only when the fill side matches bs2.
                if ((item.Side == 49) && DrOrders["bs2"].ToString() == "B" || (item.Side == 50) && DrOrders["bs2"].ToString() == "S")
                {
                    if (DrOrders["comm_id_month2"] != System.DBNull.Value) DrTrade["comm_id_month"] = DrOrders["comm_id_month2"];
                    if (DrOrders["excercise_price2"] != System.DBNull.Value) DrTrade["excercise_price"] = DrOrders["excercise_price2"];
                    if (DrOrders["cp2"] != System.DBNull.Value) DrTrade["cp"] = DrOrders["cp2"];
                    if (DrOrders["Sym2"] != System.DBNull.Value) DrTrade["Sym"] = DrOrders["Sym2"];
                    if (DrOrders["bs2"] != System.DBNull.Value) DrTrade["bs"] = DrOrders["bs2"];
                    if (Convert.ToInt16(DrOrders["orig_qty2"]) > 0) DrTrade["orig_qty"] = DrOrders["orig_qty2"];
                    if (Convert.ToInt16(DrOrders["change_qty2"]) > 0) DrTrade["change_qty"] = DrOrders["change_qty2"];
                }
            }

            string cMon = "";
            string cCom = "";
            char chrP_C = ' ';
            double dblE = 0;

            if (item.TrdKind == 107 || item.TrdKind == 102)
            {
                // 107 搓合成交 ; 102 價差成交
                DrTrade["Cross"] = "Y";
                // Cross and spread fills take the reported symbol and side, and match_no joins
                // ExecId with ExecIdIdx so legs of one execution stay distinct.
                DrTrade["sym"] = item.Sym;
                DrTrade["match_no"] = item.ExecId + item.ExecIdIdx;
                if (item.Side == 49) DrTrade["bs"] = "B";
                else DrTrade["bs"] = "S";
                lib.MonthDecode(DrTrade["Sym"].ToString(), ref cCom, ref cMon, ref dblE, ref chrP_C);
                DrTrade["comm_id_month"] = cMon;
            }
            else
            {
                DrTrade["match_no"] = item.ExecId;
            }

            try
            {
                // Foreign times are full date-times; domestic ones get a trading date and a
                // 3-digit millisecond part. On a parse failure the order's date is used.
                if (item.IsForeign) DrTrade["reply_date"] = Convert.ToDateTime(item.Time);
                else DrTrade["reply_date"] = GetReportDateTime(item.Time.Substring(0, 2), item.Time.Substring(2, 2), item.Time.Substring(4, 2)) + "." + item.MilliSec.ToString().PadLeft(3, '0');
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("ThreadCallBack.cs CreateNewTradeRecord: 成交時間轉換失敗以委託時間取代 " + Thread.CurrentThread.Name + " " + Thread.CurrentThread.ManagedThreadId + " OrdId " + item.OrdId + " Sz " + item.Sz + " " + item.Time + " " + ex.Message + ex.StackTrace);
                DrTrade["reply_date"] = DrOrders["order_date"];
            }
            DrTrade["comm_full_name"] = DrOrders["comm_full_name"];
            DrTrade["CNFullName"] = DrOrders["CNFullName"];
            DrTrade["trade_qty"] = item.Sz;
            DrTrade["close_qty"] = 0;
            DrTrade["close_amt"] = 0;
            DrTrade["open_amt"] = 0;
            // The trade's order_date is the order's last reply time when known.
            if (DrOrders["reply_date"] != DBNull.Value) DrTrade["order_date"] = DrOrders["reply_date"];
            // An unlisted PrcUnit leaves price as the copy loop set it.
            switch (item.PrcUnit)
            {
                case 1:
                case 10:
                    DrTrade["price"] = item.Prc; break;
                case 11:
                    DrTrade["price"] = item.Prc / 10.0; break;
                case 12:
                    DrTrade["price"] = item.Prc / 100.0; break;
                case 13:
                    DrTrade["price"] = item.Prc / 1000.0; break;
                case 14:
                    DrTrade["price"] = item.Prc / 10000.0; break;
                case 15:
                    DrTrade["price"] = item.Prc / 100000.0; break;
                case 16:
                    DrTrade["price"] = item.Prc / 1000000.0; break;
                case 17:
                    DrTrade["price"] = item.Prc / 10000000.0; break;
                case 18:
                    DrTrade["price"] = item.Prc / 100000000.0; break;
            }
            DrTrade["沖"] = "沖";
            DrTrade["is_foreign"] = item.IsForeign;
            DrTrade["adjust_lastprc"] = item.AdjustLastPrc;
            DrTrade["secondary_orderid"] = item.SecondaryOrderID;

            // ListID comes from the order, replaced by the fill's own UserData prefix when
            // UserData is longer than 10 characters.
            DrTrade["ListID"] = DrOrders["ListID"];
            if (item.UserData != null && item.UserData.Length > 10)
            {
                DrTrade["ListID"] = item.UserData.Substring(0, 10).Trim();
            }

            Global.TradeTable.Rows.Add(DrTrade);

            #region DsTradeSum

            if (Global.DsTradeSum != null)
                DataSetSum.UpdateRowData(Global.DsTradeSum.Tables[0], DrTrade);

            #endregion
            // The trace shows the fill time and its age in milliseconds against the local clock.
            if (Global.IsPushLoadComplete) Logger.TraceLog("成 ", DrTrade["Sym"].ToString(), DrTrade["acno"].ToString(), DrTrade["sales_id"].ToString(), DrTrade["bs"].ToString(), DrTrade["offset"].ToString(), DrTrade["reply_date"].ToString() == string.Empty ? "" : ((DateTime)DrTrade["reply_date"]).ToString("HH:mm:ss.fff") + "(" + DateTime.Now.Subtract((DateTime)DrTrade["reply_date"]).TotalMilliseconds + ") ", DrTrade["order_no"].ToString(), DrTrade["price"], DrTrade["trade_qty"].ToString(), DrTrade["match_no"].ToString());
            return DrTrade;
        }

        #endregion

        #region 比成交先到，先存起來 捨棄比成交晚到的委託

        /// <summary>
        /// Parks a fill whose order is not yet known; PushServerOrder and SocketOrder later find it
        /// by account, order id and side, replay it and delete it.
        /// </summary>
        private static void TradeNoOrder(YesClntTrd item, DataRow DrOrders)
        {
            DataRow DrTradeNoOrder = Global.DtTradeNoOrder.NewRow();
            DrTradeNoOrder["Acct"] = item.BrnAcct.Acct;
            DrTradeNoOrder["OrdId"] = item.OrdId;
            DrTradeNoOrder["Side"] = item.Side;
            DrTradeNoOrder["ExecId"] = item.ExecId;
            DrTradeNoOrder["ExecIdIdx"] = item.ExecIdIdx;
            DrTradeNoOrder["Exch"] = item.BrnAcct.Exch;
            DrTradeNoOrder["Code"] = item.BrnAcct.Code;
            DrTradeNoOrder["Sym"] = item.Sym;
            DrTradeNoOrder["Time"] = item.Time;
            DrTradeNoOrder["ExecDest"] = item.ExecDest;
            DrTradeNoOrder["OrdType"] = item.OrdType;
            DrTradeNoOrder["OrdKind"] = item.OrdKind;
            DrTradeNoOrder["TrdKind"] = item.TrdKind;
            DrTradeNoOrder["PrcUnit"] = item.PrcUnit;
            DrTradeNoOrder["Prc"] = item.Prc;
            DrTradeNoOrder["Sz"] = item.Sz;
            DrTradeNoOrder["SeqNo"] = item.SeqNo;
            Global.DtTradeNoOrder.Rows.Add(DrTradeNoOrder);
            DrTradeNoOrder.AcceptChanges();
        }
        #endregion

        #region 重算與另一方交易所產生的成交均價
        /// <summary>
        /// Adds a fill to the order's matching leg and keeps a running average: 2 lots at 100 then
        /// 3 at 105 give total 515 and trade_price 103. If a fill outruns the working quantity,
        /// change_qty is lowered so remaining is not negative: orig 5, change 1, trade 4 plus a
        /// fill of 1 gives trade 5 and change 0. A size of 0 or less marks everything untraded as
        /// changed.
        /// </summary>
        private static void CalculateTotalAveragePrice(YesClntTrd item, DataRow DrOrders)
        {
            if (item.Sz > 0)
            {
                if ((item.Side == 49) && DrOrders["bs"].ToString() == "B" || (item.Side == 50) && DrOrders["bs"].ToString() == "S")
                {
                    DrOrders["trade_qty"] = Convert.ToInt32(DrOrders["trade_qty"]) + Convert.ToInt32(item.Sz);
                    if (Convert.ToInt32(DrOrders["orig_qty"]) - Convert.ToInt32(DrOrders["trade_qty"]) - Convert.ToInt32(DrOrders["change_qty"]) < 0) DrOrders["change_qty"] = Convert.ToInt32(DrOrders["orig_qty"]) - Convert.ToInt32(DrOrders["trade_qty"]);

                    double dblPrice = 0;
                    switch (item.PrcUnit)
                    {
                        case 1:
                        case 10:
                            dblPrice = item.Prc; break;
                        case 11:
                            dblPrice = item.Prc / 10.0; break;
                        case 12:
                            dblPrice = item.Prc / 100.0; break;
                        case 13:
                            dblPrice = item.Prc / 1000.0; break;
                        case 14:
                            dblPrice = item.Prc / 10000.0; break;
                        case 15:
                            dblPrice = item.Prc / 100000.0; break;
                        case 16:
                            dblPrice = item.Prc / 1000000.0; break;
                        case 17:
                            dblPrice = item.Prc / 10000000.0; break;
                        case 18:
                            dblPrice = item.Prc / 100000000.0; break;
                    }

                    // Totals are kept in decimal so repeated fills do not accumulate binary
                    // rounding.
                    DrOrders["total_trade_price"] = (decimal)DrOrders["total_trade_price"] + Convert.ToDecimal(dblPrice * item.Sz);
                    DrOrders["trade_price"] = (decimal)DrOrders["total_trade_price"] / Convert.ToInt32(DrOrders["trade_qty"]);
                    return;
                }
                else if (DrOrders["bs2"] != System.DBNull.Value && ((item.Side == 49) && DrOrders["bs2"].ToString() == "B" || (item.Side == 50) && DrOrders["bs2"].ToString() == "S"))
                {
                    DrOrders["trade_qty2"] = Convert.ToInt32(DrOrders["trade_qty2"]) + Convert.ToInt32(item.Sz);
                    if (Convert.ToInt32(DrOrders["orig_qty2"]) - Convert.ToInt32(DrOrders["trade_qty2"]) - Convert.ToInt32(DrOrders["change_qty2"]) < 0) DrOrders["change_qty2"] = Convert.ToInt32(DrOrders["orig_qty2"]) - Convert.ToInt32(DrOrders["trade_qty2"]);

                    double dblPrice = 0;
                    switch (item.PrcUnit)
                    {
                        case 1:
                        case 10:
                            dblPrice = item.Prc; break;
                        case 11:
                            dblPrice = item.Prc / 10.0; break;
                        case 12:
                            dblPrice = item.Prc / 100.0; break;
                        case 13:
                            dblPrice = item.Prc / 1000.0; break;
                        case 14:
                            dblPrice = item.Prc / 10000.0; break;
                        case 15:
                            dblPrice = item.Prc / 100000.0; break;
                        case 16:
                            dblPrice = item.Prc / 1000000.0; break;
                        case 17:
                            dblPrice = item.Prc / 10000000.0; break;
                        case 18:
                            dblPrice = item.Prc / 100000000.0; break;
                    }

                    DrOrders["total_trade_price2"] = (decimal)DrOrders["total_trade_price2"] + Convert.ToDecimal(dblPrice * item.Sz);
                    DrOrders["trade_price2"] = (decimal)DrOrders["total_trade_price2"] / Convert.ToInt32(DrOrders["trade_qty2"]);
                    return;
                }
            }
            else
            {
                DrOrders["change_qty"] = (Convert.ToInt32(DrOrders["orig_qty"]) - Convert.ToInt32(DrOrders["trade_qty"]));
            }
        }
        #endregion
        /// <summary>
        /// 成交回報
        /// </summary>
        public static DataRow PushServerTrade(YesClntTrd item)
        {
            if (!ForeignLogic(item)) return null;

            char char_PC = ' ';
            int int_Lots = 0;
            Logger.WriteDebug(item.Sym + " " + (item.Side == 49 ? "B" : "S") + " " + item.Sz);
            try
            {
                object[] keyValues = new object[2];
                keyValues[0] = item.BrnAcct.Acct;
                keyValues[1] = item.OrdId;

                DataRow DrOrders = Global.OrderTable.Rows.Find(keyValues);
                // No order yet: the fill is parked only for trader types other than "2" and
                // accounts this user holds; otherwise it is dropped.
                if (DrOrders == null)
                {
                    Logger.TraceLog("[(成)比委先]", item.Time, item.ExecId, item.BrnAcct.Acct, item.SalesId, item.IsForeign, item.Sym, item.Side, item.IsSpeedy, item.OrdId, item.OrdKind, item.OrdType, item.Sz, item.Prc, item.PrcUnit);
                    //如果業務員為0000，當成交比委託先到時，委託到時做轉換時仍要寫入DB
                    if (Global.Trader.Type != "2" &&
                        (item.SalesId == "0000" || Global.DsAccount.Tables["Account"].Rows.Find(new object[] { item.BrnAcct.Acct, "0000" }) != null ||
                                                   Global.DsAccount.Tables["Account"].Rows.Find(new object[] { item.BrnAcct.Acct, item.SalesId }) != null))
                    {
                        Logger.TraceLog("[(成)比委先有進]");
                        TradeNoOrder(item, DrOrders);
                    }
                    else Logger.TraceLog("[(成)比委先沒進]", Global.Trader.Type);

                    return null;
                }

                CalculateTotalAveragePrice(item, DrOrders);
                UpdateDataRowDesc(DrOrders);

                #region DsOrderSum

                if (Global.DsOrderSum != null)
                {
                    DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], DrOrders);
                }

                #endregion
                DataRow DrTrade = CreateNewTradeRecord(item, DrOrders);

                // Account totals are not rebuilt here (false).
                if (DrOrders["comm_id"].ToString() != "") ThreadCallBack.CalOrderPremium(DrOrders, false);

                if (item.Sz > 0)
                {
                    #region 自動停利

                    // Stop-profit needs the net position before the fill, so it is read before
                    // OIReport.NewTrade changes it.
                    if (Global.IsRunStopProfit && Global.StopProfitIndex > -1 && DrOrders != null)
                    {
                        DataRow[] drNetOrder = Global.OIReport.Select("Account='" + DrTrade["acno"].ToString() + "' and Trader='" + DrTrade["sales_id"].ToString() + "' and Symbol='" + DrTrade["Sym"].ToString() + "'");
                        if (drNetOrder.Length > 0 && lib.ConvertSafe<int>(drNetOrder[0]["Lots"]) > 0)
                        {
                            char_PC = lib.ConvertSafe<char>(drNetOrder[0]["BS"]);
                            int_Lots = lib.ConvertSafe<int>(drNetOrder[0]["Lots"]);
                        }
                        else
                        {
                            char_PC = ' ';
                            int_Lots = 0;
                        }
                    }

                    #endregion
                    // Moves the net position by this fill.
                    OIReport.NewTrade(DrTrade);

                    #region 自動停利

                    if (Global.IsPushLoadComplete)
                    {
                        if (Global.IsRunStopProfit && Global.StopProfitIndex > -1 && DrOrders != null)
                        {
                            // With no prior position the whole fill is new exposure. If the side
                            // flipped, only the part beyond the old lots is: long 2 and a sell of
                            // 5 leave short 3, so 5 - 2 = 3 lots are covered. Same side with more
                            // lots covers the full fill; fewer lots, a closing fill, sends
                            // nothing.
                            if (char_PC == ' ' || int_Lots == 0)
                            {
                                Logger.TraceLog("Global 停利精靈 無在倉 直接視為新倉");
                                RunStopProfit(item, DrOrders, lib.ConvertSafe<UInt16>(item.Sz));
                            }
                            else
                            {
                                DataRow[] drNetOrder = Global.OIReport.Select("Account='" + DrTrade["acno"].ToString() + "' and Trader='" + DrTrade["sales_id"].ToString() + "' and Symbol='" + DrTrade["Sym"].ToString() + "'");
                                Logger.TraceLog("停利精靈 有在倉 在倉筆數=" + drNetOrder.Length + " 第一筆口數=" + (drNetOrder.Length > 0 ? drNetOrder[0]["Lots"] : ""));
                                if (drNetOrder.Length > 0 && lib.ConvertSafe<int>(drNetOrder[0]["Lots"]) > 0)
                                {
                                    if (lib.ConvertSafe<char>(drNetOrder[0]["BS"]) != char_PC) RunStopProfit(item, DrOrders, Convert.ToUInt16(lib.ConvertSafe<UInt16>(item.Sz) - int_Lots));
                                    else if (lib.ConvertSafe<int>(drNetOrder[0]["Lots"]) > int_Lots) RunStopProfit(item, DrOrders, lib.ConvertSafe<UInt16>(item.Sz));
                                }
                            }
                        }
                    }

                    #endregion

                    #region 同步下單
                    // A fill of a running A leg (the sets of [7223] in Global.ABSyn and of each open
                    // [72231], which the 7223 menu opens) sends its B legs.
                    if (Global.IsPushLoadComplete)
                    {
                        List<ASymbolInfo> sets = new List<ASymbolInfo>(Global.ABSyn);
                        foreach (Form f in Application.OpenForms)
                            if (f is BRIVATIX72231) sets.Add(((BRIVATIX72231)f).abCompose1._ABInfo);
                        foreach (ASymbolInfo aInfo in sets)
                        {
                            // Only running sets for this account and the filled symbol react, and
                            // within them only enabled B legs.
                            if (!aInfo.IsRun || aInfo.Account != item.BrnAcct.Acct || aInfo.Symbol != DrTrade["Sym"].ToString()) continue;
                            foreach (BSymbolInfo bInfo in aInfo.BInfo)
                                if (bInfo.IsUse) RunSynchronizeWizard(aInfo, bInfo, item);
                        }
                    }
                    #endregion
                }

                // Same pending-cancel cleanup as in PushServerOrder.
                if ((Int16)DrOrders["orig_qty"] <= (Int16)DrOrders["trade_qty"] + (Int16)DrOrders["change_qty"] && Global.htCancelOrder[DrOrders["order_no"].ToString() + DrOrders["acno"].ToString()] != null)
                    Global.htCancelOrder.Remove(DrOrders["order_no"].ToString() + DrOrders["acno"].ToString());

                if (Global.PersonalSetting.WavDeal && item.Sz > 0 && Global.IsPushLoadComplete)
                {
                    Sound wav = new Sound();
                    wav.PlaySoundFile("Deal.wav");
                }

                return DrOrders;
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("成交回報接收錯誤 ThreadCallBack.cs PushServerTrade:  OrdId " + item.OrdId + " Sz " + item.Sz + " " + item.Time + " " + ex.Message + ex.StackTrace);
            }

            return null;
        }
        #region 自動停利
        /// <summary>
        /// Sends one limit ROD order on the opposite side of the filled order for sz lots. Futures
        /// keep 沖 orders as day trades and otherwise use automatic open/close; options close.
        /// StopProfitIndex 0 prices it a number of ticks from the fill price; 1 takes a quote value
        /// by a key of "買" or "賣" plus the configured column.
        /// </summary>
        private static void RunStopProfit(YesClntTrd item, DataRow DrOrders, UInt16 sz)
        {
            YOrder nyo = new YOrder();
            nyo.Symbol = DrOrders["Sym"].ToString();
            nyo.CP = Convert.ToChar(DrOrders["CP"]);
            nyo.Commodity = DrOrders["comm_id"].ToString();
            nyo.MaturityYearMonth = DrOrders["comm_id_month"].ToString();
            nyo.StrikePrice = DrOrders["excercise_price"].ToString();
            nyo.OrdQty = sz;
            if (DrOrders["bs"].ToString() == "B") nyo.Side = YOrder.SideEnum.賣;
            else nyo.Side = YOrder.SideEnum.買;

            if (nyo.CP == 'F')
            {
                if (DrOrders["offset"].ToString() == "沖") nyo.OrderKind = YOrder.OrderKindEnum.當沖;
                else nyo.OrderKind = YOrder.OrderKindEnum.自動新平倉;
                nyo.TradeKind = YOrder.TradeKindEnum.期貨;
            }
            else
            {
                nyo.OrderKind = YOrder.OrderKindEnum.平倉;
                nyo.TradeKind = YOrder.TradeKindEnum.單式選擇權;
            }
            nyo.Account = DrOrders["acno"].ToString();
            nyo.SalesID = DrOrders["sales_id"].ToString();
            nyo.UpdtFlag = YOrder.UpdtFlagEnum.新增;
            if (Convert.ToBoolean(DrOrders["is_foreign"]))
            {
                nyo.IsForeign = true;
                nyo.Exchange = DrOrders["exchange"].ToString();
            }

            switch (Global.StopProfitIndex)
            {
                case 0:
                    string strCondition = Global.StopProfitCondition[0];
                    string strPrice = "";
                    // The fill price as text with as many decimals as the unit allows: code 12
                    // with raw 12345 gives "123.45".
                    switch (item.PrcUnit)
                    {
                        case 1:
                        case 10:
                            strPrice = item.Prc.ToString(); break;
                        case 11:
                            strPrice = (item.Prc / 10.0).ToString("0.#"); break;
                        case 12:
                            strPrice = (item.Prc / 100.0).ToString("0.##"); break;
                        case 13:
                            strPrice = (item.Prc / 1000.0).ToString("0.###"); break;
                        case 14:
                            strPrice = (item.Prc / 10000.0).ToString("0.####"); break;
                        case 15:
                            strPrice = (item.Prc / 100000.0).ToString("0.#####"); break;
                        case 16:
                            strPrice = (item.Prc / 1000000.0).ToString("0.######"); break;
                        case 17:
                            strPrice = (item.Prc / 10000000.0).ToString("0.#######"); break;
                        case 18:
                            strPrice = (item.Prc / 100000000.0).ToString("0.########"); break;
                    }

                    TMessagePacket TM = new TMessagePacket();
                    TM.Symbol = nyo.Symbol;
                    // Bond symbols step ticks by hand. When the two digits after the point reach
                    // "32" on the way up, 0.68 is added to reach the next whole number: 100.31 +
                    // 0.01 = 100.32 becomes 101.00. Going down, "99" subtracts 0.68: 100.00 - 0.01
                    // = 99.99 becomes 99.31. The result is rounded to the tick's decimal count.
                    if (TM.Is債券)
                    {
                        #region 價差 - 減掉掛單

                        double dblPrice = lib.ConvertSafe<double>(strPrice);
                        int iCondition = lib.ConvertSafe<int>(strCondition);
                        double dblTickPrice = Formula.getTickPrice(TM, dblPrice);
                        int po = 0, count = 0;
                        lib.GetNumberNM(dblTickPrice, ref po, ref count);

                        if (nyo.Side == YOrder.SideEnum.賣)
                        {
                            for (int i = 0; i < iCondition; i++)
                            {
                                dblPrice += dblTickPrice;
                                if (dblPrice.ToString().PadRight(8, '0').Substring(dblPrice.ToString().PadRight(8, '0').IndexOf('.') + 1, 2) == "32") dblPrice += 0.68;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < iCondition; i++)
                            {
                                dblPrice -= dblTickPrice;
                                if (dblPrice.ToString().PadRight(8, '0').Substring(dblPrice.ToString().PadRight(8, '0').IndexOf('.') + 1, 2) == "99") dblPrice -= 0.68;
                            }
                        }
                        nyo.Price = Math.Round(dblPrice, count).ToString();

                        #endregion
                    }
                    else
                        nyo.Price = lib.GetTickPriceByHotKey(nyo.Side, strPrice, strCondition, nyo.Symbol);
                    break;
                case 1:
                    string strGrid = (nyo.Side == YOrder.SideEnum.買 ? "買" : "賣") + Global.StopProfitCondition[1];
                    nyo.Price = lib.GetQuoteByKey(strGrid, nyo.Symbol);
                    break;
            }

            nyo.TmInForce = YOrder.TmInForceEnum.ROD;
            nyo.Limit = YOrder.LimitEnum.限價;

            // The new order gets its own network id, is recorded in OrderTable, sent, and the
            // counter saved.
            nyo.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
            BRIVATIXOrderLib.OrderNewRecord(ref nyo);
            nyo.SendOrder();
            BRIVATIXOrderLib.WriteNetworkId();
            // Orders whose 本機 flag is not true are traced.
            if (lib.ConvertSafe<bool>(DrOrders["本機"]) != true) Logger.TraceLog("停利精靈 非本機下單 " + DrOrders["network_id"].ToString() + " " + DrOrders["order_no"].ToString() + " " + DrOrders["Sym"].ToString());
        }
        #endregion

        #region 自動對價搓合同步下單

        /// <summary>
        /// Sends the B-leg orders for a fill of the A leg. Total lots are floor(fill size x
        /// LotRatio), priced from BPrice and moved AddTick ticks, down for buys and up for sells,
        /// then split across AvgTick[UseAvgTickMode] orders one tick apart. Each order row is
        /// marked 本機 false.
        /// </summary>
        private static void RunSynchronizeWizard(ASymbolInfo aInfo, BSymbolInfo bInfo, YesClntTrd item)
        {
            YOrder.SideEnum Side;
            // Same direction follows the fill's side; otherwise the side is reversed.
            if (bInfo.IsSameDirection)
            {
                if (item.Side == 50) Side = YOrder.SideEnum.賣;
                else Side = YOrder.SideEnum.買;
            }
            else
            {
                if (item.Side == 49) Side = YOrder.SideEnum.賣;
                else Side = YOrder.SideEnum.買;
            }

            double Rest = Math.Floor(item.Sz * bInfo.LotRatio);
            UInt16 Lots = 0;
            double Price = BPrice(aInfo, bInfo, item);
            double TickPrice = Formula.getMultiplyTick(bInfo.Symbol, Price);
            if (Side == YOrder.SideEnum.買) Price -= bInfo.AddTick * TickPrice; else Price += bInfo.AddTick * TickPrice;
            YOrder order = new YOrder();
            order.Account = aInfo.Account;
            order.SalesID = aInfo.SalesID;
            order.UpdtFlag = YOrder.UpdtFlagEnum.新增;
            if (bInfo.CP == 'F') order.TradeKind = YOrder.TradeKindEnum.期貨;
            else order.TradeKind = YOrder.TradeKindEnum.單式選擇權;
            order.Symbol = bInfo.Symbol;
            order.StrikePrice = bInfo.StrikePrice;
            order.CP = bInfo.CP;
            order.IsForeign = bInfo.IsForeign;
            if (order.IsForeign) order.Exchange = bInfo.Exchange;
            order.Commodity = bInfo.Commodity;
            order.MaturityYearMonth = bInfo.MaturityYearMonth;
            order.OrderKind = YOrder.OrderKindEnum.自動新平倉;
            order.TmInForce = YOrder.TmInForceEnum.ROD;
            order.Side = Side;
            order.Limit = YOrder.LimitEnum.限價;
            // Each slice takes the remaining lots over the remaining slices, rounded up: 7 lots
            // over 3 slices give 3, 2 and 2. After each order the price steps one tick, up for
            // sells and down for buys; the loop ends once nothing is left.
            for (int i = 0; i < bInfo.AvgTick[bInfo.UseAvgTickMode]; i++)
            {
                if (Rest <= 0) return;
                Lots = (UInt16)Math.Ceiling(Rest / (bInfo.AvgTick[bInfo.UseAvgTickMode] - i));
                if (Rest < Lots) Lots = (UInt16)Rest;
                order.Price = Price.ToString();
                order.OrdQty = Lots;
                order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                DataRow DrOrder = BRIVATIXOrderLib.OrderNewRecord(ref order);
                DrOrder["本機"] = false;
                order.SendOrder();
                if (Side == YOrder.SideEnum.賣) Price += TickPrice;
                else Price -= TickPrice;
                Rest -= Lots;
            }
        }
        /// <summary>
        /// Computes the B-leg price from the A fill. The current spread amount is A's move from
        /// reference times A's point value minus B's move times B's point value (A's when B is
        /// FIMTX); B's price is B's reference plus A's fill move in money, less that spread, over
        /// the same B divisor. A ref 100, last 102, value 200 and B ref 50, last 51, value 50 give
        /// spread 350; an A fill at 103 gives 50 + (600 - 350) / 50 = 55.
        /// </summary>
        public static double BPrice(ASymbolInfo aInfo, BSymbolInfo bInfo, YesClntTrd item)
        {
            double aTickPrice = Convert.ToDouble(lib.GetQuoteByKey("成交價", aInfo.Symbol));
            double aRefPrice = Convert.ToDouble(lib.GetQuoteByKey("參考價", aInfo.Symbol));
            double aPriceVal = Formula.getComPointValue(aInfo.Commodity);
            double bTickPrice = Convert.ToDouble(lib.GetQuoteByKey("成交價", bInfo.Symbol));
            double bRefPrice = Convert.ToDouble(lib.GetQuoteByKey("參考價", bInfo.Symbol));
            double bPriceVal = Formula.getComPointValue(bInfo.Commodity);
            // The fill price is unscaled by 10^(PrcUnit - 10) for codes 10 and up; lower codes use
            // the raw value.
            double aFillPrice = item.Prc / Math.Pow(10, item.PrcUnit >= 10 ? item.PrcUnit - 10 : 0);
            // Foreign legs multiply the point value by 32.
            if (aInfo.IsForeign) aPriceVal *= 32;
            if (bInfo.IsForeign) bPriceVal *= 32;
            if (bInfo.Commodity == "FIMTX")
            {
                double Price = (aTickPrice - aRefPrice) * aPriceVal - (bTickPrice - bRefPrice) * aPriceVal;
                Logger.TraceLog(string.Format("價差金額{0} = (A即時價{1}-A昨收{2})*A點價值{3} - (B即時價{4}-B昨收{5})*A點價值{6}", Price, aTickPrice, aRefPrice, aPriceVal, bTickPrice, bRefPrice, aPriceVal));
                Logger.TraceLog(string.Format("B腳的丟單價位{0}=B腳昨收{1}+[(A腳成交價位{2}-A腳昨收{3})*A腳點價值{4}-金額{5}]/A腳點價值{6}", bRefPrice + ((aFillPrice - aRefPrice) * aPriceVal - Price) / aPriceVal, bRefPrice, aFillPrice, aRefPrice, aPriceVal, Price, aPriceVal));
                return bRefPrice + ((aFillPrice - aRefPrice) * aPriceVal - Price) / aPriceVal;
            }
            else
            {
                double Price = (aTickPrice - aRefPrice) * aPriceVal - (bTickPrice - bRefPrice) * bPriceVal;
                Logger.TraceLog(string.Format("價差金額{0} = (A即時價{1}-A昨收{2})*A點價值{3} - (B即時價{4}-B昨收{5})*B點價值{6}", Price, aTickPrice, aRefPrice, aPriceVal, bTickPrice, bRefPrice, bPriceVal));
                Logger.TraceLog(string.Format("B腳的丟單價位{0}=B腳昨收{1}+[(A腳成交價位{2}-A腳昨收{3})*A腳點價值{4}-金額{5}]/B腳點價值{6}", bRefPrice + ((aFillPrice - aRefPrice) * aPriceVal - Price) / bPriceVal, bRefPrice, aFillPrice, aRefPrice, aPriceVal, Price, bPriceVal));
                return bRefPrice + ((aFillPrice - aRefPrice) * aPriceVal - Price) / bPriceVal;
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Adds a quote handler for a symbol unless an equal delegate (same target and method) is
        /// already in its list, so repeated subscribing does not call it twice. PushServerQuote
        /// removes entries whose value became null.
        /// </summary>
        public static void DelegateQuote(string symbol, Global.EventHandlerArg1 evn)
        {

            if (dictGotQuote_7205.ContainsKey(symbol))
            {
                bool blnFound = false;
                if (dictGotQuote_7205[symbol] != null)
                {
                    foreach (Delegate d in dictGotQuote_7205[symbol].GetInvocationList())
                    {
                        if (d.Equals(evn))
                        {
                            blnFound = true;
                            break;
                        }
                    }
                }

                if (!blnFound)
                    dictGotQuote_7205[symbol] = (Global.EventHandlerArg1)System.Delegate.Combine(dictGotQuote_7205[symbol], evn);
            }
            else
                dictGotQuote_7205.Add(symbol, (Global.EventHandlerArg1)evn);
        }
        /// <summary>
        /// Same subscription rule for depth updates, which PushServerBestOrder calls.
        /// </summary>
        public static void DelegateBidAsk(string symbol, Global.EventHandlerArg1 evn)
        {

            if (dictGotBestBidAsk_7205.ContainsKey(symbol))
            {
                bool blnFound = false;
                if (dictGotBestBidAsk_7205[symbol] != null)
                {
                    foreach (Delegate d in dictGotBestBidAsk_7205[symbol].GetInvocationList())
                    {
                        if (d.Equals(evn))
                        {
                            blnFound = true;
                            break;
                        }
                    }
                }

                if (!blnFound)
                    dictGotBestBidAsk_7205[symbol] = (Global.EventHandlerArg1)System.Delegate.Combine(dictGotBestBidAsk_7205[symbol], evn);
            }
            else
                dictGotBestBidAsk_7205.Add(symbol, (Global.EventHandlerArg1)evn);
        }
        #region Sercher

        /// <summary>
        /// Handles the reply to an order this client sent. Failures are announced by update kind.
        /// Cancels, and price changes that came back as cancels, become an order report for
        /// PushServerOrder; new orders and price changes that came back as new update the temporary
        /// row made at send time, merged with any row the push report already made under the real
        /// order number, then parked fills are replayed.
        /// </summary>
        public static void SocketOrder(YOrder SendData)
        {
            DataRow dr = null;
            DataRow dr2 = null;
            string strKey = "";
            int count = 0;
            while (true)
            {
                try
                {
                    if (SendData.rtnCode != "0")
                    {
                        if (SendData.rtnUpdtFlag == YOrder.UpdtFlagEnum.新增 && Global.PersonalSetting.PromptOrderFail)
                        {
                            if (Global.PersonalSetting.WavFail)
                            {
                                Sound wav = new Sound();
                                wav.PlaySoundFile("Fail.wav");
                            }
                            lib.ShowOrderFailBox("委託失敗 " + SendData.rtnMsg.Trim());
                        }
                        else if (SendData.rtnUpdtFlag == YOrder.UpdtFlagEnum.刪單 && Global.PersonalSetting.PromptCancelFail)
                        {
                            // 200645填錯時當登入機報價回報過，故濾除登入機報價的錯誤訊息
                            if (SendData.TmInForce != YOrder.TmInForceEnum.QUO)
                            {
                                if (Global.PersonalSetting.WavFail)
                                {
                                    Sound wav = new Sound();
                                    wav.PlaySoundFile("Fail.wav");
                                }

                                lib.ShowCancelFailBox("刪單失敗 " + SendData.rtnMsg.Trim());
                            }
                        }
                        else if (SendData.UpdtFlag == YOrder.UpdtFlagEnum.改價)
                        {
                            if (Global.PersonalSetting.WavFail)
                            {
                                Sound wav = new Sound();
                                wav.PlaySoundFile("Fail.wav");
                            }

                            lib.ShowOrderFailBox("改價失敗 " + SendData.rtnMsg.Trim());
                        }
                    }
                    object[] keyValues;

                    // A price change that came back as a new order is found under ClOrdID2, a new
                    // order under ClOrdID.
                    if (SendData.UpdtFlag == YOrder.UpdtFlagEnum.改價 && SendData.rtnUpdtFlag == YOrder.UpdtFlagEnum.新增)
                    {
                        strKey = SendData.ClOrdID2;
                    }
                    else if (SendData.UpdtFlag == YOrder.UpdtFlagEnum.新增)
                    {
                        strKey = SendData.ClOrdID;
                    }
                    else
                    {
                        if (SendData.UpdtFlag == YOrder.UpdtFlagEnum.刪單 || (SendData.UpdtFlag == YOrder.UpdtFlagEnum.改價 && SendData.rtnUpdtFlag == YOrder.UpdtFlagEnum.刪單))
                        {
                            // Quote trade kinds are not turned into order reports; every
                            // cancel-type reply ends here.
                            if (SendData.TradeKind != YOrder.TradeKindEnum.期貨報價 && SendData.TradeKind != YOrder.TradeKindEnum.選擇權報價)
                            {
                                // The reply's before and after quantities drive PushServerOrder's
                                // quantity-change path.
                                YesClntOrd data = new YesClntOrd();
                                if (SendData.Side == YOrder.SideEnum.買) data.Side = 49;
                                else if (SendData.Side == YOrder.SideEnum.賣) data.Side = 50;
                                else return;
                                data.BrnAcct.Acct = SendData.Account;
                                data.SalesId = SendData.SalesID;
                                data.OrdId = SendData.OrderNo;
                                data.SecondaryOrderID = SendData.SecondaryOrderNo;
                                data.BefQty = SendData.rtnBefQty;
                                data.AftQty = SendData.rtnAftQty2;
                                PushServerOrder(data);
                            }
                        }
                        return;
                    }

                    keyValues = new object[2];
                    keyValues[0] = SendData.Account;
                    // Same key encoding as in MarginCheck; 人民幣造市 mode uses lib.GetTempOrderNo
                    // instead.
                    if (Global.OMSKind == "0") keyValues[1] = Convert.ToInt32(strKey.Substring(2)).ToString("X").PadLeft(5, '!');
                    else keyValues[1] = Convert.ToInt32(strKey).ToString("X").PadLeft(5, '!');
                    if (Global.is人民幣造市) keyValues[1] = lib.GetTempOrderNo(strKey, SendData.IsForeign);

                    dr = Global.OrderTable.Rows.Find(keyValues);

                    // The temporary row may not be visible yet: up to 3 retries 200 ms apart, then
                    // a row is created from the reply.
                    if (dr == null)
                    {
                        if (count < 3)
                        {
                            ++count;
                            System.Threading.Thread.Sleep(200);
                            Global.swLog.WriteLine("SocketOrderRetun NewOrder 找不到原網路單號:" + keyValues[0] + "-" + keyValues[1]);
                            Global.swLog.Flush();
                            continue;
                        }
                        dr = BRIVATIXOrderLib.OrderNewRecord(ref SendData);
                    }

                    if (SendData.rtnCode != "0")
                    {
                        #region 海外下單失敗
                        // The failure text becomes the status, cut to 99 characters.
                        string text = SendData.rtnMsg;
                        if (text.Length <= 99)
                            dr["status"] = text;
                        else
                            dr["status"] = text.Substring(0, 99);
                        ThreadCallBack.CalOrderPremium(dr, true);

                        if (Global.PersonalSetting.WavFail)
                        {
                            Sound wav = new Sound();
                            wav.PlaySoundFile("Fail.wav");
                        }
                        #endregion
                    }
                    else
                    {
                        // The summary entry under the temporary number is deleted; UpdateRowData
                        // at the end writes the row again.
                        if (Global.DsOrderSum != null && Convert.ToInt16(dr["batch_no"]) == 0)
                        {
                            object[] keyOrderSum = new object[3];
                            keyOrderSum[0] = dr["acno"];
                            keyOrderSum[1] = 0;
                            keyOrderSum[2] = keyValues[1];  //有時發生到這邊dr["order_no"]還沒有值
                            DataRow DrOrderSum = Global.DsOrderSum.Tables[0].Rows.Find(keyOrderSum);
                            if (DrOrderSum != null) DrOrderSum.Delete();
                        }

                        dr["status"] = "委託";

                        //海外往往在委託回報前，先收到成交回報，故委託的訊息應寫入暫存的OrderTable
                        dr2 = Global.OrderTable.Rows.Find(new object[] { keyValues[0], SendData.rtnOrderNo });
                        // When the push report already created a row under the real number, that
                        // row keeps the network and batch ids, the temporary row is deleted, and
                        // Push比Socket先收到委託 records the pair.
                        if (dr2 != null)
                        {
                            dr2["network_id"] = dr["network_id"];
                            dr2["batch_no"] = dr["batch_no"];

                            if (Global.DsOrderSum != null)
                            {
                                object[] keyOrderSum = new object[3];
                                keyOrderSum[0] = dr2["acno"];
                                keyOrderSum[1] = 0;
                                keyOrderSum[2] = dr2["order_no"];
                                DataRow DrOrderSum = Global.DsOrderSum.Tables[0].Rows.Find(keyOrderSum);
                                if (DrOrderSum != null) DrOrderSum.Delete();
                            }
                            dr.Delete();
                            Global.Push比Socket先收到委託.Add(dr, dr2);
                            dr = dr2;
                            CalOrderPremium(dr, true);
                        }
                        else
                        {
                            try
                            {
                                // Renumbering the temporary row can clash with a row that arrived
                                // meanwhile; the ConstraintException branch then merges them the
                                // same way.
                                dr["order_no"] = SendData.rtnOrderNo;
                                // Option rows take offset 新 or 平 from the reply's order kind.
                                if (SendData.TradeKind == YOrder.TradeKindEnum.單式選擇權 || SendData.TradeKind == YOrder.TradeKindEnum.複式選擇權)
                                {
                                    switch (SendData.rtnOrderKind)
                                    {
                                        case YOrder.OrderKindEnum.新倉:
                                            dr["offset"] = "新"; break;
                                        case YOrder.OrderKindEnum.平倉:
                                            dr["offset"] = "平"; break;
                                    }
                                }
                            }
                            catch (ConstraintException)
                            {
                                dr2 = Global.OrderTable.Rows.Find(new object[] { keyValues[0], SendData.rtnOrderNo });
                                if (dr2 != null)
                                {
                                    dr2["network_id"] = dr["network_id"];
                                    dr2["batch_no"] = dr["batch_no"];

                                    if (Global.DsOrderSum != null)
                                    {
                                        object[] keyOrderSum = new object[3];
                                        keyOrderSum[0] = dr2["acno"];
                                        keyOrderSum[1] = 0;
                                        keyOrderSum[2] = dr2["order_no"];
                                        DataRow DrOrderSum = Global.DsOrderSum.Tables[0].Rows.Find(keyOrderSum);
                                        if (DrOrderSum != null) DrOrderSum.Delete();
                                    }
                                    dr.Delete();
                                    Global.Push比Socket先收到委託.Add(dr, dr2);
                                    dr = dr2;
                                    CalOrderPremium(dr, true);
                                }
                            }
                        }
                    }

                    UpdateDataRowDesc(dr);
                    if (GotOrder_7205 != null) GotOrder_7205(dr);

                    if (Global.DsOrderSum != null)
                    {
                        if (dr2 != null)
                            DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], dr2);
                        else
                            DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], dr);
                    }

                    if (Global.PersonalSetting.WavOrder)
                    {
                        Sound wav = new Sound();
                        wav.PlaySoundFile("Order.wav");
                    }
                    if (Global.IsUpdateDBEachTime && SendData.rtnCode != "0")
                    {
                        Global.timerUpdateDB.Start();
                    }
                    if (Global.DtTradeNoOrder.Rows.Count > 0)
                    {
                        // Parked fills are looked up under the real order number and replayed as
                        // in PushServerOrder.
                        DataRowView[] drvTradeNoOrder = Global.dvTradeNoOrder.FindRows(new object[] { SendData.Account, SendData.rtnOrderNo, SendData.Side == YOrder.SideEnum.買 ? (byte)49 : (byte)50 });
                        if (drvTradeNoOrder.Length > 0)
                        {
                            YesClntTrd tradeOrd = new YesClntTrd();
                            for (int ii = drvTradeNoOrder.Length - 1; ii >= 0; ii--)
                            {
                                tradeOrd.BrnAcct.Acct = drvTradeNoOrder[ii]["Acct"].ToString();
                                tradeOrd.OrdId = drvTradeNoOrder[ii]["OrdId"].ToString();
                                tradeOrd.Side = Convert.ToByte(drvTradeNoOrder[ii]["Side"]);
                                tradeOrd.ExecId = drvTradeNoOrder[ii]["ExecId"].ToString();
                                tradeOrd.ExecIdIdx = Convert.ToByte(drvTradeNoOrder[ii]["ExecIdIdx"]);
                                tradeOrd.BrnAcct.Exch = Convert.ToInt32(drvTradeNoOrder[ii]["Exch"]);
                                tradeOrd.BrnAcct.Code = drvTradeNoOrder[ii]["Code"].ToString();
                                tradeOrd.Sym = drvTradeNoOrder[ii]["Sym"].ToString();
                                tradeOrd.Time = drvTradeNoOrder[ii]["Time"].ToString();
                                tradeOrd.ExecDest = Convert.ToByte(drvTradeNoOrder[ii]["ExecDest"]);
                                tradeOrd.OrdType = Convert.ToByte(drvTradeNoOrder[ii]["OrdType"]);
                                tradeOrd.OrdKind = Convert.ToByte(drvTradeNoOrder[ii]["OrdKind"]);
                                tradeOrd.TrdKind = Convert.ToByte(drvTradeNoOrder[ii]["TrdKind"]);
                                tradeOrd.PrcUnit = Convert.ToByte(drvTradeNoOrder[ii]["PrcUnit"]);
                                tradeOrd.Prc = Convert.ToInt32(drvTradeNoOrder[ii]["Prc"]);
                                tradeOrd.Sz = Convert.ToInt32(drvTradeNoOrder[ii]["Sz"]);
                                tradeOrd.SeqNo = Convert.ToInt32(drvTradeNoOrder[ii]["SeqNo"]);
                                PushServerTrade(tradeOrd);

                                Global.DtTradeNoOrder.Rows.Remove(drvTradeNoOrder[ii].Row);
                            }
                        }
                    }
                    // The loop only repeats through the retry above; success leaves it here.
                    break;
                }
                catch (Exception ex)
                {
                    // An exception is logged and shown once, then the loop ends without retrying.
                    Global.swLog.WriteLine("ThreadCallBack.cs SocketOrder: " + ex.Message + ex.StackTrace);
                    Global.swLog.WriteLine("");
                    Global.swLog.Flush();
                    lib.ShowErrorBox(new object[] { "委託回報重覆接收或錯誤格式" });
                }
                break;
            }
        }

        #endregion
        #region 檢查DataTable建立對應Dictionary索引

        /// <summary>
        /// Fills AccountName on new position rows from the account's Display text up to its last
        /// '-': "ACC-NAME-01" gives "ACC-NAME".
        /// </summary>
        public static void DtOIReportRow_Changed(Object sender, DataRowChangeEventArgs e)
        {
            if (e.Action == DataRowAction.Add)
            {
                DataRow DrOIReportAccount = Global.DsAccount.Tables[0].Rows.Find(new object[] { e.Row["Account"], e.Row["Trader"] });
                if (DrOIReportAccount != null) e.Row["AccountName"] = DrOIReportAccount["Display"].ToString().Substring(0, DrOIReportAccount["Display"].ToString().LastIndexOf("-"));
            }
        }
        #endregion

        #region 走勢

        /// <summary>
        /// Scratch table reused by PushServerTS when rebuilding long tick tables.
        /// </summary>
        private static DataTable dtTStemp = null;
        /// <summary>
        /// Creates two tables for a symbol: its tick series and "&lt;symbol&gt;Min" one-minute
        /// bars, the latter with HighPrc and LowPrc.
        /// </summary>
        public static void CreateTSDataTable(string Sym)
        {
            for (int i = 0; i <= 1; i++)
            {
                DataTable table = new DataTable(i == 0 ? Sym : Sym + "Min");
                Global.DsTS.Tables.Add(table);
                table.Columns.Add("SeqNo", System.Type.GetType("System.UInt32"));
                table.Columns.Add("Sz", System.Type.GetType("System.UInt32"));
                table.Columns.Add("Vol", System.Type.GetType("System.UInt32"));
                table.Columns.Add("Prc", System.Type.GetType("System.Double"));
                table.Columns.Add("BidPrc", System.Type.GetType("System.Double"));
                table.Columns.Add("AskPrc", System.Type.GetType("System.Double"));
                table.Columns.Add("TimeSpans", System.Type.GetType("System.Double"));
                table.Columns.Add("Time", System.Type.GetType("System.DateTime"));

                if (i == 1)
                {
                    table.Columns.Add("HighPrc", System.Type.GetType("System.Double"));
                    table.Columns.Add("LowPrc", System.Type.GetType("System.Double"));
                }
            }
        }

        /// <summary>
        /// Appends time-and-sales ticks for a symbol, feeds the minute bars, trims long series and
        /// notifies tick listeners. Row 0 of the tick table is a seed holding the reference price,
        /// with the price unit stored in its BidPrc so later updates without a unit can reuse it.
        /// </summary>
        public static void PushServerTS(YesClntSymTS item)
        {
            DataRow DrTS = null;
            double PriceUnit = 0;
            string keySym = item.Sym.Sym;
            DataRow DrQuote = null;

            #region Check New Dataset Table

            if (item.Sym.Nat == 13)
            {
                string prefix = item.Sym.Sym.Substring(0, 3);
                if (prefix == "GBL" || prefix == "GBM" || prefix == "GBS" || prefix == "GBX" || prefix == "ESX")
                {
                    item.Sym.Sym = "F" + item.Sym.Sym;
                    keySym = "F" + keySym;
                }
            }

            #endregion

            #region 取得報價放大倍數
            if ((item.Mask & 2) > 0)
            {
                switch (item.PrcUnit)
                {
                    case 1:
                    case 10:
                        PriceUnit = 1; break;
                    case 11:
                        PriceUnit = 10; break;
                    case 12:
                        PriceUnit = 100; break;
                    case 13:
                        PriceUnit = 1000; break;
                    case 14:
                        PriceUnit = 10000; break;
                    case 15:
                        PriceUnit = 100000; break;
                    case 16:
                        PriceUnit = 1000000; break;
                    case 17:
                        PriceUnit = 10000000; break;
                    case 18:
                        PriceUnit = 100000000; break;
                }
            }

            if (PriceUnit == 0)
            {
                #region 取得預設放大倍數
                // A stored unit is trusted only if it is a power of ten from 1 to 100000.
                if (Global.DsTS.Tables[keySym].Rows.Count > 0 &&
                   ((double)Global.DsTS.Tables[keySym].Rows[0]["BidPrc"] == 1 ||
                    (double)Global.DsTS.Tables[keySym].Rows[0]["BidPrc"] == 10 ||
                    (double)Global.DsTS.Tables[keySym].Rows[0]["BidPrc"] == 100 ||
                    (double)Global.DsTS.Tables[keySym].Rows[0]["BidPrc"] == 1000 ||
                    (double)Global.DsTS.Tables[keySym].Rows[0]["BidPrc"] == 10000 ||
                    (double)Global.DsTS.Tables[keySym].Rows[0]["BidPrc"] == 100000))
                {
                    PriceUnit = (double)Global.DsTS.Tables[keySym].Rows[0]["BidPrc"];
                }
                else
                {
                    #region 股票 1000元 個股期 100元
                    if (item.Sym.Sym.Substring(2, 1) == "F") PriceUnit = 100;
                    else if (item.Sym.Sym.StartsWith("$")) PriceUnit = 100;
                    else PriceUnit = 1000;
                    if (DateTime.Now.Hour < 9) Global.swLog.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " ThreadCallBack.cs PushServerBestOrder DrQuote[\"PriceUnit\"] null: " + item.Sym.Sym + " PriceUnit=" + PriceUnit.ToString());
                    #endregion
                }
                #endregion
            }

            #endregion
            // A missing or empty table, or a reset (bit 1), restarts both tables with one seed row
            // each.
            if (Global.DsTS.Tables[keySym] == null || Global.DsTS.Tables[keySym].Rows.Count == 0 || (item.Mask & 1) > 0)
            {
                #region Create New Table
                if (Global.DsTS.Tables[keySym] == null)
                {
                    CreateTSDataTable(keySym);
                }
                for (int i = 0; i <= 1; i++)
                {
                    if (i == 0) keySym = item.Sym.Sym;
                    else keySym = item.Sym.Sym + "Min";

                    Global.DsTS.Tables[keySym].Clear();
                    DrTS = Global.DsTS.Tables[keySym].NewRow();
                    DrTS["SeqNo"] = 0;
                    DrTS["Sz"] = 0;
                    DrTS["Vol"] = 0;
                    // Seed row: price is the reference, BidPrc carries the unit, and High/Low of
                    // the minute table equal the price.
                    DrTS["Prc"] = item.RefPrc / PriceUnit;
                    DrTS["BidPrc"] = PriceUnit;
                    DrTS["AskPrc"] = 0;
                    if (i == 1)
                    {
                        DrTS["HighPrc"] = DrTS["Prc"];
                        DrTS["LowPrc"] = DrTS["Prc"];
                    }
                    // Seed time: TS[0] with the update's date, then TS[0]'s time alone, then the
                    // quote's time, then a fixed 08:44:30. TimeSpans is the OLE Automation value
                    // of that clock time on the zero day, so it holds only the time-of-day
                    // fraction: 12:00:00 gives 0.5.
                    try
                    {
                        if (item.TS[0].Time == "") throw new Exception("");
                        DrTS["Time"] = DateTime.ParseExact(item.Date + item.TS[0].Time, "yyMMddHHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                        DrTS["TimeSpans"] = DateTime.ParseExact("18991230" + item.TS[0].Time, "yyyyMMddHHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToOADate();
                    }
                    catch
                    {
                        try
                        {
                            if (item.TS[0].Time == "") throw new Exception("");
                            DrTS["Time"] = DateTime.ParseExact(item.TS[0].Time, "HHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                            DrTS["TimeSpans"] = DateTime.ParseExact("18991230" + item.TS[0].Time, "yyyyMMddHHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToOADate();
                        }
                        catch
                        {
                            DrQuote = Global.Ds.Tables["Quote"].Rows.Find(keySym);
                            if (DrQuote != null)
                            {
                                DrTS["Time"] = (DateTime)DrQuote["Time"];
                                DrTS["TimeSpans"] = DateTime.ParseExact("18991230" + ((DateTime)DrQuote["Time"]).ToString("HHmmss"), "yyyyMMddHHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToOADate();
                            }
                            else
                            {
                                DrTS["Time"] = DateTime.ParseExact("084430", "HHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                                DrTS["TimeSpans"] = DateTime.ParseExact("18991230084430", "yyyyMMddHHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToOADate();
                            }
                        }
                    }

                    Global.DsTS.Tables[keySym].Rows.Add(DrTS);
                    DrTS.AcceptChanges();
                }
                #endregion
            }

            #region Insert Tick To Table
            DataTable DT = Global.DsTS.Tables[item.Sym.Sym];
            for (int i = 0; i < item.TSCnt; i++)
            {
                // A repeated SeqNo updates the last row instead of adding one; with only the seed
                // present a new row is always made.
                if (item.TS[i].SeqNo != Convert.ToInt32(DT.Rows[DT.Rows.Count - 1]["SeqNo"]) || DT.Rows.Count == 1)
                {
                    DrTS = DT.NewRow();
                    DrTS["SeqNo"] = item.TS[i].SeqNo;
                }
                else
                {
                    DrTS = DT.Rows[DT.Rows.Count - 1];
                }
                #region Sz
                if ((item.TS[i].Mask & 0x02000000) > 0)
                {
                    // $TWT sizes are divided by 1000 with integer division.
                    if (item.Sym.Sym == "$TWT")
                        DrTS["Sz"] = item.TS[i].Sz / 1000;
                    else
                        DrTS["Sz"] = item.TS[i].Sz;
                }
                else
                    DrTS["Sz"] = 0;
                #endregion
                #region Vol
                // Fields absent from the tick are carried over from the last row.
                if ((item.TS[i].Mask & 0x04000000) > 0 && item.TS[i].Vol > 0)
                {
                    DrTS["Vol"] = item.TS[i].Vol;
                }
                else
                {
                    DrTS["Vol"] = DT.Rows[DT.Rows.Count - 1]["Vol"];
                }
                #endregion
                #region Prc
                // Prices of 0 are ignored except for '/' symbols.
                if ((item.TS[i].Mask & 0x01000000) > 0 && (item.TS[i].Prc > 0 || item.Sym.Sym.IndexOf('/') > -1))
                {
                    DrTS["Prc"] = item.TS[i].Prc / PriceUnit;
                }
                else
                {
                    DrTS["Prc"] = DT.Rows[DT.Rows.Count - 1]["Prc"];
                }
                #endregion
                #region BidPrc
                if ((item.TS[i].Mask & 0x00100000) > 0)
                {
                    // Bid values of 999999999 or more are not taken as prices; the quote's
                    // TopmostPrice is used instead when a quote row exists.
                    if (item.TS[i].BidPrc < 999999999)
                        DrTS["BidPrc"] = item.TS[i].BidPrc / PriceUnit;
                    else
                    {
                        if (DrQuote == null) DrQuote = Global.Ds.Tables["Quote"].Rows.Find(item.Sym.Sym);
                        if (DrQuote != null)
                            DrTS["BidPrc"] = DrQuote["TopmostPrice"];
                        else
                            DrTS["BidPrc"] = item.TS[i].BidPrc / PriceUnit;
                    }
                }
                else
                {
                    DrTS["BidPrc"] = DT.Rows[DT.Rows.Count - 1]["BidPrc"];
                }
                #endregion
                #region AskPrc
                if ((item.TS[i].Mask & 0x00200000) > 0)
                {
                    // Likewise for ask, using the quote's ButtommostPrice.
                    if (item.TS[i].AskPrc < 999999999)
                        DrTS["AskPrc"] = item.TS[i].AskPrc / PriceUnit;
                    else
                    {
                        if (DrQuote == null) DrQuote = Global.Ds.Tables["Quote"].Rows.Find(item.Sym.Sym);
                        if (DrQuote != null)
                            DrTS["AskPrc"] = DrQuote["ButtommostPrice"];
                        else
                            DrTS["AskPrc"] = item.TS[i].AskPrc / PriceUnit;
                    }
                }
                else
                {
                    DrTS["AskPrc"] = DT.Rows[DT.Rows.Count - 1]["AskPrc"];
                }
                #endregion
                #region Time
                if ((item.TS[i].Mask & 0x00010000) > 0 && item.TS[i].Time.Length == 6)
                {
                    string yyMMdd = "";
                    string yyyyMMdd = "";
                    // The date rolls forward when a 00 hour follows a 23 hour, or when the hour
                    // falls by more than 2 (&& binds before ||): last 23:59:58 then "000001" is
                    // the next day, and last 15:00 then "080000" is too.
                    if (item.TS[i].Time.StartsWith("00") && ((DateTime)DT.Rows[DT.Rows.Count - 1]["Time"]).Hour == 23 || ((DateTime)DT.Rows[DT.Rows.Count - 1]["Time"]).Hour - Convert.ToInt32(item.TS[i].Time.Substring(0, 2)) > 2)
                    {
                        yyMMdd = ((DateTime)DT.Rows[DT.Rows.Count - 1]["Time"]).AddDays(1).ToString("yyMMdd");
                        yyyyMMdd = ((DateTime.FromOADate((double)DT.Rows[DT.Rows.Count - 1]["TimeSpans"]) as DateTime?).Value).AddDays(1).ToString("yyyyMMdd");

                    }
                    else
                    {
                        yyMMdd = ((DateTime)DT.Rows[DT.Rows.Count - 1]["Time"]).ToString("yyMMdd");
                        yyyyMMdd = (DateTime.FromOADate((double)DT.Rows[DT.Rows.Count - 1]["TimeSpans"]) as DateTime?).Value.ToString("yyyyMMdd");

                    }
                    try
                    {
                        DrTS["Time"] = DateTime.ParseExact(yyMMdd + item.TS[i].Time, "yyMMddHHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                        DrTS["TimeSpans"] = DateTime.ParseExact(yyyyMMdd + item.TS[i].Time, "yyyyMMddHHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToOADate();

                        // The first real tick also gives the seed its time.
                        if (DT.Rows.Count == 1)
                        {
                            DT.Rows[0]["Time"] = DrTS["Time"];
                            DT.Rows[0]["TimeSpans"] = DrTS["TimeSpans"];
                        }
                    }
                    catch (FormatException)
                    {
                        DrTS["Time"] = DT.Rows[DT.Rows.Count - 1]["Time"];
                        DrTS["TimeSpans"] = DT.Rows[DT.Rows.Count - 1]["TimeSpans"];
                    }
                }
                else
                {
                    DrTS["Time"] = DT.Rows[DT.Rows.Count - 1]["Time"];
                    DrTS["TimeSpans"] = DT.Rows[DT.Rows.Count - 1]["TimeSpans"];
                }
                #endregion

                // Only ticks with size count. New rows are added when the series already has
                // ticks, for Nat 1 symbols from 13:44 on, or when the first tick is within 5
                // minutes of the quote time or its volume is within 2% of cumulative volume. The
                // minute bars get the tick even when the tick table rejects it.
                if (lib.ConvertSafe<int>(DrTS["Sz"]) > 0)
                {
                    if (DrTS.RowState == DataRowState.Detached)
                    {
                        if (DT.Rows.Count <= 1 && i == 0 && DrQuote == null) DrQuote = Global.Ds.Tables["Quote"].Rows.Find(item.Sym.Sym);
                        if (DT.Rows.Count > 1 || (item.Sym.Nat == 1 && Global.QuoteTime.ToString("HHmm").CompareTo("1344") >= 0) ||
                            (i == 0 && DrQuote != null && DrQuote["Time"] != DBNull.Value &&
                             (Math.Abs(((DateTime)DrQuote["Time"]).TimeOfDay.Subtract(((DateTime)DrTS["Time"]).TimeOfDay).TotalMinutes) <= 5 || //非盤帶，及非開盤前3分鐘報價
                              Convert.ToInt32(DrQuote["CumVolume"]) - Convert.ToUInt32(DrTS["Vol"]) <= Convert.ToInt32(DrQuote["CumVolume"]) * 0.02)))  //在2%以內為盤中的盤前計價
                        {
                            DT.Rows.Add(DrTS);
                            DrTS.AcceptChanges();
                        }
                    }
                    PushServerTSMin(DrTS);
                }
            }


            // Above 200 rows, series trim when the last 5 rows span more than a second, or beyond
            // 3000 rows. Below 400 rows, indexes 1 to count-100 are removed, so 250 rows keep the
            // seed and the last 99. Larger tables are rebuilt from the seed plus the last 100 rows
            // through dtTStemp.
            if (DT.Rows.Count > 200)
            {
                if (!(item.Sym.Nat == 1 && Global.QuoteTime.ToString("HHmm").CompareTo("1344") >= 0)) //非盤帶
                {
                    TimeSpan ts = ((DateTime)DT.Rows[DT.Rows.Count - 1]["Time"]).Subtract((DateTime)DT.Rows[DT.Rows.Count - 5]["Time"]);
                    if (ts.TotalSeconds > 1 || DT.Rows.Count > 3000)   //過濾盤前
                    {
                        if (DT.Rows.Count < 400)
                        {
                            for (int intCnt = DT.Rows.Count - 100; intCnt > 0; intCnt--)
                                DT.Rows.RemoveAt(intCnt);
                        }
                        else
                        {
                            if (dtTStemp != null) dtTStemp.Clear();
                            else dtTStemp = DT.Clone();
                            dtTStemp.ImportRow(DT.Rows[0]);
                            for (int intCnt = (DT.Rows.Count - 100); intCnt < DT.Rows.Count; intCnt++)
                                dtTStemp.ImportRow(DT.Rows[intCnt]);
                            DT.Clear();
                            for (int intCnt = 0; intCnt < dtTStemp.Rows.Count; intCnt++)
                                DT.ImportRow(dtTStemp.Rows[intCnt]);
                            DrTS = DT.Rows[DT.Rows.Count - 1];
                        }
                    }
                }
            }
            #endregion

            #region Delegate

            // Tick listeners fire when the last volume is within 10 of the quote's cumulative
            // volume, for Nat 1 ticks from 13:43, or when the first SeqNo is a multiple of 100; a
            // null entry is removed.
            if (DrTS != null)
            {
                if (DrQuote == null) DrQuote = Global.Ds.Tables["Quote"].Rows.Find(item.Sym.Sym);
                if ((DrQuote != null && Convert.ToInt32(DrQuote["CumVolume"]) > 0 && Convert.ToInt32(DrTS["Vol"]) + 10 >= Convert.ToInt32(DrQuote["CumVolume"])) ||
                    (item.Sym.Nat == 1 && ((DateTime)DrTS["Time"]).ToString("HHmm").CompareTo("1343") >= 0) ||
                    (item.TS[0].SeqNo % 100 == 0))
                {
                    if (dictGotTS_7405.ContainsKey(item.Sym.Sym))
                    {
                        if (dictGotTS_7405[item.Sym.Sym] == null)
                            dictGotTS_7405.Remove(item.Sym.Sym);
                        else
                            dictGotTS_7405[item.Sym.Sym](item.Sym.Sym);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Merges a tick into the symbol's one-minute bars. A tick in a new minute opens a bar at
        /// the minute floor of its TimeSpans, first dropping an empty seed that is the only row.
        /// Within the same minute size adds up, HighPrc and LowPrc widen, and Prc moves to the tick
        /// only when it is at least as far from the previous bar's Prc as the current one: previous
        /// 100, current 102, tick 101 keeps 102, tick 97 takes 97.
        /// </summary>
        public static void PushServerTSMin(DataRow Dr)
        {
            DataTable DtDrTSMin = Global.DsTS.Tables[Dr.Table.TableName + "Min"];

            #region Methon 3
            DataRow TSMRow = DtDrTSMin.Rows[DtDrTSMin.Rows.Count - 1];
            DateTime Time_Min = (DateTime)TSMRow["Time"];
            DateTime Time_TS = (DateTime)Dr["Time"];
            if (Time_Min.ToString("HHmm") != Time_TS.ToString("HHmm"))
            {
                if (DtDrTSMin.Rows.Count == 1 && (uint)DtDrTSMin.Rows[0]["Sz"] == 0 && (uint)DtDrTSMin.Rows[0]["Vol"] == 0)
                {
                    DtDrTSMin.Rows.Remove(TSMRow);
                }
                Time_TS = DateTime.FromOADate((double)Dr["TimeSpans"]);
                DateTime newDate = DateTime.ParseExact(Time_TS.ToString("yyyyMMddHHmm"), "yyyyMMddHHmm", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                TSMRow = DtDrTSMin.NewRow();
                TSMRow["Sz"] = Dr["Sz"];
                TSMRow["Prc"] = Dr["Prc"];
                TSMRow["HighPrc"] = Dr["Prc"];
                TSMRow["LowPrc"] = Dr["Prc"];
                TSMRow["Time"] = newDate;
                TSMRow["TimeSpans"] = newDate.ToOADate();
                DtDrTSMin.Rows.Add(TSMRow);
                DtDrTSMin.AcceptChanges();
            }
            else
            {
                TSMRow["Sz"] = Convert.ToUInt32(TSMRow["Sz"]) + Convert.ToUInt32(Dr["Sz"]);
                double DrPrc = Convert.ToDouble(Dr["Prc"]);
                double DrCurPrc = Convert.ToDouble(TSMRow["Prc"]);
                if (DrPrc > (double)TSMRow["HighPrc"])
                    TSMRow["HighPrc"] = DrPrc;
                if (DrPrc < (double)TSMRow["LowPrc"])
                    TSMRow["LowPrc"] = DrPrc;
                if (DrPrc != DrCurPrc && DtDrTSMin.Rows.Count >= 2)
                {
                    double LastPrc = Convert.ToDouble(DtDrTSMin.Rows[DtDrTSMin.Rows.Count - 2]["Prc"]);
                    if (Math.Abs(DrPrc - LastPrc) >= Math.Abs(DrCurPrc - LastPrc))
                    {
                        TSMRow["Prc"] = Dr["Prc"];
                    }
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// 走勢時間
        /// </summary>
        private static DateTime timeOpen = DateTime.ParseExact(DateTime.Today.ToString("yyyyMMdd") + "084500", "yyyyMMddHHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);

        public static void QuoteInterval(string strSymbol, double dataPrice, uint dataSz, DateTime dataTime)
        {
            string strTbName = strSymbol + "@5";

            if (Global.DsQuoteInterval.Tables[strTbName] == null)
            {
                DataTable dtTemp = new DataTable(strTbName);
                dtTemp.Columns.Add("Day", typeof(int));
                dtTemp.Columns.Add("Seq", typeof(int));
                dtTemp.Columns.Add("StartPrice", typeof(double));
                dtTemp.Columns.Add("HighPrice", typeof(double));
                dtTemp.Columns.Add("LowPrice", typeof(double));
                dtTemp.Columns.Add("EndPrice", typeof(double));
                dtTemp.Columns.Add("Time", typeof(DateTime));
                dtTemp.Columns.Add("CumQty", typeof(int));
                dtTemp.Columns.Add("CumAmount", typeof(double));
                dtTemp.PrimaryKey = new DataColumn[] { dtTemp.Columns["Day"], dtTemp.Columns["Seq"] };
                Global.DsQuoteInterval.Tables.Add(dtTemp);
            }

            if (Global.DsQuoteInterval.Tables[strTbName].Rows.Count == 0)
            {
                timeOpen = DateTime.ParseExact(dataTime.ToString("yyyyMMdd") + "084500", "yyyyMMddHHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            }

            int dataSeq = (int)Math.Floor(dataTime.Subtract(timeOpen).TotalMinutes / 5);
            if (dataSeq < 0) dataSeq = 0;
            var row = Global.DsQuoteInterval.Tables[strTbName].Rows.Find(new object[] { 0, dataSeq });

            if (row == null)
            {
                // A new bar opens with all four prices at the tick; CumAmount adds size times
                // price rounded to 2 decimals.
                Global.DsQuoteInterval.Tables[strTbName].Rows.Add(new object[] { 0, dataSeq, dataPrice, dataPrice, dataPrice, dataPrice, dataTime, dataSz, Math.Round(dataSz * dataPrice, 2) });
            }
            else
            {
                row["EndPrice"] = dataPrice;
                row["Time"] = dataTime;
                if (dataPrice > (double)row["HighPrice"])
                    row["HighPrice"] = dataPrice;
                else if (dataPrice < (double)row["LowPrice"])
                    row["LowPrice"] = dataPrice;
                row["CumQty"] = Convert.ToInt32(row["CumQty"]) + dataSz;
                row["CumAmount"] = Convert.ToDouble(row["CumAmount"]) + Math.Round(dataSz * dataPrice, 2);
            }
        }

        #region 海外委託成交回報

        /// <summary>
        /// Gate for foreign order reports, where true lets PushServerOrder go on. Non-foreign or
        /// IsSpeedy reports pass. A ProcStatus is stored and ends the report; otherwise type C goes
        /// to Confirm, 8 to Execution, 9 to CancelRejected, and other types are dropped. Besides
        /// the pass-through, only Execution can return true.
        /// </summary>
        private static bool ForeignLogic(YesClntOrd item)
        {
            if (!item.IsForeign || item.IsSpeedy) return true;
            if (hasProcStatus(item)) return false;
            switch (item.MsgType)
            {
                case "C":
                    return Confirm(item);
                case "8":
                    return Execution(item);
                case "9":
                    return CancelRejected(item);
                default:
                    return false;
            }
        }
        /// <summary>
        /// Gate for foreign fill reports. ExecTransType "1" undoes an earlier fill and ExecType D
        /// from External_Report adjusts an order; both are handled here and return false,
        /// everything else returns true.
        /// </summary>
        private static bool ForeignLogic(YesClntTrd item)
        {
            if (item.ExecTransType == "1")
            {
                string filter = "secondary_orderid='" + item.SecondaryOrderID + "'";
                DataRow[] drs = Global.OrderTable.Select(filter);
                if (drs.Length == 0) return false;
                DataRow row = drs[0];
                // trade_qty becomes the reported cumulative quantity. With fills left, the undone
                // fill's price times size comes off the total and the average is redone: 515 for 5
                // lots less 2 at 105 with CumQty 3 gives 305 and about 101.67.
                decimal total = (decimal)row["total_trade_price"];
                row["trade_qty"] = item.CumQty;
                if (item.CumQty == 0)
                {
                    row["status"] = "委託";
                    row["trade_price"] = 0;
                    row["adjust_lastprc"] = 0;
                    row["total_trade_price"] = 0;
                }
                else
                {
                    row["status"] = "部份成交";
                    double dblPrice = 0;
                    switch (item.PrcUnit)
                    {
                        case 1:
                        case 10:
                            dblPrice = item.Prc; break;
                        case 11:
                            dblPrice = item.Prc / 10.0; break;
                        case 12:
                            dblPrice = item.Prc / 100.0; break;
                        case 13:
                            dblPrice = item.Prc / 1000.0; break;
                        case 14:
                            dblPrice = item.Prc / 10000.0; break;
                        case 15:
                            dblPrice = item.Prc / 100000.0; break;
                        case 16:
                            dblPrice = item.Prc / 1000000.0; break;
                        case 17:
                            dblPrice = item.Prc / 10000000.0; break;
                        case 18:
                            dblPrice = item.Prc / 100000000.0; break;
                    }
                    row["total_trade_price"] = total - Convert.ToDecimal(dblPrice * item.Sz);
                    row["trade_price"] = (decimal)row["total_trade_price"] / Convert.ToInt32(row["trade_qty"]);
                    row["adjust_lastprc"] = row["trade_price"];
                }
                row["order_date"] = Convert.ToDateTime(item.Time);
                Global.OrderTable.AcceptChanges();
                UpdateDataRowDesc(row);
                if (GotOrder_7205 != null) GotOrder_7205(row);

                #region 刪除原成交單
                // The original trade, found by match_no equal to ExecRefID, is removed from
                // TradeTable and the trade summary, and a detached copy with negative trade_qty is
                // passed to OIReport.NewTrade to back the position out. A missing trade stops
                // processing with a trace.
                drs = Global.TradeTable.Select("match_no='" + item.ExecRefID + "'");
                if (drs == null) { Logger.TraceLogFlush("刪除成交找不到1 match_no=" + item.ExecRefID); return false; }
                if (drs.Length == 0) { Logger.TraceLogFlush("刪除成交找不到2 match_no=" + item.ExecRefID); return false; }
                DataRow newRow = Global.TradeTable.NewRow();
                newRow.ItemArray = drs[0].ItemArray;
                newRow["trade_qty"] = -(Int16)newRow["trade_qty"];

                Global.TradeTable.Rows.Remove(drs[0]);
                Global.TradeTable.AcceptChanges();
                if (Global.DsTradeSum != null)
                {
                    drs = Global.DsTradeSum.Tables["Trade"].Select("match_no='" + item.ExecRefID + "'");
                    if (drs == null) { Logger.TraceLogFlush("刪除成交找不到3 match_no=" + item.ExecRefID); return false; }
                    if (drs.Length == 0) { Logger.TraceLogFlush("刪除成交找不到4 match_no=" + item.ExecRefID); return false; }
                    Global.DsTradeSum.Tables["Trade"].Rows.Remove(drs[0]);
                    Global.DsTradeSum.Tables["Trade"].AcceptChanges();
                }
                #endregion
                OIReport.NewTrade(newRow);
                return false;
            }
            else if (item.ExecType == "D" && item.ClientID == "External_Report")
            {
                // Orders found by secondary_orderid are adjusted through ArtificialOrder.
                string filter = "secondary_orderid='" + item.SecondaryOrderID + "'";
                DataRow[] drs = Global.OrderTable.Select(filter);
                if (drs.Length == 0) return false;
                double dblPrice = 0;
                switch (item.PrcUnit)
                {
                    case 1:
                    case 10:
                        dblPrice = item.Prc; break;
                    case 11:
                        dblPrice = item.Prc / 10.0; break;
                    case 12:
                        dblPrice = item.Prc / 100.0; break;
                    case 13:
                        dblPrice = item.Prc / 1000.0; break;
                    case 14:
                        dblPrice = item.Prc / 10000.0; break;
                    case 15:
                        dblPrice = item.Prc / 100000.0; break;
                    case 16:
                        dblPrice = item.Prc / 1000000.0; break;
                    case 17:
                        dblPrice = item.Prc / 10000000.0; break;
                    case 18:
                        dblPrice = item.Prc / 100000000.0; break;
                }
                ArtificialOrder(item.OrdQty, item.AftQty, dblPrice, item.AdjustPrc, item.Time, drs[0]);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A non-empty ProcStatus is written to the matching order and consumes the report; without
        /// a matching order it is not consumed.
        /// </summary>
        private static bool hasProcStatus(YesClntOrd item)
        {
            if (item.ProcStatus == "") return false;
            DataRow row = SelectOrder(item);
            if (row == null) return false;
            row["proc_status"] = item.ProcStatus;
            row["secondary_orderid"] = item.SecondaryOrderID;
            row.AcceptChanges();
            if (Global.DsOrderSum != null)
            {
                DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], row);
            }
            return true;
        }

        /// <summary>
        /// Confirm reports match on network id plus the temporary order number; all others on
        /// secondary_orderid.
        /// </summary>
        private static DataRow SelectOrder(YesClntOrd item)
        {
            string filter = "";
            if (item.MsgType == "C")
            {
                filter = "network_id = '" + item.ClOrdID + "' AND order_no='" + lib.GetTempOrderNo(item.ClOrdID, item.IsForeign) + "'";
            }
            else
            {
                filter = "secondary_orderid='" + item.SecondaryOrderID + "'";
            }
            DataRow[] drs = Global.OrderTable.Select(filter);
            CheckAccessLostOrder(item, ref drs);
            if (drs.Length == 0) return null;
            return drs[0];
        }

        /// <summary>
        /// Execution reports that miss by secondary_orderid fall back to the temporary row with no
        /// exchange yet, and its summary entry is deleted so UpdateRowData writes it again.
        /// </summary>
        private static void CheckAccessLostOrder(YesClntOrd item, ref DataRow[] drs)
        {
            if (Global.DsOrderSum == null) return;
            if (drs.Length == 0 && item.MsgType == "8")
            {
                drs = Global.OrderTable.Select("network_id = '" + item.ClOrdID + "' AND order_no='" + lib.GetTempOrderNo(item.ClOrdID, item.IsForeign) + "' AND exchange is null ");
                if (drs.Length > 0)
                {
                    DataRow[] drsSum = Global.DsOrderSum.Tables[0].Select("network_id='" + item.ClOrdID + "' AND order_no='" + lib.GetTempOrderNo(item.ClOrdID, item.IsForeign) + "'");
                    if (drsSum.Length > 0)
                    {
                        drsSum[0].Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Marks the row 等待委託, which UpdateDataRowDesc leaves untouched, stores the secondary id
        /// and replaces the summary entry.
        /// </summary>
        private static bool Confirm(YesClntOrd item)
        {
            DataRow row = SelectOrder(item);
            if (row == null) return false;
            row["status"] = "等待委託";
            row["secondary_orderid"] = item.SecondaryOrderID;
            row.AcceptChanges();
            if (Global.DsOrderSum != null)
            {
                DataRow[] drs = Global.DsOrderSum.Tables[0].Select("network_id='" + item.ClOrdID + "' AND order_no='" + lib.GetTempOrderNo(item.ClOrdID, item.IsForeign) + "'");
                if (drs.Length > 0) { drs[0].Delete(); }
                DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], row);
            }
            return false;
        }

        /// <summary>
        /// Handles foreign execution reports by OrdStatus. "0" finds or creates the order and
        /// either applies an adjustment (ExecType D) or fills in the accepted order; "4" with no
        /// OrdId and "8" store the reject reason as status; "5" is ignored. "0" without D, "4" with
        /// an OrdId and unlisted statuses return true and continue in PushServerOrder.
        /// </summary>
        private static bool Execution(YesClntOrd item)
        {
            DataRow row = null;
            switch (item.OrdStatus)
            {
                case "0":
                    row = GetForeignOrder(item);
                    if (item.ExecType == "D")
                    {
                        double dblPrice = 0;
                        switch (item.PrcUnit)
                        {
                            case 1:
                            case 10:
                                dblPrice = item.Prc; break;
                            case 11:
                                dblPrice = item.Prc / 10.0; break;
                            case 12:
                                dblPrice = item.Prc / 100.0; break;
                            case 13:
                                dblPrice = item.Prc / 1000.0; break;
                            case 14:
                                dblPrice = item.Prc / 10000.0; break;
                            case 15:
                                dblPrice = item.Prc / 100000.0; break;
                            case 16:
                                dblPrice = item.Prc / 1000000.0; break;
                            case 17:
                                dblPrice = item.Prc / 10000000.0; break;
                            case 18:
                                dblPrice = item.Prc / 100000000.0; break;
                        }
                        ArtificialOrder(item.OrdQty, item.AftQty, dblPrice, item.AdjustPrc, item.Time, row);
                        return false;
                    }
                    else
                    {
                        if (row["batch_no"].ToString() == "0")
                        {
                            // The batch number comes from GroupID, and the local batch sequence is
                            // raised to at least that value.
                            ushort batch_no = lib.ConvertSafe<UInt16>(item.GroupID);
                            row["batch_no"] = batch_no;
                            if (Global.batch_no_seq < batch_no) Global.batch_no_seq = batch_no;
                        }

                        row["adjust_prc"] = item.AdjustPrc;
                        row["adjust_stopprc"] = item.AdjustStopPx;
                        row["adjust_lastprc"] = item.AdjustLastPrc;
                        row["exchange"] = item.Exchange;
                        row["stop_price"] = item.StopPx;
                        row["order_no"] = item.OrdId;
                        row["is_foreign"] = true;
                        row["status"] = "委託";
                        row["proc_status"] = "";
                        row["order_no"] = item.OrdId;
                        row["secondary_orderid"] = item.SecondaryOrderID;
                        if (item.Time != "") row["order_date"] = Convert.ToDateTime(item.Time);
                        Global.OrderTable.AcceptChanges();
                        UpdateDataRowDesc(row);
                    }
                    break;
                case "4":
                    if (item.OrdId != null) break;
                    row = SelectOrder(item);
                    if (row == null) return false;
                    row["status"] = item.OrdRejReason;
                    row.AcceptChanges();
                    UpdateDataRowDesc(row);
                    if (Global.DsOrderSum != null)
                        DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], row);
                    return false;
                case "5":
                    return false;
                case "8":
                    row = SelectOrder(item);
                    if (row == null) return false;
                    row["adjust_prc"] = item.AdjustPrc;
                    row["adjust_stopprc"] = item.AdjustStopPx;
                    row["adjust_lastprc"] = item.AdjustLastPrc;
                    if (item.Time != "") row["order_date"] = Convert.ToDateTime(item.Time);
                    row["secondary_orderid"] = item.SecondaryOrderID;
                    row["status"] = item.OrdRejReason;
                    row.AcceptChanges();
                    UpdateDataRowDesc(row);
                    if (Global.DsOrderSum != null)
                        DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], row);
                    lib.ShowErrorBox(new object[] { "委託失敗 " + item.OrdRejReason.Trim() });
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Applies an adjustment to an order: a detached copy keeps the old values, then the row
        /// gets orig OrdQty, traded OrdQty - AftQty (5 and 2 give 3), the new price, adjust text
        /// and time. Listeners get the updated row first, then the old copy.
        /// </summary>
        private static void ArtificialOrder(int OrdQty, int AftQty, double Prc, string AdjustPrc, string Time, DataRow dr)
        {
            DataRow row = Global.OrderTable.NewRow();
            row.ItemArray = dr.ItemArray;
            dr["orig_qty"] = OrdQty;
            dr["trade_qty"] = OrdQty - AftQty;
            dr["price"] = Prc;
            dr["adjust_prc"] = AdjustPrc;
            dr["order_date"] = Convert.ToDateTime(Time);
            Global.OrderTable.AcceptChanges();
            ThreadCallBack.UpdateDataRowDesc(dr);
            if (GotOrder_7205 != null)
            {
                GotOrder_7205(dr);
                GotOrder_7205(row);
            }
        }

        /// <summary>
        /// Shows why a foreign cancel was refused. Statuses 2, 4, 3, 8 and C also write the reason
        /// into status; NR and U8 keep it in proc_status, which every other status clears.
        /// </summary>
        private static bool CancelRejected(YesClntOrd item)
        {
            #region 刪除被拒絕
            string rtnStatus = "";
            string ProcStatus = "";
            switch (item.OrdStatus)
            {
                case "0":
                case "7":
                case "9":
                case "1":
                    lib.ShowCancelFailBox("刪單被拒絕 " + item.OrdRejReason);
                    break;
                case "2":
                    lib.ShowCancelFailBox("刪單被拒絕，已全部成交 " + item.OrdRejReason);
                    rtnStatus = "已全部成交 " + item.OrdRejReason;
                    break;
                case "4":
                    lib.ShowCancelFailBox("刪單被拒絕 委託單已失效 " + item.OrdRejReason);
                    rtnStatus = "委託單已失效" + item.OrdRejReason;
                    break;
                case "A":
                    lib.ShowCancelFailBox("刪單被拒絕 交易所正在處理中 " + item.OrdRejReason);
                    break;
                case "6":
                    lib.ShowCancelFailBox("刪單被拒絕 交易所正在刪單中 " + item.OrdRejReason);
                    break;
                case "3":
                case "8":
                case "C":
                    lib.ShowCancelFailBox("刪單被拒絕 " + item.OrdRejReason + " (OrdStatus:" + item.OrdStatus + ")");
                    rtnStatus = item.OrdRejReason;
                    break;
                case "NR":
                    lib.ShowCancelFailBox(item.Text);
                    ProcStatus = item.OrdRejReason;
                    break;
                case "U8":
                    lib.ShowCancelFailBox("刪單被拒絕 " + item.OrdRejReason);
                    ProcStatus = item.OrdRejReason;
                    break;
            }
            #endregion
            DataRow row = SelectOrder(item);
            if (row == null) return false;
            #region 資料更新
            if (item.Time != "") row["order_date"] = Convert.ToDateTime(item.Time);
            row["secondary_orderid"] = item.SecondaryOrderID;
            row["proc_status"] = ProcStatus;
            if (rtnStatus != "") row["status"] = rtnStatus;

            row.AcceptChanges();
            UpdateDataRowDesc(row);
            if (Global.DsOrderSum != null)
            {
                DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], row);
            }
            #endregion
            return false;
        }

        /// <summary>
        /// Returns the order for a foreign report, or builds one from the report with zeroed
        /// quantities and all actions offered. Rows.Add(ItemArray) adds a new row holding the local
        /// row's values and returns it; the local row itself stays detached.
        /// </summary>
        private static DataRow GetForeignOrder(YesClntOrd item)
        {
            DataRow row = SelectOrder(item);
            if (row != null) return row;

            row = Global.OrderTable.NewRow();
            row["network_id"] = item.ClOrdID;
            row["order_no"] = item.OrdId;
            if (item.Time != "") row["order_date"] = Convert.ToDateTime(item.Time);
            row["status"] = "";
            row["batch_no"] = 0;
            row["acno"] = item.BrnAcct.Acct;
            row["comm_type"] = "F";
            row["offset"] = System.DBNull.Value;
            row["comm_id"] = item.Commodity;
            row["comm_id_month"] = item.CommodityMaturityMonthYear;
            row["cp"] = 'F';
            row["Sym"] = item.Sym;
            if (item.Side == 49) row["bs"] = "B";
            else if (item.Side == 50) row["bs"] = "S";
            else row["bs"] = " ";
            if (item.OrdType == 49) row["price"] = System.DBNull.Value;
            else
            {
                switch (item.PrcUnit)
                {
                    case 1:
                    case 10:
                        row["price"] = item.Prc; break;
                    case 11:
                        row["price"] = item.Prc / 10.0; break;
                    case 12:
                        row["price"] = item.Prc / 100.0; break;
                    case 13:
                        row["price"] = item.Prc / 1000.0; break;
                    case 14:
                        row["price"] = item.Prc / 10000.0; break;
                    case 15:
                        row["price"] = item.Prc / 100000.0; break;
                    case 16:
                        row["price"] = item.Prc / 1000000.0; break;
                    case 17:
                        row["price"] = item.Prc / 10000000.0; break;
                    case 18:
                        row["price"] = item.Prc / 100000000.0; break;
                }
            }
            row["orig_qty"] = item.AftQty;
            row["change_qty"] = 0;
            row["trade_qty"] = 0;
            row["price2"] = 0;
            row["orig_qty2"] = 0;
            row["change_qty2"] = 0;
            row["trade_qty2"] = 0;
            row["IsFill"] = false;
            row["comm_full_name"] = item.Sym;
            row["不刪"] = false;
            row["刪"] = "刪";
            row["追"] = "追";
            row["改"] = "改";
            row["減"] = "減";
            row["IncreasePrice"] = 0;
            row["Remark"] = false;
            row["total_trade_price"] = 0;
            row["total_trade_price2"] = 0;

            Global.DsAccount.Tables["Account"].Select("Account='" + item.BrnAcct.Acct + "'");
            row["sales_id"] = item.SalesId;
            row["is_foreign"] = true;
            row["secondary_orderid"] = item.SecondaryOrderID;
            return Global.OrderTable.Rows.Add(row.ItemArray);
        }
        #endregion
        /// <summary>
        /// Quote handlers per symbol, keyed by the symbol after any "F" prefix and filled by
        /// DelegateQuote.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, Global.EventHandlerArg1> dictGotQuote_7205 = new System.Collections.Generic.Dictionary<string, Global.EventHandlerArg1>();
        /// <summary>
        /// Depth handlers per symbol, filled by DelegateBidAsk and called from PushServerBestOrder.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, Global.EventHandlerArg1> dictGotBestBidAsk_7205 = new System.Collections.Generic.Dictionary<string, Global.EventHandlerArg1>();
        /// <summary>
        /// Tick handlers per symbol, called from PushServerTS; a null value is removed when met.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, Global.EventHandlerArg1> dictGotTS_7405 = new System.Collections.Generic.Dictionary<string, Global.EventHandlerArg1>();
        internal static Boolean Is0160566TsCallGotQuote_7205 = true;
    }

    #endregion
}
