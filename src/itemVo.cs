/// <summary>
/// One goods of an NPC shop.
/// </summary>
public class itemVo
{
    public int itemID;
}
