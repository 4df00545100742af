/*
 * Entry data for the robot back-home state, holding only its parameters.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 挂机回家状态的进入数据
    /// </summary>
    public class StateRobotBackHomeData : IEngineStateDataPtr
    {
        public EnterParams EnterParams;
    }
}
