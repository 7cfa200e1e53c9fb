/*
 * Finds neighbouring or replacement contract codes by filtering shared commodity DataTables. Each
 * entry point first splits a code with lib.MonthDecode into commodity, month, strike price and
 * call/put flag. It then builds a Select filter from those parts and takes the "commodx" column of
 * the first row in the sorted result, with "" meaning no match. ChangeCommodx steps to an adjacent
 * strike or a later month. NotExistAutoChangeCommodx searches for a substitute in widening steps
 * and falls back to the input code.
 */
using System;

using System.Data;

namespace BRIVATIX
{
    public class CommodxHelper
    {
        /// <summary>
        /// Holds the reference taken from Global.DsCommodity when the type is first initialised, so
        /// every GetCommodx call reads that same table object.
        /// </summary>
        static DataTable dt = Global.DsCommodity.Tables["Commodity"];
        
        public static String ChangeCommodx(string commodx, Action action)
        {
            string commodity = "", month = "";
            char cp = ' ';
            double strikePrice = 0;

            // Fills the four locals by reference; the filters below are built from their text
            // forms.
            lib.MonthDecode(commodx, ref commodity, ref month, ref strikePrice, ref cp);
            
            switch (action)
            {
                // Keeps only lower strikes and sorts them descending, so the first row is the
                // nearest lower one: from 17000 with 16900 and 16800 listed, it returns 16900.
                case Action.PreviousCommodx:
                    return GetCommodx("Commodity='" + commodity 
                                    + "' AND month ='"+month + "' AND Strike_Price < '" + strikePrice + "' AND cp='" + cp + "'"
                                    ,"Strike_Price DESC");

                // Keeps only higher strikes and sorts them ascending, so the first row is the
                // nearest strike above the current one.
                case Action.NextCommodx:
                    return GetCommodx("Commodity='" + commodity
                                    + "' AND month ='" + month + "' AND Strike_Price > '" + strikePrice + "' AND cp='" + cp + "'"
                                    , "Strike_Price ASC");

                // Holds the strike and call/put flag fixed and returns the earliest month after
                // the current one.
                case Action.NextMonth:
                    return GetCommodx("Commodity='" + commodity
                                    + "' AND month > '" + month + "' AND Strike_Price = '" + strikePrice + "' AND cp='" + cp + "'"
                                    , "month ASC");
                // Any action without a case here yields "", which callers receive as no change.
                default:
                    return "";
            }
        }

        public static String NotExistAutoChangeCommodx(string commodx)
        {
            string commodity = "", month = "";
            char cp = ' ';
            double strikePrice = 0;
            bool isForeign = false;
            // This overload also reports whether the code is foreign, and that flag selects the
            // lock-guarded foreign table below.
            lib.MonthDecode(commodx, ref commodity, ref month, ref strikePrice, ref cp, ref isForeign);             

            string strCommodx="";
            if (isForeign)
            {
                // For foreign codes with flag 'F', the search filters only by commodity and month,
                // ignoring strike and flag.
                if (cp == 'F')
                {
                    strCommodx = GetCommodxForeign("Commodity='" + commodity + "' AND month >= '" + month + "'", "month ASC");
                }
                else
                {
                    strCommodx = GetCommodxForeign("Commodity='" + commodity
                                    + "' AND month >= '" + month + "' AND Strike_Price = '" + strikePrice + "' AND cp='" + cp + "'"
                                    , "month ASC");
                }
            }
            else if (cp == 'Y')
            {
                // A domestic 'Y' code is returned unchanged, because the non-empty string exits at
                // the check below.
                strCommodx = commodx;
            }
            else
            {
                // Matches the same strike and flag in the current or a later month, taking the
                // earliest month.
                strCommodx = GetCommodx("Commodity='" + commodity
                                   + "' AND month >= '" + month + "' AND Strike_Price = '" + strikePrice + "' AND cp='" + cp + "'"
                               , "month ASC");
            }
            // Any hit ends the search; otherwise only codes longer than three characters go on to
            // the sibling-series fallbacks.
            if (strCommodx != "")
                return strCommodx;

            
            
            if (commodx.Length > 3)
            {
                string commoDXStr = commodx.Substring(0, 3);
                if (commoDXStr == "TX1" || commoDXStr == "TX2" || commoDXStr == "TX4" || commoDXStr == "TX5" ||
                    commoDXStr == "MX1" || commoDXStr == "MX2" || commoDXStr == "MX4" || commoDXStr == "MX5")
                {
                    string tmp =commodx.Substring(0,2);
                    // The third character is read as a series digit, and the loop tries the
                    // sibling series in rotation.
                    int   nMonth =lib.ConvertSafe<int>(commodx.Substring(2, 1)); 
                    // The digit wraps 6 to 1 and skips 3, so TX1 tries TX2, TX4, TX5; TX2 tries
                    // TX4, TX5, TX1; and TX5 tries TX1, TX2, TX4.
                    for (int i = 1; i < 5; i++)
                    {
                        //TX151、TX152、TX154、TX155往前找
                        nMonth=nMonth+1; 
                        if (nMonth == 3)
                            continue;
                        if (nMonth == 6)
                            nMonth = 1;
                        strCommodx = GetCommodx("Commodity='" + tmp + nMonth  + "' AND month >= '" + month + "' AND Strike_Price = '" + strikePrice + "' AND cp='" + cp + "'"
                              , "month ASC");
                        if (strCommodx != "")
                            break; 
                        
                    }                   
                     
                }
                else if (commoDXStr == "TXU" || commoDXStr == "TXV" || commoDXStr == "TXX" || commoDXStr == "TXY" || commoDXStr == "TXZ")
                {
                    string tmp = commodx.Substring(0, 2);
                    // Only the next letter in the cycle U, V, X, Y, Z, U is tried, one step per
                    // call.
                    switch (commodx.Substring(2, 1)) 
                    {  
                                case "U":
                                    strCommodx = GetCommodx("Commodity='" + tmp + "V" + "' AND month >= '" + month + "' AND Strike_Price = '" + strikePrice + "' AND cp='" + cp + "'"
                                        , "month ASC");
                                    break;
                                case "V":
                                    strCommodx = GetCommodx("Commodity='" + tmp + "X" + "' AND month >= '" + month + "' AND Strike_Price = '" + strikePrice + "' AND cp='" + cp + "'"
                                        , "month ASC");
                                    break;
                                case "X":
                                    strCommodx = GetCommodx("Commodity='" + tmp + "Y" + "' AND month >= '" + month + "' AND Strike_Price = '" + strikePrice + "' AND cp='" + cp + "'"
                                        , "month ASC");
                                    break;
                                case "Y":
                                    strCommodx = GetCommodx("Commodity='" + tmp + "Z" + "' AND month >= '" + month + "' AND Strike_Price = '" + strikePrice + "' AND cp='" + cp + "'"
                                     , "month ASC");
                                    break;
                                case "Z":
                                    strCommodx = GetCommodx("Commodity='" + tmp + "U" + "' AND month >= '" + month + "' AND Strike_Price = '" + strikePrice + "' AND cp='" + cp + "'"
                                     , "month ASC");
                                    break;
                                
                                default:
                                    break;
                    } 
                }
                // As a last resort, takes the earliest month of the decoded commodity at any
                // strike or flag.
                if (strCommodx == "")
                    strCommodx = GetCommodx("Commodity='" + commodity + "'" 
                                   , "month ASC");
                if (strCommodx != "")
                {
                    return strCommodx;
                }            
            
            }
            // When nothing is found, the caller gets back the code it passed in.
            return commodx;
        }
        
        /// <summary>
        /// Locks the shared foreign table so that this Select runs serialised with other code
        /// holding the same lock. Filter errors are logged and returned as "", so callers see them
        /// as no match.
        /// </summary>
        public static string GetCommodxForeign(string expression, string sort)
        {
            try
            {
                DataRow[] rows;
                lock (Global.DtForeignCommodity)
                {
                    rows = Global.DtForeignCommodity.Select(expression, sort);
                }
                if (rows.Length > 0)
                {
                    return rows[0]["commodx"].ToString();
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                Logger.TraceLog("商品轉換有誤", ex); 
                return "";
            }
        }

        /// <summary>
        /// Works the same way on the domestic table but takes no lock. Exceptions become "" after
        /// logging.
        /// </summary>
        public static string GetCommodx(string expression, string sort)
        {
            try
            {
                DataRow[] rows = dt.Select(expression, sort);
                if (rows.Length > 0)
                {
                    return rows[0]["commodx"].ToString();
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                Logger.TraceLog("商品轉換有誤", ex); 
                return "";
            }
        }

        #region 向上跳一個
        /// <summary>
        /// These region methods are thin wrappers that pass a fixed Action to ChangeCommodx.
        /// </summary>
        public static String NextCommodx(string commodx)
        {
            return ChangeCommodx(commodx, Action.NextCommodx);
            
        }
        #endregion

        #region 向下跳一個
        public static String PreviousCommodx(string commodx)
        {
            return ChangeCommodx(commodx, Action.PreviousCommodx);
        }
        #endregion

        #region 跳下個月份
        public static String NextMonth(string commodx)
        {
            return ChangeCommodx(commodx, Action.NextMonth);
        }
        #endregion

        #region 跳上個月份
        public static String PreviousMonth(string commodx)
        {
            return ChangeCommodx(commodx, Action.PreviousMonth);
        }
        #endregion
    }
}
