/*
 * Lets the user edit and start a two-group stop-profit setting kept in the WizardSetting passed to
 * the constructor, using radio buttons, tick spinners and check boxes. Choosing a radio button or
 * editing a tick box ends in SaveCondition. It stores the value in the StopProfitCondition
 * dictionary under keys 0 to 3: 0 and 1 hold the first group's tick value and best-five level, and
 * 2 and 3 hold the same for the second group. It also records the chosen key as StopProfit_Index
 * or StopProfit_Index2. Load restores the saved choice by setting controls, so the same handlers
 * rewrite the setting as it loads. btnRun_Click starts or stops using the button's FlatStyle as
 * the state, and mm再進場畫面 resizes the parent to show or hide the second group.
 */
using C1.Win.C1FlexGrid.Util;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using TheCodeKing.ActiveButtons.Utils;
using BRIVATIX.UserControls.CustomControls;
using BRIVATIX.UserControls.OrderBar;
using BRIVATIX.UserControls.OrderBar.MiniTradePlus;
using System.Drawing.Drawing2D;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    public class StopProfitWizard : UserControl
    {
        public Form host;
        /// <summary>
        /// Shared setting read and written by every handler; only the second constructor assigns
        /// it, and Load dereferences it at once.
        /// </summary>
        private WizardSetting s;
        private System.Drawing.Color outside = System.Drawing.Color.Orange;
        private System.Drawing.Color inside = System.Drawing.Color.Orchid;

        public StopProfitWizard()
        {
            InitializeComponent();
        }

        public StopProfitWizard(WizardSetting setting)
        {
            InitializeComponent();
            s = setting;
        }

        private void StopProfitWizard_Load(object sender, EventArgs e)
        {
            // TextChanged is hooked after Text is assigned, so restoring the tick value does not
            // run tbxTick_TextChanged or change the saved first-set selection.
            tbxTick.SetMinValue(1);
            // Both spinners stop at 300 ticks; the lower bound is 1 here and 2 for tbxTick2.
            tbxTick.scrollBarQty.Maximum = 300;
            tbxTick.txtQty.Text = s.StopProfit_Tick;
            tbxTick.txtQty.TextChanged += this.tbxTick_TextChanged;

            tbxTick2.SetMinValue(2);
            tbxTick2.scrollBarQty.Maximum = 300;
            tbxTick2.txtQty.Text = s.StopProfit_Tick2;
            tbxTick2.txtQty.TextChanged += this.tbxTick2_TextChanged;

            // The four keys are seeded from the separate saved fields only when the dictionary is
            // empty; after that the switches below read the dictionary.
            if (s.StopProfitCondition.Count == 0)
            {
                s.StopProfitCondition.Add(0, s.StopProfit_Tick);
                s.StopProfitCondition.Add(1, s.StopProfit_L2);

                s.StopProfitCondition.Add(2, s.StopProfit_Tick2);
                s.StopProfitCondition.Add(3, s.StopProfit_L22);
            }

            // The tick boxes above are filled before their TextChanged handlers are hooked, so
            // this is still the saved index.
            int stopProfit_Index = s.StopProfit_Index;
            switch (stopProfit_Index)
            {
                case -1:
                    // Nothing saved yet: the tick box becomes the first-set condition.
                    rbnTick.Checked = true;
                    break;

                case 0:
                    // With the handler now hooked, this assignment can run tbxTick_TextChanged,
                    // which saves the same text again as key 0.
                    tbxTick.txtQty.Text = s.StopProfitCondition[s.StopProfit_Index];
                    rbnTick.Checked = true;
                    break;

                case 1:
                    // Restoring the text may pass through tbxTick_TextChanged and set
                    // StopProfit_Index to 0 for a moment; checking a level button or rbnBest5
                    // below moves it back to 1.
                    tbxTick.txtQty.Text = s.StopProfitCondition[0];

                    switch (s.StopProfitCondition[1])
                    {
                        case "1":
                            this.rbnB1.Checked = true;
                            break;

                        case "2":
                            this.rbnB2.Checked = true;
                            break;

                        case "3":
                            this.rbnB3.Checked = true;
                            break;

                        case "4":
                            this.rbnB4.Checked = true;
                            break;

                        case "5":
                            this.rbnB5.Checked = true;
                            break;
                    }
                    // This also covers a stored level outside "1" to "5": rbnBest5_CheckedChanged
                    // then finds no level checked, checks rbnB5, and the level becomes "5".
                    this.rbnBest5.Checked = true;
                    break;
            }

            // The second group has no -1 case, so with nothing saved neither rbnTick2 nor
            // rbnBest52 is checked until cbxPingPong_CheckedChanged supplies defaults.
            stopProfit_Index = s.StopProfit_Index2;
            switch (stopProfit_Index)
            {
                case 2:
                    tbxTick2.txtQty.Text = s.StopProfitCondition[s.StopProfit_Index2];
                    rbnTick2.Checked = true;
                    break;

                case 3:
                    tbxTick2.txtQty.Text = s.StopProfitCondition[2];

                    switch (s.StopProfitCondition[3])
                    {
                        case "1":
                            this.rbnB12.Checked = true;
                            break;

                        case "2":
                            this.rbnB22.Checked = true;
                            break;

                        case "3":
                            this.rbnB32.Checked = true;
                            break;

                        case "4":
                            this.rbnB42.Checked = true;
                            break;

                        case "5":
                            this.rbnB52.Checked = true;
                            break;
                    }
                    this.rbnBest52.Checked = true;
                    break;
            }

            // These assignments fire their handlers only on a change, and the handlers write the
            // same values back.
            cbxTouch.Checked = s.StopProfitIsTouchOrder;
            cbxAlwaysSend.Checked = s.StopProfit_AlwaysSend;

            // btnRun_Click toggles from the button's current style, which is Standard at load, so
            // this call arms it. All its guards still apply, and if one refuses, IsRunStopProfit
            // stays false to match the stopped button.
            if (s.IsRunStopProfit)
            {
                s.IsRunStopProfit = false;
                btnRun_Click(null, null);
            }
            // Because this runs last, checking cbxPingPong from the saved flag fires
            // cbxPingPong_CheckedChanged after the conditions are restored.
            mm再進場畫面();
        }

        public void btnRun_Click(object sender, EventArgs e)
        {
            // Both guards come before the toggle, so stopping is refused too while the push load
            // is incomplete or no first condition is set.
            if (Global.IsPushLoadComplete == false)
            {
                MessageBox.Show("委託成交資料尚未接收完成，無法起動");
                return;
            }

            if (s.StopProfit_Index == -1)
            {
                MessageBox.Show("請先設定下方條件");
                return;
            }

            // The button's FlatStyle, not s.IsRunStopProfit, picks the branch: Standard means
            // stopped and Popup means running, so the two are changed together.
            if (btnRun.FlatStyle == System.Windows.Forms.FlatStyle.Standard)
            {
                /// 檢查停利設定中是否有任何一筆和現在設定的帳號、商品相同
                if (((BRIVATIX72052)s.frm.Parent.Parent).檢查是否有同帳號同商品的72052也開啟停利())
                {
                    // A refusal leaves the button, colours and IsRunStopProfit unchanged; the cast
                    // above requires s.frm's grandparent to be a BRIVATIX72052.
                    MessageBox.Show(s.frm, "請確認是否包含相同帳號、相同商品之停利設定");
                    return;
                }

                btnRun.Text = "停用";
                btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Popup;

                s.IsRunStopProfit = true;

                // Each start clears StopProfitFixPrice, as cbxFixPrice_CheckedChanged also does.
                s.StopProfitFixPrice = "";

                // While running, the panel is orange, and in each group the chosen mode is yellow
                // and its partner orange. The CheckedChanged handlers later give the partner
                // this.BackColor, so they keep the same scheme.
                this.BackColor = Color.Orange;

                if (rbnTick.Checked)
                {
                    rbnTick.BackColor = Color.Yellow;
                    rbnBest5.BackColor = Color.Orange;
                }
                else
                {
                    rbnTick.BackColor = Color.Orange;
                    rbnBest5.BackColor = Color.Yellow;
                }

                if (rbnTick2.Checked)
                {
                    rbnTick2.BackColor = Color.Yellow;
                    rbnBest52.BackColor = Color.Orange;
                }
                else
                {
                    rbnTick2.BackColor = Color.Orange;
                    rbnBest52.BackColor = Color.Yellow;
                }
            }
            else
            {
                btnRun.Text = "啟動";
                btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Standard;

                s.IsRunStopProfit = false;

                // Stopping restores the control colour, which the CheckedChanged handlers then
                // also use for the unchosen partner.
                this.BackColor = SystemColors.Control;

                if (rbnTick.Checked)
                {
                    rbnTick.BackColor = Color.Yellow;
                    rbnBest5.BackColor = SystemColors.Control;
                }
                else
                {
                    rbnTick.BackColor = SystemColors.Control;
                    rbnBest5.BackColor = Color.Yellow;
                }

                if (rbnTick2.Checked)
                {
                    rbnTick2.BackColor = Color.Yellow;
                    rbnBest52.BackColor = SystemColors.Control;
                }
                else
                {
                    rbnTick2.BackColor = SystemColors.Control;
                    rbnBest52.BackColor = Color.Yellow;
                }
            }

            TraceLog();
        }

        /// <summary>
        /// An index that is not a key of StopProfitCondition, such as -1, is logged with an empty
        /// condition.
        /// </summary>
        private void TraceLog()
        {
            if (s.StopProfitPingPong)
            {
                // With ping-pong on, the second group's index and condition are logged as well.
                Logger.TraceLog($"72052 停利精靈 IsRunStopProfit {s.IsRunStopProfit}; StopProfitIndex {s.StopProfit_Index}; StopProfitCondition {ConditionText(s.StopProfit_Index)} StopProfitIndex {s.StopProfit_Index2}; StopProfitCondition {ConditionText(s.StopProfit_Index2)}");
            }
            else
            {
                Logger.TraceLog($"72052 停利精靈 IsRunStopProfit {s.IsRunStopProfit}; StopProfitIndex {s.StopProfit_Index}; StopProfitCondition {ConditionText(s.StopProfit_Index)}");
            }
        }

        private string ConditionText(int index)
        {
            return s.StopProfitCondition.ContainsKey(index) ? s.StopProfitCondition[index] : "";
        }

        /// <summary>
        /// Only the check matters, not the uncheck. The current spinner text becomes key 0 with
        /// StopProfit_Index 0, and focus moves to the spinner.
        /// </summary>
        private void rbnTick_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnTick.Checked)
            {
                SaveCondition(0, tbxTick.txtQty.Text);
                tbxTick.txtQty.Focus();
            }

            // The partner takes the panel colour: orange while running, the control colour when
            // stopped.
            if (rbnTick.Checked)
            {
                rbnBest5.BackColor = this.BackColor;
                rbnTick.BackColor = Color.Yellow;
            }
        }

        private void rbnTick2_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnTick2.Checked)
            {
                SaveCondition(2, tbxTick2.txtQty.Text);
                tbxTick2.txtQty.Focus();
            }

            if (rbnTick2.Checked)
            {
                rbnBest52.BackColor = this.BackColor;
                rbnTick2.BackColor = Color.Yellow;
            }
        }

        /// <summary>
        /// Choosing best-five saves nothing by itself. It replays rbnB1_CheckedChanged for
        /// whichever level is checked, so key 1 and StopProfit_Index 1 are written; with no level
        /// checked it checks rbnB5, whose own handler saves "5".
        /// </summary>
        private void rbnBest5_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnBest5.Checked)
            {
                rbnBest5.BackColor = Color.Yellow;
                rbnTick.BackColor = this.BackColor;

                if (rbnB1.Checked)
                {
                    rbnB1_CheckedChanged(rbnB1, null);
                    return;
                }

                if (rbnB2.Checked)
                {
                    rbnB1_CheckedChanged(rbnB2, null);
                    return;
                }
                if (rbnB3.Checked)
                {
                    rbnB1_CheckedChanged(rbnB3, null);
                    return;
                }
                if (rbnB4.Checked)
                {
                    rbnB1_CheckedChanged(rbnB4, null);
                    return;
                }
                if (rbnB5.Checked)
                {
                    rbnB1_CheckedChanged(rbnB5, null);
                    return;
                }
                rbnB5.Checked = true;
            }
        }

        /// <summary>
        /// Mirrors rbnBest5_CheckedChanged for the second group, saving key 3 through
        /// rbnB12_CheckedChanged and defaulting to rbnB52.
        /// </summary>
        private void rbnBest52_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnBest52.Checked)
            {
                rbnBest52.BackColor = Color.Yellow;
                rbnTick2.BackColor = this.BackColor;

                if (rbnB12.Checked)
                {
                    rbnB12_CheckedChanged(rbnB12, null);
                    return;
                }

                if (rbnB22.Checked)
                {
                    rbnB12_CheckedChanged(rbnB22, null);
                    return;
                }
                if (rbnB32.Checked)
                {
                    rbnB12_CheckedChanged(rbnB32, null);
                    return;
                }
                if (rbnB42.Checked)
                {
                    rbnB12_CheckedChanged(rbnB42, null);
                    return;
                }
                if (rbnB52.Checked)
                {
                    rbnB12_CheckedChanged(rbnB52, null);
                    return;
                }
                rbnB52.Checked = true;
            }
        }

        /// <summary>
        /// Keys 0 and 1 update StopProfit_Index, and keys 2 and 3 update StopProfit_Index2. For
        /// example, SaveCondition(3, "4") sets Index2 to 3 and stores "4" under key 3, adding the
        /// key if it is new.
        /// </summary>
        private void SaveCondition(int index, string value)
        {
            if (index > 1)
            {
                s.StopProfit_Index2 = index;
            }
            else
            {
                s.StopProfit_Index = index;
            }

            if (s.StopProfitCondition.ContainsKey(index))
            {
                s.StopProfitCondition[index] = value;
            }
            else
            {
                s.StopProfitCondition.Add(index, value);
            }

            TraceLog();
        }

        /// <summary>
        /// Shared by rbnB1 to rbnB5, whose Tag strings "1" to "5" become the level. Checking
        /// rbnBest5 first may re-enter this method through rbnBest5_CheckedChanged, which saves
        /// before this call saves again. The handler does not test Checked, so it also runs for a
        /// button being unchecked.
        /// </summary>
        private void rbnB1_CheckedChanged(object sender, EventArgs e)
        {
            rbnBest5.Checked = true;
            SaveCondition(1, ((RadioButton)sender).Tag.ToString());
            s.StopProfit_L2 = ((RadioButton)sender).Tag.ToString();
        }

        /// <summary>
        /// Same as rbnB1_CheckedChanged for rbnB12 to rbnB52, saving under key 3 and into
        /// StopProfit_L22.
        /// </summary>
        private void rbnB12_CheckedChanged(object sender, EventArgs e)
        {
            rbnBest52.Checked = true;
            SaveCondition(3, ((RadioButton)sender).Tag.ToString());
            s.StopProfit_L22 = ((RadioButton)sender).Tag.ToString();
        }

        /// <summary>
        /// Editing the count switches the group to tick mode. If rbnTick was not yet checked, its
        /// handler saves first; then the new text is saved as key 0 and StopProfit_Tick.
        /// </summary>
        private void tbxTick_TextChanged(object sender, EventArgs e)
        {
            rbnTick.Checked = true;
            SaveCondition(0, tbxTick.txtQty.Text);
            s.StopProfit_Tick = tbxTick.txtQty.Text;
        }

        /// <summary>
        /// The second group's version, writing key 2 and StopProfit_Tick2.
        /// </summary>
        private void tbxTick2_TextChanged(object sender, EventArgs e)
        {
            rbnTick2.Checked = true;
            SaveCondition(2, tbxTick2.txtQty.Text);
            s.StopProfit_Tick2 = tbxTick2.txtQty.Text;
        }

        private void tbxTick_Enter(object sender, EventArgs e)
        {
            // Selecting everything lets a typed count replace the old one.
            this.tbxTick.txtQty.SelectAll();
        }

        private void btnRun_Enter(object sender, EventArgs e)
        {
            // Focus does not stay on btnRun; it goes to the first spinner, whose Enter handler
            // selects its text.
            tbxTick.txtQty.Focus();
        }

        private void cbxTouch_CheckedChanged(object sender, EventArgs e)
        {
            s.StopProfitIsTouchOrder = cbxTouch.Checked;
        }

        private void cbxFixPrice_CheckedChanged(object sender, EventArgs e)
        {
            // cbxFixPrice starts disabled in InitializeComponent.
            s.StopProfitFixPrice = "";
            s.IsStopProfitFixPrice = cbxFixPrice.Checked;
        }

        private void cbxPingPong_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is stored first because mm再進場畫面 reads it to set the height and the check
            // box state.
            s.StopProfitPingPong = cbxPingPong.Checked;

            mm再進場畫面();

            // A second group that was never set gets defaults: tick text "3", then best-five with
            // level 3. StopProfit_Index2 ends at 3 with "3" under key 3.
            if (s.StopProfit_Index2 == -1)
            {
                this.tbxTick2.txtQty.Text = "3";
                this.rbnBest52.Checked = true;
                this.rbnB32.Checked = true;
            }

            TraceLog();
        }

        private void mm再進場畫面()
        {
            // Needs a parent. Its height is 860 with the second group shown and 530 without, plus
            // 11 when Win32.DwmIsCompositionEnabled is true.
            if (s.StopProfitPingPong)
            {
                cbxPingPong.ForeColor = System.Drawing.Color.Red;
                this.Parent.Height = 860;
                // Assigning Checked fires cbxPingPong_CheckedChanged only when the value changes,
                // as it can at Load; from inside that handler the value already matches.
                cbxPingPong.Checked = true;
            }
            else
            {
                cbxPingPong.ForeColor = System.Drawing.Color.Black;
                this.Parent.Height = 530;
                cbxPingPong.Checked = false;
            }
            if (Win32.DwmIsCompositionEnabled)
            {
                this.Parent.Height += 11;
            }
        }

        private void cbxAlwaysSend_CheckedChanged(object sender, EventArgs e)
        {
            s.StopProfit_AlwaysSend = cbxAlwaysSend.Checked;
        }

        #region " Windows Form 設計工具產生的程式碼 "

        /// <summary>
        /// 另提供-Dispose 實作的工作，請勿修改這個方法的內容。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //連結 OS 元件設計工具所需的功能。
        private IContainer components;

        //注意: 下列的程序為 OS 元件設計工具所需的部份。
        //請勿使用程式碼編輯器進行修改。
        //這裡可能會使程式發生問題。
        private GroupBox groupBox1;
        /// <summary>
        /// Tick count for the first group; its txtQty text is what key 0 stores.
        /// </summary>
        private NumberScroll tbxTick;
        private RadioButton rbnBest5;
        private Button btnRun;
        private GroupBox groupBox2;
        private RadioButton rbnB5;
        private RadioButton rbnB4;
        private RadioButton rbnB3;
        private RadioButton rbnB2;
        private RadioButton rbnB1;
        private RadioButton rbnTick;
        private Label label1;
        private Label label2;
        private CheckBox cbxTouch;
        private CheckBox cbxFixPrice;
        private GroupBox groupBox4;
        private RadioButton rbnTick2;
        private Label label4;
        private GroupBox groupBox5;
        private RadioButton rbnB52;
        private RadioButton rbnB42;
        private RadioButton rbnB32;
        private RadioButton rbnB22;
        private RadioButton rbnB12;
        private RadioButton rbnBest52;
        private CheckBox cbxPingPong;
        /// <summary>
        /// Tick count for the second group, stored under key 2.
        /// </summary>
        private NumberScroll tbxTick2;
        private GroupBox groupBox3;
        private CheckBox cbxAlwaysSend;
        private Label label13;

        /// <summary>
        /// Wires rbnB1 to rbnB5 to the shared rbnB1_CheckedChanged, and rbnB12 to rbnB52 to
        /// rbnB12_CheckedChanged, with Tag strings "1" to "5". The spinners' text-change handlers
        /// are hooked in Load instead.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox4 = new System.Windows.Forms.GroupBox();
            rbnTick2 = new System.Windows.Forms.RadioButton();
            label4 = new System.Windows.Forms.Label();
            groupBox5 = new System.Windows.Forms.GroupBox();
            rbnB52 = new System.Windows.Forms.RadioButton();
            rbnB42 = new System.Windows.Forms.RadioButton();
            rbnB32 = new System.Windows.Forms.RadioButton();
            rbnB22 = new System.Windows.Forms.RadioButton();
            rbnB12 = new System.Windows.Forms.RadioButton();
            rbnBest52 = new System.Windows.Forms.RadioButton();
            groupBox3 = new System.Windows.Forms.GroupBox();
            cbxAlwaysSend = new System.Windows.Forms.CheckBox();
            rbnTick = new System.Windows.Forms.RadioButton();
            label1 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            rbnB5 = new System.Windows.Forms.RadioButton();
            rbnB4 = new System.Windows.Forms.RadioButton();
            rbnB3 = new System.Windows.Forms.RadioButton();
            rbnB2 = new System.Windows.Forms.RadioButton();
            rbnB1 = new System.Windows.Forms.RadioButton();
            rbnBest5 = new System.Windows.Forms.RadioButton();
            cbxPingPong = new System.Windows.Forms.CheckBox();
            cbxFixPrice = new System.Windows.Forms.CheckBox();
            cbxTouch = new System.Windows.Forms.CheckBox();
            btnRun = new System.Windows.Forms.Button();
            label2 = new System.Windows.Forms.Label();
            tbxTick2 = new NumberScroll();
            tbxTick = new NumberScroll();
            label13 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox5.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            //
            //groupBox1
            //
            groupBox1.Controls.Add(label13);
            groupBox1.Controls.Add(groupBox4);
            groupBox1.Controls.Add(groupBox3);
            groupBox1.Controls.Add(cbxPingPong);
            groupBox1.Controls.Add(cbxFixPrice);
            groupBox1.Controls.Add(cbxTouch);
            groupBox1.Controls.Add(btnRun);
            groupBox1.Controls.Add(label2);
            groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox1.Location = new System.Drawing.Point(0, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(74, 835);
            groupBox1.TabIndex = 11;
            groupBox1.TabStop = false;
            groupBox1.Text = "停利";
            //
            //groupBox4
            //
            groupBox4.Controls.Add(rbnTick2);
            groupBox4.Controls.Add(label4);
            groupBox4.Controls.Add(groupBox5);
            groupBox4.Controls.Add(rbnBest52);
            groupBox4.Controls.Add(tbxTick2);
            groupBox4.Location = new System.Drawing.Point(2, 498);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(68, 293);
            groupBox4.TabIndex = 16;
            groupBox4.TabStop = false;
            groupBox4.Text = "回補";
            //
            //rbnTick2
            //
            rbnTick2.AutoSize = true;
            rbnTick2.Location = new System.Drawing.Point(6, 21);
            rbnTick2.Name = "rbnTick2";
            rbnTick2.Size = new System.Drawing.Size(59, 16);
            rbnTick2.TabIndex = 4;
            rbnTick2.Text = "成交價";
            rbnTick2.UseVisualStyleBackColor = true;
            rbnTick2.CheckedChanged += rbnTick2_CheckedChanged;
            //
            //label4
            //
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(20, 76);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(26, 12);
            label4.TabIndex = 2;
            label4.Text = "Tick";
            //
            //groupBox5
            //
            groupBox5.Controls.Add(rbnB52);
            groupBox5.Controls.Add(rbnB42);
            groupBox5.Controls.Add(rbnB32);
            groupBox5.Controls.Add(rbnB22);
            groupBox5.Controls.Add(rbnB12);
            groupBox5.Location = new System.Drawing.Point(5, 114);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new System.Drawing.Size(60, 171);
            groupBox5.TabIndex = 3;
            groupBox5.TabStop = false;
            //
            //rbnB52
            //
            rbnB52.AutoSize = true;
            rbnB52.Location = new System.Drawing.Point(8, 143);
            rbnB52.Name = "rbnB52";
            rbnB52.Size = new System.Drawing.Size(41, 16);
            rbnB52.TabIndex = 4;
            rbnB52.TabStop = true;
            rbnB52.Tag = "5";
            rbnB52.Text = "5檔";
            rbnB52.UseVisualStyleBackColor = true;
            rbnB52.CheckedChanged += rbnB12_CheckedChanged;
            //
            //rbnB42
            //
            rbnB42.AutoSize = true;
            rbnB42.Location = new System.Drawing.Point(8, 112);
            rbnB42.Name = "rbnB42";
            rbnB42.Size = new System.Drawing.Size(41, 16);
            rbnB42.TabIndex = 3;
            rbnB42.TabStop = true;
            rbnB42.Tag = "4";
            rbnB42.Text = "4檔";
            rbnB42.UseVisualStyleBackColor = true;
            rbnB42.CheckedChanged += rbnB12_CheckedChanged;
            //
            //rbnB32
            //
            rbnB32.AutoSize = true;
            rbnB32.Location = new System.Drawing.Point(8, 80);
            rbnB32.Name = "rbnB32";
            rbnB32.Size = new System.Drawing.Size(41, 16);
            rbnB32.TabIndex = 2;
            rbnB32.TabStop = true;
            rbnB32.Tag = "3";
            rbnB32.Text = "3檔";
            rbnB32.UseVisualStyleBackColor = true;
            rbnB32.CheckedChanged += rbnB12_CheckedChanged;
            //
            //rbnB22
            //
            rbnB22.AutoSize = true;
            rbnB22.Location = new System.Drawing.Point(8, 49);
            rbnB22.Name = "rbnB22";
            rbnB22.Size = new System.Drawing.Size(41, 16);
            rbnB22.TabIndex = 1;
            rbnB22.TabStop = true;
            rbnB22.Tag = "2";
            rbnB22.Text = "2檔";
            rbnB22.UseVisualStyleBackColor = true;
            rbnB22.CheckedChanged += rbnB12_CheckedChanged;
            //
            //rbnB12
            //
            rbnB12.AutoSize = true;
            rbnB12.Location = new System.Drawing.Point(8, 18);
            rbnB12.Name = "rbnB12";
            rbnB12.Size = new System.Drawing.Size(41, 16);
            rbnB12.TabIndex = 0;
            rbnB12.TabStop = true;
            rbnB12.Tag = "1";
            rbnB12.Text = "1檔";
            rbnB12.UseVisualStyleBackColor = true;
            rbnB12.CheckedChanged += rbnB12_CheckedChanged;
            //
            //rbnBest52
            //
            rbnBest52.AutoSize = true;
            rbnBest52.Location = new System.Drawing.Point(6, 99);
            rbnBest52.Name = "rbnBest52";
            rbnBest52.Size = new System.Drawing.Size(59, 16);
            rbnBest52.TabIndex = 5;
            rbnBest52.Text = "五檔價";
            rbnBest52.UseVisualStyleBackColor = true;
            rbnBest52.CheckedChanged += rbnBest52_CheckedChanged;
            //
            //groupBox3
            //
            groupBox3.Controls.Add(cbxAlwaysSend);
            groupBox3.Controls.Add(rbnTick);
            groupBox3.Controls.Add(label1);
            groupBox3.Controls.Add(groupBox2);
            groupBox3.Controls.Add(rbnBest5);
            groupBox3.Controls.Add(tbxTick);
            groupBox3.Location = new System.Drawing.Point(3, 72);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(68, 352);
            groupBox3.TabIndex = 15;
            groupBox3.TabStop = false;
            groupBox3.Text = "平倉";
            //
            //cbxAlwaysSend
            //
            cbxAlwaysSend.AutoSize = true;
            cbxAlwaysSend.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            cbxAlwaysSend.Location = new System.Drawing.Point(4, 21);
            cbxAlwaysSend.Margin = new System.Windows.Forms.Padding(0);
            cbxAlwaysSend.Name = "cbxAlwaysSend";
            cbxAlwaysSend.Size = new System.Drawing.Size(57, 42);
            cbxAlwaysSend.TabIndex = 14;
            cbxAlwaysSend.Text = "忽略留倉\r\n必丟停利";
            cbxAlwaysSend.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            cbxAlwaysSend.UseVisualStyleBackColor = true;
            cbxAlwaysSend.CheckedChanged += cbxAlwaysSend_CheckedChanged;
            //
            //rbnTick
            //
            rbnTick.AutoSize = true;
            rbnTick.Location = new System.Drawing.Point(6, 76);
            rbnTick.Name = "rbnTick";
            rbnTick.Size = new System.Drawing.Size(59, 16);
            rbnTick.TabIndex = 4;
            rbnTick.Text = "成交價";
            rbnTick.UseVisualStyleBackColor = true;
            rbnTick.CheckedChanged += rbnTick_CheckedChanged;
            //
            //label1
            //
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(20, 131);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(26, 12);
            label1.TabIndex = 2;
            label1.Text = "Tick";
            //
            //groupBox2
            //
            groupBox2.Controls.Add(rbnB5);
            groupBox2.Controls.Add(rbnB4);
            groupBox2.Controls.Add(rbnB3);
            groupBox2.Controls.Add(rbnB2);
            groupBox2.Controls.Add(rbnB1);
            groupBox2.Location = new System.Drawing.Point(5, 169);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(60, 171);
            groupBox2.TabIndex = 3;
            groupBox2.TabStop = false;
            //
            //rbnB5
            //
            rbnB5.AutoSize = true;
            rbnB5.Location = new System.Drawing.Point(8, 143);
            rbnB5.Name = "rbnB5";
            rbnB5.Size = new System.Drawing.Size(41, 16);
            rbnB5.TabIndex = 4;
            rbnB5.TabStop = true;
            rbnB5.Tag = "5";
            rbnB5.Text = "5檔";
            rbnB5.UseVisualStyleBackColor = true;
            rbnB5.CheckedChanged += rbnB1_CheckedChanged;
            //
            //rbnB4
            //
            rbnB4.AutoSize = true;
            rbnB4.Location = new System.Drawing.Point(8, 112);
            rbnB4.Name = "rbnB4";
            rbnB4.Size = new System.Drawing.Size(41, 16);
            rbnB4.TabIndex = 3;
            rbnB4.TabStop = true;
            rbnB4.Tag = "4";
            rbnB4.Text = "4檔";
            rbnB4.UseVisualStyleBackColor = true;
            rbnB4.CheckedChanged += rbnB1_CheckedChanged;
            //
            //rbnB3
            //
            rbnB3.AutoSize = true;
            rbnB3.Location = new System.Drawing.Point(8, 80);
            rbnB3.Name = "rbnB3";
            rbnB3.Size = new System.Drawing.Size(41, 16);
            rbnB3.TabIndex = 2;
            rbnB3.TabStop = true;
            rbnB3.Tag = "3";
            rbnB3.Text = "3檔";
            rbnB3.UseVisualStyleBackColor = true;
            rbnB3.CheckedChanged += rbnB1_CheckedChanged;
            //
            //rbnB2
            //
            rbnB2.AutoSize = true;
            rbnB2.Location = new System.Drawing.Point(8, 49);
            rbnB2.Name = "rbnB2";
            rbnB2.Size = new System.Drawing.Size(41, 16);
            rbnB2.TabIndex = 1;
            rbnB2.TabStop = true;
            rbnB2.Tag = "2";
            rbnB2.Text = "2檔";
            rbnB2.UseVisualStyleBackColor = true;
            rbnB2.CheckedChanged += rbnB1_CheckedChanged;
            //
            //rbnB1
            //
            rbnB1.AutoSize = true;
            rbnB1.Location = new System.Drawing.Point(8, 18);
            rbnB1.Name = "rbnB1";
            rbnB1.Size = new System.Drawing.Size(41, 16);
            rbnB1.TabIndex = 0;
            rbnB1.TabStop = true;
            rbnB1.Tag = "1";
            rbnB1.Text = "1檔";
            rbnB1.UseVisualStyleBackColor = true;
            rbnB1.CheckedChanged += rbnB1_CheckedChanged;
            //
            //rbnBest5
            //
            rbnBest5.AutoSize = true;
            rbnBest5.Location = new System.Drawing.Point(6, 154);
            rbnBest5.Name = "rbnBest5";
            rbnBest5.Size = new System.Drawing.Size(59, 16);
            rbnBest5.TabIndex = 5;
            rbnBest5.Text = "五檔價";
            rbnBest5.UseVisualStyleBackColor = true;
            rbnBest5.CheckedChanged += rbnBest5_CheckedChanged;
            //
            //cbxPingPong
            //
            cbxPingPong.AutoSize = true;
            cbxPingPong.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            cbxPingPong.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            cbxPingPong.Location = new System.Drawing.Point(2, 426);
            cbxPingPong.Name = "cbxPingPong";
            cbxPingPong.Size = new System.Drawing.Size(53, 62);
            cbxPingPong.TabIndex = 13;
            cbxPingPong.Text = "[乒乓]\r\n平倉後\r\n自動掛出\r\n委託回補";
            cbxPingPong.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            cbxPingPong.UseVisualStyleBackColor = true;
            cbxPingPong.CheckedChanged += cbxPingPong_CheckedChanged;
            //
            //cbxFixPrice
            //
            cbxFixPrice.Enabled = false;
            cbxFixPrice.Location = new System.Drawing.Point(6, 832);
            cbxFixPrice.Name = "cbxFixPrice";
            cbxFixPrice.Size = new System.Drawing.Size(52, 80);
            cbxFixPrice.TabIndex = 12;
            cbxFixPrice.Text = "固定以第一筆價格掛價";
            cbxFixPrice.UseVisualStyleBackColor = true;
            cbxFixPrice.CheckedChanged += cbxFixPrice_CheckedChanged;
            //
            //cbxTouch
            //
            cbxTouch.Location = new System.Drawing.Point(6, 889);
            cbxTouch.Name = "cbxTouch";
            cbxTouch.Size = new System.Drawing.Size(52, 68);
            cbxTouch.TabIndex = 11;
            cbxTouch.Text = "使用觸價方式虛掛";
            cbxTouch.UseVisualStyleBackColor = true;
            cbxTouch.CheckedChanged += cbxTouch_CheckedChanged;
            //
            //btnRun
            //
            btnRun.BackColor = System.Drawing.SystemColors.Control;
            btnRun.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 136);
            btnRun.Location = new System.Drawing.Point(13, 18);
            btnRun.Name = "btnRun";
            btnRun.Size = new System.Drawing.Size(50, 34);
            btnRun.TabIndex = 0;
            btnRun.Text = "啟動";
            btnRun.UseVisualStyleBackColor = false;
            btnRun.Click += btnRun_Click;
            btnRun.Enter += btnRun_Enter;
            //
            //label2
            //
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(-14, 57);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(201, 12);
            label2.TabIndex = 7;
            label2.Text = "-------------------------------------------------";
            //
            //tbxTick2
            //
            tbxTick2.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbxTick2.Location = new System.Drawing.Point(6, 48);
            tbxTick2.Name = "tbxTick2";
            tbxTick2.Size = new System.Drawing.Size(55, 26);
            tbxTick2.TabIndex = 10;
            //
            //tbxTick
            //
            tbxTick.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbxTick.Location = new System.Drawing.Point(6, 103);
            tbxTick.Name = "tbxTick";
            tbxTick.Size = new System.Drawing.Size(55, 26);
            tbxTick.TabIndex = 10;
            tbxTick.Enter += tbxTick_Enter;
            //
            //label13
            //
            label13.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            label13.ForeColor = System.Drawing.Color.Red;
            label13.Location = new System.Drawing.Point(1, 778);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(91, 67);
            label13.TabIndex = 33;
            label13.Text = "*請勿開多個\r\n同帳號+商品\r\n設定停利單\r\n以免重覆送單";
            //StopProfitWizard
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(groupBox1);
            Name = "StopProfitWizard";
            Size = new System.Drawing.Size(74, 835);
            Load += StopProfitWizard_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ResumeLayout(false);
        }

        #endregion " Windows Form 設計工具產生的程式碼 "
    }
}
