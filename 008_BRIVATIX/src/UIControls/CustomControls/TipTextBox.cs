/*
 * A grey Label docked to fill the box stands in for the empty text, and UpdateTip decides from
 * three conditions whether it shows. The text, focus and Refresh overrides call it whenever one of
 * those conditions may have changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UIControls.CustomControls
{
    /// <summary>
    /// Text box that names its value: TipText shows in grey inside the box while it is empty and
    /// not focused, and as a tool tip over it.
    /// </summary>
    public class TipTextBox : TextBox
    {
        private Label lblTip;
        private ToolTip toolTip;
        private string tipText = "";

        public TipTextBox()
        {
            lblTip = new Label();
            lblTip.AutoSize = false;
            lblTip.Dock = DockStyle.Fill;
            lblTip.ForeColor = SystemColors.GrayText;
            lblTip.BackColor = SystemColors.Window;
            lblTip.TextAlign = ContentAlignment.MiddleLeft;
            lblTip.Cursor = Cursors.IBeam;
            lblTip.Click += lblTip_Click;
            Controls.Add(lblTip);
            toolTip = new ToolTip();
        }

        public string TipText
        {
            get { return tipText; }
            set
            {
                // Null becomes "", so UpdateTip's Length check never meets null.
                tipText = value ?? "";
                lblTip.Text = tipText;
                toolTip.SetToolTip(this, tipText);
                // The tip is set on the label too, since the label covers the box and takes the
                // mouse while it is shown.
                toolTip.SetToolTip(lblTip, tipText);
                UpdateTip();
            }
        }

        private void UpdateTip()
        {
            // All three must hold: with Text "", no focus and TipText "Code" the label shows, and
            // typing one character or focusing the box hides it.
            lblTip.Visible = Text.Length == 0 && !Focused && tipText.Length > 0;
        }

        private void lblTip_Click(object sender, EventArgs e)
        {
            // The label covers the text box, so a click on it would not otherwise focus the box;
            // focusing then hides the label through OnGotFocus.
            Focus();
        }

        public override void Refresh()
        {
            UpdateTip();
            base.Refresh();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            UpdateTip();
            base.OnTextChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            lblTip.Visible = false;
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            UpdateTip();
        }

        protected override void Dispose(bool disposing)
        {
            // The ToolTip is not in Controls, so it is disposed here; the label goes with the
            // box's child controls.
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
