namespace MelvoTra {
    /// <summary>
    /// 商品定義: one contract of the downloaded contract list (QuoteConnection.GetSecurityDefinition).
    /// </summary>
    public class SecurityDefinition {
        public string Exchange;
        public string Symbol;
        /// <summary>Symbol used when ordering; may differ from the quote symbol.</summary>
        public string TradeSymbol;
        public string ProductID;
        public double Tick;
        public string Currency;
        public double ContractMultiplier;
        public EnumCallPut CallPut = EnumCallPut.NULL;
        public double StrikePx;
        /// <summary>yyyyMM</summary>
        public string MaturityDate;
        /// <summary>yyyyMMdd, last trading day.</summary>
        public string EndDate;
        public bool TradeFlag;
        public bool IsMultileg;
    }
}
