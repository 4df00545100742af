/*
 * Sends the pawn to the position and map in StateRobotBackHomeData.EnterParams. It plays the walk
 * loop when navigation starts and the stand loop when it does not, and entry also clears the
 * selected actor. While no path was found each tick makes the pawn stand; otherwise StateMoveTo's
 * tick drives the move.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 傀儡挂机回家状态
    /// </summary>
    public class HeroRobotBackHomeState: StateMoveTo
    {
        private bool isFindPathOK = false;

        public HeroRobotBackHomeState()
        {
            eStateType = Pawn_State_Type.ePawnState_RobotBackHome;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            StateRobotBackHomeData data = (StateRobotBackHomeData)stateDataPtr;
            if (data == null)
                return false;

            isFindPathOK = StartNavi(data.EnterParams.aimPosi, data.EnterParams.mapID);
            if (isFindPathOK)
                ControllerPawn.CrossFade("walk", WrapMode.Loop, 0.3f);
            else
                ControllerPawn.CrossFade("stand", WrapMode.Loop, 0.3f);

            //关掉挂机选取职责（本来只有挂机会才会这样，但是对于回家来说这样也是合理的，所以挂机控制回家一样有效）
            ControllerPawn.SeleteActor = null;
            return true;
        }

        public override void VTick(float deltaTime)
        {
            if (!isFindPathOK)
                ControllerPawn.Stand(false);
            else
                base.VTick(deltaTime);
        }
    }
}
