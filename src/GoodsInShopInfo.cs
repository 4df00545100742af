/// <summary>
/// One goods slot of a shop page (100402): slot, item, count, price, what it is bought with
/// (1 gold, otherwise diamonds) and whether it is still on sale.
/// </summary>
public class GoodsInShopInfo
{
    public int gridID;
    public int itemID;
    public int itemCount;
    public int price;
    public byte buyType;
    public bool onSale;
}
