namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Bonus a family skill gives, as the skill table names it.
    /// </summary>
    public enum JiaZuSKillPropsType
    {
        Experience = 1, //经验加成
        DouQi = 2,      //斗气加成
        Equip = 3,      //装备掉落几率
        Coin = 4,       //金币加成
    }
}
