/// <summary>
/// Answer to a friend request, the type byte of message 21002.
/// </summary>
public class OPTION_STATE
{
    public const byte OPTION_ACCEPT = 1;    //同意
}
