/// <summary>
/// Server message codes sent by the backpack, shop and battle mode managers, and the kinds of
/// main window skill refresh (InitMainUISkill.type).
/// </summary>
public enum CommandID
{
    ADD_SKILL = 1,                          //添加技能(不重建技能按钮)
    LOCK_SKILL = 2,                         //技能列表变化(重建技能按钮)
    MSG_SHOP_TRADE_REQUEST = 25002,         //商铺买卖(与NPC商店相同格式)
    MSG_OTHER_PLAYER_INFO_REQUST = 25005,   //查看其他玩家(回应25006)
    MSG_CHANGE_USER_PK_MODE = 11030,        //切换PK模式
    MSG_NEW_SHOP_OPEN = 100400,             //随身商店商品列表
    MSG_REQUEST_REFRESH_ITEMS = 100401,     //刷新随身商店物品
}
