/*
 * Moves table data between C1FlexGrid controls, DataTables and Excel 97-2003 .xls workbooks, using
 * NPOI's HSSF model. Import goes through ExcelToDataTable, which reads one sheet's cells as text
 * into a new DataTable. Export starts at the _Exp_OP, _Exp or _Log methods. They get a timestamped
 * file name from GetExlPath and pass it to a Grid_to_EXL overload, which builds a new workbook
 * with one Grid_to_Sheet call per grid and then writes the file; the _Exp_OP methods also open the
 * result in Excel. Grid_to_Sheet writes only the grid's visible columns, turns coded values into
 * names through MapDesc and stores typed numeric columns as numbers. Most problems are shown in a
 * message box or the log and reach callers as a false return rather than an exception.
 */
using System;
using System.Data;
using System.IO;

using Msg = FIXOMS.util.LogUtil.Msg;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

using NPOI.HSSF.Util;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Record;

using NPOI.HSSF;
using NPOI.SS.UserModel;
using NPOI.SS;

using NPOI.POIFS;
using NPOI.HSSF.Extractor;

using NPOI.SS.Formula;


namespace FIXOMS.util
{
    public class ExcelUtil
    {
        public ExcelUtil()
        {

        }
        /// <summary>
        /// Chooses which grid rows Grid_to_Sheet exports: Selected takes Rows.Selected, and ALL
        /// takes every row except grid row 0.
        /// </summary>
        public enum RowSelAll
        {
            Selected,
            ALL
        }
        /// <summary>
        /// Chooses the folder that GetExlPath puts the file in: Export uses Global.P80_ExportToday
        /// and LogExp uses Global.P920_LogExcel.
        /// </summary>
        public enum PathDir
        {
            Export,
            LogExp
        }
        /// <summary>
        /// Read the Excel 2003 .xls
        /// </summary>
        /// <param name="path">Book 's Fully Path Name</param>
        /// <param name="SheetNo">0 is the first sheet, etc..</param>
        /// <param name="ColCnt">To Read the Column Count</param>
        /// <param name="dt">Return DataTable</param> 
        public static bool ExcelToDataTable(string path, int ColCnt, int SheetNo, ref DataTable dt)
        {
            try
            {
                // A column count of zero or less returns false at once, without showing a message.
                if (ColCnt <= 0) return false;
                if (!File.Exists(path))
                {
                    Msg.MsgBoxLog("Error. File is not exist.", Msg.LogType.Warn); 
                    return false;
                }
                DataRow dr;
                HSSFWorkbook hssfworkbook = null;
                HSSFSheet sheet = null;
                try
                {//開啟Excel
                    // The whole stream is read into the workbook and closed before any sheet is
                    // touched, so the file is not held open during the row loop. A locked file or
                    // a failed parse ends in the catch below.
                    FileStream file = new FileStream(path, FileMode.Open);
                    hssfworkbook = new HSSFWorkbook(file);
                    file.Close(); //開啟檔案後開啟檔案關閉
                    if (hssfworkbook == null)
                    {//若工作簿為空
                        Msg.MsgBoxLog("Error. Fail to get the Excel.", Msg.LogType.Warn); 
                        return false;
                    }
                }
                catch (Exception)//檔案開啟錯誤
                {
                    Msg.MsgBoxLog("Error. Please check if the file is in use.", Msg.LogType.Warn); 
                    return false;
                }
                try
                {//取得第 SheetNo 的工作表資料
                    // A SheetNo outside the workbook's sheets ends in one of the two sheet error
                    // messages below, either as a null sheet or as an exception.
                    sheet = (HSSFSheet)hssfworkbook.GetSheetAt(SheetNo);
                    if (sheet == null)
                    {
                        Msg.MsgBoxLog("Error(1). Fail to get the Sheet of the Excel.", Msg.LogType.Warn); 
                        return false; 
                    }
                }
                catch (Exception)
                {
                    Msg.MsgBoxLog("Error(2). Fail to get the Sheet of the Excel.", Msg.LogType.Warn); 
                    return false; 
                }
                #region 建立DataTable欄位

                dt = new DataTable();
                for (int ii = 0; ii < ColCnt; ii++)
                {//依需求增加欄位
                    // The custom format "###" prints nothing for zero, so with ColCnt = 3 the
                    // columns are named "Col", "Col1" and "Col2". Cells are later written by
                    // index, not by name.
                    dt.Columns.Add("Col" + ii.ToString("###"));
                }
                #endregion 建立DataTable欄位
                #region 讀取資料
                // Row limit for import. A larger sheet is rejected as a whole, not cut short.
                int MaxRow = 5000;
                
                // LastRowNum is zero-based, so a sheet whose last used row has index 4999 gives
                // RowCnt 5000 and still passes the check.
                int RowCnt = sheet.LastRowNum + 1;
                if (RowCnt > MaxRow)
                {
                    Msg.MsgBoxLog("Error(3). The total rows is " + RowCnt.ToString() 
                        + " which is greate then the max " + MaxRow.ToString(), Msg.LogType.Warn);
                    return false; 
                }
                HSSFRow row = null;
                for (int i = 0; i < sheet.LastRowNum + 1; i++)
                {//將 sheet 中的 Row 逐一放入 datatable 中
                    try
                    {
                        row = (HSSFRow)sheet.GetRow(i);
                        // Rows that were never created in the sheet are skipped, so after a gap
                        // the DataTable row positions no longer match the sheet row numbers.
                        if (row == null) continue;
                        dr = dt.NewRow();
                        for (int j = 0; j < ColCnt; j++)
                        {//依 datatable 的欄位數，將 sheet 的值放入 datatable
                            try
                            {
                                if (j >= dt.Columns.Count) continue;
                                // Cells past ColCnt are ignored. A missing cell leaves its field
                                // DBNull, and a present cell is stored as its ToString text,
                                // whatever its type.
                                if (row.GetCell(j) != null)
                                    dr[j] = row.GetCell(j).ToString();
                            }
                            catch (Exception ex)
                            {
                                // A failing cell is logged and the row keeps its other values.
                                Global.loggerLog.Error("col:" + ex.ToString());
                            }
                        }
                        // A row from NewRow stays Detached until it is added, so each filled row
                        // is added exactly once.
                        if (dr.RowState == DataRowState.Detached)
                            dt.Rows.Add(dr);
                    }
                    catch (Exception ex)
                    {
                        // A failing row is logged and skipped, and the import still returns true.
                        Global.loggerLog.Error("row:" + ex.ToString());
                    }
                }
                // True means the sheet was read, even if some rows or cells failed and were
                // logged.
                return true;
                #endregion 讀取資料
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Writes two grids as two sheets of one new workbook in the export folder, then tries to
        /// open the file in Excel. If opening fails, the user is told the saved path and the
        /// reason. If writing fails, nothing more is shown here, because Grid_to_Sheet or the log
        /// has already reported it.
        /// </summary>
        public static void Grid_to_EXL_Exp_OP(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid01, C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid02, ExcelUtil.RowSelAll RowSelAll0, string PathSubNameHead0, string SheetName01, string SheetName02)
        {
            try
            {
                string ErrMsg = "";
                ExcelUtil.PathDir enumP = PathDir.Export;
                string fName = GetExlPath(enumP, PathSubNameHead0, "");
                // Excel is opened only after both sheets were built and the file was written.
                if (Grid_to_EXL(c1FlexGrid01, c1FlexGrid02, RowSelAll0, fName, SheetName01, SheetName02))
                {
                    if (!Common.OpenBy_OfficeExcel(fName, ref ErrMsg))
                    {
                        Msg.MsgBoxLog("Export ok. path : " + fName + "\n\n but " + ErrMsg, Msg.LogType.Info);
                    }
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
            }
        }
        /// <summary>
        /// Single-grid form of the method above. The path comes back from Grid_to_EXL_Exp through
        /// its ref argument.
        /// </summary>
        public static void Grid_to_EXL_Exp_OP(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid0, ExcelUtil.RowSelAll RowSelAll0, string PathSubNameHead0)
        {
            try
            {
                string ErrMsg = "";
                string path = "";
                if (Grid_to_EXL_Exp(c1FlexGrid0, RowSelAll0, PathSubNameHead0, ref path))
                {
                    if (!Common.OpenBy_OfficeExcel(path, ref ErrMsg))
                    {
                        Msg.MsgBoxLog("Export ok. path : " + path + "\n\n but " + ErrMsg, Msg.LogType.Info);
                    }
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
            }
        }
        /// <summary>
        /// Exports one grid to a sheet named Sheet1 in the export folder without opening it. The
        /// ref path is set before the write, so the caller receives the intended name even when the
        /// export returns false.
        /// </summary>
        public static bool Grid_to_EXL_Exp(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid0, ExcelUtil.RowSelAll RowSelAll0, string PathSubNameHead0, ref string path)
        {
            try
            {
                ExcelUtil.PathDir enumP = PathDir.Export;
                path = GetExlPath(enumP, PathSubNameHead0, "");
                return Grid_to_EXL(c1FlexGrid0, RowSelAll0, path, "Sheet1");
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Overload for callers that don't need the written path.
        /// </summary>
        public static bool Grid_to_EXL_Log(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid0, ExcelUtil.RowSelAll RowSelAll0, string PathSubNameHead0, string PathSubNameTail0)
        {
            string path = "";
            return Grid_to_EXL_Log(c1FlexGrid0, RowSelAll0, PathSubNameHead0, PathSubNameTail0, ref path);
        }
        /// <summary>
        /// Works like Grid_to_EXL_Exp, but writes into the log-export folder and adds
        /// PathSubNameTail0 to the file name.
        /// </summary>
        public static bool Grid_to_EXL_Log(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid0, ExcelUtil.RowSelAll RowSelAll0, string PathSubNameHead0, string PathSubNameTail0, ref string path)
        {
            try
            {
                ExcelUtil.PathDir enumP = PathDir.LogExp;
                path = GetExlPath(enumP, PathSubNameHead0, PathSubNameTail0);
                return Grid_to_EXL(c1FlexGrid0, RowSelAll0, path, "Sheet1");
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Builds a new workbook with one sheet and writes it only after Grid_to_Sheet succeeds, so
        /// a rejected grid (no rows, too many rows or no columns) leaves no file behind.
        /// FileMode.Create replaces any file already at path.
        /// </summary>
        public static bool Grid_to_EXL(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid0, ExcelUtil.RowSelAll RowSelAll0, string path, string SheetName0)
        {
            try
            {
                NPOI.HSSF.UserModel.HSSFWorkbook oWorkbook = new NPOI.HSSF.UserModel.HSSFWorkbook();

                if (!Grid_to_Sheet(c1FlexGrid0, RowSelAll0, ref oWorkbook, SheetName0)) return false;

                using (FileStream File = new FileStream(path, FileMode.Create))
                {
                    oWorkbook.Write(File);
                    File.Close();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Both grids must pass Grid_to_Sheet before anything is written, so a failure in either
        /// one leaves no file. Both sheets use the same RowSelAll choice.
        /// </summary>
        public static bool Grid_to_EXL(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid01, C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid02, ExcelUtil.RowSelAll RowSelAll0, string path, string SheetName01, string SheetName02)
        {
            try
            {
                NPOI.HSSF.UserModel.HSSFWorkbook oWorkbook = new NPOI.HSSF.UserModel.HSSFWorkbook();

                if (!Grid_to_Sheet(c1FlexGrid01, RowSelAll0, ref oWorkbook, SheetName01)) return false;
                if (!Grid_to_Sheet(c1FlexGrid02, RowSelAll0, ref oWorkbook, SheetName02)) return false;

                using (FileStream File = new FileStream(path, FileMode.Create))
                {
                    oWorkbook.Write(File);
                    File.Close();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
                return false;
            }
        }
        /// <param name="PathDir0"> 
        /// Export = 給使用者開啟看的
        /// LogExp = 程式自動產生的file
        /// </param>
        public static string GetExlPath(ExcelUtil.PathDir PathDir0, string PathSubNameHead0, string PathSubNameTail0)
        {
            // Starts empty and is returned unchanged if anything below throws, for example on a
            // null head or tail, so callers can receive an empty path.
            string FileName = "";
            try
            {
                PathSubNameHead0 = PathSubNameHead0.Trim();
                PathSubNameTail0 = PathSubNameTail0.Trim();
                // With head " Orders ", an empty tail and the time 14:05:09.37, the name becomes
                // "Orders_14-05-09-3.xls". There is no date and the time goes only to tenths of a
                // second, so two calls with the same head and tail in the same tenth give the same
                // path, and the later write replaces the earlier file.
                FileName = PathSubNameHead0 + "_" + DateTime.Now.ToString("HH-mm-ss-f");
                if (PathSubNameTail0.Length > 0)
                {
                    FileName = FileName + "_" + PathSubNameTail0;
                }
                FileName = FileName + ".xls";
                // Any other PathDir value leaves the bare file name with no folder in front.
                switch (PathDir0)
                {
                    case PathDir.Export:
                        FileName = Global.P80_ExportToday + Path.DirectorySeparatorChar + FileName;
                        break;
                    case PathDir.LogExp:
                        FileName = Global.P920_LogExcel + Path.DirectorySeparatorChar + FileName;
                        break;
                }

            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
            }
            return FileName; //return 檔案路徑
        }
        /// <summary>
        /// Adds one sheet for the grid to the given workbook: a caption row for the visible
        /// columns, then one row for each exported grid row. Returns false with a warning when
        /// there are no rows, more than 40000 rows or no columns. Errors in single cells or rows
        /// are shown in the message window, and the export goes on.
        /// </summary>
        static bool Grid_to_Sheet(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid0, ExcelUtil.RowSelAll RowSelAll0, ref NPOI.HSSF.UserModel.HSSFWorkbook oWorkbook, string SheetName)
        {
            try
            {
                C1.Win.C1FlexGrid.RowCollection RowCollection = null;
                if (RowSelAll0 == ExcelUtil.RowSelAll.Selected)
                {
                    RowCollection = c1FlexGrid0.Rows.Selected;
                }
                else
                {//ALL
                    RowCollection = c1FlexGrid0.Rows;
                }
                // In ALL mode the count includes grid row 0, which is skipped below, so a grid
                // holding only that row passes and produces a sheet with only the caption row.
                if (RowCollection.Count <= 0)
                {
                    Msg.MsgBoxLog("No Rows to Export.", Msg.LogType.Warn);
                    return false;
                }
                if (RowCollection.Count > 40000)
                {
                    Msg.MsgBoxLog("Rows should be less then 40000. Please filter the data.", Msg.LogType.Warn);
                    return false;
                }
                if (c1FlexGrid0.Cols.Count <= 0)
                {
                    Msg.MsgBoxLog("No Columns to Export.", Msg.LogType.Warn);
                    return false;
                }

                // The sheet is created only after the checks pass. If the second grid of a pair is
                // rejected, the workbook object still holds the first sheet, but this method
                // writes nothing to disk.
                HSSFSheet sheet = (HSSFSheet)oWorkbook.CreateSheet(SheetName);

                HSSFRow row = null;

                //create head
                row = (HSSFRow)sheet.CreateRow(sheet.LastRowNum);
                // On a new sheet LastRowNum is 0, so the caption row goes at index 0. ColIndex
                // places visible columns side by side, so hidden grid columns leave no gap in the
                // sheet.
                int ColIndex = 0;

                string Val = "";
                for (int j = 0; j < c1FlexGrid0.Cols.Count; j++)
                {
                    if (c1FlexGrid0.Cols[j].Visible)
                    {
                        row.CreateCell(ColIndex).SetCellValue(c1FlexGrid0.Cols[j].Caption);
                        ColIndex++;
                    }
                }

                for (int i = 0; i < RowCollection.Count; i++)
                {
                    try
                    {
                        // Row 0 is skipped only in ALL mode. In Selected mode every selected row
                        // is exported, row 0 included if it is selected.
                        if (i == 0 && RowSelAll0 == ExcelUtil.RowSelAll.ALL) continue;
                        ColIndex = 0;
                        // Each exported row goes directly after the last sheet row, so skipped
                        // grid rows leave no blank line.
                        row = (HSSFRow)sheet.CreateRow(sheet.LastRowNum + 1);
                        for (int j = 0; j < c1FlexGrid0.Cols.Count; j++)
                        {
                            try
                            {
                                if (c1FlexGrid0.Cols[j].Visible)
                                {
                                    Val = "";
                                    // A cell that can't be read is logged and exported as an empty
                                    // string.
                                    try { if (RowCollection[i][j] != null) { Val = RowCollection[i][j].ToString(); } }
                                    catch (Exception ex) { Global.loggerLog.Debug(ex.ToString()); }
                                    // MapDesc runs before the numeric conversion, so a mapped
                                    // column holds its mapped text.
                                    MapDesc(c1FlexGrid0.Cols[j].Name, ref Val);
                                    // The cell is written as text first. The branches below
                                    // overwrite it with a number when the column's DataType is
                                    // int, Int64, float or double and the text parses; for
                                    // example, "1500" in an int column becomes the number 1500.
                                    // Text that fails to parse, such as "1,500", is logged and
                                    // stays as text.
                                    row.CreateCell(ColIndex).SetCellValue(Val);
                                    if (Val != null && Val.Length > 0)
                                    {
                                        if (c1FlexGrid0.Cols[j].DataType == typeof(int))
                                        {
                                            try { int.Parse(Val); row.Cells[ColIndex].SetCellValue((double)int.Parse(Val)); }
                                            catch (Exception ex) { Global.loggerLog.Debug(ex.ToString()); }
                                        }
                                        else if (c1FlexGrid0.Cols[j].DataType == typeof(Int64))
                                        {
                                            try { Int64.Parse(Val); row.Cells[ColIndex].SetCellValue((double)Int64.Parse(Val)); }
                                            catch (Exception ex) { Global.loggerLog.Debug(ex.ToString()); }
                                        }
                                        else if (c1FlexGrid0.Cols[j].DataType == typeof(float))
                                        {
                                            // The float is widened to double, so 0.1 is stored as
                                            // 0.100000001490116, the float's nearest value.
                                            try { float.Parse(Val); row.Cells[ColIndex].SetCellValue((double)float.Parse(Val)); }
                                            catch (Exception ex) { Global.loggerLog.Debug(ex.ToString()); }
                                        }
                                        else if (c1FlexGrid0.Cols[j].DataType == typeof(double))
                                        {
                                            try { double.Parse(Val); row.Cells[ColIndex].SetCellValue(double.Parse(Val)); }
                                            catch (Exception ex) { Global.loggerLog.Debug(ex.ToString()); }
                                        }
                                    }
                                    // ColIndex grows only for visible columns, which keeps the
                                    // sheet columns in line with the caption row.
                                    ColIndex++;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing cell is reported in the message window, and the loop
                                // moves on to the next column.
                                Msg.MsgWinLog("Export Error." + ex.ToString(), true);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Msg.MsgWinLog("Export Error." + ex.ToString(), true);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Msg.MsgWinLog("Export Error." + ex.ToString(), true);
                return false;
            }

        }
        /// <summary>
        /// Replaces a coded cell value with the Name that the Mapping lookup, chosen by column
        /// name, returns for it. Columns not listed keep their value. AllocRejCode, OTA and
        /// CheckCash share one lookup.
        /// </summary>
        static void MapDesc(string ColName, ref string ColValue)
        {
            switch (ColName)
            {
                case "AllocStatus": ColValue = Mapping.Alloc.AllocStatus_Info(ColValue).Name; break;
                case "AllocRejCode":
                case "OTA":
                case "CheckCash":
                    ColValue = Mapping.Alloc.AllocRejCode_Info(ColValue).Name; break;
                case "AllocTransType": ColValue = Mapping.Alloc.AllocTransType_Info(ColValue).Name; break;
                case "ExecType": ColValue = Mapping.ExecType_Info(ColValue).Name; break;

                case "OrdStatus": ColValue = Mapping.OrdStatus_Info(ColValue).Name; break;
                case "OrdType": ColValue = Mapping.OrdType_Info(ColValue).Name; break;
                case "PassNettermCheck": ColValue = Mapping.PassNettermCheck_Info(ColValue).Name; break;
                case "Result": ColValue = Mapping.Result_Info(ColValue).Name; break;
                case "Side": ColValue = Mapping.Side_X_Info(ColValue).Name; break;
                case "TYPE": ColValue = Mapping.Role_Info(ColValue).Name; break;
                case "TradeType": ColValue = Mapping.COMPANY.TradeType_Info(ColValue).Name; break;

                case "LockChannel": ColValue = Mapping.Pos.LockChannel_Info(ColValue).Name; break;
                case "LockStatus": ColValue = Mapping.Pos.LockStatus_Info(ColValue).Name; break;
                case "SideType": ColValue = Mapping.Pos.SideType_Info(ColValue).Name; break;
            }
        }
        /// <summary>
        /// Logs cell A1 of the first sheet of an existing .xls, adds two rows of three fixed text
        /// cells, and saves the workbook back to the same path.
        /// </summary>
        public static void WriteEXL_TEST(string path)
        {
            if (!File.Exists(path))
            {
                Msg.MsgBoxLog("Error. File is not exist.", Msg.LogType.Warn); 
                return;
            }
            HSSFWorkbook hssfworkbook = null;
            try
            {//開啟Excel
                FileStream file = new FileStream(path, FileMode.Open);
                hssfworkbook = new HSSFWorkbook(file);
                file.Close(); //開啟檔案後開啟檔案關閉
            }
            catch (Exception)//檔案開啟錯誤
            {
                Msg.MsgBoxLog("Error. Please check if the file is in use.", Msg.LogType.Warn); 
                return;
            }
            if (hssfworkbook == null) return;
            HSSFSheet sheet = (HSSFSheet)hssfworkbook.GetSheetAt(0);
            if (sheet == null) return;
            HSSFRow row = null;
            Global.loggerLog.Debug(sheet.GetRow(0).GetCell(0).ToString());
            // If rows 0 to 4 already exist, the new rows get indices 5 and 6.
            row = (HSSFRow)sheet.CreateRow(sheet.LastRowNum + 1);
            row.CreateCell(0).SetCellValue("AA3");
            row.CreateCell(1).SetCellValue("BB1");
            row.CreateCell(2).SetCellValue("CC1");
            row = (HSSFRow)sheet.CreateRow(sheet.LastRowNum + 1);
            row.CreateCell(0).SetCellValue("DD4");
            row.CreateCell(1).SetCellValue("EE1");
            row.CreateCell(2).SetCellValue("FF1");
            // The workbook was read fully into memory above, so the file can be recreated from it
            // here.
            using (FileStream file = new FileStream(path, FileMode.Create))
            {
                hssfworkbook.Write(file);
                file.Close();
            }
        }
    }
}
