/*
 * A Windows Forms order-entry box for futures and options. The user picks a commodity, a month, a
 * strike and call/put from combo boxes that are views over shared Global tables, then enters a
 * price and a quantity and sends the order for one account or for every account in a group.
 * Selections cascade: a commodity change refilters the months, and a month change refilters the
 * strike prices and the open/close choices. A lower panel shows saved order templates from a
 * SQLite Order_Type table, split into buy and sell grids. The templates load on the first
 * activation and are written back when the form closes. Clicking a template, or receiving an Order
 * or Market packet, fills the form through OnRecvMessage.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Text;
using System.IO;
using System.Data;
using Mono.Data.Sqlite;
using BRIVATIX.Lib;

namespace BRIVATIX
{
	/// <summary>
	/// Order window. The public members Price, Quantity, BuySell, Symbol, Account, SalesID and Bid
	/// let outside code fill in and send an order without using the controls.
	/// </summary>
	public class BRIVATIX7203 : TBrivatixForm ,IHotKey
	{
		/// <summary>
		/// DvCom, DvMonth, DvStrikePrice and DvOpenClose are views over Global tables. Their
		/// RowFilter is rewritten as selections change, and the combo boxes bound to them follow.
		/// </summary>
		private System.Data.DataView DvCom;
		private System.Data.DataView DvMonth;
		private System.Data.DataView DvStrikePrice;
		private System.Data.DataView DvOpenClose;
		/// <summary>
		/// Opened in BRIVATIX7203_Activated and kept open until BRIVATIX7203_Closing writes the
		/// template changes back.
		/// </summary>
		private SqliteConnection ConMDB;
		private SqliteDataAdapter AdapterOrder_Type;
		/// <summary>
		/// Holds the Order_Type rows. DvBuy and DvSell split it by bs_type for the two grids, and
		/// btnKeep_Click adds rows to it.
		/// </summary>
		private System.Data.DataSet DsOrder_Type;
		private System.Data.DataView DvBuy;
		private System.Data.DataView DvSell;
		private System.Windows.Forms.Button btnKeep;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Panel panel_photo;
		private System.Windows.Forms.Panel panel_ph;
		private System.Windows.Forms.Button btnGO;
		private System.Windows.Forms.ComboBox comOpenClose;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.ComboBox comROD;
		private System.Windows.Forms.TextBox txtQty;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox chkMarket;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox comComno;
		private System.Windows.Forms.ComboBox comMonth;
		private System.Windows.Forms.ComboBox comStrikePrice;
		private System.Windows.Forms.ComboBox comCP;
		private System.Windows.Forms.GroupBox groupBox_BS;
		private System.Windows.Forms.RadioButton radSell;
		private System.Windows.Forms.RadioButton radBuy;
		private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
		private C1.Win.C1FlexGrid.C1FlexGrid GridBuy_Set;
		private C1.Win.C1FlexGrid.C1FlexGrid GridSell_Set;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox txtPrice;
		/// <summary>
		/// Copied from Global.is啟用客製化商品. When false, commodities whose Display contains 客製 are left
		/// out of the list.
		/// </summary>
		public bool isShowFlex;
		/// <summary>
		/// 設計工具所需的變數.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BRIVATIX7203()
		{
			Is顯示右上小框 = false;
			InitializeComponent();
            QuickCommand = "7203";
            // An empty ContextMenu replaces the text box's default edit menu, so right-clicking
            // the quantity box shows no items.
            txtQty.ContextMenu = new ContextMenu();
            // GroupNotSelectAll is called only when the group key table has at least one row.
            if (Global.DsGroupKey.Tables[0].Rows.Count > 0)
            {
                UcGroupAccount.GroupNotSelectAll();
            }
		  isShowFlex=Global.is啟用客製化商品;
		}

		/// <summary>
		/// 清除任何使用中的資源.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7203));
            this.panel_photo = new System.Windows.Forms.Panel();
            this.comOpenClose = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.comROD = new System.Windows.Forms.ComboBox();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtPrice = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.chkMarket = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comComno = new System.Windows.Forms.ComboBox();
            this.comMonth = new System.Windows.Forms.ComboBox();
            this.comStrikePrice = new System.Windows.Forms.ComboBox();
            this.comCP = new System.Windows.Forms.ComboBox();
            this.groupBox_BS = new System.Windows.Forms.GroupBox();
            this.radSell = new System.Windows.Forms.RadioButton();
            this.radBuy = new System.Windows.Forms.RadioButton();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.btnKeep = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnGO = new System.Windows.Forms.Button();
            this.panel_ph = new System.Windows.Forms.Panel();
            this.GridBuy_Set = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.GridSell_Set = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.panel_photo.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox_BS.SuspendLayout();
            this.panel_ph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridBuy_Set)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridSell_Set)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_photo
            // 
            this.panel_photo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.panel_photo.Controls.Add(this.comOpenClose);
            this.panel_photo.Controls.Add(this.groupBox4);
            this.panel_photo.Controls.Add(this.groupBox3);
            this.panel_photo.Controls.Add(this.groupBox2);
            this.panel_photo.Controls.Add(this.groupBox_BS);
            this.panel_photo.Controls.Add(this.UcGroupAccount);
            this.panel_photo.Controls.Add(this.btnKeep);
            this.panel_photo.Controls.Add(this.btnClear);
            this.panel_photo.Controls.Add(this.btnGO);
            this.panel_photo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_photo.Location = new System.Drawing.Point(0, 0);
            this.panel_photo.Name = "panel_photo";
            this.panel_photo.Size = new System.Drawing.Size(462, 108);
            this.panel_photo.TabIndex = 3;
            // 
            // comOpenClose
            // 
            this.comOpenClose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comOpenClose.FormattingEnabled = true;
            this.comOpenClose.Location = new System.Drawing.Point(310, 36);
            this.comOpenClose.Name = "comOpenClose";
            this.comOpenClose.Size = new System.Drawing.Size(56, 20);
            this.comOpenClose.TabIndex = 25;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.comROD);
            this.groupBox4.Controls.Add(this.txtQty);
            this.groupBox4.Location = new System.Drawing.Point(243, 36);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(64, 66);
            this.groupBox4.TabIndex = 24;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "口數";
            // 
            // comROD
            // 
            this.comROD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comROD.Location = new System.Drawing.Point(7, 42);
            this.comROD.Name = "comROD";
            this.comROD.Size = new System.Drawing.Size(50, 20);
            this.comROD.TabIndex = 14;
            // 
            // txtQty
            // 
            this.txtQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtQty.Location = new System.Drawing.Point(7, 15);
            this.txtQty.MaxLength = 3;
            this.txtQty.Name = "txtQty";
            this.txtQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtQty.Size = new System.Drawing.Size(50, 22);
            this.txtQty.TabIndex = 13;
            this.txtQty.Enter += new System.EventHandler(this.txtPrice_Enter);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtPrice);
            this.groupBox3.Controls.Add(this.chkMarket);
            this.groupBox3.Location = new System.Drawing.Point(177, 36);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(68, 66);
            this.groupBox3.TabIndex = 23;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "委託價";
            // 
            // txtPrice
            // 
            this.txtPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPrice.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtPrice.Location = new System.Drawing.Point(6, 38);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new System.Drawing.Size(56, 22);
            this.txtPrice.TabIndex = 45;
            this.txtPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPrice_KeyDown);
            this.txtPrice.Enter += new System.EventHandler(this.txtPrice_Enter);
            // 
            // chkMarket
            // 
            this.chkMarket.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkMarket.Location = new System.Drawing.Point(8, 16);
            this.chkMarket.Name = "chkMarket";
            this.chkMarket.Size = new System.Drawing.Size(48, 24);
            this.chkMarket.TabIndex = 10;
            this.chkMarket.TabStop = false;
            this.chkMarket.Text = "市價";
            this.chkMarket.CheckedChanged += new System.EventHandler(this.chkMarket_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comComno);
            this.groupBox2.Controls.Add(this.comMonth);
            this.groupBox2.Controls.Add(this.comStrikePrice);
            this.groupBox2.Controls.Add(this.comCP);
            this.groupBox2.Location = new System.Drawing.Point(3, 36);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(176, 66);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "商品代號";
            // 
            // comComno
            // 
            this.comComno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comComno.Location = new System.Drawing.Point(4, 16);
            this.comComno.Name = "comComno";
            this.comComno.Size = new System.Drawing.Size(166, 20);
            this.comComno.TabIndex = 5;
            // 
            // comMonth
            // 
            this.comMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comMonth.Location = new System.Drawing.Point(4, 40);
            this.comMonth.Name = "comMonth";
            this.comMonth.Size = new System.Drawing.Size(68, 20);
            this.comMonth.TabIndex = 6;
            // 
            // comStrikePrice
            // 
            this.comStrikePrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comStrikePrice.Location = new System.Drawing.Point(72, 40);
            this.comStrikePrice.Name = "comStrikePrice";
            this.comStrikePrice.Size = new System.Drawing.Size(62, 20);
            this.comStrikePrice.TabIndex = 7;
            this.comStrikePrice.SelectedIndexChanged += new System.EventHandler(this.comStrikePrice_SelectedIndexChanged);
            // 
            // comCP
            // 
            this.comCP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comCP.Location = new System.Drawing.Point(134, 40);
            this.comCP.Name = "comCP";
            this.comCP.Size = new System.Drawing.Size(36, 20);
            this.comCP.TabIndex = 8;
            this.comCP.SelectedIndexChanged += new System.EventHandler(this.comCP_SelectedIndexChanged);
            // 
            // groupBox_BS
            // 
            this.groupBox_BS.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_BS.Controls.Add(this.radSell);
            this.groupBox_BS.Controls.Add(this.radBuy);
            this.groupBox_BS.Location = new System.Drawing.Point(3, 0);
            this.groupBox_BS.Name = "groupBox_BS";
            this.groupBox_BS.Size = new System.Drawing.Size(79, 32);
            this.groupBox_BS.TabIndex = 21;
            this.groupBox_BS.TabStop = false;
            // 
            // radSell
            // 
            this.radSell.BackColor = System.Drawing.Color.Transparent;
            this.radSell.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radSell.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
            this.radSell.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radSell.Location = new System.Drawing.Point(41, 6);
            this.radSell.Name = "radSell";
            this.radSell.Size = new System.Drawing.Size(31, 24);
            this.radSell.TabIndex = 2;
            this.radSell.TabStop = true;
            this.radSell.Text = "S";
            this.radSell.UseVisualStyleBackColor = false;
            this.radSell.CheckedChanged += new System.EventHandler(this.radBuySell_CheckedChanged);
            // 
            // radBuy
            // 
            this.radBuy.BackColor = System.Drawing.Color.Transparent;
            this.radBuy.Checked = true;
            this.radBuy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radBuy.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
            this.radBuy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radBuy.Location = new System.Drawing.Point(6, 6);
            this.radBuy.Name = "radBuy";
            this.radBuy.Size = new System.Drawing.Size(29, 24);
            this.radBuy.TabIndex = 1;
            this.radBuy.TabStop = true;
            this.radBuy.Text = "B";
            this.radBuy.UseVisualStyleBackColor = false;
            this.radBuy.CheckedChanged += new System.EventHandler(this.radBuySell_CheckedChanged);
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.Color.Transparent;
            this.UcGroupAccount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UcGroupAccount.Location = new System.Drawing.Point(81, 8);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(330, 24);
            this.UcGroupAccount.TabIndex = 20;
            // 
            // btnKeep
            // 
            this.btnKeep.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.btnKeep.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnKeep.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnKeep.Font = new System.Drawing.Font("新細明體", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
            this.btnKeep.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnKeep.Location = new System.Drawing.Point(310, 62);
            this.btnKeep.Name = "btnKeep";
            this.btnKeep.Size = new System.Drawing.Size(56, 40);
            this.btnKeep.TabIndex = 0;
            this.btnKeep.TabStop = false;
            this.btnKeep.Text = "置 入";
            this.btnKeep.UseVisualStyleBackColor = false;
            this.btnKeep.Click += new System.EventHandler(this.btnKeep_Click);
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnClear.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClear.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnClear.Location = new System.Drawing.Point(416, 33);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(42, 24);
            this.btnClear.TabIndex = 0;
            this.btnClear.TabStop = false;
            this.btnClear.Text = "清除";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnGO
            // 
            this.btnGO.BackColor = System.Drawing.SystemColors.Control;
            this.btnGO.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGO.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnGO.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
            this.btnGO.Location = new System.Drawing.Point(368, 62);
            this.btnGO.Name = "btnGO";
            this.btnGO.Size = new System.Drawing.Size(90, 40);
            this.btnGO.TabIndex = 19;
            this.btnGO.Text = "下 單";
            this.btnGO.UseVisualStyleBackColor = false;
            this.btnGO.Click += new System.EventHandler(this.btnGO_Click);
            // 
            // panel_ph
            // 
            this.panel_ph.BackColor = System.Drawing.Color.Gainsboro;
            this.panel_ph.Controls.Add(this.GridBuy_Set);
            this.panel_ph.Controls.Add(this.GridSell_Set);
            this.panel_ph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_ph.Location = new System.Drawing.Point(0, 108);
            this.panel_ph.Name = "panel_ph";
            this.panel_ph.Size = new System.Drawing.Size(462, 164);
            this.panel_ph.TabIndex = 6;
            // 
            // GridBuy_Set
            // 
            this.GridBuy_Set.BackColor = System.Drawing.SystemColors.Window;
            this.GridBuy_Set.ColumnInfo = resources.GetString("GridBuy_Set.ColumnInfo");
            this.GridBuy_Set.Cursor = System.Windows.Forms.Cursors.Hand;
            this.GridBuy_Set.ExtendLastCol = true;
            this.GridBuy_Set.ForeColor = System.Drawing.SystemColors.WindowText;
            this.GridBuy_Set.Location = new System.Drawing.Point(4, 6);
            this.GridBuy_Set.Name = "GridBuy_Set";
            this.GridBuy_Set.Rows.Count = 1;
            this.GridBuy_Set.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.GridBuy_Set.ShowSort = false;
            this.GridBuy_Set.Size = new System.Drawing.Size(225, 158);
            this.GridBuy_Set.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("GridBuy_Set.Styles"));
            this.GridBuy_Set.TabIndex = 2;
            this.GridBuy_Set.TabStop = false;
            this.GridBuy_Set.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid_Set_MouseDown);
            // 
            // GridSell_Set
            // 
            this.GridSell_Set.BackColor = System.Drawing.SystemColors.Window;
            this.GridSell_Set.ColumnInfo = resources.GetString("GridSell_Set.ColumnInfo");
            this.GridSell_Set.Cursor = System.Windows.Forms.Cursors.Hand;
            this.GridSell_Set.ExtendLastCol = true;
            this.GridSell_Set.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.GridSell_Set.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
            this.GridSell_Set.ForeColor = System.Drawing.SystemColors.WindowText;
            this.GridSell_Set.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.GridSell_Set.Location = new System.Drawing.Point(233, 6);
            this.GridSell_Set.Name = "GridSell_Set";
            this.GridSell_Set.Rows.Count = 1;
            this.GridSell_Set.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.GridSell_Set.ShowSort = false;
            this.GridSell_Set.Size = new System.Drawing.Size(225, 158);
            this.GridSell_Set.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("GridSell_Set.Styles"));
            this.GridSell_Set.TabIndex = 1;
            this.GridSell_Set.TabStop = false;
            this.GridSell_Set.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid_Set_MouseDown);
            // 
            // BRIVATIX7203
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(462, 272);
            this.Controls.Add(this.panel_ph);
            this.Controls.Add(this.panel_photo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "BRIVATIX7203";
            this.Text = "BRIVATIX[7203]-下單匣";
            this.Load += new System.EventHandler(this.BRIVATIX7203_Load);
            this.Activated += new System.EventHandler(this.BRIVATIX7203_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.BRIVATIX7203_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.panel_photo.ResumeLayout(false);
            this.panel_photo.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox_BS.ResumeLayout(false);
            this.panel_ph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridBuy_Set)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridSell_Set)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		private void BRIVATIX7203_Load(object sender, System.EventArgs e)
		{
			#region groupBox_Group

			UcGroupAccount.切換為國內帳號();
			#endregion

			#region comStrikePrice
			// Starts with a filter that comMonth_SelectedIndexChanged replaces once a commodity
			// and a month are chosen.
			DvStrikePrice = new DataView(Global.DtStrikePriceDistinct, "StrikePrice = 0", "StrikePrice", DataViewRowState.CurrentRows);
			comStrikePrice.DataSource   = DvStrikePrice;
			comStrikePrice.ValueMember  = "StrikePrice";
			comStrikePrice.DisplayMember= "StrikePrice";
			#endregion

			#region comMonth
			DvMonth = new DataView(Global.DtMonthDistinct, "Month = ''", "Month", DataViewRowState.CurrentRows);
			comMonth.DataSource = DvMonth;
			comMonth.ValueMember = "Month";
			comMonth.DisplayMember = "Month";
			// The handler is attached only after binding. It reads comComno.SelectedValue, which
			// is not set until the commodity list below is bound.
			comMonth.SelectedIndexChanged += new System.EventHandler(comMonth_SelectedIndexChanged);
			#endregion

			#region comComno
			if (isShowFlex)
			{
				// The "1=1" base filter keeps every row. The else branch appends a Display
				// condition to it.
				DvCom = new DataView(Global.DtCommodityDistinct, "1=1", "SortIndex", DataViewRowState.CurrentRows);
			}
			else
			{
				DvCom = new DataView(Global.DtCommodityDistinct, "1=1 and Display not like '%客製%'", "SortIndex", DataViewRowState.CurrentRows);
			}
			comComno.DataSource = DvCom;
			comComno.ValueMember = "Com";
			comComno.DisplayMember = "Display";
			// Attached after DataSource for the same reason. The first run is triggered explicitly
			// below, once every list exists.
			comComno.SelectedIndexChanged += new System.EventHandler(comComno_SelectedIndexChanged);
			#endregion

			#region comROD
			// comROD is a DropDownList, so the assignments to comROD.Text elsewhere select the
			// item with that exact text.
			comROD.Items.Add("ROD");
			comROD.Items.Add("FOK");
			comROD.Items.Add("IOC");
			#endregion

			#region comCP
			// The order matters: OnRecvMessage selects index 0 for 'C' and index 1 for 'P'.
			comCP.Items.Add("C");
			comCP.Items.Add("P");
			#endregion

			#region comOpenClose
			// The option values "0" to "3" are mapped to OrderKind in btnGO_Click. Value "2" may
			// be filtered out per commodity and month.
			DvOpenClose = new DataView(Global.DtComboBox, "[Type]='OpenClose'", "Value", DataViewRowState.CurrentRows);
			comOpenClose.DataSource = DvOpenClose;
			comOpenClose.ValueMember = "Value";
			comOpenClose.DisplayMember = "Display";
			#endregion
			// The handler is called directly so the whole cascade (months, strikes, open/close,
			// reset) runs even if SelectedIndex was already 0 and no event fires.
			if (comComno.Items.Count > 0)
			{
				comComno.MaxDropDownItems = Math.Min(comComno.Items.Count, 15);
				comComno.SelectedIndex = 0;
				comComno_SelectedIndexChanged(comComno, null);
			}
			btnClear_Click(btnClear, EventArgs.Empty);
		}

		/// <summary>
		/// The CP column of the commodity row controls the layout. 'F' rows disable strike and
		/// call/put; every other value enables them and defaults call/put to index 0. The months
		/// are then refiltered for this commodity, the month handler is called directly to cascade,
		/// and the entry fields are reset with the quantity set to 1.
		/// </summary>
		private void comComno_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			char cp = (char)((System.Data.DataRowView)comComno.SelectedItem)["CP"];

			if (cp == 'F')
			{
				comStrikePrice.Enabled = false;
				comCP.Enabled = false;
				comCP.SelectedIndex = -1;
			}
			else
			{
				comStrikePrice.Enabled = true;
				comCP.Enabled = true;
				if (comCP.SelectedIndex < 0)
					comCP.SelectedIndex = 0;
			}
			// Called with null arguments to reapply the side colour and the market checkbox rules,
			// which depend on comCP.Enabled just set above.
			radBuySell_CheckedChanged(null, null);

			// The value is concatenated into the filter expression, so a commodity code containing
			// a quote would break the expression.
			DvMonth.RowFilter = "Com = '"+comComno.SelectedValue.ToString()+"'";
			if (comMonth.Items.Count >0)
			{
                comMonth.MaxDropDownItems = comMonth.Items.Count;
				// Under Mono the refiltered list keeps no selection (SelectedValue null in comMonth_SelectedIndexChanged).
				if (comMonth.SelectedIndex < 0) comMonth.SelectedIndex = 0;
				comMonth_SelectedIndexChanged(comMonth, EventArgs.Empty);
			}
			// Runs after the month cascade so the price and quantity left by earlier selections
			// are cleared.
			btnClear_Click(btnClear, EventArgs.Empty);

            if ((char)((DataRowView)comComno.SelectedItem)["CP"] == 'F')
            {
                txtQty.Text = "1";
            }
            else
            {
                txtQty.Text = "1";
            }
		}

		private void comMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Filters strikes by both commodity and month. Both combos must have a selection or
			// the ToString calls throw.
			DvStrikePrice.RowFilter = "Com = '" + comComno.SelectedValue.ToString() + "' AND Month = '" + comMonth.SelectedValue.ToString() + "'";
			if (comStrikePrice.Items.Count > 0)
			{
                comStrikePrice.MaxDropDownItems = Math.Min(comStrikePrice.Items.Count, 20);
                double price = 0;
                double close = 0;
                // When getFTPrice succeeds, selects the highest strike not above the returned
                // price. Example: strikes 17000, 17100 and 17200 with price 17150; the first
                // strike above the price is at index 2, so index 1 (17100) is selected. If the
                // very first strike is already above, index 0 is kept. If no strike is above, the
                // selection is left unchanged.
                if (Formula.getFTPrice(comComno.SelectedValue.ToString(), ref price, ref close))
                {
                    for (int i = 0; i < comStrikePrice.Items.Count; i++)
                    {
                        if (Convert.ToDouble(((System.Data.DataRowView)comStrikePrice.Items[i]).Row["StrikePrice"]) > price)
                        {
                            comStrikePrice.SelectedIndex = (i > 0 ? i - 1 : i);
                            break;
                        }
                    }
                }
			}
            string rowfilter = null;
            // Only for these commodity codes in the first two listed months (index 0 or 1) is
            // open/close value '2' offered; every other case filters it out.
            if ((comComno.SelectedValue.ToString() == "FITX"
                        || comComno.SelectedValue.ToString() == "FITE"
                        || comComno.SelectedValue.ToString() == "FIZE"
                        || comComno.SelectedValue.ToString() == "FITF"
                        || comComno.SelectedValue.ToString() == "FIZF"
                        || comComno.SelectedValue.ToString() == "FITM"
                        || comComno.SelectedValue.ToString() == "FIMTX"
                        || comComno.SelectedValue.ToString() == "FIMTX1"
                        || comComno.SelectedValue.ToString() == "FIMTX2"
                        || comComno.SelectedValue.ToString() == "FIMTX4"
                        || comComno.SelectedValue.ToString() == "FIMTX5")
                   && comMonth.SelectedIndex < 2)
            {
                rowfilter = "[Type]='OpenClose'";
            }
            else
            {
                rowfilter = "[Type]='OpenClose' AND Value<>'2'";
            }
            // The filter is reassigned and the choice reset to "3" only when the filter actually
            // changes, so a user's open/close choice survives month changes that keep the same
            // filter.
            if (DvOpenClose.RowFilter != rowfilter)
            {
                DvOpenClose.RowFilter = rowfilter;
                comOpenClose.SelectedValue = "3";
            }
            txtPrice.Text = "";
            // When the commodity's CP column is 'C', the method returns before SetB5BySymbol is
            // called.
            if (lib.ConvertSafe<char>(((DataRowView)comComno.SelectedItem).Row["CP"]) == 'C')
                return;
            lib.SetB5BySymbol(GetSymbol());
		}

		/// <summary>
		/// Also called directly with null arguments. For buy, the market checkbox is cleared when
		/// call/put is enabled (options) and made visible otherwise. Sell always shows it. The
		/// panel colour follows the side.
		/// </summary>
		private void radBuySell_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radBuy.Checked)
			{
				if (comCP.Enabled)
				{
					chkMarket.Checked = false;
				}
				else
				{
					chkMarket.Visible = true;
				}
				panel_photo.BackColor = ColorSetting.Instance.ColorBF;
			}
			else if (radSell.Checked)
			{
				chkMarket.Visible = true;
				panel_photo.BackColor = ColorSetting.Instance.ColorSF;
			}
			txtPrice.Focus();
		}

		/// <summary>
		/// Market orders disable the price box, show 市價 in it and switch time-in-force to IOC.
		/// Clearing the box restores an empty editable price and ROD. btnGO_Click skips price
		/// validation while this box is checked.
		/// </summary>
		private void chkMarket_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkMarket.Checked)
			{
				txtPrice.Enabled = false;
				txtPrice.Text = "市價";
				comROD.Text = "IOC";
			}
			else
			{
				txtPrice.Enabled = true;
				txtPrice.Text = "";
				txtPrice.Focus();
				comROD.Text = "ROD";
			}
		}

		/// <summary>
		/// Resets every entry field. Setting chkMarket.Checked to false raises
		/// chkMarket_CheckedChanged only when it was checked before.
		/// </summary>
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			comROD.Text		= "ROD";
			comOpenClose.SelectedValue = "3";
			chkMarket.Checked	= false;
			txtPrice.Enabled	= true;
			txtPrice.Text	 	= "";
			txtQty.Text			= "";
			txtPrice.Focus();
		}

		private void btnGO_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!chkMarket.Checked && Convert.ToDouble(txtPrice.Text) <= 0)
					throw new System.FormatException();
			}
			catch (System.FormatException)
			{
				MessageBox.Show("請輸入委託價格!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtPrice.Focus();
				txtPrice.SelectAll();
				return;
			}
			
            ushort qty;
			try
			{
                // Convert.ToUInt16 throws FormatException for non-numeric text and
                // OverflowException for values such as "-1", so SystemException is caught to cover
                // both.
                if ((qty = Convert.ToUInt16(txtQty.Text)) <= 0)
					throw new System.FormatException();
			}
			catch (System.SystemException)
			{
				MessageBox.Show("請輸入委託口數!!", "委託口數", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtQty.Focus();
				txtQty.SelectAll();
				return;
			}

            // The confirmation threshold is 100 lots for 'F' rows and 200 otherwise. Example: 150
            // lots of a futures contract asks for confirmation with No as the default, while 150
            // lots of an option does not.
            uint maxLot = (char)((DataRowView)comComno.SelectedItem).Row["CP"] == 'F' ? 100u : 200u;
			if (Convert.ToInt32(txtQty.Text) > maxLot 
                && MessageBox.Show(this, "委託口數大於 " + maxLot + " 口\n是否確定下單", "委託口數", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				txtQty.Focus();
				txtQty.SelectAll();
				return;
			}

            // An empty account value means a whole group is selected. Re-committing the group
            // selection repopulates combo_Actno before the account list is read below.
            if (UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                UcGroupAccount.combo_Group_SelectionChangeCommitted(UcGroupAccount.combo_Group, EventArgs.Empty);
            }

            // Group orders take the next value of the shared Global.batch_no_seq counter;
            // single-account orders use the parameterless constructor.
            Order.YOrder o;
            if (UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
                o = new Order.YOrder(++Global.batch_no_seq);
            else
                o = new Order.YOrder();

            o.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;
            o.Commodity = comComno.SelectedValue.ToString();
            o.MaturityYearMonth = comMonth.SelectedValue.ToString();
            if (radBuy.Checked)
                o.Side = Order.YOrder.SideEnum.買;
            else if (radSell.Checked)
                o.Side = Order.YOrder.SideEnum.賣;

            if (chkMarket.Checked)
            {
                o.Limit = Order.YOrder.LimitEnum.市價;
                o.Price = "0";
            }
            else
            {
                o.Limit = Order.YOrder.LimitEnum.限價;
                o.Price = txtPrice.Text;
            }

            // Any value outside "0" to "3" falls back to 自動新平倉, the same as "3".
            switch (comOpenClose.SelectedValue.ToString())
            {
                case "0":
                    o.OrderKind = Order.YOrder.OrderKindEnum.新倉;
                    break;
                case "1":
                    o.OrderKind = Order.YOrder.OrderKindEnum.平倉;
                    break;
                case "2":
                    o.OrderKind = Order.YOrder.OrderKindEnum.當沖;
                    break;
                case "3":
                    o.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                    break;
                default:
                    o.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                    break;
            }

            switch ((string)comROD.Text)
            {
                case "ROD":
                    o.TmInForce = Order.YOrder.TmInForceEnum.ROD;
                    break;
                case "IOC":
                    o.TmInForce = Order.YOrder.TmInForceEnum.IOC;
                    break;
                case "FOK":
                    o.TmInForce = Order.YOrder.TmInForceEnum.FOK;
                    break;
                default:
                    o.TmInForce = Order.YOrder.TmInForceEnum.ROD;
                    break;
            }

            // Futures are encoded with strike "0" and CP 'F'. Options use the selected strike and
            // the call/put letter from comCP.
            char CP = (char)((DataRowView)comComno.SelectedItem).Row["CP"];
            if (CP == 'F')
            {
                o.TradeKind = Order.YOrder.TradeKindEnum.期貨;
                o.Symbol = lib.MonthEncode(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString(), "0", CP);
            }
            else
            {
                o.TradeKind = Order.YOrder.TradeKindEnum.單式選擇權;
                o.StrikePrice = comStrikePrice.SelectedValue.ToString();
                o.CP = Convert.ToChar(comCP.Text);
                o.Symbol = lib.MonthEncode(o.Commodity, o.MaturityYearMonth, o.StrikePrice, o.CP);
            }

			// The confirmation text lists the symbol, the price (or 市價), the quantity and the
			// OrderKind. The OrderKind is left out when it is 自動新平倉. Cancelling returns before the
			// DB timer is touched.
			if (Global.PersonalSetting.ConfirmOrder)
			{//判斷是否下單確認
				ChangeConfirm dlg = new ChangeConfirm(
                    "新", lib.chg_option(o.Symbol) + "\n" + ((o.Limit == Order.YOrder.LimitEnum.限價) ? o.Price : "市價") + "\n" + qty + " 口" + ((o.OrderKind == Order.YOrder.OrderKindEnum.自動新平倉) ? "\n" : "\n" + o.OrderKind),
                    ((o.Side == Order.YOrder.SideEnum.買) ? "B" : ((o.Side == Order.YOrder.SideEnum.賣) ? "S" : "")), this);
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
			}

            // The update timer is stopped while orders are recorded. Every return after this point
            // restarts it when IsUpdateDBEachTime is set.
            if (Global.IsUpdateDBEachTime && Global.timerUpdateDB.Enabled)
            {
                Global.timerUpdateDB.Stop();
            }

            o.OrdQty = Convert.ToUInt16(txtQty.Text);
            if (UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                // Items.Count of 1 means the list holds only its first entry, which the loop below
                // skips, so the group has no accounts to send to.
                if (UcGroupAccount.combo_Actno.Items.Count == 1)
                {
                    MessageBox.Show("此群組無設定帳號!!", "群組帳號", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (Global.IsUpdateDBEachTime)
                    {
                        Global.timerUpdateDB.Start();
                    }
                    return;
                }

                // One order per group account, reusing the same object. The fields are overwritten
                // and a new ClOrdID is taken each pass. Quantity is qty times order_multiple: qty
                // 2 with multiple 3 sends 6 lots. A multiple of 0 still records the order but does
                // not send it.
                for (int i = 1; i <= UcGroupAccount.combo_Actno.Items.Count - 1; i++)
                {
                    DataRowView drv = (DataRowView)UcGroupAccount.combo_Actno.Items[i];
                    o.OrdQty = (ushort)(qty * Convert.ToUInt16(drv["order_multiple"]));
                    o.Account = drv["account"].ToString();
                    o.SalesID = drv["sales_id"].ToString();

                    o.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                    BRIVATIXOrderLib.OrderNewRecord(ref o);

                    if (o.OrdQty > 0) o.SendOrder();
                }
            }
            else
            {
                o.OrdQty = qty;
                o.Account = UcGroupAccount.combo_Actno.SelectedValue.ToString();
                o.SalesID = ((DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString();

                o.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                BRIVATIXOrderLib.OrderNewRecord(ref o);
                o.SendOrder();
            }
            // Called once, after every order in this click has taken its ClOrdID.
            BRIVATIXOrderLib.WriteNetworkId();

            if (Global.IsUpdateDBEachTime)
            {
                Global.timerUpdateDB.Start();
            }
            o = null;
		}

		/// <summary>
		/// Only Order and Market packets fill the form. The symbol is decoded, then the side,
		/// commodity, month, strike and call/put are selected in that order. Each selection fires
		/// the cascade handlers, so the month and strike lists are refiltered before they are
		/// searched. The cascade also clears the price and quantity, which is why they are assigned
		/// last.
		/// </summary>
		public override void OnRecvMessage(TMessagePacket Packet)
		{
			if (Packet.Status.Trim() == "Order" || Packet.Status.Trim() == "Market")
			{
				// Commodity       MaturityYearMonth   StrikePrice   CP
				string	commodity      = "";
                string maturityYearMonth = "";
				char cp            = ' ';
				double strikePrice     = 0;

				lib.MonthDecode(Packet.Symbol.ToString().Trim(), ref commodity, ref maturityYearMonth, ref strikePrice, ref cp);
				switch (Packet.Type)
				{
					case "B":
						this.radBuy.Checked = true;
						break;
					case "S":
						this.radSell.Checked = true;
						break;
				}
				for (int i=0;i<comComno.Items.Count;i++)
				{
					if (commodity == ((DataRowView)comComno.Items[i]).Row["Com"].ToString())
					{
						comComno.SelectedIndex=i;
						break;
					}
				}
				
				for (int i=0;i<comMonth.Items.Count;i++)
				{
					if (maturityYearMonth == ((DataRowView)comMonth.Items[i]).Row["Month"].ToString())
					{
						comMonth.SelectedIndex=i;
						break;
					}
				}

				// The strike search runs only when the commodity allows strikes. The (decimal)
				// cast requires the StrikePrice column to hold decimals.
				if (comStrikePrice.Enabled)
				{
					for (int i=0;i<comStrikePrice.Items.Count;i++)
					{
						if (Convert.ToDecimal(strikePrice) == (decimal)((DataRowView)comStrikePrice.Items[i]).Row["StrikePrice"])
						{
							comStrikePrice.SelectedIndex=i;
							break;
						}
					}
				}

				if (comCP.Enabled)
				{
					if (cp == 'C')
					{
						comCP.SelectedIndex=0;
					}
					else if (cp == 'P')
					{
						comCP.SelectedIndex=1;
					}
				}
				// comOpenClose is a DropDownList, so these texts select items only if the display
				// strings match exactly.
				if (Packet.Status.Trim() == "Market")
				{
					comOpenClose.Text = "1:平倉";
				}
				else
				{
					comOpenClose.Text = "3:自動";
				}
				txtPrice.Text = Packet.Price.Trim();
				// An empty Count keeps the quantity left by the cascade.
				if (Packet.Count.Trim() != "")
					txtQty.Text = Packet.Count.Trim();

				// Moves the mouse pointer onto btnGO. It goes near the left edge when a group
				// combo with more than one item is visible, otherwise near the right edge.
				Rectangle bounds = btnGO.RectangleToScreen(btnGO.ClientRectangle);
				Point point;
				if (UcGroupAccount.combo_Group.Visible && UcGroupAccount.combo_Group.Items.Count > 1)
					point = new Point(bounds.Left + 10, bounds.Top + 10);
				else
					point = new Point(bounds.Right - 15, bounds.Top + 10);
				Cursor.Position = point;
			}
			base.OnRecvMessage(Packet);
			txtQty.Focus();
		}

		/// <summary>
		/// Shared Enter handler for txtPrice and txtQty, so typing replaces the whole contents.
		/// </summary>
		private void txtPrice_Enter(object sender, System.EventArgs e)
		{
			((TextBox)sender).SelectAll();
		}

		/// <summary>
		/// A right click opens the Qty dialog, which is given the quantity text box.
		/// </summary>
		private void txtQty_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				Qty dlg = new Qty(txtQty);
				dlg.ShowDialog();
			}
		}

		/// <summary>
		/// Each Cols.Add appends a column, but the settings are applied to indices 0 to 3. The
		/// first four columns are named Del, order_comno, order_qty and order_price, and the final
		/// Count of 4 drops every column after them.
		/// </summary>
		private void ShowGrid(ref C1FlexGrid iptC1FlexGrid)
		{
			int ColIdx = -1;

			iptC1FlexGrid.Cols.Add();
			ColIdx += 1;
			iptC1FlexGrid.Cols[ColIdx].Caption = "刪";
			iptC1FlexGrid.Cols[ColIdx].Name = "Del";
			iptC1FlexGrid.Cols[ColIdx].Width = 24;
			iptC1FlexGrid.Cols[ColIdx].TextAlign = TextAlignEnum.CenterCenter;
			iptC1FlexGrid.Cols[ColIdx].TextAlignFixed = TextAlignEnum.CenterCenter;
			iptC1FlexGrid.Cols[ColIdx].AllowEditing = false;

			iptC1FlexGrid.Cols.Add();
			ColIdx += 1;
			iptC1FlexGrid.Cols[ColIdx].Caption = "商品代號";
			iptC1FlexGrid.Cols[ColIdx].Name = "order_comno";
			iptC1FlexGrid.Cols[ColIdx].Width = 110;
			iptC1FlexGrid.Cols[ColIdx].TextAlign = TextAlignEnum.LeftCenter;
			iptC1FlexGrid.Cols[ColIdx].TextAlignFixed = TextAlignEnum.CenterCenter;
			iptC1FlexGrid.Cols[ColIdx].AllowEditing = false;

			iptC1FlexGrid.Cols.Add();
			ColIdx += 1;
			iptC1FlexGrid.Cols[ColIdx].Caption = "口數";
			iptC1FlexGrid.Cols[ColIdx].Name = "order_qty";
			iptC1FlexGrid.Cols[ColIdx].Width = 30;
			iptC1FlexGrid.Cols[ColIdx].TextAlign = TextAlignEnum.RightCenter;
			iptC1FlexGrid.Cols[ColIdx].TextAlignFixed = TextAlignEnum.CenterCenter;

			iptC1FlexGrid.Cols.Add();
			ColIdx += 1;
			iptC1FlexGrid.Cols[ColIdx].Caption = "價格";
			iptC1FlexGrid.Cols[ColIdx].Name = "order_price";
			iptC1FlexGrid.Cols[ColIdx].Width = 40;
			iptC1FlexGrid.Cols[ColIdx].TextAlign = TextAlignEnum.RightCenter;
			iptC1FlexGrid.Cols[ColIdx].TextAlignFixed = TextAlignEnum.CenterCenter;

			iptC1FlexGrid.Cols.Count = ++ColIdx;
		}

		/// <summary>
		/// Left clicks on data rows only; header rows are ignored. The Del column removes the
		/// grid's current row. A click on the commodity column replays the template: it builds an
		/// Order packet with the side taken from the grid, passes it to OnRecvMessage, then applies
		/// the saved quantity.
		/// </summary>
		private void Grid_Set_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			C1FlexGrid Grd = (C1FlexGrid)sender;
			HitTestInfo htInfo = Grd.HitTest(e.X, e.Y);
			int row = htInfo.Row;
			int col = htInfo.Column;
			if (row < Grd.Rows.Fixed)
				return;
			if (Grd.Cols[col].Name == "Del")
			{
				Grd.RemoveItem(Grd.Row);
			}
			if (Grd.Cols[col].Name == "order_comno")
            {//自動下單
                TMessagePacket packet = new TMessagePacket();
				packet.Status = "Order";
				packet.Symbol = lib.unchg_option(Grd[row,"order_comno"].ToString());
				packet.Type = (Grd==GridSell_Set) ? "S" : "B";
				packet.Price = Grd[row,"order_price"].ToString();
				OnRecvMessage(packet);
				// Set after OnRecvMessage because the packet carries no Count, and the commodity
				// cascade inside it resets the quantity.
				txtQty.Text = Grd[row, "order_qty"].ToString();
			}
		}

		/// <summary>
		/// Adds the current entry as a template row to DsOrder_Type. The values are given in query
		/// column order (Del, bs_type, order_comno, order_qty, order_price), and ind is left unset.
		/// DvBuy or DvSell shows the row according to bs_type. DsOrder_Type is only created once
		/// BRIVATIX7203_Activated has run.
		/// </summary>
		private void btnKeep_Click(object sender, System.EventArgs e)
		{
			char bs_type = ' ';
			string comno = "";
			if (radBuy.Checked)
			{
				bs_type = 'B';
			}
			else if (radSell.Checked)
			{
				bs_type = 'S';
			}
			char cp = (char)((DataRowView)comComno.SelectedItem).Row["CP"];
			if (cp == 'F')
			{
				comno = lib.chg_option(lib.MonthEncode(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString(), "0", 'F'));
			}
			else
			{
				comno = lib.chg_option(lib.MonthEncode(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString(), comStrikePrice.SelectedValue.ToString(), Convert.ToChar(comCP.Text)));
			}
			DsOrder_Type.Tables[0].Rows.Add(new object[] {'刪', bs_type, comno, txtQty.Text.Trim(), txtPrice.Text.Trim()});
		}

		private void BRIVATIX7203_Activated(object sender, System.EventArgs e)
		{
			txtPrice.Focus();
			// Activated fires on every focus change. The DataSource check limits loading to the
			// first activation.
			if (GridBuy_Set.DataSource != null) return;

            ConMDB = new SqliteConnection("Data Source=" + Global.BRIVATIXPath + "DB" + System.IO.Path.DirectorySeparatorChar + Global.MDBFileName);
			ConMDB.Open();
			AdapterOrder_Type = new SqliteDataAdapter("SELECT '刪' as Del,bs_type,order_comno,order_qty,order_price,ind FROM Order_Type ORDER BY bs_type,order_comno", ConMDB);
			DsOrder_Type = new DataSet();
			AdapterOrder_Type.Fill(DsOrder_Type);
			DvBuy = new DataView(DsOrder_Type.Tables[0], "bs_type = 'B'", "order_comno ASC", DataViewRowState.CurrentRows);

			GridBuy_Set.SetDataBinding(DvBuy,"");
			GridBuy_Set.Styles["Alternate"].BackColor=ColorSetting.Instance.ColorBF;
			GridBuy_Set.Styles["Normal"].BackColor=Color.White;
			// ShowGrid runs after binding so it relabels and trims the bound columns.
			ShowGrid(ref GridBuy_Set);
			GridBuy_Set.Select(0,2);
			
			DvSell= new DataView(DsOrder_Type.Tables[0], "bs_type = 'S'", "order_comno ASC", DataViewRowState.CurrentRows);

			GridSell_Set.SetDataBinding(DvSell,"");
			GridSell_Set.Styles["Alternate"].BackColor=ColorSetting.Instance.ColorSF;
			GridSell_Set.Styles["Normal"].BackColor=Color.White;
			ShowGrid(ref GridSell_Set);
			GridSell_Set.Select(0,2);
		}

		/// <summary>
		/// SqliteCommandBuilder attaches generated commands to the adapter, and Update writes added
		/// and deleted template rows to Order_Type. A failure is reported in a message box, and the
		/// close is not cancelled.
		/// </summary>
		private void BRIVATIX7203_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				new SqliteCommandBuilder(AdapterOrder_Type);
				AdapterOrder_Type.Update(DsOrder_Type,DsOrder_Type.Tables[0].TableName.ToString());
				DsOrder_Type.Dispose();
				AdapterOrder_Type.Dispose();
				ConMDB.Close();
				ConMDB.Dispose();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "儲存失敗", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// The incoming price is formatted by lib.GetQuotePrice for the current symbol, and the
		/// caret is moved to the end.
		/// </summary>
		public string Price
		{
			set
			{
				txtPrice.Text = lib.GetQuotePrice(value, GetSymbol());
				txtPrice.SelectionStart = txtPrice.Text.Length;
			}
		}

		public string Quantity
		{
			get {return txtQty.Text.Trim();}
			set {txtQty.Text = value;}
		}

		/// <summary>
		/// "買" selects buy; any other value selects sell.
		/// </summary>
		public string BuySell
		{
			set
			{
				if (value == "買")
				{
					radBuy.Checked = true;
				}
				else
				{
					radSell.Checked = true;
				}
				txtPrice.Focus();
			}
		}

		/// <summary>
		/// Runs the full btnGO_Click path, including validation and confirmation dialogs, with null
		/// sender and arguments.
		/// </summary>
		public void Bid()
		{
			btnGO_Click(null, null);
		}

		/// <summary>
		/// Forwards the key event to an inherited overload, together with the current symbol and
		/// false.
		/// </summary>
		private void txtPrice_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			txtPrice_KeyDown(false, GetSymbol(), (TextBox)sender, e);
		}

		/// <summary>
		/// Unlike GetSymbol, the getter lets exceptions from missing selections propagate. The
		/// setter hands the four product combos to lib.SymbolHotKey.
		/// </summary>
		public string Symbol
		{
            get
            {
                char cp = (char)((DataRowView)comComno.SelectedItem).Row["CP"];
                if (cp == 'F')
                {
                    return lib.MonthEncode(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString(), "0", cp);
                }
                else
                {
                    return lib.MonthEncode(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString(), comStrikePrice.SelectedValue.ToString(), Convert.ToChar(comCP.Text));
                }
            }
			set
			{
				lib.SymbolHotKey(value, this.comComno, this.comMonth, this.comStrikePrice, this.comCP);
			}
		}
		public string Condition
		{
			set
			{
				throw new System.Exception("The method or operation is not implemented.");
			}
		}

		/// <summary>
		/// Empty when a whole group is selected; see btnGO_Click.
		/// </summary>
		public string Account
		{
			get{ return this.UcGroupAccount.combo_Actno.SelectedValue.ToString(); }
		}

		public string SalesID
		{
			get{ return ((System.Data.DataRowView)this.UcGroupAccount.combo_Actno.Items[this.UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString(); }
		}

		/// <summary>
		/// Both strike and call/put changes pass the new symbol to lib.SetB5BySymbol. During list
		/// rebuilding GetSymbol may pass "".
		/// </summary>
		private void comStrikePrice_SelectedIndexChanged(object sender, EventArgs e)
		{
			lib.SetB5BySymbol(GetSymbol());
		}

		private void comCP_SelectedIndexChanged(object sender, EventArgs e)
		{
			lib.SetB5BySymbol(GetSymbol());
		}

		#region GetSymbol
		/// <summary>
		/// Builds the symbol from the current selections. 'F' commodities use strike "0" and CP
		/// 'F'. Any exception, a missing strike selection, or a null result from MonthEncode
		/// returns "".
		/// </summary>
		private string GetSymbol()
		{
			try
			{
				string commodity		= comComno.SelectedValue.ToString();
				string maturityYearMonth= comMonth.SelectedValue.ToString();
				string strikePrice      = "0";
				char cp                 = (char)((DataRowView)comComno.SelectedItem).Row["CP"];
				if (cp != 'F')
				{
					cp = Convert.ToChar(comCP.Text);
					if (comStrikePrice.SelectedValue == null)
						return "";
					strikePrice = comStrikePrice.SelectedValue.ToString();
				}
				string Symbol           = lib.MonthEncode(commodity, maturityYearMonth, strikePrice, cp);

				if (Symbol == null)
                    return "";
				
				return Symbol;
			}
			catch
			{
				return "";
			}
		}
		#endregion
	}
}
