/// <summary>
/// Index of a main window function button in MainWindowData.mainUIFunctionButtons, as the click
/// command (OnClickMainUIFunctionBtnEvent.indexId) carries it. Slot 7 is the daily activity
/// button, 8 the role button, 15 the adventure button, 16 the escort button, 21 the field NPC
/// button, 22 the collect button and 24 the button shown only on a field-fight line.
/// </summary>
public enum MainWindowBtnType
{
    BTN_TASK = 0,               //任务首个按钮
    BTN_AIMENEMY = 1,           //目标
    BTN_FRIEND = 2,             //好友
    BTN_TEAM = 3,               //队伍
    BTN_YAOSHUI = 4,            //药水
    BTN_CHAT = 5,               //聊天
    BTN_CHONGZHI = 6,           //充值
    BTN_HUODONG = 7,            //活动
    BTN_ROLE = 8,               //角色信息
    BTN_HANGUP = 9,             //挂机
    BTN_CREATE_TEAM = 10,       //组队
    BTN_LEAVE_TEAM = 11,        //解散队伍
    BTN_COMPLEX = 12,           //复合按钮
    BTN_JIANGLI = 13,           //领取奖励
    BTN_REWARDACTIVITY = 14,    //奖励活动
    BTN_QIYU = 15,              //奇遇
    BTN_YUNBIAO = 16,           //运镖
    BTN_WORLDBOSS = 17,         //世界BOSS
    BTN_SHIZHUANG = 18,         //时装
    BTN_3V3 = 19,               //跨服3V3
    BTN_YEWAI = 20,             //野外争夺
    BTN_NPC = 22,               //采集
    BTN_NPCTALKBTN = 23,        //和最近的NPC对话
    BTN_QUITFIELDFIGHT = 24,    //退出野外争夺
    BTN_CHONGZHI_2 = 25,        //充值右边充值按钮
    BTN_SDK_GONG_GAO = 26,      //公告
    BTN_FENGYUN = 27,           //风云
    BTN_PHB = 28,               //排行榜
}
