using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The FengYunBang challenge screen info arrived; FengYunBangWindowManager listens for it (83).
    /// </summary>
    public class FengYunBangUIInfoBackCommand : BaseComandData
    {
        public ChallengeUIInfo info;

        public FengYunBangUIInfoBackCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_FENGYUNBANG_UIINFO_BACK; }
    }
}
