/*
 * Handles friend-list replies 21000 to 21041, which appear as hex in the switch, and sends
 * outgoing friend messages. Each reply is a Command_FriendBack whose dataList is read by position
 * and cast to the type expected there, then given to GoodfreindWindowManager. The DouQi replies
 * also keep the red-point tip on the main window in step with two counters. Outgoing messages come
 * from friend_sendMsg UI commands that already hold a built RequestCommand. This class overrides
 * the registration and listener hooks but not VInit or VRelease.
 */
namespace MelroLix.ARpg.Game
{
    using System;
    using System.Collections.Generic;
    using MelroLix.ARpg.Engine;
    using MelroLix.ARpg.Lib;
    using MelroLix.ARpg.Net;

    public class UIGoodFriendNetLogic : TLogicBase
    {
        public UIGoodFriendNetLogic()
        {
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.sendMsg), CommandType.eCmdType_FriendSendMsg);
        }

        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();
            TEngineFactory.RegisterCommand(CommandType.eCmdType_FriendSendMsg, () => new friend_sendMsg());
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.sendMsg), CommandType.eCmdType_FriendSendMsg);
        }

        /// <summary>
        /// Each hex case equals the decimal id in its handler's name; for example, 0x5208 is 21000
        /// and 0x5231 is 21041.
        /// </summary>
        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            switch (msCommandSys.cmd)
            {
                case 0x5208:
                    this.rev21000(msCommandSys);
                    break;

                case 0x5209:
                    this.rev21001(msCommandSys);
                    break;

                case 0x520d:
                    this.rev21005(msCommandSys);
                    break;

                case 0x520f:
                    this.rev21007(msCommandSys);
                    break;

                case 0x5214:
                    this.rev21012(msCommandSys);
                    break;

                case 0x5219:
                    this.rev21017(msCommandSys);
                    break;

                case 0x5226:
                    this.rev21030(msCommandSys);
                    break;

                case 0x5228:
                    this.rev21032(msCommandSys);
                    break;

                case 0x5229:
                    this.rev21033(msCommandSys);
                    break;

                case 0x522b:
                    this.rev21035(msCommandSys);
                    break;

                case 0x522e:
                    this.rev21038(msCommandSys);
                    break;

                case 0x5230:
                    this.rev21040(msCommandSys);
                    break;

                case 0x5231:
                    this.rev21041(msCommandSys);
                    break;

                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Unboxing needs the exact boxed type: slot 0 must hold a byte and slot 1 an int. A byte
        /// of 0 gives true, which is passed with the id to UpDownLine.
        /// </summary>
        private void rev21000(CommandSys cmd)
        {
            Command_FriendBack back = (Command_FriendBack) cmd;
            bool p = ((byte) back.dataList[0]) == 0;
            int num = (int) back.dataList[1];
            GoodfreindWindowManager.GetInst().UpDownLine(num, p);
        }

        private void rev21001(CommandSys cmd)
        {
            Command_FriendBack back = (Command_FriendBack) cmd;
            // Parsing the string form of slot 3 works whatever numeric type was boxed there. The
            // list in slot 5 is read with as, which gives null if the type differs.
            GoodfreindWindowManager.GetInst().allPageNum = int.Parse(back.dataList[3].ToString());
            List<GoodFriendFriendAndEnemyVo> dataList = back.dataList[5] as List<GoodFriendFriendAndEnemyVo>;
            GoodfreindWindowManager.GetInst().SetFriendAndEnemy(dataList);
            // Team data is refreshed only while the team window is open.
            if (TeamManager.GetInstance().IsOpen)
            {
                TeamManager.GetInstance().setDataInfo();
            }
        }

        private void rev21005(CommandSys cmd)
        {
            Command_FriendBack back = (Command_FriendBack) cmd;
            GoodFriendFriendAndEnemyVo vo = back.dataList[0] as GoodFriendFriendAndEnemyVo;
            GoodfreindWindowManager.GetInst().AddNweFriendAndEnemy(vo);
        }

        private void rev21007(CommandSys cmd)
        {
            Command_FriendBack back = (Command_FriendBack) cmd;
            // Only slot 1 is read; it holds the id that is removed.
            int p = (int) back.dataList[1];
            GoodfreindWindowManager.GetInst().RemoveFriendAndEnemy(p);
        }

        private void rev21012(CommandSys cmd)
        {
            Command_FriendBack back = (Command_FriendBack) cmd;
            // A wrong element type in slot 1 yields null rather than an exception.
            List<GoodFriendSearchVo> dataList = back.dataList[1] as List<GoodFriendSearchVo>;
            GoodfreindWindowManager.GetInst().SetSearchDate(dataList);
        }

        private void rev21017(CommandSys cmd)
        {
        }

        private void rev21030(CommandSys cmd)
        {
            Command_FriendBack back = (Command_FriendBack) cmd;
            GoodFriendFriendAndEnemyVo vo = back.dataList[0] as GoodFriendFriendAndEnemyVo;
            GoodfreindWindowManager.GetInst().SetWillFriend(vo);
        }

        private void rev21032(CommandSys cmd)
        {
        }

        private void rev21033(CommandSys cmd)
        {
        }

        private void rev21035(CommandSys cmd)
        {
            Command_FriendBack back = (Command_FriendBack) cmd;
            int id = (int) back.dataList[0];
            GoodFriendPlayerDataVo data = back.dataList[1] as GoodFriendPlayerDataVo;
            GoodfreindWindowManager.GetInst().UpDataPlayerDate(id, data);
        }

        /// <summary>
        /// Slot 0 is the count of pending DouQi, and slot 1 lists the ids that can now be accepted.
        /// The per-id status is applied only while the friend window is open. The tip is shown only
        /// when the pending count and acceptDouQiTimesLeft are both above 0; for example, a count
        /// of 2 with 0 times left takes the hide branch.
        /// </summary>
        private void rev21038(CommandSys cmd)
        {
            Command_FriendBack back = (Command_FriendBack) cmd;
            if (back != null)
            {
                int num = (int) back.dataList[0];
                GoodfreindWindowManager.GetInst().remainUnacceptedDouqi = num;
                List<int> dataList = back.dataList[1] as List<int>;
                if (GoodfreindWindowManager.GetInst().IsOpen)
                {
                    int index = 0;
                    while (index < dataList.Count)
                    {
                        GoodfreindWindowManager.GetInst().SetCanAcceptDouQiStatus(dataList[index]);
                        index++;
                    }
                }
                if ((num > 0) && (GoodfreindWindowManager.GetInst().acceptDouQiTimesLeft > 0))
                {
                    GoodfreindWindowManager.GetInst().showRedPointTip = true;
                    MainWindowManager inst = MainWindowManager.GetInstance();
                    // The tip object is touched only when the main window is open, its data and
                    // tip exist, and ShowRedTip agrees with the wanted state.
                    if (((inst.IsOpen && (inst.GetWindowData() != null)) && (inst.GetWindowData().naJieCanLotteryTip != null)) && inst.ShowRedTip())
                    {
                        inst.GetWindowData().naJieCanLotteryTip.SetActive(true);
                    }
                }
                else
                {
                    GoodfreindWindowManager.GetInst().showRedPointTip = false;
                    MainWindowManager manager2 = MainWindowManager.GetInstance();
                    if (((manager2.IsOpen && (manager2.GetWindowData() != null)) && (manager2.GetWindowData().naJieCanLotteryTip != null)) && !manager2.ShowRedTip())
                    {
                        manager2.GetWindowData().naJieCanLotteryTip.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Each successful acceptance takes one from the pending count set by 21038. For example, 3
        /// becomes 2 and keeps the tip shown while acceptance times remain, and 1 becomes 0 and
        /// hides it.
        /// </summary>
        private void rev21040(CommandSys cmd)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("领取斗气成功"), false, false);
            GoodfreindWindowManager.GetInst().remainUnacceptedDouqi--;
            if ((GoodfreindWindowManager.GetInst().remainUnacceptedDouqi > 0) && (GoodfreindWindowManager.GetInst().acceptDouQiTimesLeft > 0))
            {
                GoodfreindWindowManager.GetInst().showRedPointTip = true;
                if (MainWindowManager.GetInstance().IsOpen && MainWindowManager.GetInstance().ShowRedTip())
                {
                    MainWindowManager.GetInstance().GetWindowData().naJieCanLotteryTip.SetActive(true);
                }
            }
            else
            {
                GoodfreindWindowManager.GetInst().showRedPointTip = false;
                if (MainWindowManager.GetInstance().IsOpen && !MainWindowManager.GetInstance().ShowRedTip())
                {
                    MainWindowManager.GetInstance().GetWindowData().naJieCanLotteryTip.SetActive(false);
                }
            }
        }

        /// <summary>
        /// These two counters are read by the 21038 and 21040 handlers when they decide whether to
        /// show the red point.
        /// </summary>
        private void rev21041(CommandSys cmd)
        {
            Command_FriendBack back = (Command_FriendBack) cmd;
            GoodfreindWindowManager.GetInst().giveDouQiTimesLeft = (int) back.dataList[0];
            GoodfreindWindowManager.GetInst().acceptDouQiTimesLeft = (int) back.dataList[1];
        }

        /// <summary>
        /// The RequestCommand built on the UI side is sent unchanged.
        /// </summary>
        private void sendMsg(IEngineCommandDataPtr cmd)
        {
            this.Net.VSendMessage(((friend_sendMsg) cmd).command);
        }
    }
}
