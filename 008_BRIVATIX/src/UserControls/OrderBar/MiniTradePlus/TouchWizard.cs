/*
 * A panel for the bar's touch-price orders, with two separate run flags kept in WizardSetting:
 * TouchRun for 虛單 and RealTouchRun for 實單. Load copies the setting into the controls and only then
 * attaches the change handlers, so loading writes nothing back. From then on, each edit rewrites
 * all the touch fields through Setting_Changed, while the automatic stop distance has its own
 * handler that saves it and raises AutoQtyChange. Each run button saves first, flips its own flag
 * and raises RunClick. 重設追蹤 raises RunAuto, and 清除觸價 calls the host form's ClearTouchPrice
 * directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Order;
using BRIVATIX.UserControls.CustomControls;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    /// <summary>
    /// 觸價精靈: switches the bar's virtual touch orders (虛單, kept in the bar and sent when the
    /// price is reached) and real stop orders (實單), and sets how they are priced and followed.
    /// The host shows or hides the touch columns on RunClick.
    /// </summary>
    public class TouchWizard : UserControl
    {
        WizardSetting s;
        /// <summary>
        /// Read only in Load, to hook FormClosed; it must be set before the panel loads, or closing
        /// the host will not stop the orders.
        /// </summary>
        public Form host;

        /// <summary>Raised after either run switch changes.</summary>
        public event EventHandler RunClick;
        /// <summary>Raised by 重設追蹤: the moving triggers start again from the current price.</summary>
        public event EventHandler RunAuto;
        /// <summary>Raised when the automatic stop distance changes.</summary>
        public event EventHandler AutoQtyChange;

        private IContainer components = null;
        private GroupBox groupBox1;
        private Button btnRun;
        private Button btnRun2;
        private RadioButton rbnLimit;
        private RadioButton rbnMarket;
        private Label lblTick;
        private NumberScroll nsTick;
        private CheckBox cbxMove;
        private ComboBox cbxAutoMode;
        private Label lblAutoTick;
        private NumberScroll nsAutoTick;
        private Label lblStartTick;
        private NumberScroll nsStartTick;
        private Label lblMoveTick;
        private NumberScroll nsMoveTick;
        private CheckBox cbxSendbyQuoted;
        private CheckBox cbxTouchClear;
        private CheckBox cbxOrderClear;
        private CheckBox cbxFixPrice;
        private ComboBox cbxRealKind;
        private Label lblRealTick;
        private NumberScroll nsRealTick;
        private Button btnAuto;
        private Button btnClear;

        public TouchWizard(WizardSetting setting)
        {
            InitializeComponent();
            s = setting;
        }

        private void TouchWizard_Load(object sender, EventArgs e)
        {
            // Any kind other than 市價 shows as 限價, and Setting_Changed saves back only these two
            // values.
            rbnLimit.Checked = s.TouchKind != YOrder.LimitEnum.市價;
            rbnMarket.Checked = s.TouchKind == YOrder.LimitEnum.市價;
            nsTick.txtQty.Text = s.Touch_Tick;
            cbxMove.Checked = s.Touch_Move;
            // Only A selects 自動 (index 1); any other value shows 手動 and is saved back as M.
            cbxAutoMode.SelectedIndex = s.Touch_AutoMode == "A" ? 1 : 0;
            nsAutoTick.txtQty.Text = s.Touch_AutoTick;
            nsStartTick.txtQty.Text = s.Touch_StartTick;
            nsMoveTick.txtQty.Text = s.Touch_MoveTick;
            cbxSendbyQuoted.Checked = s.Is_SendbyQuoted;
            cbxTouchClear.Checked = s.Is_TouchClear;
            cbxOrderClear.Checked = s.Is_OrderClear;
            cbxFixPrice.Checked = s.IsTouchFixPrice;
            // Only 停損限價 selects index 1; any other kind is shown and saved as 停損價.
            cbxRealKind.SelectedIndex = s.RealTouchKind == YOrder.LimitEnum.停損限價 ? 1 : 0;
            nsRealTick.txtQty.Text = s.Real_LimitTick;
            nsTick.scrollBarQty.Minimum = 0;
            nsStartTick.scrollBarQty.Minimum = 0;
            nsRealTick.scrollBarQty.Minimum = 0;
            ShowRun();

            // Only rbnLimit is watched, because checking either radio button in the group also
            // flips this one.
            rbnLimit.CheckedChanged += new EventHandler(Setting_Changed);
            nsTick.txtQty.TextChanged += new EventHandler(Setting_Changed);
            cbxMove.CheckedChanged += new EventHandler(Setting_Changed);
            cbxAutoMode.SelectedIndexChanged += new EventHandler(Setting_Changed);
            nsStartTick.txtQty.TextChanged += new EventHandler(Setting_Changed);
            nsMoveTick.txtQty.TextChanged += new EventHandler(Setting_Changed);
            cbxSendbyQuoted.CheckedChanged += new EventHandler(Setting_Changed);
            cbxTouchClear.CheckedChanged += new EventHandler(Setting_Changed);
            cbxOrderClear.CheckedChanged += new EventHandler(Setting_Changed);
            cbxFixPrice.CheckedChanged += new EventHandler(Setting_Changed);
            cbxRealKind.SelectedIndexChanged += new EventHandler(Setting_Changed);
            nsRealTick.txtQty.TextChanged += new EventHandler(Setting_Changed);
            // Setting_Changed does not write the stop distance; only this handler does, and it
            // also notifies the host.
            nsAutoTick.txtQty.TextChanged += new EventHandler(nsAutoTick_TextChanged);
            // With host still null at Load, closing the form leaves both run flags as they are.
            if (host != null)
                host.FormClosed += new FormClosedEventHandler(host_FormClosed);
        }

        private void Setting_Changed(object sender, EventArgs e)
        {
            // Only two kinds are stored here: 市價 when that button is checked, otherwise 限價.
            s.TouchKind = rbnMarket.Checked ? YOrder.LimitEnum.市價 : YOrder.LimitEnum.限價;
            s.Touch_Tick = nsTick.txtQty.Text;
            s.Touch_Move = cbxMove.Checked;
            s.Touch_AutoMode = cbxAutoMode.SelectedIndex == 1 ? "A" : "M";
            s.Touch_StartTick = nsStartTick.txtQty.Text;
            s.Touch_MoveTick = nsMoveTick.txtQty.Text;
            s.Is_SendbyQuoted = cbxSendbyQuoted.Checked;
            s.Is_TouchClear = cbxTouchClear.Checked;
            s.Is_OrderClear = cbxOrderClear.Checked;
            // A fixed touch price is taken afresh from the next automatic stop.
            if (s.IsTouchFixPrice != cbxFixPrice.Checked)
                s.TouchFixPrice = Double.NaN;
            // Compared before this assignment, so the fixed price is cleared only when the box
            // actually toggles, on or off, not on every edit.
            s.IsTouchFixPrice = cbxFixPrice.Checked;
            s.RealTouchKind = cbxRealKind.SelectedIndex == 1 ? YOrder.LimitEnum.停損限價 : YOrder.LimitEnum.停損價;
            s.Real_LimitTick = nsRealTick.txtQty.Text;
        }

        private void nsAutoTick_TextChanged(object sender, EventArgs e)
        {
            s.Touch_AutoTick = nsAutoTick.txtQty.Text;
            if (AutoQtyChange != null)
                AutoQtyChange(this, EventArgs.Empty);
        }

        /// <summary>虛單 on/off.</summary>
        public void btnRun_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["TouchWizard"] = "1";
            // Saves pending edits first; Setting_Changed ignores its sender and arguments.
            Setting_Changed(sender, e);
            s.TouchRun = !s.TouchRun;
            ShowRun();
            if (RunClick != null)
                RunClick(this, EventArgs.Empty);
        }

        /// <summary>實單 on/off.</summary>
        public void btnRun2_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["TouchWizard"] = "1";
            Setting_Changed(sender, e);
            // Same order as btnRun_Click: save, flip, repaint, notify; neither button touches the
            // other's flag.
            s.RealTouchRun = !s.RealTouchRun;
            ShowRun();
            if (RunClick != null)
                RunClick(this, EventArgs.Empty);
        }

        private void btnAuto_Click(object sender, EventArgs e)
        {
            // The panel itself does nothing on 重設追蹤; restarting the triggers is left to RunAuto's
            // handlers.
            if (RunAuto != null)
                RunAuto(this, EventArgs.Empty);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Calls the host form directly: no event is raised and both run flags are unchanged.
            s.frm.ClearTouchPrice();
        }

        private void ShowRun()
        {
            btnRun.Text = s.TouchRun ? "虛單停用" : "虛單啟動";
            btnRun.FlatStyle = s.TouchRun ? FlatStyle.Popup : FlatStyle.Standard;
            btnRun2.Text = s.RealTouchRun ? "實單停用" : "實單啟動";
            btnRun2.FlatStyle = s.RealTouchRun ? FlatStyle.Popup : FlatStyle.Standard;
            // Orange while either kind of touch order is running.
            this.BackColor = (s.TouchRun || s.RealTouchRun) ? Color.Orange : SystemColors.Control;
        }

        private void host_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the wizard stops both kinds of touch order.
            if (s.TouchRun || s.RealTouchRun)
            {
                // ShowRun is not called here, so the buttons keep their last look.
                s.TouchRun = false;
                s.RealTouchRun = false;
                if (RunClick != null)
                    RunClick(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The two run buttons get their text only from ShowRun at Load; the change handlers are
        /// attached in Load, not here.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.btnRun = new Button();
            this.btnRun2 = new Button();
            this.rbnLimit = new RadioButton();
            this.rbnMarket = new RadioButton();
            this.lblTick = new Label();
            this.nsTick = new NumberScroll();
            this.cbxMove = new CheckBox();
            this.cbxAutoMode = new ComboBox();
            this.lblAutoTick = new Label();
            this.nsAutoTick = new NumberScroll();
            this.lblStartTick = new Label();
            this.nsStartTick = new NumberScroll();
            this.lblMoveTick = new Label();
            this.nsMoveTick = new NumberScroll();
            this.cbxSendbyQuoted = new CheckBox();
            this.cbxTouchClear = new CheckBox();
            this.cbxOrderClear = new CheckBox();
            this.cbxFixPrice = new CheckBox();
            this.cbxRealKind = new ComboBox();
            this.lblRealTick = new Label();
            this.nsRealTick = new NumberScroll();
            this.btnAuto = new Button();
            this.btnClear = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();

            this.btnRun.Location = new Point(6, 17);
            this.btnRun.Size = new Size(80, 30);
            this.btnRun.Name = "btnRun";
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            this.btnRun2.Location = new Point(92, 17);
            this.btnRun2.Size = new Size(80, 30);
            this.btnRun2.Name = "btnRun2";
            this.btnRun2.Click += new EventHandler(this.btnRun2_Click);

            this.rbnLimit.Location = new Point(6, 52);
            this.rbnLimit.Size = new Size(50, 18);
            this.rbnLimit.Text = "限價";
            this.rbnMarket.Location = new Point(60, 52);
            this.rbnMarket.Size = new Size(50, 18);
            this.rbnMarket.Text = "市價";
            this.lblTick.Location = new Point(6, 76);
            this.lblTick.Size = new Size(60, 16);
            this.lblTick.Text = "委託跳數";
            this.nsTick.Location = new Point(92, 72);
            this.nsTick.Size = new Size(80, 22);

            this.cbxMove.Location = new Point(6, 98);
            this.cbxMove.Size = new Size(80, 18);
            this.cbxMove.Text = "移動停損";
            this.cbxAutoMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxAutoMode.Items.AddRange(new object[] { "手動", "自動" });
            this.cbxAutoMode.Location = new Point(92, 96);
            this.cbxAutoMode.Size = new Size(80, 20);
            this.lblAutoTick.Location = new Point(6, 124);
            this.lblAutoTick.Size = new Size(80, 16);
            this.lblAutoTick.Text = "停損跳數";
            this.nsAutoTick.Location = new Point(92, 120);
            this.nsAutoTick.Size = new Size(80, 22);
            this.lblStartTick.Location = new Point(6, 148);
            this.lblStartTick.Size = new Size(80, 16);
            this.lblStartTick.Text = "啟動跳數";
            this.nsStartTick.Location = new Point(92, 144);
            this.nsStartTick.Size = new Size(80, 22);
            this.lblMoveTick.Location = new Point(6, 172);
            this.lblMoveTick.Size = new Size(80, 16);
            this.lblMoveTick.Text = "追蹤跳數";
            this.nsMoveTick.Location = new Point(92, 168);
            this.nsMoveTick.Size = new Size(80, 22);

            this.cbxSendbyQuoted.Location = new Point(6, 194);
            this.cbxSendbyQuoted.Size = new Size(166, 18);
            this.cbxSendbyQuoted.Text = "依成交價委託";
            this.cbxTouchClear.Location = new Point(6, 214);
            this.cbxTouchClear.Size = new Size(166, 18);
            this.cbxTouchClear.Text = "平倉清除觸價";
            this.cbxOrderClear.Location = new Point(6, 234);
            this.cbxOrderClear.Size = new Size(166, 18);
            this.cbxOrderClear.Text = "平倉刪除委託";
            this.cbxFixPrice.Location = new Point(6, 254);
            this.cbxFixPrice.Size = new Size(166, 18);
            this.cbxFixPrice.Text = "固定觸價價格";

            this.cbxRealKind.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxRealKind.Items.AddRange(new object[] { "停損價", "停損限價" });
            this.cbxRealKind.Location = new Point(6, 276);
            this.cbxRealKind.Size = new Size(80, 20);
            this.lblRealTick.Location = new Point(6, 302);
            this.lblRealTick.Size = new Size(80, 16);
            this.lblRealTick.Text = "限價跳數";
            this.nsRealTick.Location = new Point(92, 298);
            this.nsRealTick.Size = new Size(80, 22);

            this.btnAuto.Location = new Point(6, 326);
            this.btnAuto.Size = new Size(80, 26);
            this.btnAuto.Text = "重設追蹤";
            this.btnAuto.Click += new EventHandler(this.btnAuto_Click);
            this.btnClear.Location = new Point(92, 326);
            this.btnClear.Size = new Size(80, 26);
            this.btnClear.Text = "清除觸價";
            this.btnClear.Click += new EventHandler(this.btnClear_Click);

            this.groupBox1.Controls.AddRange(new Control[] {
                this.btnRun, this.btnRun2, this.rbnLimit, this.rbnMarket, this.lblTick, this.nsTick,
                this.cbxMove, this.cbxAutoMode, this.lblAutoTick, this.nsAutoTick, this.lblStartTick, this.nsStartTick,
                this.lblMoveTick, this.nsMoveTick, this.cbxSendbyQuoted, this.cbxTouchClear, this.cbxOrderClear,
                this.cbxFixPrice, this.cbxRealKind, this.lblRealTick, this.nsRealTick, this.btnAuto, this.btnClear });
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "觸價";

            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "TouchWizard";
            this.Size = new Size(180, 360);
            this.Load += new EventHandler(this.TouchWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
