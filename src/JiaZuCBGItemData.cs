using UnityEngine;

/// <summary>
/// One goods of a redeem shop (the family treasure house, the honour shop): icon, quality, name,
/// count and cost, the redeem button and the redeemed mark, and the goods it stands for (key,
/// item and cost).
/// </summary>
public class JiaZuCBGItemData : MonoBehaviour
{
    public UISprite iconSpt;
    public UISprite qualitySpt;
    public UILabel nameLbl;
    public UILabel itemCount;
    public UILabel consumeCountLbl;
    public GameObject itemBtnObj;
    public GameObject redeemBtnObj;
    public GameObject redeemedObj;

    public int cachedItemKey;
    public int cachedItemModeId;
    public int cachedNeetValue;
}
