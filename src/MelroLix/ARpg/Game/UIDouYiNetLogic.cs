/*
 * Routes five server replies, the even ids 18002 through 18010, to DouYiWindowManager. Each reply
 * is cast to its own command class, and the fields it needs are passed to the rev method with the
 * same id. This class registers no UI commands or listeners, so it only receives messages. Handled
 * ids break out of the switch to return true, and default returns false.
 */
namespace MelroLix.ARpg.Game
{
    using Net;
    using System.Runtime.CompilerServices;

    public class UIDouYiNetLogic : TLogicBase
    {
        public UIDouYiNetLogic()
        {
        }

        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            switch (msCommandSys.cmd)
            {
                case 18002:
                {
                    this.rev18002(msCommandSys);
                    break;
                }
                case 18004:
                {
                    this.rev18004(msCommandSys);
                    break;
                }
                case 18006:
                {
                    this.rev18006(msCommandSys);
                    break;
                }
                case 18008:
                {
                    this.rev18008(msCommandSys);
                    break;
                }
                case 18010:
                {
                    this.rev18010(msCommandSys);
                    break;
                }
                default:
                {
                    return false;
                }
            }
            return true;
        }

        private void rev18002(CommandSys cmd)
        {
            Command_18002 back = (Command_18002) cmd;
            DouYiWindowManager.GetInstance().rev18002(back.info);
        }

        private void rev18004(CommandSys cmd)
        {
            Command_18004 back = (Command_18004) cmd;
            DouYiWindowManager.GetInstance().rev18004(back.info);
        }

        /// <summary>
        /// This is the only reply that passes a flag and two ids instead of an info object.
        /// </summary>
        private void rev18006(CommandSys cmd)
        {
            Command_18006 back = (Command_18006) cmd;
            DouYiWindowManager.GetInstance().rev18006(back.isOk, back.wID, back.mID);
        }

        private void rev18008(CommandSys cmd)
        {
            Command_18008 back = (Command_18008) cmd;
            DouYiWindowManager.GetInstance().rev18008(back.info);
        }

        private void rev18010(CommandSys cmd)
        {
            Command_18010 back = (Command_18010) cmd;
            // The role id and wID are passed on in that order.
            DouYiWindowManager.GetInstance().rev18010(back.roleID, back.wID);
        }
    }
}
