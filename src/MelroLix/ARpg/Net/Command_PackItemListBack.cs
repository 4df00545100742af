using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A list of items: the backpack, the worn equipment or the changed cells
    /// (Recevie16001, Recevie16008, Recevie16009).
    /// </summary>
    public class Command_PackItemListBack : CommandSys
    {
        public List<ItemInfo> itemList = new List<ItemInfo>();
    }
}
