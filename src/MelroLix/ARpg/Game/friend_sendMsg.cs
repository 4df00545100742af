using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A friends request that the caller has built.
    /// </summary>
    public class friend_sendMsg : BaseComandData
    {
        public RequestCommand command;

        public friend_sendMsg()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_FriendSendMsg; }
    }
}
