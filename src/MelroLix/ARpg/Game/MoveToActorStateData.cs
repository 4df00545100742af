/*
 * State entry data for the chase state; its one field is m_nSkillID.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 追击状态的进入数据：走到选中目标身边后要释放的技能。
    /// </summary>
    public class MoveToActorStateData : IEngineStateDataPtr
    {
        public int m_nSkillID;
    }
}
