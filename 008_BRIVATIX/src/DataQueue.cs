/*
 * Wraps a generic FIFO queue so threads can add and remove items through one shared lock. Dequeue
 * reports an empty queue by returning false rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIVATIX
{
    class DataQueue<T>
    {
        private object LockObject;

        /// <summary>
        /// 5000 only presizes storage, and the queue still grows past it; the Size constructor
        /// replaces it with its own capacity.
        /// </summary>
        private Queue<T> FQueue = new Queue<T>(5000);
        public DataQueue()
        {
            this.LockObject = new object();
        }
        public DataQueue(int Size)
        {
            this.LockObject = new object();
            this.FQueue = new Queue<T>(Size);
        }

        public void Enqueue(T node)
        {
            lock (LockObject)
            {
                FQueue.Enqueue(node);
            }
        }
        /// <summary>
        /// The emptiness check and the removal share one lock, so no other thread can empty the
        /// queue between them.
        /// </summary>
        public bool Dequeue(ref T node)
        {
            lock (LockObject)
            {
                if (this.FQueue.Count <= 0)
                {
                    node = default(T);
                    return false;
                }
                else
                {
                    node = FQueue.Dequeue();
                    return true;
                }
            }
        }

        public int Count
        {
            get
            {
                return this.FQueue.Count;
            }
        }
    }
}
