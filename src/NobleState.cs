/// <summary>
/// State of a noble (VIP) gift as the recharge info carries it (NobleGiftInfo.Type: 0 not
/// reached, 1 received, 2 can be received).
/// </summary>
public enum NobleState
{
    NOBLE_CAN_GET = 2,  //可领取
}
