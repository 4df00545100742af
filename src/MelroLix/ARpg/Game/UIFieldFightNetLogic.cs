/*
 * Turns the field-fight UI command into one of four server requests, choosing the message id and
 * extra field from the command's type. The only reply handled is 32011, whose info goes to
 * JiaZuWindowManager. VInit registers the factory builder and adds the listener, and VRelease
 * removes the listener.
 */
namespace MelroLix.ARpg.Game
{
    using Engine;
    using Lib;
    using Net;
    using System.Runtime.CompilerServices;
    using MelroLix.ARpg.GameInfo;
    using MelroLix.ARpg.GameInfo.Table;

    public class UIFieldFightNetLogic : TLogicBase
    {
        public UIFieldFightNetLogic()
        {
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
            TEngineFactory.RegisterCommand(CommandType.eCmdType_Request_FieldFight, () => new UI_RequestFieldFightInfo());
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.RequestGetFieldFightInfo), CommandType.eCmdType_Request_FieldFight);
        }

        protected override void VRemoveCommandRegister()
        {
            base.VRemoveCommandRegister();
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.RequestGetFieldFightInfo), CommandType.eCmdType_Request_FieldFight);
        }

        public override void VRelease()
        {
            base.VRelease();
            this.VRemoveCommandRegister();
            this.VRemoveListenerToICommandManagerPtr();
        }

        /// <summary>
        /// Only id 32011 is consumed; every other id returns false.
        /// </summary>
        public override bool VHandleMessage(CommandSys iMsg)
        {
            if (iMsg.cmd == 32011)
            {
                this.OnJiaZu_JiaZuInfoBack(iMsg);
                return true;
            }
            return false;
        }

        private void OnJiaZu_JiaZuInfoBack(CommandSys cmd)
        {
            Command_JiaZuInfo_32011 back = (Command_JiaZuInfo_32011) cmd;
            JiaZuWindowManager.GetInstance().InitMyJiaZuUIInfo(back.info);
        }

        /// <summary>
        /// Type maps to id as follows: 1 to 91001, 2 to 91003, 3 to 91007, 4 to 91009. Type 2
        /// appends intParam as is, type 3 appends the current map's mID, and type 4 appends
        /// intParam as a byte. For any other type nothing is added before the send.
        /// </summary>
        private void RequestGetFieldFightInfo(IEngineCommandDataPtr cmd)
        {
            UI_RequestFieldFightInfo request = (UI_RequestFieldFightInfo) cmd;
            RequestCommand command = new RequestCommand();
            switch (request.type)
            {
                case 1:
                {
                    command.add(91001);
                    break;
                }
                case 2:
                {
                    command.add(91003);
                    command.add(request.intParam);
                    break;
                }
                case 3:
                {
                    command.add(91007);
                    // This needs TableManager.curMap to be set when the request is made.
                    command.add(TableManager.curMap.mID);
                    break;
                }
                case 4:
                {
                    command.add(91009);
                    // In an unchecked context the byte cast keeps only the low 8 bits, so an
                    // intParam of 300 is sent as 44.
                    command.add((byte) request.intParam);
                    break;
                }
            }
            this.Net.VSendMessage(command);
        }
    }
}
