using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// One page of the family list (Recevie32016).
    /// </summary>
    public class Command_JiaZuListInfo_32016 : CommandSys
    {
        public short currentPageNum;
        public short totalPageCount;
        /// <summary>
        /// Seconds until the player may apply again.
        /// </summary>
        public int seconds;
        public List<JiaZuInfo> infoList = new List<JiaZuInfo>();
    }
}
