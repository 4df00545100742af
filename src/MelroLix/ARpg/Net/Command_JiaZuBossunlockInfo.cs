namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A family boss was unlocked (Recevie150010).
    /// </summary>
    public class Command_JiaZuBossunlockInfo : CommandSys
    {
        public int unlockBossId;
    }
}
