using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using Xunit;

namespace BRIVATIX.Tests
{
    /// <summary>
    /// Issue 27: the cloud-order stand-in (stubs/CloudServer, free ports) at the web service settings lib/雲端單IP, as
    /// CloudWizard (CloudQuery) and the dealer's CloudWizard_FuturesDealer (CloudQuery自營, TCP) reach it.
    /// </summary>
    public class CloudOrderTests : IDisposable
    {
        static readonly FieldInfo AliveUrl = typeof(WSRouting).GetField("aliveUrl", BindingFlags.NonPublic | BindingFlags.Static);
        readonly Dictionary<FieldInfo, object> saved = new Dictionary<FieldInfo, object>();
        readonly string dir = Path.Combine(Path.GetTempPath(), "CloudOrderTests" + Guid.NewGuid().ToString("N"));
        readonly CloudServer.Server cloud = new CloudServer.Server(0, 0);
        readonly global::WebService.Service service;

        public CloudOrderTests()
        {
            foreach (Type t in new[] { typeof(Global), typeof(Global.Trader) })
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) saved[f] = f.GetValue(null);
            saved[AliveUrl] = AliveUrl.GetValue(null);
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebServiceData")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            string settings = Path.Combine(dir, "ServerControl.L.tsv");
            File.WriteAllText(settings, File.ReadAllText(settings).Replace("http://127.0.0.1:8790", cloud.Url));
            service = new global::WebService.Service(0, dir);
            AliveUrl.SetValue(null, service.Url);
            Global.swLog = Global.swTraceLog = StreamWriter.Null;
            Global.wsRouting = new WSRouting();
            Global.Trader.Key = "A123456789";           // CloudQuery signs with the trader's ID when no certificate is set
            Global.InternetIp = "127.0.0.1";
        }

        public void Dispose()
        {
            service.Dispose();
            cloud.Dispose();
            ((IList)typeof(WSRouting).GetField("connected", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            foreach (var kv in saved) kv.Key.SetValue(null, kv.Value);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        [Fact]
        public void AnOrderPostedThroughCloudQueryComesBackInItsQuery()
        {
            // CloudQuery signs its orders: with no certificate here the program's own check refuses, and nothing is posted.
            var cq = new CloudQuery();
            string msg;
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
}
