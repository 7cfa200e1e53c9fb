/*
 * Runs the main window's start-up, resize and shutdown, and keeps most shared state in static
 * Global fields that other code reads. On load it checks the Mode setting and reads the proxy
 * settings. It opens log files, picks a local IPv4 address and takes the server's time and cut-off
 * values to work out the trading date. It then reopens the logs under that date, prepares the
 * setting folders, may update a library and restart, and finally shows a login form and starts
 * timers. Resize copies minimize or restore onto the forms in Global.FormThreadList. Closing warns
 * about live orders, saves the layout, may send logs and stops threads, timers and connections;
 * Closed releases the rest and ends the process by force.
 */
namespace BRIVATIX
{
    using Initial;
    using Microsoft.Win32;
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Data.OleDb;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Net;
    using System.Net.Mail;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Timers;
    using System.Web;
    using System.Windows.Forms;
    using TGZIP;

    /// <summary>
    /// MainFrm 的摘要描述。
    /// </summary>
    public partial class MainFrm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs once when the form loads. The order of steps matters: the local IP is known before
        /// the server lookups that take it, and the trading date is known before the final log file
        /// names are built. Every early return leaves the login form unshown.
        /// </summary>
        private void MainFrm_Load(object sender, System.EventArgs e)
        {
            System.Threading.Thread.CurrentThread.Name = "BRIVATIX";
            this.toolTip1.SetToolTip(this.FFormsTab, "快點兩下可放縮");

            // Caps the process-wide thread pool at 10 worker and 10 I/O threads; pool work beyond
            // that waits in the queue, and this includes the System.Timers callbacks started
            // below.
            ThreadPool.SetMaxThreads(10, 10);

            // GetValues returns null when the key is missing from the config file, and only the
            // first value is used below.
            string[] modes = ConfigurationManager.AppSettings.GetValues("Mode");
            if (modes == null)
            {
                System.Windows.Forms.MessageBox.Show("BRIVATIX.exe.config \r 沒有 'Mode' 資料", "錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                this.Close();
                System.Windows.Forms.Application.Exit();
                return ;
            }
            Global.AppConfigMode = modes[0];//read data from brivatix.exe.config
            // Only the listed single-character modes are accepted; any other value shows an error
            // and leaves before anything else is set up.
            if ((((Global.AppConfigMode != "0") && (Global.AppConfigMode != "1")) && (Global.AppConfigMode != "2")) && (Global.AppConfigMode != "3") && (Global.AppConfigMode != "V") && (Global.AppConfigMode != "M") && (Global.AppConfigMode != "P") && (Global.AppConfigMode != "4") && (Global.AppConfigMode != "5") && (Global.AppConfigMode != "6") && (Global.AppConfigMode != "7") && (Global.AppConfigMode != "R") && (Global.AppConfigMode != "K"))
            {
                System.Windows.Forms.MessageBox.Show("BRIVATIX.exe.config \r 'Mode' 錯誤", "錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                this.Close();
                System.Windows.Forms.Application.Exit();
                return ;
            }

            Global.AppConfigMode = modes[0];//read data from brivatix.exe.config
            // The lock menu item stays visible only in mode K.
            if (Global.AppConfigMode != "K")
            {
                tsLock.Visible = false;
            }
            // Modes 0, 4 and 7 turn the label red.
            if (Global.AppConfigMode == "0" || Global.AppConfigMode == "4" || Global.AppConfigMode == "7")
            {
                frmMainLable1.ForeColor = Color.Red;
            }

            // Each call fills the three ref Global fields from one setting string, so market and
            // report traffic can use different proxies.
            LoadProxySetting(ConfigurationManager.AppSettings["MarketProxySetting"], ref Global.MarketUseHttpHead, ref Global.MarketProxyIP, ref Global.MarketProxyPort);
            LoadProxySetting(ConfigurationManager.AppSettings["ReportProxySetting"], ref Global.ReportUseHttpHead, ref Global.ReportProxyIP, ref Global.ReportProxyPort);

            if (!System.IO.Directory.Exists(Global.LogDirectory))
            {
                System.IO.Directory.CreateDirectory(Global.LogDirectory);
            }
            // These first writers are named after the local calendar date and opened for appending
            // in Big5. They are replaced once the trading date is known, so the trace lines
            // written before that point go to the calendar-day files.
            Global.swLog = new StreamWriter(Global.LogDirectory + DateTime.Today.ToString("yyyy-MM-dd") + ".log", true, System.Text.Encoding.GetEncoding("Big5"));
            Global.swTraceLog = new StreamWriter(Global.LogDirectory + DateTime.Today.ToString("yyyy-MM-dd") + ".trace.log", true, System.Text.Encoding.GetEncoding("Big5"));

            // The address is chosen in three tiers: an IPv4 address with the fixed prefix, else
            // the first IPv4 address, else the last address of any family.
            IPHostEntry ipHostEntry = Dns.GetHostEntry(Dns.GetHostName());

            for (int i = 0; i < ipHostEntry.AddressList.Length; i++)
            {
                if (ipHostEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork &&
                    ipHostEntry.AddressList[i].ToString().StartsWith("10.214.12."))
                {
                    Global.LocalIp = ipHostEntry.AddressList[i].ToString();
                    break;
                }
            }
            // Reached only when no address matched the prefix.
            if (Global.LocalIp == null)
            {
                for (int i = 0; i < ipHostEntry.AddressList.Length; i++)
                {
                    if (ipHostEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                    {
                        Global.LocalIp = ipHostEntry.AddressList[i].ToString();
                        break;
                    }
                }
            }
            if (Global.LocalIp == null)
            {
                // Used when the host has no IPv4 address, so the value may be an IPv6 string; an
                // empty address list makes the index -1 and the call throws.
                Global.LocalIp = ipHostEntry.AddressList.GetValue(ipHostEntry.AddressList.Length - 1).ToString();
            }

            Logger.TraceLogFlush("Local IP : " + Global.LocalIp);

            Global.wsRouting = new WSRouting();
            // When the server lists this IP under the flag, the web service URL is replaced before
            // later calls go through wsRouting.
            if (ByServer.IsExist("lib", "使用新WS", Global.LocalIp))
            {
                Global.wsRouting.ws.Url = "http://203.0.113.87/BRIVATIXWebService/BRIVATIXService.asmx";
                Logger.TraceLogFlush("使用新WS " + Global.wsRouting.ws.Url);
            }

            Global.edsQuery = new EDSQuery();

            // Server time is used rather than the local clock. The difference in seconds is kept
            // so local time can be corrected; for example, a server at 09:00:30 and a local clock
            // at 09:00:00 give +30.
            DateTime date = Convert.ToDateTime(ByServer.Get("日期時間", "台灣"));
            Global.tt本機電腦校時差 = date.Subtract(System.DateTime.Now).TotalSeconds;
            // Removing the colon turns a cut-off such as 05:00 into 500, which can be compared
            // with the HHmm integer of server time. At 02:15 (215 ≤ 500) the trading date is the
            // previous day; at 08:45 (845 > 500) it is today.
            Global.tt交易停止時間 = Convert.ToInt32(ByServer.Get("lib", "轉檔結束時間").Replace(":", ""));
            int time = Convert.ToInt32(date.ToString("HHmm"));
            if (Global.tt交易停止時間 >= time && time >= 0)
            {
                Global.xx本日交易日期StringF1 = date.AddDays(-1).ToString("yyyy/MM/dd");
            }
            else
            {
                Global.xx本日交易日期StringF1 = date.ToString("yyyy/MM/dd");
            }
            // F2 is F1 with dashes in place of slashes, and the Date form is midnight of the
            // trading date; the next-day string is built from that Date.
            Global.xx本日交易日期StringF2 = Global.xx本日交易日期StringF1.Replace('/', '-');
            Global.xx本日交易日期Date = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " 00:00:00");
            Global.xx次日交易日期StringF2 = Global.xx本日交易日期Date.AddDays(1).ToString("yyyy-MM-dd");
            // The clearing window is placed on the trading date. When server time is already past
            // its end, both ends move forward one day, so the logged window is always the next one
            // still to come or the current one.
            Global.tt後台清盤開始時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " " + ByServer.Get("lib", "後台清盤開始時間"));
            Global.tt後台清盤結束時間 = Convert.ToDateTime(Global.xx本日交易日期StringF1 + " " + ByServer.Get("lib", "後台清盤結束時間"));
            if (date > Global.tt後台清盤結束時間)
            {
                Global.tt後台清盤開始時間 = Global.tt後台清盤開始時間.AddDays(1);
                Global.tt後台清盤結束時間 = Global.tt後台清盤結束時間.AddDays(1);
            }

            // Closes the calendar-date writers and reopens them under the trading-date name.
            // Between midnight and the cut-off the two names differ, and later lines go to the
            // previous day's file.
            if (Global.swLog != null)
            {
                Global.swLog.Flush();
                Global.swLog.Close();
            }
            if (Global.swTraceLog != null)
            {
                Global.swTraceLog.Flush();
                Global.swTraceLog.Close();
            }
            Global.swLog = new StreamWriter(Global.LogDirectory + Global.xx本日交易日期StringF2 + ".log", true, System.Text.Encoding.GetEncoding("Big5"));
            Global.swTraceLog = new StreamWriter(Global.LogDirectory + Global.xx本日交易日期StringF2 + ".trace.log", true, System.Text.Encoding.GetEncoding("Big5"));

            // Logger.Init runs only after the writers are open under their final names.
            Logger.Init();
            Logger.TraceLogFlush("現在時間 " + date.ToString());

            Logger.TraceLogFlush("後台清盤開始時間 " + Global.tt後台清盤開始時間.ToString());
            Logger.TraceLogFlush("後台清盤結束時間 " + Global.tt後台清盤結束時間.ToString());

            // The setting folders are relative to the current directory and are created before any
            // form settings are loaded from them.
            if (!System.IO.Directory.Exists("FormSetting"))
            {
                System.IO.Directory.CreateDirectory("FormSetting");
            }
            if (!System.IO.Directory.Exists(Path.Combine("FormSetting", "ColumnSetting")))
            {
                System.IO.Directory.CreateDirectory(Path.Combine("FormSetting", "ColumnSetting"));
            }
            if (!System.IO.Directory.Exists(Path.Combine("FormSetting", "LineSetting")))
            {
                System.IO.Directory.CreateDirectory(Path.Combine("FormSetting", "LineSetting"));
            }
            if (!System.IO.Directory.Exists(Path.Combine("FormSetting", "CDSetting")))
            {
                System.IO.Directory.CreateDirectory(Path.Combine("FormSetting", "CDSetting"));
            }
            if (!System.IO.Directory.Exists(Path.Combine("FormSetting", "SymbolSetting")))
            {
                System.IO.Directory.CreateDirectory(Path.Combine("FormSetting", "SymbolSetting"));
            }

            // The DB folder must already exist, or GetFiles throws. Only the first .dat file is
            // checked for the local calendar MMdd; if it lacks it, every .dat file is deleted, and
            // if it has it, none are.
            string[] files = System.IO.Directory.GetFiles("DB", "*.dat");
            if (files.Length > 0)
            {
                if (files[0].IndexOf(System.DateTime.Now.ToString("MMdd")) == -1)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        File.Delete(files[i]);
                    }
                }
            }

            Global.MainFrmSettig.Name = "MainFrmSetting";
            Global.MainFrmSettig.LoadFormSetting();

            Pic_Ok.Visible = false;
            menuItem7102.Visible = false;
            // With both LDAP and Domain configured, menu 7802 is hidden. Otherwise it is hidden
            // only when CorpId is "-", and the web menu item is always hidden in that branch.
            if (ConfigurationManager.AppSettings.GetValues("LDAP") != null && ConfigurationManager.AppSettings.GetValues("Domain") != null)
            {
                this.menuItem7802.Visible = false;
            }
            else
            {
                if (ConfigurationManager.AppSettings.GetValues("CorpId") != null && ConfigurationManager.AppSettings.GetValues("CorpId")[0].ToString() == "-")
                {
                    this.menuItem7802.Visible = false;
                }

                WebMenuItem.Visible = false;
            }

            // The file version goes into the server status list only when the exe is found in the
            // current directory.
            FileInfo brivatixInfo = new FileInfo(Path.Combine(Environment.CurrentDirectory, "brivatix.exe"));
            if (brivatixInfo.Exists)
            {
                FileVersionInfo brivatixFVersionInfo = FileVersionInfo.GetVersionInfo(brivatixInfo.FullName);
                UISetting.ServerStatus.serverStatusList.Add("FileVersion", brivatixFVersionInfo.FileVersion);
            }

            //更新 DallaTor.dll
            FileVersionInfo OrderAPIVersionInfo = FileVersionInfo.GetVersionInfo(System.IO.Path.Combine(Environment.CurrentDirectory, "DallaTor.dll"));
            int nLocalVersion = Convert.ToInt32(OrderAPIVersionInfo.FileVersion.Replace(".", ""));
            int nNewVersion = Convert.ToInt32(ByServer.Get("lib", "DallaTor"));
            if (nNewVersion > nLocalVersion)
            {
                try
                {
                    // A failed download or decompression is only logged, and registration below
                    // still runs on whatever file is present.
                    WebClient wc = new WebClient();
                    string startPath = WSRouting.UrlOuter_Update[0];//web路徑
                    wc.DownloadFile(startPath + "DallaTor.dll.gz", "DallaTor.dll.gz");
                    GZipHelper gz = new GZipHelper();
                    gz.DecompressFile("DallaTor.dll.gz", "DallaTor.dll", true);
                }
                catch
                {
                    Logger.TraceLogFlush("DallaTor 更新失敗");
                }
                try
                {
                    // Registers the library silently through regsvr32 and tries a second time if
                    // starting it throws. If both attempts throw, a message is shown and the
                    // method returns, so no login form appears.
                    System.Diagnostics.Process.Start("regsvr32.exe", " /s \"" + Environment.CurrentDirectory + @"\DallaTor.dll" + "\"");
                }
                catch
                {
                    try
                    {
                        System.Diagnostics.Process.Start("regsvr32.exe", " /s \"" + Environment.CurrentDirectory + @"\DallaTor.dll" + "\"");
                    }
                    catch 
                    {
                        System.Windows.Forms.MessageBox.Show("權限不足!!無法更新為最新版本程式\n請以管理者身份啟動程式");
                        return;
                    }
                }

                Logger.TraceLogFlush("更新 DallaTor S" + nNewVersion + " C" + nLocalVersion + " " + OrderAPIVersionInfo.FileName);

                // When the helper exists, it is started with the update argument, the form closes,
                // and after one second this process kills itself. Without the helper, loading goes
                // on to the login form.
                if (File.Exists("BRIVATIX_AutoRun.exe"))
                {
                    ProcessStartInfo si = new ProcessStartInfo();
                    si.FileName = ("BRIVATIX_AutoRun.exe");
                    si.Arguments = "update";
                    (new Process() { StartInfo = si }).Start();
                    this.Close();
                    Thread.Sleep(1000);
                    Process.GetCurrentProcess().Kill();
                }
            }

            // Records the time spent up to this point under the given label.
            Global.xx偵測耗時資訊.Watch結束計時("MainFrm_Load出現登入框之前");

            object obj_Simulation = ConfigurationManager.AppSettings.GetValues("Simulation");
            // Only a first Simulation value of exactly "1" sets the simulation flag.
            if ((obj_Simulation != null) && (((string[])obj_Simulation)[0].ToString() == "1")) { Global.is模擬撮合 = true; }

            // LDAP plus Domain selects the directory login form. The standard form may already be
            // disposed after construction, and in that case the application exits.
            if (ConfigurationManager.AppSettings.GetValues("LDAP") != null && ConfigurationManager.AppSettings.GetValues("Domain") != null)
            {
                loginFrm = new LoginFrmAD();
                loginFrm.Show();
            }
            else
            {
                loginFrm = new LoginFrm();
                if (loginFrm.IsDisposed == false)
                {
                    loginFrm.Show();
                }
                else
                {
                    this.Close();
                    System.Windows.Forms.Application.Exit();
                    return;
                }
            }

            loginFrm.Focus();
            ((Button)loginFrm.AcceptButton).Enabled = false;
            // The main form takes the login form's position and size.
            this.Location = loginFrm.Location;
            this.Size = loginFrm.Size;

            // A System.Timers timer fires every second on a pool thread, so timerRecDataRate_Tick
            // runs off the UI thread.
            timerRecDataRate = new System.Timers.Timer();
            timerRecDataRate.AutoReset = true;
            timerRecDataRate.Interval = 1000;
            timerRecDataRate.Elapsed += new System.Timers.ElapsedEventHandler(timerRecDataRate_Tick);
            timerRecDataRate.Start();

            // With both stored credentials non-empty, the login controls are hidden, Loading... is
            // shown, and a repeating 5-second timer drives autoLogin_Elapsed instead of user
            // input.
            if ((uid != "") && (pwd != ""))
            {
                {
                    if (loginFrm is LoginFrmAD)
                    {
                        ((LoginFrmAD)loginFrm).txtTraderId.Visible = false;
                        ((LoginFrmAD)loginFrm).txtPassword.Visible = false;
                        ((LoginFrmAD)loginFrm).label1.Text = "Loading...";
                        ((LoginFrmAD)loginFrm).label2.Visible = false;
                        ((LoginFrmAD)loginFrm).btn_Login.Visible = false;
                        ((LoginFrmAD)loginFrm).btn_Exit.Visible = false;
                    }
                    else
                    {
                        ((LoginFrm)loginFrm).txtTraderId.Visible = false;
                        ((LoginFrm)loginFrm).txtPassword.Visible = false;
                        ((LoginFrm)loginFrm).label1.Text = "Loading...";
                        ((LoginFrm)loginFrm).label2.Visible = false;
                        ((LoginFrm)loginFrm).cbxSaveID.Visible = false;
                        ((LoginFrm)loginFrm).btn_Login.Visible = false;
                        ((LoginFrm)loginFrm).btn_Exit.Visible = false;
                    }
                }

                autoLogin = new System.Timers.Timer();
                autoLogin.AutoReset = true;
                autoLogin.Interval = 5000;
                autoLogin.Elapsed += new System.Timers.ElapsedEventHandler(autoLogin_Elapsed);
                autoLogin.Start();
            }

            // Fires every 125 ms, eight times a second, on a pool thread.
            CheckTimer = new System.Timers.Timer();
            CheckTimer.AutoReset = true;
            CheckTimer.Interval = 125;
            CheckTimer.Elapsed += new System.Timers.ElapsedEventHandler(CheckTimer_Elapsed);
            CheckTimer.Start();

            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {   // X without a window manager activates no window: run the work of the first activation, and of the one after the login
                BeginInvoke(new EventHandler(MainFrm_Activated), this, EventArgs.Empty);
                loginFrm.Disposed += (s, a) => BeginInvoke(new EventHandler(MainFrm_Activated), this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Refreshes the window and copies its state onto each form in Global.FormThreadList.
        /// Invoke runs the change on the thread that owns each form and blocks until it finishes.
        /// Any state other than minimized, maximized included, sets those forms to Normal.
        /// </summary>
        private void MainFrm_Resize(System.Object sender, System.EventArgs e)
        {
            this.Refresh();

            if (Global.FormThreadList.Count > 0)
            {
                if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                {
                    foreach (System.Windows.Forms.Form formOwned in Global.FormThreadList)
                    {
                        formOwned.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                        {
                            formOwned.WindowState = System.Windows.Forms.FormWindowState.Minimized;
                        }));
                    }
                }
                else
                {
                    foreach (System.Windows.Forms.Form formOwned in Global.FormThreadList)
                    {
                        formOwned.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                        {
                            formOwned.WindowState = System.Windows.Forms.FormWindowState.Normal;
                        }));
                    }
                }
            }

            // Recomputes the width of the common-functions area after each size change.
            mm調整常用功能寬度();
        }

        private void MainFrm_Closing(object sender, CancelEventArgs e)
        {
            // Traders whose key is "Legal" skip the live-order check. Only the No answer below can
            // cancel the close.
            if (Global.Trader.Key != "Legal")
            {
                try
                {
                    // A row counts as live when either leg still has quantity left (orig - change
                    // - trade > 0) and its status is one of the pending ones. For example, orig 5,
                    // change 1 and trade 2 leave 2.
                    DataRow[] rows = Global.OrderTable.Select(@"((orig_qty-change_qty-trade_qty) > 0 OR (orig_qty2-change_qty2-trade_qty2) > 0)
			AND status in ('傳送中','等待委託','委託','部份成交','減量')", "Sym");
                    if (rows.Length > 0)
                    {
                        // TopMost is lowered on matching owned forms so they cannot cover the
                        // question box. Parenting the box to a new TopMost form puts it in front
                        // as well.
                        bool oldTopMost = false;
                        foreach (System.Windows.Forms.Form childForm in Global.frmMain.OwnedForms)
                        {
                            String s = childForm.GetType().Name;
                            switch (s)
                            {
                                case "BRIVATIX7205":
                                    BRIVATIX72052 f7205 = (BRIVATIX72052)childForm;
                                    if (f7205.TopMost)
                                    {
                                        oldTopMost = true;
                                        f7205.TopMost = false;
                                    }
                                    break;
                                case "BRIVATIX72052":
                                    BRIVATIX72052 f72052 = (BRIVATIX72052)childForm;
                                    f72052.TopMost = false;
                                    break;
                            }
                        }

                        // On No, the close is cancelled, the forms get their TopMost back, and the
                        // method returns before any shutdown step runs.
                        if (MessageBox.Show(new Form() { TopMost = true }, "尚有" + rows.Length + "筆委託單在市場上，是否確定關閉程式", "注意", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            e.Cancel = true;
                            foreach (System.Windows.Forms.Form childForm in Global.frmMain.OwnedForms)
                            {
                                String s = childForm.GetType().Name;
                                switch (s)
                                {
                                    case "BRIVATIX7205":
                                        BRIVATIX72052 f7205 = (BRIVATIX72052)childForm;
                                        f7205.TopMost = oldTopMost;
                                        break;
                                    case "BRIVATIX72052":
                                        BRIVATIX72052 f72052 = (BRIVATIX72052)childForm;
                                        f72052.SetTopMost();
                                        break;
                                }
                            }
                            return;
                        }
                        else
                        {
                            foreach (System.Windows.Forms.Form childForm in Global.frmMain.OwnedForms)
                            {
                                String s = childForm.GetType().Name;
                                switch (s)
                                {
                                    case "BRIVATIX7205":
                                        BRIVATIX72052 f7205 = (BRIVATIX72052)childForm;
                                        f7205.TopMost = oldTopMost;
                                        break;
                                    case "BRIVATIX72052":
                                        BRIVATIX72052 f72052 = (BRIVATIX72052)childForm;
                                        f72052.TopMost = oldTopMost;
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (System.Exception err)
                {
                    // A failure while checking is only written to the trace log, and closing
                    // continues.
                    Global.swTraceLog.WriteLine("檢查委託單發生問題 " + err.ToString());
                }
            }

            try
            {
                // The layout is saved while the forms still exist; a failure is only logged.
                BRIVATIX7105.mm儲存版本(Application.StartupPath, "FormSetting");
            }
            catch (System.Exception err)
            {
                Logger.TraceLogFlush("MainFrm_Closing 執行儲存畫面失敗 " + err.ToString());
            }

            // All owned forms and this one are hidden before the slower shutdown steps below.
            foreach (Form childForm in Global.frmMain.OwnedForms)
            {
                childForm.Visible = false;
            }
            this.Visible = false;

            Global.swTraceLog.WriteLine("結束程式自動寫入Log");

            // Logs are sent if the sign verifier has sent an order, or if all of these hold: the
            // quote time is set and at or before 134455, the trader key has at least 8 characters,
            // the auto-send timer is missing or its interval is not int.MaxValue, and NetworkIdSeq
            // is over 3 and either over 50 or some account is not 'N'.
            if (Global.QuoteTime != DateTime.MinValue
                && (Global.QuoteTime.ToString("HHmmss").CompareTo("134455") <= 0)
                && ((Global.Trader.Key != null) && (Global.Trader.Key.Length >= 8))
                && ((ThreadCallBack.timerAutoSendLog == null || ThreadCallBack.timerAutoSendLog.Interval != int.MaxValue)
                    && ((Global.NetworkIdSeq > 50 || Global.DsAccount.Tables["Account"].Select("IsClientChkMargin <> 'N'").Length != 0) && Global.NetworkIdSeq > 3))
                || (Global.clsOrderSignVerify != null && Global.clsOrderSignVerify.HasSendOrder))
            {
                BRIVATIX7804 f7804 = new BRIVATIX7804();
                f7804.SendLog();
            }

            // The flag is set before the threads stop, so code that reads it can tell the
            // application is shutting down.
            Global.isClosingBRIVATIX = true;

            // StopThread here and EndThread in MainFrm_Closed form a two-step stop for each
            // communication object.
            StopAllThread();

            try
            {
                if (Global.clsQualeniaComF00 != null) { Global.clsQualeniaComF00.StopThread(); }
                if (Global.clsQualeniaCom999 != null) { Global.clsQualeniaCom999.StopThread(); }
                if (Global.clsQualeniaComSpeedy != null) { Global.clsQualeniaComSpeedy.StopThread(); }
            }
            catch
            {
                Logger.TraceLogFlush("StopThread Error");
            }
            try
            {
                if (timerRecDataRate != null && timerRecDataRate.Enabled)
                {
                    timerRecDataRate.AutoReset = false;
                    timerRecDataRate.Stop();
                }
                if (CheckTimer != null)
                {
                    if (CheckTimer.Enabled)
                    {
                        CheckTimer.AutoReset = false;
                        CheckTimer.Stop();
                    }
                }
                // When orders are still waiting for sign verification, the thread gets a higher
                // priority and is woken, so the queue can drain before MainFrm_Closed waits on it.
                if (Global.ThreadOrderSignVerify != null && Global.clsOrderSignVerify.QueueOrderSignVerify.Count > 0)
                {
                    Global.ThreadOrderSignVerify.Priority = ThreadPriority.AboveNormal;
                    Global.clsOrderSignVerify.arEvent.Set();
                }

                if (Global.clsPushServer != null)
                {
                    Global.clsPushServer.Stop();
                }

                if (Global.clsMcastClnt != null)
                {
                    Global.clsMcastClnt.CloseMcastClnt();
                }

                // Every NTPClock process is killed, but only when the recorded state says it was
                // started.
                if (Script.StartNTPClock.MarketCloseStartNTPClock == Script.StartNTPClock.enumNTPClock.HasStart)
                {
                    System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcessesByName("NTPClock");
                    if (ps.Length > 0)
                    {
                        for (int i = ps.Length; i > 0; i--)
                        {
                            ps[i - 1].Kill();
                        }
                    }
                }

                // With automatic offsetting on and a quote time at or before 134455, one position
                // upload is forced now. This happens if the last upload was before 1344, or if the
                // upload timer is missing or its interval is not int.MaxValue.
                if ((Global.自動大小台互抵) &&
                    (Global.QuoteTime != DateTime.MinValue && (Global.QuoteTime.ToString("HHmmss").CompareTo("134455") <= 0)))
                {
                    if ((ThreadCallBack.DateUploadPos.ToString("HHmm").CompareTo("1344") < 0) ||
                        (ThreadCallBack.timerUploadPos == null || ThreadCallBack.timerUploadPos.Interval != int.MaxValue))
                    {
                        ThreadCallBack.timerUploadPos_Tick(ThreadCallBack.timerUploadPos, null);
                    }
                }

                try
                {
                    // Each statistic is sent in its own call; the first failure silently skips the
                    // rest.
                    foreach (var item in Global.TraderStatisticsInfo)
                    {
                        Global.wsRouting.InvokeServiceNonReturn
                            (new string[] { "ServiceName", "TraderKey", "InfoName", "InfoValue" }
                            , new string[] { "TraderStatisticsInfo", Global.Trader.Key, item.Key, item.Value });
                    }
                }
                catch { }

                #region 關閉所有連線物件
                // All closes share the outer catch, so one throwing close skips those after it.
                // The push server is stopped earlier, quit here and ended in MainFrm_Closed.
                if (Global.Trader.Id != null)
                {
                    if (FLastFormShowConn != null) { FLastFormShowConn.Close(); }
                }
                Global.BrivatixMsg.Close();
                if (Global.oms != null)
                {
                    Global.oms.Close();
                }
                if (Global.clsPushServer != null)
                {
                    Global.clsPushServer.Quit();
                }
                #endregion 關閉所有連線物件
            }
            catch (System.Exception err)
            {
                Logger.TraceLogFlush("MainFrm_Closing  " + err.ToString());
            }

            // Buffered trace entries are written out before the file cleanup below.
            Logger.WriteTraceLogAllOut();

            try
            {
                string str = Path.Combine(Global.BRIVATIXPath, "imeraLite\\imeralog");
                if (File.Exists(str))
                {
                    File.Delete(str);
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs after the form has closed. All steps sit in one try with an empty catch, so the
        /// first failure skips every later step. The finally still kills the process.
        /// </summary>
        private void MainFrm_Closed(object sender, System.EventArgs e)
        {
            try
            {
                if (Global.timerUpdateDB != null)
                {
                    // A newly built delegate for the same method on the same instance compares
                    // equal to the one added, so this removes the subscription.
                    Global.timerUpdateDB.Elapsed -= new System.Timers.ElapsedEventHandler(timerUpdateDB_Tick);
                }

                if (AccessMDB.isConnect())
                {
                    AccessMDB.Disconnect();
                }

                if (Global.swDogExcel != null)
                {
                    Global.swDogExcel.Close();
                }

                //關閉imerairLite 若有的話
                System.Diagnostics.Process[] imerairLiteProcess = (System.Diagnostics.Process.GetProcessesByName("imeralite"));
                // If any imeralite process is running, the mht file in the current directory is
                // deleted and every such process is killed.
                if (imerairLiteProcess.Length > 0)
                {
                    if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + "\\Imera.mht"))
                    {
                        System.IO.File.Delete(System.IO.Directory.GetCurrentDirectory() + "\\Imera.mht");
                    }
                    for (int i = 0; i < imerairLiteProcess.Length; i++)
                    {
                        imerairLiteProcess[i].Kill();
                    }
                }

                //關閉VPN若有的話
                if (Global.AppConfigMode == "V" || Global.AppConfigMode == "0")
                {
                    // In modes V and 0, a running connection process is signed out by starting its
                    // launcher from the same folder, hidden, with -signout. The minutes test holds
                    // for any start time in the past.
                    System.Diagnostics.Process[] sslvpnProcess = (System.Diagnostics.Process.GetProcessesByName("dsNetWorkConnect"));
                    if (sslvpnProcess.Length > 0)
                    {
                        if (System.DateTime.Now.Subtract(sslvpnProcess[0].StartTime).TotalMinutes > 0)
                        {
                            //因為勾選“除非動態主機另有所示,否則主機不再次驗證虛擬網路工作階段 拔掉網路線直接關程式 導致下次進入YMF你還是可以連線 所以程式關閉時先登出VPN
                            ProcessStartInfo pi = new ProcessStartInfo();
                            pi.FileName = sslvpnProcess[0].MainModule.FileName.Replace(sslvpnProcess[0].MainModule.ModuleName, "") + @"\nclauncher.exe";
                            pi.Arguments = "-signout";
                            pi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + "\\SSLVPN.mht"))
                            {
                                System.IO.File.Delete(System.IO.Directory.GetCurrentDirectory() + "\\SSLVPN.mht");
                            }
                            System.Diagnostics.Process.Start(pi);
                        }
                    }
                }

                // The async controller is stopped only when synchronous ordering is not in use.
                if (!Global.使用元大同步下單 && Global.ASyncController != null)
                {
                    Global.ASyncController.StopASyncThread();
                }
                if (Global.clsQualeniaComF00 != null) { Global.clsQualeniaComF00.EndThread(); }
                if (Global.clsQualeniaCom999 != null) { Global.clsQualeniaCom999.EndThread(); }
                if (Global.clsQualeniaComSpeedy != null) { Global.clsQualeniaComSpeedy.EndThread(); }
                if (Global.clsQualeniaCom大一統 != null) { Global.clsQualeniaCom大一統.EndThread(); }

                // Waits for queued verifications: 500 ms per item below 10 (for example, 4 items
                // wait 2 s), otherwise 5 s. The thread is then aborted and joined for up to 3 s,
                // and interrupted if it is still alive.
                if (Global.ThreadOrderSignVerify != null)
                {
                    if (Global.clsOrderSignVerify.QueueOrderSignVerify.Count > 0)
                    {
                        if (Global.clsOrderSignVerify.QueueOrderSignVerify.Count < 10)
                            Thread.Sleep(Global.clsOrderSignVerify.QueueOrderSignVerify.Count * 500);
                        else
                            Thread.Sleep(5000);
                    }
                    Global.ThreadOrderSignVerify.Abort();
                    if (!Global.ThreadOrderSignVerify.Join(3000))
                    {
                        Global.ThreadOrderSignVerify.Interrupt();
                    }
                    Global.ThreadOrderSignVerify = null;
                }

                if (Global.clsPushServer != null)
                {
                    Global.clsPushServer.End();
                }

                #region 寫完log

                // The logs are closed after the threads stop; buffered trace entries are written
                // out first, then the data sets are dropped.
                if (Global.swLog != null)
                {
                    Global.swLog.Flush(); Global.swLog.Close();
                }
                if (Global.swTraceLog != null)
                {
                    Logger.WriteTraceLogAllOut();
                    Global.swTraceLog.Flush(); Global.swTraceLog.Close();
                }
                DropDataSet();

                #endregion 寫完log
            }
            catch
            {
            }
            finally
            {
                // Ends the process by force even when a step above threw.
                Process current = Process.GetCurrentProcess();
                current.Kill();

                string name = this.Name;
                Process[] instance = Process.GetProcessesByName(name);
                if (instance.Length > 0)
                {
                    instance[0].Kill();
                }
                foreach (Process pro in Process.GetProcesses())
                {
                    if (pro.ProcessName.Equals(name))
                    {
                        pro.Kill();
                    }
                }
            }
        }
    }
}
