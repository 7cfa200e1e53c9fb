/*
 * Keeps the list of CD parent orders in the static DataTable cdList, shows it through a DataView
 * sorted by SNID, and sends child orders for rows marked Doing. Order and trade reports arrive
 * through ThreadCallBack.GotOrder_7205 and OIReport.GotTrade_7205, are matched to rows by ListID
 * (or, for group parents, by GSNID plus account) and update the sent, working and filled lot
 * counts. timer1_Tick walks the Doing rows, caches a CDInfo2 per SNID in CDInfoItem, checks time
 * window, price limit and remaining lots, then calls SendOrder. Changes go out on the static
 * DataRowChange event as a tag plus SNID, and cdList is saved to and loaded from a dated XML file.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Text;


namespace BRIVATIX
{
    public partial class CDWizardList3 : BRIVATIX.TBrivatixForm
    {
        /// <summary>
        /// Keyed by SNID. timer1_Tick builds each entry from the row's underscore columns the first
        /// time a Doing row is seen, and later ticks reuse it. Order_ItemChanged copies SendedLot
        /// and LastLot into it after each order report. Because the dictionary is static, it is
        /// shared by every instance of this form and survives hiding the form.
        /// </summary>
        public static Dictionary<string, CDInfo2> CDInfoItem = new Dictionary<string, CDInfo2>();
        /// <summary>
        /// 委回會用到的
        /// </summary>
        public static Dictionary<string, List<string>> sn2orders = new Dictionary<string, List<string>>();
        public static Dictionary<string, List<string>> sn2trades = new Dictionary<string, List<string>>();
        /// <summary>
        /// 省去改量跟刪單會重複加減的問題, 先記下每個委託減的數量
        /// </summary>
        public static Dictionary<string, Dictionary<string, int>> sn2minusqty = new Dictionary<string, Dictionary<string, int>>();

        /// <summary>
        /// One row per parent order. Columns come from InitCDList, or from the schema in the XML
        /// file when LoadSetting reads one; LoadSetting replaces this static reference, so it must
        /// run before the grid is bound.
        /// </summary>
        public static DataTable cdList = new DataTable("CDList");

        /// <summary>
        /// Per-SNID alert state used by timer1_Tick: null means no alert yet, false means the last
        /// alert was the price-limit warning, true means the last was the triggered sound. Sounds
        /// and boxes are raised only when this state changes, so a row does not alert on every 200
        /// ms tick.
        /// </summary>
        public static Dictionary<string, bool?> dic_is觸發 = new Dictionary<string, bool?>();
        /// <summary>
        /// These three flags mirror the title-bar settings and are refreshed by
        /// TitleBarButton_SettingChange; the two sound flags gate alerts in timer1_Tick and the
        /// last one gates the single-window rule when M+ windows are opened.
        /// </summary>
        private bool is觸發時音效 = false;
        private bool is未觸發時音效 = false;
        private bool is一次只顯示一個視窗 = true;
        /// <summary>
        /// Bound to SmartOrderGrid in ShowGrid. Because it is sorted by SNID, a grid row index
        /// minus the fixed rows is an index into this view, not into cdList.Rows;
        /// SmartOrderGrid_MouseClick relies on that when it casts DataSource to DataView.
        /// </summary>
        private DataView DvGoTrade;
        /// <summary>
        /// True only while timer1_Tick is running; SmartOrderGrid_MouseClick checks it so a
        /// checkbox click does not enable timer1 during a pass.
        /// </summary>
        private bool isTimerRunning = false;

        /// <summary>
        /// The BRIVATIX72052 window most recently opened from this list. When is一次只顯示一個視窗 is set,
        /// opening a different window closes this one first.
        /// </summary>
        public static BRIVATIX72052 lastOpen = null;

        /// <summary>
        /// LoadSetting runs before InitializeComponent, so cdList already holds today's saved rows
        /// when CDWizardList_Load binds the grid. The report handlers are attached here and
        /// detached only on the owner-closing or exit path of CDWizardList_FormClosing, so rows
        /// keep updating while the form is hidden.
        /// </summary>
        public CDWizardList3()
        {
            if (Global.swTraceLog != null)
            {
                Logger.TraceLog("[母單清單][建構]");
            }
            this.Is顯示右上小框 = false;

            // Replaces the static cdList; creating a second instance therefore swaps the table
            // that every instance shares.
            LoadSetting();

            ThreadCallBack.GotOrder_7205 += new BRIVATIX.Global.EventHandlerArg1(Order_ItemChanged);
            OIReport.GotTrade_7205 += new BRIVATIX.Global.EventHandlerArg2(Trade_ItemChanged);
            InitializeComponent();
            // Hooks the base form's grid handling with contextMenu2; the "欄位設定" item from that
            // menu is intercepted in OnContactMenuClick below.
            AddFlexGridEvent(SmartOrderGrid, null, this.contextMenu2);
        }

        /// <summary>
        /// Static, so listeners see changes from any instance. The argument is a tag followed by
        /// the SNID: "&lt;a&gt;" new-order ack, "&lt;h&gt;" other order reports, "&lt;b&gt;" trade
        /// report, "&lt;c&gt;" started, "&lt;d&gt;" deleted, "&lt;e&gt;" ended (expired or fully
        /// sent), "&lt;f&gt;" stopped, "&lt;g&gt;" an order sent while the row keeps running.
        /// </summary>
        public static event Global.EventHandlerArg3 DataRowChange;

        #region 視窗操作功能
        /// <summary>
        /// Order matters: SettingInit registers the three settings before
        /// TitleBarButton_SettingChange reads them, and InitCDList gives an empty table its columns
        /// before ShowGrid binds it and names grid columns after them.
        /// </summary>
        private void CDWizardList_Load(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[母單清單][開啟視窗]");

            LoadFormSetting();            
            SettingInit(false);
            TitleBarButton_SettingChange();
            InitCDList();
            ShowGrid();
        }

        /// <summary>
        /// Adds the schema only when the table has no columns, which happens when LoadSetting found
        /// no file; a table read from XML keeps the schema stored in the file.
        /// </summary>
        public void InitCDList()
        {
            if (cdList.Columns.Count == 0)
            {
                Logger.TraceLogFlush("[母單清單][INIT LIST]");
                // Doing is the only boolean column, and TrdPriceAvg and TrdPriceAvg2 the only
                // doubles; every other column is string-typed, so counts such as SendedLot and
                // TotalLot are stored as text and the handlers parse them with int.Parse on each
                // use.
                cdList.Columns.Add("Doing", System.Type.GetType("System.Boolean"));
                cdList.Columns.Add("Del");
                cdList.Columns.Add("Account");
                cdList.Columns.Add("BS");
                cdList.Columns.Add("CP");
                cdList.Columns.Add("Symbol");
                cdList.Columns.Add("SymbolFullname");
                cdList.Columns.Add("OrderType");
                cdList.Columns.Add("PriceLimit");
                cdList.Columns.Add("StartTime");
                cdList.Columns.Add("EndTime");
                cdList.Columns.Add("CDate");
                cdList.Columns.Add("Creator");
                cdList.Columns.Add("Executor");
                cdList.Columns.Add("Memo");
                cdList.Columns.Add("TotalLot");
                cdList.Columns.Add("SendedLot");
                cdList.Columns.Add("LastLot");
                cdList.Columns.Add("Group");
                cdList.Columns.Add("OrdCount");
                cdList.Columns.Add("TrdCount");
                cdList.Columns.Add("TrdPrice");
                cdList.Columns.Add("TrdPriceAvg", typeof(double));
                cdList.Columns.Add("TrdCount2");
                cdList.Columns.Add("TrdPrice2");
                cdList.Columns.Add("TrdPriceAvg2", typeof(double));
                cdList.Columns.Add("SNID");
                cdList.Columns.Add("GSNID");
                cdList.Columns.Add("GSNIDList");
                cdList.Columns.Add("Status");
                cdList.Columns.Add("Remark");
                cdList.Columns.Add("Balance");
                // The underscore columns hold the wizard's raw settings as codes; timer1_Tick
                // reads them once to build a CDInfo2, and SmartOrderGrid_MouseClick reads
                // _limitPrice, _limitPriceType, _limitSendPrice, _x and _y.
                cdList.Columns.Add("_M");
                cdList.Columns.Add("_StartType");
                cdList.Columns.Add("_ST");
                cdList.Columns.Add("_ET");
                cdList.Columns.Add("_TouchPrice");
                cdList.Columns.Add("_RunSec");
                cdList.Columns.Add("_OrderType");
                cdList.Columns.Add("_txtCount");
                cdList.Columns.Add("_txtLot");
                cdList.Columns.Add("_txtInterval");
                cdList.Columns.Add("_txtRate");
                cdList.Columns.Add("_SendType");
                cdList.Columns.Add("_txtTick");
                cdList.Columns.Add("_txtPrice");
                cdList.Columns.Add("_limitPrice");
                cdList.Columns.Add("_limitPriceType");
                cdList.Columns.Add("_limitSendPrice");
                cdList.Columns.Add("_isMO");
                // _canSend gates sending in timer1_Tick: it is set false right after an order is
                // sent and back to true by the "委託" ack in Order_ItemChanged, so a row has at most
                // one unacknowledged child order at a time. bool.Parse needs it to hold "True" or
                // "False".
                cdList.Columns.Add("_canSend");
                // _x and _y hold a saved window position; when _x is empty
                // SmartOrderGrid_MouseClick centres the window instead.
                cdList.Columns.Add("_x");
                cdList.Columns.Add("_y");
            }
        }

        /// <summary>
        /// When the owner closes the form or the program exits, the reports are unhooked, the list
        /// is saved and the timer stops. A new delegate with the same target and method removes
        /// the earlier subscription.
        /// </summary>
        private void CDWizardList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by the user falls to the else branch, which hides the form instead; only
            // these three reasons let the form actually close.
            if (e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.WindowsShutDown)
            {
                // Removing with new delegates works because delegate equality compares target and
                // method.
                ThreadCallBack.GotOrder_7205 -= new BRIVATIX.Global.EventHandlerArg1(Order_ItemChanged);
                OIReport.GotTrade_7205 -= new BRIVATIX.Global.EventHandlerArg2(Trade_ItemChanged);
                SaveSetting();
                Logger.TraceLogFlush("[母單清單][擁有者關閉][關閉視窗]");
                this.timer1.Enabled = false;
            }
            else
            {
                // When the form is already hidden no branch runs and the close goes ahead without
                // saving.
                if (this.Visible)
                {
                    if (cdList.Rows.Count > 0)
                    {
                        bool doingEmpty = true;
                        foreach (DataRow dr in cdList.Rows)
                        {
                            // The cast needs Doing to be non-null on every row; LoadSetting and
                            // btnStart_Click set it explicitly.
                            if ((bool)dr["Doing"])
                            {
                                doingEmpty = false;
                                break;
                            }
                        }
                        if (!doingEmpty)
                        {
                            // Asked only when at least one row is running; answering No cancels
                            // the close and leaves all rows as they were.
                            if (MessageBox.Show(this, "關閉母單清單視窗後，將停止所有CD單運作。\n請確認是否關閉視窗？", "確認視窗", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }                
                        // Rows are stopped here without DataRowChange notifications, unlike
                        // btnOver_Click which raises "<f>" for each row.
                        foreach (DataRow dr in cdList.Rows)
                        {
                            dr["Doing"] = false;
                        }
                    }
                    
                    // Cancelling keeps the form object and the static data alive; the user closing
                    // the window only hides it, saves the list and stops the timer.
                    e.Cancel = true;
                    SaveSetting();
                    Logger.TraceLogFlush("[母單清單][關閉視窗]");
                    this.timer1.Enabled = false;
                    this.Hide();
                }
            }
        }
        #endregion
        /// <summary>
        /// Only the "欄位設定" item raised from the C1FlexGrid's context menu is handled here;
        /// everything else, including items from other controls, goes to the base handler.
        /// </summary>
        public override void OnContactMenuClick(object sender, System.EventArgs e)
        {

            if (((System.Windows.Forms.MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
            {
                string str = ((System.Windows.Forms.MenuItem)sender).Text;
                if (str == "欄位設定")
                {
                    this.btnChangeStyle_Click(null, null);
                    return;
                }
            }
            base.OnContactMenuClick(sender, e);
        }
        /// <summary>
        /// Shows the column style dialog modally, then pins the visible columns Doing, SNID and
        /// Status, followed by Separate, to the left in that order. Example: with SNID hidden,
        /// Doing goes to 0, Status to 1 and Separate to 2. ShowGrid repeats the same sequence after
        /// its own layout step.
        /// </summary>
        private void btnChangeStyle_Click(object sender, EventArgs e)
        {
            TChangeStyleForm form = new TChangeStyleForm(this.SmartOrderGrid,false);
            form.ShowDialog();
            int num = 0;
            if ((bool)this.SmartOrderGrid.Cols["Doing"].Visible)
            {
                this.SmartOrderGrid.Cols["Doing"].Move(num++);
            }
            if ((bool)this.SmartOrderGrid.Cols["SNID"].Visible)
            {
                this.SmartOrderGrid.Cols["SNID"].Move(num++);
            }
            if ((bool)this.SmartOrderGrid.Cols["Status"].Visible)
            {
                this.SmartOrderGrid.Cols["Status"].Move(num++);
            }
            // Separate is moved whether or not it is visible, so it always follows the pinned
            // columns.
            this.SmartOrderGrid.Cols["Separate"].Move(num++);
            this.SyncColIndex();
        }
        /// <summary>
        /// Looks each column up by name on the same grid, reapplies its Visible value, moves each
        /// visible one to its current Index and repaints.
        /// </summary>
        private void SyncColIndex()
        {
            foreach (C1.Win.C1FlexGrid.Column col in this.SmartOrderGrid.Cols)
            {
                if (this.SmartOrderGrid.Cols[col.Name] != null)
                {
                    this.SmartOrderGrid.Cols[col.Name].Visible = col.Visible;
                    if (col.Visible)
                    {
                        this.SmartOrderGrid.Cols[col.Name].Move(col.Index);
                    }
                }
            }
            this.SmartOrderGrid.Refresh();
        }

        #region <設定檔相關>
        /// <summary>
        /// Registers the three boolean settings with default "是"/"true"; setDefault is passed
        /// through, and TitleBarButton_Default calls this with true to restore defaults.
        /// </summary>
        private void SettingInit(Boolean setDefault)
        {
            InitSettingItem("Bool", "觸發時提示框及音效", "是", "true", setDefault);
            InitSettingItem("Bool", "未觸發時提示框及音效", "是", "true", setDefault);
            InitSettingItem("Bool", "一次只顯示一個CD視窗", "是", "true", setDefault);
        }

        public override void TitleBarButton_Default()
        {
            SettingInit(true);
        }

        /// <summary>
        /// Copies the settings into fields so timer1_Tick and the window-opening paths do not read
        /// the setting store on every use.
        /// </summary>
        public override void TitleBarButton_SettingChange()
        {
            this.is觸發時音效 = this.GetSettingItem<bool>("觸發時提示框及音效");
            this.is未觸發時音效 = this.GetSettingItem<bool>("未觸發時提示框及音效");
            this.is一次只顯示一個視窗 = this.GetSettingItem<bool>("一次只顯示一個CD視窗");
        }
        #endregion


        /// <summary>
        /// Order-report handler. Reports whose ListID is not 10 characters are ignored, as are "成交"
        /// and statuses starting with "Code" or "已鎖定". Each remaining report adjusts SendedLot,
        /// then recomputes OrdCount = SendedLot - TrdCount and LastLot = TotalLot - SendedLot on
        /// the matching row, copies the result into CDInfoItem and raises DataRowChange. A ListID
        /// ending in "0" is a group parent: the parent row and every row with the same GSNID and
        /// account are updated.
        /// </summary>
        private void Order_ItemChanged(object iptDataRow)
        {
            try
            {
                DataRow drOrder = iptDataRow as DataRow;
                // Only reports carrying a 10-character list id belong to CD parent orders;
                // ordinary orders stop here.
                if (drOrder["ListID"].ToString().Trim().Length != 10)
                {
                    return;
                }
                // Fill counts come from Trade_ItemChanged; full fills are left to that handler so
                // they are not counted twice.
                if (drOrder["status"].ToString() == "成交")
                {
                    return;
                }
                if (drOrder["status"].ToString().StartsWith("Code"))
                {
                    return;
                }
                if (drOrder["status"].ToString().StartsWith("已鎖定"))
                {
                    return;
                }
                string targetSNID = drOrder["ListID"].ToString();
                string targetGSNID = string.Empty;
                // Built in the same "account-sales" form as the Account column, so group children
                // can be matched by account.
                string targetAccount = drOrder["acno"].ToString() + "-" + drOrder["sales_id"].ToString();
                bool isGSN = false;
                bool isMonth = false;
                // Example: ListID "1234567890" is a group parent and targetGSNID becomes
                // "123456789", compared with the GSNID column of child rows.
                if (targetSNID.EndsWith("0"))
                {
                    isGSN = true;
                    targetGSNID = targetSNID.Substring(0, 9);
                }
                else if (targetSNID.EndsWith("1")
                    || targetSNID.EndsWith("2")
                    || targetSNID.EndsWith("3")
                    || targetSNID.EndsWith("4")
                    || targetSNID.EndsWith("5")
                    || targetSNID.EndsWith("6")
                    || targetSNID.EndsWith("7")
                    || targetSNID.EndsWith("8")
                    || targetSNID.EndsWith("9"))
                {
                    // A final digit 1 to 9 is not a group parent, so below the row is matched only
                    // by exact SNID; the group branch needs isGSN.
                    isMonth = true;
                    targetGSNID = targetSNID.Substring(0, 9);

                    if (cdList.Select("SNID='" + targetGSNID + "0'").Length > 0)
                    {
                        DataRow drGSNID = cdList.Select("SNID='" + targetGSNID + "0'")[0];
                    }
                }
                // cdList.Rows is scanned in table order, not the view's SNID order. A single order
                // stops at its first exact match; a group parent keeps scanning so its children
                // are updated too.
                foreach (DataRow dr in cdList.Rows)
                {
                    if (dr["SNID"].ToString() == targetSNID)
                    {

                        // Tracking entries are created on first use, so a row that has not yet had
                        // a report has none.
                        if (!sn2orders.ContainsKey(targetSNID))
                        {
                            sn2orders.Add(targetSNID, new List<string>());
                        }
                        if (!sn2minusqty.ContainsKey(targetSNID))
                        {
                            sn2minusqty.Add(targetSNID, new Dictionary<string, int>());
                        }
                        try
                        {
                            string status = drOrder["status"].ToString();
                            switch (status)
                            {
                                // Example: TotalLot 10, SendedLot 2, TrdCount 1 and an ack with
                                // orig_qty 3 give SendedLot 5, OrdCount 4, LastLot 5. _canSend is
                                // reopened here so the timer may send the next slice.
                                case "委託":
                                    #region
                                    // Reports for one order can arrive more than once; counting
                                    // orig_qty only on the first ack keeps SendedLot from growing
                                    // twice.
                                    if (sn2orders[targetSNID].Contains(drOrder["order_no"].ToString()))
                                    {
                                        break;
                                    }
                                    sn2orders[targetSNID].Add(drOrder["order_no"].ToString());

                                    //序號單只能一張一張送, 不用額外找出此筆委託
                                    int sendCount_1 = int.Parse(dr["SendedLot"].ToString());
                                    dr["SendedLot"] = sendCount_1 + int.Parse(drOrder["orig_qty"].ToString()); //複式累加
                                    dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                    dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());
                                    dr["_canSend"] = true;
                                    Console.WriteLine("__order___" + drOrder["status"].ToString());
                                    Logger.TraceLogFlush(string.Format("[CD單][委回][{0}] {1}-{2}-{3}", targetSNID, dr["SendedLot"].ToString(), dr["OrdCount"].ToString(), dr["LastLot"].ToString()));
                                    break;
                                    #endregion
                                // change_qty is treated as the running total reduced on this
                                // order, so only the increase since the last report is subtracted;
                                // sn2minusqty holds the last total seen.
                                case "減量":
                                    #region
                                    if (!sn2minusqty[targetSNID].ContainsKey(drOrder["order_no"].ToString()))
                                    {
                                        sn2minusqty[targetSNID].Add(drOrder["order_no"].ToString(), int.Parse(drOrder["change_qty"].ToString()));

                                        int sendCount_3 = int.Parse(dr["SendedLot"].ToString());
                                        dr["SendedLot"] = sendCount_3 - int.Parse(drOrder["change_qty"].ToString());
                                        dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                        dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());
                                        Console.WriteLine("__minus___" + drOrder["status"].ToString());
                                    }
                                    else
                                    {

                                        // Example: stored 2, report change_qty 5 gives minusQty 3;
                                        // SendedLot drops by 3 and 5 is stored.
                                        int prevQty = sn2minusqty[targetSNID][drOrder["order_no"].ToString()];
                                        int nowQty = int.Parse(drOrder["change_qty"].ToString());
                                        int minusQty = nowQty - prevQty;
                                        int sendCount_4 = int.Parse(dr["SendedLot"].ToString());
                                        dr["SendedLot"] = sendCount_4 - minusQty;
                                        dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                        dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());
                                        sn2minusqty[targetSNID][drOrder["order_no"].ToString()] = nowQty;
                                        Console.WriteLine("__minus_more__" + drOrder["status"].ToString());
                                    }
                                    Console.WriteLine("__minus___" + drOrder["status"].ToString());
                                    Logger.TraceLogFlush(string.Format("[CD單][委回][減量][{0}] {1}-{2}-{3}", targetSNID, dr["SendedLot"].ToString(), dr["OrdCount"].ToString(), dr["LastLot"].ToString()));
                                    break;
                                    #endregion
                                // Deletes are applied only for orders counted from an ack; an
                                // unknown order_no is just written to the console.
                                case "刪單":
                                    #region
                                    if (sn2orders[targetSNID].Contains(drOrder["order_no"].ToString()))
                                    {
                                        sn2orders[targetSNID].Remove(drOrder["order_no"].ToString());

                                        #region
                                        //序號單只能一張一張送, 不用額外找出此筆委託
                                        int minusQty = 0;
                                        // Reductions already subtracted are taken off the delete's
                                        // change_qty so the order's lots are removed once in
                                        // total. Example: order of 5 with 2 already reduced and
                                        // change_qty 5 subtracts 3 more.
                                        if (sn2minusqty[targetSNID].ContainsKey(drOrder["order_no"].ToString()))
                                        {
                                            int minusnow = sn2minusqty[targetSNID][drOrder["order_no"].ToString()];
                                            minusQty = int.Parse(drOrder["change_qty"].ToString()) - minusnow;
                                            sn2minusqty[targetSNID].Remove(drOrder["order_no"].ToString());
                                        }
                                        else
                                        {
                                            minusQty = int.Parse(drOrder["change_qty"].ToString());
                                        }
                                        int sendCount_2 = int.Parse(dr["SendedLot"].ToString());
                                        dr["SendedLot"] = sendCount_2 - minusQty;

                                        dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                        dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());

                                        Console.WriteLine("__delete___" + drOrder["status"].ToString());
                                        Logger.TraceLogFlush(string.Format("[CD單][委回][刪單][{0}] {1}-{2}-{3}", targetSNID, dr["SendedLot"].ToString(), dr["OrdCount"].ToString(), dr["LastLot"].ToString()));
                                        #endregion
                                    }
                                    Console.WriteLine("__delete___" + drOrder["order_no"].ToString() + ":" + drOrder["status"].ToString() + "_" + drOrder["change_qty"].ToString());
                                    break;
                                    #endregion
                                // Partial fills matter here only when they carry a reduction;
                                // trade quantities themselves are counted in Trade_ItemChanged.
                                case "部份成交":
                                    #region
                                    if (!sn2orders[targetSNID].Contains(drOrder["order_no"].ToString()))
                                    {
                                        break;
                                    }

                                    #region
                                    int ordQty = int.Parse(drOrder["orig_qty"].ToString());
                                    int trdQty = int.Parse(drOrder["trade_qty"].ToString());
                                    int chgQty = int.Parse(drOrder["change_qty"].ToString());

                                    if (chgQty == 0)
                                    {
                                        break; //成交回報沒有改量
                                    }

                                    // When orig_qty - change_qty - trade_qty is 0 nothing is left
                                    // working, so the order is handled like a delete. Example:
                                    // orig 5, traded 2, reduced 3 gives 0, the order_no is removed
                                    // and the unapplied part of the 3 is subtracted.
                                    if (ordQty - chgQty - trdQty == 0) //序號單只能一張一張送, 不用額外找出此筆委託
                                    {
                                        sn2orders[targetSNID].Remove(drOrder["order_no"].ToString());

                                        #region
                                        int minusQty = 0;
                                        if (sn2minusqty[targetSNID].ContainsKey(drOrder["order_no"].ToString()))
                                        {
                                            int minusnow = sn2minusqty[targetSNID][drOrder["order_no"].ToString()];
                                            minusQty = int.Parse(drOrder["change_qty"].ToString()) - minusnow;
                                            sn2minusqty[targetSNID].Remove(drOrder["order_no"].ToString());
                                        }
                                        else
                                        {
                                            minusQty = int.Parse(drOrder["change_qty"].ToString());
                                        }
                                        int sendCount_6 = int.Parse(dr["SendedLot"].ToString());
                                        dr["SendedLot"] = sendCount_6 - minusQty;

                                        dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                        dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());

                                        Console.WriteLine("__partial delete___" + drOrder["status"].ToString());
                                        Logger.TraceLogFlush(string.Format("[CD單][委回][刪單][{0}] {1}-{2}-{3}", targetSNID, dr["SendedLot"].ToString(), dr["OrdCount"].ToString(), dr["LastLot"].ToString()));
                                        #endregion
                                    }
                                    else if (!sn2minusqty[targetSNID].ContainsKey(drOrder["order_no"].ToString()))
                                    {
                                        // Otherwise the reduction is handled like a first "減量":
                                        // the full change_qty is subtracted and stored for later
                                        // reports.
                                        sn2minusqty[targetSNID].Add(drOrder["order_no"].ToString(), int.Parse(drOrder["change_qty"].ToString()));

                                        int sendCount_3 = int.Parse(dr["SendedLot"].ToString());
                                        dr["SendedLot"] = sendCount_3 - int.Parse(drOrder["change_qty"].ToString());
                                        dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                        dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());
                                        Console.WriteLine("__partial minus___" + drOrder["status"].ToString());
                                    }
                                    else
                                    {

                                        // Later partial reports subtract only the growth in
                                        // change_qty, the same rule as the second "減量" case.
                                        int prevQty = sn2minusqty[targetSNID][drOrder["order_no"].ToString()];
                                        int nowQty = int.Parse(drOrder["change_qty"].ToString());
                                        int minusQty = nowQty - prevQty;
                                        int sendCount_4 = int.Parse(dr["SendedLot"].ToString());
                                        dr["SendedLot"] = sendCount_4 - minusQty;
                                        dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                        dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());
                                        sn2minusqty[targetSNID][drOrder["order_no"].ToString()] = nowQty;
                                        Console.WriteLine("__partial minus_more__" + drOrder["status"].ToString());
                                    }
                                    Console.WriteLine("__minus___" + drOrder["status"].ToString());
                                    Logger.TraceLogFlush(string.Format("[CD單][委回][減量][{0}] {1}-{2}-{3}", targetSNID, dr["SendedLot"].ToString(), dr["OrdCount"].ToString(), dr["LastLot"].ToString()));
                                    #endregion
                                    break;
                                    #endregion
                                // Other statuses change nothing and are only logged with the
                                // current counts.
                                default:
                                    #region
                                    Console.WriteLine("__unknown___" + drOrder["status"].ToString());
                                    Logger.TraceLogFlush(string.Format("[CD單][委回][未知][{0}] {1}-{2}-{3}", targetSNID, dr["SendedLot"].ToString(), dr["OrdCount"].ToString(), dr["LastLot"].ToString()));
                                    break;
                                    #endregion
                            }
                        }
                        catch (Exception ex)
                        {
                            // A parse failure in the row update is logged, and the CDInfoItem sync
                            // below still runs with whatever the row now holds.
                            Logger.TraceLog("[母單清單][委託回報寫回dr檔錯誤]", ex);
                        }
                        try
                        {
                            // Keeps the cached CDInfo2 in step with the row so the next timer pass
                            // plans from the acknowledged counts.
                            if (CDInfoItem.ContainsKey(targetSNID))
                            {
                                CDInfo2 info = CDInfoItem[targetSNID];
                                info.SendedLot = int.Parse(dr["SendedLot"].ToString());
                                info.LastLot = int.Parse(dr["LastLot"].ToString());
                            }
                            if (DataRowChange != null)
                            {
                                // "<a>" marks a new-order ack; any other processed status is sent
                                // as "<h>".
                                if (drOrder["status"].ToString() == "委託")
                                {
                                    DataRowChange("<a>" + dr["SNID"].ToString());
                                }
                                else
                                {
                                    DataRowChange("<h>" + dr["SNID"].ToString());
                                }
                            }                            
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog("[母單清單][委託回報寫回info檔錯誤]", ex);
                        }
                        // Continuing for a group parent lets the scan reach the child rows that
                        // share its GSNID.
                        if (!isGSN)
                        {
                            break;
                        }
                        else
                        {
                            //群組單
                            continue;
                        }
                    }
                    else if (isGSN && dr["GSNID"].ToString() == targetGSNID && dr["Account"].ToString() == targetAccount)
                    {
                        // targetSNID now names the child row and keys its tracking, CDInfoItem
                        // entry and log lines; it keeps this value for the rest of the loop.
                        targetSNID = dr["SNID"].ToString();
                        if (!sn2orders.ContainsKey(targetSNID))
                        {
                            sn2orders.Add(targetSNID, new List<string>());
                        }
                        if (!sn2minusqty.ContainsKey(targetSNID))
                        {
                            sn2minusqty.Add(targetSNID, new Dictionary<string, int>());
                        }
                        try
                        {
                            string status = drOrder["status"].ToString();
                            switch (status)
                            {
                                // Same status handling as the exact-SNID branch, applied to the
                                // child row; the ack's orig_qty is added to the child's SendedLot
                                // and the child's _canSend is reopened.
                                case "委託":
                                    #region
                                    if (sn2orders[targetSNID].Contains(drOrder["order_no"].ToString()))
                                    {
                                        break;
                                    }
                                    sn2orders[targetSNID].Add(drOrder["order_no"].ToString());

                                    //序號單只能一張一張送, 不用額外找出此筆委託
                                    int sendCount_1 = int.Parse(dr["SendedLot"].ToString());
                                    dr["SendedLot"] = sendCount_1 + int.Parse(drOrder["orig_qty"].ToString()); //複式累加
                                    dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                    dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());
                                    dr["_canSend"] = true;
                                    Console.WriteLine("__order___" + drOrder["status"].ToString());
                                    Logger.TraceLogFlush(string.Format("[CD單][委回][{0}] {1}-{2}-{3}", targetSNID, dr["SendedLot"].ToString(), dr["OrdCount"].ToString(), dr["LastLot"].ToString()));
                                    break;
                                    #endregion
                                // Child reductions use the child's own sn2minusqty entry, so each
                                // child tracks its own running totals for an order_no.
                                case "減量":
                                    #region
                                    if (!sn2minusqty[targetSNID].ContainsKey(drOrder["order_no"].ToString()))
                                    {
                                        sn2minusqty[targetSNID].Add(drOrder["order_no"].ToString(), int.Parse(drOrder["change_qty"].ToString()));

                                        int sendCount_3 = int.Parse(dr["SendedLot"].ToString());
                                        dr["SendedLot"] = sendCount_3 - int.Parse(drOrder["change_qty"].ToString());
                                        dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                        dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());
                                        Console.WriteLine("__minus___" + drOrder["status"].ToString());
                                    }
                                    else
                                    {

                                        int prevQty = sn2minusqty[targetSNID][drOrder["order_no"].ToString()];
                                        int nowQty = int.Parse(drOrder["change_qty"].ToString());
                                        int minusQty = nowQty - prevQty;
                                        int sendCount_4 = int.Parse(dr["SendedLot"].ToString());
                                        dr["SendedLot"] = sendCount_4 - minusQty;
                                        dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                        dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());
                                        sn2minusqty[targetSNID][drOrder["order_no"].ToString()] = nowQty;
                                        Console.WriteLine("__minus_more__" + drOrder["status"].ToString());
                                    }
                                    Console.WriteLine("__minus___" + drOrder["status"].ToString());
                                    Logger.TraceLogFlush(string.Format("[CD單][委回][減量][{0}] {1}-{2}-{3}", targetSNID, dr["SendedLot"].ToString(), dr["OrdCount"].ToString(), dr["LastLot"].ToString()));
                                    break;
                                    #endregion
                                // The child must have counted the order_no from its own "委託" ack
                                // for a delete to be applied here.
                                case "刪單":
                                    #region
                                    if (sn2orders[targetSNID].Contains(drOrder["order_no"].ToString()))
                                    {
                                        sn2orders[targetSNID].Remove(drOrder["order_no"].ToString());

                                        #region
                                        //序號單只能一張一張送, 不用額外找出此筆委託
                                        int minusQty = 0;
                                        if (sn2minusqty[targetSNID].ContainsKey(drOrder["order_no"].ToString()))
                                        {
                                            int minusnow = sn2minusqty[targetSNID][drOrder["order_no"].ToString()];
                                            minusQty = int.Parse(drOrder["change_qty"].ToString()) - minusnow;
                                            sn2minusqty[targetSNID].Remove(drOrder["order_no"].ToString());
                                        }
                                        else
                                        {
                                            minusQty = int.Parse(drOrder["change_qty"].ToString());
                                        }
                                        int sendCount_2 = int.Parse(dr["SendedLot"].ToString());
                                        dr["SendedLot"] = sendCount_2 - minusQty;

                                        dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                        dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());

                                        Console.WriteLine("__delete___" + drOrder["status"].ToString());
                                        Logger.TraceLogFlush(string.Format("[CD單][委回][刪單][{0}] {1}-{2}-{3}", targetSNID, dr["SendedLot"].ToString(), dr["OrdCount"].ToString(), dr["LastLot"].ToString()));
                                        #endregion
                                    }
                                    Console.WriteLine("__delete___" + drOrder["order_no"].ToString() + ":" + drOrder["status"].ToString() + "_" + drOrder["change_qty"].ToString());
                                    break;
                                    #endregion
                                // Partial-fill reductions for the child follow the same three
                                // cases: finished order, first reduction, later reduction.
                                case "部份成交":
                                    #region
                                    if (!sn2orders[targetSNID].Contains(drOrder["order_no"].ToString()))
                                    {
                                        break;
                                    }

                                    #region
                                    int ordQty = int.Parse(drOrder["orig_qty"].ToString());
                                    int trdQty = int.Parse(drOrder["trade_qty"].ToString());
                                    int chgQty = int.Parse(drOrder["change_qty"].ToString());

                                    if (chgQty == 0)
                                    {
                                        break; //成交回報沒有改量
                                    }

                                    if (ordQty - chgQty - trdQty == 0) //序號單只能一張一張送, 不用額外找出此筆委託
                                    {
                                        sn2orders[targetSNID].Remove(drOrder["order_no"].ToString());

                                        #region
                                        int minusQty = 0;
                                        if (sn2minusqty[targetSNID].ContainsKey(drOrder["order_no"].ToString()))
                                        {
                                            int minusnow = sn2minusqty[targetSNID][drOrder["order_no"].ToString()];
                                            minusQty = int.Parse(drOrder["change_qty"].ToString()) - minusnow;
                                            sn2minusqty[targetSNID].Remove(drOrder["order_no"].ToString());
                                        }
                                        else
                                        {
                                            minusQty = int.Parse(drOrder["change_qty"].ToString());
                                        }
                                        int sendCount_6 = int.Parse(dr["SendedLot"].ToString());
                                        dr["SendedLot"] = sendCount_6 - minusQty;

                                        dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                        dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());

                                        Console.WriteLine("__partial delete___" + drOrder["status"].ToString());
                                        Logger.TraceLogFlush(string.Format("[CD單][委回][刪單][{0}] {1}-{2}-{3}", targetSNID, dr["SendedLot"].ToString(), dr["OrdCount"].ToString(), dr["LastLot"].ToString()));
                                        #endregion
                                    }
                                    else if (!sn2minusqty[targetSNID].ContainsKey(drOrder["order_no"].ToString()))
                                    {
                                        sn2minusqty[targetSNID].Add(drOrder["order_no"].ToString(), int.Parse(drOrder["change_qty"].ToString()));

                                        int sendCount_3 = int.Parse(dr["SendedLot"].ToString());
                                        dr["SendedLot"] = sendCount_3 - int.Parse(drOrder["change_qty"].ToString());
                                        dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                        dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());
                                        Console.WriteLine("__partial minus___" + drOrder["status"].ToString());
                                    }
                                    else
                                    {

                                        int prevQty = sn2minusqty[targetSNID][drOrder["order_no"].ToString()];
                                        int nowQty = int.Parse(drOrder["change_qty"].ToString());
                                        int minusQty = nowQty - prevQty;
                                        int sendCount_4 = int.Parse(dr["SendedLot"].ToString());
                                        dr["SendedLot"] = sendCount_4 - minusQty;
                                        dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                        dr["LastLot"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["SendedLot"].ToString());
                                        sn2minusqty[targetSNID][drOrder["order_no"].ToString()] = nowQty;
                                        Console.WriteLine("__partial minus_more__" + drOrder["status"].ToString());
                                    }
                                    Console.WriteLine("__minus___" + drOrder["status"].ToString());
                                    Logger.TraceLogFlush(string.Format("[CD單][委回][減量][{0}] {1}-{2}-{3}", targetSNID, dr["SendedLot"].ToString(), dr["OrdCount"].ToString(), dr["LastLot"].ToString()));
                                    #endregion
                                    break;
                                    #endregion
                                default:
                                    #region
                                    Console.WriteLine("__unknown___" + drOrder["status"].ToString());
                                    Logger.TraceLogFlush(string.Format("[CD單][委回][未知][{0}] {1}-{2}-{3}", targetSNID, dr["SendedLot"].ToString(), dr["OrdCount"].ToString(), dr["LastLot"].ToString()));
                                    break;
                                    #endregion
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors for one child are logged and the scan moves on to the
                            // remaining rows.
                            Logger.TraceLog("[母單清單][委託回報寫回dr檔錯誤]", ex);
                        }
                        try
                        {
                            // Uses the child's SNID, so the child's cached CDInfo2 is the one
                            // updated.
                            if (CDInfoItem.ContainsKey(targetSNID))
                            {
                                CDInfo2 info = CDInfoItem[targetSNID];
                                info.SendedLot = int.Parse(dr["SendedLot"].ToString());
                                info.LastLot = int.Parse(dr["LastLot"].ToString());
                            }
                            if (DataRowChange != null)
                            {
                                if (drOrder["status"].ToString() == "委託")
                                {
                                    DataRowChange("<a>" + dr["SNID"].ToString());
                                }
                                else
                                {
                                    DataRowChange("<h>" + dr["SNID"].ToString());
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog("[母單清單][委託回報寫回info檔錯誤]", ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Anything outside the per-row try blocks, such as a missing report column, ends
                // the handler and is logged to both the trace log and swLog.
                Logger.TraceLog("[母單清單][委託回報錯誤]", ex);
                Global.swLog.WriteLine("CDWizardList Order_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Trade-report handler. With the same ListID filter and group matching as
        /// Order_ItemChanged, it adds each fill to the row's trade totals: TrdCount, TrdPrice (sum
        /// of price × quantity), TrdPriceAvg rounded to _M + 1 decimals, OrdCount and Balance =
        /// TotalLot - TrdCount. For rows with CP "Y", fills on the side opposite the row's BS go to
        /// the TrdCount2/TrdPrice2/TrdPriceAvg2 set instead. The new cumulative quantity is also
        /// pushed to the open order window for that SNID, and "&lt;b&gt;" is raised at the end.
        /// </summary>
        internal void Trade_ItemChanged(DataRow DrTrade)
        {
            // The length check sits outside the try, so a report without ListID throws to the
            // caller.
            if (DrTrade["ListID"].ToString().Trim().Length != 10)
            {
                return;
            }
            try
            {
                string targetSNID = DrTrade["ListID"].ToString();
                string targetGSNID = string.Empty;
                string targetAccount = DrTrade["acno"].ToString() + "-" + DrTrade["sales_id"].ToString();
                bool isGSN = false;
                // A final "0" marks a group parent whose fills also update children with the same
                // GSNID and account.
                if (targetSNID.EndsWith("0"))
                {
                    isGSN = true;
                    targetGSNID = targetSNID.Substring(0, 9);
                }
                foreach (DataRow dr in cdList.Rows)
                {
                    if (dr["SNID"].ToString() == targetSNID)
                    {
                        try
                        {
                            // "委託" on this path only feeds the opposite-side totals of a CP "Y"
                            // row; every other use of it does nothing.
                            string status = DrTrade["status"].ToString();
                            switch (status)
                            {
                                case "委託":
                                    #region
                                    // The return leaves the whole handler, so no "<b>" is raised
                                    // and no later row is scanned for this report.
                                    if (dr["CP"].ToString() == "Y" && dr["bs"].ToString() != DrTrade["bs"].ToString())
                                    {
                                        int tmpCount = int.Parse(dr["TrdCount2"].ToString());
                                        double tmpPrice = double.Parse(dr["TrdPrice2"].ToString());
                                        dr["TrdCount2"] = tmpCount + int.Parse(DrTrade["trade_qty"].ToString());
                                        dr["TrdPrice2"] = tmpPrice + double.Parse(DrTrade["price"].ToString()) * double.Parse(DrTrade["trade_qty"].ToString());
                                        // Example: TrdCount2 1 and TrdPrice2 100 plus a fill of 1
                                        // at 104 give TrdCount2 2, TrdPrice2 204 and, with _M 1,
                                        // an average of 102 rounded to 2 decimals.
                                        dr["TrdPriceAvg2"] = Math.Round(double.Parse(dr["TrdPrice2"].ToString()) / double.Parse(dr["TrdCount2"].ToString()), int.Parse(dr["_M"].ToString()) + 1);
                                        Logger.TraceLogFlush(string.Format("[CD單][成回][跨月另一邊][{0}] {1}-{2}-{3}-{4}-{5}", targetSNID, dr["TrdCount2"].ToString(), dr["OrdCount"].ToString(), dr["TrdPrice2"].ToString(), dr["TrdPriceAvg2"].ToString(), dr["Balance"].ToString()));
                                        return;
                                    }
                                    break;
                                    #endregion
                                case "成交":
                                case "部份成交":
                                    #region
                                    if (dr["CP"].ToString() == "Y")
                                    {
                                        if (dr["bs"].ToString() != DrTrade["bs"].ToString())
                                        {
                                            int tmpCount = int.Parse(dr["TrdCount2"].ToString());
                                            double tmpPrice = double.Parse(dr["TrdPrice2"].ToString());
                                            dr["TrdCount2"] = tmpCount + int.Parse(DrTrade["trade_qty"].ToString());
                                            dr["TrdPrice2"] = tmpPrice + double.Parse(DrTrade["price"].ToString()) * double.Parse(DrTrade["trade_qty"].ToString());
                                            dr["TrdPriceAvg2"] = Math.Round(double.Parse(dr["TrdPrice2"].ToString()) / double.Parse(dr["TrdCount2"].ToString()), int.Parse(dr["_M"].ToString()) + 1);
                                            Logger.TraceLogFlush(string.Format("[CD單][成回][跨月另一邊][{0}] {1}-{2}-{3}-{4}-{5}", targetSNID, dr["TrdCount2"].ToString(), dr["OrdCount"].ToString(), dr["TrdPrice2"].ToString(), dr["TrdPriceAvg2"].ToString(), dr["Balance"].ToString()));
                                            return;
                                        }
                                    }
                                    // A same-symbol row with the other buy/sell direction is
                                    // skipped, and the scan moves on to the next row.
                                    if (dr["bs"].ToString() != DrTrade["bs"].ToString())
                                    {
                                        continue; //跨月同商品不同買賣方向
                                    }
                                    int tmpCount1 = int.Parse(dr["TrdCount"].ToString());
                                    double tmpPrice1 = double.Parse(dr["TrdPrice"].ToString());
                                    // Example: TrdCount 2, TrdPrice 200, fill 1 at 103 give
                                    // TrdCount 3 and TrdPrice 303; with _M 0 the average 101 is
                                    // rounded to 1 decimal. With TotalLot 10 and SendedLot 5,
                                    // Balance becomes 7 and OrdCount 2.
                                    dr["TrdCount"] = tmpCount1 + int.Parse(DrTrade["trade_qty"].ToString());
                                    dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                    dr["TrdPrice"] = tmpPrice1 + double.Parse(DrTrade["price"].ToString()) * double.Parse(DrTrade["trade_qty"].ToString());
                                    dr["TrdPriceAvg"] = Math.Round(double.Parse(dr["TrdPrice"].ToString()) / double.Parse(dr["TrdCount"].ToString()), int.Parse(dr["_M"].ToString()) + 1);
                                    dr["Balance"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                    Console.WriteLine("__trade___" + DrTrade["status"].ToString());
                                    Logger.TraceLogFlush(string.Format("[CD單][成回] {0}-{1}-{2}-{3}-{4}", dr["TrdCount"].ToString(), dr["OrdCount"].ToString(), dr["TrdPrice"].ToString(), dr["TrdPriceAvg"].ToString(), dr["Balance"].ToString()));

                                    // The order window opened for this SNID shows the cumulative
                                    // filled quantity, negative for a sell row; without a window
                                    // only a log line is written.
                                    if (Global.frmMain.ListIDOrderForm.ContainsKey(targetSNID))
                                    {
                                        Global.frmMain.ListIDOrderForm[targetSNID].miniTradePlus1.ManualCumQty = tmpCount1 + int.Parse(DrTrade["trade_qty"].ToString());
                                        if(dr["bs"].ToString() == "S")
                                        {
                                            Global.frmMain.ListIDOrderForm[targetSNID].ChangeCumQty("-" + (tmpCount1 + int.Parse(DrTrade["trade_qty"].ToString())).ToString());
                                        }
                                        else
                                        {
                                            Global.frmMain.ListIDOrderForm[targetSNID].ChangeCumQty((tmpCount1 + int.Parse(DrTrade["trade_qty"].ToString())).ToString());
                                        }
                                        
                                        Logger.TraceLogFlush(string.Format("[CD單][成回][{0}][更新成交數至72052]", targetSNID));
                                    }
                                    else
                                    {
                                        Logger.TraceLogFlush(string.Format("[CD單][成回][{0}][更新成交數至72052失敗]", targetSNID));
                                    }
                                    break;
                                    #endregion
                                default:
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog("[母單清單][成交回報寫回dr檔錯誤]", ex);
                        }
                        // As in Order_ItemChanged, a single order stops at its row and a group
                        // parent keeps scanning for children.
                        if (!isGSN)
                        {
                            break;
                        }
                        else
                        {
                            //群組單
                            continue;
                        }
                    }
                    else if (isGSN && dr["GSNID"].ToString() == targetGSNID && dr["Account"].ToString() == targetAccount)
                    {
                        try
                        {
                            // From here targetSNID is the child's SNID, and the final "<b>"
                            // notification uses the last child matched.
                            targetSNID = dr["SNID"].ToString();
                            string status = DrTrade["status"].ToString();
                            switch (status)
                            {
                                case "委託":
                                    #region
                                    if (dr["CP"].ToString() == "Y" && dr["bs"].ToString() != DrTrade["bs"].ToString())
                                    {
                                        int tmpCount = int.Parse(dr["TrdCount2"].ToString());
                                        double tmpPrice = double.Parse(dr["TrdPrice2"].ToString());
                                        dr["TrdCount2"] = tmpCount + int.Parse(DrTrade["trade_qty"].ToString());
                                        dr["TrdPrice2"] = tmpPrice + double.Parse(DrTrade["price"].ToString()) * double.Parse(DrTrade["trade_qty"].ToString());
                                        dr["TrdPriceAvg2"] = Math.Round(double.Parse(dr["TrdPrice2"].ToString()) / double.Parse(dr["TrdCount2"].ToString()), int.Parse(dr["_M"].ToString()) + 1);
                                        Logger.TraceLogFlush(string.Format("[CD單][成回][{0}][跨月另一邊] {1}-{2}-{3}-{4}-{5}", targetSNID, dr["TrdCount2"].ToString(), dr["OrdCount"].ToString(), dr["TrdPrice2"].ToString(), dr["TrdPriceAvg2"].ToString(), dr["Balance"].ToString()));
                                        return;
                                    }
                                    break;
                                    #endregion
                                case "成交":
                                case "部份成交":
                                    #region
                                    if (dr["CP"].ToString() == "Y")
                                    {
                                        if (dr["bs"].ToString() != DrTrade["bs"].ToString())
                                        {
                                            int tmpCount = int.Parse(dr["TrdCount2"].ToString());
                                            double tmpPrice = double.Parse(dr["TrdPrice2"].ToString());
                                            dr["TrdCount2"] = tmpCount + int.Parse(DrTrade["trade_qty"].ToString());
                                            dr["TrdPrice2"] = tmpPrice + double.Parse(DrTrade["price"].ToString()) * double.Parse(DrTrade["trade_qty"].ToString());
                                            dr["TrdPriceAvg2"] = Math.Round(double.Parse(dr["TrdPrice2"].ToString()) / double.Parse(dr["TrdCount2"].ToString()), int.Parse(dr["_M"].ToString()) + 1);
                                            Logger.TraceLogFlush(string.Format("[CD單][成回][{0}][跨月另一邊] {1}-{2}-{3}-{4}-{5}", targetSNID, dr["TrdCount2"].ToString(), dr["OrdCount"].ToString(), dr["TrdPrice2"].ToString(), dr["TrdPriceAvg2"].ToString(), dr["Balance"].ToString()));
                                            return;
                                        }
                                    }
                                    // Children on the other side of the spread are skipped, the
                                    // same as in the exact-SNID branch.
                                    if (dr["bs"].ToString() != DrTrade["bs"].ToString())
                                    {
                                        continue;
                                    }
                                    int tmpCount1 = int.Parse(dr["TrdCount"].ToString());
                                    double tmpPrice1 = double.Parse(dr["TrdPrice"].ToString());
                                    dr["TrdCount"] = tmpCount1 + int.Parse(DrTrade["trade_qty"].ToString());
                                    dr["OrdCount"] = int.Parse(dr["SendedLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                    dr["TrdPrice"] = tmpPrice1 + double.Parse(DrTrade["price"].ToString()) * double.Parse(DrTrade["trade_qty"].ToString());
                                    dr["TrdPriceAvg"] = Math.Round(double.Parse(dr["TrdPrice"].ToString()) / double.Parse(dr["TrdCount"].ToString()), int.Parse(dr["_M"].ToString()) + 1);
                                    dr["Balance"] = int.Parse(dr["TotalLot"].ToString()) - int.Parse(dr["TrdCount"].ToString());
                                    Console.WriteLine("__trade___" + DrTrade["status"].ToString());
                                    Logger.TraceLogFlush(string.Format("[CD單][成回][{0}] {1}-{2}-{3}-{4}-{5}", targetSNID, dr["TrdCount"].ToString(), dr["OrdCount"].ToString(), dr["TrdPrice"].ToString(), dr["TrdPriceAvg"].ToString(), dr["Balance"].ToString()));
                                    // The child's own order window, if one exists under its SNID,
                                    // receives the child's cumulative quantity.
                                    if (Global.frmMain.ListIDOrderForm.ContainsKey(targetSNID))
                                    {
                                        Global.frmMain.ListIDOrderForm[targetSNID].miniTradePlus1.ManualCumQty = tmpCount1 + int.Parse(DrTrade["trade_qty"].ToString());
                                        if (dr["bs"].ToString() == "S")
                                        {
                                            Global.frmMain.ListIDOrderForm[targetSNID].ChangeCumQty("-" + (tmpCount1 + int.Parse(DrTrade["trade_qty"].ToString())).ToString());
                                        }
                                        else
                                        {
                                            Global.frmMain.ListIDOrderForm[targetSNID].ChangeCumQty((tmpCount1 + int.Parse(DrTrade["trade_qty"].ToString())).ToString());
                                        }
                                        Logger.TraceLogFlush(string.Format("[CD單][成回][{0}][更新成交數至72052]", targetSNID));
                                    }
                                    else
                                    {
                                        Logger.TraceLogFlush(string.Format("[CD單][成回][{0}][更新成交數至72052失敗]", targetSNID));
                                    }
                                    break;
                                    #endregion
                                default:
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog("[母單清單][成交回報寫回dr檔錯誤]", ex);
                        }
                    }
                }
                // Raised once per report, after the scan, with the report's ListID or the last
                // matched child SNID.
                try
                {
                    if (DataRowChange != null)
                    {
                        DataRowChange("<b>" + targetSNID);
                    }
                }
                catch (Exception ex)
                {
                    Logger.TraceLog("[母單清單][成交回報寫回info檔錯誤]", ex);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[母單清單][成交回報錯誤]", ex);
            }
        }

        /// <summary>
        /// Paints rows when the grid draws a cell. Drawing a BS or Doing cell sets the whole row's
        /// style: "Sel" for the selected row, "Buy"/"Sell" while Doing, "BuyCancel"/"SellCancel"
        /// when not. Status codes are shown as text and empty accounts are masked; the styles must
        /// have been added by ShowGrid first.
        /// </summary>
        private void SmartOrderGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            // Header rows keep their fixed styles.
            if (e.Row < this.SmartOrderGrid.Rows.Fixed)
            {
                return;
            }
            if (this.SmartOrderGrid[e.Row, e.Col] == null)
            {
                return;
            }
            try
            {
                switch (this.SmartOrderGrid.Cols[e.Col].Name)
                {
                    case "BS":
                    case "Doing":
                        if (e.Row == (this.SmartOrderGrid.RowSel))
                        {
                            this.SmartOrderGrid.Rows[e.Row].Style = this.SmartOrderGrid.Styles["Sel"];
                            return;
                        }
                        // Doing can be DBNull on a new row, and the cast needs a real boolean.
                        if (this.SmartOrderGrid[e.Row, "Doing"] != System.DBNull.Value && (bool)this.SmartOrderGrid[e.Row, "Doing"] == true)
                        {
                            if (this.SmartOrderGrid[e.Row, "BS"].ToString() == "B")
                            {
                                this.SmartOrderGrid.Rows[e.Row].Style = this.SmartOrderGrid.Styles["Buy"];
                            }
                            else
                            {
                                this.SmartOrderGrid.Rows[e.Row].Style = this.SmartOrderGrid.Styles["Sell"];
                            }
                        }
                        else
                        {
                            if (this.SmartOrderGrid[e.Row, "BS"].ToString() == "B")
                            {
                                this.SmartOrderGrid.Rows[e.Row].Style = this.SmartOrderGrid.Styles["BuyCancel"];
                            }
                            else
                            {
                                this.SmartOrderGrid.Rows[e.Row].Style = this.SmartOrderGrid.Styles["SellCancel"];
                            }
                        }
                        break;
                    // Status 0 is set when a row stops or expires, 1 while it sends, 2 when it has
                    // no lots left; any other non-null value is shown as "已完成".
                    case "Status":
                        if (this.SmartOrderGrid[e.Row, "Status"] != System.DBNull.Value)
                        {
                            if (this.SmartOrderGrid[e.Row, "Status"].ToString() == "0")
                            {
                                e.Text = "未啟動";
                            }
                            else if (this.SmartOrderGrid[e.Row, "Status"].ToString() == "1")
                            {
                                e.Text = "啟動中";
                            }
                            else
                            {
                                e.Text = "已完成";
                            }
                        }
                        break;
                    case "SNID":
                        if (this.SmartOrderGrid.Cols[e.Col].Name == "SNID")
                        {
                            this.SmartOrderGrid.Cols[e.Col].Style = this.SmartOrderGrid.Styles["OpenRow"];
                        }
                        break;
                    // Group parents carry an empty or "-" account, so their account cell shows
                    // asterisks instead.
                    case "Account":
                        if (this.SmartOrderGrid[e.Row, "Account"].ToString() == string.Empty 
                            || this.SmartOrderGrid[e.Row, "Account"].ToString() == "-")
                        {
                            e.Text = "*******";
                        }
                        break;
                }

            }
            catch(Exception ex)
            {
                // Paint errors are written to swLog and the cell is drawn with its default text.
                Global.swLog.WriteLine("CDWizardList SmartOrderGrid_OwnerDrawCell: " + ex.ToString());
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }


        /// <summary>
        /// Acts on the clicked data cell: a "刪" cell deletes the row, a boolean cell (Doing)
        /// notifies and starts the timer, a SNID cell opens that parent's order window and a GSNID
        /// cell opens the group parent's window. Only the first matching case runs, and the grid is
        /// repainted at the end.
        /// </summary>
        private void SmartOrderGrid_MouseClick(object sender, MouseEventArgs e)
        {
            // Hit testing uses the sender, which is SmartOrderGrid for the handler attached in the
            // designer.
            C1.Win.C1FlexGrid.HitTestInfo hitTestInfo = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).HitTest(e.X, e.Y);
            if (hitTestInfo.Row < this.SmartOrderGrid.Rows.Fixed)
            {
                return;
            }
            // The row is deleted through the DataView, so the view index (grid row minus fixed
            // rows) picks the right row in SNID order; no DataRowChange notification is raised for
            // this delete.
            if (hitTestInfo.Row >= ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed && hitTestInfo.Column >= ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Cols.Fixed && ((C1.Win.C1FlexGrid.C1FlexGrid)sender)[hitTestInfo.Row, hitTestInfo.Column] != null && ((C1.Win.C1FlexGrid.C1FlexGrid)sender)[hitTestInfo.Row, hitTestInfo.Column].ToString() == "刪")
            {
                ((DataView)((C1.Win.C1FlexGrid.C1FlexGrid)sender).DataSource)[hitTestInfo.Row - ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed].Row.Delete();
                return;
            }
            else if (hitTestInfo.Row >= ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed && hitTestInfo.Column >= ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Cols.Fixed && ((C1.Win.C1FlexGrid.C1FlexGrid)sender)[hitTestInfo.Row, hitTestInfo.Column] != null && ((C1.Win.C1FlexGrid.C1FlexGrid)sender)[hitTestInfo.Row, hitTestInfo.Column].GetType() == typeof(Boolean))
            {
                // "<c>" is raised whatever the checkbox's new value; timer1_Tick later stops the
                // row or resets its Status if Doing is false.
                DataRowView dataRow = ((DataView)((C1.Win.C1FlexGrid.C1FlexGrid)sender).DataSource)[hitTestInfo.Row - ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed];
                if (DataRowChange != null)
                {
                    DataRowChange("<c>" + dataRow["SNID"].ToString());
                }
                if (cdList.Rows.Count > 0)
                {
                    // Enabling is skipped mid-pass so the tick's own Stop/Start pairing stays
                    // intact.
                    if (!this.timer1.Enabled && !isTimerRunning)
                    {
                        this.timer1.Enabled = true;
                    }
                }
            }
            else if (hitTestInfo.Row >= ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed && hitTestInfo.Column >= ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Cols.Fixed && ((C1.Win.C1FlexGrid.C1FlexGrid)sender)[hitTestInfo.Row, hitTestInfo.Column] != null && ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Cols[hitTestInfo.Column].Name == "SNID")
            {
                DataRowView dataRow = ((DataView)((C1.Win.C1FlexGrid.C1FlexGrid)sender).DataSource)[hitTestInfo.Row - ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed];
                string targetSNID = dataRow["SNID"].ToString();
                BRIVATIX72052 currentWindow = null;
                // Windows are kept in Global.frmMain.ListIDOrderForm keyed by SNID: a disposed or
                // null entry is replaced, a hidden one is shown again and a visible one is brought
                // to front.
                if (Global.frmMain.ListIDOrderForm.ContainsKey(targetSNID))
                {
                    currentWindow = Global.frmMain.ListIDOrderForm[targetSNID];
                    if (currentWindow == null || currentWindow.IsDisposed)
                    {
                        currentWindow = new BRIVATIX72052();
                        Global.frmMain.ListIDOrderForm[targetSNID] = currentWindow;
                        currentWindow.isManualOrder = true;
                        currentWindow.Show(Global.frmMain);
                        currentWindow.Owner = Global.frmMain;
                        currentWindow.Is顯示右上小框 = false;
                        Logger.TraceLogFlush("重開已存視窗");
                    }
                    else
                    {
                        if (!currentWindow.Visible)
                        {
                            currentWindow.Show(Global.frmMain);
                        }
                        else
                        {
                            currentWindow.Activate();
                        }
                    }
                }
                else
                {
                    // First open for this SNID creates the window and registers it under the SNID
                    // before it is configured.
                    Global.frmMain.ListIDOrderForm.Add(targetSNID, new BRIVATIX72052());
                    currentWindow = Global.frmMain.ListIDOrderForm[targetSNID];
                    currentWindow.isManualOrder = true;
                    currentWindow.Show(Global.frmMain);
                    currentWindow.Owner = Global.frmMain;
                    currentWindow.Is顯示右上小框 = false;
                    Logger.TraceLogFlush("新開視窗");
                }
                if (is一次只顯示一個視窗)
                {
                    // The previous window is closed only when it is still alive and is a different
                    // window; reopening the same SNID just keeps it as lastOpen.
                    if (lastOpen != null && !lastOpen.IsDisposed && lastOpen != Global.frmMain.ListIDOrderForm[targetSNID])
                    {
                        lastOpen.Close();
                        lastOpen = Global.frmMain.ListIDOrderForm[targetSNID];
                        Logger.TraceLogFlush("關閉舊視窗[一次只顯示一個]");
                    }
                    else
                    {
                        lastOpen = Global.frmMain.ListIDOrderForm[targetSNID];
                    }
                }

                // A saved position in _x/_y wins; _y must then hold a number too, or int.Parse
                // throws.
                if (dataRow["_x"].ToString() != "")
                {
                    currentWindow.Left = int.Parse(dataRow["_x"].ToString());
                    currentWindow.Top = int.Parse(dataRow["_y"].ToString());
                }
                else
                {
                    // Example: working area height 1040 and window height 600 give Top = area Y +
                    // floor(440 × 0.5) = Y + 220; a window taller than the area is first cut to
                    // the area height.
                    var windowArea = Screen.GetWorkingArea(currentWindow);
                    if (currentWindow.Height > windowArea.Height)
                    {
                        currentWindow.Height = windowArea.Height;
                    }
                    currentWindow.Top =
                      windowArea.Y + Convert.ToInt32(Math.Floor((windowArea.Height - currentWindow.Height) * 0.5));
                    currentWindow.Left =
                      windowArea.X + Convert.ToInt32(Math.Floor((windowArea.Width - currentWindow.Width) * 0.5));
                }
                // Account is stored as "account-sales", so Split('-')[1] needs the hyphen to be
                // present or the index throws.
                TMessagePacket packet = new TMessagePacket();
                packet.Symbol = dataRow["Symbol"].ToString();
                packet.Group = dataRow["Group"].ToString();
                packet.Account = dataRow["Account"].ToString().Split('-')[0];
                packet.Sales = dataRow["Account"].ToString().Split('-')[1];
                currentWindow.isManualOrder = true;
                currentWindow.Name = targetSNID;
                currentWindow.miniTradePlus1.AvgMark = false;
                // The packet is filled from the symbol before SetSymbol so the window gets the
                // full contract data.
                lib.FillPacketBySymbol(packet);
                Logger.TraceLogFlush("FillPacketBySymbol");
                currentWindow.SetSymbol(packet);
                Logger.TraceLogFlush("SetSymbol(Packet);");

                // Fixed layout changes that reduce the order window to the compact form used for
                // parent orders.
                currentWindow.panel1.Height = 55;
                currentWindow.panel2.Visible = false;
                currentWindow.comOpenClose.Top = 33;
                currentWindow.cbxInside.Top = 33;
                currentWindow.tlpLot.Top = 29;
                currentWindow.btnLock.Visible = true;
                currentWindow.btnCopy.Visible = false;
                currentWindow.btnHide.Visible = false;
                currentWindow.flpFunBtm.Visible = true;
                currentWindow.btnTopMost.Visible = false;
                currentWindow.panel5.Visible = false;
                currentWindow.UcGroupAccount.Visible = false;
                currentWindow.tableLayoutPanel1.RowStyles[0].Height = 0;
                currentWindow.tableLayoutPanel1.RowStyles[1].Height = 0;
                currentWindow.tableLayoutPanel1.RowStyles[2].Height = 0;
                currentWindow.tableLayoutPanel1.RowStyles[4].Height = 25;
                currentWindow.Text = "母單:" + targetSNID + " 帳號:" + dataRow["Account"].ToString();
                // These Manual* values tell the window's trade panel which parent, account and
                // sales id its orders belong to.
                currentWindow.miniTradePlus1.ManualOrderListID = targetSNID;
                currentWindow.miniTradePlus1.ManualOrderAccount = dataRow["Account"].ToString().Split('-')[0];
                currentWindow.miniTradePlus1.ManualOrderSalesid = dataRow["Account"].ToString().Split('-')[1];                
                Logger.TraceLog(currentWindow.Text);
                // Fresh controls replace these two members of the trade panel.
                currentWindow.miniTradePlus1.lblPosition = new Label();
                currentWindow.miniTradePlus1.panel1 = new Panel();
                currentWindow.miniTradePlus1.isManualOrder = true;
                currentWindow.miniTradePlus1.legalInfoSetting.Text = dataRow["Remark"].ToString();

                // Finds the branch for the row's account and sales id in Global.DsAccount; when no
                // row matches, ManualOrderBranch is left as it was.
                DataView dvAccount = new DataView(Global.DsAccount.Tables[0], "account ='" + currentWindow.miniTradePlus1.ManualOrderAccount + "' and sales_id='" + currentWindow.miniTradePlus1.ManualOrderSalesid + "'", "", DataViewRowState.CurrentRows);
                if (dvAccount.Count > 0)
                {
                    currentWindow.miniTradePlus1.ManualOrderBranch = dvAccount[0]["branch"].ToString();
                }
                currentWindow.miniTradePlus1.ChangeAccount();

                // "1" is buy and "2" sell; the cumulative quantity is shown negative for a sell,
                // matching what Trade_ItemChanged pushes later.
                currentWindow.miniTradePlus1.ManualSide = dataRow["BS"].ToString() == "B" ? "1" : "2";
                currentWindow.miniTradePlus1.ManualCumQty = lib.ConvertSafe<int>(dataRow["TrdCount"].ToString());
                if (currentWindow.miniTradePlus1.ManualSide == "2")
                {
                    currentWindow.ChangeCumQty("-" + dataRow["TrdCount"].ToString());
                }
                else
                {
                    currentWindow.ChangeCumQty(dataRow["TrdCount"].ToString());
                }
                currentWindow.miniTradePlus1.ManualOrderQty = lib.ConvertSafe<int>(dataRow["TotalLot"].ToString());
                // A code of "0" in _limitPriceType and _limitSendPrice means true for these flags,
                // the same mapping timer1_Tick uses for CDInfo2.
                currentWindow.miniTradePlus1.ManualIsOver = (dataRow["_limitPriceType"].ToString() == "0");
                currentWindow.miniTradePlus1.ManualPriceLimit = dataRow["_limitPrice"].ToString();
                currentWindow.miniTradePlus1.ManualIsSendbyPrcLimit = (dataRow["_limitSendPrice"].ToString() == "0");
                // Only the SNID path opens the order list; the group path below stops after
                // setting the values.
                currentWindow.btnOrderList_Click(null, null);
            }
            else if (hitTestInfo.Row >= ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed && hitTestInfo.Column >= ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Cols.Fixed && ((C1.Win.C1FlexGrid.C1FlexGrid)sender)[hitTestInfo.Row, hitTestInfo.Column] != null && ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Cols[hitTestInfo.Column].Name == "GSNID")
            {
                DataRowView dataRow = ((DataView)((C1.Win.C1FlexGrid.C1FlexGrid)sender).DataSource)[hitTestInfo.Row - ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed];
                // The group parent's SNID is GSNID plus "0"; an empty GSNID yields "0", and the
                // click is ignored.
                string targetSNID = dataRow["GSNID"].ToString() + "0";
                if (targetSNID == "0")
                {
                    return;
                }
                BRIVATIX72052 currentWindow = null;
                // Same window reuse rules as the SNID path, keyed by the group parent's SNID.
                if (Global.frmMain.ListIDOrderForm.ContainsKey(targetSNID))
                {
                    currentWindow = Global.frmMain.ListIDOrderForm[targetSNID];
                    if (currentWindow == null || currentWindow.IsDisposed)
                    {
                        currentWindow = new BRIVATIX72052();
                        Global.frmMain.ListIDOrderForm[targetSNID] = currentWindow;
                        currentWindow.isManualOrder = true;
                        currentWindow.Show(Global.frmMain);
                        currentWindow.Owner = Global.frmMain;
                        currentWindow.Is顯示右上小框 = false;
                        Logger.TraceLogFlush("重開已存視窗");
                    }
                    else
                    {
                        if (!currentWindow.Visible)
                        {
                            currentWindow.Show(Global.frmMain);
                        }
                        else
                        {
                            currentWindow.Activate();
                        }
                    }
                }
                else
                {
                    Global.frmMain.ListIDOrderForm.Add(targetSNID, new BRIVATIX72052());
                    currentWindow = Global.frmMain.ListIDOrderForm[targetSNID];
                    currentWindow.isManualOrder = true;
                    currentWindow.Show(Global.frmMain);
                    currentWindow.Owner = Global.frmMain;
                    currentWindow.Is顯示右上小框 = false;
                    Logger.TraceLogFlush("新開視窗");
                }
                if (is一次只顯示一個視窗)
                {
                    if (lastOpen != null && !lastOpen.IsDisposed && lastOpen != Global.frmMain.ListIDOrderForm[targetSNID])
                    {
                        lastOpen.Close();
                        lastOpen = Global.frmMain.ListIDOrderForm[targetSNID];
                        Logger.TraceLogFlush("關閉舊視窗[一次只顯示一個]");
                    }
                    else
                    {
                        lastOpen = Global.frmMain.ListIDOrderForm[targetSNID];
                    }
                }
                if (dataRow["_x"].ToString() != "")
                {
                    currentWindow.Left = int.Parse(dataRow["_x"].ToString());
                    currentWindow.Top = int.Parse(dataRow["_y"].ToString());
                }
                else
                {
                    var windowArea = Screen.GetWorkingArea(currentWindow);
                    if (currentWindow.Height > windowArea.Height)
                    {
                        currentWindow.Height = windowArea.Height;
                    }
                    currentWindow.Top =
                      windowArea.Y + Convert.ToInt32(Math.Floor((windowArea.Height - currentWindow.Height) * 0.5));
                    currentWindow.Left =
                      windowArea.X + Convert.ToInt32(Math.Floor((windowArea.Width - currentWindow.Width) * 0.5));
                }
                TMessagePacket packet = new TMessagePacket();
                packet.Symbol = dataRow["Symbol"].ToString();
                packet.Group = dataRow["Group"].ToString();
                // A group window has no single account, so packet and manual account fields are
                // left empty and the title masks the account.
                packet.Account = "";
                packet.Sales = "";
                currentWindow.isManualOrder = true;
                currentWindow.Name = targetSNID;
                currentWindow.miniTradePlus1.AvgMark = false;              
                lib.FillPacketBySymbol(packet);
                Logger.TraceLogFlush("FillPacketBySymbol");
                currentWindow.SetSymbol(packet);
                Logger.TraceLogFlush("SetSymbol(Packet);");                

                currentWindow.panel1.Height = 55;
                currentWindow.panel2.Visible = false;
                currentWindow.comOpenClose.Top = 33;
                currentWindow.cbxInside.Top = 33;
                currentWindow.tlpLot.Top = 29;
                currentWindow.btnLock.Visible = true;
                currentWindow.btnCopy.Visible = false;
                currentWindow.btnHide.Visible = false;
                currentWindow.flpFunBtm.Visible = true;
                currentWindow.btnTopMost.Visible = false;
                currentWindow.panel5.Visible = false;
                currentWindow.UcGroupAccount.Visible = false;
                currentWindow.tableLayoutPanel1.RowStyles[0].Height = 0;
                currentWindow.tableLayoutPanel1.RowStyles[1].Height = 0;
                currentWindow.tableLayoutPanel1.RowStyles[2].Height = 0;
                currentWindow.tableLayoutPanel1.RowStyles[4].Height = 25;
                currentWindow.Text = "母單:" + targetSNID + " 帳號:*******";
                currentWindow.miniTradePlus1.ManualOrderListID = targetSNID;
                currentWindow.miniTradePlus1.ManualOrderAccount = "";
                currentWindow.miniTradePlus1.ManualOrderSalesid = "";
                Logger.TraceLog(currentWindow.Text);
                currentWindow.miniTradePlus1.lblPosition = new Label();
                currentWindow.miniTradePlus1.panel1 = new Panel();
                currentWindow.miniTradePlus1.isManualOrder = true;
                currentWindow.miniTradePlus1.legalInfoSetting.Text = dataRow["Remark"].ToString();

                // With empty account and sales id this looks for rows with empty values; when none
                // match the branch stays unchanged.
                DataView dvAccount = new DataView(Global.DsAccount.Tables[0], "account ='" + currentWindow.miniTradePlus1.ManualOrderAccount + "' and sales_id='" + currentWindow.miniTradePlus1.ManualOrderSalesid + "'", "", DataViewRowState.CurrentRows);
                if (dvAccount.Count > 0)
                {
                    currentWindow.miniTradePlus1.ManualOrderBranch = dvAccount[0]["branch"].ToString();
                }
                currentWindow.miniTradePlus1.ChangeAccount();
                currentWindow.miniTradePlus1.ManualSide = dataRow["BS"].ToString() == "B" ? "1" : "2";
                currentWindow.miniTradePlus1.ManualCumQty = lib.ConvertSafe<int>(dataRow["TrdCount"].ToString());
                if (currentWindow.miniTradePlus1.ManualSide == "2")
                {
                    currentWindow.ChangeCumQty("-" + dataRow["TrdCount"].ToString());
                }
                else
                {
                    currentWindow.ChangeCumQty(dataRow["TrdCount"].ToString());
                }
                currentWindow.miniTradePlus1.ManualOrderQty = lib.ConvertSafe<int>(dataRow["TotalLot"].ToString());
                currentWindow.miniTradePlus1.ManualIsOver = (dataRow["_limitPriceType"].ToString() == "0");
                currentWindow.miniTradePlus1.ManualPriceLimit = dataRow["_limitPrice"].ToString();
                currentWindow.miniTradePlus1.ManualIsSendbyPrcLimit = (dataRow["_limitSendPrice"].ToString() == "0");
            }
            // Repaints so row styles and status text reflect the click.
            SmartOrderGrid.Refresh();
        }

        private void SmartOrderGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        #region <按鈕>
        /// <summary>
        /// Opens a new compact order window with a fresh SNID from CDWizard3.GenSNID, registers it
        /// in Global.frmMain.ListIDOrderForm and shows the CDWizard3 setup hosted in a plain Form
        /// kept in the window's wizardForm. The single-window rule and centring follow the same
        /// steps as the grid-click path.
        /// </summary>
        private void btnAddNew_Click(object sender, EventArgs e)
        {
            BRIVATIX72052 currentWindow = new BRIVATIX72052();
            currentWindow.isManualOrder = true;
            currentWindow.Owner = Global.frmMain;
            // CenterScreen applies on Show; the explicit Top/Left calculation below then places it
            // on the window's working area.
            currentWindow.StartPosition = FormStartPosition.CenterScreen;
            currentWindow.Show();
            currentWindow.Is顯示右上小框 = false;

            Logger.TraceLogFlush("[母單清單][新開視窗]");

            if (is一次只顯示一個視窗)
            {
                if (lastOpen != null && !lastOpen.IsDisposed && lastOpen != currentWindow)
                {
                    lastOpen.Close();
                    lastOpen = currentWindow;
                    Logger.TraceLogFlush("關閉舊視窗[一次只顯示一個]");
                }
                else
                {
                    lastOpen = currentWindow;
                }
            }
            // Same centring as the grid path: clamp the height to the working area, then centre
            // with floored halves.
            var windowArea = Screen.GetWorkingArea(currentWindow);
            if (currentWindow.Height > windowArea.Height)
            {
                currentWindow.Height = windowArea.Height;
            }
            currentWindow.Top =
              windowArea.Y + Convert.ToInt32(Math.Floor((windowArea.Height - currentWindow.Height) * 0.5));
            currentWindow.Left =
              windowArea.X + Convert.ToInt32(Math.Floor((windowArea.Width - currentWindow.Width) * 0.5));
            currentWindow.miniTradePlus1.AvgMark = false;

            currentWindow.panel1.Height = 55;
            currentWindow.panel2.Visible = false;
            currentWindow.comOpenClose.Top = 33;
            currentWindow.cbxInside.Top = 33;
            currentWindow.tlpLot.Top = 29;
            currentWindow.btnLock.Visible = true;
            currentWindow.btnCopy.Visible = false;
            currentWindow.btnHide.Visible = false;
            currentWindow.flpFunBtm.Visible = true;
            currentWindow.btnTopMost.Visible = false;
            currentWindow.panel5.Visible = false;
            currentWindow.UcGroupAccount.Visible = false;
            currentWindow.tableLayoutPanel1.RowStyles[0].Height = 0;
            currentWindow.tableLayoutPanel1.RowStyles[1].Height = 0;
            currentWindow.tableLayoutPanel1.RowStyles[2].Height = 0;
            currentWindow.tableLayoutPanel1.RowStyles[4].Height = 25;
            Logger.TraceLog(currentWindow.Text);
            currentWindow.miniTradePlus1.lblPosition = new Label();
            currentWindow.miniTradePlus1.panel1 = new Panel();
            currentWindow.miniTradePlus1.isManualOrder = true;
            // The new SNID becomes the ListID of every order this window sends, which is how later
            // reports find their row.
            currentWindow.miniTradePlus1.ManualOrderListID = CDWizard3.GenSNID();
            // Dictionary.Add throws if the generated SNID is already a key.
            Global.frmMain.ListIDOrderForm.Add(currentWindow.miniTradePlus1.ManualOrderListID, currentWindow);
            string wizardKey = BRIVATIX72052.Wizards.CDWizard3.ToString();
            // A wizard form is created only when none exists under this key or its handle was
            // never created; otherwise the existing one is shown again.
            if (!currentWindow.wizardForm.ContainsKey(wizardKey) || !currentWindow.wizardForm[wizardKey].IsHandleCreated)
            {
                currentWindow.wizardForm[wizardKey] = new Form();
                // CDWizard3 is given the trade panel's wizardSetting and the host form it lives
                // in.
                CDWizard3 wkFrm1 = new CDWizard3(currentWindow.miniTradePlus1.wizardSetting, string.Empty, string.Empty, string.Empty, currentWindow.wizardForm[wizardKey]);
                currentWindow.wizardForm[wizardKey].Controls.Add(wkFrm1);
                currentWindow.FormSetting(wizardKey);
            }

            currentWindow.wizardForm[wizardKey].Show();
            currentWindow.wizardForm[wizardKey].KeyPreview = true;
        }

        /// <summary>
        /// Stops sending first, then deletes every row and raises "&lt;d&gt;" for each.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[母單清單][刪除全部CD單]");
            this.timer1.Stop();
            // Walking from the end keeps the remaining indices valid whether Delete removes a row
            // at once or only marks it.
            for (int i = cdList.Rows.Count - 1; i >= 0; i--)
            {
                // The SNID is read before Delete because a deleted row's current values can no
                // longer be read.
                string targetSNID = cdList.Rows[i]["SNID"].ToString();
                cdList.Rows[i].Delete();
                if (DataRowChange != null)
                {
                    DataRowChange("<d>" + targetSNID);
                }
            }
        }

        /// <summary>
        /// Marks every row as running, raises "&lt;c&gt;" for each, repaints and starts the timer;
        /// rows with nothing to send are stopped again by the next tick.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[母單清單][全部運行]");
            foreach (DataRow dr in cdList.Rows)
            {
                dr["Doing"] = true;
                if (DataRowChange != null)
                {
                    DataRowChange("<c>" + dr["SNID"].ToString());
                }
            }
            SmartOrderGrid.Refresh();
            this.timer1.Start();
        }

        /// <summary>
        /// Marks every row stopped, raises "&lt;f&gt;" for each and stops the timer; timer1_Tick
        /// then has no pass to reset Status, so Status keeps its last value.
        /// </summary>
        private void btnOver_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[母單清單][全部取消]");
            foreach (DataRow dr in cdList.Rows)
            {
                dr["Doing"] = false;
                if (DataRowChange != null)
                {
                    DataRowChange("<f>" + dr["SNID"].ToString());
                }
            }
            this.timer1.Stop();
        }

        /// <summary>
        /// Opens the base form's settings through its title-bar button handler.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[母單清單][按下設定]");
            btn右上小框按鈕1_Click(null);
        }
        #endregion

        /// <summary>
        /// Runs every 200 ms on the UI thread. For each Doing row it gets or builds the cached
        /// CDInfo2, reads the current price, stops rows that expired, have no lots left or have no
        /// symbol, skips rows outside their price limit, waits one pass to record a starting price,
        /// starts touch-price rows when price crosses StartPrice, and sends the next slice through
        /// SendOrder when due. Rows not Doing with Status "1" are reset to 0.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            
            isTimerRunning = true;            
            if (cdList.Rows.Count == 0)
            {                
                this.timer1.Enabled = false;
            }
            // The timer is stopped for the pass and started again at the end, so passes never
            // overlap and the next interval counts from the end of this one.
            this.timer1.Stop();
            foreach (DataRow dr in cdList.Rows)
            {
                // Doing must hold a boolean on every row, or the cast throws outside the per-row
                // try.
                if ((bool)dr["Doing"])
                {
                    try
                    {
                        string targetSNID = dr["SNID"].ToString();
                        CDInfo2 info = null;
                        // Once cached, the CDInfo2 is used as is; later edits to the row's
                        // underscore columns are not read again for that SNID.
                        if (CDInfoItem.ContainsKey(targetSNID))
                        {
                            info = CDInfoItem[targetSNID];
                        }
                        else
                        {
                            info = new CDInfo2();
                            info.SN = targetSNID;
                            info.Group = dr["Group"].ToString();
                            // Split on '-' needs the "account-sales" form; a row without the
                            // hyphen throws and is logged by the catch below.
                            info.Account = dr["Account"].ToString().Split('-')[0];
                            info.Saleid = dr["Account"].ToString().Split('-')[1];
                            info.BS = dr["BS"].ToString() == "B" ? Order.YOrder.SideEnum.買 : Order.YOrder.SideEnum.賣;
                            info.PriceLimit = lib.ConvertSafe<double>(dr["_limitPrice"].ToString());
                            info.IsOver = (dr["_limitPriceType"].ToString() == "0");
                            info.IsSendByPrcLimit = (dr["_limitSendPrice"].ToString() == "0");
                            // _SendType "0" sends at market, "1" at a limit offset by _txtTick
                            // ticks from the current price, "2" at the fixed price in _txtPrice.
                            if (dr["_SendType"].ToString() == "0")
                            {
                                info.SendKind = Order.YOrder.LimitEnum.市價;
                                info.xx指定價格 = "";
                            }
                            else if (dr["_SendType"].ToString() == "1")
                            {
                                info.SendKind = Order.YOrder.LimitEnum.限價;
                                info.xx指定價格 = "";
                                info.SendTick = lib.ConvertSafe<int>(dr["_txtTick"].ToString());
                            }
                            else if (dr["_SendType"].ToString() == "2")
                            {
                                info.SendKind = Order.YOrder.LimitEnum.限價;
                                info.xx指定價格 = dr["_txtPrice"].ToString();
                                info.SendTick = 0;
                            }
                            // _StartType "0" runs between _ST and _ET; "1" waits for the price to
                            // touch _TouchPrice and then runs for _RunSec seconds.
                            if (dr["_StartType"].ToString() == "0")
                            {
                                info.isStartByTime = true;
                                info.StartTime = DateTime.Parse(dr["_ST"].ToString());
                                info.EndTime = DateTime.Parse(dr["_ET"].ToString());
                            }
                            else if (dr["_StartType"].ToString() == "1")
                            {
                                info.isStartByTime = false;
                                info.StartPrice = lib.ConvertSafe<double>(dr["_TouchPrice"].ToString());
                                info.RunSec = lib.ConvertSafe<int>(dr["_RunSec"].ToString());
                            }
                            info.IntervalLot = 0;
                            // _OrderType selects how slices are sized: "0" by count, "1" by lot,
                            // "2" by time interval, "3" by volume rate; only the matching interval
                            // field is read.
                            if (dr["_OrderType"].ToString() == "0")
                            {
                                info.Type = CDType.byCount;
                                info.IntervalCount = lib.ConvertSafe<int>(dr["_txtCount"].ToString());
                            }
                            else if (dr["_OrderType"].ToString() == "1")
                            {
                                info.Type = CDType.byLot;
                                info.IsViaTime = true;
                                info.IntervalLot = lib.ConvertSafe<int>(dr["_txtLot"].ToString());
                            }
                            else if (dr["_OrderType"].ToString() == "2")
                            {
                                info.Type = CDType.byTime;
                                info.IsViaTime = true;
                                info.IntervalSecond = lib.ConvertSafe<int>(dr["_txtInterval"].ToString());
                            }
                            else if (dr["_OrderType"].ToString() == "3")
                            {
                                info.Type = CDType.byVol;
                                info.IsViaTime = false;
                                info.Rate = lib.ConvertSafe<decimal>(dr["_txtRate"].ToString());
                            }
                            // Lot counts come from the row at creation; afterwards
                            // Order_ItemChanged keeps SendedLot and LastLot current.
                            info.TotalLot = lib.ConvertSafe<int>(dr["TotalLot"].ToString());
                            info.LastLot = lib.ConvertSafe<int>(dr["LastLot"].ToString());
                            info.SendedLot = lib.ConvertSafe<int>(dr["SendedLot"].ToString());
                            info.IntervalCount -= info.LastLot;
                            // Builds info.memo, which is copied to the Memo column after each
                            // sending pass.
                            info.CaleMemo(false);
                            CDInfoItem.Add(targetSNID, info);
                        }
                        // A new SNID starts with a null alert state so the first alert of either
                        // kind is allowed.
                        bool? isTouch = null;
                        if (dic_is觸發.ContainsKey(targetSNID))
                        {
                            isTouch = dic_is觸發[targetSNID];
                        }
                        else
                        {
                            dic_is觸發.Add(targetSNID, null);
                        }
                        // The packet is created once with only the symbol; a row without a symbol
                        // is stopped with Status 0 and "<f>".
                        if (info.Packet == null)
                        {
                            if (dr["Symbol"] != System.DBNull.Value && dr["Symbol"].ToString().Length > 0)
                            {
                                info.Packet = new TMessagePacket();
                                info.Packet.Symbol = dr["Symbol"].ToString();
                            }
                            else
                            {
                                dr["Doing"] = false;
                                dr["Status"] = 0;
                                if (DataRowChange != null)
                                {
                                    DataRowChange("<f>" + targetSNID);
                                }
                                continue;
                            }
                        }
                        // Uses the last trade price; when both price and volume are 0 there has
                        // been no trade yet, so the reference price is used.
                        info.curPrice = lib.ConvertSafe<double>(lib.GetQuoteByKey("成交價", info.Packet.Symbol));
                        if (info.curPrice == 0 &&
                            lib.ConvertSafe<double>(lib.GetQuoteByKey("成交量", info.Packet.Symbol)) == 0)
                        {
                            info.curPrice = lib.ConvertSafe<double>(lib.GetQuoteByKey("參考價", info.Packet.Symbol));
                        }

                        if (info.isStartByTime)
                        {                                        
                            // A one-second grace after EndTime; an expired row stops with Status 0
                            // and "<e>".
                            if (DateTime.Now > info.EndTime.AddSeconds(1))
                            {
                                dr["Doing"] = false;
                                dr["Status"] = 0;
                                if (DataRowChange != null)
                                {
                                    DataRowChange("<e>" + targetSNID);
                                }
                                continue;
                            }
                        }
                        // Nothing left to send: the row ends with Status 2 and "<e>".
                        if (info.LastLot == 0)
                        {
                            dr["Doing"] = false;
                            dr["Status"] = 2;
                            if (DataRowChange != null)
                            {
                                DataRowChange("<e>" + targetSNID);
                            }
                            continue;
                        }

                        //控制價格                                    
                        if ((info.PriceLimit != 0 && (!info.IsSendByPrcLimit))
                            || (info.Packet.CP == 'Y' && info.PriceLimitText != string.Empty && !info.IsSendByPrcLimit))
                        {
                            // Reached when a price limit applies and IsSendByPrcLimit is false.
                            // The price an order would use is compared with PriceLimit: with
                            // IsOver the row waits while the limit is above that price, without
                            // IsOver while the limit is below it. Example: IsOver false, limit
                            // 100, tick price 101 skips the row this pass.
                            if (info.xx指定價格 == "")
                            {
                                // The same price source as SendOrder: last trade price, with the
                                // reference price as fallback for CP "Y" before any trade.
                                string CurPrice = lib.GetQuoteByKey("成交價", info.Packet.Symbol);
                                if (info.Packet.CP == 'Y')
                                {
                                    if (lib.ConvertSafe<double>(CurPrice) == 0 &&
                                        lib.ConvertSafe<int>(lib.GetQuoteByKey("成交量", info.Packet.Symbol)) == 0)
                                    {
                                        CurPrice = lib.GetQuoteByKey("參考價", info.Packet.Symbol);
                                    }
                                }
                                double tickPrice = lib.ConvertSafe<double>(lib.GetTickPriceByHotKey修正邏輯(info.BS, CurPrice, info.SendTick.ToString(), info.Packet.Symbol));
                                if (info.IsOver && info.PriceLimit > tickPrice ||
                                     !info.IsOver && info.PriceLimit < tickPrice)
                                {
                                    // The warning is shown once per transition into the waiting
                                    // state; continue skips sending either way.
                                    if (is未觸發時音效 == true && (isTouch == true || isTouch == null))
                                    {                                                    
                                        Sound s = new Sound();
                                        s.PlaySoundFile("notify.wav");
                                        isTouch = false;
                                        dic_is觸發[targetSNID] = isTouch;
                                        lib.ShowErrorBox("母單：" + targetSNID + "，超過限制價格。(" + tickPrice + ")");
                                    }                                                
                                    continue;
                                }
                            }
                            else
                            {
                                // With a fixed price in xx指定價格, that price is compared with the
                                // limit instead of a tick price.
                                if (info.IsOver && info.PriceLimit > lib.ConvertSafe<double>(info.xx指定價格) ||
                                !info.IsOver && info.PriceLimit < lib.ConvertSafe<double>(info.xx指定價格))
                                {
                                    if (is未觸發時音效 == true && (isTouch == true || isTouch == null))
                                    {
                                        Sound s = new Sound();
                                        s.PlaySoundFile("notify.wav");
                                        isTouch = false;
                                        dic_is觸發[targetSNID] = isTouch;
                                        lib.ShowErrorBox("母單：" + targetSNID + "，超過價格限制。(" + info.xx指定價格 + ")");
                                    }
                                    continue;
                                }
                            }
                        }

                        // The first pass after a CDInfo2 is built only records the price, so
                        // touch-price detection below always has a previous price; sending starts
                        // on a later pass.
                        if (!info.isSetLastPrice)
                        {
                            info.lastPrice = info.curPrice;
                            info.isSetLastPrice = true;
                            continue;
                        }
                        if (!info.isStartByTime)
                        {
                            // Example for a buy with StartPrice 100: last 99 and current 100
                            // trigger (price not falling and at or above the start); last 101 and
                            // current 100 do not. A sell mirrors the comparisons.
                            if ((info.BS == Order.YOrder.SideEnum.買
                                && info.lastPrice <= info.curPrice
                                && info.StartPrice <= info.curPrice)
                                || (info.BS == Order.YOrder.SideEnum.賣
                                     && info.lastPrice >= info.curPrice
                                     && info.StartPrice >= info.curPrice))
                            {
                                // Once touched, the row switches to a time window from now to now
                                // plus RunSec, and the times are shown in the grid.
                                info.StartTime = DateTime.Now;
                                info.EndTime = DateTime.Now.AddSeconds(info.RunSec);
                                info.isStartByTime = true;
                                dr["StartTime"] = info.StartTime.ToString("HH:mm:ss");
                                dr["EndTime"] = info.EndTime.ToString("HH:mm:ss");
                            }
                            info.lastPrice = info.curPrice;
                        }
                        // Only a started row inside its window with lots left plans a slice;
                        // CaleNextTime decides the size in NextLot.
                        if (info.isStartByTime && DateTime.Now >= info.StartTime && info.LastLot > 0)
                        {
                            info.CaleNextTime();
                            if (info.NextLot > 0 )
                            {
                                // The previous order's ack has not come back yet, so no new slice
                                // is sent; Order_ItemChanged reopens the gate on "委託".
                                if (!bool.Parse(dr["_canSend"].ToString()))
                                {
                                    Logger.TraceLog("[母單清單][Timer下單][母單 " + dr["SNID"].ToString() + " 還沒收到回報不送新單]");
                                    lib.ShowErrorBox("母單：" + targetSNID + "，還沒收到回報不送新單");
                                    continue;
                                }
                                Logger.TraceLog(string.Format("[母單清單][Timer下單][{0}]:TL:[{1}],SL:[{2}],LL:[{3}],MM:[{4}]", info.SN, info.TotalLot, info.SendedLot, info.LastLot, info.memo));
                                // SendOrder clamps NextLot to LastLot and sends under this row's
                                // SNID as ListID.
                                SendOrder(info);
                                dr["_canSend"] = false;
                            }
                            dr["Status"] = 1;
                            info.NextLot = 0;
                            // LastLot is reread from the row, which changes only on order acks, so
                            // the cached value does not run ahead of acknowledged quantities.
                            info.LastLot = int.Parse(dr["LastLot"].ToString());
                            dr["Memo"] = info.memo;
                            // A row whose acknowledged sends cover TotalLot ends here with Status
                            // 2 and "<e>"; otherwise "<g>" reports it still running.
                            if (info.LastLot <= 0)
                            {
                                dr["Doing"] = false;
                                dr["Status"] = 2;
                                if (DataRowChange != null)
                                {
                                    DataRowChange("<e>" + dr["SNID"].ToString());
                                }
                            }
                            else
                            {
                                if (DataRowChange != null)
                                {
                                    DataRowChange("<g>" + dr["SNID"].ToString());
                                }
                            }
                            // The triggered sound plays once when the row enters the sending
                            // state, not on every pass inside the window.
                            if (is觸發時音效 == true && (isTouch == false || isTouch == null))
                            {                                            
                                Sound s = new Sound();
                                s.PlaySoundFile("notify.wav");
                                isTouch = true;
                                dic_is觸發[targetSNID] = isTouch; 
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                        // A failure on one row is logged and the pass continues with the next row.
                        Logger.TraceLog(string.Format("[母單清單][Timer錯誤][{0}][{1}]", ex.Message, ex.StackTrace));
                    }
                }
                else
                {
                    // Rows stopped from the grid leave Status 1 behind; the pass puts them back to
                    // 0 so they show as not started.
                    if (dr["Status"].ToString() == "1")
                    {
                        dr["Status"] = 0;
                    }
                }
            }

            // Restarted even when the table was empty at the start of the pass.
            this.timer1.Start();
            SmartOrderGrid.Refresh();
            isTimerRunning = false;
        }

        #region <其他>
        /// <summary>
        /// Binds the SNID-sorted view and adds the named styles used by
        /// SmartOrderGrid_OwnerDrawCell, then lays out the grid columns by name. Each block adds a
        /// column and configures the column at index i, counting from 0; the names must match
        /// cdList columns, except Separate, which exists only in the grid.
        /// </summary>
        private void ShowGrid()
        {
            DvGoTrade = new DataView(cdList, "", "[SNID] ASC", DataViewRowState.CurrentRows);
            SmartOrderGrid.SetDataBinding(DvGoTrade, "");
            // Style colours come from ColorSetting; "Alert" is added alongside the others.
            SmartOrderGrid.Styles.Add("Buy").BackColor = ColorSetting.Instance.ColorBF;
            SmartOrderGrid.Styles.Add("Sell").BackColor = ColorSetting.Instance.ColorSF;
            SmartOrderGrid.Styles.Add("BuyCancel").BackColor = ColorSetting.Instance.ColorBC;
            SmartOrderGrid.Styles.Add("SellCancel").BackColor = ColorSetting.Instance.ColorSC;
            SmartOrderGrid.Styles.Add("Alert").BackColor = Color.Yellow;
            SmartOrderGrid.Styles.Add("Sel").BackColor = Color.PeachPuff;
            SmartOrderGrid.Styles.Add("OpenRow").BackColor = Color.LightCoral;
            int i = -1;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "執行";
            SmartOrderGrid.Cols[i].Name = "Doing";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Pink;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "母單(開啟M+)";
            SmartOrderGrid.Cols[i].Name = "SNID";
            SmartOrderGrid.Cols[i].Width = 100;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Pink;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "群組母單(開啟M+)";
            SmartOrderGrid.Cols[i].Name = "GSNID";
            SmartOrderGrid.Cols[i].Width = 100;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Pink;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "狀態";
            SmartOrderGrid.Cols[i].Name = "Status";
            SmartOrderGrid.Cols[i].Width = 40;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Pink;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "";
            // A 2-pixel Khaki column that divides the pinned columns on the left from the rest.
            SmartOrderGrid.Cols[i].Name = "Separate";
            SmartOrderGrid.Cols[i].Width = 2;
            (SmartOrderGrid.Cols[i]).Visible = true;
            (SmartOrderGrid.Cols[i]).Style.BackColor = Color.Khaki;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "帳號";
            SmartOrderGrid.Cols[i].Name = "Account";
            SmartOrderGrid.Cols[i].Width = 80;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.LightBlue;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "買賣";
            SmartOrderGrid.Cols[i].Name = "BS";
            SmartOrderGrid.Cols[i].Width = 30;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.LightBlue;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "商品";
            SmartOrderGrid.Cols[i].Name = "Symbol";
            SmartOrderGrid.Cols[i].Width = 120;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Yellow;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "商品中文名稱";
            SmartOrderGrid.Cols[i].Name = "SymbolFullname";
            SmartOrderGrid.Cols[i].Width = 120;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Yellow;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "送單方式";
            SmartOrderGrid.Cols[i].Name = "OrderType";
            SmartOrderGrid.Cols[i].Width = 55;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Yellow;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "價格限制";
            SmartOrderGrid.Cols[i].Name = "PriceLimit";
            SmartOrderGrid.Cols[i].Width = 60;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Yellow;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "啟動時間";
            SmartOrderGrid.Cols[i].Name = "StartTime";
            SmartOrderGrid.Cols[i].Width = 70;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Yellow;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "停止時間";
            SmartOrderGrid.Cols[i].Name = "EndTime";
            SmartOrderGrid.Cols[i].Width = 70;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Yellow;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            // Memo shows the text built by CaleMemo in timer1_Tick.
            SmartOrderGrid.Cols[i].Caption = "下單方式";
            SmartOrderGrid.Cols[i].Name = "Memo";
            SmartOrderGrid.Cols[i].Width = 120;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Red;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "總口數";
            SmartOrderGrid.Cols[i].Name = "TotalLot";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Red;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "委託成功";
            SmartOrderGrid.Cols[i].Name = "SendedLot";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Red;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "可委託";
            SmartOrderGrid.Cols[i].Name = "LastLot";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Red;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "待撮合";
            SmartOrderGrid.Cols[i].Name = "OrdCount";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Red;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            (SmartOrderGrid.Cols[i]).Visible = true;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "成交量";
            SmartOrderGrid.Cols[i].Name = "TrdCount";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Red;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            (SmartOrderGrid.Cols[i]).Visible = true;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "成交均價";
            SmartOrderGrid.Cols[i].Name = "TrdPriceAvg";
            SmartOrderGrid.Cols[i].DataType = typeof(double);
            SmartOrderGrid.Cols[i].Width = 75;
            // Shows at least one decimal and up to six.
            SmartOrderGrid.Cols[i].Format = "0.0#####";
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Red;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            (SmartOrderGrid.Cols[i]).Visible = true;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "Balance";
            SmartOrderGrid.Cols[i].Name = "Balance";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Red;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            (SmartOrderGrid.Cols[i]).Visible = true;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "成交均價2";
            SmartOrderGrid.Cols[i].Name = "TrdPriceAvg2";
            SmartOrderGrid.Cols[i].DataType = typeof(double);
            SmartOrderGrid.Cols[i].Width = 75;
            SmartOrderGrid.Cols[i].Format = "0.0#####";
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Red;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            (SmartOrderGrid.Cols[i]).Visible = true;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "註記";
            SmartOrderGrid.Cols[i].Name = "Remark";
            SmartOrderGrid.Cols[i].Width = 100;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Red;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            (SmartOrderGrid.Cols[i]).Visible = true;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "建立日期";
            SmartOrderGrid.Cols[i].Name = "CDate";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Red;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            (SmartOrderGrid.Cols[i]).Visible = true;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "建立ID";
            SmartOrderGrid.Cols[i].Name = "Creator";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Red;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            (SmartOrderGrid.Cols[i]).Visible = true;
            SmartOrderGrid.Cols.Add();
            i = i + 1;
            SmartOrderGrid.Cols[i].Caption = "執行ID";
            SmartOrderGrid.Cols[i].Name = "Executor";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            (SmartOrderGrid.Cols[i]).StyleFixed.BackColor = Color.Red;
            (SmartOrderGrid.Cols[i]).AllowEditing = false;
            (SmartOrderGrid.Cols[i]).Visible = true;

            // Example: 26 column blocks leave i at 25, so the grid keeps 26 columns.
            SmartOrderGrid.Cols.Count = ++i;
            SmartOrderGrid.Col = 2;

            #region <新方法傳changeStyle>
            // Applies the stored column layout, then pins the columns the same way
            // btnChangeStyle_Click does.
            TChangeStyleForm form = new TChangeStyleForm(this.SmartOrderGrid,false);
            form.ModifyField();

            int num = 0;
            if ((bool)this.SmartOrderGrid.Cols["Doing"].Visible)
            {
                this.SmartOrderGrid.Cols["Doing"].Move(num++);
            }
            if ((bool)this.SmartOrderGrid.Cols["SNID"].Visible)
            {
                this.SmartOrderGrid.Cols["SNID"].Move(num++);
            }
            if ((bool)this.SmartOrderGrid.Cols["Status"].Visible)
            {
                this.SmartOrderGrid.Cols["Status"].Move(num++);
            }
            this.SmartOrderGrid.Cols["Separate"].Move(num++);
            this.SyncColIndex();
            #endregion


            // Owner drawing is switched on last, after the styles it uses exist.
            this.SmartOrderGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.SmartOrderGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.SmartOrderGrid_OwnerDrawCell);
        }  

        /// <summary>
        /// Builds one new Order.YOrder for info.NextLot lots and sends it. CP 'F' is a futures
        /// order, 'Y' a cross-month futures order, anything else a single option. Market orders go
        /// at price "0" with IOC; limit orders use a tick-adjusted current price or the fixed
        /// xx指定價格, clamped to PriceLimit when beyond it, with ROD. A group parent with no account
        /// sends one copy per child listed in GSNLis.
        /// </summary>
        public void SendOrder(CDInfo2 info)
        {
            // Nothing to send; no order number is taken and the DB timer is left alone.
            if (info.NextLot == 0) return;

            Order.YOrder order = new Order.YOrder();
            order.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;
            
            if (info.Packet.CP == 'F')
            {                
                order.TradeKind = Order.YOrder.TradeKindEnum.期貨;
            }
            else if (info.Packet.CP == 'Y')
            {                
                order.TradeKind = Order.YOrder.TradeKindEnum.期貨;
                order.IsCrossMonth = true;
            }
            else
            {                
                order.TradeKind = Order.YOrder.TradeKindEnum.單式選擇權;
            }

            if (info.SendKind == Order.YOrder.LimitEnum.市價)
            {              
                // Market orders carry price "0" and IOC, so any unfilled part is cancelled at
                // once.
                order.Limit = Order.YOrder.LimitEnum.市價;
                order.Price = "0";               
                order.TmInForce = Order.YOrder.TmInForceEnum.IOC;
            }
            else
            {
                order.Limit = Order.YOrder.LimitEnum.限價;
                if (info.xx指定價格 == "")
                {
                    // The price comes from the tick helper applied to the last trade price, or to
                    // the reference price for CP "Y" before any trade, offset by SendTick ticks
                    // for this side.
                    order.Price = lib.GetTickPriceByHotKey修正邏輯(info.BS, info.Packet.CP == 'Y' ? 
                        (lib.ConvertSafe<double>(lib.GetQuoteByKey("成交價", info.Packet.Symbol)) == 0 && 
                        lib.ConvertSafe<int>(lib.GetQuoteByKey("成交量", info.Packet.Symbol)) == 0 ? 
                        lib.GetQuoteByKey("參考價", info.Packet.Symbol): lib.GetQuoteByKey("成交價", info.Packet.Symbol))
                        : lib.GetQuoteByKey("成交價", info.Packet.Symbol), info.SendTick.ToString(),
                        info.Packet.Symbol);
                }
                else
                {
                    order.Price = info.xx指定價格;
                }
                // The clamp runs when a limit is set, even though timer1_Tick skips rows outside
                // the limit unless IsSendByPrcLimit is set.
                if (info.PriceLimit != 0 || (info.Packet.CP == 'Y' && info.PriceLimitText != string.Empty))
                {
                    //限制價格
                    double tmpvar = lib.ConvertSafe<double>(order.Price);
                    // Example: IsOver false, PriceLimit 100, computed 101 sends at "100" and shows
                    // a notice; with IsOver true and a computed 99 it also sends at 100.
                    if ((info.IsOver && info.PriceLimit > tmpvar) ||
                        (!info.IsOver && info.PriceLimit < tmpvar))
                    {
                        order.Price = info.PriceLimit.ToString();
                        lib.ShowErrorBox("超過限制價格 (" + info.PriceLimit + ")，使用限制價格下單。");
                    }
                }
                // Limit orders stay on the book with ROD, so their later reports carry change_qty
                // and trade_qty that Order_ItemChanged tracks.
                order.TmInForce = Order.YOrder.TmInForceEnum.ROD;
            }
            order.Symbol = info.Packet.Symbol;
            order.StrikePrice = info.Packet.StrikePrice.ToString();
            order.CP = info.Packet.CP;
            order.Side = info.BS;
            order.IsForeign = info.Packet.IsForeign;
            // Foreign contracts take exchange, commodity and maturity straight from the packet.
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
                    // For a domestic cross-month contract, order.Commodity takes the part before
                    // the first '→'.
                    string[] contractSplit = info.Packet.Commodity.Split('→');
                    if (contractSplit.Length > 0)
                    {
                        order.Commodity = contractSplit[0];
                    }
                    else
                    {
                        order.Commodity = info.Packet.Commodity;
                    }
                }
                else
                {
                    order.Commodity = info.Packet.Commodity;
                }
                order.MaturityYearMonth = info.Packet.MaturityYearMonth;                
            }
            // Every CD slice is marked 自動新平倉.
            order.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;

            // The DB update timer is paused while orders are recorded and sent, and started again
            // afterwards whenever IsUpdateDBEachTime is set.
            if (Global.IsUpdateDBEachTime && Global.timerUpdateDB.Enabled)
            {
                Global.timerUpdateDB.Stop();
            }
            // Never sends more than LastLot. Example: NextLot 5 with LastLot 3 sends 3.
            if (info.NextLot > info.LastLot)
            {
                info.NextLot = info.LastLot;
            }
            // Convert.ToUInt16 throws OverflowException for a negative value or one above 65535.
            order.OrdQty = Convert.ToUInt16(info.NextLot);
            // For a group parent with no account, GSNLis lists the child SNIDs separated by
            // commas. The same order object is reused for each child, with a new ClOrdID, that
            // child's account, and the full OrdQty each time. The ListID stays the parent's SNID,
            // so Order_ItemChanged applies each ack to the parent and to the child of its account.
            if (info.SN.EndsWith("0") && info.Account == string.Empty)
            {
                // GSNLis is comma-separated; each entry is looked up in cdList, and when an entry
                // has no row the Account and SalesID set in an earlier pass stay on the order.
                string[] GSNIDList = info.GSNLis.Split(',');
                for (int i = 0; i < GSNIDList.Length; i++)
                {
                    order.ListID = info.SN;
                    // Each copy gets its own ClOrdID from the network id sequence.
                    order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                    if (cdList.Select("SNID='" + GSNIDList[i] + "'").Length > 0)
                    {
                        DataRow dr = cdList.Select("SNID='" + GSNIDList[i] + "'")[0];
                        order.Account = dr["Account"].ToString().Split('-')[0];
                        order.SalesID = dr["Account"].ToString().Split('-')[1];
                    }

                    // The order is recorded before sending; a zero quantity is recorded but not
                    // sent.
                    BRIVATIXOrderLib.OrderNewRecord(ref order);
                    if (order.OrdQty > 0)
                    {
                        order.SendOrder();
                    }
                }
            }
            else
            {
                // A single parent sends under its own account with its SNID as ListID, which
                // Order_ItemChanged uses to find the row.
                order.Account = info.Account;
                order.SalesID = info.Saleid;
                order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                order.ListID = info.SN;
                BRIVATIXOrderLib.OrderNewRecord(ref order);
                if (order.OrdQty > 0)
                {
                    order.SendOrder();
                }
            }
            // Written once after all ids for this call have been taken.
            BRIVATIXOrderLib.WriteNetworkId();
            if (Global.IsUpdateDBEachTime)
            {
                Global.timerUpdateDB.Start();
            }
        }
        #endregion

        #region <存讀檔>
        /// <summary>
        /// Serialises the whole cdList, schema included, to today's CDListSetting_yyyyMMdd.xml
        /// under Application.StartupPath\FormSetting\CDSetting, replacing any file of the same day.
        /// </summary>
        public void SaveSetting()
        {
            try
            {

                Logger.TraceLog("[母單清單][儲存設定]");
                string favorPath = Application.StartupPath;
                string xmlFilePath = Path.Combine("FormSetting", "CDSetting", "CDListSetting_{0}.xml");
                System.Xml.Serialization.XmlSerializer xs;
                xmlFilePath = string.Format(xmlFilePath, DateTime.Today.ToString("yyyyMMdd"));
                string favorFile = System.IO.Path.Combine(favorPath, xmlFilePath);
                xs = new XmlSerializer(typeof(DataTable));
                // StreamWriter throws if the FormSetting\CDSetting folder does not exist; the
                // catch only logs, so the list is then not saved.
                using (StreamWriter xmlWriter = new StreamWriter(favorFile, false,
                    System.Text.Encoding.Default))
                {
                    xs.Serialize(xmlWriter, cdList);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[母單清單][儲存設定錯誤]",ex);
            }
        }

        /// <summary>
        /// Loads only today's file, so a list saved on an earlier day starts empty. The path is
        /// relative, resolved against the process's current directory.
        /// </summary>
        public void LoadSetting()
        {
            try
            {                
                if (Global.swTraceLog != null)
                {
                    Logger.TraceLog("[母單清單][讀取設定]");
                }
                string favorPath = Path.Combine("FormSetting", "CDSetting");
                string xmlFilePath = string.Empty;


                // The same dated file name that SaveSetting writes.
                if (File.Exists(System.IO.Path.Combine(favorPath, string.Format("CDListSetting_{0}.xml", DateTime.Today.ToString("yyyyMMdd")))))
                {
                    xmlFilePath = string.Format("CDListSetting_{0}.xml", DateTime.Today.ToString("yyyyMMdd"));
                    System.Xml.Serialization.XmlSerializer xs;
                    xs = new XmlSerializer(typeof(DataTable));
                    using (StreamReader xmlReader = new StreamReader(System.IO.Path.Combine(favorPath, xmlFilePath),
                        System.Text.Encoding.Default))
                    {
                        // Replaces the static table with the deserialised one, including its
                        // schema, so InitCDList leaves it as is.
                        cdList = (DataTable)xs.Deserialize(xmlReader);
                    }
                    // Every row starts stopped with trade and send counts cleared and Balance
                    // equal to TotalLot; the reports of a new session rebuild the counts.
                    foreach (DataRow dr in cdList.Rows)
                    {
                        dr["Doing"] = false;
                        dr["Status"] = 0;
                        dr["SendedLot"] = 0;
                        dr["TrdCount"] = 0;
                        dr["TrdPrice"] = 0;
                        dr["TrdCount2"] = 0;
                        dr["TrdPrice2"] = 0;
                        dr["Balance"] = dr["TotalLot"];
                    }
                }
                else
                {
                    // With no file a new, column-less table is created; CDWizardList_Load adds the
                    // columns through InitCDList.
                    cdList = new DataTable("CDList");
                }
            }
            catch (Exception ex)
            {
                // Read errors are logged only when trace logging exists; cdList then keeps
                // whatever it held before the call.
                if (Global.swTraceLog != null)
                {
                    Logger.TraceLog("[母單清單][讀取設定錯誤]",ex);
                }
            }            
        }

        #endregion
    }
}
