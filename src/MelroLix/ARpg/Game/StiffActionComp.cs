/*
 * Schedules a freeze of a hit animation through two delayed Tick callbacks: one at delay calls
 * onStart and marks the freeze, one at delay plus stiffTime calls onEnd with aniPlayTime. At most
 * one pair is pending, since a new start and EndStiffAction both remove pending callbacks first.
 */
using System;
using ZLib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 受击僵直：delay 后冻结受击动作（onStart），冻结 stiffTime 后从 aniPlayTime 处继续播放（onEnd）。
    /// 由 Tick 的延时回调驱动。
    /// </summary>
    public class StiffActionComp
    {
        /// <summary>
        /// 僵直时长（秒），受击状态的持续时间会加上它
        /// </summary>
        public const float STIFF_ACTION_TIME = 0.25f;

        private Action<float> m_OnEnd;
        private Action m_StartCallBack;
        private Action m_EndCallBack;
        private float m_fAniPlayTime;
        /// <summary>
        /// True between the two callbacks; EndStiffAction uses it to call onEnd when cancelled
        /// mid-freeze.
        /// </summary>
        private bool m_bStiffing;

        public StiffActionComp()
        {
        }

        public void StartStiffAction(Action onStart, Action<float> onEnd, float delay, float stiffTime, float aniPlayTime)
        {
            // Cancels an earlier freeze first; if it was frozen, its own onEnd runs before the new
            // one is stored.
            EndStiffAction();
            m_OnEnd = onEnd;
            m_fAniPlayTime = aniPlayTime;

            m_StartCallBack = delegate()
            {
                // Each callback nulls its own field when it runs, so EndStiffAction does not try
                // to remove one that already fired.
                m_StartCallBack = null;
                m_bStiffing = true;
                if (onStart != null)
                {
                    onStart();
                }
            };
            m_EndCallBack = delegate()
            {
                m_EndCallBack = null;
                m_bStiffing = false;
                if (m_OnEnd != null)
                {
                    m_OnEnd(m_fAniPlayTime);
                }
                m_OnEnd = null;
            };
            Tick.AddDelayCallback(m_StartCallBack, delay);
            // Example: delay 0.1 and stiffTime 0.25 freeze from 0.1 s to 0.35 s.
            Tick.AddDelayCallback(m_EndCallBack, delay + stiffTime);
        }

        /// <summary>
        /// Drops the pending callbacks; an animation that is frozen now is released at once.
        /// </summary>
        public void EndStiffAction()
        {
            if (m_StartCallBack != null)
            {
                Tick.RemoveCallback(m_StartCallBack);
                m_StartCallBack = null;
            }
            if (m_EndCallBack != null)
            {
                Tick.RemoveCallback(m_EndCallBack);
                m_EndCallBack = null;
            }
            if (m_bStiffing)
            {
                m_bStiffing = false;
                if (m_OnEnd != null)
                {
                    m_OnEnd(m_fAniPlayTime);
                }
            }
            m_OnEnd = null;
        }
    }
}
