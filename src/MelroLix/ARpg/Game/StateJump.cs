/*
 * Carries a pawn from a start to an end point along an arc, over a time set by the horizontal
 * distance. VEnterState places the pawn at the start, faces the end, sets IsFly and starts the
 * timer. VTick places the pawn from the timer's progress each frame; when the timer is ready it
 * snaps to the end, clears IsFly, queues the landing command for the player's own pawn and idles.
 * VStop also clears IsFly, so an interrupted jump does not leave the flag set.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 跳跃状态：沿正弦弧线从起点跳到终点，落地后待机（主角继续导航会话并通知服务器落地）。
    /// </summary>
    public class StateJump : StateBase
    {
        /// <summary>
        /// Peak height, reached at mid-jump where sin(0.5·π) is 1.
        /// </summary>
        private const float JUMP_HEIGHT = 3f;
        /// <summary>
        /// Horizontal speed of a jump in metres per second, and the shortest jump time.
        /// </summary>
        private const float JUMP_SPEED = 10f;
        private const float MIN_JUMP_TIME = 0.5f;

        private Vector3 startPosi;
        private Vector3 endPosi;
        private TTimer jumpTimer = new TTimer(0f);

        public StateJump()
        {
            eStateType = Pawn_State_Type.ePawnState_Jump;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            if (!base.VEnterState(stateDataPtr))
                return false;

            StateJumpData data = stateDataPtr as StateJumpData;
            if (data == null || data.JumpEnterParamsData == null)
            {
                return false;
            }
            startPosi = data.JumpEnterParamsData.startPosi;
            endPosi = data.JumpEnterParamsData.endPosi;
            // Only x and z count, so a change of height alone gives the shortest time.
            float dist = Vector2.Distance(new Vector2(startPosi.x, startPosi.z), new Vector2(endPosi.x, endPosi.z));
            // Example: 8 m gives 0.8 s; 3 m gives 0.3 s, which is raised to 0.5 s.
            jumpTimer.SetTime(Mathf.Max(MIN_JUMP_TIME, dist / JUMP_SPEED));
            jumpTimer.Reset();

            ControllerPawn.Postion = startPosi;
            if (ControllerPawn.ActorModule != null)
            {
                ControllerPawn.ActorModule.FaceTo(endPosi);
            }
            ControllerPawn.IsFly = true;
            ControllerPawn.CrossFade("jump", WrapMode.Once, 0f);
            return true;
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            jumpTimer.Update(deltaTime);
            float percent = jumpTimer.GetPercent();
            // Straight-line position plus sin(percent·π)·3, which is 0 at both ends; at percent
            // 0.5 the pawn is 3 above the midpoint.
            Vector3 pos = Vector3.Lerp(startPosi, endPosi, percent);
            pos.y += Mathf.Sin(percent * Mathf.PI) * JUMP_HEIGHT;
            ControllerPawn.Postion = pos;
            if (jumpTimer.isReady())
            {
                // Setting endPosi exactly leaves no arc offset or lerp rounding at landing.
                ControllerPawn.Postion = endPosi;
                ControllerPawn.IsFly = false;
                // Only the player's own pawn tells the server that it landed.
                if (ControllerPawn.IsSelf)
                {
                    IEngineCommandDataPtr cmd = TEngineFactory.CreateCommand(CommandType.eCmdType_SendJumpOver);
                    if (cmd != null)
                    {
                        CommandManager.GetIns().VQueueCommand(cmd);
                    }
                }
                ControllerPawn.Idle(true);
            }
        }

        public override void VStop()
        {
            base.VStop();
            ControllerPawn.IsFly = false;
        }

        public override void ResetPoolItem()
        {
            base.ResetPoolItem();
            jumpTimer.ResetPoolItem();
            startPosi = Vector3.zero;
            endPosi = Vector3.zero;
        }
    }
}
