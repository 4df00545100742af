namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 执行条件任务的输入条件类型（OptType）；1 是 MissionPerform.PT_LEVEL。
    /// </summary>
    public enum MapGuideType
    {
        MGT_ALIDE = 2,   // 小地图解谜
    }
}
