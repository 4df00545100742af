/// <summary>
/// Package types of the reward request 66002 sent from the recharge window; the daily award also
/// sends the recharge level.
/// </summary>
public enum RECHARGEWINDOWOPERATE
{
    FIRSTREWARD = 5,    //首充奖励
    EVERYDAYAWARD = 6,  //每日充值奖励
}
