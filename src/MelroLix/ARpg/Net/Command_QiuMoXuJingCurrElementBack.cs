using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The reward elements of the current QiuMoXuJing pass (Recevie24084).
    /// </summary>
    public class Command_QiuMoXuJingCurrElementBack : CommandSys
    {
        public List<int> elementList = new List<int>();
    }
}
