using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Buys the full-health buff of the given index in the QiuMoXuJing activity.
    /// </summary>
    public class send_MaxBlood : BaseComandData
    {
        public byte buff_index;

        public send_MaxBlood()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_MaxSendMessage; }
    }
}
