/*
 * Loads the open-interest positions at startup into the shared Global.OIReport table and registers
 * quote subscriptions. mm取得未平倉 calls the routing service and folds each returned position row into
 * one report row per account, trader and symbol. On the way it rescales prices, nets opposite
 * directions, and computes open amount, cost, value, tax and fees. Every new symbol goes into
 * Global.htOIReportSymbol, which mm註冊未平倉商品及大小台互抵 reads afterwards, so the loader must run first.
 * The Regist methods register index, futures and option symbols on connection ids 11 and 10, and
 * CreateGoTradeDataSet builds an empty goTrade table with a Symbol-sorted view.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Linq;

namespace BRIVATIX.Initial  
{
    public partial class clsInitial
    {
        /**
        * 取得未平倉
        */
        public void mm取得未平倉() 
        {
            // DsTmpOI stays null if the service call returns null; in that case only a log line is
            // written below.
            DataSet DsTmpOI = null;
            // The "外法" subtype sends the fixed TraderKey "LegalF"; other subtypes send the
            // trader's own key. In both branches AppConfigMode "R" is tested before
            // isForeignTrader, so R mode picks OpenInterestR even for a foreign trader. Foreign
            // traders otherwise get OpenInterestF, and everyone else gets OpenInterest.
            if (Global.Trader.SubType == "外法")
            {
                if (Global.AppConfigMode == "R")
                {
                    // The two arrays are matched name/value pairs, so each value must sit at the
                    // same index as its name. Branch and Account are sent empty.
                    DsTmpOI = Global.wsRouting.InvokeServiceReturnDataSet(
                        new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" },
                        new string[] { "Initial", "OpenInterestR", "LegalF", "", "" }
                    );
                }
                else if (Global.isForeignTrader)
                {
		            //外法
		            DsTmpOI = Global.wsRouting.InvokeServiceReturnDataSet(new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" },
		    		new string[] { "Initial", "OpenInterestF", "LegalF", "", "" });
                }
                else
                {
		            // This is the default action code when neither R mode nor the foreign-trader
		            // flag applies.
		            DsTmpOI = Global.wsRouting.InvokeServiceReturnDataSet(new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" },
		    		new string[] { "Initial", "OpenInterest", "LegalF", "", "" });
                }
	        }
	        else
	        {
                //這裡客戶會帶進來
                if (Global.AppConfigMode == "R")
                {
                    // The branches mirror the ones above but pass Global.Trader.Key instead of the
                    // fixed key.
                    DsTmpOI = Global.wsRouting.InvokeServiceReturnDataSet(new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" },
                new string[] { "Initial", "OpenInterestR", Global.Trader.Key, "", "" });
                }
                else if (Global.isForeignTrader)
                {
			        DsTmpOI = Global.wsRouting.InvokeServiceReturnDataSet(new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" },
			        new string[] { "Initial", "OpenInterestF", Global.Trader.Key, "", "" });
                }
                else
                {
			        DsTmpOI = Global.wsRouting.InvokeServiceReturnDataSet(new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" },
			        new string[] { "Initial", "OpenInterest", Global.Trader.Key, "", "" });
                }
	        }

            // On a null result Global.OIReport is not cleared, so it keeps whatever rows it
            // already held, and the trace loop at the end still logs them. The log line reads the
            // first row of the first account table and needs at least one account row to exist.
            if (DsTmpOI == null)
            {
                Global.swLog.WriteLine("GetOpenInterest DsTmpOI == null : " +
                    "account = " + Global.DsAccount.Tables[0].Rows[0]["account"].ToString());
                Global.swLog.Flush();
            }
            else
            {
                // The report starts empty so that the merge logic below only ever combines rows
                // that came from this one result set.
                Global.OIReport.Clear();
                string theSymbol;
                DataRow dr;
                DataRow[] drA = null;
                // Collects the full name of every symbol whose buy and sell rows were netted, one
                // per line. It is shown to the user once after the loop.
                string sNotice = ""; 
                // A single packet is reused for every new row. Its Symbol is set first, then
                // Commodity, MaturityYearMonth and SymbolFullName are read back from it for the
                // display names.
                TMessagePacket mp;
                //不顯示TIMEX的在倉

                if (ByServer.IsExist("lib", "使用逐筆留倉均價", Global.Trader.Id))
                {
                    Global.is使用逐筆留倉均價 = true;
                    if(Global.DsAccount.Tables["Account"].Rows.Count > 0)
                    {
                        try
                        {
                            // Select returns an array, so rows can be marked deleted while
                            // looping. AcceptChanges then removes them from the table. Any
                            // exception is swallowed, so the rest of this branch still runs.
                            foreach (DataRow dr2 in DsTmpOI.Tables[0].Select("exchange = 'TIMEX'"))
                            {
                                dr2.Delete();
                            }
                            DsTmpOI.Tables[0].AcceptChanges();
                        }
                        catch (Exception)
                        {

                        }

                        // This empty DataSet is passed to the previous-day query below.
                        DataSet DsFOI = new DataSet();

                        //group data by user and subaccount
                        Dictionary<string, AccountDetail> getCurrentQueryInfo = new Dictionary<string, AccountDetail>();
                        foreach (DataRow drAcct in Global.DsAccount.Tables["Account"].Rows)
                        {
                            AccountDetail dtAcct = new AccountDetail();
                            dtAcct.brach = drAcct["branch"].ToString();
                            dtAcct.branch_full = drAcct["branch_full"].ToString();
                            dtAcct.account = drAcct["account"].ToString();
                            dtAcct.subAccount = drAcct["sales_id"].ToString();

                            // The key is account followed by sales_id, for example "A1" and "01"
                            // give "A101". When a key repeats, the first account row wins.
                            if (!getCurrentQueryInfo.ContainsKey(dtAcct.account + dtAcct.subAccount))
                            {
                                getCurrentQueryInfo.Add(dtAcct.account + dtAcct.subAccount, dtAcct);
                            }
                        }
                        // One call covers every collected account and sub-account.
                        Global.edsQuery.mm查凌群後台_單一商品查詢前日部位(getCurrentQueryInfo, DsFOI);
                    }


                    Logger.TraceLog("使用逐筆留倉均價 " + Global.Trader.Id);
                }

                mp=new TMessagePacket();
                foreach (DataRow InitRow in DsTmpOI.Tables[0].Rows)// 查詢未平倉的結果
                {
                    //只有符合帳號權限的部位顯示出來
                    if (Global.DsAccount.Tables["Account"].Rows.Find(new object[]{InitRow["account"].ToString().Trim(),InitRow["Trader"].ToString().Trim()}) == null)
                    {
                        // A row is skipped unless its (account, Trader) pair is found by
                        // Rows.Find. That requires the Account table to have a two-column primary
                        // key in that order.
                        continue;
                    }

                    InitRow["commodity"].ToString().Trim();
                    // The strike is formatted with "####.##". For example 100.5 becomes "100.5",
                    // while 0 becomes an empty string. The cast requires strike_price to hold a
                    // decimal, and cp must convert to a single char.
                    theSymbol=lib.MonthEncode(InitRow["commodity"].ToString().Trim(),
                        InitRow["month"].ToString().Trim(),
                        ((decimal)InitRow["strike_price"]).ToString("####.##"),
                        System.Convert.ToChar(InitRow["cp"]));
                    // When no symbol can be encoded, TIMEX rows are dropped. Other rows fall back
                    // to the commodity plus the month from its third character on, for example
                    // "CL" with "202412" gives "CL2412".
                    if (theSymbol == null)
                    {
                        if (InitRow["exchange"].ToString() == "TIMEX")
                        {
                            continue;
                        }
                        theSymbol=InitRow["commodity"].ToString().Trim() + 
                        InitRow["month"].ToString().Trim().Substring(2);
                    }

                    // The lookup matches account, trader and symbol but not BS. A second row in
                    // the opposite direction therefore lands on the same report row and is netted
                    // below. Only the first match is used.
                    drA = Global.OIReport.Select("Account='" + InitRow["account"].ToString().Trim() + "' and Trader='" +
                        InitRow["trader"].ToString().Trim() +
                        "' and Symbol='" + theSymbol + "'");
                    // No existing row means a new report row is built from this position.
                    if (drA.Length == 0)
                    {
                        //新增Record
                        dr = Global.OIReport.NewRow();

                        // Every Double and Int32 column starts at 0, so later arithmetic on
                        // columns this method never sets, such as Price, reads 0 instead of
                        // DBNull.
                        for (int i = 0; i < Global.OIReport.Columns.Count; i++)
                        {
                            if (Global.OIReport.Columns[i].DataType == Type.GetType("System.Double") ||
                                Global.OIReport.Columns[i].DataType == Type.GetType("System.Int32"))
                            {
                                dr[i] = 0;
                            }
                        }

                        dr["Account"] = InitRow["account"].ToString().Trim(); // 帳號
                        dr["Trader"]=InitRow["trader"].ToString().Trim();
                        dr["BS"] = InitRow["bs"]; // BS
                        // LotsOld and Lots start equal. LotsOld is the base used when later rows
                        // for the same key are merged.
                        dr["LotsOld"] = dr["Lots"] = InitRow["lots"]; // 口數

                        dr["Com"] = InitRow["commodity"].ToString().Trim(); // 商品(先用Com[市值計算時用，後面處理顯示時再更改為CommodityFullName])
                        dr["Month"] = InitRow["month"].ToString().Trim(); // 月份

                        dr["StrikePrice"] = Convert.ToDouble(InitRow["strike_price"]);
                        dr["CP"] = InitRow["cp"].ToString().Trim();
                        dr["Symbol"] = theSymbol;
                        dr["CommodityFullName"] = lib.chg_option(theSymbol);//帶入顯示用的商品名稱01_英文名稱。未平倉列表頁面的英文簡稱用

                        //帶入顯示用的商品名稱02_中文名稱
                        mp.Symbol = theSymbol;
                        // The Chinese name strips "Com-" and "期貨" from the Display text and
                        // appends the maturity. For example, Display "CL-原油期貨" with maturity
                        // "202412" gives "原油-202412". If no match is found, SymbolFullName is used
                        // instead.
                        DataRow[] dm1 = Global.DtCommodityDistinct.Select("Com in ('" + mp.Commodity + "')");
                        if (dm1.Length > 0)
                        {
                            dr["CNFullName"] = dm1[0]["Display"].ToString().Replace(mp.Commodity + "-", "").Replace("期貨", "") + "-" + mp.MaturityYearMonth;
                        }
                        else
                        {
                            dr["CNFullName"] = mp.SymbolFullName;
                        }

                        // TIMEX rows count as domestic and keep avg_price unchanged. AVGPrice2 is
                        // only set on this path; foreign rows leave it at its initial value.
                        if (InitRow["exchange"].ToString().Trim() == "TIMEX")
                        {
                            dr["is_foreign"] = false;
                            dr["AVGPriceOld"] = dr["AVGPrice2"] = dr["AVGPrice"] = InitRow["avg_price"]; // 均價
                        }
                        else
                        {
                            dr["is_foreign"] = true; //true:外盤 false:內盤

                            // For foreign rows, the stored average price is rescaled per commodity
                            // before open amount and cost are computed.
                            switch (dr["Com"].ToString())
                            {
                                case "UN":
                                case "UB":
                                case "US":
                                case "TY":
                                case "FV":
                                case "TU":
                                    // The bond contracts rewrite the fractional part as 32nds. For
                                    // example, US at "112.5" gives 0.5×32×100 = 1600, stored as
                                    // "112.1600". TU gives 0.5×32×1000 = 16000, padded to five
                                    // digits as "112.16000". A price with no decimal point is
                                    // stored as is.
                                    string[] arr = InitRow["avg_price"].ToString().Split('.');

                                    if (arr.Length == 1)
                                    {
                                        dr["AVGPriceOld"] = dr["AVGPrice"] = InitRow["avg_price"].ToString();
                                    }
                                    else
                                    {
                                        if (dr["Com"].ToString() == "TU")
                                        {
                                            dr["AVGPriceOld"] = dr["AVGPrice"] = arr[0] + "." + Convert.ToInt32(lib.ConvertSafe<double>("0." + arr[1]) * 32 * 1000).ToString().PadLeft(5, '0');
                                        }
                                        else
                                        {
                                            dr["AVGPriceOld"] = dr["AVGPrice"] = arr[0] + "." + Convert.ToInt32(lib.ConvertSafe<double>("0." + arr[1]) * 32 * 100).ToString().PadLeft(4, '0');
                                        }
                                    }
                                    break;
                                case "HG":
                                    // HG and HO divide by 0.0001, so 3.5 becomes about 35000. NE
                                    // divides by 10000 and SI divides by 0.01, so 25.5 becomes
                                    // 2550.
                                    dr["AVGPriceOld"] = dr["AVGPrice"] = (Convert.ToDouble(InitRow["avg_price"]) / 0.0001).ToString();
                                    break;
                                case "HO":
                                    dr["AVGPriceOld"] = dr["AVGPrice"] = (Convert.ToDouble(InitRow["avg_price"]) / 0.0001).ToString();
                                    break;
                                case "NE":
                                    dr["AVGPriceOld"] = dr["AVGPrice"] = (Convert.ToDouble(InitRow["avg_price"]) / 10000).ToString();
                                    break;
                                case "SI":
                                    dr["AVGPriceOld"] = dr["AVGPrice"] = (Convert.ToDouble(InitRow["avg_price"])/ 0.01).ToString();
                                    break;
                                default:
                                    dr["AVGPriceOld"] = dr["AVGPrice"] = InitRow["avg_price"];
                                    break;
                            }
                        }

                        // The open amount is point value × average price × lots. The bond
                        // contracts first pass AVGPrice through Bond2BasePrice with 32, 320, 3200
                        // or 32000 as the second argument. The HG/HO/NE/SI case computes the same
                        // product as the default.
                        switch (dr["Com"].ToString())
                        {
                            case "UB":
                            case "US":
                                dr["open_amt_Old"] = Formula.getComPointValue(dr["Com"].ToString()) *
                                    OIReport.Bond2BasePrice(Convert.ToDouble(dr["AVGPrice"]), 32) *
                                    (int)dr["Lots"];
                                break;
                            case "TY":
                            case "UN":
                                dr["open_amt_Old"] = Formula.getComPointValue(dr["Com"].ToString()) *
                                    OIReport.Bond2BasePrice(Convert.ToDouble(dr["AVGPrice"]), 32 * 10) *
                                    (int)dr["Lots"];
                                break;
                            case "FV":
                                dr["open_amt_Old"] = Formula.getComPointValue(dr["Com"].ToString()) *
                                    OIReport.Bond2BasePrice(Convert.ToDouble(dr["AVGPrice"]), 32 * 100) *
                                    (int)dr["Lots"];
                                break;
                            case "TU":
                                dr["open_amt_Old"] = Formula.getComPointValue(dr["Com"].ToString()) *
                                    OIReport.Bond2BasePrice(Convert.ToDouble(dr["AVGPrice"]), 32000) *
                                    (int)dr["Lots"];
                                break;
                            case "HG":
                            case "HO":
                            case "NE":
                            case "SI":
                                dr["open_amt_Old"] = Formula.getComPointValue(dr["Com"].ToString()) *
                                    Convert.ToDouble(dr["AVGPrice"]) *
                                    (int)dr["Lots"];
                                break;
                            default:
                                dr["open_amt_Old"] = Formula.getComPointValue(dr["Com"].ToString()) *
                                    Convert.ToDouble(dr["AVGPrice"]) *
                                    (int)dr["Lots"];
                                break;
                        }

                        // B maps to 1 and S to -1. This sign multiplies 漲跌 and 報酬率, so a long
                        // position shows a positive change when Price exceeds AVGPrice.
                        int iBS = dr["BS"].ToString().Equals("B") ? 1 : -1;// 買賣方向 買:1; 賣:-1

                        // stock_amt holds the contract point value and is reused for cost, value
                        // and the domestic tax below.
                        dr["stock_amt"] = Formula.getComPointValue((string)dr["Com"]);

                        //==00=========================成本,市價==========================
                        if (Global.PersonalSetting.IsUseOriginalCurrency)
                        {
                            // Price is still 0 from the zero-fill, so 市值 is 0 at load time. For
                            // example, AVGPrice 100, Lots 2 and stock_amt 50 give 成本 10000. For a
                            // buy this gives 漲跌 −100 and 報酬率 −1; a sell flips both signs. The 成本 >
                            // 0 check keeps 報酬率 from dividing by zero.
                            dr["成本"] = Convert.ToDouble(dr["AVGPrice"]) * Convert.ToDouble(dr["Lots"]) * Convert.ToDouble(dr["stock_amt"]);
                            dr["市值"] = Convert.ToDouble(dr["Price"]) * Convert.ToDouble(dr["Lots"]) * Convert.ToDouble(dr["stock_amt"]);
                        }
                        else
                        {
                            // When the personal setting is off, cost and value are converted with
                            // the commodity's exchange rate.
                            dr["成本"] = Convert.ToDouble(dr["AVGPrice"]) * Convert.ToDouble(dr["Lots"]) * Convert.ToDouble(dr["stock_amt"]) * Formula.getExchangeRate(dr["Com"].ToString());
                            dr["市值"] = Convert.ToDouble(dr["Price"]) * Convert.ToDouble(dr["Lots"]) * Convert.ToDouble(dr["stock_amt"]) * Formula.getExchangeRate(dr["Com"].ToString());
                        }
                        //==11=========================漲跌&漲跌幅========================
                        dr["漲跌"] = (Double)iBS * (Convert.ToDouble(dr["Price"]) - Convert.ToDouble(dr["AVGPrice"]));


                        //==22=========================報酬率==========================
                        if (Convert.ToDouble(dr["成本"]) > 0) dr["報酬率"] = (Double)iBS * ((Convert.ToDouble(dr["市值"]) - Convert.ToDouble(dr["成本"])) / Convert.ToDouble(dr["成本"]));


                        //==33=========================交易稅與手續估計==========================
                        if (lib.ConvertSafe<bool>(dr["is_foreign"]) == false)//一般國內商品
                        {
                            // Domestic tax per lot is rounded away from zero and then doubled for
                            // the lot count. For example, stock_amt 200, price 17000 and rate
                            // 0.00002 give 68 per lot, so 2 lots give 272. A CP other than "F" or
                            // "O" leaves 交易稅 at 0.
                            if (dr["CP"].ToString() == "F") //期貨
                            {
                                dr["交易稅"] = Math.Round(Convert.ToDouble(dr["stock_amt"]) * Convert.ToDouble(dr["AVGPrice"]) * Global.TaxFuture, MidpointRounding.AwayFromZero) * Convert.ToDouble(dr["Lots"]) * 2;
                            }
                            else if (dr["CP"].ToString() == "O") //選擇權
                            {
                                dr["交易稅"] = Math.Round(Convert.ToDouble(dr["stock_amt"]) * Convert.ToDouble(dr["AVGPrice"]) * Global.TaxOption, MidpointRounding.AwayFromZero) * Convert.ToDouble(dr["Lots"]) * 2;
                            }
                            // Without the backend switch, the fee comes from the account and
                            // commodity only. With it, the month-specific fee is tried first, then
                            // the plain fee if the result reads as 0. Any exception sets the fee
                            // to 0. Domestic fees are always doubled for the lot count.
                            if (Global.is切換凌群後台 == false)
                            {
                                dr["手續費"] = OIReport.GetFee(dr["Account"].ToString(), dr["Com"].ToString()) * Convert.ToDouble(dr["Lots"]) * 2;
                            }
                            else
                            {
                                try
                                {
                                    dr["手續費"] = OIReport.GetFee(dr["Account"].ToString(), dr["Com"].ToString(), dr["Month"].ToString()) * Convert.ToDouble(dr["Lots"]) * 2;
                                    if (int.Parse(dr["手續費"].ToString()) == 0)
                                    {
                                        dr["手續費"] = OIReport.GetFee(dr["Account"].ToString(), dr["Com"].ToString()) * Convert.ToDouble(dr["Lots"]) * 2;
                                    }

                                }
                                catch
                                {
                                    dr["手續費"] = 0;
                                }
                            }
                     
                        }
                        else//一般國外商品
                        {
                            // Foreign fees are filled only for the account groups listed here.
                            // Each is rate × exchange rate × lots, not doubled. Any other account
                            // keeps 手續費 at 0.
                            if (dr["Account"].ToString() == "2755470" && dr["Com"].ToString() == "NQ")
                            {
                                dr["手續費"] = 3.2 * Formula.getExchangeRate("NQ") * Convert.ToDouble(dr["Lots"]);
                            }
                            //電子

                            else if ((dr["Account"].ToString() == "0316912" || dr["Account"].ToString() == "2845558" || dr["Account"].ToString() == "2845626" || dr["Account"].ToString() == "2845668" || dr["Account"].ToString() == "2907328" 
                                      || dr["Account"].ToString()== "2772197"))
                            {
                                var comName = dr["Com"].ToString();

                                // Only the listed commodities get a fee under this account group;
                                // any other commodity leaves it at 0.
                                if (comName == "SCN" || comName == "STWN" || comName == "S" || comName == "GC" || comName == "MGC" ||
                                    comName == "MES" || comName == "ES" || comName == "NQ" || comName == "MNQ" || comName == "YM" ||
                                    comName == "MYM" || comName == "CL" || comName == "MCL" || comName == "QM" || comName == "DX")
                                {
                                    double fee = 1;

                                    // For example, 2 lots of ES at exchange rate r give 2.5 × r ×
                                    // 2.
                                    switch (comName)
                                    {
                                        case "SCN":
                                        case "STWN":
                                            fee = 7;
                                            break;

                                        case "S":
                                            fee = 4;
                                            break;

                                        case "GC":
                                        case "CL":
                                            fee = 2.7;
                                            break;

                                        case "ES":
                                        case "NQ":
                                        case "YM":
                                            fee = 2.5;
                                            break;
                                        case "QM":
                                        case "DX":
                                            fee = 3.5;
                                            break;

                                        case "MGC":
                                            fee = 1.2;
                                            break;
                                        case "MES":
                                        case "MNQ":
                                        case "MYM":
                                            fee = 1;
                                            break;
                                        case "MCL":
                                            fee = 1.6;
                                            break;
                                        default:
                                            fee = 4;
                                            break;
                                    }

                                    dr["手續費"] = fee * Formula.getExchangeRate(dr["Com"].ToString()) * Convert.ToDouble(dr["Lots"]);
                                }
                            }
                            //專營
                            else if (dr["Account"].ToString() == "9807066" || dr["Account"].ToString() == "9837873")
                            {
                                // This second account group uses its own rate table. For example,
                                // CL costs 5.5 per lot here instead of 2.7.
                                var comName = dr["Com"].ToString();

                                if (comName == "SCN" || comName == "STWN" || comName == "S" || comName == "GC" || comName == "MGC" ||
                                    comName == "MES" || comName == "ES" || comName == "NQ" || comName == "MNQ" || comName == "YM" ||
                                    comName == "MYM" || comName == "CL" || comName == "MCL" || comName == "QM" || comName == "DX")
                                {
                                    double fee = 1;

                                    switch (comName)
                                    {
                                        case "SCN":
                                        case "STWN":
                                            fee = 3;
                                            break;

                                        case "S":
                                        case "GC":
                                        case "CL":
                                            fee = 5.5;
                                            break;

                                        case "ES":
                                        case "NQ":
                                        case "YM":
                                        case "DX":
                                            fee = 4.5;
                                            break;
                                        case "QM":
                                            fee = 3.5;
                                            break;

                                        case "MGC":
                                        case "MES":
                                        case "MNQ":
                                        case "MYM":
                                        case "MCL":
                                            fee = 1.6;
                                            break;
                                        default:
                                            fee = 4;
                                            break;
                                    }
                                    dr["手續費"] = fee * Formula.getExchangeRate(dr["Com"].ToString()) * Convert.ToDouble(dr["Lots"]);
                                }
                            }
                           
                        }


                        // If these source columns are missing or fail to convert, the exception is
                        // ignored and both fields keep their initial values.
                        try
                        {
                            dr["avg_stock_amt"] = lib.ConvertSafe<double>(InitRow["avg_stock_amt"]);
                            dr["sum_dividend"] = lib.ConvertSafe<double>(InitRow["sum_dividend"]);
                        }
                        catch { }

                        // The symbol set is checked before adding, so each symbol is registered
                        // once by mm註冊未平倉商品及大小台互抵.
                        Global.OIReport.Rows.Add(dr);
                        if (!Global.htOIReportSymbol.Contains(dr["Symbol"]))
                        {
                            Global.htOIReportSymbol.Add(dr["Symbol"]);
                        }
                    }
                    else if (drA[0]["BS"].ToString() == InitRow["bs"].ToString())
                    {
                        // A same-direction row is merged as a lot-weighted average in decimal. For
                        // example, 2 lots at 100 plus 3 at 110 give (200 + 330) / 5 = 106. The
                        // incoming avg_price is used raw, without the foreign rescaling.
                        drA[0]["AVGPriceOld"] = drA[0]["AVGPrice2"] = drA[0]["AVGPrice"] =
                            (((int)drA[0]["LotsOld"] * Convert.ToDecimal(drA[0]["AVGPriceOld"])) +
                            (Convert.ToDecimal(InitRow["lots"]) * Convert.ToDecimal(InitRow["avg_price"]))) /
                            ((int)drA[0]["LotsOld"] + Convert.ToDecimal(InitRow["lots"])); // 均價
                        // The summed lot count is written to both LotsOld and Lots.
                        drA[0]["LotsOld"] = drA[0]["Lots"] = (int)drA[0]["LotsOld"] + ((decimal)InitRow["lots"]); // 口數

                        // The existing open amount grows by the incoming point value × avg_price ×
                        // lots.
                        drA[0]["open_amt_Old"] =
                        (double)drA[0]["open_amt_Old"] +
                        Convert.ToDouble(
                        Convert.ToDecimal(Formula.getComPointValue(InitRow["commodity"].ToString().Trim())) *
                        Convert.ToDecimal(InitRow["avg_price"]) *
                        Convert.ToDecimal(InitRow["lots"])
                        );
                    }
                    else
                    {
                        //有相反的OI
                        if ((int)drA[0]["LotsOld"] == (decimal)InitRow["lots"])
                        {
                            //相反口數相同
                            drA[0]["AVGPriceOld"] = drA[0]["AVGPrice2"] = drA[0]["AVGPrice"] = 0;
                            // An opposite row with equal lots flattens the position: price, lots
                            // and open amount are all zeroed, but the row stays in the report.
                            drA[0]["LotsOld"] = drA[0]["Lots"] = 0;
                            drA[0]["open_amt_Old"] = 0;
                        }
                        else if ((int)drA[0]["LotsOld"] > (decimal)InitRow["lots"])
                        {
                            //相反口數小於目前口數
                            drA[0]["LotsOld"] = drA[0]["Lots"] = (int)drA[0]["LotsOld"] - Convert.ToDecimal(InitRow["lots"]);
                            // An opposite row with fewer lots keeps the existing direction and
                            // price. For example, 5 B at 100 less 2 S leaves 3 B at 100, and the
                            // open amount is recomputed from the remaining lots.
                            drA[0]["open_amt_Old"] = Formula.getComPointValue(drA[0]["Com"].ToString()) * (Double)drA[0]["AVGPriceOld"] * (int)drA[0]["LotsOld"];
                        }
                        else
                        {
                            //相反口數大於目前口數
                            drA[0]["BS"] = InitRow["bs"]; // BS
                            // An opposite row with more lots flips the direction to the incoming
                            // one and takes its price. For example, 2 B against 5 S leaves 3 S at
                            // the sell row's price.
                            drA[0]["AVGPriceOld"] = drA[0]["AVGPrice2"] = drA[0]["AVGPrice"] = InitRow["avg_price"]; // 均價
                            drA[0]["LotsOld"] = drA[0]["Lots"] = ((decimal)InitRow["lots"]) - (int)drA[0]["LotsOld"];  // 口數
                            drA[0]["open_amt_Old"] = Formula.getComPointValue(drA[0]["Com"].ToString()) * (Double)drA[0]["AVGPriceOld"] * (int)drA[0]["LotsOld"];
                        }

                        // This runs for every opposite-direction merge, so a symbol netted twice
                        // is listed twice.
                        sNotice = sNotice + drA[0]["CommodityFullName"].ToString() + "\n";
                    }//檢查傳回來的資料是否為現有記錄（相同的Symbol与方向）
                }

                // The netting notice is shown in a message box in every mode except "K".
                if (sNotice != "" && Global.AppConfigMode != "K")
                {
                    lib.ShowErrorBox("Buy Sell 同時在倉，以淨在倉顯示\n" + sNotice);
                }

                // The temporary result set is released once every row has been folded into the
                // report.
                DsTmpOI.Dispose();
                DsTmpOI = null;
            }

            // Each report row is traced, including when the service returned null. The strike is
            // logged only for C and P rows, and any formatting error is ignored.
            foreach (DataRow drOI in Global.OIReport.Rows)
            {
                try
                {
                    Logger.TraceLog(string.Format("[持倉]帳:{0} BS:{1} 商品:{2} {3} 口數:{4} 均價:{5}",
                        drOI["Account"] + " " + drOI["Trader"],
                        drOI["BS"],
                        drOI["Symbol"] + " " + drOI["CP"],
                        drOI["CP"].ToString() == "C" || drOI["CP"].ToString() == "P" ? drOI["StrikePrice"] : "",
                        drOI["Lots"],
                        drOI["AVGPrice"].ToString()));
                }
                catch (Exception)
                {
                }
            }
        }

        // 加入訂閱OIReport報價商品
        public void mm註冊未平倉商品及大小台互抵() 
        {
            // One packet is reused for every symbol. FillPacketBySymbol supplies the commodity,
            // commodity type and market connection used below.
            TMessagePacket mp = new TMessagePacket();
            // The blacklist is comma-separated with empty entries dropped. Matching uses substring
            // Contains, so a blacklist entry "CL" also blocks "MCL".
            string[] blk = Global.外期商品黑名單.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string theSymbol in Global.htOIReportSymbol)
            {
                mp.Symbol = theSymbol;
                lib.FillPacketBySymbol(mp);

                try
                {
                    // Symbols that are not blacklisted are registered one at a time for level-1
                    // quotes on the packet's own connection.
                    if (!blk.Any(mp.Commodity.Contains))
                    {
                        YesClntSym[] CR = new YesClntSym[1];
                        CR[0] = new YesClntSym(mp.CommodityType, mp.Symbol);
                        Global.clsPushServer.RegSymL1(mp.MarketConnId, CR);
                    }
                    else
                    {
                        Logger.TraceLog(string.Format("mm註冊未平倉商品 {0} 無報價權限!", theSymbol));
                    }
                }
                catch (Exception)
                {
                    // If the blacklist check throws, the symbol is still registered.
                    YesClntSym[] CR = new YesClntSym[1];
                    CR[0] = new YesClntSym(mp.CommodityType, mp.Symbol);
                    Global.clsPushServer.RegSymL1(mp.MarketConnId, CR);
                }
            }

            // Two 70 ms pauses, about 140 ms in total, each followed by DoEvents, let the UI
            // thread process pending messages after registration.
            for (int j = 0; j < 2; j++)
            {
                Thread.Sleep(70);
                Application.DoEvents();
            }

        }

        private int RegistTWT()
        {
            int iRet;

            // Five index symbols of type 1 are registered together on connection 11.
            YesClntSym[] CR = new YesClntSym[5];
            
	        //加權指數以訂閱方式顯示
            CR[0] = new YesClntSym(1,"$TWT");
            CR[1] = new YesClntSym(1,"$TWT13");
            CR[2] = new YesClntSym(1,"$TWT17");
            CR[3] = new YesClntSym(1,"TWS");
            CR[4] = new YesClntSym(1,"TWS1");
            // A negative RegSymL1 result is returned to the caller; anything else yields 0.
            iRet = Global.clsPushServer.RegSymL1(11 ,CR);
            if(iRet<0){
                    return iRet;
            }

            return 0;
        }


        private int RegistLstFuture()
        {
            int iRet;
            YesClntSym[] CR;

            // With no DsQuoteInterval, three near-month futures are registered. Otherwise FIMTX is
            // added as a fourth, and the same array is later used for time-series registration.
            // FITE, FITF and FIMTX are encoded with strike "0" and type 'F'.
            if (Global.DsQuoteInterval == null)
            {
                CR = new YesClntSym[3];
                CR[0] = new YesClntSym(1, Global.FITX1stSymbol);
                CR[1] = new YesClntSym(1, lib.MonthEncode("FITE", Global.Fut1stYearMonth, "0", 'F'));
                CR[2] = new YesClntSym(1, lib.MonthEncode("FITF", Global.Fut1stYearMonth, "0", 'F'));

                // A negative result stops the method before anything else is registered.
                iRet = Global.clsPushServer.RegSymL1(10, CR);
                if (iRet < 0)
                {
                    return iRet;
                }
            }
            else
            {
                CR = new YesClntSym[4];
                CR[0] = new YesClntSym(1, lib.MonthEncode("FITE", Global.Fut1stYearMonth, "0", 'F'));
                CR[1] = new YesClntSym(1, lib.MonthEncode("FITF", Global.Fut1stYearMonth, "0", 'F'));
                CR[2] = new YesClntSym(1, Global.FITX1stSymbol);
                CR[3] = new YesClntSym(1, lib.MonthEncode("FIMTX", Global.Fut1stYearMonth, "0", 'F'));

                iRet = Global.clsPushServer.RegSymL1(10, CR);
                if (iRet < 0)
                {
                    return iRet;
                }
                
                // 盤後不訂閱大小台交易量
                if (DateTime.Now.ToString("HHmm").CompareTo("0845") > 0 || DateTime.Today.DayOfWeek == DayOfWeek.Saturday || DateTime.Today.DayOfWeek == DayOfWeek.Sunday)
                {
                    //大台時間序列報價
                    // 若等到 YLQuote 已訂閱完成的 LEVEL10 事件之後再訂閱大小台交易量會因為重複訂閱報價動作而導致 LEVEL10 事件遺失
                    iRet = Global.clsPushServer.RegSymTS(10, CR);
                }
                else
                {
                    // Time-series registration runs when the time as "HHmm" compares after "0845",
                    // or on a weekend; for example "0900" registers and "0830" does not. Otherwise
                    // only this flag is cleared. The method returns 0 after this step either way.
                    ThreadCallBack.Is0160566TsCallGotQuote_7205 = false;
                }
            }

            return 0;
        }

        public int RegistQuote(int type)
        {
            int iRet = 0;
            DataRow[] drs;
            // Fut1stYearMonth must be "yyyyMM". The next month is derived from it, for example
            // "202412" gives "202501".
            DateTime curDate = DateTime.ParseExact(Global.Fut1stYearMonth + "01", "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
            string second = curDate.AddMonths(1).ToString("yyyyMM");

            string strFilterYM;
            // Type 1 keeps only Opt1stYearMonth or the month after the futures near month. Type 2
            // excludes both, and any other type applies no month filter.
            if (type == 1)
            {
                strFilterYM = " AND (month='" + Global.Opt1stYearMonth + "' OR month='" + second + "')";
            }
            else if (type == 2)
            {
                strFilterYM = " AND (month<>'" + Global.Opt1stYearMonth + "' AND month<>'" + second + "')";
            }
            else
            {
                strFilterYM = "";
            }

            // Type 1 registers all matching futures, then all matching C/P options, in two calls
            // on connection 10. Any other type registers only the FITX/FITE/FITF/FIMTX family.
            if (type == 1)
            {
                //先期貨
                drs = Global.DsCommodity.Tables[0].Select("cp='F'" + strFilterYM, "commodity DESC, month ASC");
                // Each array is sized to its selection. An empty selection passes an empty array
                // to RegSymL1.
                YesClntSym[] CR1 = new YesClntSym[drs.Length];
                int iArrICount1 = 0;
                foreach (DataRow dr in drs)
                {
                    CR1[iArrICount1] = new YesClntSym(1, dr["commodx"].ToString());
                    iArrICount1++;
                }

                iRet = Global.clsPushServer.RegSymL1(10, CR1);
                if (iRet < 0)
                {
                    return iRet;
                }

                //選擇權第一月及第二月一律訂閱L1報價，做成IV值演算表格
                drs = Global.DsCommodity.Tables[0].Select("(cp='C' OR cp='P')" + strFilterYM, "commodity DESC, month ASC");
                // The options array is filled in the same commodity-descending, month-ascending
                // order as the futures array.
                YesClntSym[] CR2 = new YesClntSym[drs.Length];
                int iArrICount2 = 0;
                foreach (DataRow dr in drs)
                {
                    CR2[iArrICount2] = new YesClntSym(1, dr["commodx"].ToString());
                    iArrICount2++;
                }

                iRet = Global.clsPushServer.RegSymL1(10, CR2);
                if (iRet < 0)
                {
                    return iRet;
                }

            }
            else
            {
                //台指期貨系列訂閱L1報價
                drs = Global.DsCommodity.Tables[0].Select("(commodity='FITX' OR commodity='FITE' OR commodity='FITF' OR commodity='FIMTX') " + strFilterYM, "commodity DESC, month ASC");
                // For type 2 this registers the futures family outside the two near months; for
                // types other than 1 and 2 it registers every month.
                YesClntSym[] CR2 = new YesClntSym[drs.Length];
                int iArrICount2 = 0;
                foreach (DataRow dr in drs)
                {
                    CR2[iArrICount2] = new YesClntSym(1, dr["commodx"].ToString());
                    iArrICount2++;
                }

                iRet = Global.clsPushServer.RegSymL1(10, CR2);
                if (iRet < 0)
                {
                    return iRet;
                }
            }

            return 0;

        }

        private void CreateGoTradeDataSet()
        {

            // Each call replaces Global.DtGoTrade with a new empty table. Doing is the only
            // Boolean column; the price columns are Double and Get_Qty is Int32.
            Global.DtGoTrade = new DataTable("goTrade");
            Global.DtGoTrade.Columns.Add("Doing", Type.GetType("System.Boolean"));
            Global.DtGoTrade.Columns.Add("Del", Type.GetType("System.String"));
            Global.DtGoTrade.Columns.Add("Idno", Type.GetType("System.String"));
            Global.DtGoTrade.Columns.Add("GroupAccount", Type.GetType("System.String"));
            Global.DtGoTrade.Columns.Add("NP", Type.GetType("System.String"));
            Global.DtGoTrade.Columns.Add("BS", Type.GetType("System.String"));
            Global.DtGoTrade.Columns.Add("Symbol_Type", Type.GetType("System.String"));
            Global.DtGoTrade.Columns.Add("Symbol", Type.GetType("System.String"));
            Global.DtGoTrade.Columns.Add("Symbol2", Type.GetType("System.String"));
            Global.DtGoTrade.Columns.Add("SymbolName", Type.GetType("System.String"));
            Global.DtGoTrade.Columns.Add("SymbolName2", Type.GetType("System.String"));
            Global.DtGoTrade.Columns.Add("Get_Type", Type.GetType("System.String"));
            Global.DtGoTrade.Columns.Add("Get_Price", Type.GetType("System.Double"));
            Global.DtGoTrade.Columns.Add("Price", Type.GetType("System.Double"));
            Global.DtGoTrade.Columns.Add("Get_Qty", Type.GetType("System.Int32"));
            Global.DtGoTrade.Columns.Add("First_Price", Type.GetType("System.Double"));
            Global.DtGoTrade.Columns.Add("Status", Type.GetType("System.String"));
            Global.DtGoTrade.Columns.Add("toto", Type.GetType("System.String"));
            Global.DtGoTrade.Columns.Add("Memo", Type.GetType("System.String"));

            // The view is bound to this table instance and sorted by Symbol ascending with no row
            // filter, so it must be rebuilt whenever the table is replaced.
            Global.DvGoTradeSymbol = new DataView(Global.DtGoTrade, "",
                "[Symbol] ASC", DataViewRowState.CurrentRows);
        }
    }
}
