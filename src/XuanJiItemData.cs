using UnityEngine;

/// <summary>
/// One item of the XuanJi window: a profit item of an instance or a goods of its shop, with icon,
/// quality, name, count, cost and the buttons.
/// </summary>
public class XuanJiItemData : MonoBehaviour
{
    public UISprite iconSpt;
    public UISprite qualitySpt;
    public UILabel nameLbl;
    public UILabel itemCount;
    public UILabel consumeCountLbl;
    public GameObject itemBtnObj;
    public GameObject redeemBtnObj;
}
