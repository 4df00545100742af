/*
 * A signal with no data of its own. NaJieWindowManager listens for its id and refreshes the
 * countdown reward UI if its window is open.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 纳戒在线奖励领取返回。
    /// </summary>
    public class NaJieTimeRewardCommand : BaseComandData
    {
        public NaJieTimeRewardCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_NAJIE_GET_TIME_REWARD_BACK; }
    }
}
