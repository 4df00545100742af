/*
 * Walks a pawn by pathfinding to a target point, with the navigation of BaseNaviState.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 寻路移动状态：从当前位置寻路走到目标点（可跨地图，先走到传送点），走到后站立。
    /// </summary>
    public class StateMoveTo : BaseNaviState
    {
        public StateMoveTo()
        {
            eStateType = Pawn_State_Type.ePawnState_MoveToPosition;
        }

        /// <summary>
        /// Enters even when no path is found; the first tick then makes the pawn stand.
        /// </summary>
        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            if (!base.VEnterState(stateDataPtr))
                return false;

            MoveToPositionStateData data = stateDataPtr as MoveToPositionStateData;
            if (data != null && data.EnterParamsData != null)
            {
                // The map id lets StartNavi plan toward another map; missing data skips planning.
                StartNavi(data.EnterParamsData.aimPosi, data.EnterParamsData.mapID);
            }
            if (m_bNaviOK)
            {
                ControllerPawn.CrossFade(PawnAnimationName.ANI_WALK, WrapMode.Loop, WALK_CROSSFADE_TIME);
            }
            return m_bNaviOK;
        }

        public override void VTick(float deltaTime)
        {
            // Without a path the pawn stands on the first tick instead of running the base
            // navigation.
            if (!m_bNaviOK)
            {
                ControllerPawn.Stand(false);
                return;
            }
            base.VTick(deltaTime);
        }
    }
}
