using System;
using System.Data;
using System.Reflection;
using BRIVATIX;
using BRIVATIX.Initial;
using Xunit;

// The rules of the report, account, quote and chart screens.
public class ReportScreenTests
{
    // Black-Scholes, S=42, X=40, T=0.5, r=b=0.1, v=0.2 (the textbook case): call 4.7594, put 0.8086;
    // delta, theta (per year) and rho below are the same formulas evaluated with the exact normal CDF.
    const double S = 42, X = 40, T = 0.5, R = 0.1, V = 0.2;

    [Theory]
    [InlineData("c", 4.7594, 0.7791, -4.5591, 13.9820)]
    [InlineData("p", 0.8086, -0.2209, -0.7542, -5.0425)]
    public void Formula_GeneralBlackScholesAndGreeks_GiveTheTextbookValues(string cp, double price, double delta, double theta, double rho)
    {
        Assert.Equal(price, Formula.GBlackScholes(cp, S, X, T, R, R, V), 4);
        Assert.Equal(delta, Formula.GDelta(cp, S, X, T, R, R, V), 4);
        Assert.Equal(0.04996, Formula.GGamma(S, X, T, R, R, V), 5);
        Assert.Equal(8.8134, Formula.GVega(S, X, T, R, R, V), 4);
        Assert.Equal(theta, Formula.GTheta(cp, S, X, T, R, R, V), 4);
        Assert.Equal(rho, Formula.GRho(cp, S, X, T, R, R, V), 4);
    }

    // ISD prices a futures option (carry 0): S=X=100, T=0.5, r=0.1 at 25% volatility is worth 6.6997.
    [Fact]
    public void Formula_ISD_RecoversTheVolatilityOfAFuturesOptionPrice()
    {
        Assert.Equal(0.25, Formula.ISD("c", 100, 100, 0.5, 0.1, 6.6997), 3);
    }

    // [7410] and [7409] take an option's implied volatility from its price (BRIVATIX7410.AAIMV, four Newton steps
    // from 30%): S=17000, X=18000, T=0.1, r=0.01 at 15% volatility prices the call at 48.0744.
    [Fact]
    public void OptionQuote7410_AAIMV_RecoversTheVolatilityOfAnOptionPrice()
    {
        Assert.Equal(0.15, BRIVATIX7410.AAIMV(17000, 18000, 0.01, 0.1, 48.0744, 'C'), 3);
    }

    // OptionFormula rounds prices to cents and returns implied volatility in percent.
    [Theory]
    [InlineData(OptionType.Call, 4.76, 0.7791, -4.5591)]
    [InlineData(OptionType.Put, 0.81, -0.2209, -0.7542)]
    public void OptionFormula_PriceGreeksAndImpliedVolatility_GiveTheTextbookValues(OptionType flag, double price, double delta, double theta)
    {
        bool call = flag == OptionType.Call;
        Assert.Equal(price, call ? OptionFormula.getGeneralBlackScholesCallPrice(S, X, T, R, R, V)
                                 : OptionFormula.getGeneralBlackScholesPutPrice(S, X, T, R, R, V), 2);
        Assert.Equal(delta, OptionFormula.getDelta(flag, S, X, T, R, R, V), 4);
        Assert.Equal(0.04996, OptionFormula.getGamma(S, X, T, R, R, V), 5);
        Assert.Equal(8.8134, OptionFormula.getVega(S, X, T, R, R, V), 4);
        Assert.Equal(theta, OptionFormula.getTheta(flag, S, X, T, R, R, V), 4);
        double implied = call ? OptionFormula.getCallImplied(S, X, T, R, R, price) : OptionFormula.getPutImplied(S, X, T, R, R, price);
        Assert.InRange(implied, 19.9, 20.1);
    }

    // At the money with no interest the solvers' first guess is 0; 5.64 is the premium at 20% volatility.
    [Fact]
    public void OptionFormula_ImpliedVolatilityAtTheMoneyWithNoInterest_IsFound()
    {
        Assert.InRange(OptionFormula.getCallImplied(100, 100, T, 0, 0, 5.64), 19.9, 20.1);
        Assert.InRange(OptionFormula.getPutImplied(100, 100, T, 0, 0, 5.64), 19.9, 20.1);
    }

    // Put-call parity C - P = S - X·e^(-rT): with r=0, an in-the-money call at 15 (S=110, X=100) pairs with a put
    // at 5, and a put at 5 with a call at 15.
    [Fact]
    public void OptionFormula_getPairPrice_FollowsPutCallParity()
    {
        Assert.Equal(5, OptionFormula.getPairPrice(OptionType.Call, 110, 100, T, 0, 15), 2);
        Assert.Equal(15, OptionFormula.getPairPrice(OptionType.Put, 110, 100, T, 0, 5), 2);
    }

    // 7303 shows Global.OIReport's Profit, which OIReport.UpdateRow works out from the position and
    // its quote (an option's from the option quote row, a futures' from the quote row the table
    // relates to it by Symbol): lots × (price − average price) × point value, signed by side. The
    // margin is a short option's lots × the series' initial margin (none for a long option) and a
    // futures' lots × the commodity's initial margin.
    [Theory]
    [InlineData("TXO18000L6", "C", "S", 3, 150d, 120d, 50d, 4500d, 90000)]           // -1 × (120 − 150) × 3 × 50; 3 × 30000
    [InlineData("TXO18000L6", "C", "B", 2, 100d, 120d, 50d, 2000d, 0)]               // (120 − 100) × 2 × 50
    [InlineData("TXFL6", "F", "B", 2, 17500d, 17550d, 200d, 20000d, 368000)]         // (17550 − 17500) × 2 × 200; 2 × 184000
    public void OIReport_UpdateRow_ProfitIsLotsTimesPointsTimesPointValue(string symbol, string cp, string bs, int lots, double avg, double price, double pointValue, double profit, int im)
    {
        WithUpdatedPosition(symbol, cp, bs, lots, avg, price, pointValue, 0, pos =>
        {
            Assert.Equal(price, pos["Price"]);
            Assert.Equal(profit, pos["Profit"]);
            Assert.Equal(im, pos["im"]);
        });
    }

    // 7303's 市值 of a futures position is its price × lots × point value, and its 報酬率 the
    // change of that value against the cost (average price × lots × point value), signed by side.
    [Fact]
    public void OIReport_UpdateRow_ReturnOfAFuturesPositionIsItsValueAgainstItsCost()
    {
        WithUpdatedPosition("TXFL6", "F", "B", 2, 17500d, 17675d, 200d, 17500d * 2 * 200, pos =>
        {
            Assert.Equal(17675d * 2 * 200, pos["市值"]);
            Assert.Equal(0.01, (double)pos["報酬率"], 6);                  // (7,070,000 − 7,000,000) / 7,000,000
        });
    }

    // One position of account 9800001 (its cost as given) in fresh OIReport tables, with its quote (a futures' at
    // reference 17500, an option's at 100), after OIReport.UpdateRow; the globals are put back after check.
    static void WithUpdatedPosition(string symbol, string cp, string bs, int lots, double avg, double price, double pointValue, double cost, Action<DataRow> check)
    {
        DataSet ds = Global.Ds, dsOption = Global.DsOptionQuote, dsBest = Global.DsBestOrder, dsTS = Global.DsTS, dsCom = Global.DsCommodity;
        DataTable oi = Global.OIReport;
        DataView dvSym = Global.dvOIReportSymbol, dvAcc = Global.dvOIReportAccountTrader;
        TMessagePacket packet;
        bool cached = TMessagePacket.xx避免重複讀取.TryGetValue(symbol, out packet);
        try
        {
            TMessagePacket.xx避免重複讀取[symbol] = new TMessagePacket();   // the symbol as an earlier look-up left it (no commodity-helper state made here)
            Global.Ds = new DataSet();
            clsInitial ci = new clsInitial();
            Invoke(ci, "CreateQuoteDataSet");
            Invoke(ci, "CreateOIReportDataSet");
            DataTable com = new DataTable("commodity");                     // the login's commodity list (margins)
            foreach (string c in new[] { "commodity", "month", "strike_price", "cp", "commodx" }) com.Columns.Add(c);
            foreach (string c in new[] { "cim", "cim_low", "cmm", "cmm_low" }) com.Columns.Add(c, typeof(int));
            com.Rows.Add("FITX", "202612", "0", "F", "TXFL6", 184000, 0, 141000, 0);
            com.PrimaryKey = new[] { com.Columns["commodx"] };
            Global.DsCommodity = new DataSet();
            Global.DsCommodity.Tables.Add(com);
            if (cp == "F")
            {
                DataRow quote = ThreadCallBack.QuoteNewRow(symbol, "", "");
                quote["ReferencePrice"] = 17500d;
                quote["Price"] = price;
            }
            else
            {
                DataRow quote = (DataRow)typeof(ThreadCallBack).GetMethod("OptionNewRow", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { "TXO", "202612", 18000d });
                quote["C_ReferencePrice"] = 100d;
                quote["C_Price"] = price;
                quote["C_InitMargin"] = 30000d;
                quote["C_MaintainMargin"] = 25000d;
            }

            DataRow pos = Global.OIReport.NewRow();
            foreach (DataColumn c in Global.OIReport.Columns)
                if (c.DataType == typeof(double) || c.DataType == typeof(int)) pos[c] = 0;
            pos["Account"] = "9800001"; pos["Trader"] = "T1"; pos["Symbol"] = symbol; pos["BS"] = bs; pos["is_foreign"] = false;
            pos["Com"] = cp == "F" ? "FITX" : "TXO"; pos["Month"] = "202612"; pos["StrikePrice"] = cp == "F" ? 0d : 18000d; pos["CP"] = cp;
            pos["Lots"] = lots; pos["AVGPrice"] = avg; pos["stock_amt"] = pointValue; pos["成本"] = cost;
            Global.OIReport.Rows.Add(pos);

            OIReport.UpdateRow(pos, false);

            check(pos);
        }
        finally
        {
            Global.Ds = ds; Global.DsOptionQuote = dsOption; Global.DsBestOrder = dsBest; Global.DsTS = dsTS; Global.DsCommodity = dsCom;
            Global.OIReport = oi; Global.dvOIReportSymbol = dvSym; Global.dvOIReportAccountTrader = dvAcc;
            typeof(lib).GetField("dvCommodity", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            if (cached) TMessagePacket.xx避免重複讀取[symbol] = packet; else TMessagePacket.xx避免重複讀取.Remove(symbol);
        }
    }

    // 7301 lists Global.OrderTable, filled by the order report (ThreadCallBack.PushServerOrder) and
    // the fill report (PushServerTrade: trade_qty, then UpdateDataRowDesc). Its rows carry the
    // report's status and a left_qty of orig − change − trade; with neither "traded" nor "cancelled"
    // ticked it shows only orders with quantity still working. (The report's margin step after the
    // row is in, CalOrderPremium, needs the commodity tables; PushServerOrder logs its failure.)
    [Fact]
    public void Order7301_RowsFromANewOrderAPartialFillAndACancel()
    {
        string log = System.IO.Path.GetTempFileName();
        Global.swLog = new System.IO.StreamWriter(log);
        DataTable orders = new DataTable("Orders");
        foreach (string c in new[] { "network_id", "order_no", "status", "acno", "sales_id", "comm_type", "offset", "condition", "comm_id", "comm_id_month",
            "cp", "Sym", "bs", "comm_id_month2", "cp2", "Sym2", "bs2", "comm_full_name", "CNFullName", "不刪", "刪", "追", "改", "減", "ListID" })
            orders.Columns.Add(c);
        foreach (string c in new[] { "order_date", "reply_date" }) orders.Columns.Add(c, typeof(DateTime));
        foreach (string c in new[] { "batch_no", "orig_qty", "change_qty", "trade_qty", "orig_qty2", "change_qty2", "trade_qty2" }) orders.Columns.Add(c, typeof(short));
        foreach (string c in new[] { "price", "price2", "excercise_price", "total_trade_price", "total_trade_price2", "stop_price" }) orders.Columns.Add(c, typeof(decimal)).DefaultValue = 0m;
        foreach (string c in new[] { "order_premium", "order_im" }) orders.Columns.Add(c, typeof(int));
        foreach (string c in new[] { "IsFill", "is_foreign", "本機" }) orders.Columns.Add(c, typeof(bool)).DefaultValue = false;
        orders.PrimaryKey = new[] { orders.Columns["acno"], orders.Columns["order_no"] };
        DataTable acc = new DataTable("Account");
        foreach (string c in new[] { "account", "sales_id", "sub_flag", "Display" }) acc.Columns.Add(c);
        acc.PrimaryKey = new[] { acc.Columns["account"], acc.Columns["sales_id"] };
        acc.Rows.Add("9800001", "0000", "N", "9800001");
        Global.DsAccount = new DataSet(); Global.DsAccount.Tables.Add(acc);
        Global.OrderTable = orders;
        string path = Global.BRIVATIXPath, dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dir, "DB"));         // the install folder's DB/ (GridStyle.mdb made from its schema)
        string src = AppDomain.CurrentDomain.BaseDirectory;
        while (!System.IO.Directory.Exists(System.IO.Path.Combine(src, "008_BRIVATIX", "DB"))) src = System.IO.Path.GetDirectoryName(src);
        System.IO.File.Copy(System.IO.Path.Combine(src, "008_BRIVATIX", "DB", "GridStyle.sql"), System.IO.Path.Combine(dir, "DB", "GridStyle.sql"));
        Global.BRIVATIXPath = dir + System.IO.Path.DirectorySeparatorChar;
        new LoadPersonalSettingFromMDB();                                               // the start makes GridStyle.mdb
        try
        {
            foreach (string id in new[] { "A0001", "A0002", "A0003" })
                ThreadCallBack.PushServerOrder(Report(id, 0, 5));
            DataRow partial = orders.Rows.Find(new object[] { "9800001", "A0002" });
            partial["trade_qty"] = (short)2;                          // the fill report's quantity
            ThreadCallBack.UpdateDataRowDesc(partial);
            ThreadCallBack.PushServerOrder(Report("A0003", 5, 0));   // cancel: nothing left

            using (BRIVATIX7301 f = new BRIVATIX7301())
            {
                f.Show();
                DataView rows = (DataView)typeof(BRIVATIX7301).GetField("DvDetail", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                Assert.Equal(2, rows.Count);
                Assert.Equal(new[] { "A0002", "A0001" }, new[] { rows[0]["order_no"], rows[1]["order_no"] });   // newest first, the cancelled one hidden
                Assert.Equal(new object[] { "委託", (short)0, (short)0, 5 }, Cells(orders, "A0001"));
                Assert.Equal(new object[] { "部份成交", (short)2, (short)0, 3 }, Cells(orders, "A0002"));
                Assert.Equal(new object[] { "刪單", (short)0, (short)5, 0 }, Cells(orders, "A0003"));
            }
        }
        finally
        {
            Global.OrderTable = null; Global.DsAccount = null; Global.BRIVATIXPath = path;
            System.IO.Directory.Delete(dir, true);
            Global.swLog.Dispose(); Global.swLog = null;
            System.IO.File.Delete(log);
        }
    }

    // The order summary (DataSetSum, Global.DsOrderSum) has one row for a batch: an order of the batch that the
    // report refused (its status the report's text) gives the batch its status, the others' being ordinary.
    [Fact]
    public void OrderSum_ABatchWithARefusedOrderShowsTheRefusal()
    {
        DataTable orders = new DataTable("Orders");
        foreach (string c in new[] { "network_id", "order_no", "status", "acno", "sales_id", "comm_type", "offset", "stop_price", "刪", "追", "改", "減" })
            orders.Columns.Add(c);
        foreach (string c in new[] { "batch_no", "orig_qty", "change_qty", "trade_qty", "orig_qty2", "change_qty2", "trade_qty2" }) orders.Columns.Add(c, typeof(short)).DefaultValue = (short)0;
        foreach (string c in new[] { "total_trade_price", "total_trade_price2" }) orders.Columns.Add(c, typeof(decimal)).DefaultValue = 0m;
        foreach (string c in new[] { "IsFill", "is_foreign" }) orders.Columns.Add(c, typeof(bool)).DefaultValue = false;
        foreach (string[] o in new[] { new[] { "A0001", "委託" }, new[] { "A0002", "保證金不足" } })
        {
            DataRow r = orders.NewRow();
            r["order_no"] = o[0]; r["status"] = o[1]; r["acno"] = "9800001"; r["sales_id"] = "0000"; r["batch_no"] = (short)7; r["orig_qty"] = (short)5;
            orders.Rows.Add(r);
        }
        DataSet sum = Global.DsOrderSum;
        Global.OrderTable = orders;
        Global.DsOrderSum = null;
        try
        {
            DataSetSum.CreateDataSetSum(ref Global.DsOrderSum, orders);
            Assert.Equal("保證金不足", Global.DsOrderSum.Tables["Orders"].Rows.Find(new object[] { "", (short)7, "" })["status"]);
        }
        finally
        {
            Global.OrderTable = null; Global.DsOrderSum = sum;
        }
    }

    static YesClntOrd Report(string ordId, int befQty, int aftQty)
    {
        YesClntOrd o = new YesClntOrd();
        o.BrnAcct.Acct = "9800001"; o.SalesId = "0000"; o.OrdId = ordId; o.Sym = "FITX202612"; o.Time = "091500";
        o.Side = 49; o.TrdKind = 68; o.OrdType = 50; o.PrcUnit = 10; o.Prc = 18000; o.TmInForce = 48;
        o.OrdQty = 5; o.BefQty = befQty; o.AftQty = aftQty;
        return o;
    }

    static object[] Cells(DataTable orders, string ordId)
    {
        DataRow r = orders.Rows.Find(new object[] { "9800001", ordId });
        return new object[] { r["status"], r["trade_qty"], r["change_qty"], Convert.ToInt32(r["left_qty"]) };
    }

    static void Invoke(object target, string method)
    {
        target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, null);
    }
}
