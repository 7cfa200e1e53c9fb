/*
 * Times a run of steps with two stopwatches: swTotal spans from Watch啟動計時 to Watch結束計時, and swStep
 * is restarted after each step. Step times are either logged at once or summed per context name in
 * heapTime. Watch結束計時 logs those sums and the total, then clears the label, timers and sums for
 * the next run. Times are kept in milliseconds and written in seconds, so 1500 ms appears as 1.5秒.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace BRIVATIX
{
    public class Detector
    {
        Stopwatch swTotal = new Stopwatch();
        Stopwatch swStep = new Stopwatch();
        string _xx啟動置位 = "";
        /// <summary>
        /// Holds the summed step milliseconds per context. Repeated calls with the same context add
        /// up, so 200 ms and 300 ms give 500.
        /// </summary>
        Dictionary<string, double> heapTime = new Dictionary<string, double>();

        public void Watch啟動計時(string xx啟動置位)
        {
            _xx啟動置位 = xx啟動置位;
            swStep.Reset();
            swStep.Start();
            swTotal.Reset();
            swTotal.Start();
        }

        public void Watch取得細項時間(string context)
        {
            Logger.WriteDebug("{細項耗時} " + swStep.ElapsedMilliseconds / 1000.0 + "秒 (" + _xx啟動置位 +")"+ context);
            swStep.Reset();
            swStep.Start();
        }

        /// <summary>
        /// Restarts the step timer without logging, so the time before this call is not counted
        /// toward the next step.
        /// </summary>
        public void Watch重置子項時間()
        {
            swStep.Reset();
            swStep.Start();
        }

        public void Watch細項累積時間(string context)
        {
            if (heapTime.ContainsKey(context))
            { 
                heapTime[context] += swStep.ElapsedMilliseconds;
            }
            else {
                heapTime.Add(context, swStep.ElapsedMilliseconds);
            }
            swStep.Reset();
            swStep.Start();
        }

        public void Watch結束計時(string context)
        {
            
            swTotal.Stop();
            swStep.Stop();

            foreach (var item in heapTime)
            {
                Logger.WriteDebug("{細項累積耗時} " + item.Value / 1000.0 + "秒 (" + _xx啟動置位 + ")"+item.Key);
            }
            string str = "{總耗時} " + swTotal.ElapsedMilliseconds / 1000.0 + "秒 " + _xx啟動置位 + "→" + context;
            _xx啟動置位 = "";
            Logger.TraceLog(str);
            swTotal.Reset();
            swStep.Reset();
            heapTime.Clear();
        }

        /// <summary>A quote-registration event, to the trace log.</summary>
        public static void Log(string context)
        {
            Logger.TraceLog(context);
        }

        /// <summary>A quote-registration reply, to the debug log.</summary>
        public static void Msg(string context)
        {
            Logger.WriteDebug(context);
        }
    }
}
