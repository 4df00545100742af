/// <summary>
/// Tab of the recharge window (its showType).
/// </summary>
public enum Recharge_type
{
    FIST_RWECHARGE = 1,     //首充
    EVERY_DAY_RECHARGE = 2, //每日充值
    REBARK_FUND = 3,        //登录奖励
    GROW_FUND = 4,          //成长基金
}
