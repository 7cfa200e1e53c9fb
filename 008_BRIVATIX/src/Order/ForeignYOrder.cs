/*
 * Passes orders to Global.oms and handles rejected ones. SendOrder first runs IsDoubleDelete,
 * which keeps in Global.htCancelOrder the time of the last delete let through for each order
 * number plus account, and drops a repeat delete that comes within three seconds. CheckErrorOrder
 * takes a rejection text, writes it into the status of the matching new-order row and refreshes
 * the summary table. It then logs the order through writeLog and, if the personal settings ask,
 * plays a sound and shows an error box. writeLog locks Global.swLog so that log lines from
 * different threads do not interleave.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Threading;
using Newtonsoft.Json;
using BRIVATIX;
using DallaTor;
using System.Windows.Forms;

namespace BRIVATIX.Order
{
    public class ForeignYOrder
    {
        /// <summary>
        /// Both paths return an empty string, so a caller cannot tell from the result whether the
        /// order was sent or dropped.
        /// </summary>
        public static string SendOrder(YOrder SOrder)
        {
            if (IsDoubleDelete(SOrder)) return "";
            Global.oms.Send(SOrder);
            return "";
        }

        /// <summary>
        /// Only orders flagged UpdtFlagEnum.刪單 are checked; any other flag returns false without
        /// touching the table. The key is OrderNo followed by Account, so order "A001" on account
        /// "123" gives the key "A001123".
        /// </summary>
        private static bool IsDoubleDelete(YOrder SOrder)
        {
            //delete 3秒內不放行
            if (SOrder.UpdtFlag == YOrder.UpdtFlagEnum.刪單)
            {
                if (Global.htCancelOrder[SOrder.OrderNo + SOrder.Account] != null)
                {
                    // Math.Abs makes a clock that moved backward count the same as one that moved
                    // forward. A delete 2.5 seconds after the last one returns true before the
                    // stored time is refreshed, so the window still counts from the last delete
                    // that went through.
                    if (Math.Abs(DateTime.Now.Subtract((DateTime)Global.htCancelOrder[SOrder.OrderNo + SOrder.Account]).TotalSeconds) < 3)
                        return true;
                }
                // This line is reached only when the delete passes, so the three-second window
                // restarts from this send.
                Global.htCancelOrder[SOrder.OrderNo + SOrder.Account] = DateTime.Now; //紀錄最後刪單時間
            }
            return false;
        }

        public static void CheckErrorOrder(YOrder SOrder, string result)
        {
            if (SOrder.UpdtFlag == YOrder.UpdtFlagEnum.新增)
            {
                // A ClOrdID longer than 8 characters is used as the whole network_id, and a
                // shorter one gets today's yyyyMMdd in front. Single quotes are doubled so the
                // value stays one literal in the DataTable filter.
                DataRow[] drs = Global.OrderTable.Select("network_id = '" + (SOrder.ClOrdID.Length > 8 ? SOrder.ClOrdID : DateTime.Now.ToString("yyyyMMdd") + SOrder.ClOrdID).Replace("'", "''") + "'");
                if (drs.Length > 0)
                {
                    DataRow drOrder = drs[0];
                    drOrder["status"] = result;
                    // AcceptChanges marks the row as unchanged again after the status write.
                    drOrder.AcceptChanges();
                    if (Global.DsOrderSum != null) DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], drOrder);
                }
            }
            writeLog(SOrder, result);
            // The sound plays only when the failure prompt is also on.
            if (Global.PersonalSetting.PromptOrderFail)
            {
                if (Global.PersonalSetting.WavFail)
                {
                    BRIVATIX.Sound shortcutSound = new BRIVATIX.Sound();
                    shortcutSound.PlaySoundFile("Fail.wav");
                }
                BRIVATIX.lib.ShowErrorBox(result, "無法下單 !!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static void writeLog(YOrder order, string result)
        {
            // The shared writer is the lock object, so concurrent calls write whole lines one at a
            // time.
            Monitor.Enter(Global.swLog);
            StringBuilder logStr = new StringBuilder("", 256);
            logStr.Append("#### ");
            logStr.Append(DateTime.Now.ToString("HH:mm:ss"));
            logStr.Append(" ");
            logStr.Append("## ");
            logStr.Append(" ");
            logStr.Append(order.Account);
            logStr.Append(" ");
            logStr.Append(order.BatchNo);
            logStr.Append(" ");
            logStr.Append(order.Commodity);
            logStr.Append(" ");
            // The "###" format prints nothing for zero, which padding turns into three spaces.
            // "#,###" adds thousands separators, so 1234567 becomes "1,234,567".
            logStr.Append(order.OrdQty.ToString("###").PadLeft(3, ' '));
            logStr.Append(" ");
            logStr.Append(order.Side);
            logStr.Append(" takeMargin:");
            logStr.Append(order.takeMargin.ToString("#,###").PadLeft(9, ' '));
            logStr.Append(" canUseMargin:");
            logStr.Append(order.canUseMargin.ToString("#,###").PadLeft(10, ' '));
            logStr.Append(" fitxQty:");
            logStr.Append(order.fitxQty.ToString("###").PadLeft(3, ' '));
            logStr.Append(" totalQty:");
            logStr.Append(order.totalQty.ToString("###").PadLeft(3, ' '));
            logStr.Append(" " + result);
            Global.swLog.WriteLine(logStr);
            Global.swLog.Flush();
            Monitor.Exit(Global.swLog);
        }
    }
}
