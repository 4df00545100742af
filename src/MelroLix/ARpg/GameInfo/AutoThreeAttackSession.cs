/*
 * Records one auto three-attack run: the current skill, whether movement broke it, and where and
 * during which skill that happened.
 */
namespace MelroLix.ARpg.GameInfo
{
    using UnityEngine;

    public class AutoThreeAttackSession
    {
        public SkillGui_ID currSkill;
        public bool isBreakedByMove;
        public Vector3 breakPosi;
        /// <summary>
        /// -1 means no skill has broken the run yet.
        /// </summary>
        public int breakSkillID = -1;

        public AutoThreeAttackSession()
        {
        }

        public override string ToString()
        {
            // When currSkill is null, the key and skill id are shown as -1.
            int sID = -1;
            int key = -1;
            if (currSkill != null)
            {
                sID = currSkill.id;
                key = currSkill.key;
            }
            return string.Format("key:{0} skillID:{1} isBreakedByMove:{2} breakPosi:{3} breakSkillID:{4}", key, sID, isBreakedByMove, breakPosi, breakSkillID);
        }
    }
}
