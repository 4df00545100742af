/*
 * Plays one skill cast. Entry reads the skill id and target from CombatStateData, works out the
 * action name and duration, starts safeTime with that duration, plays the animation and faces the
 * target. Each tick runs the base joystick check and idles the pawn when the timer expires. VStop
 * resets all animations before the base stop.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using ZLib;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 战斗状态
    /// </summary>
    public class StateCombat : BaseAttackState
    {
        private const float CROSSFADE_TIME = 0.1f;
        private const float OFFSET_TIME = 0.05f;
        private int m_nSkillID;
        public Actor destSprite;

        public StateCombat()
        {
            eStateType = Pawn_State_Type.ePawnState_Combat;
        }



        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            CombatStateData data = (CombatStateData)stateDataPtr;
            m_nSkillID = data.nSkillID;
            destSprite = ActorsManager.Instance.GetActorById(data.CombatTargetId);
            string strAniName = GetSkillActionName(m_nSkillID);
            // A configured action time of -1 means the animation length is used; any other value
            // is in milliseconds, so 800 becomes 0.8 seconds.
            float time = TableManager.GetSkillContent(m_nSkillID).GetActionTime();
            if (time == -1)
            {
                time = ControllerPawn.PawnModule.GetAnimLength(strAniName);
            }
            else
            {
                time *= 0.001f;
            }
            // For the local player with an a3a session the time is cut by 0.05 seconds, so 0.8
            // becomes 0.75 and the state idles that much sooner.
            time = CorrectSelfAutoThreeAttackTime(time);
            safeTime.Start(time);
            if (strAniName != null)
            {
                // Skill 303 loops its animation and runs StartSpiral for 0.01 seconds less than
                // the duration, instead of playing the animation once.
                if (m_nSkillID == 303)
                {
                    ControllerPawn.PawnModule.ResetAllAnim();
                    ControllerPawn.CrossFade(strAniName, WrapMode.Loop, CROSSFADE_TIME);
                    ControllerPawn.PawnModule.StartSpiral(time - 0.01f);
                }
                else
                {
                    ControllerPawn.CrossFade(strAniName, WrapMode.Once, CROSSFADE_TIME, 1, 4, 1f);
                }
            }
            if (destSprite != null)
            {
                ControllerPawn.ActorModule.FaceTo(destSprite.Postion);
            }
            return true;
        }

        public override void VStop()
        {
            if (ControllerPawn != null && ControllerPawn.PawnModule != null)
            {
                ControllerPawn.PawnModule.ResetAllAnim();
            }
            base.VStop();
            destSprite = null;
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            CheckJoystickCanMove();
            if (safeTime.IsOK())
            {
                ControllerPawn.Idle();
            }
        }

        private float CorrectSelfAutoThreeAttackTime(float time)
        {
            // Times of 0.05 or less are left unchanged, so the result never drops to zero or
            // below.
            if (ControllerPawn.Data.isSelf && ControllerPawn.fsmSession.a3aSession != null && time > OFFSET_TIME)
            {
                time -= OFFSET_TIME;
            }
            return time;
        }

        /** 技能ID
	    * @return 技能ID
	    * @since 2016-1-5 15:55:43
	    */
        public int SkillId
        {
            get { return m_nSkillID; }
        }

        public override void ResetPoolItem()
        {
            base.ResetPoolItem();
            m_nSkillID = 0;
            destSprite = null;
        }


    }
}
