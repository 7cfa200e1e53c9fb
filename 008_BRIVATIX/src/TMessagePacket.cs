/*
 * Holds one symbol's trading attributes along with order fields such as account, price and count.
 * Assigning Symbol either copies a cached Clone from the static xx避免重複讀取 through Set, or decodes
 * the symbol with lib.MonthDecode and reads the foreign or domestic commodity tables. From that it
 * fills order-type flags, the day-trade flag, the last trade date, the three afternoon-session
 * times and a display name, then caches a Clone under the symbol. The session checks compare
 * Global.tt本機校時後時間 with those per-instance times. Once a boundary has passed, they record the
 * symbol in static lists, so every instance with that symbol answers true from then on without
 * reading the clock.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BRIVATIX
{
    public class TMessagePacket
    {
        //參數型態
        public string FormID = "";
        public string Type = "";    //參數型態
        public int n;
        public int m;
        /// <summary>
        /// Set only on the foreign path, to true when Commodity is one of six listed codes; the
        /// domestic path leaves it unchanged.
        /// </summary>
        public bool Is債券;
        //每張商品可否當沖預設為可
        public bool Is可當沖 = true;
        public bool Is個股期貨;
        public string 個股期貨代碼 = string.Empty;     //個股期貨代碼．此處用來判斷ETF用
        /// <summary>
        /// Set by mm是否為個股期ETF when the stock_id of a stock-future row starts with "00".
        /// </summary>
        public bool IsETF;
        public bool Is客製化商品;
        public bool Is有下午盤;
        /// <summary>
        /// DateTime.MaxValue marks "not computed yet". mm下午盤交易時間 returns at once while xx上午盤結束時間
        /// holds any other value. If a time stays at MaxValue, the session checks below can never
        /// turn true.
        /// </summary>
        public DateTime xx上午盤結束時間 = DateTime.MaxValue;
        public DateTime xx下午盤預掛時間 = DateTime.MaxValue;
        public DateTime xx下午盤開始時間 = DateTime.MaxValue;
        /// <summary>
        /// These two flags are raised together by m檢查是否在上午盤收盤後新選商品. Set copies them but Clone does
        /// not, so a cached copy always holds false for both.
        /// </summary>
        public bool Is上午盤收盤清空過觸價單;
        public bool Is下午盤開盤前重畫標記;
        //---增加國內指數分上下午盤，以下五行供國內指數分上午盤與下午盤對映切換用---s
        public static Dictionary<string, string> xx國內下午盤商品對映表 = new Dictionary<string, string>();
        public static Dictionary<string, string> xx國內上午盤商品對映表 = new Dictionary<string, string>();
        /// <summary>
        /// Reset on the foreign path from the exchange's order_type text, by checking whether it
        /// contains the substring "市價", "STOP" or "STPLM". Domestic symbols keep the defaults true,
        /// false and false.
        /// </summary>
        public bool Is可市價 = true;
        public bool Is可STOP;
        public bool Is可STPLM;
        public string SymbolPM = "";
        public string SymbolAM = "";
        //---增加國內指數分上下午盤，以上五行供國內指數分上午盤與下午盤對映切換用---e

        public string 中文名稱 = string.Empty;

        /// <summary>
        /// Starts as lib.chg_option(_Symbol). It is replaced by 中文名稱 when a commodity row exists
        /// and the "商品中文名稱" setting is on.
        /// </summary>
        public string SymbolFullName = "";
        public double StrikePrice;
        /// <summary>
        /// Strike rounded to three decimals, with trailing zeros dropped. For example 12.34567
        /// becomes "12.346", 16800.50 becomes "16800.5" and 0 becomes "0".
        /// </summary>
        public string StrikePriceFormat = "";
        public DateTime? x最後交易日;
        public bool IsForeign;
        private string _Symbol = "";

        /// <summary>
        /// Returns false for foreign symbols. Otherwise it fills the session times if needed and is
        /// true once the clock is strictly after xx上午盤結束時間. For a TXF symbol that moment is 13:50,
        /// so the call returns false at 13:50:00 and true at 13:50:01.
        /// </summary>
        public bool mm上午盤_是否收盤()
        {
            if (IsForeign == true) return false;

            // Static list shared by all instances. After one instance has seen the close for this
            // symbol, later calls skip the time comparison.
            if (Is上午盤_已收盤商品.Contains(_Symbol)) return true;

            //下午盤開始時間
            mm下午盤交易時間(_Symbol);

            if (Global.tt本機校時後時間 > this.xx上午盤結束時間)
            {
                Logger.TraceLog("mm上午盤_收盤 " + _Symbol);
                // Nothing in this class removes entries, so the symbol counts as closed for the
                // rest of the process.
                Is上午盤_已收盤商品.Add(_Symbol);

                return true;
            }
            else
            {
                return false;
            }
        }
        //含預掛時間
        public bool mm下午盤_是否在交易時間()
        {
            if (IsForeign == true) return false;

            if (Is下午盤_已開始交易商品.Contains(_Symbol)) return true;

            //下午盤開始時間
            mm下午盤交易時間(_Symbol);

            // Calling mm上午盤_是否收盤 here can itself record the morning close as a side effect.
            if (this.mm上午盤_是否收盤() && Global.tt本機校時後時間 >= this.xx下午盤預掛時間)
            {
                Logger.TraceLog("mm下午盤_到交易時間含預掛時間 " + _Symbol);
                Is下午盤_已開始交易商品.Add(_Symbol);
                return true;
            }
            else
            {
                return false;
            }
        }
        //不含預掛時間
        public bool mm下午盤_是否在交易時間不含預掛()
        {
            if (IsForeign == true) return false;

            if (Is下午盤_已開盤商品.Contains(_Symbol)) return true;

            //下午盤開始時間
            mm下午盤交易時間(_Symbol);

            if (this.mm上午盤_是否收盤() && Global.tt本機校時後時間 >= this.xx下午盤開始時間)
            {
                Logger.TraceLog("mm下午盤_到交易時間不含預掛 " + _Symbol);
                Is下午盤_已開盤商品.Add(_Symbol);
                return true;
            }
            else
            {
                return false;
            }
        }


        //ExtToCom 商品
        //List:    TX1801, C001084083
        //Arg:     TX1801
        //OrdPanel TX1801

        public string Symbol
        {
            get
            {
                return _Symbol;
            }
            // The cached path skips decoding and the table reads entirely. Both paths end in
            // m檢查是否在上午盤收盤後新選商品.
            set
            {
                DataRow dr;
                TMessagePacket dotData = null;

                //避免重複讀取的機制
                //依此選商品的架構下，會讀取到兩個地方，一個虛位一個有商品的兩種讀取方式，簡單的方式統一以Symbol區分
                if (xx避免重複讀取.TryGetValue(value, out dotData))
                {
                    if (dotData.IsForeign)
                    {
                        // This writes to the cached object itself, not only to this instance.
                        dotData.Is有下午盤 = false;
                    }
                    this.Set(dotData);
                }
                else
                {

                    //輸入錯誤會自動轉換成一個正確的商品帶出來
                    this._Symbol = CommodxHelper.NotExistAutoChangeCommodx(value);

                    //年月， 合約代碼， 履約價格， 買賣權
                    lib.MonthDecode(_Symbol, ref Commodity, ref MaturityYearMonth, ref StrikePrice, ref CP, ref IsForeign);

                    if (this.Commodity != null)        //計算指標有一種客製化商品命名方式是 CTP/TXFM8：不能判斷結尾
                    {
                        // Nothing in the setter resets this flag to false, so it keeps whatever
                        // value the instance already held.
                        if (this.Commodity.EndsWith("FX") || this.Commodity.EndsWith("OX"))
                        {
                            this.Is客製化商品 = true;
                        }
                    }

                    this.StrikePriceFormat = System.Math.Round(StrikePrice, 3).ToString("###0.###");

                    SymbolFullName = lib.chg_option(_Symbol);

                    DataRow[] dr_Com;

                    if (IsForeign)
                    {
                        //叫Port，商品格式。
                        MarketConnId = lib.CheckMarketConnId(this.Symbol, 12);

                        // The lock is held only for the Select call. Anything else touching this
                        // table must lock the same object.
                        lock (Global.DtForeignCommodityDistinct)
                        {
                            // Only the first matching row is used, both for exchange_id and
                            // daytrade_flag and for the display name built later.
                            dr_Com = Global.DtForeignCommodityDistinct.Select("Com in ('" + EscapeFilterValue(Commodity) + "')");
                        }

                        if (dr_Com.Length > 0)
                        {
                            Exchange = dr_Com[0]["exchange_id"].ToString();

                            DataRow[] dr_Exchange = Global.DtExchange.Select("exchange_id = '" + Exchange + "'");

                            // If no exchange row matches, the three order-type flags keep their
                            // previous values.
                            if (dr_Exchange.Length > 0)
                            {
                                if (dr_Exchange[0]["order_type"].ToString().IndexOf("市價") < 0)
                                    Is可市價 = false;
                                else
                                    Is可市價 = true;

                                if (dr_Exchange[0]["order_type"].ToString().IndexOf("STOP") < 0)
                                    Is可STOP = false;
                                else
                                    Is可STOP = true;

                                if (dr_Exchange[0]["order_type"].ToString().IndexOf("STPLM") < 0)
                                    Is可STPLM = false;
                                else
                                    Is可STPLM = true;
                            }
                        }

                        if (dr_Com.Length > 0)
                        {
                            if (dr_Com[0]["daytrade_flag"].ToString() == "N")
                            {
                                this.Is可當沖 = false;
                            }
                            else
                            {
                                this.Is可當沖 = true;
                            }
                        }

                        // Rows.Find needs a primary key on the table. Any failure, such as a
                        // missing key or an end_date that cannot be converted, is swallowed and
                        // leaves x最後交易日 unchanged.
                        try
                        {
                            dr = Global.DtForeignCommodity.Rows.Find(this.Symbol);
                            if (dr != null)
                            {
                                this.x最後交易日 = Convert.ToDateTime(dr["end_date"]);
                                this.CommodityType = lib.ConvertSafe<int>(dr["commodity_type"]);
                            }
                        }
                        catch (Exception)
                        {

                        }

                        switch (Commodity)
                        {
                            case "US":
                            case "UB":
                            case "TY":
                            case "UN":
                            case "FV":
                            case "TU":
                                this.Is債券 = true;
                                break;
                            default:
                                this.Is債券 = false;
                                break;
                        }


                        // Foreign symbols never get an afternoon session, so all the session
                        // checks stay false for them.
                        this.Is有下午盤 = false;

                    }
                    else
                    {
                        MarketConnId = 10;

                        this.CommodityType = 1;

                        // Also sets Is個股期貨 and IsETF, which the afternoon-session tests below and
                        // the display name rely on. It must run before mm下午盤商品 and mm下午盤交易時間.
                        dr_Com = mm是否為個股期ETF(Commodity);

                        //目前沒有抓交易所
                        Exchange = "";

                        // This decision comes from the three-letter prefix. When stock-future
                        // night trading is enabled, any stock future is switched on below
                        // regardless of its prefix.
                        Is有下午盤 = mm下午盤商品(_Symbol);

                        if (Global.is啟用個股期夜盤 && this.Is個股期貨 == true)
                        {
                            Is有下午盤 = true;
                        }

                        if (this.Is有下午盤 == true)
                        {
                            //2018.12.10 這個值於初始化後只會在 mm下午盤交易時間(_Symbol); 設定一次，之後不可最改．
                            //因若在是否下午盤判斷函數修改，會與上下盤判斷混亂，
                            //且會碰到系統已進入下午盤這兩個值又被重設成早上的值，就會生之一直要重算下午盤切換的問題，
                            //其實時間上午過就不會再重算上午盤結束時間來更新這兩個值，所以不可在其他地方再改其值
                            this.xx上午盤結束時間 = DateTime.MaxValue;    //先変確保 mm下午盤交易時間中出面的判斷
                            this.xx下午盤預掛時間 = DateTime.MaxValue;    //先変確保 mm下午盤交易時間中出面的判斷
                            this.xx下午盤開始時間 = DateTime.MaxValue;    //先変確保 mm下午盤交易時間中出面的判斷

                            // Example: for "TXF1801" the afternoon symbol becomes "TXF1801PM" and
                            // the morning symbol becomes "TXF18am01".
                            mm下午盤交易時間(_Symbol);
                            SymbolPM = mm下午盤商品代碼(_Symbol);
                            SymbolAM = mm上午盤商品代碼forBraderia(_Symbol);


                            ///國內期貨商品上下午盤有交易中文名稱切換問題
                            ///在啟動時創造一個表格解對映表並記錄上下午盤商品對映

                            if (xx國內下午盤商品對映表.ContainsKey(SymbolPM) == false) xx國內下午盤商品對映表.Add(SymbolPM, _Symbol);
                            // These maps are static, so the first instance to register a key
                            // decides its mapping for the whole process.
                            if (xx國內上午盤商品對映表.ContainsKey(SymbolAM) == false) xx國內上午盤商品對映表.Add(SymbolAM, _Symbol);
                        }

                        this.Is可當沖 = true;

                        try
                        {
                            // Same handling as the foreign lookup: a failed Find or conversion is
                            // ignored and x最後交易日 keeps its old value.
                            dr = Global.DsCommodity.Tables["commodity"].Rows.Find(this.Symbol);

                            if (dr != null)
                            {
                                this.x最後交易日 = Convert.ToDateTime(dr["end_date"]);
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }

                    // dr_Com comes from whichever branch ran. Each case strips the "Commodity-"
                    // prefix from the row's Display text before adding month, strike and CP parts.
                    if (dr_Com.Length > 0)
                    {
                        if (CP == 'F')
                        {
                            // Example: Display "TXF-XYZ期貨", Commodity "TXF" and MaturityYearMonth
                            // "201801" give "XYZ-1801". For custom symbols the full "201801" is
                            // kept instead.
                            if (MaturityYearMonth.Length > 2 && Is客製化商品)
                                中文名稱 = dr_Com[0]["Display"].ToString().Replace(Commodity + "-", "").Replace("期貨", "") + "-" + MaturityYearMonth;
                            else if (MaturityYearMonth.Length > 2)
                                中文名稱 = dr_Com[0]["Display"].ToString().Replace(Commodity + "-", "").Replace("期貨", "") + "-" + MaturityYearMonth.Substring(2);
                            else
                                中文名稱 = dr_Com[0]["Display"].ToString().Replace(Commodity + "-", "").Replace("期貨", "") + "-" + MaturityYearMonth;

                            if (this.Is個股期貨 == true)
                            {
                                // For stock futures, the commodity code with "FI" removed is
                                // stripped out, and so are every dash and space.
                                中文名稱 = 中文名稱.Replace(Commodity.Replace("FI", ""), "").Replace("-", "").Replace(" ", "");
                            }

                        }
                        else if (CP == 'Y')
                        {
                            中文名稱 = dr_Com[0]["Display"].ToString().Replace(Commodity + "-", "").Replace("期貨", "").Trim() + "-" + MaturityYearMonth.Substring(2);
                        }
                        else if (IsForeign)
                        {
                            if (MaturityYearMonth.Length > 2)
                                中文名稱 = dr_Com[0]["Display"].ToString().Replace(Commodity + "-", "") + "-" + MaturityYearMonth.Substring(2) + "-" + StrikePrice + CP.ToString();
                            else
                                中文名稱 = dr_Com[0]["Display"].ToString().Replace(Commodity + "-", "") + "-" + MaturityYearMonth + "-" + StrikePrice + CP.ToString();
                        }
                        else if (Is客製化商品)
                        {
                            中文名稱 = dr_Com[0]["Display"].ToString().Replace(Commodity + "-", "").Replace(" P", "").Replace(" C", "") + "-" + MaturityYearMonth + "-" + StrikePrice + CP.ToString();
                        }
                        else
                        {
                            中文名稱 = SymbolFullName;
                        }
                    }
                    else
                    {
                        中文名稱 = SymbolFullName;
                    }

                    if ((dr_Com.Length > 0) && Global.MainFrmSettig.GetSettingItem<bool>("商品中文名稱", false))
                    {
                        SymbolFullName = 中文名稱;
                    }

                    //最後才做反避免處理機制
                    //依此選商品的架構下，會讀取到兩個地方，一個虛位一個有商品的兩種讀取方式，簡單的方式統一以Symbol區分
                    if (xx避免重複讀取.ContainsKey(this._Symbol) == false) xx避免重複讀取.Add(_Symbol, this.Clone());
                }

                // This runs on both paths, so a symbol picked after the morning close still gets
                // its two flags raised.
                m檢查是否在上午盤收盤後新選商品();

            }


        }

        private static string EscapeFilterValue(string value)
        {
            // Doubles single quotes so the value stays inside the quoted DataTable.Select literal,
            // for example O'X becomes O''X. A null passes through and ends up as an empty literal.
            return value == null ? null : value.Replace("'", "''");
        }

        //交易日：（台北時區，星期及假日均以台灣時間為準）
        //時間	狀態
        //09:00 - 09:02	可下單、改單、查單、不可刪單
        //09:02 - 15:00	可下單、改單、查單、可刪單
        //15:00 - 15:50	不可下單、改單、可查單、可刪單
        //15:50 - 15:56:48	不接受掛單，已受理之掛單處理中
        //15:56:48 - 15:59	已受理之掛單處理中(有回報)
        //15:59 - 5:00	不可下單、改單、可查單、不可刪單
        //5:00 - 5:15	不接受掛單，已受理之掛單處理中
        //5:15 - 5:15:52	不接受掛單，已受理之掛單處理中(有回報)
        //5:15:52 - 5:20	不接受掛單，結算及結算成功訊息
        //5:20 - 5:20:30	不接受掛單，已受理之掛單處理中(有回報)
        //5:20:30 - 8:45	系統開機及釋出隔日行情資訊
        //8:45 - 8:45:52	可下單、改單、查單、不可刪單
        //8:45:52 - 9:00	可下單、改單、查單、可刪單
        public string mm下午盤商品代碼(string Symbol)
        {

            //TEG1601/P
            //TXFPM
            //TXO2h00P

            Symbol = Symbol.Replace("/", "PM/");

            // Inserts "PM" before any slash and also appends it at the end. "TXF1801" becomes
            // "TXF1801PM", while "TEG1601/P" becomes "TEG1601PM/PPM".
            return Symbol + "PM";

        }

        /// <summary>
        /// Inserts "am" at a position chosen by the symbol's shape and keeps every original
        /// character.
        /// </summary>
        public string mm上午盤商品代碼forBraderia(string Symbol)
        {
            string Name = string.Empty;

            if (Symbol.Contains("/"))
            {
                string[] TempSymbol = Symbol.Split('/');
                // Drops the last two characters before the slash. "TEG1601/P" gives Name "TEG16"
                // and the result "TEG16am01/P".
                Name = TempSymbol[0].Substring(0, TempSymbol[0].Length - 2);

                Symbol = Name + "am" + Symbol.Remove(0, Name.Length);
            }
            else if (this.CP == 'F')
            {
                // For futures, "am" goes before the last two characters. This needs at least two
                // characters, otherwise Substring throws.
                Name = Symbol.Substring(0, Symbol.Length - 2);

                Symbol = Name + "am" + Symbol.Remove(0, Name.Length);

            }
            else
            {
                // For other symbols, "am" goes before the last seven characters, so "TXO18000L8"
                // becomes "TXOam18000L8". Symbols shorter than seven characters make Substring
                // throw.
                Name = Symbol.Substring(0, Symbol.Length - 7);

                Symbol = Name + "am" + Symbol.Remove(0, Name.Length);
            }

            return Symbol;

        }

        //以下是判斷哪些商品有下午盤資訊的方法

        public bool mm下午盤商品(string Symbol)
        {
            // Symbols of three characters or fewer and custom symbols never have an afternoon
            // session. Is客製化商品 must already be set before this call.
            if (Symbol.Length <= 3)
                return false;

            if (this.Is客製化商品)
                return false;

            string strKey = Symbol.Substring(0, 3);

            // The prefix groups here must match the ones in mm下午盤交易時間. A prefix listed here but
            // not there would keep its times at MaxValue and never change session.
            switch (strKey)
            {
                //國內大陸指數
                case "TXF":
                case "MXF":
                case "TMF":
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
                case "BRF":
                case "UDF":
                case "UNF":
                case "SPF":
                case "SXF":
                case "F1F":
                case "EXF":
                case "ZEF":
                case "SOF":
                case "M1F":
                case "FXF":
                case "ZFF":
                //國外一般指數
                case "GDF":
                case "TGF":
                case "TGO":
                case "RHF":
                case "RTF":
                case "RHO":
                case "RTO":
                case "XEF":
                case "XJF":
                case "XAF":
                case "XBF":
                case "TJF":
                case "RZF":
                //個股期貨
                case "NYF":
                case "SRF":
                case "CDF":
                case "QFF":
                case "CCF":
                    return true;

                default:
                    return false;
            }
        }

        //新增下午盤交易時間取得方法
        //14:40國內外指數與個股期下午盤商品可下單時間
        //15:00開盤後F1下午盤商品時間


        public void mm下午盤交易時間(string Symbol)
        {
            // Makes the method run once per instance. The Symbol setter resets the times to
            // MaxValue first so that a new symbol gets fresh times.
            if (this.xx上午盤結束時間 != DateTime.MaxValue)     //此函數已被呼叫過且已作業
                return;

            if (Global.is啟用個股期夜盤 && this.Is個股期貨 == true)
            {
                // With night trading enabled, every stock future uses 13:50, 17:13 and 17:25
                // whatever its prefix. This check comes before the prefix switch and before the
                // length test.
                this.xx上午盤結束時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " 13:50");
                this.xx下午盤預掛時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " 17:13");
                this.xx下午盤開始時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " 17:25");
                return;
            }

            // Short symbols return with all three times left at MaxValue.
            if (Symbol.Length <= 3)
                return;

            string strKey = Symbol.Substring(0, 3);

            switch (strKey)
            {
                //國內大陸指數
                case "TXF":
                case "MXF":
                case "TMF":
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
                case "BRF":
                case "UDF":
                case "UNF":
                case "SPF":
                case "SXF":
                case "F1F":

                case "EXF":
                case "ZEF":
                case "SOF":
                case "M1F":
                case "FXF":
                case "ZFF":
                    //E1 - 國內大陸指數 - 上午盤結束時間：修改成為13：50。
                    //事實上是 13：45下單SRV已經沒商品，但比較保險．給系統留下緩衝
                    //E2 - 國內大陸指數 - 下午盤啟接受掛單：從原先的14：55提前至14：40

                    this.xx上午盤結束時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " 13:50");
                    this.xx下午盤預掛時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " 14:40");
                    this.xx下午盤開始時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " 15:00");

                    return;

                //國外一般指數
                case "GDF":
                case "TGF":
                case "TGO":
                case "RHF":
                case "RTF":
                case "RHO":
                case "RTO":
                case "XEF":
                case "XJF":
                case "XAF":
                case "XBF":
                case "TJF":
                case "RZF":
                    //E3 - 國外一般指數 - 上午盤結束時間：修改成為16：15
                    //E4 - 國外一般指數 - 下午盤啟接受掛單：從原先的17：30提前至17：13

                    this.xx上午盤結束時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " 16:15");
                    this.xx下午盤預掛時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " 17:13");
                    this.xx下午盤開始時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " 17:25");

                    return;

                //個股期貨
                case "NYF":
                case "SRF":
                case "CDF":
                case "QFF":
                case "CCF":
                    //E6 - 個股期貨 - 啟用時間：配合證交所作業排程規劃，個股期貨交易時間調整(伺服器時間)
                    //夜盤下單時間：17：00~17：25(原始時間：15：00~15：25)
                    //下午盤開始時間：17：25~次一日05：00(原始時間：15：25~次一日05：00)

                    this.xx上午盤結束時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " 13:50");
                    this.xx下午盤預掛時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " 17:13");
                    this.xx下午盤開始時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " 17:25");

                    return;

                default:
                    // Only two of the three times are reset here; xx下午盤開始時間 keeps whatever value
                    // it had.
                    this.xx上午盤結束時間 = DateTime.MaxValue;
                    this.xx下午盤預掛時間 = DateTime.MaxValue;
                    return;
            }
        }

        /// <summary>
        /// 是否為個股期 ETF
        /// </summary>
        /// <param name="commodity">國內商品ID</param>
        /// <returns></returns>
        public DataRow[] mm是否為個股期ETF(string commodity)
        {
            // Both flags are cleared before the test. 個股期貨代碼 is not cleared, so it can keep an
            // older code when the new symbol is not a stock future.
            DataRow[] dr_Com = Global.DtCommodityDistinct.Select("Com in ('" + EscapeFilterValue(commodity) + "')");

            this.Is個股期貨 = false;
            this.IsETF = false;

            if (dr_Com.Length > 0)
            {
                //個股期貨這欄，有股票代碼即是個股期貨
                //ETF的股票代碼其特徵為開頭都是兩個0，例如00631L、00632R或00636等都是
                if (Global.DtCommodityDistinct.Columns.Contains("stock_id")
                    && dr_Com[0]["stock_id"].ToString().Trim().Length > 0)
                {
                    this.Is個股期貨 = true;

                    this.個股期貨代碼 = dr_Com[0]["stock_id"].ToString().Trim();

                    if (this.個股期貨代碼.Length >= 2 && this.個股期貨代碼.Substring(0, 2) == "00")
                    {
                        this.IsETF = true;
                    }
                }
            }

            return dr_Com;
        }

        #region 限制下單口數
        public int 口數限制
        {
            get
            {
                // The stock-future test comes first, so a stock future returns 499 even when CP is
                // 'F'. Otherwise options (CP not 'F') return 200 and futures return 100.
                if (this.Is個股期貨)
                    return 499;

                if (this.CP != 'F')
                    return 200;
                else
                    return 100;
            }


        }
        #endregion

        /// <summary>
        /// These three lists are shared by all instances and keyed by symbol. Contains is a linear
        /// scan over every symbol recorded so far.
        /// </summary>
        private static List<string> Is上午盤_已收盤商品 = new List<string>();
        private static List<string> Is下午盤_已開始交易商品 = new List<string>();
        private static List<string> Is下午盤_已開盤商品 = new List<string>();
        public string Commodity = "";
        public string MaturityYearMonth = "";
        public string Count = "";
        public string Price = "";
        //組合單ID，Status實體單狀態
        public string Status = "";
        public string Exchange = "";
        public string MiniTradeQuantity = "";
        public string Group = "";
        public string Account = "";
        public string Sales = "";
        public string Broker = "";
        public string Parm = "";
        public Dictionary<string, string> Argument = new Dictionary<string, string>();
        /// <summary>
        /// 'F' is the value the futures branches test for. It is overwritten by lib.MonthDecode on
        /// each uncached assignment.
        /// </summary>
        public char CP = 'F';
        public int CommodityType = 1;
        public int MarketConnId = 10;   //原 MarketConnId = 10

        ///2015.7.8 避免重複讀取商品
        public static Dictionary<string, TMessagePacket> xx避免重複讀取 = new Dictionary<string, TMessagePacket>();

        /// <summary>
        /// Copies only symbol-derived fields. Order fields such as Count, Price, Account and
        /// Argument, and the two clear/redraw flags, stay at their defaults.
        /// </summary>
        public TMessagePacket Clone()
        {
            TMessagePacket t = new TMessagePacket();

            t._Symbol = this._Symbol;
            t.IsForeign = this.IsForeign;
            t.CommodityType = this.CommodityType;
            t.Exchange = this.Exchange;
            t.Commodity = this.Commodity;
            t.MaturityYearMonth = this.MaturityYearMonth;
            t.MarketConnId = this.MarketConnId;
            t.CP = this.CP;
            t.Is債券 = this.Is債券;
            t.Is可當沖 = this.Is可當沖;
            t.Is個股期貨 = this.Is個股期貨;
            t.個股期貨代碼 = this.個股期貨代碼;
            t.IsETF = this.IsETF;
            t.Is有下午盤 = this.Is有下午盤;
            t.Is客製化商品 = this.Is客製化商品;
            t.xx上午盤結束時間 = this.xx上午盤結束時間;
            t.xx下午盤預掛時間 = this.xx下午盤預掛時間;
            t.xx下午盤開始時間 = this.xx下午盤開始時間;
            t.Is可市價 = this.Is可市價;
            t.Is可STOP = this.Is可STOP;
            t.Is可STPLM = this.Is可STPLM;
            t.SymbolPM = this.SymbolPM;
            t.SymbolAM = this.SymbolAM;
            t.中文名稱 = this.中文名稱;
            t.SymbolFullName = this.SymbolFullName;
            t.StrikePrice = this.StrikePrice;
            t.StrikePriceFormat = this.StrikePriceFormat;
            t.x最後交易日 = this.x最後交易日;

            return t;
        }
        /// <summary>
        /// The counterpart of Clone, used on a cache hit. It also copies the two flags, which
        /// always arrive as false from a Clone.
        /// </summary>
        public void Set(TMessagePacket src)
        {
            _Symbol = src._Symbol;
            IsForeign = src.IsForeign;
            CommodityType = src.CommodityType;
            Exchange = src.Exchange;
            Commodity = src.Commodity;
            MaturityYearMonth = src.MaturityYearMonth;
            MarketConnId = src.MarketConnId;
            CP = src.CP;
            Is債券 = src.Is債券;
            Is可當沖 = src.Is可當沖;
            Is個股期貨 = src.Is個股期貨;
            個股期貨代碼 = src.個股期貨代碼;
            IsETF = src.IsETF;
            Is有下午盤 = src.Is有下午盤;
            Is客製化商品 = src.Is客製化商品;
            xx上午盤結束時間 = src.xx上午盤結束時間;
            xx下午盤預掛時間 = src.xx下午盤預掛時間;
            xx下午盤開始時間 = src.xx下午盤開始時間;
            this.Is上午盤收盤清空過觸價單 = src.Is上午盤收盤清空過觸價單;
            this.Is下午盤開盤前重畫標記 = src.Is下午盤開盤前重畫標記;
            Is可市價 = src.Is可市價;
            Is可STOP = src.Is可STOP;
            Is可STPLM = src.Is可STPLM;
            SymbolPM = src.SymbolPM;
            SymbolAM = src.SymbolAM;
            中文名稱 = src.中文名稱;
            SymbolFullName = src.SymbolFullName;
            StrikePrice = src.StrikePrice;
            StrikePriceFormat = src.StrikePriceFormat;
            x最後交易日 = src.x最後交易日;


        }

        private void m檢查是否在上午盤收盤後新選商品()
        {
            // First case: the morning has closed but the pre-order time has not arrived. For
            // example, TXF selected at 14:00 sits between 13:50 and 14:40.
            if (this.Is有下午盤 == true
                && this.Is上午盤收盤清空過觸價單 == false
                && this.mm上午盤_是否收盤()
                && this.mm下午盤_是否在交易時間() == false
                )
            {
                this.Is上午盤收盤清空過觸價單 = true;
                this.Is下午盤開盤前重畫標記 = true;
            }

            // Second case: already inside the pre-order window. Either way, both flags end up true
            // once an afternoon symbol has passed its morning close.
            if (this.Is有下午盤 == true && this.Is下午盤開盤前重畫標記 == false && this.mm下午盤_是否在交易時間())
            {
                this.Is上午盤收盤清空過觸價單 = true;
                this.Is下午盤開盤前重畫標記 = true;
            }
        }

    }
}
