using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Carries a received message through the command manager, so GameMode.NetCommonCommand
    /// handles it on a later tick.
    /// </summary>
    public class Net_CommandBase : BaseComandData
    {
        private CommandSys m_commandSys;

        public Net_CommandBase()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_Net_Common; }

        public void SetCommandSys(CommandSys commandSys)
        {
            m_commandSys = commandSys;
        }

        public CommandSys GetCommandSys()
        {
            return m_commandSys;
        }
    }
}
