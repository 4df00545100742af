using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;

/// <summary>
/// Pools plain script objects (actor modules, states, spirit data) under a key. Main adds it to
/// the "poolManager" object at start; Store resets an IResetable before keeping it.
/// </summary>
public class ScriptsPoolManager : MonoBehaviour
{
    private static ScriptsPoolManager instance = null;

    private readonly Dictionary<string, Stack<object>> pools = new Dictionary<string, Stack<object>>();

    public static ScriptsPoolManager Instance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// A stored object of this key, or a new one when the pool is empty.
    /// </summary>
    public T GetObject<T>(string key) where T : class, new()
    {
        Stack<object> pool;
        if (pools.TryGetValue(key, out pool))
        {
            while (pool.Count > 0)
            {
                T item = pool.Pop() as T;
                if (item != null)
                {
                    return item;
                }
            }
        }
        return new T();
    }

    public void Store<T>(T obj, string key) where T : class
    {
        if (obj == null)
        {
            return;
        }
        Stack<object> pool;
        if (!pools.TryGetValue(key, out pool))
        {
            pool = new Stack<object>();
            pools.Add(key, pool);
        }
        if (pool.Contains(obj))
        {
            return;
        }
        IResetable resetable = obj as IResetable;
        if (resetable != null)
        {
            resetable.ResetPoolItem();
        }
        pool.Push(obj);
    }
}
