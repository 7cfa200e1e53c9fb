/*
 * Loads the domestic commodity list from the routing web service and turns it into the shared
 * lookup tables that the rest of the program reads from Global. The flow is fixed: fetch and clean
 * Global.DsCommodity, drop duplicate commodx rows and key the table on commodx, build the
 * distinct-commodity table, then derive month, strike, futures, single-stock, index-series,
 * cross-month, option and Dvlink tables from it. Later steps depend on earlier ones: display text
 * and CP come from DtCommodityDistinct, option columns come from DtMonthDistinct, and the
 * index-series list is used to leave those commodities out of the option table. GetCommodity
 * returns -1 if a WebException is raised while fetching the lists and 0 otherwise, and it updates
 * the main form's status text between stages.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Windows.Forms;
namespace BRIVATIX.Initial
{
    public partial class clsInitial
    {
        /// <summary>
        /// Returns 0 after filling every Global table, or -1 when the initial commodity or
        /// last-month fetch throws WebException. Other exceptions thrown outside the try block are
        /// not caught here.
        /// </summary>
        private int GetCommodity()
        {
            // A fresh empty DataSet is assigned first, so if the service call throws,
            // Global.DsCommodity is left empty rather than holding data from an earlier load.
            Global.DsCommodity = new DataSet();
            try
            {
                // The server flag must equal exactly "Y" to switch to the alternate back end. Any
                // other value, including an empty one, keeps the default "Commodity" action.
                Global.is切換凌群後台 = ByServer.Get("lib", "切換凌群後台") == "Y";
                if (!Global.is切換凌群後台)
                {
                    Global.DsCommodity = Global.wsRouting.InvokeServiceReturnDataSet(
                        new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" },
                        new string[] { "Initial", "Commodity", "", "", "" });
                }
                else {
                    // The alternate action "CommodityII" returns the same kind of list under a
                    // different table name, so its first table is renamed below.
                    Global.DsCommodity = Global.wsRouting.InvokeServiceReturnDataSet(
                        new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" },
                        new string[] { "Initial", "CommodityII", "", "", "" });
                    if (Global.DsCommodity.Tables.Count > 0)
                    {
                        // The rename lets the later Tables["commodity"] lookups find this table.
                        // DataSet table lookup ignores case when only one table matches, so both
                        // "commodity" and "Commodity" resolve to it.
                        Global.DsCommodity.Tables[0].TableName = "Commodity";
                    }
                }
                // An empty reply is only logged, and execution goes on. The later
                // Tables["commodity"] lookups then depend on a table by that name being present.
                if (Global.DsCommodity.Tables.Count <= 0)
                {
                    Global.swLog.WriteLine("GetCommodity() Global.DsCommodity.Tables.Count <= 0");
                    Global.swLog.WriteLine("");
                    Global.swLog.Flush();
                }
                else
                {
                    for (int i = 0, iLen = Global.DsCommodity.Tables[0].Rows.Count; i < iLen; i++)
                    {
                        // Rows with cp other than "F" get the " C" and " P" markers stripped from
                        // their commodity name. For example, "TXO C" becomes "TXO", so calls and
                        // puts of one option share a commodity value that matches the
                        // distinct-commodity Com.
                        if (Global.DsCommodity.Tables[0].Rows[i]["cp"].ToString() != "F")
                        {
                            Global.DsCommodity.Tables[0].Rows[i]["commodity"] = Global.DsCommodity.Tables[0].Rows[i]["commodity"].ToString().Replace(" C", "").Replace(" P", "").Trim();
                        }
                    }
                }

                //最近是否有過期的月份合約
                string commodityLastMonth = Global.wsRouting.GetLastMonthCommodityInfo();
                // An empty string from GetLastMonthCommodityInfo means there are no recently
                // expired month contracts, and DsLastMonthCommodity is left unchanged.
                if (commodityLastMonth != "")
                {
                    System.Data.DataTable dtLastMonthCommodity = new System.Data.DataTable();
                    // The XML string is read into a standalone table, which must carry its own
                    // schema and be named "commodity" for the PrimaryKey line below to find it.
                    dtLastMonthCommodity.ReadXml(new StringReader(commodityLastMonth));

                    Global.DsLastMonthCommodity = new DataSet()
                    {
                        Tables = { dtLastMonthCommodity }
                    };
                    // Keying on commodx lets callers use Rows.Find with a contract code against
                    // the expired-month list.
                    Global.DsLastMonthCommodity.Tables["commodity"].PrimaryKey = new DataColumn[] { Global.DsLastMonthCommodity.Tables["commodity"].Columns["commodx"] };
                }
            }
            catch (WebException wex)
            {
                Global.swLog.WriteLine("GetCommodity() System.Net.WebException\n" + wex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();

                return -1;
            }

            Global.frmMain.stxfrm.SetStatus("檢查國內商品");
            //因以commod建立PrimaryKey有些會重複，故改以commodx、commodity、month、strike_price、cp建立
            Hashtable ht = new Hashtable();
            // Sorting puts rows with the same commodx next to each other, and the loop below walks
            // them from the end. The last row in this order is the one kept for each commodx. For
            // example, with two rows sharing commodx, commodity, month and strike but with cp "F"
            // and "C", "cp desc" puts F first and C last, so C is kept and F is removed.
            DataRow[] drs = Global.DsCommodity.Tables["commodity"].Select("", "commodx, commodity, month DESC, strike_price DESC, cp desc");//增加排序為cp desc 以區分 X與XW
            for (int i = drs.Length - 1; i >= 0; i--)
            {
                // Only the presence of a key in ht is tested. The composed string stored as the
                // value is never read back in this method.
                if (ht[drs[i]["commodx"]] != null)
                {
                    // Removing by DataRow is safe while looping over the drs array, because drs is
                    // a snapshot and not the live Rows collection.
                    Global.DsCommodity.Tables["commodity"].Rows.Remove(drs[i]);
                }
                else
                {
                    ht[drs[i]["commodx"]] = drs[i]["commodity"].ToString() + "-" + drs[i]["month"].ToString() + "-" + lib.ConvertSafe<decimal>(drs[i]["strike_price"]).ToString("###0.##") + "-" + drs[i]["cp"].ToString();
                }
            }

            // DoEvents lets the form process pending messages, such as repainting the status text,
            // during this long synchronous load.
            System.Windows.Forms.Application.DoEvents();
            // This key needs commodx to be unique, which the removal loop above guarantees. If
            // duplicates remained, setting PrimaryKey would throw.
            Global.DsCommodity.Tables["commodity"].PrimaryKey = new DataColumn[] { Global.DsCommodity.Tables["commodity"].Columns["commodx"] };


            Global.frmMain.stxfrm.SetStatus("建立可選商品清單");
            // This second service call sits outside the try block, so a WebException here is not
            // turned into -1.
            DataSet ds = Global.wsRouting.InvokeServiceReturnDataSet(
                new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" },
                new string[] { "Initial", "CommodityDistinctII", "", "", "" });
            if (ds.Tables.Contains("CommodityDistinctII"))
            {
                // The renamed table is reached both by the name "CommodityDistinct" and, later, as
                // ds.Tables[0].
                ds.Tables["CommodityDistinctII"].TableName = "CommodityDistinct";
            }
            // Clone copies only the schema, so DtCommodityDistinct starts empty and is filled
            // below with one row per Com.
            Global.DtCommodityDistinct = ds.Tables["CommodityDistinct"].Clone();
            Global.DtCommodityDistinct.PrimaryKey = new DataColumn[] { Global.DtCommodityDistinct.Columns["Com"] };
            Global.DtCommodityDistinct.Columns.Add("CP", System.Type.GetType("System.Char"));
            Global.DtCommodityDistinct.Columns.Add("SortIndex", System.Type.GetType("System.Byte"));
            object objTemp = new object();
            // The Find check keeps only the first row seen for each Com. Later rows with the same
            // Com are skipped.
            foreach (DataRow dr in ds.Tables["CommodityDistinct"].Rows)
            {
                objTemp = dr["Com"];
                if (Global.DtCommodityDistinct.Rows.Find(objTemp) == null)
                {
                    if (dr["Display"].ToString().StartsWith("客"))
                    {
                        // For rows whose Display starts with "客", Symbol3 is overwritten with Com
                        // on the source row before it is copied through ItemArray.
                        dr["Symbol3"] = dr["Com"];
                        Global.DtCommodityDistinct.Rows.Add(dr.ItemArray);
                    }
                    else
                    {
                        Global.DtCommodityDistinct.Rows.Add(dr.ItemArray);
                    }
                }
            }

            DataRow[] findRow = null;
            foreach (DataRow dr in Global.DtCommodityDistinct.Rows)
            {
                // The CP of a distinct commodity is taken from the first commodity row with that
                // name. If there is none, CP is inferred from the third character of Symbol3, and
                // "TXF" gives 'F'. Symbol3 must then have at least three characters. Anything else
                // defaults to 'C'.
                findRow = Global.DsCommodity.Tables["commodity"].Select("commodity='" + dr["Com"].ToString() + "'");
                if (findRow.Length != 0)
                {
                    dr["CP"] = findRow[0]["cp"];
                }
                //2019-04-01 增開《微型臺指期貨》：FITG、FITF（F-TAIEX MICRO FUTURES）、《台指選擇權週週選擇二》：TX1、TX2、TX5（W2-TAIEX OPTIONS）
                else if(dr["Symbol3"].ToString().Substring(2, 1) == "F")
                {
                    dr["CP"] = 'F';
                }
                else
                {
                    dr["CP"] = 'C';
                }
                //顯示用的字串改為＆Com＋'-'＋display
                if (dr["CP"].ToString() == "C" || dr["CP"].ToString() == "P")
                {
                    // Option entries are relabelled as Com-display, with the two weekly-option
                    // texts expanded and all trailing 'C' characters removed. For example, Com
                    // "TXO" with Display "台指選C" becomes "TXO-台指選".
                    dr["Display"] = dr["Com"].ToString() + "-" + dr["Display"].ToString().Replace("週選W", "週三選W")
                                                                                          .Replace("週選F", "週五選F")
                                                                                          .TrimEnd('C')
                                                                                          .Trim();
                }
                else
                {
                    // Futures and other non-option entries get Com-display unchanged, with no
                    // replacements or trimming.
                    dr["Display"] = dr["Com"].ToString() + "-" + dr["Display"].ToString();
                }
                //顯示排序號碼
                switch (dr["Com"].ToString())
                {
                    #region 期貨
                    case "FITX":
                        // SortIndex drives the order of the futures columns built later. Listed
                        // futures take 1 to 13, listed options take 100 to 115, and any other Com
                        // takes 255, the largest value a Byte column can hold, so unlisted items
                        // sort last.
                        dr["SortIndex"] = 1;
                        break;
                    case "FITM":
                        dr["SortIndex"] = 2;
                        break;
                    case "FITE":
                    case "FIZE":
                        dr["SortIndex"] = 3;
                        break;
                    case "FITF":
                    case "FIZF":
                        dr["SortIndex"] = 4;
                        break;
                    case "FIMTX":
                    case "FIMTX1":
                    case "FIMTX2":
                    case "FIMTX4":
                    case "FIMTX5":
                        dr["SortIndex"] = 5;
                        break;
                    case "FIT5":
                        dr["SortIndex"] = 6;
                        break;
                    case "FIGB":
                        dr["SortIndex"] = 7;
                        break;
                    case "FICP":
                        dr["SortIndex"] = 8;
                        break;
                    case "FIMS":
                        dr["SortIndex"] = 9;
                        break;
                    case "FITG":
                        dr["SortIndex"] = 10;
                        break;
                    case "FIGD":
                        dr["SortIndex"] = 11;
                        break;
                    case "FIGT":
                        dr["SortIndex"] = 12;
                        break;
                    case "FIXI":
                        dr["SortIndex"] = 13;
                        break;
                    #endregion

                    #region 選擇權
                    case "TXO":
                        dr["SortIndex"] = 100;
                        break;
                    case "TX1":
                        dr["SortIndex"] = 101;
                        break;
                    case "TX2":
                        dr["SortIndex"] = 102;
                        break;
                    case "TX4":
                        dr["SortIndex"] = 103;
                        break;
                    case "TX5":
                        dr["SortIndex"] = 104;
                        break;
                    case "TXU":
                        dr["SortIndex"] = 105;
                        break;
                    case "TXV":
                        dr["SortIndex"] = 106;
                        break;
                    case "TXX":
                        dr["SortIndex"] = 107;
                        break;
                    case "TXY":
                        dr["SortIndex"] = 108;
                        break;
                    case "TXZ":
                        dr["SortIndex"] = 109;
                        break;
                    case "TEO":
                        dr["SortIndex"] = 110;
                        break;
                    case "TFO":
                        dr["SortIndex"] = 111;
                        break;
                    case "GTO":
                        dr["SortIndex"] = 112;
                        break;
                    case "TGO":
                        dr["SortIndex"] = 113;
                        break;
                    case "XIO":
                        dr["SortIndex"] = 114;
                        break;
                    case "MSO":
                        dr["SortIndex"] = 115;
                        break;
                    #endregion
                    default:
                        // 0xFF is 255, the top of the Byte range, which keeps every unlisted
                        // commodity after all listed ones when sorting by SortIndex.
                        dr["SortIndex"] = 0xFF;
                        break;
                }
                // ContractSize is keyed by Com. If the same Com appeared again, its stock_amt
                // would overwrite the earlier value.
                Global.ContractSize[dr["Com"].ToString()] = lib.ConvertSafe<double>(dr["stock_amt"]);
            }
            // AcceptChanges marks the edits as the baseline, so the views and selects that follow
            // see the rows as unchanged.
            Global.DtCommodityDistinct.AcceptChanges();

            Global.frmMain.stxfrm.SetStatus("建立可選月份清單");
            Global.DtMonthDistinct = new DataTable("MonthDistinct");
            Global.DtMonthDistinct.Columns.Add("Com", System.Type.GetType("System.String"));
            Global.DtMonthDistinct.Columns.Add("Month", System.Type.GetType("System.String"));
            Global.DtMonthDistinct.Columns.Add("Symbol3", System.Type.GetType("System.String"));
            Global.DtMonthDistinct.Columns.Add("EndDate", System.Type.GetType("System.DateTime"));
            // The composite key (Com, Month) keeps one row per commodity per month. Find with
            // objs1 tests that key before each insert.
            Global.DtMonthDistinct.PrimaryKey = new DataColumn[] { Global.DtMonthDistinct.Columns["Com"], Global.DtMonthDistinct.Columns["Month"] };

            object[] objs1 = new object[2];
            object[] objs2 = new object[4];

            //F 與 C 才為該期貨商品，因為可能同一個月份若有 F、C、P則 F、C，P要各顯示一筆
            foreach (DataRow dr in Global.DsCommodity.Tables["commodity"].Select("cp='F' OR cp='C'", "commodity,month"))
            {
                objs1[0] = dr["commodity"];
                objs1[1] = dr["month"];
                // The select covers both F and C rows, so a month appears once even when it has
                // both a futures row and call rows for the same commodity.
                if (Global.DtMonthDistinct.Rows.Find(objs1) == null)
                {
                    try
                    {
                        objs2[0] = dr["commodity"]; //commodity
                        objs2[1] = dr["month"]; //month
                        {
                            // A commodity ending in "FX" or "OX" uses its full commodity name as
                            // Symbol3. Every other commodity uses the first three characters of
                            // its commodx.
                            if (objs2[0].ToString().EndsWith("FX") || objs2[0].ToString().EndsWith("OX"))
                            {
                                //微台指會有複製它自己的功能
                                objs2[2] = dr["commodity"].ToString(); //symbol3
                            }
                            else
                            {
                                //使用"commodx"的前三碼當作"symbol3"
                                objs2[2] = dr["commodx"].ToString().Substring(0, 3); //symbol3
                            }
                        }
                        // end_date is stored in the DateTime EndDate column, so the value must
                        // convert to a date.
                        objs2[3] = dr["end_date"];//"EndDate"

                        // If building or adding this row throws, the empty catch skips the row and
                        // the loop moves on to the next one.
                        Global.DtMonthDistinct.Rows.Add(objs2);
                    }
                    catch (Exception ex)
                    { }
                }

            }
            Global.DtMonthDistinct.AcceptChanges();

            Global.frmMain.stxfrm.SetStatus("建立可選履約價清單");
            Global.DtStrikePriceDistinct = new DataTable("StrikePriceDistinct");
            Global.DtStrikePriceDistinct.Columns.Add("Com", System.Type.GetType("System.String"));
            Global.DtStrikePriceDistinct.Columns.Add("Month", System.Type.GetType("System.String"));
            Global.DtStrikePriceDistinct.Columns.Add("StrikePrice", System.Type.GetType("System.Decimal"));
            Global.DtStrikePriceDistinct.Columns.Add("Symbol3", System.Type.GetType("System.String"));
            // This table is keyed by commodity, month and strike. Only cp='C' rows feed it, so
            // each strike is listed once and not again for the put side.
            Global.DtStrikePriceDistinct.PrimaryKey = new DataColumn[] { Global.DtStrikePriceDistinct.Columns["Com"], Global.DtStrikePriceDistinct.Columns["Month"],
                                                                         Global.DtStrikePriceDistinct.Columns["StrikePrice"] };

            objs1 = new object[3];
            objs2 = new object[4];
            foreach (DataRow dr in Global.DsCommodity.Tables["commodity"].Select("cp='C'", "commodity,month"))
            {
                objs1[0] = dr["commodity"];
                objs1[1] = dr["month"];
                objs1[2] = dr["strike_price"];
                if (Global.DtStrikePriceDistinct.Rows.Find(objs1) == null)
                {
                    objs2[0] = dr["commodity"]; //commodity
                    objs2[1] = dr["month"]; //month
                    // The strike is formatted as text, so 16000.00 becomes "16000", and then
                    // stored into the Decimal StrikePrice column, which converts it back to a
                    // number.
                    objs2[2] = lib.ConvertSafe<decimal>(dr["strike_price"]).ToString("###0.#####");
                    {
                        if (objs2[0].ToString().EndsWith("FX") || objs2[0].ToString().EndsWith("OX"))
                        {
                            //微台指會有複製它自己的功能
                            objs2[3] = dr["commodity"].ToString(); //symbol3
                        }
                        else
                        {
                            //使用"commodx"的前三碼當作"symbol3"
                            objs2[3] = dr["commodx"].ToString().Substring(0, 3); //symbol3
                        }
                    }

                    Global.DtStrikePriceDistinct.Rows.Add(objs2);
                }
            }
            Global.DtStrikePriceDistinct.AcceptChanges();

            Global.frmMain.stxfrm.SetStatus("建立國內期貨商品表");
            // This table is added to Global.Ds, so it lives on there for other code. It gets one
            // Month column plus one column per futures Com, and each row is one month whose cells
            // hold commodx codes.
            DataTable dtQuoteSymbolFutures = new DataTable("QuoteSymbolFutures");
            Global.Ds.Tables.Add(dtQuoteSymbolFutures);
            dtQuoteSymbolFutures.Columns.Add("Month", System.Type.GetType("System.String"));
            dtQuoteSymbolFutures.PrimaryKey = new DataColumn[] { dtQuoteSymbolFutures.Columns["Month"] };
            // When the distinct list carries stock_id, futures with a non-blank stock_id
            // (single-stock futures) and Com "MXFFX" are left out of the columns. Without
            // stock_id, the Display-suffix filter is used instead, with the four listed FIMTX
            // contracts added back in.
            if (Global.DtCommodityDistinct.Columns.Contains("stock_id"))
            { //國內單一股票期貨
                foreach (DataRow dr in Global.DtCommodityDistinct.Select("(CP='F' and (stock_id is null or len(trim(stock_id))=0) and Com<>'MXFFX') ", "SortIndex"))
                {
                    dtQuoteSymbolFutures.Columns.Add(dr["Com"].ToString(), System.Type.GetType("System.String"));
                }
            }
            else
            {
                //2019-04-01 增 display 後綴增開《微型臺指期貨》：1、2、4、5
                foreach (DataRow dr in Global.DtCommodityDistinct.Select("(CP='F' and Display not like '%F' and Display not like '%1' and Display not like '%2' and Display not like '%3' and Display not like '%4') or (Com = 'FIMTX1' or Com = 'FIMTX2' or Com = 'FIMTX4' or Com = 'FIMTX5')  ", "SortIndex"))
                {
                    dtQuoteSymbolFutures.Columns.Add(dr["Com"].ToString(), System.Type.GetType("System.String"));
                }
            }

            DataRow drQuoteSymbolFutures = null;
            foreach (DataRow dr in Global.DsCommodity.Tables["Commodity"].Select("cp='F' ", "month"))
            {
                // Only F rows whose commodity has a column are placed. For example, commodity FITX
                // with month 202403 fills the FITX cell of row "202403" with its trimmed commodx.
                if (dtQuoteSymbolFutures.Columns[dr["commodity"].ToString()] != null)
                {
                    drQuoteSymbolFutures = dtQuoteSymbolFutures.Rows.Find(dr["month"].ToString());
                    if (drQuoteSymbolFutures == null)
                    {
                        drQuoteSymbolFutures = dtQuoteSymbolFutures.NewRow();
                        drQuoteSymbolFutures["Month"] = dr["month"].ToString();
                    }
                    drQuoteSymbolFutures[dr["commodity"].ToString()] = dr["commodx"].ToString().Trim();
                    // A row made by NewRow stays Detached until it is added. This check adds each
                    // new month row once, while rows found earlier are already attached and are
                    // only updated.
                    if (drQuoteSymbolFutures.RowState == DataRowState.Detached)
                    {
                        dtQuoteSymbolFutures.Rows.Add(drQuoteSymbolFutures);
                    }
                }
            }
            dtQuoteSymbolFutures.AcceptChanges();

            //國內單一股票期貨
            string stockCommodities = "";
            Global.DtSingleStockFutures = new DataTable("SingleStockFutures");
            Global.DtSingleStockFutures.Columns.Add("commodity", System.Type.GetType("System.String"));
            Global.DtSingleStockFutures.Columns.Add("display", System.Type.GetType("System.String"));
            Global.DtSingleStockFutures.Columns.Add("stock_id", System.Type.GetType("System.String"));
            Global.DtSingleStockFutures.PrimaryKey = new DataColumn[] { Global.DtSingleStockFutures.Columns["commodity"] };

            // The single-stock list is built as quoted, comma-separated Com values, such as
            // "'A','B',", for the IN filter below.
            for (int i = ds.Tables[0].Rows.Count - 1; i >= 0; i--)
            {
                if (ds.Tables[0].Columns.Contains("stock_id"))
                {
                    // With a stock_id column, any row with a non-blank stock_id qualifies, except
                    // when RemoteUri is "FD" and stock_id is one of the two excluded literals.
                    if (ds.Tables[0].Rows[i]["stock_id"].ToString().Trim().Length > 0 &&
                        !(Global.RemoteUri == "FD" && (ds.Tables[0].Rows[i]["stock_id"].ToString().Trim() == "2885" || ds.Tables[0].Rows[i]["stock_id"].ToString().Trim() == "28851")))
                    {
                        stockCommodities += "'" + ds.Tables[0].Rows[i]["Com"].ToString() + "',";//國內個股商品可交易者
                    }
                }

                //2019-04-01 增 display 後綴增開《微型臺指期貨》：1、2、4、5
                else if (ds.Tables[0].Rows[i]["Display"].ToString().EndsWith("F") ||
                    ds.Tables[0].Rows[i]["Display"].ToString().EndsWith("1") ||
                    ds.Tables[0].Rows[i]["Display"].ToString().EndsWith("2") ||
                    ds.Tables[0].Rows[i]["Display"].ToString().EndsWith("3") ||
                    ds.Tables[0].Rows[i]["Display"].ToString().EndsWith("4")
                    )
                {
                    //非《微型臺指期貨》才為台股個股期貨
                    if (ds.Tables[0].Rows[i]["Com"].ToString() != "TX1" &&
                        ds.Tables[0].Rows[i]["Com"].ToString() != "TX2" &&
                        ds.Tables[0].Rows[i]["Com"].ToString() != "TX4" &&
                        ds.Tables[0].Rows[i]["Com"].ToString() != "TX5" &&
                        ds.Tables[0].Rows[i]["Com"].ToString() != "FIMTX1" &&
                        ds.Tables[0].Rows[i]["Com"].ToString() != "FIMTX2" &&
                        ds.Tables[0].Rows[i]["Com"].ToString() != "FIMTX4" &&
                        ds.Tables[0].Rows[i]["Com"].ToString() != "FIMTX5"
                        )
                    {
                        stockCommodities += "'" + ds.Tables[0].Rows[i]["Com"].ToString() + "',";//國內個股商品可交易者
                    }
                }
            }

            // The trailing comma is trimmed for the IN clause. An empty list uses the filter
            // "1=2", which matches nothing, so the view is empty and no month columns or rows are
            // created.
            DataView dvSingleStockFutures = new DataView(Global.DsCommodity.Tables["Commodity"],
                                    stockCommodities.Length > 0 ? "cp='F' and commodity in (" + stockCommodities.TrimEnd(',') + ") " : "1=2",
                                    "stock_id ASC", System.Data.DataViewRowState.CurrentRows);

            // ToTable(true, "month") yields the distinct months, and each one becomes a column of
            // DtSingleStockFutures.
            DataTable dtMonth = dvSingleStockFutures.ToTable(true, new string[] { "month" });
            dtMonth.DefaultView.Sort = "month ASC";
            foreach (DataRow dr in dtMonth.Rows)
            {
                Global.DtSingleStockFutures.Columns.Add(dr["month"].ToString(), System.Type.GetType("System.String"));
            }

            DataRow drSingleStockFutures = null;
            foreach (DataRowView drv in dvSingleStockFutures)
            {
                // This pivots the data: the first contract of a commodity creates its row with
                // display and stock_id, and each further month of that commodity only fills its
                // month column with the commodx.
                drSingleStockFutures = Global.DtSingleStockFutures.Rows.Find(new object[] { drv["commodity"] });
                if (drSingleStockFutures == null)
                {
                    drSingleStockFutures = Global.DtSingleStockFutures.NewRow();
                    drSingleStockFutures["commodity"] = drv["commodity"].ToString();
                    // The display text comes from the first DtCommodityDistinct row whose com
                    // matches, which is the Com-display label built earlier.
                    drSingleStockFutures["display"] = Global.DtCommodityDistinct.Select("com='" + drv["commodity"].ToString() + "'", "")[0]["display"].ToString();
                    drSingleStockFutures[drv["month"].ToString()] = drv["commodx"].ToString();
                    drSingleStockFutures["stock_id"] = drv["stock_id"].ToString();
                    Global.DtSingleStockFutures.Rows.Add(drSingleStockFutures);
                }
                else
                {
                    drSingleStockFutures[drv["month"].ToString()] = drv["commodx"].ToString();
                }
            }

            string strMarketComIDs = "";
            Global.DtFlexSymbol = new DataTable("FlexSymbol");
            Global.DtFlexSymbol.Columns.Add("commodity", System.Type.GetType("System.String"));
            Global.DtFlexSymbol.Columns.Add("commodx", System.Type.GetType("System.String"));
            Global.DtFlexSymbol.Columns.Add("month", System.Type.GetType("System.String"));
            Global.DtFlexSymbol.Columns.Add("display", System.Type.GetType("System.String"));
            Global.DtFlexSymbol.Columns.Add("cp", System.Type.GetType("System.String"));
            Global.DtFlexSymbol.Columns.Add("strike_price", System.Type.GetType("System.String"));
            Global.DtFlexSymbol.Columns.Add("end_date", System.Type.GetType("System.DateTime"));
            Global.DtFlexSymbol.PrimaryKey = new DataColumn[] { Global.DtFlexSymbol.Columns["commodx"] };//因有F與C兩個商品中的commodx是一樣的



            // Index-series commodities are those whose Display starts with "客". Their Com values
            // are collected into strMarketComIDs, which is also used later to keep them out of the
            // option table, and their Symbol3 is set to Com.
            for (int i = ds.Tables[0].Rows.Count - 1; i >= 0; i--)
            {
                //指數系列（客用客語商品代號開頭為客字者）
                if (ds.Tables[0].Rows[i]["Display"].ToString().StartsWith("客"))
                {
                    strMarketComIDs += "'" + ds.Tables[0].Rows[i]["Com"].ToString() + "',";//指數系列可交易者
                    ds.Tables[0].Rows[i]["Symbol3"] = ds.Tables[0].Rows[i]["Com"].ToString();
                }
            }

            if (strMarketComIDs.TrimEnd(',').Length > 0)
            {
                // Both futures and option rows of the index-series commodities are included, one
                // DtFlexSymbol row per commodx.
                DataView dvFlexSymbol = new DataView(Global.DsCommodity.Tables["Commodity"], "commodity in (" + strMarketComIDs.TrimEnd(',') + ")", "", System.Data.DataViewRowState.CurrentRows);
                DataRow drFlexSymbol = null;
                foreach (DataRowView drv in dvFlexSymbol)
                {
                    drFlexSymbol = Global.DtFlexSymbol.Rows.Find(new object[] { drv["commodx"] });
                    if (drFlexSymbol == null)
                    {
                        drFlexSymbol = Global.DtFlexSymbol.NewRow();
                        drFlexSymbol["commodity"] = drv["commodity"].ToString();
                        drFlexSymbol["commodx"] = drv["commodx"].ToString();
                        if (drv["cp"].ToString() == "F")
                        {
                            // Futures rows are labelled display-month. Other rows are labelled
                            // display-month-cp-strike, so calls and puts at each strike get
                            // distinct labels.
                            drFlexSymbol["display"] = Global.DtCommodityDistinct.Select("com='" + drv["commodity"].ToString() + "'", "")[0]["display"].ToString() + "-" +
                                                      drv["month"].ToString();
                        }
                        else
                        {
                            drFlexSymbol["display"] = Global.DtCommodityDistinct.Select("com='" + drv["commodity"].ToString() + "'", "")[0]["display"].ToString() + "-" +
                                                      drv["month"].ToString() + "-" +
                                                      drv["cp"].ToString() + "-" +
                                                      drv["strike_price"].ToString();
                        }
                        drFlexSymbol["month"] = drv["month"].ToString();
                        drFlexSymbol["cp"] = drv["cp"].ToString();
                        drFlexSymbol["strike_price"] = drv["strike_price"].ToString();

                        //到期日
                        drFlexSymbol["end_date"] = (drv["end_date"].ToString());
                        Global.DtFlexSymbol.Rows.Add(drFlexSymbol);
                    }
                    else
                    {
                        drFlexSymbol[drv["month"].ToString()] = drv["commodx"].ToString();
                    }
                }
            }

            Global.DtCrossFutures = new DataTable("CrossFutures");
            Global.DtCrossFutures.Columns.Add("commodity", System.Type.GetType("System.String"));
            Global.DtCrossFutures.Columns.Add("display", System.Type.GetType("System.String"));
            Global.DtCrossFutures.PrimaryKey = new DataColumn[] { Global.DtCrossFutures.Columns["commodity"] };//商品代號

            // Rows with cp 'Y' are the cross-month entries. They are pivoted like single-stock
            // futures, with one row per commodity and one column per distinct month holding the
            // commodx.
            DataView dvCrossFutures = new DataView(Global.DsCommodity.Tables[0], " cp='Y' ", "month asc", System.Data.DataViewRowState.CurrentRows);
            foreach (DataRow dr in dvCrossFutures.ToTable(true, new string[] { "month" }).Rows)
            {
                Global.DtCrossFutures.Columns.Add(dr["month"].ToString(), System.Type.GetType("System.String"));
            }
            DataRow drCrossFutures = null;
            foreach (DataRowView drv in dvCrossFutures)
            {
                drCrossFutures = Global.DtCrossFutures.Rows.Find(new object[] { drv["commodity"] });
                if (drCrossFutures == null)
                {
                    drCrossFutures = Global.DtCrossFutures.NewRow();
                    drCrossFutures["commodity"] = drv["commodity"].ToString();
                    // When the commodity has no distinct-list match, the part before '→' is tried,
                    // so "A→B" looks up "A". If that also has no match, the commodx itself is used
                    // as the display text.
                    if (Global.DtCommodityDistinct.Select("com='" + drv["commodity"].ToString() + "'", "").Length == 0)
                    {
                        string[] commodityKey = drv["commodity"].ToString().Split('→');
                        if (commodityKey.Length > 0 && Global.DtCommodityDistinct.Select("com='" + commodityKey[0] + "'", "").Length > 0)
                        {//有時候會取不到因此原本Code讓他直接Crash了
                            drCrossFutures["display"] = Global.DtCommodityDistinct.Select("com='" + commodityKey[0] + "'", "")[0]["display"].ToString();
                        }
                        else
                        {
                            drCrossFutures["display"] = drv["commodx"].ToString();//Key值給予此值，在YMF標價台會有錯誤    
                        }
                    }
                    else
                    {
                        drCrossFutures["display"] = Global.DtCommodityDistinct.Select("com='" + drv["commodity"].ToString() + "'", "")[0]["display"].ToString();
                    }
                    drCrossFutures[drv["month"].ToString()] = drv["commodx"].ToString();
                    Global.DtCrossFutures.Rows.Add(drCrossFutures);
                }
                else
                {
                    drCrossFutures[drv["month"].ToString()] = drv["commodx"].ToString();
                }
            }

            //開啟行情商品檔
            Global.frmMain.stxfrm.SetStatus("建立國內選擇權商品表");
            // The option table is laid out around a centre: call columns C+yymm, then Com and
            // StrikePrice, then put columns P+yymm. It is also added to Global.Ds.
            DataTable dtQuoteSymbolOption = new DataTable("QuoteSymbolOption");
            Global.Ds.Tables.Add(dtQuoteSymbolOption);

            //加入年月欄位
            DataView dvTemp = new DataView(Global.DtMonthDistinct,
            "Com like '%O' or Com='TX1' or Com='TX2' or Com='TX4' or Com='TX5' or Com='TXU' or Com='TXV' or Com='TXX' or Com='TXY' or Com='TXZ'", "Month",
            System.Data.DataViewRowState.CurrentRows);
            // Month "202403" gives Substring(2,4) = "2403", so the column is "C2403". Call columns
            // are added from the latest month back to the earliest, and the put columns below run
            // forward, so both sides read outward from the strike.
            for (int i = dvTemp.Count - 1; i >= 0; i--)
            {
                if (dtQuoteSymbolOption.Columns.IndexOf("C" + dvTemp[i]["Month"].ToString().Substring(2, 4)) < 0)
                {
                    dtQuoteSymbolOption.Columns.Add("C" + dvTemp[i]["Month"].ToString().Substring(2, 4), System.Type.GetType("System.String"));
                }
            }

            dtQuoteSymbolOption.Columns.Add("Com", System.Type.GetType("System.String"));
            dtQuoteSymbolOption.Columns.Add("StrikePrice", System.Type.GetType("System.Decimal"));
            for (int i = 0; i <= dvTemp.Count - 1; i++)
            {
                if (dtQuoteSymbolOption.Columns.IndexOf("P" + dvTemp[i]["Month"].ToString().Substring(2, 4)) < 0)
                {
                    dtQuoteSymbolOption.Columns.Add("P" + dvTemp[i]["Month"].ToString().Substring(2, 4), System.Type.GetType("System.String"));
                }
            }


            // The key is (Com, StrikePrice), so there is one row per strike of each option
            // commodity. Each cell holds the commodx for one call or put month.
            dtQuoteSymbolOption.PrimaryKey = new DataColumn[] { dtQuoteSymbolOption.Columns["Com"], dtQuoteSymbolOption.Columns["StrikePrice"] };

            DataRow drQuoteSymbolOption = null;
            objs1 = new object[2];

            foreach (DataRow dr in Global.DsCommodity.Tables["Commodity"].Select("cp<>'F' and cp<>'Y'", "commodity,strike_price,month"))
            {
                try
                {
                    objs1[0] = dr["commodity"].ToString();
                    // Index-series commodities were already placed in DtFlexSymbol, so they are
                    // skipped here. The quotes around the name stop partial matches inside the
                    // list.
                    if (strMarketComIDs != null && strMarketComIDs.Contains("'" + objs1[0].ToString() + "'"))
                    {
                        continue;
                    }
                    // The strike is formatted with "0.#####" so the Find key matches the Decimal
                    // StrikePrice, for example 16000.00 becomes "16000".
                    objs1[1] = lib.ConvertSafe<decimal>(dr["strike_price"]).ToString("0.#####");
                    drQuoteSymbolOption = dtQuoteSymbolOption.Rows.Find(objs1);
                    if (drQuoteSymbolOption == null)
                    {
                        drQuoteSymbolOption = dtQuoteSymbolOption.NewRow();
                        drQuoteSymbolOption["Com"] = dr["commodity"];
                        drQuoteSymbolOption["StrikePrice"] = dr["strike_price"];
                    }
                    if (dr["cp"].ToString() == "C")
                    {
                        // The column name is built from the row's month in the same way as above.
                        // A month that is not in DtMonthDistinct's filtered set has no matching
                        // column, and the empty catch then skips that row.
                        drQuoteSymbolOption["C" + dr["Month"].ToString().Substring(2, 4)] = dr["commodx"].ToString();
                    }
                    else if (dr["cp"].ToString() == "P")
                    {
                        drQuoteSymbolOption["P" + dr["Month"].ToString().Substring(2, 4)] = dr["commodx"].ToString();
                    }
                    // As with the futures table, a new row is added only once, after its first
                    // call or put cell is filled.
                    if (drQuoteSymbolOption.RowState == DataRowState.Detached)
                    {
                        dtQuoteSymbolOption.Rows.Add(drQuoteSymbolOption);
                    }
                }
                catch (Exception ex)
                {

                }

            }
            dtQuoteSymbolOption.AcceptChanges();

            //開啟DvLink資料表
            DataTable dtQuoteSymbolDVLINK = dtQuoteSymbolOption.Clone();
            // Dvlink starts as a copy of the option table's schema and rows under its own name,
            // and it is also added to Global.Ds.
            dtQuoteSymbolDVLINK.TableName = "Dvlink";
            Global.Ds.Tables.Add(dtQuoteSymbolDVLINK);
            foreach (DataRow dr in dtQuoteSymbolOption.Rows)
            {
                dtQuoteSymbolDVLINK.ImportRow(dr);
            }

            //加入資料欄位
            dtQuoteSymbolDVLINK.Columns.Add("Account", System.Type.GetType("System.String"));

            // iCount sets how many CCS/CCB and PPB/PPS integer column pairs are added: five each.
            // The call-side pairs go from 5 down to 1 and the put-side pairs from 1 up to 5,
            // mirroring the option layout.
            int iCount = 5;
            for (int i = iCount; i >= 1; i--)
            {
                dtQuoteSymbolDVLINK.Columns.Add("CCS" + i.ToString(), System.Type.GetType("System.Int32"));
                dtQuoteSymbolDVLINK.Columns.Add("CCB" + i.ToString(), System.Type.GetType("System.Int32"));
            }
            for (int i = 1; i <= iCount; i++)
            {
                dtQuoteSymbolDVLINK.Columns.Add("PPB" + i.ToString(), System.Type.GetType("System.Int32"));
                dtQuoteSymbolDVLINK.Columns.Add("PPS" + i.ToString(), System.Type.GetType("System.Int32"));
            }

            DataColumn[] keyColumns = new DataColumn[2];
            keyColumns[0] = Global.Ds.Tables["Dvlink"].Columns["Com"];
            keyColumns[1] = Global.Ds.Tables["Dvlink"].Columns["StrikePrice"];
            // The Clone already carries the (Com, StrikePrice) key, and setting it again here
            // keeps the same key columns.
            Global.Ds.Tables["Dvlink"].PrimaryKey = keyColumns;

            // Every Dvlink row gets the same fixed Account literal.
            foreach (DataRowView drv in Global.Ds.Tables["Dvlink"].DefaultView)
            {
                drv["Account"] = "0105136";
            }

            // 0 means all tables were built.
            return 0;
        }
    }
}
