/*
 * Forwards three kinds of UI command to the server: match team, world boss and turn table. Each
 * command type has a factory builder for its own *_sendMsg class. Its listener casts to that class
 * and sends the command field as built. VInit performs both registration and listener setup. The
 * class does not override VRelease, so the listeners are removed only when
 * VRemoveListenerToICommandManagerPtr runs.
 */
namespace MelroLix.ARpg.Game
{
    using MelroLix.ARpg.Engine;
    using MelroLix.ARpg.Lib;
    using MelroLix.ARpg.Net;

    public class UIInstZoneNetLogic : TLogicBase
    {
        public UIInstZoneNetLogic()
        {
        }

        public override void VInit()
        {
            base.VInit();
            this.VRegisterCommand();
            this.VAddListenerToICommandManagerPtr();
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.sendMsg), CommandType.eCmdType_MatchTeamSendMsg);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.sendWorldBossMsg), CommandType.eCmdType_WorldBossSendMsg);
            // This command type is spelled eCmdTyep_TurnTableSendMsg, and the same spelling is
            // used in all three places.
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.sendTurnTableMsg), CommandType.eCmdTyep_TurnTableSendMsg);
        }

        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();
            TEngineFactory.RegisterCommand(CommandType.eCmdType_MatchTeamSendMsg, () => new matchTeam_sendMsg());
            TEngineFactory.RegisterCommand(CommandType.eCmdType_WorldBossSendMsg, () => new worldBoss_sendMsg());
            TEngineFactory.RegisterCommand(CommandType.eCmdTyep_TurnTableSendMsg, () => new turnTable_sendMsg());
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            // New delegates made from the same instance methods compare equal to the ones added,
            // so the manager can match and remove them.
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.sendMsg), CommandType.eCmdType_MatchTeamSendMsg);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.sendWorldBossMsg), CommandType.eCmdType_WorldBossSendMsg);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.sendTurnTableMsg), CommandType.eCmdTyep_TurnTableSendMsg);
        }

        /// <summary>
        /// The cast must match the class registered for eCmdType_MatchTeamSendMsg; any other
        /// payload type would throw.
        /// </summary>
        private void sendMsg(IEngineCommandDataPtr cmd)
        {
            this.Net.VSendMessage(((matchTeam_sendMsg) cmd).command);
        }

        private void sendTurnTableMsg(IEngineCommandDataPtr cmd)
        {
            this.Net.VSendMessage(((turnTable_sendMsg) cmd).command);
        }

        private void sendWorldBossMsg(IEngineCommandDataPtr cmd)
        {
            this.Net.VSendMessage(((worldBoss_sendMsg) cmd).command);
        }
    }
}
