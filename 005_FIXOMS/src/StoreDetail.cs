/*
 * Defines the schema of the order tables in six column groups. Each method appends its columns to
 * the DataTable it is handed and never replaces the table, so the order of the calls fixes the
 * column ordinals. The 100 names are distinct across the groups, so any set of groups fits on one
 * table. Calling one method twice on the same table throws DuplicateNameException at its first
 * column, and a null table throws NullReferenceException.
 */
using System;
using System.Data;

namespace FIXOMS
{
    /// <summary>
    /// Column groups of the order tables, one method per group of Orders.dr_Cols_*. Store builds
    /// the full manual-order layout from all of them; the pre-market, reject and 535 tables take
    /// only the connection group and add their own columns, so no name repeats across groups.
    /// </summary>
    public static class StoreDetail
    {
        /// <summary>
        /// System and sequence columns (Orders.dr_Cols_Sys).
        /// </summary>
        public static void CreateOrderDT_Col_Sys(ref DataTable dt)
        {
            // Type.GetType with a core name such as "System.String" returns the same Type as
            // typeof(string). Each column is therefore strongly typed, and a value that cannot
            // convert to its type is refused when a row is set.
            dt.Columns.Add("TradeDate", Type.GetType("System.String"));
            dt.Columns.Add("OrderID", Type.GetType("System.String"));
            dt.Columns.Add("OrderIDSrc", Type.GetType("System.String"));
            dt.Columns.Add("ExecID", Type.GetType("System.String"));
            dt.Columns.Add("OMSOrderID", Type.GetType("System.String"));
            dt.Columns.Add("SecOrderID", Type.GetType("System.String"));
            dt.Columns.Add("ExOrderID", Type.GetType("System.String"));
            // The sequence numbers are Int32, while ReSendDataID below is Int64 and so can hold
            // ids past 2,147,483,647.
            dt.Columns.Add("SeqNoAll", Type.GetType("System.Int32"));
            dt.Columns.Add("SeqNoRj", Type.GetType("System.Int32"));
            dt.Columns.Add("ReSendDataID", Type.GetType("System.Int64"));
            // RowStatus and RowStatusID are kept as a text and number pair; nothing here ties one
            // value to the other.
            dt.Columns.Add("RowStatus", Type.GetType("System.String"));
            dt.Columns.Add("RowStatusID", Type.GetType("System.Int32"));
        }

        /// <summary>
        /// Order key, session and account columns (Orders.dr_5Cols, dr_Cols_Session, dr_Cols_Acct).
        /// SenderCompID, ClOrdID and AcceptDate form the key of every table built on this group.
        /// </summary>
        public static void CreateOrderDT_Col_Conn(ref DataTable dt)
        {
            // In a table built from this group alone, the three key columns come first, at
            // ordinals 0 to 2.
            dt.Columns.Add("SenderCompID", Type.GetType("System.String"));
            dt.Columns.Add("ClOrdID", Type.GetType("System.String"));
            dt.Columns.Add("AcceptDate", Type.GetType("System.String"));
            dt.Columns.Add("OrigClOrdID", Type.GetType("System.String"));
            dt.Columns.Add("OrigAcceptDate", Type.GetType("System.String"));
            dt.Columns.Add("SenderSubID", Type.GetType("System.String"));
            dt.Columns.Add("DeliverToCompID", Type.GetType("System.String"));
            dt.Columns.Add("DeliverToSubID", Type.GetType("System.String"));
            dt.Columns.Add("CustTrader", Type.GetType("System.String"));
            dt.Columns.Add("CompID", Type.GetType("System.String"));
            dt.Columns.Add("CompName", Type.GetType("System.String"));
            dt.Columns.Add("Account", Type.GetType("System.String"));
            dt.Columns.Add("DummyAcct", Type.GetType("System.String"));
            dt.Columns.Add("CIAN", Type.GetType("System.String"));
        }

        /// <summary>
        /// Order placement columns (Orders.dr_Cols_Place), the amended "_R" values and the two legs.
        /// </summary>
        public static void CreateOrderDT_Col_Place(ref DataTable dt)
        {
            // ExecType, OrdStatus, IsWarnStock, Side and OrdType are Char columns, each holding a
            // single character. TimeInForce is a String.
            dt.Columns.Add("ExecType", Type.GetType("System.Char"));
            dt.Columns.Add("OrdStatus", Type.GetType("System.Char"));
            dt.Columns.Add("TargetCompID", Type.GetType("System.String"));
            dt.Columns.Add("HandlInst", Type.GetType("System.String"));
            dt.Columns.Add("StockID", Type.GetType("System.String"));
            dt.Columns.Add("StockName", Type.GetType("System.String"));
            dt.Columns.Add("IsWarnStock", Type.GetType("System.Char"));
            dt.Columns.Add("Symbol", Type.GetType("System.String"));
            dt.Columns.Add("IDSource", Type.GetType("System.String"));
            dt.Columns.Add("SecurityID", Type.GetType("System.String"));
            dt.Columns.Add("Side", Type.GetType("System.Char"));
            // Quantities are Int32, so no quantity above 2,147,483,647 can be stored.
            dt.Columns.Add("OrderQty", Type.GetType("System.Int32"));
            dt.Columns.Add("OrigOrderQty", Type.GetType("System.Int32"));
            dt.Columns.Add("OrdType", Type.GetType("System.Char"));
            // Price is Double, so only a number or DBNull can be stored in it, not an empty
            // string.
            dt.Columns.Add("Price", Type.GetType("System.Double"));
            dt.Columns.Add("TimeInForce", Type.GetType("System.String"));
            dt.Columns.Add("ExpireTime", Type.GetType("System.String"));
            dt.Columns.Add("ExpireDate", Type.GetType("System.String"));
            // AmendedTag holds the entries that the replace-info window splits on char 2 and char
            // 3.
            dt.Columns.Add("AmendedTag", Type.GetType("System.String"));
            dt.Columns.Add("TransactTime", Type.GetType("System.String"));
            dt.Columns.Add("OrigTransactTime", Type.GetType("System.String"));
            dt.Columns.Add("Source", Type.GetType("System.String"));

            // Every _R column is a String, even where its plain twin is Char, Int32 or Double
            // (OrdType, OrderQty, Price). An amended value is therefore kept as text and may be
            // empty.
            dt.Columns.Add("OrdType_R", Type.GetType("System.String"));
            dt.Columns.Add("Price_R", Type.GetType("System.String"));
            dt.Columns.Add("OrderQty_R", Type.GetType("System.String"));
            dt.Columns.Add("Instruction_R", Type.GetType("System.String"));
            dt.Columns.Add("TimeInForce_R", Type.GetType("System.String"));
            dt.Columns.Add("ExpireDate_R", Type.GetType("System.String"));
            dt.Columns.Add("ExpireTime_R", Type.GetType("System.String"));

            // The first leg's columns have plain names, and the second leg repeats them with the
            // _2 suffix. NoLegs and NoHops are Strings, not numbers.
            dt.Columns.Add("NoLegs", Type.GetType("System.String"));
            dt.Columns.Add("LegSymbol", Type.GetType("System.String"));
            dt.Columns.Add("LegCFICode", Type.GetType("System.String"));
            dt.Columns.Add("LegMaturityMonthYear", Type.GetType("System.String"));
            dt.Columns.Add("LegSide", Type.GetType("System.Char"));
            dt.Columns.Add("NoHops", Type.GetType("System.String"));
            dt.Columns.Add("LegSymbol_2", Type.GetType("System.String"));
            dt.Columns.Add("LegCFICode_2", Type.GetType("System.String"));
            dt.Columns.Add("LegMaturityMonthYear_2", Type.GetType("System.String"));
            dt.Columns.Add("LegSide_2", Type.GetType("System.Char"));
            // NoHops_2 is the last column of this group, so the second leg ends the placement
            // columns.
            dt.Columns.Add("NoHops_2", Type.GetType("System.String"));
        }

        /// <summary>
        /// Execution totals of the order and of the day (Orders.dr_Cols_ExecDay).
        /// </summary>
        public static void CreateOrderDT_Col_Exec(ref DataTable dt)
        {
            // Execution prices are Double and share counts are Int32, matching the Price and
            // OrderQty columns.
            dt.Columns.Add("AvgPx", Type.GetType("System.Double"));
            dt.Columns.Add("CumQty", Type.GetType("System.Int32"));
            dt.Columns.Add("LastPx", Type.GetType("System.Double"));
            dt.Columns.Add("LastShares", Type.GetType("System.Int32"));
            dt.Columns.Add("LeavesQty", Type.GetType("System.Int32"));
            // The Day columns sit beside the per-order totals above rather than replacing them.
            dt.Columns.Add("DayOrderQty", Type.GetType("System.Int32"));
            dt.Columns.Add("DayCumQty", Type.GetType("System.Int32"));
            dt.Columns.Add("DayAvgPx", Type.GetType("System.Double"));
            // DayCumDealAmt is Double rather than Int32, so an amount beyond the Int32 range still
            // fits.
            dt.Columns.Add("DayCumDealAmt", Type.GetType("System.Double"));
            dt.Columns.Add("DayDealPercent", Type.GetType("System.Double"));
        }

        /// <summary>
        /// Description columns (Orders.dr_Cols_Desc); Text holds tag 58 as received.
        /// </summary>
        public static void CreateOrderDT_Col_Desc(ref DataTable dt)
        {
            // Every column in this group is a String, whatever it holds.
            dt.Columns.Add("ECode", Type.GetType("System.String"));
            dt.Columns.Add("MsgKind", Type.GetType("System.String"));
            dt.Columns.Add("Message", Type.GetType("System.String"));
            dt.Columns.Add("Text", Type.GetType("System.String"));
            dt.Columns.Add("Instruction", Type.GetType("System.String"));
            dt.Columns.Add("AcceptAgain", Type.GetType("System.String"));
            dt.Columns.Add("OrdRejReason", Type.GetType("System.String"));
            dt.Columns.Add("ExecInst", Type.GetType("System.String"));
            dt.Columns.Add("ExecTransType", Type.GetType("System.String"));
        }

        /// <summary>
        /// Columns that only the JAS1 gateway sends (Orders.dr_Cols_JAS1).
        /// </summary>
        public static void CreateOrderDT_Col_JAS1(ref DataTable dt)
        {
            // Tables for other gateways can leave this group out, since no other group uses these
            // names.
            dt.Columns.Add("MsgType", Type.GetType("System.String"));
            dt.Columns.Add("ExecBroker", Type.GetType("System.String"));
            dt.Columns.Add("IDNo", Type.GetType("System.String"));
            dt.Columns.Add("AcctName", Type.GetType("System.String"));
            dt.Columns.Add("LogonCompID", Type.GetType("System.String"));
            dt.Columns.Add("SecSenderCompID", Type.GetType("System.String"));
            // InitOrderQty is Int32 like OrderQty, and StrikePrice below is Double like Price, so
            // they accept the same kinds of values.
            dt.Columns.Add("InitOrderQty", Type.GetType("System.Int32"));
            dt.Columns.Add("Trader", Type.GetType("System.String"));
            dt.Columns.Add("ExecResult", Type.GetType("System.String"));
            dt.Columns.Add("PositionEffect", Type.GetType("System.String"));
            dt.Columns.Add("RealAccount", Type.GetType("System.String"));
            dt.Columns.Add("SSubID", Type.GetType("System.String"));
            dt.Columns.Add("MaturityMY", Type.GetType("System.String"));
            dt.Columns.Add("StrikePrice", Type.GetType("System.Double"));
            // SubAccount is the last column this group adds, so a table that calls this group last
            // ends with it.
            dt.Columns.Add("SubAccount", Type.GetType("System.String"));
        }
    }
}
