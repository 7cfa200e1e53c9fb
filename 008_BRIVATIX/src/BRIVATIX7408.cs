/*
 * Shows a Greeks sheet for one options series, with calls on the left of a central strike column
 * and puts on the right. On load the form fills the commodity and month combos; picking a month
 * moves level-one quote subscriptions to that series and filters the shared option-quote table. A
 * refresh (update or shift button) reads the futures price, derives a time to expiry, backs out
 * implied volatility and Black-Scholes Greeks per strike, and multiplies them by the account's
 * open lots. It also sums per-position totals into the header labels and, when a gamma or delta
 * target is set, the lots per strike needed to reach it. Cached grid column indexes must be
 * resynced after any column reorder, because cell drawing depends on them.
 */
#region
using System;
using System.Web;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.Threading;
using System.DirectoryServices;
using BRIVATIX.Lib;
using C1.Win.C1FlexGrid;
#endregion

namespace BRIVATIX
{
    #region Class BRIVATIX7408

    public class BRIVATIX7408 : TBrivatixForm
    {
        #region "Private Member"

        /// <summary>
        /// Commodity list for comComno, limited to call rows of a fixed set of commodity codes and
        /// sorted by SortIndex.
        /// </summary>
        private System.Data.DataView DvCom;
        /// <summary>
        /// Month list for comMonth; it starts with the always-false filter "1=2" and is refiltered
        /// by commodity each time comComno changes.
        /// </summary>
        private System.Data.DataView DvMonth;
        /// <summary>
        /// View over the shared option-quote table bound to the grid; its RowFilter decides which
        /// strikes are shown, calculated and subscribed or unsubscribed.
        /// </summary>
        private System.Data.DataView DvOptionQuote;
        /// <summary>
        /// Grid column indexes cached by SyncColIndex so OptionQuoteGrid_OwnerDrawCell can compare
        /// e.Col with plain ints; they go stale whenever columns are reordered and must be
        /// resynced.
        /// </summary>
        private int col_StrikePrice;
        private int col_C_Price;
        private int col_P_Price;
        private int col_C_Gamma;
        private int col_C_Delta;
        private int col_C_Vega;
        private int col_C_Theta;
        private int col_C_TGamma;
        private int col_C_TDelta;
        private int col_C_TVega;
        private int col_C_TTheta;
        private int col_C_IMV;
        private int col_C_TPrice;
        private int col_C_OILots;
        private int col_C_OIBS;
        private int col_C_ShiftLots;
        private int col_P_Gamma;
        private int col_P_Delta;
        private int col_P_Vega;
        private int col_P_Theta;
        private int col_P_TGamma;
        private int col_P_TDelta;
        private int col_P_TVega;
        private int col_P_TTheta;
        private int col_P_IMV;
        private int col_P_TPrice;
        private int col_P_OILots;
        private int col_P_OIBS;
        private int col_P_ShiftLots;
        /// <summary>
        /// Day offset from the settings, added to the remaining days in CalDueDay before dividing
        /// by workDay.
        /// </summary>
        private int shiftDueDay;
        /// <summary>
        /// Divisor that turns days into the year fraction t in CalDueDay; read from settings, with
        /// 252 written back as the default when the stored text fails to parse.
        /// </summary>
        private int workDay;
        /// <summary>
        /// Shift targets; each button handler sets one and zeroes the other on a valid entry, so at
        /// most one is nonzero and timer1_Tick picks gamma first.
        /// </summary>
        private double targetGamma;
        private double targetDelta;
        /// <summary>
        /// Minimum traded prices: a strike stays in the calculated view when its call price exceeds
        /// c_filter or its put price exceeds p_filter.
        /// </summary>
        private double c_filter;
        private double p_filter;

        #endregion

        /// <summary>
        /// Turns off the small top-right box before designer setup, then passes the grid and both
        /// context menus to the base form's AddFlexGridEvent.
        /// </summary>
        public BRIVATIX7408()
        {
            Is顯示右上小框 = false;
            this.InitializeComponent();
            AddFlexGridEvent(OptionQuoteGrid, this.contextMenu1, this.contextMenu2);
        }

        /// <summary>
        /// Runs the full recalculation once, on demand, by calling the tick handler directly with
        /// null arguments.
        /// </summary>
        private void btn_update_grid_Click(object sender, EventArgs e)
        {
            timer1_Tick(null, null);
        }

        /// <summary>
        /// Forwards to the base form's btn右上小框按鈕1_Click handler.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            btn右上小框按鈕1_Click(null);
        }

        /// <summary>
        /// Sets a gamma target from the text box and then recalculates the grid, so the shift-lots
        /// columns are refilled against the new target.
        /// </summary>
        private void btn_gamma_shift_Click(object sender, EventArgs e)
        {
            double value;

            // On a parse failure both targets stay as they were, but the recalculation below still
            // runs.
            if (double.TryParse(tb_gamma_shift.Text, out value))
            {
                targetGamma = value;
                // Clearing the delta target and its box keeps only one target active for
                // timer1_Tick.
                targetDelta = 0;
                tb_delta_shift.Text = "";
            }
            timer1_Tick(null, null);
        }

        /// <summary>
        /// Mirror of the gamma handler: sets a delta target, zeroes the gamma target and its box,
        /// then recalculates.
        /// </summary>
        private void btn_delta_shift_Click(object sender, EventArgs e)
        {
            double value;

            if (double.TryParse(tb_delta_shift.Text, out value))
            {
                targetGamma = 0;
                targetDelta = value;
                tb_gamma_shift.Text = "";
            }
            timer1_Tick(null, null);
        }

        #region "Dispose"
        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on an explicit Dispose; the base
            // class always runs afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form 設計工具產生的程式碼
        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Main grid; it is bound to DvOptionQuote and owner-drawn so zero and missing values show
        /// as "--".
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid OptionQuoteGrid;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox comMonth;
        private System.Windows.Forms.ComboBox comComno;
        private System.Windows.Forms.Label lbl_DueDay;
        private System.Windows.Forms.Panel Option_Panel;
        private System.Windows.Forms.Button but_Ex;
        private System.Windows.Forms.ContextMenu contextMenu1;
        /// <summary>
        /// Its Tick runs timer1_Tick every 400 ms once enabled; the update and shift buttons also
        /// call the handler directly.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lb_future_price;
        private System.Windows.Forms.Label lb_total_gamma;
        /// <summary>
        /// Account picker; its combo_Actno selection gives the account used to filter the position
        /// report.
        /// </summary>
        private ucGroupAccount UcGroupAccount;
        private System.Windows.Forms.Label lb_total_delta;
        private System.Windows.Forms.Label lb_total_vega;
        private System.Windows.Forms.Label lb_total_theta;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_gamma_shift;
        private System.Windows.Forms.TextBox tb_gamma_shift;
        private System.Windows.Forms.Button btn_delta_shift;
        private System.Windows.Forms.TextBox tb_delta_shift;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_update_grid;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.ContextMenu contextMenu2;
        /// <summary>
        /// Rebuilt for every strike and side inside timer1_Tick to pick that strike's position
        /// rows.
        /// </summary>
        private System.Data.DataView DvOIReport;

        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7408));
            this.OptionQuoteGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.button1 = new System.Windows.Forms.Button();
            this.comMonth = new System.Windows.Forms.ComboBox();
            this.comComno = new System.Windows.Forms.ComboBox();
            this.lbl_DueDay = new System.Windows.Forms.Label();
            this.Option_Panel = new System.Windows.Forms.Panel();
            this.btnSetting = new System.Windows.Forms.Button();
            this.btn_update_grid = new System.Windows.Forms.Button();
            this.btn_delta_shift = new System.Windows.Forms.Button();
            this.tb_delta_shift = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_gamma_shift = new System.Windows.Forms.Button();
            this.tb_gamma_shift = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lb_total_theta = new System.Windows.Forms.Label();
            this.lb_total_vega = new System.Windows.Forms.Label();
            this.lb_total_delta = new System.Windows.Forms.Label();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.lb_total_gamma = new System.Windows.Forms.Label();
            this.lb_future_price = new System.Windows.Forms.Label();
            this.but_Ex = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OptionQuoteGrid)).BeginInit();
            this.Option_Panel.SuspendLayout();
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
            this.OptionQuoteGrid.Location = new System.Drawing.Point(0, 50);
            this.OptionQuoteGrid.Name = "OptionQuoteGrid";
            this.OptionQuoteGrid.Rows.Count = 2;
            this.OptionQuoteGrid.ShowSort = false;
            this.OptionQuoteGrid.Size = new System.Drawing.Size(1012, 388);
            this.OptionQuoteGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("OptionQuoteGrid.Styles"));
            this.OptionQuoteGrid.TabIndex = 7;
            this.OptionQuoteGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OptionQuoteGrid_MouseUp);
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.button1.Location = new System.Drawing.Point(859, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 20);
            this.button1.TabIndex = 3;
            this.button1.Text = "畫面設定";
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // comMonth
            // 
            this.comMonth.ItemHeight = 12;
            this.comMonth.Location = new System.Drawing.Point(439, 2);
            this.comMonth.Name = "comMonth";
            this.comMonth.Size = new System.Drawing.Size(66, 20);
            this.comMonth.TabIndex = 2;
            // 
            // comComno
            // 
            this.comComno.ItemHeight = 12;
            this.comComno.Location = new System.Drawing.Point(327, 2);
            this.comComno.Name = "comComno";
            this.comComno.Size = new System.Drawing.Size(111, 20);
            this.comComno.TabIndex = 1;
            // 
            // lbl_DueDay
            // 
            this.lbl_DueDay.Location = new System.Drawing.Point(506, 2);
            this.lbl_DueDay.Name = "lbl_DueDay";
            this.lbl_DueDay.Size = new System.Drawing.Size(264, 19);
            this.lbl_DueDay.TabIndex = 4;
            // 
            // Option_Panel
            // 
            this.Option_Panel.BackColor = System.Drawing.SystemColors.Control;
            this.Option_Panel.Controls.Add(this.btnSetting);
            this.Option_Panel.Controls.Add(this.btn_update_grid);
            this.Option_Panel.Controls.Add(this.btn_delta_shift);
            this.Option_Panel.Controls.Add(this.tb_delta_shift);
            this.Option_Panel.Controls.Add(this.label2);
            this.Option_Panel.Controls.Add(this.btn_gamma_shift);
            this.Option_Panel.Controls.Add(this.tb_gamma_shift);
            this.Option_Panel.Controls.Add(this.label1);
            this.Option_Panel.Controls.Add(this.lb_total_theta);
            this.Option_Panel.Controls.Add(this.lb_total_vega);
            this.Option_Panel.Controls.Add(this.lb_total_delta);
            this.Option_Panel.Controls.Add(this.UcGroupAccount);
            this.Option_Panel.Controls.Add(this.lb_total_gamma);
            this.Option_Panel.Controls.Add(this.lb_future_price);
            this.Option_Panel.Controls.Add(this.but_Ex);
            this.Option_Panel.Controls.Add(this.button1);
            this.Option_Panel.Controls.Add(this.comMonth);
            this.Option_Panel.Controls.Add(this.comComno);
            this.Option_Panel.Controls.Add(this.lbl_DueDay);
            this.Option_Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Option_Panel.Location = new System.Drawing.Point(0, 0);
            this.Option_Panel.Name = "Option_Panel";
            this.Option_Panel.Size = new System.Drawing.Size(1012, 50);
            this.Option_Panel.TabIndex = 0;
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(960, 0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 50);
            this.btnSetting.TabIndex = 76;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // btn_update_grid
            // 
            this.btn_update_grid.Location = new System.Drawing.Point(785, 1);
            this.btn_update_grid.Name = "btn_update_grid";
            this.btn_update_grid.Size = new System.Drawing.Size(71, 23);
            this.btn_update_grid.TabIndex = 19;
            this.btn_update_grid.Text = "更新畫面";
            this.btn_update_grid.UseVisualStyleBackColor = true;
            this.btn_update_grid.Click += new System.EventHandler(this.btn_update_grid_Click);
            // 
            // btn_delta_shift
            // 
            this.btn_delta_shift.Location = new System.Drawing.Point(919, 21);
            this.btn_delta_shift.Name = "btn_delta_shift";
            this.btn_delta_shift.Size = new System.Drawing.Size(38, 23);
            this.btn_delta_shift.TabIndex = 18;
            this.btn_delta_shift.Text = "計算";
            this.btn_delta_shift.UseVisualStyleBackColor = true;
            this.btn_delta_shift.Click += new System.EventHandler(this.btn_delta_shift_Click);
            // 
            // tb_delta_shift
            // 
            this.tb_delta_shift.Location = new System.Drawing.Point(859, 21);
            this.tb_delta_shift.Name = "tb_delta_shift";
            this.tb_delta_shift.Size = new System.Drawing.Size(57, 22);
            this.tb_delta_shift.TabIndex = 17;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(827, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 16;
            this.label2.Text = "Delta";
            // 
            // btn_gamma_shift
            // 
            this.btn_gamma_shift.Location = new System.Drawing.Point(785, 23);
            this.btn_gamma_shift.Name = "btn_gamma_shift";
            this.btn_gamma_shift.Size = new System.Drawing.Size(38, 23);
            this.btn_gamma_shift.TabIndex = 15;
            this.btn_gamma_shift.Text = "計算";
            this.btn_gamma_shift.UseVisualStyleBackColor = true;
            this.btn_gamma_shift.Click += new System.EventHandler(this.btn_gamma_shift_Click);
            // 
            // tb_gamma_shift
            // 
            this.tb_gamma_shift.Location = new System.Drawing.Point(727, 23);
            this.tb_gamma_shift.Name = "tb_gamma_shift";
            this.tb_gamma_shift.Size = new System.Drawing.Size(57, 22);
            this.tb_gamma_shift.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(686, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "Gamma";
            // 
            // lb_total_theta
            // 
            this.lb_total_theta.Location = new System.Drawing.Point(544, 27);
            this.lb_total_theta.Name = "lb_total_theta";
            this.lb_total_theta.Size = new System.Drawing.Size(146, 19);
            this.lb_total_theta.TabIndex = 12;
            // 
            // lb_total_vega
            // 
            this.lb_total_vega.Location = new System.Drawing.Point(398, 27);
            this.lb_total_vega.Name = "lb_total_vega";
            this.lb_total_vega.Size = new System.Drawing.Size(146, 19);
            this.lb_total_vega.TabIndex = 11;
            // 
            // lb_total_delta
            // 
            this.lb_total_delta.Location = new System.Drawing.Point(252, 27);
            this.lb_total_delta.Name = "lb_total_delta";
            this.lb_total_delta.Size = new System.Drawing.Size(146, 19);
            this.lb_total_delta.TabIndex = 10;
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.SystemColors.Control;
            this.UcGroupAccount.Location = new System.Drawing.Point(0, 0);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(325, 24);
            this.UcGroupAccount.TabIndex = 9;
            // 
            // lb_total_gamma
            // 
            this.lb_total_gamma.Location = new System.Drawing.Point(106, 27);
            this.lb_total_gamma.Name = "lb_total_gamma";
            this.lb_total_gamma.Size = new System.Drawing.Size(146, 19);
            this.lb_total_gamma.TabIndex = 8;
            // 
            // lb_future_price
            // 
            this.lb_future_price.Location = new System.Drawing.Point(8, 27);
            this.lb_future_price.Name = "lb_future_price";
            this.lb_future_price.Size = new System.Drawing.Size(94, 19);
            this.lb_future_price.TabIndex = 7;
            // 
            // but_Ex
            // 
            this.but_Ex.Cursor = System.Windows.Forms.Cursors.Hand;
            this.but_Ex.Dock = System.Windows.Forms.DockStyle.Right;
            this.but_Ex.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.but_Ex.Image = ((System.Drawing.Image)(resources.GetObject("but_Ex.Image")));
            this.but_Ex.Location = new System.Drawing.Point(980, 0);
            this.but_Ex.Name = "but_Ex";
            this.but_Ex.Size = new System.Drawing.Size(32, 50);
            this.but_Ex.TabIndex = 6;
            this.but_Ex.Visible = false;
            this.but_Ex.Click += new System.EventHandler(this.but_Ex_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 400;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // BRIVATIX7408
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(1012, 438);
            this.Controls.Add(this.OptionQuoteGrid);
            this.Controls.Add(this.Option_Panel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX7408";
            this.Text = "BRIVATIX[7408]Greeks";
            this.Closed += new System.EventHandler(this.BRIVATIX7408_Closed);
            this.Load += new System.EventHandler(this.BRIVATIX7408_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OptionQuoteGrid)).EndInit();
            this.Option_Panel.ResumeLayout(false);
            this.Option_Panel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Load order matters: settings are loaded and initialised first,
        /// TitleBarButton_SettingChange copies them into fields, and ShowGrid builds DvOptionQuote
        /// before any combo handler touches it.
        /// </summary>
        private void BRIVATIX7408_Load(object sender, System.EventArgs e)
        {   //起始畫面設定
            this.LoadFormSetting();
            SettingInit(false);

            TitleBarButton_SettingChange();
            ShowGrid();

            // 顯示商品,月份
            DvMonth = new DataView(Global.DtMonthDistinct, "1=2", "Month", DataViewRowState.CurrentRows);
            // The month handler is attached before the commodity list is bound, so the commodity
            // selection below can cascade into it.
            comMonth.DataSource = DvMonth;
            comMonth.ValueMember = "Month";
            comMonth.DisplayMember = "Month";
            comMonth.SelectedIndexChanged += new System.EventHandler(comMonth_SelectedIndexChanged);


            // Only call rows are listed, so each commodity appears once even though the source
            // holds both call and put rows.
            DvCom = new DataView(Global.DtCommodityDistinct, "CP = 'C' AND (Com='TXO' Or Com='TX1' Or Com='TX2' Or Com='TX4' Or Com='TX5' Or Com='TXU' Or Com='TXV' Or Com='TXX' Or Com='TXY' Or Com='TXZ') ", "SortIndex", DataViewRowState.CurrentRows);
            comComno.DataSource = DvCom;
            comComno.ValueMember = "Com";
            comComno.DisplayMember = "Display";
            comComno.SelectedIndexChanged += new System.EventHandler(comComno_SelectedIndexChanged);
            // With no matching commodity nothing is selected and the grid stays empty under its
            // "1=2" filter.
            if (comComno.Items.Count > 0)
            {
                // Caps the dropdown at 10 visible entries; for example 4 commodities show 4 and 15
                // show 10.
                comComno.MaxDropDownItems = Math.Min(comComno.Items.Count, 10);
                comComno.SelectedIndex = 0;
                // Called explicitly so the month list, subscriptions and grid filter are set up on
                // load even if the index assignment raises no change event.
                comComno_SelectedIndexChanged(comComno, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Prepares the shared option-quote table and the grid. It adds every calculated column to
        /// Global.DsOptionQuote.Tables[0] only when missing, so opening a second copy of this form
        /// adds none twice. It then binds an empty view, defines 29 columns (14 call, strike, 14
        /// put), applies the saved layout, caches column indexes and switches to owner drawing.
        /// </summary>
        private void ShowGrid()
        {
            // The Cus and TCus columns hold per-contract and per-position Greeks, TPrice the
            // parity-adjusted price, OILots and OIBS the position, and ShiftLots the lots needed
            // to hit a target.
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

            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_OILots")) Global.DsOptionQuote.Tables[0].Columns.Add("C_OILots", typeof(int));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_OILots")) Global.DsOptionQuote.Tables[0].Columns.Add("P_OILots", typeof(int));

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

            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("C_ShiftLots")) Global.DsOptionQuote.Tables[0].Columns.Add("C_ShiftLots", typeof(int));
            if (!Global.DsOptionQuote.Tables[0].Columns.Contains("P_ShiftLots")) Global.DsOptionQuote.Tables[0].Columns.Add("P_ShiftLots", typeof(int));

            #region Grid
            // Starts with "1=2" so no rows show until comMonth_SelectedIndexChanged sets the real
            // filter; sorted by strike ascending.
            DvOptionQuote = new DataView(Global.DsOptionQuote.Tables[0], "1=2", "[StrikePrice] ASC", DataViewRowState.CurrentRows);
            OptionQuoteGrid.SetDataBinding(DvOptionQuote, "");
            OptionQuoteGrid.Styles["Alternate"].BackColor = Color.FromArgb(255, 255, 204);
            // Style names TopPrc and BtmPrc take their back colours from ColorSetting; stk marks
            // the strike column.
            CellStyle s = OptionQuoteGrid.Styles.Add("TopPrc");
            s.ForeColor = Color.White;
            s.BackColor = ColorSetting.Instance.ColorTopPrc;
            CellStyle t = OptionQuoteGrid.Styles.Add("BtmPrc");
            t.ForeColor = Color.White;
            t.BackColor = ColorSetting.Instance.ColorBtmPrc;
            CellStyle r = OptionQuoteGrid.Styles.Add("stk");
            r.Font = new Font("Arial", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            r.ForeColor = Color.Black;
            r.BackColor = Color.FromArgb(210, 255, 210);
            // define columns

            int i = -1;
            // i is advanced with each Add, so call columns get indexes 0 to 13, StrikePrice 14 and
            // put columns 15 to 28.
            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "成交價";
            OptionQuoteGrid.Cols[i].Name = "C_Price";
            OptionQuoteGrid.Cols[i].DataType = typeof(float);
            OptionQuoteGrid.Cols[i].Width = 45;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "理論價";
            OptionQuoteGrid.Cols[i].Name = "C_TPrice";
            OptionQuoteGrid.Cols[i].DataType = typeof(float);
            OptionQuoteGrid.Cols[i].Width = 45;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "口數";
            OptionQuoteGrid.Cols[i].Name = "C_OILots";
            OptionQuoteGrid.Cols[i].DataType = typeof(int);
            OptionQuoteGrid.Cols[i].Format = "0";
            OptionQuoteGrid.Cols[i].Width = 35;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "買賣";
            OptionQuoteGrid.Cols[i].Name = "C_OIBS";
            OptionQuoteGrid.Cols[i].DataType = typeof(string);
            OptionQuoteGrid.Cols[i].Width = 30;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "IMV(%)";
            OptionQuoteGrid.Cols[i].Name = "C_CusIMV";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 50;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "Gamma";
            OptionQuoteGrid.Cols[i].Name = "C_CusGamma";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.000000";
            OptionQuoteGrid.Cols[i].Width = 60;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "總G(元)";
            OptionQuoteGrid.Cols[i].Name = "C_TCusGamma";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 50;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "Delta";
            OptionQuoteGrid.Cols[i].Name = "C_CusDelta";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 40;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "總D(元)";
            OptionQuoteGrid.Cols[i].Name = "C_TCusDelta";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 65;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "Vega";
            OptionQuoteGrid.Cols[i].Name = "C_CusVega";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 40;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "總V(元)";
            OptionQuoteGrid.Cols[i].Name = "C_TCusVega";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 65;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;


            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "Theta";
            OptionQuoteGrid.Cols[i].Name = "C_CusTheta";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 40;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "總T(元)";
            OptionQuoteGrid.Cols[i].Name = "C_TCusTheta";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 65;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "微調";
            OptionQuoteGrid.Cols[i].Name = "C_ShiftLots";
            OptionQuoteGrid.Cols[i].DataType = typeof(int);
            OptionQuoteGrid.Cols[i].Format = "0";
            OptionQuoteGrid.Cols[i].Width = 50;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.Pink;

            // Strike column separates the two sides; the click and menu handlers treat everything
            // to its left as calls and everything to its right as puts.
            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "履約價";
            OptionQuoteGrid.Cols[i].Name = "StrikePrice";
            OptionQuoteGrid.Cols[i].Format = "0";
            OptionQuoteGrid.Cols[i].Width = 50;
            OptionQuoteGrid.Cols[i].Style = OptionQuoteGrid.Styles["stk"];
            OptionQuoteGrid.Cols[i].StyleFixed = OptionQuoteGrid.Styles["stk"];
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "成交價";
            OptionQuoteGrid.Cols[i].Name = "P_Price";
            OptionQuoteGrid.Cols[i].DataType = typeof(float);
            OptionQuoteGrid.Cols[i].Width = 45;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "理論價";
            OptionQuoteGrid.Cols[i].Name = "P_TPrice";
            OptionQuoteGrid.Cols[i].DataType = typeof(float);
            OptionQuoteGrid.Cols[i].Width = 45;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "口數";
            OptionQuoteGrid.Cols[i].Name = "P_OILots";
            OptionQuoteGrid.Cols[i].DataType = typeof(int);
            OptionQuoteGrid.Cols[i].Format = "0";
            OptionQuoteGrid.Cols[i].Width = 35;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "買賣";
            OptionQuoteGrid.Cols[i].Name = "P_OIBS";
            OptionQuoteGrid.Cols[i].DataType = typeof(string);
            OptionQuoteGrid.Cols[i].Width = 30;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "IMV(%)";
            OptionQuoteGrid.Cols[i].Name = "P_CusIMV";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 50;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "Gamma";
            OptionQuoteGrid.Cols[i].Name = "P_CusGamma";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.000000";
            OptionQuoteGrid.Cols[i].Width = 60;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "總G(元)";
            OptionQuoteGrid.Cols[i].Name = "P_TCusGamma";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 50;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "Delta";
            OptionQuoteGrid.Cols[i].Name = "P_CusDelta";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 40;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "總D(元)";
            OptionQuoteGrid.Cols[i].Name = "P_TCusDelta";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 65;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "Vega";
            OptionQuoteGrid.Cols[i].Name = "P_CusVega";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 40;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "總V(元)";
            OptionQuoteGrid.Cols[i].Name = "P_TCusVega";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 65;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "Theta";
            OptionQuoteGrid.Cols[i].Name = "P_CusTheta";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 40;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "總T(元)";
            OptionQuoteGrid.Cols[i].Name = "P_TCusTheta";
            OptionQuoteGrid.Cols[i].DataType = typeof(double);
            OptionQuoteGrid.Cols[i].Format = "0.00";
            OptionQuoteGrid.Cols[i].Width = 65;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add(); i++;
            OptionQuoteGrid.Cols[i].Caption = "微調";
            OptionQuoteGrid.Cols[i].Name = "P_ShiftLots";
            OptionQuoteGrid.Cols[i].DataType = typeof(int);
            OptionQuoteGrid.Cols[i].Format = "0";
            OptionQuoteGrid.Cols[i].Width = 50;
            OptionQuoteGrid.Cols[i].TextAlign = TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[i].StyleFixed.BackColor = Color.LightBlue;

            // i ends at 28, so this sets the count to the 29 columns configured above.
            OptionQuoteGrid.Cols.Count = i + 1;

            //套用暫存的欄位設定
            TChangeStyleForm formChageStyle = new TChangeStyleForm(OptionQuoteGrid, true);
            // The saved column layout is applied before SyncColIndex, so the cached indexes match
            // the final column order.
            formChageStyle.ModifyField();
            SyncColIndex();
            // Only the strike column stays sortable, keeping the strike ordering of the view.
            foreach (Column c in OptionQuoteGrid.Cols)
                if (c.Name != "StrikePrice") c.AllowSorting = false;

            // The draw handler is attached last because it reads the col_ indexes that
            // SyncColIndex has just set.
            OptionQuoteGrid.DrawMode = DrawModeEnum.OwnerDraw;
            OptionQuoteGrid.OwnerDrawCell += new OwnerDrawCellEventHandler(OptionQuoteGrid_OwnerDrawCell);
            #endregion
        }

        /// <summary>
        /// Shows the end date and remaining days for a commodity and month without the settings
        /// offset; the label is cleared when no end date is found.
        /// </summary>
        private void showDueDay(string com, string month)
        {
            string endDate = null;
            double leftDay = 0;
            endDate = Formula.getEndDate(com, month);
            if (endDate != null)
            {
                leftDay = Formula.CalLeftDay(com, month, endDate);
                // Takes the first ten characters of endDate, so it needs at least ten; for example
                // 25 days left shows as "到期日:" + date + ",剩下 25 天".
                lbl_DueDay.Text = "到期日:" + endDate.Substring(0, 10) + ",剩下 " + leftDay + " 天";
            }
            else
                lbl_DueDay.Text = "";
        }

        /// <summary>
        /// Returns the time to expiry as a fraction of workDay and rewrites the due-day label to
        /// show the offset. Example: 30 days left, shiftDueDay 2 and workDay 252 give (30 + 2) /
        /// 252 ≈ 0.127. When no end date is found it returns 0 and leaves the label unchanged.
        /// </summary>
        private double CalDueDay(string com, string month)
        {
            string endDate = null;
            double leftDay = 0;
            endDate = Formula.getEndDate(com, month);
            if (endDate != null)
            {
                leftDay = Formula.CalLeftDay(com, month, endDate);
                lbl_DueDay.Text = "到期日:" + endDate.Substring(0, 10) + ",剩下 " + leftDay + "(校正" + shiftDueDay + ") => " + (leftDay + shiftDueDay) + " 天";
                // The cast makes this floating-point division, so 32 / 252 gives 0.127 rather than
                // 0.
                leftDay = (leftDay + shiftDueDay) / (double)workDay;
            }

            return leftDay;
        }



        /// <summary>
        /// On close, unsubscribes the call and put symbol of each strike still in the view, then
        /// disposes the view.
        /// </summary>
        private void BRIVATIX7408_Closed(object sender, System.EventArgs e)
        {
            if (DvOptionQuote.Count > 0)
            {
                // Two slots per strike: the call goes at i * 2 and the put at i * 2 + 1, so 3
                // strikes fill 6 entries.
                YesClntSym[] symL1 = new YesClntSym[DvOptionQuote.Count * 2];
                for (int i = 0; i < DvOptionQuote.Count; i++)
                {
                    symL1[i * 2] = new YesClntSym(1, lib.MonthEncode(DvOptionQuote[i]["Commodity"].ToString(), DvOptionQuote[i]["Month"].ToString(), DvOptionQuote[i]["StrikePrice"].ToString(), 'C'));
                    symL1[i * 2 + 1] = new YesClntSym(1, lib.MonthEncode(DvOptionQuote[i]["Commodity"].ToString(), DvOptionQuote[i]["Month"].ToString(), DvOptionQuote[i]["StrikePrice"].ToString(), 'P'));
                }
                Global.clsPushServer.UnRegSymL1(10, symL1);
            }
            // Runs even when the view is empty, so the view is disposed on every close.
            DvOptionQuote.Dispose();
        }

        /// <summary>
        /// Refilters the month list to the chosen commodity and then runs the month handler, so
        /// each commodity change also resubscribes and refilters the grid.
        /// </summary>
        private void comComno_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The value is joined directly into the filter text, so it must not contain a single
            // quote.
            DvMonth.RowFilter = "Com = '" + comComno.SelectedValue.ToString() + "'";
            if (comMonth.Items.Count > 0)
            {
                // Shows every month without scrolling.
                comMonth.MaxDropDownItems = comMonth.Items.Count;
                // Under Mono the refiltered list keeps no selection.
                if (comMonth.SelectedIndex < 0) comMonth.SelectedIndex = 0;
            }
            comMonth_SelectedIndexChanged(comMonth, EventArgs.Empty);
        }

        /// <summary>
        /// Moves the grid to the chosen commodity and month. It subscribes to all symbols of that
        /// series, sets the price format from the tick size, unsubscribes the strikes of the
        /// previous filter and then applies the new filter. The unsubscribe step has to run before
        /// RowFilter changes, because it reads the old rows from the view.
        /// </summary>
        private void comMonth_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (Global.DsCommodity.Tables[0].Select("[commodity] = '" + comComno.SelectedValue.ToString() + "' AND [month] = '" + comMonth.SelectedValue.ToString() + "'").Length > 0)
            {
                // The same Select runs three times; the array length and the rows come from
                // separate calls on the same filter text.
                YesClntSym[] symL1 = new YesClntSym[Global.DsCommodity.Tables[0].Select("[commodity] = '" + comComno.SelectedValue.ToString() + "' AND [month] = '" + comMonth.SelectedValue.ToString() + "'").Length];
                DataRow[] rows = Global.DsCommodity.Tables[0].Select("[commodity] = '" + comComno.SelectedValue.ToString() + "' AND [month] = '" + comMonth.SelectedValue.ToString() + "'");
                for (int i = 0; i < rows.Length; i++)
                {
                    symL1[i] = new YesClntSym(1, rows[i]["commodx"].ToString());
                }
                // Registers level-one quotes under code 10; the same code is used when
                // unregistering.
                Global.clsPushServer.RegSymL1(10, symL1);

                // The first row's tick size sets the decimals of the float price columns: for
                // example a tick of 0.05 gives "0.00", 0.5 gives "0.0", and 1 or more gives "0".
                double sPrice = Formula.getTickPrice(new TMessagePacket { Symbol = rows[0]["commodx"].ToString() });
                string sGrdFormat = "0";
                if (sPrice < 0.001)
                    sGrdFormat = "0.0000";
                else if (sPrice < 0.01)
                    sGrdFormat = "0.000";
                else if (sPrice < 0.1)
                    sGrdFormat = "0.00";
                else if (sPrice < 1)
                    sGrdFormat = "0.0";

                // Only float columns (traded and theoretical prices) get this format; Greek
                // columns keep their own formats.
                for (int i = 0; i < OptionQuoteGrid.Cols.Count; i++)
                    if (OptionQuoteGrid.Cols[i].DataType == typeof(float))
                    {
                        OptionQuoteGrid.Cols[i].Format = sGrdFormat;
                    }
            }

            // At this point the view still holds the previous selection's strikes, so these are
            // the symbols being released.
            if (DvOptionQuote.Count > 0)
            {
                YesClntSym[] symL1 = new YesClntSym[DvOptionQuote.Count * 2];
                for (int i = 0; i < DvOptionQuote.Count; i++)
                {
                    symL1[i * 2] = new YesClntSym(1, lib.MonthEncode(DvOptionQuote[i]["Commodity"].ToString(), DvOptionQuote[i]["Month"].ToString(), DvOptionQuote[i]["StrikePrice"].ToString(), 'C'));
                    symL1[i * 2 + 1] = new YesClntSym(1, lib.MonthEncode(DvOptionQuote[i]["Commodity"].ToString(), DvOptionQuote[i]["Month"].ToString(), DvOptionQuote[i]["StrikePrice"].ToString(), 'P'));
                }
                Global.clsPushServer.UnRegSymL1(10, symL1);
            }
            // After this the grid shows every strike of the new series; timer1_Tick later narrows
            // it with the price filters.
            DvOptionQuote.RowFilter = "[Commodity] = '" + comComno.SelectedValue.ToString() + "' AND [Month] = '" + comMonth.SelectedValue.ToString() + "'";
            showDueDay(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString());
        }

        /// <summary>
        /// Custom text for data cells: value columns draw normally, while the shift-lots columns
        /// show "--" for DBNull or zero. The strike column and fixed header rows are skipped first.
        /// </summary>
        private void OptionQuoteGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            if (e.Col == col_StrikePrice) return;

            if (e.Row < OptionQuoteGrid.Rows.Fixed) return;
            // Empty cells are left to the default drawing.
            if (OptionQuoteGrid[e.Row, e.Col] == null) return;

            // Each value column is listed here and left as drawn, so of the columns ShowGrid
            // defines only the two ShiftLots columns reach the else branch.
            if (e.Col == col_C_Price || e.Col == col_C_IMV || e.Col == col_C_TPrice || e.Col == col_C_Gamma || e.Col == col_C_Delta || e.Col == col_C_Vega || e.Col == col_C_Theta || e.Col == col_C_TGamma || e.Col == col_C_TDelta || e.Col == col_C_TVega || e.Col == col_C_TTheta || e.Col == col_C_OILots || e.Col == col_C_OIBS || e.Col == col_P_Price || e.Col == col_P_IMV || e.Col == col_P_TPrice || e.Col == col_P_Gamma || e.Col == col_P_Delta || e.Col == col_P_Vega || e.Col == col_P_Theta || e.Col == col_P_TGamma || e.Col == col_P_TDelta || e.Col == col_P_TVega || e.Col == col_P_TTheta || e.Col == col_P_OILots || e.Col == col_P_OIBS)
            {
            }
            else
            {
                // ShiftLots stays DBNull until a target is set, so rows without a calculation show
                // "--" here.
                if (e.Col == col_C_ShiftLots || e.Col == col_P_ShiftLots)
                {
                    if (OptionQuoteGrid[e.Row, e.Col] == System.DBNull.Value)
                    {
                        e.Text = "--";
                        return;
                    }
                }
                // Zero in an int, double or float column is drawn as "--"; the column's DataType
                // decides which conversion is used.
                if ((OptionQuoteGrid.Cols[e.Col].DataType == typeof(int) && Convert.ToInt32(OptionQuoteGrid[e.Row, e.Col]) == 0) || (OptionQuoteGrid.Cols[e.Col].DataType == typeof(double) && Convert.ToDouble(OptionQuoteGrid[e.Row, e.Col]) == 0) || (OptionQuoteGrid.Cols[e.Col].DataType == typeof(float) && Convert.ToSingle(OptionQuoteGrid[e.Row, e.Col]) == 0)) e.Text = "--";
            }
        }

        /// <summary>
        /// Estimates implied volatility with Newton's method on the Black-Scholes price with rate r
        /// and time t, using vega as the derivative. It starts at sigma 0.3 and takes at most four
        /// steps, returning the last sigma whether or not the tolerance was met. Example step:
        /// model 120 against market 100 with vega 2000 moves sigma from 0.30 to 0.29.
        /// </summary>
        private double AAIMV(double s, double X, double r, double t, double p, char cp)
        {
            double d, d2;
            double initialSigma, sigma;
            double price, vega;
            int iterCount;

            initialSigma = 0.3;

            sigma = initialSigma;
            // The loop bound fixes the iteration count at four; raising it costs more work per
            // strike on each refresh.
            for (iterCount = 1; iterCount <= 4; iterCount++)
            {
                // Standard d1 and d2; t must be positive, since sigma times the root of t is the
                // divisor.
                d = (Math.Log(s / X) + (r + sigma * sigma * 0.5) * t) / (sigma * Math.Sqrt(t));
                d2 = d - sigma * Math.Sqrt(t);
                if (cp == 'C')
                    price = s * SNorm(d) - X * SNorm(d2) / Math.Exp(r * t);
                else
                    price = X * SNorm(-d2) / Math.Exp(r * t) - s * SNorm(-d);
                // Vega per unit sigma: s times the normal density of d times the root of t, where
                // 6.28318536 is 2π.
                vega = 1 / Math.Sqrt(6.28318536) / Math.Exp(d * d * 0.5) * s * Math.Sqrt(t);

                // The ratio is the size of the next Newton step, so the loop stops once sigma
                // would move by less than 0.0001.
                if (Math.Abs((price - p) / vega) < 0.0001)
                    break; //找到IV就結束，價差誤差金額在0.01兩倍之內(利用價差和vega商判斷)
                sigma = sigma - (price - p) / vega;
            }
            return sigma;
        }

        /// <summary>
        /// Standard normal density; for example FNorm(0) = 1/√(2π) ≈ 0.3989.
        /// </summary>
        private double FNorm(double z)
        {
            return (1 / Math.Sqrt((2 * Math.PI)) / Math.Exp((z * z * 0.5)));
        }
        /// <summary>
        /// Approximates the standard normal cumulative distribution with a fifth-degree polynomial
        /// in t times the density; c2 is the root of 2π.
        /// </summary>
        private double SNorm(double z)
        {
            double c2 = 2.506628;
            double b1 = 0.3193815;
            double b2 = -0.3565638;
            double b3 = 1.7814779;
            double b4 = -1.821256;
            double b5 = 1.3302744;
            int sign;

            // Works on the absolute value of z and mirrors the result by sign, so SNorm(-z) = 1 -
            // SNorm(z).
            if (z >= 0)
                sign = 1;
            else
                sign = -1;
            double t = 1 / (1 + 0.2316419 * sign * z);
            // At z = 0, t is 1, the coefficients sum to 1.253312, and 1.253312 / 2.506628 = 0.5,
            // so the result is 0.5.
            return 0.5 + sign * (0.5 - Math.Exp(-z * z / 2) / c2 * (t * (b1 + t * (b2 + t * (b3 + t * (b4 + t * b5))))));
        }

        /// <summary>
        /// Recalculates the whole sheet. It reads the futures price, derives t, narrows the view by
        /// traded price, then for each strike fills theoretical prices, implied volatility, Greeks
        /// and the account's position values. It ends each row with target shift lots and running
        /// totals. Any exception inside a row is caught, leaving that row partly updated, and the
        /// loop goes on to the next strike.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)//顯示倉位
        {
            //顯示期貨參考價
            string symbol = Global.FITX1stSymbol;
            // The futures price comes from the row keyed by Global.FITX1stSymbol; with no row or a
            // zero price the method returns before changing anything.
            DataRow row = Global.Ds.Tables[0].Rows.Find(symbol);
            double s = 0;
            if (row != null)
                s = Convert.ToDouble(row["price"]);
            if (s == 0) return;

            lb_future_price.Text = "期貨位置:" + s;

            // Needs an account, commodity and month selected; otherwise nothing past the futures
            // label is updated.
            if (UcGroupAccount.combo_Actno.SelectedValue == null) return;
            if (comComno.SelectedValue == null) return;
            if (comMonth.SelectedValue == null) return;

            string account = UcGroupAccount.combo_Actno.SelectedValue.ToString();
            string com = comComno.SelectedValue.ToString();
            string month = comMonth.SelectedValue.ToString();

            // The rate is fixed at zero, so every discount factor is 1 and the rate terms of theta
            // drop out.
            double r = 0;
            // Also rewrites the due-day label with the offset applied.
            double t = CalDueDay(com, month);

            // Example with both filters at 0.5: a strike with a call at 0.3 and a put at 0 is
            // hidden, while one with a call at 0.3 and a put at 1 stays.
            DvOptionQuote.RowFilter = "[Commodity] = '" + com + "' AND [Month] = '" + month + "' AND ([C_Price] > " + c_filter + " OR [P_Price] > " + p_filter + ")";

            #region Calculate
            // Running totals over all strikes, in the same units as the TCus columns.
            double sumCusGamma = 0, sumCusDelta = 0, sumCusVega = 0, sumCusTheta = 0;//使用者組合
            // Each position Greek is multiplied by this value per lot.
            int vMultiple = 50;
            // Copied once into a table with the account, commodity and month filter; each strike
            // then filters this smaller table.
            DataTable dt = new DataView(Global.OIReport,
                                        "Account='" + UcGroupAccount.combo_Actno.SelectedValue + "' AND Com='" + com + "' AND Month='" + month + "'",
                                        "Account,Trader,CNFullName,BS",
                                        DataViewRowState.CurrentRows).ToTable();
            // Iterates the filtered view, so only strikes passing the price filter are written.
            foreach (System.Data.DataRowView oRow in DvOptionQuote)
            {
                double c_cusIMV = 0, p_cusIMV = 0;
                double c_d1 = 0, c_d2 = 0, c_pdf = 0, c_cdf = 0;
                double p_d1 = 0, p_d2 = 0, p_pdf = 0, p_cdf = 0;
                double c_cusGamma = 0, c_cusDelta = 0, c_cusVega = 0, c_cusTheta = 0;//customized
                double p_cusGamma = 0, p_cusDelta = 0, p_cusVega = 0, p_cusTheta = 0;//customized
                double price, c_price = 0, p_price = 0;
                int lots;
                string BS;

                double k;

                // Rows whose strike does not parse are skipped without touching their columns.
                if (!double.TryParse(oRow["StrikePrice"].ToString(), out k)) continue;

                // A DBNull or unparsable price parses as 0, the same as no trade.
                double.TryParse(oRow["C_Price"].ToString(), out c_price);
                double.TryParse(oRow["P_Price"].ToString(), out p_price);
                // The branches below keep the lower of the two prices and derive the other from
                // put-call parity with zero rate, c - p = s - k; when both prices are equal, both
                // are kept.
                try
                {
                    // Example: s 17000, k 16800, put 100 and no call trade give a call of 17000 -
                    // 16800 + 100 = 300.
                    if (c_price == 0 && p_price > 0)
                    {
                        c_price = s - k + p_price;
                        price = c_price;
                        p_price = p_price;
                        oRow["C_TPrice"] = price;
                        oRow["P_TPrice"] = p_price;
                    }
                    else if (c_price > 0 && p_price == 0)
                    {
                        // Example: s 17000, k 17100, call 80 and no put trade give a put of 17100
                        // + 80 - 17000 = 180.
                        p_price = k + c_price - s;
                        price = c_price;
                        p_price = p_price;
                        oRow["C_TPrice"] = price;
                        oRow["P_TPrice"] = p_price;
                    }
                    else if (c_price == 0 && p_price == 0)
                    {
                        // With neither side traded only the theoretical prices are zeroed; both
                        // Greek blocks below are skipped because both prices stay 0.
                        oRow["C_TPrice"] = 0;
                        oRow["P_TPrice"] = 0;
                    }
                    else if (p_price < c_price)
                    {
                        // The put is cheaper, so it is kept and the call is replaced by its parity
                        // value.
                        c_price = s - k + p_price;
                        price = c_price;
                        p_price = p_price;
                        oRow["C_TPrice"] = price;
                        oRow["P_TPrice"] = p_price;
                    }
                    else if (p_price > c_price)
                    {
                        // The call is cheaper, so it is kept and the put is replaced by its parity
                        // value.
                        p_price = k + c_price - s;
                        price = c_price;
                        p_price = p_price;
                        oRow["C_TPrice"] = price;
                        oRow["P_TPrice"] = p_price;
                    }
                    else if (p_price == c_price)
                    {
                        price = c_price;
                        p_price = p_price;
                        oRow["C_TPrice"] = price;
                        oRow["P_TPrice"] = p_price;
                    }
                    // Calculate C's part
                    if (c_price != 0)
                    {
                        // A derived price can come out negative, for example s 17000, k 18000, put
                        // 5 gives a call of -995, and only an exact zero skips this block.
                        c_cusIMV = AAIMV(s, k, r, t, c_price, 'C');
                        // Stored as a percentage: a sigma of 0.215 is written as 21.5.
                        oRow["C_CusIMV"] = Math.Round(c_cusIMV, 6) * 100;
                        // When this block is skipped the C Greek columns keep their earlier values
                        // while the locals stay 0, so the position figures below use 0.
                        c_d1 = (Math.Log(s / k) + (r + c_cusIMV * c_cusIMV * 0.5) * t) / (c_cusIMV * Math.Sqrt(t));
                        c_d2 = c_d1 - c_cusIMV * Math.Sqrt(t);
                        c_pdf = FNorm(c_d1);
                        c_cdf = SNorm(c_d1);

                        // Gamma per contract, rounded to six places to match the grid's "0.000000"
                        // format.
                        c_cusGamma = Math.Round(c_pdf / s / c_cusIMV / Math.Sqrt(t), 6);
                        oRow["C_CusGamma"] = c_cusGamma;

                        // Call delta is N(d1), between 0 and 1.
                        c_cusDelta = c_cdf;
                        oRow["C_CusDelta"] = c_cusDelta;

                        // Vega scaled by 1/100, per percentage point of volatility.
                        c_cusVega = s * c_pdf * Math.Sqrt(t) / 100;
                        oRow["C_CusVega"] = c_cusVega;

                        // Theta scaled by 1/252; with r at 0 only the first term remains.
                        c_cusTheta = ((-s * c_pdf * c_cusIMV / 2 / Math.Sqrt(t)) - r * k * SNorm(c_d2) / Math.Exp(r * t)) / 252;
                        oRow["C_CusTheta"] = c_cusTheta;
                    }

                    // Narrows the account's positions to this strike's calls.
                    DvOIReport = new DataView(dt,
                                          "Account='" + UcGroupAccount.combo_Actno.SelectedValue + "' AND Com='" + com + "' AND Month='" + month + "' AND StrikePrice = " + k + " AND CP = 'C'",
                                          "Account,Trader,CNFullName,BS",
                                          DataViewRowState.CurrentRows);
                    // Only the first matching row, in the view's sort order, supplies the lots and
                    // side.
                    if (DvOIReport.Count > 0)
                    {
                        lots = Convert.ToInt32(DvOIReport[0]["Lots"]);
                        BS = DvOIReport[0]["BS"].ToString();
                        oRow["C_OILots"] = lots;
                        oRow["C_OIBS"] = BS;
                        // Sells flip the sign and any other side counts as a buy: for example 3
                        // lots sold with gamma 0.0004 give -1 * 50 * 3 * 0.0004 = -0.06.
                        oRow["C_TCusGamma"] = (BS == "S" ? -1 : 1) * vMultiple * lots * c_cusGamma;
                        oRow["C_TCusDelta"] = (BS == "S" ? -1 : 1) * vMultiple * lots * c_cusDelta;
                        oRow["C_TCusVega"] = (BS == "S" ? -1 : 1) * vMultiple * lots * c_cusVega;
                        oRow["C_TCusTheta"] = (BS == "S" ? -1 : 1) * vMultiple * lots * c_cusTheta;

                        // The totals get exactly the values written to the row above.
                        sumCusGamma += (BS == "S" ? -1 : 1) * vMultiple * lots * c_cusGamma;
                        sumCusDelta += (BS == "S" ? -1 : 1) * vMultiple * lots * c_cusDelta;
                        sumCusVega += (BS == "S" ? -1 : 1) * vMultiple * lots * c_cusVega;
                        sumCusTheta += (BS == "S" ? -1 : 1) * vMultiple * lots * c_cusTheta;
                    }
                    else
                    {
                        // With no position the row shows 0 lots, "--" as the side and zero totals,
                        // so an earlier position does not linger.
                        oRow["C_OILots"] = 0;
                        oRow["C_OIBS"] = "--";
                        oRow["C_TCusGamma"] = 0;
                        oRow["C_TCusDelta"] = 0;
                        oRow["C_TCusVega"] = 0;
                        oRow["C_TCusTheta"] = 0;
                    }

                    // Calculate P's part
                    if (p_price != 0)
                    {
                        p_cusIMV = AAIMV(s, k, r, t, p_price, 'P');
                        oRow["P_CusIMV"] = Math.Round(p_cusIMV, 6) * 100;
                        p_d1 = (Math.Log(s / k) + (r + p_cusIMV * p_cusIMV * 0.5) * t) / (p_cusIMV * Math.Sqrt(t));
                        p_d2 = p_d1 - p_cusIMV * Math.Sqrt(t);
                        p_pdf = FNorm(p_d1);
                        // Put delta is -N(-d1), between -1 and 0; d1 and the density match the
                        // call formulas.
                        p_cdf = SNorm(-p_d1);

                        p_cusGamma = Math.Round(p_pdf / s / p_cusIMV / Math.Sqrt(t), 6);
                        oRow["P_CusGamma"] = p_cusGamma;

                        p_cusDelta = -p_cdf;
                        oRow["P_CusDelta"] = p_cusDelta;

                        p_cusVega = s * p_pdf * Math.Sqrt(t) / 100;
                        oRow["P_CusVega"] = p_cusVega;

                        // Put theta flips the sign of the rate term; with r at 0 it equals the
                        // call theta at the same volatility.
                        p_cusTheta = ((-s * p_pdf * p_cusIMV / 2 / Math.Sqrt(t)) + r * k * SNorm(-p_d2) / Math.Exp(r * t)) / 252;
                        oRow["P_CusTheta"] = p_cusTheta;
                    }

                    // Same lookup as the call side with CP = 'P'.
                    DvOIReport = new DataView(dt,
                                          "Account='" + UcGroupAccount.combo_Actno.SelectedValue + "' AND Com='" + com + "' AND Month='" + month + "' AND StrikePrice=" + k + " AND CP='P'",
                                          "Account,Trader,CNFullName,BS",
                                          DataViewRowState.CurrentRows);
                    if (DvOIReport.Count > 0)
                    {
                        lots = Convert.ToInt32(DvOIReport[0]["Lots"]);
                        BS = DvOIReport[0]["BS"].ToString();
                        oRow["P_OILots"] = lots;
                        oRow["P_OIBS"] = BS;
                        oRow["P_TCusGamma"] = (BS == "S" ? -1 : 1) * vMultiple * lots * p_cusGamma;
                        oRow["P_TCusDelta"] = (BS == "S" ? -1 : 1) * vMultiple * lots * p_cusDelta;
                        oRow["P_TCusVega"] = (BS == "S" ? -1 : 1) * vMultiple * lots * p_cusVega;
                        oRow["P_TCusTheta"] = (BS == "S" ? -1 : 1) * vMultiple * lots * p_cusTheta;

                        sumCusGamma += (BS == "S" ? -1 : 1) * vMultiple * lots * p_cusGamma;
                        sumCusDelta += (BS == "S" ? -1 : 1) * vMultiple * lots * p_cusDelta;
                        sumCusVega += (BS == "S" ? -1 : 1) * vMultiple * lots * p_cusVega;
                        sumCusTheta += (BS == "S" ? -1 : 1) * vMultiple * lots * p_cusTheta;
                    }
                    else
                    {
                        oRow["P_OILots"] = 0;
                        oRow["P_OIBS"] = "--";
                        oRow["P_TCusGamma"] = 0;
                        oRow["P_TCusDelta"] = 0;
                        oRow["P_TCusVega"] = 0;
                        oRow["P_TCusTheta"] = 0;
                    }

                    // Runs only after a shift button has set a target; otherwise the ShiftLots
                    // columns keep their values or stay DBNull.
                    if (targetDelta != 0 || targetGamma != 0)
                    {
                        double targetValue = 0;
                        double c_valueOfOneLot = 0;
                        double p_valueOfOneLot = 0;

                        // chcek targetType
                        if (targetGamma != 0)
                        {
                            // Gamma wins when both are set, though the button handlers keep only
                            // one nonzero.
                            targetValue = targetGamma;
                            c_valueOfOneLot = c_cusGamma;
                            p_valueOfOneLot = p_cusGamma;
                        }
                        else if (targetDelta != 0)
                        {
                            targetValue = targetDelta;
                            c_valueOfOneLot = c_cusDelta;
                            p_valueOfOneLot = p_cusDelta;
                        }

                        // Lots needed to reach the target with one side at this strike: target 0.5
                        // and call gamma 0.00025 give 0.5 / 0.00025 = 2000; a zero Greek leaves
                        // the column untouched.
                        if (c_valueOfOneLot != 0)
                            oRow["C_ShiftLots"] = targetValue / c_valueOfOneLot;
                        if (p_valueOfOneLot != 0)
                            oRow["P_ShiftLots"] = targetValue / p_valueOfOneLot;
                    }

                    // Updated after every row, so the labels end with the full sums. Rounding to
                    // one place and then formatting with no decimals gives, for example, 1234.56 →
                    // "1,235"; a total of exactly 0 formats as an empty string.
                    lb_total_gamma.Text = "總Gamma:" + Math.Round(sumCusGamma, 1).ToString("###,###,###,###");
                    lb_total_delta.Text = "總Delta:" + Math.Round(sumCusDelta, 1).ToString("###,###,###,###");
                    lb_total_vega.Text = "總Vega:" + Math.Round(sumCusVega, 1).ToString("###,###,###,###");
                    lb_total_theta.Text = "總Theta:" + Math.Round(sumCusTheta, 1).ToString("###,###,###,###");
                }
                catch (System.Exception)
                {
                }
            }
            #endregion
        }

        private void btn_Apply_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens the column settings dialog; after OK the cached indexes are resynced before
        /// redrawing, because the dialog can reorder columns.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            TChangeStyleForm fSetting = new TChangeStyleForm(this.OptionQuoteGrid, true);
            if (fSetting.ShowDialog() == DialogResult.OK)
            {
                SyncColIndex();
                OptionQuoteGrid.Refresh();
            }
        }

        /// <summary>
        /// On a left click in a data row, works out the side and symbol of the clicked strike.
        /// </summary>
        private void OptionQuoteGrid_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Both the hit-tested row and the current row must be below the fixed header.
                if (OptionQuoteGrid.HitTest(e.X, e.Y).Row < OptionQuoteGrid.Rows.Fixed) return;
                if (OptionQuoteGrid.Row < OptionQuoteGrid.Rows.Fixed) return;

                char cp = ' ';
                // The side comes from the current column's position against the strike column, so
                // it relies on the strike column staying between the call and put halves.
                if (OptionQuoteGrid.Col < OptionQuoteGrid.Cols["StrikePrice"].Index)
                {
                    cp = 'C';
                }
                else
                {
                    cp = 'P';
                }

                // The packet is filled with the order status, side and encoded symbol of the
                // current strike.
                TMessagePacket oIn = new TMessagePacket();
                oIn.Status = "Order";
                oIn.CP = cp;
                oIn.Symbol = lib.MonthEncode(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString(), OptionQuoteGrid[OptionQuoteGrid.Row, "StrikePrice"].ToString(), cp);
            }
        }

        /// <summary>
        /// Exports the grid's contents to CSV through the base form.
        /// </summary>
        private void but_Ex_Click(object sender, System.EventArgs e)
        {
            SaveGridToCsvFile(OptionQuoteGrid, "選擇權報價表");
        }

        /// <summary>
        /// Handles the grid's context-menu commands by building a packet for the current strike and
        /// side and passing it to Global.frmMain.OpenForm. The column-settings command returns
        /// early, skipping both OpenForm and the base handler; menus from any other control go
        /// straight to the base handler.
        /// </summary>
        public override void OnContactMenuClick(object sender, System.EventArgs e)
        {
            // Compares the source control's type name, so only menus opened from a C1FlexGrid are
            // handled here.
            if (((System.Windows.Forms.MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
            {
                TMessagePacket oIn = new TMessagePacket();
                char cp = ' ';
                // As in the mouse handler, columns left of the strike are calls and the rest are
                // puts.
                if ((OptionQuoteGrid.Col < OptionQuoteGrid.Cols["StrikePrice"].Index))
                {
                    cp = 'C';
                }
                else
                {
                    cp = 'P';
                }

                switch (((System.Windows.Forms.MenuItem)sender).Text)
                {
                    case "我要買":
                        oIn.Status = "Order";
                        // Inside this case the comparison is always true, so the type is "B"; the
                        // sell case below gives "S" the same way.
                        oIn.Type = ((System.Windows.Forms.MenuItem)sender).Text == "我要買" ? "B" : "S";
                        oIn.Price = OptionQuoteGrid[OptionQuoteGrid.Row, cp.ToString() + "_AskPrice"].ToString();
                        break;
                    case "我要賣":
                        oIn.Status = "Order";
                        oIn.Type = ((System.Windows.Forms.MenuItem)sender).Text == "我要買" ? "B" : "S";
                        oIn.Price = OptionQuoteGrid[OptionQuoteGrid.Row, cp.ToString() + "_BidPrice"].ToString();
                        break;
                    case "五檔報價":
                        oIn.Status = "FiveQuote";
                        oIn.FormID = "74041";
                        break;
                    case "即時走勢圖":
                        oIn.Status = "TSQuote";
                        oIn.FormID = "7405";
                        break;
                    // Uses the side's traded price when it is above zero; otherwise it falls back
                    // to the reference price column.
                    case "造市下單":
                        oIn.Status = "TSQuote";
                        oIn.FormID = "7902";
                        if (Convert.ToDouble(OptionQuoteGrid[OptionQuoteGrid.Row, cp.ToString() + "_Price"]) > 0)
                            oIn.Price = OptionQuoteGrid[OptionQuoteGrid.Row, cp.ToString() + "_Price"].ToString();
                        else
                            oIn.Price = OptionQuoteGrid[OptionQuoteGrid.Row, cp.ToString() + "_ReferencePrice"].ToString();
                        break;
                    // Reuses the settings dialog, which resyncs column indexes itself.
                    case "欄位設定":
                        button1_Click(null, null);
                        return;
                    default:
                        break;
                }

                // Commands with no case of their own still reach OpenForm, with only the symbol
                // set.
                oIn.Symbol = lib.MonthEncode(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString(), OptionQuoteGrid[OptionQuoteGrid.Row, "StrikePrice"].ToString(), cp);
                Global.frmMain.OpenForm(oIn);
            }
            base.OnContactMenuClick(sender, e);
        }

        /// <summary>
        /// After a column drag, writes the grid layout back into the saved settings and then
        /// refreshes the cached indexes so cell drawing follows the moved columns.
        /// </summary>
        public override void FlexGrid_AfterDragColumn(object sender, DragRowColEventArgs e)
        {
            TChangeStyleForm formChageStyle = new TChangeStyleForm((C1FlexGrid)sender, true);
            formChageStyle.UpdateTableByGrid();
            formChageStyle.SaveColumnSetting();
            SyncColIndex();
        }

        /// <summary>
        /// Looks up each column by name; every name must exist in the grid, so renaming a column in
        /// ShowGrid also means changing it here.
        /// </summary>
        private void SyncColIndex()
        {
            col_StrikePrice = this.OptionQuoteGrid.Cols["StrikePrice"].Index;
            col_C_Price = this.OptionQuoteGrid.Cols["C_Price"].Index;
            col_P_Price = this.OptionQuoteGrid.Cols["P_Price"].Index;
            col_C_Gamma = this.OptionQuoteGrid.Cols["C_CusGamma"].Index;
            col_P_Gamma = this.OptionQuoteGrid.Cols["P_CusGamma"].Index;
            col_C_TGamma = this.OptionQuoteGrid.Cols["C_TCusGamma"].Index;
            col_P_TGamma = this.OptionQuoteGrid.Cols["P_TCusGamma"].Index;
            col_C_IMV = this.OptionQuoteGrid.Cols["C_CusIMV"].Index;
            col_P_IMV = this.OptionQuoteGrid.Cols["P_CusIMV"].Index;
            col_C_TPrice = this.OptionQuoteGrid.Cols["C_TPrice"].Index;
            col_P_TPrice = this.OptionQuoteGrid.Cols["P_TPrice"].Index;

            col_C_OILots = this.OptionQuoteGrid.Cols["C_OILots"].Index;
            col_P_OILots = this.OptionQuoteGrid.Cols["P_OILots"].Index;
            col_C_Delta = this.OptionQuoteGrid.Cols["C_CusDelta"].Index;
            col_P_Delta = this.OptionQuoteGrid.Cols["P_CusDelta"].Index;
            col_C_TDelta = this.OptionQuoteGrid.Cols["C_TCusDelta"].Index;
            col_P_TDelta = this.OptionQuoteGrid.Cols["P_TCusDelta"].Index;
            col_C_Vega = this.OptionQuoteGrid.Cols["C_CusVega"].Index;
            col_P_Vega = this.OptionQuoteGrid.Cols["P_CusVega"].Index;
            col_C_TVega = this.OptionQuoteGrid.Cols["C_TCusVega"].Index;
            col_P_TVega = this.OptionQuoteGrid.Cols["P_TCusVega"].Index;
            col_C_Theta = this.OptionQuoteGrid.Cols["C_CusTheta"].Index;
            col_P_Theta = this.OptionQuoteGrid.Cols["P_CusTheta"].Index;
            col_C_TTheta = this.OptionQuoteGrid.Cols["C_TCusTheta"].Index;
            col_P_TTheta = this.OptionQuoteGrid.Cols["P_TCusTheta"].Index;

            col_C_OIBS = this.OptionQuoteGrid.Cols["C_OIBS"].Index;
            col_P_OIBS = this.OptionQuoteGrid.Cols["P_OIBS"].Index;

            col_C_ShiftLots = this.OptionQuoteGrid.Cols["C_ShiftLots"].Index;
            col_P_ShiftLots = this.OptionQuoteGrid.Cols["P_ShiftLots"].Index;
        }

        #region Override TBrivatixForm TitleBar Event
        /// <summary>
        /// 設定更改
        /// </summary>
        public override void TitleBarButton_SettingChange()
        {
            int tmp1;
            // Each setting is parsed into its field; on failure the stored text is reset to the
            // default and a message is shown, but the field keeps its previous value.
            if (int.TryParse(GetSettingItem<string>("到期日校正"), out tmp1))
            {
                shiftDueDay = tmp1;
            }
            else
            {
                SetSettingItem("到期日校正", "0");
                MessageBox.Show("到期日校正應為一數值，重設為預設值");
            }

            // This starting value is replaced by TryParse, which writes 0 on failure, so the field
            // only changes when parsing succeeds.
            int tmp2 = 252;
            if (int.TryParse(GetSettingItem<string>("工作天數"), out tmp2))
            {
                workDay = tmp2;
            }
            else
            {
                SetSettingItem("工作天數", "252");
                MessageBox.Show("工作天數應為一正整數，重設為預設值");
            }

            // The price filters feed the RowFilter built in timer1_Tick.
            double val1 = 0.5;
            if (double.TryParse(GetSettingItem<string>("C成交價過濾"), out val1))
            {
                c_filter = val1;
            }
            else
            {
                SetSettingItem("C成交價過濾", "0.5");
                MessageBox.Show("C成交價過濾為一正數，重設為預設值");
            }

            double val2 = 0.5;
            if (double.TryParse(GetSettingItem<string>("P成交價過濾"), out val2))
            {
                p_filter = val2;
            }
            else
            {
                SetSettingItem("P成交價過濾", "0.5");
                MessageBox.Show("P成交價過濾為一正數，重設為預設值");
            }
            
        }
        /// <summary>
        /// 預設值
        /// </summary>
        public override void TitleBarButton_Default()
        {
            // Re-registers all setting items with their defaults.
            SettingInit(true);
        }
        /// <summary>
        /// 按鈕一事件
        /// </summary>
        public override void TitleBarButton_Button1()
        {
            // The title-bar button 1 exports the grid to CSV, standing in for the hidden but_Ex
            // button.
            but_Ex_Click(null, null);
        }
        /// <summary>
        /// 按鈕二事件
        /// </summary>
        public override void TitleBarButton_Button2()
        {
            // The title-bar button 2 opens the column dialog, standing in for the hidden button1.
            button1_Click(null, null);
        }

        /// <summary>
        /// Registers two title-bar buttons and four text settings with their default values; the
        /// flag is passed on to InitSettingItem and is true only from TitleBarButton_Default.
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            InitSettingItem("Button1", "報表", "產生", "true", setDefault);
            InitSettingItem("Button2", "欄位", "設定", "true", setDefault);
            // These four keys must match the names read in TitleBarButton_SettingChange exactly.
            InitSettingItem("String", "到期日校正", "0", "true", setDefault);
            InitSettingItem("String", "工作天數", "252", "true", setDefault);
            InitSettingItem("String", "C成交價過濾", "0.5", "true", setDefault);
            InitSettingItem("String", "P成交價過濾", "0.5", "true", setDefault);
        }
        #endregion
    }
    #endregion
}
