/*
 * Runs a one-shot updater: the form's timer fires once, closes the running main program, checks
 * that a COM component is registered, then reads settings from the registry and picks an update
 * server. Work then passes through a small state machine (check, download, update, finish) whose
 * steps share fields such as FCurrStatus, FObjList, FTemp and the two version XML documents. The
 * server's version XML is compared with the locally saved copy to build a list of DownloadObj
 * items. These are downloaded and unzipped into a temp folder, backed up as "_old" files and
 * copied into place; database items then run their SQL. A failed step restores the backups, while
 * success saves the registry values and the server XML as the new local version info; Prepare must
 * run before MainLoop and End after it, and the main program is started last.
 */
using System;
using System.Net;
using System.Data;
using System.Drawing;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Linq;
using System.Threading;
using TGZIP;
using System.Collections;
using Mono.Data.Sqlite;

namespace BRIVATIX_Update
{
	public class MainForm : Form
	{
		/// <summary>
		/// Enabled with a one-second interval; its first tick runs the whole update and disables
		/// the timer, so the work happens once after the form is shown.
		/// </summary>
		private System.Windows.Forms.Timer FTaskTimer;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Current step of the state machine in MainLoop; Prepare sets it to yusCheck and each step
		/// sets the next one.
		/// </summary>
		private BrivatixUpdateStatus FCurrStatus;
		/// <summary>
		/// Major OS version set in Prepare; compared with LimitOSVersion to pin the main
		/// executable, show a notice and choose launch arguments.
		/// </summary>
		private int OSVersion;
		private const int LimitOSVersion = 5;
		private const string ClientVerInfoFileName = "ClientVerInfo.xml";
		private Label lb_status;
		private const string ServerVerInfoFileName = "VerInfo2.xml";

		private XmlDocument ServerVerInfo = new XmlDocument();
		private XmlDocument ClientVerInfo = new XmlDocument();
		/// <summary>
		/// DownloadObj items that NeedToUpdate found out of date; download, install and Restore all
		/// walk this list in the same order.
		/// </summary>
		private ArrayList FObjList = new ArrayList();
		/// <summary>
		/// Last applied release date from the registry; replaced by the server date in NeedToUpdate
		/// and written back by End only on success.
		/// </summary>
		private string FReleaseDate = "";

		/// <summary>
		/// Base server URL chosen in Prepare; also substituted into item URLs that carry the legacy
		/// host prefix.
		/// </summary>
		private string RemoteUri = "";
		/// <summary>
		/// RemoteUri plus a mode folder; the server version XML is read from here.
		/// </summary>
		private string RemoteUri_Mode = "";

		private string FTemp = "";
		private string FMain = "";

		/// <summary>
		/// Set together with pwd from the first two command-line arguments when at least two are
		/// given, and passed to the main program when both are non-empty.
		/// </summary>
		private static string uid = "";
		private static string pwd = "";

		/// <summary>
		/// Cleared by MainLoop when any step throws; End saves registry values and version info
		/// only while this stays true.
		/// </summary>
		private Boolean allSuccess = true;
		/// <summary>
		/// Cleared when component registration cannot be confirmed; NeedToUpdate then skips the
		/// main executable so it is not replaced.
		/// </summary>
		private Boolean regNewOrder = true;
		#region '宣告

		public MainForm()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.FTaskTimer = new System.Windows.Forms.Timer(this.components);
			this.lb_status = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// FTaskTimer
			// 
			this.FTaskTimer.Enabled = true;
			this.FTaskTimer.Interval = 1000;
			this.FTaskTimer.Tick += new System.EventHandler(this.FTaskTimer_Tick);
			// 
			// lb_status
			// 
			this.lb_status.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lb_status.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lb_status.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.lb_status.Location = new System.Drawing.Point(1, 1);
			this.lb_status.Name = "lb_status";
			this.lb_status.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.lb_status.Size = new System.Drawing.Size(264, 31);
			this.lb_status.TabIndex = 1;
			this.lb_status.Text = "檢查更新...";
			this.lb_status.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(266, 33);
			this.Controls.Add(this.lb_status);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "MainForm";
			this.Padding = new System.Windows.Forms.Padding(1);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "|||||BRIVATIX_Update|||||";
			this.ResumeLayout(false);

		}


		[STAThread]
		static void Main(string[] args)
		{
			// Applies to the WebClient and XmlReader downloads made later in the run.
			System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
			if (args.Length > 1)
			{
				uid = args[0];
				pwd = args[1];
			}
			Application.Run(new MainForm());
		}

		private void KillProcess(string processName)
		{
			// Each failure to kill one process is swallowed, so processes that already exited or
			// cannot be killed do not stop the update.
			Process[] runProcess;
			runProcess = Process.GetProcessesByName(processName);
			for (int i = 0; i < runProcess.Length; i++)
			{
				try
				{
					runProcess[i].Kill();
				}
				catch
				{ }
			}
		}
		#endregion

		private void FTaskTimer_Tick(object sender, EventArgs e)
		{
			// The programs are closed first so their files can be overwritten.
			KillProcess("BRIVATIX");
			KillProcess("imeralite");
			// 取消開始時的Timer設定
			FTaskTimer.Enabled = false;

			try
			{
				// If the ProgID key is absent, the DLL in the current directory is registered
				// silently with regsvr32 and the key is checked again after one second.
				if (Registry.ClassesRoot.OpenSubKey("DallaTor.ASyncConnection", false) == null)
				{
					Process.Start("regsvr32.exe", " /s \"" + Environment.CurrentDirectory + @"\" + "DallaTor.dll" + "\"");
					Thread.Sleep(1000);
					if (Registry.ClassesRoot.OpenSubKey("DallaTor.ASyncConnection", false) == null)
					{
						MessageBox.Show("權限不足!!無法更新為最新版本程式\n請以管理者身份啟動程式");
						regNewOrder = false;
					}
				}
			}
			catch
			{
				// When the registry check itself throws, registration is tried once more; any
				// failure shows the permission message and clears regNewOrder.
				try
				{
					Process.Start("regsvr32.exe", " /s \"" + Environment.CurrentDirectory + @"\" + "DallaTor.dll" + "\"");
					Thread.Sleep(1000);
					if (Registry.ClassesRoot.OpenSubKey("DallaTor.ASyncConnection", false) == null)
					{
						MessageBox.Show("權限不足!!無法更新為最新版本程式\n請以管理者身份啟動程式");
						regNewOrder = false;
					}
				}
				catch
				{
					MessageBox.Show("權限不足!!無法更新為最新版本程式\n請以管理者身份啟動程式");
					regNewOrder = false;
				}
			}


			lb_status.Text = "更新啟動中...";
			// DoEvents repaints the label because all the work runs on the UI thread.
			Application.DoEvents();

			// 清除暫存檔案
			Prepare();

			lb_status.Text = "正在檢查更新...";
			Application.DoEvents();
			// 主要更新程序
			MainLoop();

			lb_status.Text = "更新完成...";
			Application.DoEvents();

			// 進入點，判斷是否更新成功
			End();

			if (OSVersion <= LimitOSVersion)
			{
				MessageBox.Show("微軟已停止支援此版本作業系統，您將無法使用YMF後續所提供的新版報價\n\n為確保您的交易品質，建議您將作業系統更新至Windows 7以上之版本","通知");
			}

			lb_status.Text = "YMF啟動中...";
			Application.DoEvents();
			Thread.Sleep(200);

			//現在可以透過更新程式直接帶入目前的帳號及密碼
			if (uid != "" && pwd != "")
			{
				Process p = new Process
				{
					StartInfo =
					{
						FileName = FMain,
						Arguments = uid + " " + pwd
					}
				};
				p.Start();
			}
			else
			{
				Process p = new Process();
				p.StartInfo.FileName = FMain;
				// Without credentials, the updater name is passed as an argument only when the OS
				// version is above the limit.
				if (OSVersion > LimitOSVersion)
				{
					p.StartInfo.Arguments = "BRIVATIX_Update";
				}
				p.Start();
			}
			Application.Exit();
		}

		/// <summary>
		/// 更新作業之準備
		/// </summary>
		private void Prepare()
		{

			//取得作業系統版本


			OperatingSystem os = Environment.OSVersion;
			Version vs = os.Version;
			OSVersion = vs.Major;


			// 讀取登錄檔內容
			// 讀取前次更新日期
			FReleaseDate = GetRegistryValue("ReleaseDate", "00000000");

			// 讀取temp目錄(BRIVATIX)
			FTemp = GetRegistryValue("Temp", "BrivatixUpdateTemp");
			// A relative folder name resolves against the current directory.
			if (!Directory.Exists(FTemp))
			{
				Directory.CreateDirectory(FTemp);
			}

			// 讀取主程式名稱(BRIVATIX.exe)
			FMain = GetRegistryValue("Main", "BRIVATIX.exe");

			// 讀取連線目標
			try
			{
				string defaultEXE = String.Empty;

				System.Configuration.ExeConfigurationFileMap configFileMap = new System.Configuration.ExeConfigurationFileMap();
				configFileMap.ExeConfigFilename = "BRIVATIX.exe.config";
				// A missing RemoteUri or Mode setting throws, and the catch below builds the URL
				// from the registry with a fixed mode folder instead.
				System.Configuration.Configuration configuration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFileMap, System.Configuration.ConfigurationUserLevel.None);
				string defaultuser = configuration.AppSettings.Settings["RemoteUri"].Value;
				string Mode = configuration.AppSettings.Settings["Mode"].Value;
				if (Mode == "1")
				{
					defaultEXE = GetRegistryValue("RemoteUriInner", "https://updates.example/BRIVATIX_Update/,http://203.0.113.10/BRIVATIX_Update/");
				}
				else
				{
					defaultEXE = GetRegistryValue("RemoteUriOuter", "https://updates.example/BRIVATIX_Update/,http://203.0.113.10/BRIVATIX_Update/");
				}

				// A single entry is used as is; several are probed by CheckWS, which needs FTemp
				// already set.
				string[] RemoteList = defaultEXE.Split(',');
				if (RemoteList.Length == 0)
				{
					if (Mode == "1")
					{
						RemoteUri = "https://updates.example/BRIVATIX_Update/";
					}
					else
					{
						RemoteUri = "https://updates.example/BRIVATIX_Update/";
					}
				}
				else if (RemoteList.Length == 1)
				{
					RemoteUri = RemoteList[0];
				}
				else
				{
					RemoteUri = this.CheckWS(RemoteList);
				}

				// If the config text contains "utf-8" in any case, the folder gets a "2" prefix:
				// base URL B and setting EM give B + "2EM/".
				if (System.IO.File.ReadAllText("BRIVATIX.exe.config", System.Text.Encoding.GetEncoding(950)).ToLower().IndexOf("utf-8") > -1)
				{
					defaultuser = "2" + defaultuser;
				}
				RemoteUri_Mode = RemoteUri + defaultuser + "/";
			}
			catch
			{
				RemoteUri_Mode = GetRegistryValue("RemoteUri", "https://updates.example/BRIVATIX_Update") + "2EM/";
			}


			// 根據前次更新日期判斷是否重下載所有檔案
			if (FReleaseDate == "20080101")
			{
				try
				{
					if (File.Exists(ClientVerInfoFileName))
					{
						File.Delete(ClientVerInfoFileName);
					}
				}
				catch
				{
					MessageBox.Show("權限不足!!無法更新為最新版本程式\n請以管理者身份啟動程式");
				}

			} // 讀取本地更新資訊檔
			else if (File.Exists(ClientVerInfoFileName))
			{
				ClientVerInfo.Load(ClientVerInfoFileName);
			}

			FCurrStatus = BrivatixUpdateStatus.yusCheck;
		}

		public string CheckWS(string[] wsUrl)
		{
			// Shuffles the servers, then returns the first whose ClientVerInfo.xml.gz downloads
			// into FTemp; if none respond, the first of the shuffled list is returned anyway.
			wsUrl = wsUrl.OrderBy(x => Guid.NewGuid()).ToArray();

			int wsIndex = 0;
			while (wsIndex < wsUrl.Length)
			{
				try
				{
					new WebClient().DownloadFile(wsUrl[wsIndex] + "ClientVerInfo.xml.gz", System.IO.Path.Combine(FTemp, "FileCheck"));
					return wsUrl[wsIndex];
				}
				catch (Exception)
				{
					wsIndex++;
				}
			}
			return wsUrl[0];
		}

		/// <summary>
		/// 更新程序之主迴圈
		/// </summary>
		private void MainLoop()
		{
			// A step that finds nothing to do sets yusFinish directly; any exception marks
			// failure, restores backups and ends the loop.
			while (FCurrStatus != BrivatixUpdateStatus.yusFinish)
			{
				try
				{
					switch (FCurrStatus)
					{
						case BrivatixUpdateStatus.yusCheck:
							this.StepCheck();
							break;
						case BrivatixUpdateStatus.yusDownload:
							this.StepDownload();
							break;
						case BrivatixUpdateStatus.yusUpdate:
							this.StepUpdate();
							break;
					}
				}
				catch
				{
					allSuccess = false;
					this.Restore();
					FCurrStatus = BrivatixUpdateStatus.yusFinish;
				}
			}
		}

		/// <summary>
		/// 更新程序結束時之處理
		/// </summary>
		private void End()
		{
			this.RemoveTempFiles();

			if (allSuccess)
			{
				// Saved only on success, so a failed run compares against the old date again next
				// time.
				this.SetRegistryValue("ReleaseDate", FReleaseDate);
				this.SetRegistryValue("RemoteUri", RemoteUri_Mode);
				this.SetRegistryValue("Temp", FTemp);
				this.SetRegistryValue("Main", FMain);

				if (ServerVerInfo.DocumentElement != null)
				{
					// Saves the server XML, including any edits IsNeedUpdate made for the pinned
					// executable, as the next run's local info.
					ServerVerInfo.Save(ClientVerInfoFileName);
				}
			}
		}

		/// <summary>
		/// 更新程式暫存檔案刪除
		/// </summary>
		private void RemoveTempFiles()
		{
			lb_status.Text = "正在移除暫存檔...";
			Application.DoEvents();
			Thread.Sleep(200);

			try
			{
				// 刪除暫存檔
				Directory.Delete(FTemp, true);
			}
			catch (Exception)
			{
				//Ignore
			}
			FCurrStatus = BrivatixUpdateStatus.yusFinish;
		}

		/// <summary>
		/// 取得機碼檔內值
		/// </summary>
		/// <param name="RegName">機碼檔名稱</param>
		/// <param name="DefaultValue">預設值</param>
		/// <returns></returns>
		private string GetRegistryValue(string RegName, string DefaultValue)
		{
			string strSubPath = @"Software\BRIVATIX";
			// Opens the key writable and creates it when missing; the default is returned when the
			// value name is absent.
			RegistryKey RegKey = Registry.CurrentUser.OpenSubKey(strSubPath, true);
			if (RegKey == null)
			{
				RegKey = Registry.CurrentUser.CreateSubKey(strSubPath);
			}
			return RegKey.GetValue(RegName, DefaultValue).ToString();
		}

		/// <summary>
		/// 放置機碼檔內值
		/// </summary>
		/// <param name="RegName">機碼檔名稱</param>
		/// <param name="Value">機碼值</param>
		private void SetRegistryValue(string RegName, string Value)
		{
			string strSubPath = @"Software\BRIVATIX";
			RegistryKey RegKey = Registry.CurrentUser.OpenSubKey(strSubPath, true);
			if (RegKey == null)
			{
				RegKey = Registry.CurrentUser.CreateSubKey(strSubPath);
			}
			RegKey.SetValue(RegName, Value);
		}

		/// <summary>
		/// 更新不成功時恢復檔案
		/// </summary>
		private void Restore()
		{
			// Copies each "_old" backup back over its target; items that had no previous file keep
			// the newly copied version.
			int nCount = FObjList.Count;
			DownloadObj dlObj = null;
			for (int i = 0; i < nCount; i++)
			{
				dlObj = (DownloadObj)FObjList[i];

				string fileName = dlObj.Path + "_old";
				if (File.Exists(fileName))
				{
					try
					{
						File.Copy(fileName, dlObj.Path, true);
					}
					catch (Exception)
					{ }
				}
			}
		}

		#region 更新主函數

		/// <summary>
		/// 判斷是否需更新
		/// </summary>
		private void StepCheck()
		{
			lb_status.Text = "連線到更新伺服器...";
			Application.DoEvents();
			Thread.Sleep(200);
			// 讀取遠端更新資訊檔
			this.GetVersionInfoXml();

			// 判斷是否需更新
			if (this.NeedToUpdate())
				FCurrStatus = BrivatixUpdateStatus.yusDownload;
			else
				FCurrStatus = BrivatixUpdateStatus.yusFinish;

		}

		/// <summary>
		/// 從遠端取得更新檔
		/// </summary>
		private void GetVersionInfoXml()
		{
			try
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Ignore;
				// DTDs are ignored; an XmlException shows a message and is rethrown so MainLoop
				// treats it as a failure.
				using (XmlReader reader = XmlReader.Create(RemoteUri_Mode + ServerVerInfoFileName, settings))
				{
					ServerVerInfo.Load(reader);
				}
			}
			catch (XmlException e)
			{
				lb_status.Text = "無法取得更新資訊...";
				Application.DoEvents();
				Thread.Sleep(200);
				throw e;
			}
		}

		/// <summary>
		/// 比較伺服器端和本機端之更新檔
		/// </summary>
		/// <returns></returns>
		private bool NeedToUpdate()
		{
			// Reads the release date from the first child node; equal dates or an empty item list
			// mean no update.
			XmlNode root = ServerVerInfo.FirstChild;
			string updateDay = root.Attributes["ReleaseDate"].Value;
			int count = root.ChildNodes.Count;

			// 判斷伺服器端檔案是否是最新版本
			if ((updateDay == null) || (updateDay == FReleaseDate) || (count == 0))
				return false;

			// 比較伺服器和本機端差異
			for (int i = 0; i < count; i++)
			{
				DownloadObj dlObj = new DownloadObj(root.ChildNodes[i]);

				//確認是否為訂單並且是否確實註冊成功
				if (!regNewOrder && dlObj.Name == "BRIVATIX.exe")
				{
					continue;
				}

				if (this.IsNeedUpdate(dlObj))
				{
					FObjList.Add(dlObj);
				}
			}
			// The server date is adopted even when no item differs, so the run still reaches End
			// and records it.
			FReleaseDate = updateDay;

			count = FObjList.Count;

			lb_status.Text = "共有" + count.ToString() + "個物件需要更新...";
			Application.DoEvents();
			Thread.Sleep(200);

			return true;
		}

		/// <summary>
		/// 判斷一特定更新項目是否需更新
		/// </summary>
		/// <param name="item">更新項目</param>
		/// <returns></returns>
		private bool IsNeedUpdate(DownloadObj item)
		{
			// 判斷檔案是否存在，不存在則需要下載
			if (!File.Exists(item.Path))
				return true;

			// 判斷本機更新資訊檔，不存在則需要全部下載
			if (ClientVerInfo.DocumentElement == null)
				return true;

			// Finds the local obj element whose name child matches this item.
			XmlNode xNode = ClientVerInfo.DocumentElement.SelectSingleNode("obj[name='" + item.Name + "']");

			// 判斷某更新項目是否存在，不存在則需下載
			if (xNode == null)
				return true;

			// 判斷該更新項目是否有新版本
			try
			{
				// On an older OS the main executable is pinned: a matching local date skips it;
				// otherwise the URL is rewritten to the pinned archive in the same folder and the
				// server XML dates are changed so End saves them.
				if (item.Name == "BRIVATIX.exe" && OSVersion <= LimitOSVersion)
				{
					if (xNode["lastdate"].InnerText == "20171218")
					{
						return false;
					}
					else
					{
						item.Url = item.Url.Remove(item.Url.LastIndexOf('/') + 1) + "BRIVATIX_1218.exe.gz";
						
						var serverBRIVATIX = ServerVerInfo.DocumentElement.SelectSingleNode("obj[name='" + item.Name + "']");
						this.ServerVerInfo.FirstChild.Attributes["ReleaseDate"].Value = "20171218";
						serverBRIVATIX["lastdate"].InnerText = "20171218";

						return true;
					}
				}

				// Equal dates skip the item; a missing lastdate element throws and the catch
				// counts it as needing an update.
				if (xNode["lastdate"].InnerText == item.LastDate)
					return false;
			}
			catch
			{
				return true;
			}
			return true;
		}





		/// <summary>
		/// 下載伺服器端程式
		/// </summary>
		private void StepDownload()
		{
			lb_status.Text = "下載更新檔";
			Application.DoEvents();
			Thread.Sleep(200);

			this.DownloadUpdateFile();
			FCurrStatus = BrivatixUpdateStatus.yusUpdate;
		}

		/// <summary>
		/// 下載更新檔
		/// </summary>
		private void DownloadUpdateFile()
		{
			DownloadObj dlObj = null;
			WebClient webClient = new WebClient();
			try
			{
				// 更新程式
				for (int i = 0; i < FObjList.Count; i++)
				{
					dlObj = (DownloadObj)FObjList[i];

					// 資料庫檔案已存在時不重新下載
					if (dlObj.Type == "file" || !System.IO.File.Exists(dlObj.Path))
					{
						if (dlObj.Url.IndexOf("http://legacy-updates.example/BRIVATIX_Update/") > -1)
						{
							dlObj.Url = dlObj.Url.Replace("http://legacy-updates.example/BRIVATIX_Update/", RemoteUri);
						}

						webClient.DownloadFile(dlObj.Url, Path.Combine(FTemp, dlObj.Name));
						// The archive is decompressed onto the same temp path, which UpdateFile
						// later copies from.
						new GZipHelper().DecompressFile(Path.Combine(FTemp, dlObj.Name), Path.Combine(FTemp, dlObj.Name), true);
					}
					lb_status.Text = string.Format("下載更新檔 {0}/{1}", i + 1, FObjList.Count);
					Application.DoEvents();
				}
			}
			catch (Exception e)
			{
				lb_status.Text = "下載失敗...";
				Application.DoEvents();
				Thread.Sleep(200);
				throw e;
			}
		}

		/// <summary>
		/// 更新步驟
		/// </summary>
		private void StepUpdate()
		{
			lb_status.Text = "開始更新作業...";
			Application.DoEvents();
			Thread.Sleep(200);

			this.StartUpdate();
			FCurrStatus = BrivatixUpdateStatus.yusFinish;
		}

		/// <summary>
		/// 更新作業
		/// </summary>
		private void StartUpdate()
		{
			int i, nCount;
			nCount = FObjList.Count;
			DownloadObj dlObj = null;

			// Installs in list order; an exception stops the loop and MainLoop restores the
			// backups.
			for (i = 0; i < nCount; i++)
			{
				dlObj = (DownloadObj)FObjList[i];
				this.UpdateObj(dlObj);

				lb_status.Text = string.Format("更新檔案 {0}/{1}", i + 1, nCount);
				Application.DoEvents();
			}
		}
		/// <summary>
		/// 更新物件
		/// 辨識為file或資料庫檔案後進行對應動作
		/// </summary>
		/// <param name="dlObj"></param>
		private void UpdateObj(DownloadObj dlObj)
		{
			// The backup comes first so Restore can roll back; types other than "file" and "db"
			// are only backed up.
			this.BackupObject(dlObj.Path);

			switch (dlObj.Type)
			{
				case "file":
					UpdateFile(dlObj);
					break;

				case "db":
					UpdateDB(dlObj);
					break;
			}
		}

		/// <summary>
		/// 備份物件
		/// </summary>
		/// <param name="ObjPath"></param>
		private void BackupObject(string ObjPath)
		{
			if (File.Exists(ObjPath))
				File.Copy(ObjPath, ObjPath + "_old", true);
		}

		/// <summary>
		/// 更新檔案
		/// </summary>
		/// <param name="dlObj"></param>
		private void UpdateFile(DownloadObj dlObj)
		{
			string srcFileFullPath = Path.Combine(FTemp, dlObj.Name);

			// Nothing is copied when no download exists for this item in the temp folder.
			if (File.Exists(srcFileFullPath))
			{
				// 檢察進行預設目錄更新
				string dstFileDir = Path.GetDirectoryName(dlObj.Path);
				// 若指定目錄不存在，則建立之
				if ((dstFileDir != null) && (dstFileDir.Length > 0) && (!Directory.Exists(dstFileDir)))
					Directory.CreateDirectory(dstFileDir);

				// 更新檔案
				File.Copy(srcFileFullPath, dlObj.Path, true);
			}
		}

		/// <summary>
		/// 更新資料庫檔案(Access)
		/// </summary>
		/// <param name="dlObj"></param>
		/// 
		private void UpdateDB(DownloadObj dlObj)
		{
			// 先更新DB檔案
			this.UpdateFile(dlObj);

			// Runs each non-empty SQL statement in order on the database at Path; a failing
			// statement is ignored and the rest still run.
			int nCount = dlObj.Sql.Count;
			SqliteConnection conn = new SqliteConnection("Data Source=" + dlObj.Path);
			SqliteCommand comm = new SqliteCommand();

			conn.Open();
			comm.Connection = conn;

			for (int i = 0; i < nCount; i++)
			{
				comm.CommandText = dlObj.Sql[i].ToString();

				if (comm.CommandText.Length > 0)
				{
					try
					{
						comm.ExecuteNonQuery();
					}
					catch
					{ }
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// 下載物件
	/// </summary>
	public class DownloadObj
	{
		public string Type = "";
		public string Name = "";
		public string Url = "";
		public string Path = "";
		public string LastDate = "";
		public ArrayList Sql = new ArrayList();
		/// <summary>
		/// Fills fields from child elements by name; unknown elements are ignored, each sql element
		/// is appended in order, other repeats keep the last value, and missing ones stay empty.
		/// </summary>
		public DownloadObj(XmlNode XNode)
		{
			int nCount = XNode.ChildNodes.Count;
			XmlNode xNode = null;
			for (int i = 0; i < nCount; i++)
			{
				xNode = XNode.ChildNodes[i];
				if ((xNode.Name != null) && (xNode.InnerText != null))
				{
					switch (xNode.Name)
					{
						case "type":
							Type = xNode.InnerText;
							break;
						case "name":
							Name = xNode.InnerText;
							break;
						case "url":
							Url = xNode.InnerText;
							break;
						case "path":
							Path = xNode.InnerText;
							break;
						case "lastdate":
							LastDate = xNode.InnerText;
							break;
						case "sql":
							Sql.Add(xNode.InnerText);
							break;
					}
				}
			}
		}
	}

	/// <summary>
	/// 更新狀態
	/// </summary>
	public enum BrivatixUpdateStatus
	{
		/// <summary>
		/// MainLoop moves through these in declaration order; yusFinish ends the loop.
		/// </summary>
		yusCheck,
		yusDownload,
		yusUpdate,
		yusFinish
	}
}
