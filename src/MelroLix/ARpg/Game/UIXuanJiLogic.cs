/*
 * Routes two server replies for the XuanJi feature. 69148 goes to the window manager's shop data
 * and 69150 to its instance data, each cast to its own command type and passed on whole. Other
 * commands return false.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    public class UIXuanJiLogic : TLogicBase
    {
        public UIXuanJiLogic()
        {

        }

        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            switch (msCommandSys.cmd)
            {
                case 69148:     //回复炫饥副本数据
                    rev69148(msCommandSys);
                    return true;
                case 69150:    //回复炫饥副本数据
                    rev69150(msCommandSys);
                    return true;
                default:
                    return false;
            }
        }
        
        private void rev69148(CommandSys cmd)
        {
            // The cast throws if a 69148 message is not a Command_XuanJiData.
            Command_XuanJiData messageBack = (Command_XuanJiData)cmd;
            
            XuanJiWindowManager.GetInstance().SetShopData(messageBack);
        }

        private void rev69150(CommandSys cmd)
        {
            Command_XuanInstData messageBack = (Command_XuanInstData)cmd;

            XuanJiWindowManager.GetInstance().SetInstData(messageBack);
        }
    }
}
