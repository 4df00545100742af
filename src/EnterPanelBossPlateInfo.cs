/// <summary>
/// One boss plate of the family boss entry panel: the boss, its state, the reward and the family
/// that killed it first.
/// </summary>
public class EnterPanelBossPlateInfo
{
    /// <summary>
    /// What the plate shows of the boss: its name, icon, the family level that unlocks it and its
    /// combat power.
    /// </summary>
    public class BossInfo
    {
        public string name;
        public int iconId;
        public int unlockLevel;
        public int combatPower;
    }

    public int id;
    public JiaZuBossState state;
    public int rewardCount;
    public string firstKillBossJiaZuName = string.Empty;
    public BossInfo bossInfo;
}
