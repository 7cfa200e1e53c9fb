/*
 * Shows a live option chain for one commodity and expiry month in a single grid, with call columns
 * left of a central strike-price column and put columns mirrored to its right. On load the columns
 * are built over an initially empty view of the shared option quote table. Choosing a commodity
 * refilters the month list, and the month handler then registers the pair's symbols through
 * Global.clsPushServer, unregisters the strikes shown before, refilters the view and updates the
 * expiry label. Cell painting compares each price with its reference, topmost and bottommost price
 * columns to pick colors, styles and arrows, using column indexes cached by SyncColIndex that must
 * be refreshed whenever columns move. Clicks and context-menu choices turn the current cell into a
 * TMessagePacket for Global.frmMain to open an order, quote or chart window, and closing the form
 * unregisters the strikes still in view.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace BRIVATIX
{
    /// <summary>
    /// Options quote form built on TBrivatixForm. Its grid is bound to the DvOptionQuote view, so
    /// each grid row is one row of Global.DsOptionQuote.Tables[0] and carries both the call (C_)
    /// and put (P_) fields of one strike.
    /// </summary>
    public class BRIVATIX7402 : TBrivatixForm
    {
        /// <summary>
        /// View over Global.DtCommodityDistinct limited to rows whose CP is 'C'. It is the
        /// commodity combo's data source, ordered by SortIndex.
        /// </summary>
        private DataView DvCom;
        /// <summary>
        /// View over Global.DtMonthDistinct. It starts with the always-false filter "1=2" and is
        /// refiltered by commodity each time the commodity selection changes.
        /// </summary>
        private DataView DvMonth;

        /// <summary>
        /// Grid data source. It starts empty through "1=2" and is then filtered to the selected
        /// commodity and month. Its current rows also serve as the list of symbols to unregister
        /// when the selection changes or the form closes.
        /// </summary>
        private DataView DvOptionQuote;

        /// <summary>
        /// Cached grid positions of the strike column and the call/put bid, ask, last and change
        /// columns, read by OptionQuoteGrid_OwnerDrawCell on every paint. SyncColIndex fills them
        /// by column name and must run again after anything reorders columns; otherwise cells would
        /// be painted by the rules of their old positions.
        /// </summary>
        private int col_StrikePrice;
        private int col_C_BidPrice;
        private int col_C_AskPrice;
        private int col_C_Price;
        private int col_C_Diff;
        private int col_P_BidPrice;
        private int col_P_AskPrice;
        private int col_P_Price;
        private int col_P_Diff;

        /// <summary>
        /// Designer container, disposed with the form when it exists.
        /// </summary>
        private System.ComponentModel.Container components;
        private C1.Win.C1FlexGrid.C1FlexGrid OptionQuoteGrid;
        /// <summary>
        /// Column-setting button. It is hidden, so its handler is reached through
        /// TitleBarButton_Button2 and the "欄位設定" menu item instead.
        /// </summary>
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lbl_HisVol;
        private System.Windows.Forms.ComboBox comMonth;
        private System.Windows.Forms.ComboBox comComno;
        private System.Windows.Forms.Label lbl_DueDay;
        private System.Windows.Forms.Panel Option_Panel;
        /// <summary>
        /// Hidden export button; TitleBarButton_Button1 runs the same CSV export.
        /// </summary>
        private System.Windows.Forms.Button but_Ex;
        /// <summary>
        /// Context menus passed to AddFlexGridEvent in the constructor; clicks on their items
        /// arrive in OnContactMenuClick.
        /// </summary>
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.ContextMenu contextMenu2;

        /// <summary>
        /// Sets Is顯示右上小框 before InitializeComponent runs, then hooks the base form's grid events
        /// and the two context menus. AddFlexGridEvent must follow InitializeComponent, because the
        /// grid and menus are created there.
        /// </summary>
        public BRIVATIX7402()
        {
            Is顯示右上小框 = false;

            InitializeComponent();

            AddFlexGridEvent(OptionQuoteGrid, contextMenu1, contextMenu2);
        }//public BRIVATIX7402()

        /// <summary>
        /// Releases designer components only when called through Dispose rather than from a
        /// finalizer, then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }//protected override void Dispose(bool disposing)

        /// <summary>
        /// Designer layout: a top panel holds the commodity and month combos, the two labels and
        /// the buttons, above a grid that fills the rest. The grid is added to Controls before the
        /// panel, so WinForms docks the panel first at the top and the grid fills the remaining
        /// area. BeginInit/EndInit and Suspend/ResumeLayout bracket the setup so the grid and panel
        /// apply their settings in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7402));
            this.OptionQuoteGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.button1 = new System.Windows.Forms.Button();
            this.lbl_HisVol = new System.Windows.Forms.Label();
            this.comMonth = new System.Windows.Forms.ComboBox();
            this.comComno = new System.Windows.Forms.ComboBox();
            this.lbl_DueDay = new System.Windows.Forms.Label();
            this.Option_Panel = new System.Windows.Forms.Panel();
            this.but_Ex = new System.Windows.Forms.Button();
            this.btnSetting = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OptionQuoteGrid)).BeginInit();
            this.Option_Panel.SuspendLayout();
            this.SuspendLayout();
            this.OptionQuoteGrid.AllowEditing = false;
            this.OptionQuoteGrid.AutoResize = false;
            this.OptionQuoteGrid.BackColor = System.Drawing.SystemColors.Window;
            this.OptionQuoteGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.OptionQuoteGrid.ColumnInfo = "0,0,0,0,0,95,Columns:";
            this.OptionQuoteGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OptionQuoteGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OptionQuoteGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.OptionQuoteGrid.Location = new System.Drawing.Point(0, 22);
            this.OptionQuoteGrid.Name = "OptionQuoteGrid";
            this.OptionQuoteGrid.Rows.Count = 2;
            this.OptionQuoteGrid.ShowSort = false;
            this.OptionQuoteGrid.Size = new System.Drawing.Size(357, 399);
            this.OptionQuoteGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("OptionQuoteGrid.Styles"));
            this.OptionQuoteGrid.TabIndex = 7;
            this.OptionQuoteGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OptionQuoteGrid_MouseUp);
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Font = new System.Drawing.Font("新細明體", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(136)));
            this.button1.Location = new System.Drawing.Point(631, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 20);
            this.button1.TabIndex = 3;
            this.button1.Text = "畫面設定";
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.lbl_HisVol.Location = new System.Drawing.Point(345, 4);
            this.lbl_HisVol.Name = "lbl_HisVol";
            this.lbl_HisVol.Size = new System.Drawing.Size(120, 16);
            this.lbl_HisVol.TabIndex = 5;
            this.lbl_HisVol.Text = "歷史波動率:";
            this.comMonth.ItemHeight = 12;
            this.comMonth.Location = new System.Drawing.Point(122, 0);
            this.comMonth.Name = "comMonth";
            this.comMonth.Size = new System.Drawing.Size(66, 20);
            this.comMonth.TabIndex = 2;
            this.comComno.ItemHeight = 12;
            this.comComno.Location = new System.Drawing.Point(0, 0);
            this.comComno.Name = "comComno";
            this.comComno.Size = new System.Drawing.Size(120, 20);
            this.comComno.TabIndex = 1;
            this.lbl_DueDay.Location = new System.Drawing.Point(191, 4);
            this.lbl_DueDay.Name = "lbl_DueDay";
            this.lbl_DueDay.Size = new System.Drawing.Size(155, 16);
            this.lbl_DueDay.TabIndex = 4;
            this.Option_Panel.BackColor = System.Drawing.SystemColors.Control;
            this.Option_Panel.Controls.Add(this.btnSetting);
            this.Option_Panel.Controls.Add(this.but_Ex);
            this.Option_Panel.Controls.Add(this.button1);
            this.Option_Panel.Controls.Add(this.lbl_HisVol);
            this.Option_Panel.Controls.Add(this.comMonth);
            this.Option_Panel.Controls.Add(this.comComno);
            this.Option_Panel.Controls.Add(this.lbl_DueDay);
            this.Option_Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Option_Panel.Location = new System.Drawing.Point(0, 0);
            this.Option_Panel.Name = "Option_Panel";
            this.Option_Panel.Size = new System.Drawing.Size(357, 22);
            this.Option_Panel.TabIndex = 0;
            this.but_Ex.Cursor = System.Windows.Forms.Cursors.Hand;
            this.but_Ex.Dock = System.Windows.Forms.DockStyle.Right;
            this.but_Ex.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.but_Ex.Image = ((System.Drawing.Image)(resources.GetObject("but_Ex.Image")));
            this.but_Ex.Location = new System.Drawing.Point(325, 0);
            this.but_Ex.Name = "but_Ex";
            this.but_Ex.Size = new System.Drawing.Size(32, 22);
            this.but_Ex.TabIndex = 6;
            this.but_Ex.Visible = false;
            this.but_Ex.Click += new System.EventHandler(this.but_Ex_Click);
            this.btnSetting.BackgroundImage = Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.Dock = DockStyle.Right;
            this.btnSetting.FlatStyle = FlatStyle.Popup;
            this.btnSetting.Font = new Font("新細明體", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(305, 0);
            this.btnSetting.Margin = new Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new Size(20, 22);
            this.btnSetting.TabIndex = 76;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new EventHandler(this.btnSetting_Click);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(357, 421);
            this.Controls.Add(this.OptionQuoteGrid);
            this.Controls.Add(this.Option_Panel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX7402";
            this.Text = "BRIVATIX[7402]選擇權報價";
            this.Closed += new System.EventHandler(this.BRIVATIX7402_Closed);
            this.Load += new System.EventHandler(this.BRIVATIX7402_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OptionQuoteGrid)).EndInit();
            this.Option_Panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }//private void InitializeComponent()

        /// <summary>
        /// Runs once when the form loads. It registers the title-bar settings, builds the grid
        /// columns and binds both combos. It then selects the first commodity, which cascades into
        /// the month filter and the quote filter.
        /// </summary>
        private void BRIVATIX7402_Load(object sender, System.EventArgs e)
        {
            //造市商品選擇權行情報價
            SettingInit(false);

            //預設欄位
            ShowGrid();

            //到期月份
            DvMonth = new DataView(Global.DtMonthDistinct, "1=2", "Month", DataViewRowState.CurrentRows);
            // The data source is assigned before the handler is attached, so binding the list does
            // not itself invoke comMonth_SelectedIndexChanged.
            comMonth.DataSource = DvMonth;
            comMonth.ValueMember = "Month";
            comMonth.DisplayMember = "Month";
            comMonth.SelectedIndexChanged += new EventHandler(comMonth_SelectedIndexChanged);

            //屬性
            DvCom = new DataView(Global.DtCommodityDistinct, "CP = 'C'", "SortIndex", DataViewRowState.CurrentRows);
            // The commodity combo follows the same order: bind first, attach the handler second,
            // then drive the first selection explicitly below.
            comComno.DataSource = DvCom;
            comComno.ValueMember = "Com";
            comComno.DisplayMember = "Display";
            comComno.SelectedIndexChanged += new EventHandler(this.comComno_SelectedIndexChanged);

            // With no commodity rows nothing is selected, the month view keeps its "1=2" filter
            // and the grid stays empty.
            if (comComno.Items.Count > 0)
            {
                // Caps the drop-down height at ten entries. With 25 commodities, 10 show at a
                // time; with 4, all 4 show.
                comComno.MaxDropDownItems = Math.Min(comComno.Items.Count, 10);
                comComno.SelectedIndex = 0;
                // Called directly because binding may already have set index 0, and assigning the
                // same index raises no SelectedIndexChanged event. This call is what first filters
                // the months and the quotes.
                comComno_SelectedIndexChanged(comComno, EventArgs.Empty);
            }
            // Shows Global.sigma as a percentage, so a sigma of 0.25 is displayed as 25%.
            lbl_HisVol.Text = "歷史波動率:" + Convert.ToString(Global.sigma * 100.0) + "%";
        }//private void BRIVATIX7402_Load(object sender, System.EventArgs e)

        /// <summary>
        /// Builds every grid column in a fixed order: the call fields, then the strike column, then
        /// the same put fields mirrored. Each block configures the slot at the running ColIndex.
        /// After the last block the count is cut to the configured columns, ModifyField runs, the
        /// cached indexes are synced, sorting is limited to the strike column and owner drawing is
        /// switched on.
        /// </summary>
        private void ShowGrid()
        {
            // Running index of the column being configured. It starts at -1 so the first increment
            // makes it 0.
            int ColIndex = -1;

            // The always-false filter keeps the view empty until comMonth_SelectedIndexChanged
            // sets the real commodity and month filter. The sort puts strikes in ascending order
            // down the rows.
            DvOptionQuote = new DataView(Global.DsOptionQuote.Tables[0], "1=2", "[StrikePrice] ASC", DataViewRowState.CurrentRows);

            // Binds to the whole view with an empty data member. The column blocks below then name
            // and configure the grid columns.
            OptionQuoteGrid.SetDataBinding(DvOptionQuote, "");

            // Alternate rows get a light yellow background.
            OptionQuoteGrid.Styles["Alternate"].BackColor = Color.FromArgb(255, 255, 204);
            // Named styles that are looked up later by name. OwnerDrawCell swaps in "TopPrc" when
            // a price reaches its topmost price and "BtmPrc" when it reaches its bottommost, both
            // white text on colors from ColorSetting. "stk" is the strike column style.
            C1.Win.C1FlexGrid.CellStyle TopPrc = OptionQuoteGrid.Styles.Add("TopPrc");
            TopPrc.ForeColor = Color.White;
            TopPrc.BackColor = ColorSetting.Instance.ColorTopPrc;
            C1.Win.C1FlexGrid.CellStyle BtmPrc = OptionQuoteGrid.Styles.Add("BtmPrc");
            BtmPrc.ForeColor = Color.White;
            BtmPrc.BackColor = ColorSetting.Instance.ColorBtmPrc;
            C1.Win.C1FlexGrid.CellStyle StyleStrikePrice = OptionQuoteGrid.Styles.Add("stk");
            StyleStrikePrice.Font = new Font("Arial", 9, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(136)));
            StyleStrikePrice.ForeColor = Color.Black;
            StyleStrikePrice.BackColor = Color.FromArgb(210, 255, 210);

            // Call side starts here. Most blocks follow the same pattern: add a column, advance
            // ColIndex, then set caption, name, data type, width and alignment. The name matters
            // more than the caption, because SyncColIndex, the mouse and menu handlers and the
            // paint handler all find columns by these names.
            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "買量";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_BidSz";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(int);
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;
            // The bid-size column is tinted by the personal order side for this column. 'B' gives
            // light red, 'S' gives pale green, and any other value keeps the default back color.
            // OptionQuoteGrid_MouseUp uses the same setting as the order type when this column is
            // clicked.
            if (Global.PersonalSetting.BidSzOrderSide == 'B')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.FromArgb(255, 192, 192);
            }
            else if (Global.PersonalSetting.BidSzOrderSide == 'S')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.PaleGreen;
            }

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "買  價";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_BidPrice";
            // Price columns are typed float. comMonth_SelectedIndexChanged later gives every float
            // column the decimal format that suits the commodity's price level.
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 45;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;
            // Same tinting rule, driven by BidPriceOrderSide.
            if (Global.PersonalSetting.BidPriceOrderSide == 'B')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.FromArgb(255, 192, 192);
            }
            else if (Global.PersonalSetting.BidPriceOrderSide == 'S')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.PaleGreen;
            }

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "賣  價";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_AskPrice";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 45;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;
            // Same tinting rule, driven by AskPriceOrderSide.
            if (Global.PersonalSetting.AskPriceOrderSide == 'B')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.FromArgb(255, 192, 192);
            }
            else if (Global.PersonalSetting.AskPriceOrderSide == 'S')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.PaleGreen;
            }

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "賣量";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_AskSz";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(int);
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;
            // Same tinting rule, driven by AskSzOrderSide.
            if (Global.PersonalSetting.AskSzOrderSide == 'B')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.FromArgb(255, 192, 192);
            }
            else if (Global.PersonalSetting.AskSzOrderSide == 'S')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.PaleGreen;
            }

            // Last trade price. OwnerDrawCell shows it as "--" while the call's cumulative volume
            // is zero.
            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "成交價";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_Price";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 45;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;

            // Change column. OwnerDrawCell colors it by comparing the last price, not this value,
            // with the reference price, and prefixes an arrow.
            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "漲  跌";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_Diff";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 45;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;

            // Reference price, the baseline that every colored call cell is compared against. A
            // zero here leaves the row's call price cells in default colors.
            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "昨收價";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_ReferencePrice";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 45;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;

            // Hidden helper column (width 0) holding the price at or above which a call price cell
            // takes the TopPrc style. Unlike the visible blocks it does not call Cols.Add, so it
            // configures a slot already present in the collection.
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "C_TopmostPrice";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_TopmostPrice";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Width = 0;

            // Hidden counterpart used for the BtmPrc style, again configured without Cols.Add.
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "C_ButtommostPrice";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_ButtommostPrice";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Width = 0;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "理論價";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_TheoyPrice";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 45;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "權利金收入與支出";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_Premium";
            // Typed double, so the per-commodity price format applied to float columns does not
            // touch it.
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Width = 50;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;
            // Format "#" shows whole numbers without decimals. A zero would format as empty text,
            // but OwnerDrawCell paints zero values as "--" anyway.
            OptionQuoteGrid.Cols[ColIndex].Format = "#";

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "保證金";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_InitMargin";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Width = 50;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;
            OptionQuoteGrid.Cols[ColIndex].Format = "#";


            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "維持保證金";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_MaintainMargin";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Width = 70;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;
            OptionQuoteGrid.Cols[ColIndex].Format = "#";

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            // Open interest and volume are int columns, and OwnerDrawCell shows a zero in them as
            // "--".
            OptionQuoteGrid.Cols[ColIndex].Caption = "未平倉";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_OpenIntr";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(int);
            OptionQuoteGrid.Cols[ColIndex].Width = 50;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            // OwnerDrawCell also reads this column by name to decide whether the call's last price
            // and change have any trade behind them.
            OptionQuoteGrid.Cols[ColIndex].Caption = "成交量";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_CumVolume";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(int);
            OptionQuoteGrid.Cols[ColIndex].Width = 50;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "內含價值";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_IntrValue";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 60;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "時間價值";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_TimeValue";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 60;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            // Implied volatility and the Greeks are double columns with fixed formats. With
            // "0.00", a value of 0.5234 shows as 0.52.
            OptionQuoteGrid.Cols[ColIndex].Caption = "I.V";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_Vol";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Format = "0.00";
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "Delta";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_Delta";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Format = "0.00";
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "Gamma";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_Gamma";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            // Gamma keeps four decimals, so 0.01234 shows as 0.0123.
            OptionQuoteGrid.Cols[ColIndex].Format = "0.0000";
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "Theta";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_Theta";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Format = "0.00";
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "Vega";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_Vega";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Format = "0.00";
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "Rho";
            OptionQuoteGrid.Cols[ColIndex].Name = "C_Rho";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Format = "0.00";
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.Pink;


            // Strike column, the dividing line between call and put columns. The mouse and menu
            // handlers treat any column left of it as call, and the strike column itself or
            // anything to its right as put. OwnerDrawCell leaves it to default drawing. It has no
            // float DataType set, so the per-commodity price format never overrides its "0"
            // format.
            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "履約價";
            OptionQuoteGrid.Cols[ColIndex].Name = "StrikePrice";
            OptionQuoteGrid.Cols[ColIndex].Format = "0";
            OptionQuoteGrid.Cols[ColIndex].Width = 50;
            // Body and header share the "stk" style: bold Arial, black on light green.
            OptionQuoteGrid.Cols[ColIndex].Style = OptionQuoteGrid.Styles["stk"];
            OptionQuoteGrid.Cols[ColIndex].StyleFixed = OptionQuoteGrid.Styles["stk"];
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            // The put side mirrors the call side block for block, with light blue headers instead
            // of pink, and the same personal order-side tints apply.
            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "買量";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_BidSz";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(int);
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;
            if (Global.PersonalSetting.BidSzOrderSide == 'B')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.FromArgb(255, 192, 192);
            }
            else if (Global.PersonalSetting.BidSzOrderSide == 'S')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.PaleGreen;
            }

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "買  價";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_BidPrice";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 45;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;
            if (Global.PersonalSetting.BidPriceOrderSide == 'B')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.FromArgb(255, 192, 192);
            }
            else if (Global.PersonalSetting.BidPriceOrderSide == 'S')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.PaleGreen;
            }

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "賣  價";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_AskPrice";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 45;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;
            if (Global.PersonalSetting.AskPriceOrderSide == 'B')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.FromArgb(255, 192, 192);
            }
            else if (Global.PersonalSetting.AskPriceOrderSide == 'S')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.PaleGreen;
            }

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "賣量";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_AskSz";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(int);
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;
            if (Global.PersonalSetting.AskSzOrderSide == 'B')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.FromArgb(255, 192, 192);
            }
            else if (Global.PersonalSetting.AskSzOrderSide == 'S')
            {
                OptionQuoteGrid.Cols[ColIndex].Style.BackColor = Color.PaleGreen;
            }

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "成交價";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_Price";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 45;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "漲  跌";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_Diff";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 45;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "昨收價";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_ReferencePrice";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 45;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            // Hidden put topmost price column, configured without Cols.Add like its call
            // counterpart.
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "P_TopmostPrice";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_TopmostPrice";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Width = 0;

            // Hidden put bottommost price column, used for the BtmPrc style on put cells.
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "P_ButtommostPrice";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_ButtommostPrice";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Width = 0;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "理論價";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_TheoyPrice";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 45;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "權利金收入與支出";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_Premium";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Width = 50;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;
            OptionQuoteGrid.Cols[ColIndex].Format = "#";

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "保證金";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_InitMargin";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Width = 50;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;
            OptionQuoteGrid.Cols[ColIndex].Format = "#";


            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "維持保證金";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_MaintainMargin";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Width = 70;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;
            OptionQuoteGrid.Cols[ColIndex].Format = "#";

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "未平倉";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_OpenIntr";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(int);
            OptionQuoteGrid.Cols[ColIndex].Width = 50;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "成交量";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_CumVolume";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(int);
            OptionQuoteGrid.Cols[ColIndex].Width = 50;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "內含價值";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_IntrValue";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 60;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "時間價值";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_TimeValue";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(float);
            OptionQuoteGrid.Cols[ColIndex].Width = 60;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "I.V";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_Vol";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Format = "0.00";
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "Delta";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_Delta";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Format = "0.00";
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "Gamma";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_Gamma";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Format = "0.0000";
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "Theta";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_Theta";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Format = "0.00";
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "Vega";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_Vega";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Format = "0.00";
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            OptionQuoteGrid.Cols.Add();
            ++ColIndex;
            OptionQuoteGrid.Cols[ColIndex].Caption = "Rho";
            OptionQuoteGrid.Cols[ColIndex].Name = "P_Rho";
            OptionQuoteGrid.Cols[ColIndex].DataType = typeof(double);
            OptionQuoteGrid.Cols[ColIndex].Format = "0.00";
            OptionQuoteGrid.Cols[ColIndex].Width = 40;
            OptionQuoteGrid.Cols[ColIndex].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            OptionQuoteGrid.Cols[ColIndex].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            OptionQuoteGrid.Cols[ColIndex].StyleFixed.BackColor = Color.LightBlue;

            // Trims the collection to exactly the configured columns. The last block leaves
            // ColIndex at 46, so the count becomes 47 and any columns beyond those are removed.
            OptionQuoteGrid.Cols.Count = ++ColIndex;

            // ModifyField is called on a TChangeStyleForm built over the grid without showing it
            // as a dialog, so its adjustments happen while the grid is being built.
            TChangeStyleForm frm = new TChangeStyleForm(OptionQuoteGrid, true);
            frm.ModifyField();

            // Runs after ModifyField so the cached indexes reflect the column positions as they
            // stand once that call returns.
            SyncColIndex();

            // Only the strike column stays sortable. Sorting by it reorders whole rows, so each
            // call still sits beside its put.
            foreach (C1.Win.C1FlexGrid.Column mycol in OptionQuoteGrid.Cols)
            {
                if (mycol.Name != "StrikePrice")
                {
                    mycol.AllowSorting = false;
                }
            }

            // Owner drawing is turned on last, after every column and cached index exists, so
            // OwnerDrawCell does not run against a half-built grid.
            OptionQuoteGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            OptionQuoteGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(OptionQuoteGrid_OwnerDrawCell);
        }//private void ShowGrid()

        /// <summary>
        /// Shows the expiry date and the days left for the commodity and month. When
        /// Formula.getEndDate returns null, the label is cleared.
        /// </summary>
        private void showDueDay(string com, string month)
        {
            string DueDate;
            double DueDay;

            DueDate = Formula.getEndDate(com, month);

            if (DueDate != null)
            {
                // Formula.CalT's result is scaled by 260 to get the day count shown. A result of
                // 0.05, for example, displays as 13 days.
                DueDay = Formula.CalT(com, month, DueDate) * 260.0;
                // Only the first ten characters of the due date are shown, so the date string must
                // be at least ten characters long.
                lbl_DueDay.Text = "到期日:" + DueDate.Substring(0, 10) + ",剩下 " + DueDay.ToString() + " 天";
            }
            else
            {
                lbl_DueDay.Text = "";
            }
        }//private void showDueDay(string com, string month)

        /// <summary>
        /// When the form closes, unregisters the call and put symbols of every strike still in
        /// view, then disposes the view.
        /// </summary>
        private void BRIVATIX7402_Closed(object sender, System.EventArgs e)
        {
            if (DvOptionQuote.Count > 0)
            {
                // Two entries per strike row: even slots hold the call symbol and odd slots the
                // put. With 3 rows the array has 6 entries, and the third strike fills slots 4 and
                // 5.
                var RegSymL1 = new YesClntSym[DvOptionQuote.Count * 2];
                for (int index = 0; index < DvOptionQuote.Count; ++index)
                {
                    RegSymL1[index * 2] = new YesClntSym(1, lib.MonthEncode(DvOptionQuote[index]["Commodity"].ToString(), DvOptionQuote[index]["Month"].ToString(), DvOptionQuote[index]["StrikePrice"].ToString(), 'C'));
                    RegSymL1[index * 2 + 1] = new YesClntSym(1, lib.MonthEncode(DvOptionQuote[index]["Commodity"].ToString(), DvOptionQuote[index]["Month"].ToString(), DvOptionQuote[index]["StrikePrice"].ToString(), 'P'));
                }
                // Uses the same first argument, 10, as the RegSymL1 and UnRegSymL1 calls in
                // comMonth_SelectedIndexChanged.
                Global.clsPushServer.UnRegSymL1(10, RegSymL1);
            }
            // Disposed whether or not any rows were in view.
            DvOptionQuote.Dispose();
        }//private void BRIVATIX7402_Closed(object sender, System.EventArgs e)

        /// <summary>
        /// Commodity change: narrows the month list to months whose Com matches the chosen
        /// commodity, makes sure a month is selected, then refreshes the quotes for that pair.
        /// </summary>
        private void comComno_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            DvMonth.RowFilter = "Com = '" + comComno.SelectedValue.ToString() + "'";

            // When the commodity has no months, the selection is left alone and the month handler
            // still runs below.
            if (comMonth.Items.Count > 0)
            {
                // Sets the drop-down height so every month of this commodity shows at once.
                comMonth.MaxDropDownItems = comMonth.Items.Count;
                // Under Mono the refiltered list keeps no selection.
                if (comMonth.SelectedIndex < 0) comMonth.SelectedIndex = 0;
            }

            // Called directly because refiltering the month view need not raise
            // SelectedIndexChanged when the index number stays the same. The quote view must
            // follow the new commodity either way.
            comMonth_SelectedIndexChanged(comMonth, EventArgs.Empty);
        }//private void comComno_SelectedIndexChanged(object sender, System.EventArgs e)

        /// <summary>
        /// Month change, also called directly after each commodity change. It registers the
        /// selected pair's symbols, picks a display format for price columns from the current tick
        /// price, swaps the quote view's old symbols out, refilters the view and refreshes the
        /// expiry label.
        /// </summary>
        private void comMonth_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Finds every commodity row for the selected commodity and month. Each row's commodx
            // value is one symbol to register.
            DataRow[] SelectedRow = Global.DsCommodity.Tables[0].Select("[commodity] = '" + comComno.SelectedValue.ToString() + "' AND [month] = '" + comMonth.SelectedValue.ToString() + "'");
            int SZ = SelectedRow.Length;

            // With no matching row nothing is registered, and the float columns keep whatever
            // format they had before.
            if (SZ != 0)
            {
                var RegSymL1 = new YesClntSym[SZ];
                for (int i = 0; i < SZ; ++i)
                {
                    RegSymL1[i] = new YesClntSym(1, SelectedRow[i]["commodx"].ToString());
                }//for (int i=0;i<SZ;++i)
                // Registration comes first; at this point the view still shows the previous
                // selection.
                Global.clsPushServer.RegSymL1(10, RegSymL1);

                // Only the first matching row's tick price sets the format for all price columns.
                double LastPrice = Formula.getTickPrice(new TMessagePacket() { Symbol = SelectedRow[0]["commodx"].ToString() });
                string PriceFormat = "0";
                // Chooses decimals from the price level: below 0.001 gives four places, below 0.01
                // three, below 0.1 two, below 1 one, and anything else none. A price of 0.005
                // gives "0.000", 0.25 gives "0.0" and 85 gives "0". A price of zero or less lands
                // in the first branch.
                if (LastPrice < 0.001)
                {
                    PriceFormat = "0.0000";
                }
                else if (LastPrice < 0.01)
                {
                    PriceFormat = "0.000";
                }
                else if (LastPrice < 0.1)
                {
                    PriceFormat = "0.00";
                }
                else if (LastPrice < 1)
                {
                    PriceFormat = "0.0";
                }
                // Applies the format to every float-typed column on both sides. Int and double
                // columns, and the strike column, keep their own formats.
                for (int i = 0; i < OptionQuoteGrid.Cols.Count; ++i)
                {
                    if (OptionQuoteGrid.Cols[i].DataType == typeof(float))
                    {
                        OptionQuoteGrid.Cols[i].Format = PriceFormat;
                    }//if (OptionQuoteGrid.Cols[i].DataType == typeof(float))
                }//for (int i=0;i<OptionQuoteGrid.Cols.Count;++i)
            }//if (SZ != 0)

            // Unregistering uses the rows still in view. They belong to the previous commodity and
            // month because the filter has not changed yet. Done after the RowFilter change, the
            // list would be built from the new selection instead.
            if (DvOptionQuote.Count > 0)
            {
                var RegSymL1 = new YesClntSym[DvOptionQuote.Count * 2];
                for (int index = 0; index < DvOptionQuote.Count; ++index)
                {
                    RegSymL1[index * 2] = new YesClntSym(1, lib.MonthEncode(DvOptionQuote[index]["Commodity"].ToString(), DvOptionQuote[index]["Month"].ToString(), DvOptionQuote[index]["StrikePrice"].ToString(), 'C'));
                    RegSymL1[index * 2 + 1] = new YesClntSym(1, lib.MonthEncode(DvOptionQuote[index]["Commodity"].ToString(), DvOptionQuote[index]["Month"].ToString(), DvOptionQuote[index]["StrikePrice"].ToString(), 'P'));
                }
                Global.clsPushServer.UnRegSymL1(10, RegSymL1);
            }
            // From here the view shows only the selected pair, still in ascending strike order.
            DvOptionQuote.RowFilter = "[Commodity] = '" + comComno.SelectedValue.ToString() + "' AND [Month] = '" + comMonth.SelectedValue.ToString() + "'";

            showDueDay(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString());
        }//private void comMonth_SelectedIndexChanged(object sender, System.EventArgs e)

        /// <summary>
        /// Paints quote cells. The strike column, header rows and empty cells keep default drawing,
        /// and other columns outside the eight call/put bid, ask, last and change columns only turn
        /// a zero into "--". In those eight columns, a zero, or a last price or change with no
        /// volume, shows "--". Otherwise the value is compared with the reference price, using the
        /// last price for change columns. That comparison picks rising, falling or black text, the
        /// TopPrc or BtmPrc style at the extremes, and an arrow on change columns.
        /// </summary>
        private void OptionQuoteGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            // Compared against cached indexes, so these checks are only right while SyncColIndex
            // is current.
            if (e.Col == col_StrikePrice)
            {
                return;
            }//if (e.Col == col_StrikePrice)
            if (e.Row < OptionQuoteGrid.Rows.Fixed)
            {
                return;
            }//if (e.Row < OptionQuoteGrid.Rows.Fixed)
            // Empty and DBNull cells keep default drawing; the Convert calls below would throw on
            // DBNull.
            if (OptionQuoteGrid[e.Row, e.Col] == null || OptionQuoteGrid[e.Row, e.Col] == System.DBNull.Value)
            {
                return;
            }//if (OptionQuoteGrid[e.Row, e.Col] == null || OptionQuoteGrid[e.Row, e.Col] == System.DBNull.Value)

            char CP;
            // CP records which side's volume, reference, topmost and bottommost columns to read
            // for this cell.
            if (e.Col == col_C_BidPrice || e.Col == col_C_AskPrice || e.Col == col_C_Price || e.Col == col_C_Diff)
            {
                CP = 'C';
            }
            else if (e.Col == col_P_BidPrice || e.Col == col_P_AskPrice || e.Col == col_P_Price || e.Col == col_P_Diff)
            {
                CP = 'P';
            }
            else
            {
                // For every other column, a zero of the column's declared type shows as "--", so
                // an open interest of 0 and a Delta of 0.0 both appear as "--". Columns of any
                // other type keep their text.
                if ((OptionQuoteGrid.Cols[e.Col].DataType == typeof(int) && Convert.ToInt32(OptionQuoteGrid[e.Row, e.Col]) == 0) || (OptionQuoteGrid.Cols[e.Col].DataType == typeof(double) && Convert.ToDouble(OptionQuoteGrid[e.Row, e.Col]) == 0) || (OptionQuoteGrid.Cols[e.Col].DataType == typeof(float) && Convert.ToSingle(OptionQuoteGrid[e.Row, e.Col]) == 0))
                {
                    e.Text = "--";
                }//if ... == 0
                return;
            }//if CP = ...

            double ChkD1;
            // A zero in one of the eight price or change columns shows "--" in black, whatever
            // color the style would give.
            if (Double.TryParse(OptionQuoteGrid[e.Row, e.Col].ToString(), out ChkD1) == true && ChkD1 == 0.0)
            {
                e.Text = "--";
                e.Style.ForeColor = Color.Black;
                return;
            }

            // Bid and ask still show when volume is zero, but last price and change show "--"
            // until that side has traded. The volume is unboxed directly, so it must be stored as
            // Int32.
            if ((Int32)OptionQuoteGrid[e.Row, (CP == 'C') ? "C_CumVolume" : "P_CumVolume"] == 0 && e.Col != col_C_BidPrice && e.Col != col_C_AskPrice && e.Col != col_P_BidPrice && e.Col != col_P_AskPrice)
            {
                e.Text = "--";
                e.Style.ForeColor = Color.Black;
                return;
            }

            // With no reference price there is nothing to compare against, so the cell keeps its
            // default color and text.
            if ((Double)OptionQuoteGrid[e.Row, (CP == 'C') ? "C_ReferencePrice" : "P_ReferencePrice"] == 0.0)
            {
                return;
            }//if  ReferencePrice == 0.0

            // Change columns are colored by the last price, not by their own value, so a change
            // cell matches the color of its price cell. The casts here and below unbox the stored
            // values directly as Double.
            if (e.Col == col_C_Diff || e.Col == col_P_Diff)
            {
                ChkD1 = (Double)OptionQuoteGrid[e.Row, (CP == 'C') ? "C_Price" : "P_Price"];
            }
            else
            {
                ChkD1 = (Double)OptionQuoteGrid[e.Row, e.Col];
            }

            // Above the reference: with reference 50 and topmost 55, a last price of 55 gets the
            // TopPrc style and 52 gets the rising color.
            if (ChkD1 > (Double)OptionQuoteGrid[e.Row, (CP == 'C') ? "C_ReferencePrice" : "P_ReferencePrice"])
            {
                if (ChkD1 >= (Double)OptionQuoteGrid[e.Row, (CP == 'C') ? "C_TopmostPrice" : "P_TopmostPrice"])
                {
                    // The whole shared style replaces the cell's style, so the text becomes white
                    // on ColorSetting's ColorTopPrc background.
                    e.Style = OptionQuoteGrid.Styles["TopPrc"];
                }
                else if (e.Style.ForeColor != ColorSetting.Instance.ColorRising)
                {
                    e.Style.ForeColor = ColorSetting.Instance.ColorRising;
                }//if (ChkD1 >= ...)


                // Change columns get an up arrow before the formatted text, so a change of 2 is
                // drawn as "▲2".
                if (e.Col == col_C_Diff || e.Col == col_P_Diff)
                {
                    e.Text = "▲" + e.Text;
                    return;
                }
            }
            else if (ChkD1 < (Double)OptionQuoteGrid[e.Row, (CP == 'C') ? "C_ReferencePrice" : "P_ReferencePrice"])
            {
                // Below the reference: a value at or under the bottommost price gets the BtmPrc
                // style; anything between that and the reference gets the falling color.
                if (ChkD1 <= (Double)OptionQuoteGrid[e.Row, (CP == 'C') ? "C_ButtommostPrice" : "P_ButtommostPrice"])
                {
                    e.Style = OptionQuoteGrid.Styles["BtmPrc"];
                }
                else if (e.Style.ForeColor != ColorSetting.Instance.ColorDecline)
                {
                    e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
                }//if (ChkD1 ... <= ...)

                if (e.Col == col_C_Diff || e.Col == col_P_Diff)
                {
                    // The minus sign is stripped because the down arrow already shows the
                    // direction, so "-5" is drawn as "▼5".
                    e.Text = "▼" + e.Text.Replace("-", "");
                    return;
                }
            }
            else if (e.Style.ForeColor != Color.Black)
            {
                // Equal to the reference: plain black text and no arrow on change columns.
                e.Style.ForeColor = Color.Black;
            }//if (ChkD1 < ReferencePrice)

        }//private void OptionQuoteGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)

        /// <summary>
        /// Shows TChangeStyleForm modally over the grid. On OK, the cached column indexes are
        /// re-read by name before repainting, so painting matches the columns as they now stand.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            TChangeStyleForm frm = new TChangeStyleForm(OptionQuoteGrid, true);

            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SyncColIndex();
                OptionQuoteGrid.Refresh();
            }
        }//private void button1_Click(object sender, System.EventArgs e)

        /// <summary>
        /// The settings button forwards to the base form's btn右上小框按鈕1_Click with a null argument.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            btn右上小框按鈕1_Click(null);
        }

        /// <summary>
        /// A left-click on a bid or ask cell opens an order window prefilled from the clicked
        /// column; clicks elsewhere do nothing.
        /// </summary>
        private void OptionQuoteGrid_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Ignores clicks that land on header rows, and also returns if the current row is
                // still a header row.
                if (OptionQuoteGrid.HitTest(e.X, e.Y).Row < OptionQuoteGrid.Rows.Fixed) return;
                if (OptionQuoteGrid.Row < OptionQuoteGrid.Rows.Fixed) return;

                // The side comes from the current column's position relative to the strike column:
                // left of it is call, and the strike column and everything to its right are put.
                char CP = ' ';
                if (OptionQuoteGrid.Col < OptionQuoteGrid.Cols["StrikePrice"].Index)
                {
                    CP = 'C';
                }
                else
                {
                    CP = 'P';
                }

                var Contact = new TMessagePacket();
                Contact.Status = "Order";
                Contact.CP = CP;
                // The symbol is encoded from the two combo selections, this row's strike and the
                // side, which is the same encoding used to register and unregister the view's
                // rows.
                Contact.Symbol = lib.MonthEncode(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString(), OptionQuoteGrid[OptionQuoteGrid.Row, "StrikePrice"].ToString(), CP);

                // The order type comes from the personal setting for the clicked column, the same
                // setting that tinted it in ShowGrid. A size column uses the neighbouring price,
                // so clicking a call's bid size takes C_BidPrice and an ask size takes the ask
                // price. Any other column returns before a window is opened.
                switch (OptionQuoteGrid.Cols[OptionQuoteGrid.Col].Name)
                {
                    case "C_BidSz":
                    case "P_BidSz":
                        Contact.Type = Global.PersonalSetting.BidSzOrderSide.ToString();
                        Contact.Price = OptionQuoteGrid[OptionQuoteGrid.Row, CP + "_BidPrice"].ToString();
                        break;
                    case "C_BidPrice":
                    case "P_BidPrice":
                        Contact.Type = Global.PersonalSetting.BidPriceOrderSide.ToString();
                        Contact.Price = OptionQuoteGrid[OptionQuoteGrid.Row, CP + "_BidPrice"].ToString();
                        break;
                    case "C_AskPrice":
                    case "P_AskPrice":
                        Contact.Type = Global.PersonalSetting.AskPriceOrderSide.ToString();
                        Contact.Price = OptionQuoteGrid[OptionQuoteGrid.Row, CP + "_AskPrice"].ToString();
                        break;
                    case "C_AskSz":
                    case "P_AskSz":
                        Contact.Type = Global.PersonalSetting.AskSzOrderSide.ToString();
                        Contact.Price = OptionQuoteGrid[OptionQuoteGrid.Row, CP + "_AskPrice"].ToString();
                        break;
                    default:
                        return;
                }
                // Global.frmMain chooses which window to open from the packet's Status and other
                // fields.
                Global.frmMain.OpenForm(Contact);
            }
        }

        /// <summary>
        /// Context-menu handler for the grid. It builds a packet for the current cell's side and
        /// strike and opens the matching window. The base handler runs afterwards in every case
        /// except the column-setting item.
        /// </summary>
        public override void OnContactMenuClick(object sender, System.EventArgs e) 
        {
            // Only menus opened on a C1FlexGrid are handled here; other menus go straight to the
            // base handler.
            if (((MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
            {
                var Contact = new TMessagePacket();
                char CP = ' ';

                if (OptionQuoteGrid.Col < OptionQuoteGrid.Cols["StrikePrice"].Index)
                {
                    CP = 'C';
                }
                else
                {
                    CP = 'P';
                }

                switch (((MenuItem)sender).Text)
                {
                    // Buying is priced at the ask of the current side and selling at the bid.
                    // Within each case the menu text is already fixed, so the conditional always
                    // yields "B" here and "S" in the next case.
                    case "我要買":
                        Contact.Status = "Order";
                        Contact.Type = (((MenuItem)sender).Text == "我要買" ? "B" : "S");
                        Contact.Price = OptionQuoteGrid[OptionQuoteGrid.Row, CP + "_AskPrice"].ToString();
                        break;
                    case "我要賣":
                        Contact.Status = "Order";
                        Contact.Type = (((MenuItem)sender).Text == "我要買" ? "B" : "S");
                        Contact.Price = OptionQuoteGrid[OptionQuoteGrid.Row, CP + "_BidPrice"].ToString();
                        break;
                    // The quote and chart items only choose a window by Status and FormID, and
                    // leave the price empty.
                    case "五檔報價":
                        Contact.Status = "FiveQuote";
                        Contact.FormID = "74041";
                        break;
                    case "即時走勢圖":
                        Contact.Status = "TSQuote";
                        Contact.FormID = "7405";
                        break;
                    // Uses the last price when it is positive, otherwise falls back to the
                    // reference price. The value is unboxed as Double before the comparison.
                    case "造市下單":
                        Contact.Status = "TSQuote";
                        Contact.FormID = "7902";
                        if ((Double)OptionQuoteGrid[OptionQuoteGrid.Row, CP + "_Price"] > 0.0)
                        {
                            Contact.Price = OptionQuoteGrid[OptionQuoteGrid.Row, CP + "_Price"].ToString();
                        }
                        else
                        {
                            Contact.Price = OptionQuoteGrid[OptionQuoteGrid.Row, CP + "_ReferencePrice"].ToString();
                        }
                        break;
                    // Opens the column dialog and returns, skipping the packet and the base
                    // handler.
                    case "欄位設定":
                        button1_Click(null, null);
                        return;
                }
                // The symbol is set after the switch so every window-opening item shares one
                // encoding of commodity, month, strike and side.
                Contact.Symbol = lib.MonthEncode(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString(), OptionQuoteGrid[OptionQuoteGrid.Row, "StrikePrice"].ToString(), CP);
                Global.frmMain.OpenForm(Contact);
            }
            base.OnContactMenuClick(sender, e);
        }


        /// <summary>
        /// Exports the grid to a CSV file under the caption 選擇權報價表. This button is hidden, and
        /// TitleBarButton_Button1 performs the same export.
        /// </summary>
        private void but_Ex_Click(object sender, System.EventArgs e)
        {
            SaveGridToCsvFile(OptionQuoteGrid, "選擇權報價表");
        }//private void but_Ex_Click(object sender, System.EventArgs e)

        /// <summary>
        /// After the user drags a column, writes the grid's new order back through TChangeStyleForm
        /// and saves it. It then resyncs the cached indexes so painting keeps following the moved
        /// columns.
        /// </summary>
        public override void FlexGrid_AfterDragColumn(object sender, C1.Win.C1FlexGrid.DragRowColEventArgs e)
        {
            TChangeStyleForm clsChgStyleForm = new TChangeStyleForm((C1.Win.C1FlexGrid.C1FlexGrid)sender, true);
            clsChgStyleForm.UpdateTableByGrid();
            clsChgStyleForm.SaveColumnSetting();

            SyncColIndex();
        }

        /// <summary>
        /// Re-reads every cached index by column name. Every named column must exist, so call this
        /// after any change of column order and only once ShowGrid has built the columns.
        /// </summary>
        private void SyncColIndex()
        {
            col_StrikePrice = OptionQuoteGrid.Cols["StrikePrice"].Index;
            col_C_BidPrice = OptionQuoteGrid.Cols["C_BidPrice"].Index;
            col_C_AskPrice = OptionQuoteGrid.Cols["C_AskPrice"].Index;
            col_C_Price = OptionQuoteGrid.Cols["C_Price"].Index;
            col_C_Diff = OptionQuoteGrid.Cols["C_Diff"].Index;
            col_P_BidPrice = OptionQuoteGrid.Cols["P_BidPrice"].Index;
            col_P_AskPrice = OptionQuoteGrid.Cols["P_AskPrice"].Index;
            col_P_Price = OptionQuoteGrid.Cols["P_Price"].Index;
            col_P_Diff = OptionQuoteGrid.Cols["P_Diff"].Index;
        }

        /// <summary>
        /// Resets the title-bar setting items to their defaults.
        /// </summary>
        public override void TitleBarButton_Default()
        {
            SettingInit(true);
        }

        /// <summary>
        /// Title-bar Button1 runs the CSV export.
        /// </summary>
        public override void TitleBarButton_Button1()
        {
            SaveGridToCsvFile(OptionQuoteGrid, "選擇權報價表");
        }

        /// <summary>
        /// Title-bar Button2 opens the column dialog through button1_Click.
        /// </summary>
        public override void TitleBarButton_Button2()
        {
            button1_Click(null, null);
        }

        /// <summary>
        /// Declares the two title-bar items, Button1 for the report and Button2 for column
        /// settings, both enabled. setDefault is true only when called from TitleBarButton_Default.
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            InitSettingItem("Button1", "報表", "產生", "true", setDefault);
            InitSettingItem("Button2", "欄位", "設定", "true", setDefault);
        }
    }//public class BRIVATIX7402 : TBrivatixForm
}//namespace BRIVATIX
