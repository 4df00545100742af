/*
 * Bridges the activity and dungeon-challenge screens and the server in both directions. Outgoing,
 * it registers factories for four command types and listeners that turn each raised command into a
 * RequestCommand headed by a request id and send it through Net. Incoming, VHandleMessage
 * dispatches reply ids to rev handlers. These handlers cast the reply to its concrete command
 * type, unpack dataList by position and push the results into ActivityWindowManager,
 * BianQiangWindowManager, FengYunBangWindowManager, PlayerGameInfo or QiumoxujingManager. The
 * positional layout of each dataList is fixed per reply id, so a handler and the reply parser must
 * agree on element order and types.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    public class UIActivityNetLogic : TLogicBase
    {

        public UIActivityNetLogic()
        {
        }

        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();

            // Each factory lambda builds a fresh, empty data object for its command type; the
            // matching listener below receives the filled object and casts it back to that same
            // class.
            TEngineFactory.RegisterCommand(CommandType.eCmdType_ActiviteSendMsg, () =>
            {
                return new shop_sendMsg();
            });


            TEngineFactory.RegisterCommand(CommandType.eCmdType_QiuMoXuJingNextPass, () =>
            {
                return new send_QiumoNextPass();
            });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_MaxSendMessage, () =>
            {
                return new send_MaxBlood();
            });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_RequestBox, () =>
            {
                return new send_request_box();
            });

        }
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            // The four listener/type pairs here mirror the four factories in VRegisterCommand;
            // adding a new command needs an entry in both places and a matching VRemoveListener
            // call.
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(sendMsg), CommandType.eCmdType_ActiviteSendMsg);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(sendNextPass), CommandType.eCmdType_QiuMoXuJingNextPass);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(sendMaxBloodMsg), CommandType.eCmdType_MaxSendMessage);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(sendRequestBox), CommandType.eCmdType_RequestBox);
        }
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(sendMsg), CommandType.eCmdType_ActiviteSendMsg);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(sendNextPass), CommandType.eCmdType_QiuMoXuJingNextPass);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(sendMaxBloodMsg), CommandType.eCmdType_MaxSendMessage);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(sendRequestBox), CommandType.eCmdType_RequestBox);
        }
        //进入下一关
        private void sendNextPass(IEngineCommandDataPtr cmd)
        {
            // Carries no payload beyond request id 24087; the incoming cmd is not read.
            RequestCommand command = new RequestCommand();
            command.add(24087);
            Net.VSendMessage(command);
        }
        //发送消息
        private void sendMsg(IEngineCommandDataPtr cmd)
        {
            // The shop_sendMsg object already holds a complete RequestCommand, so it is forwarded
            // unchanged rather than rebuilt here.
            shop_sendMsg msg = (shop_sendMsg)cmd;
            Net.VSendMessage(msg.command);
        }
        //满血 
        private void sendMaxBloodMsg(IEngineCommandDataPtr cmd)
        {
            send_MaxBlood msg = (send_MaxBlood)cmd;
            // Payload is request id 24088 followed by the buff_index taken from the raised
            // command, e.g. buff_index 2 sends [24088, 2].
            RequestCommand command = new RequestCommand();
            command.add(24088);
            command.add(msg.buff_index);
            Net.VSendMessage(command);
        }
        //请求宝箱数量
        private void sendRequestBox(IEngineCommandDataPtr cmd)
        {
            // Like sendNextPass, only request id 24091 is sent and cmd is ignored.
            RequestCommand command = new RequestCommand();
            command.add(24091);
            Net.VSendMessage(command);
        }


        /// <summary>
        /// 处理消息
        /// </summary>
        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            // Each listed id maps to one rev handler and returns true; unlisted ids return false.
            switch (msCommandSys.cmd)
            {
                case 28002:
                    {
                        rev28002(msCommandSys);
                        return true;
                    }
                case 28004:
                    {
                        rev28004(msCommandSys);
                        return true;
                    }
                case 24055:
                    {
                        rev24055(msCommandSys);
                        return true;
                    }
                case 24019:
                    {
                        rev24019(msCommandSys);
                        return true;
                    }
                case 24020:
                    {
                        rev24020(msCommandSys);
                        return true;
                    }
                case 24022:
                    {
                        rev24022(msCommandSys);
                        return true;
                    }
                case 24027:
                    {
                        rev24027(msCommandSys);
                        return true;
                    }
                case 24084:
                    {
                        rev24084(msCommandSys);
                        return true;
                    }
                case 24083:
                    {
                        rev24083(msCommandSys);
                        return true;
                    }
                case 24085:
                    {
                        rev24085(msCommandSys);
                        return true;
                    }
                case 24086:
                    {
                        rev24086(msCommandSys);
                        return true;
                    }
                case 24089:
                    {
                        rev24089(msCommandSys);
                        return true;
                    }
                case 24090:
                    {
                        rev24090(msCommandSys);
                        return true;
                    }
                case 24092:
                    {
                        rev24092(msCommandSys);
                        return true;
                    }

                default:
                    return false;
            }
        }

        private void rev28002(CommandSys cmd)
        {
            Command_ActivityBack rss = (Command_ActivityBack)cmd;
            List<ActivityTempVo> list = new List<ActivityTempVo>();//服务器 
            BianQiangWindowManager.GetInstance().ClearActivityTempList();
            // Every element except the last is an ActivityTempVo; for a Count of 4, indices 0 to 2
            // are added to both the local list and the BianQiang list, and index 3 is read below
            // as the sort array.
            for (int i = 0; i < rss.dataList.Count - 1; i++)
            {
                list.Add(rss.dataList[i] as ActivityTempVo);
                BianQiangWindowManager.GetInstance().AddActivityTempList(rss.dataList[i] as ActivityTempVo);
            }
            // The final element must be an int[]; the cast throws if it is another type, and an
            // empty dataList leaves no last element to read.
            int[] sortIndexList = (int[])rss.dataList[rss.dataList.Count - 1];
            ActivityWindowManager.GetInstance().SetData(list, sortIndexList);
        }
        /// <summary>
        /// Same unpacking as rev28002: the BianQiang list is cleared and refilled, and the activity
        /// window gets the same list and sort-array pair.
        /// </summary>
        private void rev28004(CommandSys cmd)
        {
            Command_ActivityBack rss = (Command_ActivityBack)cmd;
            List<ActivityTempVo> list = new List<ActivityTempVo>();//服务器 
            BianQiangWindowManager.GetInstance().ClearActivityTempList();
            for (int i = 0; i < rss.dataList.Count - 1; i++)
            {
                list.Add(rss.dataList[i] as ActivityTempVo);
                BianQiangWindowManager.GetInstance().AddActivityTempList(rss.dataList[i] as ActivityTempVo);
            }
            int[] sortIndexList = (int[])rss.dataList[rss.dataList.Count - 1];
            ActivityWindowManager.GetInstance().SetData(list, sortIndexList);
        }
        private void rev24055(CommandSys cmd)
        {
            // Only the first element is used; the "as" cast yields null if it is not an
            // InstanceTempGiftVo, and that null is passed on as-is.
            Command_ActivityBack rss = (Command_ActivityBack)cmd;
            //InstanceTempGiftVo
            ActivityWindowManager.GetInstance().SetData(rss.dataList[0] as InstanceTempGiftVo);
        }
        private void rev24019(CommandSys cmd)
        {
            Command_ActivityBack rss = (Command_ActivityBack)cmd;
            List<InstanceTempVo> list = new List<InstanceTempVo>();//服务器 
            // Unlike the 28002 layout there is no trailing sort array, so all elements are treated
            // as InstanceTempVo entries.
            for (int i = 0; i < rss.dataList.Count; i++)
            {
                list.Add(rss.dataList[i] as InstanceTempVo);
            }
            ActivityWindowManager.GetInstance().SetData(list);
        }
        private void rev24020(CommandSys cmd)
        {
            Command_ActivityBack rss = (Command_ActivityBack)cmd;
            object vo1 = rss.dataList[0];
            InstanceBestVo vo2 = rss.dataList[1] as InstanceBestVo;
            // dataList[0] must be a boxed int for this unbox to succeed, while dataList[1] becomes
            // null if it is not an InstanceBestVo.
            ActivityWindowManager.GetInstance().SetData((int)vo1, vo2);
        }

        private void rev24022(CommandSys cmd)
        {
            Command_ActivityBack rss = (Command_ActivityBack)cmd;
            InstanceTempVo list = rss.dataList[0] as InstanceTempVo;
            ActivityWindowManager.GetInstance().SetData(list);
        }
        private void rev24027(CommandSys cmd)
        {
            Command_ActivityBack rss = (Command_ActivityBack)cmd;
            // Element 0 is the instance id and element 1 the auto-enter flag; both are unboxed
            // directly and throw if the reply holds other types.
            int id = (int)rss.dataList[0];
            bool autoGo = (bool)rss.dataList[1];
            // For id 20 only, the FengYunBang start flag mirrors autoGo, so it is also reset to
            // false when autoGo is false.
            if (id == 20)
            {//风云榜
                FengYunBangWindowManager.GetInstance().StartBattleFlag = autoGo;
            }
            PlayerGameInfo.GetInst().CurrInstaceId = id;
            // Only when autoGo is true is the match instance list cleared and the entry sound for
            // this id played; otherwise only CurrInstaceId changes.
            if (autoGo)
            {
                PlayerGameInfo.GetInst().CurrInstaceId = id;
                PlayerGameInfo.GetInst().MatchInstanList.Clear();
                ActivityWindowManager.GetInstance().PlaySoundEnterInst(id);
            }

        }
        //区魔虚境当前关卡奖励
        private void rev24084(CommandSys cmd)
        {
            Command_QiuMoXuJingCurrElementBack rss = (Command_QiuMoXuJingCurrElementBack)cmd;
            // The element list is handed over whole; QiumoxujingManager decides how it is shown.
            QiumoxujingManager.GetInstance().SetRewardElement(rss.elementList);
        }

        private void rev24083(CommandSys cmd)
        {
            Command_QiuMoXuJingPlatformInfoBack rss = (Command_QiuMoXuJingPlatformInfoBack)cmd;
            // Pass number, save-time flag, saved time and platform list are all overwritten
            // together from one reply, so the manager always holds values from the same snapshot.
            QiumoxujingManager.GetInstance().SetPassNumber(rss.currPass);//记录关卡位置
            //是否需要保存时间
            QiumoxujingManager.GetInstance().isSaveTime = true;
            //保存时间
            QiumoxujingManager.GetInstance().savetime = rss.currTime;
            //保存平台信息
            QiumoxujingManager.GetInstance().currPlatformList = rss.platformList;

        }

        private void rev24085(CommandSys cmd)
        {
            Command_QiuMoXuJingRewardMoneyBack rss = (Command_QiuMoXuJingRewardMoneyBack)cmd;
            // Reply 24085 replaces one reward list and reply 24086 the other, and each then calls
            // CombineSmallAndBig. The combined result therefore uses whichever copy of the other
            // list arrived last.
            QiumoxujingManager.GetInstance().RewardItemIdList = rss.itemIdList;
            QiumoxujingManager.GetInstance().CombineSmallAndBig();
            // The reward panel is opened with the money amount only after the lists have been
            // combined, so it sees the merged items.
            QiumoxujingManager.GetInstance().SetRewardPanelOpenShow(rss.moneyNum);
        }

        private void rev24086(CommandSys cmd)
        {
            Command_QiuMoXuJingRewardItemBack rss = (Command_QiuMoXuJingRewardItemBack)cmd;
            // Unlike 24085, this reply recombines the lists but does not open the reward panel.
            QiumoxujingManager.GetInstance().RewardItemIdListByBig = rss.itemIdList;
            QiumoxujingManager.GetInstance().CombineSmallAndBig();
        }

        private void rev24089(CommandSys cmd)
        {
            Command_QiuMoXuJingMaxBloodInFoBack rss = (Command_QiuMoXuJingMaxBloodInFoBack)cmd;
            // Bought count, maximum count and price are passed together so the buff description
            // can be built from one consistent set.
            QiumoxujingManager.GetInstance().SetBuffDesc(rss.buy_count, rss.max_count, rss.price);
        }
        //打开宝箱
        private void rev24090(CommandSys cmd)
        {
            Command_QiuMoXuJingOpenBoxBack rss = (Command_QiuMoXuJingOpenBoxBack)cmd;
            // Only the box price is taken from this reply; the box contents arrive separately in
            // 24092.
            QiumoxujingManager.GetInstance().SetCurrPrice(rss.box_price);
        }
        //显示结果
        private void rev24092(CommandSys cmd)
        {
            Command_QiuMoXuJingBoxResultBack rss = (Command_QiuMoXuJingBoxResultBack)cmd;
            // Box contents are passed straight through; any result display is up to
            // QiumoxujingManager.
            QiumoxujingManager.GetInstance().SetBoxRewardInfo(rss.boxInfo);
        }
    }

}
