/*
 * A fixed-size dialog that changes the current trader's password through the routing web service.
 * OK checks that the new and confirm entries match, then fetches the stored password with action
 * "G" and compares it to strHash of the old entry. Only then does it send strHash of the new entry
 * with action "S". Exit is the form's cancel button and closes without any service call.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BRIVATIX;
using BRIVATIX.Initial;

namespace BRIVATIX
{
	/// <summary>
	/// BRIVATIX7802 的摘要描述。
	/// </summary>
	public class BRIVATIX7802 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btn_Exit;
		private System.Windows.Forms.TextBox txtPasswordOld;
		private System.Windows.Forms.TextBox txtPasswordNew;
		private System.Windows.Forms.TextBox txtPasswordConfirm;
		private System.Windows.Forms.Button btn_OK;
		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BRIVATIX7802()
		{
			//
			// Windows 窗體設計工具支援的必要項
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清除任何使用中的資源。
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

		#region Windows 窗體設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.txtPasswordOld = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtPasswordNew = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtPasswordConfirm = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btn_Exit = new System.Windows.Forms.Button();
			this.btn_OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtPasswordOld
			// 
			this.txtPasswordOld.Location = new System.Drawing.Point(100, 12);
			this.txtPasswordOld.MaxLength = 16;
			this.txtPasswordOld.Name = "txtPasswordOld";
			this.txtPasswordOld.PasswordChar = '*';
			this.txtPasswordOld.Size = new System.Drawing.Size(88, 22);
			this.txtPasswordOld.TabIndex = 1;
			this.txtPasswordOld.Text = "";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.SystemColors.Control;
			this.label2.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.label2.ForeColor = System.Drawing.Color.Black;
			this.label2.Location = new System.Drawing.Point(20, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 18);
			this.label2.TabIndex = 4;
			this.label2.Text = "舊　密　碼";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// txtPasswordNew
			// 
			this.txtPasswordNew.Location = new System.Drawing.Point(100, 56);
			this.txtPasswordNew.MaxLength = 16;
			this.txtPasswordNew.Name = "txtPasswordNew";
			this.txtPasswordNew.PasswordChar = '*';
			this.txtPasswordNew.Size = new System.Drawing.Size(88, 22);
			this.txtPasswordNew.TabIndex = 2;
			this.txtPasswordNew.Text = "";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(20, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 18);
			this.label1.TabIndex = 6;
			this.label1.Text = "新　密　碼";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// txtPasswordConfirm
			// 
			this.txtPasswordConfirm.Location = new System.Drawing.Point(100, 96);
			this.txtPasswordConfirm.MaxLength = 16;
			this.txtPasswordConfirm.Name = "txtPasswordConfirm";
			this.txtPasswordConfirm.PasswordChar = '*';
			this.txtPasswordConfirm.Size = new System.Drawing.Size(88, 22);
			this.txtPasswordConfirm.TabIndex = 3;
			this.txtPasswordConfirm.Text = "";
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.SystemColors.Control;
			this.label3.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.label3.ForeColor = System.Drawing.Color.Black;
			this.label3.Location = new System.Drawing.Point(20, 100);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 18);
			this.label3.TabIndex = 8;
			this.label3.Text = "確 認 密 碼";
			this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// btn_Exit
			// 
			this.btn_Exit.BackColor = System.Drawing.Color.SteelBlue;
			this.btn_Exit.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn_Exit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Exit.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btn_Exit.Location = new System.Drawing.Point(124, 136);
			this.btn_Exit.Name = "btn_Exit";
			this.btn_Exit.Size = new System.Drawing.Size(64, 24);
			this.btn_Exit.TabIndex = 5;
			this.btn_Exit.Text = "離  開";
			// 
			// btn_OK
			// 
			this.btn_OK.BackColor = System.Drawing.Color.SteelBlue;
			this.btn_OK.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn_OK.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btn_OK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.btn_OK.Location = new System.Drawing.Point(20, 136);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(64, 24);
			this.btn_OK.TabIndex = 4;
			this.btn_OK.Text = "確   認";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// BRIVATIX7802
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.CancelButton = this.btn_Exit;
			this.ClientSize = new System.Drawing.Size(208, 181);
			this.Controls.Add(this.btn_Exit);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.txtPasswordConfirm);
			this.Controls.Add(this.txtPasswordNew);
			this.Controls.Add(this.txtPasswordOld);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "BRIVATIX7802";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "BRIVATIX[7802]變更密碼";
			this.ResumeLayout(false);

		}
		#endregion

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			// Both sides are trimmed, so leading or trailing spaces never cause a mismatch. This
			// check runs before any service call.
			if(txtPasswordNew.Text.Trim()!=txtPasswordConfirm.Text.Trim())
			{
				MessageBox.Show("確認密碼錯誤!!","注意",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				txtPasswordNew.Focus();
				return;
			}
			// The empty Password value is only a placeholder for the "G" request. The reply is
			// compared to strHash of the typed old password, so the stored value must be in that
			// hashed form.
			object oPassword =Global.wsRouting.InvokeServiceReturnString(
				new string[]{"ServiceName","ActionCode","TraderKey","Password"},
				new string[]{"BRIVATIX7802","G",Global.Trader.Key,""});//取得原始密碼
			
			BRIVATIX.Initial.clsInitial cls = new BRIVATIX.Initial.clsInitial();

			if(oPassword!=null)
			{
				if(cls.strHash(txtPasswordOld.Text.Trim())!=oPassword.ToString())
				{
					MessageBox.Show("舊密碼錯誤!!","注意",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					txtPasswordOld.Focus();
					return;
				}
			}
			else
			{
				// A null reply means no stored password, and then only an empty old-password entry
				// is accepted.
				if(txtPasswordOld.Text.Trim()!="")
				{
					MessageBox.Show("舊密碼錯誤!!","注意",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					txtPasswordOld.Focus();
					return;
				}
			}

			try
			{
				// Only the hash of the trimmed new password is sent. If this call throws, the
				// catch shows the failure message and the form stays open.
				Global.wsRouting.InvokeServiceNonReturn(
					new string[]{"ServiceName","ActionCode","TraderKey","Password"},
					new string[]{"BRIVATIX7802","S",Global.Trader.Key,cls.strHash(txtPasswordNew.Text.Trim())});
				
				MessageBox.Show("變更密碼成功!!","成功",MessageBoxButtons.OK,MessageBoxIcon.None);
				this.Close();
			}
			catch
			{
				MessageBox.Show("異動失敗!!","注意",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}
	}
}
