namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A family task in the family task list: the task table id and its TaskState.
    /// </summary>
    public class JiaZuTaskInfo
    {
        public int taskId;
        public int state;
    }
}
