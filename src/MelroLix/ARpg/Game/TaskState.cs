namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// State of a task as the server sends it (taskState, and state of a family task): 0 not yet
    /// accepted, 1 running, 2 goal reached and waiting to be handed in, 3 handed in, -1 failed
    /// (QuestState.Failured). The callers use several names for the same state.
    /// </summary>
    public enum TaskState
    {
        WAIT_ALL = 0,           //可接取
        NotStart = 0,
        WAIT_PROCESS = 1,       //执行中
        zhixingzhong = 1,
        Running = 1,
        WAIT_COMMIT = 2,        //完成目标，等待提交
        COMPLETE_GOAL = 2,
        wancheng = 2,
        Finished = 2,
        Completed = 2,
        HaveReceived = 3,       //已领取奖励
        PROCESS_FAILED = MelroLix.ARpg.GameInfo.QuestState.Failured,     //失败
    }
}
