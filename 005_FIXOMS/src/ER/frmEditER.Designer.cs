namespace FIXOMS.ER {

  public partial class frmEditER {

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditER));
      this.labMemo = new System.Windows.Forms.Label();
      this.splitterT3 = new System.Windows.Forms.Splitter();
      this.panel1T2 = new System.Windows.Forms.Panel();
      this.c1FlexGridOrderID = new C1.Win.C1FlexGrid.C1FlexGrid();
      this.panel2B_L1 = new System.Windows.Forms.Panel();
      this.btnDel = new System.Windows.Forms.Button();
      this.btnAdd = new System.Windows.Forms.Button();
      this.btnUpd = new System.Windows.Forms.Button();
      this.txtMsg = new System.Windows.Forms.TextBox();
      this.panel2B_0Main = new System.Windows.Forms.Panel();
      this.panel2B_Close = new System.Windows.Forms.Panel();
      this.btn_Close = new System.Windows.Forms.Button();
      this.panel1T1 = new System.Windows.Forms.Panel();
      this.panelEditorButton = new System.Windows.Forms.Panel();
      this.txtAvgPx = new System.Windows.Forms.TextBox();
      this.button1 = new System.Windows.Forms.Button();
      this.chkShowInvalid = new System.Windows.Forms.CheckBox();
      this.panelEditorContentL = new System.Windows.Forms.Panel();
      this.txtLeg2Px = new System.Windows.Forms.TextBox();
      this.lblLeg2Px = new System.Windows.Forms.Label();
      this.txtLeg1Px = new System.Windows.Forms.TextBox();
      this.lblLeg1Px = new System.Windows.Forms.Label();
      this.labSecOrderID = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.labelExecID = new System.Windows.Forms.Label();
      this.labOrderID = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.txbPrice = new System.Windows.Forms.TextBox();
      this.txbShares = new System.Windows.Forms.TextBox();
      this.label8 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.labBeforeInfo = new System.Windows.Forms.Label();
      this.panelEditorContentR = new System.Windows.Forms.Panel();
      this.c1FlexGridDetail = new C1.Win.C1FlexGrid.C1FlexGrid();
      this.panel1T2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridOrderID)).BeginInit();
      this.panel2B_0Main.SuspendLayout();
      this.panel2B_Close.SuspendLayout();
      this.panel1T1.SuspendLayout();
      this.panelEditorButton.SuspendLayout();
      this.panelEditorContentL.SuspendLayout();
      this.panelEditorContentR.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDetail)).BeginInit();
      this.SuspendLayout();
      // 
      // labMemo
      // 
      this.labMemo.BackColor = System.Drawing.SystemColors.Info;
      this.labMemo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labMemo.ForeColor = System.Drawing.Color.Red;
      this.labMemo.Location = new System.Drawing.Point(11, 4);
      this.labMemo.Name = "labMemo";
      this.labMemo.Size = new System.Drawing.Size(807, 20);
      this.labMemo.TabIndex = 169;
      this.labMemo.Text = "Please double check the orders as below and edit ER.";
      this.labMemo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // splitterT3
      // 
      this.splitterT3.BackColor = System.Drawing.Color.FromArgb(0, 0, 64);
      this.splitterT3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.splitterT3.Dock = System.Windows.Forms.DockStyle.Top;
      this.splitterT3.Location = new System.Drawing.Point(0, 98);
      this.splitterT3.Name = "splitterT3";
      this.splitterT3.Size = new System.Drawing.Size(1069, 3);
      this.splitterT3.TabIndex = 15;
      this.splitterT3.TabStop = false;
      // 
      // panel1T2
      // 
      this.panel1T2.Controls.Add(this.c1FlexGridOrderID);
      this.panel1T2.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1T2.Location = new System.Drawing.Point(0, 28);
      this.panel1T2.Name = "panel1T2";
      this.panel1T2.Size = new System.Drawing.Size(1069, 70);
      this.panel1T2.TabIndex = 14;
      // 
      // c1FlexGridOrderID
      // 
      this.c1FlexGridOrderID.BackColor = System.Drawing.SystemColors.Window;
      this.c1FlexGridOrderID.ColumnInfo = "10,0,0,0,0,90,Columns:";
      this.c1FlexGridOrderID.Dock = System.Windows.Forms.DockStyle.Fill;
      this.c1FlexGridOrderID.ExtendLastCol = true;
      this.c1FlexGridOrderID.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
      this.c1FlexGridOrderID.ForeColor = System.Drawing.SystemColors.WindowText;
      this.c1FlexGridOrderID.Location = new System.Drawing.Point(0, 0);
      this.c1FlexGridOrderID.Name = "c1FlexGridOrderID";
      this.c1FlexGridOrderID.ScrollTips = true;
      this.c1FlexGridOrderID.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
      this.c1FlexGridOrderID.Size = new System.Drawing.Size(1069, 70);
      this.c1FlexGridOrderID.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGridOrderID.Styles"));
      this.c1FlexGridOrderID.TabIndex = 2;
      // 
      // panel2B_L1
      // 
      this.panel2B_L1.BackColor = System.Drawing.SystemColors.Control;
      this.panel2B_L1.Dock = System.Windows.Forms.DockStyle.Left;
      this.panel2B_L1.Location = new System.Drawing.Point(0, 0);
      this.panel2B_L1.Name = "panel2B_L1";
      this.panel2B_L1.Size = new System.Drawing.Size(260, 28);
      this.panel2B_L1.TabIndex = 0;
      this.panel2B_L1.TabStop = true;
      // 
      // btnDel
      // 
      this.btnDel.BackColor = System.Drawing.SystemColors.Control;
      this.btnDel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDel.ForeColor = System.Drawing.Color.Maroon;
      this.btnDel.Location = new System.Drawing.Point(233, 6);
      this.btnDel.Name = "btnDel";
      this.btnDel.Size = new System.Drawing.Size(86, 34);
      this.btnDel.TabIndex = 2;
      this.btnDel.Text = "Delete";
      this.btnDel.UseVisualStyleBackColor = false;
      this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
      // 
      // btnAdd
      // 
      this.btnAdd.BackColor = System.Drawing.SystemColors.Control;
      this.btnAdd.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnAdd.ForeColor = System.Drawing.Color.Maroon;
      this.btnAdd.Location = new System.Drawing.Point(15, 6);
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new System.Drawing.Size(86, 34);
      this.btnAdd.TabIndex = 0;
      this.btnAdd.Text = "Add";
      this.btnAdd.UseVisualStyleBackColor = false;
      this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
      // 
      // btnUpd
      // 
      this.btnUpd.BackColor = System.Drawing.SystemColors.Control;
      this.btnUpd.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnUpd.ForeColor = System.Drawing.Color.Maroon;
      this.btnUpd.Location = new System.Drawing.Point(124, 6);
      this.btnUpd.Name = "btnUpd";
      this.btnUpd.Size = new System.Drawing.Size(86, 34);
      this.btnUpd.TabIndex = 1;
      this.btnUpd.Text = "Update";
      this.btnUpd.UseVisualStyleBackColor = false;
      this.btnUpd.Click += new System.EventHandler(this.btnUpd_Click);
      // 
      // txtMsg
      // 
      this.txtMsg.BackColor = System.Drawing.SystemColors.Control;
      this.txtMsg.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtMsg.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtMsg.Location = new System.Drawing.Point(260, 0);
      this.txtMsg.Name = "txtMsg";
      this.txtMsg.ReadOnly = true;
      this.txtMsg.Size = new System.Drawing.Size(635, 21);
      this.txtMsg.TabIndex = 151;
      // 
      // panel2B_0Main
      // 
      this.panel2B_0Main.Controls.Add(this.txtMsg);
      this.panel2B_0Main.Controls.Add(this.panel2B_L1);
      this.panel2B_0Main.Controls.Add(this.panel2B_Close);
      this.panel2B_0Main.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel2B_0Main.Location = new System.Drawing.Point(0, 463);
      this.panel2B_0Main.Name = "panel2B_0Main";
      this.panel2B_0Main.Size = new System.Drawing.Size(1069, 28);
      this.panel2B_0Main.TabIndex = 12;
      // 
      // panel2B_Close
      // 
      this.panel2B_Close.BackColor = System.Drawing.Color.LightGray;
      this.panel2B_Close.Controls.Add(this.btn_Close);
      this.panel2B_Close.Dock = System.Windows.Forms.DockStyle.Right;
      this.panel2B_Close.Location = new System.Drawing.Point(895, 0);
      this.panel2B_Close.Name = "panel2B_Close";
      this.panel2B_Close.Size = new System.Drawing.Size(174, 28);
      this.panel2B_Close.TabIndex = 1;
      // 
      // btn_Close
      // 
      this.btn_Close.BackColor = System.Drawing.Color.LightGray;
      this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Close.Dock = System.Windows.Forms.DockStyle.Right;
      this.btn_Close.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btn_Close.Location = new System.Drawing.Point(124, 0);
      this.btn_Close.Name = "btn_Close";
      this.btn_Close.Size = new System.Drawing.Size(50, 28);
      this.btn_Close.TabIndex = 1;
      this.btn_Close.TabStop = false;
      this.btn_Close.Text = "Close";
      this.btn_Close.UseVisualStyleBackColor = false;
      this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
      // 
      // panel1T1
      // 
      this.panel1T1.BackColor = System.Drawing.SystemColors.Control;
      this.panel1T1.Controls.Add(this.labMemo);
      this.panel1T1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1T1.Location = new System.Drawing.Point(0, 0);
      this.panel1T1.Name = "panel1T1";
      this.panel1T1.Size = new System.Drawing.Size(1069, 28);
      this.panel1T1.TabIndex = 11;
      // 
      // panelEditorButton
      // 
      this.panelEditorButton.Controls.Add(this.txtAvgPx);
      this.panelEditorButton.Controls.Add(this.button1);
      this.panelEditorButton.Controls.Add(this.chkShowInvalid);
      this.panelEditorButton.Controls.Add(this.btnDel);
      this.panelEditorButton.Controls.Add(this.btnUpd);
      this.panelEditorButton.Controls.Add(this.btnAdd);
      this.panelEditorButton.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelEditorButton.Location = new System.Drawing.Point(0, 101);
      this.panelEditorButton.Name = "panelEditorButton";
      this.panelEditorButton.Size = new System.Drawing.Size(1069, 49);
      this.panelEditorButton.TabIndex = 16;
      // 
      // txtAvgPx
      // 
      this.txtAvgPx.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtAvgPx.Location = new System.Drawing.Point(439, 10);
      this.txtAvgPx.Name = "txtAvgPx";
      this.txtAvgPx.Size = new System.Drawing.Size(525, 22);
      this.txtAvgPx.TabIndex = 7;
      // 
      // button1
      // 
      this.button1.BackColor = System.Drawing.SystemColors.Control;
      this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.button1.ForeColor = System.Drawing.Color.Maroon;
      this.button1.Location = new System.Drawing.Point(347, 6);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(86, 34);
      this.button1.TabIndex = 6;
      this.button1.Text = "計算均價";
      this.button1.UseVisualStyleBackColor = false;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // chkShowInvalid
      // 
      this.chkShowInvalid.AutoSize = true;
      this.chkShowInvalid.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
      this.chkShowInvalid.Location = new System.Drawing.Point(970, 26);
      this.chkShowInvalid.Name = "chkShowInvalid";
      this.chkShowInvalid.Size = new System.Drawing.Size(87, 17);
      this.chkShowInvalid.TabIndex = 3;
      this.chkShowInvalid.Text = "show invalid";
      this.chkShowInvalid.UseVisualStyleBackColor = true;
      this.chkShowInvalid.CheckedChanged += new System.EventHandler(this.chkShowInvalid_CheckedChanged);
      // 
      // panelEditorContentL
      // 
      this.panelEditorContentL.Controls.Add(this.txtLeg2Px);
      this.panelEditorContentL.Controls.Add(this.lblLeg2Px);
      this.panelEditorContentL.Controls.Add(this.txtLeg1Px);
      this.panelEditorContentL.Controls.Add(this.lblLeg1Px);
      this.panelEditorContentL.Controls.Add(this.labSecOrderID);
      this.panelEditorContentL.Controls.Add(this.label2);
      this.panelEditorContentL.Controls.Add(this.labelExecID);
      this.panelEditorContentL.Controls.Add(this.labOrderID);
      this.panelEditorContentL.Controls.Add(this.label9);
      this.panelEditorContentL.Controls.Add(this.txbPrice);
      this.panelEditorContentL.Controls.Add(this.txbShares);
      this.panelEditorContentL.Controls.Add(this.label8);
      this.panelEditorContentL.Controls.Add(this.label7);
      this.panelEditorContentL.Controls.Add(this.label6);
      this.panelEditorContentL.Controls.Add(this.labBeforeInfo);
      this.panelEditorContentL.Dock = System.Windows.Forms.DockStyle.Left;
      this.panelEditorContentL.Location = new System.Drawing.Point(0, 150);
      this.panelEditorContentL.Name = "panelEditorContentL";
      this.panelEditorContentL.Size = new System.Drawing.Size(290, 313);
      this.panelEditorContentL.TabIndex = 17;
      // 
      // txtLeg2Px
      // 
      this.txtLeg2Px.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
      this.txtLeg2Px.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtLeg2Px.Location = new System.Drawing.Point(124, 228);
      this.txtLeg2Px.Name = "txtLeg2Px";
      this.txtLeg2Px.Size = new System.Drawing.Size(134, 26);
      this.txtLeg2Px.TabIndex = 260;
      // 
      // lblLeg2Px
      // 
      this.lblLeg2Px.AutoSize = true;
      this.lblLeg2Px.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblLeg2Px.Location = new System.Drawing.Point(45, 230);
      this.lblLeg2Px.Name = "lblLeg2Px";
      this.lblLeg2Px.Size = new System.Drawing.Size(70, 20);
      this.lblLeg2Px.TabIndex = 259;
      this.lblLeg2Px.Text = "Leg2Price";
      // 
      // txtLeg1Px
      // 
      this.txtLeg1Px.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
      this.txtLeg1Px.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtLeg1Px.Location = new System.Drawing.Point(124, 192);
      this.txtLeg1Px.Name = "txtLeg1Px";
      this.txtLeg1Px.Size = new System.Drawing.Size(134, 26);
      this.txtLeg1Px.TabIndex = 258;
      // 
      // lblLeg1Px
      // 
      this.lblLeg1Px.AutoSize = true;
      this.lblLeg1Px.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblLeg1Px.Location = new System.Drawing.Point(45, 194);
      this.lblLeg1Px.Name = "lblLeg1Px";
      this.lblLeg1Px.Size = new System.Drawing.Size(70, 20);
      this.lblLeg1Px.TabIndex = 257;
      this.lblLeg1Px.Text = "Leg1Price";
      // 
      // labSecOrderID
      // 
      this.labSecOrderID.BackColor = System.Drawing.SystemColors.HighlightText;
      this.labSecOrderID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.labSecOrderID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labSecOrderID.Location = new System.Drawing.Point(124, 98);
      this.labSecOrderID.Name = "labSecOrderID";
      this.labSecOrderID.Size = new System.Drawing.Size(134, 25);
      this.labSecOrderID.TabIndex = 256;
      this.labSecOrderID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label2.Location = new System.Drawing.Point(36, 98);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(79, 20);
      this.label2.TabIndex = 255;
      this.label2.Text = "SecOrderID";
      // 
      // labelExecID
      // 
      this.labelExecID.BackColor = System.Drawing.SystemColors.HighlightText;
      this.labelExecID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.labelExecID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelExecID.Location = new System.Drawing.Point(124, 66);
      this.labelExecID.Name = "labelExecID";
      this.labelExecID.Size = new System.Drawing.Size(134, 25);
      this.labelExecID.TabIndex = 254;
      this.labelExecID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // labOrderID
      // 
      this.labOrderID.BackColor = System.Drawing.SystemColors.HighlightText;
      this.labOrderID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.labOrderID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labOrderID.Location = new System.Drawing.Point(124, 33);
      this.labOrderID.Name = "labOrderID";
      this.labOrderID.Size = new System.Drawing.Size(134, 25);
      this.labOrderID.TabIndex = 253;
      this.labOrderID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label9.Location = new System.Drawing.Point(63, 67);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(52, 20);
      this.label9.TabIndex = 6;
      this.label9.Text = "ExecID";
      // 
      // txbPrice
      // 
      this.txbPrice.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
      this.txbPrice.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txbPrice.Location = new System.Drawing.Point(124, 126);
      this.txbPrice.MaxLength = 20;
      this.txbPrice.Name = "txbPrice";
      this.txbPrice.Size = new System.Drawing.Size(134, 26);
      this.txbPrice.TabIndex = 4;
      // 
      // txbShares
      // 
      this.txbShares.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
      this.txbShares.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txbShares.Location = new System.Drawing.Point(124, 159);
      this.txbShares.Name = "txbShares";
      this.txbShares.Size = new System.Drawing.Size(134, 26);
      this.txbShares.TabIndex = 5;
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label8.Location = new System.Drawing.Point(43, 161);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(75, 20);
      this.label8.TabIndex = 3;
      this.label8.Text = "LastShares";
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label7.Location = new System.Drawing.Point(51, 128);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(64, 20);
      this.label7.TabIndex = 2;
      this.label7.Text = "LastPrice";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label6.Location = new System.Drawing.Point(63, 34);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(55, 20);
      this.label6.TabIndex = 1;
      this.label6.Text = "OrderID";
      // 
      // labBeforeInfo
      // 
      this.labBeforeInfo.AutoSize = true;
      this.labBeforeInfo.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labBeforeInfo.Location = new System.Drawing.Point(3, 3);
      this.labBeforeInfo.Name = "labBeforeInfo";
      this.labBeforeInfo.Size = new System.Drawing.Size(65, 22);
      this.labBeforeInfo.TabIndex = 0;
      this.labBeforeInfo.Text = "<Edit>";
      // 
      // panelEditorContentR
      // 
      this.panelEditorContentR.Controls.Add(this.c1FlexGridDetail);
      this.panelEditorContentR.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelEditorContentR.Location = new System.Drawing.Point(290, 150);
      this.panelEditorContentR.Name = "panelEditorContentR";
      this.panelEditorContentR.Size = new System.Drawing.Size(779, 313);
      this.panelEditorContentR.TabIndex = 18;
      // 
      // c1FlexGridDetail
      // 
      this.c1FlexGridDetail.AllowEditing = false;
      this.c1FlexGridDetail.AutoResize = false;
      this.c1FlexGridDetail.BackColor = System.Drawing.SystemColors.Window;
      this.c1FlexGridDetail.ColumnInfo = "10,0,0,0,0,90,Columns:";
      this.c1FlexGridDetail.Dock = System.Windows.Forms.DockStyle.Fill;
      this.c1FlexGridDetail.ExtendLastCol = true;
      this.c1FlexGridDetail.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
      this.c1FlexGridDetail.ForeColor = System.Drawing.SystemColors.WindowText;
      this.c1FlexGridDetail.Location = new System.Drawing.Point(0, 0);
      this.c1FlexGridDetail.Name = "c1FlexGridDetail";
      this.c1FlexGridDetail.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
      this.c1FlexGridDetail.Size = new System.Drawing.Size(779, 313);
      this.c1FlexGridDetail.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGridDetail.Styles"));
      this.c1FlexGridDetail.TabIndex = 3;
      this.c1FlexGridDetail.Click += new System.EventHandler(this.c1FlexGridDetail_Click);
      // 
      // frmEditER
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1069, 491);
      this.Controls.Add(this.panelEditorContentR);
      this.Controls.Add(this.panelEditorContentL);
      this.Controls.Add(this.panelEditorButton);
      this.Controls.Add(this.splitterT3);
      this.Controls.Add(this.panel1T2);
      this.Controls.Add(this.panel2B_0Main);
      this.Controls.Add(this.panel1T1);
      this.KeyPreview = true;
      this.Name = "frmEditER";
      this.Text = "[ EER ] Edit Execution Report ";
      this.Load += new System.EventHandler(this.frmEditER_Load);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmEditER_KeyDown);
      this.panel1T2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridOrderID)).EndInit();
      this.panel2B_0Main.ResumeLayout(false);
      this.panel2B_0Main.PerformLayout();
      this.panel2B_Close.ResumeLayout(false);
      this.panel1T1.ResumeLayout(false);
      this.panelEditorButton.ResumeLayout(false);
      this.panelEditorButton.PerformLayout();
      this.panelEditorContentL.ResumeLayout(false);
      this.panelEditorContentL.PerformLayout();
      this.panelEditorContentR.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDetail)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
