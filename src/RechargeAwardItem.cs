/// <summary>
/// One item of a recharge award tier: the item and how many.
/// </summary>
public class RechargeAwardItem
{
    public int itemId;
    public int itemSize;
}
