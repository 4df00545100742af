/*
 * Routes stall-related server messages to the BaiTanWindowManage singleton. VHandleMessage maps
 * each ProtoIndexDown id to a rev method, which casts the message to its matching Command_ type
 * and passes on one field. All stall state and behaviour therefore live in the window manager.
 * Unknown ids return false so the message stays unhandled here, and handled ids return true after
 * the switch.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    public class UIBaiTanNetLogic : TLogicBase
    {
		public UIBaiTanNetLogic()
		{

		}

        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            switch (msCommandSys.cmd)
            {
                case (int)ProtoIndexDown.ServerBaiTanInfoBack:
                    rev100004(msCommandSys);
                    break;
                case (int)ProtoIndexDown.ServerOtherBaiTanListBack:
                    rev100006(msCommandSys);
                    break;
                case (int)ProtoIndexDown.ServerBaiTanReset:
                    rev100010(msCommandSys);
                    break;
                case (int)ProtoIndexDown.SendSearchBackBaiTanInfo:
                    rev100018(msCommandSys);
                    break;
                case (int)ProtoIndexDown.SendShopBackBaiTanInfo:
                    rev100024(msCommandSys);
                    break;
                case (int)ProtoIndexDown.SendShopSoldBaiTanInfo:
                    rev100027(msCommandSys);
                    break;
                case (int)ProtoIndexDown.SendShopAddInfoBaiTan:
                    rev100029(msCommandSys);
                    break;
                case (int)ProtoIndexDown.SendShopServerRemoveBaiTanID:
                    rev100038(msCommandSys);
                    break;
                default:
                    return false;
            }
            return true;
        }

        private void rev100004(CommandSys cmd)
        {
            Command_100004 msg = (Command_100004)cmd;
            BaiTanWindowManage.GetInstance().rev100004(msg.info);
        }

        private void rev100006(CommandSys cmd)
        {
            Command_100006 msg = (Command_100006)cmd;
            BaiTanWindowManage.GetInstance().rev100006(msg.info);
        }

        /// <summary>
        /// Nothing in the reset message is read here; only the notification itself is forwarded.
        /// </summary>
        private void rev100010(CommandSys cmd)
        {
            BaiTanWindowManage.GetInstance().rev100010();
        }

        private void rev100018(CommandSys cmd)
        {
            Command_100018 msg = (Command_100018)cmd;
            BaiTanWindowManage.GetInstance().rev100018(msg.info);
        }

        private void rev100024(CommandSys cmd)
        {
            Command_100024 msg = (Command_100024)cmd;
            BaiTanWindowManage.GetInstance().rev100024(msg.info);
        }

        private void rev100027(CommandSys cmd)
        {
            Command_100027 msg = (Command_100027)cmd;
            BaiTanWindowManage.GetInstance().rev100027(msg.info);
        }

        private void rev100029(CommandSys cmd)
        {
            Command_100029 msg = (Command_100029)cmd;
            BaiTanWindowManage.GetInstance().rev100029(msg.info);
        }

        /// <summary>
        /// Forwards only removeID, where the other handlers pass an info object.
        /// </summary>
        private void rev100038(CommandSys cmd)
        {
            Command_100038 msg = (Command_100038)cmd;
            BaiTanWindowManage.GetInstance().rev100038(msg.removeID);
        }
    }
}
