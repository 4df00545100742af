using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Transform and GameObject helpers, usable as extension methods.
/// </summary>
public static class EngineExpand
{
    /// <summary>
    /// A child with this name: a direct child, or with recursive any descendant (depth first).
    /// Null if none.
    /// </summary>
    public static Transform GetChildByName(this Transform parent, string name, bool recursive = false)
    {
        if (parent == null)
        {
            return null;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
        }
        if (recursive)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform found = GetChildByName(parent.GetChild(i), name, true);
                if (found != null)
                {
                    return found;
                }
            }
        }
        return null;
    }

    public static GameObject GetChildByName(this GameObject parent, string name, bool recursive = false)
    {
        if (parent == null)
        {
            return null;
        }
        Transform child = GetChildByName(parent.transform, name, recursive);
        return child == null ? null : child.gameObject;
    }

    /// <summary>
    /// The direct children, or with recursive all descendants (depth first).
    /// </summary>
    public static Transform[] GetChildren(this Transform parent, bool recursive = false)
    {
        List<Transform> list = new List<Transform>();
        AddChildren(parent, recursive, list);
        return list.ToArray();
    }

    private static void AddChildren(Transform parent, bool recursive, List<Transform> list)
    {
        if (parent == null)
        {
            return;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            list.Add(child);
            if (recursive)
            {
                AddChildren(child, true, list);
            }
        }
    }

    /// <summary>
    /// Hangs the object under the parent at the parent's origin, unrotated and unscaled, on the
    /// parent's layer.
    /// </summary>
    public static void SetParent(this GameObject go, GameObject parent)
    {
        if (go == null)
        {
            return;
        }
        Transform trans = go.transform;
        trans.parent = parent != null ? parent.transform : null;
        if (parent != null)
        {
            go.layer = parent.layer;
        }
        Reset(trans);
    }

    public static void SetActive(this Transform trans, bool active)
    {
        if (trans != null)
        {
            trans.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Puts the object and all its descendants on the layer.
    /// </summary>
    public static void SetLayer(this Transform trans, int layer)
    {
        if (trans == null)
        {
            return;
        }
        trans.gameObject.layer = layer;
        for (int i = 0; i < trans.childCount; i++)
        {
            SetLayer(trans.GetChild(i), layer);
        }
    }

    /// <summary>
    /// Local position zero, no rotation, scale one.
    /// </summary>
    public static void Reset(this Transform trans)
    {
        if (trans == null)
        {
            return;
        }
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
    }

    /// <summary>
    /// The first such component on the object or below it; with includeInactive, inactive
    /// children are searched too.
    /// </summary>
    public static T GetComponent<T>(this GameObject go, bool includeInactive) where T : Component
    {
        T[] found = go.GetComponentsInChildren<T>(includeInactive);
        return found.Length > 0 ? found[0] : null;
    }
}
