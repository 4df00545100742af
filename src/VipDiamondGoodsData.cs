using UnityEngine;

/// <summary>
/// One diamond goods item of the VIP shop: the goods id sent on purchase, the diamonds, the
/// price, the present diamonds and the first purchase sign.
/// </summary>
public class VipDiamondGoodsData : MonoBehaviour
{
    public int goodsId;
    public UILabel diamondCountLabel;
    public UILabel priceLabel;
    public UILabel presentDiamondCountLabel;
    public GameObject firstPurchaseSign;
}
