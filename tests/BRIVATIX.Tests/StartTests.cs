using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIVATIX.Initial;
using Xunit;

namespace BRIVATIX.Tests
{
    // The login job as LoginFrm's button joins it (clsInitial.CheckObberaLogin → U_Login, then CheckTrader per
    // account, then the trader's accounts) against the web service stand-in (stubs/WebService) on a free port of
    // 127.0.0.1; settings as BRIVATIX.exe.config ships them (Mode 2, CorpId "-"). Customer A123456789 / demo1234
    // of the stand-in's users.tsv.
    public class StartTests : IDisposable
    {
        readonly global::WebService.Service service = new global::WebService.Service(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebServiceData"));
        readonly Dictionary<FieldInfo, object> saved = new Dictionary<FieldInfo, object>();
        static readonly FieldInfo AliveUrl = typeof(WSRouting).GetField("aliveUrl", BindingFlags.NonPublic | BindingFlags.Static);
        static readonly PropertyInfo ReadOnly = typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
        readonly string configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        readonly byte[] configBytes;
        readonly MainFrm main;

        public StartTests()
        {
            foreach (Type t in new[] { typeof(Global), typeof(Global.Trader), typeof(WSRouting) })
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) saved[f] = f.GetValue(null);
            configBytes = File.ReadAllBytes(configFile);   // the login's AppConfig writes CorpId and TraderId there
            // CorpId as BRIVATIX.exe.config ships it; the web service as WSRouting holds it once its setting's address
            // (WebServiceUrl) has answered (the configuration of this test run is read once, at its start)
            NameValueCollection settings = ConfigurationManager.AppSettings;
            ReadOnly.SetValue(settings, false);
            settings["CorpId"] = "-";
            ReadOnly.SetValue(settings, true);
            AliveUrl.SetValue(null, service.Url);
            WSRouting.UrlOuter_WebService = new[] { service.Url };
            Global.swLog = new StreamWriter(Stream.Null);
            Global.swTraceLog = new StreamWriter(Stream.Null);
            Global.AppConfigMode = "2";
            Global.wsRouting = new WSRouting();
            ConnectionTests.BesideTheProgram("libYuantaCAPIDLL.so");   // the login signs (YuantaCAPI), with these certificates
            ConnectionTests.BesideTheProgram("certs.tsv");
            main = new MainFrm();
            IntPtr handle = main.Handle;                 // lib.ShowErrorBox invokes on the main window
            Global.frmMain = main;
        }

        public void Dispose()
        {
            ((IList)typeof(WSRouting).GetField("connected", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            main.Dispose();
            service.Dispose();
            foreach (var kv in saved) kv.Key.SetValue(null, kv.Value);
            ((IDictionary)typeof(ByServer).GetField("Setting", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            File.WriteAllBytes(configFile, configBytes);
            NameValueCollection settings = ConfigurationManager.AppSettings;
            ReadOnly.SetValue(settings, false);
            settings.Remove("CorpId");
            ReadOnly.SetValue(settings, true);
        }

        static LoginFrm Login(string id, string password)
        {
            var f = new LoginFrm();
            f.Show();
            f.txtTraderId.Text = id;
            f.txtTraderId.Tag = id;                     // what the box's KeyUp keeps
            f.txtPassword.Text = password;
            return f;
        }

        // The button: refused with the box the program shows, nobody signed in.
        [Fact]
        public void AWrongPasswordIsRefused()
        {
            var boxes = new List<string>();
            using (var f = Login("A123456789", "wrong"))
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (o, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                        if (open != f && open.Modal) { boxes.Add(open.Text); open.Close(); }
                };
                timer.Start();
                Application.DoEvents();                 // what is pending from the windows' creation, before the modal box
                f.btn_Login_Click(f.btn_Login, EventArgs.Empty);
                timer.Stop();

                Assert.Equal(new[] { "U_Login A123456789 -> 00001" }, service.Calls.Where(c => c.StartsWith("U_Login")));
                Assert.Equal(new[] { "注意" }, boxes);     // the box with the refusal
                Assert.Null(Global.Trader.Id);
                Assert.Equal(0, f.loginCnt);            // the button takes the next try
            }
        }

        // A saved ID shows masked (lib.身份證字號隱後4碼) and stays whole in the box's Tag, which the button signs in
        // with: a key in the box (the Tab that enters it) keeps it, a newly typed ID replaces it.
        [Fact]
        public void AKeyInTheBoxKeepsTheSavedIdBehindItsMask()
        {
            using (var f = Login("A123456789", "demo1234"))
            {
                MethodInfo keyUp = typeof(LoginFrm).GetMethod("txtTraderId_KeyUp", BindingFlags.Instance | BindingFlags.NonPublic);
                f.txtTraderId.Text = lib.身份證字號隱後4碼("A123456789");
                keyUp.Invoke(f, new object[] { f.txtTraderId, new KeyEventArgs(Keys.Tab) });
                Assert.Equal("A123456789", f.txtTraderId.Tag);

                f.txtTraderId.Text = "B123456789";
                keyUp.Invoke(f, new object[] { f.txtTraderId, new KeyEventArgs(Keys.D9) });
                Assert.Equal("B123456789", f.txtTraderId.Tag);
            }
        }

        // The button's checks in its order: the sign-in service gives the accounts, the first one finds the
        // trader, the order route is asked for and the login logged; then the trader's accounts are loaded.
        [Fact]
        public void TheRightPasswordSignsTheCustomerInWithHisAccounts()
        {
            using (var f = Login("A123456789", "demo1234"))
            {
                var def = new clsInitial();
                string[] accounts = null;
                string sLogin = f.txtTraderId.Tag.ToString().Trim().ToUpper();

                Assert.Equal("", def.CheckObberaLogin(sLogin, f.txtPassword.Text.Trim(), ref accounts));
                string[] first = accounts[0].Split(',');
                Assert.Equal("", def.CheckTrader(first[1] + "|" + first[3], sLogin, f.txtPassword.Text.Trim(), false, false));
                Global.Trader.BRIVATIXLoginText = sLogin;
                def.mm取得Trader可下單Account();

                Assert.Equal("A123456789", Global.Trader.Key);
                Assert.Equal("2", Global.Trader.Type);
                Assert.Equal("127.0.0.1", Global.InternetIp);            // Update_BRIVATIX_Login_Log's answer
                Assert.Equal(new[] { "1234567", "7654321", "8801234" }, Global.DsAccount.Tables["Account"].Rows.Cast<System.Data.DataRow>().Select(r => r["account"].ToString()).OrderBy(a => a));
                Assert.Contains("InvokeServiceReturnString/OrderSignVerify/GetCert id=A123456789 -> 1 row(s)", service.Calls);
            }
        }
    }
}
