/*
 * A one-row order-entry window. The operator picks an account, an open/close kind, a commodity, a
 * month, buy or sell, a quantity and a price, and the "下單" button turns these into an Order.YOrder
 * that is recorded and then sent if its inputs parsed. Load binds the combo boxes to DataViews
 * over shared Global tables and then chains the selection handlers. A commodity change refilters
 * the months. A month change refilters the strikes, recomputes the open/close choices and the
 * symbol field, and retargets open BRIVATIX74041 windows. OnRecvMessage and the IHotKey members
 * let other windows and shortcuts fill the same fields.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using BRIVATIX.Lib;

namespace BRIVATIX
{
	/// <summary>
	/// BRIVATIX7206.
	/// </summary>
	public class BRIVATIX7206 : BRIVATIX.TBrivatixForm, BRIVATIX.IHotKey
	{
        /// <summary>
        /// DvCom and DvMonth are built in Load, either over Global tables or over the local copies
        /// DtCom and DtMonth. comComno and comMonth are bound to them, so changing a RowFilter here
        /// changes what those combo boxes list.
        /// </summary>
        private System.Data.DataView DvCom;
        private System.Data.DataView DvMonth;
        /// <summary>
        /// DvStrikePrice is refiltered per commodity and month in comMonth_SelectedIndexChanged.
        /// DvOpenClose is narrowed in CheckOpenClose, which returns early while DvOpenClose is
        /// still null.
        /// </summary>
        private System.Data.DataView DvStrikePrice;
        private System.Data.DataView DvOpenClose;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox comOpenClose;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Filled by typing, by OnRecvMessage and by the Price hot-key setter. A checked chkMarket
        /// disables it and writes "市價" into it.
        /// </summary>
        public System.Windows.Forms.TextBox txtPrice;
        private System.Windows.Forms.CheckBox chkMarket;
        /// <summary>
        /// The designer sets MaxLength 2, so a typed quantity has at most two digits. OnRecvMessage
        /// and the Quantity setter assign Text directly.
        /// </summary>
        private System.Windows.Forms.TextBox txtQty;
        private System.Windows.Forms.ComboBox comActno;
        private System.Windows.Forms.ComboBox comMonth;
        private System.Windows.Forms.ComboBox comComno;
        private System.Windows.Forms.Button btnGO;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radSell;
        private System.Windows.Forms.RadioButton radBuy;
        /// <summary>
        /// comCP, comStrikePrice, comROD and btnClear are created hidden on panel_photo, yet the
        /// order path still reads them: comCP and comStrikePrice for options, comROD for the time
        /// in force. btnClear_Click is also called directly to reset the row.
        /// </summary>
        private System.Windows.Forms.ComboBox comCP;
        private System.Windows.Forms.ComboBox comStrikePrice;
        private System.Windows.Forms.ComboBox comROD;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Panel panel_photo;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Filled only by ForeignCommodity, as merged copies of the domestic and foreign commodity
        /// and month lists.
        /// </summary>
        private System.Data.DataTable DtCom;
        private System.Data.DataTable DtMonth;

        /// <summary>
        /// Starts true and is recomputed on each month change: it is false only when the selected
        /// commodity's CP column is 'F'. It decides how symbol is built and is passed to the price
        /// key handler.
        /// </summary>
        private bool isForeign = true;
        /// <summary>
        /// Contract code for the current commodity and month, rebuilt on each month change. It is
        /// read by the Price and Symbol hot-key members and by the price key handler.
        /// </summary>
        internal string symbol = "";

		public BRIVATIX7206()
		{
			Is顯示右上小框 = false;
			InitializeComponent();

			this.QuickCommand = "7206";

			//頁面邊欄的Context Menu
			txtQty.ContextMenu = new ContextMenu();
		}
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetAsyncKeyState")]
        public static extern int GetAsyncKeyState(int vKey);


		/// <summary> Clean up any resources being used. </summary>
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

		#region Windows Form Designer generated code
		/// <summary> Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7206));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtPrice = new System.Windows.Forms.TextBox();
            this.chkMarket = new System.Windows.Forms.CheckBox();
            this.comOpenClose = new System.Windows.Forms.ComboBox();
            this.comComno = new System.Windows.Forms.ComboBox();
            this.comMonth = new System.Windows.Forms.ComboBox();
            this.btnGO = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radSell = new System.Windows.Forms.RadioButton();
            this.radBuy = new System.Windows.Forms.RadioButton();
            this.comActno = new System.Windows.Forms.ComboBox();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.comCP = new System.Windows.Forms.ComboBox();
            this.comStrikePrice = new System.Windows.Forms.ComboBox();
            this.comROD = new System.Windows.Forms.ComboBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.panel_photo = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel_photo.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Outset;
            this.tableLayoutPanel1.ColumnCount = 8;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.panel1, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.comOpenClose, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.comComno, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.comMonth, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnGO, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.comActno, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtQty, 5, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 104F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(760, 54);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtPrice);
            this.panel1.Controls.Add(this.chkMarket);
            this.panel1.Location = new System.Drawing.Point(584, 17);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(104, 23);
            this.panel1.TabIndex = 9;
            // 
            // txtPrice
            // 
            this.txtPrice.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtPrice.Location = new System.Drawing.Point(0, 0);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new System.Drawing.Size(50, 22);
            this.txtPrice.TabIndex = 10;
            this.txtPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPrice_KeyDown);
            this.txtPrice.Enter += new System.EventHandler(this.txtPrice_Enter);
            // 
            // chkMarket
            // 
            this.chkMarket.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkMarket.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkMarket.Location = new System.Drawing.Point(60, 0);
            this.chkMarket.Name = "chkMarket";
            this.chkMarket.Size = new System.Drawing.Size(48, 24);
            this.chkMarket.TabIndex = 11;
            this.chkMarket.TabStop = false;
            this.chkMarket.Text = "市價";
            this.chkMarket.CheckedChanged += new System.EventHandler(this.chkMarket_CheckedChanged);
            // 
            // comOpenClose
            // 
            this.comOpenClose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comOpenClose.FormattingEnabled = true;
            this.comOpenClose.Location = new System.Drawing.Point(157, 17);
            this.comOpenClose.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.comOpenClose.Name = "comOpenClose";
            this.comOpenClose.Size = new System.Drawing.Size(66, 20);
            this.comOpenClose.TabIndex = 2;
            this.comOpenClose.SelectionChangeCommitted += new System.EventHandler(this.ComboBox_SelectionChangeCommitted);
            // 
            // comComno
            // 
            this.comComno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comComno.Location = new System.Drawing.Point(231, 17);
            this.comComno.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.comComno.Name = "comComno";
            this.comComno.Size = new System.Drawing.Size(104, 20);
            this.comComno.TabIndex = 3;
            this.comComno.SelectionChangeCommitted += new System.EventHandler(this.ComboBox_SelectionChangeCommitted);
            // 
            // comMonth
            // 
            this.comMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comMonth.Location = new System.Drawing.Point(343, 17);
            this.comMonth.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.comMonth.Name = "comMonth";
            this.comMonth.Size = new System.Drawing.Size(69, 20);
            this.comMonth.TabIndex = 4;
            this.comMonth.SelectionChangeCommitted += new System.EventHandler(this.ComboBox_SelectionChangeCommitted);
            // 
            // btnGO
            // 
            this.btnGO.BackColor = System.Drawing.SystemColors.Control;
            this.btnGO.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnGO.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnGO.Location = new System.Drawing.Point(696, 17);
            this.btnGO.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.btnGO.Name = "btnGO";
            this.btnGO.Size = new System.Drawing.Size(59, 23);
            this.btnGO.TabIndex = 12;
            this.btnGO.Text = "下單";
            this.btnGO.UseVisualStyleBackColor = false;
            this.btnGO.Click += new System.EventHandler(this.btnGO_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.radSell);
            this.panel2.Controls.Add(this.radBuy);
            this.panel2.Location = new System.Drawing.Point(420, 7);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(104, 40);
            this.panel2.TabIndex = 5;
            // 
            // radSell
            // 
            this.radSell.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radSell.BackColor = System.Drawing.Color.Transparent;
            this.radSell.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radSell.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radSell.ForeColor = System.Drawing.Color.Blue;
            this.radSell.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radSell.Location = new System.Drawing.Point(58, 6);
            this.radSell.Name = "radSell";
            this.radSell.Size = new System.Drawing.Size(50, 30);
            this.radSell.TabIndex = 7;
            this.radSell.TabStop = true;
            this.radSell.Text = "賣出";
            this.radSell.UseVisualStyleBackColor = false;
            this.radSell.CheckedChanged += new System.EventHandler(this.radBuySell_CheckedChanged);
            // 
            // radBuy
            // 
            this.radBuy.BackColor = System.Drawing.Color.Transparent;
            this.radBuy.Checked = true;
            this.radBuy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radBuy.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radBuy.ForeColor = System.Drawing.Color.Red;
            this.radBuy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radBuy.Location = new System.Drawing.Point(5, 6);
            this.radBuy.Name = "radBuy";
            this.radBuy.Size = new System.Drawing.Size(50, 30);
            this.radBuy.TabIndex = 6;
            this.radBuy.TabStop = true;
            this.radBuy.Text = "買進";
            this.radBuy.UseVisualStyleBackColor = false;
            this.radBuy.CheckedChanged += new System.EventHandler(this.radBuySell_CheckedChanged);
            // 
            // comActno
            // 
            this.comActno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comActno.Location = new System.Drawing.Point(5, 17);
            this.comActno.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.comActno.Name = "comActno";
            this.comActno.Size = new System.Drawing.Size(144, 20);
            this.comActno.TabIndex = 1;
            this.comActno.SelectionChangeCommitted += new System.EventHandler(this.ComboBox_SelectionChangeCommitted);
            // 
            // txtQty
            // 
            this.txtQty.Location = new System.Drawing.Point(534, 17);
            this.txtQty.Margin = new System.Windows.Forms.Padding(5, 15, 3, 3);
            this.txtQty.MaxLength = 2;
            this.txtQty.Name = "txtQty";
            this.txtQty.Size = new System.Drawing.Size(40, 22);
            this.txtQty.TabIndex = 8;
            this.txtQty.Text = "1";
            this.txtQty.Enter += new System.EventHandler(this.txtPrice_Enter);
            // 
            // comCP
            // 
            this.comCP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comCP.Location = new System.Drawing.Point(77, 65);
            this.comCP.Name = "comCP";
            this.comCP.Size = new System.Drawing.Size(36, 20);
            this.comCP.TabIndex = 0;
            this.comCP.Visible = false;
            // 
            // comStrikePrice
            // 
            this.comStrikePrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comStrikePrice.Location = new System.Drawing.Point(6, 65);
            this.comStrikePrice.Name = "comStrikePrice";
            this.comStrikePrice.Size = new System.Drawing.Size(62, 20);
            this.comStrikePrice.TabIndex = 0;
            this.comStrikePrice.Visible = false;
            // 
            // comROD
            // 
            this.comROD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comROD.Location = new System.Drawing.Point(126, 65);
            this.comROD.Name = "comROD";
            this.comROD.Size = new System.Drawing.Size(50, 20);
            this.comROD.TabIndex = 0;
            this.comROD.Visible = false;
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClear.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnClear.Location = new System.Drawing.Point(182, 63);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(36, 22);
            this.btnClear.TabIndex = 0;
            this.btnClear.TabStop = false;
            this.btnClear.Text = "清除";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Visible = false;
            // 
            // panel_photo
            // 
            this.panel_photo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.panel_photo.Controls.Add(this.btnClear);
            this.panel_photo.Controls.Add(this.comROD);
            this.panel_photo.Controls.Add(this.comStrikePrice);
            this.panel_photo.Controls.Add(this.comCP);
            this.panel_photo.Controls.Add(this.tableLayoutPanel1);
            this.panel_photo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_photo.Location = new System.Drawing.Point(0, 0);
            this.panel_photo.Name = "panel_photo";
            this.panel_photo.Size = new System.Drawing.Size(760, 54);
            this.panel_photo.TabIndex = 3;
            // 
            // BRIVATIX7206
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(760, 54);
            this.Controls.Add(this.panel_photo);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "BRIVATIX7206";
            this.Text = "BRIVATIX[7206]-橫式下單";
            this.Load += new System.EventHandler(this.BRIVATIX7206_Load);
            this.Shown += new System.EventHandler(this.BRIVATIX7206_Shown);
            this.Activated += new System.EventHandler(this.BRIVATIX7206_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel_photo.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Set from the selected account's daytrade_flag column ("Y" in any case means true) in
        /// comActno_SelectedIndexChanged. CheckOpenClose uses it to offer day-trade orders. It
        /// stays false until that handler first runs, which happens from Shown.
        /// </summary>
        bool DaytradeFlag;

		#region Event Handler
        /// <summary>
        /// The order of steps matters. The views are created, then bound, then the first commodity
        /// is selected and its handler called by hand. Only after that are the SelectedIndexChanged
        /// handlers attached, so binding raises none of them.
        /// </summary>
        private void BRIVATIX7206_Load(object sender, System.EventArgs e)
        {
            if (Global.isForeignTrader)
            {
                ForeignCommodity();
            }
            else
            {
                // This first month filter is replaced by comComno_SelectedIndexChanged as soon as
                // a commodity is selected.
                DvMonth = new DataView(Global.DtMonthDistinct, "Month = ''", "Month", DataViewRowState.CurrentRows);
                // Domestic traders see only these five commodity codes, ordered by SortIndex.
                DvCom = new DataView(Global.DtCommodityDistinct, "Com in ('FITX','FITE','FITF','FITM','FIMTX')", "SortIndex", DataViewRowState.CurrentRows);
            }

            comActno.DataSource = Global.DsAccount.Tables[0].DefaultView;
            comActno.ValueMember = "account";
            comActno.DisplayMember = "Display";

            if (Global.DsAccount.Tables[0].DefaultView.Count > 0)
            {
                // The drop-down height follows the account count but is capped at 20 rows; with 35
                // accounts, 20 show at a time.
                comActno.MaxDropDownItems = Math.Min(Global.DsAccount.Tables[0].DefaultView.Count, 20);
            }

            // The strike list starts filtered to StrikePrice = 0 and is refiltered per commodity
            // and month later.
            DvStrikePrice = new DataView(Global.DtStrikePriceDistinct, "StrikePrice = 0", "StrikePrice", DataViewRowState.CurrentRows);
            comStrikePrice.DataSource = DvStrikePrice;
            comStrikePrice.ValueMember = "StrikePrice";
            comStrikePrice.DisplayMember = "StrikePrice";

            comMonth.DataSource = DvMonth;
            comMonth.ValueMember = "Month";
            comMonth.DisplayMember = "Month";

            comComno.DataSource = DvCom;
            comComno.ValueMember = "Com";
            comComno.DisplayMember = "Display";

            // These items must exist before btnClear_Click and chkMarket_CheckedChanged set
            // comROD.Text. On a DropDownList, setting Text only selects an item that already
            // exists.
            comROD.Items.Add("ROD");
            comROD.Items.Add("FOK");
            comROD.Items.Add("IOC");

            comCP.Items.Add("C");
            comCP.Items.Add("P");

            // Rows of Global.DtComboBox whose Type is OpenClose, sorted by Value. CheckOpenClose
            // later narrows this filter.
            DvOpenClose = new DataView(Global.DtComboBox, "[Type]='OpenClose'", "Value", DataViewRowState.CurrentRows);
            comOpenClose.DataSource = DvOpenClose;
            comOpenClose.ValueMember = "Value";
            comOpenClose.DisplayMember = "Display";


            // Setting index 0 here raises no handler, because none is attached yet.
            // comComno_SelectedIndexChanged is therefore called by hand to fill the months,
            // strikes, symbol and open/close choices.
            if (comComno.Items.Count > 0)
            {
                comComno.MaxDropDownItems = Math.Min(comComno.Items.Count, 15);
                comComno.SelectedIndex = 0;
                this.comComno_SelectedIndexChanged(comComno, null);
            }

            //事件一定要在Bind後才做
            comActno.SelectedIndexChanged += new EventHandler(comActno_SelectedIndexChanged);
            comComno.SelectedIndexChanged += new EventHandler(comComno_SelectedIndexChanged);
            comMonth.SelectedIndexChanged += new EventHandler(comMonth_SelectedIndexChanged);

            this.btnClear_Click(this.btnClear, System.EventArgs.Empty);

            // Per-trader default commodity. The handlers are attached by now, so a changed
            // selection refilters the months and rebuilds symbol.
            switch (Global.Trader.Key)
            {
                case "A100000001":
                    comComno.SelectedValue = "ES";
                    break;
                case "A100000002":
                    comComno.SelectedValue = "FITX";
                    break;
                case "A200000003":
                    comComno.SelectedValue = "FITE";
                    break;
                case "A100000004":
                case "A200000005":
                    comComno.SelectedValue = "FITF";
                    break;
                case "A100000006":
                    comComno.SelectedValue = "FIMTX";
                    break;
            }

            txtPrice.Focus();
            // The designer checks radBuy before attaching its handler, so the buy background
            // colour is applied here.
            this.radBuySell_CheckedChanged(this.radBuy, System.EventArgs.Empty);
        }

        /// <summary>
        /// Runs the account handler once the form is visible, because its event was attached only
        /// after binding. This sets DaytradeFlag and the open/close choices for the first account.
        /// </summary>
        private void BRIVATIX7206_Shown(object sender, System.EventArgs e)
        {
            this.comActno_SelectedIndexChanged(comActno, System.EventArgs.Empty);
        }

        /// <summary>
        /// Builds local commodity and month tables. Domestic rows for the five index codes come
        /// first, then foreign rows for ES and STW, each imported into a clone of the domestic
        /// table's schema.
        /// </summary>
        void ForeignCommodity()
        {
            DtCom = Global.DtCommodityDistinct.Clone();
            DataRow[] Rows= Global.DtCommodityDistinct.Select("Com in ('FITX','FITE','FITF','FITM','FIMTX')", "SortIndex", DataViewRowState.CurrentRows);
            DataRow[] ForeignRows = Global.DtForeignCommodityDistinct.Select("Com in ('ES','STW')");
            for (int i = 0; i < Rows.Length; i++)
            {
                DtCom.ImportRow(Rows[i]);
            }
            for (int i = 0; i < ForeignRows.Length; i++)
            {
                DtCom.ImportRow(ForeignRows[i]);
            }
            DvCom = DtCom.DefaultView;

            DtMonth = Global.DtMonthDistinct.Clone();
            Rows= Global.DtMonthDistinct.Select("Com in ('FITX','FITE','FITF','FITM','FIMTX')", "Month", DataViewRowState.CurrentRows);
            ForeignRows = Global.DtForeignMonthDistinct.Select("Symbol3 in ('ES','STW')", "Month", DataViewRowState.CurrentRows);
            for (int i = 0; i < Rows.Length; i++)
            {
                DtMonth.ImportRow(Rows[i]);
            }
            // A foreign month row whose import throws is skipped, and the rows after it are still
            // imported.
            for (int i = 0; i < ForeignRows.Length; i++)
            {
                try
                {
                    DtMonth.ImportRow(ForeignRows[i]);
                }
                catch(Exception ee)
                {
                    string st = ee.Message;
                }
            }
            DvMonth = DtMonth.DefaultView;
        }

        private void comActno_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // When Global.DsGroupKey has no rows, the selected account text is pushed into every
            // ucGroupAccount in the other windows owned by Global.frmMain.
            if (Global.DsGroupKey.Tables[0].Rows.Count <= 0)
            {
                foreach (Form f in Global.frmMain.OwnedForms)
                {                    
                    if (f != this)
                    {                        
                        foreach (Control ctl in f.Controls)
                        {
                            FinducGroupAccount(ctl);
                        }
                    }
                }
            }

            // Account rows are looked up by the pair account and sales_id. If no row matches,
            // DaytradeFlag keeps its previous value.
            DataRow r = Global.DsAccount.Tables[0].Rows.Find(new object[] { comActno.SelectedValue.ToString(), ((DataRowView)comActno.Items[comActno.SelectedIndex])["sales_id"].ToString() });
            if (r != null)
            {
                this.DaytradeFlag = r["daytrade_flag"].ToString().ToUpper() == "Y";
            }

            // Reruns because the allowed open/close values depend on DaytradeFlag.
            this.CheckOpenClose();
        }

        /// <summary>
        /// Depth-first walk of a control tree that matches on the type name ucGroupAccount and does
        /// not descend below a match. The commit handler is called directly because setting Text in
        /// code raises no SelectionChangeCommitted.
        /// </summary>
        private void FinducGroupAccount(Control ctl)
        {
            if (ctl.GetType().Name == "ucGroupAccount")
            {
                ((ucGroupAccount)ctl).combo_Actno.Text = comActno.Text;
                ((ucGroupAccount)ctl).combo_Actno_SelectionChangeCommitted(((ucGroupAccount)ctl).combo_Actno, new EventArgs());

            }
            else
            {
                if (ctl.Controls.Count > 0)
                {
                    foreach (Control subctl in ctl.Controls)
                    {
                        this.FinducGroupAccount(subctl);
                    }
                }
            }
        }

        private void comComno_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Reads the commodity row's CP value. Zero and 'F' disable the strike and call/put
            // choices; any other value enables them and defaults comCP to its first item, "C".
            char CP = lib.ConvertSafe<char>(((DataRowView)comComno.SelectedItem)["CP"]);
            if (CP == 0 || CP == 'F')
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
                {
                    comCP.SelectedIndex = 0;
                }
            }

            // Remembers the current month so it can be kept after the month list is refiltered
            // below.
            string MonthSave = (comMonth.SelectedValue == null) ? "" : comMonth.SelectedValue.ToString(); ;
            // A zero CP clears and disables the market-price box. Any other CP, 'F' included,
            // re-enables it and comOpenClose.
            if (CP == 0)
            {
                chkMarket.Checked = false;
                chkMarket.Enabled = false;
            }
            else
            {
                comOpenClose.Enabled = true;
                chkMarket.Enabled = true;
            }

            // Filters on Symbol3 first and falls back to Com when that leaves comMonth empty. For
            // example, if 'FITX' matches no Symbol3 row, the list shows the rows with Com =
            // 'FITX'.
            DvMonth.RowFilter = "Symbol3 = '" + comComno.SelectedValue.ToString() + "'";
            if (comMonth.Items.Count == 0)
            {  //台股的 Filter
                DvMonth.RowFilter = "Com = '" + comComno.SelectedValue.ToString() + "'";
            }
            if (comMonth.Items.Count > 0)
            {
                // Unlike the other combos, the height is not capped, so every month shows at once.
                comMonth.MaxDropDownItems = comMonth.Items.Count;

                // The previous month is kept when it is still in the new list; otherwise the first
                // month is taken. The handler is called directly because the index may not change
                // and then no event fires.
                // Under Mono the refiltered list keeps no selection (SelectedValue null).
                if (comMonth.SelectedIndex < 0) comMonth.SelectedIndex = 0;
                if (comMonth.SelectedValue.ToString() != MonthSave)
                    comMonth.SelectedIndex = 0;
                this.comMonth_SelectedIndexChanged(comMonth, System.EventArgs.Empty);
            }
            // Each commodity change resets the price, the market flag, the time in force and the
            // open/close value.
            this.btnClear_Click(this.btnClear, System.EventArgs.Empty);
        }

        private void comMonth_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comComno.SelectedItem == null) return;
            if (comMonth.SelectedValue == null) return;

			// Strikes are limited to the selected commodity and month. Both values are quoted
			// straight into the filter text.
			DvStrikePrice.RowFilter = "Com = '" + comComno.SelectedValue.ToString() + "' AND Month = '" + comMonth.SelectedValue.ToString() + "'";
            if (comStrikePrice.Items.Count > 0)
            {
                comStrikePrice.MaxDropDownItems = Math.Min(comStrikePrice.Items.Count, 20);

                double Last=0;
                double Ref=0;
                // When Formula.getFTPrice reports a last price, the highest strike not above it is
                // chosen. With strikes 17000, 17100 and 17200 and Last 17150, the first strike
                // above is 17200 at index 2, so index 1 (17100) is selected. If the first strike
                // is already above Last, index 0 is taken; if none is above, the selection stays.
                if (Formula.getFTPrice(comComno.SelectedValue.ToString(), ref Last, ref Ref))
                {
                    for (int i = 0; i < comStrikePrice.Items.Count; i++)
                    {
                        if (Convert.ToDouble(((DataRowView)comStrikePrice.Items[i]).Row["StrikePrice"]) > Last)
                        {
                            comStrikePrice.SelectedIndex = (i > 0) ? i - 1 : i;
                            break;
                        }
                    }
                }

            }


            // The open/close choices depend on the month index, so they are recomputed here. The
            // price is then cleared for the new contract.
            this.CheckOpenClose();
            txtPrice.Text = "";
            if (lib.ConvertSafe<char>(((DataRowView)comComno.SelectedItem).Row["CP"]) == 'F')
            {
                isForeign = false;
            }
            else
            {
                isForeign = true;
            }

            //取得symbol
            if (isForeign)
            {
                // Any CP other than 'F', zero included, takes the contract code stored in the
                // month row's Com column. 'F' builds it with lib.MonthEncode from the commodity
                // and month, with strike "0" and 'F'.
                symbol = (string)((DataRowView)comMonth.SelectedItem).Row["Com"];
            }
            else
            {
                symbol = lib.MonthEncode(
                            comComno.SelectedValue.ToString(),
                            comMonth.SelectedValue.ToString(),
                            "0",
                            'F'
                            );
            }
            lib.SetB5BySymbol(symbol);

            //是否已開損益表，或正在觀測報價中
            bool hadOwned = false;
            // hadOwned ends true only when at least one BRIVATIX74041 window exists and none
            // already shows this symbol. A window already on the symbol is simply brought to the
            // front.
            foreach (Form f in Global.frmMain.OwnedForms)
            {
                if (f.GetType().Name == "BRIVATIX74041")
                {
                    hadOwned = true;
                    if (((BRIVATIX74041)f).thisSymbol == symbol)
                    {
                        f.BringToFront();
                        hadOwned = false;
                        break;
                    }
                }
            }

            //有開損益表，但尚未觀測報價中
            if (hadOwned == true)
            {
                // This pass prefers a window whose symbol decodes to the same commodity code and
                // CP. That window is retargeted through SetSymbol, using the market connection and
                // commodity type that lib.FillPacketBySymbol puts in the packet.
                string sComCode = "", sMonthCode = "";
                char CP = ' '; double Strike = 0.0;
                lib.MonthDecode(symbol, ref sComCode, ref sMonthCode, ref Strike, ref CP);
                string saveComCode = sComCode;    //依此比較
                char saveOption = CP;         //依此比較
                //複製一組  for 迴圈內會被蓋掉
                //首先檢查是否未觀測任意option
                foreach (Form f in Global.frmMain.OwnedForms)
                {
                    if (f.GetType().Name == "BRIVATIX74041")
                    {
                        lib.MonthDecode(((BRIVATIX74041)f).thisSymbol, ref sComCode, ref sMonthCode, ref Strike, ref CP);
                        if (sComCode == saveComCode && CP == saveOption)
                        {
                            TMessagePacket Packet = new TMessagePacket();
                            Packet.Status = "FiveQuote";
                            Packet.FormID = "74041";

                            //改變取輸入param模式
                            Packet.Symbol = symbol;
                            lib.FillPacketBySymbol(Packet);

                            ((BRIVATIX74041)f).SetSymbol(Packet.Symbol,
                                                Packet.MarketConnId,
                                                Packet.CommodityType);
                            ((BRIVATIX74041)f).BringToFront();
                            hadOwned = false;
                            break;
                        }
                    }
                }

                // With no such match, the first BRIVATIX74041 window found is retargeted instead,
                // and the return stops after it.
                if (hadOwned == true)
                {
                    //將第一張損益表置前
                    foreach (Form f in Global.frmMain.OwnedForms)
                    {
                        if (f.GetType().Name == "BRIVATIX74041")
                        {
                            TMessagePacket Packet = new TMessagePacket();
                            Packet.Status = "FiveQuote";
                            Packet.FormID = "74041";

                            //改變取輸入param模式
                            Packet.Symbol = symbol;
                            lib.FillPacketBySymbol(Packet);

                            ((BRIVATIX74041)f).SetSymbol(Packet.Symbol,
                                                Packet.MarketConnId,
                                                Packet.CommodityType);
                            ((BRIVATIX74041)f).BringToFront();
                            return;
                        }
                    }
                }
            }
        }
		

        /// <summary>
        /// Narrows DvOpenClose to the open/close values allowed for the current commodity, month
        /// position and account.
        /// </summary>
        private void CheckOpenClose()
        {
            if (this.DvOpenClose == null) return;
            // For these domestic index codes, the first two listed months (index 0 or 1) get the
            // full OpenClose list with "3" selected. The return skips the day-trade rules below;
            // later months fall through to them.
            if (comComno.SelectedValue.ToString() == "FITX" || comComno.SelectedValue.ToString() == "FITE" || comComno.SelectedValue.ToString() == "FITF" || comComno.SelectedValue.ToString() == "FITM" || comComno.SelectedValue.ToString() == "FIMTX" || comComno.SelectedValue.ToString() == "FIMTX1" || comComno.SelectedValue.ToString() == "FIMTX2" || comComno.SelectedValue.ToString() == "FIMTX4" || comComno.SelectedValue.ToString() == "FIMTX5")
            {
                if (comMonth.SelectedIndex < 2)
                {
                    DvOpenClose.RowFilter = "[Type]='OpenClose'";
                    comOpenClose.SelectedValue = "3";
                    return;
                }
            }

            // With day trading allowed and a commodity other than STW, only "2" and "3" are
            // listed, and since the view sorts by Value, index 0 selects "2". In every other case
            // only "3" remains.
            if (this.DaytradeFlag && comComno.SelectedValue.ToString() != "STW")
            {
                DvOpenClose.RowFilter = "[Type]='OpenClose' AND Value in  ('2','3') ";
                comOpenClose.SelectedIndex = 0;
            }
            else
            {
                DvOpenClose.RowFilter = "[Type]='OpenClose' AND Value='3'";
                comOpenClose.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The colour follows which radio raised the event, not its Checked state: red-ish for
        /// radBuy, blue-ish for radSell. Focus then returns to the price box.
        /// </summary>
        private void radBuySell_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((RadioButton)sender == radBuy)
            {
                tableLayoutPanel1.BackColor = Color.FromArgb(255, 120, 120); 
            }
            else if ((RadioButton)sender == radSell)
            {
                tableLayoutPanel1.BackColor = Color.FromArgb(120, 150, 255); 
            }
            txtPrice.Focus();
        }

        /// <summary>
        /// Checking the box disables the price, writes "市價" and switches to IOC. Unchecking clears
        /// the price and restores ROD. btnGO_Click does not parse txtPrice while the box is
        /// checked.
        /// </summary>
        private void chkMarket_CheckedChanged(object sender, System.EventArgs e)
        {
            if(chkMarket.Checked)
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
        /// A quantity of "1" is kept and any other is cleared, so "5" becomes "" and the next order
        /// needs a new quantity. Setting SelectedValue to "3" only selects it when "3" passes the
        /// current DvOpenClose filter.
        /// </summary>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            comROD.Text = "ROD";
            comOpenClose.SelectedValue = "3";
            chkMarket.Checked = false;
            txtPrice.Enabled = true;
            txtPrice.Text = "";
            if(txtQty.Text!="1")
                txtQty.Text = "";
            txtPrice.Focus();
        }

        #endregion

        #region 下單
        /// <summary>
        /// Parses price and quantity, builds an Order.YOrder from the row, optionally confirms,
        /// records it and sends it only if both inputs were valid.
        /// </summary>
        private void btnGO_Click(object sender, System.EventArgs e)
        {
            string Error = null;
            // 19999 marks "no valid quantity". The send check at the end compares against it, so
            // the value stays until the parse yields a positive number.
            short Qty =19999;
            decimal Price = 0;
            try
            {
                // A zero or negative price is treated like unparsable text. A market order uses
                // price 0.
                if (!chkMarket.Checked)
                {
                    Price = System.Convert.ToDecimal(txtPrice.Text);
                    if (Price <= 0)
                        throw new FormatException();
                }
                else
                    Price = 0;
            }
            catch (FormatException)
            {
                // With PromptOrderFail on, a message appears and nothing is recorded. With it off,
                // the error text is kept and the order is still recorded below with that status,
                // but it is not sent.
                if (Global.PersonalSetting.PromptOrderFail)
                {
                    MessageBox.Show("請輸入委託價格!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    txtPrice.Focus();
                    return;
                }
                else
                    Error = "委託價格錯誤";
            }
            
            DataRow drCommo = ((DataRowView)comComno.SelectedItem).Row;            
            char CP = lib.ConvertSafe<char>(drCommo["CP"]);            

            try
            {
                Qty = System.Convert.ToInt16(txtQty.Text);
                if (Qty <= 0)
                {
                    Qty = 19999;
                    throw new FormatException();
                }
                // The limit is 200 lots for CP 'C' and 100 otherwise. Above it, a dialog
                // defaulting to No asks for confirmation, and any answer but Yes stops the order.
                int iMaxQty = (CP == 'C') ? 200 : 100;
                if (Qty > iMaxQty && MessageBox.Show(this,"委託口數大於 "+iMaxQty.ToString()+" 口\n是否確定下單","委託口數",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)!=DialogResult.Yes)
                {
                    txtQty.Focus();
                    txtQty.SelectAll();
                    return;
                }
            }
            catch (FormatException)
            {
                if (Global.PersonalSetting.PromptOrderFail)
                {
                    MessageBox.Show("請輸入委託口數!!", "委託口數", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    txtQty.Focus();
                    txtQty.SelectAll();
                    return;
                }
                else
                    Error = "委託口數錯誤";
            }
            
            Order.YOrder order = new Order.YOrder();

            order.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;

            //帶值
            order.Account = comActno.SelectedValue.ToString();
            // The sales_id comes from the selected account row, the same pair that
            // comActno_SelectedIndexChanged uses for its lookup.
            order.SalesID = ((DataRowView)comActno.Items[comActno.SelectedIndex])["sales_id"].ToString();

            if (radBuy.Checked)
            {
                order.Side = Order.YOrder.SideEnum.買;
            }
            else if (radSell.Checked)
            {
                order.Side = Order.YOrder.SideEnum.賣;
            }

            if (chkMarket.Checked)
            {
                order.Limit = Order.YOrder.LimitEnum.市價;
                order.Price = "0";
            }
            else
            {
                order.Limit = Order.YOrder.LimitEnum.限價;
                // Drops trailing zeros and keeps up to five decimals: 17150.50m gives "17150.5"
                // and 100m gives "100".
                order.Price = Price.ToString("###0.#####");
            }

            order.OrdQty = (ushort)Qty;

            // Maps the open/close value to an order kind; any unlisted value is treated like "3".
            switch (comOpenClose.SelectedValue.ToString())
            {
                case "0":
                    order.OrderKind = Order.YOrder.OrderKindEnum.新倉;
                    break;
                case "1":
                    order.OrderKind = Order.YOrder.OrderKindEnum.平倉;
                    break;
                case "2":
                    order.OrderKind = Order.YOrder.OrderKindEnum.當沖;
                    break;
                case "3":
                    order.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                    break;
                default:
                    order.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                    break;
            }

            switch (comROD.Text)
            {
                case "ROD":
                    order.TmInForce = Order.YOrder.TmInForceEnum.ROD;
                    break;
                case "IOC":
                    order.TmInForce = Order.YOrder.TmInForceEnum.IOC;
                    break;
                case "FOK":
                    order.TmInForce = Order.YOrder.TmInForceEnum.FOK;
                    break;
                default:
                    //一般均以ROD為主
                    order.TmInForce = Order.YOrder.TmInForceEnum.ROD;
                    break;
            }

            // CP zero means a futures order using the month row's Com as symbol, and 'F' means a
            // futures order with an encoded symbol. Any other CP builds a single option from the
            // strike and comCP text.
            switch (CP)
            {
                case '\0':
                    order.TradeKind = Order.YOrder.TradeKindEnum.期貨;
                    order.Symbol = (string)((DataRowView)comMonth.SelectedItem).Row["Com"];
                    break;
                case 'F':
                    order.TradeKind = Order.YOrder.TradeKindEnum.期貨;
                    
                    order.Symbol = lib.MonthEncode(
                            comComno.SelectedValue.ToString(),
                            comMonth.SelectedValue.ToString(),
                            "0",
                            'F'
                            );
                    break;
                default:
                    order.TradeKind = Order.YOrder.TradeKindEnum.單式選擇權;
                    order.StrikePrice = comStrikePrice.SelectedValue.ToString();
                    order.CP = Convert.ToChar(comCP.Text);
                    order.Symbol = lib.MonthEncode( comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString(), order.StrikePrice, order.CP);
                    break;
            }

            // lib.FillPacketBySymbol supplies IsForeign and, for foreign symbols, the Exchange
            // copied onto the order.
            TMessagePacket OrderTempPacket = new TMessagePacket();
            OrderTempPacket.Symbol = order.Symbol;
            lib.FillPacketBySymbol(OrderTempPacket); //取得Market、Exchange        
            order.IsForeign = OrderTempPacket.IsForeign;
            if (order.IsForeign)
                order.Exchange = OrderTempPacket.Exchange; //用於海期下單 Code2。

            order.Commodity = comComno.SelectedValue.ToString();  //商品
            order.MaturityYearMonth = comMonth.SelectedValue.ToString(); //月份

            // The confirmation lists the symbol, the price or "市價", the lots and, unless the kind
            // is automatic, the order kind. The side is passed as "B" or "S".
            if (Global.PersonalSetting.ConfirmOrder)
            {
                ChangeConfirm ChgDialog = new ChangeConfirm("新",
                                            lib.chg_option(order.Symbol) + "\n" 
                                            + (order.Limit == Order.YOrder.LimitEnum.限價 ? order.Price : "市價") + "\n" 
                                            + order.OrdQty + " 口" 
                                            +(order.OrderKind == Order.YOrder.OrderKindEnum.自動新平倉? "\n":"\n"+ order.OrderKind.ToString())
                                            ,(order.Side==Order.YOrder.SideEnum.買 ? "B":(order.Side==Order.YOrder.SideEnum.賣 ? "S":"")),this);
                if (ChgDialog.ShowDialog(this) != DialogResult.OK)
                    return;
            }

            // The network id is assigned and the record created before the send decision, so
            // invalid input still leaves a recorded row carrying the error text. WriteNetworkId
            // runs in both cases.
            order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
            DataRow dr = BRIVATIXOrderLib.OrderNewRecord(ref order);
			
            if (Error == null && Qty != 19999)
            {
                order.SendOrder();  //向Server傳送下單
            }
            else
            {
                dr["status"] = Error;
            }

            BRIVATIXOrderLib.WriteNetworkId();
            order = null;
        }
        #endregion

        #region 實作 TBrivatixForm 的抽象方法
        /// <summary>
        /// Only "Order" and "Market" packets fill the row. The commodity, month, strike, call/put,
        /// side, open/close, price and count are taken from the packet.
        /// </summary>
        public override void OnRecvMessage(BRIVATIX.TMessagePacket Packet)
        {
            if (Packet.Status.Trim() == "Order" || Packet.Status.Trim() == "Market")
            {
                string Commodity = "", Month = "";
                char CP = ' ';
                double StrikePrice = 0;

                // For symbols up to nine characters, padding to nine with '_' makes Substring(5,4)
                // the last four characters. For example, "ES2412" becomes "___ES2412", giving
                // Month "2412", Commodity "ES" and finally Month "202412".
                if (Packet.IsForeign)
                {   
                    //FITXG6表示為國外 需將G6轉為年
                    Month = Packet.Symbol.PadLeft(9, '_').Substring(5, 4);
                    Commodity = Packet.Symbol.Replace(Month, "");
                    Month = "20" + Month;
                }
                else
                    lib.MonthDecode(Packet.Symbol.ToString().Trim(), ref Commodity, ref Month, ref StrikePrice, ref CP);

                // Only "B" and "S" change the side; any other Type leaves it as it is.
                switch (Packet.Type)
                {//Player命令頁傳來的Type來自於TickRow B,S、AB、BA
                    case "B":
                        radBuy.Checked = true;
                        break;
                    case "S":
                        radSell.Checked = true;
                        break;
                }

                // The commodity must be selected first: its attached handler refilters comMonth
                // before the month search below runs.
                for (int i = 0; i < comComno.Items.Count; i++)
                    if (Commodity == ((DataRowView)comComno.Items[i]).Row["Com"].ToString())
                    {
                        comComno.SelectedIndex = i;
                        break;
                    }

                for (int i = 0; i < comMonth.Items.Count; i++)
                    if (Month == ((DataRowView)comMonth.Items[i]).Row["Month"].ToString())
                    {
                        comMonth.SelectedIndex = i;
                        break;
                    }

                // The strike and call/put are matched only when the current commodity enabled
                // those combos.
                if (comStrikePrice.Enabled == true)
                    for (int i = 0; i < comStrikePrice.Items.Count; i++)
                        if (Convert.ToDecimal(StrikePrice) == (decimal)((DataRowView)comStrikePrice.Items[i]).Row["StrikePrice"])
                        {
                            comStrikePrice.SelectedIndex = i;
                            break;
                        }

                if (comCP.Enabled == true)
                {
                    if (CP == 'C')
                        comCP.SelectedIndex = 0;
                    else if (CP == 'P')
                        comCP.SelectedIndex = 1;
                }

                // "Market" packets choose "1:平倉" and "Order" packets "3:自動". On a DropDownList,
                // setting Text selects only an item whose display text matches within the current
                // filter.
                if (Packet.Status.Trim() == "Market")
                {
                    comOpenClose.Text = "1:平倉";
                }
                else
                {
                    comOpenClose.Text = "3:自動";
                }

                txtPrice.Text = Packet.Price.Trim();

                // An empty or blank count leaves the current quantity unchanged.
                if (Packet.Count.Trim() != "")
                    txtQty.Text = Packet.Count.Trim();
                // Unless Global.Trader.isYunlin is set, the mouse is moved onto btnGO, 15 px left
                // of its right edge and 10 px below its top.
                if (!Global.Trader.isYunlin)
                {
                    Rectangle rect = btnGO.RectangleToScreen(btnGO.ClientRectangle);
                    System.Windows.Forms.Cursor.Position = new Point(rect.Right - 15, rect.Top + 10);
                }
            } //if_P
            // The base handler runs for every packet; focus then goes to the quantity box.
            base.OnRecvMessage(Packet);
            txtQty.Focus();
        }
        #endregion

        #region 委託口數右鍵選單
        /// <summary>
        /// A right click opens a Qty dialog bound to txtQty.
        /// </summary>
        private void txtQty_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Qty Q = new Qty(this.txtQty);
                Q.ShowDialog();
            }
        }
        #endregion

        /// <summary>
        /// Shared by txtPrice and txtQty: on entry the caret goes to the end of the text with
        /// nothing selected.
        /// </summary>
        private void txtPrice_Enter(object sender, System.EventArgs e)
        {
            ((TextBox)sender).DeselectAll();
            ((TextBox)sender).SelectionStart = ((TextBox)sender).Text.Length;
        }

        /// <summary>
        /// After any committed combo choice, typing continues in the price box.
        /// </summary>
        private void ComboBox_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            txtPrice.Focus();
        }

        /// <summary>
        /// Each activation restores focus to the price box with the caret at the end of its text.
        /// </summary>
        private void BRIVATIX7206_Activated(object sender, System.EventArgs e)
        {
            txtPrice.Focus();
            txtPrice.DeselectAll();
            txtPrice.SelectionStart = txtPrice.Text.Length;
        }

        #region 實作 IHotKey 介面
        /// <summary>
        /// The incoming price is formatted by lib.GetQuotePrice for the current symbol, and the
        /// caret is placed after it.
        /// </summary>
        public string Price
        {
            set
            {
                txtPrice.Text = lib.GetQuotePrice(value, symbol);
                txtPrice.SelectionStart = txtPrice.Text.Length;
            }
        }
        public string Quantity
        {
            get { return txtQty.Text.Trim(); }
            set { txtQty.Text = value; }
        }

        /// <summary>
        /// "買" selects buy and any other value selects sell; both then focus the price box.
        /// </summary>
        public string BuySell
        {
            set { if (value == "買") radBuy.Checked = true;
            else radSell.Checked = true;
            txtPrice.Focus();
            }
        }

        /// <summary>
        /// Sends through the same path as the button. btnGO_Click uses neither its sender nor its
        /// args, so nulls are accepted.
        /// </summary>
        public void Bid()
        {
            btnGO_Click(null, null);
        }

        /// <summary>
        /// Forwards to the four-argument overload with the current isForeign and symbol.
        /// </summary>
        private void txtPrice_KeyDown(object sender, KeyEventArgs e)
        {
            this.txtPrice_KeyDown(isForeign, symbol, (TextBox)sender, e);
        }
        #endregion

        /// <summary>
        /// The getter returns the symbol built on the last month change. The setter lets
        /// lib.SymbolHotKey choose the commodity and month in the combos.
        /// </summary>
        public string Symbol
        {
            get { return symbol; }
            set { lib.SymbolHotKey(value, comComno, comMonth, null, null); }
        }

        public string Condition { set { throw new Exception("The method or operation is not implemented."); } }

        #region get_Account
        /// <summary>
        /// Throws if no account is selected.
        /// </summary>
        public string Account { get { return comActno.SelectedValue.ToString(); } }
        #endregion

        #region get_SalesID
        /// <summary>
        /// Reads sales_id from the selected account row, matching what btnGO_Click puts on the
        /// order.
        /// </summary>
        public string SalesID { get { return ((DataRowView)comActno.Items[comActno.SelectedIndex])["sales_id"].ToString(); } }
        #endregion
    }
}
