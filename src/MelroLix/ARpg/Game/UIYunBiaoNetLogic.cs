/*
 * Sends YunBiao requests and reacts to one family reply. On init it registers the request command
 * and binds RequestGetYunBiaoInfo to listener 56, and VRelease undoes both. The listener turns the
 * request's type into a protocol number plus any extra fields and sends it. Reply 32058 refreshes
 * the family window list when the result is 1 and the window is open.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    public class UIYunBiaoNetLogic : TLogicBase
    {
        public UIYunBiaoNetLogic()
        {
        }

        public override void VInit()
        {
            base.VInit();

            VRegisterCommand();

            VAddListenerToICommandManagerPtr();
        }

        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();

            TEngineFactory.RegisterCommand(CommandType.eCmdType_Request_YunBiaoInfo, () => { return new UI_RequestYunBiao(); });
        }

        //添加监听
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();

            CommandManager.GetIns().VAddListener(RequestGetYunBiaoInfo, 56);
        }

        protected override void VRemoveCommandRegister()
        {
            base.VRemoveCommandRegister();

        }

        //移除监听
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();

            CommandManager.GetIns().VRemoveListener(RequestGetYunBiaoInfo, 56);
        }

        /// <summary>
        /// Runs base release first, then drops the command registration and the listener 56
        /// binding.
        /// </summary>
        public override void VRelease()
        {
            base.VRelease();

            VRemoveCommandRegister();

            VRemoveListenerToICommandManagerPtr();
        }

        public override bool VHandleMessage(CommandSys iMsg)
        {
            switch (iMsg.cmd)
            {
                case 32058:
                    OnJiaZu_ApplyJoinJiaZuInfoBack(iMsg);
                    return true;
                default:
                    return false;
            }
        }

        private void OnJiaZu_ApplyJoinJiaZuInfoBack(CommandSys cmd)
        {
            Command_JiaZuApplyResult_32058 back = cmd as Command_JiaZuApplyResult_32058;
            // Only rt equal to 1 with the family window open triggers the update for jid; other
            // results are ignored.
            if (back.rt == 1 && JiaZuWindowManager.GetInstance().IsOpen)
            {
                JiaZuWindowManager.GetInstance().UpdateJiaZuListUIInfo(back.jid);
            }
        }

        //请求打开运镖界面面板信息

        private void RequestGetYunBiaoInfo(IEngineCommandDataPtr cmd)
        {
            UI_RequestYunBiao temp = (UI_RequestYunBiao)cmd;
            RequestCommand rmd = new RequestCommand();
            // Types 1 to 8 each pick a protocol number. A type outside that range adds nothing,
            // and the empty request is still sent.
            switch (temp.type)
            {
                case 1:
                    rmd.add(10030);
                    break;
                case 2:
                    rmd.add(10038);
                    break;
                case 3:
                    rmd.add(10046);
                    break;
                case 4:
                    rmd.add(10040);
                    break;
                case 5://选择货站
                    rmd.add(10032);
                    rmd.add(temp.huoZhanId);
                    break;
                case 6://确定护送
                    rmd.add(10034);
                    rmd.add(temp.huoZhanId);
                    // The cargo count comes before the lock flags: with two cargos the request
                    // reads 10034, huoZhanId, 2, then each lockSt in list order.
                    rmd.add(temp.cargoInfoList.Count);
                    for (int i = 0; i < temp.cargoInfoList.Count; i++)
                    {
                        rmd.add(temp.cargoInfoList[i].lockSt);
                    }
                    break;
                case 7://请求邀请好友
                    rmd.add(10042);
                    break;
                case 8://与好友一起运镖
                    rmd.add(10044);
                    break;
            }
            Net.VSendMessage(rmd);
        }
    }
}
