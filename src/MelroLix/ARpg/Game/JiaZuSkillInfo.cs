namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A family skill the player has learnt: its group (JiaZuSkillType), id and level, the keys of
    /// the gang skill table.
    /// </summary>
    public class JiaZuSkillInfo
    {
        public int skillGroup;
        public int skillId;
        public int skillLevel;
    }
}
