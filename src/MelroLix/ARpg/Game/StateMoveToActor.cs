using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 追击状态：寻路走向选中的目标，进入技能距离后释放技能；目标移动时定时重新寻路。
    /// </summary>
    public class StateMoveToActor : BaseNaviState
    {
        /// <summary>
        /// The path to the target is found again this often while chasing.
        /// </summary>
        private const float REPATH_TIME = 0.5f;

        private int m_nSkillID;

        public StateMoveToActor()
        {
            eStateType = Pawn_State_Type.ePawnState_MoveToActor;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            if (!base.VEnterState(stateDataPtr))
                return false;

            MoveToActorStateData data = stateDataPtr as MoveToActorStateData;
            m_nSkillID = data != null ? data.m_nSkillID : 0;
            Actor target = ControllerPawn.SeleteActor;
            if (target == null)
            {
                return false;
            }
            StartNavi(target.Postion);
            safeTime.Start(REPATH_TIME);
            ControllerPawn.CrossFade(PawnAnimationName.ANI_WALK, WrapMode.Loop, WALK_CROSSFADE_TIME);
            return m_bNaviOK;
        }

        public override void VTick(float deltaTime)
        {
            Actor target = ControllerPawn.SeleteActor;
            if (target == null || target.IsDie)
            {
                ControllerPawn.Idle();
                return;
            }
            if (GameRule.IsCastSkillDistOK(ControllerPawn, target, m_nSkillID))
            {
                // In range: cast, and stand if the cast did not change the state.
                HumanPawn hero = ControllerPawn as HumanPawn;
                if (hero != null)
                {
                    hero.UseSkill(m_nSkillID);
                }
                if (ControllerPawn.CurrentState == this)
                {
                    ControllerPawn.Idle();
                }
                return;
            }
            // The target keeps moving, so the path is renewed on a timer or when it runs out.
            if (!m_bNaviOK || safeTime.IsOK())
            {
                safeTime.Start(REPATH_TIME);
                if (!StartNavi(target.Postion))
                {
                    ControllerPawn.Idle();
                    return;
                }
            }
            MovePath(deltaTime);
        }

        public override void ResetPoolItem()
        {
            base.ResetPoolItem();
            m_nSkillID = 0;
        }
    }
}
