/*
 * Implements a borderless, top-most picker form that ends with the chosen symbol in Packet.Symbol
 * and DialogResult set to OK, or Cancel when nothing is chosen. A symbol can be picked from the
 * embedded search control, the history grid or the favorites grid. A plain pick finds the symbol's
 * position among the commodity rows that share its commodity, strike price and CP. It then moves
 * the symbol to the top of the log table, storing that position as MonthIndex. The log, favorite
 * and group tables live in one static DataSet shared by every instance of the form, loaded from
 * XML at construction and written back when the form closes. Server flags, read once per process,
 * decide whether the history and group tabs stay.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using BRIVATIX.UserControls;

namespace BRIVATIX
{

    /// <summary>
    /// Modal picker whose outcome is read through Packet and DialogResult; the history and favorite
    /// grids are bound directly to tables of the shared static DataSet.
    /// </summary>
    public class BRIVATIX_SymbolSearch : TBrivatixForm
    {
        #region Symbol Record Static Variables

        /// <summary>
        /// Static so the server lookup in the Load handler runs once per process; later instances
        /// reuse the cached answer.
        /// </summary>
        private static Boolean UseHistory = false;
        private static Boolean UseGroup = false;
        /// <summary>
        /// Guards the one-time server lookup; once true, UseHistory and UseGroup are no longer
        /// recomputed for any later instance.
        /// </summary>
        private static Boolean isLoadSetting = false;
        /// <summary>
        /// Symbol of the current pick; ReturnCallFrm copies it into Packet.Symbol, so it must be
        /// assigned before that call.
        /// </summary>
        private string strSelectedSymbol;
        private static List<string> symbol_logs = new List<string>();
        private static List<string> symbol_favorites = new List<string>();
        private static List<string> symbol_groups = new List<string>();
        /// <summary>
        /// Shared by every instance of the form. It is created lazily by CreateSymbolRecordDataSet
        /// and holds the tables BRIVATIX_Symbol_Log, BRIVATIX_Symbol_Favorite and
        /// BRIVATIX_Symbol_Group, all keyed on Symbol.
        /// </summary>
        private static DataSet SymbolRecordDataSet = null;
        /// <summary>
        /// Public field holding the selection; it is created on first use by ReturnCallFrm or the
        /// search callback, and only Symbol is written by this form.
        /// </summary>
        public TMessagePacket Packet;

        #endregion

        #region Instance Variables & Constructor
        /// <summary>
        /// The month strings below are filled in by the Load handler from Global.Fut1stYearMonth;
        /// lastYearMonth and nextYearMonth use the yyyyMM form, the others yyMM.
        /// </summary>
        private string lastYearMonth;
        private string lastMonth;
        private string nextYearMonth;
        private string nextMonth;
        private string thisMonth;
        private System.Windows.Forms.Panel panel1;
        private TabControl tabRegional;
        private TabPage tabStock;
        BRIVATIX.UserControls.SearchCommodity searchCommodity1;
        private TabPage tabLog;
        private C1FlexGrid grid_history;
        private TabPage tabGroup;
        private C1FlexGrid grid_group;
        private SplitContainer splitContainer1;
        private C1FlexGrid grid_favorite;
        public Button btnReset;
        public Button btnOK;
        public TextBox tbxKeyWord;
        private Label label1;
		private C1FlexGrid grid_search;
		private Button button1;
        /// <summary>
        /// CP value passed in through the constructor and handed to the search control during Load.
        /// </summary>
        private string curCP;
        private System.ComponentModel.Container components = null;


        /// <summary>
        /// The cp argument is only stored here; it reaches searchCommodity1 once the Load handler
        /// runs.
        /// </summary>
        public BRIVATIX_SymbolSearch(string cp)
        {
            // Must run before LoadRecord, because loading builds the DataSet and binds it to
            // grid_history, grid_favorite and grid_group, which must already exist.
            InitializeComponent();
            
            LoadRecord(); //read log symbol and favorite symbol from xml to dataset
            curCP = cp; 
		}
		#endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Standard designer disposal; components is only non-null if the designer created
        /// non-visual components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: three tab pages (search control, history/favorites split, group grid),
        /// a small close button over the tabs, and event wiring for the grids, the tab strip and
        /// the form's Load, Shown and FormClosed events. splitContainer1 starts with Panel1
        /// collapsed, so grid_search stays hidden until btnOK_Click expands it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX_SymbolSearch));
            this.tabRegional = new System.Windows.Forms.TabControl();
            this.tabStock = new System.Windows.Forms.TabPage();
            this.tabLog = new System.Windows.Forms.TabPage();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tbxKeyWord = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.grid_search = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grid_favorite = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grid_history = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tabGroup = new System.Windows.Forms.TabPage();
            this.grid_group = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.searchCommodity1 = new BRIVATIX.UserControls.SearchCommodity();
            this.tabRegional.SuspendLayout();
            this.tabStock.SuspendLayout();
            this.tabLog.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_search)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid_favorite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid_history)).BeginInit();
            this.tabGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_group)).BeginInit();
            this.SuspendLayout();
            // 
            // tabRegional
            // 
            this.tabRegional.Controls.Add(this.tabStock);
            this.tabRegional.Controls.Add(this.tabLog);
            this.tabRegional.Controls.Add(this.tabGroup);
            this.tabRegional.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabRegional.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabRegional.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.tabRegional.HotTrack = true;
            this.tabRegional.Location = new System.Drawing.Point(2, 2);
            this.tabRegional.Margin = new System.Windows.Forms.Padding(0);
            this.tabRegional.Name = "tabRegional";
            this.tabRegional.Padding = new System.Drawing.Point(0, 0);
            this.tabRegional.SelectedIndex = 0;
            this.tabRegional.Size = new System.Drawing.Size(232, 514);
            this.tabRegional.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabRegional.TabIndex = 4;
            this.tabRegional.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabRegional_DrawItem);
            this.tabRegional.SelectedIndexChanged += new System.EventHandler(this.tabRegional_SelectedIndexChanged);
            // 
            // tabStock
            // 
            this.tabStock.BackColor = System.Drawing.SystemColors.Control;
            this.tabStock.Controls.Add(this.searchCommodity1);
            this.tabStock.Location = new System.Drawing.Point(4, 23);
            this.tabStock.Margin = new System.Windows.Forms.Padding(0);
            this.tabStock.Name = "tabStock";
            this.tabStock.Size = new System.Drawing.Size(224, 487);
            this.tabStock.TabIndex = 2;
            this.tabStock.Text = "搜尋";
            // 
            // tabLog
            // 
            this.tabLog.BackColor = System.Drawing.SystemColors.Control;
            this.tabLog.Controls.Add(this.btnReset);
            this.tabLog.Controls.Add(this.btnOK);
            this.tabLog.Controls.Add(this.tbxKeyWord);
            this.tabLog.Controls.Add(this.label1);
            this.tabLog.Controls.Add(this.splitContainer1);
            this.tabLog.Location = new System.Drawing.Point(4, 23);
            this.tabLog.Name = "tabLog";
            this.tabLog.Padding = new System.Windows.Forms.Padding(3);
            this.tabLog.Size = new System.Drawing.Size(224, 477);
            this.tabLog.TabIndex = 5;
            this.tabLog.Text = "歷程";
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(252, 5);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(62, 23);
            this.btnReset.TabIndex = 7;
            this.btnReset.Text = "清除";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Visible = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(175, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(61, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "搜尋";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tbxKeyWord
            // 
            this.tbxKeyWord.ImeMode = System.Windows.Forms.ImeMode.On;
            this.tbxKeyWord.Location = new System.Drawing.Point(69, 6);
            this.tbxKeyWord.Name = "tbxKeyWord";
            this.tbxKeyWord.Size = new System.Drawing.Size(100, 23);
            this.tbxKeyWord.TabIndex = 4;
            this.tbxKeyWord.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 31);
            this.label1.TabIndex = 5;
            this.label1.Text = "關鍵字：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(3, 34);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.grid_search);
            this.splitContainer1.Panel1Collapsed = true;
            this.splitContainer1.Panel2.Controls.Add(this.grid_favorite);
            this.splitContainer1.Panel2.Controls.Add(this.grid_history);
            this.splitContainer1.Size = new System.Drawing.Size(509, 510);
            this.splitContainer1.SplitterDistance = 254;
            this.splitContainer1.TabIndex = 2;
            // 
            // grid_search
            // 
            this.grid_search.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.grid_search.AllowEditing = false;
            this.grid_search.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.grid_search.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.grid_search.BackColor = System.Drawing.SystemColors.Window;
            this.grid_search.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.grid_search.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.grid_search.Cursor = System.Windows.Forms.Cursors.Hand;
            this.grid_search.Dock = System.Windows.Forms.DockStyle.Top;
            this.grid_search.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.grid_search.ForeColor = System.Drawing.SystemColors.WindowText;
            this.grid_search.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.grid_search.Location = new System.Drawing.Point(0, 0);
            this.grid_search.Name = "grid_search";
            this.grid_search.Rows.Count = 5;
            this.grid_search.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.grid_search.ShowSort = false;
            this.grid_search.Size = new System.Drawing.Size(150, 138);
            this.grid_search.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("grid_search.Styles"));
            this.grid_search.TabIndex = 2;
            // 
            // grid_favorite
            // 
            this.grid_favorite.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.grid_favorite.AllowEditing = false;
            this.grid_favorite.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.grid_favorite.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.grid_favorite.BackColor = System.Drawing.SystemColors.Window;
            this.grid_favorite.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.grid_favorite.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.grid_favorite.Cursor = System.Windows.Forms.Cursors.Hand;
            this.grid_favorite.Dock = System.Windows.Forms.DockStyle.Left;
            this.grid_favorite.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.grid_favorite.ForeColor = System.Drawing.SystemColors.WindowText;
            this.grid_favorite.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.grid_favorite.Location = new System.Drawing.Point(96, 0);
            this.grid_favorite.Name = "grid_favorite";
            this.grid_favorite.Rows.Count = 5;
            this.grid_favorite.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.grid_favorite.ShowSort = false;
            this.grid_favorite.Size = new System.Drawing.Size(103, 510);
            this.grid_favorite.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("grid_favorite.Styles"));
            this.grid_favorite.TabIndex = 2;
            this.grid_favorite.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.grid_favorite_OwnerDrawCell);
            this.grid_favorite.Click += new System.EventHandler(this.grid_favorite_Click);
            this.grid_favorite.MouseMove += new System.Windows.Forms.MouseEventHandler(this.grid_favorite_MouseMove);
            // 
            // grid_history
            // 
            this.grid_history.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.grid_history.AllowEditing = false;
            this.grid_history.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.grid_history.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.grid_history.BackColor = System.Drawing.SystemColors.Window;
            this.grid_history.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.grid_history.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.grid_history.Cursor = System.Windows.Forms.Cursors.Hand;
            this.grid_history.Dock = System.Windows.Forms.DockStyle.Left;
            this.grid_history.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.grid_history.ForeColor = System.Drawing.SystemColors.WindowText;
            this.grid_history.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.grid_history.Location = new System.Drawing.Point(0, 0);
            this.grid_history.Name = "grid_history";
            this.grid_history.Rows.Count = 5;
            this.grid_history.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.grid_history.ShowSort = false;
            this.grid_history.Size = new System.Drawing.Size(96, 510);
            this.grid_history.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("grid_history.Styles"));
            this.grid_history.TabIndex = 1;
            this.grid_history.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.grid_history_OwnerDrawCell);
            this.grid_history.Click += new System.EventHandler(this.grid_history_Click);
            this.grid_history.MouseMove += new System.Windows.Forms.MouseEventHandler(this.grid_history_MouseMove);
            // 
            // tabGroup
            // 
            this.tabGroup.BackColor = System.Drawing.SystemColors.Control;
            this.tabGroup.Controls.Add(this.grid_group);
            this.tabGroup.Location = new System.Drawing.Point(4, 23);
            this.tabGroup.Name = "tabGroup";
            this.tabGroup.Padding = new System.Windows.Forms.Padding(3);
            this.tabGroup.Size = new System.Drawing.Size(224, 477);
            this.tabGroup.TabIndex = 7;
            this.tabGroup.Text = "組合";
            // 
            // grid_group
            // 
            this.grid_group.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.grid_group.AllowEditing = false;
            this.grid_group.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.grid_group.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.grid_group.BackColor = System.Drawing.SystemColors.Window;
            this.grid_group.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.grid_group.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.grid_group.Cursor = System.Windows.Forms.Cursors.Hand;
            this.grid_group.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_group.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.grid_group.ForeColor = System.Drawing.SystemColors.WindowText;
            this.grid_group.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.grid_group.Location = new System.Drawing.Point(3, 3);
            this.grid_group.Name = "grid_group";
            this.grid_group.Rows.Count = 5;
            this.grid_group.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.grid_group.ShowSort = false;
            this.grid_group.Size = new System.Drawing.Size(218, 471);
            this.grid_group.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("grid_group.Styles"));
            this.grid_group.TabIndex = 2;
            this.grid_group.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.grid_group_OwnerDrawCell);
            this.grid_group.Click += new System.EventHandler(this.grid_group_Click);
            this.grid_group.MouseMove += new System.Windows.Forms.MouseEventHandler(this.grid_group_MouseMove);
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Font = new System.Drawing.Font("新細明體", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.button1.ForeColor = System.Drawing.Color.Red;
            this.button1.Location = new System.Drawing.Point(210, 6);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(15, 15);
            this.button1.TabIndex = 5;
            this.button1.Text = "✕";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 514);
            this.panel1.TabIndex = 0;
            // 
            // searchCommodity1
            // 
            this.searchCommodity1.BackColor = System.Drawing.SystemColors.Control;
            this.searchCommodity1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchCommodity1.Location = new System.Drawing.Point(0, 0);
            this.searchCommodity1.Margin = new System.Windows.Forms.Padding(0);
            this.searchCommodity1.Name = "searchCommodity1";
            this.searchCommodity1.Size = new System.Drawing.Size(224, 487);
            this.searchCommodity1.TabIndex = 0;
            // 
            // BRIVATIX_SymbolSearch
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.Color.DodgerBlue;
            this.ClientSize = new System.Drawing.Size(236, 518);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tabRegional);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "BRIVATIX_SymbolSearch";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BRIVATIX[Symbol]-商品搜尋";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BRIVATIX_Symbol_FormClosed);
            this.Load += new System.EventHandler(this.BRIVATIX_Symbol_Load);
            this.Shown += new System.EventHandler(this.BRIVATIX_Symbol_Shown);
            this.tabRegional.ResumeLayout(false);
            this.tabStock.ResumeLayout(false);
            this.tabLog.ResumeLayout(false);
            this.tabLog.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_search)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid_favorite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid_history)).EndInit();
            this.tabGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_group)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region YMForm Events API

        /// <summary>
        /// Decides which tabs remain, fills the history and favorite grids, derives the month
        /// strings and connects the search control's selection callback.
        /// </summary>
        private void BRIVATIX_Symbol_Load(object sender, EventArgs e)
        {
            // Only the first instance in the process asks the server; later instances reuse the
            // static flags.
            if (!isLoadSetting)
            {
                UseHistory = ByServer.IsExist("FG", Global.Trader.Key, "UseSymbolHistory");
                UseGroup = ByServer.IsExist("FG", Global.Trader.Key, "UseSymbolGroup");
                // UseGroup is false from here on, whatever the server returned, so the group tab
                // is taken out in the branch below.
                UseGroup = false;
                isLoadSetting = true;
            }

            // Tab order from the designer is search (0), log (1), group (2); the removals below
            // depend on that order.
            if (!UseHistory)
            {
                // If no history needed remove the History Tab...
                tabRegional.TabPages.RemoveAt(1);
                // After the first RemoveAt(1) drops the log tab, the group tab shifts into index
                // 1, so the same index removes it as well, leaving only the search tab.
                tabRegional.TabPages.RemoveAt(1);
            }
            else
            {
                // Called again even though LoadRecord may have built the DataSet; it only adds
                // missing tables and rebinds the grids, so repeating it is harmless.
                CreateSymbolRecordDataSet();
                ShowHistoryGrid();
                ShowFavoriteGrid();

                // With the log tab still present, the group tab stays at index 2, which is why
                // this removal uses index 2 instead of 1.
                if (!UseGroup)
                {
                    // If no group needed remove the Group Tab...
                    tabRegional.TabPages.RemoveAt(2);
                }                
                else
                {
                    ShowGroupGrid();                
                }
            }

            // Determine Last, Current, Next Month

            thisMonth = Global.Fut1stYearMonth.Substring(2);
            // Global.Fut1stYearMonth is expected as six digits yyyyMM; inserting a slash after the
            // year and appending a day gives yyyy/MM/01, which DateTime.Parse accepts. AddMonths
            // handles year rollover, so month 12 plus one becomes month 01 of the next year, and
            // month 01 minus one becomes month 12 of the previous year. The Substring(2) above
            // simply drops the century digits to give yyMM.
            lastYearMonth = DateTime.Parse(Global.Fut1stYearMonth.Insert(4,@"/") + @"/01").AddMonths(-1).ToString("yyyyMM");
            lastMonth = DateTime.Parse(Global.Fut1stYearMonth.Insert(4, @"/") + @"/01").AddMonths(-1).ToString("yyMM");
            nextYearMonth = DateTime.Parse(Global.Fut1stYearMonth.Insert(4,@"/") + @"/01").AddMonths(1).ToString("yyyyMM");
            nextMonth = DateTime.Parse(Global.Fut1stYearMonth.Insert(4, @"/") + @"/01").AddMonths(1).ToString("yyMM");
            
            // Subscribed in Load rather than in the constructor, so the handler is attached once
            // per form instance when it is first shown.
            searchCommodity1.CommodxClick += new ReturnValue(searchCommodity1_CommodxClick);
            searchCommodity1.curCP = curCP;
        }
        /// <summary>
        /// Callback from the search control. A null symbol cancels the dialog; otherwise the symbol
        /// becomes the result, is moved to the top of the log table and the dialog closes with OK.
        /// </summary>
        public void searchCommodity1_CommodxClick(string symbol, int type)
        {
            if (symbol != null)
            {

                strSelectedSymbol = symbol;

                // Packet may still be null here if no earlier pick created it; ReturnCallFrm also
                // guards this.
                if (Packet == null)
                    Packet = new TMessagePacket();

                Packet.Symbol = strSelectedSymbol;
                this.ReturnCallFrm();

                try
                {
                    // The DataSet only exists when LoadRecord found a file or the history tab was
                    // enabled, so without it the pick is returned but not logged.
                    if (SymbolRecordDataSet != null)
                    {
                        // Only the domestic commodity table is searched here; the filter reads
                        // Packet.Commodity, StrikePrice and CP after only Symbol has been assigned
                        // on Packet.
                        DataView dvTmp = new DataView(Global.DsCommodity.Tables[0], "[commodity]='" + Packet.Commodity + "' AND [strike_price]=" + Packet.StrikePrice + " AND CP = '" + Packet.CP.ToString() + "' ", "", DataViewRowState.CurrentRows);
                        Int32 i = 0;
                        // i counts rows of the filtered view until the picked symbol is met; that
                        // position is stored as MonthIndex so LoadRecord can later pick the row at
                        // the same position. For example, if the symbol is the third row of the
                        // view, i is 2.
                        foreach (System.Data.DataRowView r in dvTmp)
                        {
                            if (r["commodx"].ToString() == Packet.Symbol)
                            {
                                #region 歷史紀錄
                                // Find works on the Symbol primary key; an existing entry is
                                // deleted first so that the re-insert below does not break the key
                                // and the symbol ends up at the top.
                                DataRow row = SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Rows.Find(Packet.Symbol);
                                if (row != null)
                                {
                                    row.Delete();
                                }

                                // ItemArray order must match the column order built by
                                // CreateSymbolRecordDataSet: Symbol, SymbolFullName, CP,
                                // IsForeign, MonthIndex, StrikePrice, Commodity.
                                DataRow drLog = SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].NewRow();

                                drLog.ItemArray = new object[] { Packet.Symbol, Packet.SymbolFullName, Packet.CP,Packet.IsForeign, i, Packet.StrikePrice, Packet.Commodity };
                                // InsertAt index 0 keeps the log newest-first in the bound grid.
                                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Rows.InsertAt(drLog, 0);
                                #endregion
                                // Only the first matching row in the view is logged.
                                break;
                            }
                            i++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.TraceLog("Error Log 個股期商品 : " + Packet.Symbol + " (" + ex.ToString() + ")(" + ex.StackTrace + ")");
                }
                // Setting DialogResult on a modal form closes it, which raises FormClosed and so
                // SaveRecord; this happens even if logging failed.
                DialogResult = DialogResult.OK;
            }
            else
            {
                // A null symbol from the search control is treated as dismissing the picker.
                DialogResult = DialogResult.Cancel;
            }
        }
        /// <summary>
        /// Copies strSelectedSymbol into Packet.Symbol, creating Packet on first use; all selection
        /// paths call it after setting strSelectedSymbol.
        /// </summary>
        public void ReturnCallFrm()
        {
            if (Packet == null)
                Packet = new TMessagePacket();

            Packet.Symbol = strSelectedSymbol;

        }
        /// <summary>
        /// Moving the pointer over a grid gives it focus so the hover highlight (HighLight
        /// WithFocus) shows without a click; the two handlers below do the same.
        /// </summary>
        private void grid_history_MouseMove(object sender, MouseEventArgs e)
        {
            grid_history.Focus();
        }
        private void grid_favorite_MouseMove(object sender, MouseEventArgs e)
        {
            grid_favorite.Focus();
        }
        private void grid_group_MouseMove(object sender, MouseEventArgs e)
        {
            grid_group.Focus();
        }
        /// <summary>
        /// Resizes the form for the visible tab; it is also called directly with null arguments
        /// after list edits and from Shown, so it must not depend on sender or e.
        /// </summary>
        private void tabRegional_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabRegional.SelectedTab.Name == "tabStock")
            {
                this.Width = 240;
                searchCommodity1.tbxKeyWord.Focus();
                // Height is the smaller of 90% of the primary screen's working area and the bottom
                // of the search control's last future row plus 2. For example, with an 800-pixel
                // working area the cap is 720; if the last row ends at 400 the form becomes 402
                // tall. This reads the last row directly, so gridFuture must contain at least one
                // row.
                this.Height = Math.Min((int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height * 0.9), searchCommodity1.gridFuture.Rows[searchCommodity1.gridFuture.Rows.Count - 1].Bottom + 2);

            }
            else if (tabRegional.SelectedTab.Name == "tabLog")
            {
                // Docking is switched to Fill only here, so the split container takes the tab size
                // before its width is halved below.
                splitContainer1.Dock = DockStyle.Fill;
                this.Width = 360;
                // Shifting right by one halves the width, so the history and favorite grids split
                // the panel equally; a width of 340 gives 170 each.
                grid_history.Width = splitContainer1.Width >> 1;
                grid_favorite.Width = splitContainer1.Width >> 1;
                this.Height = Math.Min((int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height * 0.9), searchCommodity1.gridFuture.Rows[searchCommodity1.gridFuture.Rows.Count - 1].Bottom + 2);
            }
            else if (tabRegional.SelectedTab.Name == "tabGroup")
            {
                this.Height = Math.Min((int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height * 0.9), searchCommodity1.gridFuture.Rows[searchCommodity1.gridFuture.Rows.Count - 1].Bottom + 2);
            }
            // Any computed height below 300 (for example, when the search grid has only a few
            // rows) is replaced with a fixed 442.
            if (this.Height < 300)
            {
                this.Height = 442;
            }
  
        }
        private void BRIVATIX_SymbolSearch_Deactivate(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Once the form is visible, the search control's OK button is clicked so its list is
        /// filled, and then the size is worked out from that list.
        /// </summary>
        private void BRIVATIX_Symbol_Shown(object sender, EventArgs e)
        {
            if (tabRegional.SelectedTab.Name == "tabStock")
            {
                searchCommodity1.btnOK.PerformClick();
            }
            // Runs after the click so the height calculation sees the rows the search just
            // produced.
            tabRegional_SelectedIndexChanged(null, null);
            
        }
        /// <summary>
        /// Every close path, whether OK, Cancel or the close button, saves the shared records.
        /// </summary>
        private void BRIVATIX_Symbol_FormClosed(object sender, FormClosedEventArgs e)
        {

            // 儲存使用者自己選擇的商品記錄檔
		    SaveRecord();
        }
        #endregion

        #region Symbol Record Events

        /// <summary>
        /// Writes the whole shared DataSet, including all three tables, to the settings file; any
        /// failure, such as a missing folder, is logged and not rethrown.
        /// </summary>
        public void SaveRecord()
        {
            try
            {
                System.Xml.Serialization.XmlSerializer dsCategorySerializer = new System.Xml.Serialization.XmlSerializer(typeof(DataSet));

                // Uses the application startup folder, so the file location does not depend on the
                // current working directory.
                string saveFile = Path.Combine(Application.StartupPath, "FormSetting", "SymbolSetting", "BRIVATIX_Symbol.xml");

                // StreamWriter replaces any existing file; the using block closes it even if
                // serialization throws.
                using (StreamWriter writer = new StreamWriter(saveFile))
                {
                    dsCategorySerializer.Serialize(writer, SymbolRecordDataSet);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("Error SaveRecord " + this.Name + " " + ex.ToString() + "(" + ex.StackTrace + ")");
            }
        }
        /// <summary>
        /// Rebuilds the log and favorite tables from the saved XML. Each saved row is resolved
        /// again against the current commodity tables instead of being copied as stored, and rows
        /// that fail are logged and skipped.
        /// </summary>
        public void LoadRecord() 
        {
            try
            {
                // This path is relative, so it resolves against the process's current directory.
                string sPath = Path.Combine("FormSetting", "SymbolSetting");

                if (File.Exists(Path.Combine(sPath,"BRIVATIX_Symbol.xml")))
                {
                    System.Xml.Serialization.XmlSerializer dsCategorySerializer = new System.Xml.Serialization.XmlSerializer(typeof(DataSet));
                    // The DataSet and its tables are built only when the file exists; otherwise
                    // SymbolRecordDataSet stays as it was.
                    CreateSymbolRecordDataSet();

                    using (StreamReader reader = new StreamReader(Path.Combine(sPath, "BRIVATIX_Symbol.xml")))
                    {
                        #region Load BRIVATIX_Symbol_Log from BRIVATIX_Symbol.xml

                        try
                        {
                            // Deserialization failure is caught by the surrounding try, which logs
                            // it; the Log table's AcceptChanges still runs afterwards.
                            System.Data.DataSet dsTmp = (DataSet)dsCategorySerializer.Deserialize(reader);
                            if (dsTmp.Tables.Contains("BRIVATIX_Symbol_Log"))
                            {

                                foreach (DataRow row in dsTmp.Tables["BRIVATIX_Symbol_Log"].Rows)
                                {
                                    try
                                    {
                                        
                                        // Rows marked Deleted in the saved data are skipped.
                                        if (row.RowState == DataRowState.Deleted)
                                            continue;

                                        // MonthIndex is the position recorded when the symbol was
                                        // picked; the saved Symbol is not used to rebuild the row,
                                        // so a stored index of 1 becomes whichever symbol is now
                                        // second among rows with the same commodity, strike and
                                        // CP.
                                        int i = Convert.ToInt32(row["MonthIndex"]);
                                        String commodx = row["Symbol"].ToString();
                                        char cp = Convert.ToChar(row["CP"]);
                                        String iSP = row["StrikePrice"].ToString();
                                        String comm = row["Commodity"].ToString();
                                        Boolean foreign = Convert.ToBoolean(row["IsForeign"]);

                                        DataView dvTmpComp = null;
                                        if (foreign)
                                        {
                                            dvTmpComp = new DataView(Global.DtForeignCommodity, "[commodity]='" + comm + "' AND [strike_price]=" + iSP + " AND CP = '" + cp.ToString() + "' ", "", DataViewRowState.CurrentRows);
                                        }
                                        else
                                        {
                                            // The IsForeign flag chooses which global table is
                                            // filtered, matching the lookup used by the grid click
                                            // handlers.
                                            dvTmpComp = new DataView(Global.DsCommodity.Tables[0], "[commodity]='" + comm + "' AND [strike_price]=" + iSP + " AND CP = '" + cp.ToString() + "' ", "", DataViewRowState.CurrentRows);
                                        }
                                        Int32 j = 0;
                                        // j counts view rows until it equals the saved index; if
                                        // the view now has fewer rows, nothing is added for this
                                        // entry.
                                        foreach (System.Data.DataRowView rTmp in dvTmpComp)
                                        {
                                            if (i == j)
                                            {
                                                TMessagePacket tmpPacket = new TMessagePacket();
                                                // Only Symbol is set on the new packet; the other
                                                // fields of the added row are read back from that
                                                // packet.
                                                tmpPacket.Symbol = rTmp["commodx"].ToString();

                                                //check if currently tabpage exist the symbol already.
                                                if (SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Rows.Find(tmpPacket.Symbol) != null)
                                                    break;

                                                // Rows are appended in file order, which keeps the
                                                // saved newest-first order of the log.
                                                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Rows.Add(new object[] { tmpPacket.Symbol, tmpPacket.SymbolFullName, tmpPacket.CP, tmpPacket.IsForeign, j, tmpPacket.StrikePrice, tmpPacket.Commodity });
                                                break;
                                            }
                                            j++;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.TraceLog("Error Load Log Record::" + ex.Message + "(" + ex.StackTrace + ")");
                                        continue;
                                    }

                                }
                            }
                            // Favorites are rebuilt with the same index lookup; duplicate checking
                            // here uses a Select filter on Symbol instead of the primary key.
                            if (dsTmp.Tables.Contains("BRIVATIX_Symbol_Favorite"))
                            {

                                foreach (DataRow row in dsTmp.Tables["BRIVATIX_Symbol_Favorite"].Rows)
                                {

                                    try
                                    {
                                        if (row.RowState == DataRowState.Deleted)
                                            continue;

                                        int i = Convert.ToInt32(row["MonthIndex"]);
                                        String commodx = row["Symbol"].ToString();
                                        char cp = Convert.ToChar(row["CP"]);
                                        String iSP = row["StrikePrice"].ToString();
                                        String comm = row["Commodity"].ToString();
                                        Boolean foreign = Convert.ToBoolean(row["IsForeign"]);

                                        DataView dvTmpComp = null;
                                        if (foreign)
                                        {
                                            dvTmpComp = new DataView(Global.DtForeignCommodity, "[commodity]='" + comm + "' AND [strike_price]=" + iSP + " AND CP = '" + cp.ToString() + "' ", "", DataViewRowState.CurrentRows);
                                        }
                                        else
                                        {
                                            dvTmpComp = new DataView(Global.DsCommodity.Tables[0], "[commodity]='" + comm + "' AND [strike_price]=" + iSP + " AND CP = '" + cp.ToString() + "' ", "", DataViewRowState.CurrentRows);
                                        }
                                        Int32 j = 0;
                                        foreach (System.Data.DataRowView rTmp in dvTmpComp)
                                        {
                                            if (i == j)
                                            {
                                                TMessagePacket tmpPacket = new TMessagePacket();
                                                tmpPacket.Symbol = rTmp["commodx"].ToString();

                                                if (SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Select("Symbol='" + tmpPacket.Symbol + "'").Length > 0)
                                                    break;

                                                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Rows.Add(new object[] { tmpPacket.Symbol, tmpPacket.SymbolFullName, tmpPacket.CP, tmpPacket.IsForeign, j, tmpPacket.StrikePrice , tmpPacket.Commodity});
                                                break;
                                            }
                                            j++;
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.TraceLog("Error Load Log Record::" + ex.Message + "(" + ex.StackTrace + ")");
                                        continue;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure outside a single row ends the loading of both tables but
                            // leaves rows added so far in place.
                            Logger.TraceLog("Error Load Log Record:" + ex.Message + "(" + ex.StackTrace + ")");
                            
                        }
                        #endregion
                    }
                    // Marks loaded log rows as Unchanged, so a later Delete during a pick marks
                    // them Deleted rather than removing them outright; the favorite table is left
                    // with its rows in the Added state.
                    SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].AcceptChanges();

                }

            }
            catch (Exception ex)
            {
                Logger.TraceLog("Error LoadRecord " + this.Name + " " + ex.ToString() + "(" + ex.StackTrace + ")");
                return;
            }
        }
        /// <summary>
        /// Creates the shared DataSet if needed, adds each missing table with the same seven-column
        /// schema keyed on Symbol, and binds each grid to its table. Existing tables are kept, so
        /// repeated calls from several instances reuse the same data.
        /// </summary>
        private void CreateSymbolRecordDataSet()
        {
            // The null check makes the DataSet a lazy singleton across all form instances.
            if (SymbolRecordDataSet == null)
            {
                SymbolRecordDataSet = new System.Data.DataSet();
            }
            //Log record table schema
            if (!SymbolRecordDataSet.Tables.Contains("BRIVATIX_Symbol_Log"))
            {
                SymbolRecordDataSet.Tables.Add("BRIVATIX_Symbol_Log");
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Columns.Add("Symbol", typeof(String));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Columns.Add("SymbolFullName", typeof(String));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Columns.Add("CP", typeof(char));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Columns.Add("IsForeign", typeof(String));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Columns.Add("MonthIndex", typeof(int));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Columns.Add("StrikePrice", typeof(double));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Columns.Add("Commodity", typeof(string));
                // The primary key on Symbol enables Rows.Find and rejects a second row with the
                // same symbol, which is why callers delete or check before inserting.
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].PrimaryKey = new DataColumn[] { SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Columns["Symbol"] };
            }
            // Rebinding on every call points this instance's grid at the shared table, even when
            // the table already existed.
            this.grid_history.SetDataBinding(SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"], "");

            if (!SymbolRecordDataSet.Tables.Contains("BRIVATIX_Symbol_Favorite"))
            {
                SymbolRecordDataSet.Tables.Add("BRIVATIX_Symbol_Favorite");
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Columns.Add("Symbol", typeof(String));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Columns.Add("SymbolFullName", typeof(String));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Columns.Add("CP", typeof(char));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Columns.Add("IsForeign", typeof(String));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Columns.Add("MonthIndex", typeof(int));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Columns.Add("StrikePrice", typeof(double));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Columns.Add("Commodity", typeof(string));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].PrimaryKey = new DataColumn[] { SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Columns["Symbol"] };
            }
            this.grid_favorite.SetDataBinding(SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"], "");

            if (!SymbolRecordDataSet.Tables.Contains("BRIVATIX_Symbol_Group"))
            {
                SymbolRecordDataSet.Tables.Add("BRIVATIX_Symbol_Group");
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Group"].Columns.Add("Symbol", typeof(String));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Group"].Columns.Add("SymbolFullName", typeof(String));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Group"].Columns.Add("CP", typeof(char));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Group"].Columns.Add("IsForeign", typeof(String));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Group"].Columns.Add("MonthIndex", typeof(int));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Group"].Columns.Add("StrikePrice", typeof(double));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Group"].Columns.Add("Commodity", typeof(string));
                SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Group"].PrimaryKey = new DataColumn[] { SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Group"].Columns["Symbol"] };
            }
            this.grid_group.SetDataBinding(SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Group"], "");


        }

        #endregion

        #region Grid Initialization  & Events

        /// <summary>
        /// Binds the history grid and sets up its display. The "LastMonth" style is used by the
        /// owner-draw handler for the Function cell, and the Function column's caption is the text
        /// the click handler compares against.
        /// </summary>
        private void ShowHistoryGrid()
        {
            this.grid_history.SetDataBinding(SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"], "");

            // Styles.Add with a name is called on this instance's own grid, and the Load handler
            // calls this method once per instance.
            CellStyle stkStyle = this.grid_history.Styles.Add("stk");
            stkStyle.Font = new Font("Arial", 9, FontStyle.Bold, GraphicsUnit.Point, 136);
            stkStyle.Format = "###0.###";
            stkStyle.ForeColor = Color.Black;
            stkStyle.BackColor = Color.PapayaWhip;

            CellStyle selected = this.grid_history.Styles.Add("Selected");
            selected.BackColor = Color.LightCoral;

            CellStyle cltInexist = this.grid_history.Styles.Add("LastMonth");
            cltInexist.BackColor = Color.Pink;

            // ii holds the index of the column just configured; the four Add-and-increment blocks
            // touch columns 0 to 3.
            int ii = -1;

            this.grid_history.Cols.Add();
            ii++;
            this.grid_history.Cols[ii].Caption = "功能";
            this.grid_history.Cols[ii].Name = "Function";
            this.grid_history.Cols[ii].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.grid_history.Cols[ii].StyleFixed.BackColor = Color.AliceBlue;
            this.grid_history.Cols[ii].Width = 60;

            this.grid_history.Cols.Add();
            ii++;
            this.grid_history.Cols[ii].Caption = "商品名稱";
            this.grid_history.Cols[ii].Name = "SymbolFullName";
            this.grid_history.Cols[ii].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.grid_history.Cols[ii].StyleFixed.BackColor = Color.AliceBlue;
            this.grid_history.Cols[ii].Width = 140;

            this.grid_history.Cols.Add();
            ii++;
            this.grid_history.Cols[ii].Caption = "商品代碼";
            this.grid_history.Cols[ii].Name = "Symbol";
            this.grid_history.Cols[ii].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.grid_history.Cols[ii].StyleFixed.BackColor = Color.AliceBlue;
            this.grid_history.Cols[ii].Visible = false;

            this.grid_history.Cols.Add();
            ii++;
            this.grid_history.Cols[ii].Caption = "CP";
            this.grid_history.Cols[ii].Name = "CP";
            this.grid_history.Cols[ii].Width = 30;
            this.grid_history.Cols[ii].TextAlign = TextAlignEnum.CenterCenter;
            this.grid_history.Cols[ii].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.grid_history.Cols[ii].StyleFixed.BackColor = Color.AliceBlue;

            // ii ends at 3, so the count becomes 4 and only the four configured columns remain.
            this.grid_history.Cols.Count = ++ii;
        }
        /// <summary>
        /// Same setup as ShowHistoryGrid for the favorites grid, with a width also set on the
        /// hidden Symbol column; the caption of column 0 is again what the click handler tests.
        /// </summary>
        private void ShowFavoriteGrid()
        {

            this.grid_favorite.SetDataBinding(SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"], "");


            CellStyle stkStyle = this.grid_favorite.Styles.Add("stk");
            stkStyle.Font = new Font("Arial", 9, FontStyle.Bold, GraphicsUnit.Point, 136);
            stkStyle.Format = "###0.###";
            stkStyle.ForeColor = Color.Black;
            stkStyle.BackColor = Color.PapayaWhip;

            CellStyle selected = this.grid_favorite.Styles.Add("Selected");
            selected.BackColor = Color.LightCoral;

            CellStyle cltInexist = this.grid_favorite.Styles.Add("LastMonth");
            cltInexist.BackColor = Color.Pink;


            int ii = -1;

            this.grid_favorite.Cols.Add();
            ii++;
            this.grid_favorite.Cols[ii].Caption = "功能";
            this.grid_favorite.Cols[ii].Name = "Function";
            this.grid_favorite.Cols[ii].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.grid_favorite.Cols[ii].StyleFixed.BackColor = Color.AliceBlue;
            this.grid_favorite.Cols[ii].Width = 60;

            this.grid_favorite.Cols.Add();
            ii++;
            this.grid_favorite.Cols[ii].Caption = "商品名稱";
            this.grid_favorite.Cols[ii].Name = "SymbolFullName";
            this.grid_favorite.Cols[ii].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.grid_favorite.Cols[ii].StyleFixed.BackColor = Color.AliceBlue;
            this.grid_favorite.Cols[ii].Width = 140;

            this.grid_favorite.Cols.Add();
            ii++;
            this.grid_favorite.Cols[ii].Caption = "商品代碼";
            this.grid_favorite.Cols[ii].Name = "Symbol";
            this.grid_favorite.Cols[ii].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.grid_favorite.Cols[ii].StyleFixed.BackColor = Color.AliceBlue;
            this.grid_favorite.Cols[ii].Width = 150;
            this.grid_favorite.Cols[ii].Visible = false;

            this.grid_favorite.Cols.Add();
            ii++;
            this.grid_favorite.Cols[ii].Caption = "CP";
            this.grid_favorite.Cols[ii].Name = "CP";
            this.grid_favorite.Cols[ii].Width = 30;
            this.grid_favorite.Cols[ii].TextAlign = TextAlignEnum.CenterCenter;
            this.grid_favorite.Cols[ii].TextAlignFixed = TextAlignEnum.CenterCenter;
            this.grid_favorite.Cols[ii].StyleFixed.BackColor = Color.AliceBlue;

            this.grid_favorite.Cols.Count = ++ii;
        }
        /// <summary>
        /// Empty, so selecting the group tab shows the bound group table without extra column
        /// setup.
        /// </summary>
        private void ShowGroupGrid()
        {
        }
        /// <summary>
        /// A click on a history row either adds the symbol to favorites (when the Function column
        /// was clicked, leaving the form open) or re-logs it at the top and closes with OK.
        /// </summary>
        private void grid_history_Click(object sender, EventArgs e)
        {
            // Clicks on the fixed header row are ignored.
            if (grid_history.Row >= grid_history.Rows.Fixed)
            {
                // A row with no symbol shows a message instead of returning a result.
                if (grid_history[grid_history.Row, "Symbol"] != DBNull.Value)
                {
                    strSelectedSymbol = grid_history[grid_history.Row, "Symbol"].ToString();
                    ReturnCallFrm();
                    
                    #region 1.IsExist 
                    try
                    {
                        // The search goes through the same commodity, strike and CP filter used
                        // when the entry was logged, so i here is the symbol's current position.
                        DataView dvTmp = null;
                        if (Packet.IsForeign)
                        {
                            dvTmp = new DataView(Global.DtForeignCommodity, "[commodity]='" + Packet.Commodity + "' AND [strike_price]=" + Packet.StrikePrice + " AND CP = '" + Packet.CP.ToString() + "' ", "", DataViewRowState.CurrentRows);
                        }
                        else
                        {
                            dvTmp = new DataView(Global.DsCommodity.Tables[0], "[commodity]='" + Packet.Commodity + "' AND [strike_price]=" + Packet.StrikePrice + " AND CP = '" + Packet.CP.ToString() + "' ", "", DataViewRowState.CurrentRows);
                        }

                        Int32 i = 0;
                        foreach (System.Data.DataRowView r in dvTmp)
                        {
                            if (r["commodx"].ToString() == Packet.Symbol)
                            {
                                // Row 0 holds the column captions, so this tests whether the
                                // clicked column is the Function column set up in ShowHistoryGrid.
                                if ((grid_history[0, grid_history.Col]).ToString() == "功能")
                                {
                                    try
                                    {
                                        // An entry already in favorites leaves the table
                                        // unchanged; the early return also keeps the form open.
                                        if ((SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Rows.Find(Packet.Symbol)) != null)
                                        {
                                            return; //find existed symbol just return;
                                        }

                                        DataRow drLog = SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].NewRow();
                                        drLog.ItemArray = new object[] { Packet.Symbol, Packet.SymbolFullName, Packet.CP, Packet.IsForeign, i, Packet.StrikePrice , Packet.Commodity};
                                        // New favorites go to the top of the favorites list;
                                        // MonthIndex is the position i found above.
                                        SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Rows.InsertAt(drLog, 0);
                                        // Called to recompute the form size after the list
                                        // changed.
                                        this.tabRegional_SelectedIndexChanged(null, null);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.TraceLog("Error Add Favorite Symbol : " + Packet.Symbol + " (" + ex.ToString() + ")(" + ex.StackTrace + ")");
                                    }
                                    // Returns without setting DialogResult, so adding a favorite
                                    // does not close the picker.
                                    return;
                                }
                                else
                                {
                                    try
                                    {
                                        // Moving an existing entry means deleting it by key and
                                        // inserting a fresh row at index 0.
                                        DataRow row = SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Rows.Find(Packet.Symbol);
                                        if (row != null)
                                        {
                                            row.Delete();
                                        }

                                        DataRow drLog = SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].NewRow();
                                        drLog.ItemArray = new object[] { Packet.Symbol, Packet.SymbolFullName, Packet.CP, Packet.IsForeign, i, Packet.StrikePrice, Packet.Commodity };
                                        SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Rows.InsertAt(drLog, 0);
                                        this.tabRegional_SelectedIndexChanged(null, null);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.TraceLog("Error Add Log Symbol : " + Packet.Symbol + " (" + ex.ToString() + ")(" + ex.StackTrace + ")");
                                    }
                                }
                                break;
                            }
                            i++;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.TraceLog("Error Log Symbol : " + Packet.Symbol + " (" + ex.ToString() + ")(" + ex.StackTrace + ")");
                    }
                    #endregion
                    // Reached after a non-Function click whether or not the symbol was found in
                    // the view, so the dialog closes with OK in both cases.
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    // Shown when the clicked row has no Symbol value.
                    MessageBox.Show("無此商品!!");
                }
            }
        }
        /// <summary>
        /// Mirror of grid_history_Click for favorites: the Function column removes the entry and
        /// keeps the form open, and any other column logs the symbol and closes with OK.
        /// </summary>
        private void grid_favorite_Click(object sender, EventArgs e)
        {
            if (grid_favorite.Row >= grid_favorite.Rows.Fixed)
            {
                if (grid_favorite[grid_favorite.Row, "Symbol"] != DBNull.Value)
                {
                    strSelectedSymbol = grid_favorite[grid_favorite.Row, "Symbol"].ToString();
                    ReturnCallFrm();
                    #region 1.IsExist 
                    try
                    {
                        DataView dvTmp = null;
                        if (Packet.IsForeign)
                        {
                            dvTmp = new DataView(Global.DtForeignCommodity, "[commodity]='" + Packet.Commodity + "' AND [strike_price]=" + Packet.StrikePrice + " AND CP = '" + Packet.CP.ToString() + "' ", "", DataViewRowState.CurrentRows);
                        }
                        else
                        {
                            dvTmp = new DataView(Global.DsCommodity.Tables[0], "[commodity]='" + Packet.Commodity + "' AND [strike_price]=" + Packet.StrikePrice + " AND CP = '" + Packet.CP.ToString() + "' ", "", DataViewRowState.CurrentRows);
                        }

                        Int32 i = 0;
                        foreach (System.Data.DataRowView r in dvTmp)
                        {
                            if (r["commodx"].ToString() == Packet.Symbol)
                            {
                                // The same caption test as the history grid, but here the Function
                                // column means removal.
                                if ((grid_favorite[0, grid_favorite.Col]).ToString() == "功能")
                                {
                                    try
                                    {
                                        // Delete on a row found by key; the favorite grid bound to
                                        // the table drops it from view.
                                        SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Rows.Find(Packet.Symbol).Delete();
                                        this.tabRegional_SelectedIndexChanged(null, null);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.TraceLog("Error Remove Favorite Symbol : " + Packet.Symbol + " (" + ex.ToString() + ")(" + ex.StackTrace + ")");
                                    }
                                    return;
                                }
                                else
                                {
                                    try
                                    {
                                        DataRow row = SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Rows.Find(Packet.Symbol);
                                        if (row != null)
                                        {
                                            row.Delete();
                                        }

                                        DataRow drLog = SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].NewRow();
                                        drLog.ItemArray = new object[] { Packet.Symbol, Packet.SymbolFullName, Packet.CP, Packet.IsForeign, i, Packet.StrikePrice, Packet.Commodity };
                                        SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Log"].Rows.InsertAt(drLog, 0);
                                        this.tabRegional_SelectedIndexChanged(null, null);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.TraceLog("Error Remove Log Symbol : " + Packet.Symbol + " (" + ex.ToString() + ")(" + ex.StackTrace + ")");
                                    }
                                }
                                break;
                            }
                            i++;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.TraceLog("Error Log Symbol : " + Packet.Symbol + " (" + ex.ToString() + ")(" + ex.StackTrace + ")");
                    }
                    #endregion
                    // As in the history handler, set on every non-Function path, found or not.
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show("無此商品!!");
                }
            }

        }
        private void grid_group_Click(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Gives the Function cell of each history row its label, hiding it when the symbol is
        /// already a favorite so a favorite cannot be offered twice.
        /// </summary>
        private void grid_history_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Header rows keep their default drawing.
            if (e.Row < grid_history.Rows.Fixed) return;
            try
            {
                if (grid_history.Cols[e.Col].Name == "Symbol" || grid_history.Cols[e.Col].Name == "SymbolFullName" || grid_history.Cols[e.Col].Name == "CP" || grid_history.Cols[e.Col].Name == "IsForeign" || grid_history.Cols[e.Col].Name == "Function")
                {
                    if (grid_history[e.Row, e.Col] != DBNull.Value && grid_history.Cols[e.Col].Name == "Function")
                    {
                        e.Style = this.grid_history.Styles["LastMonth"];
                        e.Text = "加入常用♥";
                        // Both DBNull and null are checked because the cell may hold either for an
                        // unfilled row.
                        if (grid_history[e.Row, "Symbol"] != DBNull.Value && grid_history[e.Row, "Symbol"] != null)
                        {
                            String symbol = grid_history[e.Row, "Symbol"].ToString();
                            // Primary key lookup in the favorites table decides whether the label
                            // is cleared.
                            if (SymbolRecordDataSet.Tables["BRIVATIX_Symbol_Favorite"].Rows.Find(symbol) != null)
                            {
                                e.Text = "";
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Labels the Function cell of each favorite row with the removal text using the shared
        /// "LastMonth" style.
        /// </summary>
        private void grid_favorite_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Row < grid_favorite.Rows.Fixed) return;
            if (grid_favorite.Cols[e.Col].Name == "Symbol" || grid_favorite.Cols[e.Col].Name == "SymbolFullName" || grid_favorite.Cols[e.Col].Name == "CP" || grid_favorite.Cols[e.Col].Name == "IsForeign" || grid_favorite.Cols[e.Col].Name == "Function")
            {
                if (grid_favorite[e.Row, e.Col] != DBNull.Value && grid_favorite.Cols[e.Col].Name == "Function")
                {
                    // The style instance comes from this grid's own Styles collection, added in
                    // ShowFavoriteGrid.
                    e.Style = this.grid_favorite.Styles["LastMonth"];
                    e.Text = "移除";
                }
            }
        }

        private void grid_group_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            
        }

        /// <summary>
        /// Owner-draws each tab header with a fill colour that depends on its state and centres the
        /// page text inside the tab rectangle.
        /// </summary>
        private void tabRegional_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen blackPen = new Pen(Brushes.LightSteelBlue);

            Font regularFont = new Font("Arial", 9);
            Font boldFont = new Font("Tahoma",12, FontStyle.Bold, GraphicsUnit.Point);
            SolidBrush defaultColorBrush = new SolidBrush(Color.Black);
            string tabName = tabRegional.TabPages[e.Index].Text;
            SizeF stringSize = g.MeasureString(tabName, regularFont);
            Rectangle allotedArea = tabRegional.GetTabRect(e.Index);
            RectangleF tabTextArea = (RectangleF)tabRegional.GetTabRect(e.Index);
            // Centring: x is the tab's left edge plus half the tab width minus half the text
            // width. With a 60-wide tab at x=4 and 30-wide text, the text starts at 4 + 30 - 15 =
            // 19. y is measured from 0, not from the tab's top.
            RectangleF stringLocation =
              new RectangleF(new PointF(tabTextArea.X +
              (tabTextArea.Width / 2) - (stringSize.Width / 2),
              (tabTextArea.Height / 2) - (stringSize.Height / 2)), stringSize);
            // A page named "tabClose" is drawn in pink with larger red bold text and skips the
            // state-based drawing below.
            if (tabRegional.TabPages[e.Index].Name == "tabClose")
            {
                stringSize = g.MeasureString(tabName, boldFont);
                stringLocation =
                new RectangleF(new PointF(tabTextArea.X +
                (tabTextArea.Width / 2) - (stringSize.Width / 2),
                (tabTextArea.Height / 2) - (stringSize.Height / 2)), stringSize);
                g.FillRectangle(System.Drawing.Brushes.LightPink, allotedArea);
                g.DrawString(tabName,
                  boldFont,
                  new SolidBrush(Color.Red),
                  stringLocation);
                return;
            }
            // States are compared with equality, so each branch runs only when e.State is exactly
            // that single value; the HotLight branch draws nothing.
            if (e.State == DrawItemState.Selected)
            {
                g.FillRectangle(System.Drawing.Brushes.LightBlue, allotedArea);
                g.DrawString(tabName,
                  regularFont,
                  defaultColorBrush,
                  stringLocation);
            }
            else if (e.State == DrawItemState.HotLight)
            {


            }
            else if (e.State == DrawItemState.Default)
            {
                g.FillRectangle(Brushes.LightSteelBlue, allotedArea);
                g.DrawString(tabName,
                  regularFont,
                  defaultColorBrush,
                  stringLocation);
            }
        }
        /// <summary>
        /// The ✕ button closes the picker with Cancel, which still triggers SaveRecord through
        /// FormClosed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// Shows the search grid panel and hides the history/favorite panel; btnReset_Click
        /// reverses this.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.splitContainer1.Panel1Collapsed = false;
            this.splitContainer1.Panel2Collapsed = true;
        }
        /// <summary>
        /// Restores the history/favorite panel and hides the search grid panel.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            this.splitContainer1.Panel1Collapsed = true;
            this.splitContainer1.Panel2Collapsed = false;
        }

        /// <summary>
        /// The override does not call base.OnKeyDown, so the form's KeyDown event is never raised.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
        }

        #endregion
        

    }
}
