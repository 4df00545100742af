using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Tells the server that a story movie plays.
    /// </summary>
    public class Send_MovieMsg : BaseComandData
    {
        public string name;

        public Send_MovieMsg()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_MovieSendMsg; }
    }
}
