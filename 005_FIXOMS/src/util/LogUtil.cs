/*
 * Provides logging helpers for the desktop client. The nested Msg class writes each message to
 * Global.loggerLog at the chosen level, then either shows it in a modal MessageBox or adds it to
 * the shared static Message text buffer. The convenience overloads fill in defaults and funnel
 * into MsgBoxLog or the six-argument MsgWin. LogUtil's own static methods clean up a log root,
 * deleting subfolders and files older than a given number of days, and can collect folder paths
 * recursively and delete those whose names match a pattern and sort before a cutoff string.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FIXOMS.util
{
    public class LogUtil
    {
        /// <summary>
        /// Matches a four-digit year, then a one- or two-digit month and day, joined by hyphens;
        /// the next pattern is the same sequence with no separators.
        /// </summary>
        public static string DATE_YYYY_MM_DD = @"\d{4}-\d{1,2}-\d{1,2}";
        public static string DATE_YYYYMMDD = @"\d{4}\d{1,2}\d{1,2}";

        public class Msg
        {
            public enum LogType
            {
                None = 0,
                Info = 1,
                Error = 2,
                Warn = 3
            }

            /// <summary>
            /// Holds the text buffer that every MsgWin overload rewrites, shared by all callers in
            /// the process.
            /// </summary>
            public static string Message = "";


            /// <summary>
            /// None logs at Info and shows no icon; the other types log at their matching level
            /// with a matching caption and icon. An integer cast outside the four enum values
            /// matches no case, so nothing is logged or shown.
            /// </summary>
            public static void MsgBoxLog(string Msg, LogType LogType0)
            {
                switch (LogType0)
                {
                    case LogType.None:
                        Global.loggerLog.Info(Msg);
                        MessageBox.Show(Msg, "Info", MessageBoxButtons.OK, MessageBoxIcon.None);
                        break;
                    case LogType.Info:
                        Global.loggerLog.Info(Msg);
                        MessageBox.Show(Msg, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case LogType.Error:
                        Global.loggerLog.Error(Msg);
                        MessageBox.Show(Msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case LogType.Warn:
                        Global.loggerLog.Warn(Msg);
                        MessageBox.Show(Msg, "Warn", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                }
            }

            /// <summary>
            /// The control's text is set before the modal box opens, so the message is already
            /// visible behind the dialog.
            /// </summary>
            public static void MsgBoxLog_StatusBar(string Msg, LogType LogType0, ref StatusBar StatusBar0)
            {
                StatusBar0.Text = Msg;
                MsgBoxLog(Msg, LogType0);
            }

            public static void MsgBoxLog_StatusBar(string Msg, LogType LogType0, ref TextBox TextBox0)
            {
                TextBox0.Text = Msg;
                MsgBoxLog(Msg, LogType0);
            }

            /// <summary>
            /// Sets the control's text first, then logs and updates the Message buffer through the
            /// matching MsgWinLog overload.
            /// </summary>
            public static void MsgWinLog_StatusBar(int ParentForm, string Msg, bool IsErrMsg, ref StatusBar StatusBar0)
            {
                StatusBar0.Text = Msg;
                MsgWinLog(ParentForm, Msg, IsErrMsg);
            }
            public static void MsgWinLog_StatusBar(int ParentForm, string Msg, bool IsErrMsg, ref TextBox TextBox0)
            {
                TextBox0.Text = Msg;
                MsgWinLog(ParentForm, Msg, IsErrMsg);
            }

            /// <summary>
            /// Forwards with ParentForm 1 and no append flags, so Message is replaced by this
            /// entry.
            /// </summary>
            public static void MsgWinLog(string Msg, bool IsErrMsg)
            {
                MsgWinLog(1, Msg, IsErrMsg);
            }


            public static void MsgWinLog(string Msg, bool IsErrMsg, bool IsAppendTail)
            {
                MsgWinLog(1, Msg, IsErrMsg, IsAppendTail);
            }

            /// <summary>
            /// Same as the five-argument ParentForm overload, with ParentForm fixed at 1.
            /// </summary>
            public static void MsgWinLog(string Msg, bool IsErrMsg, bool IsAppendTail, bool IsAppendHead)
            {
                if (IsErrMsg)
                {
                    Global.loggerLog.Error(Msg);
                }
                else
                {
                    Global.loggerLog.Info(Msg);
                }

                MsgWin(1, Msg, IsErrMsg, IsAppendTail, IsAppendHead);
            }

            public static void MsgWin(string Msg, bool IsErrMsg, bool IsAppendTail)
            {
                MsgWin(1, Msg, IsErrMsg, IsAppendTail);
            }

            /// <summary>
            /// Both append flags default to false, which makes MsgWin replace Message.
            /// </summary>
            public static void MsgWinLog(int ParentForm, string Msg, bool IsErrMsg)
            {
                MsgWinLog(ParentForm, Msg, IsErrMsg, false);
            }

            public static void MsgWinLog(int ParentForm, string Msg, bool IsErrMsg, bool IsAppendTail)
            {
                MsgWinLog(ParentForm, Msg, IsErrMsg, IsAppendTail, false);
            }

            public static void MsgWinLog(int ParentForm, string Msg, bool IsErrMsg, bool IsAppendTail, bool IsAppendHead)
            {
                if (IsErrMsg)
                {
                    Global.loggerLog.Error(Msg);
                }
                else
                {
                    Global.loggerLog.Info(Msg);
                }

                MsgWin(ParentForm, Msg, IsErrMsg, IsAppendTail, IsAppendHead);
            }


            public static void MsgWin(int ParentForm, string Msg, bool IsErrMsg, bool IsAppendTail)
            {
                MsgWin(ParentForm, Msg, IsErrMsg, IsAppendTail, false);
            }

            /// <summary>
            /// Defaults BlankRows to 2, so appended entries are separated by "\r\n\r\n".
            /// </summary>
            public static void MsgWin(int ParentForm, string Msg, bool IsErrMsg, bool IsAppendTail, bool IsAppendHead)
            {
                MsgWin(ParentForm, Msg, IsErrMsg, IsAppendTail, IsAppendHead, 2);
            }

            public static void MsgWin(int ParentForm, string Msg, bool IsErrMsg, bool IsAppendTail, bool IsAppendHead, int BlankRows)
            {
                // Prefixes the current time and trims the message, then turns each double "\n"
                // into one "\r\n". Example: "  a\n\nb " at 12:00:00 becomes "[12:00:00] a\r\nb".
                Msg = "[" + DateTime.Now.ToString("HH:mm:ss") + "] " + Msg.Trim().Replace("\n\n", "\r\n");
                string BlankLine = "";

                // A zero or negative BlankRows leaves the separator empty, so entries are joined
                // directly.
                if (BlankRows > 0)
                {
                    for (int i = 0; i < BlankRows; i++)
                    {
                        BlankLine += "\r\n";
                    }
                }

                // When both flags are true, tail append wins and IsAppendHead is ignored.
                if (IsAppendTail)
                {
                    Message = Message + BlankLine + Msg;
                }
                else if (IsAppendHead)
                {
                    Message = Msg + BlankLine + Message;
                }
                else
                {
                    Message = Msg;
                }

                if (Message.Length > 3000)
                {
                    // Keeps 2999 characters once the buffer passes 3000, so with head-append the
                    // oldest text is cut from the end and with tail-append the oldest text is cut
                    // from the start.
                    if (IsAppendTail)
                        Message = Message.Substring(Message.Length - 2999);
                    else
                        Message = Message.Substring(0, 2999);
                }
            }
        };
        public LogUtil()
        {
        }

        /// <summary>
        /// Keeps five days of content under Global.P90_LogDir, measured against midnight today.
        /// </summary>
        public static void Clear_Init()
        {
            Clear_SubDirsFiles(5, Global.P90_LogDir);
        }

        /// <summary>
        /// Creates the folder only when it is missing.
        /// </summary>
        public static void DirCreate(string path0)
        {
            if (!Directory.Exists(path0))
            {
                Directory.CreateDirectory(path0);
            }
        }

        /// <summary>
        /// 删除指定天数之前(按最后修改时间)的子文件夹及文件
        /// (天数不大于0时不做清理)
        /// </summary>
        /// <param name="day0">指定天数</param>
        /// <param name="PathRoot"></param>
        public static void Clear_SubDirsFiles(int day0, string PathRoot)
        {
            // Subfolders are cleared before files; the "*" pattern matches every file in the root
            // itself, not in nested folders.
            Clear_SubDirs(day0, PathRoot);
            Clear_SubFiles(day0, PathRoot, "*");
        }

        public static void Clear_SubDirs(int day0, string PathRoot)
        {
            try
            {
                if (day0 > 0 && Directory.Exists(PathRoot))
                {
                    // Gives -day0. For example, day0 = 5 gives -5, so the cutoff is midnight five
                    // days before today.
                    int day1 = day0 - (day0 * 2);
                    string[] tempPath0 = Directory.GetDirectories(PathRoot);

                    foreach (string path0 in tempPath0)
                    {
                        // Only folders whose last write time is strictly before the cutoff are
                        // deleted, together with all their contents.
                        if (DateTime.Compare(System.IO.Directory.GetLastWriteTime(path0), DateTime.Today.AddDays(day1)) < 0)
                        {
                            Directory.Delete(path0, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The first exception ends the loop, so later folders are left for the next run;
                // the exception is logged at Info level.
                FIXOMS.Global.loggerLog.Info(e.ToString());
            }
        }

        public static void Clear_SubFiles(int day0, string PathRoot, string Pattern)
        {
            try
            {
                if (day0 > 0 && Directory.Exists(PathRoot))
                {
                    int day1 = day0 - (day0 * 2);
                    // Directory.GetFiles with a pattern searches only the top level of PathRoot.
                    string[] tempPath0 = Directory.GetFiles(PathRoot, Pattern);

                    foreach (string path0 in tempPath0)
                    {
                        if (DateTime.Compare(File.GetLastWriteTime(path0), DateTime.Today.AddDays(day1)) < 0)
                        {
                            File.Delete(path0);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FIXOMS.Global.loggerLog.Info(e.ToString());
            }
        }


        /// <summary>
        /// FindFolderList : 递归获取文件夹列表
        /// </summary>
        /// <param name="lstFolder"></param>
        /// <param name="sPath"></param>
        public static int FindFolderList(ref List<string> lstFolder, string sPath)
        {
            // Appends to the caller's list and returns the list's total count, including entries
            // it held beforehand. A missing path returns 0 without touching the list.
            DirectoryInfo dirInfo = null;
            if (!Directory.Exists(sPath)) return 0;

            dirInfo = new DirectoryInfo(sPath);
            DirectoryInfo[] subDir = dirInfo.GetDirectories();

            foreach (DirectoryInfo item in subDir)
            {
                // This array holds the children of the current folder. It is non-empty whenever
                // the loop runs, so every subfolder is recursed and its descendants are added
                // before the folder itself.
                DirectoryInfo[] tmpSubDir = dirInfo.GetDirectories();
                if (tmpSubDir.Length != 0)
                    FindFolderList(ref lstFolder, item.FullName);

                lstFolder.Add(item.FullName);
            }

            return lstFolder.Count;
        }

        /// <summary>
        /// DeleteFolderByRegex : 根据正则表达式 删除文件夹
        /// </summary>
        /// <param name="lstFolder"></param>
        public static void DeleteFolderByRegex(ref List<string> lstFolder, string sCompare, string RegFmt)
        {
            // Walks the list without removing entries. Folders whose names match RegFmt and
            // compare below sCompare with string.Compare are deleted recursively. For example,
            // with sCompare "0500", a matching folder named "0410" is deleted and one named "0612"
            // is kept.
            int i = 0;
            while (i < lstFolder.Count)
            {
                DirectoryInfo f1 = new DirectoryInfo(lstFolder[i]);
                // Names that do not match the pattern are skipped.
                if (!Regex.IsMatch(f1.Name, RegFmt)) { //正则式目录匹配
                }
                else if (string.Compare(f1.Name, sCompare) < 0)
                    f1.Delete(true);
                i++;
            }
        }
    }
}
