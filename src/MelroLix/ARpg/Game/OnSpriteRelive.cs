using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Revive the player: type 2 on the spot, 1 in town; auto 1 for an automatic revival, 0 for a
    /// chosen one.
    /// </summary>
    public class OnSpriteRelive : BaseComandData
    {
        public byte type;
        public byte auto;

        public OnSpriteRelive()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_Relive; }
    }
}
