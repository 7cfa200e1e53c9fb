/*
 * Holds an order quantity as text in an inner box and steps it with a vertical bar that is used
 * only for its arrow events. An arrow click reads Value, moves it by Interval, clamps it to the
 * bar's Minimum and Maximum and writes it back as text. Every text change, typed or stepped, is
 * then capped at localMaxLimit and at the personal order maximum when those flags are set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UserControls.CustomControls
{
    /// <summary>
    /// Quantity box with a small up/down bar beside it. The number lives in txtQty; the bar's up
    /// arrow adds Interval (ScrollGap), the down arrow takes it off, kept within scrollBarQty's
    /// Minimum and Maximum, within localMaxLimit while IsUseLocalMaxLimit is set, and within the
    /// personal maximum order quantity (最大可輸入下單口數) while IsUseMaxLimit is set.
    /// </summary>
    public class NumberScroll : UserControl
    {
        public DualTextBox txtQty;
        public VScrollBar scrollBarQty;
        public int localMaxLimit;
        public bool IsUseLocalMaxLimit;
        public bool IsUseMaxLimit;

        /// <summary>
        /// The initial "1" is written before TextChanged is hooked, so it skips the limit checks.
        /// </summary>
        public NumberScroll()
        {
            txtQty = new DualTextBox();
            scrollBarQty = new VScrollBar();
            SuspendLayout();
            txtQty.Dock = DockStyle.Fill;
            txtQty.Text = "1";
            txtQty.TextAlign = HorizontalAlignment.Right;
            scrollBarQty.Dock = DockStyle.Right;
            scrollBarQty.Width = 17;
            scrollBarQty.Minimum = 1;
            scrollBarQty.Maximum = 99999;
            scrollBarQty.Scroll += scrollBarQty_Scroll;
            txtQty.TextChanged += txtQty_TextChanged;
            Controls.Add(txtQty);
            // Added after the fill box so that its right docking is laid out first and txtQty
            // takes the remaining width.
            Controls.Add(scrollBarQty);
            Size = new Size(81, 22);
            ResumeLayout(false);
        }

        public int Interval { get; set; } = 1;

        public int ScrollGap
        {
            get { return Interval; }
            set { Interval = value; }
        }

        public int Maximum
        {
            get { return scrollBarQty.Maximum; }
            set { scrollBarQty.Maximum = value; }
        }

        public int Minimum
        {
            get { return scrollBarQty.Minimum; }
            set { scrollBarQty.Minimum = value; }
        }

        public int Value
        {
            get { return lib.ConvertSafe<int>(txtQty.Text); }
            set { txtQty.Text = value.ToString(); }
        }

        public override string Text
        {
            get { return txtQty.Text; }
            set { txtQty.Text = value; }
        }

        public void SetMinValue(int min)
        {
            Minimum = min;
            if (Value < min) Value = min;
        }

        void scrollBarQty_Scroll(object sender, ScrollEventArgs e)
        {
            int v = Value;
            // In a vertical bar the up arrow raises SmallDecrement, so up adds Interval and down
            // subtracts it, and thumb drags and other events are ignored. Example: Value 5,
            // Interval 2 and Maximum 6 give 7, which is clamped to 6.
            if (e.Type == ScrollEventType.SmallDecrement || e.Type == ScrollEventType.LargeDecrement) v += Interval;
            else if (e.Type == ScrollEventType.SmallIncrement || e.Type == ScrollEventType.LargeIncrement) v -= Interval;
            else return;
            if (v > Maximum) v = Maximum;
            if (v < Minimum) v = Minimum;
            Value = v;
            // The bar's own position is handed back unchanged, so the thumb never moves and the
            // arrows keep firing.
            e.NewValue = scrollBarQty.Value;
        }

        void txtQty_TextChanged(object sender, EventArgs e)
        {
            // Writing Value here raises TextChanged again, and the nested pass sees the capped
            // number, which it may lower further to the personal maximum. Only upper limits are
            // applied here, so typed text can sit below Minimum.
            if (IsUseLocalMaxLimit && Value > localMaxLimit) Value = localMaxLimit;
            if (IsUseMaxLimit && Value > Global.PersonalSetting.MaxCanOrderNumber) Value = Global.PersonalSetting.MaxCanOrderNumber;
        }
    }
}
