/// <summary>
/// A stall item shown in chat (reply 100024), as the stall window keeps it.
/// </summary>
public class BaiTanToChatInfo
{
}
