using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 控制器基类：一个控制器驱动一个角色，ControllerManager 按 ControllerId 保存并每帧驱动。
    /// </summary>
    public class BaseController : TBaseClass
    {
        private int m_nControllerId = -1;
        private int m_nControlPawnID = -1;

        /// <summary>
        /// Key in ControllerManager; the spawn code uses the sprite's IndexID.
        /// </summary>
        public int ControllerId
        {
            get { return m_nControllerId; }
            set { m_nControllerId = value; }
        }

        /// <summary>
        /// ActorId of the pawn this controller drives.
        /// </summary>
        public int ControlPawnID
        {
            get { return m_nControlPawnID; }
            set { m_nControlPawnID = value; }
        }

        /// <summary>
        /// The driven pawn, looked up by id each time, so a pawn that left the scene reads null.
        /// </summary>
        public virtual Pawn ControlPawn
        {
            get { return ActorsManager.Instance.GetActorById(ControlPawnID) as Pawn; }
        }

        /// <summary>
        /// Takes this controller out of ControllerManager if it is still the one stored under its id.
        /// </summary>
        public override void VRelease()
        {
            base.VRelease();
            if (ControllerManager.Instance.GetControllerByID(ControllerId) == this)
            {
                ControllerManager.Instance.DelController(ControllerId);
            }
        }
    }
}
