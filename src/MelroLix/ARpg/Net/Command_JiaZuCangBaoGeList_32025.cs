using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The goods of the family treasure house and when they refresh (Recevie32025).
    /// </summary>
    public class Command_JiaZuCangBaoGeList_32025 : CommandSys
    {
        public long refreshMS;
        public List<JiaZuCangBaoGeItemInfo> itemInfoList = new List<JiaZuCangBaoGeItemInfo>();
    }
}
