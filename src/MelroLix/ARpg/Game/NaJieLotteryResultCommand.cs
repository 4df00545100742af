/*
 * A signal with no data of its own. NaJieWindowManager listens for its id and starts the lottery
 * scroll if its window is open.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 纳戒抽奖结果返回。
    /// </summary>
    public class NaJieLotteryResultCommand : BaseComandData
    {
        public NaJieLotteryResultCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_NAJIE_LOTTERY_BACK; }
    }
}
