using UnityEngine;

/// <summary>
/// An effect the main window loads under a parent (the parameter of the load) and removes
/// again; an effect removed while it still loads is not shown.
/// </summary>
public class LoadEffect
{
    private GameObject effectObj;
    private bool isRemoved;

    public void LoadOver(string path, Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null || isRemoved)
        {
            return;
        }
        effectObj = Object.Instantiate(obj) as GameObject;
        Transform parent = parameter as Transform;
        if (effectObj != null && parent != null)
        {
            effectObj.transform.parent = parent;
            effectObj.transform.localPosition = Vector3.zero;
            effectObj.transform.localScale = Vector3.one;
        }
    }

    public void remove()
    {
        isRemoved = true;
        if (effectObj != null)
        {
            Object.Destroy(effectObj);
            effectObj = null;
        }
    }
}
