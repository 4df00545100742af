namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The family that first killed a boss (Recevie150011).
    /// </summary>
    public class Command_JiaZuBossFirstKillBossInfo : CommandSys
    {
        public int bossId;
        public string firstKillBossJiaZuName;
    }
}
