/*
 * Cancels surplus working orders, toggles a price mark in the bid/ask grid, and places or
 * schedules a take-profit order after a fill for one MiniTradePlus, with WizardSetting holding the
 * options that steer them. DelOrder reads wizardSetting for the order in which to cancel, and
 * RunStopProfit reads it for its price rules, fixed price, ping-pong switch and touch-order
 * switch. RunStopProfit either sends a limit order at once or, in touch-order mode, merges the
 * lots into buyList or sellList keyed by trigger price and calls UpdatePrice and RecalculateOrder
 * instead of sending. WizardSetting reads and writes most options through the BRIVATIX72052 two
 * levels above its frm, so that control tree must exist before those properties are touched.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using BRIVATIX.Order;
using BRIVATIX;
using BRIVATIX.Lib;

namespace BRIVATIX
{
    public partial class MiniTradePlus : UserControl
    {
        /// <summary>
        /// Cancels working orders on side bs for the selected account and Packet.Symbol until at
        /// least diff lots of open quantity are covered. Along the way it closes out, in local data
        /// only, certain rows that have nothing traded.
        /// </summary>
        private void DelOrder(string bs, int diff)
        {
            // A zero or negative diff means there is nothing to cancel.
            if (diff <= 0)
            {
                return;
            }
            // Matches rows for the account and sales id chosen in UcGroupAccount, for this symbol
            // and side, with quantity still open on either leg, and skips rows whose [不刪] flag is
            // set. This query runs before the try block, so an exception here, such as one from an
            // unselected combo, reaches the caller.
            DataRow[] drs = Global.OrderTable.Select("acno ='" + UcGroupAccount.combo_Actno.SelectedValue + "' and sales_id='" + ((DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"] +
                "' and Sym='" + Packet.Symbol + "' AND bs = '" + bs + "' AND ((orig_qty-change_qty-trade_qty) > 0 OR (orig_qty2-change_qty2-trade_qty2) > 0)" +
                "AND NOT [不刪]", "Sym");
            if (drs.Length == 0)
            {
                return;
            }

            try
            {
                // Clone copies only the schema, so dtCanCel starts empty and ImportRow copies
                // chosen rows into it. Sorting its view below leaves Global.OrderTable unchanged.
                DataTable dtCanCel = Global.OrderTable.Clone();
                dtCanCel.Columns.Add("TickDiff", System.Type.GetType("System.Int64"));

                for (int i = 0; i < drs.Length; i++)
                {
                    // Rows still in transit, or whose network_id contains "#E_", are neither
                    // cancelled nor adjusted.
                    if (drs[i]["status"].ToString() == "傳送中" || drs[i]["network_id"].ToString().IndexOf("#E_") >= 0)
                    {
                        continue;
                    }

                    // Only these four statuses get a cancel request.
                    if (drs[i]["status"].ToString() == "等待委託" || drs[i]["status"].ToString() == "委託" || drs[i]["status"].ToString() == "部份成交" || drs[i]["status"].ToString() == "減量")
                    {
                        dtCanCel.ImportRow(drs[i]);
                    }
                    else
                    {
                        // For any other status, a row with no traded lots that has a non-empty
                        // status or is older than 60 seconds is closed out locally by setting
                        // change_qty equal to orig_qty, which leaves zero open. Example: an empty
                        // status placed 30 seconds ago is left alone.
                        if (Convert.ToInt16(drs[i]["trade_qty"]) <= 0 && (drs[i]["status"].ToString() != "" || DateTime.Now.Subtract(Convert.ToDateTime(drs[i]["order_date"])).TotalSeconds > 60))
                        {
                            drs[i]["change_qty"] = drs[i]["orig_qty"];
                            // Only comm_type P or Q rows also have their second leg closed out.
                            if (drs[i]["comm_type"].ToString() == "P" || drs[i]["comm_type"].ToString() == "Q")
                            {
                                drs[i]["change_qty2"] = drs[i]["orig_qty2"];
                            }
                            // After the local change, the row description, the summary table (when
                            // it exists) and the DB timer (when per-change updates are on) are
                            // refreshed.
                            ThreadCallBack.UpdateDataRowDesc(drs[i]);
                            if (Global.DsOrderSum != null)
                            {
                                DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], drs[i]);
                            }

                            if (Global.IsUpdateDBEachTime)
                            {
                                Global.timerUpdateDB.Start();
                            }
                        }
                    }
                }

                // If every matched row was skipped or closed out locally, no cancel is sent.
                if (dtCanCel.Rows.Count <= 0)
                {
                    return;
                }

                // One YOrder carrying the 刪單 flag is reused for every cancel. Each pass overwrites
                // its identifying fields before sending.
                YOrder order = new YOrder();
                order.UpdtFlag = YOrder.UpdtFlagEnum.刪單;

                // 0 cancels the farthest price first (lowest for buys, highest for sells), 1 cancels
                // the oldest first. Any other value
                // leaves the view in import order, which follows the Sym sort of the select.
                switch (wizardSetting.OrderLimitDelType)
                {
                    case 0:
                        dtCanCel.DefaultView.Sort = bs == "B" ? "price asc" : "price desc";
                        break;
                    case 1:
                        dtCanCel.DefaultView.Sort = "order_date asc";
                        break;
                }
                // Cancels stop once diff is covered. Example: diff 3 with rows of 2 and 2 open
                // lots sends the first cancel (diff 1) and then the second (diff -1), and a third
                // row would be kept.
                foreach (DataRowView dr in dtCanCel.DefaultView)
                {
                    if (diff <= 0)
                    {
                        break;
                    }

                    order.Account = dr["acno"].ToString();
                    order.SalesID = dr["sales_id"] != DBNull.Value ? dr["sales_id"].ToString() : null;
                    order.OrderNo = dr["order_no"].ToString();
                    order.SecondaryOrderNo = dr["secondary_orderid"].ToString();
                    // Fills the rest of the cancel by ref from the order identified above.
                    // IsForeign and ClOrdID are assigned after this call, so they replace anything
                    // it set for those fields.
                    BRIVATIXOrderLib.GetYOrderFromDtOrder(ref order);
                    order.IsForeign = lib.ConvertSafe<bool>(dr["is_foreign"]);
                    // Each cancel gets a fresh network id.
                    order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                    order.SendOrder();

                    // Only the first leg's open quantity (orig minus trade minus change) counts
                    // against diff. The unboxing casts require these columns to hold Int16 values.
                    diff -= ((Int16)dr["orig_qty"] - (Int16)dr["trade_qty"] - (Int16)dr["change_qty"]);
                }
                order = null;
            }
            catch (Exception ex)
            {
                // Exceptions after the query are logged under the CancelAll label and swallowed.
                // Cancels already sent stay sent, and the remaining rows are not processed.
                Global.swLog.WriteLine("CancelAll: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }
        /// <summary>
        /// Toggles bit 0 of the PriceMark cell in the clicked row. Each listed odd value drops to
        /// the even value below it (3 becomes 2), 8 and 16 stay as they are, and any other value
        /// gets bit 0 set (2 becomes 3). An odd value not in the list, such as 7, stays 7. The cell
        /// must hold a UInt16, because the unboxing cast throws otherwise.
        /// </summary>
        public void Mark(HitTestInfo hti, MouseButtons button)
        {
            switch ((UInt16)dgBidAsk[hti.Row, "PriceMark"])
            {
                case 1:
                case 3:
                case 5:
                case 33:
                case 65:
                case 257:
                case 259:
                case 261:
                    dgBidAsk[hti.Row, "PriceMark"] = (UInt16)dgBidAsk[hti.Row, "PriceMark"] - 1;
                    return;
                case 8:
                    break;
                case 16:
                    break;
                default:
                    dgBidAsk[hti.Row, "PriceMark"] = (UInt16)dgBidAsk[hti.Row, "PriceMark"] | 1;
                    break;
            }
        }

        /// <summary>
        /// Builds a take-profit order for sz lots on the side opposite DrTrade's bs and prices it
        /// from wizardSetting. It then either sends the order or, in touch-order mode, records it
        /// as a pending trigger instead.
        /// </summary>
        private void RunStopProfit(DataRow DrTrade, ushort sz)
        {
            YOrder SOrder = new YOrder();
            SOrder.Symbol = DrTrade["Sym"].ToString();
            SOrder.CP = Convert.ToChar(DrTrade["CP"]);
            SOrder.Commodity = DrTrade["comm_id"].ToString();
            SOrder.MaturityYearMonth = DrTrade["comm_id_month"].ToString();
            SOrder.StrikePrice = DrTrade["excercise_price"].ToString();
            SOrder.OrdQty = sz;
            // A "B" trade gets a 賣 order, and anything else gets 買.
            if (DrTrade["bs"].ToString() == "B")
            {
                SOrder.Side = YOrder.SideEnum.賣;
            }
            else
            {
                SOrder.Side = YOrder.SideEnum.買;
            }
            // A futures trade whose offset is "沖" is marked 當沖. All other futures and every option
            // use 自動新平倉.
            if (SOrder.CP == 'F')
            {
                if (DrTrade["offset"].ToString() == "沖")
                {
                    SOrder.OrderKind = YOrder.OrderKindEnum.當沖;
                }
                else
                {
                    SOrder.OrderKind = YOrder.OrderKindEnum.自動新平倉;
                }
                SOrder.TradeKind = YOrder.TradeKindEnum.期貨;
            }
            else
            {
                SOrder.OrderKind = YOrder.OrderKindEnum.自動新平倉;
                SOrder.TradeKind = YOrder.TradeKindEnum.單式選擇權;
            }
            SOrder.Account = DrTrade["acno"].ToString();
            SOrder.SalesID = DrTrade["sales_id"].ToString();
            SOrder.UpdtFlag = YOrder.UpdtFlagEnum.新增;
            // Foreign trades take the exchange from the current Packet, not from the trade row.
            if (Convert.ToBoolean(DrTrade["is_foreign"]))
            {
                SOrder.IsForeign = true;
                SOrder.Exchange = Packet.Exchange;
            }
            // A non-empty fixed price takes priority. Otherwise the ping-pong rules apply when
            // they are enabled and oldPos points the same way as the new order (long with a 買
            // order, short with a 賣 order), and the normal rules apply in all other cases. An
            // index outside the two cases a branch handles assigns no price here.
            if (wizardSetting.IsStopProfitFixPrice && wizardSetting.StopProfitFixPrice != "")
            {
                SOrder.Price = wizardSetting.StopProfitFixPrice;
            }
            else
            {
                if (wizardSetting.StopProfitPingPong && (oldPos > 0 && SOrder.Side == YOrder.SideEnum.買 || oldPos < 0 && SOrder.Side == YOrder.SideEnum.賣))
                {
                    // Ping-pong handles cases 2 and 3, using StopProfitCondition keys 2 and 3. The
                    // dictionary indexer throws if the needed key is missing.
                    switch (wizardSetting.StopProfit_Index2)
                    {
                        case 2://買賣@加價
                            // Bond path: moves pt ticks of size st from the trade price, upward
                            // for a 賣 order and downward for a 買 order.
                            if (Packet.Is債券)
                            {
                                double pp = lib.ConvertSafe<double>(DrTrade["price"].ToString());
                                int pt = lib.ConvertSafe<int>(wizardSetting.StopProfitCondition[2]);
                                double st = Formula.getTickPrice(Packet, pp);
                                int na = 0;
                                int nt = 0;
                                // GetNumberNM fills nt from the tick size, and nt is the number of
                                // decimals used when the final price is rounded.
                                lib.GetNumberNM(st, ref na, ref nt);
                                if (SOrder.Side == YOrder.SideEnum.賣)
                                {
                                    for (int ss = 0; ss < pt; ss++)
                                    {
                                        pp += st;
                                        // After each upward step, if the two digits after the
                                        // decimal point (the text padded with zeros to 8
                                        // characters) read "32", another 0.68 is added. Example:
                                        // 100.31 plus a 0.01 tick gives 100.32, which then becomes
                                        // 101.
                                        if (pp.ToString().PadRight(8, '0').Substring(pp.ToString().PadRight(8, '0').IndexOf('.') + 1, 2) == "32") pp += 0.68;
                                    }
                                }
                                else
                                {
                                    for (int bb = 0; bb < pt; bb++)
                                    {
                                        pp -= st;
                                        // Downward mirror of the rule above: if the digits after
                                        // the point read "99" after a step, another 0.68 is
                                        // subtracted. Example: 101 minus a 0.01 tick gives 100.99,
                                        // which then becomes 100.31.
                                        if (pp.ToString().PadRight(8, '0').Substring(pp.ToString().PadRight(8, '0').IndexOf('.') + 1, 2) == "99") pp -= 0.68;
                                    }
                                }
                                SOrder.Price = System.Math.Round(pp, nt).ToString();
                            }
                            else
                            {
                                string key = wizardSetting.StopProfitCondition[2];
                                // Non-bond products hand the tick stepping to
                                // GetTickPriceByHotKey, passing the side, the trade price and the
                                // condition text as the key.
                                SOrder.Price = lib.GetTickPriceByHotKey(SOrder.Side, DrTrade["price"].ToString(), key, SOrder.Symbol);
                            }
                            break;
                        case 3://委買@加價
                            // The quote key is "買" or "賣", chosen by the order side, followed by
                            // the condition text. GetQuoteByKey resolves that key to a price for
                            // this symbol.
                            string key2 = (SOrder.Side == YOrder.SideEnum.買 ? "買" : "賣") + wizardSetting.StopProfitCondition[3];
                            SOrder.Price = lib.GetQuoteByKey(key2, SOrder.Symbol);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // The normal rules mirror the ping-pong ones, with cases 0 and 1 and condition
                    // keys 0 and 1.
                    switch (wizardSetting.StopProfit_Index)
                    {
                        case 0://買賣@加價
                            if (Packet.Is債券)
                            {
                                double pp = lib.ConvertSafe<double>(DrTrade["price"].ToString());
                                int pt = lib.ConvertSafe<int>(wizardSetting.StopProfitCondition[0]);
                                double st = Formula.getTickPrice(Packet, pp);
                                int na = 0;
                                int nt = 0;
                                lib.GetNumberNM(st, ref na, ref nt);
                                if (SOrder.Side == YOrder.SideEnum.賣)
                                {
                                    for (int ss = 0; ss < pt; ss++)
                                    {
                                        pp += st;
                                        if (pp.ToString().PadRight(8, '0').Substring(pp.ToString().PadRight(8, '0').IndexOf('.') + 1, 2) == "32") pp += 0.68;
                                    }
                                }
                                else
                                {
                                    for (int bb = 0; bb < pt; bb++)
                                    {
                                        pp -= st;
                                        if (pp.ToString().PadRight(8, '0').Substring(pp.ToString().PadRight(8, '0').IndexOf('.') + 1, 2) == "99") pp -= 0.68;
                                    }
                                }
                                SOrder.Price = System.Math.Round(pp, nt).ToString();
                            }
                            else
                            {
                                string key = wizardSetting.StopProfitCondition[0];
                                SOrder.Price = lib.GetTickPriceByHotKey(SOrder.Side, DrTrade["price"].ToString(), key, SOrder.Symbol);
                            }
                            break;
                        case 1://委買@加價
                            string key2 = (SOrder.Side == YOrder.SideEnum.買 ? "買" : "賣") + wizardSetting.StopProfitCondition[1];
                            SOrder.Price = lib.GetQuoteByKey(key2, SOrder.Symbol);
                            break;
                        default:
                            break;
                    }
                }
            }
            // When fixed price is on but nothing is stored yet, the price just computed is saved.
            // Later take-profits then reuse it until StopProfitFixPrice is emptied again.
            if (wizardSetting.IsStopProfitFixPrice && wizardSetting.StopProfitFixPrice == "")
            {
                wizardSetting.StopProfitFixPrice = SOrder.Price;
            }
            SOrder.TmInForce = YOrder.TmInForceEnum.ROD;
            SOrder.Limit = YOrder.LimitEnum.限價;

            //是否 程式自動追隨價位
            if (wizardSetting.StopProfitIsTouchOrder)
            {
                // Touch mode sends nothing here. The computed price becomes the trigger key, and
                // the lots are merged into the StopOrderInfo for that price.
                double key = lib.ConvertSafe<double>(SOrder.Price);
                // The trade price goes into the shared xx在倉均價 field and also into the entry as its
                // tracking price.
                xx在倉均價 = lib.ConvertSafe<double>(DrTrade["price"]);
                Dictionary<double, StopOrderInfo> dic = buyList;
                int posCount = 0;
                // A "B" trade exits with a sell, so it goes to sellList with sellPosCount. Any
                // other trade goes to buyList with buyPosCount.
                if (DrTrade["bs"].ToString() == "B")
                {
                    dic = sellList;
                    posCount = sellPosCount;
                }
                else
                {
                    posCount = buyPosCount;
                }
                // The lock on the chosen dictionary keeps the ContainsKey check and the update or
                // Add together against other code that locks the same list.
                lock (dic)
                {
                    if (dic.ContainsKey(key))
                    {
                        // An existing trigger at the same price adds the lots to both 總停損口數 and
                        // 自動停損口數 and takes the latest tracking price and position count. Example:
                        // 2 lots and then 3 lots at one price leave 5 in each.
                        dic[key].總停損口數 += lib.ConvertSafe<int>(Math.Abs((int)sz));
                        dic[key].追蹤移動價格 = xx在倉均價;
                        dic[key].停損單號 = posCount;
                        dic[key].自動停損口數 += lib.ConvertSafe<int>(Math.Abs((int)sz));
                        Logger.TraceLog(@"停利 程式自動 追隨價位" + xx在倉均價 + " 觸價位置" + key + " 總停損口數" + dic[key].總停損口數 + " 停損單號" + dic[key].停損單號 + " 自動停損口數" + dic[key].自動停損口數 + " 最新報價 " + 最新報價);
                    }
                    else
                    {
                        // A new trigger starts with |sz| lots, the current position count and the
                        // 'W' argument.
                        dic.Add(key, new StopOrderInfo(key
                                                                       , xx在倉均價
                                                                       , lib.ConvertSafe<int>(Math.Abs((int)sz))
                                                                       , posCount
                                             , 'W')
                                   );
                        Logger.TraceLog(@"停利 程式自動 追隨價位" + xx在倉均價 + " 觸價位置" + key + " 總停損口數" + dic[key].總停損口數 + " 停損單號" + dic[key].停損單號 + " 自動停損口數" + dic[key].自動停損口數 + " 最新報價 " + 最新報價);
                    }

                }
                // After the lists change, the display and the order calculation are refreshed, and
                // the method returns without sending.
                UpdatePrice();
                RecalculateOrder();
                return;
            }


            // When the mini runs on its own thread, the send is run on frmMain's UI thread through
            // Invoke, which waits for it to finish. In both branches, WriteNetworkId therefore
            // runs after the order is sent.
            if (Global.isMini開啟用獨立Thread)
            {
                Global.frmMain.Invoke(
                    new MethodInvoker(
                        () =>
                        {
                            // Fixed sequence: assign a fresh network id, pass the order by ref to
                            // OrderNewRecord, then call SendOrder.
                            SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                            BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                            SOrder.SendOrder();
                        }));
            }
            else
            {
                SOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                BRIVATIXOrderLib.OrderNewRecord(ref SOrder);
                SOrder.SendOrder();
            }
            BRIVATIXOrderLib.WriteNetworkId();
        }
    }

    /// <summary>
    /// Trading options for one MiniTradePlus. Most properties read and write through
    /// frm.Parent.Parent cast to BRIVATIX72052, so frm must sit exactly two levels below such a
    /// control or the cast throws. Each getter returns the stored setting and falls back to its
    /// private field as the default; each setter updates the field and then persists it.
    /// </summary>
    public class WizardSetting
    {
        /// <summary>
        /// Packet and frm must be set before TouchRun or RealTouchRun is assigned, because those
        /// setters log Packet.Symbol and the name of frm's grandparent.
        /// </summary>
        public TMessagePacket Packet;
        public MiniTradePlus frm;
        public bool SetRun;

        /// <summary>
        /// These are the defaults the matching getters fall back to. Because each setter also
        /// writes its field, the field stays the fallback after a set.
        /// </summary>
        private string SetTick = "3";
        private string SetTickInterval = "1";
        private string SetDLot = "5";
        private string SetDMulti = "0";
        private string SetDirection = "I";
        private string SetMethod = "D";
        private string SetKind = "F";
        private string SetLotKind = "M";
        private string SetLot = "1";
        private bool SetUseOI = false;
        /// <summary>
        /// Every Set_ property follows one pattern. The getter calls GetSettingItem with the field
        /// as fallback. The setter writes the field, then calls SetSettingItem with an empty first
        /// argument.
        /// </summary>
        public string Set_Tick
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("SetTick", SetTick);
            }
            set
            {
                SetTick = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "SetTick", SetTick, "false");
            }
        }
        public string Set_TickInterval
        {
            get
            {
                // Of the settings in this block, only Set_Tick's setter logs nothing. The others
                // trace each new value.
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("SetTickInterval", SetTickInterval);
            }
            set
            {
                SetTickInterval = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "SetTickInterval", SetTickInterval, "false");
                Logger.TraceLog("SetTickInterval " + SetTickInterval);
            }
        }
        public string Set_DLot
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("SetDLot", SetDLot);
            }
            set
            {
                SetDLot = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "SetDLot", SetDLot, "false");
                Logger.TraceLog("SetDLot " + SetDLot);
            }
        }
        public string Set_DMulti
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("SetDMulti", SetDMulti);
            }
            set
            {
                SetDMulti = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "SetDMulti", SetDMulti, "false");
                Logger.TraceLog("SetDMulti " + SetDMulti);
            }
        }
        public string Set_Direction
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("SetDirection", SetDirection);
            }
            set
            {
                SetDirection = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "SetDirection", SetDirection, "false");
                Logger.TraceLog("SetDirection " + SetDirection);
            }
        }
        public string Set_Method
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("SetMethod", SetMethod);
            }
            set
            {
                SetMethod = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "SetMethod", SetMethod, "false");
                Logger.TraceLog("SetMethod " + SetMethod);
            }
        }
        public string Set_Kind
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("SetKind", SetKind);
            }
            set
            {
                SetKind = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "SetKind", SetKind, "false");
                Logger.TraceLog("SetKind " + SetKind);
            }
        }
        public string Set_LotKind
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("SetLotKind", SetLotKind);
            }
            set
            {
                SetLotKind = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "SetLotKind", SetLotKind, "false");
                Logger.TraceLog("SetLotKind " + SetLotKind);
            }
        }
        public string Set_Lot
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("SetLot", SetLot);
            }
            set
            {
                SetLot = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "SetLot", SetLot, "false");
                Logger.TraceLog("SetLot " + SetLot);
            }
        }
        /// <summary>
        /// Bool items are stored as text with ToString and read back through
        /// GetSettingItem&lt;bool&gt;.
        /// </summary>
        public bool Set_UseOI
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<bool>("SetUseOI", SetUseOI);
            }
            set
            {
                SetUseOI = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "SetUseOI", SetUseOI.ToString(), "false");
                Logger.TraceLog("SetUseOI " + SetUseOI);
            }
        }

        public List<string> ClOrdIDList = new List<string>();

        private bool Touch_Run;
        /// <summary>
        /// Unlike the Set_ properties, the getter returns only the in-memory field. The TouchRun
        /// item is written on set but not read back here, so a new WizardSetting starts with false.
        /// </summary>
        public bool TouchRun
        {
            get
            {
                return Touch_Run;
            }
            set
            {
                Touch_Run = value;
                Logger.TraceLog("虛單開關 " + Touch_Run + "\t" + Packet.Symbol + "\t" + frm.Parent.Parent.Name);
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "TouchRun", Touch_Run.ToString(), "false");
            }
        }
        /// <summary>
        /// Plain public fields such as this one are never persisted by this class.
        /// </summary>
        public Order.YOrder.LimitEnum TouchKind = Order.YOrder.LimitEnum.限價;
        private string TouchTick = "1";
        public string Touch_Tick
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("TouchTick", TouchTick);
            }
            set
            {
                TouchTick = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "TouchTick", TouchTick, "false");
            }
        }
        private bool TouchMove;
        public bool Touch_Move
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<bool>("TouchMove", TouchMove);
            }
            set
            {
                TouchMove = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "TouchMove", TouchMove.ToString(), "false");
            }
        }
        private string TouchAutoMode = "M";
        public string Touch_AutoMode
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("TouchAutoMode", TouchAutoMode);
            }
            set
            {
                TouchAutoMode = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "TouchAutoMode", TouchAutoMode, "false");
            }
        }
        private string TouchAutoTick = "20";
        public string Touch_AutoTick
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("TouchAutoTick", TouchAutoTick);
            }
            set
            {
                TouchAutoTick = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "TouchAutoTick", TouchAutoTick, "false");
            }
        }
        private string TouchStartTick = "1";
        public string Touch_StartTick
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("TouchStartTick", TouchStartTick);
            }
            set
            {
                TouchStartTick = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "TouchStartTick", TouchStartTick, "false");
            }
        }
        private string TouchMoveTick = "1";
        public string Touch_MoveTick
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("TouchMoveTick", TouchMoveTick);
            }
            set
            {
                TouchMoveTick = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "TouchMoveTick", TouchMoveTick, "false");
            }
        }
        private bool IsTouchClear;
        public bool Is_TouchClear
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<bool>("IsTouchClear", IsTouchClear);
            }
            set
            {
                IsTouchClear = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "IsTouchClear", IsTouchClear.ToString(), "false");
            }
        }
        private bool IsOrderClear;
        public bool Is_OrderClear
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<bool>("IsOrderClear", IsOrderClear);
            }
            set
            {
                IsOrderClear = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "IsOrderClear", IsOrderClear.ToString(), "false");
            }
        }
        public bool IsTouchFixPrice;
        private string TouchOCOType = "T";
        public string Touch_OCOType
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("TouchOCOType", TouchOCOType);
            }
            set
            {
                TouchOCOType = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "TouchOCOType", TouchOCOType, "false");
            }
        }
        /// <summary>
        /// NaN marks the fixed touch price as unset. Because NaN compares unequal to everything,
        /// itself included, test it with double.IsNaN.
        /// </summary>
        public double TouchFixPrice = Double.NaN;
        private bool isSendbyQuoted = false;
        public bool Is_SendbyQuoted
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<bool>("isSendbyQuoted", isSendbyQuoted);
            }
            set
            {
                isSendbyQuoted = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "isSendbyQuoted", isSendbyQuoted.ToString(), "false");
            }
        }

        private bool RealTouch_Run;
        /// <summary>
        /// Works like TouchRun: the getter returns only the field, and the setter logs the symbol
        /// before writing the RealTouchRun item.
        /// </summary>
        public bool RealTouchRun
        {
            get
            {
                return RealTouch_Run;
            }
            set
            {
                RealTouch_Run = value;
                Logger.TraceLog("實單開關 " + RealTouch_Run + "\t" + Packet.Symbol + "\t" + frm.Parent.Parent.Name);
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "RealTouchRun", RealTouch_Run.ToString(), "false");
            }
        }
        /// <summary>
        /// Defaults to 停損價, while TouchKind and CloudKind default to 限價.
        /// </summary>
        public Order.YOrder.LimitEnum RealTouchKind = Order.YOrder.LimitEnum.停損價;
        private string RealLimitTick = "1";
        public string Real_LimitTick
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("RealLimitTick", RealLimitTick);
            }
            set
            {
                RealLimitTick = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "RealLimitTick", RealLimitTick, "false");
            }
        }
        private string RealTouchAutoMode = "M";
        public string Real_TouchAutoMode
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("RealTouchAutoMode", RealTouchAutoMode);
            }
            set
            {
                RealTouchAutoMode = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "RealTouchAutoMode", RealTouchAutoMode, "false");
            }
        }
        private string RealTouchAutoTick = "20";
        public string Real_TouchAutoTick
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("RealTouchAutoTick", RealTouchAutoTick);
            }
            set
            {
                RealTouchAutoTick = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "RealTouchAutoTick", RealTouchAutoTick, "false");
            }
        }
        private string CloudTick = "0";
        public string Cloud_Tick
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("CloudTick", CloudTick);
            }
            set
            {
                CloudTick = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "CloudTick", CloudTick, "false");
                Logger.TraceLog("[雲端單][調整TICK] " + CloudTick);
            }
        }

        public Order.YOrder.LimitEnum CloudKind = Order.YOrder.LimitEnum.限價;
        private bool Cloud_Run;
        /// <summary>
        /// Works like TouchRun, but the setter writes the CloudRun item without logging.
        /// </summary>
        public bool CloudRun
        {
            get
            {
                return Cloud_Run;
            }
            set
            {
                Cloud_Run = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "CloudRun", Cloud_Run.ToString(), "false");
            }
        }

        public bool IsOCO;
        public bool IsOCOClear;
        public Order.YOrder.SideEnum OCOSide = Order.YOrder.SideEnum.買;
        public bool OCOSendOrder;
        public int OCO觸價口數;
        public OCOWizard ocoForm;

        private bool IsRun_StopProfit;
        /// <summary>
        /// The getter returns only the field. The stored IsRunStopProfit item is written on set but
        /// not read here.
        /// </summary>
        public bool IsRunStopProfit
        {
            get
            {
                return IsRun_StopProfit;
            }
            set
            {
                IsRun_StopProfit = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "IsRunStopProfit", IsRun_StopProfit.ToString(), "false");
            }
        }
        /// <summary>
        /// -1 matches none of the normal-branch cases in RunStopProfit, so no rule price is
        /// computed until an index is chosen. The setter's last SetSettingItem argument is "-1",
        /// the same as this default.
        /// </summary>
        private int StopProfitIndex = -1;
        public int StopProfit_Index
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<int>("StopProfitIndex", StopProfitIndex);
            }
            set
            {
                StopProfitIndex = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "StopProfitIndex", StopProfitIndex.ToString(), "-1");
            }
        }
        /// <summary>
        /// The setters for StopProfitTick and StopProfitL2 pass "5" and "3" as their last argument,
        /// the same text as these field defaults.
        /// </summary>
        private string StopProfitTick = "5";
        public string StopProfit_Tick
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("StopProfitTick", StopProfitTick);
            }
            set
            {
                StopProfitTick = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "StopProfitTick", StopProfitTick, "5");
            }
        }
        private string StopProfitL2 = "3";
        public string StopProfit_L2
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("StopProfitL2", StopProfitL2);
            }
            set
            {
                StopProfitL2 = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "StopProfitL2", StopProfitL2, "3");
            }
        }
        /// <summary>
        /// Drives the ping-pong branch. Only 2 and 3 are handled there, so -1, 0 or 1 set no price.
        /// </summary>
        private int StopProfitIndex2 = -1;
        public int StopProfit_Index2
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<int>("StopProfitIndex2", StopProfitIndex2);
            }
            set
            {
                StopProfitIndex2 = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "StopProfitIndex2", StopProfitIndex2.ToString(), "-1");
            }
        }
        private string StopProfitTick2 = "5";
        public string StopProfit_Tick2
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("StopProfitTick2", StopProfitTick2);
            }
            set
            {
                StopProfitTick2 = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "StopProfitTick2", StopProfitTick2, "5");
            }
        }
        private string StopProfitL22 = "3";
        public string StopProfit_L22
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<string>("StopProfitL22", StopProfitL22);
            }
            set
            {
                StopProfitL22 = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "StopProfitL22", StopProfitL22, "3");
            }
        }
        private bool StopProfitAlwaysSend = false;
        /// <summary>
        /// Read from the stored setting with the field as fallback, and traced on each set.
        /// </summary>
        public bool StopProfit_AlwaysSend
        {
            get
            {
                return ((BRIVATIX72052)frm.Parent.Parent).GetSettingItem<bool>("StopProfitAlwaysSend", StopProfitAlwaysSend);
            }
            set
            {
                StopProfitAlwaysSend = value;
                ((BRIVATIX72052)frm.Parent.Parent).SetSettingItem("", "StopProfitAlwaysSend", StopProfitAlwaysSend.ToString(), "false");
                Logger.TraceLog("StopProfit_AlwaysSend " + StopProfitAlwaysSend);
            }
        }

        /// <summary>
        /// 是否 程式自動追隨價位
        /// </summary>
        public bool StopProfitIsTouchOrder;//是否 程式自動追隨價位
        public bool StopProfitClear;//是否 漏單清除
        /// <summary>
        ///  是否 固定報價位置
        /// </summary>
        public bool IsStopProfitFixPrice = false;
        /// <summary>
        /// 是否 乒乓 算法
        /// </summary>
        public bool StopProfitPingPong = false;


        /// <summary>
        /// RunStopProfit reads keys 0 and 1 in the normal rules and keys 2 and 3 in the ping-pong
        /// rules. Each value is used as a tick count for bond stepping, as hot-key text, or as the
        /// suffix of a quote key.
        /// </summary>
        public Dictionary<int, string> StopProfitCondition = new Dictionary<int, string>();
        /// <summary>
        /// Empty means no fixed take-profit price yet. RunStopProfit fills it on first use when
        /// IsStopProfitFixPrice is on.
        /// </summary>
        public string StopProfitFixPrice = "";
        public bool BeQuoteRun;
        public bool QuoteRun;
        public TextBox QuoteDiff;
        public double DQuoteDiff;
        public string BeQuoteTick = "30";
        public string QuoteTick = "5";
        public bool IsQuote不足20口切換為一般單 = true;
        public bool IsQuote一邊全部成交即刪單 = true;
        /// <summary>
        /// RunStopProfit always sets ROD on its own orders and never reads this value.
        /// </summary>
        public YOrder.TmInForceEnum TmInForce = YOrder.TmInForceEnum.QUO;

        public bool ClearanceRun;
        public bool IsSendStopOrder;
        public bool IsClearanceFixPrice;

        /// <summary>
        /// HighPrice starts at double.MaxValue and LowPrice at double.MinValue, which is the most
        /// negative double, not the smallest positive one.
        /// </summary>
        public double HighPrice = Double.MaxValue;
        public double LowPrice = Double.MinValue;

        public bool IsRunMPriceStopLoss;
        public bool MPriceStopLossRun;
        /// <summary>
        /// The day high starts at MinValue and the day low at MaxValue, the reverse of HighPrice
        /// and LowPrice above.
        /// </summary>
        public double MPSL_當日最高價 = Double.MinValue;
        public double MPSL_當日最低價 = Double.MaxValue;
        public double MPSL_中價;
        public double MPSL_調整中價;
        public double MPSL_調整中價_B;
        public double MPSL_調整中價_S;
        public int MPSL_中價調整;
        public int MPSL_停損價調整;
        public int MPSL_即時口數 = 0;
        public int MPSL_基準口數 = 0;
        public int MPSL_新倉口數 = 0;
        public int MPSL_手動口數 = 0;
        public int MPSL_停損口數 = 0;
        public BRIVATIX.UserControls.OrderBar.MiniTradePlus.MPriceStopLoss MPStopLoss;
        public YOrder.SideEnum MPSL_side = YOrder.SideEnum.買;

        public bool IsRunTimeLimit;
        /// <summary>
        /// Keyed by string. Each entry pairs a DataRow with a DateTime.
        /// </summary>
        public Dictionary<string, KeyValuePair<DataRow, DateTime>> TLWlist = new Dictionary<string, KeyValuePair<DataRow, DateTime>>();
        public bool TimeLimitRun;
        public int TLWInterval;

        public bool OrderLimitRun;
        /// <summary>
        /// 前面都滿的情況下 FlowMax
        /// </summary>
        public bool OrderLimitFollowMax;
        /// <summary>
        /// Defaults to 5 lots.
        /// </summary>
        public ushort OrderLimitLot = 5;
        /// <summary>
        /// 刪單條件 0=最遠價格 1=最初下單
        /// </summary> 
        public int OrderLimitDelType;

        public bool IsRunCenterOrder;
        public BRIVATIX.UserControls.OrderBar.MiniTradePlus.CenterOrderWizard CenterOrder;

        public bool OnlyClickRun;
        public ClickClick OnlyClick;

        public bool IsRunDeleteOrder;
        public BRIVATIX.UserControls.OrderBar.MiniTradePlus.DeleteOrderWizard DeleteOrder;
    }
}
