/*
 * Loops the stand animation once the base entry succeeds; with no tick of its own, the pawn stays
 * in place until another state replaces it.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 站立状态：循环播放待机动作，原地不动，直到别的状态接管。
    /// </summary>
    public class StateStand : StateBase
    {
        private const float CROSSFADE_TIME = 0.3f;

        public StateStand()
        {
            eStateType = Pawn_State_Type.ePawnState_Stand;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            if (!base.VEnterState(stateDataPtr))
                return false;

            ControllerPawn.CrossFade(PawnAnimationName.ANI_STAND, WrapMode.Loop, CROSSFADE_TIME);
            return true;
        }
    }
}
