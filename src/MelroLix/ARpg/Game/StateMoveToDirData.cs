/*
 * Entry data for the direction move state, holding only its parameters.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 方向移动状态的进入数据
    /// </summary>
    public class StateMoveToDirData : IEngineStateDataPtr
    {
        public StateMoveDirEnterParams StateMoveDirEnterParams;
    }
}
