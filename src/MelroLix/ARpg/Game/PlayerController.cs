using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 本地玩家控制器：带主摄像机跟随主角，并把摇杆输入变成主角的方向移动命令。
    /// </summary>
    public class PlayerController : BaseController
    {
        private int m_nPawnType = -1;
        private TLogicCamera m_iLogicCamera;

        public TLogicCamera LogicCamera
        {
            get { return m_iLogicCamera; }
        }

        /// <summary>
        /// The driven pawn is looked up by its type and id, as given to Attach.
        /// </summary>
        public override Pawn ControlPawn
        {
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
            if (m_iLogicCamera == null)
            {
                m_iLogicCamera = new TLogicCamera();
                m_iLogicCamera.VInit();
            }
            Pawn pawn = ControlPawn;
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
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(OnPlayerMove, (int)CommandType.eCmdType_PlayMove);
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
            MoveToDirCommand dirCmd = TEngineFactory.CreateCommand(CommandType.eCmdType_MoveToDir) as MoveToDirCommand;
            if (dirCmd == null)
            {
                return;
            }
            dirCmd.rotation = move._rotator;
            dirCmd.angle = move._rotator.eulerAngles.y;
            dirCmd._currVecNormalize = move.currVecNormalize;
            CommandManager.GetIns().VTriggerCommand(dirCmd);
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            if (m_iLogicCamera != null)
            {
                m_iLogicCamera.VTick(deltaTime);
            }
        }

        /// <summary>
        /// Safe to call more than once: the camera is released only the first time.
        /// </summary>
        public override void VRelease()
        {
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
