using System.Collections.Generic;

/// <summary>
/// Queue shared between threads (loader and network threads enqueue, the main thread dequeues);
/// every operation takes the same lock.
/// </summary>
public class SafeQueue<T>
{
    private readonly Queue<T> queue = new Queue<T>();

    public int Count
    {
        get
        {
            lock (queue)
            {
                return queue.Count;
            }
        }
    }

    public void Enqueue(T item)
    {
        lock (queue)
        {
            queue.Enqueue(item);
        }
    }

    /// <summary>
    /// Returns default(T) when the queue is empty.
    /// </summary>
    public T Dequeue()
    {
        lock (queue)
        {
            if (queue.Count == 0)
            {
                return default(T);
            }
            return queue.Dequeue();
        }
    }
}
