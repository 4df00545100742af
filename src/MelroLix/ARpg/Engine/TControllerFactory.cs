/*
 * Maps each controller type to one creator delegate and builds controllers through it. Registering
 * fills a free slot, removing clears a slot only for the matching or a null creator, and creating
 * calls the stored creator. A type therefore yields controllers only between a successful
 * registration and its removal.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Controller对象创建类，与 TCommandFactory 同样的注册规则
    /// </summary>
    public class TControllerFactory
    {
        /// <summary>
        /// Controller创建函数列表
        /// </summary>
        private readonly Dictionary<T_ControllerType, ControllerCreater> m_ltControllerCreator = new Dictionary<T_ControllerType, ControllerCreater>();

        private Dictionary<T_ControllerType, ControllerCreater> ControllerCreatorList { get { return m_ltControllerCreator; } }

        /// <summary>
        /// A type registered with a null creator counts as free; a non-null creator is never
        /// overwritten, so registering it again returns false until it is removed.
        /// </summary>
        public bool RegisterController(T_ControllerType cmdType, ControllerCreater creator)
        {
            ControllerCreater matchCreater = null;
            if (!ControllerCreatorList.TryGetValue(cmdType, out matchCreater))
            {
                // Add would throw on an existing key; it runs only after TryGetValue found none.
                ControllerCreatorList.Add(cmdType, creator);
            }
            else if (matchCreater == null)
            {
                ControllerCreatorList[cmdType] = creator;
            }
            else
            {
                return false;
            }
            return true;
        }

        public bool RemoveControllerRegister(T_ControllerType cmdType, ControllerCreater creator)
        {
            ControllerCreater matchCreater = null;
            if (ControllerCreatorList.TryGetValue(cmdType, out matchCreater))
            {
                // For example, registering creator A and then removing with creator B returns
                // false and keeps A; passing A, or finding null stored, clears the slot.
                if (matchCreater == creator || matchCreater == null)
                {
                    ControllerCreatorList.Remove(cmdType);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 创建一个控制器，未注册的类型返回null
        /// </summary>
        public BaseController CreateController(T_ControllerType cmdType)
        {
            ControllerCreater creater = null;
            // A type stored with a null creator also returns null, since the creator is checked
            // before it is called.
            if (ControllerCreatorList.TryGetValue(cmdType, out creater) && creater != null)
            {
                return creater();
            }
            return null;
        }
    }
}
