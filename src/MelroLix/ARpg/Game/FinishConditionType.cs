namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 任务完成条件类型（FinishCondition.fctype），编号同 MissionType。
    /// </summary>
    public enum FinishConditionType
    {
        CollecDone = 2,   // 采集
    }
}
