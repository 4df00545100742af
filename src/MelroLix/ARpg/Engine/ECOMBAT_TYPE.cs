/*
 * Values run 0 to 2 in the order of a skill action.
 */
namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 战斗动画事件类型：技能动作里的出手、命中与结束。
    /// </summary>
    public enum ECOMBAT_TYPE
    {
        ECOMBAT_START = 0,
        ECOMBAT_HIT = 1,
        ECOMBAT_END = 2,
    }
}
