using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The end of a family boss fight: won or not, the last hitter and the damage ranking
    /// (Recevie150007).
    /// </summary>
    public class Command_JiaZuBossOverRewardInfo : CommandSys
    {
        public bool isSucceed;
        public string lastAttackBossRoleName;
        public List<JiaZuRoleTotalAttackInfo> rankingList = new List<JiaZuRoleTotalAttackInfo>();
    }
}
