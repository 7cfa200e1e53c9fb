/*
 * Builds the in-memory tables that the rest of the program shares through Global. The quote,
 * option quote, best-order and trade-without-order tables are created from scratch, each with
 * fixed columns and a primary key. The order and trade report tables are instead bound to the
 * Orders and Trade tables of the SQLite database through data adapters. CreateReportDataSet first
 * prunes and resets rows in the database, then either sets up adapters, schema, client-side
 * columns, keys, views and change handlers on first use, or just clears the existing tables on
 * later calls. CreateQuoteDataSet needs Global.Ds to exist beforehand, because it adds Quote to
 * it, and the report method adds Orders and Trade to that same DataSet.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using System.Text.RegularExpressions;
using C1.Win.C1FlexGrid;

namespace BRIVATIX.Initial
{
    public partial class clsInitial
    {
        /// <summary>
        /// Creates the quote-side tables. Only Quote goes into the shared Global.Ds; the option
        /// quote and best-order tables each get their own new DataSet, and Global.DsTS is replaced
        /// by an empty DataSet.
        /// </summary>
        private void CreateQuoteDataSet()
        {
            #region dsQuote

            DataTable dtQuote = new DataTable("Quote");
            // Tables.Add throws DuplicateNameException if Global.Ds already holds a table named
            // Quote, so this method can run only once against a given Global.Ds.
            Global.Ds.Tables.Add(dtQuote);
            dtQuote.Columns.Add("Symbol", System.Type.GetType("System.String"));
            dtQuote.Columns.Add("Name", System.Type.GetType("System.String"));
            dtQuote.Columns.Add("Display", System.Type.GetType("System.String"));
            dtQuote.Columns.Add("Group", System.Type.GetType("System.String"));
            dtQuote.Columns.Add("CumVolume", System.Type.GetType("System.Int32"));
            dtQuote.Columns.Add("ReferencePrice", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("TopmostPrice", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("TopmostPrice2", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("TopmostPrice3", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("ButtommostPrice", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("ButtommostPrice2", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("ButtommostPrice3", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("Time", System.Type.GetType("System.DateTime"));
            dtQuote.Columns.Add("PreviousPrice", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("PreviousVolume", System.Type.GetType("System.Int32"));
            dtQuote.Columns.Add("OpenInterest", System.Type.GetType("System.Int32"));

            dtQuote.Columns.Add("B_Price", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("Price", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("S_Price", System.Type.GetType("System.Double"));

            dtQuote.Columns.Add("BidPrice", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("AskPrice", System.Type.GetType("System.Double"));

            dtQuote.Columns.Add("OpenPrice", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("HighestPrice", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("LowestPrice", System.Type.GetType("System.Double"));

            dtQuote.Columns.Add("Volume", System.Type.GetType("System.Int32"));
            dtQuote.Columns.Add("BidSize", System.Type.GetType("System.Int32"));
            dtQuote.Columns.Add("AskSize", System.Type.GetType("System.Int32"));

            dtQuote.Columns.Add("Diff", System.Type.GetType("System.Double"));	

            dtQuote.Columns.Add("DiffPer", System.Type.GetType("System.Double"));
            dtQuote.Columns.Add("PriceUnit", System.Type.GetType("System.Double"));

            dtQuote.Columns.Add("B", System.Type.GetType("System.String"));
            dtQuote.Columns.Add("S", System.Type.GetType("System.String"));

            dtQuote.Columns.Add("ind", System.Type.GetType("System.String"));
            dtQuote.Columns.Add("AMPM", System.Type.GetType("System.Int32"));

            // Symbol is the key, so Rows.Find(symbol) locates a quote directly, and adding a
            // second row with the same Symbol throws ConstraintException.
            dtQuote.PrimaryKey = new DataColumn[] { dtQuote.Columns["Symbol"] };

            #endregion dsQuote

            #region dsOptionQuote

            // Each call replaces Global.DsOptionQuote with a new, empty DataSet; code still
            // holding the previous instance keeps seeing the old table.
            Global.DsOptionQuote = new DataSet();
            DataTable dtOptionQuote = new DataTable("OptionQuote");
            Global.DsOptionQuote.Tables.Add(dtOptionQuote);
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("Commodity", System.Type.GetType("System.String"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("Month", System.Type.GetType("System.String"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("StrikePrice", System.Type.GetType("System.Double"));

            // Columns are grouped by a C_ prefix for the call side and a P_ prefix for the put
            // side, so one row carries both sides of the same strike.
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_B", System.Type.GetType("System.String"));//Call(買權)
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_S", System.Type.GetType("System.String"));//Call(買權)

            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_CumVolume", System.Type.GetType("System.Int32"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_Volume", System.Type.GetType("System.Int32"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_ReferencePrice", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_TopmostPrice", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_ButtommostPrice", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_Buy_P1", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_Price", System.Type.GetType("System.Double"));//成交價
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_Sell_P1", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_BidSz", System.Type.GetType("System.Int32"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_BidPrice", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_AskPrice", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_AskSz", System.Type.GetType("System.Int32"));	
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_Diff", System.Type.GetType("System.Double"));	
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_TimeValue", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_IntrValue", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_Vol", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_Delta", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_Gamma", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_Theta", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_Vega", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_Rho", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_TheoyPrice", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_Premium", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_InitMargin", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_MaintainMargin", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("C_OpenIntr", System.Type.GetType("System.Int32"));

            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_B", System.Type.GetType("System.String"));//Put(賣權)
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_S", System.Type.GetType("System.String"));//Put(賣權)

            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_CumVolume", System.Type.GetType("System.Int32"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_Volume", System.Type.GetType("System.Int32"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_ReferencePrice", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_TopmostPrice", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_ButtommostPrice", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_Buy_P1", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_Price", System.Type.GetType("System.Double"));//成交價
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_Sell_P1", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_BidSz", System.Type.GetType("System.Int32"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_BidPrice", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_AskPrice", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_AskSz", System.Type.GetType("System.Int32"));	
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_Diff", System.Type.GetType("System.Double"));	
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_TimeValue", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_IntrValue", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_Vol", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_Delta", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_Gamma", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_Theta", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_Vega", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_Rho", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_TheoyPrice", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_Premium", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_InitMargin", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_MaintainMargin", System.Type.GetType("System.Double"));
            Global.DsOptionQuote.Tables["OptionQuote"].Columns.Add("P_OpenIntr", System.Type.GetType("System.Int32"));

            // Three-part key: rows with the same Commodity and Month but strikes 100 and 105 are
            // separate rows, while a second row with strike 100 throws ConstraintException.
            // StrikePrice is a double, so Find must be given exactly the stored value.
            Global.DsOptionQuote.Tables["OptionQuote"].PrimaryKey = new DataColumn[] { Global.DsOptionQuote.Tables["OptionQuote"].Columns["Commodity"], Global.DsOptionQuote.Tables["OptionQuote"].Columns["Month"], Global.DsOptionQuote.Tables["OptionQuote"].Columns["StrikePrice"] };

            #endregion dsOptionQuote

            #region 五檔

            // Like the option quote set, this is rebuilt from scratch on every call.
            Global.DsBestOrder = new DataSet();
            DataTable dtBestOrder = new DataTable("BestOrder");
            Global.DsBestOrder.Tables.Add(dtBestOrder);
            dtBestOrder.Columns.Add("Sym", System.Type.GetType("System.String"));//Symbol			
            dtBestOrder.Columns.Add("TickNo", System.Type.GetType("System.Int32"));
            dtBestOrder.Columns.Add("BidPrc", System.Type.GetType("System.Double"));	
            dtBestOrder.Columns.Add("BidSz", System.Type.GetType("System.Int32"));
            dtBestOrder.Columns.Add("AskPrc", System.Type.GetType("System.Double"));			
            dtBestOrder.Columns.Add("AskSz", System.Type.GetType("System.Int32"));

            // Sym plus TickNo is the key, so one symbol can hold several rows (TickNo 1, 2, …) but
            // never two with the same TickNo.
            dtBestOrder.PrimaryKey = new DataColumn[] { dtBestOrder.Columns["Sym"], dtBestOrder.Columns["TickNo"] };

            #endregion 五檔

            // Only the DataSet is created here; no table is added to it in this method.
            Global.DsTS = new DataSet();

            return;
        }

        /// <summary>
        /// Rebuilds the order and trade report tables from the database. Both the database rows and
        /// the in-memory tables are reset before they are refilled.
        /// </summary>
        public void CreateReportDataSet()
        {
            // The ? placeholder is positional, so only the order of parameters matters, not the
            // name given below. Rows without a network_id, and rows dated before the trading date,
            // are deleted from the database itself.
            SqliteCommand command = new SqliteCommand("delete from Orders where network_id is null or order_date < ?", AccessMDB.conn);

            // Convert.ToDateTime throws FormatException if the global date string cannot be
            // parsed, and that stops the whole method before anything else is touched. A string
            // without a time part becomes midnight, so orders from earlier in that same day are
            // kept.
            command.Parameters.Add("@Today", DbType.DateTime).Value = Convert.ToDateTime(Global.xx本日交易日期StringF2);
            command.ExecuteNonQuery();
            // Orders whose number starts with '!' are skipped here, so they keep their change
            // quantities.
            AccessMDB.doSQL("update Orders set change_qty=0, trade_qty=0, change_qty2=0, trade_qty2=0 where order_no not like '!%'");
            // Applies to every row, including '!' orders. After these two statements all trade
            // quantities are zero, and change quantities are zero everywhere except on
            // '!'-prefixed orders.
            AccessMDB.doSQL("update Orders set trade_qty=0, trade_qty2=0");

            #region dsOrders
            // First call: set up the adapter, schema and extra columns. Later calls only clear the
            // rows, which keeps the views and the RowChanged handler attached.
            if (Global.OrderTable == null)
            {
                // The always-false WHERE makes the first Fill bring back the column schema with no
                // rows. That matters because a column's DataType can only be changed while the
                // table is empty.
                Global.DaOrder = new SqliteDataAdapter("select * from Orders where 1=2", AccessMDB.conn);
                // The builder supplies any command left unset on the adapter, such as the delete
                // command. Insert and update are set explicitly below.
                SqliteCommandBuilder cbo = new SqliteCommandBuilder(Global.DaOrder);
                // The 32 placeholders are bound positionally, so the Parameters.Add calls that
                // follow must stay in exactly this column order. Adding a column means editing the
                // list, the VALUES count and the parameters together.
                Global.DaOrder.InsertCommand = new SqliteCommand(@" INSERT INTO Orders (network_id,order_no,order_date,reply_date,status,batch_no,acno,sales_id,comm_type,offset
,condition,comm_id,comm_id_month,excercise_price,cp,Sym,bs,price,orig_qty,change_qty,trade_qty
,comm_id_month2,excercise_price2,cp2,Sym2,bs2,price2,orig_qty2,change_qty2,trade_qty2,order_premium,order_im)
VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", AccessMDB.conn);
                // The size arguments here limit the parameter length, and the last argument names
                // the DataRow column each value is read from during Update.
                Global.DaOrder.InsertCommand.Parameters.Add("Pnetwork_id", DbType.String, 8, "network_id");
                Global.DaOrder.InsertCommand.Parameters.Add("Porder_no", DbType.String, 10, "order_no");
                Global.DaOrder.InsertCommand.Parameters.Add("Porder_date", DbType.DateTime, 1, "order_date");
                Global.DaOrder.InsertCommand.Parameters.Add("Preply_date", DbType.DateTime, 1, "reply_date");
                Global.DaOrder.InsertCommand.Parameters.Add("Pstatus", DbType.String, 10, "status");
                Global.DaOrder.InsertCommand.Parameters.Add("Pbatch_no", DbType.Int32, 1, "batch_no");
                Global.DaOrder.InsertCommand.Parameters.Add("Pacno", DbType.String, 7, "acno");
                Global.DaOrder.InsertCommand.Parameters.Add("Psales_id", DbType.String, 4, "sales_id");
                Global.DaOrder.InsertCommand.Parameters.Add("Pcomm_type", DbType.String, 1, "comm_type");
                Global.DaOrder.InsertCommand.Parameters.Add("Poffset", DbType.String, 1, "offset");
                Global.DaOrder.InsertCommand.Parameters.Add("Pcondition", DbType.String, 1, "condition");
                Global.DaOrder.InsertCommand.Parameters.Add("Pcomm_id", DbType.String, 10, "comm_id");
                Global.DaOrder.InsertCommand.Parameters.Add("Pcomm_id_month", DbType.String, 6, "comm_id_month");
                Global.DaOrder.InsertCommand.Parameters.Add("Pexcercise_price", DbType.Double, 1, "excercise_price");
                Global.DaOrder.InsertCommand.Parameters.Add("Pcp", DbType.String, 1, "cp");
                Global.DaOrder.InsertCommand.Parameters.Add("PSym", DbType.String, 20, "Sym");
                Global.DaOrder.InsertCommand.Parameters.Add("Pbs", DbType.String, 1, "bs");
                Global.DaOrder.InsertCommand.Parameters.Add("Pprice", DbType.Int32, 1, "price");
                Global.DaOrder.InsertCommand.Parameters.Add("Porig_qty", DbType.Int32, 1, "orig_qty");
                Global.DaOrder.InsertCommand.Parameters.Add("Pchange_qty", DbType.Int32, 1, "change_qty");
                Global.DaOrder.InsertCommand.Parameters.Add("Ptrade_qty", DbType.Int32, 1, "trade_qty");
                Global.DaOrder.InsertCommand.Parameters.Add("Pcomm_id_month2", DbType.String, 6, "comm_id_month2");
                Global.DaOrder.InsertCommand.Parameters.Add("Pexcercise_price2", DbType.Double, 1, "excercise_price2");
                Global.DaOrder.InsertCommand.Parameters.Add("Pcp2", DbType.String, 1, "cp2");
                Global.DaOrder.InsertCommand.Parameters.Add("PSym2", DbType.String, 20, "Sym2");
                Global.DaOrder.InsertCommand.Parameters.Add("Pbs2", DbType.String, 1, "bs2");
                Global.DaOrder.InsertCommand.Parameters.Add("Pprice2", DbType.Int32, 1, "price2");
                Global.DaOrder.InsertCommand.Parameters.Add("Porig_qty2", DbType.Int32, 1, "orig_qty2");
                Global.DaOrder.InsertCommand.Parameters.Add("Pchange_qty2", DbType.Int32, 1, "change_qty2");
                Global.DaOrder.InsertCommand.Parameters.Add("Ptrade_qty2", DbType.Int32, 1, "trade_qty2");
                Global.DaOrder.InsertCommand.Parameters.Add("Porder_premium", DbType.Int32, 1, "order_premium");
                Global.DaOrder.InsertCommand.Parameters.Add("Porder_im", DbType.Int32, 1, "order_im");
                // The WHERE clause matches on the original acno and order_no, because the SET
                // clause may rewrite order_no. SQLite's = (binary, as Jet's strcomp mode 0 was) makes
                // the order_no match case-sensitive, the same way the DataTable compares it with CaseSensitive.
                Global.DaOrder.UpdateCommand = new SqliteCommand("update Orders " +
                    " set order_no=?,reply_date=?,change_qty=?,trade_qty=?,change_qty2=?,trade_qty2=?,status=? " +
                    "where acno = ? and order_no = ?", AccessMDB.conn);
                // The seven SET values come first and the two WHERE values last, mirroring the
                // order of the ? placeholders in the statement.
                Global.DaOrder.UpdateCommand.Parameters.Add("Porder_no", DbType.String, 10, "order_no");
                Global.DaOrder.UpdateCommand.Parameters.Add("Preply_date", DbType.DateTime, 1, "reply_date");
                Global.DaOrder.UpdateCommand.Parameters.Add("Pchange_qty", DbType.Int32, 1, "change_qty");
                Global.DaOrder.UpdateCommand.Parameters.Add("Ptrade_qty", DbType.Int32, 1, "trade_qty");
                Global.DaOrder.UpdateCommand.Parameters.Add("Pchange_qty2", DbType.Int32, 1, "change_qty2");
                Global.DaOrder.UpdateCommand.Parameters.Add("Ptrade_qty2", DbType.Int32, 1, "trade_qty2");
                Global.DaOrder.UpdateCommand.Parameters.Add("Pstatus", DbType.String, 10, "status");
                Global.DaOrder.UpdateCommand.Parameters.Add("Wacno", DbType.String, 7, "acno").SourceVersion = DataRowVersion.Original;
                Global.DaOrder.UpdateCommand.Parameters.Add("Worder_no", DbType.String, 10, "order_no").SourceVersion = DataRowVersion.Original;

                try
                {
                    // Fills the schema only, because the select is still the always-false query at
                    // this point.
                    Global.DaOrder.Fill(Global.Ds, "Orders");
                    //修正資料庫欄位因為order by所產生的DataTable欄位原型錯誤
                    if (Global.Ds.Tables["Orders"].Columns.Contains("excercise_price"))
                    {
                        // Legal here only because the table has no rows yet; doing the same after
                        // the real fill below would throw.
                        Global.Ds.Tables["Orders"].Columns["excercise_price"].DataType = typeof(decimal);
                    }

                    // Global.OrderTable is assigned only when the fill succeeds.
                    Global.OrderTable = Global.Ds.Tables["Orders"];
                }
                catch (Exception x)
                {
                    // The exception is only logged. OrderTable then stays null, so the column
                    // additions right after this block throw NullReferenceException on first
                    // setup.
                    Global.swLog.WriteLine(x.ToString());
                    Global.swLog.Flush();
                }
                // The columns from here on are client-side only. Neither the insert nor the update
                // command references them, so they are never written back to the database. Rows
                // loaded by Fill take these default values.
                Global.OrderTable.Columns.Add("IsFill", typeof(bool));
                Global.OrderTable.Columns["IsFill"].DefaultValue = false;

                Global.OrderTable.Columns.Add("comm_full_name", typeof(string));
                #region 商品中文全名
                Global.OrderTable.Columns.Add("CNFullName", typeof(string));
                #endregion
                // The column is typed string but given a boolean default, so code reading it
                // should compare it as text rather than cast it to bool.
                Global.OrderTable.Columns.Add("不刪", typeof(string));
                Global.OrderTable.Columns["不刪"].DefaultValue = false;
                Global.OrderTable.Columns.Add("刪", typeof(string));
                Global.OrderTable.Columns.Add("追", typeof(string));//price
                Global.OrderTable.Columns.Add("改", typeof(string));//qty
                Global.OrderTable.Columns.Add("減", typeof(string));
                Global.OrderTable.Columns.Add("本機", typeof(bool));
                Global.OrderTable.Columns["本機"].DefaultValue = false;
                Global.OrderTable.Columns.Add("改價前價格", typeof(decimal));
                Global.OrderTable.Columns["改價前價格"].DefaultValue = 0;
                Global.OrderTable.Columns.Add("同步A腳成交累積口數", typeof(int));
                Global.OrderTable.Columns["同步A腳成交累積口數"].DefaultValue = 0;
                Global.OrderTable.Columns.Add("is委託成功", typeof(bool));
                Global.OrderTable.Columns["is委託成功"].DefaultValue = false;
                Global.OrderTable.Columns.Add("is送單中", typeof(bool));
                Global.OrderTable.Columns["is送單中"].DefaultValue = false;
                Global.OrderTable.Columns.Add("IncreasePrice", typeof(decimal)).DefaultValue = 0;
                Global.OrderTable.Columns.Add("Remark", typeof(bool)).DefaultValue = false;

                Global.OrderTable.Columns.Add("trade_price", typeof(decimal));
                Global.OrderTable.Columns.Add("trade_price2", typeof(decimal));
                Global.OrderTable.Columns.Add("total_trade_price", typeof(decimal));
                Global.OrderTable.Columns.Add("total_trade_price2", typeof(decimal));
                Global.OrderTable.Columns.Add("exchange", typeof(string));
                Global.OrderTable.Columns.Add("stop_price", typeof(decimal)).DefaultValue = 0d;
                Global.OrderTable.Columns.Add("is_foreign", typeof(bool)).DefaultValue = false;
                Global.OrderTable.Columns.Add("proc_status", typeof(string));
                Global.OrderTable.Columns.Add("secondary_orderid", typeof(string));
                Global.OrderTable.Columns.Add("adjust_prc", typeof(string));
                Global.OrderTable.Columns.Add("adjust_stopprc", typeof(string));
                Global.OrderTable.Columns.Add("adjust_lastprc", typeof(string));
                // An empty-string default means ListID is never DBNull on new rows, unlike
                // trade_price and the other columns without a default.
                Global.OrderTable.Columns.Add("ListID", typeof(string)).DefaultValue = "";

                // Order numbers that differ only in case are treated as separate keys, which
                // matches the binary = in the update command.
                Global.OrderTable.CaseSensitive = true;
                // The key must be in place before the real fill. With it, a later Fill merges rows
                // that have the same acno and order_no instead of adding duplicates.
                Global.OrderTable.PrimaryKey = new DataColumn[] { Global.OrderTable.Columns["acno"], Global.OrderTable.Columns["order_no"] };
                // A live view of the rows whose IsFill is false, sorted by account and then sales
                // id. New rows qualify automatically because IsFill defaults to false.
                Global.dvOrderIm = new DataView(Global.OrderTable, "NOT IsFill", "acno,sales_id", DataViewRowState.CurrentRows);
                // The handler is attached only in the first-call branch, so it is never subscribed
                // twice when the method runs again.
                Global.OrderTable.RowChanged += new DataRowChangeEventHandler(lib.DtOrdersRow_Changed);
            }
            else
            {
                // Clearing removes rows but keeps columns, key, views and handler. The summary
                // table, when present, is cleared too so it does not show orders that are about to
                // be reloaded.
                Global.OrderTable.Clear();
                if (Global.DsOrderSum != null)
                {
                    Global.DsOrderSum.Tables["Orders"].Clear();
                }
            }

            // Switches the shared adapter from the schema-only query to the real one. Later calls
            // reuse this text because the first-call branch is skipped.
            Global.DaOrder.SelectCommand.CommandText = "select * from Orders order by acno,order_no";
            // Rows come in with AcceptChanges applied, so they start out Unchanged. The primary
            // key makes Fill merge by acno and order_no.
            Global.DaOrder.Fill(Global.Ds, "Orders");
            #endregion

            // Walks every loaded order to reset computed totals and refresh descriptive fields.
            foreach (DataRow rsrow in Global.OrderTable.Rows)
            {
                // Setting these values marks each row Modified, so a later DaOrder.Update would
                // send every loaded order through the update command.
                rsrow["total_trade_price"] = 0;
                rsrow["total_trade_price2"] = 0;
                // '!'-prefixed orders, the same ones exempted from the change-quantity reset
                // above, are left out of the description refresh.
                if (!rsrow["order_no"].ToString().StartsWith("!"))
                {
                    ThreadCallBack.UpdateDataRowDesc(rsrow);
                }


            }

            #region Report Table
            // Emptying Trade in the database means the fill below returns no rows. That lets the
            // column type change that follows succeed, and it leaves the trade table to be rebuilt
            // from later events.
            AccessMDB.doSQL("delete from Trade");

            // Same first-call and later-call split as the order table.
            if (Global.TradeTable == null)
            {
                // No explicit commands are set, so insert, update and delete all come from the
                // command builder.
                Global.DaTrade = new SqliteDataAdapter("select * from Trade order by match_no desc, bs asc", AccessMDB.conn);
                SqliteCommandBuilder cbo = new SqliteCommandBuilder(Global.DaTrade);

                try
                {
                    Global.DaTrade.Fill(Global.Ds, "Trade");
                    //修正資料庫欄位因為order by所產生的DataTable欄位原型錯誤
                    if (Global.Ds.Tables["Trade"].Columns.Contains("excercise_price"))
                    {
                        // As with orders, this is allowed only because the table is still empty at
                        // this point.
                        Global.Ds.Tables["Trade"].Columns["excercise_price"].DataType = typeof(decimal);
                    }

                    Global.TradeTable = Global.Ds.Tables["Trade"];
                }
                catch (Exception x)
                {
                    Global.swLog.WriteLine(x.ToString());
                    Global.swLog.Flush();
                }

                // Client-side columns again; the builder's commands were derived from the database
                // schema, so these columns are not persisted.
                Global.TradeTable.Columns.Add("IsClose", typeof(bool));
                Global.TradeTable.Columns["IsClose"].DefaultValue = false;
                Global.TradeTable.Columns.Add("comm_full_name", typeof(string));
                #region 商品中文全名
                Global.TradeTable.Columns.Add("CNFullName", typeof(string));
                #endregion
                Global.TradeTable.Columns.Add("沖", typeof(string));
                Global.TradeTable.Columns.Add("Cross", typeof(string)).DefaultValue = "";
                Global.TradeTable.Columns.Add("is_foreign", typeof(bool)).DefaultValue = false;
                Global.TradeTable.Columns.Add("secondary_orderid", typeof(string)); //原始非攤平委託編號
                Global.TradeTable.Columns.Add("adjust_lastprc", typeof(string)); 
                Global.TradeTable.Columns.Add("ListID", typeof(string)).DefaultValue = "";

                Global.TradeTable.CaseSensitive = true;
                // Three-part key, so one order can hold several trades as long as each has its own
                // match_no, and order numbers stay case-sensitive as they do for orders.
                Global.TradeTable.PrimaryKey = new DataColumn[] { Global.TradeTable.Columns["acno"]
                , Global.TradeTable.Columns["order_no"], Global.TradeTable.Columns["match_no"] };
                // Shows only rows whose IsClose is false, sorted by account, sales id, symbol and
                // side. New rows qualify by default.
                Global.dvTradeCloseAmt = new DataView(Global.TradeTable, "NOT IsClose", "acno,sales_id,Sym,bs", DataViewRowState.CurrentRows);
                // An empty filter keeps every current row, sorted only by account and sales id.
                Global.dvTrade = new DataView(Global.TradeTable, "", "acno,sales_id", DataViewRowState.CurrentRows);
                Global.TradeTable.RowChanged += new DataRowChangeEventHandler(lib.DtReportRow_Changed);
            }
            else
            {
                // Clears the rows but keeps keys, views and handler, and also empties the trade
                // summary table when it exists.
                Global.TradeTable.Clear();
                if (Global.DsTradeSum != null)
                {
                    Global.DsTradeSum.Tables["Trade"].Clear();
                }
            }
            #region 成交
            // Each trade row gets the same description refresh as orders, with no '!' exemption.
            for (int i = 0; i < Global.TradeTable.Rows.Count; i++)
            {
                ThreadCallBack.UpdateDataRowDesc(Global.TradeTable.Rows[i]);

            }


            #endregion

            #endregion
        }

        /// <summary>
        /// Builds a standalone table in its own new DataSet. Each call replaces the previous
        /// DataSet, table and view.
        /// </summary>
        private void CreateTradeNoOrderDataSet()
        {
            Global.DsTradeNoOrder = new DataSet();
            Global.DtTradeNoOrder = new DataTable("TradeNoOrder");
            Global.DsTradeNoOrder.Tables.Add(Global.DtTradeNoOrder);
            Global.DtTradeNoOrder.Columns.Add("Acct", System.Type.GetType("System.String"));
            Global.DtTradeNoOrder.Columns.Add("OrdId", System.Type.GetType("System.String"));
            // Byte columns hold only 0 to 255; assigning a larger value throws when the row is
            // set.
            Global.DtTradeNoOrder.Columns.Add("Side", System.Type.GetType("System.Byte"));
            Global.DtTradeNoOrder.Columns.Add("ExecId", System.Type.GetType("System.String"));
            Global.DtTradeNoOrder.Columns.Add("ExecIdIdx", System.Type.GetType("System.Byte"));
            Global.DtTradeNoOrder.Columns.Add("Exch", System.Type.GetType("System.Int32"));
            Global.DtTradeNoOrder.Columns.Add("Code", System.Type.GetType("System.String"));
            Global.DtTradeNoOrder.Columns.Add("Sym", System.Type.GetType("System.String"));
            // Time is stored as text here rather than as DateTime as in Quote, so sorting or
            // comparing it is done as a string.
            Global.DtTradeNoOrder.Columns.Add("Time", System.Type.GetType("System.String"));
            Global.DtTradeNoOrder.Columns.Add("ExecDest", System.Type.GetType("System.Byte"));
            Global.DtTradeNoOrder.Columns.Add("OrdType", System.Type.GetType("System.Byte"));
            Global.DtTradeNoOrder.Columns.Add("OrdKind", System.Type.GetType("System.Byte"));
            Global.DtTradeNoOrder.Columns.Add("TrdKind", System.Type.GetType("System.Byte"));
            Global.DtTradeNoOrder.Columns.Add("PrcUnit", System.Type.GetType("System.Byte"));
            Global.DtTradeNoOrder.Columns.Add("Prc", System.Type.GetType("System.Int32"));
            Global.DtTradeNoOrder.Columns.Add("Sz", System.Type.GetType("System.Int32"));
            Global.DtTradeNoOrder.Columns.Add("SeqNo", System.Type.GetType("System.Int32"));

            // With case sensitivity on, OrdId and ExecId values that differ only in case count as
            // distinct keys.
            Global.DtTradeNoOrder.CaseSensitive = true;
            // Five-part key: the same execution id can appear more than once only if ExecIdIdx,
            // side, order or account differs.
            Global.DtTradeNoOrder.PrimaryKey = new DataColumn[] { Global.DtTradeNoOrder.Columns["Acct"] , Global.DtTradeNoOrder.Columns["OrdId"] ,
                Global.DtTradeNoOrder.Columns["Side"], Global.DtTradeNoOrder.Columns["ExecId"] , Global.DtTradeNoOrder.Columns["ExecIdIdx"] };

            // Shows all current rows sorted by account, order id and side, so the rows of one
            // order sit next to each other in the view.
            Global.dvTradeNoOrder = new DataView(Global.DtTradeNoOrder, "", "Acct,OrdId,Side", DataViewRowState.CurrentRows);
        }
    }
}
