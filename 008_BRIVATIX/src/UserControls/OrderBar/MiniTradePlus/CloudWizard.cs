/*
 * Reads, places and cancels cloud (conditional) orders for the bar's account and symbol through
 * one CloudQuery instance, reusing the window and worker of the dealer version. A query fills the
 * form's buy and sell lists, keyed by trigger price, from the returned table, then redraws the
 * bar. Placing and deleting take the broker, account and sales id from the form's account group
 * and the market from the current packet. A side-wide cancel collects every queued trade number on
 * that side, sends them in one request, and re-runs the default query so the lists match the
 * server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    /// <summary>
    /// 雲端單精靈 for ordinary accounts: the same window and worker as the futures dealer's
    /// (CloudWizard_FuturesDealer), talking to the cloud order service through CloudQuery
    /// instead of the dealer's CloudQuery自營.
    /// </summary>
    public class CloudWizard : CloudWizard_FuturesDealer
    {
        /// <summary>
        /// Kept here as well as in the base so this class can reach the form, the packet and the
        /// cloud order settings.
        /// </summary>
        private readonly WizardSetting setting;
        /// <summary>
        /// One client for every query, order and delete this wizard makes.
        /// </summary>
        private readonly CloudQuery cloud = new CloudQuery();

        public CloudWizard(WizardSetting setting)
            : base(setting)
        {
            this.setting = setting;
        }

        /// <summary>
        /// False when no packet is loaded, so deletes made before a symbol is set go out as
        /// domestic.
        /// </summary>
        private bool IsForeign
        {
            get { return setting.Packet != null && setting.Packet.IsForeign; }
        }

        /// <summary>
        /// Default refresh: the account group's broker, no start or end, and status "1". DeleteSide
        /// uses the same arguments after a batch cancel.
        /// </summary>
        public override void CLQuery(string acnt, string ae)
        {
            Lib.ucGroupAccount account = setting.frm.UcGroupAccount;
            CLQuery(acnt, ae, account.Broker, account.GetBrokerFull(), "", "", "1");
        }

        /// <summary>Reads the account's cloud orders of the given status and redraws the bar's cloud columns.</summary>
        public void CLQuery(string acnt, string ae, string ib, string broker_id, string start, string end, string status)
        {
            // Returns without touching the lists or the redraw time when the account or sales id
            // is an empty string or no symbol is loaded.
            if (acnt == string.Empty || ae == string.Empty || setting.Packet == null)
                return;
            try
            {
                DataTable orders = cloud.CLQuery2Table(acnt, ae, ib, broker_id, IsForeign, start, end, status);
                string exchangeT, symT, comT, strikeT;
                char cpT;
                // symT is the symbol in the cloud service's own form. Rows are matched against it
                // and against the packet's symbol, because the table may use either form.
                CloudQuery.ConvertSym_YU2CLD(setting.Packet.Symbol, out exchangeT, out symT, out cpT, out comT, out strikeT);

                // Both sides are emptied before refilling, so orders no longer on the server drop
                // off the bar. If the table is null, the bar is redrawn with empty lists.
                lock (setting.frm.buyCloudList)
                    setting.frm.buyCloudList.Clear();
                lock (setting.frm.sellCloudList)
                    setting.frm.sellCloudList.Clear();
                if (orders != null)
                {
                    foreach (DataRow row in orders.Rows)
                    {
                        // Without a trade_symbol column no row is filtered out.
                        if (orders.Columns.Contains("trade_symbol") && row["trade_symbol"].ToString() != symT && row["trade_symbol"].ToString() != setting.Packet.Symbol)
                            continue;
                        double price = lib.ConvertSafe<double>(row["condition_vlaue"]);
                        // Missing columns give a quantity of 0. A missing side column sends the
                        // row to the sell list.
                        int qty = orders.Columns.Contains("order_qty") ? lib.ConvertSafe<int>(row["order_qty"]) : 0;
                        string tradeNo = row["trade_no"].ToString();
                        // Any side starting with "b" in any case counts as a buy, for example "B"
                        // or "Buy".
                        bool isBuy = orders.Columns.Contains("side") && row["side"].ToString().ToLower().StartsWith("b");
                        Dictionary<double, Queue<CloudOrderInfo>> list = isBuy ? setting.frm.buyCloudList : setting.frm.sellCloudList;
                        lock (list)
                        {
                            // Orders at the same trigger price share one queue in table order. For
                            // example, two buy rows at 17500 give one key, 17500, whose queue
                            // holds two orders.
                            if (!list.ContainsKey(price))
                                list.Add(price, new Queue<CloudOrderInfo>());
                            list[price].Enqueue(new CloudOrderInfo(price, setting.frm.最新報價, qty, tradeNo));
                        }
                    }
                }
                setting.frm.ReDrawCloudOrder();
                // Set only after a full refill and redraw. An exception stops the refill partway,
                // is logged, and leaves both the redraw and this time undone.
                lastUpdate = DateTime.Now;
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[雲端單][Query][" + ex.Message + "]" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Needs setting.Packet to be set. Domestic orders always go to "TAIFEX", foreign ones to
        /// the packet's exchange. Every attempt is logged with the server's reply, and a failure
        /// also shows that reply in an error box.
        /// </summary>
        public override bool CLOrder(string acnt, string ae, string side, string openclose, string sym, int lot, double condition_value, double 當時成交價, double strike_price, out string responseJson)
        {
            Lib.ucGroupAccount account = setting.frm.UcGroupAccount;
            TMessagePacket packet = setting.Packet;
            bool ok = cloud.CLOrder(acnt, ae, account.Broker, account.GetBrokerFull(), side, packet.IsForeign,
                packet.IsForeign ? packet.Exchange : "TAIFEX", packet.CP.ToString(), sym, lot, condition_value, 當時成交價, strike_price,
                setting.CloudKind, setting.Cloud_Tick, packet.x最後交易日, openclose, out responseJson);
            Logger.TraceLog("[雲端單][下單][" + (ok ? "成功" : "失敗") + "] " + sym + " " + side + " " + condition_value + " " + responseJson);
            if (!ok)
                lib.ShowErrorBox("下單失敗! " + responseJson);
            return ok;
        }

        public override bool CLDelete(string order_no)
        {
            // The account and sales id come from the account group, not from the caller.
            return cloud.CLDelete(setting.frm.UcGroupAccount.Account, setting.frm.UcGroupAccount.SalesID, IsForeign, order_no);
        }

        /// <summary>Cancels the listed cloud orders in one request.</summary>
        public bool CLDeleteAll2(string acnt, string ae, bool isforeign, DeleteOrders3 nos)
        {
            return cloud.CLDeleteAll2(acnt, ae, isforeign, nos);
        }

        /// <summary>Cancels every buy cloud order of the bar's symbol.</summary>
        public void CLDeleteBuy()
        {
            DeleteSide(setting.frm.buyCloudList);
        }

        /// <summary>Cancels every sell cloud order of the bar's symbol.</summary>
        public void CLDeleteSell()
        {
            DeleteSide(setting.frm.sellCloudList);
        }

        /// <summary>
        /// Trade numbers are copied under the list's lock, and the cancel request is sent after the
        /// lock is released. No request is sent when the side is empty, and the refresh runs only
        /// when the batch cancel reports success.
        /// </summary>
        private void DeleteSide(Dictionary<double, Queue<CloudOrderInfo>> list)
        {
            Lib.ucGroupAccount account = setting.frm.UcGroupAccount;
            DeleteOrders3 nos = new DeleteOrders3();
            nos.account = account.Account;
            nos.nos = new List<DeleteOrders2>();
            lock (list)
            {
                foreach (Queue<CloudOrderInfo> queue in list.Values)
                    foreach (CloudOrderInfo info in queue)
                    {
                        DeleteOrders2 one = new DeleteOrders2();
                        one.trade_no = info.單號;
                        nos.nos.Add(one);
                    }
            }
            if (nos.nos.Count == 0)
                return;
            if (CLDeleteAll2(account.Account, account.SalesID, IsForeign, nos))
                CLQuery(account.Account, account.SalesID, account.Broker, account.GetBrokerFull(), "", "", "1");
        }
    }
}
