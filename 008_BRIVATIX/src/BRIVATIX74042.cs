/*
 * Shows a four-slot quote window: a top grid lists the Quote table rows whose symbol contains TWT
 * or TWS, and below it four panels each pair a BestQuote control with a one-cell last-price grid
 * for a user-chosen symbol. Each slot has its own TMessagePacket, RegistrySymbolHelper, price
 * DataView and quote DataRow, tied together by the slot number 1 to 4. Load builds the grids, then
 * restores up to four symbols from the personal setting and registers each one through SetSymbol.
 * Clicking a slot's picture box reopens the symbol picker and registers that slot again. Closing
 * unregisters all four slots and writes the packets back in the same text format Load reads.
 */
#region Microsoft Using 引用
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
#endregion
//----------------------
using BRIVATIX.Properties;
using BRIVATIX.UserControls;
//----------------------



namespace BRIVATIX
{
    public class BRIVATIX74042 : TBrivatixForm
    {
        #region DataView/DataRow 宣告
        // 報價
        private DataView DvQuote;
        private DataView BestQuote_1, BestQuote_2, BestQuote_3, BestQuote_4;
        /// <summary>
        /// One view per slot over the Quote table, each bound to that slot's gridPrice_N. ShowGrid
        /// creates them and SetSymbol narrows each to one symbol, so ShowGrid has to run before any
        /// SetSymbol call.
        /// </summary>
        private DataView BestPrice_1, BestPrice_2, BestPrice_3, BestPrice_4;
        /// <summary>
        /// Quote row of each slot's registered symbol. SetSymbol sets it and
        /// gridPrice_OwnerDrawCell reads it to colour the price against the reference and limit
        /// prices. It stays null until a registration succeeds.
        /// </summary>
        private DataRow DrQuote_1, DrQuote_2, DrQuote_3, DrQuote_4;
        #endregion

        #region Form 及 函數內變數 設定
        #region e_Form_Base
        /// <summary>
        /// Per-slot symbol, connection id and commodity type. Load or the symbol dialog fills it,
        /// SetSymbol receives it, and BRIVATIX74042_Closed serialises it.
        /// </summary>
        private TMessagePacket Packet1 = new TMessagePacket();
        private TMessagePacket Packet2 = new TMessagePacket();
        private TMessagePacket Packet3 = new TMessagePacket();
        private TMessagePacket Packet4 = new TMessagePacket();
        /// <summary>
        /// Per-slot registration handle. SetSymbol registers through it and BRIVATIX74042_Closed
        /// unregisters all four.
        /// </summary>
        private RegistrySymbolHelper symbolHelper1 = new RegistrySymbolHelper();
        private RegistrySymbolHelper symbolHelper2 = new RegistrySymbolHelper();
        private RegistrySymbolHelper symbolHelper3 = new RegistrySymbolHelper();
        private RegistrySymbolHelper symbolHelper4 = new RegistrySymbolHelper();
        #endregion
        #endregion

        #region Designer Setting
        /// <summary>
        /// Top index grid, bound to DvQuote and given its columns in ShowQuoteGrid.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid QuoteGrid;
        private System.Windows.Forms.ContextMenu contextMenu1;
        //----------------------------------------------------
        private System.Windows.Forms.Panel panelGridBest;
        private System.Windows.Forms.Panel panelGridBest_2;
        private C1.Win.C1FlexGrid.C1FlexGrid gridPrice_4;
        private C1.Win.C1FlexGrid.C1FlexGrid gridPrice_2;
        private System.Windows.Forms.PictureBox picSetSymbol_4;
        private System.Windows.Forms.Label lblCommodity_4;
        private System.Windows.Forms.PictureBox picSetSymbol_2;
        private System.Windows.Forms.Label lblCommodity_2;
        private System.Windows.Forms.Panel panelGridBest_1;
        private C1.Win.C1FlexGrid.C1FlexGrid gridPrice_3;
        private C1.Win.C1FlexGrid.C1FlexGrid gridPrice_1;
        private System.Windows.Forms.PictureBox picSetSymbol_3;
        private System.Windows.Forms.Label lblCommodity_3;
        private System.Windows.Forms.PictureBox picSetSymbol_1;
        private System.Windows.Forms.Label lblCommodity_1;
        //-------------------------------------------------
        private System.Windows.Forms.Panel panelBest1;
        private System.Windows.Forms.Panel panelBest4;
        private System.Windows.Forms.Panel panelBest2;
        private System.Windows.Forms.Panel panelBest3;
        /// <summary>
        /// Per-slot BestQuote controls. SetSymbol gives each one its PriceFormat and Packet and
        /// then calls its own SetSymbol.
        /// </summary>
        private BRIVATIX.UserControls.BestQuote bestQuote4;
        private BRIVATIX.UserControls.BestQuote bestQuote2;
        private BRIVATIX.UserControls.BestQuote bestQuote3;
        private BRIVATIX.UserControls.BestQuote bestQuote1;
        //-------------------------------------------------

        private System.ComponentModel.Container components = null;
        #endregion


        public BRIVATIX74042()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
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
        /// Lays out slots 1 and 3 in the left half panel and slots 2 and 4 in the right. Each slot
        /// is a label, a small price grid and a picture box sitting above a BestQuote panel, and
        /// all four picture boxes share picSetSymbol_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX74042));
            this.QuoteGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.panelGridBest = new System.Windows.Forms.Panel();
            this.panelGridBest_2 = new System.Windows.Forms.Panel();
            this.panelBest4 = new System.Windows.Forms.Panel();
            this.bestQuote4 = new BRIVATIX.UserControls.BestQuote();
            this.panelBest2 = new System.Windows.Forms.Panel();
            this.bestQuote2 = new BRIVATIX.UserControls.BestQuote();
            this.gridPrice_4 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridPrice_2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.picSetSymbol_4 = new System.Windows.Forms.PictureBox();
            this.lblCommodity_4 = new System.Windows.Forms.Label();
            this.picSetSymbol_2 = new System.Windows.Forms.PictureBox();
            this.lblCommodity_2 = new System.Windows.Forms.Label();
            this.panelGridBest_1 = new System.Windows.Forms.Panel();
            this.panelBest3 = new System.Windows.Forms.Panel();
            this.bestQuote3 = new BRIVATIX.UserControls.BestQuote();
            this.panelBest1 = new System.Windows.Forms.Panel();
            this.bestQuote1 = new BRIVATIX.UserControls.BestQuote();
            this.gridPrice_3 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridPrice_1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.picSetSymbol_3 = new System.Windows.Forms.PictureBox();
            this.lblCommodity_3 = new System.Windows.Forms.Label();
            this.picSetSymbol_1 = new System.Windows.Forms.PictureBox();
            this.lblCommodity_1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid)).BeginInit();
            this.panelGridBest.SuspendLayout();
            this.panelGridBest_2.SuspendLayout();
            this.panelBest4.SuspendLayout();
            this.panelBest2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPrice_4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPrice_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetSymbol_4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetSymbol_2)).BeginInit();
            this.panelGridBest_1.SuspendLayout();
            this.panelBest3.SuspendLayout();
            this.panelBest1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPrice_3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPrice_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetSymbol_3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetSymbol_1)).BeginInit();
            this.SuspendLayout();
            // 
            // QuoteGrid
            // 
            this.QuoteGrid.AllowEditing = false;
            this.QuoteGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.QuoteGrid.AutoResize = false;
            this.QuoteGrid.BackColor = System.Drawing.SystemColors.Window;
            this.QuoteGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.QuoteGrid.ColumnInfo = "0,0,0,0,0,95,Columns:";
            this.QuoteGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.QuoteGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.QuoteGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.QuoteGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.QuoteGrid.Location = new System.Drawing.Point(0, 0);
            this.QuoteGrid.Name = "QuoteGrid";
            this.QuoteGrid.Rows.Count = 2;
            this.QuoteGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.QuoteGrid.ShowSort = false;
            this.QuoteGrid.Size = new System.Drawing.Size(450, 100);
            this.QuoteGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("QuoteGrid.Styles"));
            this.QuoteGrid.TabIndex = 0;
            // 
            // panelGridBest
            // 
            this.panelGridBest.Controls.Add(this.panelGridBest_2);
            this.panelGridBest.Controls.Add(this.panelGridBest_1);
            this.panelGridBest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGridBest.Location = new System.Drawing.Point(0, 100);
            this.panelGridBest.Margin = new System.Windows.Forms.Padding(1);
            this.panelGridBest.Name = "panelGridBest";
            this.panelGridBest.Size = new System.Drawing.Size(450, 249);
            this.panelGridBest.TabIndex = 1;
            // 
            // panelGridBest_2
            // 
            this.panelGridBest_2.BackColor = System.Drawing.SystemColors.Control;
            this.panelGridBest_2.Controls.Add(this.panelBest4);
            this.panelGridBest_2.Controls.Add(this.panelBest2);
            this.panelGridBest_2.Controls.Add(this.gridPrice_4);
            this.panelGridBest_2.Controls.Add(this.gridPrice_2);
            this.panelGridBest_2.Controls.Add(this.picSetSymbol_4);
            this.panelGridBest_2.Controls.Add(this.lblCommodity_4);
            this.panelGridBest_2.Controls.Add(this.picSetSymbol_2);
            this.panelGridBest_2.Controls.Add(this.lblCommodity_2);
            this.panelGridBest_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGridBest_2.Location = new System.Drawing.Point(225, 0);
            this.panelGridBest_2.Margin = new System.Windows.Forms.Padding(0);
            this.panelGridBest_2.Name = "panelGridBest_2";
            this.panelGridBest_2.Size = new System.Drawing.Size(225, 249);
            this.panelGridBest_2.TabIndex = 8;
            // 
            // panelBest4
            // 
            this.panelBest4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBest4.Controls.Add(this.bestQuote4);
            this.panelBest4.Location = new System.Drawing.Point(3, 145);
            this.panelBest4.Name = "panelBest4";
            this.panelBest4.Size = new System.Drawing.Size(223, 109);
            this.panelBest4.TabIndex = 12;
            // 
            // bestQuote4
            // 
            this.bestQuote4.CommodityType = 1;
            this.bestQuote4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bestQuote4.IsForeign = false;
            this.bestQuote4.Location = new System.Drawing.Point(0, 0);
            this.bestQuote4.Margin = new System.Windows.Forms.Padding(1);
            this.bestQuote4.MarketConnId = ((short)(10));
            this.bestQuote4.Name = "bestQuote4";
            this.bestQuote4.Packet = null;
            this.bestQuote4.PriceFormat = "";
            this.bestQuote4.Size = new System.Drawing.Size(223, 109);
            this.bestQuote4.Symbol = "";
            this.bestQuote4.SymbolFormat = "";
            this.bestQuote4.TabIndex = 0;
            // 
            // panelBest2
            // 
            this.panelBest2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBest2.Controls.Add(this.bestQuote2);
            this.panelBest2.Location = new System.Drawing.Point(3, 17);
            this.panelBest2.Name = "panelBest2";
            this.panelBest2.Size = new System.Drawing.Size(223, 109);
            this.panelBest2.TabIndex = 10;
            // 
            // bestQuote2
            // 
            this.bestQuote2.CommodityType = 1;
            this.bestQuote2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bestQuote2.IsForeign = false;
            this.bestQuote2.Location = new System.Drawing.Point(0, 0);
            this.bestQuote2.Margin = new System.Windows.Forms.Padding(0);
            this.bestQuote2.MarketConnId = ((short)(10));
            this.bestQuote2.Name = "bestQuote2";
            this.bestQuote2.Packet = null;
            this.bestQuote2.PriceFormat = "";
            this.bestQuote2.Size = new System.Drawing.Size(223, 109);
            this.bestQuote2.Symbol = "";
            this.bestQuote2.SymbolFormat = "";
            this.bestQuote2.TabIndex = 0;
            // 
            // gridPrice_4
            // 
            this.gridPrice_4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gridPrice_4.AutoResize = false;
            this.gridPrice_4.BackColor = System.Drawing.SystemColors.Window;
            this.gridPrice_4.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.gridPrice_4.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.gridPrice_4.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridPrice_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridPrice_4.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.gridPrice_4.Location = new System.Drawing.Point(132, 126);
            this.gridPrice_4.Name = "gridPrice_4";
            this.gridPrice_4.Rows.Count = 0;
            this.gridPrice_4.Rows.Fixed = 0;
            this.gridPrice_4.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridPrice_4.Size = new System.Drawing.Size(45, 19);
            this.gridPrice_4.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridPrice_4.Styles"));
            this.gridPrice_4.TabIndex = 11;
            // 
            // gridPrice_2
            // 
            this.gridPrice_2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gridPrice_2.AutoResize = false;
            this.gridPrice_2.BackColor = System.Drawing.SystemColors.Window;
            this.gridPrice_2.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.gridPrice_2.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.gridPrice_2.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridPrice_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridPrice_2.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.gridPrice_2.Location = new System.Drawing.Point(132, 1);
            this.gridPrice_2.Name = "gridPrice_2";
            this.gridPrice_2.Rows.Count = 0;
            this.gridPrice_2.Rows.Fixed = 0;
            this.gridPrice_2.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridPrice_2.Size = new System.Drawing.Size(45, 17);
            this.gridPrice_2.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridPrice_2.Styles"));
            this.gridPrice_2.TabIndex = 9;
            // 
            // picSetSymbol_4
            // 
            this.picSetSymbol_4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picSetSymbol_4.BackgroundImage = global::BRIVATIX.Properties.Resources.picSetSymbol;
            this.picSetSymbol_4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picSetSymbol_4.Location = new System.Drawing.Point(180, 126);
            this.picSetSymbol_4.Name = "picSetSymbol_4";
            this.picSetSymbol_4.Size = new System.Drawing.Size(43, 21);
            this.picSetSymbol_4.TabIndex = 41;
            this.picSetSymbol_4.TabStop = false;
            this.picSetSymbol_4.Click += new System.EventHandler(this.picSetSymbol_Click);
            // 
            // lblCommodity_4
            // 
            this.lblCommodity_4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblCommodity_4.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblCommodity_4.Location = new System.Drawing.Point(1, 128);
            this.lblCommodity_4.Name = "lblCommodity_4";
            this.lblCommodity_4.Size = new System.Drawing.Size(120, 22);
            this.lblCommodity_4.TabIndex = 39;
            this.lblCommodity_4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picSetSymbol_2
            // 
            this.picSetSymbol_2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picSetSymbol_2.BackgroundImage = global::BRIVATIX.Properties.Resources.picSetSymbol;
            this.picSetSymbol_2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picSetSymbol_2.Location = new System.Drawing.Point(180, -1);
            this.picSetSymbol_2.Name = "picSetSymbol_2";
            this.picSetSymbol_2.Size = new System.Drawing.Size(43, 19);
            this.picSetSymbol_2.TabIndex = 37;
            this.picSetSymbol_2.TabStop = false;
            this.picSetSymbol_2.Click += new System.EventHandler(this.picSetSymbol_Click);
            // 
            // lblCommodity_2
            // 
            this.lblCommodity_2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblCommodity_2.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblCommodity_2.Location = new System.Drawing.Point(1, 3);
            this.lblCommodity_2.Name = "lblCommodity_2";
            this.lblCommodity_2.Size = new System.Drawing.Size(120, 22);
            this.lblCommodity_2.TabIndex = 6;
            // 
            // panelGridBest_1
            // 
            this.panelGridBest_1.BackColor = System.Drawing.SystemColors.Control;
            this.panelGridBest_1.Controls.Add(this.panelBest3);
            this.panelGridBest_1.Controls.Add(this.panelBest1);
            this.panelGridBest_1.Controls.Add(this.gridPrice_3);
            this.panelGridBest_1.Controls.Add(this.gridPrice_1);
            this.panelGridBest_1.Controls.Add(this.picSetSymbol_3);
            this.panelGridBest_1.Controls.Add(this.lblCommodity_3);
            this.panelGridBest_1.Controls.Add(this.picSetSymbol_1);
            this.panelGridBest_1.Controls.Add(this.lblCommodity_1);
            this.panelGridBest_1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelGridBest_1.Location = new System.Drawing.Point(0, 0);
            this.panelGridBest_1.Margin = new System.Windows.Forms.Padding(1);
            this.panelGridBest_1.Name = "panelGridBest_1";
            this.panelGridBest_1.Size = new System.Drawing.Size(225, 249);
            this.panelGridBest_1.TabIndex = 2;
            // 
            // panelBest3
            // 
            this.panelBest3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBest3.Controls.Add(this.bestQuote3);
            this.panelBest3.Location = new System.Drawing.Point(0, 145);
            this.panelBest3.Name = "panelBest3";
            this.panelBest3.Size = new System.Drawing.Size(223, 109);
            this.panelBest3.TabIndex = 7;
            // 
            // bestQuote3
            // 
            this.bestQuote3.CommodityType = 1;
            this.bestQuote3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bestQuote3.IsForeign = false;
            this.bestQuote3.Location = new System.Drawing.Point(0, 0);
            this.bestQuote3.Margin = new System.Windows.Forms.Padding(1);
            this.bestQuote3.MarketConnId = ((short)(10));
            this.bestQuote3.Name = "bestQuote3";
            this.bestQuote3.Packet = null;
            this.bestQuote3.PriceFormat = "";
            this.bestQuote3.Size = new System.Drawing.Size(223, 109);
            this.bestQuote3.Symbol = "";
            this.bestQuote3.SymbolFormat = "";
            this.bestQuote3.TabIndex = 0;
            // 
            // panelBest1
            // 
            this.panelBest1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBest1.Controls.Add(this.bestQuote1);
            this.panelBest1.Location = new System.Drawing.Point(0, 17);
            this.panelBest1.Name = "panelBest1";
            this.panelBest1.Size = new System.Drawing.Size(223, 109);
            this.panelBest1.TabIndex = 4;
            // 
            // bestQuote1
            // 
            this.bestQuote1.CommodityType = 1;
            this.bestQuote1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bestQuote1.IsForeign = false;
            this.bestQuote1.Location = new System.Drawing.Point(0, 0);
            this.bestQuote1.Margin = new System.Windows.Forms.Padding(1);
            this.bestQuote1.MarketConnId = ((short)(10));
            this.bestQuote1.Name = "bestQuote1";
            this.bestQuote1.Packet = null;
            this.bestQuote1.PriceFormat = "";
            this.bestQuote1.Size = new System.Drawing.Size(223, 109);
            this.bestQuote1.Symbol = "";
            this.bestQuote1.SymbolFormat = "";
            this.bestQuote1.TabIndex = 0;
            // 
            // gridPrice_3
            // 
            this.gridPrice_3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gridPrice_3.AutoResize = false;
            this.gridPrice_3.BackColor = System.Drawing.SystemColors.Window;
            this.gridPrice_3.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.gridPrice_3.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.gridPrice_3.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridPrice_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridPrice_3.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.gridPrice_3.Location = new System.Drawing.Point(130, 126);
            this.gridPrice_3.Name = "gridPrice_3";
            this.gridPrice_3.Rows.Count = 0;
            this.gridPrice_3.Rows.Fixed = 0;
            this.gridPrice_3.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridPrice_3.Size = new System.Drawing.Size(45, 19);
            this.gridPrice_3.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridPrice_3.Styles"));
            this.gridPrice_3.TabIndex = 6;
            // 
            // gridPrice_1
            // 
            this.gridPrice_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gridPrice_1.AutoResize = false;
            this.gridPrice_1.BackColor = System.Drawing.SystemColors.Window;
            this.gridPrice_1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.gridPrice_1.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.gridPrice_1.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridPrice_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridPrice_1.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.gridPrice_1.Location = new System.Drawing.Point(130, 1);
            this.gridPrice_1.Name = "gridPrice_1";
            this.gridPrice_1.Rows.Count = 0;
            this.gridPrice_1.Rows.Fixed = 0;
            this.gridPrice_1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridPrice_1.Size = new System.Drawing.Size(45, 17);
            this.gridPrice_1.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridPrice_1.Styles"));
            this.gridPrice_1.TabIndex = 3;
            // 
            // picSetSymbol_3
            // 
            this.picSetSymbol_3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picSetSymbol_3.BackgroundImage = global::BRIVATIX.Properties.Resources.picSetSymbol;
            this.picSetSymbol_3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picSetSymbol_3.Location = new System.Drawing.Point(178, 126);
            this.picSetSymbol_3.Name = "picSetSymbol_3";
            this.picSetSymbol_3.Size = new System.Drawing.Size(43, 21);
            this.picSetSymbol_3.TabIndex = 40;
            this.picSetSymbol_3.TabStop = false;
            this.picSetSymbol_3.Click += new System.EventHandler(this.picSetSymbol_Click);
            // 
            // lblCommodity_3
            // 
            this.lblCommodity_3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblCommodity_3.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblCommodity_3.Location = new System.Drawing.Point(-1, 128);
            this.lblCommodity_3.Name = "lblCommodity_3";
            this.lblCommodity_3.Size = new System.Drawing.Size(120, 22);
            this.lblCommodity_3.TabIndex = 5;
            this.lblCommodity_3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picSetSymbol_1
            // 
            this.picSetSymbol_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picSetSymbol_1.BackgroundImage = global::BRIVATIX.Properties.Resources.picSetSymbol;
            this.picSetSymbol_1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picSetSymbol_1.Location = new System.Drawing.Point(178, -1);
            this.picSetSymbol_1.Name = "picSetSymbol_1";
            this.picSetSymbol_1.Size = new System.Drawing.Size(43, 19);
            this.picSetSymbol_1.TabIndex = 36;
            this.picSetSymbol_1.TabStop = false;
            this.picSetSymbol_1.Click += new System.EventHandler(this.picSetSymbol_Click);
            // 
            // lblCommodity_1
            // 
            this.lblCommodity_1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblCommodity_1.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblCommodity_1.Location = new System.Drawing.Point(-1, 3);
            this.lblCommodity_1.Name = "lblCommodity_1";
            this.lblCommodity_1.Size = new System.Drawing.Size(120, 22);
            this.lblCommodity_1.TabIndex = 2;
            // 
            // BRIVATIX74042
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(450, 349);
            this.Controls.Add(this.panelGridBest);
            this.Controls.Add(this.QuoteGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX74042";
            this.Text = "BRIVATIX[74042]五檔報價Ⅱ";
            this.Closed += new System.EventHandler(this.BRIVATIX74042_Closed);
            this.Load += new System.EventHandler(this.BRIVATIX74042_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid)).EndInit();
            this.panelGridBest.ResumeLayout(false);
            this.panelGridBest_2.ResumeLayout(false);
            this.panelBest4.ResumeLayout(false);
            this.panelBest2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPrice_4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPrice_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetSymbol_4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetSymbol_2)).EndInit();
            this.panelGridBest_1.ResumeLayout(false);
            this.panelBest3.ResumeLayout(false);
            this.panelBest1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPrice_3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPrice_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetSymbol_3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetSymbol_1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Method
        #region BRIVATIX74042_Load
        private void BRIVATIX74042_Load(object sender, System.EventArgs e)
        {
            // ShowGrid must run before the restore loop, because SetSymbol writes the BestPrice
            // views' RowFilter and those views are created there.
            ShowGrid();
            ShowQuoteGrid();

            string[] aryPacketSetting;
            // The saved value is four "symbol;connId;commodityType" entries joined by '|', in the
            // format written by BRIVATIX74042_Closed. A null means nothing has been saved yet.
            string strSettingItem = MDBPersonalSetting.GetMDBPersonalSetting(this.Name + "Symbol");

            if (strSettingItem != null)
            {
                aryPacketSetting = strSettingItem.Split(new char[] { '|' });
            }
            else
            {
                // Default entries are built from Global's first-month values and lib.MonthEncode,
                // each with connection id 10 and commodity type 1.
                aryPacketSetting = new string[4]
				{
					Global.FITX1stSymbol + ";10;1",
					lib.MonthEncode("FITE", Global.Fut1stYearMonth, "0", 'F') + ";10;1",
					lib.MonthEncode("FITF", Global.Fut1stYearMonth, "0", 'F') + ";10;1",
					lib.MonthEncode("FIMTX", Global.Fut1stYearMonth, "0", 'F') + ";10;1"
				};
            }

            string[] aryPacket = null;
            TMessagePacket Packet = null;
            // Entry i goes to slot i + 1. A string with fewer than four entries leaves the
            // remaining slots empty.
            for (int i = 0; i < aryPacketSetting.Length; i++)
            {
                aryPacket = aryPacketSetting[i].Split(new char[] { ';' });
                // A malformed entry ends the whole restore, so later slots stay unset even when
                // their own entries are valid.
                if (aryPacket.Length < 3)
                {
                    return;
                }
                // An empty symbol, as saved for a slot that was never picked, is skipped and the
                // loop moves on.
                if (aryPacket[0] != "")
                {
                    switch (i)
                    {
                        case 0:
                            Packet = Packet1;
                            break;
                        case 1:
                            Packet = Packet2;
                            break;
                        case 2:
                            Packet = Packet3;
                            break;
                        case 3:
                            Packet = Packet4;
                            break;
                    }
                    Packet.Symbol = aryPacket[0];
                    Packet.MarketConnId = lib.ConvertSafe<int>(aryPacket[1]);
                    Packet.CommodityType = lib.ConvertSafe<int>(aryPacket[2]);

                    // A connection other than 10 is accepted only for a foreign trader, and
                    // otherwise the restore stops here. The packet fields above are already
                    // assigned, so BRIVATIX74042_Closed still writes this entry back.
                    if (Packet.MarketConnId != 10 && !Global.isForeignTrader)
                    {
                        return;
                    }

                    // SetSymbol takes the slot as the text "1" to "4", the same form
                    // picSetSymbol_Click takes from the last character of the control name.
                    SetSymbol((i + 1).ToString(), Packet);
                }
            }
        }
        #endregion

        #region BRIVATIX74042_Resize
        /// <summary>
        /// Gives the left column half the client width, and panelGridBest_2 fills the rest. Each
        /// BestQuote panel gets half of the column height left after two header rows.
        /// </summary>
        private void BRIVATIX74042_Resize(object sender, System.EventArgs e)
        {
            panelGridBest_1.Width = this.ClientRectangle.Width / 2;

            int i;
            // With a column height of 249 and picSetSymbol_1 at height 19, this gives (249 - 38) /
            // 2 = 105. Integer division drops any remainder.
            i = (panelGridBest_1.ClientRectangle.Height - picSetSymbol_1.Height * 2) / 2;

            panelBest3.Height = panelBest4.Height = i;
            panelBest2.Height = panelBest1.Height = i;

            // The lower header row sits 2 pixels below the upper panel. With panelBest1.Top at 17
            // and a height of 105 it lands at 124, and the lower panels then start at 124 + 21 =
            // 145.
            gridPrice_4.Top = picSetSymbol_4.Top = lblCommodity_4.Top
                = panelBest1.Top + panelBest1.Height + 2;

            gridPrice_3.Top = picSetSymbol_3.Top = lblCommodity_3.Top
                = gridPrice_4.Top;

            panelBest4.Top = panelBest3.Top
                = picSetSymbol_3.Top + picSetSymbol_3.Height;
        }
        #endregion

        #region ShowGridPrice
        /// <summary>
        /// Trims a bound price grid to one column named Price, 45 pixels wide, and switches it to
        /// owner drawing through gridPrice_OwnerDrawCell. Cutting the count to 1 drops every other
        /// column, and the handler matches on the Price name.
        /// </summary>
        private void ShowGridPrice(ref C1.Win.C1FlexGrid.C1FlexGrid Grid)
        {

            Grid.Cols.Add();
            Grid.Cols[0].Name = "Price";
            Grid.Cols[0].Width = 45;
            Grid.Cols[0].TextAlign = TextAlignEnum.RightBottom;

            Grid.Cols.Count = 1;
            Grid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            Grid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.gridPrice_OwnerDrawCell);
        }


        #endregion

        #region gridPrice_OwnerDrawCell
        /// <summary>
        /// Colours a slot's price cell against that slot's quote row. With ReferencePrice 100 and
        /// TopmostPrice 110, a price of 110 gets white on ColorTopPrc, 105 gets ColorRising, 100
        /// stays black, and 0 shows "--".
        /// </summary>
        private void gridPrice_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            C1.Win.C1FlexGrid.C1FlexGrid g = (C1.Win.C1FlexGrid.C1FlexGrid)sender;

            // Fixed rows keep the default drawing. The price grids are built with no fixed rows,
            // so their data rows all reach the code below.
            if (e.Row < g.Rows.Fixed)
            {
                return;
            }

            if (g.Cols[e.Col].Name == "Price")
            {
                if (System.Convert.ToDouble(g[e.Row, e.Col]) == 0)
                {
                    e.Text = "--";
                    e.Style.ForeColor = System.Drawing.Color.Black;
                    e.Style.BackColor = System.Drawing.Color.White;
                    return;
                }

                DataRow drQuote = null;

                // The four grids share this handler, so the sender decides which DrQuote field
                // applies.
                if ((C1.Win.C1FlexGrid.C1FlexGrid)sender == gridPrice_1)
                {
                    drQuote = DrQuote_1;
                }
                else if ((C1.Win.C1FlexGrid.C1FlexGrid)sender == gridPrice_2)
                {
                    drQuote = DrQuote_2;
                }
                else if ((C1.Win.C1FlexGrid.C1FlexGrid)sender == gridPrice_3)
                {
                    drQuote = DrQuote_3;
                }
                else if ((C1.Win.C1FlexGrid.C1FlexGrid)sender == gridPrice_4)
                {
                    drQuote = DrQuote_4;
                }
                // Until SetSymbol succeeds for this slot the row is null, and the cell keeps its
                // default style.
                if (drQuote == null)
                {
                    return;
                }


                double dblMatchPrice = System.Convert.ToDouble(g[e.Row, e.Col]);
                if (dblMatchPrice > System.Convert.ToDouble(drQuote["ReferencePrice"]))
                {
                    // Limit colouring applies only when TopmostPrice is positive. Both limit
                    // branches test it, so a row with zero limits is coloured only as rising or
                    // falling.
                    if (dblMatchPrice >= System.Convert.ToDouble(drQuote["TopmostPrice"]) &&
                        System.Convert.ToDouble(drQuote["TopmostPrice"]) > 0)
                    {
                        e.Style.ForeColor = Color.White;
                        e.Style.BackColor = ColorSetting.Instance.ColorTopPrc;
                    }
                    else
                    {
                        e.Style.ForeColor = ColorSetting.Instance.ColorRising;
                        e.Style.BackColor = Color.White;
                    }
                }
                else if (dblMatchPrice < System.Convert.ToDouble(drQuote["ReferencePrice"]))
                {
                    if (dblMatchPrice <= System.Convert.ToDouble(drQuote["ButtommostPrice"]) &&
                       System.Convert.ToDouble(drQuote["TopmostPrice"]) > 0)
                    {
                        e.Style.ForeColor = Color.White;
                        e.Style.BackColor = ColorSetting.Instance.ColorBtmPrc;
                    }
                    else
                    {
                        e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
                        e.Style.BackColor = Color.White;
                    }
                }
                else
                {
                    e.Style.ForeColor = System.Drawing.Color.Black;
                    e.Style.BackColor = System.Drawing.Color.White;
                }
            }
        }
        #endregion

        #region picSetSymbol_Click
        /// <summary>
        /// Shared by all four picture boxes. The control's Name picks the slot's packet, and its
        /// last character becomes the slot index passed to SetSymbol.
        /// </summary>
        private void picSetSymbol_Click(object sender, System.EventArgs e)
        {
            PictureBox picBox = (PictureBox)sender;
            TMessagePacket Packet = null;

            switch (picBox.Name)
            {
                case "picSetSymbol_1":
                    Packet = Packet1;
                    break;
                case "picSetSymbol_2":
                    Packet = Packet2;
                    break;
                case "picSetSymbol_3":
                    Packet = Packet3;
                    break;
                case "picSetSymbol_4":
                    Packet = Packet4;
                    break;
            }

            // The dialog gets the slot's own packet, so the symbol left in that packet afterwards
            // decides whether the slot is registered again. An empty symbol makes no new
            // registration.
            BRIVATIX_Symbol framBRIVATIX_Symbol = new BRIVATIX_Symbol(Packet);
            framBRIVATIX_Symbol.ShowDialog();

            if (Packet.Symbol != "")
            {
                SetSymbol(picBox.Name.Substring(picBox.Name.Length - 1, 1), Packet);
            }
        }

        /// <summary>
        /// Binds one slot to a packet: it narrows the slot's price view to the symbol and registers
        /// the symbol. Only on success does it update the BestQuote control, the label and the
        /// slot's DrQuote. An index outside "1" to "4" returns with nothing changed.
        /// </summary>
        private void SetSymbol(string strIndex, TMessagePacket Packet)
        {

            RegistrySymbolHelper symbolHelper = null;
            BRIVATIX.UserControls.BestQuote bestQuote = null;
            Label lblCommodity = null;
            switch (strIndex)
            {
                case "1":
                    symbolHelper = symbolHelper1;
                    bestQuote = bestQuote1;
                    lblCommodity = lblCommodity_1;
                    // The filter is set before registration, so it points at the new symbol even
                    // when registration fails.
                    BestPrice_1.RowFilter = "Symbol = '" + Packet.Symbol + "'";
                    break;
                case "2":
                    symbolHelper = symbolHelper2;
                    bestQuote = bestQuote2;
                    lblCommodity = lblCommodity_2;
                    BestPrice_2.RowFilter = "Symbol = '" + Packet.Symbol + "'";
                    break;
                case "3":
                    symbolHelper = symbolHelper3;
                    bestQuote = bestQuote3;
                    lblCommodity = lblCommodity_3;
                    BestPrice_3.RowFilter = "Symbol = '" + Packet.Symbol + "'";
                    break;
                case "4":
                    symbolHelper = symbolHelper4;
                    bestQuote = bestQuote4;
                    lblCommodity = lblCommodity_4;
                    BestPrice_4.RowFilter = "Symbol = '" + Packet.Symbol + "'";
                    break;
                default:
                    return;
            }
            // A failed registration shows an error and leaves the BestQuote control, label and
            // DrQuote on the previous symbol.
            if (symbolHelper.RegistrySymbol(Packet, true, false, false))
            {
                bestQuote.PriceFormat = lib.PriceFormat(Packet);
                bestQuote.Packet = Packet;
                bestQuote.SetSymbol();
                // Read after bestQuote.SetSymbol, so the label takes whatever that call leaves in
                // SymbolFormat.
                lblCommodity.Text = bestQuote.SymbolFormat;
                // The panel's quote row colours its last price (gridPrice_OwnerDrawCell), as
                // 74041 keeps DrQuote.
                DataRow drQuote = Global.Ds.Tables["Quote"].Rows.Find(Packet.Symbol);
                // Rows.Find searches the Quote table's primary key and returns null when no row
                // has this symbol. In that case the slot's price cell keeps its default colours.
                if (strIndex == "1") DrQuote_1 = drQuote;
                else if (strIndex == "2") DrQuote_2 = drQuote;
                else if (strIndex == "3") DrQuote_3 = drQuote;
                else DrQuote_4 = drQuote;
            }
            else
            {
                MessageBox.Show("74042報價註冊失敗 !!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region ShowGrid
        /// <summary>
        /// Gives each slot a view over the Quote table filtered to an empty symbol and binds it to
        /// that slot's price grid. It then trims the grid to its Price column, and SetSymbol later
        /// replaces the filter with the chosen symbol.
        /// </summary>
        private void ShowGrid()
        {
            BestPrice_1 = new DataView(Global.Ds.Tables["Quote"], "[Symbol] = ''", "", DataViewRowState.CurrentRows);
            gridPrice_1.SetDataBinding(BestPrice_1, "");
            ShowGridPrice(ref gridPrice_1);

            BestPrice_2 = new DataView(Global.Ds.Tables["Quote"], "[Symbol] = ''", "", DataViewRowState.CurrentRows);
            gridPrice_2.SetDataBinding(BestPrice_2, "");
            ShowGridPrice(ref gridPrice_2);

            BestPrice_3 = new DataView(Global.Ds.Tables["Quote"], "[Symbol] = ''", "", DataViewRowState.CurrentRows);
            gridPrice_3.SetDataBinding(BestPrice_3, "");
            ShowGridPrice(ref gridPrice_3);

            BestPrice_4 = new DataView(Global.Ds.Tables["Quote"], "[Symbol] = ''", "", DataViewRowState.CurrentRows);
            gridPrice_4.SetDataBinding(BestPrice_4, "");
            ShowGridPrice(ref gridPrice_4);

        }
        #endregion


        #region ShowQuoteGrid
        /// <summary>
        /// Binds the top grid to Quote rows whose Symbol contains TWT or TWS, sorted by the ind
        /// field, then sets up its columns and owner drawing.
        /// </summary>
        private void ShowQuoteGrid()
        {
            string strFIFilter;
            // LIKE with % on both sides matches the text anywhere in the symbol.
            strFIFilter = "Symbol like '%TWT%' OR Symbol like '%TWS%' ";

            DvQuote = new DataView(Global.Ds.Tables["Quote"], strFIFilter, "ind", DataViewRowState.CurrentRows);
            QuoteGrid.SetDataBinding(DvQuote, "");

            int nIndex;
            nIndex = -1;

            // Columns are set up by position through nIndex, from 0 to 8. The count is then cut to
            // nIndex + 1 = 9, which drops any column past these.
            QuoteGrid.Cols.Add();
            nIndex = nIndex + 1;
            QuoteGrid.Cols[nIndex].Caption = "標的指數";
            QuoteGrid.Cols[nIndex].Name = "Name";
            QuoteGrid.Cols[nIndex].Width = 60;
            QuoteGrid.Cols[nIndex].TextAlign = TextAlignEnum.CenterCenter;
            QuoteGrid.Cols[nIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            QuoteGrid.Cols[nIndex].StyleFixed.BackColor = System.Drawing.Color.White;

            //---------------------------------------------
            QuoteGrid.Cols.Add();
            // Kept hidden because QuoteGrid_OwnerDrawCell_1 reads the Symbol cell to decide which
            // volumes are shown in grey.
            nIndex = nIndex + 1;
            QuoteGrid.Cols[nIndex].Caption = "Symbol";
            QuoteGrid.Cols[nIndex].Name = "Symbol";
            QuoteGrid.Cols[nIndex].Visible = false;
            //---------------------------------------------
            QuoteGrid.Cols.Add();

            nIndex = nIndex + 1;
            QuoteGrid.Cols[nIndex].Caption = "指數";
            QuoteGrid.Cols[nIndex].Name = "Price";
            QuoteGrid.Cols[nIndex].DataType = typeof(double);
            QuoteGrid.Cols[nIndex].Format = "0.00";
            QuoteGrid.Cols[nIndex].Width = 55;
            QuoteGrid.Cols[nIndex].TextAlign = TextAlignEnum.RightCenter;
            QuoteGrid.Cols[nIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            QuoteGrid.Cols[nIndex].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            //---------------------------------------------
            QuoteGrid.Cols.Add();
            nIndex = nIndex + 1;
            QuoteGrid.Cols[nIndex].Caption = "漲跌";
            QuoteGrid.Cols[nIndex].Name = "Diff";
            QuoteGrid.Cols[nIndex].DataType = typeof(double);
            QuoteGrid.Cols[nIndex].Format = "0.00";
            QuoteGrid.Cols[nIndex].Width = 55;
            QuoteGrid.Cols[nIndex].TextAlign = TextAlignEnum.RightCenter;
            QuoteGrid.Cols[nIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            QuoteGrid.Cols[nIndex].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            //---------------------------------------------
            QuoteGrid.Cols.Add();
            nIndex = nIndex + 1;
            QuoteGrid.Cols[nIndex].Caption = "漲跌幅";
            QuoteGrid.Cols[nIndex].Name = "DiffPer";
            QuoteGrid.Cols[nIndex].DataType = typeof(double);
            QuoteGrid.Cols[nIndex].Format = "0.00";
            QuoteGrid.Cols[nIndex].Width = 55;
            QuoteGrid.Cols[nIndex].TextAlign = TextAlignEnum.RightCenter;
            QuoteGrid.Cols[nIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            QuoteGrid.Cols[nIndex].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            //---------------------------------------------
            QuoteGrid.Cols.Add();
            nIndex = nIndex + 1;
            QuoteGrid.Cols[nIndex].Caption = "最高";
            QuoteGrid.Cols[nIndex].Name = "HighestPrice";
            QuoteGrid.Cols[nIndex].DataType = typeof(double);
            QuoteGrid.Cols[nIndex].Format = "0.00";
            QuoteGrid.Cols[nIndex].Width = 55;
            QuoteGrid.Cols[nIndex].TextAlign = TextAlignEnum.RightBottom;
            QuoteGrid.Cols[nIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            QuoteGrid.Cols[nIndex].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            //---------------------------------------------
            QuoteGrid.Cols.Add();
            nIndex = nIndex + 1;
            QuoteGrid.Cols[nIndex].Caption = "最低";
            QuoteGrid.Cols[nIndex].Name = "LowestPrice";
            QuoteGrid.Cols[nIndex].DataType = typeof(double);
            QuoteGrid.Cols[nIndex].Format = "0.00";
            QuoteGrid.Cols[nIndex].Width = 55;
            QuoteGrid.Cols[nIndex].TextAlign = TextAlignEnum.RightBottom;
            QuoteGrid.Cols[nIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            QuoteGrid.Cols[nIndex].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            //---------------------------------------------
            QuoteGrid.Cols.Add();
            nIndex = nIndex + 1;
            QuoteGrid.Cols[nIndex].Caption = "成交量/值";
            QuoteGrid.Cols[nIndex].Name = "CumVolume";
            QuoteGrid.Cols[nIndex].Width = 55;
            QuoteGrid.Cols[nIndex].TextAlign = TextAlignEnum.RightCenter;
            QuoteGrid.Cols[nIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            QuoteGrid.Cols[nIndex].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            //---------------------------------------------
            QuoteGrid.Cols.Add();
            nIndex = nIndex + 1;
            QuoteGrid.Cols[nIndex].Caption = "昨日量/值";
            QuoteGrid.Cols[nIndex].Name = "PreviousVolume";
            QuoteGrid.Cols[nIndex].Width = 55;
            QuoteGrid.Cols[nIndex].TextAlign = TextAlignEnum.RightCenter;
            QuoteGrid.Cols[nIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
            QuoteGrid.Cols[nIndex].StyleFixed.BackColor = System.Drawing.Color.LightBlue;

            //---------------------------------------------
            QuoteGrid.Cols.Count = nIndex + 1;

            QuoteGrid.Styles["Alternate"].BackColor = Color.FromArgb(255, 255, 204);

            QuoteGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            QuoteGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.QuoteGrid_OwnerDrawCell_1);

            // Scroll bars are off, so the height is fitted to the rows present at this moment plus
            // one pixel. Rows added later are not counted.
            QuoteGrid.Height = QuoteGrid.Rows[QuoteGrid.Rows.Count - 1].Bottom + 1;
            // The resize handler is attached here and also run once right away, so the slot panels
            // are laid out before the first real resize.
            Resize += BRIVATIX74042_Resize;
            BRIVATIX74042_Resize(this, new EventArgs());

        }
        #endregion

        #region QuoteGrid_OwnerDrawCell_1
        /// <summary>
        /// Formats the top grid by column name. Columns not listed below keep the default drawing.
        /// </summary>
        private void QuoteGrid_OwnerDrawCell_1(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            if (e.Row < QuoteGrid.Rows.Fixed)
            {
                return;
            }
            string col_name = QuoteGrid.Cols[e.Col].Name;
            switch (col_name)
            {
                case "CumVolume":
                case "PreviousVolume":

                    // Convert.ToInt32 throws for DBNull and for a value beyond the Int32 range.
                    if (Convert.ToInt32(QuoteGrid[e.Row, col_name]) == 0)
                    {
                        e.Text = "--";
                        return;
                    }
                    // Symbols whose third character is F show their raw value in grey.
                    // Substring(2, 1) needs a symbol of at least three characters.
                    if (QuoteGrid[e.Row, "Symbol"].ToString().Substring(2, 1) == "F")
                    {
                        e.Style.ForeColor = Color.Gray;
                        return;
                    }
                    double dblAmount;
                    string strAmount;
                    // Other rows are shown in units of 10000, so 1234567 becomes 123.4567 and
                    // prints "123.46". Values under 1, such as 5000, print as ".50" with the
                    // "#.00" format.
                    dblAmount = (Convert.ToDouble(QuoteGrid[e.Row, col_name].ToString()) / 10000);
                    strAmount = dblAmount.ToString("#.00");
                    e.Text = strAmount;
                    e.Style.ForeColor = System.Drawing.Color.Blue;
                    return;

                case "Price":
                case "HighestPrice":
                case "LowestPrice":
                    if (Convert.ToDouble(QuoteGrid[e.Row, col_name]) == 0)
                    {
                        e.Text = "--";
                        e.Style.ForeColor = Color.Black;
                        return;
                    }

                    // Price, high and low all take their colour from the row's Diff. A Diff of
                    // exactly 0 gets the decline colour.
                    if (Convert.ToDouble(QuoteGrid[e.Row, "Diff"]) > 0)
                    {
                        e.Style.ForeColor = ColorSetting.Instance.ColorRising;
                    }
                    else
                    {
                        e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
                    }

                    return;

                case "Diff":
                    if (Convert.ToDouble(QuoteGrid[e.Row, col_name]) == 0)
                    {
                        e.Text = "--";
                        e.Style.ForeColor = Color.Black;
                        return;
                    }
                    // e.Text already carries the 0.00 format, so -12.5 shows as "▼12.50" once the
                    // minus sign is removed.
                    if (Convert.ToDouble(QuoteGrid[e.Row, col_name]) > 0)
                    {
                        e.Text = "▲" + e.Text;
                        e.Style.ForeColor = ColorSetting.Instance.ColorRising;
                    }
                    else
                    {
                        e.Text = "▼" + e.Text.Replace("-", "");
                        e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
                    }
                    return;

                case "DiffPer":
                    if (Convert.ToDouble(QuoteGrid[e.Row, col_name]) == 0)
                    {
                        e.Text = "--";
                        return;
                    }
                    // Uses the same arrows as Diff plus a percent sign, but fixed red and green
                    // instead of the ColorSetting colours. A value of 1.23 gives "▲1.23%".
                    if (Convert.ToDouble(QuoteGrid[e.Row, col_name]) > 0)
                    {
                        e.Text = "▲" + e.Text + "%";
                        e.Style.ForeColor = Color.Red;
                    }
                    else
                    {
                        e.Text = "▼" + e.Text.Replace("-", "") + "%";
                        e.Style.ForeColor = Color.Green;
                    }
                    return;

                case "Name":

                    // A null name shows "-". Otherwise the first two characters pick a longer
                    // futures label, and any other prefix keeps the cell's own text. Substring(0,
                    // 2) needs a name of at least two characters.
                    if (QuoteGrid[e.Row, col_name] == DBNull.Value)
                    {
                        e.Text = "-";
                        return;
                    }
                    switch (QuoteGrid[e.Row, col_name].ToString().Substring(0, 2))
                    {
                        case "大台":
                            e.Text = "台指期貨";
                            break;
                        case "電指":
                            e.Text = "電指期貨";
                            break;
                        case "金指":
                            e.Text = "金指期貨";
                            break;
                    }
                    return;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Unregisters every slot's helper, then saves all four packets so the next Load restores
        /// them.
        /// </summary>
        private void BRIVATIX74042_Closed(object sender, System.EventArgs e)
        {
            symbolHelper1.UnregistrySymbol();
            symbolHelper2.UnregistrySymbol();
            symbolHelper3.UnregistrySymbol();
            symbolHelper4.UnregistrySymbol();

            // Written in the format BRIVATIX74042_Load reads back. A slot never picked saves an
            // empty symbol field, which Load skips.
            MDBPersonalSetting.SetMDBPersonalSetting(
                this.Name + "Symbol",
                 Packet1.Symbol + ";" + Packet1.MarketConnId + ";" + Packet1.CommodityType + "|"
                 + Packet2.Symbol + ";" + Packet2.MarketConnId + ";" + Packet2.CommodityType + "|"
                 + Packet3.Symbol + ";" + Packet3.MarketConnId + ";" + Packet3.CommodityType + "|"
                 + Packet4.Symbol + ";" + Packet4.MarketConnId + ";" + Packet4.CommodityType
            );
        }
    }
}
