using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tells when its mesh is ready to be drawn on (after its first Start): a callback added before
/// that waits, one added after runs at once.
/// </summary>
public class MeshRendererObject : MonoBehaviour
{
    private List<Action> callBacks = new List<Action>();
    private bool isReady;

    public void AddCallBack(Action callBack)
    {
        if (isReady)
        {
            callBack();
        }
        else
        {
            callBacks.Add(callBack);
        }
    }

    void Start()
    {
        isReady = true;
        for (int i = 0; i < callBacks.Count; i++)
        {
            callBacks[i]();
        }
        callBacks.Clear();
    }
}
