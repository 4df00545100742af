/*
 * Connects the mail window to the server. One UI command type, eCmdType_Request_MailInfo, is
 * registered and listened to. Its handler turns the request's type into a protocol number plus
 * fields and sends the packet. Three server replies are routed to MailWindowManager: delete,
 * read-state and send. VRelease removes the listener with the same delegate and type it was added
 * with.
 */
using System;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
public class UIMailNetLogic : TLogicBase
{
    //Send协议
    private static CommandCreater COMMAND_SEND_Mail_RequestMailInfo = new CommandCreater(() =>
    {
        return new UI_RequestMailInfo();
    });


    public UIMailNetLogic()
    {
    }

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
        TEngineFactory.RegisterCommand(CommandType.eCmdType_Request_MailInfo, COMMAND_SEND_Mail_RequestMailInfo);
    }

    //添加监听
    protected override void VAddListenerToICommandManagerPtr()
    {
        base.VAddListenerToICommandManagerPtr();
		//请求邮件信息
		CommandManager.GetIns().VAddListener(RequestGetMailInfo, (int)CommandType.eCmdType_Request_MailInfo);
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
		//请求邮件信息
		CommandManager.GetIns().VRemoveListener(RequestGetMailInfo, (int)CommandType.eCmdType_Request_MailInfo);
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
        // 80011, 80012 and 80014 return true after handling; any other number returns false.
        switch (iMsg.cmd)
        {
            case 80011:
               OnMail_RSP_DelMail(iMsg);
	           return true;
			case 80012:
                OnMail_RSP_CheckMail(iMsg);
                return true;
            case 80014:
                OnMail_RSP_SendMail(iMsg);
                return true;
        }
        return false;
    }

    #region 服务器返回消息

    private void OnMail_RSP_DelMail(CommandSys cmd)
    {
        // The delete reply carries nothing that is read here; the window is only told to refresh,
        // and only if it is open.
        if (MailWindowManager.GetInstance().IsOpen)
        {
            MailWindowManager.GetInstance().UpdateUIOfDelMail();
        }
    }

    private void OnMail_RSP_CheckMail(CommandSys cmd)
    {
        Command_Mail_RSP_Back rsp = cmd as Command_Mail_RSP_Back;
        if (MailWindowManager.GetInstance().IsOpen)
        {
            MailWindowManager.GetInstance().UpdateReadState(rsp.mailId, rsp.isRead, rsp.isExtract);
        }
    }

    private void OnMail_RSP_SendMail(CommandSys cmd)
    {
        // A send reply always opens the window on the MailList view with an empty string and 0,
        // whether or not it was already open.
        MailWindowManager.GetInstance().Open(MAIL.MailList, string.Empty, 0);
    }

    #endregion 服务器返回消息

    #region 客户端发送消息到服务器

    private void RequestGetMailInfo(IEngineCommandDataPtr cmd)
    {
        UI_RequestMailInfo wCmd = (UI_RequestMailInfo)cmd;

        RequestCommand request = new RequestCommand();
        switch (wCmd.type)
        {
            case 1:

                //删除邮件
                request.add(80002);//协议号
                // The id count is written as one byte ahead of the ids. For example, three ids
                // produce 80002, 3, id, id, id.
                request.add((byte)wCmd.list.Count);
                for (int i = 0; i < wCmd.list.Count; i++)
                {
                    request.add(wCmd.list[i]);
                }
                break;
            case 2:
                //请求领取邮件物品
                request.add(80004);
                request.add(wCmd.mailId);
                break;
            case 3:
                //请求查看邮件内容
                request.add(80003);
                request.add(wCmd.mailId);
                break;
            case 4:
                //发送邮件
                request.add(80000);
                request.add(wCmd.receiverName);
                request.add(wCmd.goldCoins);
                // The goods positions use the same layout: a one-byte count followed by each
                // position. The mail content comes after them.
                request.add((byte)wCmd.goodsPositionList.Count);
                for (int i = 0; i < wCmd.goodsPositionList.Count; i++)
                {
                    request.add(wCmd.goodsPositionList[i]);
                }
                request.add(wCmd.mailContent);
                break;
        }
        // The request is sent once, after the switch has filled it.
        this.Net.VSendMessage(request);
    }

    #endregion 客户端发送消息到服务器
}
}
