/*
 * Starts the dying sequence. It clears body highlighting, sets current HP to 0, shows the pawn and
 * turns off its shadow. When the pawn is a monster, it starts the death effect with the killer and
 * killer skill ids. Finally it plays the death animation once, held on its last frame.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 濒死状态
    /// </summary>
    public class StateDying : StateBase
    {
        public StateDying()
        {
            eStateType = Pawn_State_Type.ePawnState_Dying;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            if (!base.VEnterState(stateDataPtr))
                return false;
            
            //取消各种亮
            ControllerPawn.ClearBodyBright();
            //用来中断寻路用
            ControllerPawn.Data.CurrHP = 0;
            ControllerPawn.PawnModule.VShow();
            StartDeath();
            ControllerPawn.PawnModule.PlayOnce("death", 1, WrapMode.ClampForever);
            return true;
        }

        /// <summary>
        /// 怪物死亡之后伴随死光
        /// </summary>
        private void StartDeath()
        {
            ControllerPawn.ActorModule.ActivityShadow(false);

            // Only monsters get StartDeath; other actor types only lose their shadow here.
            if (ActorsManager.Instance.ActorIsCurrType(ControllerPawn, (int)ACTOR_TYPE.TYPE_MONSTER))
            {
                ControllerPawn.PawnModule.StartDeath(ControllerPawn.killerID, ControllerPawn.killerSkillID);
            }
        }
    }
}
