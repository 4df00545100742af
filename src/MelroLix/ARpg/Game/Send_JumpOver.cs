using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Tells the server that the own jump has landed.
    /// </summary>
    public class Send_JumpOver : BaseComandData
    {
        public Send_JumpOver()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.ECmdType_GetJumpOver; }
    }
}
