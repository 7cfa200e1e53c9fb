/*
 * Builds composite (spread) rows into commodity tables, loads stock symbol lists from the routing
 * service, and reconciles futures offset records against open-interest rows. CompositeCommodity
 * scans every distinct futures code (cp='F') in a DataSet and appends cp 'Y' rows to the same
 * table. CompositeOneCommodity builds at most one such row for a requested pair in
 * Global.DsCommodity. Both fill com_fee_kind through the shared CFKList cache, which they read and
 * add to. GetFitxOffsetLog accumulates the day's offset query results into Global.Ds
 * FitxOffsetLog, and ToOffsetLotsOld and ToOffsetLotsOld_New then read that table, so their
 * results depend on it having been filled first.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Net.Mail;


namespace BRIVATIX.Initial
{
    public partial class clsInitial
    {        
        /// <summary>
        /// Appends composite rows for every futures code in the set's first table, directly into
        /// that same table. FIMTX1, FIMTX2, FIMTX4 and FIMTX5 are paired with FIMTX and with the
        /// next series in their cycle. MXFFX gets nothing. Every other code gets all month pairs of
        /// its own rows, and FIMTX also gets one FIMTX-to-FIMTX4 pairing. Each row has strike_Price
        /// 0 and cp 'Y'. The UI message loop runs after each code.
        /// </summary>
        private void CompositeCommodity(DataSet commodity)
        {
            DataSet dsCommodity = Global.DsCommodity;
            DataView dv = commodity.Tables[0].DefaultView;
            // The filter is set on the table's shared DefaultView and stays set on it after this
            // method returns.
            dv.RowFilter = "cp='F'";
            // ToTable produces a separate table of distinct codes, so rows appended to
            // commodity.Tables[0] inside the loop never change what is iterated.
            DataTable dt = dv.ToTable(true, "commodity");            
            DataRow[] dr = null;
            DataRow[] dr2 = null;
            foreach (DataRow dr1 in dt.Rows)
            {                
                switch (dr1["commodity"].ToString())
                {
                    case "FIMTX1":
                    case "FIMTX2":
                    case "FIMTX4":
                    case "FIMTX5":
                        // All rows of this series, with no cp filter. Only dr[0], the first row by
                        // the Month sort, is used as the leg below; if no row matches, dr[0]
                        // throws.
                        dr = commodity.Tables[0].Select("commodity='" + dr1["commodity"].ToString() + "' ", "Month ASC");
                        // First pass: one composite per FIMTX futures row, each pairing this
                        // series' first month with that FIMTX month.
                        dr2 = commodity.Tables[0].Select("commodity='FIMTX' and cp='F' ", "Month ASC");                        
                        for (int i = 0; i < dr2.Length; i++)
                        {
                            DataRow myrow = commodity.Tables[0].NewRow();
                            // For example, "FIMTX1" becomes "FIMTX1→MTX".
                            myrow["commodity"] = dr[0]["commodity"] + "→MTX";
                            // Month and commodx are each built from the two legs through
                            // lib.CompositeCommodity, with this leg first. Month is passed 4 as
                            // the third argument and commodx is passed 5.
                            myrow["Month"] = lib.CompositeCommodity(dr[0]["Month"].ToString(), dr2[i]["Month"].ToString(), 4);
                            myrow["strike_Price"] = 0;
                            // cp 'Y' keeps the new rows out of every later query that filters on
                            // cp='F'.
                            myrow["cp"] = 'Y';
                            // end_date comes from this series' leg, not from the FIMTX leg.
                            myrow["end_date"] = dr[0]["end_date"];
                            myrow["commodx"] = lib.CompositeCommodity(dr[0]["commodx"].ToString(), dr2[i]["commodx"].ToString(), 5);
                            // com_fee_kind is filled only when the table actually has that column.
                            if (commodity.Tables[0].Columns.Contains("com_fee_kind"))
                            {
                                string com_fee_kind = string.Empty;
                                // The cache is keyed by the second leg's commodity code. On a
                                // miss, the first row of that code supplies the value, and the
                                // value is cached. If no row exists, nothing is cached, the out
                                // parameter leaves the field null, and the next lookup queries
                                // again.
                                if (!CFKList.TryGetValue(dr2[i]["commodity"].ToString(), out com_fee_kind))
                                {
                                    DataRow[] _dr = commodity.Tables[0].Select($"commodity='{dr2[i]["commodity"]}' ", "Month ASC");
                                    if (_dr.Length>0)
                                    {
                                        com_fee_kind = _dr[0]["com_fee_kind"].ToString();
                                        // Add cannot hit a duplicate key here, because TryGetValue
                                        // has just reported the key missing.
                                        CFKList.Add(dr2[i]["commodity"].ToString(), com_fee_kind);
                                    }
                                }
                                myrow["com_fee_kind"] = com_fee_kind;
                            }
                            commodity.Tables[0].Rows.Add(myrow);
                        }
                        // Second pass: the series pair in the fixed cycle 1→2, 2→4, 4→5, 5→1. For
                        // example, FIMTX2's first month is paired with every FIMTX4 futures month.
                        switch (dr1["commodity"].ToString())
                        {
                            case "FIMTX1":
                                dr2 = commodity.Tables[0].Select("commodity='FIMTX2' and cp='F' ", "Month ASC");
                                break;
                            case "FIMTX2":
                                dr2 = commodity.Tables[0].Select("commodity='FIMTX4' and cp='F' ", "Month ASC");
                                break;
                            case "FIMTX4":
                                dr2 = commodity.Tables[0].Select("commodity='FIMTX5' and cp='F' ", "Month ASC");
                                break;
                            case "FIMTX5":
                                dr2 = commodity.Tables[0].Select("commodity='FIMTX1' and cp='F' ", "Month ASC");
                                break;
                        }
                        for (int i = 0; i < dr2.Length; i++)
                        {
                            DataRow myrow = commodity.Tables[0].NewRow();
                            // The second leg's code loses its "FIMTX" prefix. For example,
                            // "FIMTX2" plus "FIMTX4" gives "FIMTX2→MTX4".
                            myrow["commodity"] = dr[0]["commodity"] + dr2[i]["commodity"].ToString().Replace("FIMTX", "→MTX");
                            myrow["Month"] = lib.CompositeCommodity(dr[0]["Month"].ToString(), dr2[i]["Month"].ToString(), 4);
                            myrow["strike_Price"] = 0;
                            myrow["cp"] = 'Y';
                            myrow["end_date"] = dr[0]["end_date"];
                            myrow["commodx"] = lib.CompositeCommodity(dr[0]["commodx"].ToString(), dr2[i]["commodx"].ToString(), 5);
                            if (commodity.Tables[0].Columns.Contains("com_fee_kind"))
                            {
                                string com_fee_kind = string.Empty;
                                if (!CFKList.TryGetValue(dr2[i]["commodity"].ToString(), out com_fee_kind))
                                {
                                    DataRow[] _dr = commodity.Tables[0].Select($"commodity='{dr2[i]["commodity"]}' ", "Month ASC");
                                    if (_dr.Length > 0)
                                    {
                                        com_fee_kind = _dr[0]["com_fee_kind"].ToString();
                                        CFKList.Add(dr2[i]["commodity"].ToString(), com_fee_kind);
                                    }
                                }
                                myrow["com_fee_kind"] = com_fee_kind;
                            }
                            commodity.Tables[0].Rows.Add(myrow);
                        }
                        break;
                    // MXFFX futures produce no composite rows.
                    case "MXFFX":
                        break;
                    default:
                        // Every row of this code, whatever its cp, ordered by Month. The array is
                        // taken before any row is added, so rows appended in the loop are not
                        // paired again.
                        dr2 = commodity.Tables[0].Select("commodity='" + dr1["commodity"] + "'", "Month ASC");
                        // Every pair i<j becomes one row, with the earlier-sorted month as the
                        // first leg. Three months give three rows: (0,1), (0,2) and (1,2). In
                        // general n rows give n(n-1)/2 composites.
                        for (int i = 0; i < dr2.Length; i++)
                        {
                            for (int j = i + 1; j < dr2.Length; j++)
                            {
                                DataRow myrow = commodity.Tables[0].NewRow();
                                myrow["commodity"] = dr2[i]["commodity"];
                                myrow["Month"] = lib.CompositeCommodity(dr2[i]["Month"].ToString(), dr2[j]["Month"].ToString(), 4);
                                myrow["strike_Price"] = 0;
                                myrow["cp"] = 'Y';
                                myrow["end_date"] = dr2[i]["end_date"];
                                // Unlike the FIMTX-series cases, commodx here uses the
                                // two-argument form of lib.CompositeCommodity.
                                myrow["commodx"] = lib.CompositeCommodity(dr2[i]["commodx"].ToString(), dr2[j]["commodx"].ToString());
                                if (commodity.Tables[0].Columns.Contains("com_fee_kind"))
                                {
                                    string com_fee_kind = string.Empty;
                                    // Here the cache is keyed by this code itself, because both
                                    // legs share it.
                                    if (!CFKList.TryGetValue(dr2[i]["commodity"].ToString(), out com_fee_kind))
                                    {
                                        DataRow[] _dr = commodity.Tables[0].Select($"commodity='{dr2[i]["commodity"]}' ", "Month ASC");
                                        if (_dr.Length > 0)
                                        {
                                            com_fee_kind = _dr[0]["com_fee_kind"].ToString();
                                            CFKList.Add(dr2[i]["commodity"].ToString(), com_fee_kind);
                                        }
                                    }
                                    myrow["com_fee_kind"] = com_fee_kind;
                                }
                                commodity.Tables[0].Rows.Add(myrow);
                            }
                        }
                        // FIMTX also gets one composite against FIMTX4. The pairing uses FIMTX4's
                        // first futures month and the FIMTX row having that same month.
                        if (dr1["commodity"].ToString() == "FIMTX")
                        {
                            dr = commodity.Tables[0].Select("commodity='FIMTX4'  and cp='F' ", "Month ASC");
                            // Without any FIMTX4 futures row, no FIMTX-to-FIMTX4 row is built.
                            if (dr.Length != 0)
                            {
                                for (int i = 0; i < dr2.Length; i++)
                                {
                                    if (dr[0]["Month"].ToString() == dr2[i]["Month"].ToString())
                                    {
                                        DataRow myrow = commodity.Tables[0].NewRow();
                                        // For example, "FIMTX" plus "FIMTX4" gives "FIMTX→MTX4",
                                        // with FIMTX as the first leg.
                                        myrow["commodity"] = dr2[i]["commodity"].ToString() + dr[0]["commodity"].ToString().Replace("FIMTX", "→MTX");
                                        myrow["Month"] = lib.CompositeCommodity(dr2[i]["Month"].ToString(), dr[0]["Month"].ToString(), 4);
                                        myrow["strike_Price"] = 0;
                                        myrow["cp"] = 'Y';
                                        // This row takes end_date from the FIMTX4 leg.
                                        myrow["end_date"] = dr[0]["end_date"];
                                        myrow["commodx"] = lib.CompositeCommodity(dr2[i]["commodx"].ToString(), dr[0]["commodx"].ToString(), 5);
                                        if (commodity.Tables[0].Columns.Contains("com_fee_kind"))
                                        {
                                            string com_fee_kind = string.Empty;
                                            if (!CFKList.TryGetValue(dr2[i]["commodity"].ToString(), out com_fee_kind))
                                            {
                                                DataRow[] _dr = commodity.Tables[0].Select($"commodity='{dr2[i]["commodity"]}' ", "Month ASC");
                                                if (_dr.Length > 0)
                                                {
                                                    com_fee_kind = _dr[0]["com_fee_kind"].ToString();
                                                    CFKList.Add(dr2[i]["commodity"].ToString(), com_fee_kind);
                                                }
                                            }
                                            myrow["com_fee_kind"] = com_fee_kind;
                                        }
                                        commodity.Tables[0].Rows.Add(myrow);
                                        // Stops at the first month match, so at most one such row
                                        // is added.
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                }
                // Lets queued UI messages be processed between codes. Event handlers can therefore
                // run while the table is only partly extended.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Adds at most one composite row to Global.DsCommodity, built from commodity in month m
        /// and commodity2 in month m2. The cases mirror CompositeCommodity's naming and legs, but
        /// are limited to the given months. Any pair not covered by a case adds nothing.
        /// </summary>
        public void CompositeOneCommodity(string commodity, string m, string commodity2, string m2)
        {
            DataSet dsCommodity = Global.DsCommodity;
            DataRow[] dr = null;
            DataRow[] dr2 = null;
            switch (commodity)
            {
                case "FIMTX1":
                case "FIMTX2":
                case "FIMTX4":
                case "FIMTX5":
                    // Matches on month only, not on cp. dr[0] is used below without a length
                    // check, so a missing first leg throws once a second leg is found.
                    dr = dsCommodity.Tables[0].Select("commodity='" + commodity + "' and Month='" + m + "'", "Month ASC");
                    switch (commodity2)
                    {
                        // Pairing with FIMTX builds the "X→MTX" row, but only when a FIMTX futures
                        // row exists for m2.
                        case "FIMTX":
                            dr2 = dsCommodity.Tables[0].Select("commodity='FIMTX' and Month='" + m2 + "' and cp='F' ", "Month ASC");
                            if (dr2.Length != 0)
                            {   
                                DataRow myrow = dsCommodity.Tables[0].NewRow();
                                myrow["commodity"] = dr[0]["commodity"] + "→MTX";
                                myrow["Month"] = lib.CompositeCommodity(dr[0]["Month"].ToString(), dr2[0]["Month"].ToString(), 4);
                                myrow["strike_Price"] = 0;
                                myrow["cp"] = 'Y';
                                myrow["end_date"] = dr[0]["end_date"];
                                myrow["commodx"] = lib.CompositeCommodity(dr[0]["commodx"].ToString(), dr2[0]["commodx"].ToString(), 5);
                                if (dsCommodity.Tables[0].Columns.Contains("com_fee_kind"))
                                {   
                                    string com_fee_kind = string.Empty;
                                    if (!CFKList.TryGetValue(dr2[0]["commodity"].ToString(), out com_fee_kind))
                                    {
                                        DataRow[] _dr = dsCommodity.Tables[0].Select($"commodity='{dr2[0]["commodity"]}' ", "Month ASC");
                                        if (_dr.Length > 0)
                                        {
                                            com_fee_kind = _dr[0]["com_fee_kind"].ToString();
                                            CFKList.Add(dr2[0]["commodity"].ToString(), com_fee_kind);
                                        }
                                    }
                                    myrow["com_fee_kind"] = com_fee_kind;
                                }
                                dsCommodity.Tables[0].Rows.Add(myrow);
                            }
                            break;
                        case "FIMTX1":
                        case "FIMTX2":
                        case "FIMTX4":
                        case "FIMTX5":
                            // Any of the four series is accepted as the second leg here, not only
                            // the next one in the bulk builder's cycle. For example, "FIMTX1" with
                            // "FIMTX5" gives "FIMTX1→MTX5".
                            dr2 = dsCommodity.Tables[0].Select($"commodity='{commodity2}' and Month='{m2}' and cp='F' ", "Month ASC");
                            if (dr2.Length != 0)
                            {
                                DataRow myrow = dsCommodity.Tables[0].NewRow();
                                myrow["commodity"] = dr[0]["commodity"] + dr2[0]["commodity"].ToString().Replace("FIMTX", "→MTX");
                                myrow["Month"] = lib.CompositeCommodity(dr[0]["Month"].ToString(), dr2[0]["Month"].ToString(), 4);
                                myrow["strike_Price"] = 0;
                                myrow["cp"] = 'Y';
                                myrow["end_date"] = dr[0]["end_date"];
                                myrow["commodx"] = lib.CompositeCommodity(dr[0]["commodx"].ToString(), dr2[0]["commodx"].ToString(), 5);
                                if (dsCommodity.Tables[0].Columns.Contains("com_fee_kind"))
                                {
                                    string com_fee_kind = string.Empty;
                                    if (!CFKList.TryGetValue(dr2[0]["commodity"].ToString(), out com_fee_kind))
                                    {
                                        DataRow[] _dr = dsCommodity.Tables[0].Select($"commodity='{dr2[0]["commodity"]}' ", "Month ASC");
                                        if (_dr.Length > 0)
                                        {
                                            com_fee_kind = _dr[0]["com_fee_kind"].ToString();
                                            CFKList.Add(dr2[0]["commodity"].ToString(), com_fee_kind);
                                        }
                                    }
                                    myrow["com_fee_kind"] = com_fee_kind;
                                }
                                dsCommodity.Tables[0].Rows.Add(myrow);
                            }
                            break;
                    }
                    break;
                // MXFFX produces no composite.
                case "MXFFX":
                    break;
                default:
                    // Same-code spread: both months are fetched in one query. Leg order then
                    // follows the Month sort, not the order of the m and m2 arguments.
                    if (commodity == commodity2)
                    {
                        dr2 = dsCommodity.Tables[0].Select("commodity='" + commodity + "' and (Month='" + m + "' or Month='" + m2 + "')", "Month ASC");
                        // Exactly two rows are required. If m equals m2, or a month matches more
                        // than one row, the count differs and nothing is added.
                        if (dr2.Length == 2)
                        {
                            DataRow myrow = dsCommodity.Tables[0].NewRow();
                            myrow["commodity"] = dr2[0]["commodity"];
                            myrow["Month"] = lib.CompositeCommodity(dr2[0]["Month"].ToString(), dr2[1]["Month"].ToString(), 4);
                            myrow["strike_Price"] = 0;
                            myrow["cp"] = 'Y';
                            myrow["end_date"] = dr2[0]["end_date"];
                            myrow["commodx"] = lib.CompositeCommodity(dr2[0]["commodx"].ToString(), dr2[1]["commodx"].ToString());
                            if (dsCommodity.Tables[0].Columns.Contains("com_fee_kind"))
                            {
                                string com_fee_kind = string.Empty;
                                if (!CFKList.TryGetValue(dr2[0]["commodity"].ToString(), out com_fee_kind))
                                {
                                    DataRow[] _dr = dsCommodity.Tables[0].Select($"commodity='{dr2[0]["commodity"]}' ", "Month ASC");
                                    if (_dr.Length > 0)
                                    {
                                        com_fee_kind = _dr[0]["com_fee_kind"].ToString();
                                        CFKList.Add(dr2[0]["commodity"].ToString(), com_fee_kind);
                                    }
                                }
                                myrow["com_fee_kind"] = com_fee_kind;
                            }
                            dsCommodity.Tables[0].Rows.Add(myrow);
                        }
                    }
                    else if (commodity == "FIMTX" && commodity2 == "FIMTX4")
                    {
                        // dr2[0] is used below after checking only dr, so a missing FIMTX row for
                        // m throws once the FIMTX4 row exists.
                        dr2 = dsCommodity.Tables[0].Select("commodity='" + commodity + "' and Month='" + m + "' and cp='F'", "Month ASC");
                        dr = dsCommodity.Tables[0].Select("commodity='FIMTX4' and Month='" + m2 + "' and cp='F'", "Month ASC");
                        if (dr.Length != 0)
                        {
                            DataRow myrow = dsCommodity.Tables[0].NewRow();
                            myrow["commodity"] = dr2[0]["commodity"].ToString() + dr[0]["commodity"].ToString().Replace("FIMTX", "→MTX");
                            myrow["Month"] = lib.CompositeCommodity(dr2[0]["Month"].ToString(), dr[0]["Month"].ToString(), 4);
                            myrow["strike_Price"] = 0;
                            myrow["cp"] = 'Y';
                            myrow["end_date"] = dr[0]["end_date"];
                            myrow["commodx"] = lib.CompositeCommodity(dr2[0]["commodx"].ToString(), dr[0]["commodx"].ToString(), 5);
                            if (dsCommodity.Tables[0].Columns.Contains("com_fee_kind"))
                            {
                                string com_fee_kind = string.Empty;
                                if (!CFKList.TryGetValue(dr2[0]["commodity"].ToString(), out com_fee_kind))
                                {
                                    DataRow[] _dr = dsCommodity.Tables[0].Select($"commodity='{dr2[0]["commodity"]}' ", "Month ASC");
                                    if (_dr.Length > 0)
                                    {
                                        com_fee_kind = _dr[0]["com_fee_kind"].ToString();
                                        CFKList.Add(dr2[0]["commodity"].ToString(), com_fee_kind);
                                    }
                                }
                                myrow["com_fee_kind"] = com_fee_kind;
                            }
                            dsCommodity.Tables[0].Rows.Add(myrow);
                        }
                    }
                    break;
            }
            // Lets queued UI messages be processed after the row is added.
            Application.DoEvents();
        }

        /// <summary>
        /// Makes three sequential routing-service calls, each with ServiceName "Initial", a
        /// different ActionCode and empty trader, branch and account values. The results are stored
        /// in Global.DsStockTse, Global.DsStockOtc and Global.DsStock. Only the symbol set is then
        /// pushed row by row to ThreadCallBack.QuoteNewRow.
        /// </summary>
        private void GetStockSymbol()
        {    
            Global.DsStockTse = Global.wsRouting.InvokeServiceReturnDataSet(
                    new string[]
                        {
                            "ServiceName",
                            "ActionCode",
                            "TraderKey",
                            "Branch",
                            "Account"
                        },
                    new string[]
                        {
                            "Initial",
                            "Brivatix_Stock_Tse",
                            "",
                            "",
                            ""
                        }
                    );

            // Same request shape as the call above, differing only in the ActionCode.
            Global.DsStockOtc = Global.wsRouting.InvokeServiceReturnDataSet(
                    new string[]
                        {
                            "ServiceName",
                            "ActionCode",
                            "TraderKey",
                            "Branch",
                            "Account"
                        },
                    new string[]
                        {
                            "Initial",
                            "Brivatix_Stock_Otc",
                            "",
                            "",
                            ""
                        }
                    );

            // This result is the only one walked here. Its table name must match the ActionCode
            // used in the loop below.
            Global.DsStock = Global.wsRouting.InvokeServiceReturnDataSet(
                new string[]
                {
                    "ServiceName",
                    "ActionCode",
                    "TraderKey",
                    "Branch",
                    "Account"
                },
                new string[]
                {
                    "Initial",
                    "Brivatix_Stock_Symbol",
                    "",
                    "",
                    ""
                }
                );
            
            // Throws if the response has no "Brivatix_Stock_Symbol" table.
            foreach (DataRow dr in Global.DsStock.Tables["Brivatix_Stock_Symbol"].Rows)
            {
                // One QuoteNewRow call per symbol row, passing ID, Name and industry as strings.
                ThreadCallBack.QuoteNewRow(dr["ID"].ToString(), dr["Name"].ToString(), dr["industry"].ToString());
            }            
        }

        /// <summary>
        /// Loads the day's offset results into Global.Ds. The raw table is merged into FitxOffset,
        /// and each row is accumulated into FitxOffsetLog by primary key. Any exception is logged
        /// to Global.swLog and stops the rest of the work, including AcceptChanges.
        /// </summary>
        public void GetFitxOffsetLog()
        {
            try
            {
                // Nothing is queried unless at least one account is loaded.
                if (Global.DsAccount.Tables[0].Rows.Count > 0)
                {                    
                    // Both queries write into the same new DataSet. The loop below reads its first
                    // table.
                    DataSet eq_table_offset = new DataSet();
                    Global.edsQuery.mm查凌群後台_當日平倉損益查詢(eq_table_offset);
                    Global.edsQuery.mm查凌群後台_大小台互抵可平倉部位查詢(eq_table_offset, 3);

                    // If the queries returned no tables, the method leaves before merging and
                    // before AcceptChanges.
                    if (eq_table_offset.Tables.Count == 0)
                    {
                        return;
                    }
                    // The merge happens before the trade_date shift below, so FitxOffset keeps the
                    // dates exactly as returned.
                    Global.Ds.Tables["FitxOffset"].Merge(eq_table_offset.Tables["eq_table_offset"]);

                    DataRow pDR1;                   
                    // Always true at this point, because the empty case has already returned.
                    if (eq_table_offset.Tables.Count > 0)
                    {
                        pDR1 = null;
                        for (int i = 0; i < eq_table_offset.Tables[0].Rows.Count; i++)
                        {
                            // Only FITX rows whose order_no does not start with '#' are dated one
                            // day earlier. An empty order_no makes Substring throw, which ends the
                            // whole loop through the catch.
                            if (eq_table_offset.Tables[0].Rows[i]["order_no"].ToString().Substring(0, 1) != "#" && eq_table_offset.Tables[0].Rows[i]["commodity"].ToString().Trim() == "FITX")
                            {
                                DateTime td = Convert.ToDateTime(eq_table_offset.Tables[0].Rows[i]["trade_date"].ToString());
                                eq_table_offset.Tables[0].Rows[i]["trade_date"] = td.AddDays(-1);
                            }                            
                            // The key values must match the column order of FitxOffsetLog's
                            // primary key, because Rows.Find needs a primary key on that table.
                            // sales_id is always "0000", and price is compared as a double.
                            object[] objValue = new object[6];
                            objValue[0] = eq_table_offset.Tables[0].Rows[i]["account"].ToString();
                            objValue[1] = "0000";
                            // The first character of order_no is dropped whether or not it is '#'.
                            // For example, "#A123" becomes "A123".
                            objValue[2] = eq_table_offset.Tables[0].Rows[i]["order_no"].ToString().Substring(1);
                            objValue[3] = eq_table_offset.Tables[0].Rows[i]["offset_no"].ToString();
                            objValue[4] = eq_table_offset.Tables[0].Rows[i]["trans_no"].ToString();
                            objValue[5] = lib.ConvertSafe<double>(eq_table_offset.Tables[0].Rows[i]["price"]);                            
                            pDR1 = Global.Ds.Tables["FitxOffsetLog"].Rows.Find(objValue);
                            // A repeated key is summed into the existing row. For example,
                            // offset_gl 1500 plus 500 gives 2000, and c_position 1 plus 2 gives 3.
                            if (pDR1 != null)
                            {
                                pDR1["offset_gl"] = lib.ConvertSafe<decimal>(pDR1["offset_gl"]) + lib.ConvertSafe<decimal>(eq_table_offset.Tables[0].Rows[i]["offset_gl"]);
                                pDR1["c_position"] = lib.ConvertSafe<int>(pDR1["c_position"]) + lib.ConvertSafe<int>(eq_table_offset.Tables[0].Rows[i]["c_position"]);
                            }
                            else
                            {
                                DataRow pDR = Global.Ds.Tables["FitxOffsetLog"].NewRow();
                                pDR["account"] = eq_table_offset.Tables[0].Rows[i]["account"].ToString();
                                pDR["sales_id"] = "0000";
                                pDR["offset_no"] = eq_table_offset.Tables[0].Rows[i]["offset_no"].ToString();
                                // offset_gl is written as text and relies on the column's own type
                                // conversion.
                                pDR["offset_gl"] = eq_table_offset.Tables[0].Rows[i]["offset_gl"].ToString();
                                pDR["order_no"] = eq_table_offset.Tables[0].Rows[i]["order_no"].ToString().Substring(1);
                                pDR["c_position"] = lib.ConvertSafe<int>(eq_table_offset.Tables[0].Rows[i]["c_position"]);
                                pDR["trans_no"] = eq_table_offset.Tables[0].Rows[i]["trans_no"].ToString();
                                pDR["price"] = lib.ConvertSafe<double>(eq_table_offset.Tables[0].Rows[i]["price"]);
                                // The possibly shifted date is written back as text.
                                // ToOffsetLotsOld and ToOffsetLotsOld_New later filter on this
                                // field.
                                pDR["trade_date"] = eq_table_offset.Tables[0].Rows[i]["trade_date"].ToString();                                           
                                pDR["commodity"] = eq_table_offset.Tables[0].Rows[i]["commodity"].ToString();
                                pDR["bs"] = eq_table_offset.Tables[0].Rows[i]["bs"].ToString();
                                pDR["month"] = eq_table_offset.Tables[0].Rows[i]["month"].ToString();
                                // Starts unused. ToOffsetLotsOld and ToOffsetLotsOld_New set it to
                                // true when a matching OIReport row is found.
                                pDR["IsUsed"] = false;
                                Global.Ds.Tables["FitxOffsetLog"].Rows.Add(pDR);
                            }
                        }
                    }                    
                    // Marks all log rows as unchanged. An exception earlier in the method skips
                    // this step.
                    Global.Ds.Tables["FitxOffsetLog"].AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("GetFitxOffsetLog() Exception:" + ex.ToString());
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Applies offsets from earlier trade dates to the old lots in Global.OIReport. It then
        /// recalculates every FITX, FIMTX and FITM row through OIReport, creating form BRIVATIX7311
        /// first if needed.
        /// </summary>
        private void ToOffsetLotsOld()
        {
            try
            {
                double tickValue;
                DataRow[] dr=null;
                // The filter compares trade_date with DateTime.Today's text, so the match depends
                // on the culture's date format. Rows dated today at midnight are excluded.
                dr = Global.Ds.Tables["FitxOffsetLog"].Select(" trade_date <> '" + DateTime.Today + "'");                
                for (int i = 0; i < dr.Length; i++)
                {
                    // Per-point value by contract: FITX 200, FIMTX 50, any other code 10.
                    tickValue = dr[i]["commodity"].ToString().Trim() == "FITX" ? 200 : (dr[i]["commodity"].ToString().Trim() == "FIMTX" ? 50 : 10);
                    // The key is account, sales_id, the encoded futures contract and side. It must
                    // follow OIReport's primary key column order for Rows.Find.
                    object[] OIReportPK = new object[4];
                    OIReportPK[0] = dr[i]["account"];
                    OIReportPK[1] = dr[i]["sales_id"];
                    OIReportPK[2] = lib.MonthEncode(dr[i]["commodity"].ToString().Trim(), dr[i]["month"].ToString(), "", 'F');
                    OIReportPK[3] = dr[i]["bs"].ToString();

                    DataRow pDR = Global.OIReport.Rows.Find(OIReportPK);
                    if (pDR != null)
                    {                        
                        // The log row is marked used as soon as a match is found, even when no old
                        // lots remain to offset.
                        dr[i]["IsUsed"] = true;
                        // The quantity offset is the smaller of the remaining old lots (|LotsOld|
                        // − close_qty_Old) and the log's c_position. For example, LotsOld −5,
                        // close_qty_Old 1 and c_position 3 give a remainder of 4 and offsetQty 3.
                        // close_qty_Old then becomes 4.
                        if (Math.Abs((int)pDR["LotsOld"]) - (int)pDR["close_qty_Old"] > 0)
                        {
                            // These unboxing casts require c_position to be stored as Int16 and
                            // the OIReport quantity columns as Int32. Any other type throws
                            // InvalidCastException, which the outer catch logs.
                            int offsetQty = (Math.Abs((int)pDR["LotsOld"]) - (int)pDR["close_qty_Old"]) > (Int16)dr[i]["c_position"] ? (Int16)dr[i]["c_position"] :
                                                                                                                                            (Math.Abs((int)pDR["LotsOld"]) - (int)pDR["close_qty_Old"]);
                            pDR["close_qty_Old"] = (int)pDR["close_qty_Old"] + offsetQty;
                            // Lots is reduced by offsetQty whatever the sign of LotsOld.
                            pDR["Lots"] = (int)pDR["Lots"] - offsetQty;
                            // The closed amount is positive for a sell against long old lots, or a
                            // buy against short ones, and negative otherwise. For example,
                            // tickValue 200, AVGPriceOld 8500 and close_qty_Old 4 give 6,800,000.
                            if ((pDR["BS"].ToString() == "S" && (int)pDR["LotsOld"] > 0) ||
                                (pDR["BS"].ToString() == "B" && (int)pDR["LotsOld"] < 0)
                               )
                            {
                                pDR["close_amt_Old"] = tickValue * (double)pDR["AVGPriceOld"] * (int)pDR["close_qty_Old"];
                            }
                            else
                            {
                                pDR["close_amt_Old"] = -tickValue * (double)pDR["AVGPriceOld"] * (int)pDR["close_qty_Old"];
                            }
                            // The open amount covers only the lots still unclosed. For example,
                            // 200 × 8500 × (5 − 4) gives 1,700,000. It is zero once everything is
                            // closed.
                            if (Math.Abs((int)pDR["LotsOld"]) > (int)pDR["close_qty_Old"])
                            {
                                pDR["open_amt_Old"] = tickValue * (double)pDR["AVGPriceOld"] * (Math.Abs((int)pDR["LotsOld"]) - (int)pDR["close_qty_Old"]);                                
                            }
                            else
                            {
                                pDR["open_amt_Old"] = 0;
                            }
                        }
                        // Runs for every matched row, including rows where nothing was offset.
                        // This step needs close_amt_Old to hold a double.
                        pDR["euro_float_margin"] = (double)pDR["close_amt_Old"];
                    }
                }

                // Every OIReport row is recalculated, not only those touched above.
                foreach (DataRow dr1 in Global.OIReport.Rows)
                {
                    try
                    {
                        // The BRIVATIX7311 form is created once, owned by the main form, before any
                        // OIReport row is recalculated. Errors for a single row are logged and the
                        // loop moves on.
                        if (Global.frmMain.Frm7311 == null)
                        {
                            Global.frmMain.Frm7311 = new BRIVATIX7311();
                            Global.frmMain.Frm7311.Owner = Global.frmMain;
                        }
                        if (dr1["Com"].ToString() == "FITX" || dr1["Com"].ToString() == "FIMTX" || dr1["Com"].ToString() == "FITM")
                        {
                            // The margin check runs before UpdateRow for the same account and
                            // trader.
                            OIReport.checkMarginComp(dr1["Account"].ToString(), dr1["Trader"].ToString());
                            OIReport.UpdateRow(dr1, true);
                        }
                    }
                    catch (Exception e)
                    {
                        // Only the stack trace is logged, not the exception message.
                        Global.swLog.WriteLine("initial 7311:" + e.StackTrace);
                        Global.swLog.WriteLine("");
                        Global.swLog.Flush();
                    }
                }
            }
            catch(Exception ex)
            {
                Global.swLog.WriteLine("ToOffsetLotsOld Exception:" + ex.ToString());
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }
        /// <summary>
        /// Applies earlier-session offsets by shrinking LotsOld and Lots directly toward zero. It
        /// also reduces the old open amount at the offset price and recomputes the average prices.
        /// It does not recalculate OIReport rows or accept changes.
        /// </summary>
        private void ToOffsetLotsOld_New()
        {
            try
            {
                double tickValue;
                DataRow[] dr = null;
                // Keeps log rows dated before 08:45 today or after 14:00 today, excluding rows
                // between them. The bounds are compared as culture-formatted text.
                dr = Global.Ds.Tables["FitxOffsetLog"].Select(" trade_date<'" + DateTime.Today.AddHours(8).AddMinutes(45) + "' or trade_date>'" + DateTime.Today.AddHours(14).AddMinutes(00) + "'");                
                for (int i = 0; i < dr.Length; i++)
                {
                    // The per-point values are the same as in ToOffsetLotsOld: FITX 200, FIMTX 50,
                    // any other code 10.
                    tickValue = dr[i]["commodity"].ToString().Trim() == "FITX" ? 200 : (dr[i]["commodity"].ToString().Trim() == "FIMTX" ? 50 : 10);
                    object[] OIReportPK = new object[4];
                    OIReportPK[0] = dr[i]["account"];
                    OIReportPK[1] = dr[i]["sales_id"];
                    OIReportPK[2] = lib.MonthEncode(dr[i]["commodity"].ToString().Trim(), dr[i]["month"].ToString(), "", 'F');
                    OIReportPK[3] = dr[i]["bs"].ToString();
                    
                    DataRow pDR = Global.OIReport.Rows.Find(OIReportPK);
                    if (pDR != null )
                    {                        
                        // As in ToOffsetLotsOld, the log row is marked used whenever a key
                        // matches.
                        dr[i]["IsUsed"] = true;
                        if (Math.Abs((int)pDR["LotsOld"]) - (int)pDR["close_qty_Old"] > 0)
                        {
                            // The offset quantity is the smaller of the remaining old lots and
                            // c_position, computed the same way as in ToOffsetLotsOld.
                            int offsetQty = (Math.Abs((int)pDR["LotsOld"]) - (int)pDR["close_qty_Old"]) > (Int16)dr[i]["c_position"] ? (Int16)dr[i]["c_position"] :
                                                                                                                                            (Math.Abs((int)pDR["LotsOld"]) - (int)pDR["close_qty_Old"]);
                            // Both counts move toward zero by offsetQty with LotsOld's sign. For
                            // example, LotsOld −5 and offsetQty 3 give Sign −1, so LotsOld becomes
                            // −2 and Lots rises by 3. The check below reads the updated LotsOld.
                            pDR["Lots"] = (int)pDR["Lots"] - Math.Sign((int)pDR["LotsOld"]) * offsetQty;
                            pDR["LotsOld"] = (int)pDR["LotsOld"] - Math.Sign((int)pDR["LotsOld"]) * offsetQty;
                            if (Math.Abs((int)pDR["LotsOld"]) > (int)pDR["close_qty_Old"])
                            {
                                // The open amount is reduced at the log's own price. For example,
                                // 5,100,000 − 200 × 8500 × 1 gives 3,400,000. This requires the
                                // log's price column to hold a double.
                                pDR["open_amt_Old"] = (double)pDR["open_amt_Old"] - tickValue * (double)dr[i]["price"] * offsetQty;

                                // Average price is derived back from the remaining open amount.
                                // Example: open_amt_Old 3,400,000, tickValue 200, LotsOld 2 gives
                                // 8500. The size of LotsOld is used, so a short position also
                                // yields a positive value. AVGPrice2 and AVGPrice are overwritten too.
                                pDR["AVGPriceOld"] = pDR["AVGPrice2"] = pDR["AVGPrice"] = (double)pDR["open_amt_Old"] / tickValue / Math.Abs((int)pDR["LotsOld"]);
                            }
                            else
                            {
                                // When |LotsOld| no longer exceeds close_qty_Old, the open amount
                                // is cleared and the average prices are left unchanged.
                                pDR["open_amt_Old"] = 0;
                            }
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                // The log text is the same as ToOffsetLotsOld's, so entries from the two methods
                // cannot be told apart in the log.
                Global.swLog.WriteLine("ToOffsetLotsOld Exception:" + ex.ToString());
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }
    }



   
}
