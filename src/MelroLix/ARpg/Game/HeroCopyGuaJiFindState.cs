/*
 * Navigates the pawn toward an x/z point on a given map taken from StateHeroCopyGuaJiFindData,
 * with y set to 0. When a path is found, the pawn walks and the point is registered with
 * AutoFightManager. isFindPathOK records whether navigation started: while it is false each tick
 * makes the pawn stand, otherwise StateMoveTo's tick drives the movement. ResetPoolItem clears the
 * flag so a pooled instance starts fresh.
 */
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /** 副本挂机寻路状态
     */
    public class HeroCopyGuaJiFindState: StateMoveTo
    {
        private bool isFindPathOK = false;

        public HeroCopyGuaJiFindState()
        {
            eStateType = Pawn_State_Type.ePanwState_CopyGuaJiAutoFind;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            StateHeroCopyGuaJiFindData data = (StateHeroCopyGuaJiFindData)stateDataPtr;
            // A null pointer fails entry here; a pointer of another type would already have thrown
            // at the explicit cast above.
            if (data == null)
                return false;

            isFindPathOK = StartNavi(new Vector3(data.PosX, 0, data.PosZ), data.MapId);
            if (isFindPathOK)
            {
                ControllerPawn.CrossFade("walk", WrapMode.Loop, 0.3f);
                AutoFightManager.Instance.SetGuaJiPos(new Vector3(data.PosX, 0, data.PosZ));
            }
            else
            {
                ControllerPawn.CrossFade("stand", WrapMode.Loop, 0.3f);
            }
                

            return true;
        }

        public override void VTick(float deltaTime)
        {
            if (!isFindPathOK)
                ControllerPawn.Stand(false);
            else
                base.VTick(deltaTime);
        }

        protected override void OnPathComplete()
        {
            base.OnPathComplete();
        }

        public override void ResetPoolItem()
        {
            base.ResetPoolItem();
            isFindPathOK = false;
        }
    }

}
