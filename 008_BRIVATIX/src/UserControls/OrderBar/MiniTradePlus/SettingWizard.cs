/*
 * A panel that edits the ladder settings in a WizardSetting and switches its run flag. The
 * constructor builds the controls and then stores the setting. The Load handler copies the
 * setting's strings into the number boxes and maps its codes to combo indexes. After that, every
 * edit writes the whole form back through SaveSetting. The run button saves first, then flips
 * SetRun, repaints, and raises RunClick, so any listener sees the new flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.UserControls.CustomControls;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    /// <summary>
    /// 撲價精靈: while running, a click in the 撲價 columns lays a ladder of orders (the bar's
    /// SettingOrder) with the tick count, spacing, direction and lot rules set here. The host
    /// shows or hides the 撲價 columns on RunClick.
    /// </summary>
    public class SettingWizard : UserControl
    {
        /// <summary>
        /// The setting this panel reads and writes; it is assigned only in the constructor.
        /// </summary>
        WizardSetting s;

        /// <summary>Raised after the run switch changes.</summary>
        public event EventHandler RunClick;

        private IContainer components = null;
        private GroupBox groupBox1;
        private Button btnRun;
        private Label lblTick;
        private NumberScroll nsTick;
        private Label lblInterval;
        private NumberScroll nsInterval;
        private ComboBox cbxDirection;
        private ComboBox cbxMethod;
        private Label lblDLot;
        private NumberScroll nsDLot;
        private Label lblDMulti;
        private NumberScroll nsDMulti;
        private ComboBox cbxKind;
        private ComboBox cbxLotKind;
        private Label lblLot;
        private NumberScroll nsLot;
        private CheckBox cbxUseOI;

        public SettingWizard(WizardSetting setting)
        {
            InitializeComponent();
            // Set after InitializeComponent has wired the change handlers; Setting_Changed's
            // Created check keeps them from saving before the control exists.
            s = setting;
        }

        private void SettingWizard_Load(object sender, EventArgs e)
        {
            nsTick.txtQty.Text = s.Set_Tick;
            nsInterval.txtQty.Text = s.Set_TickInterval;
            // Only O selects index 1 (往市價反方向); any other stored value shows index 0 and is saved
            // back as I.
            cbxDirection.SelectedIndex = s.Set_Direction == "O" ? 1 : 0;
            // Only D selects 遞增口數; any other value, including empty, shows 平均分配 and is saved back
            // as N.
            cbxMethod.SelectedIndex = s.Set_Method == "D" ? 0 : 1;
            nsDLot.txtQty.Text = s.Set_DLot;
            // Lowered before the stored multiplier is written, so the scroll range already
            // includes 0.
            nsDMulti.scrollBarQty.Minimum = 0;
            nsDMulti.txtQty.Text = s.Set_DMulti;
            cbxKind.SelectedIndex = s.Set_Kind == "A" ? 0 : 1;
            cbxLotKind.SelectedIndex = s.Set_LotKind == "C" ? 0 : 1;
            nsLot.txtQty.Text = s.Set_Lot;
            cbxUseOI.Checked = s.Set_UseOI;
            ShowRun();
        }

        /// <summary>
        /// Rewrites every field at once, not only the one that changed; number boxes are stored as
        /// their raw text, unparsed.
        /// </summary>
        private void SaveSetting()
        {
            s.Set_Tick = nsTick.txtQty.Text;
            s.Set_TickInterval = nsInterval.txtQty.Text;
            // I: toward the market, O: away from it.
            s.Set_Direction = cbxDirection.SelectedIndex == 1 ? "O" : "I";
            // D: growing lots (DLot, DLot + DLot*DMulti, ...); N: the total spread over the ticks.
            s.Set_Method = cbxMethod.SelectedIndex == 0 ? "D" : "N";
            s.Set_DLot = nsDLot.txtQty.Text;
            s.Set_DMulti = nsDMulti.txtQty.Text;
            // A: the total is divided over the ticks; F: every tick gets the full lot.
            s.Set_Kind = cbxKind.SelectedIndex == 0 ? "A" : "F";
            // C: the lot set here; M: the bar's quantity box.
            s.Set_LotKind = cbxLotKind.SelectedIndex == 0 ? "C" : "M";
            s.Set_Lot = nsLot.txtQty.Text;
            s.Set_UseOI = cbxUseOI.Checked;
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            // Marks this wizard as used in the shared statistics map.
            Global.TraderStatisticsInfo["SettingWizard"] = "1";
            // Saves before the toggle, so a run starts with exactly what is on screen.
            SaveSetting();
            s.SetRun = !s.SetRun;
            ShowRun();
            // Raised after ShowRun, so listeners see the new SetRun already in effect.
            if (RunClick != null)
                RunClick(this, EventArgs.Empty);
        }

        private void Setting_Changed(object sender, EventArgs e)
        {
            // Changes made before the control is created are not saved.
            if (this.Created)
                SaveSetting();
        }

        private void ShowRun()
        {
            // 停用 shows while running and 啟動 while stopped; orange marks a running wizard.
            btnRun.Text = s.SetRun ? "停用" : "啟動";
            btnRun.FlatStyle = s.SetRun ? FlatStyle.Popup : FlatStyle.Standard;
            this.BackColor = s.SetRun ? Color.Orange : SystemColors.Control;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static Label NewLabel(string text, int y)
        {
            Label l = new Label();
            // Labels sit 4 pixels below their row so the text lines up with the 22-pixel number
            // box placed at x 80.
            l.Location = new Point(6, y + 4);
            l.Size = new Size(70, 16);
            l.Text = text;
            return l;
        }

        private static NumberScroll NewNumber(int y)
        {
            NumberScroll n = new NumberScroll();
            n.Location = new Point(80, y);
            n.Size = new Size(70, 22);
            return n;
        }

        private static ComboBox NewCombo(int y, params object[] items)
        {
            ComboBox c = new ComboBox();
            // DropDownList limits the box to the given items, so SaveSetting only needs
            // SelectedIndex.
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Items.AddRange(items);
            c.Location = new Point(6, y);
            c.Size = new Size(144, 20);
            return c;
        }

        /// <summary>
        /// Rows are 24 pixels apart, starting at y 50 below the run button; change handlers are
        /// wired here, before Load fills the controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.btnRun = new Button();
            this.lblTick = NewLabel("檔數", 50);
            this.nsTick = NewNumber(50);
            this.lblInterval = NewLabel("間隔跳數", 74);
            this.nsInterval = NewNumber(74);
            this.cbxDirection = NewCombo(98, "往市價方向", "往市價反方向");
            this.cbxMethod = NewCombo(122, "遞增口數", "平均分配");
            this.lblDLot = NewLabel("基本口數", 146);
            this.nsDLot = NewNumber(146);
            this.lblDMulti = NewLabel("遞增倍數", 170);
            this.nsDMulti = NewNumber(170);
            this.cbxKind = NewCombo(194, "總口數分配", "每檔口數");
            this.cbxLotKind = NewCombo(218, "自訂口數", "下單口數");
            this.lblLot = NewLabel("自訂口數", 242);
            this.nsLot = NewNumber(242);
            this.cbxUseOI = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.btnRun.Font = new Font("新細明體", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new Point(6, 17);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(144, 28);
            this.btnRun.Text = "啟動";
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            this.cbxUseOI.Location = new Point(6, 268);
            this.cbxUseOI.Size = new Size(144, 18);
            this.cbxUseOI.Text = "依在倉口數";
            foreach (NumberScroll n in new NumberScroll[] { nsTick, nsInterval, nsDLot, nsDMulti, nsLot })
                n.txtQty.TextChanged += new EventHandler(this.Setting_Changed);
            foreach (ComboBox c in new ComboBox[] { cbxDirection, cbxMethod, cbxKind, cbxLotKind })
                c.SelectedIndexChanged += new EventHandler(this.Setting_Changed);
            this.cbxUseOI.CheckedChanged += new EventHandler(this.Setting_Changed);
            this.groupBox1.Controls.AddRange(new Control[] {
                this.btnRun, this.lblTick, this.nsTick, this.lblInterval, this.nsInterval, this.cbxDirection,
                this.cbxMethod, this.lblDLot, this.nsDLot, this.lblDMulti, this.nsDMulti, this.cbxKind,
                this.cbxLotKind, this.lblLot, this.nsLot, this.cbxUseOI });
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "撲價";
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "SettingWizard";
            this.Size = new Size(158, 294);
            this.Load += new EventHandler(this.SettingWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
