using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

/// <summary>
/// The profit of the last instance run (24055): the instance group sId, whether a profit waits
/// (sIsGift), the copper, DouQi and experience, and the items.
/// </summary>
public class InstanceTempGiftVo
{
    /// <summary>
    /// One item of the profit.
    /// </summary>
    public class GiftItem
    {
        public ItemInfo itemInfo;
    }

    public int sId;
    public bool sIsGift;
    public int sCopper;
    public int sDq;
    public int sExp;
    public List<GiftItem> sItemList = new List<GiftItem>();
}
