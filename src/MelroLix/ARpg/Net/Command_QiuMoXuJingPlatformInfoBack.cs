using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The QiuMoXuJing pass reached, its time and the platforms of the pass (Recevie24083).
    /// </summary>
    public class Command_QiuMoXuJingPlatformInfoBack : CommandSys
    {
        public int currPass;
        public long currTime;
        public List<int> platformList = new List<int>();
    }
}
