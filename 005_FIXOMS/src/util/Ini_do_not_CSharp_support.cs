/*
 * Reads and writes INI files through the Windows private-profile calls. IniFile keeps one file
 * path. Its typed reads are built on ReadString, which fills a 255-character buffer through the
 * managed PrivateProfile reader, while Write calls kernel32 directly. IniFileHelpers.LoadIniFile
 * takes a path on each call and calls kernel32 directly to read single values and the list of
 * section names; LoadInitial takes the first section name as a client ID.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections;



namespace FIXOMS.util
{
    /// <summary>
    /// This wraps the private-profile API for one INI file, given by path. Reads go through
    /// PrivateProfile, managed code that also runs under Mono; writes still call kernel32.
    /// </summary>
    public class IniFile
    {
        /// <summary>
        /// Passed unchanged to every read and write. Unlike LoadIniFile, IniFile doesn't call
        /// GetFullPath on it.
        /// </summary>
        public string path;                    //INI檔名稱

        //類別建構元，傳入INI檔路徑
        public IniFile(string INIPath)
        {
            path = INIPath;
        }
        //寫INI檔(須傳入INI段落名稱、欲寫入專案名稱、預寫入值
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString", SetLastError = true)]
        private static extern int WritePrivateProfileString(string section, string key, string value,string fileName);
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString", SetLastError = true)]
        private static extern int WritePrivateProfileString(string section, string key, int value,string fileName);
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString", SetLastError = true)]
        private static extern int WritePrivateProfileString(string section, int key, string value,string fileName);
        /// <summary>
        /// WritePrivateProfileString creates the section and the key in the file if they don't
        /// exist yet.
        /// </summary>
        public void Write(string Section,string Key,string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }
        //讀INI檔(須傳入INI段落名稱、欲讀出專案名稱)
        private static int GetPrivateProfileString(string section,string key,string defaultValue,StringBuilder result,int size,string fileName) { return PrivateProfile.GetPrivateProfileString(section, key, defaultValue, result, size, fileName); }

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, int key,string defaultValue, [MarshalAs(UnmanagedType.LPArray)] byte[] result, int size, string fileName);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(int section,string key,string defaultValue,[MarshalAs(UnmanagedType.LPArray)] byte[] result,int size,string fileName);

        public string ReadString(string Section,string Key)
        {
            // The buffer size of 255 limits how much of a value comes back. An empty string is
            // passed as the value to use when the key is missing.
            StringBuilder temp = new StringBuilder(255);
            int i = GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString(); 
        }

        public int ReadInt(string Section ,string Key)
        {
            // The text is trimmed before conversion, so spaces around the value in the file don't
            // matter. What empty or non-numeric text turns into is decided by Common.Covt_Int32.
            return Common.Covt_Int32(  ReadString(Section, Key).Trim());  

        }

        public bool ReadBool(string Section , string Key)
        {
            // Works like ReadInt for booleans; the second argument, true, is passed to
            // Common.Covt_Bool.
            return Common.Covt_Bool(ReadString(Section, Key).Trim(),true);  

        }
    }
    public class IniFileHelpers
    {
        public class LoadIniFile
        {
            [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
            private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
            [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionNames")]
            private static extern int GetPrivateProfileSectionNames(byte[] lpszReturnBuffer, int nSize, string lpFileName);
            /// <summary>
            /// Unlike IniFile.ReadString, this calls kernel32 directly and makes path absolute
            /// first. When the key or section is missing, Windows copies the default into the
            /// buffer, so callers get errString rather than an empty string.
            /// </summary>
            public static string GetString(string path, string Section, string Key)
            {
                string Result = "";

                //INI檔名稱
                string iniFilePath = System.IO.Path.GetFullPath(path);

                string errString = "無法讀取對應數值！";

                //每次從ini中查找一個字符串(參照express文章;http://www.codeproject.com/cs/configsys/csinifiles.asp);
                StringBuilder temp = new StringBuilder(255);

                int i = GetPrivateProfileString(Section, Key, errString, temp, 255, iniFilePath);

                Result = temp.ToString();
                return Result;
            }
            public static ArrayList GetSectionNames(string path)
            {

                ArrayList SectionList = new ArrayList();
                string iniFilePath = System.IO.Path.GetFullPath(path);

                // Windows fills the buffer with section names, each ended by a NUL, with a second
                // NUL after the last one. It returns the number of characters copied, not counting
                // that final NUL.
                byte[] bytRet = new byte[32768];

                int intRetCode = GetPrivateProfileSectionNames(bytRet, 32768, iniFilePath);
                ASCIIEncoding ascii = new ASCIIEncoding();
                // Only the first intRetCode bytes are kept, and bytes above 127 decode as '?'. For
                // sections [A] and [BB] the buffer starts "A\0BB\0\0" and the return code is 5;
                // splitting "A\0BB\0" gives "A", "BB" and an empty entry, which the loop drops.
                string allSectionsText = ascii.GetString(bytRet).Substring(0, intRetCode);
                string[] Sections = allSectionsText.Split('\0');
                for (int i = 0; i < Sections.Length; i++)
                {
                    if (string.Compare(Sections[i].Trim(), "") != 0)
                    {
                        SectionList.Add(Sections[i]);
                    }

                }

                return SectionList;
            }
            /// <summary>
            /// Copies the first section name into cliID and returns true. A file with no sections,
            /// or one that can't be read, leaves cliID unchanged and returns false.
            /// </summary>
            public static bool LoadInitial(string path, ref string cliID)
            {
                bool Result = false;
                try
                {
                    ArrayList SectionList = GetSectionNames(path);
                    if (SectionList.Count > 0)
                    {
                        cliID = SectionList[0].ToString();
                        Result = true;
                    }

                }
                catch (Exception e)
                {
                    Global.loggerLog.Debug(e.ToString());
                    return false;
                }

                return Result;
            }

        }
    }
}
