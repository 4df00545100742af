using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The big item rewards of a QiuMoXuJing pass (Recevie24086).
    /// </summary>
    public class Command_QiuMoXuJingRewardItemBack : CommandSys
    {
        public List<int> itemIdList = new List<int>();
    }
}
