/*
 * VIP level and experience, plus reward and purchase flag arrays that start null.
 */
namespace MelroLix.ARpg.GameInfo
{
	public class VIPInfo
	{
		public short vipLevel;
		public int vipExp;
		public int levelNum;
		public bool[] vipReward;
		public bool[] vipBuy;
	}
}
