using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Put on an actor's hit collider: which actor (IndexID) of which sprite type was touched.
    /// </summary>
    public class SpriteProperties : MonoBehaviour
    {
        public int ID;
        public int eType;
    }
}
