/*
 * Shows a small always-on-top tool window for picking a stop-profit condition and switching it on
 * or off, keeping all of its state in shared `Global` fields rather than in the form.
 * `Global.StopProfitIndex` holds the active mode (0 = tick count, 1 = best-five level, -1 = none
 * yet), and `Global.StopProfitCondition` maps each mode to its value text. The radio-button and
 * text handlers funnel every change through `SaveCondition`. The run button toggles
 * `Global.IsRunStopProfit` once the guards pass. Load rebuilds the controls from `Global`, so a
 * reopened window shows the last choice, and closing always clears the running flag.
 */
#region 畫面上所使用的全部Library
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DallaTor;
using System.Timers;
using BRIVATIX;
using System.Runtime.InteropServices;
#endregion
namespace BRIVATIX
{
    public class BRIVATIX7222 : TBrivatixForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rbnB5;
        private System.Windows.Forms.RadioButton rbnB4;
        private System.Windows.Forms.RadioButton rbnB3;
        private System.Windows.Forms.RadioButton rbnB2;
        private System.Windows.Forms.RadioButton rbnB1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbnTick;
        private System.Windows.Forms.RadioButton rbnBest5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private UserControls.CustomControls.NumberScroll tbxTick;

        /// <summary>
        /// Win32 call used in Load; `HWND_TOPMOST` (-1) with `SWP_NOSIZE | SWP_NOMOVE` raises the
        /// window above non-topmost windows without changing its size or position.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SetWindowPos(IntPtr hwnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);
        public IntPtr HWND_TOPMOST = new IntPtr(-1);
        public int SWP_NOSIZE = 0x0001;
        public int SWP_NOMOVE = 0x0002;

        public BRIVATIX7222()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
        }

        #region ===== Private Functions =====
        #region -----  設定控制項的預設值 -----
        /// <summary>
        /// Makes `index` the active mode and upserts its value, so each mode keeps its own entry. A
        /// later lookup by `StopProfitIndex` therefore always finds a key once this has run.
        /// </summary>
        private void SaveCondition(int index, string value)
        {
            Global.StopProfitIndex = index;
            if (Global.StopProfitCondition.ContainsKey(index))
            {
                Global.StopProfitCondition[index] = value;
            }
            else
            {
                Global.StopProfitCondition.Add(index, value);
            }
        }

        /// <summary>
        /// Shared by all five level buttons; the saved value is the sender's `Tag` ("1" to "5").
        /// `Checked` is not tested, so this also runs when a level button is cleared. Level buttons
        /// sit in `groupBox2`, apart from `rbnTick` and `rbnBest5`, so checking `rbnBest5` here
        /// clears `rbnTick` without clearing the level choice.
        /// </summary>
        private void rbnB1_CheckedChanged(object sender, EventArgs e)
        {
            rbnBest5.Checked = true;
            SaveCondition(1, ((RadioButton)sender).Tag.ToString());
        }

        /// <summary>
        /// Acts only on becoming checked; saves the current tick text as mode 0 and puts the cursor
        /// in the tick box for typing.
        /// </summary>
        private void rbnTick_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnTick.Checked)
            {
                SaveCondition(0, tbxTick.txtQty.Text);
                tbxTick.txtQty.Focus();
            }
        }

        /// <summary>
        /// Reapplies whichever level is already chosen. If none is checked, it falls back to level
        /// 5 by checking rbnB5.
        /// </summary>
        private void rbnBest5_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnBest5.Checked)
            {
                // Passing the level button as sender is what makes its `Tag` the saved value; `e`
                // is never read.
                if (rbnB1.Checked)
                    rbnB1_CheckedChanged(rbnB1, null);
                else if (rbnB2.Checked)
                    rbnB1_CheckedChanged(rbnB2, null);
                else if (rbnB3.Checked)
                    rbnB1_CheckedChanged(rbnB3, null);
                else if (rbnB4.Checked)
                    rbnB1_CheckedChanged(rbnB4, null);
                else if (rbnB5.Checked)
                    rbnB1_CheckedChanged(rbnB5, null);
                else
                    rbnB5.Checked = true;
            }
        }
        #endregion

        #region -----  按鈕操作 -----
        /// <summary>
        /// The statistics flag is set before the guards, so refused clicks are recorded too. The
        /// button's `FlatStyle` is the on/off state: `Standard` means stopped, `Popup` means
        /// running.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["StopProfitWizard"] = "1";

            if (!Global.IsPushLoadComplete)
            {
                MessageBox.Show("委託成交資料尚未接收完成，無法起動");
                return;
            }

            if (Global.StopProfitIndex == -1)
            {
                MessageBox.Show("請先設定下方條件");
                return;
            }

            if (btnRun.FlatStyle == FlatStyle.Standard)
            {
                btnRun.Text = "停 用";
                btnRun.FlatStyle = FlatStyle.Popup;
                Global.IsRunStopProfit = true;
                BackColor = Color.Orange;
            }
            else
            {
                btnRun.Text = "啟 動";
                btnRun.FlatStyle = FlatStyle.Standard;
                Global.IsRunStopProfit = false;
                BackColor = Control.DefaultBackColor;
            }
            // `StopProfitIndex` is not -1 here, and `SaveCondition` always adds its key, so this
            // lookup finds an entry.
            Logger.TraceLog(string.Format("IsRunStopProfit {0}; StopProfitIndex {1}; StopProfitCondition {2}", Global.IsRunStopProfit, Global.StopProfitIndex, Global.StopProfitCondition[Global.StopProfitIndex]));
        }

        /// <summary>
        /// Lets other code toggle the same way as a click, with the same guards and messages.
        /// </summary>
        public void ButtonSwitch()
        {
            btnRun_Click(null, null);
        }
        #endregion


        /// <summary>
        /// Accepts "+1", "-1" or a literal value. For "-1", a value of 1 or less is left as it is;
        /// any larger value is decremented.
        /// </summary>
        public void TickChanged(string tick)
        {
            switch (tick)
            {
                case "+1":
                    // Example: text "3" becomes "4".
                    tbxTick.txtQty.Text = (lib.ConvertSafe<int>(tbxTick.txtQty.Text) + 1).ToString();
                    break;
                case "-1":
                    if (lib.ConvertSafe<int>(tbxTick.txtQty.Text) > 1)
                        tbxTick.txtQty.Text = (lib.ConvertSafe<int>(tbxTick.txtQty.Text) - 1).ToString();
                    break;
                default:
                    tbxTick.txtQty.Text = tick;
                    break;
            }
            // Called directly so tick mode is selected and saved even when the text did not
            // change, as with "-1" at 1.
            tbxTick_TextChanged(null, null);
        }
        /// <summary>
        /// Wired in Load rather than in the designer. Any tick text change switches the form to
        /// tick mode and saves the text as mode 0's value.
        /// </summary>
        private void tbxTick_TextChanged(object sender, EventArgs e)
        {
            rbnTick.Checked = true;
            SaveCondition(0, tbxTick.txtQty.Text);
        }

        /// <summary>
        /// Order matters: the `TextChanged` handler is attached before the default tick text is
        /// written, so that write is also saved through `tbxTick_TextChanged`.
        /// </summary>
        private void BRIVATIX7222_Load(object sender, EventArgs e)
        {
            SetWindowPos(this.Handle, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE);

            tbxTick.txtQty.TextChanged += new System.EventHandler(this.tbxTick_TextChanged);

            tbxTick.scrollBarQty.Minimum = 1;

            // First open with no condition: defaults to tick mode with 3, or 1 when
            // `Global.Trader.isYunlin` is set.
            if (Global.StopProfitIndex == -1)
            {
                rbnTick.Checked = true;

                if (!Global.Trader.isYunlin)
                    tbxTick.txtQty.Text = "3";
                else
                    tbxTick.txtQty.Text = "1";

                SaveCondition(0, tbxTick.txtQty.Text);
            }

            // The button always starts in `Standard` style, so if stop profit is already running,
            // this call puts the button and back colour into the running look and sets the flag
            // again.
            if (Global.IsRunStopProfit)
            {
                btnRun_Click(null, null);
            }

            // Restores the controls from the saved mode. In mode 0, writing the text fires
            // `TextChanged`, which rechecks `rbnTick` and saves the same value. In mode 1,
            // checking a level button runs `rbnB1_CheckedChanged`, which checks `rbnBest5`. Values
            // other than "1" to "5" check nothing.
            switch (Global.StopProfitIndex)
            {
                case 0: //最小停損差
                    rbnTick.Checked = true;
                    tbxTick.txtQty.Text = Global.StopProfitCondition[Global.StopProfitIndex];
                    break;
                case 1: //依五檔報價
                    switch (Global.StopProfitCondition[Global.StopProfitIndex])
                    {
                        case "1":
                            rbnB1.Checked = true;
                            break;
                        case "2":
                            rbnB2.Checked = true;
                            break;
                        case "3":
                            rbnB3.Checked = true;
                            break;
                        case "4":
                            rbnB4.Checked = true;
                            break;
                        case "5":
                            rbnB5.Checked = true;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// In tick mode, reactivating the window either focuses the tick box or, if it already has
        /// focus, selects its text for overtyping.
        /// </summary>
        private void BRIVATIX7222_Activated(object sender, EventArgs e)
        {
            if (rbnTick.Checked)
                if (!tbxTick.txtQty.Focused)
                    tbxTick.txtQty.Focus();
                else
                    tbxTick.txtQty.SelectAll();
        }

        #endregion

        private void tbxTick_Enter(object sender, EventArgs e)
        {
            tbxTick.txtQty.SelectAll();
        }

        /// <summary>
        /// Stop profit ends whenever this window closes, regardless of the button state.
        /// </summary>
        private void BRIVATIX7222_FormClosing(object sender, FormClosingEventArgs e)
        {
            Global.IsRunStopProfit = false;
            Logger.TraceLog(string.Format("IsRunStopProfit {0}", Global.IsRunStopProfit));
        }

        /// <summary>
        /// Keyboard focus arriving at the run button is moved to the tick text.
        /// </summary>
        private void btnRun_Enter(object sender, EventArgs e)
        {
            tbxTick.txtQty.Focus();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// All five level buttons are wired to `rbnB1_CheckedChanged`; their `Tag` strings are the
        /// values saved for mode 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRun = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbnB5 = new System.Windows.Forms.RadioButton();
            this.rbnB4 = new System.Windows.Forms.RadioButton();
            this.rbnB3 = new System.Windows.Forms.RadioButton();
            this.rbnB2 = new System.Windows.Forms.RadioButton();
            this.rbnB1 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.rbnTick = new System.Windows.Forms.RadioButton();
            this.rbnBest5 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbxTick = new BRIVATIX.UserControls.CustomControls.NumberScroll();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRun
            // 
            this.btnRun.BackColor = System.Drawing.SystemColors.Control;
            this.btnRun.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new System.Drawing.Point(7, 18);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(57, 37);
            this.btnRun.TabIndex = 0;
            this.btnRun.Text = "啟 動";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            this.btnRun.Enter += new System.EventHandler(this.btnRun_Enter);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbnB5);
            this.groupBox2.Controls.Add(this.rbnB4);
            this.groupBox2.Controls.Add(this.rbnB3);
            this.groupBox2.Controls.Add(this.rbnB2);
            this.groupBox2.Controls.Add(this.rbnB1);
            this.groupBox2.Location = new System.Drawing.Point(11, 152);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(53, 171);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // 
            // rbnB5
            // 
            this.rbnB5.AutoSize = true;
            this.rbnB5.Location = new System.Drawing.Point(6, 143);
            this.rbnB5.Name = "rbnB5";
            this.rbnB5.Size = new System.Drawing.Size(41, 16);
            this.rbnB5.TabIndex = 4;
            this.rbnB5.TabStop = true;
            this.rbnB5.Tag = "5";
            this.rbnB5.Text = "5檔";
            this.rbnB5.UseVisualStyleBackColor = true;
            this.rbnB5.CheckedChanged += new System.EventHandler(this.rbnB1_CheckedChanged);
            // 
            // rbnB4
            // 
            this.rbnB4.AutoSize = true;
            this.rbnB4.Location = new System.Drawing.Point(6, 112);
            this.rbnB4.Name = "rbnB4";
            this.rbnB4.Size = new System.Drawing.Size(41, 16);
            this.rbnB4.TabIndex = 3;
            this.rbnB4.TabStop = true;
            this.rbnB4.Tag = "4";
            this.rbnB4.Text = "4檔";
            this.rbnB4.UseVisualStyleBackColor = true;
            this.rbnB4.CheckedChanged += new System.EventHandler(this.rbnB1_CheckedChanged);
            // 
            // rbnB3
            // 
            this.rbnB3.AutoSize = true;
            this.rbnB3.Location = new System.Drawing.Point(6, 80);
            this.rbnB3.Name = "rbnB3";
            this.rbnB3.Size = new System.Drawing.Size(41, 16);
            this.rbnB3.TabIndex = 2;
            this.rbnB3.TabStop = true;
            this.rbnB3.Tag = "3";
            this.rbnB3.Text = "3檔";
            this.rbnB3.UseVisualStyleBackColor = true;
            this.rbnB3.CheckedChanged += new System.EventHandler(this.rbnB1_CheckedChanged);
            // 
            // rbnB2
            // 
            this.rbnB2.AutoSize = true;
            this.rbnB2.Location = new System.Drawing.Point(6, 49);
            this.rbnB2.Name = "rbnB2";
            this.rbnB2.Size = new System.Drawing.Size(41, 16);
            this.rbnB2.TabIndex = 1;
            this.rbnB2.TabStop = true;
            this.rbnB2.Tag = "2";
            this.rbnB2.Text = "2檔";
            this.rbnB2.UseVisualStyleBackColor = true;
            this.rbnB2.CheckedChanged += new System.EventHandler(this.rbnB1_CheckedChanged);
            // 
            // rbnB1
            // 
            this.rbnB1.AutoSize = true;
            this.rbnB1.Location = new System.Drawing.Point(6, 18);
            this.rbnB1.Name = "rbnB1";
            this.rbnB1.Size = new System.Drawing.Size(41, 16);
            this.rbnB1.TabIndex = 0;
            this.rbnB1.TabStop = true;
            this.rbnB1.Tag = "1";
            this.rbnB1.Text = "1檔";
            this.rbnB1.UseVisualStyleBackColor = true;
            this.rbnB1.CheckedChanged += new System.EventHandler(this.rbnB1_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 123);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "Tick";
            // 
            // rbnTick
            // 
            this.rbnTick.AutoSize = true;
            this.rbnTick.Location = new System.Drawing.Point(8, 74);
            this.rbnTick.Name = "rbnTick";
            this.rbnTick.Size = new System.Drawing.Size(59, 16);
            this.rbnTick.TabIndex = 4;
            this.rbnTick.Text = "成交價";
            this.rbnTick.UseVisualStyleBackColor = true;
            this.rbnTick.CheckedChanged += new System.EventHandler(this.rbnTick_CheckedChanged);
            // 
            // rbnBest5
            // 
            this.rbnBest5.AutoSize = true;
            this.rbnBest5.Location = new System.Drawing.Point(8, 135);
            this.rbnBest5.Name = "rbnBest5";
            this.rbnBest5.Size = new System.Drawing.Size(59, 16);
            this.rbnBest5.TabIndex = 5;
            this.rbnBest5.Text = "五檔價";
            this.rbnBest5.UseVisualStyleBackColor = true;
            this.rbnBest5.CheckedChanged += new System.EventHandler(this.rbnBest5_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(-14, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(201, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "-------------------------------------------------";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(-5, 335);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 52);
            this.label3.TabIndex = 8;
            this.label3.Text = "切換啟動\r\n快速鍵請至\r\n「系統設定」";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(-20, 323);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(201, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "-------------------------------------------------";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbxTick);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.rbnBest5);
            this.groupBox1.Controls.Add(this.btnRun);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.rbnTick);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(71, 391);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "停利精靈";
            // 
            // tbxTick
            // 
            this.tbxTick.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxTick.Location = new System.Drawing.Point(11, 97);
            this.tbxTick.Name = "tbxTick";
            this.tbxTick.Size = new System.Drawing.Size(55, 26);
            this.tbxTick.TabIndex = 10;
            // 
            // BRIVATIX7222
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(71, 391);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimumSize = new System.Drawing.Size(48, 22);
            this.Name = "BRIVATIX7222";
            this.Activated += new System.EventHandler(this.BRIVATIX7222_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7222_FormClosing);
            this.Load += new System.EventHandler(this.BRIVATIX7222_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
