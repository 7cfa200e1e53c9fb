/*
 * Quick order entry form. The user picks an account, commodity, expiry month, strike and call/put
 * from linked combo boxes, enters a price and quantity, and the form builds and sends a YOrder.
 * Load binds DataViews over global tables, then runs the commodity handler by hand. That handler
 * refilters the months and calls the month handler, which refilters strikes, picks the strike just
 * below the futures price and narrows the open/close choices. Because the handlers call each other
 * directly and reset fields along the way, the order of selection matters. OnRecvMessage and the
 * public properties let other code fill the form, and Bid submits it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Lib;
using BRIVATIX.Order;
using BRIVATIX.UserControls.CustomControls;

namespace BRIVATIX
{
    /// <summary>
    /// Fixed tool window implementing IHotKey. Price, Quantity, BuySell, Symbol, Account, SalesID
    /// and Bid let outside code drive it like a user would.
    /// </summary>
    public class BRIVATIX7201 : BRIVATIX.TBrivatixForm, BRIVATIX.IHotKey
    {
        /// <summary>
        /// 商品資料來源
        /// </summary>
        private System.Data.DataView DvCom;
        /// <summary>
        /// 到期月份資料來源
        /// </summary>
        private System.Data.DataView DvMonth;
        /// <summary>
        /// 履約價格資料來源
        /// </summary>
        private System.Data.DataView DvStrikePrice;
        /// <summary>
        /// 新倉平倉資料來源
        /// </summary>
        private System.Data.DataView DvOpenClose;
        
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private Panel panel_photo;
        private Panel panel_ph;
        private TextBox txtQty;
        private CheckBox chkMarket;
        private ComboBox comComno;
        private ComboBox comMonth;
        private ComboBox comStrikePrice;
        private ComboBox comCP;
        private Button btnClear;
        private Button btnGO;
        private Label label4;
        private PictureBox pictureBox5;
        private ComboBox comActno;
        private GroupBox groupBox_BS;
        private RadioButton radSell;
        private RadioButton radBuy;
        private ComboBox comOpenClose;
        private IntegerTextBox txtPrice;
        private ComboBox comROD;

        /// <summary>
        /// 是否為自動下單
        /// </summary>
        public bool autoOrder = false;
        private System.Windows.Forms.Button btnCopy;
        /// <summary>
        /// 是否顯示[客製化商品]
        /// </summary>
        public bool isShowFlex = false;
        private System.ComponentModel.Container components;

        /// <summary>
        /// isShowFlex is read here but only takes effect when Load builds DvCom.
        /// </summary>
        public BRIVATIX7201()
        {
            Is顯示右上小框 = false;

            InitializeComponent();

            this.QuickCommand = "7201";
            // The empty menu replaces the default one, so a right click in the quantity box only
            // opens the Qty picker through txtQty_MouseUp.
            this.txtQty.ContextMenu = new ContextMenu(); //禁止右鍵功能
            isShowFlex = BRIVATIX.Global.is啟用客製化商品;
        }

        /// <summary>
        /// 所有使用到的資源，進行系統資源的回收動作
        /// </summary>
        /// <param name="disposing">若為 true 表示要進行回收動作，反之若為 false 則表示不需要執行任何動作</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化Form的元件
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7201));
            this.panel_photo = new System.Windows.Forms.Panel();
            this.btnCopy = new System.Windows.Forms.Button();
            this.comOpenClose = new System.Windows.Forms.ComboBox();
            this.groupBox_BS = new System.Windows.Forms.GroupBox();
            this.radSell = new System.Windows.Forms.RadioButton();
            this.radBuy = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.comActno = new System.Windows.Forms.ComboBox();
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
            this.btnClear = new System.Windows.Forms.Button();
            this.btnGO = new System.Windows.Forms.Button();
            this.panel_ph = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.panel_photo.SuspendLayout();
            this.groupBox_BS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_photo
            // 
            this.panel_photo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.panel_photo.Controls.Add(this.btnCopy);
            this.panel_photo.Controls.Add(this.comOpenClose);
            this.panel_photo.Controls.Add(this.groupBox_BS);
            this.panel_photo.Controls.Add(this.label4);
            this.panel_photo.Controls.Add(this.pictureBox5);
            this.panel_photo.Controls.Add(this.comActno);
            this.panel_photo.Controls.Add(this.groupBox4);
            this.panel_photo.Controls.Add(this.groupBox3);
            this.panel_photo.Controls.Add(this.groupBox2);
            this.panel_photo.Controls.Add(this.btnClear);
            this.panel_photo.Controls.Add(this.btnGO);
            this.panel_photo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_photo.Location = new System.Drawing.Point(0, 0);
            this.panel_photo.Name = "panel_photo";
            this.panel_photo.Size = new System.Drawing.Size(403, 107);
            this.panel_photo.TabIndex = 3;
            // 
            // btnCopy
            // 
            this.btnCopy.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_copy_holo_light;
            this.btnCopy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCopy.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnCopy.Location = new System.Drawing.Point(363, 4);
            this.btnCopy.Margin = new System.Windows.Forms.Padding(0);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(35, 28);
            this.btnCopy.TabIndex = 77;
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // comOpenClose
            // 
            this.comOpenClose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comOpenClose.FormattingEnabled = true;
            this.comOpenClose.Location = new System.Drawing.Point(306, 35);
            this.comOpenClose.Name = "comOpenClose";
            this.comOpenClose.Size = new System.Drawing.Size(54, 20);
            this.comOpenClose.TabIndex = 15;
            // 
            // groupBox_BS
            // 
            this.groupBox_BS.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_BS.Controls.Add(this.radSell);
            this.groupBox_BS.Controls.Add(this.radBuy);
            this.groupBox_BS.Location = new System.Drawing.Point(0, 0);
            this.groupBox_BS.Name = "groupBox_BS";
            this.groupBox_BS.Size = new System.Drawing.Size(79, 32);
            this.groupBox_BS.TabIndex = 0;
            this.groupBox_BS.TabStop = false;
            // 
            // radSell
            // 
            this.radSell.BackColor = System.Drawing.Color.Transparent;
            this.radSell.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radSell.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radSell.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radSell.Location = new System.Drawing.Point(41, 8);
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
            this.radBuy.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radBuy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radBuy.Location = new System.Drawing.Point(6, 8);
            this.radBuy.Name = "radBuy";
            this.radBuy.Size = new System.Drawing.Size(29, 24);
            this.radBuy.TabIndex = 1;
            this.radBuy.TabStop = true;
            this.radBuy.Text = "B";
            this.radBuy.UseVisualStyleBackColor = false;
            this.radBuy.CheckedChanged += new System.EventHandler(this.radBuySell_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.DimGray;
            this.label4.Font = new System.Drawing.Font("細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label4.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label4.Location = new System.Drawing.Point(91, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 13);
            this.label4.TabIndex = 41;
            this.label4.Text = "帳 號";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox5.BackgroundImage")));
            this.pictureBox5.Location = new System.Drawing.Point(79, 8);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(62, 22);
            this.pictureBox5.TabIndex = 40;
            this.pictureBox5.TabStop = false;
            // 
            // comActno
            // 
            this.comActno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comActno.Location = new System.Drawing.Point(149, 9);
            this.comActno.Name = "comActno";
            this.comActno.Size = new System.Drawing.Size(211, 20);
            this.comActno.TabIndex = 3;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.comROD);
            this.groupBox4.Controls.Add(this.txtQty);
            this.groupBox4.Location = new System.Drawing.Point(240, 39);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(64, 66);
            this.groupBox4.TabIndex = 12;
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
            this.txtQty.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txtQty_MouseUp);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtPrice);
            this.groupBox3.Controls.Add(this.chkMarket);
            this.groupBox3.Location = new System.Drawing.Point(174, 39);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(68, 66);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "委託價";
            // 
            // txtPrice
            // 
            this.txtPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPrice.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtPrice.Location = new System.Drawing.Point(6, 39);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new System.Drawing.Size(56, 22);
            this.txtPrice.TabIndex = 43;
            this.txtPrice.Enter += new System.EventHandler(this.txtPrice_Enter);
            this.txtPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPrice_KeyDown);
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
            this.groupBox2.Location = new System.Drawing.Point(0, 39);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(176, 66);
            this.groupBox2.TabIndex = 4;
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
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClear.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnClear.Location = new System.Drawing.Point(362, 33);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(36, 24);
            this.btnClear.TabIndex = 16;
            this.btnClear.TabStop = false;
            this.btnClear.Text = "清除";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnGO
            // 
            this.btnGO.BackColor = System.Drawing.SystemColors.Control;
            this.btnGO.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnGO.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnGO.Location = new System.Drawing.Point(306, 62);
            this.btnGO.Name = "btnGO";
            this.btnGO.Size = new System.Drawing.Size(92, 42);
            this.btnGO.TabIndex = 17;
            this.btnGO.Text = "下 單";
            this.btnGO.UseVisualStyleBackColor = false;
            this.btnGO.Click += new System.EventHandler(this.btnGO_Click);
            // 
            // panel_ph
            // 
            this.panel_ph.BackColor = System.Drawing.Color.Gainsboro;
            this.panel_ph.Location = new System.Drawing.Point(-8, 110);
            this.panel_ph.Name = "panel_ph";
            this.panel_ph.Size = new System.Drawing.Size(600, 166);
            this.panel_ph.TabIndex = 6;
            // 
            // BRIVATIX7201
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(403, 107);
            this.Controls.Add(this.panel_photo);
            this.Controls.Add(this.panel_ph);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX7201";
            this.Text = "BRIVATIX[7201]-快速下單";
            this.Activated += new System.EventHandler(this.BRIVATIX7201_Activated);
            this.Load += new System.EventHandler(this.BRIVATIX7201_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.panel_photo.ResumeLayout(false);
            this.panel_photo.PerformLayout();
            this.groupBox_BS.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 為Form的Conctrols循序作繫結,以便使用多個ComboBox可做連動
        /// Form Load連帶執行的function
        /// </summary>
        /// <param name="sender">觸發[sender event]的使用者</param>
        /// <param name="e">當前commnd的System.EventArgs</param>
        private void BRIVATIX7201_Load(object sender, EventArgs e)
        {
            //初始化資料
            this.comActno.DataSource = BRIVATIX.Lib.ucGroupAccount.取得國內帳號();
            // SelectedValue supplies order.Account. The sales_id column of the same bound row is
            // read in btnGO_Click and SalesID.
            this.comActno.ValueMember = "account";
            this.comActno.DisplayMember = "Display";
            // Caps the drop-down at 15 rows, for example 40 accounts scroll 15 at a time. The
            // count comes from Global.DsAccount's first table.
            if (Global.DsAccount.Tables[0].DefaultView.Count > 0)
            {
                this.comActno.MaxDropDownItems =
                    Math.Min(Global.DsAccount.Tables[0].DefaultView.Count, 15);
            }
            // This filter is only a starting state until a month is chosen.
            this.DvStrikePrice = new System.Data.DataView(
                Global.DtStrikePriceDistinct, "StrikePrice = 0", "StrikePrice", System.Data.DataViewRowState.CurrentRows);
            this.comStrikePrice.DataSource = this.DvStrikePrice;
            this.comStrikePrice.ValueMember = "StrikePrice";
            this.comStrikePrice.DisplayMember = "StrikePrice";
            this.DvMonth = new System.Data.DataView(
                Global.DtMonthDistinct, "Month = ''", "Month", System.Data.DataViewRowState.CurrentRows);
            this.comMonth.DataSource = this.DvMonth;
            this.comMonth.ValueMember = "Month";
            this.comMonth.DisplayMember = "Month";
            // Attached after DataSource is set, so binding cannot run the handler while comComno,
            // which it reads, is still unbound.
            this.comMonth.SelectedIndexChanged += new EventHandler(this.comMonth_SelectedIndexChanged);
            
            //20160105判斷是否顯示[客製化商品]
            if (isShowFlex)
            {
                // No filter beyond 1=1: every commodity row is listed.
                this.DvCom = new System.Data.DataView(
                Global.DtCommodityDistinct, "1=1", "SortIndex", System.Data.DataViewRowState.CurrentRows);
            }
            else
            {
                // Leaves out rows whose Display text contains 客製.
                this.DvCom = new System.Data.DataView(
                Global.DtCommodityDistinct, "1=1 and Display not like '%客製%'", "SortIndex", System.Data.DataViewRowState.CurrentRows);
            }
                
            this.comComno.DataSource = this.DvCom;
            this.comComno.ValueMember = "Com";
            this.comComno.DisplayMember = "Display";
            // Attached after binding for the same reason as the month handler. The first run is
            // made by hand below.
            this.comComno.SelectedIndexChanged += new EventHandler(this.comComno_SelectedIndexChanged);
            // These exact texts are what btnGO_Click switches on and what chkMarket and btnClear
            // write back.
            this.comROD.Items.Add("ROD");
            this.comROD.Items.Add("FOK");
            this.comROD.Items.Add("IOC");
            // Index 0 is C and index 1 is P. OnRecvMessage selects by these indexes.
            this.comCP.Items.Add("C");
            this.comCP.Items.Add("P");
            // The Value strings 0 to 3 are mapped to order kinds in btnGO_Click. Value 3 is the
            // default that btnClear and the month handler select.
            this.DvOpenClose = new System.Data.DataView(
                Global.DtComboBox, "[Type]='OpenClose'", "Value", System.Data.DataViewRowState.CurrentRows);
            this.comOpenClose.DataSource = this.DvOpenClose;
            this.comOpenClose.ValueMember = "Value";
            this.comOpenClose.DisplayMember = "Display";
            // With no commodities the cascade never runs, and the month and strike lists keep
            // their starting filters.
            if (this.comComno.Items.Count > 0)
            {
                this.comComno.MaxDropDownItems =
                    Math.Min(this.comComno.Items.Count, 15);
                this.comComno.SelectedIndex = 0;
                // The handler must be called directly: it was attached after SelectedIndex was
                // set, so it missed that change.
                this.comComno_SelectedIndexChanged(this.comComno, null);
            }
            // Runs after the cascade, so the quantity of 1 set by the commodity handler ends up
            // blank when the form opens.
            this.btnClear_Click(this.btnClear, EventArgs.Empty); //按清除鈕
        }

        /// <summary>
        /// 商品ComboBox事件
        /// </summary>
        /// <param name="sender">觸發[sender event]的使用者</param>
        /// <param name="e">當前commnd的System.EventArgs</param>
        private void comComno_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A CP value of 'F' marks a futures commodity (btnGO_Click sends it as 期貨). Any other
            // value enables strike and call/put.
            char CP = (char)((DataRowView)this.comComno.SelectedItem)["CP"];
            if (CP == 'F')
            {
                this.comStrikePrice.Enabled = false;
                this.comCP.Enabled = false;
                // Index -1 leaves the call/put box blank for futures.
                this.comCP.SelectedIndex = -1;
            }
            else
            {
                this.comStrikePrice.Enabled = true;
                this.comCP.Enabled = true;
                // Keeps an earlier C/P choice. Only an empty one falls back to index 0 (C).
                if(this.comCP.SelectedIndex < 0)
                {
                    this.comCP.SelectedIndex = 0;
                }
            }
            // Runs again with null arguments because its buy branch depends on whether comCP is
            // enabled, which just changed.
            this.radBuySell_CheckedChanged(null, null);
            // Only months of the chosen commodity remain. Strikes follow when the month handler is
            // called below.
            this.DvMonth.RowFilter = "Com = '" + comComno.SelectedValue.ToString() + "'";
            if(this.comMonth.Items.Count > 0)
            {
                this.comMonth.MaxDropDownItems =
                    Math.Min(100, this.comMonth.Items.Count);
                // Under Mono the refiltered list keeps no selection (SelectedValue null at 549).
                if (this.comMonth.SelectedIndex < 0) this.comMonth.SelectedIndex = 0;
                // Called directly so strikes and open/close are rebuilt even if the month index
                // stays the same after refiltering.
                this.comMonth_SelectedIndexChanged(this.comMonth, System.EventArgs.Empty);
            }
            // Clears price, quantity, market and time-in-force for the new commodity.
            btnClear_Click(btnClear, System.EventArgs.Empty);
            // Sets the quantity to 1 after the clear above, whatever the commodity kind.
            if ((char)((System.Data.DataRowView)this.comComno.SelectedItem)["CP"] == 'F')
            {
                txtQty.Text = "1";
            }
            else
            {
                txtQty.Text = "1";
            }
        }

        /// <summary>
        /// 到期月份ComboBox事件
        /// </summary>
        /// <param name="sender">觸發[sender event]的使用者</param>
        /// <param name="e">當前commnd的System.EventArgs</param>
        private void comMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Strikes are narrowed to the selected commodity and month together.
            this.DvStrikePrice.RowFilter =
                "Com = '" + this.comComno.SelectedValue.ToString() + "' AND Month = '" + this.comMonth.SelectedValue.ToString() + "'";
            if(this.comStrikePrice.Items.Count > 0)
            {
                this.comStrikePrice.MaxDropDownItems =
                    System.Math.Min(this.comStrikePrice.Items.Count, 20);
                // When getFTPrice succeeds, the strike just below the first strike above FTPrice
                // is selected. Example: strikes 17800, 17900, 18000 and FTPrice 17950. Index 2 is
                // the first above, so index 1 (17900) is chosen. If the very first strike is
                // above, index 0 stays. If none is above, the selection is left as it was.
                double FTPrice = 0; double dTmp = 0;
                if (Formula.getFTPrice(this.comComno.SelectedValue.ToString(), ref FTPrice, ref dTmp) == true)
                {
                    for (int i = 0; i < this.comStrikePrice.Items.Count; i++)
                    {
                        if (Convert.ToDouble(
                                ((System.Data.DataRowView)this.comStrikePrice.Items[i]).Row["StrikePrice"]) > FTPrice)
                        {
                            this.comStrikePrice.SelectedIndex =
                                i > 0 ? i - 1 : i;//SelectedIndex = -1 時顯示空白
                            break;
                        }
                    }
                }
            }
            // For one of the eleven listed commodity codes, and only while the month index is 0 or
            // 1, every open/close row is offered. In all other cases Value '2', which btnGO_Click
            // maps to 當沖, is filtered out.
            string strFilter = null;
            if (this.comComno.SelectedValue.ToString() == "FITX" || this.comComno.SelectedValue.ToString() == "FITE" || this.comComno.SelectedValue.ToString() == "FIZE" || this.comComno.SelectedValue.ToString() == "FITF" || this.comComno.SelectedValue.ToString() == "FIZF" || this.comComno.SelectedValue.ToString() == "FITM" || this.comComno.SelectedValue.ToString() == "FIMTX" || this.comComno.SelectedValue.ToString() == "FIMTX1" || this.comComno.SelectedValue.ToString() == "FIMTX2" || this.comComno.SelectedValue.ToString() == "FIMTX4" || this.comComno.SelectedValue.ToString() == "FIMTX5")
            {
                if (this.comMonth.SelectedIndex < 2)
                {
                    strFilter = "[Type]='OpenClose'";
                }
                else
                {
                    strFilter = "[Type]='OpenClose' AND Value<>'2'";
                }
            }
            else
            {
                strFilter = "[Type]='OpenClose' AND Value<>'2'";
            }
            // The filter is changed and reset to '3' only when its text differs, so a user's
            // choice survives a month change that keeps the same filter.
            if (this.DvOpenClose.RowFilter != strFilter)
            {
                this.DvOpenClose.RowFilter = strFilter;
                this.comOpenClose.SelectedValue = "3";
            }
            // Any price typed for the previous contract is dropped.
            this.txtPrice.Text = "";
            // The test is "not 'C'", so futures ('F') also pass and get SetB5BySymbol with their
            // futures symbol.
            if (lib.ConvertSafe<char>(((System.Data.DataRowView)this.comComno.SelectedItem).Row["CP"]) != 'C')
            {
                lib.SetB5BySymbol(this.GetSymbol());//For Add新選擇權時,因為CP的Index事件抓不到
            }
        }

        /// <summary>
        /// 取得目前選取的商品代號
        /// </summary>
        /// <returns>商品代號，無法組成時為空字串</returns>
        private string GetSymbol()
        {
            // A missing selection, or an empty comCP.Text that makes Convert.ToChar throw, ends in
            // the catch. Callers then get an empty string instead of an exception.
            try
            {
                string com = this.comComno.SelectedValue.ToString();
                string month = this.comMonth.SelectedValue.ToString();
                string strike = "0";
                // Futures keep CP 'F' and strike "0". Options take their side from the comCP text
                // and need a selected strike.
                char CP = (char)((System.Data.DataRowView)this.comComno.SelectedItem).Row["CP"];
                if (CP != 'F')
                {
                    CP = Convert.ToChar(this.comCP.Text);
                    if (this.comStrikePrice.SelectedValue == null)
                    {
                        return "";
                    }
                    strike = this.comStrikePrice.SelectedValue.ToString();
                }
                // A null from MonthEncode is also turned into an empty string.
                string symbol = BRIVATIX.lib.MonthEncode(com,month,strike,CP);
                if (symbol == null)
                {
                    return "";
                }
                return symbol;
            }
            catch
            {
                return "";
            }
        }
        
        /// <summary>
        /// Buy Sell 按鈕事件
        /// </summary>
        /// <param name="sender">觸發[sender event]的使用者</param>
        /// <param name="e">當前commnd的System.EventArgs</param>
        private void radBuySell_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons raise this, and the commodity handler calls it with nulls. Each
            // run reads the current Checked state, not the sender.
            if (this.radBuy.Checked == true)
            {
                // For an option buy, clearing market goes through chkMarket_CheckedChanged, if it
                // was checked, which re-enables the price and selects ROD. For a futures buy only
                // visibility is set.
                if (this.comCP.Enabled == true)
                {
                    this.chkMarket.Checked = false;
                }
                else
                {
                    this.chkMarket.Visible = true;
                }
                // The panel colour comes from ColorSetting's buy and sell colours, so the side is
                // visible at a glance.
                this.panel_photo.BackColor = ColorSetting.Instance.ColorBF;
            }
            else if (this.radSell.Checked == true)
            {
                this.chkMarket.Visible = true;
                this.panel_photo.BackColor = ColorSetting.Instance.ColorSF;
            }
            // Moves focus to the price box after each side change.
            this.txtPrice.Focus();
        }

        /// <summary>
        /// 市價 checkbox事件
        /// </summary>
        /// <param name="sender">觸發[sender event]的使用者</param>
        /// <param name="e">當前commnd的System.EventArgs</param>
        private void chkMarket_CheckedChanged(object sender, EventArgs e)
        {
            // Market disables the price box, shows 市價 in it and selects IOC. Unchecking clears the
            // price and goes back to ROD. btnGO_Click decides market from this box, not from the
            // price text.
            if (this.chkMarket.Checked == true)
            {
                this.txtPrice.Enabled = false;
                this.txtPrice.Text = "市價";
                this.comROD.Text = "IOC";
            }
            else
            {
                this.txtPrice.Enabled = true;
                this.txtPrice.Text = "";
                this.txtPrice.Focus();
                this.comROD.Text = "ROD";
            }
        }

        /// <summary>
        /// 清除 按鈕事件
        /// </summary>
        /// <param name="sender">觸發[sender event]的使用者</param>
        /// <param name="e">當前commnd的System.EventArgs</param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Unchecking chkMarket may fire its handler, which sets price and ROD too. The
            // explicit lines give the same result when no event fires.
            this.comROD.Text = "ROD";
            // Selects open/close Value "3", which btnGO_Click sends as 自動新平倉.
            this.comOpenClose.SelectedValue = "3";
            this.chkMarket.Checked = false;
            this.txtPrice.Enabled = true;
            this.txtPrice.Text = "";
            this.txtQty.Text = "";
            this.txtPrice.Focus();
        }

        /// <summary>
        /// 下單 按鈕事件
        /// </summary>
        /// <param name="sender">觸發[sender event]的使用者</param>
        /// <param name="e">當前commnd的System.EventArgs</param>
        private void btnGO_Click(object sender, EventArgs e)
        {
            //	若是選市價則不需檢查
            try
            {
                if (!this.chkMarket.Checked && 
                    Convert.ToDouble(this.txtPrice.Text) <= 0)
                {
                    throw new System.FormatException();
                }
            }
            catch (System.FormatException)
            {
                MessageBox.Show("請輸入委託價格!!", "委託價格",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.txtPrice.Focus();		//	設定焦點
                this.txtPrice.SelectAll();
                return;
            }
            try
            {
                // Same rule for quantity: "" or "abc" throws FormatException, and "0" is rejected
                // on purpose. Typed input is at most 3 digits because of MaxLength.
                if (Convert.ToInt32(this.txtQty.Text) <= 0)
                {
                    throw new System.FormatException();
                }
            }
            catch (System.FormatException)
            {
                MessageBox.Show("請輸入委託口數!!", "委託口數",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.txtQty.Focus();		//	設定焦點
                this.txtQty.SelectAll();
                return;
            }
            // The threshold is 100 lots for futures and 200 for options. For example, 150 option
            // lots pass without a prompt, while 150 futures lots ask first. No is the default
            // button, and the prompt is skipped when autoOrder is true.
            int maxCount = (char)((System.Data.DataRowView)this.comComno.SelectedItem).Row["CP"] == 'F' ? 100 : 200;
            if ((this.autoOrder == false) && (Convert.ToInt32(this.txtQty.Text) > maxCount))
            {
                if (MessageBox.Show(this,
                    "委託口數大於 " + maxCount.ToString() + " 口\n是否確定下單",
                    "委託口數",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    this.txtQty.Focus();
                    this.txtQty.SelectAll();
                    return;
                }
            }
            // The account is checked only after price and quantity pass.
            if (this.comActno.SelectedValue == null)
            {
                MessageBox.Show("請先選擇帳號!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            BRIVATIX.Order.YOrder order = new Order.YOrder();
            order.UpdtFlag = YOrder.UpdtFlagEnum.新增;
            order.Account = this.comActno.SelectedValue.ToString();
            // The sales ID is read from the bound account row at SelectedIndex.
            order.SalesID = ((System.Data.DataRowView)this.comActno.Items[this.comActno.SelectedIndex])["sales_id"].ToString();
            order.Commodity = this.comComno.SelectedValue.ToString();
            order.MaturityYearMonth = this.comMonth.SelectedValue.ToString();
            // Side is set only if one radio button is checked.
            if (this.radBuy.Checked == true)
            {
                order.Side = YOrder.SideEnum.買;
            }
            else if (this.radSell.Checked == true)
            {
                order.Side = YOrder.SideEnum.賣;
            }
            if (this.chkMarket.Checked == true)
            {
                order.Limit = YOrder.LimitEnum.市價;
                // A market order is sent with price "0" and the limit type 市價.
                order.Price = "0";
            }
            else
            {
                order.Limit = YOrder.LimitEnum.限價;
                order.Price = this.txtPrice.Text;
            }
            // ToUInt16 takes values up to 65535. The box limit only keeps typed input at 999 or
            // less.
            order.OrdQty = (UInt16)Convert.ToUInt16(this.txtQty.Text);

            string sDay;
            // "0", "1" and "2" map to 新倉, 平倉 and 當沖. "3" and any other value map to 自動新平倉.
            switch (this.comOpenClose.SelectedValue.ToString())
            {
                case "0":
                    order.OrderKind =  YOrder.OrderKindEnum.新倉;
                    break;
                case "1":
                    order.OrderKind = YOrder.OrderKindEnum.平倉;
                    break;
                case "2":
                    order.OrderKind = YOrder.OrderKindEnum.當沖;
                    break;
                case "3":
                    order.OrderKind = YOrder.OrderKindEnum.自動新平倉;
                    break;
                default:
                    order.OrderKind = YOrder.OrderKindEnum.自動新平倉;
                    break;
            }

            sDay = this.comROD.Text;
            // Matches on the combo text. Anything else falls back to ROD.
            switch (sDay)
            {
                case "ROD":
                    order.TmInForce = YOrder.TmInForceEnum.ROD;
                    break;
                case "IOC":
                    order.TmInForce = YOrder.TmInForceEnum.IOC;
                    break;
                case "FOK":
                    order.TmInForce = YOrder.TmInForceEnum.FOK;
                    break;
                default:
                    order.TmInForce = YOrder.TmInForceEnum.ROD;
                    break;
            }
            // Futures are encoded with strike "0" and 'F'. Options use the order's own commodity,
            // month, strike and C/P.
            char CP = (char)((System.Data.DataRowView)this.comComno.SelectedItem).Row["CP"];
            if (CP == 'F')
            {
                order.TradeKind = YOrder.TradeKindEnum.期貨;
                order.Symbol = BRIVATIX.lib.MonthEncode(this.comComno.SelectedValue.ToString(),
                    this.comMonth.SelectedValue.ToString(), "0", 'F');
                order.CP = 'F';
            }
            else
            {

                order.TradeKind = YOrder.TradeKindEnum.單式選擇權;
                order.StrikePrice = this.comStrikePrice.SelectedValue.ToString();
                order.CP = Convert.ToChar(this.comCP.Text);
                order.Symbol = BRIVATIX.lib.MonthEncode(
                    order.Commodity, order.MaturityYearMonth, order.StrikePrice, order.CP);
            }
            // With ConfirmOrder on, a ChangeConfirm dialog shows the symbol, price or 市價, lots,
            // the kind (left out for 自動新平倉) and B or S. Anything but OK aborts before any ID is
            // taken.
            if (Global.PersonalSetting.ConfirmOrder)
            {
                BRIVATIX.ChangeConfirm cc =
                    new BRIVATIX.ChangeConfirm("新",
                    BRIVATIX.lib.chg_option(order.Symbol) + "\n" +
                    ((order.Limit == YOrder.LimitEnum.限價) ? (order.Price) : "市價") + "\n" + 
                    order.OrdQty + " 口" +
                    ((order.OrderKind == YOrder.OrderKindEnum.自動新平倉) ? "\n" :
                    ("\n" + order.OrderKind.ToString())),
                    ((order.Side == YOrder.SideEnum.買) ? "B" :
                    ((order.Side == YOrder.SideEnum.賣) ? "S" : "")),
                    this);
                if (cc.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
            }
            // Only autoOrder quantities above 200 are split. For example, 450 gives sends of 200,
            // 200 and 50. Each reuses the same order object with a new ClOrdID, its own
            // OrderNewRecord and its own SendOrder.
            if (order.OrdQty > 200 && this.autoOrder == true)
            {
                int iTotalQty = order.OrdQty;
                do
                {
                    int iQty = Math.Min(iTotalQty, 200);
                    iTotalQty -= iQty;
                    order.OrdQty = (ushort)iQty;
                    order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                    BRIVATIXOrderLib.OrderNewRecord(ref order);
                    order.SendOrder();
                } while (iTotalQty > 0);
            }
            else
            {
                // Manual orders are sent as one, even above 200, once the size prompt was
                // accepted.
                order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                BRIVATIXOrderLib.OrderNewRecord(ref order);
                order.SendOrder();
            }
            // Runs once per click, after every send.
            BRIVATIXOrderLib.WriteNetworkId();
            order = null;
        }

        /// <summary>
        /// 接收外部傳入的下單訊息，將帳號、商品、買賣別、價格與口數帶入畫面
        /// </summary>
        /// <param name="Packet">TMessagePacket物件</param>
        public override void OnRecvMessage(BRIVATIX.TMessagePacket Packet)
        {
            // Only Status "Order" or "Market" fills the form. Every packet still reaches the base
            // method below.
            if (Packet.Status.Trim() == "Order" ||
                Packet.Status.Trim() == "Market")
            {
                if (Packet.Account != "")
                {
                    // A blank or all-zero sales code selects by account alone. Otherwise the first
                    // account whose text contains "account-sales" is selected. If none matches, the
                    // selection is left as it is.
                    if (Packet.Sales == "" || Packet.Sales == "0000" || Packet.Sales == "000")
                    {
                        this.comActno.SelectedValue = Packet.Account;
                    }
                    else
                    {
                        for (int i = 0; i < this.comActno.Items.Count; i++)
                        {
                            // Matching is by substring of each item's display text.
                            if (this.comActno.GetItemText(this.comActno.Items[i]).IndexOf(Packet.Account + "-" + Packet.Sales) > -1)
                            {
                                this.comActno.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }
                string cpp = "", mm = "";
                char callOrPut = ' ';
                double price = 0;
                // MonthDecode splits the symbol into commodity, month, strike and call/put, which
                // are matched against the lists below.
                BRIVATIX.lib.MonthDecode(Packet.Symbol.ToString().Trim(),
                    ref cpp, ref mm, ref price, ref callOrPut);
                // Checking a radio button runs radBuySell_CheckedChanged, so the colour and market
                // state follow the packet.
                switch (Packet.Type)
                {
                    case "B":
                        this.radBuy.Checked = true; break;
                    case "S":
                        this.radSell.Checked = true; break;
                }
                // A changed commodity runs its handler, which refilters months and clears the
                // form. That is why price and quantity are written only after all selections.
                for (int i = 0; i < this.comComno.Items.Count; i++)
                {
                    if (cpp ==
                        ((System.Data.DataRowView)this.comComno.Items[i]).Row["Com"].ToString())
                    {
                        this.comComno.SelectedIndex = i;
                        break;
                    }
                }
                // Selecting the month runs its handler, which picks the strike nearest below
                // FTPrice. The loop below replaces it when the packet strike matches exactly.
                for (int i = 0; i < this.comMonth.Items.Count; i++)
                {
                    if (mm ==
                        ((System.Data.DataRowView)this.comMonth.Items[i]).Row["Month"].ToString())
                    {
                        this.comMonth.SelectedIndex = i;
                        break;
                    }
                }
                if (this.comStrikePrice.Enabled == true)
                {
                    for (int i = 0; i < this.comStrikePrice.Items.Count; i++)
                    {
                        // The packet price is converted to decimal and compared with the
                        // StrikePrice column cast to decimal. With no exact match, the month
                        // handler's pick stays.
                        if (Convert.ToDecimal(price) ==
                            (decimal)((System.Data.DataRowView)this.comStrikePrice.Items[i]).Row["StrikePrice"])
                        {
                            this.comStrikePrice.SelectedIndex = i;
                            break;
                        }
                    }
                }
                if (this.comCP.Enabled == true)
                {
                    // Relies on item order: index 0 is C and index 1 is P.
                    if (callOrPut == 'C')
                    {
                        this.comCP.SelectedIndex = 0;
                    }
                    else if (callOrPut == 'P')
                    {
                        this.comCP.SelectedIndex = 1;
                    }
                }
                // Selects by display text, so these strings must equal Display values in the
                // OpenClose rows.
                if (Packet.Status.Trim() == "Market")
                {
                    this.comOpenClose.Text = "1:" + "平倉";
                }
                else
                {
                    this.comOpenClose.Text = "3:" + "自動";
                }
                // The price is copied as given. The quantity only replaces the current one when
                // the packet has a non-empty count.
                this.txtPrice.Text = Packet.Price.Trim();
                if (Packet.Count.Trim() != "")
                {
                    this.txtQty.Text = Packet.Count.Trim();
                }
                // Places the mouse pointer 15 px left of btnGO's right edge and 10 px below its
                // top, in screen coordinates.
                System.Drawing.Rectangle rect = this.btnGO.RectangleToScreen(this.btnGO.ClientRectangle);
                System.Windows.Forms.Cursor.Position = new System.Drawing.Point(rect.Right - 15, rect.Top + 10);
            }
            base.OnRecvMessage(Packet);
            this.txtQty.Focus();
        }

        /// <summary>
        /// 按右鍵時顯示口數選擇視窗
        /// </summary>
        /// <param name="sender">觸發[sender event]的使用者</param>
        /// <param name="e">當前commnd的System.Windows.Forms.MouseEventArgs</param>
        private void txtQty_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a right button release opens the Qty dialog, which receives the quantity box
            // itself.
            if (e.Button == MouseButtons.Right)
            {
                BRIVATIX.Qty form = new BRIVATIX.Qty(this.txtQty);
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 視窗啟動時將焦點移至委託價
        /// </summary>
        /// <param name="sender">觸發[sender event]的使用者</param>
        /// <param name="e">當前commnd的System.EventArgs</param>
        private void BRIVATIX7201_Activated(object sender, EventArgs e)
        {
            // Each activation puts the cursor back in the price box.
            this.txtPrice.Focus();
        }

        /// <summary>
        /// 進入輸入欄位時全選文字
        /// </summary>
        /// <param name="sender">觸發[sender event]的使用者</param>
        /// <param name="e">當前commnd的System.EventArgs</param>
        private void txtPrice_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        /// <summary>
        /// 設定委託價
        /// </summary>
        public string Price
        {
            // GetQuotePrice gets the value with the current symbol, which is empty when the
            // selection is incomplete. The caret is then moved to the end of the text.
            set
            {
                //先處理Price
                this.txtPrice.Text = BRIVATIX.lib.GetQuotePrice(value, this.GetSymbol());
                this.txtPrice.SelectionStart = this.txtPrice.Text.Length;
            }
        }

        /// <summary>
        /// 取得或設定委託口數
        /// </summary>
        public string Quantity
        {
            // The getter trims, the setter stores the value unchanged.
            get { return this.txtQty.Text.Trim(); }
            set { this.txtQty.Text = value; }
        }

        /// <summary>
        /// 設定買賣別
        /// </summary>
        public string BuySell
        {
            set
            {
                // Any value other than 買, including empty or null, selects sell.
                if (value == "買")
                {
                    this.radBuy.Checked = true;
                }
                else
                {
                    this.radSell.Checked = true;
                }
                this.txtPrice.Focus();
            }
        }

        /// <summary>
        /// 直接下單
        /// </summary>
        public void Bid()
        {
            // btnGO_Click never reads its arguments, so nulls are fine. autoOrder decides whether
            // the size prompt appears.
            btnGO_Click(null, null);
        }

        /// <summary>
        /// 委託價欄位按鍵事件
        /// </summary>
        /// <param name="sender">觸發[sender event]的使用者</param>
        /// <param name="e">當前commnd的System.EventArgs</param>
        private void txtPrice_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Forwards to the four-argument overload with false and the symbol GetSymbol returns
            // at that moment.
            txtPrice_KeyDown(false, GetSymbol(), (TextBox)sender, e);
        }

        /// <summary>
        /// 取得或設定商品代號
        /// </summary>
        public string Symbol
        {
            get
            {
                // Unlike GetSymbol, this has no try/catch, so an empty month, strike or C/P
                // selection throws here.
                char CP = (char)((System.Data.DataRowView)this.comComno.SelectedItem).Row["CP"];
                if (CP == 'F')
                {
                    return BRIVATIX.lib.MonthEncode(this.comComno.SelectedValue.ToString(),
                        this.comMonth.SelectedValue.ToString(), "0", 'F');
                }
                else
                {
                    return BRIVATIX.lib.MonthEncode(this.comComno.SelectedValue.ToString(),
                        this.comMonth.SelectedValue.ToString(), this.comStrikePrice.SelectedValue.ToString(), Convert.ToChar(this.comCP.Text));
                }
            }
            set
            {
                // SymbolHotKey receives the four product combo boxes to set from the symbol
                // string.
                BRIVATIX.lib.SymbolHotKey(value, this.comComno, this.comMonth, this.comStrikePrice, this.comCP);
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
        /// 目前選取的帳號
        /// </summary>
        public string Account
        {
            // Throws if no account is selected.
            get { return this.comActno.SelectedValue.ToString(); }
        }
        private void btnCopy_Click(object sender, EventArgs e)
        {
            // The copy is placed 25 px left of and 25 px below this window, with the same size,
            // opacity and TopMost. All values are stored with "false" in SettingItem before
            // Copy7201 receives it.
            this.SetSettingItem("Int", "Left", (this.Left-25).ToString(), "false");
            this.SetSettingItem("Int", "Top", (this.Top+25).ToString(), "false");
            this.SetSettingItem("Int", "Width", this.Width.ToString(), "false");
            this.SetSettingItem("Int", "Height", this.Height.ToString(), "false");
            this.SetSettingItem("string", "Opacity", this.Opacity.ToString(), "false");
            this.SetSettingItem("string", "TopMost", this.TopMost.ToString(), "false");

            BRIVATIX.Global.frmMain.Copy7201(this.SettingItem);
        }
        /// <summary>
        /// 目前選取帳號的營業員代號
        /// </summary>
        public string SalesID
        {
            // Reads sales_id from the account row at SelectedIndex, like btnGO_Click does.
            get { return ((System.Data.DataRowView)this.comActno.Items[this.comActno.SelectedIndex])["sales_id"].ToString(); }
        }
        //按選擇權期結滾到相似履約價時,會抓不到B5,強迫取得報價,以取得B5
        private void comStrikePrice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // GetSymbol returns an empty string while the selection is incomplete, and that is
            // what gets passed on here.
            lib.SetB5BySymbol(this.GetSymbol());
        }

        private void comCP_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same refresh when the call/put side changes, since the side is part of the symbol.
            lib.SetB5BySymbol(this.GetSymbol());
        }
    }
}
