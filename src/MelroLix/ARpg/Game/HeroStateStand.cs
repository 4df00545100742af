/*
 * Extends the standing state so it can resume a pending navigation. On each tick, after the base
 * tick, it checks for a navi session and calls Idle on the pawn when the local player pawn is not
 * frozen.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    public class HeroStateStand : StateStand
    {
        public HeroStateStand()
        {
            eStateType = Pawn_State_Type.ePawnState_Stand;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            base.VEnterState(stateDataPtr);
            return false;
        }


        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            CheckNaviSession();
        }

        private void CheckNaviSession()
        {
            // isFroze must be false and also equal to isFrozePrivate, so Idle runs only when both
            // flags are false.
            if (ControllerPawn.fsmSession.naviSession != null
                && !ActorsManager.Instance.SelfPawn.Data.isFroze
                && ActorsManager.Instance.SelfPawn.Data.isFroze ==
                ActorsManager.Instance.SelfPawn.Data.isFrozePrivate)
            {
                ControllerPawn.Idle();
            }
        }
    }
}
