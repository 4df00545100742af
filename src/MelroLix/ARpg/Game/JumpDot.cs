using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A jump point of the scene: jumptag is where the jump lands.
    /// </summary>
    public class JumpDot : MonoBehaviour
    {
        public Transform jumptag;
    }
}
