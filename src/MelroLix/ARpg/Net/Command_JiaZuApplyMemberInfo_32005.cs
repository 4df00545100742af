using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The players who applied to join the family (Recevie32005).
    /// </summary>
    public class Command_JiaZuApplyMemberInfo_32005 : CommandSys
    {
        public List<JiaZuMemberInfo> applyMemberList = new List<JiaZuMemberInfo>();
    }
}
