using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Data;
using C1.Win.C1FlexGrid;

using System.Runtime.Serialization.Formatters.Binary;


using System.Xml;
using NLog;

namespace FIXOMS.util
{
    /// <summary>
    /// Only static members; every piece of shared state it reads or writes lives in Global.
    /// </summary>
    public class PersistenceHelper
    {
        /// <summary>
        /// Chooses how dtStore_Grid merges a grid into its layout table. Default rebuilds the row
        /// set and the D-prefixed columns. User only refreshes rows that already exist.
        /// </summary>
        public enum StoreType
        {
            User,
            Default
        }

        #region For Form Size

        /// <summary>
        /// Moves the form to the screen origin and sets a fixed size picked by a one-character
        /// code. Any code other than '1' to '5' gives 800x600; for example '4' gives 600x400.
        /// </summary>
        public static void FormConfigDefault(Form Form0, char type)
        {
            Form0.Top = 0;
            Form0.Left = 0;
            switch (type)
            {
                case '1':
                    Form0.Width = 1028;
                    Form0.Height = 735;
                    break;
                case '2':
                    Form0.Width = 1000;
                    Form0.Height = 640;
                    break;
                case '3':
                    Form0.Width = 900;
                    Form0.Height = 600;
                    break;
                case '4':
                    Form0.Width = 600;
                    Form0.Height = 400;
                    break;
                case '5':
                    Form0.Width = 1000;
                    Form0.Height = 500;
                    break;
                default:
                    Form0.Width = 800;
                    Form0.Height = 600;
                    break;
            }
        }

        /// <summary>
        /// Applies a saved Width and Height from the table. The values are read through ToString
        /// and int.Parse, so they may be stored as int (as FormConfigStore does) or as numeric
        /// strings.
        /// </summary>
        public static void FormConfigLoad(Hashtable HT0, Form Form0)
        {
            try
            {
                // A null form is ignored; a null table throws inside the try and is silently
                // swallowed.
                if (Form0 == null)
                {
                    return;
                }
                int tmpWidth = 0, tmpHeight = 0;

                if (HT0.Contains("Width"))
                {
                    tmpWidth = int.Parse(HT0["Width"].ToString());
                    // Values under 100 are ignored and the form keeps its current size, e.g. a
                    // stored Width of 50 leaves the width unchanged, while 640 is applied.
                    if (tmpWidth >= 100)
                        Form0.Width = tmpWidth;
                    
                }
                // If the Width value fails to parse, the exception skips this block too, so
                // neither dimension changes.
                if (HT0.Contains("Height"))
                {
                    tmpHeight = int.Parse(HT0["Height"].ToString());
                    if (tmpHeight >= 100)
                        Form0.Height = tmpHeight;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Records the form size into the table, which the caller then persists, e.g. with
        /// binStore.
        /// </summary>
        public static void FormConfigStore(Hashtable HT0, Form Form0)
        {

            try
            {
                // Only a Normal window is recorded, so a maximized or minimized form never
                // overwrites the last normal size.
                if (Form0.WindowState == FormWindowState.Normal)
                {
                    HT0["Width"] = Form0.Width;
                    HT0["Height"] = Form0.Height;
                }

            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region For DataTable Store 
        /// <summary>
        /// Merges the grid's columns into the layout table and then serializes the whole table to
        /// Path0. The order matters because binStore writes whatever dt0 holds at that moment.
        /// </summary>
        public static void dtbinStore(DataTable dt0, C1FlexGrid c1FlexGrid0, PersistenceHelper.StoreType StoreType0, string Path0)
        {
            dtStore_Grid(ref dt0, c1FlexGrid0, StoreType0);
            binStore(Path0, dt0);
        }

        #endregion
        #region For Object&DataTable Load/Store

        /// <summary>
        /// Creates or truncates the file and writes object0 with BinaryFormatter. There is no try
        /// here, so I/O and serialization exceptions reach the caller; in this file that is the
        /// catch of a SaveToFile_* method, which then skips the files after the failing one.
        /// </summary>
        public static void binStore(string path0, object object0)
        {

            FileStream fs = File.Create(path0);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(fs, object0);
            fs.Close();

        }
        /// <summary>
        /// 反序列化Object,回傳Object
        /// </summary>
        /// <param name="path0">要載入的檔案位置</param>
        /// <returns>如果有回應null</returns>
        public static object binLoad(string path0)
        {
            // Returns null both when the file is missing and when reading fails; failures are
            // logged at Info level only.
            object tmpObject = null;
            try
            {
                if (File.Exists(path0))
                {
                    FileStream fs = File.OpenRead(path0);
                    BinaryFormatter bf = new BinaryFormatter();
                    tmpObject = bf.Deserialize(fs);
                    fs.Close();

                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[Store] " + ex.ToString());
            }
            return tmpObject;
        }


        /// <summary>
        /// Returns an empty Hashtable instead of null whenever the file is missing or unreadable,
        /// so callers can call Contains on the result directly.
        /// </summary>
        public static Hashtable binLoad_HT(string path0)
        {
            Hashtable tmpObject = new Hashtable();
            try
            {
                if (File.Exists(path0))
                {
                    FileStream fs = File.OpenRead(path0);
                    BinaryFormatter bf = new BinaryFormatter();
                    // If the stream holds something other than a Hashtable, the cast throws before
                    // assignment, so the empty table created above is returned.
                    tmpObject = (Hashtable)bf.Deserialize(fs);
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[Store] " + ex.ToString());
            }
            return tmpObject;
        }


        /// <summary>
        /// 傳入路徑 path0
        /// 反序列化 DataTable
        /// 回傳 DataTable
        /// </summary>
        public static DataTable binLoad_Dt(string path0)
        {
            // Gives an empty DataTable when the file is missing or zero-length. An exception skips
            // the null check inside the try, so a failed read returns null.
            DataTable TmpDt = null;
            try
            {
                if (File.Exists(path0))
                {
                    FileStream fs = File.OpenRead(path0);
                    BinaryFormatter bf = new BinaryFormatter();
                    // A zero-length file is skipped because BinaryFormatter cannot deserialize an
                    // empty stream.
                    if (fs.Length != 0)
                        TmpDt = (DataTable)bf.Deserialize(fs);
                    fs.Close();
                }
                if (TmpDt == null)
                {
                    TmpDt = new DataTable();
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[Store] path0" + path0 + " :" + ex.ToString());
            }
            return TmpDt;
        }

        /// <summary>
        /// 傳入路徑 path0
        /// 反序列化 Int32
        /// 回傳 Int32
        /// </summary>
        public static int binLoad_Int32(string path0)
        {
            // Returns 0 when the file is missing or unreadable.
            int tmpV = 0;
            try
            {
                if (File.Exists(path0))
                {
                    FileStream fs = File.OpenRead(path0);
                    BinaryFormatter bf = new BinaryFormatter();
                    // Unboxing needs the stored object to be exactly Int32. A file holding a boxed
                    // Int64 throws InvalidCastException here and yields 0.
                    tmpV = (int)bf.Deserialize(fs);
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[Store] " + ex.ToString());
            }
            return tmpV;
        }

        /// <summary>
        /// 傳入路徑 path0
        /// 反序列化 Int64
        /// 回傳 Int64
        /// </summary>
        public static Int64 binLoad_Int64(string path0)
        {
            // Same pattern as binLoad_Int32. A file written from an Int32 fails this unboxing cast
            // and returns 0.
            Int64 tmpV = 0;
            try
            {
                if (File.Exists(path0))
                {
                    FileStream fs = File.OpenRead(path0);
                    BinaryFormatter bf = new BinaryFormatter();
                    tmpV = (Int64)bf.Deserialize(fs);
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[Store] " + ex.ToString());
            }
            return tmpV;
        }

        /// <summary>
        /// Merges a grid's column attributes into dt0. Rows.Find needs dt0 to have a primary key on
        /// the Name column; without one, Find throws and the exception is only logged.
        /// </summary>
        public static void dtStore_Grid(ref DataTable dt0, C1FlexGrid c1FlexGrid0, StoreType StoreType0)
        {

            try
            {
                DataRow[] drs;
                DataRow dr;
                // Default mode treats the grid as the full set of columns. Each row also gets its
                // DCaption/DWidth/DVisible/DIndex refreshed from the grid.
                if (StoreType0 == StoreType.Default)
                {

                    if (dt0.Rows.Count > 0)
                    {
                        //用來確認是否有要刪掉的
                        for (int i = 0; i < dt0.Rows.Count; i++)
                        {
                            // DIndex = -1 flags every existing row; rows whose column is still in
                            // the grid get a real DIndex below, so any row still at -1 afterwards
                            // has no matching grid column.
                            dt0.Rows[i]["DIndex"] = -1;
                        }
                    }
                    //【將各個Grid的屬性記錄到DataTable】
                    for (int i = 0; i < c1FlexGrid0.Cols.Count; i++)
                    {
                        dr = dt0.Rows.Find(new object[] { c1FlexGrid0.Cols[i].Name });
                        if (dr == null)
                        {
                            // A new column gets its user fields (Caption, Width, Visible, Index)
                            // seeded from the grid. Existing rows keep their user fields and only
                            // have the D-prefixed fields overwritten below.
                            dr = dt0.NewRow();
                            dr["Name"] = c1FlexGrid0.Cols[i].Name;
                            dr["Caption"] = c1FlexGrid0.Cols[i].Caption;
                            dr["Width"] = c1FlexGrid0.Cols[i].Width;
                            dr["Visible"] = c1FlexGrid0.Cols[i].Visible;
                            dr["Index"] = c1FlexGrid0.Cols[i].Index;
                            if (dr.RowState == DataRowState.Detached)
                            {
                                dt0.Rows.Add(dr);
                            }
                        }
                        dr["DCaption"] = c1FlexGrid0.Cols[i].Caption;
                        dr["DWidth"] = c1FlexGrid0.Cols[i].Width;
                        dr["DVisible"] = c1FlexGrid0.Cols[i].Visible;
                        dr["DIndex"] = c1FlexGrid0.Cols[i].Index;
                    }

                    //刪除不必要
                    drs = dt0.Select("DIndex=-1");
                    if (drs.Length > 0)
                    {
                        for (int i = drs.Length - 1; i >= 0; i--)
                        {
                            dt0.Rows.Remove(drs[i]);
                        }
                    }

                    //進行順序修改
                    drs = dt0.Select("", "Index");
                    if (drs.Length > 0)
                    {
                        for (int i = 0; i < drs.Length; i++)
                        {
                            drs[i]["Index"] = i;
                        }
                    }

                }
                else if (StoreType0 == StoreType.User)
                {
                    //更新DataTable:如果DataTbale的有內容，要以AccessFile為主，如此可以避免Gird內容跳動
                    for (int i = 0; i < c1FlexGrid0.Cols.Count; i++)
                    {
                        dr = dt0.Rows.Find(new object[] { c1FlexGrid0.Cols[i].Name });
                        if (dr != null)
                        {
                            dr["Caption"] = c1FlexGrid0.Cols[i].Caption;
                            dr["Width"] = c1FlexGrid0.Cols[i].Width;
                            dr["Index"] = c1FlexGrid0.Cols[i].Index;
                            dr["Visible"] = c1FlexGrid0.Cols[i].Visible;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info(ex.ToString());
            }
        }


        /// <summary>
        /// 把DataTable的Grid設定載入
        /// </summary>
        public static void dtLoad_Grid(DataTable dt0, C1FlexGrid c1FlexGrid0)
        {

            try
            {
                // The view is sorted by Index and shows current rows only. Moving columns in
                // ascending Index order lets each Move place its column at the final target
                // position.
                DataView masterView = new DataView(dt0, "", "Index", DataViewRowState.CurrentRows);
                if (masterView.Count > 0)
                {
                    // Captured before the loop and used as the valid range for Move. With 10 grid
                    // columns, an Index of 12 is skipped and that column keeps its current
                    // position.
                    int Col_Count = c1FlexGrid0.Cols.Count;
                    int tmpIndex = 0;
                    for (int i = 0; i < masterView.Count; i++)
                    {
                        string tmpColName = masterView[i]["Name"].ToString();
                        // Rows for columns the grid no longer has are removed from dt0. Delete
                        // plus AcceptChanges takes the row out of the table, and the row drops out
                        // of the CurrentRows view.
                        if (c1FlexGrid0.Cols[tmpColName] == null)//看現在的grid有沒有此col
                        {
                            DataRow tmpRow = masterView[i].Row;
                            masterView[i].Delete();
                            tmpRow.AcceptChanges();
                            // The next row has shifted into position i, so i is stepped back to
                            // revisit it.
                            i--;
                            continue;
                        }

                        c1FlexGrid0.Cols[tmpColName].Width = (int)masterView[i]["Width"];
                        c1FlexGrid0.Cols[tmpColName].Visible = (bool)masterView[i]["Visible"];
                        tmpIndex = (int)masterView[i]["Index"];
                        // Negative or out-of-range Index values leave the column where it is;
                        // width and visibility are still applied above.
                        if (tmpIndex >= 0 && tmpIndex < Col_Count)// 如果沒有此行此值==-1
                        {
                            c1FlexGrid0.Cols[tmpColName].Move((int)masterView[i]["Index"]);
                        }

                    }
                }
            }
            catch (Exception e)
            {
                Global.loggerLog.Info(e.ToString());
            }
        }
        #endregion
        #region For Option / ComID 的關聯設定
        /// <summary>
        /// Replaces the contents of Global.DtOptCompIDSetting with the tab-separated lines of
        /// FilePath, which is the format Store_CompID writes.
        /// </summary>
        public static void Load_CompID(string FilePath, bool PopMsg)
        {
            try
            {
                // A missing file returns before the clear, so the rows already in memory are kept.
                if (!File.Exists(FilePath))
                {
                    return;
                }

                Global.DtOptCompIDSetting.Rows.Clear();

                using (StreamReader sr = new StreamReader(FilePath))
                {
                    string sLine;
                    while ((sLine = sr.ReadLine()) != null)
                    {
                        string[] SplitLine = sLine.Split(Global.charTab);
                        // Lines with fewer than two fields, including blank lines, are skipped.
                        // Fields after the second are ignored. For example, "A1\tB2\tx" adds
                        // ("A1", "B2").
                        if (SplitLine.Length > 1)
                        {
                            // Any exception, such as a constraint failure from Rows.Add, stops the
                            // read; rows added so far stay, and AcceptChanges below is skipped.
                            Global.DtOptCompIDSetting.Rows.Add(new object[] { SplitLine[0].ToString(), SplitLine[1].ToString() });
                        }
                    }

                }
                // Marks the loaded rows Unchanged so they count as the baseline rather than
                // pending additions.
                Global.DtOptCompIDSetting.AcceptChanges();
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[util-user][LoadOptionCompID] " + ex.ToString());
            }
        }
        /// <summary>
        /// Overwrites FilePath with one "OptionID&lt;tab&gt;CompID" line per current row, sorted by
        /// OptionID; this round-trips with Load_CompID. The writer is kept in
        /// Global.twOptionCompID. There is no try, so file errors propagate to the caller.
        /// </summary>
        public static void Store_CompID(string FilePath)
        {
            Global.twOptionCompID = TextWriter.Synchronized(File.CreateText(FilePath));
            DataView masterView = new DataView(Global.DtOptCompIDSetting, "", "OptionID", DataViewRowState.CurrentRows);

            for (int i = 0; i < masterView.Count; i++)
            {
                Global.twOptionCompID.WriteLine(masterView[i]["OptionID"].ToString() + Global.strTab + masterView[i]["CompID"].ToString());
            }
            Global.twOptionCompID.Flush();
            Global.twOptionCompID.Close();
        }
        #endregion
        #region For Setting

        /// <summary>
        /// Reloads the binary setting tables. A table whose file is missing or unreadable comes
        /// back empty rather than null.
        /// </summary>
        public static void LoadFrFile_Setting()
        {
            try
            {
                Global.HTMain_Setting = binLoad_HT(Global.P2_Main_Setting);
                Global.HTRejectMsg_Setting = binLoad_HT(Global.P2_RejectMsg_Setting);
                if (Global.HTRejectMsg_Setting.Contains("AutoPop"))
                {
                    // bool.Parse accepts only "True"/"False" text (case-insensitive). Any other
                    // value throws, and the three tables loaded after this line are not refreshed
                    // and keep their previous contents.
                    F100.RejectMsg.AutoPop = bool.Parse(Global.HTRejectMsg_Setting["AutoPop"].ToString());
                }

                Global.HTOrderManual_Setting = binLoad_HT(Global.P2_OrderManual_Setting);
                Global.HTPosLong_Setting = binLoad_HT(Global.P2_PosLong_Setting);
                Global.HTPosShort_Setting = binLoad_HT(Global.P2_PosShort_Setting);


            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[util-user][LoadFrFile_Setting] " + ex.ToString());
            }
        }

        /// <summary>
        /// Writes the setting tables in sequence; if one binStore throws, the later files are not
        /// written. HTOrderPreAutoMark_Setting is saved as string-only XML through Serial.HT_2_XML
        /// rather than BinaryFormatter.
        /// </summary>
        public static void SaveToFile_Setting()
        {
            try
            {
                binStore(Global.P2_Main_Setting, Global.HTMain_Setting);
                binStore(Global.P2_RejectMsg_Setting, Global.HTRejectMsg_Setting);

                binStore(Global.P2_PosLong_Setting, Global.HTPosLong_Setting);
                binStore(Global.P2_PosShort_Setting, Global.HTPosShort_Setting);

                PersistenceHelper.Serial.HT_2_XML(Global.P21_OrderPreAutoMark_Setting, Global.HTOrderPreAutoMark_Setting);

            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[util-user][SaveToFile_Setting] " + ex.ToString());
            }
        }
        /// <summary>
        /// Has no try. binLoad_HT already absorbs missing or unreadable files, and path globals
        /// whose key is absent keep their current value.
        /// </summary>
        public static void LoadFrFile_AppPath()
        {

            Global.HTAppPath_Setting = binLoad_HT(Global.P2_AppPath_Setting);
            if (Global.HTAppPath_Setting.Contains("PathNotepad"))
            {
                Global.P03_App_Notepad = Global.HTAppPath_Setting["PathNotepad"].ToString();
            }
            if (Global.HTAppPath_Setting.Contains("PathOfficeExcel"))
            {
                Global.P03_App_OfficeExcel = Global.HTAppPath_Setting["PathOfficeExcel"].ToString();
            }

        }
        /// <summary>
        /// Copies the current paths into the table before storing, so the file always holds both
        /// keys after a successful save.
        /// </summary>
        public static void SaveToFile_AppPath()
        {
            try
            {
                Global.HTAppPath_Setting["PathNotepad"] = Global.P03_App_Notepad;
                Global.HTAppPath_Setting["PathOfficeExcel"] = Global.P03_App_OfficeExcel;
                binStore(Global.P2_AppPath_Setting, Global.HTAppPath_Setting);

            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[util-user][SaveToFile_Setting] " + ex.ToString());
            }
        }

        /// <summary>
        /// Each flag is overwritten only when its key exists. Values saved by SaveToFile_AutoPop
        /// are boxed bools whose ToString gives "True"/"False", which bool.Parse reads back. A
        /// parse failure stops the remaining keys and the second table.
        /// </summary>
        public static void LoadFrFile_AutoPop()
        {
            try
            {

                Global.HTAutoPopRejectMsg_Setting = binLoad_HT(Global.P21_AutoPopRejectMsg_Setting);
                if (Global.HTAutoPopRejectMsg_Setting.Contains("DK"))
                { Global.AutoPopRj.DK = bool.Parse(Global.HTAutoPopRejectMsg_Setting["DK"].ToString()); }
                if (Global.HTAutoPopRejectMsg_Setting.Contains("DMA"))
                { Global.AutoPopRj.DMA = bool.Parse(Global.HTAutoPopRejectMsg_Setting["DMA"].ToString()); }
                if (Global.HTAutoPopRejectMsg_Setting.Contains("EDA"))
                { Global.AutoPopRj.EDA = bool.Parse(Global.HTAutoPopRejectMsg_Setting["EDA"].ToString()); }

                Global.HTAutoPopOrdManual_Setting = binLoad_HT(Global.P21_AutoPopOrdManual_Setting);
                if (Global.HTAutoPopOrdManual_Setting.Contains("S_6_PC"))
                { Global.AutoPopM.S_6_PC = bool.Parse(Global.HTAutoPopOrdManual_Setting["S_6_PC"].ToString()); }
                if (Global.HTAutoPopOrdManual_Setting.Contains("S_A_PN"))
                { Global.AutoPopM.S_A_PN = bool.Parse(Global.HTAutoPopOrdManual_Setting["S_A_PN"].ToString()); }
                if (Global.HTAutoPopOrdManual_Setting.Contains("S_E_PR"))
                { Global.AutoPopM.S_E_PR = bool.Parse(Global.HTAutoPopOrdManual_Setting["S_E_PR"].ToString()); }
                if (Global.HTAutoPopOrdManual_Setting.Contains("S_8_Rj"))
                { Global.AutoPopM.S_8_Rj = bool.Parse(Global.HTAutoPopOrdManual_Setting["S_8_Rj"].ToString()); }


            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[util-user][LoadFrFile_AutoPop] " + ex.ToString());
            }
        }
        /// <summary>
        /// Stores each flag as a boxed bool under its field name, then writes each table to its own
        /// file; a failure in the first binStore skips the second region.
        /// </summary>
        public static void SaveToFile_AutoPop()
        {
            try
            {
                #region AutoPopRejectMsg
                Global.HTAutoPopRejectMsg_Setting["DK"] = Global.AutoPopRj.DK;
                Global.HTAutoPopRejectMsg_Setting["DMA"] = Global.AutoPopRj.DMA;
                Global.HTAutoPopRejectMsg_Setting["EDA"] = Global.AutoPopRj.EDA;
                binStore(Global.P21_AutoPopRejectMsg_Setting, Global.HTAutoPopRejectMsg_Setting);
                #endregion

                #region AutoPopOrdManual

                Global.HTAutoPopOrdManual_Setting["S_6_PC"] = Global.AutoPopM.S_6_PC;
                Global.HTAutoPopOrdManual_Setting["S_A_PN"] = Global.AutoPopM.S_A_PN;
                Global.HTAutoPopOrdManual_Setting["S_E_PR"] = Global.AutoPopM.S_E_PR;
                Global.HTAutoPopOrdManual_Setting["S_8_Rj"] = Global.AutoPopM.S_8_Rj;

                binStore(Global.P21_AutoPopOrdManual_Setting, Global.HTAutoPopOrdManual_Setting);
                #endregion


            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[util-user][SaveToFile_AutoPop] " + ex.ToString());
            }
        }

        /// <summary>
        /// Sets the built-in sound choices. Only the four SoundM entries set inside the switch
        /// depend on Global.ConnData.Group; every other field gets the same value for all groups.
        /// </summary>
        public static void LoadDefault2Global_Sound()
        {
            Global.SoundRj.DK = sound.SoundKind.None;
            Global.SoundPre.S_8_Rjd = sound.SoundKind.Ding;
            Global.SoundPre.S_CRRjd = sound.SoundKind.Ding;
            Global.SoundD.S_1_PF = sound.SoundKind.None;
            Global.SoundD.S_2_Fill = sound.SoundKind.None;
            Global.SoundD.S_8_Rjd = sound.SoundKind.Error;
            Global.SoundD.S_CRRjd = sound.SoundKind.Error;
            switch (Global.ConnData.Group)
            {
                case "TW":
                    Global.SoundM.S_A_PN = sound.SoundKind.Ambulance;
                    Global.SoundM.S_6_PC = sound.SoundKind.Ambulance;
                    Global.SoundM.S_E_PR = sound.SoundKind.Ambulance;
                    Global.SoundM.S_3_Done = sound.SoundKind.Notify;
                    break;
                case "DC":
                case "FE":
                    Global.SoundM.S_A_PN = sound.SoundKind.Telephone;
                    Global.SoundM.S_6_PC = sound.SoundKind.Telephone;
                    Global.SoundM.S_E_PR = sound.SoundKind.Telephone;
                    Global.SoundM.S_3_Done = sound.SoundKind.Telephone;
                    break;
                case "HK":
                    Global.SoundM.S_A_PN = sound.SoundKind.Airplane;
                    Global.SoundM.S_6_PC = sound.SoundKind.Airplane;
                    Global.SoundM.S_E_PR = sound.SoundKind.Airplane;
                    Global.SoundM.S_3_Done = sound.SoundKind.None;
                    break;
                // Any group value not listed uses Ambulance for these three entries with no sound
                // for S_3_Done; this is the same as "TW" except for S_3_Done.
                default:
                    Global.SoundM.S_A_PN = sound.SoundKind.Ambulance;
                    Global.SoundM.S_6_PC = sound.SoundKind.Ambulance;
                    Global.SoundM.S_E_PR = sound.SoundKind.Ambulance;
                    Global.SoundM.S_3_Done = sound.SoundKind.None;
                    break;
            }
            Global.SoundM.S_1_PF = sound.SoundKind.None;
            Global.SoundM.S_2_Fill = sound.SoundKind.None;
            Global.SoundM.S_8_Rjd = sound.SoundKind.Error;
            Global.SoundM.S_CRRjd = sound.SoundKind.Error;
            Global.SoundPosLong.S_Modify = sound.SoundKind.None;
            Global.SoundPosShort.S_Modify = sound.SoundKind.None;
            Global.SoundMLCWarn.S_NewData = sound.SoundKind.Notify;
            Global.SoundAllocation.S_NewData = sound.SoundKind.Notify;
        }
        /// <summary>
        /// Sets the same sound fields as LoadDefault2Global_Sound, each to SoundKind.None.
        /// </summary>
        public static void LoadNone2Global_Sound()
        {

            Global.SoundRj.DK = sound.SoundKind.None;
            Global.SoundPre.S_8_Rjd = sound.SoundKind.None;
            Global.SoundPre.S_CRRjd = sound.SoundKind.None;
            Global.SoundD.S_1_PF = sound.SoundKind.None;
            Global.SoundD.S_2_Fill = sound.SoundKind.None;
            Global.SoundD.S_8_Rjd = sound.SoundKind.None;
            Global.SoundD.S_CRRjd = sound.SoundKind.None;
            Global.SoundM.S_A_PN = sound.SoundKind.None;
            Global.SoundM.S_6_PC = sound.SoundKind.None;
            Global.SoundM.S_E_PR = sound.SoundKind.None;
            Global.SoundM.S_3_Done = sound.SoundKind.None;
            Global.SoundM.S_1_PF = sound.SoundKind.None;
            Global.SoundM.S_2_Fill = sound.SoundKind.None;
            Global.SoundM.S_8_Rjd = sound.SoundKind.None;
            Global.SoundM.S_CRRjd = sound.SoundKind.None;
            Global.SoundPosLong.S_Modify = sound.SoundKind.None;
            Global.SoundPosShort.S_Modify = sound.SoundKind.None;
            Global.SoundMLCWarn.S_NewData = sound.SoundKind.None;
            Global.SoundAllocation.S_NewData = sound.SoundKind.None;
        }

        /// <summary>
        /// Overrides only the sound fields whose keys exist in the saved tables; all others keep
        /// what was set before, e.g. by LoadDefault2Global_Sound. The SoundD fields are neither
        /// read here nor written by SaveToFile_Sound.
        /// </summary>
        public static void LoadFrFile_Sound()
        {
            try
            {

                Global.HTSoundRejectMsg_Setting = binLoad_HT(Global.P21_SoundRejectMsg_Setting);
                if (Global.HTSoundRejectMsg_Setting.Contains("DK"))
                {
                    // SaveToFile_Sound stores the enum value itself, whose ToString is the member
                    // name, so Enum.Parse converts it back. An unknown name throws
                    // ArgumentException and skips every remaining key and table.
                    Global.SoundRj.DK = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundRejectMsg_Setting["DK"].ToString());
                }

                Global.HTSoundOrdPre_Setting = binLoad_HT(Global.P21_SoundOrdPre_Setting);
                if (Global.HTSoundOrdPre_Setting.Contains("S_8_Rjd"))
                {
                    Global.SoundPre.S_8_Rjd = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundOrdPre_Setting["S_8_Rjd"].ToString());
                }
                if (Global.HTSoundOrdPre_Setting.Contains("S_CRRjd"))
                {
                    Global.SoundPre.S_CRRjd = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundOrdPre_Setting["S_CRRjd"].ToString());
                }

                Global.HTSoundOrdManual_Setting = binLoad_HT(Global.P21_SoundOrdManual_Setting);
                if (Global.HTSoundOrdManual_Setting.Contains("S_A_PN"))
                {
                    Global.SoundM.S_A_PN = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundOrdManual_Setting["S_A_PN"].ToString());
                }
                if (Global.HTSoundOrdManual_Setting.Contains("S_6_PC"))
                {
                    Global.SoundM.S_6_PC = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundOrdManual_Setting["S_6_PC"].ToString());
                }
                if (Global.HTSoundOrdManual_Setting.Contains("S_E_PR"))
                {
                    Global.SoundM.S_E_PR = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundOrdManual_Setting["S_E_PR"].ToString());
                }
                if (Global.HTSoundOrdManual_Setting.Contains("S_3_Done"))
                {
                    Global.SoundM.S_3_Done = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundOrdManual_Setting["S_3_Done"].ToString());
                }
                if (Global.HTSoundOrdManual_Setting.Contains("S_1_PF"))
                {
                    Global.SoundM.S_1_PF = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundOrdManual_Setting["S_1_PF"].ToString());
                }
                if (Global.HTSoundOrdManual_Setting.Contains("S_2_Fill"))
                {
                    Global.SoundM.S_2_Fill = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundOrdManual_Setting["S_2_Fill"].ToString());
                }
                if (Global.HTSoundOrdManual_Setting.Contains("S_8_Rjd"))
                {
                    Global.SoundM.S_8_Rjd = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundOrdManual_Setting["S_8_Rjd"].ToString());
                }
                if (Global.HTSoundOrdManual_Setting.Contains("S_CRRjd"))
                {
                    Global.SoundM.S_CRRjd = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundOrdManual_Setting["S_CRRjd"].ToString());
                }

                Global.HTSoundPosLong_Setting = binLoad_HT(Global.P21_SoundPosLong_Setting);
                if (Global.HTSoundPosLong_Setting.Contains("S_Modify"))
                {
                    Global.SoundPosLong.S_Modify = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundPosLong_Setting["S_Modify"].ToString());
                }

                Global.HTSoundPosShort_Setting = binLoad_HT(Global.P21_SoundPosShort_Setting);
                if (Global.HTSoundPosShort_Setting.Contains("S_Modify"))
                {
                    Global.SoundPosShort.S_Modify = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundPosShort_Setting["S_Modify"].ToString());
                }

                Global.HTSoundMLCWarn_Setting = binLoad_HT(Global.P21_SoundMLCWarn_Setting);
                if (Global.HTSoundMLCWarn_Setting.Contains("S_NewData"))
                {
                    Global.SoundMLCWarn.S_NewData = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundMLCWarn_Setting["S_NewData"].ToString());
                }

                Global.HTSoundAllocation_Setting = binLoad_HT(Global.P21_SoundAllocation_Setting);
                if (Global.HTSoundAllocation_Setting.Contains("S_NewData"))
                {
                    Global.SoundAllocation.S_NewData = (sound.SoundKind)Enum.Parse(typeof(sound.SoundKind), Global.HTSoundAllocation_Setting["S_NewData"].ToString());
                }

            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[util-user][LoadFrFile_Sound] " + ex.ToString());
            }
        }
        /// <summary>
        /// Writes each sound group to its own file under the same keys LoadFrFile_Sound reads. A
        /// failing binStore skips the groups after it.
        /// </summary>
        public static void SaveToFile_Sound()
        {
            try
            {
                #region RejectMsg

                Global.HTSoundRejectMsg_Setting["DK"] = Global.SoundRj.DK;
                binStore(Global.P21_SoundRejectMsg_Setting, Global.HTSoundRejectMsg_Setting);
                #endregion
                #region OrderPre

                Global.HTSoundOrdPre_Setting["S_8_Rjd"] = Global.SoundPre.S_8_Rjd;
                Global.HTSoundOrdPre_Setting["S_CRRjd"] = Global.SoundPre.S_CRRjd;
                binStore(Global.P21_SoundOrdPre_Setting, Global.HTSoundOrdPre_Setting);
                #endregion
                #region OrderManual
                Global.HTSoundOrdManual_Setting["S_1_PF"] = Global.SoundM.S_1_PF;
                Global.HTSoundOrdManual_Setting["S_2_Fill"] = Global.SoundM.S_2_Fill;
                Global.HTSoundOrdManual_Setting["S_3_Done"] = Global.SoundM.S_3_Done;
                Global.HTSoundOrdManual_Setting["S_6_PC"] = Global.SoundM.S_6_PC;
                Global.HTSoundOrdManual_Setting["S_8_Rjd"] = Global.SoundM.S_8_Rjd;
                Global.HTSoundOrdManual_Setting["S_A_PN"] = Global.SoundM.S_A_PN;
                Global.HTSoundOrdManual_Setting["S_E_PR"] = Global.SoundM.S_E_PR;
                Global.HTSoundOrdManual_Setting["S_CRRjd"] = Global.SoundM.S_CRRjd;
                binStore(Global.P21_SoundOrdManual_Setting, Global.HTSoundOrdManual_Setting);
                #endregion
                #region PosLong 
                Global.HTSoundPosLong_Setting["S_Modify"] = Global.SoundPosLong.S_Modify;
                binStore(Global.P21_SoundPosLong_Setting, Global.HTSoundPosLong_Setting);
                #endregion
                #region PosShort
                Global.HTSoundPosShort_Setting["S_Modify"] = Global.SoundPosShort.S_Modify;
                binStore(Global.P21_SoundPosShort_Setting, Global.HTSoundPosShort_Setting);
                #endregion
                #region MLCWarn
                Global.HTSoundMLCWarn_Setting["S_NewData"] = Global.SoundMLCWarn.S_NewData;
                binStore(Global.P21_SoundMLCWarn_Setting, Global.HTSoundMLCWarn_Setting);
                #endregion
                #region Allocation
                Global.HTSoundAllocation_Setting["S_NewData"] = Global.SoundAllocation.S_NewData;
                binStore(Global.P21_SoundAllocation_Setting, Global.HTSoundAllocation_Setting);
                #endregion
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[util-user][SaveToFile_Sound] " + ex.ToString());
            }
        }

      
        #endregion
        /// <summary>
        /// Stores a Hashtable as
        /// &lt;dictionary&gt;&lt;item&gt;&lt;key/&gt;&lt;value/&gt;&lt;/item&gt;...&lt;/dictionary&gt;.
        /// Every key and value is held as text, so reading it back gives strings, e.g. a stored
        /// bool true returns as "True".
        /// </summary>
        public class Serial
        {
            ///<summary>
            /// 讀入XML載入Hashtable
            ///</summary>
            
            public static bool XML_2_HT(string path0, ref Hashtable object0)
            {
                try
                {
                    // A missing file is reported as success and leaves object0 untouched; only an
                    // existing file clears and reloads it.
                    if (!File.Exists(path0))
                    {
                        Global.loggerLog.Info("File is not exist. It is normal. path=" + path0);
                        return true;
                    }

                    object0.Clear();
                    XmlReaderSettings xrs0 = new XmlReaderSettings();
                    xrs0.IgnoreComments = true;
                    xrs0.IgnoreWhitespace = true;
                    xrs0.ValidationType = ValidationType.None;//防止例外而修改
                    XmlReader xr0 = XmlReader.Create(path0, xrs0);
                    //Read_Declaration
                    xr0.Read();

                    xr0.ReadStartElement("dictionary");
                    // The loop stops at </dictionary> (EndElement) or at end of input (None).
                    // MoveToContent after each item skips to the next item or the closing tag.
                    while (xr0.NodeType != XmlNodeType.None && xr0.NodeType != XmlNodeType.EndElement)
                    {
                        xr0.ReadStartElement("item");
                        string tmpKey = xr0.ReadElementString("key");
                        string tmpValue = xr0.ReadElementString("value");
                        xr0.ReadEndElement();  //item
                        xr0.MoveToContent();
                        // Hashtable.Add throws on a duplicate key. The catch then returns false,
                        // with object0 holding the items read before the duplicate.
                        object0.Add(tmpKey, tmpValue);
                    }
                    xr0.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    Global.loggerLog.Error(ex.ToString());
                }
                return false;
            }
            ///<summary>
            /// 一次寫出Hashtable至XML檔
            ///</summary>
            
            public static bool HT_2_XML(string path0, Hashtable object0)
            {
                try
                {
                    // Creates or overwrites path0 in UTF-8. Item order follows Hashtable
                    // enumeration, which is not sorted.
                    XmlTextWriter  xml0= new XmlTextWriter(path0, System.Text.Encoding.UTF8);
                    xml0.WriteStartElement("dictionary");
                    foreach (object key in object0.Keys)
                    {
                        object value =object0[key];
                        xml0.WriteStartElement("item");
                        xml0.WriteElementString("key", key.ToString());
                        // A null value throws here. The method then returns false, and the file
                        // holds only the items written so far.
                        xml0.WriteElementString("value", value.ToString());
                        xml0.WriteEndElement();  //item
                    }
                    xml0.WriteEndElement();
                    xml0.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    Global.loggerLog.Error(ex.ToString());
                }
                return false;
            }
        }

    }
}
