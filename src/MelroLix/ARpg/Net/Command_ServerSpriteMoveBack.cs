using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A sprite's move as Recevie11106 reads it: Data.Type and Data.IndexID name the sprite,
    /// walktype says which of the other fields are set (the same codes as the path block of
    /// Recevie11201, plus Dash).
    /// </summary>
    public class Command_ServerSpriteMoveBack : CommandSys
    {
        public enum WalkType
        {
            Jump = 0,
            Walk = 1,
            MoveTo = 2,
            Dash = 3,
            Fly = 4,
            FlyWithoutArrivedMoveBack = 5,
        }

        public byte walktype;
        /// <summary>
        /// 精灵信息: Type, IndexID and, for Walk, m_path
        /// </summary>
        private SpiritInfo m_iSpiritInfo = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
        public SpiritInfo Data
        {
            get { return m_iSpiritInfo; }
            set { m_iSpiritInfo = value; }
        }
        /// <summary>
        /// Jump and MoveTo: tile centres; Dash: endpos only.
        /// </summary>
        public Vector3 startpos = new Vector3();
        public Vector3 endpos = new Vector3();
        /// <summary>
        /// Fly: the server speed (25 a unit), the mount id and the points (x, height, z).
        /// </summary>
        public short flyMountSpeed;
        public string flyMountId;
        public List<Vector3> list_points = new List<Vector3>();
        /// <summary>
        /// FlyWithoutArrivedMoveBack: the horizontal direction.
        /// </summary>
        public Vector3 _currDirNormalize = new Vector3();
    }
}
