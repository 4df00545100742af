/*
 * Plain data record holding a skill ID, a full flag and result text.
 */
namespace MelroLix.ARpg.Game
{
    public class SkillLevelUpCondition
    {
        public int SkillID;
        public byte isFull;
        public string skillUpResult;
    }
}
