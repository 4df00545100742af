/*
 * Holds the pawn briefly, then passes control to ThinkAutoThreeAttack. If the selected actor is
 * missing or dead, it first crossfades to the looping ready animation and hands over at once;
 * otherwise it hands over once the 0.65-second safeTime has run out.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /** 英雄三连击等待网络状态
     *@since 2015-08-16 20:04:09
     */
    public class HeroA3AWaitNetState : StateBase
    {
        private const float TIMEOUT = 0.65f;
        private const float NET_TIME_DELAY = 0.3f;

        public HeroA3AWaitNetState()
        {
            eStateType = Pawn_State_Type.ePawnState_A3A_Wait_Net;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            safeTime.Start(TIMEOUT);
            // Unlike the base entry, this override does not store stateDataPtr and returns false
            // even though the timer has started.
            return false;
        }

       
        public override void VTick(float deltaTime)
        {
            if (ControllerPawn.SeleteActor == null || ControllerPawn.SeleteActor.IsDie)
            {
                ControllerPawn.CrossFade("ready", WrapMode.Loop, NET_TIME_DELAY);
                ControllerPawn.StateHandler.ThinkAutoThreeAttack();
                return;
            }
            if (safeTime.IsOK())
            {
                ControllerPawn.StateHandler.ThinkAutoThreeAttack();
            }
           
        }
    }	
}
