/*
 * Drives the follow-up of an auto three-attack from the pawn's a3aSession each tick, choosing to
 * cast, wait or give up. The checks run in a fixed order. With no session the pawn idles. A
 * move-broken session is cleared once movement input is allowed. A missing target or a missing
 * current skill clears the session and idles. A pending break skill that can be cast takes
 * priority over the current skill. If nothing can be cast yet, the state simply waits for the next
 * tick.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 当三连击需要移动时处理
    /// </summary>
    public class HeroThinkAutoThreeAttackState : StateBase
    {
        private const float SHOUZHAO_TIMEOUT = 0.5f;

        public HeroThinkAutoThreeAttackState()
        {
            eStateType = Pawn_State_Type.ePawnState_Think_AutoThreeAttack;
        }

        /// <summary>
        /// Casts the shared pawn to HumanPawn with an explicit cast, so reading this property
        /// throws for a pawn of another type.
        /// </summary>
        protected HumanPawn ControllerHumPawn
        {
            get { return (HumanPawn) m_iPawn; }
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            safeTime.Start(SHOUZHAO_TIMEOUT);
            return false;
        }

        public override void VStop()
        {
            base.VStop();
        }

        public void ClearAutoThreeAttackSession()
        {
            ControllerHumPawn.ClearAutoThreeAttackSession();
        }


        public override void VTick(float deltaTime)
        {
            if (safeTime.IsOK())
            {
                // After the 0.5-second delay the ready animation is crossfaded once; restarting
                // the timer at 100000 seconds keeps it from firing again while in this state.
                safeTime.Start(100000);
                ControllerPawn.CrossFade("ready", WrapMode.Loop, 0.3f);
            }
            var autoThreeAttackSession = ControllerPawn.fsmSession.a3aSession;
            if (autoThreeAttackSession == null)
            {
                ControllerPawn.Idle();
                return;
            }
            if (autoThreeAttackSession.isBreakedByMove)
            {
                if (ControllerHumPawn.CanInputMove(true))
                {
                    ControllerHumPawn.ClearAutoThreeAttackSession();
                }
                return;
            }

            if (ControllerHumPawn.SeleteActor == null)
            {
                ControllerHumPawn.ClearAutoThreeAttackSession();
                ControllerPawn.Idle(false);
                return;
            }

            if (autoThreeAttackSession.breakSkillID != -1
                && ControllerHumPawn.CanCastSkill(autoThreeAttackSession.breakSkillID))
            {
                int breakSkill = autoThreeAttackSession.breakSkillID;
                ControllerHumPawn.UseSkill(breakSkill);
                return;
            }

            if (autoThreeAttackSession.currSkill == null)
            {
                ControllerHumPawn.ClearAutoThreeAttackSession();
                ControllerPawn.Idle(false);
                return;
            }

            if (ControllerHumPawn.CanCastSkill(autoThreeAttackSession.currSkill.id))
            {
                ControllerHumPawn.UseSkill(autoThreeAttackSession.currSkill.id);
                return;
            }
        }

        public override void ResetPoolItem()
        {
            base.ResetPoolItem();
        }
    }
}
