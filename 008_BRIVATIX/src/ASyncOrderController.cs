using System;
using System.Collections.Generic;
using System.Threading;

namespace BRIVATIX
{
    /// <summary>
    /// The requests sent to the order gateway without waiting for the reply (asynchronous
    /// ordering), keyed by their UserDefineData until the reply removes them. A thread looks at
    /// them every 3 s and logs, then drops, a request still without a reply after 40 s.
    /// </summary>
    public class ASyncOrderController
    {
        public Dictionary<string, SendOrdeInfo> OrderList = new Dictionary<string, SendOrdeInfo>();

        Thread CheckTimeOutThread;
        volatile bool isRunning = true;

        public ASyncOrderController()
        {
            CheckTimeOutThread = new Thread(CheckTimeOut);
            CheckTimeOutThread.IsBackground = true;
            CheckTimeOutThread.Start();
        }

        void CheckTimeOut()
        {
            while (isRunning)
            {
                List<KeyValuePair<string, SendOrdeInfo>> items;
                lock (OrderList)
                {
                    items = new List<KeyValuePair<string, SendOrdeInfo>>(OrderList);
                }
                foreach (KeyValuePair<string, SendOrdeInfo> item in items)
                {
                    if (item.Value != null && item.Value.StopWatchCOM.ElapsedMilliseconds > 40000)
                    {
                        Logger.TraceLog("[ASyncOrderController] 委託逾時 " + item.Key + " " + item.Value.BeginTime);
                        lock (OrderList)
                        {
                            OrderList.Remove(item.Key);
                        }
                    }
                }
                Thread.Sleep(3000);
            }
        }

        /// <summary>Ends the time-out thread (the program is closing).</summary>
        public void StopASyncThread()
        {
            isRunning = false;
            if (CheckTimeOutThread != null && CheckTimeOutThread.IsAlive && !CheckTimeOutThread.Join(3000))
            {
                CheckTimeOutThread.Interrupt();
            }
        }
    }
}
