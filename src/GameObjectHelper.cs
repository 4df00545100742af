/*
 * Extension methods for GameObject and Transform that broadcast an unload message, reparent with
 * captured world values, and hide objects by moving them far away instead of deactivating them.
 * SetActive_Extend keeps one static position table shared by all objects.
 */
using System.Collections.Generic;
using UnityEngine;
using ZLib;

public static class GameObjectHelper
{
    static Vector3 hidePosition = new Vector3(100000, 100000, 100000);
    /// <summary>
    /// Maps each object to the localPosition it had on its first SetActive_Extend call; entries are
    /// never removed here, so every later restore uses that first position.
    /// </summary>
    static Dictionary<GameObject, Vector3> dd = new Dictionary<GameObject, Vector3>();
    /// <summary>
    /// 要求脚本要有"UnloadAssetByMsg"
    /// </summary>
    /// <param name="go"></param>
    public static void SendUnloadMSG(this GameObject go)
    {
        go.BroadcastMessage("UnloadAssetByMsg", null, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// false moves the object to hidePosition but leaves it active, while true restores the
    /// recorded position and activates the object if needed. On the very first call with true, an
    /// already active object is only recorded, not moved.
    /// </summary>
    public static void SetActive_Extend(this GameObject go, bool b)
    {
        if (b)
        { 
            if (!dd.ContainsKey(go))//如果是第一次进入SetActive_Extend
            {
                dd[go] = go.transform.localPosition;
                if (go.activeSelf || go.activeInHierarchy)
                {
                    return;
                }
                go.SetActive(b);
            }
            else
            {
                if (!go.activeSelf)
                {
                    go.SetActive(b);
                }
                go.transform.localPosition = dd[go];
            }
        }
        else
        {
            if (!dd.ContainsKey(go))
            {

                dd[go] = go.transform.localPosition;
               
            }

            go.transform.localPosition = hidePosition;
        }
    }

    /// <summary>
    /// Saves world position, rotation and lossy scale, then writes them back as local values under
    /// the new parent. World placement is kept only when the parent has an identity transform: with
    /// the parent at (10,0,0), a world position of (1,0,0) becomes (11,0,0).
    /// </summary>
    public static void SetParent_Tran(this Transform __ts, Transform __parent)
    {
        Vector3 pos = __ts.position;
        Quaternion rot = __ts.rotation;
        Vector3 vs3 = __ts.lossyScale;
        __ts.parent = __parent;
        __ts.localScale = vs3;
        __ts.localPosition = pos;
        __ts.localRotation = rot;
    }
    public static void SetParent_GO(this GameObject __go, GameObject __parent)
    {
        SetParent_Tran(__go.transform, __parent.transform);
    }

}
