/// <summary>
/// The stall (BaiTan) list page of reply 100004, as the stall window keeps it.
/// </summary>
public class BaiTanTanWeiBaseInfo
{
}
