using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A turn-table request that the caller has built.
    /// </summary>
    public class turnTable_sendMsg : BaseComandData
    {
        public RequestCommand command;

        public turnTable_sendMsg()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdTyep_TurnTableSendMsg; }
    }
}
