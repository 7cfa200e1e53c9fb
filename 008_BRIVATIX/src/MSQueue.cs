namespace BRIVATIX
{
    public class MSQueue<T>
    {
        // Lockless Queue Implementation
        private class node_t
        {
            public T value;
            public pointer_t next;

            // Sentinel Node Constructor
            public node_t()
            {
                // nothing to do...
            }
        }

        // combined pointer + count (to prevent the A-B-A problem)
        private struct pointer_t
        {
            public long count; // the count is used to uniquely identify a pointer... kind of a timestamp
            public node_t ptr;

            public pointer_t(pointer_t p)
            {
                this.ptr = p.ptr;
                this.count = p.count;
            }


            public pointer_t(node_t node, long c)
            {
                this.ptr = node;
                this.count = c;
            }
        }


        // Data Member
        pointer_t Head;
        pointer_t Tail;

        // Constructor
        public MSQueue()
        {
            // Sentinel Node !!!!!
            node_t node = new node_t();
            // Head and Tail start on the same empty sentinel node, so the first real value always
            // lives in Head.ptr.next and the sentinel's value is never returned.
            this.Head.ptr = this.Tail.ptr = node;
        }

        // atomic compare and exchange function
        bool CAS(ref pointer_t destination, pointer_t compared, pointer_t exchange)
        {
            // Only ptr is compared and swapped atomically; count is written afterwards in a
            // separate step, so the two fields do not change as one unit.
            if (compared.ptr == System.Threading.Interlocked.CompareExchange(ref destination.ptr, exchange.ptr, compared.ptr))
            {
                System.Threading.Interlocked.Exchange(ref destination.count, exchange.count);
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Returns false when the queue is empty.
        /// </summary>
        public bool Dequeue(ref T t)
        {
            bool loop = true;
            while (loop)
            {
                pointer_t head = this.Head;
                pointer_t tail = this.Tail;
                pointer_t next = head.ptr.next;

                // is the Queue being changed ???
                if (head.count == this.Head.count && head.ptr == this.Head.ptr)
                {
                    // is it empty ???
                    if (head.ptr == tail.ptr)
                    {
                        // empty !!!
                        if (next.ptr == null)
                            return false; // empty queue !!!

                        // help unsuccessful enqueue operation
                        this.CAS(ref this.Tail, tail, new pointer_t(next.ptr, tail.count + 1));
                    }
                    else
                    {
                        // normal case
                        t = next.ptr.value; // read value first ...
                        // The value was read before Head moves, because once Head advances,
                        // another dequeuer can move past this node. If the CAS fails, the loop
                        // repeats and t is overwritten by the next attempt.
                        if (this.CAS(ref this.Head, head, new pointer_t(next.ptr, head.count + 1)))
                            loop = false; // successfully get the object... don't need to retry
                    }
                }
            }

            // This is reached only after a successful Head CAS. On an empty queue the method
            // returns false instead.
            return true;
        }

        /// <summary>
        /// Retries until the new node is linked after the last node. It never blocks.
        /// </summary>
        public void Enqueue(T t)
        {
            node_t node = new node_t();
            node.value = t; // assign the object into a new dequeue node
            for (bool loop = true; loop; )
            {
                pointer_t tail = this.Tail;
                pointer_t next = tail.ptr.next;

                // Re-reading Tail checks that tail and next came from one consistent snapshot. If
                // they did not, the loop starts over.
                if (tail.count == this.Tail.count && tail.ptr == this.Tail.ptr)
                {
                    // A null next means tail really is the last node. Otherwise Tail is lagging
                    // and gets swung forward before retrying.
                    if (next.ptr == null)
                    {
                        // it is the last node... so now link my node into the queue
                        if (this.CAS(ref tail.ptr.next, next, new pointer_t(node, next.count + 1)))
                            loop = false; // successfully insert my node... don't need to retry...
                    }
                    else
                    {
                        // somebody already appended a node at here...
                        this.CAS(ref this.Tail, tail, new pointer_t(next.ptr, tail.count + 1)); // Swing Tail to next node
                    }
                }
            }
        }
    }
}
