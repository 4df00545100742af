using System.Collections.Generic;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The rewards of an adventure book chapter and whether they were taken (Recevie120001,
    /// Recevie120003): haveAccepted 0 not yet met, 1 can be taken, 2 taken.
    /// </summary>
    public class Command_QiYuBookAward : CommandSys
    {
        public int chapterID;
        public List<AwardInf> award = new List<AwardInf>();
        public List<AwardInf> attrAward = new List<AwardInf>();
        public int haveAccepted;
    }
}
