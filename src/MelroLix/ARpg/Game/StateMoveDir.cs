/*
 * Walks a pawn in a joystick direction until another state takes over. VEnterState flattens and
 * normalises the given direction, sets the rotation, sends the move to the server for the player's
 * own pawn, and loops the walk animation. VTick moves the pawn each frame by speed times frame
 * time, refuses a step into a blocked cell, and passes the result through a scene check on the
 * ground layer.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 摇杆方向移动：朝给定方向一直走，前方是阻挡时原地踏步，直到停止命令让角色待机。
    /// </summary>
    public class StateMoveDir : StateBase
    {
        private const float CROSSFADE_TIME = 0.3f;

        /// <summary>
        /// Zero means no movement: VTick then returns at once.
        /// </summary>
        private Vector3 m_vDir = Vector3.zero;

        public StateMoveDir()
        {
            eStateType = Pawn_State_Type.ePawnState_MoveToDir;
        }

        /// <summary>
        /// Entry data of another type keeps the current direction.
        /// </summary>
        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            if (!base.VEnterState(stateDataPtr))
                return false;

            StateMoveToDirData data = stateDataPtr as StateMoveToDirData;
            if (data != null && data.StateMoveDirEnterParams != null)
            {
                StateMoveDirEnterParams param = data.StateMoveDirEnterParams;
                Vector3 dir = param._currVecNormalize;
                // Dropping y keeps the walk on the ground plane; a vertical or zero input leaves
                // the direction zero, so the pawn walks in place.
                dir.y = 0f;
                m_vDir = dir.sqrMagnitude > 0f ? dir.normalized : Vector3.zero;
                ControllerPawn.Rotation = param.rotation;
                SendDirToServer(param);
            }
            ControllerPawn.CrossFade(PawnAnimationName.ANI_WALK, WrapMode.Loop, CROSSFADE_TIME);
            return true;
        }

        /// <summary>
        /// 主角的方向移动同步给服务器
        /// </summary>
        private void SendDirToServer(StateMoveDirEnterParams param)
        {
            if (!ControllerPawn.IsSelf)
            {
                return;
            }
            // The server gets the ground x and z of the start, the direction code and the
            // direction vector.
            Send_MovePath cmd = (Send_MovePath)TEngineFactory.CreateCommand(CommandType.eCmdType_SendMoveTo);
            if (cmd == null)
            {
                return;
            }
            Vector3 pos = ControllerPawn.Postion;
            cmd.moveType = ENUM_SPRITE_MOVETYPE.MOVETYPE_DIRECTION;
            cmd.vStart = new Vector2(pos.x, pos.z);
            cmd.dir = param.dir;
            cmd._currVecNormalize = param._currVecNormalize;
            CommandManager.GetIns().VQueueCommand(cmd);
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            if (m_vDir == Vector3.zero)
            {
                return;
            }
            Vector3 pos = ControllerPawn.Postion;
            // Example: speed 5 and a 0.02 s frame move the pawn 0.1 along the direction.
            Vector3 next = pos + m_vDir * (ControllerPawn.Data.fMoveSpeed * deltaTime);
            // A pawn that already stands in a blocked cell may walk out of it.
            PathFindingHelp finder = PathFindingHelp.GetInst();
            // Cells are found by flooring x and z; a refused step leaves the pawn in place this
            // frame while the walk animation keeps playing.
            if (finder.GetBlock(Mathf.FloorToInt(next.x), Mathf.FloorToInt(next.z))
                && !finder.GetBlock(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.z)))
            {
                return;
            }
            // The result of the scene check on the ACT_GROUND layer becomes the new position.
            ControllerPawn.Postion = TTools.IsHitSomeThingInSceneByLayerReturnPos(next, SceneLayer.ACT_GROUND);
        }

        public override void ResetPoolItem()
        {
            base.ResetPoolItem();
            m_vDir = Vector3.zero;
        }
    }
}
