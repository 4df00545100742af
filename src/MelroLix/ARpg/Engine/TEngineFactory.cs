/*
 * Static entry point that owns one command factory and one controller factory for the whole
 * program, so every registration and creation made through it shares the same tables. Command and
 * controller calls are handed straight to those factories, and false or null come back here only
 * if a factory is null. Actors and pawns come instead from the shared script pool and are fetched
 * by type name.
 */
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 引擎对象工程类
    /// </summary>
    public static class TEngineFactory
    {
        #region 成员变量
        /// <summary>
        /// Both factories are readonly and created with the class, so their tables live for the
        /// whole run.
        /// </summary>
        private static readonly TCommandFactory m_iCommandFactory = new TCommandFactory();
        private static readonly TControllerFactory m_iControllerFactory = new TControllerFactory();//控制器创建工厂
        #endregion

        #region 字段属性
        private static TCommandFactory CommandFactory { get { return m_iCommandFactory; } }
        private static TControllerFactory ControllerFactory { get { return m_iControllerFactory; } }
        #endregion

        /// <summary>
        /// Registration follows TCommandFactory: the first non-null creator for a type stays until
        /// it is removed with that same creator.
        /// </summary>
        public static bool RegisterCommand(CommandType cmdType, CommandCreater creator)
        {
            if (CommandFactory == null)
            {
                return false;
            }

            return CommandFactory.RegisterCommand(cmdType, creator);
        }

        public static bool RemoveCommandRegister(CommandType cmdType, CommandCreater creator)
        {
            if (CommandFactory == null)
            {
                return false;
            }
            return m_iCommandFactory.RemoveCommandRegister(cmdType, creator);
        }

        public static IEngineCommandDataPtr CreateCommand(CommandType cmdType)
        {
            if (CommandFactory == null)
            {
                return null;
            }

            return m_iCommandFactory.CreateCommand(cmdType);
        }

        /// <summary>
        /// Same one-creator-per-type rule, applied to controller types by TControllerFactory.
        /// </summary>
        public static bool RegisterController(T_ControllerType cmdType, ControllerCreater creator)
        {
            if (ControllerFactory == null)
            {
                return false;
            }

            return ControllerFactory.RegisterController(cmdType, creator);
        }

        public static bool RemoveControllerRegister(T_ControllerType cmdType, ControllerCreater creator)
        {
            if (ControllerFactory == null)
            {
                return false;
            }
            return ControllerFactory.RemoveControllerRegister(cmdType, creator);
        }

        public static BaseController CreateController(T_ControllerType cmdType)
        {
            if (ControllerFactory == null)
            {
                return null;
            }
            return ControllerFactory.CreateController(cmdType);
        }
        /// <summary>
        /// Takes the object from ScriptsPoolManager under the name "TActorModule" and returns the
        /// TActorModule through its IEngineActor interface.
        /// </summary>
        public static IEngineActor CreateActor()
        {
            TActorModule EngineActor = ScriptsPoolManager.Instance().
                       GetObject<TActorModule>("TActorModule");
            return EngineActor;
        }
        public static IEnginePawn CreatePawn()
        {
            // Same pooled lookup as CreateActor, under the name "TPawnModule".
            TPawnModule EnginePawn = ScriptsPoolManager.Instance().
                GetObject<TPawnModule>("TPawnModule");
            return EnginePawn;
        }


    }
}
