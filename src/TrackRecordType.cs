/// <summary>
/// Record ids of player actions reported for the server's statistics (SendRecordDataManager).
/// </summary>
public enum TrackRecordType
{
    ClickTaskButton = 102,          //点击任务
    ClickTargetButton = 103,        //点击目标
    ClickArmyButton = 104,          //点击队伍
    ClickChatButton = 105,          //点击聊天
    ClickOnHookButton = 106,        //点击挂机
    ClickBattleModeButton = 107,    //点击PK模式
    ClickDailyButton = 108,         //点击日常
    ClickAdventureButton = 109,     //点击奇遇
    StateChangeToRun = 110,         //切换为奔跑
}
