/*
 * Connects the world boss window with the server in both directions. For outgoing requests, five
 * command types get factories and are bound to sender methods under listener ids 112 to 116. Each
 * sender puts a single protocol number into a RequestCommand and sends it. For incoming messages,
 * VHandleMessage routes eight server ids to handlers. Each handler casts the message to its
 * command type, copies or forwards the fields and passes them to WorldBossWindowManager. VInit
 * sets this up in the order base init, registration, listeners, and the remove method unbinds the
 * same five pairs.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    public class UIWorldBossLogic : TLogicBase
    {
        public UIWorldBossLogic()
        {
        }

        public override void VInit()
        {
            base.VInit();

            // Registration runs after base init and before the listeners are added.
            VRegisterCommand();

            VAddListenerToICommandManagerPtr();
        }

        protected override void VRegisterCommand()
        {
            // Each factory lambda builds a new Send_ object every time it is called.
            base.VRegisterCommand();

            //进入世界BOSS
            TEngineFactory.RegisterCommand(CommandType.eCmdType_WorldBoss_EnterWorldBoss, () => { return new Send_EnterWorldBoss(); });
            //增加祝福值
            TEngineFactory.RegisterCommand(CommandType.eCmdType_WorldBoss_StrengthenAttackBlessing, () => { return new Send_StrengthenAttackBlessing(); });
            //请求附近玩家排行
            TEngineFactory.RegisterCommand(CommandType.eCmdType_WorldBoss_RequestRankListOfNearPlayerRank, () => { return new Send_RequestRankListOfNearPlayerRank(); });
            //领取战功多倍奖励
            TEngineFactory.RegisterCommand(CommandType.eCmdType_WorldBoss_ClaimMultiplesReward, () => { return new Send_ClaimMultiplesReward(); });
            //离开世界BOSS关闭计数
			TEngineFactory.RegisterCommand(CommandType.eCmdType_WorldBoss_LeaveWorldBoss, () => { return new Send_LeaveWorldBoss(); });
        }

        //添加监听
        protected override void VAddListenerToICommandManagerPtr()
        {
            // Listener ids 112 to 116 pair with the five senders.
            // VRemoveListenerToICommandManagerPtr removes the same handler and id pairs, so both
            // lists have to change together.
            base.VAddListenerToICommandManagerPtr();

            //进入世界BOSS
            CommandManager.GetIns().VAddListener(SendEnterWorldBoss, 112);
            //增加祝福值
            CommandManager.GetIns().VAddListener(SendStrengthenAttackBlessing, 113);
            //请求附近玩家排行
            CommandManager.GetIns().VAddListener(SendRequestRankListOfNearPlayerRank, 114);
            //领取战功多倍奖励
            CommandManager.GetIns().VAddListener(SendClaimMultiplesReward, 115);
            //离开世界BOSS关闭计数
			CommandManager.GetIns().VAddListener(SendLeaveWordBoss, 116);
        }
        //移除监听
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            // Mirrors the additions above one for one: same handlers, same ids.
            base.VRemoveListenerToICommandManagerPtr();

            //进入世界BOSS
            CommandManager.GetIns().VRemoveListener(SendEnterWorldBoss, 112);
            //增加祝福值
            CommandManager.GetIns().VRemoveListener(SendStrengthenAttackBlessing, 113);
            //请求附近玩家排行
            CommandManager.GetIns().VRemoveListener(SendRequestRankListOfNearPlayerRank, 114);
            //领取战功多倍奖励
            CommandManager.GetIns().VRemoveListener(SendClaimMultiplesReward, 115);
            //离开世界BOSS关闭计数
			CommandManager.GetIns().VRemoveListener(SendLeaveWordBoss, 116);
        }

        //消息回调处理
        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            // Incoming ids 100200, 100202 to 100205 and 100207 to 100209 are handled. 100201,
            // 100206, 100210, 100213 and 100214 appear only as request numbers in the senders
            // below.
            switch (msCommandSys.cmd)
            {
                case 100200:
                    OnServerWorldBossInfo(msCommandSys);
                    return true;
                case 100202:
                    OnServerBossDisapperTime(msCommandSys);
                    return true;
                case 100203:
                    OnServerPersonHurtInfo(msCommandSys);
                    return true;
                case 100204:
                    OnServerAcceptWishInfo(msCommandSys);
                    return true;
                case 100205:
                    OnServerWorldTopFiveInfo(msCommandSys);
                    return true;
                case 100207:
                    OnServerPersonHurtRank(msCommandSys);
                    return true;
                case 100208:
                    OnServerBossBloodUpdate(msCommandSys);
                    return true;
                case 100209:
                    OnServerBossRewardInfo(msCommandSys);
                    return true;
                default:
                    // Unknown ids return false, marking the message as not handled here.
                    return false;
            }
        }


        //进入世界BOSS
        void SendEnterWorldBoss(IEngineCommandDataPtr cmd)
        {
            // Each sender ignores its cmd argument and sends a request holding only the protocol
            // number, so the server receives no parameters.
            RequestCommand rfs = new RequestCommand();
            rfs.add(100201);
            Net.VSendMessage(rfs);
        }
        //请求附近玩家排行榜
        void SendRequestRankListOfNearPlayerRank(IEngineCommandDataPtr cmd)
        {
            // Asks for the rank list near the player. The reply is expected as 100207, which
            // OnServerPersonHurtRank forwards.
            RequestCommand rfs = new RequestCommand();
            rfs.add(100206);
            Net.VSendMessage(rfs);
        }
        //增加祝福值
        void SendStrengthenAttackBlessing(IEngineCommandDataPtr cmd)
        {
            RequestCommand rfs = new RequestCommand();
            rfs.add(100210);
            Net.VSendMessage(rfs);
        }
        //客户端主动离开世界BOSS
        void SendLeaveWordBoss(IEngineCommandDataPtr cmd)
        {
            // Sent when the client leaves on its own initiative. It is bound to listener id 116.
            RequestCommand rfs = new RequestCommand();
            rfs.add(100214);
            Net.VSendMessage(rfs);
        }
        //领取战功多倍奖励
        void SendClaimMultiplesReward(IEngineCommandDataPtr cmd)
        {
            // Requests the multiple reward that the end-of-battle data offers through
            // canClaimMultiplesReward.
            RequestCommand rfs = new RequestCommand();
            rfs.add(100213);
            Net.VSendMessage(rfs);
        }

        //服务器世界BOSS信息
        void OnServerWorldBossInfo(CommandSys cmd)
        {
            Command_WorldBossInfo info = (Command_WorldBossInfo)cmd;
            // A fresh WorldBossInfo is filled with state, countdown, open time index and the
            // killed flag before it is handed over.
            WorldBossInfo wbInfo = new WorldBossInfo();
            wbInfo.state = info.state;
            wbInfo.countDownTime = info.countDownTime;
            wbInfo.openTimeIndex = info.openTimeIndex;
            wbInfo.isBossKilled = info.isBossKilled;

            WorldBossWindowManager.GetInstance().SetEventInfo(wbInfo);
        }
        //服务器世界BOSS消失时间
        void OnServerBossDisapperTime(CommandSys cmd)
        {
            // The countdown is set before the model id, as two separate calls on the window
            // manager.
            Command_BossDisapperTime info = (Command_BossDisapperTime)cmd;

            //世界BOSS倒计时
            WorldBossWindowManager.GetInstance().SetWorldBossCountDownTime(info.countDownTime);
            //世界BOSS模型ID
            WorldBossWindowManager.GetInstance().SetWorldBossModelId(info.bossModelId);
        }
        //服务器世界BOSS前五名
        void OnServerWorldTopFiveInfo(CommandSys cmd)
        {
            Command_WorldTopFiveInfo info = (Command_WorldTopFiveInfo)cmd;

            // The ranking list from the command is handed on as it arrived, with no filtering or
            // sorting here.
            WorldBossWindowManager.GetInstance().SetTopFiveInfo(info.rankingList);
        }
        //服务器请求附近玩家排名
        void OnServerPersonHurtRank(CommandSys cmd)
        {
            Command_PersonHurtRank info = (Command_PersonHurtRank)cmd;

            WorldBossWindowManager.GetInstance().SetRankListOfNearPlayerRank(info.rankingList);
        }
        //服务器个人伤害信息（个人战功，个人伤害）
        void OnServerPersonHurtInfo(CommandSys cmd)
        {
            Command_PersonHurtInfo info = (Command_PersonHurtInfo)cmd;

            // Copies total damage and the three reward amounts into a new PlayerHurtInfo.
            PlayerHurtInfo personHurtInfo = new PlayerHurtInfo();
            personHurtInfo.totalHurtValue = info.totalHurtValue;
            personHurtInfo.obtainExp = info.obtainExp;
            personHurtInfo.obtainGold = info.obtainGold;
            personHurtInfo.obtainDouqi = info.obtainDouqi;
			
			WorldBossWindowManager.GetInstance().SetPlayerHurtInfo(personHurtInfo);
        }
        //服务器祝福信息
        void OnServerAcceptWishInfo(CommandSys cmd)
        {
            Command_AcceptWishInfo info = (Command_AcceptWishInfo)cmd;

            // Copies the attack bonus percent, the next cost type and amount, and the times flag
            // into a new BlessingInfo.
            BlessingInfo blessingInfo = new BlessingInfo();
            blessingInfo.strengthenAttackPercent = info.strengthenAttackPercent;
            blessingInfo.nextCostCurrencyType = info.nextCostCurrencyType;
            blessingInfo.nextCostCurrencyCount = info.nextCostCurrencyCount;
            blessingInfo.hasEnoughBlessingTimes = info.hasEnoughBlessingTimes;

            WorldBossWindowManager.GetInstance().SetBlessingInfo(blessingInfo);
        }
        //服务器世界BOSS战后奖励详情
        void OnServerBossRewardInfo(CommandSys cmd)
        {
            Command_BossRewardInfo info = (Command_BossRewardInfo)cmd;

            // Copies twelve fields. rankReward is stored as rankRewardId, the only field whose
            // name changes.
            WorldBossEndRewardInfo bossEndRewardInfo = new WorldBossEndRewardInfo();
            bossEndRewardInfo.rankingList = info.rankingList;
            bossEndRewardInfo.medalType = info.medalType;
            bossEndRewardInfo.rankRewardId = info.rankReward;
            bossEndRewardInfo.totalHurtValue = info.totalHurtValue;
            bossEndRewardInfo.obtainExp = info.obtainExp;
            bossEndRewardInfo.obtainGold = info.obtainGold;
            bossEndRewardInfo.obtainDouQi = info.obtainDouQi;
            bossEndRewardInfo.canClaimMultiplesReward = info.canClaimMultiplesReward;
            bossEndRewardInfo.isFreeClaimMultiplesReward = info.isFreeClaimMultiplesReward;
            bossEndRewardInfo.claimMultiplesRewardCost = info.claimMultiplesRewardCost;
            bossEndRewardInfo.lastAttackBossRoleName = info.lastAttackBossRoleName;
            bossEndRewardInfo.lastAttackBossRewardId = info.lastAttackBossRewardId;

            WorldBossWindowManager.GetInstance().SetWorldBossEndRewardInfo(bossEndRewardInfo);
        }
        //服务器世界BOSS的血条信息
        void OnServerBossBloodUpdate(CommandSys cmd)
        {
            Command_BossBloodInfo info = (Command_BossBloodInfo)cmd;

            //设置世界Boss的血量
            WorldBossWindowManager.GetInstance().SetBossHp(info.currentHp, info.totalHp);
        }

    }
}
