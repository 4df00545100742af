/*
 * Entry data for the knock-back state, holding only its enter parameters.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 击退状态的进入数据
    /// </summary>
    public class StateBeatBackData : IEngineStateDataPtr
    {
        public StateBeatBackEnterParams StateBeatBackEnterParams;
    }
}
