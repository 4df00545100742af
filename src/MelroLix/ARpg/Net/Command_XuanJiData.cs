using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The goods of the XuanJi shop (Recevie69148).
    /// </summary>
    public class Command_XuanJiData : CommandSys
    {
        public List<XuanJiShop> shop = new List<XuanJiShop>();
    }
}
