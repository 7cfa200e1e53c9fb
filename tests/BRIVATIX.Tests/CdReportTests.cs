using System;
using System.Data;
using System.IO;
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
