/*
 * Holds the settings and running state of one order split into slices over a trading window, and
 * works out how many lots each slice carries and how far apart the slices fall. CaleMemo makes a
 * first plan from TotalLot and the StartTime–EndTime window and writes it into memo as text,
 * without touching LastLot or NextTime. Each call to CaleNextTime recomputes the slice from
 * LastLot and the time left until EndTime, or for byVol from the quote lib.GetQuoteByKey returns
 * for Packet.Symbol, and then takes NextLot off LastLot. NextLot, IntervalSecond, IntervalCount,
 * count and memo are overwritten by both methods.
 */
using System;
using BRIVATIX.Order;


namespace BRIVATIX
{
    public class CDInfo
    {
        public CDType Type = CDType.Nan;
        public Order.YOrder.SideEnum BS = YOrder.SideEnum.買;
        public string Broker = "";
        public string Group = "";
        public string Account = "";
        public string Saleid = "";
        public YOrder.LimitEnum SendKind = YOrder.LimitEnum.限價;
        public string xx指定價格 = "";
        public TMessagePacket Packet ;
        public bool IsOver = true;
        public int SendTick = 0;
        public double PriceLimit;



        /// <summary>
        /// StartTime and EndTime take today's date when the object is built. Both methods measure
        /// up to EndTime plus one second, so the full default window is 18001 seconds.
        /// </summary>
        public DateTime StartTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 8, 45, 0);
        public DateTime EndTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 13, 45, 0);
        public bool IsViaTime = true;
        public bool isStartByTime = false;
        public double StartPrice;
        public int RunSec;

      
        /// <summary>
        /// In byVol, Rate is a percentage of traded volume: each 100 units of new volume allow Rate
        /// lots.
        /// </summary>
        public decimal Rate = 1;
        public int Lot = 1;
        public int TotalLot = 0;
        /// <summary>
        /// CaleNextTime works from LastLot, not TotalLot, so LastLot must hold the lots remaining
        /// before the first call; TotalLot minus LastLot is what has been sent.
        /// </summary>
        public int LastLot = 0;



        private double count = 0;
        public double IntervalSecond;
        public int IntervalLot;
        public int IntervalCount;
        public int NextLot=0;
        /// <summary>
        /// NextTime is null until the first due call, which makes that first call due at once;
        /// after that it is never later than EndTime.
        /// </summary>
        private DateTime? NextTime;
        /// <summary>
        /// Stays zero until the first byVol call stores the volume quote; a quote read as zero
        /// leaves it zero, so the next call tries again.
        /// </summary>
        private int StartVolume = 0;
        private int VolumeTotalLot = 0;

      
        public bool isOK=false;

        public bool isSetLastPrice=false;
        public double lastPrice;
        public double curPrice;
        public string memo="";

        public void CaleMemo()
        {
            count = 0;
            TimeSpan ts;
            switch (this.Type)
            {
                
                // Splits TotalLot into IntervalCount slices with IntervalCount - 1 gaps between
                // them. Example: TotalLot 10, IntervalCount 5, before 08:45 gives ts 18001,
                // NextLot 2 and IntervalSecond 4500.25.
                case CDType.byCount:
                    if (DateTime.Now > this.StartTime)
                    {
                        ts = this.EndTime.AddSeconds(1) - DateTime.Now; 
                    }
                    else
                    {
                        ts = this.EndTime.AddSeconds(1) - this.StartTime;
                    }
                    NextLot = TotalLot / IntervalCount;
                    IntervalSecond = ts.TotalSeconds / (IntervalCount - 1);
                    memo=string.Format("每{0}秒下{1}口",Math.Round(IntervalSecond,2),NextLot);
                    break;
                // CaleMemo has no byVol case, so every other type, byVol included, comes here and
                // is told apart only by IsViaTime.
                default:
                    if (IsViaTime)
                    {
                        if (DateTime.Now > this.StartTime)
                        {
                            ts = this.EndTime.AddSeconds(1) - DateTime.Now;
                        }
                        else
                        {
                            ts = this.EndTime.AddSeconds(1) - this.StartTime;
                        }

                        if (IntervalLot == 0)
                        {
                            try
                            {
                                // Spreads TotalLot over the number of IntervalSecond steps that
                                // fit in the window, plus one. Example: TotalLot 10,
                                // IntervalSecond 60, ts 18001 gives 300 steps, and 10/301 is 0,
                                // which is raised to 1 below.
                                NextLot = TotalLot / (Convert.ToInt32(ts.TotalSeconds / IntervalSecond) + 1);
                            }
                            catch
                            {
                                // If IntervalSecond is zero, the quotient is infinite and
                                // Convert.ToInt32 throws, so the code falls back to one lot.
                                NextLot = 1;
                            }
                            if (NextLot < 1)
                            {
                                NextLot = 1;
                            }
                        }
                        else
                        {
                            // With a fixed lot size, the slice count is rounded up. Example:
                            // TotalLot 10, IntervalLot 3 gives count 4, NextLot 3 and
                            // IntervalSecond 18001/3 = 6000.33.
                            count = Math.Ceiling(Convert.ToDouble(TotalLot) / Convert.ToDouble(IntervalLot));
                            NextLot = IntervalLot;
                            if (IntervalLot >= TotalLot)
                            {
                                // A single slice carries everything, and the interval is the whole
                                // window rounded to whole seconds.
                                NextLot = TotalLot;
                                IntervalSecond = Convert.ToInt32(ts.TotalSeconds);
                            }
                            else
                            {
                                IntervalSecond = ts.TotalSeconds / (count - 1);
                            }
                        }

                        memo = string.Format("每{0}秒下{1}口", Math.Round(IntervalSecond,2), NextLot);
                    }
                    else
                    {
                        // Math.Floor(100/Rate) is the volume per lot shown; Rate 20 reads as one
                        // lot per 5.
                        memo=string.Format("每增量{0}口下1口",Math.Floor((100/Rate)));
                    }
                    break;


            }
        }

        public void CaleNextTime()
        {
            TimeSpan ts;
            // due starts true, so byVol, which never checks the timer, has NextLot taken off
            // LastLot on every call.
            bool due = true;
            switch (this.Type)
            {
                
                case CDType.byCount:
                    due = !NextTime.HasValue || DateTime.Now >= NextTime.Value;
                    if (due)
                    {
                        ts = this.EndTime.AddSeconds(1) - DateTime.Now;
                        // The last slice sends everything left, so the remainders of integer
                        // division land there. Example: LastLot 11 with IntervalCount 5 sends 2,
                        // 2, 2, 2, then 3.
                        if (IntervalCount == 1)
                        {
                            NextLot = LastLot;
                            IntervalSecond = ts.TotalSeconds;
                        }
                        else
                        {
                            NextLot = LastLot / (IntervalCount);
                            // Each due call divides the time left by the gaps still to come and
                            // lowers IntervalCount by one.
                            IntervalSecond = ts.TotalSeconds/(IntervalCount-1);
                            IntervalCount--;
                        }
                        memo=string.Format("每{0}秒下{1}口",Math.Round(IntervalSecond,2),NextLot);
                        NextTime = DateTime.Now.AddSeconds(IntervalSecond);
                        // Capping at EndTime keeps the next slice from being scheduled after the
                        // window closes.
                        if (NextTime.Value > this.EndTime)
                            NextTime = this.EndTime;
                    }


                    break;
                case CDType.byVol:
                    // The first byVol call only records the starting volume and sends nothing.
                    if (StartVolume == 0)
                    {
                        StartVolume = lib.ConvertSafe<int>(lib.GetQuoteByKey("成交量", this.Packet.Symbol));
                        NextLot = 0;
                    }
                    else
                    {
                        // Lots allowed so far are Rate percent of the volume traded since
                        // StartVolume, rounded down, minus the lots already sent. Example:
                        // StartVolume 5000, quote 5250, Rate 10 allows 25; TotalLot 30 with
                        // LastLot 22 means 8 were sent, so NextLot is 17.
                        VolumeTotalLot = lib.ConvertSafe<int>(Math.Floor((lib.ConvertSafe<int>(lib.GetQuoteByKey("成交量", this.Packet.Symbol)) - StartVolume) * Rate / 100));
                        NextLot = VolumeTotalLot - (TotalLot - LastLot);
                        // The cap keeps a call from sending more than remains.
                        if (NextLot > LastLot)
                        {
                            NextLot = LastLot;
                        }    
                    }
                    break;
                default:

                    due = !NextTime.HasValue || DateTime.Now >= NextTime.Value;
                    if (due)
                    {
                        ts = this.EndTime.AddSeconds(1) - DateTime.Now;

                        if (IntervalLot == 0)
                        {
                            try
                            {
                                // Same split as in CaleMemo, but over LastLot and the time left
                                // from now, so each due call replans from what remains.
                                NextLot = LastLot / (Convert.ToInt32(ts.TotalSeconds /IntervalSecond) + 1);
                                
                            }
                            catch
                            {
                                NextLot = 1;
                            }
                            if (NextLot < 1)
                            {
                                NextLot = 1;
                            }
                        }
                        else
                        {
                            count = Math.Ceiling(Convert.ToDouble(LastLot) / Convert.ToDouble(IntervalLot));
                            NextLot = IntervalLot;
                            if (IntervalLot >= LastLot)
                            {
                                NextLot = LastLot;
                                // Unlike CaleMemo, the interval here keeps fractional seconds.
                                IntervalSecond = ts.TotalSeconds;
                            }
                            else
                            {
                                IntervalSecond = ts.TotalSeconds / (count - 1);
                            }
                        }
                        memo=string.Format("每間隔{0}秒下{1}口",Math.Round(IntervalSecond,2),NextLot);
                        NextTime = DateTime.Now.AddSeconds(IntervalSecond);
                        if (NextTime.Value > this.EndTime)
                            NextTime = this.EndTime;
                    }
                    break;


            }
            // LastLot counts the contracts still to send and is reduced by the NextLot worked out
            // in this call, so callers should read NextLot before the next call.
            if (due)
                LastLot -= NextLot;
        }


    }
}
