/*
 * A bounded FIFO queue guarded by a single monitor. Enqueue blocks while full and Dequeue while
 * empty. Null items are accepted.
 */
using System.Collections.Generic;
using System.Threading;

namespace IxteTo
{
    /// <summary>
    /// A bounded first-in first-out queue between threads: Enqueue waits while it is full, Dequeue
    /// while it is empty.
    /// </summary>
    public class BlockingQueue
    {
        readonly Queue<object> m_queue = new Queue<object>();
        readonly int m_capacity;

        public BlockingQueue(int capacity)
        {
            m_capacity = capacity;
        }

        public void Enqueue(object item)
        {
            lock (m_queue)
            {
                // The condition is rechecked in a loop because PulseAll wakes every waiter and
                // another may take the slot first.
                while (m_queue.Count >= m_capacity)
                    Monitor.Wait(m_queue);
                m_queue.Enqueue(item);
                // Wakes both waiting readers and waiting writers, since they share one monitor.
                Monitor.PulseAll(m_queue);
            }
        }

        public object Dequeue()
        {
            lock (m_queue)
            {
                while (m_queue.Count == 0)
                    Monitor.Wait(m_queue);
                var item = m_queue.Dequeue();
                Monitor.PulseAll(m_queue);
                return item;
            }
        }

        public void Clear()
        {
            lock (m_queue)
            {
                m_queue.Clear();
                // Wakes writers blocked on a full queue.
                Monitor.PulseAll(m_queue);
            }
        }
    }
}
