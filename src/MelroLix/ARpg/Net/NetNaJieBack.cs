using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Ring (纳戒) replies. The ids are chosen, as the client code gives none (72001-72008, a range
    /// no other message uses): 72002 answers the data request 72001, 72004 the draw 72003, 72006
    /// the draw's reward 72005 and 72008 the countdown reward 72007.
    /// </summary>
    public class NetNaJieBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //纳戒数据
            72002,
            //抽奖结果
            72004,
            //抽奖奖励
            72006,
            //限时奖励
            72008};
        }

        //纳戒数据: the lottery (credits, draws left, the cells' item ids), the achievements (id,
        //done, type, progress text, vitality each), then the countdown as in 72008
        public void Recevie72002()
        {
            AchievementInfo info = PlayerGameInfo.GetInst().AchevementInfo;
            ReadLottery(info);
            info.AchievementList.Clear();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                AchievementTask task = new AchievementTask();
                task.id = this.ReadInt();
                task.isComplete = this.ReadBool();
                task.type = this.ReadInt();
                task.trackStr = this.ReadString();
                task.awardVitality = this.ReadByte();
                info.AchievementList.Add(task);
            }
            ReadCountDown(info);
            NaJieWindowManager.GetInstance().RefreshFirstOpenData();
        }

        //抽奖结果: the index of the cell the lottery stops on
        public void Recevie72004()
        {
            NaJieWindowManager.GetInstance().LotteryRewardItemIdIndex = this.ReadInt();
            CommandManager.GetIns().VQueueCommand(TEngineFactory.CreateCommand(CommandType.eCmdType_NAJIE_LOTTERY_BACK));
        }

        //抽奖奖励: the lottery after the reward was given, as in 72002
        public void Recevie72006()
        {
            ReadLottery(PlayerGameInfo.GetInst().AchevementInfo);
        }

        //限时奖励: the countdown after the reward was taken
        public void Recevie72008()
        {
            ReadCountDown(PlayerGameInfo.GetInst().AchevementInfo);
            CommandManager.GetIns().VQueueCommand(TEngineFactory.CreateCommand(CommandType.eCmdType_NAJIE_GET_TIME_REWARD_BACK));
        }

        //credits, draws left, the count of cells and each cell's item id
        private void ReadLottery(AchievementInfo info)
        {
            info.Credits = this.ReadByte();
            info.RemainLotteryNum = this.ReadByte();
            info.AwardList.Clear();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                info.AwardList.Add(this.ReadInt());
            }
        }

        //stage not over, reward can be taken, cells filled, ms left (from now), the count of
        //rewards and each one's type, item id, count, bound
        private void ReadCountDown(AchievementInfo info)
        {
            info.stageIsNotOver = this.ReadBool();
            info.isCanAcceptGift = this.ReadBool();
            info.cellNum = this.ReadInt();
            info.remainTimeMs = this.ReadLong();
            info.currentHistorMs = TTools.GetGameSystemTime();
            info.timeRewardList.Clear();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                RewardInfo reward = new RewardInfo();
                reward.type = this.ReadByte();
                reward.itemId = this.ReadInt();
                reward.count = this.ReadInt();
                reward.isBinding = this.ReadBool();
                info.timeRewardList.Add(reward);
            }
        }
    }
}
