/*
 * Holds only string constants, with no methods or state. What counts for each one is its exact
 * string value, which in most cases differs from the C# field name.
 */
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.GameInfo
{
    public class GameParamsManager 
    {
        /// <summary>
        /// These five share the "fire." prefix. The xuanshang.quest. group below shares a prefix
        /// too, except learnSkills, whose value starts with "quest." only.
        /// </summary>
        public const string fenjue = "fire.fenjue";
        public const string fonuhuolian = "fire.fonuhuolian";
        public const string beidongjineng = "fire.beidongjineng";
        public const string chenghao = "fire.chenghao";
        public const string initbagsize = "fire.initbagsize";

        public const string maxFinishedNum = "xuanshang.quest.maxFinishedNum";
        public const string questParam = "xuanshang.quest.param";

        public const string questCostItem = "xuanshang.quest.costItemId";
        public const string learnSkills = "quest.learnSkills";
        public const string doubledParam = "xuanshang.quest.doubledParam";
        public const string openLevel = "xuanshang.quest.openLevel";

        public const string awardItem = "day.award.item.param";
        public const string needDays = "day.award.need.days.param";

        public const string skillMaxPositionNum = "skillMaxPositionNum";

        public const string skillPositionOpenLevel = "skillPositionOpenLevel";

        public const string gangCreateJinbi = "gangCreateJinbi";

        /// <summary>
        /// From here on the values no longer follow the field names; for example, sevenDayConfigure
        /// holds "day_type_id" and debarkAwardConfig holds "fundrebate". Searching for the field
        /// name will not find the raw string.
        /// </summary>
        public const string sevenDayConfigure = "day_type_id";
        public const string fitstRechargeConfig = "firstcharges";
        public const string debarkAwardConfig = "fundrebate";
        public const string growFundConfig = "fundtype";
        public const string vipgiftConfig = "vipgift";
        public const string fieldFightJiaZuRewardConfig = "battlefield_family";
        public const string fieldFightPersonalRewardConfig = "battlefield_personal";
        public const string fieldBossConfig = "fieldboss";
        public const string gangMemberCountLimit = "gang.membercount";
        public const string playPushConfig = "play_push";
        public const string chargeData = "chargeData";
        public const string jiaZuBossListInfo = "jiazuboss_carry_UI";
    }
}
