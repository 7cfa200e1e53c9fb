/*
 * Holds the pop-up switch for newly received reject messages and the grid helpers for the
 * reject-message list. CFGrid_AddCols builds read-only string columns one at a time and advances
 * the caller's column counter. CFGrid_OwnerDrawCell then shows each reject code beside its mapped
 * description. The draw handler finds columns by the names given when they were added, so those
 * names must match its switch cases.
 */
using System;
using System.Data;

namespace FIXOMS.F100
{
    public class RejectMsg
    {
        /// <summary>
        /// 收到新交易所拒絕訊息MSGTYPE=3/Y是否為彈出訊息
        /// </summary>
        public static bool AutoPop = true;

        /// <summary>
        /// 顯示明細(For 拒絕訊息管理用)
        /// </summary>
        public static void CFGrid_AddCols(C1.Win.C1FlexGrid.C1FlexGrid C1FlexGrid0, ref int ColNo, string Name0, bool Visible0, int Width0)
        {
            // The caption defaults to the column name.
            string Caption0 = Name0;
            CFGrid_AddCols(C1FlexGrid0, ref ColNo, Caption0, Name0, Visible0, Width0);
        }
        /// <summary>
        /// Same column setup as the account grids, but with no per-name formats: every column is
        /// read-only, left-aligned text, and a negative width gives 80. ColNo must hold the last
        /// column's index before the call and holds the new column's index after it.
        /// </summary>
        public static void CFGrid_AddCols(C1.Win.C1FlexGrid.C1FlexGrid C1FlexGrid0, ref int ColNo, string Caption0, string Name0, bool Visible0, int Width0)
        {
            try
            {
                C1FlexGrid0.Cols.Add();
                ColNo += 1;
                C1FlexGrid0.Cols[ColNo].Caption = Caption0;
                C1FlexGrid0.Cols[ColNo].Name = Name0;
                C1FlexGrid0.Cols[ColNo].Visible = Visible0;
                if (Width0 >= 0)
                    C1FlexGrid0.Cols[ColNo].Width = Width0;
                else
                    C1FlexGrid0.Cols[ColNo].Width = 80;
                C1FlexGrid0.Cols[ColNo].AllowEditing = false;
                C1FlexGrid0.Cols[ColNo].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                C1FlexGrid0.Cols[ColNo].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                C1FlexGrid0.Cols[ColNo].DataType = System.Type.GetType("System.String");
            }
            catch (Exception ex)
            {
                // Failures are logged at Info level and swallowed.
                Global.loggerLog.Info(ex.ToString());
            }
        }

        /// <summary>
        /// Sets no styles here; only the displayed text changes.
        /// </summary>
        public static void CFGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            try
            {
                C1.Win.C1FlexGrid.C1FlexGrid g = (C1.Win.C1FlexGrid.C1FlexGrid)sender; //取得是從那個 Grid 呼叫的
                if (e.Row < g.Rows.Fixed) //如果自訂 style 的欄位位置<Fixed列，則不執行
                    return;

                string ColName = g.Cols[e.Col].Name; //欄位的名稱
                if (g[e.Row, ColName] == null) //欄位位置的值不存在，則結束
                    return;

                switch (ColName)
                {
                    case "MsgType":
                        // Shows the raw code in brackets before its description. Example: a
                        // MsgType of 3 is drawn as "(3) " followed by the name that
                        // RejectMsgType_Info returns. The three cases below follow the same
                        // pattern, each with its own mapping.
                        e.Text = "(" + g[e.Row, "MsgType"].ToString() + ") " + util.Mapping.RjMsg.RejectMsgType_Info(g[e.Row, "MsgType"].ToString()).Name;
                        break;

                    case "SessionRejectReason":
                        e.Text = "(" + g[e.Row, "SessionRejectReason"].ToString() + ") " + util.Mapping.RjMsg.SessionRejectReason_Info(g[e.Row, "SessionRejectReason"].ToString()).Name;
                        break;

                    case "BusinessRejectReason":
                        e.Text = "(" + g[e.Row, "BusinessRejectReason"].ToString() + ") " + util.Mapping.RjMsg.BusinessRejectReason_Info(g[e.Row, "BusinessRejectReason"].ToString()).Name;
                        break;

                    case "DKReason":
                        e.Text = "(" + g[e.Row, "DKReason"].ToString() + ") " + util.Mapping.RjMsg.DKReason_Info(g[e.Row, "DKReason"].ToString()).Name;
                        break;

                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                Global.loggerLog.Info(ex.ToString());
            }
        }//CFGrid_OwnerDrawCell

        /// <summary>
        /// 開啟「拒絕訊息管理」; MSGTYPE=3（拒絕交易連線）
        /// </summary>
        /// <param name="dr"></param>
        public static void OpenfrmRejectMsg(DataRow dr)
        {
            try
            {
                string Initator = Global.ConnData.Group;
                string Role = Initator;
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 開啟「拒絕訊息管理」
        /// </summary>
        public static void OpenfrmRejectMsg()
        {

        }




    }//RejectMsg
}
