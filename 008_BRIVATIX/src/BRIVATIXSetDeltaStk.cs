/*
 * Lets the user pick strike prices for four option legs and an order ratio, then passes them back
 * to the form that opened it. Each time the form is activated it rounds the index level Global.S
 * to the nearest hundred, stores it in Sv, and refills the four offset lists. Each list's
 * selection handler writes Sv plus its offset into the matching strike label. The auto check box
 * locks the four lists to fixed offsets and records that choice in Global.AutoStk, which the next
 * activation reads back. OK sends the four labels, joined by "|", in a "Quote" packet addressed to
 * CallFrmID.
 */
namespace BRIVATIX
{
	using System;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;


	/// <summary>
	/// BRIVATIXSetDeltaStk 的摘要描述。
	/// </summary>
	public class BRIVATIXSetDeltaStk : TBrivatixForm
	{
		private System.Windows.Forms.Label label_BuyCall;
		private System.Windows.Forms.Panel panel_Buy;
		private System.Windows.Forms.Panel panel_Sell;
		private System.Windows.Forms.Label label_SellPut;
		private System.Windows.Forms.Label label_BuyPut;
		private System.Windows.Forms.Label label_SellCall;
		private System.Windows.Forms.ComboBox comboBuyCall;
		private System.Windows.Forms.ComboBox comboSellPut;
		private System.Windows.Forms.ComboBox comboBuyPut;
		private System.Windows.Forms.ComboBox comboSellCall;
		private System.Windows.Forms.GroupBox groupStkSet;
		private System.Windows.Forms.Button buttOk;
		private System.Windows.Forms.GroupBox groupFITXPrice;
		private System.Windows.Forms.Label label_FITX;
		private System.Windows.Forms.Label FITX_Price;
		private System.Windows.Forms.Label BuyCallStk;
		private System.Windows.Forms.Label SellPutStk;
		private System.Windows.Forms.Label BuyPutStk;
		private System.Windows.Forms.Label SellCallStk;
		private System.Windows.Forms.CheckBox checkStkAuto;
		private System.Windows.Forms.GroupBox groupOrderX;
		private System.Windows.Forms.TextBox textOrderX;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// At-the-money strike: Global.S rounded to a multiple of 100. Every combo handler adds its
		/// offset to this value.
		/// </summary>
		private int Sv;
		/// <summary>
		/// Form ID put on the outgoing packet so that Global.frmMain routes the chosen strikes back
		/// to the caller.
		/// </summary>
		private string CallFrmID = "";
		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// frmID is the ID of the form that should receive the strikes when OK is pressed.
		/// </summary>
		public BRIVATIXSetDeltaStk(string frmID)
		{
			InitializeComponent();
			this.CallFrmID = frmID;
		}	

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region 設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
            this.label_BuyCall = new System.Windows.Forms.Label();
            this.panel_Buy = new System.Windows.Forms.Panel();
            this.comboSellPut = new System.Windows.Forms.ComboBox();
            this.label_SellPut = new System.Windows.Forms.Label();
            this.comboBuyCall = new System.Windows.Forms.ComboBox();
            this.panel_Sell = new System.Windows.Forms.Panel();
            this.label_SellCall = new System.Windows.Forms.Label();
            this.comboSellCall = new System.Windows.Forms.ComboBox();
            this.comboBuyPut = new System.Windows.Forms.ComboBox();
            this.label_BuyPut = new System.Windows.Forms.Label();
            this.groupStkSet = new System.Windows.Forms.GroupBox();
            this.buttOk = new System.Windows.Forms.Button();
            this.groupFITXPrice = new System.Windows.Forms.GroupBox();
            this.label_FITX = new System.Windows.Forms.Label();
            this.FITX_Price = new System.Windows.Forms.Label();
            this.BuyCallStk = new System.Windows.Forms.Label();
            this.SellPutStk = new System.Windows.Forms.Label();
            this.BuyPutStk = new System.Windows.Forms.Label();
            this.SellCallStk = new System.Windows.Forms.Label();
            this.checkStkAuto = new System.Windows.Forms.CheckBox();
            this.groupOrderX = new System.Windows.Forms.GroupBox();
            this.textOrderX = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel_Buy.SuspendLayout();
            this.panel_Sell.SuspendLayout();
            this.groupStkSet.SuspendLayout();
            this.groupFITXPrice.SuspendLayout();
            this.groupOrderX.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_BuyCall
            // 
            this.label_BuyCall.AutoSize = true;
            this.label_BuyCall.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_BuyCall.Location = new System.Drawing.Point(16, 8);
            this.label_BuyCall.Name = "label_BuyCall";
            this.label_BuyCall.Size = new System.Drawing.Size(75, 23);
            this.label_BuyCall.TabIndex = 0;
            this.label_BuyCall.Text = "BuyCall";
            // 
            // panel_Buy
            // 
            this.panel_Buy.BackColor = System.Drawing.Color.Pink;
            this.panel_Buy.Controls.Add(this.comboSellPut);
            this.panel_Buy.Controls.Add(this.label_BuyCall);
            this.panel_Buy.Controls.Add(this.label_SellPut);
            this.panel_Buy.Controls.Add(this.comboBuyCall);
            this.panel_Buy.Controls.Add(this.BuyCallStk);
            this.panel_Buy.Controls.Add(this.SellPutStk);
            this.panel_Buy.Location = new System.Drawing.Point(8, 40);
            this.panel_Buy.Name = "panel_Buy";
            this.panel_Buy.Size = new System.Drawing.Size(224, 64);
            this.panel_Buy.TabIndex = 1;
            // 
            // comboSellPut
            // 
            this.comboSellPut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSellPut.Location = new System.Drawing.Point(96, 32);
            this.comboSellPut.Name = "comboSellPut";
            this.comboSellPut.Size = new System.Drawing.Size(64, 20);
            this.comboSellPut.TabIndex = 4;
            this.comboSellPut.SelectedIndexChanged += new System.EventHandler(this.comboSellPut_SelectedIndexChanged);
            // 
            // label_SellPut
            // 
            this.label_SellPut.AutoSize = true;
            this.label_SellPut.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_SellPut.Location = new System.Drawing.Point(16, 32);
            this.label_SellPut.Name = "label_SellPut";
            this.label_SellPut.Size = new System.Drawing.Size(71, 23);
            this.label_SellPut.TabIndex = 3;
            this.label_SellPut.Text = "SellPut";
            // 
            // comboBuyCall
            // 
            this.comboBuyCall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBuyCall.Location = new System.Drawing.Point(96, 8);
            this.comboBuyCall.Name = "comboBuyCall";
            this.comboBuyCall.Size = new System.Drawing.Size(64, 20);
            this.comboBuyCall.TabIndex = 3;
            this.comboBuyCall.SelectedIndexChanged += new System.EventHandler(this.comboBuyCall_SelectedIndexChanged);
            // 
            // panel_Sell
            // 
            this.panel_Sell.BackColor = System.Drawing.Color.LightBlue;
            this.panel_Sell.Controls.Add(this.label_SellCall);
            this.panel_Sell.Controls.Add(this.comboSellCall);
            this.panel_Sell.Controls.Add(this.comboBuyPut);
            this.panel_Sell.Controls.Add(this.label_BuyPut);
            this.panel_Sell.Controls.Add(this.BuyPutStk);
            this.panel_Sell.Controls.Add(this.SellCallStk);
            this.panel_Sell.Location = new System.Drawing.Point(8, 104);
            this.panel_Sell.Name = "panel_Sell";
            this.panel_Sell.Size = new System.Drawing.Size(224, 64);
            this.panel_Sell.TabIndex = 2;
            // 
            // label_SellCall
            // 
            this.label_SellCall.AutoSize = true;
            this.label_SellCall.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_SellCall.Location = new System.Drawing.Point(16, 32);
            this.label_SellCall.Name = "label_SellCall";
            this.label_SellCall.Size = new System.Drawing.Size(74, 23);
            this.label_SellCall.TabIndex = 4;
            this.label_SellCall.Text = "SellCall";
            // 
            // comboSellCall
            // 
            this.comboSellCall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSellCall.Location = new System.Drawing.Point(96, 32);
            this.comboSellCall.Name = "comboSellCall";
            this.comboSellCall.Size = new System.Drawing.Size(64, 20);
            this.comboSellCall.TabIndex = 6;
            this.comboSellCall.SelectedIndexChanged += new System.EventHandler(this.comboSellCall_SelectedIndexChanged);
            // 
            // comboBuyPut
            // 
            this.comboBuyPut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBuyPut.Location = new System.Drawing.Point(96, 8);
            this.comboBuyPut.Name = "comboBuyPut";
            this.comboBuyPut.Size = new System.Drawing.Size(64, 20);
            this.comboBuyPut.TabIndex = 5;
            this.comboBuyPut.SelectedIndexChanged += new System.EventHandler(this.comboBuyPut_SelectedIndexChanged);
            // 
            // label_BuyPut
            // 
            this.label_BuyPut.AutoSize = true;
            this.label_BuyPut.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_BuyPut.Location = new System.Drawing.Point(16, 8);
            this.label_BuyPut.Name = "label_BuyPut";
            this.label_BuyPut.Size = new System.Drawing.Size(72, 23);
            this.label_BuyPut.TabIndex = 3;
            this.label_BuyPut.Text = "BuyPut";
            // 
            // groupStkSet
            // 
            this.groupStkSet.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.groupStkSet.Controls.Add(this.checkStkAuto);
            this.groupStkSet.Controls.Add(this.panel_Sell);
            this.groupStkSet.Controls.Add(this.panel_Buy);
            this.groupStkSet.Location = new System.Drawing.Point(0, 0);
            this.groupStkSet.Name = "groupStkSet";
            this.groupStkSet.Size = new System.Drawing.Size(240, 176);
            this.groupStkSet.TabIndex = 3;
            this.groupStkSet.TabStop = false;
            this.groupStkSet.Text = "商品履約價設定";
            // 
            // buttOk
            // 
            this.buttOk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttOk.Location = new System.Drawing.Point(424, 144);
            this.buttOk.Name = "buttOk";
            this.buttOk.Size = new System.Drawing.Size(56, 24);
            this.buttOk.TabIndex = 4;
            this.buttOk.Text = "確定";
            this.buttOk.Click += new System.EventHandler(this.buttOk_Click);
            // 
            // groupFITXPrice
            // 
            this.groupFITXPrice.Controls.Add(this.label_FITX);
            this.groupFITXPrice.Controls.Add(this.FITX_Price);
            this.groupFITXPrice.Location = new System.Drawing.Point(240, 0);
            this.groupFITXPrice.Name = "groupFITXPrice";
            this.groupFITXPrice.Size = new System.Drawing.Size(240, 40);
            this.groupFITXPrice.TabIndex = 5;
            this.groupFITXPrice.TabStop = false;
            this.groupFITXPrice.Text = "指數價平揭示";
            // 
            // label_FITX
            // 
            this.label_FITX.AutoSize = true;
            this.label_FITX.Location = new System.Drawing.Point(8, 16);
            this.label_FITX.Name = "label_FITX";
            this.label_FITX.Size = new System.Drawing.Size(64, 18);
            this.label_FITX.TabIndex = 6;
            this.label_FITX.Text = "標的指數 : ";
            // 
            // FITX_Price
            // 
            this.FITX_Price.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FITX_Price.ForeColor = System.Drawing.Color.Red;
            this.FITX_Price.Location = new System.Drawing.Point(112, 12);
            this.FITX_Price.Name = "FITX_Price";
            this.FITX_Price.TabIndex = 6;
            this.FITX_Price.Text = "FITX";
            // 
            // BuyCallStk
            // 
            this.BuyCallStk.AutoSize = true;
            this.BuyCallStk.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BuyCallStk.Location = new System.Drawing.Point(168, 10);
            this.BuyCallStk.Name = "BuyCallStk";
            this.BuyCallStk.Size = new System.Drawing.Size(40, 21);
            this.BuyCallStk.TabIndex = 6;
            this.BuyCallStk.Text = "6400";
            // 
            // SellPutStk
            // 
            this.SellPutStk.AutoSize = true;
            this.SellPutStk.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SellPutStk.Location = new System.Drawing.Point(168, 34);
            this.SellPutStk.Name = "SellPutStk";
            this.SellPutStk.Size = new System.Drawing.Size(40, 21);
            this.SellPutStk.TabIndex = 7;
            this.SellPutStk.Text = "6400";
            // 
            // BuyPutStk
            // 
            this.BuyPutStk.AutoSize = true;
            this.BuyPutStk.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BuyPutStk.Location = new System.Drawing.Point(168, 10);
            this.BuyPutStk.Name = "BuyPutStk";
            this.BuyPutStk.Size = new System.Drawing.Size(40, 21);
            this.BuyPutStk.TabIndex = 7;
            this.BuyPutStk.Text = "6400";
            // 
            // SellCallStk
            // 
            this.SellCallStk.AutoSize = true;
            this.SellCallStk.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SellCallStk.Location = new System.Drawing.Point(168, 34);
            this.SellCallStk.Name = "SellCallStk";
            this.SellCallStk.Size = new System.Drawing.Size(40, 21);
            this.SellCallStk.TabIndex = 7;
            this.SellCallStk.Text = "6400";
            // 
            // checkStkAuto
            // 
            this.checkStkAuto.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkStkAuto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkStkAuto.Location = new System.Drawing.Point(96, 16);
            this.checkStkAuto.Name = "checkStkAuto";
            this.checkStkAuto.Size = new System.Drawing.Size(136, 24);
            this.checkStkAuto.TabIndex = 3;
            this.checkStkAuto.Text = "履約價價平自動定義";
            this.checkStkAuto.CheckedChanged += new System.EventHandler(this.checkStkAuto_CheckedChanged);
            // 
            // groupOrderX
            // 
            this.groupOrderX.Controls.Add(this.label1);
            this.groupOrderX.Controls.Add(this.textOrderX);
            this.groupOrderX.Location = new System.Drawing.Point(240, 40);
            this.groupOrderX.Name = "groupOrderX";
            this.groupOrderX.Size = new System.Drawing.Size(240, 88);
            this.groupOrderX.TabIndex = 6;
            this.groupOrderX.TabStop = false;
            this.groupOrderX.Text = "委託比例";
            // 
            // textOrderX
            // 
            this.textOrderX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textOrderX.Font = new System.Drawing.Font("Verdana", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textOrderX.ForeColor = System.Drawing.Color.Crimson;
            this.textOrderX.Location = new System.Drawing.Point(80, 24);
            this.textOrderX.Name = "textOrderX";
            this.textOrderX.Size = new System.Drawing.Size(88, 50);
            this.textOrderX.TabIndex = 0;
            this.textOrderX.Text = "100";
            this.textOrderX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(176, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 33);
            this.label1.TabIndex = 1;
            this.label1.Text = "%";
            // 
            // BRIVATIXSetDeltaStk
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(480, 177);
            this.Controls.Add(this.groupOrderX);
            this.Controls.Add(this.groupFITXPrice);
            this.Controls.Add(this.buttOk);
            this.Controls.Add(this.groupStkSet);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BRIVATIXSetDeltaStk";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BRIVATIX[交易策略-Delta調整]";
            this.Activated += new System.EventHandler(this.BRIVATIXSetDeltaStk_Activated);
            this.panel_Buy.ResumeLayout(false);
            this.panel_Sell.ResumeLayout(false);
            this.groupStkSet.ResumeLayout(false);
            this.groupFITXPrice.ResumeLayout(false);
            this.groupOrderX.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs on every activation, not just the first, so refocusing the form rebuilds the lists
		/// and resets manual picks to "--".
		/// </summary>
		private void BRIVATIXSetDeltaStk_Activated(object sender, System.EventArgs e)
		{			
			DataView dv = new DataView(Global.DsCommodity.Tables[0],"SubString(commodity,1,3)='TXO' and cp='C' and month='" + Global.Opt1stYearMonth + "'", "", DataViewRowState.CurrentRows);
			FITX_Price.Text = Global.S.ToString();
			// Convert.ToInt16 rounds to the nearest integer and sends .5 to the even value. For
			// example, S=6437 gives 64.37, then 64, then 6400, and S=6450 gives 64.5, then 64,
			// then 6400.
			this.Sv = Convert.ToInt16(Global.S/100d) * 100;
			string StkPrc = Convert.ToString(Convert.ToInt16(Global.S/100d) * 100);
			// Clearing a list sets its SelectedIndex to -1. Setting index 4 below then always
			// raises SelectedIndexChanged, even if 4 was the index before.
			this.comboBuyCall.Items.Clear();
			this.comboBuyCall.Items.Add("-400");
			this.comboBuyCall.Items.Add("-300");
			this.comboBuyCall.Items.Add("-200");
			this.comboBuyCall.Items.Add("-100");
			this.comboBuyCall.Items.Add("--");
			this.comboBuyCall.Items.Add("+100");
			this.comboBuyCall.Items.Add("+200");
			this.comboBuyCall.Items.Add("+300");
			this.comboBuyCall.Items.Add("+400");

			this.comboBuyPut.Items.Clear();
			this.comboBuyPut.Items.Add("-400");
			this.comboBuyPut.Items.Add("-300");
			this.comboBuyPut.Items.Add("-200");
			this.comboBuyPut.Items.Add("-100");
			this.comboBuyPut.Items.Add("--");
			this.comboBuyPut.Items.Add("+100");
			this.comboBuyPut.Items.Add("+200");
			this.comboBuyPut.Items.Add("+300");
			this.comboBuyPut.Items.Add("+400");

			this.comboSellCall.Items.Clear();
			this.comboSellCall.Items.Add("-400");
			this.comboSellCall.Items.Add("-300");
			this.comboSellCall.Items.Add("-200");
			this.comboSellCall.Items.Add("-100");
			this.comboSellCall.Items.Add("--");
			this.comboSellCall.Items.Add("+100");
			this.comboSellCall.Items.Add("+200");
			this.comboSellCall.Items.Add("+300");
			this.comboSellCall.Items.Add("+400");

			this.comboSellPut.Items.Clear();
			this.comboSellPut.Items.Add("-400");
			this.comboSellPut.Items.Add("-300");
			this.comboSellPut.Items.Add("-200");
			this.comboSellPut.Items.Add("-100");
			this.comboSellPut.Items.Add("--");
			this.comboSellPut.Items.Add("+100");
			this.comboSellPut.Items.Add("+200");
			this.comboSellPut.Items.Add("+300");
			this.comboSellPut.Items.Add("+400");

			// Index 4 is "--", the zero offset, so each strike label starts at Sv.
			this.comboBuyCall.SelectedIndex = 4;
			this.comboBuyPut.SelectedIndex = 4;
			this.comboSellCall.SelectedIndex = 4;
			this.comboSellPut.SelectedIndex = 4;

			// Sets the labels directly as well, to StkPrc, which is the same value as Sv.
			this.BuyCallStk.Text = StkPrc;
			this.BuyPutStk.Text  = StkPrc;
			this.SellCallStk.Text = StkPrc;
			this.SellPutStk.Text = StkPrc;			

			// This must come after the items are added, because the CheckedChanged handler selects
			// entries by index. If the box is already checked, no event is raised, so the handler
			// is called directly to reapply the fixed selections.
			if (Global.AutoStk == "A")
			{
				this.checkStkAuto.Checked = true;
				checkStkAuto_CheckedChanged(this, EventArgs.Empty);
			}		

		}

		/// <summary>
		/// If the ratio text is not numeric, the form stays open with focus on the ratio box so the
		/// user can correct it. Otherwise it is disposed after the packet is sent.
		/// </summary>
		private void buttOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				ReturnCallFrm();
			}
			catch (FormatException)
			{
				MessageBox.Show("委託比例必須為數字");
				this.textOrderX.Focus();
				return;
			}
			this.Dispose();
			this.Close();
		}

		/// <summary>
		/// NewOrderX is stored before OpenForm is called, so the receiving form can already read
		/// the new ratio when it handles the packet. Convert.ToInt16 throws FormatException for
		/// non-numeric text, and buttOk_Click catches that. The symbol order is
		/// BuyCall|SellPut|BuyPut|SellCall. With Sv=6400 in auto mode it reads
		/// "6400|6200|6500|6500".
		/// </summary>
		public void ReturnCallFrm()
		{
			Global.NewOrderX = Convert.ToInt16(this.textOrderX.Text);
			TMessagePacket pak= new TMessagePacket();
			string str = BuyCallStk.Text.Trim() + "|" + SellPutStk.Text.Trim() + "|" + BuyPutStk.Text.Trim() + "|" + SellCallStk.Text.Trim();
			pak.FormID  = CallFrmID;
			pak.Symbol = str;
			pak.Status="Quote";
			Global.frmMain.OpenForm(pak);
		}

		/// <summary>
		/// Maps the chosen offset text to Sv plus that offset. The default branch handles empty
		/// text during clearing and any unlisted text, giving plain Sv. The other three handlers
		/// follow the same pattern for their own leg.
		/// </summary>
		private void comboBuyCall_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
			switch(comboBuyCall.Text.Trim())
			{
				case "-400":
					this.BuyCallStk.Text = Convert.ToString((this.Sv - 400)); break;
				case "-300":
					this.BuyCallStk.Text = Convert.ToString((this.Sv - 300)); break;
				case "-200":
					this.BuyCallStk.Text = Convert.ToString((this.Sv - 200)); break;
				case "-100":
					this.BuyCallStk.Text = Convert.ToString((this.Sv - 100)); break;
				case "--":	
					this.BuyCallStk.Text = Convert.ToString((this.Sv)); break;
				case "+100":
					this.BuyCallStk.Text = Convert.ToString((this.Sv + 100)); break;
				case "+200":
					this.BuyCallStk.Text = Convert.ToString((this.Sv + 200)); break;
				case "+300":
					this.BuyCallStk.Text = Convert.ToString((this.Sv + 300)); break;
				case "+400":
					this.BuyCallStk.Text = Convert.ToString((this.Sv + 400)); break;
				default :
					this.BuyCallStk.Text = Convert.ToString((this.Sv)); break;
			}
		}

		/// <summary>
		/// Same offset mapping, written to the SellPut strike label.
		/// </summary>
		private void comboSellPut_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(comboSellPut.Text.Trim())
			{
				case "-400":
					this.SellPutStk.Text  = Convert.ToString((this.Sv - 400)); break;
				case "-300":
					this.SellPutStk.Text  = Convert.ToString((this.Sv - 300)); break;
				case "-200":
					this.SellPutStk.Text  = Convert.ToString((this.Sv - 200)); break;
				case "-100":
					this.SellPutStk.Text  = Convert.ToString((this.Sv - 100)); break;
				case "--":	
					this.SellPutStk.Text  = Convert.ToString((this.Sv)); break;
				case "+100":
					this.SellPutStk.Text  = Convert.ToString((this.Sv + 100)); break;
				case "+200":
					this.SellPutStk.Text  = Convert.ToString((this.Sv + 200)); break;
				case "+300":
					this.SellPutStk.Text  = Convert.ToString((this.Sv + 300)); break;
				case "+400":
					this.SellPutStk.Text  = Convert.ToString((this.Sv + 400)); break;
				default :
					this.SellPutStk.Text  = Convert.ToString((this.Sv)); break;
			}
		}

		/// <summary>
		/// Same offset mapping, written to the BuyPut strike label.
		/// </summary>
		private void comboBuyPut_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(comboBuyPut.Text.Trim())
			{
				case "-400":
					this.BuyPutStk.Text  = Convert.ToString((this.Sv - 400)); break;
				case "-300":
					this.BuyPutStk.Text  = Convert.ToString((this.Sv - 300)); break;
				case "-200":
					this.BuyPutStk.Text  = Convert.ToString((this.Sv - 200)); break;
				case "-100":
					this.BuyPutStk.Text  = Convert.ToString((this.Sv - 100)); break;
				case "--":	
					this.BuyPutStk.Text  = Convert.ToString((this.Sv)); break;
				case "+100":
					this.BuyPutStk.Text  = Convert.ToString((this.Sv + 100)); break;
				case "+200":
					this.BuyPutStk.Text  = Convert.ToString((this.Sv + 200)); break;
				case "+300":
					this.BuyPutStk.Text  = Convert.ToString((this.Sv + 300)); break;
				case "+400":
					this.BuyPutStk.Text  = Convert.ToString((this.Sv + 400)); break;
				default :
					this.BuyPutStk.Text  = Convert.ToString((this.Sv)); break;
			}
		}

		/// <summary>
		/// Same offset mapping, written to the SellCall strike label.
		/// </summary>
		private void comboSellCall_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(comboSellCall.Text.Trim())
			{
				case "-400":
					this.SellCallStk.Text = Convert.ToString((this.Sv - 400)); break;
				case "-300":
					this.SellCallStk.Text = Convert.ToString((this.Sv - 300)); break;
				case "-200":
					this.SellCallStk.Text = Convert.ToString((this.Sv - 200)); break;
				case "-100":
					this.SellCallStk.Text = Convert.ToString((this.Sv - 100)); break;
				case "--":	
					this.SellCallStk.Text = Convert.ToString((this.Sv)); break;
				case "+100":
					this.SellCallStk.Text = Convert.ToString((this.Sv + 100) ); break;
				case "+200":
					this.SellCallStk.Text = Convert.ToString((this.Sv + 200)); break;
				case "+300":
					this.SellCallStk.Text = Convert.ToString((this.Sv + 300)); break;
				case "+400":
					this.SellCallStk.Text = Convert.ToString((this.Sv + 400)); break;
				default :
					this.SellCallStk.Text = Convert.ToString((this.Sv)); break;
			}
		}

		/// <summary>
		/// Changing the selected indexes raises each combo's handler, which updates the strike
		/// labels before the lists are disabled.
		/// </summary>
		private void checkStkAuto_CheckedChanged(object sender, System.EventArgs e)
		{			
			if (checkStkAuto.Checked == true)
			{
				// Auto offsets by index: BuyCall 4 ("--"), SellPut 2 ("-200"), BuyPut 5 ("+100"),
				// SellCall 5 ("+100"). With Sv=6400 this gives 6400, 6200, 6500 and 6500.
				comboBuyCall.SelectedIndex = 4;
				comboSellPut.SelectedIndex = 2;
				comboBuyPut.SelectedIndex = 5;
				comboSellCall.SelectedIndex = 5;

				comboBuyCall.Enabled = false;
				comboSellPut.Enabled = false;
				comboBuyPut.Enabled = false;
				comboSellCall.Enabled = false;
				// Saved globally so that the next activation of this form re-enters auto mode.
				Global.AutoStk = "A";
			}
			else if (checkStkAuto.Checked == false)
			{
				// Turning auto off puts every leg back at the zero offset and lets the user choose
				// again.
				comboBuyCall.SelectedIndex = 4;
				comboBuyPut.SelectedIndex = 4;
				comboSellCall.SelectedIndex = 4;
				comboSellPut.SelectedIndex = 4;

				comboBuyCall.Enabled = true;
				comboSellPut.Enabled = true;
				comboBuyPut.Enabled = true;
				comboSellCall.Enabled = true;
				Global.AutoStk = "N"; 
			}
		}
	}
}
