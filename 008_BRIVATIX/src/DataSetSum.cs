/*
 * Builds summary tables from order or trade detail tables, and builds an account report table from
 * a service call. CreateDataSetSum makes or clears the summary table, copies the detail schema and
 * sets a primary key of acno, batch_no and order_no. It then passes every detail row to
 * UpdateRowData, which finds or creates the matching summary row and recomputes its totals from
 * all detail rows of the same order or batch. CreateDataSetOIReportSum fills Global.DsOIReportSum,
 * adds missing account rows, derived columns and a leading total row. It then calls OIReport for
 * sums and UpdateQtyCheck for the quantity limits.
 */
namespace BRIVATIX
{
    using C1.Win.C1FlexGrid;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;

    public class DataSetSum
    {
        /// <summary>
        /// Merges one detail row into DtSum. A row with batch_no 0 is keyed by account and order
        /// number and totals the detail rows that share its acno and order_no. A row with a nonzero
        /// batch_no is keyed by batch alone, with acno and order_no stored as "", and totals every
        /// detail row of that batch. DtSum needs the three-column key set by CreateDataSetSum,
        /// because Rows.Find relies on it.
        /// </summary>
        public static void UpdateRowData(DataTable DtSum, DataRow DrDetail)
        {
            // Key example: batch_no 0, acno A1 and order_no X9 give {A1, 0, X9}, while batch_no 5
            // gives {"", 5, ""}, so every detail row of batch 5 lands on one summary row. batch_no
            // is cast to short, so the column must hold a short.
            object[] keys = new object[] { (((short) DrDetail["batch_no"]) == 0) ? DrDetail["acno"] : "", DrDetail["batch_no"], (((short) DrDetail["batch_no"]) == 0) ? DrDetail["order_no"] : "" };
            DataRow dr = DtSum.Rows.Find(keys);
            if ((dr == null) && (bool) DrDetail["is_foreign"])
            {
                // For a foreign row with no match, the lookup is retried with the value of
                // lib.GetTempOrderNo for the row's network_id in the order_no slot; batch rows
                // keep "" there.
                keys[2] = (((short) DrDetail["batch_no"]) == 0) ? lib.GetTempOrderNo(DrDetail["network_id"].ToString(), lib.ConvertSafe<bool>(DrDetail["is_foreign"])) : "";
                dr = DtSum.Rows.Find(keys);
            }
            // flag is true only for detail rows of Global.OrderTable, and it gates the second set
            // of quantity columns (orig_qty2, change_qty2 and trade_qty2).
            bool flag = DrDetail.Table == Global.OrderTable;
            if (dr == null)
            {
                dr = DtSum.NewRow();
                // A new summary row starts as a copy of the detail row by column position, so
                // DtSum's leading columns must follow the detail table's order. CreateDataSetSum
                // builds them that way and appends IsPriceDiff after them.
                for (int j = 0; j < DrDetail.Table.Columns.Count; j++)
                {
                    dr[j] = DrDetail[j];
                }
                // Batch summaries span many orders, so these fields are blanked; this also makes
                // the stored key equal the {"", batch_no, ""} key used in the lookup.
                if (((short) DrDetail["batch_no"]) != 0)
                {
                    dr["acno"] = "";
                    dr["sales_id"] = "";
                    dr["order_no"] = "";
                }
            }
            else
            {
                // offset is only written while it is still DBNull, so the first non-null value
                // that arrives is kept on later merges.
                if (dr["offset"] == DBNull.Value)
                {
                    dr["offset"] = DrDetail["offset"];
                }
                if (DtSum.TableName == "Trade")
                {
                    // IsPriceDiff marks a trade summary whose stored price differs from an
                    // incoming detail price; this method only ever sets it to true.
                    if (((decimal) dr["price"]) != ((decimal) DrDetail["price"]))
                    {
                        dr["IsPriceDiff"] = true;
                    }
                    dr["reply_date"] = DrDetail["reply_date"];
                }
            }
            if (((short) DrDetail["batch_no"]) == 0)
            {
                // num2 sums trade_qty, num3 sums trade_qty2 and num4 sums trade_qty*price. num5 to
                // num10 sum premium, tax, fee, close_qty, close_amt and open_amt, counting DBNull
                // as 0.
                int num2 = 0;
                int num3 = 0;
                decimal num4 = 0M;
                int num5 = 0;
                int num6 = 0;
                int num7 = 0;
                int num8 = 0;
                int num9 = 0;
                int num10 = 0;
                // Every detail row of the same account and order is summed again on each call, so
                // totals are recomputed rather than incremented, and merging the same row twice
                // gives the same result.
                foreach (DataRow row2 in DrDetail.Table.Select("acno='" + DrDetail["acno"].ToString() + "' and order_no='" + DrDetail["order_no"].ToString() + "'", "order_no DESC"))
                {
                    num2 += (short) row2["trade_qty"];
                    if (DtSum.TableName == "Trade")
                    {
                        num4 += ((short) row2["trade_qty"]) * ((decimal) row2["price"]);
                    }
                    if (flag)
                    {
                        num3 += (short) row2["trade_qty2"];
                    }
                    // These amounts are only summed when the open/close check is on and the detail
                    // row comes from Global.TradeTable.
                    if (Global.IsCheckOpenCloseAmount && (DrDetail.Table == Global.TradeTable))
                    {
                        num5 += (row2["premium"] != DBNull.Value) ? Convert.ToInt32(row2["premium"]) : 0;
                        num6 += (row2["tax"] != DBNull.Value) ? Convert.ToInt32(row2["tax"]) : 0;
                        num7 += (row2["fee"] != DBNull.Value) ? Convert.ToInt32(row2["fee"]) : 0;
                        num8 += (row2["close_qty"] != DBNull.Value) ? Convert.ToInt32(row2["close_qty"]) : 0;
                        num9 += (row2["close_amt"] != DBNull.Value) ? Convert.ToInt32(row2["close_amt"]) : 0;
                        num10 += (row2["open_amt"] != DBNull.Value) ? Convert.ToInt32(row2["open_amt"]) : 0;
                    }
                }
                // orig_qty and change_qty come from the current detail row alone, while trade_qty
                // is the total over all the order's rows.
                dr["orig_qty"] = DrDetail["orig_qty"];
                dr["change_qty"] = DrDetail["change_qty"];
                dr["trade_qty"] = num2;
                if (DtSum.TableName == "Trade")
                {
                    // The price is the quantity-weighted average. For example, fills of 2 at 100
                    // and 3 at 110 give (200 + 330) / 5 = 106.
                    dr["price"] = num4 / ((decimal) num2);
                }
                if (DtSum.TableName == "Orders")
                {
                    dr["trade_price"] = DrDetail["trade_price"];
                    dr["trade_price2"] = DrDetail["trade_price2"];
                    dr["proc_status"] = DrDetail["proc_status"];
                    dr["secondary_orderid"] = DrDetail["secondary_orderid"];
                    dr["order_no"] = DrDetail["order_no"];
                }
                if (flag)
                {
                    dr["orig_qty2"] = DrDetail["orig_qty2"];
                    dr["change_qty2"] = DrDetail["change_qty2"];
                    dr["trade_qty2"] = num3;
                }
                dr["status"] = DrDetail["status"];
                // Foreign rows copy the date and adjusted prices from the current detail row; the
                // stop and order adjustments exist only for Orders summaries.
                if (lib.ConvertSafe<bool>(DrDetail["is_foreign"]))
                {
                    dr["order_date"] = DrDetail["order_date"];
                    dr["adjust_lastprc"] = DrDetail["adjust_lastprc"];
                    if (dr.Table.TableName == "Orders")
                    {
                        dr["adjust_prc"] = DrDetail["adjust_prc"];
                        dr["adjust_stopprc"] = DrDetail["adjust_stopprc"];
                    }
                }
                // Order summaries take the premium and margin of the current row, while trade
                // summaries take the six sums built in the loop.
                if (Global.IsCheckOpenCloseAmount)
                {
                    if (DrDetail.Table == Global.OrderTable)
                    {
                        dr["order_premium"] = DrDetail["order_premium"];
                        dr["order_im"] = DrDetail["order_im"];
                    }
                    else if (DrDetail.Table == Global.TradeTable)
                    {
                        dr["premium"] = num5;
                        dr["tax"] = num6;
                        dr["fee"] = num7;
                        dr["close_qty"] = num8;
                        dr["close_amt"] = num9;
                        dr["open_amt"] = num10;
                    }
                }
            }
            else
            {
                // num11 to num13 total the batch's orig, change and trade quantities, and num14 to
                // num16 total their second-set counterparts. num17 is the traded value (qty*price
                // for Trade, total_trade_price for Orders) and num18 is total_trade_price2. str
                // holds a status outside the listed ones.
                int num11 = 0;
                int num12 = 0;
                int num13 = 0;
                int num14 = 0;
                int num15 = 0;
                int num16 = 0;
                decimal num17 = 0M;
                decimal num18 = 0M;
                string str = null;
                // The filter uses batch_no only, so it picks every detail row of the batch
                // whatever its account or order.
                foreach (DataRow row3 in DrDetail.Table.Select("batch_no=" + DrDetail["batch_no"].ToString(), "order_no DESC"))
                {
                    num11 += (short) row3["orig_qty"];
                    num12 += (short) row3["change_qty"];
                    num13 += (short) row3["trade_qty"];
                    if (DtSum.TableName == "Trade")
                    {
                        num17 += ((short) row3["trade_qty"]) * ((decimal) row3["price"]);
                    }
                    if (DtSum.TableName == "Orders")
                    {
                        num17 += (decimal) row3["total_trade_price"];
                    }
                    if (flag)
                    {
                        num14 += (short) row3["orig_qty2"];
                        num15 += (short) row3["change_qty2"];
                        num16 += (short) row3["trade_qty2"];
                        if (DtSum.TableName == "Orders")
                        {
                            num18 += (decimal) row3["total_trade_price2"];
                        }
                    }
                    // This tests each batch row's status. When it is not one of the listed normal
                    // states, that row's status is taken as the batch status. The last such row
                    // in the loop wins.
                    if(row3["status"].ToString() != "傳送中" 
                        && row3["status"].ToString() != "等待委託" 
                        && row3["status"].ToString() != "委託" 
                        && row3["status"].ToString() != "成交" 
                        && row3["status"].ToString() != "部份成交"
                        && row3["status"].ToString() != "減量"
                        && row3["status"].ToString() != "刪單")
                    {
                        str = row3["status"].ToString();
                    }
                }
                dr["orig_qty"] = num11;
                dr["change_qty"] = num12;
                dr["trade_qty"] = num13;
                if (DtSum.TableName == "Trade")
                {
                    // This is the same weighted average as the order branch, taken over the whole
                    // batch.
                    dr["price"] = num17 / ((decimal) num13);
                }
                if (DtSum.TableName == "Orders")
                {
                    // Orders set an average only when something traded, so with no fills
                    // trade_price keeps its earlier value. For example, total_trade_price 500 and
                    // 700 over 4 and 6 lots give 1200 / 10 = 120.
                    if (num13 > 0)
                    {
                        dr["trade_price"] = num17 / ((decimal) num13);
                    }
                    if (num16 > 0)
                    {
                        dr["trade_price2"] = num18 / ((decimal) num16);
                    }
                }
                if (flag)
                {
                    dr["orig_qty2"] = num14;
                    dr["change_qty2"] = num15;
                    dr["trade_qty2"] = num16;
                }
                // A status outside the listed ones replaces the summary status. When there is
                // none, Orders summaries get DBNull and Trade summaries keep the status they
                // already had.
                if (str != null)
                {
                    dr["status"] = str;
                }
                else if (dr.Table.TableName == "Orders")
                {
                    dr["status"] = DBNull.Value;
                }
                if (lib.ConvertSafe<bool>(DrDetail["is_foreign"]))
                {
                    dr["order_date"] = DrDetail["order_date"];
                    // For foreign rows, the current detail row's status overrides the status
                    // chosen just above.
                    dr["status"] = DrDetail["status"];
                    dr["adjust_lastprc"] = DrDetail["adjust_lastprc"];
                    if (dr.Table.TableName == "Orders")
                    {
                        dr["adjust_prc"] = DrDetail["adjust_prc"];
                        dr["adjust_stopprc"] = DrDetail["adjust_stopprc"];
                    }
                }
            }
            ThreadCallBack.UpdateDataRowDesc(dr);
            // Detached means the row came from NewRow above. Calling AcceptChanges after Add
            // leaves it Unchanged rather than Added.
            if (dr.RowState == DataRowState.Detached)
            {
                DtSum.Rows.Add(dr);
                dr.AcceptChanges();
            }
        }

        /// <summary>
        /// With an existing DsSum, its first table is emptied and reused, keeping its columns and
        /// key. Otherwise a new set is built with one table named after DtDetail, holding
        /// DtDetail's column names and types, plus IsPriceDiff for Trade. In both cases every
        /// detail row is then merged through UpdateRowData.
        /// </summary>
        public static void CreateDataSetSum(ref DataSet DsSum, DataTable DtDetail)
        {
            DataTable table;
            if (DsSum != null)
            {
                table = DsSum.Tables[0];
                table.Rows.Clear();
            }
            else
            {
                DsSum = new DataSet();
                table = new DataTable(DtDetail.TableName);
                DsSum.Tables.Add(table);
                // Key lookups are case-sensitive, so acno or order_no values that differ only in
                // letter case become separate summary rows.
                table.CaseSensitive = true;
                for (int j = 0; j < DtDetail.Columns.Count; j++)
                {
                    table.Columns.Add(DtDetail.Columns[j].ColumnName, DtDetail.Columns[j].DataType);
                }
                if (DtDetail.TableName == "Trade")
                {
                    table.Columns.Add("IsPriceDiff", typeof(bool));
                }
                // UpdateRowData's Rows.Find depends on this key. Blank acno and order_no keep
                // batch summaries apart from order summaries that share batch_no 0.
                table.PrimaryKey = new DataColumn[] { table.Columns["acno"], table.Columns["batch_no"], table.Columns["order_no"] };
            }
            foreach (DataRow row in DtDetail.Rows)
            {
                UpdateRowData(table, row);
            }
        }

        /// <summary>
        /// On the first load, the service result becomes Global.DsOIReportSum itself. On later
        /// calls a fresh set is loaded into ds, prepared, and its rows copied into the existing
        /// global first table, so that table object is kept and refilled. Sub type "外法" loads with
        /// trader key "LegalF"; other sub types use Global.Trader.Key.
        /// </summary>
        public static void CreateDataSetOIReportSum()
        {
            DataSet ds = null;
            DataTable table = null;
            object[] keys;
            DataRow[] rowArray;
            DataRow row2;
            DataRow row3;
            DataRow[] rowArray2;
            if (Global.Trader.SubType == "外法")
            {
                if (Global.DsOIReportSum == null)
                {
                    Global.DsOIReportSum = Global.wsRouting.InvokeServiceReturnDataSet(new string[] { "ServiceName", "ActionCode", "TraderKey" }, new string[] { "DataSetSum", Global.AppConfigMode, "LegalF" });
                    table = Global.DsOIReportSum.Tables["OIReport"];
                }
                else
                {
                    ds = Global.wsRouting.InvokeServiceReturnDataSet(new string[] { "ServiceName", "ActionCode", "TraderKey" }, new string[] { "DataSetSum", Global.AppConfigMode, "LegalF" });
                    table = ds.Tables["OIReport"];
                }
            }
            else if (Global.DsOIReportSum == null)
            {
                try
                {
                    Global.DsOIReportSum = Global.wsRouting.InvokeServiceReturnDataSet(new string[] { "ServiceName", "ActionCode", "TraderKey" }, new string[] { "DataSetSum", Global.AppConfigMode, Global.Trader.Key });
                    // supplement_mrg is added with default 0 when the service table lacks it.
                    // Existing rows are set to 0 in the loop because DefaultValue only applies to
                    // rows created afterwards.
                    if ((Global.DsOIReportSum.Tables.IndexOf("OIReport") > -1) && (Global.DsOIReportSum.Tables["OIReport"].Columns.IndexOf("supplement_mrg") < 0))
                    {
                        Global.DsOIReportSum.Tables["OIReport"].Columns.Add("supplement_mrg", typeof(double));
                        Global.DsOIReportSum.Tables["OIReport"].Columns["supplement_mrg"].DefaultValue = 0.0;
                        for (int i = 0; i < Global.DsOIReportSum.Tables["OIReport"].Rows.Count; i++)
                        {
                            Global.DsOIReportSum.Tables["OIReport"].Rows[i]["supplement_mrg"] = 0.0;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // A failed load is logged. If the global set is still null, the report is
                    // not built this time.
                    Logger.TraceLog("", exception);
                }
                if (Global.DsOIReportSum == null)
                {
                    return;
                }
                table = Global.DsOIReportSum.Tables["OIReport"];
            }
            else
            {
                ds = Global.wsRouting.InvokeServiceReturnDataSet(new string[] { "ServiceName", "ActionCode", "TraderKey" }, new string[] { "DataSetSum", Global.AppConfigMode, Global.Trader.Key });
                table = ds.Tables["OIReport"];
                if (table.Columns.IndexOf("supplement_mrg") < 0)
                {
                    table.Columns.Add("supplement_mrg", typeof(double));
                    table.Columns["supplement_mrg"].DefaultValue = 0.0;
                    for (int j = 0; j < table.Rows.Count; j++)
                    {
                        table.Rows[j]["supplement_mrg"] = 0.0;
                    }
                }
            }
            try
            {
                // Account and trader form the key used by the Find below; a failure to set it is
                // logged and the method carries on.
                table.PrimaryKey = new DataColumn[] { table.Columns["account"], table.Columns["trader"] };
            }
            catch (Exception exception2)
            {
                Logger.TraceLog("DtOIReportSum Insert 383", exception2);
            }
            keys = new object[2];
            foreach (DataRow row in Global.DsAccount.Tables["Account"].Rows)
            {
                // An account row qualifies when sales_id is not three characters long and either
                // sub_flag is "N" with sales_id "0000" or sub_flag is "Y" with any other sales_id.
                // For example, N/0000 and Y/1234 qualify, while N/1234 and Y/0000 do not.
                if ((row["sales_id"].ToString().Length != 3) && (((row["sub_flag"].ToString() == "N") && (row["sales_id"].ToString() == "0000")) || ((row["sub_flag"].ToString() == "Y") && (row["sales_id"].ToString() != "0000"))))
                {
                    keys[0] = row["account"];
                    keys[1] = row["sales_id"];
                    if (table.Rows.Find(keys) == null)
                    {
                        // A qualifying account missing from the report gets a TWD row with every
                        // decimal column set to 0 rather than DBNull.
                        DataRow row4 = table.NewRow();
                        row4["branch"] = row["branch"];
                        row4["account"] = row["account"];
                        row4["trader"] = row["sales_id"];
                        row4["currency"] = "TWD";
                        row4["base_currency"] = "TWD";
                        foreach (DataColumn column in table.Columns)
                        {
                            if (column.DataType == typeof(decimal))
                            {
                                row4[column] = 0;
                            }
                        }
                        table.Rows.Add(row4);
                    }
                }
            }
            // These columns are added to the table just loaded. On reloads the global table
            // already got them on the first call, and the row copy further down depends on both
            // tables having the same column positions.
            table.Columns.Add("AccountName", Type.GetType("System.String"));
            table.Columns.Add("prev_account_value", Type.GetType("System.Int64"));
            rowArray = null;
            foreach (DataRow row4 in table.Rows)
            {
                rowArray = Global.DsAccount.Tables[0].Select("Account='" + row4["account"].ToString() + "'");
                if (rowArray.Length != 0)
                {
                    // AccountName is the Display text up to its last '-', so "A1-Name-X" gives
                    // "A1-Name".
                    row4["AccountName"] = rowArray[0]["Display"].ToString().Substring(0, rowArray[0]["Display"].ToString().LastIndexOf("-"));
                }
                try
                {
                    // The previous value is cash_forward minus money_flow, for example 500000 -
                    // 20000 = 480000. Any conversion failure, such as DBNull, gives 0.
                    row4["prev_account_value"] = Convert.ToInt64(row4["cash_forward"]) - Convert.ToInt64(row4["money_flow"]);
                }
                catch
                {
                    row4["prev_account_value"] = 0;
                }
            }
            table.Columns.Add("Return", Type.GetType("System.Double"));
            table.Columns.Add("Contract", Type.GetType("System.Int32"));
            table.Columns.Add("Deposit", Type.GetType("System.Int32"));
            table.Columns.Add("tax", Type.GetType("System.Int32"));
            table.Columns.Add("fee", Type.GetType("System.Int32"));
            table.Columns.Add("open_gl", Type.GetType("System.Double"));
            table.Columns.Add("Profit", Type.GetType("System.Double"));
            table.Columns.Add("TheoyProfit", Type.GetType("System.Double"));
            table.Columns.Add("TodayProfit", Type.GetType("System.Double"));
            table.Columns.Add("reduce_im_amt", Type.GetType("System.Double"));
            // The total row uses account " 總 計" with a leading space and a blank trader. It goes
            // in at position 0, and the RowFilter further down selects it by the same string.
            row2 = table.NewRow();
            row2["account"] = " 總 計";
            row2["trader"] = "";

            try
            {
                table.Rows.InsertAt(row2, 0);
            }
            catch (Exception exception3)
            {
                Logger.TraceLog("DtOIReportSum Insert 459", exception3);
            }
            row3 = null;
            foreach (DataRow row15 in table.Rows)
            {
                // Contract and Deposit come from the account table matched on account and trader;
                // a row with no match gets 0 for both.
                row3 = Global.DsAccount.Tables[0].Rows.Find(new object[] { row15["account"].ToString(), row15["trader"].ToString() });
                if (row3 != null)
                {
                    row15["Contract"] = (row3["contract"] != DBNull.Value) ? Convert.ToInt32(row3["contract"]) : 0;
                    row15["Deposit"] = (row3["deposit"] != DBNull.Value) ? row3["deposit"] : 0;
                }
                else
                {
                    row15["Contract"] = 0;
                    row15["Deposit"] = 0;
                }
                // open_gl_yes takes float_margin, and Profit, TheoyProfit, tax and fee are reset
                // to 0 on every rebuild.
                row15["open_gl_yes"] = row15["float_margin"];
                row15["Profit"] = 0;
                row15["TheoyProfit"] = 0;
                row15["tax"] = 0;
                row15["fee"] = 0;
            }
            // ds is non-null only on a reload. Its rows are copied by column index into the
            // cleared global table, so the two tables must have the same column order.
            if (ds != null)
            {
                Global.DsOIReportSum.Tables[0].Clear();
                foreach (DataRow row16 in table.Rows)
                {
                    DataRow row5 = Global.DsOIReportSum.Tables[0].NewRow();
                    for (int m = 0; m < table.Columns.Count; m++)
                    {
                        row5[m] = row16[m];
                    }
                    Global.DsOIReportSum.Tables[0].Rows.Add(row5);
                }
            }
            // Every report row, the total row included, goes through OIReport.UpdateSum, and after
            // that the money flow is updated once.
            foreach (DataRow row6 in Global.DsOIReportSum.Tables[0].Rows)
            {
                OIReport.UpdateSum(row6["account"].ToString(), row6["trader"].ToString(), false, true);
            }
            OIReport.UpdateMoneyFlow();
            Global.DsOIReportSum.Tables[0].DefaultView.RowFilter = "account=' 總 計'";
            // The TWD row with the largest account_value sets the quantity limits; when there is
            // no TWD row, the limits are left unchanged.
            rowArray2 = Global.DsOIReportSum.Tables[0].Select("currency = 'TWD'", "account_value DESC");
            if (rowArray2.Length != 0)
            {
                UpdateQtyCheck(Convert.ToInt64(rowArray2[0]["account_value"]));
            }
        }

        /// <summary>
        /// Both limits are four times the number of whole cim amounts that fit in AccountValue,
        /// using the FIMTX row of Global.DtCommodityDistinct. For example, 1,000,000 with cim
        /// 46,000 gives 21 * 4 = 84, because integer division drops the remainder before the
        /// multiplication.
        /// </summary>
        public static void UpdateQtyCheck(long AccountValue)
        {
            DataRow row = Global.DtCommodityDistinct.Rows.Find("FIMTX");
            Global.QtyCheck_Fitx = (AccountValue / Convert.ToInt64(row["cim"])) * 4L;
            Global.QtyCheck_Total = (AccountValue / Convert.ToInt64(row["cim"])) * 4L;
        }
    }
}
