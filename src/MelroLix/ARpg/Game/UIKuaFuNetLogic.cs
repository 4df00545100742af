/*
 * Handles the cross-server (KuaFu) reconnect command. VInit binds eCmdType_KuaFu_ReConnect to its
 * creator and adds Set_KuaFuReconnectA as the listener. When the command fires, the listener
 * defers a reconnect check by one frame's deltaTime through TDelayInvok. The check then asks
 * KuaFuWindowManager whether to reconnect.
 */
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Game;

using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
public class UIKuaFuNetLogic : TLogicBase
{
    //Send协议
    private static CommandCreater Net_KuaFu_ReConnect = new CommandCreater(() =>
    {
        return new Set_KuaFuReconnectA();
    });

    public UIKuaFuNetLogic()
    { }
   
    public override void VTick(float deltatime)
    {
        base.VTick(deltatime);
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
        TEngineFactory.RegisterCommand(CommandType.eCmdType_KuaFu_ReConnect, Net_KuaFu_ReConnect);
    }

    protected override void VRemoveCommandRegister()
    {
        base.VRemoveCommandRegister();

        //跨服重连
        CommandManager.GetIns().VRemoveListener(Set_KuaFuReconnectA, (int)CommandType.eCmdType_KuaFu_ReConnect);
    }

    //添加监听
    protected override void VAddListenerToICommandManagerPtr()
    {
        base.VAddListenerToICommandManagerPtr();

        //跨服重连
        CommandManager.GetIns().VAddListener(Set_KuaFuReconnectA, (int)CommandType.eCmdType_KuaFu_ReConnect);
    }

    //删除监听
    protected override void VRemoveListenerToICommandManagerPtr()
    {
        base.VRemoveListenerToICommandManagerPtr();
    }

    //处理服务器返回的消息
    public override bool VHandleMessage(CommandSys msCommandSys)
    {
        // The message number is never inspected, so every message returns true.
        return true;
    }
    //客户端发送消息到服务器
    public void Set_KuaFuReconnectA(IEngineCommandDataPtr cmd)
    {
        // The check is scheduled under the key "CheckManager" with a delay of the current frame's
        // deltaTime, so it runs later instead of inside the command dispatch.
        TDelayInvok.Instance.Invoke("CheckManager", CheckManager, UnityEngine.Time.deltaTime, null);
    }
    public void CheckManager(object obj, ref bool cancelCallBack)
    {
        // While is_result_type is set, the reconnect check is skipped. cancelCallBack is never
        // changed here.
        if (!KuaFuWindowManager.GetInst().is_result_type)
        {
            KuaFuWindowManager.GetInst().CheckIfNeedReConnectServer();
        }
    }
}
}
