using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.Initial
{
    /// <summary>
    /// Small window that tells which step of the start-up is running.
    /// </summary>
    public class StatusForm : Form
    {
        Label lblStatus;

        public StatusForm()
        {
            lblStatus = new Label();
            lblStatus.Dock = DockStyle.Fill;
            lblStatus.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(lblStatus);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(300, 60);
        }

        public void SetStatus(string status)
        {
            lblStatus.Text = status;
            if (!Visible) Show();
            Refresh();
        }

        /// <summary>
        /// Shows the status centred on the given window bounds.
        /// </summary>
        public void SetStatus(string status, Rectangle bounds)
        {
            Location = new Point(bounds.Left + (bounds.Width - Width) / 2, bounds.Top + (bounds.Height - Height) / 2);
            SetStatus(status);
        }
    }
}
