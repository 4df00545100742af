using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The money and the small item rewards of a QiuMoXuJing pass (Recevie24085).
    /// </summary>
    public class Command_QiuMoXuJingRewardMoneyBack : CommandSys
    {
        public int moneyNum;
        public List<int> itemIdList = new List<int>();
    }
}
