namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 任务行为类型（Table_TaskContent.actionType），编号同 MissionType：
    /// 寻路到达后需要继续处理的几种。
    /// </summary>
    public enum TASKCONTENTREFRESH
    {
        DIALG = 5,       // 对话
        AUTowAY = 8,     // 走到指定场景
        DOTASKAUTO = 9,  // 执行条件
    }
}
