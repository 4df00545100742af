using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Claims the multiplied merit reward of the world boss.
    /// </summary>
    public class Send_ClaimMultiplesReward : BaseComandData
    {
        public Send_ClaimMultiplesReward()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_WorldBoss_ClaimMultiplesReward; }
    }
}
