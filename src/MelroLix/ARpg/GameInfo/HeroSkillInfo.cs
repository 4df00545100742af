using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 主角已学会的技能列表。A skill's key is its panel group (SkillGui_ID.key); keys 25 to 27
    /// are the chained three-hit attack.
    /// </summary>
    public class HeroSkillInfo
    {
        public List<SkillGui_ID> m_SkillList = new List<SkillGui_ID>();

        public void ClearSkillList()
        {
            m_SkillList.Clear();
        }

        public void AddSkill(SkillGui_ID skill)
        {
            m_SkillList.Add(skill);
        }

        /// <summary>
        /// Replaces the skill with the same id, or adds it when the hero does not have it yet.
        /// </summary>
        public void AddOrUpdateSkill(SkillGui_ID skill)
        {
            for (int i = 0; i < m_SkillList.Count; i++)
            {
                if (m_SkillList[i].id == skill.id)
                {
                    m_SkillList[i] = skill;
                    return;
                }
            }
            m_SkillList.Add(skill);
        }

        /// <summary>
        /// 根据技能ID获得技能数据，没有则为 null
        /// </summary>
        public SkillGui_ID GetSkillVO(int skillId)
        {
            for (int i = 0; i < m_SkillList.Count; i++)
            {
                if (m_SkillList[i].id == skillId)
                {
                    return m_SkillList[i];
                }
            }
            return null;
        }

        public SkillGui_ID GetSkillBySkillID(int skillId)
        {
            return GetSkillVO(skillId);
        }

        /// <summary>
        /// The first skill whose panel group is key, or null.
        /// </summary>
        public SkillGui_ID GetSkillByKey(int key)
        {
            for (int i = 0; i < m_SkillList.Count; i++)
            {
                if (m_SkillList[i].key == key)
                {
                    return m_SkillList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// -1 when the hero has no skill with this id.
        /// </summary>
        public int GetKeyBySkillID(int skillId)
        {
            SkillGui_ID skill = GetSkillVO(skillId);
            if (skill == null)
            {
                return -1;
            }
            return skill.key;
        }

        public List<SkillGui_ID> GetActivatedSkill()
        {
            return m_SkillList.FindAll(skill => skill.activated);
        }

        /// <summary>
        /// 是否三连击技能
        /// </summary>
        public bool IsThreeAttack(int skillId)
        {
            return GameRule.IsA3ASkill(GetKeyBySkillID(skillId));
        }
    }
}
