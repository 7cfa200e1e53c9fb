namespace BRIVATIX.BRIVATIX7703
{
    partial class BRIVATIX7703
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7703));
            this.Futures_Group = new System.Windows.Forms.GroupBox();
            this.lbl_DueDay = new System.Windows.Forms.Label();
            this.lbl_HisVol = new System.Windows.Forms.Label();
            this.comMonth = new System.Windows.Forms.ComboBox();
            this.comComno = new System.Windows.Forms.ComboBox();
            this.comFTQuote = new System.Windows.Forms.ComboBox();
            this.Futures_Tab = new System.Windows.Forms.TabControl();
            this.Quote_TabPage = new System.Windows.Forms.TabPage();
            this.Futures_TabPage = new System.Windows.Forms.TabPage();
            this.QuoteGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.FTQuoteFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.OptionQuoteGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Option_Tab = new System.Windows.Forms.TabControl();
            this.Option_TabPage1 = new System.Windows.Forms.TabPage();
            this.Option_TabPage2 = new System.Windows.Forms.TabPage();
            this.Option_TabPage3 = new System.Windows.Forms.TabPage();
            this.BidAskGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.OrderGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.ReportGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.GridOIReport = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Quote_Label = new System.Windows.Forms.Label();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.GridTS = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.OIReport_Tab = new System.Windows.Forms.TabControl();
            this.Order_TabPage = new System.Windows.Forms.TabPage();
            this.Report_TabPage = new System.Windows.Forms.TabPage();
            this.OI_TabPage = new System.Windows.Forms.TabPage();
            this.Order_GroupBox = new System.Windows.Forms.GroupBox();
            this.TS_GroupBox = new System.Windows.Forms.GroupBox();
            this.Grid0 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Grid9 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Grid8 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Grid7 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Grid6 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Grid5 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Grid4 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Grid3 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Grid2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Grid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.QuoteDetalGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Pan_Bid = new System.Windows.Forms.Panel();
            this.Bid_Sum = new System.Windows.Forms.Label();
            this.Pan_Ask = new System.Windows.Forms.Panel();
            this.Ask_Sum = new System.Windows.Forms.Label();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.TWT_lab = new System.Windows.Forms.Label();
            this.FITX_lab = new System.Windows.Forms.Label();
            this.Canel_All = new System.Windows.Forms.Button();
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.Futures_Group.SuspendLayout();
            this.Futures_Tab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FTQuoteFlexGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OptionQuoteGrid)).BeginInit();
            this.Option_Tab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BidAskGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OrderGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReportGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridOIReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridTS)).BeginInit();
            this.OIReport_Tab.SuspendLayout();
            this.Order_GroupBox.SuspendLayout();
            this.TS_GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteDetalGrid)).BeginInit();
            this.Pan_Bid.SuspendLayout();
            this.Pan_Ask.SuspendLayout();
            this.SuspendLayout();
            // 
            // Futures_Group
            // 
            this.Futures_Group.Controls.Add(this.lbl_DueDay);
            this.Futures_Group.Controls.Add(this.lbl_HisVol);
            this.Futures_Group.Controls.Add(this.comMonth);
            this.Futures_Group.Controls.Add(this.comComno);
            this.Futures_Group.Controls.Add(this.comFTQuote);
            this.Futures_Group.Controls.Add(this.Futures_Tab);
            this.Futures_Group.Controls.Add(this.QuoteGrid);
            this.Futures_Group.Controls.Add(this.FTQuoteFlexGrid);
            this.Futures_Group.Controls.Add(this.OptionQuoteGrid);
            this.Futures_Group.Controls.Add(this.Option_Tab);
            this.Futures_Group.Location = new System.Drawing.Point(-8, -16);
            this.Futures_Group.Name = "Futures_Group";
            this.Futures_Group.Size = new System.Drawing.Size(562, 412);
            this.Futures_Group.TabIndex = 0;
            this.Futures_Group.TabStop = false;
            this.Futures_Group.Text = "Futures_Group";
            // 
            // lbl_DueDay
            // 
            this.lbl_DueDay.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_DueDay.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_DueDay.Location = new System.Drawing.Point(400, 22);
            this.lbl_DueDay.Name = "lbl_DueDay";
            this.lbl_DueDay.Size = new System.Drawing.Size(160, 16);
            this.lbl_DueDay.TabIndex = 62;
            this.lbl_DueDay.Text = "到期日";
            // 
            // lbl_HisVol
            // 
            this.lbl_HisVol.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_HisVol.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_HisVol.Location = new System.Drawing.Point(272, 22);
            this.lbl_HisVol.Name = "lbl_HisVol";
            this.lbl_HisVol.Size = new System.Drawing.Size(120, 16);
            this.lbl_HisVol.TabIndex = 61;
            this.lbl_HisVol.Text = "波動率";
            // 
            // comMonth
            // 
            this.comMonth.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comMonth.Location = new System.Drawing.Point(488, 216);
            this.comMonth.Name = "comMonth";
            this.comMonth.Size = new System.Drawing.Size(72, 20);
            this.comMonth.TabIndex = 8;
            // 
            // comComno
            // 
            this.comComno.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comComno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comComno.Location = new System.Drawing.Point(367, 216);
            this.comComno.Name = "comComno";
            this.comComno.Size = new System.Drawing.Size(120, 20);
            this.comComno.TabIndex = 7;
            // 
            // comFTQuote
            // 
            this.comFTQuote.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comFTQuote.Location = new System.Drawing.Point(9, 42);
            this.comFTQuote.Name = "comFTQuote";
            this.comFTQuote.Size = new System.Drawing.Size(88, 20);
            this.comFTQuote.TabIndex = 3;
            this.comFTQuote.SelectedIndexChanged += new System.EventHandler(this.comFTQuote_SelectedIndexChanged);
            // 
            // Futures_Tab
            // 
            this.Futures_Tab.Controls.Add(this.Quote_TabPage);
            this.Futures_Tab.Controls.Add(this.Futures_TabPage);
            this.Futures_Tab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Futures_Tab.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Futures_Tab.Location = new System.Drawing.Point(8, 16);
            this.Futures_Tab.Name = "Futures_Tab";
            this.Futures_Tab.SelectedIndex = 0;
            this.Futures_Tab.Size = new System.Drawing.Size(552, 26);
            this.Futures_Tab.TabIndex = 2;
            this.Futures_Tab.SelectedIndexChanged += new System.EventHandler(this.Futures_Tab_SelectedIndexChanged);
            // 
            // Quote_TabPage
            // 
            this.Quote_TabPage.ForeColor = System.Drawing.SystemColors.Highlight;
            this.Quote_TabPage.Location = new System.Drawing.Point(4, 21);
            this.Quote_TabPage.Name = "Quote_TabPage";
            this.Quote_TabPage.Size = new System.Drawing.Size(544, 1);
            this.Quote_TabPage.TabIndex = 0;
            this.Quote_TabPage.Text = "●類股報價";
            // 
            // Futures_TabPage
            // 
            this.Futures_TabPage.Location = new System.Drawing.Point(4, 21);
            this.Futures_TabPage.Name = "Futures_TabPage";
            this.Futures_TabPage.Size = new System.Drawing.Size(544, 1);
            this.Futures_TabPage.TabIndex = 1;
            this.Futures_TabPage.Text = "期貨報價";
            // 
            // QuoteGrid
            // 
            this.QuoteGrid.AllowEditing = false;
            this.QuoteGrid.AutoResize = false;
            this.QuoteGrid.BackColor = System.Drawing.SystemColors.Window;
            this.QuoteGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.QuoteGrid.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.QuoteGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.QuoteGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.QuoteGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.QuoteGrid.Location = new System.Drawing.Point(8, 42);
            this.QuoteGrid.Name = "QuoteGrid";
            this.QuoteGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.QuoteGrid.Size = new System.Drawing.Size(552, 173);
            this.QuoteGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("QuoteGrid.Styles"));
            this.QuoteGrid.TabIndex = 2;
            // 
            // FTQuoteFlexGrid
            // 
            this.FTQuoteFlexGrid.AllowEditing = false;
            this.FTQuoteFlexGrid.BackColor = System.Drawing.SystemColors.Window;
            this.FTQuoteFlexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.FTQuoteFlexGrid.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.FTQuoteFlexGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FTQuoteFlexGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.FTQuoteFlexGrid.Location = new System.Drawing.Point(8, 42);
            this.FTQuoteFlexGrid.Name = "FTQuoteFlexGrid";
            this.FTQuoteFlexGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.FTQuoteFlexGrid.Size = new System.Drawing.Size(552, 173);
            this.FTQuoteFlexGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("FTQuoteFlexGrid.Styles"));
            this.FTQuoteFlexGrid.TabIndex = 4;
            // 
            // OptionQuoteGrid
            // 
            this.OptionQuoteGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.OptionQuoteGrid.AllowEditing = false;
            this.OptionQuoteGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.OptionQuoteGrid.AutoResize = false;
            this.OptionQuoteGrid.BackColor = System.Drawing.SystemColors.Window;
            this.OptionQuoteGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.OptionQuoteGrid.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.OptionQuoteGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OptionQuoteGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.OptionQuoteGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.OptionQuoteGrid.Location = new System.Drawing.Point(8, 241);
            this.OptionQuoteGrid.Name = "OptionQuoteGrid";
            this.OptionQuoteGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.OptionQuoteGrid.ShowSort = false;
            this.OptionQuoteGrid.Size = new System.Drawing.Size(552, 170);
            this.OptionQuoteGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("OptionQuoteGrid.Styles"));
            this.OptionQuoteGrid.TabIndex = 2;
            // 
            // Option_Tab
            // 
            this.Option_Tab.Controls.Add(this.Option_TabPage1);
            this.Option_Tab.Controls.Add(this.Option_TabPage2);
            this.Option_Tab.Controls.Add(this.Option_TabPage3);
            this.Option_Tab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Option_Tab.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Option_Tab.Location = new System.Drawing.Point(8, 216);
            this.Option_Tab.Name = "Option_Tab";
            this.Option_Tab.SelectedIndex = 0;
            this.Option_Tab.Size = new System.Drawing.Size(552, 26);
            this.Option_Tab.TabIndex = 2;
            this.Option_Tab.SelectedIndexChanged += new System.EventHandler(this.Option_Tab_SelectedIndexChanged);
            // 
            // Option_TabPage1
            // 
            this.Option_TabPage1.Location = new System.Drawing.Point(4, 24);
            this.Option_TabPage1.Name = "Option_TabPage1";
            this.Option_TabPage1.Size = new System.Drawing.Size(544, 0);
            this.Option_TabPage1.TabIndex = 0;
            this.Option_TabPage1.Text = "●選擇權綜合行情";
            // 
            // Option_TabPage2
            // 
            this.Option_TabPage2.Location = new System.Drawing.Point(4, 24);
            this.Option_TabPage2.Name = "Option_TabPage2";
            this.Option_TabPage2.Size = new System.Drawing.Size(544, 0);
            this.Option_TabPage2.TabIndex = 1;
            this.Option_TabPage2.Text = "選擇權風險係數";
            // 
            // Option_TabPage3
            // 
            this.Option_TabPage3.Location = new System.Drawing.Point(4, 24);
            this.Option_TabPage3.Name = "Option_TabPage3";
            this.Option_TabPage3.Size = new System.Drawing.Size(544, 0);
            this.Option_TabPage3.TabIndex = 2;
            this.Option_TabPage3.Text = "選擇權未平倉分析";
            // 
            // BidAskGrid
            // 
            this.BidAskGrid.AllowEditing = false;
            this.BidAskGrid.AutoResize = false;
            this.BidAskGrid.BackColor = System.Drawing.SystemColors.Window;
            this.BidAskGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.BidAskGrid.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.BidAskGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BidAskGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.BidAskGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.BidAskGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.BidAskGrid.Location = new System.Drawing.Point(2, 262);
            this.BidAskGrid.Name = "BidAskGrid";
            this.BidAskGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.BidAskGrid.Size = new System.Drawing.Size(192, 116);
            this.BidAskGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("BidAskGrid.Styles"));
            this.BidAskGrid.TabIndex = 1;
            this.BidAskGrid.Click += new System.EventHandler(this.BidAskGrid_Click);
            // 
            // OrderGrid
            // 
            this.OrderGrid.AllowEditing = false;
            this.OrderGrid.AutoResize = false;
            this.OrderGrid.BackColor = System.Drawing.SystemColors.Window;
            this.OrderGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.OrderGrid.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.OrderGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OrderGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.OrderGrid.Location = new System.Drawing.Point(2, 32);
            this.OrderGrid.Name = "OrderGrid";
            this.OrderGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.OrderGrid.ShowSort = false;
            this.OrderGrid.Size = new System.Drawing.Size(456, 224);
            this.OrderGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("OrderGrid.Styles"));
            this.OrderGrid.TabIndex = 2;
            this.OrderGrid.Click += new System.EventHandler(this.OrderGrid_Click);
            this.OrderGrid.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.OrderGrid_AfterDataRefresh);
            // 
            // ReportGrid
            // 
            this.ReportGrid.AllowEditing = false;
            this.ReportGrid.BackColor = System.Drawing.SystemColors.Window;
            this.ReportGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.ReportGrid.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.ReportGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ReportGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.ReportGrid.Location = new System.Drawing.Point(2, 32);
            this.ReportGrid.Name = "ReportGrid";
            this.ReportGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.ReportGrid.ShowSort = false;
            this.ReportGrid.Size = new System.Drawing.Size(456, 224);
            this.ReportGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("ReportGrid.Styles"));
            this.ReportGrid.TabIndex = 46;
            this.ReportGrid.Click += new System.EventHandler(this.ReportGrid_Click);
            this.ReportGrid.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.ReportGrid_AfterDataRefresh);
            // 
            // GridOIReport
            // 
            this.GridOIReport.AllowEditing = false;
            this.GridOIReport.BackColor = System.Drawing.SystemColors.Window;
            this.GridOIReport.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.GridOIReport.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.GridOIReport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.GridOIReport.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.GridOIReport.Location = new System.Drawing.Point(2, 32);
            this.GridOIReport.Name = "GridOIReport";
            this.GridOIReport.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.GridOIReport.ShowSort = false;
            this.GridOIReport.Size = new System.Drawing.Size(456, 224);
            this.GridOIReport.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("GridOIReport.Styles"));
            this.GridOIReport.TabIndex = 47;
            // 
            // Quote_Label
            // 
            this.Quote_Label.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Quote_Label.Location = new System.Drawing.Point(4, 246);
            this.Quote_Label.Name = "Quote_Label";
            this.Quote_Label.Size = new System.Drawing.Size(116, 16);
            this.Quote_Label.TabIndex = 50;
            // 
            // GridTS
            // 
            this.GridTS.AllowEditing = false;
            this.GridTS.AutoResize = false;
            this.GridTS.BackColor = System.Drawing.SystemColors.Window;
            this.GridTS.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.GridTS.ColumnInfo = "7,0,0,0,0,95,Columns:0{Width:58;Caption:\"時間\";}\t1{Width:54;Caption:\"委買價\";}\t2{Wi" +
                "dth:54;Caption:\"委賣價\";}\t3{Width:53;Caption:\"成交價\";}\t4{Width:51;Caption:\"單量\";}\t5{" +
                "Caption:\"總量\";}\t";
            this.GridTS.Cursor = System.Windows.Forms.Cursors.Hand;
            this.GridTS.ExtendLastCol = true;
            this.GridTS.Location = new System.Drawing.Point(198, 262);
            this.GridTS.Name = "GridTS";
            this.GridTS.Rows.Count = 2;
            this.GridTS.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.GridTS.Size = new System.Drawing.Size(260, 138);
            this.GridTS.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("GridTS.Styles"));
            this.GridTS.TabIndex = 52;
            this.GridTS.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.GridTS_AfterDataRefresh);
            // 
            // OIReport_Tab
            // 
            this.OIReport_Tab.Controls.Add(this.Order_TabPage);
            this.OIReport_Tab.Controls.Add(this.Report_TabPage);
            this.OIReport_Tab.Controls.Add(this.OI_TabPage);
            this.OIReport_Tab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OIReport_Tab.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OIReport_Tab.Location = new System.Drawing.Point(2, 8);
            this.OIReport_Tab.Name = "OIReport_Tab";
            this.OIReport_Tab.SelectedIndex = 0;
            this.OIReport_Tab.Size = new System.Drawing.Size(454, 25);
            this.OIReport_Tab.TabIndex = 54;
            this.OIReport_Tab.SelectedIndexChanged += new System.EventHandler(this.OIReport_Tab_SelectedIndexChanged);
            // 
            // Order_TabPage
            // 
            this.Order_TabPage.Location = new System.Drawing.Point(4, 21);
            this.Order_TabPage.Name = "Order_TabPage";
            this.Order_TabPage.Size = new System.Drawing.Size(446, 0);
            this.Order_TabPage.TabIndex = 0;
            this.Order_TabPage.Text = "●委託回報";
            // 
            // Report_TabPage
            // 
            this.Report_TabPage.Location = new System.Drawing.Point(4, 21);
            this.Report_TabPage.Name = "Report_TabPage";
            this.Report_TabPage.Size = new System.Drawing.Size(446, 0);
            this.Report_TabPage.TabIndex = 1;
            this.Report_TabPage.Text = "成交回報";
            // 
            // OI_TabPage
            // 
            this.OI_TabPage.Location = new System.Drawing.Point(4, 21);
            this.OI_TabPage.Name = "OI_TabPage";
            this.OI_TabPage.Size = new System.Drawing.Size(446, 0);
            this.OI_TabPage.TabIndex = 2;
            this.OI_TabPage.Text = "未平倉部位";
            // 
            // Order_GroupBox
            // 
            this.Order_GroupBox.Controls.Add(this.OrderGrid);
            this.Order_GroupBox.Controls.Add(this.GridOIReport);
            this.Order_GroupBox.Controls.Add(this.ReportGrid);
            this.Order_GroupBox.Controls.Add(this.OIReport_Tab);
            this.Order_GroupBox.Location = new System.Drawing.Point(552, 388);
            this.Order_GroupBox.Name = "Order_GroupBox";
            this.Order_GroupBox.Size = new System.Drawing.Size(460, 260);
            this.Order_GroupBox.TabIndex = 55;
            this.Order_GroupBox.TabStop = false;
            // 
            // TS_GroupBox
            // 
            this.TS_GroupBox.Controls.Add(this.Quote_Label);
            this.TS_GroupBox.Controls.Add(this.Grid0);
            this.TS_GroupBox.Controls.Add(this.Grid9);
            this.TS_GroupBox.Controls.Add(this.Grid8);
            this.TS_GroupBox.Controls.Add(this.Grid7);
            this.TS_GroupBox.Controls.Add(this.Grid6);
            this.TS_GroupBox.Controls.Add(this.Grid5);
            this.TS_GroupBox.Controls.Add(this.Grid4);
            this.TS_GroupBox.Controls.Add(this.Grid3);
            this.TS_GroupBox.Controls.Add(this.Grid2);
            this.TS_GroupBox.Controls.Add(this.Grid1);
            this.TS_GroupBox.Controls.Add(this.QuoteDetalGrid);
            this.TS_GroupBox.Controls.Add(this.GridTS);
            this.TS_GroupBox.Controls.Add(this.BidAskGrid);
            this.TS_GroupBox.Controls.Add(this.Pan_Bid);
            this.TS_GroupBox.Controls.Add(this.Pan_Ask);
            this.TS_GroupBox.Location = new System.Drawing.Point(552, -8);
            this.TS_GroupBox.Name = "TS_GroupBox";
            this.TS_GroupBox.Size = new System.Drawing.Size(460, 404);
            this.TS_GroupBox.TabIndex = 56;
            this.TS_GroupBox.TabStop = false;
            // 
            // Grid0
            // 
            this.Grid0.AllowEditing = false;
            this.Grid0.AutoResize = false;
            this.Grid0.BackColor = System.Drawing.SystemColors.Window;
            this.Grid0.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.Grid0.ColumnInfo = "1,0,0,0,0,115,Columns:";
            this.Grid0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Grid0.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.Grid0.ExtendLastCol = true;
            this.Grid0.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.Grid0.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Grid0.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid0.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.Grid0.Location = new System.Drawing.Point(394, 188);
            this.Grid0.Name = "Grid0";
            this.Grid0.Rows.Count = 1;
            this.Grid0.Rows.Fixed = 0;
            this.Grid0.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Grid0.Size = new System.Drawing.Size(64, 21);
            this.Grid0.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("Grid0.Styles"));
            this.Grid0.TabIndex = 65;
            this.Grid0.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.Grid1_OwnerDrawCell);
            // 
            // Grid9
            // 
            this.Grid9.AllowEditing = false;
            this.Grid9.AutoResize = false;
            this.Grid9.BackColor = System.Drawing.SystemColors.Window;
            this.Grid9.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.Grid9.ColumnInfo = "1,0,0,0,0,115,Columns:";
            this.Grid9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Grid9.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.Grid9.ExtendLastCol = true;
            this.Grid9.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.Grid9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Grid9.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid9.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.Grid9.Location = new System.Drawing.Point(394, 168);
            this.Grid9.Name = "Grid9";
            this.Grid9.Rows.Count = 1;
            this.Grid9.Rows.Fixed = 0;
            this.Grid9.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Grid9.Size = new System.Drawing.Size(64, 20);
            this.Grid9.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("Grid9.Styles"));
            this.Grid9.TabIndex = 64;
            this.Grid9.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.Grid1_OwnerDrawCell);
            // 
            // Grid8
            // 
            this.Grid8.AllowEditing = false;
            this.Grid8.AutoResize = false;
            this.Grid8.BackColor = System.Drawing.SystemColors.Window;
            this.Grid8.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.Grid8.ColumnInfo = "1,0,0,0,0,115,Columns:";
            this.Grid8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Grid8.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.Grid8.ExtendLastCol = true;
            this.Grid8.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.Grid8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Grid8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid8.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.Grid8.Location = new System.Drawing.Point(394, 148);
            this.Grid8.Name = "Grid8";
            this.Grid8.Rows.Count = 1;
            this.Grid8.Rows.Fixed = 0;
            this.Grid8.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Grid8.Size = new System.Drawing.Size(64, 20);
            this.Grid8.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("Grid8.Styles"));
            this.Grid8.TabIndex = 63;
            this.Grid8.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.Grid1_OwnerDrawCell);
            // 
            // Grid7
            // 
            this.Grid7.AllowEditing = false;
            this.Grid7.AutoResize = false;
            this.Grid7.BackColor = System.Drawing.SystemColors.Window;
            this.Grid7.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.Grid7.ColumnInfo = "1,0,0,0,0,115,Columns:";
            this.Grid7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Grid7.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.Grid7.ExtendLastCol = true;
            this.Grid7.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.Grid7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Grid7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid7.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.Grid7.Location = new System.Drawing.Point(394, 128);
            this.Grid7.Name = "Grid7";
            this.Grid7.Rows.Count = 1;
            this.Grid7.Rows.Fixed = 0;
            this.Grid7.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Grid7.Size = new System.Drawing.Size(64, 20);
            this.Grid7.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("Grid7.Styles"));
            this.Grid7.TabIndex = 62;
            this.Grid7.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.Grid1_OwnerDrawCell);
            // 
            // Grid6
            // 
            this.Grid6.AllowEditing = false;
            this.Grid6.AutoResize = false;
            this.Grid6.BackColor = System.Drawing.SystemColors.Window;
            this.Grid6.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.Grid6.ColumnInfo = "1,0,0,0,0,115,Columns:";
            this.Grid6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Grid6.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.Grid6.ExtendLastCol = true;
            this.Grid6.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.Grid6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Grid6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid6.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.Grid6.Location = new System.Drawing.Point(394, 108);
            this.Grid6.Name = "Grid6";
            this.Grid6.Rows.Count = 1;
            this.Grid6.Rows.Fixed = 0;
            this.Grid6.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Grid6.Size = new System.Drawing.Size(64, 20);
            this.Grid6.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("Grid6.Styles"));
            this.Grid6.TabIndex = 61;
            this.Grid6.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.Grid1_OwnerDrawCell);
            // 
            // Grid5
            // 
            this.Grid5.AllowEditing = false;
            this.Grid5.AutoResize = false;
            this.Grid5.BackColor = System.Drawing.SystemColors.Window;
            this.Grid5.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.Grid5.ColumnInfo = "1,0,0,0,0,115,Columns:";
            this.Grid5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Grid5.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.Grid5.ExtendLastCol = true;
            this.Grid5.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.Grid5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Grid5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid5.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.Grid5.Location = new System.Drawing.Point(394, 88);
            this.Grid5.Name = "Grid5";
            this.Grid5.Rows.Count = 1;
            this.Grid5.Rows.Fixed = 0;
            this.Grid5.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Grid5.Size = new System.Drawing.Size(64, 20);
            this.Grid5.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("Grid5.Styles"));
            this.Grid5.TabIndex = 60;
            this.Grid5.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.Grid1_OwnerDrawCell);
            // 
            // Grid4
            // 
            this.Grid4.AllowEditing = false;
            this.Grid4.AutoResize = false;
            this.Grid4.BackColor = System.Drawing.SystemColors.Window;
            this.Grid4.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.Grid4.ColumnInfo = "1,0,0,0,0,115,Columns:";
            this.Grid4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Grid4.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.Grid4.ExtendLastCol = true;
            this.Grid4.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.Grid4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Grid4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid4.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.Grid4.Location = new System.Drawing.Point(394, 68);
            this.Grid4.Name = "Grid4";
            this.Grid4.Rows.Count = 1;
            this.Grid4.Rows.Fixed = 0;
            this.Grid4.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Grid4.Size = new System.Drawing.Size(64, 20);
            this.Grid4.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("Grid4.Styles"));
            this.Grid4.TabIndex = 59;
            this.Grid4.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.Grid1_OwnerDrawCell);
            // 
            // Grid3
            // 
            this.Grid3.AllowEditing = false;
            this.Grid3.AutoResize = false;
            this.Grid3.BackColor = System.Drawing.SystemColors.Window;
            this.Grid3.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.Grid3.ColumnInfo = "1,0,0,0,0,115,Columns:";
            this.Grid3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Grid3.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.Grid3.ExtendLastCol = true;
            this.Grid3.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.Grid3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Grid3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid3.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.Grid3.Location = new System.Drawing.Point(394, 48);
            this.Grid3.Name = "Grid3";
            this.Grid3.Rows.Count = 1;
            this.Grid3.Rows.Fixed = 0;
            this.Grid3.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Grid3.Size = new System.Drawing.Size(64, 20);
            this.Grid3.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("Grid3.Styles"));
            this.Grid3.TabIndex = 58;
            this.Grid3.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.Grid1_OwnerDrawCell);
            // 
            // Grid2
            // 
            this.Grid2.AllowEditing = false;
            this.Grid2.AutoResize = false;
            this.Grid2.BackColor = System.Drawing.SystemColors.Window;
            this.Grid2.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.Grid2.ColumnInfo = "1,0,0,0,0,115,Columns:";
            this.Grid2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Grid2.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.Grid2.ExtendLastCol = true;
            this.Grid2.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.Grid2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Grid2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid2.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.Grid2.Location = new System.Drawing.Point(394, 28);
            this.Grid2.Name = "Grid2";
            this.Grid2.Rows.Count = 1;
            this.Grid2.Rows.Fixed = 0;
            this.Grid2.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Grid2.Size = new System.Drawing.Size(64, 20);
            this.Grid2.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("Grid2.Styles"));
            this.Grid2.TabIndex = 57;
            this.Grid2.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.Grid1_OwnerDrawCell);
            // 
            // Grid1
            // 
            this.Grid1.AllowEditing = false;
            this.Grid1.AutoResize = false;
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.Grid1.ColumnInfo = "1,0,0,0,0,115,Columns:";
            this.Grid1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Grid1.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.Grid1.ExtendLastCol = true;
            this.Grid1.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.Grid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Grid1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid1.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.Grid1.Location = new System.Drawing.Point(394, 8);
            this.Grid1.Name = "Grid1";
            this.Grid1.Rows.Count = 1;
            this.Grid1.Rows.Fixed = 0;
            this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Grid1.Size = new System.Drawing.Size(64, 20);
            this.Grid1.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("Grid1.Styles"));
            this.Grid1.TabIndex = 56;
            this.Grid1.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.Grid1_OwnerDrawCell);
            // 
            // QuoteDetalGrid
            // 
            this.QuoteDetalGrid.AllowEditing = false;
            this.QuoteDetalGrid.BackColor = System.Drawing.SystemColors.Window;
            this.QuoteDetalGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.QuoteDetalGrid.ColumnInfo = "1,0,0,0,0,100,Columns:0{TextAlign:CenterCenter;TextAlignFixed:CenterCenter;}\t";
            this.QuoteDetalGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.QuoteDetalGrid.ExtendLastCol = true;
            this.QuoteDetalGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.QuoteDetalGrid.Font = new System.Drawing.Font("新細明體", 9.4F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.QuoteDetalGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.QuoteDetalGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.QuoteDetalGrid.Location = new System.Drawing.Point(348, 8);
            this.QuoteDetalGrid.Name = "QuoteDetalGrid";
            this.QuoteDetalGrid.Rows.Count = 10;
            this.QuoteDetalGrid.Rows.Fixed = 0;
            this.QuoteDetalGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.QuoteDetalGrid.Size = new System.Drawing.Size(46, 201);
            this.QuoteDetalGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("QuoteDetalGrid.Styles"));
            this.QuoteDetalGrid.TabIndex = 55;
            // 
            // Pan_Bid
            // 
            this.Pan_Bid.BackColor = System.Drawing.Color.Crimson;
            this.Pan_Bid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Pan_Bid.Controls.Add(this.Bid_Sum);
            this.Pan_Bid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Pan_Bid.Location = new System.Drawing.Point(2, 380);
            this.Pan_Bid.Name = "Pan_Bid";
            this.Pan_Bid.Size = new System.Drawing.Size(96, 20);
            this.Pan_Bid.TabIndex = 66;
            // 
            // Bid_Sum
            // 
            this.Bid_Sum.AutoSize = true;
            this.Bid_Sum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Bid_Sum.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Bid_Sum.Location = new System.Drawing.Point(0, 3);
            this.Bid_Sum.Name = "Bid_Sum";
            this.Bid_Sum.Size = new System.Drawing.Size(0, 15);
            this.Bid_Sum.TabIndex = 64;
            // 
            // Pan_Ask
            // 
            this.Pan_Ask.BackColor = System.Drawing.Color.DodgerBlue;
            this.Pan_Ask.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Pan_Ask.Controls.Add(this.Ask_Sum);
            this.Pan_Ask.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Pan_Ask.Location = new System.Drawing.Point(2, 380);
            this.Pan_Ask.Name = "Pan_Ask";
            this.Pan_Ask.Size = new System.Drawing.Size(192, 20);
            this.Pan_Ask.TabIndex = 64;
            // 
            // Ask_Sum
            // 
            this.Ask_Sum.AutoSize = true;
            this.Ask_Sum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Ask_Sum.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Ask_Sum.Location = new System.Drawing.Point(160, 3);
            this.Ask_Sum.Name = "Ask_Sum";
            this.Ask_Sum.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Ask_Sum.Size = new System.Drawing.Size(0, 15);
            this.Ask_Sum.TabIndex = 65;
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.SystemColors.Control;
            this.UcGroupAccount.Location = new System.Drawing.Point(776, 393);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(330, 24);
            this.UcGroupAccount.TabIndex = 60;
            // 
            // TWT_lab
            // 
            this.TWT_lab.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.TWT_lab.ForeColor = System.Drawing.Color.Purple;
            this.TWT_lab.Location = new System.Drawing.Point(224, 408);
            this.TWT_lab.Name = "TWT_lab";
            this.TWT_lab.Size = new System.Drawing.Size(54, 15);
            this.TWT_lab.TabIndex = 62;
            this.TWT_lab.Text = "加權指數";
            // 
            // FITX_lab
            // 
            this.FITX_lab.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.FITX_lab.Location = new System.Drawing.Point(296, 408);
            this.FITX_lab.Name = "FITX_lab";
            this.FITX_lab.Size = new System.Drawing.Size(54, 15);
            this.FITX_lab.TabIndex = 63;
            this.FITX_lab.Text = "台指期貨";
            // 
            // Canel_All
            // 
            this.Canel_All.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Canel_All.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Canel_All.Location = new System.Drawing.Point(758, 400);
            this.Canel_All.Name = "Canel_All";
            this.Canel_All.Size = new System.Drawing.Size(16, 18);
            this.Canel_All.TabIndex = 64;
            this.Canel_All.Text = "C";
            this.Canel_All.Click += new System.EventHandler(this.Canel_All_Click);
            // 
            // BRIVATIX7703
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(1013, 647);
            this.Controls.Add(this.FITX_lab);
            this.Controls.Add(this.TWT_lab);
            this.Controls.Add(this.Canel_All);
            this.Controls.Add(this.UcGroupAccount);
            this.Controls.Add(this.Futures_Group);
            this.Controls.Add(this.TS_GroupBox);
            this.Controls.Add(this.Order_GroupBox);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "BRIVATIX7703";
            this.Text = "BRIVATIX[7703]期貨|選擇權綜合畫面";
            this.Load += new System.EventHandler(this.BRIVATIX7703_Load);
            this.Shown += new System.EventHandler(this.BRIVATIX7703_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7703_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.Futures_Group.ResumeLayout(false);
            this.Futures_Tab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FTQuoteFlexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OptionQuoteGrid)).EndInit();
            this.Option_Tab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BidAskGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OrderGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReportGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridOIReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridTS)).EndInit();
            this.OIReport_Tab.ResumeLayout(false);
            this.Order_GroupBox.ResumeLayout(false);
            this.TS_GroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteDetalGrid)).EndInit();
            this.Pan_Bid.ResumeLayout(false);
            this.Pan_Bid.PerformLayout();
            this.Pan_Ask.ResumeLayout(false);
            this.Pan_Ask.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
