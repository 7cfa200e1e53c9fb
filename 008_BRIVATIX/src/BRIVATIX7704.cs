/*
 * Counts down a chosen number of minutes and seconds. While running, it recomputes the time left
 * every 200 ms against a fixed end time rather than subtracting from a counter, so late ticks do
 * not make the count drift. Start and pause move between two fields: endTime while running and
 * remain while paused. Reset clears remain, so the next start reads the spinners again. The
 * spinner values are read from the form's settings on load and written back on closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// [7704] 計時器: counts down the minutes and seconds set, shows the time left and, at zero,
    /// turns red and beeps. The length last used is kept in the form's settings.
    /// </summary>
    public class BRIVATIX7704 : TBrivatixForm
    {
        private Label lblTime;
        private NumericUpDown nudMinute;
        private NumericUpDown nudSecond;
        private Label lblMinute;
        private Label lblSecond;
        private Button btnStart;
        private Button btnReset;
        private Timer timer1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The moment the running count reaches zero. It is only read while timer1 is running.
        /// </summary>
        private DateTime endTime;
        /// <summary>
        /// Time left at the last pause. Zero means the next start takes its length from the
        /// spinners.
        /// </summary>
        private TimeSpan remain;

        public BRIVATIX7704()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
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
            this.lblTime = new System.Windows.Forms.Label();
            this.nudMinute = new System.Windows.Forms.NumericUpDown();
            this.nudSecond = new System.Windows.Forms.NumericUpDown();
            this.lblMinute = new System.Windows.Forms.Label();
            this.lblSecond = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSecond)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTime
            // 
            this.lblTime.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.Location = new System.Drawing.Point(4, 4);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(212, 48);
            this.lblTime.TabIndex = 0;
            this.lblTime.Text = "00:00";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nudMinute
            // 
            this.nudMinute.Location = new System.Drawing.Point(8, 60);
            this.nudMinute.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.nudMinute.Name = "nudMinute";
            this.nudMinute.Size = new System.Drawing.Size(48, 22);
            this.nudMinute.TabIndex = 1;
            // 
            // lblMinute
            // 
            this.lblMinute.AutoSize = true;
            this.lblMinute.Location = new System.Drawing.Point(58, 64);
            this.lblMinute.Name = "lblMinute";
            this.lblMinute.Size = new System.Drawing.Size(17, 12);
            this.lblMinute.TabIndex = 2;
            this.lblMinute.Text = "分";
            // 
            // nudSecond
            // 
            this.nudSecond.Location = new System.Drawing.Point(80, 60);
            this.nudSecond.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.nudSecond.Name = "nudSecond";
            this.nudSecond.Size = new System.Drawing.Size(40, 22);
            this.nudSecond.TabIndex = 3;
            // 
            // lblSecond
            // 
            this.lblSecond.AutoSize = true;
            this.lblSecond.Location = new System.Drawing.Point(122, 64);
            this.lblSecond.Name = "lblSecond";
            this.lblSecond.Size = new System.Drawing.Size(17, 12);
            this.lblSecond.TabIndex = 4;
            this.lblSecond.Text = "秒";
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(8, 90);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(100, 26);
            this.btnStart.TabIndex = 5;
            this.btnStart.Text = "開始";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(114, 90);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(100, 26);
            this.btnReset.TabIndex = 6;
            this.btnReset.Text = "重設";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // BRIVATIX7704
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(220, 122);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.nudMinute);
            this.Controls.Add(this.lblMinute);
            this.Controls.Add(this.nudSecond);
            this.Controls.Add(this.lblSecond);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnReset);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "BRIVATIX7704";
            this.Text = "BRIVATIX[7704]計時器";
            this.Load += new System.EventHandler(this.BRIVATIX7704_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7704_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSecond)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void BRIVATIX7704_Load(object sender, EventArgs e)
        {
            LoadFormSetting();
            // A saved value outside 0..Maximum (999 minutes, 59 seconds) is clamped, because
            // setting NumericUpDown.Value out of range throws. A missing value defaults to 5:00.
            nudMinute.Value = Math.Min(nudMinute.Maximum, Math.Max(0, GetSettingItem<int>("分", 5)));
            nudSecond.Value = Math.Min(nudSecond.Maximum, Math.Max(0, GetSettingItem<int>("秒", 0)));
            ShowRemain(new TimeSpan(0, (int)nudMinute.Value, (int)nudSecond.Value));
        }

        private void BRIVATIX7704_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer1.Stop();
            SetSettingItem("Int", "分", nudMinute.Value.ToString(), "false");
            SetSettingItem("Int", "秒", nudSecond.Value.ToString(), "false");
        }

        /// <summary>
        /// 開始 counts down from the set length (or goes on from a pause); 暫停 stops it.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // A click while running pauses: the time still left is kept in remain.
            if (timer1.Enabled)
            {
                timer1.Stop();
                remain = endTime - DateTime.Now;
                btnStart.Text = "開始";
                return;
            }
            // For example, paused with 1:30 left, the next start sets endTime to now plus 1:30.
            if (remain <= TimeSpan.Zero)
            {
                remain = new TimeSpan(0, (int)nudMinute.Value, (int)nudSecond.Value);
                // A length of 0:00 does not start the timer.
                if (remain <= TimeSpan.Zero) return;
            }
            endTime = DateTime.Now + remain;
            lblTime.ForeColor = SystemColors.ControlText;
            btnStart.Text = "暫停";
            timer1.Start();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            timer1.Stop();
            btnStart.Text = "開始";
            remain = TimeSpan.Zero;
            lblTime.ForeColor = SystemColors.ControlText;
            // The display goes back to the spinners' length, even if they were changed after the
            // count started.
            ShowRemain(new TimeSpan(0, (int)nudMinute.Value, (int)nudSecond.Value));
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            TimeSpan left = endTime - DateTime.Now;
            if (left <= TimeSpan.Zero)
            {
                timer1.Stop();
                remain = TimeSpan.Zero;
                btnStart.Text = "開始";
                ShowRemain(TimeSpan.Zero);
                // Red marks the finished count. Start and Reset set the colour back.
                lblTime.ForeColor = Color.Red;
                System.Media.SystemSounds.Exclamation.Play();
                return;
            }
            ShowRemain(left);
        }

        private void ShowRemain(TimeSpan left)
        {
            // Whole seconds are rounded up, so 00:01 shows until the end is reached.
            int seconds = (int)Math.Ceiling(left.TotalSeconds);
            // For example, 125.3 s rounds up to 126 and shows "02:06". 999 minutes shows "999:00".
            lblTime.Text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
        }
    }
}
