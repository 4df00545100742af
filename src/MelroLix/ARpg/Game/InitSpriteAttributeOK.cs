using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The player's attributes changed; the main window and the role window refresh them.
    /// </summary>
    public class InitSpriteAttributeOK : BaseComandData
    {
        public InitSpriteAttributeOK()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_RefreshRoleInfo; }
    }
}
