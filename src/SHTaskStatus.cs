/// <summary>
/// Task states the main window's tracker tells apart (Table_TaskContent.taskState): an escort
/// task is in transit in state 1 or 3, and a task of the other kinds is pathed to in state 2 or 3.
/// </summary>
public enum SHTaskStatus
{
    STATE_1 = 1,
    STATE_2 = 2,
    STATE_3 = 3,
}
