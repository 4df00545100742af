using UnityEngine;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A sprite died (dieorlive 0) or came back to life (1) at pos, as Recevie11012 reads it.
    /// </summary>
    public class Command_SpriteDeath : CommandSys
    {
        public int id;
        public byte dieorlive;
        /// <summary>
        /// The tile centre where a revived sprite stands.
        /// </summary>
        public Vector3 pos = new Vector3();
    }
}
