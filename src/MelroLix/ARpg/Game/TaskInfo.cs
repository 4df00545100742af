namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Task kinds as Table_TaskContent.questMark holds them.
    /// </summary>
    public class TaskInfo
    {
        public const int Task_Main = 1;     //主线
        public const int Task_Branch = 2;   //支线
    }
}
