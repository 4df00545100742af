/*
 * Plain data holder for a gang skill's id, level and group.
 */
namespace MelroLix.ARpg.Game
{
    public class GangSkillTemp
    {
        /**帮派技能id*/
        public int skillId;
        /**等级*/
        public int level;

        public int group;
    }
}
