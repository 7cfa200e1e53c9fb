/*
 * Runs a WinForms order-entry window for foreign futures and options. The commodity selector
 * decides which order-type radio buttons appear, and the chosen type decides which price boxes are
 * shown and checked. Submitting validates the inputs, builds one YOrder from the form and asks for
 * confirmation when the personal setting requires it. The order then goes to the selected account,
 * or to every account of the selected group with the quantity scaled per account. The orderType,
 * is有負 and DvOpenClose fields are filled by the selector and Load handlers and read at submit
 * time, so Load must run before open/close selection and validation behave fully.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRIVATIX.Order;

namespace BRIVATIX
{
    //---------------國外期貨
    public class BRIVATIX7208 : TBrivatixForm, IHotKey
    {
        #region 建構式 //-----------------------------------------------------------
        /// <summary>
        /// Set only by rb_CheckedChanged from the checked radio's Tag, then read by
        /// PreCheckInputValue and CreateOrder; until a radio is checked it holds the enum's default
        /// value.
        /// </summary>
        private YOrder.LimitEnum orderType;
        public BRIVATIX7208()
        {
            // The designer sets IsOP to false on the selector, and the constructor overrides it to
            // true; the handlers are attached only after InitializeComponent has created the
            // selector.
            Is顯示右上小框 = false;
            InitializeComponent();
            this.foreignCommoditySelect1.isShowNearbyMonth = false;
            this.foreignCommoditySelect1.IsOP = true;
            this.foreignCommoditySelect1.CommoditySelectedIndexChanged += 
                foreignCommoditySelect1_CommoditySelectedIndexChanged;
            this.foreignCommoditySelect1.MonthSelectedIndexChanged +=
                foreignCommoditySelect1_MonthSelectedIndexChanged;
        }



        #region ---[foreignCommoditySelect1]商品選擇--------
        void foreignCommoditySelect1_MonthSelectedIndexChanged(object sender, EventArgs e)
        {
            lib.SetB5BySymbol(foreignCommoditySelect1.SelectedSymbol);
        }
        void foreignCommoditySelect1_CommoditySelectedIndexChanged(object sender, EventArgs e)
        {
            CheckOpenClose();
            this.flpOrderType.Controls.Clear();

            // One radio button is built per row of the selected commodity's order-type table, so
            // the available types vary per commodity.
            foreach (DataRow dr in foreignCommoditySelect1.GetOrderType().Rows)
            {
                RadioButton rb = new RadioButton();
                rb.Text = dr["display"].ToString();
                rb.Tag = dr["code"];
                rb.Width = 75;
                rb.CheckedChanged += rb_CheckedChanged;
                flpOrderType.Controls.Add(rb);

                // The first button added is checked, which raises rb_CheckedChanged (its handler
                // is already attached) and sets orderType and the visible price boxes for the new
                // commodity.
                if (flpOrderType.Controls.Count == 1)
                {
                    rb.Checked = true;
                }
            }
        }

        void rb_CheckedChanged(object sender, EventArgs e)
        {
            // Remark and both price boxes are reset on every type change; exchanges other than the
            // three named below keep this reset remark for market orders.
            lblRemark.Text = "無";
            txtStop.Text = "";
            txtPrice.Text = "";
            RadioButton rb = (RadioButton) sender;
            // The Tag holds the boxed "code" column value, so that column must contain byte values
            // or the unboxing cast throws InvalidCastException.
            orderType = (YOrder.LimitEnum)(byte)rb.Tag; 
        
            switch (orderType)
            {
                
                case YOrder.LimitEnum.限價:
                    txtStop.Visible = false;
                    txtPrice.Visible = true;
                    this.txtPrice.Focus();
                    break;
                case YOrder.LimitEnum.市價:
                    txtStop.Visible = false;
                    txtPrice.Visible = false;
                    this.txtQty.Focus();
                    if (foreignCommoditySelect1.SelectedExchangeValue == "CME")
                    {
                        lblRemark.Text = "非滿足市場總委託數量時, 將自動轉為「限價單」";
                    }
                    else if (foreignCommoditySelect1.SelectedExchangeValue == "CBOT")
                    {
                        lblRemark.Text = "非滿足市場總委託數量時, 將自動「刪單」";
                    }
                    else if (foreignCommoditySelect1.SelectedExchangeValue == "OSE")
                    {
                        lblRemark.Text = "市價單未成交將立刻被交易所取消";
                    }
                    break;
                case YOrder.LimitEnum.停損價:
                    txtStop.Visible = true;
                    txtPrice.Visible = false;
                    this.txtStop.Focus();
                    lblRemark.Text = "到達指定「停損價」, 將自動轉為「市價單」";
                    break;
                case YOrder.LimitEnum.停損限價:
                    txtStop.Visible = true;
                    txtPrice.Visible = true;
                    this.txtStop.Focus();
                    lblRemark.Text = "到達指定「停損價」, 將自動轉為「限價單」";
                    break;
            }
        }
        #endregion //---------------------------



        /// <summary>
        /// Stays null until the Load handler builds it, which is why CheckOpenClose returns early
        /// for commodity changes raised before Load.
        /// </summary>
        private System.Data.DataView DvOpenClose;
        
        //===功能===================================
        public string Price
        {
            set
            {
                // The incoming price is reformatted for the currently selected symbol, so a symbol
                // should be chosen before this setter is used.
                this.txtPrice.Text = 
                    lib.GetQuotePrice(value, this.foreignCommoditySelect1.SelectedSymbol);
            }
        }
        public string Quantity//委託口數
        {
            get { return this.txtQty.Text.Trim(); }
            set { this.txtQty.Text = value; }
        }

        //「買」「賣」切換
        public string BuySell
        {
            set
            {
                // Any value other than "買", including null, selects the sell side.
                if (value == "買")
                    this.radBuy.Checked = true;
                else
                    this.radSell.Checked = true;

                this.txtPrice.Focus();
            }
        }
        //委託
        public void Bid()
        {
            // Passing null sender and args runs the full validate-confirm-send path exactly as the
            // button does.
            this.btnGO_Click(null, null);
        }
        

        /// <summary>
        /// When true, CheckStopPrice and CheckLimitPrice skip their greater-than-zero test, so zero
        /// or negative prices pass validation for that commodity.
        /// </summary>
        private bool is有負;
        #endregion 建構式------------------------------------------------------
        
        #region 元件設計工具產生的程式碼 //-------------------------------------
        
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox2;
        private GroupBox gbOrderType;
        private RadioButton radBuy;
        private RadioButton radSell;
        private GroupBox groupBox_BS;
        private Button btnGO;
        private Panel panel_photo;
        private Button btnClear;
        private GroupBox groupBox4;
        private TextBox txtQty;
        private BRIVATIX.UserControls.CommoditySelectList foreignCommoditySelect1;
        private FlowLayoutPanel flpOrderType;
        private GroupBox groupBox1;
        private Label label1;
        private TextBox txtPrice;
        private Label label2;
        private TextBox txtStop;
        private GroupBox groupBox3;
        private Label lblRemark;
        private Lib.ucGroupAccount ucGroupAccount;
        private ComboBox comOpenClose;
        
        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        // Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.foreignCommoditySelect1 = new BRIVATIX.UserControls.CommoditySelectList();
            this.gbOrderType = new System.Windows.Forms.GroupBox();
            this.flpOrderType = new System.Windows.Forms.FlowLayoutPanel();
            this.radBuy = new System.Windows.Forms.RadioButton();
            this.radSell = new System.Windows.Forms.RadioButton();
            this.groupBox_BS = new System.Windows.Forms.GroupBox();
            this.btnGO = new System.Windows.Forms.Button();
            this.panel_photo = new System.Windows.Forms.Panel();
            this.comOpenClose = new System.Windows.Forms.ComboBox();
            this.ucGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtStop = new System.Windows.Forms.TextBox();
            this.txtPrice = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnClear = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblRemark = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.gbOrderType.SuspendLayout();
            this.groupBox_BS.SuspendLayout();
            this.panel_photo.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.foreignCommoditySelect1);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox2.Location = new System.Drawing.Point(4, 27);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(408, 42);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "商品選擇";
            // 
            // foreignCommoditySelect1
            // 
            this.foreignCommoditySelect1.DisplayMonth = true;
            this.foreignCommoditySelect1.IsOP = false;
            this.foreignCommoditySelect1.IsShowCombine = false;
            this.foreignCommoditySelect1.isShowNearbyMonth = false;
            this.foreignCommoditySelect1.IsShowTIMEX = false;
            this.foreignCommoditySelect1.Location = new System.Drawing.Point(6, 11);
            this.foreignCommoditySelect1.Margin = new System.Windows.Forms.Padding(0);
            this.foreignCommoditySelect1.Name = "foreignCommoditySelect1";
            this.foreignCommoditySelect1.OnlyShowTIMEX = false;
            this.foreignCommoditySelect1.Price_Sft = 100;
            this.foreignCommoditySelect1.SelectedCommodityText = null;
            this.foreignCommoditySelect1.SelectedCommodityValue = null;
            this.foreignCommoditySelect1.SelectedExchangeValue = null;
            this.foreignCommoditySelect1.SelectedSymbol = " ";
            this.foreignCommoditySelect1.Size = new System.Drawing.Size(399, 26);
            this.foreignCommoditySelect1.TabIndex = 0;
            // 
            // gbOrderType
            // 
            this.gbOrderType.Controls.Add(this.flpOrderType);
            this.gbOrderType.Location = new System.Drawing.Point(4, 68);
            this.gbOrderType.Name = "gbOrderType";
            this.gbOrderType.Size = new System.Drawing.Size(348, 35);
            this.gbOrderType.TabIndex = 3;
            this.gbOrderType.TabStop = false;
            this.gbOrderType.Text = "委託類別";
            // 
            // flpOrderType
            // 
            this.flpOrderType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpOrderType.BackColor = System.Drawing.Color.Transparent;
            this.flpOrderType.Location = new System.Drawing.Point(6, 8);
            this.flpOrderType.Name = "flpOrderType";
            this.flpOrderType.Size = new System.Drawing.Size(336, 19);
            this.flpOrderType.TabIndex = 0;
            // 
            // radBuy
            // 
            this.radBuy.BackColor = System.Drawing.Color.Transparent;
            this.radBuy.Checked = true;
            this.radBuy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radBuy.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radBuy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radBuy.Location = new System.Drawing.Point(4, 7);
            this.radBuy.Name = "radBuy";
            this.radBuy.Size = new System.Drawing.Size(48, 22);
            this.radBuy.TabIndex = 0;
            this.radBuy.TabStop = true;
            this.radBuy.Text = "買";
            this.radBuy.UseVisualStyleBackColor = false;
            this.radBuy.CheckedChanged += new System.EventHandler(this.radBuySell_CheckedChanged);
            // 
            // radSell
            // 
            this.radSell.BackColor = System.Drawing.Color.Transparent;
            this.radSell.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radSell.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radSell.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radSell.Location = new System.Drawing.Point(41, 7);
            this.radSell.Name = "radSell";
            this.radSell.Size = new System.Drawing.Size(31, 22);
            this.radSell.TabIndex = 0;
            this.radSell.TabStop = true;
            this.radSell.Text = "賣";
            this.radSell.UseVisualStyleBackColor = false;
            this.radSell.CheckedChanged += new System.EventHandler(this.radBuySell_CheckedChanged);
            // 
            // groupBox_BS
            // 
            this.groupBox_BS.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_BS.Controls.Add(this.radSell);
            this.groupBox_BS.Controls.Add(this.radBuy);
            this.groupBox_BS.Location = new System.Drawing.Point(4, -3);
            this.groupBox_BS.Name = "groupBox_BS";
            this.groupBox_BS.Size = new System.Drawing.Size(77, 30);
            this.groupBox_BS.TabIndex = 0;
            this.groupBox_BS.TabStop = false;
            // 
            // btnGO
            // 
            this.btnGO.BackColor = System.Drawing.SystemColors.Control;
            this.btnGO.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGO.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnGO.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnGO.Location = new System.Drawing.Point(326, 106);
            this.btnGO.Name = "btnGO";
            this.btnGO.Size = new System.Drawing.Size(59, 35);
            this.btnGO.TabIndex = 6;
            this.btnGO.Text = "下 單";
            this.btnGO.UseVisualStyleBackColor = false;
            this.btnGO.Click += new System.EventHandler(this.btnGO_Click);
            // 
            // panel_photo
            // 
            this.panel_photo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.panel_photo.Controls.Add(this.comOpenClose);
            this.panel_photo.Controls.Add(this.ucGroupAccount);
            this.panel_photo.Controls.Add(this.groupBox1);
            this.panel_photo.Controls.Add(this.btnClear);
            this.panel_photo.Controls.Add(this.groupBox4);
            this.panel_photo.Controls.Add(this.gbOrderType);
            this.panel_photo.Controls.Add(this.groupBox2);
            this.panel_photo.Controls.Add(this.groupBox_BS);
            this.panel_photo.Controls.Add(this.btnGO);
            this.panel_photo.Controls.Add(this.groupBox3);
            this.panel_photo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_photo.Location = new System.Drawing.Point(0, 0);
            this.panel_photo.Name = "panel_photo";
            this.panel_photo.Size = new System.Drawing.Size(420, 174);
            this.panel_photo.TabIndex = 0;
            // 
            // comOpenClose
            // 
            this.comOpenClose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comOpenClose.FormattingEnabled = true;
            this.comOpenClose.Location = new System.Drawing.Point(358, 76);
            this.comOpenClose.Name = "comOpenClose";
            this.comOpenClose.Size = new System.Drawing.Size(54, 20);
            this.comOpenClose.TabIndex = 16;
            // 
            // ucGroupAccount
            // 
            this.ucGroupAccount.AutoSize = true;
            this.ucGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucGroupAccount.BackColor = System.Drawing.Color.Transparent;
            this.ucGroupAccount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ucGroupAccount.Location = new System.Drawing.Point(83, 5);
            this.ucGroupAccount.Name = "ucGroupAccount";
            this.ucGroupAccount.Size = new System.Drawing.Size(330, 24);
            this.ucGroupAccount.TabIndex = 9;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtStop);
            this.groupBox1.Controls.Add(this.txtPrice);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(4, 104);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(245, 35);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "委託價格";
            // 
            // txtStop
            //
            this.txtStop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtStop.Location = new System.Drawing.Point(51, 12);
            this.txtStop.MaxLength = 19;
            this.txtStop.Name = "txtStop";
            this.txtStop.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtStop.Size = new System.Drawing.Size(76, 22);
            this.txtStop.TabIndex = 0;
            this.txtStop.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtStop_KeyDown);
            // 
            // txtPrice
            //
            this.txtPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPrice.Location = new System.Drawing.Point(164, 12);
            this.txtPrice.MaxLength = 19;
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtPrice.Size = new System.Drawing.Size(76, 22);
            this.txtPrice.TabIndex = 1;
            this.txtPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPrice_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(131, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "限價:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "停損價:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.SystemColors.Control;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnClear.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClear.Location = new System.Drawing.Point(388, 106);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(24, 35);
            this.btnClear.TabIndex = 7;
            this.btnClear.TabStop = false;
            this.btnClear.Text = "清除";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.txtQty);
            this.groupBox4.Location = new System.Drawing.Point(249, 104);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(75, 35);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "委託口數";
            // 
            // txtQty
            //
            this.txtQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtQty.Location = new System.Drawing.Point(6, 12);
            this.txtQty.MaxLength = 3;
            this.txtQty.Name = "txtQty";
            this.txtQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtQty.Size = new System.Drawing.Size(63, 22);
            this.txtQty.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.lblRemark);
            this.groupBox3.Location = new System.Drawing.Point(4, 139);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(408, 35);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "說明";
            // 
            // lblRemark
            // 
            this.lblRemark.AutoSize = true;
            this.lblRemark.BackColor = System.Drawing.Color.Transparent;
            this.lblRemark.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRemark.ForeColor = System.Drawing.Color.Red;
            this.lblRemark.Location = new System.Drawing.Point(5, 17);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.Size = new System.Drawing.Size(19, 13);
            this.lblRemark.TabIndex = 0;
            this.lblRemark.Text = "無";
            // 
            // BRIVATIX7208
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 174);
            this.Controls.Add(this.panel_photo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "BRIVATIX7208";
            this.Text = "BRIVATIX[7208]國外下單";
            this.Load += new System.EventHandler(this.BRIVATIX7208_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.gbOrderType.ResumeLayout(false);
            this.groupBox_BS.ResumeLayout(false);
            this.panel_photo.ResumeLayout(false);
            this.panel_photo.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion //---------------------------------------------------------

        //--------------功能
        #region private void btnGO_Click(object sender, EventArgs e)---送單
        private void btnGO_Click(object sender, EventArgs e)
        {
            // All three inputs are parsed before validation; a quantity of 0 is rejected by
            // PreCheckInputValue.
            double inputBidPrice = lib.ConvertSafe<double>(txtPrice.Text); // 限價
            double inputStopPrice = lib.ConvertSafe<double>(txtStop.Text); //停損價
            ushort inputQuantity = lib.ConvertSafe<ushort>(txtQty.Text); // 口數

            //-------------------
            if (PreCheckInputValue(inputBidPrice, inputStopPrice, inputQuantity))
                return;

            //-------------------
            var SOrder = CreateOrder(inputBidPrice, inputStopPrice, inputQuantity);
            // CreateOrder returns null when no open/close choice is selected, after it has already
            // shown its own message.
            if (SOrder == null) return;

            //-------------------
            if (!ShowConfirmMessage(SOrder))
                return;


            // An empty selected account value means group mode: the order is sent once per account
            // of the group.
            if (ucGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                // Index 0 is skipped because it is the empty entry; PreCheckInputValue treats a
                // list whose count is 1 as a group with no accounts.
                for (int i = 1; i <= ucGroupAccount.combo_Actno.Items.Count - 1; i++)
                {
                    DataRowView dr = (DataRowView)ucGroupAccount.combo_Actno.Items[i];
                    // The single YOrder instance is reused, and its quantity is rewritten per
                    // account as input times the row's order_multiple, e.g. 2 lots with multiple 3
                    // gives 6; an account with multiple 0 is skipped.
                    SOrder.OrdQty = (ushort)((inputQuantity) * Convert.ToUInt16(dr["order_multiple"]));
                    if (SOrder.OrdQty != 0)
                        ExecuteOrder(dr, SOrder);
                }
            }
            else
            {
                // Single-account mode sends the order with the quantity exactly as entered, using
                // the row at the combo's selected index.
                DataRowView drSelected =
                     (DataRowView)ucGroupAccount.combo_Actno.Items[ucGroupAccount.combo_Actno.SelectedIndex];
                ExecuteOrder(drSelected, SOrder);
            }
            BRIVATIXOrderLib.WriteNetworkId(); //Ticket#2014092210000055
        }
        #endregion
        private YOrder CreateOrder(double inputBidPrice, double inputStopPrice, ushort inputQuantity)
        { 
            // In group mode the group combo's commit handler is re-run first, and then the account
            // selection is checked again below.
            if (ucGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                ucGroupAccount.combo_Group_SelectionChangeCommitted(ucGroupAccount.combo_Group, EventArgs.Empty);
            }
            YOrder SOrder;
            if (ucGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {     
                // Group orders receive a batch number from the incremented shared
                // Global.batch_no_seq; single-account orders use the parameterless constructor.
                SOrder = new YOrder(++Global.batch_no_seq);
            }
            else
            {
                SOrder = new YOrder();
            }
            SOrder.UpdtFlag = YOrder.UpdtFlagEnum.新增;
            SOrder.TradeKind = YOrder.TradeKindEnum.期貨;
            SOrder.IsForeign = true;

            if (radBuy.Checked)
                SOrder.Side = YOrder.SideEnum.買;
            else
                SOrder.Side = YOrder.SideEnum.賣;

            SOrder.Exchange = foreignCommoditySelect1.SelectedExchangeValue; //市場
            SOrder.Symbol = foreignCommoditySelect1.SelectedSymbol; //市場代碼
            SOrder.Commodity = foreignCommoditySelect1.SelectedCommodityValue; //商品代碼
            SOrder.MaturityYearMonth = foreignCommoditySelect1.SelectedMonthValue; //到期年月
            SOrder.CP = foreignCommoditySelect1.SelectedCP; //CP

            //選擇權資訊
            SOrder.StrikePrice = "0";
            // The strike price stays "0" when CP equals 'F'; for any other CP value it is copied
            // from the selector.
            if (SOrder.CP != (byte)'F')
            {
                SOrder.StrikePrice = foreignCommoditySelect1.SelectedStrikePrice;
            }


            //委託類別
            SOrder.Limit = orderType;

            //停損價
            SOrder.StopPrice = inputStopPrice.ToString();
            SOrder.Price = inputBidPrice.ToString();
            SOrder.OrdQty = inputQuantity;
            // The open/close combo values "0" to "3" map to the four OrderKind values; any other
            // value (CheckOpenClose filters the list to "2" and "3") aborts with a message and
            // returns null.
            switch (comOpenClose.SelectedValue.ToString())
            {
                case "0": SOrder.OrderKind = BRIVATIX.Order.YOrder.OrderKindEnum.新倉; break;
                case "1": SOrder.OrderKind = BRIVATIX.Order.YOrder.OrderKindEnum.平倉; break;
                case "2": SOrder.OrderKind = BRIVATIX.Order.YOrder.OrderKindEnum.當沖; break;
                case "3": SOrder.OrderKind = BRIVATIX.Order.YOrder.OrderKindEnum.自動新平倉; break;
                default:
                    MessageBox.Show("請選擇 新平倉,當沖,自動 !!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    comOpenClose.Focus();
                    return null;
            }
            return SOrder;
        }
        private void ExecuteOrder(DataRowView rowSelected, YOrder SOrder)
        {
            // Account, sales id and a fresh ClOrdID overwrite the shared order's fields before
            // each send, so every account's order gets its own identifier.
            SOrder.Account = rowSelected["account"].ToString();
            SOrder.SalesID = rowSelected["sales_id"].ToString();

            SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();// 因ClorID格式調整，國外單暫時改向YMFOrderLib取得
            BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
            
            SOrder.SendOrder();
        }
        /// <summary>
        /// 接收這個表單的訊息封包
        /// </summary>
        /// <param name="Packet"></param>
        public override void OnRecvMessage(TMessagePacket Packet)
        {
            //帶出商品
            foreignCommoditySelect1.SelectedSymbol = Packet.Symbol;

            //#C191141135 修正部份group無法帶出問題
            ucGroupAccount.SetAccount(Packet.Group, Packet.Account, Packet.Sales);

            // Type values other than "B" and "S" leave the current side unchanged.
            switch (Packet.Type)
            {
                case "B"://買
                    radBuy.Checked = true;
                    break;
                case "S"://賣
                    radSell.Checked = true;
                    break;
            }

            //預設帶出第一個
            if (flpOrderType.Controls.Count > 0)
                ((RadioButton)(flpOrderType.Controls[0])).Checked = true;


            //委託價格
            txtPrice.Text = Packet.Price.Trim();
            
            //委託口數
            if (Packet.Count.Trim() != "")
                txtQty.Text = Packet.Count.Trim();


            /*****************#C180108008 國外Order單特複委託來源為網站,修正慢單回報不會有訊息的問題 start*****************/
            //---將右上角的方框區域排除
            System.Drawing.Rectangle rect2;
            // The mouse cursor is moved onto the order button, 15 pixels in from its right edge
            // and 10 pixels down from its top.
            rect2 = btnGO.RectangleToScreen(this.btnGO.ClientRectangle);
            Cursor.Position = new System.Drawing.Point(rect2.Right - 15, rect2.Top + 10);
            /*****************#C180108008 國外Order單特複委託來源為網站,修正慢單回報不會有訊息的問題 end*****************/


            base.OnRecvMessage(Packet);
            // Focus ends on the quantity box after the base handler runs.
            this.txtQty.Focus();
        }



        //預先檢查在輸入的欄位值
        private bool PreCheckInputValue(double inputBidPrice, double inputStopPrice, int inputQuantity)
        {
            // The checks run in order and the first failure shows a message and returns true,
            // which tells btnGO_Click to stop before any order is built.
            if (ucGroupAccount.combo_Actno.SelectedValue.ToString() == ""
                    && ucGroupAccount.combo_Actno.Items.Count == 1)
            {
                MessageBox.Show("此群組無設定帳號!!", "群組帳號", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return true;
            }
            if (inputQuantity <= 0)
            {
                MessageBox.Show("請輸入委託口數!!", "委託口數", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.txtQty.Focus();
                this.txtQty.SelectAll();
                return true;
            }

            switch (orderType)
            {
                // Limit orders need a positive limit price and stop orders need a positive stop
                // price, unless is有負 is set for the commodity.
                case YOrder.LimitEnum.限價:
                    if (CheckLimitPrice(inputBidPrice))
                        return true;
                    break;
                case YOrder.LimitEnum.停損價:
                    if (CheckStopPrice(inputStopPrice))
                        return true;
                    break;
                case YOrder.LimitEnum.停損限價:
                    if (CheckStopPrice(inputStopPrice))
                        return true;
                    if (CheckLimitPrice(inputBidPrice))
                        return true;

                    // Stop-limit buy requires stop <= limit: stop 101 with limit 100 is rejected,
                    // while stop 100 with limit 100 passes.
                    if (radBuy.Checked)
                    {
                        if (inputStopPrice > inputBidPrice)
                        {
                            MessageBox.Show("買入時，停損價格需<=(小於等於)限價價格，請重新輸入", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.txtPrice.Focus();
                            this.txtPrice.SelectAll();
                            return true;
                        }
                    }
                    else
                    {
                        // Stop-limit sell requires stop >= limit: stop 99 with limit 100 is
                        // rejected.
                        if (inputStopPrice < inputBidPrice)
                        {
                            MessageBox.Show("賣出時，停損價格需>=(大於等於)限價價格，請重新輸入", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.txtPrice.Focus();
                            this.txtPrice.SelectAll();
                            return true;
                        }
                    }
                    break;
                case YOrder.LimitEnum.市價:
                    break;
                // Reached when orderType is not one of the four handled types, for example when no
                // order-type button has been checked.
                default:
                    MessageBox.Show("商品設定檔有誤，請更換商品", "商品錯誤", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return true;
            }
            return false;
        }



        /// <summary>
        /// 檢查
        /// </summary>
        /// <param name="inputStopPrice"></param>
        /// <returns></returns>
        private bool CheckStopPrice(double inputStopPrice)
        {
            // Returning false means the value is accepted.
            if (is有負)
            {
                return false;
            }
            if (inputStopPrice <= 0)
            {
                MessageBox.Show("請輸入停損價價格!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtStop.Focus();
                txtStop.SelectAll();
                return true;
            }
            return false;
        }

        private bool CheckLimitPrice(double inputBidPrice)
        {
            if (is有負)
            {
                return false;
            }
            if (inputBidPrice <= 0)
            {
                MessageBox.Show("請輸入限價價格!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtPrice.Focus();
                txtPrice.SelectAll();
                return true;
            }
            return false;
        }

        //判斷是否顯示確認訊息
        private bool ShowConfirmMessage(YOrder SOrder)
        {
            // With confirmation switched off this returns true immediately, so the order is sent
            // without a dialog.
            if (Global.PersonalSetting.ConfirmOrder) //是否帶出確認訊息
            {
                // Stop-limit adds an extra price line, so it ends with a space instead of a
                // newline; both layouts then have four segments: symbol, two price lines or price
                // plus blank, quantity.
                ChangeConfirm frmConfirm =
                        new ChangeConfirm("新", //倉別
                                lib.chg_option(SOrder.Symbol) + "\n" +
                                    ShowPriceMessage(SOrder) + "\n" +
                                SOrder.OrdQty + " 口" + (SOrder.Limit == YOrder.LimitEnum.停損限價 ? " " : "\n"),
                                SOrder.Side == YOrder.SideEnum.買 ? "B" : SOrder.Side == YOrder.SideEnum.賣 ? "S" : ""
                            , this
                                );

                //顯示確認訊息
                if (frmConfirm.ShowDialog(this) != DialogResult.OK)
                    return false;
            }
            return true;
        }


        //依不同的「委託類別」設定價格,並顯示訊息
        private string ShowPriceMessage(YOrder SOrder)
        {
            // The text matches which price fields validation required for each type; an unknown
            // type gives an empty line.
            switch(SOrder.Limit)
            {
                case YOrder.LimitEnum.市價:
                    return "市價";
                case YOrder.LimitEnum.限價:
                    return "限價格:" + SOrder.Price;
                case YOrder.LimitEnum.停損價:
                    return "停損價格:" + SOrder.StopPrice;
                case YOrder.LimitEnum.停損限價:
                    return "停損價格:" + SOrder.StopPrice + "\n限價格:" + SOrder.Price;
                default:
                    return "";
            }
        }


        //買賣造型
        private void radBuySell_CheckedChanged(object sender, EventArgs e)
        {
            // The panel background follows the side using the shared color settings; either change
            // also moves focus to the price box.
            if ((RadioButton)sender == radBuy)
                panel_photo.BackColor = ColorSetting.Instance.ColorBF;
            else if ((RadioButton)sender == radSell)
                panel_photo.BackColor = ColorSetting.Instance.ColorSF;

            txtPrice.Focus();
        }


        //BRIVATIX7208_Load
        private void BRIVATIX7208_Load(object sender, EventArgs e)
        {
            this.txtPrice.Focus();

            //------開平倉下拉
            DataTable dt = Global.DtComboBox.DefaultView.ToTable();
            // ToTable gives this form its own copy of the shared combo table, so the later
            // filtering and Display renames in CheckOpenClose do not touch Global.DtComboBox; rows
            // are sorted by Value as strings.
            DvOpenClose = new DataView(dt,
                "[Type]='OpenClose'",//篩選
                "Value",//排序
                DataViewRowState.CurrentRows);
            comOpenClose.DataSource = DvOpenClose;
            comOpenClose.ValueMember = "Value";
            comOpenClose.DisplayMember = "Display";
            // Must run after DvOpenClose is assigned, or CheckOpenClose would return early.
            CheckOpenClose();

            // The account control is switched and told its column names before the saved account
            // is loaded into it.
            this.ucGroupAccount.切換為國外帳號();
            ucGroupAccount.AccountColumnName = "acno";
            ucGroupAccount.SalesIdColumnName = "sales_id";
            UIHelper.LoadAccount("BRIVATIX7208Account", this.ucGroupAccount);
           

            // Registering this handler makes each later account change re-run CheckOpenClose and
            // save the choice under the same key used by LoadAccount.
            ucGroupAccount.Ext_Actno_SelectedIndexChanged = 
                new EventHandler(combo_Actno_SelectedIndexChanged);
           
            // Invoked by hand with null arguments so the loaded account takes effect without a
            // user action.
            ucGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

            if (Global.DsGroupKey.Tables[0].Rows.Count > 0)
            {
                this.ucGroupAccount.GroupNotSelectAll();
            }
        }

        //客戶帳號
        private void combo_Actno_SelectedIndexChanged(object sender, EventArgs e)
        {
            //-----開平倉顯示設定
            CheckOpenClose();
            // Saves the account under the same key Load reads, so the next window opens on this
            // account.
            UIHelper.SaveAccount("BRIVATIX7208Account", this.ucGroupAccount);
        }

        /// <summary>
        /// 檢查是否可當沖
        /// </summary>
        private void CheckOpenClose()
        {
            if (DvOpenClose == null)
                return;

            TMessagePacket Packet = new TMessagePacket();
            Packet.Symbol = foreignCommoditySelect1.SelectedSymbol;
            // FillPacketBySymbol fills Commodity and the day-trade and foreign flags; is有負 is then
            // found by searching the comma-wrapped commodity in the comma-separated list, so
            // ",ES," cannot match inside ",ESX,".
            lib.FillPacketBySymbol(Packet);

            //#C181003001 omsg動態開當沖
            if (Global.可負值商品清單.Contains("," + Packet.Commodity + ","))
            {
                is有負 = true;
            }
            else
            {
                is有負 = false;
            }

            // Day trading is offered only when both the account allows it and the symbol allows
            // it; "3" is preselected in both branches.
            if (ucGroupAccount.DaytradeFlag &&
                (Packet.Is可當沖))
            {
                DvOpenClose.RowFilter = "[Type]='OpenClose' AND Value in  ('2','3') ";
                comOpenClose.SelectedValue = "3";
            }
            else
            {
                DvOpenClose.RowFilter = "[Type]='OpenClose' AND Value='3'";
                comOpenClose.SelectedValue = "3";
            }

            // Each row's Display text is switched between the two labels depending on whether the
            // current symbol is foreign, so the same row reads differently per symbol.
            for (int i = 0; i < comOpenClose.Items.Count; i++)
            {
                if (Packet.IsForeign) //#C192301009 修正首次進入非"足額"!!
                {
                    if (((System.Data.DataRowView)(comOpenClose.Items[i])).Row["Display"].ToString() == " :自動")
                        ((System.Data.DataRowView)(comOpenClose.Items[i])).Row["Display"] = " 足額";
                }
                else
                {
                    if (((System.Data.DataRowView)(comOpenClose.Items[i])).Row["Display"].ToString() == " 足額")
                        ((System.Data.DataRowView)(comOpenClose.Items[i])).Row["Display"] = " :自動";
                }
            }
        }





        #region 【價格】清除//---------------------------
        /// <summary>
        /// Clears all three input boxes, but the order type, the side and the remark stay as they
        /// were.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            this.txtPrice.Text = "";
            this.txtQty.Text = "";
            this.txtStop.Text="";
       }
        #endregion //---------------------------------



        #region 【enter】-----------------------------
        private void txtStop_KeyDown(object sender, KeyEventArgs e)
        {
            // Both price boxes delegate to the same inherited overload with the current symbol, so
            // Enter behaves alike in each.
            txtPrice_KeyDown(true, foreignCommoditySelect1.SelectedSymbol, (TextBox)sender, e);
        }
        private void txtPrice_KeyDown(object sender, KeyEventArgs e)
        {
            txtPrice_KeyDown(true, foreignCommoditySelect1.SelectedSymbol, (TextBox)sender, e);
        }
        #endregion --------------




        #region IHotKey 成員

        //商品商品-外匯
        public string Symbol 
        { 
            get 
            { 
                return this.foreignCommoditySelect1.SelectedSymbol; 
            } 
            set 
            {
                // A symbol is applied only if FillPacketBySymbol marks it foreign; other symbols
                // are silently ignored.
                var Packet = new TMessagePacket { Symbol = value };
                lib.FillPacketBySymbol(Packet);
                if (Packet.IsForeign)
                {
                    foreignCommoditySelect1.SelectedSymbol = value;
                }
            } 
        }
        //委託狀態
        public string Condition 
        { 
            set 
            {
                throw new Exception("The method or operation is not implemented.");
            } 
        }

        public string Account
        {
            // In group mode this returns the empty value of the blank entry.
            get { return this.ucGroupAccount.combo_Actno.SelectedValue.ToString(); }
        }
        public string SalesID
        {
            get{
                // Reads the sales id from the row at the selected index, which in group mode is
                // the blank entry.
                return ((DataRowView)ucGroupAccount.combo_Actno.Items[ucGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString();
            }
        }
        #endregion
    }
}
