using System.Collections.Generic;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The state of one day of the seven-day gift: the day (from 1), its state (0 received,
    /// 1 can be received, 2 not yet) and its items.
    /// </summary>
    public class SevenPackServerInfo
    {
        public int day;
        public int bagState;
        public List<ShowItemsInfo> infoList = new List<ShowItemsInfo>();
    }
}
