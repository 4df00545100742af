/*
 * Carries a player or partner entering view (message 11201): Data gets the SpiritInfo fields and
 * any grid path, the other fields the movement data chosen by walktype.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
namespace MelroLix.ARpg.Net
{
    public class Command_PlayerEnterView : CommandSys
    {
        public byte walktype = 0;
        public byte havepath = 0;
        public byte dir = 0;
        public bool isShadowPlayer;
        public bool isShowInUI;
        /// <summary>
        /// 角色信息
        /// </summary>
        private SpiritInfo m_iSpiritInfo = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
        public SpiritInfo Data
        {
            get { return m_iSpiritInfo; }
            set { m_iSpiritInfo = value; }
        }

        /// <summary>
        /// Set only for walk types 0 and 2; flypoints is filled for type 4 and dirNormalize's x and
        /// z for type 5.
        /// </summary>
        public Vector3 startpos = new Vector3();
        public Vector3 endpos = new Vector3();
        public Vector3 dirNormalize = new Vector3();
        public List<Vector3> flypoints = new List<Vector3>();
    }
}
