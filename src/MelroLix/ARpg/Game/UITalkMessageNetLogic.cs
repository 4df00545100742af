/*
 * Forwards chat input to the server. VInit registers a factory that builds Send_TalkMessageData
 * for eCmdType_SendMessageEnter and subscribes SendMessageEvent to listener id 0x57.
 * SendMessageEvent writes a fixed opcode, the channel and the text into a request and sends it.
 * VHandleMessage returns false for every incoming message, so this logic handles no server
 * replies.
 */
namespace MelroLix.ARpg.Game
{
    using MelroLix.ARpg.Engine;
    using MelroLix.ARpg.Lib;
    using MelroLix.ARpg.Net;

    public class UITalkMessageNetLogic : TLogicBase
    {
        public UITalkMessageNetLogic()
        {
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
        }
        public override void VInit()
        {
            base.VInit();
            this.VRegisterCommand();
            this.VAddListenerToICommandManagerPtr();
        }

        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();
            TEngineFactory.RegisterCommand(CommandType.eCmdType_SendMessageEnter, delegate 
            {
                return new Send_TalkMessageData();
            });
        }

        protected override void VRemoveCommandRegister()
        {
            base.VRemoveCommandRegister();
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            // Unsubscription at VRemoveListenerToICommandManagerPtr must use the same method and
            // id 0x57.
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.SendMessageEvent), 0x57);
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.SendMessageEvent), 0x57);
        }

        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            return false;
        }

        private void SendMessageEvent(IEngineCommandDataPtr cmd)
        {
            // The cast assumes the listener only receives commands built by the factory registered
            // in VRegisterCommand; the channel is written before the message text.
            Send_TalkMessageData data = (Send_TalkMessageData) cmd;
            RequestCommand msg = new RequestCommand();
            msg.add(0x2ee4);
            msg.add(data.channels);
            msg.add(data.msg);
            this.Net.VSendMessage(msg);
        }
    }
}
