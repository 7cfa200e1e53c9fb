/*
 * Builds the price ladder behind the bid/ask grid and turns clicks on it into orders.
 * DtOwnBidAskNewRow clears DtOwnBidAsk and the per-ladder state. It then picks an upper and lower
 * price from the quote row, the commodity table or a fixed span of ticks around a reference price,
 * and fills one row per price from top to bottom below a header row. It also sets PriceMark bits
 * on the limit rows and the last-trade row and records the last-trade row index. NewOrder reads
 * the clicked row's price, checks it against the manual limit, calls SendOrder and highlights the
 * clicked cell; the SendOrder overloads check quantity and account before handing off to the
 * overload that takes open/close, account, sales ID and branch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Linq;
using BRIVATIX.Lib;
using BRIVATIX.Order;


namespace BRIVATIX
{
    public partial class MiniTradePlus : UserControl
    {
        /// <summary>
        /// Rebuilds DtOwnBidAsk for the current Packet. With no quote row, only symbols containing
        /// '/' get a ladder. With a quote row, the limits come from the quote, from the commodity
        /// table, or from a span of ticks around a price. Rows run from TopmostPrice down to
        /// ButtommostPrice, and the grid is then scrolled and re-marked. Any exception is caught
        /// and the method simply returns.
        /// </summary>
        private void DtOwnBidAskNewRow()
        {
            try
            {
                // Resets the ladder indices, drag position and volume counters before the table is
                // refilled, so nothing points at rows of the previous ladder.
                idxMarketPrice = -1;
                idxMinBid = 0;
                idxMaxBid = 0;
                idxMinAsk = 0;
                idxMaxAsk = 0;
                RowDragOver = -1;
                ColDragOver = -1;
                // hitHistory holds grid HitTestInfo positions, which stop matching once the rows
                // are rebuilt, so it is replaced rather than kept.
                hitHistory = new Dictionary<string, HitTestInfo>();
                htChgPriceBatchNo = new Hashtable();
                bool isSpread = false;
                totalSz = 0;
                volSz = -1;
                DtOwnBidAsk.Clear();
                idxMarketPrice = -1;
                // rowQuote is looked up by symbol only when it is not already set, so a row cached
                // for this control is reused.
                if (rowQuote == null)
                    rowQuote = Global.Ds.Tables["Quote"].Rows.Find(Packet.Symbol);
                double RefPrice = 0;

                if (rowQuote == null)
                {
                    // With no quote row, only a symbol containing '/' gets a ladder; any other
                    // symbol leaves DtOwnBidAsk empty.
                    if (Packet.Symbol.IndexOf('/') > -1)
                    {
                        double referencePrice = 0;

                        // RefPrice is still 0 here, so the tick is taken at price 0 and the span
                        // below is centred on 0.
                        xx最小跳動點數 = Formula.getTickPrice(Packet, RefPrice);
                        if (Packet.Is個股期貨) //66352
                        {
                            // Splits the symbol on '/' and builds a second symbol from the first
                            // part minus its last two characters plus the second part. For
                            // example, "AB12/34" gives FSymb "AB12" and StSymb "AB34". Both are
                            // looked up in the commodity table.
                            String[] arrSymb = Packet.Symbol.Split('/');
                            if (arrSymb.Length == 2)
                            {
                                try
                                {
                                    String FSymb = arrSymb[0];
                                    String StSymb = arrSymb[0].Substring(0, arrSymb[0].Length - 2) + arrSymb[1];
                                    DataRow rowFSymb = Global.DsCommodity.Tables[0].Rows.Find(FSymb);
                                    DataRow rowStSymb = Global.DsCommodity.Tables[0].Rows.Find(StSymb);
                                    if (rowFSymb != null && rowStSymb != null)
                                    {
                                        // The span runs from the second leg's up limit minus the
                                        // first leg's down limit, plus 2.01, down to the mirrored
                                        // difference minus 2.01. For example, second leg 110/90
                                        // and first leg 105/95 give 17.01 down to -17.01.
                                        TopmostPrice = Convert.ToDouble(rowStSymb["uplimit_price"]) - Convert.ToDouble(rowFSymb["downlimit_price"]) + 2.01;
                                        ButtommostPrice = Convert.ToDouble(rowStSymb["downlimit_price"]) - Convert.ToDouble(rowFSymb["uplimit_price"]) - 2.01;
                                    }
                                    else
                                    {
                                        // If either leg is not found, the split does not give two
                                        // parts, or the lookup throws, a fixed ±200 span is used.
                                        TopmostPrice = 200;
                                        ButtommostPrice = -200;
                                    }
                                }
                                catch (Exception spEx)
                                {
                                    TopmostPrice = 200;
                                    ButtommostPrice = -200;
                                }
                            }
                            else
                            {
                                TopmostPrice = 200;
                                ButtommostPrice = -200;
                            }

                        }
                        else
                        {
                            // Centres 1500 ticks either side of referencePrice, which is 0 in this
                            // branch. Bond products widen the bounds outward to whole numbers.
                            TopmostPrice = (referencePrice) + (xx最小跳動點數 * 1500);
                            ButtommostPrice = (referencePrice) - (xx最小跳動點數 * 1500);
                            if (Packet.Is債券)
                            {
                                TopmostPrice = Math.Ceiling(TopmostPrice);
                                ButtommostPrice = Math.Floor(ButtommostPrice);
                            }
                        }
                        isCrossFutures = true;
                        價格格式 = lib.PriceFormat(Packet);//65038 格式有問題
                        dgBidAsk.Cols["Price"].Format = 價格格式;

                        //欄位長度測試
                        SizeF textsize = this.CreateGraphics().MeasureString(RefPrice.ToString(dgBidAsk.Cols["Price"].Format), dgBidAsk.Styles["Fixed"].Font);
                        if (dgBidAsk.Cols["Price"].Width < (int)textsize.Width + 18) dgBidAsk.Cols["Price"].Width = (int)textsize.Width + 18;

                        if (DtOwnBidAsk.Rows.Count > 3) //price在放入format之前，datarow會把04或6400及1265-06中的.帶1進來
                            return;

                        // The filter "1=2" hides every row while the table is being filled, and it
                        // is cleared again once filling is done.
                        DtOwnBidAsk.DefaultView.RowFilter = "1=2";//交易量存在報價但未存在委託書時，會待交易量消失時才會消失，故意先清空表格。
                        // Row 0 is a header row whose price is ushort.MaxValue. It is kept in
                        // place by Frozen = 1 below and sits before the real prices, which start
                        // at row 1.
                        DtOwnBidAsk.Rows.Add(new object[] { 0, 0, 0, 0, 0, 0, 0, ushort.MaxValue, 0, 0, 0, 0, 0, 0, 0, 0 });

                        // Walks prices downward, adding one row per step. Each step is rounded, so
                        // repeated subtraction of ticks does not accumulate floating-point drift.
                        for (double i = TopmostPrice; i >= ButtommostPrice; )
                        {
                            DtOwnBidAsk.Rows.Add(new object[] { 0, 0, 0, 0, 0, 0, 0, i, 0, 0, 0, 0, 0, 0, 0, 0 });
                            if (Packet.IsForeign)
                            {
                                // Foreign products with CP 'F' step by the fixed xx最小跳動點數, rounded
                                // to Packet.m digits. Others ask getTickPrice at a price just
                                // below the current one, so a step that starts on a tick-band
                                // boundary uses the lower band's tick.
                                if (Packet.CP == 'F') i = Math.Round(i - xx最小跳動點數, Packet.m);//65039:int i++
                                else i = Math.Round(i - Formula.getTickPrice(Packet, i - 0.0001), 4);

                                // For bonds, the two digits after the decimal point are read from
                                // the string padded to 8 characters. If they are "99"
                                // (non-negative) or "32" (negative), the price drops a further
                                // 0.68. For example, 101.99 becomes 101.31.
                                if (Packet.Is債券 && ((i >= 0 && i.ToString().PadRight(8, '0').Substring(i.ToString().PadRight(8, '0').IndexOf('.') + 1, 2) == "99")
                                        || (i < 0 && i.ToString().PadRight(8, '0').Substring(i.ToString().PadRight(8, '0').IndexOf('.') + 1, 2) == "32")))//99轉到下一檔00
                                    i = Math.Round(i - 0.68, Packet.m);
                            }
                            else
                            {
                                // Stock-futures spreads on this path always step by 0.01. Other
                                // domestic products step by the tick just below the current price,
                                // rounded to 4 digits.
                                if (isCrossFutures && Packet.Is個股期貨)
                                    i = Math.Round(i - 0.01, 4);
                                else
                                {
                                    i = Math.Round(i - Formula.getTickPrice(Packet, i - 0.0001), 4);//65039改request後，價格浮動
                                }
                            }
                        }

                        // With no limit prices known, the first price row and the last row get the
                        // upper (0x0020) and lower (0x0040) flags. The bits are ORed in, so any
                        // existing PriceMark bits are kept.
                        DtOwnBidAsk.Rows[1]["PriceMark"] = (ushort)DtOwnBidAsk.Rows[1]["PriceMark"] | 0x0020;//記錄塗紅
                        DtOwnBidAsk.Rows[DtOwnBidAsk.Rows.Count - 1]["PriceMark"] = (ushort)DtOwnBidAsk.Rows[DtOwnBidAsk.Rows.Count - 1]["PriceMark"] | 0x0040;

                        DtOwnBidAsk.AcceptChanges();
                        DtOwnBidAsk.DefaultView.RowFilter = "";

                        dgBidAsk.Rows.Frozen = 1;

                    }
                }
                else
                {
                    // The quote's ReferencePrice sets the tick. Foreign products snap it to a tick
                    // multiple: with a tick of 0.25, 100.37 gives Round(401.48) = 401, so 401 ×
                    // 0.25 = 100.25.
                    RefPrice = (double)rowQuote["ReferencePrice"];

                    xx最小跳動點數 = Formula.getTickPrice(Packet, RefPrice);
                    if (Packet.IsForeign)//小數位數較多的商品需要重新算
                    {
                        //63882改回原本
                        RefPrice = Math.Round(RefPrice / xx最小跳動點數) * xx最小跳動點數;
                    }

                    // A zero reference price falls back to the bid price, then the ask price, when
                    // either is positive; otherwise it stays 0.
                    if (RefPrice == 0) //X貴金屬日盤開盤，假開第一筆空值(昨日空白)，此時取買或賣價
                    {
                        if ((double)rowQuote["BidPrice"] > 0)
                            RefPrice = (double)rowQuote["BidPrice"];
                        else if ((double)rowQuote["AskPrice"] > 0)
                            RefPrice = (double)rowQuote["AskPrice"];
                    }

                    double limitUp = (double)rowQuote["TopmostPrice"];
                    double limitUp2 = (double)rowQuote["TopmostPrice2"];

                    double limitUp3 = (double)rowQuote["TopmostPrice3"];
                    double limitdown = (double)rowQuote["ButtommostPrice"];
                    double limitdown2 = (double)rowQuote["ButtommostPrice2"];
                    double limitdown3 = (double)rowQuote["ButtommostPrice3"];

                    // Uses the third limit if it is positive, else the second if positive, else
                    // the first. For example, up3 = 0, up2 = 120 and up = 110 give TopmostPrice
                    // 120. The same order applies to the lower limit.
                    TopmostPrice = limitUp3 > 0 ? limitUp3 : limitUp2 > 0 ? limitUp2 : limitUp;
                    ButtommostPrice = limitdown3 > 0 ? limitdown3 : limitdown2 > 0 ? limitdown2 : limitdown;

                    if (!Packet.IsForeign) //國內期才檢查報價漲跌停
                    {
                        // Only domestic products fall back to the commodity table's
                        // uplimit_price/downlimit_price when either quote limit is 0. DBNull
                        // fields and a missing row leave the zero in place.
                        if (TopmostPrice == 0 || ButtommostPrice == 0)
                        {
                            Logger.TraceLog(new object[] { "報價漲跌停為0，取db值", Packet.Symbol });

                            DataRow sRow = Global.DsCommodity.Tables[0].Rows.Find(Packet.Symbol);
                            try
                            {
                                if (sRow != null)
                                {
                                    if (sRow["uplimit_price"] != DBNull.Value)
                                        TopmostPrice = Convert.ToDouble(sRow["uplimit_price"]);
                                    if (sRow["downlimit_price"] != DBNull.Value)
                                        ButtommostPrice = Convert.ToDouble(sRow["downlimit_price"]);
                                }
                            }
                            catch (Exception ex) { }
                        }
                    }

                    //造market參照價及掛單價，需與交易所位數一致
                    int li_PriceAbbr = 0, li_Tick = 0;

                    // GetNumberNM fills li_PriceAbbr and li_Tick from the tick size. li_Tick is
                    // then used as the number of decimal digits for rounding prices.
                    lib.GetNumberNM(xx最小跳動點數, ref li_PriceAbbr, ref li_Tick);

                    //2011/11/29 65038 100.4995 但是個股長幣別為6位，會把5當成掛單價，匡完後就剩一個掛單價格
                    if (Packet.IsForeign)
                        RefPrice = Math.Round(Math.Round(RefPrice / xx最小跳動點數) * xx最小跳動點數, li_Tick);

                    // The list is matched with commas on both sides of the commodity code, so only
                    // a whole entry matches. With that wrapping, ",AB," is not found inside
                    // ",ABC,". A match allows the lower bound to stay negative.
                    if (Global.可負值商品清單.Contains("," + Packet.Commodity + ","))
                    {
                        isSpread = true;
                    }
                    isCrossFutures = false;
                    // Symbols containing '/' use the last trade price, or RefPrice when it is 0,
                    // and set isCrossFutures. That flag later changes the step and the choice of
                    // last price.
                    if (Packet.Symbol.IndexOf('/') > -1)
                    {
                        double referencePrice = (double)rowQuote["Price"];
                        if (referencePrice == 0) referencePrice = RefPrice;
                        if (Packet.Is個股期貨)//66352
                        {
                            String[] arrSymb = Packet.Symbol.Split('/');
                            if (arrSymb.Length == 2)
                            {
                                try
                                {
                                    String FSymb = arrSymb[0];
                                    String StSymb = arrSymb[0].Substring(0, arrSymb[0].Length - 2) + arrSymb[1];
                                    DataRow rowFSymb = Global.DsCommodity.Tables[0].Rows.Find(FSymb);
                                    DataRow rowStSymb = Global.DsCommodity.Tables[0].Rows.Find(StSymb);
                                    if (rowFSymb != null && rowStSymb != null)
                                    {
                                        TopmostPrice = Convert.ToDouble(rowStSymb["uplimit_price"]) - Convert.ToDouble(rowFSymb["downlimit_price"]) + 2.01;
                                        ButtommostPrice = Convert.ToDouble(rowStSymb["downlimit_price"]) - Convert.ToDouble(rowFSymb["uplimit_price"]) - 2.01;
                                    }
                                    else
                                    {
                                        TopmostPrice = 200;
                                        ButtommostPrice = -200;
                                    }
                                }
                                catch (Exception spEx)
                                {
                                    TopmostPrice = 200;
                                    ButtommostPrice = -200;
                                }
                            }
                            else
                            {
                                TopmostPrice = 200;
                                ButtommostPrice = -200;
                            }

                        }
                        else
                        {
                            // Non-stock spreads span 1500 ticks around the last price. For
                            // example, tick 0.5 at price 10 gives 760 to -740, and bond products
                            // round these outward to whole numbers.
                            TopmostPrice = referencePrice + (xx最小跳動點數 * 1500);
                            ButtommostPrice = referencePrice - (xx最小跳動點數 * 1500);

                            if (Packet.Is債券)
                            {
                                TopmostPrice = Math.Ceiling(TopmostPrice);
                                ButtommostPrice = Math.Floor(ButtommostPrice);
                            }
                        }
                        isCrossFutures = true;
                    }
                    else
                    {
                        // For single symbols, a zero TopmostPrice means no limit arrived. If
                        // RefPrice is also not positive, the method returns without building any
                        // rows.
                        double referencePrice = (double)rowQuote["Price"];
                        if (TopmostPrice == 0) //如果上一個商品沒收到第一筆報價，會有空值
                        {
                            if (RefPrice <= 0) return;//跳出不建table

                            if (referencePrice == 0) referencePrice = RefPrice;

                            // For foreign products, the tick is taken at the last price, the price
                            // is snapped to it, and the tick is then retaken at the snapped price
                            // unless CP is 'F' and the price is at least 10.
                            if (Packet.IsForeign)
                            {
                                xx最小跳動點數 = Formula.getTickPrice(Packet, referencePrice);
                                referencePrice = Math.Round(referencePrice / xx最小跳動點數) * xx最小跳動點數;

                                if (Packet.CP != 'F' || referencePrice < 10)
                                {
                                    xx最小跳動點數 = Formula.getTickPrice(Packet, referencePrice);
                                }
                            }


                            //NQ、MNQ 沒有漲跌停價格的報價，上下各取兩倍檔數
                            if (Packet.Commodity == "NQ" || Packet.Commodity == "MNQ")
                            {
                                TopmostPrice = (referencePrice) + (xx最小跳動點數 * 3000);
                                ButtommostPrice = (referencePrice) - (xx最小跳動點數 * 3000);
                            }
                            else
                            {
                                TopmostPrice = (referencePrice) + (xx最小跳動點數 * 1500);
                                ButtommostPrice = (referencePrice) - (xx最小跳動點數 * 1500);
                            }

                            // Unless the commodity is in the negative-price list, a lower bound
                            // below 0 is clamped to 0. For example, tick 0.25 around 100 gives
                            // -275, which becomes 0.
                            if (!isSpread && ButtommostPrice < 0)
                                ButtommostPrice = 0;
                        }
                        else if (referencePrice != 0)
                        {
                            // When the last price lies outside the received limits, the ladder is
                            // recentred 1500 ticks around the last price and the event is logged,
                            // so the traded price is still on the ladder.
                            if (referencePrice > TopmostPrice || referencePrice < ButtommostPrice)
                            {
                                TopmostPrice = (referencePrice) + (xx最小跳動點數 * 1500);
                                ButtommostPrice = (referencePrice) - (xx最小跳動點數 * 1500);
                                if (!isSpread && ButtommostPrice < 0)
                                    ButtommostPrice = 0;
                                Logger.TraceLog(string.Format("72052 Symbol:{0}, 價格超過漲跌幅!! T:{1}, B:{2}, 成:{3}", Packet.Symbol, TopmostPrice, ButtommostPrice, referencePrice));
                            }
                        }

                    }

                    // Each bound is rounded using the decimal count of the tick at its own price
                    // level, since the tick may differ between the top and the bottom of the
                    // range.
                    double TY_xx最小跳動點數 = Formula.getTickPrice(Packet, TopmostPrice);
                    int TY_PriceAbbrLen = 0;
                    int TY_Tick = 0;
                    lib.GetNumberNM(TY_xx最小跳動點數, ref TY_PriceAbbrLen, ref TY_Tick);
                    TopmostPrice = Math.Round(TopmostPrice, TY_Tick);

                    double BY_xx最小跳動點數 = Formula.getTickPrice(Packet, ButtommostPrice);
                    int BY_PriceAbbrLen = 0;
                    int BY_Tick = 0;
                    lib.GetNumberNM(BY_xx最小跳動點數, ref BY_PriceAbbrLen, ref BY_Tick);
                    ButtommostPrice = Math.Round(ButtommostPrice, BY_Tick);

                    價格格式 = lib.PriceFormat(Packet);//65038 格式有問題
                    dgBidAsk.Cols["Price"].Format = 價格格式;

                    //欄位長度測試
                    SizeF textsize = this.CreateGraphics().MeasureString(RefPrice.ToString(dgBidAsk.Cols["Price"].Format), dgBidAsk.Styles["Fixed"].Font);
                    if (dgBidAsk.Cols["Price"].Width < (int)textsize.Width + 18) dgBidAsk.Cols["Price"].Width = (int)textsize.Width + 18;

                    if (DtOwnBidAsk.Rows.Count > 3) //price在放入format之前，datarow會把04或6400及1265-06中的.帶1進來
                        return;

                    DtOwnBidAsk.DefaultView.RowFilter = "1=2";//交易量存在報價但未存在委託書時，會待交易量消失時才會消失，故意先清空表格。
                    // In this branch the header row's price is double.MaxValue. As in the other
                    // branch, it becomes row 0, above all real prices.
                    DtOwnBidAsk.Rows.Add(new object[] { 0, 0, 0, 0, 0, 0, 0, double.MaxValue, 0, 0, 0, 0, 0, 0, 0, 0 });


                    for (double i = TopmostPrice; i >= ButtommostPrice; )
                    {
                        DtOwnBidAsk.Rows.Add(new object[] { 0, 0, 0, 0, 0, 0, 0, i, 0, 0, 0, 0, 0, 0, 0, 0 });
                        if (Packet.IsForeign)
                        {
                            //65039
                            if (Packet.CP == 'F' || Packet.CP == 'Y') i = Math.Round(i - xx最小跳動點數, li_Tick);//65039:int i++
                            else i = Math.Round(i - Formula.getTickPrice(Packet, i - 0.0001), li_Tick);

                            if (Packet.Is債券 && ((i >= 0 && i.ToString().PadRight(8, '0').Substring(i.ToString().PadRight(8, '0').IndexOf('.') + 1, 2) == "99")//99轉到下一檔00
                                || (i < 0 && i.ToString().PadRight(8, '0').Substring(i.ToString().PadRight(8, '0').IndexOf('.') + 1, 2) == "32")))
                                i = Math.Round(i - 0.68, li_Tick);
                        }
                        else
                        {
                            if (isCrossFutures && Packet.Is個股期貨)//66352
                                i = Math.Round(i - 0.01, 4);
                            else
                            {
                                i = Math.Round(i - Formula.getTickPrice(Packet, i - 0.0001), 4);//65039改request後，價格浮動
                            }
                        }
                    }

                    // Changes are accepted and the filter is cleared before any Find lookups, so
                    // the view sees every row.
                    DtOwnBidAsk.AcceptChanges();
                    DtOwnBidAsk.DefaultView.RowFilter = "";

                    try //外幣債券第一筆價格會跳數值
                    {
                        // Each positive limit price is located with DefaultView.Find and gets the
                        // upper (0x0020) or lower (0x0040) flag. If any limit price is not on the
                        // ladder, Find returns -1, the row indexer throws, and the catch flags
                        // only the first price row and the last row instead.
                        if (limitUp > 0)
                            DtOwnBidAsk.Rows[DtOwnBidAsk.DefaultView.Find(limitUp)]["PriceMark"] = (ushort)DtOwnBidAsk.Rows[DtOwnBidAsk.DefaultView.Find(limitUp)]["PriceMark"] | 0x0020;
                        if (limitUp2 > 0)
                            DtOwnBidAsk.Rows[DtOwnBidAsk.DefaultView.Find(limitUp2)]["PriceMark"] = (ushort)DtOwnBidAsk.Rows[DtOwnBidAsk.DefaultView.Find(limitUp2)]["PriceMark"] | 0x0020;
                        if (limitUp3 > 0)
                            DtOwnBidAsk.Rows[DtOwnBidAsk.DefaultView.Find(limitUp3)]["PriceMark"] = (ushort)DtOwnBidAsk.Rows[DtOwnBidAsk.DefaultView.Find(limitUp3)]["PriceMark"] | 0x0020;
                        if (limitdown > 0)
                            DtOwnBidAsk.Rows[DtOwnBidAsk.DefaultView.Find(limitdown)]["PriceMark"] = (ushort)DtOwnBidAsk.Rows[DtOwnBidAsk.DefaultView.Find(limitdown)]["PriceMark"] | 0x0040;
                        if (limitdown2 > 0)
                            DtOwnBidAsk.Rows[DtOwnBidAsk.DefaultView.Find(limitdown2)]["PriceMark"] = (ushort)DtOwnBidAsk.Rows[DtOwnBidAsk.DefaultView.Find(limitdown2)]["PriceMark"] | 0x0040;
                        if (limitdown3 > 0)
                            DtOwnBidAsk.Rows[DtOwnBidAsk.DefaultView.Find(limitdown3)]["PriceMark"] = (ushort)DtOwnBidAsk.Rows[DtOwnBidAsk.DefaultView.Find(limitdown3)]["PriceMark"] | 0x0040;
                    }
                    catch (Exception ex)
                    {

                        DtOwnBidAsk.Rows[1]["PriceMark"] = (ushort)DtOwnBidAsk.Rows[1]["PriceMark"] | 0x0020;//記錄塗紅
                        DtOwnBidAsk.Rows[DtOwnBidAsk.Rows.Count - 1]["PriceMark"] = (ushort)DtOwnBidAsk.Rows[DtOwnBidAsk.Rows.Count - 1]["PriceMark"] | 0x0040;
                    }
                    DtOwnBidAsk.AcceptChanges();

                    dgBidAsk.Rows.Frozen = 1;

                    // For spreads the last price may be negative, so any non-zero Price is taken.
                    // Other products need a positive Price and otherwise use ReferencePrice.
                    if (isCrossFutures) //66352
                        最新報價 = (double)rowQuote["Price"] != 0 ? (double)rowQuote["Price"] : (double)rowQuote["ReferencePrice"];
                    else
                        最新報價 = (double)rowQuote["Price"] > 0 ? (double)rowQuote["Price"] : (double)rowQuote["ReferencePrice"];

                    if (顯示累積成交量)
                        累積成交量 = (int)rowQuote["CumVolume"] != 0 ? (int)rowQuote["CumVolume"] : 0;

                    // Find returns -1 when the last price is not among the ladder prices.
                    idxMarketPrice = DtOwnBidAsk.DefaultView.Find(最新報價);

                    if (idxMarketPrice >= 0)
                    {
                        // All four bid/ask bounds start at the last-trade row. That row gets the
                        // 0x0100 flag, and the quote's Volume is shown in parentheses, e.g. 35
                        // becomes "(35)".
                        idxMinBid = idxMaxBid = idxMinAsk = idxMaxAsk = idxMarketPrice;
                        DataRowView dvRow = DtOwnBidAsk.DefaultView[idxMarketPrice];
                        dvRow["PriceMark"] = (ushort)dvRow["PriceMark"] | 0x0100;//成交價用橘色

                        totalSz = (int)rowQuote["Volume"];
                        成交量 = "(" + totalSz + ")";
                        dvRow.Row.AcceptChanges();
                    }
                    else
                    {
                        // With no last-trade row, the minimum indices are set past the last row
                        // and the maximum indices to 0, which describes an empty bid/ask range.
                        idxMinBid = idxMinAsk = DtOwnBidAsk.Rows.Count;
                        idxMaxBid = idxMaxAsk = 0;
                    }
                    // The scrolling, account refresh and optional marks run only after
                    // idxMarketPrice and the bounds are set, and only in the quote-row branch.
                    SetVerticalScrollbarToMiddle("");
                    ChangeAccount();

                    //間隔十mark
                    if (TenMark)
                        mm畫出間隔十的標計();

                    if (HLMark)
                        mm畫出最高最低價();

                    if (wizardSetting.IsRunCenterOrder)
                        wizardSetting.CenterOrder.QuoteReset();
                }


                Logger.TraceLog(string.Format("視窗位置：X={1}-{2}, Y={3}-{4} 游標位置：X={5}, Y={6} {0}", this.ParentForm.Name, this.ParentForm.Location.X, this.ParentForm.Location.X + this.ParentForm.Width, this.ParentForm.Location.Y, this.ParentForm.Location.Y + this.ParentForm.Height, Cursor.Position.X, Cursor.Position.Y));
            }
            catch (Exception ex)
            {

            }
        }

        //與手動委託中的 new OrderTrading 功能一樣
        void NewOrder(Order.YOrder.SideEnum iptSide, HitTestInfo hti, bool isRealTouch)
        {
            // The price string is the clicked row's Price, formatted with the column's format. The
            // order therefore carries the price as displayed, and that string is also used in the
            // limit check and the logs.
            String PriceStr = ((double)dgBidAsk[hti.Row, "Price"]).ToString(dgBidAsk.Cols["Price"].Format);
            // For manual orders with a limit entered, ManualIsOver rejects clicks below the limit,
            // and otherwise clicks above it are rejected. For example, limit 100 with ManualIsOver
            // set rejects a click at 99. A limit that parses to 0 is skipped unless CP is 'Y'.
            if (isManualOrder && ManualPriceLimit.Trim().Length > 0)
            {
                double iManualLimit = lib.ConvertSafe<double>(ManualPriceLimit);
                double iclickprice = lib.ConvertSafe<double>(PriceStr);

                if (iManualLimit != 0 || Packet.CP == 'Y') //當點擊價格超過數值時，不對價
                {
                    if ((ManualIsOver && iManualLimit > iclickprice) || (!ManualIsOver && iManualLimit < iclickprice))
                    {
                        lib.ShowErrorBox(this.ParentForm, new object[] { iclickprice + " 超過限制價格 (" + iManualLimit + ")。" });
                        Logger.TraceLog(string.Format("[CD單]超過限制價格({0})({1})", iManualLimit, iclickprice)); 
                        return;
                    }
                }
            }

            // A null result means SendOrder already showed a prompt or the user declined, so no
            // logging or highlighting follows.
            YOrder orderTrading = SendOrder(iptSide, PriceStr, isRealTouch);
            if (orderTrading == null) return;

            //click追買追賣
            if (iptSide == YOrder.SideEnum.買)
            {
                try
                {
                    // A buy priced at or above ask1, or a sell at or below bid1, is written to the
                    // order log as a chase order. A conversion failure is ignored.
                    if (Convert.ToDouble(PriceStr) >= ask1)
                        Logger.OrderLog("追買 " + orderTrading.Symbol + " " + orderTrading.Price.ToString() + " " + orderTrading.OrdQty.ToString());
                }
                catch { }

            }
            else
            {
                try
                {
                    if (Convert.ToDouble(PriceStr) <= bid1)
                        Logger.OrderLog("追賣 " + orderTrading.Symbol + " " + orderTrading.Price.ToString() + " " + orderTrading.OrdQty.ToString());
                }
                catch { }
            }

            // Highlighting runs only when the order prompt setting for the order's
            // domestic/foreign kind is on.
            if ((Global.PersonalSetting.DomesticOrderPrompt && !orderTrading.IsForeign) || (Global.PersonalSetting.ForeignOrderPrompt && orderTrading.IsForeign))
            {
                String key = "";
                if (orderTrading.Limit == YOrder.LimitEnum.停損價 || orderTrading.Limit == YOrder.LimitEnum.停損限價)
                {
                    // The key is account + sales ID + price, using the stop price for stop orders,
                    // with trailing zeros and then a trailing dot removed. For example, "100.50"
                    // becomes "100.5", and "B" or "S" is appended below.
                    key = orderTrading.Account + orderTrading.SalesID + orderTrading.StopPrice.TrimEnd('0').TrimEnd('.');
                }
                else
                {
                    key = orderTrading.Account + orderTrading.SalesID + orderTrading.Price.TrimEnd('0').TrimEnd('.');
                }


                if (iptSide == YOrder.SideEnum.買)
                {
                    key += "B";
                    // The clicked cell gets the TopPrc style. Any earlier cell stored under the
                    // same key goes back to BidSz and is replaced, so each key keeps a single
                    // highlighted cell. The sell side does the same with BtmPrc and AskSz.
                    dgBidAsk.SetCellStyle(hti.Row, hti.Column, dgBidAsk.Styles["TopPrc"]);
                    HitTestInfo info;
                    if (hitHistory.TryGetValue(key, out info))
                    {
                        dgBidAsk.SetCellStyle(info.Row, info.Column, dgBidAsk.Styles["BidSz"]);
                        hitHistory.Remove(key);
                    }
                    hitHistory.Add(key, hti);
                }
                else
                {
                    key += "S";
                    dgBidAsk.SetCellStyle(hti.Row, hti.Column, dgBidAsk.Styles["BtmPrc"]);
                    HitTestInfo info;
                    if (hitHistory.TryGetValue(key, out info))
                    {
                        dgBidAsk.SetCellStyle(info.Row, info.Column, dgBidAsk.Styles["AskSz"]);
                        hitHistory.Remove(key);
                    }
                    hitHistory.Add(key, hti);
                }

            }
        }




        /// <summary>
        /// Reads the quantity for this side from txtQty. A format error or zero quantity shows a
        /// prompt, refocuses the box and returns null.
        /// </summary>
        public YOrder SendOrder(YOrder.SideEnum iptSide, string iprPrice, bool isRealTouch)
        {
            ushort rtnQty;
            try
            {
                if ((rtnQty = txtQty.TextBS<ushort>(iptSide)) <= 0) throw new FormatException();
            }
            catch (FormatException ex)
            {  
                 
                MessageBox.Show("請輸入委託口數!!", "委託口數", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtQty.Focus();
                txtQty.SelectAll();

                return null;
            }


            //66184 單筆委託口數上限
            int QtyLimit = Packet.口數限制;
            // A quantity above Packet.口數限制 asks for confirmation, with No as the default button.
            // Declining refocuses the box and returns null; otherwise a limit ROD order is sent,
            // neither touch nor market.
            if (txtQty.TextBS<int>(iptSide) > QtyLimit) if (MessageBox.Show(this, "委託口數大於 " + QtyLimit + " 口\n是否確定下單", "委託口數", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
                {
                txtQty.Focus();
                txtQty.SelectAll();
                return null;
            }

            return SendOrder(Packet, iptSide, iprPrice, rtnQty, YOrder.TmInForceEnum.ROD, false, false, isRealTouch);
        }

        /// <summary>
        /// Sends a limit ROD order for a caller-supplied quantity, skipping the quantity prompts.
        /// </summary>
        public YOrder SendOrder(YOrder.SideEnum iptSide, string iprPrice, ushort BaseQty)
        {
            return SendOrder(Packet, iptSide, iprPrice.ToString(), BaseQty, YOrder.TmInForceEnum.ROD, false, false, false);
        }

        /// <summary>
        /// Sends a market ROD order. The price is an empty string and isMarket is true.
        /// </summary>
        public YOrder SendOrderMarket(YOrder.SideEnum iptSide, ushort BaseQty)
        {
            return SendOrder(Packet, iptSide, "", BaseQty, YOrder.TmInForceEnum.ROD, false, true, false);
        }

        /// <summary>
        /// Returns null with a prompt if no account is selected. An empty selected value re-runs
        /// the group selection handler first. Manual orders use the ManualOrder account, sales ID
        /// and branch; others use the account combo and the group's SalesID and Broker. Both pass
        /// the open/close choice.
        /// </summary>
        public YOrder SendOrder(TMessagePacket packet, YOrder.SideEnum iptSide, string iprPrice, ushort BaseQty, YOrder.TmInForceEnum TmInForce, bool isTouch, bool isMarket, bool isRealTouch)
        {
           

            if (UcGroupAccount.combo_Actno.SelectedIndex == -1)
            {

                MessageBox.Show("請先選擇帳號!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtQty.Focus();
                txtQty.SelectAll();
                return null;
            }

            if (UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
                UcGroupAccount.combo_Group_SelectionChangeCommitted(UcGroupAccount.combo_Group, EventArgs.Empty);

            if (isManualOrder)
            {
                return SendOrder(comOpenClose.SelectedValue.ToString(), ManualOrderAccount, ManualOrderSalesid, ManualOrderBranch, packet, iptSide, iprPrice, BaseQty, TmInForce, isTouch, isMarket, isRealTouch);
            }
            else
            {
                return SendOrder(comOpenClose.SelectedValue.ToString(), UcGroupAccount.combo_Actno.SelectedValue.ToString(), UcGroupAccount.SalesID, UcGroupAccount.Broker, packet, iptSide, iprPrice, BaseQty, TmInForce, isTouch, isMarket, isRealTouch);
            }
        }

    }
}
