using System.Collections.Generic;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 控制器管理：按 ControllerId 保存场景里所有控制器，每帧驱动它们。
    /// </summary>
    public class ControllerManager
    {
        private static ControllerManager m_iInstance;

        private Dictionary<int, BaseController> m_dicController = new Dictionary<int, BaseController>();
        private List<BaseController> m_ltTick = new List<BaseController>();

        public static ControllerManager Instance
        {
            get
            {
                if (m_iInstance == null)
                {
                    m_iInstance = new ControllerManager();
                }
                return m_iInstance;
            }
        }

        /// <summary>
        /// A controller already stored under the same id is dropped first and released.
        /// </summary>
        public void AddController(BaseController controller)
        {
            if (controller == null)
            {
                return;
            }
            BaseController old = null;
            if (m_dicController.TryGetValue(controller.ControllerId, out old) && old != controller)
            {
                m_dicController.Remove(controller.ControllerId);
                old.VRelease();
            }
            m_dicController[controller.ControllerId] = controller;
        }

        /// <summary>
        /// Removes and returns the controller of this id (null if there is none); the caller
        /// releases it.
        /// </summary>
        public BaseController DelController(int controllerId)
        {
            BaseController controller = null;
            if (m_dicController.TryGetValue(controllerId, out controller))
            {
                m_dicController.Remove(controllerId);
            }
            return controller;
        }

        public BaseController GetControllerByID(int controllerId)
        {
            BaseController controller = null;
            m_dicController.TryGetValue(controllerId, out controller);
            return controller;
        }

        /// <summary>
        /// Ticks a copy of the list, so a controller may add or remove controllers while ticking.
        /// </summary>
        public void VTick(float deltaTime)
        {
            m_ltTick.Clear();
            m_ltTick.AddRange(m_dicController.Values);
            for (int i = 0; i < m_ltTick.Count; i++)
            {
                m_ltTick[i].VTick(deltaTime);
            }
            m_ltTick.Clear();
        }

        /// <summary>
        /// Empties the manager and releases every controller it held.
        /// </summary>
        public void VRelease()
        {
            List<BaseController> list = new List<BaseController>(m_dicController.Values);
            m_dicController.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                list[i].VRelease();
            }
        }
    }
}
