/*
 * An error-report form that gathers today's diagnostic logs and optionally a screenshot, and
 * uploads them through Global.wsRouting. The constructor primes three performance counters. Load
 * captures the screen into b when isUploadPrintScreen is set. Shown repaints and then runs the
 * same path as the button: it samples the counters and the process list into the trace log, then
 * SendLog uploads the screenshot and each existing log file as gzip content, and the form closes.
 * The public flags must be set before Load, because both Load and SendLog read them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using System.Configuration;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Threading;
using TGZIP;

namespace BRIVATIX
{
	/// <summary>
	/// BRIVATIX7804 的摘要描述。
	/// </summary> 
	public class BRIVATIX7804 : BRIVATIX.TBrivatixForm
	{
		/// <summary>
		/// Read at Load to capture the screen into b and again in SendLog to upload it. Both steps
		/// must see the same value.
		/// </summary>
		public bool isUploadPrintScreen=false;
		public bool isAllLog = false;
		/// <summary>
		/// When set, the upload user id comes from AppSettings (UserId, then TraderId, then
		/// AccountId) instead of Global.Trader.Id.
		/// </summary>
		public bool isB4Login = false;
		#region 宣告 Counter
		//程式效能類別
		private PerformanceCounter pt; 
		//虛擬記憶體
		private PerformanceCounter mcl;
		//虛擬記憶體最大位元數
		private PerformanceCounter mcb;
		#endregion

		#region 宣告圖形檔
		/// <summary>
		/// Filled only by CaptureScreen and read by UploadPrintScreen. If no capture ran, b is
		/// null, Save throws, and the exception is logged.
		/// </summary>
		private Bitmap b;
		#endregion

		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label lalFileName;
		private System.Windows.Forms.Button btnRequite;

		public BRIVATIX7804()
		{
			this.Is顯示右上小框=false;
			//
			// Windows 窗體設計工具支援的必要項
			//
			InitializeComponent();
			CreatePerformanceCounter();
			System.Windows.Forms.Application.DoEvents();
		}

		#region 建立 PerformanceCounter
		private void CreatePerformanceCounter()
		{
			try
			{
				// If any constructor here throws, the later counters stay null and only the
				// message is logged. GetPerformanceCounter then fails on the null counter and logs
				// that failure too.
				pt = new PerformanceCounter("Processor", "% Processor Time", "_Total");
				// 必須呼叫 NextValue 來初始化
				pt.NextValue();

				mcl = new PerformanceCounter("Memory", "Committed Bytes");
				// 必須呼叫 NextValue 來初始化
				mcl.NextValue();

				mcb = new PerformanceCounter("Memory", "Commit Limit");
				// 必須呼叫 NextValue 來初始化
				mcb.NextValue();
			}
			catch(Exception e)
			{
				Global.swLog.WriteLine(e.Message);
			}
		}
		//取得 PerformanceCounter
		private void GetPerformanceCounter()
		{
			try
			{
				// 休息 1.5 秒後進行取樣
				Thread.Sleep(1500);

				Global.swTraceLog.WriteLine("CPU使用率 "+ pt.NextValue()+ "%");
				// Bytes are divided by 1,000,000. For example, 2,500,000,000 committed out of
				// 8,000,000,000 is written as "2500/8000".
				Global.swTraceLog.WriteLine("記憶体使用 " + (mcl.NextValue()/1000000).ToString() + "/" + (mcb.NextValue()/1000000).ToString());

				// 列出這台機器上面所有行程.
				Process[] processes = Process.GetProcesses();
				Global.swTraceLog.WriteLine("Process Count : " + processes.Length);
				// 走訪整個陣列取得行程需要的資訊.
				foreach(Process P in processes)
				{
					Global.swTraceLog.WriteLine("Process: " + P.ProcessName);
				}
			}
			catch(Exception ex)
			{
				Global.swLog.WriteLine(ex.Message);
			}
		}
		#endregion

		#region 按鈕 btnRequite 開始回報
		private void btnRequite_Click(object sender, System.EventArgs e)
		{
			// Each TraceLogFlush marker shows in the trace how far the report got before a failure
			// or hang.
			Logger.TraceLogFlush("PreGetCounter");
			GetPerformanceCounter();

			Logger.TraceLogFlush("PreSendLog");
			SendLog();

			Logger.TraceLogFlush("PreDoEvent");
			this.lalFileName.Text = "回報完成!!";
			// DoEvents lets the "done" label repaint before the 500 ms pause and Close, because
			// the UI thread is blocked otherwise.
			System.Windows.Forms.Application.DoEvents();
			System.Threading.Thread.Sleep(500);

			Logger.TraceLogFlush("PreClose");
			this.Close();

			Logger.TraceLogFlush("Close");
		}
		/// <summary>
		/// 自動執行 log
		/// </summary>
		public void SendLog()
		{
			// Flushed first so the files read below include the latest entries.
			Global.swTraceLog.Flush(); //強迫把記憶體裡面的資料輸出到檔案裡面.
			Global.swLog.Flush();

			if(this.isUploadPrintScreen)
			{
				//送出截圖
				this.progressBar1.Value = 1;
				this.UploadPrintScreen();
				this.progressBar1.Value = 5;
			}


			// StringDictionary.Add throws on a key that already exists (keys are
			// case-insensitive). Globbed files therefore get an index suffix.
			StringDictionary SingleFiles = new StringDictionary();
			SingleFiles.Add("ClntDLiblog",System.IO.Path.Combine(Global.BRIVATIXPath,"ClntDLib_" + DateTime.Today.ToString("yyMMdd") + ".log" ));//SYYMMDD
			SingleFiles.Add("ClntDLiblog2",System.IO.Path.Combine(Global.BRIVATIXPath,"YesClntDll_30_" + DateTime.Today.ToString("yyMMdd") + ".log" ));//1071204版本多增加 來源系易盛
			SingleFiles.Add("orderlog", System.IO.Path.Combine(Global.BRIVATIXPath, DateTime.Today.ToString("yyMMdd") + ".log"));//文華，久元

			// The two ymf files are named by the trading date string, not by DateTime.Today.
			SingleFiles.Add("ymflog", System.IO.Path.Combine(Global.LogDirectory, Global.xx本日交易日期StringF2 + ".log")); //會在YMF7229登入時，自動寫入yyyyMMdd.log
			SingleFiles.Add("ymftracelog",System.IO.Path.Combine(Global.LogDirectory, Global.xx本日交易日期StringF2 + ".trace.log"));

			#region 報量API(speedystockloader.dll)
			// This name uses unpadded date parts, so month 3 gives "_3_" rather than "_03_". It is
			// added only if the file exists.
			string SpeedyLogName = "BRIVATIX.SpeedyII." + System.DateTime.Now.Date.Year.ToString() + "_" + System.DateTime.Now.Date.Month.ToString() + "_" + System.DateTime.Now.Date.Day.ToString() + ".log";
			string SpeedyLogFullPathName = System.IO.Path.Combine(Global.BRIVATIXPath, SpeedyLogName);
			if (System.IO.File.Exists(SpeedyLogFullPathName))
			{
				SingleFiles.Add("speedylog", SpeedyLogFullPathName);
			}
			string SpeedyApiLogName = "SpeedyAPI." + System.DateTime.Today.ToString("yyyyMMdd") + ".log";
			SpeedyLogFullPathName = System.IO.Path.Combine(Global.BRIVATIXPath, SpeedyApiLogName);
			if (System.IO.File.Exists(SpeedyLogFullPathName))
			{
				SingleFiles.Add("speedyApilog", SpeedyLogFullPathName);
			}
			#endregion
			if(this.isAllLog)
			{
				SingleFiles.Add("imeraLite",System.IO.Path.Combine(Global.BRIVATIXPath,@"imeraLite\imeralog"));//imeralog_1_1_5_YYYYMMDD.log
				SingleFiles.Add("SeesionLog",System.IO.Path.Combine(Global.LogDirectory,"SessionLog" + DateTime.Today.ToString("yyyy.MM.dd") + ".log"));
			}

			string[] logs;
			#region BRIVATIX7229(警示報價)
			// The index keeps keys distinct, for example "BRIVATIX72290" and "BRIVATIX72291" for
			// two matches.
			logs = System.IO.Directory.GetFiles(Global.LogDirectory, "BRIVATIX7229_" + DateTime.Today.ToString("yyyyMMdd") + "*.log");
			for(int i = 0;i<logs.Length;i++)
			{
				SingleFiles.Add("BRIVATIX7229"+i,logs[i]);
			}
			#endregion

			#region 報價API
			// The QuoteAPI and MD patterns contain only the two-digit day of month. They match any
			// file in LogDirectory with that day number.
			logs = System.IO.Directory.GetFiles(Global.LogDirectory, string.Format("QuoteAPI.*.{0}.log",DateTime.Today.ToString("dd")));
			for(int i = 0;i<logs.Length;i++)
			{
				SingleFiles.Add("QuoteAPI"+i,logs[i]);
			}
			#endregion
			#region MD
			logs = System.IO.Directory.GetFiles(Global.LogDirectory,	string.Format("MD.*.{0}.solog",DateTime.Today.ToString("dd")));
			for(int i = 0;i<logs.Length;i++)
			{
				SingleFiles.Add("MD"+i,logs[i]);
			}
			#endregion

			string targetKey = "";
			string targetFileName = "";
			string content="";
			string uid = Global.Trader.Id;

		
			#region 修正開啟工具後登入會lock住的動作
			// GetValues returns null for a missing key, so the first key present wins. An empty
			// result falls back to "noname".
			if(isB4Login)
			{
				System.Collections.Specialized.NameValueCollection  list = System.Configuration.ConfigurationManager.AppSettings;
				object objUserID = list.GetValues("UserId");
				if(null != objUserID )
				{
					uid = ((string[])objUserID)[0].ToString();
				}
				else if(null != list.GetValues("TraderId") )
				{
					uid = ((string[])list.GetValues("TraderId") )[0].ToString();
				}
				else if(null != list.GetValues("AccountId") )
				{
					uid = ((string[])list.GetValues("AccountId") )[0].ToString();
				}
				if(uid.Length==0)
				{
					uid = "noname";
				}
			}

			#endregion

			// A 10-character id is shortened to its first four characters, "_", and its last
			// three. For example, "ABCD123XYZ" becomes "ABCD_XYZ".
			if(uid.Length == 10)
			{
				uid = uid.Substring(0,4) + "_" + uid.Substring(7,3);
			}
			var gzipHelper = new GZipHelper();

			var enumerator = SingleFiles.GetEnumerator();
			
			var localIp = Global.LocalIp.Replace(".","");
			while (enumerator.MoveNext())
			{
				DictionaryEntry de = (DictionaryEntry)enumerator.Current;
				targetKey = de.Key.ToString() + "_" + localIp;		//會有重覆的jera.log,qqq.log::Server端會判讀
				targetFileName = de.Value.ToString();
				// Missing files are skipped without advancing the progress bar.
				if(System.IO.File.Exists(targetFileName))
				{
					try
					{
						lalFileName.Text = targetFileName;
						//Read as gzip file
						content = gzipHelper.CompressFileContent(targetFileName);

						Logger.TraceLogFlush("寫入", targetKey, targetFileName);

						Global.wsRouting.UpdateLogFile(uid, targetKey, content);

						Logger.TraceLogFlush("OK");
					}
					catch 
					{
						Logger.TraceLogFlush("log寫入失敗", targetKey, targetFileName);
					}
					// Capped because setting Value above Maximum (10) throws
					// ArgumentOutOfRangeException.
					if(progressBar1.Value != 10)
					{
						progressBar1.Value++;
					}
				}
			}
			progressBar1.Value = 10;
		}
		#endregion

		private void BRIVATIX7804_Shown(object sender, System.EventArgs e)
		{	//先關鎖把視窗畫亮
			// Paints the window before the synchronous report blocks the UI thread.
			this.Refresh();
			//再執行
			this.btnRequite_Click(null, null);
		}
		#region 上傳截圖
		///<summary> 
		///上傳截圖
		/// </summary> 
		private void UploadPrintScreen()
		{
			try
			{
				//將圖形轉成 byte string
				System.IO.MemoryStream ms = new System.IO.MemoryStream();
				b.Save(ms, ImageFormat.Jpeg);
				// The JPEG bytes go out as Base64 under "<dotless IP>_printscreen.jpg" through the
				// non-compressed upload.
				string imageString = Convert.ToBase64String(ms.ToArray());

				string uid = Global.Trader.Id;

				#region 修正開啟工具後登入會lock住的動作
				// Same user-id rules as in SendLog, so both uploads land under the same uid.
				// Change the two places together.
				if(this.isB4Login)
				{
					System.Collections.Specialized.NameValueCollection  list = System.Configuration.ConfigurationManager.AppSettings;
					object objUserID = list.GetValues("UserId");
					if(null != objUserID )
					{
						uid = ((string[])objUserID)[0].ToString();
					}
					else if(null != list.GetValues("TraderId") )
					{
						uid = ((string[])list.GetValues("TraderId") )[0].ToString();
					}
					else if(null != list.GetValues("AccountId") )
					{
						uid = ((string[])list.GetValues("AccountId") )[0].ToString();
					}
					if(uid.Length==0)
					{
						uid = "noname";
					}
				}
				#endregion

				if(uid.Length == 10)
				{
					uid = uid.Substring(0,4) + "_" + uid.Substring(7,3);
				}

				//上傳至伺服器
				string targetFileName = Global.LocalIp.Replace(".","") + "_printscreen.jpg";
				Global.wsRouting.UpdateNonCompressFile(uid, targetFileName, imageString);
			}
			catch(Exception ex)
			{
				Global.swLog.WriteLine(ex.ToString());
			}
		}
		///<summary>
		///截圖
		/// </summary>
		private void CaptureScreen()
		{
			// The loop builds the bounding box of every screen's working area.
			int Left = Screen.AllScreens[0].WorkingArea.Left;
			int Top  = Screen.AllScreens[0].WorkingArea.Top;
			int Right = Screen.AllScreens[0].WorkingArea.Right;
			int Bottom = Screen.AllScreens[0].WorkingArea.Bottom;

			for (int i = 1; i < Screen.AllScreens.Length; ++i)
			{
				if (Screen.AllScreens[i].WorkingArea.Left < Left)
				{
					Left = Screen.AllScreens[i].WorkingArea.Left;
				}
    
				if (Screen.AllScreens[i].WorkingArea.Top < Top)
				{
					Top = Screen.AllScreens[i].WorkingArea.Top;
				}
    
				if (Screen.AllScreens[i].WorkingArea.Right > Right)
				{
					Right = Screen.AllScreens[i].WorkingArea.Right;        
				}
    
				if (Screen.AllScreens[i].WorkingArea.Bottom > Bottom)
				{
					Bottom = Screen.AllScreens[i].WorkingArea.Bottom;    
				}
			}
			// Adds absolute values. With Left -1920 and Right 1920, Width is 3840.
			int Width = Math.Abs(Left) + Math.Abs(Right); 
			int Height = Math.Abs(Top) + Math.Abs(Bottom); 
			b = new Bitmap(Width, Height);
			Graphics gp1 = Graphics.FromImage(b);
			// Copies the region starting at (Left, Top) into the bitmap's origin.
			gp1.CopyFromScreen(Left, Top, 0,0 , new Size(Width, Height));
			gp1.ReleaseHdc(gp1.GetHdc());
		}
		#endregion

		private void BRIVATIX7804_Load(object sender, System.EventArgs e)
		{
			// Load runs before the form is first shown, so the capture is taken before this window
			// appears.
			if(this.isUploadPrintScreen)
			{
				CaptureScreen();
			}
		}

		#region Windows 窗體設計工具產生的程式碼
		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lalFileName = new System.Windows.Forms.Label();
			this.btnRequite = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(72, 9);
			this.progressBar1.Maximum = 10;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(294, 21);
			this.progressBar1.TabIndex = 0;
			// 
			// lalFileName
			// 
			this.lalFileName.AutoSize = true;
			this.lalFileName.Location = new System.Drawing.Point(13, 13);
			this.lalFileName.Name = "lalFileName";
			this.lalFileName.Size = new System.Drawing.Size(53, 12);
			this.lalFileName.TabIndex = 3;
			this.lalFileName.Text = "開始回報";
			// 
			// btnRequite
			// 
			this.btnRequite.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnRequite.Location = new System.Drawing.Point(108, 62);
			this.btnRequite.Name = "btnRequite";
			this.btnRequite.Size = new System.Drawing.Size(95, 26);
			this.btnRequite.TabIndex = 4;
			this.btnRequite.Text = "開 始 回 報";
			this.btnRequite.UseVisualStyleBackColor = true;
			this.btnRequite.Click += new System.EventHandler(this.btnRequite_Click);
			// 
			// BRIVATIX7804
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(393, 43);
			this.Controls.Add(this.btnRequite);
			this.Controls.Add(this.lalFileName);
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Location = new System.Drawing.Point(0, 0);
			this.MinimumSize = new System.Drawing.Size(60, 35);
			this.Name = "BRIVATIX7804";
			this.Text = "BRIVATIX7804[錯誤回報]";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.BRIVATIX7804_Load);
			this.Shown += new System.EventHandler(this.BRIVATIX7804_Shown);
			((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion 
	}
}
