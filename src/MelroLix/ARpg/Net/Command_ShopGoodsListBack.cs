using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The goods of the carried shop (Recevie100402): the shop tab, the refresh counters and the
    /// goods of each cell.
    /// </summary>
    public class Command_ShopGoodsListBack : CommandSys
    {
        public byte shopType;
        public int refreshTimes;
        public int nextRefreshCost;
        /// <summary>
        /// 1 when the next refresh is today.
        /// </summary>
        public byte refreshToday;
        public string refreshTime;
        public int blockCount;
        public List<GoodsInShopInfo> info = new List<GoodsInShopInfo>();
    }
}
