namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Buttons of an expanded family member row. A value is the index in
    /// JiaZuMemberItemInfo.btnListObj: page one holds Chat to Back, page two UpgradeVice to
    /// CloseFunc.
    /// </summary>
    public enum JiaZuBntType
    {
        Chat = 0,           //私聊
        Info = 1,           //查看信息
        MakeFriend = 2,     //加为好友
        Team = 3,           //邀请组队
        Back = 4,           //翻到第二页
        UpgradeVice = 5,    //升为副族长
        DowngradeVice = 6,  //降为成员
        Transfer = 7,       //禅让
        Remove = 8,         //踢出家族
        CloseFunc = 9,      //返回第一页
    }
}
