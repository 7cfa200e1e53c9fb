namespace BRIVATIX
{
    partial class ClickClick
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClickClick));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbTouch = new System.Windows.Forms.ListBox();
            this.DeleteTouch = new System.Windows.Forms.Button();
            this.clearTouched = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnAdjCancel = new System.Windows.Forms.Button();
            this.btnAdjProfitLossSubmit = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lblAdjOrdNo = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.rbnTouch = new System.Windows.Forms.RadioButton();
            this.chk_Is當沖 = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lblSell = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblBuy = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btnAllCancel = new System.Windows.Forms.Button();
            this.lblAvgPrice = new System.Windows.Forms.Label();
            this.lblPosition = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnAllClear = new System.Windows.Forms.Button();
            this.btnLot2 = new System.Windows.Forms.Button();
            this.btnLot3 = new System.Windows.Forms.Button();
            this.btnLot4 = new System.Windows.Forms.Button();
            this.btnLot5 = new System.Windows.Forms.Button();
            this.btnLot1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.rbnQuote = new System.Windows.Forms.RadioButton();
            this.rbnMarket = new System.Windows.Forms.RadioButton();
            this.btnSell = new System.Windows.Forms.Button();
            this.btnBuy = new System.Windows.Forms.Button();
            this.btnGetTouch = new System.Windows.Forms.Button();
            this.btnGetQuote = new System.Windows.Forms.Button();
            this.lblOIProfit = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.fontSize1 = new BRIVATIX.FontSize();
            this.nsAdjLossTick = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.nsAdjProfitTick = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.nsTouchTick = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.nsQuoteTick = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.nsLossTick = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.nsProfitTick = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.nsQty = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.lblTotalProfitOneSymbol = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1494F));
            this.tableLayoutPanel1.Controls.Add(this.tabControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 114F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1494, 671);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1488, 551);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.c1FlexGrid1);
            this.tabPage1.Controls.Add(this.panel2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1480, 525);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "買賣下單";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.AutoResize = false;
            this.c1FlexGrid1.BackColor = System.Drawing.SystemColors.Window;
            this.c1FlexGrid1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGrid1.ColumnInfo = "10,0,0,0,0,150,Columns:";
            this.c1FlexGrid1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid1.ExtendLastCol = true;
            this.c1FlexGrid1.Font = new System.Drawing.Font("新細明體", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.c1FlexGrid1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.c1FlexGrid1.Location = new System.Drawing.Point(3, 3);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.Count = 2;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid1.Size = new System.Drawing.Size(1307, 519);
            this.c1FlexGrid1.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid1.Styles"));
            this.c1FlexGrid1.TabIndex = 12;
            this.c1FlexGrid1.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGrid1_AfterDataRefresh);
            this.c1FlexGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid1_MouseDown);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lbTouch);
            this.panel2.Controls.Add(this.DeleteTouch);
            this.panel2.Controls.Add(this.clearTouched);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(1310, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(167, 519);
            this.panel2.TabIndex = 66;
            // 
            // lbTouch
            // 
            this.lbTouch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbTouch.Font = new System.Drawing.Font("新細明體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lbTouch.FormattingEnabled = true;
            this.lbTouch.ItemHeight = 19;
            this.lbTouch.Location = new System.Drawing.Point(0, 28);
            this.lbTouch.Name = "lbTouch";
            this.lbTouch.Size = new System.Drawing.Size(167, 407);
            this.lbTouch.TabIndex = 66;
            // 
            // DeleteTouch
            // 
            this.DeleteTouch.BackColor = System.Drawing.SystemColors.Control;
            this.DeleteTouch.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.DeleteTouch.Font = new System.Drawing.Font("微軟正黑體", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.DeleteTouch.Location = new System.Drawing.Point(0, 435);
            this.DeleteTouch.Name = "DeleteTouch";
            this.DeleteTouch.Size = new System.Drawing.Size(167, 42);
            this.DeleteTouch.TabIndex = 67;
            this.DeleteTouch.Text = "刪除選擇項目";
            this.DeleteTouch.UseVisualStyleBackColor = false;
            this.DeleteTouch.Click += new System.EventHandler(this.DeleteTouch_Click);
            // 
            // clearTouched
            // 
            this.clearTouched.BackColor = System.Drawing.SystemColors.Control;
            this.clearTouched.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.clearTouched.Font = new System.Drawing.Font("微軟正黑體", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.clearTouched.Location = new System.Drawing.Point(0, 477);
            this.clearTouched.Name = "clearTouched";
            this.clearTouched.Size = new System.Drawing.Size(167, 42);
            this.clearTouched.TabIndex = 48;
            this.clearTouched.Text = "清空觸價單";
            this.clearTouched.UseVisualStyleBackColor = false;
            this.clearTouched.Click += new System.EventHandler(this.clearTouched_Click);
            // 
            // label9
            // 
            this.label9.Dock = System.Windows.Forms.DockStyle.Top;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(0, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(167, 28);
            this.label9.TabIndex = 47;
            this.label9.Text = "觸價單";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblTotalProfitOneSymbol);
            this.panel1.Controls.Add(this.lblOIProfit);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.nsTouchTick);
            this.panel1.Controls.Add(this.rbnTouch);
            this.panel1.Controls.Add(this.chk_Is當沖);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.lblSell);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.lblBuy);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.btnAllCancel);
            this.panel1.Controls.Add(this.nsQuoteTick);
            this.panel1.Controls.Add(this.nsLossTick);
            this.panel1.Controls.Add(this.nsProfitTick);
            this.panel1.Controls.Add(this.lblAvgPrice);
            this.panel1.Controls.Add(this.lblPosition);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.btnAllClear);
            this.panel1.Controls.Add(this.btnLot2);
            this.panel1.Controls.Add(this.btnLot3);
            this.panel1.Controls.Add(this.btnLot4);
            this.panel1.Controls.Add(this.btnLot5);
            this.panel1.Controls.Add(this.btnLot1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.nsQty);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.rbnQuote);
            this.panel1.Controls.Add(this.rbnMarket);
            this.panel1.Controls.Add(this.btnSell);
            this.panel1.Controls.Add(this.btnBuy);
            this.panel1.Controls.Add(this.btnGetTouch);
            this.panel1.Controls.Add(this.btnGetQuote);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 560);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1488, 108);
            this.panel1.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnAdjCancel);
            this.groupBox1.Controls.Add(this.btnAdjProfitLossSubmit);
            this.groupBox1.Controls.Add(this.nsAdjLossTick);
            this.groupBox1.Controls.Add(this.nsAdjProfitTick);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.lblAdjOrdNo);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.groupBox1.Location = new System.Drawing.Point(1134, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(214, 103);
            this.groupBox1.TabIndex = 63;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "調整停損利";
            this.groupBox1.Visible = false;
            // 
            // btnAdjCancel
            // 
            this.btnAdjCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnAdjCancel.Font = new System.Drawing.Font("新細明體", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnAdjCancel.Location = new System.Drawing.Point(160, 62);
            this.btnAdjCancel.Name = "btnAdjCancel";
            this.btnAdjCancel.Size = new System.Drawing.Size(54, 34);
            this.btnAdjCancel.TabIndex = 56;
            this.btnAdjCancel.Text = "取消";
            this.btnAdjCancel.UseVisualStyleBackColor = false;
            this.btnAdjCancel.Click += new System.EventHandler(this.btnAdjCancel_Click);
            // 
            // btnAdjProfitLossSubmit
            // 
            this.btnAdjProfitLossSubmit.BackColor = System.Drawing.SystemColors.Control;
            this.btnAdjProfitLossSubmit.Font = new System.Drawing.Font("新細明體", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnAdjProfitLossSubmit.Location = new System.Drawing.Point(160, 23);
            this.btnAdjProfitLossSubmit.Name = "btnAdjProfitLossSubmit";
            this.btnAdjProfitLossSubmit.Size = new System.Drawing.Size(54, 34);
            this.btnAdjProfitLossSubmit.TabIndex = 55;
            this.btnAdjProfitLossSubmit.Text = "送出";
            this.btnAdjProfitLossSubmit.UseVisualStyleBackColor = false;
            this.btnAdjProfitLossSubmit.Click += new System.EventHandler(this.btnAdjProfitLossSubmit_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(6, 49);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(60, 20);
            this.label11.TabIndex = 54;
            this.label11.Text = "停損：";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(6, 78);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(60, 20);
            this.label13.TabIndex = 53;
            this.label13.Text = "停利：";
            // 
            // lblAdjOrdNo
            // 
            this.lblAdjOrdNo.AutoSize = true;
            this.lblAdjOrdNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdjOrdNo.Location = new System.Drawing.Point(51, 23);
            this.lblAdjOrdNo.Name = "lblAdjOrdNo";
            this.lblAdjOrdNo.Size = new System.Drawing.Size(0, 20);
            this.lblAdjOrdNo.TabIndex = 50;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(6, 21);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(43, 20);
            this.label12.TabIndex = 49;
            this.label12.Text = "序號";
            // 
            // rbnTouch
            // 
            this.rbnTouch.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbnTouch.Location = new System.Drawing.Point(286, 68);
            this.rbnTouch.Name = "rbnTouch";
            this.rbnTouch.Size = new System.Drawing.Size(81, 30);
            this.rbnTouch.TabIndex = 60;
            this.rbnTouch.Text = "觸價單";
            this.rbnTouch.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbnTouch.UseVisualStyleBackColor = true;
            this.rbnTouch.CheckedChanged += new System.EventHandler(this.rbnTouch_CheckedChanged);
            // 
            // chk_Is當沖
            // 
            this.chk_Is當沖.AutoSize = true;
            this.chk_Is當沖.Location = new System.Drawing.Point(620, 79);
            this.chk_Is當沖.Name = "chk_Is當沖";
            this.chk_Is當沖.Size = new System.Drawing.Size(15, 14);
            this.chk_Is當沖.TabIndex = 58;
            this.chk_Is當沖.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(545, 74);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 20);
            this.label6.TabIndex = 57;
            this.label6.Text = "當沖單：";
            // 
            // lblSell
            // 
            this.lblSell.AutoSize = true;
            this.lblSell.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSell.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblSell.Location = new System.Drawing.Point(229, 63);
            this.lblSell.Name = "lblSell";
            this.lblSell.Size = new System.Drawing.Size(19, 20);
            this.lblSell.TabIndex = 56;
            this.lblSell.Text = "0";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.DarkGreen;
            this.label10.Location = new System.Drawing.Point(186, 62);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(43, 20);
            this.label10.TabIndex = 55;
            this.label10.Text = "空單";
            // 
            // lblBuy
            // 
            this.lblBuy.AutoSize = true;
            this.lblBuy.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBuy.ForeColor = System.Drawing.Color.Red;
            this.lblBuy.Location = new System.Drawing.Point(229, 35);
            this.lblBuy.Name = "lblBuy";
            this.lblBuy.Size = new System.Drawing.Size(19, 20);
            this.lblBuy.TabIndex = 54;
            this.lblBuy.Text = "0";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Red;
            this.label8.Location = new System.Drawing.Point(186, 34);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(43, 20);
            this.label8.TabIndex = 53;
            this.label8.Text = "多單";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(186, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(94, 20);
            this.label7.TabIndex = 51;
            this.label7.Text = "委託中口數";
            // 
            // btnAllCancel
            // 
            this.btnAllCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnAllCancel.Font = new System.Drawing.Font("新細明體", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnAllCancel.Location = new System.Drawing.Point(910, 8);
            this.btnAllCancel.Name = "btnAllCancel";
            this.btnAllCancel.Size = new System.Drawing.Size(69, 34);
            this.btnAllCancel.TabIndex = 50;
            this.btnAllCancel.Text = "全取消";
            this.btnAllCancel.UseVisualStyleBackColor = false;
            this.btnAllCancel.Click += new System.EventHandler(this.btnAllCancel_Click);
            // 
            // lblAvgPrice
            // 
            this.lblAvgPrice.AutoSize = true;
            this.lblAvgPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAvgPrice.Location = new System.Drawing.Point(13, 83);
            this.lblAvgPrice.Name = "lblAvgPrice";
            this.lblAvgPrice.Size = new System.Drawing.Size(34, 20);
            this.lblAvgPrice.TabIndex = 49;
            this.lblAvgPrice.Text = "0.0";
            // 
            // lblPosition
            // 
            this.lblPosition.AutoSize = true;
            this.lblPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPosition.Location = new System.Drawing.Point(13, 31);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(19, 20);
            this.lblPosition.TabIndex = 48;
            this.lblPosition.Text = "0";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(13, 61);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 20);
            this.label5.TabIndex = 47;
            this.label5.Text = "在倉均價";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(13, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 20);
            this.label4.TabIndex = 46;
            this.label4.Text = "目前在倉";
            // 
            // btnAllClear
            // 
            this.btnAllClear.BackColor = System.Drawing.SystemColors.Control;
            this.btnAllClear.Font = new System.Drawing.Font("新細明體", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnAllClear.Location = new System.Drawing.Point(910, 55);
            this.btnAllClear.Name = "btnAllClear";
            this.btnAllClear.Size = new System.Drawing.Size(69, 47);
            this.btnAllClear.TabIndex = 45;
            this.btnAllClear.Text = "全平+取消委託";
            this.btnAllClear.UseVisualStyleBackColor = false;
            this.btnAllClear.Visible = false;
            this.btnAllClear.Click += new System.EventHandler(this.btnAllClear_Click);
            // 
            // btnLot2
            // 
            this.btnLot2.BackColor = System.Drawing.SystemColors.Control;
            this.btnLot2.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnLot2.Location = new System.Drawing.Point(589, 9);
            this.btnLot2.Name = "btnLot2";
            this.btnLot2.Size = new System.Drawing.Size(40, 30);
            this.btnLot2.TabIndex = 44;
            this.btnLot2.Text = "2";
            this.btnLot2.UseVisualStyleBackColor = false;
            this.btnLot2.Click += new System.EventHandler(this.btnLot2_Click);
            // 
            // btnLot3
            // 
            this.btnLot3.BackColor = System.Drawing.SystemColors.Control;
            this.btnLot3.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnLot3.Location = new System.Drawing.Point(630, 9);
            this.btnLot3.Name = "btnLot3";
            this.btnLot3.Size = new System.Drawing.Size(40, 30);
            this.btnLot3.TabIndex = 43;
            this.btnLot3.Text = "3";
            this.btnLot3.UseVisualStyleBackColor = false;
            this.btnLot3.Click += new System.EventHandler(this.btnLot3_Click);
            // 
            // btnLot4
            // 
            this.btnLot4.BackColor = System.Drawing.SystemColors.Control;
            this.btnLot4.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnLot4.Location = new System.Drawing.Point(671, 9);
            this.btnLot4.Name = "btnLot4";
            this.btnLot4.Size = new System.Drawing.Size(40, 30);
            this.btnLot4.TabIndex = 42;
            this.btnLot4.Text = "4";
            this.btnLot4.UseVisualStyleBackColor = false;
            this.btnLot4.Click += new System.EventHandler(this.btnLot4_Click);
            // 
            // btnLot5
            // 
            this.btnLot5.BackColor = System.Drawing.SystemColors.Control;
            this.btnLot5.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnLot5.Location = new System.Drawing.Point(712, 9);
            this.btnLot5.Name = "btnLot5";
            this.btnLot5.Size = new System.Drawing.Size(40, 30);
            this.btnLot5.TabIndex = 41;
            this.btnLot5.Text = "5";
            this.btnLot5.UseVisualStyleBackColor = false;
            this.btnLot5.Click += new System.EventHandler(this.btnLot5_Click);
            // 
            // btnLot1
            // 
            this.btnLot1.BackColor = System.Drawing.SystemColors.Control;
            this.btnLot1.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnLot1.Location = new System.Drawing.Point(548, 9);
            this.btnLot1.Name = "btnLot1";
            this.btnLot1.Size = new System.Drawing.Size(40, 30);
            this.btnLot1.TabIndex = 40;
            this.btnLot1.Text = "1";
            this.btnLot1.UseVisualStyleBackColor = false;
            this.btnLot1.Click += new System.EventHandler(this.btnLot1_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(381, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 20);
            this.label3.TabIndex = 39;
            this.label3.Text = "停損：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(381, 79);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.TabIndex = 38;
            this.label1.Text = "停利：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(547, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 20);
            this.label2.TabIndex = 35;
            this.label2.Text = "口數：";
            // 
            // rbnQuote
            // 
            this.rbnQuote.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbnQuote.Location = new System.Drawing.Point(286, 37);
            this.rbnQuote.Name = "rbnQuote";
            this.rbnQuote.Size = new System.Drawing.Size(81, 30);
            this.rbnQuote.TabIndex = 27;
            this.rbnQuote.Text = "限價單";
            this.rbnQuote.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbnQuote.UseVisualStyleBackColor = true;
            this.rbnQuote.CheckedChanged += new System.EventHandler(this.rbnQuote_CheckedChanged);
            // 
            // rbnMarket
            // 
            this.rbnMarket.Checked = true;
            this.rbnMarket.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbnMarket.Location = new System.Drawing.Point(286, 6);
            this.rbnMarket.Name = "rbnMarket";
            this.rbnMarket.Size = new System.Drawing.Size(81, 30);
            this.rbnMarket.TabIndex = 28;
            this.rbnMarket.TabStop = true;
            this.rbnMarket.Text = "市價單";
            this.rbnMarket.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbnMarket.UseVisualStyleBackColor = true;
            this.rbnMarket.CheckedChanged += new System.EventHandler(this.rbnMarket_CheckedChanged);
            // 
            // btnSell
            // 
            this.btnSell.BackColor = System.Drawing.SystemColors.Control;
            this.btnSell.Font = new System.Drawing.Font("微軟正黑體", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSell.Location = new System.Drawing.Point(985, 9);
            this.btnSell.Name = "btnSell";
            this.btnSell.Size = new System.Drawing.Size(144, 85);
            this.btnSell.TabIndex = 12;
            this.btnSell.Text = "下空賣";
            this.btnSell.UseVisualStyleBackColor = false;
            this.btnSell.Click += new System.EventHandler(this.btnSell_Click);
            // 
            // btnBuy
            // 
            this.btnBuy.BackColor = System.Drawing.SystemColors.Control;
            this.btnBuy.Font = new System.Drawing.Font("微軟正黑體", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnBuy.Location = new System.Drawing.Point(760, 6);
            this.btnBuy.Name = "btnBuy";
            this.btnBuy.Size = new System.Drawing.Size(144, 91);
            this.btnBuy.TabIndex = 11;
            this.btnBuy.Text = "下多買";
            this.btnBuy.UseVisualStyleBackColor = false;
            this.btnBuy.Click += new System.EventHandler(this.btnBuy_Click);
            // 
            // btnGetTouch
            // 
            this.btnGetTouch.BackColor = System.Drawing.SystemColors.Control;
            this.btnGetTouch.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnGetTouch.Location = new System.Drawing.Point(373, 9);
            this.btnGetTouch.Name = "btnGetTouch";
            this.btnGetTouch.Size = new System.Drawing.Size(68, 30);
            this.btnGetTouch.TabIndex = 62;
            this.btnGetTouch.Text = "觸價";
            this.btnGetTouch.UseVisualStyleBackColor = false;
            this.btnGetTouch.Visible = false;
            this.btnGetTouch.Click += new System.EventHandler(this.btnGetTouch_Click);
            // 
            // btnGetQuote
            // 
            this.btnGetQuote.BackColor = System.Drawing.SystemColors.Control;
            this.btnGetQuote.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnGetQuote.Location = new System.Drawing.Point(373, 9);
            this.btnGetQuote.Name = "btnGetQuote";
            this.btnGetQuote.Size = new System.Drawing.Size(68, 30);
            this.btnGetQuote.TabIndex = 37;
            this.btnGetQuote.Text = "限價";
            this.btnGetQuote.UseVisualStyleBackColor = false;
            this.btnGetQuote.Visible = false;
            this.btnGetQuote.Click += new System.EventHandler(this.btnGetQuote_Click);
            // 
            // lblOIProfit
            // 
            this.lblOIProfit.AutoSize = true;
            this.lblOIProfit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOIProfit.Location = new System.Drawing.Point(99, 31);
            this.lblOIProfit.Name = "lblOIProfit";
            this.lblOIProfit.Size = new System.Drawing.Size(19, 20);
            this.lblOIProfit.TabIndex = 66;
            this.lblOIProfit.Text = "0";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(99, 61);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(60, 20);
            this.label16.TabIndex = 65;
            this.label16.Text = "總損益";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(99, 6);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(77, 20);
            this.label17.TabIndex = 64;
            this.label17.Text = "即時損益";
            // 
            // fontSize1
            // 
            this.fontSize1.Location = new System.Drawing.Point(1158, 2);
            this.fontSize1.Name = "fontSize1";
            this.fontSize1.Size = new System.Drawing.Size(105, 22);
            this.fontSize1.TabIndex = 48;
            this.fontSize1.Visible = false;
            // 
            // nsAdjLossTick
            // 
            this.nsAdjLossTick.Font = new System.Drawing.Font("新細明體", 9F);
            this.nsAdjLossTick.Location = new System.Drawing.Point(73, 46);
            this.nsAdjLossTick.Name = "nsAdjLossTick";
            this.nsAdjLossTick.Size = new System.Drawing.Size(81, 28);
            this.nsAdjLossTick.TabIndex = 52;
            // 
            // nsAdjProfitTick
            // 
            this.nsAdjProfitTick.Font = new System.Drawing.Font("新細明體", 9F);
            this.nsAdjProfitTick.Location = new System.Drawing.Point(73, 74);
            this.nsAdjProfitTick.Name = "nsAdjProfitTick";
            this.nsAdjProfitTick.Size = new System.Drawing.Size(81, 28);
            this.nsAdjProfitTick.TabIndex = 51;
            // 
            // nsTouchTick
            // 
            this.nsTouchTick.Font = new System.Drawing.Font("新細明體", 9F);
            this.nsTouchTick.Location = new System.Drawing.Point(448, 9);
            this.nsTouchTick.Name = "nsTouchTick";
            this.nsTouchTick.Size = new System.Drawing.Size(81, 28);
            this.nsTouchTick.TabIndex = 61;
            this.nsTouchTick.Visible = false;
            // 
            // nsQuoteTick
            // 
            this.nsQuoteTick.Font = new System.Drawing.Font("新細明體", 9F);
            this.nsQuoteTick.Location = new System.Drawing.Point(448, 9);
            this.nsQuoteTick.Name = "nsQuoteTick";
            this.nsQuoteTick.Size = new System.Drawing.Size(81, 28);
            this.nsQuoteTick.TabIndex = 26;
            this.nsQuoteTick.Visible = false;
            // 
            // nsLossTick
            // 
            this.nsLossTick.Font = new System.Drawing.Font("新細明體", 9F);
            this.nsLossTick.Location = new System.Drawing.Point(448, 45);
            this.nsLossTick.Name = "nsLossTick";
            this.nsLossTick.Size = new System.Drawing.Size(81, 28);
            this.nsLossTick.TabIndex = 30;
            // 
            // nsProfitTick
            // 
            this.nsProfitTick.Font = new System.Drawing.Font("新細明體", 9F);
            this.nsProfitTick.Location = new System.Drawing.Point(448, 75);
            this.nsProfitTick.Name = "nsProfitTick";
            this.nsProfitTick.Size = new System.Drawing.Size(81, 28);
            this.nsProfitTick.TabIndex = 29;
            // 
            // nsQty
            // 
            this.nsQty.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nsQty.Location = new System.Drawing.Point(614, 47);
            this.nsQty.Name = "nsQty";
            this.nsQty.Size = new System.Drawing.Size(81, 28);
            this.nsQty.TabIndex = 36;
            // 
            // lblTotalProfitOneSymbol
            // 
            this.lblTotalProfitOneSymbol.AutoSize = true;
            this.lblTotalProfitOneSymbol.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblTotalProfitOneSymbol.Location = new System.Drawing.Point(100, 86);
            this.lblTotalProfitOneSymbol.Name = "lblTotalProfitOneSymbol";
            this.lblTotalProfitOneSymbol.Size = new System.Drawing.Size(31, 16);
            this.lblTotalProfitOneSymbol.TabIndex = 68;
            this.lblTotalProfitOneSymbol.TabStop = true;
            this.lblTotalProfitOneSymbol.Text = "0.0";
            this.lblTotalProfitOneSymbol.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblTotalProfitOneSymbol_LinkClicked);
            // 
            // ClickClick
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fontSize1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ClickClick";
            this.Size = new System.Drawing.Size(1494, 671);
            this.Load += new System.EventHandler(this.ClickClick_Load);
            this.VisibleChanged += new System.EventHandler(this.ClickClick_VisibleChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        public C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSell;
        private System.Windows.Forms.Button btnBuy;
        private BRIVATIX.UserControls.CustomControls.NumberScroll nsQuoteTick;
        private System.Windows.Forms.RadioButton rbnQuote;
        private System.Windows.Forms.RadioButton rbnMarket;
        private BRIVATIX.UserControls.CustomControls.NumberScroll nsProfitTick;
        private BRIVATIX.UserControls.CustomControls.NumberScroll nsLossTick;
        public BRIVATIX.UserControls.CustomControls.NumberScroll nsQty;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnGetQuote;
        private System.Windows.Forms.Button btnLot2;
        private System.Windows.Forms.Button btnLot3;
        private System.Windows.Forms.Button btnLot4;
        private System.Windows.Forms.Button btnLot5;
        private System.Windows.Forms.Button btnLot1;
        private System.Windows.Forms.Button btnAllClear;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.Label lblAvgPrice;
        public System.Windows.Forms.Label lblPosition;
        private FontSize fontSize1;
        private System.Windows.Forms.Button btnAllCancel;
        public System.Windows.Forms.Label lblSell;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.Label lblBuy;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox chk_Is當沖;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton rbnTouch;
        private BRIVATIX.UserControls.CustomControls.NumberScroll nsTouchTick;
        private System.Windows.Forms.Button btnGetTouch;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ListBox lbTouch;
        private System.Windows.Forms.Button clearTouched;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button DeleteTouch;
        private System.Windows.Forms.GroupBox groupBox1;
        private BRIVATIX.UserControls.CustomControls.NumberScroll nsAdjLossTick;
        private BRIVATIX.UserControls.CustomControls.NumberScroll nsAdjProfitTick;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        public System.Windows.Forms.Label lblAdjOrdNo;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btnAdjProfitLossSubmit;
        private System.Windows.Forms.Button btnAdjCancel;
        public System.Windows.Forms.Label lblOIProfit;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.LinkLabel lblTotalProfitOneSymbol;
    }
}
