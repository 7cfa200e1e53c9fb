/*
 * Replays quote records from a tab-separated text file as timed level-1 updates. Load fills a
 * queue from the file, and Play creates and toggles a 10 ms timer. Each tick sends the queued
 * records whose time is at or before a simulated clock, then moves that clock forward. Records
 * reach ThreadCallBack.PushServerQuote through the main form's BeginInvoke. Load must run before
 * Play so there is data to replay.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Globalization;

namespace BRIVATIX
{
    public class TxtQuote
    {
        Queue<YesClntSymL1> L1List = new Queue<YesClntSymL1>();
        public int 播放速度 = 1;
        System.Threading.Thread ThreadMcastIn;
        public System.Timers.Timer timerDataLoading;
        public event L1Change L1Even;
        public DateTime NextTime = DateTime.MinValue;
        public DateTime StartTime = DateTime.MaxValue;
        public TxtQuote() 
        {
            L1Even += ThreadCallBack.PushServerQuote;
        }
        public void Load()
        {
            string rec = null;

            using (StreamReader sr = new StreamReader("QuoteFile.txt"))
            {
                // The first line is read and discarded as a header.
                rec = sr.ReadLine();
                while (true)
                {
                    rec = sr.ReadLine();
                    if (rec == null) break;
                    string[] part = rec.Split(new char[] { '\t' });//split data
                    // Rows whose price column is "0" are skipped.
                    if (part[6] == "0") continue;
                    YesClntSymL1 yc = new YesClntSymL1();
                    yc.Sym.Sym = "TXFI3";
                    yc.Mask |= 2;
                    yc.PrcUnit = 10;
                    yc.Mask = 0;
                    yc.Mask |= 8;
                    yc.Time = part[1];
                    yc.Mask |= 256;
                    yc.Prc = Convert.ToInt32(part[6]);
                    yc.Mask |= 512;
                    yc.Sz = Convert.ToInt32(part[7]);
                    L1List.Enqueue(yc);
                }

            }

        }
       

        public void Send()
        {
            try
            {
                // When the queue is empty, Peek throws and the catch absorbs it, so ticks after
                // the last record do nothing.
                while (Convert.ToDateTime(L1List.Peek().Time) <= NextTime)
                {
                    YesClntSymL1 yc = L1List.Dequeue();
                    if (yc.Time != null)
                    {
                        // For example, "09:07:01.250" becomes "090701".
                        yc.Time = yc.Time.Split(new char[] { '.' })[0].Replace(":", "");
                        Global.frmMain.BeginInvoke(L1Even, yc);
                        if (L1List.Count == 0)
                        {
                            break;
                        }
                    }
                }
            }
            catch { }
        }

        public void timerDataLoading_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (L1List)
            {
            Send();
            // With the 10 ms interval, a speed of 2 advances the clock 20 ms per tick, and a speed
            // of -2 advances it 5 ms.
            if (播放速度 > 0)
            	NextTime = NextTime.AddMilliseconds(timerDataLoading.Interval * 播放速度);
            else
            	NextTime = NextTime.AddMilliseconds(timerDataLoading.Interval / Math.Abs(播放速度));
            }
        }

        public bool Play()
        {
            if (timerDataLoading == null)
            {
                // Only a time is parsed, so the date part is today and replay starts at 09:07:00.
                StartTime = DateTime.ParseExact("090700", "HHmmss", DateTimeFormatInfo.InvariantInfo);
                NextTime = StartTime;
                timerDataLoading = new System.Timers.Timer();
                timerDataLoading.AutoReset = true;
                timerDataLoading.Interval = 10;
                timerDataLoading.Elapsed += timerDataLoading_Tick;
            }

            // Each call toggles the timer between pause and play and returns the new state.
            timerDataLoading.Enabled = !timerDataLoading.Enabled;
            return timerDataLoading.Enabled;
        }
    }
}
