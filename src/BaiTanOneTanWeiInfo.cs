/// <summary>
/// One stall's goods of reply 100006, as the stall window keeps it.
/// </summary>
public class BaiTanOneTanWeiInfo
{
}
