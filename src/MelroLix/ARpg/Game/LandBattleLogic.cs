/*
 * Loads a battle map's block, jump and rect data files and feeds them into the path-finding grid
 * and the trigger manager. InitLandScene starts the chain: the map's block file is read through
 * ResourceLoad and TableManager callbacks, parsed into an "x_y" to value dictionary and brushed
 * into PathFindingHelp, then the server-sent points are reapplied on top and the rect file load
 * begins. After the main map's blocks, each related map's block file is loaded one at a time and
 * kept in relationBlockDic instead of being brushed into the grid. PointsFromServer holds the last
 * server point list and the single value it writes for each of those cells.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 场景（战场）管理
    /// </summary>
    public class LandBattleSceneManager
    {
        /// <summary>
        /// Private so instances only come from GetInstance; a second construction throws, which
        /// keeps m_Instance the one instance.
        /// </summary>
        private LandBattleSceneManager()
        {
            if (m_Instance != null)
            {
                throw new System.InvalidOperationException();
            }

            m_Instance = this;
        }

        private static LandBattleSceneManager m_Instance = null;
        public static LandBattleSceneManager SceneManager
        {
            get
            {
                return m_Instance;
            }
        }

        /// <summary>
        /// Creates the instance on the first call; the constructor stores itself in m_Instance, so
        /// later calls return that same object.
        /// </summary>
        public static LandBattleSceneManager GetInstance()
        {
            if (LandBattleSceneManager.SceneManager == null)
            {
                return new LandBattleSceneManager();
            }

            return LandBattleSceneManager.SceneManager;
        }

        #region 客户端 场景
        private Dictionary<string, int> waterblocklist = new Dictionary<string, int>();
        public int nCurValue = 1;
        public float diffmax = 0.5f;
        public bool bLoadMapOnStart = true;
        public bool bEditBlock;
        public Transform ply;
        public int nCurrentState;
        public GameObject pPrivewObject;
        /// <summary>
        /// Rect cell sets indexed by a slot derived from each group value in MapRectReadInThread;
        /// null while the rect file is being reloaded, and slots that no group maps to stay null.
        /// </summary>
        public Dictionary<string, int>[] rectList;
        PointsFromServer pointsFromServer = new PointsFromServer();
        /// <summary>
        /// key服务器的mapid，value是阻挡点的dictionary
        /// </summary>
        Dictionary<int, Dictionary<string, int>> relationBlockDic = new Dictionary<int, Dictionary<string, int>>();
        /// <summary>
        /// Queue of related map ids still to load; LoadRelationBlock always reads the head, and
        /// setRelatMapBk removes it once its blocks are stored.
        /// </summary>
        List<int> relationMapList = new List<int>();
        /// <summary>
        /// 服务器返回的点列表
        /// </summary>
        public PointsFromServer Points
        {
            get { return pointsFromServer; }
        }
        /// <summary>
        /// 验证关联地图格子阻挡
        /// </summary>
        /// <returns>关联地图阻挡，-1无效</returns>
        public int CkeckRelationMapBlock(int x, int y)
        {
            // Returns the id of the first related map, in dictionary enumeration order, whose
            // stored block set has no key for this cell; e.g. (3,7) looks up "3_7". Null sets are
            // skipped, and -1 means no related maps are loaded or every set contains the key.
            if (relationBlockDic.Count > 0)
            {
                foreach (KeyValuePair<int, Dictionary<string, int>> m in relationBlockDic)
                {
                    if (m.Value != null && !m.Value.ContainsKey(string.Format("{0}_{1}", x, y)))
                    {
                        return m.Key;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// 加载地图状态，0未加载，1加载成功，2加载失败
        /// </summary>
        private int mapConfigLoadState;
        /// <summary>
        /// InitLandScene resets this to 0 and SetReadMapBlock increments it once the main map's
        /// blocks are in the grid; nothing shown sets any other value.
        /// </summary>
        public int MapConfigLoadState
        {
            get { return mapConfigLoadState; }
            set { mapConfigLoadState = value; }
        }
        
        /// <summary>
        /// Works from TableManager.curMap: the related-map queue is refilled first so the
        /// block-load callbacks can walk it after the main map's blocks are read, then the jump and
        /// block files are requested and the path-finding grid is sized to the map's width and
        /// height.
        /// </summary>
        public void InitLandScene()
        {
            MapConfigLoadState = 0;
            int mapId = TableManager.curMap.mID;

            relationMapList.Clear();
            relationMapList.AddRange(TableManager.GetMapConfigInfo(mapId).RelatedMapsList);

            LoadMapJump();
            LoadMapBlock(mapId);
            PathFindingHelp.GetInst().SetMapSize(TableManager.curMap.wid, TableManager.curMap.hei);
        }

        /// <summary>
        /// Only drops related-map block data; the path-finding grid, jump points and rectList are
        /// left as they are.
        /// </summary>
        public virtual void VRelease()
        {
            ClearRelationMap();
        }
        /// <summary>
        /// 清楚关联地图阻挡
        /// </summary>
        private void ClearRelationMap()
        {
            if (relationBlockDic.Count > 0)
            {
                foreach (var d in relationBlockDic)
                {
                    if (d.Value != null)
                    {
                        d.Value.Clear();
                    }
                }

                relationBlockDic.Clear();
            }
        }
        /// <summary>
        /// 设置地图阻挡
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="val"></param>
        public void SetValue(string pos, int val, ref Dictionary<string, int> blocklist)
        {

            //是否有此坐标
            if (blocklist.ContainsKey(pos))
            {
                // Existing cell: the value is overwritten and pushed into the path-finding grid at
                // the coordinates parsed from "x_y"; int.Parse throws if either part is not an
                // integer.
                blocklist[pos] = val;
                string[] a = pos.Split('_');
                PathFindingHelp.GetInst().SetBlock(int.Parse(a[0]), int.Parse(a[1]), val);
            }
            else
            {
                // A new cell is only recorded in the dictionary; the path-finding grid is not
                // touched for it.
                blocklist.Add(pos, val);
            }
        }
        /// <summary>
        /// 读取地图阻挡
        /// </summary>
        /// <param name="obj">阻挡文件路径</param>
        /// <returns></returns>
        private object setRead(object obj)
        {
            // Locking on a string literal locks the interned string, so concurrent setRead calls
            // run one at a time.
            lock ("setRead")
            {
                string key = obj.ToString();

                Dictionary<string, int> blocklist = new Dictionary<string, int>();
                
                List<blockInfo> mapblocklist = TableManager.GetMapBlockInfo(key);
                for (int i = 0; i < mapblocklist.Count; i++)
                {
                    blockInfo info = mapblocklist[i];
                    // Null entries, entries without a position, repeated positions (the first one
                    // wins) and zero values are dropped, so only non-zero blocks reach the grid.
                    if (info != null && info.pos != null && !blocklist.ContainsKey(info.pos))
                    {
                        string pos = info.pos;
                        int val = info.val;
                        if (info.val != 0)
                        {
                            blocklist.Add(pos, val);
                        }
                    }
                }

                // The parsed list is released from TableManager once it has been copied.
                TableManager.ClearMapBlockList(key);

                // Brushing empties blocklist afterwards, so this dictionary is not kept.
                BrushMapAStar(blocklist);
 
                return key;
            }
        }
        /// <summary>
        /// 加载地图阻挡完成回调
        /// </summary>
        /// <param name="key"></param>
        private void SetReadMapBlock(string key)
        {
            // Order matters: the grid is filled before the load state moves up and before the rect
            // file is requested.
            setRead(key);
            MapConfigLoadState++;
            LoadMapRect();
        }
        /// <summary>
        /// 绘制地图阻挡
        /// </summary>
        /// <param name="blocklist"></param>
        public void BrushMapAStar(Dictionary<string, int> blocklist)
        {
            // Keys are copied first because the dictionary is cleared at the end. Each "x_y" key
            // is split; keys with fewer than two parts are skipped, and cells outside
            // 0..MapWidth-1 by 0..MapHeight-1 are ignored, e.g. "12_34" with value 1 sets cell
            // (12,34) to 1 while "-1_3" is dropped.
            List<string> keys = new List<string>(blocklist.Keys);
            for (int i = 0; i < keys.Count; ++i)
            {
                string key = keys[i];
                int val = blocklist[key];
                string[] p = key.Split('_');
                if (p.Length < 2) continue;

                int x = TTools.GetIntFromString(p[0]);
                int y = TTools.GetIntFromString(p[1]);
                if (x >= 0 && x < PathFindingHelp.GetInst().MapWidth && y >= 0 && y < PathFindingHelp.GetInst().MapHeight)
                {
                    PathFindingHelp.GetInst().SetBlock(x, y, val);
                }
            }
            // Server-sent points are applied after the file values, so for a cell in both, the
            // server's value is the one left in the grid.
            Points.Flag = true;
            Points.SetBlockPoint();
            blocklist.Clear();
        }
        /// <summary>
        /// 加载地图阻挡文件
        /// </summary>
        private void LoadMapBlock(int mapId, bool isRelationMap = false)
        {
            //下载到客户端的地图检测信息文件
            string pBlockName = ConstantConfig.DOWNLOAD_XML_PATH + mapId.ToString() + "_Block.txt";

            // The Hashtable carries the file path and the related-map flag through the load
            // callback so ReadMapBlock can route the parsed result.
            Hashtable h = new Hashtable();
            h["rel"] = isRelationMap;
            h["obj"] = pBlockName;


            ResourceLoad.GetIns().LoadTable(pBlockName, ReadMapBlock, h);
        }
        private void ReadMapBlock(string text, object obj)
        {
            Hashtable h = (Hashtable)obj;
            // Runs after TableManager parses the text: the main map's blocks go into the grid and
            // start the related-map chain, while a related map's blocks are stored in
            // relationBlockDic and the chain continues.
            Action<object> rr = (parm) =>
            {
                
                bool rel = (bool)h["rel"];
                if (!rel)
                {
                    SetReadMapBlock(h["obj"].ToString());
                    LoadRelationBlock();
                }
                else
                {
                    SetRelationMapBlock(h["obj"].ToString());
                }
            };
            TableManager.TableMapBlockInfo(text, rr, h["obj"]);

        }
        /// <summary>
        /// Loads the related map at the head of the queue; with an empty queue the chain ends here.
        /// </summary>
        private void LoadRelationBlock()
        {
            if (relationMapList.Count > 0)
            {
                LoadMapBlock(relationMapList[0],true);
            }
            else
            {

            }
        }
        private string setRelatMapBk(object obj)
        {
            lock ("mapBk")
            {
                string key = obj.ToString();

                Dictionary<string, int> blocklist = new Dictionary<string, int>();
                List<blockInfo> mapblocklist = TableManager.GetMapBlockInfo(key);
                for (int i = 0; i < mapblocklist.Count; i++)
                {
                    blockInfo info = mapblocklist[i];
                    if (info != null && info.pos != null && !blocklist.ContainsKey(info.pos))
                    {
                        string pos = info.pos;
                        int val = info.val;
                        if (info.val != 0 && !blocklist.ContainsKey(pos))
                        {
                            blocklist.Add(pos, val);
                        }
                    }
                }

                TableManager.ClearMapBlockList(key);
                // The parsed set is filed under the queue head, the id LoadRelationBlock just
                // requested, replacing any earlier set for that id; removing the head lets the
                // next LoadRelationBlock move on.
                if (relationMapList.Count > 0)
                {
                    int mapId = relationMapList[0];
                    if (relationBlockDic.ContainsKey(mapId))
                    {
                        relationBlockDic[mapId] = blocklist;
                    }
                    else
                    {
                        relationBlockDic.Add(mapId, blocklist);
                    }
                    relationMapList.RemoveAt(0);
                }
                return key;
            }
        }
        private void SetRelationMapBlock(string key)
        {
            setRelatMapBk(key);
            // Continues with the next queued related map, so related maps load one after another
            // rather than all at once.
            LoadRelationBlock();
        }
        private void LoadMapJump()
        {

            // Old jump points are cleared before the new map's file is requested.
            EventTriggerManager.GetInst().jumpPointList.Clear();
            //下载到客户端的地图检测信息文件
            string PluginMapPath = ConstantConfig.DOWNLOAD_XML_PATH + TableManager.curMap.mID.ToString() + "_Jump.txt";

            ResourceLoad.GetIns().LoadTable(PluginMapPath, ReadMapJump, null);

        }
        private void ReadMapJump(string text, object obj)
        {
            // Runs after TableManager parses the jump text and hands the parsed jump point list to
            // EventTriggerManager.
            Action<object> rr = (parm) =>
            {
                EventTriggerManager.GetInst().ReadJumpPoint(TableManager.GetJumpPointList());
            };
            TableManager.TableMapJumpInfo(text, rr);
        }
        private void LoadMapRect()
        {
            // Cleared first so readers see null rather than the previous map's rects until the new
            // ones are grouped.
            rectList = null;
            string pRectMapPath = ConstantConfig.DOWNLOAD_XML_PATH + TableManager.curMap.mID.ToString() + "_Rect.txt";
            ResourceLoad.GetIns().LoadTable(pRectMapPath, ReadMapRect, pRectMapPath);
        }
        //MapRect反序列化，线程中
        private object MapRectReadInThread(object obj)
        {
            lock ("MapRectReadInThread")
            {
                // Each positive group value gets a dictionary of the rect cells carrying exactly
                // that value; a repeated position keeps one entry.
                List<int> groupList = TableManager.GetRectGroupInfo();
                List<blockInfo> rectInfos = TableManager.GetMapRectInfo();
 
                rectList = new Dictionary<string, int>[groupList.Count];
                for (int j = 0; j < rectList.Length; j++)
                {
                    int val = groupList[j];
                    if (val > 0)
                    {
                        Dictionary<string, int> rectDic = new Dictionary<string, int>();
                        int vvv = 0;
                        for (int i = 0; i < rectInfos.Count; i++)
                        {
                            blockInfo rectInfo = rectInfos[i];
                            if (rectInfo != null && rectInfo.pos != null && val == rectInfo.val)
                            {
                                string pos = rectInfo.pos;
                                vvv = rectInfo.val;
                                if (!rectDic.ContainsKey(pos))
                                {
                                    rectDic.Add(pos, vvv);
                                }
                                else
                                {
                                    rectDic[pos] = vvv;
                                }
                            }
                        }
                        // The slot comes from the value, not from j: (value >> 1) - 1, so 2 goes
                        // to slot 0, 4 to slot 1 and 6 to slot 2, while 3 also maps to slot 0. A
                        // group with no matching cells leaves vvv at 0, giving -1, and is skipped,
                        // as is any slot at or beyond the array length.
                        val = (vvv >> 1) - 1;
                        if (val >= 0 && rectList.Length > val) rectList[val] = rectDic;
                    }
                }
                // The parsed rect data is released from TableManager once it has been grouped.
                TableManager.ClearMapRectInfo();
            }
            return null;
        }
        //MapRect加载
        private void ReadMapRect(string text, object obj)
        {
            Action<object> rr = (parm) =>
            {
                MapRectReadInThread(parm);
            };
            TableManager.TableMapRectInfo(text, rr);
        }
        #endregion
    }

    /// <summary>
    /// One parsed map cell: pos is an "x_y" key and val its value; reSet marks it empty with a null
    /// position and -1.
    /// </summary>
    public class blockInfo
    {
        public string pos;
        public int val;

        public blockInfo()
        { }

        public void reSet()
        {
            pos = null;
            val = -1;
        }

    }
    /// <summary>
    /// 服务器返回的地图阻挡点列表
    /// </summary>
    public class PointsFromServer
    {
        /// <summary>
        /// SetPoints replaces this by reference rather than copying, so later changes to the
        /// caller's list show up in SetBlockPoint.
        /// </summary>
        private List<string> points = new List<string>();
        /// <summary>
        /// The single grid value written for every point in the list.
        /// </summary>
        private int addOrRemove;
        private bool flag;

        public PointsFromServer()
        {
        }
        public void SetPoints(List<string> points, int addOrRemove)
        {
            this.points = points;
            this.addOrRemove = addOrRemove;
        }
        public void SetBlockPoint()
        {
            // A null or empty list writes nothing. Each "x_y" entry is parsed with int.Parse,
            // which throws on a malformed entry.
            if (points == null || points.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < points.Count; i++)
            {
                string[] p = points[i].Split('_');
                PathFindingHelp.GetInst().SetBlock(int.Parse(p[0]), int.Parse(p[1]), addOrRemove);
            }
        }
        /// <summary>
        /// BrushMapAStar sets this to true each time it brushes a block set; nothing shown sets it
        /// back.
        /// </summary>
        public bool Flag
        {
            get { return flag; }
            set { flag = value; }
        }
    }
}
