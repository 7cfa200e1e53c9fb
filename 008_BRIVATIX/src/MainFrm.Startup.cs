/*
 * Starts the application, then uses the main form's Activated event to run a pre-login update and
 * setup phase and a one-time post-login setup. Main sets the process priority, reads login
 * credentials or an updater flag from the arguments, deals with other running copies, picks layout
 * offsets by OS major version and runs a MainFrm kept in Global.frmMain. Before a trader id
 * exists, MainFrm_Activated refreshes the external updater from the server, may hand control back
 * to it, and calls clsInitial.BeforeLogin. Once a trader id is set, the non-null theInitail field
 * triggers menu, limit, timer and log-cleanup setup, and clearing that field stops it from running
 * again.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using BRIVATIX.Initial;
using System.Data;
using TGZIP;
using System.Timers;
using System.Net;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using BRIVATIX.Entity;

namespace BRIVATIX
{
	public partial class MainFrm : Form
	{
		/// <summary>
		/// Entry point. It must finish its argument parsing and duplicate-process handling before
		/// Application.Run, because from_brivatix_update and the TBrivatixForm offsets are read
		/// later by the form.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
            // Starts a named timing watch labelled "Main" in the global timing helper.
            Global.xx偵測耗時資訊.Watch啟動計時("Main");
            System.Diagnostics.Process.GetCurrentProcess().PriorityClass = System.Diagnostics.ProcessPriorityClass.High;
            // Logs the updater URI stored under the current user's BRIVATIX registry key, or an
            // empty string when the value is absent.
            Logger.TraceLog("BRIVATIX_Update.exe 連線 Url：" + new BRIVATIX.RegistryHelper().GetCurrentUserValue(@"Software\BRIVATIX", "RemoteUri", ""));
            // With two or more arguments, the first two become uid and pwd and the launch counts
            // as coming from the updater. A single argument counts only if it is exactly
            // "BRIVATIX_Update" after trimming. Any other single argument is ignored, and the flag
            // then stays at whatever value the field already holds.
            if (args.Length > 0)
			{
                if (args.Length >= 2)
                {
                    uid = args[0];
                    pwd = args[1];
                    from_brivatix_update = true;
                }
                else if (args.Length == 1 && args[0].Trim() == "BRIVATIX_Update")
                {
                    from_brivatix_update = true;
                }
            }
			
			// The returned array includes this process as well, so a length above 1 means at least
			// one other copy is running.
			System.Diagnostics.Process[] vProcess =	System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName);
			if (vProcess.Length>1)
			{
				for (int i=vProcess.Length-1;i>=0;i--)
				{
					// Every other copy is handled in turn. A copy with no main window is killed
					// without a prompt.
					if (vProcess[i].Id != System.Diagnostics.Process.GetCurrentProcess().Id)
					{
						if(vProcess[i].MainWindowHandle != IntPtr.Zero)
						{
							// Any answer other than Yes restores the existing copy's window with
							// show command 1, brings it to the front and ends this launch without
							// creating a form.
							if (MessageBox.Show("程式已執行，是否要重新啟動", "重複執行", MessageBoxButtons.YesNo,MessageBoxIcon.Question) != DialogResult.Yes)
							{
								ShowWindowAsync(vProcess[i].MainWindowHandle, 1);
								SetForegroundWindow(vProcess[i].MainWindowHandle);
								return;
							}
						}
						// Reached after a Yes answer or for a windowless copy. The short sleep
						// gives the kill time to take effect before the next copy is checked.
						vProcess[i].Kill();
						Thread.Sleep(100);
					}
				}
			}
			
			try{
				// A major version above 5 selects offsets 8 and 12, and any older version selects
				// 14 and 6. These static values are set before MainFrm is constructed.
				if (System.Environment.OSVersion.Version.Major > 5 ) //Windows Vista
				{
					TBrivatixForm.isVista = true;
					TBrivatixForm.baseX = 8;
					TBrivatixForm.baseY = 12;
				}
				else
				{
					TBrivatixForm.isVista = false;
					TBrivatixForm.baseX = 14;
					TBrivatixForm.baseY = 6;
				}
				// The instance is also stored globally, because the Activated handler reaches the
				// status form through Global.frmMain.stxfrm.
				Global.frmMain = new MainFrm();
				Application.Run(Global.frmMain);
			}
			catch (Exception e)
			{
                // An exception that escapes Application.Run is written to the open log with its
                // stack trace. If no log is open, it is shown in a message box and the application
                // exits.
                if (Global.swLog != null)
                {
                    Global.swLog.WriteLine("Main ERROR:" + e.Message);
                    Global.swLog.WriteLine(e.StackTrace);
                    Global.swLog.WriteLine("");
                    Global.swLog.Flush();
                }
                else
                {
                    MessageBox.Show(e.Message, "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Application.Exit();
                }
			}
		}

		/// <summary>
		/// Runs on every activation of the main form. The two branches are chosen by whether
		/// Global.Trader.Id is set and whether theInitail is null, and both fall through to the
		/// TopMost refresh at the end.
		/// </summary>
		private void MainFrm_Activated(object sender, System.EventArgs e)
		{
			// Holds while the login form is alive and no trader is logged in. The update check
			// below therefore repeats on each activation until login succeeds.
			if (Global.Trader.Id == null && !loginFrm.IsDisposed)
			{
				loginFrm.Refresh();
				loginFrm.Focus();

                string serverip = string.Empty;
                string serveriplist = string.Empty;
                string remoteFileIP = string.Empty;
                // The updater release date comes from the server "lib" table. Because it is
                // converted outside any try block, a value that cannot be parsed throws out of the
                // handler before any update work.
                var csharpDateTime = Convert.ToDateTime(ByServer.Get("lib", "BRIVATIX_Update_ReleaseDate"));
                //內部線路取得位置
                if (BRIVATIX.Global.AppConfigMode == "1" || BRIVATIX.Global.AppConfigMode == "4")
                {
                    // Modes "1" and "4" use the server's internal address and the RemoteUriInner
                    // registry list. Every other mode uses the external address and
                    // RemoteUriOuter.
                    serverip = ByServer.Get("線路IP", "內部");
                    serveriplist = new BRIVATIX.RegistryHelper().GetCurrentUserValue(@"Software\BRIVATIX", "RemoteUriInner", "https://update.example/BRIVATIX_Update/,http://203.0.113.10/BRIVATIX_Update/");
                    Logger.TraceLogFlush("內部線路IP：" + serverip + "__" + serveriplist);
                }
                else
                {

                    serverip = ByServer.Get("線路IP", "外部");
                    serveriplist = new BRIVATIX.RegistryHelper().GetCurrentUserValue(@"Software\BRIVATIX", "RemoteUriOuter", "https://update.example/BRIVATIX_Update/,http://203.0.113.10/BRIVATIX_Update/");
                    Logger.TraceLogFlush("外部線路IP：" + serverip + "__" + serveriplist);
                }

                // A non-empty server value that differs from the stored list overwrites the
                // registry value for the current mode, so the server value wins. An empty server
                // value leaves the registry unchanged.
                if (serverip != serveriplist && serverip != String.Empty)
                {
                    if (BRIVATIX.Global.AppConfigMode == "1" || BRIVATIX.Global.AppConfigMode == "4")
                    {
                        new BRIVATIX.RegistryHelper().SetCurrentUserValue(@"Software\BRIVATIX", "RemoteUriInner", serverip);
                    }
                    else
                    {
                        new BRIVATIX.RegistryHelper().SetCurrentUserValue(@"Software\BRIVATIX", "RemoteUriOuter", serverip);
                    }
                }

                //假如有兩筆，就取第一個，不然就使用原本的IP
                if (serverip.Contains(","))
                {
                    // Only the first entry is used. For example, a server value of "a/,b/" gives
                    // "a/". The registry list read above is logged but not used to build the
                    // download address.
                    remoteFileIP = serverip.Split(',')[0];
                }
                else
                {
                    remoteFileIP = serverip;
                }

                // Local IPs listed under this server key use the fixed address instead of the
                // server value.
                if (ByServer.IsExist("lib", "使用新WS", Global.LocalIp))
                {
                    remoteFileIP = "http://203.0.113.10/BRIVATIX_Update/";
                }

				BRIVATIX.Logger.TraceLogFlush("BRIVATIX_Update 更新位置："+ remoteFileIP);
              
				BRIVATIX.Logger.TraceLogFlush("BRIVATIX_Update 版本[" + System.IO.File.GetLastWriteTimeUtc("BRIVATIX_Update.exe").ToString("yyyy-MM-dd HH:mm:ss") + "]新版[" + csharpDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "]");
				BRIVATIX.Logger.TraceLogFlush("BRIVATIX_EXE 更新日期[" + System.IO.File.GetLastWriteTimeUtc("BRIVATIX.exe").ToString("yyyy-MM-dd HH:mm:ss") + "]");
                // Downloads when ClientVerInfo.xml is missing or the local updater's UTC write
                // time is earlier than the server release date. The archive name embeds the
                // release date as MMdd, so a release dated the 5th of March fetches
                // "BRIVATIX_Update_0305.exe.gz".
                if (!System.IO.File.Exists("ClientVerInfo.xml") || System.IO.File.GetLastWriteTimeUtc("BRIVATIX_Update.exe") < csharpDateTime) //每次啟畫面啟動時，自動更新YMF_Update
                {
                    try
                    {
                        if (System.IO.File.Exists("BRIVATIX_Update.exe"))
                        {
                            FileInfo thisFileInfo = new FileInfo("BRIVATIX_Update.exe");
                            // The read-only flag is cleared because the decompressed file is
                            // written over this same path.
                            if (thisFileInfo.IsReadOnly == true)
                                thisFileInfo.IsReadOnly = false;
                        }
                        WebClient wc = new WebClient();
                        wc.DownloadFile(remoteFileIP + "BRIVATIX_Update_" + csharpDateTime.ToString("MMdd") + ".exe.gz", "BRIVATIX_Update.exe.gz");
                        new GZipHelper().DecompressFile("BRIVATIX_Update.exe.gz", "BRIVATIX_Update.exe", true);

                        BRIVATIX.Logger.TraceLogFlush("BRIVATIX_Update 成功");
                    }
                    catch (Exception ex)
                    {
                        
						// A failed download or decompression is only logged, and startup continues
						// with whatever updater file is already present.
						BRIVATIX.Logger.TraceLogFlush(remoteFileIP + " BRIVATIX_Update 失敗");
                    }
                }

                #region Auto Update
                if (System.IO.File.Exists("BRIVATIX_Update.exe"))
                {
                    // A direct launch, not started by the updater, is sent back to the updater.
                    // Two registry values guard this against endless bouncing: UpdateCycle counts
                    // redirects and LastUpdateTime marks the start of the window.
                    if (!from_brivatix_update)
                    {
                        string updateCycle = new BRIVATIX.RegistryHelper().GetCurrentUserValue(@"Software\BRIVATIX", "UpdateCycle", "0");
                        // If LastUpdateTime is missing it defaults to now, which places a first
                        // run inside the window, so the counter increments to 1 rather than being
                        // reset.
                        string update_time = new BRIVATIX.RegistryHelper().GetCurrentUserValue(@"Software\BRIVATIX", "LastUpdateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                        int updateTimes; DateTime updateTime;

                        if (int.TryParse(updateCycle, out updateTimes) && DateTime.TryParse(update_time, out updateTime))
                        {
                            DateTime now = DateTime.Now;

                            // If the window is older than 120 seconds, both values are reset and a
                            // redirect follows. Otherwise the counter increments without moving
                            // the window start. Example: three direct launches within two minutes
                            // of a reset give counts 1, 2 and 3, and only the third stops
                            // redirecting.
                            if (now - updateTime > new TimeSpan(0, 0, 120))
                            {
                                updateTimes = 0;
                                new BRIVATIX.RegistryHelper().SetCurrentUserValue(@"Software\BRIVATIX", "UpdateCycle", "0");
                                new BRIVATIX.RegistryHelper().SetCurrentUserValue(@"Software\BRIVATIX", "LastUpdateTime", now.ToString("yyyy-MM-dd HH:mm:ss"));
                            }
                            else
                            {
                                updateTimes++;
                                new BRIVATIX.RegistryHelper().SetCurrentUserValue(@"Software\BRIVATIX", "UpdateCycle", updateTimes.ToString());
                            }
                            // At three or more redirects, the user is told to retry the update
                            // from the login screen, and startup continues to login instead of
                            // redirecting.
                            if (updateTimes >= 3)
                            {
                                BRIVATIX.Logger.TraceLogFlush("偵測到直接開啟YMF~超過自動導回次數[" + updateTimes + "][" + updateTime.ToString("yyyy-MM-dd HH:mm:ss") + "]");
                                MessageBox.Show("YMF更新失敗，請於登入畫面左下角，按下「重新更新」", "YMF更新失敗", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                BRIVATIX.Logger.TraceLogFlush("偵測到直接開啟YMF~自動導回YMF_Update[" + updateTimes + "][" + updateTime.ToString("yyyy-MM-dd HH:mm:ss") + "]");
                                // Starts the updater and exits. The return skips the remaining
                                // setup, including BeforeLogin.
                                System.Diagnostics.Process.Start("BRIVATIX_Update.exe");
                                System.Windows.Forms.Application.Exit();
                                return;
                            }
                        }
                        else
                        {
                            // Registry values that cannot be parsed are reset to a fresh window,
                            // and the launch continues to login without redirecting.
                            new BRIVATIX.RegistryHelper().SetCurrentUserValue(@"Software\BRIVATIX", "UpdateCycle", "0");
                            new BRIVATIX.RegistryHelper().SetCurrentUserValue(@"Software\BRIVATIX", "LastUpdateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                            BRIVATIX.Logger.TraceLogFlush("偵測到直接開啟YMF~");
                        }
                    }
                    else
                    {
                        // A launch coming from the updater clears the counter, so the next direct
                        // launch starts counting from zero.
                        new BRIVATIX.RegistryHelper().SetCurrentUserValue(@"Software\BRIVATIX", "UpdateCycle", "0");
                        new BRIVATIX.RegistryHelper().SetCurrentUserValue(@"Software\BRIVATIX", "LastUpdateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                }
                
                // Ordering by fresh random GUIDs shuffles both URL arrays. This runs on every
                // pre-login activation, so the order changes each time.
                WSRouting.UrlOuter_WebService = WSRouting.UrlOuter_WebService.OrderBy(x => Guid.NewGuid()).ToArray();
                WSRouting.UrlOuter_Update = WSRouting.UrlOuter_Update.OrderBy(x => Guid.NewGuid()).ToArray();

                #endregion

                // clsInitial is created only once. Its non-null value also marks post-login setup
                // as still pending for the branch below.
                if (theInitail == null)
				{
					theInitail = new clsInitial();
					try
					{
						Global.frmMain.stxfrm.SetStatus("初始化設定", this.Bounds);
						// An exception from BeforeLogin is only logged. The login form's accept
						// button, which must be a Button for the cast to succeed, is still enabled
						// after a 50 ms pause.
						theInitail.BeforeLogin(ref loginFrm);
					}
					catch(Exception ex)
					{
						Global.swLog.WriteLine(ex.ToString());
					}
					Thread.Sleep(50);
					((System.Windows.Forms.Button)loginFrm.AcceptButton).Enabled = true;
				}
			}
			if (Global.Trader.Id != null && theInitail != null)
			{
                Global.frmMain.stxfrm.SetStatus("畫面設定中");

                // Each of these menu items is visible only if the server "FG" table has an entry
                // for this trader key with the item's code.
                menuItem72051.Visible = ByServer.IsExist("FG", Global.Trader.Key, "72051");
                menuItem72052.Visible = ByServer.IsExist("FG", Global.Trader.Key, "72052");
                menuItem7207.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7207");
                menuItem7213.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7213");
                menuItem7221.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7221");
                menuItem7222.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7222");
                menuItem7223.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7223");
                menuItem7224.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7224");
                menuItem7225.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7225");
                menuItem7229.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7229");

                // The guard keeps a second activation from adding the same key again. The entry is
                // scheduled for immediate checking.
                if (menuItem7229.Visible && !this.CheckNextTime.ContainsKey("造市顯示成委")) 
				{
                    this.CheckNextTime.Add("造市顯示成委", DateTime.Now);
				}

				menuItem7230.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7230");		
				menuItem7704.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7704");
                menuItem7226.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7226");
                menuItem7407.Visible = ByServer.IsExist("FG", Global.Trader.Key, "Chart");
                menuItemLineNotify.Visible = ByServer.IsExist("FG", Global.Trader.Key, "Line");
                menuItem7301_1.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7301_1");
                menuItem7408.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7408");
                menuItem7409.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7409");
                menuItem7240.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7240");
				menuItem7320.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7320");		

                
				// Item 7227 also requires MBusAPI.dll in the working directory. Without the file
				// it stays hidden, whatever the server says.
				if(System.IO.File.Exists("MBusAPI.dll"))
				{
					menuItem7227.Visible = ByServer.IsExist("FG", Global.Trader.Key, "7227");
				}
				else
				{
					menuItem7227.Visible = false;
				}

                // The "Legal" key sees 7228 and 7231 without a server entry.
                if (Global.Trader.Key == "Legal" || ByServer.IsExist("FG", Global.Trader.Key, "7228"))
				{
					menuItem7228.Visible = true;
				}
				else
				{
					menuItem7228.Visible = false;
                }

                if (Global.Trader.Key == "Legal" || ByServer.IsExist("FG", Global.Trader.Key, "7231"))
				{
					menuItem7231.Visible = true;
                    // One CDWizardList is created and reused until it is disposed. Traders without
                    // 7231 have the reference dropped, and 7232 is hidden in both cases.
                    if (Frm7224CD == null || Frm7224CD.IsDisposed)
					{
						Frm7224CD = new CDWizardList();
                    }
                    menuItem7232.Visible = false;
                }
				else
				{
					menuItem7231.Visible = false;
                    menuItem7232.Visible = false;
                    Frm7224CD = null;
				}

                menuItem7210.Visible = false;

                // Keys that are not 10 characters long hide both withdrawal items, with "90748"
                // exempted by the check.
                if (Global.Trader.Key.Length != 10 && Global.Trader.Key != "90748") //如果不是10碼都當成國內的存提款
                {
                    menuItem7310.Visible = false;
                    menuItem7310_1.Visible = false;
                }

                // The server flag decides which withdrawal item can remain. "Y" hides the older
                // 7310, and any other value hides 7310_1.
                if (ByServer.Get("lib", "啟用新出金(7310_1)") != "Y")
                {
                    menuItem7310_1.Visible = false;
                }
                else
                {
                    menuItem7310.Visible = false;
                }


                Global.frmMain.stxfrm.SetStatus("下單限制1");

                //單日累計虧損額度
				if (ByServer.Get("當日虧損限制", Global.Trader.Key) != "") {

                    // A value containing a comma is read as semicolon-separated "account,amount"
                    // pairs, and each amount is negated. For example, "A1,5000;A2,3000;" gives A1
                    // = -5000 and A2 = -3000. Empty items are skipped, malformed items are
                    // silently ignored, and the first entry for an account wins.
                    string strValue = ByServer.Get("當日虧損限制", Global.Trader.Key);
                    if (strValue.Contains(","))
                    {
                        string[] customerLoss = strValue.Split(';');
                        foreach (string item in customerLoss)
                        {
                            if (item == "") continue;

                            try
                            {
                                string cust = item.Split(',')[0];
                                double loss = lib.ConvertSafe<double>("-" + item.Split(',')[1]);

                                if (!Global.個別ACCOUNT當日虧損限制.ContainsKey(cust))
                                    Global.個別ACCOUNT當日虧損限制.Add(cust, new 當日虧損限制Info(loss));
                            }
                            catch (Exception ex)
                            {
                            }
                        }

                        // The per-account flag is set only if at least one pair parsed
                        // successfully.
                        if (Global.個別ACCOUNT當日虧損限制.Count > 0) 
						{
                            Global.是否有個別ACCOUNT當日虧損限制 = true;
                        }
                    }
                    else
                    {
                        // A value without a comma is a single limit, negated by prefixing "-". For
                        // example, "20000" becomes -20000.
                        Global.當日虧損限制 = lib.ConvertSafe<double>("-" + strValue);
                    }
				}

                Global.frmMain.stxfrm.SetStatus("下單限制2");

                //單日累計獲利回落額度
                if (ByServer.Get("當日獲利拉回限制", Global.Trader.Key) != "")
                {
                    // Unlike the loss and day-trade limits, this value is stored without negation.
                    Global.當日獲利拉回限制 = lib.ConvertSafe<double>(ByServer.Get("當日獲利拉回限制", Global.Trader.Key));
                }

                Global.frmMain.stxfrm.SetStatus("下單限制3");

                //單日累計當沖額度
                if (ByServer.Get("當日可當沖金額", Global.Trader.Key) != "")
                {
                    // Negated the same way as the single loss limit.
                    Global.當日可當沖金額 = lib.ConvertSafe<double>("-" + ByServer.Get("當日可當沖金額", Global.Trader.Key));
                }

                menuItem7208.Visible = Global.isForeignTrader;

                // Item 7303_7 is hidden when OMSKind is "0". Otherwise it shows only for foreign
                // traders with a 10-character key, and the new-withdrawal check below can still
                // hide it.
                if (Global.OMSKind == "0")
                {
                    menuItem7303_7.Visible = false;
                }
                else
                {
                    menuItem7303_7.Visible = Global.isForeignTrader && Global.Trader.Key.Length == 10;
                }

                Global.frmMain.stxfrm.SetStatus("下單限制4");
                //啟用新出金時要隱藏
                if (ByServer.Get("lib", "啟用新出金(7310_1)") == "Y")
                {
                    menuItem7303_7.Visible = false;
                }
				
                // These settings can only switch the static flags on. A false setting leaves
                // whatever value FormSetting already holds.
                if (Global.MainFrmSettig.GetSettingItem<bool>("72052固定在右側",false))
                {
                    BRIVATIX.FormSetting.is固定在右側 = true;
                }
                if (Global.MainFrmSettig.GetSettingItem<bool>("72052固定右側且執行後自動關閉", false))
                {
                    BRIVATIX.FormSetting.is固定右側且執行後自動關閉 = true;
                }
                
                this.LoadFormShow(0);
				//外匯登入時，若只有一個外匯交易人，則出、入金功能表disable
				if ((Global.DsAccount.Tables[0].Rows.Count <= 1))
				{
                    menuItem7101.Enabled = false;
				}
				
				//非期貨商人員，「期貨大股東設定」功能表disable
				if( Global.Trader.Type != "1" && Global.Trader.Type != "2" && Global.Trader.Type != "5" && Global.Trader.Type != "6" && Global.Trader.Type != "V" && Global.Trader.Type != "M")
				{
					menuItem7200.Enabled = false;
				}
				
				// Clearing the field ends the post-login branch, so later activations only run the
				// TopMost refresh.
				theInitail = null;
				
				//刪除7天以上的log檔
				foreach(string filename in Directory.GetFiles(".", "*.log"))
				{
					// Deletes .log files in the working directory last written before midnight
					// seven days ago. For example, on the 10th, files last written before the
					// start of the 3rd are removed.
					System.DateTime writeTime=File.GetLastWriteTime(filename);
					if(DateTime.Compare(writeTime, DateTime.Today.AddDays(-7))<0)
					{
						File.Delete(filename);					
					}
				}
														 
				
				if (System.IO.Directory.Exists("Log")) 
				{
					// Applies the same seven-day cutoff to every file in the Log folder, whatever
					// its extension.
					foreach(string filename in Directory.GetFiles(Path.Combine(".", "Log")))
					{
						System.DateTime writeTime=File.GetLastWriteTime(filename);
						if(DateTime.Compare(writeTime, DateTime.Today.AddDays(-7))<0)
						{
							File.Delete(filename);					
						}
					}

				}

                //刪除今日以前的Logs資料夾
                if (System.IO.Directory.Exists("Logs"))
                {
                    foreach (string foldername in Directory.GetDirectories(Path.Combine(".", "Logs")))
                    {
                        // Subfolders whose paths sort before today's ".\Logs\yyyyMMdd" path are
                        // deleted recursively. Folders named for earlier dates sort lower, and
                        // today's folder is kept.
                        if (foldername.CompareTo(Path.Combine(".", "Logs", DateTime.Today.ToString("yyyyMMdd"))) < 0)
                        {
                            Directory.Delete(foldername, true);
                        }
                    }

                }

                // Single-shot timer of 3 seconds with its handler attached. It is only configured
                // here and not started.
                Global.timerUpdateDB = new System.Timers.Timer();
                Global.timerUpdateDB.AutoReset = false;
                Global.timerUpdateDB.Interval = 3000; //改為三秒
                Global.timerUpdateDB.Elapsed += new ElapsedEventHandler(timerUpdateDB_Tick);

                // The Resize handler is attached only after login, so resizes before that point do
                // not reach it.
                this.Resize += new System.EventHandler(MainFrm_Resize);

                //不放在Main的原因是執行多次Form.ShowDialog()時會就變回正常
                System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Highest;

                ///複製 改委選單物件
                CopyMenuItemSet(menuItem7303);
                CopyMenuItemSet(menuItem7302);
                CopyMenuItemSet(menuItem7301);
                CopyMenuItemSet(menuItem72052);
                CopyMenuItemSet(menuItem7205);

                // The main menu window's visibility follows the saved setting, and it is shown by
                // default.
                this.Visible = Global.MainFrmSettig.GetSettingItem<bool>("顯示主選單", true);

                // Shows the new-features window whenever the stored marker is missing or differs
                // from "0002", then saves "0002". It therefore appears once, until the marker
                // constant changes.
                if (Global.MainFrmSettig.CheckSettingItemExist("啟動顯示新功能").Equals(false) || Global.MainFrmSettig.GetSettingItem<string>("啟動顯示新功能") != "0002")
                {
                    menuItem7807_Click(null, null);
                    Global.MainFrmSettig.SetSettingItem("string", "啟動顯示新功能", "0002", "false");
                }

                if(Global.MainFrmSettig.GetSettingItem<bool>("啟動顯示公告", true))
                {
                    // The announcement window opens at every login unless the setting is turned
                    // off.
                    menuItem7806_Click(null, null);
                }

                Global.PersonalSetting.MiniTradeFontBidAskBold = Global.MainFrmSettig.GetSettingItem<bool>("MiniTrade委買賣加粗", false) ? FontStyle.Bold : FontStyle.Regular;

                //相對CCM(7240) 只有正式環境有啟用
                if (Global.CCMIsClientChkMargin) 
				{
                    // The margin check is scheduled 600 seconds ahead, only when the CCM flag is
                    // set and the mode is "3", "M" or "V".
                    if(Global.AppConfigMode == "3" || Global.AppConfigMode == "M" || Global.AppConfigMode == "V")
                    {
                        if (!this.CheckNextTime.ContainsKey("CCMGetCurMargin"))
                        {
                            this.CheckNextTime.Add("CCMGetCurMargin", DateTime.Now.AddSeconds(600));
                        }
                    }
				}

                    //早於7：30開盤必須重啟修改為新行情
                    if ((DateTime.Now.Hour < 7 || DateTime.Now.Hour == 7 && DateTime.Now.Minute < 30) && !this.CheckNextTime.ContainsKey("七點半通知重啟")) 
                    {
                        // Schedules the restart notice for 07:30 today. Logging in at 07:30 or
                        // later schedules nothing.
                        this.CheckNextTime.Add("七點半通知重啟", DateTime.Today.AddHours(7).AddMinutes(30));
                    }

                
                //清盤前自動寫入log
                if (!this.CheckNextTime.ContainsKey("清盤前自動寫入log"))
                {
                    // Scheduled ten minutes before the back-office clearing start time held in
                    // Global.
                    this.CheckNextTime.Add("清盤前自動寫入log", Global.tt後台清盤開始時間.AddMinutes(-10));
                }

                if (Global.IsPushLoadComplete)
                {
                    // The status form stays up until push loading has completed.
                    Global.frmMain.stxfrm.Hide();
                }

            }

            // Runs on every activation, before and after login. Setting TopMost to its opposite
            // and back leaves the value unchanged but makes each form apply it again, on its own
            // thread through Invoke. One exception ends the loop for all remaining forms without
            // notice.
            if (Global.FormThreadList.Count > 0)
            {
                try
                {
                    foreach (var formOwned in Global.FormThreadList)
                    {
                        //Win10 中直接使用formOwned.TopMost變數控制無法成功，改為使用Invoke並透過主執行序重送。
                        formOwned.Invoke((MethodInvoker)delegate ()
                        { 
                            formOwned.TopMost = !formOwned.TopMost;
                            formOwned.TopMost = !formOwned.TopMost;
                        });
                    }
                }
                catch
                {
                }
            }
        }

    }

}
