/*
 * Keeps the current map's block grid as a flat int array indexed y * width + x and answers
 * movement questions against it. SetMapSize must run before SetBlock. Until then the empty array
 * makes every cell walkable, and FindPath returns a plain start-to-end line. FindPath runs A* with
 * an octile estimate over a binary heap, reusing per-cell work arrays and telling searches apart
 * by a search id instead of clearing them. CheckBlockPos and IsLineClear sample straight lines in
 * quarter-unit steps. CheckCurrJumpPoint starts the hero's jump from a jump point.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 地图寻路：当前地图的阻挡格（一格一米，x 对应世界 x，y 对应世界 z），
    /// A* 八方向寻路、直线阻挡检测与跳跃点检查。路径点 Node 的坐标是格子坐标乘 10。
    /// </summary>
    public class PathFindingHelp
    {
        /// <summary>
        /// Node stores cell coordinates times this: cell 3,7 becomes node 30,70, and NodeToVector3
        /// divides back.
        /// </summary>
        private const int NODE_SCALE = 10;
        /// <summary>
        /// Step costs are scaled by ten so a diagonal, about 1.414 straight steps, stays an
        /// integer: 14 against 10.
        /// </summary>
        private const int COST_STRAIGHT = 10;
        private const int COST_DIAGONAL = 14;
        /// <summary>
        /// A blocked goal is moved to the nearest open cell within this many cells.
        /// </summary>
        private const int GOAL_SEARCH_RADIUS = 3;
        /// <summary>
        /// Step used when walking a straight line through the grid.
        /// </summary>
        private const float LINE_STEP = 0.25f;
        /// <summary>
        /// Half size of the square of cells that the debug grid shows around the pawn.
        /// </summary>
        private const int DRAW_RADIUS = 15;

        /// <summary>
        /// Eight neighbour offsets paired by index: the first four are straight moves, the last
        /// four diagonal.
        /// </summary>
        private static readonly int[] DIR_X = { 1, -1, 0, 0, 1, 1, -1, -1 };
        private static readonly int[] DIR_Y = { 0, 0, 1, -1, 1, -1, 1, -1 };

        private static PathFindingHelp m_iInst;

        private int m_nMapWidth;
        private int m_nMapHeight;
        /// <summary>
        /// Block values row by row; nonzero means blocked. It stays empty until SetMapSize, and
        /// GetBlock reads an empty array as no data.
        /// </summary>
        private int[] m_aBlock = new int[0];

        // A* work arrays, reused between searches of the same map.
        private int[] m_aCost = new int[0];
        /// <summary>
        /// The cell each visited cell was reached from, or -1 for the start cell. BuildPath walks
        /// these links back.
        /// </summary>
        private int[] m_aParent = new int[0];
        /// <summary>
        /// Search id that last touched each cell. A cell whose id differs from m_nSearchId counts
        /// as unvisited, so cost, parent and closed entries from older searches are ignored without
        /// clearing the arrays.
        /// </summary>
        private int[] m_aSearchId = new int[0];
        private bool[] m_aClosed = new bool[0];
        private int m_nSearchId;
        /// <summary>
        /// m_ltOpen and m_ltOpenF are parallel lists forming the open heap: a cell index and its f
        /// cost sit at the same position.
        /// </summary>
        private List<int> m_ltOpen = new List<int>();
        private List<int> m_ltOpenF = new List<int>();

        private bool m_bDrawNode;
        private GameObject m_iDrawRoot;

        public static PathFindingHelp GetInst()
        {
            if (m_iInst == null)
            {
                m_iInst = new PathFindingHelp();
            }
            return m_iInst;
        }

        public int MapWidth
        {
            get { return m_nMapWidth; }
        }

        public int MapHeight
        {
            get { return m_nMapHeight; }
        }

        /// <summary>
        /// 一格的世界宽度
        /// </summary>
        public float GrdWid
        {
            // Fixed at 1 because every conversion here floors world coordinates straight into cell
            // coordinates.
            get { return 1f; }
        }

        /// <summary>
        /// 是否显示阻挡格调试网格；设为false时删掉网格
        /// </summary>
        public bool DrawNode
        {
            get { return m_bDrawNode; }
            set
            {
                m_bDrawNode = value;
                if (!m_bDrawNode && m_iDrawRoot != null)
                {
                    // Destroying the root also removes every cell object parented under it.
                    GameObject.Destroy(m_iDrawRoot);
                    m_iDrawRoot = null;
                }
            }
        }

        /// <summary>
        /// 设置地图大小，所有格子回到可走
        /// </summary>
        public void SetMapSize(int width, int height)
        {
            // Negative sizes clamp to 0. A zero size leaves the arrays empty, so GetBlock again
            // reports every cell walkable.
            m_nMapWidth = Mathf.Max(0, width);
            m_nMapHeight = Mathf.Max(0, height);
            int size = m_nMapWidth * m_nMapHeight;
            // Reallocating all arrays drops the old blocks and all search state.
            m_aBlock = new int[size];
            m_aCost = new int[size];
            m_aParent = new int[size];
            m_aSearchId = new int[size];
            m_aClosed = new bool[size];
            // The fresh m_aSearchId array is all zeros, and NewSearch raises the id to 1 before
            // any use, so no cell looks visited.
            m_nSearchId = 0;
        }

        /// <summary>
        /// 设置一格的阻挡值，0 为可走；地图外的格子不记录
        /// </summary>
        public void SetBlock(int x, int y, int val)
        {
            if (IsInMap(x, y))
            {
                // Row-major layout: with width 100, cell (5,2) is at index 205.
                m_aBlock[y * m_nMapWidth + x] = val;
            }
        }

        /// <summary>
        /// 是否阻挡。地图外算阻挡；还没有地图大小时没有阻挡数据，全部可走。
        /// </summary>
        public bool GetBlock(int x, int y)
        {
            // This is checked before the bounds, so missing map data means open ground rather than
            // a wall of out-of-map cells.
            if (m_aBlock.Length == 0)
            {
                return false;
            }
            if (!IsInMap(x, y))
            {
                // Treating outside cells as blocked keeps A* neighbours inside the array bounds.
                return true;
            }
            return m_aBlock[y * m_nMapWidth + x] != 0;
        }

        private bool IsInMap(int x, int y)
        {
            return x >= 0 && y >= 0 && x < m_nMapWidth && y < m_nMapHeight;
        }

        /// <summary>
        /// 世界坐标所在格子的路径点
        /// </summary>
        public Node Vector3ToNode(Vector3 pos)
        {
            Node node = new Node();
            // Floor rather than truncation, so -0.5 falls in cell -1, not 0. Example: world (3.7,
            // _, 5.2) gives node 30,50.
            node.x = Mathf.FloorToInt(pos.x) * NODE_SCALE;
            node.y = Mathf.FloorToInt(pos.z) * NODE_SCALE;
            return node;
        }

        /// <summary>
        /// 路径点所在格子的中心（高度为 0）
        /// </summary>
        public Vector3 NodeToVector3(Node node)
        {
            // Node 30,50 maps back to the cell center 3.5, 0, 5.5.
            return new Vector3(node.x / NODE_SCALE + 0.5f, 0f, node.y / NODE_SCALE + 0.5f);
        }

        /// <summary>
        /// 从 startPos 沿直线走向 endPos，返回碰到阻挡前的最后一个点（无阻挡时就是 endPos）。
        /// toCellCenter 为 true 时结果取所在格子的中心。起点本身在阻挡里时返回起点。
        /// </summary>
        public Vector3 CheckBlockPos(Vector3 startPos, Vector3 endPos, bool toCellCenter = false)
        {
            Vector3 result = startPos;
            // A start inside a block skips the walk, and startPos stays the result.
            if (!IsPosBlock(startPos))
            {
                // Distance is measured in the x-z plane only; height is ignored.
                float dist = Vector2.Distance(new Vector2(startPos.x, startPos.z), new Vector2(endPos.x, endPos.z));
                // Example: points 1 unit apart give 4 samples at 0.25, 0.5, 0.75 and 1 of the way.
                // Equal points give 0 steps, and the result stays endPos.
                int steps = Mathf.CeilToInt(dist / LINE_STEP);
                result = endPos;
                for (int i = 1; i <= steps; i++)
                {
                    Vector3 p = Vector3.Lerp(startPos, endPos, (float)i / steps);
                    if (IsPosBlock(p))
                    {
                        // Backs off to the previous sample, which is known to be open because
                        // sample 0 is the open start. The result can stop up to a quarter unit
                        // short of the block.
                        result = Vector3.Lerp(startPos, endPos, (float)(i - 1) / steps);
                        break;
                    }
                }
            }
            if (toCellCenter)
            {
                // Snaps x and z to the cell center, so 3.9, 7.2 becomes 3.5, 7.5; y is kept.
                result.x = Mathf.Floor(result.x) + 0.5f;
                result.z = Mathf.Floor(result.z) + 0.5f;
            }
            return result;
        }

        /// <summary>
        /// 两点间的直线是否没有阻挡
        /// </summary>
        public bool IsLineClear(Vector3 startPos, Vector3 endPos)
        {
            Vector3 reach = CheckBlockPos(startPos, endPos);
            // Compares x and z exactly. This works because CheckBlockPos returns endPos itself
            // when nothing blocks. A blocked start matches only when start and end share x and z.
            return reach.x == endPos.x && reach.z == endPos.z;
        }

        private bool IsPosBlock(Vector3 pos)
        {
            // Uses the same flooring as Vector3ToNode, so a world point and its node land in the
            // same cell.
            return GetBlock(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.z));
        }

        /// <summary>
        /// A* 八方向寻路，斜走不切阻挡的角。返回从起点格到终点格的每一格（相邻两点只差一格），
        /// 终点格被阻挡时改走到附近最近的可走格；走不到返回null。
        /// </summary>
        public List<Node> FindPath(Vector3 startPos, Vector3 endPos)
        {
            int sx = Mathf.FloorToInt(startPos.x);
            int sy = Mathf.FloorToInt(startPos.z);
            int ex = Mathf.FloorToInt(endPos.x);
            int ey = Mathf.FloorToInt(endPos.z);

            // With no map data the answer is only the start and end cells, or one node if they are
            // the same. These two nodes need not be adjacent.
            if (m_aBlock.Length == 0)
            {
                // Without block data only a straight line is known.
                List<Node> line = new List<Node>();
                line.Add(MakeNode(sx, sy));
                if (sx != ex || sy != ey)
                {
                    line.Add(MakeNode(ex, ey));
                }
                return line;
            }
            // A start outside the map gives null. The start cell's own block value is never
            // tested.
            if (!IsInMap(sx, sy))
            {
                return null;
            }
            // A blocked goal, including one outside the map, moves to the nearest open cell within
            // GOAL_SEARCH_RADIUS. If there is none, the result is null.
            if (GetBlock(ex, ey) && !FindNearOpenCell(ref ex, ref ey))
            {
                return null;
            }

            int start = sy * m_nMapWidth + sx;
            int goal = ey * m_nMapWidth + ex;
            // The new search id must be in place before Visit marks the start cell.
            NewSearch();
            Visit(start, 0, -1);
            // The start's cost so far is 0, so its f is the estimate alone.
            PushOpen(start, Heuristic(sx, sy, ex, ey));

            while (m_ltOpen.Count > 0)
            {
                int cur = PopOpen();
                if (m_aClosed[cur])
                {
                    continue;
                }
                m_aClosed[cur] = true;
                // The goal is tested when popped, not when pushed. Since the octile estimate never
                // exceeds the true cost, the returned path is a cheapest one.
                if (cur == goal)
                {
                    return BuildPath(goal);
                }
                // Recovers x and y from the index: with width 100, 205 gives (5,2).
                int cx = cur % m_nMapWidth;
                int cy = cur / m_nMapWidth;
                for (int d = 0; d < DIR_X.Length; d++)
                {
                    int nx = cx + DIR_X[d];
                    int ny = cy + DIR_Y[d];
                    // Out-of-map neighbours read as blocked, so nx and ny never index outside the
                    // arrays.
                    if (GetBlock(nx, ny))
                    {
                        continue;
                    }
                    bool diagonal = DIR_X[d] != 0 && DIR_Y[d] != 0;
                    // A diagonal step needs both side cells open. Going from (5,5) to (6,6)
                    // requires (6,5) and (5,6), so paths never cut a block's corner.
                    if (diagonal && (GetBlock(cx + DIR_X[d], cy) || GetBlock(cx, cy + DIR_Y[d])))
                    {
                        continue;
                    }
                    int next = ny * m_nMapWidth + nx;
                    int cost = m_aCost[cur] + (diagonal ? COST_DIAGONAL : COST_STRAIGHT);
                    // Skips a cell already seen in this search that is closed or already has an
                    // equal or cheaper cost. Cells from older searches always pass.
                    if (m_aSearchId[next] == m_nSearchId && (m_aClosed[next] || cost >= m_aCost[next]))
                    {
                        continue;
                    }
                    // Visit also clears a stale closed flag when the cell is first touched in this
                    // search.
                    Visit(next, cost, cur);
                    // There is no decrease-key: a cheaper route just adds another heap entry.
                    PushOpen(next, cost + Heuristic(nx, ny, ex, ey));
                }
            }
            // The open heap emptied without reaching the goal, so there is no path.
            return null;
        }

        private Node MakeNode(int x, int y)
        {
            Node node = new Node();
            node.x = x * NODE_SCALE;
            node.y = y * NODE_SCALE;
            return node;
        }

        private bool FindNearOpenCell(ref int x, ref int y)
        {
            // Scans the whole 7 by 7 square, corners included, keeping the smallest squared
            // distance. The strict < gives ties to the lower dy, then the lower dx.
            int bestX = 0, bestY = 0, bestDist = int.MaxValue;
            for (int dy = -GOAL_SEARCH_RADIUS; dy <= GOAL_SEARCH_RADIUS; dy++)
            {
                for (int dx = -GOAL_SEARCH_RADIUS; dx <= GOAL_SEARCH_RADIUS; dx++)
                {
                    int dist = dx * dx + dy * dy;
                    if (dist < bestDist && IsInMap(x + dx, y + dy) && !GetBlock(x + dx, y + dy))
                    {
                        bestDist = dist;
                        bestX = x + dx;
                        bestY = y + dy;
                    }
                }
            }
            // Nothing open in the square: x and y stay unchanged.
            if (bestDist == int.MaxValue)
            {
                return false;
            }
            x = bestX;
            y = bestY;
            return true;
        }

        private int Heuristic(int x, int y, int ex, int ey)
        {
            int dx = Mathf.Abs(ex - x);
            int dy = Mathf.Abs(ey - y);
            // Octile distance: the straight cost for every step, minus 6 for each step that can be
            // diagonal. From (0,0) to (3,5): 80 - 18 = 62, which is 3 diagonals (42) plus 2
            // straight steps (20).
            return COST_STRAIGHT * (dx + dy) + (COST_DIAGONAL - 2 * COST_STRAIGHT) * Mathf.Min(dx, dy);
        }

        private void NewSearch()
        {
            // Bumping the id invalidates every cell's state from the previous search at once.
            m_nSearchId++;
            m_ltOpen.Clear();
            m_ltOpenF.Clear();
        }

        private void Visit(int cell, int cost, int parent)
        {
            if (m_aSearchId[cell] != m_nSearchId)
            {
                m_aSearchId[cell] = m_nSearchId;
                m_aClosed[cell] = false;
            }
            m_aCost[cell] = cost;
            m_aParent[cell] = parent;
        }

        private List<Node> BuildPath(int goal)
        {
            List<Node> path = new List<Node>();
            // Follows parent links from the goal back to the start, whose parent is -1, then
            // reverses the list. A start equal to the goal gives one node.
            for (int cell = goal; cell != -1; cell = m_aParent[cell])
            {
                path.Add(MakeNode(cell % m_nMapWidth, cell / m_nMapWidth));
            }
            path.Reverse();
            return path;
        }

        // Binary heap on the f cost; a cell may sit in it more than once, stale entries are
        // skipped when popped because the cell is already closed.
        private void PushOpen(int cell, int f)
        {
            // Appends at the end, then sifts up while the parent at (i-1)/2 has a larger f. Equal
            // f stops the sift.
            m_ltOpen.Add(cell);
            m_ltOpenF.Add(f);
            int i = m_ltOpen.Count - 1;
            while (i > 0)
            {
                int p = (i - 1) / 2;
                if (m_ltOpenF[p] <= m_ltOpenF[i])
                {
                    break;
                }
                SwapOpen(i, p);
                i = p;
            }
        }

        private int PopOpen()
        {
            // The heap must not be empty; FindPath checks Count first. The last entry moves to the
            // root and sinks toward its smaller child. A single entry leaves an empty heap.
            int top = m_ltOpen[0];
            int last = m_ltOpen.Count - 1;
            m_ltOpen[0] = m_ltOpen[last];
            m_ltOpenF[0] = m_ltOpenF[last];
            m_ltOpen.RemoveAt(last);
            m_ltOpenF.RemoveAt(last);
            int i = 0;
            while (true)
            {
                int l = i * 2 + 1;
                int r = l + 1;
                int min = i;
                if (l < m_ltOpen.Count && m_ltOpenF[l] < m_ltOpenF[min])
                {
                    min = l;
                }
                if (r < m_ltOpen.Count && m_ltOpenF[r] < m_ltOpenF[min])
                {
                    min = r;
                }
                if (min == i)
                {
                    break;
                }
                SwapOpen(i, min);
                i = min;
            }
            return top;
        }

        private void SwapOpen(int a, int b)
        {
            // Both lists swap together so each cell keeps its own f.
            int c = m_ltOpen[a];
            m_ltOpen[a] = m_ltOpen[b];
            m_ltOpen[b] = c;
            int f = m_ltOpenF[a];
            m_ltOpenF[a] = m_ltOpenF[b];
            m_ltOpenF[b] = f;
        }

        /// <summary>
        /// 主角站在跳跃点上时开始跳跃（通知服务器并播放跳跃），返回true；不在跳跃点返回false。
        /// </summary>
        public bool CheckCurrJumpPoint(Pawn pawn, Vector3 pos)
        {
            // Only the living hero with a state is handled; everything else returns false with no
            // effect.
            if (pawn == null || !pawn.IsSelf || pawn.IsDie || pawn.CurrentState == null)
            {
                return false;
            }
            // A pawn already jumping or flying starts no new jump mid-air.
            if (pawn.CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Jump)
                || pawn.CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Fly))
            {
                return false;
            }
            // The lookup uses the floored cell corner of pos, at height 0.
            JumpPointData jumpPoint = EventTriggerManager.GetInst().GetNearJumpPoint(new Vector3(Mathf.Floor(pos.x), 0, Mathf.Floor(pos.z)));
            if (jumpPoint == null)
            {
                return false;
            }

            // Aims at the center of the jump point's target cell.
            Vector3 target = new Vector3(jumpPoint.targetPosX + 0.5f, 0, jumpPoint.targetPosZ + 0.5f);
            target = TTools.IsHitSomeThingInSceneByLayerReturnPos(target, SceneLayer.ACT_GROUND);

            // Sends the jump to the server: start and end on the x-z plane, speed cast to short.
            // If the factory gives no command, the local jump still plays.
            Send_MovePath cmd = (Send_MovePath)TEngineFactory.CreateCommand(CommandType.eCmdType_SendMoveTo);
            if (cmd != null)
            {
                cmd.moveType = ENUM_SPRITE_MOVETYPE.MOVETYPE_JUMP;
                cmd.vStart = new Vector2(pos.x, pos.z);
                cmd.vEnd = new Vector2(target.x, target.z);
                cmd.serverSpeed = (short)pawn.Data.MoveSpeed;
                CommandManager.GetIns().VQueueCommand(cmd);
            }
            // The jump starts from the pawn's own position, not from pos.
            pawn.Jump(pawn.Postion, target);
            return true;
        }

        /// <summary>
        /// 调试：在角色周围显示阻挡格
        /// </summary>
        public void InitDrawGrid(Transform center)
        {
            // Setting DrawNode false first destroys any grid already shown, so repeated calls
            // replace it rather than stack.
            DrawNode = false;
            if (center == null)
            {
                return;
            }
            m_bDrawNode = true;
            m_iDrawRoot = new GameObject("PathGrid");
            int cx = Mathf.FloorToInt(center.position.x);
            int cy = Mathf.FloorToInt(center.position.z);
            // Covers a 31 by 31 square of cells around the pawn's cell. IsInMap filters out the
            // outside cells that GetBlock reports as blocked, so nothing is drawn without map
            // data.
            for (int y = cy - DRAW_RADIUS; y <= cy + DRAW_RADIUS; y++)
            {
                for (int x = cx - DRAW_RADIUS; x <= cx + DRAW_RADIUS; x++)
                {
                    if (IsInMap(x, y) && GetBlock(x, y))
                    {
                        GameObject cell = new GameObject(string.Format("block_{0}_{1}", x, y));
                        cell.transform.parent = m_iDrawRoot.transform;
                        // Each marker is an empty GameObject at a cell center, at the pawn's
                        // height.
                        cell.transform.position = new Vector3(x + 0.5f, center.position.y, y + 0.5f);
                    }
                }
            }
        }
    }
}
