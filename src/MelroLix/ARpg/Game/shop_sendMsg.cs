using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// An activity or shop request that the caller has built.
    /// </summary>
    public class shop_sendMsg : BaseComandData
    {
        public RequestCommand command;

        public shop_sendMsg()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_ActiviteSendMsg; }
    }
}
