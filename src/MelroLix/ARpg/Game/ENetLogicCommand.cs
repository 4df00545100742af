namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Server message codes of the task module. The replies match the ids NetTaskBack registers;
    /// the requests match the codes UISkillNetLogic sends for the same task commands.
    /// </summary>
    public enum ENetLogicCommand
    {
        Task_AcceptTask_Request = 65001,    //接取任务
        Task_DeliverTask_Request = 65003,   //提交任务
        Task_Deleteable = 65004,            //移除新任务
        Task_Action = 65005,                //任务受理(接取、提交、放弃的结果)
        Task_GetTaskDataList_Resp = 65006,  //任务列表
        Task_GiveTask_Up = 65008,           //放弃任务
        Task_Addable = 65010,               //新任务能领取通知
        Task_NPC_Dialogue = 65011,          //与NPC对话
        Task_UpdateTaskProgress = 65012,    //任务进度
        Task_Gatherup = 65017,              //开始采集
        Task_GatherStuffPutOut = 65018,     //玩家放置采集物
        Task_GatherInterrupt = 65019,       //中断采集
    }
}
