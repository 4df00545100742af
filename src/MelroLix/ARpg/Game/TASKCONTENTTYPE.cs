namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 任务状态（Table_TaskContent.taskState）：0 可接，1 执行中，2 可交。
    /// </summary>
    public enum TASKCONTENTTYPE
    {
        TASK_CAN_ACCEPT = 0,
        TASK_EXECUTE = 1,
        TASK_CAN_OVER = 2,
    }
}
