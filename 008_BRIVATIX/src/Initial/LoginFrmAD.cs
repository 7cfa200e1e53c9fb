/*
 * Shows a borderless login dialog that checks the typed employee ID and password against a
 * directory server over LDAP. If that check fails or throws, it compares them with a Base64 value
 * stored in application settings (APD2, or the older APD, which it converts to APD2). Only when
 * one of those checks passes does LoginAD pass the ID and password to clsInitial.CheckTrader. It
 * then loads accounts and groups, saves the user ID, runs AfterLogin and disposes the form. The
 * count field keeps a tally of failed attempts across clicks. Two links let the user force a
 * client re-update and restart, or open a log report window before logging in.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using TGZIP;

namespace BRIVATIX.Initial
{
    public class LoginFrmAD : Form
    {
        public Label label1;
        public Label label2;
        public Button btn_Exit;
        public Button btn_Login;
        public CheckBox chkAdmin;
        public TextBox txtTraderId;
        public TextBox txtPassword;
        private LinkLabel lblReupdate;
        private LinkLabel lblLogReport;
        private Container components;
        /// <summary>
        /// Incremented on every failed check in LoginAD and never reset, so it counts attempts
        /// across clicks for the life of the form.
        /// </summary>
        private int count = 0;
        private bool isLogin = false;
        private object thisLock = new object();

        public LoginFrmAD()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginFrmAD));
            this.btn_Exit = new Button();
            this.btn_Login = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtPassword = new TextBox();
            this.txtTraderId = new TextBox();
            this.chkAdmin = new CheckBox();
            this.lblReupdate = new LinkLabel();
            this.lblLogReport = new LinkLabel();
            base.SuspendLayout();
            this.btn_Exit.BackColor = Color.SteelBlue;
            this.btn_Exit.Cursor = Cursors.Hand;
            this.btn_Exit.DialogResult = DialogResult.Cancel;
            this.btn_Exit.Font = new Font("新細明體", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x88);
            this.btn_Exit.Location = new Point(0x100, 190);
            this.btn_Exit.Name = "btn_Exit";
            this.btn_Exit.Size = new Size(0x40, 0x18);
            this.btn_Exit.TabIndex = 4;
            this.btn_Exit.Text = "離  開";
            this.btn_Exit.UseVisualStyleBackColor = false;
            this.btn_Exit.Click += new EventHandler(this.btn_Exit_Click);
            this.btn_Login.BackColor = Color.SteelBlue;
            this.btn_Login.Cursor = Cursors.Hand;
            this.btn_Login.Font = new Font("新細明體", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x88);
            this.btn_Login.ForeColor = Color.FromArgb(0xff, 0xff, 0xc0);
            this.btn_Login.Location = new Point(0xb8, 190);
            this.btn_Login.Name = "btn_Login";
            this.btn_Login.Size = new Size(0x40, 0x18);
            this.btn_Login.TabIndex = 3;
            this.btn_Login.Text = "登   入";
            this.btn_Login.UseVisualStyleBackColor = false;
            this.btn_Login.Click += new EventHandler(this.btn_Login_Click);
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0x88);
            this.label1.ForeColor = Color.Black;
            this.label1.Location = new Point(0x70, 0x88);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x40, 0x12);
            this.label1.TabIndex = 2;
            this.label1.Text = "員工編號";
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0x88);
            this.label2.ForeColor = Color.Black;
            this.label2.Location = new Point(0x70, 160);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x40, 0x12);
            this.label2.TabIndex = 3;
            this.label2.Text = "密         碼";
            this.txtPassword.Location = new Point(0xb8, 0x9e);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(0x58, 0x16);
            this.txtPassword.TabIndex = 1;
            this.txtTraderId.Location = new Point(0xb8, 0x86);
            this.txtTraderId.MaxLength = 12;
            this.txtTraderId.Name = "txtTraderId";
            this.txtTraderId.Size = new Size(0x58, 0x16);
            this.txtTraderId.TabIndex = 0;
            this.chkAdmin.BackColor = Color.Transparent;
            this.chkAdmin.Checked = true;
            this.chkAdmin.CheckState = CheckState.Checked;
            this.chkAdmin.Cursor = Cursors.Hand;
            this.chkAdmin.ForeColor = Color.Black;
            this.chkAdmin.Location = new Point(0x10, 0xc6);
            this.chkAdmin.Name = "chkAdmin";
            this.chkAdmin.Size = new Size(0x80, 0x18);
            this.chkAdmin.TabIndex = 2;
            this.chkAdmin.Text = "以管理者身分登入";
            this.chkAdmin.UseVisualStyleBackColor = false;
            this.chkAdmin.Visible = false;
            this.lblReupdate.ActiveLinkColor = Color.DodgerBlue;
            this.lblReupdate.AutoSize = true;
            this.lblReupdate.BackColor = Color.Transparent;
            this.lblReupdate.Font = new Font("新細明體", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.lblReupdate.ForeColor = Color.DodgerBlue;
            this.lblReupdate.LinkColor = Color.DodgerBlue;
            this.lblReupdate.Location = new Point(14, 0xe1);
            this.lblReupdate.Name = "lblReupdate";
            this.lblReupdate.Size = new Size(0x39, 12);
            this.lblReupdate.TabIndex = 12;
            this.lblReupdate.TabStop = true;
            this.lblReupdate.Text = "重新更新";
            this.lblReupdate.VisitedLinkColor = Color.DodgerBlue;
            this.lblReupdate.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblReupdate_LinkClicked);
            this.lblLogReport.ActiveLinkColor = Color.DodgerBlue;
            this.lblLogReport.AutoSize = true;
            this.lblLogReport.BackColor = Color.Transparent;
            this.lblLogReport.Font = new Font("新細明體", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.lblLogReport.ForeColor = Color.DodgerBlue;
            this.lblLogReport.LinkColor = Color.DodgerBlue;
            this.lblLogReport.Location = new Point(0x4d, 0xe1);
            this.lblLogReport.Name = "lblLogReport";
            this.lblLogReport.Size = new Size(0x39, 12);
            this.lblLogReport.TabIndex = 0x13;
            this.lblLogReport.TabStop = true;
            this.lblLogReport.Text = "異常回報";
            this.lblLogReport.VisitedLinkColor = Color.DodgerBlue;
            this.lblLogReport.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblLogReport_LinkClicked);
            base.AcceptButton = this.btn_Login;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            this.BackgroundImageLayout = ImageLayout.None;
            base.CancelButton = this.btn_Exit;
            base.ClientSize = new Size(0x162, 0xfb);
            base.ControlBox = false;
            base.Controls.Add(this.lblLogReport);
            base.Controls.Add(this.lblReupdate);
            base.Controls.Add(this.chkAdmin);
            base.Controls.Add(this.txtPassword);
            base.Controls.Add(this.txtTraderId);
            base.Controls.Add(this.btn_Exit);
            base.Controls.Add(this.btn_Login);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label2);
            this.ForeColor = Color.FromArgb(0xff, 0xff, 0xc0);
            base.FormBorderStyle = FormBorderStyle.None;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "LoginFrmAD";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "期貨經理下單 登入系統";
            base.TopMost = true;
            base.Activated += new EventHandler(this.LoginFrmAD_Activated);
            base.Load += new EventHandler(this.LoginFrmAD_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void LoginFrmAD_Load(object sender, EventArgs e)
        {
            // GetValues returns null for a missing key, so this line needs both RemoteUri and Mode
            // to be configured; the UserId lookup below handles a missing key through its null
            // check.
            if (ConfigurationManager.AppSettings.GetValues("RemoteUri")[0] == "FD" && ConfigurationManager.AppSettings.GetValues("Mode")[0] == "3") //自營VPN登入介面顯示
            {
                btn_Login.Text = "VPN登入";
                Global.is自營VPN登入 = true;
            }
            object userIdConfig = ConfigurationManager.AppSettings.GetValues("UserId");
            if (userIdConfig != null)
            {
                this.txtTraderId.Text = ((string[])userIdConfig)[0].ToString();
                this.txtPassword.Focus();
            }
        }

        private void LoginFrmAD_Activated(object sender, EventArgs e)
        {
            // Runs on every activation, so when an ID is already filled in, returning to the
            // window puts the cursor in the password box.
            if (this.txtTraderId.Text != "")
            {
                this.txtPassword.Focus();
            }
        }

        public void btn_Login_Click(object sender, EventArgs e)
        {
            //避免按鈕部分顯示，增加隱碼
            Global.frmMain.stxfrm.SetStatus("登入中", Bounds);
            lib.is隱碼 = false;
            LoginAD();
        }

        private void LoginAD()
        {
            // strStatus stays empty only when the directory check passes. The fallback sets it to
            // "YMF驗證OK", and any other text is an error, so the later check treats both the empty
            // string and that marker as success.
            string id = null;
            string password = null;
            FIXOMS.util.LdapAuthentication la = new FIXOMS.util.LdapAuthentication(ConfigurationManager.AppSettings.GetValues("LDAP")[0]);
            string strStatus = string.Empty;
            try
            {
                string ADid = this.txtTraderId.Text.Trim();
                // Only the text before the first hyphen is authenticated, so "A123-2" is checked
                // as "A123". The full trimmed text is still passed to CheckTrader and saved as
                // UserId.
                var s = ADid.Split('-');
                if (s.Length > 1)
                {
                    ADid = s[0];
                }
                Global.frmMain.stxfrm.SetStatus("AD驗證中");
                if (!la.IsAuthenticated(ConfigurationManager.AppSettings.GetValues("Domain")[0], ADid, txtPassword.Text.Trim()))
                {
                    //驗證失敗
                    strStatus = "登錄失敗";
                    Logger.TraceLog(string.Format("[AD Login]未通過AD認證{0},{1}", ConfigurationManager.AppSettings.GetValues("Domain")[0], ADid));
                    // Reached only after the directory check rejects the pair; the stored fallback
                    // is then tried with the same hyphen-trimmed ID.
                    if (BRIVATIXLogin(ADid))
                    {
                        //YMF驗證成功
                        Logger.TraceLog("[AD Login]YMF驗證成功!!!!");
                        strStatus = "YMF驗證OK";
                    }
                }

                //寫入AD驗證過成功參數
                if (strStatus == string.Empty)
                {
                    //以AD的密碼編碼寫入ini記憶
                    AppConfig cfg = new AppConfig();
                    cfg.ConfigType = 1;
                    string id補零 = ADid;
                    string pwd = txtPassword.Text.Trim();

                    // Runs only after a successful directory check, since a fallback success sets
                    // strStatus to the marker. It stores Base64 of UTF-8 "ID + separator character
                    // + password" under APD2, so BRIVATIXLogin can match the same pair later when
                    // the directory check fails.
                    string ADXORAuthenticationString = Convert.ToBase64String(new UTF8Encoding().GetBytes(id補零 + "龘" + pwd));
                    cfg.SetValue("APD2", ADXORAuthenticationString);
                    Logger.TraceLog("AD通過驗證記憶 " + Global.Trader.Id);
                }
            }
            catch (Exception e)
            {
                // Any exception during authentication replaces the status with its message, and
                // the stored fallback is then tried with the hyphen-trimmed ID.
                strStatus = e.Message;
                Logger.TraceLog(string.Format("[AD Login]驗證失敗{0}:{1}", e.Message,e.StackTrace));
                if (BRIVATIXLogin(txtTraderId.Text.Trim().Split('-')[0]))
                {
                    //YMF驗證成功
                    Logger.TraceLog("[AD Login]YMF驗證成功!!");
                    strStatus = "YMF驗證OK";
                }
            }
            if (strStatus != "" && strStatus != "YMF驗證OK") //AD與YMF都驗證失敗
            {
                // count is compared before it increments, so failures one to four see 0 to 3 and
                // never log; from the fifth failure on, a failure with this literal password is
                // logged together with the internet IP.
                if (count++ > 3 && this.txtPassword.Text.Trim() == "P@ssw0rd")
                {
                    //預設密碼記錄
                    if (txtPassword.Text.Trim() == "P@ssw0rd")
                    {
                        Logger.TraceLog(string.Format("[AD Login]驗證失敗, {0} : {1} 使用預設密碼登入", Global.InternetIp, txtTraderId));
                    }
                }
                MessageBox.Show(strStatus, "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Global.Trader.BRIVATIXLoginText = txtTraderId.Text.Trim().ToUpper();
            id = txtTraderId.Text.Trim();
            password = txtPassword.Text.Trim();
            clsInitial ci = new clsInitial();
            // An empty result is taken as success; any other text is shown in a warning box and
            // logged.
            string strLoginStatus = ci.CheckTrader("F00|7777777", id, password, chkAdmin.Checked, false);

            if (strLoginStatus == "")
            {
                /// 取得帳號資料
                Global.frmMain.stxfrm.SetStatus("取得帳號資料");
                ci.mm取得Trader可下單Account();

                /// 取得群組設定
                Global.frmMain.stxfrm.SetStatus("取得群組設定");
                ci.mm取得群組設定();

                // For trader type 4, removes the account 9190919 rows and the 現貨自營 group rows from
                // the global data sets. Select returns a separate array, so removing rows from the
                // table while looping over it does not disturb the loop.
                if (Global.Trader.Type == "4")
                {
                    Global.frmMain.stxfrm.SetStatus("重整帳號");
                    //期貨經理人 遠期自營帳號不登入現貨帳號（顯示在ALL和負責人）
                    //1. 過濾帳號選單
                    DataRow[] rs = Global.DsAccount.Tables["Account"].Select("Account='9190919'");
                    for (int i = rs.Length - 1; i >= 0; i--)
                    {
                        Global.DsAccount.Tables["Account"].Rows.Remove(rs[i]);
                    }

                    //2. 移除現貨自營群組
                    DataRow[] rGroup = Global.DsGroupKey.Tables[0].Select("group_name = '現貨自營'");
                    for (int i = rGroup.Length - 1; i >= 0; i--)
                    {
                        Global.DsGroupKey.Tables[0].Rows.Remove(rGroup[i]);
                    }
                }

                // 寫入資訊
                Global.frmMain.stxfrm.SetStatus("寫入資訊");
                AppConfig cfg = new AppConfig();
                cfg.ConfigType = 1;
                cfg.SetValue("UserId", id);
                // Cleared before AfterLogin, so windows opened during initialisation are not kept
                // behind this top-most form.
                TopMost = false;

                /// 初始化
                Global.frmMain.stxfrm.SetStatus("登入中");
                ci.AfterLogin();

                // The form is disposed only after AfterLogin finishes; the main window is then
                // brought to the front.
                base.Dispose();
                Global.frmMain.Activate();
            }
            else
            {
                MessageBox.Show(strLoginStatus, "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                //寫ErrorLog
                Logger.TraceLog("登入注意" + strLoginStatus);
            }
            ci = null;
        }

        /// <summary>
        /// 驗證YMF密碼
        /// </summary>
        /// <param name="id">登入帳號</param>
        /// <returns>true:驗證成功; false:失敗</returns>
        private bool BRIVATIXLogin(string id)
        {
            try
            {
                Global.frmMain.stxfrm.SetStatus("YMF驗證中");
                Logger.TraceLog(string.Format("[AD Login]YMF驗證 {0}",id));
                object pwdHash;
                // APD2 takes priority. Its decoded text is split on the separator character, and
                // the login passes only with exactly two parts equal to the given ID and the typed
                // password. APD is never consulted while APD2 exists, even when they do not match.
                pwdHash = ConfigurationManager.AppSettings.GetValues("APD2");
                if (pwdHash != null)
                {
                    Logger.TraceLog(string.Format("[AD Login]YMF驗證APD2 {0}", id));
                    byte[] pb = Convert.FromBase64String(((string[])pwdHash)[0].ToString());
                    string[] s = new UTF8Encoding().GetString(pb).Split(new string[] { "龘" }, StringSplitOptions.None);
                    if (s.Length == 2 && s[0] == id && s[1] == txtPassword.Text.Trim())
                    {
                        Logger.TraceLog(string.Format("[AD Login]YMF驗證APD2成功 {0}", id));
                        MessageBox.Show("連線AD密碼驗證失敗，使用YMF登入驗證，成功！", "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);                        
                        return true;
                    }
                    Logger.TraceLog(string.Format("[AD Login]YMF驗證APD2失敗 {0} {1}", id, pwdHash.ToString()));
                    return false;
                }

                pwdHash = ConfigurationManager.AppSettings.GetValues("APD");
                // APD holds only the password, so any ID matches. On success it is rewritten as
                // APD2 paired with this ID and APD is removed, so later calls use the ID-checked
                // format.
                if (pwdHash != null)
                {
                    Logger.TraceLog(string.Format("[AD Login]YMF驗證APD {0}", id));
                    byte[] pb = Convert.FromBase64String(((string[])pwdHash)[0].ToString());
                    string s = new UTF8Encoding().GetString(pb);
                    if (this.txtPassword.Text.Trim() == s)
                    {
                        Logger.TraceLog(string.Format("[AD Login]YMF驗證APD成功 {0}", id));
                        MessageBox.Show("連線AD密碼驗證失敗，使用YMF登入驗證，成功！", "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        //轉換為APD2格式
                        string id補零 = id;
                        string password補第 = s;

                        string ADXORAuthenticationString = Convert.ToBase64String(new UTF8Encoding().GetBytes(id補零 + "龘" + password補第));
                        AppConfig cfg = new AppConfig();
                        cfg.ConfigType = 1;
                        cfg.SetValue("APD2", ADXORAuthenticationString);
                        cfg.removeElement("APD");
                        return true;
                    }
                    Logger.TraceLog(string.Format("[AD Login]YMF驗證APD失敗 {0} {1}", id, pwdHash.ToString()));
                    return false;
                }
                // Returns false when neither key exists, and also for any exception, such as a
                // value that is not valid Base64.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void btn_Exit_Click(object sender, EventArgs e)
        {
            // Exit disposes this dialog, closes the main form and ends the application's message
            // loops.
            Dispose();
            Global.frmMain.Close();
            Application.Exit();
        }

        private void lblReupdate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (File.Exists("ClientVerInfo.xml"))
            {
                File.Delete("ClientVerInfo.xml");
            }

            WebClient client = new WebClient();
            GZipHelper gzipHelper = new GZipHelper();
            string strUrl = WSRouting.UrlOuter_Update[0];
            // A failed download or decompression throws out of this handler before the registry
            // value is changed and before the restart.
            client.DownloadFile((strUrl + "ClientVerInfo.xml.gz"), "ClientVerInfo.xml.gz");
            gzipHelper.DecompressFile("ClientVerInfo.xml.gz", "ClientVerInfo.xml", true);


            //將ReleaseDate設為五年前以強制更新
            string keyName = @"Software\BRIVATIX";
            // Opens the key for writing and creates it when absent, so SetValue always has a key
            // to write to.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName, true);
            if (key == null)
                key = Registry.CurrentUser.CreateSubKey(keyName);

            key.SetValue("ReleaseDate", DateTime.Today.AddYears(-5).ToString("yyyyMMdd"));

            Global.frmMain.AutoRestart(0);//直接重開
        }

        private void lblLogReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opened modeless with all-log, pre-login and screenshot-upload flags set, so the
            // login dialog stays usable while it is open.
            BRIVATIX7804 frmAllLog = new BRIVATIX.BRIVATIX7804();
            frmAllLog.StartPosition = FormStartPosition.CenterScreen;
            frmAllLog.TopMost = true;
            frmAllLog.isAllLog = true;
            frmAllLog.isB4Login = true;
            frmAllLog.isUploadPrintScreen = true;//新增上傳截圖
            frmAllLog.Show();
        }
    }
}
