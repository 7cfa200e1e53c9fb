/*
 * Puts one account's long TXFL6 and short MXFL6, one lot each, in the position table and runs the
 * margin offset over them. It then checks that the short row is marked as the minus leg with 46000
 * reduced, and the long row as the plus leg.
 */
using System.Data;
using System.Reflection;
using BRIVATIX.Initial;
using Xunit;

namespace BRIVATIX.Tests
{
    // The margin offset between index futures (OIReport.checkMarginComp, which [7303] shows) over the
    // distinct products as the web service stand-in serves them (Initial/CommodityDistinctII), with the position
    // table that the start makes. WebServiceDataTests' set-up starts the stand-in and restores Global's statics.
    public class MarginOffsetTests
    {
        [Fact]
        public void AShortMxfOffsetsALongTxfAtTheMxfMargin()
        {
            // The test swaps in an empty table; finally puts this one back even when an assertion
            // fails.
            DataTable savedSorted = OIReport.SortedMarginComm;
            using (new WebServiceDataTests())
                try
                {
                    Global.DtCommodityDistinct = Global.wsRouting.InvokeServiceReturnDataSet(new[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" },
                        new[] { "Initial", "CommodityDistinctII", "", "", "" }).Tables["CommodityDistinct"];
                    OIReport.SortedMarginComm = new DataTable();
                    Global.Ds = new DataSet();
                    var ini = new clsInitial();
                    // These private builders, called by reflection, make the quote and position
                    // tables in the fresh Global.Ds that the rows below go into.
                    foreach (string m in new[] { "CreateQuoteDataSet", "CreateOIReportDataSet" })
                        typeof(clsInitial).GetMethod(m, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ini, null);
                    foreach (string[] p in new[] { new[] { "TXFL6", "B", "FITX" }, new[] { "MXFL6", "S", "FIMTX" } })
                    {
                        DataRow r = Global.OIReport.NewRow();
                        r["Account"] = "1234567"; r["Trader"] = "0000"; r["Symbol"] = p[0]; r["BS"] = p[1]; r["Com"] = p[2];
                        r["Lots"] = 1; r["LotsDayTrade"] = 0;
                        Global.OIReport.Rows.Add(r);
                    }

                    OIReport.checkMarginComp("1234567", "0000");

                    // Find takes account, trader, symbol and side, in that order, as the row's
                    // key.
                    DataRow mxf = Global.OIReport.Rows.Find(new object[] { "1234567", "0000", "MXFL6", "S" });
                    Assert.Equal(1, System.Convert.ToInt32(mxf["f_comp_minus"]));
                    Assert.Equal(46000d, mxf["reduce_im_amt"]);
                    Assert.Equal(1, System.Convert.ToInt32(Global.OIReport.Rows.Find(new object[] { "1234567", "0000", "TXFL6", "B" })["f_comp_plus"]));
                }
                finally { OIReport.SortedMarginComm = savedSorted; }
        }
    }
}
