using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Asks for the box count of the QiuMoXuJing activity.
    /// </summary>
    public class send_request_box : BaseComandData
    {
        public send_request_box()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_RequestBox; }
    }
}
