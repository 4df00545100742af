using System.Collections;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// An NPC shop reply: dataList holds the ShopData that opens the shop (Recevie25001) or the
    /// ItemInfo entries of the buy-back list (Recevie25003).
    /// </summary>
    public class Command_ShopBack : CommandSys
    {
        public ArrayList dataList = new ArrayList();
    }
}
