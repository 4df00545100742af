/*
 * Walks a pawn through an ordered list of world waypoints, m_nWayIndex marking the next one.
 * SetNodePath and SetLinePath fill that list, and SetNodePath also keeps the grid cells in
 * m_ltNode. Callers set a path first, then call SendMoveToServer, then call MovePath each frame
 * until it returns true. ClearPath resets the cells, the waypoints and the index together, and
 * runs on every path set, on VStop and on pool reset.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 移动类状态的基类：沿一串路点贴地行走，记录当前路径（寻路得到的格子路径，直线行走时为空），
    /// 主角的移动同步给服务器。
    /// </summary>
    public class BaseStateMove : StateBase
    {
        protected const float WALK_CROSSFADE_TIME = 0.3f;

        /// <summary>
        /// Cells of the current path as Node (cell * 10); empty while walking a straight line.
        /// </summary>
        protected List<Node> m_ltNode = new List<Node>();
        /// <summary>
        /// World points still to walk through, in order; m_nWayIndex is the next one.
        /// </summary>
        protected List<Vector3> m_ltWayPoint = new List<Vector3>();
        /// <summary>
        /// The waypoint index equals m_ltWayPoint.Count once the walk is finished.
        /// </summary>
        protected int m_nWayIndex;

        /// <summary>
        /// 当前的路径点
        /// </summary>
        public object[] GetCurrNodeList()
        {
            // ToArray returns a copy, so the caller's array does not change when the path is
            // cleared.
            return m_ltNode.ToArray();
        }

        /// <summary>
        /// 移动速度（米/秒）
        /// </summary>
        protected virtual float MoveSpeed
        {
            // Read every frame by MovePath, so a speed change takes effect in the middle of a
            // walk.
            get { return ControllerPawn.Data.fMoveSpeed; }
        }

        protected void ClearPath()
        {
            m_ltNode.Clear();
            m_ltWayPoint.Clear();
            m_nWayIndex = 0;
        }

        /// <summary>
        /// Walks the cells of a path: the first cell is where the pawn stands, so walking starts
        /// at the second one; the last cell is replaced by aimPos when it lies in that cell.
        /// </summary>
        protected void SetNodePath(List<Node> nodeList, Vector3 aimPos, bool useAimPos)
        {
            ClearPath();
            // A null list leaves an empty path, which MovePath reports as finished at once.
            if (nodeList == null)
            {
                return;
            }
            m_ltNode.AddRange(nodeList);
            // Starting at index 1 skips the cell the pawn stands on, so 3 nodes give 2 waypoints.
            for (int i = 1; i < m_ltNode.Count; i++)
            {
                m_ltWayPoint.Add(PathFindingHelp.GetInst().NodeToVector3(m_ltNode[i]));
            }
            if (useAimPos)
            {
                // A one-node path has no waypoints, so aimPos is added as the only one; with
                // useAimPos false that path stays empty.
                if (m_ltWayPoint.Count > 0)
                {
                    m_ltWayPoint[m_ltWayPoint.Count - 1] = aimPos;
                }
                else
                {
                    m_ltWayPoint.Add(aimPos);
                }
            }
        }

        /// <summary>
        /// 直线走到目标点
        /// </summary>
        protected void SetLinePath(Vector3 aimPos)
        {
            ClearPath();
            m_ltWayPoint.Add(aimPos);
        }

        /// <summary>
        /// 沿路点走一帧，返回是否已走到最后一个路点
        /// </summary>
        protected bool MovePath(float deltaTime)
        {
            // An empty or finished path reports done without moving the pawn.
            if (m_nWayIndex >= m_ltWayPoint.Count)
            {
                return true;
            }
            Vector3 pos = ControllerPawn.Postion;
            float step = MoveSpeed * deltaTime;
            // Leftover step carries on to the next waypoint, so corners don't cost time. At speed
            // 5 and deltaTime 0.2 the step is 1; a waypoint 0.4 away is reached and 0.6 goes
            // toward the next.
            while (step > 0f && m_nWayIndex < m_ltWayPoint.Count)
            {
                Vector3 target = m_ltWayPoint[m_nWayIndex];
                // Only x and z count for distance; height is left to the ground step below.
                Vector2 offset = new Vector2(target.x - pos.x, target.z - pos.z);
                float dist = offset.magnitude;
                // This branch also takes a repeated waypoint at distance 0, so the division below
                // never divides by zero.
                if (dist <= step)
                {
                    pos.x = target.x;
                    pos.z = target.z;
                    step -= dist;
                    m_nWayIndex++;
                }
                else
                {
                    pos.x += offset.x / dist * step;
                    pos.z += offset.y / dist * step;
                    step = 0f;
                }
            }
            // The pawn turns to the next waypoint only while one is left.
            if (m_nWayIndex < m_ltWayPoint.Count && ControllerPawn.ActorModule != null)
            {
                ControllerPawn.ActorModule.FaceTo(m_ltWayPoint[m_nWayIndex]);
            }
            // The new x and z go through TTools with the ACT_GROUND layer before they are set,
            // following the class's ground walk.
            ControllerPawn.Postion = TTools.IsHitSomeThingInSceneByLayerReturnPos(pos, SceneLayer.ACT_GROUND);
            return m_nWayIndex >= m_ltWayPoint.Count;
        }

        /// <summary>
        /// 主角开始一段行走时告诉服务器：有格子路径时发路径，否则发直线。
        /// </summary>
        protected void SendMoveToServer(Vector3 startPos, Vector3 endPos)
        {
            // Only the player's own pawn reports its movement.
            if (!ControllerPawn.IsSelf)
            {
                return;
            }
            Send_MovePath cmd = (Send_MovePath)TEngineFactory.CreateCommand(CommandType.eCmdType_SendMoveTo);
            // Without a command nothing is sent, but the local walk goes on.
            if (cmd == null)
            {
                return;
            }
            // More than one node sends the cell path; a line walk has no nodes and gets a plain
            // move. The list is copied, so a later ClearPath does not empty the command.
            if (m_ltNode.Count > 1)
            {
                cmd.moveType = ENUM_SPRITE_MOVETYPE.MOVETYPE_PATH;
                cmd.pathNodeList = new List<Node>(m_ltNode);
            }
            else
            {
                cmd.moveType = ENUM_SPRITE_MOVETYPE.MOVETYPE_MOVE;
            }
            // The server gets x and z only.
            cmd.vStart = new Vector2(startPos.x, startPos.z);
            cmd.vEnd = new Vector2(endPos.x, endPos.z);
            CommandManager.GetIns().VQueueCommand(cmd);
        }

        public override void VStop()
        {
            base.VStop();
            ClearPath();
        }

        public override void ResetPoolItem()
        {
            base.ResetPoolItem();
            ClearPath();
        }
    }
}
