using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// What the opened QiuMoXuJing boxes gave (Recevie24092).
    /// </summary>
    public class Command_QiuMoXuJingBoxResultBack : CommandSys
    {
        public List<BoxResultInfo> boxInfo = new List<BoxResultInfo>();
    }
}
