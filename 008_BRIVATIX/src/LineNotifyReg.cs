/*
 * Shows a browser form that, on load, opens the LINE Notify OAuth authorization page using a
 * client ID and callback host read from ByServer, with the trader key as state. When the browser
 * reaches any address under that callback host, the form closes. Opening a page waits, processing
 * window messages, until its body exists.
 */
using System;

namespace BRIVATIX
{
    public class LineNotifyReg : TBrivatixForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private EWebBrowser eWebBrowser1;        

        public LineNotifyReg()
        {
            InitializeComponent();
        }

        private void EWebBrowser1_Navigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
        {
            if (e.Url.ToString().StartsWith("http://" + ByServer.Get("lib", "LineNotifyCallbackURL") + "/"))
            {
                Close();
            }
        }

        public void LineNotifyAuthorize(string code, string redirect_uri, string state)
        {
            // The client ID is passed in the parameter named code, and all values are inserted
            // without URL encoding.
            String url = string.Format("https://notify-bot.line.me/oauth/authorize?response_type=code&client_id={0}&redirect_uri={1}&scope=notify&state={2}",
                code,
                redirect_uri,
                state
                );

            Navigate(eWebBrowser1, url);
        }

        private void LineNotify_Load(object sender, EventArgs e)
        {            
            // The handler is attached before navigation starts so that the callback redirect is
            // caught.
            eWebBrowser1.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(EWebBrowser1_Navigated);
            LineNotifyAuthorize(ByServer.Get("lib", "LineNotifyID"), 
                "http://" + ByServer.Get("lib", "LineNotifyCallbackURL") + "/BRIVATIXLineNotify/Callback.aspx", 
                Global.Trader.Key);
        }

        /// <summary>
        /// 加入ie物件內並且開啟某個頁面
        /// </summary>
        /// <param name="wb">ie物件</param>
        /// <param name="method">連結網址</param>
        private void Navigate(EWebBrowser wb, string method)
        {
            // A browser that already has a Url is left alone, so repeated calls do not reload it.
            if (wb.Url != null) return;
            OpenWeb(wb, method);
        }

        /// <summary>
        /// 呼叫ie開啟某個頁面並且等到連上網頁在離開
        /// </summary>
        /// <param name="wb">ie物件</param>
        /// <param name="method">連結網址</param>
        private void OpenWeb(EWebBrowser wb, string method)
        {
            wb.IsWebBrowserContextMenuEnabled = false;
            wb.ScriptErrorsSuppressed = true;
            wb.Url = new Uri(method);

            try
            {
                if (!wb.IsDisposed)
                {
                    // Keeps the form responsive until both Document and Body exist; any exception
                    // is ignored.
                    for (int i = 0; i < Int32.MaxValue; i++) // 老牌防死當技倆
                    {
                        if (wb.Document == null || wb.Document.Body == null) System.Windows.Forms.Application.DoEvents();
                        else break;
                    }
                }
            }
            catch (Exception)
            {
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

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.eWebBrowser1 = new BRIVATIX.EWebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.eWebBrowser1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(784, 562);
            this.panel1.TabIndex = 5;
            // 
            // eWebBrowser1
            // 
            this.eWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.eWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.eWebBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.eWebBrowser1.Name = "eWebBrowser1";
            this.eWebBrowser1.ScriptErrorsSuppressed = true;
            this.eWebBrowser1.Size = new System.Drawing.Size(784, 562);
            this.eWebBrowser1.TabIndex = 4;
            // 
            // LineNotifyReg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.panel1);
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimumSize = new System.Drawing.Size(60, 35);
            this.Name = "LineNotifyReg";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登入LINE帳號 取得LINE與YMF之間連接";
            this.Load += new System.EventHandler(this.LineNotify_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
