using System;
using System.Data;
using BRIVATIX.Order;

namespace BRIVATIX
{
    /// <summary>
    /// Order helpers shared by the order screens: the network id (ClOrdID) counter, the local
    /// record of a new order in Global.OrderTable, reading an order back from that table, and the
    /// branch of an account.
    /// </summary>
    public static class BRIVATIXOrderLib
    {
        private static readonly object networkIdLock = new object();
        /// <summary>serial_no.ini beside the program: the date and the last network id of that day.</summary>
        private static string SerialNoFile = Global.BRIVATIXPath + "serial_no.ini";
        private static bool networkIdLoaded = false;

        /// <summary>
        /// Next network id of the day: the counter Global.NetworkIdSeq, 8 digits. The first call
        /// of a day resumes from the counter WriteNetworkId saved in serial_no.ini earlier that day.
        /// </summary>
        public static string GetNetworkId()
        {
            lock (networkIdLock)
            {
                if (!networkIdLoaded)
                {
                    networkIdLoaded = true;
                    string saved = System.IO.File.Exists(SerialNoFile) ? System.IO.File.ReadAllText(SerialNoFile).Trim() : "";
                    string[] parts = saved.Split('=');
                    int seq;
                    if (parts.Length == 2 && parts[0] == DateTime.Now.ToString("yyyyMMdd") && int.TryParse(parts[1], out seq) && seq > Global.NetworkIdSeq)
                        Global.NetworkIdSeq = seq;
                }
                Global.NetworkIdSeq++;
                return Global.NetworkIdSeq.ToString().PadLeft(8, '0');
            }
        }

        /// <summary>Saves the day's network id counter to serial_no.ini.</summary>
        public static void WriteNetworkId()
        {
            lock (networkIdLock)
            {
                System.IO.File.WriteAllText(SerialNoFile, DateTime.Now.ToString("yyyyMMdd") + "=" + Global.NetworkIdSeq);
            }
        }

        /// <summary>
        /// Adds the order about to be sent to Global.OrderTable with status "傳送中", keyed by the
        /// account and the temporary order number made from its network id (the key under which
        /// the order reply looks it up), and returns the row.
        /// </summary>
        public static DataRow OrderNewRecord(ref YOrder order)
        {
            string orderNo;
            if (Global.is人民幣造市) orderNo = lib.GetTempOrderNo(order.ClOrdID, order.IsForeign);
            else if (Global.OMSKind == "0") orderNo = Convert.ToInt32(order.ClOrdID.Substring(2)).ToString("X").PadLeft(5, '!');
            else orderNo = Convert.ToInt32(order.ClOrdID).ToString("X").PadLeft(5, '!');

            DataRow row = Global.OrderTable.NewRow();
            row["network_id"] = order.IsForeign && order.ClOrdID.Length <= 8 ? DateTime.Now.ToString("yyyyMMdd") + order.ClOrdID : order.ClOrdID;
            row["order_no"] = orderNo;
            row["order_date"] = DateTime.Now;
            row["reply_date"] = DateTime.Now;
            row["status"] = "傳送中";
            row["batch_no"] = order.BatchNo;
            row["acno"] = order.Account;
            row["sales_id"] = order.SalesID;
            switch (order.TradeKind)
            {
                case YOrder.TradeKindEnum.期貨: row["comm_type"] = "F"; break;
                case YOrder.TradeKindEnum.單式選擇權:
                case YOrder.TradeKindEnum.複式選擇權: row["comm_type"] = "O"; break;
                case YOrder.TradeKindEnum.期貨報價: row["comm_type"] = "P"; break;
                case YOrder.TradeKindEnum.選擇權報價: row["comm_type"] = "Q"; break;
                default: row["comm_type"] = " "; break;
            }
            switch (order.OrderKind)
            {
                case YOrder.OrderKindEnum.新倉: row["offset"] = "新"; break;
                case YOrder.OrderKindEnum.平倉: row["offset"] = "平"; break;
                case YOrder.OrderKindEnum.當沖: row["offset"] = "沖"; break;
                default: row["offset"] = " "; break;
            }
            switch (order.TmInForce)
            {
                case YOrder.TmInForceEnum.ROD: row["condition"] = "R"; break;
                case YOrder.TmInForceEnum.IOC: row["condition"] = "I"; break;
                case YOrder.TmInForceEnum.FOK: row["condition"] = "F"; break;
                case YOrder.TmInForceEnum.QUO: row["condition"] = "Q"; break;
            }
            row["comm_id"] = order.Commodity;
            row["comm_id_month"] = order.MaturityYearMonth;
            row["excercise_price"] = lib.ConvertSafe<decimal>(order.StrikePrice);
            row["cp"] = order.CP == '\0' ? 'F' : order.CP;
            row["Sym"] = order.Symbol;
            row["bs"] = order.Side == YOrder.SideEnum.買 ? "B" : "S";
            if (order.Limit == YOrder.LimitEnum.市價) row["price"] = DBNull.Value;
            else row["price"] = lib.ConvertSafe<double>(order.Price);
            row["orig_qty"] = order.OrdQty;
            row["change_qty"] = 0;
            row["trade_qty"] = 0;
            row["total_trade_price"] = 0;
            if (!string.IsNullOrEmpty(order.Symbol2))
            {
                row["comm_id_month2"] = order.MaturityYearMonth2;
                row["excercise_price2"] = lib.ConvertSafe<double>(order.StrikePrice2);
                row["cp2"] = order.CP2;
                row["Sym2"] = order.Symbol2;
                row["bs2"] = order.Side2 == YOrder.SideEnum.買 ? "B" : "S";
                row["price2"] = lib.ConvertSafe<double>(order.Price2);
            }
            row["orig_qty2"] = order.OrdQty2;
            row["change_qty2"] = 0;
            row["trade_qty2"] = 0;
            row["total_trade_price2"] = 0;
            row["stop_price"] = lib.ConvertSafe<double>(order.StopPrice);
            row["is_foreign"] = order.IsForeign;
            row["comm_full_name"] = order.Symbol;
            if (row["comm_type"].ToString() != "F") row["CNFullName"] = order.Symbol;
            else
            {
                DataRow[] dr = Global.DtCommodityDistinct.Select("Com in ('" + order.Commodity + "')");
                if (dr.Length != 0) row["CNFullName"] = dr[0]["Display"].ToString().Replace(order.Commodity + "-", "").Replace("期貨", "") + "-" + order.MaturityYearMonth;
            }
            row["ListID"] = order.ListID;
            row["本機"] = true;
            return Global.OrderTable.Rows.Add(row.ItemArray);
        }

        /// <summary>
        /// Completes a cancel/change request: finds the order by Account and OrderNo in
        /// Global.OrderTable and copies the order's symbol, side, price, quantity, kind and
        /// branch into it. Fields without a stored order stay as they are.
        /// </summary>
        public static void GetYOrderFromDtOrder(ref YOrder order)
        {
            DataRow row = Global.OrderTable.Rows.Find(new object[] { order.Account, order.OrderNo });
            if (row == null) return;

            order.Symbol = row["Sym"].ToString();
            order.Commodity = row["comm_id"].ToString();
            order.MaturityYearMonth = row["comm_id_month"].ToString();
            order.StrikePrice = row["excercise_price"].ToString();
            order.CP = row["cp"].ToString().Length > 0 ? row["cp"].ToString()[0] : 'F';
            order.Side = row["bs"].ToString() == "B" ? YOrder.SideEnum.買 : YOrder.SideEnum.賣;
            order.Price = row["price"].ToString();
            order.OrdQty = (ushort)Math.Max(0, lib.ConvertSafe<int>(row["orig_qty"]) - lib.ConvertSafe<int>(row["change_qty"]) - lib.ConvertSafe<int>(row["trade_qty"]));
            order.BatchNo = (ushort)lib.ConvertSafe<int>(row["batch_no"]);
            if (row.Table.Columns.Contains("is_foreign")) order.IsForeign = lib.ConvertSafe<bool>(row["is_foreign"]);
            // the ClOrdID (11) the new order went out with: PreClOrdID and the network id's 8 digits (YuantaOMSController.SendOrder)
            string networkId = row["network_id"].ToString();
            order.OrigClOrdID = Global.PreClOrdID + networkId.Substring(Math.Max(0, networkId.Length - 8));
            if (order.SalesID == null) order.SalesID = row["sales_id"].ToString();
            switch (row["comm_type"].ToString())
            {
                case "F": order.TradeKind = YOrder.TradeKindEnum.期貨; break;
                case "O": order.TradeKind = row["Sym2"].ToString() == "" ? YOrder.TradeKindEnum.單式選擇權 : YOrder.TradeKindEnum.複式選擇權; break;
                case "P": order.TradeKind = YOrder.TradeKindEnum.期貨報價; break;
                case "Q": order.TradeKind = YOrder.TradeKindEnum.選擇權報價; break;
            }
            switch (row["offset"].ToString())
            {
                case "新": order.OrderKind = YOrder.OrderKindEnum.新倉; break;
                case "平": order.OrderKind = YOrder.OrderKindEnum.平倉; break;
                case "沖": order.OrderKind = YOrder.OrderKindEnum.當沖; break;
                default: order.OrderKind = YOrder.OrderKindEnum.自動新平倉; break;
            }
            switch (row["condition"].ToString())
            {
                case "I": order.TmInForce = YOrder.TmInForceEnum.IOC; break;
                case "F": order.TmInForce = YOrder.TmInForceEnum.FOK; break;
                case "Q": order.TmInForce = YOrder.TmInForceEnum.QUO; break;
                default: order.TmInForce = YOrder.TmInForceEnum.ROD; break;
            }
            if (row["Sym2"].ToString() != "")
            {
                order.Symbol2 = row["Sym2"].ToString();
                order.MaturityYearMonth2 = row["comm_id_month2"].ToString();
                order.StrikePrice2 = row["excercise_price2"].ToString();
                order.CP2 = row["cp2"].ToString().Length > 0 ? row["cp2"].ToString()[0] : 'F';
                order.Side2 = row["bs2"].ToString() == "B" ? YOrder.SideEnum.買 : YOrder.SideEnum.賣;
                order.Price2 = row["price2"].ToString();
                order.OrdQty2 = (ushort)Math.Max(0, lib.ConvertSafe<int>(row["orig_qty2"]) - lib.ConvertSafe<int>(row["change_qty2"]) - lib.ConvertSafe<int>(row["trade_qty2"]));
            }
            if (string.IsNullOrEmpty(order.Broker)) order.Broker = AcnoGetBranch(order.Account);
        }

        /// <summary>Branch of the account (column branch of Global.DsAccount).</summary>
        public static string AcnoGetBranch(string acno)
        {
            DataRow[] rows = Global.DsAccount.Tables[0].Select("account='" + acno.Replace("'", "''") + "'");
            return rows.Length > 0 ? rows[0]["branch"].ToString() : "";
        }

        /// <summary>Full branch code of the account (column branch_full of Global.DsAccount).</summary>
        public static string AcnoGetBranchFull(string acno)
        {
            DataRow[] rows = Global.DsAccount.Tables[0].Select("account='" + acno.Replace("'", "''") + "'");
            return rows.Length > 0 ? rows[0]["branch_full"].ToString() : "";
        }
    }
}
