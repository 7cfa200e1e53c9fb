/*
 * Runs each test against a fresh temporary install folder. The field initializers capture Global's
 * statics before the constructor copies the shipped schema scripts there and points
 * Global.BRIVATIXPath and the log at it. Dispose closes the shared AccessMDB connection and puts
 * everything back. The order test goes through Start, which closes any earlier connection and
 * clears the report tables before connecting and rebuilding them. AddOrder and UpdateMDB then
 * write rows through Global.DaOrder, and StoredOrders reads them back. The settings and
 * style-dialog tests open GridStyle.mdb directly and close it with CloseMDB before the code under
 * test opens it again, and they reset TChangeStyleForm's cached column set so each dialog reads
 * the database anew.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIVATIX.Initial;
using Xunit;

namespace BRIVATIX.Tests
{
    /// <summary>
    /// The program's two local databases (DB/BRIVATIX.mdb, DB/GridStyle.mdb) as SQLite files,
    /// made from DB/*.sql on first open, under a temporary BRIVATIXPath. The fields typed by Mono.Data.Sqlite
    /// (AccessMDB.conn, Global.DaOrder/DaTrade) are reached as their System.Data base types.
    /// </summary>
    public class LocalDatabaseTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so the Guid gives each test its own folder
        /// that no earlier or parallel run shares.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "localdb-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the values from before
        /// the constructor replaces BRIVATIXPath and swLog.
        /// </summary>
        readonly string savedPath = Global.BRIVATIXPath;
        readonly StreamWriter savedLog = Global.swLog;
        readonly string savedDay = Global.xx本日交易日期StringF2;
        readonly DataSet savedDs = Global.Ds, savedCommodity = Global.DsCommodity;
        /// <summary>
        /// Every public static field of PersonalSetting that is neither const nor readonly is
        /// recorded here, so settings that LoadPersonalSettingFromMDB writes during a test are
        /// undone in Dispose.
        /// </summary>
        readonly Dictionary<FieldInfo, object> savedPersonal = typeof(Global.PersonalSetting)
            .GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.IsLiteral && !f.IsInitOnly)
            .ToDictionary(f => f, f => f.GetValue(null));
        readonly bool savedL1 = Global.isMini開啟報價過瀘L1, savedL2 = Global.isMini開啟報價過瀘L2;

        public LocalDatabaseTests()
        {
            // The schema files as they ship beside the code (008_BRIVATIX/DB/*.sql).
            string src = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(src, "008_BRIVATIX", "DB"))) src = Path.GetDirectoryName(src);
            // Only the DB folder is made and only the .sql scripts go into it, so neither database
            // file exists until the code under test opens it.
            Directory.CreateDirectory(Path.Combine(dir, "DB"));
            foreach (string f in Directory.GetFiles(Path.Combine(src, "008_BRIVATIX", "DB"), "*.sql"))
                File.Copy(f, Path.Combine(dir, "DB", Path.GetFileName(f)));
            // The trailing separator matters because callers concatenate BRIVATIXPath directly
            // with "DB", as Start does.
            Global.BRIVATIXPath = dir + Path.DirectorySeparatorChar;
            // The log is a real file inside the temporary folder, so it is removed together with
            // the folder.
            Global.swLog = new StreamWriter(Path.Combine(dir, "test.log"));
        }

        public void Dispose()
        {
            // The connection is closed before anything else, and before the folder and its
            // database files are deleted at the end.
            CloseMDB();
            // This clears AccessMDB's private connected flag, so the next test's Connect does not
            // begin from this test's state.
            typeof(AccessMDB).GetField("isConn", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            // ResetReportTables leaves an empty DataSet in Global.Ds, which the next line then
            // replaces with the saved one.
            ResetReportTables();
            Global.Ds = savedDs;
            Global.DsCommodity = savedCommodity;
            // The test's log writer is closed before the saved writer takes its place, so the file
            // is released before the folder is deleted.
            Global.swLog.Close();
            Global.swLog = savedLog;
            Global.BRIVATIXPath = savedPath;
            Global.xx本日交易日期StringF2 = savedDay;
            foreach (var kv in savedPersonal) kv.Key.SetValue(null, kv.Value);
            Global.isMini開啟報價過瀘L1 = savedL1;
            Global.isMini開啟報價過瀘L2 = savedL2;
            // This undoes the symbol registration that the order test adds.
            Global.htOIReportSymbol.Remove("TXF");
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Clears every table and adapter that CreateReportDataSet fills, so the next Start
        /// rebuilds them from the database.
        /// </summary>
        static void ResetReportTables()
        {
            Global.OrderTable = null;
            Global.TradeTable = null;
            // The adapters are nulled through reflection, so their declared Sqlite types never
            // have to be named here.
            typeof(Global).GetField("DaOrder").SetValue(null, null);
            typeof(Global).GetField("DaTrade").SetValue(null, null);
            // An empty DataSet means no table from an earlier Start is still in Global.Ds when the
            // tables are built again.
            Global.Ds = new DataSet();
        }

        static void CloseMDB()
        {
            // GetField without binding flags finds only a public field, so conn is a public static
            // of AccessMDB.
            FieldInfo conn = typeof(AccessMDB).GetField("conn");
            // Disconnect runs only for an open connection, and the field is then nulled so the
            // next Connect starts from nothing.
            if (conn.GetValue(null) != null) AccessMDB.Disconnect();
            conn.SetValue(null, null);
        }

        // The start as BeforeLogin and CreateReportDataSet run it: open DB/BRIVATIX.mdb, then build the report tables.
        static void Start()
        {
            CloseMDB(); // the earlier run ended
            ResetReportTables();
            // The path is built the way the program builds it (install folder, DB, MDBFileName).
            // Connect reports success as a bool.
            Assert.True(AccessMDB.Connect(Global.BRIVATIXPath + "DB" + Path.DirectorySeparatorChar + Global.MDBFileName));
            new clsInitial().CreateReportDataSet();
        }

        static void AddOrder(string orderNo, string networkId, DateTime orderDate)
        {
            DataRow row = Global.OrderTable.NewRow();
            // The cast to object lets ?? pair the string with DBNull, so a null id is stored as a
            // database null. The restart then drops such an order.
            row["network_id"] = (object)networkId ?? DBNull.Value;
            row["order_no"] = orderNo;
            row["order_date"] = orderDate;
            row["reply_date"] = orderDate;
            row["status"] = "委託";
            row["batch_no"] = 0;
            row["acno"] = "1234567";
            row["sales_id"] = "0001";
            row["comm_type"] = "F";
            row["offset"] = "0";
            row["condition"] = "R";
            row["comm_id"] = "TXF";
            row["comm_id_month"] = "202612";
            row["excercise_price"] = 0;
            row["cp"] = "F";
            row["Sym"] = "TXF";
            row["bs"] = "B";
            // The price is a decimal here, and the reload check compares it as a decimal 17850.
            row["price"] = 17850m;
            row["orig_qty"] = 2;
            row["change_qty"] = 0;
            row["trade_qty"] = 0;
            row["orig_qty2"] = 0;
            row["change_qty2"] = 0;
            row["trade_qty2"] = 0;
            Global.OrderTable.Rows.Add(row);
        }

        // What MainFrm.UpdateMDB writes on its timer.
        static void UpdateMDB()
        {
            ((DbDataAdapter)typeof(Global).GetField("DaOrder").GetValue(null)).Update(Global.OrderTable.Select("is_foreign = false"));
        }

        /// <summary>
        /// Each row comes back as "order_no trade_qty status", sorted by the database. Its default
        /// binary comparison puts "a0001" after "C0001".
        /// </summary>
        static List<string> StoredOrders()
        {
            return AccessMDB.doQuerySQL("Orders", "select order_no, trade_qty, status from Orders order by order_no").Tables[0].Rows
                .Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2]).ToList();
        }

        [Fact]
        public void OrdersAreInsertedUpdatedByExactOrderNoAndOnlyTodaysSurviveARestart()
        {
            // The trading date matches the orders' date below, so the restart keeps only orders of
            // this day.
            Global.xx本日交易日期StringF2 = "2026/12/13";
            Global.htOIReportSymbol.Add("TXF"); // the symbol counts as registered: no quote registration for it
            Global.DsCommodity = new DataSet(); // no commodity list loaded: the order's name stays its symbol
            DataTable commodity = Global.DsCommodity.Tables.Add("commodity");
            commodity.PrimaryKey = new[] { commodity.Columns.Add("Symbol") };
            // This first Start creates BRIVATIX.mdb from its script, which the next assertion
            // checks.
            Start();
            Assert.True(File.Exists(Path.Combine(dir, "DB", "BRIVATIX.mdb")));

            DateTime today = new DateTime(2026, 12, 13, 8, 45, 0);
            // "A0001" and "a0001" differ only in case. "B0001" is a day earlier, and "C0001" has
            // no network_id.
            AddOrder("A0001", "N0000001", today);
            AddOrder("a0001", "N0000002", today);
            AddOrder("B0001", "N0000003", today.AddDays(-1));
            AddOrder("C0001", null, today);
            UpdateMDB();
            // A single update inserts all four rows, including both case variants, as separate
            // orders.
            Assert.Equal(new[] { "A0001 0 委託", "B0001 0 委託", "C0001 0 委託", "a0001 0 委託" }, StoredOrders());

            // Find uses the order table's primary key, account then order number.
            DataRow filled = Global.OrderTable.Rows.Find(new object[] { "1234567", "A0001" });
            filled["trade_qty"] = 1;
            filled["status"] = "部份成交";
            UpdateMDB();
            // The update finds its row by the exact (case-sensitive) order number.
            Assert.Equal(new[] { "A0001 1 部份成交", "B0001 0 委託", "C0001 0 委託", "a0001 0 委託" }, StoredOrders());

            // The next start drops yesterday's order and the one without network_id, and zeroes the fills.
            Start();
            Assert.Equal(new[] { "A0001 0 部份成交", "a0001 0 委託" }, StoredOrders());
            DataRow reloaded = Global.OrderTable.Rows.Find(new object[] { "1234567", "A0001" });
            // The reloaded order keeps its date and its decimal price.
            Assert.Equal(today, (DateTime)reloaded["order_date"]);
            Assert.Equal(17850m, (decimal)reloaded["price"]);
            // Only the two surviving orders are loaded back into the table.
            Assert.Equal(2, Global.OrderTable.Rows.Count);
        }

        [Fact]
        public void PersonSettingsAreWrittenAndReadBackAndTheirTableIsCreatedWhenMissing()
        {
            // GridStyle.mdb made from its schema, then without tblPersonSetting.
            Assert.True(AccessMDB.Connect(Path.Combine(dir, "DB", "GridStyle.mdb")));
            // Dropping the table makes the loader below create it again.
            AccessMDB.doSQL("drop table tblPersonSetting");
            Assert.Empty(AccessMDB.doQuerySQL("t", "select name from sqlite_master where name = 'tblPersonSetting'").Tables[0].Rows);
            // The connection is closed so that LoadPersonalSettingFromMDB opens its own.
            CloseMDB();

            new LoadPersonalSettingFromMDB();

            // A return of 0 means the write went through.
            Assert.Equal(0, MDBPersonalSetting.SetMDBPersonalSetting("ConfirmOrder", "False"));
            Assert.Equal(0, MDBPersonalSetting.SetMDBPersonalSetting("MiniTradeColumn", "7"));
            // Writing the same key a second time replaces its value, so the read returns "9" and
            // not "7".
            Assert.Equal(0, MDBPersonalSetting.SetMDBPersonalSetting("MiniTradeColumn", "9"));
            Assert.Equal("9", MDBPersonalSetting.GetMDBPersonalSetting("MiniTradeColumn"));
            Assert.Null(MDBPersonalSetting.GetMDBPersonalSetting("NoSuchKey"));

            // Setting true first means the reload has to change it to false, read from the stored
            // "False".
            Global.PersonalSetting.ConfirmOrder = true;
            new LoadPersonalSettingFromMDB();
            Assert.False(Global.PersonalSetting.ConfirmOrder);
            // The stored text "9" comes back as the byte that MiniTradeColumn holds.
            Assert.Equal((byte)9, Global.PersonalSetting.MiniTradeColumn);
        }
        static object Call(object o, string method)
        {
            // The private handler is invoked with a null sender and EventArgs.Empty, as its event
            // would call it.
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void TheStyleDialogsRepairButtonClearsThisGridsStoredColumns()
        {
            // This private static set is shared by every TChangeStyleForm. Nulling it makes the
            // next dialog load the columns from the database.
            FieldInfo columnSettings = typeof(TChangeStyleForm).GetField("ColumnSettingDataSet", BindingFlags.NonPublic | BindingFlags.Static);
            new LoadPersonalSettingFromMDB(); // the start makes GridStyle.mdb
            Assert.True(AccessMDB.Connect(Path.Combine(dir, "DB", "GridStyle.mdb")));
            // This row is for this grid, and the next one is for another grid. Only this one must
            // be gone after the repair button.
            AccessMDB.doSQL("insert into tblColumnSetting values ('Form_grid1', 'acno', '帳號', 0, 1)");
            AccessMDB.doSQL("insert into tblColumnSetting values ('Form_grid2', 'acno', '帳號', 0, 1)");
            CloseMDB();
            var host = new Form();
            var grid = new C1.Win.C1FlexGrid.C1FlexGrid { Name = "grid1" };
            host.Controls.Add(grid);
            grid.Cols.Count = 1;
            grid.Cols[0].Name = "acno"; grid.Cols[0].Caption = "帳號";
            string xml = Path.Combine(Application.StartupPath, "FormSetting", "ColumnSetting", "tblColumnSetting.xml");
            // The dialog may write this XML beside the program, so it is deleted afterwards only
            // if the test created it.
            bool hadXml = File.Exists(xml);
            try
            {
                columnSettings.SetValue(null, null);
                var dialog = new TChangeStyleForm(grid, false);
                Call(dialog, "TChangeStyleForm_Load");
                // The repair handler deletes the stored columns of this grid alone, as the query
                // below shows.
                Call(dialog, "btnDefault_Click");
                dialog.Dispose();
                Assert.True(AccessMDB.Connect(Path.Combine(dir, "DB", "GridStyle.mdb")));
                Assert.Equal(new[] { "Form_grid2" }, AccessMDB.doQuerySQL("t", "select Form_Grid from tblColumnSetting").Tables[0].Rows
                    .Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
            }
            finally
            {
                columnSettings.SetValue(null, null);
                host.Dispose();
                if (!hadXml && File.Exists(xml)) File.Delete(xml);
            }
        }

        [Fact]
        public void AColumnShownInTheStyleDialogIsShownWhenTheDialogIsReopened()
        {
            FieldInfo columnSettings = typeof(TChangeStyleForm).GetField("ColumnSettingDataSet", BindingFlags.NonPublic | BindingFlags.Static);
            string folder = Path.Combine(Application.StartupPath, "FormSetting", "ColumnSetting");
            // This records whether FormSetting already existed, so the cleanup deletes the whole
            // folder only when this test made it, and otherwise only the XML.
            bool made = !Directory.Exists(Path.Combine(Application.StartupPath, "FormSetting"));
            Directory.CreateDirectory(folder); // as MainFrm_Load makes it
            new LoadPersonalSettingFromMDB(); // the start makes GridStyle.mdb
            var host = new Form();
            var grid = new C1.Win.C1FlexGrid.C1FlexGrid { Name = "grid1" };
            host.Controls.Add(grid);
            grid.Cols.Count = 2;
            grid.Cols[0].Name = "acno"; grid.Cols[0].Caption = "帳號";
            grid.Cols[1].Name = "price"; grid.Cols[1].Caption = "價格";
            try
            {
                columnSettings.SetValue(null, null);
                var dialog = new TChangeStyleForm(grid, false);
                Call(dialog, "TChangeStyleForm_Load"); // both columns are new to this grid: listed hidden
                Assert.Equal(2, Field<TListBox>(dialog, "FHideList").Items.Count);
                // Index 1 is the "price" column, which the two handlers below move to the shown
                // list and then save.
                Field<TListBox>(dialog, "FHideList").SelectedIndex = 1;
                Call(dialog, "FShowButton_Click");
                Call(dialog, "FOkButton_Click");
                dialog.Dispose();

                columnSettings.SetValue(null, null); // as after a restart
                var reopened = new TChangeStyleForm(grid, false);
                Call(reopened, "TChangeStyleForm_Load");
                // After the reload, "price" is shown and "acno" stays hidden.
                Assert.NotNull(Field<TListBox>(reopened, "FShowList").GetItemByColName("price", true));
                Assert.Null(Field<TListBox>(reopened, "FShowList").GetItemByColName("acno", true));
                reopened.Dispose();
            }
            finally
            {
                columnSettings.SetValue(null, null);
                host.Dispose();
                if (made) Directory.Delete(Path.Combine(Application.StartupPath, "FormSetting"), true);
                else File.Delete(Path.Combine(folder, "tblColumnSetting.xml"));
            }
        }

        // The style dialog opened while its DB/GridStyle.mdb cannot be opened (no DB folder under the install
        // folder): the open's error is shown and the dialog closes, nothing thrown; a grid laid out from the
        // stored columns keeps its own.
        [Fact]
        public void TheStyleDialogClosesWhenItsDatabaseCannotBeOpened()
        {
            FieldInfo columnSettings = typeof(TChangeStyleForm).GetField("ColumnSettingDataSet", BindingFlags.NonPublic | BindingFlags.Static);
            // No DB folder exists under this path, so GridStyle.mdb cannot be opened.
            Global.BRIVATIXPath = Path.Combine(dir, "nowhere") + Path.DirectorySeparatorChar;
            var host = new Form();
            var grid = new C1.Win.C1FlexGrid.C1FlexGrid { Name = "grid1" };
            host.Controls.Add(grid);
            var shown = new List<string>();
            // A Windows Forms timer ticks on the UI thread inside ShowDialog's loop. It closes the
            // first visible modal form that is not the dialog, or the dialog itself after five
            // seconds.
            var closer = new Timer { Interval = 50 };
            DateTime late = DateTime.Now.AddSeconds(5);       // a dialog still open by then is closed as a user would
            closer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Visible && f.Modal && (!(f is TChangeStyleForm) || DateTime.Now > late)) { shown.Add(f.GetType().Name); f.Close(); break; }
            };
            try
            {
                columnSettings.SetValue(null, null);      // no dialog has opened yet
                closer.Start();
                using (var dialog = new TChangeStyleForm(grid, false))
                    Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                // Only the message box was closed by the timer, so the dialog closed itself before
                // the deadline.
                Assert.Equal(new[] { "MessageBoxForm" }, shown);   // the open's error, and no dialog left open

                // a screen that lays out its grid from the stored columns as it opens ([7303_1], [7408], [7303_9])
                grid.Cols.Count = 1;
                // ModifyField with the unreachable database leaves the grid's single column in
                // place.
                new TChangeStyleForm(grid, false).ModifyField();
                Assert.Equal(1, grid.Cols.Count);
            }
            finally
            {
                // The timer is disposed before the host form, so no late tick runs during cleanup.
                closer.Dispose();
                host.Dispose();
            }
        }
    }
}
