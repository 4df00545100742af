namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// Completion type of a task (its actionType), as an enum over the TaskType constants.
    /// </summary>
    public enum TaskCompletionType
    {
        TanSuo = TaskType.TanSuo,   //探索
    }
}
