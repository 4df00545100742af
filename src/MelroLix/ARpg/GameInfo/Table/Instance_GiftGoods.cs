namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// One reward item of a dungeon or stage. A struct: the table readers fill one value and add
    /// it once per entry, so each list element is its own copy.
    /// </summary>
    public struct Instance_GiftGoods
    {
        public int occupation;
        public int levelLow;
        public int levelHight;
        public int modelID;
        public int num;
    }
}
