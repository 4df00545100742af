/// <summary>
/// What an UpdateMainUIInfoCommandData updates on the main window.
/// </summary>
public enum MainWindowUpdateType
{
    eUpdateType_GoalTask = 1,   //任务追踪, dataObj is the Table_TaskContent
}
