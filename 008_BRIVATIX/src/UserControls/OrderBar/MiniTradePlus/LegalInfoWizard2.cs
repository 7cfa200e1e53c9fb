/*
 * Binds a manual order window's 法人資訊 remark and its on/off switch to the shared setting. It also
 * stores the host window's size in that setting whenever the user finishes resizing it. Init
 * registers the control as the setting's CD UI, and Dispose undoes both that registration and the
 * host subscription.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    /// <summary>
    /// 法人資訊 of a manual (CD) order window: only the remark its orders carry
    /// (LegalInfoSetting.Text); the host window's size is kept in the setting.
    /// </summary>
    public class LegalInfoWizard2 : UserControl
    {
        LegalInfoSetting s;
        TMessagePacket packet;
        /// <summary>
        /// Must not be null: the constructor subscribes to its ResizeEnd and Dispose unsubscribes.
        /// </summary>
        Form host;

        private IContainer components = null;
        private CheckBox cbxUse;
        private Label lblSymbol;
        private TextBox txtText;

        public LegalInfoWizard2(Form iptHost)
        {
            InitializeComponent();
            host = iptHost;
            // ResizeEnd fires once when a drag ends, not on every step of the drag.
            host.ResizeEnd += new EventHandler(host_ResizeEnd);
        }

        public void Init(LegalInfoSetting setting, TMessagePacket iptPacket)
        {
            s = setting;
            packet = iptPacket;
            s.UIFromCD = this;
            cbxUse.Checked = s.isUse;
            txtText.Text = s.Text;
            // The packet is used only for this label, which stays empty without a symbol.
            lblSymbol.Text = packet == null ? "" : packet.Symbol;
        }

        private void cbxUse_CheckedChanged(object sender, EventArgs e)
        {
            if (s != null) s.isUse = cbxUse.Checked;
        }

        private void txtText_TextChanged(object sender, EventArgs e)
        {
            if (s != null) s.Text = txtText.Text;
        }

        private void host_ResizeEnd(object sender, EventArgs e)
        {
            // Only normal-state sizes are kept, so a minimized or maximized window does not
            // overwrite them.
            if (s != null && host.WindowState == FormWindowState.Normal)
            {
                s.H = host.Height;
                s.W = host.Width;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing the handler keeps the host from holding a reference to this control
                // after disposal.
                host.ResizeEnd -= new EventHandler(host_ResizeEnd);
                // Cleared only if this control is still the registered one.
                if (s != null && s.UIFromCD == this)
                    s.UIFromCD = null;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cbxUse = new CheckBox();
            this.lblSymbol = new Label();
            this.txtText = new TextBox();
            this.SuspendLayout();
            this.cbxUse.Dock = DockStyle.Top;
            this.cbxUse.Text = "使用法人資訊";
            this.cbxUse.CheckedChanged += new EventHandler(this.cbxUse_CheckedChanged);
            this.lblSymbol.Dock = DockStyle.Top;
            this.lblSymbol.Height = 18;
            this.txtText.Dock = DockStyle.Fill;
            this.txtText.Multiline = true;
            this.txtText.TextChanged += new EventHandler(this.txtText_TextChanged);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.txtText);
            this.Controls.Add(this.lblSymbol);
            this.Controls.Add(this.cbxUse);
            this.Name = "LegalInfoWizard2";
            this.Size = new Size(200, 120);
            this.ResumeLayout(false);
        }
    }
}
