/*
 * Static helpers behind a position lock screen. LogWritePos sends each lock-check message to a
 * long-side or short-side logger and also appends it to a static text that keeps growing across
 * calls. One routine writes a trace line of received FIX tags. The grid helpers build columns with
 * default settings and per-name overrides, then restyle and relabel cells while the grid draws
 * them. The selection helpers save the selected rows into a Hashtable keyed by
 * CompID|BrokerID|Account|Symbol and restore them after the grid is reloaded, so ToHT must run
 * before the reload and FromHT after it. The rest computes remaining shares and sets up combo-box
 * and checkbox state.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using FIXOMS.util;
using System.Collections;
using C1.Win.C1FlexGrid;
using System.Net.Sockets;
using NLog;

namespace FIXOMS.F500
{
    public class Pos
    {
        #region 宣告&相關方法

        public Pos()
        {
            
        }
        public static string Message = "";
        /// <summary>
        /// Holds every long-side message passed to LogWritePos, each followed by CRLF. It is static
        /// and nothing shown clears it, so it keeps accumulating across calls.
        /// </summary>
        public static string CheckPosResultLP = "";
        /// <summary>
        /// Short-side counterpart of CheckPosResultLP, filled the same way by LogWritePos.
        /// </summary>
        public static string CheckPosResultSP = "";
        public static void MsgShowWin(string Msg, bool IsErrMsg, string Transaction)
        {
            try
            {
             
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
            }
        }
        /// <summary>
        /// Convenience overload that always passes IsErrMsg as true.
        /// </summary>
        public static void MsgShowWin(string Msg, string Transaction)
        {
            MsgShowWin(Msg, true, Transaction);
        }
        /// <summary>
        /// Routes a message by SideType to the matching side logger and appends it to that side's
        /// text. Any other SideType value is neither logged nor appended. Example: two long-side
        /// calls with "A" then "B" leave CheckPosResultLP as "A\r\nB\r\n".
        /// </summary>
        public static void LogWritePos(string SideType, string msg0)
        {
            try
            {
                if (SideType == Mapping.Pos.SideType.Long)
                {
                    Global.loggerPosLongCheck.Info(msg0);
                    CheckPosResultLP = CheckPosResultLP + msg0 + "\r\n";
                }
                else if (SideType == Mapping.Pos.SideType.Short)
                {
                    Global.loggerPosShortCheck.Info(msg0);
                    CheckPosResultSP = CheckPosResultSP + msg0 + "\r\n";

                }

            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
            }
        }
        /// <summary>
        /// Builds one tab-separated "label=value" line from the message FIXParser currently holds,
        /// reading each tag by number and trimming its value. It must be called after FIXParser has
        /// parsed the received message, or it logs stale values. The line ends with a trailing tab.
        /// </summary>
        public static void LogWritePosTrace_FIX_Recv()
        {
            Global.loggerPosTrace.Info("35=" + FIXParser.GetTagValue("35").Trim() + Global.strTab
                + "20065=" + FIXParser.GetTagValue("20065").Trim() + Global.strTab
                + "21041=" + FIXParser.GetTagValue("21041").Trim() + Global.strTab
                + "ECode_21045=" + FIXParser.GetTagValue("21045").Trim() + Global.strTab
                + "Stk_21061=" + FIXParser.GetTagValue("21061").Trim() + Global.strTab
                + "53=" + FIXParser.GetTagValue("53").Trim() + Global.strTab
                + "Lock_21064=" + FIXParser.GetTagValue("21064").Trim() + Global.strTab
                + "Force_21058=" + FIXParser.GetTagValue("21058").Trim() + Global.strTab
                + "OrgReq_21200=" + FIXParser.GetTagValue("21200").Trim() + Global.strTab
                + "Sell_21042=" + FIXParser.GetTagValue("21042").Trim() + Global.strTab
                + "Cxl_21043=" + FIXParser.GetTagValue("21043").Trim() + Global.strTab
                + "Channel_21103=" + FIXParser.GetTagValue("21103").Trim() + Global.strTab
                + "Side_21099=" + FIXParser.GetTagValue("21099").Trim() + Global.strTab
                + "21068=" + FIXParser.GetTagValue("21068").Trim() + Global.strTab
                + "21069=" + FIXParser.GetTagValue("21069").Trim() + Global.strTab
                + "76=" + FIXParser.GetTagValue("76").Trim() + Global.strTab

                + "1=" + FIXParser.GetTagValue("1").Trim() + Global.strTab
                + "55=" + FIXParser.GetTagValue("55").Trim() + Global.strTab
                + "PosChg_21051=" + FIXParser.GetTagValue("21051").Trim() + Global.strTab
                + "LockID_21044=" + FIXParser.GetTagValue("21044").Trim() + Global.strTab
                + "58=" + FIXParser.GetTagValue("58").Trim() + Global.strTab
                + "Tran_21201=" + FIXParser.GetTagValue("21201").Trim() + Global.strTab

                + "單結束20056=" + FIXParser.GetTagValue("20056").Trim() + Global.strTab
                + "批結束21052=" + FIXParser.GetTagValue("21052").Trim() + Global.strTab
                );
        }
        #endregion

        #region C1FlexGrid
        /// <summary>
        /// Call this on a grid before it is drawn, so the named styles that CFGrid_OwnerDrawCell
        /// looks up can exist. The draw handler quietly skips any style name it cannot find.
        /// </summary>
        public static void CFGrid_CellStyle(C1FlexGrid c1FlexGrid0)
        {
            CFGrid.CS_Normal(c1FlexGrid0);
            CFGrid.CS_Result(c1FlexGrid0);
            CFGrid.CS_LockStatus(c1FlexGrid0);
            CFGrid.CS_LockChannel(c1FlexGrid0);
        }

        /// <summary>
        /// Owner-draw handler. For each cell it chooses, by column name, which display text and
        /// style to use. Coded columns show the mapped Name instead of the raw code, and styles are
        /// looked up by keys built from the column name and the cell value.
        /// </summary>
        public static void CFGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                C1FlexGrid C1FlexGrid0 = (C1FlexGrid)sender;

                // Fixed header rows keep their default drawing.
                if (e.Row < C1FlexGrid0.Rows.Fixed) return;
                //標題列不需處理
                string Col = C1FlexGrid0.Cols[e.Col].Name;
                // Null cells are not touched at all. For the CompID column this also means the row
                // style is not refreshed for that row.
                if (C1FlexGrid0[e.Row, Col] == null) return;

                string sParam = "";


                char LS = '\0';

                if (C1FlexGrid0.Cols["LockStatus"] != null)
                {
                    LS = Common.Covt_Char(C1FlexGrid0[e.Row, "LockStatus"].ToString());
                }
                switch (Col)
                {
                    // Drawing the CompID cell sets the style of the whole row. A non-blank
                    // Transaction gives ChangedFildRow and a blank one gives Normal. If
                    // Transaction is null, or there is no Transaction column, the row style is
                    // left as it was.
                    case "CompID":
                        try
                        {
                            if (C1FlexGrid0.Cols["Transaction"] != null)
                            {
                                if (C1FlexGrid0[e.Row, "Transaction"] != null)
                                {
                                    if (C1FlexGrid0[e.Row, "Transaction"].ToString().Trim() != "")
                                    {
                                        C1FlexGrid0.Rows[e.Row].Style = C1FlexGrid0.Styles["ChangedFildRow"];
                                    }
                                    else
                                    {
                                        C1FlexGrid0.Rows[e.Row].Style = C1FlexGrid0.Styles["Normal"];
                                    }

                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures here are logged at Info level and only end this case, not
                            // the whole draw.
                            Global.loggerLog.Info("[Orders.cs > CFGrid_OwnerDrawCell]" + ex.ToString());
                        }
                        break;
                    // These two columns are highlighted cell by cell rather than by row, and only
                    // when Transaction is non-blank. A blank Transaction keeps the default style.
                    case "RecvTime":
                    case "PosChange":
                        if (C1FlexGrid0.Cols["Transaction"] != null)
                        {
                            if (C1FlexGrid0[e.Row, "Transaction"] != null)
                            {
                                if (C1FlexGrid0[e.Row, "Transaction"].ToString().Trim() != "")
                                {
                                    e.Style = C1FlexGrid0.Styles["ChangedFildRow"];
                                }
                            }
                        }
                      
                        break;
                    // The style key is the column name joined directly to the raw value, so a raw
                    // value of "1" looks up "Result1". If no such style exists, the default style
                    // is kept.
                    case "Result":
                        e.Text = Mapping.Result_Info(C1FlexGrid0[e.Row, Col].ToString()).Name;
                        sParam = Col + C1FlexGrid0[e.Row, Col].ToString();
                        if (C1FlexGrid0.Styles[sParam] != null) 
                        {
                            e.Style = C1FlexGrid0.Styles[sParam];
                        }
                        break;
                    // Unlike the other coded columns, the key uses an underscore separator: the
                    // raw value "L" looks up "SideType_L".
                    case "SideType":
                        e.Text = Mapping.Pos.SideType_Info(C1FlexGrid0[e.Row, Col].ToString()).Name;
                        sParam = Col + "_" + C1FlexGrid0[e.Row, Col].ToString();
                        if (C1FlexGrid0.Styles[sParam] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[sParam];
                        }
                        break;
                    case "LockChannel":
                        e.Text = Mapping.Pos.LockChannel_Info(C1FlexGrid0[e.Row, Col].ToString()).Name;
                        sParam = Col + C1FlexGrid0[e.Row, Col].ToString();
                        if (C1FlexGrid0.Styles[sParam] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[sParam];
                        }
                        break;
                    case "LockStatus":
                        e.Text = Mapping.Pos.LockStatus_Info(C1FlexGrid0[e.Row, Col].ToString()).Name;
                        sParam = Col + C1FlexGrid0[e.Row, Col].ToString();
                        if (C1FlexGrid0.Styles[sParam] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[sParam];
                        }
                        break;
                    // Marks the cell when the requested share count differs from Shares. The
                    // comparison is on the cell text, so "1000" against "800" is highlighted.
                    case "OrigReqShares":
                        if (C1FlexGrid0[e.Row, "OrigReqShares"].ToString() != C1FlexGrid0[e.Row, "Shares"].ToString())
                        {
                            e.Style = C1FlexGrid0.Styles["ChangedFild"];
                        }
                        break;
                   
                    // The key adds an "_X" suffix after the value, so a value v looks up
                    // "DMA_Manual" + v + "_X".
                    case "DMA_Manual":
                        e.Text = Mapping.DMA_Manual_X_Info(C1FlexGrid0[e.Row, "DMA_Manual"].ToString()).Name;
                        sParam = Col + C1FlexGrid0[e.Row, "DMA_Manual"].ToString() + "_X";
                        if (C1FlexGrid0.Styles[sParam] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[sParam];
                        }
                        break;
                    
                    // Uses the Error style for any ECode outside the listed success and
                    // in-progress codes. The comparison is on exact text, so "00" or " 0" would
                    // count as an error.
                    case "Message":
                        if (C1FlexGrid0.Cols["ECode"] != null)
                        {
                            if (C1FlexGrid0[e.Row, "ECode"].ToString() != "0" &&
                                C1FlexGrid0[e.Row, "ECode"].ToString() != "1" &&
                                C1FlexGrid0[e.Row, "ECode"].ToString() != "-244" &&  //單正在連線送出處理中
                                C1FlexGrid0[e.Row, "ECode"].ToString() != "-245" && //強制解鎖成功
                                C1FlexGrid0[e.Row, "ECode"].ToString() != "-246" && //更新鎖定檔鎖定狀態 LockStatus 成功
                                C1FlexGrid0[e.Row, "ECode"].ToString() != "-247"   //部分成交成功
                                )
                            {
                                e.Style = C1FlexGrid0.Styles["Error"];
                            }
                        }
                       
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception while drawing is logged. The cell is then drawn with whatever text
                // and style had already been set.
                Global.loggerLog.Error(ex.ToString());
            }

          
        }

        /// <summary>
        /// Overload that uses the column name as its caption too.
        /// </summary>
        public static void CFGrid_AddCols(C1FlexGrid C1FlexGrid0,ref int ColNo, string Name0, bool Visible0, int Width0)
        {
            string Caption0 = Name0;
            CFGrid_AddCols(C1FlexGrid0, ref ColNo, Caption0, Name0, Visible0, Width0);
        }

        /// <summary>
        /// Appends a column, adds one to ColNo, and configures Cols[ColNo]. The caller must keep
        /// ColNo equal to the index of the last existing column, because the settings are written
        /// by that index. Example: with columns 0 to 4 and ColNo 4, the new column becomes 5 and
        /// ColNo becomes 5. Defaults are a read-only string column with left text and a centred
        /// header.
        /// </summary>
        public static void CFGrid_AddCols(C1FlexGrid C1FlexGrid0, ref int ColNo, string Caption0, string Name0, bool Visible0, int Width0)
        {
            try
            {
                C1FlexGrid0.Cols.Add();
                ColNo = ColNo + 1;
                C1FlexGrid0.Cols[ColNo].Caption = Caption0;
                C1FlexGrid0.Cols[ColNo].Name = Name0;
                C1FlexGrid0.Cols[ColNo].Visible = Visible0;
                C1FlexGrid0.Cols[ColNo].AllowEditing = false;
                // A negative width falls back to 40, while zero is applied as given.
                if (Width0 >= 0) C1FlexGrid0.Cols[ColNo].Width = Width0;
                else C1FlexGrid0.Cols[ColNo].Width = 40;
                C1FlexGrid0.Cols[ColNo].TextAlignFixed = TextAlignEnum.CenterTop;
                C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.LeftTop; 
                C1FlexGrid0.Cols[ColNo].DataType = typeof(string);
                
                // Runs last so that the per-name settings override the defaults above.
                CFGrid_SetCols(C1FlexGrid0, Name0);

                
            }
            catch(Exception ex) 
            { 
                Global.loggerLog.Error(ex.ToString());
            }
            

        }

        /// <summary>
        /// Per-name overrides of the defaults; unlisted names keep them. Check is the only column
        /// made editable, as a bool column. The share-count columns become int with format "#,##0",
        /// so 1234567 displays as 1,234,567.
        /// </summary>
        public static void CFGrid_SetCols(C1FlexGrid C1FlexGrid0, string Name0)
        {
            try
            {
                switch (Name0)
                {
                    case "Adjust":
                        C1FlexGrid0.Cols[Name0].TextAlignFixed = TextAlignEnum.CenterTop;
                        C1FlexGrid0.Cols[Name0].TextAlign = TextAlignEnum.CenterTop;
                        break;
                    case "Check":
                        C1FlexGrid0.Cols[Name0].DataType = typeof(bool);
                        C1FlexGrid0.Cols[Name0].AllowEditing = true;
                        C1FlexGrid0.Cols[Name0].TextAlign = TextAlignEnum.CenterTop;
                        break;

                    case "SideType":
                        C1FlexGrid0.Cols[Name0].TextAlignFixed = TextAlignEnum.LeftTop;
                        C1FlexGrid0.Cols[Name0].TextAlign = TextAlignEnum.LeftTop;
                        break;
                    case "LockStatus":
                        C1FlexGrid0.Cols[Name0].TextAlignFixed = TextAlignEnum.CenterTop;
                        C1FlexGrid0.Cols[Name0].TextAlign = TextAlignEnum.LeftTop;
                        break;
                    case "LockChannel":
                        C1FlexGrid0.Cols[Name0].TextAlignFixed = TextAlignEnum.LeftTop;
                        C1FlexGrid0.Cols[Name0].TextAlign = TextAlignEnum.LeftTop;
                        break;
                    case "CompID":
                        
                        break;
                    case "Shares":
                        C1FlexGrid0.Cols[Name0].TextAlignFixed = TextAlignEnum.CenterTop;
                        C1FlexGrid0.Cols[Name0].DataType = typeof(int);
                        C1FlexGrid0.Cols[Name0].TextAlign = TextAlignEnum.RightTop;
                        C1FlexGrid0.Cols[Name0].Format = "#,##0";
                        break;
                    case "OrigReqShares":
                    case "SellShares":
                    case "CancelShares":
                    case "ForceShares":
                    case "LockedShares":
                    case "RemainShares":
                    case "LockShares":
                    case "LockShareTotal":
                    case "ForceSharesTotal":
                    case "LockSharePrelock":
                    case "ForceSharesPrelock":
                    case "LockShareOnline":
                    case "ForceSharesOnline":
                    case "LockShareUnknown":   // Lock股票UnKnow單
                    case "ForceSharesUnknown": // Force股票UnKnow單
                    case "AfterShares":
                        C1FlexGrid0.Cols[Name0].TextAlignFixed = TextAlignEnum.LeftTop;
                        C1FlexGrid0.Cols[Name0].DataType = typeof(int);
                        C1FlexGrid0.Cols[Name0].TextAlign = TextAlignEnum.RightTop;
                        C1FlexGrid0.Cols[Name0].Format = "#,##0";
                        break;
                    case "DMA_Manual":
                        C1FlexGrid0.Cols[Name0].TextAlignFixed = TextAlignEnum.LeftTop;
                        break;
                }
            }
            catch (Exception ex) { Global.loggerLog.Error(ex.ToString()); }
        }

        /// <summary>
        /// Clears the table, then stores each selected row's Shares under the key
        /// CompID|BrokerID|Account|Symbol. A null cell adds empty text to the key, as in "A|B||S".
        /// When two rows share a key, the later row's Shares wins.
        /// </summary>
        public static void CFGrid_RowSelToHT_Position(C1FlexGrid C1FlexGrid0, ref Hashtable HashTable0)
        {
            HashTable0.Clear();

            for (int i = 0; i < C1FlexGrid0.Rows.Selected.Count; i++)
            {
                Row Row = C1FlexGrid0.Rows.Selected[i];
                HashTable0[(Row["CompID"])?.ToString() +
                    "|" + (Row["BrokerID"])?.ToString() +
                    "|" + (Row["Account"])?.ToString() +
                    "|" + (Row["Symbol"])?.ToString()] =
                    Row["Shares"];
            }
        }

        /// <summary>
        /// Restores a selection saved by CFGrid_RowSelToHT_Position. It first deselects rows whose
        /// key is not stored, then selects every row whose key is stored. A key stored with a null
        /// Shares value counts as absent here.
        /// </summary>
        public static void CFGrid_RowSelFromHT_Position(C1FlexGrid C1FlexGrid0, ref Hashtable HashTable0)
        {
            // Walks from the end, so rows dropped from the selection during the loop do not shift
            // the positions still to be visited.
            for (int j = C1FlexGrid0.Rows.Selected.Count - 1; j >= 0; j--)
            {
                int i = C1FlexGrid0.Rows.Selected[j].Index;
                Row Row = C1FlexGrid0.Rows[i];
                if (HashTable0[(Row["CompID"])?.ToString() + 
                    "|" + (Row["BrokerID"])?.ToString() + 
                    "|" + (Row["Account"])?.ToString() + 
                    "|" + (Row["Symbol"])?.ToString()] == null) Row.Selected = false;
            }
            // k counts the matched rows. The scan stops once k reaches the number of stored keys,
            // and duplicate rows beyond that count are not selected.
            int k = 0;
            for (int i = 0; i < C1FlexGrid0.Rows.Count && k < HashTable0.Count; i++)
            {
                Row Row = C1FlexGrid0.Rows[i];
                if (HashTable0[(Row["CompID"])?.ToString() + 
                    "|" + (Row["BrokerID"])?.ToString() + 
                    "|" + (Row["Account"])?.ToString() + 
                    "|" + (Row["Symbol"])?.ToString()] != null)
                {
                    Row.Selected = true;
                    // The first matching row becomes the grid's current row.
                    if (k == 0) C1FlexGrid0.Row = i;
                    k++;
                }
            }
        }

        public static bool PositionImpDT(string LockChannel, string SideType, string CompID, string BrokerID, string Account, DataTable dt, string Path0)
        {
            bool bResult = false;

            return bResult;
            
        }


        public static void PositionImpSend( DataTable dt ,
            string LockAction , string ReqCommand , bool ForceNoLock)
        {
        }


        /// <summary>
        /// 計算剩餘數量
        /// </summary>
        /// <param name="LockStatus"></param>
        /// <param name="Shares"></param>
        /// <param name="SellShares"></param>
        /// <param name="CancelShares"></param>
        /// <returns></returns>
        public static int GetRemainShares(string LockStatus, int Shares, int SellShares, int CancelShares)
        {
            int RemainShares = 0;
            //改成如果是鎖定才要顯示
            if (LockStatus == "L")
            {
                RemainShares = Shares + CancelShares - SellShares;
            }
            return RemainShares;
        }

        #endregion

        #region Get & Set Data

        /// <summary>
        /// Fills the combo box and its table through DbHelper, then inserts a row with CompID
        /// "IOMS" at position 1. DataRowCollection.InsertAt appends when the position is past the
        /// end, so an empty table gets the row at index 0. Columns other than CompID keep their
        /// default values.
        /// </summary>
        public static void LoadCompID(ref ComboBox comCompID, ref DataTable dtCompID, ref string strMsg)
        {
            try
            {
                DbHelper.GetCompID_R_DTComboBox(ref comCompID, ref dtCompID, true, "", false, ref strMsg);
                if (dtCompID != null)
                {
                     DataRow drNew = dtCompID.NewRow();
                    drNew["CompID"] = "IOMS";

                    // A row fresh from NewRow is Detached, so this check passes for drNew.
                    if (drNew.RowState == DataRowState.Detached)
                    {
                        dtCompID.Rows.InsertAt(drNew, 1);
                    }
                    
                }

                // Errors that DbHelper reports through strMsg are left for the caller to read.
                // Only thrown exceptions are logged here.
                return;
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error( "[Pos][LoadCompID]" + ex.ToString());
            }
        }

        /// <summary>
        /// Sets the request-command combo and the force-no-lock checkbox from the chosen lock
        /// action. Only EQUAL and REMAIN leave the command editable, and only REMAIN defaults it to
        /// MAX. REDUCE and UNLOCK disable the checkbox. Unknown actions behave like ADD.
        /// </summary>
        public static void LockAction_Change(ComboBox comLockAction0, ref ComboBox comReqCommand0,ref CheckBox chk_ForceNoLock)
        {
            try
            {
                // A null SelectedValue throws here. The exception is logged and both controls are
                // left unchanged.
                switch (comLockAction0.SelectedValue.ToString())
                {
                    case "EQUAL":
                        comReqCommand0.Enabled = true;
                        comReqCommand0.SelectedValue = Mapping.Pos.ReqCommand.REQUEST;
                        chk_ForceNoLock.Enabled = true;
                        break;
                    case "ADD":
                        comReqCommand0.Enabled = false;
                        comReqCommand0.SelectedValue = Mapping.Pos.ReqCommand.REQUEST;
                        chk_ForceNoLock.Enabled = true;
                        break;
                    case "REDUCE":
                        comReqCommand0.Enabled = false;
                        comReqCommand0.SelectedValue = Mapping.Pos.ReqCommand.REQUEST;
                        chk_ForceNoLock.Enabled = false;
                        break;
                    case "REMAIN":
                        comReqCommand0.Enabled = true;
                        comReqCommand0.SelectedValue = Mapping.Pos.ReqCommand.MAX;
                        chk_ForceNoLock.Enabled = true;
                        break;
                    case "UNLOCK":
                        comReqCommand0.Enabled = false;
                        comReqCommand0.SelectedValue = Mapping.Pos.ReqCommand.REQUEST;
                        chk_ForceNoLock.Enabled = false;
                        break;
                    default:
                        comReqCommand0.Enabled = false;
                        comReqCommand0.SelectedValue = Mapping.Pos.ReqCommand.REQUEST;
                        chk_ForceNoLock.Enabled = true;
                        break;
                    
                }
                
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error("[Pos][LockAction_Change]" + ex.ToString());
            }

        }
        #endregion

    }
}
