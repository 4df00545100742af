namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A newly activated skill for the skill guide: Recevie17004 hands it to
    /// NewEquipWindowManager.AddNEewSkill.
    /// </summary>
    public class NewSkillYinDaoVo
    {
        public int id;
    }
}
