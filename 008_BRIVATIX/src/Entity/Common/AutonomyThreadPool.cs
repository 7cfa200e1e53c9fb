/*
 * Runs queued callbacks on dedicated threads that are created on demand, up to ThreadCount.
 * QueueUserWorkItem enqueues under a lock and signals one shared ManualResetEvent. Each worker
 * drains the queue and passes non-null results to the result callback. It then waits up to
 * threadTimeout for another signal and exits on timeout, stop or cancel. EndPool sets the stop and
 * cancel flags, wakes the workers and joins or aborts each listed thread.
 */
namespace BRIVATIX.Entity.Common {
    using System;
    using System.Collections.Generic;
    using System.Threading;

    public class AutonomyThreadPool<T> : IDisposable {
        /// <summary>
        /// Static in a generic class, so there is one total per closed type T.
        /// </summary>
        public static int TotalThreadCount = 0;
        private int threadCount;

        private ThreadPriority threadPriority = ThreadPriority.Normal; // Default take Normal.
        private TimeSpan threadTimeout = TimeSpan.FromMilliseconds(3000.0);
        private List<Thread> threadList = new List<Thread>();
        private Queue<AutonomyThreadPool<T>.WorkItem> workItemQueue = new Queue<WorkItem>();
        private AutonomyCallback<T> threadMethod;
        private WaitCallback resultMethod;
        private ManualResetEvent notify = new ManualResetEvent(false);
        private bool isStop;
        private bool isCancel;

        /// <summary>
        /// 程式功能:設定執行緒數量
        /// </summary>
        public int ThreadCount {
            get { return this.threadCount; }
            set {
                this.threadCount = value;
                // Each assignment adds value to the total, while EndPool subtracts only the
                // current threadCount once.
                AutonomyThreadPool<T>.TotalThreadCount += value;
            }
        }

        public AutonomyThreadPool(Int32 count) {
            this.ThreadCount = count;
        }

        public AutonomyThreadPool(Int32 count, AutonomyCallback<T> method) {
            this.ThreadCount = count;
            this.threadMethod = method;
        }

        public AutonomyThreadPool(Int32 count, AutonomyCallback<T> method, WaitCallback result) {
            this.ThreadCount = count;
            this.threadMethod = method;
            this.resultMethod = result;
        }

        /// <summary>
        /// The thread is listed before Start, so the worker's own removal at its end always finds
        /// it.
        /// </summary>
        private void NewThread() {
            Thread thread = new Thread(new ThreadStart(this.DoWorkerThread));
            thread.Priority = threadPriority;
            lock (this.threadList) {
                threadList.Add(thread);
            }
            thread.Start();
        }

        public Boolean QueueUserWorkItem(T date) {
            return this.QueueUserWorkItem(this.threadMethod, date);
        }

        public Boolean QueueUserWorkItem(AutonomyCallback<T> method, T date) {
            // After EndPool has set isStop, the item is refused and dropped.
            if (isStop)
                return false;
            // Checked before enqueuing: a new thread starts when none exists, or when items
            // already wait and fewer than threadCount run. With threadCount 3, one thread and 2
            // waiting items, a second thread starts.
            if (this.threadList.Count == 0 || (this.workItemQueue.Count > 0 && this.threadList.Count < this.threadCount))
                NewThread();
            lock (this.workItemQueue) {
                this.workItemQueue.Enqueue(new WorkItem(method, date));
            }
            // The event stays set until a worker resets it, so a worker reaching WaitOne later
            // still returns at once.
            notify.Set();
            return true;
        }

        public void CompleteQueue() {
            this.EndPool(false, false);
        }

        public void CancelQueue() {
            this.EndPool(true, false);
        }

        public void InterruptQueue() {
            this.EndPool(true, true);
        }

        public void EndPool(Boolean isCancelQueue, Boolean isInterruptQueue) {
            // With no threads, isStop is never set and the pool keeps accepting work.
            if (this.threadList.Count == 0) {
                return;
            }
            this.isStop = true;
            this.isCancel = isCancelQueue;
            notify.Set();
            // threadList[0] is read under the lock, but Join runs outside it, because exiting
            // workers take the same lock to remove themselves.
            do {
                Thread thread;
                lock (this.threadList) {
                    if (this.threadList.Count == 0)
                        break;
                    thread = this.threadList[0];
                }
                if (isInterruptQueue) {
                    // Abort first; Interrupt only if the thread has not ended within 100 ms.
                    thread.Abort();
                    if (!thread.Join(100)) // Sleep(100ms)
                    {
                        thread.Interrupt(); // get if any thread can not be finished. 
                    }
                } else {
                    // Without cancel, workers keep looping while items remain, so this waits for
                    // the whole queue to drain.
                    thread.Join();
                }
                lock (this.threadList) {
                    this.threadList.Remove(thread);
                }
                thread = null;
            } while (this.threadList.Count > 0);
            AutonomyThreadPool<T>.TotalThreadCount -= this.threadCount;
        }

        private void DoWorkerThread() {
            // Drains items queued before the thread started, before it ever waits on the event.
            do {
                WorkItem worker = null;
                lock (this.workItemQueue) {
                    if (this.workItemQueue.Count > 0) {
                        worker = this.workItemQueue.Dequeue();
                    }
                }
                if (worker != null) {
                    Object rtnObject = worker.Execute();
                    if (rtnObject != null && this.resultMethod != null) {
                        this.resultMethod(rtnObject);
                    }
                    // Checked after each item: the running item completes, and later items stay
                    // queued.
                    if (this.isCancel) {
                        break;
                    }
                }
            } while (this.workItemQueue.Count > 0);
            // Loops while items remain, or while not stopped and signalled within threadTimeout; a
            // timeout ends the thread.
            while (!this.isCancel && (this.workItemQueue.Count > 0 || (!isStop && notify.WaitOne(this.threadTimeout, true)))) {
                // Reset comes before the drain, so an item whose signal is cleared here is still
                // found by the queue check below.
                notify.Reset();
                do {
                    WorkItem worker = null;
                    lock (this.workItemQueue) {
                        if (this.workItemQueue.Count > 0) {
                            worker = this.workItemQueue.Dequeue();
                        }
                    }
                    if (worker != null) {
                        Object rtnObject = worker.Execute();
                        if (rtnObject != null && this.resultMethod != null) {
                            this.resultMethod(rtnObject);
                        }
                        if (this.isCancel) {
                            break;
                        }
                    }
                } while (this.workItemQueue.Count > 0);
            }
            // Keeps threadList limited to live threads for EndPool and for the thread-creation
            // test in QueueUserWorkItem.
            lock (this.threadList) {
                this.threadList.Remove(Thread.CurrentThread);
            }
        }

        /// <summary>
        /// Disposing waits for queued work, like CompleteQueue.
        /// </summary>
        public void Dispose() {
            this.CompleteQueue();
        }

        private class WorkItem {
            public AutonomyCallback<T> callback;
            public T state;

            public WorkItem(AutonomyCallback<T> callback1, T state1) {
                this.callback = callback1;
                this.state = state1;
            }

            /// <summary>
            /// Returns whatever the callback returns; only non-null results reach resultMethod.
            /// </summary>
            public Object Execute() {
                return this.callback(this.state);
            }
        }
    }
}
