namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Action type of a task (Table_TaskContent.actionType), as the task logic compares it: 1 kill,
    /// 2 gather, 3 collect items, 5 talk, 7 explore, 9 achievement conditions, 10 questions.
    /// </summary>
    public enum QuestActionType
    {
        ACTION_SHAGUAI = 1,         //杀怪
        ACTION_CAIJI = 2,           //采集
        ACTION_USEITEM = 3,         //收集物品
        ACTION_TANHUA = 5,          //对话
        ACTION_ADVENTURE = 7,       //探索
        ACTION_POST_TASK = 8,       //送信，交给NPC
        ACTION_ACHIEALL = 9,        //仙值成就
        ACTION_ANSWERQUESTION = 10, //答题
    }
}
