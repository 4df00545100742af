/// <summary>
/// 家族Boss的鼓舞（祝福）信息：当前攻击加成，下次鼓舞的花费（货币类型 0 金币，其他钻石）与是否还能鼓舞。
/// </summary>
public class JiaZuBlessingInfo
{
    /// <summary>
    /// Read together with nextCostCurrencyType, which picks the currency this amount is counted in.
    /// </summary>
    public int strengthenAttackPercent;
    public int nextCostCurrencyType;
    public int nextCostCurrencyCount;
    public bool hasEnoughBlessingTimes;
}
