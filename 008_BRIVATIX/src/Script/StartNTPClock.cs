/*
 * Makes sure an external clock program in the working directory runs with fixed window settings,
 * and starts it when no instance is running. Its settings key under the current user is created
 * with defaults when absent. When the key exists, a wrong ShowMinimized or Topmost value makes the
 * constructor kill running instances before rewriting it, so a fresh instance is launched.
 * MarketCloseStartNTPClock records the outcome, ending at HasStart when this code launched the
 * clock.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace BRIVATIX.Script
{
    public class StartNTPClock
    {
        #region "建構子"
        #region windows
        [DllImport("user32.dll")]
        private static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll")]
        private static extern bool SetActiveWindow(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hwnd);
        #endregion

        internal enum enumNTPClock
        {
            NotCheck = 0,
            HasCheck = 1,
            HasStart = 2
        }

        /// <summary>
        /// Starts as HasCheck when the executable is absent from the current directory, otherwise
        /// NotCheck.
        /// </summary>
        internal static enumNTPClock MarketCloseStartNTPClock = (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + "\\NTPClock.exe") ? enumNTPClock.NotCheck : enumNTPClock.HasCheck);

        public StartNTPClock()
        {

            MarketCloseStartNTPClock = enumNTPClock.HasCheck;
            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + "\\NTPClock.exe"))
            {
                System.Diagnostics.Process[] Proc = System.Diagnostics.Process.GetProcessesByName("NTPClock");

                Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\ChungHwa Telecom Co., Ltd.\\NTPClock\\Settings", true);

                if (reg == null)
                {
                    reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\ChungHwa Telecom Co., Ltd.\\NTPClock\\Settings");
                    reg.SetValue("ShowMinimized", 0);
                    reg.SetValue("Topmost", 1);
                    reg.SetValue("ShowDate", 0);
                    reg.SetValue("TimeFormat", "23:59:59");
                    reg.SetValue("Fontface", "Arial Black");
                }
                else
                {
                    object value = reg.GetValue("ShowMinimized");
                    // A value stored as another type, such as the string "0", fails the Int32 test
                    // and is rewritten as an integer even though it reads as zero.
                    if (value == null || value.GetType().Name != "Int32" || Convert.ToInt32(value) != 0)
                    {
                        // Kills every instance found, from the end of the array, so the start step
                        // below finds none running and launches a new one.
                        for (int i = Proc.Length; i > 0; i--)
                            Proc[i - 1].Kill();

                        reg.SetValue("ShowMinimized", 0);

                        reg.Flush();
                        if (Proc.Length > 0)
                        {
                            Thread.Sleep(100);
                            // After a short wait the list is read again, so later checks see only
                            // instances still alive.
                            Proc = System.Diagnostics.Process.GetProcessesByName("NTPClock");
                        }
                    }

                    object value2 = reg.GetValue("Topmost");
                    if (value2 == null || value2.GetType().Name != "Int32" || Convert.ToInt32(value2) != 1)
                    {
                        for (int i = Proc.Length; i > 0; i--)
                            Proc[i - 1].Kill();

                        reg.SetValue("Topmost", 1);

                        reg.Flush();
                        if (Proc.Length > 0)
                        {
                            Thread.Sleep(100);
                            Proc = System.Diagnostics.Process.GetProcessesByName("NTPClock");
                        }
                    }
                    reg.Close();
                }

                if (Proc.Length <= 0)
                {
                    // The window active before the launch is saved so focus can be handed back
                    // after the clock window appears.
                    IntPtr hwnd = GetActiveWindow();

                    MarketCloseStartNTPClock = enumNTPClock.HasStart;
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = "NTPClock.exe",
                        WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal
                    });
                    if (hwnd != IntPtr.Zero)
                    {
                        // Waits about 100 ms in ten steps, then brings the main form forward and
                        // reactivates the saved window.
                        for (int i = 0; i < 10; i++)
                        {
                            Thread.Sleep(10);
                        }
                        SetForegroundWindow(Global.frmMain.Handle);
                        SetActiveWindow(hwnd);
                    }
                }
            }
        }
        #endregion
    }
}
