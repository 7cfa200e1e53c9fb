/*
 * Restores and saves the size, position and state of the main window and its child windows, reacts
 * to push-server messages, and opens the windows behind many menu items.
 * Global.FLastFormShowDataTable is the shared layout table. CreateLastFormShowDateTable builds it
 * once from GridStyle.mdb with FormName as its primary key. The two OpenLastForm overloads read
 * from it, and SaveFormShow rebuilds it through AddNewLastShowFormRecord and writes it back.
 * PushCallBack routes each push message to ThreadCallBack or to the quote and best-order tables.
 * Once the heartbeat count and load flags allow, PushLoadComplete runs a single time, stops the
 * rate timer and reopens the remembered windows.
 */
using System;
using System.Threading;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using C1.Win.C1FlexGrid;
using DallaTor;
using Mono.Data.Sqlite;
using BRIVATIX.UISetting;
using BRIVATIX.WebSite;

namespace BRIVATIX
{
    public partial class MainFrm : Form
    {
        /// <summary>
        /// Applies a saved layout row to a window that is already built. A saved state of 1
        /// (minimized), or a name with no matching row, leaves the window as it was.
        /// </summary>
        public void OpenLastForm(TBrivatixForm ActionForm)
        {
            // Rows.Find needs the FormName primary key that CreateLastFormShowDateTable sets, so
            // that table must already be built.
            DataRow oLastFormShow = Global.FLastFormShowDataTable.Rows.Find(ActionForm.Name);

            // When no saved row matches the exact name, an BRIVATIX7205 window whose name holds at
            // least two '|' separators falls back to the first saved row whose name shares the
            // text before the second '|'. For "BRIVATIX7205|A|B" the prefix searched is
            // "BRIVATIX7205|A".
            if (oLastFormShow == null && ActionForm.Name.StartsWith("BRIVATIX7205|") && ActionForm.Name.IndexOf('|', ActionForm.Name.IndexOf('|') + 1) > 0)
            {
                int pos = ActionForm.Name.IndexOf('|', ActionForm.Name.IndexOf('|') + 1);

                DataRow[] oLastFormShowRows = Global.FLastFormShowDataTable.Select("FormName like '" + ActionForm.Name.Substring(0, pos).Replace("'", "''") + "%'",
                    "FormName");

                if (oLastFormShowRows.Length > 0)
                {
                    oLastFormShow = oLastFormShowRows[0];
                }
            }

            if (oLastFormShow != null)
            {
                // The numbers follow the mapping written by AddNewLastShowFormRecord: 0 means
                // maximized and 2 means normal.
                if (Convert.ToInt32(oLastFormShow["WindowsState"]) == 0)
                {
                    ActionForm.WindowState = FormWindowState.Maximized;
                }
                else if (Convert.ToInt32(oLastFormShow["WindowsState"]) == 2)
                {
                    // The position and size are read as stored, then clamped so that part of the
                    // window stays reachable before they are applied.
                    int L = Convert.ToInt32(oLastFormShow["LeftPos"]);
                    int T = Convert.ToInt32(oLastFormShow["TopPos"]);
                    int w = Convert.ToInt32(oLastFormShow["WSize"]);
                    int h = Convert.ToInt32(oLastFormShow["HSize"]);

                    // For an MDI child the limits come from this main form's client area. A window
                    // pushed fully off the left edge, or above the top, is moved back to 0. One
                    // whose left edge starts within 20 pixels of the right side is pulled back so
                    // half its width shows. For example, with a client width of 1000, L = 990 and
                    // w = 400, the check 990 > 980 holds, so L becomes 1000 - 200 = 800.
                    if (ActionForm.IsMdiChild)
                    {
                        if (L + w < 0)
                        {
                            L = 0;
                        }

                        if (T < 0)
                        {
                            T = 0;
                        }

                        if (L > ClientRectangle.Width - 20)
                        {
                            L = ClientRectangle.Width - w / 2;
                        }

                        if (T > ClientRectangle.Height - 20)
                        {
                            T = ClientRectangle.Height - h / 2;
                        }
                    }
                    else
                    {
                        // 2018/05/18 改支援多螢幕
                        int left = Screen.AllScreens[0].WorkingArea.Left;
                        int top = Screen.AllScreens[0].WorkingArea.Top;
                        int right = Screen.AllScreens[0].WorkingArea.Right;
                        int bottom = Screen.AllScreens[0].WorkingArea.Bottom;
                        // Builds the bounding box of every screen's working area, starting from
                        // screen 0. Two side-by-side 1920-wide screens at 0 and 1920 give left = 0
                        // and right = 3840, so a window saved on the second screen keeps its
                        // place.
                        for (int i = 1; i < Screen.AllScreens.Length; ++i)
                        {
                            if (Screen.AllScreens[i].WorkingArea.Left < left)
                            {
                                left = Screen.AllScreens[i].WorkingArea.Left;
                            }

                            if (Screen.AllScreens[i].WorkingArea.Top < top)
                            {
                                top = Screen.AllScreens[i].WorkingArea.Top;
                            }

                            if (Screen.AllScreens[i].WorkingArea.Right > right)
                            {
                                right = Screen.AllScreens[i].WorkingArea.Right;
                            }

                            if (Screen.AllScreens[i].WorkingArea.Bottom > bottom)
                            {
                                bottom = Screen.AllScreens[i].WorkingArea.Bottom;
                            }
                        }

                        // These are the same four clamps as the MDI branch, measured against the
                        // combined screen box. With right = 3840, L = 3830 and w = 600, L becomes
                        // 3840 - 300 = 3540.
                        if (L + w < left)
                        {
                            L = left;
                        }

                        if (T < top)
                        {
                            T = top;
                        }

                        if (L > right - 20)
                        {
                            L = right - w / 2;
                        }

                        if (T > bottom - 20)
                        {
                            T = bottom - h / 2;
                        }
                    }
                    // Position is applied on every restore. Width and height below are applied
                    // only to resizable borders, so fixed-size windows keep their designed size.
                    ActionForm.Left = L;
                    ActionForm.Top = T;
                    //CGI的資料送單視窗不自動縮放大小
                    if (ActionForm.FormBorderStyle == FormBorderStyle.Sizable || ActionForm.FormBorderStyle == FormBorderStyle.SizableToolWindow)
                    {
                        ActionForm.Width = w;
                        ActionForm.Height = h;
                    }
                    // The window state is set to Normal after the bounds are assigned, and the
                    // window is then redrawn and its layout resumed.
                    ActionForm.WindowState = FormWindowState.Normal;
                    ActionForm.Refresh();
                    ActionForm.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Handles one saved row by name. The main window's own row is applied directly; any other
        /// name is reopened through ShowForm.
        /// </summary>
        public void OpenLastForm(string FormName, int LeftPos, int TopPos, int WSize, int HSize, int WndState)
        {
            if (FormName == this.Name)
            {
                if (WndState == 0)
                {
                    this.WindowState = FormWindowState.Maximized;
                }
                else if (WndState == 2)
                {
                    // A zero or negative saved size is ignored, so the main window keeps its
                    // current bounds.
                    if (WSize > 0 && HSize > 0)
                    {
                        if (LeftPos < 0)
                        {
                            LeftPos = 0;
                        }

                        if (TopPos < 0)
                        {
                            TopPos = 0;
                        }

                        // Negative coordinates become 0 and widths under 200 are raised to 200.
                        // Height is used as stored.
                        if (WSize < 200)
                        {
                            WSize = 200;
                        }

                        this.Left = LeftPos;
                        this.Top = TopPos;
                        this.Width = WSize;
                        this.Height = HSize;
                        // Called after the resize so the frequently-used-functions area follows
                        // the new main window width.
                        mm調整常用功能寬度();
                    }
                }
            }
            else
            {
                // Pending UI messages are processed before each saved window is opened.
                Application.DoEvents();
                // A row with an empty name opens nothing. Every other non-main name except the two
                // wizard lists has its "BRIVATIX" prefix removed before it is passed to
                // ShowForm.
                if (FormName == "") return;

                if (FormName == "CDWizardList" || FormName == "CDWizardList3")
                {
                    ShowForm(FormName);
                }
                else
                {
                    ShowForm(FormName.Substring(8));
                }
            }
        }

        /// <summary>
        /// Rebuilds the layout table from the windows open now, saves the other form settings, and
        /// writes the table back through the adapter.
        /// </summary>
        private void SaveFormShow()
        {
            // Clear drops every loaded row, so only windows recorded below end up in the table.
            Global.FLastFormShowDataTable.Clear();
            AddNewLastShowFormRecord(this.Name, this.Left, this.Top, this.Width, this.Height, this.WindowState);

            // The main window is recorded first, then each form it owns.
            foreach (Form frm in this.OwnedForms)
            {
                AddNewLastShowFormRecord(frm.Name, frm.Left, frm.Top, frm.Width, frm.Height, frm.WindowState);
            }

            //FormThreadList
            while (Global.FormThreadList.Count > 0)
            {
                // Each pass takes element 0 and never steps an index, so the loop ends only once
                // closing the forms brings the list count to zero.
                Form frm = Global.FormThreadList[0];
                AddNewLastShowFormRecord(frm.Name, frm.Left, frm.Top, frm.Width, frm.Height, frm.WindowState);
                // These forms live on their own threads (see Open74053), so Close is run on the
                // form's own thread through Invoke.
                frm.Invoke(new Global.EventHandlerArg0(frm.Close));
            }

            if (Global.是否使用Tick圖)
            {
                // When the flag is set, the chart window is always recorded as normal at 0,0 with
                // a 300 by 297 size, whatever its current bounds.
                AddNewLastShowFormRecord("BRIVATIXChartForm", 0, 0, 300, 297, FormWindowState.Normal);
            }
            
            //20110926 CGI視窗關閉即保存設定
            BRIVATIX7105.SaveLastFormSetting(System.IO.Path.Combine(Application.StartupPath, @"FormSetting"));
            // The main window's own options (Global.MainFrmSettig, read back by LoadFormSetting at start).
            Global.MainFrmSettig.SaveFormSetting(System.IO.Path.Combine(Application.StartupPath, @"FormSetting"));

            try
            {
                // The write is skipped when the connection, adapter, command builder or table was
                // never set up.
                if (FLastFormShowConn != null && FLastFormShowAdapter != null
                    && Global.FLastFormShowDataTable != null && FLastFormShowCB != null)
                {
                    // 語系區域問題會造成更新錯誤(因為collate帶錯)
                    FLastFormShowAdapter.Update(Global.FLastFormShowDataTable);
                }
            }
            catch (Exception e)
            {
                // On failure the FormName column is altered to varchar(255) and the update is
                // retried once outside any try, then the first exception is logged.
                new BRIVATIX.Boundary.MSAccessHelper().AlertColumn("GridStyle.mdb", "tblLastFormShow",
                        "FormName", "varchar(255)");
                FLastFormShowAdapter.Update(Global.FLastFormShowDataTable);
                Logger.TraceLog("記憶開啟視窗", e);
            }
        }

        /// <summary>
        /// Inserts or updates the row for FormName, so calling it twice with one name leaves a
        /// single row holding the later values.
        /// </summary>
        public void AddNewLastShowFormRecord(string FormName, int LeftPos, int TopPos, int WSize, int HSize,
            FormWindowState WndState)
        {
            DataRow row = Global.FLastFormShowDataTable.Rows.Find(new object[] { FormName });
            if (row == null)
            {
                row = Global.FLastFormShowDataTable.NewRow();
                row["FormName"] = FormName;
                Global.FLastFormShowDataTable.Rows.Add(row);
            }
            // Stores the window state as a number: minimized 1, maximized 0, anything else 2.
            // OpenLastForm reads these values back.
            if (WndState == FormWindowState.Minimized)
            {
                row["WindowsState"] = 1;
            }
            else if (WndState == FormWindowState.Maximized)
            {
                row["WindowsState"] = 0;
            }
            else
            {
                row["WindowsState"] = 2;
            }
            //FrmName 在 表單讀檔需使用 主程式不需要所以刪掉
            row["LeftPos"] = LeftPos;
            row["TopPos"] = TopPos;
            row["WSize"] = WSize;
            row["HSize"] = HSize;
            // IsShow is set to true on every row written here.
            row["IsShow"] = true;
        }

        /// <summary>
        /// Loads the 7105 settings, then builds the shared layout table and its adapter only when
        /// the table does not exist yet. It returns false if the database cannot be opened or
        /// filled.
        /// </summary>
        private bool CreateLastFormShowDateTable()
        {
            BRIVATIX7105.LoadLastFormSetting("FormSetting");

            // A second call finds the table already built and only repeats the settings load.
            if (Global.FLastFormShowDataTable == null)
            {
                // The connection is stored in a field because SaveFormShow needs it later to check
                // the write.
                if ((this.FLastFormShowConn = BRIVATIX.Boundary.TAccessMdb.OpenMdbFile(Global.BRIVATIXPath + "DB" + Path.DirectorySeparatorChar + "GridStyle.mdb")) == null)
                {
                    return false;
                }

                // Rows sort by state descending, so normal rows (2) come before minimized (1) and
                // maximized (0), then by name within each state.
                string commandString = "select * from tblLastFormShow order by WindowsState desc, FormName asc";

                FLastFormShowAdapter = null;
                FLastFormShowCB = null;
                try
                {
                    FLastFormShowAdapter = new SqliteDataAdapter(commandString, FLastFormShowConn);
                    Global.FLastFormShowDataTable = new DataTable("tblLastFormShow");
                    FLastFormShowAdapter.Fill(Global.FLastFormShowDataTable);

                    // The primary key lets Rows.Find look up windows by name, and it makes a
                    // second row with the same name fail when added.
                    Global.FLastFormShowDataTable.PrimaryKey = new DataColumn[] { Global.FLastFormShowDataTable.Columns["FormName"], };

                    // The command builder supplies the insert, update and delete commands that
                    // FLastFormShowAdapter.Update uses in SaveFormShow.
                    FLastFormShowCB = new SqliteCommandBuilder(FLastFormShowAdapter);
                }
                catch (Exception e)
                {
                    // On failure the adapter is dropped and the message is shown.
                    // Global.FLastFormShowDataTable may already have been assigned by then.
                    FLastFormShowAdapter = null;
                    MessageBox.Show(e.Message);

                    return false;
                }
            }

            return true;
        }

        #region 選單處理事件;本框架沒有遵守ms windows開發指引使用UI物件的OnClick事件
        /// <summary>
        /// Opens a new web browser child inside this MDI parent on each click; no earlier instance
        /// is reused.
        /// </summary>
        private void WebMenuItem_Click(object sender, EventArgs e)
        {
            TWebBrowser SubForm = new TWebBrowser();
            SubForm.MdiParent = this;
            SubForm.Show();
        }
        #endregion 選單處理事件

        #region 拉回處理

        /// <summary>
        /// Receives each push message and dispatches it by msgType. Message types that are not
        /// listed fall through with no effect beyond the status pictures.
        /// </summary>
        public void PushCallBack(int ConnId, int msgType, object item)
        {
            // Message types 15 and 16 show the error picture and stop processing.
            if (msgType == 16 || msgType == 15)
            {
                Pic_Err.Visible = true;
                Pic_Ok.Visible = false;
                return;
            }

            // Every other message type switches the status pictures back to OK before it is
            // handled.
            Pic_Err.Visible = false;
            Pic_Ok.Visible = true;

            int index = 0;

            try
            {
                switch (msgType)
                {
                    case 101:
                        // TimesHBeat counts only messages whose item is 20 and that arrive once
                        // Global.OrderTable exists. The second such message sets
                        // isPushServerLoadComplete and calls PushLoadComplete. Later messages of
                        // this type are ignored because the counter stays at 2.
                        if (TimesHBeat < 2)
                        {
                            if ((int)item == 20)
                            {
                                if (Global.OrderTable != null)
                                {
                                    TimesHBeat++;
                                    if (TimesHBeat == 2)
                                    {
                                        Global.isPushServerLoadComplete = true;
                                        Logger.TraceLog("PushLoadComplete TimesHBeat == 2");
                                        PushLoadComplete();
                                    }
                                }
                            }
                        }
                        break;
                    case 102:
                        // Quote, best-order and time-and-sales items are cast to their message
                        // types and handed to ThreadCallBack. An item of the wrong type throws and
                        // is logged by the catch below.
                        ThreadCallBack.PushServerQuote((YesClntSymL1)item);
                        break;

                    case 104:
                        ThreadCallBack.PushServerBestOrder((YesClntSymBestV2)item);
                        break;

                    case 103:
                        ThreadCallBack.PushServerTS((YesClntSymTS)item);
                        break;

                    case 301:
                        // Until the initial load completes, the first and the latest arrival times
                        // of these messages are kept for the timing line PushLoadComplete logs.
                        if (!Global.IsPushLoadComplete)
                        {
                            if (this.xx第一個回報的時間 == DateTime.MaxValue)
                            {
                                this.xx第一個回報的時間 = DateTime.Now;
                            }

                            this.xx最後收到回報時間 = DateTime.Now;
                        }

                        // cntRecData counts order and trade messages.
                        cntRecData += 1;
                        ThreadCallBack.PushServerOrder((YesClntOrd)item);
                        break;

                    case 302:
                        cntRecData += 1;
                        ThreadCallBack.PushServerTrade((YesClntTrd)item);
                        break;

                    case 1102:
                        // Each symbol is mapped through mm下午盤代碼轉為一般代碼 first, then a blank quote
                        // row is created only when the mapped symbol is not in the Quote table
                        // yet.
                        YesClntSym[] SymbolList = (YesClntSym[])item;

                        for (index = 0; index < SymbolList.Length; index++)
                        {
                            String Sym = mm下午盤代碼轉為一般代碼(SymbolList[index].Sym);

                            if (Global.Ds.Tables["Quote"].Rows.Find(Sym) == null)
                            {
                                ThreadCallBack.QuoteNewRow(Sym, "", "");
                            }
                        }
                        break;

                    case 2102:
                        // Zeroes the price, size and volume fields of the quote row for each
                        // mapped symbol. Symbols without a row are skipped.
                        var clear_quote = (YesClntSym[])item;

                        for (int i = 0; i < clear_quote.Length; ++i)
                        {
                            var sym4 = mm下午盤代碼轉為一般代碼(clear_quote[i].Sym);
                            var row = Global.Ds.Tables["Quote"].Rows.Find(sym4);

                            if (row != null)
                            {
                                row["Price"] = 0;
                                row["Diff"] = 0;
                                row["DiffPer"] = 0;
                                row["BidPrice"] = 0;
                                row["AskPrice"] = 0;
                                row["BidSize"] = 0;
                                row["AskSize"] = 0;
                                row["Volume"] = 0;
                                row["CumVolume"] = 0;
                            }
                        }
                        break;

                    case 2104:
                        var clear_BestOrder = (YesClntSym[])item;

                        for (int i = 0; i < clear_BestOrder.Length; ++i)
                        {
                            var sym1 = mm下午盤代碼轉為一般代碼(clear_BestOrder[i].Sym);

                            // Single quotes in the symbol are doubled so the Select filter string
                            // stays valid. Every matching best-order row has its bid and ask
                            // fields zeroed.
                            foreach (DataRow r in
                                Global.DsBestOrder.Tables["BestOrder"].Select("Sym = '" + sym1.Replace("'", "''") + "'"))
                            {
                                r["BidPrc"] = 0;
                                r["BidSz"] = 0;
                                r["AskPrc"] = 0;
                                r["AskSz"] = 0;
                            }
                        }
                        break;
                }
            }
            catch (Exception e1)
            {
                // Errors are written to the log and flushed instead of being rethrown to the
                // caller.
                Global.swLog.WriteLine("PushCallBack ERROR:" + e1.Message);
                Global.swLog.WriteLine(e1.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        //Key Value結構 來源 BRIVATIX2009-服務程式維護-商品對應參照處理-國內
        public string mm下午盤代碼轉為一般代碼(string sym)
        {
            // The mapping table is consulted first. A symbol with no entry comes back unchanged,
            // because a lookup miss leaves match null.
            var match = "";
            TMessagePacket.xx國內下午盤商品對映表.TryGetValue(sym, out match);
            if (match != null)
            {
                return match;
            }
            else
            {
                return sym;
            }
        }

        /// <summary>
        /// Finishes the initial push load exactly once, since the IsPushLoadComplete guard is set
        /// before the method ends. When any of the three order-route flags is on, it returns early
        /// until both load flags are true, so the last of the callers performs the work.
        /// </summary>
        public void PushLoadComplete()
        {
            if (!Global.IsPushLoadComplete)
            {
                //2018/01/26 With大一統API有自已的推送機制,看之前的注解，大一統推送壓著第3次心跳才送出去，所以第3次心跳第3次OID丟上去
                //2019/05/14 國內國外同時使用大一統或Speedy，PushLoadComplete等到國內國外四個推送完全後才呼叫
                if (Global.is國內使用大一統下單 || Global.is國外使用大一統下單 || Global.is國外使用Speedy下單)
                {
                    //大一統+條件單約數萬筆，故需等待Push，讓UI有穩定的畫面
                    if (!Global.isSpeedyPushLoadComplete) return;
                    if (!Global.isPushServerLoadComplete) return;
                }
                // Logs the span of the received messages. A first time of 09:00:00.000 and a last
                // time of 09:00:05.500 give total 5.5.
                Logger.TraceLog(String.Format("PushLoadComplete: {0} from:{1} to:{2} total:{3}",
                    cntReport, this.xx第一個回報的時間.ToString("HH:mm:ss.fff"), this.xx最後收到回報時間.ToString("HH:mm:ss.fff"),
                    (this.xx最後收到回報時間 - this.xx第一個回報的時間).TotalSeconds));

                // Writes one trace line per position row. A row that fails to format is skipped
                // without stopping the others.
                foreach (DataRow oIRow in Global.OIReport.Rows)
                {
                    try
                    {
                        Logger.TraceLog(String.Format("[回報後持倉]帳:{0} BS:{1} 商品:{2} {3} 口數:{4} 均價:{5}",
                            oIRow["Account"] + " " + oIRow["Trader"],
                            oIRow["BS"],
                            oIRow["Symbol"] + " " + oIRow["CP"],
                            oIRow["CP"].ToString() == "C" || oIRow["CP"].ToString() == "P" ? oIRow["StrikePrice"] : "",
                            oIRow["Lots"],
                            oIRow["AVGPrice"].ToString()));
                    }
                    catch (Exception)
                    {
                    }
                }

                // The rate timer is stopped and disposed here, and the guard set below keeps this
                // code from running again on the disposed timer.
                timerRecDataRate.AutoReset = false;
                timerRecDataRate.Stop();
                timerRecDataRate.Enabled = false;
                timerRecDataRate.Dispose();

                // The flag is set before LoadFormShow, so code the restored windows run already
                // sees the load as complete.
                Global.IsPushLoadComplete = true;

                // Reopens every remembered window now that the pushed data is in place.
                LoadFormShow(LoadStatus.SHOWALL);
                Application.DoEvents();

                //國內外 7806關閉
                try
                {
                    // Closes the 7806 window if it is still open. Any error from closing is
                    // ignored.
                    if (Frm7806 != null && !Frm7806.IsDisposed)
                    {
                        Frm7806.Close();
                    }
                }
                catch
                {
                }

                // Gives focus to the first owned form that implements IHotKey, and to no other.
                foreach (Form frm in Global.frmMain.OwnedForms)
                {
                    if (frm is IHotKey)
                    {
                        frm.Focus();
                        break;
                    }
                }

                frmMainLable1.Text = "視窗";

                // The label text is updated and stxfrm is hidden at the end.
                Global.frmMain.stxfrm.Hide();
            }
        }
        #endregion 拉回處理

        #region 再三使用的SQL Access寫入功能

        /// <summary>
        /// Writes pending changes of the non-foreign order and trade rows through their adapters.
        /// </summary>
        private void UpdateMDB()
        {
            try
            {
                // The Select filter passes only rows with is_foreign false, so the other rows are
                // not written here.
                Global.DaOrder.Update(Global.OrderTable.Select("is_foreign = false"));
                Global.DaTrade.Update(Global.TradeTable.Select("is_foreign = false"));

                // Once errors are being ignored, AcceptChanges marks every row unchanged, so rows
                // whose write failed are not sent again on later calls.
                if (IgnoreErrorWriteMDB)
                {
                    if (Global.DaOrder.ContinueUpdateOnError)
                    {
                        Global.OrderTable.AcceptChanges();
                    }

                    if (Global.DaTrade.ContinueUpdateOnError)
                    {
                        Global.TradeTable.AcceptChanges();
                    }
                }
            }
            catch (System.Data.DBConcurrencyException)
            {
                try
                {
                    Global.swLog.WriteLine(DateTime.Now.ToString("HH:mm:ss")
                    + " timerUpdateDB_Tick DBConcurrencyException");
                }
                catch
                {
                }

                // Each failure turns on ContinueUpdateOnError for one more adapter, the order
                // adapter first and the trade adapter on a later failure.
                if (!Global.DaOrder.ContinueUpdateOnError)
                {
                    Global.DaOrder.ContinueUpdateOnError = true;
                }
                else if (!Global.DaTrade.ContinueUpdateOnError)
                {
                    Global.DaTrade.ContinueUpdateOnError = true;
                }
            }
            catch (Exception err)
            {
                try
                {
                    Global.swLog.WriteLine(DateTime.Now.ToString("HH:mm:ss") +
                    " timerUpdateDB_Tick 寫入失敗:" + err.ToString());
                    Global.swLog.Flush();
                }
                catch
                {
                }
                //ContinueUpdateOnError
                if (!Global.DaOrder.ContinueUpdateOnError)
                {
                    Global.DaOrder.ContinueUpdateOnError = true;
                }
                else if (!Global.DaTrade.ContinueUpdateOnError)
                {
                    Global.DaTrade.ContinueUpdateOnError = true;
                }

                // Any error other than a concurrency error also switches on the AcceptChanges path
                // above for later calls.
                this.IgnoreErrorWriteMDB = true;
            }
        }

        #endregion 再三使用的SQL Access寫入功能

        #region 關閉Thread Program Run Time後的執行環境的工作事項
        /// <summary>
        /// Aborts each listed thread and waits up to 3000 ms for it to end. A thread still running
        /// after the wait is interrupted.
        /// </summary>
        public static void StopAllThread()
        {
            try
            {
                foreach (Thread th in Global.ThreadList)
                {
                    if (th != null)
                    {
                        // Because the catch wraps the whole loop, an exception from one thread
                        // skips the threads after it.
                        th.Abort();
                        if (!th.Join(3000))
                        {
                            th.Interrupt();
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Disposes and clears the three shared objects checked here. Each is checked for null
        /// first, so a second call does nothing.
        /// </summary>
        private void DropDataSet()
        {
            if (Global.Ds != null)
            {
                Global.Ds.Dispose();
                Global.Ds = null;
            }

            if (Global.DaOrder != null)
            {
                Global.DaOrder.Dispose();
                Global.DaOrder = null;
            }

            if (Global.DsCommodity != null)
            {
                Global.DsCommodity.Dispose();
                Global.DsCommodity = null;
            }
        }

        #endregion 關閉Thread Program Run Time後的執行環境的工作事項

        #region 交易人

        /// <summary>
        /// Creates a new 7207 window on every click instead of reusing the one in Frm7207.
        /// </summary>
        private void menuItem7207_Click(object sender, EventArgs e)
        {
            {
                Global.TraderStatisticsInfo["7207"] = "1";
                Frm7207 = new BRIVATIX7207();
                Frm7207.Show();
                Frm7207.TopLevel = true;
                Frm7207.Owner = this;
            }
        }

        private void menuItem7310_Click(object sender, EventArgs e)
        {
            // 7310 reuses the BRIVATIX7303_5 form, opened on page 13 instead of the page 10 that
            // menuItem7303_5 uses.
            if (Frm7310 == null || Frm7310.IsDisposed)
            {
                Frm7310 = new BRIVATIX7303_5();
                // Tabs are set before Show so the window opens on page 13 with them in place.
                Frm7310.SetFormsTab(FFormsTab);
                {
                    Frm7310.SeletedPageIndex = 13;
                }
                Frm7310.Show();
                Frm7310.TopLevel = true;
                Frm7310.Owner = this;
            }
            else
            {
                Frm7310.Focus();
            }
        }

        private void menuItem7310_1_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["7310"] = "1";
            {
                if (Frm7310_1 == null || Frm7310_1.IsDisposed)
                {
                    Frm7310_1 = new BRIVATIX7310_1();
                    Frm7310_1.Show();
                    Frm7310_1.TopLevel = true;
                    Frm7310_1.Owner = this;
                }
                else
                {
                    Frm7310_1.Focus();
                }
            }
        }

        private void menuItem7311_Click(object sender, EventArgs e)
        {
            // The window is created once with this form as its owner. Later clicks either show it
            // again when hidden or focus it when visible.
            if (Frm7311 == null || Frm7311.IsDisposed)
            {
                Frm7311 = new BRIVATIX7311();
                Frm7311.Owner = this;
            }
            if (!Frm7311.Visible)
            {
                Frm7311.SetFormsTab(FFormsTab);
                Frm7311.Show();
                Frm7311.TopLevel = true;
            }
            else
            {
                Frm7311.Focus();
            }
        }

        /// <summary>
        /// Reuses an open window by focusing it, or builds a new one on page 10 when none exists or
        /// the last one was disposed.
        /// </summary>
        public void menuItem7303_5_Click(object sender, EventArgs e)
        {
            if (Frm7303_5 == null || Frm7303_5.IsDisposed)
            {
                Frm7303_5 = new BRIVATIX7303_5();
                Frm7303_5.SetFormsTab(FFormsTab);
                Frm7303_5.SeletedPageIndex = 10;
                Frm7303_5.Show();
                Frm7303_5.TopLevel = true;
                Frm7303_5.Owner = this;
            }
            else
            {
                Frm7303_5.Focus();
            }
        }

        private void menuItem7303_6_Click(object sender, EventArgs e)
        {
        }


        #endregion 交易人

        #region 案件明細

        private void menuItem7208_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["7208"] = "1";
            // When CheckOpenedFormsCount returns false no window is opened. The usage flag above
            // is still set.
            if (!CheckOpenedFormsCount()) return;

            if (Frm7208 == null || Frm7208.IsDisposed)
            {
                Frm7208 = new BRIVATIX7208();
                Frm7208.SetFormsTab(FFormsTab);
                Frm7208.Show();
                Frm7208.TopLevel = true;
                Frm7208.Owner = this;
            }
            else
            {
                Frm7208.Focus();
            }
        }

        private void MainFrm_KeyDown(object sender, KeyEventArgs e)
        {
            if (ActiveMdiChild == null) return;

            // Only children whose direct base class is TBrivatixForm forward the key to
            // TBrivatixForm_KeyDown.
            if (ActiveMdiChild.GetType().BaseType.Name == "TBrivatixForm")
            {
                TBrivatixForm.TBrivatixForm_KeyDown(sender, e);
            }
        }
        #endregion 案件明細

        #region 申報交易

        private void menuItem7209_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["7209"] = "1";
            if (!CheckOpenedFormsCount()) return;

            if (Frm7209 == null || Frm7209.IsDisposed)
            {
                Frm7209 = new BRIVATIX7209();
                Frm7209.SetFormsTab(FFormsTab);
                Frm7209.Show();
                Frm7209.TopLevel = true;
                Frm7209.Owner = this;
            }
            else
            {
                Frm7209.Focus();
            }
        }
        #endregion 申報交易

        #region 實用資訊

        private void menuItem7804a_Click(object sender, EventArgs e)
        {
            if (Frm7804 == null || Frm7804.IsDisposed)
            {
                Frm7804 = new BRIVATIX7804();
                Frm7804.MdiParent = this;
                Frm7804.isAllLog = true;
                Frm7804.Show();
            }
            else
            {
                Frm7804.Focus();
            }
        }

        private void menuItem7804b_Click(object sender, EventArgs e)
        {
        }
        #endregion 實用資訊

        #region 交易統計

        internal void menuItem7222_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["7222"] = "1";
            if (Frm7222 == null || Frm7222.IsDisposed)
            {
                Frm7222 = new BRIVATIX7222();
                Frm7222.SetFormsTab(FFormsTab);
                Frm7222.Show();
                Frm7222.TopLevel = true;
                Frm7222.Owner = this;
            }
            else
            {
                Frm7222.Focus();
            }
        }

        private void menuItem7305_Click(object sender, EventArgs e)
        {
        }
        #endregion 交易統計

        #region 風險試算

        private void menuItem72051_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["72051"] = "1";
            Open72051("");
        }

        public void Open72051(String FormName)
        {
            // The presence of SpreadOrder.dll in the current directory picks which window opens.
            // Only the 72050 branch uses FormName, and the menu passes an empty name.
            if (File.Exists(Path.Combine(Environment.CurrentDirectory, "SpreadOrder.dll")))
            {
                BRIVATIX72050 f = new BRIVATIX72050();
                f.SetFormsTab(FFormsTab);
                f.Name = FormName;
                f.Show();
                f.TopLevel = true;
                f.Owner = this;
            }
            else
            {
                Frm72051 = new BRIVATIX72051();
                Frm72051.Show();
                Frm72051.TopLevel = true;
                Frm72051.Owner = this;
            }
        }
        #endregion 風險試算

        private void menuItem7601_Click(object sender, EventArgs e)
        {
            //整合作業 把交易資料庫那邊用到的功能改由程式執行
            string date = DateTime.Today.ToString("yyyy-MM-dd");
            // The first account row is the default but is always replaced by the dialog's choice.
            // Cancel returns before any service call.
            string acct = Global.DsAccount.Tables[0].Rows[0]["account"].ToString();
            SelectAccount fSel = new SelectAccount();
            if (fSel.ShowDialog() == DialogResult.Cancel)
                return;
            acct = fSel.Account;

            Logger.TraceLogFlush("account " + acct);
            Logger.TraceLogFlush("Url " + Global.wsRouting.ws.Url);

            // Three calls differ only by ActionCode. Each must return at least one table, since
            // Tables[0] is read below without a check.
            DataSet ds1 = Global.wsRouting.InvokeServiceReturnDataSet(
                new string[] { "ServiceName", "ActionCode", "Date", "Account", "Trader", "SymbolName" }
                , new string[] { "TradeData", "IndexK", date, acct, "0000", Global.FITX1stSymbol });
            DataSet ds2 = Global.wsRouting.InvokeServiceReturnDataSet(
                new string[] { "ServiceName", "ActionCode", "Date", "Account", "Trader", "SymbolName" }
                , new string[] { "TradeData", "SinglePL", date, acct, "0000", Global.FITX1stSymbol });
            DataSet ds3 = Global.wsRouting.InvokeServiceReturnDataSet(
                new string[] { "ServiceName", "ActionCode", "Date", "Account", "Trader", "SymbolName" }
                , new string[] { "TradeData", "TotalPL", date, acct, "0000", Global.FITX1stSymbol });

            DataSet ds = new DataSet();
            // Each result table is copied because a DataTable already in one DataSet cannot be
            // added to another. The copies are renamed by ActionCode.
            DataTable dt = ds1.Tables[0].Copy();
            dt.TableName = "IndexK";
            ds.Tables.Add(dt);

            dt = ds2.Tables[0].Copy();
            dt.TableName = "SinglePL";
            ds.Tables.Add(dt);

            dt = ds3.Tables[0].Copy();
            dt.TableName = "TotalPL";
            ds.Tables.Add(dt);

            try
            {
                // Only loading the analysis assembly and showing its form are inside the try.
                // Errors from the service calls above are not caught here.
                System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFile(System.IO.Path.Combine(Environment.CurrentDirectory, "BRIVATIXAfterAnalysis.dll"));
                Form frm = (Form)asm.CreateInstance("YMFTA.AfterAnalysis");
                frm.Tag = ds;
                frm.Show();
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine(date + " " + acct + " " + ex.ToString());
                // The failure is written to swLog and the user sees a message.
                MessageBox.Show("下載交易資料發生錯誤，請至「系統」中使用「錯誤回報」");
            }
        }

        private void menuItem7210_Click(object sender, EventArgs e)
        {
            if (Frm7210 == null || Frm7210.IsDisposed)
            {
                Frm7210 = new BRIVATIX7210();
                Frm7210.Show();
                Frm7210.TopLevel = true;
                Frm7210.Owner = this;
            }
            else
            {
                Frm7210.Focus();
            }
        }

        private void menuItem72052_Click(object sender, EventArgs e)
        {
            Open72052("");
        }

        private void tsShowMenu_Click(object sender, System.EventArgs e)
        {
            // Toggles the main window and saves the new visibility as the 顯示主選單 setting.
            this.Visible = !this.Visible;
            Global.MainFrmSettig.SetSettingItem("Bool", "顯示主選單", this.Visible.ToString(), "false");
        }

        private void tsExit_Click(object sender, EventArgs e)
        {
            // Pending messages are processed, then the form is closed and the application exit is
            // requested.
            Application.DoEvents();
            Close();
            Application.Exit();
        }

        private void tsLock_Click(object sender, EventArgs e)
        {
            // The Enabled state doubles as the lock state. Locking minimizes and disables the
            // form, and unlocking restores and enables it.
            if (this.Enabled)
            {
                //最小化鎖定
                WindowState = FormWindowState.Minimized;
                this.Enabled = false;
                // The LockIn and LockOut service calls are made only when is切換凌群後台 is false.
                if (Global.is切換凌群後台==false)
                { 
                Global.wsRouting.InvokeServiceNonReturn(
                new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account", "ClinetIP" }
               , new string[] { "Initial", "LockIn", Global.Trader.Key, "", "", Global.LocalIp });
                }

            }
            else
            {
                //還原
                WindowState = FormWindowState.Normal;
                this.Enabled = true;
                if (Global.is切換凌群後台 == false)
                {
                    Global.wsRouting.InvokeServiceNonReturn(
                new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account", "ClinetIP" }
               , new string[] { "Initial", "LockOut", Global.Trader.Key, "", "", Global.LocalIp });
                }
            }
        }

        #region 即時成交明細看盤側邊視窗
        private void menuItem7312_Click(object sender, EventArgs e)
        {
            Open7312("BRIVATIX7312");
        }

        /// <summary>
        /// Each call creates a new window and replaces the reference in Frm7312. The given name is
        /// set before Show.
        /// </summary>
        public void Open7312(String FormName)
        {
            Global.TraderStatisticsInfo["7312"] = "1";
            Frm7312 = new BRIVATIX7312();
            Frm7312.Name = FormName;
            Frm7312.SetFormsTab(FFormsTab);
            Frm7312.Show();
            Frm7312.TopLevel = true;
            Frm7312.Owner = this;
        }
        #endregion 即時成交明細看盤側邊視窗

        #region 國內選擇權整合交易畫面

        private void menuItem7223_Click(object sender, EventArgs e)
        {
            Open72231("BRIVATIX72231");
        }

        public void Open72231(String FormName)
        {
            Global.TraderStatisticsInfo["72231"] = "1";
            Frm72231 = new BRIVATIX72231();
            Frm72231.SetFormsTab(FFormsTab);
            Frm72231.Name = FormName;
            Frm72231.Show();
            Frm72231.TopLevel = true;
            Frm72231.Owner = this;
        }
        #endregion 國內選擇權整合交易畫面


        #region 國外期權整合交易畫面

        private void menuItem7225_Click(object sender, EventArgs e)
        {
            Open7225("BRIVATIX7225");
        }
        /// <summary>
        /// Same reuse pattern as 7208: the opened-form count check comes first, then an existing
        /// window is focused or a new one is created.
        /// </summary>
        private void menuItem7224_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["7224"] = "1";
            if (!CheckOpenedFormsCount()) return;
            if (Frm7224 == null || Frm7224.IsDisposed)
            {
                Frm7224 = new BRIVATIX7224();
                Frm7224.SetFormsTab(FFormsTab);
                Frm7224.Show();
                Frm7224.TopLevel = true;
                Frm7224.Owner = this;
            }
            else
            {
                Frm7224.Focus();
            }
        }
        #endregion 國外期權整合交易畫面


        #region 國內期貨整合交易-61功能

        public void menuItem74053_Click(object sender, EventArgs e)
        {
            Open74053("BRIVATIX74053");
        }
        #endregion 國內期貨整合交易-61功能


        public void Open7225(String FormName)
        {
            Global.TraderStatisticsInfo["7225"] = "1";
            Frm7225 = new BRIVATIX7225();
            Frm7225.Name = FormName;
            Frm7225.SetFormsTab(FFormsTab);
            Frm7225.Show();
            Frm7225.TopLevel = true;
            Frm7225.Owner = this;
        }

        public void Open74053(String FormName)
        {
            Global.TraderStatisticsInfo["74053"] = "1";
            // With the flag on, each window runs on its own thread, and SaveFormShow later records
            // and closes it through FormThreadList.
            if (Global.isMini開啟用獨立Thread)
            {
                // The form is built on the new thread, so that thread owns it. No Owner is set,
                // and FFormsTab is not passed.
                new Thread(new ThreadStart(() =>
                {
                    BRIVATIX74053 f = new BRIVATIX74053();
                    Global.FormThreadList.Add(f);
                    f.Name = FormName;
                    f.TopLevel = true;

                    // ShowDialog runs a message loop that keeps this thread alive until the window
                    // closes.
                    f.ShowDialog();
                }))
                {
                    // A background thread does not keep the process running after the main thread
                    // ends. Each thread gets a unique GUID name.
                    IsBackground = true,
                    Name = Guid.NewGuid().ToString(),
                    Priority = ThreadPriority.AboveNormal
                }.Start();
            }
            else
            {
                Frm74053 = new BRIVATIX74053();
                Frm74053.Name = FormName;
                Frm74053.SetFormsTab(FFormsTab);
                Frm74053.Show();
                Frm74053.TopLevel = true;
                Frm74053.Owner = this;
            }
        }
    }
}
