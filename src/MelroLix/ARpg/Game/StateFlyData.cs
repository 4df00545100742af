/*
 * Entry data for the flight state, holding only its enter parameters.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 飞行状态的进入数据
    /// </summary>
    public class StateFlyData : IEngineStateDataPtr
    {
        public StateFlyEnterParams StateFlyEnterParams;
    }
}
