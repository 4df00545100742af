/*
 * Entry data for the path-move state, wrapping one MoveToPathEnterParams object.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 按路径移动状态的进入数据
    /// </summary>
    public class MoveToPathStateData : IEngineStateDataPtr
    {
        public MoveToPathEnterParams MoveToPathEnterParams;
    }
}
