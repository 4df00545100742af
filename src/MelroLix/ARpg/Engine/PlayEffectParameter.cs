using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Where and how an effect being loaded is to be placed: the mount point object, how long it
    /// lives, the mount point type, whether it stays bound to the mount point, and its slot
    /// (-1 for none).
    /// </summary>
    public class PlayEffectParameter
    {
        public GameObject aMountObject;
        public float fDestroyTime;
        public int nMountPointType;
        public bool bBinding;
        public int nIndex;

        public PlayEffectParameter(GameObject aMountObject, float fDestroyTime, int nMountPointType, bool bBinding, int nIndex)
        {
            this.aMountObject = aMountObject;
            this.fDestroyTime = fDestroyTime;
            this.nMountPointType = nMountPointType;
            this.bBinding = bBinding;
            this.nIndex = nIndex;
        }
    }
}
