using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    public delegate void OnRegistResourceLoaded();
    public delegate void OnMoudleLoaded();
    public delegate void OnEffectLoad(string strAniName);
    public delegate void OnSpriteAniEvent(string strAniName, int nIndex);
    public delegate void LoadResObjOk(bool bSucceed,ResObj iResObj, object parameter); 
    public delegate void LoadResourceSucceed(int nSpriteType);
    public delegate void UpdateProgress(float progress);

    /// <summary>
    /// UNLOAD_SUCESS is 0, so an UnLoadState that was never assigned already reads as "ok to
    /// unload".
    /// </summary>
    public enum UnLoadState
    {
        UNLOAD_SUCESS = 0, // which is ok to unload
        UNLOAD_HAS_REF,  //not to unload,and it has the reference entity
        UNLOAD_LATE,   // resobj will unload late ,for which its reference entity not addready
    }

    /// <summary>
    /// Members start at 1, so zero or a default TMODULE_TYPE matches no module type.
    /// </summary>
    public enum TMODULE_TYPE
    {
        E_BODY    = 0x0001, // body type  
        E_WEAPON = 0x0002, // weapon type
        E_MOUNT  = 0x0003, // mount type
        E_WING   = 0x0004, // wing type 
    }
}
