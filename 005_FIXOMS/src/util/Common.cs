/*
 * Shared static helpers for the WinForms order-management screens. They cover string-to-value
 * conversion that logs failures to Global.loggerLog and falls back to a default, Excel or
 * delimited-text import through OLE DB, starting and killing external processes, opening files in
 * configured applications, and MD5 hashing. The nested Verify class does field checks built on a
 * few core rules: a trimmed length range, an integer range, a Y/N value and a decimal pattern.
 * Most field rules come in up to three shapes. A control overload warns through LogUtil.Msg and
 * focuses the control. A string overload only fills a ref message. A row overload adds one to a
 * failure counter and writes "F" and the message into the row's Result and Message columns.
 */
namespace FIXOMS.util
{
    using C1.Win.C1FlexGrid;
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.OleDb;
    using System.Diagnostics;
    using System.DirectoryServices;
    using System.IO;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// Static-only holder; every member is called through the class name, and no instance state is
    /// kept between calls.
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Converts only a string of exactly one character; any other length returns '\0' without
        /// logging. A null input throws on Length, which is caught and logged, and '\0' is still
        /// returned.
        /// </summary>
        public static char CChar(string strInput)
        {
            char ch = '\0';
            try
            {
                // Convert.ToChar needs exactly one character, so this length test keeps longer
                // strings from reaching it and failing.
                if (strInput.Length == 1)
                {
                    ch = Convert.ToChar(strInput);
                }
            }
            catch (Exception exception)
            {
                Global.loggerLog.Error(exception.ToString());
            }
            return ch;
        }

        /// <summary>
        /// Same rule as the single-argument CChar, but it also adds a note to the caller's running
        /// Msg. Only an exception adds the note, so a string of the wrong length returns '\0' and
        /// leaves Msg unchanged.
        /// </summary>
        public static char CChar(string strInput, string ColName, ref string Msg)
        {
            char ch = '\0';
            try
            {
                if (strInput.Length == 1)
                {
                    ch = Convert.ToChar(strInput);
                }
            }
            catch (Exception exception)
            {
                // Msg is added to rather than replaced, so one string can collect notes for
                // several columns of the same record.
                Msg = Msg + ColName + "(" + strInput + ") is Invaild. ";
                Global.loggerLog.Error(exception.ToString());
            }
            return ch;
        }

        /// <summary>
        /// Parses a compact timestamp by first rebuilding it as "yyyy/MM/dd" or "yyyy/MM/dd
        /// HH:mm:ss" text. Inputs shorter than 8 characters, and any parse failure, give
        /// DateTime.MinValue, so callers must test for MinValue instead of catching an exception.
        /// </summary>
        public static System.DateTime Covt_DateTime(string strInput)
        {
            System.DateTime minValue = System.DateTime.MinValue;
            try
            {
                strInput = strInput.Trim();
                // 17 or more characters means date plus time. Characters 0 to 7 are the date,
                // character 8 is a separator that is skipped, and characters 9 to 16 are the time.
                // For example, "yyyyMMdd-HH:mm:ss" becomes "yyyy/MM/dd HH:mm:ss". Anything after
                // position 16 is ignored.
                if (strInput.Length >= 0x11)
                {
                    strInput = strInput.Substring(0, 4) + "/" + strInput.Substring(4, 2) + "/" + strInput.Substring(6, 2) + " " + strInput.Substring(9, 8);
                }
                else if (strInput.Length >= 8)
                {
                    // Lengths 8 to 16 use only the first eight characters as the date; any partial
                    // time is dropped, so the parsed value falls at midnight.
                    strInput = strInput.Substring(0, 4) + "/" + strInput.Substring(4, 2) + "/" + strInput.Substring(6, 2);
                }
                else
                {
                    strInput = "";
                }
                // The blanked short input fails this test and skips Parse, which keeps MinValue as
                // the result.
                if (strInput.Length >= 8)
                {
                    minValue = System.DateTime.Parse(strInput);
                }
            }
            catch (Exception exception)
            {
                // A failure here is logged at Info level, not Error, and the rebuilt string is
                // included in the log entry.
                Global.loggerLog.Info("[strInput=" + strInput + "]" + exception.ToString());
            }
            return minValue;
        }

        /// <summary>
        /// Gives the same slash-separated text as Covt_DateTime builds, but returns it as a string
        /// without parsing. Inputs shorter than 8 characters come back trimmed and otherwise
        /// unchanged, not blanked.
        /// </summary>
        public static string Covt_DateTime_s1(string strInput)
        {
            string str = "";
            try
            {
                strInput = strInput.Trim();
                if (strInput.Length >= 0x11)
                {
                    str = strInput.Substring(0, 4) + "/" + strInput.Substring(4, 2) + "/" + strInput.Substring(6, 2) + " " + strInput.Substring(9, 8);
                }
                else if (strInput.Length >= 8)
                {
                    str = strInput.Substring(0, 4) + "/" + strInput.Substring(4, 2) + "/" + strInput.Substring(6, 2);
                }
                else
                {
                    // A short value such as "123" passes through unchanged, so the caller sees the
                    // raw text and no empty string.
                    str = strInput;
                }
            }
            catch (Exception exception)
            {
                Global.loggerLog.Error("[strInput=" + strInput + "]" + exception.ToString());
            }
            return str;
        }

        /// <summary>
        /// Uses double.TryParse with the current culture. Any text that does not parse, including
        /// null or an empty string, gives 0.0 and nothing is logged.
        /// </summary>
        public static double Covt_Double(string strInput)
        {
            double result = -1.0;
            if (!double.TryParse(strInput, out result))
            {
                result = 0.0;
            }
            return result;
        }

        /// <summary>
        /// Single-precision version of Covt_Double: unparsable or empty input gives 0 without
        /// logging.
        /// </summary>
        public static float Covt_Single(string strInput)
        {
            float result = -1f;
            if (!float.TryParse(strInput, out result))
            {
                result = 0f;
            }
            return result;
        }

        /// <summary>
        /// Blank or null input returns DefaultValue without any attempt to parse. Otherwise
        /// bool.Parse accepts only "true" or "false" in any letter case. Values such as "Y" or "1"
        /// throw, are logged, and also give DefaultValue.
        /// </summary>
        public static bool Covt_Bool(string strInput, bool DefaultValue)
        {
            bool flag = DefaultValue;
            try
            {
                if ((strInput != null) && (strInput.Trim() != ""))
                {
                    // bool.Parse tolerates surrounding white space, so an untrimmed " True " still
                    // parses to true here.
                    flag = bool.Parse(strInput);
                }
            }
            catch (Exception exception)
            {
                Global.loggerLog.Error("[strInput=" + strInput + "]" + exception.ToString());
            }
            return flag;
        }

        /// <summary>
        /// Unlike CChar, a string longer than one character is not filtered out beforehand. It
        /// reaches Convert.ToChar, which throws; the exception is logged and then passed on to the
        /// caller. Null or empty input gives '\0'.
        /// </summary>
        public static char Covt_Char(string strInput)
        {
            char ch = '\0';
            try
            {
                if ((strInput != null) && (strInput.Length != 0))
                {
                    ch = Convert.ToChar(strInput);
                }
            }
            catch (Exception exception)
            {
                Global.loggerLog.Error("[strInput=" + strInput + "]" + exception.ToString());
                // The exception is passed on, so callers of Covt_Char must handle bad input
                // themselves.
                throw exception;
            }
            return ch;
        }

        /// <summary>
        /// Decimal counterpart of Covt_Double: unparsable, null or empty text gives 0 without
        /// logging.
        /// </summary>
        public static System.Decimal Covt_Decimal(string strInput)
        {
            System.Decimal zero = System.Decimal.MinusOne;
            if (!System.Decimal.TryParse(strInput, out zero))
            {
                zero = System.Decimal.Zero;
            }
            return zero;
        }

        /// <summary>
        /// Returns the trimmed integer, with negative numbers clamped to 0. For example, "42" gives
        /// 42, "-5" gives 0 and "" or all-blank text gives 0. Non-numeric or out-of-range text such
        /// as "abc" or "99999999999" is logged and gives -1. That is the only way to tell bad input
        /// apart from a blank one.
        /// </summary>
        public static int Covt_Int32(string strInput)
        {
            int num = -1;
            try
            {
                strInput = strInput.Trim();
                if ((strInput != null) && (strInput.Length != 0))
                {
                    num = Convert.ToInt32(strInput);
                    // Negative values are clamped up to 0; they never come back as negative
                    // numbers.
                    if (num < 0)
                    {
                        num = 0;
                    }
                    return num;
                }
                num = 0;
            }
            catch (Exception exception)
            {
                // Both the full exception and its base exception are logged, so a wrapped
                // conversion error shows its root cause in the log.
                Global.loggerLog.Error("[strInput=" + strInput + "]" + exception.ToString() + "|" + exception.GetBaseException().ToString());
            }
            return num;
        }

        /// <summary>
        /// 64-bit version of Covt_Int32 with the same rules: blank gives 0, negative numbers give
        /// 0, and a failed conversion gives -1 after logging.
        /// </summary>
        public static long Covt_Int64(string strInput)
        {
            long num = -1L;
            try
            {
                strInput = strInput.Trim();
                if ((strInput != null) && (strInput.Length != 0))
                {
                    num = Convert.ToInt64(strInput);
                    if (num < 0L)
                    {
                        num = 0L;
                    }
                    return num;
                }
                num = 0L;
            }
            catch (Exception exception)
            {
                Global.loggerLog.Error("[strInput=" + strInput + "]" + exception.ToString() + "|" + exception.GetBaseException().ToString());
            }
            return num;
        }

        /// <summary>
        /// This and the other C-prefixed converters with ColName and Msg share one shape. Null or
        /// empty input gives 0 without a note. Text that fails to convert gives 0, is logged, and
        /// adds "ColName(value) is Invaild. " to Msg. Callers can test whether Msg is empty after
        /// converting a whole record to learn if any column failed.
        /// </summary>
        public static System.Decimal CDecimal(string strInput, string ColName, ref string Msg)
        {
            System.Decimal num = new System.Decimal();
            try
            {
                if ((strInput != null) && (strInput.Length != 0))
                {
                    num = Convert.ToDecimal(strInput);
                }
            }
            catch (Exception exception)
            {
                // The note is added after existing text so that several failed columns build up in
                // a single message.
                Msg = Msg + ColName + "(" + strInput + ") is Invaild. ";
                Global.loggerLog.Error(exception.ToString());
            }
            return num;
        }

        /// <summary>
        /// Double version of CDecimal: null or empty input gives 0, and a failed conversion gives 0
        /// and adds a note to Msg.
        /// </summary>
        public static double CDouble(string strInput, string ColName, ref string Msg)
        {
            double num = 0.0;
            try
            {
                if ((strInput != null) && (strInput.Length != 0))
                {
                    num = Convert.ToDouble(strInput);
                }
            }
            catch (Exception exception)
            {
                Msg = Msg + ColName + "(" + strInput + ") is Invaild. ";
                Global.loggerLog.Error(exception.ToString());
            }
            return num;
        }

        /// <summary>
        /// Same conversion as the Msg overload but silent to the caller: a failure is only logged
        /// and gives 0.
        /// </summary>
        public static double CDouble(string strInput)
        {
            double num = 0.0;
            try
            {
                if ((strInput != null) && (strInput.Length != 0))
                {
                    num = Convert.ToDouble(strInput);
                }
            }
            catch (Exception exception)
            {
                Global.loggerLog.Error(exception.ToString());
            }
            return num;
        }

        /// <summary>
        /// Int32 version of CDecimal. Convert.ToInt32 rejects decimals such as "1.5" as well as
        /// out-of-range values, and both add a note to Msg.
        /// </summary>
        public static int CInt32(string strInput, string ColName, ref string Msg)
        {
            int num = 0;
            try
            {
                if ((strInput != null) && (strInput.Length != 0))
                {
                    num = Convert.ToInt32(strInput);
                }
            }
            catch (Exception exception)
            {
                Msg = Msg + ColName + "(" + strInput + ") is Invaild. ";
                Global.loggerLog.Error(exception.ToString());
            }
            return num;
        }

        /// <summary>
        /// Silent Int32 conversion: null, empty or invalid text gives 0 and only a log entry shows
        /// a failure.
        /// </summary>
        public static int CInt32(string strInput)
        {
            int num = 0;
            try
            {
                if ((strInput != null) && (strInput.Length != 0))
                {
                    num = Convert.ToInt32(strInput);
                }
            }
            catch (Exception exception)
            {
                Global.loggerLog.Error(exception.ToString());
            }
            return num;
        }

        /// <summary>
        /// Int64 version of CDecimal with the same note and zero-default rules.
        /// </summary>
        public static long CInt64(string strInput, string ColName, ref string Msg)
        {
            long num = 0L;
            try
            {
                if ((strInput != null) && (strInput.Length != 0))
                {
                    num = Convert.ToInt64(strInput);
                }
            }
            catch (Exception exception)
            {
                Msg = Msg + ColName + "(" + strInput + ") is Invaild. ";
                Global.loggerLog.Error(exception.ToString());
            }
            return num;
        }

        /// <summary>
        /// Single-precision version of CDecimal with the same note and zero-default rules.
        /// </summary>
        public static float CSingle(string strInput, string ColName, ref string Msg)
        {
            float num = 0f;
            try
            {
                if ((strInput != null) && (strInput.Length != 0))
                {
                    num = Convert.ToSingle(strInput);
                }
            }
            catch (Exception exception)
            {
                Msg = Msg + ColName + "(" + strInput + ") is Invaild. ";
                Global.loggerLog.Error(exception.ToString());
            }
            return num;
        }

        /// <summary>
        /// Starts the executable at AppPath0 only if no process named AppName0 is already running.
        /// It returns true when the program is already up or was started. It returns false with
        /// MsgError filled in when the path is blank or starting it throws.
        /// </summary>
        public static bool AppStart(string AppName0, string AppPath0, string FilePath0, ref string MsgError)
        {
            bool flag = false;
            try
            {
                string str = AppPath0.Trim();
                if (str.Length == 0)
                {
                    MsgError = "The file [" + AppName0 + "] is not exist";
                    return false;
                }
                // GetProcessesByName compares against the process name without the ".exe"
                // extension, so AppName0 has to be given in that form to detect a running copy.
                Process[] processesByName = Process.GetProcessesByName(AppName0);
                if (processesByName.Length == 0)
                {
                    // The program is started with a hidden window, so a successful start shows
                    // nothing on screen.
                    ProcessStartInfo startInfo = new ProcessStartInfo
                    {
                        FileName = str,
                        WindowStyle = ProcessWindowStyle.Hidden
                    };
                    Process process = new Process();
                    process.StartInfo = startInfo;
                    process.Start();
                    // Dispose only frees this Process object's handle; the started program keeps
                    // running.
                    process.Dispose();
                }
                flag = true;
            }
            catch (Exception exception)
            {
                MsgError = "Error : synchronize time " + exception.Message;
                Global.loggerLog.Error(exception.ToString());
            }
            return flag;
        }

        /// <summary>
        /// Kills every running process whose name matches AppName0. Any exception, such as a denied
        /// Kill, ends the loop and is only logged, so processes later in the array may still be
        /// running afterwards.
        /// </summary>
        public static void AppKill(string AppName0)
        {
            try
            {
                Process[] processesByName = Process.GetProcessesByName(AppName0);
                if (processesByName.Length != 0)
                {
                    // Each process is killed before its handle is closed and disposed, so the
                    // handle is released only after the kill request is made.
                    for (int i = 0; i < processesByName.Length; i++)
                    {
                        processesByName[i].Kill();
                        processesByName[i].Close();
                        processesByName[i].Dispose();
                    }
                }
            }
            catch (Exception exception)
            {
                Global.loggerLog.Error(exception.ToString());
            }
        }

        /// <summary>
        /// Fills a condition picker with equality operators, "=" and "&lt;&gt;", and preselects
        /// "=".
        /// </summary>
        public static void comTypeLoad1(ref ComboBox ComboBox0)
        {
            ComboBox0.Items.Clear();
            ComboBox0.Items.Add("=");
            ComboBox0.Items.Add("<>");
            ComboBox0.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds "like" to the equality operators and preselects it at index 2, so text searches
        /// default to pattern matching.
        /// </summary>
        public static void comTypeLoad2(ref ComboBox ComboBox0)
        {
            ComboBox0.Items.Clear();
            ComboBox0.Items.Add("=");
            ComboBox0.Items.Add("<>");
            ComboBox0.Items.Add("like");
            ComboBox0.SelectedIndex = 2;
        }

        /// <summary>
        /// Fills the picker with range operators and preselects "&gt;" at index 0.
        /// </summary>
        public static void comTypeLoad3(ref ComboBox ComboBox0)
        {
            ComboBox0.Items.Clear();
            ComboBox0.Items.Add(">");
            ComboBox0.Items.Add("<");
            ComboBox0.Items.Add(">=");
            ComboBox0.Items.Add("<=");
            ComboBox0.SelectedIndex = 0;
        }

        /// <summary>
        /// Offers only "=" and "like", with "like" preselected at index 1.
        /// </summary>
        public static void comTypeLoad4(ref ComboBox ComboBox0)
        {
            ComboBox0.Items.Clear();
            ComboBox0.Items.Add("=");
            ComboBox0.Items.Add("like");
            ComboBox0.SelectedIndex = 1;
        }

        /// <summary>
        /// Shows a single-file Open dialog and returns the chosen path. It returns an empty string
        /// when the user cancels or the dialog throws, so callers should test for length 0.
        /// </summary>
        public static string WinOpenFile(string filter0, string iniDir0)
        {
            string fileName = "";
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Title = "Import Files";
                dialog.RestoreDirectory = true;
                dialog.AddExtension = true;
                // Blank filter or directory arguments are skipped, so the dialog keeps its own
                // defaults in those cases. A filter uses the standard "Label|*.ext" format.
                if (filter0.Trim().Length > 0)
                {
                    dialog.Filter = filter0.Trim();
                }
                if (iniDir0.Trim().Length > 0)
                {
                    dialog.InitialDirectory = iniDir0.Trim();
                }
                dialog.Multiselect = false;
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                // CheckFileExists and CheckPathExists make the dialog itself refuse names that do
                // not exist, so a returned path pointed to an existing file when it was chosen.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    fileName = dialog.FileName;
                }
            }
            catch (Exception exception)
            {
                Global.loggerLog.Error(exception.ToString());
            }
            return fileName;
        }

        /// <summary>
        /// Reads the sheet named "Sheet1" and passes the header flag through to the main loader.
        /// </summary>
        public static DataTable Exl_LoadDT(string path0, bool HDR)
        {
            return Exl_LoadDT(path0, "Sheet1", HDR);
        }

        /// <summary>
        /// Loads a worksheet, or as a fallback a delimited text file, into a new DataTable through
        /// the Jet OLE DB provider. It makes at most two attempts. A blank path shows a warning and
        /// returns null. If both attempts fail, a format message is shown and null is returned. Any
        /// other exception is logged, and the table as it stands at that moment is returned.
        /// </summary>
        public static DataTable Exl_LoadDT(string path0, string Sheet0, bool HDR)
        {
            DataTable dataTable = null;
            try
            {
                dataTable = new DataTable();
                string str = path0.Trim();
                // The warning text is shown to the user as is and does not go through the logger.
                if (str.Length == 0)
                {
                    MessageBox.Show("請選擇匯入的檔案 !!", "Warn", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
                // Splits the path into file name and folder for the text fallback. For
                // "C:\data\orders.csv", str2 is "orders.csv" and str3 is "C:\data\".
                string[] strArray = str.Split(new char[] { '\\' });
                string str2 = strArray[strArray.Length - 1].ToString().Trim();
                string str3 = str.Substring(0, str.Length - str2.Length);
                string selectCommandText = "";
                string connectionString = "";
                int num = 0;
                // Each pass raises num by one. Pass 1 tries Excel, pass 2 tries delimited text,
                // and pass 3 gives up. An OleDbException on a pass moves on to the next one
                // instead of leaving the method.
                while (true)
                {
                    try
                    {
                        num++;
                        if (num == 1)
                        {
                            // HDR=Yes makes the first sheet row the column names, while HDR=No
                            // gives generic names and keeps that row as data. IMEX=1 tells Jet to
                            // read columns of mixed types as text.
                            if (HDR)
                            {
                                connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + str + ";Extended Properties=\"Excel 8.0;IMEX=1;HDR=Yes\"";
                            }
                            else
                            {
                                connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + str + ";Extended Properties=\"Excel 8.0;IMEX=1;HDR=No\"";
                            }
                        }
                        else if (num == 2)
                        {
                            // For text files Jet treats the folder as the database and each file
                            // in it as a table, so the data source here is the folder, not the
                            // file.
                            connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + str3 + ";Extended Properties=\"text;FMT=Delimited\"";
                        }
                        else
                        {
                            // Reached only when both provider attempts threw an OleDbException.
                            MessageBox.Show("檔案格式錯誤 ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return null;
                        }
                        // The Excel pass reads the sheet table "Sheet0$", and the text pass reads
                        // the file name as a table, both in brackets so names with spaces or dots
                        // still work.
                        selectCommandText = (num == 2) ? ("SELECT * FROM [" + str2 + "]") : ("SELECT * FROM [" + Sheet0 + "$]");
                        // Rows and columns are both cleared before each pass, so a schema partly
                        // built by a failed Excel attempt cannot mix with the text file's columns.
                        dataTable.Clear();
                        dataTable.Columns.Clear();
                        OleDbConnection connection = new OleDbConnection(connectionString);
                        OleDbDataAdapter adapter = new OleDbDataAdapter(selectCommandText, connection);
                        // Fill opens and closes the connection itself, so no explicit Open call is
                        // needed.
                        adapter.Fill(dataTable);
                        adapter.Dispose();
                        connection.Close();
                        connection.Dispose();
                        break;
                    }
                    catch (OleDbException exception)
                    {
                        // Provider failures are logged only at Debug level because an Excel
                        // failure is expected when the file is plain text.
                        Global.loggerLog.Debug(exception.ToString());
                    }
                }
            }
            catch (Exception exception2)
            {
                Global.loggerLog.Error(exception2.ToString());
            }
            return dataTable;
        }

        /// <summary>
        /// Reads the named sheet and always treats its first row as headers.
        /// </summary>
        public static DataTable Exl_LoadDT(string path0, string Sheet0)
        {
            return Exl_LoadDT(path0, Sheet0, true);
        }

        /// <summary>
        /// Builds one tab-separated output line from the comma-separated column names. Blank names
        /// are skipped and every value, the last included, is followed by a tab. For example, "A,
        /// B" on a row with A="1" and B="x" gives "1\tx\t". A name that is not a column of the row
        /// throws, and the exception reaches the caller.
        /// </summary>
        public static void Exl_strAdd(string ColNames0, DataRow row0, ref string strLine0)
        {
            strLine0 = "";
            string[] strArray = ColNames0.Split(new char[] { ',' });
            if (strArray.Length != 0)
            {
                string str = "";
                string str2 = "";
                int index = 0;
                while (index < strArray.Length)
                {
                    str = strArray[index].Trim();
                    if (str.Length > 0)
                    {
                        // Values are trimmed, and a DBNull value becomes an empty string through
                        // ToString.
                        str2 = row0[str].ToString().Trim();
                        strLine0 = strLine0 + str2 + Convert.ToChar(9).ToString();
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Adds the value with a trailing tab so it becomes one cell of a tab-separated line; the
        /// text itself is not changed.
        /// </summary>
        public static string Exl_fOrig(string Str0)
        {
            return (Str0 + Convert.ToChar(9).ToString());
        }

        /// <summary>
        /// Wraps the value as an Excel formula, ="value", followed by a tab. Excel then shows it as
        /// literal text, so a value such as "00123" keeps its leading zeros and is not read as a
        /// number.
        /// </summary>
        public static string Exl_fStr(string Str0)
        {
            return ("=\"" + Str0 + "\"" + Convert.ToChar(9).ToString());
        }

        /// <summary>
        /// Returns the first address DNS gives for this machine's host name, or an empty string if
        /// there are none. The list can hold IPv6 or several adapters, so the first entry depends
        /// on resolver order. DNS exceptions are not caught here.
        /// </summary>
        public static string GetLocalIP()
        {
            string hostAddress = "";
            IPHostEntry hostEntry = Dns.GetHostEntry(Dns.GetHostName());
            if (hostEntry.AddressList.Length != 0)
            {
                hostAddress = hostEntry.AddressList[0].ToString();
            }
            return hostAddress;
        }

        /// <summary>
        /// Returns the NetBIOS machine name from the environment, without any DNS lookup.
        /// </summary>
        public static string GetLocalMachineName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// Opens pathFile0 with the program at pathApp0, passing the file path as the whole
        /// argument string. It returns true once the start call succeeds. If the program file is
        /// missing or the start throws, Msg gets a user-facing message and false is returned.
        /// </summary>
        public static bool OpenBy_App(string pathApp0, string pathFile0, ref string Msg)
        {
            bool flag = false;
            try
            {
                if (File.Exists(pathApp0))
                {
                    // Only Arguments carries the file; nothing is quoted here, so a caller whose
                    // path may need quoting has to add the quotes itself.
                    ProcessStartInfo startInfo = new ProcessStartInfo
                    {
                        FileName = pathApp0,
                        Arguments = pathFile0
                    };
                    Process.Start(startInfo);
                    flag = true;
                }
                else
                {
                    // This text names Excel whatever application was requested, so the Notepad
                    // path also shows it.
                    Msg = "Can't Open Excel File Automatically. \n\n\n Please check if you install Microsoft Office Excel. \n\nAnd then set sth. through [Help] > [Configuration] ";
                }
            }
            catch (Exception exception)
            {
                Msg = "Can't Open Excel File Automatically. Exception happened !!";
                Global.loggerLog.Info(exception.ToString());
            }
            return flag;
        }

        /// <summary>
        /// Opens the file with the Excel path set in Global.P03_App_OfficeExcel.
        /// </summary>
        public static bool OpenBy_OfficeExcel(string path0, ref string Msg0)
        {
            return OpenBy_App(Global.P03_App_OfficeExcel, path0, ref Msg0);
        }

        /// <summary>
        /// Opens the file with the Notepad path set in Global.P03_App_Notepad.
        /// </summary>
        public static bool OpenBy_OfficeNotepad(string path0, ref string Msg0)
        {
            return OpenBy_App(Global.P03_App_Notepad, path0, ref Msg0);
        }

        /// <summary>
        /// MD5 helpers that turn a string into hex text for storage or comparison.
        /// </summary>
        public class EncryptStr
        {
            /// <summary>
            /// Hashes the UTF-8 bytes of the input and writes the 16-byte digest as 32 lowercase
            /// hex characters, two per byte.
            /// </summary>
            public static string Encrypt_MD5(string input)
            {
                MD5 md = MD5.Create();
                byte[] buffer = md.ComputeHash(Encoding.UTF8.GetBytes(input));
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < buffer.Length; i++)
                {
                    builder.Append(buffer[i].ToString("x2"));
                }
                return builder.ToString();
            }

            /// <summary>
            /// Hashes the input bytes followed by the salt bytes, then adds the raw salt bytes
            /// after the digest, and writes the whole array as uppercase hex. A salt that is blank
            /// after trimming is replaced by a fixed built-in string, so the default and an
            /// explicit copy of that string give the same output.
            /// </summary>
            public static string Encrypt_MD5Salted(string input, string salted)
            {
                string str = "";
                salted = salted.Trim();
                if (salted.Length == 0)
                {
                    // Trimming comes first, so an all-space salt also falls back to the built-in
                    // string.
                    salted = "SALT_PLACEHOLDER";
                }
                byte[] bytes = Encoding.UTF8.GetBytes(input);
                byte[] buffer2 = Encoding.UTF8.GetBytes(salted);
                // The hash input is the input bytes followed directly by the salt bytes, with no
                // separator between them.
                byte[] destinationArray = new byte[bytes.Length + buffer2.Length];
                bytes.CopyTo(destinationArray, 0);
                buffer2.CopyTo(destinationArray, bytes.Length);
                MD5 md = MD5.Create();
                byte[] sourceArray = md.ComputeHash(destinationArray);
                // The stored result is the 16-byte digest followed by the salt itself, so the salt
                // can be recovered from the hex text.
                byte[] buffer5 = new byte[sourceArray.Length + buffer2.Length];
                sourceArray.CopyTo(buffer5, 0);
                buffer2.CopyTo(buffer5, sourceArray.Length);
                for (int i = 0; i < buffer5.Length; i++)
                {
                    // The "X" format writes each byte without zero padding: 0x0A becomes "A" and
                    // 0xAB becomes "AB". The output length therefore varies with the bytes, and
                    // any value it is compared with must be built the same way.
                    str = str + buffer5[i].ToString("X");
                }
                return str;
            }
        }

        /// <summary>
        /// Normalizers that tidy field values in place, in a string, a grid DataRow or a TextBox.
        /// </summary>
        public class Format
        {
            /// <summary>
            /// Reads the Account column, passes the trimmed value to the string overload, and
            /// writes it back only when that overload returns true.
            /// </summary>
            public static bool Account(ref DataRow dr)
            {
                if (dr["Account"] == null)
                {
                    return false;
                }
                string Msg = "";
                string ACCOUNT = "";
                ACCOUNT = dr["Account"].ToString().Trim();
                if (Account(ref ACCOUNT, ref Msg))
                {
                    dr["Account"] = ACCOUNT;
                    return true;
                }
                return false;
            }

            public static bool Account(ref string ACCOUNT)
            {
                string Msg = "";
                return Account(ref ACCOUNT, ref Msg);
            }

            public static bool Account(ref string ACCOUNT, ref string Msg)
            {
                try
                {
                    ACCOUNT = ACCOUNT.Trim();
                    string group = Global.ConnData.Group;
                }
                catch (Exception exception)
                {
                    Global.loggerLog.Error(exception.ToString());
                    LogUtil.Msg.MsgWinLog("Exception." + exception.Message, true);
                }
                return false;
            }

            /// <summary>
            /// Reads the QFIIName column, normalizes it through the string overload, and writes the
            /// result back only when that overload returns true.
            /// </summary>
            public static bool QFIIName(ref DataRow dr)
            {
                if (dr["QFIIName"] == null)
                {
                    return false;
                }
                string Msg = "";
                string qfiiName = "";
                qfiiName = dr["QFIIName"].ToString().Trim();
                if (QFIIName(ref qfiiName, ref Msg))
                {
                    dr["QFIIName"] = qfiiName;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// TextBox version: normalizes the control's text and writes it back into the control
            /// only when the string overload returns true.
            /// </summary>
            public static bool QFIIName(ref TextBox txtQFIIName0)
            {
                string Msg = "";
                string qfiiName = "";
                qfiiName = txtQFIIName0.Text.Trim();
                if (QFIIName(ref qfiiName, ref Msg))
                {
                    txtQFIIName0.Text = qfiiName;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Normalizes the value and discards the message text.
            /// </summary>
            public static bool QFIIName(ref string QFIIName0)
            {
                string Msg = "";
                return QFIIName(ref QFIIName0, ref Msg);
            }

            public static bool QFIIName(ref string QFIIName0, ref string Msg)
            {
                try
                {
                    QFIIName0 = QFIIName0.Trim();
                    if (QFIIName0.Length > 0x40)
                    {
                        QFIIName0 = QFIIName0.Substring(0, 0x3f);
                        return true;
                    }
                }
                catch (Exception exception)
                {
                    Global.loggerLog.Error(exception.ToString());
                    LogUtil.Msg.MsgWinLog("Exception." + exception.Message, true);
                }
                return false;
            }
        }

        /// <summary>
        /// Field validators. Control overloads show a warning box and focus the failing control.
        /// String overloads only fill Msg. Row overloads add one to ProgressF and mark the row's
        /// Result as "F" with the message.
        /// </summary>
        public class Verify
        {
            /// <summary>
            /// Fails, focuses the box and warns when nothing is selected or the selected value's
            /// text is empty.
            /// </summary>
            public static bool _ComboBoxSelectValueReq(ComboBox ComboBox0, string Name0)
            {
                if ((ComboBox0.SelectedValue == null) || (ComboBox0.SelectedValue.ToString().Length <= 0))
                {
                    ComboBox0.Focus();
                    LogUtil.Msg.MsgBoxLog("Please select " + Name0, LogUtil.Msg.LogType.Warn);
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Only checks that the control's text is an integer; no minimum or maximum is applied.
            /// </summary>
            public static bool ValidateInt32(object object0, string Name0)
            {
                return ValidateInt32(object0, Name0, false, 0, false, 0);
            }

            /// <summary>
            /// Reads text from a ComboBox or TextBox and checks it with the message box turned on.
            /// On failure the control is focused.
            /// </summary>
            public static bool ValidateInt32(object object0, string Name0, bool IsCheckMin, int Min0, bool IsCheckMax, int Max0)
            {
                string Msg0 = "";
                string Value0 = "";
                // The test is on the exact full type name, so a subclass of ComboBox or TextBox,
                // or any other object, matches neither branch and is reported as valid.
                if (object0.GetType().FullName == "System.Windows.Forms.ComboBox")
                {
                    ComboBox box = (ComboBox) object0;
                    // The accessibility Value of a ComboBox is its displayed text; when it is null
                    // the check uses an empty string, which then fails as not an integer.
                    if (box.AccessibilityObject.Value != null)
                    {
                        Value0 = box.AccessibilityObject.Value.Trim();
                    }
                    if (!ValidateInt32(Value0, Name0, IsCheckMin, Min0, IsCheckMax, Max0, true, ref Msg0))
                    {
                        box.Focus();
                        return false;
                    }
                }
                if (object0.GetType().FullName == "System.Windows.Forms.TextBox")
                {
                    TextBox box2 = (TextBox) object0;
                    if (!ValidateInt32(box2.Text.Trim(), Name0, IsCheckMin, Min0, IsCheckMax, Max0, true, ref Msg0))
                    {
                        box2.Focus();
                        return false;
                    }
                }
                // Reaching here means any matched control passed, or the object was not one of the
                // two control types.
                return true;
            }

            /// <summary>
            /// Row overload for batch import. Each failing value adds 1 to ProgressF, so the caller
            /// can count failed checks, and sets the row's Result column to "F" and Message column
            /// to the reason.
            /// </summary>
            public static bool ValidateInt32(string Value0, string Name0, bool IsCheckMin, int Min0, bool IsCheckMax, int Max0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg0 = "";
                if (ValidateInt32(Value0, Name0, IsCheckMin, Min0, IsCheckMax, Max0, ref Msg0))
                {
                    return true;
                }
                // Counted as 1M because the counter is a decimal shared with the other row
                // validators.
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg0;
                return false;
            }

            /// <summary>
            /// Silent version: fills Msg without showing any message box.
            /// </summary>
            public static bool ValidateInt32(string Value0, string Name0, bool IsCheckMin, int Min0, bool IsCheckMax, int Max0, ref string Msg0)
            {
                return ValidateInt32(Value0, Name0, IsCheckMin, Min0, IsCheckMax, Max0, false, ref Msg0);
            }

            /// <summary>
            /// Core integer check. Blank text fails with a "must be an integer" message.
            /// Convert.ToInt32 failures on non-integer or out-of-range text are caught with the
            /// same message. The optional bounds are inclusive. With Min0=1 and Max0=10, "0" fails
            /// the minimum, "11" fails the maximum, "5" passes and "5.0" fails conversion.
            /// </summary>
            public static bool ValidateInt32(string Value0, string Name0, bool IsCheckMin, int Min0, bool IsCheckMax, int Max0, bool ShowMsg, ref string Msg0)
            {
                try
                {
                    // The emptiness test runs first so that blank input gets a clear message
                    // without relying on the conversion to throw.
                    if (Value0.Trim().Length == 0)
                    {
                        Msg0 = Name0 + " must be an integer";
                        if (ShowMsg)
                        {
                            LogUtil.Msg.MsgBoxLog(Msg0, LogUtil.Msg.LogType.Warn);
                        }
                        return false;
                    }
                    // Convert.ToInt32 on a string uses the current culture and rejects fractions
                    // and values outside the Int32 range.
                    int num = Convert.ToInt32(Value0.Trim());
                    // The minimum test comes before the maximum test, so a failing value reports
                    // only its first broken bound.
                    if (IsCheckMin && (num < Min0))
                    {
                        Msg0 = Name0 + " must be an integer that is greater then or equal to " + Min0;
                        if (ShowMsg)
                        {
                            LogUtil.Msg.MsgBoxLog(Msg0, LogUtil.Msg.LogType.Warn);
                        }
                        return false;
                    }
                    // Max0 is checked only when IsCheckMax is true, so a caller can set either
                    // bound on its own.
                    if (IsCheckMax && (num > Max0))
                    {
                        Msg0 = Name0 + " must be an integer that is less then or equal to " + Max0;
                        if (ShowMsg)
                        {
                            LogUtil.Msg.MsgBoxLog(Msg0, LogUtil.Msg.LogType.Warn);
                        }
                        return false;
                    }
                    return true;
                }
                catch (Exception)
                {
                    // Any conversion error, including format and overflow, gives the same message,
                    // and the trailing space keeps it apart from the blank-input text.
                    Msg0 = Name0 + " must be an integer. ";
                    if (ShowMsg)
                    {
                        LogUtil.Msg.MsgBoxLog(Msg0, LogUtil.Msg.LogType.Warn);
                    }
                    return false;
                }
            }

            /// <summary>
            /// Control overload of the length check: reads ComboBox or TextBox text, checks it with
            /// the message box on, and focuses the control on failure. Other object types pass.
            /// </summary>
            public static bool _Length(object object0, string Name0, int Min0, int Max0)
            {
                string Msg0 = "";
                string Value0 = "";
                if (object0.GetType().FullName == "System.Windows.Forms.ComboBox")
                {
                    ComboBox box = (ComboBox) object0;
                    if (box.AccessibilityObject.Value != null)
                    {
                        Value0 = box.AccessibilityObject.Value.Trim();
                    }
                    if (!_Length(Value0, Name0, Min0, Max0, true, ref Msg0))
                    {
                        box.Focus();
                        return false;
                    }
                }
                if (object0.GetType().FullName == "System.Windows.Forms.TextBox")
                {
                    TextBox box2 = (TextBox) object0;
                    if (!_Length(box2.Text.Trim(), Name0, Min0, Max0, true, ref Msg0))
                    {
                        box2.Focus();
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Row overload of the length check: a failure adds 1 to ProgressF and writes "F" and
            /// the message into the row.
            /// </summary>
            public static bool _Length(string Value0, string Name0, int Min0, int Max0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg0 = "";
                if (_Length(Value0, Name0, Min0, Max0, ref Msg0))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg0;
                return false;
            }

            /// <summary>
            /// Silent length check that only fills Msg.
            /// </summary>
            public static bool _Length(string Value0, string Name0, int Min0, int Max0, ref string Msg0)
            {
                return _Length(Value0, Name0, Min0, Max0, false, ref Msg0);
            }

            /// <summary>
            /// Core length rule. The trimmed length must lie within Min0 to Max0 inclusive. With
            /// bounds 1 to 4, "" fails, " ABCD " passes once trimmed, and "ABCDE" fails. A Min0 of
            /// 0 lets an empty value pass.
            /// </summary>
            public static bool _Length(string Value0, string Name0, int Min0, int Max0, bool ShowMsg, ref string Msg0)
            {
                // Both bounds are tested against the trimmed text, so spaces around a value never
                // count toward its length.
                if ((Value0.Trim().Length < Min0) || (Value0.Trim().Length > Max0))
                {
                    Msg0 = Name0 + " must be " + Min0.ToString() + " ~ " + Max0.ToString() + " charaters ";
                    if (ShowMsg)
                    {
                        LogUtil.Msg.MsgBoxLog(Msg0, LogUtil.Msg.LogType.Warn);
                    }
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Control overload requiring the text to be Y or N; it warns and focuses the control
            /// on failure.
            /// </summary>
            public static bool ValidateYesNo(object object0, string Name0)
            {
                string Msg0 = "";
                string Value0 = "";
                if (object0.GetType().FullName == "System.Windows.Forms.ComboBox")
                {
                    ComboBox box = (ComboBox) object0;
                    if (box.AccessibilityObject.Value != null)
                    {
                        Value0 = box.AccessibilityObject.Value.Trim();
                    }
                    if (!ValidateYesNo(Value0, Name0, true, ref Msg0))
                    {
                        box.Focus();
                        return false;
                    }
                }
                if (object0.GetType().FullName == "System.Windows.Forms.TextBox")
                {
                    TextBox box2 = (TextBox) object0;
                    if (!ValidateYesNo(box2.Text.Trim(), Name0, true, ref Msg0))
                    {
                        box2.Focus();
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Row overload of the Y/N check, with the same counter and Result and Message columns
            /// as the other row validators.
            /// </summary>
            public static bool ValidateYesNo(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg0 = "";
                if (ValidateYesNo(Value0, Name0, ref Msg0))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg0;
                return false;
            }

            public static bool ValidateYesNo(string Value0, string Name0, ref string Msg0)
            {
                return ValidateYesNo(Value0, Name0, false, ref Msg0);
            }

            /// <summary>
            /// Accepts only an uppercase "Y" or "N" after trimming. Lowercase "y", "Yes" and blank
            /// all fail.
            /// </summary>
            public static bool ValidateYesNo(string Value0, string Name0, bool ShowMsg, ref string Msg0)
            {
                // The comparison is ordinal and case-sensitive, so no culture or letter-case
                // mapping applies.
                if ((Value0.Trim() != "Y") && (Value0.Trim() != "N"))
                {
                    Msg0 = Name0 + " must be Y or N";
                    if (ShowMsg)
                    {
                        LogUtil.Msg.MsgBoxLog(Msg0, LogUtil.Msg.LogType.Warn);
                    }
                    return false;
                }
                return true;
            }

            /// <summary>
            /// The begin and end account patterns both allow 0 to 64 characters, so an empty
            /// pattern is valid.
            /// </summary>
            public static bool AcctPatternBegin(object object0, string Name0)
            {
                return _Length(object0, Name0, 0, 0x40);
            }

            public static bool AcctPatternBegin(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 0, 0x40, ref Msg);
            }

            public static bool AcctPatternEnd(object object0, string Name0)
            {
                return _Length(object0, Name0, 0, 0x40);
            }

            public static bool AcctPatternEnd(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 0, 0x40, ref Msg);
            }

            public static bool Account(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (Account(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool Account(object object0, string Name0)
            {
                string group = Global.ConnData.Group;
                LogUtil.Msg.MsgBoxLog("Check " + Name0 + ". Invalid Group", LogUtil.Msg.LogType.Warn);
                return false;
            }

            public static bool Account(string str0, string Name0, ref string Msg)
            {
                string group = Global.ConnData.Group;
                LogUtil.Msg.MsgBoxLog("Check " + Name0 + ". Invalid Group", LogUtil.Msg.LogType.Warn);
                return false;
            }

            /// <summary>
            /// The domain allows 0 to 16 characters, so it may be left blank.
            /// </summary>
            public static bool ADDomain(object object0, string Name0)
            {
                return _Length(object0, Name0, 0, 0x10);
            }

            public static bool ADDomain(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 0, 0x10, ref Msg);
            }

            /// <summary>
            /// Checks that the price text is made of digits, an optional dot, and 1 to DecimalMax
            /// trailing digits. With DecimalMax=2, "12.34", "12" and ".5" pass, while "12.345",
            /// "12." and "" fail. A DecimalMax below 1 is logged as a setup error and fails without
            /// setting Msg.
            /// </summary>
            public static bool AvgPx(string Value0, string Name0, int DecimalMax, bool ShowMsg, ref string Msg0)
            {
                // This guard keeps the quantifier below from becoming {1,0}, which would be an
                // invalid pattern.
                if (DecimalMax < 1)
                {
                    Global.loggerLog.Error("Verify " + Name0 + " Error1");
                    return false;
                }
                // Because the leading [0-9]* can give back digits, a value with no dot passes
                // whenever it has at least one digit. The limit therefore applies only to digits
                // after a dot.
                Regex regex = new Regex("^[0-9]*\\.?[0-9]{1," + DecimalMax.ToString() + "}$");
                if (!regex.IsMatch(Value0))
                {
                    Msg0 = Name0 + " , decimal must less than " + DecimalMax + " digits";
                    if (ShowMsg)
                    {
                        LogUtil.Msg.MsgBoxLog(Msg0, LogUtil.Msg.LogType.Warn);
                    }
                    return false;
                }
                return true;
            }

            public static bool BKNO(object object0, string Name0)
            {
                string group = Global.ConnData.Group;
                LogUtil.Msg.MsgBoxLog("Check " + Name0 + ". Invalid Group", LogUtil.Msg.LogType.Warn);
                return false;
            }

            public static bool BKNO(string str0, string Name0, ref string Msg)
            {
                string group = Global.ConnData.Group;
                LogUtil.Msg.MsgBoxLog("Check " + Name0 + ". Invalid Group", LogUtil.Msg.LogType.Warn);
                return false;
            }

            /// <summary>
            /// The broker ID must be 1 to 4 characters, so blank values fail.
            /// </summary>
            public static bool BrokerID(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 4);
            }

            public static bool BrokerID(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (BrokerID(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool BrokerID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 4, ref Msg);
            }

            /// <summary>
            /// The client code allows 0 to 5 characters, so it is optional.
            /// </summary>
            public static bool ClientCode(object object0, string Name0)
            {
                return _Length(object0, Name0, 0, 5);
            }

            public static bool ClientCode(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (ClientCode(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool ClientCode(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 0, 5, ref Msg);
            }

            /// <summary>
            /// The company ID must be 1 to 32 characters.
            /// </summary>
            public static bool CompID(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x20);
            }

            public static bool CompID(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (CompID(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool CompID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x20, ref Msg);
            }

            /// <summary>
            /// The company name must be 1 to 32 characters, the same bounds as the company ID.
            /// </summary>
            public static bool CompName(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x20);
            }

            public static bool CompName(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (CompName(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool CompName(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x20, ref Msg);
            }

            /// <summary>
            /// The company sub ID must be 1 to 16 characters.
            /// </summary>
            public static bool CompSubID(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x10);
            }

            public static bool CompSubID(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (CompSubID(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool CompSubID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x10, ref Msg);
            }

            /// <summary>
            /// The condition text allows 0 to 32 characters and has only a control overload.
            /// </summary>
            public static bool Condition(object object0, string Name0)
            {
                return _Length(object0, Name0, 0, 0x20);
            }

            /// <summary>
            /// The config ID must be 1 to 16 characters; its row overload marks the row "F" on
            /// failure.
            /// </summary>
            public static bool ConfigID(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x10);
            }

            public static bool ConfigID(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (ConfigID(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool ConfigID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x10, ref Msg);
            }

            /// <summary>
            /// The console ID must be 1 to 16 characters.
            /// </summary>
            public static bool ConsoleID(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x10);
            }

            public static bool ConsoleID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x10, ref Msg);
            }

            /// <summary>
            /// The customer account must be 1 to 32 characters.
            /// </summary>
            public static bool CustAcct(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x20);
            }

            public static bool CustAcct(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (CustAcct(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool CustAcct(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x20, ref Msg);
            }

            /// <summary>
            /// The deliver-to company ID allows 0 to 16 characters and may be blank.
            /// </summary>
            public static bool DeliverToCompID(object object0, string Name0)
            {
                return _Length(object0, Name0, 0, 0x10);
            }

            public static bool DeliverToCompID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 0, 0x10, ref Msg);
            }

            /// <summary>
            /// The deliver-to company name allows 0 to 32 characters.
            /// </summary>
            public static bool DeliverToCompName(object object0, string Name0)
            {
                return _Length(object0, Name0, 0, 0x20);
            }

            public static bool DeliverToCompName(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 0, 0x20, ref Msg);
            }

            /// <summary>
            /// The dummy account allows 0 to 32 characters.
            /// </summary>
            public static bool DummyAccount(object object0, string Name0)
            {
                return _Length(object0, Name0, 0, 0x20);
            }

            public static bool DummyAccount(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 0, 0x20, ref Msg);
            }

            /// <summary>
            /// The exchange must be 1 to 8 characters.
            /// </summary>
            public static bool Exchange(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 8);
            }

            public static bool Exchange(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 8, ref Msg);
            }

            /// <summary>
            /// The ID source allows 0 to 10 characters.
            /// </summary>
            public static bool IDSource(object object0, string Name0)
            {
                return _Length(object0, Name0, 0, 10);
            }

            public static bool IDSource(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 0, 10, ref Msg);
            }

            public static bool LastShares(object object0, string Name0)
            {
                string group = Global.ConnData.Group;
                LogUtil.Msg.MsgBoxLog("Check " + Name0 + ". Invalid Group", LogUtil.Msg.LogType.Warn);
                return false;
            }

            /// <summary>
            /// The branch-authority memo allows 0 to 64 characters.
            /// </summary>
            public static bool MEMO_tbBrhAuth(object object0, string Name0)
            {
                return _Length(object0, Name0, 0, 0x40);
            }

            public static bool MEMO_tbBrhAuth(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 0, 0x40, ref Msg);
            }

            /// <summary>
            /// The on-behalf-of company ID must be 1 to 16 characters.
            /// </summary>
            public static bool OnBehalfOfCompID(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x10);
            }

            public static bool OnBehalfOfCompID(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (OnBehalfOfCompID(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool OnBehalfOfCompID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x10, ref Msg);
            }

            /// <summary>
            /// The on-behalf-of sub ID must be 1 to 32 characters.
            /// </summary>
            public static bool OnBehalfOfSubID(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x20);
            }

            public static bool OnBehalfOfSubID(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (OnBehalfOfSubID(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool OnBehalfOfSubID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x20, ref Msg);
            }

            /// <summary>
            /// The OPR value must be 1 to 16 characters.
            /// </summary>
            public static bool OPR(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x10);
            }

            public static bool OPR(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x10, ref Msg);
            }

            /// <summary>
            /// The order ID must be 1 to 10 characters.
            /// </summary>
            public static bool OrderID(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 10);
            }

            public static bool OrderID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 10, ref Msg);
            }

            /// <summary>
            /// The password length must be 1 to 16 characters after trimming; only length is
            /// checked, not content.
            /// </summary>
            public static bool PWD(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x10);
            }

            public static bool PWD(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x10, ref Msg);
            }

            /// <summary>
            /// The QFII number must be 1 to 32 characters.
            /// </summary>
            public static bool QFIINo(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x20);
            }

            public static bool QFIINo(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (QFIINo(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool QFIINo(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x20, ref Msg);
            }

            /// <summary>
            /// The QFII name must be 1 to 64 characters.
            /// </summary>
            public static bool QFIIName(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x40);
            }

            /// <summary>
            /// C1FlexGrid Row version of the row overload: it writes "F" and the message into the
            /// grid row's Result and Message columns by name and adds 1 to ProgressF.
            /// </summary>
            public static bool QFIIName(string Value0, string Name0, ref decimal ProgressF, ref Row dr)
            {
                string Msg = "";
                if (QFIIName(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            /// <summary>
            /// DataRow version of the same QFII name check, with the same counter and Result and
            /// Message updates.
            /// </summary>
            public static bool QFIIName(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (QFIIName(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool QFIIName(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x40, ref Msg);
            }

            /// <summary>
            /// The risk rule must be 1 to 16 characters.
            /// </summary>
            public static bool RiskRule(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x10);
            }

            /// <summary>
            /// The sales ID allows 0 to 7 characters, so it may be blank.
            /// </summary>
            public static bool SalesID(object object0, string Name0)
            {
                return _Length(object0, Name0, 0, 7);
            }

            public static bool SalesID(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (SalesID(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool SalesID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 0, 7, ref Msg);
            }

            /// <summary>
            /// The security exchange allows 0 to 8 characters, unlike Exchange, which requires at
            /// least one.
            /// </summary>
            public static bool SecurityExchange(object object0, string Name0)
            {
                return _Length(object0, Name0, 0, 8);
            }

            public static bool SecurityExchange(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 0, 8, ref Msg);
            }

            /// <summary>
            /// The sender company ID must be 1 to 16 characters.
            /// </summary>
            public static bool SenderCompID(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x10);
            }

            public static bool SenderCompID(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (SenderCompID(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool SenderCompID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x10, ref Msg);
            }

            /// <summary>
            /// The sender sub ID must be 1 to 32 characters.
            /// </summary>
            public static bool SenderSubID(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x20);
            }

            public static bool SenderSubID(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (SenderSubID(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool SenderSubID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x20, ref Msg);
            }

            /// <summary>
            /// Same 0 to 7 character bounds as SalesID.
            /// </summary>
            public static bool SS_SalesID(object object0, string Name0)
            {
                return _Length(object0, Name0, 0, 7);
            }

            public static bool SS_SalesID(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (SS_SalesID(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool SS_SalesID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 0, 7, ref Msg);
            }

            /// <summary>
            /// The stock ID must be 1 to 6 characters.
            /// </summary>
            public static bool StockID(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 6);
            }

            public static bool StockID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 6, ref Msg);
            }

            /// <summary>
            /// The target company ID must be 1 to 16 characters.
            /// </summary>
            public static bool TargetCompID(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x10);
            }

            public static bool TargetCompID(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x10, ref Msg);
            }

            /// <summary>
            /// The trader name must be 1 to 32 characters.
            /// </summary>
            public static bool TraderName(object object0, string Name0)
            {
                return _Length(object0, Name0, 1, 0x20);
            }

            public static bool TraderName(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (TraderName(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            public static bool TraderName(string str0, string Name0, ref string Msg)
            {
                return _Length(str0, Name0, 1, 0x20, ref Msg);
            }

            /// <summary>
            /// Row overload for this flag: the value must be an uppercase Y or N, and a failure
            /// marks the row "F" and adds 1 to ProgressF.
            /// </summary>
            public static bool TscdCheckYN(string Value0, string Name0, ref decimal ProgressF, ref DataRow dr)
            {
                string Msg = "";
                if (TscdCheckYN(Value0, Name0, ref Msg))
                {
                    return true;
                }
                ProgressF += 1M;
                dr["Result"] = "F";
                dr["Message"] = Msg;
                return false;
            }

            /// <summary>
            /// Sends the control straight to ValidateYesNo, so the same case-sensitive Y/N rule and
            /// focus-on-failure apply.
            /// </summary>
            public static bool TscdCheckYN(object object0, string Name0)
            {
                return ValidateYesNo(object0, Name0);
            }

            public static bool TscdCheckYN(string str0, string Name0, ref string Msg)
            {
                return ValidateYesNo(str0, Name0, ref Msg);
            }
        }
    }
}
