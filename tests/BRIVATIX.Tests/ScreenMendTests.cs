/*
 * Tests that open screens with temporary global state and put it back afterwards. The 7315 test
 * builds a throwaway install folder holding a copy of GridStyle.sql, points Global.BRIVATIXPath at
 * it and lets LoadPersonalSettingFromMDB create the database. It then adds the Quote and OIReport
 * tables through clsInitial's private builders and runs the form's Load and FormClosing handlers
 * by reflection. The layout test snapshots Global's writable static fields and points WSRouting's
 * alive URL at a local WebService.Service. The 7226 test answers the modal symbol picker from a
 * timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

namespace BRIVATIX.Tests
{
    // Screens as a new user opens them: no saved settings, and a saved layout reopened from the names it keeps.
    public class ScreenMendTests
    {
        /// <summary>
        /// Finds the field on the runtime type, public or not. A name that does not exist makes
        /// GetField return null, so the call throws NullReferenceException.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Runs event handlers such as Load directly, without showing the form. Anything the target
        /// throws arrives wrapped in a TargetInvocationException.
        /// </summary>
        static void Invoke(object o, string method, params object[] args)
        {
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        // [7315] reads its group list (a string setting that nothing has saved yet) in Load and splits it: the
        // Load runs to its end and binds the positions' grid.
        [Fact]
        public void ComboProfit7315_LoadsWithNoGroupListSavedYet()
        {
            DataTable oldReport = Global.OIReport;
            string path = Global.BRIVATIXPath, dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "DB"));         // the install folder's DB/ (GridStyle.mdb made from its schema)
            // Climbs from the test output folder until a parent holds 008_BRIVATIX/DB. If no
            // parent has it, GetDirectoryName ends at null and Path.Combine throws.
            string src = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(src, "008_BRIVATIX", "DB"))) src = Path.GetDirectoryName(src);
            File.Copy(Path.Combine(src, "008_BRIVATIX", "DB", "GridStyle.sql"), Path.Combine(dir, "DB", "GridStyle.sql"));
            Global.BRIVATIXPath = dir + Path.DirectorySeparatorChar;
            try
            {
                new LoadPersonalSettingFromMDB();                       // the start makes GridStyle.mdb
                // These builders add Quote, OIReport and their QuoteOIReport relation to
                // Global.Ds, which the outer finally removes again.
                foreach (string table in new[] { "CreateQuoteDataSet", "CreateOIReportDataSet" })
                    typeof(Initial.clsInitial).GetMethod(table, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Initial.clsInitial(), null);
                using (var f = new BRIVATIX7315())
                {
                    // With no saved FormSetting file, Load has to take the path where nothing has
                    // been stored yet.
                    Assert.False(File.Exists(Path.Combine("FormSetting", f.Name + ".xml")));
                    Invoke(f, "BRIVATIX7315_Load", f, EventArgs.Empty);
                    try
                    {
                        Assert.IsType<DataView>(((C1FlexGrid)Field(f, "GridOIReport")).DataSource);
                        // CheckTimer is only checked for being set, as proof that Load got past
                        // the group-list split.
                        Assert.NotNull(Field(f, "CheckTimer"));     // the last lines of Load ran
                    }
                    finally
                    {
                        // Kept in a finally so the form's closing steps run even when an assertion
                        // fails.
                        Invoke(f, "BRIVATIX7315_FormClosing", f, new FormClosingEventArgs(CloseReason.UserClosing, false));
                    }
                }
            }
            finally
            {
                // The relation is dropped first because a DataSet refuses to remove a table that a
                // relation still refers to.
                if (Global.Ds.Relations.Contains("QuoteOIReport")) Global.Ds.Relations.Remove("QuoteOIReport");
                foreach (string table in new[] { "OIReport", "Quote" })
                    if (Global.Ds.Tables.Contains(table)) Global.Ds.Tables.Remove(table);
                Global.OIReport = oldReport;
                Global.BRIVATIXPath = path;
                Directory.Delete(dir, true);
            }
        }

        // The layout keeps each window by its form name ("BRIVATIX7801"); reopening it opens that screen.
        [Fact]
        public void LayoutReopensAWindowByItsSavedFormName()
        {
            // Constants and readonly fields are skipped because they cannot be written back;
            // everything else is restored in the last finally.
            var saved = new Dictionary<FieldInfo, object>();
            foreach (FieldInfo fi in typeof(Global).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!fi.IsLiteral && !fi.IsInitOnly) saved[fi] = fi.GetValue(null);
            // Port 0 takes any free port. The service's Url becomes WSRouting's alive URL, so the
            // WSRouting made below talks to this local service.
            var service = new global::WebService.Service(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebServiceData"));
            FieldInfo aliveUrl = typeof(WSRouting).GetField("aliveUrl", BindingFlags.NonPublic | BindingFlags.Static);
            object oldAlive = aliveUrl.GetValue(null);
            try
            {
                aliveUrl.SetValue(null, service.Url);
                // Writers on Stream.Null give logging code a non-null target and leave no file
                // behind.
                Global.swLog = new StreamWriter(Stream.Null);
                Global.swTraceLog = new StreamWriter(Stream.Null);
                Global.wsRouting = new WSRouting();
                using (var main = new MainFrm())
                {
                    // Reading Handle creates the main window without showing it.
                    IntPtr handle = main.Handle;
                    Global.frmMain = main;
                    main.OpenLastForm("BRIVATIX7801", 10, 10, 300, 200, 2);
                    // The screen counts as reopened only if MainFrm's Frm7801 field now holds a
                    // live form named BRIVATIX7801.
                    var opened = (Form)Field(main, "Frm7801");
                    Assert.NotNull(opened);
                    Assert.Equal("BRIVATIX7801", opened.Name);
                    Assert.False(opened.IsDisposed);
                }
            }
            finally
            {
                ((IList)typeof(WSRouting).GetField("connected", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
                ((IDictionary)typeof(ByServer).GetField("Setting", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
                // Set back before the service is disposed, so no later code keeps its URL.
                aliveUrl.SetValue(null, oldAlive);
                service.Dispose();
                foreach (var kv in saved) kv.Key.SetValue(null, kv.Value);
            }
        }

        // [7226] 投組作業: leg A picked as an option and then re-picked as a future (the symbol picker's 確定 each time)
        // is a futures leg again, so its orders go out with the futures trade kind.
        [Fact]
        public void A7226LegRepickedFromAnOptionToAFutureIsAFuturesLegAgain()
        {
            using (var desk = new OrderDesk())
            {
                // Adds the option contract to the commodity list so the picker can hand back
                // TXO17000A7.
                Global.DsCommodity.Tables["commodity"].Rows.Add("TXO", "202701", "17000", "C", "TXO17000A7");
                var groups = Global.DsGroupKey;
                Global.DsGroupKey = new DataSet();
                Global.DsGroupKey.Tables.Add("Group").Columns.Add("group_name");
                var quotes = new Form();
                // Creating the handle gives PushServer a real window to work with.
                IntPtr handle = quotes.Handle;
                ConnectionTests.BesideTheProgram("libClntDLibR.so");
                Global.clsPushServer = new PushServer(quotes, (id, type, item) => { }, "0A0B1234", "");   // no quote connection open
                string pick = null;
                // A Windows Forms timer keeps ticking inside the picker's modal loop, so every 50
                // ms it can find and close the visible picker.
                var picker = new Timer { Interval = 50 };
                picker.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                        if (f is BRIVATIX_Symbol && f.Visible)
                        {
                            // the contract chosen, as the picker's 確定 hands it on
                            ((TMessagePacket)Field(f, "targetPacket")).Symbol = pick;
                            // Setting picked and an OK result together copies what the picker's 確定
                            // does.
                            f.GetType().GetField("picked", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, true);
                            f.DialogResult = DialogResult.OK;
                            break;
                        }
                };
                var screen = new BRIVATIX7226();
                try
                {
                    picker.Start();
                    var legs = (DeltaNeutralOrder)Field(screen, "DeltaNeutral");
                    pick = "TXO17000A7";
                    Invoke(screen, "pictureSymbo1_Click", screen, EventArgs.Empty);
                    Assert.Equal(Order.YOrder.TradeKindEnum.單式選擇權, legs.OrderA.TradeKind);
                    // The second pick swaps in the desk's futures symbol, and leg A must go back
                    // to the futures trade kind.
                    pick = OrderDesk.Symbol;
                    Invoke(screen, "pictureSymbo1_Click", screen, EventArgs.Empty);
                    Assert.Equal(Order.YOrder.TradeKindEnum.期貨, legs.OrderA.TradeKind);
                }
                finally
                {
                    picker.Dispose();
                    screen.Dispose();
                    // Only handlers whose target is this screen are taken off, for both symbols,
                    // so the shared 7205 callback lists keep any other subscribers.
                    foreach (var callbacks in new[] { ThreadCallBack.dictGotQuote_7205, ThreadCallBack.dictGotBestBidAsk_7205 })
                        foreach (string symbol in new[] { "TXO17000A7", OrderDesk.Symbol })
                            if (callbacks.ContainsKey(symbol) && callbacks[symbol] != null)
                                foreach (Delegate d in callbacks[symbol].GetInvocationList())
                                    if (d.Target == screen) callbacks[symbol] -= (Global.EventHandlerArg1)d;
                    ConnectionTests.StopPushServer();
                    quotes.Dispose();
                    Global.DsGroupKey = groups;
                }
            }
        }
    }
}
