/*
 * Applies gateway replies to the order table Global.DtOrderManual and to the pending and park
 * hashtables held in FIXParser. ProcRecvDataByMsgType loads each raw message into the static
 * FIXParser and routes it by message type. Execution reports (35=8) and cancel rejects (35=9) go
 * through ProData_8 and ProData_9 to Global.RecvToDT.Order. Request acknowledgements (U_Rtn_R) go
 * through ProDataU_Rtn_R to the _OK or _Error handler, and park replies (U_OrdPark_R) are written
 * straight onto the matching row. UpdateGVRowDataByStatus and the htCheck helpers read tags from
 * whichever message FIXParser loaded last, so they must run before another message is loaded.
 * Resend batches are requested by ResumeReSend, counted by CheckMsgTypeTag35 and replayed line by
 * line by ProDataU_ReSend.
 */
namespace FIXOMS
{
    using FIXOMS.F500;
    using FIXOMS.util;
    using System;
    using System.Collections;
    using System.Data;
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// Every member is static, so all callers share the same state: this class's ReSendDataCount
    /// field plus the shared objects it reaches in Global, FIXParser, FIXBodyMaker and ConnJas1Svr.
    /// </summary>
    public class DAL
    {
        /// <summary>
        /// Running total of resend messages announced by the server: each CheckMsgTypeTag35(msg,
        /// ref cnt) call that finds tag 50302 adds its count, and ProDataU_ReSend sets it back to 0
        /// after logging it once a batch reports zero messages.
        /// </summary>
        public static int ReSendDataCount;

        /// <summary>
        /// Copies one amended FIX field into its matching "_R" column of an order row. Only tags
        /// 38, 40, 44, 59, 21049, 126 and 432 are mapped; for example, tag "44" with value "12.5"
        /// sets Price_R to "12.5". The value is stored as the raw string, with no parsing.
        /// </summary>
        private static bool setValueToDtOrderManualRow(ref DataRow dr, string fixTag, string fixVal)
        {
            switch (fixTag)
            {
                case "38":
                    dr["OrderQty_R"] = fixVal;
                    break;

                case "40":
                    dr["OrdType_R"] = fixVal;
                    break;

                case "44":
                    dr["Price_R"] = fixVal;
                    break;

                case "59":
                    dr["TimeInForce_R"] = fixVal;
                    break;

                case "21049":
                    dr["Instruction_R"] = fixVal;
                    break;

                case "126":
                    dr["ExpireTime_R"] = fixVal;
                    break;

                case "432":
                    dr["ExpireDate_R"] = fixVal;
                    break;

                // An unmapped tag leaves the row as it was and returns false; ProcAmendedTag and
                // ProcAmendedTagOK ignore this return value, so an unknown tag is skipped without
                // any log entry.
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Resets all seven "_R" columns that setValueToDtOrderManualRow can fill back to empty
        /// strings. The amend handlers call it when the row's AmendedTag is empty, so a row with no
        /// pending amend shows no amended values.
        /// </summary>
        private static void clearValueToDtOrderManualRow(ref DataRow dr)
        {
            dr["OrderQty_R"] = "";
            dr["OrdType_R"] = "";
            dr["Price_R"] = "";
            dr["TimeInForce_R"] = "";
            dr["Instruction_R"] = "";
            dr["ExpireTime_R"] = "";
            dr["ExpireDate_R"] = "";
        }

        /// <summary>
        /// Entry point for one raw gateway message whose type has already been taken from tag 35
        /// (see CheckMsgTypeTag35). Every branch that reads tags first calls
        /// FIXParser.SetFIXSource, and every later GetTagValue call, here or in the methods it
        /// calls, reads from that loaded message. If the message cannot be loaded, the method
        /// returns at once and changes nothing.
        /// </summary>
        public static void ProcRecvDataByMsgType(string RecvData, string MsgType)
        {
            switch (MsgType)
            {
                case "8":
                    // SetFIXSource returning false means RecvData could not be loaded. The method
                    // then returns without logging and without calling CallUIUpdate.
                    if (!FIXParser.SetFIXSource(RecvData))
                    {
                        return;
                    }
                    // OrdStatus (39) and ExecType (150) are turned into single chars because
                    // ProData_8 and the status switches further down compare char literals such as
                    // '0' and 'E'.
                    char ordStatus = FIXOMS.util.Common.Covt_Char(FIXParser.GetTagValue("39"));
                    char execType = FIXOMS.util.Common.Covt_Char(FIXParser.GetTagValue("150"));
                    string orderID = FIXParser.GetTagValue("37");
                    string execID = FIXParser.GetTagValue("17");
                    Global.loggerLog.Debug(" > GW[8] OrderID:" + orderID + " ExecID:" + execID + " OrdStatus:" + ordStatus.ToString() + " ExecType:" + execType.ToString() + "--" + RecvData);

                    // The order table is updated first and the UI is told about the OrderID only
                    // afterwards, so the screen refresh sees the row in its new state.
                    ProData_8(orderID, ordStatus, execType, execID);
                    Global.CallUIUpdate(orderID);

                    break;

                // Cancel rejects take the same path as execution reports, except that ProData_9
                // sends them to OrderDealErr instead of OrderDeal.
                case "9":
                    if (!FIXParser.SetFIXSource(RecvData))
                    {
                        return;
                    }
                    ordStatus = FIXOMS.util.Common.Covt_Char(FIXParser.GetTagValue("39"));
                    execType = FIXOMS.util.Common.Covt_Char(FIXParser.GetTagValue("150"));
                    orderID = FIXParser.GetTagValue("37");
                    execID = FIXParser.GetTagValue("17");
                    Global.loggerLog.Debug(" > GW[9] OrderID:" + orderID + " ExecID:" + execID + " OrdStatus:" + ordStatus.ToString() + " ExecType:" + execType.ToString() + "--" + RecvData);
                    ProData_9(orderID, ordStatus, execType, execID);
                    Global.CallUIUpdate(orderID);

                    break;

                // A U_Rtn_R acknowledgement carries the request's ExecID in tag 50002, the OrderID
                // in tag 50001 and a status in tag 50003. ProDataU_Rtn_R reads "0" as success and
                // "-1" as failure.
                case "U_Rtn_R":
                    if (!FIXParser.SetFIXSource(RecvData))
                    {
                        return;
                    }
                    execID = FIXParser.GetTagValue("50002");
                    orderID = FIXParser.GetTagValue("50001");
                    // htUpLoadDataProcessing maps the ExecID of an outgoing request to the type of
                    // that request, and that value is passed on as the MsgType that
                    // ProDataU_Rtn_R_OK and _Error switch on. An ExecID that is not in the table
                    // is only logged, and ProcessUpLoadData_Finish is not called for it.
                    if (FIXParser.htUpLoadDataProcessing.Contains(execID))
                    {
                        Global.loggerLog.Debug(" > GW[U_Rtn_R] OrderID:" + orderID + " ExecID:" + execID + "--" + RecvData);
                        ProDataU_Rtn_R(FIXParser.GetTagValue("50003"), execID, orderID, FIXParser.htUpLoadDataProcessing[execID].ToString());
                    }
                    else
                    {
                        Global.loggerLog.Error("htUpLoadDataProcessing沒對應資料 ExecID:" + execID + "--" + RecvData);
                    }
                    break;

                // A park reply carries the OrderID in tag 37 and the new trader in tag 21059. The
                // trader is written into the column mapped for tag 21053, and that value then
                // decides whether the order is in the park list.
                case "U_OrdPark_R":
                    if (!FIXParser.SetFIXSource(RecvData))
                    {
                        return;
                    }
                    orderID = FIXParser.GetTagValue("37");
                    string trader = FIXParser.GetTagValue("21059");
                    string sFilter = "OrderID='" + orderID + "'";
                    // Only the first row that matches the OrderID is used. The OrderID is placed
                    // inside single quotes in the filter, so a quote character inside it changes
                    // how the filter is read.
                    DataRow[] dr = Global.DtOrderManual.Select(sFilter);
                    if (dr.Length > 0)
                    {
                        Global.loggerLog.Debug(" > GW[U_OrdPark_R] OrderID:" + orderID + "--" + RecvData);
                        var row = dr[0];
                        // The trader value is trimmed before it is stored, so a trader made only
                        // of spaces is stored as an empty string and is treated as parked by the
                        // check below.
                        row[FIXParser.htTagNameMap["21053"].ToString()] = trader.Trim();
                        // AcceptChanges makes the new trader the row's committed value before the
                        // row is passed to CallBRIVATIXOrde with "2".
                        row.AcceptChanges();
                        Global.CallBRIVATIXOrde(row, "2");

                        // An empty trader puts the order into FIXParser.htCheckParkStatus, and a
                        // non-empty trader takes it out. Both helpers run while this message is
                        // still loaded, which matters because the remove helper looks the OrderID
                        // up from tag 37.
                        if (trader.Trim() == "")
                            ProhtCheckParkStatus_Add(row);
                        else
                            ProhtCheckParkStatus_Remove(row);
                    }
                    else
                    {
                        Global.loggerLog.Debug("U_OrdPark_R Error-查無資料OrderID:" + orderID + " Trader:" + trader);
                    }
                    // EventOrderPark fires for the OrderID even when no matching row was found, so
                    // listeners are told whether or not the row changed.
                    Global.EventOrderPark(orderID);
                    break;

                case "U_UpdOrdAcct_R":
                    if (!FIXParser.SetFIXSource(RecvData))
                    {
                        return;
                    }
                    Global.loggerLog.Error("FIXParser.GetTagValue(35)未定義: " + MsgType);
                    break;

                case "U_MDealER_R":
                    if (!FIXParser.SetFIXSource(RecvData))
                    {
                        return;
                    }
                    Global.loggerLog.Error("FIXParser.GetTagValue(35)未定義: " + MsgType);
                    break;

                case "U_UDealER":
                    if (!FIXParser.SetFIXSource(RecvData))
                    {
                        return;
                    }
                    Global.loggerLog.Error("FIXParser.GetTagValue(35)未定義: " + MsgType);
                    break;

                case "U_ReSend":
                    break;

                // CheckMsgTypeTag35 returns the whole first field when it does not start with tag
                // 35, so a badly ordered message ends up here and is logged with its raw data.
                default:
                    Global.loggerLog.Error("資料第一個位置非Tag35: [" + MsgType + "] Data:" + RecvData);
                    break;
            }
        }

        /// <summary>
        /// 處理微調
        /// </summary>
        /// <param name="dr"></param>
        public static void ProcAmendedTag(ref DataRow dr)
        {
            // Applies a row's pending amend list to its "_R" display columns. AmendedTag holds
            // tag/value pairs: each pair is split at character code 3, and pairs are separated by
            // character code 2. Unlike ProcAmendedTagOK, this method leaves AmendedTag in place,
            // so the same amend can be applied again by a later report.
            string AmendedTag = dr["AmendedTag"].ToString();
            if (AmendedTag != "")
            {
                // For example, "38" + (char)3 + "50" + (char)2 + "44" + (char)3 + "12.5" gives
                // OrderQty_R "50" and Price_R "12.5". A trailing separator leaves an empty final
                // entry.
                string[] AmendedTagArray = AmendedTag.Split(Convert.ToChar(2));
                Global.loggerLog.Info("(ProcAmendedTag)\t- " + AmendedTag);
                for (int i = 0; i < AmendedTagArray.Length; i++)
                {
                    try
                    {
                        int FIXPos = AmendedTagArray[i].IndexOf(System.Convert.ToChar(3));
                        // An entry without the tag/value separator ends the whole loop, not just
                        // that entry, so every entry after it is skipped too. An empty trailing
                        // entry after a final separator stops the loop in the same way.
                        if (FIXPos == -1) //防止亂碼判斷
                        {
                            break; //代表亂碼，離開迴圈
                        }
                        string fixTag = AmendedTagArray[i].Substring(0, FIXPos);
                        string fixVal = AmendedTagArray[i].Substring(FIXPos + 1);
                        // Each entry is written separately, and an exception in one entry is
                        // logged inside the loop. Entries before and after it are still processed.
                        setValueToDtOrderManualRow(ref dr, fixTag, fixVal);
                    }
                    catch (Exception Err)
                    {
                        Global.loggerLog.Error(Err.ToString());
                    }
                }
            }
            else
            {
                // An empty AmendedTag means no amend is pending, so every amended display column
                // is cleared.
                clearValueToDtOrderManualRow(ref dr);
            }
        }

        /// <summary>
        /// 處理微調
        /// </summary>
        /// <param name="dr"></param>
        public static void ProcAmendedTagOK(ref DataRow dr)
        {
            // Same parsing and writes as ProcAmendedTag, but once the pairs have been applied it
            // empties AmendedTag, so the amend is consumed. The reply handlers call this variant
            // for confirmed fills, replacements and cancels.
            string AmendedTag = dr["AmendedTag"].ToString();
            if (AmendedTag != "")
            {
                string[] AmendedTagArray = dr["AmendedTag"].ToString().Split(Convert.ToChar(2));
                Global.loggerLog.Info("(ProcAmendedTag)\t- " + AmendedTag);
                for (int i = 0; i < AmendedTagArray.Length; i++)
                {
                    try
                    {
                        int FIXPos = AmendedTagArray[i].IndexOf(System.Convert.ToChar(3));
                        if (FIXPos == -1) //防止亂碼判斷
                        {
                            break; //代表亂碼，離開迴圈
                        }
                        string fixTag = AmendedTagArray[i].Substring(0, FIXPos);
                        string fixVal = AmendedTagArray[i].Substring(FIXPos + 1);
                        setValueToDtOrderManualRow(ref dr, fixTag, fixVal);
                    }
                    catch (Exception Err)
                    {
                        Global.loggerLog.Error(Err.ToString());
                    }
                }
                // Because the list is cleared here, any later ProcAmendedTag or ProcAmendedTagOK
                // call on the same row takes the empty branch and blanks all seven "_R" columns.
                dr["AmendedTag"] = "";
            }
            else
            {
                clearValueToDtOrderManualRow(ref dr);
            }
        }

        /// <summary>
        /// 原始請求_正確回應
        /// </summary>
        /// <param name="ExecID"></param>
        /// <param name="OrderID"></param>
        /// <param name="MsgType"></param>
        /// <param name="dr"></param>
        private static void ProDataU_Rtn_R_OK(string ExecID, string OrderID, string MsgType, ref DataRow dr)
        {
            // Handles a success status ("0") for a request this client sent. The reply-type
            // argument is the request type stored in htUpLoadDataProcessing, not a tag from the
            // reply. Any exception is caught and logged at Info level, so the caller then goes on
            // to finish the request anyway.
            try
            {
                switch (MsgType)
                {
                    case "U_Accept":
                        // An accepted request takes the row's current ExecType. "A" sets the
                        // ExecType column to "0" and "E" sets it to "5", and both stamp this
                        // client's ClientID as the owner.
                        switch (dr["ExecType"].ToString())
                        {
                            case "A":
                                dr[FIXParser.htTagNameMap["21053"].ToString()] = Global.ConnData.ClientID;
                                dr[FIXParser.htTagNameMap["150"].ToString()] = "0";
                                // RowStatusID is parsed from its text form, so any stored type
                                // whose text is an integer works: a stored 2 becomes 3. An empty
                                // or non-numeric value throws and is caught below.
                                dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                                dr.AcceptChanges();
                                break;
                            case "E":
                                dr[FIXParser.htTagNameMap["21053"].ToString()] = Global.ConnData.ClientID;
                                dr[FIXParser.htTagNameMap["150"].ToString()] = "5";
                                dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                                dr.AcceptChanges();
                                break;

                            default:
                                Global.loggerLog.Error("ProDataU_Rtn_R_OK U_Accept error! ExecType:" + dr["ExecType"].ToString());
                                break;
                        }

                        break;

                    case "U_Reject":
                        // A rejected request is checked against OrdStatus instead of ExecType. For
                        // any of the pending states A, E or 6 the ExecType column is set to "8"
                        // and the owner and counter are updated as for an accept.
                        switch (dr["OrdStatus"].ToString())
                        {
                            case "A":
                                dr[FIXParser.htTagNameMap["21053"].ToString()] = Global.ConnData.ClientID;
                                dr[FIXParser.htTagNameMap["150"].ToString()] = "8";
                                dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                                dr.AcceptChanges();
                                break;
                            case "E":
                                //取消失敗
                                dr[FIXParser.htTagNameMap["21053"].ToString()] = Global.ConnData.ClientID;
                                dr[FIXParser.htTagNameMap["150"].ToString()] = "8";
                                dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                                dr.AcceptChanges();
                                break;
                            case "6":
                                //取消失敗
                                dr[FIXParser.htTagNameMap["21053"].ToString()] = Global.ConnData.ClientID;
                                dr[FIXParser.htTagNameMap["150"].ToString()] = "8";
                                dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                                dr.AcceptChanges();
                                break;

                            default:
                                Global.loggerLog.Error("ProDataU_Rtn_R_OK U_Reject error! OrdStatus:" + dr["OrdStatus"].ToString());
                                break;
                        }
                        break;
                    // Park and unsolicited-cancel acknowledgements do not change the row here;
                    // they only pass it to CallBRIVATIXOrde with "2" and log the OrderID.
                    case "U_OrdPark":
                        //保留
                        Global.CallBRIVATIXOrde(dr, "2");
                        Global.loggerLog.Info("Park Ordert OK--OrderID" + OrderID);
                        break;
                    case "U_UCxl":
                        Global.CallBRIVATIXOrde(dr, "2");
                        Global.loggerLog.Info("Unsolicited Cancel OK--OrderID" + OrderID);
                        break;
                    default:
                        Global.loggerLog.Error(" ProDataU_Rtn_R_OK Error-MsgType:" + MsgType);
                        break;
                }

                // This logs the raw source still loaded in FIXParser, which is the acknowledgement
                // itself, and it is logged whatever branch was taken above.
                Global.loggerLog.Info(" 成功:" + FIXParser.GetDataSource());
            }
            catch (Exception Err)
            {
                Global.loggerLog.Info(" ProDataU_Rtn_R_OK Error:" + Err.ToString());
            }
        }

        /// <summary>
        /// 原始請求_錯誤回應
        /// </summary>
        /// <param name="ExecID"></param>
        /// <param name="OrderID"></param>
        /// <param name="MsgType"></param>
        /// <param name="dr"></param>
        private static void ProDataU_Rtn_R_Error(string ExecID, string OrderID, string MsgType, ref DataRow dr)
        {
            // Handles a failure status ("-1") for a request this client sent. In every OrdStatus
            // branch the gateway text from tag 58 is stored in Message and RowStatusID goes up by
            // one. The branches differ only in the text added to the log line.
            try
            {
                string logString = "[" + MsgType + "]";

                switch (dr["OrdStatus"].ToString())
                {
                    case "A":
                        logString += "[Accept]Pending New--Fail!";
                        dr.BeginEdit();
                        dr["Message"] = FIXParser.GetTagValue("58");
                        // This cast needs RowStatusID to hold a boxed Int32, unlike the int.Parse
                        // form used elsewhere. Any other stored type throws and is caught at the
                        // bottom of the method.
                        dr["RowStatusID"] = (int)dr["RowStatusID"] + 1;
                        dr.EndEdit();
                        dr.AcceptChanges();
                        break;

                    case "E":
                        logString += "[Accept]Pending Replace--Fail!";
                        dr.BeginEdit();
                        dr["Message"] = FIXParser.GetTagValue("58");
                        dr["RowStatusID"] = (int)dr["RowStatusID"] + 1;
                        dr.EndEdit();
                        dr.AcceptChanges();
                        break;

                    case "6":
                        logString += "[Accept]Pending Cancel--Fail!";
                        dr.BeginEdit();
                        dr["Message"] = FIXParser.GetTagValue("58");
                        dr["RowStatusID"] = (int)dr["RowStatusID"] + 1;
                        dr.EndEdit();
                        dr.AcceptChanges();
                        break;

                    default:
                        logString += "[Accept]為定義OrdStatus--Fail!";
                        dr.BeginEdit();
                        dr["Message"] = FIXParser.GetTagValue("58");
                        dr["RowStatusID"] = (int)dr["RowStatusID"] + 1;
                        dr.EndEdit();
                        dr.AcceptChanges();

                        break;
                }

                // The request type only chooses a log line here; the row has already been changed
                // above.
                switch (MsgType)
                {
                    case "U_Accept":
                        Global.loggerLog.Info("U_Accept Fail--OrderID" + OrderID);
                        break;
                    case "U_Reject":
                        Global.loggerLog.Info("U_Reject Fail--OrderID" + OrderID);
                        break;
                    case "U_OrdPark":
                        Global.loggerLog.Info("Park Ordert Fail--OrderID" + OrderID);
                        break;
                    default:
                        Global.loggerLog.Info("Fail" + MsgType);
                        break;
                }

                Global.loggerLog.Info("GW回應失敗:" + logString + " --" + FIXParser.GetDataSource());

                // The failure dialog is shown only when Global.ReSendDataIsDone is true, so
                // failures replayed during a resend are only logged. MessageBox.Show blocks the
                // calling thread until the user closes it.
                if (Global.ReSendDataIsDone) MessageBox.Show("OrderID:" + OrderID + "\r\n執行失敗!\r\n失敗原因:" + dr["Message"].ToString(), "請求訊息失敗通知");
            }
            catch (Exception Err)
            {
                Global.loggerLog.Error(" ProDataU_Rtn_R_Error--" + Err.ToString());
            }
        }

        /// <summary>
        /// Records an order as waiting for a gateway answer. Only OrdStatus A, E or 6 is added to
        /// FIXParser.htCheckPendingStatus, keyed by the row's OrderID with the status as the value.
        /// Afterwards the park list is brought in line with the row's Trader column, except for
        /// status A.
        /// </summary>
        public static void ProhtCheckPendingStatus_Add(DataRow dr)
        {
            //複選機制執行時會用到
            string OrderID = dr["OrderID"].ToString();
            string OrdStatus = dr["OrdStatus"].ToString();
            switch (OrdStatus)
            {
                case "A":
                case "E":
                case "6":
                    // The lock is taken on the Hashtable object itself, so it only keeps out other
                    // code that locks the same instance.
                    System.Collections.Hashtable lock_ht = FIXParser.htCheckPendingStatus;
                    lock (lock_ht)
                    {
                        // A second add for an OrderID that is already pending keeps the first
                        // status and logs both the stored status and the new one. For example, a
                        // stored "A" followed by a new "E" leaves "A" in the table.
                        if (!FIXParser.htCheckPendingStatus.ContainsKey(OrderID))
                            FIXParser.htCheckPendingStatus.Add(OrderID, OrdStatus);
                        else
                            Global.loggerLog.Error("ProhtCheckPendingStatus_Add Error! OrderID:" + dr["OrderID"].ToString() + " Value:" + FIXParser.htCheckPendingStatus[OrderID] + " 39:" + OrdStatus);
                    }
                    break;
            }

            // For OrdStatus "E", an empty Trader adds the order to the park list and a filled
            // Trader removes it. For "A" the park list is not touched.
            if (OrdStatus != "A") //A是先保留新委託書不算失敗
            {
                if (dr["Trader"].ToString().Trim() == "") //是空的表示為保留單
                    ProhtCheckParkStatus_Add(dr);
                else
                    ProhtCheckParkStatus_Remove(dr);
            }
        }

        /// <summary>
        /// Clears the pending entry and then brings the park list in line with the row's Trader
        /// column. The key is taken from tag 37 of the message FIXParser has loaded, not from the
        /// row, so this only works while the reply for this same order is the active source.
        /// </summary>
        public static void ProhtCheckPendingStatus_Remove(DataRow dr)
        {
            //複選機制執行時會用到
            string orderID = FIXParser.GetTagValue("37").ToString();
            System.Collections.Hashtable lock_ht = FIXParser.htCheckPendingStatus;
            lock (lock_ht)
            {
                if (FIXParser.htCheckPendingStatus.ContainsKey(orderID))
                    FIXParser.htCheckPendingStatus.Remove(orderID);
            }

            // The Trader test has the same meaning as in ProhtCheckPendingStatus_Add: empty means
            // parked, so the order is kept in htCheckParkStatus; otherwise it is removed.
            if (dr["Trader"].ToString().Trim() == "") //是空的表示為保留單
                ProhtCheckParkStatus_Add(dr);
            else
                ProhtCheckParkStatus_Remove(dr);
        }

        //人工單[保留]狀態列表
        public static void ProhtCheckParkStatus_Add(DataRow dr)
        {
            // Adds the row's OrderID to FIXParser.htCheckParkStatus with its current OrdStatus as
            // the value. If the OrderID is already there, the add is skipped without a log, so the
            // first status stored is kept.
            string OrderID = dr["OrderID"].ToString();
            string OrdStatus = dr["OrdStatus"].ToString();
            System.Collections.Hashtable lock_ht = FIXParser.htCheckParkStatus;
            lock (lock_ht)
            {
                if (!FIXParser.htCheckParkStatus.ContainsKey(OrderID))
                    FIXParser.htCheckParkStatus.Add(OrderID, OrdStatus);
            }
        }

        /// <summary>
        /// Removes the park entry whose key is tag 37 of the loaded FIX message. The row argument
        /// is not read, so a call made outside a message handler removes whatever order that loaded
        /// message names.
        /// </summary>
        public static void ProhtCheckParkStatus_Remove(DataRow dr)
        {
            string orderID = FIXParser.GetTagValue("37").ToString();
            System.Collections.Hashtable lock_ht = FIXParser.htCheckParkStatus;
            lock (lock_ht)
            {
                if (FIXParser.htCheckParkStatus.ContainsKey(orderID))
                    FIXParser.htCheckParkStatus.Remove(orderID);
            }
        }


        /// <summary>
        /// 處理回補資料
        /// </summary>
        /// <param name="strData_ReSend"></param>
        /// <param name="SvrResendCnt"></param>
        public static void ProDataU_ReSend(string strData_ReSend, int SvrResendCnt)
        {
            // A positive count means the resend data contains that many messages, one per line.
            // Zero or less means the server has nothing left to send, and the batch is closed.
            if (SvrResendCnt > 0)
            {
                // Lines are split at '\n'. Index 0 is never replayed, because the loop starts at
                // 1; for example, a count of 2 with "H\nM1\nM2" replays M1 and then M2. The data
                // must hold at least count + 1 lines, or indexing past the end throws out of this
                // method.
                string[] strArray = strData_ReSend.Split(new char[] { Convert.ToChar("\n") });
                string Msg = "";

                for (int i = 1; i <= SvrResendCnt; i++)
                {
                    Msg = strArray[i].ToString();
                    // An empty line ends the replay early, so any lines after it in the same batch
                    // are not processed.
                    if (Msg.Length <= 0) break;
                    string recvData_MsgType = CheckMsgTypeTag35(Msg);
                    // Each line is dispatched exactly like a live message, which reloads FIXParser
                    // with that line. Replayed acknowledgements therefore change rows and the
                    // pending and park tables in the same way as live ones.
                    ProcRecvDataByMsgType(Msg, recvData_MsgType);
                }
            }
            else
            {
                // The resend is marked done only when ConnJas1Svr.queDown_ReSend is empty; that
                // flag also turns on the failure dialogs in ProDataU_Rtn_R_Error. The log line and
                // the counter reset run either way.
                if (ConnJas1Svr.queDown_ReSend.Count == 0) Global.ReSendDataIsDone = true;
                Global.loggerLog.Info("ReSend is Finished! -" + strData_ReSend + " ReSend DataCount:" + ReSendDataCount.ToString());
                ReSendDataCount = 0;
            }
        }

        /// <summary>
        /// 主動回應請求(U_Rtn_R)
        /// </summary>
        /// <param name="Status"></param>
        /// <param name="ExecID"></param>
        /// <param name="OrderID"></param>
        /// <param name="MsgType"></param>
        public static void ProDataU_Rtn_R(string Status, string ExecID, string OrderID, string MsgType)
        {
            // Finds the order named by tag 50001 and passes it to the OK or Error handler,
            // depending on the status. When no row matches, only the resend-request pseudo IDs are
            // logged as results. In every case that does not throw,
            // FIXBodyMaker.ProcessUpLoadData_Finish is then called for the ExecID.
            try
            {
                string sFilter = "OrderID='" + OrderID + "'";

                DataRow[] dr = Global.DtOrderManual.Select(sFilter);
                if (dr.Length != 0)
                {
                    var row = dr[0];

                    // Only "0" and "-1" reach a handler. Any other status is logged with the raw
                    // message and leaves the row unchanged.
                    switch (Status)
                    {
                        case "0":
                            ProDataU_Rtn_R_OK(ExecID, OrderID, MsgType, ref row);
                            break;
                        case "-1":
                            ProDataU_Rtn_R_Error(ExecID, OrderID, MsgType, ref row);
                            break;

                        default:
                            Global.loggerLog.Error("Status 錯誤:" + FIXParser.GetDataSource());
                            break;
                    }
                }
                else
                {
                    // Resend requests are acknowledged under the OrderID "U_ReSendReqALL" or
                    // "U_ReSendReq" and have no row in the order table. Both IDs share the same
                    // log lines.
                    switch (OrderID)
                    {
                        case "U_ReSendReqALL":
                        case "U_ReSendReq":
                            switch (Status)
                            {
                                case "0":
                                    Global.loggerLog.Info("U_ReSendReqALL-Resend OK");
                                    break;

                                case "-1":
                                    Global.loggerLog.Info("U_ReSendReqALL-Resend Fail");
                                    break;
                                default:
                                    Global.loggerLog.Error("Status 錯誤:" + FIXParser.GetDataSource());
                                    break;
                            }

                            break;
                        default:
                            Global.loggerLog.Error("找不到母單資料 OrderID:" + OrderID + " ExecID:" + ExecID);
                            break;
                    }
                }

                // This runs after both the row and the no-row paths, so an ExecID is finished even
                // when its order could not be found. An exception from Select or from either
                // handler skips it, because it is then caught below.
                FIXBodyMaker.ProcessUpLoadData_Finish(ExecID);
            }
            catch (Exception Err)
            {
                Global.loggerLog.Error("ProDataU_Rtn_R" + Err.ToString());
            }
        }

        //保留工作檯單子_正確
        public static void ProData_U_OrdPark_R(string OrderID)
        {
        }

        /// <summary>
        /// The switch has only a default arm, so every OrdStatus is passed unchanged to
        /// RecvToDT.Order.OrderDeal together with the ExecType and ExecID.
        /// </summary>
        public static void ProData_8(string OrderID, char OrderStatus, char ExecType, string ExecID)
        {
            switch (OrderStatus)
            {
                default:
                    Global.RecvToDT.Order.OrderDeal(OrderID, OrderStatus, ExecType, ExecID);
                    break;
            }
        }

        /// <summary>
        /// As in ProData_8, every OrdStatus takes the default arm, but the call goes to
        /// OrderDealErr.
        /// </summary>
        public static void ProData_9(string OrderID, char OrderStatus, char ExecType, string ExecID)
        {
            switch (OrderStatus)
            {
                default:
                    Global.RecvToDT.Order.OrderDealErr(OrderID, OrderStatus, ExecType, ExecID);
                    break;
            }
        }

        /// <summary>
        /// Runs a DataTable.Select and returns the number of matches, with the rows passed back
        /// through dr. An invalid filter is logged and returns -1, and dr then keeps the value the
        /// caller passed in.
        /// </summary>
        public static int SearchRaw(string filterString, ref DataTable dt, ref DataRow[] dr)
        {
            int count = 0;
            try
            {
                dr = dt.Select(filterString);
                count = dr.Length;
            }
            catch (Exception err)
            {
                count = -1;
                Global.loggerLog.Error(err.ToString());
            }
            return count;
        }

        /// <summary>
        /// Asks the server for resend data starting from LastReSendDataID. The request is queued
        /// under a lock on queUp_ReSend, and areSendMsg_ReSend is set only afterwards, so whatever
        /// waits on that signal finds the request already in the queue.
        /// </summary>
        public static void ResumeReSend(long LastReSendDataID)
        {
            try
            {
                string LasReSendtID = LastReSendDataID.ToString();

                lock (ConnJas1Svr.queUp_ReSend)
                {
                    ConnJas1Svr.queUp_ReSend.Enqueue(FIXBodyMaker.U_ReSendReq(LasReSendtID));
                }

                ConnJas1Svr.areSendMsg_ReSend.Set();
                Global.loggerLog.Info("送出回補需求，開始回補ID:" + LasReSendtID);
                return;

            }
            catch (System.Exception ex)
            {

                // Failures here are written only to Debug output, not to the program log, and the
                // caller is not told.
                Debug.WriteLine(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Same as the one-argument overload, but it also sends a message count to U_ReSendReq. It
        /// has no try/catch, so any exception goes back to the caller.
        /// </summary>
        public static void ResumeReSend(long LastReSendDataID, int ReSendCnt)
        {
            string LasReSendtID = LastReSendDataID.ToString();
            lock (ConnJas1Svr.queUp_ReSend)
            {
                ConnJas1Svr.queUp_ReSend.Enqueue(FIXBodyMaker.U_ReSendReq(LasReSendtID, ReSendCnt.ToString()));
            }

            ConnJas1Svr.areSendMsg_ReSend.Set();
            Global.loggerLog.Info("送出回補需求，開始回補ID:" + LasReSendtID);
        }

        /// <summary>
        /// 設定DataGridView列值
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="OrdStatus"></param>
        public static void UpdateGVRowDataByStatus(ref DataTable dt, ref DataRow dr, string Filter, string OrderID, char OrdStatus, char ExecType, string ExecID)
        {
            // Copies the loaded execution report onto one order row according to OrdStatus and
            // ExecType. Every value comes from FIXParser.GetTagValue, so the report must still be
            // the active source. Each branch makes its edits between BeginEdit and EndEdit and
            // commits with AcceptChanges. Some branches then call CallBRIVATIXOrde with "1" or "2"
            // and update the pending list; the rest only update the row.
            try
            {
                // These calls run before any branch, so the tag 58 text is ready for the Message
                // column that most branches build.
                string Trader = FIXParser.GetTagValue("21053").ToString();
                string sMsg = FIXParser.GetTagValue("58").ToString();
                string returnString = "";

                // Tag 58 is written before any BeginEdit, so this column changes even when
                // OrdStatus matches no branch.
                dr[FIXParser.htTagNameMap["58"].ToString()] = sMsg;

                switch (OrdStatus)
                {
                    // '0' is the new-order confirmation. It rewrites price, quantity, ClOrdID and
                    // owner fields and then removes the order from the pending list.
                    case '0':
                        dr.BeginEdit();
                        // double.Parse and long.Parse throw on an empty or non-numeric tag. The
                        // exception goes to the catch at the bottom, and the rest of the branch is
                        // skipped, including AcceptChanges and the pending and park updates.
                        dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString()); //成交均價
                        dr[FIXParser.htTagNameMap["11"].ToString()] = FIXParser.GetTagValue("11").ToString();             //Client Order ID
                        dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString()); //成交量
                        dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                 //ExecID
                        dr[FIXParser.htTagNameMap["31"].ToString()] = Common.Covt_Double(FIXParser.GetTagValue("31").ToString()); //單次成交價格
                        dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32").ToString()); //單次成交數量
                        dr[FIXParser.htTagNameMap["38"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("38").ToString()); //交易數量
                        dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                        dr[FIXParser.htTagNameMap["41"].ToString()] = FIXParser.GetTagValue("41").ToString();            //orig
                        dr[FIXParser.htTagNameMap["44"].ToString()] = double.Parse(FIXParser.GetTagValue("44").ToString()); //交易價格
                        dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime
                        dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString()); //尚未成交數量
                        dr[FIXParser.htTagNameMap["21053"].ToString()] = FIXParser.GetTagValue("21053").ToString();

                        //非回覆本人的母單新增
                        if (FIXParser.GetTagValue("21053") != Global.ConnData.ClientID && FIXParser.GetTagValue("21053") != "")
                            dr["RowStatusID"] = -1;

                        // The counter is set to -1 first when tag 21053 names another client, so
                        // it becomes 0. For example, a stored 4 becomes 5 when tag 21053 is this
                        // client's ID or empty, and 0 when it names someone else.
                        dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                        dr["OrdStatus"] = OrdStatus;
                        dr["ExecType"] = ExecType;
                        dr["Message"] = sMsg + " : " + Mapping.MsgCode_Info(sMsg).Name;
                        dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());
                        dr.EndEdit();
                        dr.AcceptChanges();

                        // The order is confirmed, so it leaves the pending list. The park check
                        // inside the remove then uses the owner column just written from tag
                        // 21053.
                        ProhtCheckPendingStatus_Remove(dr);
                        break;

                    // Pending cancel ('6') and pending replace ('E') are split again by ExecType,
                    // because fill reports and trade corrections can arrive while the order is
                    // still in those states.
                    case '6':
                    case 'E':
                        switch (ExecType)
                        {
                            // A pending acknowledgement updates IDs, instruction and condition
                            // fields, applies any amend list without consuming it, and then adds
                            // the order to the pending list.
                            case '6':
                            case 'E':
                                dr.BeginEdit();
                                dr[FIXParser.htTagNameMap["11"].ToString()] = FIXParser.GetTagValue("11").ToString(); //Client Order ID
                                dr[FIXParser.htTagNameMap["41"].ToString()] = FIXParser.GetTagValue("41").ToString(); //Client Order ID--cancle
                                dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                 //ExecID
                                dr[FIXParser.htTagNameMap["20"].ToString()] = FIXParser.GetTagValue("20").ToString();
                                dr[FIXParser.htTagNameMap["6"].ToString()] = FIXParser.GetTagValue("6").ToString();   //成交均價
                                dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60").ToString());
                                dr[FIXParser.htTagNameMap["21049"].ToString()] = FIXParser.GetTagValue("21049").ToString();                //Instruction
                                dr[FIXParser.htTagNameMap["21055"].ToString()] = FIXParser.GetTagValue("21055").ToString();                //conditionID
                                dr[FIXParser.htTagNameMap["21060"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("21060")); //conditionTime

                                dr[FIXParser.htTagNameMap["22009"].ToString()] = Common.Covt_Double(FIXParser.GetTagValue("22009").ToString());
                                dr[FIXParser.htTagNameMap["22010"].ToString()] = Common.Covt_Double(FIXParser.GetTagValue("22010").ToString());

                                dr["OrdStatus"] = OrdStatus;
                                dr["ExecType"] = ExecType;
                                dr["Message"] = sMsg + " : " + Mapping.MsgCode_Info(sMsg).Name;
                                returnString = "Client Accept:" + FIXParser.GetTagValue("58").ToString();

                                dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                                // ProcAmendedTag runs inside the same edit and leaves AmendedTag
                                // set, so the amended values stay visible until a later reply
                                // consumes or clears them.
                                ProcAmendedTag(ref dr);
                                dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());
                                dr.EndEdit();
                                dr.AcceptChanges();

                                // This is called after AcceptChanges, so the pending entry is
                                // keyed by the committed OrderID and stores the committed
                                // OrdStatus ('6' or 'E').
                                ProhtCheckPendingStatus_Add(dr);

                                break;

                            // A fill that arrives while a cancel or replace is pending updates the
                            // trade fields and notifies with "1". RowStatusID and the pending list
                            // are left alone, so the order stays pending.
                            case '1':
                            case '2':
                                dr.BeginEdit();
                                dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString());                //成交均價
                                dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString());            //成交量
                                dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                            //ExecID
                                dr[FIXParser.htTagNameMap["20"].ToString()] = FIXParser.GetTagValue("20").ToString();
                                dr[FIXParser.htTagNameMap["22"].ToString()] = FIXParser.GetTagValue("22").ToString();
                                dr[FIXParser.htTagNameMap["31"].ToString()] = double.Parse(FIXParser.GetTagValue("31").ToString());             //單次成交價格
                                dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32"));                  //單次成交數量
                                dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                                dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime
                                dr[FIXParser.htTagNameMap["150"].ToString()] = ExecType;
                                dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString());          //尚未成交數量
                                dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());

                                dr.EndEdit();
                                dr.AcceptChanges();

                                Global.CallBRIVATIXOrde(dr, "1");

                                break;

                            // The 'F' arm here is the same as the '1'/'2' arm above. Tags 31 and
                            // 32 are parsed without an empty check, so a trade report without them
                            // throws into the catch.
                            case 'F':
                                dr.BeginEdit();
                                dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString());                //成交均價
                                dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString());            //成交量
                                dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                            //ExecID
                                dr[FIXParser.htTagNameMap["20"].ToString()] = FIXParser.GetTagValue("20").ToString();
                                dr[FIXParser.htTagNameMap["22"].ToString()] = FIXParser.GetTagValue("22").ToString();
                                dr[FIXParser.htTagNameMap["31"].ToString()] = double.Parse(FIXParser.GetTagValue("31").ToString());             //單次成交價格
                                dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32"));                  //單次成交數量
                                dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                                dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime
                                dr[FIXParser.htTagNameMap["150"].ToString()] = ExecType;
                                dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString());          //尚未成交數量
                                dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());
                                dr.EndEdit();
                                dr.AcceptChanges();

                                Global.CallBRIVATIXOrde(dr, "1");
                                break;

                            // A trade cancel during a pending state takes the
                            // acknowledgement-style update without the pending-list add and
                            // without any CallBRIVATIXOrde call.
                            case 'H':
                                dr.BeginEdit();
                                dr[FIXParser.htTagNameMap["11"].ToString()] = FIXParser.GetTagValue("11").ToString(); //Client Order ID
                                dr[FIXParser.htTagNameMap["41"].ToString()] = FIXParser.GetTagValue("41").ToString(); //Client Order ID--cancle
                                dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                 //ExecID
                                dr[FIXParser.htTagNameMap["20"].ToString()] = FIXParser.GetTagValue("20").ToString();
                                dr[FIXParser.htTagNameMap["6"].ToString()] = FIXParser.GetTagValue("6").ToString();   //成交均價
                                dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60").ToString());
                                dr[FIXParser.htTagNameMap["21049"].ToString()] = FIXParser.GetTagValue("21049").ToString();                //Instruction
                                dr[FIXParser.htTagNameMap["21055"].ToString()] = FIXParser.GetTagValue("21055").ToString();                //conditionID
                                dr[FIXParser.htTagNameMap["21060"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("21060")); //conditionTime

                                dr[FIXParser.htTagNameMap["22009"].ToString()] = Common.Covt_Double(FIXParser.GetTagValue("22009").ToString());
                                dr[FIXParser.htTagNameMap["22010"].ToString()] = Common.Covt_Double(FIXParser.GetTagValue("22010").ToString());

                                dr["OrdStatus"] = OrdStatus;
                                dr["ExecType"] = ExecType;
                                dr["Message"] = sMsg + " : " + Mapping.MsgCode_Info(sMsg).Name;
                                returnString = "Client Accept:" + FIXParser.GetTagValue("58").ToString();

                                dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                                ProcAmendedTag(ref dr);
                                dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());
                                dr.EndEdit();
                                dr.AcceptChanges();
                                break;

                            default:
                                Global.loggerLog.Error("OrdStatus:" + OrdStatus);
                                break;
                        }
                        break;
                    // Partially filled ('1') and filled ('2') orders are split by ExecType. Most
                    // arms consume the amend list with ProcAmendedTagOK and notify with "1".
                    case '1':
                    case '2':
                        switch (ExecType)
                        {
                            case '1':
                            case '2':
                                dr.BeginEdit();
                                dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString());                //成交均價
                                dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString());            //成交量
                                dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                            //ExecID
                                dr[FIXParser.htTagNameMap["20"].ToString()] = FIXParser.GetTagValue("20").ToString();
                                dr[FIXParser.htTagNameMap["22"].ToString()] = FIXParser.GetTagValue("22").ToString();
                                // Tags 31 and 32 are written only when the report carries them, so
                                // a report without a last fill keeps the previous last price and
                                // quantity.
                                if (FIXParser.GetTagValue("31").ToString() != "")                                                                    //單次成交價格
                                    dr[FIXParser.htTagNameMap["31"].ToString()] = double.Parse(FIXParser.GetTagValue("31").ToString());
                                if (FIXParser.GetTagValue("32").ToString() != "")                                                                    //單次成交數量
                                    dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32"));
                                dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                                dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime  
                                dr[FIXParser.htTagNameMap["150"].ToString()] = ExecType;
                                dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString());          //尚未成交數量
                                dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());
                                dr[FIXParser.htTagNameMap["424"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("424").ToString());
                                dr[FIXParser.htTagNameMap["425"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("425").ToString());
                                dr[FIXParser.htTagNameMap["426"].ToString()] = Common.Covt_Double(FIXParser.GetTagValue("426").ToString());
                                // ProcAmendedTagOK runs before EndEdit, so the applied amend
                                // values and the cleared AmendedTag are committed by the same
                                // AcceptChanges.
                                ProcAmendedTagOK(ref dr);

                                dr.EndEdit();
                                dr.AcceptChanges();

                                Global.CallBRIVATIXOrde(dr, "1");

                                break;

                            // A replace confirmation also rewrites order quantity, order type and
                            // price from the report. It then consumes the amend list, notifies and
                            // removes the order from the pending list.
                            case '5':
                                dr.BeginEdit();
                                dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString());                //成交均價
                                dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString());            //成交量
                                dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                            //ExecID
                                dr[FIXParser.htTagNameMap["20"].ToString()] = FIXParser.GetTagValue("20").ToString();
                                dr[FIXParser.htTagNameMap["22"].ToString()] = FIXParser.GetTagValue("22").ToString();
                                dr[FIXParser.htTagNameMap["38"].ToString()] = FIXParser.GetTagValue("38").ToString();                            //交易數量
                                dr[FIXParser.htTagNameMap["40"].ToString()] = FIXParser.GetTagValue("40").ToString();
                                dr[FIXParser.htTagNameMap["44"].ToString()] = double.Parse(FIXParser.GetTagValue("44").ToString());             //交易價格
                                if (FIXParser.GetTagValue("31").ToString() != "")                                                                    //單次成交價格
                                    dr[FIXParser.htTagNameMap["31"].ToString()] = double.Parse(FIXParser.GetTagValue("31").ToString());
                                if (FIXParser.GetTagValue("32").ToString() != "")                                                                    //單次成交數量
                                    dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32"));
                                dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                                dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime  
                                dr[FIXParser.htTagNameMap["150"].ToString()] = ExecType;
                                dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString());          //尚未成交數量
                                dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());
                                ProcAmendedTagOK(ref dr);

                                dr.EndEdit();
                                dr.AcceptChanges();

                                Global.CallBRIVATIXOrde(dr, "1");
                                // The remove is keyed by tag 37 of the report, so it clears the
                                // pending entry of the order named in this reply.
                                ProhtCheckPendingStatus_Remove(dr);
                                break;

                            case '4':
                                dr.BeginEdit();
                                dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString());                //成交均價
                                dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString());            //成交量
                                dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                            //ExecID
                                dr[FIXParser.htTagNameMap["20"].ToString()] = FIXParser.GetTagValue("20").ToString();
                                dr[FIXParser.htTagNameMap["22"].ToString()] = FIXParser.GetTagValue("22").ToString();
                                if (FIXParser.GetTagValue("31").ToString() != "")                                                                    //單次成交價格
                                    dr[FIXParser.htTagNameMap["31"].ToString()] = double.Parse(FIXParser.GetTagValue("31").ToString());
                                if (FIXParser.GetTagValue("32").ToString() != "")                                                                    //單次成交數量
                                    dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32"));
                                dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                                dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime  
                                dr[FIXParser.htTagNameMap["150"].ToString()] = ExecType;
                                dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString());          //尚未成交數量
                                dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());
                                ProcAmendedTagOK(ref dr);

                                dr.EndEdit();
                                dr.AcceptChanges();

                                Global.CallBRIVATIXOrde(dr, "1");
                                ProhtCheckPendingStatus_Remove(dr);
                                break;

                            // A restatement rewrites ClOrdID, tag 19 and tag 37 as well, and
                            // removes the order from the pending list. It does not touch the amend
                            // list.
                            case 'D':
                                dr.BeginEdit();
                                dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString());                //成交均價
                                dr[FIXParser.htTagNameMap["11"].ToString()] = FIXParser.GetTagValue("11").ToString();                            //Client Order ID
                                dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString());            //成交量
                                dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                            //ExecID
                                dr[FIXParser.htTagNameMap["19"].ToString()] = FIXParser.GetTagValue("19").ToString();
                                dr[FIXParser.htTagNameMap["20"].ToString()] = FIXParser.GetTagValue("20").ToString();
                                dr[FIXParser.htTagNameMap["22"].ToString()] = FIXParser.GetTagValue("22").ToString();
                                dr[FIXParser.htTagNameMap["37"].ToString()] = FIXParser.GetTagValue("37").ToString();
                                dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                                if (FIXParser.GetTagValue("31").ToString() != "")                                                                    //單次成交價格
                                    dr[FIXParser.htTagNameMap["31"].ToString()] = double.Parse(FIXParser.GetTagValue("31").ToString());
                                if (FIXParser.GetTagValue("32").ToString() != "")                                                                    //單次成交數量
                                    dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32"));
                                dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime  
                                dr[FIXParser.htTagNameMap["150"].ToString()] = ExecType;
                                dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString());          //尚未成交數量
                                dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());

                                dr.EndEdit();
                                dr.AcceptChanges();

                                Global.CallBRIVATIXOrde(dr, "1");
                                ProhtCheckPendingStatus_Remove(dr);
                                break;

                            // A trade correction updates the trade fields and consumes the amend
                            // list, but leaves the pending list unchanged.
                            case 'G':
                                dr.BeginEdit();
                                dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString());                //成交均價
                                dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString());            //成交量
                                dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                            //ExecID
                                dr[FIXParser.htTagNameMap["20"].ToString()] = FIXParser.GetTagValue("20").ToString();
                                dr[FIXParser.htTagNameMap["22"].ToString()] = FIXParser.GetTagValue("22").ToString();
                                if (FIXParser.GetTagValue("31").ToString() != "")                                                                    //單次成交價格
                                    dr[FIXParser.htTagNameMap["31"].ToString()] = double.Parse(FIXParser.GetTagValue("31").ToString());
                                if (FIXParser.GetTagValue("32").ToString() != "")                                                                    //單次成交數量
                                    dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32"));
                                dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                                dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime  
                                dr[FIXParser.htTagNameMap["150"].ToString()] = ExecType;
                                dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString());          //尚未成交數量
                                dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());
                                ProcAmendedTagOK(ref dr);

                                dr.EndEdit();
                                dr.AcceptChanges();

                                Global.CallBRIVATIXOrde(dr, "1");
                                break;

                            //成交通知：一個成交通知顯示一次成交狀況
                            case 'F':
                                dr.BeginEdit();
                                dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString());                //成交均價
                                dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString());            //成交量
                                dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                            //ExecID
                                dr[FIXParser.htTagNameMap["20"].ToString()] = FIXParser.GetTagValue("20").ToString();
                                dr[FIXParser.htTagNameMap["22"].ToString()] = FIXParser.GetTagValue("22").ToString();
                                if (FIXParser.GetTagValue("31").ToString() != "")                                                                    //單次成交價格
                                    dr[FIXParser.htTagNameMap["31"].ToString()] = double.Parse(FIXParser.GetTagValue("31").ToString());
                                if (FIXParser.GetTagValue("32").ToString() != "")                                                                    //單次成交數量
                                    dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32"));
                                dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                                dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime  
                                dr[FIXParser.htTagNameMap["150"].ToString()] = ExecType;
                                dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString());          //尚未成交數量
                                dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());

                                dr[FIXParser.htTagNameMap["424"].ToString()] = Common.CInt32(FIXParser.GetTagValue("424").ToString());
                                dr[FIXParser.htTagNameMap["425"].ToString()] = Common.CInt32(FIXParser.GetTagValue("425").ToString());
                                dr[FIXParser.htTagNameMap["426"].ToString()] = Common.CDouble(FIXParser.GetTagValue("426").ToString());

                                //外部成交/分批成交欄位
                                dr[FIXParser.htTagNameMap["555"].ToString()] = FIXParser.GetTagValue("555").ToString();
                                // The leg columns are filled only when tag 555 is exactly "2",
                                // copying the first leg from the plain tag keys and the second
                                // from the "_2" keys. Any other value leaves the leg columns as
                                // they were.
                                if (dr[FIXParser.htTagNameMap["555"].ToString()].ToString() == "2")
                                {
                                    dr[FIXParser.htTagNameMap["600"].ToString()] = FIXParser.GetTagValue("600").ToString();
                                    dr[FIXParser.htTagNameMap["608"].ToString()] = FIXParser.GetTagValue("608").ToString();
                                    dr[FIXParser.htTagNameMap["610"].ToString()] = FIXParser.GetTagValue("610").ToString();
                                    dr[FIXParser.htTagNameMap["624"].ToString()] = Common.CChar(FIXParser.GetTagValue("624").Trim());
                                    dr[FIXParser.htTagNameMap["637"].ToString()] = FIXParser.GetTagValue("637").ToString();

                                    dr[FIXParser.htTagNameMap["600_2"].ToString()] = FIXParser.GetTagValue("600_2").ToString();
                                    dr[FIXParser.htTagNameMap["608_2"].ToString()] = FIXParser.GetTagValue("608_2").ToString();
                                    dr[FIXParser.htTagNameMap["610_2"].ToString()] = FIXParser.GetTagValue("610_2").ToString();
                                    dr[FIXParser.htTagNameMap["624_2"].ToString()] = Common.CChar(FIXParser.GetTagValue("624_2").Trim());
                                    dr[FIXParser.htTagNameMap["637_2"].ToString()] = FIXParser.GetTagValue("637_2").ToString();
                                }

                                ProcAmendedTagOK(ref dr);

                                dr.EndEdit();
                                dr.AcceptChanges();

                                Global.CallBRIVATIXOrde(dr, "1");
                                break;

                            // A trade cancel on a filled or partially filled order follows the
                            // same update as the trade correction arm.
                            case 'H':
                                dr.BeginEdit();
                                dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString());                //成交均價
                                dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString());            //成交量
                                dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                            //ExecID
                                dr[FIXParser.htTagNameMap["20"].ToString()] = FIXParser.GetTagValue("20").ToString();
                                dr[FIXParser.htTagNameMap["22"].ToString()] = FIXParser.GetTagValue("22").ToString();
                                if (FIXParser.GetTagValue("31").ToString() != "")                                                                    //單次成交價格
                                    dr[FIXParser.htTagNameMap["31"].ToString()] = double.Parse(FIXParser.GetTagValue("31").ToString());
                                if (FIXParser.GetTagValue("32").ToString() != "")                                                                    //單次成交數量
                                    dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32"));
                                dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                                dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime  
                                dr[FIXParser.htTagNameMap["150"].ToString()] = ExecType;
                                dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString());          //尚未成交數量
                                dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());
                                ProcAmendedTagOK(ref dr);

                                dr.EndEdit();
                                dr.AcceptChanges();

                                Global.CallBRIVATIXOrde(dr, "1");
                                break;

                            // An ExecType with no arm is only logged. The BeginEdit of the other
                            // arms is never called, so the row is left as it was apart from tag
                            // 58.
                            default:
                                Global.loggerLog.Error("UpdateGVRowDataByStatus error! ExecType:" + ExecType);
                                break;
                        }
                        break;

                    // '3' is handled like '0' but adds ExecType and tag 21 and notifies with "2"
                    // instead of updating the pending list.
                    case '3':
                        dr.BeginEdit();
                        dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString());  //成交均價
                        dr[FIXParser.htTagNameMap["11"].ToString()] = FIXParser.GetTagValue("11").ToString();              //Client Order ID
                        dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString()); //成交量
                        dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                 //ExecID
                        dr[FIXParser.htTagNameMap["21"].ToString()] = Common.Covt_Char(FIXParser.GetTagValue("21"));
                        dr[FIXParser.htTagNameMap["31"].ToString()] = double.Parse(FIXParser.GetTagValue("31").ToString());   //單次成交價格
                        dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32").ToString()); //單次成交數量
                        dr[FIXParser.htTagNameMap["38"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("38").ToString()); //交易數量
                        dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                        dr[FIXParser.htTagNameMap["41"].ToString()] = FIXParser.GetTagValue("41").ToString();            //orig
                        dr[FIXParser.htTagNameMap["44"].ToString()] = double.Parse(FIXParser.GetTagValue("44").ToString()); //交易價格
                        dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime
                        dr[FIXParser.htTagNameMap["150"].ToString()] = ExecType;
                        dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString()); //尚未成交數量
                        dr[FIXParser.htTagNameMap["21053"].ToString()] = FIXParser.GetTagValue("21053").ToString();
                        //非回覆本人的母單新增
                        if (FIXParser.GetTagValue("21053") != Global.ConnData.ClientID && FIXParser.GetTagValue("21053") != "")
                            dr["RowStatusID"] = -1;

                        // RowStatusID goes up twice in this branch: a stored 4 with this client as
                        // owner becomes 6, and a report owned by another client goes -1 to 0 to 1.
                        dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                        dr["Message"] = sMsg + " : " + Mapping.MsgCode_Info(sMsg).Name;
                        dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                        dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());
                        dr.EndEdit();
                        dr.AcceptChanges();

                        Global.CallBRIVATIXOrde(dr, "2");
                        break;

                    // '4' is the cancel confirmation. Tag 151 is written only when present, a
                    // 21053 value of "X" is shown as "SYSTEM", the amend list is applied without
                    // being consumed, and the order leaves the pending list.
                    case '4':
                        dr.BeginEdit();
                        dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString());  //成交均價
                        dr[FIXParser.htTagNameMap["11"].ToString()] = FIXParser.GetTagValue("11").ToString();              //Client Order ID
                        dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString()); //成交量
                        dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                 //ExecID
                        dr[FIXParser.htTagNameMap["31"].ToString()] = double.Parse(FIXParser.GetTagValue("31").ToString());   //單次成交價格
                        dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32").ToString()); //單次成交數量
                        dr[FIXParser.htTagNameMap["38"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("38").ToString()); //交易數量
                        dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                        dr[FIXParser.htTagNameMap["41"].ToString()] = FIXParser.GetTagValue("41").ToString();            //orig
                        dr[FIXParser.htTagNameMap["44"].ToString()] = double.Parse(FIXParser.GetTagValue("44").ToString()); //交易價格
                        dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime
                        dr[FIXParser.htTagNameMap["150"].ToString()] = ExecType;
                        if (FIXParser.GetTagValue("151").ToString() != "")
                            dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString()); //尚未成交數量
                        if (FIXParser.GetTagValue("21053").ToString() == "X") //Remain(X)，透過FIX顯示為系統用單。暫時視為特殊符號
                            dr[FIXParser.htTagNameMap["21053"].ToString()] = "SYSTEM";  //Remain(X)，透過顯示為系統用單
                        else
                            dr[FIXParser.htTagNameMap["21053"].ToString()] = FIXParser.GetTagValue("21053").ToString(); //投資人

                        dr[FIXParser.htTagNameMap["21055"].ToString()] = FIXParser.GetTagValue("21055").ToString(); //conditionID
                        //非回覆本人的母單新增
                        if (FIXParser.GetTagValue("21053") != Global.ConnData.ClientID && FIXParser.GetTagValue("21053") != "")
                            dr["RowStatusID"] = -1;

                        dr[FIXParser.htTagNameMap["21049"].ToString()] = FIXParser.GetTagValue("21049").ToString(); //Instruction

                        // The ownership test uses the raw tag value, not the stored "SYSTEM", so
                        // an "X" report from the gateway resets the counter unless ClientID is "X"
                        // itself. Two increments then follow: -1 to 0 to 1, or 4 to 6 for this
                        // client's own order.
                        dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                        dr["Message"] = sMsg + " : " + Mapping.MsgCode_Info(sMsg).Name;

                        returnString = "Client Accept:" + FIXParser.GetTagValue("58").ToString();
                        dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                        dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());
                        // Because AmendedTag is not cleared here, a pending amend list still shows
                        // on the cancelled row until ProcAmendedTagOK consumes it or it is emptied
                        // by other code.
                        ProcAmendedTag(ref dr);
                        dr.EndEdit();
                        dr.AcceptChanges();

                        Global.CallBRIVATIXOrde(dr, "2");
                        ProhtCheckPendingStatus_Remove(dr);
                        break;

                    // '5' is the replace confirmation. It also rewrites order type, price,
                    // quantity, owner and condition, increments RowStatusID twice, and then
                    // removes the order from the pending list.
                    case '5':
                        dr.BeginEdit();
                        dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString());  //成交均價
                        dr[FIXParser.htTagNameMap["11"].ToString()] = FIXParser.GetTagValue("11").ToString();              //Client Order ID
                        dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString()); //成交量
                        dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                 //ExecID
                        dr[FIXParser.htTagNameMap["31"].ToString()] = double.Parse(FIXParser.GetTagValue("31").ToString());   //單次成交價格
                        dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32").ToString()); //單次成交數量
                        dr[FIXParser.htTagNameMap["38"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("38").ToString()); //交易數量
                        dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                        dr[FIXParser.htTagNameMap["40"].ToString()] = FIXParser.GetTagValue("40").ToString();
                        dr[FIXParser.htTagNameMap["41"].ToString()] = FIXParser.GetTagValue("41").ToString();            //orig
                        dr[FIXParser.htTagNameMap["44"].ToString()] = double.Parse(FIXParser.GetTagValue("44").ToString()); //交易價格
                        dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime
                        dr[FIXParser.htTagNameMap["150"].ToString()] = ExecType;
                        dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString()); //尚未成交數量
                        dr[FIXParser.htTagNameMap["21053"].ToString()] = FIXParser.GetTagValue("21053").ToString();
                        dr[FIXParser.htTagNameMap["21055"].ToString()] = FIXParser.GetTagValue("21055").ToString(); //conditionID
                        //非回覆本人的母單新增
                        if (FIXParser.GetTagValue("21053") != Global.ConnData.ClientID && FIXParser.GetTagValue("21053") != "")
                            dr["RowStatusID"] = -1;

                        dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                        dr["Message"] = sMsg + " : " + Mapping.MsgCode_Info(sMsg).Name;
                        returnString = "Client Accept:" + FIXParser.GetTagValue("58").ToString();
                        // ProcAmendedTagOK clears AmendedTag, so the later ProcAmendedTag call in
                        // this branch takes its empty path and blanks all seven "_R" columns
                        // before the edit is committed.
                        ProcAmendedTagOK(ref dr);
                        dr[FIXParser.htTagNameMap["21049"].ToString()] = FIXParser.GetTagValue("21049").ToString(); //Instruction
                        dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                        dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());
                        ProcAmendedTag(ref dr);
                        dr.EndEdit();
                        dr.AcceptChanges();

                        Global.CallBRIVATIXOrde(dr, "2");
                        ProhtCheckPendingStatus_Remove(dr);
                        break;

                    // '8' is a rejection. It rewrites the full field set with a single RowStatusID
                    // increment and then removes the order from the pending list.
                    case '8':
                        dr.BeginEdit();
                        dr[FIXParser.htTagNameMap["6"].ToString()] = double.Parse(FIXParser.GetTagValue("6").ToString());  //成交均價
                        dr[FIXParser.htTagNameMap["11"].ToString()] = FIXParser.GetTagValue("11").ToString();              //Client Order ID
                        dr[FIXParser.htTagNameMap["14"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("14").ToString()); //成交量
                        dr[FIXParser.htTagNameMap["17"].ToString()] = ExecID;                                                 //ExecID
                        dr[FIXParser.htTagNameMap["31"].ToString()] = double.Parse(FIXParser.GetTagValue("31").ToString());   //單次成交價格
                        dr[FIXParser.htTagNameMap["32"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("32").ToString()); //單次成交數量
                        dr[FIXParser.htTagNameMap["38"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("38").ToString()); //交易數量
                        dr[FIXParser.htTagNameMap["39"].ToString()] = OrdStatus;
                        dr[FIXParser.htTagNameMap["41"].ToString()] = FIXParser.GetTagValue("41").ToString();            //orig
                        dr[FIXParser.htTagNameMap["44"].ToString()] = double.Parse(FIXParser.GetTagValue("44").ToString()); //交易價格
                        dr[FIXParser.htTagNameMap["60"].ToString()] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60")); //transactTime
                        dr[FIXParser.htTagNameMap["150"].ToString()] = ExecType;
                        dr[FIXParser.htTagNameMap["151"].ToString()] = Common.Covt_Int32(FIXParser.GetTagValue("151").ToString()); //尚未成交數量
                        dr[FIXParser.htTagNameMap["21053"].ToString()] = FIXParser.GetTagValue("21053").ToString();
                        dr[FIXParser.htTagNameMap["21055"].ToString()] = FIXParser.GetTagValue("21055").ToString(); //conditionID
                        //非回覆本人的母單新增
                        if (FIXParser.GetTagValue("21053") != Global.ConnData.ClientID && FIXParser.GetTagValue("21053") != "")
                            dr["RowStatusID"] = -1;

                        dr["RowStatusID"] = int.Parse(dr["RowStatusID"].ToString()) + 1;
                        dr["Message"] = sMsg + " : " + Mapping.MsgCode_Info(sMsg).Name;
                        dr[FIXParser.htTagNameMap["50301"].ToString()] = long.Parse(FIXParser.GetTagValue("50301").ToString());
                        dr.EndEdit();
                        dr.AcceptChanges();

                        // Rejected orders leave the pending list. No CallBRIVATIXOrde notification is
                        // sent for them.
                        ProhtCheckPendingStatus_Remove(dr);
                        break;

                    // An OrdStatus with no branch is only logged. Only the tag 58 column written
                    // before the switch has changed.
                    default:
                        Global.loggerLog.Error("OrdStatus:" + OrdStatus);
                        break;
                }
            }
            catch (Exception err)
            {
                // The error log records the Filter text and both status codes, which are the only
                // details kept from a failed update.
                Global.loggerLog.Error("UpdateGVRowDataByStatus Error! Filter:" + Filter + " OrdStatus:" + OrdStatus + " ExecType:" + ExecType + "--" + err.ToString());
            }
        }

        /// <summary>
        /// 增加/修改DtOrderManualPre內容
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="OrderID"></param>
        /// <param name="OrderStatus"></param>
        public static void ProOrderManualPreClone(DataRow dr, string OrderID, char OrderStatus)
        {
            // Keeps Global.DtOrderManualPre in step with a row for statuses 0, 1, 2 and 5. An
            // existing Pre row with the same OrderID is overwritten, or a new row is appended. For
            // every other status this method does nothing.
            try
            {
                switch (OrderStatus)
                {
                    case '0':
                    case '1':
                    case '2':
                    case '5':
                        string sFilter = "OrderID='" + OrderID + "'";
                        DataRow[] dr2 = Global.DtOrderManualPre.Select(sFilter);
                        if (dr2.Length != 0)
                        {
                            var row1 = dr2[0];
                            // Setting ItemArray copies values position by position, so the Pre
                            // table's columns must line up with the source row's table. Extra
                            // values or values of the wrong type throw into the catch. The
                            // AcceptChanges that follows runs on the source row, not on the Pre
                            // row.
                            row1.ItemArray = dr.ItemArray;
                            dr.AcceptChanges();
                            break;
                        }

                        // This is only reached when no Pre row matched, because the break inside
                        // the if leaves the switch. Rows.Add takes the same positional copy, and
                        // the whole Pre table is then accepted.
                        object[] copiedItems = dr.ItemArray;
                        Global.DtOrderManualPre.Rows.Add(copiedItems);
                        Global.DtOrderManualPre.AcceptChanges();

                        break;
                    // Pending, done-for-day and cancelled statuses leave DtOrderManualPre
                    // unchanged.
                    case '6':
                    case 'A':
                    case 'E':
                        break;
                    case '3':
                        break;
                    case '4':
                        break;
                }
            }
            catch (Exception err)
            {
                Global.loggerLog.Error(err.ToString());
            }
        }

        /// <summary>
        /// 驗證GW回應電文Data切割依Msg內容與條數
        /// </summary>
        /// <param name="Msg"></param>
        /// <param name="SvrResendCnt"></param>
        /// <returns></returns>
        public static string CheckMsgTypeTag35(string Msg, ref int SvrResendCnt)
        {
            // Reads the message type from the first field and the resend count from the second.
            // Fields are split at character code 1 (SOH). For example, "35=U_ReSend" + SOH +
            // "50302=3" + SOH returns "U_ReSend", sets SvrResendCnt to 3 and raises
            // ReSendDataCount by 3. A first field that is not tag 35 gives an empty type.
            string MsgType = "";
            string[] Data = Msg.Split(new char[] { Convert.ToChar(1) });

            string[] Tag35 = Data[0].ToString().Split(new char[] { Convert.ToChar('=') });
            switch (Tag35[0].ToString())
            {
                case "35":
                    MsgType = Tag35[1].ToString();
                    break;
                default:
                    break;
            }

            // The message must have at least two fields, and when the second field is tag 50302
            // its value must be an integer. Otherwise Data[1] or int.Parse throws to the caller,
            // because nothing here catches it.
            string[] Tag50302 = Data[1].ToString().Split(new char[] { Convert.ToChar('=') });
            if (Tag50302[0].ToString() == "50302")
            {
                SvrResendCnt = int.Parse(Tag50302[1].ToString());
                ReSendDataCount += SvrResendCnt;
            }
            else
            {
                // A count of -1 tells the caller there was no resend count. ReSendDataCount is not
                // changed in that case.
                SvrResendCnt = -1;
            }

            return MsgType;
        }



        /// <summary>
        /// 驗證Tag35
        /// </summary>
        /// <param name="Msg"></param>
        /// <returns></returns>
        public static string CheckMsgTypeTag35(string Msg)
        {
            // Returns the value of tag 35 when it is the first SOH-separated field. The value is
            // cut at the second '=', so "35=a=b" gives "a".
            string MsgType = "";
            string[] Data = Msg.Split(new char[] { Convert.ToChar(1) });

            string[] Tag35 = Data[0].ToString().Split(new char[] { Convert.ToChar('=') });
            switch (Tag35[0].ToString())
            {
                case "35":
                    MsgType = Tag35[1].ToString();
                    break;
                default:
                    // When tag 35 is not the first field, the whole first field is returned
                    // instead of an empty string. ProcRecvDataByMsgType then sends it to its
                    // default branch, where the raw data is logged.
                    MsgType = Data[0].ToString();
                    Global.loggerLog.Error("Tag35不再第一個位置!! Msg:" + Msg);
                    break;
            }

            return MsgType;
        }

        /// <summary>
        /// 取得Tag50002
        /// </summary>
        /// <param name="Msg"></param>
        /// <returns></returns>
        public static string GetExecIDTag5002(string Msg)
        {
            // Scans every SOH-separated field for tag 50002 and returns its value. For example,
            // "35=U_Rtn_R" + SOH + "50002=77" returns "77". If no field has that tag, the result
            // is an empty string.
            string ExecID = "";
            string[] Data = Msg.Split(new char[] { Convert.ToChar(1) });

            foreach (var data in Data)
            {
                string[] TagSet = data.ToString().Split(new char[] { Convert.ToChar('=') });
                if (TagSet[0] == "50002")
                {
                    // The first match wins, so a later repeat of tag 50002 in the same message is
                    // ignored.
                    return TagSet[1].ToString();
                }
            }

            return ExecID;
        }
    }
}
