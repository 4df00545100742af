/*
 * Connects the mount UI and the server in both directions: a UI creates one of the three send
 * commands through TEngineFactory, fills it and queues it, and the matching Request method writes
 * the id and fields into a RequestCommand and sends it. Replies come back through VHandleMessage,
 * which switches on the message id and hands the reply's fields to MountWindowManager.
 */
using System;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
/// <summary>
/// Turns the mount's ride, culture/advance and look commands into requests (67001, 67003, 67005,
/// ids chosen as in NetMountBack) and routes the mount replies (67000-67006) to
/// MountWindowManager.
/// </summary>
public class UIMountNetLogic : TLogicBase
{
    //Send协议
    private static CommandCreater COMMAND_SEND_Mount_RidingType = new CommandCreater(() =>
    {
        // Each run of the lambda returns a new object, so two queued ride requests never share a
        // state field.
        return new Send_MountChangeRidingType();
    });
    private static CommandCreater COMMAND_SEND_Mount_CulOrAdv = new CommandCreater(() =>
    {
        return new Send_MountCulOrAdvUpstream();
    });
    private static CommandCreater COMMAND_SEND_Mount_HuanHua = new CommandCreater(() =>
    {
        return new Send_MountHuanHua();
    });

    public UIMountNetLogic()
    {
    }

    public override void VInit()
    {
        base.VInit();
        // Creators are registered before listening, so any command of these types made after VInit
        // has the class that the Request casts expect.
        VRegisterCommand();
        VAddListenerToICommandManagerPtr();
    }

    //注册命令
    protected override void VRegisterCommand()
    {
        base.VRegisterCommand();
        //Send协议
        TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterRidingType, COMMAND_SEND_Mount_RidingType);
        TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterCulOrAdv, COMMAND_SEND_Mount_CulOrAdv);
        TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterMountHuanHua, COMMAND_SEND_Mount_HuanHua);
    }

    //添加监听
    protected override void VAddListenerToICommandManagerPtr()
    {
        base.VAddListenerToICommandManagerPtr();
        CommandManager.GetIns().VAddListener(RequestRidingType, (int)CommandType.eCmdType_EnterRidingType);
        CommandManager.GetIns().VAddListener(RequestCulOrAdv, (int)CommandType.eCmdType_EnterCulOrAdv);
        CommandManager.GetIns().VAddListener(RequestHuanHua, (int)CommandType.eCmdType_EnterMountHuanHua);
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
        // Removal must pass the same method and type id as in VAddListenerToICommandManagerPtr,
        // and since method-group delegates compare equal by target and method, these match the
        // added ones.
        CommandManager.GetIns().VRemoveListener(RequestRidingType, (int)CommandType.eCmdType_EnterRidingType);
        CommandManager.GetIns().VRemoveListener(RequestCulOrAdv, (int)CommandType.eCmdType_EnterCulOrAdv);
        CommandManager.GetIns().VRemoveListener(RequestHuanHua, (int)CommandType.eCmdType_EnterMountHuanHua);
    }

    public override void VRelease()
    {
        base.VRelease();
        VRemoveCommandRegister();
        VRemoveListenerToICommandManagerPtr();
    }

    //处理服务器返回的消息
    public override bool VHandleMessage(CommandSys iMsg)
    {
        // rsp is null for a message that is not a Command_Mount_Back, and every id handled below
        // reads rsp, so those ids must arrive as that class.
        Command_Mount_Back rsp = iMsg as Command_Mount_Back;
        switch (iMsg.cmd)
        {
            case 67000:
                MountWindowManager.GetInstance().RefreshMountAttrWindow(rsp.info);
                return true;
            case 67002:
                MountWindowManager.GetInstance().UpdateChangeZuoqiState(rsp.playerId, rsp.zuoqiId, rsp.state);
                return true;
            case 67004:
                // The reply's state picks the result: 1 is an advance result, which also carries
                // the template id and blessing value, while any other state, such as 0, is a
                // culture result with the result alone.
                if (rsp.state == 1)
                {
                    MountWindowManager.GetInstance().AdvancedResultEvent(rsp.result, rsp.tempId, rsp.blessingValue);
                }
                else
                {
                    MountWindowManager.GetInstance().CultureResultEvent(rsp.result);
                }
                return true;
            case 67006:
                MountWindowManager.GetInstance().SetHuanHuaMountAndAttr(rsp.huanhuaList, rsp.huanhuaAttrList);
                return true;
        }
        // Ids not listed return false, leaving them to the other sub-logics that UINetLogic also
        // calls.
        return false;
    }

    #region 客户端发送消息到服务器

    //骑乘: 67001, state (1 rides, 2 gets off)
    private void RequestRidingType(IEngineCommandDataPtr cmd)
    {
        // The explicit cast throws InvalidCastException if a command of another class is queued
        // under eCmdType_EnterRidingType.
        Send_MountChangeRidingType wCmd = (Send_MountChangeRidingType)cmd;
        RequestCommand request = new RequestCommand();
        request.add(67001);
        request.add(wCmd.state);
        this.Net.VSendMessage(request);
    }

    //培养进阶: 67003, type (0 culture, 1 advance), auto-buy
    private void RequestCulOrAdv(IEngineCommandDataPtr cmd)
    {
        Send_MountCulOrAdvUpstream wCmd = (Send_MountCulOrAdvUpstream)cmd;
        RequestCommand request = new RequestCommand();
        request.add(67003);
        request.add(wCmd.type);
        request.add(wCmd.autoBuy);
        this.Net.VSendMessage(request);
    }

    //幻化: 67005, mount id
    private void RequestHuanHua(IEngineCommandDataPtr cmd)
    {
        Send_MountHuanHua wCmd = (Send_MountHuanHua)cmd;
        RequestCommand request = new RequestCommand();
        request.add(67005);
        request.add(wCmd.mountId);
        this.Net.VSendMessage(request);
    }

    #endregion 客户端发送消息到服务器
}
}
