/*
 * Builds a window of position Greeks with one column for each commodity-and-month pair found in
 * the shared month table, twelve fixed rows of figures, and a row of settings boxes for each
 * column. Load creates the summary table and subscribes its quote symbols. It then builds the
 * settings boxes and the grid columns, in that order, because both later steps walk the allComs
 * list and the table that GenComTables fills. timer1_Tick, which the update button calls directly,
 * reads the futures prices and narrows the shared option quote view to each column's pair.
 * GetGreeks then writes per-strike values into the quote table and returns the totals for that
 * column. Clicking a data column opens or refocuses a BRIVATIX7410 window for that pair, and
 * closing the form unsubscribes the strikes still in the filtered view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using BRIVATIX.UIControls.CustomControls;

namespace BRIVATIX
{
    /// <summary>
    /// Per-window state is kept in instance fields. ds holds the summary table. allComs,
    /// allSettings and frmList are all keyed by the same commodity-plus-month strings that name the
    /// table's data columns, so one key reaches its column, its settings and its detail window.
    /// </summary>
    public class BRIVATIX7409 : TBrivatixForm
    {
        /// <summary>
        /// Reassigned for each commodity inside GenComTables; after the loop it still holds the
        /// view of the last commodity.
        /// </summary>
        private DataView DvMonth;
        /// <summary>
        /// View over the shared option quote table. It starts with a filter that matches no row,
        /// timer1_Tick rewrites its RowFilter for each column, and GetGreeks iterates whatever it
        /// shows at that moment. The Closed handler unsubscribes from the rows left by the last
        /// filter.
        /// </summary>
        private DataView DvOptionQuote;
        /// <summary>
        /// Replaced twice per strike in GetGreeks, once for the call side and once for the put
        /// side; only its first row is ever read.
        /// </summary>
        private DataView DvOIReport;
        /// <summary>
        /// Created at the end of Load. An entry stays in the dictionary after its window is
        /// disposed, and the next click on that column replaces it.
        /// </summary>
        private Dictionary<string, BRIVATIX7410> frmList;
        private DataSet ds;
        private System.ComponentModel.IContainer components;
        private C1.Win.C1FlexGrid.C1FlexGrid OptionQuoteGrid;
        private System.Windows.Forms.Panel Option_Panel;
        private System.Windows.Forms.Button but_Ex;
        private System.Windows.Forms.Timer timer1;
        private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private System.Windows.Forms.Button btn_update_grid;
        private System.Windows.Forms.Label lb_future_price;
        private System.Windows.Forms.Button btn_save_setting;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btnSetting;

        /// <summary>
        /// The order of these codes sets the order of the data columns. Each code is paired with
        /// every month the shared month table lists for it.
        /// </summary>
        string[] supportedCom = { "TX1", "TX2", "TX4", "TX5", "TXO", "TEO", "TFO", "TXU", "TXV", "TXX", "TXY", "TXZ" };
        /// <summary>
        /// Keys in the order their table columns were added. ShowSetting and ShowGrid walk this
        /// list in the same order, so the settings boxes and grid columns line up with the table
        /// columns.
        /// </summary>
        List<string> allComs = new List<string>();
        /// <summary>
        /// Filled only by ShowSetting. timer1_Tick skips any table column whose name has no entry
        /// here.
        /// </summary>
        Dictionary<string, GreekSetting> allSettings = new Dictionary<string, GreekSetting>();

        /// <summary>
        /// BRIVATIX7409建構函式;
        /// 設定右上角畫面是否有T字縮圖
        /// </summary>
        public BRIVATIX7409()
        {
            Is顯示右上小框 = false;

            InitializeComponent();
            // Subscribes the second-month futures during construction, before Load runs. The
            // return value is ignored here, so a failed subscription is not reported at this
            // point.
            Regist遠1Future();
        }

        /// <summary>
        /// 清除系統使用資源;
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the DataView is disposed in the Closed
            // handler.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// 欄位初始化設定與外觀設定;
        /// 加入FlexGrid事件
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BRIVATIX7409));
            this.OptionQuoteGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Option_Panel = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnSetting = new System.Windows.Forms.Button();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.btn_save_setting = new System.Windows.Forms.Button();
            this.btn_update_grid = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lb_future_price = new System.Windows.Forms.Label();
            this.but_Ex = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OptionQuoteGrid)).BeginInit();
            this.Option_Panel.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // OptionQuoteGrid
            // 
            this.OptionQuoteGrid.AllowEditing = false;
            this.OptionQuoteGrid.AutoResize = false;
            this.OptionQuoteGrid.BackColor = System.Drawing.SystemColors.Window;
            this.OptionQuoteGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.OptionQuoteGrid.ColumnInfo = "0,0,0,0,0,95,Columns:";
            this.OptionQuoteGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OptionQuoteGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OptionQuoteGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.OptionQuoteGrid.Location = new System.Drawing.Point(0, 268);
            this.OptionQuoteGrid.Name = "OptionQuoteGrid";
            this.OptionQuoteGrid.Rows.Count = 2;
            this.OptionQuoteGrid.ShowSort = false;
            this.OptionQuoteGrid.Size = new System.Drawing.Size(661, 154);
            this.OptionQuoteGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("OptionQuoteGrid.Styles"));
            this.OptionQuoteGrid.TabIndex = 7;
            this.OptionQuoteGrid.MouseUp += new MouseEventHandler(OptionQuoteGrid_MouseUp);
            // 
            // Option_Panel
            // 
            this.Option_Panel.BackColor = System.Drawing.SystemColors.Control;
            this.Option_Panel.Controls.Add(this.splitContainer1);
            this.Option_Panel.Controls.Add(this.but_Ex);
            this.Option_Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Option_Panel.Location = new System.Drawing.Point(0, 0);
            this.Option_Panel.Name = "Option_Panel";
            this.Option_Panel.Size = new System.Drawing.Size(661, 268);
            this.Option_Panel.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.btnSetting);
            this.splitContainer1.Panel1.Controls.Add(this.UcGroupAccount);
            this.splitContainer1.Panel1.Controls.Add(this.btn_save_setting);
            this.splitContainer1.Panel1.Controls.Add(this.btn_update_grid);
            this.splitContainer1.Panel2.Controls.Add(this.flowLayoutPanel1);
            this.splitContainer1.Panel2.Controls.Add(this.lb_future_price);
            this.splitContainer1.Panel2.Margin = new Padding(1);
            this.splitContainer1.Panel2.Padding = new Padding(1);
            this.splitContainer1.Size = new Size(629,268);
            this.splitContainer1.SplitterDistance = 28;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 31;
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = ImageLayout.Zoom;
            this.btnSetting.Dock = DockStyle.Right;
            this.btnSetting.FlatStyle = FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new Point(609,0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 28);
            this.btnSetting.TabIndex = 76;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new EventHandler(btnSetting_Click);
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.SystemColors.Control;
            this.UcGroupAccount.Location = new System.Drawing.Point(3, 3);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(305, 24);
            this.UcGroupAccount.TabIndex = 9;
            // 
            // btn_save_setting
            // 
            this.btn_save_setting.Location = new System.Drawing.Point(330, 3);
            this.btn_save_setting.Name = "btn_save_setting";
            this.btn_save_setting.Size = new System.Drawing.Size(71, 23);
            this.btn_save_setting.TabIndex = 25;
            this.btn_save_setting.Text = "儲存設定";
            this.btn_save_setting.UseVisualStyleBackColor = true;
            this.btn_save_setting.Click += new System.EventHandler(btn_save_setting_Click);
            // 
            // btn_update_grid
            // 
            this.btn_update_grid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btn_update_grid.Location = new System.Drawing.Point(533, 3);
            this.btn_update_grid.Name = "btn_update_grid";
            this.btn_update_grid.Size = new System.Drawing.Size(71, 23);
            this.btn_update_grid.TabIndex = 20;
            this.btn_update_grid.Text = "更新畫面";
            this.btn_update_grid.UseVisualStyleBackColor = true;
            this.btn_update_grid.Click += new System.EventHandler(btn_update_grid_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new Point(1,1);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(5);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(627, 202);
            this.flowLayoutPanel1.TabIndex = 30;
            // 
            // lb_future_price
            // 
            this.lb_future_price.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lb_future_price.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lb_future_price.Location = new System.Drawing.Point(1,203);
            this.lb_future_price.Margin = new System.Windows.Forms.Padding(5);
            this.lb_future_price.Name = "lb_future_price";
            this.lb_future_price.Size = new System.Drawing.Size(627, 35);
            this.lb_future_price.TabIndex = 21;
            this.lb_future_price.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // but_Ex
            // 
            this.but_Ex.Cursor = System.Windows.Forms.Cursors.Hand;
            this.but_Ex.Dock = System.Windows.Forms.DockStyle.Right;
            this.but_Ex.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.but_Ex.Image = ((System.Drawing.Image)(resources.GetObject("but_Ex.Image")));
            this.but_Ex.Location = new System.Drawing.Point(629, 0);
            this.but_Ex.Name = "but_Ex";
            this.but_Ex.Size = new System.Drawing.Size(32, 268);
            this.but_Ex.TabIndex = 6;
            this.but_Ex.Visible = false;
            this.but_Ex.Click += new System.EventHandler(but_Ex_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // BRIVATIX7409
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(661, 422);
            this.Controls.Add(this.OptionQuoteGrid);
            this.Controls.Add(this.Option_Panel);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(527, 390);
            this.Name = "BRIVATIX7409";
            this.Text = "BRIVATIX[7409]Greeks";
            this.Closed += new System.EventHandler(this.BRIVATIX7409_Closed);
            this.Load += new System.EventHandler(this.BRIVATIX7409_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OptionQuoteGrid)).EndInit();
            this.Option_Panel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Repaints a settings box when it loses focus, so its tip text is drawn again.
        /// </summary>
        private void ttb_LostFocus(object sender, EventArgs e)
        {
            ((TipTextBox)sender).Refresh();
        }

        /// <summary>
        /// Each step depends on the one before it. ShowSetting and ShowGrid both read allComs,
        /// which GenComTables fills, and ShowGrid also binds the table that GenComTables creates.
        /// </summary>
        private void BRIVATIX7409_Load(object sender, EventArgs e)
        {
            Logger.TraceLog("[7409]啟動");
            Logger.TraceLog("[7409]讀取視窗設定");
            LoadFormSetting();

            SettingInit(false);
            TitleBarButton_SettingChange();

            GenComTables();
            ShowSetting();

            ShowGrid();

            // Created after the grid exists. OptionQuoteGrid_MouseUp reads it on every left click.
            frmList = new Dictionary<string, BRIVATIX7410>();

            Logger.TraceLog("[7409]啟動完成");

        }
        /// <summary>
        /// 產生每個商品月份
        /// </summary>
        private void GenComTables()
        {
            Logger.TraceLog("[7409]建立Greeks Table");
            // A new DataSet is made on each call, so the grid must be bound again through ShowGrid
            // afterwards.
            ds = new DataSet();
            ds.Tables.Add("greeks");
            Logger.TraceLog("[7409]產生商品欄位");
            DataTable dt = ds.Tables[0];
            // The label column and the total column come first. ShowGrid's fixed column positions
            // 0 and 1 depend on this.
            dt.Columns.Add("ycolumn", typeof(string));
            dt.Columns.Add("total", typeof(double));
            List<YesClntSym> symbols = new List<YesClntSym>();

            foreach (var com in supportedCom)
            {
                try
                {
                    // Rows are sorted by Month, so each commodity's columns appear in ascending
                    // month order.
                    DvMonth = new DataView(Global.DtMonthDistinct, "Com = '" + com + "'", "Month", DataViewRowState.CurrentRows);
                    foreach (var item in DvMonth)
                    {
                        string month = ((DataRowView)item)["Month"].ToString();
                        // A pair listed twice in the month table still gets only one column and
                        // one set of symbols.
                        if (!allComs.Contains(com + month))
                        {
                            allComs.Add(com + month);

                            dt.Columns.Add(com + month, typeof(double));
                            // The caption keeps the bare commodity code. timer1_Tick recovers the
                            // month by removing the caption from the column name, so TXO202405
                            // with caption TXO gives 202405.
                            dt.Columns[com + month].Caption = com;

                            // Every commodity row that matches the code and month adds its commodx
                            // value as a symbol, so one pair can add several symbols.
                            DataRow[] rows = Global.DsCommodity.Tables[0].Select("[commodity] = '" + com + "' AND [month] = '" + month + "'");
                            if (rows.Length > 0)
                            {
                                for (int i = 0; i < rows.Length; i++)
                                {
                                    symbols.Add(new YesClntSym(1, rows[i]["commodx"].ToString()));
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure is logged and the loop moves to the next code. Columns and symbols
                    // added before the failure stay in place.
                    Logger.TraceLog("[7409]GenComTables Error." + e.Message + "(" + e.StackTrace + ")");
                }
            }

            // All collected symbols are subscribed in one call after the loop.
            Global.clsPushServer.RegSymL1(10, symbols.ToArray());

            // Twelve rows in a fixed order, which timer1_Tick fills by index 0 to 11. The order is
            // the four Greeks, two profit rows, the synthetic futures price, the minimum
            // call-plus-put sum, then put-buy, put-sell, call-buy and call-sell lot counts.
            // Reordering these rows changes what every index in timer1_Tick writes to.
            dt.Rows.Add(dt.NewRow());
            dt.Rows[0][0] = "Delta";
            dt.Rows.Add(dt.NewRow());
            dt.Rows[1][0] = "Gamma";
            dt.Rows.Add(dt.NewRow());
            dt.Rows[2][0] = "Theta";
            dt.Rows.Add(dt.NewRow());
            dt.Rows[3][0] = "Vega";
            dt.Rows.Add(dt.NewRow());
            dt.Rows[4][0] = "損益";
            dt.Rows.Add(dt.NewRow());
            dt.Rows[5][0] = "損益(理論)";
            dt.Rows.Add(dt.NewRow());
            dt.Rows[6][0] = "合成期貨價格";
            dt.Rows.Add(dt.NewRow());
            dt.Rows[7][0] = "最小價格加總";
            dt.Rows.Add(dt.NewRow());
            dt.Rows[8][0] = "PUT買";
            dt.Rows.Add(dt.NewRow());
            dt.Rows[9][0] = "PUT賣";
            dt.Rows.Add(dt.NewRow());
            dt.Rows[10][0] = "CALL買";
            dt.Rows.Add(dt.NewRow());
            dt.Rows[11][0] = "CALL賣";

            Logger.TraceLog("[7409]產生商品欄位結束");
        }

        private void ShowSetting()
        {
            Logger.TraceLog("[7409]產生設定欄位");
            // One group box is added for each key, in allComs order.
            flowLayoutPanel1.Controls.Clear();
            foreach (var com in allComs)
            {
                try
                {
                    // Stored values are read under keys built from the column key plus a fixed
                    // suffix, the same keys btn_save_setting_Click writes. Missing values fall
                    // back to a shift of 0, 252 work days and filters of 0.
                    GreekSetting setting = new GreekSetting();
                    setting.shiftDueDay = GetSettingItem<int>(com + "到期日校正", 0);
                    setting.workDay = GetSettingItem<int>(com + "工作天數", 252);
                    setting.c_filter = GetSettingItem<double>(com + "C成交價過濾", 0);
                    setting.p_filter = GetSettingItem<double>(com + "P成交價過濾", 0);
                    setting.fullname = com;
                    // Dictionary.Add throws if the key already exists. The catch below then logs
                    // the error and builds no group box for that key.
                    allSettings.Add(com, setting);

                    // The box title is the key. The save and update handlers read the title back
                    // to find the setting.
                    GroupBox gb = new GroupBox();
                    gb.Text = com;
                    gb.Size = new Size(92, 131);

                    // The four boxes are added in this fixed order. btn_save_setting_Click and
                    // btn_update_grid_Click read them by position as Controls[0] to Controls[3],
                    // so adding another control to the group box first would shift every read.
                    TipTextBox tb0 = new TipTextBox();
                    tb0.Name = com + "shiftDueDay";
                    tb0.TipText = "到期日";
                    tb0.Location = new Point(9, 21);
                    tb0.Size = new Size(73, 22);
                    tb0.Text = setting.shiftDueDay.ToString();
                    tb0.LostFocus += new EventHandler(ttb_LostFocus);
                    gb.Controls.Add(tb0);

                    TipTextBox tb1 = new TipTextBox();
                    tb1.Name = com + "workDay";
                    tb1.TipText = "工作天數";
                    tb1.Location = new Point(9, 48);
                    tb1.Size = new Size(73, 22);
                    tb1.Text = setting.workDay.ToString();
                    tb1.LostFocus += new EventHandler(ttb_LostFocus);
                    gb.Controls.Add(tb1);

                    TipTextBox tb2 = new TipTextBox();
                    tb2.Name = com + "c_filter";
                    tb2.TipText = "C過濾";
                    tb2.Location = new Point(9, 75);
                    tb2.Size = new Size(73, 22);
                    tb2.Text = setting.c_filter.ToString();
                    tb2.LostFocus += new EventHandler(ttb_LostFocus);
                    gb.Controls.Add(tb2);

                    TipTextBox tb3 = new TipTextBox();
                    tb3.Name = com + "p_filter";
                    tb3.TipText = "P過濾";
                    tb3.Location = new Point(9, 102);
                    tb3.Size = new Size(73, 22);
                    tb3.Text = setting.p_filter.ToString();
                    tb3.LostFocus += new EventHandler(ttb_LostFocus);
                    gb.Controls.Add(tb3);

                    // Boxes flow left to right inside the scrolling panel above the futures price
                    // label.
                    flowLayoutPanel1.Controls.Add(gb);
                }
                catch (Exception e)
                {
                    Logger.TraceLog("[7409]ShowSetting Error." + e.Message + "(" + e.StackTrace + ")");
                }
            }
            Logger.TraceLog("[7409]產生設定欄位結束");
        }

        /// <summary>
        /// 建立報價Grid
        /// </summary>
        private void ShowGrid()
        {
            Logger.TraceLog("[7409]建立Grid");
            // These columns are added to the shared quote table only when absent, so opening this
            // form again does not throw on a duplicate column. GetGreeks writes into them for
            // every strike it visits.
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_CusGamma")) Global.DsOptionQuote.Tables[0].Columns.Add("C_CusGamma", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_CusGamma")) Global.DsOptionQuote.Tables[0].Columns.Add("P_CusGamma", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_CusDelta")) Global.DsOptionQuote.Tables[0].Columns.Add("C_CusDelta", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_CusDelta")) Global.DsOptionQuote.Tables[0].Columns.Add("P_CusDelta", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_CusTheta")) Global.DsOptionQuote.Tables[0].Columns.Add("C_CusTheta", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_CusTheta")) Global.DsOptionQuote.Tables[0].Columns.Add("P_CusTheta", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_CusVega")) Global.DsOptionQuote.Tables[0].Columns.Add("C_CusVega", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_CusVega")) Global.DsOptionQuote.Tables[0].Columns.Add("P_CusVega", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_CusIMV")) Global.DsOptionQuote.Tables[0].Columns.Add("C_CusIMV", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_CusIMV")) Global.DsOptionQuote.Tables[0].Columns.Add("P_CusIMV", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_TPrice")) Global.DsOptionQuote.Tables[0].Columns.Add("C_TPrice", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_TPrice")) Global.DsOptionQuote.Tables[0].Columns.Add("P_TPrice", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_OILots")) Global.DsOptionQuote.Tables[0].Columns.Add("C_OILots", typeof(Int32));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_OILots")) Global.DsOptionQuote.Tables[0].Columns.Add("P_OILots", typeof(Int32));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_TCusGamma")) Global.DsOptionQuote.Tables[0].Columns.Add("C_TCusGamma", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_TCusGamma")) Global.DsOptionQuote.Tables[0].Columns.Add("P_TCusGamma", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_TCusDelta")) Global.DsOptionQuote.Tables[0].Columns.Add("C_TCusDelta", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_TCusDelta")) Global.DsOptionQuote.Tables[0].Columns.Add("P_TCusDelta", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_TCusTheta")) Global.DsOptionQuote.Tables[0].Columns.Add("C_TCusTheta", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_TCusTheta")) Global.DsOptionQuote.Tables[0].Columns.Add("P_TCusTheta", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_TCusVega")) Global.DsOptionQuote.Tables[0].Columns.Add("C_TCusVega", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_TCusVega")) Global.DsOptionQuote.Tables[0].Columns.Add("P_TCusVega", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_OIBS")) Global.DsOptionQuote.Tables[0].Columns.Add("C_OIBS", typeof(string));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_OIBS")) Global.DsOptionQuote.Tables[0].Columns.Add("P_OIBS", typeof(string));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_ShiftLots")) Global.DsOptionQuote.Tables[0].Columns.Add("C_ShiftLots", typeof(Int32));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_ShiftLots")) Global.DsOptionQuote.Tables[0].Columns.Add("P_ShiftLots", typeof(Int32));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("SyntheticBuying")) Global.DsOptionQuote.Tables[0].Columns.Add("SyntheticBuying", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("ArbitrageSpread")) Global.DsOptionQuote.Tables[0].Columns.Add("ArbitrageSpread", typeof(double));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("CPPrice")) Global.DsOptionQuote.Tables[0].Columns.Add("CPPrice", typeof(double));
            // The filter "1=2" matches no row, so the view stays empty until timer1_Tick sets a
            // real filter. The ascending strike sort is what GetGreeks' neighbour-to-neighbour
            // synthetic price search relies on.
            DvOptionQuote = new DataView(Global.DsOptionQuote.Tables[0],
                                         "1=2",
                                         "[StrikePrice] ASC",
                                         DataViewRowState.CurrentRows);

            // 上下兩個narrow橫格的style, 由色彩區隔, 隔一固定欄
            this.OptionQuoteGrid.Styles.Add("TopPrc");
            // BtmPrc is the style OptionQuoteGrid_OwnerDrawCell switches to for negative totals.
            this.OptionQuoteGrid.Styles.Add("BtmPrc");
            // Bold style on a light green background for the label column.
            C1.Win.C1FlexGrid.CellStyle cs = this.OptionQuoteGrid.Styles.Add("stk");
            cs.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            cs.ForeColor = Color.Black;
            cs.BackColor = Color.FromArgb(210, 255, 210);

            //固定表格欄位初始化;
            //此範例index的設定很脆弱，換欄位時需要重新調整
            int Col_Index = -1;


            // Col 0 ycolumn
            this.OptionQuoteGrid.SetDataBinding(ds.Tables[0], "");

            // 奇數偶數格不同色
            OptionQuoteGrid.Styles["Alternate"].BackColor = Color.FromArgb(255, 255, 204);

            //固定表格欄位初始化;
            //此範例index的設定很脆弱，換欄位時需要重新調整
            OptionQuoteGrid.Cols.Add();
            // Col_Index starts at -1, so this first increment makes it 0. Each block below adds
            // one column and increments once, giving indexes that follow the table: ycolumn at 0,
            // total at 1, then the allComs keys in order.
            Col_Index++;
            OptionQuoteGrid.Cols[Col_Index].Caption = " ";
            OptionQuoteGrid.Cols[Col_Index].Name = "ycolumn";
            OptionQuoteGrid.Cols[Col_Index].DataType = typeof(string);
            OptionQuoteGrid.Cols[Col_Index].Width = 90;
            OptionQuoteGrid.Cols[Col_Index].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[Col_Index].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[Col_Index].Style = OptionQuoteGrid.Styles["stk"];


            OptionQuoteGrid.Cols.Add();
            Col_Index++;
            OptionQuoteGrid.Cols[Col_Index].Caption = "總計";
            OptionQuoteGrid.Cols[Col_Index].Name = "total";
            OptionQuoteGrid.Cols[Col_Index].DataType = typeof(double);
            OptionQuoteGrid.Cols[Col_Index].Format = "#,###,###,##0";
            OptionQuoteGrid.Cols[Col_Index].Width = 85;
            OptionQuoteGrid.Cols[Col_Index].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[Col_Index].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[Col_Index].StyleFixed.BackColor = Color.Aqua;
            OptionQuoteGrid.Cols[Col_Index].Style = OptionQuoteGrid.Styles["TopPrc"];

            // One column per key, in the same order GenComTables created them. The caption is set
            // to the full key, which OptionQuoteGrid_MouseUp reads back to find the setting.
            foreach (var com in allComs)
            {
                try
                {
                    OptionQuoteGrid.Cols.Add();
                    Col_Index++;
                    OptionQuoteGrid.Cols[Col_Index].Caption = com;
                    OptionQuoteGrid.Cols[Col_Index].Name = com;
                    OptionQuoteGrid.Cols[Col_Index].DataType = typeof(double);
                    OptionQuoteGrid.Cols[Col_Index].Format = "#,###,###,##0";
                    OptionQuoteGrid.Cols[Col_Index].Width = 85;
                    OptionQuoteGrid.Cols[Col_Index].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[Col_Index].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                    OptionQuoteGrid.Cols[Col_Index].StyleFixed.BackColor = Color.Pink;
                }
                catch (Exception e)
                {
                    Logger.TraceLog("[7409]ShowGrid Error." + e.Message + "(" + e.StackTrace + ")");
                }
            }
            // Cuts the column count to the number configured here. Two fixed columns plus five
            // keys gives a count of 7.
            OptionQuoteGrid.Cols.Count = ++Col_Index;

            // 讀取設定檔或使用預設格式
            TChangeStyleForm theForm = new TChangeStyleForm(OptionQuoteGrid, true);
            // Applies any stored column layout on top of the defaults set above.
            theForm.ModifyField();

            // 由 Owner Draw 來改變負號及負值顏色
            OptionQuoteGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            // Owner drawing is needed for the "--" placeholders and the bracketed negative values.
            OptionQuoteGrid.OwnerDrawCell += this.OptionQuoteGrid_OwnerDrawCell;


            Logger.TraceLog("[7409]建立Grid結束");
        }

        /// <summary>
        /// Returns the remaining time as (days from Formula.CalLeftDay + shift) / work. With 20
        /// days left, a shift of 1 and 252 work days, the result is 21/252 ≈ 0.0833. It returns 0
        /// when no end date is found or work is 0, and timer1_Tick hides any column whose time is
        /// 0.
        /// </summary>
        private double CalDueDay(string com, string month, int shift, int work)
        {
            string enddate = null;
            double time = 0;

            enddate = Formula.getEndDate(com, month);
            if (enddate != null)
            {
                time = (Formula.CalLeftDay(com, month, enddate));
                if (work == 0)
                {
                    time = 0;
                }
                else
                {
                    time = ((double)(time + shift) / (double)work);
                }
            }
            return time;
        }

        /// <summary>
        /// Each row gives two symbols, the call at an even index and the put at the odd index after
        /// it. The rows are those matching the last RowFilter set by timer1_Tick. If it never ran,
        /// the filter still matches nothing and no unsubscribe call is made.
        /// </summary>
        private void BRIVATIX7409_Closed(object sender, EventArgs e)
        {
            //切換畫面時不再訂閱報價;
            if (DvOptionQuote.Count > 0)
            {
                YesClntSym[] sym = new YesClntSym[DvOptionQuote.Count * 2];
                for (int ii = 0; ii < DvOptionQuote.Count; ii++)
                {
                    sym[ii * 2] = new YesClntSym(1, lib.MonthEncode(DvOptionQuote[ii]["Commodity"].ToString(), DvOptionQuote[ii]["Month"].ToString(), DvOptionQuote[ii]["StrikePrice"].ToString(), 'C'));
                    sym[ii * 2 + 1] = new YesClntSym(1, lib.MonthEncode(DvOptionQuote[ii]["Commodity"].ToString(), DvOptionQuote[ii]["Month"].ToString(), DvOptionQuote[ii]["StrikePrice"].ToString(), 'P'));
                }

                Global.clsPushServer.UnRegSymL1(10, sym);
            }

            //回收物件;
            DvOptionQuote.Dispose();
            // The view is disposed after the unsubscribe, because the symbols are built from its
            // rows.
            Logger.TraceLog("[7409]關閉");
        }
        private void OptionQuoteGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            try
            {
                // Header rows keep their default drawing.
                if (e.Row < ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed) return;
                string colname = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Cols[e.Col].Name;

                // Empty cells are drawn with their default text.
                if (((C1.Win.C1FlexGrid.C1FlexGrid)sender)[e.Row, e.Col] == System.DBNull.Value) return;



                if (colname != "ycolumn")
                {
                    if (colname == "total")
                    {
                        // Row 7 of the total column always shows "--", whatever value it holds.
                        if (e.Row == 7)
                        {
                            e.Text = "--";
                        }
                        else if (System.Convert.ToDouble(((C1.Win.C1FlexGrid.C1FlexGrid)sender)[e.Row, e.Col]) == 0)
                        {
                            // A zero total shows "--" in a colour chosen to contrast with the cell
                            // background.
                            e.Text = "--";
                            e.Style.ForeColor = lib.ContrastColor(e.Style.BackColor);
                        }
                        else
                        {
                            double i = System.Convert.ToDouble(((C1.Win.C1FlexGrid.C1FlexGrid)sender)[e.Row, e.Col]);
                            // A negative total switches to the BtmPrc style and is wrapped in
                            // brackets.
                            if (i < 0) e.Style = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Styles["BtmPrc"];
                            if (i < 0) e.Text = "(" + e.Text + ")";
                            e.Style.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                        }
                    }
                    else if (System.Convert.ToDouble(((C1.Win.C1FlexGrid.C1FlexGrid)sender)[e.Row, e.Col]) < 0)
                    {
                        // In the per-column data cells, only negative values change: they are
                        // bracketed without a style change, and zero is drawn as formatted.
                        e.Text = "(" + e.Text + ")";
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception the cell is drawn with whatever text and style were set before
                // the failure.
                Logger.TraceLog("7409 OptionQuoteGrid_OwnerDrawCell Error." + ex.Message + "(" + ex.StackTrace + ")");
            }
        }

        /// <summary>
        /// Exports the grid to CSV, the same action as TitleBarButton_Button1. This button is
        /// created hidden.
        /// </summary>
        private void but_Ex_Click(object sender, EventArgs e)
        {
            SaveGridToCsvFile(OptionQuoteGrid, "選擇權報價表");
        }

        /// <summary>
        /// Stores the new column order after the user drags a column.
        /// </summary>
        public override void FlexGrid_AfterDragColumn(object sender, C1.Win.C1FlexGrid.DragRowColEventArgs e)
        {
            TChangeStyleForm theForm = new TChangeStyleForm((C1.Win.C1FlexGrid.C1FlexGrid)sender, true);
            theForm.UpdateTableByGrid();
            theForm.SaveColumnSetting();
        }

        /// <summary>
        /// Writes the box values to stored settings only. allSettings is not changed here, so the
        /// values reach the calculation through the update button or when the form next loads. An
        /// empty box leaves its stored value as it was.
        /// </summary>
        private void btn_save_setting_Click(object sender, EventArgs e)
        {
            Logger.TraceLog("7409 儲存設定");
            foreach (var ctl in flowLayoutPanel1.Controls)
            {
                // Assumes every control in the panel is a group box built by ShowSetting.
                GroupBox gb = ctl as GroupBox;
                TipTextBox tb0 = gb.Controls[0] as TipTextBox;
                TipTextBox tb1 = gb.Controls[1] as TipTextBox;
                TipTextBox tb2 = gb.Controls[2] as TipTextBox;
                TipTextBox tb3 = gb.Controls[3] as TipTextBox;
                var com = gb.Text;

                int intvalue;
                double doublevalue;
                // Validation stops at the first bad value: it shows a message, focuses the box and
                // returns. Group boxes handled earlier in the loop have already been saved by
                // then.
                if (!string.IsNullOrEmpty(tb0.Text))
                {
                    if (!int.TryParse(tb0.Text, out intvalue))
                    {
                        MessageBox.Show(com + "到期日校正應為一數值");
                        tb0.Focus();
                        return;
                    }
                    // The text is stored as typed, not the parsed number.
                    SetSettingItem("Int", com + "到期日校正", tb0.Text, "false");
                }

                if (!string.IsNullOrEmpty(tb1.Text))
                {
                    if (!int.TryParse(tb1.Text, out intvalue))
                    {
                        MessageBox.Show(com + "工作天數應為一正整數");
                        tb1.Focus();
                        return;
                    }
                    SetSettingItem("Int", com + "工作天數", tb1.Text, "false");
                }

                if (!string.IsNullOrEmpty(tb2.Text))
                {
                    if (!double.TryParse(tb2.Text, out doublevalue))
                    {
                        MessageBox.Show(com + "C成交價過濾為一正數");
                        tb2.Focus();
                        return;
                    }
                    SetSettingItem("Double", com + "C成交價過濾", tb2.Text, "false");
                }

                if (!string.IsNullOrEmpty(tb3.Text))
                {
                    if (!double.TryParse(tb3.Text, out doublevalue))
                    {
                        MessageBox.Show(com + "P成交價過濾為一正數");
                        tb3.Focus();
                        return;
                    }
                    SetSettingItem("Double", com + "P成交價過濾", tb3.Text, "false");
                }
            }
            Logger.TraceLog("7409 儲存設定結束");
        }

        //點選商品月份欄位，開啟明細畫面
        private void OptionQuoteGrid_MouseUp(object sender, MouseEventArgs e)
        {
            // Only left-button releases open a detail window.
            if (e.Button == MouseButtons.Left)
            {
                C1.Win.C1FlexGrid.HitTestInfo hti = OptionQuoteGrid.HitTest(e.X, e.Y);
                // Clicks on header rows are ignored, and so are clicks while the current row is a
                // header row.
                if (hti.Row < OptionQuoteGrid.Rows.Fixed) return;
                if (OptionQuoteGrid.Row < OptionQuoteGrid.Rows.Fixed) return;
                // Column 0 is the label column and is excluded.
                if (hti.Column <= 0 || hti.Column > OptionQuoteGrid.Cols.Count) return;

                // The caption equals the key for data columns. The total column's caption has no
                // entry in allSettings, so a click there does nothing.
                string fullname = OptionQuoteGrid.Cols[hti.Column].Caption;
                if (!allSettings.ContainsKey(fullname)) return;
                GreekSetting setting = allSettings[fullname];
                if (fullname.Length < 3) return;
                // The first three characters are the commodity code and the next six are the
                // month, so TXO202405 gives TXO and 202405. Every code in supportedCom is three
                // characters long.
                string com = fullname.Substring(0, 3);
                string month = fullname.Substring(3, 6);

                // A window that is still open is only focused. A disposed one is replaced in the
                // same dictionary slot with a new window.
                if (frmList.ContainsKey(fullname))
                {
                    if (!frmList[fullname].IsDisposed)
                    {
                        frmList[fullname].Focus();
                        return;
                    }
                    // The window receives the selected account, the pair, and the setting values
                    // as they stand at this click.
                    frmList[fullname] = new BRIVATIX7410(UcGroupAccount.combo_Actno.SelectedValue.ToString(), com, month, setting.shiftDueDay, setting.workDay, setting.c_filter, setting.p_filter);
                    frmList[fullname].Show();
                    frmList[fullname].TopLevel = true;
                    frmList[fullname].Owner = this;
                    return;
                }

                BRIVATIX7410 frm = new BRIVATIX7410(UcGroupAccount.combo_Actno.SelectedValue.ToString(), com, month, setting.shiftDueDay, setting.workDay, setting.c_filter, setting.p_filter);
                frmList.Add(fullname, frm);
                frm.Show();
                frm.TopLevel = true;
                frm.Owner = this;
            }
        }

        /// <summary>
        /// Resets the title-bar button settings to their defaults.
        /// </summary>
        public override void TitleBarButton_Default()
        {
            SettingInit(true);
        }

        //更新畫面(button)
        private void btn_update_grid_Click(object sender, EventArgs e)
        {
            // Parses the boxes into the setting read from allSettings for each title, then
            // recomputes this grid and every open detail window. Nothing is written to stored
            // settings here; btn_save_setting_Click does that.
            Logger.TraceLog("[7409]按更新畫面");

            foreach (var ctl in flowLayoutPanel1.Controls)
            {
                GroupBox gb = ctl as GroupBox;
                TipTextBox tb0 = gb.Controls[0] as TipTextBox;
                TipTextBox tb1 = gb.Controls[1] as TipTextBox;
                TipTextBox tb2 = gb.Controls[2] as TipTextBox;
                TipTextBox tb3 = gb.Controls[3] as TipTextBox;
                var com = gb.Text;

                // A group box whose title has no setting is skipped without validation.
                if (allSettings.ContainsKey(com))
                {
                    var setting = allSettings[com];

                    int intvalue;
                    double doublevalue;
                    if (!string.IsNullOrEmpty(tb0.Text))
                    {
                        if (!int.TryParse(tb0.Text, out intvalue))
                        {
                            MessageBox.Show(com + "到期日校正應為一數值");
                            tb0.Focus();
                            return;
                        }
                        // Each field is assigned only after it parses. An empty box leaves the
                        // current value, and a bad one stops the whole pass with a message.
                        setting.shiftDueDay = intvalue;
                    }

                    if (!string.IsNullOrEmpty(tb1.Text))
                    {
                        if (!int.TryParse(tb1.Text, out intvalue))
                        {
                            MessageBox.Show(com + "工作天數應為一正整數");
                            tb1.Focus();
                            return;
                        }
                        setting.workDay = intvalue;
                    }

                    if (!string.IsNullOrEmpty(tb2.Text))
                    {
                        if (!double.TryParse(tb2.Text, out doublevalue))
                        {
                            MessageBox.Show(com + "C成交價過濾為一正數");
                            tb2.Focus();
                            return;
                        }
                        setting.c_filter = doublevalue;
                    }

                    if (!string.IsNullOrEmpty(tb3.Text))
                    {
                        if (!double.TryParse(tb3.Text, out doublevalue))
                        {
                            MessageBox.Show(com + "P成交價過濾為一正數");
                            tb3.Focus();
                            return;
                        }
                        setting.p_filter = doublevalue;
                    }
                }
            }

            // The button is disabled while the recompute runs on the UI thread, and enabled again
            // once every window has been refreshed.
            btn_update_grid.Enabled = false;
            timer1_Tick(null, null);
            // Each open detail window is focused and recomputed by calling its timer1_Tick
            // directly. Disposed entries are skipped.
            foreach (var frm in frmList)
            {
                if (!frm.Value.IsDisposed)
                {
                    frm.Value.Focus();
                    frm.Value.timer1_Tick(null, null);
                }
            }
            btn_update_grid.Enabled = true;
        }

        //計時器事件(本地端)(主要程式區)
        private void timer1_Tick(object sender, EventArgs e)
        {
            Logger.TraceLog("[7409]執行timer1_Tick");
            // The front and second months are worked out again on each run, so the futures symbols
            // follow the current months rather than those at form creation.
            Initial.clsInitial myInit = new Initial.clsInitial();
            Global.Fut1stYearMonth = myInit.Get1stYearMonth();
            Global.Fut2ndYearMonth = myInit.Get2ndYearMonth();

            Global.FITX1stSymbol = lib.MonthEncode("FITX", Global.Fut1stYearMonth, "0", 'F');
            Global.FITE1stSymbol = lib.MonthEncode("FITE", Global.Fut1stYearMonth, "0", 'F');
            Global.FITF1stSymbol = lib.MonthEncode("FITF", Global.Fut1stYearMonth, "0", 'F');
            Global.FITX2ndSymbol = lib.MonthEncode("FITX", Global.Fut2ndYearMonth, "0", 'F');
            Global.FITE2ndSymbol = lib.MonthEncode("FITE", Global.Fut2ndYearMonth, "0", 'F');
            Global.FITF2ndSymbol = lib.MonthEncode("FITF", Global.Fut2ndYearMonth, "0", 'F');


            // 取得近月期貨價, 期貨位置理論上訂閱回來就是不為0
            string FITX1stSymbol = Global.FITX1stSymbol;
            string FITE1stSymbol = Global.FITE1stSymbol;
            string FITF1stSymbol = Global.FITF1stSymbol;
            string FITX2ndSymbol = Global.FITX2ndSymbol;
            string FITE2ndSymbol = Global.FITE2ndSymbol;
            string FITF2ndSymbol = Global.FITF2ndSymbol;
            // Each futures symbol is looked up by key in the shared price table. A missing row, or
            // a zero price, leaves the value at 0, and the step below logs it.
            DataRow row0 = Global.Ds.Tables[0].Rows.Find(FITX1stSymbol);
            DataRow row1 = Global.Ds.Tables[0].Rows.Find(FITE1stSymbol);
            DataRow row2 = Global.Ds.Tables[0].Rows.Find(FITF1stSymbol);
            DataRow row3 = Global.Ds.Tables[0].Rows.Find(FITX2ndSymbol);
            DataRow row4 = Global.Ds.Tables[0].Rows.Find(FITE2ndSymbol);
            DataRow row5 = Global.Ds.Tables[0].Rows.Find(FITF2ndSymbol);

            double s_tx1 = 0;
            if (row0 != null) s_tx1 = Convert.ToDouble(row0["price"]);
            if (s_tx1 == 0) Logger.TraceLog("[7409]無法取得期貨位置 (TX近月)");
            double s_tx2 = 0;
            if (row3 != null) s_tx2 = Convert.ToDouble(row3["price"]);
            if (s_tx2 == 0) Logger.TraceLog("[7409]無法取得期貨位置 (TX遠1)");
            double s_te1 = 0;
            if (row1 != null) s_te1 = Convert.ToDouble(row1["price"]);
            if (s_te1 == 0) Logger.TraceLog("[7409]無法取得期貨位置 (TE近月)");
            double s_te2 = 0;
            if (row4 != null) s_te2 = Convert.ToDouble(row4["price"]);
            if (s_te2 == 0) Logger.TraceLog("[7409]無法取得期貨位置 (TE遠1)");
            double s_tf1 = 0;
            if (row2 != null) s_tf1 = Convert.ToDouble(row2["price"]);
            if (s_tf1 == 0) Logger.TraceLog("[7409]無法取得期貨位置 (TF近月)");
            double s_tf2 = 0;
            if (row5 != null) s_tf2 = Convert.ToDouble(row5["price"]);
            if (s_tf2 == 0) Logger.TraceLog("[7409]無法取得期貨位置 (TF遠1)");
            // The label always shows all six futures prices, even when no account is selected.
            lb_future_price.Text = string.Format("期貨位置: TX({0}) → {1}, TE({2}) → {3}, TF({4}) → {5}\n　　　　  TX({6}) → {7}, TE({8}) → {9}, TF({10}) → {11}",
                             Global.Fut1stYearMonth, s_tx1.ToString(), Global.Fut1stYearMonth, s_te1.ToString(), Global.Fut1stYearMonth, s_tf1.ToString(),
                             Global.Fut2ndYearMonth, s_tx2.ToString(), Global.Fut2ndYearMonth, s_te2.ToString(), Global.Fut2ndYearMonth, s_tf2.ToString());
            Logger.TraceLog("[7409]" + lb_future_price.Text);

            // With no account selected, only the label is updated and the summary table keeps its
            // previous values.
            if (UcGroupAccount.combo_Actno.SelectedValue == null) return;
            string act = UcGroupAccount.combo_Actno.SelectedValue.ToString();

            // Collects the columns that end up hidden. Each skip path below adds its column here
            // before continuing.
            List<DataColumn> colshow = new List<DataColumn>();
            // Builds the total column's expression as a sum of column names. Columns that are
            // hidden are left out.
            string totexpress = string.Empty;
            /* 
            * 計算 T-Account 每個欄位的資料
            */
            foreach (DataColumn dc in ds.Tables[0].Columns)
            {
                if (dc.ColumnName == "ycolumn") continue;
                if (dc.ColumnName == "total") continue;

                if (!allSettings.ContainsKey(dc.ColumnName)) continue;
                GreekSetting settings = allSettings[dc.ColumnName];

                string com = dc.Caption;
                // Removes the bare commodity code from the column name to leave the month.
                string month = dc.ColumnName.Replace(dc.Caption, "");
                double iv = 0;
                double time = CalDueDay(com, month, settings.shiftDueDay, settings.workDay);
                // A column with no remaining time is hidden, and its cells keep the values from
                // the last run.
                if (time == 0)
                {
                    colshow.Add(dc);
                    Logger.TraceLog("[7409]到期日為0，略過" + dc.ColumnName);
                    continue;
                }

                double s = 0;
                double s_te = 0;
                double s_tf = 0;
                // For these codes the month one later is matched instead. A column month of 202404
                // becomes 202405; if the front month is 202405 the first TX price is used, else if
                // the second month is 202405 the second TX price is used. Any other month leaves s
                // at 0, and the column is hidden below. The TE and TF prices stay 0 for these
                // codes.
                if (com == "TX4" || com == "TX5" || com == "TXX" || com == "TXY" || com == "TXZ")
                {
                    DateTime dt = new DateTime(int.Parse(month.Substring(0, 4)), int.Parse(month.Substring(4)), 1);
                    DateTime dt2 = dt.AddMonths(1);
                    if (dt2.ToString("yyyyMM") == Global.Fut1stYearMonth) s = s_tx1;
                    else
                    {
                        dt2 = dt.AddMonths(1);
                        if (dt2.ToString("yyyyMM") == Global.Fut2ndYearMonth) s = s_tx2;
                    }
                    Logger.TraceLog(string.Format("[7409]{0} sTX={1} sTX1st={2} sTX2nd={3}", dc.ColumnName, s, s_tx1, s_tx2));
                }
                else
                {
                    // For all other codes the column month must equal the front or second month
                    // exactly. A later month leaves all three prices at 0.
                    DateTime dt = new DateTime(int.Parse(month.Substring(0, 4)), int.Parse(month.Substring(4)), 1);
                    if (dt.ToString("yyyyMM") == Global.Fut1stYearMonth)
                    {
                        s = s_tx1;
                        s_te = s_te1;
                        s_tf = s_tf1;
                    }
                    else if (dt.ToString("yyyyMM") == Global.Fut2ndYearMonth)
                    {
                        s = s_tx2;
                        s_te = s_te2;
                        s_tf = s_tf2;
                    }
                    Logger.TraceLog(string.Format("[7409]{0} sTX={1} sTX1st={2} sTX2nd={3} sTE={4} sTE1st={5} sTE2nd={6} sTF={7} sTF1st={8} sTF2nd={9}", dc.ColumnName,
                                  s, s_tx1, s_tx2, s_te, s_te1, s_te2, s_tf, s_tf1, s_tf2));
                }

                // The column's ordinal in the summary table, used to write its twelve cells.
                int seq = dc.Ordinal;
                // Only TEO, TFO and TXO get a futures code. An empty string makes GetGreeks skip
                // the futures delta.
                string fcom = (com == "TEO") ? "FITE" : (com == "TFO") ? "FITF" : ((com == "TXO") ? "FITX" : "");
                // TEO uses the TE price, TFO uses the TF price, and every other code uses the TX
                // price.
                double s_use = (com == "TEO") ? s_te : ((com == "TFO") ? s_tf : s);
                double c_filter = settings.c_filter;
                double p_filter = settings.p_filter;

                // Without a futures price the column is hidden and its cells are not rewritten.
                if (s_use == 0)
                {
                    colshow.Add(dc);
                    Logger.TraceLog(string.Format("[7409] 期貨位置為0，略過 ({0})", dc.ColumnName));
                    continue;
                }

                // Commits pending edits in the whole quote dataset, including GetGreeks' writes
                // for the previous column, before the view filter changes.
                Global.DsOptionQuote.AcceptChanges();
                // GetGreeks iterates this view, so it must be filtered to this column's pair
                // first.
                DvOptionQuote.RowFilter = "[Commodity] = '" + com + "' AND [Month] = '" + month + "'";

                double tgamma = 0;
                double tdelta = 0;
                double tvega = 0;
                double ttheta = 0;
                double tprofit = 0;
                double ttprofit = 0;
                double tsfs = 0;

                // GetGreeks resets this value itself; the starting value here is only passed in by
                // ref.
                double mincpp = Double.MaxValue;

                int cb = 0;
                int cs = 0;
                int pb = 0;
                int ps = 0;

                try
                {
                    // iv is 0 and is passed as the r argument, so every r term in GetGreeks'
                    // formulas is zero. If GetGreeks throws, the totals keep whatever they had
                    // reached and are still written below.
                    GetGreeks(act, s_use, com, fcom, month, iv, time, c_filter, p_filter,
                                    ref tgamma, ref tdelta, ref tvega, ref ttheta, ref tprofit, ref ttprofit, ref tsfs, ref mincpp,
                                    ref cb, ref cs, ref pb, ref ps);
                }
                catch (Exception ex)
                {
                    Logger.TraceLog("[7409] GetGreeks Exception:" + ex.Message + "(" + ex.StackTrace + ")");
                }

                //寫入報價資料至DataSource內
                ds.Tables[0].Rows[0][seq] = tdelta;
                // Rows are written by index in the order GenComTables created them. Lot counts are
                // stored as numbers in the double columns.
                ds.Tables[0].Rows[1][seq] = tgamma;
                ds.Tables[0].Rows[2][seq] = ttheta;
                ds.Tables[0].Rows[3][seq] = tvega;
                ds.Tables[0].Rows[4][seq] = tprofit;
                ds.Tables[0].Rows[5][seq] = ttprofit;
                ds.Tables[0].Rows[6][seq] = tsfs; //合成期貨價格
                ds.Tables[0].Rows[7][seq] = mincpp; //最小價格加總
                ds.Tables[0].Rows[8][seq] = pb;
                ds.Tables[0].Rows[9][seq] = ps;
                ds.Tables[0].Rows[10][seq] = cb;
                ds.Tables[0].Rows[11][seq] = cs;
                // A column where every Greek, both profits and all four lot counts are 0 is hidden
                // and left out of the total. The synthetic price and minimum sum are not checked,
                // so a column with only those two set is still hidden.
                if (tdelta == 0 && tgamma == 0 && ttheta == 0 && tvega == 0 && tprofit == 0 && ttprofit == 0 && cb == 0 && cs == 0 && pb == 0 && ps == 0)
                {
                    colshow.Add(dc);
                    Logger.TraceLog("[7409]delta 及 gamma 及 theta 及 vega 及 call買 及 call賣 及 put買 及 put賣 為0，略過" + dc.ColumnName);
                    continue;
                }

                // Two contributing columns give the expression "TXO202405 + TEO202405". Column
                // names are used as written in the expression.
                if (totexpress == string.Empty)
                {
                    totexpress = dc.ColumnName;
                }
                else
                {
                    totexpress += " + " + dc.ColumnName;
                }
            }

            // Every column is shown first, then the collected columns are hidden by name. This
            // works because ShowGrid gave each grid column its table column's name.
            foreach (C1.Win.C1FlexGrid.Column col in OptionQuoteGrid.Cols)
            {
                col.Visible = true;
            }

            colshow.ForEach(cc => OptionQuoteGrid.Cols[cc.ColumnName].Visible = false);
            // The total column is recalculated by the table from this expression.
            ds.Tables[0].Columns["total"].Expression = totexpress;
            OptionQuoteGrid.Cols["total"].Format = "#,###,###,##0";
        }

        /// <summary>
        /// Works in two passes over the filtered quote view. The first pass fills missing prices by
        /// parity, records the synthetic and arbitrage values and finds the synthetic futures
        /// price. The second pass prices each strike, computes Greeks from the implied volatility,
        /// and adds the account's positions into the ref totals. Totals other than tsfs and mincpp
        /// are added to, not reset, so the caller must pass zeros.
        /// </summary>
        private void GetGreeks(string act, double s, string com, string fcom, string month, double r, double t, double c_filter, double p_filter,
                               ref double tgamma, ref double tdelta, ref double tvega, ref double ttheta, ref double tprofit, ref double ttprofit, ref double tsfs, ref double mincpp,
                               ref int cb, ref int cs, ref int pb, ref int ps)
        {
            // The account's positions for this pair are copied into one table once. The per-strike
            // views below filter this copy instead of the shared report.
            DataTable OI_Table = new DataView(Global.OIReport, "Account='" + act + "' AND Com='" + com + "' AND Month='" + month + "'", "Account,Trader,CNFullName,BS", DataViewRowState.CurrentRows).ToTable();

            Logger.TraceLog(string.Format("[7409]GetGreeks Account= '{0}', Com = '{1}', Month = '{2}', s = {3}, com = '{4}', fcom = '{5}', r = {6}, t = {7}, c_filter = {8}, p_filter = {9}",
                                         act, com, month, s, com, fcom, r, t, c_filter, p_filter));

            // Every option lot is counted at 50 per lot; the futures lots at the end use 200.
            int versus = 50;

            double cp_a = 0;
            double sp_a = 0;
            double fp_a = 0;
            double tb_a = 0;

            tsfs = 0; 
            mincpp = Double.MaxValue;

            foreach (DataRowView kpgrv in DvOptionQuote)
            {
                double x;
                // A strike that does not parse as a number is skipped in both passes.
                if (!double.TryParse(kpgrv["StrikePrice"].ToString(), out x))
                {
                    continue;
                }


                double call_p = 0;
                double put_p = 0;
                double call_p_put_p = 0;
                double.TryParse(kpgrv["C_Price"].ToString(), out call_p);
                double.TryParse(kpgrv["P_Price"].ToString(), out put_p);


                // The missing side is filled by parity: call = s − x + put. With s = 17050, x =
                // 17000 and put = 80, the call becomes 130. The reverse case gives put = x + call
                // − s.
                if (call_p == 0 && put_p > 0)
                {
                    call_p = s - x + put_p;
                }
                else if (call_p > 0 && put_p == 0)
                {
                    put_p = x + call_p - s;
                }

                // Only strikes with both prices above 0, quoted or filled, can set the minimum
                // sum.
                if (call_p > 0 && put_p > 0)
                {
                    call_p_put_p = call_p + put_p;
                    if (mincpp >= call_p_put_p)
                    {
                        mincpp = call_p_put_p;
                    }
                }

                // tb is the synthetic futures price at this strike, and tdp is s − tb. With x =
                // 17000, call 130 and put 80, tb = 17050, and against s = 17050, tdp = 0.
                double tb = x + call_p - put_p;
                double tdp = s - x - call_p + put_p;
                kpgrv["SyntheticBuying"] = tb;
                kpgrv["ArbitrageSpread"] = tdp;
                kpgrv["CPPrice"] = lib.ConvertSafe<double>(call_p_put_p.ToString());

                //俗稱阿波羅公式
                if (cp_a >= sp_a && cp_a != 0 && sp_a != 0 && call_p < put_p)
                {
                    // Marks the strike where the call first drops below the put after the strike
                    // below had a call at least as large as its put, both nonzero. The result is
                    // the average of the two synthetic prices. For strike 17000 with call 120, put
                    // 100 (tb 17020) followed by 17100 with call 80, put 110 (tb 17070), tsfs =
                    // 17045. A later crossing overwrites an earlier one.
                    tsfs = (tb_a + tb) / 2;
                }
                // Carries this strike's values to the next one. Strikes arrive in ascending order
                // because of the view's sort.
                cp_a = call_p;
                sp_a = put_p;
                fp_a = x;
                tb_a = tb;
            }

            // When no strike had both prices positive, the minimum becomes 0.
            if (mincpp == Double.MaxValue) mincpp = 0;

            Logger.TraceLog(string.Format("[7409]GetGreeks {0} 合成期貨價格 = {1}, last_cp = {2}, last_pp = {3}, last_sp = {4}, last_sb = {5}, mincpp = {6}",
                                         com, tsfs, cp_a, sp_a, fp_a, tb_a, mincpp));
            // For these codes the underlying is switched to the synthetic price found above. That
            // price stays 0 when no crossing was found.
            if (com == "TX1" || com == "TX2" || com == "TX4" || com == "TX5" || com == "TXU" || com == "TXV" || com == "TXX" || com == "TXY" || com == "TXZ")
            {
                s = tsfs;
            }

            foreach (DataRowView kpgrv in DvOptionQuote)
            {
                double x;
                if (!double.TryParse(kpgrv["StrikePrice"].ToString(), out x))
                {
                    continue;
                }

                double c_iv = 0;
                double c_price = 0;
                double c_tprice = 0;
                double c_d2 = 0;
                double c_npdf = 0;
                double c_ncdf = 0;

                double c_gamma = 0;
                double c_delta = 0;
                double c_vega = 0;
                double c_theta = 0;
                double c_ipp = 0;

                double p_iv = 0;
                double p_price = 0;
                double p_tprice = 0;
                double p_d2 = 0;
                double p_npdf = 0;
                double p_ncdf = 0;

                double p_gamma = 0;
                double p_delta = 0;
                double p_vega = 0;
                double p_theta = 0;
                double p_ipp = 0;

                // The second pass reads the raw quotes again; the prices filled in the first pass
                // were not stored.
                double.TryParse(kpgrv["C_Price"].ToString(), out c_price);
                double.TryParse(kpgrv["P_Price"].ToString(), out p_price);
                int long_c_lots = 0;
                int long_p_lots = 0;
                string long_c_BS = "";
                string long_p_BS = "";

                try
                {
                    //訂價: 無價的一方以put-call parity補齊
                    if (c_price == 0 && p_price > 0)
                    {
                        // Only a put price exists, so the call is rebuilt by parity and both
                        // prices are kept as the theoretical prices.
                        c_price = s - x + p_price;
                        c_tprice = c_price;
                        p_tprice = p_price;
                    }
                    else if (c_price > 0 && p_price == 0)
                    {
                        p_price = x + c_price - s;
                        c_tprice = c_price;
                        p_tprice = p_price;
                    }
                    else if (c_price == 0 && p_price == 0)
                    {
                        c_tprice = 0;
                        p_tprice = 0;
                    }
                    else if (p_price < c_price)
                    {
                        // Both sides are quoted, so the cheaper side is kept and the dearer side
                        // is rebuilt by parity. With s = 17050, x = 17000, call 130 and put 60,
                        // the theoretical call becomes 17050 − 17000 + 60 = 110.
                        c_tprice = s - x + p_price;
                        p_tprice = p_price;
                    }
                    else if (p_price > c_price)
                    {
                        c_tprice = c_price;
                        // The put is dearer, so it is rebuilt as x + call − s.
                        p_tprice = x + c_price - s;
                    }
                    else
                    {
                        c_tprice = c_price;
                        p_tprice = p_price;
                    }
                    kpgrv["C_TPrice"] = c_tprice;
                    kpgrv["P_TPrice"] = p_tprice;

                    //Call: 算隱含波動度及delta, gamma, theta, vega
                    if (c_tprice != 0)
                    {
                        // When the implied volatility comes back NaN, the call's Greeks stay 0 and
                        // no Greek or volatility column is written for this strike.
                        c_iv = BRIVATIX7410.AAIMV(s, x, r, t, c_tprice, 'C');
                        if (!double.IsNaN(c_iv))
                        {
                            kpgrv["C_CusIMV"] = Math.Round(c_iv, 6) * 100;
                            // d1 and d2 follow the Black–Scholes form. With r = 0, as timer1_Tick
                            // passes it, d1 reduces to (ln(s/x) + σ²t/2) / (σ√t). Implied
                            // volatility is stored as a percentage rounded to four decimal places
                            // of a percent.
                            double d1 = (Math.Log(s / x) + (r + c_iv * c_iv * 0.5) * t) / (c_iv * Math.Sqrt(t));
                            c_d2 = d1 - c_iv * Math.Sqrt(t);
                            c_npdf = BRIVATIX7410.FNorm(d1);
                            c_ncdf = BRIVATIX7410.SNorm(d1);
                            //gamma
                            c_gamma = Math.Round(c_npdf / s / c_iv / Math.Sqrt(t), 6);
                            // Gamma is rounded to six places before it is stored and multiplied by
                            // lots.
                            kpgrv["C_CusGamma"] = c_gamma;
                            //delta
                            c_delta = c_ncdf;
                            // Call delta is the SNorm value at d1.
                            kpgrv["C_CusDelta"] = c_delta;
                            //Vega
                            c_vega = s * c_npdf * Math.Sqrt(t) / 100;
                            // Vega is divided by 100.
                            kpgrv["C_CusVega"] = c_vega;
                            //Theta
                            c_theta = (-s * c_npdf * c_iv / 2 / Math.Sqrt(t) - r * x * BRIVATIX7410.SNorm(c_d2) / Math.Exp(r * t)) / 252;
                            // Theta is divided by a fixed 252, not by the column's workDay
                            // setting.
                            kpgrv["C_CusTheta"] = c_theta;
                        }
                    }

                    string expression;

                    #region 買方Call
                    // The filter uses the combo's current selection and the numeric strike text.
                    // Only the first matching position row is read.
                    expression = "Account='" + UcGroupAccount.combo_Actno.SelectedValue + "' AND Com='" + com + "' AND Month='" + month + "' AND StrikePrice = " + x + " AND CP = 'C'";
                    DvOIReport = new DataView(OI_Table, expression, "Account,Trader,CNFullName,BS", DataViewRowState.CurrentRows);
                    if (DvOIReport.Count > 0)
                    {
                        long_c_lots = Convert.ToInt32(DvOIReport[0]["Lots"]);
                        long_c_BS = DvOIReport[0]["BS"].ToString();
                        // A BS value of "S" counts as sold; any other value counts as bought.
                        if (long_c_BS == "S")
                            cs += long_c_lots;
                        else
                            cb += long_c_lots;
                        c_ipp = System.Convert.ToDouble(DvOIReport[0]["AVGPrice"]);

                        kpgrv["C_OILots"] = long_c_lots;
                        kpgrv["C_OIBS"] = long_c_BS;

                        // The per-strike position Greeks are signed and counted at 50 per lot, and
                        // are written whether or not the price filter passes. Selling 3 lots with
                        // gamma 0.0005 gives −1 × 50 × 3 × 0.0005 = −0.075.
                        kpgrv["C_TCusGamma"] = (long_c_BS == "S" ? -1 : 1) * versus * long_c_lots * c_gamma;
                        kpgrv["C_TCusDelta"] = (long_c_BS == "S" ? -1 : 1) * versus * long_c_lots * c_delta;
                        kpgrv["C_TCusVega"] = (long_c_BS == "S" ? -1 : 1) * versus * long_c_lots * c_vega;
                        kpgrv["C_TCusTheta"] = (long_c_BS == "S" ? -1 : 1) * versus * long_c_lots * c_theta;

                        // The filter compares the price (quoted or parity-filled) with c_filter.
                        // With the default of 0 any positive price counts. A price at or below the
                        // filter leaves this position out of the totals and the lot counts, but
                        // the per-strike columns above are still written.
                        if (c_price > c_filter)
                        {
                            tgamma = tgamma + ((double.IsNaN(c_gamma) ? 0 : (long_c_BS == "S" ? -1 : 1) * versus * long_c_lots * c_gamma));
                            tdelta = tdelta + ((double.IsNaN(c_delta) ? 0 : (long_c_BS == "S" ? -1 : 1) * versus * long_c_lots * c_delta));
                            tvega = tvega + ((double.IsNaN(c_vega) ? 0 : (long_c_BS == "S" ? -1 : 1) * versus * long_c_lots * c_vega));
                            ttheta = ttheta + ((double.IsNaN(c_theta) ? 0 : (long_c_BS == "S" ? -1 : 1) * versus * long_c_lots * c_theta));
                            // tprofit adds the report's own profit. ttprofit is signed
                            // (theoretical − average price) × lots × 50, so buying 2 lots at 100
                            // with a theoretical price of 120 adds 2000.
                            tprofit += System.Convert.ToDouble(DvOIReport[0]["Profit"]);
                            ttprofit += ((long_c_BS == "S" ? -1 : 1) * (c_tprice - c_ipp) * long_c_lots * versus);
                        }
                    }
                    else
                    {
                        // No position at this strike: zero lots, "--" for the side, and zero
                        // Greeks.
                        kpgrv["C_OILots"] = 0;
                        kpgrv["C_OIBS"] = "--";
                        kpgrv["C_TCusGamma"] = 0;
                        kpgrv["C_TCusDelta"] = 0;
                        kpgrv["C_TCusVega"] = 0;
                        kpgrv["C_TCusTheta"] = 0;
                    }
                    #endregion

                    //Put: 算隱含波動度及delta, gamma, theta, vega
                    if (p_tprice != 0)
                    {
                        // Same steps as the call side, using the put's theoretical price.
                        p_iv = BRIVATIX7410.AAIMV(s, x, r, t, p_tprice, 'P');
                        if (!double.IsNaN(p_iv))
                        {
                            kpgrv["P_CusIMV"] = Math.Round(p_iv, 6) * 100;
                            double d1 = (Math.Log(s / x) + (r + p_iv * p_iv * 0.5) * t) / (p_iv * Math.Sqrt(t));
                            p_d2 = d1 - p_iv * Math.Sqrt(t);
                            p_npdf = BRIVATIX7410.FNorm(d1);
                            // Put delta is the negated SNorm value at −d1.
                            p_ncdf = BRIVATIX7410.SNorm(-d1);
                            //gamma
                            p_gamma = Math.Round(p_npdf / s / p_iv / Math.Sqrt(t), 6);
                            kpgrv["P_CusGamma"] = p_gamma;
                            //delta
                            p_delta = -p_ncdf;
                            kpgrv["P_CusDelta"] = p_delta;
                            //Vega
                            p_vega = s * p_npdf * Math.Sqrt(t) / 100;
                            kpgrv["P_CusVega"] = p_vega;
                            //Theta
                            p_theta = (-s * p_npdf * p_iv / 2 / Math.Sqrt(t) + r * x * BRIVATIX7410.SNorm(-p_d2) / Math.Exp(r * t)) / 252;
                            // Put theta adds the r term where call theta subtracts it; with r = 0
                            // both reduce to the same first term.
                            kpgrv["P_CusTheta"] = p_theta;
                        }
                    }

                    #region 買方Put
                    // Same matching rules as the call side, with CP = 'P'.
                    expression = "Account='" + UcGroupAccount.combo_Actno.SelectedValue + "' AND Com='" + com + "' AND Month='" + month + "' AND StrikePrice=" + x + " AND CP='P'";
                    DvOIReport = new DataView(OI_Table, expression, "Account,Trader,CNFullName,BS", DataViewRowState.CurrentRows);
                    if (DvOIReport.Count > 0)
                    {
                        long_p_lots = Convert.ToInt32(DvOIReport[0]["Lots"]);
                        long_p_BS = DvOIReport[0]["BS"].ToString();
                        if (long_p_BS == "S")
                            ps += long_p_lots;
                        else
                            pb += long_p_lots;
                        p_ipp = System.Convert.ToDouble(DvOIReport[0]["AVGPrice"]);

                        kpgrv["P_OILots"] = long_p_lots;
                        kpgrv["P_OIBS"] = long_p_BS;

                        kpgrv["P_TCusGamma"] = (long_p_BS == "S" ? -1 : 1) * versus * long_p_lots * p_gamma;
                        kpgrv["P_TCusDelta"] = (long_p_BS == "S" ? -1 : 1) * versus * long_p_lots * p_delta;
                        kpgrv["P_TCusVega"] = (long_p_BS == "S" ? -1 : 1) * versus * long_p_lots * p_vega;
                        kpgrv["P_TCusTheta"] = (long_p_BS == "S" ? -1 : 1) * versus * long_p_lots * p_theta;

                        if (p_price > p_filter)
                        {
                            tgamma = tgamma + ((double.IsNaN(p_gamma) ? 0 : (long_p_BS == "S" ? -1 : 1) * versus * long_p_lots * p_gamma));
                            tdelta = tdelta + ((double.IsNaN(p_delta) ? 0 : (long_p_BS == "S" ? -1 : 1) * versus * long_p_lots * p_delta));
                            tvega = tvega + ((double.IsNaN(p_vega) ? 0 : (long_p_BS == "S" ? -1 : 1) * versus * long_p_lots * p_vega));
                            ttheta = ttheta + ((double.IsNaN(p_theta) ? 0 : (long_p_BS == "S" ? -1 : 1) * versus * long_p_lots * p_theta));
                            tprofit += System.Convert.ToDouble(DvOIReport[0]["Profit"]);
                            ttprofit += ((long_p_BS == "S" ? -1 : 1) * (p_tprice - p_ipp) * long_p_lots * versus);
                        }
                    }
                    else
                    {
                        kpgrv["P_OILots"] = 0;
                        kpgrv["P_OIBS"] = "--";
                        kpgrv["P_TCusGamma"] = 0;
                        kpgrv["P_TCusDelta"] = 0;
                        kpgrv["P_TCusVega"] = 0;
                        kpgrv["P_TCusTheta"] = 0;
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    Logger.TraceLog("[7409]GetGreeks 選擇權所有履約價跑一次(算greeks) Exception!! " + ex.Message + " (" + ex.StackTrace + ")");
                }
            }

            Logger.TraceLog(string.Format("[7409]GetGreeks {0} tgamma = {1}, tdelta = {2}, tvega = {3}, ttheta = {4}, tprofit = {5}, ttprofit = {6}, cb = {7}, cs = {8}, pb = {9}, ps = {10}",
                                        com, tgamma, tdelta, tvega, ttheta, tprofit, ttprofit, cb, cs, pb, ps));

            // Futures positions add to delta only, at ±lots × 200 from the first matching row.
            // Selling 2 lots adds −400.
            DataView dvOIFut = null;
            if (fcom != "")
            {
                dvOIFut = new DataView(Global.OIReport, "Account='" + act + "' AND Com='" + fcom + "' AND Month='" + month + "'", "Account,Trader,CNFullName,BS", DataViewRowState.CurrentRows);
                if (dvOIFut.Count > 0)
                {
                    int lots = Convert.ToInt32(dvOIFut[0]["Lots"]);
                    string bs = dvOIFut[0]["BS"].ToString();
                    tdelta += ((bs == "S" ? -1 : 1) * lots * 200);
                }
                Logger.TraceLog(string.Format("[7409]GetGreeks {0} tdelta = {1}", fcom, tdelta));
            }
        }



        /// <summary>
        /// 報表按鈕，寫成csv檔。
        /// </summary>
        public override void TitleBarButton_Button1()
        {
            // Same CSV export as but_Ex.
            SaveGridToCsvFile(OptionQuoteGrid, "選擇權報價表");
        }

        /// <summary>
        /// Opens the column layout dialog and repaints the grid if the user confirms.
        /// </summary>
        public override void TitleBarButton_Button2()
        {
            TChangeStyleForm theForm = new TChangeStyleForm(OptionQuoteGrid, true);
            if (theForm.ShowDialog() == DialogResult.OK)
            {
                OptionQuoteGrid.Refresh();
            }
        }

        /// <summary>
        /// Registers the two title-bar buttons handled by TitleBarButton_Button1 and
        /// TitleBarButton_Button2. setDefault is true when the settings are being reset.
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            InitSettingItem("Button1", "報表", "產生", "true", setDefault);
            InitSettingItem("Button2", "欄位", "設定", "true", setDefault);
        }

        /// <summary>
        /// Forwards to the base form's handler for its small top-right box.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            btn右上小框按鈕1_Click(null);
        }

        /// <summary>
        /// 註冊遠1期貨報價;TX/TE/TF
        /// </summary>
        int Regist遠1Future()
        {
            int ret;
            // The TX symbol is taken from Global.FITX2ndSymbol as it stands at construction, while
            // TE and TF are encoded from Global.Fut2ndYearMonth. timer1_Tick recomputes all of
            // these later.
            YesClntSym[] yesClntSymTxo = new YesClntSym[3];
            yesClntSymTxo[0] = new YesClntSym(1, Global.FITX2ndSymbol);
            yesClntSymTxo[1] = new YesClntSym(1, lib.MonthEncode("FITE", Global.Fut2ndYearMonth, "0", 'F'));
            yesClntSymTxo[2] = new YesClntSym(1, lib.MonthEncode("FITF", Global.Fut2ndYearMonth, "0", 'F'));
            // A negative result from the subscription is returned unchanged; anything else returns
            // 0.
            ret = Global.clsPushServer.RegSymL1(10, yesClntSymTxo);
            if (ret < 0)
            {
                return ret;
            }

            return 0;
        }
    }
}
