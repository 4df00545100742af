/// <summary>
/// Kind of a task reward item (ItemInfo.ItemType); an experience reward is recomputed from the
/// monster count before it is shown.
/// </summary>
public enum DropItemType
{
    ITEMTPHE_EXP = 1,   //经验
}
