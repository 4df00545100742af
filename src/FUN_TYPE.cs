/// <summary>
/// Fund of a login or growth award row: the award id is the row plus 100 times this.
/// </summary>
public enum FUN_TYPE
{
    GROW_FUND = 1,      //成长基金
    DEBARK_AWARD = 2,   //登录奖励
}
