using System.Collections.Generic;

/// <summary>
/// Thin list wrapper; subclasses (delay and health bar lists) search the protected list.
/// </summary>
public class SimpleList<T>
{
    protected List<T> list = new List<T>();

    public int Count
    {
        get { return list.Count; }
    }

    public T this[int index]
    {
        get { return list[index]; }
        set { list[index] = value; }
    }

    public void Add(T item)
    {
        list.Add(item);
    }

    public bool Remove(T item)
    {
        return list.Remove(item);
    }

    public void RemoveAt(int index)
    {
        list.RemoveAt(index);
    }

    public void Clear()
    {
        list.Clear();
    }
}
