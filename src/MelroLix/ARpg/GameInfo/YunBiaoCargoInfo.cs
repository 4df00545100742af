/*
 * One cargo entry: index, item id, type byte, VIP level, diamond count and price.
 */
namespace MelroLix.ARpg.GameInfo
{
	public class YunBiaoCargoInfo
	{
		public int index;

		public int itemId;

		public byte cargoType;

		public int vipLevel;

		public int diamondCount;

		public int price;
	}
}
