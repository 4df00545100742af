namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Entering the family boss scene: the boss's HP and the time left (Recevie150008).
    /// </summary>
    public class Command_JiaZuBossEnterSceneInfo : CommandSys
    {
        public long bossTotalHp;
        public long bossRemainTime;
    }
}
