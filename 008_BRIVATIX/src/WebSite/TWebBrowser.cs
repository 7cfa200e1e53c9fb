/*
 * A simple browser window: the address box or the 前往 button navigates to the trimmed text, and
 * each completed navigation writes the final URL back into the box and puts the page title in the
 * window caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.WebSite
{
    /// <summary>
    /// The "Web" window of the main menu: an address line and the page it names.
    /// </summary>
    public class TWebBrowser : Form
    {
        private TextBox txtUrl;
        private Button btnGo;
        private EWebBrowser webBrowser1;

        public TWebBrowser()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.txtUrl = new TextBox();
            this.btnGo = new Button();
            this.webBrowser1 = new EWebBrowser();
            this.SuspendLayout();
            // 
            // txtUrl
            // 
            this.txtUrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtUrl.Location = new Point(0, 2);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new Size(722, 22);
            this.txtUrl.TabIndex = 0;
            this.txtUrl.KeyDown += new KeyEventHandler(this.txtUrl_KeyDown);
            // 
            // btnGo
            // 
            this.btnGo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnGo.Location = new Point(724, 1);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new Size(60, 23);
            this.btnGo.TabIndex = 1;
            this.btnGo.Text = "前往";
            this.btnGo.Click += new EventHandler(this.btnGo_Click);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.webBrowser1.Location = new Point(0, 26);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(784, 536);
            this.webBrowser1.TabIndex = 2;
            this.webBrowser1.Navigated += new WebBrowserNavigatedEventHandler(this.webBrowser1_Navigated);
            // 
            // TWebBrowser
            // 
            this.ClientSize = new Size(784, 562);
            this.Controls.Add(this.txtUrl);
            this.Controls.Add(this.btnGo);
            this.Controls.Add(this.webBrowser1);
            this.Name = "TWebBrowser";
            this.Text = "Web";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            // A blank address is ignored.
            if (txtUrl.Text.Trim() != "") webBrowser1.Navigate(txtUrl.Text.Trim());
        }

        private void txtUrl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) btnGo_Click(sender, e);
        }

        private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Shows the address actually reached, which can differ from the typed one after a
            // redirect.
            txtUrl.Text = e.Url.ToString();
            Text = webBrowser1.DocumentTitle;
        }
    }
}
