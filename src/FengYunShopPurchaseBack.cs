/// <summary>
/// A goods of the FengYunBang honour shop was bought: the tab, the slot and item bought, and the
/// honour left.
/// </summary>
public class FengYunShopPurchaseBack
{
    public int shopType;
    public int gridId;
    public int itemId;
    public int honourPoint;
}
