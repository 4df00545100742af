/*
 * Result of a mechanism skill use from message 27003: caster, target, skill, damage and the
 * current HP value, all ints.
 */
namespace MelroLix.ARpg.Net
{
    //机关-使用技能返回
    public class Command_Mechainm_UseSkill_Back : CommandSys
    {
        public int characterId;
        public int attackTargetId;
        public int skillId;
        public int hurt;
        public int curHp;
    }
}
