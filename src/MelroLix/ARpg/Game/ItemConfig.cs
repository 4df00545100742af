namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Item settings: the item types (ItemInfo.ItemType) of the red and blue potions.
    /// </summary>
    public class ItemConfig
    {
        public enum ItemType
        {
            RedItem = (int)MelroLix.ARpg.Net.ItemType.DRUG_RED,    //红药
            BlueItem = (int)MelroLix.ARpg.Net.ItemType.DRUG_BLUE,  //蓝药
        }
    }
}
