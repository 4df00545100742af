using UnityEngine;

/// <summary>
/// One cargo or reward slot of the escort windows: the item's icon, quality, type, binding, name
/// and count, the slot's lock and unseal state, and the cargo it shows (item, price, slot,
/// unseal cost and VIP level, lock).
/// </summary>
public class YunBiaoItemData : MonoBehaviour
{
    public UISprite iconSpt;
    public UISprite qualitySpt;
    public UISprite desSpt;
    public UISprite bindingSpt;
    public UILabel nameLbl;
    public UILabel countLbl;
    public GameObject lockObj;
    public GameObject clickLock;
    public GameObject yiJieFengObj;
    public GameObject weiJieFengObj;
    public GameObject weiJieFengVipObj;
    public GameObject weiJieFengLblObj;
    public UISprite JieFengVipLevel;

    public int cachedItemId;
    public int cachedPrice;
    public int cachedIndex;
    public int cachedUnlockConsume;
    public int cachedVipLevel;
    public bool cachedIsLock;
}
