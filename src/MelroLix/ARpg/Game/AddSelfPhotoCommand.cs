using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Show the player's preview model: identity 0 builds it from the player's own data, another
    /// identity lets the look-other window build its model.
    /// </summary>
    public class AddSelfPhotoCommand : BaseComandData
    {
        public int identity;

        public AddSelfPhotoCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_AddSelfPhoto; }
    }
}
