/*
 * A CommandSys holding the backpack's fire items; fireItems starts as an empty list.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    //异火-背包里的异火物品
    public class Command_FirePackItem : CommandSys {
        public List<BFire_ItemInfo> fireItems = new List<BFire_ItemInfo>();
    }
}
