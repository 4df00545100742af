using System.Collections.Generic;

/// <summary>
/// One tier of the daily recharge award: the jingzuan it needs, its state (-1 not reached,
/// 0 can be received, otherwise received) and its items.
/// </summary>
public class AwardRechargeInfo
{
    public int type;
    public int jingzuan;
    public List<RechargeAwardItem> awardItem = new List<RechargeAwardItem>();
}
