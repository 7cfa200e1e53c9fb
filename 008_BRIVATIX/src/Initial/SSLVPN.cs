/*
 * Shows a borderless window with a browser that opens the VPN portal, fills in its login form and
 * submits it. The form is filled with the username passed to the constructor and a fixed password
 * string. Two timers run in sequence: the page timer polls every second until a username field
 * exists, then starts the VPN timer. The VPN timer waits five seconds for its first tick and then
 * polls every 500 ms. Each poll looks for the dsNetWorkConnect process and a 10.214.12.x IPv4
 * address on this host, and closes the form once both are present.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;

namespace BRIVATIX.Initial
{
    public class SSLVPN : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timerCheckSSLVPN;
        private System.Windows.Forms.Timer timerCheckWebPage;
        private Label label1;
        internal WebBrowser webBrowserSSLVPN;

        private string strUsername;
        /// <summary>
        /// Resolved once when the form is created; CheckSSLVPN resolves this name's addresses again
        /// on every poll to see whether the VPN address has appeared.
        /// </summary>
        private string strHostName = Dns.GetHostName();
        /// <summary>
        /// Cached process lookup, fetched again only while it is null or empty; once found, the
        /// same array is reused on later ticks.
        /// </summary>
        private Process[] SSLVPNprocess;

        public SSLVPN(string iptUsername)
        {
            InitializeComponent();
            this.strUsername = iptUsername;
        }

        private void SSLVPN_Shown(object sender, EventArgs e)
        {
            // Its result is ignored, so navigation and polling start whether or not the
            // certificate was found or installed.
            this.CheckCertificate();

            this.webBrowserSSLVPN.Navigate("https://203.0.113.10/");

            this.timerCheckWebPage.Interval = 1000;
            this.timerCheckWebPage.Start();
        }

        private void timerCheckWebPage_Tick(object sender, EventArgs e)
        {
            // Each tick does nothing until the loaded document contains an element named username.
            if (this.webBrowserSSLVPN.Document != null && this.webBrowserSSLVPN.Document.All["username"] != null)
            {
                HtmlDocument htmlDocument = this.webBrowserSSLVPN.Document;
                for (int i = 0; i < htmlDocument.All.Count; i++)
                {
                    switch (htmlDocument.All[i].Name)
                    {
                        case "username":
                            // Both fields are filled only when a username was given; with a null
                            // username, the page's own values are submitted.
                            if (this.strUsername != null)
                            {
                                htmlDocument.All[i].InnerText = this.strUsername;
                            }
                            break;

                        case "password":
                            if (this.strUsername != null)
                            {
                                htmlDocument.All[i].InnerText = "VPN_PASSWORD_PLACEHOLDER";
                            }
                            break;
                    }
                }
                this.webBrowserSSLVPN.Document.All["btnSubmit"].InvokeMember("click");

                // Stopped right after submitting, so the form is filled and submitted only once.
                this.timerCheckWebPage.Stop();

                //顯示VPN安全通道UI
                this.Width = 800;
                this.Height = 300;

                // The first VPN check comes five seconds after submission; the tick handler then
                // lowers the interval to 500 ms for later polls.
                this.timerCheckSSLVPN.Interval = 5000;
                this.timerCheckSSLVPN.Start();
            }
        }

        private void timerCheckSSLVPN_Tick(object sender, EventArgs e)
        {
            if (this.timerCheckSSLVPN.Interval != 500)
            {
                this.timerCheckSSLVPN.Interval = 500;
            }

            if (CheckSSLVPN())
            {
                this.timerCheckSSLVPN.Stop();
            }
        }

        private bool CheckSSLVPN()
        {
            if (SSLVPNprocess == null || SSLVPNprocess.Length == 0)
            {
                SSLVPNprocess = Process.GetProcessesByName("dsNetWorkConnect");
            }
            
            if (SSLVPNprocess.Length != 0)
            {
                IPHostEntry HostEntryTest = Dns.GetHostEntry(this.strHostName);                
                for (int i = 0; i < HostEntryTest.AddressList.Length; i++)
                {
                    if (HostEntryTest.AddressList[i].AddressFamily == AddressFamily.InterNetwork && HostEntryTest.AddressList[i].ToString().StartsWith("10.214.12."))
                    {
                        // The form closes and disposes itself here; the tick handler then stops
                        // the timer on the true result.
                        Close();
                        Dispose();
                        return true;
                    }
                }
            }

            return false;
        }

        private bool CheckCertificate()
        {
            try
            {
                // Searches the current user's root store by serial number, counting only valid
                // certificates. If none is found, it imports ycpfssl.cer from the working
                // directory into that store. It returns false when the file is absent or anything
                // throws.
                X509Store x509Store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                x509Store.Open(OpenFlags.MaxAllowed);
                if (x509Store.Certificates.Find(X509FindType.FindBySerialNumber, "2c 6c b4 7a b4 e7 fd b4", true).Count > 0)
                {
                    return true;
                }
                else if (File.Exists(Directory.GetCurrentDirectory() + "\\ycpfssl.cer"))
                {
                    X509Certificate2 x509Certificate = new X509Certificate2();

                    FileStream fileStream = new FileStream(Directory.GetCurrentDirectory() + "\\ycpfssl.cer", FileMode.Open, FileAccess.Read);
                    int intSize = (int)fileStream.Length;
                    byte[] readBinary = new byte[intSize];
                    intSize = fileStream.Read(readBinary, 0, intSize);
                    fileStream.Close();
                        
                    x509Certificate.Import(readBinary);
                    x509Store.Add(x509Certificate);
                    x509Store.Close();

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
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

        // 注意: 以下為 Windows Form 設計工具所需的程序
        // 您可以使用 Windows Form 設計工具進行修改。
        // 請不要使用程式碼編輯器進行修改。
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.timerCheckSSLVPN = new System.Windows.Forms.Timer(components);
            webBrowserSSLVPN = new WebBrowser();
            timerCheckWebPage = new System.Windows.Forms.Timer(components);
            label1 = new Label();
            SuspendLayout();
            // 
            // timerCheckSSLVPN
            // 
            timerCheckSSLVPN.Interval = 1000;
            timerCheckSSLVPN.Tick += new EventHandler(timerCheckSSLVPN_Tick);
            // 
            // webBrowserSSLVPN
            // 
            webBrowserSSLVPN.Dock = DockStyle.Fill;
            webBrowserSSLVPN.Location = new System.Drawing.Point(0, 0);
            webBrowserSSLVPN.MinimumSize = new System.Drawing.Size(20, 20);
            webBrowserSSLVPN.Name = "webBrowserSSLVPN";
            webBrowserSSLVPN.Size = new System.Drawing.Size(800, 350);
            webBrowserSSLVPN.TabIndex = 1;
            // 
            // timerCheckWebPage
            // 
            timerCheckWebPage.Interval = 1000;
            timerCheckWebPage.Tick += new EventHandler(timerCheckWebPage_Tick);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(98, 12);
            label1.TabIndex = 2;
            label1.Text = "安全通道建立中...";
            // 
            // SSLVPN
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 350);
            Controls.Add(label1);
            Controls.Add(webBrowserSSLVPN);
            FormBorderStyle = FormBorderStyle.None;
            Name = "SSLVPN";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "SSL VPN";
            Shown += new EventHandler(SSLVPN_Shown);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
