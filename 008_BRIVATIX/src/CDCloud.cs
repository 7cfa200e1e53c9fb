/*
 * Lets the user fetch a list of parent orders from a remote routing service by entering a
 * password, shows the list in a colour-coded C1FlexGrid, and exports lists to CSV. The constructor
 * first restores a per-day XML snapshot into cdList. The Load handler then points cdList at
 * CDWizardList's shared table, adds a Check column and lays out the grid columns. Pressing the
 * confirm button calls the service, binds the returned rows as a DataView sorted by SNID, and
 * hides the password panel. The draw and click handlers read each bound row's Check and BS values
 * to pick row colours and log tick changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Threading;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using System.Diagnostics;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    /// <summary>
    /// Trading form built on TBrivatixForm; it overrides the title-bar button hooks so the base
    /// form's buttons export the grid or the list to CSV.
    /// </summary>
    public class CDCloud : TBrivatixForm
    {
        //master-detail
        public static Dictionary<String, CDInfo2> CDInfoItem = new Dictionary<string, CDInfo2>();
        /// <summary>
        /// Static, so every CDCloud instance shares these maps. Each one maps a string key to a
        /// list of strings.
        /// </summary>
        public static Dictionary<String, List<String>> sn2orders = new Dictionary<string, List<string>>();
        public static Dictionary<String, List<String>> sn2trades = new Dictionary<string, List<string>>();
        /// <summary>
        /// Static nested map: an outer string key leads to an inner map from a string to an int
        /// quantity.
        /// </summary>
        public static Dictionary<String, Dictionary<String, int>> sn2minusqty = new Dictionary<string, Dictionary<string, int>>();
        /// <summary>
        /// Static map from a string key to a nullable bool, so each key can hold true, false or
        /// null.
        /// </summary>
        public static Dictionary<String, bool?> dic_is觸發 = new Dictionary<string, bool?>();

        /// <summary>
        /// Static reference to a BRIVATIX72052 instance; it starts as null.
        /// </summary>
        public static BRIVATIX72052 lastOpen = null;

        /// <summary>
        /// Table behind the list. LoadSetting fills it from the daily XML file, and the Load
        /// handler then replaces it with CDWizardList.cdList. Title-bar button two exports
        /// whichever table it holds at that moment.
        /// </summary>
        public DataTable cdList;
        /// <summary>
        /// Sorted view over the first table returned by the cloud service; SmartOrderGrid is bound
        /// to it, and the click handler casts the grid's DataSource back to a DataView.
        /// </summary>
        DataView DvGoTrade;
        private bool isTimerRunning;

        private System.ComponentModel.IContainer components;
        private C1FlexGrid SmartOrderGrid;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Designer sets a 200 ms interval and hooks timer1_Tick, but nothing in this form starts
        /// it.
        /// </summary>
        public System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btn_cloudGet;
        private System.Windows.Forms.TextBox tb_pwd;

        /// <summary>
        /// Order matters: LoadSetting runs before InitializeComponent, so no controls exist yet
        /// while the saved table is read. Grid setup is deferred to the Load event.
        /// </summary>
        public CDCloud()
        {
            // The trace logger may not be open yet at construction, so logging is skipped when
            // Global.swTraceLog is null.
            if (Global.swTraceLog != null)
            {
                Logger.TraceLog("[母單雲][建構]");
            }

            this.Is顯示右上小框 = false;


            // Fills cdList from today's snapshot, or leaves it as an empty "CDList" table when no
            // file exists.
            this.LoadSetting();
            this.InitializeComponent();
        }

        /// <summary>
        /// Load handler wired in InitializeComponent. Steps run in order: form settings, the empty
        /// settings hooks, the shared list, the Check column, then the column layout and draw hook.
        /// </summary>
        private void CDWizardList_Load(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[母單清單][開啟視窗]");

            LoadFormSetting();

            //初始化
            SettingInit(false);

            TitleBarButton_SettingChange();

            // Takes the table CDWizardList holds, so edits made here show in that list too. The
            // table read by LoadSetting in the constructor is dropped at this point.
            this.cdList = CDWizardList.cdList;
            // Must run after cdList is assigned, because it adds the Check column to that table.
            this.InitCDList();
            ShowGrid();
        }

        /// <summary>
        /// Adds a Boolean "Check" column only when it is missing. This avoids a duplicate-column
        /// error when the shared table has already been set up by another window. On a table with
        /// no columns it still adds just this one column.
        /// </summary>
        public void InitCDList()
        {
            if (this.cdList.Columns.Count == 0 || !this.cdList.Columns.Contains("Check")) //未選
            {
                Logger.TraceLogFlush("[母單雲端][INIT LIST]");
                this.cdList.Columns.Add("Check", Type.GetType("System.Boolean"));
            }
        }

        //設定畫面繪製
        private void SettingInit(bool setDefault)
        {
        }

        /// <summary>
        /// Exports the on-screen grid, with its current columns and captions, under the report name
        /// also used by button two.
        /// </summary>
        public override void TitleBarButton_Button1()
        {
            SaveGridToCsvFile(SmartOrderGrid, "CD母單報表");
        }

        /// <summary>
        /// Builds a hidden C1FlexGrid bound directly to cdList with English captions. It fills in a
        /// readable product name per row, saves that grid to CSV, then removes and disposes it,
        /// leaving SmartOrderGrid untouched.
        /// </summary>
        public override void TitleBarButton_Button2()
        {
            C1FlexGrid grid = new C1FlexGrid();

            // The grid is parented to panel1 only for the duration of the export; it is removed
            // again before the method returns.
            panel1.Controls.Add(grid);

            grid.SetDataBinding(this.cdList, "");

            //上色
            int index = -1;
            // Same seven named styles as ShowGrid, added to the temporary grid's own style
            // collection.
            grid.Styles.Add("Buy").BackColor = ColorSetting.Instance.ColorBF;
            grid.Styles.Add("Sell").BackColor = ColorSetting.Instance.ColorSF;
            grid.Styles.Add("BuyCancel").BackColor = ColorSetting.Instance.ColorBC;
            grid.Styles.Add("SellCancel").BackColor = ColorSetting.Instance.ColorSC;
            grid.Styles.Add("Alert").BackColor = System.Drawing.Color.Yellow;
            grid.Styles.Add("Sel").BackColor = System.Drawing.Color.PeachPuff;
            grid.Styles.Add("OpenRow").BackColor = System.Drawing.Color.LightCoral;

            //設置欄位

            grid.Cols.Add();
            index += 1;
            grid.Cols[index].Caption = "";
            grid.Cols[index].Name = "Separate";
            grid.Cols[index].Width = 2;
            grid.Cols[index].Visible = false;
            grid.Cols[index].AllowEditing = false;

            grid.Cols.Add();
            index += 1;
            grid.Cols[index].Caption = "Acct No";
            grid.Cols[index].Name = "Account";
            grid.Cols[index].Width = 80;
            grid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            grid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            grid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            grid.Cols[index].AllowEditing = false;
            grid.Cols[index].Visible = true;

            //買賣
            grid.Cols.Add();
            index += 1;
            grid.Cols[index].Caption = "Side";
            grid.Cols[index].Name = "BS";
            grid.Cols[index].Width = 30;
            grid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            grid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            grid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            grid.Cols[index].AllowEditing = false;
            grid.Cols[index].Visible = true;

            //RollBS
            grid.Cols.Add();
            index += 1;
            grid.Cols[index].Caption = "Roll Side";
            grid.Cols[index].Name = "RollsBS";
            grid.Cols[index].Width = 30;
            grid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            grid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            grid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            grid.Cols[index].AllowEditing = false;

            //已成交量
            grid.Cols.Add();
            index += 1;
            grid.Cols[index].Caption = "Exec. Lot";
            grid.Cols[index].Name = "TrdCount";
            grid.Cols[index].Width = 50;
            grid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            grid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            grid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Red;
            grid.Cols[index].AllowEditing = false;
            grid.Cols[index].Visible = true;

            //筆數
            grid.Cols.Add();
            index += 1;
            grid.Cols[index].Caption = "Size";
            grid.Cols[index].Name = "TotalLot";
            grid.Cols[index].Width = 50;
            grid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            grid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            grid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Red;
            grid.Cols[index].AllowEditing = false;

            //商品
            grid.Cols.Add();
            index += 1;
            grid.Cols[index].Caption = "TAIFEX Product";
            grid.Cols[index].Name = "Symbol";
            grid.Cols[index].Width = 120;
            grid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            grid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            grid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Yellow;
            grid.Cols[index].AllowEditing = false;

            //商品中文名稱
            grid.Cols.Add();
            index += 1;
            grid.Cols[index].Caption = "Product";
            grid.Cols[index].Name = "SymbolFullname";
            grid.Cols[index].Width = 120;
            grid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            grid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            grid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Yellow;
            grid.Cols[index].AllowEditing = false;

            //成交均價
            grid.Cols.Add();
            index += 1;
            grid.Cols[index].Caption = "Exec. Px (Far)";
            grid.Cols[index].Name = "TrdPriceAvg";
            grid.Cols[index].DataType = typeof(Double);
            grid.Cols[index].Width = 150;
            grid.Cols[index].Format = "0.00000000";
            grid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            grid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            grid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Red;
            grid.Cols[index].AllowEditing = false;
            grid.Cols[index].Visible = true;

            //成交均價2
            grid.Cols.Add();
            index += 1;
            grid.Cols[index].Caption = "Exec. Px (Near)";
            grid.Cols[index].Name = "TrdPriceAvg2";
            grid.Cols[index].DataType = typeof(Double);
            grid.Cols[index].Width = 200;
            grid.Cols[index].Format = "0.00000000";
            grid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            grid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            grid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Red;
            grid.Cols[index].AllowEditing = false;
            grid.Cols[index].Visible = true;

            //成交價差
            grid.Cols.Add();
            index += 1;
            grid.Cols[index].Caption = "Exec. Spread";
            grid.Cols[index].Name = "TrdPriceAvgDiff";
            grid.Cols[index].DataType = typeof(Double);
            grid.Cols[index].Width = 100;
            grid.Cols[index].Format = "0.00000000";
            grid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            grid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            grid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Red;
            grid.Cols[index].AllowEditing = false;
            grid.Cols[index].Visible = true;

            // Eleven columns are configured (Separate through TrdPriceAvgDiff), so index ends at
            // 10. The pre-increment makes the count 11, which trims any bound columns past those
            // positions from the export.
            grid.Cols.Count = index += 1;

            //自設欄
            for (int r = grid.Rows.Count, i = 1; i < r; i++)
            {
                // Reads the bound symbol text and assigns it to a fresh TMessagePacket. The
                // packet's CP, Commodity, MaturityYearMonth and StrikePrice are then read back to
                // build the name.
                String symbol = grid.Rows[i]["Symbol"].ToString();
                var msgPkt = new TMessagePacket();
                msgPkt.Symbol = symbol;

                // CP 'F' or 'Y' builds "Commodity-YearMonth". For example, a MaturityYearMonth of
                // "202406" has length 6 > 2, so Substring(2) gives "2406". Strings of length 2 or
                // less are used whole.
                if (msgPkt.CP == 'F' || msgPkt.CP == 'Y')
                {
                    if (msgPkt.MaturityYearMonth.Length > 2)
                    {
                        grid.Rows[i]["SymbolFullname"] = msgPkt.Commodity + "-" + msgPkt.MaturityYearMonth.Substring(2);
                    }
                    else
                    {
                        grid.Rows[i]["SymbolFullname"] = msgPkt.Commodity + "-" + msgPkt.MaturityYearMonth;
                    }
                }
                else
                {
                    // Every other CP appends the strike and the CP letter. For example, strike
                    // 18000 and CP 'C' with year-month "202406" give "Commodity-2406-18000C".
                    if (msgPkt.MaturityYearMonth.Length > 2)
                    {
                        grid.Rows[i]["SymbolFullname"] = msgPkt.Commodity + "-" + msgPkt.MaturityYearMonth.Substring(2) + "-" + msgPkt.StrikePrice + msgPkt.CP.ToString();
                    }
                    else
                    {
                        grid.Rows[i]["SymbolFullname"] = msgPkt.Commodity + "-" + msgPkt.MaturityYearMonth + "-" + msgPkt.StrikePrice + msgPkt.CP.ToString();
                    }
                }

                // Runs last, so for packets flagged Is個股期貨 it overwrites whatever name the
                // branches above produced. It uses 個股期貨代碼 and the year-month from its third
                // character onward.
                if (msgPkt.Is個股期貨)
                {
                    grid.Rows[i]["SymbolFullname"] = msgPkt.個股期貨代碼 + "-" + msgPkt.MaturityYearMonth.Substring(2);
                }
            }

            SaveGridToCsvFile(grid, "CD母單報表");

            //移除並清除資源
            panel1.Controls.Remove(grid);
            grid.Dispose();
            grid = null;
        }

        /// <summary>
        /// Restores defaults through SettingInit(true), which currently has an empty body.
        /// </summary>
        public override void TitleBarButton_Default()
        {
            SettingInit(true);
            return;
        }

        public override void TitleBarButton_SettingChange()
        {

        }

        /// <summary>
        /// Runs for every painted cell once DrawMode is OwnerDraw. It sets styles on the whole row
        /// or column from the row's Check and BS values, and replaces the displayed text of Status
        /// cells. Header rows and null cells are skipped.
        /// </summary>
        private void SmartOrderGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Row < this.SmartOrderGrid.Rows.Fixed)
            {
                return;
            }

            // Cells can read back as null after binding, and calling ToString on them below would
            // throw, so such cells are left unpainted.
            if (this.SmartOrderGrid[e.Row, e.Col] == null) //DataTable合併表格有可能為NULL?
            {
                return;
            }

            try
            {
                switch (this.SmartOrderGrid.Cols[e.Col].Name)
                {
                    // Colour priority: the selected row is always PeachPuff. Otherwise a ticked
                    // row gets the Buy or Sell colour and an unticked row gets BuyCancel or
                    // SellCancel. Any BS value other than "B" is treated as sell.
                    case "BS":
                    case "Check":
                        if (e.Row == SmartOrderGrid.RowSel)
                        {
                            SmartOrderGrid.Rows[e.Row].Style = SmartOrderGrid.Styles["Sel"];
                        }
                        else
                        {
                            // DBNull is checked first because casting DBNull to bool would throw.
                            // An untouched Check cell therefore falls into the cancel colours.
                            if (this.SmartOrderGrid[e.Row, "Check"] != DBNull.Value && (bool)this.SmartOrderGrid[e.Row, "Check"] == true)
                            {
                                if (this.SmartOrderGrid[e.Row, "BS"].ToString() == "B")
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
                                if (this.SmartOrderGrid[e.Row, "BS"].ToString() == "B")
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
                    // Status codes map to display text: "0" shows not started, "1" running, "-1"
                    // awaiting setup, and any other non-null value shows finished. DBNull leaves
                    // the raw text as is.
                    case "Status":
                        if (this.SmartOrderGrid[e.Row, "Status"] != DBNull.Value)
                        {
                            if (this.SmartOrderGrid[e.Row, "Status"].ToString() == "0")
                            {
                                e.Text = "未啟動";
                            }
                            else if (this.SmartOrderGrid[e.Row, "Status"].ToString() == "1")
                            {
                                e.Text = "啟動中";
                            }
                            else if (this.SmartOrderGrid[e.Row, "Status"].ToString() == "-1")
                            {
                                e.Text = "待設定";
                            }
                            else
                            {
                                e.Text = "已完成";
                            }
                        }
                        break;
                    // Restyles the whole SNID column on every paint of one of its cells, rather
                    // than a single cell.
                    case "SNID":
                        SmartOrderGrid.Cols[e.Col].Style = SmartOrderGrid.Styles["OpenRow"];
                        break;
                }
            }
            catch (Exception ex)
            {
                // Paint errors are written to the global log and flushed, not rethrown, so a bad
                // cell does not stop the grid repainting.
                Global.swLog.WriteLine("CDWizardList SmartOrderGrid_OwnerDrawCell: " + ex.ToString());
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Logs a tick change and repaints the grid, so OwnerDrawCell recomputes the row colours
        /// after a checkbox click.
        /// </summary>
        private void SmartOrderGrid_MouseClick(object sender, MouseEventArgs e)
        {
            HitTestInfo htInfo = ((C1FlexGrid)sender).HitTest(e.X, e.Y);

            if (htInfo.Row < this.SmartOrderGrid.Rows.Fixed)
            {
                return;
            }

            // Only scrollable data cells count. Clicks on fixed header columns fall through to the
            // refresh without logging.
            if (htInfo.Row >= ((C1FlexGrid)sender).Rows.Fixed && htInfo.Column >= ((C1FlexGrid)sender).Cols.Fixed)
            {
                // A cell holding a bool is taken to be the Check checkbox; cells of any other type
                // are not logged.
                if (((C1FlexGrid)sender)[htInfo.Row, htInfo.Column] != null && ((C1FlexGrid)sender)[htInfo.Row, htInfo.Column].GetType() == typeof(bool)) //勾選
                {
                    // Converts the grid row to a view index by subtracting the fixed rows, so grid
                    // row 1 with one header row maps to view row 0. This requires the grid to be
                    // bound to a DataView, as btn_cloudGet does.
                    DataRowView rowView = ((DataView)((C1FlexGrid)sender).DataSource)[htInfo.Row - ((C1FlexGrid)sender).Rows.Fixed];

                    bool bChecked = Convert.ToBoolean(rowView["Check"].ToString());

                    Logger.TraceLogFlush(String.Format("[母單雲端]勾選{0}:{1}", rowView["SNID"].ToString(), rowView["Check"].ToString()));
                }
            }

            this.SmartOrderGrid.Refresh();
        }

        private void SmartOrderGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void timer1_Tick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Adds the seven row styles, then defines seventeen columns by position (Check through
        /// Executor), so index ends at 16 and the count becomes 17. It then lets TChangeStyleForm
        /// rework the fields and pins the leading columns back to the left. It runs once from Load;
        /// calling it again would add the same style names a second time.
        /// </summary>
        void ShowGrid()
        {
            //上色
            SmartOrderGrid.Styles.Add("Buy").BackColor = ColorSetting.Instance.ColorBF;
            SmartOrderGrid.Styles.Add("Sell").BackColor = ColorSetting.Instance.ColorSF;
            SmartOrderGrid.Styles.Add("BuyCancel").BackColor = ColorSetting.Instance.ColorBC;
            SmartOrderGrid.Styles.Add("SellCancel").BackColor = ColorSetting.Instance.ColorSC;
            SmartOrderGrid.Styles.Add("Alert").BackColor = System.Drawing.Color.Yellow;
            SmartOrderGrid.Styles.Add("Sel").BackColor = System.Drawing.Color.PeachPuff;
            SmartOrderGrid.Styles.Add("OpenRow").BackColor = System.Drawing.Color.LightCoral;

            // Starts at -1 so the first increment addresses column 0.
            int index = -1;

            //選取
            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "選取";
            SmartOrderGrid.Cols[index].Name = "Check";
            SmartOrderGrid.Cols[index].Width = 50;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Pink;

            //SNID
            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "母單";
            SmartOrderGrid.Cols[index].Name = "SNID";
            SmartOrderGrid.Cols[index].Width = 100;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Pink;
            SmartOrderGrid.Cols[index].AllowEditing = false;

            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "";
            SmartOrderGrid.Cols[index].Name = "Separate";
            SmartOrderGrid.Cols[index].Width = 2;
            SmartOrderGrid.Cols[index].Visible = true;
            SmartOrderGrid.Cols[index].Style.BackColor = System.Drawing.Color.Khaki;
            SmartOrderGrid.Cols[index].AllowEditing = false;

            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "帳號";
            SmartOrderGrid.Cols[index].Name = "Account";
            SmartOrderGrid.Cols[index].Width = 80;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            SmartOrderGrid.Cols[index].AllowEditing = false;

            //買賣
            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "買賣";
            SmartOrderGrid.Cols[index].Name = "BS";
            SmartOrderGrid.Cols[index].Width = 30;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            SmartOrderGrid.Cols[index].AllowEditing = false;

            //商品
            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "商品";
            SmartOrderGrid.Cols[index].Name = "Symbol";
            SmartOrderGrid.Cols[index].Width = 120;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Yellow;
            SmartOrderGrid.Cols[index].AllowEditing = false;

            //商品中文名稱
            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "商品中文名稱";
            SmartOrderGrid.Cols[index].Name = "SymbolFullname";
            SmartOrderGrid.Cols[index].Width = 120;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Yellow;
            SmartOrderGrid.Cols[index].AllowEditing = false;

            //送單方式
            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "送單方式";
            SmartOrderGrid.Cols[index].Name = "OrderType";
            SmartOrderGrid.Cols[index].Width = 55;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Yellow;
            SmartOrderGrid.Cols[index].AllowEditing = false;

            //價格限制
            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "價格限制";
            SmartOrderGrid.Cols[index].Name = "PriceLimit";
            SmartOrderGrid.Cols[index].Width = 60;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Yellow;
            SmartOrderGrid.Cols[index].AllowEditing = false;

            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "啟動時間";
            SmartOrderGrid.Cols[index].Name = "StartTime";
            SmartOrderGrid.Cols[index].Width = 70;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Yellow;
            SmartOrderGrid.Cols[index].AllowEditing = false;

            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "停止時間";
            SmartOrderGrid.Cols[index].Name = "EndTime";
            SmartOrderGrid.Cols[index].Width = 70;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Yellow;
            SmartOrderGrid.Cols[index].AllowEditing = false;

            //下單方式
            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "下單方式";
            SmartOrderGrid.Cols[index].Name = "Memo";
            SmartOrderGrid.Cols[index].Width = 120;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Red;
            SmartOrderGrid.Cols[index].AllowEditing = false;

            //總口數
            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "總口數";
            SmartOrderGrid.Cols[index].Name = "TotalLot";
            SmartOrderGrid.Cols[index].Width = 50;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Red;
            SmartOrderGrid.Cols[index].AllowEditing = false;

            //註記
            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "註記";
            SmartOrderGrid.Cols[index].Name = "Remark";
            SmartOrderGrid.Cols[index].Width = 100;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Red;
            SmartOrderGrid.Cols[index].AllowEditing = false;
            SmartOrderGrid.Cols[index].Visible = true;

            //下單日
            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "建立日期";
            SmartOrderGrid.Cols[index].Name = "CDate";
            SmartOrderGrid.Cols[index].Width = 50;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Red;
            SmartOrderGrid.Cols[index].AllowEditing = false;
            SmartOrderGrid.Cols[index].Visible = true;

            //建立ID
            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "建立ID";
            SmartOrderGrid.Cols[index].Name = "Creator";
            SmartOrderGrid.Cols[index].Width = 50;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Red;
            SmartOrderGrid.Cols[index].AllowEditing = false;
            SmartOrderGrid.Cols[index].Visible = true;

            //執行ID
            SmartOrderGrid.Cols.Add();
            index += 1;
            SmartOrderGrid.Cols[index].Caption = "執行ID";
            SmartOrderGrid.Cols[index].Name = "Executor";
            SmartOrderGrid.Cols[index].Width = 50;
            SmartOrderGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[index].StyleFixed.BackColor = System.Drawing.Color.Red;
            SmartOrderGrid.Cols[index].AllowEditing = false;
            SmartOrderGrid.Cols[index].Visible = true;

            // Pre-increment turns the last index 16 into a count of 17, dropping any columns
            // beyond those defined here.
            SmartOrderGrid.Cols.Count = index += 1;
            // Makes column 2, Separate, the current column.
            SmartOrderGrid.Col = 2;

            //繪製欄位
            TChangeStyleForm t = new TChangeStyleForm(SmartOrderGrid, false); //繪製欄位
            t.ModifyField();

            // After the style helper reorders fields, Check and SNID are moved back to the front,
            // but only if still visible, followed by Separate. For example, with Check hidden,
            // SNID lands at 0 and Separate at 1.
            int nextIndex = 0;
            if (SmartOrderGrid.Cols["Check"].Visible)
            {
                SmartOrderGrid.Cols["Check"].Move(nextIndex++);
            }

            if (SmartOrderGrid.Cols["SNID"].Visible)
            {
                SmartOrderGrid.Cols["SNID"].Move(nextIndex++);
            }

            // Separate is moved regardless of visibility, so it always follows whichever leading
            // columns were placed.
            SmartOrderGrid.Cols["Separate"].Move(nextIndex++);

            //設置上色方式
            SmartOrderGrid.DrawMode = DrawModeEnum.OwnerDraw;

            //上色
            this.SmartOrderGrid.OwnerDrawCell += new OwnerDrawCellEventHandler(this.SmartOrderGrid_OwnerDrawCell);
        }

        /// <summary>
        /// Writes cdList as XML to a file stamped with today's date under the startup folder's
        /// FormSetting/CDSetting. The file is overwritten each time. Any failure, such as a missing
        /// folder, is logged and swallowed.
        /// </summary>
        public void SaveSetting()
        {
            try
            {
                Logger.TraceLog("[母單清單][儲存設定]");

                string strCurDir;
                strCurDir = Application.StartupPath;
                XmlSerializer xmls;
                String filename;

                // The {0} placeholder survives Path.Combine, so String.Format fills in the
                // yyyyMMdd date after the path is joined.
                filename = String.Format(Path.Combine("FormSetting", "CDSetting", "CDListSetting_{0}.xml"), DateTime.Today.ToString("yyyyMMdd"));
                filename = Path.Combine(strCurDir, filename);

                xmls = new XmlSerializer(typeof(DataTable));

                // Opening with append set to false replaces any earlier snapshot from the same
                // day; Encoding.Default must match the reader in LoadSetting.
                using (StreamWriter sw = new StreamWriter(filename, false, Encoding.Default))
                {
                    xmls.Serialize(sw, this.cdList);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[母單清單][儲存設定錯誤]", ex);
            }
        }

        /// <summary>
        /// Restores only today's snapshot, so a list saved on an earlier day is not reloaded. The
        /// path is resolved against the current working directory, while SaveSetting anchors at
        /// Application.StartupPath.
        /// </summary>
        public void LoadSetting()
        {
            try
            {
                // Called from the constructor, possibly before the trace logger exists, so every
                // log call here is guarded.
                if (Global.swTraceLog != null)
                {
                    Logger.TraceLog("[母單清單][讀取設定]");
                }

                String folder = Path.Combine("FormSetting", "CDSetting");
                String filename;
                String fileFullname;

                XmlSerializer sr;
                filename = String.Format("CDListSetting_{0}.xml", DateTime.Today.ToString("yyyyMMdd"));
                fileFullname = Path.Combine(folder, filename);

                if (File.Exists(fileFullname))
                {
                    sr = new XmlSerializer(typeof(DataTable));

                    using (StreamReader sw = new StreamReader(fileFullname, Encoding.Default))
                    {
                        // cdList is assigned before the reset loop, so if a column below is
                        // missing and throws, cdList keeps the partly reset table.
                        cdList = (DataTable)sr.Deserialize(sw);
                    }

                    //狀態初始化
                    foreach (DataRow dr in cdList.Rows)
                    {
                        dr["Doing"] = false;
                        if (dr["Status"].ToString() != "-1")
                        {
                            dr["Status"] = 0;
                        }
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
                    }
                }
                else
                {
                    // With no file for today, cdList is an empty table with no columns.
                    cdList = new DataTable("CDList");
                }
            }
            catch (Exception ex)
            {
                if (Global.swTraceLog != null)
                {
                    Logger.TraceLog("[母單清單][讀取設定錯誤]", ex);
                }
            }
        }

        private void btn_cloud_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends the trimmed password to the routing service and binds the first returned table,
        /// sorted by SNID, to the grid. A blank password does nothing.
        /// </summary>
        private void btn_cloudGet_Click(object sender, EventArgs e)
        {
            try
            {
                if (tb_pwd.Text.Trim().Length == 0) return;

                // The two arrays are parallel: each name is paired with the value at the same
                // position, so ServiceName is CDSetting, ActionCode is "G", pwd is the trimmed
                // password, and ColorSettingXml is empty.
                DataSet reDs = Global.wsRouting.InvokeServiceReturnDataSet(
                        new string[] { "ServiceName", "ActionCode", "pwd" , "ColorSettingXml" },
                        new string[] { "CDSetting", "G", tb_pwd.Text.Trim(), "" }
                   );

                // The grid is rebound only when the first table has at least one row. Otherwise it
                // keeps whatever it showed before.
                if (reDs.Tables.Count > 0 && reDs.Tables[0].Rows.Count > 0)
                {
                    // The empty filter and CurrentRows keep every unfiltered row; sorting on SNID
                    // ascending sets the grid's row order, which MouseClick relies on when mapping
                    // rows.
                    DvGoTrade = new DataView(reDs.Tables[0], "", "[SNID] ASC" , DataViewRowState.CurrentRows);

                    this.SmartOrderGrid.SetDataBinding(DvGoTrade, "");
                }

                // Runs after any service call that did not throw, even when no rows came back, so
                // the password panel is hidden either way.
                InitCloud(tb_pwd.Text.Trim());
            }
            catch (Exception ex)
            {
                // Any failure, including a null DataSet from the service, is logged with message
                // and stack trace and not shown to the user.
                Logger.TraceLogFlush(String.Format("[母單雲端][CloudGet]ex:{0} {1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Hides panel2, which holds the password box and confirm button and fills the client area,
        /// so the grid docked behind it becomes visible.
        /// </summary>
        private void InitCloud(String pwd)
        {
            panel2.Visible = false;
        }

        /// <summary>
        /// Disposes the designer container, which owns timer1, before the base form releases its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It creates the timer, grid, two panels, password box and button, sets
        /// their positions and docking, and wires the Load, click, double-click and timer events.
        /// The password panel is added before the grid, so it sits in front of it until InitCloud
        /// hides it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDCloud));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SmartOrderGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_cloudGet = new System.Windows.Forms.Button();
            this.tb_pwd = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmartOrderGrid)).BeginInit();
            this.panel2.SuspendLayout();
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
            this.SmartOrderGrid.Location = new System.Drawing.Point(0, 0);
            this.SmartOrderGrid.Name = "SmartOrderGrid";
            this.SmartOrderGrid.Rows.Count = 6;
            this.SmartOrderGrid.Size = new System.Drawing.Size(830, 132);
            this.SmartOrderGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("SmartOrderGrid.Styles"));
            this.SmartOrderGrid.TabIndex = 9;
            this.SmartOrderGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SmartOrderGrid_MouseClick);
            this.SmartOrderGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SmartOrderGrid_MouseDoubleClick);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(830, 26);
            this.panel1.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btn_cloudGet);
            this.panel2.Controls.Add(this.tb_pwd);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(830, 132);
            this.panel2.TabIndex = 11;
            // 
            // btn_cloudGet
            // 
            this.btn_cloudGet.Location = new System.Drawing.Point(439, 37);
            this.btn_cloudGet.Name = "btn_cloudGet";
            this.btn_cloudGet.Size = new System.Drawing.Size(54, 23);
            this.btn_cloudGet.TabIndex = 1;
            this.btn_cloudGet.Text = "確認";
            this.btn_cloudGet.UseVisualStyleBackColor = true;
            this.btn_cloudGet.Click += new System.EventHandler(this.btn_cloudGet_Click);
            // 
            // tb_pwd
            // 
            this.tb_pwd.Location = new System.Drawing.Point(333, 37);
            this.tb_pwd.Name = "tb_pwd";
            this.tb_pwd.Size = new System.Drawing.Size(100, 22);
            this.tb_pwd.TabIndex = 0;
            // 
            // CDCloud
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(830, 132);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.SmartOrderGrid);
            this.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.MinimumSize = new System.Drawing.Size(48, 39);
            this.Name = "CDCloud";
            this.Text = "母單雲端";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CDWizardList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmartOrderGrid)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
