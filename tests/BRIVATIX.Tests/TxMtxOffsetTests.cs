using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Xunit;

namespace BRIVATIX.Tests
{
    // [7311]'s application to offset large against small TAIEX futures as ExecFitxOffset sends it
    // (EDSQuery.mm查凌群後台_執行大小台互抵) to the web service stand-in's back office, which keeps what it accepts: the
    // requeries that [7311] runs then list the application and show that many fewer offsettable lots; more than are
    // left is refused. WebServiceDataTests' set-up starts the stand-in on a copy of its data.
    public class TxMtxOffsetTests
    {
        [Fact]
        public void AnOffsetWithinThePositionIsKeptAndOneBeyondItIsRefused()
        {
            string uk = EDSQuery.UK, ukDate = EDSQuery.UKDate;
            using (new WebServiceDataTests())
                try
                {
                    string backOffice = new Uri(WSRouting.UrlOuter_WebService[0]).GetLeftPart(UriPartial.Authority);
                    ByServer.Set("lib", "UKIP", backOffice);
                    ByServer.Set("lib", "EDSQueryIP", backOffice);
                    EDSQuery.UK = EDSQuery.UKDate = "";
                    var eds = new EDSQuery();
                    var accounts = new Dictionary<string, AccountDetail> { { "12345670000", new AccountDetail("F00", "F00", "1234567", "0000") } };
                    var ds = new DataSet();
                    string err;

                    Assert.True(eds.mm查凌群後台_執行大小台互抵("F00", "1234567", "0000", "202612", "B", "S", "", 1, 4, 0, out err), err);
                    eds.mm查凌群後台_大小台互抵可平倉部位查詢(accounts, ds, 3);
                    eds.mm查凌群後台_大小台互抵申請查詢(accounts, ds);
                    DataRow left = ds.Tables["eq_table_offset"].Rows[0];
                    Assert.Equal(new[] { 1, 4 }, new[] { (int)left["CanExcQty"], (int)left["CanExcMTXQty"] });
                    Assert.Equal(2, ds.Tables["eq_table"].Select("lots_fitx = 1 AND lots_fimtx = 4").Length);

                    Assert.False(eds.mm查凌群後台_執行大小台互抵("F00", "1234567", "0000", "202612", "B", "S", "", 2, 8, 0, out err));
                    Assert.Contains("互抵失敗", err);
                }
                finally
                {
                    EDSQuery.UK = uk;
                    EDSQuery.UKDate = ukDate;
                    ((IDictionary)typeof(ByServer).GetField("Setting", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
                }
        }
    }
}
