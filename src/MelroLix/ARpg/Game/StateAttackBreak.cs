/*
 * Plays a hit reaction. StateAttackBreakEnterParams carries a skill id and a killer id, and
 * StateAttackBreak plays the injured animation once, then stands the pawn when its timer expires.
 * For monsters below elite quality the duration is extended by StiffActionComp.STIFF_ACTION_TIME
 * and a stiff action is started, whose start and end callbacks are forwarded to the pawn. VStop
 * ends any stiff action that is still set.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    public class StateAttackBreakEnterParams : IResetable
    {
        public int skillId;
        public int killerId;
        public void ResetPoolItem()
        {
            skillId = 0;
            killerId = 0;
        }
    }

    /// <summary>
    /// 攻击打断攻击
    /// </summary>
    public class StateAttackBreak : StateBase
    {
        StiffActionComp stiffAction;

        public StateAttackBreak()
        {
            eStateType = Pawn_State_Type.ePawnState_AttackBreak;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            if (!base.VEnterState(stateDataPtr))
                return false;
            
            float time = GetDurationTime();
            safeTime.Start(time);
            ControllerPawn.PlayOnce("injured", 1f, WrapMode.Once);
            return true;
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);

            if (safeTime.IsOK())
            {
                m_iPawn.Stand(false);
            }
        }

        public override void VStop()
        {
            base.VStop();
            // The stiff action is ended even when the state is left before its timer runs out.
            ClearStiffAction();
        }

        private float GetDurationTime()
        {
            float time = ControllerPawn.GetAnimLength("injured");
            if (ControllerPawn.Data.Type == (int)ACTOR_TYPE.TYPE_MONSTER)
            {
                Table_MonsterInfo monsterInfo = TableManager.GetMonsterConfig(ControllerPawn.Data.ModelID);
                if (monsterInfo.quality < (int)PawnQuality.ePawnQuality_Elite) //仅普通怪
                {
                    // The StiffActionComp is created on first use and reused on later entries of
                    // this instance; ResetPoolItem drops it.
                    if (stiffAction == null)
                    {
                        stiffAction = new StiffActionComp();
                    }
                    time += StiffActionComp.STIFF_ACTION_TIME;
                    // EndStiffAction runs before StartStiffAction so that an action left over from
                    // an earlier hit is ended before the new one begins.
                    stiffAction.EndStiffAction();
                    stiffAction.StartStiffAction(OnStartStiffAction, OnEndStiffAction, 0f, 0.25f, 0.3f);
                }
            }
            return time;
        }

        private void OnStartStiffAction()
        {
            ControllerPawn.OnStartStiffAction();
        }

        private void OnEndStiffAction(float aniPlayTime)
        {
            ControllerPawn.OnEndStiffAction(aniPlayTime);
        }

        private void ClearStiffAction()
        {
            if (stiffAction != null)
            {
                stiffAction.EndStiffAction();

            }

        }

        public override void ResetPoolItem()
        {
            base.ResetPoolItem();
            stiffAction = null;
        }
    }

}
