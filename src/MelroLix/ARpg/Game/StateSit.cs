/*
 * Loops the sit animation once the base entry succeeds; with no tick of its own, the pawn holds
 * still until another state replaces it.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 打坐状态：循环播放打坐动作，站起由 Pawn.SitDown 切回待机。
    /// </summary>
    public class StateSit : StateBase
    {
        private const float CROSSFADE_TIME = 0.3f;

        public StateSit()
        {
            eStateType = Pawn_State_Type.ePawnState_Sit;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            if (!base.VEnterState(stateDataPtr))
                return false;

            ControllerPawn.CrossFade("sit", WrapMode.Loop, CROSSFADE_TIME);
            return true;
        }
    }
}
