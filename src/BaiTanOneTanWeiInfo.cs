using System.Collections.Generic;

/// <summary>
/// One stall (reply 100006, and each row of the stall list of 100004): its owner and name,
/// whether it sells, and its goods (the list's rows carry none).
/// </summary>
public class BaiTanOneTanWeiInfo
{
	public int roleId;
	public string name;
	public bool isSelling;
	public List<BaiTanShellBaseInfo> goods = new List<BaiTanShellBaseInfo>();
}
