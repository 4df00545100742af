using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Marks a node of a model as a mount point of some type (head, hand, chest...), where
    /// effects of that mount point type are placed.
    /// </summary>
    public class TSSpriteMountPointType : MonoBehaviour
    {
        public int eMountPointType;
    }
}
