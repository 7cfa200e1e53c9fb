/*
 * A narrow panel that edits a shared SyncharonizeSetting object. The run button toggles
 * s.SyncharonizeRun and tints the panel. The radio buttons write the direction ("O" or "S") and
 * the price kind (market or limit). Three NumberScroll text boxes copy their text into the tick,
 * group number and lot fields. On Load, the text-change handlers are hooked first and the controls
 * are then filled from the setting, so each assignment also flows back through the handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
	public class SynchronizeWizard : System.Windows.Forms.UserControl
	{
		#region Global 事件

		/// <summary>
		/// Backing delegate for RunClick, invoked at the end of every btnRun_Click toggle.
		/// </summary>
		private EventHandler handler;
		public event EventHandler RunClick
		{
			add {handler = (EventHandler) Delegate.Combine(handler, value);}
			remove {handler = (EventHandler) Delegate.Remove(handler, value);}
		}

		#endregion
		/// <summary>
		/// While running, the panel uses outside for same direction and inside for opposite
		/// direction.
		/// </summary>
		Color outside = Color.Orange;
		Color inside = Color.Orchid;

		private SyncharonizeSetting s;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.RadioButton rbnSame;
		private System.Windows.Forms.RadioButton rbnOpposite;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button btnRun;
		private System.Windows.Forms.RadioButton rbnMarket;
		private System.Windows.Forms.RadioButton rbnTick;

		private BRIVATIX.UserControls.CustomControls.NumberScroll nsTick;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		
		private BRIVATIX.UserControls.CustomControls.NumberScroll nsLotA;
		private System.Windows.Forms.Label label2;
		public BRIVATIX.UserControls.CustomControls.NumberScroll nsGroupNumber;
		private System.Windows.Forms.ComboBox cbxTm;
		private System.Windows.Forms.Label label4;


		public SynchronizeWizard(SyncharonizeSetting setting)
		{
			// 此為 Windows Form 設計師所需的呼叫。
			InitializeComponent();
				
			s = setting;
		}


		private void btnRun_Click(object sender, System.EventArgs e)
		{		
			Global.TraderStatisticsInfo["SynchronizeWizard"] = "1";
			// The button's FlatStyle is the on/off state: Standard means stopped and Popup means
			// running. Load sets Popup when the setting is already running.
			if (btnRun.FlatStyle == FlatStyle.Standard)
			{
				btnRun.Text = "停用";
				btnRun.FlatStyle = FlatStyle.Popup;


				// This Orange is overwritten at once by the direction colour below.
				this.BackColor = Color.Orange;
				s.SyncharonizeRun = true;

				if (s.SyncharonizeDirection == "O")
				{
					this.BackColor = inside;
				}
				else
				{
					this.BackColor = outside;
				}
			}
			else
			{
				btnRun.Text = "啟動";
				btnRun.FlatStyle = FlatStyle.Standard;

				this.BackColor = Control.DefaultBackColor;
				s.SyncharonizeRun = false;
			}	
			// The sender is btnRun and the EventArgs are null, so subscribers must read
			// s.SyncharonizeRun for the new state.
			if (handler != null)
				handler(btnRun, null);
		}

		private void txtQty_TextChanged(object sender, EventArgs e)
		{
			s.SyncharonizeTick = nsTick.txtQty.Text;
		}

		private void txtGroupNumber_TextChanged(object sender, EventArgs e)
		{
			s.SyncharonizeGroupNumber = nsGroupNumber.txtQty.Text;
		}

		private void txtLotA_TextChanged(object sender, EventArgs e)
		{
			s.SyncharonizeLot = nsLotA.txtQty.Text;
		}

		private void SynchronizeWizard_Load(object sender, System.EventArgs e)
		{		

			// Hooked before the text assignments at the end of Load, so those assignments write
			// their values back into s.
			nsTick.txtQty.TextChanged +=new EventHandler(txtQty_TextChanged);
			nsGroupNumber.txtQty.TextChanged +=new EventHandler(txtGroupNumber_TextChanged);
			nsLotA.txtQty.TextChanged +=new EventHandler(txtLotA_TextChanged);

			if (s.SyncharonizeRun)
			{
				btnRun.Text = "停用";
				btnRun.FlatStyle = FlatStyle.Popup;
				this.BackColor = Color.Orange;
			}

			// Setting Checked fires the CheckedChanged handlers, which write the direction back
			// into s.
			if (s.SyncharonizeDirection == "O")
			{
				rbnOpposite.Checked = true;
			}
			else
			{
				rbnSame.Checked = true;
			}


			// Any CP other than 'F' forces limit before the radio choice is made.
			if (s.Packet.CP != 'F')
			{
				s.SyncharonizeKind = Order.YOrder.LimitEnum.限價;
			}

			if (s.SyncharonizeKind == Order.YOrder.LimitEnum.市價)
			{
				rbnMarket.Checked = true;
			}
			else
			{
				rbnTick.Checked = true;
			}


			// This may disable market and check rbnTick, which unchecks rbnMarket and resets the
			// kind to limit through rbnMarket_CheckedChanged.
			ChangeExchange();	

			nsTick.scrollBarQty.Minimum = 0;
			nsTick.txtQty.Text = s.SyncharonizeTick;
			nsGroupNumber.txtQty.Text = s.SyncharonizeGroupNumber;
			nsLotA.txtQty.Text = s.SyncharonizeLot;
		}

		public void ChangeExchange()
		{
			// Single quotes are doubled to escape them for the DataTable.Select filter. Prefixing
			// with "" turns a null exchange into an empty string.
			DataRow[] dr = Global.DtExchange.Select(@"exchange_id = '" + ("" + s.Packet.Exchange).Replace("'", "''") + @"'");
			// When no row matches, market stays enabled. When order_type lacks the 市價 text, market
			// is disabled.
			if ((dr.Length != 0) && (dr[0]["order_type"].ToString().IndexOf(@"市價") < 0))
			{				
				rbnMarket.Enabled = false;
				rbnTick.Checked = true;
			}
		}

		private void rbnMarket_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbnMarket.Checked)
			{
				s.SyncharonizeKind = Order.YOrder.LimitEnum.市價;
			}
			else
			{
				s.SyncharonizeKind = Order.YOrder.LimitEnum.限價;
			}
		}

		private void rbnOpposite_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbnOpposite.Checked)
			{
				s.SyncharonizeDirection = "O";//反
			}
			else
			{
				s.SyncharonizeDirection = "S";//同
			}
		}

		/// <summary>
		/// Only recolours while running. The direction value itself is written by
		/// rbnOpposite_CheckedChanged, since both buttons fire on each switch.
		/// </summary>
		private void rbnSame_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbnSame.Checked)
			{
				if (s.SyncharonizeRun)
				{
					this.BackColor = outside;
				}
			}
			else//反向
			{
				if (s.SyncharonizeRun)
				{
					this.BackColor = inside;
				}
			}
		}

		#region 元件設計工具產生的程式碼 
		/// <summary> 
		/// 設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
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
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nsGroupNumber = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbxTm = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.nsLotA = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.label3 = new System.Windows.Forms.Label();
            this.nsTick = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            this.rbnTick = new System.Windows.Forms.RadioButton();
            this.rbnMarket = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rbnSame = new System.Windows.Forms.RadioButton();
            this.rbnOpposite = new System.Windows.Forms.RadioButton();
            this.btnRun = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nsGroupNumber);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.btnRun);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(60, 380);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "同步";
            // 
            // nsGroupNumber
            // 
            this.nsGroupNumber.Font = new System.Drawing.Font("新細明體", 9F);
            this.nsGroupNumber.Location = new System.Drawing.Point(2, 84);
            this.nsGroupNumber.Name = "nsGroupNumber";
            this.nsGroupNumber.Size = new System.Drawing.Size(55, 28);
            this.nsGroupNumber.TabIndex = 34;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label2.Location = new System.Drawing.Point(2, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 15);
            this.label2.TabIndex = 33;
            this.label2.Text = "同步編號";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbxTm);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.nsLotA);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.nsTick);
            this.groupBox3.Controls.Add(this.rbnTick);
            this.groupBox3.Controls.Add(this.rbnMarket);
            this.groupBox3.Location = new System.Drawing.Point(0, 212);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(60, 162);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "下單";
            // 
            // cbxTm
            // 
            this.cbxTm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTm.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbxTm.FormattingEnabled = true;
            this.cbxTm.Items.AddRange(new object[] {
            "ROD",
            "IOC",
            "FOK"});
            this.cbxTm.Location = new System.Drawing.Point(2, 181);
            this.cbxTm.Name = "cbxTm";
            this.cbxTm.Size = new System.Drawing.Size(56, 20);
            this.cbxTm.TabIndex = 38;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label4.Location = new System.Drawing.Point(3, 162);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 15);
            this.label4.TabIndex = 37;
            this.label4.Text = "委託種類";
            // 
            // nsLotA
            // 
            this.nsLotA.Font = new System.Drawing.Font("新細明體", 9F);
            this.nsLotA.Location = new System.Drawing.Point(2, 127);
            this.nsLotA.Name = "nsLotA";
            this.nsLotA.Size = new System.Drawing.Size(55, 28);
            this.nsLotA.TabIndex = 32;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label3.Location = new System.Drawing.Point(9, 109);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 15);
            this.label3.TabIndex = 29;
            this.label3.Text = "口數";
            // 
            // nsTick
            // 
            this.nsTick.Font = new System.Drawing.Font("新細明體", 9F);
            this.nsTick.Location = new System.Drawing.Point(2, 78);
            this.nsTick.Name = "nsTick";
            this.nsTick.Size = new System.Drawing.Size(55, 28);
            this.nsTick.TabIndex = 20;
            // 
            // rbnTick
            // 
            this.rbnTick.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbnTick.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.rbnTick.Location = new System.Drawing.Point(4, 49);
            this.rbnTick.Name = "rbnTick";
            this.rbnTick.Size = new System.Drawing.Size(53, 30);
            this.rbnTick.TabIndex = 21;
            this.rbnTick.TabStop = true;
            this.rbnTick.Text = "成交價±";
            this.rbnTick.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbnTick.UseVisualStyleBackColor = true;
            // 
            // rbnMarket
            // 
            this.rbnMarket.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbnMarket.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.rbnMarket.Location = new System.Drawing.Point(4, 16);
            this.rbnMarket.Name = "rbnMarket";
            this.rbnMarket.Size = new System.Drawing.Size(53, 30);
            this.rbnMarket.TabIndex = 22;
            this.rbnMarket.TabStop = true;
            this.rbnMarket.Text = "市價";
            this.rbnMarket.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbnMarket.UseVisualStyleBackColor = true;
            this.rbnMarket.CheckedChanged += new System.EventHandler(this.rbnMarket_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rbnSame);
            this.groupBox4.Controls.Add(this.rbnOpposite);
            this.groupBox4.Location = new System.Drawing.Point(0, 116);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(60, 93);
            this.groupBox4.TabIndex = 19;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "方向";
            // 
            // rbnSame
            // 
            this.rbnSame.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbnSame.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.rbnSame.Location = new System.Drawing.Point(13, 18);
            this.rbnSame.Name = "rbnSame";
            this.rbnSame.Size = new System.Drawing.Size(35, 30);
            this.rbnSame.TabIndex = 8;
            this.rbnSame.TabStop = true;
            this.rbnSame.Text = "同向";
            this.rbnSame.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbnSame.UseVisualStyleBackColor = true;
            this.rbnSame.CheckedChanged += new System.EventHandler(this.rbnSame_CheckedChanged);
            // 
            // rbnOpposite
            // 
            this.rbnOpposite.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbnOpposite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.rbnOpposite.Location = new System.Drawing.Point(13, 53);
            this.rbnOpposite.Name = "rbnOpposite";
            this.rbnOpposite.Size = new System.Drawing.Size(35, 30);
            this.rbnOpposite.TabIndex = 9;
            this.rbnOpposite.TabStop = true;
            this.rbnOpposite.Text = "反向";
            this.rbnOpposite.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbnOpposite.UseVisualStyleBackColor = true;
            this.rbnOpposite.CheckedChanged += new System.EventHandler(this.rbnOpposite_CheckedChanged);
            // 
            // btnRun
            // 
            this.btnRun.BackColor = System.Drawing.SystemColors.Control;
            this.btnRun.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new System.Drawing.Point(5, 17);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(50, 34);
            this.btnRun.TabIndex = 8;
            this.btnRun.Text = "啟動";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-6, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(201, 12);
            this.label1.TabIndex = 26;
            this.label1.Text = "-------------------------------------------------";
            // 
            // SynchronizeWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "SynchronizeWizard";
            this.Size = new System.Drawing.Size(60, 380);
            this.Load += new System.EventHandler(this.SynchronizeWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
