using UnityEngine;

/// <summary>
/// Widgets of one equipment or item cell in the equipment bar, the magic core lists, chat item
/// picking and reward lists, with the item it stands for.
/// </summary>
public class EquipItemData : MonoBehaviour
{
    public UISprite equipIconSpt;       //图标
    public UISprite equipQualitySpt;    //品质框
    public UILabel equipNameLbl;        //名称
    public UILabel countLbl;            //数量
    public GameObject selectedFlagObj;  //选中标记
    public GameObject isUsedFlagObj;    //已装备/已选标记
    public GameObject redPointTip;      //红点
    public GameObject stateObj;         //镶嵌孔状态

    public short equipPos;              //装备所在格子
    public byte cacheMoHeIndex;         //魔核镶嵌孔序号
    public short cacheMoHePos;          //魔核所在格子
    public string cachedItemIndexId;    //物品UUID
    public int cachedItemModelID;       //物品表id
    public string cachedItemName;       //物品名称
    public string cachedItemColorBBCode;//名称颜色
}
