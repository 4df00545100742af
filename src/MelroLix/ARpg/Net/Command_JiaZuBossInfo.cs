namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The family boss event: its state, the boss and the countdown (Recevie150002).
    /// </summary>
    public class Command_JiaZuBossInfo : CommandSys
    {
        public JiaZuBossEventInfo.EventState state;
        public int bossId;
        public long countDownTime;
    }
}
