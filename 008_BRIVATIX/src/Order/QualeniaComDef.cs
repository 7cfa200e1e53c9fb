/*
 * Starts and stops a pool of order-sending worker threads that all read from one shared
 * synchronized queue. Each AddThread variant grows the parallel worker and thread arrays and
 * builds workers of its own concrete type. Each worker is bound to an order host chosen
 * round-robin and started on a new high-priority STA thread. ThreadNum counts the workers created
 * so far and marks where the next batch begins. StopThread queues one TERMINATE message for each
 * worker that is connected or waiting and signals that worker, while EndThread aborts threads
 * still running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace BRIVATIX.Order
{
    /// <summary>
    /// 下單工作執行緒(作為Client User端)
    /// </summary>
    public class QualeniaComDef
    {
        /// <summary>
        /// Shared by every worker; holds orders and TERMINATE messages. Queue is not synchronized
        /// by itself, so it is wrapped with Queue.Synchronized.
        /// </summary>
        public Queue queQualeniaCom = Queue.Synchronized(new Queue());                 // 要下單的資料佇列
        /// <summary>
        /// Count of workers already created. The constructor sizes both arrays from it while it is
        /// still 0, and each AddThread call starts filling at this index before adding its own
        /// count.
        /// </summary>
        public int ThreadNum = 0;                                                  // 執行緒數量
        public int QualeniaComSeqNo = 0;

        /// <summary>
        /// Kept in step with thdQualeniaCom: slot i holds the worker whose Process runs on thread
        /// i.
        /// </summary>
        public IQualeniaCom[] clsQualeniaCom;                                               // 送單資料存取物件
        private Thread[] thdQualeniaCom;                                                // 送單Thread
        private IQualeniaCom.CallBack thisCallBackMethod;
        private Form thisFormInvoke;                                                // _FORM
        private StreamWriter thisswLog;        
        private string[] thisOrderHosts;

        /// <summary>
        /// Starts with empty arrays. The callback, form, log and hosts given here are passed to
        /// every worker the AddThread methods create.
        /// </summary>
        public QualeniaComDef(IQualeniaCom.CallBack CallBackMethod, Form FormInvoke, StreamWriter swLog, string[] iptOrderHost)
        {
            clsQualeniaCom = new QualeniaCom[ThreadNum];
            thdQualeniaCom = new Thread[ThreadNum];                    
            thisCallBackMethod = CallBackMethod;
            thisFormInvoke = FormInvoke;
            thisswLog = swLog;
            // Needs at least one host, because the AddThread methods index it with i % Length,
            // which throws on an empty array.
            thisOrderHosts = iptOrderHost;
        }

        /// <summary>
        /// 增加Thread
        /// </summary>
        /// <param name="AddThreadNum"></param>
        public void AddThread(int AddThreadNum)
        {
            Array.Resize(ref clsQualeniaCom, ThreadNum + AddThreadNum);
            Array.Resize(ref thdQualeniaCom, ThreadNum + AddThreadNum);

            for (int i = ThreadNum; i < (ThreadNum + AddThreadNum); i++)
            {
                // Hosts are dealt round-robin by index. With 3 hosts, adding 5 workers from
                // ThreadNum 0 binds workers 0 to 4 to hosts 0, 1, 2, 0, 1. The worker's ID is its
                // index as text.
                clsQualeniaCom[i] = new QualeniaCom(i.ToString(), thisCallBackMethod, thisFormInvoke, thisswLog, thisOrderHosts[i % thisOrderHosts.Length], queQualeniaCom);
                thdQualeniaCom[i] = new Thread(new ThreadStart(clsQualeniaCom[i].Process));

                // Start runs Process at once, so earlier workers of this batch may already be
                // reading the shared queue before the loop ends.
                thdQualeniaCom[i].SetApartmentState(ApartmentState.STA);
                thdQualeniaCom[i].Priority = ThreadPriority.Highest;
                thdQualeniaCom[i].Start();
            }
            // Raised only after every new thread has started, so the next call appends after this
            // batch.
            ThreadNum += AddThreadNum;
        }

        /// <summary>
        /// 增加下單速度較快的Thread
        /// </summary>
        /// <param name="AddThreadNum"></param>
        public void AddThreadSpeedy(int AddThreadNum)
        {
            Array.Resize(ref clsQualeniaCom, ThreadNum + AddThreadNum);
            Array.Resize(ref thdQualeniaCom, ThreadNum + AddThreadNum);

            for (int i = ThreadNum; i < (ThreadNum + AddThreadNum); i++)
            {
                // Same steps as AddThread but with QualeniaComSpeedy workers. Workers of different
                // types can sit in the same arrays and share the same queue.
                clsQualeniaCom[i] = new QualeniaComSpeedy(i.ToString(), thisCallBackMethod, thisFormInvoke, thisswLog, thisOrderHosts[i % thisOrderHosts.Length], queQualeniaCom);
                thdQualeniaCom[i] = new Thread(new ThreadStart(clsQualeniaCom[i].Process));

                thdQualeniaCom[i].SetApartmentState(ApartmentState.STA);
                thdQualeniaCom[i].Priority = ThreadPriority.Highest;
                thdQualeniaCom[i].Start();
            }
            ThreadNum += AddThreadNum;
        }

        public void AddThreadSpeedyII(int AddThreadNum)
        {
            Array.Resize(ref clsQualeniaCom, ThreadNum + AddThreadNum);
            Array.Resize(ref thdQualeniaCom, ThreadNum + AddThreadNum);

            for (int i = ThreadNum; i < (ThreadNum + AddThreadNum); i++)
            {
                // Same steps again, with QualeniaComSpeedyII workers.
                clsQualeniaCom[i] = new QualeniaComSpeedyII(i.ToString(), thisCallBackMethod, thisFormInvoke, thisswLog, thisOrderHosts[i % thisOrderHosts.Length], queQualeniaCom);
                thdQualeniaCom[i] = new Thread(new ThreadStart(clsQualeniaCom[i].Process));

                thdQualeniaCom[i].SetApartmentState(ApartmentState.STA);
                thdQualeniaCom[i].Priority = ThreadPriority.Highest;
                thdQualeniaCom[i].Start();
            }
            ThreadNum += AddThreadNum;
        }

        /// <summary>
        /// 關閉Thread
        /// </summary>
        public void StopThread()
        {
            if (clsQualeniaCom != null)
            {
                // If IsConnected throws InvalidComObjectException, the exception is swallowed and
                // the loop ends, so workers after that index get no message.
                try
                {
                    for (int i = 0; i < ThreadNum; i++)
                    {
                        // A worker qualifies if it reports a connection or if its thread state is
                        // exactly WaitSleepJoin. Otherwise nothing is queued for it.
                        if (((clsQualeniaCom[i] != null) && (clsQualeniaCom[i].IsConnected() == true))
                            ||
                            ((thdQualeniaCom[i] != null) && (thdQualeniaCom[i].ThreadState == System.Threading.ThreadState.WaitSleepJoin)))
                        {
                            // The message is not addressed to worker i: it joins the shared queue
                            // every worker was given. Worker i's event is then set to wake it.
                            queQualeniaCom.Enqueue("TERMINATE");
                            clsQualeniaCom[i].Set();
                        }
                    }
                }
                catch (System.Runtime.InteropServices.InvalidComObjectException)
                {
                }                
            }
        }

        /// <summary>
        /// Aborts every thread not already Aborted or Stopped, without going through the queue or
        /// the workers' events.
        /// </summary>
        public void EndThread()
        {
            if (clsQualeniaCom != null)
            {
                for (int i = 0; i < ThreadNum; i++)
                {
                    if ((thdQualeniaCom[i] != null) &&
                        (thdQualeniaCom[i].ThreadState != System.Threading.ThreadState.Aborted) &&
                        (thdQualeniaCom[i].ThreadState != System.Threading.ThreadState.Stopped))
                    {
                        thdQualeniaCom[i].Abort();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Base for the worker types. Process is the thread body, and IsConnected feeds StopThread's
    /// check.
    /// </summary>
    public abstract class IQualeniaCom
    {
        // delegate 回傳函式
        public delegate void CallBack(YOrder Order);

        /// <summary>
        /// Null in the base class, and Set calls arEvent.Set directly, so a subclass has to create
        /// the event before Set is called.
        /// </summary>
        protected AutoResetEvent arEvent = null;                                    // Thread Event
        protected string thisThreadID;        
        protected CallBack thisCallBackMethod;
        protected Form thisFormInvoke;                                              // _FORM
        protected StreamWriter thisswLog;
        protected string thisOrderHost;
        protected Queue thisQueue;
        protected string MyIpAddress;
        public abstract void Process();
        public abstract bool IsConnected();

        public virtual void Set()
        {
            arEvent.Set();
        }

        protected IQualeniaCom()
        { 
        }
    }
}
