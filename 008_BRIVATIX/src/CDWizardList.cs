/*
 * Keeps a shared static table of parent orders (母單), one row per SNID, and shows it in
 * SmartOrderGrid. A 200 ms timer walks the running rows, checks time, completion, price limits and
 * price triggers, and sends the next slice through SendOrder. Order and trade reports come in
 * through the events subscribed in the constructor. They are matched to a row by a ten-character
 * ListID and update that row's sent, remaining, working and filled counts, plus the CDInfo2 cached
 * for that SNID. Other windows learn of changes through the static DataRowChange event, which
 * carries a tag such as "<c>" followed by the SNID. The table is loaded from a dated XML file
 * during construction, before Load adds missing columns and binds the grid, and is saved when the
 * window hides or its owner closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using System.Drawing;
using System.IO;


using System.Xml.Schema;
using System.Text;
using System.Xml.Serialization;
using BRIVATIX.Order;

namespace BRIVATIX
{
    public class CDWizardList:TBrivatixForm
    {
        /// <summary>
        /// Passed to AddFlexGridEvent together with SmartOrderGrid. OnContactMenuClick below acts
        /// on its 欄位設定 item.
        /// </summary>
        private ContextMenu contextMenu2;
        /// <summary>
        /// Run-time state per SNID. The timer builds an entry from the row's underscore columns
        /// when none is cached, and the order handler copies SendedLot and LastLot into it. The
        /// field is static, so entries outlive any one window instance and survive a hide.
        /// </summary>
        public static Dictionary<string, CDInfo2> CDInfoItem = new Dictionary<string, CDInfo2>();
        public static Dictionary<string, CDInfo2> OrginCDInfoItem = new Dictionary<string, CDInfo2>();

        /// <summary>
        /// Order numbers already counted for each SNID. A repeated "委託" report for the same
        /// order_no is ignored. A "刪單" report, or a "部份成交" report that closes the order, removes
        /// the number. This way each order's orig_qty enters SendedLot once.
        /// </summary>
        public static Dictionary<string, List<string>> sn2orders = new Dictionary<string, List<string>>();
        /// <summary>
        /// Gets one empty list per SNID the first time a trade report matches a row in
        /// Trade_ItemChanged.
        /// </summary>
        public static Dictionary<string, List<string>> sn2trades = new Dictionary<string, List<string>>();
        /// <summary>
        /// For each SNID and order_no, the change_qty already applied to SendedLot. The code treats
        /// change_qty as a running total per order, so only the difference from the stored value is
        /// subtracted. For example, a first reduction with 2 subtracts 2 and stores 2; a later
        /// report carrying 5 subtracts 3 and stores 5.
        /// </summary>
        public static Dictionary<string, Dictionary<string, int>> sn2minusqty = new Dictionary<string, Dictionary<string, int>>();

        /// <summary>
        /// These four fields are copies of the title-bar settings, refreshed by
        /// TitleBarButton_SettingChange. The timer and the SNID click read these fields rather than
        /// the setting store.
        /// </summary>
        private bool is觸發時音效;
        private bool is未觸發時音效;
        private bool is一次只顯示一個視窗 = true;
        /// <summary>
        /// Achievement-rate alert threshold in percent. Only a rate strictly below it raises a box,
        /// and at most once every five seconds per row.
        /// </summary>
        private int 達成率低於多少時提示框 = 50;

        /// <summary>
        /// Shared table behind the grid and the timer, one row per parent order keyed by SNID.
        /// LoadSetting replaces this reference, so any DataView must be built after it runs, as
        /// ShowGrid does from Load.
        /// </summary>
        public static DataTable cdList = new DataTable("CDList");
        /// <summary>
        /// Last alert state per SNID: null before any alert, false after a not-triggered alert,
        /// true after a triggered one. Sounds play only when the state flips, so a row stuck
        /// outside its price limit beeps once instead of every 200 ms tick.
        /// </summary>
        public static Dictionary<string, bool?> dic_is觸發 = new Dictionary<string, bool?>();
        /// <summary>
        /// Order window opened most recently while 一次只顯示一個CD視窗 is on. Opening a different window
        /// closes this one first.
        /// </summary>
        public static BRIVATIX72052 lastOpen=null;
        /// <summary>
        /// Single CDCloud window. btn_cloud_Click creates a new one only when this is null or
        /// disposed.
        /// </summary>
        public static CDCloud cloud = null;

        /// <summary>
        /// View of cdList sorted by SNID that shows current rows only, so rows marked deleted leave
        /// the grid. A grid row number minus Rows.Fixed is the index into this view.
        /// </summary>
        private DataView DvGoTrade;
        /// <summary>
        /// LoadSetting runs before InitializeComponent and Load, so cdList already holds the
        /// restored table when the grid is bound. Report handlers are attached here. FormClosing
        /// detaches them only on owner close, application exit or shutdown, so a hidden window
        /// keeps receiving reports.
        /// </summary>
        public CDWizardList()
        {
            if (Global.swTraceLog != null)
                Logger.TraceLog("[母單清單][建構]");
            this.Is顯示右上小框 = false;
            LoadSetting();
            ThreadCallBack.GotOrder_7205 += new Global.EventHandlerArg1(Order_ItemChanged);
            
            try
            {
                // The trade handler is removed and then added, each step in its own try block. A
                // failure in either step is swallowed and does not stop construction.
                OIReport.GotTrade_7205 -= new Global.EventHandlerArg2(Trade_ItemChanged);
            }
            catch (Exception) { }
            try
            {
                OIReport.GotTrade_7205 += new Global.EventHandlerArg2(Trade_ItemChanged);
            }
            catch (Exception) { }

            // Designer setup has to come before AddFlexGridEvent, because SmartOrderGrid and
            // contextMenu2 are created there.
            InitializeComponent();
            AddFlexGridEvent(SmartOrderGrid, (ContextMenu)null, contextMenu2);

        }

        /// <summary>
        /// Raised with a tag followed by the SNID, for example "&lt;c&gt;" and the SNID when a row
        /// starts. Tags used in this class: &lt;a&gt; order acknowledged, &lt;h&gt; other order
        /// statuses, &lt;b&gt; trade, &lt;c&gt; started, &lt;f&gt; stopped, &lt;d&gt; deleted,
        /// &lt;e&gt; finished or out of time, &lt;g&gt; after a send pass, &lt;i&gt; voided,
        /// &lt;j&gt; paused. With no subscriber, the order handler writes counts straight into the
        /// order window instead.
        /// </summary>
        public static event Global.EventHandlerArg3 DataRowChange;

        /// <summary>
        /// The order of calls matters. Settings are registered and copied into fields first, then
        /// InitCDList adds any missing columns, and ShowGrid binds the grid to the completed table.
        /// The cloud button becomes visible only for one fixed trader Id.
        /// </summary>
        private void CDWizardList_Load(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[母單清單][開啟視窗]");

            if (Global.Trader.Id == "10001")
            {
                btn_cloud.Visible = true;
            }

            LoadFormSetting();
            SettingInit(false);
            TitleBarButton_SettingChange();
            InitCDList();
            ShowGrid();
        }

        /// <summary>
        /// Adds each column the rest of the class reads by name, skipping any that exist. The whole
        /// block runs only while the table has three columns or fewer, as with the empty table
        /// LoadSetting creates when no file exists. A restored table keeps the columns it was saved
        /// with.
        /// </summary>
        public void InitCDList()
        {
            if (cdList.Columns.Count <= 3)
            {
                Logger.TraceLogFlush("[母單清單][INIT LIST]");

                if (!cdList.Columns.Contains("Doing"))
                {
                    // Doing is the only Boolean column. The grid therefore draws it as a check
                    // box, OwnerDrawCell can cast it to bool, and MouseClick recognises the toggle
                    // cell by its bool type.
                    cdList.Columns.Add("Doing", System.Type.GetType("System.Boolean"));
                }
                // Columns added without a type hold strings. This is why counts are read back with
                // int.Parse(ToString()) and written as numbers that the table turns into text.
                if (!cdList.Columns.Contains("Del"))
                    cdList.Columns.Add("Del");

                if (!cdList.Columns.Contains("Account"))
                    cdList.Columns.Add("Account");
                if (!cdList.Columns.Contains("BS"))
                    cdList.Columns.Add("BS");
                if (!cdList.Columns.Contains("CP"))
                    cdList.Columns.Add("CP");
                if (!cdList.Columns.Contains("Symbol"))
                    cdList.Columns.Add("Symbol");
                if (!cdList.Columns.Contains("SymbolFullname"))
                    cdList.Columns.Add("SymbolFullname");
                if (!cdList.Columns.Contains("OrderType"))
                    cdList.Columns.Add("OrderType");
                if (!cdList.Columns.Contains("PriceLimit"))
                    cdList.Columns.Add("PriceLimit");
                if (!cdList.Columns.Contains("StartTime"))
                    cdList.Columns.Add("StartTime");
                if (!cdList.Columns.Contains("EndTime"))
                    cdList.Columns.Add("EndTime");
                if (!cdList.Columns.Contains("CDate"))
                    cdList.Columns.Add("CDate");
                if (!cdList.Columns.Contains("Creator"))
                    cdList.Columns.Add("Creator");
                if (!cdList.Columns.Contains("Executor"))
                    cdList.Columns.Add("Executor");
                if (!cdList.Columns.Contains("Memo"))
                    cdList.Columns.Add("Memo");
                if (!cdList.Columns.Contains("TotalLot"))
                    cdList.Columns.Add("TotalLot");
                if (!cdList.Columns.Contains("SendedLot"))
                    cdList.Columns.Add("SendedLot");
                if (!cdList.Columns.Contains("LastLot"))
                    cdList.Columns.Add("LastLot");
                if (!cdList.Columns.Contains("Group"))
                    cdList.Columns.Add("Group");
                if (!cdList.Columns.Contains("OrdCount"))
                    cdList.Columns.Add("OrdCount");
                if (!cdList.Columns.Contains("TrdCount"))
                    cdList.Columns.Add("TrdCount");
                if (!cdList.Columns.Contains("TrdPrice"))
                    cdList.Columns.Add("TrdPrice");
                // The average and spread columns are double so the values rounded by
                // Trade_ItemChanged sort and format as numbers. The grids show them with up to
                // eight decimals.
                if (!cdList.Columns.Contains("TrdPriceAvg"))
                    cdList.Columns.Add("TrdPriceAvg",typeof(double));
                if (!cdList.Columns.Contains("TrdCount1"))
                    cdList.Columns.Add("TrdCount1");
                if (!cdList.Columns.Contains("TrdPrice1"))
                    cdList.Columns.Add("TrdPrice1");
                if (!cdList.Columns.Contains("TrdPriceAvg1"))
                    cdList.Columns.Add("TrdPriceAvg1", typeof(double));
                if (!cdList.Columns.Contains("TrdCount2"))
                    cdList.Columns.Add("TrdCount2");
                if (!cdList.Columns.Contains("TrdPrice2"))
                    cdList.Columns.Add("TrdPrice2");
                if (!cdList.Columns.Contains("TrdPriceAvg2"))
                    cdList.Columns.Add("TrdPriceAvg2", typeof(double));
                if (!cdList.Columns.Contains("TrdPriceAvgDiff"))
                    cdList.Columns.Add("TrdPriceAvgDiff", typeof(double));
                if (!cdList.Columns.Contains("RollsBS"))
                    cdList.Columns.Add("RollsBS");
                if (!cdList.Columns.Contains("SNID"))
                    cdList.Columns.Add("SNID");

                if (!cdList.Columns.Contains("GSNID"))
                    cdList.Columns.Add("GSNID");

                if (!cdList.Columns.Contains("Status"))
                    cdList.Columns.Add("Status");

                if (!cdList.Columns.Contains("Remark"))
                    cdList.Columns.Add("Remark");
                if (!cdList.Columns.Contains("Balance"))
                    cdList.Columns.Add("Balance");
                if (!cdList.Columns.Contains("openclose"))
                    cdList.Columns.Add("openclose");
                if (!cdList.Columns.Contains("AchievementRate"))
                    cdList.Columns.Add("AchievementRate");
                if (!cdList.Columns.Contains("Memo2"))
                    cdList.Columns.Add("Memo2");
                // From _M onward the columns keep the wizard's raw settings as text. _M is read as
                // a decimal count when averages are rounded. The timer reads the other columns
                // when it rebuilds a CDInfo2, and the SNID click reads _x, _y and the limit
                // fields.
                if (!cdList.Columns.Contains("_M"))
                    cdList.Columns.Add("_M");
                if (!cdList.Columns.Contains("_StartType"))
                    cdList.Columns.Add("_StartType");
                if (!cdList.Columns.Contains("_ST"))
                    cdList.Columns.Add("_ST");
                if (!cdList.Columns.Contains("_ET"))
                    cdList.Columns.Add("_ET");
                if (!cdList.Columns.Contains("_TouchPrice"))
                    cdList.Columns.Add("_TouchPrice");
                if (!cdList.Columns.Contains("_RunSec"))
                    cdList.Columns.Add("_RunSec");
                if (!cdList.Columns.Contains("_OrderType"))
                    cdList.Columns.Add("_OrderType");
                if (!cdList.Columns.Contains("_txtCount"))
                    cdList.Columns.Add("_txtCount");
                if (!cdList.Columns.Contains("_txtLot"))
                    cdList.Columns.Add("_txtLot");
                if (!cdList.Columns.Contains("_txtInterval"))
                    cdList.Columns.Add("_txtInterval");
                if (!cdList.Columns.Contains("_txtRate"))
                    cdList.Columns.Add("_txtRate");
                if (!cdList.Columns.Contains("_SendType"))
                    cdList.Columns.Add("_SendType");
                if (!cdList.Columns.Contains("_txtTick"))
                    cdList.Columns.Add("_txtTick");
                if (!cdList.Columns.Contains("_txtPrice"))
                    cdList.Columns.Add("_txtPrice");
                if (!cdList.Columns.Contains("_limitPrice"))
                    cdList.Columns.Add("_limitPrice");
                if (!cdList.Columns.Contains("_limitPriceType"))
                    cdList.Columns.Add("_limitPriceType");
                if (!cdList.Columns.Contains("_limitSendPrice"))
                    cdList.Columns.Add("_limitSendPrice");
                if (!cdList.Columns.Contains("_isMO"))
                    cdList.Columns.Add("_isMO");
                if (!cdList.Columns.Contains("_canSend"))
                    cdList.Columns.Add("_canSend");
                if (!cdList.Columns.Contains("_x"))
                    cdList.Columns.Add("_x");
                if (!cdList.Columns.Contains("_y"))
                    cdList.Columns.Add("_y");
            }
        }        

        /// <summary>
        /// When the owner closes or the program exits, report handlers are detached, the list is
        /// saved and the timer stops. A user close hides the window instead, so the instance and
        /// the static data stay alive.
        /// </summary>
        private void CDWizardList_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.WindowsShutDown)
            {
                ThreadCallBack.GotOrder_7205 -= new Global.EventHandlerArg1(Order_ItemChanged);
                OIReport.GotTrade_7205 -= new Global.EventHandlerArg2(Trade_ItemChanged);
                SaveSetting();
                Logger.TraceLogFlush("[母單清單][擁有者關閉][關閉視窗]");
                timer1.Enabled=false;
            }
            else if (this.Visible)
            {                
                // A confirmation is asked only when at least one row is running. Answering No
                // cancels the close and leaves every Doing flag as it was.
                if (cdList.Rows.Count > 0)
                {
                    bool flag = true;
                    foreach (DataRow dr in CDWizardList.cdList.Rows)
                        if (Convert.ToBoolean(dr["Doing"]) != false)
                        {
                            flag = false;
                            break;
                        }
                    if (!flag)
                        if (System.Windows.Forms.MessageBox.Show(this, "關閉母單清單視窗後，將停止所有CD單運作。\n請確認是否關閉視窗？", "確認視窗", MessageBoxButtons.YesNo,MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        {
                            e.Cancel = true;
                            return;
                        }
                    // After confirmation every row is stopped. With timer1 disabled further down,
                    // a hidden list sends nothing until it is shown and started again.
                    foreach (DataRow dr in CDWizardList.cdList.Rows)
                        dr["Doing"] = false;

                }
                // The close is cancelled even for an empty list, so the same instance and its
                // report subscriptions stay in use.
                e.Cancel = true;
                SaveSetting();
                Logger.TraceLogFlush("[母單清單][關閉視窗]");
                timer1.Enabled = false;
                this.Hide();
            }
        }

        /// <summary>
        /// The grid menu's 欄位設定 item opens the column dialog through btnChangeStyle_Click and
        /// returns. Every other item, and menus on other controls, fall through to the base
        /// handler.
        /// </summary>
        public override void OnContactMenuClick(Object sender, System.EventArgs e)
        {
        
            if (((MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
            {
                string m_selectText = ((MenuItem)sender).Text;
                if (m_selectText == "欄位設定")
                {
                    btnChangeStyle_Click(null, null);
                    return;
                }                
            }
            base.OnContactMenuClick(sender, e);
        }
        /// <summary>
        /// The Move calls run after the modal dialog returns, so the pinned order is applied on top
        /// of whatever the dialog left. Visible Doing, SNID and Status columns go to the far left
        /// in that order, followed by Separate. With all three visible they land at 0, 1 and 2 and
        /// Separate at 3; with Status hidden, Separate lands at 2.
        /// </summary>
        private void btnChangeStyle_Click(object sender, EventArgs e)
        {
            int col = 0;//數字小的在左邊
            TChangeStyleForm changeStyleForm = new TChangeStyleForm(SmartOrderGrid, false);
            changeStyleForm.ShowDialog();
            if (SmartOrderGrid.Cols["Doing"].Visible)
                SmartOrderGrid.Cols["Doing"].Move(col++);
            if (SmartOrderGrid.Cols["SNID"].Visible)
                SmartOrderGrid.Cols["SNID"].Move(col++);
            if (SmartOrderGrid.Cols["Status"].Visible)
                SmartOrderGrid.Cols["Status"].Move(col++);
            
            
            SmartOrderGrid.Cols["Separate"].Move(col++);
            SyncColIndex();
        }
        /// <summary>
        /// For each column that can be found by name, reapplies its visibility and moves visible
        /// columns to their current index, then repaints the grid. ShowGrid and
        /// btnChangeStyle_Click call this after pinning the leading columns.
        /// </summary>
        private void SyncColIndex()
        {
            foreach (Column col in SmartOrderGrid.Cols)
            {
                if (SmartOrderGrid.Cols[col.Name] != null)
                {
                    SmartOrderGrid.Cols[col.Name].Visible = col.Visible;
                    if (col.Visible)
                        SmartOrderGrid.Cols[col.Name].Move(col.Index);
                }
            }
            SmartOrderGrid.Refresh();
        }

        /// <summary>
        /// Registers the title-bar settings with their defaults. Passing true, as
        /// TitleBarButton_Default does, resets them. The threshold default of 50 matches the
        /// field's initial value.
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            this.InitSettingItem("Bool", "觸發時提示框及音效", "是", "true", setDefault);
            this.InitSettingItem("Bool", "未觸發時提示框及音效", "是", "true", setDefault);
            this.InitSettingItem("Bool", "一次只顯示一個CD視窗", "是", "true", setDefault);
            this.InitSettingItem("Button1", "匯出CSV", "[執行]", "true", setDefault);
            this.InitSettingItem("Button2", "匯出英文CSV", "[執行]", "true", setDefault);
            this.InitSettingItem("Int", "達成率低於多少時提示框", "50", "true", setDefault);
        }
        /// <summary>
        /// Exports the on-screen grid as it stands, with the Chinese captions and the user's
        /// current column layout.
        /// </summary>
        public override void TitleBarButton_Button1()
        {
            TBrivatixForm.SaveGridToCsvFile(SmartOrderGrid, "CD母單報表");
        }
        /// <summary>
        /// English export. Builds a temporary grid bound directly to cdList with English captions
        /// and a fixed column set, fills each row's product name, writes the CSV and then removes
        /// and disposes the grid. The screen grid and its layout are not touched.
        /// </summary>
        public override void TitleBarButton_Button2()
        {
            C1FlexGrid SmartOrderGrid2 = new C1FlexGrid();
            this.panel1.Controls.Add(SmartOrderGrid2);
            SmartOrderGrid2.SetDataBinding(cdList, "");

            int col = -1;
            SmartOrderGrid2.Styles.Add("Buy").BackColor = ColorSetting.Instance.ColorBF;
            SmartOrderGrid2.Styles.Add("Sell").BackColor = ColorSetting.Instance.ColorSF;
            SmartOrderGrid2.Styles.Add("BuyCancel").BackColor = ColorSetting.Instance.ColorBC;
            SmartOrderGrid2.Styles.Add("SellCancel").BackColor = ColorSetting.Instance.ColorSC;
            SmartOrderGrid2.Styles.Add("Alert").BackColor = Color.Yellow;
            SmartOrderGrid2.Styles.Add("Sel").BackColor = Color.PeachPuff;
            SmartOrderGrid2.Styles.Add("OpenRow").BackColor = Color.LightCoral;




            // col starts at -1 and each Cols.Add is followed by col++, so col indexes the column
            // just added.
            SmartOrderGrid2.Cols.Add();
            col++;
            SmartOrderGrid2.Cols[col].Caption = "";
            SmartOrderGrid2.Cols[col].Name = "Separate";
            SmartOrderGrid2.Cols[col].Width = 2;
            SmartOrderGrid2.Cols[col].Visible = false;
            SmartOrderGrid2.Cols[col].AllowEditing = false;
            
            SmartOrderGrid2.Cols.Add();
            col++;
            SmartOrderGrid2.Cols[col].Caption = "Acct No";
            SmartOrderGrid2.Cols[col].Name = "Account";
            SmartOrderGrid2.Cols[col].Width = 80;
            SmartOrderGrid2.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].StyleFixed.BackColor = Color.LightBlue;
            SmartOrderGrid2.Cols[col].AllowEditing = false;SmartOrderGrid2.Cols[col].Visible = true;
            SmartOrderGrid2.Cols.Add();
            col++;
            SmartOrderGrid2.Cols[col].Caption = "Side";
            SmartOrderGrid2.Cols[col].Name = "BS";
            SmartOrderGrid2.Cols[col].Width = 30;
            SmartOrderGrid2.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].StyleFixed.BackColor = Color.LightBlue;
            SmartOrderGrid2.Cols[col].AllowEditing = false;SmartOrderGrid2.Cols[col].Visible = true;
            SmartOrderGrid2.Cols.Add();
            col++;
            SmartOrderGrid2.Cols[col].Caption = "Roll Side";
            SmartOrderGrid2.Cols[col].Name = "RollsBS";
            SmartOrderGrid2.Cols[col].Width = 30;
            SmartOrderGrid2.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].StyleFixed.BackColor = Color.LightBlue;
            SmartOrderGrid2.Cols[col].AllowEditing = false;
            SmartOrderGrid2.Cols.Add();
            col++;
            SmartOrderGrid2.Cols[col].Caption = "Exec. Lot";
            SmartOrderGrid2.Cols[col].Name = "TrdCount";
            SmartOrderGrid2.Cols[col].Width = 50;
            SmartOrderGrid2.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid2.Cols[col].AllowEditing = false;SmartOrderGrid2.Cols[col].Visible = true;
            SmartOrderGrid2.Cols.Add();
            col++;
            SmartOrderGrid2.Cols[col].Caption = "Size";
            SmartOrderGrid2.Cols[col].Name = "TotalLot";
            SmartOrderGrid2.Cols[col].Width = 50;
            SmartOrderGrid2.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid2.Cols[col].AllowEditing = false;
            SmartOrderGrid2.Cols.Add();
            col++;
            SmartOrderGrid2.Cols[col].Caption = "TAIFEX Product";
            SmartOrderGrid2.Cols[col].Name = "Symbol";
            SmartOrderGrid2.Cols[col].Width = 120;
            SmartOrderGrid2.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].StyleFixed.BackColor = Color.Yellow;
            SmartOrderGrid2.Cols[col].AllowEditing = false;
            SmartOrderGrid2.Cols.Add();
            col++;
            SmartOrderGrid2.Cols[col].Caption = "Product";
            SmartOrderGrid2.Cols[col].Name = "SymbolFullname";
            SmartOrderGrid2.Cols[col].Width = 120;
            SmartOrderGrid2.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].StyleFixed.BackColor = Color.Yellow;
            SmartOrderGrid2.Cols[col].AllowEditing = false;
            SmartOrderGrid2.Cols.Add();
            col++;
            // Prices use a fixed eight-decimal format here, so every exported value has the same
            // number of decimals, unlike the 0.0####### pattern on screen.
            SmartOrderGrid2.Cols[col].Caption = "Exec. Px (Far)";
            SmartOrderGrid2.Cols[col].Name = "TrdPriceAvg";
            SmartOrderGrid2.Cols[col].DataType = typeof(double);
            SmartOrderGrid2.Cols[col].Width = 150;
            SmartOrderGrid2.Cols[col].Format = "0.00000000";
            SmartOrderGrid2.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid2.Cols[col].AllowEditing = false;
            SmartOrderGrid2.Cols[col].Visible = true;
            SmartOrderGrid2.Cols.Add();
            col++;
            SmartOrderGrid2.Cols[col].Caption = "Exec. Px (Near)";
            SmartOrderGrid2.Cols[col].Name = "TrdPriceAvg2";
            SmartOrderGrid2.Cols[col].DataType = typeof(double);
            SmartOrderGrid2.Cols[col].Width = 200;
            SmartOrderGrid2.Cols[col].Format = "0.00000000";
            SmartOrderGrid2.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid2.Cols[col].AllowEditing = false;
            SmartOrderGrid2.Cols[col].Visible = true;
            SmartOrderGrid2.Cols.Add();
            col++;
            SmartOrderGrid2.Cols[col].Caption = "Exec. Spread";
            SmartOrderGrid2.Cols[col].Name = "TrdPriceAvgDiff";
            SmartOrderGrid2.Cols[col].DataType = typeof(double);
            SmartOrderGrid2.Cols[col].Width = 100;
            SmartOrderGrid2.Cols[col].Format = "0.00000000";
            SmartOrderGrid2.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid2.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid2.Cols[col].AllowEditing = false;
            SmartOrderGrid2.Cols[col].Visible = true;
            // Setting Count to ++col keeps exactly the eleven columns configured above.
            SmartOrderGrid2.Cols.Count = ++col;

            // Starts at row 1, leaving out the header row. Product names are built from the
            // TMessagePacket fields read after Symbol is assigned.
            int count = SmartOrderGrid2.Rows.Count;
            for (int row = 1; row < count; row++)
            {
                string symbol = SmartOrderGrid2.Rows[row]["Symbol"].ToString();
                TMessagePacket packet = new TMessagePacket();
                packet.Symbol = symbol;

                // 'F' and 'Y' rows get Commodity-month. Any other CP adds the strike price and the
                // CP letter. When MaturityYearMonth is longer than two characters, its first two
                // are dropped: "202412" becomes "2412".
                if (packet.CP == 'F' || packet.CP == 'Y')
                    if (packet.MaturityYearMonth.Length > 2)
                        SmartOrderGrid2.Rows[row]["SymbolFullname"] = packet.Commodity + "-" + packet.MaturityYearMonth.Substring(2);
                    else
                        SmartOrderGrid2.Rows[row]["SymbolFullname"] = packet.Commodity + "-" + packet.MaturityYearMonth;
                else
                    if (packet.MaturityYearMonth.Length > 2)
                    SmartOrderGrid2.Rows[row]["SymbolFullname"] = packet.Commodity + "-" + packet.MaturityYearMonth.Substring(2) + "-" + packet.StrikePrice + packet.CP;
                else
                    SmartOrderGrid2.Rows[row]["SymbolFullname"] = packet.Commodity + "-" + packet.MaturityYearMonth + "-" + packet.StrikePrice + packet.CP;
                // Stock futures replace whatever name was built above with 個股期貨代碼 followed by the
                // shortened month.
                if (packet.Is個股期貨)
                    SmartOrderGrid2.Rows[row]["SymbolFullname"] = packet.個股期貨代碼 + "-" + packet.MaturityYearMonth.Substring(2);
            }

            SaveGridToCsvFile(SmartOrderGrid2, "CD母單報表");

            this.panel1.Controls.Remove(SmartOrderGrid2);
            SmartOrderGrid2.Dispose();
            SmartOrderGrid2 = null;
        }
        /// <summary>
        /// Restores every setting to its default.
        /// </summary>
        public override void TitleBarButton_Default()
        {
            SettingInit(true);
        }

        /// <summary>
        /// Load calls this once after SettingInit, so the fields match the stored settings before
        /// the timer can run.
        /// </summary>
        public override void TitleBarButton_SettingChange()
        {
            is觸發時音效 = this.GetSettingItem<bool>("觸發時提示框及音效");
            is未觸發時音效 = this.GetSettingItem<bool>("未觸發時提示框及音效");
            is一次只顯示一個視窗 = this.GetSettingItem<bool>("一次只顯示一個CD視窗");
            達成率低於多少時提示框 = this.GetSettingItem<int>("達成率低於多少時提示框");
        }
        /// <summary>
        /// Applies one order report to the CD row whose SNID equals the report's ListID. The status
        /// decides how SendedLot changes. Afterwards OrdCount = SendedLot - TrdCount and LastLot =
        /// TotalLot - SendedLot are recomputed, and the cached CDInfo2 and any listener or order
        /// window are updated. The loop stops at the first matching row.
        /// </summary>
        private void Order_ItemChanged(object iptDataRow)
        {            
            try
            {
                DataRow dr = iptDataRow as DataRow;

                // Detached or deleted rows cannot have their values read, so they are dropped
                // before any column access.
                if ((dr.RowState == DataRowState.Detached) || (dr.RowState == DataRowState.Deleted))
                {
                    return;
                }
                if (dr["ListID"].ToString().Trim().Length != 10)//只吃cd單
                    return;
                // Fill statuses are counted by Trade_ItemChanged. Statuses starting with "Code" or
                // "已鎖定" are dropped before any row lookup.
                if (dr["status"].ToString() == "成交")
                    return;
                if (dr["status"].ToString().StartsWith("Code"))
                    return;
                if (dr["status"].ToString().StartsWith("已鎖定"))
                    return;

                string sn = dr["ListID"].ToString();
                foreach (DataRow drSmart in cdList.Rows)
                {
                    if (drSmart["SNID"].ToString() == sn)
                    {
                        // Both bookkeeping maps get an entry on the first report for an SNID, so
                        // the switch below can index them without further checks.
                        if (!sn2orders.ContainsKey(sn))
                            sn2orders.Add(sn, new List<string>());

                        if (!sn2minusqty.ContainsKey(sn))
                            sn2minusqty.Add(sn, new Dictionary<string, int>());

                        try
                        {
                            switch (dr["status"].ToString())
                            {
                                // A new acknowledgement adds orig_qty once per order_no. Example:
                                // TotalLot 20, SendedLot 5, TrdCount 2, new order of 3 gives
                                // SendedLot 8, OrdCount 6 and LastLot 12. _canSend returns to
                                // true, which lets the timer send the next slice.
                                case "委託":
                                    if (sn2orders[sn].Contains(dr["order_no"].ToString()))
                                        break;
                                    sn2orders[sn].Add(dr["order_no"].ToString());
                                    drSmart["SendedLot"] = int.Parse(drSmart["SendedLot"].ToString()) + int.Parse(dr["orig_qty"].ToString());
                                    drSmart["OrdCount"] = int.Parse(drSmart["SendedLot"].ToString()) - int.Parse(drSmart["TrdCount"].ToString());
                                    drSmart["LastLot"] = int.Parse(drSmart["TotalLot"].ToString()) - int.Parse(drSmart["SendedLot"].ToString());
                                    drSmart["_canSend"] = true;

                                    Console.WriteLine("__order___" + dr["status"].ToString());
                                    Logger.TraceLogFlush($"[CD單][委回][{sn}] {dr["order_no"]}-{dr["price"]}-{drSmart["SendedLot"]}-{drSmart["OrdCount"]}-{drSmart["LastLot"]}");
                                    break;
                                // A reduction subtracts only what is new since the stored
                                // change_qty for this order_no. With SendedLot 10, a first report
                                // of 4 leaves 6 and stores 4. A second report of 6 takes off 2
                                // more, leaving 4, and stores 6.
                                case "減量":
                                    if (sn2minusqty[sn].ContainsKey(dr["order_no"].ToString()))
                                    {
                                        int orin = sn2minusqty[sn][dr["order_no"].ToString()];
                                        int change = int.Parse(dr["change_qty"].ToString());
                                        int existing = change - orin;
                                        drSmart["SendedLot"] = int.Parse(drSmart["SendedLot"].ToString()) - existing;
                                        drSmart["OrdCount"] = int.Parse(drSmart["SendedLot"].ToString()) - int.Parse(drSmart["TrdCount"].ToString());
                                        drSmart["LastLot"] = int.Parse(drSmart["TotalLot"].ToString()) - int.Parse(drSmart["SendedLot"].ToString());
                                        sn2minusqty[sn][dr["order_no"].ToString()] = change;
                                        Console.WriteLine("__minus_more__" + dr["status"].ToString());
                                    }
                                    else
                                    {
                                        sn2minusqty[sn].Add(dr["order_no"].ToString(), int.Parse(dr["change_qty"].ToString()));
                                        drSmart["SendedLot"] = int.Parse(drSmart["SendedLot"].ToString()) - int.Parse(dr["change_qty"].ToString());
                                        drSmart["OrdCount"] = int.Parse(drSmart["SendedLot"].ToString()) - int.Parse(drSmart["TrdCount"].ToString());
                                        drSmart["LastLot"] = int.Parse(drSmart["TotalLot"].ToString()) - int.Parse(drSmart["SendedLot"].ToString());

                                        Console.WriteLine("__minus___" + dr["status"].ToString());
                                    }
                                    Console.WriteLine("__minus___" + dr["status"].ToString());
                                    Logger.TraceLogFlush($"[CD單][委回][減量][{sn}] {drSmart["SendedLot"]}-{drSmart["OrdCount"]}-{drSmart["LastLot"]}");
                                    break;
                                // Acts only on orders counted by "委託". The order number is
                                // dropped, and whatever part of the order has not yet been
                                // subtracted leaves SendedLot. Example: a 10-lot order with a
                                // stored reduction of 3 and change_qty 10 on the cancel report
                                // takes off 7 more, so all 10 are gone.
                                case "刪單":
                                    if (sn2orders[sn].Contains(dr["order_no"].ToString()))
                                    {
                                        sn2orders[sn].Remove(dr["order_no"].ToString());
                                        int temp = 0;
                                        if (sn2minusqty[sn].ContainsKey(dr["order_no"].ToString()))
                                        {
                                            int orin = sn2minusqty[sn][dr["order_no"].ToString()];
                                            temp = int.Parse(dr["change_qty"].ToString()) - orin;
                                            sn2minusqty[sn].Remove(dr["order_no"].ToString());
                                        }
                                        else
                                        {
                                            temp = int.Parse(dr["change_qty"].ToString());
                                        }
                                        drSmart["SendedLot"] = int.Parse(drSmart["SendedLot"].ToString()) - temp;
                                        drSmart["OrdCount"] = int.Parse(drSmart["SendedLot"].ToString()) - int.Parse(drSmart["TrdCount"].ToString());
                                        drSmart["LastLot"] = int.Parse(drSmart["TotalLot"].ToString()) - int.Parse(drSmart["SendedLot"].ToString());

                                        Console.WriteLine("__delete___" + dr["status"].ToString());
                                        Logger.TraceLogFlush($"[CD單][委回][刪單][{sn}] {drSmart["SendedLot"]}-{drSmart["OrdCount"]}-{drSmart["LastLot"]}");
                                    }
                                    Console.WriteLine("__delete___" + dr["order_no"].ToString() + ":" + dr["status"].ToString() + "_" + dr["change_qty"].ToString());
                                    break;
                                // A zero change_qty means nothing was withdrawn, and the report is
                                // skipped. When orig - change - trade is zero, the order is
                                // finished and handled like a cancel; otherwise the withdrawn part
                                // is handled like a reduction. Example: orig 10, trade 4, change 6
                                // closes the order and subtracts 6, minus any stored reduction.
                                case "部份成交":
                                    if (sn2orders[sn].Contains(dr["order_no"].ToString()))
                                    {
                                        int orig = int.Parse(dr["orig_qty"].ToString());
                                        int tradeQty = int.Parse(dr["trade_qty"].ToString());
                                        int change = int.Parse(dr["change_qty"].ToString());
                                        if (change == 0)
                                            break;
                                        int temp = 0;
                                        if (orig - change - tradeQty == 0)
                                        {
                                            sn2orders[sn].Remove(dr["order_no"].ToString());
                                            if (sn2minusqty[sn].ContainsKey(dr["order_no"].ToString()))
                                            {
                                                int orin = sn2minusqty[sn][dr["order_no"].ToString()];
                                                temp = int.Parse(dr["change_qty"].ToString()) - orin;
                                                sn2minusqty[sn].Remove(dr["order_no"].ToString());
                                            }
                                            else
                                            {
                                                temp = int.Parse(dr["change_qty"].ToString());
                                            }
                                            drSmart["SendedLot"] = int.Parse(drSmart["SendedLot"].ToString()) - temp;
                                            drSmart["OrdCount"] = int.Parse(drSmart["SendedLot"].ToString()) - int.Parse(drSmart["TrdCount"].ToString());
                                            drSmart["LastLot"] = int.Parse(drSmart["TotalLot"].ToString()) - int.Parse(drSmart["SendedLot"].ToString());

                                            Console.WriteLine("__partial delete___" + dr["status"].ToString());
                                            Logger.TraceLogFlush($"[CD單][委回][刪單][{sn}] {drSmart["SendedLot"]}-{drSmart["OrdCount"]}-{drSmart["LastLot"]}");
                                        }
                                        else
                                        {
                                            if (!sn2minusqty[sn].ContainsKey(dr["order_no"].ToString()))
                                            {
                                                sn2minusqty[sn].Add(dr["order_no"].ToString(), int.Parse(dr["change_qty"].ToString()));
                                                drSmart["SendedLot"] = int.Parse(drSmart["SendedLot"].ToString()) - int.Parse(dr["change_qty"].ToString());
                                                drSmart["OrdCount"] = int.Parse(drSmart["SendedLot"].ToString()) - int.Parse(drSmart["TrdCount"].ToString());
                                                drSmart["LastLot"] = int.Parse(drSmart["TotalLot"].ToString()) - int.Parse(drSmart["SendedLot"].ToString());

                                                Console.WriteLine("__partial minus___" + dr["status"].ToString());
                                            }
                                            else
                                            {
                                                int orin = sn2minusqty[sn][dr["order_no"].ToString()];
                                                int change2 = int.Parse(dr["change_qty"].ToString());
                                                temp = change2 - orin;
                                                drSmart["SendedLot"] = int.Parse(drSmart["SendedLot"].ToString()) - temp;
                                                drSmart["OrdCount"] = int.Parse(drSmart["SendedLot"].ToString()) - int.Parse(drSmart["TrdCount"].ToString());
                                                drSmart["LastLot"] = int.Parse(drSmart["TotalLot"].ToString()) - int.Parse(drSmart["SendedLot"].ToString());
                                                sn2minusqty[sn][dr["order_no"].ToString()] = change2;

                                                Console.WriteLine("__partial minus_more__" + dr["status"].ToString());
                                            }
                                            Console.WriteLine("__minus___" + dr["status"].ToString());
                                            Logger.TraceLogFlush($"[CD單][委回][減量][{sn}] {drSmart["SendedLot"]}-{drSmart["OrdCount"]}-{drSmart["LastLot"]}");
                                        }
                                    }
                                    break;
                                // A failed send changes no count. It only sets _canSend back to
                                // true, so the timer may send again on a later tick.
                                case "下單連線失敗":
                                    drSmart["_canSend"] = true;

                                    Console.WriteLine("__下單連線失敗___" + dr["order_no"].ToString() + ":" + dr["status"].ToString() + "_" + dr["change_qty"].ToString());
                                    Logger.TraceLogFlush($"[CD單][委回][下單失敗][{sn}]");
                                    break;
                                default:
                                    Console.WriteLine("__unknown___" + dr["status"].ToString());
                                    Logger.TraceLogFlush($"[CD單][委回][未知][{sn}]  {dr["status"]}-{dr["order_no"]}-{dr["price"]}-{drSmart["SendedLot"]}-{drSmart["OrdCount"]}-{drSmart["LastLot"]}");
                                    break;
                            }
                        }
                        catch (Exception Ex)
                        {
                            Logger.TraceLog("[母單清單][委託回報寫回dr檔錯誤]", Ex);
                        }
                        try
                        {
                            // Keeps the cached CDInfo2 in step with the row's counts, so the next
                            // timer decision works from the latest reports.
                            if (CDInfoItem.ContainsKey(sn))
                            {
                                CDInfo2 CDInfo = CDInfoItem[sn];
                                CDInfo.SendedLot = int.Parse(drSmart["SendedLot"].ToString());
                                CDInfo.LastLot = int.Parse(drSmart["LastLot"].ToString());
                            }
                            // Listeners receive "<a>" for acknowledgements and "<h>" for every
                            // other status. Only when there is no listener are 已委託 and 可委託 written
                            // straight into the open order window for this SNID.
                            if (CDWizardList.DataRowChange != null)
                            {
                                if (dr["status"].ToString() == "委託")
                                    CDWizardList.DataRowChange("<a>" + drSmart["SNID"].ToString());
                                else
                                    CDWizardList.DataRowChange("<h>" + drSmart["SNID"].ToString());
                            }
                            else if (Global.frmMain.ListIDOrderForm.ContainsKey(sn))
                            {
                                Global.frmMain.ListIDOrderForm[sn].Change已委託(drSmart["SendedLot"].ToString());
                                Global.frmMain.ListIDOrderForm[sn].Change可委託(drSmart["LastLot"].ToString());
                                Logger.TraceLogFlush($"[CD單][委回][{sn}][{dr["order_no"]}][更新委託、成交、剩餘委託數至72052]");

                            }
                        }
                        catch (Exception Ex)
                        {
                            Logger.TraceLog("[母單清單][委託回報寫回info檔錯誤]", Ex);
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[母單清單][委託回報錯誤]", ex);
                Global.swLog.WriteLine("CDWizardList Order_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Applies one trade report to the matching CD row. On cross-month rows (CP "Y") a report
        /// whose side differs from the row's is the other leg: it updates TrdCount2, TrdPrice2,
        /// TrdPriceAvg2 and TrdPriceAvgDiff and returns. Same-side fills add to TrdCount and the
        /// weighted price sum, then OrdCount, TrdPriceAvg and Balance = TotalLot - TrdCount are
        /// recomputed and pushed to the order window.
        /// </summary>
        internal void Trade_ItemChanged(DataRow DrTrade)
        {
            if (DrTrade["ListID"].ToString().Trim().Length != 10)
                return;
            try
            {
                string sn = DrTrade["ListID"].ToString();
                foreach (DataRow drSmart in cdList.Rows)
                {
                    if (drSmart["SNID"].ToString() == sn)
                    {
                        if (!sn2trades.ContainsKey(sn))
                        {
                            sn2trades.Add(sn, new List<string>());
                        }
                        try
                        {
                            switch (DrTrade["status"].ToString())
                            {
                                case "委託":
                                    // A "委託" report counts here only as the opposite leg of a
                                    // cross-month row. Every other "委託" report leaves the row
                                    // unchanged.
                                    if (drSmart["CP"].ToString() == "Y" && drSmart["bs"].ToString() != DrTrade["bs"].ToString())
                                    {
                                        drSmart["TrdCount2"] = int.Parse(drSmart["TrdCount2"].ToString()) + int.Parse(DrTrade["trade_qty"].ToString());
                                        drSmart["TrdPrice2"] = double.Parse(drSmart["TrdPrice2"].ToString()) + double.Parse(DrTrade["price"].ToString()) * double.Parse(DrTrade["trade_qty"].ToString());
                                        // The leg average is rounded to _M + 1 decimals, while the
                                        // main average below uses _M + 3.
                                        drSmart["TrdPriceAvg2"] = Math.Round(double.Parse(drSmart["TrdPrice2"].ToString()) / double.Parse(drSmart["TrdCount2"].ToString()), int.Parse(drSmart["_M"].ToString()) + 1);
                                        drSmart["TrdPriceAvgDiff"] = double.Parse(drSmart["TrdPriceAvg"].ToString()) - double.Parse(drSmart["TrdPriceAvg2"].ToString());
                                        Logger.TraceLogFlush($"[CD單][成回][跨月另一邊][{sn}] {DrTrade["order_no"]}-{drSmart["TrdCount2"]}-{drSmart["OrdCount"]}-{drSmart["TrdPrice2"]}-{drSmart["TrdPriceAvg2"]}-{drSmart["Balance"]}");
                                        return;
                                    }
                                    break;
                                case "成交":
                                case "部份成交":
                                    // An opposite-side fill on a row that is not cross-month is
                                    // skipped: continue moves to the next table row.
                                    if (drSmart["bs"].ToString() != DrTrade["bs"].ToString())
                                    {
                                        if (drSmart["CP"].ToString() != "Y")
                                            continue;
                                        drSmart["TrdCount2"] = int.Parse(drSmart["TrdCount2"].ToString()) + int.Parse(DrTrade["trade_qty"].ToString());
                                        drSmart["TrdPrice2"] = double.Parse(drSmart["TrdPrice2"].ToString()) + double.Parse(DrTrade["price"].ToString()) * double.Parse(DrTrade["trade_qty"].ToString());
                                        drSmart["TrdPriceAvg2"] = Math.Round(double.Parse(drSmart["TrdPrice2"].ToString()) / double.Parse(drSmart["TrdCount2"].ToString()), int.Parse(drSmart["_M"].ToString()) + 1);
                                        drSmart["TrdPriceAvgDiff"] = double.Parse(drSmart["TrdPriceAvg"].ToString()) - double.Parse(drSmart["TrdPriceAvg2"].ToString());
                                        Logger.TraceLogFlush($"[CD單][成回][跨月另一邊][{sn}] {DrTrade["order_no"]}-{drSmart["TrdCount2"]}-{drSmart["OrdCount"]}-{drSmart["TrdPrice2"]}-{drSmart["TrdPriceAvg2"]}-{drSmart["Balance"]}");
                                        return;
                                    }
                                    // Weighted average: fills of 2 at 100 and then 3 at 105 give
                                    // TrdPrice 200 + 315 = 515 and TrdCount 5, so TrdPriceAvg is
                                    // 103, rounded to _M + 3 decimals.
                                    int oldTrdCount = int.Parse(drSmart["TrdCount"].ToString());
                                    drSmart["TrdCount"] = oldTrdCount + int.Parse(DrTrade["trade_qty"].ToString());
                                    drSmart["OrdCount"] = int.Parse(drSmart["SendedLot"].ToString()) - int.Parse(drSmart["TrdCount"].ToString());
                                    drSmart["TrdPrice"] = double.Parse(drSmart["TrdPrice"].ToString()) + double.Parse(DrTrade["price"].ToString()) * double.Parse(DrTrade["trade_qty"].ToString());
                                    drSmart["TrdPriceAvg"] = Math.Round(double.Parse(drSmart["TrdPrice"].ToString()) / double.Parse(drSmart["TrdCount"].ToString()), int.Parse(drSmart["_M"].ToString())+3);
                                    // On cross-month rows the spread is refreshed from the new
                                    // main average and the last stored second-leg average.
                                    if (drSmart["CP"].ToString() == "Y")
                                    {
                                        drSmart["TrdPriceAvgDiff"] = double.Parse(drSmart["TrdPriceAvg"].ToString()) - double.Parse(drSmart["TrdPriceAvg2"].ToString());
                                    }
                                    drSmart["Balance"] = int.Parse(drSmart["TotalLot"].ToString()) - int.Parse(drSmart["TrdCount"].ToString());

                                    Console.WriteLine("__trade___" + DrTrade["status"].ToString());

                                    Logger.TraceLogFlush($"[CD單][成回][{sn}] {DrTrade["order_no"]}-{drSmart["TrdCount"]}-{drSmart["OrdCount"]}-{drSmart["TrdPrice"]}-{drSmart["TrdPriceAvg"]}-{drSmart["Balance"]}");


                                    // ManualCumQty keeps the positive total, while the window
                                    // shows sells negated. For example, 5 lots filled on an S row
                                    // pass "-5" to ChangeCumQty.
                                    if (Global.frmMain.ListIDOrderForm.ContainsKey(sn))
                                    {
                                        Global.frmMain.ListIDOrderForm[sn].miniTradePlus1.ManualCumQty = oldTrdCount + int.Parse(DrTrade["trade_qty"].ToString());

                                        if (drSmart["bs"].ToString() == "S")
                                        {
                                            Global.frmMain.ListIDOrderForm[sn].ChangeCumQty("-" + (oldTrdCount + int.Parse(DrTrade["trade_qty"].ToString())).ToString());
                                        }
                                        else
                                        {
                                            Global.frmMain.ListIDOrderForm[sn].ChangeCumQty((oldTrdCount + int.Parse(DrTrade["trade_qty"].ToString())).ToString());
                                        }

                                        Global.frmMain.ListIDOrderForm[sn].Change已委託(drSmart["SendedLot"].ToString());
                                        Global.frmMain.ListIDOrderForm[sn].Change可委託(drSmart["LastLot"].ToString());

                                        Logger.TraceLogFlush($"[CD單][成回][{sn}][更新成交數至72052][{DrTrade["order_no"]}][已委{drSmart["SendedLot"]}][可委{drSmart["LastLot"]}]");

                                    }
                                    else
                                    {
                                        Logger.TraceLogFlush($"[CD單][成回][{sn}][更新成交數至72052失敗][{DrTrade["order_no"]}]");
                                    }
                                    break;
                                default:

                                    Console.WriteLine("__unknown___" + DrTrade["status"].ToString());
                                    Logger.TraceLogFlush($"[CD單][成回][未知][{sn}]{DrTrade["order_no"]}-{DrTrade["status"].ToString()}-{drSmart["SendedLot"]}-{drSmart["OrdCount"]}-{drSmart["TrdCount"]}-{drSmart["LastLot"]}");
                                    break;
                            }
                        }
                        catch (Exception Ex)
                        {
                            Logger.TraceLog("[母單清單][成交回報寫回dr檔錯誤]", Ex);
                        }
                        // Only the first row with this SNID is updated.
                        break;
                    }
                }
                try
                {
                    // Sent for every ten-character ListID that reaches this point, matched or not.
                    // Cross-month leg updates return earlier and skip it.
                    if (CDWizardList.DataRowChange != null)
                    {
                        CDWizardList.DataRowChange("<b>" + sn);
                    }
                }
                catch (Exception Ex)
                {
                    Logger.TraceLog("[母單清單][成交回報寫回info檔錯誤]", Ex);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[母單清單][成交回報錯誤]", ex);
            }

        }
        
        //用來列印smartorder的grid
        private void SmartOrderGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Runs for each cell as it is drawn. Header rows and empty cells keep the default
            // drawing.
            if (e.Row < SmartOrderGrid.Rows.Fixed)
                return;
            if (SmartOrderGrid[e.Row, e.Col] == null)
                return;

            try
            {
                // Row colours are set while the BS or Doing cell is drawn. The selected row gets
                // Sel, a running row gets Buy or Sell by side, and a stopped row gets BuyCancel or
                // SellCancel. Any side other than "B" counts as sell.
                switch (SmartOrderGrid.Cols[e.Col].Name)
                {
                    case "BS":
                    case "Doing":
                        if (e.Row == SmartOrderGrid.RowSel)
                        {
                            SmartOrderGrid.Rows[e.Row].Style = SmartOrderGrid.Styles["Sel"];
                        }
                        else
                        {
                            // A DBNull Doing value counts as stopped.
                            if (SmartOrderGrid[e.Row, "Doing"] != DBNull.Value && (bool)SmartOrderGrid[e.Row, "Doing"] == true)
                            {
                                if ((SmartOrderGrid[e.Row, "BS"]).ToString() == "B")
                                {
                                    SmartOrderGrid.Rows[e.Row].Style = SmartOrderGrid.Styles["Buy"];
                                }
                                else
                                {
                                    SmartOrderGrid.Rows[e.Row].Style = SmartOrderGrid.Styles["Sell"];
                                }
                            }
                            else
                            {
                                if ((SmartOrderGrid[e.Row, "BS"]).ToString() == "B")
                                {
                                    SmartOrderGrid.Rows[e.Row].Style = SmartOrderGrid.Styles["BuyCancel"];
                                }
                                else
                                {
                                    SmartOrderGrid.Rows[e.Row].Style = SmartOrderGrid.Styles["SellCancel"];
                                }
                            }
                        }
                        break;
                    // Status codes change only the text shown: 0 未啟動, 1 啟動中, -1 待設定, -8 已暫停, -9
                    // 已作廢. Any other value, such as the 2 the timer sets on completion, shows 已完成.
                    case "Status":
                        {
                            if (SmartOrderGrid[e.Row, "Status"] == DBNull.Value)
                                break;
                            if (((SmartOrderGrid[e.Row, "Status"])).ToString() == "0")
                            {
                                e.Text = "未啟動";
                            }
                            else if ( ((SmartOrderGrid[e.Row, "Status"])).ToString() == "1")
                            {
                                e.Text = "啟動中";
                            }
                            else if ( ((SmartOrderGrid[e.Row, "Status"])).ToString() == "-1")
                            {
                                e.Text = "待設定";
                            }
                            else if ( ((SmartOrderGrid[e.Row, "Status"])).ToString() == "-8")
                            {
                                e.Text = "已暫停";
                            }
                            else if ( ((SmartOrderGrid[e.Row, "Status"])).ToString() == "-9")
                            {
                                e.Text = "已作廢";
                            }
                            else
                            {
                                e.Text = "已完成";
                            }
                        }
                        break;

                    // SNID cells get the OpenRow colour. Clicking one opens that row's order
                    // window through SmartOrderGrid_MouseClick.
                    case "SNID":
                        SmartOrderGrid.Cols[e.Col].Style = SmartOrderGrid.Styles["OpenRow"];
                        break;
                    // Shows 0 新倉, 1 平倉, 2 當沖, 3 自動 and N/A for anything else. SendOrder maps
                    // OpenClose values 0 to 3 onto order kinds in the same order.
                    case "openclose":
                        {
                            if (SmartOrderGrid[e.Row, "openclose"] == DBNull.Value)
                                break;
                            if (((SmartOrderGrid[e.Row, "openclose"])).ToString() == "0")
                            {
                                e.Text = "新倉";
                            }
                            else if ( ((SmartOrderGrid[e.Row, "openclose"])).ToString() == "1")
                            {
                                e.Text = "平倉";
                            }
                            else if ( ((SmartOrderGrid[e.Row, "openclose"])).ToString() == "2")
                            {
                                e.Text = "當沖";
                            }
                            else if ( ((SmartOrderGrid[e.Row, "openclose"])).ToString() == "3")
                            {
                                e.Text = "自動";
                            }
                            else
                            {
                                e.Text = "N/A";
                            }


                        }
                        break;
                    // A rate of 100 or more is green and a lower one is red. Text that does not
                    // parse as a number, such as an empty string, is dark grey.
                    case "AchievementRate":
                        {
                            if (SmartOrderGrid[e.Row, "AchievementRate"] == DBNull.Value)
                                break;
                            Double value;
                            if (Double.TryParse(((SmartOrderGrid[e.Row, "AchievementRate"])).ToString(), out value))
                            {
                                if (value >= 100)
                                    e.Style.ForeColor = Color.Green;
                                else
                                    e.Style.ForeColor = Color.Red;
                            }
                            else
                                e.Style.ForeColor = Color.DarkGray;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // A drawing error is written to swLog and flushed, and the cell keeps whatever
                // text and style it already had.
                Global.swLog.WriteLine("CDWizardList SmartOrderGrid_OwnerDrawCell: " + ex.ToString());
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }
        /// <summary>
        /// Handles three kinds of click on data cells. A "刪" cell deletes its row, a bool cell
        /// starts or stops the row, and an SNID cell opens the row's order window. Grid rows map to
        /// view rows by subtracting Rows.Fixed, so with one header row, grid row 3 is view row 2.
        /// </summary>
        private void SmartOrderGrid_MouseClick(object sender, MouseEventArgs e)
        {
            HitTestInfo hitTest = ((C1FlexGrid)sender).HitTest(e.X, e.Y);
            if (hitTest.Row < SmartOrderGrid.Rows.Fixed)
                return;


            // Delete goes through the bound view. DvGoTrade shows current rows only, so the row
            // drops out of the grid at once.
            if (hitTest.Row >= ((C1FlexGrid)sender).Rows.Fixed && hitTest.Column >= ((C1FlexGrid)sender).Cols.Fixed && ((C1FlexGrid)sender)[hitTest.Row, hitTest.Column] != null && ((C1FlexGrid)sender)[hitTest.Row, hitTest.Column].ToString() == "刪")
            {
                ((DataView)((C1FlexGrid)sender).DataSource)[hitTest.Row - ((C1FlexGrid)sender).Rows.Fixed].Row.Delete();
                return;
            }
            else if (hitTest.Row >= ((C1FlexGrid)sender).Rows.Fixed && hitTest.Column >= ((C1FlexGrid)sender).Cols.Fixed && ((C1FlexGrid)sender)[hitTest.Row, hitTest.Column] != null && ((C1FlexGrid)sender)[hitTest.Row, hitTest.Column].GetType() == typeof(bool))
            {
                DataRowView drv = ((DataView)((C1FlexGrid)sender).DataSource)[hitTest.Row - ((C1FlexGrid)sender).Rows.Fixed];
                // Rows still being set up, paused or voided cannot run. Doing is forced back to
                // false and the refresh redraws the check box unticked.
                if (drv["Status"].ToString() == "-1")
                {
                    lib.ShowErrorBox("無法執行：CD單尚未設定完成");
                    drv["Doing"] = false;
                    Logger.TraceLogFlush($"[母單清單][待設定目標]點執行{drv["SNID"].ToString()}:{drv["Doing"].ToString()}");
                    SmartOrderGrid.Refresh();
                    return;
                }
                else if (drv["Status"].ToString() == "-8")
                {
                    lib.ShowErrorBox("無法執行：MO單已暫停");
                    drv["Doing"] = false;
                    Logger.TraceLogFlush($"[母單清單][已暫停]點執行{drv["SNID"].ToString()}:{drv["Doing"].ToString()}");
                    SmartOrderGrid.Refresh();
                    return;
                }
                else if (drv["Status"].ToString() == "-9")
                {
                    lib.ShowErrorBox("無法執行：MO單已取消");
                    drv["Doing"] = false;
                    Logger.TraceLogFlush($"[母單清單][已做廢]點執行{drv["SNID"].ToString()}:{drv["Doing"].ToString()}");
                    SmartOrderGrid.Refresh();
                    return;
                }
                else if (Convert.ToBoolean(drv["Doing"].ToString()))
                {
                    // When the Quote table has no row for the symbol, the symbol is registered
                    // with the push server before the row is marked as running.
                    if (Global.Ds.Tables["Quote"].Rows.Find(drv["Symbol"].ToString()) == null)
                    {
                        YesClntSym[] syms = new YesClntSym[1];
                        syms[0] = new YesClntSym(1, drv["Symbol"].ToString());
                        Global.clsPushServer.RegSymL1(10, syms);

                    }
                    // Status 1 shows 啟動中, and "<c>" tells listeners the row has started. Unticking
                    // sets status 0 and sends "<f>".
                    drv["Status"] = 1;

                    if (CDWizardList.DataRowChange != null)
                        CDWizardList.DataRowChange("<c>" + drv["SNID"].ToString());
                }
                else
                {
                    drv["Status"] = 0;
                    if (CDWizardList.DataRowChange != null)
                        CDWizardList.DataRowChange("<f>" + drv["SNID"].ToString());
                }

                // Enables the timer when it is off or has not ticked yet. isTimerRunning becomes
                // true on the first tick.
                if (cdList.Rows.Count > 0)
                    if (!timer1.Enabled || (!isTimerRunning))
                        timer1.Enabled = true;
                Logger.TraceLogFlush($"[母單清單]點執行{drv["SNID"].ToString()}:{drv["Doing"].ToString()}");

            }
            else if (hitTest.Row >= ((C1FlexGrid)sender).Rows.Fixed && hitTest.Column >= ((C1FlexGrid)sender).Cols.Fixed && ((C1FlexGrid)sender)[hitTest.Row, hitTest.Column] != null && ((C1FlexGrid)sender).Cols[hitTest.Column].Name == "SNID")
            {
                // An account without '-' cannot be split into account and sales id, so the row is
                // removed and must be recreated. The later Split('-')[1] reads in this branch rely
                // on this check.
                DataRowView drv = ((DataView)((C1FlexGrid)sender).DataSource)[hitTest.Row - ((C1FlexGrid)sender).Rows.Fixed];
                if (drv["Account"].ToString().Split('-').Length == 1)
                {
                    lib.ShowErrorBox("該母單資料不完整(帳號)，將自動移除，請重新建立。");
                    Logger.TraceLog("[母單清單]該母單資料不完整(帳號)，將自動移除，請重新建立。");
                    cdList.Rows.Remove(drv.Row);

                    return;
                }
                string sn = drv["SNID"].ToString();
                BRIVATIX72052 y;
                // Reuses the window registered for this SNID and rebuilds it when it was closed
                // and disposed. Otherwise a new window is created and registered under the SNID.
                if (Global.frmMain.ListIDOrderForm.ContainsKey(sn))
                {
                    y= Global.frmMain.ListIDOrderForm[sn];
                    if (y == null || y.IsDisposed)
                    {
                        y= new BRIVATIX72052();
                        Global.frmMain.ListIDOrderForm[sn] = y;
                        y.Text = sn;                      
                        y.SetFormsTab(Global.frmMain.FFormsTab);
                        y.isManualOrder = true;
                        y.Owner = Global.frmMain;
                        y.Is顯示右上小框 = false;
                        y.Show(Global.frmMain);

                        Logger.TraceLogFlush($"[母單清單]重開已存視窗:72052:{sn}");
                    }
                    if (!y.Visible)
                        y.Show(Global.frmMain);
                }
                else
                {
                    Global.frmMain.ListIDOrderForm.Add(sn, new BRIVATIX72052());
                    y = Global.frmMain.ListIDOrderForm[sn];
                    y.Text = sn;
                    y.SetFormsTab(Global.frmMain.FFormsTab);
                    y.isManualOrder = true;
                    y.Owner = Global.frmMain;
                    y.Is顯示右上小框 = false;
                    y.Show(Global.frmMain);

                    Logger.TraceLogFlush($"[母單清單]新開視窗:72052:{sn}");
                }
                
                // In one-window mode, the previous window is closed only when it is a different
                // live window. Either way lastOpen becomes this SNID's window.
                if (is一次只顯示一個視窗)
                {
                    if (lastOpen != null && !lastOpen.IsDisposed && lastOpen!= Global.frmMain.ListIDOrderForm[sn])
                    {
                        lastOpen.Close();
                        lastOpen = Global.frmMain.ListIDOrderForm[sn];
                        Logger.TraceLogFlush($"[母單清單]關閉舊視窗[一次只顯示一個]");
                    }
                    else
                    {
                        lastOpen = Global.frmMain.ListIDOrderForm[sn];
                    }
                }
                // A saved position in _x and _y is used as is; _y must then also hold a number.
                // Otherwise the window is clamped to the working-area height and centred. Example:
                // an area at Y 0, 1000 high, and a 400-high window give Top 300.
                if (drv["_x"].ToString() !="")
                {
                    y.Left = int.Parse(drv["_x"].ToString());
                    y.Top = int.Parse(drv["_y"].ToString());
                }
                else
                {
                    Rectangle Screen = System.Windows.Forms.Screen.GetWorkingArea(y);
                    if (y.Height > Screen.Height)
                        y.Height = Screen.Height;
                    y.Top = Screen.Y + Convert.ToInt32(Math.Floor((Screen.Height - y.Height) * 0.5));
                    y.Left = Screen.X + Convert.ToInt32(Math.Floor((Screen.Width - y.Width) * 0.5));
                }
                // The packet gets the symbol and group, plus account and sales id when the account
                // text splits into exactly two parts. FillPacketBySymbol then completes it before
                // SetSymbol loads the window.
                TMessagePacket iptPacket = new TMessagePacket();
                iptPacket.Symbol = drv["Symbol"].ToString();
                iptPacket.Group = drv["Group"].ToString();
                if (drv["Account"].ToString().Split('-').Length == 2)
                {
                    iptPacket.Account = drv["Account"].ToString().Split('-')[0];
                    iptPacket.Sales = drv["Account"].ToString().Split('-')[1];
                }
                y.isManualOrder = true;
                y.Name = sn;
                y.miniTradePlus1.AvgMark = false;

                lib.FillPacketBySymbol(iptPacket);
                Logger.TraceLogFlush($"[母單清單]FillPacketBySymbol");
                y.SetSymbol(iptPacket);
                Logger.TraceLogFlush($"[母單清單]SetSymbol(Packet);");
                // Hides the controls the CD flow leaves unused and collapses the first three
                // layout rows. btnAddNew applies the same layout to a new window.
                y.panel1.Height = 55;
                y.panel2.Visible = false;
                y.comOpenClose.Top = 33;
                y.cbxInside.Top = 33;
                y.tlpLot.Top = 29;
                y.btnLock.Visible = true;
                y.btnCopy.Visible = false;
                y.btnMakeGroup.Visible = false;
                y.btnHide.Visible = false;
                y.flpFunBtm.Visible = true;
                y.btnTopMost.Visible = false;
                y.panel5.Visible = false;
                y.UcGroupAccount.Visible = false;
                y.tableLayoutPanel1.RowStyles[0].Height = 0;
                y.tableLayoutPanel1.RowStyles[1].Height = 0;
                y.tableLayoutPanel1.RowStyles[2].Height = 0;
                y.tableLayoutPanel1.RowStyles[4].Height = 42;
                y.Text = y.lblSymbol.Text + " 母單:" + sn + " 帳號:" + drv["Account"].ToString();
                y.miniTradePlus1.ManualOrderListID = sn;
                y.miniTradePlus1.ManualOrderAccount = drv["Account"].ToString().Split('-')[0];
                y.miniTradePlus1.ManualOrderSalesid = drv["Account"].ToString().Split('-')[1];
                Logger.TraceLog($"[母單清單]新開72052標題：{y.Text}");

                y.miniTradePlus1.lblPosition = new System.Windows.Forms.Label();
                y.miniTradePlus1.panel1 = new System.Windows.Forms.Panel();
                y.miniTradePlus1.isManualOrder = true;
                y.miniTradePlus1.legalInfoSetting.Text = drv["Remark"].ToString();
                // Looks up the branch for this account and sales id, with both placed in quotes in
                // the filter text. When no row matches, ManualOrderBranch is left unchanged.
                DataView dv = new DataView(Global.DsAccount.Tables[0], "account ='" + y.miniTradePlus1.ManualOrderAccount + "' and sales_id='" + y.miniTradePlus1.ManualOrderSalesid + "'", "", DataViewRowState.CurrentRows);

                if (dv.Count > 0)
                    y.miniTradePlus1.ManualOrderBranch = dv[0]["branch"].ToString();

                y.miniTradePlus1.ChangeAccount();
                
                // Side "1" is buy and "2" is sell. Sells show the filled count negated, as in
                // Trade_ItemChanged.
                y.miniTradePlus1.ManualSide = drv["BS"].ToString() == "B" ? "1" : "2";

                
                y.miniTradePlus1.ManualCumQty = drv["TrdCount"].ToString().ConvertSafe<int>();
                if (y.miniTradePlus1.ManualSide == "2")
                {
                    y.ChangeCumQty("-" + drv["TrdCount"].ToString());
                }
                else
                {
                    y.ChangeCumQty(drv["TrdCount"].ToString());
                }

                y.Change已委託(drv["SendedLot"].ToString());
                y.Change可委託(drv["LastLot"].ToString());
                y.miniTradePlus1.ManualOrderQty = drv["TotalLot"].ToString().ConvertSafe<int>();
                // A stored "0" in _limitPriceType means IsOver, and "0" in _limitSendPrice means
                // send at the limit. The timer's CDInfo2 rebuild reads both columns the same way.
                y.miniTradePlus1.ManualIsOver = drv["_limitPriceType"].ToString() == "0" ? true : false;
                y.miniTradePlus1.ManualPriceLimit = drv["_limitPrice"].ToString();
                y.miniTradePlus1.ManualIsSendbyPrcLimit = drv["_limitSendPrice"].ToString() == "0" ? true : false;
                // Rows still to be set up, paused or voided open the CD wizard so they can be
                // edited. All other statuses open the order list.
                if (drv["Status"].ToString() == "-1" || drv["Status"].ToString() == "-8" || drv["Status"].ToString() == "-9")
                {
                    y.btnCDWizard_Click(null, null);
                    Logger.TraceLogFlush($"[母單清單]新開視窗:CD單:{sn}");

                }
                if (drv["Status"].ToString() != "-1" && drv["Status"].ToString() != "-8" && drv["Status"].ToString() != "-9")
                {
                    y.btnOrderList_Click(null, null);
                }                
            }
            SmartOrderGrid.Refresh();
        }
        private void SmartOrderGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }        
        /// <summary>
        /// Opens a blank order window for a new CD order and gives it a fresh SNID from
        /// CDWizard2.GenSNID. It is registered in ListIDOrderForm under that SNID before the wizard
        /// is shown, so reports and clicks can later find it by SNID.
        /// </summary>
        private void btnAddNew_Click(object sender, EventArgs e)
        {
            BRIVATIX72052 y = new BRIVATIX72052();
            y.isManualOrder = true;
            y.Owner = Global.frmMain;

            y.StartPosition = FormStartPosition.CenterScreen;
            y.Show();
            y.Is顯示右上小框 = false;
            Logger.TraceLogFlush($"[母單清單][新開視窗]");

            // Same one-window rule as the SNID click: a different live window is closed, and
            // lastOpen becomes the new one.
            if (is一次只顯示一個視窗)
            {
                if (lastOpen != null && !lastOpen.IsDisposed && lastOpen != y)
                {
                    lastOpen.Close();
                    lastOpen = y;
                    Logger.TraceLogFlush($"關閉舊視窗[一次只顯示一個]");
                }
                else
                {
                    lastOpen = y;
                }
            }

            // Clamped to the working-area height and centred, using the same arithmetic as the
            // SNID click.
            Rectangle Screen = System.Windows.Forms.Screen.GetWorkingArea(y);
            if (y.Height > Screen.Height)
                y.Height = Screen.Height;
            y.Top = Screen.Y + Convert.ToInt32(Math.Floor((Screen.Height - y.Height) * 0.5));
            y.Left = Screen.X + Convert.ToInt32(Math.Floor((Screen.Width - y.Width) * 0.5));

            y.miniTradePlus1.AvgMark = false;
            y.panel1.Height = 55;
            y.panel2.Visible = false;
            y.comOpenClose.Top = 33;
            y.cbxInside.Top = 33;
            y.tlpLot.Top = 29;
            y.btnLock.Visible = true;
            y.btnCopy.Visible = false;
            y.btnMakeGroup.Visible = false;
            y.btnHide.Visible = false;
            y.flpFunBtm.Visible = true;
            y.btnTopMost.Visible = false;
            y.panel5.Visible = false;
            y.UcGroupAccount.Visible = false;
            y.tableLayoutPanel1.RowStyles[0].Height = 0;
            y.tableLayoutPanel1.RowStyles[1].Height = 0;
            y.tableLayoutPanel1.RowStyles[2].Height = 0;
            y.tableLayoutPanel1.RowStyles[4].Height = 42;
            Logger.TraceLog(y.Text);
            y.miniTradePlus1.lblPosition = new System.Windows.Forms.Label();
            y.miniTradePlus1.panel1 = new System.Windows.Forms.Panel();
            y.miniTradePlus1.isManualOrder = true;
            y.miniTradePlus1.ManualOrderListID = CDWizard2.GenSNID();
            
            Global.frmMain.ListIDOrderForm.Add(y.miniTradePlus1.ManualOrderListID,y);

            string tempWindowName = BRIVATIX72052.Wizards.CDWizard2.ToString();
            // The wizard form is cached per window under the enum's name. It is rebuilt when
            // missing or when its handle does not exist, which also covers a wizard that was
            // closed and disposed.
            if (!y.wizardForm.ContainsKey(tempWindowName) || !y.wizardForm[tempWindowName].IsHandleCreated)
            {
                y.wizardForm[tempWindowName] = new System.Windows.Forms.Form();
                BRIVATIX.CDWizard2 cdwizard = new BRIVATIX.CDWizard2(y.miniTradePlus1.wizardSetting, "", "", "",y.wizardForm[tempWindowName]);
                y.wizardForm[tempWindowName].Controls.Add(cdwizard);
                y.FormSetting(tempWindowName);
            }
            y.wizardForm[tempWindowName].Show();
            y.wizardForm[tempWindowName].KeyPreview = true;

        }
        /// <summary>
        /// Stops the timer first so no tick walks the table while rows go away. The loop runs
        /// backwards because Delete removes newly added rows from the collection at once, which
        /// would shift later indexes. Each SNID is read before its row is deleted, so "&lt;d&gt;"
        /// can still name it.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush($"[母單清單][刪除全部CD單]");
            timer1.Stop();
            for (int x = cdList.Rows.Count - 1; x >= 0; x--)
            {
                string sn = cdList.Rows[x]["SNID"].ToString();
                cdList.Rows[x].Delete();
                if (CDWizardList.DataRowChange != null)
                    CDWizardList.DataRowChange("<d>" + sn);
            }
        }
        /// <summary>
        /// Marks every row as running without checking Status and notifies with "&lt;c&gt;". The
        /// timer turns Doing back off for statuses -1, -8 and -9 on its next tick.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush($"[母單清單][全部運行]");
            foreach (DataRow dr in cdList.Rows)
            {
                dr["Doing"] = true;

                if (CDWizardList.DataRowChange != null)
                    CDWizardList.DataRowChange("<c>" + dr["SNID"].ToString());
            }
            SmartOrderGrid.Refresh();

            timer1.Start();
        }
        /// <summary>
        /// Stops every row, notifies with "&lt;f&gt;" and stops the timer. Status values are left
        /// as they were.
        /// </summary>
        private void btnOver_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush($"[母單清單][全部取消]");
            foreach (DataRow dr in cdList.Rows)
            {
                dr["Doing"] = false;

                if (CDWizardList.DataRowChange != null)
                    CDWizardList.DataRowChange("<f>" + dr["SNID"].ToString());
            }
            timer1.Stop();
        }
        /// <summary>
        /// Hands over to the same handler as the title-bar settings button.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush($"[母單清單][按下設定]");
            btn右上小框按鈕1_Click(null);        
        }

        //觸發式策略CD單執行
        bool isTimerRunning = false;
        /// <summary>
        /// Runs every 200 ms over all rows. The timer is stopped during the walk and started at the
        /// end, so a slow pass or a message box does not overlap the next tick. For each running
        /// row the tick rebuilds a missing CDInfo2, reads the price, then checks end time,
        /// completion, the price limit and the price trigger. It then updates the achievement rate
        /// and sends the slice CaleNextTime proposes.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            isTimerRunning = true;

            if (cdList.Rows.Count == 0)
            {
                timer1.Enabled = false;
            }
            timer1.Stop();
            foreach (DataRow drSmart in cdList.Rows)
            {
                if (Convert.ToBoolean(drSmart["Doing"]))
                {
                    string sn = drSmart["SNID"].ToString();
                    // Statuses -1, -8 and -9 stop a row on sight. Only -8 and -9 notify, with
                    // "<j>" and "<i>".
                    if (drSmart["Status"].ToString() == "-1")
                    {
                        drSmart["Doing"] = false;
                        continue;
                    }
                    else if (drSmart["Status"].ToString() == "-8")
                    {
                        drSmart["Doing"] = false;
                        if (CDWizardList.DataRowChange != null)
                            CDWizardList.DataRowChange("<j>" + sn);
                        continue;
                    }
                    else if (drSmart["Status"].ToString() == "-9")
                    {
                        drSmart["Doing"] = false;
                        if (CDWizardList.DataRowChange != null)
                            CDWizardList.DataRowChange("<i>" + sn);
                        continue;
                    }
                    try
                    {
                        CDInfo2 CDInfo;
                        if (CDInfoItem.ContainsKey(sn))
                        {
                            CDInfo = CDInfoItem[sn];
                        }
                        else
                        {
                            // Rebuilds the run-time state from the row's underscore columns when
                            // none is cached, for example after LoadSetting restored the list. The
                            // account text must contain '-', because index 1 of the split is read.
                            Logger.TraceLog($"[母單清單][Timer][{sn}]:重建INFO");
                            CDInfo = new CDInfo2();
                            CDInfo.SN = drSmart["SNID"].ToString();
                            CDInfo.Group = drSmart["Group"].ToString();
                            CDInfo.Account = drSmart["Account"].ToString().Split('-')[0];
                            CDInfo.Saleid = drSmart["Account"].ToString().Split('-')[1];
                            CDInfo.BS = (drSmart["BS"].ToString() == "B") ? BRIVATIX.Order.YOrder.SideEnum.買 : BRIVATIX.Order.YOrder.SideEnum.賣;
                            CDInfo.PriceLimit = drSmart["_limitPrice"].ToString().ConvertSafe<double>();
                            CDInfo.IsOver = drSmart["_limitPriceType"].ToString() == "0" ? true : false;
                            CDInfo.IsSendByPrcLimit = drSmart["_limitSendPrice"].ToString() == "0" ? true : false;
                            // _SendType 0 sends at market. 1 sends a limit order at the last price
                            // moved by _txtTick ticks. 2 sends at the fixed _txtPrice. 3 and 4
                            // send limit orders whose limit check below uses Bid or Ask.
                            if (drSmart["_SendType"].ToString() == "0")
                            {
                                CDInfo.SendKind = YOrder.LimitEnum.市價;
                                CDInfo.xx指定價格 = "";
                            }
                            else if (drSmart["_SendType"].ToString() == "1")
                            {
                                CDInfo.SendKind = YOrder.LimitEnum.限價;
                                CDInfo.xx指定價格 = "";
                                CDInfo.SendTick = drSmart["_txtTick"].ToString().ConvertSafe<int>();
                            }
                            else if (drSmart["_SendType"].ToString() == "2")
                            {
                                CDInfo.SendKind = YOrder.LimitEnum.限價;
                                CDInfo.xx指定價格 = drSmart["_txtPrice"].ToString();
                                CDInfo.SendTick = 0;
                            }
                            else if (drSmart["_SendType"].ToString() == "3")
                            {
                                CDInfo.SendKind = YOrder.LimitEnum.限價;
                                CDInfo.xx指定價格 = "";//買委
                                CDInfo.SendTick = 0;
                            }
                            else if (drSmart["_SendType"].ToString() == "4")
                            {
                                CDInfo.SendKind = YOrder.LimitEnum.限價;
                                CDInfo.xx指定價格 = ""; //賣委
                                CDInfo.SendTick = 0;
                            }
                            // _StartType 0 runs between _ST and _ET. _StartType 1 waits for
                            // _TouchPrice and then runs for _RunSec seconds from the moment it
                            // triggers.
                            if (drSmart["_StartType"].ToString() == "0")
                            {
                                CDInfo.isStartByTime = true;
                                CDInfo.StartTime = DateTime.Parse(drSmart["_ST"].ToString());
                                CDInfo.EndTime = DateTime.Parse(drSmart["_ET"].ToString());
                            }
                            else if (drSmart["_StartType"].ToString() == "1")
                            {
                                CDInfo.isStartByTime = false;
                                CDInfo.StartPrice = drSmart["_TouchPrice"].ToString().ConvertSafe<double>();
                                CDInfo.RunSec = drSmart["_RunSec"].ToString().ConvertSafe<int>();

                            }
                            // IntervalLot is cleared first, so only the by-lot type sets it.
                            // _OrderType then picks how lots are spread: 0 by count, 1 by lot, 2
                            // by interval seconds, 3 by volume rate.
                            CDInfo.IntervalLot = 0;
                            if (drSmart["_OrderType"].ToString() == "0")
                            {
                                CDInfo.Type = CDType.byCount;
                                CDInfo.IntervalCount = drSmart["_txtCount"].ToString().ConvertSafe<int>();
                            }
                            else if (drSmart["_OrderType"].ToString() == "1")
                            {
                                CDInfo.Type = CDType.byLot;
                                CDInfo.IsViaTime = true;
                                CDInfo.IntervalLot = drSmart["_txtLot"].ToString().ConvertSafe<int>();
                            }
                            else if (drSmart["_OrderType"].ToString() == "2")
                            {
                                CDInfo.Type = CDType.byTime;
                                CDInfo.IsViaTime = true;
                                CDInfo.IntervalSecond = drSmart["_txtInterval"].ToString().ConvertSafe<int>();
                            }
                            else if (drSmart["_OrderType"].ToString() == "3")
                            {
                                CDInfo.Type = CDType.byVol;
                                CDInfo.IsViaTime = false;
                                CDInfo.Rate = drSmart["_txtRate"].ToString().ConvertSafe<decimal>();
                            }
                            CDInfo.TotalLot = drSmart["TotalLot"].ToString().ConvertSafe<int>();
                            CDInfo.LastLot = drSmart["LastLot"].ToString().ConvertSafe<int>();
                            CDInfo.SendedLot = drSmart["SendedLot"].ToString().ConvertSafe<int>();
                            CDInfo.IntervalCount = CDInfo.IntervalCount - CDInfo.LastLot;
                            CDInfo.CaleMemo(false);//先試算一次口數價格
                            // The rebuilt object is cached only after CaleMemo, so later ticks
                            // reuse it and skip this block.
                            CDInfoItem.Add(sn, CDInfo);
                        }

                        // A new SNID starts at null, which lets the first alert of either kind
                        // play.
                        bool? is觸發 = null;
                        if (dic_is觸發.ContainsKey(sn))
                            is觸發 = dic_is觸發[sn];
                        else
                            dic_is觸發.Add(sn, null);

                        // A row without a symbol cannot be priced. It is stopped, reset to status
                        // 0 and reported with "<f>".
                        if (CDInfo.Packet == null)
                        {
                            if (drSmart["Symbol"] != DBNull.Value && drSmart["Symbol"].ToString().Length > 0)
                            {
                                CDInfo.Packet = new TMessagePacket();
                                CDInfo.Packet.Symbol = drSmart["Symbol"].ToString();
                            }
                            else
                            {
                                drSmart["Doing"] = false;
                                drSmart["Status"] = 0;
                                if (CDWizardList.DataRowChange != null)
                                    CDWizardList.DataRowChange("<f>" + sn);
                                continue;
                            }
                        }
                        // The reference price is used only when last price and traded volume are
                        // both zero, that is, before any trade in the symbol.
                        CDInfo.curPrice = lib.GetQuoteByKey("成交價",CDInfo.Packet.Symbol).ConvertSafe<double>();

                        if (CDInfo.curPrice == 0 && lib.GetQuoteByKey("成交量", CDInfo.Packet.Symbol).ConvertSafe<double>() == 0)
                        {
                            CDInfo.curPrice = lib.GetQuoteByKey("參考價", CDInfo.Packet.Symbol).ConvertSafe<double>();
                        }
                        // Time-based rows stop two seconds after EndTime. The rate is SendedLot /
                        // TotalLot × 100, so 15 of 20 gives 75. A TotalLot of 0 yields NaN or
                        // infinity, not an exception.
                        if (CDInfo.isStartByTime && DateTime.Now > (CDInfo.EndTime.AddSeconds(2)))
                        {
                            drSmart["Doing"] = false;
                            drSmart["Status"] = 0;
                            drSmart["AchievementRate"] = Math.Round((double)CDInfo.SendedLot / (double)CDInfo.TotalLot * 100, 2);

                            if (CDWizardList.DataRowChange != null)
                                CDWizardList.DataRowChange("<e>" + sn);
                            lib.ShowErrorBox($"母單：{ sn}，超過執行時間 {DateTime.Now} / {CDInfo.EndTime}！尚餘 {CDInfo.LastLot} 口待委託，尚餘 { drSmart["OrdCount"].ToString()} 口待撮合。");
                            Logger.TraceLog($"[母單清單][Timer時間到][{CDInfo.SN}]:TL:[{CDInfo.TotalLot}],SL:[{CDInfo.SendedLot}],LL:[{CDInfo.LastLot}],MM:[{CDInfo.memo}],BL:[{drSmart["OrdCount"]}],ST:[{CDInfo.StartTime}],ET:[{CDInfo.EndTime}],CT:[{DateTime.Now}]");
                            continue;

                        }
                        // A row with nothing left to send is complete: status 2 and "<e>". The
                        // message box appears only when DataRowChange has no listener.
                        if (CDInfo.LastLot == 0)
                        {
                            drSmart["Doing"] = false;
                            drSmart["Status"] = 2;
                            drSmart["AchievementRate"] = Math.Round((double)CDInfo.SendedLot / (double)CDInfo.TotalLot * 100, 2);
                            if (CDWizardList.DataRowChange != null)
                                CDWizardList.DataRowChange("<e>" + sn);
                            else
                                lib.ShowErrorBox($"母單：{ sn} 已完成！目標口數：{CDInfo.TotalLot} 口，尚餘 {drSmart["OrdCount"].ToString() } 口待撮合。");
                            Logger.TraceLog($"[母單清單][Timer口數完成][{CDInfo.SN}]:TL:[{CDInfo.TotalLot}],SL:[{CDInfo.SendedLot}],LL:[{CDInfo.LastLot}],MM:[{CDInfo.memo}],BL:[{drSmart["OrdCount"]}],ST:[{CDInfo.StartTime}],ET:[{CDInfo.EndTime}]");
                            continue;
                        }
                        // The limit is checked here only when the row must not send at the limit
                        // (IsSendByPrcLimit false), and an out-of-range price skips this tick.
                        // Cross-month rows also enter when PriceLimitText is set, even with
                        // PriceLimit 0.
                        if ((CDInfo.PriceLimit != 0 && !CDInfo.IsSendByPrcLimit) || (CDInfo.Packet.CP == 'Y' && CDInfo.PriceLimitText != string.Empty && !CDInfo.IsSendByPrcLimit))
                        {
                            if (CDInfo.xx指定價格 == "")
                            {
                                string price = "";
                                if (drSmart["_SendType"].ToString() == "1")
                                {
                                    price = lib.GetQuoteByKey("成交價", CDInfo.Packet.Symbol);
                                    if (CDInfo.Packet.CP == 'Y' && lib.GetQuoteByKey("成交量", CDInfo.Packet.Symbol).ConvertSafe<int>() == 0 && price.ConvertSafe<double>() == 0)
                                    {
                                        price = lib.GetQuoteByKey("參考價", CDInfo.Packet.Symbol);
                                    }

                                }
                                else if (drSmart["_SendType"].ToString() == "3")
                                {
                                    price = lib.GetQuoteByKey("Bid", CDInfo.Packet.Symbol);
                                }
                                else if (drSmart["_SendType"].ToString() == "4")
                                {
                                    price = lib.GetQuoteByKey("Ask", CDInfo.Packet.Symbol);
                                }

                                // The candidate is the tick-adjusted quote. IsOver treats
                                // PriceLimit as a floor, otherwise as a ceiling. With IsOver and
                                // limit 100, a candidate of 98 skips the tick and 101 goes on.
                                var sendPrice = lib.GetTickPriceByHotKey修正邏輯(CDInfo.BS, price, CDInfo.SendTick.ToString(),CDInfo.Packet.Symbol).ConvertSafe<double>();

                                if ((CDInfo.IsOver && CDInfo.PriceLimit > sendPrice) || (!CDInfo.IsOver && CDInfo.PriceLimit < sendPrice))
                                {
                                    // The not-triggered alert plays only when the previous state
                                    // was triggered or unknown. It then records false, so it
                                    // repeats only after a trigger in between.
                                    if (is未觸發時音效)
                                    {
                                        if (is觸發 == true || is觸發 == null)
                                        {
                                            Sound s = new Sound();
                                            s.PlaySoundFile("notify.wav");
                                            is觸發 = false;
                                            dic_is觸發[sn] = is觸發;
                                            lib.ShowErrorBox($"母單：{ sn}，{sendPrice} 超過限制價格。(" + CDInfo.PriceLimit + ")");
                                        }
                                    }
                                    continue;
                                }
                            }
                            else if ((CDInfo.IsOver && CDInfo.PriceLimit > CDInfo.xx指定價格.ConvertSafe<double>()) || (!CDInfo.IsOver && CDInfo.PriceLimit < CDInfo.xx指定價格.ConvertSafe<double>()))
                            {
                                // A fixed price outside the limit is handled the same way,
                                // compared as given without any tick adjustment.
                                if (is未觸發時音效)
                                {
                                    if (is觸發 == true || is觸發 == null)
                                    {
                                        Sound s = new Sound();
                                        s.PlaySoundFile("notify.wav");
                                        is觸發 = false;
                                        dic_is觸發[sn] = is觸發;
                                        lib.ShowErrorBox($"母單：{ sn}，超過價格限制。(" + CDInfo.xx指定價格 + ")");
                                    }
                                }
                                continue;
                            }
                        }
                        // The first tick after a rebuild only records the price and skips the row,
                        // so a price trigger needs two readings to see a direction.
                        if (!CDInfo.isSetLastPrice)
                        {
                            CDInfo.lastPrice = CDInfo.curPrice;
                            CDInfo.isSetLastPrice = true;


                            continue;
                        }

                        // Price trigger: a buy starts when the price has not fallen since the last
                        // reading and is at or above StartPrice, and a sell mirrors this. Example:
                        // buy with StartPrice 100 and readings 99 then 100 starts with EndTime =
                        // now + RunSec. The row then runs as time-based.
                        if (!CDInfo.isStartByTime)
                        {
                            if (CDInfo.BS == BRIVATIX.Order.YOrder.SideEnum.買)
                            {
                                if (CDInfo.lastPrice <= CDInfo.curPrice && CDInfo.StartPrice <=
                                        CDInfo.curPrice)
                                {
                                    //開始
                                    CDInfo.StartTime = DateTime.Now;
                                    CDInfo.EndTime = DateTime.Now.AddSeconds(CDInfo.RunSec);

                                    CDInfo.isStartByTime = true;
                                    drSmart["StartTime"] = CDInfo.StartTime.ToString("HH:mm:ss");
                                    drSmart["EndTime"] = CDInfo.EndTime.ToString("HH:mm:ss");
                                }
                            }
                            else
                            {
                                if (CDInfo.lastPrice >= CDInfo.curPrice && CDInfo.StartPrice >=
                                       CDInfo.curPrice)
                                {
                                    //開始
                                    CDInfo.StartTime = DateTime.Now;
                                    CDInfo.EndTime = DateTime.Now.AddSeconds(CDInfo.RunSec);

                                    CDInfo.isStartByTime = true;
                                    drSmart["StartTime"] = CDInfo.StartTime.ToString("HH:mm:ss");
                                    drSmart["EndTime"] = CDInfo.EndTime.ToString("HH:mm:ss");
                                }
                            }

                            CDInfo.lastPrice = CDInfo.curPrice;

                        }

                        // Each schedule entry pairs a time with a lot count that SendedLot is
                        // measured against. Once next_schedule's time has passed it becomes
                        // current and the next entry is dequeued. With an empty queue the last
                        // entry is promoted as it is.
                        if (CDInfo.Ord_Schedule != null)
                        {
                            if (CDInfo.Ord_Schedule.Count == 0)
                            {
                                if (CDInfo.next_schedule.Key < DateTime.Now)
                            {
                                CDInfo.cur_schedule = CDInfo.next_schedule;
                            }
                        }
                            else
                            {

                                if (CDInfo.next_schedule.Key < DateTime.Now)
                                {
                                    CDInfo.cur_schedule = CDInfo.next_schedule;
                                    CDInfo.next_schedule = CDInfo.Ord_Schedule.Dequeue();
                                }
                        }
                            if (CDInfo.cur_schedule.Key < DateTime.Now) //到目前為止應該委託的數量
                            {
                                if (CDInfo.cur_schedule.Value > 0)
                                {
                                    // Example: 30 sent against a scheduled 60 gives 50. A zero
                                    // target counts as fully met. With the default threshold of 50
                                    // this raises no box, since only a rate strictly below it
                                    // does.
                                    CDInfo.ratio = (double)CDInfo.SendedLot / (double)CDInfo.cur_schedule.Value;

                                }
                                else
                                {
                                    CDInfo.ratio = 1;
                                }
                                drSmart["AchievementRate"] = Math.Round(CDInfo.ratio * 100, 2);
                                if (CDInfo.ratio * 100 < 達成率低於多少時提示框)
                                {
                                    // 最後提示時間 limits the box to once every five seconds per row.
                                    if (CDInfo.最後提示時間.AddSeconds(5) < DateTime.Now)
                                    {
                                        CDInfo.最後提示時間 = DateTime.Now;
                                        lib.ShowErrorBox($"母單：{ sn}，達成率為 {drSmart["AchievementRate"].ToString() } 觸發提示框。");
                                    }

                                }
                            }
                            else
                            {
                                // Before the first checkpoint passes, a row that has sent nothing
                                // shows 100.
                                if (CDInfo.SendedLot == 0)
                                {
                                    drSmart["AchievementRate"] = 100;
                                }
                            }
                        }
                        // Sending happens only when the row runs by time, its StartTime has passed
                        // and lots remain. CaleNextTime decides NextLot.
                        if (CDInfo.isStartByTime && DateTime.Now >= CDInfo.StartTime && CDInfo.LastLot > 0)
                        {
                            CDInfo.CaleNextTime();

                            if (CDInfo.NextLot > 0)
                            {
                                // _canSend stays false from a send until an order report for this
                                // SNID sets it back ("委託" or "下單連線失敗"). A slice that falls due
                                // while it is still false stops the row instead of sending another
                                // order.
                                if (!bool.Parse(drSmart["_canSend"].ToString()))
                                {
                                    Logger.TraceLog($"[母單清單][Timer下單][母單 {drSmart["SNID"].ToString()} 還沒收到回報不送新單]");
                                    lib.ShowErrorBox($"母單：{ sn}，還沒收到回報不送新單，建議先取消執行，確認該商品下單狀況。");
                                    CDInfo.NextLot = 0;
                                    drSmart["Memo"] = CDInfo.memo;
                                    drSmart["Doing"] = false;
                                    if (CDWizardList.DataRowChange != null)
                                        CDWizardList.DataRowChange("<f>" + drSmart["SNID"].ToString());
                                    continue;
                                }

                                if (CDInfo.IsViaTime)
                                {
                                    Logger.TraceLog($"[母單清單][Timer下單][{CDInfo.SN}]:TL:[{CDInfo.TotalLot}],SL:[{CDInfo.SendedLot}],LL:[{CDInfo.LastLot}],MM:[{CDInfo.memo}],價:[{CDInfo.SendKind} {CDInfo.SendTick}],指價:[{CDInfo.xx指定價格}]");
                                }
                                else
                                {
                                    Logger.TraceLog($"[母單清單][Timer下單][{CDInfo.SN}]:TL:[{CDInfo.TotalLot}],SL:[{CDInfo.SendedLot}],LL:[{CDInfo.LastLot}],MM:[{CDInfo.memo}/{CDInfo.StartVolume}/{CDInfo.CurrentVolume}/{CDInfo.VolumeTotalLot}],價:[{CDInfo.SendKind} {CDInfo.SendTick}],指價:[{CDInfo.xx指定價格}]");
                                }

                                try
                                {
                                    // _canSend is cleared only after SendOrder returns. If the
                                    // send throws, it stays true and the row keeps running.
                                    SendOrder(CDInfo);
                                    drSmart["_canSend"] = false;
                                }
                                catch (Exception ex)
                                {
                                    Logger.TraceLog($"[母單清單][Timer下單][母單 {drSmart["SNID"].ToString()} SendOrder()送單錯誤][{ex.Message}][{ex.StackTrace}]");
                                }


                            }
                            // After each pass the row shows status 1 and LastLot is reloaded from
                            // the row. Only order reports change the row's LastLot, so the cached
                            // value follows what has been acknowledged.
                            drSmart["Status"] = 1;
                            CDInfo.NextLot = 0;
                            CDInfo.LastLot = int.Parse(drSmart["LastLot"].ToString());
                            drSmart["Memo"] = CDInfo.memo;

                            // A LastLot of zero or less ends the row with status 2 and "<e>".
                            // Otherwise "<g>" goes out after every pass through this block.
                            if (CDInfo.LastLot <= 0)
                            {
                                drSmart["Doing"] = false;
                                drSmart["Status"] = 2;
                                if (CDWizardList.DataRowChange != null)
                                    CDWizardList.DataRowChange("<e>" + drSmart["SNID"].ToString());

                                Logger.TraceLog($"[母單清單][Timer口數完成2][{CDInfo.SN}]:TL:[{CDInfo.TotalLot}],SL:[{CDInfo.SendedLot}],LL:[{CDInfo.LastLot}],MM:[{CDInfo.memo}]");
                            }
                            else if (CDWizardList.DataRowChange != null)
                                CDWizardList.DataRowChange("<g>" + drSmart["SNID"].ToString());


                            // The triggered sound plays once on each change from not-triggered or
                            // unknown to triggered.
                            if (is觸發時音效)
                            {
                                if (is觸發 == false || is觸發 == null)
                                {
                                    Sound s = new Sound();
                                    s.PlaySoundFile("notify.wav");
                                    is觸發 = true;
                                    dic_is觸發[sn] = is觸發;
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        Logger.TraceLog($"[母單清單][Timer錯誤][{ex.Message}][{ex.StackTrace}]" );
                    }
                }
                else
                {
                    // A stopped row still showing 1 is set back to 0 on the next tick that reaches
                    // it.
                    if (drSmart["Status"].ToString() == "1")
                    {
                        drSmart["Status"] = 0;
                    }
                }
            }
            timer1.Start();
            SmartOrderGrid.Refresh();
        }

        /// <summary>
        /// Binds SmartOrderGrid to a new sorted view of cdList and defines its columns by name.
        /// TChangeStyleForm.ModifyField is then applied, after which Doing, SNID, Status and
        /// Separate are pinned to the left as in btnChangeStyle_Click. The method must run after
        /// LoadSetting, because the view stays tied to the table it was built on.
        /// </summary>
        private void ShowGrid()
        {

            DvGoTrade = new DataView(cdList, "", "[SNID] ASC", DataViewRowState.CurrentRows);
            SmartOrderGrid.SetDataBinding(DvGoTrade, "");

            // Named styles that OwnerDrawCell assigns to rows. Buy, Sell and their cancel variants
            // take their colours from the shared colour settings.
            SmartOrderGrid.Styles.Add("Buy").BackColor = ColorSetting.Instance.ColorBF;
            SmartOrderGrid.Styles.Add("Sell").BackColor = ColorSetting.Instance.ColorSF;
            SmartOrderGrid.Styles.Add("BuyCancel").BackColor = ColorSetting.Instance.ColorBC;
            SmartOrderGrid.Styles.Add("SellCancel").BackColor = ColorSetting.Instance.ColorSC;
            SmartOrderGrid.Styles.Add("Alert").BackColor = Color.Yellow;
            SmartOrderGrid.Styles.Add("Sel").BackColor = Color.PeachPuff;
            SmartOrderGrid.Styles.Add("OpenRow").BackColor = Color.LightCoral;

            int col = -1;
            // col starts at -1 and each Cols.Add is followed by col++, so col indexes the column
            // just added.
            SmartOrderGrid.Cols.Add(); col++;
            SmartOrderGrid.Cols[col].Caption = "執行";
            SmartOrderGrid.Cols[col].Name = "Doing";
            SmartOrderGrid.Cols[col].Width = 50;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Pink;
            SmartOrderGrid.Cols.Add(); col++;
            SmartOrderGrid.Cols[col].Caption = "母單(開啟CD單)";
            SmartOrderGrid.Cols[col].Name = "SNID";
            SmartOrderGrid.Cols[col].Width = 100;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Pink;
            SmartOrderGrid.Cols[col].AllowEditing = false;

            SmartOrderGrid.Cols.Add(); col++;
            SmartOrderGrid.Cols[col].Caption = "狀態";
            SmartOrderGrid.Cols[col].Name = "Status";
            SmartOrderGrid.Cols[col].Width = 40;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Pink;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols.Add();col++;
            SmartOrderGrid.Cols[col].Caption = "";
            SmartOrderGrid.Cols[col].Name = "Separate";
            SmartOrderGrid.Cols[col].Width = 2;
            SmartOrderGrid.Cols[col].Visible = true;
            SmartOrderGrid.Cols[col].Style.BackColor = Color.Khaki;
            SmartOrderGrid.Cols[col].AllowEditing = false;

            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "帳號";
            SmartOrderGrid.Cols[col].Name = "Account";
            SmartOrderGrid.Cols[col].Width = 80;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.LightBlue;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "買賣";
            SmartOrderGrid.Cols[col].Name = "BS";
            SmartOrderGrid.Cols[col].Width = 30;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.LightBlue;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "Rolls/B/S";
            SmartOrderGrid.Cols[col].Name = "RollsBS";
            SmartOrderGrid.Cols[col].Width = 70;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.LightBlue;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "商品";
            SmartOrderGrid.Cols[col].Name = "Symbol";
            SmartOrderGrid.Cols[col].Width = 120;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Yellow;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "商品中文名稱";
            SmartOrderGrid.Cols[col].Name = "SymbolFullname";
            SmartOrderGrid.Cols[col].Width = 120;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Yellow;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "新平";
            SmartOrderGrid.Cols[col].Name = "openclose";
            SmartOrderGrid.Cols[col].Width = 30;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.LightBlue;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols[col].Visible = true;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "送單方式";
            SmartOrderGrid.Cols[col].Name = "OrderType";
            SmartOrderGrid.Cols[col].Width = 55;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Yellow;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "價格限制";
            SmartOrderGrid.Cols[col].Name = "PriceLimit";
            SmartOrderGrid.Cols[col].Width = 60;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Yellow;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "啟動時間";
            SmartOrderGrid.Cols[col].Name = "StartTime";
            SmartOrderGrid.Cols[col].Width = 70;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Yellow;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "停止時間";
            SmartOrderGrid.Cols[col].Name = "EndTime";
            SmartOrderGrid.Cols[col].Width = 70;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Yellow;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "原始下單方式";
            SmartOrderGrid.Cols[col].Name = "Memo2";
            SmartOrderGrid.Cols[col].Width = 120;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.IndianRed;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "下單方式";
            SmartOrderGrid.Cols[col].Name = "Memo";
            SmartOrderGrid.Cols[col].Width = 120;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.IndianRed;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "總口數";
            SmartOrderGrid.Cols[col].Name = "TotalLot";
            SmartOrderGrid.Cols[col].Width = 50;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "委託成功";
            SmartOrderGrid.Cols[col].Name = "SendedLot";
            SmartOrderGrid.Cols[col].Width = 50;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "可委託";
            SmartOrderGrid.Cols[col].Name = "LastLot";
            SmartOrderGrid.Cols[col].Width = 50;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "待撮合";
            SmartOrderGrid.Cols[col].Name = "OrdCount";
            SmartOrderGrid.Cols[col].Width = 50;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols[col].Visible = true;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "成交量";
            SmartOrderGrid.Cols[col].Name = "TrdCount";
            SmartOrderGrid.Cols[col].Width = 50;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols[col].Visible = true;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "成交均價";
            SmartOrderGrid.Cols[col].Name = "TrdPriceAvg";
            SmartOrderGrid.Cols[col].DataType = typeof(double);
            SmartOrderGrid.Cols[col].Width = 75;
            SmartOrderGrid.Cols[col].Format = "0.0#######";
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols[col].Visible = true;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "Balance";
            SmartOrderGrid.Cols[col].Name = "Balance";
            SmartOrderGrid.Cols[col].Width = 50;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols[col].Visible = true;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "成交均價2";
            SmartOrderGrid.Cols[col].Name = "TrdPriceAvg2";
            SmartOrderGrid.Cols[col].DataType = typeof(double);
            SmartOrderGrid.Cols[col].Width = 75;
            SmartOrderGrid.Cols[col].Format = "0.0#######";
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols[col].Visible = true;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "均價差";
            SmartOrderGrid.Cols[col].Name = "TrdPriceAvgDiff";
            SmartOrderGrid.Cols[col].DataType = typeof(double);
            SmartOrderGrid.Cols[col].Width = 75;
            SmartOrderGrid.Cols[col].Format = "0.0#######";
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols[col].Visible = true;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "註記";
            SmartOrderGrid.Cols[col].Name = "Remark";
            SmartOrderGrid.Cols[col].Width = 100;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols[col].Visible = true;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "建立日期";
            SmartOrderGrid.Cols[col].Name = "CDate";
            SmartOrderGrid.Cols[col].Width = 50;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols[col].Visible = true;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "建立ID";
            SmartOrderGrid.Cols[col].Name = "Creator";
            SmartOrderGrid.Cols[col].Width = 50;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols[col].Visible = true;
            SmartOrderGrid.Cols.Add();
            col++;
            SmartOrderGrid.Cols[col].Caption = "執行ID";
            SmartOrderGrid.Cols[col].Name = "Executor";
            SmartOrderGrid.Cols[col].Width = 50;
            SmartOrderGrid.Cols[col].TextAlign = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].TextAlignFixed = TextAlignEnum.CenterCenter; SmartOrderGrid.Cols[col].StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols[col].AllowEditing = false;
            SmartOrderGrid.Cols[col].Visible = true;
            // Columns past the last one defined are dropped. Col = 2 puts the cursor on the third
            // column, which at this point is Status.
            SmartOrderGrid.Cols.Count = ++col;
            SmartOrderGrid.Col = 2;

            TChangeStyleForm changeStyleForm = new TChangeStyleForm(SmartOrderGrid, false);
            changeStyleForm.ModifyField();
            int i = 0;
            if (SmartOrderGrid.Cols["Doing"].Visible)
                SmartOrderGrid.Cols["Doing"].Move(i++);
            if (SmartOrderGrid.Cols["SNID"].Visible)
                SmartOrderGrid.Cols["SNID"].Move(i++);
            if (SmartOrderGrid.Cols["Status"].Visible)
                SmartOrderGrid.Cols["Status"].Move(i++);

            SmartOrderGrid.Cols["Separate"].Move(i++);

            SyncColIndex();
            // Owner draw is switched on after the layout is final, and from then on OwnerDrawCell
            // picks row styles and status texts.
            SmartOrderGrid.DrawMode = DrawModeEnum.OwnerDraw;
            SmartOrderGrid.OwnerDrawCell += new OwnerDrawCellEventHandler(SmartOrderGrid_OwnerDrawCell);
        }
 
        /// <summary>
        /// Builds one order from a CDInfo2 and sends info.NextLot lots, clamped to LastLot. A
        /// NextLot of 0 returns at once. Market orders go out IOC at price 0. Limit orders go out
        /// ROD at a price taken from the quote moved by SendTick, from Bid or Ask, or from the
        /// fixed price, and are pulled back to PriceLimit when they cross it.
        /// </summary>
        public void SendOrder(CDInfo2 info)
        {
            if (info.NextLot == 0)
                return;
            YOrder order = new YOrder();
            order.UpdtFlag = YOrder.UpdtFlagEnum.新增;
            // 'F' is a plain future and 'Y' a cross-month future. Any other CP letter becomes a
            // single option.
            switch (info.Packet.CP)
            {
                case 'F':
                    order.TradeKind = YOrder.TradeKindEnum.期貨;
                    break;
                case 'Y':
                    order.TradeKind = YOrder.TradeKindEnum.期貨;
                    order.IsCrossMonth = true;
                    break;
                default:
                    order.TradeKind = YOrder.TradeKindEnum.單式選擇權;
                    break;
            }
            if (info.SendKind == YOrder.LimitEnum.市價)
            {
                order.Limit = YOrder.LimitEnum.市價;
                order.Price = "0";
                order.TmInForce = YOrder.TmInForceEnum.IOC;
            }
            else
            {
                order.Limit = YOrder.LimitEnum.限價;

                // All three quotes are read up front so each log line records them, whatever price
                // source is chosen.
                string quote_curPrice = lib.GetQuoteByKey("成交價", info.Packet.Symbol) ;
                string quote_curQty = lib.GetQuoteByKey("成交量", info.Packet.Symbol);
                string quote_refPrice = lib.GetQuoteByKey("參考價", info.Packet.Symbol);

                if (info.xx指定價格 == "")
                {
                    // Cross-month symbols with no trade yet, where last price and volume are both
                    // zero, use the reference price as the base. Every other product uses the last
                    // price.
                    order.Price = lib.GetTickPriceByHotKey修正邏輯(info.BS, ((info.Packet.CP != 'Y') ? quote_curPrice : ((quote_curPrice.ConvertSafe<double>() == 0 && quote_curQty.ConvertSafe<int>() == 0) ? quote_refPrice : quote_curPrice)), info.SendTick.ToString(),info.Packet.Symbol);
                    Logger.TraceLog($"[CD單][限價成交價送單]{info.SN} : Params:CP:{order.CP} P:{order.Price}-{info.SendTick}-成價{quote_curPrice}-成量{quote_curQty}-參價{quote_refPrice}");
                }
                else if (info.xx指定價格 == "Bid")
                {
                    order.Price = lib.GetQuoteByKey("Bid", info.Packet.Symbol);
                    Logger.TraceLog($"[CD單][限價委買價送單]{info.SN} : Params:CP:{order.CP} P:{order.Price}-{info.SendTick}-成價{quote_curPrice}-成量{quote_curQty}-參價{quote_refPrice}");

                }
                else if (info.xx指定價格 == "Ask")
                {
                    order.Price = lib.GetQuoteByKey("Ask", info.Packet.Symbol);
                    Logger.TraceLog($"[CD單][限價委賣價送單]{info.SN} : Params:CP:{order.CP} P:{order.Price}-{info.SendTick}-成價{quote_curPrice}-成量{quote_curQty}-參價{quote_refPrice}");
                }
                else
                {
                    order.Price = info.xx指定價格;
                    Logger.TraceLog($"[CD單][限價指定價送單]{info.SN} : Params:CP:{order.CP} P:{order.Price}-{info.SendTick}-成價{quote_curPrice}-成量{quote_curQty}-參價{quote_refPrice}");

                }
                // The limit is enforced here by replacing the price. With IsOver and PriceLimit
                // 100, a computed 98 is sent as 100 and a box reports the change.
                if (info.PriceLimit != 0 || (info.Packet.CP == 'Y' && info.PriceLimitText != string.Empty))
                {
                	double Round_Price1 = lib.ConvertSafe<double>(order.Price);
                	if ((info.IsOver && info.PriceLimit > Round_Price1) || (!info.IsOver && info.PriceLimit < Round_Price1))
                	{
                		order.Price = info.PriceLimit.ToString();
                        lib.ShowErrorBox("超過限制價格 (" + info.PriceLimit + ")，使用限制價格下單。");
                	}
                	
                }
                order.TmInForce = YOrder.TmInForceEnum.ROD;
            }
            order.Symbol = info.Packet.Symbol;
            order.StrikePrice = info.Packet.StrikePrice.ToString();
            order.CP = info.Packet.CP;
            order.Side = info.BS;
            order.IsForeign = info.Packet.IsForeign;
            if (order.IsForeign)
            {
                order.Exchange = info.Packet.Exchange;
                order.Commodity = info.Packet.Commodity;
                order.MaturityYearMonth = info.Packet.MaturityYearMonth;
            }
            else
            {
                if (info.Packet.CP == 'Y')
                {
                    // Cross-month commodity text has '→' between the legs, and only the part
                    // before the first '→' goes into the order.
                    string[] ml = info.Packet.Commodity.Split('→');
                    if (ml.Length > 0)
                        order.Commodity = ml[0];
                    else
                        order.Commodity = info.Packet.Commodity;
                }
                else
                    order.Commodity = info.Packet.Commodity;

                order.MaturityYearMonth = info.Packet.MaturityYearMonth;
            }

            // OpenClose 0 to 3 map to 新倉, 平倉, 當沖 and 自動新平倉. Any other value also gets 自動新平倉.
            switch (info.OpenClose)
            {
                case 0:
                    order.OrderKind = YOrder.OrderKindEnum.新倉;
                    break;
                case 1:
                    order.OrderKind = YOrder.OrderKindEnum.平倉;
                    break;
                case 2:
                    order.OrderKind = YOrder.OrderKindEnum.當沖;
                    break;
                case 3:
                    order.OrderKind = YOrder.OrderKindEnum.自動新平倉;
                    break;
                default:
                    order.OrderKind = YOrder.OrderKindEnum.自動新平倉;
                    break;
            }

            // The database update timer is stopped only when it was running. It is started again
            // at the end whenever IsUpdateDBEachTime is set.
            if (Global.IsUpdateDBEachTime && Global.timerUpdateDB.Enabled)
                Global.timerUpdateDB.Stop();
            // NextLot is clamped to LastLot and written back into info: NextLot 8 with LastLot 5
            // sends 5. Convert.ToUInt16 throws OverflowException for a negative count, which the
            // timer's try block catches.
            if (info.NextLot > info.LastLot)
                info.NextLot = info.LastLot;
            order.OrdQty = Convert.ToUInt16(info.NextLot);

            order.Account = info.Account;
            order.SalesID = info.Saleid;
            order.ListID = info.SN;
            // Market orders larger than the slice size, 10 or 5 once xx下午盤開始時間 has passed, go out
            // as several orders. For example, 23 lots at size 10 send 10, 10 and 3, and exactly 20
            // sends 10 and 10. Each piece gets its own ClOrdID and OrderNewRecord entry. Limit
            // orders go out whole.
            int 將單拆成多少一張送單 = 10;
            if (DateTime.Now > info.Packet.xx下午盤開始時間)
            {
                將單拆成多少一張送單 = 5;
            }
            if (info.SendKind == YOrder.LimitEnum.市價 && order.OrdQty > 將單拆成多少一張送單)
            {
                int tempNextLot = info.NextLot;
                
                while (tempNextLot > 將單拆成多少一張送單)
                {
                    order.OrdQty = Convert.ToUInt16(將單拆成多少一張送單);
                    order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                    Logger.TraceLog($"[CD單][送單]{info.SN} : Params:A:{order.Account}-{order.SalesID}-{order.ClOrdID} CP:{order.CP} P:{order.Price}-{order.Limit}-{info.SendTick}-{info.xx指定價格} BS:{order.Side} Sym:{order.Symbol}-{order.Commodity}-{order.MaturityYearMonth} SP:{order.StrikePrice} PL:{info.PriceLimit}-{info.IsOver} Q:{order.OrdQty}");

                    BRIVATIXOrderLib.OrderNewRecord(ref order);
                    order.SendOrder();
                    tempNextLot = tempNextLot - 將單拆成多少一張送單;
                }
                order.OrdQty = Convert.ToUInt16(tempNextLot);
                order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                Logger.TraceLog($"[CD單][送單]{info.SN} : Params:A:{order.Account}-{order.SalesID}-{order.ClOrdID} CP:{order.CP} P:{order.Price}-{order.Limit}-{info.SendTick}-{info.xx指定價格} BS:{order.Side} Sym:{order.Symbol}-{order.Commodity}-{order.MaturityYearMonth} SP:{order.StrikePrice} PL:{info.PriceLimit}-{info.IsOver} Q:{order.OrdQty}");
                BRIVATIXOrderLib.OrderNewRecord(ref order);
                
                order.SendOrder();
            }
            else
            {
                order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                Logger.TraceLog($"[CD單][送單]{info.SN} : Params:A:{order.Account}-{order.SalesID}-{order.ClOrdID} CP:{order.CP} P:{order.Price}-{order.Limit}-{info.SendTick}-{info.xx指定價格} BS:{order.Side} Sym:{order.Symbol}-{order.Commodity}-{order.MaturityYearMonth} SP:{order.StrikePrice} PL:{info.PriceLimit}-{info.IsOver} Q:{order.OrdQty}");
                BRIVATIXOrderLib.OrderNewRecord(ref order);
                order.SendOrder();
            }


            BRIVATIXOrderLib.WriteNetworkId(); //寫回單號檔

            
            if (Global.IsUpdateDBEachTime)
                Global.timerUpdateDB.Start();
        }
        /*==================================
      CD單功能
    ====================================**/
        public void SaveSetting()
        {
            // Writes the whole table, schema included, through XmlSerializer in the system default
            // encoding. The target is a file named by today's date under the application folder,
            // and an earlier file of the same day is replaced. Errors are only logged, so a failed
            // save never blocks a close or hide.
            try
            {
                Logger.TraceLog($"[母單清單][儲存設定]");
                String abpath = Application.StartupPath;
                string filename = Path.Combine("FormSetting", "CDSetting", $"CDListSetting_{DateTime.Today.ToString("yyyyMMdd")}.xml");
                String xmlp = Path.Combine(abpath, filename);
                XmlSerializer xml = new XmlSerializer(typeof(System.Data.DataTable));
                using (StreamWriter sw = new StreamWriter(xmlp, false, Encoding.Default))
                {
                    xml.Serialize(sw, cdList);
                }
                if(Global.swTraceLog!=null)
                    Logger.TraceLog("[母單清單][儲存設定] 共 ", cdList.Rows.Count);
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[母單清單][儲存設定錯誤]", ex);
            }
        }

        /// <summary>
        /// Reads only the file named by today's date, on a path relative to the current directory.
        /// Without it, a new empty table is created and InitCDList adds the columns later. Restored
        /// rows come back stopped, with sent and fill counts and both leg totals zeroed and Balance
        /// equal to TotalLot. Statuses -1, -8 and -9 are kept and all others become 0.
        /// </summary>
        public void LoadSetting()
        {
            try
            {
                if (Global.swTraceLog != null)
                    Logger.TraceLog("[母單清單][讀取設定]");

                String localFld = Path.Combine("FormSetting", "CDSetting");
                String dataFile = Path.Combine(localFld, $"CDListSetting_{DateTime.Today.ToString("yyyyMMdd")}.xml");

                if (File.Exists(dataFile))
                {
                    XmlSerializer xmlRead = new XmlSerializer(typeof(System.Data.DataTable));

                    using (StreamReader sr = new StreamReader(Path.Combine(localFld, $"CDListSetting_{DateTime.Today.ToString("yyyyMMdd")}.xml"), Encoding.Default))
                    {
                        // The new table replaces the static reference only after Deserialize
                        // returns, so a read error leaves the previous table in place.
                        cdList = (System.Data.DataTable)xmlRead.Deserialize(sr);
                    }
                    foreach (DataRow dr in cdList.Rows)
                    {
                        dr["Doing"] = false;
                        if (dr["Status"].ToString() != "-1" && dr["Status"].ToString() != "-8" && dr["Status"].ToString() != "-9")
                            dr["Status"] = 0;
                        dr["SendedLot"] = 0;
                        dr["TrdCount"] = 0;
                        dr["TrdPrice"] = 0;
                        dr["TrdCount1"] = 0;
                        dr["TrdPrice1"] = 0;
                        dr["TrdCount2"] = 0;
                        dr["TrdPrice2"] = 0;
                        dr["Balance"] = dr["TotalLot"];
                        dr["TrdPriceAvgDiff"] = 0;
                        dr["_canSend"] = true;
                        if (Global.swTraceLog != null)
                            Logger.TraceLog("[母單清單][讀取設定]", dr["SNID"]);

                    }
                }
                else
                {
                    if (Global.swTraceLog != null)
                        Logger.TraceLog("[母單清單][讀取設定] 無設定 ");
                    cdList = new System.Data.DataTable("CDList");
                }
                // Makes string comparisons in this table's filters, sorts and lookups
                // case-sensitive.
                cdList.CaseSensitive = true;

            }
            catch (Exception ex)
            {
                if (Global.swTraceLog != null)
                    Logger.TraceLog("[母單清單][讀取設定錯誤]", ex);
            }
        }

        private void btn_cloud_Click(object sender, EventArgs e)
        {
            // Opens the cloud window once. Later clicks do nothing until that window is disposed.
            if (cloud == null || cloud.IsDisposed)
            {
                Logger.TraceLogFlush($"[母單清單][開啟雲端!!!]");
                cloud = new CDCloud();
                cloud.SetFormsTab(Global.frmMain.FFormsTab);
                cloud.Show();
                cloud.Owner = Global.frmMain;
            }
        }

        #region Windows Form 設計工具產生的程式碼
        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼
        /// <summary>
        /// 此為設計工具支援所必須的方法 - 不要使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDWizardList));
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SmartOrderGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_cloud = new System.Windows.Forms.Button();
            this.btnAddNew = new System.Windows.Forms.Button();
            this.btnSetting = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOver = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmartOrderGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SmartOrderGrid
            // 
            this.SmartOrderGrid.BackColor = System.Drawing.SystemColors.Window;
            this.SmartOrderGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.SmartOrderGrid.ColumnInfo = "4,0,0,0,0,95,Columns:";
            this.SmartOrderGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmartOrderGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SmartOrderGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.SmartOrderGrid.Location = new System.Drawing.Point(0, 26);
            this.SmartOrderGrid.Name = "SmartOrderGrid";
            this.SmartOrderGrid.Rows.Count = 6;
            this.SmartOrderGrid.Size = new System.Drawing.Size(830, 106);
            this.SmartOrderGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("SmartOrderGrid.Styles"));
            this.SmartOrderGrid.TabIndex = 9;
            this.SmartOrderGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SmartOrderGrid_MouseClick);
            this.SmartOrderGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SmartOrderGrid_MouseDoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_cloud);
            this.panel1.Controls.Add(this.btnAddNew);
            this.panel1.Controls.Add(this.btnSetting);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnOver);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnStart);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(830, 26);
            this.panel1.TabIndex = 10;
            // 
            // btn_cloud
            // 
            this.btn_cloud.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_cloud.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btn_cloud.Location = new System.Drawing.Point(626, 3);
            this.btn_cloud.Name = "btn_cloud";
            this.btn_cloud.Size = new System.Drawing.Size(45, 17);
            this.btn_cloud.TabIndex = 74;
            this.btn_cloud.Text = "雲端";
            this.btn_cloud.Visible = false;
            this.btn_cloud.Click += new System.EventHandler(this.btn_cloud_Click);
            // 
            // btnAddNew
            // 
            this.btnAddNew.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAddNew.Location = new System.Drawing.Point(311, 3);
            this.btnAddNew.Name = "btnAddNew";
            this.btnAddNew.Size = new System.Drawing.Size(100, 17);
            this.btnAddNew.TabIndex = 73;
            this.btnAddNew.Text = "新增CD條件";
            this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(810, 0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 26);
            this.btnSetting.TabIndex = 72;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(6, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(266, 16);
            this.label1.TabIndex = 13;
            this.label1.Text = "※CD單需在YMF開啟狀態下才可執行!";
            // 
            // btnOver
            // 
            this.btnOver.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOver.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOver.Location = new System.Drawing.Point(521, 3);
            this.btnOver.Name = "btnOver";
            this.btnOver.Size = new System.Drawing.Size(100, 17);
            this.btnOver.TabIndex = 11;
            this.btnOver.Text = "取消全部運行";
            this.btnOver.Click += new System.EventHandler(this.btnOver_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDelete.Location = new System.Drawing.Point(761, 4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(46, 17);
            this.btnDelete.TabIndex = 10;
            this.btnDelete.Text = "刪除全部目錄";
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnStart
            // 
            this.btnStart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnStart.Location = new System.Drawing.Point(417, 3);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(100, 17);
            this.btnStart.TabIndex = 9;
            this.btnStart.Text = "開始全部運行";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // CDWizardList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(830, 132);
            this.Controls.Add(this.SmartOrderGrid);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.MinimumSize = new System.Drawing.Size(48, 39);
            this.Name = "CDWizardList";
            this.Text = "母單清單";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDWizardList_FormClosing);
            this.Load += new System.EventHandler(this.CDWizardList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmartOrderGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;        
        private System.Windows.Forms.Button btnDelete;
        /// <summary>
        /// Public so other code can reach the grid. It is bound to DvGoTrade by ShowGrid.
        /// </summary>
        public C1.Win.C1FlexGrid.C1FlexGrid SmartOrderGrid;
        private System.Windows.Forms.Button btnOver;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Its 200 ms interval and Tick handler are set in InitializeComponent. Start, stop and
        /// enable calls in this class control when rows are processed.
        /// </summary>
        public System.Windows.Forms.Timer timer1;
        private Button btnSetting;
        private Button btnAddNew;

        private Button btn_cloud;
        #endregion
    }
}
