using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using BRIVATIX.Initial;
using Xunit;

namespace BRIVATIX.Tests
{
    // [7101]'s group calls as the screen sends them (BRIVATIX7101.cs: IG, DGA then IGA per account, DG) through
    // WSRouting to the web service stand-in, which keeps them; the groups that the program then loads
    // (clsInitial.mm取得群組設定, as 7101 and the start run it) are the kept ones. The stand-in works on a copy of
    // the shipped data.
    public class WebServiceDataTests : IDisposable
    {
        internal readonly string dir = Path.Combine(Path.GetTempPath(), "ws-" + Guid.NewGuid().ToString("N"));
        readonly global::WebService.Service service;
        readonly Dictionary<FieldInfo, object> saved = new Dictionary<FieldInfo, object>();
        static readonly FieldInfo AliveUrl = typeof(WSRouting).GetField("aliveUrl", BindingFlags.NonPublic | BindingFlags.Static);
        static readonly string[] Names = { "Service", "ActionCode", "TraderKey", "GroupName", "Account", "SalesId", "OrderSort", "OrderMultiple" };

        public WebServiceDataTests()
        {
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebServiceData")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            service = new global::WebService.Service(0, dir);
            foreach (Type t in new[] { typeof(Global), typeof(Global.Trader), typeof(WSRouting) })
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) saved[f] = f.GetValue(null);
            AliveUrl.SetValue(null, service.Url);
            WSRouting.UrlOuter_WebService = new[] { service.Url };
            Global.swLog = new StreamWriter(Stream.Null);
            Global.swTraceLog = new StreamWriter(Stream.Null);
            Global.AppConfigMode = "2";
            Global.wsRouting = new WSRouting();
            Global.Trader.Key = "A123456789";
            Global.Trader.SubType = "";
        }

        public void Dispose()
        {
            ((IList)typeof(WSRouting).GetField("connected", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            service.Dispose();
            foreach (var kv in saved) kv.Key.SetValue(null, kv.Value);
            Directory.Delete(dir, true);
        }

        static string[] GroupAccounts(string group)
        {
            new clsInitial().mm取得群組設定();
            return Global.DsGroupAccount.Tables[0].Select("group_name = '" + group + "'", "order_sort")
                .Select(r => r["account"] + "/" + r["order_multiple"]).ToArray();
        }

        // A new group with two accounts is there when the program loads its groups again; deleting it removes it
        // with its accounts.
        [Fact]
        public void AGroupMadeIn7101IsKeptWithItsAccounts()
        {
            new clsInitial().mm取得群組設定();
            int before = Global.DsGroupKey.Tables[0].Select("group_name <> '*******'").Length;
            DataSet groups = Global.wsRouting.InvokeServiceReturnDataSet(Names, new[] { "BRIVATIX7101", "IG", "A123456789", "G9", "", "", "", "" });
            Assert.Contains("G9", groups.Tables[0].Rows.Cast<DataRow>().Select(r => r["group_name"].ToString()));
            Global.wsRouting.InvokeServiceNonReturn(Names, new[] { "BRIVATIX7101", "DGA", "A123456789", "G9", "", "", "", "" });
            Global.wsRouting.InvokeServiceNonReturn(Names, new[] { "BRIVATIX7101", "IGA", "A123456789", "G9", "7654321", "0000", "1", "2" });
            Global.wsRouting.InvokeServiceNonReturn(Names, new[] { "BRIVATIX7101", "IGA", "A123456789", "G9", "1234567", "0000", "2", "1" });

            Assert.Equal(new[] { "7654321/2", "1234567/1" }, GroupAccounts("G9"));
            Assert.Equal(before + 1, Global.DsGroupKey.Tables[0].Select("group_name <> '*******'").Length);
            DataSet shown = Global.wsRouting.InvokeServiceReturnDataSet(new[] { "ServiceName", "ActionCode", "TraderKey", "GroupName", "Account", "SalesId", "OrderSort", "OrderMultiple" },
                new[] { "BRIVATIX7101", "GroupAccount", "A123456789", "G9", "", "", "", "" });
            Assert.Equal(new[] { "7654321", "1234567" }, shown.Tables["GroupAccount"].Rows.Cast<DataRow>().Select(r => r["account"].ToString()));

            Global.wsRouting.InvokeServiceReturnDataSet(Names, new[] { "BRIVATIX7101", "DG", "A123456789", "G9", "", "", "", "" });
            Assert.Empty(GroupAccounts("G9"));
            Assert.Empty(Global.DsGroupKey.Tables[0].Select("group_name = 'G9'"));
        }

        // A start while the web service (setting WebServiceUrl) can't be reached fails; once it answers again, the
        // next WSRouting finds it instead of failing at once on the addresses that the failed one tried.
        [Fact]
        public void AWebServiceThatAnswersAgainIsFoundByTheNextStart()
        {
            int port = ConnectionTests.FreePort();
            string url = "http://127.0.0.1:" + port + "/BRIVATIXWebService/BRIVATIXService.asmx";
            PropertyInfo readOnly = typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
            NameValueCollection settings = ConfigurationManager.AppSettings;
            readOnly.SetValue(settings, false);
            settings["WebServiceUrl"] = url;
            AliveUrl.SetValue(null, "");
            try
            {
                Assert.Throws<WebException>(() => new WSRouting());      // nothing answers there yet
                using (new global::WebService.Service(port, dir))
                    Assert.Equal(url, new WSRouting().ws.Url);
            }
            finally
            {
                settings.Remove("WebServiceUrl");
                readOnly.SetValue(settings, true);
            }
        }
    }
}
