/*
 * Reward totals as integers, plus a list of items that starts empty rather than null.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo
{
	public class YunBiaoRewardInfo
	{
		public int exp;

		public int douQi;

		public int goldCoins;

		public int diamondCount;

		public List<ItemInfo> itemList = new List<ItemInfo>();
	}
}
