/// <summary>
/// Kind of a point on the map window. A point's GameObject is named after its kind and id
/// ("NPC_12"), so the map finds its NPC and monster points by the kind's name.
/// </summary>
public enum ENUM_MAP_POINT_TYPE
{
    NPC,            //NPC
    MONSTER,        //怪物
    BOSS_BIG,       //大BOSS
    BOSS_SMALL,     //小BOSS
    MONSTER_BOX,    //宝箱怪
    TRANS_POINT,    //传送点
    GATHER,         //采集点
    TEAM_MEMBER,    //队友
}
