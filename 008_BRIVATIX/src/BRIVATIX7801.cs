namespace BRIVATIX
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// BRIVATIX7801 的摘要描述。
	/// </summary>
	public class BRIVATIX7801 : TBrivatixForm
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.Label lblMyIpAddress;

		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// The web-service call runs while the form is being built, so its delay or failure happens
		/// before the form is shown. The version text is the product version plus the last-write
		/// UTC time of BRIVATIX.exe, shifted by 8 hours. That path is relative and resolves against
		/// the current directory.
		/// </summary>
		public BRIVATIX7801()
		{
			InitializeComponent();
			

			// 更新 BRIVATIX 登入次數
			this.lblMyIpAddress.Text = Global.wsRouting.Update_BRIVATIX_Login_Log(Global.Trader.Id, Global.LocalIp, Application.ProductVersion +
				" @ " + System.IO.File.GetLastWriteTimeUtc("BRIVATIX.exe").AddHours(8).ToString("yy-MM-dd HH:mm")) + "-" + Global.LocalIp;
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
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblMyIpAddress = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(192, 224);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(56, 24);
			this.button1.TabIndex = 0;
			this.button1.Text = "關  閉";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(24, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(240, 176);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "關於";
			// 
			// lblMyIpAddress
			// 
			this.lblMyIpAddress.AutoSize = true;
			this.lblMyIpAddress.Location = new System.Drawing.Point(24, 224);
			this.lblMyIpAddress.Name = "lblMyIpAddress";
			this.lblMyIpAddress.Size = new System.Drawing.Size(0, 12);
			this.lblMyIpAddress.TabIndex = 2;
			// 
			// BRIVATIX7801
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.lblMyIpAddress);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button1);
			this.Name = "BRIVATIX7801";
			this.Text = "About";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}
	}
}
