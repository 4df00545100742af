using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Asks for the damage ranks around the own rank at the world boss.
    /// </summary>
    public class Send_RequestRankListOfNearPlayerRank : BaseComandData
    {
        public Send_RequestRankListOfNearPlayerRank()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_WorldBoss_RequestRankListOfNearPlayerRank; }
    }
}
