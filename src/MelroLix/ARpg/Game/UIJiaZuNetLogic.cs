/*
 * Handles the family (JiaZu) screens' traffic in both directions. Outgoing, a single command type,
 * eCmdType_Request_JiaZuInfo, is registered and listened to. Its handler reads a numeric type from
 * the UI command and writes a protocol number plus that request's fields into a RequestCommand,
 * which it sends over Net. Incoming, VHandleMessage maps server message numbers to handlers that
 * cast the message and forward its fields to the JiaZuWindowManager singleton. Many handlers skip
 * the update when the window is not open. VInit attaches the listener and VRelease removes it,
 * using the same delegate and command type.
 */
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
public class UIJiaZuNetLogic : TLogicBase
{
    //Send协议
    private static CommandCreater COMMAND_SEND_JiaZu_RequestJiaZuInfo = new CommandCreater(() =>
    {
        return new UI_RequestJiaInfo();
    });


    public UIJiaZuNetLogic()
    { }
    public override void VInit()
    {
        base.VInit();
        VRegisterCommand();
        VAddListenerToICommandManagerPtr();
    }

    //注册命令
    protected override void VRegisterCommand()
    {
        base.VRegisterCommand();
        //Send协议
        TEngineFactory.RegisterCommand(CommandType.eCmdType_Request_JiaZuInfo, COMMAND_SEND_JiaZu_RequestJiaZuInfo);
    }

    //添加监听
    protected override void VAddListenerToICommandManagerPtr()
    {
        base.VAddListenerToICommandManagerPtr();

        //请求家族信息
        CommandManager.GetIns().VAddListener(RequestGetJiaZuInfo, (int)CommandType.eCmdType_Request_JiaZuInfo);
    }

    //删除初始化注册
    protected override void VRemoveCommandRegister()
    {
        base.VRemoveCommandRegister();
    }

    //删除监听
    protected override void VRemoveListenerToICommandManagerPtr()
    {
        base.VRemoveListenerToICommandManagerPtr();

        //请求家族信息
        CommandManager.GetIns().VRemoveListener(RequestGetJiaZuInfo, (int)CommandType.eCmdType_Request_JiaZuInfo);
    }

    public override void VRelease()
    {
        // Base release runs first, then the command registration and the listener are torn down.
        base.VRelease();
        VRemoveCommandRegister();
        VRemoveListenerToICommandManagerPtr();
    }

    //处理服务器返回的消息
    public override bool VHandleMessage(CommandSys iMsg)
    {
        // Known numbers return true once handled; any unlisted number returns false.
        switch (iMsg.cmd)
        {
            case 32011:
                OnJiaZu_JiaZuInfoBack(iMsg);
                return true;
            case 32016:
                OnJiaZu_JiaZuListInfoBack(iMsg);
                return true;
            case 32048:
                //家族通知服务器刷新家族基础信息数据
                OnJiaZu_UpdateInfoBack(iMsg);
                return true;
            case 32019:
                // 32019 is accepted and reported as handled without any further action.
                return true;
            case 32005:
                //家族招募信息返回
                OnJiaZu_ApplyMemberInfoBack(iMsg);
                return true;
            case 32023:
                //操作家族招募信息返回
                OnJiaZu_VerifyMemberInfoBack(iMsg);
                return true;
            case 32013:
                //职位调整返回
                OnJiaZu_ManagerMemberPostInfoBack(iMsg);
                return true;
            case 32002:
                //管理家族状态通知
                OnJiaZu_StateNociceInfoBack(iMsg);
                return true;
            case 32025:
                //藏宝阁信息返回
                OnJiaZu_CangBaoGeListInfoBack(iMsg);
                return true;
            case 32057:
                //请求藏宝阁兑换道具信息返回
                OnJiaZu_CangBaoGeRedeemItemBack(iMsg);
                return true;
            case 32029:
                OnJiaZu_TaskListInfoBack(iMsg);
                return true;
            case 32035:
                OnJiaZu_OpenBoxInfoBack(iMsg);
                return true;
            case 32058:
                OnJiaZu_ApplyJoinJiaZuInfoBack(iMsg);
                return true;
            case 32061:
                //升级家族修为返回
                OnJiaZu_UpgradeSkillBack(iMsg);
                return true;
        }
        return false;
    }

    #region 服务器返回消息

    private void OnJiaZu_UpgradeSkillBack(CommandSys cmd)
    {
        Command_JiaZuUpgradeSkill_32061 rsp = cmd as Command_JiaZuUpgradeSkill_32061;
        // The skill data is updated even when the window is closed. Only the result display is
        // skipped in that case, so reopening the window still shows the new level.
        JiaZuWindowManager.GetInstance().UpdateJiaZuSkill(rsp.skillId, rsp.level, rsp.group);
        if (JiaZuWindowManager.GetInstance().IsOpen)
        {
            JiaZuWindowManager.GetInstance().UpgradeSkillResult(rsp.skillId, rsp.level, rsp.group);
        }
    }

    private void OnJiaZu_ApplyJoinJiaZuInfoBack(CommandSys cmd)
    {
        Command_JiaZuApplyResult_32058 rsp = cmd as Command_JiaZuApplyResult_32058;
        // The list refresh happens only when rt equals 1 and the window is open; any other rt
        // value changes nothing here.
        if (rsp.rt == 1 && JiaZuWindowManager.GetInstance().IsOpen)
        {
            JiaZuWindowManager.GetInstance().UpdateJiaZuListUIInfo(rsp.jid);
        }
    }

    private void OnJiaZu_OpenBoxInfoBack(CommandSys cmd)
    {
        Command_JiaZuBoxList_32035 rsp = cmd as Command_JiaZuBoxList_32035;
        if (JiaZuWindowManager.GetInstance().IsOpen)
        {
            // The star count and box states are dropped if the window is closed, and nothing is
            // cached for later.
            JiaZuWindowManager.GetInstance().InitTaskUIOfBox(rsp.starCount, rsp.stateList);
        }
    }

    private void OnJiaZu_TaskListInfoBack(CommandSys cmd)
    {
        Command_JiaZuTaskList_32029 rsp = cmd as Command_JiaZuTaskList_32029;
        if (JiaZuWindowManager.GetInstance().IsOpen)
        {
            JiaZuWindowManager.GetInstance().InitTaskUI(rsp.refreshMS, rsp.completedCount, rsp.taskList);
        }
    }

    private void OnJiaZu_CangBaoGeRedeemItemBack(CommandSys cmd)
    {
        Command_JiaZuRedeemItem_32057 rsp = cmd as Command_JiaZuRedeemItem_32057;

        // The item entry is refreshed only on success, and this check does not depend on whether
        // the window is open.
        if (rsp.isSuccess)
        {
            JiaZuWindowManager.GetInstance().UpdateCangBaoGeUIItemInfo(rsp.itemKey);
        }
    }

    private void OnJiaZu_CangBaoGeListInfoBack(CommandSys cmd)
    {
        // The open check comes before the cast, so nothing is read from the message while the
        // window is closed.
        if (JiaZuWindowManager.GetInstance().IsOpen)
        {
            Command_JiaZuCangBaoGeList_32025 rsp = cmd as Command_JiaZuCangBaoGeList_32025;

            JiaZuWindowManager.GetInstance().InitCangBaoGeUI(rsp.refreshMS, rsp.itemInfoList);
        }

    }

    private void OnJiaZu_StateNociceInfoBack(CommandSys cmd)
    {
        Command_JiaZuStateNotice_32002 rsp = cmd as Command_JiaZuStateNotice_32002;

        // This call passes 2 as the first argument and includes the full family identity and
        // contact fields from the notice.
        JiaZuWindowManager.GetInstance().UpdateMemberInfo(2, rsp.roleId, rsp.duty, rsp.jiaZuId, rsp.jiaZuName, rsp.QQ, rsp.YY, rsp.jiaZuLevel);
    }

    private void OnJiaZu_ManagerMemberPostInfoBack(CommandSys cmd)
    {
        Command_JiaZuManagerMemberPost_32013 rsp = cmd as Command_JiaZuManagerMemberPost_32013;

        // The same member update is used with 1 as the first argument; the family fields the
        // message doesn't carry are filled with -1, nulls and 0.
        JiaZuWindowManager.GetInstance().UpdateMemberInfo(1, rsp.roleId, rsp.duty, -1, null, null, null, 0);
    }

    private void OnJiaZu_VerifyMemberInfoBack(CommandSys cmd)
    {
        Command_JiaZuVerifyMember_32023 rsp = cmd as Command_JiaZuVerifyMember_32023;

        // The type value and member info are handed over together; the manager updates both the
        // member list and the applicant list from them.
        JiaZuWindowManager.GetInstance().UpdateMemberListAndApplyMemberList(rsp.type, rsp.memberInfo);
    }

    private void OnJiaZu_ApplyMemberInfoBack(CommandSys cmd)
    {
        Command_JiaZuApplyMemberInfo_32005 rsp = cmd as Command_JiaZuApplyMemberInfo_32005;

        JiaZuWindowManager.GetInstance().InitJiaZuApplyMemberListUI(rsp.applyMemberList);
    }

    private void OnJiaZu_UpdateInfoBack(CommandSys cmd)
    {
        Command_JiaZuUpdateInfo_32048 rsp = cmd as Command_JiaZuUpdateInfo_32048;

        // Only the QQ, YY and shaikhWord fields are refreshed here; the rest of the family record
        // is left to the 32011 handler.
        JiaZuWindowManager.GetInstance().UpdateJiaZuInfo(rsp.QQ, rsp.YY, rsp.shaikhWord);
    }

    private void OnJiaZu_JiaZuListInfoBack(CommandSys cmd)
    {
        Command_JiaZuListInfo_32016 rsp = cmd as Command_JiaZuListInfo_32016;

        // The list, page position and seconds value are forwarded unchanged; paging is driven by
        // pageNum in the type-2 request.
        JiaZuWindowManager.GetInstance().InitJiaZuUIListInfo(rsp.infoList, rsp.currentPageNum, rsp.totalPageCount, rsp.seconds);
    }

    private void OnJiaZu_JiaZuInfoBack(CommandSys cmd)
    {
        // This handler uses a direct cast, unlike the others, which use as, so a mismatched object
        // here throws InvalidCastException.
        Command_JiaZuInfo_32011 msg = (Command_JiaZuInfo_32011)cmd;
        JiaZuWindowManager.GetInstance().InitMyJiaZuUIInfo(msg.info);
    }

    #endregion 服务器返回消息

    #region 客户端发送消息到服务器

    /// <summary>
    /// Each case writes its protocol number first and then that request's fields in a fixed order,
    /// and the packet is sent after the switch. For example, type 9 writes 32006, roleId,
    /// verify_type.
    /// </summary>
    private void RequestGetJiaZuInfo(IEngineCommandDataPtr cmd)
    {
        // The cast assumes the listener only receives UI_RequestJiaInfo, which holds because it is
        // registered only for eCmdType_Request_JiaZuInfo.
        UI_RequestJiaInfo wCmd = (UI_RequestJiaInfo)cmd;

        RequestCommand request = new RequestCommand();
        switch (wCmd.type)
        {
            case 1:
                //请求获取我的家族基础信息
                request.add(32010);//协议号
                request.add(wCmd.jiaZuId);
                // Besides sending the request, this marks the open window as needing a refresh, so
                // the 32011 reply can redraw it.
                if(JiaZuWindowManager.GetInstance().IsOpen)
                {
                    JiaZuWindowManager.GetInstance().GetWindow().isNeedRefresh = true;
                }
                break;
            case 2:
                //请求家族列表
                request.add(32015);//协议号
                request.add(wCmd.pageNum);
                break;
            case 3:
                //搜索家族
                request.add(32056);//协议号
                request.add(wCmd.jiaZuName);
                break;
            case 4:
                //创建家族
                request.add(32000);//协议号
                request.add(wCmd.createName);
                request.add(wCmd.QQ);
                request.add(wCmd.YY);
                break;
            case 5:
                //编辑家族信息
                request.add(32047);//协议号
                request.add(wCmd.QQ);
                request.add(wCmd.YY);
                request.add(wCmd.shaikhWord);
                break;
            case 6:
                //邀请消息
                request.add(32018);//协议号
                request.add(wCmd.inviteContent);
                break;
            case 7:
                //请求入会
                request.add(32003);
                request.add(wCmd.jiaZuId);
                break;
            case 8:
                //退出家族
                request.add(32004);
                break;
            case 9:
                //审核成员
                request.add(32006);
                request.add(wCmd.roleId);
                request.add(wCmd.verify_type);
                break;
            case 10:
                //调整职位
                request.add(32012);
                request.add(wCmd.roleId);
                request.add(wCmd.action);
                break;
            case 11:
                //移除家族
                request.add(32008);
                request.add(wCmd.roleId);
                break;
            case 12:
                //禅让
                request.add(32014);
                request.add(wCmd.roleId);
                break;
            case 13:
                //家族点击藏宝阁分页
                request.add(32027);
                break;
            case 14:
                //根据配置开启或关闭家族自动采购
                request.add(32024);
                request.add(wCmd.isAutoPurchase);
                break;
            case 15:
                //家族兑换物品
                request.add(32017);
                request.add(wCmd.itemKey);
                break;
            case 16:
                //刷新藏宝阁
                request.add(32028);
                break;
            case 17:
                //请求家族会场分页信息
                request.add(32036);
                //家族会场打开前播放打开窗口音效
                SoundManager.Play(1552, WindowSoundSource.JiaZuWindow, true);
                break;
            case 18:
                //设置家族会场是否自动签到（0：取消自动签到，1：自动签到）
                request.add(32030);
                request.add(wCmd.isAutoPurchase);
                break;
            case 19:
                //完成任务
                request.add(65001);
                request.add(wCmd.taskId);
                break;
            case 20:
                //接受任务
                request.add(65008);
                request.add(wCmd.taskId);
                break;
            case 21:
                //家族任务一键完成
                request.add(32054);
                break;
            case 22:
                //升级家族修为
                request.add(32060);
                request.add(wCmd.skillId);
                break;
            case 23:
                //家族通缉
                request.add(32020);
                // jxType is narrowed to a byte before it is added, so only that width goes into
                // the packet.
                request.add((byte)(wCmd.jxType));
                break;
            case 25:
                //请求家族宴会数据
                request.add(32009);
                break;

        }
        // Sending happens once for every type value, after the switch has filled the request.
        this.Net.VSendMessage(request);
    }

    /// <summary>
    /// This builds a request holding only protocol number 69003 and sends it; it reads nothing from
    /// cmd.
    /// </summary>
    private void DouHunLevelUp(IEngineCommandDataPtr cmd)
    {
        RequestCommand request = new RequestCommand();
        request.add(69003);
        this.Net.VSendMessage(request);
    }

    #endregion 客户端发送消息到服务器

}
}
