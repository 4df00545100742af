using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Announces that the hero data arrived from the server.
    /// </summary>
    public class Net_CommandHeroData : BaseComandData
    {
        public Net_CommandHeroData()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_Net_HeroData; }
    }
}
