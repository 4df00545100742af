/*
 * Family boss settlement data; the name and the ranking list start empty rather than null.
 */
using System.Collections.Generic;

/// <summary>
/// 家族Boss结束时的结算信息：是否击杀成功、最后一击的玩家、伤害排行与自己的伤害。
/// </summary>
public class JiaZuBossEndRewardInfo
{
    public bool isSucceed;
    public string lastAttackBossRoleName = string.Empty;
    public List<JiaZuRoleTotalAttackInfo> rankingList = new List<JiaZuRoleTotalAttackInfo>();
    /// <summary>
    /// Starts null until set.
    /// </summary>
    public JiaZuRoleTotalAttackInfo playerSelfAttackInfo;
}
