using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BRIVATIX.Order;
using Xunit;

namespace BRIVATIX.Tests
{
    /// <summary>
    /// What the login path (clsInitial) leaves in Global for ordering, minimal: the quote table
    /// (one futures row), the trader's account, the product tables, the open/close choices, the
    /// order table, the log, and the domestic order gateway F00 whose queue is the order layer's
    /// intake (no worker thread is started, so nothing leaves it).
    /// </summary>
    internal sealed class OrderDesk : IDisposable
    {
        public const string Symbol = "FITXA7", Account = "1234567", Sales = "0001";
        public readonly QualeniaComDef Gateway;
        public readonly DataRow Quote;

        public OrderDesk()
        {
            Global.swLog = Global.swTraceLog = StreamWriter.Null;
            typeof(Initial.clsInitial).GetMethod("CreateQuoteDataSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Initial.clsInitial(), null);
            Quote = Global.Ds.Tables["Quote"].Rows.Add(Symbol);
            foreach (var c in new[] { "ReferencePrice", "Price", "BidPrice", "AskPrice" }) Quote[c] = 17000.0;
            Quote["CumVolume"] = 100;
            Global.PersonalSetting.ConfirmOrder = false;

            var acc = new DataTable("Account");
            foreach (var c in new[] { "account", "sales_id", "Display", "branch", "branch_full", "IsClientChkMargin", "dm_rate" }) acc.Columns.Add(c);
            acc.PrimaryKey = new[] { acc.Columns["account"], acc.Columns["sales_id"] };
            acc.Rows.Add(Account, Sales, Account + "-" + Sales, "F00", "F000000", "N", "100");
            Global.DsAccount = new DataSet();
            Global.DsAccount.Tables.Add(acc);
            var com = new DataTable("commodity");
            foreach (var c in new[] { "commodity", "month", "strike_price", "cp", "commodx" }) com.Columns.Add(c);
            com.Rows.Add("FITX", "202701", "0", "F", Symbol);
            com.PrimaryKey = new[] { com.Columns["commodx"] };
            Global.DsCommodity = new DataSet();
            Global.DsCommodity.Tables.Add(com);
            Global.DtCommodityDistinct = new DataTable("CommodityDistinct");
            Global.DtCommodityDistinct.Columns.Add("Com");
            Global.DtCommodityDistinct.Columns.Add("Display");
            Global.DtCommodityDistinct.Columns.Add("CP", typeof(char));
            Global.DtCommodityDistinct.Columns.Add("SortIndex", typeof(byte));
            Global.DtCommodityDistinct.PrimaryKey = new[] { Global.DtCommodityDistinct.Columns["Com"] };
            Global.DtCommodityDistinct.Rows.Add("FITX", "FITX 台指", 'F', (byte)1);
            Global.DtComboBox = new DataTable("tbComboBox");
            Global.DtComboBox.Columns.Add("Type");
            Global.DtComboBox.Columns.Add("Value", typeof(object));
            Global.DtComboBox.Columns.Add("Display");
            foreach (var v in new[] { "0", "1", "2", "3" }) Global.DtComboBox.Rows.Add("OpenClose", v, v);

            var o = new DataTable("Orders");
            foreach (var c in new[] { "network_id", "order_no", "status", "acno", "sales_id", "comm_type", "offset", "condition", "comm_id", "comm_id_month", "cp", "Sym", "bs", "comm_id_month2", "cp2", "Sym2", "bs2", "comm_full_name", "ListID" }) o.Columns.Add(c);
            foreach (var c in new[] { "order_date", "reply_date" }) o.Columns.Add(c, typeof(DateTime));
            o.Columns.Add("batch_no", typeof(int));
            foreach (var c in new[] { "orig_qty", "change_qty", "trade_qty", "orig_qty2", "change_qty2", "trade_qty2" }) o.Columns.Add(c, typeof(short));
            foreach (var c in new[] { "price", "price2", "excercise_price2", "stop_price" }) o.Columns.Add(c, typeof(double));
            foreach (var c in new[] { "excercise_price", "total_trade_price", "total_trade_price2" }) o.Columns.Add(c, typeof(decimal));
            foreach (var c in new[] { "is_foreign", "本機", "IsFill" }) o.Columns.Add(c, typeof(bool)).DefaultValue = false;
            o.PrimaryKey = new[] { o.Columns["acno"], o.Columns["order_no"] };
            Global.OrderTable = o;

            Gateway = new QualeniaComDef(ThreadCallBack.SocketOrder, null, Global.swLog, new[] { "127.0.0.1:1" });
            Gateway.clsQualeniaCom = new IQualeniaCom[] { new QualeniaCom("0", ThreadCallBack.SocketOrder, null, Global.swLog, "127.0.0.1:1", Gateway.queQualeniaCom) };
            Gateway.ThreadNum = 1;
            Global.clsQualeniaComF00 = Gateway;
        }

        /// <summary>The orders handed to the order layer, oldest first.</summary>
        public List<YOrder> Sent()
        {
            var sent = new List<YOrder>();
            foreach (var item in Gateway.queQualeniaCom.ToArray()) sent.Add((YOrder)item);
            return sent;
        }

        public void Dispose()
        {
            Global.clsQualeniaComF00 = null;
            Global.Ds.Tables.Remove("Quote");
            Global.OrderTable = null;
            Global.DsAccount = Global.DsCommodity = null;
            Global.DtCommodityDistinct = Global.DtComboBox = null;
            Global.PersonalSetting.ConfirmOrder = true;
            Logger.WriteTraceLogAllOut();
            Global.swLog = Global.swTraceLog = null;
        }
    }

    /// <summary>Issue 8: the MiniTradePlus order bar and its wizards.</summary>
    public class OrderBarTests
    {
    }
}
