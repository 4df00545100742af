/*
 * Entry data for the path-finding move state, wrapping one EnterParams value.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 寻路移动状态的进入数据
    /// </summary>
    public class MoveToPositionStateData : IEngineStateDataPtr
    {
        public EnterParams EnterParamsData;
    }
}
