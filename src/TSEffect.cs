using System;
using UnityEngine;

/// <summary>
/// Settings of an effect prefab: whether it follows its actor, whether it sits on the target
/// (TargObject) and faces away from the player (FromPlayerObj), the mount point it goes to, and
/// whether it removes itself after fTime seconds. destroy is raised whenever an effect goes away.
/// </summary>
public class TSEffect : MonoBehaviour
{
    public static event Action destroy;

    public bool bFollow;
    public bool bIsOnTarg;
    public bool IsFromPlayerDir;
    public bool bAutoDestory;
    public float fTime;
    public int nMountPointIndex;
    public GameObject TargObject;
    public GameObject FromPlayerObj;

    void Start()
    {
        if (bIsOnTarg && IsFromPlayerDir && FromPlayerObj != null && TargObject != null)
        {
            Vector3 dir = TargObject.transform.position - FromPlayerObj.transform.position;
            dir.y = 0f;
            if (dir != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(dir);
            }
        }
    }

    void OnDestroy()
    {
        if (destroy != null)
        {
            destroy();
        }
    }
}
