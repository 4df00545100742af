/// <summary>
/// The player's own stall for selling (replies 100027 and 100029), as the stall window keeps it.
/// </summary>
public class BaiTanShellBaseInfo
{
}
