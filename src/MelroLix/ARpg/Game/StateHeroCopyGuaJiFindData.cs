namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 副本挂机寻路状态的进入数据：地面坐标 x、z 与地图。
    /// </summary>
    public class StateHeroCopyGuaJiFindData : IEngineStateDataPtr
    {
        public float PosX;
        public float PosZ;
        public int MapId;
    }
}
