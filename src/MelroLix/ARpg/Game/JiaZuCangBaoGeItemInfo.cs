namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A good of the family treasure house (藏宝阁): its key for the redeem request, the item, the
    /// contribution it costs and whether the player may still redeem it.
    /// </summary>
    public class JiaZuCangBaoGeItemInfo
    {
        public int itemKey;
        public int itemModeId;
        public int needValue;
        public bool isCanRedeem;
    }
}
