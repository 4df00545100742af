namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// Target of a skill, the attackType column of the skill table.
    /// </summary>
    public enum EffectTargetType
    {
        Single = 1,         //单体敌人
        Enemy = 2,          //敌方
        RangeAllEnemy = 3,  //范围内所有敌人
    }
}
