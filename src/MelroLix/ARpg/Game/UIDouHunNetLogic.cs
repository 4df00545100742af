/*
 * Connects the DouHun UI to the server in both directions. On VInit, the DouHunInit and
 * DouHunLevelUp UI commands get factory builders and listeners, and each listener sends a request
 * that holds only a message id. Server replies come in through VHandleMessage, which casts each
 * one by its id to a typed command. The result goes to DouHunWindowManager, the player data or a
 * scene actor. VRelease removes the two listeners, so they stay active from VInit until then.
 */
namespace MelroLix.ARpg.Game
{
    using Engine;
    using Lib;
    using Net;
    using System.Runtime.CompilerServices;
    using MelroLix.ARpg.GameInfo;
    using MelroLix.ARpg.GameInfo.Table;

    public class UIDouHunNetLogic : TLogicBase
    {
        public UIDouHunNetLogic()
        {
        }

        /// <summary>
        /// Base setup runs first, then the factory builders are registered, then the listeners are
        /// added; each overridden hook also calls its base version.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            this.VRegisterCommand();
            this.VAddListenerToICommandManagerPtr();
        }

        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();
            TEngineFactory.RegisterCommand(CommandType.eCmdType_DouHunInit, () => new UI_DouHunInit());
            TEngineFactory.RegisterCommand(CommandType.eCmdType_DouHunLevelUp, () => new UI_DouHunLevelUp());
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            // Each delegate is built fresh here, and removal later builds new ones from the same
            // instance methods. C# delegates compare equal by target and method, so
            // VRemoveListener can still match them.
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.DouHunInit), CommandType.eCmdType_DouHunInit);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.DouHunLevelUp), CommandType.eCmdType_DouHunLevelUp);
        }

        protected override void VRemoveCommandRegister()
        {
            base.VRemoveCommandRegister();
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.DouHunInit), CommandType.eCmdType_DouHunInit);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.DouHunLevelUp), CommandType.eCmdType_DouHunLevelUp);
        }

        public override void VRelease()
        {
            base.VRelease();
            this.VRemoveCommandRegister();
            this.VRemoveListenerToICommandManagerPtr();
        }

        /// <summary>
        /// Each case casts the message to the command class for that id, so a message of another
        /// type under a listed id would throw InvalidCastException. Any id not listed returns false
        /// and is left unhandled here.
        /// </summary>
        public override bool VHandleMessage(CommandSys iMsg)
        {
            switch (iMsg.cmd)
            {
                case 69002:
                {
                    this.OnDouHun_InitBack(iMsg);
                    return true;
                }
                case 69004:
                {
                    this.OnDouHun_NodeUp_Back(iMsg);
                    return true;
                }
                case 69007:
                {
                    this.OnDouHun_Breach_Back(iMsg);
                    return true;
                }
                case 69010:
                {
                    this.OnDouHun_Have_Opened(iMsg);
                    return true;
                }
                case 69011:
                {
                    this.OnDouHun_Breach_Back_PlayEffect(iMsg);
                    return true;
                }
                case 69029:
                {
                    this.OnDouHun_Prop_Back(iMsg);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An mSuccess of 0 is success. Any other value is used as a tip id: TableManager.GetTipMsg
        /// turns it into text, which is shown as a system message, and auto practice/breach
        /// restarts if the window manager allows it.
        /// </summary>
        private void OnDouHun_Breach_Back(CommandSys cmd)
        {
            Command_DouHun_Breach_Back_69007 back = (Command_DouHun_Breach_Back_69007) cmd;
            if (back.mSuccess == 0)
            {
                DouHunWindowManager.GetInst().RealmBreachSuccess();
            }
            else
            {
                SystemMessageManager.GetInst().Msg(string.Format("[a2a5a4]{0}[-]", TableManager.GetTipMsg(back.mSuccess)), false, false);
                DouHunWindowManager.GetInst().RealmBreachFailed();
                if (DouHunWindowManager.GetInst().CanAutoPracticeOrBreach())
                {
                    DouHunWindowManager.GetInst().StartAutoPracticeOrBreach();
                }
            }
            // This runs on both the success and failure paths, so the effect always stops once a
            // reply arrives.
            DouHunWindowManager.GetInst().StopPlayNiuDongEffect();
            // The corps name shown on the health window for the player's own IndexID is reset to
            // empty, but only when player data exists.
            if (PlayerGameInfo.GetInst().Data != null)
            {
                HealthWindowManager.GetInst().GetWindow().SetPlayerCorpsName(PlayerGameInfo.GetInst().Data.IndexID, string.Empty, false);
            }
        }

        /// <summary>
        /// The (Pawn) cast throws if the actor exists but is not a Pawn; a null lookup stays null
        /// and is skipped. The effect plays only when the pawn has avatar and effect display
        /// enabled.
        /// </summary>
        private void OnDouHun_Breach_Back_PlayEffect(CommandSys cmd)
        {
            Command_DouHun_Breach_Back_69011 back = (Command_DouHun_Breach_Back_69011) cmd;
            Pawn pawn = (Pawn) ActorsManager.Instance.GetActorById(back.mId);
            if ((pawn != null) && pawn.AvatarAndEffectShow)
            {
                pawn.ShowBreachEff3D();
            }
        }

        private void OnDouHun_Have_Opened(CommandSys cmd)
        {
            Command_DouHun_Have_Opened_Back_69010 back = (Command_DouHun_Have_Opened_Back_69010) cmd;
            DouHunWindowManager.GetInst().IsModuleOpened = back.mIsOpened;
        }

        /// <summary>
        /// The window manager is initialised even when back.info is null. The player's DouHun is
        /// set only when node info exists and is not the pair of level 0 with node 10001. For
        /// example, level 0 with node 10002 sets DouHun to 10002, level 3 with node 10001 sets it
        /// to 10001, and level 0 with node 10001 leaves it unchanged.
        /// </summary>
        private void OnDouHun_InitBack(CommandSys cmd)
        {
            Command_DouHun_Init_Back_69002 back = (Command_DouHun_Init_Back_69002) cmd;
            if (back != null)
            {
                DouHunWindowManager.GetInst().Init(back.info);
                if (((back.info != null) && (back.info.nodeLevelInfo != null)) && ((back.info.nodeLevelInfo.nodeLevel != 0) || (back.info.nodeLevelInfo.nodeId != 10001)))
                {
                    if (PlayerGameInfo.GetInst().Data != null)
                    {
                        PlayerGameInfo.GetInst().Data.DouHun = back.info.nodeLevelInfo.nodeId;
                    }
                }
            }
        }

        /// <summary>
        /// This follows the same success/failure pattern as the breach reply, but it does not reset
        /// the corps name.
        /// </summary>
        private void OnDouHun_NodeUp_Back(CommandSys cmd)
        {
            Command_DouHun_NodeUp_Back_69004 back = (Command_DouHun_NodeUp_Back_69004) cmd;
            if (back.mSuccess == 0)
            {
                DouHunWindowManager.GetInst().NodeLevelUpSuccess();
            }
            else
            {
                SystemMessageManager.GetInst().Msg(string.Format("[a2a5a4]{0}[-]", TableManager.GetTipMsg(back.mSuccess)), false, false);
                DouHunWindowManager.GetInst().NodeLevelUpFailed();
                if (DouHunWindowManager.GetInst().CanAutoPracticeOrBreach())
                {
                    DouHunWindowManager.GetInst().StartAutoPracticeOrBreach();
                }
            }
            DouHunWindowManager.GetInst().StopPlayNiuDongEffect();
        }

        private void OnDouHun_Prop_Back(CommandSys cmd)
        {
            Command_DouHun_Prop_Back_69029 back = (Command_DouHun_Prop_Back_69029) cmd;
            // A null list keeps the previous PropInfoList and skips the refresh.
            if (back.list != null)
            {
                DouHunWindowManager.GetInst().PropInfoList = back.list;
                DouHunWindowManager.GetInst().OnRefreshProp();
            }
        }

        /// <summary>
        /// The UI command payload is ignored; the request carries only id 69001.
        /// </summary>
        private void DouHunInit(IEngineCommandDataPtr cmd)
        {
            RequestCommand command = new RequestCommand();
            command.add(69001);
            this.Net.VSendMessage(command);
        }

        /// <summary>
        /// As with init, only id 69003 is sent, and the UI command data is not read.
        /// </summary>
        private void DouHunLevelUp(IEngineCommandDataPtr cmd)
        {
            RequestCommand command = new RequestCommand();
            command.add(69003);
            this.Net.VSendMessage(command);
        }
    }
}
