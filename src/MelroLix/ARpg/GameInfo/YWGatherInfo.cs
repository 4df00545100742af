/*
 * A gather point: id, integer x and y coordinates, and an isBig flag.
 */
namespace MelroLix.ARpg.GameInfo
{
	public class YWGatherInfo
	{
		public int gatherId;
		public int x;
		public int y;
		public bool isBig;
	}
}
