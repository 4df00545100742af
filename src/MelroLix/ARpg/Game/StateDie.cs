/*
 * Enters the final death pose: after the base entry stores the data, it turns off the pawn's
 * shadow and stops the death animation at its end.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 死亡状态
    /// </summary>
    public class StateDie : StateBase
    {
        public StateDie()
        {
            eStateType = Pawn_State_Type.ePawnState_Die;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            if (!base.VEnterState(stateDataPtr))
                return false;
            ControllerPawn.ActorModule.ActivityShadow(false);
            ControllerPawn.PawnModule.StopAtEnd("death");
            return true;
        }
    }
}
