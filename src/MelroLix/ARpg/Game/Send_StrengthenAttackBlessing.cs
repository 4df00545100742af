using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Buys more attack blessing at the world boss.
    /// </summary>
    public class Send_StrengthenAttackBlessing : BaseComandData
    {
        public Send_StrengthenAttackBlessing()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_WorldBoss_StrengthenAttackBlessing; }
    }
}
