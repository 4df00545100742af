using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The family task stars and the state of each reward box (Recevie32035).
    /// </summary>
    public class Command_JiaZuBoxList_32035 : CommandSys
    {
        public int starCount;
        public List<int> stateList = new List<int>();
    }
}
