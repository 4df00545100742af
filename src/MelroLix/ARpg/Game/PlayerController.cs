/*
 * Drives the locally controlled pawn from input. Each frame a single touch is forwarded to
 * GameInputEvent, and the command manager calls back with joystick moves and touch begins.
 * Joystick moves become direction-move commands. Taps either set the pawn's selected actor or send
 * a move-to-position command for the tapped ground point. Attach must come before VInit, because
 * VInit resolves the pawn through the stored type and id to aim the logic camera; VRelease removes
 * the listeners and drops the camera.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 本地玩家控制器：带主摄像机跟随主角，并把摇杆输入变成主角的方向移动命令；点屏幕选中精灵或走向地面。
    /// </summary>
    public class PlayerController : BaseController
    {
        /// <summary>
        /// Stays -1 until Attach sets the actor type used by ControlPawn's lookup.
        /// </summary>
        private int m_nPawnType = -1;
        private TLogicCamera m_iLogicCamera;
        /// <summary>
        /// Reused every frame to hand the single touch to GameInputEvent.
        /// </summary>
        private List<TSTouch> m_ltTouch = new List<TSTouch>();

        public TLogicCamera LogicCamera
        {
            get { return m_iLogicCamera; }
        }

        /// <summary>
        /// The driven pawn is looked up by its type and id, as given to Attach.
        /// </summary>
        public override Pawn ControlPawn
        {
            // Resolved on every access rather than cached, so each caller null-checks the result.
            get { return ActorsManager.Instance.GetActorById(m_nPawnType, ControlPawnID) as Pawn; }
        }

        /// <summary>
        /// 绑定要控制的角色
        /// </summary>
        public void Attach(int pawnType, int actorId)
        {
            m_nPawnType = pawnType;
            ControlPawnID = actorId;
        }

        /// <summary>
        /// Builds the logic camera and points it at the attached pawn, then listens for the
        /// joystick.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            // Created only when absent, which is on the first init or after VRelease cleared it;
            // later VInit calls keep the existing camera.
            if (m_iLogicCamera == null)
            {
                m_iLogicCamera = new TLogicCamera();
                m_iLogicCamera.VInit();
            }
            Pawn pawn = ControlPawn;
            // Without a module the camera is still created, but it is not aimed at the pawn.
            if (pawn != null && pawn.ActorModule != null)
            {
                m_iLogicCamera.RelationPawn = pawn;
                m_iLogicCamera.SetInitCameraData();
            }
            VAddListenerToICommandManagerPtr();
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            CommandManager.GetIns().VAddListener(OnPlayerMove, (int)CommandType.eCmdType_PlayMove);
            CommandManager.GetIns().VAddListener(OnTouch, (int)T_InputType.E_Touch_Begin);
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(OnPlayerMove, (int)CommandType.eCmdType_PlayMove);
            CommandManager.GetIns().VRemoveListener(OnTouch, (int)T_InputType.E_Touch_Begin);
        }

        /// <summary>
        /// 摇杆移动：转成主角的方向移动命令
        /// </summary>
        private void OnPlayerMove(IEngineCommandDataPtr cmd)
        {
            PlayerMoveCommand move = cmd as PlayerMoveCommand;
            if (move == null)
            {
                return;
            }
            // The joystick command is translated, not forwarded: its rotation, yaw and normalized
            // direction are copied into a new direction-move command.
            MoveToDirCommand dirCmd = TEngineFactory.CreateCommand(CommandType.eCmdType_MoveToDir) as MoveToDirCommand;
            if (dirCmd == null)
            {
                return;
            }
            dirCmd.rotation = move._rotator;
            // Yaw in degrees from the rotation; for example, a rotator facing +X gives 90.
            dirCmd.angle = move._rotator.eulerAngles.y;
            dirCmd._currVecNormalize = move.currVecNormalize;
            CommandManager.GetIns().VTriggerCommand(dirCmd);
        }

        /// <summary>
        /// 点击：点中的精灵成为主角的目标，否则主角寻路走到点中的地面
        /// </summary>
        private void OnTouch(IEngineCommandDataPtr cmd)
        {
            TouchCommand touch = cmd as TouchCommand;
            Pawn pawn = ControlPawn;
            // A tap while a full-screen window covers the world is the window's.
            if (touch == null || touch.eType != T_InputType.E_Touch || pawn == null || m_iLogicCamera == null
                || UIWindowContorl.GetInstance().IsFullScreenOpened)
            {
                return;
            }
            int nId;
            int eType;
            m_iLogicCamera.ScreenToSprite(touch.m_vScenePos, out nId, out eType);
            // A negative type from ScreenToSprite means no sprite was hit, so no lookup is made.
            Actor actor = eType < 0 ? null : ActorsManager.Instance.GetActorById(eType, nId);
            if (actor != null)
            {
                // Tapping the controlled pawn itself leaves the selection unchanged but still
                // skips the ground move.
                if (actor != pawn)
                {
                    pawn.SeleteActor = actor;
                }
                return;
            }
            // A miss of the ground comes back as this far-off point.
            Vector3 vPos = m_iLogicCamera.ScreenToLandWorldPoint(touch.m_vScenePos);
            // Only the x coordinate is checked against the miss value.
            if (vPos.x == 100001.0f)
            {
                return;
            }
            // Direct cast, so the factory must return a MoveToPositionCommand for eCmdType_MoveTo.
            MoveToPositionCommand moveCmd = (MoveToPositionCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_MoveTo);
            moveCmd.vPos = vPos;
            CommandManager.GetIns().VTriggerCommand(moveCmd);
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            // After VRelease the camera is gone, so only the base tick runs.
            if (m_iLogicCamera != null)
            {
                m_iLogicCamera.VTick(deltaTime);
            }
            // One finger on the screen goes to GameInputEvent, which queues the touch commands.
            if (Input.touchCount == 1)
            {
                // With zero or two or more fingers nothing is forwarded; only this touch's phase
                // and position are copied.
                Touch touch = Input.GetTouch(0);
                TSTouch tsTouch = new TSTouch();
                tsTouch.phase = touch.phase;
                tsTouch.position = touch.position;
                m_ltTouch.Clear();
                m_ltTouch.Add(tsTouch);
                GameInputEvent.Instance.OnTouch(m_ltTouch);
            }
        }

        /// <summary>
        /// Safe to call more than once: the camera is released only the first time.
        /// </summary>
        public override void VRelease()
        {
            // Removing the listeners first stops further move and touch callbacks before the
            // camera is dropped.
            VRemoveListenerToICommandManagerPtr();
            if (m_iLogicCamera != null)
            {
                m_iLogicCamera.VRelease();
                m_iLogicCamera = null;
            }
            base.VRelease();
        }
    }
}
