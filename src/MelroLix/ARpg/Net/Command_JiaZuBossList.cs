using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The family bosses and the countdown of the boss round (Recevie150000).
    /// </summary>
    public class Command_JiaZuBossList : CommandSys
    {
        public long loopBossOverContDown;
        public List<EnterPanelBossPlateInfo> bossList = new List<EnterPanelBossPlateInfo>();
    }
}
