/*
 * Static pricing and risk helpers for futures, options and stocks, which read shared lookup tables
 * and live values held on Global. Tick sizes come from a product-code and price table. For foreign
 * products they come instead from the BradeRia symbol list or a foreign-commodity table, and the
 * same call writes a companion value into the packet passed in. Margin recalculation takes the
 * commodity's margin row, an underlying price from getFTPrice and a point value from
 * getComPointValue, then applies the option adjustment in the second CalGage overload. Time to
 * expiry, implied volatility and the Greeks feed CalRiskParameter, which writes its results back
 * into the option quote table rows.
 */
using System;
using System.Data;
using System.Web;
using System.Net.Mail;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Windows.Forms.DataVisualization.Charting;

namespace BRIVATIX
{
    /// <summary>
    /// Holds no instance state; every member is static. Results depend on whatever Global's
    /// DataSets, dictionaries and live index values hold at the moment of the call.
    /// </summary>
    public class Formula
    {
        public static double[] BuyPolicyProb = { -0.253347103, -0.524400513, -0.841621234, -1.281551566, -1.644853627 };
        public static double[] SellPolicyProb = { 0.31938153, -0.356563782, 1.781477937, -1.821255978, 1.330274429 };

        #region 檔位位數、最小升降單位 (packet.m & Price非0為必要條件)

        /// <summary>
        /// Tx跳動值
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public static double getMultiplyTick(string Symbol, double Price)
        {
            // This path runs lib.FillPacketBySymbol on the new packet before the lookup, unlike
            // getTickPriceBySymbol and getTickPrice(string, double). The fields the main overload
            // reads, such as IsForeign, Commodity, CP and IsETF, therefore come from that fill and
            // not from the Symbol assignment alone. The caller's price is passed straight through,
            // so price-banded products get the step for that price.
            TMessagePacket packet = new TMessagePacket();
            packet.Symbol = Symbol;
            lib.FillPacketBySymbol(packet);
            double tmptick = getTickPrice(packet, Price);
            return tmptick;
        }

        public static double getTickPriceBySymbol(string Symbol)
        {
            // A null or empty symbol falls back to a step of 1, the same default the main overload
            // returns.
            if (Symbol == null || Symbol == "") return 1d;

            TMessagePacket packet = new TMessagePacket();
            packet.Symbol = Symbol;
            // Futures are looked up at price 0, which lands in the lowest band of any price-banded
            // table. Other contracts use the ButtommostPrice of their Quote row, keyed by symbol.
            // A missing row or a DBNull value also gives price 0.
            if (packet.CP == 'F') return getTickPrice(packet, 0);

            DataRow dr = Global.Ds.Tables["Quote"].Rows.Find(Symbol);
            if (dr != null && dr["ButtommostPrice"] != DBNull.Value)
                return getTickPrice(packet, Convert.ToDouble(dr["ButtommostPrice"]));
            else
                return getTickPrice(packet, 0);
        }

        /// <summary>
        /// Builds a packet holding only the symbol and defers to getTickPrice(packet, Price).
        /// Whatever the main overload writes into that packet is discarded when this method
        /// returns.
        /// </summary>
        public static double getTickPrice(string Symbol, double Price)
        {
            if (Symbol == null || Symbol == "") return 1d;

            TMessagePacket packet = new TMessagePacket();
            packet.Symbol = Symbol;

            return getTickPrice(packet, Price);
        }

        /// <summary>
        /// Chooses the price the same way as getTickPriceBySymbol, but works on a caller-owned
        /// packet. The value the main overload stores in packet.m therefore stays visible to the
        /// caller afterwards.
        /// </summary>
        public static double getTickPrice(TMessagePacket packet)
        {
            if (packet.CP == 'F') return getTickPrice(packet, 0);

            DataRow dr = Global.Ds.Tables["Quote"].Rows.Find(packet.Symbol);
            if (dr != null && dr["ButtommostPrice"] != DBNull.Value)
                return getTickPrice(packet, Convert.ToDouble(dr["ButtommostPrice"]));
            else
                return getTickPrice(packet, 0);
        }

        /// <summary>
        /// Maps a symbol and a price to a minimum price step and writes packet.m alongside it. The
        /// only early exit that leaves the packet untouched is the null or empty symbol, which
        /// returns 1.
        /// </summary>
        public static double getTickPrice(TMessagePacket packet, double Price)
        {
            string pCom = packet.Symbol;
            if (pCom == null || pCom == "") return 1;

            #region 國外

            string Commodity;
            // Every path inside this block returns, with one exception. In the fixed-table
            // default, a missing Global.DtForeignCommodity or no matching row breaks out, and the
            // symbol is then handled by the domestic three-letter switch below.
            if (packet.IsForeign)
            {
                // The BradeRia tick table is used unless a "-Commodity" entry switches it off for
                // this product. Otherwise the fixed table in the else branch applies.
                if (Global.BradeRiaQuote != null && !ByServer.IsExist("lib", "UseBradeRia", "-" + packet.Commodity))
                {
                    Commodity = packet.Commodity;
                    // The switch tests packet.Commodity. The prefix tests in its default branch
                    // look at the full symbol pCom instead.
                    switch (Commodity)
                    {
                        case "UXO":
                        case "UX1":
                        case "UX2":
                        case "UX4":
                        case "UX5":
                        case "TXO":
                        case "TX1":
                        case "TX2":
                        case "TX4":
                        case "TX5":
                        case "TXU":
                        case "TXV":
                        case "TXX":
                        case "TXY":
                        case "TXZ":
                            // Bands are tested in ascending order, so the first upper bound above
                            // Price decides. Price 45 gives 0.5, Price 600 gives 5, and 1000 or
                            // more gives 10. These bands match the domestic table for the same
                            // codes further down.
                            if (Price < 10)
                            {
                                packet.m = 1;
                                return 0.1;
                            }
                            if (Price < 50)
                            {
                                packet.m = 1;
                                return 0.5;
                            }
                            if (Price < 500)
                            {
                                packet.m = 0;
                                return 1;
                            }
                            if (Price < 1000)
                            {
                                packet.m = 0;
                                return 5;
                            }
                            packet.m = 0;
                            return 10;
                        default:
                            // Prefixes are tried in order against the symbol, and the first match
                            // decides. A symbol matching none of them reaches the HG check and
                            // then the BradeRia symbol list.
                            if (pCom.StartsWith("C_O") || pCom.StartsWith("S_O") || pCom.StartsWith("W_O"))
                            {
                                packet.m = 3;
                                return 0.125;
                            }
                            else if (pCom.StartsWith("YM_O"))
                            {
                                packet.m = 0;
                                return 1;
                            }
                            else if (pCom.StartsWith("ADU_O") || pCom.StartsWith("CAU_O") || pCom.StartsWith("EUU_O") || pCom.StartsWith("JPU_O"))
                            {
                                if (Price < 5)
                                {
                                    packet.m = 1;
                                    return 0.5;
                                }
                                packet.m = 0;
                                return 1;
                            }
                            else if (pCom.StartsWith("GBU_O"))
                            {
                                packet.m = 0;
                                return 1;
                            }
                            else if (pCom.StartsWith("ES_O") || pCom.StartsWith("ES1W_O") || pCom.StartsWith("ES2W_O") || pCom.StartsWith("ES3W_O") || pCom.StartsWith("ES4W_O") || pCom.StartsWith("EW_O"))
                            {
                                if (Price < 5)
                                {
                                    packet.m = 2;
                                    return 0.05;
                                }
                                packet.m = 2;
                                return 0.25;
                            }
                            else if (pCom.StartsWith("CL_O"))
                            {
                                packet.m = 2;
                                return 0.01;
                            }
                            else if (pCom.StartsWith("GC_O"))
                            {
                                packet.m = 1;
                                return 0.1;
                            }
                            else if (pCom.StartsWith("SI_O"))
                            {
                                packet.m = 3;
                                return 0.001;
                            }
                            else if (pCom.StartsWith("GDAX_O"))
                            {
                                packet.m = 1;
                                return 0.1;
                            }
                            else if (pCom.StartsWith("STXE_O"))
                            {
                                packet.m = 1;
                                return 0.1;
                            }
                            else
                            {
                                // Only commodity HG is special-cased here. Every other code
                                // continues to the try block after this if.
                                Commodity = packet.Commodity;
                                if (Commodity == "HG")
                                {
                                    packet.m = 0;
                                    return 5;
                                }
                            }
                            // lib.GetNumberNM fills packet.n and packet.m by reference from the
                            // listed Tick, and the same Tick is then returned. Any exception from
                            // this lookup is caught, logged with the symbol, and turned into a
                            // step of 1 with packet.m set to 0.
                            try
                            {
                                lib.GetNumberNM(BradeRia.YU2SW_SymList[pCom].Tick, ref packet.n, ref packet.m);
                                return BradeRia.YU2SW_SymList[pCom].Tick;
                            }
                            catch (Exception)
                            {
                                Logger.TraceLog(new object[] { "BradeRia.YU2SW_SymList 無商品 ", pCom });
                                packet.m = 0;
                                return 1;
                            }
                    }
                }
                else
                {
                    //檔位檔寫死
                    Commodity = packet.Commodity;
                    // These six commodity codes have fixed steps. Any other code is resolved from
                    // Global.DtForeignCommodity.
                    switch (Commodity)
                    {
                        case "US":
                        case "UB":
                            packet.m = 2;
                            return 0.01;
                        case "TY":
                        case "UN":
                            packet.m = 3;
                            return 0.005;
                        case "FV":
                            packet.m = 4;
                            return 0.0025;
                        case "TU":
                            packet.m = 5;
                            return 0.00125;
                        default:
                            if (Global.DtForeignCommodity != null)
                            {
                                // Rows are first matched on commodx against the full symbol. When
                                // the symbol contains '/' after its first character, the match is
                                // redone with only the text before the first '/' and replaces the
                                // first result, so "AB/CD" looks up "AB". The first matching row's
                                // pulsate value is scaled by QuoteFix.GetMultiply for the
                                // commodity before it is returned.
                                DataRow[] drs = Global.DtForeignCommodity.Select("commodx='" + pCom + "'");
                                if (pCom.IndexOf('/') > 0)
                                    drs = Global.DtForeignCommodity.Select("commodx='" + pCom.Split('/')[0] + "'");
                                if (drs.Length > 0)
                                {
                                    double tmpTick = new QuoteFix().GetMultiply(packet.Commodity, Convert.ToDouble(drs[0]["pulsate"]));
                                    lib.GetNumberNM(tmpTick, ref packet.n, ref packet.m);
                                    return tmpTick;
                                }
                            }
                            // Reached when the table is absent or no row matched. Control leaves
                            // the foreign region and the domestic prefix switch handles the
                            // symbol.
                            break;
                    }
                }

            }
            #endregion

            #region 國內

            {
                // The domestic table keys on the first three characters of the symbol. A symbol
                // shorter than three characters makes Substring throw ArgumentOutOfRangeException.
                string pxCom3 = pCom.Substring(0, 3);
                switch (pxCom3)
                {
                    #region [FITX]
                    case "BRF":
                    case "SXF":
                        packet.m = 1;
                        return 0.5;
                    case "UDF":
                    case "UNF":
                    case "G2F":
                        packet.m = 0;
                        return 1;
                    case "SPF":
                        packet.m = 2;
                        return 0.25;
                    case "XJF":
                        packet.m = 2;
                        return 0.01;
                    case "NYF":
                    case "SRF":
                    case "NZF":
                    case "OAF":
                    case "OBF":
                    case "OCF":
                    case "ONF":
                    case "OJF":
                    case "OKF":
                        packet.m = 2;
                        // These codes all set the same packet.m but use two steps: 0.01 below 50
                        // and 0.05 from 50 up.
                        if (Price < 50) return 0.01;
                        return 0.05;
                    case "TXF":
                    case "TMF":
                    case "MXF":
                    case "MX1":
                    case "MX2":
                    case "MX4":
                    case "MX5":
                    case "T5F":
                    case "XIF":
                    case "I5F":
                    case "BTF":
                    case "E4F":
                    case "F1F":
                    case "SOF":
                    case "M1F":
                        packet.m = 0;
                        return 1;
                    case "EXF":
                    case "ZEF":
                    case "SHF":
                        packet.m = 2;
                        return 0.05;
                    case "FXF":
                    case "ZFF":
                        packet.m = 1;
                        return 0.2;
                    case "TJF":
                        packet.m = 2;
                        return 0.25;
                    case "GTF":
                        packet.m = 2;
                        return 0.05;
                    case "MSF":
                    case "GDF":
                        packet.m = 1;
                        return 0.1;
                    case "GBF":
                    case "CPF":
                        packet.m = 3;
                        return 0.005;
                    case "UXO":
                    case "UX1":
                    case "UX2":
                    case "UX4":
                    case "UX5":
                    case "TXO":
                    case "TX1":
                    case "TX2":
                    case "TX4":
                    case "TX5":
                    case "TXU":
                    case "TXV":
                    case "TXX":
                    case "TXY":
                    case "TXZ":
                        // These are the same five bands as the foreign branch. For example, Price
                        // 9.9 gives 0.1 and Price 999 gives 5.
                        if (Price < 10)
                        {
                            packet.m = 1;
                            return 0.1;
                        }
                        else if (Price < 50)
                        {
                            packet.m = 1;
                            return 0.5;
                        }
                        else if (Price < 500)
                        {
                            packet.m = 0;
                            return 1;
                        }
                        else if (Price < 1000)
                        {
                            packet.m = 0;
                            return 5;
                        }
                        else
                        {
                            packet.m = 0;
                            return 10;
                        }
                    case "TEO":
                    case "MSO":
                    case "GTO":
                        // Five bands by price. Price 1.2 is below 2.5 and gives 0.025, while Price
                        // 30 is below 50 but not 25 and gives 0.25.
                        if (Price < 0.5)
                        {
                            packet.m = 3;
                            return 0.005;
                        }
                        else if (Price < 2.5)
                        {
                            packet.m = 3;
                            return 0.025;
                        }
                        else if (Price < 25)
                        {
                            packet.m = 2;
                            return 0.05;
                        }
                        else if (Price < 50)
                        {
                            packet.m = 2;
                            return 0.25;
                        }
                        else
                        {
                            packet.m = 1;
                            return 0.5;
                        }
                    case "TFO":
                        // Price 5 falls in the under-10 band with step 0.1. Price 150 falls in the
                        // under-200 band with step 1.
                        if (Price < 2)
                        {
                            packet.m = 2;
                            return 0.02;
                        }
                        else if (Price < 10)
                        {
                            packet.m = 1;
                            return 0.1;
                        }
                        else if (Price < 100)
                        {
                            packet.m = 1;
                            return 0.2;
                        }
                        else if (Price < 200)
                        {
                            packet.m = 0;
                            return 1;
                        }
                        else
                        {
                            packet.m = 0;
                            return 2;
                        }
                    case "XIO":
                        // Price 1500 is below 2000 but not below 1000, so the step is 10.
                        if (Price < 20)
                        {
                            packet.m = 1;
                            return 0.2;
                        }
                        else if (Price < 100)
                        {
                            packet.m = 0;
                            return 1;
                        }
                        else if (Price < 1000)
                        {
                            packet.m = 0;
                            return 2;
                        }
                        else if (Price < 2000)
                        {
                            packet.m = 0;
                            return 10;
                        }
                        else
                        {
                            packet.m = 0;
                            return 20;
                        }
                    case "TGF":
                    case "TGO":
                        packet.m = 1;
                        return 0.5;
                    case "RHF":
                    case "RTF":
                    case "RHO":
                    case "RTO":
                    case "XEF":
                    case "XAF":
                    case "XBF":
                        packet.m = 4;
                        return 0.0001;
                    default:
                        // Symbols starting with '0' use this six-band table and return before the
                        // ETF check, so such a symbol never reaches the IsETF branch. Price 75
                        // gives 0.5 and Price 600 gives 5.
                        if (pCom.StartsWith("0"))//[股票]
                        {
                            if (Price < 5)
                            {
                                packet.m = 2;
                                return 0.01;
                            }
                            if (Price < 10)
                            {
                                packet.m = 2;
                                return 0.05;
                            }
                            if (Price < 50)
                            {
                                packet.m = 1;
                                return 0.1;
                            }
                            if (Price < 100)
                            {
                                packet.m = 1;
                                return 0.5;
                            }
                            if (Price < 500)
                            {
                                packet.m = 0;
                                return 1;
                            }
                            packet.m = 0;
                            return 5;
                        }

                        // ETFs use only two steps: 0.01 below 50 and 0.05 at 50 or above.
                        if (packet.IsETF)//[ETF]
                        {
                            packet.m = 2;
                            if (Price < 50)
                            {
                                return 0.01;
                            }
                            return 0.05;
                        }

                        // Remaining symbols use a separate table whose first band ends at 10
                        // rather than 5. Price 120 is below 500 and gives 0.5, and Price 1000 or
                        // more gives 5.
                        if (Price < 10)
                        {
                            packet.m = 2;
                            return 0.01;
                        }
                        if (Price < 50)
                        {
                            packet.m = 2;
                            return 0.05;
                        }
                        else if (Price < 100)
                        {
                            packet.m = 1;
                            return 0.1;
                        }
                        else if (Price < 500)
                        {
                            packet.m = 1;
                            return 0.5;
                        }
                        else if (Price < 1000)
                        {
                            packet.m = 0;
                            return 1;
                        }
                        else
                        {
                            packet.m = 0;
                            return 5;
                        }
                    #endregion
                }

            }
            #endregion
        }
        #endregion

        #region 取月份

        public static string getEndDate(string com, string month)
        {
            // Finds the expiry by the two-part key (commodity, month), so DtMonthDistinct's
            // primary key must have those two columns in that order. If that row is missing, the
            // FITX front month is tried, then today's date. A string in yyyy/MM/dd form is
            // therefore produced even when nothing matches.
            DataRow dr = Global.DtMonthDistinct.Rows.Find(new object[] { com, month });
            if (dr != null)
            {
                return Convert.ToDateTime(dr["EndDate"]).ToString("yyyy/MM/dd");
            }
            else
            {
                dr = Global.DtMonthDistinct.Rows.Find(new object[] { "FITX", Global.Fut1stYearMonth });
                if (dr != null)
                {
                    return Convert.ToDateTime(dr["EndDate"]).ToString("yyyy/MM/dd");
                }
                else
                {
                    return DateTime.Now.ToString("yyyy/MM/dd");
                }
            }
        }

        public static double CalT(string com, string month, string enddate)
        {
            // The result counts whole calendar days from now to enddate. It removes two days for
            // each estimated weekend, adds one for the current day, and divides by 260.
            int t1 = 0;
            int holidays = 0;
            DateTime dt = Convert.ToDateTime(enddate);
            // TimeSpan.Days truncates toward zero. An enddate of today's midnight, seen later the
            // same day, gives t1 = 0 and a result of 1/260.
            t1 = Convert.ToInt32(dt.Subtract(DateTime.Now).Days);
            // Under seven days no weekends are removed. Otherwise the count is t1/7, plus one more
            // when today's DayOfWeek is 4 or higher (Thursday, Friday or Saturday).
            if (t1 < 7)
            {
                holidays = 0;
            }
            else if (Convert.ToInt16(DateTime.Now.DayOfWeek) >= 4)
            {
                holidays = t1 / 7 + 1;
            }
            else
            {
                holidays = t1 / 7;
            }

            // Example: t1 = 10 on a Tuesday gives one weekend, so (10 − 2 + 1) / 260 = 9/260 ≈
            // 0.0346. On a Friday the same t1 gives two weekends, so 7/260.
            return (t1 - holidays * 2 + 1) / 260.0;
        }

        public static double CalLeftDay(string com, string month, string enddate)
        {
            // Counts weekdays from today through enddate inclusive. It then subtracts the part of
            // today already gone: 0.5 from 8:45, then 0.05 more at each quarter past and quarter
            // to the hour, reaching a full day at 13:45.
            int t1 = 0;
            DateTime dt = Convert.ToDateTime(enddate);
            DateTime dt2 = DateTime.Today;
            TimeSpan ts = dt.Subtract(dt2);
            // The +1 makes the end date itself count. An end date before today makes t1 zero or
            // negative, so the loop adds nothing and the time deduction can take the result below
            // zero.
            t1 = Convert.ToInt32(ts.Days) + 1;
            double LeftDay = 0;

            for (int i = 0; i < t1; i++)
            {
                DateTime dt3 = dt2.AddDays(i);
                // Only Saturday and Sunday are excluded; no other non-trading days are removed
                // here.
                if (dt3.DayOfWeek != System.DayOfWeek.Saturday && dt3.DayOfWeek != System.DayOfWeek.Sunday)
                {
                    LeftDay += 1;
                }
            }
            //如果當時時間大於收盤時間, 則TA自動歸零
            DateTime dt4 = DateTime.Now;
            // Each test pairs an hour with a minute threshold, and any later hour passes through
            // the Hour > n clause. At 13:20 the first test fails and the second matches,
            // subtracting 0.95. At 12:10 none of the 13:xx or 12:xx tests match but Hour > 11
            // does, subtracting 0.8. Before 8:45 nothing is subtracted.
            if ((dt4.Hour >= 13 && dt4.Minute >= 45) || (dt4.Hour > 13))
                LeftDay -= 1;
            else if (dt4.Hour >= 13 && dt4.Minute >= 15)
                LeftDay -= 0.95;
            else if ((dt4.Hour >= 12 && dt4.Minute >= 45) || (dt4.Hour > 12))
                LeftDay -= 0.9;
            else if (dt4.Hour >= 12 && dt4.Minute >= 15)
                LeftDay -= 0.85;
            else if ((dt4.Hour >= 11 && dt4.Minute >= 45) || (dt4.Hour > 11))
                LeftDay -= 0.8;
            else if (dt4.Hour >= 11 && dt4.Minute >= 15)
                LeftDay -= 0.75;
            else if ((dt4.Hour >= 10 && dt4.Minute >= 45) || (dt4.Hour > 10))
                LeftDay -= 0.7;
            else if (dt4.Hour >= 10 && dt4.Minute >= 15)
                LeftDay -= 0.65;
            else if ((dt4.Hour >= 9 && dt4.Minute >= 45) || (dt4.Hour > 9))
                LeftDay -= 0.6;
            else if (dt4.Hour >= 9 && dt4.Minute >= 15)
                LeftDay -= 0.55;
            else if ((dt4.Hour >= 8 && dt4.Minute >= 45) || (dt4.Hour > 8))
                LeftDay -= 0.5;
            return LeftDay;
        }

        #endregion Category

        /// <summary>
        /// 特備淘價
        /// </summary>
        /// <param name="pCom"></param>
        /// <param name="S"></param>
        /// <param name="TWT"></param>
        /// <returns></returns>
        public static bool getFTPrice(string pCom, ref double S, ref double TWT)
        {
            // S is filled from the Quote row of a futures symbol or index key, and TWT from an
            // index value. Each prefers its live figure and falls back to the reference figure
            // when the live one is zero or negative. Both start at zero, so after a false return S
            // is 0 while TWT may already hold an index value.
            S = TWT = 0;
            string key = null;
            switch (pCom)
            {
                case "FITX":
                case "TXO":
                case "TX1":
                case "TX2":
                case "TX4":
                case "TX5":
                case "TXU":
                case "TXV":
                case "TXX":
                case "TXY":
                case "TXZ":
                    key = Global.FITX1stSymbol;
                    if (Global.TWT > 0)
                        TWT = Global.TWT;
                    else
                        TWT = Global.TWTRef;
                    break;
                case "FITE":
                case "TEO":
                    key = lib.MonthEncode("FITE", Global.Fut1stYearMonth, "0", 'F');
                    if (Global.TWT13 > 0)
                        TWT = Global.TWT13;
                    else
                        TWT = Global.TWT13Ref;
                    break;
                case "FITF":
                case "TFO":
                    key = lib.MonthEncode("FITF", Global.Fut1stYearMonth, "0", 'F');
                    if (Global.TWT17 > 0)
                        TWT = Global.TWT17;
                    else
                        TWT = Global.TWT17Ref;
                    break;
                case "TWS":
                case "MSO":
                    key = "TWS";
                    if (Global.TWS > 0)
                        TWT = Global.TWS;
                    else
                        TWT = Global.TWSRef;
                    break;
                default:
                    // Any other code starting with 'F' is treated as a futures commodity whose
                    // front-month symbol is the code followed by Global.Fut1stYearMonth, and TWT
                    // stays 0 for it. Any code not covered returns false with S and TWT at 0.
                    if (pCom.StartsWith("F"))
                        key = pCom + Global.Fut1stYearMonth;
                    else
                        return false;
                    break;
            }

            DataRow dr = Global.Ds.Tables["Quote"].Rows.Find(key);
            if (dr != null)
            {
                // Price and ReferencePrice are unboxed directly to double, so these columns must
                // hold non-null double values. A live price of exactly 0 falls back to the
                // reference price.
                if ((double)dr["Price"] != 0)
                    S = (double)dr["Price"];
                else
                    S = (double)dr["ReferencePrice"];
            }
            else
                return false;
            return true;
        }

        #region CalGage
        /// <summary>
        /// 重新計算保證金
        /// </summary>
        /// <param name="Commodity"></param>
        /// <param name="Month"></param>
        /// <param name="StrikePrice"></param>
        /// <param name="CP"></param>
        /// <param name="mmout"></param>
        /// <param name="nnout"></param>
        public static void CalGage(string Commodity, string Month, string StrikePrice, char CP, double Price, ref double mmout, ref double nnout)
        {
            // Reads the four margin figures for the encoded contract from Global.DsCommodity's
            // first table. With no row, both outputs are set to 0.
            int cim = 0, cim_low = 0, cmm = 0, cmm_low = 0;
            string key = lib.MonthEncode(Commodity, Month, StrikePrice, CP);

            DataRow dr = Global.DsCommodity.Tables[0].Rows.Find(key);
            if (dr != null)
            {
                cim = Convert.ToInt32(dr["cim"]);
                cim_low = Convert.ToInt32(dr["cim_low"]);
                cmm = Convert.ToInt32(dr["cmm"]);
                cmm_low = Convert.ToInt32(dr["cmm_low"]);
            }
            else
            {
                mmout = 0;
                nnout = 0;
                return;
            }
            // Futures take the low pair only when cim_low is nonzero, and the pair is chosen as a
            // whole. With cim_low at 0 the result is (cim, cmm), even if cmm_low is set.
            if (CP == 'F')
            {
                if (cim_low == 0)
                {
                    mmout = cim;
                    nnout = cmm;
                }
                else
                {
                    mmout = cim_low;
                    nnout = cmm_low;
                }
                return;
            }

            double S = 0, TWT = 0;
            // If getFTPrice finds nothing, S and TWT stay 0 and the margin below is computed
            // against an index value of 0. The CP char is lowercased so that 'C' and 'P' match the
            // next overload's "c" and "p" tests.
            getFTPrice(Commodity, ref S, ref TWT);
            CalGage(CP.ToString().ToLower(), S, TWT, Convert.ToDouble(StrikePrice), cim, cim_low, cmm, cmm_low, Price, Convert.ToDouble(getComPointValue(Commodity)), ref mmout, ref nnout);
        }
        /// <summary>
        /// 重新計算保證金,S=WT
        /// </summary>
        /// <param name="callputflag"></param>
        /// <param name="S"></param>
        /// <param name="TWT"></param>
        /// <param name="Stk"></param>
        /// <param name="cim"></param>
        /// <param name="cim_low"></param>
        /// <param name="cmm"></param>
        /// <param name="cmm_low"></param>
        /// <param name="price"></param>
        /// <param name="pv"></param>
        /// <param name="mmout"></param>
        /// <param name="nnout"></param>
        public static void CalGage(string callputflag, double S, double TWT, double Stk, int cim, int cim_low, int cmm, int cmm_low, double price, double pv, ref double mmout, ref double nnout)
        {
            // Each side starts from a base margin (cim for mmout, cmm for nnout) and subtracts the
            // out-of-the-money distance in money, stopping at the floor (cim_low, cmm_low). It
            // then adds the premium, price × pv. TWT falls back to S only when it is zero or
            // negative, and S is then overwritten with TWT, so both sides use the same underlying
            // value. A flag other than "c" or "p" leaves mmout and nnout unchanged.
            double gagetmp = 0;
            if (TWT <= 0) TWT = S;
            S = TWT;

            if (callputflag == "c")
            {
                // The quote-time test compares fixed-width HHmm strings, so string order matches
                // clock order. Before 13:45 the raw index value is used; from 13:45 on it is
                // floored to a whole point, which makes a call's distance slightly larger.
                if (Stk - TWT < 0)
                    gagetmp = 0;
                else
                    if (Global.QuoteTime.ToString("HHmm").CompareTo("1345") < 0)
                        gagetmp = (Stk - TWT) * pv;
                    else
                        gagetmp = (Stk - Math.Floor(TWT)) * pv;
                // Example: a call with Stk 18000, TWT 17850.6, pv 50, cim 30000, cim_low 15000 and
                // price 100 at 10:00. The distance is 149.4 × 50 = 7470, and 30000 − 7470 = 22530
                // is above the floor, so mmout = 100 × 50 + 22530 = 27530. From 13:45 the floored
                // index gives 150 × 50 = 7500 and mmout = 27500.
                gagetmp = cim - gagetmp;
                mmout= Convert.ToDouble(price * pv + Math.Max(gagetmp, cim_low)); //lbllongmargin

                // The short side repeats the computation with cmm and cmm_low. Since S equals TWT
                // here, only the base and the floor differ from the long side.
                if (Stk < S)
                    gagetmp = 0;
                else
                    if (Global.QuoteTime.ToString("HHmm").CompareTo("1345") < 0)
                        gagetmp = (Stk - S) * pv;
                    else
                        gagetmp = (Stk - Math.Floor(S)) * pv;
                gagetmp = cmm - gagetmp;
                nnout= Convert.ToDouble(price * pv + Math.Max(gagetmp, cmm_low)); //lblshortmargin
            }
            else if (callputflag == "p")
            {
                // Puts mirror the call case with distance TWT − Stk. From 13:45 the index is
                // floored before the strike is subtracted, which makes the distance slightly
                // smaller.
                if (TWT - Stk < 0)
                    gagetmp = 0;
                else
                    if (Global.QuoteTime.ToString("HHmm").CompareTo("1345") < 0)
                        gagetmp = (TWT - Stk) * pv;
                    else
                        gagetmp = (Math.Floor(TWT) - Stk) * pv;

                gagetmp = cim - gagetmp;
                mmout= Convert.ToDouble(price * pv + Math.Max(gagetmp, cim_low)); //lbllongmargin

                if (S < Stk)
                    gagetmp = 0;
                else
                    if (Global.QuoteTime.ToString("HHmm").CompareTo("1345") < 0)
                        gagetmp = (S - Stk) * pv;//Price 1分K
                    else
                        gagetmp = (Math.Floor(S) - Stk) * pv;

                gagetmp = cmm - gagetmp;
                nnout= Convert.ToDouble(price * pv + Math.Max(gagetmp, cmm_low));
            }
        }
        #endregion

        #region 歐洲分公司權利金使用
        public static double getEuroProfit(DataRow dr)
        {
            // EuroProfit is read through lib.ConvertSafe and multiplied by the exchange rate of
            // the row's Com. That rate falls back to 1 when no currency or rate can be found.
            return lib.ConvertSafe<double>(dr["EuroProfit"]) * getExchangeRate(dr["Com"].ToString());
        }

        public static double getExchangeRate(string commodity)
        {
            // Returns 1 in three cases: the table is missing, no row has this Com, or the row's
            // clear_currency is not a key of Global.ExchangeRate. Only the first matching row's
            // currency is used.
            double exRate = 1;
            if (Global.DtForeignCommodityDistinct == null)
            {
                return exRate;
            }
            DataRow[] drs;
            //Applied Lock as this object is being updated on a seperate thread.
            lock (Global.DtForeignCommodityDistinct)
            {
                drs = Global.DtForeignCommodityDistinct.Select("Com='" + commodity + "'");
            }
            // TryGetValue sets exRate to 0 on a miss, and this explicit reset to 1 overrides that.
            if (drs.Length > 0 && !Global.ExchangeRate.TryGetValue(drs[0]["clear_currency"].ToString(), out exRate))
                exRate = 1;
            return exRate;
        }

        public static double getExchangeRateFull(string commodity, string swapCurrency)
        {
            // A missing table, or a commodity with no row, still returns the initial 1 and not 0.
            double exRate = 1;
            // A missing pair yields 0.
            if (Global.DtForeignCommodityDistinct == null)
            {
                return exRate;
            }
            DataRow[] drs;
            //Applied Lock as this object is being updated on a seperate thread.
            lock (Global.DtForeignCommodityDistinct)
            {
                drs = Global.DtForeignCommodityDistinct.Select("Com='" + commodity + "'");
            }
            // The dictionary key joins the row's clear_currency, the literal "2" and swapCurrency.
            // Currency A swapped to B reads the entry "A2B".
            if (drs.Length > 0)
                Global.ExchangeRateFull.TryGetValue(drs[0]["clear_currency"].ToString() + "2" + swapCurrency, out exRate);
            return exRate;
        }
        #endregion

        #region 商品換算單位
        /// <summary>
        /// 商品換算單位
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public static double getComPointValue(string com)
        {
            // Returns the per-point multiplier that CalGage uses as pv when turning prices into
            // money. Listed codes return fixed values. Other codes go to the dictionary fallbacks
            // in the default branch, and a code found nowhere gets 2000.
            switch (com)
            {
                #region 已處理
                //台指期週選
                case "FISR1":
                case "SR1":
                    return 4000;
                //NY1 mic E-Mini NASDAQ-100 Futures(NE1)
                case "FINY1":
                case "NY1":
                    return 40000;
                case "XAF":
                case "FIXA":
                    return 2.5;
                case "XBF":
                case "FIXB":
                    return 2;
                case "UDF":
                case "FIUD":
                    return 20;
                case "SXF":
                case "FISX":
                    return 80;
                case "FITE":
                case "EXF":
                case "FIGT":
                case "GTF":
                    return 4000;
                case "FIZE":
                case "ZEF":
                    return 500;
                case "FITF":
                case "FXF":
                case "TEO":
                case "FISH":
                case "SHF":
                case "FISRF":
                case "SRF":
                case "FISSF":
                case "SSF":
                case "FIUSF":
                case "USF":
                case "GTO":
                    return 1000;
                case "FIZF":
                case "ZFF":
                    return 250;
                case "FITX":
                case "TXF":
                case "FITJ":
                case "TJF":
                    return 200;
                case "FIGD":
                case "GDF":
                case "FITM":
                case "TMF":
                case "M1F":
                case "FIM1":
                    return 10;
                case "FIGB":
                case "GBF":
                    return 50000;
                case "FICP":
                case "CPF":
                    return 82200;
                case "FIXI":
                case "XIF":
                case "FIMS":
                case "MSF":
                case "FIT5":
                case "T5F":
                case "FIE4":
                case "E4F":
                case "BRF":
                case "FIBR":
                case "SVF":
                case "FISVF":
                case "SWF":
                case "FISWF":
                case "SZF":
                case "FISZF":
                case "UHF":
                case "FIUHF":
                case "UIF":
                case "FIUIF":
                case "ULF":
                case "FIULF":
                case "UOF":
                case "FIUOF":
                case "UQF":
                case "FIUQF":
                case "UZF":
                case "FIUZF":
                    return 100;
                case "FISP":
                case "SPF":
                case "FIUN":
                case "UNF":
                case "FIG2":
                case "G2F":
                case "F1F":
                case "FIMTX":
                case "FIMTX1":
                case "FIMTX2":
                case "FIMTX4":
                case "FIMTX5":
                case "MXF":
                case "MX1":
                case "MX2":
                case "MX4":
                case "MX5":
                case "TXO":
                case "TX1":
                case "TX2":
                case "TX4":
                case "TX5":
                case "TXU":
                case "TXV":
                case "TXX":
                case "TXY":
                case "TXZ":
                case "FISO":
                case "SOF":
                case "FITG":
                case "TGF":
                case "FIBT":
                case "BTF":
                case "TGO":
                case "FII5":
                case "I5F":
                    return 50;
                case "TFO":
                    return 250;
                case "MSO":
                    return 20;
                case "XIO":
                    return 25;
                case "FINYF":
                case "FINZF":
                case "FIOAF":
                case "FIOBF":
                case "FIOCF":
                case "FIOJF":
                case "FIOKF":
                case "FIOOF":
                case "FISUF":
                case "FIUJF":
                case "FIUKF":
                case "FIURF":
                case "NYF":
                case "NZF":
                case "OAF":
                case "OBF":
                case "OCF":
                case "OJF":
                case "OKF":
                case "OOF":
                case "SUF":
                case "UJF":
                case "UKF":
                case "URF":
                    return 10000;

                case "FIRH":
                case "RHF":
                case "RHO":
                    return 100000;

                case "FIRT":
                case "RTF":
                case "RTO":
                    return 20000;
                case "FIXE":
                case "XEF":
                    return 20000;
                case "FIXJ":
                case "XJF":
                    return 20000;
                #endregion

                default:
                    double ratio;
                    // The suffix test only gates the ContractSize lookup. Codes that fail it, or
                    // are missing from ContractSize, still go on to ForeignContractSize.
                    if (com.EndsWith("F") || com.EndsWith("1") || com.EndsWith("2") || com.EndsWith("3") || com.EndsWith("4"))
                    {
                        if (Global.ContractSize.TryGetValue(com, out ratio)) return ratio;
                    }

                    if (Global.ForeignContractSize != null)
                    {
                        if (Global.ForeignContractSize.TryGetValue(com, out ratio))
                        {
                            // These six codes have their contract size divided by 32, so a stored
                            // 1000 becomes 31.25. YTS and YTU ignore the stored size and use 9400
                            // and 3000. Every foreign hit, adjusted or not, is then passed through
                            // QuoteFix.GetDivide for the commodity.
                            switch (com)
                            {
                                case "US":
                                case "UB":
                                case "TY":
                                case "UN":
                                case "FV":
                                case "TU":
                                    ratio = ratio / 32.0;
                                    break;
                                case "YTS":
                                    ratio = 9400;
                                    break;
                                case "YTU":
                                    ratio = 3000;
                                    break;
                            }
                            return new QuoteFix().GetDivide(com, ratio);
                        }
                    }
                    // Reached when a code is found in neither dictionary, or when
                    // ForeignContractSize is null and ContractSize had no entry.
                    return 2000;
            }
        }
        #endregion

        #region 現貨選擇權價格計算
        /// <summary>
        /// c=call p=put,WT最終結算價,r=無風險利率 ex 5%=0.05,月選擇權T要另外計算,周選使用日選
        /// </summary>
        /// <param name="callputflag"></param>
        /// <param name="T"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static double BlackScholes(string callputflag, double S, double x, double T, double R, double V)
        {
            // Black–Scholes for a non-dividend asset, with d1 = (ln(S/x) + (R + V²/2)T)/(V√T), d2
            // = d1 − V√T, and N taken from CND. Only lowercase "c" and "p" are accepted; any other
            // flag returns 0. S and x must be positive and V and T above zero, or the logarithm or
            // the division by V√T yields NaN or infinity.
            double d1 = (Math.Log(S / x) + (R + Math.Pow(V, 2) / 2) * T) / (V * Math.Sqrt(T));
            double d2 = d1 - V * Math.Sqrt(T);

            if (callputflag == "c")
            {
                return S * CND(d1) - x * Math.Exp(-R * T) * CND(d2);
            }
            else if (callputflag == "p")
            {
                return x * Math.Exp(-R * T) * CND(-d2) - S * CND(-d1);
            }
            else { return 0; }
        }

        public static double GBlackScholes(string callputflag, double S, double x, double T, double R, double b, double V)
        {
            // The generalized form adds a cost of carry b. Setting b = R gives the BlackScholes
            // result, and b = 0, as ISD and CalRiskParameter use, discounts both legs by e^(−RT),
            // which prices an option on a futures price. The flag is accepted in either case,
            // unlike BlackScholes, GDelta, GTheta and GCarry.
            double d1 = (Math.Log(S / x) + (b + Math.Pow(V, 2) / 2) * T) / (V * Math.Sqrt(T));
            double d2 = d1 - V * Math.Sqrt(T);
            if (callputflag == "c" || callputflag == "C")
            {
                return S * Math.Exp((b - R) * T) * CND(d1) - x * Math.Exp(-R * T) * CND(d2);
            }
            else if (callputflag == "p" || callputflag == "P")
            {
                return x * Math.Exp(-R * T) * CND(-d2) - S * Math.Exp((b - R) * T) * CND(-d1);
            }
            else { return 0; }
        }

        /// <summary>
        /// 價格變動自0.01S
        /// </summary>
        /// <param name="callputflag"></param>
        /// <param name="S"></param>
        /// <param name="X"></param>
        /// <param name="T"></param>
        /// <param name="b"></param>
        /// <param name="r"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public static double GDelta(string callputflag, double S, double X, double T, double b, double r, double v)
        {
            // The argument order here is (…, T, b, r, v), with carry before rate. GGamma, GTheta,
            // GVega, GRho and GCarry take R before b, so each call site must follow its own
            // signature positionally. The guard returns 0 for non-positive volatility, time or
            // spot and for a zero strike. At the money with b = r = 0, d1 = V√T/2 > 0, so a call's
            // delta is slightly above 0.5.
            if (v <= 0 || T <= 0 || X == 0 || S <= 0) return 0;
            double d1 = (Math.Log(S / X) + (b + Math.Pow(v, 2) / 2) * T) / (v * Math.Sqrt(T));
            if (callputflag == "c")
            {
                return Math.Exp((b - r) * T) * CND(d1);
            }
            else if (callputflag == "p")
            {
                return Math.Exp((b - r) * T) * (CND(d1) - 1);
            }
            else { return 0; }
        }

        /// <summary>
        /// 價格變動自0.01S
        /// </summary>
        /// <param name="callputflag"></param>
        /// <param name="s"></param>
        /// <param name="x"></param>
        /// <param name="T"></param>
        /// <param name="R"></param>
        /// <param name="b"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public static double GGamma(double S, double x, double T, double R, double b, double V)
        {
            // Gamma is the same for calls and puts: e^((b−R)T)·ND(d1)/(S·V·√T). There is no input
            // guard here, so V or T of 0 divides by zero.
            double d1 = (Math.Log(S / x) + (b + Math.Pow(V, 2) / 2) * T) / (V * Math.Sqrt(T));

            return Math.Exp((b - R) * T) * ND(d1) / (S * V * Math.Sqrt(T));

        }

        public static double GTheta(string callputflag, double S, double x, double T, double R, double b, double V)
        {
            // The first term is the volatility decay and the other two come from carry and
            // discounting, so a typical long option gets a negative result. The value is per unit
            // of T, and CalRiskParameter divides it by 360 before storing.
            double d1 = (Math.Log(S / x) + (b + Math.Pow(V, 2) / 2) * T) / (V * Math.Sqrt(T));
            double d2 = d1 - V * Math.Sqrt(T);
            if (callputflag == "c")
            {
                return -S * Math.Exp((b - R) * T) * ND(d1) * (V) / (2 * Math.Sqrt(T)) - (b - R) * S * Math.Exp((b - R) * T) * CND(d1) - R * x * Math.Exp(-R * T) * CND(d2);
            }
            else if (callputflag == "p")
            {
                return -S * Math.Exp((b - R) * T) * ND(d1) * (V) / (2 * Math.Sqrt(T)) + (b - R) * S * Math.Exp((b - R) * T) * CND(-d1) + R * x * Math.Exp(-R * T) * CND(-d2);
            }
            else { return 0; }
        }
        /// <summary>
        /// 標準差增加1%=0.01的選擇權價格變化
        /// </summary>
        /// <param name="S"></param>
        /// <param name="x"></param>
        /// <param name="T"></param>
        /// <param name="R"></param>
        /// <param name="b"></param>
        /// <param name="V"></param>
        /// <returns></returns>
        public static double GVega(double S, double x, double T, double R, double b, double V)
        {
            // Returns the derivative with respect to V, the same for calls and puts.
            // CalRiskParameter divides it by 100 before storing, and ISD uses the raw value as the
            // slope of its Newton steps.
            double d1 = (Math.Log(S / x) + (b + Math.Pow(V, 2) / 2) * T) / (V * Math.Sqrt(T));
            return S * Math.Exp((b - R) * T) * ND(d1) * Math.Sqrt(T);
        }
        /// <summary>
        /// 利率增加1%=0.01的選擇權價格變化   
        /// </summary>
        /// <param name="callputflag"></param>
        /// <param name="S"></param>
        /// <param name="x"></param>
        /// <param name="T"></param>
        /// <param name="R"></param>
        /// <param name="b"></param>
        /// <param name="V"></param>
        /// <returns></returns>
        public static double GRho(string callputflag, double S, double x, double T, double R, double b, double V)
        {

            // d2 is written out inline rather than taken from nd2's argument. A call gives
            // T·x·e^(−RT)·N(d2) and a put its negative with N(−d2). CalRiskParameter divides the
            // result by 100.
            double d2 = (Math.Log(S / x) + (b + Math.Pow(V, 2) / 2) * T) / (V * Math.Sqrt(T)) - V * Math.Sqrt(T);
            if (callputflag == "c" || callputflag == "C")
            {
                return T * x * Math.Exp(-R * T) * CND(d2);
            }
            else if (callputflag == "p" || callputflag == "P")
            {
                return -T * x * Math.Exp(-R * T) * CND(-d2);
            }
            else { return 0; }
        }

        /// <summary>
        /// 成本利益
        /// </summary>
        /// <param name="callputflag"></param>
        /// <param name="S"></param>
        /// <param name="x"></param>
        /// <param name="T"></param>
        /// <param name="R"></param>
        /// <param name="b"></param>
        /// <param name="V"></param>
        /// <returns></returns>
        public static double GCarry(string callputflag, double S, double x, double T, double R, double b, double V)
        {
            // Sensitivity of the generalized price to the carry b. A call gives
            // T·S·e^((b−R)T)·N(d1) and a put the negative with N(−d1); only lowercase flags are
            // recognized.
            double d1 = (Math.Log(S / x) + (b + Math.Pow(V, 2) / 2) * T) / (V * Math.Sqrt(T));
            if (callputflag == "c")
            {
                return T * S * Math.Exp((b - R) * T) * CND(d1);
            }
            else if (callputflag == "p")
            {
                return -T * S * Math.Exp((b - R) * T) * CND(-d1);
            }
            else { return 0; }
        }

        /// <summary>
        /// 反推波動率
        /// </summary>
        /// <param name="S"></param>
        /// <param name="x"></param>
        /// <param name="T"></param>
        /// <param name="R"></param>
        /// <param name="cm"></param>
        /// <returns></returns>
        public static double ISD(string callputflag, double S, double x, double T, double R, double cm)
        {
            // Solves for the volatility at which GBlackScholes with carry 0 reproduces the market
            // premium cm. The result is in the same time units as T, and CalRiskParameter rounds
            // it to four places and stores it times 100.
            int n = 0; double epsilon = 0.001;
            // The starting sigma is sqrt(2·|ln(S/x) + R·T| / T). At the money with R = 0 this is
            // zero, so the at-the-money approximation sqrt(2π/T)·cm/S is used instead.
            double sigma = Math.Pow(Math.Abs(Math.Log(S / x) + R * T) * 2 / T, 0.5);
            if (sigma == 0) sigma = Math.Sqrt(2 * Math.PI / T) * cm / S;
            //牛頓法
            double cp = GBlackScholes(callputflag, S, x, T, R, 0, sigma);
            double v = GVega(S, x, T, R, 0, sigma);

            // Newton iteration stops once the model price is within 0.001 of the market price, or
            // after 50 steps. It can return a value that has not converged; a step that would leave
            // sigma at zero or below halves it instead.
            while (n < 50 && Math.Abs(cm - cp) > epsilon)
            {
                // Newton step: sigma moves by the pricing error divided by vega. A model price of
                // 120 against a market price of 100 with vega 400 lowers sigma by 20/400 = 0.05. A
                // vega of 0 makes the step infinite, and CalRiskParameter stops its loop on an
                // infinite result.
                double next = sigma - (cp - cm) / v;
                sigma = next > 0 ? next : sigma / 2;
                cp = GBlackScholes(callputflag, S, x, T, R, 0, sigma);
                v = GVega(S, x, T, R, 0, sigma);
                n += 1;
            }
            return sigma;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="z">1/行權點點值,點值貴金屬 ex  50(商品較為複雜，每個商品的點值不一致)</param>
        /// <param name="S"></param>
        /// <param name="R"></param>
        /// <param name="b"></param>
        /// <param name="T"></param>
        /// <param name="V"></param>
        /// <returns></returns>
        public static double GP(double z, double S, double R, double b, double T, double V)
        {
            // Secant search for the strike-like x at which te is zero, seeded with S and S + 10.
            // The loop has no step limit and ends only once |te| at x1 is within 1e-6. It then
            // returns x2, one secant step beyond that tested point. z enters te only as 1/z, so it
            // must be nonzero.
            double x0 = S;
            double x1 = S + 10;
            double x2 = x1 - te(z, S, R, b, T, V, x1) * (x1 - x0) / (te(z, S, R, b, T, V, x1) - te(z, S, R, b, T, V, x0));
            double test = te(z, S, R, b, T, V, x1);
            double epsilon = 0.000001;
            while (Math.Abs(test) > epsilon)
            {
                x0 = x1;
                x1 = x2;
                x2 = x1 - te(z, S, R, b, T, V, x1) * (x1 - x0) / (te(z, S, R, b, T, V, x1) - te(z, S, R, b, T, V, x0));
                test = te(z, S, R, b, T, V, x1);
            }
            return x2;
        }

        #region Double Precision Decision fFunction

        public static double te(double z, double S, double R, double b, double T, double V, double x)
        {
            // GP drives this residual to zero. It is 1/z, minus S/x times the GDelta call value at
            // strike x, minus e^(−R) times 1 − nd2.
            return 1 / z - S / x * GDelta("c", S, x, T, R, b, V) - Math.Exp(-R) * (1 - nd2(S, x, T, R, b, V));
        }

        public static double nd2(double S, double x, double T, double R, double b, double V)
        {
            // N(d2) for the generalized model. te uses 1 − nd2 as a probability weight.
            return CND((Math.Log(S / x) + (b + Math.Pow(V, 2) / 2) * T) / (V * Math.Sqrt(T)) - V * Math.Sqrt(T));
        }
        #endregion

        //Single Random Variable
        #region Cumulatitive Normal Distribution
        /// <summary>
        /// Normal Distribution
        /// 目前1或3個位數點
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static double ND(double x)
        {
            // Standard normal density, with ND(0) = 1/√(2π) ≈ 0.398942. It is symmetric, ND(−x) =
            // ND(x), which CND relies on when it passes |x|.
            return (1 / Math.Sqrt(2 * Math.PI)) * Math.Exp(-Math.Pow(x, 2) / 2);
        }
        /// <summary>
        /// 累積常態分配
        /// 參考CAN工具ExcelAdd-Ins函數
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static double CND(double x)
        {

            // Approximates N(|x|) as 1 − ND(|x|) times a fifth-degree polynomial in k = 1/(1 +
            // 0.2316419·|x|). For x ≤ 0 it returns 1 − N(|x|), so CND(−x) = 1 − CND(x). At x = 0,
            // k = 1 and the coefficients sum to 1.253314136; times ND(0) that is ≈ 0.5, so about
            // 0.5 is returned.
            double ax = (x > 0) ? x : -x;
            double k = 1 / (1 + 0.2316419 * ax);
            double cnd = 1 - ND(ax) * (0.31938153 * k + -0.356563782 * Math.Pow(k, 2) + 1.781477937 * Math.Pow(k, 3) + -1.821255978 * Math.Pow(k, 4) + 1.330274429 * Math.Pow(k, 5));
            return (x > 0) ? cnd : 1 - cnd;

        }
        #endregion

        //Bivariate Normal Distribution雙變數常態機率分配請參閱維基百科維基百科|http://en.wikipedia.org/wiki/Multivariate_normal_distribution 
        #region Cumulatitive Bivariate Normal Distribution
        public static double CBND(double a, double b, double rho)
        {
            // Bivariate normal probability P(X ≤ a, Y ≤ b) with correlation rho. Only the case
            // where a, b and rho are all non-positive is summed directly, as a 5×5 weighted sum
            // over the paired w and x tables. The other branches reduce every sign pattern to that
            // case. |rho| must stay below 1, since ax and bx divide by √(2(1 − rho²)).
            double[] w = { 0.24840615, 0.39233107, 0.21141819, 0.03324666, 0.00082485334 };
            double[] x = { 0.10024215, 0.48281397, 1.0609498, 1.7797294, 2.6697604 };
            double f, g, h;
            double ax = a / Math.Sqrt(2 * (1 - Math.Pow(rho, 2)));
            double bx = b / Math.Sqrt(2 * (1 - Math.Pow(rho, 2)));
            if (a <= 0 && b <= 0 && rho <= 0)
            {
                double sum = 0;
                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        sum += w[i] * w[j] * Math.Exp(ax * (2 * x[i] - ax) + bx * (2 * x[j] - bx) + 2 * rho * (x[i] - ax) * (x[j] - bx));
                    }
                }
                return Math.Sqrt(1 - Math.Pow(rho, 2)) / Math.PI * sum;
            }
            else if (a <= 0 && b >= 0 && rho >= 0)
            {
                // Uses P(X ≤ a, Y ≤ b) = N(a) − P(X ≤ a, Y ≤ −b) with rho flipped, which turns a
                // non-negative b into a non-positive one. The next branch does the same with a and
                // b swapped.
                return CND(a) - CBND(a, -b, -rho);
            }
            else if (a >= 0 && b <= 0 && rho >= 0)
            {
                return CND(b) - CBND(-a, b, -rho);
            }
            else if (a >= 0 && b >= 0 && rho <= 0)
            {
                // Both bounds non-negative with rho ≤ 0: inclusion–exclusion through the reflected
                // lower-left probability.
                return CND(a) + CND(b) - 1 + CBND(-a, -b, rho);
            }
            else if (a * b * rho > 0)
            {
                // f and g become the rho arguments of two recursive calls, each with its second
                // bound at 0. h subtracts nothing when a and b share a sign and 0.5 when their
                // signs differ.
                f = (rho * a - b) * Math.Sign(a) / Math.Sqrt(Math.Pow(a, 2) - 2 * rho * a * b + Math.Pow(b, 2));
                g = (rho * b - a) * Math.Sign(b) / Math.Sqrt(Math.Pow(a, 2) - 2 * rho * a * b + Math.Pow(b, 2));
                h = (1 - Math.Sign(a) * Math.Sign(b)) / 4.0;
                return CBND(a, 0, f) + CBND(b, 0, g) - h;
            }
            else
            {
                return 0;
            }
        }
        #endregion
        #endregion

        #region 重新計算各風險參數(CalRB目前以代替)

        /// <summary>
        /// 重新計算選擇權各風險參數
        /// </summary>
        public static void CalRiskParameter(string cp, string com, double S, string month, double Stk)
        {
            // Recomputes implied volatility and the Greeks for one strike of one commodity and
            // month. Results go into the matching rows of Global.DsOptionQuote's first table,
            // using a C_ or P_ column prefix for the side. b is read from Global.sigma and r is
            // fixed at 0, and both are passed positionally to ISD and to each Greek function.
            double T = 0;
            double b = Global.sigma;
            double r = 0;
            double v = Global.v;
            string x = null;

            // The front option month uses Global.T; any other month computes T with CalT from
            // getEndDate's expiry. A non-positive T returns before any row is touched.
            if (month == Global.Opt1stYearMonth)
            {
                T = Global.T;
            }
            else
            {
                T = CalT(com, month, getEndDate(com, month));
            }

            if (T <= 0) return;

            // The filter embeds Stk using default double formatting. Select returns an array
            // sorted by strike, so values written to its rows do not disturb the iteration.
            foreach (DataRow QuoteRow in Global.DsOptionQuote.Tables[0].Select("[Commodity] = '" + com + "' AND [Month] = '" + month + "' AND [StrikePrice] = " + Stk + " ", "[StrikePrice] ASC"))
            {
                // A cp other than "c" or "p" leaves x null. In C#, null + "Price" is just "Price",
                // so the unprefixed column names would be read.
                if (cp == "c") x = "C_";
                else if (cp == "p") x = "P_";

                // Rows with a missing or non-positive premium are skipped and keep their old
                // values. The first infinite volatility ends the loop for any remaining rows.
                if (QuoteRow[x + "Price"] != DBNull.Value && Convert.ToDouble(QuoteRow[x + "Price"]) > 0)
                {
                    v = Math.Round(ISD(cp, S, Stk, T, b, Convert.ToDouble(QuoteRow[x + "Price"])), 4);
                    if (double.IsInfinity(v)) break;
                    // Volatility is stored as a percentage, so 0.2345 becomes 23.45. Gamma is
                    // stored ×100, Theta /360, and Vega and Rho /100, each rounded to four places;
                    // Delta is stored unrounded.
                    QuoteRow[x + "Vol"] = v * 100;
                    QuoteRow[x + "Delta"] = GDelta(cp, S, Stk, T, b, r, v);
                    QuoteRow[x + "Gamma"] = Math.Round(GGamma(S, Stk, T, b, r, v) * 100, 4);
                    QuoteRow[x + "Theta"] = Math.Round(GTheta(cp, S, Stk, T, b, r, v) / 360, 4);
                    QuoteRow[x + "Vega"] = Math.Round(GVega(S, Stk, T, b, r, v) / 100, 4);
                    QuoteRow[x + "Rho"] = Math.Round(GRho(cp, S, Stk, T, b, r, v) / 100, 4);
                    // The theoretical price is rounded to two places and uses Global.sigma as its
                    // volatility, not the implied v computed for this row.
                    QuoteRow[x + "TheoyPrice"] = Math.Round(GBlackScholes(cp, S, Stk, T, b, 0, Global.sigma), 2);
                }
            }
        }

        #endregion
    }
}
