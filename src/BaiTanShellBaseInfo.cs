/// <summary>
/// One good on a stall (replies 100027 and 100029, and each good of 100006): its slot on the
/// stall, item, count left, the money it is sold for (1 gold, 2 diamonds) and the price.
/// </summary>
public class BaiTanShellBaseInfo
{
	public int pos;
	public int itemId;
	public int num;
	public byte moneyType;
	public int price;
}
