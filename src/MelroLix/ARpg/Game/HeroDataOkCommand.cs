using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The hero's data arrived (10022). Made under eCmdType_HeroDataOk, it goes to the listener of
    /// eCmdType_SpriteLoadOk (LandBattleSceneLogic.HeroDataOkfEvent).
    /// </summary>
    public class HeroDataOkCommand : BaseComandData
    {
        public HeroDataOkCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_SpriteLoadOk; }
    }
}
