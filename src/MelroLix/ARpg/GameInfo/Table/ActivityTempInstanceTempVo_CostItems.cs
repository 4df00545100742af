namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// Item cost of entering a dungeon for the countEntry-th time. A struct, like
    /// Instance_GiftGoods, so every entry added from one parsed value stays distinct.
    /// </summary>
    public struct ActivityTempInstanceTempVo_CostItems
    {
        public int modelID;
        public int num;
        public int countEntry;
    }
}
