/*
 * Entry data for the jump state, holding only its enter parameters.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 跳跃状态的进入数据
    /// </summary>
    public class StateJumpData : IEngineStateDataPtr
    {
        public JumpEnterParams JumpEnterParamsData;
    }
}
