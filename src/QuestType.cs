/// <summary>
/// Task kinds as Table_TaskContent.questMark holds them; TaskWindow picks the title group from it.
/// </summary>
public enum QuestType
{
    QUEST_MAIN_LINE = 1,    //主线
    QUEST_BRANCH_LINE = 2,  //支线
    QUEST_DAILY_JOB = 3,    //日常
}
