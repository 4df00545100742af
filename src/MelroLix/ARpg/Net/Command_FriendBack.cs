using System.Collections;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A friends reply: dataList holds the message's values boxed, in the order NetFriendBack
    /// reads them (see each Recevie method there).
    /// </summary>
    public class Command_FriendBack : CommandSys
    {
        public ArrayList dataList = new ArrayList();
    }
}
