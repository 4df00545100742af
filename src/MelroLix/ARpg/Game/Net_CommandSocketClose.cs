using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Announces that the game connection closed; TGameState answers it with ReconnectFailure.
    /// </summary>
    public class Net_CommandSocketClose : BaseComandData
    {
        public Net_CommandSocketClose()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_Socket_Close; }
    }
}
