/*
 * Handles server command 19108 by passing its module id to the new-system unlock prompt. On init
 * it runs the base setup, then the command registration and listener hooks, in that order.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    public class UIUnLockNewSystemNetLogic : TLogicBase
    {
        public UIUnLockNewSystemNetLogic()
        {
        }

        public override void VInit()
        {
            base.VInit();

            VRegisterCommand();

            VAddListenerToICommandManagerPtr();
        }
        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            switch (msCommandSys.cmd)
            {
                case 19108:
                    OnServerModuleOpenInfo(msCommandSys);
                    return true;
                default:
                    // Any other command returns false, marking it as not handled here.
                    return false;
            }
        }

        //开启新模块
        private void OnServerModuleOpenInfo(CommandSys cmd)
        {
            Command_ModuleInfo info = (Command_ModuleInfo)cmd;

            //解锁弹出界面
            UnlockNewSystemPromptWindowManager.GetInstance().UnlockNewSystemModule(info.moduleId);
        }

    }
}
