/*
 * Plain data holder for one dungeon run's result: the player's time, output, scores and rewards,
 * next to the first-ranked player's values and the ranking list.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo
{
    public class FuBenCalcInfo
    {
        public int fuBenId;//副本ID
        public long passLevelTime;//副本通关时间  
        public int allOutput; //PVE输出总量
        public int score; //PVE输出总量评分  伤害+连击+时间
        public int eventScore;//特殊事件评分
        public List<int> unfriendID = new List<int>();
        public int unfriendNum;//受虐次数
        public byte scoreLevel;//技巧评价
        public int exp;
        public int goldCoins;
        public int douQi;//新增：战场篝火获得斗气数量
        public bool isHasRanking;

        public long No1_passLevelTime;//第一名副本通关时间  
        public int No1_allOutput; //第一名PVE输出总量
        public int No1_score; //第一名PVE输出总量评分  伤害+连击+时间
        public bool isDingTouFuben;//是否是教学的固定关卡
        public string No1_Name;
        public int StarsNum;
        public bool IsProsonalChallenge;

        /// <summary>
        /// Both lists start empty with each instance, so readers can iterate them without a null
        /// check unless they are replaced.
        /// </summary>
        public List<MelroLix.ARpg.Net.FBReward> rewardList = new List<MelroLix.ARpg.Net.FBReward>();
        public List<MelroLix.ARpg.Net.FBPlayerRankInfo> rankingList = new List<MelroLix.ARpg.Net.FBPlayerRankInfo>();

    }
}
