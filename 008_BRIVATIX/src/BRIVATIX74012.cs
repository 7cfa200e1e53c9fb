/*
 * Shows a quote list for whatever commodity set the CommoditySelectList picks, in a C1FlexGrid
 * bound to a filtered view of the shared Global.Ds "Quote" table. On load the form restores an
 * earlier selection from its own Name. Each selection change registers the new symbols with
 * Global.clsPushServer, unregisters the previous set kept in OldRegistrySymbol, and re-filters and
 * re-sorts DvFTQuote. FTQuoteFlexGrid_Resize then spreads the visible columns across the grid
 * width and steps the cell and header fonts until the text fits. A rebuilt context menu moves
 * symbols into or out of five combine groups through Global.wsRouting and mirrors each change in
 * Global.CombineCommoditySetting. Left clicks pass the clicked symbol to an owning BRIVATIX72052
 * window.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Windows.Forms;
using System.Threading;
using C1.Win.C1FlexGrid;

using MelvoTra;

namespace BRIVATIX
{
    /// <summary>
    /// The base form supplies AddFlexGridEvent, LoadFormSetting, InitSettingItem, SaveGridToCsvFile
    /// and the SettingItem component, which InitializeComponent begins and ends initializing around
    /// the grid setup.
    /// </summary>
    public class BRIVATIX74012 : TBrivatixForm
    {
        DataView DvcomFTQuote;
        /// <summary>
        /// The view the grid is bound to. ShowGrid creates it with the filter "1=2", so it shows no
        /// rows until comFTQuote_Change gives it a "[Symbol] IN (...)" filter. The Closed handler
        /// disposes it.
        /// </summary>
        DataView DvFTQuote;
        /// <summary>
        /// Holds the commodity view whose symbols were last registered. UnRegistryL1 walks it, and
        /// comFTQuote_Change replaces it only after calling UnRegistryL1. Null until the first
        /// change with a non-empty list.
        /// </summary>
        DataView OldRegistrySymbol;        
        int GridRowsFixed;
        
        /// <summary>
        /// Bound to DvFTQuote in ShowGrid. It is docked to fill the form, so a change to the form
        /// width also resizes the grid and raises FTQuoteFlexGrid_Resize.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid FTQuoteFlexGrid;
        private Button ChangeStyleButton;
        private ContextMenu contextMenu1;
        private ContextMenu contextMenu2;
        private Button btnChangeStyle;
        private Panel Future_Panel;  
        private Button button2;
        /// <summary>
        /// The source of the exchange and commodity selection. Its two change events drive
        /// comFTQuote_Change and ComFTQuote_ExchangeSelectedIndexChanged, and the selection is
        /// written into this.Name so Load can restore it.
        /// </summary>
        private UserControls.CommoditySelectList comFTQuote;
        /// <summary>
        /// Hidden and checked by default. When it is unchecked, rows whose cp is 'Y' are filtered
        /// out of the commodity list and the display column is set to 100 instead of 170.
        /// </summary>
        private System.Windows.Forms.CheckBox cbxIsCross;
        private BRIVATIX.FontSize fontSize1;
        private System.ComponentModel.Container components;
        
        /// <summary>
        /// The two base flags are set before InitializeComponent runs. The context menus are handed
        /// to the base form only after InitializeComponent has created them.
        /// </summary>
        public BRIVATIX74012()
        {
            //
            // Required for Windows Form Designer support
            //
            Is顯示右上小框 = false;
            Is顯示右上小框按鈕2 = false;

            InitializeComponent();

            #region 綁定GridEvent

            AddFlexGridEvent(FTQuoteFlexGrid, contextMenu1, contextMenu2);            
            
            // contextMenu1 gets no fixed items. contextMenu1_Popup rebuilds it each time it opens,
            // based on the current selection.
            contextMenu1.Popup += new EventHandler(contextMenu1_Popup);

            #endregion

            

            // These assignments run after InitializeComponent, so they override the designer
            // values. For example, IsShowCombine ends up true even though the designer sets it
            // false. Non-foreign traders are limited to TIMEX commodities.
            if (Global.isForeignTrader==false)
            {
                comFTQuote.OnlyShowTIMEX = true;
            }
            comFTQuote.IsOP = false;
            comFTQuote.IsShowCombine = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not when called from
            // finalization.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX74012));
            this.ChangeStyleButton = new Button();
            this.contextMenu1 = new ContextMenu();
            this.contextMenu2 = new ContextMenu();
            this.FTQuoteFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Future_Panel = new Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSetting = new System.Windows.Forms.Button();
            this.fontSize1 = new BRIVATIX.FontSize();
            this.cbxIsCross = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.comFTQuote = new BRIVATIX.UserControls.CommoditySelectList();
            this.btnChangeStyle = new System.Windows.Forms.Button();
            this.singleStockPanel = new System.Windows.Forms.Panel();
            this.btnReset = new System.Windows.Forms.Button();
            this.tbxKeyWord = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FTQuoteFlexGrid)).BeginInit();
            this.Future_Panel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.singleStockPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ChangeStyleButton
            // 
            this.ChangeStyleButton.Location = new System.Drawing.Point(150, 9);
            this.ChangeStyleButton.Name = "ChangeStyleButton";
            this.ChangeStyleButton.Size = new System.Drawing.Size(75, 27);
            this.ChangeStyleButton.TabIndex = 3;
            this.ChangeStyleButton.Text = "畫面設定";
            // 
            // FTQuoteFlexGrid
            // 
            this.FTQuoteFlexGrid.AllowEditing = false;
            this.FTQuoteFlexGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.FTQuoteFlexGrid.AutoResize = false;
            this.FTQuoteFlexGrid.BackColor = System.Drawing.SystemColors.Window;
            this.FTQuoteFlexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.FTQuoteFlexGrid.ColumnInfo = "0,0,0,0,0,95,Columns:";
            this.FTQuoteFlexGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FTQuoteFlexGrid.Dock = DockStyle.Fill;
            this.FTQuoteFlexGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FTQuoteFlexGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.FTQuoteFlexGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FTQuoteFlexGrid.Location = new System.Drawing.Point(0, 42);
            this.FTQuoteFlexGrid.Name = "FTQuoteFlexGrid";
            this.FTQuoteFlexGrid.Rows.Count = 2;
            this.FTQuoteFlexGrid.Size = new System.Drawing.Size(680, 102);
            this.FTQuoteFlexGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("FTQuoteFlexGrid.Styles"));
            this.FTQuoteFlexGrid.TabIndex = 4;
            this.FTQuoteFlexGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FTQuoteFlexGrid_MouseClick);
            // 
            // Future_Panel
            // 
            this.Future_Panel.BackColor = System.Drawing.SystemColors.Control;
            this.Future_Panel.Controls.Add(this.flowLayoutPanel1);
            this.Future_Panel.Controls.Add(this.fontSize1);
            this.Future_Panel.Controls.Add(this.cbxIsCross);
            this.Future_Panel.Controls.Add(this.button2);
            this.Future_Panel.Controls.Add(this.comFTQuote);
            this.Future_Panel.Controls.Add(this.btnChangeStyle);
            this.Future_Panel.Dock = DockStyle.Top;
            this.Future_Panel.Location = new System.Drawing.Point(0, 0);
            this.Future_Panel.Name = "Future_Panel";
            this.Future_Panel.Size = new System.Drawing.Size(680, 21);
            this.Future_Panel.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.btnSetting);
            this.flowLayoutPanel1.Dock = DockStyle.Right;
            this.flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(660, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(20, 21);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = ImageLayout.Zoom;
            this.btnSetting.FlatStyle = FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(0, 0);
            this.btnSetting.Margin = new Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 21);
            this.btnSetting.TabIndex = 72;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // fontSize1
            // 
            this.fontSize1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.fontSize1.Location = new System.Drawing.Point(663, -1);
            this.fontSize1.Name = "fontSize1";
            this.fontSize1.Size = new System.Drawing.Size(84, 20);
            this.fontSize1.TabIndex = 5;
            this.fontSize1.Visible = false;
            // 
            // cbxIsCross
            // 
            this.cbxIsCross.AutoSize = true;
            this.cbxIsCross.Checked = true;
            this.cbxIsCross.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxIsCross.Location = new System.Drawing.Point(390, 2);
            this.cbxIsCross.Name = "cbxIsCross";
            this.cbxIsCross.Size = new System.Drawing.Size(60, 16);
            this.cbxIsCross.TabIndex = 4;
            this.cbxIsCross.Text = "含跨月";
            this.cbxIsCross.UseVisualStyleBackColor = true;
            this.cbxIsCross.Visible = false;
            this.cbxIsCross.CheckedChanged += new System.EventHandler(this.cbxIsCross_CheckedChanged);
            // 
            // button2
            // 
            this.button2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button2.FlatStyle = FlatStyle.Flat;
            this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
            this.button2.Location = new System.Drawing.Point(648, 0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(32, 21);
            this.button2.TabIndex = 3;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // comFTQuote
            // 
            this.comFTQuote.DisplayMonth = false;
            this.comFTQuote.IsOP = false;
            this.comFTQuote.IsShowCombine = false;
            this.comFTQuote.isShowFlex = false;
            this.comFTQuote.IsShowKEYIN = false;
            this.comFTQuote.isShowNearbyMonth = true;
            this.comFTQuote.IsShowTIMEX = true;
            this.comFTQuote.Location = new System.Drawing.Point(2, 0);
            this.comFTQuote.Margin = new System.Windows.Forms.Padding(0);
            this.comFTQuote.Name = "comFTQuote";
            this.comFTQuote.OnlyShowFlex = false;
            this.comFTQuote.OnlyShowTIMEX = false;
            this.comFTQuote.Price_Sft = 100D;
            this.comFTQuote.SelectedCommodityText = null;
            this.comFTQuote.SelectedCommodityValue = null;
            this.comFTQuote.SelectedExchangeValue = null;
            this.comFTQuote.SelectedSymbol = " ";
            this.comFTQuote.Size = new System.Drawing.Size(392, 31);
            this.comFTQuote.TabIndex = 1;
            // 
            // btnChangeStyle
            // 
            this.btnChangeStyle.FlatStyle = FlatStyle.Popup;
            this.btnChangeStyle.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnChangeStyle.Location = new System.Drawing.Point(579, -5);
            this.btnChangeStyle.Name = "btnChangeStyle";
            this.btnChangeStyle.Size = new System.Drawing.Size(75, 28);
            this.btnChangeStyle.TabIndex = 2;
            this.btnChangeStyle.Text = "畫面設定";
            this.btnChangeStyle.Visible = false;
            this.btnChangeStyle.Click += new System.EventHandler(this.btnChangeStyle_Click);
            // 
            // singleStockPanel
            // 
            this.singleStockPanel.Controls.Add(this.btnReset);
            this.singleStockPanel.Controls.Add(this.tbxKeyWord);
            this.singleStockPanel.Controls.Add(this.btnOK);
            this.singleStockPanel.Controls.Add(this.label1);
            this.singleStockPanel.Dock = DockStyle.Top;
            this.singleStockPanel.Location = new System.Drawing.Point(0, 21);
            this.singleStockPanel.Name = "singleStockPanel";
            this.singleStockPanel.Size = new System.Drawing.Size(680, 21);
            this.singleStockPanel.TabIndex = 10;
            this.singleStockPanel.Visible = false;
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(191, -1);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(41, 23);
            this.btnReset.TabIndex = 13;
            this.btnReset.Text = "清除";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // tbxKeyWord
            // 
            this.tbxKeyWord.ImeMode = System.Windows.Forms.ImeMode.On;
            this.tbxKeyWord.Location = new System.Drawing.Point(64, -1);
            this.tbxKeyWord.Name = "tbxKeyWord";
            this.tbxKeyWord.Size = new System.Drawing.Size(83, 22);
            this.tbxKeyWord.TabIndex = 10;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(148, -2);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(41, 23);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "搜尋";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(2, -5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 31);
            this.label1.TabIndex = 11;
            this.label1.Text = "股票代碼：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BRIVATIX74012
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(680, 144);
            this.Controls.Add(this.FTQuoteFlexGrid);
            this.Controls.Add(this.singleStockPanel);
            this.Controls.Add(this.Future_Panel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX74012";
            this.Text = "點選切換商品";
            this.Closed += new System.EventHandler(this.BRIVATIX7401_Closed);
            this.Load += new System.EventHandler(this.BRIVATIX7401_Load);
            this.LocationChanged += new System.EventHandler(this.BRIVATIX7401_LocationChanged);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FTQuoteFlexGrid)).EndInit();
            this.Future_Panel.ResumeLayout(false);
            this.Future_Panel.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.singleStockPanel.ResumeLayout(false);
            this.singleStockPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        
        #region FROM function

        /// <summary>
        /// The order matters. Saved settings load first. ShowGrid then creates DvFTQuote and binds
        /// it. Only after that are the selector events subscribed, so comFTQuote_Change always
        /// finds a bound view.
        /// </summary>
        private void BRIVATIX7401_Load(object sender, System.EventArgs e)
        {
            LoadFormSetting();
            SettingInit(false);

            // Records the fixed-row count as it stands after LoadFormSetting.
            GridRowsFixed = FTQuoteFlexGrid.Rows.Fixed;

            // This subscription comes before ShowGrid. The form width that ShowGrid sets at its
            // end can therefore already trigger a layout pass over the newly bound columns.
            FTQuoteFlexGrid.Resize += new EventHandler(FTQuoteFlexGrid_Resize);

            ShowGrid();

            // Keeps the leftmost column in place while the other columns scroll horizontally.
            FTQuoteFlexGrid.Cols.Frozen = 1;

            //讀取登入選擇的商品
            comFTQuote.CommoditySelectedIndexChanged += new EventHandler(comFTQuote_Change);
            // An exchange change only re-lays-out the grid. The quote filter is rebuilt only when
            // the commodity selection changes.
            comFTQuote.ExchangeSelectedIndexChanged += new EventHandler(ComFTQuote_ExchangeSelectedIndexChanged);
            
            comFTQuote.cbxCommodity.Width = 180;
            comFTQuote.cbxExchange.Width = 180;
            #region 控制字型大小

            string name = this.Name;
            // Gives fontSize1 this form and the grid to manage. The control itself stays hidden.
            this.fontSize1.init(this, new C1FlexGrid[] { FTQuoteFlexGrid});
            #endregion
            // With no name to restore, the current selection is applied directly. The method
            // returns before the final resize, because comFTQuote_Change ends with a resize of its
            // own.
            if (name == null || name == ""){
                comFTQuote_Change(null, null);
                return;
            }
            // The plain designer name carries no saved selection, so the exchange falls back to
            // "COMBINE". This branch does not call comFTQuote_Change itself.
            if (name == "BRIVATIX74012") {
                comFTQuote.SelectedExchangeValue="COMBINE";
            }
            // A name written by comFTQuote_Change has four dot-separated parts. For example,
            // "BRIVATIX74012.EX.VAL.TEXT" restores exchange "EX" and commodity text "TEXT". Field
            // 2, the commodity value, is not read back.
            if (name.Split('.').Length > 3)
            {
                comFTQuote.SelectedExchangeValue = name.Split('.')[1];
                comFTQuote.SelectedCommodityText = name.Split('.')[3];
                comFTQuote_Change(null, null);
            }
            FTQuoteFlexGrid_Resize(null, null);
        }

        /// <summary>
        /// Re-lays-out the columns and fonts for the current grid size, then returns focus to the
        /// grid.
        /// </summary>
        private void ComFTQuote_ExchangeSelectedIndexChanged(object sender, EventArgs e)
        {
            FTQuoteFlexGrid_Resize(null, null);//ExchangeSelectedIndexChanged
            FTQuoteFlexGrid.Focus();
        }
        /// <summary>
        /// The "1=2" filter matches no rows, so the binding creates the grid columns from the Quote
        /// table's schema with no data. BindingQuoteGrid is applied after the binding so it works
        /// on those columns.
        /// </summary>
        private void ShowGrid()
        {
            DvFTQuote = new DataView(Global.Ds.Tables["Quote"], "1=2", "[Name] ASC", DataViewRowState.CurrentRows);
            FTQuoteFlexGrid.SetDataBinding(DvFTQuote, "");
            QuoteGrid.BindingQuoteGrid(FTQuoteFlexGrid);
            // After this rename, the grid column is keyed "Display", while DvFTQuote still sorts
            // on the data field "[Name]". The caption "商品代號" is what comFTQuote_Change matches to
            // set this column's width, and the resize switch accepts both names.
            FTQuoteFlexGrid.Cols["Name"].Caption = "商品代號";
            FTQuoteFlexGrid.Cols["Name"].Name = "Display";
            FTQuoteFlexGrid.Cols["Display"].Visible = true;
            FTQuoteFlexGrid.Cols["Symbol"].Visible = false;
            FTQuoteFlexGrid.Cols["Price"].Visible = true;
            FTQuoteFlexGrid.Cols["Diff"].Visible = false;
            FTQuoteFlexGrid.Cols["DiffPer"].Visible = true;
            FTQuoteFlexGrid.Cols["Volume"].Visible = false;
            FTQuoteFlexGrid.Cols["CumVolume"].Visible = true;
            FTQuoteFlexGrid.Cols["BidSize"].Visible = false;
            FTQuoteFlexGrid.Cols["BidPrice"].Visible = false;
            FTQuoteFlexGrid.Cols["AskPrice"].Visible = false;
            FTQuoteFlexGrid.Cols["AskSize"].Visible = false;
            FTQuoteFlexGrid.Cols["TopmostPrice"].Visible = false;
            FTQuoteFlexGrid.Cols["ButtommostPrice"].Visible = false;
            FTQuoteFlexGrid.Cols["OpenPrice"].Visible = false;
            FTQuoteFlexGrid.Cols["HighestPrice"].Visible = false;
            FTQuoteFlexGrid.Cols["LowestPrice"].Visible = false;
            FTQuoteFlexGrid.Cols["ReferencePrice"].Visible = false;
            FTQuoteFlexGrid.Cols["PreviousPrice"].Visible = false;
            FTQuoteFlexGrid.Cols["PreviousVolume"].Visible = false;
            FTQuoteFlexGrid.Cols["OpenInterest"].Visible = false;
            FTQuoteFlexGrid.Cols["Time"].Visible = false;

            // Centers both the data cells and the header cells of every column, hidden ones
            // included.
            foreach (C1.Win.C1FlexGrid.Column o in FTQuoteFlexGrid.Cols)
            {
                o.TextAlign = TextAlignEnum.CenterCenter;
                o.TextAlignFixed = TextAlignEnum.CenterCenter;
            }

            // The same TChangeStyleForm that btnChangeStyle_Click shows as a dialog is used here
            // only to call ModifyField on the grid, without being shown.
            TChangeStyleForm frm = new TChangeStyleForm(FTQuoteFlexGrid, false);
            frm.ModifyField();

            // Fits the form to the right edge of the last column plus 4 pixels. For example, a
            // last column ending at 600 gives a width of 604.
            this.Width = FTQuoteFlexGrid.Cols[FTQuoteFlexGrid.Cols.Count - 1].Right + 4;
        }

        /// <summary>
        /// Releases the push registrations for the set held in OldRegistrySymbol before the view is
        /// disposed.
        /// </summary>
        private void BRIVATIX7401_Closed(object sender, System.EventArgs e)
        {
            UnRegistryL1();
            DvFTQuote.Dispose();
        }

        /// <summary>
        /// Called by the selector's commodity event, by Load, by the cross-month checkbox and after
        /// each context-menu edit. It rebuilds the symbol list, swaps the push registrations,
        /// refilters and resorts DvFTQuote, sets the price formats, and finally re-lays-out the
        /// grid.
        /// </summary>
        private void comFTQuote_Change(object sender, System.EventArgs e)
        {

            // Encodes the selection in the form name as
            // "BRIVATIX74012.exchange.commodityValue.commodityText"; the Load handler reads fields
            // 1 and 3 back from it.
            this.Name = "BRIVATIX74012." + comFTQuote.SelectedExchangeValue + "." + comFTQuote.SelectedCommodityValue + "." + comFTQuote.SelectedCommodityText;

            // The keyword search panel appears only for "TIMEX1". btnOK_Click also ignores every
            // other exchange.
            if (comFTQuote.SelectedExchangeValue == "TIMEX1")
            {
                singleStockPanel.Visible = true;
            }
            else
            {
                singleStockPanel.Visible = false;
            }

            #region Symbol過濾
            // The filter is edited on the view that GetCommodxList returns. With the box
            // unchecked, an empty filter becomes " cp<>'Y'" and a filter "X" becomes "X AND
            // cp<>'Y'". With the box checked, the filter is left unchanged.
            DataView dvCommodity = comFTQuote.GetCommodxList();
                        
            if (dvCommodity.RowFilter == "")
            {
                dvCommodity.RowFilter = (cbxIsCross.Checked ? "" : " cp<>'Y'");
            }
            else
            {
                dvCommodity.RowFilter += (cbxIsCross.Checked ? "" : " AND cp<>'Y'");
            }

            // The new set is registered first. UnRegistryL1 then releases the set still stored in
            // OldRegistrySymbol, and only after that is the new view stored. Reordering these
            // three statements changes which set gets released.
            string[] regKeys = RegistryL1(dvCommodity);//註冊L1報價
            UnRegistryL1();
            
            OldRegistrySymbol = dvCommodity;

            #endregion

            #region 設定單價精度
            // The fallback format. It is used when the list is empty and for the "CUSTOM"
            // commodity value.
            string PriceFormat = "########0.#######";
            if (regKeys != null)
            {
                // Builds the filter from the registered keys. For keys {"A","B"} the filter is
                // "[Symbol] IN ('A','B')". The decimal format for the whole grid comes from the
                // first key only.
                DvFTQuote.RowFilter = "[Symbol] IN ('" + String.Join("','", regKeys) + "')";
                if (regKeys.Length > 0)
                {
                    PriceFormat = lib.PriceFormat(new TMessagePacket() { Symbol = regKeys[0] });
                }
            }
            else
            {
                // A null key array means the commodity list was empty. The filter then matches
                // only Quote rows whose Symbol is empty.
                DvFTQuote.RowFilter = "[Symbol] IN ('')";
            }

            // For a "CUSTOM" table, the grid order comes from the "ind" column instead of the
            // name. Every Quote row whose ind is not a single digit 1 to 9 is cleared first. Each
            // registered key found through the table's primary key is then tagged "C" plus its
            // list position, so "C0" is the first key.
            if (dvCommodity.Table.TableName == "CUSTOM")
            {
                // Yields the thread and processes pending window messages before the Quote table
                // rows are rewritten.
                System.Threading.Thread.Sleep(0);
                System.Windows.Forms.Application.DoEvents();

                foreach (DataRow dr in Global.Ds.Tables["Quote"].Select(@"[ind] not in  ('1','2','3','4','5','6','7','8','9')"))
                {
                    dr["ind"] = "";
                }

                if (regKeys != null)
                {
                    for (int i = 0; i < regKeys.Length; i++)
                    {
                        DataRow dr = Global.Ds.Tables["Quote"].Rows.Find(regKeys[i]);
                        if (dr != null)
                        {
                            dr["ind"] = ("C" + i);
                        }
                    }
                }
                DvFTQuote.Sort = "[ind] ASC";
            }
            else
            {
                DvFTQuote.Sort = "[Name] ASC";
            }

            // Overrides the format taken from regKeys[0], so a custom list of mixed symbols uses
            // the wide fallback format.
            if (comFTQuote.SelectedCommodityValue == "CUSTOM")
            {
                PriceFormat = "########0.#######";
            }

            // Every decimal column gets the chosen price format. The column captioned "商品代號" gets
            // 170 or 100 according to the cross-month box. FTQuoteFlexGrid_Resize, called at the
            // end, reassigns the width of every visible column.
            for (int i = 0; i < FTQuoteFlexGrid.Cols.Count; i++)
            {
                if (FTQuoteFlexGrid.Cols[i].DataType == typeof(decimal))
                {
                    FTQuoteFlexGrid.Cols[i].Format = PriceFormat;
                }

                if (FTQuoteFlexGrid.Cols[i].Caption == "商品代號")
                {
                    if (cbxIsCross.Checked)
                    {
                        FTQuoteFlexGrid.Cols[i].Width = 170;
                    }
                    else
                    {
                        FTQuoteFlexGrid.Cols[i].Width = 100;
                    }
                }


            }
            #endregion
            FTQuoteFlexGrid_Resize(null, null);
        }
        /// <summary>
        /// Each call processes pending window messages and then increments count. The call that
        /// finds count at 32 sleeps for one second. The method returns true once count reaches 64,
        /// so counting from 0, the 33rd call sleeps and the 64th returns true.
        /// </summary>
        private bool DoWait(string thisSymbol, ref int count)
        {
            System.Windows.Forms.Application.DoEvents();
            if (count++ == 32)
                System.Threading.Thread.Sleep(1000);
            if (count == 64)
                return true;
            return false;

        }
        
        /// <summary>
        /// Returns the commodx values in view order, or null when the view is empty, and registers
        /// them with the push server grouped by price code. For example, rows of commodity_type 1,
        /// 1 and 2 produce one RegSymL1 call for code 10 with two symbols and one call for the code
        /// that CheckMarketConnId returns.
        /// </summary>
        private string[] RegistryL1(DataView DvCommodity)
        {
            Dictionary<int,YesClntSym[]> retCommodity = new Dictionary<int,YesClntSym[]>();            
            string[] retValue = null;
            int commodity_type = 1;
            int PriceCode = 10;            
            if (DvCommodity.Count > 0)
            {
                retValue = new string[DvCommodity.Count];
                for (int i = 0; i < DvCommodity.Count; i++)
                {
                    // When the view has no "commodity_type" column, each row is treated as type 1
                    // on price code 10. Types other than 1 get their code from CheckMarketConnId
                    // with 12 passed as the second argument.
                    if(DvCommodity.Table.Columns.IndexOf("commodity_type")>-1)
                    {
                        commodity_type = lib.ConvertSafe<int>(DvCommodity[i]["commodity_type"]);
                        PriceCode = (commodity_type == 1) ? 10 : lib.CheckMarketConnId(DvCommodity[i]["commodx"].ToString(), 12);
                    }
                    else
                    {
                        commodity_type = 1;
                        PriceCode = 10;
                    }
                    retValue[i] = DvCommodity[i]["commodx"].ToString();
                    // Grows that code's array by one. Array.Resize copies the array, so the copy
                    // has to be stored back into the dictionary.
                    if (retCommodity.ContainsKey(PriceCode))
                    {
                        YesClntSym[] temp = retCommodity[PriceCode];
                        Array.Resize(ref temp, temp.Length + 1);
                        temp[temp.Length - 1] = new YesClntSym(commodity_type,DvCommodity[i]["commodx"].ToString());
                        retCommodity[PriceCode] = temp;
                    }
                    else
                    {
                        YesClntSym[] value = new YesClntSym[] {
                            new YesClntSym(commodity_type,DvCommodity[i]["commodx"].ToString())                          
                        };
                        retCommodity.Add(PriceCode, value);                        
                    }



                }
                foreach(KeyValuePair<int, YesClntSym[]>data in retCommodity)
                {
                    Global.clsPushServer.RegSymL1(data.Key, data.Value);
                }

            }
            return retValue;
        }

        /// <summary>
        /// Derives each symbol's price code exactly the way RegistryL1 does, so every symbol is
        /// released under the code it was registered with. Unlike RegistryL1, it makes one
        /// UnRegSymL1 call per symbol. It returns at once for a null or empty set.
        /// </summary>
        private void UnRegistryL1()
        {
            int commodity_type = 1;
            int PriceCode = 10;
            if (OldRegistrySymbol == null || OldRegistrySymbol.Count == 0)  //沒有表示自己沒註冊，不用取消
                return;
            for (int i = 0; i < this.OldRegistrySymbol.Count; i++)
            {

                if (OldRegistrySymbol.Table.Columns.IndexOf("commodity_type") > -1)
                {
                    commodity_type = lib.ConvertSafe<int>(OldRegistrySymbol[i]["commodity_type"]);
                    PriceCode = (commodity_type == 1) ? 10 : lib.CheckMarketConnId(OldRegistrySymbol[i]["commodx"].ToString(), 12);
                }
                else
                {
                    commodity_type = 1;
                    PriceCode = 10;
                }
                YesClntSym regKey = new YesClntSym(commodity_type,OldRegistrySymbol[i]["commodx"].ToString());                
                Global.clsPushServer.UnRegSymL1(PriceCode,new YesClntSym[]{regKey});

            }
        }
        #endregion

        #region Event

        /// <summary>
        /// Opens the column-style dialog modally over the grid. The "欄位設定" menu item and
        /// TitleBarButton_Button2 also route here.
        /// </summary>
        private void btnChangeStyle_Click(object sender, System.EventArgs e)
        {
            TChangeStyleForm frm = new TChangeStyleForm(FTQuoteFlexGrid, false);//沒有combine
            frm.ShowDialog();
        }

        /// <summary>
        /// Rebuilds tmpVisible from the visible columns and computes a base column width of (grid
        /// width - 10) / visible count. For example, a width of 680 with 4 visible columns gives
        /// 167. Row heights come from the grid height, and both fonts are then stepped in 0.5-point
        /// increments until the widest text fits that base width.
        /// </summary>
        private void FTQuoteFlexGrid_Resize(object sender, EventArgs e)
        {
            int colCount = FTQuoteFlexGrid.Cols.Count;
            tmpVisible = new List<Column>();
            for (int i = 0; i < colCount; i++)
            {
                if (FTQuoteFlexGrid.Cols[i].Visible)
                {
                    tmpVisible.Add(FTQuoteFlexGrid.Cols[i]);
                }
            }

            int Row1Height = 25;
            int colWidth = (FTQuoteFlexGrid.Width - (10)) / tmpVisible.Count;
            int rowHeight;
            // When only the header row exists, it takes the height minus 5. Otherwise the data
            // rows share the height left after the 25-pixel header and 3 pixels of margin. For
            // example, height 102 with 5 rows gives (102-28)/4 = 18. The result is never below 18.
            if (FTQuoteFlexGrid.Rows.Count == 1)
            { rowHeight = FTQuoteFlexGrid.Height - 5; }
            else
            {
                rowHeight = (FTQuoteFlexGrid.Height - Row1Height - 3) / (FTQuoteFlexGrid.Rows.Count - 1);
            }
            rowHeight = Math.Max(rowHeight, 18);


            #region 設定這些欄位的寬度，可以使用倍數而不只是 1:1:1:1
            // surWidth collects the width that narrower columns give up, minus what wider ones
            // take, and is shared out afterwards. With base 167 and Display, Price, DiffPer and
            // CumVolume visible, the first pass gives 250, 116, 167 and 167, and surWidth = -83 +
            // 50 = -33.
            int surWidth = 0;
            foreach (Column col in tmpVisible)
            {
                switch (col.Name)
                {
                    case "Name":
                    case "Display":
                        col.Width = colWidth * 3 / 2;
                        surWidth -= (colWidth >> 1);
                        break;
                    case "Price":
                        col.Width = (int)(colWidth * 0.7);
                        surWidth += (int)(colWidth * 0.3);
                        break;
                    case "Diff":
                        col.Width = (int)(colWidth * 0.7);
                        surWidth += (int)(colWidth * 0.3);
                        break;
                    case "Time":
                        col.Width = colWidth;
                        break;
                    case "TopmostPrice":
                        col.Width = colWidth >> 1;
                        surWidth += (colWidth >> 1);
                        break;
                    case "ButtommostPrice":
                        col.Width = colWidth >> 1;
                        surWidth += (colWidth >> 1);
                        break;
                    default:
                        col.Width = colWidth;
                        break;
                }
            }

            // Integer division truncates toward zero. In the example, -33/4 = -8, which gives
            // final widths 242, 108, 159 and 159, a total of 668.
            int lastWidth = surWidth / tmpVisible.Count;
            foreach (Column col in tmpVisible)
            {
                col.Width += lastWidth;
            }
            #endregion
            #region 設定字體大小，使全部畫面可見

            // Finds the widest cell text in every row, header row included, across the visible
            // columns. DateTime values are measured as "HH:mm:ss". StringMaxLength keeps that text
            // so that only it needs re-measuring while the font changes.
            SizeF StringWidth = SizeF.Empty;
            SizeF CaptionWidth = TextRenderer.MeasureText("商品名稱", FTQuoteFlexGrid.Styles["Fixed"].Font);
            string StringMaxLength = string.Empty;
            foreach (Row o in FTQuoteFlexGrid.Rows)
            {
                // Every row, header included, gets the computed height here. The header's 25
                // pixels are restored at the end of the method.
                o.Height = rowHeight;

                foreach (Column c in tmpVisible)
                {
                    if (StringWidth == SizeF.Empty)
                    {
                        StringWidth = TextRenderer.MeasureText((o[c.Name]).ToString(), FTQuoteFlexGrid.Font);
                        if (o[c.Name] is System.DateTime)
                        {
                            StringWidth = TextRenderer.MeasureText(((System.DateTime)o[c.Name]).ToString("HH:mm:ss"), FTQuoteFlexGrid.Font);
                        }
                        StringMaxLength = o[c.Name].ToString();
                    }
                    else
                    {
                        SizeF tmp = TextRenderer.MeasureText((o[c.Name]).ToString(), FTQuoteFlexGrid.Font);
                        if (o[c.Name] is System.DateTime)
                        {
                            tmp = TextRenderer.MeasureText(((System.DateTime)o[c.Name]).ToString("HH:mm:ss"), FTQuoteFlexGrid.Font);
                        }
                        if (StringWidth.Width < tmp.Width)
                        {
                            StringWidth = tmp;
                            StringMaxLength = o[c.Name].ToString();
                        }
                    }  
                }
            }
            // Compared against the base column width, not the adjusted widths. If the widest text
            // is narrower, the font grows until the text is at least that wide. If it is wider,
            // the font shrinks, stopping at 10 points.
            if (colWidth > StringWidth.Width)
            {
                while (colWidth > StringWidth.Width)
                {
                    FTQuoteFlexGrid.Font = new Font(
                        FTQuoteFlexGrid.Font.FontFamily,
                        FTQuoteFlexGrid.Font.Size + (float)0.5,
                        FTQuoteFlexGrid.Font.Style,
                        FTQuoteFlexGrid.Font.Unit,
                        0);
                    StringWidth = TextRenderer.MeasureText(StringMaxLength, FTQuoteFlexGrid.Font);
                }
            }
            else
            {
                while (colWidth < StringWidth.Width && FTQuoteFlexGrid.Font.Size > 10F)
                {
                    FTQuoteFlexGrid.Font = new Font(
                        FTQuoteFlexGrid.Font.FontFamily,
                        FTQuoteFlexGrid.Font.Size - (float)0.5,
                        FTQuoteFlexGrid.Font.Style,
                        FTQuoteFlexGrid.Font.Unit,
                        0);
                    StringWidth = TextRenderer.MeasureText(StringMaxLength, FTQuoteFlexGrid.Font);
                }
            }

            // The header font is fitted the same way against the fixed caption "商品名稱", measured in
            // the Fixed style's font.
            if (colWidth > CaptionWidth.Width)
            {
                while (colWidth > CaptionWidth.Width)
                {
                    FTQuoteFlexGrid.Styles["Fixed"].Font = new Font(
                        FTQuoteFlexGrid.Styles["Fixed"].Font.FontFamily,
                        FTQuoteFlexGrid.Styles["Fixed"].Font.Size + (float)0.5,
                        FTQuoteFlexGrid.Styles["Fixed"].Font.Style,
                        FTQuoteFlexGrid.Styles["Fixed"].Font.Unit,
                        0);
                    CaptionWidth = TextRenderer.MeasureText("商品名稱", FTQuoteFlexGrid.Styles["Fixed"].Font);
                }
            }
            else
            {
                while (colWidth < CaptionWidth.Width && FTQuoteFlexGrid.Styles["Fixed"].Font.Size > 10F)
                {
                    FTQuoteFlexGrid.Styles["Fixed"].Font = new Font(
                        FTQuoteFlexGrid.Styles["Fixed"].Font.FontFamily,
                        FTQuoteFlexGrid.Styles["Fixed"].Font.Size - (float)0.5,
                        FTQuoteFlexGrid.Styles["Fixed"].Font.Style,
                        FTQuoteFlexGrid.Styles["Fixed"].Font.Unit,
                        0);
                    CaptionWidth = TextRenderer.MeasureText("商品名稱", FTQuoteFlexGrid.Styles["Fixed"].Font);
                }
            }
            // Caps the header font at 15 points after fitting. This new font takes the grid font's
            // unit and the Fixed style's character set. The cell font gets no such cap.
            FTQuoteFlexGrid.Styles["Fixed"].Font = new Font(
                FTQuoteFlexGrid.Styles["Fixed"].Font.FontFamily,
                Math.Min(FTQuoteFlexGrid.Styles["Fixed"].Font.Size, 15), //最大字體15
                FTQuoteFlexGrid.Styles["Fixed"].Font.Style,
                FTQuoteFlexGrid.Font.Unit,
                FTQuoteFlexGrid.Styles["Fixed"].Font.GdiCharSet);


            // Restores the header row height, which the loop above had set to the data row height.
            FTQuoteFlexGrid.Rows[0].Height = Row1Height;

            #endregion
        }

        /// <summary>
        /// Handles the grid context-menu items. "五檔報價" and "即時走勢圖" fill a packet from the current
        /// row's symbol and open form "74041" or "7405" through Global.frmMain. The move and remove
        /// items edit the combine groups and return early. Any other item text reaches OpenForm
        /// with no Status or FormID set. Every path that does not return also calls the base
        /// handler.
        /// </summary>
        public override void OnContactMenuClick(object sender, System.EventArgs e)
        {

            Control tempGrid = (sender as MenuItem).GetContextMenu().SourceControl;
            DataRow[] dr = null;

            if (tempGrid.GetType().Name == "C1FlexGrid")
            {
                TMessagePacket MessagePacket = new TMessagePacket();
                switch ((sender as MenuItem).Text)
                {
                    case "五檔報價":
                        MessagePacket.Status = "FiveQuote";
                        MessagePacket.FormID = "74041";
                        break;
                    case "即時走勢圖":
                        MessagePacket.Status = "TSQuote";
                        MessagePacket.FormID = "7405";
                        break;
                    case "欄位設定":
                        btnChangeStyle_Click(null, null);
                        return;
                    // The group name comes from the item text. "自常用3移出" loses "自" and "移出", and
                    // "常用" becomes "常用商品", giving "常用商品3". The full symbol of the current row is
                    // looked up in that group first, and a match is deleted both on the server and
                    // in the local table.
                    case "自常用1移出":
                    case "自常用2移出":
                    case "自常用3移出":
                    case "自常用4移出":
                    case "自常用5移出":
                        try
                        {
                            MessagePacket.Symbol = FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "Symbol"].ToString();
                            string display = (sender as MenuItem).Text.Replace("自", "").Replace("移出", "").Replace("常用", "常用商品");

                            dr = Global.CombineCommoditySetting.Select("Display='" + display + "' AND Symbol3='" + MessagePacket.SymbolFullName + "'");
                            if (dr != null && dr.Length > 0 )
                            {
                                Global.wsRouting.InvokeServiceNonReturn(
                                    new string[] { "ServiceName", "ActionCode",
                                                "TraderKey",
                                                "CombineName", "Commodity","CommodityName", "Sequence",
                                                "ToCommodity", "ToSequence" , "ExchangeId" , "CommodityIndex"   },
                                        new string[] { "CombineCommoditySetting", "DelCommodity", Global.Trader.Key,
                                                 display , dr[0]["Commodity"].ToString(),"","","","","",dr[0]["CommodityIndex"].ToString() });

                                Global.CombineCommoditySetting.Rows.Remove(dr[0]);
                                comFTQuote_Change(sender, e);
                                FTQuoteFlexGrid.Refresh();
                            }
                            else
                            {
                                // If no group row matches the full symbol, the DtMonthDistinct
                                // rows for the commodity are searched for the packet's
                                // MaturityYearMonth. The position i of the first hit is sent as
                                // the index, and local group rows matching either the commodity or
                                // that row's Symbol3 at index i are removed. Errors in this step
                                // are swallowed, but the list is still refreshed. If no month
                                // matches, nothing changes.
                                dr = Global.DtMonthDistinct.Select("Com='" + MessagePacket.Commodity + "'");
                                if (dr != null && dr.Length > 0)
                                {
                                    for (int i = 0; i < dr.Length; i++)
                                    {
                                        if (dr[i]["Month"].ToString() == MessagePacket.MaturityYearMonth)
                                        {
                                            try
                                            {
                                                Global.wsRouting.InvokeServiceNonReturn(
                                                    new string[] { "ServiceName", "ActionCode",
                                                            "TraderKey",
                                                            "CombineName", "Commodity","CommodityName", "Sequence",
                                                            "ToCommodity", "ToSequence" ,"ExchangeId","CommodityIndex"   },
                                                         new string[] { "CombineCommoditySetting", "DelCommodity", Global.Trader.Key,
                                                             display , dr[i]["Symbol3"].ToString(),"","","","","",i.ToString() , });


                                                DataRow[] drTemp = Global.CombineCommoditySetting.Select("Display='" + display + "' AND Commodity='"+ MessagePacket.Commodity+"' AND CommodityIndex='"+i+"'");
                                                foreach(DataRow dt in drTemp)
                                                {
                                                    Global.CombineCommoditySetting.Rows.Remove(dt);
                                                }
                                                drTemp = Global.CombineCommoditySetting.Select("Display='" + display + "' AND Commodity='" + dr[i]["Symbol3"].ToString() + "' AND CommodityIndex='" + i + "'");
                                                foreach (DataRow dt in drTemp)
                                                {
                                                    Global.CombineCommoditySetting.Rows.Remove(dt);
                                                }
                                            }
                                            catch (Exception)
                                            {

                                            }
                                            comFTQuote_Change(sender, e);
                                            FTQuoteFlexGrid.Refresh();
                                            break;
                                        }
                                    }

                                }
                            }


                        }
                        catch (Exception ec)
                        {
                            // Logs the menu text, the current row's symbol, and the exception
                            // message and stack trace. No rollback is attempted.
                            Logger.TraceLog("BRIVATIX74012 " + (sender as MenuItem).Text + "：" + FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "Symbol"].ToString() + "(" + ec.Message + ")(" + ec.StackTrace + ")");

                        }
                        return;
                    // The target group comes from "移至常用N", which becomes "常用商品N". If the row
                    // already belongs to the group now shown, an Add to the target is sent first,
                    // then a DelCommodity from the source, and the local row's Display is
                    // rewritten in place. The name and value arrays passed to
                    // InvokeServiceNonReturn pair up by position.
                    case "移至常用1":
                    case "移至常用2":
                    case "移至常用3":
                    case "移至常用4":
                    case "移至常用5":
                        try
                        {
                            MessagePacket.Symbol = FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "Symbol"].ToString();
                            dr = Global.CombineCommoditySetting.Select("Display='" + comFTQuote.SelectedCommodityText + "' AND Symbol3='" + MessagePacket.SymbolFullName + "'");
                            if (dr != null && dr.Length > 0)
                            {
                                
                                Global.wsRouting.InvokeServiceNonReturn(
                                    new string[] { "ServiceName", "ActionCode",
                                                "TraderKey",
                                                "CombineName", "Commodity","CommodityName", "Sequence",
                                                "ToCommodity", "ToSequence" , "ExchangeId" , "CommodityIndex"   },
                                        new string[] { "CombineCommoditySetting", "Add", Global.Trader.Key,
                                                  (sender as MenuItem).Text.Replace("移至", "").Replace("常用","常用商品"),dr[0]["Commodity"].ToString() , dr[0]["Symbol3"].ToString()  , "" ,"" ,"", dr[0]["ExchangeId"].ToString(), dr[0]["CommodityIndex"].ToString()});


                                Global.wsRouting.InvokeServiceNonReturn(
                                    new string[] { "ServiceName", "ActionCode",
                                                "TraderKey",
                                                "CombineName", "Commodity","CommodityName", "Sequence",
                                                "ToCommodity", "ToSequence" , "ExchangeId","CommodityIndex"   },
                                        new string[] { "CombineCommoditySetting", "DelCommodity", Global.Trader.Key,
                                                dr[0]["Display"].ToString(), dr[0]["Commodity"].ToString(),"","","","","", dr[0]["CommodityIndex"].ToString() });

                                dr[0]["Display"] = (sender as MenuItem).Text.Replace("移至", "").Replace("常用", "常用商品");
                            }
                            else
                            {
                                // For commodity values "1" and "2", the foreign commodity rows of
                                // the packet's exchange and commodity are searched for the exact
                                // symbol. That row's position i becomes the CommodityIndex.
                                if (comFTQuote.SelectedCommodityValue == "1" || comFTQuote.SelectedCommodityValue == "2")
                                {
                                    dr = Global.DtForeignCommodity.Select(string.Format("exchange_id='{0}' AND commodity='{1}'", MessagePacket.Exchange ,MessagePacket.Commodity  ) );

                                    if (dr != null && dr.Length > 0)
                                    {
                                        for (int i = 0; i < dr.Length; i++)
                                        {
                                            if (dr[i]["commodx"].ToString() == MessagePacket.Symbol)
                                            {
                                                Global.wsRouting.InvokeServiceNonReturn(
                                                    new string[] { "ServiceName", "ActionCode",
                                                            "TraderKey",
                                                            "CombineName", "Commodity","CommodityName", "Sequence",
                                                            "ToCommodity", "ToSequence" , "ExchangeId","CommodityIndex"   },
                                                        new string[] { "CombineCommoditySetting", "Add", Global.Trader.Key,
                                                          (sender as MenuItem).Text.Replace("移至", "").Replace("常用","常用商品"),dr[0]["commodity"].ToString() , MessagePacket.SymbolFullName , "" , "" , "" , comFTQuote.SelectedExchangeValue, i.ToString() });

                                                Global.CombineCommoditySetting.Rows.Add(
                                                    new object[] { (sender as MenuItem).Text.Replace("移至", "").Replace("常用","常用商品"),MessagePacket.SymbolFullName,dr[0]["commodity"].ToString(),"",comFTQuote.SelectedExchangeValue,i.ToString()});
                                                break;
                                            }
                                        }
                                        
                                    }


                                }
                                else if (comFTQuote.SelectedCommodityValue == "CUSTOM")
                                {
                                    if (MessagePacket.IsForeign)
                                    {
                                        dr = Global.DtForeignCommodity.Select(string.Format("commodity='{0}'", MessagePacket.Commodity));
                                    }
                                    else
                                    {
                                        dr = Global.DsCommodity.Tables["Commodity"].Select(string.Format("commodity='{0}'", MessagePacket.Commodity));
                                    }
                                    if (dr != null && dr.Length > 0)
                                    {
                                        for (int i = 0; i < dr.Length; i++)
                                        {
                                            if (dr[i]["commodx"].ToString() == MessagePacket.Symbol)
                                            {
                                                string exchange = string.Empty;
                                                if (MessagePacket.IsForeign)
                                                {
                                                    exchange = dr[i]["exchange_id"].ToString();
                                                }
                                                else
                                                {
                                                    exchange = "TIMEX";
                                                }

                                                    Global.wsRouting.InvokeServiceNonReturn(
                                                    new string[] { "ServiceName", "ActionCode",
                                                            "TraderKey",
                                                            "CombineName", "Commodity","CommodityName", "Sequence",
                                                            "ToCommodity", "ToSequence" , "ExchangeId" ,"CommodityIndex"  },
                                                        new string[] { "CombineCommoditySetting", "Add", Global.Trader.Key,
                                                          (sender as MenuItem).Text.Replace("移至", "").Replace("常用","常用商品"),dr[i]["commodx"].ToString().Substring(0,dr[i]["commodx"].ToString().Length-2  ) , MessagePacket.SymbolFullName , "" , "" , "" , exchange ,i.ToString() });

                                                Global.CombineCommoditySetting.Rows.Add(
                                                    new object[] { (sender as MenuItem).Text.Replace("移至", "").Replace("常用","常用商品"),MessagePacket.SymbolFullName,dr[i]["commodx"].ToString().Substring(0,dr[i]["commodx"].ToString().Length-2) ,"",exchange  , i.ToString()});
                                                break;
                                            }
                                        }

                                    }
                                }
                                else//台灣期貨非自選
                                {
                                    // The index sent is the selected grid row minus one. For
                                    // example, RowSel 3 sends "2", which offsets the single header
                                    // row.
                                    Global.wsRouting.InvokeServiceNonReturn(
                                        new string[] { "ServiceName", "ActionCode",
                                                "TraderKey",
                                                "CombineName", "Commodity","CommodityName", "Sequence",
                                                "ToCommodity", "ToSequence" , "ExchangeId" ,"CommodityIndex"   },
                                            new string[] { "CombineCommoditySetting", "Add", Global.Trader.Key,
                                                 (sender as MenuItem).Text.Replace("移至", "").Replace("常用","常用商品")  , comFTQuote.SelectedCommodityValue , MessagePacket.SymbolFullName , "" , "" , "" , comFTQuote.SelectedExchangeValue , (((C1.Win.C1FlexGrid.C1FlexGrid)tempGrid).RowSel-1).ToString() });

                                    Global.CombineCommoditySetting.Rows.Add(
                                        new object[] { (sender as MenuItem).Text.Replace("移至", "").Replace("常用","常用商品"),MessagePacket.SymbolFullName,comFTQuote.SelectedCommodityValue,"",comFTQuote.SelectedExchangeValue, (((C1.Win.C1FlexGrid.C1FlexGrid)tempGrid).RowSel - 1).ToString()});
                                }
                                


                            }
                            // Re-runs the selection so the grid reflects the edited groups.
                            comFTQuote_Change(sender, e);
                            FTQuoteFlexGrid.Refresh();

                        }
                        catch (Exception ee)
                        {
                            Logger.TraceLog("BRIVATIX74012 " + (sender as MenuItem).Text + "：" + FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "Symbol"].ToString() + "(" + ee.Message + ")(" + ee.StackTrace + ")");

                        }
                        return;
                }
                // Takes the symbol from the cursor row (Row). The group branches above use RowSel
                // as the index.
                MessagePacket.Symbol = FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "Symbol"].ToString();

                lib.FillPacketBySymbol(MessagePacket);
                Global.frmMain.OpenForm(MessagePacket);
            }

            base.OnContactMenuClick(sender, e);
        }

        /// <summary>
        /// Exports the grid to CSV under the name "期貨報價表". The button is hidden, and
        /// TitleBarButton_Button1 does the same export.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            SaveGridToCsvFile(FTQuoteFlexGrid, "期貨報價表");           
        }


        #endregion

        /// <summary>
        /// Re-runs the selection so the cp filter and the display column width follow the checkbox.
        /// </summary>
        private void cbxIsCross_CheckedChanged(object sender, EventArgs e)
        {
            comFTQuote_Change(null, null);
        }

        /// <summary>
        /// Re-initializes the title-bar setting items with setDefault true. Load uses false.
        /// </summary>
        public override void TitleBarButton_Default()
        {
            SettingInit(true);
        }
        public override void TitleBarButton_Button1()
        {
            SaveGridToCsvFile(FTQuoteFlexGrid, "期貨報價表");
        }
        public override void TitleBarButton_Button2()
        {
            btnChangeStyle_Click(null, null);
            
        }
        /// <summary>
        /// Registers the two title-bar items, report export and column settings, and passes the
        /// same default flag to fontSize1.
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            InitSettingItem("Button1", "報表", "產生", "true", setDefault);
            InitSettingItem("Button2", "欄位", "設定", "true", setDefault);
            fontSize1.SettingInit(setDefault);
        }

       
        
        #region 右鍵Menu
        /// <summary>
        /// Rebuilt on every FTQuoteFlexGrid_Resize call. Only that method reads it.
        /// </summary>
        List<C1.Win.C1FlexGrid.Column> tmpVisible;
        private FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.Panel singleStockPanel;
        public System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.TextBox tbxKeyWord;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button btnReset;

        /// <summary>
        /// The menu is cleared on every popup, so its items always match the current selection.
        /// When a COMBINE group is shown, the item at that group's position becomes "自常用N移出" and
        /// the rest are "移至常用M". For example, while "常用商品3" is shown, the menu reads 移至常用1, 移至常用2,
        /// 自常用3移出, 移至常用4, 移至常用5. Other groups and other exchanges get five "移至" items. Every item
        /// routes to OnContactMenuClick.
        /// </summary>
        private void contextMenu1_Popup(object sender, System.EventArgs e)
        {
            contextMenu1.MenuItems.Clear();
            string ExchangeId = comFTQuote.SelectedExchangeValue;

            if (ExchangeId == "COMBINE")
            {
                ExchangeId = comFTQuote.SelectedCommodityText;
                switch (ExchangeId)
                {
                    case "常用商品1":
                        if (contextMenu1.MenuItems.ContainsKey("自常用1移出") == false)
                        {
                            contextMenu1.MenuItems.Add("自常用1移出", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用2", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用3", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用4", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用5", new EventHandler(OnContactMenuClick));
                        }
                        break;
                    case "常用商品2":
                        if (contextMenu1.MenuItems.ContainsKey("自常用2移出") == false)
                        {
                            contextMenu1.MenuItems.Add("移至常用1", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("自常用2移出", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用3", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用4", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用5", new EventHandler(OnContactMenuClick));
                        }
                        break;
                    case "常用商品3":
                        if (contextMenu1.MenuItems.ContainsKey("自常用3移出") == false)
                        {
                            contextMenu1.MenuItems.Add("移至常用1", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用2", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("自常用3移出", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用4", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用5", new EventHandler(OnContactMenuClick));
                        }
                        break;
                    case "常用商品4":
                        if (contextMenu1.MenuItems.ContainsKey("自常用4移出") == false)
                        {
                            contextMenu1.MenuItems.Add("移至常用1", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用2", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用3", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("自常用4移出", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用5", new EventHandler(OnContactMenuClick));
                        }
                        break;
                    case "常用商品5":
                        if (contextMenu1.MenuItems.ContainsKey("自常用5移出") == false)
                        {
                            contextMenu1.MenuItems.Add("移至常用1", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用2", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用3", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用4", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("自常用5移出", new EventHandler(OnContactMenuClick));
                        }
                        break;
                    default:
                        if (contextMenu1.MenuItems.ContainsKey("移至常用1") == false)
                        {
                            contextMenu1.MenuItems.Add("移至常用1", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用2", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用3", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用4", new EventHandler(OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用5", new EventHandler(OnContactMenuClick));
                        }
                        break;
                }
            }
            else
            {
                contextMenu1.MenuItems.Add("移至常用1", new EventHandler(OnContactMenuClick));
                contextMenu1.MenuItems.Add("移至常用2", new EventHandler(OnContactMenuClick));
                contextMenu1.MenuItems.Add("移至常用3", new EventHandler(OnContactMenuClick));
                contextMenu1.MenuItems.Add("移至常用4", new EventHandler(OnContactMenuClick));
                contextMenu1.MenuItems.Add("移至常用5", new EventHandler(OnContactMenuClick));
            }
        }
        #endregion

        /// <summary>
        /// Stores the owner's position minus this form's position in Tag. For example, an owner at
        /// (100,50) and this form at (300,80) store {-200,-30}. Nothing is stored without an owner.
        /// </summary>
        private void BRIVATIX7401_LocationChanged(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                this.Tag = new int[] { this.Owner.Location.X - this.Location.X, this.Owner.Location.Y - this.Location.Y };
            }
        }

        /// <summary>
        /// Left clicks on a data row with a non-empty Symbol send that symbol to the owning
        /// BRIVATIX72052. The owner's current Symbol is kept in lastSymbol first, and lblReSym is
        /// set to "↑" before SetSymbol. Any exception is swallowed.
        /// </summary>
        private void FTQuoteFlexGrid_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Clicks act only when the owner is an BRIVATIX72052 window.
                if (this.Owner == null || (this.Owner is BRIVATIX72052) == false)
                {
                    return;
                }
                if (e.Button == MouseButtons.Left)
                {
                    HitTestInfo hitNow = FTQuoteFlexGrid.HitTest(e.X, e.Y);
                    // Ignores clicks on header rows and frozen rows.
                    if (hitNow.Row < FTQuoteFlexGrid.Rows.Fixed + FTQuoteFlexGrid.Rows.Frozen)
                    {
                        return;
                    }
                    if (FTQuoteFlexGrid[hitNow.Row, "Symbol"].ToString().Length > 0)
                    {
                        TMessagePacket temp = new TMessagePacket();
                        temp.Symbol = FTQuoteFlexGrid[hitNow.Row, "Symbol"].ToString();
                        ((BRIVATIX72052)this.Owner).lastSymbol = ((BRIVATIX72052)this.Owner).Symbol;
                        ((BRIVATIX72052)this.Owner).lblReSym.Text = "↑";

                        ((BRIVATIX72052)this.Owner).SetSymbol(temp);
                    }
                }
            }
            catch (Exception)
            {
                //do nothing
            }

        }

        /// <summary>
        /// 台灣期權用來搜尋商品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Searches only when the exchange is "TIMEX1". A key of at least 8 characters whose
            // last four ConvertSafe reads as a non-zero number loses those four characters, so
            // "ABCD1234" searches "ABCD". A suffix that converts to 0, such as "0000", keeps the
            // key whole.
            if (this.comFTQuote.SelectedExchangeValue != "TIMEX1")
            {
                return;
            }
            string key = this.tbxKeyWord.Text.Trim();
            if (key.Length >= 8 && lib.ConvertSafe<int>(key.Substring(key.Length - 4, 4)) != 0)
                key = key.Substring(0, key.Length - 4);
            

            // The filter is written straight onto the selector's commodity DataView. An empty key
            // restores the same default list that btnReset_Click sets. Any other key matches
            // Display values containing it, with single quotes doubled, so "O'B" becomes "%O''B%".
            DataView DvCommodity = (DataView)comFTQuote.cbxCommodity.DataSource;
            if (key.Length == 0)
            {
                DvCommodity.RowFilter = "CP='F' and (Display like '%F' or Display  like '%1' or Display  like '%2' or Display  like '%3' or Display  like '%4') and Com <> 'FIMTX1' and Com <> 'FIMTX2' and Com <> 'FIMTX4' and Com <> 'FIMTX5'";
            }
            else
            {
                DvCommodity.RowFilter = "CP='F' and (Display like '%" + key.Replace("'", "''") + "%') ";
            }

            this.tbxKeyWord.Focus();
            this.tbxKeyWord.SelectAll();

            // Re-runs the selector's commodity handler so the filtered list takes effect.
            this.comFTQuote.cbxCommodity_SelectedIndexChanged(null ,null);     //重新執行線上選擇的股票
        }

        /// <summary>
        /// Restores the default futures filter on the selector's view, clears the keyword and
        /// re-runs the selector's commodity handler.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            DataView DvCommodity = (DataView)comFTQuote.cbxCommodity.DataSource;
            DvCommodity.RowFilter = "CP='F' and(Display  like '%F' or Display  like '%1' or Display  like '%2' or Display  like '%3' or Display  like '%4') and Com <> 'FIMTX1' and Com <> 'FIMTX2' and Com <> 'FIMTX4' and Com <> 'FIMTX5'";

            this.tbxKeyWord.Text = "";

            this.tbxKeyWord.Focus();

            this.comFTQuote.cbxCommodity_SelectedIndexChanged(null, null);     //重新執行線上選擇的股票
        }

        /// <summary>
        /// Forwards to the base form's btn右上小框按鈕1_Click with a null argument.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            this.btn右上小框按鈕1_Click(null);
        }
    }
}
