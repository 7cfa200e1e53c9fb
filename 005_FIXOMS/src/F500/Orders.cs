/*
 * Holds the order screens' shared state and the helpers that build, paint, select, total and
 * export order rows for a FIX order manager. The dr_* methods copy the report that FIXParser
 * currently holds into DataRow columns. The CFGrid_AddCols* methods give the grids typed,
 * formatted columns. The CFGrid_OwnerDrawCell_* handlers then turn stored codes into readable
 * names and named styles at paint time. Selections survive a grid refill through paired
 * RowSelToHT/RowSelFromHT calls that park row keys in static Hashtables: the To call runs while
 * the old selection is still shown, and the From call runs after the grid is refilled. Fill
 * amounts live in static decimal totals that CumAmtClear resets and CumAmtAdd changes.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;
using FIXOMS.util;
using Msg = FIXOMS.util.LogUtil.Msg;

namespace FIXOMS.F500
{
    public class Orders
    {
        //執行號碼:DMA
        public static Int64 ExecIDMax_DMA = 0;
        //執行號碼:人工單
        public static Int64 ExecIDMax_Manual = 0;
        //總成交金額
        public static decimal CumAmt_Total = 0;
        //DMA成交金額
        public static decimal CumAmt_DMA = 0;
        //人工單成交金額
        public static decimal CumAmt_Manual = 0;
        //ALGO成交金額(電子單)
        public static decimal CumAmt_ALGO_DMA = 0;
        //ALGO成交金額(人工單)
        public static decimal CumAmt_ALGO_Manual = 0;

        /// <summary>
        /// Shared log text that MsgShowWin appends to. The size check runs before each append, so
        /// once the length passes 5000 characters every later message is dropped, and the last
        /// message accepted can push the text past that size.
        /// </summary>
        public static string                Message = "";
        public static string               ERQry_OrderID = "0";   // 最後一次執行ER查詢的OrderID, 用於每十秒重新查ER


        //委託新增:不抓回執
        public enum TypeOrder
        {
            PreOrder = 0,
            DMAOrder = 1,
            ManualOrder = 2,
            FIXDayOrder = 3
        }
        //Soac傳送動作
        public enum TypeAct
        {
            Accept = 0,
            Cancel = 1,
            Reject = 2,
            DoneForDay = 3,
            UnsolicitedCancel = 4

        }
        //委託回報適合勾選
        public static Hashtable HTGridSelected_Pre = new Hashtable();
        //委託回報DMA適合勾選
        public static Hashtable HTGridSelected_DMA = new Hashtable();
        //委託回報人工單適合勾選
        public static Hashtable HTGridSelected_M_ALL = new Hashtable();
        //委託回報人工單有新進委託的勾選(未有成交)
        public static Hashtable HTGridSelected_M_Pending = new Hashtable();
        //委託回報未有成回的勾選
        public static Hashtable HTGridSelected_MER = new Hashtable();
        //交易資訊勾選
        public static Hashtable HTGridSelected_WS = new Hashtable();
        //交易警示-MCL
        public static Hashtable HTGridSelected_MCLWarn = new Hashtable();
        //配對未成交勾選
        public static Hashtable HTGridSelected_Alloc = new Hashtable();
        //GALTARA
        public static Hashtable HTGridSelected_GaltaRa = new Hashtable();

        /// <summary>
        /// DataTable filter expressions. filterManual keeps rows whose HandlInst is '2' or '3', the
        /// same split IsManual makes on a char, and filterDMA keeps every other HandlInst value.
        /// </summary>
        public static string filterManual = "(HandlInst='2' or HandlInst='3') ";
        public static string filterDMA = " (HandlInst<>'2' and HandlInst<>'3') ";

        /// <summary>
        /// filterPending keeps the pending statuses 'A', 'E' and '6' (pending new, pending replace
        /// and pending cancel in FIX), and filterNotPending is its complement over the same three
        /// codes.
        /// </summary>
        public static string filterNotPending = " (OrdStatus <> 'A' and OrdStatus <> 'E' and OrdStatus <> '6')  ";
        public static string filterPending = " (OrdStatus = 'A' or OrdStatus = 'E' or OrdStatus = '6')  ";
        /// <summary>
        /// Drops rows whose OrdStatus is 'X' or 'Y'. CumReCal_Amt and GetOrderInfo leave out the
        /// same two codes before they read order data.
        /// </summary>
        public static string filterNotCxlReplaceReject = " (OrdStatus <> 'X' and OrdStatus <> 'Y')  ";

        /// <summary>
        /// Sort expression for manual-order views that puts the highest OrderID first.
        /// </summary>
        public static string sortManual = "OrderID desc";

        public Orders()
        {
        }

        /// <summary>
        /// Treats HandlInst '2' and '3' as manual handling and any other character as DMA. The
        /// sound, totals and paint helpers below all use this to choose their manual branch.
        /// </summary>
        public static bool IsManual(char HandlInst)
        {
            if (HandlInst == '2' || HandlInst == '3') return true;
            else return false;
        }
        /// <summary>
        /// Queues a timestamped entry in the shared Message text instead of showing a dialog.
        /// Whether an entry is kept depends only on the current length of Message.
        /// </summary>
        public static void MsgShowWin(string Msg, bool IsErrMsg)
        {
            if (Message.Length > 5000) return;       // 超過5000筆不再顯示訊息

            // Each entry starts a new paragraph with an [HH:mm:ss] stamp. Double newlines inside
            // the text become a line break plus ten spaces, so continuation lines are indented:
            // "A\n\nB" logged at 09:15:00 adds "[09:15:00] A" and then a line holding ten spaces
            // and "B".
            Message += "\r\n\r\n[" + DateTime.Now.ToString("HH:mm:ss") + "] "
                + Msg.Replace("\n\n", "\r\n          ");
        }
        /// <summary>
        /// Shorthand overload that passes true as the second argument.
        /// </summary>
        public static void MsgShowWin(string Msg)
        {
            MsgShowWin(Msg, true);
        }

        /// <summary>
        /// Checks whether an order in the given OrdStatus may be accepted. Pending new ('A') and
        /// pending replace ('E') always pass. New ('0') and done-for-day ('3') pass only when
        /// AcceptAgain is exactly "Y". Any other status queues the refusal text through MsgShowWin
        /// and returns, and exceptions are logged, not rethrown.
        /// </summary>
        public static void Action_Accept(string OrdStatus, string OrderID, string AcceptAgain, string SenderCompID, string ClOrdID, string AcceptDate, string HandlInst, string OrigClOrdID)
        {
            // Built before the switch so that both refusal branches report the same order id and
            // status text.
            string msg = " OrderID=" + OrderID + ". (OrdStatus=" + OrdStatus + ") You can Only accept [Pending New][Pending Replace]";
            try
            {
                switch (OrdStatus)
                {
                    case "A":
                    case "E":
                        break;
                    case "0":
                    case "3":
                        if (AcceptAgain != "Y")
                        {
                            MsgShowWin(msg);
                            return;
                        }
                        break;
                    default:
                        MsgShowWin(msg);
                        return;
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
            }
        }
        /// 
        /// C1FlexGrid > Grid > CellStyle
        /// 
        public static void CFGrid_CellStyle(C1FlexGrid C1FlexGrid0)
        {
            // Registers the named cell styles, one util.CFGrid call per code family, that the
            // OwnerDrawCell handlers look up by key. Every handler skips a key whose style is
            // missing and draws that cell in its default style, so a grid needs this call before
            // those handlers can colour anything.
            util.CFGrid.CS_Normal(C1FlexGrid0);
            util.CFGrid.CS_Warn(C1FlexGrid0);
            util.CFGrid.CS_OrdStatus(C1FlexGrid0);
            util.CFGrid.CS_Side(C1FlexGrid0);
            util.CFGrid.CS_Side_SS(C1FlexGrid0);
            util.CFGrid.CS_OrdType(C1FlexGrid0);
            util.CFGrid.CS_ExecType(C1FlexGrid0);
            util.CFGrid.CS_ERStatus(C1FlexGrid0);
            util.CFGrid.CS_AllocStatus(C1FlexGrid0);
            util.CFGrid.CS_AllocTransType(C1FlexGrid0);
            util.CFGrid.CS_TSCDAct(C1FlexGrid0);
            util.CFGrid.CS_LegSide(C1FlexGrid0);
            util.CFGrid.CS_LegSide_2(C1FlexGrid0);
        }
        /// 
        /// C1FlexGrid > Grid > OwnerDrawCell
        /// 
        public static void CFGrid_OwnerDrawCell_OrderPRjSum(object sender, OwnerDrawCellEventArgs e)
        {
            // Paint handler for a summary grid of order rows. The stored OrdStatus, OrdType and
            // Side codes are replaced by their Mapping names, and the cell takes the style named
            // after the column plus the code: an OrdStatus of "2" uses style "OrdStatus2" when the
            // grid defines it. Any exception is logged, so one bad row does not stop the grid from
            // painting.
            try
            {
                C1FlexGrid C1FlexGrid0 = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                // Rows below Rows.Fixed are header rows, so returning here keeps their captions
                // from being mapped like data.
                if (e.Row < C1FlexGrid0.Rows.Fixed) return;

                string ColName = C1FlexGrid0.Cols[e.Col].Name;
                // An empty cell keeps default drawing. This also keeps the switch from calling
                // ToString on a null value for the column being drawn.
                if (C1FlexGrid0[e.Row, ColName] == null) return;

                string key = "";
                switch (ColName)
                {
                    case "OrdStatus":
                        e.Text = Mapping.OrdStatus_Info(C1FlexGrid0[e.Row, "OrdStatus"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "OrdStatus"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "OrdType":
                        e.Text = Mapping.OrdType_Info(C1FlexGrid0[e.Row, "OrdType"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "OrdType"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "Side":
                        if (C1FlexGrid0[e.Row, "Side"] != null)
                        {
                            e.Text = Mapping.Side_Info(C1FlexGrid0[e.Row, "Side"].ToString()).Name;

                            key = ColName + C1FlexGrid0[e.Row, "Side"].ToString();
                            if (C1FlexGrid0.Styles[key] != null)
                            {
                                e.Style = C1FlexGrid0.Styles[key];
                            }
                        }
                        break;
                    case "CompName":
                    case "CompID":
                    case "SenderCompID":
                    case "SenderSubID":
                    case "DeliverToCompID":
                    case "Account":
                        // Party and account columns borrow the side colour: a Side of "1" selects
                        // style "Side1_SS". The key is built from the Side cell, so a row with an
                        // empty Side throws here, and the handler's catch leaves that cell in its
                        // default style.
                        key = "Side" + C1FlexGrid0[e.Row, "Side"].ToString() + "_SS";
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "IsWarnStock":
                    case "StockID":
                        // The IsWarnStock column may be absent from this grid, so both the column
                        // and the cell are checked before the "Warn" plus flag key is built. The
                        // stock id cell uses the same key, so both cells get the same colour.
                        if (C1FlexGrid0.Cols["IsWarnStock"] != null && C1FlexGrid0[e.Row, "IsWarnStock"] != null)
                        {
                            key = "Warn" + C1FlexGrid0[e.Row, "IsWarnStock"].ToString();
                            if (C1FlexGrid0.Styles[key] != null)
                            {
                                e.Style = C1FlexGrid0.Styles[key];
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error("[Orders.cs > CFGrid_OwnerDrawCell_Order]" + ex.ToString());
            }
        }

        /// <summary>
        /// Paint handler for the full order grid. It follows the summary handler's rules and also
        /// maps ExecType, IDSource and HandlInst codes to names, and it shows Source as code, dash,
        /// name (a Source of "FD" becomes "FD-" plus its Mapping name). OnBehalfOfCompID and Name
        /// join the side-coloured party columns.
        /// </summary>
        public static void CFGrid_OwnerDrawCell_OrderPRjAll(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                C1FlexGrid C1FlexGrid0 = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                if (e.Row < C1FlexGrid0.Rows.Fixed) return;

                string ColName = C1FlexGrid0.Cols[e.Col].Name;
                if (C1FlexGrid0[e.Row, ColName] == null) return;

                string key = "";
                switch (ColName)
                {
                    case "OrdStatus":
                        e.Text = Mapping.OrdStatus_Info(C1FlexGrid0[e.Row, "OrdStatus"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "OrdStatus"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "ExecType":
                        e.Text = Mapping.ExecType_Info(C1FlexGrid0[e.Row, "ExecType"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "ExecType"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "OrdType":
                        e.Text = Mapping.OrdType_Info(C1FlexGrid0[e.Row, "OrdType"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "OrdType"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "Side":
                        if (C1FlexGrid0[e.Row, "Side"] != null)
                        {
                            e.Text = Mapping.Side_Info(C1FlexGrid0[e.Row, "Side"].ToString()).Name;

                            key = ColName + C1FlexGrid0[e.Row, "Side"].ToString();
                            if (C1FlexGrid0.Styles[key] != null)
                            {
                                e.Style = C1FlexGrid0.Styles[key];
                            }
                        }
                        break;
                    case "CompName":
                    case "CompID":
                    case "SenderCompID":
                    case "SenderSubID":
                    case "OnBehalfOfCompID":
                    case "DeliverToCompID":
                    case "Account":
                    case "Name":
                        key = "Side" + C1FlexGrid0[e.Row, "Side"].ToString() + "_SS";
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "IsWarnStock":
                    case "StockID":
                        if (C1FlexGrid0.Cols["IsWarnStock"] != null && C1FlexGrid0[e.Row, "IsWarnStock"] != null)
                        {
                            key = "Warn" + C1FlexGrid0[e.Row, "IsWarnStock"].ToString();
                            if (C1FlexGrid0.Styles[key] != null)
                            {
                                e.Style = C1FlexGrid0.Styles[key];
                            }
                        }
                        break;
                    case "IDSource":
                        e.Text = Mapping.IDSourse_Info(C1FlexGrid0[e.Row, "IDSource"].ToString()).Name;
                        break;
                    case "HandlInst":
                        e.Text = Mapping.HandlInst_Info(C1FlexGrid0[e.Row, "HandlInst"].ToString()).Name;
                        break;
                    case "Source":
                        e.Text = C1FlexGrid0[e.Row, "Source"].ToString() + "-" + Mapping.Source_Info(C1FlexGrid0[e.Row, "Source"].ToString()).Name;
                        break;
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error("[Orders.cs > CFGrid_OwnerDrawCell_Order]" + ex.ToString());
            }
        }

        /// <summary>
        /// Main paint handler for order grids. OrdStatus and ExecType are read once per call, when
        /// those columns exist, because several cases and the amended-field step after the switch
        /// need them even when another column is being drawn. A missing column leaves the value at
        /// '\0', which matches no case and no amended check.
        /// </summary>
        public static void CFGrid_OwnerDrawCell_Order(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                C1FlexGrid C1FlexGrid0 = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                if (e.Row < C1FlexGrid0.Rows.Fixed) return;

                string ColName = C1FlexGrid0.Cols[e.Col].Name;
                if (C1FlexGrid0[e.Row, ColName] == null) return;

                string key = "";
                char OrdStatus = '\0';
                char ExecType = '\0';
                if (C1FlexGrid0.Cols["OrdStatus"] != null && C1FlexGrid0[e.Row, "OrdStatus"] != null)
                    OrdStatus = Common.Covt_Char(C1FlexGrid0[e.Row, "OrdStatus"].ToString().Trim());
                if (C1FlexGrid0.Cols["ExecType"] != null && C1FlexGrid0[e.Row, "ExecType"] != null)
                    ExecType = Common.Covt_Char(C1FlexGrid0[e.Row, "ExecType"].ToString().Trim());

                switch (ColName)
                {
                    case "OrderID":
                        try
                        {
                            // Only manual rows have their whole-row style reset here. Painting the
                            // OrderID cell sets Rows[e.Row].Style, so a manual row in pending
                            // replace ('E') is shaded with "ChangedFildRow" and any other manual
                            // row goes back to "Normal" each time this cell is drawn. Failures are
                            // logged at Info and do not stop the rest of the handler.
                            if (C1FlexGrid0.Cols["HandlInst"] != null)
                            {
                                if (IsManual(Common.Covt_Char(C1FlexGrid0.Rows[e.Row]["HandlInst"].ToString())))
                                {
                                    switch (C1FlexGrid0[e.Row, "OrdStatus"].ToString())
                                    {
                                        case "E":   // PendingReplace
                                            C1FlexGrid0.Rows[e.Row].Style = C1FlexGrid0.Styles["ChangedFildRow"];
                                            break;
                                        default:
                                            C1FlexGrid0.Rows[e.Row].Style = C1FlexGrid0.Styles["Normal"];
                                            break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Global.loggerLog.Info("[Orders.cs > CFGrid_OwnerDrawCell]" + ex.ToString());
                        }
                        break;
                    case "Trader":      // 如果聊天室有聊天訊息, 會有背景閃爍
                        // The style follows the drawn text, not the stored value: non-blank text
                        // picks "Trader0", and blank text picks "Trader1".
                        if (e.Text.Trim() != "")
                        {
                            key = "Trader" + "0";
                            if (C1FlexGrid0.Styles[key] != null) e.Style = C1FlexGrid0.Styles[key];
                        }
                        else
                        {
                            key = "Trader" + "1";
                            if (C1FlexGrid0.Styles[key] != null) e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "Warn":
                        e.Text = Mapping.Warn_Info(C1FlexGrid0[e.Row, "Warn"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "Warn"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "OrdStatus":
                        // Uses the trimmed char read before the switch, so an OrdStatus of "1"
                        // builds the key "OrdStatus1" even if the cell held surrounding spaces.
                        e.Text = Mapping.OrdStatus_Info(OrdStatus).Name;

                        key = ColName + OrdStatus.ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "ExecType":
                        e.Text = Mapping.ExecType_Info(ExecType).Name;

                        key = ColName + ExecType.ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "OrdType":
                        e.Text = Mapping.OrdType_Info(C1FlexGrid0[e.Row, "OrdType"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "OrdType"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "Side":
                        if (C1FlexGrid0[e.Row, "Side"] != null)
                        {
                            e.Text = Mapping.Side_Info(C1FlexGrid0[e.Row, "Side"].ToString()).Name;

                            key = ColName + C1FlexGrid0[e.Row, "Side"].ToString();
                            if (C1FlexGrid0.Styles[key] != null)
                            {
                                e.Style = C1FlexGrid0.Styles[key];
                            }
                        }
                        break;
                    case "LegSide":
                        if (C1FlexGrid0[e.Row, "Side"] != null)
                        {
                            e.Text = Mapping.Side_Info(C1FlexGrid0[e.Row, "LegSide"].ToString()).Name;

                            key = ColName + C1FlexGrid0[e.Row, "LegSide"].ToString();
                            if (C1FlexGrid0.Styles[key] != null)
                            {
                                e.Style = C1FlexGrid0.Styles[key];
                            }
                        }
                        break;
                    case "LegSide_2":
                        if (C1FlexGrid0[e.Row, "LegSide_2"] != null)
                        {
                            e.Text = Mapping.Side_Info(C1FlexGrid0[e.Row, "LegSide_2"].ToString()).Name;

                            key = ColName + C1FlexGrid0[e.Row, "LegSide_2"].ToString();
                            if (C1FlexGrid0.Styles[key] != null)
                            {
                                e.Style = C1FlexGrid0.Styles[key];
                            }
                        }
                        break;
                    case "CompName":
                    case "CompID":
                    case "SenderCompID":
                    case "SenderSubID":
                    case "OnBehalfOfCompID":
                    case "DeliverToCompID":
                    case "Account":
                    case "Name":
                        // The same side-coloured party columns as in the other handlers: a row
                        // with Side "2" paints all of these cells with "Side2_SS".
                        key = "Side" + C1FlexGrid0[e.Row, "Side"].ToString() + "_SS";
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "IsWarnStock":
                    case "StockID":
                        if (C1FlexGrid0.Cols["IsWarnStock"] != null && C1FlexGrid0[e.Row, "IsWarnStock"] != null)
                        {
                            key = "Warn" + C1FlexGrid0[e.Row, "IsWarnStock"].ToString();
                            if (C1FlexGrid0.Styles[key] != null)
                            {
                                e.Style = C1FlexGrid0.Styles[key];
                            }
                        }
                        break;
                    case "Side_Src":
                        e.Text = Mapping.Side_Info(C1FlexGrid0[e.Row, "Side_Src"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "Side_Src"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "IDSource":
                        e.Text = Mapping.IDSourse_Info(C1FlexGrid0[e.Row, "IDSource"].ToString()).Name;
                        break;
                    case "TimeInForce":
                        e.Text = Mapping.TimeInForce_Info(C1FlexGrid0[e.Row, "TimeInForce"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "TimeInForce"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    // The selection box keeps its normal look only for statuses 'A', '0', 'E',
                    // '5', '3', '1' and '6'. Any other status, such as '2' or '8', draws the cell
                    // in the "NoCheck" style.
                    case "Check":
                        switch (OrdStatus)
                        {
                            case 'A':
                            case '0':
                            case 'E':
                            case '5':
                            case '3':
                            case '1':
                            case '6':
                                break;
                            default:
                                e.Style = C1FlexGrid0.Styles["NoCheck"];
                                break;
                        }
                        break;
                    case "MsgCode":
                        // MsgCode, ActionType, SettleType, CancelReason and Source show the raw
                        // code, a dash, then the Mapping name, so a MsgCode of "0" appears as "0-"
                        // followed by that code's name.
                        e.Text = C1FlexGrid0[e.Row, "MsgCode"].ToString() + "-" + Mapping.MsgCode_Info(C1FlexGrid0[e.Row, "MsgCode"].ToString()).Name;
                        break;
                    case "HandlInst":
                        e.Text = Mapping.HandlInst_Info(C1FlexGrid0[e.Row, "HandlInst"].ToString()).Name;
                        break;
                    case "ActionType":
                        e.Text = C1FlexGrid0[e.Row, "ActionType"].ToString() + "-" + Mapping.ActionType_Info(C1FlexGrid0[e.Row, "ActionType"].ToString()).Name;
                        break;
                    case "SettleType":
                        e.Text = C1FlexGrid0[e.Row, "SettleType"].ToString() + "-" + Mapping.SettleType_Info(C1FlexGrid0[e.Row, "SettleType"].ToString()).Name;
                        break;
                    case "CancelReason":
                        e.Text = C1FlexGrid0[e.Row, "CancelReason"].ToString() + "-" + Mapping.CancelReason_Info(C1FlexGrid0[e.Row, "CancelReason"].ToString()).Name;
                        break;
                    case "Source":
                        e.Text = C1FlexGrid0[e.Row, "Source"].ToString() + "-" + Mapping.Source_Info(C1FlexGrid0[e.Row, "Source"].ToString()).Name;
                        break;
                }
                //改單時，修改欄位設背景顏色
                if (C1FlexGrid0.Cols["AmendedTag"] != null && (ExecType == 'E' || ExecType == '5'))
                {
                    string tagstr = C1FlexGrid0[e.Row, "AmendedTag"].ToString();
                    string[] tag = tagstr.Split(' ');
                    if (tag.Length != 0)
                    {
                        for (int i = 0; i < tag.Length; ++i)
                        {
                            tag[i] = tag[i].Trim();
                            // A position greater than zero is required, so an entry that begins
                            // with '|' is kept whole. Only text after a leading tag is cut off.
                            if (tag[i].IndexOf('|') > 0)
                            {
                                tag[i] = tag[i].Substring(0, tag[i].IndexOf('|'));
                            }
                            if (ColName == Mapping.OrdTagToColumn(tag[i].Trim()))
                            {
                                e.Style = C1FlexGrid0.Styles["ChangedFild"];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error("[Orders.cs > CFGrid_OwnerDrawCell_Order]" + ex.ToString());
            }
        }

        /// <summary>
        /// Paint handler for the summary grid. Only the Side column is translated and coloured: a
        /// Side of "1" shows its Mapping name and uses style "Side1" when that style exists.
        /// </summary>
        public static void CFGrid_OwnerDrawCell_Summary(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                C1FlexGrid C1FlexGrid0 = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                if (e.Row < C1FlexGrid0.Rows.Fixed) return;

                string ColName = C1FlexGrid0.Cols[e.Col].Name;
                if (C1FlexGrid0[e.Row, ColName] == null) return;

                string key = "";
                switch (ColName)
                {
                    case "Side":
                        e.Text = Mapping.Side_Info(C1FlexGrid0[e.Row, "Side"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "Side"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error("[Orders.cs > CFGrid_OwnerDrawCell_Action]" + ex.ToString());
            }
        }

        /// <summary>
        /// Paint handler for the action grid. It reads OrdStatus and ExecType up front like the
        /// main order handler, then maps status, exec type, order type and side codes to names and
        /// styles. ExecID joins the side-coloured identifier columns.
        /// </summary>
        public static void CFGrid_OwnerDrawCell_Action(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                C1FlexGrid C1FlexGrid0 = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                if (e.Row < C1FlexGrid0.Rows.Fixed) return;

                string ColName = C1FlexGrid0.Cols[e.Col].Name;
                if (C1FlexGrid0[e.Row, ColName] == null) return;

                string key = "";
                char OrdStatus = '\0';
                char ExecType = '\0';
                if (C1FlexGrid0.Cols["OrdStatus"] != null && C1FlexGrid0[e.Row, "OrdStatus"] != null)
                    OrdStatus = Common.Covt_Char(C1FlexGrid0[e.Row, "OrdStatus"].ToString().Trim());
                if (C1FlexGrid0.Cols["ExecType"] != null && C1FlexGrid0[e.Row, "ExecType"] != null)
                    ExecType = Common.Covt_Char(C1FlexGrid0[e.Row, "ExecType"].ToString().Trim());

                switch (ColName)
                {
                    case "OrdStatus":
                        e.Text = Mapping.OrdStatus_Info(OrdStatus).Name;

                        key = ColName + OrdStatus.ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "ExecType":
                        e.Text = Mapping.ExecType_Info(ExecType).Name;

                        key = ColName + ExecType.ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "OrdType":
                        e.Text = Mapping.OrdType_Info(C1FlexGrid0[e.Row, "OrdType"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "OrdType"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "Side":
                        e.Text = Mapping.Side_Info(C1FlexGrid0[e.Row, "Side"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "Side"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "ExecID":
                    case "CompName":
                    case "CompID":
                    case "SenderCompID":
                    case "SenderSubID":
                    case "Account":
                    case "Name":
                        key = "Side" + C1FlexGrid0[e.Row, "Side"].ToString() + "_SS";
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "IsWarnStock":
                    case "StockID":
                        if (C1FlexGrid0.Cols["IsWarnStock"] != null)
                        {
                            key = "Warn" + C1FlexGrid0[e.Row, "IsWarnStock"].ToString();
                            if (C1FlexGrid0.Styles[key] != null)
                            {
                                e.Style = C1FlexGrid0.Styles[key];
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error("[Orders.cs > CFGrid_OwnerDrawCell_Action]" + ex.ToString());
            }
        }

        /// <summary>
        /// Paint handler for execution-report grids. Only ERStatus is shown by name and coloured
        /// with the style "ERStatus" plus its code.
        /// </summary>
        public static void CFGrid_OwnerDrawCell_ER(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                C1FlexGrid C1FlexGrid0 = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                if (e.Row < C1FlexGrid0.Rows.Fixed) return;

                string ColName = C1FlexGrid0.Cols[e.Col].Name;
                if (C1FlexGrid0[e.Row, ColName] == null) return;

                string key = "";
                switch (ColName)
                {
                    case "ERStatus":
                        e.Text = Mapping.ERStatus_Info(C1FlexGrid0[e.Row, "ERStatus"].ToString()).Name;
                        key = ColName + C1FlexGrid0[e.Row, "ERStatus"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error("[Orders.cs > CFGrid_OwnerDrawCell_ER]" + ex.ToString());
            }
        }

        public static void CFGrid_OwnerDrawCell_MLC(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                C1FlexGrid C1FlexGrid0 = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                if (e.Row < C1FlexGrid0.Rows.Fixed) return;

                string ColName = C1FlexGrid0.Cols[e.Col].Name;
                if (C1FlexGrid0[e.Row, ColName] == null) return;

                switch (ColName)
                {
                    case "ToDo":
                        if (e.Text != "")
                        {
                            e.Text = "＊";
                            e.Style = C1FlexGrid0.Styles["ChangedFild"];
                        }
                        break;
                    case "Message":
                        if (C1FlexGrid0[e.Row, "MsgCode"] != null && (C1FlexGrid0[e.Row, "MsgCode"].ToString() != "0" && C1FlexGrid0[e.Row, "MsgCode"].ToString() != ""))
                        {
                            e.Style = C1FlexGrid0.Styles["Error"];
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[Orders.cs > CFGrid_OwnerDrawCell_MLC]" + ex.ToString());
            }
        }

        /// <summary>
        /// Paint handler for allocation grids. Side, AllocStatus and AllocTransType codes become
        /// Mapping names with code-keyed styles. AllocRejCode shows code, colon and name ("5:"
        /// followed by that name), and an AllocType whose drawn text is "Status" gets
        /// "ChangedFild".
        /// </summary>
        public static void CFGrid_OwnerDrawCell_Allocation(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                C1FlexGrid C1FlexGrid0 = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                if (e.Row < C1FlexGrid0.Rows.Fixed) return;

                string ColName = C1FlexGrid0.Cols[e.Col].Name;
                if (C1FlexGrid0[e.Row, ColName] == null) return;

                string key = "";
                switch (ColName)
                {
                    case "Side":
                        e.Text = Mapping.Side_Info(C1FlexGrid0[e.Row, "Side"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "Side"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "AllocType":
                        if (e.Text == "Status")
                        {
                            e.Style = C1FlexGrid0.Styles["ChangedFild"];
                        }
                        break;
                    case "AllocStatus":
                        e.Text = Mapping.Alloc.AllocStatus_Info(C1FlexGrid0[e.Row, "AllocStatus"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "AllocStatus"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "AllocTransType":
                        e.Text = Mapping.Alloc.AllocTransType_Info(C1FlexGrid0[e.Row, "AllocTransType"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "AllocTransType"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "AllocRejCode":
                        e.Text = C1FlexGrid0[e.Row, "AllocRejCode"].ToString() + ":" + Mapping.Alloc.AllocRejCode_Info(C1FlexGrid0[e.Row, "AllocRejCode"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "AllocRejCode"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    // OTA and CheckCash treat their flags the opposite way. For OTA, "Y" keeps the
                    // default look and "N" takes "WarnY". For CheckCash, "N" is the default and
                    // "Y" takes "WarnY". Any other value is drawn in the "Error" style, with its
                    // text replaced by an AllocRejCode_Info name.
                    case "OTA":
                        if (C1FlexGrid0[e.Row, "OTA"].ToString().Trim() == "Y")
                        {

                        }
                        else if (C1FlexGrid0[e.Row, "OTA"].ToString().Trim() == "N")
                        {
                            if (C1FlexGrid0.Styles["WarnY"] != null)
                            {
                                e.Style = C1FlexGrid0.Styles["WarnY"];
                            }
                        }
                        else
                        {
                            if (C1FlexGrid0.Styles["Error"] != null)
                            {
                                e.Style = C1FlexGrid0.Styles["Error"];
                            }
                            e.Text = Mapping.Alloc.AllocRejCode_Info(C1FlexGrid0[e.Row, "CheckCash"].ToString().Trim()).Name;
                        }
                        break;
                    case "CheckCash":
                        if (C1FlexGrid0[e.Row, "CheckCash"].ToString().Trim() == "N")
                        {

                        }
                        else if (C1FlexGrid0[e.Row, "CheckCash"].ToString().Trim() == "Y")
                        {
                            if (C1FlexGrid0.Styles["WarnY"] != null)
                            {
                                e.Style = C1FlexGrid0.Styles["WarnY"];
                            }
                        }
                        else
                        {
                            if (C1FlexGrid0.Styles["Error"] != null)
                            {
                                e.Style = C1FlexGrid0.Styles["Error"];
                            }
                            e.Text = Mapping.Alloc.AllocRejCode_Info(C1FlexGrid0[e.Row, "CheckCash"].ToString().Trim()).Name;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info("[Orders.cs > CFGrid_OwnerDrawCell_Allocation]" + ex.ToString());
            }
        }

        /// <summary>
        /// Paint handler for the GaltaRa order grid. Side and Side_Src are named and coloured, and
        /// party columns take the side colour. CreditFlag, TimeInForce and TSCDAct codes are shown
        /// by name with styles keyed by column plus code, such as "TimeInForce0" for a TimeInForce
        /// of "0".
        /// </summary>
        public static void CFGrid_OwnerDrawCell_GaltaRaOrders(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                C1FlexGrid C1FlexGrid0 = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                if (e.Row < C1FlexGrid0.Rows.Fixed) return;

                string ColName = C1FlexGrid0.Cols[e.Col].Name;
                if (C1FlexGrid0[e.Row, ColName] == null) return;

                string key = "";
                switch (ColName)
                {
                    case "Side":
                        if (C1FlexGrid0[e.Row, "Side"] != null)
                        {
                            e.Text = Mapping.Side_Info(C1FlexGrid0[e.Row, "Side"].ToString()).Name;

                            key = ColName + C1FlexGrid0[e.Row, "Side"].ToString();
                            if (C1FlexGrid0.Styles[key] != null)
                            {
                                e.Style = C1FlexGrid0.Styles[key];
                            }
                        }
                        break;
                    case "CompName":
                    case "CompID":
                    case "SenderCompID":
                    case "SenderSubID":
                    case "Account":
                    case "Name":
                        key = "Side" + C1FlexGrid0[e.Row, "Side"].ToString() + "_SS";
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "Side_Src":
                        e.Text = Mapping.Side_Info(C1FlexGrid0[e.Row, "Side_Src"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "Side_Src"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "CreditFlag":
                        e.Text = Mapping.CreditFlag_Info(C1FlexGrid0[e.Row, "CreditFlag"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "CreditFlag"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "TimeInForce":
                        e.Text = Mapping.TimeInForce_Info(C1FlexGrid0[e.Row, "TimeInForce"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "TimeInForce"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                    case "TSCDAct":
                        e.Text = Mapping.TSCDAct_Info(C1FlexGrid0[e.Row, "TSCDAct"].ToString()).Name;

                        key = ColName + C1FlexGrid0[e.Row, "TSCDAct"].ToString();
                        if (C1FlexGrid0.Styles[key] != null)
                        {
                            e.Style = C1FlexGrid0.Styles[key];
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error("[Orders.cs > CFGrid_OwnerDrawCell_GaltaRaOrders]" + ex.ToString());
            }
        }

        /// <summary>
        /// Overload that uses the column name as its caption.
        /// </summary>
        public static void CFGrid_AddCols0(C1FlexGrid C1FlexGrid0, ref int ColNo, string Name0, bool Visible0, int Width0)
        {
            string Caption0 = Name0;
            CFGrid_AddCols0(C1FlexGrid0, ref ColNo, Caption0, Name0, Visible0, Width0);
        }
        /// <summary>
        /// Appends one read-only text column and moves ColNo to its index. ColNo must hold the
        /// index of the current last column, because the new column's properties are written at
        /// ColNo + 1: on a grid of 3 columns with ColNo 2, Cols.Add makes column 3 and ColNo
        /// becomes 3. A negative width falls back to 40, while zero is kept. No per-name type or
        /// format is applied, so every column made here stays a string column.
        /// </summary>
        public static void CFGrid_AddCols0(C1FlexGrid C1FlexGrid0, ref int ColNo, string Caption0, string Name0, bool Visible0, int Width0)
        {
            try
            {
                C1FlexGrid0.Cols.Add();
                ColNo++;
                C1FlexGrid0.Cols[ColNo].Caption = Caption0;
                C1FlexGrid0.Cols[ColNo].Name = Name0;
                C1FlexGrid0.Cols[ColNo].Visible = Visible0;
                C1FlexGrid0.Cols[ColNo].AllowEditing = false;
                if (Width0 >= 0) C1FlexGrid0.Cols[ColNo].Width = Width0;
                else C1FlexGrid0.Cols[ColNo].Width = 40;
                C1FlexGrid0.Cols[ColNo].TextAlignFixed = TextAlignEnum.CenterCenter;
                C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.LeftTop;
                C1FlexGrid0.Cols[ColNo].DataType = typeof(System.String);
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info(ex.ToString());
            }
        }

        /// <summary>
        /// Overload that uses the column name as its caption.
        /// </summary>
        public static void CFGrid_AddCols(C1FlexGrid C1FlexGrid0, ref int ColNo, string Name0, bool Visible0, int Width0)
        {
            string Caption0 = Name0;
            CFGrid_AddCols(C1FlexGrid0, ref ColNo, Caption0, Name0, Visible0, Width0);
        }
        /// <summary>
        /// Appends a column as CFGrid_AddCols0 does, then specialises it by name. "Check" becomes
        /// the only editable column, a centred boolean box. Quantity columns become Int32 with
        /// "#,##0", so 12345 shows as 12,345, and amount and limit columns use Double with the same
        /// format. Prices use Single with three decimals, and AvgPx and DayAvgPx use six.
        /// DayDealPercent uses "#0.00%", which multiplies by 100, so 0.125 shows as 12.50%. Names
        /// not listed keep the string defaults.
        /// </summary>
        public static void CFGrid_AddCols(C1FlexGrid C1FlexGrid0, ref int ColNo, string Caption0, string Name0, bool Visible0, int Width0)
        {
            try
            {
                C1FlexGrid0.Cols.Add();
                ColNo++;
                C1FlexGrid0.Cols[ColNo].Caption = Caption0;
                C1FlexGrid0.Cols[ColNo].Name = Name0;
                C1FlexGrid0.Cols[ColNo].Visible = Visible0;
                C1FlexGrid0.Cols[ColNo].AllowEditing = false;
                if (Width0 >= 0) C1FlexGrid0.Cols[ColNo].Width = Width0;
                else C1FlexGrid0.Cols[ColNo].Width = 40;
                C1FlexGrid0.Cols[ColNo].TextAlignFixed = TextAlignEnum.CenterCenter;
                C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.LeftTop;
                C1FlexGrid0.Cols[ColNo].DataType = typeof(System.String);
                try
                {
                    // The inner try keeps a failure in name-specific formatting from affecting the
                    // outer setup; by this point the column already exists with its name, caption
                    // and width.
                    switch (Name0)
                    {
                        case "Check":
                            C1FlexGrid0.Cols[ColNo].DataType = typeof(System.Boolean);
                            C1FlexGrid0.Cols[ColNo].AllowEditing = true;
                            C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.CenterTop;
                            break;
                        case "ToDo":
                        case "WarnLevel":
                        case "AuthLevel":
                            C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.CenterCenter;
                            break;
                        case "Warn":
                        case "OrderID":
                        case "SenderCompID":
                        case "BrokerID":
                        case "SecOrderID":
                        case "ExOrderID":
                        case "TargetCompID":
                        case "OrigTransactTime":
                        case "TransactTime":
                        case "SenderSubID":
                        case "DeliverToCompID":
                        case "DeliverToSubID":
                        case "OrigClOrdID":
                        case "CreditFlag":
                        case "TimeInForce":
                        case "OrderCreateDate":
                        case "Side_Src":
                        case "StockID":
                        case "StockName":
                        case "SmallOrders":
                        case "ActionType":
                        case "CancelReason":
                        case "OrigOMSOrderID":
                        case "SettleType":
                        case "OrderTime":
                        case "ReportTime":
                        case "ExReportTime":
                        case "CheckCash":
                        case "MsgType":
                        case "ExecBroker":
                        case "CompID":
                        case "IDNo":
                        case "AcctName":
                        case "LogonCompID":
                        case "CompName":
                        case "SecSenderCompID":
                        case "Trader":
                        case "RowStatus":
                        case "ExecResult":
                        case "PositionEffect":
                        case "RealAccount":
                        case "SSubID":
                        case "MaturityMY":
                        case "SubAccount":
                        case "ReSendDataID":
                            // Identifier, text and time columns keep left-aligned cell text but
                            // move their header caption to the top left instead of the centred
                            // default.
                            C1FlexGrid0.Cols[ColNo].TextAlignFixed = TextAlignEnum.LeftTop;
                            break;
                        //數字靠右
                        case "RowStatusID":
                        case "RecCount":
                        case "No":
                        case "OrderQty":
                        case "OrigOrderQty":
                        case "Shares":
                        case "OrigShares":
                        case "NewShares":
                        case "LastShares":
                        case "LeavesQty":
                        case "CumQty":
                        case "OrderShares":
                        case "CancelShares":
                        case "Qty":
                        case "TotalQty":
                        case "DayOrderQty":
                        case "DayCumQty":
                        case "TargetQty":
                        case "TSCDQty":
                        case "InitOrderQty":
                        case "InitAcceptedQty":
                        case "BeforeQty":
                        case "AfterQty":
                        case "CanceledQty":
                        case "AllocShares":
                            C1FlexGrid0.Cols[ColNo].TextAlignFixed = TextAlignEnum.LeftTop;
                            C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.RightTop;
                            C1FlexGrid0.Cols[ColNo].DataType = typeof(System.Int32);
                            C1FlexGrid0.Cols[ColNo].Format = "#,##0";
                            break;
                        // Typed as DateTime so the column sorts by time, and shown with a
                        // four-digit year and 24-hour time.
                        case "TSCDDateTime":
                            C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.LeftTop;
                            C1FlexGrid0.Cols[ColNo].DataType = typeof(System.DateTime);
                            C1FlexGrid0.Cols[ColNo].Format = "yyyy/MM/dd HH:mm:ss";
                            break;
                        //數字靠右
                        case "OrderQtyLimit":
                        case "CumOrderQtyLimit":
                        case "DayTradeLimit":
                        case "OrderAmt":
                        case "CancelAmt":
                        case "WarnAmt":
                        case "AuthAmt":
                        case "CumAmt":
                        case "DayCumDealAmt":
                        case "CumDealAmt":
                            C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.RightTop;
                            C1FlexGrid0.Cols[ColNo].DataType = typeof(System.Double);
                            C1FlexGrid0.Cols[ColNo].Format = "#,##0";
                            break;
                        //數字靠右
                        case "StrikePrice":
                        case "Price":
                        case "LastPrice":
                        case "LastPx":
                            C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.RightTop;
                            C1FlexGrid0.Cols[ColNo].DataType = typeof(System.Single);
                            C1FlexGrid0.Cols[ColNo].Format = "#,##0.000";
                            break;
                        //數字靠右
                        case "AvgPx":
                        case "DayAvgPx":
                            C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.RightTop;
                            C1FlexGrid0.Cols[ColNo].DataType = typeof(System.Double);
                            C1FlexGrid0.Cols[ColNo].Format = "#,##0.000000";
                            break;
                        //數字靠右
                        case "DayDealPercent":
                            C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.RightTop;
                            C1FlexGrid0.Cols[ColNo].DataType = typeof(System.Double);
                            C1FlexGrid0.Cols[ColNo].Format = "#0.00%";
                            break;

                        // Leg columns keep their data names but get shorter captions. These cases
                        // overwrite the caption passed in, so NoHops always appears as "LastPx1"
                        // and NoHops_2 as "LastPx2".
                        case "NoLegs":
                            C1FlexGrid0.Cols[ColNo].Caption = "Legs";
                            break;
                        case "LegSymbol":
                            C1FlexGrid0.Cols[ColNo].Caption = "Symbol1";
                            break;
                        case "LegCFICode":
                            C1FlexGrid0.Cols[ColNo].Caption = "CFICode1";
                            break;
                        case "LegMaturityMonthYear":
                            C1FlexGrid0.Cols[ColNo].Caption = "MaturityMY1";
                            break;
                        case "LegSide":
                            C1FlexGrid0.Cols[ColNo].Caption = "Side1";
                            break;
                        case "NoHops":
                            C1FlexGrid0.Cols[ColNo].Caption = "LastPx1";
                            break;
                        case "LegSymbol_2":
                            C1FlexGrid0.Cols[ColNo].Caption = "Symbol2";
                            break;
                        case "LegCFICode_2":
                            C1FlexGrid0.Cols[ColNo].Caption = "CFICode2";
                            break;
                        case "LegMaturityMonthYear_2":
                            C1FlexGrid0.Cols[ColNo].Caption = "MaturityMY2";
                            break;
                        case "LegSide_2":
                            C1FlexGrid0.Cols[ColNo].Caption = "Side2";
                            break;
                        case "NoHops_2":
                            C1FlexGrid0.Cols[ColNo].Caption = "LastPx2";
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Global.loggerLog.Info(ex.ToString());
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info(ex.ToString());
            }
        }

        /// <summary>
        /// Overload that uses the column name as its caption.
        /// </summary>
        public static void CFGrid_AddColsER(C1FlexGrid C1FlexGrid0, ref int ColNo, string Name0, bool Visible0, int Width0)
        {
            string Caption0 = Name0;
            CFGrid_AddColsER(C1FlexGrid0, ref ColNo, Caption0, Name0, Visible0, Width0);
        }
        /// <summary>
        /// Column builder for execution-report grids, with the same base setup as CFGrid_AddCols.
        /// Only CumQty, LastShares and Shares become Int32 with thousands separators. AvgPx,
        /// LastPrice and Price all become Double with six decimals, so a price of 10.5 shows as
        /// 10.500000 here but as 10.500 in CFGrid_AddCols.
        /// </summary>
        public static void CFGrid_AddColsER(C1FlexGrid C1FlexGrid0, ref int ColNo, string Caption0, string Name0, bool Visible0, int Width0)
        {
            try
            {
                C1FlexGrid0.Cols.Add();
                ColNo++;
                C1FlexGrid0.Cols[ColNo].Caption = Caption0;
                C1FlexGrid0.Cols[ColNo].Name = Name0;
                C1FlexGrid0.Cols[ColNo].Visible = Visible0;
                C1FlexGrid0.Cols[ColNo].AllowEditing = false;
                if (Width0 >= 0) C1FlexGrid0.Cols[ColNo].Width = Width0;
                else C1FlexGrid0.Cols[ColNo].Width = 40;
                C1FlexGrid0.Cols[ColNo].TextAlignFixed = TextAlignEnum.CenterCenter;
                C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.LeftTop;
                C1FlexGrid0.Cols[ColNo].DataType = typeof(System.String);
                try
                {
                    switch (Name0)
                    {
                        case "CumQty":
                        case "LastShares":
                        case "Shares":
                            C1FlexGrid0.Cols[ColNo].DataType = typeof(System.Int32);
                            C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.RightTop;
                            C1FlexGrid0.Cols[ColNo].Format = "#,##0";
                            break;
                        case "AvgPx":
                        case "LastPrice":
                        case "Price":
                            C1FlexGrid0.Cols[ColNo].DataType = typeof(System.Double);
                            C1FlexGrid0.Cols[ColNo].TextAlign = TextAlignEnum.RightTop;
                            C1FlexGrid0.Cols[ColNo].Format = "#,##0.000000";
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Global.loggerLog.Info(ex.ToString());
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info(ex.ToString());
            }
        }

        /// 
        /// GRID勾選的委託送到Hashtable
        /// 
        public static void CFGrid_RowSelToHT_Pre(C1FlexGrid C1FlexGrid0)
        {
            // Records the selected pre-order rows by their SeqNoAll cell value. The table is
            // cleared first, so it always mirrors the latest selection, and an empty selection
            // leaves it empty. Keys are the raw cell objects, so a restore matches only rows whose
            // SeqNoAll has the same type and value.
            Hashtable HashTable0 = HTGridSelected_Pre;

            HashTable0.Clear();
            //把委託書裡已勾選的委託添加到Hashtable
            for (int row = 0; row < C1FlexGrid0.Rows.Selected.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                HashTable0[xrow["SeqNoAll"]] = "Y";
            }
        }




        /// 
        /// Hashtable反應到GRID勾選的委託
        /// 
        public static void CFGrid_RowSelFromHT_Pre(C1FlexGrid C1FlexGrid0)
        {
            // Restores a selection saved by CFGrid_RowSelToHT_Pre in two passes. First, selected
            // rows whose key is not stored are deselected. Then every row whose key is stored is
            // selected, and the cursor goes to the first one. The first pass walks Rows.Selected
            // from the end, so if the collection shrinks as rows are deselected, the entries still
            // to be checked keep their positions.
            Hashtable HashTable0 = HTGridSelected_Pre;

            //先把已勾選的委託取消
            for (int row = C1FlexGrid0.Rows.Selected.Count - 1; row >= 0; row--)
            {
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                if (HashTable0[xrow["SeqNoAll"]] == null)
                {
                    xrow.Selected = false;
                }
            }
            //再勾選要刷新參考的委託
            int n = 0;
            // The scan stops once it has selected as many rows as there are stored keys. With 3
            // stored keys all found by row 10, rows after row 10 are not visited.
            for (int row = 0; row < C1FlexGrid0.Rows.Count && n < HashTable0.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows[row];
                if (HashTable0[xrow["SeqNoAll"]] != null)
                {
                    xrow.Selected = true;
                    // Setting C1FlexGrid0.Row makes the first restored row the grid's current row.
                    if (n == 0) C1FlexGrid0.Row = row;
                    n++;
                }
            }
        }

        /// 
        /// GRID勾選的委託送到Hashtable
        /// 
        public static void CFGrid_RowSelToHT_DMA(C1FlexGrid C1FlexGrid0)
        {
            // DMA rows are keyed by SenderCompID|ClOrdID|AcceptDate. The ?. operators turn a null
            // cell into an empty part, so a row with SenderCompID "S1", ClOrdID "C7" and no
            // AcceptDate is stored as "S1|C7|".
            Hashtable HashTable0 = HTGridSelected_DMA;

            HashTable0.Clear();
            //把委託書裡已勾選的委託添加到Hashtable
            for (int row = 0; row < C1FlexGrid0.Rows.Selected.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                HashTable0[xrow["SenderCompID"]?.ToString() + "|" + xrow["ClOrdID"]?.ToString() + "|" + xrow["AcceptDate"]?.ToString()] = "Y";
            }
        }

        /// 
        /// Hashtable反應到GRID勾選的委託
        /// 
        public static void CFGrid_RowSelFromHT_DMA(C1FlexGrid C1FlexGrid0)
        {
            // Same two-pass restore as the pre-order version, using the DMA composite key. The key
            // expression must stay identical to the one in CFGrid_RowSelToHT_DMA, or no row will
            // match.
            Hashtable HashTable0 = HTGridSelected_DMA;

            //先把已勾選的委託取消
            for (int row = C1FlexGrid0.Rows.Selected.Count - 1; row >= 0; row--)
            {
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                if (HashTable0[xrow["SenderCompID"]?.ToString() + "|" + xrow["ClOrdID"]?.ToString() + "|" + xrow["AcceptDate"]?.ToString()] == null)
                {
                    xrow.Selected = false;
                }
            }
            //再勾選要刷新參考的委託
            int n = 0;
            for (int row = 0; row < C1FlexGrid0.Rows.Count && n < HashTable0.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows[row];
                if (HashTable0[xrow["SenderCompID"]?.ToString() + "|" + xrow["ClOrdID"]?.ToString() + "|" + xrow["AcceptDate"]?.ToString()] != null)
                {
                    xrow.Selected = true;
                    if (n == 0) C1FlexGrid0.Row = row;
                    n++;
                }
            }
        }

        /// 
        /// GRID勾選的委託送到Hashtable
        /// 
        public static void CFGrid_RowSelToHT_M_ALL(C1FlexGrid C1FlexGrid0)
        {
            // Saves the all-manual-orders selection into HTGridSelected_M_ALL using the shared
            // manual key logic.
            CFGrid_RowSelToHT_Manual(C1FlexGrid0, ref HTGridSelected_M_ALL);
        }

        /// 
        /// Hashtable反應到GRID勾選的委託
        /// 
        public static void CFGrid_RowSelFromHT_M_ALL(C1FlexGrid C1FlexGrid0)
        {
            // Restores the all-manual-orders selection from HTGridSelected_M_ALL.
            CFGrid_RowSelFromHT_Manual(C1FlexGrid0, ref HTGridSelected_M_ALL);
        }

        /// 
        /// GRID勾選的委託送到Hashtable
        /// 
        public static void CFGrid_RowSelToHT_M_Pending(C1FlexGrid C1FlexGrid0)
        {
            // The pending manual grid keeps its own table, so a selection saved from the
            // all-orders manual grid has no effect on what is restored here.
            CFGrid_RowSelToHT_Manual(C1FlexGrid0, ref HTGridSelected_M_Pending);
        }

        /// 
        /// Hashtable反應到GRID勾選的委託
        /// 
        public static void CFGrid_RowSelFromHT_M_Pending(C1FlexGrid C1FlexGrid0)
        {
            // Restores the pending manual selection from HTGridSelected_M_Pending.
            CFGrid_RowSelFromHT_Manual(C1FlexGrid0, ref HTGridSelected_M_Pending);
        }

        /// 
        /// GRID勾選的委託送到Hashtable
        /// 
        public static void CFGrid_RowSelToHT_Manual(C1FlexGrid C1FlexGrid0, ref Hashtable HashTable0)
        {
            // Shared saver for the manual grids. It clears the given table and stores one
            // SenderCompID|ClOrdID|AcceptDate key per selected row, the same key format the DMA
            // grid uses.
            HashTable0.Clear();
            //把委託書裡已勾選的委託添加到Hashtable
            for (int row = 0; row < C1FlexGrid0.Rows.Selected.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                HashTable0[xrow["SenderCompID"]?.ToString() + "|" + xrow["ClOrdID"]?.ToString() + "|" + xrow["AcceptDate"]?.ToString()] = "Y";
            }
        }

        /// 
        /// Hashtable反應到GRID勾選的委託
        /// 
        public static void CFGrid_RowSelFromHT_Manual(C1FlexGrid C1FlexGrid0, ref Hashtable HashTable0)
        {
            //先把已勾選的委託取消
            for (int row = C1FlexGrid0.Rows.Selected.Count - 1; row >= 0; row--)
            {
                // Deselects each selected row whose manual key is missing from the table the
                // wrapper passed in. The following loop then selects the rows whose key is present
                // and moves the cursor to the first of them.
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                if (HashTable0[xrow["SenderCompID"]?.ToString() + "|" + xrow["ClOrdID"]?.ToString() + "|" + xrow["AcceptDate"]?.ToString()] == null)
                {
                    xrow.Selected = false;
                }
            }
            //再勾選要刷新參考的委託
            int n = 0;
            for (int row = 0; row < C1FlexGrid0.Rows.Count && n < HashTable0.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows[row];
                if (HashTable0[xrow["SenderCompID"]?.ToString() + "|" + xrow["ClOrdID"]?.ToString() + "|" + xrow["AcceptDate"]?.ToString()] != null)
                {
                    xrow.Selected = true;
                    if (n == 0) C1FlexGrid0.Row = row;
                    n++;
                }
            }
        }

        /// 
        /// GRID勾選的委託送到Hashtable
        /// 
        public static void CFGrid_RowSelToHT_MER(C1FlexGrid C1FlexGrid0)
        {
            // Execution-report selections are keyed by the raw ExecID cell object alone.
            Hashtable HashTable0 = HTGridSelected_MER;

            HashTable0.Clear();
            //把委託書裡已勾選的委託添加到Hashtable
            for (int row = 0; row < C1FlexGrid0.Rows.Selected.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                HashTable0[xrow["ExecID"]] = "Y";
            }
        }

        /// 
        /// Hashtable反應到GRID勾選的委託
        /// 
        public static void CFGrid_RowSelFromHT_MER(C1FlexGrid C1FlexGrid0)
        {
            // Two-pass restore keyed by ExecID: unmatched selected rows are cleared, then matching
            // rows are selected, and the cursor goes to the first.
            Hashtable HashTable0 = HTGridSelected_MER;

            //先把已勾選的委託取消
            for (int row = C1FlexGrid0.Rows.Selected.Count - 1; row >= 0; row--)
            {
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                if (HashTable0[xrow["ExecID"]] == null)
                {
                    xrow.Selected = false;
                }
            }
            //再勾選要刷新參考的委託
            int n = 0;
            for (int row = 0; row < C1FlexGrid0.Rows.Count && n < HashTable0.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows[row];
                if (HashTable0[xrow["ExecID"]] != null)
                {
                    xrow.Selected = true;
                    if (n == 0) C1FlexGrid0.Row = row;
                    n++;
                }
            }
        }

        /// 
        /// GRID勾選的委託送到Hashtable
        /// 
        public static void CFGrid_RowSelToHT_WS(C1FlexGrid C1FlexGrid0)
        {
            // Trade-information rows are keyed by BrokerID|Account|StockID, so each key stands for
            // one broker, account and stock combination.
            Hashtable HashTable0 = HTGridSelected_WS;

            HashTable0.Clear();
            //把委託書裡已勾選的委託添加到Hashtable
            for (int row = 0; row < C1FlexGrid0.Rows.Selected.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                HashTable0[xrow["BrokerID"]?.ToString() + "|" + xrow["Account"]?.ToString()
                    + "|" + xrow["StockID"]?.ToString()] = "Y";
            }
        }

        /// 
        /// Hashtable反應到GRID勾選的委託
        /// 
        public static void CFGrid_RowSelFromHT_WS(C1FlexGrid C1FlexGrid0)
        {
            // Two-pass restore using the BrokerID|Account|StockID key, which must match the one
            // built in CFGrid_RowSelToHT_WS.
            Hashtable HashTable0 = HTGridSelected_WS;

            //先把已勾選的委託取消
            for (int row = C1FlexGrid0.Rows.Selected.Count - 1; row >= 0; row--)
            {
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                if (HashTable0[xrow["BrokerID"]?.ToString() + "|" + xrow["Account"]?.ToString()
                    + "|" + xrow["StockID"]?.ToString()] == null)
                {
                    xrow.Selected = false;
                }
            }
            //再勾選要刷新參考的委託
            int n = 0;
            for (int row = 0; row < C1FlexGrid0.Rows.Count && n < HashTable0.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows[row];
                if (HashTable0[xrow["BrokerID"]?.ToString() + "|" + xrow["Account"]?.ToString()
                    + "|" + xrow["StockID"]?.ToString()] != null)
                {
                    xrow.Selected = true;
                    if (n == 0) C1FlexGrid0.Row = row;
                    n++;
                }
            }
        }

        /// 
        /// GRID勾選的委託送到Hashtable
        /// 
        public static void CFGrid_RowSelToHT_MCLWarn(C1FlexGrid C1FlexGrid0)
        {
            // MCL warning rows are keyed by BrokerID|Account only; other columns play no part in
            // the match.
            Hashtable HashTable0 = HTGridSelected_MCLWarn;

            HashTable0.Clear();
            //把委託書裡已勾選的委託添加到Hashtable
            for (int row = 0; row < C1FlexGrid0.Rows.Selected.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                HashTable0[xrow["BrokerID"]?.ToString() + "|" + xrow["Account"]?.ToString()] = "Y";
            }
        }

        /// 
        /// Hashtable反應到GRID勾選的委託
        /// 
        public static void CFGrid_RowSelFromHT_MCLWarn(C1FlexGrid C1FlexGrid0)
        {
            // Two-pass restore using the BrokerID|Account key, which must match the one built in
            // CFGrid_RowSelToHT_MCLWarn.
            Hashtable HashTable0 = HTGridSelected_MCLWarn;

            //先把已勾選的委託取消
            for (int row = C1FlexGrid0.Rows.Selected.Count - 1; row >= 0; row--)
            {
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                if (HashTable0[xrow["BrokerID"]?.ToString() + "|" + xrow["Account"]?.ToString()] == null)
                {
                    xrow.Selected = false;
                }
            }
            //再勾選要刷新參考的委託
            int n = 0;
            for (int row = 0; row < C1FlexGrid0.Rows.Count && n < HashTable0.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows[row];
                if (HashTable0[xrow["BrokerID"]?.ToString() + "|" + xrow["Account"]?.ToString()] != null)
                {
                    xrow.Selected = true;
                    if (n == 0) C1FlexGrid0.Row = row;
                    n++;
                }
            }
        }

        /// 
        /// GRID勾選的委託送到Hashtable
        /// 
        public static void CFGrid_RowSelToHT_Alloc(C1FlexGrid C1FlexGrid0)
        {
            // Allocation rows are keyed by their SN cell object.
            Hashtable HashTable0 = HTGridSelected_Alloc;

            HashTable0.Clear();
            //把委託書裡已勾選的委託添加到Hashtable
            for (int row = 0; row < C1FlexGrid0.Rows.Selected.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                HashTable0[xrow["SN"]] = "Y";
            }
        }

        /// 
        /// Hashtable反應到GRID勾選的委託
        /// 
        public static void CFGrid_RowSelFromHT_Alloc(C1FlexGrid C1FlexGrid0)
        {
            // This restore is wrapped in try/catch, and it skips rows whose SN is null before the
            // lookup, because a null Hashtable key throws ArgumentNullException. A
            // NullReferenceException is logged separately from other failures.
            try
            {
                Hashtable HashTable0 = HTGridSelected_Alloc;

                //先把已勾選的委託取消
                for (int row = C1FlexGrid0.Rows.Selected.Count - 1; row >= 0; row--)
                {
                    Row xrow = C1FlexGrid0.Rows.Selected[row];
                    if (HashTable0[xrow["SN"]] == null)
                    {
                        xrow.Selected = false;
                    }
                }
                //再勾選要刷新參考的委託
                int n = 0;
                for (int row = 0; row < C1FlexGrid0.Rows.Count && n < HashTable0.Count; row++)
                {
                    Row xrow = C1FlexGrid0.Rows[row];
                    if (xrow["SN"] != null && HashTable0[xrow["SN"]] != null)
                    {
                        xrow.Selected = true;
                        if (n == 0) C1FlexGrid0.Row = row;
                        n++;
                    }
                }
            }
            catch (NullReferenceException ex)
            { Global.loggerLog.Error("[CFGrid_RowSelFromHT_Alloc]" + ex.ToString()); }
            catch (Exception exception)
            { Global.loggerLog.Error("[CFGrid_RowSelFromHT_Alloc]" + exception.ToString()); }
        }

        /// 
        /// GRID勾選的SSGA委託送到Hashtable
        /// 
        public static void CFGrid_RowSelToHT_GaltaRa(C1FlexGrid C1FlexGrid0)
        {
            // Clears HTGridSelected_GaltaRa and refills it from the rows now selected.
            Hashtable HashTable0 = HTGridSelected_GaltaRa;

            HashTable0.Clear();
            //把委託書裡已勾選的委託添加到Hashtable
            for (int row = 0; row < C1FlexGrid0.Rows.Selected.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows.Selected[row];
                // GaltaRa rows are keyed by ListID|CommitmentID|OrderCreateDate.
                HashTable0[xrow["ListID"]?.ToString() + "|" + xrow["CommitmentID"]?.ToString() + "|" + xrow["OrderCreateDate"]?.ToString()] = "Y";
            }
        }

        /// 
        /// Hashtable反應到GRID勾選的委託
        /// 
        public static void CFGrid_RowSelFromHT_GaltaRa(C1FlexGrid C1FlexGrid0)
        {
            Hashtable HashTable0 = HTGridSelected_GaltaRa;

            //先把已勾選的委託取消
            for (int row_Sel = C1FlexGrid0.Rows.Selected.Count - 1; row_Sel >= 0; row_Sel--)
            {
                // Each selected row is reached through its Index and the Rows collection. It is
                // deselected when its ListID|CommitmentID|OrderCreateDate key is not stored; the
                // next loop selects the stored rows and puts the cursor on the first.
                int row = C1FlexGrid0.Rows.Selected[row_Sel].Index;
                Row xrow = C1FlexGrid0.Rows[row];
                if (HashTable0[xrow["ListID"]?.ToString() + "|" + xrow["CommitmentID"]?.ToString() + "|" + xrow["OrderCreateDate"]?.ToString()] == null)
                    xrow.Selected = false;
            }
            //再勾選要刷新參考的委託
            int n = 0;
            for (int row = 0; row < C1FlexGrid0.Rows.Count && n < HashTable0.Count; row++)
            {
                Row xrow = C1FlexGrid0.Rows[row];
                if (HashTable0[xrow["ListID"]?.ToString() + "|" + xrow["CommitmentID"]?.ToString() + "|" + xrow["OrderCreateDate"]?.ToString()] != null)
                {
                    xrow.Selected = true;
                    if (n == 0) C1FlexGrid0.Row = row;
                    n++;
                }
            }
        }

        #region 依狀態統計不同的筆數-成交金額

        /// 
        /// 重算成交金額
        /// 
        public static void CumReCal_Amt(DataTable dt)
        {
            // Rebuilds the fill amounts from an order table by passing each kept row's CumQty and
            // AvgPx to CumAmtAdd, in OrderID order. It only adds to the static totals, so callers
            // wanting a fresh total must call CumAmtClear first; running it twice on the same
            // table doubles each amount. An empty match returns without touching the totals.
            int CumQty = 0;
            float AvgPx = 0;
            char HandlInst;
            string Source;

            string filter0 = " OrdStatus<>'X' and OrdStatus<>'Y' and ExecType<>'X' and ExecType<>'Y' ";      // 扣除只有累計數量的

            DataRow[] dr = dt.Select(filter0, " OrderID ");

            if (dr.Length == 0) { return; }

            for (int i = 0; i < dr.Length; i++)
            {
                CumQty = Common.Covt_Int32(dr[i]["CumQty"].ToString());
                AvgPx = Common.Covt_Single(dr[i]["AvgPx"].ToString());
                HandlInst = Common.Covt_Char(dr[i]["HandlInst"].ToString());
                Source = dr[i]["Source"].ToString();

                // Each row adds its whole cumulative quantity times its average price: 1,000
                // shares at an average of 25.5 gives 25,500, which goes to the totals chosen by
                // HandlInst and Source.
                CumAmtAdd(AvgPx, CumQty, HandlInst, Source);
            }
        }

        /// 
        /// 重算成交彙總表
        /// 
        public static void CumReCal_ERSum(DataTable dtER, ref DataTable dtER_Sum)
        {
            // Rebuilds the per-order, per-price fill summary. Every execution report not in
            // ERStatus '4' adds its Shares to the dtER_Sum row keyed by OrderID and Price.
            // dtER_Sum must have a primary key on those two columns, because Rows.Find with a key
            // array throws MissingPrimaryKeyException otherwise.
            DataRow drER_Sum;

            string OrderID = "";
            float Price = 0;
            int Shares = 0;

            string filter0 = "ERStatus <> '4' ";      // 扣除已取消的

            // Cleared before the select, so an ER table with no kept rows leaves an empty summary,
            // not the previous one.
            dtER_Sum.Clear();

            DataRow[] dr = dtER.Select(filter0, " OrderID ");

            if (dr.Length == 0) { return; }

            for (int i = 0; i < dr.Length; i++)
            {
                OrderID = dr[i]["OrderID"].ToString();
                Price = Common.Covt_Single(dr[i]["Price"].ToString());
                Shares = Common.Covt_Int32(dr[i]["Shares"].ToString());

                // A miss creates the row with Shares 0, so the addition below handles a first fill
                // the same way as later ones. Fills of 300 and 200 at 10.5 for one order end as
                // one row with 500, while a fill at 11 for the same order gets its own row.
                drER_Sum = dtER_Sum.Rows.Find(new object[] { OrderID, Price });
                if (drER_Sum == null)
                {
                    drER_Sum = dtER_Sum.NewRow();
                    drER_Sum["OrderID"] = OrderID;
                    drER_Sum["Price"] = Price;
                    drER_Sum["Shares"] = 0;

                    if (drER_Sum.RowState == DataRowState.Detached)
                    {
                        dtER_Sum.Rows.Add(drER_Sum);
                    }
                }

                drER_Sum["Shares"] = Common.Covt_Int32(drER_Sum["Shares"].ToString()) + Shares;
            }
        }

        /// 
        /// 成交金額:初始
        /// 
        public static void CumAmtClear()
        {
            // Resets all five running amounts to zero. CumAmtAdd and CumReCal_Amt only ever add to
            // or subtract from these values.
            CumAmt_Total = 0;
            CumAmt_DMA = 0;
            CumAmt_Manual = 0;
            CumAmt_ALGO_DMA = 0;
            CumAmt_ALGO_Manual = 0;
        }

        /// <summary>
        /// Adds one fill's value to the running amounts. Price times quantity is rounded to a whole
        /// number through ToString("0") before it enters the decimal totals, so 12.4 × 3 adds 37.
        /// Source chooses which totals change, and a Source not named in the switch changes
        /// nothing.
        /// </summary>
        public static void CumAmtAdd(float LastPx0, int LastShares0, char HandlInst, string Source)
        {
            double LastAmt = LastPx0 * LastShares0;
            // The "0" format writes the rounded amount with no group separators, so decimal.Parse
            // reads back the same whole number.
            decimal LastAmtX = decimal.Parse(LastAmt.ToString("0"));

            switch (Source)
            {
                // An empty Source counts toward Total and Manual when HandlInst is '2' or
                // '3'; DMA rows with no Source count toward Total and DMA.
                case "":
                    if (IsManual(HandlInst))
                    {
                        CumAmt_Total += LastAmtX;
                        CumAmt_Manual += LastAmtX;
                    }
                    else
                    {
                        CumAmt_Total += LastAmtX;
                        CumAmt_DMA += LastAmtX;
                    }
                    break;
                // "FD" and "FM" add to their ALGO amount and subtract the same value from
                // CumAmt_Manual, leaving CumAmt_Total alone. With 1,000 counted as manual, an "FD"
                // fill of 400 leaves CumAmt_Manual at 600 and CumAmt_ALGO_DMA at 400.
                case "FD":
                    CumAmt_ALGO_DMA += LastAmtX;
                    CumAmt_Manual -= LastAmtX;
                    break;
                case "FM":
                    CumAmt_ALGO_Manual += LastAmtX;
                    CumAmt_Manual -= LastAmtX;
                    break;
                // "IM" and "NM" count toward the manual ALGO amount and the grand total but not
                // toward CumAmt_Manual.
                case "IM":
                case "NM":
                    CumAmt_ALGO_Manual += LastAmtX;
                    CumAmt_Total += LastAmtX;
                    break;
            }
        }
        #endregion

        /// 
        /// 取得委託單相關資料
        /// 
        public static bool GetOrderInfo(Orders.TypeOrder TypeOrder0, string OrderID, ref string OrdStatus, ref string ExecType, ref string SenderCompID,
            ref string ClOrdID, ref string AcceptDate, ref string Account, ref string Side, ref string Symbol, ref string msg)
        {
            // Looks up the latest live version of an order and returns its identifiers through the
            // ref parameters. Only ManualOrder is searched, in Global.DtOrderManual; any other
            // TypeOrder returns false at once with msg untouched. Rows in OrdStatus or ExecType
            // 'X'/'Y' are ignored. On a miss or an exception, msg explains the failure and false
            // is returned; the ref outputs are written only after a row is found.
            bool Result = false;

            DataRow dr0;
            DataRow[] drs;

            string filter0 = "";
            string filter1 = " (OrdStatus<>'X' and OrdStatus<>'Y' and ExecType<>'X' and ExecType<>'Y') ";

            try
            {
                filter0 = "OrderID = '" + OrderID + "' and " + filter1;

                switch (TypeOrder0)
                {
                    case Orders.TypeOrder.ManualOrder:
                        // Sorting by TransactTime descending makes drs[0] the most recent report.
                        // dr_Cols_Place stores TransactTime as yyyyMMdd-HH:mm:ss text, so text
                        // order is also time order.
                        drs = Global.DtOrderManual.Select(filter0, "TransactTime desc");
                        break;
                    default:
                        return false;
                }

                // An OrderID with no kept row fails with "Error(1)", logged at Info level.
                if (drs.Length == 0)
                {
                    msg = "Error(1). The Order " + OrderID + " is not found.";
                    Global.loggerLog.Info(msg);
                    return false;
                }
                dr0 = drs[0];

                if (dr0 == null)
                {
                    msg = "Error(2). The Order " + OrderID + " is not found.";
                    Global.loggerLog.Info(msg);
                    return false;
                }

                SenderCompID = dr0["SenderCompID"].ToString();
                // For pending cancel ('6') or pending replace ('E'), the identifiers returned are
                // OrigClOrdID and OrigAcceptDate. In FIX these name the order that the pending
                // request refers to.
                if (dr0["OrdStatus"].ToString() == "6" || dr0["OrdStatus"].ToString() == "E")
                {
                    ClOrdID = dr0["OrigClOrdID"].ToString();
                    AcceptDate = dr0["OrigAcceptDate"].ToString();
                }
                else
                {
                    ClOrdID = dr0["ClOrdID"].ToString();
                    AcceptDate = dr0["AcceptDate"].ToString();
                }

                OrdStatus = dr0["OrdStatus"].ToString();
                ExecType = dr0["ExecType"].ToString();
                Account = dr0["Account"].ToString();
                Side = dr0["Side"].ToString();
                Symbol = dr0["Symbol"].ToString();

                Result = true;
            }
            catch (Exception ex)
            {
                // Single quotes in the exception text are doubled before the text reaches msg.
                msg = "Error(exception). " + ex.Message.Replace("'", "''");
                Global.loggerLog.Info("(GetOrderIDInfo)" + ex.ToString());
            }

            return Result;
        }

        public static char IsWarnStock(string StockNo)
        {
            string group = Global.ConnData.Group;
            return '\0';
        }

        public static void GetIsWarnStock()
        {
            string group = Global.ConnData.Group;
        }

        public static string StockName(string StockNo)
        {
            string group = Global.ConnData.Group;
            return "";
        }

        public static void GetStockName()
        {
            string group = Global.ConnData.Group;
        }

        /// 移除預約單
        public static void dtRemoveOrderPre(string SenderCompID, string ClOrdID, string OrigClOrdId)
        {
            // Deletes every pre-order row that matches all three identifiers. Single quotes are
            // doubled so that a value such as A'B stays inside its string literal in the filter
            // expression; the tabs between clauses are only whitespace to the expression parser.
            string filter = "" +
                "\tSenderCompID = '" + SenderCompID.Replace("'", "''") + "' and\t" +
                "\tClOrdID = '" + ClOrdID.Replace("'", "''") + "' and\t" +
                "\tOrigClOrdId = '" + OrigClOrdId.Replace("'", "''") + "'";

            DataRow[] drs = Global.DtOrderPre.Select(filter);
            // Select returns a separate array, so removing its rows from the table one by one does
            // not disturb the loop. No match removes nothing.
            for (int i = drs.Length - 1; i >= 0; i--)
            {
                Global.DtOrderPre.Rows.Remove(drs[i]);
            }
        }

        /// 開新單要pending
        public static void OpenfrmManual(char HandlInst, char ExecType)
        {
            if (Global.frm533.ActiveMdiChild != null
                && !Global.frm533.ActiveMdiChild.IsDisposed)
            {
                string tmpName = Global.frm533.ActiveMdiChild.Name.Trim();
                if (tmpName.Length >= 8
                    && tmpName.Substring(0, 8) != "FIXOMS55"   // 預委託書不用
                    && tmpName.Substring(0, 8) != "FIXOMS17"   // 預委託書不用
                    && tmpName != "FIXOMS536"
                    && tmpName != "FIXOMS538"
                    )
                {
                    if (IsManual(HandlInst))
                    {
                        if (ExecType == 'A' && Global.AutoPopM.S_A_PN
                            || ExecType == '6' && Global.AutoPopM.S_6_PC
                            || ExecType == 'E' && Global.AutoPopM.S_E_PR
                            || ExecType == '8' && Global.AutoPopM.S_8_Rj)
                        {
                        }
                    }
                }
            }
        }

        public static void ChkManualPending(char HandlInst, char OrdStatus)
        {
        }

        /// 
        /// ExecType
        /// 
        public static void SoundPlayOrder(char HandlInst, char OrdStatus, char ExecType)
        {
            // Plays the manual-order alert for a report; DMA rows make no sound. ExecType picks
            // the sound, except that ExecType 'D' uses OrdStatus instead, so a 'D' report on a
            // filled order plays S_2_Fill. Codes with no case, such as '0', are silent.
            char SndType = ExecType;
            if (ExecType == 'D')
            {
                SndType = OrdStatus;
            }
            if (IsManual(HandlInst))
            {
                switch (SndType)
                {
                    case 'A':        // PendingNew
                        sound.playmciMusic(Global.SoundM.S_A_PN);
                        break;
                    case '6':        // PendingCancel
                        sound.playmciMusic(Global.SoundM.S_6_PC);
                        break;
                    case 'E':        // PendingReplace
                        sound.playmciMusic(Global.SoundM.S_E_PR);
                        break;
                    case '3':        // DoneForDay
                        sound.playmciMusic(Global.SoundM.S_3_Done);
                        break;
                    case '1':        // 部份成交
                        sound.playmciMusic(Global.SoundM.S_1_PF);
                        break;
                    case '2':        // 完全成交
                        sound.playmciMusic(Global.SoundM.S_2_Fill);
                        break;
                    case '8':          // Rejected
                        sound.playmciMusic(Global.SoundM.S_8_Rjd);
                        break;
                    case 'X':
                    case 'Y':
                        sound.playmciMusic(Global.SoundM.S_CRRjd);
                        break;
                }
            }
        }

        /// 
        /// ExecType
        /// 
        public static void SoundPlayOrderPre(char OrdStatus, char ExecType)
        {
            // Pre-order alerts sound only for rejections, '8' and the 'X'/'Y' pair, chosen by
            // ExecType or, when ExecType is 'D', by OrdStatus. HandlInst is not checked here.
            char SndType = ExecType;
            if (ExecType == 'D')
            {
                SndType = OrdStatus;
            }
            switch (SndType)
            {
                case '8':          // Rejected
                    sound.playmciMusic(Global.SoundPre.S_8_Rjd);
                    break;
                case 'X':
                case 'Y':
                    sound.playmciMusic(Global.SoundPre.S_CRRjd);
                    break;
            }
        }
        /// 驗證累計成交數量，如果新的不小於舊的，則返回true
        public static bool V_CumQty(string CumQty_n, string CumQty_o)
        {
            // Decides whether a report's cumulative quantity may replace the stored one. A blank
            // new value is refused, and a non-blank new value over a blank old one is accepted.
            // Otherwise equal or larger numbers pass: "500" over "300" and "300" over "300" give
            // true, while "200" over "300" gives false. Non-numeric or out-of-range text makes
            // int.Parse throw to the caller.
            bool V_Flg = false;
            int i_n = 0;
            int i_o = 0;
            if (CumQty_n.Trim().Length == 0)
            {
                //新的都沒值直接舍棄返回false
                return false;
            }
            else if (CumQty_o.Trim().Length == 0)
            {
                //新的有值，舊的沒值就使用返回true
                return true;
            }

            i_n = int.Parse((CumQty_n.Trim()));
            i_o = int.Parse((CumQty_o.Trim()));
            if (i_n < i_o)
            {
                V_Flg = false;
            }
            else
            {
                V_Flg = true;
            }
            return V_Flg;
        }

        /// Row相關記錄
        /// 
        /// 更新ClOrig對應的5個Cols,Grid盡量使用ClOrig.此方法成交回報會取新的5Cols,要注意取值
        /// 
        public static void dr_5Cols(ref DataRow dr)
        {
            // Copies the order identifiers from the message FIXParser currently holds:
            // SenderCompID (tag 49), ClOrdID (11), OrigClOrdID (41) and two accept-date tags. The
            // parser must already hold the report before any dr_* method runs, and every named
            // column must exist in the row's table.
            dr["SenderCompID"] = FIXParser.GetTagValue("49");
            dr["ClOrdID"] = FIXParser.GetTagValue("11");
            dr["AcceptDate"] = FIXParser.GetTagValue("21047");
            dr["OrigClOrdID"] = FIXParser.GetTagValue("41");
            dr["OrigAcceptDate"] = FIXParser.GetTagValue("21050");
        }
        /// 
        /// 更新Session相關欄位
        /// 
        public static void dr_Cols_Session(ref DataRow dr)
        {
            // Copies routing and customer-company fields as raw tag text. Tag 57 fills SenderSubID
            // here, while dr_Cols_JAS1 writes the same tag to SSubID.
            dr["SenderSubID"] = FIXParser.GetTagValue("57");
            dr["DeliverToCompID"] = FIXParser.GetTagValue("128");
            dr["DeliverToSubID"] = FIXParser.GetTagValue("129");
            dr["CustTrader"] = FIXParser.GetTagValue("21065");
            dr["CompID"] = FIXParser.GetTagValue("21068");
            dr["CompName"] = FIXParser.GetTagValue("21054");
        }

        /// 
        /// 更新Acct相關欄位
        /// 
        public static void dr_Cols_Acct(ref DataRow dr)
        {
            // Copies the account identifiers as raw tag text.
            dr["Account"] = FIXParser.GetTagValue("1");
            dr["DummyAcct"] = FIXParser.GetTagValue("26352");
            dr["CIAN"] = FIXParser.GetTagValue("21062");
        }

        /// 
        /// 更新系統相關欄位
        /// 
        public static void dr_Cols_Sys(ref DataRow dr, ref string Msg)
        {
            // Copies the execution and order ids: tag 17 goes to ExecID and tag 37 to OrderIDSrc,
            // alongside three further order-id tags.
            dr["ExecID"] = FIXParser.GetTagValue("17");
            dr["OrderIDSrc"] = FIXParser.GetTagValue("37");
            dr["OMSOrderID"] = FIXParser.GetTagValue("22001");
            dr["SecOrderID"] = FIXParser.GetTagValue("198");
            dr["ExOrderID"] = FIXParser.GetTagValue("5784");
        }

        /// 
        /// 更新報價相關欄位
        /// 
        public static void dr_Cols_Place(ref DataRow dr, ref string Msg)
        {
            // ExecType (150), OrdStatus (39), Side (54) and OrdType (40) are converted to chars,
            // quantities to Int32 and Price to Single through the Common converters. Each
            // converter is given the column name and Msg, and the other tags are stored as text.
            dr["ExecType"] = Common.CChar(FIXParser.GetTagValue("150").Trim(), "ExecType", ref Msg);
            dr["OrdStatus"] = Common.CChar(FIXParser.GetTagValue("39").Trim(), "OrdStatus", ref Msg);
            // TargetCompID is written only when tag 26334 has a value, so a report without it
            // keeps whatever the row already held.
            if (FIXParser.GetTagValue("26334").Trim().Length > 0)
            {
                dr["TargetCompID"] = FIXParser.GetTagValue("26334").Trim();
            }
            // HandlInst comes from tag 21, so DMA rows ('1') stay apart from manual ones.
            dr["HandlInst"] = FIXParser.GetTagValue("21");
            dr["StockID"] = FIXParser.GetTagValue("21061");
            dr["Symbol"] = FIXParser.GetTagValue("55");
            dr["IDSource"] = FIXParser.GetTagValue("22");
            dr["SecurityID"] = FIXParser.GetTagValue("48");
            dr["Side"] = Common.CChar(FIXParser.GetTagValue("54").Trim(), "Side", ref Msg);
            dr["OrderQty"] = Common.CInt32(FIXParser.GetTagValue("38").Trim(), "OrderQty", ref Msg);
            dr["OrigOrderQty"] = Common.CInt32(FIXParser.GetTagValue("40003").Trim(), "OrigOrderQty", ref Msg);
            dr["OrdType"] = Common.CChar(FIXParser.GetTagValue("40").Trim(), "OrdType", ref Msg);
            dr["Price"] = Common.CSingle(FIXParser.GetTagValue("44").Trim(), "Price", ref Msg);
            dr["TimeInForce"] = FIXParser.GetTagValue("59");
            dr["ExpireTime"] = FIXParser.GetTagValue("126");
            // ExpireDate prefers tag 432 and otherwise takes the date part of tag 126, as
            // G_ExpireDate does.
            dr["ExpireDate"] = G_ExpireDate(FIXParser.GetTagValue("432"), FIXParser.GetTagValue("126"));
            dr["AmendedTag"] = FIXParser.GetTagValue("21055");
            // Both times go through G_TransactTime, which turns a FIX timestamp into local time in
            // yyyyMMdd-HH:mm:ss form.
            dr["TransactTime"] = G_TransactTime(FIXParser.GetTagValue("60"));
            dr["OrigTransactTime"] = G_TransactTime(FIXParser.GetTagValue("21060"));
            dr["Source"] = FIXParser.GetTagValue("5177");
        }
        /// 
        /// 更新成交相關欄位
        /// 
        public static void dr_Cols_ExecTotal(ref DataRow dr, ref string Msg)
        {
        }

        /// 
        /// 更新本日成交相關欄位
        /// 
        public static void dr_Cols_ExecDay(ref DataRow dr, ref string Msg)
        {
            // Day-level quantity and price fields come from tags 424 to 426 plus two further tags.
            // DayDealPercent is shown by CFGrid_AddCols with a percent format, which multiplies
            // the stored value by 100.
            dr["DayOrderQty"] = Common.CInt32(FIXParser.GetTagValue("424").Trim(), "DayOrderQty", ref Msg);
            dr["DayCumQty"] = Common.CInt32(FIXParser.GetTagValue("425").Trim(), "DayCumQty", ref Msg);
            dr["DayAvgPx"] = Common.CDouble(FIXParser.GetTagValue("426").Trim(), "DayAvgPx", ref Msg);
            dr["DayCumDealAmt"] = Common.CDouble(FIXParser.GetTagValue("22010").Trim(), "DayCumDealAmt", ref Msg);
            dr["DayDealPercent"] = Common.CDouble(FIXParser.GetTagValue("22009").Trim(), "DayDealPercent", ref Msg);
        }
        /// 
        /// 更新說明相關欄位
        /// 
        public static void dr_Cols_Desc(ref DataRow dr)
        {
            // ECode keeps tag 58 as received, while Message shows it followed by " : " and its
            // MsgCode name, so a text of "X1" becomes "X1 : " plus that name.
            dr["ECode"] = FIXParser.GetTagValue("58");
            dr["Message"] = (FIXParser.GetTagValue("58") + " : " + Mapping.MsgCode_Info(FIXParser.GetTagValue("58")).Name);
            dr["Instruction"] = FIXParser.GetTagValue("21049");
            dr["AcceptAgain"] = FIXParser.GetTagValue("21048");
            dr["OrdRejReason"] = FIXParser.GetTagValue("103");
            dr["ExecInst"] = FIXParser.GetTagValue("18");
            dr["ExecTransType"] = FIXParser.GetTagValue("20");
        }

        /// <summary>
        /// Fills the JAS1 grid columns from the current message, mostly as raw tag text.
        /// InitOrderQty and StrikePrice are converted only when their tags are non-empty, so a
        /// missing tag leaves the existing cell untouched.
        /// </summary>
        public static void dr_Cols_JAS1(ref DataRow dr)
        {
            dr["MsgType"] = FIXParser.GetTagValue("35");
            dr["ExecBroker"] = FIXParser.GetTagValue("76");
            dr["CompID"] = FIXParser.GetTagValue("21068");
            dr["IDNo"] = FIXParser.GetTagValue("21020");
            dr["AcctName"] = FIXParser.GetTagValue("21021");
            dr["LogonCompID"] = FIXParser.GetTagValue("20061");
            dr["CompName"] = FIXParser.GetTagValue("21054");
            dr["SecSenderCompID"] = FIXParser.GetTagValue("20082");
            if (FIXParser.GetTagValue("22008") != "") dr["InitOrderQty"] = Common.Covt_Int32(FIXParser.GetTagValue("22008"));
            dr["Trader"] = FIXParser.GetTagValue("21053");
            // A trader tag that is present and differs from this client's ClientID marks the row
            // with RowStatusID -1. A row from this client, or with no trader, keeps its
            // RowStatusID.
            if (FIXParser.GetTagValue("21053") != Global.ConnData.ClientID && FIXParser.GetTagValue("21053") != "")
            {
                //委託書ID顯示為負數表示是其他交易員下的單
                dr["RowStatusID"] = -1;
            }
            dr["ExecResult"] = FIXParser.GetTagValue("20065");
            dr["PositionEffect"] = FIXParser.GetTagValue("77");
            dr["RealAccount"] = FIXParser.GetTagValue("40027");
            dr["SSubID"] = FIXParser.GetTagValue("57");
            dr["DeliverToCompID"] = FIXParser.GetTagValue("128");
            dr["DeliverToSubID"] = FIXParser.GetTagValue("129");
            dr["MaturityMY"] = FIXParser.GetTagValue("200");
            if (FIXParser.GetTagValue("202").Trim() != "") dr["StrikePrice"] = Convert.ToDouble(FIXParser.GetTagValue("202").Trim());
            dr["SubAccount"] = FIXParser.GetTagValue("5047");
            dr["StockID"] = FIXParser.GetTagValue("21061");
        }

        /// 
        /// "yyyymmdd-hh:mm:ss"
        public static string G_TransactTime(string input0)
        {
            // Converts a FIX UTC timestamp to local time in the same yyyyMMdd-HH:mm:ss layout.
            // Input shorter than 17 characters, such as an empty tag, is returned unchanged, and a
            // value that fails to parse is logged and returned as given.
            try
            {
                if (input0.Length >= 17)
                {
                    // TransactTime本來就是FIX的格式
                    input0 = input0.Substring(0, 4) + "/" + input0.Substring(4, 2) + "/"
                       + input0.Substring(6, 2) + " " + input0.Substring(9, 8);
                    // Characters 0-7 give the date and 9-16 the time, so fractional seconds after
                    // position 17 are dropped. DateTime.Parse yields an unspecified kind, which
                    // ToLocalTime treats as UTC: in a UTC+8 zone, 01:00:00 becomes 09:00:00.
                    DateTime dt = DateTime.Parse(input0).ToLocalTime();
                    input0 = dt.ToString("yyyyMMdd-HH:mm:ss");
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error("[G_TransactTime] " + ex.ToString());
            }
            return input0;
        }

        /// 
        /// 取得委託到期日
        /// 
        public static string G_ExpireDate(string ExpireDate0, string ExpireTime0)
        {
            // Returns the trimmed ExpireDate when one is given, else the first eight characters of
            // ExpireTime, which in FIX timestamp form are yyyyMMdd. An empty ExpireDate with an
            // ExpireTime shorter than eight characters gives an empty string.
            string Exp = "";
            if (ExpireDate0.Trim().Length > 0) Exp = ExpireDate0.Trim();
            else if (ExpireTime0.Trim().Length >= 8) Exp = ExpireTime0.Substring(0, 8);
            return Exp;
        }

        /// 
        /// 轉換解釋
        /// 
        public static string G_ExecInst(string input0)
        {
            // Explains a space-separated ExecInst value token by token: "1 5" becomes "(1) " plus
            // the name for 1, then " | ", then "(5) " plus the name for 5. Consecutive spaces give
            // empty tokens that still appear as "() " entries, and an empty input gives a single
            // such entry.
            string txt = "";
            input0 = input0.Trim();
            string[] tmp = input0.Split(' ');

            for (int xi = 0; xi < tmp.Length; xi++)
            {
                txt += "(" + tmp[xi] + ") " + Mapping.ExecInst_Info(tmp[xi]).Name;
                if (xi < tmp.Length - 1)
                {
                    txt += " | ";
                }
            }

            return txt;
        }

        /// 
        /// ColName轉Excel字串
        /// 
        public static void Exl_strAdd(string ColNames0, Row row0, ref string strLine0)
        {
            // Builds one tab-separated line for an Excel export from the named columns of a grid
            // row, in the listed order. Status, exec type, side, order type and allocation code
            // columns are written as Mapping names, other columns as trimmed text. Every value,
            // the last included, is followed by a tab, so "OrderID, Side" on a row with 100 and
            // side "1" gives 100, tab, the side name, tab. strLine0 is reset first.
            strLine0 = "";
            string[] strCols = ColNames0.Split(',');
            if (strCols.Length > 0)
            {
                string ColsOne = "";
                string ColsValue = "";
                int k = 0;
                while (k < strCols.Length)
                {
                    ColsOne = strCols[k].Trim();
                    // Blank names, such as two commas in a row or a trailing comma, are skipped
                    // and add no tab.
                    if (ColsOne.Length > 0)
                    {
                        ColsValue = row0[ColsOne].ToString().Trim();

                        switch (ColsOne)
                        {
                            case "OrdStatus":
                                ColsValue = Mapping.OrdStatus_Info(ColsValue).Name;
                                break;
                            case "ExecType":
                                ColsValue = Mapping.ExecType_Info(ColsValue).Name;
                                break;
                            case "Side":
                                ColsValue = Mapping.Side_Info(ColsValue).Name;
                                break;
                            case "OrdType":
                                ColsValue = Mapping.OrdType_Info(ColsValue).Name;
                                break;
                            case "AllocStatus":
                                ColsValue = Mapping.Alloc.AllocStatus_Info(ColsValue).Name;
                                break;
                            case "AllocTransType":
                                ColsValue = Mapping.Alloc.AllocTransType_Info(ColsValue).Name;
                                break;
                        }

                        strLine0 += ColsValue + Convert.ToChar(9).ToString();
                    }
                    k++;
                }
            }
        }

        /// <summary>
        /// Loads MLC settings from two ini files into Global.MLCtemp. The config file supplies six
        /// Var values from section Temp. The second file decides, through section TempWhich keyed
        /// by this connection's SenderID, whether Doflag, DoTotal and DoWhich are read from the
        /// file or set to "N", 1 and 99. A missing file is logged and reported through MsgShowWin,
        /// but execution continues with that path; any exception is logged and reported as case
        /// (2).
        /// </summary>
        public static void GetMLCtemp()
        {
            try
            {
                if (!File.Exists(Global.MLCtemp.pathConfig))
                {
                    Global.loggerLog.Info("[Orders > GetMLCtemp] GetMLCtemp is Error. File is not exist : " + Global.MLCtemp.pathConfig);
                    MsgShowWin("There is something wrong about MLC Auth(1-2) ");
                }
                util.IniFile ini = new util.IniFile(Global.MLCtemp.pathConfig);
                Global.MLCtemp.var1A = ini.ReadString("Temp", "Var1A");
                Global.MLCtemp.var1B = ini.ReadString("Temp", "Var1B");
                Global.MLCtemp.var2A = ini.ReadString("Temp", "Var2A");
                Global.MLCtemp.var2B = ini.ReadString("Temp", "Var2B");
                Global.MLCtemp.var3A = ini.ReadString("Temp", "Var3A");
                Global.MLCtemp.var3B = ini.ReadString("Temp", "Var3B");



                if (!File.Exists(Global.MLCtemp.path))
                {
                    Global.loggerLog.Info("[Orders > GetMLCtemp] GetMLCtemp is Error. File is not exist : " + Global.MLCtemp.path);
                    MsgShowWin("There is something wrong about MLC Auth(1-1) ");
                }
                ini = new util.IniFile(Global.MLCtemp.path);
                string DoWhich_tmp = ini.ReadString("TempWhich", Global.ConnData.SenderID).Trim();
                // A blank TempWhich entry for this SenderID selects the defaults; a non-blank one
                // is read again with ReadInt to give DoWhich.
                if (DoWhich_tmp.Length > 0)
                {
                    Global.MLCtemp.Doflag = ini.ReadString("Temp", "Doflag");

                    Global.MLCtemp.DoTotal = ini.ReadInt("Temp", "DoTotal");
                    Global.MLCtemp.DoWhich = ini.ReadInt("TempWhich", Global.ConnData.SenderID);
                }
                else
                {
                    Global.MLCtemp.Doflag = "N"; ;
                    Global.MLCtemp.DoTotal = 1;
                    Global.MLCtemp.DoWhich = 99;
                }

            }
            catch (Exception e)
            {
                Global.loggerLog.Info("[Orders > GetMLCtemp] GetMLCtemp is Error. " + e.ToString());
                MsgShowWin("There is something wrong about MLC Auth(2)");
            }
        }


        public static void MLCAcctQueryAll()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info(ex.ToString());
            }
        }

        public static void MLCPassQueryAll(string StartDay, string EndDay)
        {
            try
            {
            }
            catch (Exception exception)
            {
                Global.loggerLog.Error(exception.ToString());
            }
        }


        #region Export

        /// 匯出被拒絕委託
        public static void ExportOrderRejected()
        {
            // Turns today's tab-separated rejected-order log into a new .xls workbook and then
            // tries to open it. The log is copied to a .tmp file next to the export path, read
            // line by line from that copy, and the copy is deleted after reading. Each line
            // becomes one sheet row; a line or cell that fails is reported and skipped, and the
            // remaining lines still export.
            try
            {
                string filENoFix = Global.P90_LogToday + "/RejectOrder.xls";
                // The export name carries the time down to tenths of a second, so exports made in
                // different tenths get different names. File.Copy throws if the .tmp name already
                // exists.
                string filE = ExcelUtil.GetExlPath(ExcelUtil.PathDir.Export, "RejectOrder_" + System.DateTime.Now.ToString("HH-mm-ss-f"), "");
                string fileTmp = filE + ".tmp";
                string FileOcupy = "";

                // Without a log for today there is nothing to export, so the user sees "No Data."
                // and no file is created.
                if (!File.Exists(filENoFix))
                {
                    Msg.MsgBoxLog("No Data.", Msg.LogType.Info);
                    return;
                }

                File.Copy(filENoFix, fileTmp);
                StreamReader reader = new StreamReader(fileTmp);
                string line;
                string[] arrLine;
                NPOI.HSSF.UserModel.HSSFWorkbook workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
                NPOI.HSSF.UserModel.HSSFSheet sheet = (NPOI.HSSF.UserModel.HSSFSheet)workbook.CreateSheet("Sheet1");
                NPOI.HSSF.UserModel.HSSFRow HSSFrow = null;
                string tmpStr = "";

                //略過標題 第 1 行才開始寫入
                while ((line = reader.ReadLine()) != null)
                {
                    try
                    {
                        arrLine = line.Split(Convert.ToChar(9));
                        if (arrLine.Length == 0)
                        {
                            continue;
                        }
                        // sheet.LastRowNum + 1 places each line on the row below the last one
                        // written.
                        HSSFrow = (NPOI.HSSF.UserModel.HSSFRow)sheet.CreateRow(sheet.LastRowNum + 1);
                        for (int i = 0; i < arrLine.Length; i++)
                        {
                            try
                            {
                                tmpStr = arrLine[i].ToString().Trim();
                                HSSFrow.CreateCell(i).SetCellValue(tmpStr);

                                if (tmpStr == null || tmpStr.Length == 0)
                                    continue;
                                // Columns 11 and 13 are rewritten as int and float values so they
                                // become numeric cells. When the text does not parse, the cell
                                // keeps the string set above and the error is logged.
                                if (i == 11)
                                {
                                    try  // 委託數量
                                    {
                                        int.Parse(tmpStr);
                                        HSSFrow.Cells[i].SetCellValue(int.Parse(tmpStr));
                                    }
                                    catch (Exception ex) { Global.loggerLog.Error(ex.ToString()); }
                                }
                                else if (i == 13)
                                {
                                    try      // 委託價格
                                    {
                                        float.Parse(tmpStr);
                                        HSSFrow.Cells[i].SetCellValue(float.Parse(tmpStr));
                                    }
                                    catch (Exception ex) { Global.loggerLog.Error(ex.ToString()); }
                                }
                            }
                            catch (Exception exc)
                            {
                                // 略過有問題的資料列
                                Msg.MsgWinLog("Export Error." + exc.ToString(), true);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // 略過有問題的資料列
                        Msg.MsgWinLog("Export Error." + exc.ToString(), true);
                    }
                }
                reader.Close();

                File.Delete(fileTmp);

                // The workbook is written to the export path only after reading ends;
                // FileMode.Create replaces any file of the same name.
                using (FileStream fs = new FileStream(filE, FileMode.Create))
                {
                    workbook.Write(fs);
                    fs.Close();
                }
                // When opening the file fails, the user is shown the saved path together with the
                // reason returned in FileOcupy.
                if (!Common.OpenBy_OfficeExcel(filE, ref FileOcupy))
                {
                    Msg.MsgBoxLog("Export ok. path : " + filE + "\n\n but " + FileOcupy, Msg.LogType.Info);
                }
            }
            catch (Exception exc)
            {
                Msg.MsgWinLog("Export Error." + exc.ToString(), true);
            }
        }
        #endregion

    }
}
