namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// Task goal types as an enum, numbered like the TaskType constants (FinishCondition fctype
    /// and a task's actionType). MT_MAINTASK is compared with questMark instead, where
    /// QuestMark.ZhuXian marks a main-line task.
    /// </summary>
    public enum MissionType
    {
        MT_KILL = TaskType.ShaGuai,             //杀怪
        MT_GATHER = TaskType.CaiJi,             //采集
        MT_COLLECT = TaskType.ShouJi,           //收集物品
        MT_DROP = TaskType.DiaoLuo,             //掉落
        MT_TALK = TaskType.TanHua,              //对话
        MT_CONVOY = TaskType.HuSong,            //护送
        MT_SEARCH = TaskType.TanSuo,            //探索
        MT_IN_SCENE = TaskType.ShouHu,          //进入场景
        MT_PERFORM = TaskType.XianZhiTiaoJian,  //限制条件
        MT_QUESTION = TaskType.DaTi,            //答题

        MT_MAINTASK = QuestMark.ZhuXian,        //主线任务(questMark)
    }
}
