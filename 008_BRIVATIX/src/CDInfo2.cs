/*
 * Holds the settings and running state of one order that is split into several sends, and works
 * out how many lots to send next and when. CaleMemo builds a text summary of the plan in memo from
 * the time window, lot counts and interval settings; when resetNextLot is true it also sets
 * NextLot. CaleNextTime is the step for a running order. For the time-based types it recomputes
 * IntervalSecond, NextLot and NextTime only once NextTime is null or has passed. For byVol it
 * derives NextLot from how much traded volume has grown since the first call. Both methods share
 * TotalLot, LastLot (lots still unsent), IntervalCount, IntervalLot and IntervalSecond, and
 * CaleNextTime changes IntervalCount as it runs.
 */
using System;
using System.Collections.Generic;
using BRIVATIX.Order;
using System.Xml.Serialization;

namespace BRIVATIX
{
    public class CDInfo2
    {
        /// <summary>
        /// Its Symbol is used by the byVol path of CaleNextTime to look up the quote's traded
        /// volume.
        /// </summary>
        public TMessagePacket Packet;//對應的packet

        public CDType Type = CDType.Nan;
        public YOrder.SideEnum BS = YOrder.SideEnum.買;
        public YOrder.LimitEnum SendKind = YOrder.LimitEnum.限價;
        public string PriceLimitText = string.Empty;
        public int SendTick;
        public double PriceLimit;
        public bool IsOver = true;
        public bool IsSendByPrcLimit = true;
        public bool isStartByTime;
        public double StartPrice;
        public int RunSec;//多少秒間下完

        public string SN { get; set; }//當登入時所給的 SN
        public string GSNLis { get; set; }

        //以下依序為【盤勢】【帳號】【業務】
        public string Broker { get; set; }
        public string Group { get; set; }
        public string Account { get; set; }
        public string Saleid { get; set; }
        //need serialize
        public DateTime StartTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 8, 45, 0);
        public DateTime EndTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 13, 45, 0);
        public bool IsViaTime = true;
        public decimal Rate = 1M;
        public int TotalLot = 0;//定量下單時必須填入
        public int SendedLot = 0;//已經送單幾口
        public int LastLot = 0;//尚餘幾口未送
        /// <summary>
        /// Number of sends still needed when the lot per send is fixed: Math.Ceiling(LastLot /
        /// IntervalLot). For example, LastLot 10 and IntervalLot 3 give 4.
        /// </summary>
        private double count = 0;
        public double IntervalSecond = 0;
        public int IntervalLot = 1;
        /// <summary>
        /// For byCount this is the number of sends left. CaleNextTime lowers it by one after each
        /// send until it reaches 1.
        /// </summary>
        public int IntervalCount = 0;
        public string xx指定價格
        {
            get;
            set;
        }
        public string memo { get; set; }
        public int NextLot = 0;//下一次送出多少口
        [XmlIgnore]
        public DateTime? NextTime;   //下次要送出的時間
        /// <summary>
        /// Zero means the baseline volume has not been captured yet. The first byVol call of
        /// CaleNextTime fills it and sends nothing.
        /// </summary>
        public int StartVolume=0;
        public int CurrentVolume = 0;
        public int VolumeTotalLot = 0;
        public int Lot = 1;
        public int OpenClose = 3;
        public bool isOK = false;
        public bool isSetLastPrice = false;
        public double lastPrice = 0;
        public double curPrice = 0;
        public double ratio = 100;
        public DateTime 最後提示時間 = DateTime.MinValue;

        public Queue<KeyValuePair<DateTime, int>> Ord_Schedule;


        public KeyValuePair<DateTime, int> cur_schedule;
        public KeyValuePair<DateTime, int> next_schedule;

        public void CalSchedule()
        {
        }

        /// <summary>
        /// Clears count first, so a stale value from an earlier call is never reused.
        /// </summary>
        public void CaleMemo(bool resetNextLot)
        {
            count = 0;

            if (this.StartTime == DateTime.MinValue || this.EndTime == DateTime.MaxValue)
            {
                memo = "尚未設定時間";
                return;
            }

            TimeSpan totalTimeSpan;

            switch (Type)
            {
                case CDType.byCount://除法

                    // Once the start has passed, the window is measured from now, so the plan
                    // covers only the time that is left. AddSeconds(1) counts the end second
                    // itself, so 08:45:00 to 13:45:00 gives 18001 seconds.
                    if (DateTime.Now > this.StartTime)
                    {
                        totalTimeSpan = this.EndTime.AddSeconds(1) - DateTime.Now;
                    }
                    else
                    {
                        totalTimeSpan = this.EndTime.AddSeconds(1) - this.StartTime;
                    }

                    // The first send is at the start and the last at the end, so there are
                    // IntervalCount - 1 gaps. For example, 18001 s with IntervalCount 5 gives
                    // 4500.25 s per gap. This value is computed before IntervalCount is checked.
                    IntervalSecond = totalTimeSpan.TotalSeconds / (IntervalCount - 1);

                    // Preview mode only writes memo. It leaves NextLot unchanged unless
                    // IntervalCount is not positive.
                    if (!resetNextLot)
                    {
                        if (totalTimeSpan.TotalSeconds < 0)
                        {
                            memo = "已超過執行時間";
                            return;
                        }

                        if (this.IntervalCount <= 0)
                        {
                            this.NextLot = 0;
                            memo = "總筆數不可為0";
                            return;
                        }

                        // Integer division: TotalLot 10 with IntervalCount 3 shows 3 lots, and the
                        // remainder is not shown.
                        memo = string.Format("每{0}秒下{1}口", Math.Round(IntervalSecond, 2), TotalLot / IntervalCount);
                        return;
                    }

                    if (totalTimeSpan.TotalSeconds < 0)
                    {
                        this.NextLot = 0;
                        memo = "已超過執行時間";
                        return;
                    }

                    if (this.IntervalCount <= 0)
                    {
                        this.NextLot = 0;
                        memo = "總筆數不可為0";
                        return;
                    }

                    // Based on TotalLot, while CaleNextTime divides LastLot by the remaining
                    // IntervalCount.
                    NextLot = TotalLot / IntervalCount;

                    memo = string.Format("每{0}秒下{1}口", Math.Round(this.IntervalSecond, 2), this.NextLot);

                    break;

                default:
                    // A false IsViaTime selects the volume-rate description further down instead
                    // of time slicing.
                    if (this.IsViaTime)//除法
                    {
                        if (DateTime.Now > this.StartTime)
                        {
                            totalTimeSpan = this.EndTime.AddSeconds(1) - DateTime.Now;
                        }
                        else
                        {
                            totalTimeSpan = this.EndTime.AddSeconds(1) - this.StartTime;
                        }

                        // With IntervalLot 0 the lot size is derived from IntervalSecond. The
                        // number of sends is the rounded window divided by IntervalSecond, plus
                        // one. For example, LastLot 100, 18001 s and IntervalSecond 600 give
                        // Convert.ToInt32(30.0017) + 1 = 31 sends, and 100 / 31 = 3 lots.
                        if (this.IntervalLot == 0)
                        {
                            // Convert.ToInt32 throws if the quotient falls outside the int range.
                            // Integer division throws if the send count comes to zero. Either way
                            // the catch below picks a fallback.
                            try
                            {
                                if (this.IntervalSecond == 0)
                                {
                                    memo = "間隔時間有誤";
                                    return;
                                }

                                if (resetNextLot)
                                {
                                    this.NextLot = this.LastLot / (Convert.ToInt32(totalTimeSpan.TotalSeconds / this.IntervalSecond) + 1);

                                    memo = string.Format("每{0}秒下{1}口", Math.Round(this.IntervalSecond, 2), this.NextLot);
                                }
                                else
                                {
                                    memo = string.Format("每{0}秒下{1}口", Math.Round(this.IntervalSecond, 2), (this.LastLot / (Convert.ToInt32(totalTimeSpan.TotalSeconds / this.IntervalSecond) + 1)));
                                }
                            }
                            catch (Exception)
                            {
                                // The fallback is 1 lot when a real NextLot is wanted, and 0 in
                                // preview mode.
                                if (resetNextLot)
                                {
                                    this.NextLot = 1;
                                }
                                else
                                {
                                    this.NextLot = 0;
                                }
                            }

                            // A negative result, which can come from a window that has already
                            // ended, is clamped to 0.
                            if (this.NextLot <= 0)
                            {
                                this.NextLot = 0;
                            }
                            else if (this.NextLot < 1)
                            {
                                this.NextLot = 1;
                            }
                        }
                        else
                        {
                            this.count = Math.Ceiling(Convert.ToDouble(this.LastLot) / Convert.ToDouble(IntervalLot));//剩下幾筆

                            if (resetNextLot)
                            {
                                this.NextLot = IntervalLot;

                                //以間隔來推導間隔時間
                                if (IntervalLot > this.LastLot)
                                {
                                    this.NextLot = this.LastLot;
                                    this.IntervalSecond = Convert.ToInt32(totalTimeSpan.TotalSeconds);
                                }
                                else
                                {
                                    // count sends leave count - 1 gaps. For example, LastLot 10
                                    // and IntervalLot 3 give count 4, so 18001 / 3 ≈ 6000.33 s.
                                    this.IntervalSecond = totalTimeSpan.TotalSeconds / (this.count - 1);//幾口一筆
                                }

                                memo = string.Format("每{0}秒下{1}口", Math.Round(this.IntervalSecond, 2), this.NextLot);
                            }
                            else
                            {
                                if (IntervalLot > this.LastLot)
                                {
                                    this.IntervalSecond = Convert.ToInt32(totalTimeSpan.TotalSeconds);
                                    memo = string.Format("每{0}秒下{1}口", Math.Round(this.IntervalSecond, 2), this.LastLot);
                                }
                                else
                                {
                                    this.IntervalSecond = totalTimeSpan.TotalSeconds / (this.count - 1);//幾口一筆
                                    memo = string.Format("每{0}秒下{1}口", Math.Round(this.IntervalSecond, 2), IntervalLot);
                                }

                            }
                        }

                        // Checked only after the branches above, so this message replaces whatever
                        // memo they wrote.
                        if (totalTimeSpan.TotalSeconds < 0)
                        {
                            if (resetNextLot)
                            {
                                this.NextLot = 0;
                            }
                            memo = "已超過執行時間";
                            return;
                        }
                    }
                    else  //到價下單
                    {
                        // Rate is a percentage of traded volume. Rate 20 gives Math.Floor(100 /
                        // 20) = 5, so one lot is sent per 5 lots of volume growth.
                        memo = string.Format("每增量{0}口下1口", Math.Floor(100M / Rate));
                    }
                    break;

            }
        }

        /// <summary>
        /// Meant to be called repeatedly. The time-based branches do nothing until NextTime is null
        /// or has passed, so calling it early is harmless.
        /// </summary>
        public void CaleNextTime()
        {
            TimeSpan totalTimeSpan;

            switch (Type)
            {
                case CDType.byCount:

                    if (NextTime == null || NextTime <= DateTime.Now)
                    {
                        // Unlike CaleMemo, this always measures the window from now and ignores
                        // StartTime.
                        totalTimeSpan = this.EndTime.AddSeconds(1) - DateTime.Now;

                        if (IntervalCount <= 0)
                        {
                            NextLot = 0;
                            memo = "總筆數不可為0";
                            break;
                        }

                        // The last send takes all of LastLot, so the remainders left by integer
                        // division are not lost.
                        if (IntervalCount == 1)
                        {
                            IntervalSecond = totalTimeSpan.TotalSeconds;
                            NextLot = LastLot;
                        }
                        else
                        {
                            // For example, 600 s left, LastLot 10 and IntervalCount 3 give 300 s,
                            // 3 lots and IntervalCount 2. If LastLot has dropped to 7 by the next
                            // round, it gives 3 lots again, and the last round sends the remaining
                            // 4.
                            IntervalSecond = totalTimeSpan.TotalSeconds / (IntervalCount - 1);
                            NextLot = LastLot / IntervalCount;
                            IntervalCount--;
                        }

                        memo = string.Format("每{0}秒下{1}口", Math.Round(IntervalSecond, 2), NextLot);

                        this.NextTime = DateTime.Now.AddSeconds(IntervalSecond);

                        // Keeps the scheduled send from falling after the end of the window.
                        if (NextTime > EndTime)
                        {
                            this.NextTime = EndTime;
                        }
                    }
                    break;

                case CDType.byVol:
                    // 首次 根據目前的成交量 & (送單比討) 換算送單口數
                    if(StartVolume == 0)
                    {
                        StartVolume = lib.ConvertSafe<int>(lib.GetQuoteByKey("成交量", Packet.Symbol));
                        NextLot = 0;
                        Logger.TraceLogFlush(
                            string.Format("[CD單][起始成交量]{0}/[達標成交量]{1}",StartVolume, 

                            (this.TotalLot * 100 / Rate) + StartVolume
                            ));
                    }
                    else
                    {
                        CurrentVolume =  lib.ConvertSafe<int>(lib.GetQuoteByKey("成交量", Packet.Symbol));
                        // Lots earned so far are Math.Floor(volume growth × Rate / 100), minus the
                        // lots already sent (TotalLot - LastLot). For example, start 1000, current
                        // 1030 and Rate 20 give 6 lots earned. With TotalLot 10 and LastLot 8, 2
                        // have been sent, so NextLot is 4.
                        VolumeTotalLot = lib.ConvertSafe<int>(Math.Floor((CurrentVolume - StartVolume) *  Rate / 100));
                        NextLot = VolumeTotalLot - (TotalLot - LastLot);
                        // Never asks for more than is still unsent.
                        if(NextLot > LastLot)
                        {
                            NextLot = LastLot;
                        }
                    }
                    
                    break;

                default:

                    if (NextTime == null || NextTime <= DateTime.Now)
                    {
                        totalTimeSpan = this.EndTime.AddSeconds(1) - DateTime.Now;

                        // Same derivation as in CaleMemo, except the failure fallback and the
                        // floor are both 1 lot, never 0.
                        if (IntervalLot == 0)
                        {
                            int tempNextLot = 0;
                            try
                            {
                                tempNextLot = this.LastLot / (Convert.ToInt32(totalTimeSpan.TotalSeconds / this.IntervalSecond) + 1);
                            }
                            catch (Exception)
                            {
                                tempNextLot = 1;
                            }

                            if (tempNextLot < 1)
                            {
                                tempNextLot = 1;
                            }

                            this.NextLot = tempNextLot;
                        }
                        else
                        {
                            this.count = Math.Ceiling(Convert.ToDouble(this.LastLot) / Convert.ToDouble(IntervalLot));//剩下幾筆

                            this.NextLot = IntervalLot;

                            //以間隔來推導間隔時間
                            if (IntervalLot >= this.LastLot)
                            {
                                this.NextLot = this.LastLot;
                                this.IntervalSecond = totalTimeSpan.TotalSeconds;
                            }
                            else
                            {
                                this.IntervalSecond = totalTimeSpan.TotalSeconds / (count - 1);//幾口一筆
                            }
                        }

                        memo = string.Format("每間隔{0}秒下{1}口", Math.Round(IntervalSecond, 2), NextLot);

                        // The next send time is this interval after now, clamped to EndTime below.
                        this.NextTime = DateTime.Now.AddSeconds(IntervalSecond);

                        if (NextTime > EndTime)
                        {
                            this.NextTime = EndTime;
                        }
                    }

                    break;
            }
        }


    }
}
