using MelroLix.ARpg.GameInfo;

/// <summary>
/// Task kinds of the main window's task tracker, as Table_TaskContent.questMark holds them (the
/// QuestMark values): the tracker shows escort tasks as daily tasks and bounty tasks as society
/// tasks.
/// </summary>
public enum EmTaskMask
{
    ISTASK_MAIN = QuestMark.ZhuXian,            //主线
    ISTASK_JIAZU = QuestMark.YongBingTuan,      //家族
    ISTASK_SOCIETY = QuestMark.XuanShang,       //悬赏
    ISTASK_DAILY = QuestMark.YunBiao,           //运镖
    ISTASK_MANOR = QuestMark.PaoHuan,           //环任务
}
