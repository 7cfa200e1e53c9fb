using System;
using System.Collections.Generic;
using System.Data;

namespace BRIVATIX.Initial
{
    public partial class clsInitial
    {
        /// <summary>Quote server kind of the trader, from the server_push field of Initial/Trader.</summary>
        public char thisServerPush;

        /// <summary>com_fee_kind per leg commodity, for the composite commodities built in CompositeCommodity.</summary>
        private Dictionary<string, string> CFKList = new Dictionary<string, string>();

        /// <summary>
        /// The near month (yyyyMM) of the index futures: this month up to and including its
        /// settlement day, the third Wednesday, and the next month after it.
        /// </summary>
        public string Get1stYearMonth()
        {
            return Get1stYearMonth(DateTime.Today);
        }

        public string Get1stYearMonth(DateTime day)
        {
            DateTime first = new DateTime(day.Year, day.Month, 1);
            return (day.Date > SettlementDay(day.Year, day.Month) ? first.AddMonths(1) : first).ToString("yyyyMM");
        }

        /// <summary>The month after the near month (yyyyMM).</summary>
        public string Get2ndYearMonth()
        {
            return Get2ndYearMonth(DateTime.Today);
        }

        public string Get2ndYearMonth(DateTime day)
        {
            string first = Get1stYearMonth(day);
            return new DateTime(int.Parse(first.Substring(0, 4)), int.Parse(first.Substring(4, 2)), 1).AddMonths(1).ToString("yyyyMM");
        }

        /// <summary>The third Wednesday of the month.</summary>
        static DateTime SettlementDay(int year, int month)
        {
            DateTime d = new DateTime(year, month, 1);
            while (d.DayOfWeek != DayOfWeek.Wednesday) d = d.AddDays(1);
            return d.AddDays(14);
        }

        /// <summary>The password as the trader table stores it (MD5, lowercase hex).</summary>
        public string strHash(string strPassword)
        {
            return FIXOMS.util.Common.EncryptStr.Encrypt_MD5(strPassword);
        }

        /// <summary>
        /// Network ids and batch numbers count from the day's start: the network id counter goes
        /// on from the one saved today (BRIVATIXOrderLib.WriteNetworkId), else from 0.
        /// </summary>
        public void GetNetworkidBatchnoSeq()
        {
            string saved = new RegistryHelper().GetCurrentUserValue("Software\\BRIVATIX", "NetworkId", "");
            string[] parts = saved.Split('_');
            int seq;
            if (parts.Length == 2 && parts[0] == DateTime.Now.ToString("yyyyMMdd") && int.TryParse(parts[1], out seq))
                Global.NetworkIdSeq = seq;
            else
                Global.NetworkIdSeq = 0;
            Global.batch_no_seq = 0;
        }

        /// <summary>The trader's hot keys kept on the server, and their kinds.</summary>
        private void PersonalizationSetting()
        {
            Global.HotKeyKind = Global.wsRouting.GetHotKeyKind();
            Global.HotKeySetting = Global.wsRouting.GetHotKeySetting(Global.Trader.Key);
        }

        /// <summary>Open interest of the linked (OI cross-reference) report.</summary>
        private void CreateOIlinkReportDataSet()
        {
            Global.DsOIlinkReport = new DataSet("OIlinkReport");
        }

        /// <summary>
        /// Global.OIReport: one row per account, trader, symbol and side (the key), with the lots,
        /// average prices, amounts and profits the position screens show; and its two look-up views.
        /// It sits in Global.Ds beside the quote table, its parent by Symbol (the futures' price).
        /// </summary>
        private void CreateOIReportDataSet()
        {
            DataTable dt = new DataTable("OIReport");
            foreach (string c in new string[] { "Account", "AccountName", "Trader", "Symbol", "BS", "Com", "Month", "CP", "CommodityFullName", "CNFullName", "GroupID", "SetDiff" })
                dt.Columns.Add(c, typeof(string));
            dt.Columns.Add("is_foreign", typeof(bool));
            foreach (string c in new string[] { "Lots", "LotsOld", "LotsDayTrade", "LotsNew", "BuyLotsNew", "SellLotsNew", "close_qty_Old", "im", "SortID", "Set", "StopLoss", "StopProfit" })
                dt.Columns.Add(c, typeof(int));
            foreach (string c in new string[] { "StrikePrice", "AVGPrice", "AVGPrice2", "AVGPrice3", "AVGPriceOld", "AVGPriceNew", "BuyAvgPriceNew", "SellAvgPriceNew",
                "open_amt_Old", "close_amt_Old", "stock_amt", "avg_stock_amt", "sum_dividend", "Price", "Profit", "EuroProfit", "float_margin", "euro_float_margin",
                "ReferencePrice", "TopmostPrice", "ButtommostPrice", "TheoyPrice", "TheoyProfit", "opt_value", "mm", "f_comp_plus", "f_comp_minus",
                "reduce_im_amt", "TouchPrice1", "TouchPrice2", "市值", "成本", "漲跌", "報酬率", "交易稅", "手續費", "累積交易稅", "累積手續費" })
                dt.Columns.Add(c, typeof(double));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Account"], dt.Columns["Trader"], dt.Columns["Symbol"], dt.Columns["BS"] };
            Global.Ds.Tables.Add(dt);
            Global.Ds.Relations.Add("QuoteOIReport", Global.Ds.Tables["Quote"].Columns["Symbol"], dt.Columns["Symbol"], false);

            Global.OIReport = dt;
            Global.dvOIReportSymbol = new DataView(dt, "", "Symbol", DataViewRowState.CurrentRows);
            Global.dvOIReportAccountTrader = new DataView(dt, "", "Account, Trader", DataViewRowState.CurrentRows);
        }

        /// <summary>
        /// Global.Ds "FitxOffset": the big/mini/micro index futures positions that may offset one
        /// another (the columns of the eq_table_offset query it is merged with), keyed by account,
        /// trader, commodity, big side, month, mini side and micro side.
        /// </summary>
        private void CreateFitxOffsetDataSet()
        {
            if (Global.Ds.Tables.Contains("FitxOffset")) return;
            DataTable dt = new DataTable("FitxOffset");
            dt.Columns.Add("Checked", typeof(bool));
            dt.Columns.Add("Account", typeof(string));
            dt.Columns.Add("Trader", typeof(string));
            foreach (string com in new string[] { "FITX", "FIMTX", "FITM" })
            {
                dt.Columns.Add("Com_" + com, typeof(string));
                dt.Columns.Add("Month_" + com, typeof(string));
                dt.Columns.Add("BS_" + com, typeof(string));
                dt.Columns.Add("Lots_" + com, typeof(int));
            }
            foreach (string c in new string[] { "CanExcQty", "CanExcMTXQty", "CanExcTMFQty", "ToExcQty", "ToExcMTXQty", "ToExcTMFQty" })
                dt.Columns.Add(c, typeof(int));
            dt.Columns.Add("dt", typeof(string));
            dt.Columns.Add("orddt", typeof(string));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Account"], dt.Columns["Trader"], dt.Columns["Com_FITX"], dt.Columns["BS_FITX"],
                dt.Columns["Month_FITX"], dt.Columns["BS_FIMTX"], dt.Columns["BS_FITM"] };
            Global.Ds.Tables.Add(dt);
        }

        /// <summary>
        /// Global.Ds "FitxOffsetLog": the offsets done, one row per account, sales id, order,
        /// offset, trade and price (the key), with the offset profit and the lots closed.
        /// </summary>
        private void CreateFitxOffsetLogDataSet()
        {
            if (Global.Ds.Tables.Contains("FitxOffsetLog")) return;
            DataTable dt = new DataTable("FitxOffsetLog");
            dt.Columns.Add("account", typeof(string));
            dt.Columns.Add("sales_id", typeof(string));
            dt.Columns.Add("order_no", typeof(string));
            dt.Columns.Add("offset_no", typeof(string));
            dt.Columns.Add("trans_no", typeof(string));
            dt.Columns.Add("price", typeof(double));
            dt.Columns.Add("offset_gl", typeof(double));
            dt.Columns.Add("c_position", typeof(short));
            dt.Columns.Add("trade_date", typeof(DateTime));
            dt.Columns.Add("commodity", typeof(string));
            dt.Columns.Add("bs", typeof(string));
            dt.Columns.Add("month", typeof(string));
            dt.Columns.Add("IsUsed", typeof(bool));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["account"], dt.Columns["sales_id"], dt.Columns["order_no"],
                dt.Columns["offset_no"], dt.Columns["trans_no"], dt.Columns["price"] };
            Global.Ds.Tables.Add(dt);
        }
    }
}
