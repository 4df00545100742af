using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of reusable UI objects (fly tips, notices, health bars) under a key. Recycled objects are
/// hidden and handed out again by GetFreeItem. On a scene change UnloadAllFree destroys the free
/// ones, except those recycled as cross-scene.
/// </summary>
public class GOPool
{
    private static GOPool instance = null;

    private class FreeItem
    {
        public PoolItem item;
        public bool crossScene;
    }

    private readonly Dictionary<string, List<FreeItem>> freeItems = new Dictionary<string, List<FreeItem>>();

    public static GOPool Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GOPool();
            }
            return instance;
        }
    }

    /// <summary>
    /// A free object of this key, taken out of the pool, or null when there is none.
    /// </summary>
    public PoolItem GetFreeItem(string key)
    {
        List<FreeItem> list;
        if (!freeItems.TryGetValue(key, out list))
        {
            return null;
        }
        while (list.Count > 0)
        {
            FreeItem free = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            // Objects destroyed while they waited (with their parent window) are skipped.
            if (free.item.gb != null)
            {
                return free.item;
            }
        }
        return null;
    }

    /// <summary>
    /// Hides the object and keeps it for reuse under the key.
    /// </summary>
    public void RecycleItem(string key, GameObject go, bool crossScene)
    {
        if (go == null)
        {
            return;
        }
        List<FreeItem> list;
        if (!freeItems.TryGetValue(key, out list))
        {
            list = new List<FreeItem>();
            freeItems.Add(key, list);
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].item.gb == go)
            {
                return;
            }
        }
        go.SetActive(false);
        FreeItem free = new FreeItem();
        free.item = new PoolItem();
        free.item.gb = go;
        free.crossScene = crossScene;
        list.Add(free);
    }

    /// <summary>
    /// Destroys the free objects that were not recycled as cross-scene.
    /// </summary>
    public void UnloadAllFree()
    {
        foreach (List<FreeItem> list in freeItems.Values)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (!list[i].crossScene)
                {
                    if (list[i].item.gb != null)
                    {
                        Object.Destroy(list[i].item.gb);
                    }
                    list.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Drops entries whose object was destroyed elsewhere.
    /// </summary>
    public void VTick(float deltaTime)
    {
        foreach (List<FreeItem> list in freeItems.Values)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].item.gb == null)
                {
                    list.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Stops the fly tip's tweens and restores its scale and alpha, so a reused tip starts clean.
    /// </summary>
    public static void ResetFlytip(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        UITweener[] tweens = go.GetComponents<UITweener>();
        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].enabled = false;
        }
        go.transform.localScale = Vector3.one;
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = 1f;
        }
    }
}
