/*
 * Finds a route for navigation and walks it. StartNavi works out the real target: aimPos, or a
 * transfer point when the goal is on another map. It then builds a straight or grid path through
 * BaseStateMove, reports it to the server and draws it on the open map window. VTick advances the
 * path each frame through MovePath while m_bNaviOK is set, and calls OnPathComplete once at the
 * end. VStop and ResetPoolItem clear the flag so a stopped or pooled state does not keep walking.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 导航状态基类：StartNavi 寻路到目标（目标在别的地图时先走到通往那张地图的传送点），
    /// 每帧沿路径走，走到后 OnPathComplete。
    /// </summary>
    public class BaseNaviState : BaseStateMove
    {
        /// <summary>
        /// Set by StartNavi: true while there is a path to walk.
        /// </summary>
        protected bool m_bNaviOK = false;

        /// <summary>
        /// 开始导航，找不到路径返回false
        /// </summary>
        protected bool StartNavi(Vector3 aimPos, int mapId = -1)
        {
            // Clear the old path and flag first, so a failed StartNavi leaves nothing for VTick to
            // walk.
            ClearPath();
            m_bNaviOK = false;

            Vector3 target = aimPos;
            // The target changes only when a map id is given, the current map is known and the ids
            // differ; mapId -1 or the same map walks straight to aimPos.
            if (mapId != -1 && TableManager.curMap != null && mapId != TableManager.curMap.mID)
            {
                TransPoint trans = FindTransPointToMap(TableManager.curMap.mID, mapId);
                if (trans == null)
                {
                    return false;
                }
                // Half a unit is added on x and z, so posx 12 and posz 30 give (12.5, 0, 30.5).
                target = new Vector3(trans.posx + 0.5f, 0f, trans.posz + 0.5f);
            }

            Vector3 startPos = ControllerPawn.Postion;
            List<Node> trackNodes;
            // With a clear line, SetLinePath leaves m_ltNode empty, so the server gets a plain
            // move; the two-node list is built only for the map window.
            if (PathFindingHelp.GetInst().IsLineClear(startPos, target))
            {
                SetLinePath(target);
                trackNodes = new List<Node>();
                trackNodes.Add(PathFindingHelp.GetInst().Vector3ToNode(startPos));
                trackNodes.Add(PathFindingHelp.GetInst().Vector3ToNode(target));
            }
            else
            {
                List<Node> path = PathFindingHelp.GetInst().FindPath(startPos, target);
                // No path means the target can't be reached; m_bNaviOK stays false.
                if (path == null)
                {
                    return false;
                }
                // A blocked goal is moved to a near open cell; then that cell is the end.
                Node goal = PathFindingHelp.GetInst().Vector3ToNode(target);
                Node last = path[path.Count - 1];
                // The grid path ends on the exact aimPos only when its last cell is the goal's
                // cell; otherwise it ends on that last cell's point.
                SetNodePath(path, target, last.x == goal.x && last.y == goal.y);
                trackNodes = path;
            }
            // Set before the server message and the map update, and read each frame by VTick.
            m_bNaviOK = true;
            SendMoveToServer(startPos, target);

            // Only the player's own pawn draws its track, and only while the map window is open.
            if (ControllerPawn.IsSelf && MapWindowManager.GetInstance().IsOpen)
            {
                MapWindowManager.GetInstance().UpdateTrackPath(trackNodes);
            }
            return true;
        }

        /// <summary>
        /// The transfer point of map fromMapId where the shortest chain of transfers to
        /// toMapId starts (breadth first over TransPointFinder's points); null if none leads there.
        /// </summary>
        private TransPoint FindTransPointToMap(int fromMapId, int toMapId)
        {
            // Breadth-first search over maps. firstHop maps each reached map to the transfer point
            // on fromMapId that starts its chain. The start map maps to null, so its own points
            // become the hops.
            Queue<int> maps = new Queue<int>();
            Dictionary<int, TransPoint> firstHop = new Dictionary<int, TransPoint>();
            maps.Enqueue(fromMapId);
            firstHop[fromMapId] = null;
            while (maps.Count > 0)
            {
                int map = maps.Dequeue();
                List<TransPoint> points = TransPointFinder.getInstance().GetTransPoint(map);
                for (int i = 0; i < points.Count; i++)
                {
                    int next = points[i].mTargetMapID;
                    // Maps already reached, the start map included, are skipped, so loops between
                    // maps end.
                    if (firstHop.ContainsKey(next))
                    {
                        continue;
                    }
                    // For example, from A a point leads to B, and B has a point to C. Dequeuing A
                    // stores A→B for B; dequeuing B finds C and returns firstHop[B], which is A→B.
                    TransPoint hop = firstHop[map] != null ? firstHop[map] : points[i];
                    if (next == toMapId)
                    {
                        return hop;
                    }
                    firstHop[next] = hop;
                    maps.Enqueue(next);
                }
            }
            return null;
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            // The flag is cleared before OnPathComplete, so the callback runs once, and a
            // StartNavi made inside it keeps its new flag.
            if (m_bNaviOK && MovePath(deltaTime))
            {
                m_bNaviOK = false;
                OnPathComplete();
            }
        }

        /// <summary>
        /// 走到目标：主角交给寻路到达的处理（传送点、导航会话回调），其他角色站立。
        /// </summary>
        protected virtual void OnPathComplete()
        {
            HumanPawn hero = ControllerPawn as HumanPawn;
            if (hero != null && hero.IsSelf)
            {
                // The player's pawn is handed to its arrival handler instead of being made to
                // stand.
                hero.OnFSMEvent_RunToAimArrived();
            }
            else
            {
                ControllerPawn.Stand(false);
            }
            // Any pawn's OnMoveToComplete callback runs after the arrival or stand handling.
            if (ControllerPawn != null && ControllerPawn.OnMoveToComplete != null)
            {
                ControllerPawn.OnMoveToComplete();
            }
        }

        public override void VStop()
        {
            base.VStop();
            m_bNaviOK = false;
        }

        public override void ResetPoolItem()
        {
            base.ResetPoolItem();
            m_bNaviOK = false;
        }
    }
}
