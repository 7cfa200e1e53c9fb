/*
 * An order-entry window for futures and single options. Load binds the commodity, month, strike
 * and open/close combos to DataViews over shared Global tables. Choosing a commodity refilters
 * months, and a month refilters strikes and the open/close choices, so each handler reads the
 * combo chosen before it. The send button checks price and quantity, fills one Order.YOrder, may
 * ask for confirmation, pauses the database timer, and sends to the selected account or to each
 * account of a group. OnRecvMessage fills the form from an incoming packet and moves the mouse
 * onto the send button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace BRIVATIX
{
	/// <summary>
	/// Summary description for BRIVATIX7202.
	/// </summary>
	public class BRIVATIX7202 : BRIVATIX.TBrivatixForm  , BRIVATIX.IHotKey 
	{
		/// <summary>
		/// The RowFilter values on these views are rewritten by the selection handlers, which is
		/// how the combos are narrowed to the current commodity and month.
		/// </summary>
		private System.Data.DataView DvCom;
		private System.Data.DataView DvMonth;
		private System.Data.DataView DvStrikePrice;
		private System.Data.DataView DvOpenClose;
		private System.Windows.Forms.GroupBox groupBox_BS;
		private System.Windows.Forms.Panel panel_photo;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
		private System.Windows.Forms.RadioButton radSell;
		private System.Windows.Forms.RadioButton radBuy;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.TextBox txtQty;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox chkMarket;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox comComno;
		private System.Windows.Forms.ComboBox comMonth;
		private System.Windows.Forms.ComboBox comStrikePrice;
		private System.Windows.Forms.ComboBox comCP;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.ComboBox comOpenClose;
		private System.Windows.Forms.ComboBox comROD;
		private System.Windows.Forms.Button btnGO;
        /// <summary>
        /// When false, Load leaves out commodities whose Display contains 客製. The constructor
        /// overwrites this default from Global.
        /// </summary>
        public Boolean isShowFlex = false;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox txtPrice;
		public BRIVATIX7202()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			QuickCommand = "7202";

			// An empty ContextMenu replaces the standard right-click edit menu of the quantity
			// box.
			txtQty.ContextMenu = new ContextMenu();

			// GroupNotSelectAll is called only when the first table of Global.DsGroupKey has at
			// least one row.
			if(Global.DsGroupKey.Tables[0].Rows.Count>0)
			{
				UcGroupAccount.GroupNotSelectAll();
			}
            // This is read here because BRIVATIX7202_Load uses it to build the product list.
            isShowFlex = Global.is啟用客製化商品;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7202));
            this.groupBox_BS = new System.Windows.Forms.GroupBox();
            this.radSell = new System.Windows.Forms.RadioButton();
            this.radBuy = new System.Windows.Forms.RadioButton();
            this.btnGO = new System.Windows.Forms.Button();
            this.panel_photo = new System.Windows.Forms.Panel();
            this.comOpenClose = new System.Windows.Forms.ComboBox();
            this.btnClear = new System.Windows.Forms.Button();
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
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.groupBox_BS.SuspendLayout();
            this.panel_photo.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_BS
            // 
            this.groupBox_BS.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_BS.Controls.Add(this.radSell);
            this.groupBox_BS.Controls.Add(this.radBuy);
            this.groupBox_BS.Location = new System.Drawing.Point(4, 0);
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
            // btnGO
            // 
            this.btnGO.BackColor = System.Drawing.SystemColors.Control;
            this.btnGO.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGO.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnGO.Location = new System.Drawing.Point(308, 58);
            this.btnGO.Name = "btnGO";
            this.btnGO.Size = new System.Drawing.Size(102, 46);
            this.btnGO.TabIndex = 17;
            this.btnGO.Text = "下 單";
            this.btnGO.UseVisualStyleBackColor = false;
            this.btnGO.Click += new System.EventHandler(this.btnGO_Click);
            // 
            // panel_photo
            // 
            this.panel_photo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.panel_photo.Controls.Add(this.comOpenClose);
            this.panel_photo.Controls.Add(this.btnClear);
            this.panel_photo.Controls.Add(this.groupBox4);
            this.panel_photo.Controls.Add(this.groupBox3);
            this.panel_photo.Controls.Add(this.groupBox2);
            this.panel_photo.Controls.Add(this.UcGroupAccount);
            this.panel_photo.Controls.Add(this.groupBox_BS);
            this.panel_photo.Controls.Add(this.btnGO);
            this.panel_photo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_photo.Location = new System.Drawing.Point(0, 0);
            this.panel_photo.Name = "panel_photo";
            this.panel_photo.Size = new System.Drawing.Size(416, 110);
            this.panel_photo.TabIndex = 31;
            // 
            // comOpenClose
            // 
            this.comOpenClose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comOpenClose.FormattingEnabled = true;
            this.comOpenClose.Location = new System.Drawing.Point(308, 34);
            this.comOpenClose.Name = "comOpenClose";
            this.comOpenClose.Size = new System.Drawing.Size(56, 20);
            this.comOpenClose.TabIndex = 15;
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClear.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnClear.Location = new System.Drawing.Point(368, 33);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(42, 22);
            this.btnClear.TabIndex = 16;
            this.btnClear.TabStop = false;
            this.btnClear.Text = "清除";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.comROD);
            this.groupBox4.Controls.Add(this.txtQty);
            this.groupBox4.Location = new System.Drawing.Point(240, 38);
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
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtPrice);
            this.groupBox3.Controls.Add(this.chkMarket);
            this.groupBox3.Location = new System.Drawing.Point(174, 38);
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
            this.txtPrice.Location = new System.Drawing.Point(6, 40);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new System.Drawing.Size(56, 22);
            this.txtPrice.TabIndex = 44;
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
            this.groupBox2.Location = new System.Drawing.Point(0, 38);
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
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.Color.Transparent;
            this.UcGroupAccount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UcGroupAccount.Location = new System.Drawing.Point(82, 8);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(330, 24);
            this.UcGroupAccount.TabIndex = 3;
            // 
            // BRIVATIX7202
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(416, 110);
            this.Controls.Add(this.panel_photo);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "BRIVATIX7202";
            this.Text = "BRIVATIX[7202]-批次下單";
            this.Load += new System.EventHandler(this.BRIVATIX7202_Load);
            this.Activated += new System.EventHandler(this.BRIVATIX7202_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.groupBox_BS.ResumeLayout(false);
            this.panel_photo.ResumeLayout(false);
            this.panel_photo.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
        private void BRIVATIX7202_Load(object sender, System.EventArgs e)
		{
			// The filter "1=2" matches no row, so months and strikes start empty until the
			// commodity and month handlers set a real filter.
			DvStrikePrice  = new DataView(Global.DtStrikePriceDistinct, "1=2", "StrikePrice", DataViewRowState.CurrentRows);
			comStrikePrice.DataSource  = DvStrikePrice ;
			comStrikePrice.ValueMember = "StrikePrice";
			comStrikePrice.DisplayMember = "StrikePrice";

			DvMonth  = new DataView(Global.DtMonthDistinct, "1=2", "Month", DataViewRowState.CurrentRows);
			comMonth.DataSource  = DvMonth ;
			comMonth.ValueMember = "Month";
			comMonth.DisplayMember = "Month";
			// Attaching the handler after DataSource is set means this binding does not invoke it.
			comMonth.SelectedIndexChanged +=new EventHandler(comMonth_SelectedIndexChanged);

            if (isShowFlex)
            {
                DvCom = new DataView(Global.DtCommodityDistinct, "1=1", "SortIndex", DataViewRowState.CurrentRows);
            }
            else {
                // LIKE '%客製%' drops every row whose Display contains that text anywhere.
                DvCom = new DataView(Global.DtCommodityDistinct, "1=1 and Display not like '%客製%'", "SortIndex", DataViewRowState.CurrentRows);
            }

			comComno.DataSource  = DvCom ;
			comComno.ValueMember = "Com";
			comComno.DisplayMember = "Display";
			comComno.SelectedIndexChanged +=new EventHandler(comComno_SelectedIndexChanged);

			// btnGO_Click maps these exact strings to time-in-force values and treats any other
			// text as ROD.
			this.comROD.Items.Add("ROD");
			this.comROD.Items.Add("FOK");
			this.comROD.Items.Add("IOC");

			// GetSymbol, Symbol and btnGO_Click pass comCP.Text to Convert.ToChar, so each item
			// must be exactly one character.
			this.comCP.Items.Add("C");
			this.comCP.Items.Add("P");

			// The month handler replaces this filter later, sometimes excluding Value '2'.
			DvOpenClose = new DataView(Global.DtComboBox, "[Type]='OpenClose'", "Value", DataViewRowState.CurrentRows);
			comOpenClose.DataSource = DvOpenClose;
			comOpenClose.ValueMember = "Value";
			comOpenClose.DisplayMember= "Display";
       
			// With no commodities nothing is selected and the dependent lists stay empty. The
			// drop-down shows at most 15 rows, so 40 commodities show 15 at a time. The handler is
			// called directly because assigning an index the combo already holds raises no
			// SelectedIndexChanged.
			if(comComno.Items.Count>0)
			{
				comComno.MaxDropDownItems = Math.Min(comComno.Items.Count, 15);
				comComno.SelectedIndex = 0;
				comComno_SelectedIndexChanged(comComno, null);
			}
			this.btnClear_Click(this.btnClear,EventArgs.Empty);
		}

		/// <summary>
		/// The CP column of the chosen commodity decides the mode: 'F' is futures with strike and
		/// call/put disabled, and anything else is an option with call/put defaulting to index 0.
		/// </summary>
		private void comComno_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			char _CP = (char)((DataRowView)comComno.SelectedItem)["CP"];
			if(_CP=='F')
			{
				comStrikePrice.Enabled = false;
				comCP.Enabled = false ;
				comCP.SelectedIndex = -1;
			}
			else
			{
				comStrikePrice.Enabled = true ;
				comCP.Enabled = true;
				if(comCP.SelectedIndex < 0)
				{
					comCP.SelectedIndex = 0;
				}
			}
			// radBuySell_CheckedChanged reads comCP.Enabled, so it must run after the Enabled
			// flags above are set.
			radBuySell_CheckedChanged(null, null);

			// The view is sorted by Month, so index 0 is the first month after refiltering.
			DvMonth.RowFilter = "Com = '" + comComno.SelectedValue.ToString() + "'";
			if(comMonth.Items.Count>0)
			{
				comMonth.MaxDropDownItems = comMonth.Items.Count;
				// Under Mono the refiltered list keeps no selection (SelectedValue null at 453).
				if (comMonth.SelectedIndex < 0) comMonth.SelectedIndex = 0;
				// Called directly because the index may stay the same when the filter changes, and
				// the strike list and open/close filter still need refreshing.
				comMonth_SelectedIndexChanged(comMonth, EventArgs.Empty);
			}

			// btnClear_Click empties the quantity, so the one-lot default is written after it.
			btnClear_Click(btnClear, EventArgs.Empty);
			if((char)((DataRowView)comComno.SelectedItem)["CP"] == 'F')
			{
				this.txtQty.Text = "1";
			}
			else
			{
				this.txtQty.Text = "1";
			}
		}

		private void comMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Strikes are narrowed to the current commodity and month and sorted ascending, with
			// up to 20 rows visible.
			DvStrikePrice.RowFilter = "Com = '" + comComno.SelectedValue.ToString() + "' AND Month = '" + comMonth.SelectedValue.ToString() + "'";
			if(comStrikePrice.Items.Count > 0)
			{
				comStrikePrice.MaxDropDownItems = Math.Min(comStrikePrice.Items.Count, 20);
				double _FTPrice=0,_FTBasis=0;

				// When a futures price is available, the scan selects the strike just below the
				// first strike above that price. For strikes 100, 110, 120 and a price of 115, the
				// first one above is 120 at index 2, so index 1 (110) is chosen. If the first
				// strike is already above, index 0 is kept. If none is above, the selection is
				// left unchanged.
				if(Formula.getFTPrice(comComno.SelectedValue.ToString(), ref _FTPrice, ref _FTBasis ))
				{
					for(int i=0;i<comStrikePrice.Items.Count;i++)
					{
						if(Convert.ToDouble(((DataRowView)comStrikePrice.Items[i]).Row["StrikePrice"]) > _FTPrice)
						{
							comStrikePrice.SelectedIndex = (i>0)?(i-1):i;
							break;
						}
					}
				}
			}
			// For the listed commodity codes in either of the first two months, every OpenClose
			// row is offered. In all other cases Value '2', which btnGO_Click maps to 當沖, is
			// excluded.
			string _filter = null;
			if(comComno.SelectedValue.ToString()=="FITX" || 
				comComno.SelectedValue.ToString()=="FITE" || 
				comComno.SelectedValue.ToString()=="FIZE" || 
				comComno.SelectedValue.ToString()=="FITF" || 
				comComno.SelectedValue.ToString()=="FIZF" ||
                comComno.SelectedValue.ToString()=="FITM" ||
                comComno.SelectedValue.ToString()=="FIMTX" || 
                comComno.SelectedValue.ToString()=="FIMTX1" || 
                comComno.SelectedValue.ToString()=="FIMTX2" || 
                comComno.SelectedValue.ToString()=="FIMTX4" || 
                comComno.SelectedValue.ToString()=="FIMTX5")
			{
				if(comMonth.SelectedIndex<2)
				{
					_filter="[Type]='OpenClose'";
				}
				else
				{
					_filter="[Type]='OpenClose' AND Value<>'2'";
				}
			}
			else
			{
				_filter="[Type]='OpenClose' AND Value<>'2'";
			}
			// The selection is reset to "3" only when the filter actually changes, so an unchanged
			// filter keeps the user's choice.
			if(DvOpenClose.RowFilter!=_filter)
			{
				DvOpenClose.RowFilter  = _filter;
				comOpenClose.SelectedValue="3";
			}

			txtPrice.Text = "";
            // For options, the strike and call/put handlers make this call, so only futures need
            // it here.
            if (lib.ConvertSafe<char>(((DataRowView)comComno.SelectedItem).Row["CP"]) == 'F')
            {	
				lib.SetB5BySymbol(this.GetSymbol () );
			}
		}

		/// <summary>
		/// Returns the encoded symbol, or "" when no strike is selected, MonthEncode returns null,
		/// or anything throws (for example an empty comCP text). Futures use strike "0" and CP 'F'.
		/// </summary>
		private string GetSymbol()
		{
			try
			{
				string _Commodity = comComno.SelectedValue.ToString(),
					_Maturity     = comMonth.SelectedValue.ToString(),
					_StrikePrice  = "0";
				char   _CP        = (char)((DataRowView)comComno.SelectedItem).Row["CP"];
				if(_CP!='F')
				{
					_CP = Convert.ToChar(comCP.Text);
					if(comStrikePrice.SelectedValue == null)
					{
						return "";
					}
					_StrikePrice= comStrikePrice.SelectedValue.ToString();
				}
				string _s = lib.MonthEncode(_Commodity, _Maturity, _StrikePrice, _CP);
				return (_s == null)?"":_s;
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Also called with null arguments from the commodity handler, so it must not use sender.
		/// </summary>
		private void radBuySell_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.radBuy.Checked==true)
			{
				// For a buy, an option clears the market flag, while futures only make the
				// checkbox visible. The panel color follows the side.
				if(comCP.Enabled == true)
				{
					chkMarket.Checked = false;
				}
                else {
                    chkMarket.Visible = true;
                }
				panel_photo.BackColor = ColorSetting.Instance.ColorBF;
			}
			else if(this.radSell.Checked==true)
			{
				chkMarket.Visible = true;
				panel_photo.BackColor = ColorSetting.Instance.ColorSF;
			}
			this.txtPrice.Focus();
		}

		/// <summary>
		/// A market order disables the price, shows 市價 and switches to IOC. Unchecking restores an
		/// empty editable price with ROD. btnGO_Click checks the box rather than parsing this text.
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
		/// Value "3" is never excluded by the month handler's filters. Unchecking the market box
		/// also runs its handler if it was checked.
		/// </summary>
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			comROD.Text="ROD";
			comOpenClose.SelectedValue = "3";

			chkMarket.Checked = false;
			txtPrice.Enabled = true;

			txtPrice.Text = "";
			txtQty.Text="";
			this.txtPrice.Focus();
		}

		private void btnGO_Click(object sender, System.EventArgs e)
		{
			try
			{
				// For limit orders the price must parse and be above zero. Empty text throws
				// FormatException and lands in the warning below.
				if(chkMarket.Checked==false)
				{
					if(Convert.ToDouble(txtPrice.Text) <= 0)
					{
						throw new FormatException();
					}
				}
			}
			catch(FormatException)
			{
				MessageBox.Show("請輸入委託價格!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtPrice.Focus();
				txtPrice.SelectAll();
				return;
			}

			ushort _Qty=0;
			try
			{
				// The catch-all rejects "abc", "0", "-1" and values above the UInt16 range.
				// MaxLength 3 already caps typed input at 999.
				if((_Qty=System.Convert.ToUInt16(txtQty.Text)) <= 0)
				{
					throw new FormatException();
				}
			}
			catch
			{
				MessageBox.Show("請輸入委託口數!!", "委託口數", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtQty.Focus();
				txtQty.SelectAll();
				return;
			}

			// The limit is 100 lots for futures and 200 for options. For example, 150 futures lots
			// asks for confirmation, and the dialog defaults to No.
			const int MaxQty = 200;
			int ChkQty = ((char)((DataRowView)comComno.SelectedItem).Row["CP"] == 'F')?(MaxQty/2):MaxQty;
			if(Convert.ToInt32(txtQty.Text) > ChkQty)
			{
				if(MessageBox.Show(this, "委託口數大於 " + ChkQty + " 口\n" + "是否確定下單" , "委託口數", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				{
					txtQty.Focus();
					txtQty.SelectAll();
					return;
				}
			}

			// When no single account is selected, the group's selection handler runs once before
			// the account is read again below.
			if(UcGroupAccount.combo_Actno.SelectedValue.ToString()=="")
				UcGroupAccount.combo_Group_SelectionChangeCommitted(UcGroupAccount.combo_Group, EventArgs.Empty);

			// 新下單Record
			Order.YOrder _YOrder;
			// A group order takes the next value of the shared Global.batch_no_seq, so every group
			// send advances it.
			if(UcGroupAccount.combo_Actno.SelectedValue.ToString()=="")
			{
				_YOrder = new Order.YOrder((ushort)(++(Global.batch_no_seq)));
			}
			else
			{
				_YOrder = new Order.YOrder();
			}
			_YOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;

			_YOrder.Commodity = comComno.SelectedValue.ToString();
			_YOrder.MaturityYearMonth = comMonth.SelectedValue.ToString();

			if(radBuy.Checked)
			{
				_YOrder.Side = Order.YOrder.SideEnum.買;
			}
			else if(radSell.Checked)
			{
				_YOrder.Side = Order.YOrder.SideEnum.賣;
			}
			if(chkMarket.Checked==true)
			{
				_YOrder.Limit = Order.YOrder.LimitEnum.市價;
				_YOrder.Price = "0";
			}
			else
			{
				_YOrder.Limit = Order.YOrder.LimitEnum.限價;
				_YOrder.Price = txtPrice.Text;
			}

			// Values "0" to "3" come from the OpenClose rows, and anything else is treated as
			// 自動新平倉.
			switch(comOpenClose.SelectedValue.ToString())
			{
				case "0":
					_YOrder.OrderKind = Order.YOrder.OrderKindEnum.新倉;
					break;
				case "1":
					_YOrder.OrderKind = Order.YOrder.OrderKindEnum.平倉;
					break;
				case "2":
					_YOrder.OrderKind = Order.YOrder.OrderKindEnum.當沖;
					break;
				case "3":
					_YOrder.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
					break;
				default:
					_YOrder.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
					break;
			}

			switch(comROD.Text)
			{
				case "ROD":
					_YOrder.TmInForce = Order.YOrder.TmInForceEnum.ROD;
					break;
				case "IOC":
					_YOrder.TmInForce = Order.YOrder.TmInForceEnum.IOC;
					break;
				case "FOK":
					_YOrder.TmInForce = Order.YOrder.TmInForceEnum.FOK;
					break;
				default:
					_YOrder.TmInForce = Order.YOrder.TmInForceEnum.ROD;
					break;
			}

			// Futures encode strike "0" and 'F'. Options encode from the order's own strike and CP
			// fields just set.
			char _CP = (char)((DataRowView)comComno.SelectedItem).Row["CP"];
			if(_CP == 'F')
			{
				_YOrder.TradeKind = Order.YOrder.TradeKindEnum.期貨;
				_YOrder.Symbol = lib.MonthEncode(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString(), "0", 'F');
			}
			else
			{
				_YOrder.TradeKind = Order.YOrder.TradeKindEnum.單式選擇權;
				_YOrder.StrikePrice = comStrikePrice.SelectedValue.ToString();
				_YOrder.CP = Convert.ToChar(comCP.Text);
				_YOrder.Symbol = lib.MonthEncode(_YOrder.Commodity, _YOrder.MaturityYearMonth, _YOrder.StrikePrice, _YOrder.CP);
			}

			// The dialog shows the typed quantity, not the per-account multiplied one, and the
			// order goes on only if it returns OK.
			if(Global.PersonalSetting.ConfirmOrder)
			{
				ChangeConfirm	_ChangeConfirm = new ChangeConfirm("新", 
                    BRIVATIX.lib.chg_option(_YOrder.Symbol)
					+ "\n"
					+ ((_YOrder.Limit == BRIVATIX.Order.YOrder.LimitEnum.限價 ) ? _YOrder.Price : "市價")
					+ "\n"
					+ _Qty
					+ " 口"
					+ ((_YOrder.OrderKind == BRIVATIX.Order.YOrder.OrderKindEnum.自動新平倉) ? "\n" : "\n" + _YOrder.OrderKind.ToString())
					, (_YOrder.Side == BRIVATIX.Order.YOrder.SideEnum.買)? "B" :
					  (_YOrder.Side == BRIVATIX.Order.YOrder.SideEnum.賣) ? "S": 
					  ""
					,
					this);
				if(_ChangeConfirm.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
			}

			// The database update timer is stopped while orders are sent. It is started again
			// below once the orders have been sent.
			if(Global.IsUpdateDBEachTime && Global.timerUpdateDB.Enabled==true )
			{
				// The timer is stopped only if it was running, but it is restarted whenever
				// IsUpdateDBEachTime is set.
				Global.timerUpdateDB.Stop();
			}
			// In group mode item 0 of combo_Actno is the entry with the empty value, so a count of
			// 1 means the group has no accounts and accounts start at index 1.
			if(UcGroupAccount.combo_Actno.SelectedValue.ToString()=="")
			{
				// 群組下單
				if(UcGroupAccount.combo_Actno.Items.Count==1)
				{
					MessageBox.Show("此群組無設定帳號!!", "群組帳號", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					if(Global.IsUpdateDBEachTime)
					{
						Global.timerUpdateDB.Start();
					}
					return ;
				}

				for(int i=1; i<=UcGroupAccount.combo_Actno.Items.Count-1; i++)
				{
					DataRowView oAccount = (DataRowView) UcGroupAccount.combo_Actno.Items[i]; 
					// The same YOrder is reused for every account with its fields overwritten.
					// Quantity 3 with order_multiple 2 sends 6 lots. A product of 0 is recorded
					// but not sent, and each account gets a fresh ClOrdID.
					_YOrder.OrdQty = (ushort)(_Qty * System.Convert.ToUInt16(oAccount["order_multiple"]));
					_YOrder.Account = oAccount["account"].ToString();
					_YOrder.SalesID = oAccount["sales_id"].ToString();
					_YOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();

					BRIVATIXOrderLib.OrderNewRecord(ref _YOrder);
					if(_YOrder.OrdQty > 0)
						_YOrder.SendOrder();
				}
			}
			else
			{
				// 個人帳號
				_YOrder.OrdQty = _Qty;
				_YOrder.Account = UcGroupAccount.combo_Actno.SelectedValue.ToString();
				_YOrder.SalesID = ((DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString();
				_YOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();

				BRIVATIXOrderLib.OrderNewRecord(ref _YOrder);
				_YOrder.SendOrder();
			}
			// Runs once after every order in this click has been sent.
			BRIVATIXOrderLib.WriteNetworkId();
			if(Global.IsUpdateDBEachTime)
			{
				Global.timerUpdateDB.Start();
			}
			_YOrder = null;
		}

		/// <summary>
		/// Only "Order" and "Market" packets fill the form. Commodity, month, strike and call/put
		/// are matched exactly, in that order, because each selection refilters the next list.
		/// </summary>
		public override void OnRecvMessage(TMessagePacket Packet)
		{
			if(Packet.Status.Trim()=="Order" || Packet.Status.Trim()=="Market")
			{
				UcGroupAccount.SetAccount(Packet.Group, Packet.Account, Packet.Sales);

				// Symbol 解碼
				string _Commodity="", _Maturity="";
				char   _CP = ' ';
				double _StrikePrice=0;
				lib.MonthDecode(Packet.Symbol.ToString().Trim(), ref _Commodity, ref _Maturity, ref _StrikePrice, ref _CP);
             
				// Hot Key的資料填入表單
				switch(Packet.Type)
				{
					case "B":
						radBuy.Checked = true;
						break;
					case "S":
						radSell.Checked = true;
						break;
				}
				for(int i=0;i<comComno.Items.Count;i++)
				{
					// FindStringExact
					if(_Commodity == ((DataRowView)comComno.Items[i]).Row["Com"].ToString())
					{
						comComno.SelectedIndex = i;
						break;
					}
				}
				for(int i=0;i<comMonth.Items.Count;i++)
				{
					if(_Maturity == ((DataRowView)comMonth.Items[i]).Row["Month"].ToString())
					{
						comMonth.SelectedIndex = i;
						break;
					}
				}
				if(comStrikePrice.Enabled)
				{
					for(int i=0;i<comStrikePrice.Items.Count;i++)
					{
						if(Convert.ToDecimal(_StrikePrice) == (decimal)((DataRowView)comStrikePrice.Items[i]).Row["StrikePrice"])
						{
							comStrikePrice.SelectedIndex = i;
							break;
						}
					}
				}
				if(comCP.Enabled)
				{
					if(_CP=='C')
					{
						// Index 0 is "C" and index 1 is "P", matching the order the items are
						// added in BRIVATIX7202_Load.
						comCP.SelectedIndex = 0;
					}
					else if(_CP=='P')
					{
						comCP.SelectedIndex = 1;
					}
				}
				if(Packet.Status.Trim()=="Market")
				{
					// Assigning Text selects by display string, so these strings must equal a
					// Display value in the OpenClose rows.
					comOpenClose.Text = "1:平倉";
				}
				else
				{
					comOpenClose.Text = "3:自動";
				}

				// Price and count are written last because the commodity handler clears them. An
				// empty count keeps the quantity already shown.
				txtPrice.Text = Packet.Price.Trim();
	            
				if(Packet.Count.Trim() != "")
				{
					txtQty.Text = Packet.Count.Trim();
				}
	            
				Rectangle	_btnGO = btnGO.RectangleToScreen(btnGO.ClientRectangle);
				Point _btnGO_Middle;
				// The mouse goes 10 pixels into the left side of the send button when a group with
				// more than one entry is visible, and otherwise near its right edge.
				if( (this.UcGroupAccount.combo_Group.Visible) && (UcGroupAccount.combo_Group.Items.Count>1) )
				{
					_btnGO_Middle = new Point(_btnGO.Left + 10, _btnGO.Top + 10);
				}
				else
				{
					_btnGO_Middle = new Point(_btnGO.Right - 15, _btnGO.Top + 10);
				}
				Cursor.Position = _btnGO_Middle;
			}
			base.OnRecvMessage(Packet);
			this.txtQty.Focus();
		}

		/// <summary>
		/// A right click opens the Qty dialog modally on the quantity box.
		/// </summary>
		private void txtQty_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				Qty q = new Qty(this.txtQty);
				q.ShowDialog();
			}
		}

		private void BRIVATIX7202_Activated(object sender, System.EventArgs e)
		{
			txtPrice.Focus();
		}

		// 按[Enter]時點選該Form Text全選
		private void txtPrice_Enter(object sender, System.EventArgs e)
		{
			((TextBox)sender).SelectAll();
		}

		public string Price
		{
			set
			{
				// The price is formatted for the current symbol, which is "" when GetSymbol cannot
				// build one, and the caret is moved to the end.
				txtPrice.Text = lib.GetQuotePrice(value, GetSymbol());
				txtPrice.SelectionStart = txtPrice.Text.Length;
			}
		}
		public string Quantity
		{
			set
			{
				txtQty.Text = value;
			}
			get
			{
				return txtQty.Text.Trim();
			}
		}
		public string BuySell
		{
			set
			{
				// Only "買" selects buy, and any other value selects sell.
				if(value=="買")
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

		public void Bid()
		{
			// btnGO_Click never reads its arguments, so nulls are passed.
			btnGO_Click(null, null);
		}

		private void txtPrice_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Forwards to an overload taking a flag, the current symbol and the key event.
			txtPrice_KeyDown(false, GetSymbol(), (TextBox)sender, e);
		}

		public string Symbol
		{
			// Unlike GetSymbol, this has no try/catch or null check, so a missing selection throws
			// to the caller.
			get
			{
				// 取得「商品」資訊
				char _CP = (char)((DataRowView)comComno.SelectedItem).Row["CP"];

				if(_CP == 'F')
				{	// 期貨
					return lib.MonthEncode(comComno.SelectedValue.ToString(), comMonth.SelectedValue.ToString(), "0", 'F');
				}
				else
				{	// 選擇權
					return lib.MonthEncode(comComno.SelectedValue.ToString(), 
						comMonth.SelectedValue.ToString(),
						comStrikePrice.SelectedValue.ToString(),
						Convert.ToChar(comCP.Text));
				}
			}
			set
			{
				// lib.SymbolHotKey receives the four product combos to set from the symbol.
				lib.SymbolHotKey(value, comComno, comMonth, comStrikePrice, comCP);
			}
		}

		public string Condition
		{
			set
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		public string Account
		{
			get
			{
				// Returns "" in group mode, which btnGO_Click treats as group ordering.
				return UcGroupAccount.combo_Actno.SelectedValue.ToString();
			}
		}

		public string SalesID
		{
			get
			{
				return ((DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString();
			}
		}

		private void comStrikePrice_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Refreshes from the current symbol, which may be "" while the option is incomplete.
			lib.SetB5BySymbol(this.GetSymbol () );
		}

		private void comCP_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lib.SetB5BySymbol(this.GetSymbol () );
		}
	}
}
