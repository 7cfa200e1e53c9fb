using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

namespace BRIVATIX.Tests
{
    /// <summary>
    /// The cloud-order stand-in (stubs/CloudServer, free ports) at the web service settings lib/雲端單IP, as
    /// CloudWizard (CloudQuery) and the dealer's CloudWizard_FuturesDealer (CloudQuery自營, TCP) reach it.
    /// WebServiceDataTests' set-up starts the web service stand-in on a copy of its data and restores Global's statics.
    /// </summary>
    public class CloudOrderTests
    {
        [Fact]
        public void AnOrderPostedThroughCloudQueryComesBackInItsQuery()
        {
            using (var cloud = new CloudServer.Server(ConnectionTests.FreePort(), 0))
            using (var ws = new WebServiceDataTests())   // Trader.Key A123456789: CloudQuery signs with the trader's certificate
            {
                string settings = Path.Combine(ws.dir, "ServerControl.L.tsv");
                File.WriteAllText(settings, File.ReadAllText(settings).Replace("http://127.0.0.1:8790", cloud.Url));
                Global.InternetIp = "127.0.0.1";

                // CloudQuery signs its order with the signing module's stand-in (stubs/YuantaCAPI) and posts it; the web
                // service's check accepts what that certificate signs.
                ConnectionTests.BesideTheProgram("libYuantaCAPIDLL.so");   // and its certificates, beside the shadow copy of BRIVATIX.exe
                ConnectionTests.BesideTheProgram("certs.tsv");
                var cq = new CloudQuery();
                string msg, signature = "", sn = "";
                Assert.True(cq.CLOrder("7654321", "0000", "F00", "F000000", "sell", false, "TAIFEX", "F", "TXFL6", 2, 17100, 17000, 0,
                    Order.YOrder.LimitEnum.市價, "1", null, "0", out msg), msg);
                Assert.Equal(17100.0, cq.CLQuery2Table("7654321", "0000", "F00", "F000000", false, "", "", "1").Rows.Find(msg)["condition_vlaue"]);
                Assert.True(cq.CLDelete("7654321", "0000", false, msg));   // signed as well
                Assert.True(cq.SignSignature("BRIVATIX", ref signature, ref sn));
                Assert.Equal(23, Global.wsRouting.SignatureVerify_Network("A123456789", "BRIVATIX", signature, "00000000").Length);

                // An ID with no certificate: the program's own check refuses, and nothing is posted.
                Global.Trader.Key = "B987654321";
                Assert.False(cq.CLOrder("1234567", "0000", "F00", "F000000", "sell", false, "TAIFEX", "F", "TXFL6", 2, 17100, 17000, 0,
                    Order.YOrder.LimitEnum.市價, "1", null, "0", out msg));
                Assert.Equal("雲端下單簽章失敗。", msg);

                // The dealer's order (CloudQuery自營, unsigned) is taken, and both queries list it.
                string list;
                Assert.True(new CloudQuery自營("127.0.0.1", cloud.TcpPort).CLOrder自營("1234567", "0000", "sell", "TXFL6", 2, 17100, 17000, 0,
                    Order.YOrder.LimitEnum.限價, "1", null, "0", out list));
                Assert.StartsWith("1234567,0000,TXFL6,S,17100,2,CL", list);
                DataRow row = cq.CLQuery2Table("1234567", "0000", "F00", "F000000", false, "", "", "1").Rows.Find(list.Split(',')[6].Trim());
                Assert.Equal(17100.0, row["condition_vlaue"]);
                Assert.Equal("sell", row["side"]);
            }
        }

        /// <summary>
        /// The dealer's order on a machine whose culture writes a decimal comma: its condition price goes out with a
        /// point, so the stand-in reads the price and the quantity that were ordered.
        /// </summary>
        [Fact]
        public void TheDealersOrderOfAFractionalPriceKeepsItsFieldsUnderADecimalCommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            using (var cloud = new CloudServer.Server(ConnectionTests.FreePort(), 0))
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                string list;
                Assert.True(new CloudQuery自營("127.0.0.1", cloud.TcpPort).CLOrder自營("1234567", "0000", "buy", "TXFL6", 2, 17100.5, 17000, 0,
                    Order.YOrder.LimitEnum.限價, "1", null, "0", out list));
                Assert.StartsWith("1234567,0000,TXFL6,B,17100.5,2,CL", list);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
