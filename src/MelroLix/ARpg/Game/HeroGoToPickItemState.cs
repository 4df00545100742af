/*
 * Walks the pawn to an item actor and rechecks every 0.4 seconds that the item is still valid.
 * Entry checks the item id, looks the item up among simple actors and starts navigation to its
 * position; if no path is found, the item is marked as unreachable. isFindPathOK gates every tick:
 * while it is false the pawn is made to stand, so an item that vanishes mid-walk halts the
 * approach at the next check.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Game
{
    public class HeroGoToPickItemState : StateMoveTo
    {
        private const float CHECK_TIME = 0.4f;
        private bool isFindPathOK = false;
        private int targetItemId = -1;

        public HeroGoToPickItemState()
        {
            eStateType = Pawn_State_Type.ePawnState_GotoPickItem;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            StateHeroGoToPickItemData data = (StateHeroGoToPickItemData)stateDataPtr;
            // Negative ids are rejected, which also keeps -1, the reset value of targetItemId,
            // from being used as a target.
            if (data == null || data.ItemId < 0)return false;

            targetItemId = data.ItemId;

            bool canFindItem = ActorsManager.Instance.IsValidItem(targetItemId);
            
            if (!canFindItem)
            {
                isFindPathOK = false;
            }
            else
            {
                //寻找物品的路径
                SimpleActor itemActor = ActorsManager.Instance.GetActorById((int)ACTOR_TYPE.TYPE_SIMPLE, targetItemId) as SimpleActor;
                {
                    isFindPathOK = StartNavi(itemActor.Postion);
                    if (isFindPathOK)
                    {
                        ControllerPawn.CrossFade("walk", WrapMode.Loop, 0.3f);
                        // The recheck timer is started only when a path exists, because VTick
                        // reads it only in that case.
                        safeTime.Start(CHECK_TIME);
                    }		
                    //不能到达，标记不能到达
                    else
                    {
                        itemActor.CanReach = false;
                    }
                }
            }

            return true;
        }

        public override void VTick(float deltaTime)
        {
            if (!isFindPathOK)
                ControllerPawn.Stand(false);
            else
            {
                base.VTick(deltaTime);
                if (safeTime.IsOK())
                {
                    // The timer is restarted before the validity check to keep a steady cadence:
                    // entering at t=0 gives checks at about 0.4, 0.8 and 1.2 seconds, until the
                    // item becomes invalid.
                    safeTime.Start(CHECK_TIME);
                    //检查物品的有效性
                    bool canFindItem = ActorsManager.Instance.IsValidItem(targetItemId);
                    if (!canFindItem)
                    {
                        isFindPathOK = false;
                    }
                }
            }
        }

        public override void ResetPoolItem()
        {
            base.ResetPoolItem();
            isFindPathOK = false;
            targetItemId = -1;
        }
    }
}
