using System.Collections.Generic;

/// <summary>
/// The stall (BaiTan) list page of reply 100004, as the stall window keeps it: the page, the
/// count of pages and the page's stalls.
/// </summary>
public class BaiTanTanWeiBaseInfo
{
	public int page;
	public int maxPage;
	public List<BaiTanOneTanWeiInfo> list = new List<BaiTanOneTanWeiInfo>();
}
