namespace MelvoTra {
    /// <summary>
    /// 試撮資訊: indicative (trial-match) price and quantity before a session opens.
    /// </summary>
    public struct IEPxInfo {
        public string Exchange;
        public string Symbol;
        public double IEPx;
        public int IEQty;
        public string IEPxTime;
    }
}
