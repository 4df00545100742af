using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks a sprite whose icon is loaded later: IconManager sets hasSet once the icon's atlas is
/// in place. AddCallBack runs an action at once when the icon is set, otherwise when it gets set.
/// </summary>
public class UISpriteObject : MonoBehaviour
{
    public bool hasSet;
    private List<Action> callBacks = new List<Action>();

    public void AddCallBack(Action callBack)
    {
        if (hasSet)
        {
            callBack();
            return;
        }
        callBacks.Add(callBack);
    }

    private void Update()
    {
        if (!hasSet || callBacks.Count == 0)
        {
            return;
        }
        List<Action> list = new List<Action>(callBacks);
        callBacks.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            list[i]();
        }
    }
}
