/*
 * Runs the login window of the futures order client. It prefills fields from appSettings, checks
 * the ID and password through clsInitial, and on success loads accounts and group settings and
 * writes the chosen IDs back to the config. It may also start a network client before handing over
 * to the main form. The trader ID box shows the value returned by lib.身份證字號隱後4碼, while its Tag
 * holds the value typed or loaded, and only the Tag is sent to the checks and saved. Load, the
 * KeyUp handler and the login handler all depend on keeping Text and Tag in step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace BRIVATIX.Initial
{
    /// <summary>
    /// A borderless, topmost dialog whose Cancel button exits the whole application and whose
    /// Accept button runs the login.
    /// </summary>
    public class LoginFrm : System.Windows.Forms.Form
    {
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.Button btn_Exit;
        public System.Windows.Forms.Button btn_Login;
        /// <summary>
        /// Hidden, but its Checked state is still passed to every CheckTrader call.
        /// </summary>
        private System.Windows.Forms.CheckBox chkAdmin;
        public System.Windows.Forms.TextBox txtPassword;
        /// <summary>
        /// Tag holds the real ID; Text holds what is shown to the user.
        /// </summary>
        public System.Windows.Forms.TextBox txtTraderId;
        private System.Windows.Forms.ComboBox comAccount;
        private System.Windows.Forms.TextBox txtCorpId;
        private System.Windows.Forms.Label lblCorpId;
        private System.Windows.Forms.LinkLabel lblReupdate;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.CheckBox cbxSaveID;
        /// <summary>
        /// Hidden, but its negated Checked value is passed to lib.StartImera.
        /// </summary>
        private System.Windows.Forms.CheckBox cbxLow;
        private System.Windows.Forms.Label labTestMsg;
        private System.Windows.Forms.LinkLabel lblCommitment;
        private System.Windows.Forms.Label labTestMsg2;
        private System.Windows.Forms.LinkLabel lblLogReport;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Kept so that repeated clicks on the link reuse one open window instead of opening more.
        /// </summary>
        private BRIVATIX7303_5 FrmCommitment;
        /// <summary>
        /// Company ID used for the last fetch. It starts empty, so leaving an empty box does not
        /// trigger a fetch.
        /// </summary>
        private string strPrevCorpId = "";
 
        public LoginFrm()
		{
            InitializeComponent();
 		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form 設計工具產生的程式碼

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginFrm));
            this.btn_Exit = new System.Windows.Forms.Button();
            this.btn_Login = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtTraderId = new System.Windows.Forms.TextBox();
            this.chkAdmin = new System.Windows.Forms.CheckBox();
            this.lblCorpId = new System.Windows.Forms.Label();
            this.txtCorpId = new System.Windows.Forms.TextBox();
            this.comAccount = new System.Windows.Forms.ComboBox();
            this.lblReupdate = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.cbxSaveID = new System.Windows.Forms.CheckBox();
            this.cbxLow = new System.Windows.Forms.CheckBox();
            this.labTestMsg = new System.Windows.Forms.Label();
            this.lblCommitment = new System.Windows.Forms.LinkLabel();
            this.labTestMsg2 = new System.Windows.Forms.Label();
            this.lblLogReport = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // btn_Exit
            // 
            this.btn_Exit.BackColor = System.Drawing.Color.Transparent;
            this.btn_Exit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Exit.BackgroundImage")));
            this.btn_Exit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Exit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Exit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Exit.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_Exit.Location = new System.Drawing.Point(259, 197);
            this.btn_Exit.Name = "btn_Exit";
            this.btn_Exit.Size = new System.Drawing.Size(64, 24);
            this.btn_Exit.TabIndex = 6;
            this.btn_Exit.UseVisualStyleBackColor = false;
            this.btn_Exit.Click += new System.EventHandler(this.btn_Exit_Click);
            // 
            // btn_Login
            // 
            this.btn_Login.BackColor = System.Drawing.Color.Transparent;
            this.btn_Login.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Login.BackgroundImage")));
            this.btn_Login.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Login.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Login.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_Login.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btn_Login.Location = new System.Drawing.Point(171, 197);
            this.btn_Login.Name = "btn_Login";
            this.btn_Login.Size = new System.Drawing.Size(64, 24);
            this.btn_Login.TabIndex = 5;
            this.btn_Login.UseVisualStyleBackColor = false;
            this.btn_Login.Click += new System.EventHandler(this.btn_Login_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(144, 140);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 18);
            this.label1.TabIndex = 2;
            this.label1.Text = "身分證字號";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(144, 165);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 18);
            this.label2.TabIndex = 3;
            this.label2.Text = "密         碼";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(232, 165);
            this.txtPassword.MaxLength = 16;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(90, 22);
            this.txtPassword.TabIndex = 3;
            // 
            // txtTraderId
            // 
            this.txtTraderId.Location = new System.Drawing.Point(232, 140);
            this.txtTraderId.MaxLength = 20;
            this.txtTraderId.Name = "txtTraderId";
            this.txtTraderId.Size = new System.Drawing.Size(90, 22);
            this.txtTraderId.TabIndex = 2;
            this.txtTraderId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTraderId_KeyDown);
            this.txtTraderId.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtTraderId_KeyUp);
            // 
            // chkAdmin
            // 
            this.chkAdmin.BackColor = System.Drawing.Color.Transparent;
            this.chkAdmin.Checked = true;
            this.chkAdmin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAdmin.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chkAdmin.ForeColor = System.Drawing.Color.Black;
            this.chkAdmin.Location = new System.Drawing.Point(17, 174);
            this.chkAdmin.Name = "chkAdmin";
            this.chkAdmin.Size = new System.Drawing.Size(128, 24);
            this.chkAdmin.TabIndex = 4;
            this.chkAdmin.Text = "以管理者身分登入";
            this.chkAdmin.UseVisualStyleBackColor = false;
            this.chkAdmin.Visible = false;
            // 
            // lblCorpId
            // 
            this.lblCorpId.BackColor = System.Drawing.Color.Transparent;
            this.lblCorpId.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblCorpId.ForeColor = System.Drawing.Color.Black;
            this.lblCorpId.Location = new System.Drawing.Point(144, 92);
            this.lblCorpId.Name = "lblCorpId";
            this.lblCorpId.Size = new System.Drawing.Size(80, 18);
            this.lblCorpId.TabIndex = 10;
            this.lblCorpId.Text = "公 司 代 號";
            this.lblCorpId.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // txtCorpId
            // 
            this.txtCorpId.Location = new System.Drawing.Point(232, 92);
            this.txtCorpId.MaxLength = 10;
            this.txtCorpId.Name = "txtCorpId";
            this.txtCorpId.Size = new System.Drawing.Size(90, 22);
            this.txtCorpId.TabIndex = 0;
            this.txtCorpId.Leave += new System.EventHandler(this.txtCorpId_Leave);
            // 
            // comAccount
            // 
            this.comAccount.Location = new System.Drawing.Point(232, 116);
            this.comAccount.Name = "comAccount";
            this.comAccount.Size = new System.Drawing.Size(90, 20);
            this.comAccount.TabIndex = 1;
            // 
            // lblReupdate
            // 
            this.lblReupdate.ActiveLinkColor = System.Drawing.Color.DodgerBlue;
            this.lblReupdate.AutoSize = true;
            this.lblReupdate.BackColor = System.Drawing.Color.Transparent;
            this.lblReupdate.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblReupdate.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblReupdate.LinkColor = System.Drawing.Color.DodgerBlue;
            this.lblReupdate.Location = new System.Drawing.Point(7, 228);
            this.lblReupdate.Name = "lblReupdate";
            this.lblReupdate.Size = new System.Drawing.Size(57, 12);
            this.lblReupdate.TabIndex = 11;
            this.lblReupdate.TabStop = true;
            this.lblReupdate.Text = "重新更新";
            this.lblReupdate.VisitedLinkColor = System.Drawing.Color.DodgerBlue;
            this.lblReupdate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblReupdate_LinkClicked);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(200, 230);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(137, 14);
            this.label3.TabIndex = 12;
            this.label3.Text = "＊本系統無預約單功能";
            // 
            // cbxSaveID
            // 
            this.cbxSaveID.BackColor = System.Drawing.Color.Transparent;
            this.cbxSaveID.Checked = true;
            this.cbxSaveID.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxSaveID.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cbxSaveID.ForeColor = System.Drawing.Color.Black;
            this.cbxSaveID.Location = new System.Drawing.Point(17, 199);
            this.cbxSaveID.Name = "cbxSaveID";
            this.cbxSaveID.Size = new System.Drawing.Size(125, 22);
            this.cbxSaveID.TabIndex = 13;
            this.cbxSaveID.Text = " 儲存登入身分";
            this.cbxSaveID.UseVisualStyleBackColor = false;
            // 
            // cbxLow
            // 
            this.cbxLow.BackColor = System.Drawing.Color.Transparent;
            this.cbxLow.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cbxLow.ForeColor = System.Drawing.Color.Black;
            this.cbxLow.Location = new System.Drawing.Point(17, 174);
            this.cbxLow.Name = "cbxLow";
            this.cbxLow.Size = new System.Drawing.Size(128, 24);
            this.cbxLow.TabIndex = 14;
            this.cbxLow.Text = " 舊版防火牆(暫用)";
            this.cbxLow.UseVisualStyleBackColor = false;
            this.cbxLow.Visible = false;
            // 
            // labTestMsg
            // 
            this.labTestMsg.AutoSize = true;
            this.labTestMsg.BackColor = System.Drawing.Color.Transparent;
            this.labTestMsg.Font = new System.Drawing.Font("標楷體", 48F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labTestMsg.ForeColor = System.Drawing.Color.Red;
            this.labTestMsg.Location = new System.Drawing.Point(4, 98);
            this.labTestMsg.Name = "labTestMsg";
            this.labTestMsg.Size = new System.Drawing.Size(158, 64);
            this.labTestMsg.TabIndex = 15;
            this.labTestMsg.Text = "測試";
            this.labTestMsg.Visible = false;
            // 
            // lblCommitment
            // 
            this.lblCommitment.ActiveLinkColor = System.Drawing.Color.DodgerBlue;
            this.lblCommitment.AutoSize = true;
            this.lblCommitment.BackColor = System.Drawing.Color.Transparent;
            this.lblCommitment.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblCommitment.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblCommitment.LinkColor = System.Drawing.Color.DodgerBlue;
            this.lblCommitment.Location = new System.Drawing.Point(69, 228);
            this.lblCommitment.Name = "lblCommitment";
            this.lblCommitment.Size = new System.Drawing.Size(57, 12);
            this.lblCommitment.TabIndex = 16;
            this.lblCommitment.TabStop = true;
            this.lblCommitment.Text = "保密措施";
            this.lblCommitment.VisitedLinkColor = System.Drawing.Color.DodgerBlue;
            this.lblCommitment.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCommitment_LinkClicked);
            // 
            // labTestMsg2
            // 
            this.labTestMsg2.AutoSize = true;
            this.labTestMsg2.BackColor = System.Drawing.Color.Transparent;
            this.labTestMsg2.Font = new System.Drawing.Font("標楷體", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labTestMsg2.ForeColor = System.Drawing.Color.Red;
            this.labTestMsg2.Location = new System.Drawing.Point(20, 76);
            this.labTestMsg2.Name = "labTestMsg2";
            this.labTestMsg2.Size = new System.Drawing.Size(173, 13);
            this.labTestMsg2.TabIndex = 17;
            this.labTestMsg2.Text = "刪除\"公司代號\"可測憑證";
            this.labTestMsg2.Visible = false;
            // 
            // lblLogReport
            // 
            this.lblLogReport.ActiveLinkColor = System.Drawing.Color.DodgerBlue;
            this.lblLogReport.AutoSize = true;
            this.lblLogReport.BackColor = System.Drawing.Color.Transparent;
            this.lblLogReport.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblLogReport.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblLogReport.LinkColor = System.Drawing.Color.DodgerBlue;
            this.lblLogReport.Location = new System.Drawing.Point(129, 228);
            this.lblLogReport.Name = "lblLogReport";
            this.lblLogReport.Size = new System.Drawing.Size(57, 12);
            this.lblLogReport.TabIndex = 18;
            this.lblLogReport.TabStop = true;
            this.lblLogReport.Text = "異常回報";
            this.lblLogReport.VisitedLinkColor = System.Drawing.Color.DodgerBlue;
            this.lblLogReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLogReport_LinkClicked);
            // 
            // LoginFrm
            // 
            this.AcceptButton = this.btn_Login;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.btn_Exit;
            this.ClientSize = new System.Drawing.Size(350, 250);
            this.ControlBox = false;
            this.Controls.Add(this.lblLogReport);
            this.Controls.Add(this.labTestMsg2);
            this.Controls.Add(this.lblCommitment);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbxLow);
            this.Controls.Add(this.cbxSaveID);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblReupdate);
            this.Controls.Add(this.comAccount);
            this.Controls.Add(this.lblCorpId);
            this.Controls.Add(this.txtCorpId);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtTraderId);
            this.Controls.Add(this.chkAdmin);
            this.Controls.Add(this.btn_Exit);
            this.Controls.Add(this.btn_Login);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labTestMsg);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "期貨下單 登入系統";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.LoginFrm_Activated);
            this.Load += new System.EventHandler(this.LoginFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Accounts returned for the current company ID, with an extra blank first row. It stays
        /// null until a non-empty company ID has been fetched.
        /// </summary>
        DataSet DsCorp;
        /// <summary>
        /// Click counter that blocks re-entry into the login. It is reset to 0 only on the failure
        /// paths, because a success disposes the form.
        /// </summary>
        public int loginCnt = 0;

		private void LoginFrm_Load(object sender, System.EventArgs e)
        {
            // GetValues returns null when the key is missing. In that case the company path below
            // runs as if a company ID existed.
            object[] objectArray = System.Configuration.ConfigurationManager.AppSettings.GetValues("CorpId");
            if (objectArray != null)
            {
                // A stored "-" is what the login handler writes when no company ID was used, so it
                // selects the ID-only layout.
                if (objectArray[0].ToString() != "-")
                {
                    txtCorpId.Text = objectArray[0].ToString().ToString();

                    label1.Text = "使用者代號";
                }
                else
                {
                    lblCorpId.Visible = false;
                    txtCorpId.Visible = false;
                    comAccount.Visible = false;

                    // Global.AppConfigMode picks a fixed trader ID for modes "0" and "4". In mode
                    // "0" the ID is also read-only. Other modes read the saved ID.
                    if (Global.AppConfigMode == "0")
                    {
                        txtTraderId.Text = "Z123456789";
                        txtTraderId.ReadOnly = true;
                    }
                    else if (Global.AppConfigMode == "4")
                    {
                        txtTraderId.Text = "Y123456789";
                    }
                    else
                    {
                        object[] objectArray2 = System.Configuration.ConfigurationManager.AppSettings.GetValues("TraderId");

                        if (objectArray2 != null)
                        {
                            txtTraderId.Text = objectArray2[0].ToString().ToUpper();
                            if (txtTraderId.Text == "")
                            {
                                // An empty saved ID means saving was turned off last time, so the
                                // box stays unchecked.
                                cbxSaveID.Checked = false;
                            }
                        }
                    }
                    txtTraderId.Tag = txtTraderId.Text;
                    txtTraderId.Text = lib.身份證字號隱後4碼(txtTraderId.Tag.ToString());
                    // Returning here means the "Mode" test styling further down is applied only on
                    // the company path.
                    return;
                }
            }
            // Calls the Leave handler directly to fill the account list for the preset company ID
            // before a saved account is selected.
            txtCorpId_Leave(txtCorpId, System.EventArgs.Empty);

            objectArray = System.Configuration.ConfigurationManager.AppSettings.GetValues("AccountId");
            if (objectArray != null)
            {
                comAccount.SelectedValue = objectArray[0].ToString();
            }
            // When the saved account is not in the list, or none was saved, the first entry of the
            // sorted view is selected.
            if (comAccount.SelectedValue == null && comAccount.Items.Count > 0)
            {
                comAccount.SelectedIndex = 0;
            }

            objectArray = System.Configuration.ConfigurationManager.AppSettings.GetValues("TraderId");
            if (objectArray != null)
            {
                txtTraderId.Text = objectArray[0].ToString();
                if (txtTraderId.Text == "")
                {
                    cbxSaveID.Checked = false;
                }
            }


            object[] objectMode = System.Configuration.ConfigurationManager.AppSettings.GetValues("Mode");
            // This reads the "Mode" key straight from appSettings, separately from
            // Global.AppConfigMode.
            if (objectMode != null && objectMode[0].ToString().Trim() == "4")
            {
                labTestMsg.Visible = true;
                labTestMsg2.Visible = true;
                cbxLow.ForeColor = Color.Red;
                cbxSaveID.ForeColor = Color.Red;
                lblCorpId.ForeColor = Color.Red;
                label1.ForeColor = Color.Red;
                label2.ForeColor = Color.Red;
                
            }


            // Same Tag/Text split as the early-return branch, so KeyUp and the login see the
            // unmasked ID in Tag.
            txtTraderId.Tag = txtTraderId.Text;
            txtTraderId.Text = lib.身份證字號隱後4碼(txtTraderId.Tag.ToString());
		}

        private void LoginFrm_Activated(object sender, EventArgs e)
        {
            if (txtTraderId.Text != null)
            {
                txtPassword.Focus();
            }

            // Runs on every activation, so a stored "PWD" value (Base64 of UTF-8 text) overwrites
            // the password box each time. A malformed value is ignored.
            try
            {
                object[] objectArray = System.Configuration.ConfigurationManager.AppSettings.GetValues("PWD");
                if (objectArray != null)
                {
                    byte[] arrbPWD = System.Convert.FromBase64String(objectArray[0].ToString());

                    UTF8Encoding objUTF8 = new UTF8Encoding();
                    txtPassword.Text = objUTF8.GetString(arrbPWD);
                }
            }
            catch (Exception)
            {
            }
        }

        public void btn_Login_Click(object sender, System.EventArgs e)
        {
            // The increment is atomic, so a second click, or Enter through AcceptButton, is logged
            // and ignored while the first login is still running.
            Interlocked.Increment(ref loginCnt);
            Logger.TraceLog("loginCnt " + loginCnt .ToString ());
            if (loginCnt > 1)
            {
                Logger.TraceLog("btn_Login_Click Return");
                return;
            }
            Logger.TraceLog("btn_Login_Click OK");

            if (txtTraderId.Text.Trim().Length <= 0)
            {
                Interlocked.Exchange(ref loginCnt, 0);
                txtTraderId.Focus();
                MessageBox.Show("請輸入身分證字號", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            clsInitial def = new clsInitial();

            string[] strArray2 = null;

            String sLogin = txtTraderId.Tag.ToString().Trim().ToUpper();
            // An ID whose second-to-last character is "-" has its last two characters removed and
            // sets the multi-PC flag. For example, "A123456789-1" becomes "A123456789". The length
            // check keeps Substring from getting a negative index.
            if (sLogin.Length > 1 && sLogin.Substring(sLogin.Length - 2, 1) == "-")
            {
                sLogin = sLogin.Substring(0, sLogin.Length - 2);
                Global.Trader.isImrea多PC登入 = true;
            }

            string error = "";
            // With a company ID visible and filled in, the trader is checked against the account
            // chosen in the combo box. Otherwise the ID is validated first and then each returned
            // entry is tried.
            if (txtCorpId.Visible && txtCorpId.Text.Trim() != "")
            {
                error = def.CheckTrader(comAccount.SelectedValue.ToString(), sLogin, txtPassword.Text.Trim(), chkAdmin.Checked, true);
            }
            else
            {
                // The password may be empty only in modes "4" and "0".
                if (txtPassword.Text.Trim().Length <= 0 && Global.AppConfigMode != "4" && Global.AppConfigMode != "0")
                {
                    txtPassword.Focus();
                    error = "請輸入密碼";
                }
                else
                {
                    // On success strArray2 receives comma-separated entries. Fields 1 and 3 of
                    // each entry are joined with "|" and passed to CheckTrader.
                    error = def.CheckObberaLogin(sLogin, txtPassword.Text.Trim(), ref strArray2);
                    if (error == "")
                    {
                        foreach (string str2 in strArray2)
                        {
                            string[] strArray3 = str2.Split(new Char[] { ',' });
                            if (strArray3.Length > 1)
                            {
                                error = def.CheckTrader(strArray3[1] + "|" + strArray3[3],
                                    sLogin, txtPassword.Text.Trim(), chkAdmin.Checked, false);

                                // The loop moves to the next entry only when the error is exactly
                                // the "user not found" message. A success, or any other error,
                                // ends the search.
                                if ((error == "") || (error != "找不到該使用者代號"))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            
            if (error != "")
            {
                Interlocked.Exchange(ref loginCnt, 0);
                MessageBox.Show(error, "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Logger.TraceLog("登入注意" + error);
            }
            else
            {

                Global.frmMain.stxfrm.SetStatus("登入中", this.Bounds);

                Global.Trader.BRIVATIXLoginText = txtTraderId.Tag.ToString().Trim().ToUpper();

                Global.frmMain.stxfrm.SetStatus("取得帳號資料");
                def.mm取得Trader可下單Account();
                // Only when a certificate serial is known and is not "*", Account rows matching
                // field 3 of each entry that have no CertSN yet receive the global certificate ID
                // and serial.
                if (Global.CertSN != null && Global.CertSN != "*")
                {

                    string[] strArray4;
                    foreach (string str3 in strArray2)
                    {
                        strArray4 = str3.Split(new Char[] { ',' });
                        if (strArray4.Length > 1)
                        {
                            DataRow[] drCert = Global.DsAccount.Tables["Account"].Select("Account='" + strArray4[3] + "' and CertSN is null ");
                            for (int iDr = 0; iDr < drCert.Length; iDr++)
                            {
                                drCert[iDr]["CertID"] = Global.CertIdNo;
                                drCert[iDr]["CertSN"] = Global.CertSN;
                            }
                        }
                    }
                }
                // Commits the edits so the account rows no longer show as modified.
                Global.DsAccount.Tables["Account"].AcceptChanges();

                Global.frmMain.stxfrm.SetStatus("取得群組設定");
                def.mm取得群組設定();

                Global.frmMain.stxfrm.SetStatus("寫入資訊");
                AppConfig config = new AppConfig();
                // The "-" written below is the marker LoginFrm_Load reads on the next start to
                // choose the ID-only layout.
                config.ConfigType = 1;
                if (txtCorpId.Visible && txtCorpId.Text.Trim() != "")
                {
                    config.SetValue("CorpId", txtCorpId.Text.Trim());
                    config.SetValue("AccountId", comAccount.SelectedValue.ToString());
                }
                else
                {
                    config.SetValue("CorpId", "-");
                }
                if (cbxSaveID.Checked)
                {
                    // The Tag value is saved, not the displayed Text.
                    config.SetValue("TraderId", txtTraderId.Tag.ToString().Trim().ToUpper());
                }
                else
                {
                    config.SetValue("TraderId", "");
                }
                config = null;

                // Dropping TopMost lets any window started below appear in front of this form.
                this.TopMost = false;
                bool bActivate = false;

                // Network start-up is skipped when the server order is '1' or the order kind is
                // "專". Modes "M"/"3" call lib.StartImera only when ByServer.Get returns an empty
                // string. Modes "V"/"0" use StartSSLVPN.
                if (Global.thisServerOrder != '1' && Global.thisServerOrderKind != "專")
                {
                    if (Global.AppConfigMode == "M" || Global.AppConfigMode == "3")
                    {
                        Global.登入Speedy資料 = ByServer.Get("Speedy", Global.Trader.Key);
                        if (Global.登入Speedy資料 == "")
                        {
                            bActivate = lib.StartImera(!cbxLow.Checked);
                        }
                    }
                    if (Global.AppConfigMode == "V" || Global.AppConfigMode == "0")
                    {
                        Global.frmMain.Refresh();
                        bActivate = StartSSLVPN();
                    }
                }

                Global.frmMain.stxfrm.SetStatus("登入中");
                def.AfterLogin();
                Visible = false;
                // After AfterLogin the form is hidden and disposed. loginCnt is therefore never
                // reset on success.
                this.Dispose();


                // When a started window reported it was activated, the main form is not brought
                // forward so it does not cover that window.
                if (!bActivate)
                {
                    Global.frmMain.Activate();
                }
            }
            def = null;
		}

        private void btn_Exit_Click(object sender, System.EventArgs e)
        {
            // Exiting disposes the login, closes the main form and ends the message loop.
            this.Dispose();
			Global.frmMain.Close();
			Application.Exit();
        }
		#endregion

        /// <summary>
        /// Wraps a value in double quotes for a Windows command line. Backslashes before a quote
        /// are doubled and the quote is escaped, so a\"b becomes "a\\\"b". Trailing backslashes are
        /// doubled so they cannot escape the closing quote, so c:\ becomes "c:\\". Null yields "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            string escaped = Regex.Replace(value ?? "", "(\\\\*)\"", "$1$1\\\"");
            escaped = Regex.Replace(escaped, "(\\\\+)$", "$1$1");
            return "\"" + escaped + "\"";
        }

        /// <summary>
        /// Returns true only when the local SSLVPN.mht page was opened. If the connection process
        /// is already running it returns false at once. Otherwise it runs the launcher, and it
        /// shows the SSLVPN dialog unless the launcher leaves the connection process running.
        /// </summary>
        private bool StartSSLVPN()
        {
            bool Activated = false;
            string LoginID = Global.Trader.BRIVATIXLoginText;
            string Password = txtPassword.Text.Trim();

            if (System.Diagnostics.Process.GetProcessesByName("dsNetWorkConnect").Length != 0)
            {
                return Activated;
            }
            else
            {
                // Substring(0, 2) of Windir gives the system drive, for example "C:", which is
                // used to build the Program Files path.
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + "\\SSLVPN.mht"))
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
                    {
                        FileName = System.Environment.GetEnvironmentVariable("Windir").Substring(0, 2) + "\\Program Files\\Internet Explorer\\iexplore.exe",
                        Arguments = System.IO.Directory.GetCurrentDirectory() + "\\SSLVPN.mht",
                        WindowStyle = ProcessWindowStyle.Normal,
                    });
                    Activated = true;
                }

                    string path1 = System.Environment.GetEnvironmentVariable("Windir").Substring(0, 2) + @"\Program Files\Juniper Networks\Network Connect 6.1.0\nclauncher.exe";
                    if (System.IO.File.Exists(path1))
                    {
                        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();

                        psi.FileName = path1;
                        psi.Arguments = "-url https://203.0.113.10 -u " + QuoteArgument(LoginID) + " -p " + QuoteArgument(Password) + " -r Realm-QUALENIA-VIP";

                        psi.UseShellExecute = false;
                        psi.CreateNoWindow = true;
                        try
                        {

                            // Waits at most 60 seconds for the launcher to exit before checking
                            // whether the connection process is running.
                            System.Diagnostics.Process.Start(psi).WaitForExit(60000);


                            if (System.Diagnostics.Process.GetProcessesByName("dsNetWorkConnect").Length != 0)
                            {
                                string strHostName = System.Net.Dns.GetHostName();
                                // Polls the host's IPv4 addresses for a fixed prefix up to 10
                                // times, 100 ms apart, about one second in all. Finding a match
                                // and giving up both return without showing the dialog.
                                for (int ip = 0; ip < 10; ip++)
                                {
                                    System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(strHostName);
                                    for (int i = 0; i < ipEntry.AddressList.Length; ++i)
                                    {
                                        if (ipEntry.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork &&
                                            ipEntry.AddressList[i].ToString().StartsWith("10.214.12."))
                                        {
                                            return Activated;
                                        }
                                    }
                                    System.Threading.Thread.Sleep(100);
                                }
                                return Activated;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any launcher failure is swallowed, and control falls through to the
                            // SSLVPN dialog.
                            string exMessage = ex.Message;
                        }
                    }
            }
            SSLVPN objSSLVPN = new SSLVPN(Global.Trader.BRIVATIXLoginText);
            objSSLVPN.ShowDialog();
            return Activated;
        }

        private void txtCorpId_Leave(object sender, System.EventArgs e)
        {
            // Fetches only when the text differs from the last successful fetch, so tabbing
            // through an unchanged box makes no service call.
            if (txtCorpId.Text != strPrevCorpId)
            {
                try
                {
                    DsCorp = Global.wsRouting.InvokeServiceReturnDataSet(new string[] { "ServiceName", "Corp" },
                                                                        new string[] { "LoginFrm", txtCorpId.Text.Trim() });
                }
                catch (System.Net.WebException)
                {
                    MessageBox.Show("取得資料連線失敗", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // A connection failure disposes the login form. strPrevCorpId is not updated,
                    // so the next Leave tries the fetch again.
                    this.Dispose();
                    return;
                }
                strPrevCorpId = txtCorpId.Text;

                DataRow dr;
                // A row with every column set to "" is added so the combo box offers a blank
                // choice. It should sort first under the ascending name sort.
                dr = DsCorp.Tables[0].NewRow();
                for (int iCol = 0; iCol < DsCorp.Tables[0].Columns.Count; iCol++)
                {
                    dr[iCol] = "";
                }
                DsCorp.Tables[0].Rows.InsertAt(dr, 0);
                DsCorp.Tables[0].DefaultView.Sort = "account_name ASC";
                comAccount.DataSource = DsCorp.Tables[0].DefaultView;
                comAccount.DisplayMember = "account_name";
                comAccount.ValueMember = "account";
            }
        }

        private void lblReupdate_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Deletes the local version file and replaces it with a fresh copy downloaded from the
            // first update URL and decompressed.
            if (File.Exists("ClientVerInfo.xml"))
            {
                File.Delete("ClientVerInfo.xml");
            }

            string url = WSRouting.UrlOuter_Update[0];
            System.Net.WebClient client = new System.Net.WebClient();
            client.DownloadFile(url + "ClientVerInfo.xml.gz", "ClientVerInfo.xml.gz");
            TGZIP.GZipHelper ss = new TGZIP.GZipHelper();

            ss.DecompressFile("ClientVerInfo.xml.gz", "ClientVerInfo.xml", true);
            
            string regPath = @"Software\BRIVATIX";
            Microsoft.Win32.RegistryKey objCurrentUserRegistry = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true);
            if (objCurrentUserRegistry == null)
            {
                objCurrentUserRegistry = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPath);
            }
            // Sets ReleaseDate in the current-user registry to five years before today (yyyyMMdd),
            // creating the key if needed, before the main form restarts itself.
            objCurrentUserRegistry.SetValue("ReleaseDate", DateTime.Today.AddYears(-5).ToString("yyyyMMdd"));

            Global.frmMain.AutoRestart(0);
        }

        private void lblCommitment_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // A new window is built only when none exists or the last one was closed. Otherwise
            // the open one is focused.
            if (this.FrmCommitment == null || this.FrmCommitment.IsDisposed)
            {
                FrmCommitment = new BRIVATIX7303_5();

                FrmCommitment.SeletedPageIndex = 16;
                this.FrmCommitment.StartPosition = FormStartPosition.CenterScreen;
                this.FrmCommitment.Show();
                this.FrmCommitment.TopLevel = true;
                this.FrmCommitment.Owner = this;
            }
            else
            {
                this.FrmCommitment.Focus();
            }
        }

        private void txtTraderId_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void txtTraderId_KeyUp(object sender, KeyEventArgs e)
        {
            // If the text no longer equals the masked form of the Tag, the user has edited it, so
            // the Tag takes the typed text. While the masked text is unchanged, the stored ID is
            // kept.
            if (this.txtTraderId.Tag == null || this.txtTraderId.Text != lib.身份證字號隱後4碼(this.txtTraderId.Tag.ToString()))
            {
                this.txtTraderId.Tag = this.txtTraderId.Text;
            }
        }

        private void lblLogReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            // A new log-report window is created on each click, set up for all logs, pre-login use
            // and screenshot upload.
            BRIVATIX7804 frm = new BRIVATIX7804();

            frm.StartPosition = FormStartPosition.CenterScreen;
            if (!frm.IsDisposed)
            {
                frm.TopMost = true;
                frm.isAllLog = true;
                frm.isB4Login = true;
                frm.isUploadPrintScreen = true;
                frm.Show();
            }

        }

    }
}
