/*
 * Each frame compares the player's pawn cell with this point's cell, and on the first frame they
 * match it queues a transfer-scene command carrying the point's map and cell.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 传送点：挂在场景里的传送点物体上，主角走进传送点的格子时请求传送一次，离开后才会再次请求。
    /// </summary>
    public class TransPointProc : MonoBehaviour
    {
        public TransPoint ts;

        private bool m_bSelfInside = false;

        void Update()
        {
            HumanPawn self = ActorsManager.Instance.SelfPawn;
            // Cells come from flooring x and z, so a pawn at x 12.7, z 5.2 stands on posx 12, posz
            // 5, and a dead pawn counts as outside.
            bool inside = ts != null && self != null && !self.IsDie
                && Mathf.FloorToInt(self.Postion.x) == ts.posx && Mathf.FloorToInt(self.Postion.z) == ts.posz;
            if (inside && !m_bSelfInside)
            {
                RequestTrans(self);
            }
            m_bSelfInside = inside;
        }

        private void RequestTrans(HumanPawn self)
        {
            OnTransScene cmd = TEngineFactory.CreateCommand(CommandType.eCmdType_TransSence) as OnTransScene;
            // When no command is made, nothing is sent, yet the flag still turns true, so there is
            // no retry until the pawn leaves.
            if (cmd == null)
            {
                return;
            }
            cmd.m_sIndex = self.Data.IndexID.ToString();
            cmd.m_sMapId = (short)ts.mMapID;
            cmd.m_sPosX = (short)ts.posx;
            cmd.m_sPosY = (short)ts.posz;
            CommandManager.GetIns().VQueueCommand(cmd);
        }
    }
}
