namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Kind of family request in UI_RequestJiaInfo.type. UIJiaZuNetLogic turns each value into one
    /// server message, so a value must match its case there.
    /// </summary>
    public enum JiaZuRequestType
    {
        GetJiaZuWindowInfo = 1,     //我的家族基础信息
        GetJiaZuList = 2,           //家族列表
        SearchJiaZuByName = 3,      //搜索家族
        CreateJiaZu = 4,            //创建家族
        JiaZuModify = 5,            //编辑家族信息
        Invite = 6,                 //邀请消息
        ApplyJoinJiaZu = 7,         //请求入会
        BreakUpJiaZu = 8,           //退出家族
        RequestVerifyMember = 9,    //审核成员
        ManageMemberPost = 10,      //调整职位
        RemoveJiaZuMember = 11,     //移除成员
        TransferJiaZu = 12,         //禅让
        RequestUIInfo = 13,         //藏宝阁分页
        RefreshTask = 14,           //刷新家族任务(自动购买)
        RedeemCangBaoGeItem = 15,   //藏宝阁兑换
        CangBaoGeRefresh = 16,      //刷新藏宝阁
        GetTaskInfo = 17,           //家族任务分页信息
        AcceptTask = 19,            //接受任务
        CancelTask = 20,            //放弃任务
        ReceiveTaskReward = 21,     //领取任务宝箱
        UpgradeSkill = 22,          //升级家族修为
        YiQing = 23,                //家族通缉
        UpgradeJiaZu = 24,          //升级家族
        RequestVerifyList = 25,     //入会申请列表
    }
}
