using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Goes on to the next pass of the QiuMoXuJing activity.
    /// </summary>
    public class send_QiumoNextPass : BaseComandData
    {
        public send_QiumoNextPass()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_QiuMoXuJingNextPass; }
    }
}
