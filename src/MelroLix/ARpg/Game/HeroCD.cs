using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 主角的冷却：各技能CD、公共CD、出招后不能移动的时间、动作时间，以及出招后等待服务器回复。
    /// 时间都按真实时间（秒）计。
    /// </summary>
    public class HeroCD
    {
        /// <summary>
        /// A cast waits at most this long for the server's cooldown reply.
        /// </summary>
        private const float NET_WAIT_TIME = 1f;

        private Dictionary<int, float> m_dicKeyCDEnd = new Dictionary<int, float>();
        private SkillPublicCD m_iPublicCD;
        private int m_nPublicCDSkill = -1;
        private float m_fPublicCDEnd;
        private float m_fMoveCDEnd;
        private float m_fActionCDEnd;
        private float m_fNetCDEnd;

        private static float Now
        {
            get { return Time.realtimeSinceStartup; }
        }

        /// <summary>
        /// 出招动作是否已做完
        /// </summary>
        public bool IsActionCDOK
        {
            get { return Now >= m_fActionCDEnd; }
        }

        /// <summary>
        /// 是否没有在等服务器回复上一次出招
        /// </summary>
        public bool IsNetCDOK
        {
            get { return Now >= m_fNetCDEnd; }
        }

        public bool CanMove()
        {
            return Now >= m_fMoveCDEnd;
        }

        /// <summary>
        /// 技能自身的CD是否已好
        /// </summary>
        public bool IsKeyCDOK(int skillId)
        {
            float end;
            return !m_dicKeyCDEnd.TryGetValue(skillId, out end) || Now >= end;
        }

        /// <summary>
        /// 技能自身CD已好，且不在别的技能的公共CD里
        /// </summary>
        public bool CanAttack(int skillId)
        {
            return IsKeyCDOK(skillId) && GetPublicCDInfo(skillId) == null;
        }

        /// <summary>
        /// Client side cooldown when the hero casts (cdTime in seconds); the three-attack chain
        /// has none. A cast (cdTime above 0) also waits for the server's reply; 0 only makes the
        /// skill ready again.
        /// </summary>
        public void StartClientCD(int skillId, bool isThreeAttack, float cdTime = 0f)
        {
            m_dicKeyCDEnd[skillId] = isThreeAttack ? Now : Now + cdTime;
            if (cdTime > 0f)
            {
                m_fNetCDEnd = Now + NET_WAIT_TIME;
            }
        }

        /// <summary>
        /// 公共CD（毫秒）：出招后这段时间内别的技能不能放，主角也不能移动
        /// </summary>
        public void StartPublicCD(int skillId, int publicTime)
        {
            m_nPublicCDSkill = skillId;
            m_fPublicCDEnd = Now + publicTime / 1000f;
            m_fMoveCDEnd = Mathf.Max(m_fMoveCDEnd, m_fPublicCDEnd);
            m_iPublicCD = new SkillPublicCD();
            m_iPublicCD.totalTime = publicTime;
        }

        /// <summary>
        /// 还在限制这个技能的公共CD，没有时为null
        /// </summary>
        public SkillPublicCD GetPublicCDInfo(int skillId)
        {
            if (m_iPublicCD == null || skillId == m_nPublicCDSkill || Now >= m_fPublicCDEnd)
            {
                return null;
            }
            return m_iPublicCD;
        }

        /// <summary>
        /// 出招动作时间（秒）
        /// </summary>
        public void SetActionCD(float time)
        {
            m_fActionCDEnd = Now + time;
        }

        /// <summary>
        /// 服务器回复的CD（秒）：不能移动的时间与技能CD，收到后不再等待服务器。
        /// </summary>
        public void StartCD(float canNotMoveTime, int skillId, float cdTime)
        {
            m_fMoveCDEnd = Now + canNotMoveTime;
            m_dicKeyCDEnd[skillId] = Now + cdTime;
            m_fNetCDEnd = 0f;
        }
    }
}
