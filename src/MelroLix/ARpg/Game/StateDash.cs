/*
 * Moves the pawn to a skill position during the skill's wind-up and plays the skill animation.
 * Entry caps the wind-up time from GetQiShouTime(1) at 500 ms, picks a destination from the
 * skill's positionType, starts the dash and starts safeTime from the animation length. Each tick,
 * MoveToPos interpolates the position until dashTimer is ready. After that, the local player may
 * idle early during a3a or navigation sessions once the action cooldown allows, while other pawns
 * stand when safeTime expires. The pawn is marked as flying until VStop.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 冲撞状态
    /// </summary>
    public class StateDash : BaseAttackState
    {
        private const float CROSSFADE_TIME = 0.1f; //polish param  
        private Vector3 endPosi;		   //结束位置
        private Vector3 startPosi;		   //开始位置
        private float jumpHeight;			//高度
        private TTimer dashTimer = new TTimer(0);

        public StateDash()
        {
            eStateType = Pawn_State_Type.ePawnState_Dash;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            DashStateData data = (DashStateData)stateDataPtr;
            // The wind-up is treated as milliseconds and capped at 500, so 700 gives 0.5 seconds
            // and 300 gives 0.3 seconds.
            float qiShouTime = Mathf.Min(500f, data.sk.GetQiShouTime(1)) / 1000f;
            //调整偏移点
            Actor enemySprite = ControllerPawn.SeleteActor;
            Vector3 destPos = Vector3.zero;
            int posTpye = data.sk.positionType;
            // Only positionType 1 and 3 call StartDash; any other type starts no dash on entry.
            switch (posTpye)
            {
                case 1:
                {
                    if (enemySprite == null)
                    {
                        destPos = ControllerPawn.Postion;
                        StartDash(destPos, qiShouTime, 0);
                    }
                    else
                    {
                        // 先计算方位
                        Vector3 tmpVector = enemySprite.Postion - ControllerPawn.Postion;
                        tmpVector.Normalize();
                        tmpVector.y = 0;
                        // Type 1 stops positionValue short of the enemy along the line from the
                        // pawn. For an enemy 5 units away at the same height with positionValue 2,
                        // the point lies 3 units from the pawn.
                        Vector3 tPointVector = enemySprite.Postion - tmpVector * data.sk.positionValue;
                        // The point is clamped by CheckBlockPos from the current position, then
                        // its height is taken from the scene lookup on layer 12.
                        destPos = PathFindingHelp.GetInst().CheckBlockPos(ControllerPawn.Postion, tPointVector);
                        destPos = TTools.IsHitSomeThingInSceneByLayerReturnPos(destPos, 12);
                        ControllerPawn.ActorModule.FaceTo(enemySprite.Postion);
                        StartDash(destPos, qiShouTime, 0);
                    }
                }
                    break;
                case 3:
                {
                    Vector3 npos = new Vector3(data.posx + 0.5f, 0, data.posz + 0.5f);
                    Vector3 startPos = ControllerPawn.Postion;
                    // When the current x or z is 1001 or more, the target itself is used as the
                    // start of the block check.
                    if (startPos.x >= 1001f || startPos.z >= 1001f)
                    {
                        startPos = npos;
                    }
                    destPos = PathFindingHelp.GetInst().CheckBlockPos(startPos, npos);
                    destPos = TTools.IsHitSomeThingInSceneByLayerReturnPos(destPos, 12);
                    ControllerPawn.ActorModule.FaceTo(destPos);
                    // A negative positionValue turns the pawn 180 degrees after it faces the
                    // destination, so it moves facing away.
                    if (data.sk.positionValue < 0)
                    {
                        ControllerPawn.RotateDegree += 180;
                    }
                    StartDash(destPos, qiShouTime, 0);
                }
                    break;
            }
            string strAniName = GetSkillActionName(data.sk.id);
            //动作时间修正
            safeTime.Start(ControllerPawn.PawnModule.GetAnimLength(strAniName) - CROSSFADE_TIME);
            ControllerPawn.CrossFade(strAniName, WrapMode.Once, CROSSFADE_TIME);
            ControllerPawn.IsFly = true;
            // Returns false without calling the base entry, so the data pointer is not stored.
            return false;
        }

        public override void VStop()
        {
            base.VStop();
            ControllerPawn.PawnModule.ResetAllAnim();
            ControllerPawn.IsFly = false;
            CheckJoystickCanMove();
        }

        public override void VTick(float deltaTime)
        {
            //完成了判断时间用的位置移动过程
            bool ret = MoveToPos(deltaTime);
            if (ret)
            {
                if (ControllerPawn.Data.isSelf)
                {
                    //三连击需要特别处理
                    if ((((HumanPawn) ControllerPawn).fsmSession.a3aSession != null ||
                        ((HumanPawn) ControllerPawn).fsmSession.naviSession != null)
                        && ((HumanPawn) ControllerPawn).HeroCDData.IsActionCDOK)
                    {
                        ControllerPawn.Idle();
                    }
                    else if (safeTime.IsOK())
                    {
                        ControllerPawn.Idle();
                    }
                }
                else if (safeTime.IsOK())
                {
                    ControllerPawn.Stand(false);
                }
            }
        }

        /** 移动到技能位置
        * @param deltaTime 帧间隔
        * @return 移动完成返回true
        * @since 2015-12-07 15:40:30
        */
        private bool MoveToPos(float deltaTime)
        {
            if (!this.dashTimer.isReady())
            {
                //等待集中过程中。
                this.dashTimer.Update(deltaTime);
                //计算等待百分比
                float precent = this.dashTimer.GetPercent();

                //计算出角色当前位置
                Vector3 tpos = Vector3.Lerp(this.startPosi, this.endPosi, precent);
                //正弦跳。Sin从0到0.5输出0至1。走完应无跳跃高度。
                tpos.y += Mathf.Sin(precent * Mathf.PI) * jumpHeight;
                ControllerPawn.Postion = tpos;
                return false;
            }
            //等待完毕
            return true;
        }

        private void StartDash(Vector3 npos, float time, float p_jumpHeight)
        {
            this.startPosi = ControllerPawn.Postion;
            this.endPosi = npos;
            this.dashTimer.SetTime(time);
            this.dashTimer.Reset();
            this.jumpHeight = p_jumpHeight;
            // A zero duration places the pawn at the destination at once.
            if (time == 0)
            {
                ControllerPawn.Postion = endPosi;
            }
        }


        private void OnEffectLoad(string strAniName)
        {
            safeTime.Start(ControllerPawn.PawnModule.GetAnimLength(strAniName));
            ControllerPawn.CrossFade(strAniName, WrapMode.Once, CROSSFADE_TIME, 1, 4, 1f);
        }

        public override void ResetPoolItem()
        {
            base.ResetPoolItem();
            if (dashTimer != null)
            {
                dashTimer.ResetPoolItem();
            }
            else
            {
                dashTimer = new TTimer();
            }
            endPosi = Vector3.zero;
            startPosi = Vector3.zero;
            jumpHeight = 0;
        }
    }
}
