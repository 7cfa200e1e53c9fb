/*
 * Shows rejected FIX traffic in three tabs: reject messages from Global.DtRejectMsg, and order
 * rejects from Global.DtOrderRj split into DMA and manual views by HandlInst. Each tab binds a
 * C1FlexGrid to a DataView whose RowFilter is rebuilt from parts: a fixed base, a user search, and
 * a UI part that the Stop/Start auto-refresh methods set to freeze the list below a sequence
 * ceiling. Other threads reach the form through the Invk_ methods, which run status text and tab
 * switches on the UI thread through delegates built in the constructor. Selecting a row copies its
 * fields into read-only text boxes. The Sound and AutoPop check boxes mirror per-tab flags in
 * Global that are saved to file on each change.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using C1.Win.C1FlexGrid;
namespace FIXOMS
{
	public class FIXOMS173 : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Captures the shared reject-message table when the form is constructed; dvDK is built
		/// over it in the Load handler.
		/// </summary>
		private DataTable dtDK = Global.DtRejectMsg;
		/// <summary>
		/// GetFilterDK joins the search part and the UI part into filterDKFinal, the expression
		/// last applied to dvDK.
		/// </summary>
		private string filterDKFinal = "";
		private string filterDKUI = "";
		private string filterDKSearch = "";

		/// <summary>
		/// The DMA and EDA views both read Global.DtOrderRj and are kept apart only by their base
		/// filters: HandlInst '1' for DMA, '2' or '3' for EDA. GetFilterDMA builds the final filter
		/// as Base AND Search AND UI.
		/// </summary>
		private DataTable dtDMA = Global.DtOrderRj;
		private string filterDMAFinal = "";
		private string filterDMABase = "HandlInst='1'";
		private string filterDMAUI = "";
		private string filterDMASearch = "";		
		
		/// <summary>
		/// Same table as dtDMA; GetFilterEDA combines these parts in the same order.
		/// </summary>
		private DataTable dtEDA = Global.DtOrderRj;
		private string filterEDAFinal = "";
		private string filterEDABase = "(HandlInst='2' or HandlInst='3')";
		private string filterEDAUI = "";
		private string filterEDASearch = "";

		/// <summary>
		/// Holds the SeqNo ceiling expression from StopDvAutoRefreshRj_DMAEDA, copied into the UI
		/// part of whichever DMA/EDA view is on screen.
		/// </summary>
		private string filterUI = "";

		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridDK;
		internal System.Windows.Forms.Button btn_Close;
		private System.Windows.Forms.Panel panel1T_0Main;
		private System.Windows.Forms.Panel panel2B_0Main;
		private System.Windows.Forms.Panel panel2B_L1;
		private System.Windows.Forms.Panel panel2B_Close;
		internal System.Windows.Forms.StatusBar stbRecLoading;
		private System.Windows.Forms.Panel panel1T_L2;
		internal System.Windows.Forms.ComboBox comType;
		internal System.Windows.Forms.ComboBox comValue;
		internal System.Windows.Forms.ComboBox comName;
		internal System.Windows.Forms.Button btnSearch;
		internal System.Windows.Forms.Button btnALL;
		private System.Windows.Forms.Button btnSetting;
		private System.Windows.Forms.CheckBox chkAutoPop;
		private System.Windows.Forms.CheckBox chkSound;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageDKRj;
		private System.Windows.Forms.TabPage tabPageDMARj;
		private System.Windows.Forms.Panel panel3C_Detail;
		private System.Windows.Forms.TextBox txtTargetCompID;
		internal System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtRefSeqNum;
		internal System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtMsgSeqNum;
		internal System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtBusinessRejectReason;
		internal System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtMsg;
		private System.Windows.Forms.TextBox txtDKReason;
		internal System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtExecID;
		internal System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtOrderID;
		internal System.Windows.Forms.Label label2;
		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridDMA;
		private System.Windows.Forms.TabPage tabPageEDARj;
		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridEDA;
		private System.Windows.Forms.Panel panelDMA_B_0Main;
		private System.Windows.Forms.Panel paneDMA_T_0Main;
		private System.Windows.Forms.Panel panelDMA_Grid;
		private System.Windows.Forms.Panel panelEDA_Grid;
		private System.Windows.Forms.Panel panelEDA_B_0Main;
		private System.Windows.Forms.Panel panelEDA_T_0Main;
		private System.Windows.Forms.TextBox txtSenderCompID;
		internal System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtSenderSubID;
		internal System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtTargetSubID;
		internal System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox txtOnBehalfOfCompID;
		internal System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox txtDeliverToCompID;
		internal System.Windows.Forms.Label label13;
		private System.Windows.Forms.Panel panel2B_L1_RecLoading;
		private System.Windows.Forms.Panel panel2B_L1_Msg;
		private System.Windows.Forms.Panel panelDK_B_0Main;
		private System.Windows.Forms.Panel panelDK_Grid;
		private System.Windows.Forms.LinkLabel linkAutoDoneDMA;
		private System.Windows.Forms.LinkLabel linkAutoDoneEDA;
		internal System.Windows.Forms.Button btn_Export2NewEDA;
		internal System.Windows.Forms.Button btn_Export2NewDMA;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// These views are created in the Load handler and are null before it runs; dvFilterDK,
		/// dvFilterDMA, dvFilterEDA and the Stop methods check for null before using them.
		/// </summary>
		public System.Data.DataView dvDK;
		public System.Data.DataView dvDMA;
		public System.Data.DataView dvEDA;

		/// <summary>
		/// Lets other threads update the status bar: Control.Invoke runs Load_RecLoading on the
		/// form's UI thread and blocks the caller until it returns. The window handle must already
		/// exist for Invoke to work.
		/// </summary>
		internal void Invk_RecLoading(string msg, RecLoadEnum RecLoadEnum0)
		{
			this.Invoke(this.CallBack_RecLoading, new object[]{msg,RecLoadEnum0});
		}

		//判斷目標Loading訊息，要銜接訊息的頁面
		private void Load_RecLoading(string msg, RecLoadEnum RecLoadEnum0)
		{
			// Status text is shown only when its kind matches the tab in view: DK on the DK tab,
			// DMAEDA on either the DMA or the EDA tab. For example, a DMAEDA message that arrives
			// while the DK tab is selected is dropped, and the status bar keeps its old text.
			bool NoMatchTaget = false;
			if (RecLoadEnum0 == RecLoadEnum.DK && tabControl1.SelectedTab == tabPageDKRj)
				NoMatchTaget = false;
			else if ((RecLoadEnum0 == RecLoadEnum.DMAEDA) && tabControl1.SelectedTab == tabPageDMARj)
				NoMatchTaget = false;
			else if ((RecLoadEnum0 == RecLoadEnum.DMAEDA) && tabControl1.SelectedTab == tabPageEDARj)
				NoMatchTaget = false;
			else 
				NoMatchTaget = true;

			if (!NoMatchTaget) 
				this.stbRecLoading.Text = msg;		
		}

		/// <summary>
		/// Lets other threads switch tabs; Control.Invoke runs TabPageSelect on the UI thread and
		/// waits for it to finish.
		/// </summary>
		internal void Invk_TabPageSelect(TabPageEnum TabPageName)
		{
			this.Invoke(this.CallBack_TabPageSelect, new object[]{TabPageName});			
		}

		private void TabPageSelect(TabPageEnum TabPageName)
		{
			switch(TabPageName)
			{
				case TabPageEnum.DK:
					tabControl1.SelectTab(tabPageDKRj);
					break;
				case TabPageEnum.DMA:
					tabControl1.SelectTab(tabPageDMARj);
					break;
				case TabPageEnum.EDA:
					tabControl1.SelectTab(tabPageEDARj);
					break;
			}
			// SelectTab raises SelectedIndexChanged only when the tab actually changes. The
			// explicit call re-syncs the Sound and AutoPop check boxes even when the requested tab
			// was already selected.
			tabControl1_SelectedIndexChanged(tabControl1,null);
		}

		/// <summary>
		/// Both callbacks are assigned once in the constructor; the Invk_ methods pass them to
		/// Invoke.
		/// </summary>
		private FIXOMS173.dlg_TabPageSelect CallBack_TabPageSelect;
		private FIXOMS173.dlg_RecLoading CallBack_RecLoading;
		/// <summary>
		/// Load_RecLoading matches DMAEDA against both the DMA and the EDA tab.
		/// </summary>
		internal enum RecLoadEnum{
			DK,
			DMAEDA
		}
		internal enum TabPageEnum
		{
			DK,
			DMA,
			EDA
		}
		private delegate void dlg_RecLoading(string msg, RecLoadEnum RecLoadEnum);
		private delegate void dlg_TabPageSelect(TabPageEnum TabPageName);

		#region 起始值...
		public FIXOMS173()
		{
			InitializeComponent();
			// The callbacks are built right after InitializeComponent, so any Invk_ call on a
			// constructed form finds them set.
			CallBack_RecLoading = new FIXOMS173.dlg_RecLoading(Load_RecLoading);
			CallBack_TabPageSelect = new FIXOMS173.dlg_TabPageSelect(TabPageSelect);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FIXOMS173));
			this.btn_Close = new System.Windows.Forms.Button();
			this.panel1T_0Main = new System.Windows.Forms.Panel();
			this.panel1T_L2 = new System.Windows.Forms.Panel();
			this.comType = new System.Windows.Forms.ComboBox();
			this.comValue = new System.Windows.Forms.ComboBox();
			this.comName = new System.Windows.Forms.ComboBox();
			this.btnSearch = new System.Windows.Forms.Button();
			this.btnALL = new System.Windows.Forms.Button();
			this.panel2B_0Main = new System.Windows.Forms.Panel();
			this.panel2B_L1 = new System.Windows.Forms.Panel();
			this.panel2B_L1_Msg = new System.Windows.Forms.Panel();
			this.txtMsg = new System.Windows.Forms.TextBox();
			this.panel2B_L1_RecLoading = new System.Windows.Forms.Panel();
			this.stbRecLoading = new System.Windows.Forms.StatusBar();
			this.panel2B_Close = new System.Windows.Forms.Panel();
			this.btnSetting = new System.Windows.Forms.Button();
			this.chkAutoPop = new System.Windows.Forms.CheckBox();
			this.chkSound = new System.Windows.Forms.CheckBox();
			this.c1FlexGridDK = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageDKRj = new System.Windows.Forms.TabPage();
			this.panelDK_Grid = new System.Windows.Forms.Panel();
			this.panelDK_B_0Main = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.txtDeliverToCompID = new System.Windows.Forms.TextBox();
			this.txtMsgSeqNum = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.txtTargetSubID = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.txtRefSeqNum = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtTargetCompID = new System.Windows.Forms.TextBox();
			this.txtBusinessRejectReason = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txtDKReason = new System.Windows.Forms.TextBox();
			this.tabPageDMARj = new System.Windows.Forms.TabPage();
			this.panelDMA_Grid = new System.Windows.Forms.Panel();
			this.c1FlexGridDMA = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panelDMA_B_0Main = new System.Windows.Forms.Panel();
			this.paneDMA_T_0Main = new System.Windows.Forms.Panel();
			this.btn_Export2NewDMA = new System.Windows.Forms.Button();
			this.linkAutoDoneDMA = new System.Windows.Forms.LinkLabel();
			this.tabPageEDARj = new System.Windows.Forms.TabPage();
			this.panelEDA_Grid = new System.Windows.Forms.Panel();
			this.c1FlexGridEDA = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panelEDA_B_0Main = new System.Windows.Forms.Panel();
			this.panelEDA_T_0Main = new System.Windows.Forms.Panel();
			this.btn_Export2NewEDA = new System.Windows.Forms.Button();
			this.linkAutoDoneEDA = new System.Windows.Forms.LinkLabel();
			this.panel3C_Detail = new System.Windows.Forms.Panel();
			this.txtOnBehalfOfCompID = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.txtSenderSubID = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.txtSenderCompID = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txtOrderID = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtExecID = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.panel1T_0Main.SuspendLayout();
			this.panel1T_L2.SuspendLayout();
			this.panel2B_0Main.SuspendLayout();
			this.panel2B_L1.SuspendLayout();
			this.panel2B_L1_Msg.SuspendLayout();
			this.panel2B_L1_RecLoading.SuspendLayout();
			this.panel2B_Close.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDK)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPageDKRj.SuspendLayout();
			this.panelDK_Grid.SuspendLayout();
			this.panelDK_B_0Main.SuspendLayout();
			this.tabPageDMARj.SuspendLayout();
			this.panelDMA_Grid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDMA)).BeginInit();
			this.paneDMA_T_0Main.SuspendLayout();
			this.tabPageEDARj.SuspendLayout();
			this.panelEDA_Grid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGridEDA)).BeginInit();
			this.panelEDA_T_0Main.SuspendLayout();
			this.panel3C_Detail.SuspendLayout();
			this.SuspendLayout();
			// 
			// btn_Close
			// 
			this.btn_Close.BackColor = System.Drawing.Color.LightGray;
			this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Close.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn_Close.Location = new System.Drawing.Point(206, 0);
			this.btn_Close.Name = "btn_Close";
			this.btn_Close.Size = new System.Drawing.Size(50, 24);
			this.btn_Close.TabIndex = 0;
			this.btn_Close.TabStop = false;
			this.btn_Close.Text = "Close";
			this.btn_Close.UseVisualStyleBackColor = false;
			this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
			// 
			// panel1T_0Main
			// 
			this.panel1T_0Main.BackColor = System.Drawing.Color.Pink;
			this.panel1T_0Main.Controls.Add(this.panel1T_L2);
			this.panel1T_0Main.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1T_0Main.Location = new System.Drawing.Point(3, 3);
			this.panel1T_0Main.Name = "panel1T_0Main";
			this.panel1T_0Main.Size = new System.Drawing.Size(978, 26);
			this.panel1T_0Main.TabIndex = 0;
			// 
			// panel1T_L2
			// 
			this.panel1T_L2.BackColor = System.Drawing.Color.Pink;
			this.panel1T_L2.Controls.Add(this.comType);
			this.panel1T_L2.Controls.Add(this.comValue);
			this.panel1T_L2.Controls.Add(this.comName);
			this.panel1T_L2.Controls.Add(this.btnSearch);
			this.panel1T_L2.Controls.Add(this.btnALL);
			this.panel1T_L2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1T_L2.Location = new System.Drawing.Point(0, 0);
			this.panel1T_L2.Name = "panel1T_L2";
			this.panel1T_L2.Size = new System.Drawing.Size(417, 26);
			this.panel1T_L2.TabIndex = 6;
			// 
			// comType
			// 
			this.comType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comType.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comType.Items.AddRange(new object[] {
			"=",
			"<>",
			"like"});
			this.comType.Location = new System.Drawing.Point(117, 1);
			this.comType.Name = "comType";
			this.comType.Size = new System.Drawing.Size(56, 23);
			this.comType.TabIndex = 6;
			// 
			// comValue
			// 
			this.comValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comValue.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comValue.Location = new System.Drawing.Point(173, 1);
			this.comValue.Name = "comValue";
			this.comValue.Size = new System.Drawing.Size(136, 23);
			this.comValue.TabIndex = 2;
			// 
			// comName
			// 
			this.comName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comName.Items.AddRange(new object[] {
			"MsgType",
			"TargetCompID",
			"OrderID",
			"ExecID",
			"Symbol"});
			this.comName.Location = new System.Drawing.Point(5, 1);
			this.comName.Name = "comName";
			this.comName.Size = new System.Drawing.Size(112, 23);
			this.comName.TabIndex = 0;
			this.comName.SelectedIndexChanged += new System.EventHandler(this.comName_SelectedIndexChanged);
			// 
			// btnSearch
			// 
			this.btnSearch.BackColor = System.Drawing.SystemColors.Control;
			this.btnSearch.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSearch.Location = new System.Drawing.Point(309, 1);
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
			this.btnALL.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnALL.Location = new System.Drawing.Point(365, 1);
			this.btnALL.Name = "btnALL";
			this.btnALL.Size = new System.Drawing.Size(40, 24);
			this.btnALL.TabIndex = 4;
			this.btnALL.Text = "ALL";
			this.btnALL.UseVisualStyleBackColor = false;
			this.btnALL.Click += new System.EventHandler(this.btnALL_Click);
			// 
			// panel2B_0Main
			// 
			this.panel2B_0Main.BackColor = System.Drawing.Color.MistyRose;
			this.panel2B_0Main.Controls.Add(this.panel2B_L1);
			this.panel2B_0Main.Controls.Add(this.panel2B_Close);
			this.panel2B_0Main.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2B_0Main.Location = new System.Drawing.Point(0, 334);
			this.panel2B_0Main.Name = "panel2B_0Main";
			this.panel2B_0Main.Size = new System.Drawing.Size(992, 24);
			this.panel2B_0Main.TabIndex = 2;
			// 
			// panel2B_L1
			// 
			this.panel2B_L1.Controls.Add(this.panel2B_L1_Msg);
			this.panel2B_L1.Controls.Add(this.panel2B_L1_RecLoading);
			this.panel2B_L1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2B_L1.Location = new System.Drawing.Point(0, 0);
			this.panel2B_L1.Name = "panel2B_L1";
			this.panel2B_L1.Size = new System.Drawing.Size(735, 24);
			this.panel2B_L1.TabIndex = 0;
			// 
			// panel2B_L1_Msg
			// 
			this.panel2B_L1_Msg.Controls.Add(this.txtMsg);
			this.panel2B_L1_Msg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2B_L1_Msg.Location = new System.Drawing.Point(124, 0);
			this.panel2B_L1_Msg.Name = "panel2B_L1_Msg";
			this.panel2B_L1_Msg.Size = new System.Drawing.Size(611, 24);
			this.panel2B_L1_Msg.TabIndex = 17;
			// 
			// txtMsg
			// 
			this.txtMsg.BackColor = System.Drawing.Color.Gainsboro;
			this.txtMsg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtMsg.Location = new System.Drawing.Point(0, 0);
			this.txtMsg.Name = "txtMsg";
			this.txtMsg.ReadOnly = true;
			this.txtMsg.Size = new System.Drawing.Size(611, 21);
			this.txtMsg.TabIndex = 15;
			// 
			// panel2B_L1_RecLoading
			// 
			this.panel2B_L1_RecLoading.Controls.Add(this.stbRecLoading);
			this.panel2B_L1_RecLoading.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2B_L1_RecLoading.Location = new System.Drawing.Point(0, 0);
			this.panel2B_L1_RecLoading.Name = "panel2B_L1_RecLoading";
			this.panel2B_L1_RecLoading.Size = new System.Drawing.Size(124, 24);
			this.panel2B_L1_RecLoading.TabIndex = 16;
			// 
			// stbRecLoading
			// 
			this.stbRecLoading.Dock = System.Windows.Forms.DockStyle.Fill;
			this.stbRecLoading.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.stbRecLoading.Location = new System.Drawing.Point(0, 0);
			this.stbRecLoading.Name = "stbRecLoading";
			this.stbRecLoading.Size = new System.Drawing.Size(124, 24);
			this.stbRecLoading.TabIndex = 1;
			// 
			// panel2B_Close
			// 
			this.panel2B_Close.BackColor = System.Drawing.Color.LightGray;
			this.panel2B_Close.Controls.Add(this.btnSetting);
			this.panel2B_Close.Controls.Add(this.btn_Close);
			this.panel2B_Close.Controls.Add(this.chkAutoPop);
			this.panel2B_Close.Controls.Add(this.chkSound);
			this.panel2B_Close.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2B_Close.Location = new System.Drawing.Point(735, 0);
			this.panel2B_Close.Name = "panel2B_Close";
			this.panel2B_Close.Size = new System.Drawing.Size(257, 24);
			this.panel2B_Close.TabIndex = 2;
			// 
			// btnSetting
			// 
			this.btnSetting.BackColor = System.Drawing.SystemColors.Info;
			this.btnSetting.Location = new System.Drawing.Point(145, 0);
			this.btnSetting.Name = "btnSetting";
			this.btnSetting.Size = new System.Drawing.Size(60, 24);
			this.btnSetting.TabIndex = 177;
			this.btnSetting.Text = "Setting";
			this.btnSetting.UseVisualStyleBackColor = false;
			this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
			// 
			// chkAutoPop
			// 
			this.chkAutoPop.AutoSize = true;
			this.chkAutoPop.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(1)));
			this.chkAutoPop.Location = new System.Drawing.Point(71, 3);
			this.chkAutoPop.Name = "chkAutoPop";
			this.chkAutoPop.Size = new System.Drawing.Size(72, 19);
			this.chkAutoPop.TabIndex = 179;
			this.chkAutoPop.Text = "AutoPop";
			this.chkAutoPop.UseVisualStyleBackColor = false;
			this.chkAutoPop.CheckedChanged += new System.EventHandler(this.chkAutoPop_CheckedChanged);
			// 
			// chkSound
			// 
			this.chkSound.AutoSize = true;
			this.chkSound.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(1)));
			this.chkSound.Location = new System.Drawing.Point(6, 3);
			this.chkSound.Name = "chkSound";
			this.chkSound.Size = new System.Drawing.Size(62, 19);
			this.chkSound.TabIndex = 178;
			this.chkSound.Text = "Sound";
			this.chkSound.UseVisualStyleBackColor = false;
			this.chkSound.CheckedChanged += new System.EventHandler(this.chkSound_CheckedChanged);
			// 
			// c1FlexGridDK
			// 
			this.c1FlexGridDK.BackColor = System.Drawing.SystemColors.Window;
			this.c1FlexGridDK.ColumnInfo = "10,0,0,0,0,90,Columns:";
			this.c1FlexGridDK.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1FlexGridDK.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this.c1FlexGridDK.ForeColor = System.Drawing.SystemColors.WindowText;
			this.c1FlexGridDK.Location = new System.Drawing.Point(0, 0);
			this.c1FlexGridDK.Name = "c1FlexGridDK";
			this.c1FlexGridDK.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.c1FlexGridDK.Size = new System.Drawing.Size(978, 194);
			this.c1FlexGridDK.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGridDK.Styles"));
			this.c1FlexGridDK.TabIndex = 0;
			this.c1FlexGridDK.SelChange += new System.EventHandler(this.c1FlexGridDK_SelChange);
			this.c1FlexGridDK.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGridDK_AfterDataRefresh);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageDKRj);
			this.tabControl1.Controls.Add(this.tabPageDMARj);
			this.tabControl1.Controls.Add(this.tabPageEDARj);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(992, 306);
			this.tabControl1.TabIndex = 102;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPageDKRj
			// 
			this.tabPageDKRj.Controls.Add(this.panelDK_Grid);
			this.tabPageDKRj.Controls.Add(this.panelDK_B_0Main);
			this.tabPageDKRj.Controls.Add(this.panel1T_0Main);
			this.tabPageDKRj.Location = new System.Drawing.Point(4, 24);
			this.tabPageDKRj.Name = "tabPageDKRj";
			this.tabPageDKRj.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageDKRj.Size = new System.Drawing.Size(984, 278);
			this.tabPageDKRj.TabIndex = 0;
			this.tabPageDKRj.Text = "DK Rj";
			this.tabPageDKRj.UseVisualStyleBackColor = true;
			// 
			// panelDK_Grid
			// 
			this.panelDK_Grid.Controls.Add(this.c1FlexGridDK);
			this.panelDK_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDK_Grid.Location = new System.Drawing.Point(3, 29);
			this.panelDK_Grid.Name = "panelDK_Grid";
			this.panelDK_Grid.Size = new System.Drawing.Size(978, 194);
			this.panelDK_Grid.TabIndex = 106;
			// 
			// panelDK_B_0Main
			// 
			this.panelDK_B_0Main.BackColor = System.Drawing.Color.Pink;
			this.panelDK_B_0Main.Controls.Add(this.panel1);
			this.panelDK_B_0Main.Controls.Add(this.txtDeliverToCompID);
			this.panelDK_B_0Main.Controls.Add(this.txtMsgSeqNum);
			this.panelDK_B_0Main.Controls.Add(this.label13);
			this.panelDK_B_0Main.Controls.Add(this.label5);
			this.panelDK_B_0Main.Controls.Add(this.txtTargetSubID);
			this.panelDK_B_0Main.Controls.Add(this.label1);
			this.panelDK_B_0Main.Controls.Add(this.label11);
			this.panelDK_B_0Main.Controls.Add(this.txtRefSeqNum);
			this.panelDK_B_0Main.Controls.Add(this.label7);
			this.panelDK_B_0Main.Controls.Add(this.label6);
			this.panelDK_B_0Main.Controls.Add(this.txtTargetCompID);
			this.panelDK_B_0Main.Controls.Add(this.txtBusinessRejectReason);
			this.panelDK_B_0Main.Controls.Add(this.label9);
			this.panelDK_B_0Main.Controls.Add(this.txtDKReason);
			this.panelDK_B_0Main.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelDK_B_0Main.Location = new System.Drawing.Point(3, 223);
			this.panelDK_B_0Main.Name = "panelDK_B_0Main";
			this.panelDK_B_0Main.Size = new System.Drawing.Size(978, 52);
			this.panelDK_B_0Main.TabIndex = 105;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.Color.LightGray;
			this.panel1.Location = new System.Drawing.Point(774, 28);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(204, 24);
			this.panel1.TabIndex = 33;
			// 
			// txtDeliverToCompID
			// 
			this.txtDeliverToCompID.BackColor = System.Drawing.Color.Gainsboro;
			this.txtDeliverToCompID.Location = new System.Drawing.Point(849, 4);
			this.txtDeliverToCompID.Name = "txtDeliverToCompID";
			this.txtDeliverToCompID.ReadOnly = true;
			this.txtDeliverToCompID.Size = new System.Drawing.Size(120, 21);
			this.txtDeliverToCompID.TabIndex = 32;
			// 
			// txtMsgSeqNum
			// 
			this.txtMsgSeqNum.BackColor = System.Drawing.Color.Gainsboro;
			this.txtMsgSeqNum.Location = new System.Drawing.Point(79, 5);
			this.txtMsgSeqNum.Name = "txtMsgSeqNum";
			this.txtMsgSeqNum.ReadOnly = true;
			this.txtMsgSeqNum.Size = new System.Drawing.Size(80, 21);
			this.txtMsgSeqNum.TabIndex = 19;
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label13.Location = new System.Drawing.Point(771, 4);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(76, 23);
			this.label13.TabIndex = 31;
			this.label13.Text = "DTCompID";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(162, 5);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(81, 23);
			this.label5.TabIndex = 20;
			this.label5.Text = "RefSeqNum";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtTargetSubID
			// 
			this.txtTargetSubID.BackColor = System.Drawing.Color.Gainsboro;
			this.txtTargetSubID.Location = new System.Drawing.Point(643, 4);
			this.txtTargetSubID.Name = "txtTargetSubID";
			this.txtTargetSubID.ReadOnly = true;
			this.txtTargetSubID.Size = new System.Drawing.Size(120, 21);
			this.txtTargetSubID.TabIndex = 25;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(-3, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(82, 23);
			this.label1.TabIndex = 18;
			this.label1.Text = "MsgSeqNum";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label11.Location = new System.Drawing.Point(552, 4);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(89, 23);
			this.label11.TabIndex = 24;
			this.label11.Text = "TargetSubID";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtRefSeqNum
			// 
			this.txtRefSeqNum.BackColor = System.Drawing.Color.Gainsboro;
			this.txtRefSeqNum.Location = new System.Drawing.Point(244, 5);
			this.txtRefSeqNum.Name = "txtRefSeqNum";
			this.txtRefSeqNum.ReadOnly = true;
			this.txtRefSeqNum.Size = new System.Drawing.Size(80, 21);
			this.txtRefSeqNum.TabIndex = 21;
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(-4, 30);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(79, 23);
			this.label7.TabIndex = 12;
			this.label7.Text = "DK Reason";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(330, 4);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(95, 23);
			this.label6.TabIndex = 22;
			this.label6.Text = "TargetCompID";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtTargetCompID
			// 
			this.txtTargetCompID.BackColor = System.Drawing.Color.Gainsboro;
			this.txtTargetCompID.Location = new System.Drawing.Point(428, 4);
			this.txtTargetCompID.Name = "txtTargetCompID";
			this.txtTargetCompID.ReadOnly = true;
			this.txtTargetCompID.Size = new System.Drawing.Size(120, 21);
			this.txtTargetCompID.TabIndex = 23;
			// 
			// txtBusinessRejectReason
			// 
			this.txtBusinessRejectReason.BackColor = System.Drawing.Color.Gainsboro;
			this.txtBusinessRejectReason.Location = new System.Drawing.Point(643, 30);
			this.txtBusinessRejectReason.Name = "txtBusinessRejectReason";
			this.txtBusinessRejectReason.ReadOnly = true;
			this.txtBusinessRejectReason.Size = new System.Drawing.Size(120, 21);
			this.txtBusinessRejectReason.TabIndex = 17;
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label9.Location = new System.Drawing.Point(561, 30);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(79, 23);
			this.label9.TabIndex = 16;
			this.label9.Text = "BR Reason";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtDKReason
			// 
			this.txtDKReason.BackColor = System.Drawing.Color.Gainsboro;
			this.txtDKReason.Location = new System.Drawing.Point(78, 30);
			this.txtDKReason.Name = "txtDKReason";
			this.txtDKReason.ReadOnly = true;
			this.txtDKReason.Size = new System.Drawing.Size(470, 21);
			this.txtDKReason.TabIndex = 13;
			// 
			// tabPageDMARj
			// 
			this.tabPageDMARj.Controls.Add(this.panelDMA_Grid);
			this.tabPageDMARj.Controls.Add(this.panelDMA_B_0Main);
			this.tabPageDMARj.Controls.Add(this.paneDMA_T_0Main);
			this.tabPageDMARj.Location = new System.Drawing.Point(4, 21);
			this.tabPageDMARj.Name = "tabPageDMARj";
			this.tabPageDMARj.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageDMARj.Size = new System.Drawing.Size(984, 281);
			this.tabPageDMARj.TabIndex = 1;
			this.tabPageDMARj.Text = "DMA Rj";
			this.tabPageDMARj.UseVisualStyleBackColor = true;
			// 
			// panelDMA_Grid
			// 
			this.panelDMA_Grid.BackColor = System.Drawing.Color.Pink;
			this.panelDMA_Grid.Controls.Add(this.c1FlexGridDMA);
			this.panelDMA_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDMA_Grid.Location = new System.Drawing.Point(3, 29);
			this.panelDMA_Grid.Name = "panelDMA_Grid";
			this.panelDMA_Grid.Size = new System.Drawing.Size(978, 229);
			this.panelDMA_Grid.TabIndex = 4;
			// 
			// c1FlexGridDMA
			// 
			this.c1FlexGridDMA.BackColor = System.Drawing.SystemColors.Window;
			this.c1FlexGridDMA.ColumnInfo = "10,0,0,0,0,90,Columns:";
			this.c1FlexGridDMA.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1FlexGridDMA.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this.c1FlexGridDMA.ForeColor = System.Drawing.SystemColors.WindowText;
			this.c1FlexGridDMA.Location = new System.Drawing.Point(0, 0);
			this.c1FlexGridDMA.Name = "c1FlexGridDMA";
			this.c1FlexGridDMA.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.c1FlexGridDMA.Size = new System.Drawing.Size(978, 229);
			this.c1FlexGridDMA.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGridDMA.Styles"));
			this.c1FlexGridDMA.TabIndex = 1;
			this.c1FlexGridDMA.SelChange += new System.EventHandler(this.c1FlexGridDMA_SelChange);
			this.c1FlexGridDMA.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGridDMA_AfterDataRefresh);
			// 
			// panelDMA_B_0Main
			// 
			this.panelDMA_B_0Main.BackColor = System.Drawing.Color.Pink;
			this.panelDMA_B_0Main.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelDMA_B_0Main.Location = new System.Drawing.Point(3, 258);
			this.panelDMA_B_0Main.Name = "panelDMA_B_0Main";
			this.panelDMA_B_0Main.Size = new System.Drawing.Size(978, 20);
			this.panelDMA_B_0Main.TabIndex = 3;
			// 
			// paneDMA_T_0Main
			// 
			this.paneDMA_T_0Main.BackColor = System.Drawing.Color.Pink;
			this.paneDMA_T_0Main.Controls.Add(this.btn_Export2NewDMA);
			this.paneDMA_T_0Main.Controls.Add(this.linkAutoDoneDMA);
			this.paneDMA_T_0Main.Dock = System.Windows.Forms.DockStyle.Top;
			this.paneDMA_T_0Main.Location = new System.Drawing.Point(3, 3);
			this.paneDMA_T_0Main.Name = "paneDMA_T_0Main";
			this.paneDMA_T_0Main.Size = new System.Drawing.Size(978, 26);
			this.paneDMA_T_0Main.TabIndex = 2;
			// 
			// btn_Export2NewDMA
			// 
			this.btn_Export2NewDMA.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Export2NewDMA.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Export2NewDMA.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn_Export2NewDMA.Location = new System.Drawing.Point(894, 1);
			this.btn_Export2NewDMA.Name = "btn_Export2NewDMA";
			this.btn_Export2NewDMA.Size = new System.Drawing.Size(80, 24);
			this.btn_Export2NewDMA.TabIndex = 108;
			this.btn_Export2NewDMA.Text = "Exp New";
			this.btn_Export2NewDMA.UseVisualStyleBackColor = false;
			this.btn_Export2NewDMA.Click += new System.EventHandler(this.btn_Export2NewDMA_Click);
			// 
			// linkAutoDoneDMA
			// 
			this.linkAutoDoneDMA.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkAutoDoneDMA.Location = new System.Drawing.Point(457, 2);
			this.linkAutoDoneDMA.Name = "linkAutoDoneDMA";
			this.linkAutoDoneDMA.Size = new System.Drawing.Size(64, 23);
			this.linkAutoDoneDMA.TabIndex = 8;
			this.linkAutoDoneDMA.TabStop = true;
			this.linkAutoDoneDMA.Text = "AutoDone";
			this.linkAutoDoneDMA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkAutoDoneDMA.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkAutoDoneDMA_LinkClicked);
			// 
			// tabPageEDARj
			// 
			this.tabPageEDARj.Controls.Add(this.panelEDA_Grid);
			this.tabPageEDARj.Controls.Add(this.panelEDA_B_0Main);
			this.tabPageEDARj.Controls.Add(this.panelEDA_T_0Main);
			this.tabPageEDARj.Location = new System.Drawing.Point(4, 21);
			this.tabPageEDARj.Name = "tabPageEDARj";
			this.tabPageEDARj.Size = new System.Drawing.Size(984, 281);
			this.tabPageEDARj.TabIndex = 2;
			this.tabPageEDARj.Text = "Manual Rj";
			this.tabPageEDARj.UseVisualStyleBackColor = true;
			// 
			// panelEDA_Grid
			// 
			this.panelEDA_Grid.BackColor = System.Drawing.Color.Pink;
			this.panelEDA_Grid.Controls.Add(this.c1FlexGridEDA);
			this.panelEDA_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEDA_Grid.Location = new System.Drawing.Point(0, 28);
			this.panelEDA_Grid.Name = "panelEDA_Grid";
			this.panelEDA_Grid.Size = new System.Drawing.Size(984, 223);
			this.panelEDA_Grid.TabIndex = 6;
			// 
			// c1FlexGridEDA
			// 
			this.c1FlexGridEDA.BackColor = System.Drawing.SystemColors.Window;
			this.c1FlexGridEDA.ColumnInfo = "10,0,0,0,0,90,Columns:";
			this.c1FlexGridEDA.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1FlexGridEDA.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this.c1FlexGridEDA.ForeColor = System.Drawing.SystemColors.WindowText;
			this.c1FlexGridEDA.Location = new System.Drawing.Point(0, 0);
			this.c1FlexGridEDA.Name = "c1FlexGridEDA";
			this.c1FlexGridEDA.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.c1FlexGridEDA.Size = new System.Drawing.Size(984, 223);
			this.c1FlexGridEDA.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGridEDA.Styles"));
			this.c1FlexGridEDA.TabIndex = 2;
			this.c1FlexGridEDA.SelChange += new System.EventHandler(this.c1FlexGridEDA_SelChange);
			this.c1FlexGridEDA.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGridEDA_AfterDataRefresh);
			// 
			// panelEDA_B_0Main
			// 
			this.panelEDA_B_0Main.BackColor = System.Drawing.Color.Pink;
			this.panelEDA_B_0Main.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelEDA_B_0Main.Location = new System.Drawing.Point(0, 251);
			this.panelEDA_B_0Main.Name = "panelEDA_B_0Main";
			this.panelEDA_B_0Main.Size = new System.Drawing.Size(984, 30);
			this.panelEDA_B_0Main.TabIndex = 5;
			// 
			// panelEDA_T_0Main
			// 
			this.panelEDA_T_0Main.BackColor = System.Drawing.Color.Pink;
			this.panelEDA_T_0Main.Controls.Add(this.btn_Export2NewEDA);
			this.panelEDA_T_0Main.Controls.Add(this.linkAutoDoneEDA);
			this.panelEDA_T_0Main.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEDA_T_0Main.Location = new System.Drawing.Point(0, 0);
			this.panelEDA_T_0Main.Name = "panelEDA_T_0Main";
			this.panelEDA_T_0Main.Size = new System.Drawing.Size(984, 28);
			this.panelEDA_T_0Main.TabIndex = 4;
			// 
			// btn_Export2NewEDA
			// 
			this.btn_Export2NewEDA.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Export2NewEDA.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Export2NewEDA.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn_Export2NewEDA.Location = new System.Drawing.Point(901, 2);
			this.btn_Export2NewEDA.Name = "btn_Export2NewEDA";
			this.btn_Export2NewEDA.Size = new System.Drawing.Size(80, 24);
			this.btn_Export2NewEDA.TabIndex = 107;
			this.btn_Export2NewEDA.Text = "Exp New";
			this.btn_Export2NewEDA.UseVisualStyleBackColor = false;
			this.btn_Export2NewEDA.Click += new System.EventHandler(this.btn_Export2NewEDA_Click);
			// 
			// linkAutoDoneEDA
			// 
			this.linkAutoDoneEDA.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkAutoDoneEDA.Location = new System.Drawing.Point(460, 3);
			this.linkAutoDoneEDA.Name = "linkAutoDoneEDA";
			this.linkAutoDoneEDA.Size = new System.Drawing.Size(64, 23);
			this.linkAutoDoneEDA.TabIndex = 8;
			this.linkAutoDoneEDA.TabStop = true;
			this.linkAutoDoneEDA.Text = "AutoDone";
			this.linkAutoDoneEDA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkAutoDoneEDA.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkAutoDoneEDA_LinkClicked);
			// 
			// panel3C_Detail
			// 
			this.panel3C_Detail.BackColor = System.Drawing.Color.Pink;
			this.panel3C_Detail.Controls.Add(this.txtOnBehalfOfCompID);
			this.panel3C_Detail.Controls.Add(this.label12);
			this.panel3C_Detail.Controls.Add(this.txtSenderSubID);
			this.panel3C_Detail.Controls.Add(this.label10);
			this.panel3C_Detail.Controls.Add(this.txtSenderCompID);
			this.panel3C_Detail.Controls.Add(this.label8);
			this.panel3C_Detail.Controls.Add(this.txtOrderID);
			this.panel3C_Detail.Controls.Add(this.label2);
			this.panel3C_Detail.Controls.Add(this.txtExecID);
			this.panel3C_Detail.Controls.Add(this.label3);
			this.panel3C_Detail.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3C_Detail.Location = new System.Drawing.Point(0, 306);
			this.panel3C_Detail.Name = "panel3C_Detail";
			this.panel3C_Detail.Size = new System.Drawing.Size(992, 28);
			this.panel3C_Detail.TabIndex = 103;
			// 
			// txtOnBehalfOfCompID
			// 
			this.txtOnBehalfOfCompID.BackColor = System.Drawing.Color.Gainsboro;
			this.txtOnBehalfOfCompID.Location = new System.Drawing.Point(853, 3);
			this.txtOnBehalfOfCompID.Name = "txtOnBehalfOfCompID";
			this.txtOnBehalfOfCompID.ReadOnly = true;
			this.txtOnBehalfOfCompID.Size = new System.Drawing.Size(120, 21);
			this.txtOnBehalfOfCompID.TabIndex = 30;
			// 
			// label12
			// 
			this.label12.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label12.Location = new System.Drawing.Point(775, 3);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(76, 23);
			this.label12.TabIndex = 29;
			this.label12.Text = "DeliverToCompID";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtSenderSubID
			// 
			this.txtSenderSubID.BackColor = System.Drawing.Color.Gainsboro;
			this.txtSenderSubID.Location = new System.Drawing.Point(648, 3);
			this.txtSenderSubID.Name = "txtSenderSubID";
			this.txtSenderSubID.ReadOnly = true;
			this.txtSenderSubID.Size = new System.Drawing.Size(120, 21);
			this.txtSenderSubID.TabIndex = 28;
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(554, 3);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(92, 23);
			this.label10.TabIndex = 27;
			this.label10.Text = "SenderSubID";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtSenderCompID
			// 
			this.txtSenderCompID.BackColor = System.Drawing.Color.Gainsboro;
			this.txtSenderCompID.Location = new System.Drawing.Point(433, 4);
			this.txtSenderCompID.Name = "txtSenderCompID";
			this.txtSenderCompID.ReadOnly = true;
			this.txtSenderCompID.Size = new System.Drawing.Size(120, 21);
			this.txtSenderCompID.TabIndex = 26;
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(335, 4);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(95, 23);
			this.label8.TabIndex = 25;
			this.label8.Text = "SenderCompID";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtOrderID
			// 
			this.txtOrderID.BackColor = System.Drawing.Color.Gainsboro;
			this.txtOrderID.Location = new System.Drawing.Point(84, 4);
			this.txtOrderID.Name = "txtOrderID";
			this.txtOrderID.ReadOnly = true;
			this.txtOrderID.Size = new System.Drawing.Size(80, 21);
			this.txtOrderID.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(21, 4);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "OrderID";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtExecID
			// 
			this.txtExecID.BackColor = System.Drawing.Color.Gainsboro;
			this.txtExecID.Location = new System.Drawing.Point(249, 4);
			this.txtExecID.Name = "txtExecID";
			this.txtExecID.ReadOnly = true;
			this.txtExecID.Size = new System.Drawing.Size(80, 21);
			this.txtExecID.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(197, 4);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "ExecID";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FIXOMS173
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btn_Close;
			this.ClientSize = new System.Drawing.Size(992, 358);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panel3C_Detail);
			this.Controls.Add(this.panel2B_0Main);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "FIXOMS173";
			this.Text = "[ 173 ] RejectMsg";
			this.Load += new System.EventHandler(this.FIXOMS173_Load);
			this.Closed += new System.EventHandler(this.FIXOMS173_Closed);
			this.panel1T_0Main.ResumeLayout(false);
			this.panel1T_L2.ResumeLayout(false);
			this.panel2B_0Main.ResumeLayout(false);
			this.panel2B_L1.ResumeLayout(false);
			this.panel2B_L1_Msg.ResumeLayout(false);
			this.panel2B_L1_Msg.PerformLayout();
			this.panel2B_L1_RecLoading.ResumeLayout(false);
			this.panel2B_Close.ResumeLayout(false);
			this.panel2B_Close.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDK)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPageDKRj.ResumeLayout(false);
			this.panelDK_Grid.ResumeLayout(false);
			this.panelDK_B_0Main.ResumeLayout(false);
			this.panelDK_B_0Main.PerformLayout();
			this.tabPageDMARj.ResumeLayout(false);
			this.panelDMA_Grid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDMA)).EndInit();
			this.paneDMA_T_0Main.ResumeLayout(false);
			this.tabPageEDARj.ResumeLayout(false);
			this.panelEDA_Grid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGridEDA)).EndInit();
			this.panelEDA_T_0Main.ResumeLayout(false);
			this.panel3C_Detail.ResumeLayout(false);
			this.panel3C_Detail.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region 事件處理...
		private void FIXOMS173_Load(object sender, System.EventArgs e)
		{
			try{
				// Default form settings come first, then the top is pinned at 220, then stored
				// settings from Global.HTRejectMsg_Setting are loaded. Anything FormConfigLoad
				// assigns comes last and wins.
				FIXOMS.util.PersistenceHelper.FormConfigDefault(this,'5');
				this.Top = 220;
				FIXOMS.util.PersistenceHelper.FormConfigLoad(Global.HTRejectMsg_Setting, this);

				#region CFGrid_LoadData
				// dvDK lists current rows newest first by SendingTime. It must exist before
				// btnALL_Click below, which applies the DK filter to it.
				this.dvDK = new System.Data.DataView(dtDK, "", "SendingTime Desc", DataViewRowState.CurrentRows);
				FIXOMS173.CFGridDK_LoadData(c1FlexGridDK,dvDK);

				// Starts with no search: clears the search part and the final DK filter, reapplies
				// the UI part and shows the record count in txtMsg.
				btnALL_Click(this.btnALL,null);
				// Index 2 is OrderID in comName's item list. The assignment already raises
				// SelectedIndexChanged through the designer subscription, and the explicit call
				// runs the handler again.
				this.comName.SelectedIndex=2;
				this.comName_SelectedIndexChanged(this.comName,null);
				// Brings the check boxes in line with the Global flags of the tab shown at
				// startup.
				tabControl1_SelectedIndexChanged(this.tabControl1,null);

				// The DMA and EDA views start with only their HandlInst base filter and are sorted
				// by SeqNo descending. If an earlier step throws, the catch skips these lines and
				// both views stay null.
				this.dvDMA = new System.Data.DataView(dtDMA, filterDMABase, "SeqNo Desc",DataViewRowState.CurrentRows);
				FIXOMS173.CFGrid_LoadData_DMAEDA(c1FlexGridDMA,dvDMA);

				this.dvEDA = new System.Data.DataView(dtEDA, filterEDABase, "SeqNo Desc",DataViewRowState.CurrentRows);
				FIXOMS173.CFGrid_LoadData_DMAEDA(c1FlexGridEDA,dvEDA);
				#endregion
			}
			catch(Exception ex){Global.loggerLog.Error(ex.ToString());}			
		}

		private void FIXOMS173_Closed(object sender, System.EventArgs e)
		{
			// Saves the form settings and the DK grid layout as the user style; the DMA and EDA
			// grid layouts are not stored here.
			FIXOMS.util.PersistenceHelper.FormConfigStore(Global.HTRejectMsg_Setting, this);	
			FIXOMS.util.PersistenceHelper.dtbinStore(Global.DtRejectMsgStyle,this.c1FlexGridDK,FIXOMS.util.PersistenceHelper.StoreType.User,Global.P2_RejectMsg_Style);
		}

		private void btn_Close_Click(object sender,System.EventArgs e)
		{
			Close();
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Copies the per-tab flags from Global into the shared check boxes. Setting Checked
			// raises CheckedChanged only when the value changes, and that handler writes the value
			// back and saves the file. Any Sound kind other than None shows as checked, but the
			// write-back stores Error. So a different non-None kind becomes Error only when the
			// box was unchecked before.
			if (tabControl1.SelectedTab == tabPageDKRj)
			{
				this.chkSound.Visible = true;
				if (Global.SoundRj.DK == FIXOMS.util.sound.SoundKind.None)
					this.chkSound.Checked = false;
				else
					this.chkSound.Checked = true;
				this.chkAutoPop.Checked = Global.AutoPopRj.DK;
			}

			if (tabControl1.SelectedTab == tabPageDMARj)
			{
				// Sound is offered only on the DK tab; DMA and EDA have only the AutoPop flag.
				this.chkSound.Visible = false;
				this.chkAutoPop.Checked = Global.AutoPopRj.DMA;
			}

			if (tabControl1.SelectedTab == tabPageEDARj)
			{
				this.chkSound.Visible = false;
				this.chkAutoPop.Checked = Global.AutoPopRj.EDA;

			}
		}

		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			FormManager.Openfrm162();
		}

		private void chkSound_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only the DK sound setting changes, whatever tab is selected, and the box is visible
			// only on the DK tab. Every change is written straight to file.
			if (chkSound.Checked ==true)
			{
				Global.SoundRj.DK =FIXOMS.util.sound.SoundKind.Error;
			}
			else
			{
				Global.SoundRj.DK =FIXOMS.util.sound.SoundKind.None;
			}
			FIXOMS.util.PersistenceHelper.SaveToFile_Sound();

		}

		private void chkAutoPop_CheckedChanged(object sender, System.EventArgs e)
		{
			// Writes to the flag of the tab in view, so the box must already show that tab's
			// value; tabControl1_SelectedIndexChanged takes care of this. The file is saved on
			// every change, including changes made by that sync.
			if (tabControl1.SelectedTab == tabPageDKRj)
			{
				Global.AutoPopRj.DK = chkAutoPop.Checked;
			}

			if (tabControl1.SelectedTab == tabPageDMARj)
			{
				Global.AutoPopRj.DMA = chkAutoPop.Checked;
			}

			if (tabControl1.SelectedTab == tabPageEDARj)
			{
				Global.AutoPopRj.EDA = chkAutoPop.Checked;				
			}
			FIXOMS.util.PersistenceHelper.SaveToFile_AutoPop();
		}
        #endregion
        #region 搜尋條件 comName_SelectedIndexChanged btnSearch_Click btnALL_Click

        private void comName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// A null SelectedItem throws here, and the catch logs it and leaves the combos
				// unchanged.
				string strtmp =this.comName.SelectedItem.ToString();
				switch(strtmp)
				{
					// MsgType gets its operator list from comTypeLoad1 and its value list bound to
					// the reject-message-type table. Every other field gets comTypeLoad2 and an
					// unbound value box.
					case "MsgType":
						FIXOMS.util.Common.comTypeLoad1(ref comType);			
						comValue.DataSource = Global.DtRejectMsgType.DefaultView;					
						break;
					default:
						FIXOMS.util.Common.comTypeLoad2(ref comType);			
						comValue.DataSource = null;
						break;
				}
				FIXOMS.util.DbHelper.dvFilter_SetComValue(this.comValue);	//設定mkValue遮罩
			}
			catch(Exception ex){Global.loggerLog.Error("(comName_SelectedIndexChanged)" + ex.ToString());}
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// The search targets only the DK view. The expression is built from the field,
			// operator and value combos, and dvFilterDK then combines it with the UI part.
			this.filterDKSearch=FIXOMS.util.DbHelper.GetFilter(this.dvDK,"",this.comName,this.comType,this.comValue);	
			dvFilterDK();
		}

		/// <summary>
		/// ALL removes only the search part. A ceiling set by StopDvAutoRefreshRjDK stays in the
		/// filter until StartDvAutoRefreshRjDK clears it.
		/// </summary>
		private void btnALL_Click(object sender, System.EventArgs e)
		{
			this.filterDKSearch="";
			this.filterDKFinal="";
			dvFilterDK();
		}
		#endregion
		#region CFGrid

		#region CFGrid for DK Rj
		//設定顯示欄位
		public static void CFGridDK_LoadData(C1FlexGrid C1FlexGrid0, System.Data.DataView dv0)
		{
			try
			{
				// The grid is bound to the view first, and the shared Orders cell style is applied
				// before the columns are added.
				C1FlexGrid0.SetDataBinding(dv0,"");		
				FIXOMS.F500.Orders.CFGrid_CellStyle(C1FlexGrid0);
				// i starts at -1 and is passed by reference to each add call. After the last call
				// Cols.Count is set to i+1, so the grid keeps columns 0 to i and any columns past
				// index i are removed.
				int i=-1;				
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"OrderID",true,60);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"ExecID",true,60);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"MsgSeqNum",true,50);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"RefSeqNum",true,50);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"MsgType",true,90);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"Symbol",true,60);		
				// This switch has only a default branch, so Side is added for every connection
				// group.
				switch (Global.ConnData.Group)
				{			
					default:
						FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"Side",true,80);
						break;			
				}	
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"TargetCompID",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"TargetSubID",true,80);	
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"DeliverToCompID",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"DeliverToSubID",true,60);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"Message",true,150);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"DKReason",true,150);		
				// These columns are added with two names. Grid_SelChange later looks up
				// BusinessRejectReason by name.
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"BRReason","BusinessRejectReason",true,150);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"SessReason","SessionRejectReason",true,150);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"BRRefID","BusinessRejectRefID",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"RefTagID",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"RefMsgType",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"SenderCompID",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"SenderSubID",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"OnBehalfOfCompID",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"OnBehalfOfSubID",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"OrderQty",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"LastShares",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"LastPrice",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"IDSource",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"SecurityID",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"TradeDate",true,80);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"SendingTime",true,120);		
				FIXOMS.F100.RejectMsg.CFGrid_AddCols(C1FlexGrid0,ref i,"SysDateTime",true,120);	

				C1FlexGrid0.Cols.Count=i+1;

				// The key columns get a Cornsilk header and an Info-coloured body, looked up by
				// name. Each name must match a column added above; a missing one throws and the
				// catch skips the rest of the setup.
				C1FlexGrid0.Cols["OrderID"].StyleFixed.BackColor = Color.Cornsilk;			
				C1FlexGrid0.Cols["ExecID"].StyleFixed.BackColor = Color.Cornsilk;			
				C1FlexGrid0.Cols["MsgSeqNum"].StyleFixed.BackColor = Color.Cornsilk;			
				C1FlexGrid0.Cols["RefSeqNum"].StyleFixed.BackColor = Color.Cornsilk;			
				C1FlexGrid0.Cols["Message"].StyleFixed.BackColor = Color.Cornsilk;			
				C1FlexGrid0.Cols["OrderID"].Style.BackColor = SystemColors.Info;			
				C1FlexGrid0.Cols["ExecID"].Style.BackColor = SystemColors.Info;			
				C1FlexGrid0.Cols["MsgSeqNum"].Style.BackColor = SystemColors.Info;			
				C1FlexGrid0.Cols["RefSeqNum"].Style.BackColor = SystemColors.Info;			
				C1FlexGrid0.Cols["Message"].Style.BackColor = SystemColors.Info;	
				
				// Owner-draw mode hands cell painting to RejectMsg.CFGrid_OwnerDrawCell. Each call
				// to this method subscribes that handler again.
				C1FlexGrid0.DrawMode = DrawModeEnum.OwnerDraw;
				C1FlexGrid0.OwnerDrawCell += new OwnerDrawCellEventHandler(FIXOMS.F100.RejectMsg.CFGrid_OwnerDrawCell);								
				// The layout built above is stored in DtRejectMsgStyle as the Default style, and
				// then dtLoad_Grid applies DtRejectMsgStyle to the grid.
				FIXOMS.util.PersistenceHelper.dtbinStore(Global.DtRejectMsgStyle,C1FlexGrid0,FIXOMS.util.PersistenceHelper.StoreType.Default,Global.P2_RejectMsg_Style);
				FIXOMS.util.PersistenceHelper.dtLoad_Grid(Global.DtRejectMsgStyle,C1FlexGrid0);
			}
			catch(Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
			}
		}

		private void c1FlexGridDK_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			// After each data refresh the grid moves to its first row, which under the SendingTime
			// Desc sort is the newest message.
			FIXOMS.util.CFGrid.RowMoveFirst(this.c1FlexGridDK);
		}

		private void c1FlexGridDK_SelChange(object sender, System.EventArgs e)
		{
			Grid_SelChange((C1FlexGrid)sender);
		}

		//dv Filter相關
		private void dvFilterDK()
		{
			try
			{	
				// Rebuilds filterDKFinal before applying it and reports the filtered row count. A
				// null dvDK is logged, not thrown.
				GetFilterDK();
				if(this.dvDK!=null)
				{
					dvDK.RowFilter = this.filterDKFinal;
					this.txtMsg.Text = "Record count : " + dvDK.Count.ToString();
				}
				else
				{
					Global.loggerLog.Error("[173] dvDK is null");
				}
			}
			catch(Exception ex){Global.loggerLog.Error(ex.ToString());}
		}

		private void GetFilterDK()
		{
			try
			{
				// Example: search "OrderID = 'A1'" and UI "SN < 'X'" give "OrderID = 'A1' AND SN <
				// 'X'". If either part is blank, the other stands alone with no AND. The UI part
				// is tested after trimming but appended as it is.
				this.filterDKFinal=this.filterDKSearch.Trim();
				if (this.filterDKFinal.Length!=0 && this.filterDKUI.Trim().Length!=0)
					this.filterDKFinal+=" AND ";
				this.filterDKFinal+=this.filterDKUI;
			}
			catch(Exception ex){Global.loggerLog.Error(ex.ToString());}		
		}

		internal void StopDvAutoRefreshRjDK()
		{
			try
			{
				if(this.dvDK!=null)
				{
					// Freezes the DK list. With a positive ceiling, only rows whose SN is below
					// the ceiling string stay visible; a ceiling of zero or less sets no limit.
					// The search part is kept either way.
					if (Global.UIControl.RejectDK_SNCeil > 0)
						this.filterDKUI = "SN < '" + Global.UIControl.RejectDK_SNCeilstr + "'";
					else
						this.filterDKUI = "";					
					GetFilterDK();
					dvDK.RowFilter = this.filterDKFinal;
				}
			}
			catch(Exception ex){Global.loggerLog.Error(ex.ToString());}
		}

		internal void StartDvAutoRefreshRjDK()
		{
			try{
				if(this.dvDK!=null)
				{
					// Clears the ceiling so new rows show again; the search part stays.
					this.filterDKUI="";
					GetFilterDK();
					dvDK.RowFilter = this.filterDKFinal;
				}}
			catch(Exception ex){Global.loggerLog.Error(ex.ToString());}		
		}

		#endregion CFGrid for DK Rj

		#region CFGrid for DMA Rj
		/// <summary>
		/// Same column-building pattern as the DK grid but uses the Orders helpers. The DMA and EDA
		/// grids both use it, so they get the same column set.
		/// </summary>
		public static void CFGrid_LoadData_DMAEDA(C1FlexGrid C1FlexGrid0, System.Data.DataView dv0)
		{
			try
			{				
				C1FlexGrid0.SetDataBinding(dv0,"");		
				FIXOMS.F500.Orders.CFGrid_CellStyle(C1FlexGrid0);
				int i=-1;
				
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"Message",true,200);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"OrdStatus",true,80);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"SeqNo",true,40);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"OrderID",true,40);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"ExecID",true,100);
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"CompID",true,80);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"SenderCompID",true,90);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"SenderSubID",true,70);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"DeliverToCompID",true,70);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"Account",true,70);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"Side",true,40);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"StockID",true,50);	
				// Like the other switches on Global.ConnData.Group below, this one has only a
				// default branch, so the column is added for every group.
				switch (Global.ConnData.Group)
				{			
					default:
						FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"OrderQty",true,60);
						break;
				}
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"OrdType",true,50);		
				// Price is added through CFGrid_AddCols0 rather than CFGrid_AddCols.
				FIXOMS.F500.Orders.CFGrid_AddCols0(C1FlexGrid0,ref i,"Price",true,60);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"TransactTime",true,120);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"DeliverToSubID",true,80);		
				switch (Global.ConnData.Group)
				{			
					default:
						FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"HandlInst",true,50);
						break;			
				}
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"Symbol",true,50);	
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"IDSource",true,70);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"SecurityID",true,120);		
				switch (Global.ConnData.Group)
				{			
					default:
						FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"AmendedTag",true,120);
						break;			
				}	
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"Source",true,40);		
				// ExecType is the only column here passed false instead of true.
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"ExecType",false,80);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"ClOrdID",true,120);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"OrigClOrdID",true,120);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"AcceptDate",true,50);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"OrigAcceptDate",true,50);		
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"ECode",true,70);
				FIXOMS.F500.Orders.CFGrid_AddCols(C1FlexGrid0,ref i,"MsgKind",true,50);

				C1FlexGrid0.Cols.Count=i+1;

				C1FlexGrid0.DrawMode = DrawModeEnum.OwnerDraw;
			}
			catch(Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
			}
		}		

		internal void StopDvAutoRefreshRj_DMAEDA()
		{
			try
			{
				// Example: with OrdRejected at 57, filterUI becomes SeqNo < 57, which hides rows
				// with SeqNo 57 or higher. A value of zero or less means no ceiling.
				if (Global.SeqNo.OrdRejected > 0)
				{
					string strtmp = Global.SeqNo.OrdRejected.ToString();
					this.filterUI = "SeqNo < " + strtmp;
				}
				else
				{
					this.filterUI = "";
				}

				// Only the view on the selected tab gets the ceiling; the other view keeps its
				// previous UI part.
				if (tabControl1.SelectedTab == tabPageDMARj)
				{
					if(this.dvDMA!=null)
					{
						this.filterDMAUI=this.filterUI;
						GetFilterDMA();
						dvDMA.RowFilter = this.filterDMAFinal;
					}
				}

				if (tabControl1.SelectedTab == tabPageEDARj)
				{
					if(this.dvEDA!=null)
					{
						this.filterEDAUI=this.filterUI;
						GetFilterEDA();
						dvEDA.RowFilter = this.filterEDAFinal;
					}
				}				
			}
			catch(Exception ex){Global.loggerLog.Error(ex.ToString());}
		}

		internal void StartDvAutoRefresh_DMAEDA()
		{
			try
			{
				// Clears the UI part of both views, whatever tab is selected.
				this.filterDMAUI="";
				GetFilterDMA();
				dvDMA.RowFilter = this.filterDMAFinal;
				this.filterEDAUI="";
				GetFilterEDA();
				dvEDA.RowFilter = this.filterEDAFinal;
			}
			catch(Exception ex){Global.loggerLog.Error(ex.ToString());}		
		}
		#endregion CFGrid for DMA Rj

		#region CFGrid Base

		private void Grid_SelChange(C1FlexGrid c1FlexGrid0)
		{
			try
			{
				// A row below zero means no selection. On the DMA and EDA grids, DK-only fields
				// read empty through the missing-column case of Grid_SelChange_Col. An exception
				// in any lookup skips the remaining text boxes and is logged.
				if(c1FlexGrid0.Row<0)return;
				this.txtMsg.Text = this.Grid_SelChange_Col("Message",c1FlexGrid0);
				this.txtOrderID.Text = this.Grid_SelChange_Col("OrderID",c1FlexGrid0);
				this.txtExecID.Text = this.Grid_SelChange_Col("ExecID",c1FlexGrid0);
				this.txtSenderCompID.Text = this.Grid_SelChange_Col("SenderCompID",c1FlexGrid0);
				this.txtSenderSubID.Text = this.Grid_SelChange_Col("SenderSubID",c1FlexGrid0);
				this.txtOnBehalfOfCompID.Text = this.Grid_SelChange_Col("OnBehalfOfCompID",c1FlexGrid0);
				this.txtMsgSeqNum.Text = this.Grid_SelChange_Col("MsgSeqNum",c1FlexGrid0);
				this.txtRefSeqNum.Text = this.Grid_SelChange_Col("RefSeqNum",c1FlexGrid0);
				this.txtTargetCompID.Text = this.Grid_SelChange_Col("TargetCompID",c1FlexGrid0);
				this.txtTargetSubID.Text = this.Grid_SelChange_Col("TargetSubID",c1FlexGrid0);
				this.txtDeliverToCompID.Text = this.Grid_SelChange_Col("DeliverToCompID",c1FlexGrid0);
				// The reason codes go through the RjMsg mapping, and the mapped Name is shown
				// instead of the raw cell value. A missing column passes an empty string to the
				// mapping.
				this.txtBusinessRejectReason.Text = FIXOMS.util.Mapping.RjMsg.BusinessRejectReason_Info(this.Grid_SelChange_Col("BusinessRejectReason",c1FlexGrid0)).Name;
				this.txtDKReason.Text = FIXOMS.util.Mapping.RjMsg.DKReason_Info(this.Grid_SelChange_Col("DKReason",c1FlexGrid0)).Name;
			}
			catch(Exception ex){Global.loggerLog.Error(ex.ToString());}
		}
		private string Grid_SelChange_Col(string colName, C1FlexGrid c1FlexGrid0)
		{
			// A missing column gives an empty string. A present column reads the cell at the
			// current row, and a cell holding null makes ToString throw, which Grid_SelChange
			// catches.
			if (c1FlexGrid0.Cols[colName] != null)
			{
				return c1FlexGrid0[c1FlexGrid0.Row,colName].ToString();
			}
			else
			{				
				return "";
			}
		}


		#endregion CFGrid Base

		#region CFGrid for DMA Rj Base
		private void c1FlexGridDMA_SelChange(object sender, System.EventArgs e)
		{
			Grid_SelChange((C1FlexGrid)sender);
		}

		private void c1FlexGridDMA_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			// Same as the DK grid: after a refresh the grid moves to its first row, the highest
			// SeqNo under this view's sort.
			FIXOMS.util.CFGrid.RowMoveFirst((C1FlexGrid)sender);
		}		
		
		//dv Filter相關
		private void dvFilterDMA()
		{
			try
			{					
				// Rebuilds filterDMAFinal, applies it and shows the DMA record count in txtMsg; a
				// null view is logged instead.
				GetFilterDMA();
				if(this.dvDMA!=null)
				{
					dvDMA.RowFilter = this.filterDMAFinal;

					this.txtMsg.Text = "Record count : " + dvDMA.Count.ToString();
				}
				else
				{
					Global.loggerLog.Error("[173] dvDMA is null");
				}
			}
			catch(Exception ex){Global.loggerLog.Error(ex.ToString());}
		}

		private void GetFilterDMA()
		{
			try
			{
				// Example: base HandlInst='1', empty search and UI "SeqNo < 57" give
				// "HandlInst='1' AND SeqNo < 57". A blank search adds neither an AND nor any text.
				this.filterDMAFinal=this.filterDMABase.Trim();
				if (this.filterDMAFinal.Length!=0 && this.filterDMASearch.Trim().Length!=0)
					this.filterDMAFinal+=" AND ";
				this.filterDMAFinal+=this.filterDMASearch;
				if (this.filterDMAFinal.Length!=0 && this.filterDMAUI.Trim().Length!=0)
					this.filterDMAFinal+=" AND ";
				this.filterDMAFinal+=this.filterDMAUI;
			}
			catch(Exception ex){Global.loggerLog.Error(ex.ToString());}		
		}

		private void linkAutoDoneDMA_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
		}
		#endregion CFGrid for DMA Rj Base

		#region CFGrid for EDA Rj Base
		private void btn_Export2NewDMA_Click(object sender, System.EventArgs e)
		{
		}

		private void btn_Export2NewEDA_Click(object sender, System.EventArgs e)
		{			
			// Export is handed to Orders.ExportOrderRejected. The button passes it no view or
			// filter, so the rows exported are decided there.
			FIXOMS.F500.Orders.ExportOrderRejected();
		}				

		private void c1FlexGridEDA_SelChange(object sender, System.EventArgs e)
		{
			Grid_SelChange((C1FlexGrid)sender);
		}	
		
		private void c1FlexGridEDA_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			// Moves to the first row after each refresh, as on the other grids.
			FIXOMS.util.CFGrid.RowMoveFirst((C1FlexGrid)sender);
		}	
		
		private void dvFilterEDA()
		{
			try
			{					
				// Rebuilds filterEDAFinal, applies it and shows the EDA record count; a null view
				// is logged.
				GetFilterEDA();
				if(this.dvEDA!=null)
				{
					dvEDA.RowFilter = this.filterEDAFinal;

					this.txtMsg.Text = "Record count : " + dvEDA.Count.ToString();
				}
				else
				{
					Global.loggerLog.Error("[173] dvEDA is null");
				}
			}
			catch(Exception ex){Global.loggerLog.Error(ex.ToString());}
		}

		private void GetFilterEDA()
		{
			try
			{
				// Example: "(HandlInst='2' or HandlInst='3') AND SeqNo < 57". The base keeps its
				// parentheses, so its or does not bind to the parts ANDed after it.
				this.filterEDAFinal=this.filterEDABase.Trim();
				if (this.filterEDAFinal.Length!=0 && this.filterEDASearch.Trim().Length!=0)
					this.filterEDAFinal+=" AND ";
				this.filterEDAFinal+=this.filterEDASearch;
				if (this.filterEDAFinal.Length!=0 && this.filterEDAUI.Trim().Length!=0)
					this.filterEDAFinal+=" AND ";
				this.filterEDAFinal+=this.filterEDAUI;
			}
			catch(Exception ex){Global.loggerLog.Error(ex.ToString());}		
		}

		private void linkAutoDoneEDA_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
		}

		#endregion CFGrid for EDA Rj Base

		#endregion CFGrid
	}
}
