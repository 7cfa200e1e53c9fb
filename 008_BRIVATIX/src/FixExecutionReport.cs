using System;
using System.Globalization;

namespace BRIVATIX
{
    /// <summary>
    /// A message from the foreign OMS (8 execution report, 9 cancel reject, 3 reject, C
    /// confirmation), filled tag by tag by AbstractFix.Fill (each field is named after its
    /// FixMapping tag). GetItems turns it into the report the order screens read: a YesClntTrd
    /// for a fill or a fill correction, otherwise a YesClntOrd whose MsgType is the FIX type.
    /// </summary>
    internal class FixExecutionReport : AbstractFix
    {
        private string msgType;

        public string Account = "";
        public string AvgPx = "";
        public string ClOrdID = "";
        public string CumQty = "";
        public string ExecID = "";
        public string ExecRefID = "";
        public string ExecTransType = "";
        public string LastPx = "";
        public string LastShares = "";
        public string OrderID = "";
        public string OrderQty = "";
        public string OrdStatus = "";
        public string OrdType = "";
        public string OrigClOrdID = "";
        public string Price = "";
        public string Side = "";
        public string Symbol = "";
        public string Text = "";
        public string TimeInForce = "";
        public string TransactTime = "";
        public string ExecBroker = "";
        public string StopPx = "";
        public string ExDestination = "";
        public string CxlRejReason = "";
        public string OrdRejReason = "";
        public string ClientID = "";
        public string ExecType = "";
        public string LeavesQty = "";
        public string SecurityType = "";
        public string SecondaryOrderID = "";
        public string MaturityMonthYear = "";
        public string ProcStatus = "";
        public string SettlPrice = "";
        public string SettlStopPx = "";
        public string SettlLastPx = "";
        public string GroupID = "";

        public FixExecutionReport(string msgType)
        {
            this.msgType = msgType;
        }

        public override string Msg_type()
        {
            return msgType;
        }

        public override Object GetItems()
        {
            if (msgType == "8" && (ExecTransType == "1" || ExecType == "1" || ExecType == "2" || ExecType == "F"
                || (ExecType == "D" && ClientID == "External_Report")))
            {
                YesClntTrd trd = new YesClntTrd();
                trd.IsForeign = true;
                trd.BrnAcct = BrnAcct();
                trd.SalesId = SubAccount();
                trd.OrdId = OrderID;
                trd.ExecId = ExecID;
                trd.ExecRefID = ExecRefID;
                trd.ExecTransType = ExecTransType;
                trd.ExecType = ExecType;
                trd.ClientID = ClientID;
                trd.SecondaryOrderID = SecondaryOrderID;
                trd.Sym = Symbol;
                trd.Side = SideByte();
                trd.TrdKind = ClntLib.TagTradeKindTrdFut;
                trd.OrdType = OrdType == "" ? (byte)0 : (byte)OrdType[0];
                SetPrice(LastPx, out trd.Prc, out trd.PrcUnit);
                trd.Sz = ToInt(LastShares);
                trd.CumQty = ToInt(CumQty);
                trd.OrdQty = ToInt(OrderQty);
                trd.AftQty = ToInt(LeavesQty);
                trd.AdjustPrc = SettlPrice;
                trd.AdjustLastPrc = SettlLastPx;
                trd.Time = ReportTime();
                return trd;
            }

            YesClntOrd ord = new YesClntOrd();
            ord.IsForeign = true;
            ord.MsgType = msgType;
            ord.BrnAcct = BrnAcct();
            ord.SalesId = SubAccount();
            // the quantity a cancel took away, as ThreadCallBack.PushServerOrder changes the order row
            if (OrdStatus == "4") ord.BefQty = ToInt(OrderQty) - ToInt(CumQty);
            ord.OrdId = OrderID == "" ? null : OrderID;
            // The OMS answers with the ClOrdID as sent (the day's PreClOrdID digit and the 8-digit network id);
            // the order table keys a foreign order by the date and the network id (BRIVATIXOrderLib.OrderNewRecord).
            ord.ClOrdID = ClOrdID.Length == 9 && ClOrdID.StartsWith(Global.PreClOrdID) ? DateTime.Now.ToString("yyyyMMdd") + ClOrdID.Substring(1) : ClOrdID;
            ord.ExecType = ExecType;
            ord.OrdStatus = OrdStatus;
            ord.OrdRejReason = (OrdRejReason + " " + CxlRejReason + " " + Text).Trim();
            ord.Text = Text;
            ord.Sym = Symbol;
            ord.Commodity = Symbol;
            ord.CommodityMaturityMonthYear = MaturityMonthYear;
            ord.Exchange = ExDestination;
            ord.StopPx = ToDecimal(StopPx);
            ord.ProcStatus = ProcStatus;
            ord.SecondaryOrderID = SecondaryOrderID;
            ord.Broker = ExecBroker;
            ord.GroupID = GroupID;
            ord.AdjustPrc = SettlPrice;
            ord.AdjustStopPx = SettlStopPx;
            ord.AdjustLastPrc = SettlLastPx;
            ord.Side = SideByte();
            ord.OrdType = OrdType == "" ? (byte)0 : (byte)OrdType[0];
            ord.TrdKind = SecurityType == "OPT" ? ClntLib.TagTradeKindOrdOpt : ClntLib.TagTradeKindOrdFut;
            SetPrice(Price, out ord.Prc, out ord.PrcUnit);
            ord.OrdQty = ToInt(OrderQty);
            ord.AftQty = ToInt(LeavesQty);
            ord.Time = ReportTime();
            return ord;
        }

        /// <summary>
        /// FIX side 1 buy / 2 sell, kept as the character code like the domestic reports.
        /// </summary>
        private byte SideByte()
        {
            return Side == "" ? (byte)0 : (byte)Side[0];
        }

        /// <summary>
        /// The OMS names the account as sent (account + sub-account, FixNewOrder); a report finds its order row by the
        /// 7-digit account (ThreadCallBack.PushServerTrade, PushServerOrder), and the rest is the sub-account.
        /// </summary>
        private YesClntBrnAcct BrnAcct()
        {
            return new YesClntBrnAcct(0, ExecBroker, Account.Length > 7 ? Account.Substring(0, 7) : Account, 0);
        }

        private string SubAccount()
        {
            return Account.Length > 7 ? Account.Substring(7) : null;
        }

        /// <summary>
        /// A decimal price as an integer and its price-unit code: "16.25" gives 1625 and code 12.
        /// </summary>
        private static void SetPrice(string text, out int prc, out byte prcUnit)
        {
            decimal value = ToDecimal(text);
            int places = 0;
            int dot = text.IndexOf('.');
            if (dot >= 0)
                places = Math.Min(8, text.TrimEnd('0').Length - dot - 1);
            prcUnit = (byte)(ClntLib.TagPriceUnitN10 + places);
            prc = (int)Math.Round(value * (decimal)Math.Pow(10, places));
        }

        /// <summary>
        /// TransactTime (yyyyMMdd-HH:mm:ss[.fff], UTC or local as the OMS sends it) as
        /// "yyyy/MM/dd HH:mm:ss", which the screens parse.
        /// </summary>
        private string ReportTime()
        {
            DateTime t;
            if (DateTime.TryParseExact(TransactTime, new string[] { "yyyyMMdd-HH:mm:ss", "yyyyMMdd-HH:mm:ss.fff" },
                CultureInfo.InvariantCulture, DateTimeStyles.None, out t))
                return t.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            return TransactTime;
        }

        private static int ToInt(string text)
        {
            decimal d = ToDecimal(text);
            return (int)d;
        }

        private static decimal ToDecimal(string text)
        {
            decimal d;
            return decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0;
        }
    }
}
