using MelroLix.ARpg.GameInfo;

/// <summary>
/// Action type of a task (Table_TaskContent.actionType), the TaskType values.
/// </summary>
public enum TaskActionType
{
    CONVOY = TaskType.HuSong,   //护送
}
