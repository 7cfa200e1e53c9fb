using System;
using System.Data;
using System.IO;
using System.Reflection;
using BRIVATIX;
using C1.Win.C1FlexGrid;
using Xunit;

// The screens set up their grids' columns after binding (captions, names that pick the
// field each column shows, columns cut off by Cols.Count) and then filter the bound view; the
// columns they set up stay through the filter's reset.
public class GridTests
{
    // 7301 binds the order table, names and captions its columns (ShowGrid), moves the action
    // columns to the left, then sets the account filter; the rows show under those columns.
    [Fact]
    public void Order7301_KeepsItsCaptionedColumnsWithTheActionColumnsAfterItsFilterIsSet()
    {
        DataTable orders = Orders();
        DataRow o = orders.NewRow();
        o["network_id"] = "N1"; o["order_no"] = "A0001"; o["status"] = "委託"; o["acno"] = "9800001"; o["sales_id"] = "0000";
        o["Sym"] = "TXFL6"; o["bs"] = "B"; o["刪"] = "刪"; o["改"] = "改"; o["order_date"] = DateTime.Today; o["orig_qty"] = (short)2; o["price"] = 22000m;
        orders.Rows.Add(o);
        Accounts("9800001");
        Global.OrderTable = orders;
        using (new GridStyleFolder())
        using (BRIVATIX7301 f = new BRIVATIX7301())
        {
            f.Show();
            C1FlexGrid g = (C1FlexGrid)Field(f, "c1FlexGrid2");
            ((DataView)Field(f, "DvDetail")).RowFilter = "acno = '9800001'";   // an account picked
            Assert.Equal(new[] { "刪", "追", "改", "減" }, new[] { g.Cols[0].Caption, g.Cols[1].Caption, g.Cols[2].Caption, g.Cols[3].Caption });
            Assert.Equal("單號", g.Cols["order_no"].Caption);
            Assert.Equal(2, g.Rows.Count);
            Assert.Equal("刪", g[1, 0]);
            Assert.Equal("A0001", g[1, "order_no"]);
            Assert.Null(g[1, "Separate"]);                 // a column named after no field shows none
        }
        Global.OrderTable = null; Global.DsAccount = null;
    }

    // Ticking 7301's 不刪 box on a working order clears its 刪 mark, and one without the mark stays without it.
    [Fact]
    public void Order7301_TickingNoCancelLeavesAWorkingOrderUnmarked()
    {
        DataTable orders = Orders();
        DataRow o = orders.NewRow();
        o["order_no"] = "A0001"; o["acno"] = "9800001"; o["sales_id"] = "0000"; o["Sym"] = "TXFL6"; o["order_date"] = DateTime.Today; o["orig_qty"] = (short)2;
        orders.Rows.Add(o);
        Accounts("9800001");
        Global.OrderTable = orders;
        using (new GridStyleFolder())
        using (BRIVATIX7301 f = new BRIVATIX7301())
        {
            f.Show();
            C1FlexGrid g = (C1FlexGrid)Field(f, "c1FlexGrid2");
            ((DataView)Field(f, "DvDetail")).RowFilter = "acno = '9800001'";
            g[1, "不刪"] = true;
            typeof(BRIVATIX7301).GetMethod("c1FlexGrid1_AfterEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { g, new RowColEventArgs(1, g.Cols["不刪"].Index) });
            Assert.Equal("", o["刪"].ToString());
        }
        Global.OrderTable = null; Global.DsAccount = null;
    }

    // 7303 binds the account summary, names its first (fixed) column "account" and so on, and then
    // filters the detail grid by the account of the cursor row, the first row after binding.
    [Fact]
    public void Report7303_TheSummaryCursorRowShowsItsAccountAfterBinding()
    {
        DataTable sum = new DataTable("OIReport");
        foreach (string c in new[] { "branch", "account", "trader", "currency" }) sum.Columns.Add(c);
        foreach (string c in new[] { "cash_forward", "money_flow", "account_value", "cim", "float_margin", "open_gl_yes", "supplement_mrg", "im", "mm", "ntd_cash_forward",
            "opt_value", "order_im", "order_premium", "other_comm_exp", "premium", "canuse_order_mrg", "risk_rate", "euro_float_margin" })
            sum.Columns.Add(c, typeof(decimal)).DefaultValue = 0m;
        sum.Rows.Add("F00", "7654321", "0000", "TWD", 300000m);
        sum.Rows.Add("F00", "1234567", "0000", "TWD", 500000m);
        DataSet old = Global.DsOIReportSum;
        Global.DsOIReportSum = new DataSet(); Global.DsOIReportSum.Tables.Add(sum);
        Accounts("1234567", "7654321");
        try
        {
            using (new GridStyleFolder())
            using (BRIVATIX7303 f = new BRIVATIX7303())
            {
                typeof(BRIVATIX7303).GetMethod("ShowGridOIReportSum", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
                C1FlexGrid g = (C1FlexGrid)Field(f, "GridOIReportSum");
                Assert.Equal(g.Rows.Fixed, g.Row);
                Assert.Equal("1234567", g[g.Row, "account"]);
                ((DataView)Field(f, "OIReportSumView")).RowFilter = "account='7654321'";
                Assert.Equal("7654321", g[g.Row, "account"]);
                Assert.Equal("帳　戶", g[0, "account"]);
            }
        }
        finally
        {
            Global.DsOIReportSum = old; Global.DsAccount = null;
        }
    }

    /// <summary>The order table's fields (DB/BRIVATIX.sql and clsInitial's client columns).</summary>
    static DataTable Orders()
    {
        DataTable orders = new DataTable("Orders");
        foreach (string c in new[] { "network_id", "order_no", "status", "acno", "sales_id", "comm_type", "offset", "condition", "comm_id", "comm_id_month", "cp", "Sym", "bs",
            "comm_id_month2", "cp2", "Sym2", "bs2", "comm_full_name", "CNFullName", "不刪", "刪", "追", "改", "減", "exchange", "proc_status", "secondary_orderid",
            "adjust_prc", "adjust_stopprc", "adjust_lastprc", "ListID" })
            orders.Columns.Add(c);
        foreach (string c in new[] { "order_date", "reply_date" }) orders.Columns.Add(c, typeof(DateTime));
        foreach (string c in new[] { "batch_no", "orig_qty", "change_qty", "trade_qty", "orig_qty2", "change_qty2", "trade_qty2" }) orders.Columns.Add(c, typeof(short)).DefaultValue = (short)0;
        foreach (string c in new[] { "price", "price2", "excercise_price", "excercise_price2", "改價前價格", "IncreasePrice", "trade_price", "trade_price2", "total_trade_price",
            "total_trade_price2", "stop_price" })
            orders.Columns.Add(c, typeof(decimal)).DefaultValue = 0m;
        foreach (string c in new[] { "order_premium", "order_im", "同步A腳成交累積口數" }) orders.Columns.Add(c, typeof(int)).DefaultValue = 0;
        foreach (string c in new[] { "IsFill", "is_foreign", "本機", "is委託成功", "is送單中", "Remark" }) orders.Columns.Add(c, typeof(bool)).DefaultValue = false;
        orders.PrimaryKey = new[] { orders.Columns["acno"], orders.Columns["order_no"] };
        return orders;
    }

    /// <summary>The login's account list (Global.DsAccount), which the screens' account box reads.</summary>
    static void Accounts(params string[] accounts)
    {
        DataTable acc = new DataTable("Account");
        foreach (string c in new[] { "account", "sales_id", "sub_flag", "Display" }) acc.Columns.Add(c);
        acc.PrimaryKey = new[] { acc.Columns["account"], acc.Columns["sales_id"] };
        foreach (string a in accounts) acc.Rows.Add(a, "0000", "N", a);
        Global.DsAccount = new DataSet(); Global.DsAccount.Tables.Add(acc);
    }

    static object Field(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    /// <summary>An install folder whose DB/GridStyle.mdb the start makes from its schema (TChangeStyleForm reads it).</summary>
    internal sealed class GridStyleFolder : IDisposable
    {
        readonly string path = Global.BRIVATIXPath, dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        readonly StreamWriter oldLog = Global.swLog;
        readonly string log = Path.GetTempFileName();

        public GridStyleFolder()
        {
            Global.swLog = new StreamWriter(log);
            Directory.CreateDirectory(Path.Combine(dir, "DB"));
            string src = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(src, "008_BRIVATIX", "DB"))) src = Path.GetDirectoryName(src);
            File.Copy(Path.Combine(src, "008_BRIVATIX", "DB", "GridStyle.sql"), Path.Combine(dir, "DB", "GridStyle.sql"));
            Global.BRIVATIXPath = dir + Path.DirectorySeparatorChar;
            new LoadPersonalSettingFromMDB();
        }

        public void Dispose()
        {
            Global.BRIVATIXPath = path;
            Directory.Delete(dir, true);
            Global.swLog.Dispose(); Global.swLog = oldLog;
            File.Delete(log);
        }
    }
}
