using System.Collections.Generic;

/// <summary>
/// A page of the FengYunBang honour shop: the tab (1 normal, 2 senior), the player's honour,
/// when and at what cost the normal tab refreshes (refreshToday 1 today, else tomorrow) and the
/// goods.
/// </summary>
public class FengYunShopBack
{
    public int shopType;
    public int honourPoint;
    public byte refreshToday;
    public string refreshTime;
    public int refreshCost;
    public int gridCount;
    public List<GoodsInShopInfo> info = new List<GoodsInShopInfo>();
}
