/*
 * Data only: awardList starts as an empty list with one AwardRechargeInfo per tier.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 充值奖励各档的领取情况
    /// </summary>
    public class RechargeInfo
    {
        public List<AwardRechargeInfo> awardList = new List<AwardRechargeInfo>();
    }
}
