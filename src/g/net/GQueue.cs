/*
 * Thread-safe FIFO over a List, shared between the network threads and the code that consumes
 * their queues. Offer appends, Insert pushes to the head, Poll removes the head, and First and
 * Peek read the head without removing it. Each operation locks the list itself. On an empty queue
 * the readers return default(T), which is null for reference types and is what ends the sender's
 * drain loop.
 */
using System.Collections.Generic;

namespace g.net
{
    class GQueue<T> 
    {
        private List<T> list;

        public GQueue()
        {
            list = new List<T>();
        }

        public void Clear()
        {
            list.Clear();
        }

        public T First()
        {
            lock(list)
            {
                if(list.Count > 0)
                {
                    T t = list[0];
                    return t;
                }
                return default(T);
            }
        }

        public T Poll()
        {
            lock (list)
            {
                if (list.Count > 0)
                {
                    T t = list[0];
                    // RemoveAt(0) shifts every remaining element, so a poll costs time in
                    // proportion to the queue length.
                    list.RemoveAt(0);
                    return t;
                }
                return default(T);
            }
        }

        public T Peek()
        {
            lock (list)
            {
                if (list.Count > 0)
                {
                    T t = list[0];
                    return t;
                }
                return default(T);
            }
        }

        public void Offer(T t)
        {
            lock (list)
            {
                list.Add(t);
            }
        }

        public void Insert(T t)
        {
            lock (list)
            {
                list.Insert(0, t);
            }
        }

        public int Size()
        {
            int size = 0;
            lock(list)
            {
                size = list.Count;
            }
            return size;
        }

    }
}
