/// <summary>
/// Child tab of the ranking window. Its value is the ranking class byte of request 26000; class
/// 33 (dungeon score) also sends the dungeon id.
/// </summary>
public enum RANKING_CHILD_TAB
{
    PLAYER_LEVEL = 1,                           //等级
    PLAYER_MONEY = 2,                           //金钱
    PLAYER_FIGHTING = 3,                        //战力
    PLAYER_EQUIP = 4,                           //装备战力
    PLAYER_DOUHUN = 5,                          //斗魂等级
    ROLE_YI_HUO = 6,                            //异火战力
    ROLE_ZUO_QI = 7,                            //坐骑战力
    ROLE_DOU_YI = 8,                            //斗翼战力
    FAMILY_FIGHTING = 11,                       //家族战力
    FAMILY_REPUTATION = 12,                     //家族资金
    FENG_YUN_ZHENG_BA_RANKING = 21,             //风云争霸
    FENG_YUN_ZHENG_BA_DOUSHI_RANKING = 22,      //风云争霸斗师
    FENG_YUN_ZHENG_BA_YOUXIA_RANKING = 23,      //风云争霸游侠
    FENG_YUN_ZHENG_BA_LIESHAZHE_RANKING = 24,   //风云争霸猎杀者
    FENG_YUN_ZHENG_BA_YUANSUSHI_RANKING = 25,   //风云争霸元素师
    FUBEN = 33,                                 //副本评分
}
