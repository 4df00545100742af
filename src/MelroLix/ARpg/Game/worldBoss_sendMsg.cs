using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A world boss request that the caller has built.
    /// </summary>
    public class worldBoss_sendMsg : BaseComandData
    {
        public RequestCommand command;

        public worldBoss_sendMsg()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_WorldBossSendMsg; }
    }
}
