using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The fight state of the family boss: own damage, boss HP and the top five (Recevie150001).
    /// </summary>
    public class Command_BossUpdateInfo : CommandSys
    {
        public long totalHurt;
        public long currentHp;
        public List<JiaZuRoleTotalAttackInfo> topFiveRankingList = new List<JiaZuRoleTotalAttackInfo>();
    }
}
