/*
 * A reusable, always-on-top message window that stacks timestamped notices newest-first, jolts
 * itself on screen and hides rather than closes. SetMsg adds the lines, moves the window back onto
 * the screen area if needed, shows it, shakes it and then re-runs the auto-close checkbox handler
 * so that timer1 starts a new countdown. timer1_Tick counts down and hides the window, gated by
 * canAutoClose, which each SetMsg overload sets. Load reads the auto-close settings, and
 * FormClosing saves them before cancelling a user close. Clicking a marked line opens a web page
 * or restarts the main form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace BRIVATIX
{
    public class YMFMSG : TBrivatixForm
    {
        private IContainer components = null;
        private Button btnOK;
        private Button btnClear;
        private CheckBox cbxAutoClose;
        private TextBox tbxSec;
        private System.Windows.Forms.Timer timer1;
        private ListView lvMSG;
        private ColumnHeader columnHeader1;

        public YMFMSG():base(false) 
        {
            Is顯示右上小框 = false;

            InitializeComponent();
        }
   
        /// <summary>
        /// Messages sent through this overload may be hidden by the countdown.
        /// </summary>
        public void SetMsg(string msg)
        {
            SetMsg(null, msg);
            canAutoClose = true;
        }
        public void SetMsg(string msg, bool 是否可自動關閉)
        {
            SetMsg(null, msg);
            canAutoClose = 是否可自動關閉;
        }
        public void SetMsg(Form ownForm, string msg)
        {
            string dt = DateTime.Now.ToString("yyyy/MM/dd");
            string tm = DateTime.Now.ToString("HH:mm:ss");
            Text = "(震動提醒) 訊息時間 " + dt + " " + tm;
            string[] arrMsg = msg.Split('\n');
            if (arrMsg.Length == 0)
                return;
            for (int i = 0; i < lvMSG.Items.Count; i++)
                lvMSG.Items[i].Text = lvMSG.Items[i].Text.Replace(">>", "　");
            // Each detail line is inserted at row 0, so the details end up in reverse order below
            // the header. For example, "H\nA\nB" gives the rows ">> tm H", "B", "A". Blank lines
            // are skipped.
            for (int i = 1; i < arrMsg.Length; i++)
            {
                if (arrMsg[i].Trim() == "")
                    continue;
                lvMSG.Items.Insert(0, "         " + arrMsg[i]);
            }

            // Messages that contain the certificate-site text or the restart text get a crimson
            // header. Other headers keep the list's blue font.
            if (msg.Contains("元大憑證官網"))
            {
                ListViewItem lvi = new ListViewItem();
                lvi.ForeColor = Color.Crimson;
                lvi.Text = ">> " + tm + " " + arrMsg[0];
                lvMSG.Items.Insert(0, lvi);
            }
			else if (msg.Contains("請重啟YMF系統"))
            {
                ListViewItem lvi = new ListViewItem();
                lvi.ForeColor = Color.Crimson;
                lvi.Text = ">> " + tm + " " + arrMsg[0];
                lvMSG.Items.Insert(0, lvi);
            }
			else
            lvMSG.Items.Insert(0, ">> " + tm + " " + arrMsg[0]);
            // Without an owner, a bounding box is built from the working areas of every screen.
            // The window moves only if its current bounds stick out of that box.
            int l = Left, t = Top, r = Right, b = Bottom;
            if (ownForm == null)
            {
                int LeftMin = Screen.AllScreens[0].WorkingArea.Left;
                int RightMax = Screen.AllScreens[0].WorkingArea.Right;
                int TopMin = Screen.AllScreens[0].WorkingArea.Top;
                int BottomMax = Screen.AllScreens[0].WorkingArea.Bottom;
                for (int i = 1; i < Screen.AllScreens.Length; i++)
                {
                    if (Screen.AllScreens[i].WorkingArea.Left < LeftMin)
                        LeftMin = Screen.AllScreens[i].WorkingArea.Left;
                    if (Screen.AllScreens[i].WorkingArea.Right > RightMax)
                        RightMax = Screen.AllScreens[i].WorkingArea.Right;
                    if (Screen.AllScreens[i].WorkingArea.Top < TopMin)
                        TopMin = Screen.AllScreens[i].WorkingArea.Top;
                    if (Screen.AllScreens[i].WorkingArea.Bottom > BottomMax)
                        BottomMax = Screen.AllScreens[i].WorkingArea.Bottom;
                }

                if (LeftMin > l || RightMax < r || TopMin > t || BottomMax < b)
                {
                    Screen screen = Screen.FromControl(Global.frmMain);
                    // The top-left corner goes to half the width and half the height of the
                    // working area of the screen that holds the main form. For example, 1920x1040
                    // gives (960, 520).
                    Location = new Point(screen.WorkingArea.Width / 2, screen.WorkingArea.Height / 2);
                }
            }
            else
                Location = lib.Cal計算子視窗出現在母視窗中央的Location值(this, ownForm);
            Visible = true; 
            StartPosition = FormStartPosition.WindowsDefaultBounds;
            TopMost = true;            
            // The window shakes only if more than 100 ms have passed since the previous message,
            // so a burst of messages shakes it once.
            if ((DateTime.Now - lastTime).TotalMilliseconds > 100)
                crazyShake();
            // Re-running the handler sets nextTime to null, so a new message restarts the full
            // countdown.
            cbxAutoClose_CheckedChanged(null, null);
            lastTime = DateTime.Now;
        }

        private DateTime lastTime = DateTime.Now;

        private bool canAutoClose = true;

        /// <summary>
        /// Makes 11 random jumps of -10 to 9 pixels each, sleeping 11 ms between jumps. This blocks
        /// the UI thread for about 121 ms and then restores the original location.
        /// </summary>
        private void crazyShake()
        {
            int Strength = 10;
            Point orgPoint = Location;
            Random rnd = new Random(DateTime.Now.Millisecond);
            for (int i = 0; i < 11; i++)
            {
                Point p = new Point(orgPoint.X + rnd.Next(-Strength, Strength), orgPoint.Y + rnd.Next(-Strength, Strength));
                Location = p;
                Thread.Sleep(11);
            }
            Location = orgPoint;
        }

        /// <summary>
        /// A null value means the countdown is armed but has no deadline yet. The next tick
        /// computes the deadline from tbxSec.
        /// </summary>
        private DateTime? nextTime = null;

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Clears the history and hides the window; the same instance is reused by later
            // messages.
            lvMSG.Items.Clear();
            Visible = false;
        }

        private void YMFMSG_Load(object sender, EventArgs e)
        {
            Name = "YMFMSG";
            LoadFormSetting();
            cbxAutoClose.Checked = GetSettingItem<bool>("AutoClose", false);
            tbxSec.Text = GetSettingItem<string>("SEC", "5");
            // Sizes the single column to the list width less 24. SizeChanged repeats this on
            // resize.
            lvMSG.Columns[0].Width = lvMSG.Width - 24;
        }

        private void cbxAutoClose_CheckedChanged(object sender, EventArgs e)
        {
            if (cbxAutoClose.Checked)
            {
                // When a value below 1 is rejected, unchecking the box raises CheckedChanged
                // again. That second pass runs the else branch, which stops the timer and
                // re-enables the text box.
                if (lib.ConvertSafe<int>(tbxSec.Text) < 1)
                {
                    lvMSG.Items.Insert(0, " 自動關閉時間至少1秒!!");
                    tbxSec.Text = "1";
                    cbxAutoClose.Checked = false;
                    return;
                }
                // The seconds box is locked while counting, so the deadline cannot change
                // mid-countdown.
                tbxSec.Enabled = false;
                nextTime = null;
                timer1.Enabled = true;
            }
            else
            {
                btnOK.Text = "關閉";
                timer1.Enabled = false;
                tbxSec.Enabled = true;
            }
        }

        private void YMFMSG_FormClosing(object sender, FormClosingEventArgs e)
        {
            lvMSG.Items.Clear();
            SetSettingItem("string", "AutoClose", cbxAutoClose.Checked.ToString(), "false");
            SetSettingItem("string", "SEC", tbxSec.Text, "false");
            SaveFormSetting("FormSetting\\");
            
            // Settings are saved on every close attempt. Application exit, system shutdown and
            // Task Manager let the form close.
            if (e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.TaskManagerClosing)
                return;
            // Otherwise closing is cancelled and the form is hidden, so the same instance serves
            // later SetMsg calls.
            e.Cancel = true;
            Visible = false;
            // Re-allows auto-close after a user close, whatever the last SetMsg overload chose.
            canAutoClose = true;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            lvMSG.Items.Clear();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // While canAutoClose is false the timer keeps ticking but never counts down or hides
            // the window.
            if (canAutoClose == false)
                return;
            if(nextTime == null)
            {
                int sec = lib.ConvertSafe<int>(tbxSec.Text);
                nextTime = DateTime.Now.AddSeconds(sec);
            }
            // Shows the remaining whole seconds on the button. At 0 or below, the timer stops and
            // the window hides, but the list keeps its items.
            int remainSec = lib.ConvertSafe<int>((nextTime.Value - DateTime.Now).TotalSeconds);
            btnOK.Text = "關閉(" + remainSec.ToString() + ")";
            if (remainSec <= 0)
            {
                timer1.Enabled = false;
                Visible = false;
            }
        }

        private void lvMSG_MouseClick(object sender, MouseEventArgs e)
        {
            bool b憑證 = false;
            bool b重啟 = false;
            if (lvMSG.SelectedItems != null && lvMSG.SelectedItems.Count > 0)
            {
                if (lvMSG.SelectedItems[0].Text.Contains("元大憑證官網"))
                    b憑證 = true;
                else
                    if (lvMSG.SelectedItems[0].Text.Contains(">>點我立即重啟<<"))
                    b重啟 = true;

                // Clearing the selection lets a later click on the same line read it again.
                lvMSG.SelectedItems[0].Selected = false;
            }

            // A line with the certificate-site text opens the site through the shell, and a line
            // with the restart text calls AutoRestart(0) on the main form.
            if (b憑證)
                System.Diagnostics.Process.Start("https://certificate.example/WebTrade/Login/OTPLogin");
            else
                if (b重啟)
                Global.frmMain.AutoRestart(0);
        }

        private void YMFMSG_SizeChanged(object sender, EventArgs e)
        {
            lvMSG.Columns[0].Width = lvMSG.Width - 24;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "Content",
            "Content",
            "Content",
            "Content",
            "Content",
            "Content",
            "Content",
            "Content",
            "Content",
            "Content",
            "Content"}, -1);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tbxSec = new System.Windows.Forms.TextBox();
            this.cbxAutoClose = new System.Windows.Forms.CheckBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lvMSG = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tbxSec
            // 
            this.tbxSec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbxSec.Location = new System.Drawing.Point(93, 167);
            this.tbxSec.Name = "tbxSec";
            this.tbxSec.Size = new System.Drawing.Size(18, 22);
            this.tbxSec.TabIndex = 5;
            this.tbxSec.Text = "5";
            // 
            // cbxAutoClose
            // 
            this.cbxAutoClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbxAutoClose.AutoSize = true;
            this.cbxAutoClose.Location = new System.Drawing.Point(15, 170);
            this.cbxAutoClose.Name = "cbxAutoClose";
            this.cbxAutoClose.Size = new System.Drawing.Size(80, 16);
            this.cbxAutoClose.TabIndex = 4;
            this.cbxAutoClose.Text = "自動關(秒)";
            this.cbxAutoClose.UseVisualStyleBackColor = true;
            this.cbxAutoClose.CheckedChanged += new System.EventHandler(this.cbxAutoClose_CheckedChanged);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClear.BackColor = System.Drawing.Color.LightGray;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnClear.Location = new System.Drawing.Point(118, 166);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(63, 25);
            this.btnClear.TabIndex = 3;
            this.btnClear.Text = "清空";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.LightGray;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOK.Location = new System.Drawing.Point(187, 166);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(180, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "關閉";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lvMSG
            // 
            this.lvMSG.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMSG.AutoArrange = false;
            this.lvMSG.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(239)))), ((int)(((byte)(207)))));
            this.lvMSG.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvMSG.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvMSG.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lvMSG.ForeColor = System.Drawing.Color.Blue;
            this.lvMSG.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvMSG.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.lvMSG.Location = new System.Drawing.Point(3, 3);
            this.lvMSG.Margin = new System.Windows.Forms.Padding(5);
            this.lvMSG.MultiSelect = false;
            this.lvMSG.Name = "lvMSG";
            this.lvMSG.ShowGroups = false;
            this.lvMSG.Size = new System.Drawing.Size(377, 152);
            this.lvMSG.TabIndex = 6;
            this.lvMSG.UseCompatibleStateImageBehavior = false;
            this.lvMSG.View = System.Windows.Forms.View.Details;
            this.lvMSG.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvMSG_MouseClick);
            // 
            // YMFMSG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(239)))), ((int)(((byte)(207)))));
            this.ClientSize = new System.Drawing.Size(383, 196);
            this.Controls.Add(this.lvMSG);
            this.Controls.Add(this.tbxSec);
            this.Controls.Add(this.cbxAutoClose);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnOK);
            this.Name = "YMFMSG";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系統訊息 (震動提醒)";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.YMFMSG_FormClosing);
            this.Load += new System.EventHandler(this.YMFMSG_Load);
            this.SizeChanged += new System.EventHandler(this.YMFMSG_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
