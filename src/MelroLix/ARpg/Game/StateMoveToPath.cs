/*
 * Walks a pawn along a node path from the server, using the move helpers of BaseStateMove, and
 * idles it at the end.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 按服务器给的路径移动（其他玩家、怪物等），走完后回到待机。
    /// </summary>
    public class StateMoveToPath : BaseStateMove
    {
        public StateMoveToPath()
        {
            eStateType = Pawn_State_Type.ePawnState_MoveToPath;
        }

        /// <summary>
        /// The nodes are copied, so a list the sender reuses does not change the walk.
        /// </summary>
        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            if (!base.VEnterState(stateDataPtr))
                return false;

            MoveToPathStateData data = stateDataPtr as MoveToPathStateData;
            List<Node> nodeList = null;
            if (data != null && data.MoveToPathEnterParams != null)
            {
                nodeList = data.MoveToPathEnterParams.nodeList;
            }
            // A missing or empty path clears any old one and refuses entry.
            if (nodeList == null || nodeList.Count == 0)
            {
                ClearPath();
                return false;
            }
            SetNodePath(nodeList, Vector3.zero, false);
            if (m_ltWayPoint.Count == 0)
            {
                // A one-node path only places the pawn in that cell.
                m_ltWayPoint.Add(PathFindingHelp.GetInst().NodeToVector3(nodeList[0]));
            }
            ControllerPawn.CrossFade(PawnAnimationName.ANI_WALK, WrapMode.Loop, WALK_CROSSFADE_TIME);
            return true;
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            // The pawn idles on the tick where MovePath returns true.
            if (MovePath(deltaTime))
            {
                ControllerPawn.Idle();
            }
        }
    }
}
