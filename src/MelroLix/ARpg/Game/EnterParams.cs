using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 寻路目标：目标点与目标地图，mapID 为 -1 表示当前地图。
    /// </summary>
    public class EnterParams
    {
        public Vector3 aimPosi;
        public int mapID = -1;
    }
}
