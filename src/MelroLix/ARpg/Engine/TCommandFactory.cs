/*
 * Keeps a table from command type to a creator callback and builds command data on demand by
 * calling the creator registered for a type. A type holds at most one creator. Registering
 * succeeds only while the slot is missing or holds null, and removal succeeds only for the stored
 * creator or a null entry, so one caller cannot replace or drop another caller's creator. Creation
 * yields null when nothing usable is registered for the type.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Command对象创建类
    /// </summary>
    public class TCommandFactory
    {
        /// <summary>
        /// Command创建函数列表
        /// </summary>
        private readonly Dictionary<CommandType, CommandCreater> m_ltCommandCreator = new Dictionary<CommandType, CommandCreater>();

        private Dictionary<CommandType, CommandCreater> CommandCreatorList { get { return m_ltCommandCreator; } }

        /// <summary>
        /// 注册命令创建器
        /// </summary>
        /// <param name="cmdType">命令类型</param>
        /// <param name="creator">创建回调函数</param>
        /// <returns>成功返回true,失败或冲突返回false</returns>
        public bool RegisterCommand(CommandType cmdType, CommandCreater creator)
        {
            if (CommandCreatorList == null)
            {
                return false;
            }

            CommandCreater matchCreater = null;
            // A new type is added. An existing null entry counts as a free slot and is
            // overwritten, while a non-null one is kept and false is returned, so the first
            // registration wins.
            if (!CommandCreatorList.TryGetValue(cmdType, out matchCreater))
            {
                CommandCreatorList.Add(cmdType, creator);
            }
            else if (matchCreater == null)
            {
                CommandCreatorList[cmdType] =  creator;
            }
            else
            {
                return false;
            }

            return true;
        }

        public bool RemoveCommandRegister(CommandType cmdType, CommandCreater creator)
        {
            if (CommandCreatorList == null)
            {
                return false;
            }
            CommandCreater matchCreater = null;
            if (CommandCreatorList.TryGetValue(cmdType, out matchCreater))
            {
                // Delegate equality compares target and method, so an equal delegate built
                // elsewhere also removes the entry; a stored null entry is removed whatever
                // creator is passed.
                if (matchCreater == creator || matchCreater == null)
                {
                    CommandCreatorList.Remove(cmdType);
                    return true;
                }
            }
            return false; 
        }

        /// <summary>
        /// 创建一个命令数据
        /// </summary>
        /// <param name="cmdType">命令类型</param>
        /// <returns>命令数据指针</returns>
        public IEngineCommandDataPtr CreateCommand(CommandType cmdType)
        {
            if (CommandCreatorList == null)
            {
                return null;
            }

            CommandCreater creater = null;
            if (CommandCreatorList.TryGetValue(cmdType, out creater))
            {
                if (creater != null)
                {
                    // The creator runs on each call, so whether a fresh object comes back depends
                    // on the creator.
                    return creater();
                }
            }
            return null;
        }
    }
}
