using System;
using System.Data;
using System.Reflection;
using BRIVATIX;
using BRIVATIX.Initial;
using Xunit;

// Issue 12, 008 group E: the rules of the report, account, quote and chart screens.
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

    // 7303 shows Global.OIReport's Profit, which OIReport.UpdateRow works out from the position
    // and the option quote row: lots × (price − average price) × point value, signed by side.
    [Fact]
    public void OIReport_UpdateRow_ShortOptionProfitIsLotsTimesPointsTimesPointValue()
    {
        DataSet ds = Global.Ds, dsOption = Global.DsOptionQuote, dsBest = Global.DsBestOrder, dsTS = Global.DsTS;
        DataTable oi = Global.OIReport;
        DataView dvSym = Global.dvOIReportSymbol, dvAcc = Global.dvOIReportAccountTrader;
        try
        {
            Global.Ds = new DataSet();
            clsInitial ci = new clsInitial();
            Invoke(ci, "CreateQuoteDataSet");
            Invoke(ci, "CreateOIReportDataSet");
            DataRow quote = (DataRow)typeof(ThreadCallBack).GetMethod("OptionNewRow", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { "TXO", "202612", 18000d });
            quote["C_ReferencePrice"] = 100d;
            quote["C_Price"] = 120d;
            quote["C_InitMargin"] = 30000d;
            quote["C_MaintainMargin"] = 25000d;

            DataRow pos = Global.OIReport.NewRow();
            foreach (DataColumn c in Global.OIReport.Columns)
                if (c.DataType == typeof(double) || c.DataType == typeof(int)) pos[c] = 0;
            pos["Account"] = "9800001"; pos["Trader"] = "T1"; pos["Symbol"] = "TXO18000L6"; pos["BS"] = "S";
            pos["Com"] = "TXO"; pos["Month"] = "202612"; pos["StrikePrice"] = 18000d; pos["CP"] = "C";
            pos["Lots"] = 3; pos["AVGPrice"] = 150d; pos["stock_amt"] = 50d;
            Global.OIReport.Rows.Add(pos);

            OIReport.UpdateRow(pos, false);

            Assert.Equal(120d, pos["Price"]);
            Assert.Equal(4500d, pos["Profit"]);            // -1 × (120 − 150) × 3 × 50
            Assert.Equal(90000d, pos["im"]);               // 3 × the call's initial margin
        }
        finally
        {
            Global.Ds = ds; Global.DsOptionQuote = dsOption; Global.DsBestOrder = dsBest; Global.DsTS = dsTS;
            Global.OIReport = oi; Global.dvOIReportSymbol = dvSym; Global.dvOIReportAccountTrader = dvAcc;
        }
    }

    static void Invoke(object target, string method)
    {
        target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, null);
    }
}
