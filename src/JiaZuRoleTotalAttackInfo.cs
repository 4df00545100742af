/// <summary>
/// One role's damage to the family boss: name, total damage, reward count and the reward share of
/// its rank.
/// </summary>
public class JiaZuRoleTotalAttackInfo
{
    public string roleName;
    public long totalAttack;
    public int rewardCount;
    public float positionScaleReward;
}
