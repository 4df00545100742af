using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// 传送点查找：the transport points of the transpoint table, grouped by the map they stand
    /// on. isReady is set once the table has been handed over for reading.
    /// </summary>
    public class TransPointFinder
    {
        private static TransPointFinder instance;

        public bool isReady = false;

        private Dictionary<int, List<TransPoint>> mapTransPoints = new Dictionary<int, List<TransPoint>>();

        public static TransPointFinder getInstance()
        {
            if (instance == null)
            {
                instance = new TransPointFinder();
            }
            return instance;
        }

        /// <summary>
        /// Adds one table row as a TransPoint of its source map.
        /// </summary>
        public void ReadTrans(Table_TransPointContent node)
        {
            TransPoint point = new TransPoint();
            point.mMapID = node.mMapId;
            point.posx = node.posx;
            point.posz = node.posz;
            point.mTargetMapID = node.tarMapID;
            point.mTargetPosX = node.tarx;
            point.mTargetPosZ = node.tarz;
            lock (mapTransPoints)
            {
                List<TransPoint> list;
                if (!mapTransPoints.TryGetValue(point.mMapID, out list))
                {
                    list = new List<TransPoint>();
                    mapTransPoints.Add(point.mMapID, list);
                }
                list.Add(point);
            }
        }

        /// <summary>
        /// 某地图上的传送点；没有时为空列表
        /// </summary>
        public List<TransPoint> GetTransPoint(int mapId)
        {
            lock (mapTransPoints)
            {
                List<TransPoint> list;
                if (mapTransPoints.TryGetValue(mapId, out list))
                {
                    return list;
                }
            }
            return new List<TransPoint>();
        }
    }
}
