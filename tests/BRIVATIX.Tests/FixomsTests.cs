// 005 FIXOMS (FIXOMS.dll) as 008 starts it: Global.SYSStartJAS against the JAS1 stand-in
// (stubs/JAS1Server) on 127.0.0.1 and an ephemeral port.
// SYSStartJAS runs once per process, so one fixture starts the desk (on its own UI thread, in a
// temp working directory: FIXOMS writes under it and deletes old dated folders there). The
// class runs alone (its collection is not parallelised), and the working directory comes back
// at the end.
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FIXOMS;
using Xunit;

/// <summary>
/// Runs the FIXOMS desk end to end against a local JAS1 server. The fixture starts the server on an
/// OS-chosen port, writes an ini pointing at it into a temp working directory, and places one order
/// before logon. It then starts the desk on its own STA thread, which keeps a message loop running.
/// Tests send server commands, poll desk state through UI-thread checks in WaitFor, and click form
/// buttons through Click, whose timer answers any message box. Dispose stops the server and
/// restores the original working directory.
/// </summary>
public sealed class FixomsDesk : IDisposable
{
    /// <summary>
    /// Port 0 lets the OS pick a free port, so Start must run before the ini is written: that is
    /// when Server.Port gets the real port number.
    /// </summary>
    public readonly JAS1Server.Jas1Server Server = new JAS1Server.Jas1Server(0);
    public readonly string PreOrderID;
    public bool Started;
    /// <summary>
    /// This is read when the field is initialised, before the constructor changes the working
    /// directory, so it holds the caller's directory.
    /// </summary>
    private readonly string m_OldDir = Environment.CurrentDirectory;
    private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "fixoms-" + Guid.NewGuid().ToString("N"));

    public FixomsDesk()
    {
        Directory.CreateDirectory(Path.Combine(m_Dir, "ini"));
        // The working directory must change before SYSStartJAS so that relative paths such as
        // "ini" and the ini's BasePath resolve under the temp folder. The tests rely on this when
        // they read "ini/S1.ini".
        Environment.CurrentDirectory = m_Dir;
        Server.Start();
        File.WriteAllText(Path.Combine(m_Dir, "ini", "S1.ini"),
            "[Setting]\n[Order]\nGWDesc=JAS1\nGroup=TW\nBasePath=logOrder\nHost=127.0.0.1\nPort=" + Server.Port + "\n[OldUser]\n");
        // An order the server holds before the desk logs on comes back in the start-up replay.
        PreOrderID = Server.Command("order FIXC1 CL0001 2330 1 1000 550.5 ACC1");
        ManualResetEvent ready = new ManualResetEvent(false);
        Thread ui = new Thread(() =>
        {
            // SYSStartJAS runs on this thread, so the forms it creates belong to it. That is why
            // OnUi marshals through Global.frm533.Invoke.
            Global.SetBRIVATIXForm(new Form());
            Started = Global.SYSStartJAS("U1", "S1");
            // The event is set before Application.Run, which never returns while the loop is
            // alive. The constructor therefore waits only for start-up to finish.
            ready.Set();
            Application.Run();
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.IsBackground = true;
        ui.Start();
        // If 60 s pass first, WaitOne returns false and Started may still be false, which the
        // first test asserts on.
        ready.WaitOne(60000);
    }

    /// <summary>
    /// Invoke blocks the test thread until f has run on the desk's UI thread, so frm533 must
    /// already exist.
    /// </summary>
    public T OnUi<T>(Func<T> f) { return (T)Global.frm533.Invoke(f); }

    /// <summary>
    /// Runs a click on the UI thread and answers each message box it opens with
    /// <paramref name="answer"/>; returns the boxes' captions.
    /// </summary>
    public string Click(Action click, DialogResult answer = DialogResult.OK)
    {
        return OnUi(() =>
        {
            string captions = "";
            // A WinForms timer ticks on the UI thread. While click shows a modal box, that box's
            // own message loop keeps pumping, so Tick still fires every 200 ms and can close it.
            // Each tick answers at most one box and appends its caption, for example "[Confirm]".
            // An empty result means no box appeared.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name.Contains("MessageBox")) { captions += "[" + f.Text + "]"; f.DialogResult = answer; return; }
            };
            t.Start();
            try { click(); }
            finally { t.Dispose(); }
            return captions;
        });
    }

    public bool WaitFor(Func<bool> cond, int ms = 15000)
    {
        // The condition is polled every 100 ms, 15 s by default. Each check runs on the UI thread,
        // so it reads the desk's tables without racing the desk's own updates.
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < end)
        {
            if (OnUi(cond)) return true;
            Thread.Sleep(100);
        }
        return false;
    }

    public DataRow Order(string orderID)
    {
        // Select filters on OrderID and returns the first match, or null when there is none.
        // Callers wrap this in OnUi or WaitFor.
        DataRow[] rows = Global.DtOrderManual.Select("OrderID='" + orderID + "'");
        return rows.Length > 0 ? rows[0] : null;
    }

    /// <summary>Selects the order's row on the Pending tab and clicks a 533 button.</summary>
    public string ClickOnPending(string orderID, string button)
    {
        return Click(() =>
        {
            FIXOMS533JAS f = Global.frm533;
            TabControl tabs = (TabControl)Field(f, "tabControl1");
            tabs.SelectedTab = tabs.TabPages["tabPagePending"];
            C1.Win.C1FlexGrid.C1FlexGrid grid = (C1.Win.C1FlexGrid.C1FlexGrid)Field(f, "c1FlexGrid_Pending");
            // Rows start after the fixed header rows. Each row is selected only if its OrderID
            // matches, so every other row is deselected.
            for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++)
                grid.Rows[r].Selected = grid[r, "OrderID"].ToString() == orderID;
            ((Button)Field(f, button)).PerformClick();
        });
    }

    public static object Field(object o, string name)
    {
        // GetField returns null for an unknown name, and the following GetValue call then throws a
        // NullReferenceException.
        return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    public void Dispose()
    {
        // The temp directory is left in place; only the current directory is restored.
        Server.Stop();
        Environment.CurrentDirectory = m_OldDir;
    }
}

/// <summary>
/// The desk's Global state is process-wide, so tests sharing it must not run at the same time.
/// </summary>
[CollectionDefinition("FixomsDesk", DisableParallelization = true)]
public class FixomsDeskCollection { }

[Collection("FixomsDesk")]
public class FixomsTests : IClassFixture<FixomsDesk>
{
    private readonly FixomsDesk desk;

    public FixomsTests(FixomsDesk desk) { this.desk = desk; }

    [Fact]
    public void StartUpReplaysTheServersOrdersBeforeAnyUpload()
    {
        Assert.True(desk.Started);
        // ReSendDataIsDone is the desk's flag for the end of the start-up replay. The pre-logon
        // order must appear in DtOrderManual by then.
        Assert.True(desk.WaitFor(() => Global.ReSendDataIsDone && desk.Order(desk.PreOrderID) != null));
        Assert.Equal("A", desk.OnUi(() => desk.Order(desk.PreOrderID)["OrdStatus"].ToString()));
        // The ini's user section was renamed to the login.
        Assert.Contains("[U1]", File.ReadAllText(Path.Combine("ini", "S1.ini")));
    }

    [Fact]
    public void AnOrderFromTheServerReachesThePendingTable()
    {
        Assert.True(desk.WaitFor(() => Global.ReSendDataIsDone));
        string id = desk.Server.Command("order FIXC1 CL0002 2317 2 500 120 ACC2");
        // An order reaches the pending state once the desk's pending-status table holds its ID and
        // its row exists.
        Assert.True(desk.WaitFor(() => FIXParser.htCheckPendingStatus.ContainsKey(id) && desk.Order(id) != null));
    }

    [Fact]
    public void ARefreshOfThePendingGridKeepsTheTradersSelection()
    {
        Assert.True(desk.WaitFor(() => Global.ReSendDataIsDone));
        string a = desk.Server.Command("order FIXC1 CL0005 1101 1 1000 40 ACC5");
        string b = desk.Server.Command("order FIXC1 CL0006 1102 2 1000 41 ACC6");
        string c = desk.Server.Command("order FIXC1 CL0007 1103 1 1000 42 ACC7");
        Assert.True(desk.WaitFor(() => desk.Order(a) != null && desk.Order(b) != null && desk.Order(c) != null));
        C1.Win.C1FlexGrid.C1FlexGrid grid = (C1.Win.C1FlexGrid.C1FlexGrid)FixomsDesk.Field(Global.frm533, "c1FlexGrid_Pending");
        Action<string[]> select = ids =>
        {
            for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++)
                grid.Rows[r].Selected = Array.IndexOf(ids, grid[r, "OrderID"].ToString()) >= 0;
        };
        desk.OnUi(() =>
        {
            select(new[] { a });
            // The trader's click saves the selection; then the grid holds two other rows selected.
            typeof(FIXOMS533JAS).GetMethod("c1FlexGrid_Pending_MouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Global.frm533, new object[] { grid, null });
            select(new[] { b, c });
            return true;
        });
        // A new order arriving refreshes the pending grid. Afterwards the selected IDs,
        // concatenated, must equal a alone rather than b and c.
        string d = desk.Server.Command("order FIXC1 CL0008 1104 2 1000 43 ACC8");
        Assert.True(desk.WaitFor(() => desk.Order(d) != null));
        Assert.Equal(a, desk.OnUi(() =>
        {
            string sel = "";
            for (int i = 0; i < grid.Rows.Selected.Count; i++) sel += grid.Rows.Selected[i]["OrderID"];
            return sel;
        }));
    }

    [Fact]
    public void AcceptSendsUAcceptAndTheFillReportFillsTheOrder()
    {
        Assert.True(desk.WaitFor(() => Global.ReSendDataIsDone));
        string id = desk.Server.Command("order FIXC1 CL0003 2454 1 2000 800 ACC3");
        Assert.True(desk.WaitFor(() => desk.Order(id) != null));
        // An empty string means Accept opened no message box.
        Assert.Equal("", desk.ClickOnPending(id, "btnAccept"));
        Assert.True(desk.WaitFor(() => desk.Order(id)["OrdStatus"].ToString() == "0" && desk.Order(id)["Trader"].ToString() == "U1"));
        // Waiting for the desk's upload-in-progress table to empty ensures the accept has been
        // handled before the fill arrives.
        Assert.True(desk.WaitFor(() => FIXParser.htUpLoadDataProcessing.Count == 0));
        desk.Server.Command("fill " + id + " 2000 801.5");
        Assert.True(desk.WaitFor(() => desk.Order(id)["OrdStatus"].ToString() == "2"));
        Assert.Equal(2000, desk.OnUi(() => (int)desk.Order(id)["CumQty"]));
    }

    [Fact]
    public void RejectWithAReasonRejectsTheOrder()
    {
        Assert.True(desk.WaitFor(() => Global.ReSendDataIsDone));
        string id = desk.Server.Command("order FIXC1 CL0004 2603 2 300 45 ACC4");
        Assert.True(desk.WaitFor(() => desk.Order(id) != null));
        // Reject opens window 535, where the reason is entered and confirmed.
        Assert.Equal("", desk.ClickOnPending(id, "btnReject"));
        // 535 asks "Are you sure ...?": Yes.
        Assert.Equal("[Confirm]", desk.Click(() =>
        {
            ((TextBox)FixomsDesk.Field(FormManager.Window535, "txtReason")).Text = "no limit";
            ((Button)FixomsDesk.Field(FormManager.Window535, "btnActive")).PerformClick();
        }, DialogResult.Yes));
        // The rejected order must leave the pending-status table.
        Assert.True(desk.WaitFor(() => desk.Order(id)["OrdStatus"].ToString() == "8"));
        Assert.False(FIXParser.htCheckPendingStatus.ContainsKey(id));
    }

    [Fact]
    public void APlacedRowKeepsTheMessagesHandlInst()
    {
        Assert.True(desk.WaitFor(() => Global.ReSendDataIsDone));
        DataTable dt = new DataTable();
        StoreDetail.CreateOrderDT_Col_Place(ref dt);
        DataRow dr = dt.NewRow();
        string msg = "";
        string dma = desk.OnUi(() =>
        {
            FIXParser.SetFIXSource("35=8\u000121=1\u000154=1\u000155=2330\u000138=1000\u000144=550\u000139=0\u0001150=0\u0001");
            FIXOMS.F500.Orders.dr_Cols_Place(ref dr, ref msg);
            return dr["HandlInst"].ToString();
        });
        Assert.Equal("1", dma);
        // A HandlInst of '1' must not count as a manual order.
        Assert.False(FIXOMS.F500.Orders.IsManual(dma[0]));
    }

    [Fact]
    public void ExportOfRejectedOrdersWritesAnXlsThatNpoiReadsBack()
    {
        Directory.CreateDirectory(Global.P90_LogToday);
        // The source file is tab-separated text with an .xls name: one header row and one data
        // row.
        File.WriteAllText(Path.Combine(Global.P90_LogToday, "RejectOrder.xls"), "H1\tH2\nACC1\t2330\n");
        // With no EXCEL.EXE the export ends in a message box ("Export ok. path : ...").
        desk.Click(() => FIXOMS.F500.Orders.ExportOrderRejected());
        string[] files = Directory.GetFiles(Global.P80_ExportToday, "RejectOrder_*.xls");
        Assert.Single(files);
        using (FileStream fs = File.OpenRead(files[0]))
        {
            NPOI.HSSF.UserModel.HSSFWorkbook wb = new NPOI.HSSF.UserModel.HSSFWorkbook(fs);
            // The exported sheet is expected to hold "2330" at its third row, second column.
            Assert.Equal("2330", wb.GetSheetAt(0).GetRow(2).GetCell(1).StringCellValue);
        }
    }
}
