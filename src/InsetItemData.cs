using UnityEngine;

/// <summary>
/// One inset slot of the magic core panel: the element it takes, whether it is open and the core
/// set in it.
/// </summary>
public class InsetItemData : MonoBehaviour
{
    public GameObject unequipedObject;  //空孔显示
    public GameObject equipedObject;    //已镶嵌显示
    public UISprite typeIcon;           //属性图标
    public UILabel typeNameLabel;       //属性名称
    public UISprite itemIcon;           //魔核图标
    public UISprite qualitySprite;      //魔核品质
    public UILabel level;               //魔核等级
    public UITable attributeTable;      //魔核属性
    public GameObject redPoint;         //红点

    public int index;                   //孔序号
    public int insetType;               //孔的属性 InsetType
    public bool isUnlock;               //已开启
    public int insetId;                 //镶嵌的魔核物品id，0为空
}
