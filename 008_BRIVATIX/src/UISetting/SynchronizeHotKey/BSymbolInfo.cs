using System;

namespace BRIVATIX.UISetting.SynchronizeHotKey
{
    /// <summary>
    /// One B leg of an A/B set: the product ordered when the A leg trades, with its lot ratio,
    /// direction, price offset in ticks and the number of ticks to spread the lots over
    /// (AvgTick[UseAvgTickMode]).
    /// </summary>
    [Serializable]
    public class BSymbolInfo
    {
        public bool IsUse;
        public string Symbol = "";
        public string Commodity = "";
        public string Exchange = "";
        public string MaturityYearMonth = "";
        public string StrikePrice = "";
        public char CP;
        public bool IsForeign;
        public bool IsSameDirection;
        public double LotRatio = 1;
        public int AddTick;
        public int[] AvgTick = new int[3];
        public int UseAvgTickMode;
    }
}
