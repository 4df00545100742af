using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// Logic class of a window. Its manager creates it after the prefab has loaded, calls Init with
/// the window's data class and ticks it while it is in the manager's open window list.
/// </summary>
public class UIWindow : TBaseClass
{
    /// <summary>
    /// Children the window keeps hidden, usually copied from the data class before Init.
    /// </summary>
    public Transform[] hideChildren;

    /// <summary>
    /// Set by a window before Init; the window itself clears it once the first open is done.
    /// </summary>
    public bool firstOpen;

    public UIWindow()
    {
    }

    /// <summary>
    /// Runs VInit, hides hideChildren, hooks the listeners and opens the window. A window stores
    /// its data before calling this, since VInit, AddListenerEvent and Open read it.
    /// </summary>
    public virtual void Init()
    {
        VInit();
        if (hideChildren != null)
        {
            for (int i = 0; i < hideChildren.Length; i++)
            {
                if (hideChildren[i] != null)
                {
                    hideChildren[i].gameObject.SetActive(false);
                }
            }
        }
        AddListenerEvent();
        Open(false);
    }

    public virtual void Init(Window data)
    {
        Init();
    }

    public virtual void AddListenerEvent()
    {
    }

    public virtual void Open(bool byuser)
    {
    }

    public virtual void Close(bool byuser)
    {
    }

    /// <summary>
    /// Drops the references the window holds; its manager calls this after closing it.
    /// </summary>
    public virtual void Clean()
    {
        hideChildren = null;
    }

    // Windows copy and remove their widgets with Unity's object functions, called unqualified.
    protected static UnityEngine.Object Instantiate(UnityEngine.Object original)
    {
        return UnityEngine.Object.Instantiate(original);
    }

    protected static void Destroy(UnityEngine.Object obj)
    {
        UnityEngine.Object.Destroy(obj);
    }

    protected static void Destroy(UnityEngine.Object obj, float t)
    {
        UnityEngine.Object.Destroy(obj, t);
    }

    protected static void DestroyImmediate(UnityEngine.Object obj)
    {
        UnityEngine.Object.DestroyImmediate(obj);
    }
}
