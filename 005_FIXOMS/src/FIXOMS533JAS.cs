/*
 * Drives a window over the shared Global.DtOrderManual table of manual orders. Four DataViews on
 * that table feed four grids on tabs: every row, rows in a pending status, rows owned by the
 * logged-in trader, and unowned rows. The row picked in any grid is looked up by its three-part
 * key and copied into a read-only detail panel. Action buttons work on the selected rows of the
 * visible tab: Accept and Park enqueue FIXBodyMaker messages on ConnJas1Svr.queUp and then call
 * areSendMsg.Set(), Deal hands rows to Global.CallBRIVATIXOrde, and Reject, Done for Day,
 * Unsolicited Cancel and Edit ER pass the selection to other forms. A one-second timer turns the
 * pending and park counts held by FIXParser into blinking labels, while layout, sort and column
 * styles are loaded in Load and written back in Closed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;
using System.Collections.Generic;
using FIXOMS.util;

namespace FIXOMS
{
    /// <summary>
    /// Form holding the manual-order views. The grids and DataViews are set up only in
    /// FIXOMS533_Load, so the DataView fields are null until Load has run. dvFilter checks each
    /// view for null and logs instead of throwing.
    /// </summary>
    public class FIXOMS533JAS : System.Windows.Forms.Form
    {
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        internal System.Windows.Forms.Label lblText;
        internal System.Windows.Forms.Label lblExpireDate;
        internal System.Windows.Forms.Label lblTimeInForce;
        internal System.Windows.Forms.Label lblAccount;
        internal System.Windows.Forms.Button btn_Close;
        internal System.Windows.Forms.Label label5;
        internal System.Windows.Forms.Button btnSearch;
        internal System.Windows.Forms.Button btnALL;
        internal System.Windows.Forms.ComboBox comName;
        internal System.Windows.Forms.ComboBox comValue;
        private System.Windows.Forms.Panel panel1T_0Main;
        private System.Windows.Forms.Panel panel2B_0Main;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel3Detail;
        private System.Windows.Forms.Panel panel4Grid;
        private System.Windows.Forms.Panel panel1T_L1;
        private System.Windows.Forms.Panel panel2B_L2;
        private System.Windows.Forms.Panel panel2B_L1;
        private System.Windows.Forms.Panel panel2B_Close;
        private System.Windows.Forms.StatusBar stbMsg;
        internal System.Windows.Forms.Label label11;
        internal System.Windows.Forms.Button btnDoneForDay;
        internal System.Windows.Forms.Button btnEditER;
        internal System.Windows.Forms.ComboBox comType;
        internal System.Windows.Forms.TextBox txtOrigTransactTime;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid_Pending;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageAll;
        private System.Windows.Forms.TabPage tabPagePending;
        private System.Windows.Forms.Panel panel4Grid_P_Grid;
        private System.Windows.Forms.Panel panel4Grid_P_Top;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TabPage tabPageOrder;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid_Order;
        private System.Windows.Forms.Panel panel4Grid_P_Top_Order;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Panel panel2;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid3;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label16;
        internal System.Windows.Forms.Label label12;
        internal System.Windows.Forms.Label lblPrice;
        internal System.Windows.Forms.Label lblOrdType;
        internal System.Windows.Forms.Label lblOrderQty;
        internal System.Windows.Forms.Label lblSide;
        internal System.Windows.Forms.Label lblStockID;
        internal System.Windows.Forms.Label lblAcceptDate;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.Label label3;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label lblSenderCompID;
        internal System.Windows.Forms.Label lblSenderSubID;
        internal System.Windows.Forms.Label lblQFIINo;
        internal System.Windows.Forms.Label lblOrderID;
        internal System.Windows.Forms.Label lblExecInst;
        private System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Label label18;
        internal System.Windows.Forms.Label label20;
        internal System.Windows.Forms.Label label7;
        internal System.Windows.Forms.Label label21;
        internal System.Windows.Forms.Label lblTransactTime;
        internal System.Windows.Forms.Label label22;
        internal System.Windows.Forms.TextBox txtInstruction;
        internal System.Windows.Forms.Label label25;
        private System.Windows.Forms.TabPage tabPagePark;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid_Park;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnUnsolicitedCancel;

        /// <summary>
        /// Base row filter, copied from FIXOMS.F500.Orders.filterManual when the form instance is
        /// created. GetFilter starts every rebuilt filter from this copy, so later changes to
        /// filterManual do not reach an open form.
        /// </summary>
        private string thisFilterBase = FIXOMS.F500.Orders.filterManual;
        /// <summary>
        /// Combined filter made of the base filter, the search clause and the third clause, joined
        /// by GetFilter. Every per-tab suffix below is appended to it, and those suffixes begin
        /// with "and", so the combined filter must be a non-empty expression for the result to
        /// parse.
        /// </summary>
        private string thisFilter = FIXOMS.F500.Orders.filterManual;
        /// <summary>
        /// Per-tab suffixes. Each one includes RowStatusID &gt;= 0, so rows with a negative
        /// RowStatusID never appear on any tab.
        /// </summary>
        private string strFilter_ALL_D = " and (RowStatusID >= 0)";
        /// <summary>
        /// Pending tab: OrdStatus A, E or 6, which FIX defines as Pending New, Pending Replace and
        /// Pending Cancel.
        /// </summary>
        private string strFilter_Pending_D = " and (OrdStatus='A' or OrdStatus='E' or OrdStatus='6') and (RowStatusID >= 0)";
        /// <summary>
        /// Order tab: rows whose Trader equals the client ID. The ID is read once, in the field
        /// initializer when the form is constructed, so it must be set before the form is created.
        /// </summary>
        private string strFilter_Order_D = " and (Trader='" + Global.ConnData.ClientID + "') and (RowStatusID >= 0)";
        /// <summary>
        /// Park tab: rows with an empty Trader in any of the listed statuses.
        /// </summary>
        private string strFilter_Park_D = "and (OrdStatus='0' or OrdStatus='1'or OrdStatus='2'or OrdStatus='3'or OrdStatus='4'or OrdStatus='5'or OrdStatus='6'or OrdStatus='7'or OrdStatus='8'or OrdStatus='9'or OrdStatus='D' or OrdStatus='E') and Trader='' and (RowStatusID >= 0)";
        /// <summary>
        /// Combined filters built in FIXOMS533_Load from the suffixes. dvFilter does not update
        /// them, so strFilter_Pending, which ChkPending reads, keeps its Load-time value even after
        /// a search.
        /// </summary>
        private string strFilter_ALL;
        private string strFilter_Pending;
        private string strFilter_Order;
        private string strFilter_Park;
        /// <summary>
        /// Search clause set by btnSearch_Click and cleared by btnALL_Click. An empty string means
        /// no search.
        /// </summary>
        private string filterSearch = "";
        private string filterShowCxlReplaceReject = "";

               /// <summary>
               /// Required designer variable.
               /// </summary>
               private System.ComponentModel.Container components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        internal System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labCheckPending;
        private System.Windows.Forms.Timer timChkStus;
        private System.Windows.Forms.Label labCheckPark;
        /// <summary>
        /// Blink state for the two header labels. NoticeColor picks which red/yellow pair is drawn
        /// next. Count is the latest count and CountPre the count recorded at the last change.
        /// NoticeClick is set when the user clicks the label, which freezes the blink until the
        /// count changes.
        /// </summary>
        private bool PendingNoticeColor = true;
        private int PendingCount = 0;
        private int PendingCountPre;
        private bool PendingNoticeClick = false;
        private bool ParkNoticeColor = true;
        private bool ParkNoticeClick = false;
        private int ParkCount = 0;
        private int ParkCountPre;
        internal System.Windows.Forms.TextBox txbReSendDataID;
        private System.Windows.Forms.CheckBox ckbSound;
        private System.Windows.Forms.Label labSide;
        private System.Windows.Forms.Label labOrdType;
        /// <summary>
        /// Static lookup table shared by every instance of the form. FIXOMS533_Load fills it
        /// through DbHelper.Mapping_DT, and comName_SelectedIndexChanged uses it as the value list
        /// when TimeInForce is chosen.
        /// </summary>
        public static DataTable dtTimeInForce = new DataTable("TimeInForce");

        /// <summary>
        /// The table row behind the last grid selection, or null. Rows.Find returns the row object
        /// held in the table, so Update_SelChange shows the latest values each time it re-reads
        /// this row.
        /// </summary>
        public DataRow drRowSelected = null;
        /// <summary>
        /// Default sort for all four views, highest ReSendDataID first. SetSort falls back to it
        /// when no custom sort is stored.
        /// </summary>
        public string SortDefault = "ReSendDataID Desc";
        /// <summary>
        /// Keys in the form "OrderID,AcceptDate" for rows already seen by
        /// c1FlexGrid1_AfterDataRefresh. FIXOMS533_Load creates it, and keys are only ever added.
        /// </summary>
        private ArrayList MOrderPK;
        private Label lblEnv;
        private Label lblIsConnected;
        /// <summary>
        /// Four views over the same Global.DtOrderManual table, one per tab. Each view keeps its
        /// own RowFilter and Sort, so a change to the table appears on every tab whose filter
        /// matches the row.
        /// </summary>
        private DataView dvMO;
        private DataView dvMOPending;
        private DataView dvMOOrder;
        private DataView dvMOPark;
        private TextBox labOrderID;
        private TextBox labRealAccount;
        private TextBox labAccount;
        private TextBox labSubAccount;
        private TextBox labClOrdID;
        private TextBox labOrigClOrdID;
        private TextBox labMessage;
        private TextBox labStockID;
        private TextBox labSenderCompID;
        private TextBox labDeliverToCompID;
        private TextBox labDeliverToSubID;
        private TextBox labSenderSubID;
        private TextBox labTrader;
        private TextBox labAcceptDate;
        private TextBox labExecInst;
        private Panel panel3Detail_T0;
        private Button btnReplaceInfo;
        private Panel panel3Detail_TL1;
        internal Button btnPark;
        internal Button btnDeal;
        internal Button btnAccept;
        internal Button btnReject;
        private TextBox labTransactTime;
        private TextBox labPositionEffect;
        private TextBox labCompID;
        private TextBox labSecSenderCompID;
        private TextBox labCompName;
        private TextBox labTimeInForce;
        private TextBox labPrice;
        private TextBox labOrderQty;
        private TextBox labExpireDate;
        private TextBox labExpireTime;
        /// <summary>
        /// Delegate built once in the constructor, so Invk_Message can marshal status-bar text to
        /// the UI thread without creating a new delegate on each call.
        /// </summary>
        private FIXOMS533JAS.dlg_Message CallBack_Message;
        private CheckBox chkTopMost;
        /// <summary>
        /// Grid row under the pointer at the last MouseDown, -1 until the first press. MouseMove
        /// compares against it to detect when a drag enters a new row. The Pending index is shared
        /// by the Pending and Order grids.
        /// </summary>
        private int idxMouseDownRowALL = -1;
        private int idxMouseDownRowPending = -1;
        /// <summary>
        /// Set by ChkPending and read by tabControl1_DrawItem, which paints the Pending tab bold
        /// red on green while it is true.
        /// </summary>
        private bool PendingFlag = false;
        private delegate void dlg_Message(string msg);

		/// <summary>
		/// Subscribes to three Global events, so every open instance of this form receives them.
		/// </summary>
		public FIXOMS533JAS()
		{
			InitializeComponent();
            CallBack_Message = new dlg_Message(Load_Message);
            Global.evnCallBRIVATIXOrder += new Global.dlgBRIVATIXOrder(Global_evnCallBRIVATIXOrder);
            Global.evnUIManualOrder_CurOrderID += new Global.dlgUIManualOrder_CurOrderID(Global_evnUIManualOrder_CurOrderID);
            Global.evnOrderPark += new Global.dlgOrderPark(Global_evnOrderPark);
            tabControl1.TabPages[0].Select();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// Builds the layout: a top strip with search controls and actions, a tab control holding
        /// the All, Pending, Order and Park grids in that order, a detail group box of read-only
        /// fields, and a bottom status strip. Tab order matters, because tabControl1_DrawItem
        /// treats index 1 as Pending and ProcessCmdKey maps Alt+1 to Alt+4 onto indexes 0 to 3. The
        /// tab control is owner-drawn. timChkStus is enabled at a 1000 ms interval, so its Tick
        /// runs every second once the form's message loop is running.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FIXOMS533JAS));
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1T_0Main = new System.Windows.Forms.Panel();
            this.lblIsConnected = new System.Windows.Forms.Label();
            this.labCheckPark = new System.Windows.Forms.Label();
            this.labCheckPending = new System.Windows.Forms.Label();
            this.panel1T_L1 = new System.Windows.Forms.Panel();
            this.chkTopMost = new System.Windows.Forms.CheckBox();
            this.lblEnv = new System.Windows.Forms.Label();
            this.btnUnsolicitedCancel = new System.Windows.Forms.Button();
            this.ckbSound = new System.Windows.Forms.CheckBox();
            this.btnDoneForDay = new System.Windows.Forms.Button();
            this.btnEditER = new System.Windows.Forms.Button();
            this.comType = new System.Windows.Forms.ComboBox();
            this.comValue = new System.Windows.Forms.ComboBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnALL = new System.Windows.Forms.Button();
            this.comName = new System.Windows.Forms.ComboBox();
            this.lblAccount = new System.Windows.Forms.Label();
            this.lblText = new System.Windows.Forms.Label();
            this.lblExpireDate = new System.Windows.Forms.Label();
            this.lblTimeInForce = new System.Windows.Forms.Label();
            this.btn_Close = new System.Windows.Forms.Button();
            this.panel2B_0Main = new System.Windows.Forms.Panel();
            this.panel2B_L2 = new System.Windows.Forms.Panel();
            this.stbMsg = new System.Windows.Forms.StatusBar();
            this.panel2B_L1 = new System.Windows.Forms.Panel();
            this.txtOrigTransactTime = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel2B_Close = new System.Windows.Forms.Panel();
            this.txbReSendDataID = new System.Windows.Forms.TextBox();
            this.panel3Detail = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labExpireTime = new System.Windows.Forms.TextBox();
            this.labExpireDate = new System.Windows.Forms.TextBox();
            this.labTimeInForce = new System.Windows.Forms.TextBox();
            this.labPrice = new System.Windows.Forms.TextBox();
            this.labOrderQty = new System.Windows.Forms.TextBox();
            this.labCompName = new System.Windows.Forms.TextBox();
            this.labCompID = new System.Windows.Forms.TextBox();
            this.labSecSenderCompID = new System.Windows.Forms.TextBox();
            this.labPositionEffect = new System.Windows.Forms.TextBox();
            this.labTransactTime = new System.Windows.Forms.TextBox();
            this.labAcceptDate = new System.Windows.Forms.TextBox();
            this.labExecInst = new System.Windows.Forms.TextBox();
            this.labTrader = new System.Windows.Forms.TextBox();
            this.labDeliverToCompID = new System.Windows.Forms.TextBox();
            this.labDeliverToSubID = new System.Windows.Forms.TextBox();
            this.labSenderSubID = new System.Windows.Forms.TextBox();
            this.labSenderCompID = new System.Windows.Forms.TextBox();
            this.labStockID = new System.Windows.Forms.TextBox();
            this.labMessage = new System.Windows.Forms.TextBox();
            this.labOrigClOrdID = new System.Windows.Forms.TextBox();
            this.labClOrdID = new System.Windows.Forms.TextBox();
            this.labSubAccount = new System.Windows.Forms.TextBox();
            this.labAccount = new System.Windows.Forms.TextBox();
            this.labRealAccount = new System.Windows.Forms.TextBox();
            this.labOrderID = new System.Windows.Forms.TextBox();
            this.txtInstruction = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.lblPrice = new System.Windows.Forms.Label();
            this.lblOrderQty = new System.Windows.Forms.Label();
            this.labOrdType = new System.Windows.Forms.Label();
            this.lblOrdType = new System.Windows.Forms.Label();
            this.labSide = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblOrderID = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.lblExecInst = new System.Windows.Forms.Label();
            this.lblTransactTime = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.lblQFIINo = new System.Windows.Forms.Label();
            this.lblSenderSubID = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.lblSenderCompID = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblSide = new System.Windows.Forms.Label();
            this.lblStockID = new System.Windows.Forms.Label();
            this.lblAcceptDate = new System.Windows.Forms.Label();
            this.panel3Detail_T0 = new System.Windows.Forms.Panel();
            this.btnReplaceInfo = new System.Windows.Forms.Button();
            this.panel3Detail_TL1 = new System.Windows.Forms.Panel();
            this.btnPark = new System.Windows.Forms.Button();
            this.btnDeal = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnReject = new System.Windows.Forms.Button();
            this.panel4Grid = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageAll = new System.Windows.Forms.TabPage();
            this.tabPagePending = new System.Windows.Forms.TabPage();
            this.panel4Grid_P_Grid = new System.Windows.Forms.Panel();
            this.c1FlexGrid_Pending = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel4Grid_P_Top = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.tabPageOrder = new System.Windows.Forms.TabPage();
            this.c1FlexGrid_Order = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel4Grid_P_Top_Order = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.tabPagePark = new System.Windows.Forms.TabPage();
            this.c1FlexGrid_Park = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.c1FlexGrid3 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.timChkStus = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.panel1T_0Main.SuspendLayout();
            this.panel1T_L1.SuspendLayout();
            this.panel2B_0Main.SuspendLayout();
            this.panel2B_L2.SuspendLayout();
            this.panel2B_L1.SuspendLayout();
            this.panel2B_Close.SuspendLayout();
            this.panel3Detail.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel3Detail_T0.SuspendLayout();
            this.panel3Detail_TL1.SuspendLayout();
            this.panel4Grid.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageAll.SuspendLayout();
            this.tabPagePending.SuspendLayout();
            this.panel4Grid_P_Grid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_Pending)).BeginInit();
            this.panel4Grid_P_Top.SuspendLayout();
            this.tabPageOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_Order)).BeginInit();
            this.panel4Grid_P_Top_Order.SuspendLayout();
            this.tabPagePark.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_Park)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid3)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.BackColor = System.Drawing.SystemColors.Window;
            this.c1FlexGrid1.ColumnInfo = "10,0,0,0,0,90,Columns:";
            this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid1.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.c1FlexGrid1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.c1FlexGrid1.Location = new System.Drawing.Point(3, 3);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid1.Size = new System.Drawing.Size(1055, 404);
            this.c1FlexGrid1.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid1.Styles"));
            this.c1FlexGrid1.TabIndex = 0;
            this.c1FlexGrid1.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.c1FlexGrid1_AfterSort);
            this.c1FlexGrid1.SelChange += new System.EventHandler(this.c1FlexGrid1_SelChange);
            this.c1FlexGrid1.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGrid1_AfterDataRefresh);
            this.c1FlexGrid1.Click += new System.EventHandler(this.c1FlexGrid1_Click);
            this.c1FlexGrid1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.c1FlexGrid1_KeyUp);
            this.c1FlexGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid1_MouseDown);
            this.c1FlexGrid1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid1_MouseMove);
            // 
            // panel1T_0Main
            // 
            this.panel1T_0Main.BackColor = System.Drawing.SystemColors.Control;
            this.panel1T_0Main.Controls.Add(this.lblIsConnected);
            this.panel1T_0Main.Controls.Add(this.labCheckPark);
            this.panel1T_0Main.Controls.Add(this.labCheckPending);
            this.panel1T_0Main.Controls.Add(this.panel1T_L1);
            this.panel1T_0Main.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1T_0Main.Location = new System.Drawing.Point(0, 0);
            this.panel1T_0Main.Name = "panel1T_0Main";
            this.panel1T_0Main.Size = new System.Drawing.Size(1069, 67);
            this.panel1T_0Main.TabIndex = 0;
            // 
            // lblIsConnected
            // 
            this.lblIsConnected.AutoSize = true;
            this.lblIsConnected.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIsConnected.Location = new System.Drawing.Point(881, 36);
            this.lblIsConnected.Name = "lblIsConnected";
            this.lblIsConnected.Size = new System.Drawing.Size(62, 24);
            this.lblIsConnected.TabIndex = 110;
            this.lblIsConnected.Text = "None";
            // 
            // labCheckPark
            // 
            this.labCheckPark.AutoSize = true;
            this.labCheckPark.Dock = System.Windows.Forms.DockStyle.Right;
            this.labCheckPark.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCheckPark.Location = new System.Drawing.Point(931, 0);
            this.labCheckPark.Name = "labCheckPark";
            this.labCheckPark.Size = new System.Drawing.Size(53, 24);
            this.labCheckPark.TabIndex = 109;
            this.labCheckPark.Text = "Park";
            this.labCheckPark.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labCheckPark.Click += new System.EventHandler(this.label26_Click);
            // 
            // labCheckPending
            // 
            this.labCheckPending.AutoSize = true;
            this.labCheckPending.Dock = System.Windows.Forms.DockStyle.Right;
            this.labCheckPending.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCheckPending.Location = new System.Drawing.Point(984, 0);
            this.labCheckPending.Name = "labCheckPending";
            this.labCheckPending.Size = new System.Drawing.Size(85, 24);
            this.labCheckPending.TabIndex = 108;
            this.labCheckPending.Text = "Pending";
            this.labCheckPending.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labCheckPending.Click += new System.EventHandler(this.labCheckPending_Click);
            // 
            // panel1T_L1
            // 
            this.panel1T_L1.Controls.Add(this.chkTopMost);
            this.panel1T_L1.Controls.Add(this.lblEnv);
            this.panel1T_L1.Controls.Add(this.btnUnsolicitedCancel);
            this.panel1T_L1.Controls.Add(this.ckbSound);
            this.panel1T_L1.Controls.Add(this.btnDoneForDay);
            this.panel1T_L1.Controls.Add(this.btnEditER);
            this.panel1T_L1.Controls.Add(this.comType);
            this.panel1T_L1.Controls.Add(this.comValue);
            this.panel1T_L1.Controls.Add(this.btnSearch);
            this.panel1T_L1.Controls.Add(this.btnALL);
            this.panel1T_L1.Controls.Add(this.comName);
            this.panel1T_L1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1T_L1.Location = new System.Drawing.Point(0, 0);
            this.panel1T_L1.Name = "panel1T_L1";
            this.panel1T_L1.Size = new System.Drawing.Size(789, 67);
            this.panel1T_L1.TabIndex = 0;
            // 
            // chkTopMost
            // 
            this.chkTopMost.AutoSize = true;
            this.chkTopMost.Checked = true;
            this.chkTopMost.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTopMost.Location = new System.Drawing.Point(404, 36);
            this.chkTopMost.Name = "chkTopMost";
            this.chkTopMost.Size = new System.Drawing.Size(98, 19);
            this.chkTopMost.TabIndex = 242;
            this.chkTopMost.Text = "固定在最上層";
            this.chkTopMost.UseVisualStyleBackColor = true;
            // 
            // lblEnv
            // 
            this.lblEnv.AutoSize = true;
            this.lblEnv.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnv.Location = new System.Drawing.Point(560, 5);
            this.lblEnv.Name = "lblEnv";
            this.lblEnv.Size = new System.Drawing.Size(102, 19);
            this.lblEnv.TabIndex = 241;
            this.lblEnv.Text = "DevelopEnv";
            // 
            // btnUnsolicitedCancel
            // 
            this.btnUnsolicitedCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnUnsolicitedCancel.ForeColor = System.Drawing.Color.DarkRed;
            this.btnUnsolicitedCancel.Location = new System.Drawing.Point(190, 34);
            this.btnUnsolicitedCancel.Name = "btnUnsolicitedCancel";
            this.btnUnsolicitedCancel.Size = new System.Drawing.Size(125, 26);
            this.btnUnsolicitedCancel.TabIndex = 240;
            this.btnUnsolicitedCancel.Text = "Unsolicited Cancel";
            this.btnUnsolicitedCancel.UseVisualStyleBackColor = true;
            this.btnUnsolicitedCancel.Click += new System.EventHandler(this.btnUnsolicitedCancel_Click);
            // 
            // ckbSound
            // 
            this.ckbSound.AutoSize = true;
            this.ckbSound.Checked = true;
            this.ckbSound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbSound.Location = new System.Drawing.Point(404, 5);
            this.ckbSound.Name = "ckbSound";
            this.ckbSound.Size = new System.Drawing.Size(62, 19);
            this.ckbSound.TabIndex = 8;
            this.ckbSound.Text = "Sound";
            this.ckbSound.UseVisualStyleBackColor = true;
            this.ckbSound.CheckedChanged += new System.EventHandler(this.ckbSound_CheckedChanged);
            // 
            // btnDoneForDay
            // 
            this.btnDoneForDay.BackColor = System.Drawing.SystemColors.Control;
            this.btnDoneForDay.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDoneForDay.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDoneForDay.ForeColor = System.Drawing.Color.DarkRed;
            this.btnDoneForDay.Location = new System.Drawing.Point(93, 34);
            this.btnDoneForDay.Name = "btnDoneForDay";
            this.btnDoneForDay.Size = new System.Drawing.Size(90, 26);
            this.btnDoneForDay.TabIndex = 104;
            this.btnDoneForDay.Text = "Done for Day";
            this.btnDoneForDay.UseVisualStyleBackColor = true;
            this.btnDoneForDay.Click += new System.EventHandler(this.btnDoneForDay_Click);
            // 
            // btnEditER
            // 
            this.btnEditER.BackColor = System.Drawing.SystemColors.Control;
            this.btnEditER.Enabled = false;
            this.btnEditER.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEditER.ForeColor = System.Drawing.Color.DarkRed;
            this.btnEditER.Location = new System.Drawing.Point(9, 34);
            this.btnEditER.Name = "btnEditER";
            this.btnEditER.Size = new System.Drawing.Size(79, 26);
            this.btnEditER.TabIndex = 3;
            this.btnEditER.Text = "Edit ER";
            this.btnEditER.UseVisualStyleBackColor = false;
            this.btnEditER.Click += new System.EventHandler(this.btnEditER_Click);
            // 
            // comType
            // 
            this.comType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comType.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comType.Items.AddRange(new object[] {
            "=",
            "<>",
            "like"});
            this.comType.Location = new System.Drawing.Point(105, 5);
            this.comType.Name = "comType";
            this.comType.Size = new System.Drawing.Size(56, 23);
            this.comType.TabIndex = 5;
            // 
            // comValue
            // 
            this.comValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comValue.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comValue.Location = new System.Drawing.Point(161, 5);
            this.comValue.Name = "comValue";
            this.comValue.Size = new System.Drawing.Size(136, 23);
            this.comValue.TabIndex = 2;
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.SystemColors.Control;
            this.btnSearch.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.Location = new System.Drawing.Point(297, 4);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(56, 24);
            this.btnSearch.TabIndex = 3;
            this.btnSearch.Text = "&Search";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnALL
            // 
            this.btnALL.BackColor = System.Drawing.SystemColors.Control;
            this.btnALL.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnALL.Location = new System.Drawing.Point(353, 4);
            this.btnALL.Name = "btnALL";
            this.btnALL.Size = new System.Drawing.Size(40, 24);
            this.btnALL.TabIndex = 4;
            this.btnALL.Text = "ALL";
            this.btnALL.UseVisualStyleBackColor = false;
            this.btnALL.Click += new System.EventHandler(this.btnALL_Click);
            // 
            // comName
            // 
            this.comName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comName.Items.AddRange(new object[] {
            "CompName",
            "CompID",
            "Account",
            "StockID",
            "Side",
            "OrdStatus",
            "OrdType",
            "CumQty",
            "TimeInForce",
            "S.CompID",
            "S.SubID",
            "O/B CompID",
            "O/B SubID",
            "OrderID",
            "ClOrdID",
            "OrigClOrdID"});
            this.comName.Location = new System.Drawing.Point(9, 5);
            this.comName.Name = "comName";
            this.comName.Size = new System.Drawing.Size(96, 23);
            this.comName.TabIndex = 0;
            this.comName.SelectedIndexChanged += new System.EventHandler(this.comName_SelectedIndexChanged);
            // 
            // lblAccount
            // 
            this.lblAccount.AutoSize = true;
            this.lblAccount.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAccount.Location = new System.Drawing.Point(330, 18);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new System.Drawing.Size(50, 15);
            this.lblAccount.TabIndex = 119;
            this.lblAccount.Text = "Account";
            this.lblAccount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblText.Location = new System.Drawing.Point(6, 99);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(58, 15);
            this.lblText.TabIndex = 141;
            this.lblText.Text = "Message";
            this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblExpireDate
            // 
            this.lblExpireDate.AutoSize = true;
            this.lblExpireDate.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExpireDate.Location = new System.Drawing.Point(501, 187);
            this.lblExpireDate.Name = "lblExpireDate";
            this.lblExpireDate.Size = new System.Drawing.Size(67, 15);
            this.lblExpireDate.TabIndex = 136;
            this.lblExpireDate.Text = "ExpireDate";
            this.lblExpireDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTimeInForce
            // 
            this.lblTimeInForce.AutoSize = true;
            this.lblTimeInForce.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimeInForce.Location = new System.Drawing.Point(361, 187);
            this.lblTimeInForce.Name = "lblTimeInForce";
            this.lblTimeInForce.Size = new System.Drawing.Size(76, 15);
            this.lblTimeInForce.TabIndex = 135;
            this.lblTimeInForce.Text = "TimeInForce";
            this.lblTimeInForce.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.Color.LightGray;
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Close.Location = new System.Drawing.Point(10, 0);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(50, 24);
            this.btn_Close.TabIndex = 160;
            this.btn_Close.TabStop = false;
            this.btn_Close.Text = "Close";
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // panel2B_0Main
            // 
            this.panel2B_0Main.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.panel2B_0Main.Controls.Add(this.panel2B_L2);
            this.panel2B_0Main.Controls.Add(this.panel2B_L1);
            this.panel2B_0Main.Controls.Add(this.panel2B_Close);
            this.panel2B_0Main.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2B_0Main.Location = new System.Drawing.Point(0, 768);
            this.panel2B_0Main.Name = "panel2B_0Main";
            this.panel2B_0Main.Size = new System.Drawing.Size(1069, 26);
            this.panel2B_0Main.TabIndex = 4;
            // 
            // panel2B_L2
            // 
            this.panel2B_L2.Controls.Add(this.stbMsg);
            this.panel2B_L2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2B_L2.Location = new System.Drawing.Point(216, 0);
            this.panel2B_L2.Name = "panel2B_L2";
            this.panel2B_L2.Size = new System.Drawing.Size(456, 26);
            this.panel2B_L2.TabIndex = 1;
            // 
            // stbMsg
            // 
            this.stbMsg.Location = new System.Drawing.Point(0, -6);
            this.stbMsg.Name = "stbMsg";
            this.stbMsg.Size = new System.Drawing.Size(456, 32);
            this.stbMsg.TabIndex = 0;
            // 
            // panel2B_L1
            // 
            this.panel2B_L1.BackColor = System.Drawing.SystemColors.Control;
            this.panel2B_L1.Controls.Add(this.txtOrigTransactTime);
            this.panel2B_L1.Controls.Add(this.label5);
            this.panel2B_L1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2B_L1.Location = new System.Drawing.Point(0, 0);
            this.panel2B_L1.Name = "panel2B_L1";
            this.panel2B_L1.Size = new System.Drawing.Size(216, 26);
            this.panel2B_L1.TabIndex = 0;
            this.panel2B_L1.TabStop = true;
            // 
            // txtOrigTransactTime
            // 
            this.txtOrigTransactTime.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtOrigTransactTime.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOrigTransactTime.Location = new System.Drawing.Point(90, 3);
            this.txtOrigTransactTime.Name = "txtOrigTransactTime";
            this.txtOrigTransactTime.ReadOnly = true;
            this.txtOrigTransactTime.Size = new System.Drawing.Size(122, 21);
            this.txtOrigTransactTime.TabIndex = 166;
            this.txtOrigTransactTime.TabStop = false;
            this.txtOrigTransactTime.Text = "0000/00/00-00:00:00";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(-2, 1);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, 23);
            this.label5.TabIndex = 164;
            this.label5.Text = "OrigTransTime";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel2B_Close
            // 
            this.panel2B_Close.BackColor = System.Drawing.Color.LightGray;
            this.panel2B_Close.Controls.Add(this.txbReSendDataID);
            this.panel2B_Close.Controls.Add(this.btn_Close);
            this.panel2B_Close.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2B_Close.Location = new System.Drawing.Point(672, 0);
            this.panel2B_Close.Name = "panel2B_Close";
            this.panel2B_Close.Size = new System.Drawing.Size(397, 26);
            this.panel2B_Close.TabIndex = 2;
            // 
            // txbReSendDataID
            // 
            this.txbReSendDataID.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txbReSendDataID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txbReSendDataID.Location = new System.Drawing.Point(306, 3);
            this.txbReSendDataID.Name = "txbReSendDataID";
            this.txbReSendDataID.ReadOnly = true;
            this.txbReSendDataID.Size = new System.Drawing.Size(88, 21);
            this.txbReSendDataID.TabIndex = 238;
            this.txbReSendDataID.TabStop = false;
            // 
            // panel3Detail
            // 
            this.panel3Detail.AutoScroll = true;
            this.panel3Detail.BackColor = System.Drawing.SystemColors.Control;
            this.panel3Detail.Controls.Add(this.groupBox1);
            this.panel3Detail.Controls.Add(this.panel3Detail_T0);
            this.panel3Detail.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3Detail.Location = new System.Drawing.Point(0, 505);
            this.panel3Detail.Name = "panel3Detail";
            this.panel3Detail.Size = new System.Drawing.Size(1069, 263);
            this.panel3Detail.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labExpireTime);
            this.groupBox1.Controls.Add(this.labExpireDate);
            this.groupBox1.Controls.Add(this.labTimeInForce);
            this.groupBox1.Controls.Add(this.labPrice);
            this.groupBox1.Controls.Add(this.labOrderQty);
            this.groupBox1.Controls.Add(this.labCompName);
            this.groupBox1.Controls.Add(this.labCompID);
            this.groupBox1.Controls.Add(this.labSecSenderCompID);
            this.groupBox1.Controls.Add(this.labPositionEffect);
            this.groupBox1.Controls.Add(this.labTransactTime);
            this.groupBox1.Controls.Add(this.labAcceptDate);
            this.groupBox1.Controls.Add(this.labExecInst);
            this.groupBox1.Controls.Add(this.labTrader);
            this.groupBox1.Controls.Add(this.labDeliverToCompID);
            this.groupBox1.Controls.Add(this.labDeliverToSubID);
            this.groupBox1.Controls.Add(this.labSenderSubID);
            this.groupBox1.Controls.Add(this.labSenderCompID);
            this.groupBox1.Controls.Add(this.labStockID);
            this.groupBox1.Controls.Add(this.labMessage);
            this.groupBox1.Controls.Add(this.labOrigClOrdID);
            this.groupBox1.Controls.Add(this.labClOrdID);
            this.groupBox1.Controls.Add(this.labSubAccount);
            this.groupBox1.Controls.Add(this.labAccount);
            this.groupBox1.Controls.Add(this.labRealAccount);
            this.groupBox1.Controls.Add(this.labOrderID);
            this.groupBox1.Controls.Add(this.txtInstruction);
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.lblExpireDate);
            this.groupBox1.Controls.Add(this.lblTimeInForce);
            this.groupBox1.Controls.Add(this.lblPrice);
            this.groupBox1.Controls.Add(this.lblOrderQty);
            this.groupBox1.Controls.Add(this.labOrdType);
            this.groupBox1.Controls.Add(this.lblOrdType);
            this.groupBox1.Controls.Add(this.labSide);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.lblOrderID);
            this.groupBox1.Controls.Add(this.lblText);
            this.groupBox1.Controls.Add(this.lblAccount);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.lblExecInst);
            this.groupBox1.Controls.Add(this.lblTransactTime);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.lblQFIINo);
            this.groupBox1.Controls.Add(this.lblSenderSubID);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.lblSenderCompID);
            this.groupBox1.Controls.Add(this.Label2);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.lblSide);
            this.groupBox1.Controls.Add(this.lblStockID);
            this.groupBox1.Controls.Add(this.lblAcceptDate);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(0, 43);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1069, 220);
            this.groupBox1.TabIndex = 234;
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // labExpireTime
            // 
            this.labExpireTime.BackColor = System.Drawing.SystemColors.Window;
            this.labExpireTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labExpireTime.Location = new System.Drawing.Point(740, 186);
            this.labExpireTime.Name = "labExpireTime";
            this.labExpireTime.ReadOnly = true;
            this.labExpireTime.Size = new System.Drawing.Size(84, 21);
            this.labExpireTime.TabIndex = 268;
            // 
            // labExpireDate
            // 
            this.labExpireDate.BackColor = System.Drawing.SystemColors.Window;
            this.labExpireDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labExpireDate.Location = new System.Drawing.Point(571, 185);
            this.labExpireDate.Name = "labExpireDate";
            this.labExpireDate.ReadOnly = true;
            this.labExpireDate.Size = new System.Drawing.Size(84, 21);
            this.labExpireDate.TabIndex = 267;
            // 
            // labTimeInForce
            // 
            this.labTimeInForce.BackColor = System.Drawing.SystemColors.Window;
            this.labTimeInForce.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labTimeInForce.Location = new System.Drawing.Point(443, 186);
            this.labTimeInForce.Name = "labTimeInForce";
            this.labTimeInForce.ReadOnly = true;
            this.labTimeInForce.Size = new System.Drawing.Size(52, 21);
            this.labTimeInForce.TabIndex = 266;
            // 
            // labPrice
            // 
            this.labPrice.BackColor = System.Drawing.SystemColors.Window;
            this.labPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labPrice.Location = new System.Drawing.Point(284, 186);
            this.labPrice.Name = "labPrice";
            this.labPrice.ReadOnly = true;
            this.labPrice.Size = new System.Drawing.Size(72, 21);
            this.labPrice.TabIndex = 265;
            // 
            // labOrderQty
            // 
            this.labOrderQty.BackColor = System.Drawing.SystemColors.Window;
            this.labOrderQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labOrderQty.Location = new System.Drawing.Point(199, 186);
            this.labOrderQty.Name = "labOrderQty";
            this.labOrderQty.ReadOnly = true;
            this.labOrderQty.Size = new System.Drawing.Size(48, 21);
            this.labOrderQty.TabIndex = 264;
            // 
            // labCompName
            // 
            this.labCompName.BackColor = System.Drawing.SystemColors.Window;
            this.labCompName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labCompName.Location = new System.Drawing.Point(642, 153);
            this.labCompName.Name = "labCompName";
            this.labCompName.ReadOnly = true;
            this.labCompName.Size = new System.Drawing.Size(129, 21);
            this.labCompName.TabIndex = 267;
            // 
            // labCompID
            // 
            this.labCompID.BackColor = System.Drawing.SystemColors.Window;
            this.labCompID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labCompID.Location = new System.Drawing.Point(642, 124);
            this.labCompID.Name = "labCompID";
            this.labCompID.ReadOnly = true;
            this.labCompID.Size = new System.Drawing.Size(129, 21);
            this.labCompID.TabIndex = 266;
            // 
            // labSecSenderCompID
            // 
            this.labSecSenderCompID.BackColor = System.Drawing.SystemColors.Window;
            this.labSecSenderCompID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labSecSenderCompID.Location = new System.Drawing.Point(642, 97);
            this.labSecSenderCompID.Name = "labSecSenderCompID";
            this.labSecSenderCompID.ReadOnly = true;
            this.labSecSenderCompID.Size = new System.Drawing.Size(129, 21);
            this.labSecSenderCompID.TabIndex = 264;
            // 
            // labPositionEffect
            // 
            this.labPositionEffect.BackColor = System.Drawing.SystemColors.Window;
            this.labPositionEffect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labPositionEffect.Location = new System.Drawing.Point(443, 98);
            this.labPositionEffect.Name = "labPositionEffect";
            this.labPositionEffect.ReadOnly = true;
            this.labPositionEffect.Size = new System.Drawing.Size(75, 21);
            this.labPositionEffect.TabIndex = 263;
            // 
            // labTransactTime
            // 
            this.labTransactTime.BackColor = System.Drawing.SystemColors.Window;
            this.labTransactTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labTransactTime.Location = new System.Drawing.Point(861, 98);
            this.labTransactTime.Name = "labTransactTime";
            this.labTransactTime.ReadOnly = true;
            this.labTransactTime.Size = new System.Drawing.Size(123, 21);
            this.labTransactTime.TabIndex = 260;
            // 
            // labAcceptDate
            // 
            this.labAcceptDate.BackColor = System.Drawing.SystemColors.Window;
            this.labAcceptDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labAcceptDate.Location = new System.Drawing.Point(909, 14);
            this.labAcceptDate.Name = "labAcceptDate";
            this.labAcceptDate.ReadOnly = true;
            this.labAcceptDate.Size = new System.Drawing.Size(84, 21);
            this.labAcceptDate.TabIndex = 261;
            // 
            // labExecInst
            // 
            this.labExecInst.BackColor = System.Drawing.SystemColors.Window;
            this.labExecInst.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labExecInst.Location = new System.Drawing.Point(799, 15);
            this.labExecInst.Name = "labExecInst";
            this.labExecInst.ReadOnly = true;
            this.labExecInst.Size = new System.Drawing.Size(32, 21);
            this.labExecInst.TabIndex = 262;
            // 
            // labTrader
            // 
            this.labTrader.BackColor = System.Drawing.SystemColors.Window;
            this.labTrader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labTrader.Location = new System.Drawing.Point(695, 15);
            this.labTrader.Name = "labTrader";
            this.labTrader.ReadOnly = true;
            this.labTrader.Size = new System.Drawing.Size(58, 21);
            this.labTrader.TabIndex = 261;
            // 
            // labDeliverToCompID
            // 
            this.labDeliverToCompID.BackColor = System.Drawing.SystemColors.Window;
            this.labDeliverToCompID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labDeliverToCompID.Location = new System.Drawing.Point(443, 126);
            this.labDeliverToCompID.Name = "labDeliverToCompID";
            this.labDeliverToCompID.ReadOnly = true;
            this.labDeliverToCompID.Size = new System.Drawing.Size(113, 21);
            this.labDeliverToCompID.TabIndex = 265;
            // 
            // labDeliverToSubID
            // 
            this.labDeliverToSubID.BackColor = System.Drawing.SystemColors.Window;
            this.labDeliverToSubID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labDeliverToSubID.Location = new System.Drawing.Point(443, 153);
            this.labDeliverToSubID.Name = "labDeliverToSubID";
            this.labDeliverToSubID.ReadOnly = true;
            this.labDeliverToSubID.Size = new System.Drawing.Size(113, 21);
            this.labDeliverToSubID.TabIndex = 264;
            // 
            // labSenderSubID
            // 
            this.labSenderSubID.BackColor = System.Drawing.SystemColors.Window;
            this.labSenderSubID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labSenderSubID.Location = new System.Drawing.Point(262, 154);
            this.labSenderSubID.Name = "labSenderSubID";
            this.labSenderSubID.ReadOnly = true;
            this.labSenderSubID.Size = new System.Drawing.Size(107, 21);
            this.labSenderSubID.TabIndex = 263;
            // 
            // labSenderCompID
            // 
            this.labSenderCompID.BackColor = System.Drawing.SystemColors.Window;
            this.labSenderCompID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labSenderCompID.Location = new System.Drawing.Point(263, 126);
            this.labSenderCompID.Name = "labSenderCompID";
            this.labSenderCompID.ReadOnly = true;
            this.labSenderCompID.Size = new System.Drawing.Size(107, 21);
            this.labSenderCompID.TabIndex = 262;
            // 
            // labStockID
            // 
            this.labStockID.BackColor = System.Drawing.SystemColors.Window;
            this.labStockID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labStockID.Location = new System.Drawing.Point(70, 124);
            this.labStockID.Name = "labStockID";
            this.labStockID.ReadOnly = true;
            this.labStockID.Size = new System.Drawing.Size(129, 21);
            this.labStockID.TabIndex = 261;
            // 
            // labMessage
            // 
            this.labMessage.BackColor = System.Drawing.SystemColors.Window;
            this.labMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labMessage.Location = new System.Drawing.Point(70, 98);
            this.labMessage.Name = "labMessage";
            this.labMessage.ReadOnly = true;
            this.labMessage.Size = new System.Drawing.Size(300, 21);
            this.labMessage.TabIndex = 261;
            // 
            // labOrigClOrdID
            // 
            this.labOrigClOrdID.BackColor = System.Drawing.SystemColors.Window;
            this.labOrigClOrdID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labOrigClOrdID.Location = new System.Drawing.Point(861, 152);
            this.labOrigClOrdID.Name = "labOrigClOrdID";
            this.labOrigClOrdID.ReadOnly = true;
            this.labOrigClOrdID.Size = new System.Drawing.Size(124, 21);
            this.labOrigClOrdID.TabIndex = 262;
            // 
            // labClOrdID
            // 
            this.labClOrdID.BackColor = System.Drawing.SystemColors.Window;
            this.labClOrdID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labClOrdID.Location = new System.Drawing.Point(860, 125);
            this.labClOrdID.Name = "labClOrdID";
            this.labClOrdID.ReadOnly = true;
            this.labClOrdID.Size = new System.Drawing.Size(124, 21);
            this.labClOrdID.TabIndex = 261;
            // 
            // labSubAccount
            // 
            this.labSubAccount.BackColor = System.Drawing.SystemColors.Window;
            this.labSubAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labSubAccount.Location = new System.Drawing.Point(550, 16);
            this.labSubAccount.Name = "labSubAccount";
            this.labSubAccount.ReadOnly = true;
            this.labSubAccount.Size = new System.Drawing.Size(98, 21);
            this.labSubAccount.TabIndex = 260;
            // 
            // labAccount
            // 
            this.labAccount.BackColor = System.Drawing.SystemColors.Window;
            this.labAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labAccount.Location = new System.Drawing.Point(382, 16);
            this.labAccount.Name = "labAccount";
            this.labAccount.ReadOnly = true;
            this.labAccount.Size = new System.Drawing.Size(84, 21);
            this.labAccount.TabIndex = 259;
            // 
            // labRealAccount
            // 
            this.labRealAccount.BackColor = System.Drawing.SystemColors.Window;
            this.labRealAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labRealAccount.Location = new System.Drawing.Point(240, 15);
            this.labRealAccount.Name = "labRealAccount";
            this.labRealAccount.ReadOnly = true;
            this.labRealAccount.Size = new System.Drawing.Size(84, 21);
            this.labRealAccount.TabIndex = 258;
            // 
            // labOrderID
            // 
            this.labOrderID.BackColor = System.Drawing.SystemColors.Window;
            this.labOrderID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labOrderID.Location = new System.Drawing.Point(70, 15);
            this.labOrderID.Name = "labOrderID";
            this.labOrderID.ReadOnly = true;
            this.labOrderID.Size = new System.Drawing.Size(100, 21);
            this.labOrderID.TabIndex = 253;
            // 
            // txtInstruction
            // 
            this.txtInstruction.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtInstruction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtInstruction.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInstruction.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtInstruction.Location = new System.Drawing.Point(70, 41);
            this.txtInstruction.Multiline = true;
            this.txtInstruction.Name = "txtInstruction";
            this.txtInstruction.ReadOnly = true;
            this.txtInstruction.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtInstruction.Size = new System.Drawing.Size(923, 50);
            this.txtInstruction.TabIndex = 162;
            this.txtInstruction.TabStop = false;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.Location = new System.Drawing.Point(0, 59);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(64, 15);
            this.label25.TabIndex = 163;
            this.label25.Text = "Instruction";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(669, 187);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(69, 15);
            this.label22.TabIndex = 229;
            this.label22.Text = "ExpireTime";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPrice
            // 
            this.lblPrice.AutoSize = true;
            this.lblPrice.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrice.Location = new System.Drawing.Point(247, 187);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(35, 15);
            this.lblPrice.TabIndex = 196;
            this.lblPrice.Text = "Price";
            this.lblPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblOrderQty
            // 
            this.lblOrderQty.AutoSize = true;
            this.lblOrderQty.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOrderQty.Location = new System.Drawing.Point(145, 187);
            this.lblOrderQty.Name = "lblOrderQty";
            this.lblOrderQty.Size = new System.Drawing.Size(55, 15);
            this.lblOrderQty.TabIndex = 198;
            this.lblOrderQty.Text = "OrderQty";
            this.lblOrderQty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labOrdType
            // 
            this.labOrdType.BackColor = System.Drawing.SystemColors.HighlightText;
            this.labOrdType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labOrdType.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labOrdType.ForeColor = System.Drawing.Color.White;
            this.labOrdType.Location = new System.Drawing.Point(70, 182);
            this.labOrdType.Name = "labOrdType";
            this.labOrdType.Size = new System.Drawing.Size(72, 25);
            this.labOrdType.TabIndex = 238;
            this.labOrdType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOrdType
            // 
            this.lblOrdType.AutoSize = true;
            this.lblOrdType.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOrdType.Location = new System.Drawing.Point(11, 187);
            this.lblOrdType.Name = "lblOrdType";
            this.lblOrdType.Size = new System.Drawing.Size(52, 15);
            this.lblOrdType.TabIndex = 195;
            this.lblOrdType.Text = "OrdType";
            this.lblOrdType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labSide
            // 
            this.labSide.BackColor = System.Drawing.SystemColors.HighlightText;
            this.labSide.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labSide.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labSide.ForeColor = System.Drawing.Color.White;
            this.labSide.Location = new System.Drawing.Point(70, 150);
            this.labSide.Name = "labSide";
            this.labSide.Size = new System.Drawing.Size(72, 25);
            this.labSide.TabIndex = 236;
            this.labSide.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(176, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(62, 15);
            this.label6.TabIndex = 234;
            this.label6.Text = "R.Account";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblOrderID
            // 
            this.lblOrderID.AutoSize = true;
            this.lblOrderID.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOrderID.Location = new System.Drawing.Point(13, 18);
            this.lblOrderID.Name = "lblOrderID";
            this.lblOrderID.Size = new System.Drawing.Size(51, 15);
            this.lblOrderID.TabIndex = 179;
            this.lblOrderID.Text = "OrderID";
            this.lblOrderID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(654, 18);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(43, 15);
            this.label11.TabIndex = 167;
            this.label11.Text = "Trader";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(780, 151);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 15);
            this.label7.TabIndex = 224;
            this.label7.Text = "OrigClOrdID";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(803, 123);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(51, 15);
            this.label21.TabIndex = 223;
            this.label21.Text = "ClOrdID";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblExecInst
            // 
            this.lblExecInst.AutoSize = true;
            this.lblExecInst.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExecInst.Location = new System.Drawing.Point(757, 18);
            this.lblExecInst.Name = "lblExecInst";
            this.lblExecInst.Size = new System.Drawing.Size(38, 15);
            this.lblExecInst.TabIndex = 180;
            this.lblExecInst.Text = "E.Inst";
            this.lblExecInst.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTransactTime
            // 
            this.lblTransactTime.AutoSize = true;
            this.lblTransactTime.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTransactTime.Location = new System.Drawing.Point(771, 99);
            this.lblTransactTime.Name = "lblTransactTime";
            this.lblTransactTime.Size = new System.Drawing.Size(83, 15);
            this.lblTransactTime.TabIndex = 222;
            this.lblTransactTime.Text = "TransactTime";
            this.lblTransactTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(375, 99);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(62, 15);
            this.label20.TabIndex = 219;
            this.label20.Text = "Pos.Effect";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblQFIINo
            // 
            this.lblQFIINo.AutoSize = true;
            this.lblQFIINo.BackColor = System.Drawing.Color.Transparent;
            this.lblQFIINo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQFIINo.Location = new System.Drawing.Point(522, 99);
            this.lblQFIINo.Name = "lblQFIINo";
            this.lblQFIINo.Size = new System.Drawing.Size(114, 15);
            this.lblQFIINo.TabIndex = 184;
            this.lblQFIINo.Text = "SecSenderCompID";
            this.lblQFIINo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSenderSubID
            // 
            this.lblSenderSubID.AutoSize = true;
            this.lblSenderSubID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSenderSubID.Location = new System.Drawing.Point(205, 156);
            this.lblSenderSubID.Name = "lblSenderSubID";
            this.lblSenderSubID.Size = new System.Drawing.Size(52, 15);
            this.lblSenderSubID.TabIndex = 190;
            this.lblSenderSubID.Text = "S.SubID";
            this.lblSenderSubID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(472, 18);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(72, 15);
            this.label18.TabIndex = 217;
            this.label18.Text = "SubAccount";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSenderCompID
            // 
            this.lblSenderCompID.AutoSize = true;
            this.lblSenderCompID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSenderCompID.Location = new System.Drawing.Point(205, 127);
            this.lblSenderCompID.Name = "lblSenderCompID";
            this.lblSenderCompID.Size = new System.Drawing.Size(52, 15);
            this.lblSenderCompID.TabIndex = 200;
            this.lblSenderCompID.Text = "S.Comp";
            this.lblSenderCompID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.Location = new System.Drawing.Point(561, 155);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(75, 15);
            this.Label2.TabIndex = 203;
            this.Label2.Text = "CompName";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(581, 127);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 15);
            this.label12.TabIndex = 211;
            this.label12.Text = "CompID";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(378, 124);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 15);
            this.label3.TabIndex = 207;
            this.label3.Text = "O/B Comp";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(375, 153);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 15);
            this.label4.TabIndex = 209;
            this.label4.Text = "O/B SubID";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSide
            // 
            this.lblSide.AutoSize = true;
            this.lblSide.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSide.Location = new System.Drawing.Point(32, 154);
            this.lblSide.Name = "lblSide";
            this.lblSide.Size = new System.Drawing.Size(32, 15);
            this.lblSide.TabIndex = 193;
            this.lblSide.Text = "Side";
            this.lblSide.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblStockID
            // 
            this.lblStockID.AutoSize = true;
            this.lblStockID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStockID.Location = new System.Drawing.Point(15, 128);
            this.lblStockID.Name = "lblStockID";
            this.lblStockID.Size = new System.Drawing.Size(49, 15);
            this.lblStockID.TabIndex = 205;
            this.lblStockID.Text = "StockID";
            this.lblStockID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAcceptDate
            // 
            this.lblAcceptDate.AutoSize = true;
            this.lblAcceptDate.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAcceptDate.Location = new System.Drawing.Point(837, 18);
            this.lblAcceptDate.Name = "lblAcceptDate";
            this.lblAcceptDate.Size = new System.Drawing.Size(69, 15);
            this.lblAcceptDate.TabIndex = 206;
            this.lblAcceptDate.Text = "AcceptDate";
            this.lblAcceptDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel3Detail_T0
            // 
            this.panel3Detail_T0.BackColor = System.Drawing.SystemColors.Control;
            this.panel3Detail_T0.Controls.Add(this.btnReplaceInfo);
            this.panel3Detail_T0.Controls.Add(this.panel3Detail_TL1);
            this.panel3Detail_T0.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3Detail_T0.Location = new System.Drawing.Point(0, 0);
            this.panel3Detail_T0.Name = "panel3Detail_T0";
            this.panel3Detail_T0.Size = new System.Drawing.Size(1069, 37);
            this.panel3Detail_T0.TabIndex = 170;
            // 
            // btnReplaceInfo
            // 
            this.btnReplaceInfo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReplaceInfo.Location = new System.Drawing.Point(367, 3);
            this.btnReplaceInfo.Name = "btnReplaceInfo";
            this.btnReplaceInfo.Size = new System.Drawing.Size(138, 31);
            this.btnReplaceInfo.TabIndex = 244;
            this.btnReplaceInfo.Text = "Replace Info";
            this.btnReplaceInfo.UseVisualStyleBackColor = true;
            this.btnReplaceInfo.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // panel3Detail_TL1
            // 
            this.panel3Detail_TL1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.panel3Detail_TL1.Controls.Add(this.btnPark);
            this.panel3Detail_TL1.Controls.Add(this.btnDeal);
            this.panel3Detail_TL1.Controls.Add(this.btnAccept);
            this.panel3Detail_TL1.Controls.Add(this.btnReject);
            this.panel3Detail_TL1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3Detail_TL1.Location = new System.Drawing.Point(0, 0);
            this.panel3Detail_TL1.Name = "panel3Detail_TL1";
            this.panel3Detail_TL1.Size = new System.Drawing.Size(361, 37);
            this.panel3Detail_TL1.TabIndex = 169;
            // 
            // btnPark
            // 
            this.btnPark.BackColor = System.Drawing.SystemColors.Control;
            this.btnPark.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPark.ForeColor = System.Drawing.Color.DarkRed;
            this.btnPark.Location = new System.Drawing.Point(291, 5);
            this.btnPark.Name = "btnPark";
            this.btnPark.Size = new System.Drawing.Size(64, 26);
            this.btnPark.TabIndex = 174;
            this.btnPark.Text = "&Park";
            this.btnPark.UseVisualStyleBackColor = false;
            this.btnPark.Click += new System.EventHandler(this.btnPark_Click);
            // 
            // btnDeal
            // 
            this.btnDeal.BackColor = System.Drawing.Color.Khaki;
            this.btnDeal.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeal.ForeColor = System.Drawing.Color.Red;
            this.btnDeal.Location = new System.Drawing.Point(146, 5);
            this.btnDeal.Name = "btnDeal";
            this.btnDeal.Size = new System.Drawing.Size(78, 26);
            this.btnDeal.TabIndex = 173;
            this.btnDeal.Text = "&Deal";
            this.btnDeal.UseVisualStyleBackColor = false;
            this.btnDeal.Click += new System.EventHandler(this.btnDeal_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.BackColor = System.Drawing.SystemColors.Control;
            this.btnAccept.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAccept.ForeColor = System.Drawing.Color.DarkRed;
            this.btnAccept.Location = new System.Drawing.Point(8, 6);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(64, 26);
            this.btnAccept.TabIndex = 0;
            this.btnAccept.Text = "&Accept";
            this.btnAccept.UseVisualStyleBackColor = false;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnReject
            // 
            this.btnReject.BackColor = System.Drawing.SystemColors.Control;
            this.btnReject.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReject.ForeColor = System.Drawing.Color.DarkRed;
            this.btnReject.Location = new System.Drawing.Point(78, 6);
            this.btnReject.Name = "btnReject";
            this.btnReject.Size = new System.Drawing.Size(64, 26);
            this.btnReject.TabIndex = 2;
            this.btnReject.Text = "&Reject";
            this.btnReject.UseVisualStyleBackColor = false;
            this.btnReject.Click += new System.EventHandler(this.btnReject_Click);
            // 
            // panel4Grid
            // 
            this.panel4Grid.Controls.Add(this.tabControl1);
            this.panel4Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4Grid.Location = new System.Drawing.Point(0, 67);
            this.panel4Grid.Name = "panel4Grid";
            this.panel4Grid.Size = new System.Drawing.Size(1069, 438);
            this.panel4Grid.TabIndex = 7;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageAll);
            this.tabControl1.Controls.Add(this.tabPagePending);
            this.tabControl1.Controls.Add(this.tabPageOrder);
            this.tabControl1.Controls.Add(this.tabPagePark);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1069, 438);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem);
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // tabPageAll
            // 
            this.tabPageAll.Controls.Add(this.c1FlexGrid1);
            this.tabPageAll.Location = new System.Drawing.Point(4, 24);
            this.tabPageAll.Name = "tabPageAll";
            this.tabPageAll.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAll.Size = new System.Drawing.Size(1061, 410);
            this.tabPageAll.TabIndex = 0;
            this.tabPageAll.Tag = "0";
            this.tabPageAll.Text = "   ALL   ";
            this.tabPageAll.UseVisualStyleBackColor = true;
            // 
            // tabPagePending
            // 
            this.tabPagePending.BackColor = System.Drawing.Color.LimeGreen;
            this.tabPagePending.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabPagePending.Controls.Add(this.panel4Grid_P_Grid);
            this.tabPagePending.Controls.Add(this.panel4Grid_P_Top);
            this.tabPagePending.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPagePending.ForeColor = System.Drawing.Color.Black;
            this.tabPagePending.Location = new System.Drawing.Point(4, 22);
            this.tabPagePending.Name = "tabPagePending";
            this.tabPagePending.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePending.Size = new System.Drawing.Size(1061, 412);
            this.tabPagePending.TabIndex = 1;
            this.tabPagePending.Tag = "1";
            this.tabPagePending.Text = "Pending";
            this.tabPagePending.UseVisualStyleBackColor = true;
            // 
            // panel4Grid_P_Grid
            // 
            this.panel4Grid_P_Grid.Controls.Add(this.c1FlexGrid_Pending);
            this.panel4Grid_P_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4Grid_P_Grid.Location = new System.Drawing.Point(3, 28);
            this.panel4Grid_P_Grid.Name = "panel4Grid_P_Grid";
            this.panel4Grid_P_Grid.Size = new System.Drawing.Size(1051, 377);
            this.panel4Grid_P_Grid.TabIndex = 3;
            // 
            // c1FlexGrid_Pending
            // 
            this.c1FlexGrid_Pending.BackColor = System.Drawing.SystemColors.Window;
            this.c1FlexGrid_Pending.ColumnInfo = "50,0,0,0,0,90,Columns:";
            this.c1FlexGrid_Pending.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid_Pending.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.c1FlexGrid_Pending.ForeColor = System.Drawing.SystemColors.WindowText;
            this.c1FlexGrid_Pending.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGrid_Pending.Name = "c1FlexGrid_Pending";
            this.c1FlexGrid_Pending.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid_Pending.Size = new System.Drawing.Size(1051, 377);
            this.c1FlexGrid_Pending.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid_Pending.Styles"));
            this.c1FlexGrid_Pending.TabIndex = 1;
            this.c1FlexGrid_Pending.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.c1FlexGrid_Pending_AfterSort);
            this.c1FlexGrid_Pending.SelChange += new System.EventHandler(this.c1FlexGrid_Pending_SelChange);
            this.c1FlexGrid_Pending.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGrid_Pending_AfterDataRefresh);
            this.c1FlexGrid_Pending.Click += new System.EventHandler(this.c1FlexGrid_Pending_Click);
            this.c1FlexGrid_Pending.KeyUp += new System.Windows.Forms.KeyEventHandler(this.c1FlexGrid_Pending_KeyUp);
            this.c1FlexGrid_Pending.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid_Pending_MouseDown);
            this.c1FlexGrid_Pending.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid_Pending_MouseMove);
            // 
            // panel4Grid_P_Top
            // 
            this.panel4Grid_P_Top.Controls.Add(this.label15);
            this.panel4Grid_P_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4Grid_P_Top.Location = new System.Drawing.Point(3, 3);
            this.panel4Grid_P_Top.Name = "panel4Grid_P_Top";
            this.panel4Grid_P_Top.Size = new System.Drawing.Size(1051, 25);
            this.panel4Grid_P_Top.TabIndex = 2;
            // 
            // label15
            // 
            this.label15.Dock = System.Windows.Forms.DockStyle.Left;
            this.label15.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(0, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(95, 25);
            this.label15.TabIndex = 0;
            this.label15.Text = "Pending Only";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageOrder
            // 
            this.tabPageOrder.Controls.Add(this.c1FlexGrid_Order);
            this.tabPageOrder.Controls.Add(this.panel4Grid_P_Top_Order);
            this.tabPageOrder.Location = new System.Drawing.Point(4, 22);
            this.tabPageOrder.Name = "tabPageOrder";
            this.tabPageOrder.Size = new System.Drawing.Size(1061, 412);
            this.tabPageOrder.TabIndex = 4;
            this.tabPageOrder.Tag = "2";
            this.tabPageOrder.Text = "Order";
            this.tabPageOrder.UseVisualStyleBackColor = true;
            // 
            // c1FlexGrid_Order
            // 
            this.c1FlexGrid_Order.BackColor = System.Drawing.SystemColors.Window;
            this.c1FlexGrid_Order.ColumnInfo = "50,0,0,0,0,90,Columns:";
            this.c1FlexGrid_Order.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid_Order.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.c1FlexGrid_Order.ForeColor = System.Drawing.SystemColors.WindowText;
            this.c1FlexGrid_Order.Location = new System.Drawing.Point(0, 25);
            this.c1FlexGrid_Order.Name = "c1FlexGrid_Order";
            this.c1FlexGrid_Order.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid_Order.Size = new System.Drawing.Size(1061, 387);
            this.c1FlexGrid_Order.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid_Order.Styles"));
            this.c1FlexGrid_Order.TabIndex = 4;
            this.c1FlexGrid_Order.SelChange += new System.EventHandler(this.c1FlexGrid_Order_SelChange);
            this.c1FlexGrid_Order.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGrid_Order_AfterDataRefresh);
            this.c1FlexGrid_Order.Click += new System.EventHandler(this.c1FlexGrid_Order_Click);
            this.c1FlexGrid_Order.KeyUp += new System.Windows.Forms.KeyEventHandler(this.c1FlexGrid_Order_KeyUp);
            this.c1FlexGrid_Order.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid_Order_MouseDown);
            this.c1FlexGrid_Order.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid_Order_MouseMove);
            // 
            // panel4Grid_P_Top_Order
            // 
            this.panel4Grid_P_Top_Order.BackColor = System.Drawing.Color.Coral;
            this.panel4Grid_P_Top_Order.Controls.Add(this.label17);
            this.panel4Grid_P_Top_Order.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4Grid_P_Top_Order.Location = new System.Drawing.Point(0, 0);
            this.panel4Grid_P_Top_Order.Name = "panel4Grid_P_Top_Order";
            this.panel4Grid_P_Top_Order.Size = new System.Drawing.Size(1061, 25);
            this.panel4Grid_P_Top_Order.TabIndex = 3;
            // 
            // label17
            // 
            this.label17.Dock = System.Windows.Forms.DockStyle.Left;
            this.label17.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(0, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(95, 25);
            this.label17.TabIndex = 0;
            this.label17.Text = "Order";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPagePark
            // 
            this.tabPagePark.Controls.Add(this.c1FlexGrid_Park);
            this.tabPagePark.Controls.Add(this.panel4);
            this.tabPagePark.Location = new System.Drawing.Point(4, 22);
            this.tabPagePark.Name = "tabPagePark";
            this.tabPagePark.Size = new System.Drawing.Size(1061, 412);
            this.tabPagePark.TabIndex = 5;
            this.tabPagePark.Tag = "3";
            this.tabPagePark.Text = "Park";
            this.tabPagePark.UseVisualStyleBackColor = true;
            // 
            // c1FlexGrid_Park
            // 
            this.c1FlexGrid_Park.BackColor = System.Drawing.SystemColors.Window;
            this.c1FlexGrid_Park.ColumnInfo = "50,0,0,0,0,90,Columns:";
            this.c1FlexGrid_Park.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid_Park.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.c1FlexGrid_Park.ForeColor = System.Drawing.SystemColors.WindowText;
            this.c1FlexGrid_Park.Location = new System.Drawing.Point(0, 25);
            this.c1FlexGrid_Park.Name = "c1FlexGrid_Park";
            this.c1FlexGrid_Park.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid_Park.Size = new System.Drawing.Size(1061, 387);
            this.c1FlexGrid_Park.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid_Park.Styles"));
            this.c1FlexGrid_Park.TabIndex = 3;
            this.c1FlexGrid_Park.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.c1FlexGrid_Park_AfterSort);
            this.c1FlexGrid_Park.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGrid_Park_AfterDataRefresh);
            this.c1FlexGrid_Park.Click += new System.EventHandler(this.c1FlexGrid_Park_Click);
            this.c1FlexGrid_Park.KeyUp += new System.Windows.Forms.KeyEventHandler(this.c1FlexGrid_Park_KeyUp);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.panel4.Controls.Add(this.label8);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1061, 25);
            this.panel4.TabIndex = 4;
            // 
            // label8
            // 
            this.label8.Dock = System.Windows.Forms.DockStyle.Left;
            this.label8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(95, 25);
            this.label8.TabIndex = 0;
            this.label8.Text = "Park Only";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.Desktop;
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 502);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1069, 3);
            this.splitter1.TabIndex = 8;
            this.splitter1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.c1FlexGrid3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 28);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(992, 97);
            this.panel2.TabIndex = 3;
            // 
            // c1FlexGrid3
            // 
            this.c1FlexGrid3.BackColor = System.Drawing.SystemColors.Window;
            this.c1FlexGrid3.ColumnInfo = "50,0,0,0,0,90,Columns:";
            this.c1FlexGrid3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid3.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.c1FlexGrid3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.c1FlexGrid3.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGrid3.Name = "c1FlexGrid3";
            this.c1FlexGrid3.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid3.Size = new System.Drawing.Size(992, 97);
            this.c1FlexGrid3.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid3.Styles"));
            this.c1FlexGrid3.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label16);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(992, 25);
            this.panel3.TabIndex = 2;
            // 
            // label16
            // 
            this.label16.Dock = System.Windows.Forms.DockStyle.Left;
            this.label16.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(0, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(95, 25);
            this.label16.TabIndex = 0;
            this.label16.Text = "Pending Only";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "Order";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timChkStus
            // 
            this.timChkStus.Enabled = true;
            this.timChkStus.Interval = 1000;
            this.timChkStus.Tick += new System.EventHandler(this.timChkStus_Tick);
            // 
            // FIXOMS533JAS
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btn_Close;
            this.ClientSize = new System.Drawing.Size(1069, 794);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel4Grid);
            this.Controls.Add(this.panel3Detail);
            this.Controls.Add(this.panel2B_0Main);
            this.Controls.Add(this.panel1T_0Main);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FIXOMS533JAS";
            this.Text = " [ 533FO ] Manual Orders(JAS)";
            this.Closed += new System.EventHandler(this.FIXOMS533_Closed);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FIXOMS533JAS_FormClosed);
            this.Load += new System.EventHandler(this.FIXOMS533_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.panel1T_0Main.ResumeLayout(false);
            this.panel1T_0Main.PerformLayout();
            this.panel1T_L1.ResumeLayout(false);
            this.panel1T_L1.PerformLayout();
            this.panel2B_0Main.ResumeLayout(false);
            this.panel2B_L2.ResumeLayout(false);
            this.panel2B_L1.ResumeLayout(false);
            this.panel2B_L1.PerformLayout();
            this.panel2B_Close.ResumeLayout(false);
            this.panel2B_Close.PerformLayout();
            this.panel3Detail.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel3Detail_T0.ResumeLayout(false);
            this.panel3Detail_TL1.ResumeLayout(false);
            this.panel4Grid.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageAll.ResumeLayout(false);
            this.tabPagePending.ResumeLayout(false);
            this.panel4Grid_P_Grid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_Pending)).EndInit();
            this.panel4Grid_P_Top.ResumeLayout(false);
            this.tabPageOrder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_Order)).EndInit();
            this.panel4Grid_P_Top_Order.ResumeLayout(false);
            this.tabPagePark.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_Park)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid3)).EndInit();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

         /// <summary>
         /// Raised when an order is parked. If the edit-ER window's static OrderID matches the
         /// parked order, that window is closed.
         /// </summary>
         private void Global_evnOrderPark(string OrderID)
         {
            if (OrderID == FIXOMS.ER.frmEditER.OrderID)
            {
                FormManager.frmEditER.Close();
            }
         }
        /// <summary>
        /// Raised with the OrderID of an order that has changed. If it matches the row in the
        /// detail panel, Update_SelChange re-reads that row and refreshes every field. Other IDs,
        /// or no selection, are ignored.
        /// </summary>
        public void Global_evnUIManualOrder_CurOrderID(string OrderID)
        {
            if (drRowSelected != null)
            {
                if (drRowSelected["OrderID"].ToString() == OrderID)
                {
                    Update_SelChange();
                }
            }
        }

        /// <summary>
        /// Target of CallBack_Message. When reached through Invk_Message it runs on the UI thread.
        /// </summary>
        private void Load_Message(string msg)
        {
            stbMsg.Text = msg;
        }

        /// <summary>
        /// 從UI thread以外Call來送出訊息 Cross thread
        /// </summary>
        internal void Invk_Message(string msg)
        {
            // Control.Invoke blocks the calling thread until Load_Message has finished on the UI
            // thread. It throws if the form's window handle has not been created yet or has
            // already been destroyed.
            this.Invoke(CallBack_Message, new object[] { msg });
        }

        private void Global_evnCallBRIVATIXOrder(DataRow dr, string MsgFlag)
        {
            switch (MsgFlag)
            {
                case "0":

                    break;
                case "1":

                    break;
                default:
                    break;
            }

        }



		/// <summary>
		/// Runs in this order: environment label and title, colours, lookup table, the four
		/// DataViews, saved settings, grid binding, replace window, then size. The whole body sits
		/// in one try, so a failure at any step skips all later steps and is only logged.
		/// </summary>
		private void FIXOMS533_Load(object sender, System.EventArgs e)
        {
            try
            {
                // One fixed server ID is labelled UAT with plain colours. Any other ID is labelled
                // Production, in red on green-yellow.
                if (Global.ConnData.svrID == "FixomsFO_GUISvrT")
                {
                    lblEnv.Text = string.Format("{0} @ UAT", Global.ConnData.ClientID);
                    lblEnv.BackColor = Color.White;
                    lblEnv.ForeColor = Color.Black;
                }
                else 
                {
                    lblEnv.Text = string.Format("{0} @ Production", Global.ConnData.ClientID);
                    lblEnv.BackColor = Color.GreenYellow;
                    lblEnv.ForeColor = Color.Red;
                }

                this.Text = string.Format(" [ 533FO ] Manual Orders(JAS) <Release version:{0}>", Global.VERSION);
                // TopMost is copied once here. The lambda is attached after that copy, so every
                // later toggle of the box keeps TopMost in step.
                chkTopMost.Checked = true;
                TopMost = chkTopMost.Checked;
                chkTopMost.CheckedChanged += (obj, args) => TopMost = chkTopMost.Checked;

                panel1T_0Main.BackColor = Global.ColorGroupCurrent.Color1;
                panel1T_L1.BackColor = Global.ColorGroupCurrent.Color1;
                panel3Detail_T0.BackColor = Global.ColorGroupCurrent.Color2;
                panel3Detail_TL1.BackColor = Global.ColorGroupCurrent.Color2;
                panel3Detail.BackColor = Global.ColorGroupCurrent.Color1;
                panel2B_L1.BackColor = Global.ColorGroupCurrent.Color1;
                DbHelper.Mapping_DT(DbHelper.MappingKind.TimeInForce, ref dtTimeInForce, false, "");

                #region [DataView]
                Global.loggerLog.Info("[533] 01 - Load dv");

                // Each view filter is the current combined filter plus its tab suffix. With a base
                // filter B, the ALL view gets "B and (RowStatusID >= 0)".
                strFilter_ALL = thisFilter + strFilter_ALL_D;
                strFilter_Pending = thisFilter + strFilter_Pending_D;
                strFilter_Order = thisFilter + strFilter_Order_D;
                strFilter_Park = thisFilter + strFilter_Park_D;
                // DataViewRowState.CurrentRows shows added, modified and unchanged rows and leaves
                // out deleted ones.
                dvMO = new DataView(Global.DtOrderManual, strFilter_ALL, SortDefault, DataViewRowState.CurrentRows);
                dvMOPending = new DataView(Global.DtOrderManual, strFilter_Pending, SortDefault, DataViewRowState.CurrentRows);
                dvMOOrder = new DataView(Global.DtOrderManual, strFilter_Order, SortDefault, DataViewRowState.CurrentRows);
                dvMOPark = new DataView(Global.DtOrderManual, strFilter_Park, SortDefault, DataViewRowState.CurrentRows);
                #endregion

                #region [FormConfig]
                // Defaults are applied first, so any value loaded from the saved configuration
                // overrides them.
                PersistenceHelper.FormConfigDefault(this, '2');
                Global.loggerLog.Info("[533] 02 - UserSetting");
                // A bad saved value ends this settings step silently, for example a non-numeric
                // panel3DetailHeight that makes int.Parse throw. The rest of Load still runs.
                try
                {
                    PersistenceHelper.FormConfigLoad(Global.HTOrderManual_Setting, this);
                    if (Global.HTOrderManual_Setting.Contains("panel3DetailHeight"))
                        panel3Detail.Height = int.Parse(Global.HTOrderManual_Setting["panel3DetailHeight"].ToString());

                    if (Global.HTOrderManual_Setting.Contains("sortManual"))
                    {
                        // The saved sort is written back into the shared Orders.sortManual and
                        // applied to the ALL view only; the other three views keep SortDefault. A
                        // blank saved sort leaves dvMO on SortDefault.
                        FIXOMS.F500.Orders.sortManual = Global.HTOrderManual_Setting["sortManual"].ToString().Trim();
                        if (FIXOMS.F500.Orders.sortManual.Length > 0)
                        {
                            dvMO.Sort = FIXOMS.F500.Orders.sortManual;
                        }
                    }
                }
                catch (Exception) { }
                #endregion

                #region [PK]
                // Created before the grids are bound, because c1FlexGrid1_AfterDataRefresh reads
                // it on every data change of the ALL grid.
                MOrderPK = new ArrayList();
                #endregion
                Global.loggerLog.Info("[533] 03 - Load CFGrid Manual Order");
                // Each call binds one grid to its view and sets up its columns and styles.
                // CFGrid_LoadData adds an OwnerDrawCell handler on every call, so it is called
                // exactly once per grid.
                CFGrid_LoadData(c1FlexGrid1, dvMO);
                CFGrid_LoadData(c1FlexGrid_Pending, dvMOPending);
                CFGrid_LoadData(c1FlexGrid_Order, dvMOOrder);
                CFGrid_LoadData(c1FlexGrid_Park, dvMOPark);

                #region [frmReplaceInfo]
                // A new replace-info window is stored globally. btnReplace_Click positions and
                // shows it.
                Global.ReplaceInfo = new FIXOMS.F500.frmReplaceInfo();
                #endregion
                // The sound switch starts from the box's designer state, and
                // ckbSound_CheckedChanged keeps it in step afterwards.
                Global.PlaySound = ckbSound.Checked;

                #region [Size]
                // Set last, so the window opens at 1050 × 720 regardless of any size the earlier
                // steps applied.
                Size SetSize = new System.Drawing.Size(1050, 720);
                this.Size = SetSize;
                #endregion
                Global.loggerLog.Info("[533] 05 - Load finish");
            }
            catch (Exception er)
            {
                Global.loggerLog.Error(er.ToString());

            }
		}

		/// <summary>
		/// The save order matters. FormConfigStore fills the settings table first, then the panel
		/// height and sort are added, and only then does binStore write the whole table. Column
		/// styles are saved from the ALL grid only. Any failure is logged and the remaining saves
		/// are skipped.
		/// </summary>
		private void FIXOMS533_Closed(object sender, System.EventArgs e)
		{
            try
            {
                PersistenceHelper.FormConfigStore(Global.HTOrderManual_Setting, this);
                Global.HTOrderManual_Setting["panel3DetailHeight"] = panel3Detail.Height;
                Global.HTOrderManual_Setting["sortManual"] = FIXOMS.F500.Orders.sortManual;
                PersistenceHelper.binStore(Global.P2_OrderManual_Setting, Global.HTOrderManual_Setting);
                PersistenceHelper.dtbinStore(Global.DtOrderManualStyle, c1FlexGrid1, PersistenceHelper.StoreType.User, Global.P2_OrderManual_Style);
            }
            catch (Exception er)
            {
                Global.loggerLog.Error(er.ToString());
            }
		}

		private void btn_Close_Click(object sender, System.EventArgs e)
        {
            Close();
		}

        /// <summary>
        /// Picks the grid on the visible tab and returns its selected rows, or null for an unknown
        /// tab name. The button handlers check for null before using the result.
        /// </summary>
        private RowCollection GetRowsSel()
        {
            RowCollection Rows = null;
            switch (tabControl1.SelectedTab.Name)
            {
                case "tabPagePending":
                    Rows = c1FlexGrid_Pending.Rows.Selected;
                    break;
                case "tabPageOrder":
                    Rows = c1FlexGrid_Order.Rows.Selected;
                    break;
                case "tabPageAll":
                    Rows = c1FlexGrid1.Rows.Selected;
                    break;
                case "tabPagePark":
                    Rows = c1FlexGrid_Park.Rows.Selected;
                    break;

                default:
                    break;
            }
            if (Rows == null)
            {
                Global.loggerClientActionlog.Info("[533] Rows is null");
            }
            return Rows;
        }

        /// <summary>
        /// On the Park tab, Accept claims every selected unowned row for this client. On the other
        /// tabs, a row that is sent or owned by another trader ends the method with return, so
        /// processing stops at that row. Only an own order in a non-pending status lets the loop
        /// continue to the next row.
        /// </summary>
        private void btnAccept_Click(object sender, System.EventArgs e)
        {
            try
            {
                #region [Check Rows And Selected Records]
                Global.loggerClientActionlog.Info("[533][btnAccept_Click]");
                RowCollection Rows = GetRowsSel();
                if (Rows == null)
                {
                    return;
                }
                // An empty selection is reported in both the status bar and a message box. The
                // multi-row handlers below open with the same check.
                if (Rows.Count <= 0)
                {
                    stbMsg.Text = "No Data. Please select rows that you want to Accept !!";
                    Global.loggerClientActionlog.Info("[533]" + stbMsg.Text);
                    System.Windows.Forms.MessageBox.Show(stbMsg.Text, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                #endregion
                // Shared action label set before any row is processed; each action handler writes
                // its own text.
                FIXOMS.F500.Orders.Message = "[ Accept ]";

                switch (tabControl1.SelectedTab.Name)
                {
                    case "tabPagePark":
                        #region [Park]
                        int max1 = Rows.Count;
                        for (int i = 0; i < max1; i++)
                        {
                            Global.loggerClientActionlog.Info("[533][Accept] [ " + Rows[i]["OrderID"].ToString() + " ] [ " + Rows[i]["StockID"].ToString() +
                                " ]" + Global.charTab + Rows[i]["OrdStatus"].ToString() + " , " + Rows[i]["ExecType"].ToString() + " , " + Rows[i]["SenderCompID"].ToString() + Global.charTab + ", " + Rows[i]["ClOrdID"].ToString() + Global.charTab + ", " + Rows[i]["OrigClOrdID"].ToString() + Global.charTab + ", " + Rows[i]["AcceptDate"].ToString());

                            // Rows.Find needs the table's primary key to be SenderCompID, ClOrdID
                            // and AcceptDate, in that order. If no row is found, Find returns
                            // null, the indexer below throws, and the outer catch logs the error
                            // and ends the loop.
                            DataRow dr = Global.DtOrderManual.Rows.Find(new object[] { Rows[i]["SenderCompID"].ToString(), Rows[i]["ClOrdID"].ToString(), Rows[i]["AcceptDate"].ToString() });
                            string Trader = dr["Trader"].ToString();
                            // Only rows with a blank Trader are claimed, and the U_OrdParkRcv
                            // message carries this client's ID. Rows that already have a Trader
                            // are skipped without any message.
                            if (Trader.Trim() == "")
                            {
                                // Every send in this form enqueues under a lock on the queue
                                // itself. areSendMsg.Set() is then called outside the lock.
                                lock (ConnJas1Svr.queUp)
                                {
                                    ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.U_OrdParkRcv(dr["OrderID"].ToString(), Global.ConnData.ClientID, dr["ExecID"].ToString()));
                                }
                                ConnJas1Svr.areSendMsg.Set();
                            }
                        }
                        #endregion
                        break;

                    default:
                        #region [0,1,6,E]
                        int max2 = Rows.Count;
                        for (int i = 0; i < max2; i++)
                        {
                            Global.loggerClientActionlog.Info("[533][Accept] [ " + Rows[i]["OrderID"].ToString() + " ] [ " + Rows[i]["StockID"].ToString() +
                                " ]" + Global.charTab + Rows[i]["OrdStatus"].ToString() + " , " + Rows[i]["ExecType"].ToString() + " , " + Rows[i]["SenderCompID"].ToString() + Global.charTab + ", " + Rows[i]["ClOrdID"].ToString() + Global.charTab + ", " + Rows[i]["OrigClOrdID"].ToString() + Global.charTab + ", " + Rows[i]["AcceptDate"].ToString());

                            DataRow dr = Global.DtOrderManual.Rows.Find(new object[] { Rows[i]["SenderCompID"].ToString(), Rows[i]["ClOrdID"].ToString(), Rows[i]["AcceptDate"].ToString() });
                            string strTrader = dr["Trader"].ToString().Trim();
                            string strOrdStatus = dr["OrdStatus"].ToString().Trim();
                            string strSenderCompID = dr["SenderCompID"].ToString().Trim();
                            string strClOrdID = dr["ClOrdID"].ToString();
                            string strAcceptDate = dr["AcceptDate"].ToString();
                            string strExecID = dr["ExecID"].ToString();
                            string strOrderID = dr["OrderID"].ToString();
                            string strSecSenderCompID = dr["SecSenderCompID"].ToString();
                            // Unowned row: status A is accepted, and any other status is claimed
                            // with U_OrdParkRcv, as on the Park tab.
                            if (strTrader == "")
                            {
                                switch (strOrdStatus)
                                {
                                    case "A":
                                        #region [OrdStatus=A]
                                        lock (ConnJas1Svr.queUp)
                                        {
                                            // The overload that takes SecSenderCompID is used only
                                            // when that field is non-empty.
                                            if (strSecSenderCompID == "")
                                            {
                                                ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.AcceptOrder(strSenderCompID, strClOrdID, strAcceptDate, strExecID, strOrderID));
                                            }
                                            else
                                            {
                                                ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.AcceptOrder(strSenderCompID, strClOrdID, strAcceptDate, strExecID, strOrderID, strSecSenderCompID));
                                            }
                                        }
                                        ConnJas1Svr.areSendMsg.Set();
                                        #endregion
                                        return;

                                    default:
                                        #region [Other OrdStatus]
                                        lock (ConnJas1Svr.queUp)
                                        {
                                            ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.U_OrdParkRcv(strOrderID, Global.ConnData.ClientID, strExecID));
                                        }
                                        ConnJas1Svr.areSendMsg.Set();
                                        #endregion
                                        return;
                                }
                            }
                            else if (strTrader != Global.ConnData.ClientID)
                            {
                                // The row belongs to another trader, so the user is told whose
                                // order it is and the method ends.
                                System.Windows.Forms.MessageBox.Show("this is not your orders, please notify to Trader :" + strTrader);
                                return;
                                
                            }
                            else
                            {
                                // Own order: only statuses E and 6 are accepted. Any other status
                                // shows a message, and the loop moves to the next row.
                                switch (strOrdStatus)
                                {
                                    case "E":
                                    case "6":
                                        {
                                            lock (ConnJas1Svr.queUp)
                                            {
                                                if (strSecSenderCompID == "")
                                                {
                                                    ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.AcceptOrder(strSenderCompID, strClOrdID,
                                                        strAcceptDate, strExecID, strOrderID));
                                                }
                                                else
                                                {
                                                    ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.AcceptOrder(strSenderCompID, strClOrdID,
                                                        strAcceptDate, strExecID, strOrderID, strSecSenderCompID));
                                                }
                                            }

                                            ConnJas1Svr.areSendMsg.Set();
                                        }
                                        return;

                                    default:
                                        System.Windows.Forms.MessageBox.Show("only pending status can be accept!");
                                        break;
                                }
                            }
                        }
                        #endregion
                        break;
                }

            }
            catch (Exception er) { Global.loggerLog.Error(er.ToString()); }
		}

		/// <summary>
		/// Checks each selected row's status and owner. Whenever a row passes, the 535 form opens
		/// and receives the whole selection, not only that row, with the Reject action. A row that
		/// fails shows a message, and the loop continues.
		/// </summary>
		private void btnReject_Click(object sender, System.EventArgs e)
		{
            try
            {
                #region [Check Rows And Selected Records]
                Global.loggerClientActionlog.Info("[533][btnReject_Click]");
                RowCollection Rows = GetRowsSel();
                if (Rows == null)
                {
                    return;
                }
                if (Rows.Count <= 0)
                {
                    stbMsg.Text = "No Data. Please select rows that you want to Reject !!";
                    Global.loggerClientActionlog.Info("[533]" + stbMsg.Text);
                    System.Windows.Forms.MessageBox.Show(stbMsg.Text, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }


                #endregion
                FIXOMS.F500.Orders.Message = "[ Reject ]";

                int max = Rows.Count;
                for (int i = 0; i < max; i++)
                {
                    Global.loggerClientActionlog.Info("[533][Reject] [ " + Rows[i]["OrderID"].ToString() + " ] [ " + Rows[i]["StockID"].ToString() +
                        " ]" + Global.charTab + Rows[i]["OrdStatus"].ToString() + " , " + Rows[i]["ExecType"].ToString() + " , " + Rows[i]["SenderCompID"].ToString() + Global.charTab + ", " + Rows[i]["ClOrdID"].ToString() + Global.charTab + ", " + Rows[i]["OrigClOrdID"].ToString() + Global.charTab + ", " + Rows[i]["AcceptDate"].ToString());

                    DataRow dr = Global.DtOrderManual.Rows.Find(new object[] { Rows[i]["SenderCompID"].ToString(), Rows[i]["ClOrdID"].ToString(), Rows[i]["AcceptDate"].ToString() });
                    string Trader = dr["Trader"].ToString();
                    switch (dr["OrdStatus"].ToString())
                    {
                        // Status A can be rejected only while the row is unowned. Statuses E and 6
                        // can be rejected when the row is owned by this client or unowned.
                        case "A":
                            if (Trader.Trim() == "")
                            {
                                FormManager.Openfrm535();
                                FormManager.Window535.LoadRows(FIXOMS.F500.Orders.TypeOrder.ManualOrder, Rows, FIXOMS.F500.Orders.TypeAct.Reject, false);
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("this is not your orders, please notify to Trader :" + Trader);
                            }
                            break;
                        case "6":
                        case "E":
                            if (Trader.Trim() == Global.ConnData.ClientID)
                            {
                                FormManager.Openfrm535();
                                FormManager.Window535.LoadRows(FIXOMS.F500.Orders.TypeOrder.ManualOrder, Rows, FIXOMS.F500.Orders.TypeAct.Reject, false);
                            }
                            else
                            {
                                if (Trader.Trim() == "")
                                {
                                    FormManager.Openfrm535();
                                    FormManager.Window535.LoadRows(FIXOMS.F500.Orders.TypeOrder.ManualOrder, Rows, FIXOMS.F500.Orders.TypeAct.Reject, false);
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show("this is not your orders, please notify to Trader :" + Trader);
                                }
                            }
                            break;

                        default:
                            System.Windows.Forms.MessageBox.Show("only pending status can be reject!");
                            break;
                    }
                }
            }
            catch (Exception er) { Global.loggerLog.Error(er.ToString()); }
		}

        /// <summary>
        /// Builds a FIX-style log line of tag=value pairs, each followed by '|', with each tag
        /// paired to the column it reads. For example, OrderID O1, StockID S1, OrdStatus A,
        /// ExecType A, SenderCompID C1, ClOrdID K1, an empty OrigClOrdID and AcceptDate D1 give
        /// "37=O1|55=S1|39=A|150=A|49=C1|11=K1|41=|21047=D1|".
        /// </summary>
        private string getRowLogInfo(ref RowCollection Rows, int i)
        {
            return string.Format("37={0}|55={1}|39={2}|150={3}|49={4}|11={5}|41={6}|21047={7}|", Rows[i]["OrderID"].ToString(), Rows[i]["StockID"].ToString(),
                Rows[i]["OrdStatus"].ToString(), Rows[i]["ExecType"].ToString(), Rows[i]["SenderCompID"].ToString(), Rows[i]["ClOrdID"].ToString(),
                Rows[i]["OrigClOrdID"].ToString(), Rows[i]["AcceptDate"].ToString());
        }
        /// <summary>
        /// Walks the selected rows and passes each order owned by this client, in a qualifying
        /// status, to Global.CallBRIVATIXOrde with flag "0". A row with a blank Account stops the
        /// whole loop; a row owned by someone else only shows a message. Errors go to the
        /// client-action log rather than the main log.
        /// </summary>
        private void btnDeal_Click(object sender, System.EventArgs e)
        {
            try
            {
                #region [Check Rows And Selected Records]
                DataRow dr;
                RowCollection Rows = GetRowsSel();
                if (Rows == null) return;
                if (Rows.Count <= 0)
                {
                    stbMsg.Text = "No Data. Please select rows that you want to Accept !!";
                    Global.loggerClientActionlog.Info("[533]" + stbMsg.Text);
                    System.Windows.Forms.MessageBox.Show(stbMsg.Text, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                #endregion
                FIXOMS.F500.Orders.Message = "[ Deal ]";

                string strLogInfo;
                int max = Rows.Count;
                for (int i = 0; i < max; i++)
                {
                    strLogInfo = getRowLogInfo(ref Rows, i);
                    Global.loggerClientActionlog.Info("[533][Deal] " + strLogInfo);
                    dr = Global.DtOrderManual.Rows.Find
                    (new object[] { Rows[i]["SenderCompID"].ToString(), Rows[i]["ClOrdID"].ToString(), Rows[i]["AcceptDate"].ToString() });
                    if (dr["Account"].ToString().Trim() == "")
                    {
                        MessageBox.Show(string.Format("This order account not available {0}, please unsolicited cancel it", dr["Account"].ToString()));
                        Global.loggerClientActionlog.Info("[533][Deal Fail] " + strLogInfo);
                        return;
                    }

                    // "trader" in lower case still finds the Trader column, because DataRow lookup
                    // by name ignores case when no two columns differ only by case. The & operator
                    // evaluates both sides but gives the same result as && here, and the second
                    // test rules out a blank client ID.
                    if (dr["trader"].ToString() == Global.ConnData.ClientID & dr["trader"].ToString() != "")
                    {
                        // Only statuses E, 0, 1, 5 and 6 are passed to CallBRIVATIXOrde. Statuses 2, 4,
                        // A and any others do nothing.
                        switch (dr["OrdStatus"].ToString())
                        {
                            case "E":
                            case "0":
                            case "1":
                            case "5":
                            case "6":
                                Global.loggerClientActionlog.Info("[533][CallBRIVATIXOrde] " + strLogInfo);
                                Global.CallBRIVATIXOrde(dr, "0");
                                Global.loggerClientActionlog.Info("[533][CallBRIVATIXOrde] Completed " + strLogInfo);
                                break;
                            case "2":
                            case "4":
                            case "A":
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        MessageBox.Show(string.Format("This orders owner not yours, please contact {0}", dr["trader"].ToString()));
                    }
                }
            }
            catch (Exception er) { Global.loggerClientActionlog.Error(er.ToString()); }
        }

        /// <summary>
        /// Sends U_OrdPark for each selected row owned by this client whose status is not A. A row
        /// with an empty Trader is reported as "already Park", matching the empty Trader that the
        /// Park filter selects. Every selected row is visited.
        /// </summary>
        private void btnPark_Click(object sender, System.EventArgs e)
        {
            try
            {
                #region [Check Rows And Selected Records]
                Global.loggerClientActionlog.Info("[533][btnAccept_Click]");
                DataRow dr;
                RowCollection Rows = GetRowsSel();
                if (Rows == null)
                {
                    return;
                }
                if (Rows.Count <= 0)
                {
                    stbMsg.Text = "No Data. Please select rows that you want to Accept !!";
                    Global.loggerClientActionlog.Info("[533]" + stbMsg.Text);
                    System.Windows.Forms.MessageBox.Show(stbMsg.Text, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                #endregion
                FIXOMS.F500.Orders.Message = "[ Park ]";

                string strLogInfo;
                int max = Rows.Count;
                for (int i = 0; i < max; i++)
                {
                    strLogInfo = getRowLogInfo(ref Rows, i);
                    Global.loggerClientActionlog.Info("[533][Park] " + strLogInfo);
                    dr = Global.DtOrderManual.Rows.Find(new object[] { Rows[i]["SenderCompID"].ToString(), Rows[i]["ClOrdID"].ToString(), Rows[i]["AcceptDate"].ToString() });
                    string Trader = dr["Trader"].ToString();
                    switch (dr["OrdStatus"].ToString())
                    {
                        case "A":
                            System.Windows.Forms.MessageBox.Show("Pending New，can't Park");
                            break;

                        default:
                            if (Trader.Trim() == Global.ConnData.ClientID)
                            {
                                lock (ConnJas1Svr.queUp)
                                {
                                    ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.U_OrdPark(dr["OrderID"].ToString(), dr["ExecID"].ToString()));
                                }
                                ConnJas1Svr.areSendMsg.Set();
                                Global.loggerClientActionlog.Info("[533][Park] completed " + strLogInfo);
                            }
                            else
                            {
                                if (Trader.Trim() == "")
                                {
                                    System.Windows.Forms.MessageBox.Show("already Park!");
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show("it's not your order, cannot park , please contact owner!");
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception er) { Global.loggerLog.Error(er.ToString()); }
        }

        /// <summary>
        /// Passes the selection unchanged to the 535 form with the DoneForDay action. No status or
        /// owner check is made here.
        /// </summary>
        private void btnDoneForDay_Click(object sender, System.EventArgs e)
        {
            try
            {
                #region [Check Rows And Selected Records]
                Global.loggerClientActionlog.Info("[533][btnDoneForDay_Click]");
                RowCollection Rows = GetRowsSel();
                if (Rows == null)
                {
                    return;
                }
                if (Rows.Count <= 0)
                {
                    stbMsg.Text = "No Data. Please select rows that you want to Send DFD !!";
                    Global.loggerClientActionlog.Info("[533]" + stbMsg.Text);
                    System.Windows.Forms.MessageBox.Show(stbMsg.Text, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                #endregion
                FIXOMS.F500.Orders.Message = "[ DoneForDay ]";
                FormManager.Openfrm535();
                FormManager.Window535.LoadRows(FIXOMS.F500.Orders.TypeOrder.ManualOrder, Rows, FIXOMS.F500.Orders.TypeAct.DoneForDay, false);
            }
            catch (Exception er) { Global.loggerLog.Error(er.ToString()); }
        }

        /// <summary>
        /// Edit ER needs exactly one selected row. The button is enabled by Update_SelChange only
        /// when the row in the detail panel belongs to this client.
        /// </summary>
        private void btnEditER_Click(object sender, System.EventArgs e)
        {
            try
            {
                #region [Check Rows And Selected Records]
                Global.loggerClientActionlog.Info("[533][btnEditER_Click]");
                RowCollection Rows = GetRowsSel();
                if (Rows == null)
                {
                    return;
                }
                if (Rows.Count != 1)
                {
                    stbMsg.Text = "Please select 1 row that you want to Edit ER !! ";
                    Global.loggerClientActionlog.Info("[533]" + stbMsg.Text);
                    System.Windows.Forms.MessageBox.Show(stbMsg.Text, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                #endregion
                FIXOMS.F500.Orders.Message = "[ EditER ]";
                FormManager.OpenfrmEditER();
                FormManager.frmEditER.LoadRows(FIXOMS.F500.Orders.TypeOrder.ManualOrder, Rows, false);
            }
            catch (Exception er) { Global.loggerLog.Error(er.ToString()); }
        }
        /// <summary>
        /// Opens the replace-info window for the detail row when its AmendedTag is not blank. This
        /// is the same test Update_SelChange uses to enable the button.
        /// </summary>
        private void btnReplace_Click(object sender, EventArgs e)
        {
            if (drRowSelected != null)
            {
                string sReource = drRowSelected["AmendedTag"].ToString();
                if (sReource.Trim() != "")
                {
                    // The window is placed 160 px above this form's lower edge, as wide as the
                    // form and 85 px tall. A form at (100, 50) sized 1050 × 720 puts it at (100,
                    // 610) sized 1050 × 85.
                    Point pLoc = new Point();
                    pLoc.X = this.Location.X;
                    pLoc.Y = this.Location.Y + this.Size.Height - 160;
                    Size sz = new Size();
                    sz.Width = this.Size.Width;
                    sz.Height = 85;
                    Global.ReplaceInfo.SelCol(drRowSelected, pLoc, sz);
                    Global.ReplaceInfo.Show();
                    Global.ReplaceInfo.Focus();
                    // This form is disabled, so input goes to the replace-info window. This method
                    // does not re-enable it.
                    this.Enabled = false;
                }
            }
        }

        #region [CFGrid]
        /// <summary>
        /// Static set-up shared by all four grids: bind, apply the common cell styles, lay out the
        /// columns, colour the quantity and price columns, hook up owner drawing, then apply the
        /// stored column styles. An exception at any step is logged and leaves the grid partly set
        /// up.
        /// </summary>
        public static void CFGrid_LoadData(C1FlexGrid C1FlexGrid0, DataView dv0)
        {
            try
            {
                C1FlexGrid0.SetDataBinding(dv0, "");
                FIXOMS.F500.Orders.CFGrid_CellStyle(C1FlexGrid0);
                int ColNo = -1;//Flexgrid Col Count default Number base=0, so set -1
                CFGrid_LoadData_Manual_AddCols(ref C1FlexGrid0, ref ColNo);
                // ColNo is passed by ref through every CFGrid_AddCols call. The column count is
                // then set to one more than its final value, which drops any bound column beyond
                // that index.
                C1FlexGrid0.Cols.Count = ++ColNo;

                C1FlexGrid0.Cols["CumQty"].StyleFixed.BackColor = Color.Cornsilk;
                C1FlexGrid0.Cols["AvgPx"].StyleFixed.BackColor = Color.Cornsilk;
                C1FlexGrid0.Cols["CumQty"].Style.BackColor = SystemColors.Info;
                C1FlexGrid0.Cols["AvgPx"].Style.BackColor = SystemColors.Info;
                C1FlexGrid0.Cols["DayOrderQty"].StyleFixed.BackColor = Color.Cornsilk;
                C1FlexGrid0.Cols["DayCumQty"].StyleFixed.BackColor = Color.Cornsilk;
                C1FlexGrid0.Cols["DayAvgPx"].StyleFixed.BackColor = Color.Cornsilk;

                // Only these two columns are null-checked. The manual column list adds
                // DayDealPercent but not DayCumDealAmt. The other named columns are read without a
                // check, so a missing one throws into the catch.
                if (C1FlexGrid0.Cols["DayCumDealAmt"] != null)
                {
                    C1FlexGrid0.Cols["DayCumDealAmt"].StyleFixed.BackColor = Color.Cornsilk;
                }
                if (C1FlexGrid0.Cols["DayDealPercent"] != null)
                {
                    C1FlexGrid0.Cols["DayDealPercent"].StyleFixed.BackColor = Color.Cornsilk;
                }
                C1FlexGrid0.Cols["DayOrderQty"].Style.BackColor = SystemColors.Info;
                C1FlexGrid0.Cols["DayCumQty"].Style.BackColor = SystemColors.Info;
                C1FlexGrid0.Cols["DayAvgPx"].Style.BackColor = SystemColors.Info;
                if (C1FlexGrid0.Cols["DayCumDealAmt"] != null)
                {
                    C1FlexGrid0.Cols["DayCumDealAmt"].Style.BackColor = SystemColors.Info;
                }
                if (C1FlexGrid0.Cols["DayDealPercent"] != null)
                {
                    C1FlexGrid0.Cols["DayDealPercent"].Style.BackColor = SystemColors.Info;
                }

                #region [OwnerDrawCell]
                // Switches the grid to owner drawing and attaches the shared handler. Each call
                // adds another subscription.
                C1FlexGrid0.DrawMode = DrawModeEnum.OwnerDraw;
                C1FlexGrid0.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(FIXOMS.F500.Orders.CFGrid_OwnerDrawCell_Order);
                #endregion

                // dtbinStore is called with StoreType.Default before dtLoad_Grid applies
                // Global.DtOrderManualStyle, the one style table that every grid reads.
                PersistenceHelper.dtbinStore(Global.DtOrderManualStyle, C1FlexGrid0,
                    PersistenceHelper.StoreType.Default, Global.P2_OrderManual_Style);
                PersistenceHelper.dtLoad_Grid(Global.DtOrderManualStyle, C1FlexGrid0);
                C1FlexGrid0.Col = -1;//桿除選擇的Row		

            }
            catch (Exception er)
            {
                Global.loggerLog.Error("CFGrid_LoadData Error!" + er.ToString());
            }
        }

        /// <summary>
        /// Lists the columns in display order. The third argument is true for most columns and
        /// false for tag 555 and for the trailing block from Source to RowStatusID. Names looked up
        /// in FIXParser.htTagNameMap must exist there: a missing key returns null from the
        /// Hashtable, and ToString() then throws.
        /// </summary>
        public static void CFGrid_LoadData_Manual_AddCols(ref C1FlexGrid C1FlexGrid0, ref int ColNo)
        {
            #region [Add_Cols(All)]
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "OrderID", true, 90);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "Trader", true, 50);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "OrdStatus", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "ExecType", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "CompName", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "Account", true, 60);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "Side", true, 35);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "StockID", true, 50);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "OrdType", true, 50);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "Price", true, 60);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "OrderQty", true, 60);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "CumQty", true, 50);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "AvgPx", true, 95);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "LeavesQty", true, 70);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "LastShares", true, 70);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "LastPx", true, 70);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "DayOrderQty", true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "DayCumQty", true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "DayAvgPx", true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "DayDealPercent", true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "TimeInForce", true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "Symbol", true, 60);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "SecurityID", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "CIAN", true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "CustTrader", true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "TransactTime", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "OrigTransactTime", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "CompID", true, 100);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "SenderCompID", true, 100);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "SenderSubID", true, 100);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "DeliverToCompID", true, 100);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "DeliverToSubID", true, 100);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "OMSOrderID", true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, FIXParser.htTagNameMap["58"].ToString(), true, 300);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "OrderIDSrc", true, 90);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "ClOrdID", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "OrigClOrdID", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "AcceptDate", true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "TradeDate", true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "CompID", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "IDNo", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "AcctName", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "LogonCompID", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "CompName", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "SecSenderCompID", true, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "InitOrderQty", true, 80);


            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, FIXParser.htTagNameMap["555"].ToString(), false, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, FIXParser.htTagNameMap["600"].ToString(), true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, FIXParser.htTagNameMap["608"].ToString(), true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, FIXParser.htTagNameMap["610"].ToString(), true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, FIXParser.htTagNameMap["624"].ToString(), true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, FIXParser.htTagNameMap["637"].ToString(), true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, FIXParser.htTagNameMap["600_2"].ToString(), true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, FIXParser.htTagNameMap["608_2"].ToString(), true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, FIXParser.htTagNameMap["610_2"].ToString(), true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, FIXParser.htTagNameMap["624_2"].ToString(), true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, FIXParser.htTagNameMap["637_2"].ToString(), true, 80);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "Source", false, 50);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "ExecBroker", false, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "MsgType", false, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "AmendedTag", false, 100);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "HandlInst", false, 20);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "IsWarnStock", false, 60);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "IDSource", false, 70);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "Warn", false, 15);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "ReSendDataID", false, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "RowStatus", false, 120);
            FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColNo, "RowStatusID", false, 120);

            #endregion

        }

        /// <summary>
        /// Click and SelChange on the ALL and Pending grids both route to CFGrid_SelChange, so the
        /// detail panel follows either a mouse click or a keyboard move.
        /// </summary>
        private void c1FlexGrid1_Click(object sender, System.EventArgs e)
        {
            CFGrid_SelChange((C1FlexGrid)sender);
        }

        private void c1FlexGrid_Pending_Click(object sender, EventArgs e)
        {
            CFGrid_SelChange((C1FlexGrid)sender);
        }

        private void c1FlexGrid1_SelChange(object sender, System.EventArgs e)
        {
            CFGrid_SelChange((C1FlexGrid)sender);
        }

        private void c1FlexGrid_Pending_SelChange(object sender, EventArgs e)
        {
            CFGrid_SelChange((C1FlexGrid)sender);
        }

        /// <summary>
        /// The parameter has the same name as the ALL grid field and hides it. Every use of
        /// c1FlexGrid1 inside this method means the grid that raised the event.
        /// </summary>
        private void CFGrid_SelChange(C1FlexGrid c1FlexGrid1)
        {
            try
            {

                // Cleared first. Row 0 is the header row and -1 means no row; in both cases
                // drRowSelected stays null and the detail fields keep their last values.
                drRowSelected = null;
                if (c1FlexGrid1.Row > 0)
                {
                    // Finds the table row by the same three-part key the action buttons use.
                    drRowSelected = Global.DtOrderManual.Rows.Find(new object[] { 
                       c1FlexGrid1[c1FlexGrid1.Row, "SenderCompID"].ToString(),
                       c1FlexGrid1[c1FlexGrid1.Row, "ClOrdID"].ToString(),
                       c1FlexGrid1[c1FlexGrid1.Row, "AcceptDate"].ToString()
                   });
                    Update_SelChange();
                }
            }
            catch (Exception er) { Global.loggerLog.Error(er.ToString()); }
        }

        /// <summary>
        /// Copies the selected row into the detail fields and sets the two buttons that depend on
        /// it. Coded fields are shown as "(code) name" using FIXOMS.util.Mapping lookups. OrderQty
        /// gets thousand separators, so 12345 becomes "12,345". With no selected row, nothing
        /// changes.
        /// </summary>
        private void Update_SelChange()
        {
            if (drRowSelected != null)
            {
                labOrderID.Text = drRowSelected["OrderID"].ToString();
                labAccount.Text = drRowSelected["Account"].ToString();
                labRealAccount.Text = drRowSelected["RealAccount"].ToString();
                labCompID.Text = drRowSelected["CompID"].ToString();
                labCompName.Text = drRowSelected["CompName"].ToString();
                labTrader.Text = drRowSelected["Trader"].ToString();
                labExecInst.Text = FIXOMS.F500.Orders.G_ExecInst(drRowSelected["ExecInst"].ToString());
                labStockID.Text = drRowSelected["StockID"].ToString();
                labSide.Text = "(" + drRowSelected["Side"].ToString() + ") " + FIXOMS.util.Mapping.Side_Info
                    (Common.Covt_Char(drRowSelected["Side"].ToString())).Name;
                labSide.BackColor = FIXOMS.util.Mapping.Side_Info(drRowSelected["Side"].ToString()).ColorFore;
                labTransactTime.Text = drRowSelected["TransactTime"].ToString();
                txtOrigTransactTime.Text = drRowSelected["OrigTransactTime"].ToString();
                labSenderCompID.Text = drRowSelected["SenderCompID"].ToString();
                labSenderSubID.Text = drRowSelected["SenderSubID"].ToString();
                labDeliverToCompID.Text = drRowSelected["DeliverToCompID"].ToString();
                labDeliverToSubID.Text = drRowSelected["DeliverToSubID"].ToString();
                labAcceptDate.Text = drRowSelected["AcceptDate"].ToString();
                labClOrdID.Text = drRowSelected["ClOrdID"].ToString();
                labSubAccount.Text = drRowSelected["SubAccount"].ToString();
                labPositionEffect.Text = "(" + drRowSelected["PositionEffect"].ToString() + ") " + FIXOMS.util.Mapping.PositionEffect_Info
                    (Common.Covt_Char(drRowSelected["PositionEffect"].ToString())).Name;
                labOrigClOrdID.Text = drRowSelected["OrigClOrdID"].ToString();
                labSecSenderCompID.Text = drRowSelected["SecSenderCompID"].ToString();
                labOrdType.Text = "(" + drRowSelected["OrdType"].ToString() + ") " + FIXOMS.util.Mapping.OrdType_Info(
                    Common.Covt_Char(drRowSelected["OrdType"].ToString())).Name;
                labOrdType.BackColor = FIXOMS.util.Mapping.OrdType_Info(drRowSelected["OrdType"].ToString()).ColorFore;
                labPrice.Text = drRowSelected["Price"].ToString();
                labOrderQty.Text = Common.Covt_Int32(drRowSelected["OrderQty"].ToString()).ToString("#,##0");
                txtInstruction.Text = drRowSelected["Instruction"].ToString();
                labTimeInForce.Text = "(" + drRowSelected["TimeInForce"].ToString() + ") " + FIXOMS.util.Mapping.TimeInForce_Info(
                    Common.Covt_Char(drRowSelected["TimeInForce"].ToString())).Name;
                labExpireDate.Text = Common.Covt_DateTime_s1(drRowSelected["ExpireDate"].ToString());
                labExpireTime.Text = drRowSelected["ExpireTime"].ToString();
                // Replace Info is shown in red and enabled only when AmendedTag has content.
                if (drRowSelected["AmendedTag"].ToString().Trim() != "")
                {
                    btnReplaceInfo.ForeColor = Color.White;
                    btnReplaceInfo.BackColor = Color.Red;
                    btnReplaceInfo.Enabled = true;
                }
                else 
                {
                    btnReplaceInfo.ForeColor = Color.Black;
                    btnReplaceInfo.BackColor = SystemColors.Control;
                    btnReplaceInfo.Enabled = false;
                }
                // Reads the column whose name FIXParser maps to tag 58, the same name used when
                // that grid column was added.
                labMessage.Text = drRowSelected[FIXParser.htTagNameMap["58"].ToString()].ToString();
                txbReSendDataID.Text = drRowSelected["ReSendDataID"].ToString();
                Global.loggerLog.Debug("EditorER status change trace . [" + drRowSelected["Trader"].ToString().Trim() + "][" + Global.ConnData.ClientID + "]");
                // Edit ER is enabled only when this client owns the row.
                if (drRowSelected["Trader"].ToString().Trim() == Global.ConnData.ClientID)
                {
                    btnEditER.Enabled = true;
                }
                else 
                {
                    btnEditER.Enabled = false;
                }
            }
        }
        private void UpdateCFGrid(string OrderID)
        {
        }

        /// <summary>
        /// Saves the grid's selection through CFGrid_RowSelToHT_M_ALL and records the row under the
        /// pointer for MouseMove.
        /// </summary>
        private void c1FlexGrid1_MouseDown(object sender, MouseEventArgs e)
        {
            FIXOMS.F500.Orders.CFGrid_RowSelToHT_M_ALL((C1FlexGrid)sender);
            if (e != null) idxMouseDownRowALL = ((C1FlexGrid)sender).HitTest(e.X, e.Y).Row;
        }

        /// <summary>
        /// While the left button is held, entering a different row re-runs MouseDown. This saves a
        /// drag selection row by row, not only at the first press.
        /// </summary>
        private void c1FlexGrid1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (((C1FlexGrid)sender).HitTest(e.X, e.Y).Row != idxMouseDownRowALL) c1FlexGrid1_MouseDown(sender, e);
            }
        }

        private void c1FlexGrid1_KeyUp(object sender, KeyEventArgs e)
        {
            FIXOMS.F500.Orders.CFGrid_RowSelToHT_M_ALL((C1FlexGrid)sender);
        }

        /// <summary>
        /// Sorting reorders the rows, so the selection saved by the MouseDown and KeyUp handlers is
        /// restored from the same store.
        /// </summary>
        private void c1FlexGrid1_AfterSort(object sender, SortColEventArgs e)
        {
            FIXOMS.F500.Orders.CFGrid_RowSelFromHT_M_ALL((C1FlexGrid)sender);
        }

        /// <summary>
        /// Runs on each change to the ALL view. e.NewIndex is the position in the view and the
        /// header occupies grid row 0, so NewIndex 4 maps to grid row 5. On a reset, NewIndex is -1
        /// and idx points at the header row.
        /// </summary>
        private void c1FlexGrid1_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            int idx = 0;
            try
            {
                idx = e.NewIndex + 1;
                if ((c1FlexGrid1.Rows.Count > 1))
                {
                    // The first time an OrderID and AcceptDate pair such as "O1,D1" is seen, it is
                    // recorded, and if that row's ExecType is A the row is moved to the top. Pairs
                    // are never removed, so later changes to the same order do not move it again.
                    string MOPK = c1FlexGrid1[idx, "OrderID"].ToString() + "," + c1FlexGrid1[idx, "AcceptDate"].ToString();
                    if (!MOrderPK.Contains(MOPK))
                    {
                        MOrderPK.Add(MOPK);
                        if (c1FlexGrid1[idx, "ExecType"].ToString() == "A")
                        {
                            FIXOMS.util.CFGrid.RowMoveFirst(c1FlexGrid1);
                        }
                    }
                    // Refreshes the detail panel from the grid's current row, then reapplies the
                    // saved selection.
                    c1FlexGrid1_SelChange(c1FlexGrid1, e);
                    FIXOMS.F500.Orders.CFGrid_RowSelFromHT_M_ALL((C1FlexGrid)sender);
                }
            }
            catch (Exception er)
            {
                Global.loggerLog.Error("[533][c1FlexGrid1_AfterDataRefresh] idx:" + idx.ToString() + " c1FlexGrid1 RowsCount:" + c1FlexGrid1.Rows.Count.ToString() + " Error:" + er.ToString());
            }
        }

        /// <summary>
        /// Same scheme as the ALL grid, using the Pending selection store and
        /// idxMouseDownRowPending.
        /// </summary>
        private void c1FlexGrid_Pending_MouseDown(object sender, MouseEventArgs e)
        {
            FIXOMS.F500.Orders.CFGrid_RowSelToHT_M_Pending((C1FlexGrid)sender);
            if (e != null) idxMouseDownRowPending = (sender as C1FlexGrid).HitTest(e.X, e.Y).Row;
        }

        private void c1FlexGrid_Pending_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (((C1FlexGrid)sender).HitTest(e.X, e.Y).Row != idxMouseDownRowPending) c1FlexGrid_Pending_MouseDown(sender, e);
            }
        }

        private void c1FlexGrid_Pending_KeyUp(object sender, KeyEventArgs e)
        {
            FIXOMS.F500.Orders.CFGrid_RowSelToHT_M_Pending((C1FlexGrid)sender);
        }

        private void c1FlexGrid_Pending_AfterSort(object sender, SortColEventArgs e)
        {
            FIXOMS.F500.Orders.CFGrid_RowSelFromHT_M_Pending((C1FlexGrid)sender);
        }

        /// <summary>
        /// Only the selection is restored here. The ALL grid's move-to-top and detail refresh do
        /// not apply to this grid.
        /// </summary>
        private void c1FlexGrid_Pending_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            FIXOMS.F500.Orders.CFGrid_RowSelFromHT_M_Pending((C1FlexGrid)sender);
        }

        #region [tabPageOrder]
        /// <summary>
        /// The Order grid shares the Pending selection store and mouse index. Its MouseMove calls
        /// the Pending grid's MouseDown handler, which acts on whichever grid is passed as sender.
        /// </summary>
        private void c1FlexGrid_Order_Click(object sender, EventArgs e)
        {
            CFGrid_SelChange((C1FlexGrid)sender);
        }

        private void c1FlexGrid_Order_KeyUp(object sender, KeyEventArgs e)
        {
            FIXOMS.F500.Orders.CFGrid_RowSelToHT_M_Pending((C1FlexGrid)sender);
        }

        private void c1FlexGrid_Order_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            FIXOMS.F500.Orders.CFGrid_RowSelFromHT_M_Pending((C1FlexGrid)sender);
        }
        /// <summary>
        /// This SelChange does nothing, so on this grid the detail panel is refreshed only by
        /// Click.
        /// </summary>
        private void c1FlexGrid_Order_SelChange(object sender, EventArgs e)
        {
        }
        private void c1FlexGrid_Order_MouseDown(object sender, MouseEventArgs e)
        {
            FIXOMS.F500.Orders.CFGrid_RowSelToHT_M_Pending((C1FlexGrid)sender);
            if (e != null) idxMouseDownRowPending = (sender as C1FlexGrid).HitTest(e.X, e.Y).Row;
        }

        private void c1FlexGrid_Order_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (((C1FlexGrid)sender).HitTest(e.X, e.Y).Row != idxMouseDownRowPending) c1FlexGrid_Pending_MouseDown(sender, e);
            }
        }
                #endregion

        #region [tabPagePark]
        /// <summary>
        /// The Park grid also uses the Pending selection store. It has no MouseDown or MouseMove
        /// handlers, so its selection is saved only on KeyUp.
        /// </summary>
        private void c1FlexGrid_Park_AfterSort(object sender, SortColEventArgs e)
        {
            FIXOMS.F500.Orders.CFGrid_RowSelFromHT_M_Pending((C1FlexGrid)sender);
        }

        private void c1FlexGrid_Park_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            FIXOMS.F500.Orders.CFGrid_RowSelFromHT_M_Pending((C1FlexGrid)sender);
        }

        private void c1FlexGrid_Park_KeyUp(object sender, KeyEventArgs e)
        {
            FIXOMS.F500.Orders.CFGrid_RowSelToHT_M_Pending((C1FlexGrid)sender);
        }

        private void c1FlexGrid_Park_Click(object sender, EventArgs e)
        {
            CFGrid_SelChange((C1FlexGrid)sender);
        }
                #endregion

        #endregion

        #region [DataView]
        /// <summary>
        /// Rebuilds the combined filter and applies it, with each tab's suffix, to all four views.
        /// Each view overwrites the status text, so the status bar ends up showing the Park view's
        /// count. The stored strFilter_* fields are not updated.
        /// </summary>
        private void dvFilter(string FilterType)
        {
            GetFilter();

            if (dvMO != null)
            {
                dvMO.RowFilter = thisFilter + strFilter_ALL_D;
                stbMsg.Text = "Record count : " + dvMO.Count.ToString();
            }
            else
            {
                Global.loggerLog.Error("[533] dvMO is null");
            }
            if (dvMOPending != null)
            {
                dvMOPending.RowFilter = thisFilter + strFilter_Pending_D;
                stbMsg.Text = "Record count : " + dvMOPending.Count.ToString();
            }
            else
            {
                Global.loggerLog.Error("[533] dvMOPending is null");
            }
            if (dvMOOrder != null)
            {
                dvMOOrder.RowFilter = thisFilter + strFilter_Order_D;
                stbMsg.Text = "Record count : " + dvMOOrder.Count.ToString();
            }
            else
            {
                Global.loggerLog.Error("[533] dvMOOrder is null");
            }
            if (dvMOPark != null)
            {
                dvMOPark.RowFilter = thisFilter + strFilter_Park_D;
                stbMsg.Text = "Record count : " + dvMOPark.Count.ToString();
            }
            else
            {
                Global.loggerLog.Error("[533] dvMOPark is null");
            }

        }

        /// <summary>
        /// Joins the base filter, the search clause and the third clause, adding " AND " only
        /// between non-empty parts. Base B with search S and an empty third part gives "B AND S";
        /// an empty base with search S gives just "S".
        /// </summary>
        private void GetFilter()
        {
            thisFilter = thisFilterBase.Trim();
            if (thisFilter.Length != 0 && filterSearch.Trim().Length != 0)
                thisFilter += " AND ";

            thisFilter += filterSearch;
            if (thisFilter.Length != 0 && filterShowCxlReplaceReject.Trim().Length != 0)
                thisFilter += " AND ";

            thisFilter += filterShowCxlReplaceReject;
        }

        /// <summary>
        /// Fills the operator list and value list for the chosen column. Coded columns use their
        /// lookup tables as values, CumQty gets comTypeLoad3, and any other column gets
        /// comTypeLoad2 with no value list. DbHelper.dvFilter_SetComValue runs after every choice.
        /// </summary>
        private void comName_SelectedIndexChanged(object sender, EventArgs e)
        {
            #region [comName]
            try
            {
                switch (comName.SelectedItem.ToString())
                {
                    case "OrdStatus":
                        Common.comTypeLoad1(ref comType);
                        comValue.DataSource = Global.DtOrdStatus.DefaultView;
                        break;
                    case "OrdType":
                        Common.comTypeLoad1(ref comType);
                        comValue.DataSource = Global.DtOrdType.DefaultView;
                        break;
                    case "Side":
                        Common.comTypeLoad1(ref comType);
                        comValue.DataSource = Global.DtSide.DefaultView;
                        break;
                    case "CumQty":
                        Common.comTypeLoad3(ref comType);
                        comValue.DataSource = null;
                        break;
                    case "TimeInForce":
                        Common.comTypeLoad1(ref comType);
                        comValue.DataSource = dtTimeInForce;
                        break;
                    default:
                        Common.comTypeLoad2(ref comType);
                        comValue.DataSource = null;
                        break;
                }
                DbHelper.dvFilter_SetComValue(comValue);
            }
            catch (Exception er) { Global.loggerLog.Error("(comName_SelectedIndexChanged)" + er.ToString()); }
            #endregion
        }

        /// <summary>
        /// Reads the column, operator and value, maps the four abbreviated column names shown in
        /// comName to real column names, and builds the search clause. An empty clause leaves the
        /// views unchanged, but filterSearch is already empty, so the next refilter drops any
        /// earlier search. The logged filter is whichever one was built last.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            Global.loggerClientActionlog.Info("[533][btnSearch_Click] ");
            #region [Search]
            string strComName = "";
            string strComType = "";
            string strComValue = "";
            DbHelper.GetComValue(ref comName, "Column", ref strComName);
            DbHelper.GetComValue(ref comType, "Operation", ref strComType);
            DbHelper.GetComValue(ref comValue, "Value", ref strComValue);
            switch (strComName)
            {
                case "S.CompID":
                    strComName = "SenderCompID";
                    break;
                case "S.SubID":
                    strComName = "SenderSubID";
                    break;
                case "O/B CompID":
                    strComName = "DeliverToCompID";
                    break;
                case "O/B SubID":
                    strComName = "DeliverToSubID";
                    break;
                default:
                    break;
            }

            filterSearch = DbHelper.GetFiltStr(strComName, strComType, strComValue);
            if (filterSearch != "")
            {
                dvFilter("search");
            }
            Global.loggerClientActionlog.Info("[533][btnSearch_Click] " + thisFilter);
            #endregion
        }

        /// <summary>
        /// Clears only the search clause; the base filter and the per-tab suffixes are kept.
        /// </summary>
        private void btnALL_Click(object sender, System.EventArgs e)
        {
            Global.loggerClientActionlog.Info("[533][btnALL_Click] ");
            filterSearch = "";
            string tabName = tabControl1.SelectedTab.Name;
            dvFilter("all");
            Global.loggerClientActionlog.Info("[533][btnALL_Click] " + thisFilter);
        }
        #endregion

        private void chkShowCxlReplaceReject_CheckedChanged(object sender, EventArgs e)
        {

            try
            {
                Global.loggerClientActionlog.Info("[533][chkShowCxlReplaceReject_CheckedChanged] " + thisFilter);
            }
            catch (Exception er) { Global.loggerLog.Error(er.ToString()); }
        }

        #region [設定 Setting]
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            FormManager.Openfrm162();
        }

        private void btnSetSort_Click(object sender, EventArgs e)
        {
            FormManager.Openfrm162();
            FormManager.Window162.InitialSetSort("533", ref c1FlexGrid1);
        }

        /// <summary>
        /// Applies the shared sortManual, or SortDefault when it is blank, to the ALL view only. It
        /// then writes the whole settings table so the sort persists.
        /// </summary>
        internal void SetSort()
        {
            if (FIXOMS.F500.Orders.sortManual.Trim().Length > 0)
            {
                dvMO.Sort = FIXOMS.F500.Orders.sortManual;
            }
            else
            {
                dvMO.Sort = SortDefault;
            }
            c1FlexGrid1.Refresh();

            Global.HTOrderManual_Setting["sortManual"] = FIXOMS.F500.Orders.sortManual;
            PersistenceHelper.binStore(Global.P2_OrderManual_Setting, Global.HTOrderManual_Setting);
        }

        /// <summary>
        /// Saves the user layout before the column-settings form opens on the ALL grid and the
        /// shared style table.
        /// </summary>
        private void btnSetCol_Click(object sender, EventArgs e)
        {
            PersistenceHelper.dtbinStore(Global.DtOrderManualStyle, c1FlexGrid1, PersistenceHelper.StoreType.User, Global.P2_OrderManual_Style);
            FormManager.Openfrm162();
            FormManager.Window162.InitialSetCol("533", ref c1FlexGrid1, ref Global.DtOrderManualStyle);
        }

        /// <summary>
        /// Applies the style table to the ALL grid and writes the table to the style file. The
        /// other three grids keep the styles they received in CFGrid_LoadData.
        /// </summary>
        internal void SetColStyle()
        {
            PersistenceHelper.dtLoad_Grid(Global.DtOrderManualStyle, c1FlexGrid1);
            PersistenceHelper.binStore(Global.P2_OrderManual_Style, Global.DtOrderManualStyle);
            c1FlexGrid1.Refresh();
        }

        /// <summary>
        /// Needs exactly one row and refuses Side "1", which is Buy in FIX. Otherwise it only sets
        /// the action label and shows a message box. If GetRowsSel returns null here, Count throws
        /// into the catch.
        /// </summary>
        private void ToolStripMenuItem_positionAdjust_Click(object sender, EventArgs e)
        {
            try
            {
                #region [Check Rows And Selected Records]
                Global.loggerClientActionlog.Info("[533][ToolStripMenuItem_positionAdjust_Click]");
                RowCollection Rows = GetRowsSel();
                if (Rows.Count != 1)
                {
                    stbMsg.Text = "Please select 1 row that you want to adjust position !! ";
                    Global.loggerClientActionlog.Info("[533]" + stbMsg.Text);
                    System.Windows.Forms.MessageBox.Show(stbMsg.Text, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                #endregion

                if (Rows[0]["Side"].ToString() == "1")
                {
                    stbMsg.Text = "Buy order does NOT need to adjust position !! ";
                    Global.loggerClientActionlog.Info("[533]" + stbMsg.Text);
                    System.Windows.Forms.MessageBox.Show(stbMsg.Text, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                FIXOMS.F500.Orders.Message = "[ PositionAdjust ]";

                System.Windows.Forms.MessageBox.Show("PositionAdjust");

            }
            catch (Exception er) { Global.loggerLog.Error(er.ToString()); }
        }
        #endregion

        /// <summary>
        /// A pending status in the new message sets the flag at once. Any other status re-queries
        /// the table with strFilter_Pending, the Load-time filter, so the flag stays set while any
        /// pending row remains. Each path calls Refresh so DrawItem repaints the tabs.
        /// </summary>
        internal void ChkPending(char HandlInst, char OrdStatus)
        {
            if (OrdStatus == '6' || OrdStatus == 'A' || OrdStatus == 'E')
            {
                PendingFlag = true;
                tabControl1.Refresh();
            }
            else
            {
                DataRow[] rowF = Global.DtOrderManual.Select(this.strFilter_Pending);
                if (rowF.Length != 0)
                {
                    PendingFlag = true;
                    tabControl1.Refresh();
                }
                else
                {
                    PendingFlag = false;
                    tabControl1.Refresh();
                }
            }
        }

        /// <summary>
        /// Like Done for Day, passes the selection unchanged to the 535 form, here with the
        /// UnsolicitedCancel action.
        /// </summary>
        private void btnUnsolicitedCancel_Click(object sender, EventArgs e)
        {
            try
            {
                #region [Check Rows And Selected Records]
                Global.loggerClientActionlog.Info("[533][btnUnsolicitedCancel_Click]");
                RowCollection Rows = GetRowsSel();
                if (Rows == null)
                {
                    return;
                }
                if (Rows.Count <= 0)
                {
                    stbMsg.Text = "No Data. Please select rows that you want to Send UnsolicitedCancel !!";
                    Global.loggerClientActionlog.Info("[533]" + stbMsg.Text);
                    System.Windows.Forms.MessageBox.Show(stbMsg.Text, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                #endregion
                FIXOMS.F500.Orders.Message = "[ UnsolicitedCancel ]";
                FormManager.Openfrm535();
                FormManager.Window535.LoadRows(FIXOMS.F500.Orders.TypeOrder.ManualOrder, Rows, FIXOMS.F500.Orders.TypeAct.UnsolicitedCancel, false);
            }
            catch (Exception er) { Global.loggerLog.Error(er.ToString()); }
        }

        /// <summary>
        /// CallBRIVATIXOrde is sent a null row with flag "0" when the form closes.
        /// </summary>
        private void FIXOMS533JAS_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataRow tempdr = null;
            Global.CallBRIVATIXOrde(tempdr, "0");
            Global.loggerLog.Info("FIXOMS-Form closed");
        }

        /// <summary>
        /// Handles pending first, then park. A zero count resets the label. A changed count clears
        /// the click flag and stores the new count. While the flag is clear, each tick swaps red
        /// and yellow, so the label blinks; after a click it holds its colours until the count
        /// changes. Counts 2, 2, 3 with a click after the first tick give: blink, steady, blinking
        /// again.
        /// </summary>
        private void timChkStus_Tick(object sender, EventArgs e)
        {
            PendingCount = FIXParser.htCheckPendingStatus.Count;
            if (PendingCount == 0)
            {
                PendingCountPre = PendingCount;
                labCheckPending.Text = "Pending";
                labCheckPending.ForeColor = Color.Black;
                labCheckPending.BackColor = SystemColors.Control;
            }
            else
            {
                if (PendingCount != PendingCountPre)
                {
                    PendingCountPre = PendingCount;
                    PendingNoticeClick = false;
                }
                if (PendingNoticeClick == false)
                {
                    labCheckPending.Text = "Pending(" + PendingCount.ToString() + ")";
                    if (PendingNoticeColor)
                    {
                        labCheckPending.BackColor = Color.Red;
                        labCheckPending.ForeColor = Color.Yellow;
                        PendingNoticeColor = false;
                    }
                    else
                    {
                        labCheckPending.BackColor = Color.Yellow;
                        labCheckPending.ForeColor = Color.Red;
                        PendingNoticeColor = true;
                    }

                }
                else
                {
                    if (PendingCount != PendingCountPre)
                    {
                        labCheckPending.Text = "Pending(" + PendingCount.ToString() + ")";
                        if (PendingNoticeColor)
                        {
                            labCheckPending.BackColor = Color.Red;
                            labCheckPending.ForeColor = Color.Yellow;
                            PendingNoticeColor = false;
                        }
                        else
                        {
                            labCheckPending.BackColor = Color.Yellow;
                            labCheckPending.ForeColor = Color.Red;
                            PendingNoticeColor = true;
                        }
                    }
                    else
                    {
                        labCheckPending.Text = "Pending(" + PendingCount.ToString() + ")";
                        if (PendingNoticeColor)
                        {
                            labCheckPending.BackColor = Color.Red;
                            labCheckPending.ForeColor = Color.Yellow;
                        }
                        else
                        {
                            labCheckPending.BackColor = Color.Yellow;
                            labCheckPending.ForeColor = Color.Red;
                        }
                    }
                }

            }

            // Park uses the same scheme with its own fields and label.
            ParkCount = FIXParser.htCheckParkStatus.Count;
            if (ParkCount == 0)
            {
                ParkCountPre = ParkCount;
                labCheckPark.Text = "Park";
                labCheckPark.ForeColor = Color.Black;
                labCheckPark.BackColor = SystemColors.Control;
            }
            else
            {
                if (ParkCount != ParkCountPre)
                {
                    ParkCountPre = ParkCount;
                    ParkNoticeClick = false;
                }
                if (ParkNoticeClick == false)
                {
                    labCheckPark.Text = "Park(" + ParkCount.ToString() + ")";
                    if (ParkNoticeColor)
                    {
                        labCheckPark.BackColor = Color.Red;
                        labCheckPark.ForeColor = Color.Yellow;
                        ParkNoticeColor = false;
                    }
                    else
                    {
                        labCheckPark.BackColor = Color.Yellow;
                        labCheckPark.ForeColor = Color.Red;
                        ParkNoticeColor = true;
                    }
                }
                else
                {
                    if (ParkCount != ParkCountPre)
                    {
                        labCheckPark.Text = "Park(" + ParkCount.ToString() + ")";
                        if (ParkNoticeColor)
                        {
                            labCheckPark.BackColor = Color.Red;
                            labCheckPark.ForeColor = Color.Yellow;
                            ParkNoticeColor = false;
                        }
                        else
                        {
                            labCheckPark.BackColor = Color.Yellow;
                            labCheckPark.ForeColor = Color.Red;
                            ParkNoticeColor = true;
                        }
                    }
                    else
                    {
                        labCheckPark.Text = "Park(" + ParkCount.ToString() + ")";
                        if (ParkNoticeColor)
                        {
                            labCheckPark.BackColor = Color.Red;
                            labCheckPark.ForeColor = Color.Yellow;
                        }
                        else
                        {
                            labCheckPark.BackColor = Color.Yellow;
                            labCheckPark.ForeColor = Color.Red;
                        }
                    }
                }
            }
            #region [SocketUpDown Status Check:2017/05/23]
            // Shows Connected only when Global.skd_order exists and reports IsConnected; a null
            // socket is shown as Disconnected.
            if (Global.skd_order != null && Global.skd_order.IsConnected)
            {
                lblIsConnected.BackColor = Color.White;
                lblIsConnected.ForeColor = Color.Black;
                lblIsConnected.Text = "Connected";
            }
            else
            {
                lblIsConnected.BackColor = Color.Black;
                lblIsConnected.ForeColor = Color.Red;
                lblIsConnected.Text = "Disconnected";
            }
            #endregion
        }

        /// <summary>
        /// Switches to the Pending tab and marks the notice as clicked, which stops the blinking
        /// until the pending count changes. Nothing happens if that tab page already has focus.
        /// </summary>
        private void labCheckPending_Click(object sender, EventArgs e)
        {
            if (tabControl1.TabPages["tabPagePending"].Focused == false)
            {
                tabControl1.SelectedTab = tabControl1.TabPages["tabPagePending"];
                tabControl1.TabPages["tabPagePending"].Focus();
                tabControl1.Refresh();
                PendingNoticeClick = true;
            }
        }

        /// <summary>
        /// Click handler of the Park label; it does for the Park tab what labCheckPending_Click
        /// does for Pending.
        /// </summary>
        private void label26_Click(object sender, EventArgs e)
        {
            if (tabControl1.TabPages["tabPagePark"].Focused == false)
            {
                tabControl1.SelectedTab = tabControl1.TabPages["tabPagePark"];
                tabControl1.TabPages["tabPagePark"].Focus();
                tabControl1.Refresh();
                ParkNoticeClick = true;
            }
        }

        /// <summary>
        /// Keeps the global sound switch in step with the box.
        /// </summary>
        private void ckbSound_CheckedChanged(object sender, EventArgs e)
        {
            Global.PlaySound = ckbSound.Checked;
        }

        /// <summary>
        /// Draws each tab header. Only index 1, the Pending tab in the designer's order, changes
        /// look: bold red on lime green while PendingFlag is set. Text is centred horizontally and
        /// drawn 3 px below the top, and the font, brushes and format are disposed after each
        /// paint.
        /// </summary>
        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                string TabName = tabControl1.TabPages[e.Index].Text;
                Font TabFont;
                Brush TextBrush, BackBrush;
                if (e.Index == 1)
                {
                    if (PendingFlag == true)
                    {
                        TabFont = new Font(e.Font, FontStyle.Bold);
                        TextBrush = new SolidBrush(Color.Red);
                        BackBrush = new SolidBrush(Color.LimeGreen);
                    }
                    else
                    {
                        TabFont = new Font(e.Font, FontStyle.Regular);
                        TextBrush = new SolidBrush(Color.Black);
                        BackBrush = new SolidBrush(SystemColors.Control);
                    }
                }
                else
                {
                    TabFont = new Font(e.Font, FontStyle.Regular);
                    TextBrush = new SolidBrush(Color.Black);
                    BackBrush = new SolidBrush(SystemColors.Control);
                }
                e.Graphics.FillRectangle(BackBrush, e.Bounds);
                Rectangle r = e.Bounds;
                r = new Rectangle(r.X, r.Y + 3, r.Width, r.Height - 3);
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                e.Graphics.DrawString(TabName, TabFont, TextBrush, r, sf);
                sf.Dispose();
                TabFont.Dispose();
                BackBrush.Dispose();
                TextBrush.Dispose();
            }
            catch (Exception er) { Global.loggerLog.Error(er.ToString()); }
        }

        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {

        }

        /// <summary>
        /// Escape is consumed here, so it never reaches the dialog-key stage that would press the
        /// CancelButton. Alt+1 to Alt+4 select tabs 0 to 3 and then still pass to the base method.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                return true;
            }
            else
            {
                if (keyData == (Keys.D1 | Keys.Alt))
                {
                    tabControl1.SelectedIndex = 0;
                }
                else if (keyData == (Keys.D2 | Keys.Alt))
                {
                    tabControl1.SelectedIndex = 1;
                }
                else if (keyData == (Keys.D3 | Keys.Alt))
                {
                    tabControl1.SelectedIndex = 2;
                }
                else if (keyData == (Keys.D4 | Keys.Alt))
                {
                    tabControl1.SelectedIndex = 3;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }


    }
}
