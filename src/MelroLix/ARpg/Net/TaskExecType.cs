namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A task's action type (Table_TaskContent.actionType): it decides which progress fields
    /// follow a task in the task messages of NetTaskBack.
    /// </summary>
    public enum TaskExecType
    {
        EXECTYPE_KILL_BOSS = 1,
        EXECTYPE_GATHER = 2,
        EXECTYPE_COLLECT = 3,
        EXECTYPE_KILL_MOB = 4,
        EXECTYPE_TALK = 5,
        EXECTYPE_ESCORT = 6,
        EXECTYPE_SEARCH = 7,
        EXECTYPE_GOTO = 8,
        EXECTYPE_LETTER = 9,
        EXECTYPE_ANSWER = 10,
    }
}
