using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// Small status window of an order gateway session (foreign OMS, Speedy): shown while the
    /// session is logging on or has dropped, hidden once the logon is confirmed.
    /// </summary>
    public class OMSInfoMsg : Form
    {
        private Label lblMsg;

        public OMSInfoMsg()
        {
            lblMsg = new Label();
            lblMsg.Dock = DockStyle.Fill;
            lblMsg.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(lblMsg);
            Text = "國外下單";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(300, 80);
            MsgContext(0);
        }

        /// <summary>
        /// 0: logging on; 1: the session dropped and is logging on again.
        /// </summary>
        public void MsgContext(int kind)
        {
            switch (kind)
            {
                case 1:
                    lblMsg.Text = "國外下單連線中斷，重新登入中…";
                    break;
                default:
                    lblMsg.Text = "國外下單主機登入中…";
                    break;
            }
        }
    }
}
