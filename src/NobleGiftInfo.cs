/// <summary>
/// State of one noble (VIP) gift, a NobleState: 0 not reached, 1 received, 2 can be received.
/// </summary>
public class NobleGiftInfo
{
    public byte Type;
}
