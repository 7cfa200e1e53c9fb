/*
 * Withdraws open orders in Global.OrderTable, either only in local state (ResetOrderAll) or by
 * sending cancel requests (DoCancelAll). Both select rows that still have unfilled quantity on
 * either leg and are not marked [不刪], and both skip rows whose status is 傳送中 or whose network_id
 * contains "#E_". A row is marked done locally by setting change_qty to orig_qty and then
 * refreshing its description and the summary table. DoCancelAll sends real cancels only for four
 * status values, ranks them by their tick distance from the quote, and can stop after a given
 * number of price levels.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace BRIVATIX
{
    public class CancelAll
    {
        public void ResetOrderAll()
        {
            // Remaining quantity is orig - change - trade. For example, orig 5, change 1 and trade
            // 2 leave 2, so the row is chosen.
            DataRow[] drs = Global.OrderTable.Select("((orig_qty-change_qty-trade_qty) > 0 OR (orig_qty2-change_qty2-trade_qty2) > 0)AND NOT [不刪]", "Sym");
            for (int i = 0; i < drs.Length; i++)
            {
                if (drs[i] == null || drs[i]["status"].ToString() == "傳送中" || drs[i]["network_id"].ToString().IndexOf("#E_") >= 0) continue;

                // Setting change_qty to orig_qty turns the remaining quantity into minus trade_qty
                // (5 - 5 - 2 in the example above). The second leg is reset only for comm_type P
                // or Q.
                drs[i]["change_qty"] = drs[i]["orig_qty"];
                if (drs[i]["comm_type"].ToString() == "P" || drs[i]["comm_type"].ToString() == "Q")
                    drs[i]["change_qty2"] = drs[i]["orig_qty2"];
                ThreadCallBack.UpdateDataRowDesc(drs[i]);
                if (Global.DsOrderSum != null) { DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], drs[i]); }
            }

            // Window types are matched by class-name string, so renaming BRIVATIX72052 or
            // BRIVATIX7205 silently stops their refresh.
            foreach (Form fOne in Global.frmMain.OwnedForms)
            {
                // Only these two window types are refreshed, by re-applying their own Packet
                // through SetSymbol; every other owned form is skipped.
                switch (fOne.GetType().Name)
                {
                    case "BRIVATIX72052":
                        BRIVATIX72052 BRIVATIX72052Sub = (BRIVATIX72052)fOne;
                        BRIVATIX72052Sub.SetSymbol(BRIVATIX72052Sub.Packet);
                        break;
                    case "BRIVATIX7205":
                        BRIVATIX72052 BRIVATIX7205Sub = (BRIVATIX72052)fOne;
                        BRIVATIX7205Sub.SetSymbol(BRIVATIX7205Sub.Packet);
                        break;
                    default:
                        continue;
                }
            }
        }

        /// <summary>
        /// strAccountFilter is a DataTable.Select expression placed with AND in front of the
        /// open-quantity filter, and an empty string selects all accounts. top limits how many
        /// distinct price levels get cancelled, its sign picks the ranking direction, and 0 means
        /// no limit.
        /// </summary>
        public void DoCancelAll(string strAccountFilter,int top)
        {
            // Legal traders are refused with an error box before any row is selected.
            if (Global.Trader.Key == "Legal")
            {
                MessageBox.Show("法人不可執行全部刪單", "全部刪單", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string accFilter = "";
            if (Global.PersonalSetting.ConfirmCancel)
            {
                if (MessageBox.Show("確定刪除所有委託?", "全部刪單", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            }
            if (strAccountFilter != "") accFilter = strAccountFilter + " AND ";
            DataRow[] drs;

            try
            {
                drs = Global.OrderTable.Select(accFilter + "((orig_qty-change_qty-trade_qty) > 0 OR (orig_qty2-change_qty2-trade_qty2) > 0)AND NOT [不刪]", "Sym");
            }
            catch
            {
                // The failure is logged and the same Select runs once more. An exception from this
                // second attempt is not caught here and leaves the method.
                Logger.TraceLogFlush("DoCancelAll Orders Select Error");
                drs = Global.OrderTable.Select(accFilter + "((orig_qty-change_qty-trade_qty) > 0 OR (orig_qty2-change_qty2-trade_qty2) > 0)AND NOT [不刪]", "Sym");
            }

            if (drs.Length == 0)
                return;

            try
            {
                // dtLoock is an empty copy of the order table's schema plus an Int64 TickDiff
                // column. It collects the rows that get real cancel requests, and rows imported
                // into it are not changed in OrderTable.
                DataTable dtLoock = Global.OrderTable.Clone();
                dtLoock.Columns.Add("TickDiff", System.Type.GetType("System.Int64"));
                //取得刪單列表  
                for (int i = 0; i < drs.Length; i++)
                {             
                    if (drs[i] == null || drs[i]["status"].ToString() == "傳送中" || drs[i]["network_id"].ToString().IndexOf("#E_") >= 0) continue;

                    // Only rows with one of these four status values are queued for a cancel
                    // request. Every other status goes to the local-only branch below.
                    if (drs[i]["status"].ToString() == "等待委託" || drs[i]["status"].ToString() == "委託" || drs[i]["status"].ToString() == "部份成交"
                        || drs[i]["status"].ToString() == "減量")
                    {
                        dtLoock.ImportRow(drs[i]);
                    }
                    else             //已送出刪單或未連線過存單 
                    {
                        // Local clearing happens only when nothing has been filled; rows with
                        // fills in other statuses are left as they are.
                        if (Convert.ToInt16(drs[i]["trade_qty"]) <= 0)
                        {
                            if (drs[i]["status"].ToString() == "")
                            {
                                // For example, a row with an empty status stamped 30 seconds ago
                                // is kept, while one stamped 90 seconds ago is cleared.
                                DateTime dt= DateTime.Now;
                                TimeSpan ts = dt.Subtract(Convert.ToDateTime(drs[i]["order_date"]));
                                if (ts.TotalSeconds <= 60.0) continue;  //≦60秒的委託 可能沒有未連線 就被刪除
                            }
                            drs[i]["change_qty"] = drs[i]["orig_qty"];
                            if (drs[i]["comm_type"].ToString() == "P" || drs[i]["comm_type"].ToString() == "Q")
                                drs[i]["change_qty2"] = drs[i]["orig_qty2"];

                            ThreadCallBack.UpdateDataRowDesc(drs[i]);
                            if (Global.DsOrderSum != null) { DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], drs[i]); }

                            //依據現在timer狀態去啟動 回存到DB的timer
                            if (Global.IsUpdateDBEachTime)
                                Global.timerUpdateDB.Start();

                        }
                    }
                }
                if (dtLoock.Rows.Count > 0)
                {
                    // The outer loop runs once per distinct Sym, but the inner loop visits every
                    // row of dtLoock each time. The quote variable only caches the most recent
                    // lookup and is looked up again when a row's symbol differs.
                    foreach (DataRow row in dtLoock.DefaultView.ToTable(true, new string[] { "Sym" }).Rows)
                    {
                        DataRow quote = Global.Ds.Tables["Quote"].Rows.Find(row["Sym"]);
                        foreach (DataRow drLoock in dtLoock.Rows)
                        {                            
                            if (quote == null || quote["Symbol"].ToString() != drLoock["Sym"].ToString())
                            {
                                quote = Global.Ds.Tables["Quote"].Rows.Find(drLoock["Sym"]);
                            }

                            // Rows without a quote get short.MinValue (-32768) and rows without a
                            // price get short.MaxValue (32767), which puts them at opposite ends
                            // of the ranking.
                            if (quote == null)
                            {
                                drLoock["TickDiff"] = short.MinValue;
                                continue;
                            }
                            else if (drLoock["price"] is DBNull)
                            {
                                drLoock["TickDiff"] = short.MaxValue;
                                continue;
                            }
                            else
                            {
                                // The reference is the last Price, or ReferencePrice when Price is
                                // not positive; the gap is divided by Formula.getTickPrice for the
                                // symbol and order price. Example: a buy at 100.5 with last 100
                                // and tick 0.5 gives 1. A sell at 99.5 gives -1, which is negated
                                // to 1, so a larger value means a price further toward the other
                                // side on either side.
                                double dDiff = (Convert.ToDouble(drLoock["price"]) - ((double)quote["Price"] > 0 ? (double)quote["Price"] : (double)quote["ReferencePrice"])) / 

                                    Formula.getTickPrice(drLoock["Sym"].ToString(), Convert.ToDouble(drLoock["price"]));
                                // The quotient is clamped to the Int64 range before it is stored
                                // in the Int64 TickDiff column.
                                if (dDiff <= Int64.MinValue)
                                {
                                    dDiff = Int64.MinValue;
                                }
                                else if (dDiff > Int64.MaxValue)
                                {
                                    dDiff = Int64.MaxValue;
                                }

                                if(drLoock["bs"].ToString()=="B")
                                    drLoock["TickDiff"] = dDiff;
                                else
                                    drLoock["TickDiff"] = -dDiff;

                                continue;
                            }
                        }
                    }

                    string oldPriceKey;  //上一筆委託價
                    oldPriceKey = "";

                    // One YOrder instance, flagged as a cancel, is refilled and sent for every
                    // queued row.
                    Order.YOrder order = new Order.YOrder();
                    order.UpdtFlag = Order.YOrder.UpdtFlagEnum.刪單;
                    //依TickDiff排序
                    if (top > -1)
                        dtLoock.DefaultView.Sort = "TickDiff desc, orig_qty desc";
                    else
                        dtLoock.DefaultView.Sort = "TickDiff asc, orig_qty desc";
                    // The sort set just above puts the highest TickDiff first when top is zero or
                    // more, and the lowest first when top is negative, with larger orig_qty first
                    // on ties. After that only the size of top is kept, and 0 becomes -1, which
                    // means every queued row is sent.
                    top = Math.Abs(top);
                    if (top == 0) top = -1;

                    foreach (DataRowView dr in dtLoock.DefaultView)
                    {
                        // top counts price levels, not orders: it drops each time the price string
                        // differs from the previous row's. With top 2 and prices 101, 101, 100,
                        // 99, the first three rows are sent and the loop stops at 99.
                        if (top != -1 && dr["price"].ToString() != oldPriceKey)
                        {
                            if (top-- == 0) break;
                            oldPriceKey = dr["price"].ToString();
                        }

                        order.Account = dr["acno"].ToString();
                        order.SalesID = dr["sales_id"] != System.DBNull.Value ? dr["sales_id"].ToString() : null;
                        order.OrderNo = dr["order_no"].ToString();
                        order.SecondaryOrderNo = dr["secondary_orderid"].ToString();
                        // The order is passed by ref after account, sales id and both order
                        // numbers are set. is_foreign and a new ClOrdID are set after that call,
                        // so each send carries its own network id.
                        BRIVATIXOrderLib.GetYOrderFromDtOrder(ref order);
                        order.IsForeign = lib.ConvertSafe<bool>(dr["is_foreign"]);
                        order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                        order.SendOrder();
                    }
                    
                    // WriteNetworkId runs once, after all ids for this batch were taken.
                    BRIVATIXOrderLib.WriteNetworkId();
                    order = null;

                    if (Global.PersonalSetting.ConfirmCancel)
                    {
                        // oldPriceKey stays empty when no level limit was applied, so the row
                        // count is shown only when every queued cancel was sent.
                        if (oldPriceKey == "")
                            MessageBox.Show("刪單派送 " + dtLoock.Rows.Count.ToString() + " 筆 !!");
                        else
                            MessageBox.Show("刪單派送");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or sending is logged and swallowed, and cancels
                // already sent before it are not undone.
                Global.swLog.WriteLine("CancelAll: " + ex.Message + ex.StackTrace); Global.swLog.WriteLine(""); Global.swLog.Flush();
            }
        }
    }
}
