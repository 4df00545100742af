using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A ranking page arrived (reply to 26000): NetRankingBack queues it, the ranking windows
    /// listen for it.
    /// </summary>
    public class RankingBackCommand : BaseComandData
    {
        public RankingCommandBack back;

        public RankingBackCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_Ranking_Back; }
    }
}
