namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// Goods ids of store currencies. Each is both an item id in the bag and a product id in the
    /// shop price list.
    /// </summary>
    public enum StoreType
    {
        FamilyBoxCoin = 700210, //家族令牌
    }
}
