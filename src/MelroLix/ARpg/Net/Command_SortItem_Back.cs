using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The backpack after sorting (Recevie16011): sortType 0 carries the new order of the items.
    /// </summary>
    public class Command_SortItem_Back : CommandSys
    {
        public byte sortType;
        public List<SortItemInfo> sortList = new List<SortItemInfo>();
    }
}
