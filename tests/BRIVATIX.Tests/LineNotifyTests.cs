using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Internal;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIVATIX.UserControls.CustomControls;
using Xunit;

namespace BRIVATIX.Tests
{
    /// <summary>
    /// LINE訊息通知 (LineNotifySet as the menu opens it, 成交回報 ticked, 啟動 pressed; the trader's token from the
    /// web service stand-in) sends each fill that the report connection hands to ThreadCallBack.PushServerTrade to the
    /// LINE Notify stand-in (stubs/LineNotify, in-process on a free port) with the position after that fill.
    /// WebServiceDataTests' set-up starts the web service stand-in and restores Global's statics.
    /// </summary>
    public class LineNotifyTests
    {
        /// <summary>
        /// The run's configuration with the notify address that BRIVATIX.exe.config gives the program (LineNotifyUrl). Once
        /// System.Web has taken over Mono's configuration in the test host, ConfigurationManager.AppSettings reads
        /// machine.config only, so the setting is added where the program reads it.
        /// </summary>
        sealed class WithNotifyUrl : IInternalConfigSystem
        {
            readonly IInternalConfigSystem inner;
            readonly string url;
            public WithNotifyUrl(IInternalConfigSystem inner, string url) { this.inner = inner; this.url = url; }
            public object GetSection(string key)
            {
                object section = inner.GetSection(key);
                if (key != "appSettings") return section;
                var settings = new NameValueCollection(section as NameValueCollection ?? new NameValueCollection());
                settings["LineNotifyUrl"] = url;
                return settings;
            }
            public void RefreshConfig(string sectionName) { inner.RefreshConfig(sectionName); }
            public bool SupportsUserConfig { get { return inner.SupportsUserConfig; } }
        }

        [Fact]
        public void AFillNoticeGivesThePositionAfterTheFill()
        {
            string here = AppDomain.CurrentDomain.BaseDirectory, dir = Path.Combine(Path.GetTempPath(), "line-" + Guid.NewGuid().ToString("N"));
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            bool known = Global.htOIReportSymbol.Contains("TXFL6");
            if (!known) Global.htOIReportSymbol.Add("TXFL6");                // TXFL6 as an earlier order of it left it
            var otherMF = (System.Collections.IList)typeof(OIReport).GetField("otherMFSymbol", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            bool quoted = otherMF.Contains("TXFL6");
            if (!quoted) otherMF.Add("TXFL6");                               // and its position's quote request
            using (ConnectionTests.KnownSymbol("TXFL6"))                      // and as an earlier look-up left it
            using (new WebServiceDataTests())
            using (var line = new global::LineNotify.Server(ConnectionTests.FreePort(), Path.Combine(here, "tokens.txt")))
            using (var form = new LineNotifySet())
            {
                var config = (IInternalConfigSystem)configSystem.GetValue(null);
                try
                {
                    configSystem.SetValue(null, new WithNotifyUrl(config, line.Url));

                    ReportPushTests.MakeReportTables(dir);   // the report and position tables, as the start makes them
                    form.Show();
                    ((CheckBox)typeof(LineNotifySet).GetField("cb_trade", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Checked = true;
                    ((Button)typeof(LineNotifySet).GetField("btnStart", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).PerformClick();

                    // a buy of 2 TXFL6 as the order connection's acknowledgement leaves it, then its fills of 1 and 1
                    DataRow row = Global.OrderTable.NewRow();
                    row["network_id"] = "00000001"; row["order_no"] = "A0001"; row["order_date"] = row["reply_date"] = DateTime.Now;
                    row["status"] = "委託"; row["batch_no"] = 0; row["acno"] = "1234567"; row["sales_id"] = "0000";
                    row["comm_type"] = "F"; row["condition"] = "R"; row["comm_id"] = "FITX"; row["comm_id_month"] = "202612";
                    row["excercise_price"] = 0; row["cp"] = "F"; row["Sym"] = "TXFL6"; row["CNFullName"] = "台指-202612"; row["bs"] = "B";
                    row["price"] = 22000; row["orig_qty"] = 2; row["change_qty"] = row["trade_qty"] = row["orig_qty2"] = row["change_qty2"] = row["trade_qty2"] = 0;
                    row["total_trade_price"] = row["total_trade_price2"] = row["stop_price"] = 0; row["is_foreign"] = false; row["本機"] = true;
                    Global.OrderTable.Rows.Add(row);
                    foreach (string id in new[] { "E1", "E2" })
                    {
                        var fill = new YesClntTrd { OrdId = "A0001", SalesId = "0000", Sym = "TXFL6", Time = "093000", ExecId = id, Side = 49, PrcUnit = 10, Prc = 22000, Sz = 1 };
                        fill.BrnAcct.Acct = "1234567";
                        ThreadCallBack.PushServerTrade(fill);
                    }

                    string[] notices = line.Messages.Where(m => m.StartsWith("【成交回報】")).ToArray();
                    Assert.Equal(2, notices.Length);
                    Assert.Contains("商品名稱：台指-202612", notices[0]);
                    Assert.EndsWith("在倉口數：1", notices[0]);
                    Assert.EndsWith("在倉口數：2", notices[1]);
                }
                finally
                {
                    OIReport.GotTrade_7205 -= (Global.EventHandlerArg2)Delegate.CreateDelegate(typeof(Global.EventHandlerArg2), form, "Trade_ItemChanged");
                    ThreadCallBack.GotOrder_LINE -= (Global.EventHandlerArg1)Delegate.CreateDelegate(typeof(Global.EventHandlerArg1), form, "Order_ItemChanged");
                    configSystem.SetValue(null, config);
                    ReportPushTests.EndReportTables();
                    if (!known) Global.htOIReportSymbol.Remove("TXFL6");
                    if (!quoted) otherMF.Remove("TXFL6");
                    if (Directory.Exists(dir)) Directory.Delete(dir, true);
                }
            }
        }

        /// <summary>
        /// The messages that the LINE Notify stand-in takes while act runs on LineNotifySet as the menu opens it (the
        /// trader's token from the web service stand-in, the notify address where the program reads it), with the
        /// position and order tables of an order desk.
        /// </summary>
        static List<string> Notices(Action<LineNotifySet, global::LineNotify.Server> act)
        {
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            using (new OrderDesk())
            using (new WebServiceDataTests())
            using (var line = new global::LineNotify.Server(ConnectionTests.FreePort(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tokens.txt")))
            using (var form = new LineNotifySet())
            {
                var config = (IInternalConfigSystem)configSystem.GetValue(null);
                try
                {
                    configSystem.SetValue(null, new WithNotifyUrl(config, line.Url));
                    form.Show();
                    act(form, line);
                    return line.Messages;
                }
                finally
                {
                    OIReport.GotTrade_7205 -= (Global.EventHandlerArg2)Delegate.CreateDelegate(typeof(Global.EventHandlerArg2), form, "Trade_ItemChanged");
                    ThreadCallBack.GotOrder_LINE -= (Global.EventHandlerArg1)Delegate.CreateDelegate(typeof(Global.EventHandlerArg1), form, "Order_ItemChanged");
                    configSystem.SetValue(null, config);
                }
            }
        }

        static T Field<T>(LineNotifySet form, string name)
        {
            return (T)typeof(LineNotifySet).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// 啟動 with two [72052] windows that each hold a stop order: each window's 虛單清單 goes out alone.
        /// </summary>
        [Fact]
        public void EachStopOrderWindowSendsItsOwnList()
        {
            MainFrm frmMain = Global.frmMain;
            try
            {
                List<string> sent = Notices((form, line) =>
                {
                    using (var main = new MainFrm())
                    using (var a = new BRIVATIX72052())
                    using (var b = new BRIVATIX72052())
                    {
                        Global.frmMain = main;
                        a.Owner = b.Owner = main;
                        a.miniTradePlus1.buyList.Add(17000, new StopOrderInfo(17000, 0, 1));
                        b.miniTradePlus1.sellList.Add(17100, new StopOrderInfo(17100, 0, 2));
                        Field<Button>(form, "btnStart").PerformClick();
                    }
                });
                string[] lists = sent.Where(m => m.StartsWith("【虛單清單】")).ToArray();
                Assert.Equal(new[] { 1, 1 }, lists.Select(l => l.Split('\n').Count(x => x.Contains("停損所在價格"))));
                Assert.Single(lists, l => l.Contains("買, 停損所在價格：17000, 總停損口數：1"));
                Assert.Single(lists, l => l.Contains("賣, 停損所在價格：17100, 總停損口數：2"));
            }
            finally
            {
                Global.frmMain = frmMain;
            }
        }

        /// <summary>
        /// 單商品獲利超過 on, one product of an account over the base and another of the same account flat (no lots,
        /// some profit left): two passes of the alert timer announce the open product's level once.
        /// </summary>
        [Fact]
        public void AFlatProductLeavesTheAccountsOtherLevels()
        {
            List<string> sent = Notices((form, line) =>
            {
                foreach (object[] r in new[] { new object[] { "FITXA7", "台指A", 1, 17000.0 }, new object[] { "FITXB7", "台指B", 0, 500.0 } })
                {
                    DataRow row = Global.OIReport.NewRow();
                    row["Account"] = OrderDesk.Account; row["Trader"] = OrderDesk.Sales; row["BS"] = "B"; row["AVGPrice"] = 17000.0;
                    row["Symbol"] = r[0]; row["CNFullName"] = r[1]; row["Lots"] = r[2]; row["Profit"] = r[3];
                    Global.OIReport.Rows.Add(row);
                }
                Field<CheckBox>(form, "cb_profit_notify").Checked = true;
                Field<Button>(form, "btnStart").PerformClick();
                MethodInfo tick = typeof(LineNotifySet).GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic);
                tick.Invoke(form, new object[] { null, EventArgs.Empty });
                tick.Invoke(form, new object[] { null, EventArgs.Empty });
            });
            Assert.Single(sent, m => m.StartsWith("【獲利回報】"));
        }

        /// <summary>
        /// 單商品損失超過 10000, every 3000 more: a product at a loss of 12000 is announced with -13000 as its next level.
        /// </summary>
        [Fact]
        public void ALossIsAnnouncedWithTheNextLevelBelowIt()
        {
            List<string> sent = Notices((form, line) =>
            {
                DataRow row = Global.OIReport.NewRow();
                row["Account"] = OrderDesk.Account; row["Trader"] = OrderDesk.Sales; row["BS"] = "B"; row["AVGPrice"] = 17000.0;
                row["Symbol"] = "FITXA7"; row["CNFullName"] = "台指A"; row["Lots"] = 1; row["Profit"] = -12000.0;
                Global.OIReport.Rows.Add(row);
                Field<NumberScroll>(form, "ns_loss_gap").txtQty.Text = "3000";
                Field<CheckBox>(form, "cb_loss_notify").Checked = true;
                Field<Button>(form, "btnStart").PerformClick();
                typeof(LineNotifySet).GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
            });
            Assert.Equal("【損失回報】\n帳號：1234567-0001\n台指A, 損失-12000\n下次回報：-13000", Assert.Single(sent, m => m.StartsWith("【損失回報】")));
        }

        /// <summary>
        /// A fill notice that can't reach LINE (the service down): the choices on the screen stay as the user left them.
        /// </summary>
        [Fact]
        public void AFailedSendKeepsTheScreensChoices()
        {
            Notices((form, line) =>
            {
                CheckBox order = Field<CheckBox>(form, "cb_order");
                bool chosen = order.Checked = !order.Checked;           // changed on the screen, not saved
                Field<CheckBox>(form, "cb_trade").Checked = true;
                line.Dispose();
                DataRow fill = Global.OrderTable.NewRow();          // a fill of the order table, as OIReport hands it on
                fill["order_no"] = "A0001"; fill["status"] = "成交"; fill["acno"] = OrderDesk.Account; fill["sales_id"] = OrderDesk.Sales;
                fill["Sym"] = OrderDesk.Symbol; fill["order_date"] = DateTime.Now; fill["bs"] = "B"; fill["price"] = 17000.0; fill["trade_qty"] = 1;
                typeof(LineNotifySet).GetMethod("Trade_ItemChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { fill });
                Assert.Equal(chosen, order.Checked);
            });
        }
    }
}
