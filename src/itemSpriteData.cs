using System.Text;
using UnityEngine;

/// <summary>
/// Widgets of one item icon (a backpack cell, a reward, a shop good): icon, quality frame, count
/// and the state markers. UIObject.AddAndCreateConnection binds each field to the child of the
/// same name; the icon template of a window gets it that way and its clones keep it. Some windows
/// also keep the item the cell holds in the plain fields below.
/// </summary>
public class itemSpriteData : MonoBehaviour
{
    public UISprite itemIcon;           //物品图标
    public UISprite itemQuality;        //品质框
    public UISprite bindAble;           //绑定标记
    public UILabel itemNum;             //数量
    public UISprite isOpenActive;       //未开启格子的锁
    public GameObject selected;         //选中框(批量选择)
    public GameObject selected2;        //选中框(单选)
    public GameObject selectedBj;       //批量选择时的底框
    public GameObject upArrow;          //比身上装备好
    public GameObject downArrow;        //比身上装备差
    public GameObject notTheSameOcc;    //非本职业

    public int itemId;                  //物品表id
    public StringBuilder itemIndexId;   //物品UUID
    public int itemPos;                 //所在格子
    public int itemNumber;              //数量
    public int m_itemType;              //物品类型
}
