namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A family skill's new level after an upgrade (Recevie32061).
    /// </summary>
    public class Command_JiaZuUpgradeSkill_32061 : CommandSys
    {
        public int skillId;
        public int level;
        public int group;
    }
}
