using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BRIVATIX.Tests
{
    /// <summary>
    /// A CD (parent) order sends its next lot once the report of the last one came
    /// back: the row that the list's lot leaves in the order table (BRIVATIXOrderLib.OrderNewRecord)
    /// carries the parent's SNID as its ListID, so the list's order-report handler counts it.
    /// </summary>
    public class CdReportTests
    {
        [Fact]
        public void TheReportOfACdLotIsCountedAndTheNextLotGoesOut()
        {
            using (var desk = new OrderDesk())
            using (var list = new CDWizardList())
            {
                MethodInfo tick = typeof(CDWizardList).GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic);
                string sn = CDWizard2.GenSNID();
                try
                {
                    list.InitCDList();
                    DataRow cd = CDWizardList.cdList.NewRow();
                    cd["Doing"] = true; cd["Status"] = "0"; cd["SNID"] = sn; cd["Account"] = OrderDesk.Account + "-" + OrderDesk.Sales;
                    cd["BS"] = "B"; cd["Symbol"] = OrderDesk.Symbol; cd["TotalLot"] = "3"; cd["LastLot"] = "3"; cd["SendedLot"] = "0"; cd["TrdCount"] = "0";
                    cd["_SendType"] = "0"; cd["_StartType"] = "0"; cd["_ST"] = DateTime.Now.AddMinutes(-1); cd["_ET"] = DateTime.Now.AddHours(1);
                    cd["_OrderType"] = "2"; cd["_txtInterval"] = "1"; cd["_canSend"] = true;   // one lot a second
                    CDWizardList.cdList.Rows.Add(cd);

                    tick.Invoke(list, new object[] { null, EventArgs.Empty });   // its first pass notes the price
                    tick.Invoke(list, new object[] { null, EventArgs.Empty });
                    // the lot's acknowledgement, as ThreadCallBack.SocketOrder leaves its row and hands it on (GotOrder_7205)
                    DataRow lot = Assert.Single(Global.OrderTable.Select());
                    lot["status"] = "委託"; lot["order_no"] = "00007";
                    typeof(CDWizardList).GetMethod("Order_ItemChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { lot });
                    Assert.Equal(new[] { "1", "2" }, new[] { cd["SendedLot"].ToString(), cd["LastLot"].ToString() });

                    Thread.Sleep(1100);
                    tick.Invoke(list, new object[] { null, EventArgs.Empty });
                    Assert.True((bool)cd["Doing"]);
                    Assert.Equal(new[] { sn, sn }, desk.Sent().ConvertAll(o => o.ListID).ToArray());
                }
                finally
                {
                    OrderScreenTests.EndCdList(list);
                }
            }
        }

        /// <summary>
        /// [7224] 母單清單 (CDWizardList3): once the list has ticked and 全部取消 stopped it, a tick of a row's
        /// 執行 box starts the timer again, so the row runs.
        /// </summary>
        [Fact]
        public void ARowTickedAfterAllWereStoppedRestartsTheList3Timer()
        {
            Global.swTraceLog = StreamWriter.Null;
            var folder = new GridTests.GridStyleFolder();   // the grid's style form reads its GridStyle.mdb
            var list = new CDWizardList3();
            var timer = list.timer1;
            try
            {
                list.InitCDList();
                typeof(CDWizardList3).GetMethod("ShowGrid", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, null);   // as its Load binds the grid
                DataRow cd = CDWizardList3.cdList.NewRow();
                cd["Doing"] = false; cd["Status"] = "0"; cd["SNID"] = "CD0000041"; cd["Symbol"] = OrderDesk.Symbol;
                CDWizardList3.cdList.Rows.Add(cd);
                typeof(CDWizardList3).GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { null, EventArgs.Empty });
                typeof(CDWizardList3).GetMethod("btnOver_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { null, EventArgs.Empty });
                Assert.False(timer.Enabled);

                // the box's click as the grid takes it from the mouse: down ticks the box, then the click
                var grid = (C1.Win.C1FlexGrid.C1FlexGrid)typeof(CDWizardList3).GetField("SmartOrderGrid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list);
                System.Drawing.Rectangle box = grid.GetCellRect(grid.Rows.Fixed, grid.Cols["Doing"].Index);
                var click = new MouseEventArgs(MouseButtons.Left, 1, box.X + box.Width / 2, box.Y + box.Height / 2, 0);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { click });
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { click });

                Assert.True((bool)cd["Doing"]);
                Assert.True(timer.Enabled);
            }
            finally
            {
                timer.Stop();
                ThreadCallBack.GotOrder_7205 -= (Global.EventHandlerArg1)Delegate.CreateDelegate(typeof(Global.EventHandlerArg1), list, "Order_ItemChanged");
                OIReport.GotTrade_7205 -= (Global.EventHandlerArg2)Delegate.CreateDelegate(typeof(Global.EventHandlerArg2), list, "Trade_ItemChanged");
                CDWizardList3.cdList = new DataTable("CDList");
                list.Dispose();
                folder.Dispose();
                Global.swTraceLog = null;
            }
        }

        /// <summary>
        /// [7224] 母單清單 (CDWizardList3): a running row sends its lot under its own SNID, and the lot's
        /// acknowledgement counts it and lets the next lot go.
        /// </summary>
        [Fact]
        public void AList3RowSendsItsLotAndItsReportLetsTheNextGo()
        {
            using (var desk = new OrderDesk())
            {
                var list = new CDWizardList3();
                string sn = CDWizard3.GenSNID();
                try
                {
                    list.InitCDList();
                    DataRow cd = List3Row(sn, OrderDesk.Account + "-" + OrderDesk.Sales, "3");
                    cd["_canSend"] = true;
                    CDWizardList3.cdList.Rows.Add(cd);
                    MethodInfo tick = typeof(CDWizardList3).GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic);
                    tick.Invoke(list, new object[] { null, EventArgs.Empty });   // its first pass notes the price
                    tick.Invoke(list, new object[] { null, EventArgs.Empty });
                    Assert.Equal(sn, Assert.Single(desk.Sent()).ListID);

                    Ack(list, Assert.Single(Global.OrderTable.Select()), "00007");
                    Assert.Equal(new[] { "1", "2", "True" }, new[] { cd["SendedLot"].ToString(), cd["LastLot"].ToString(), cd["_canSend"].ToString() });
                }
                finally
                {
                    EndList3(list);
                }
            }
        }

        /// <summary>
        /// [7224] a group's row without account (SNID CD12345670) sends its lot to each account row of the group
        /// (CD12345671, CD12345672); the acknowledgements reach the group's row, which may then send its next lot,
        /// and each account's row.
        /// </summary>
        [Fact]
        public void TheAcksOfAGroupsLotReachTheGroupsRow()
        {
            using (var desk = new OrderDesk())
            {
                Global.DsAccount.Tables[0].Rows.Add("7654321", OrderDesk.Sales, "7654321-" + OrderDesk.Sales, "F00", "F000000", "N", "100");
                var list = new CDWizardList3();
                try
                {
                    list.InitCDList();
                    DataRow group = List3Row("CD12345670", "-", "4");
                    group["_canSend"] = false;                  // as the tick leaves it once the lot is out
                    CDWizardList3.cdList.Rows.Add(group);
                    foreach (string account in new[] { "1", "2" })
                    {
                        DataRow row = List3Row("CD1234567" + account, (account == "1" ? OrderDesk.Account : "7654321") + "-" + OrderDesk.Sales, "0");
                        row["GSNID"] = "CD1234567";
                        CDWizardList3.cdList.Rows.Add(row);
                    }
                    list.SendOrder(new CDInfo2 { SN = "CD12345670", Account = "", Saleid = "", GSNLis = "CD12345671,CD12345672", SendKind = Order.YOrder.LimitEnum.市價,
                        NextLot = 1, LastLot = 4, Packet = new TMessagePacket { Symbol = OrderDesk.Symbol } });
                    Assert.Equal(2, desk.Sent().Count);

                    int no = 7;
                    foreach (DataRow lot in Global.OrderTable.Select()) Ack(list, lot, "0000" + no++);
                    Assert.Equal(new[] { "2", "2", "True" }, new[] { group["SendedLot"].ToString(), group["LastLot"].ToString(), group["_canSend"].ToString() });
                    Assert.Equal(new[] { "1", "1" }, CDWizardList3.cdList.Select("GSNID='CD1234567'").Select(r => r["SendedLot"].ToString()).ToArray());
                }
                finally
                {
                    EndList3(list);
                }
            }
        }

        /// <summary>
        /// [7224] the acknowledgement of a lot of a group's account row (CD12345671, beside the group's CD12345670)
        /// is counted on that row.
        /// </summary>
        [Fact]
        public void TheAckOfAGroupAccountRowsLotIsCounted()
        {
            using (var desk = new OrderDesk())
            {
                var list = new CDWizardList3();
                try
                {
                    list.InitCDList();
                    foreach (string sn in new[] { "CD12345670", "CD12345671" })
                    {
                        DataRow row = List3Row(sn, OrderDesk.Account + "-" + OrderDesk.Sales, "3");
                        row["GSNID"] = "CD1234567";
                        CDWizardList3.cdList.Rows.Add(row);
                    }
                    DataRow lot = Global.OrderTable.NewRow();                 // the report of the row's own lot
                    lot["acno"] = OrderDesk.Account; lot["sales_id"] = OrderDesk.Sales; lot["orig_qty"] = 1; lot["ListID"] = "CD12345671";
                    Ack(list, lot, "00007");
                    Assert.Equal("1", CDWizardList3.cdList.Select("SNID='CD12345671'")[0]["SendedLot"].ToString());
                }
                finally
                {
                    EndList3(list);
                }
            }
        }

        /// <summary>
        /// [7224] 新增 opens a CD wizard (CDWizard3) in a manual-order window. Its data saved once from 00:00:00 to
        /// 23:59:59, then 儲存並執行 with the end hour changed to 25: the save fails, the user is told, and the row
        /// does not run.
        /// </summary>
        [Fact]
        public void CdWizard3ThatCannotSaveTellsAndDoesNotRun()
        {
            using (var desk = new OrderDesk())
            using (var service = new WebService())             // the settings
            using (var host = new BRIVATIX72052())
            using (var list = new CDWizardList())
            using (var main = new MainFrm())
            using (var wizardForm = new Form())
            {
                MainFrm frmMain = Global.frmMain;
                YMFMSG msg = Global.BrivatixMsg;
                try
                {
                    IntPtr handle = main.Handle;                   // lib.ShowErrorBox invokes on the main window
                    Global.frmMain = main;
                    Global.BrivatixMsg = new YMFMSG();
                    main.Frm7224CD = list;
                    var mini = host.miniTradePlus1;                // the window as its Load wires it up
                    mini.UcGroupAccount = host.UcGroupAccount; mini.comOpenClose = host.comOpenClose; mini.cbxInside = host.cbxInside;
                    mini.txtQty = host.numberScroll1.txtQty; mini.lblPosition = host.lblPosition; mini.panel1 = host.panel1;
                    host.infoOIProfit1.UcGroupAccount = host.infoAvgPrice1.UcGroupAccount = host.infoTotalProfit1.UcGroupAccount = host.UcGroupAccount;
                    host.infoCloseProfit1.UcGroupAccount = host.infoTotalProfitOneSymbol1.UcGroupAccount = host.UcGroupAccount;
                    host.isManualOrder = mini.isManualOrder = true;
                    mini.SetSymbol(new TMessagePacket { Symbol = OrderDesk.Symbol });
                    host.Packet = new TMessagePacket { Symbol = OrderDesk.Symbol };   // the window holds the product and its quote
                    object quotes = typeof(BRIVATIX72052).GetField("symbolHelperA", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host);
                    quotes.GetType().GetField("currentPacket", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(quotes, host.Packet);
                    mini.ManualOrderListID = CDWizard3.GenSNID();
                    var wizard = new CDWizard3(mini.wizardSetting, "", "", "", wizardForm);
                    wizardForm.Controls.Add(wizard);
                    wizardForm.Show();                             // its Load makes the wizard's row
                    Func<string, Control> field = name => (Control)typeof(CDWizard3).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard);
                    wizard.accoutCommoditySelect1.UcGroupAccount.SetAccount(null, OrderDesk.Account, OrderDesk.Sales);
                    field("tbxTotalLot").Text = "2";
                    foreach (var t in new[] { "txtTimeMinHH", "txtTimeMinmm", "txtTimeMinss" }) field(t).Text = "00";
                    field("txtTimeMaxHH").Text = "23"; field("txtTimeMaxmm").Text = "59"; field("txtTimeMaxss").Text = "59";
                    Assert.True(wizard.GetData());                 // what 儲存 reads, saved

                    field("txtTimeMaxHH").Text = "25";
                    typeof(CDWizard3).GetMethod("btnExec_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard, new object[] { null, EventArgs.Empty });
                    DataRow cd = (DataRow)typeof(CDWizard3).GetField("dr", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard);
                    Assert.False((bool)cd["Doing"]);
                    Assert.Contains("儲存失敗", string.Join("\n", ((ListView)typeof(YMFMSG).GetField("lvMSG", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Global.BrivatixMsg)).Items.Cast<ListViewItem>().Select(i => i.Text)));
                }
                finally
                {
                    list.timer1.Stop();
                    Global.BrivatixMsg.Dispose();
                    Global.BrivatixMsg = msg;
                    Global.frmMain = frmMain;
                    OrderScreenTests.EndCdList(list);
                }
            }
        }

        /// <summary>A running [7224] row of lots to send in the next hour, one a second at market.</summary>
        static DataRow List3Row(string sn, string account, string lots)
        {
            DataRow cd = CDWizardList3.cdList.NewRow();
            cd["Doing"] = true; cd["Status"] = "0"; cd["SNID"] = sn; cd["Account"] = account;
            cd["BS"] = "B"; cd["Symbol"] = OrderDesk.Symbol; cd["TotalLot"] = lots; cd["LastLot"] = lots; cd["SendedLot"] = "0"; cd["TrdCount"] = "0";
            cd["_SendType"] = "0"; cd["_StartType"] = "0"; cd["_ST"] = DateTime.Now.AddMinutes(-1); cd["_ET"] = DateTime.Now.AddHours(1);
            cd["_OrderType"] = "2"; cd["_txtInterval"] = "1"; cd["_canSend"] = true;
            return cd;
        }

        /// <summary>A lot's acknowledgement, as ThreadCallBack.SocketOrder leaves its row and hands it on (GotOrder_7205).</summary>
        static void Ack(CDWizardList3 list, DataRow lot, string orderNo)
        {
            lot["status"] = "委託"; lot["order_no"] = orderNo;
            typeof(CDWizardList3).GetMethod("Order_ItemChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { lot });
        }

        static void EndList3(CDWizardList3 list)
        {
            list.timer1.Stop();
            ThreadCallBack.GotOrder_7205 -= (Global.EventHandlerArg1)Delegate.CreateDelegate(typeof(Global.EventHandlerArg1), list, "Order_ItemChanged");
            OIReport.GotTrade_7205 -= (Global.EventHandlerArg2)Delegate.CreateDelegate(typeof(Global.EventHandlerArg2), list, "Trade_ItemChanged");
            CDWizardList3.cdList = new DataTable("CDList");
            CDWizardList3.CDInfoItem.Clear();
            CDWizardList3.dic_is觸發.Clear();
            CDWizardList3.sn2orders.Clear();
            list.Dispose();
        }

        /// <summary>
        /// Today's list is saved under the start folder when the list closes and read back by the next
        /// list's constructor (a restart the same day), its rows stopped and their status reset.
        /// </summary>
        [Fact]
        public void TodaysCdListIsThereAfterARestart()
        {
            string oldDir = Environment.CurrentDirectory;
            string folder = Path.Combine(Application.StartupPath, "FormSetting", "CDSetting");
            bool made = !Directory.Exists(Path.Combine(Application.StartupPath, "FormSetting"));
            Directory.CreateDirectory(folder); // as MainFrm_Load makes it
            Environment.CurrentDirectory = Application.StartupPath; // the README's start
            Global.swLog = Global.swTraceLog = StreamWriter.Null;
            var list = new CDWizardList();
            CDWizardList restarted = null;
            try
            {
                list.InitCDList();
                DataRow cd = CDWizardList.cdList.NewRow();
                cd["Doing"] = true; cd["Status"] = "2"; cd["SNID"] = "CD0000038"; cd["Symbol"] = OrderDesk.Symbol;
                cd["TotalLot"] = "3"; cd["SendedLot"] = "2"; cd["_canSend"] = false;
                CDWizardList.cdList.Rows.Add(cd);
                list.SaveSetting();
                CDWizardList.cdList = new DataTable("CDList");

                restarted = new CDWizardList();
                DataRow back = Assert.Single(CDWizardList.cdList.Select());
                Assert.Equal(new object[] { "CD0000038", false, "0", "0", "3" },
                    new object[] { back["SNID"], back["Doing"], back["Status"].ToString(), back["SendedLot"].ToString(), back["Balance"].ToString() });
            }
            finally
            {
                Environment.CurrentDirectory = oldDir;
                Global.swLog = Global.swTraceLog = null;
                if (made) Directory.Delete(Path.Combine(Application.StartupPath, "FormSetting"), true);
                else File.Delete(Path.Combine(folder, $"CDListSetting_{DateTime.Today:yyyyMMdd}.xml"));
                OrderScreenTests.EndCdList(list);
                list.Dispose();
                if (restarted != null) { OrderScreenTests.EndCdList(restarted); restarted.Dispose(); }
            }
        }
    }
}
