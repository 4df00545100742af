/*
 * Plain data classes that NetWorldBossBack fills, one per world boss message, before passing each
 * to RegisterCommand. Countdowns, damage, experience and HP are long; gold, douqi and costs are
 * int. Each rankingList starts as an empty list, so it can be iterated even when no entries
 * arrive.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    public class Command_WorldBossInfo : CommandSys
    {
        /// <summary>
        /// Stays at the enum's default when the status byte of message 100200 is not 1 to 4.
        /// </summary>
        public WorldBossInfo.EventState state;
        public long countDownTime;
        public byte openTimeIndex;
        public bool isBossKilled;
        public bool nextEventIsToday;//表示是下一场战斗是今日
    }

    /// <summary>
    /// 世界Boss消失倒计时
    /// </summary>
    public class Command_BossDisapperTime : CommandSys
    {
        public long countDownTime;
        public int bossModelId;
    }

    /// <summary>
    /// 个人伤害信息
    /// </summary>
    public class Command_PersonHurtInfo : CommandSys
    {
        public long totalHurtValue;
        public long obtainExp;
        public int obtainGold;
        public int obtainDouqi;
    }

    /// <summary>
    /// 修改愿望后信息
    /// </summary>
    public class Command_AcceptWishInfo : CommandSys
    {
        public int strengthenAttackPercent;
        public int nextCostCurrencyType;
        public int nextCostCurrencyCount;
        public bool hasEnoughBlessingTimes;
    }

    /// <summary>
    /// 世界Boss战，详细信息中的战前5名信息
    /// </summary>
    public class Command_WorldTopFiveInfo : CommandSys
    {
        /// <summary>
        /// Signed byte count from the stream; the handler replaces rankingList with a list of that
        /// capacity.
        /// </summary>
        public int count;
        public List<RoleTotalAttackInfo> rankingList = new List<RoleTotalAttackInfo>();
    }

    /// <summary>
    /// 详细信息中的个人排名。
    /// </summary>
    public class Command_PersonHurtRank : CommandSys
    {
        public int count;
        public List<RoleTotalAttackInfo> rankingList = new List<RoleTotalAttackInfo>();
    }

    /// <summary>
    /// 详细信息中的当前Boss的血量
    /// </summary>
    public class Command_BossBloodInfo : CommandSys
    {
        public long currentHp;
        public long totalHp;
    }

    /// <summary>
    /// 世界BOSS奖励信息
    /// </summary>
    public class Command_BossRewardInfo : CommandSys
    {
        public int medalType;
        public int rankReward;
        public long totalHurtValue;
        public long obtainExp;
        public int obtainDouQi;
        public int obtainGold;
        public bool canClaimMultiplesReward;
        public bool isFreeClaimMultiplesReward;
        /// <summary>
        /// Stays 0 when the reward is free, because the stream then carries no cost value.
        /// </summary>
        public int claimMultiplesRewardCost;
        public string lastAttackBossRoleName;
        public int lastAttackBossRewardId;
        /// <summary>
        /// Filled with Add into this initial list; these entries also carry level, occupation and
        /// corp name, which the top-five and rank lists leave unset.
        /// </summary>
        public List<RoleTotalAttackInfo> rankingList = new List<RoleTotalAttackInfo>();
    }
}
