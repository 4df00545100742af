/// <summary>
/// Equipment slots: the item position of a worn piece (positions up to 14 are worn).
/// </summary>
public enum eEquip
{
    eEquip_WEAPON = 0,          //武器
    eEquip_HEAD = 1,            //帽子
    eEquip_BREAST = 2,          //上衣
    eEquip_LEG = 3,             //裤子
    eEquip_SHOES = 4,           //护腕
    eEquip_CLOAK = 5,           //护肩
    eEquip_BELT = 6,            //腰带
    eEquip_BOOTS = 7,           //鞋子
    eEquip_RING = 8,            //戒指
    eEquip_NECK = 9,            //项链
    eEquip_MAGIC_TALISMAN = 10, //护符
}
