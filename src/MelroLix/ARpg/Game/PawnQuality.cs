/*
 * One named quality level, compared as a threshold against table values.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 怪物品质（Table_MonsterInfo.quality）：精英（1）及以上不做受击僵直。
    /// </summary>
    public enum PawnQuality
    {
        ePawnQuality_Elite = 1,
    }
}
