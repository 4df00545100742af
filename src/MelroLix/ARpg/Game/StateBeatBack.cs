/*
 * Knocks a pawn back to a target cell. The enter params supply the target x and z, the move time,
 * the jump height and a minimum stay time. Entry moves the target to the cell centre, takes its
 * height from TTools.IsHitSomeThingInSceneByLayerReturnPos with layer 12, starts the dash and
 * marks the pawn as flying. Each tick, tUpdate moves the pawn along a straight line plus a sine
 * arc until dashTimer is ready, then idles the pawn once safeTime has also expired. VStop clears
 * the flying flag.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    public class StateBeatBackEnterParams : IResetable
    {
        /// <summary>
        /// Target cell coordinates as integers; entry adds 0.5 to each, so posx 10 becomes x 10.5.
        /// </summary>
        public int posx;
        public int posz;
        public int height;
        public float time;
        /// <summary>
        /// Seconds given to safeTime on entry; tUpdate idles the pawn only after both the move time
        /// and this time have passed.
        /// </summary>
        public float safeTime;

        public void ResetPoolItem()
        {
            posx = 0;
            posz = 0;
            height = 0;
            time = 0;
            safeTime = 0;
        }
    }
    /** 英雄后退状态
     *@since 2015-12-07 13:42:09
     */
    public class StateBeatBack : StateBase
    {
        private Vector3 endPosi;		   //结束位置
        private Vector3 startPosi;		   //开始位置
        private float jumpHeight;			  //跳跃高度
        private TTimer dashTimer = new TTimer(0f);			  //跳跃时间

        public StateBeatBack()
        {
            this.eStateType = Pawn_State_Type.ePawnState_BeatBack;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            if (!base.VEnterState(stateDataPtr))
                return false;
         
            StateBeatBackData data = (StateBeatBackData)stateDataPtr;
            Vector3 npos = new Vector3(data.StateBeatBackEnterParams.posx + 0.5f, 0, data.StateBeatBackEnterParams.posz + 0.5f);
            // Only the y of the returned point is kept, so x and z stay at the cell centre.
            npos.y = TTools.IsHitSomeThingInSceneByLayerReturnPos(npos, 12).y;
            StartDash(npos, data.StateBeatBackEnterParams.time, data.StateBeatBackEnterParams.height);
            safeTime.Start(data.StateBeatBackEnterParams.safeTime);
            ControllerPawn.IsFly = true;
            return true;
        }

        public override void VStop()
        {
            base.VStop();
            ControllerPawn.IsFly = false;
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);

            if (tUpdate())
            {
            }
        }

        /**
        * 开始后退位移
        * @param npos 结束位置
        * @param time 位移耗时
        * @param p_jumpHeight 跳跃高度
        * @since 2015-12-07 15:40:30
        */
        private void StartDash(Vector3 npos, float time, float p_jumpHeight)		//tPoint客户端坐标
        {
            if (null == ControllerPawn)
                return;

            this.startPosi = ControllerPawn.Postion;			//开始点
            this.endPosi = npos;		//结束点
            this.dashTimer.SetTime(time);
            this.dashTimer.Reset();

            this.jumpHeight = p_jumpHeight;			//最后达到的跳跃高度

            if (ActorsManager.Instance.SelfPawn != null)
            {
                // The pawn faces the local player's selected actor, not a target of its own; when
                // there is no such actor, the facing is left unchanged.
                Actor pDashAttack = ActorsManager.Instance.SelfPawn.SeleteActor;
                if (pDashAttack != null && ControllerPawn.ActorModule != null)
                {
                    ControllerPawn.ActorModule.FaceTo(pDashAttack.Postion);
                }
            }

            // A zero duration places the pawn at the end point at once; the timer and jump height
            // have already been set above.
            if (time == 0)
            {
                ControllerPawn.Postion = npos;
            }

            // A GameObject with more than one child is treated as mounted and skips the animation
            // change; the positions and the timer are already set, so the move still happens.
            int childCount = 0;
            IEnginePawn module = this.ControllerPawn.PawnModule;
            if (module != null && module.GetGameObject() != null)
            {
                childCount = this.ControllerPawn.PawnModule.GetGameObject().transform.childCount;
            }
            //判断是否有坐骑
            if (childCount > 1)
            {
                //有坐骑
                return;
            }
            if (jumpHeight > 0f)
            {
                //目前只有跳跃播放动画。
                ControllerPawn.CrossFade("jump", WrapMode.Once, 0f);
            }
            else
            {
                ControllerPawn.CrossFade("ready", WrapMode.Once, 0f);
            }
        }

        /** 刷新后退
         * @return 如果已经结束，返回true，否则返回false
         * @since 2015-12-07 15:40:30
         */
        private bool tUpdate()
        {
            if (null == ControllerPawn)		//the object is null
                return false;

            if (!this.dashTimer.isReady())
            {
                //等待集中过程中。
                float time = Time.deltaTime + this.dashTimer.curtime * 0.02f;
                this.dashTimer.Update(time);
                //计算等待百分比
                float precent = this.dashTimer.GetPercent();

                //计算出角色当前位置
                Vector3 tpos = Vector3.Lerp(this.startPosi, this.endPosi, precent);
                //正弦跳。Sin从0到0.5输出0至1。走完应无跳跃高度。
                tpos.y += Mathf.Sin(precent * Mathf.PI) * jumpHeight;

                // For example, a height of 2 at 25% progress adds sin(0.25π)·2 ≈ 1.41 above the
                // straight line.
                ControllerPawn.Postion = tpos;
                //在普通人物，冲刺需要方向改变，指向目标
                HumanPawn hero = ActorsManager.Instance.SelfPawn as HumanPawn;
                if (hero != null)
                {
                    Actor dashAttack = hero.SeleteActor as Actor;
                    if (dashAttack != null && ControllerPawn.ActorModule != null)
                    {
                        ControllerPawn.ActorModule.FaceTo(dashAttack.Postion);
                    }
                }

                return false;
            }
            else			//等待完毕
            {
                // After the move ends, the pawn waits here until safeTime also expires, so a
                // safeTime shorter than the move time adds no wait.
                if (safeTime.IsOK())
                {
                    ControllerPawn.Idle();
                    return true;
                }
            }
            return false;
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
            endPosi=Vector3.zero;
            startPosi=Vector3.zero;
            jumpHeight=0;
        }
    }
}
