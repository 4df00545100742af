using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Build a player model for a window: sptData holds the looks, areaType where it goes (0 title,
    /// 1 follow model, 2 shop, 3 role migration, 4 wedding invitation) and identity whose it is
    /// (1 self, 2 the other).
    /// </summary>
    public class CreateUIPlayerModel : BaseComandData
    {
        public SpiritInfo sptData = new SpiritInfo();
        public byte areaType;
        public int identity;

        public CreateUIPlayerModel()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_CreateUIPlayerModel; }
    }
}
