/*
 * Shows one web page per form, chosen by SeletedPageIndex, which callers set before the form
 * loads. Load saves the current user's two script-debugger registry values and overwrites them,
 * and FormClosing writes the saved values back. Load then picks base addresses from
 * Global.AppConfigMode and the page index, and calls SelectedPage. SelectedPage sets the title and
 * size, then either opens the page directly, opens it and fills in the login through Navigate and
 * Logon, or clicks butQuery to build an address for the selected account. DocumentCompleted then
 * acts per page: it caches announcements, starts a one-shot money-flow timer or injects a script.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using BRIVATIX.Lib;

namespace BRIVATIX
{
    public partial class BRIVATIX7303_5 : TBrivatixForm
    {
        /// <summary>
        /// Set to true after the first Logon attempt, even when no form was found or filling it
        /// threw.
        /// </summary>
        bool isLogin = false;
        /// <summary>
        /// Read by Load, DocumentCompleted, FormClosing and butQuery_Click, so it must be set
        /// before Load. Tab changes pass the tab index to SelectedPage but leave this field
        /// unchanged.
        /// </summary>
        public int SeletedPageIndex;
        /// <summary>
        /// A System.Timers timer, so its Elapsed handler runs on a thread-pool thread, not the UI
        /// thread.
        /// </summary>
        System.Timers.Timer timerHotBeat;
        /// <summary>
        /// Most pages append an ActionID value to url or urlFP. Pages 3, 9, 14, 15 and 16 replace
        /// url with a complete address instead.
        /// </summary>
        string url = "";
        string urlFP = "";

        /// <summary>
        /// Current-user registry location and value names. expectValue is passed to
        /// GetCurrentUserValue and is the value written on load.
        /// </summary>
        string subKey = @"Software\Microsoft\Internet Explorer\Main";
        string keyName1 = @"Disable Script Debugger";
        string keyName2		= @"DisableScriptDebuggerIE";
        string expectValue	= @"yes";
        /// <summary>
        /// Originals captured in Load and written back on close. If reading throws, the field stays
        /// "" and "" is what FormClosing writes.
        /// </summary>
        string currentKeyValue1 = "";
        string currentKeyValue2 = "";

        /// <summary>
        /// The two base-class flags are cleared before the controls are built.
        /// </summary>
        public BRIVATIX7303_5()
            : base(false)
        {
            Is顯示右上小框 = false;
            Is顯示右上小框按鈕2 = false;
            InitializeComponent();
        }

        private void BRIVATIX7303_5_Load(object sender, EventArgs e)
        {            
            // Both values are read before either is written, so the originals are kept. Any
            // failure is only logged, and loading continues.
            RegistryHelper rh = new RegistryHelper();
            try
            {
                currentKeyValue1 = rh.GetCurrentUserValue(subKey, keyName1, expectValue);
                currentKeyValue2 = rh.GetCurrentUserValue(subKey, keyName2, expectValue);

                rh.SetCurrentUserValue(subKey, keyName1, expectValue);
                rh.SetCurrentUserValue(subKey, keyName2, expectValue);
            }
            catch (Exception ex)
            {
                Logger.TraceLog("修改registry",ex);
            }

            // Modes "0" and "4" select one pair of hosts; every other mode selects the other pair.
            if (Global.AppConfigMode == "0" || Global.AppConfigMode == "4")
            {
                url = "http://10.214.8.48/WebEntryServlet?PageName=Menu.htm&ActionID=";
                urlFP = "http://10.214.8.48/WebEntryServlet?PageName=Menu_FP.htm&ActionID=";
            }
            else
            {
                url = "https://etrade.broker.example/WebEntryServlet?PageName=Menu.htm&ActionID=";
                urlFP = "https://etrade.broker.example/WebEntryServlet?PageName=Menu_FP.htm&ActionID=";
            }

            // Example: for index 14, Height is set to 800 here, but SelectedPage then sets Height
            // to 525 for the same index, so 525 is the value that stays.
            if (SeletedPageIndex == 3 || SeletedPageIndex == 9)
            {
                url = "https://www.broker.example/popnotify";
            }
            else if(SeletedPageIndex == 14 || SeletedPageIndex == 15)
            {
                url = "http://203.0.113.10/Setup/newfun/newfun.html";
                
                Height = 800;
            }
            else if (SeletedPageIndex == 16)
            {
                url = "https://www.broker.example/commitment";
            }

            // For browser pages this call blocks inside OpenWeb's message loop until the document
            // body exists.
            SelectedPage(SeletedPageIndex);

            // The timer is created once and stopped if it already exists. It is never started
            // here; only page 4's DocumentCompleted starts it.
            if (timerHotBeat == null)
            {
                timerHotBeat = new System.Timers.Timer();
                timerHotBeat.AutoReset = true; //允許timer重複
                timerHotBeat.Elapsed += new System.Timers.ElapsedEventHandler(timerHotBeat_Tick);
            }
            else
                timerHotBeat.Stop();

            timerHotBeat.Interval = 5000;
        }

        /// <summary>
        /// The designer adds a single tab, so the index passed here is 0, which selects the case 0
        /// page.
        /// </summary>
        private void tabPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedPage(tabPage.SelectedIndex);
        }

        private void SelectedPage(int index)
        {
            // TrimEnd removes trailing characters whose code equals index, which is a control
            // character, not a digit. For example, name "BRIVATIX7303_5" with index 3 becomes
            // "BRIVATIX7303_53".
            this.Name = this.Name.TrimEnd(Convert.ToChar(index)) + index.ToString();

            // Indices 0, 1, 2, 4, 7 and 8 go through Navigate, which loads only once and logs in.
            // Indices 3, 9, 14, 15 and 16 call OpenWeb directly. Indices 10 to 13 build their
            // address in butQuery_Click. Any other index, such as 5 or 6, only changes the name
            // and logs.
            switch (index)
            {
                case 0: //財務查詢
                    tabPage.TabPages[0].Text = "財務查務";
                    this.Text = "BRIVATIX[7303_5]" + tabPage.TabPages[0].Text;
                    Navigate(wbFuture1, url + "marginV2");
                    break;

                case 1: //部位查詢
                    tabPage.TabPages[0].Text = "部位查詢";
                    this.Text = "BRIVATIX[7313]" + tabPage.TabPages[0].Text;
                    Navigate(wbFuture1, url + "position");
                    break;

                case 2: //國內外互轉
                    tabPage.TabPages[0].Text = "國內外互轉";
                    this.Text = "BRIVATIX[7303_6]" + tabPage.TabPages[0].Text;
                    Navigate(wbFuture1, url + "cashswap");
                    break;

                case 4: //出金作業
                    tabPage.TabPages[0].Text = "出金作業";
                    this.Text = "BRIVATIX[7310]" + tabPage.TabPages[0].Text;
                    Navigate(wbFuture1, url + "withdraw");
                    break;

                case 7: //國外出金及互轉
                    tabPage.TabPages[0].Text = "國外出金及互轉";
                    this.Text = "BRIVATIX[7303_7]" + tabPage.TabPages[0].Text;
                    Navigate(wbFuture1, urlFP + "foreignMarginOut");
                    break;

                case 8: //國外出金及互轉查詢
                    tabPage.TabPages[0].Text = "國外出金及互轉查詢";
                    this.Text = "BRIVATIX[7303_8]" + tabPage.TabPages[0].Text;
                    Navigate(wbFuture1, urlFP + "queryForeignMarginOutData");
                    break;
                
                case 3: case 9: //公告資訊
                    panel2.Visible = false;
                    tabPage.TabPages[0].Text = "公告資訊";
                    this.Text = "BRIVATIX[7303_5]" + tabPage.TabPages[0].Text;
                    this.Width = 546;
                    this.Height = 325;
                    StartPosition = FormStartPosition.CenterScreen;
                    OpenWeb(wbFuture1, url);
                    break;

                case 14: case 15: //新功能公告資訊
                    panel2.Visible = false;
                    tabPage.TabPages[0].Text = "新功能資訊";
                    this.Text = "BRIVATIX[7807]" + tabPage.TabPages[0].Text;
                    this.Width = 536;
                    this.Height = 525;
                    StartPosition = FormStartPosition.CenterScreen;
                    wbFuture1.ScriptErrorsSuppressed = true;
                    OpenWeb(wbFuture1, url);
                    break;

                case 16: //保密措施
                    panel2.Visible = false;
                    tabPage.TabPages[0].Text = "保密措施";
                    this.Text = "";
                    this.Width = 836;
                    this.Height = 925;
                    StartPosition = FormStartPosition.WindowsDefaultLocation;
                    FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
                    OpenWeb(wbFuture1, url);
                    break;

                case 10: //權益綜合查詢
                    tabPage.TabPages[0].Text = "權益綜合查詢";
                    this.Text = "BRIVATIX[7303_5]" + tabPage.TabPages[0].Text;
                    this.Width = 1100;
                    this.Height = 850;
                    StartPosition = FormStartPosition.CenterScreen;
                    // Page 10 queries at once, while pages 11 to 13 query only when an account
                    // value is non-empty.
                    butQuery.PerformClick();
                    break;

                case 11: //國內部位查詢
                    tabPage.TabPages[0].Text = "國內部位查詢";
                    this.Text = "BRIVATIX[7313]" + tabPage.TabPages[0].Text;
                    this.Width = 950;
                    this.Height = 550;
                    StartPosition = FormStartPosition.CenterScreen;
                    if (ucGroupAccount.combo_Actno.SelectedValue.ToString() != "")
                    {
                        butQuery.PerformClick();
                    }
                    break;

                case 12://國外線上出金及轉匯
                    tabPage.TabPages[0].Text = "國外線上出金及轉匯";
                    this.Text = "BRIVATIX[7303_7]" + tabPage.TabPages[0].Text;
                    this.Height = 650;
                    StartPosition = FormStartPosition.CenterScreen;
                    if (ucGroupAccount.combo_Actno.SelectedValue.ToString() != "")
                    {
                        butQuery.PerformClick();
                    }
                    break;

                case 13://國內線上出金及轉匯
                    tabPage.TabPages[0].Text = "國內線上出金及轉匯";
                    this.Text = "BRIVATIX[7310]" + tabPage.TabPages[0].Text;
                    this.Height = 650;
                    StartPosition = FormStartPosition.CenterScreen;
                    if (ucGroupAccount.combo_Actno.SelectedValue.ToString() != "")
                    {
                        butQuery.PerformClick();
                    }
                    break;


            }
            Logger.TraceLog(string.Format("[7303_5]SelectedPage ,{0}", this.Text));
        }

        /// <summary>
        /// Does nothing once the browser has a Url, so only the first Navigate call in the form's
        /// lifetime loads a page and attempts the login.
        /// </summary>
        private void Navigate(EWebBrowser wb, string method)
        {
            if (wb.Url != null) return;

            OpenWeb(wb, method);
            Logon(wb, method);

        }

        /// <summary>
        /// Sets Url, then pumps messages with DoEvents until Document and Body exist or the control
        /// is disposed. The int.MaxValue bound is effectively no limit. Other UI events, including
        /// DocumentCompleted, can run while it waits. Exceptions are swallowed.
        /// </summary>
        private void OpenWeb(EWebBrowser wb, string method)
        {
            wb.IsWebBrowserContextMenuEnabled = false;
            wb.ScriptErrorsSuppressed = true;

            wb.Url = new Uri(method);

            try
            {
                if (!wb.IsDisposed)
                    for (int i = 0; i < int.MaxValue; i++)
                    {
                        if (wb.IsDisposed == false && (wb.Document == null || wb.Document.Body == null))
                        {
                            Application.DoEvents();
                            continue;
                        }

                        break;
                    }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the credentials in Global.Trader. A key shorter than 10 characters returns without
        /// setting isLogin.
        /// </summary>
        private void Logon(EWebBrowser wb, string method)
        {
            if (isLogin) return;

            string key = Global.Trader.Key;
            string pwd = Global.Trader.Pwd;

            if (key.Length < 10)
                return;


            try
            {
                // Logs in only if the page has a LoginID field. It replaces the Type element with
                // a single preselected option of value 2, fills both fields and clicks logins. It
                // then pumps messages until logins is gone or the handle is lost, and reloads the
                // requested address.
                if (wb.Document.All["LoginID"] != null)
                {
                    wb.Document.All["Type"].OuterHtml = "<SELECT name=Type><OPTION value=2 selected>身份證字號</OPTION></SELECT>";
                    wb.Document.All["LoginID"].InnerText = key;
                    wb.Document.All["Passwd"].InnerText = pwd;
                    wb.Document.All["logins"].InvokeMember("click");

                    for (int i = 0; i < int.MaxValue; i++)
                    {
                        if (wb.IsHandleCreated == false || wb.Document.All["logins"] == null)
                            break;
                        Application.DoEvents();
                    }
                    if (wb.IsHandleCreated == true)
                        wb.Url = new Uri(method);
                }
            }
            catch { }

            // Reached after any exception above too, so a failed login is not retried.
            isLogin = true;
        }

        /// <summary>
        /// Restores the registry values saved in Load.
        /// </summary>
        private void BRIVATIX7303_5_FormClosing(object sender, FormClosingEventArgs e)
        {
            RegistryHelper rh = new RegistryHelper();
            try
            {
                rh.SetCurrentUserValue(subKey, keyName1, currentKeyValue1);
                rh.SetCurrentUserValue(subKey, keyName2, currentKeyValue2);
            }
            catch (Exception ex)
            {
                Logger.TraceLog("復原registry", ex);
            }

            try
            {
                // Index 16 is not excluded, so it refreshes the money flow on close like the
                // account pages.
                if (SeletedPageIndex != 3 && SeletedPageIndex != 9 && SeletedPageIndex != 14 && SeletedPageIndex != 15)
                    OIReport.UpdateMoneyFlow();
                    
            }
            catch (Exception ex)
            {
                Logger.TraceLog("更新mf", ex);
            }
            // Clears the owner after cleanup.
            base.Owner = null;
        }
        #region 公告資訊
        /// <summary>
        /// Branches on SeletedPageIndex rather than the tab index, and runs for every completed
        /// document, including after login reloads.
        /// </summary>
        private void wbFuture1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            switch (SeletedPageIndex)
            {
                // Index 9 has no case here, so it always stays open. For index 3, text identical
                // to the saved copy closes the form. Otherwise the text is saved, and the same
                // announcement next time closes the form at once.
                case 3: //公告資訊
                    string content1 = this.wbFuture1.DocumentText;
                    string savecontent1 = LoadAnnouncement();
                    if (content1 == savecontent1)
                        this.Close();
                    else
                        SaveAnnouncement(this.wbFuture1.DocumentText, @"FormSetting\");
                    break;

                case 4:
                    // Starts the 5000 ms timer only if at least one Account row has
                    // IsClientChkMargin other than 'N'.
                    if(Global.DsAccount.Tables["Account"].Select("IsClientChkMargin <> 'N'").Length > 0)
                    {
                        //配合IB流程修正，帳戶可自行出金並轉匯
                        timerHotBeat.Enabled = true;
                        timerHotBeat.Start();
                    }
                    break;

                case 14: case 15: //新功能公告資訊
                    // Appends a head script that defines embedPage(fn), which points the
                    // embedFrame iframe at fn so the page's own scripts can call it. This requires
                    // a head element at index 0.
                    HtmlDocument htmd = wbFuture1.Document;

                    HtmlElement hele = htmd.GetElementsByTagName("head")[0];
                    HtmlElement newjs = htmd.CreateElement("script");

                    newjs.SetAttribute("text", "function embedPage(fn) { var iframe3 = document.getElementById(\"embedFrame\"); iframe3.src=fn; }");
                    hele.AppendChild(newjs);
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// Runs UpdateMoneyFlow and then stops the timer, so each Start normally gives a single run
        /// despite AutoReset.
        /// </summary>
        private void timerHotBeat_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            OIReport.UpdateMoneyFlow();
            timerHotBeat.Enabled = false;
            timerHotBeat.Stop();
        }
        /// <summary>
        /// Writes to StartupPath\FilePath\Announcement\announcement.txt, creating the folder if
        /// needed and overwriting the file. With "FormSetting\" this is the path LoadAnnouncement
        /// reads. Errors are only logged.
        /// </summary>
        public void SaveAnnouncement(string content, string FilePath)
        {
            try
            {
                FilePath = Path.Combine(Application.StartupPath, FilePath);
                FilePath = Path.Combine(FilePath, "Announcement");

                if (Directory.Exists(FilePath) == false)
                {
                    Directory.CreateDirectory(FilePath);
                }

                using (StreamWriter sw = new StreamWriter(Path.Combine(FilePath, "announcement.txt")))
                {
                    sw.Write(content);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("Error SaveAnnouncement " + this.Name + " " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns an empty string when the file is missing or reading fails. A non-empty page then
        /// never matches, and it is saved instead of closing the form.
        /// </summary>
        public string LoadAnnouncement()
        {
            try
            {              

                string path = Path.Combine(Path.Combine(Path.Combine(Application.StartupPath, "FormSetting"), "Announcement"), "announcement.txt");
                if (File.Exists(path) == true)
                {
                    string content = string.Empty;

                    using (StreamReader sw = new StreamReader(path))
                    {
                        content = sw.ReadToEnd();
                    }

                    return content;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("Error LoadFormSetting " + this.Name + " " + ex.ToString());
                return string.Empty;
            }
        }
        #endregion

        private void BRIVATIX7303_5_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Derives the branch from the chosen account, fetches two host bases from ByServer,
        /// obtains B2CUK through EDSQuery and passes it as the UK query parameter. For indices
        /// outside 10 to 13 all of this runs, but nothing is opened.
        /// </summary>
        private void butQuery_Click(object sender, EventArgs e)
        {
            string Actno = ucGroupAccount.combo_Actno.SelectedValue.ToString();
            string B = BRIVATIXOrderLib.AcnoGetBranchFull(Actno);
            string B2CUK = string.Empty;

            string UKIPEach = ByServer.GetEachTime("lib", "UKIP");
            string BABFEach = ByServer.GetEachTime("lib", "888出金轉匯主機");

            EDSQuery.mm取B2CUK(Actno, B, out B2CUK);
            switch (SeletedPageIndex)
            {
                case 10:
                    OpenWeb(wbFuture1, UKIPEach + string.Format("/refcoTW/MixQryByAccount.aspx?UK={0}",B2CUK)); //我的財務/權益綜合查詢
                    Logger.TraceLog("[7303_5]OpenWeb MixQryByAccount");
                    break;

                case 11:
                    OpenWeb(wbFuture1, UKIPEach + string.Format("/refcoTW/foi068.htm?UK={0}", B2CUK)); //我的財務/國內部位查詢
                    Logger.TraceLog("[7303_5]OpenWeb foi068");
                    break;

                case 13:
                    OpenWeb(wbFuture1, BABFEach + string.Format("/INTABF/wsTwINTABF.htm?UK={0}",B2CUK)); //我的財務/國內線上出金及轉匯
                    Logger.TraceLog("[7303_5]OpenWeb wsTwINTABF");
                    break;

                case 12:
                    OpenWeb(wbFuture1, BABFEach + string.Format("/INTABF/wsINTABF.htm?UK={0}",B2CUK)); //我的財務/國外線上出金及轉匯
                    Logger.TraceLog("[7303_5]OpenWeb wsINTABF");
                    break;
            }
        }

    }
}
