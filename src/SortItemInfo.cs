/// <summary>
/// Where one item went when the server sorted the backpack.
/// </summary>
public class SortItemInfo
{
    public string ItemIndex;    //物品UUID
    public short itemPos;       //新的格子
    public int itemNum;
    public bool isNewItem;
}
