/*
 * Connects the family-boss feature to the network. Five outgoing command types are bound to
 * creators so the engine factory can build their request objects. Eight incoming server message
 * numbers are routed to handlers. Each handler casts the message to its concrete type and pushes
 * the fields into the JiaZuBossWindowManager singleton. The class keeps no state of its own: the
 * boss list, fight progress, blessing, reward, unlock and first-kill data all go to the window
 * manager.
 */
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
public class UIJiaZuBossLogic : TLogicBase
{
    //Send协议
    private static CommandCreater SEND_EnterWorldBoss = new CommandCreater(() =>
    {
        return new Send_EnterWorldBoss();
    });

    private static CommandCreater SEND_StrengthenAttackBlessing = new CommandCreater(() =>
    {
        return new Send_StrengthenAttackBlessing();
    });

    private static CommandCreater SEND_RequestRankListOfNearPlayerRank = new CommandCreater(() =>
    {
        return new Send_RequestRankListOfNearPlayerRank();
    });

    private static CommandCreater SEND_ClaimMultiplesReward = new CommandCreater(() =>
    {
        return new Send_ClaimMultiplesReward();
    });

    private static CommandCreater SEND_LeaveWorldBoss = new CommandCreater(() =>
    {
        return new Send_LeaveWorldBoss();
    });

    public UIJiaZuBossLogic()
    { }

    public override void VInit()
    {
        // The order is base setup, then binding the send creators, then the listener hook.
        base.VInit();
        VRegisterCommand();
        VAddListenerToICommandManagerPtr();
    }

    //注册命令
    protected override void VRegisterCommand()
    {
        base.VRegisterCommand();

        //Send协议
        TEngineFactory.RegisterCommand(CommandType.eCmdType_WorldBoss_EnterWorldBoss, SEND_EnterWorldBoss);
        TEngineFactory.RegisterCommand(CommandType.eCmdType_WorldBoss_StrengthenAttackBlessing, SEND_StrengthenAttackBlessing);
        TEngineFactory.RegisterCommand(CommandType.eCmdType_WorldBoss_RequestRankListOfNearPlayerRank, SEND_RequestRankListOfNearPlayerRank);
        TEngineFactory.RegisterCommand(CommandType.eCmdType_WorldBoss_ClaimMultiplesReward, SEND_ClaimMultiplesReward);
        TEngineFactory.RegisterCommand(CommandType.eCmdType_WorldBoss_LeaveWorldBoss, SEND_LeaveWorldBoss);
    }

    //添加监听
    protected override void VAddListenerToICommandManagerPtr()
    {
        // Only the base hook runs here, so none of the five send types registered above gets a
        // listener in this class.
        base.VAddListenerToICommandManagerPtr();
    }

    //删除监听
    protected override void VRemoveListenerToICommandManagerPtr()
    {
        base.VRemoveListenerToICommandManagerPtr();
    }

    //处理服务器返回的消息
    public override bool VHandleMessage(CommandSys msCommandSys)
    {
        // Message numbers are matched exactly; true means one of the handlers below took the
        // message. Any other number, including the gaps 150003, 150005, 150006 and 150009, returns
        // false.
        switch (msCommandSys.cmd)
        {
            case 150000:
                OnServerBossListInfo(msCommandSys);
                return true;
            case 150001:
                OnServerBossUpdateInfo(msCommandSys);
                return true;
            case 150002:
                OnServerJiaZuBossEventInfo(msCommandSys);
                return true;
            case 150004:
                OnServerWishInfo(msCommandSys);
                return true;
            case 150007:
                OnServerBossOverRewardInfo(msCommandSys);
                return true;
            case 150008:
                OnServerEnterBossSceneInfo(msCommandSys);
                return true;
            case 150010:
                OnServerUnlockBossInfo(msCommandSys);
                return true;
            case 150011:
                OnServerFirstKillBossInfo(msCommandSys);
                return true;
        }
        return false;
    }

    #region 服务器返回的消息

    private void OnServerBossListInfo(CommandSys cmd)
    {
        // This is a direct cast, so an object of another type arriving under 150000 throws
        // InvalidCastException rather than being skipped. The loop countdown is handed over before
        // the boss list.
        Command_JiaZuBossList cst = (Command_JiaZuBossList)cmd;
        JiaZuBossWindowManager.GetInstance().SetLoopBossOverCountDown(cst.loopBossOverContDown);
        JiaZuBossWindowManager.GetInstance().SetBossList(cst.bossList);
    }

    private void OnServerBossUpdateInfo(CommandSys cmd)
    {
        Command_BossUpdateInfo cst = (Command_BossUpdateInfo)cmd;
        // Total damage, current HP and the top-five ranking arrive in one message and are applied
        // in a single call.
        JiaZuBossWindowManager.GetInstance().UpdateInfo(cst.totalHurt, cst.currentHp, cst.topFiveRankingList);
    }

    private void OnServerJiaZuBossEventInfo(CommandSys cmd)
    {
        Command_JiaZuBossInfo cst = (Command_JiaZuBossInfo)cmd;
        JiaZuBossWindowManager.GetInstance().SetEventInfo(cst.state, cst.bossId, cst.countDownTime);
    }

    private void OnServerBossOverRewardInfo(CommandSys cmd)
    {
        Command_JiaZuBossOverRewardInfo cst = (Command_JiaZuBossOverRewardInfo)cmd;
        // The network fields are copied into a JiaZuBossEndRewardInfo, so the manager receives its
        // own model type rather than the command object.
        JiaZuBossEndRewardInfo info = new JiaZuBossEndRewardInfo();
        info.isSucceed = cst.isSucceed;
        info.lastAttackBossRoleName = cst.lastAttackBossRoleName;
        info.rankingList = cst.rankingList;
        JiaZuBossWindowManager.GetInstance().SetJiaZuBossEndRewardInfo(info);
    }

    private void OnServerWishInfo(CommandSys cmd)
    {
        Command_JiaZuBossWishInfo cst = (Command_JiaZuBossWishInfo)cmd;
        JiaZuBlessingInfo info = new JiaZuBlessingInfo();
        // The message's strengthenAttack field lands in strengthenAttackPercent; the other three
        // fields keep their names.
        info.strengthenAttackPercent = cst.strengthenAttack;
        info.nextCostCurrencyType = cst.nextCostCurrencyType;
        info.nextCostCurrencyCount = cst.nextCostCurrencyCount;
        info.hasEnoughBlessingTimes = cst.hasEnoughBlessingTimes;
        JiaZuBossWindowManager.GetInstance().SetBlessingInfo(info);
    }

    private void OnServerEnterBossSceneInfo(CommandSys cmd)
    {
        Command_JiaZuBossEnterSceneInfo cst = (Command_JiaZuBossEnterSceneInfo)cmd;
        // Only the boss's total HP and remaining time come with scene entry; current HP and damage
        // arrive separately through the 150001 handler.
        JiaZuBossWindowManager.GetInstance().SetEnterBossSceneInfo(cst.bossTotalHp, cst.bossRemainTime);
    }

    private void OnServerUnlockBossInfo(CommandSys cmd)
    {
        Command_JiaZuBossunlockInfo cst = (Command_JiaZuBossunlockInfo)cmd;
        // Passes only the id of the boss being unlocked; the manager decides what that changes on
        // screen.
        JiaZuBossWindowManager.GetInstance().UnlockBoss(cst.unlockBossId);
    }

    private void OnServerFirstKillBossInfo(CommandSys cmd)
    { 
        Command_JiaZuBossFirstKillBossInfo cst = (Command_JiaZuBossFirstKillBossInfo)cmd;
        // The boss id and the name of the family that first killed it are forwarded together.
        JiaZuBossWindowManager.GetInstance().SetFirstKillBossInfo(cst.bossId, cst.firstKillBossJiaZuName);
    }

    #endregion 服务器返回的消息

}
}
