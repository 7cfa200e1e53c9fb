/*
 * Keeps the open-position rows in Global.OIReport and the per-account summary rows in
 * Global.DsOIReportSum up to date from fills and live quotes. NewTrade applies one fill to its
 * position row, whether it opens, adds to, reverses or closes it, and matches closed lots
 * first-in-first-out against earlier trades. It then works out tax, fee, averages and realized
 * amounts, raises the two static events and calls UpdateRow. UpdateRow prices the row from the
 * futures or option quote tables, sets profit, market value and margin, then calls UpdateSum.
 * UpdateSum totals every row of one account/trader into its summary row, derives usable margin,
 * account value and risk rate, may switch off ordering flags, and refills total row 0. All state
 * is static and shared through Global tables, so these methods assume one caller at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TClient;

namespace BRIVATIX
{
    public class OIReport
    {
        /// <summary>
        /// Symbols already passed to mm別的平台來的成交單註冊報價. A symbol is added before its subscription is
        /// tried, and nothing in this class removes entries, so each symbol is registered at most
        /// once per process even when registration fails.
        /// </summary>
        private static List<string> otherMFSymbol = new List<string>();

        /// <summary>
        /// Raised near the end of NewTrade with the position's Symbol, only when a handler is
        /// attached. It fires before the final UpdateRow call, so handlers see averages and cost
        /// already updated but price and profit not yet refreshed.
        /// </summary>
        public static event Global.EventHandlerArg1 GotOIReport_7205;
        /// <summary>
        /// Raised right after GotOIReport_7205 with the fill's DataRow, at the same point in
        /// NewTrade.
        /// </summary>
        public static event Global.EventHandlerArg2 GotTrade_7205;

        /// <summary>
        /// Refreshes one position row from quotes. The third character of Symbol being 'F', or CP
        /// being "F", selects the futures path, which prices from the parent quote row; anything
        /// else takes the options path, which looks up Global.DsOptionQuote. IsUpdateTrade is true
        /// when called from NewTrade: it forces work on rows with zero lots and forces margin to be
        /// recomputed. A row with no quote row, or with a null Com, returns before UpdateSum runs,
        /// so summary totals keep their old values.
        /// </summary>
        public static void UpdateRow(DataRow DrOIReport, bool IsUpdateTrade)
        {
            // A trader key of "Legal" disables all position arithmetic. UpdateSum has the same
            // guard.
            if (Global.Trader.Key == "Legal")
                return;
            try
            {
                // Reading ItemArray throws for a row whose values can't be read, such as a deleted
                // row. The catch then leaves the method, so no later line writes to such a row.
                object object1 = DrOIReport.ItemArray.IsReadOnly;
            }
            catch
            {
                return;
            }
            double dCommissionPoint;
            // +1 for a buy row and -1 for any other BS value. Multiplying by it makes a price rise
            // a gain on long rows and a loss on short rows.
            int nBSFactor = DrOIReport["BS"].ToString().Equals("B") ? 1 : -1;

            // Substring(2, 1) needs a Symbol of at least three characters, or it throws. A CP of
            // "F" also routes a row to the futures path whatever its symbol looks like.
            if (((string)DrOIReport["Symbol"]).Substring(2, 1) == "F" || (string)DrOIReport["CP"] == "F")
            {
                // Futures
                DataRow drFut = DrOIReport.GetParentRow(DrOIReport.Table.ParentRelations[0]);

                // The parent row comes from the table's first parent relation, which is taken to
                // be the futures quote row. When no quote row is linked yet, the else branch asks
                // for quotes and leaves the row unchanged.
                if (drFut != null)
                {
                    // Uses the last price when positive and otherwise the reference price. A
                    // contract that hasn't traded today therefore still gets a price, so profit
                    // and market value can be computed.
                    DrOIReport["Price"] = (double)drFut["Price"] > 0 ? drFut["Price"] : drFut["ReferencePrice"];

                    // The reference and limit prices are copied only when the reference is missing
                    // or has changed. Ticks that move only the last price leave these three
                    // columns untouched.
                    if (DrOIReport["ReferencePrice"] == DBNull.Value || (double)DrOIReport["ReferencePrice"] != (double)drFut["ReferencePrice"])
                    {
                        DrOIReport["ReferencePrice"] = drFut["ReferencePrice"];
                        DrOIReport["TopmostPrice"] = drFut["TopmostPrice"];
                        DrOIReport["ButtommostPrice"] = drFut["ButtommostPrice"];
                    }
                }
                else
                {
                    // Subscribes to quotes for a symbol whose quote row doesn't exist yet, for
                    // example a fill made on another platform. Returning here skips profit, margin
                    // and UpdateSum until a later call finds the quote row.
                    mm別的平台來的成交單註冊報價(DrOIReport["Symbol"].ToString());
                    return;
                }

                // On a plain quote tick a flat row needs no recalculation. After a trade it still
                // runs, so values can be zeroed or margin released.
                if (!IsUpdateTrade && (int)DrOIReport["Lots"] == 0)
                    return;

                // Without a commodity id neither the profit rules nor the margin lookup can run,
                // so the row is left as it is.
                if (DrOIReport["Com"] == DBNull.Value)
                    return;

                int iLots = Convert.ToInt32(DrOIReport["Lots"]);
                double dSymbolPrice = Convert.ToDouble(DrOIReport["Price"]);
                double dAVGPrice = Convert.ToDouble(DrOIReport["AVGPrice"]);
                // stock_amt holds the point value set by NewTrade from Formula.getComPointValue.
                // It turns a price difference into money.
                dCommissionPoint = Convert.ToDouble(DrOIReport["stock_amt"]);

                string commId_ = (string)DrOIReport["Com"];

                // Profit, market value and return are computed only with a positive price and
                // non-zero lots. Otherwise the else branch zeroes every display column, so a
                // closed position shows no stale numbers.
                if ((double)DrOIReport["Price"] > 0 && (int)DrOIReport["Lots"] != 0)
                {
                    // Foreign contracts compute EuroProfit in the contract currency first and
                    // convert afterwards. Domestic contracts write Profit directly.
                    if (lib.ConvertSafe<bool>(DrOIReport["is_foreign"]))
                    {
                        switch (commId_)
                        {
                            case "US":
                            case "UB":
                            case "TY":
                            case "UN":
                            case "FV":
                            case "TU":
                                // Prices of these contracts put a count of 32nds after the decimal
                                // point, so the whole-number difference counts 32 ticks per point
                                // and the fractional digits count single ticks. Example: price
                                // 112.24 against average 111.30 gives (112 - 111) × 32 = 32 plus
                                // (0.24 - 0.30) × 100 = -6, so 26 ticks.
                                double dMainIntegerTmp = (Math.Floor(dSymbolPrice) - Math.Floor(dAVGPrice)) * 32.0;
                                double dFractionTmp = (dSymbolPrice - Math.Floor(dSymbolPrice) - (dAVGPrice - Math.Floor(dAVGPrice))) * 100.00;
                                // The tick count is multiplied by lots and the point value,
                                // rounded to cents and signed by side. Continuing the example, 26
                                // ticks × 2 lots × point value 31.25 gives 1625 on a long row.
                                DrOIReport["EuroProfit"] = (nBSFactor * Math.Round((dMainIntegerTmp + dFractionTmp) / 1.00 * Convert.ToDouble(DrOIReport["Lots"]) * dCommissionPoint, 2));
                                break;
                            case "AD":
                            case "BP":
                            case "CD":
                            case "EC":
                            case "ECM":
                            case "HG":
                            case "HO":
                            case "SF":  // 外匯均以Round(Price-AvgPrice, 0) 計算
                                // Only the average is rounded, the price is used as is. Example:
                                // price 7010 against average 7004.6 rounds the average to 7005, so
                                // a long lot gains 5 × lots × point value.
                                DrOIReport["EuroProfit"] = (nBSFactor * Math.Round((dSymbolPrice - Math.Round(dAVGPrice, 0)) * Convert.ToDouble(DrOIReport["Lots"]) * dCommissionPoint, 2));
                                break;
                            default: 
                                // Every other foreign contract uses the plain difference: (price -
                                // average) × lots × point value, rounded to cents and signed. For
                                // example, (4510.5 - 4500) × 1 × 50 = 525.
                                DrOIReport["EuroProfit"] = (nBSFactor * Math.Round((dSymbolPrice - dAVGPrice) * Convert.ToDouble(DrOIReport["Lots"]) * dCommissionPoint, 2));
                                break;
                        }
                        
                        // With IsUseOriginalCurrency set, Profit stays in the contract currency.
                        // Otherwise Formula.getEuroProfit derives it from the row, so the summary
                        // adds foreign and domestic profit on one basis.
                        DrOIReport["Profit"] = (Global.PersonalSetting.IsUseOriginalCurrency == true) ? DrOIReport["EuroProfit"] : Formula.getEuroProfit(DrOIReport);

                        //外幣要轉回台幣
                        double exchangeRate_;

                        if (Global.PersonalSetting.IsUseOriginalCurrency == true)
                        {
                            // euro_float_margin is the realized close amount NewTrade stores. It
                            // is copied unchanged when the original-currency display is on.
                            DrOIReport["float_margin"] = Convert.ToDouble(DrOIReport["euro_float_margin"]);
                        }
                        else
                        {
                            // The rate is looked up by commodity id, so each foreign contract
                            // converts at its own currency's rate.
                            exchangeRate_ = Formula.getExchangeRate(DrOIReport["Com"].ToString()); //查各商品匯率
                            DrOIReport["float_margin"] = Convert.ToDouble(DrOIReport["euro_float_margin"]) * exchangeRate_;
                        }
                    }
                    else
                    {
                        // A domestic commodity id ending in F or in 1 to 4, other than FITF, is
                        // handled as a single-stock future. GetFee uses the same test to choose
                        // its fee category.
                        if (commId_ != "FITF" && (commId_.EndsWith("F") || commId_.EndsWith("1") || commId_.EndsWith("2") || commId_.EndsWith("3") || commId_.EndsWith("4")))
                        {
                            //-----------------------個股-----------------------
                            double dGrossProfit = 0;
                            double sumLots_Old = 0;
                            double sumEnd_Lots = 0;
                            double dividend = 0;


                            // avg_stock_amt is the point value that applies to the old cost. When
                            // it is zero, the current point value is used for both sides of the
                            // profit formula.
                            double avgStockAmt = Convert.ToDouble(DrOIReport["avg_stock_amt"]);

                            if (avgStockAmt == 0)
                            {
                                avgStockAmt = dCommissionPoint;
                            }

                            // Signed prior-day position relative to this row: positive when
                            // LotsOld's sign agrees with the side (positive for B, negative for
                            // S), negative when it disagrees. NewTrade negates LotsOld whenever it
                            // flips the row's side, which keeps this sign meaningful.
                            sumLots_Old = nBSFactor * Convert.ToDouble(DrOIReport["LotsOld"]);
                            // Ids ending in 1 to 4 follow the branch the existing comment marks as
                            // 除權除息. Old and new lots are costed separately there, and a pro-rated
                            // dividend is added.
                            if (commId_.EndsWith("1") || commId_.EndsWith("2") || commId_.EndsWith("3") || commId_.EndsWith("4"))
                            {
                                // 除權除息
                                if (sumLots_Old > 0)
                                    sumEnd_Lots = sumLots_Old - Convert.ToDouble(DrOIReport["SellLotsNew"]);
                                else if (sumLots_Old < 0)
                                    sumEnd_Lots = Math.Abs(sumLots_Old) - Convert.ToDouble(DrOIReport["BuyLotsNew"]);

                                // When no old lot has been closed by today's opposite trades, the
                                // whole sum_dividend applies. Example: 10 old lots with 0 closed
                                // leaves 10, equal to |sumLots_Old|.
                                if (sumEnd_Lots == Math.Abs(sumLots_Old))
                                    dividend = Convert.ToDouble(DrOIReport["sum_dividend"]); 

                                // Closing more than the old position can't leave negative lots.
                                // Clamping to zero sends the calculation to the no-old-lots
                                // formula below.
                                if (sumEnd_Lots < 0)
                                    sumEnd_Lots = 0;
                                // The dividend is pro-rated by the share of old lots still held.
                                // Example: 10 old lots, 4 sold today, leaves 6, so 0.6 ×
                                // sum_dividend. With nothing closed the ratio is 1, the same as
                                // the line above.
                                if (sumEnd_Lots > 0)
                                    dividend = Convert.ToDouble(DrOIReport["sum_dividend"]) * (sumEnd_Lots / Math.Abs(sumLots_Old));

                                // AVGPrice3 is the average of today's still-open trades set by
                                // NewTrade. AVGPriceOld is the cost of the carried-over position.
                                double AVGPrice3 = Convert.ToDouble(DrOIReport["AVGPrice3"]);
                                double LotsNew = Convert.ToDouble(DrOIReport["LotsNew"]);

                                double AVGPrice2 = Convert.ToDouble(DrOIReport["AVGPriceOld"]);
                                double stock_amt = Convert.ToDouble(DrOIReport["stock_amt"]);

                                // This only changes the local LotsNew. When the row holds more
                                // lots than today's net new lots, the remainder over the surviving
                                // old lots is counted as new.
                                if (Math.Abs(Convert.ToDouble(DrOIReport["Lots"])) > Math.Abs(LotsNew))
                                    LotsNew = Math.Abs(Convert.ToDouble(DrOIReport["Lots"])) - Math.Abs(sumEnd_Lots);

                                // No old lots survive, so the whole position is costed at AVGPrice
                                // and no dividend is added. Rounding is to whole currency units.
                                if (sumEnd_Lots <= 0)
                                {
                                    dGrossProfit = nBSFactor * Math.Round(dSymbolPrice * Math.Abs(Convert.ToDouble(DrOIReport["Lots"])) * stock_amt
                                            - dAVGPrice * Math.Abs(Convert.ToDouble(DrOIReport["Lots"])) * avgStockAmt, 0);
                                }
                                else
                                {
                                    // The position mixes both parts. Today's lots cost AVGPrice3
                                    // at stock_amt, and the old remainder costs AVGPriceOld at
                                    // avgStockAmt. Example: 10 lots held, 6 old left and
                                    // BuyLotsNew 4 on a long row give cost AVGPrice3 × 4 ×
                                    // stock_amt + AVGPriceOld × 6 × avgStockAmt.
                                    if (Math.Abs(Convert.ToDouble(DrOIReport["Lots"])) > Math.Abs(sumEnd_Lots))
                                    {
                                        if (sumLots_Old > 0)
                                            LotsNew = Convert.ToDouble(DrOIReport["BuyLotsNew"]);
                                        else if (sumLots_Old < 0)
                                            LotsNew = Convert.ToDouble(DrOIReport["SellLotsNew"]);
                                        dGrossProfit = nBSFactor * Math.Round(dSymbolPrice * stock_amt * Math.Abs(Convert.ToDouble(DrOIReport["Lots"]))
                                            - (AVGPrice3 * Math.Abs(LotsNew) * stock_amt + AVGPrice2 * Math.Abs(sumEnd_Lots) * avgStockAmt), 0) + dividend;
                                    }
                                    else
                                    {
                                        // Every lot held is an old lot, so only AVGPriceOld
                                        // applies, to the remaining old lots, and the pro-rated
                                        // dividend is added after rounding.
                                        dGrossProfit = nBSFactor * Math.Round(dSymbolPrice * Math.Abs(Convert.ToDouble(DrOIReport["Lots"])) * stock_amt
                                            - AVGPrice2 * Math.Abs(sumEnd_Lots) * avgStockAmt, 0) + dividend;
                                    }
                                }
                            }
                            else
                            {
                                // 不除權除息
                                if (sumLots_Old > 0)
                                    sumEnd_Lots = sumLots_Old - Convert.ToDouble(DrOIReport["SellLotsNew"]);
                                else if (sumLots_Old < 0)
                                    sumEnd_Lots = Math.Abs(sumLots_Old) - Convert.ToDouble(DrOIReport["BuyLotsNew"]);

                                // Same dividend rule as the ex-rights branch. Here a negative
                                // remainder isn't clamped, so it never triggers the pro-rating,
                                // and the dividend stays zero unless nothing was closed.
                                if (sumEnd_Lots == Math.Abs(sumLots_Old))
                                    dividend = Convert.ToDouble(DrOIReport["sum_dividend"]); 
                                
                                if (sumEnd_Lots > 0)
                                    dividend = Convert.ToDouble(DrOIReport["sum_dividend"]) * (sumEnd_Lots / Math.Abs(sumLots_Old));

                                // Uses signed Lots rather than absolute lots, and the current
                                // point value against avgStockAmt. The dividend is added after
                                // rounding to whole units.
                                dGrossProfit = nBSFactor * Math.Round(dSymbolPrice * dCommissionPoint * Convert.ToDouble(DrOIReport["Lots"])
                                        - dAVGPrice * avgStockAmt * Convert.ToDouble(DrOIReport["Lots"]), 0) + dividend;
                            }
                            // Single-stock futures report profit in the local currency only;
                            // EuroProfit isn't touched in this branch.
                            DrOIReport["Profit"] = dGrossProfit;
                        }
                        else if (commId_ == "FIRH" ||
                                 commId_ == "FIRT")
                        {
                            // These two ids get a contract-currency EuroProfit rounded to cents,
                            // like foreign contracts.
                            DrOIReport["EuroProfit"] = (nBSFactor * Math.Round((dSymbolPrice - dAVGPrice) * Convert.ToDouble(DrOIReport["Lots"]) * dCommissionPoint, 2));
                            // Conversion uses the "CNA" entry of Global.ExchangeRate, not
                            // Formula.getExchangeRate.
                            DrOIReport["Profit"] = (Convert.ToDouble(DrOIReport["EuroProfit"])) * Global.ExchangeRate["CNA"];
                        }
                        else
                        {
                            // All remaining domestic futures: (price - average) × lots × point
                            // value, rounded to whole units and signed. Example: (17050 - 17000) ×
                            // 2 × 200 = 20000 on a long row.
                            DrOIReport["Profit"] = (nBSFactor * Math.Round((dSymbolPrice - dAVGPrice) * Convert.ToDouble(DrOIReport["Lots"]) * dCommissionPoint, 0));
                        }
                    }

                    // 市值 is price × signed lots × point value, converted by the commodity's rate
                    // unless the original-currency display is on.
                    if (Global.PersonalSetting.IsUseOriginalCurrency == true)
                        DrOIReport["市值"] = dSymbolPrice * iLots * dCommissionPoint;
                    else
                    {
                        //計算匯率後並 換回台幣
                        double exchangeRate = Formula.getExchangeRate(DrOIReport["Com"].ToString());
                        // Example: price 4500 × 1 lot × point value 50 at rate 30 gives 6,750,000.
                        DrOIReport["市值"] = dSymbolPrice * iLots * dCommissionPoint * exchangeRate;
                    }


                    // Signed by side, so a price rise shows positive on long rows and negative on
                    // short rows.
                    DrOIReport["漲跌"] = nBSFactor * (dSymbolPrice - dAVGPrice);
                    // Return rate is (市值 - 成本) / 成本, signed by side. 成本 is written by NewTrade
                    // from AVGPrice, lots and the same rate rule.
                    DrOIReport["報酬率"] = nBSFactor * ((Convert.ToDouble(DrOIReport["市值"]) - Convert.ToDouble(DrOIReport["成本"])) / Convert.ToDouble(DrOIReport["成本"]));
                }
                else
                {
                    // Without a price or lots, every figure shown for the position resets to zero,
                    // including the estimated tax and fee NewTrade wrote.
                    DrOIReport["Profit"] = 0;
                    DrOIReport["EuroProfit"] = 0;
                    DrOIReport["成本"] = 0;
                    DrOIReport["市值"] = 0;
                    DrOIReport["漲跌"] = 0;
                    DrOIReport["報酬率"] = 0;

                    DrOIReport["交易稅"] = 0;
                    DrOIReport["手續費"] = 0;
                }

                // Futures have no theoretical price, so theoretical profit mirrors actual profit
                // and the summary can add TheoyProfit over all rows alike.
                DrOIReport["TheoyProfit"] = DrOIReport["Profit"];

                // Because && binds tighter than ||, margin is recomputed on every trade update, or
                // on a tick when lots are held but im is still zero. Other ticks keep the stored
                // margin.
                if (IsUpdateTrade || ((int)DrOIReport["Lots"] != 0) && (int)DrOIReport["im"] == 0)
                {
                    if ((int)DrOIReport["Lots"] != 0)
                    {
                        double _im = 0;
                        double _mm = 0;

                        // Formula.CalGage returns per-lot initial and maintenance margin through
                        // the ref arguments for this commodity, month, strike and price. A null CP
                        // is passed as 'F'.
                        Formula.CalGage(DrOIReport["Com"].ToString(),
                                        DrOIReport["Month"].ToString(),
                                        DrOIReport["StrikePrice"].ToString(),
                                        DrOIReport["CP"] != DBNull.Value ? Convert.ToChar(DrOIReport["CP"]) : 'F',
                                        Convert.ToDouble(DrOIReport["Price"]),
                                        ref _im,
                                        ref _mm);

                        // The packet is filled only so its Is個股期貨 and IsETF flags can classify the
                        // symbol.
                        TMessagePacket tmpack = new TMessagePacket();

                        tmpack.Symbol = DrOIReport["Symbol"].ToString();
                        // For these contracts the per-lot margin is divided by 1.07 and scaled by
                        // current price over reference price. Example: 10700 / 1.07 = 10000, and
                        // with reference 50 and price 55 that becomes 11000. A zero reference
                        // price skips this step.
                        if (tmpack.Is個股期貨 && !tmpack.IsETF && lib.GetQuotePrice<double>("參考價", tmpack.Symbol) != 0)
                        {
                            _im = _im / 1.07 / lib.GetQuotePrice<double>("參考價", tmpack.Symbol) * Convert.ToDouble(DrOIReport["Price"]);
                            _mm = _mm / 1.07 / lib.GetQuotePrice<double>("參考價", tmpack.Symbol) * Convert.ToDouble(DrOIReport["Price"]);
                        }

                        // Day-trade lots are charged the margin times the account's dm_rate
                        // percent, rounded up to a whole 1000; the other lots pay full margin.
                        // Example: _im 45500 at dm_rate 50 gives ceil(22.75) × 1000 = 23000, so 3
                        // lots with 1 day-trade lot cost 23000 + 2 × 45500 = 114000.
                        if ((int)DrOIReport["LotsDayTrade"] > 0)
                        {
                            // Looks up the account by (Account, Trader) first, then takes the
                            // first Account row matching the account alone. The fallback expects
                            // at least one such row.
                            DataRow tmpdr = Global.DsAccount.Tables["Account"].Rows.Find(new object[] { DrOIReport["Account"], DrOIReport["Trader"] });
                            if (tmpdr == null)
                                tmpdr = Global.DsAccount.Tables["Account"].Select("Account='" + DrOIReport["Account"].ToString() + "'")[0];
                            // dm_rate is read as a whole-number percentage, so 50 becomes 0.5.
                            double ratio = Convert.ToInt32(tmpdr["dm_rate"]) / 100.0;

                            DrOIReport["im"] = (int)DrOIReport["LotsDayTrade"] * Math.Ceiling(_im * ratio / 1000.0) * 1000 + ((int)DrOIReport["Lots"] - (int)DrOIReport["LotsDayTrade"]) * _im;
                            DrOIReport["mm"] = (int)DrOIReport["LotsDayTrade"] * Math.Ceiling(_mm * ratio / 1000.0) * 1000 + ((int)DrOIReport["Lots"] - (int)DrOIReport["LotsDayTrade"]) * _mm;
                        }
                        else
                        {
                            DrOIReport["im"] = (int)DrOIReport["Lots"] * _im;
                            DrOIReport["mm"] = (int)DrOIReport["Lots"] * _mm;
                        }
                    }
                    else
                        if ((int)DrOIReport["im"] != 0)
                        {
                            // Once the position is flat, margin is released, but only when
                            // something was recorded, to avoid writing zero over zero.
                            DrOIReport["im"] = 0;
                            DrOIReport["mm"] = 0;
                        }
                }
            }
            else
            {
                // dOptionPrice and dTheoyPrice stay zero unless the quote supplies positive
                // values. The checks below rely on that to skip profit updates.
                double dOptionPrice = 0;
                double dTheoyPrice = 0;

                // Options
                if (DrOIReport["Com"] == DBNull.Value)
                    return;

                // CP selects a column prefix in the option quote row: each side keeps its own
                // Price, ReferencePrice, TheoyPrice and margin columns named CP + "_...".
                string cp = (string)DrOIReport["CP"];
                // Option quotes are keyed by commodity, month and strike. One quote row serves
                // both calls and puts through the prefixed columns.
                DataRow drOption = Global.DsOptionQuote.Tables["OptionQuote"].Rows.Find(new object[] { DrOIReport["Com"],
                                                                                                    DrOIReport["Month"],
                                                                                                    DrOIReport["StrikePrice"] });

                if (drOption == null)
                {
                    // Same path as futures without a quote row: subscribe once and leave the row
                    // unchanged until quotes arrive.
                    mm別的平台來的成交單註冊報價(DrOIReport["Symbol"].ToString());
                    return;
                }

                // Last price when positive, otherwise the reference price, so untraded series
                // still get a price.
                dOptionPrice = (double)drOption[cp + "_Price"] > 0 ? (double)drOption[cp + "_Price"] : (double)drOption[cp + "_ReferencePrice"];
                DrOIReport["Price"] = dOptionPrice;



                //理論價
                if ((double)drOption[cp + "_TheoyPrice"] > 0)
                {
                    // Stored only when the quote carries a positive theoretical price; otherwise
                    // TheoyPrice keeps its earlier value.
                    dTheoyPrice = Convert.ToDouble(drOption[cp + "_TheoyPrice"]);
                    DrOIReport["TheoyPrice"] = dTheoyPrice;
                }


                // Copies reference and limit prices only when the reference is missing or has
                // changed, as on the futures path.
                if (DrOIReport["ReferencePrice"] == DBNull.Value || (double)DrOIReport["ReferencePrice"] != (double)drOption[cp + "_ReferencePrice"])
                {
                    DrOIReport["ReferencePrice"] = drOption[cp + "_ReferencePrice"];
                    DrOIReport["TopmostPrice"] = drOption[cp + "_TopmostPrice"];
                    DrOIReport["ButtommostPrice"] = drOption[cp + "_ButtommostPrice"];
                }


                // Flat option rows skip the profit and margin work on ticks, but still get it
                // after a trade.
                if (!IsUpdateTrade && (int)DrOIReport["Lots"] == 0)
                    return;
                // Point value set by NewTrade; it turns option price differences into money.
                dCommissionPoint = Convert.ToDouble(DrOIReport["stock_amt"]);
                // Profit is only overwritten when a positive option price is known. Example: long
                // 3 lots at average 120, price 150, point value 50 gives (150 - 120) × 3 × 50 =
                // 4500.
                if (dOptionPrice > 0)
                {
                    DrOIReport["Profit"] = nBSFactor * Math.Round((dOptionPrice - Convert.ToDouble(DrOIReport["AVGPrice"]))
                        * Convert.ToDouble(DrOIReport["Lots"]) * dCommissionPoint, 0);
                }
                // TheoyProfit uses the same formula with the theoretical price, and keeps its old
                // value when there is none.
                if (dTheoyPrice > 0)
                {
                    DrOIReport["TheoyProfit"] = nBSFactor * Math.Round((dTheoyPrice - Convert.ToDouble(DrOIReport["AVGPrice"]))
                        * Convert.ToDouble(DrOIReport["Lots"]) * dCommissionPoint, 0);
                }

                // 選擇權每單契約價值
                DrOIReport["opt_value"] = nBSFactor * dOptionPrice * Convert.ToDouble(DrOIReport["Lots"]) * dCommissionPoint;

                // 賣方保證金依商品規格
                if (DrOIReport["BS"].ToString() == "S" && Convert.ToInt32(DrOIReport["Lots"]) != 0)
                {
                    // Only sellers post option margin, taken per lot from the quote row's prefixed
                    // columns and multiplied by absolute lots. Buyers, and sellers who are flat,
                    // fall to the else branch, which clears any stored margin.
                    DrOIReport["im"] = Math.Abs((int)DrOIReport["Lots"]) * (double)drOption[cp + "_InitMargin"];
                    DrOIReport["mm"] = Math.Abs((int)DrOIReport["Lots"]) * (double)drOption[cp + "_MaintainMargin"];
                }
                else
                    if ((int)DrOIReport["im"] != 0)
                    {
                        DrOIReport["im"] = 0;
                        DrOIReport["mm"] = 0;
                    }
            }

            // The summary is rebuilt only for rows of Global.OIReport itself and only once the
            // summary dataset exists. IsUpdateTrade is passed as both the order and the trade
            // flag.
            if (Global.DsOIReportSum != null && DrOIReport.Table == Global.OIReport)
                UpdateSum(DrOIReport["Account"].ToString(), DrOIReport["Trader"].ToString(), IsUpdateTrade, IsUpdateTrade);
        }

        /// <summary>
        /// Subscribes to level-1 quotes for a symbol once. The symbol is recorded first, so a
        /// failed or refused registration is not retried. FillPacketBySymbol supplies the
        /// commodity, commodity type and market connection used by the subscription.
        /// </summary>
        public static void mm別的平台來的成交單註冊報價(string keys) {
            if (otherMFSymbol.Contains(keys)) {
                return;
            }

            otherMFSymbol.Add(keys);

            // Global.外期商品黑名單 is a comma-separated list; empty entries are dropped before matching.
            string[] commodityLeave = Global.外期商品黑名單.Split(new char[] { ',' },StringSplitOptions.RemoveEmptyEntries);
            TMessagePacket tmpPacket = new TMessagePacket();

            tmpPacket.Symbol = keys;

            lib.FillPacketBySymbol(tmpPacket);

            try
            {
                // The commodity is refused when it contains any listed entry as a substring, not
                // only when it equals one. A refused symbol is logged and stays in otherMFSymbol,
                // so it is never asked for again.
                if (!commodityLeave.Any(tmpPacket.Commodity.Contains))
                {
                    YesClntSym clientSymbol = new YesClntSym(tmpPacket.CommodityType, tmpPacket.Symbol);
                    Global.clsPushServer.RegSymL1(tmpPacket.MarketConnId, new YesClntSym[] { clientSymbol });
                }else {
                    Logger.TraceLog( String.Format("mm別的平台來的成交單註冊報價 {0} 無報價權限!", keys));
                }
            }
            catch (Exception)
            {
                // Any exception from the list check still leads to a subscription, so a failed
                // check doesn't leave the position without quotes.
                YesClntSym clientSymbol = new YesClntSym(tmpPacket.CommodityType, tmpPacket.Symbol);
                Global.clsPushServer.RegSymL1(tmpPacket.MarketConnId, new YesClntSym[] { clientSymbol });
            }
        }

        /// <summary>
        /// Rebuilds one account/trader summary row from all its position rows, and from the order
        /// and trade views when the flags ask for it. It then derives usable margin, account value,
        /// today's profit, risk rate and return, applies the loss and drawdown limits, and
        /// refreshes grand-total row 0. With both flags false, as from UpdateMoneyFlow, order
        /// margin and trade premium, tax and fee keep their stored values.
        /// </summary>
        public static void UpdateSum(string iptAccount, string iptSalesId, bool IsUpdateOrder, bool IsUpdateTrade)
        {
            if (Global.Trader.Key == "Legal")
                return;
            if (Global.DsOIReportSum == null || Global.DsOIReportSum.Tables.Count < 1)
                return;
            DataRow drSum = Global.DsOIReportSum.Tables[0].Rows.Find(new object[] { iptAccount, iptSalesId });
            // Row 0 is the grand-total row filled at the end of this method, so it is never
            // rebuilt as an account. A pair with no summary row is ignored.
            if (drSum == null || drSum == Global.DsOIReportSum.Tables[0].Rows[0])
                return;

            double dProfit = 0;
            double dTheoyProfit = 0;
            double dFloatMargin = 0;
            int iOptionValue = 0;
            double dIM = 0;
            double dMM = 0;
            double dOpenGL = 0;

            double reduce_im_amt = 0;
            double forComm = 0;

            double dSettlePrice = 0;
            double dOpenAmtOldSum = 0;

            double dMFProfit = 0;

            // FindRows on Global.dvOIReportAccountTrader returns every position row for this
            // account and trader, flat ones included.
            DataRowView[] rows = Global.dvOIReportAccountTrader.FindRows(new object[] { iptAccount, iptSalesId });

            for (int i = 0; i < rows.Length; i++)
            {
                // Profit, option value, margins and margin relief come only from rows still
                // holding lots. Float margin and the old-position amount below are counted for
                // flat rows too, because they hold realized amounts.
                if ((int)rows[i]["Lots"] != 0)
                {
                    if (rows[i]["Profit"] != DBNull.Value)
                    {
                        // Foreign profit is left out of Profit. It enters account_value through
                        // dMFProfit instead.
                        if ((bool)rows[i]["is_foreign"] == false)
                            dProfit += (double)rows[i]["Profit"];
                        // Futures profit is added to dMFProfit and split into forComm for foreign
                        // rows and dOpenGL for domestic rows. When a running sum turns infinite it
                        // is reset to zero, which discards the rows added before it.
                        if (rows[i]["CP"].ToString() == "F")
                        {
                            dMFProfit += Convert.ToDouble(rows[i]["Profit"]);
                            if (double.IsInfinity(dMFProfit))
                                dMFProfit = 0;

                            if ((bool)rows[i]["is_foreign"] == true)
                            {
                                forComm += (double)rows[i]["Profit"];
                                if (double.IsInfinity(forComm))
                                    forComm = 0;
                            }
                            else
                            {
                                dOpenGL += (double)rows[i]["Profit"];
                                if (double.IsInfinity(dOpenGL))
                                    dOpenGL = 0;
                            }
                        }
                    }
                    if (rows[i]["TheoyProfit"] != DBNull.Value)
                    {
                        if ((bool)rows[i]["is_foreign"] == false)
                            dTheoyProfit += Convert.ToDouble(rows[i]["TheoyProfit"]);
                    }
                    // Convert.ToInt32 rounds each row's option value to the nearest integer, with
                    // ties going to the even number, before adding.
                    if (rows[i]["opt_value"] != DBNull.Value)
                        iOptionValue += Convert.ToInt32(rows[i]["opt_value"]);
                    if (rows[i]["im"] != DBNull.Value)
                        dIM += Convert.ToDouble(rows[i]["im"]);
                    if (rows[i]["mm"] != DBNull.Value)
                        dMM += Convert.ToDouble(rows[i]["mm"]);

                    if (rows[i]["reduce_im_amt"] != DBNull.Value)
                    {
                        reduce_im_amt += Convert.ToDouble(rows[i]["reduce_im_amt"]);
                    }
                }

                // Only futures symbols (third character 'F') and symbols starting with MX1, MX2,
                // MX4 or MX5 add their realized euro_float_margin to the account's float margin.
                if (rows[i]["euro_float_margin"] != DBNull.Value)
                {
                    if (rows[i]["Symbol"].ToString().Substring(2, 1) == "F" || rows[i]["Symbol"].ToString().StartsWith("MX1") || rows[i]["Symbol"].ToString().StartsWith("MX2") || rows[i]["Symbol"].ToString().StartsWith("MX4") || rows[i]["Symbol"].ToString().StartsWith("MX5"))
                    {
                        dFloatMargin += Convert.ToDouble(rows[i]["euro_float_margin"]);
                    }
                    
                }

                

                // 開倉部份損益
                if (rows[i]["Symbol"].ToString().Substring(2, 1) == "F" && Math.Abs((int)rows[i]["LotsOld"]) > 0)
                {
                    // +1 when the old position is on the row's side (B with positive LotsOld, or S
                    // with negative LotsOld), otherwise -1. The old-lot profit then gets the right
                    // sign.
                    int nFactor = (rows[i]["BS"].ToString().Equals("B") && (int)rows[i]["LotsOld"] > 0 || rows[i]["BS"].ToString().Equals("S") && (int)rows[i]["LotsOld"] < 0) ? 1 : -1;
                    // Profit on old lots closed today, measured from the reference price against
                    // the old average. Example: reference 17000, old average 16950, 2 lots closed,
                    // point value 200 gives 50 × 2 × 200 = 20000, rounded to an int.
                    dOpenAmtOldSum += nFactor * Convert.ToInt32(((double)rows[i]["ReferencePrice"] - (double)rows[i]["AVGPriceOld"]) * (int)rows[i]["close_qty_Old"] * (double)rows[i]["stock_amt"]);
                }
            }

            drSum["Profit"] = dProfit;
            drSum["TheoyProfit"] = dTheoyProfit;
            drSum["float_margin"] = dFloatMargin;
            drSum["opt_value"] = iOptionValue;
            drSum["im"] = dIM;
            drSum["mm"] = dMM;
            // open_gl is the stored prior-day figure open_gl_yes minus the profit on old lots
            // closed today.
            drSum["open_gl"] = Convert.ToDouble(drSum["open_gl_yes"]) - dOpenAmtOldSum;

            drSum["reduce_im_amt"] = reduce_im_amt;

            // Only a negative result is used below: it reduces usable margin, while a positive one
            // is ignored.
            dOpenGL = dOpenGL - Convert.ToDouble(drSum["open_gl"]);

            // The HHmm string has a fixed width, so comparing it with "1345" as text is a time
            // comparison: from 13:45, unless AppConfigMode is "0", "4" or "7", pending order
            // premium and order margin are set to zero.
            if (Global.QuoteTime.ToString("HHmm").CompareTo("1345") >= 0 && Global.AppConfigMode != "0" && Global.AppConfigMode != "4" && Global.AppConfigMode != "7")
            {
                drSum["order_premium"] = 0;
                drSum["order_im"] = 0;
            }
            // 只在下單時算工單保證金
            else if (IsUpdateOrder)
            {
                // Order premium and margin are summed from Global.dvOrderIm only on order updates;
                // other calls keep the stored totals.
                DataRowView[] drvOrder = Global.dvOrderIm.FindRows(new object[] { iptAccount, iptSalesId });

                int nOrderPremium = 0;
                int nOrderMargin = 0;
                for (int i = 0; i < drvOrder.Length; i++)
                {
                    if (drvOrder[i]["order_premium"] != DBNull.Value)
                        nOrderPremium += Convert.ToInt32(drvOrder[i]["order_premium"]);
                    if (drvOrder[i]["order_im"] != DBNull.Value)
                        nOrderMargin += Convert.ToInt32(drvOrder[i]["order_im"]);
                }
                drSum["order_premium"] = nOrderPremium;
                drSum["order_im"] = nOrderMargin;
            }

            // 只在成交時算成交權利金
            if (IsUpdateTrade || (dFloatMargin != 0 && (int)drSum["tax"] == 0))
            {
                // Premium, tax and fee are re-summed from the day's trades on trade updates, or
                // the first time float margin is non-zero while tax is still zero. dSettlePrice,
                // float margin minus tax and fee, is set only here; otherwise it stays zero and
                // the limit checks below don't trip.
                int iPremium = 0, iTax = 0, iFee = 0;
                DataRowView[] rows1 = Global.dvTrade.FindRows(new object[] { iptAccount, iptSalesId });
                for (int i = 0; i < rows1.Length; i++)
                {
                    if (rows1[i]["premium"] != DBNull.Value)
                        iPremium += Convert.ToInt32(rows1[i]["premium"]);
                    if (rows1[i]["tax"] != DBNull.Value)
                        iTax += Convert.ToInt32(rows1[i]["tax"]);
                    if (rows1[i]["fee"] != DBNull.Value)
                        iFee += Convert.ToInt32(rows1[i]["fee"]);
                }
                drSum["premium"] = iPremium;
                drSum["tax"] = iTax;
                drSum["fee"] = iFee;

                dSettlePrice = dFloatMargin - iTax - iFee;
            }
            try
            {
                drSum["canuse_order_mrg"] = (Convert.ToDouble(drSum["cash_forward"])
                                        + Convert.ToInt64(drSum["money_flow"])
                                        + Convert.ToInt32(drSum["premium"])
                                        + Convert.ToDouble(drSum["open_gl"])
                                        + Convert.ToInt32(drSum["float_margin"])
                                        - Convert.ToInt32(drSum["order_premium"])
                                        - Convert.ToInt32(drSum["order_im"])
                                        - Math.Abs(Convert.ToInt32(drSum["im"]))
                                        - Convert.ToInt32(drSum["tax"])
                                        - Convert.ToInt32(drSum["fee"])
                                        - Convert.ToInt32(drSum["other_comm_exp"])
                                        + Convert.ToInt32(drSum["reduce_im_amt"])
                                        - Convert.ToInt32(drSum["supplement_mrg"])
                                        + (dOpenGL > 0 ? 0 : dOpenGL));
            }
            catch (Exception)
            {
                // Same formula, but a null cash_forward or other_comm_exp counts as zero. Every
                // other column must still hold a value, or this throws out of UpdateSum.
                drSum["canuse_order_mrg"] = (Convert.ToDouble(drSum["cash_forward"] == DBNull.Value ? 0 : drSum["cash_forward"])
                                        + Convert.ToInt64(drSum["money_flow"])
                                        + Convert.ToInt32(drSum["premium"])
                                        + Convert.ToDouble(drSum["open_gl"])
                                        + Convert.ToInt32(drSum["float_margin"])
                                        - Convert.ToInt32(drSum["order_premium"])
                                        - Convert.ToInt32(drSum["order_im"])
                                        - Math.Abs(Convert.ToInt32(drSum["im"]))
                                        - Convert.ToInt32(drSum["tax"])
                                        - Convert.ToInt32(drSum["fee"])
                                        - Convert.ToInt32(drSum["other_comm_exp"] == DBNull.Value ? 0 : drSum["other_comm_exp"])
                                        + Convert.ToInt32(drSum["reduce_im_amt"])
                                        - Convert.ToInt32(drSum["supplement_mrg"])
                                        + (dOpenGL > 0 ? 0 : dOpenGL));
            }

            // Account value starts from usable margin and adds back what was reserved: pending
            // order amounts and initial margin, which is added signed here, while usable margin
            // subtracted its absolute value. It also adds option value and futures profit
            // excluding the foreign part, and removes margin relief, open_gl and the negative
            // dOpenGL that usable margin included.
            drSum["account_value"] = (Convert.ToDouble(drSum["canuse_order_mrg"])
                                    - (dOpenGL > 0 ? 0 : dOpenGL)
                                    + dMFProfit
                                    - forComm
                                    + Convert.ToInt32(drSum["order_premium"])
                                    + Convert.ToInt32(drSum["order_im"])
                                    + Convert.ToDouble(drSum["im"])
                                    + Convert.ToInt32(drSum["opt_value"])
                                    - Convert.ToInt32(drSum["reduce_im_amt"])
                                      - Convert.ToDouble(drSum["open_gl"]));

            // Today's profit is account value plus other expenses, minus money flow, minus the
            // previous day's account value. Example: 1,050,000 + 0 - 0 - 1,000,000 = 50,000.
            drSum["TodayProfit"] = Convert.ToDouble(drSum["account_value"])
                                            + Convert.ToInt32(drSum["other_comm_exp"])
                                            - Convert.ToInt64(drSum["money_flow"])
                                            - Convert.ToDouble(drSum["prev_account_value"]);

            // 當沖虧損限制檢查
            if (Global.當日虧損限制 < 0 && Global.IsPushLoadComplete == true && dSettlePrice < Global.當日虧損限制)
            {
                // A negative global limit, once push data has loaded, stops domestic ordering when
                // the settled amount falls below it. Example: limit -50000 and settled -60000 set
                // 國內可下單 to false. Nothing in this class sets it back.
                Logger.TraceLog(DateTime.Now.ToString("HH:mm:ss") + " " + dSettlePrice + " < " + Global.當日虧損限制);
                Global.國內可下單 = false;
            }

            當日虧損限制Info tmpR;
            // Per-account limits are keyed by account concatenated with sales id. They compare
            // TodayProfit, not dSettlePrice, with the entry's negative limit, and clear the
            // entry's own 國內可下單.
            if ((Global.是否有個別ACCOUNT當日虧損限制 && (Global.個別ACCOUNT當日虧損限制.TryGetValue(iptAccount + iptSalesId, out tmpR)))
                  && tmpR.當日虧損限制 < 0 && Global.IsPushLoadComplete == true
                  && (Convert.ToDouble(drSum["TodayProfit"]) < tmpR.當日虧損限制))
            {
                Logger.TraceLog("觸發當日虧損限制 " + iptAccount + " " + iptSalesId + " : " + drSum["TodayProfit"] + " < " + Global.個別ACCOUNT當日虧損限制[iptAccount + iptSalesId].當日虧損限制);
                tmpR.國內可下單 = false;
            }

            // 當日獲利拉回限制
            if (Global.當日獲利拉回限制 > 0)
            {
                // Global.當日最大獲利金額 keeps the highest settled amount seen today across every account
                // passing through here.
                if (dSettlePrice > Global.當日最大獲利金額)
                {
                    Global.當日最大獲利金額 = dSettlePrice;
                }

                // Ordering stops once the peak exceeds the drawdown threshold and the current
                // non-zero amount falls below half of the peak. Example: threshold 100000, peak
                // 150000, current 70000 < 75000.
                if (dSettlePrice != 0 && Global.當日最大獲利金額 > Global.當日獲利拉回限制 && Global.當日最大獲利金額 / 2 > dSettlePrice)
                {
                    Logger.TraceLog(DateTime.Now.ToString("HH:mm:ss") + " " + dSettlePrice + " < " + Global.當日最大獲利金額);
                    Global.國內可下單 = false;
                }
            }

            //当沖金額檢查
            if (Global.當日可當沖金額 < 0 && Global.IsPushLoadComplete == true && dSettlePrice < Global.當日可當沖金額)
            {
                // A separate negative limit stops day trading only, by clearing 國內可當沖, when the
                // settled amount drops below it.
                Logger.TraceLog(DateTime.Now.ToString("HH:mm:ss") + " " + dSettlePrice + " < " + Global.當日可當沖金額);
                Global.國內可當沖 = false;
            }

            // With no initial margin the risk rate is zero rather than a division by zero.
            if (Convert.ToInt32(drSum["im"]) <= 0)
            {
                drSum["risk_rate"] = 0;
            }
            else
            {
                // Example: account value 300000 over im 100000 + opt_value 0 + supplement_mrg 0
                // gives 300.
                drSum["risk_rate"] = (Convert.ToDouble(drSum["account_value"]) * 100) / (Convert.ToInt32(drSum["im"]) + Convert.ToInt32(drSum["opt_value"]) + Convert.ToInt32(drSum["supplement_mrg"]));
            }

            // Return compares account value plus NTD cash and deposit with Contract. Example:
            // (900000 + 50000 + 100000) / 1000000 - 1 = 0.05. A null or zero Contract gives 0.
            if (drSum["Contract"] != DBNull.Value && Convert.ToInt32(drSum["Contract"]) != 0)
                drSum["Return"] = ((Convert.ToDouble(drSum["account_value"]) + Convert.ToDouble(drSum["ntd_cash_forward"]) + Convert.ToDouble(drSum["Deposit"])) / Convert.ToDouble(drSum["Contract"])) - 1;
            else
                drSum["Return"] = 0;

            // The grand total is rebuilt only when the default view shows more than two rows. Rows
            // from index 1 on are added as long integers.
            if (Global.DsOIReportSum.Tables[0].DefaultView.Count > 2)
            {
                long iSumProfit = 0;
                long iSumTheoyProfit = 0;
                long iSumTodayProfit = 0;

                for (int i = 1; i < Global.DsOIReportSum.Tables[0].Rows.Count; i++)
                {
                    DataRow drTmp = Global.DsOIReportSum.Tables[0].Rows[i];
                    if (drTmp["Profit"] != DBNull.Value)
                        iSumProfit += Convert.ToInt64(drTmp["Profit"]);
                    if (drTmp["TheoyProfit"] != DBNull.Value)
                        iSumTheoyProfit += Convert.ToInt64(drTmp["TheoyProfit"]);
                    if (drTmp["TodayProfit"] != DBNull.Value)
                        iSumTodayProfit += Convert.ToInt64(drTmp["TodayProfit"]);
                }

                // A total outside the int range is written as 0 instead of overflowing the column.
                Global.DsOIReportSum.Tables[0].Rows[0]["Profit"] = (iSumProfit > int.MinValue && iSumProfit < int.MaxValue) ? iSumProfit : 0;
                Global.DsOIReportSum.Tables[0].Rows[0]["TheoyProfit"] = (iSumTheoyProfit > int.MinValue && iSumTheoyProfit < int.MaxValue) ? iSumTheoyProfit : 0;
                Global.DsOIReportSum.Tables[0].Rows[0]["TodayProfit"] = (iSumTodayProfit > int.MinValue && iSumTodayProfit < int.MaxValue) ? iSumTodayProfit : 0;
            }
        }

        /// <summary>
        /// Applies one fill to its position row. There are two paths: consuming logged
        /// FITX/FIMTX/FITM offsets first when automatic offsetting is off, or the normal open, add,
        /// reverse or close path. Both set the fill's close_qty, close_amt, open_amt and IsClose
        /// and close matched opposite trades first-in-first-out. Afterwards the method computes tax
        /// and fees, averages over today's trades, cost and float margin, raises the events,
        /// triggers margin offset and order-premium updates, runs UpdateRow, and may start an
        /// automatic offset.
        /// </summary>
        public static void NewTrade(DataRow DrTrade)
        {
            string sCom = DrTrade["comm_id"].ToString();
            // Point value for the commodity. It is stored as the row's stock_amt and scales every
            // amount below.
            double dCommissionPoint = Formula.getComPointValue(sCom);
            DataRow DrOIReport = null;
            char cNewClose = ' ';

            DataRow[] foundRow = null;
            double tmpSetellementYD = 0;
            short tmpCPosition = 0;

            // When automatic offsetting is off and offsets have been logged, FITX, FIMTX and FITM
            // fills look for unused log rows with the same account, sales id, order number and
            // price. CaseSensitive makes the string matches exact.
            if (!Global.自動大小台互抵 && Global.Ds.Tables["FitxOffsetLog"].Rows.Count > 0)
            {
                if (DrTrade["comm_id"].ToString() == "FITX" || DrTrade["comm_id"].ToString() == "FIMTX" || DrTrade["comm_id"].ToString() == "FITM")
                {
                    Global.Ds.Tables["FitxOffsetLog"].CaseSensitive = true;
                    foundRow = Global.Ds.Tables["FitxOffsetLog"].Select("account = '" +
                        DrTrade["acno"].ToString() + "' and sales_id = '" +
                        DrTrade["sales_id"].ToString() + "' and order_no = '" +
                        DrTrade["order_no"].ToString() + "' and IsUsed = false and price =" +
                        lib.ConvertSafe<double>(DrTrade["price"]));
                }
            }

            // tmpCPosition counts fill lots already settled by logged offsets. Only the rest,
            // trade_qty - tmpCPosition, changes the position below.
            if (!Global.自動大小台互抵 && foundRow != null && foundRow.Length > 0)
            {
                for (int i = 0; i < foundRow.Length && tmpCPosition < (short)DrTrade["trade_qty"]; i++)
                {
                    // A log row larger than what is still needed is only reduced, and its
                    // offset_gl is cleared once used. Example: fill 5, none consumed yet, log row
                    // 8 leaves the row at 3 and sets tmpCPosition to 5.
                    if (((short)DrTrade["trade_qty"] - tmpCPosition) < (short)foundRow[i]["c_position"])
                    {
                        tmpSetellementYD += (double)foundRow[i]["offset_gl"];
                        foundRow[i]["c_position"] = (short)foundRow[i]["c_position"] - ((short)DrTrade["trade_qty"] - tmpCPosition);
                        foundRow[i]["offset_gl"] = 0;
                        tmpCPosition = (short)DrTrade["trade_qty"];
                    }
                    else
                    {
                        // A log row that fits is used whole and marked IsUsed, so later fills
                        // don't select it again.
                        tmpSetellementYD += (double)foundRow[i]["offset_gl"];
                        tmpCPosition += (short)foundRow[i]["c_position"];
                        foundRow[i]["IsUsed"] = true;
                    }
                }

                // Commits the log edits, so the changed rows no longer count as pending changes.
                Global.Ds.Tables["FitxOffsetLog"].AcceptChanges();

                // 組出OIReport key到Row
                object[] key = new object[] { DrTrade["acno"].ToString(),
                                                DrTrade["sales_id"].ToString(),
                                                DrTrade["Sym"].ToString(),
                                                DrTrade["bs"] };
                // A same-side position row simply grows by the unsettled remainder.
                DrOIReport = Global.OIReport.Rows.Find(key);
                if (DrOIReport != null)
                {
                    DrOIReport["Lots"] = Convert.ToInt16(DrOIReport["Lots"]) + ((short)DrTrade["trade_qty"] - tmpCPosition);
                    cNewClose = '新';
                }
                else
                {
                    // 放入另一邊相反符號的key看是不是有這一列
                    int nClosePosition = 0;
                    // Otherwise the opposite-side row is tried, and the remainder closes against
                    // it.
                    key[3] = DrTrade["bs"].ToString() == "B" ? "S" : "B";
                    DrOIReport = Global.OIReport.Rows.Find(key);

                    if (DrOIReport != null)
                    {
                        // The opposite row covers the remainder: its lots shrink, and the fill's
                        // close_amt is close_qty × point value × price, negative for buys and
                        // positive for sells.
                        if ((int)DrOIReport["Lots"] >= ((short)DrTrade["trade_qty"] - tmpCPosition))
                        {
                            nClosePosition = (short)DrTrade["trade_qty"] - tmpCPosition;
                            DrOIReport["Lots"] = Convert.ToInt16(DrOIReport["Lots"]) - nClosePosition;

                            DrTrade["close_qty"] = (short)DrTrade["close_qty"] + nClosePosition;
                            DrTrade["close_amt"] = ((short)DrTrade["close_qty"]) * dCommissionPoint
                                * Convert.ToDouble(DrTrade["price"]) * (DrTrade["bs"].ToString() == "B" ? -1 : 1);
                            cNewClose = '平';
                        }
                        else
                        {
                            // The remainder exceeds the opposite lots, so the row flips to the
                            // fill's side. Example: short row of 3 with a buy remainder of 5
                            // becomes long 2, and 3 lots count as closed.
                            DrOIReport["BS"] = DrTrade["bs"];
                            nClosePosition = Convert.ToInt16(DrOIReport["Lots"]);
                            DrOIReport["Lots"] = (short)DrTrade["trade_qty"] - tmpCPosition - Convert.ToInt16(DrOIReport["Lots"]);
                            DrTrade["close_qty"] = (short)DrTrade["close_qty"] + nClosePosition;
                            DrTrade["close_amt"] = ((short)DrTrade["close_qty"]) * dCommissionPoint
                                * Convert.ToDouble(DrTrade["price"]) * (DrTrade["bs"].ToString() == "B" ? -1 : 1);
                            cNewClose = '平';
                        }

                        // 找平倉此倉位的平倉紀錄，單位成交平倉的價差損益
                        short qqq = 0;
                        // Earlier opposite-side trades of this symbol, in view order, are closed
                        // first-in-first-out.
                        DataRowView[] drvClose = Global.dvTradeCloseAmt.FindRows(new object[] { DrTrade["acno"],
                                                                                                DrTrade["sales_id"],
                                                                                                DrTrade["Sym"],
                                                                                                DrTrade["bs"].ToString() == "B" ? "S" : "B" });
                        for (int j = 0; j < drvClose.Length && nClosePosition > 0; j++)
                        {
                            // Each trade closes the smaller of what is left to close and its own
                            // open quantity. Example: 3 to close against a trade of 2 with 0
                            // closed takes 2, and the next trade gets 1.
                            qqq = (short)Math.Min(nClosePosition, (short)drvClose[j]["trade_qty"] - (short)drvClose[j]["close_qty"]);
                            nClosePosition -= qqq;
                            drvClose[j]["close_qty"] = (short)drvClose[j]["close_qty"] + qqq;

                            // Close amounts follow the trade's cash direction: sells add, buys
                            // subtract.
                            if (drvClose[j]["bs"].ToString() == "S")
                                drvClose[j]["close_amt"] = Convert.ToDouble(drvClose[j]["close_amt"]) + dCommissionPoint * Convert.ToDouble(drvClose[j]["price"]) * qqq;
                            else
                                drvClose[j]["close_amt"] = Convert.ToDouble(drvClose[j]["close_amt"]) - dCommissionPoint * Convert.ToDouble(drvClose[j]["price"]) * qqq;

                            // open_amt keeps the value of that trade's still-open lots, or zero
                            // once all are closed.
                            if ((short)drvClose[j]["trade_qty"] > (short)drvClose[j]["close_qty"])
                                drvClose[j]["open_amt"] = dCommissionPoint * Convert.ToDouble(drvClose[j]["price"]) * ((short)drvClose[j]["trade_qty"] - (short)drvClose[j]["close_qty"]);
                            else
                                drvClose[j]["open_amt"] = 0;

                            // The trade summary row is refreshed only when open/close checking is
                            // on and its dataset exists.
                            if (Global.IsCheckOpenCloseAmount && Global.DsTradeSum != null)
                                DataSetSum.UpdateRowData(Global.DsTradeSum.Tables[0], drvClose[j].Row);
                        }
                        // Trades whose closed quantity reached their traded quantity are flagged
                        // IsClose after the matching.
                        for (int i = drvClose.Length - 1; i >= 0; i--)
                        {
                            if ((short)drvClose[i]["close_qty"] >= (short)drvClose[i]["trade_qty"])
                                drvClose[i]["IsClose"] = true;
                        }
                    }
                    else
                    {
                        // 沒有相反部位，新增ROW
                        DrOIReport = Global.OIReport.NewRow();
                        // Every double and int column starts at zero, so later direct casts such
                        // as (int)Lots and (double)close_amt_Old don't fail on DBNull. Columns of
                        // other types stay null.
                        for (int i = 0; i < Global.OIReport.Columns.Count; i++)
                        {
                            if (Global.OIReport.Columns[i].DataType == typeof(double) || Global.OIReport.Columns[i].DataType == typeof(int))
                                DrOIReport[i] = 0;
                        }

                        DrOIReport["Account"] = DrTrade["acno"];
                        DrOIReport["Trader"] = DrTrade["sales_id"];
                        DrOIReport["Symbol"] = DrTrade["Sym"];
                        DrOIReport["BS"] = DrTrade["bs"];
                        // Clamped at zero for the case where offsets used up the whole fill.
                        DrOIReport["Lots"] = (short)DrTrade["trade_qty"] - tmpCPosition > 0 ? (short)DrTrade["trade_qty"] - tmpCPosition : 0;
                        // A fill marked "沖" counts its full traded quantity as day-trade lots,
                        // even when part of it was settled by offsets.
                        DrOIReport["LotsDayTrade"] = DrTrade["offset"].ToString() == "沖" ? (short)DrTrade["trade_qty"] : (short)0;
                        DrOIReport["Com"] = DrTrade["comm_id"];
                        DrOIReport["Month"] = DrTrade["comm_id_month"];
                        DrOIReport["StrikePrice"] = DrTrade["excercise_price"];
                        DrOIReport["CP"] = DrTrade["cp"];
                        DrOIReport["CommodityFullName"] = DrTrade["comm_full_name"];
                        DrOIReport["is_foreign"] = DrTrade["is_foreign"];
                        DrOIReport["stock_amt"] = dCommissionPoint;
                        Global.OIReport.Rows.Add(DrOIReport);
                        cNewClose = '新';
                    }
                }

                // Lots settled by offsets join the fill's closed quantity, and close_amt is
                // recomputed from the total closed quantity with the same sign rule.
                DrTrade["close_qty"] = (short)DrTrade["close_qty"] + tmpCPosition;
                DrTrade["close_amt"] = (DrTrade["bs"].ToString() == "B" ? -1 : 1) * dCommissionPoint
                    * Convert.ToDouble(DrTrade["price"])
                    * (short)DrTrade["close_qty"];
                // Whatever isn't closed stays open at point value × price; a fully closed fill is
                // flagged IsClose.
                if ((short)DrTrade["trade_qty"] > (short)DrTrade["close_qty"])
                    DrTrade["open_amt"] = dCommissionPoint * Convert.ToDouble(DrTrade["price"]) * ((short)DrTrade["trade_qty"] - (short)DrTrade["close_qty"]);
                else
                {
                    DrTrade["open_amt"] = 0;
                    DrTrade["IsClose"] = true;
                }
            }
            else
            {
                // 支援新建, 加碼, 平倉

                object[] key = new object[] { DrTrade["acno"].ToString(),
                                                DrTrade["sales_id"].ToString(),
                                                DrTrade["Sym"].ToString(),
                                                DrTrade["bs"].ToString() == "B" ? "S" : "B" };

                // The normal path looks for the opposite-side row first, because this fill may
                // close or reverse it.
                DrOIReport = Global.OIReport.Rows.Find(key);

                if (DrOIReport != null)
                {
                    // An opposite row with lots means closing. A flat opposite row is reused for
                    // this fill's side: BS flips and LotsOld is negated, so its sign stays
                    // relative to the side.
                    if ((int)DrOIReport["Lots"] > 0)
                    {
                        cNewClose = '平';
                    }
                    else
                    {
                        DrOIReport["BS"] = DrTrade["bs"];
                        DrOIReport["LotsOld"] = -1 * (int)DrOIReport["LotsOld"];
                        cNewClose = '新';
                    }
                }
                else
                {
                    // With no opposite row the same-side row is tried. When that is missing too, a
                    // new row is built below.
                    key[3] = DrTrade["bs"];
                    DrOIReport = Global.OIReport.Rows.Find(key);
                    cNewClose = '新';
                }

                int OriginalLot = 0;
                if (DrOIReport != null)
                {
                    OriginalLot = Convert.ToInt32(DrOIReport["Lots"]);
                    if (cNewClose == '平')
                    {
                        // An exact close zeroes both Lots and LotsDayTrade.
                        if (OriginalLot - (short)DrTrade["trade_qty"] == 0)
                            DrOIReport["Lots"] = DrOIReport["LotsDayTrade"] = 0;
                        else if (OriginalLot - (short)DrTrade["trade_qty"] > 0)
                        {
                            // 先平當沖
                            DrOIReport["Lots"] = OriginalLot - (short)DrTrade["trade_qty"];
                            // A partial close takes day-trade lots first, never going below zero.
                            // Example: Lots 5 with LotsDayTrade 2, closing 3, gives Lots 2 and
                            // LotsDayTrade 0.
                            DrOIReport["LotsDayTrade"] = ((int)DrOIReport["LotsDayTrade"] - (short)DrTrade["trade_qty"]) > 0 ? ((int)DrOIReport["LotsDayTrade"] - (short)DrTrade["trade_qty"]) : 0;
                        }
                        else
                        {
                            // An over-close reverses the position. Example: long 2 selling 5
                            // becomes short 3; LotsOld is negated and the new lots count as
                            // day-trade only when the fill is "沖".
                            DrOIReport["BS"] = DrOIReport["BS"].ToString() == "B" ? "S" : "B";
                            DrOIReport["LotsOld"] = -1 * (int)DrOIReport["LotsOld"];
                            DrOIReport["Lots"] = -OriginalLot + (short)DrTrade["trade_qty"];
                            DrOIReport["LotsDayTrade"] = DrTrade["offset"].ToString() == "沖" ? DrOIReport["Lots"] : 0;
                        }
                    }
                    else if (cNewClose == '新')
                    {
                        // Adding lots updates AVGPrice2 as a weighted average. Example: 2 lots at
                        // 100 plus 3 at 110 gives (200 + 330) / 5 = 106.
                        DrOIReport["Lots"] = OriginalLot + (short)DrTrade["trade_qty"];
                        if (DrTrade["offset"].ToString() == "沖")
                            DrOIReport["LotsDayTrade"] = (int)DrOIReport["LotsDayTrade"] + (short)DrTrade["trade_qty"];
                        DrOIReport["AVGPrice2"] = (Convert.ToDouble(DrOIReport["AVGPrice2"]) * OriginalLot + Convert.ToDouble(DrTrade["price"]) * (short)DrTrade["trade_qty"]) / Convert.ToDouble(DrOIReport["Lots"]);
                    }
                }
                else
                    if (DrOIReport == null)
                    {
                        // First fill for this key: a new row with zeroed numeric columns, keyed by
                        // account, sales id, symbol and side, and carrying the point value as
                        // stock_amt.
                        DrOIReport = Global.OIReport.NewRow();
                        for (int i = 0; i < Global.OIReport.Columns.Count; i++)
                        {
                            if (Global.OIReport.Columns[i].DataType == typeof(double) || Global.OIReport.Columns[i].DataType == typeof(int))
                                DrOIReport[i] = 0;
                        }

                        DrOIReport["Account"] = DrTrade["acno"];
                        DrOIReport["Trader"] = DrTrade["sales_id"];
                        DrOIReport["Symbol"] = DrTrade["Sym"];
                        DrOIReport["BS"] = DrTrade["bs"];
                        DrOIReport["Lots"] = (short)DrTrade["trade_qty"];
                        DrOIReport["LotsDayTrade"] = DrTrade["offset"].ToString() == "沖" ? (short)DrTrade["trade_qty"] : (short)0;
                        DrOIReport["Com"] = DrTrade["comm_id"];
                        DrOIReport["Month"] = DrTrade["comm_id_month"];
                        DrOIReport["StrikePrice"] = DrTrade["excercise_price"];
                        DrOIReport["CP"] = DrTrade["cp"];
                        DrOIReport["CommodityFullName"] = DrTrade["comm_full_name"];
                        DrOIReport["CNFullName"] = DrTrade["CNFullName"];
                        DrOIReport["is_foreign"] = DrTrade["is_foreign"];
                        DrOIReport["stock_amt"] = dCommissionPoint;
                        Global.OIReport.Rows.Add(DrOIReport);
                    }

                // An opening fill records its whole value as open_amt. Bond contracts are first
                // turned into tick units with Bond2BasePrice (basal 32, 320, 3200 or 32000), so
                // fractional prices add up correctly. Example: 112.24 at basal 32 is 3608.
                if (cNewClose == '新')
                {
                    switch (DrTrade["comm_id"].ToString())
                    {
                        case "US":
                        case "UB":
                            DrTrade["open_amt"] = dCommissionPoint
                                              * Bond2BasePrice(Convert.ToDouble(DrTrade["price"]), 32)
                                              * (short)DrTrade["trade_qty"];
                            break;
                        case "TY":
                        case "UN":
                            DrTrade["open_amt"] = dCommissionPoint
                                              * Bond2BasePrice(Convert.ToDouble(DrTrade["price"]), 320)
                                              * (short)DrTrade["trade_qty"];
                            break;
                        case "FV":
                            DrTrade["open_amt"] = dCommissionPoint
                                              * Bond2BasePrice(Convert.ToDouble(DrTrade["price"]), 3200)
                                              * (short)DrTrade["trade_qty"];
                            break;
                        case "TU":
                            DrTrade["open_amt"] = dCommissionPoint
                                              * Bond2BasePrice(Convert.ToDouble(DrTrade["price"]), 32000)
                                              * (short)DrTrade["trade_qty"];
                            break;
                        default:
                            DrTrade["open_amt"] = dCommissionPoint
                                              * Convert.ToDouble(DrTrade["price"])
                                              * (short)DrTrade["trade_qty"];
                            break;
                    }
                }
                else
                {
                    // 加回先算先贏的平倉
                    tmpCPosition = (short)Math.Min(OriginalLot, (short)DrTrade["trade_qty"]);
                    // The closed part is the smaller of the lots held and the fill size. Example:
                    // holding 2 and trading 5 closes 2 and leaves 3 open.
                    DrTrade["close_qty"] = tmpCPosition;
                    // Sells bring cash in and buys pay out, so close_amt is positive for S and
                    // negative for B.
                    if (DrTrade["bs"].ToString() == "S")
                    {
                        DrTrade["close_amt"] = dCommissionPoint
                                                    * Convert.ToDouble(DrTrade["price"])
                                                    * (short)DrTrade["close_qty"];
                    }
                    else
                    {
                        DrTrade["close_amt"] = -1 * dCommissionPoint
                                                    * Convert.ToDouble(DrTrade["price"])
                                                    * (short)DrTrade["close_qty"];
                    }

                    // 加回先算先贏的平倉
                    if ((short)DrTrade["trade_qty"] > (short)DrTrade["close_qty"])
                    {
                        // The remaining open lots are valued like an opening fill, with the same
                        // bond conversion.
                        switch (DrTrade["comm_id"].ToString())
                        {
                            case "US":
                            case "UB":
                                DrTrade["open_amt"] = dCommissionPoint
                                              * Bond2BasePrice(Convert.ToDouble(DrTrade["price"]), 32)
                                              * ((short)DrTrade["trade_qty"] - (short)DrTrade["close_qty"]);
                                break;
                            case "TY":
                            case "UN":
                                DrTrade["open_amt"] = dCommissionPoint
                                              * Bond2BasePrice(Convert.ToDouble(DrTrade["price"]), 320)
                                              * ((short)DrTrade["trade_qty"] - (short)DrTrade["close_qty"]);
                                break;
                            case "FV":
                                DrTrade["open_amt"] = dCommissionPoint
                                              * Bond2BasePrice(Convert.ToDouble(DrTrade["price"]), 3200)
                                              * ((short)DrTrade["trade_qty"] - (short)DrTrade["close_qty"]);
                                break;
                            case "TU":
                                DrTrade["open_amt"] = dCommissionPoint
                                              * Bond2BasePrice(Convert.ToDouble(DrTrade["price"]), 32000)
                                              * ((short)DrTrade["trade_qty"] - (short)DrTrade["close_qty"]);
                                break;
                            default:
                                DrTrade["open_amt"] = dCommissionPoint
                                              * Convert.ToDouble(DrTrade["price"])
                                              * ((short)DrTrade["trade_qty"] - (short)DrTrade["close_qty"]);
                                break;
                        }
                    }
                    else
                    {
                        // A fill with nothing left open is flagged IsClose.
                        DrTrade["open_amt"] = 0;
                        DrTrade["IsClose"] = true;
                    }

                    // 一個單有可能會平倉開倉同時做，作開倉的損益計算(開倉均價)
                    short tmpOpenAmt = tmpCPosition;
                    // Closed lots go first against the unclosed part of the prior-day position.
                    // tmpOpenAmt keeps what is left for today's opposite trades. Example: 4 closed
                    // with 3 old lots still open takes 3 from the old position and leaves 1.
                    if ((Math.Abs((int)DrOIReport["LotsOld"]) - (int)DrOIReport["close_qty_Old"]) > 0)
                    {
                        tmpCPosition = (short)Math.Min(tmpCPosition, Math.Abs((int)DrOIReport["LotsOld"]) - (int)DrOIReport["close_qty_Old"]);
                        tmpOpenAmt -= tmpCPosition;
                        DrOIReport["close_qty_Old"] = (int)DrOIReport["close_qty_Old"] + tmpCPosition;

                        // close_amt_Old values the closed old lots at AVGPriceOld. It is positive
                        // for the two side/LotsOld combinations tested here and negative for the
                        // others.
                        if (DrOIReport["BS"].ToString() == "S" && (int)DrOIReport["LotsOld"] > 0 || DrOIReport["BS"].ToString() == "B" && (int)DrOIReport["LotsOld"] < 0)
                            DrOIReport["close_amt_Old"] = dCommissionPoint * (double)DrOIReport["AVGPriceOld"] * (int)DrOIReport["close_qty_Old"];
                        else
                            DrOIReport["close_amt_Old"] = (-dCommissionPoint) * (double)DrOIReport["AVGPriceOld"] * (int)DrOIReport["close_qty_Old"];

                        // Old lots still open keep their value in open_amt_Old, with the bond
                        // conversion chosen by the fill's commodity. The "AD" case computes the
                        // same as the default.
                        if (Math.Abs((int)DrOIReport["LotsOld"]) > (int)DrOIReport["close_qty_Old"])
                        {
                            switch (DrTrade["comm_id"].ToString())
                            {
                                case "US":
                                case "UB":
                                    DrOIReport["open_amt_Old"] = dCommissionPoint
                                                      * Bond2BasePrice((double)DrOIReport["AVGPriceOld"], 32)
                                                      * ((int)Math.Abs((int)DrOIReport["LotsOld"]) - (int)DrOIReport["close_qty_Old"]);
                                    break;
                                case "TY":
                                case "UN":
                                    DrOIReport["open_amt_Old"] = dCommissionPoint
                                                      * Bond2BasePrice((double)DrOIReport["AVGPriceOld"], 320)
                                                      * ((int)Math.Abs((int)DrOIReport["LotsOld"]) - (int)DrOIReport["close_qty_Old"]);
                                    break;
                                case "FV":
                                    DrOIReport["open_amt_Old"] = dCommissionPoint
                                                      * Bond2BasePrice((double)DrOIReport["AVGPriceOld"], 3200)
                                                      * ((int)Math.Abs((int)DrOIReport["LotsOld"]) - (int)DrOIReport["close_qty_Old"]);
                                    break;
                                case "TU":
                                    DrOIReport["open_amt_Old"] = dCommissionPoint
                                                      * Bond2BasePrice((double)DrOIReport["AVGPriceOld"], 32000)
                                                      * ((int)Math.Abs((int)DrOIReport["LotsOld"]) - (int)DrOIReport["close_qty_Old"]);
                                    break;
                                case "AD":
                                    DrOIReport["open_amt_Old"] = dCommissionPoint
                                                      * (double)DrOIReport["AVGPriceOld"]
                                                      * ((int)Math.Abs((int)DrOIReport["LotsOld"]) - (int)DrOIReport["close_qty_Old"]);
                                    break;
                                default:
                                    DrOIReport["open_amt_Old"] = dCommissionPoint
                                                      * (double)DrOIReport["AVGPriceOld"]
                                                      * ((int)Math.Abs((int)DrOIReport["LotsOld"]) - (int)DrOIReport["close_qty_Old"]);
                                    break;
                            }
                        }
                        else
                        {
                            DrOIReport["open_amt_Old"] = 0;
                        }
                    }

                    // 這個新成交的部位仍有開倉部份，記在OIReport，若沒有記在TradeDataview(List)
                    if (tmpOpenAmt > 0)
                    {
                        // Closes left over after the old position are matched first-in-first-out
                        // against today's opposite trades, as in the offset path.
                        short tmpClose2 = 0;
                        DataRowView[] drvClose = Global.dvTradeCloseAmt.FindRows(new object[] { DrTrade["acno"],
                                                                                                DrTrade["sales_id"],
                                                                                                DrTrade["Sym"],
                                                                                                DrTrade["bs"].ToString() == "B" ? "S" : "B" });
                        for (int i = 0; i < drvClose.Length && tmpOpenAmt > 0; i++)
                        {
                            // Example: 2 left to close against a trade of 5 with 1 closed takes 2,
                            // leaving that trade 2 open lots.
                            tmpClose2 = (short)Math.Min(tmpOpenAmt, (short)drvClose[i]["trade_qty"] - (short)drvClose[i]["close_qty"]);
                            tmpOpenAmt -= tmpClose2;
                            drvClose[i]["close_qty"] = (short)drvClose[i]["close_qty"] + tmpClose2;

                            if (drvClose[i]["bs"].ToString() == "S")
                                drvClose[i]["close_amt"] = Convert.ToDouble(drvClose[i]["close_amt"]) + dCommissionPoint * Convert.ToDouble(drvClose[i]["price"]) * tmpClose2;
                            else
                                drvClose[i]["close_amt"] = Convert.ToDouble(drvClose[i]["close_amt"]) - dCommissionPoint * Convert.ToDouble(drvClose[i]["price"]) * tmpClose2;

                            if ((short)drvClose[i]["trade_qty"] > (short)drvClose[i]["close_qty"])
                            {
                                // The matched trade's remaining open value uses the bond
                                // conversion chosen by this fill's commodity.
                                switch (DrTrade["comm_id"].ToString())
                                {
                                    case "US":
                                    case "UB":
                                        drvClose[i]["open_amt"] = dCommissionPoint
                                              * Bond2BasePrice(Convert.ToDouble(drvClose[i]["price"]), 32)
                                              * ((short)drvClose[i]["trade_qty"] - (short)drvClose[i]["close_qty"]);
                                        break;
                                    case "TY":
                                    case "UN":
                                        drvClose[i]["open_amt"] = dCommissionPoint
                                              * Bond2BasePrice(Convert.ToDouble(drvClose[i]["price"]), 320)
                                              * ((short)drvClose[i]["trade_qty"] - (short)drvClose[i]["close_qty"]);
                                        break;
                                    case "FV":
                                        drvClose[i]["open_amt"] = dCommissionPoint
                                              * Bond2BasePrice(Convert.ToDouble(drvClose[i]["price"]), 3200)
                                              * ((short)drvClose[i]["trade_qty"] - (short)drvClose[i]["close_qty"]);
                                        break;
                                    case "TU":
                                        drvClose[i]["open_amt"] = dCommissionPoint
                                              * Bond2BasePrice(Convert.ToDouble(drvClose[i]["price"]), 32000)
                                              * ((short)drvClose[i]["trade_qty"] - (short)drvClose[i]["close_qty"]);
                                        break;
                                    default:
                                        drvClose[i]["open_amt"] = dCommissionPoint
                                              * Convert.ToDouble(drvClose[i]["price"])
                                              * ((short)drvClose[i]["trade_qty"] - (short)drvClose[i]["close_qty"]);
                                        break;
                                }
                            }
                            else
                                drvClose[i]["open_amt"] = 0;

                            if (Global.IsCheckOpenCloseAmount && Global.DsTradeSum != null)
                                DataSetSum.UpdateRowData(Global.DsTradeSum.Tables[0], drvClose[i].Row);
                        }
                        for (int i = drvClose.Length - 1; i >= 0; i--)
                        {
                            if ((short)drvClose[i]["close_qty"] >= (short)drvClose[i]["trade_qty"])
                                drvClose[i]["IsClose"] = true;
                        }
                    }
                }
            }



            // -1 for buys and +1 for sells: the cash direction, used for option premium, 漲跌 and
            // 報酬率 below.
            double _factor;
            //Trade BS
            _factor = DrTrade["BS"].ToString().Equals("B") ? -1 : 1;

            // Domestic fills get exchange tax, and options also get premium. Foreign fills only
            // get the fixed fees set in the else branch.
            if (!lib.ConvertSafe<bool>(DrTrade["is_foreign"]))
            {
                if (DrTrade["comm_type"].ToString() == "F")
                {
                    // Tax per lot is the contract value times Global.TaxFuture, rounded half away
                    // from zero, then multiplied by lots. Example: point value 200 × price 17000 ×
                    // rate r is rounded, then multiplied by the quantity.
                    DrTrade["tax"] = Math.Round(dCommissionPoint * Convert.ToDouble(DrTrade["price"])
                        * Global.TaxFuture, MidpointRounding.AwayFromZero) * (short)DrTrade["trade_qty"];
                    // The position keeps running totals of the tax and fees charged on its fills.
                    DrOIReport["累積交易稅"] = (double)DrOIReport["累積交易稅"] + Convert.ToDouble(DrTrade["tax"]);
                }
                else
                    if (DrTrade["comm_type"].ToString() == "O")
                    {
                        // Premium is signed by cash direction: buying options pays out and selling
                        // takes in. Example: 50 × 3 lots × price 120 gives -18000 for a buy.
                        DrTrade["premium"] = _factor
                            * Math.Round(dCommissionPoint
                            * (short)DrTrade["trade_qty"]
                            * Convert.ToDouble(DrTrade["price"]));

                        DrTrade["tax"] = Math.Round(dCommissionPoint
                            * Convert.ToDouble(DrTrade["price"])
                            * Global.TaxOption, MidpointRounding.AwayFromZero) * (short)DrTrade["trade_qty"];
                        DrOIReport["累積交易稅"] = (double)DrOIReport["累積交易稅"] + Convert.ToDouble(DrTrade["tax"]);
                    }
                // Which fee table applies depends on Global.is切換凌群後台. The three-argument GetFee
                // falls back to the two-argument one when it finds no fee.
                if (!Global.is切換凌群後台)
                {
                    DrTrade["fee"] = GetFee(DrTrade["acno"].ToString(), DrTrade["comm_id"].ToString()) * (short)DrTrade["trade_qty"];
                }
                else
                {
                    DrTrade["fee"] = GetFee(DrTrade["acno"].ToString(), DrTrade["comm_id"].ToString(), DrTrade["comm_id_month"].ToString()) * Convert.ToDouble(DrTrade["trade_qty"]);
                }
                DrOIReport["累積手續費"] = (double)DrOIReport["累積手續費"] + Convert.ToDouble(DrTrade["fee"]);
            }
            else
            {
                // Foreign fills get a fixed per-lot fee only for hard-coded account and commodity
                // combinations, converted by the commodity's exchange rate. All other foreign
                // fills get no fee here.
                if (DrTrade["acno"].ToString() == "2755470" && DrTrade["comm_id"].ToString() == "NQ")
                {
                    DrTrade["fee"] = 3.2 * Formula.getExchangeRate("NQ") * Convert.ToDouble(DrTrade["trade_qty"]);
                    DrOIReport["累積手續費"] = (double)DrOIReport["累積手續費"] + Convert.ToDouble(DrTrade["fee"]);
                }
                else if (DrTrade["acno"].ToString() == "0316912" || DrTrade["acno"].ToString() == "2845558" || DrTrade["acno"].ToString() == "2845668" || DrTrade["acno"].ToString() == "2907328" || DrTrade["acno"].ToString() == "2772197" )
                {                    
                    if (DrTrade["comm_id"].ToString() == "SCN"
                        || DrTrade["comm_id"].ToString() == "STWN"
                        || DrTrade["comm_id"].ToString() == "S"
                        || DrTrade["comm_id"].ToString() == "GC"
                        || DrTrade["comm_id"].ToString() == "MGC"
                        || DrTrade["comm_id"].ToString() == "MES"
                        || DrTrade["comm_id"].ToString() == "ES"
                        || DrTrade["comm_id"].ToString() == "NQ"
                        || DrTrade["comm_id"].ToString() == "MNQ"
                        || DrTrade["comm_id"].ToString() == "YM"
                        || DrTrade["comm_id"].ToString() == "MYM"
                        || DrTrade["comm_id"].ToString() == "CL"
                        || DrTrade["comm_id"].ToString() == "MCL"
                        || DrTrade["comm_id"].ToString() == "QM"
                        || DrTrade["comm_id"].ToString() == "DX")
                    {
                        // Per-lot fee in the contract currency for this account group. Example: 2
                        // lots of ES at rate 30 gives 3.5 × 30 × 2 = 210.
                        double feeRatio = 1;
                        switch (DrTrade["comm_id"].ToString())
                        {
                            case "SCN":
                            case "STWN":
                                feeRatio = 7.0;
                                break;
                            case "S":
                                feeRatio = 4.0;
                                break;
                            case "GC":
                            case "ES":
                            case "NQ":
                            case "YM":
                            case "CL":
                            case "QM":
                            case "DX":
                                feeRatio = 3.5;
                                break;
                            case "MGC":
                            case "MES":
                            case "MNQ":
                            case "MYM":
                            case "MCL":
                                feeRatio = 1.6;
                                break;
                            
                            default:
                                feeRatio = 4;
                                break;
                        }
                        
                        DrTrade["fee"] = feeRatio * Formula.getExchangeRate(DrTrade["comm_id"].ToString()) * Convert.ToDouble(DrTrade["trade_qty"]);
                        DrOIReport["累積手續費"] = (double)DrOIReport["累積手續費"] + Convert.ToDouble(DrTrade["fee"]);
                    }
                }
                else if (DrTrade["acno"].ToString() == "9807066" || DrTrade["acno"].ToString() == "9837873")
                {
                    if (DrTrade["comm_id"].ToString() == "SCN"
                        || DrTrade["comm_id"].ToString() == "STWN"
                        || DrTrade["comm_id"].ToString() == "S"
                        || DrTrade["comm_id"].ToString() == "GC"
                        || DrTrade["comm_id"].ToString() == "MGC"
                        || DrTrade["comm_id"].ToString() == "MES"
                        || DrTrade["comm_id"].ToString() == "ES"
                        || DrTrade["comm_id"].ToString() == "NQ"
                        || DrTrade["comm_id"].ToString() == "MNQ"
                        || DrTrade["comm_id"].ToString() == "YM"
                        || DrTrade["comm_id"].ToString() == "MYM"
                        || DrTrade["comm_id"].ToString() == "CL"
                        || DrTrade["comm_id"].ToString() == "MCL"
                        || DrTrade["comm_id"].ToString() == "QM"
                        || DrTrade["comm_id"].ToString() == "DX")
                    {
                        // A second account group uses its own per-lot table with the same formula;
                        // for example GC costs 5.5 per lot here instead of 3.5.
                        double feeRatio = 1;
                        switch (DrTrade["comm_id"].ToString())
                        {
                            case "SCN":
                            case "STWN":
                                feeRatio = 3.0;
                                break;
                            case "S":
                            case "GC":
                            case "CL":
                                feeRatio = 5.5;
                                break;
                            case "ES":                           
                            case "NQ":
                            case "YM":
                            case "DX":
                                feeRatio = 4.5;
                                break;
                            case "QM":
                                feeRatio = 3.5;
                                break;
                            case "MGC":
                            case "MES":
                            case "MNQ":
                            case "MYM":
                            case "MCL":
                                feeRatio = 1.6;
                                break;
                            
                            default:
                                feeRatio = 4;
                                break;
                        }
                        
                        DrTrade["fee"] = feeRatio * Formula.getExchangeRate(DrTrade["comm_id"].ToString()) * Convert.ToDouble(DrTrade["trade_qty"]);
                        DrOIReport["累積手續費"] = (double)DrOIReport["累積手續費"] + Convert.ToDouble(DrTrade["fee"]);
                    }

                }

            }

            // Averages are recomputed from scratch over all of today's trades of this symbol for
            // the account and trader. closeAmt and openamt start from the old position's amounts,
            // so they cover both old and new lots.
            int buyAmt = 0, sellAmt = 0, tradeAmt = 0;
            double buyOpenAmt = 0, sellOpenAmt = 0, openAmt = 0;
            double closeAmt = (double)DrOIReport["close_amt_Old"];
            double openamt = (double)DrOIReport["open_amt_Old"];

            // dvTrade holds the day's trades for the account and trader; the Sym check below keeps
            // only this symbol.
            DataRowView[] rows2 = Global.dvTrade.FindRows(new object[] { DrTrade["acno"], DrTrade["sales_id"] });
            for (int i = 0; i < rows2.Length; i++)
                if (rows2[i]["Sym"].ToString() == DrTrade["Sym"].ToString())
                {
                    // 平倉時會把DrTrade的OpenAmt設成0，但不影響此Loop

                    // 實作均價     
                    if (rows2[i]["bs"].ToString() == "B")
                    {
                        // Buy and sell totals add quantity × price, with bond prices in tick
                        // units, so the averages computed from them can be converted back.
                        buyAmt += (short)rows2[i]["trade_qty"];
                        switch (DrTrade["comm_id"].ToString())
                        {
                            case "US":
                            case "UB":
                                buyOpenAmt += ((short)rows2[i]["trade_qty"])
                                                * Bond2BasePrice(Convert.ToDouble(rows2[i]["price"]), 32);

                                break;
                            case "TY":
                            case "UN":
                                buyOpenAmt += ((short)rows2[i]["trade_qty"])
                                                * Bond2BasePrice(Convert.ToDouble(rows2[i]["price"]), 320);

                                break;
                            case "FV":
                                buyOpenAmt += ((short)rows2[i]["trade_qty"])
                                                * Bond2BasePrice(Convert.ToDouble(rows2[i]["price"]), 3200);

                                break;
                            case "TU":
                                buyOpenAmt += ((short)rows2[i]["trade_qty"])
                                                * Bond2BasePrice(Convert.ToDouble(rows2[i]["price"]), 32000);

                                break;
                            default:
                                buyOpenAmt += ((short)rows2[i]["trade_qty"])
                                                * Convert.ToDouble(rows2[i]["price"]);
                                break;
                        }

                    }
                    else
                    {
                        // Sell totals are kept separately so BuyAvgPriceNew and SellAvgPriceNew
                        // can each be derived.
                        sellAmt += (short)rows2[i]["trade_qty"];
                        switch (DrTrade["comm_id"].ToString())
                        {
                            case "US":
                            case "UB":
                                sellOpenAmt += ((short)rows2[i]["trade_qty"])
                                                * Bond2BasePrice(Convert.ToDouble(rows2[i]["price"]), 32);
                                break;
                            case "TY":
                            case "UN":
                                sellOpenAmt += ((short)rows2[i]["trade_qty"])
                                                * Bond2BasePrice(Convert.ToDouble(rows2[i]["price"]), 320);
                                break;
                            case "FV":
                                sellOpenAmt += ((short)rows2[i]["trade_qty"])
                                                * Bond2BasePrice(Convert.ToDouble(rows2[i]["price"]), 3200);

                                break;
                            case "TU":
                                sellOpenAmt += ((short)rows2[i]["trade_qty"])
                                                * Bond2BasePrice(Convert.ToDouble(rows2[i]["price"]), 32000);

                                break;
                            default:
                                sellOpenAmt += ((short)rows2[i]["trade_qty"])
                                                * Convert.ToDouble(rows2[i]["price"]);
                                break;
                        }

                    }

                    // 歐元成本 加總
                    if ((double)rows2[i]["close_amt"] != 0)
                        closeAmt += (double)rows2[i]["close_amt"];

                    // openamt adds open value to the old position's, for AVGPrice. openAmt counts
                    // today's trades only, for AVGPrice3. tradeAmt adds the full traded quantity
                    // of each trade that still has open lots.
                    if ((double)rows2[i]["open_amt"] != 0)
                    {
                        openamt += (double)rows2[i]["open_amt"];
                        openAmt += (double)rows2[i]["open_amt"];
                        tradeAmt += (short)rows2[i]["trade_qty"];
                    }
                }

            //---Reserve for 平倉均價成本價---
            DrOIReport["BuyLotsNew"] = buyAmt;
            // LotsNew is today's net quantity seen from the row's side. Example: a long row with 5
            // bought and 2 sold today gives 3.
            DrOIReport["SellLotsNew"] = sellAmt;
            // UpdateRow reads BuyLotsNew, SellLotsNew and LotsNew to split old and new lots for
            // single-stock futures.
            DrOIReport["LotsNew"] = DrOIReport["BS"].ToString() == "B" ? buyAmt - sellAmt : sellAmt - buyAmt;
            switch (DrTrade["comm_id"].ToString())
            {
                case "US":
                case "UB":
                    // Bond averages are taken in tick units and converted back to quoted form.
                    // Example at basal 32: open value 7216 per point value on 2 lots is 3608,
                    // which BasePrice2Bond turns into 112.24.
                    DrOIReport["BuyAvgPriceNew"] = buyAmt > 0 ? BasePrice2Bond(buyOpenAmt / buyAmt, 32) : 0;
                    DrOIReport["SellAvgPriceNew"] = sellAmt > 0 ? BasePrice2Bond(sellOpenAmt / sellAmt, 32) : 0;
                    DrOIReport["AVGPriceNew"] = BasePrice2Bond((buyOpenAmt + sellOpenAmt) / (buyAmt + sellAmt), 32);
                    DrOIReport["AVGPrice"] = (int)DrOIReport["Lots"] != 0 ? BasePrice2Bond(openamt / (int)DrOIReport["Lots"] /dCommissionPoint, 32) : 0;
                    break;
                case "TY": 
                case "UN": 
                    DrOIReport["BuyAvgPriceNew"] = buyAmt > 0 ? BasePrice2Bond(buyOpenAmt / buyAmt, 320) : 0;
                    DrOIReport["SellAvgPriceNew"] = sellAmt > 0 ? BasePrice2Bond(sellOpenAmt / sellAmt, 320) : 0;
                    DrOIReport["AVGPriceNew"] = BasePrice2Bond((buyOpenAmt + sellOpenAmt) / (buyAmt + sellAmt), 320);
                    DrOIReport["AVGPrice"] = (int)DrOIReport["Lots"] != 0 ? BasePrice2Bond(openamt / (int)DrOIReport["Lots"]  / dCommissionPoint, 320) : 0;
                    break;
                case "FV": 
                    DrOIReport["BuyAvgPriceNew"] = buyAmt > 0 ? BasePrice2Bond(buyOpenAmt / buyAmt, 3200) : 0;
                    DrOIReport["SellAvgPriceNew"] = sellAmt > 0 ? BasePrice2Bond(sellOpenAmt / sellAmt, 3200) : 0;
                    DrOIReport["AVGPriceNew"] = BasePrice2Bond((buyOpenAmt + sellOpenAmt) / (buyAmt + sellAmt), 3200);
                    DrOIReport["AVGPrice"] = (int)DrOIReport["Lots"] != 0 ? BasePrice2Bond(openamt / (int)DrOIReport["Lots"]  / dCommissionPoint, 3200) : 0;
                    break;
                case "TU": 
                    DrOIReport["BuyAvgPriceNew"] = buyAmt > 0 ? BasePrice2Bond(buyOpenAmt / buyAmt, 32000) : 0;
                    DrOIReport["SellAvgPriceNew"] = sellAmt > 0 ? BasePrice2Bond(sellOpenAmt / sellAmt, 32000) : 0;
                    DrOIReport["AVGPriceNew"] = BasePrice2Bond((buyOpenAmt + sellOpenAmt) / (buyAmt + sellAmt), 32000);
                    DrOIReport["AVGPrice"] = (int)DrOIReport["Lots"] != 0 ? BasePrice2Bond(openamt / (int)DrOIReport["Lots"] / dCommissionPoint, 32000) : 0;
                    break;
                case "AD":
                    DrOIReport["BuyAvgPriceNew"] = buyAmt > 0 ? buyOpenAmt / buyAmt : 0;
                    DrOIReport["SellAvgPriceNew"] = sellAmt > 0 ? sellOpenAmt / sellAmt : 0;
                    DrOIReport["AVGPriceNew"] = (buyOpenAmt + sellOpenAmt) / (buyAmt + sellAmt);
                    DrOIReport["AVGPrice"] = (int)DrOIReport["Lots"] != 0 ? openamt / (int)DrOIReport["Lots"] / dCommissionPoint : 0;
                    break;
                default:
                    DrOIReport["BuyAvgPriceNew"] = buyAmt > 0 ? buyOpenAmt / buyAmt : 0;
                    DrOIReport["SellAvgPriceNew"] = sellAmt > 0 ? sellOpenAmt / sellAmt : 0;
                    DrOIReport["AVGPriceNew"] = (buyOpenAmt + sellOpenAmt) / (buyAmt + sellAmt);
                    // A flat row's averages are reset to zero instead of dividing by zero lots.
                    if ((int)DrOIReport["Lots"] == 0)
                    { // 避免計算錯誤則存入0 2015/12/15
                        DrOIReport["AVGPrice"] = 0;
                        DrOIReport["AVGPrice2"] = 0;
                        DrOIReport["AVGPrice3"] = 0;
                    }
                    else
                    {
                        // Average cost is the open value per lot per point. Example: 6,800,000 / 2
                        // lots / 200 = 17000.
                        DrOIReport["AVGPrice"] = openamt / (int)DrOIReport["Lots"] / dCommissionPoint;

                        if ((int)DrOIReport["LotsNew"] != 0)
                        {
                            if (openAmt == 0 || tradeAmt == 0)
                            {
                                DrOIReport["AVGPrice3"] = 0;
                            }
                            else
                            {
                                // AVGPrice3 is the open value of today's trades per traded lot per
                                // point; it prices the new lots in UpdateRow.
                                DrOIReport["AVGPrice3"] = openAmt / tradeAmt / dCommissionPoint;
                            }
                        }

                        // AVGPrice2 falls back to the current average when it has never been set.
                        if (Convert.ToDouble(DrOIReport["AVGPrice2"]) == 0)
                        {
                            DrOIReport["AVGPrice2"] = DrOIReport["AVGPrice"];
                        }
                    }
                    break;
            }


            // euro_float_margin is the realized cash from closes (sells positive, buys negative)
            // plus dividends, in the contract currency.
            DrOIReport["euro_float_margin"] = closeAmt + Convert.ToDouble(DrOIReport["sum_dividend"]);
            // 成本 is average × lots × point value, converted by the commodity's rate unless the
            // original-currency display is on.
            if (Global.PersonalSetting.IsUseOriginalCurrency == true)
                DrOIReport["成本"] = Convert.ToDouble(DrOIReport["AVGPrice"]) * Convert.ToDouble(DrOIReport["Lots"]) * dCommissionPoint;
            else
            {
                //計算匯率後並 換回台幣
                DrOIReport["成本"] = Convert.ToDouble(DrOIReport["AVGPrice"]) * Convert.ToDouble(DrOIReport["Lots"]) * dCommissionPoint * Formula.getExchangeRate(DrOIReport["Com"].ToString());
            }

            // The final UpdateRow call recomputes 漲跌 whenever the row has a positive price and
            // lots, so this value only stands otherwise.
            DrOIReport["漲跌"] = _factor * Convert.ToDouble(DrOIReport["Price"]) - Convert.ToDouble(DrOIReport["AVGPrice"]);

            // Uses the 市值 left by the previous UpdateRow, and skips the division when cost isn't
            // positive.
            if (Convert.ToDouble(DrOIReport["成本"]) > 0)
                DrOIReport["報酬率"] = _factor * ((Convert.ToDouble(DrOIReport["市值"]) - Convert.ToDouble(DrOIReport["成本"]))
                    / Convert.ToDouble(DrOIReport["成本"]));

            // Domestic rows get estimated round-trip tax and fee for the lots still held, hence
            // the factor 2 for opening and closing at AVGPrice.
            if (!lib.ConvertSafe<bool>(DrTrade["is_foreign"]))
            {
                if (DrTrade["comm_type"].ToString() == "F")
                {
                    DrOIReport["交易稅"] = Math.Round(dCommissionPoint * Convert.ToDouble(DrOIReport["AVGPrice"]) * Global.TaxFuture, MidpointRounding.AwayFromZero)
                        * Convert.ToDouble(DrOIReport["Lots"]) * 2;
                }
                else
                {
                    DrOIReport["交易稅"] = Math.Round(dCommissionPoint * Convert.ToDouble(DrOIReport["AVGPrice"]) * Global.TaxOption, MidpointRounding.AwayFromZero)
                        * Convert.ToDouble(DrOIReport["Lots"]) * 2;
                }
                if (!Global.is切換凌群後台)
                {
                    DrOIReport["手續費"] = GetFee(DrTrade["acno"].ToString(), DrTrade["comm_id"].ToString()) * Convert.ToDouble(DrOIReport["Lots"]) * 2;
                }
                else
                {
                    DrOIReport["手續費"] = GetFee(DrTrade["acno"].ToString(), DrTrade["comm_id"].ToString(),DrTrade["comm_id_month"].ToString()) * Convert.ToDouble(DrOIReport["Lots"]) * 2;
                }
                // Domestic float margin needs no currency conversion.
                DrOIReport["float_margin"] = Convert.ToDouble(DrOIReport["euro_float_margin"]);
            }
            else
            {
                // The special account/commodity cases always convert float margin by the exchange
                // rate, whatever IsUseOriginalCurrency says, and estimate fees on the lots held
                // with the same per-lot figure as above.
                if (DrTrade["acno"].ToString() == "2755470" && DrTrade["comm_id"].ToString() == "NQ")
                {
                    double ExchangeRate = Formula.getExchangeRate("NQ");
                    DrOIReport["float_margin"] = Convert.ToDouble(DrOIReport["euro_float_margin"]) * ExchangeRate;
                    DrOIReport["手續費"] = Convert.ToDouble(DrOIReport["Lots"]) * 3.2 * ExchangeRate;
                }
                else if ((DrTrade["acno"].ToString() == "0316912" || DrTrade["acno"].ToString() == "2845558" || DrTrade["acno"].ToString() == "2845668" || DrTrade["acno"].ToString() == "2907328" || DrTrade["acno"].ToString() == "2772197")
                    && (DrTrade["comm_id"].ToString() == "SCN"
                    || DrTrade["comm_id"].ToString() == "STWN"
                    || DrTrade["comm_id"].ToString() == "S"
                    || DrTrade["comm_id"].ToString() == "GC"
                    || DrTrade["comm_id"].ToString() == "MGC"
                    || DrTrade["comm_id"].ToString() == "MES"
                    || DrTrade["comm_id"].ToString() == "ES"
                    || DrTrade["comm_id"].ToString() == "NQ"
                    || DrTrade["comm_id"].ToString() == "MNQ"
                    || DrTrade["comm_id"].ToString() == "YM"
                    || DrTrade["comm_id"].ToString() == "MYM"
                    || DrTrade["comm_id"].ToString() == "CL"
                    || DrTrade["comm_id"].ToString() == "MCL"
                    || DrTrade["comm_id"].ToString() == "QM"
                    || DrTrade["comm_id"].ToString() == "DX"))
                {
                    double ExchangeRate = Formula.getExchangeRate(DrTrade["comm_id"].ToString());
                    double feeRatio = 1;
                    switch (DrTrade["comm_id"].ToString())
                    {
                        case "SCN":
                        case "STWN":
                            feeRatio = 7.0;
                            break;
                        case "S":
                            feeRatio = 4.0;
                            break;
                        case "GC":
                        case "ES":
                        case "NQ":
                        case "YM":
                        case "CL":
                        case "QM":
                        case "DX":
                            feeRatio = 3.5;
                            break;
                        case "MGC":
                        case "MES":
                        case "MNQ":
                        case "MYM":
                        case "MCL":
                            feeRatio = 1.6;
                            break;
                        default:
                            feeRatio = 4.0;
                            break;
                    }
                    DrOIReport["float_margin"] = Convert.ToDouble(DrOIReport["euro_float_margin"]) * ExchangeRate;
                    DrOIReport["手續費"] = Convert.ToDouble(DrOIReport["Lots"]) * feeRatio * ExchangeRate;
                }
                else
                {
                    // Every other foreign row converts float margin only when the
                    // original-currency display is off.
                    if (Global.PersonalSetting.IsUseOriginalCurrency == true)
                        DrOIReport["float_margin"] = Convert.ToDouble(DrOIReport["euro_float_margin"]);
                    else
                    {
                        //計算匯率後並 換回台幣
                        double ExchangeRate = Formula.getExchangeRate(DrTrade["comm_id"].ToString());
                        DrOIReport["float_margin"] = Convert.ToDouble(DrOIReport["euro_float_margin"]) * ExchangeRate;
                    }
                }
                
            }

            if (GotOIReport_7205 != null)
                GotOIReport_7205(DrOIReport["Symbol"]);
            if (GotTrade_7205 != null)
                GotTrade_7205(DrTrade);

            // Index futures fills re-run margin offsetting between the FITX-family contracts for
            // this account.
            switch (DrTrade["comm_id"].ToString())
            {
                case "FITX":    // Taiwan Index Futures
                case "FIMTX":   // Taiwan Index MTX Futures
                case "FITM":    // Taiwan Index TM Futures
                case "FIMS":
                case "FITE":    // 台灣電子類指數期貨(舊)
                case "FIZE":
                case "FITF":    // 台灣金融期貨
                case "FIZF":

                    checkMarginComp(DrTrade["acno"].ToString(), DrTrade["sales_id"].ToString());

                    break;
                default:
                    break;
            }

            if (!lib.ConvertSafe<bool>(DrTrade["is_foreign"]))
            {
                object[] key = new object[] { DrTrade["acno"].ToString(),
                                                DrTrade["order_no"].ToString() };
                // Domestic fills refresh the premium of the order they came from, found by account
                // and order number.
                ThreadCallBack.CalOrderPremium(Global.OrderTable.Rows.Find(key), false);
            }

            // Refreshes price, profit and margin with IsUpdateTrade set, which also rebuilds the
            // summary with both flags true.
            UpdateRow(DrOIReport, true);
            #region 大小台自動互抵
            if ((DrTrade["comm_id"].ToString() == "FITX" || DrTrade["comm_id"].ToString() == "FIMTX" || DrTrade["comm_id"].ToString() == "FITM"))
            {
                // The form that runs automatic offsets is created on first use and owned by the
                // main form.
                if (Global.frmMain.Frm7311 == null)
                {
                    Global.frmMain.Frm7311 = new BRIVATIX7311();
                    Global.frmMain.Frm7311.Owner = Global.frmMain;
                }

                if (Global.自動大小台互抵 == true)
                {
                    // FitxOffset is keyed by account, trader, "FITX", month and the FITX-side
                    // value three times. The side is the row's own BS when it is FITX, and the
                    // opposite side otherwise.
                    object[] key = new object[] { DrOIReport["Account"], DrOIReport["Trader"].ToString(), "FITX", DrOIReport["Com"].ToString() == "FITX" ? DrOIReport["BS"].ToString() : DrOIReport["BS"].ToString() == "B" ? "S" : "B", DrOIReport["Month"].ToString(), DrOIReport["Com"].ToString() == "FITX" ? DrOIReport["BS"].ToString() : DrOIReport["BS"].ToString() == "B" ? "S" : "B", DrOIReport["Com"].ToString() == "FITX" ? DrOIReport["BS"].ToString() : DrOIReport["BS"].ToString() == "B" ? "S" : "B" };
                    DataRow rowFitxOffset = Global.Ds.Tables["FitxOffset"].Rows.Find(key);
                    // Nothing is offset unless the table reports an executable FITX quantity above
                    // zero.
                    if (rowFitxOffset != null && (int)rowFitxOffset["CanExcQty"] > 0)
                    {
                        // When the account has no row for this trader, the row with trader "0000"
                        // is used.
                        DataRow rowAccount = Global.DsAccount.Tables[0].Rows.Find(new object[] { DrOIReport["Account"], DrOIReport["Trader"] });

                        if (rowAccount == null)
                            rowAccount = Global.DsAccount.Tables[0].Rows.Find(new object[] { DrOIReport["Account"], "0000" });

                        // Only accounts with optimum_type "N" are offset automatically. Each
                        // contract's side is the row's own when the row is that contract, and the
                        // opposite otherwise.
                        if (rowAccount != null && rowAccount["optimum_type"].ToString() == "N")
                            Global.frmMain.Frm7311.ExecFitxOffset(rowAccount["branch"].ToString(),
                            DrOIReport["Account"].ToString(), DrOIReport["Trader"].ToString(), DrOIReport["Month"].ToString(), DrOIReport["Com"].ToString() == "FITX" ? DrOIReport["BS"].ToString() : DrOIReport["BS"].ToString() == "B" ? "S" : "B", (int)rowFitxOffset["CanExcQty"],
                            DrOIReport["Month"].ToString(), DrOIReport["Com"].ToString() == "FIMTX" ? DrOIReport["BS"].ToString() : DrOIReport["BS"].ToString() == "B" ? "S" : "B", (int)rowFitxOffset["CanExcMTXQty"],
                            DrOIReport["Month"].ToString(), DrOIReport["Com"].ToString() == "FITM" ? DrOIReport["BS"].ToString() : DrOIReport["BS"].ToString() == "B" ? "S" : "B", (int)rowFitxOffset["CanExcTMFQty"], true);
                    }
                }

            }
            #endregion
        }

        #region 債券轉換體系
                
        // ex: price = 112.24 , basal = 32
        public static double Bond2BasePrice(double price, double basal)
        {
            // The digits after the point are read as a count of ticks and the whole part as basal
            // ticks per point. basal / 0.32 scales the fraction so it has as many digits as basal.
            // Example at basal 320: 112.245 gives 112 × 320 + 0.245 × 1000 = 35840 + 245 = 36085.
            double iFloorPrice = Math.Floor(price) * basal;
            double iLeftPrice = (price - Math.Floor(price)) * (basal / 0.32);
            return  iFloorPrice + iLeftPrice;

            // ex: iFloorPrice = 112 * 32 = 3584
            // ex: iLeftPrice = (112.24 - 112) * (32 / 0.32) = 0.24 * 100 = 24
            // ex: iFloorPrice + iLeftPrice = 3584 + 24 = 3608
        }
        /// <summary>
        /// Reverses Bond2BasePrice: whole points are the quotient, and the rounded remainder is
        /// written after the point, zero-padded to as many digits as basal has. Example: 36085 at
        /// basal 320 gives 112 and 245, so 112.245; a remainder of 5 would give 112.005.
        /// </summary>
        public static double BasePrice2Bond(double price, double basal)
        {
            // ex: price = 3608, basal = 32
            // ex: 位數 = basal.ToString().Length = 32.ToString().Length = 2
            string iFloorPrice = Math.Floor(price / basal).ToString();  //ex: 112
            string iLeftPrice = Math.Round(price % basal).ToString();  // ex: 24

            return Convert.ToDouble(iFloorPrice + "." + iLeftPrice.PadLeft(basal.ToString().Length, '0'));
        }

        #endregion

        /// <summary>
        /// Fee cache keyed by account number concatenated with commodity id. Both GetFee overloads
        /// read and fill it, so a fee cached by one is returned by the other. Failed lookups aren't
        /// cached and are retried on every call.
        /// </summary>
        public static Dictionary<string,int> FeeList = new Dictionary<string, int>();
        /// <summary>
        /// Per-lot commission from Global.DsAccountFee, keyed by (account, "TIMEX", commodity,
        /// "E"), with FITE, FITF and FIXI looked up as FITX. When there is no direct match, the
        /// commodity is mapped to a fallback: TXO, FIMTX, FIMTX or GGG for single-stock futures
        /// depending on IsETF, or FITX for other ids starting with "F". It returns 0 when nothing
        /// matches.
        /// </summary>
        public static int GetFee(string acno, string commodity)
        {
            int fee = 0;

            if (!FeeList.TryGetValue(acno + commodity, out fee))
            {
                //acccount_fee.rcv的FIXI要改成FITX
                DataRow rowAccountFee = Global.DsAccountFee.Tables[0].Rows.Find(new object[] { acno, "TIMEX", ((commodity != "FITE" && commodity != "FITF" && commodity != "FIXI") ? commodity : "FITX"), "E" });
                if (rowAccountFee != null)
                {
                    fee = Convert.ToInt32(rowAccountFee["commission"]);
                    // The fee is cached under the requested commodity even when a fallback
                    // supplied it.
                    FeeList.Add(acno + commodity, fee);
                }
                else if (commodity == "TX1" || commodity == "TX2" || commodity == "TX4" || commodity == "TX5" ||
                         commodity == "TXU" || commodity == "TXV" || commodity == "TXX" || commodity == "TXY" || commodity == "TXZ")
                {
                    //商品代號有變動的須改為使用原商品代號的費用

                    rowAccountFee = Global.DsAccountFee.Tables[0].Rows.Find(new object[] { acno, "TIMEX", "TXO", "E" });
                    if (rowAccountFee != null)
                    {
                        fee = Convert.ToInt32(rowAccountFee["commission"]);
                        FeeList.Add(acno + commodity, fee);
                    }
                }
                else if( commodity == "FIUD" 
                         || commodity == "FISP" 
                         || commodity == "FIBR" 
                         || commodity == "FIF1"
                         || commodity == "FIZE"
                         || commodity == "FIZF"
                         || commodity == "FIMTX1" || commodity == "FIMTX2" || commodity == "FIMTX4" || commodity == "FIMTX5" )
                         
                {
                    rowAccountFee = Global.DsAccountFee.Tables[0].Rows.Find(new object[] { acno, "TIMEX", "FIMTX", "E" });
                    if (rowAccountFee != null)
                    {
                        fee = Convert.ToInt32(rowAccountFee["commission"]);
                        FeeList.Add(acno + commodity, fee);
                    }
                }
                else if( commodity != "FITF"
                        && ( commodity.EndsWith("F")
                            || commodity.EndsWith("1")
                            || commodity.EndsWith("2")
                            || commodity.EndsWith("3")
                            || commodity.EndsWith("4")
                            )
                ) 
                {
                    TMessagePacket packet = new TMessagePacket();
                    // mm是否為個股期ETF sets the packet's IsETF flag for this commodity. ETF futures are
                    // charged the FIMTX fee, other single-stock futures the GGG fee.
                    packet.mm是否為個股期ETF(commodity);

                    if (packet.IsETF)
                    {
                        rowAccountFee = Global.DsAccountFee.Tables[0].Rows.Find(new object[] { acno, "TIMEX", "FIMTX", "E" });
                    }
                    else
                    {
                        rowAccountFee = Global.DsAccountFee.Tables[0].Rows.Find(new object[] { acno, "TIMEX", "GGG", "E" });
                    }

                    if (rowAccountFee != null)
                    {
                        fee = Convert.ToInt32(rowAccountFee["commission"]);
                        FeeList.Add(acno + commodity, fee);
                    }
                }
                else if (commodity.StartsWith("F"))
                {
                    rowAccountFee = Global.DsAccountFee.Tables[0].Rows.Find(new object[] { acno, "TIMEX", "FITX", "E" });

                    if (rowAccountFee != null)
                    {
                        fee = Convert.ToInt32(rowAccountFee["commission"]);
                        FeeList.Add(acno + commodity, fee);
                    }
                }

            }
            return fee;
        }
        /// <summary>
        /// Commission for the other back office. User types xx使用者分類.證券自營 and xx使用者分類.期貨自營 pay
        /// nothing. The commodity's com_fee_kind is read from Global.DsCommodity, and the cache and
        /// the fee table with type "N" are searched by commodity, then by fee kind. A zero result
        /// falls back to the two-argument overload, but a commodity missing from DsCommodity
        /// returns 0 before that fallback.
        /// </summary>
        public static int GetFee(string acno, string commodity, string month)
        {
            int fee = 0;

            xx使用者分類 tmp0 = Global.UserType;
            if (tmp0 == xx使用者分類.證券自營 || tmp0 == xx使用者分類.期貨自營)
                return 0;

            string cys = String.Empty;
            string commondty_fee_kind = string.Empty;
            
            cys = "N";

            try
            {
                DataRow[] drs = Global.DsCommodity.Tables[0].Select("commodity='" + commodity + "' AND (cp='F' OR cp='C' OR cp='P')");
                //2015/12/9 更改抓取計算費用判斷的科目參數
                if (drs != null && drs.Length > 0)
                {
                    commondty_fee_kind = drs[0]["com_fee_kind"].ToString();
                }
                else
                {
                    return fee;
                }

                // The cache is checked under the commodity, then under the fee kind. A hit under
                // either skips the table lookups.
                if (!FeeList.TryGetValue(acno + commodity, out fee) && !FeeList.TryGetValue(acno + commondty_fee_kind, out fee))
                {
                    //使用原來的商品代號取得手續費
                    DataRow rowAccountFee = Global.DsAccountFee.Tables[0].Rows.Find(new object[] { acno, "TIMEX", commodity , cys});

                    if (rowAccountFee != null)
                    {
                        fee = Convert.ToInt32(rowAccountFee["commission"]);
                        FeeList.Add(acno + commodity, fee);
                    }
                    else
                    {//使用commondty_fee_kind的科目計費
                        rowAccountFee = Global.DsAccountFee.Tables[0].Rows.Find(new object[] { acno, "TIMEX", commondty_fee_kind, cys });

                        if (rowAccountFee != null)
                        {
                            fee = Convert.ToInt32(rowAccountFee["commission"]);
                            FeeList.Add(acno + commondty_fee_kind, fee);
                        }
                        else
                        {
                            // Neither key matched, so fee stays zero and the old fee table is used
                            // below.
                            Logger.TraceLog(new object[] { "OIReport.cs GetFee() 新版找不到商品，使用舊版手續費 : ", acno, commodity,month});
                        }
                    }
                }


            }
            catch (Exception e)
            {
                // Any exception also leaves fee at zero, so the fallback below still supplies a
                // fee.
                Logger.TraceLog(new object[] { "OIReport.cs GetFee(): ", e.Message, e.StackTrace });
            }

            if (fee == 0)
            {
                fee = GetFee(acno,commodity);
                Logger.TraceLog(new object[] { "OIReport.cs GetFee() 舊版手續費 : ", fee.ToString() });
            }
            return fee;
        }

        /// <summary>
        /// Commodity ids with their per-lot margin "cim", filled once by SortMargin and read in
        /// descending cim order by checkMarginComp.
        /// </summary>
        public static DataTable SortedMarginComm = new DataTable();
        /// <summary>
        /// Builds SortedMarginComm only while it is empty, so margins loaded later are not picked
        /// up. Column 0 of Global.DtCommodityDistinct is read as the commodity and column 2 as its
        /// margin.
        /// </summary>
        public static void SortMargin()
        {
            DataRow DrSort = SortedMarginComm.NewRow();
            try
            {
                if (SortedMarginComm.Rows.Count == 0)
                {
                    if (SortedMarginComm.Columns.Count == 0)
                    {
                        SortedMarginComm.Columns.Add("com", typeof(string));
                        SortedMarginComm.Columns.Add("cim", typeof(decimal));
                    }

                    DataRow[] drMarginComm = Global.DtCommodityDistinct.Select("(com ='FITX' or com ='FITF' or com ='FITE' or com ='FIMTX' or com ='FITM' or com = 'FIMS') ", "");
                    foreach (DataRow dr in drMarginComm)
                    {
                        DrSort = SortedMarginComm.NewRow();
                        DrSort["com"] = dr.ItemArray[0].ToString();

                        // multiplier 一樣要乘上去，證交所計算保證金用倍數的保證金額計算。
                        if (dr.ItemArray[0].ToString() == "FIMS")
                            DrSort["cim"] = Convert.ToDecimal(dr.ItemArray[2]) * 32;
                        else
                            DrSort["cim"] = Convert.ToDecimal(dr.ItemArray[2]);

                        // Only a new, still-detached row is added, so each commodity appears once.
                        if (DrSort.RowState == DataRowState.Detached)
                            SortedMarginComm.Rows.Add(DrSort);
                    }
                    // Commits the rows so they count as unchanged.
                    SortedMarginComm.AcceptChanges();
                }
            }
            catch (Exception e)
            {
                Global.swLog.WriteLine("ThreadCallBack.cs SortMargin(): " + e.Message + e.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }

        }
        /// <summary>
        /// Pairs opposite-side index futures of one account to reduce margin. Every row's offset
        /// counters are first reset. Then, with commodities taken in descending margin, each row is
        /// matched against opposite-side rows of every commodity, using free lots: lots minus
        /// day-trade lots minus lots already matched.
        /// </summary>
        public static void checkMarginComp(string acno, string sales_id)
        {
            SortMargin();
            try
            {
                foreach (DataRow row in Global.OIReport.Select("Account ='" + acno + "' and Trader='" + sales_id + "'"))
                {
                    // Counters start from zero on every call, so offsets always reflect the
                    // current positions.
                    row["f_comp_minus"] = 0;
                    row["f_comp_plus"] = 0;
                    row["reduce_im_amt"] = 0;
                }

                foreach (DataRow row1 in SortedMarginComm.Select("", "cim desc"))
                {

                    foreach (DataRow row2 in Global.OIReport.Select("Account ='" + acno + "' and Trader='" + sales_id + "' and com ='" + row1["com"].ToString() + "'"))
                    {
                        string BS = (row2["bs"].ToString() == "B") ? "S" : "B";


                        foreach (DataRow row3 in SortedMarginComm.Select("", "cim desc"))
                        {
                            foreach (DataRow row4 in Global.OIReport.Select("Account ='" + acno + "' and Trader='" + sales_id + "' and com ='" + row3["com"].ToString() + "' and BS ='" + BS + "'"))
                            {
                                // Lots already matched on either side of a row can't be matched
                                // again.
                                int Lots1 = Convert.ToInt32(row2["Lots"]) - Convert.ToInt32(row2["LotsDayTrade"]) - Convert.ToInt32(row2["f_comp_plus"]) - Convert.ToInt32(row2["f_comp_minus"]);
                                int Lots2 = Convert.ToInt32(row4["Lots"]) - Convert.ToInt32(row4["LotsDayTrade"]) - Convert.ToInt32(row4["f_comp_plus"]) - Convert.ToInt32(row4["f_comp_minus"]);

                                // Example: FITX long 2 and FIMTX short 5, with FITX higher in cim,
                                // match 2. FIMTX gets f_comp_minus 2 and relief 2 × its cim, FITX
                                // gets f_comp_plus 2. Later FIMTX has 3 free lots against FITX's
                                // 0, so nothing more is matched.
                                if (Lots1 > 0 && Lots2 > 0)
                                {
                                    int compLots = Math.Min(Lots1, Lots2);
                                    row4["f_comp_minus"] = Convert.ToInt32(row4["f_comp_minus"]) + compLots;
                                    row2["f_comp_plus"] = Convert.ToInt32(row2["f_comp_plus"]) + compLots;
                                    // Relief is overwritten from the row's cumulative f_comp_minus
                                    // times that commodity's cim, so repeated matches add up
                                    // correctly.
                                    row4["reduce_im_amt"] = Convert.ToInt32(row4["f_comp_minus"]) * Convert.ToDecimal(row3["cim"]);
                                }
                            }
                        }
                    }
                }



            }
            catch (Exception e)
            {
                Global.swLog.WriteLine("ThreadCallBack.cs checkMarginComp(): " + e.Message + e.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }

        }

        /// <summary>
        /// Refreshes money_flow in the trader "0000" summary rows from the back office. Only
        /// changed accounts are rebuilt with UpdateSum, with both flags false, so order and trade
        /// totals keep their stored values. The "0000" rows sorted by account make dView.Find work
        /// by account number.
        /// </summary>
        public static void UpdateMoneyFlow()
        {
            if (Global.DsOIReportSum != null && Global.DsOIReportSum.Tables[0].Rows.Count > 1)
            {
                DataView dView = new DataView(Global.DsOIReportSum.Tables[0], "trader='0000'", "account", DataViewRowState.CurrentRows);
                try
                {
                    DataSet ds = new DataSet();
                    if (!Global.is切換凌群後台)
                    {
                        // Each query row is a (branch, account) pair from the "0000" summary rows.
                        string[][] QueryTable = new string[dView.Count][];
                        for (int i = 0; i < dView.Count; i++)
                        {
                            QueryTable[i] = new string[2];
                            QueryTable[i][0] = dView[i]["branch"].ToString();
                            QueryTable[i][1] = dView[i]["account"].ToString();
                        }

                        ds = Global.wsRouting.sybaseQueryCusCash("sybase_brivatix", QueryTable);

                        int rowIndex;
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // Accounts not in the view return -1 and are skipped.
                            rowIndex = dView.Find(ds.Tables[0].Rows[i]["account"]);

                            // Values are compared as integers, and only a changed flow triggers a
                            // summary rebuild.
                            if (rowIndex >= 0 && Convert.ToInt32(dView[rowIndex]["money_flow"]) != Convert.ToInt32(ds.Tables[0].Rows[i]["money_flow"]))
                            {
                                dView[rowIndex]["money_flow"] = ds.Tables[0].Rows[i]["money_flow"];
                                UpdateSum(dView[rowIndex]["account"].ToString(), dView[rowIndex]["trader"].ToString(), false, false);
                            }
                        }
                    }
                    else
                    {
                        // The other back office goes through Global.edsQuery; this method does
                        // nothing more with ds on that path.
                        Global.edsQuery.mm查凌群後台_客戶財務查詢_更新moneyflow(ds);
                    }
                }
                catch (Exception e)
                {
                    // Query failures are logged, and money_flow keeps its previous values.
                    Logger.TraceLog(e.ToString());                
                }

            }
        }


    }
}
