using System;

namespace MelvoTra {
    /// <summary>
    /// Members of the quote records in the form the program reads them: prices as doubles in the
    /// contract's own unit, quantities as ints, times as "HH:mm:ss.fff". Book levels are 1-based
    /// (1 = best) and read through the indexed getters; a level that is absent reads 0.
    /// </summary>
    public partial struct Match {
        public double MatchPx;
        public int MatchQty;
        public int TotalMatchQty;
        public string MatchTime;
    }
    public partial struct DayHighLow {
        public double DayHighPx;
        public double DayLowPx;
    }
    public partial struct OpenInfo {
        public double OpeningPx;
    }
    public partial struct OrderBook {
        internal double[] BuyPx, SellPx;
        internal int[] BuyQty, SellQty;
        public double get_BuyPx(int Level) { return QuoteBook.Px(BuyPx, Level); }
        public double get_SellPx(int Level) { return QuoteBook.Px(SellPx, Level); }
        public int get_BuyQty(int Level) { return QuoteBook.Qty(BuyQty, Level); }
        public int get_SellQty(int Level) { return QuoteBook.Qty(SellQty, Level); }
    }
    public partial struct RecoverMessage {
        public double RefPx;
        public double OpeningPx;
        /// <summary>漲停價; 999999 when the contract has none.</summary>
        public double BullPx;
        /// <summary>跌停價; -999999 when the contract has none.</summary>
        public double BearPx;
        public double DayHighPx;
        public double DayLowPx;
        public double MatchPx;
        public int TotalVolume;
        internal double[] BuyPx, SellPx;
        internal int[] BuyQty, SellQty;
        public double get_BuyPx(int Level) { return QuoteBook.Px(BuyPx, Level); }
        public double get_SellPx(int Level) { return QuoteBook.Px(SellPx, Level); }
        public int get_BuyQty(int Level) { return QuoteBook.Qty(BuyQty, Level); }
        public int get_SellQty(int Level) { return QuoteBook.Qty(SellQty, Level); }
    }

    internal static class QuoteBook {
        internal static double Px(double[] px, int level) {
            return px != null && level >= 1 && level <= px.Length ? px[level - 1] : 0;
        }
        internal static int Qty(int[] qty, int level) {
            return qty != null && level >= 1 && level <= qty.Length ? qty[level - 1] : 0;
        }
    }
}
