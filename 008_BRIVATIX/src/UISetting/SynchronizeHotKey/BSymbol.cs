/*
 * Edits one B leg of an A/B set in place. Set takes a BSymbolInfo and loads its values into the
 * controls. From then on, each control's change handler writes straight back into that same
 * object, so the caller's leg changes with no save step. The symbol picker's event copies the
 * chosen contract into the leg and registers its quote, while the ratio boxes, tick list, spread
 * presets and direction buttons each keep one field up to date.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.UserControls;
using BRIVATIX.UserControls.CustomControls;

namespace BRIVATIX.UISetting.SynchronizeHotKey
{
    /// <summary>
    /// B side of an A/B synchronised set: the B symbol, the lot ratio A:B, the added ticks, the
    /// number of price steps the B lots are spread over (three presets, one chosen) and whether B
    /// goes the same way as A or the opposite way. Every change is written into the B leg at once.
    /// </summary>
    public class BSymbol : UserControl
    {
        public CommoditySelect commoditySelect1;
        public IntegerTextBox itbA;
        public IntegerTextBox itbB;
        public ComboBox nsTick;
        public RadioButton rbn1;
        public RadioButton rbn2;
        public RadioButton rbn3;
        public NumberScroll nsAvgTick1;
        public NumberScroll nsAvgTick2;
        public NumberScroll nsAvgTick3;
        public RadioButton rbnSame;
        public RadioButton rbnOpposite;
        private Label lblRatio;
        private Label lblColon;
        private Label lblTick;
        private Label lblAvg;
        private Panel panelDirection;

        /// <summary>
        /// Must exist before the constructor runs InitializeComponent, because setting the initial
        /// texts and checked buttons there already fires handlers that write into it; Set later
        /// replaces it with the caller's leg.
        /// </summary>
        private BSymbolInfo info = new BSymbolInfo();
        private RegistrySymbolHelper symbolHelper = new RegistrySymbolHelper();

        public BSymbol()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.commoditySelect1 = new CommoditySelect();
            this.lblRatio = new Label();
            this.itbA = new IntegerTextBox();
            this.lblColon = new Label();
            this.itbB = new IntegerTextBox();
            this.lblTick = new Label();
            this.nsTick = new ComboBox();
            this.lblAvg = new Label();
            this.rbn1 = new RadioButton();
            this.nsAvgTick1 = new NumberScroll();
            this.rbn2 = new RadioButton();
            this.nsAvgTick2 = new NumberScroll();
            this.rbn3 = new RadioButton();
            this.nsAvgTick3 = new NumberScroll();
            this.panelDirection = new Panel();
            this.rbnSame = new RadioButton();
            this.rbnOpposite = new RadioButton();
            this.panelDirection.SuspendLayout();
            this.SuspendLayout();
            // 
            // commoditySelect1
            // 
            this.commoditySelect1.Location = new Point(2, 2);
            this.commoditySelect1.Name = "commoditySelect1";
            this.commoditySelect1.Size = new Size(232, 25);
            this.commoditySelect1.TabIndex = 0;
            this.commoditySelect1.ChangeSymbolEven += new ChangeSymbol(this.commoditySelect1_ChangeSymbolEven);
            // 
            // lblRatio
            // 
            this.lblRatio.Location = new Point(240, 6);
            this.lblRatio.Size = new Size(40, 18);
            this.lblRatio.Text = "A:B";
            // 
            // itbA
            // 
            this.itbA.Location = new Point(280, 3);
            this.itbA.Name = "itbA";
            this.itbA.Size = new Size(36, 22);
            this.itbA.TabIndex = 1;
            this.itbA.Text = "1";
            this.itbA.TextChanged += new EventHandler(this.itbA_TextChanged);
            // 
            // lblColon
            // 
            this.lblColon.Location = new Point(318, 6);
            this.lblColon.Size = new Size(10, 18);
            this.lblColon.Text = ":";
            // 
            // itbB
            // 
            this.itbB.Location = new Point(328, 3);
            this.itbB.Name = "itbB";
            this.itbB.Size = new Size(36, 22);
            this.itbB.TabIndex = 2;
            this.itbB.Text = "1";
            this.itbB.TextChanged += new EventHandler(this.itbB_TextChanged);
            // 
            // lblTick
            // 
            this.lblTick.Location = new Point(2, 34);
            this.lblTick.Size = new Size(48, 18);
            this.lblTick.Text = "加檔數";
            // 
            // nsTick
            // 
            this.nsTick.DropDownStyle = ComboBoxStyle.DropDownList;
            this.nsTick.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" });
            this.nsTick.Location = new Point(52, 31);
            this.nsTick.Name = "nsTick";
            this.nsTick.Size = new Size(44, 20);
            this.nsTick.TabIndex = 3;
            this.nsTick.SelectedIndexChanged += new EventHandler(this.nsTick_SelectedIndexChanged);
            // 
            // lblAvg
            // 
            this.lblAvg.Location = new Point(104, 34);
            this.lblAvg.Size = new Size(48, 18);
            this.lblAvg.Text = "分散檔";
            // 
            // rbn1
            // 
            this.rbn1.Checked = true;
            this.rbn1.Location = new Point(152, 32);
            this.rbn1.Name = "rbn1";
            this.rbn1.Size = new Size(16, 18);
            this.rbn1.TabIndex = 4;
            this.rbn1.TabStop = true;
            this.rbn1.CheckedChanged += new EventHandler(this.rbn1_CheckedChanged);
            // 
            // nsAvgTick1
            // 
            this.nsAvgTick1.Location = new Point(168, 30);
            this.nsAvgTick1.Name = "nsAvgTick1";
            this.nsAvgTick1.Size = new Size(50, 22);
            this.nsAvgTick1.TabIndex = 5;
            // 
            // rbn2
            // 
            this.rbn2.Location = new Point(222, 32);
            this.rbn2.Name = "rbn2";
            this.rbn2.Size = new Size(16, 18);
            this.rbn2.TabIndex = 6;
            this.rbn2.CheckedChanged += new EventHandler(this.rbn2_CheckedChanged);
            // 
            // nsAvgTick2
            // 
            this.nsAvgTick2.Location = new Point(238, 30);
            this.nsAvgTick2.Name = "nsAvgTick2";
            this.nsAvgTick2.Size = new Size(50, 22);
            this.nsAvgTick2.TabIndex = 7;
            // 
            // rbn3
            // 
            this.rbn3.Location = new Point(292, 32);
            this.rbn3.Name = "rbn3";
            this.rbn3.Size = new Size(16, 18);
            this.rbn3.TabIndex = 8;
            this.rbn3.CheckedChanged += new EventHandler(this.rbn3_CheckedChanged);
            // 
            // nsAvgTick3
            // 
            this.nsAvgTick3.Location = new Point(308, 30);
            this.nsAvgTick3.Name = "nsAvgTick3";
            this.nsAvgTick3.Size = new Size(50, 22);
            this.nsAvgTick3.TabIndex = 9;
            // 
            // rbnSame
            // 
            this.rbnSame.Location = new Point(2, 0);
            this.rbnSame.Name = "rbnSame";
            this.rbnSame.Size = new Size(70, 20);
            this.rbnSame.TabIndex = 0;
            this.rbnSame.Text = "同向";
            // 
            // rbnOpposite
            // 
            this.rbnOpposite.Checked = true;
            this.rbnOpposite.Location = new Point(76, 0);
            this.rbnOpposite.Name = "rbnOpposite";
            this.rbnOpposite.Size = new Size(70, 20);
            this.rbnOpposite.TabIndex = 1;
            this.rbnOpposite.TabStop = true;
            this.rbnOpposite.Text = "反向";
            this.rbnOpposite.CheckedChanged += new EventHandler(this.rbnOpposite_CheckedChanged);
            // 
            // panelDirection
            // 
            this.panelDirection.Controls.Add(this.rbnSame);
            this.panelDirection.Controls.Add(this.rbnOpposite);
            this.panelDirection.Location = new Point(2, 56);
            this.panelDirection.Name = "panelDirection";
            this.panelDirection.Size = new Size(160, 22);
            this.panelDirection.TabIndex = 10;
            // 
            // BSymbol
            // 
            this.Controls.Add(this.commoditySelect1);
            this.Controls.Add(this.lblRatio);
            this.Controls.Add(this.itbA);
            this.Controls.Add(this.lblColon);
            this.Controls.Add(this.itbB);
            this.Controls.Add(this.lblTick);
            this.Controls.Add(this.nsTick);
            this.Controls.Add(this.lblAvg);
            this.Controls.Add(this.rbn1);
            this.Controls.Add(this.nsAvgTick1);
            this.Controls.Add(this.rbn2);
            this.Controls.Add(this.nsAvgTick2);
            this.Controls.Add(this.rbn3);
            this.Controls.Add(this.nsAvgTick3);
            this.Controls.Add(this.panelDirection);
            this.Name = "BSymbol";
            this.Size = new Size(370, 80);
            this.panelDirection.ResumeLayout(false);
            this.ResumeLayout(false);

            this.nsAvgTick1.txtQty.TextChanged += new EventHandler(this.txtQty1_TextChanged);
            this.nsAvgTick2.txtQty.TextChanged += new EventHandler(this.txtQty2_TextChanged);
            this.nsAvgTick3.txtQty.TextChanged += new EventHandler(this.txtQty3_TextChanged);
        }

        /// <summary>Shows the B leg.</summary>
        public void Set(BSymbolInfo bInfo)
        {
            info = bInfo;
            if (info.Symbol != "") commoditySelect1.SetSymbol(info.Symbol);
            // The ratio is shown as whole numbers A:B. For example, 3 shows as 1:3 and 0.25 shows
            // as 4:1, which the handlers turn back into b/a = 0.25.
            int a = 1, b = (int)Math.Round(info.LotRatio);
            if (info.LotRatio > 0 && info.LotRatio < 1) { a = (int)Math.Round(1 / info.LotRatio); b = 1; }
            itbA.Text = a.ToString();
            itbB.Text = b.ToString();
            // Clamped to the list's 0..10 range, so an AddTick of 15 selects 10.
            nsTick.SelectedIndex = Math.Max(0, Math.Min(nsTick.Items.Count - 1, info.AddTick));
            nsAvgTick1.Text = Math.Max(1, info.AvgTick[0]).ToString();
            nsAvgTick2.Text = Math.Max(1, info.AvgTick[1]).ToString();
            nsAvgTick3.Text = Math.Max(1, info.AvgTick[2]).ToString();
            // Only the button that matches the mode fires an update, because the handlers act only
            // on a checked button; mode 1 checks rbn2, and rbn2's handler stores 1.
            rbn1.Checked = info.UseAvgTickMode == 0;
            rbn2.Checked = info.UseAvgTickMode == 1;
            rbn3.Checked = info.UseAvgTickMode == 2;
            // Both buttons share panelDirection, so setting either one flips rbnOpposite and runs
            // its handler, which stores rbnSame's state.
            rbnSame.Checked = info.IsSameDirection;
            rbnOpposite.Checked = !info.IsSameDirection;
        }

        private void commoditySelect1_ChangeSymbolEven(TMessagePacket packet)
        {
            info.Symbol = packet.Symbol;
            info.Commodity = packet.Commodity;
            info.Exchange = packet.Exchange;
            info.MaturityYearMonth = packet.MaturityYearMonth;
            // Futures store "0" as their strike.
            info.StrikePrice = packet.CP == 'F' ? "0" : packet.StrikePrice.ToString();
            info.CP = packet.CP;
            info.IsForeign = packet.IsForeign;
            symbolHelper.RegistrySymbol(packet, false, false, false);   // the B price reads its quote
        }

        /// <summary>LotRatio is B lots per A lot (A:B).</summary>
        public void itbA_TextChanged(object sender, EventArgs e)
        {
            // The ratio is written only when both sides are positive, so a zero or negative entry
            // keeps the last ratio. For example, A 2 and B 3 give 1.5 B lots per A lot.
            int a = lib.ConvertSafe<int>(itbA.Text);
            int b = lib.ConvertSafe<int>(itbB.Text);
            if (a > 0 && b > 0) info.LotRatio = (double)b / a;
        }

        public void itbB_TextChanged(object sender, EventArgs e)
        {
            // Either box recomputes the ratio from both boxes.
            itbA_TextChanged(sender, e);
        }

        private void nsTick_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A SelectedIndex of -1 (nothing selected) is stored as 0.
            info.AddTick = Math.Max(0, nsTick.SelectedIndex);
        }

        public void rbn1_CheckedChanged(object sender, EventArgs e)
        {
            if (rbn1.Checked) info.UseAvgTickMode = 0;
        }

        public void rbn2_CheckedChanged(object sender, EventArgs e)
        {
            if (rbn2.Checked) info.UseAvgTickMode = 1;
        }

        public void rbn3_CheckedChanged(object sender, EventArgs e)
        {
            if (rbn3.Checked) info.UseAvgTickMode = 2;
        }

        public void txtQty1_TextChanged(object sender, EventArgs e)
        {
            // A preset is never stored below 1.
            info.AvgTick[0] = Math.Max(1, lib.ConvertSafe<int>(nsAvgTick1.Text));
        }

        public void txtQty2_TextChanged(object sender, EventArgs e)
        {
            info.AvgTick[1] = Math.Max(1, lib.ConvertSafe<int>(nsAvgTick2.Text));
        }

        public void txtQty3_TextChanged(object sender, EventArgs e)
        {
            info.AvgTick[2] = Math.Max(1, lib.ConvertSafe<int>(nsAvgTick3.Text));
        }

        public void rbnOpposite_CheckedChanged(object sender, EventArgs e)
        {
            // Only rbnOpposite is wired, but since the two buttons are exclusive within the panel,
            // checking either one changes it and runs this handler.
            info.IsSameDirection = rbnSame.Checked;
        }
    }
}
