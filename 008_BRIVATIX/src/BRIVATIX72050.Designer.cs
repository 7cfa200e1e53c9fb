namespace BRIVATIX
{
    partial class BRIVATIX72050
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            Global.swLog.WriteLine("BRIVATIX72050 Dispose");
            CheckTimer?.Dispose();
            if (components != null) 
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX72050));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label21 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbxAvgTick = new System.Windows.Forms.ComboBox();
            this.dgBidAsk = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.infoOIProfit2 = new BRIVATIX.UserControls.OpenInterestProfit();
            this.infoOIProfit1 = new BRIVATIX.UserControls.OpenInterestProfit();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnRun = new System.Windows.Forms.Button();
            this.btnBuyMarket = new System.Windows.Forms.Button();
            this.btnSellMarket = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.btnMrkBuy = new System.Windows.Forms.Button();
            this.buyMrkSell = new System.Windows.Forms.Button();
            this.cbxMarket = new System.Windows.Forms.CheckBox();
            this.cbxBBidAsk = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lblB = new System.Windows.Forms.Label();
            this.btnReset = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.tbxLotB = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.commodityList2 = new BRIVATIX.UserControls.CommoditySelectList();
            this.tbxReferenceValueB = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tbxLotA = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbxABidAsk = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.lblA = new System.Windows.Forms.Label();
            this.tbxReferenceValueA = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.commodityList1 = new BRIVATIX.UserControls.CommoditySelectList();
            this.label11 = new System.Windows.Forms.Label();
            this.tbxTick = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxTickCount = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnDeleteAll = new System.Windows.Forms.Button();
            this.tbxRateB = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lalRatioB_B = new System.Windows.Forms.Label();
            this.lalRatioB_A = new System.Windows.Forms.Label();
            this.tbxRateA = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.lalRatioS_B = new System.Windows.Forms.Label();
            this.lalRatioS_A = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ucGroupAccount1 = new BRIVATIX.Lib.ucGroupAccount();
            this.ucGroupAccount2 = new BRIVATIX.Lib.ucGroupAccount();
            this.label2 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tbxSendLot = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.label14 = new System.Windows.Forms.Label();
            this.itbRefA = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.itbRefB = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.btnChange = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbxASendbyB = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.cbxCover = new System.Windows.Forms.CheckBox();
            this.btnGetDB = new System.Windows.Forms.Button();
            this.btnCloseTime = new System.Windows.Forms.Button();
            this.label22 = new System.Windows.Forms.Label();
            this.itbA要成交B追1量 = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.cbxStopProfit = new System.Windows.Forms.CheckBox();
            this.itb停利金額 = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.itbA調整續掛 = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.itb可容忍最大偏離金額 = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.btnReSetting = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnDeal = new System.Windows.Forms.Button();
            this.label28 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.itbA預掛檔數 = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.itbA改追委1量 = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.itbB市價轉掛價追量 = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.itbB市價轉掛價掛量 = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.itb可容忍續掛金額委託量 = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.itb可容認續掛金額差 = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.itbA續掛委1量 = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgBidAsk)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label21, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.infoOIProfit2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.infoOIProfit1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.ForeColor = System.Drawing.Color.Red;
            this.label21.Name = "label21";
            this.label21.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.cbxAvgTick);
            this.panel1.Controls.Add(this.dgBidAsk);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // cbxAvgTick
            // 
            this.cbxAvgTick.FormattingEnabled = true;
            this.cbxAvgTick.Items.AddRange(new object[] {
            resources.GetString("cbxAvgTick.Items"),
            resources.GetString("cbxAvgTick.Items1")});
            resources.ApplyResources(this.cbxAvgTick, "cbxAvgTick");
            this.cbxAvgTick.Name = "cbxAvgTick";
            this.cbxAvgTick.SelectedIndexChanged += new System.EventHandler(this.cbxAvgTick_SelectedIndexChanged);
            // 
            // dgBidAsk
            // 
            this.dgBidAsk.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.dgBidAsk.AllowEditing = false;
            this.dgBidAsk.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.dgBidAsk.Cols.Count = 16;
            this.dgBidAsk.Cols.DefaultSize = 35;
            this.dgBidAsk.ColumnInfo = "36,1,0,0,0,35,Columns:";
            this.dgBidAsk.ExtendLastCol = true;
            this.dgBidAsk.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.dgBidAsk.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            resources.ApplyResources(this.dgBidAsk, "dgBidAsk");
            this.dgBidAsk.Name = "dgBidAsk";
            this.dgBidAsk.Rows.Count = 21;
            this.dgBidAsk.Rows.DefaultSize = 25;
            this.dgBidAsk.ShowCursor = true;
            this.dgBidAsk.ShowSort = false;
            this.dgBidAsk.StyleInfo = resources.GetString("dgBidAsk.StyleInfo");
            this.dgBidAsk.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            this.dgBidAsk.AfterDragColumn += new C1.Win.C1FlexGrid.DragRowColEventHandler(this.FlexGrid_AfterDragColumn);
            this.dgBidAsk.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.dgBidAsk_CellChanged);
            this.dgBidAsk.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.dgBidAsk_BeforeMouseDown);
            this.dgBidAsk.DoubleClick += new System.EventHandler(this.dgBidAsk_DoubleClick);
            this.dgBidAsk.ContextMenuStripChanged += new System.EventHandler(this.dgBidAsk_ContextMenuStripChanged);
            // 
            // infoOIProfit2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.infoOIProfit2, 3);
            resources.ApplyResources(this.infoOIProfit2, "infoOIProfit2");
            this.infoOIProfit2.Hedging = false;
            this.infoOIProfit2.LogData = false;
            this.infoOIProfit2.Name = "infoOIProfit2";
            this.infoOIProfit2.OrderID = null;
            this.infoOIProfit2.PacketB = null;
            this.infoOIProfit2.PriceMark1 = 0M;
            this.infoOIProfit2.Symbol = null;
            this.infoOIProfit2.Tick = 0M;
            // 
            // infoOIProfit1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.infoOIProfit1, 3);
            resources.ApplyResources(this.infoOIProfit1, "infoOIProfit1");
            this.infoOIProfit1.Hedging = false;
            this.infoOIProfit1.LogData = false;
            this.infoOIProfit1.Name = "infoOIProfit1";
            this.infoOIProfit1.OrderID = null;
            this.infoOIProfit1.PacketB = null;
            this.infoOIProfit1.PriceMark1 = 0M;
            this.infoOIProfit1.Symbol = null;
            this.infoOIProfit1.Tick = 0M;
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // btnRun
            // 
            resources.ApplyResources(this.btnRun, "btnRun");
            this.btnRun.BackColor = System.Drawing.Color.Cyan;
            this.btnRun.Name = "btnRun";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnBuyMarket
            // 
            resources.ApplyResources(this.btnBuyMarket, "btnBuyMarket");
            this.btnBuyMarket.BackColor = System.Drawing.Color.Tomato;
            this.btnBuyMarket.Name = "btnBuyMarket";
            this.btnBuyMarket.UseVisualStyleBackColor = false;
            this.btnBuyMarket.Click += new System.EventHandler(this.btnBuyMarket_Click);
            // 
            // btnSellMarket
            // 
            resources.ApplyResources(this.btnSellMarket, "btnSellMarket");
            this.btnSellMarket.BackColor = System.Drawing.Color.Aqua;
            this.btnSellMarket.Name = "btnSellMarket";
            this.btnSellMarket.UseVisualStyleBackColor = false;
            this.btnSellMarket.Click += new System.EventHandler(this.btnSellMarket_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.picSetSymbol_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.btnMrkBuy);
            this.groupBox3.Controls.Add(this.buyMrkSell);
            this.groupBox3.Controls.Add(this.cbxMarket);
            this.groupBox3.Controls.Add(this.cbxBBidAsk);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.lblB);
            this.groupBox3.Controls.Add(this.btnReset);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.tbxLotB);
            this.groupBox3.Controls.Add(this.commodityList2);
            this.groupBox3.Controls.Add(this.tbxReferenceValueB);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.tbxLotA);
            this.groupBox3.Controls.Add(this.groupBox1);
            this.groupBox3.Controls.Add(this.groupBox2);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.ucGroupAccount1);
            this.groupBox3.Controls.Add(this.ucGroupAccount2);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            this.label17.ForeColor = System.Drawing.Color.Red;
            this.label17.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            // 
            // btnMrkBuy
            // 
            resources.ApplyResources(this.btnMrkBuy, "btnMrkBuy");
            this.btnMrkBuy.BackColor = System.Drawing.Color.Tomato;
            this.btnMrkBuy.Name = "btnMrkBuy";
            this.btnMrkBuy.UseVisualStyleBackColor = false;
            this.btnMrkBuy.Click += new System.EventHandler(this.btnMrkBuy_Click);
            // 
            // buyMrkSell
            // 
            resources.ApplyResources(this.buyMrkSell, "buyMrkSell");
            this.buyMrkSell.BackColor = System.Drawing.Color.Aqua;
            this.buyMrkSell.Name = "buyMrkSell";
            this.buyMrkSell.UseVisualStyleBackColor = false;
            this.buyMrkSell.Click += new System.EventHandler(this.buyMrkSell_Click);
            // 
            // cbxMarket
            // 
            resources.ApplyResources(this.cbxMarket, "cbxMarket");
            this.cbxMarket.Name = "cbxMarket";
            this.cbxMarket.UseVisualStyleBackColor = true;
            this.cbxMarket.CheckedChanged += new System.EventHandler(this.cbxMarket_CheckedChanged);
            // 
            // cbxBBidAsk
            // 
            resources.ApplyResources(this.cbxBBidAsk, "cbxBBidAsk");
            this.cbxBBidAsk.FormattingEnabled = true;
            this.cbxBBidAsk.Items.AddRange(new object[] {
            resources.GetString("cbxBBidAsk.Items"),
            resources.GetString("cbxBBidAsk.Items1"),
            resources.GetString("cbxBBidAsk.Items2")});
            this.cbxBBidAsk.Name = "cbxBBidAsk";
            this.cbxBBidAsk.SelectedIndexChanged += new System.EventHandler(this.cbxBBidAsk_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // lblB
            // 
            resources.ApplyResources(this.lblB, "lblB");
            this.lblB.BackColor = System.Drawing.Color.Silver;
            this.lblB.Name = "lblB";
            this.lblB.Click += new System.EventHandler(this.lblB_Click);
            this.lblB.DoubleClick += new System.EventHandler(this.lblB_DoubleClick);
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // tbxLotB
            // 
            this.tbxLotB.IsTimeExpression = false;
            resources.ApplyResources(this.tbxLotB, "tbxLotB");
            this.tbxLotB.Name = "tbxLotB";
            // 
            // commodityList2
            // 
            resources.ApplyResources(this.commodityList2, "commodityList2");
            this.commodityList2.Name = "commodityList2";
            // 
            // tbxReferenceValueB
            // 
            this.tbxReferenceValueB.IsTimeExpression = false;
            resources.ApplyResources(this.tbxReferenceValueB, "tbxReferenceValueB");
            this.tbxReferenceValueB.Name = "tbxReferenceValueB";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // tbxLotA
            // 
            this.tbxLotA.IsTimeExpression = false;
            resources.ApplyResources(this.tbxLotA, "tbxLotA");
            this.tbxLotA.Name = "tbxLotA";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbxABidAsk);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.lblA);
            this.groupBox1.Controls.Add(this.tbxReferenceValueA);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.commodityList1);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.tbxTick);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbxTickCount);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbxABidAsk
            // 
            resources.ApplyResources(this.cbxABidAsk, "cbxABidAsk");
            this.cbxABidAsk.FormattingEnabled = true;
            this.cbxABidAsk.Items.AddRange(new object[] {
            resources.GetString("cbxABidAsk.Items"),
            resources.GetString("cbxABidAsk.Items1"),
            resources.GetString("cbxABidAsk.Items2")});
            this.cbxABidAsk.Name = "cbxABidAsk";
            this.cbxABidAsk.SelectedIndexChanged += new System.EventHandler(this.cbxABidAsk_SelectedIndexChanged);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // lblA
            // 
            resources.ApplyResources(this.lblA, "lblA");
            this.lblA.BackColor = System.Drawing.Color.Silver;
            this.lblA.Name = "lblA";
            this.lblA.Click += new System.EventHandler(this.lblA_Click);
            this.lblA.DoubleClick += new System.EventHandler(this.lblA_DoubleClick);
            // 
            // tbxReferenceValueA
            // 
            this.tbxReferenceValueA.IsTimeExpression = false;
            resources.ApplyResources(this.tbxReferenceValueA, "tbxReferenceValueA");
            this.tbxReferenceValueA.Name = "tbxReferenceValueA";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // commodityList1
            // 
            resources.ApplyResources(this.commodityList1, "commodityList1");
            this.commodityList1.Name = "commodityList1";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // tbxTick
            // 
            this.tbxTick.IsTimeExpression = false;
            resources.ApplyResources(this.tbxTick, "tbxTick");
            this.tbxTick.Name = "tbxTick";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tbxTickCount
            // 
            this.tbxTickCount.IsTimeExpression = false;
            resources.ApplyResources(this.tbxTickCount, "tbxTickCount");
            this.tbxTickCount.Name = "tbxTickCount";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnDeleteAll);
            this.groupBox2.Controls.Add(this.tbxRateB);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.lalRatioB_B);
            this.groupBox2.Controls.Add(this.lalRatioB_A);
            this.groupBox2.Controls.Add(this.tbxRateA);
            this.groupBox2.Controls.Add(this.lalRatioS_B);
            this.groupBox2.Controls.Add(this.lalRatioS_A);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.itbRefA);
            this.groupBox2.Controls.Add(this.itbRefB);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.dateTimePickerEnd);
            this.groupBox2.Controls.Add(this.btnSave);
            this.groupBox2.Controls.Add(this.btnChange);
            this.groupBox2.Controls.Add(this.panel2);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // btnDeleteAll
            // 
            resources.ApplyResources(this.btnDeleteAll, "btnDeleteAll");
            this.btnDeleteAll.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.UseVisualStyleBackColor = false;
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // tbxRateB
            // 
            resources.ApplyResources(this.tbxRateB, "tbxRateB");
            this.tbxRateB.IsTimeExpression = false;
            this.tbxRateB.Name = "tbxRateB";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // lalRatioB_B
            // 
            resources.ApplyResources(this.lalRatioB_B, "lalRatioB_B");
            this.lalRatioB_B.Name = "lalRatioB_B";
            // 
            // lalRatioB_A
            // 
            resources.ApplyResources(this.lalRatioB_A, "lalRatioB_A");
            this.lalRatioB_A.Name = "lalRatioB_A";
            // 
            // tbxRateA
            // 
            resources.ApplyResources(this.tbxRateA, "tbxRateA");
            this.tbxRateA.IsTimeExpression = false;
            this.tbxRateA.IsValidating = true;
            this.tbxRateA.Name = "tbxRateA";
            // 
            // lalRatioS_B
            // 
            resources.ApplyResources(this.lalRatioS_B, "lalRatioS_B");
            this.lalRatioS_B.Name = "lalRatioS_B";
            // 
            // lalRatioS_A
            // 
            resources.ApplyResources(this.lalRatioS_A, "lalRatioS_A");
            this.lalRatioS_A.Name = "lalRatioS_A";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // ucGroupAccount1
            // 
            resources.ApplyResources(this.ucGroupAccount1, "ucGroupAccount1");
            this.ucGroupAccount1.AccountColumnName = "acno";
            this.ucGroupAccount1.AdviserID = null;
            this.ucGroupAccount1.Name = "ucGroupAccount1";
            this.ucGroupAccount1.SalesIdColumnName = "sales_id";
            // 
            // ucGroupAccount2
            // 
            resources.ApplyResources(this.ucGroupAccount2, "ucGroupAccount2");
            this.ucGroupAccount2.AccountColumnName = "acno";
            this.ucGroupAccount2.AdviserID = null;
            this.ucGroupAccount2.Name = "ucGroupAccount2";
            this.ucGroupAccount2.SalesIdColumnName = "sales_id";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // tbxSendLot
            // 
            resources.ApplyResources(this.tbxSendLot, "tbxSendLot");
            this.tbxSendLot.Interval = 1;
            this.tbxSendLot.Maximum = 1000;
            this.tbxSendLot.Minimum = 1;
            this.tbxSendLot.Name = "tbxSendLot";
            this.tbxSendLot.Value = 1;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.ForeColor = System.Drawing.Color.Red;
            this.label14.Name = "label14";
            this.label14.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // itbRefA
            // 
            resources.ApplyResources(this.itbRefA, "itbRefA");
            this.itbRefA.IsTimeExpression = false;
            this.itbRefA.Name = "itbRefA";
            // 
            // itbRefB
            // 
            resources.ApplyResources(this.itbRefB, "itbRefB");
            this.itbRefB.IsTimeExpression = false;
            this.itbRefB.Name = "itbRefB";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // dateTimePickerEnd
            // 
            resources.ApplyResources(this.dateTimePickerEnd, "dateTimePickerEnd");
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.ShowUpDown = true;
            this.dateTimePickerEnd.ValueChanged += new System.EventHandler(this.dateTimePickerEnd_ValueChanged);
            // 
            // btnChange
            // 
            resources.ApplyResources(this.btnChange, "btnChange");
            this.btnChange.Name = "btnChange";
            this.btnChange.UseVisualStyleBackColor = false;
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbxSendLot);
            this.panel2.Controls.Add(this.cbxASendbyB);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // cbxASendbyB
            // 
            resources.ApplyResources(this.cbxASendbyB, "cbxASendbyB");
            this.cbxASendbyB.Name = "cbxASendbyB";
            this.cbxASendbyB.CheckedChanged += new System.EventHandler(this.cbxASendbyB_CheckedChanged);
            this.cbxASendbyB.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // cbxCover
            // 
            resources.ApplyResources(this.cbxCover, "cbxCover");
            this.cbxCover.Name = "cbxCover";
            this.cbxCover.UseVisualStyleBackColor = true;
            // 
            // btnGetDB
            // 
            resources.ApplyResources(this.btnGetDB, "btnGetDB");
            this.btnGetDB.Name = "btnGetDB";
            this.btnGetDB.UseVisualStyleBackColor = true;
            this.btnGetDB.Click += new System.EventHandler(this.btnGetDB_Click);
            // 
            // btnCloseTime
            // 
            resources.ApplyResources(this.btnCloseTime, "btnCloseTime");
            this.btnCloseTime.Name = "btnCloseTime";
            this.btnCloseTime.UseVisualStyleBackColor = true;
            this.btnCloseTime.Click += new System.EventHandler(this.btnCloseTime_Click);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // itbA要成交B追1量
            // 
            resources.ApplyResources(this.itbA要成交B追1量, "itbA要成交B追1量");
            this.itbA要成交B追1量.IsTimeExpression = false;
            this.itbA要成交B追1量.Name = "itbA要成交B追1量";
            // 
            // cbxStopProfit
            // 
            resources.ApplyResources(this.cbxStopProfit, "cbxStopProfit");
            this.cbxStopProfit.Name = "cbxStopProfit";
            this.cbxStopProfit.UseVisualStyleBackColor = true;
            // 
            // itb停利金額
            // 
            resources.ApplyResources(this.itb停利金額, "itb停利金額");
            this.itb停利金額.IsTimeExpression = false;
            this.itb停利金額.Name = "itb停利金額";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // itbA調整續掛
            // 
            resources.ApplyResources(this.itbA調整續掛, "itbA調整續掛");
            this.itbA調整續掛.IsTimeExpression = false;
            this.itbA調整續掛.Name = "itbA調整續掛";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // itb可容忍最大偏離金額
            // 
            resources.ApplyResources(this.itb可容忍最大偏離金額, "itb可容忍最大偏離金額");
            this.itb可容忍最大偏離金額.IsTimeExpression = false;
            this.itb可容忍最大偏離金額.Name = "itb可容忍最大偏離金額";
            // 
            // btnReSetting
            // 
            resources.ApplyResources(this.btnReSetting, "btnReSetting");
            this.btnReSetting.Name = "btnReSetting";
            this.btnReSetting.UseVisualStyleBackColor = false;
            this.btnReSetting.Click += new System.EventHandler(this.btnReSetting_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btnReSetting);
            this.groupBox4.Controls.Add(this.label28);
            this.groupBox4.Controls.Add(this.btnGetDB);
            this.groupBox4.Controls.Add(this.itb可容忍最大偏離金額);
            this.groupBox4.Controls.Add(this.label29);
            this.groupBox4.Controls.Add(this.btnCloseTime);
            this.groupBox4.Controls.Add(this.itbA調整續掛);
            this.groupBox4.Controls.Add(this.cbxStopProfit);
            this.groupBox4.Controls.Add(this.itb停利金額);
            this.groupBox4.Controls.Add(this.label31);
            this.groupBox4.Controls.Add(this.cbxCover);
            this.groupBox4.Controls.Add(this.btnDeal);
            this.groupBox4.Controls.Add(this.label30);
            this.groupBox4.Controls.Add(this.itbA預掛檔數);
            this.groupBox4.Controls.Add(this.label22);
            this.groupBox4.Controls.Add(this.label27);
            this.groupBox4.Controls.Add(this.itbA改追委1量);
            this.groupBox4.Controls.Add(this.itbA要成交B追1量);
            this.groupBox4.Controls.Add(this.label26);
            this.groupBox4.Controls.Add(this.itbB市價轉掛價追量);
            this.groupBox4.Controls.Add(this.label25);
            this.groupBox4.Controls.Add(this.itbB市價轉掛價掛量);
            this.groupBox4.Controls.Add(this.label24);
            this.groupBox4.Controls.Add(this.itb可容忍續掛金額委託量);
            this.groupBox4.Controls.Add(this.label23);
            this.groupBox4.Controls.Add(this.itb可容認續掛金額差);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.itbA續掛委1量);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // btnDeal
            // 
            resources.ApplyResources(this.btnDeal, "btnDeal");
            this.btnDeal.Name = "btnDeal";
            this.btnDeal.UseVisualStyleBackColor = true;
            this.btnDeal.Click += new System.EventHandler(this.btnDeal_Click);
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // itbA預掛檔數
            // 
            resources.ApplyResources(this.itbA預掛檔數, "itbA預掛檔數");
            this.itbA預掛檔數.IsTimeExpression = false;
            this.itbA預掛檔數.Name = "itbA預掛檔數";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // itbA改追委1量
            // 
            resources.ApplyResources(this.itbA改追委1量, "itbA改追委1量");
            this.itbA改追委1量.IsTimeExpression = false;
            this.itbA改追委1量.Name = "itbA改追委1量";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // itbB市價轉掛價追量
            // 
            resources.ApplyResources(this.itbB市價轉掛價追量, "itbB市價轉掛價追量");
            this.itbB市價轉掛價追量.IsTimeExpression = false;
            this.itbB市價轉掛價追量.Name = "itbB市價轉掛價追量";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // itbB市價轉掛價掛量
            // 
            resources.ApplyResources(this.itbB市價轉掛價掛量, "itbB市價轉掛價掛量");
            this.itbB市價轉掛價掛量.IsTimeExpression = false;
            this.itbB市價轉掛價掛量.Name = "itbB市價轉掛價掛量";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // itb可容忍續掛金額委託量
            // 
            resources.ApplyResources(this.itb可容忍續掛金額委託量, "itb可容忍續掛金額委託量");
            this.itb可容忍續掛金額委託量.IsTimeExpression = false;
            this.itb可容忍續掛金額委託量.Name = "itb可容忍續掛金額委託量";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // itb可容認續掛金額差
            // 
            resources.ApplyResources(this.itb可容認續掛金額差, "itb可容認續掛金額差");
            this.itb可容認續掛金額差.IsTimeExpression = false;
            this.itb可容認續掛金額差.Name = "itb可容認續掛金額差";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // itbA續掛委1量
            // 
            resources.ApplyResources(this.itbA續掛委1量, "itbA續掛委1量");
            this.itbA續掛委1量.IsTimeExpression = false;
            this.itbA續掛委1量.Name = "itbA續掛委1量";
            // 
            // BRIVATIX72050
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(this, "$this");
            this.CanEmptyAccount = true;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.btnBuyMarket);
            this.Controls.Add(this.btnSellMarket);
            this.Controls.Add(this.groupBox3);
            this.Name = "BRIVATIX72050";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX72051_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BRIVATIX70011_FormClosed);
            this.Load += new System.EventHandler(this.BRIVATIX72051_Load);
            this.Shown += new System.EventHandler(this.BRIVATIX72050_Shown);
            this.LocationChanged += new System.EventHandler(this.BRIVATIX72050_LocationChanged);
            this.Resize += new System.EventHandler(this.BRIVATIX72051_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgBidAsk)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid dgBidAsk;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Button btnBuyMarket;
        private System.Windows.Forms.Button btnSellMarket;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label8;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxLotB;
        private BRIVATIX.UserControls.CommoditySelectList commodityList2;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxReferenceValueB;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxLotA;
        private System.Windows.Forms.GroupBox groupBox1;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxReferenceValueA;
        private System.Windows.Forms.Label label13;
        private BRIVATIX.UserControls.CommoditySelectList commodityList1;
        private System.Windows.Forms.Label label11;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxTick;
        private System.Windows.Forms.Label label3;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxTickCount;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnDeleteAll;
        private System.Windows.Forms.Label label2;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxRateB;
        private System.Windows.Forms.Label label1;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxRateA;
        private System.Windows.Forms.Label label4;
        public BRIVATIX.Lib.ucGroupAccount ucGroupAccount1;
        public BRIVATIX.Lib.ucGroupAccount ucGroupAccount2;
        public System.Windows.Forms.Label label7;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.Label lalRatioS_B;
        public System.Windows.Forms.Label lalRatioS_A;
        public BRIVATIX.UserControls.CustomControls.NumberScroll tbxSendLot;
        public System.Windows.Forms.ComboBox cbxAvgTick;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.Label lblA;
        public System.Windows.Forms.Label lblB;
        private BRIVATIX.UserControls.OpenInterestProfit infoOIProfit1;
        private BRIVATIX.UserControls.OpenInterestProfit infoOIProfit2;
        private System.Windows.Forms.Button btnReset;
        public System.Windows.Forms.ComboBox cbxBBidAsk;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.ComboBox cbxABidAsk;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox cbxASendbyB;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.Button btnMrkBuy;
        private System.Windows.Forms.Button buyMrkSell;
        private System.Windows.Forms.CheckBox cbxMarket;
        private System.Windows.Forms.Label label20;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itbRefB;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itbRefA;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button btnGetDB;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label22;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itbA要成交B追1量;
        private System.Windows.Forms.Label label15;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itbA續掛委1量;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itb可容認續掛金額差;
        private System.Windows.Forms.Label label23;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itb可容忍續掛金額委託量;
        private System.Windows.Forms.Label label24;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itbB市價轉掛價掛量;
        private System.Windows.Forms.Label label25;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itbB市價轉掛價追量;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itbA改追委1量;
        private System.Windows.Forms.Button btnDeal;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnReSetting;
        private System.Windows.Forms.Label label28;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itb可容忍最大偏離金額;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Button btnCloseTime;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itb停利金額;
        private System.Windows.Forms.CheckBox cbxCover;
        private System.Windows.Forms.CheckBox cbxStopProfit;
        public System.Windows.Forms.Label lalRatioB_B;
        public System.Windows.Forms.Label lalRatioB_A;
        private System.Windows.Forms.Label label30;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itbA調整續掛;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itbA預掛檔數;
        private System.Windows.Forms.Label label31;
    }
}
