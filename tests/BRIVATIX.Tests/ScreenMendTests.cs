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
        /// Reads an instance field of any visibility by name. A name that is not found makes
        /// GetField return null, so GetValue throws NullReferenceException.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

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
            // A fresh GUID folder per run, so runs share no GridStyle files.
            string path = Global.BRIVATIXPath, dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "DB"));         // the install folder's DB/ (GridStyle.mdb made from its schema)
            string src = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(src, "008_BRIVATIX", "DB"))) src = Path.GetDirectoryName(src);
            File.Copy(Path.Combine(src, "008_BRIVATIX", "DB", "GridStyle.sql"), Path.Combine(dir, "DB", "GridStyle.sql"));
            Global.BRIVATIXPath = dir + Path.DirectorySeparatorChar;
            try
            {
                new LoadPersonalSettingFromMDB();                       // the start makes GridStyle.mdb
                // These private creators add the Quote and OIReport tables (and the QuoteOIReport
                // relation) to Global.Ds that the form binds. The finally takes them out again.
                foreach (string table in new[] { "CreateQuoteDataSet", "CreateOIReportDataSet" })
                    typeof(Initial.clsInitial).GetMethod(table, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Initial.clsInitial(), null);
                using (var f = new BRIVATIX7315())
                {
                    // Precondition: no FormSetting xml for this form under the working directory,
                    // so Load really runs with nothing saved.
                    Assert.False(File.Exists(Path.Combine("FormSetting", f.Name + ".xml")));
                    Invoke(f, "BRIVATIX7315_Load", f, EventArgs.Empty);
                    try
                    {
                        Assert.IsType<DataView>(((C1FlexGrid)Field(f, "GridOIReport")).DataSource);
                        Assert.NotNull(Field(f, "CheckTimer"));     // the last lines of Load ran
                    }
                    finally
                    {
                        // Runs in finally so the close handler runs even when an assertion fails.
                        Invoke(f, "BRIVATIX7315_FormClosing", f, new FormClosingEventArgs(CloseReason.UserClosing, false));
                    }
                }
            }
            finally
            {
                // The relation goes first. A DataSet refuses to remove a table that still takes
                // part in a relation.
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
            // Snapshot of every writable static of Global (const and readonly skipped, since they
            // can't be set back). MainFrm and OpenLastForm may change any of them, and all are
            // restored at the end.
            var saved = new Dictionary<FieldInfo, object>();
            foreach (FieldInfo fi in typeof(Global).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!fi.IsLiteral && !fi.IsInitOnly) saved[fi] = fi.GetValue(null);
            // A real service instance. Its Url becomes aliveUrl, so the WSRouting built below uses
            // it instead of the fixed URLs.
            var service = new global::WebService.Service(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebServiceData"));
            FieldInfo aliveUrl = typeof(WSRouting).GetField("aliveUrl", BindingFlags.NonPublic | BindingFlags.Static);
            object oldAlive = aliveUrl.GetValue(null);
            try
            {
                aliveUrl.SetValue(null, service.Url);
                // Both logs write to Stream.Null, so nothing reaches disk.
                Global.swLog = new StreamWriter(Stream.Null);
                Global.swTraceLog = new StreamWriter(Stream.Null);
                Global.wsRouting = new WSRouting();
                using (var main = new MainFrm())
                {
                    // Reading Handle creates the main window before a child is opened from it.
                    IntPtr handle = main.Handle;
                    Global.frmMain = main;
                    main.OpenLastForm("BRIVATIX7801", 10, 10, 300, 200, 2);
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
                aliveUrl.SetValue(null, oldAlive);
                service.Dispose();
                // Restored last, after the service is gone.
                foreach (var kv in saved) kv.Key.SetValue(null, kv.Value);
            }
        }
    }
}
