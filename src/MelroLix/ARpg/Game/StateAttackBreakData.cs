/*
 * Entry data for the hit-interrupt state, wrapping its enter parameters in one field.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 受击打断状态的进入数据
    /// </summary>
    public class StateAttackBreakData : IEngineStateDataPtr
    {
        public StateAttackBreakEnterParams StateAttackBreakEnterParams;
    }
}
