/*
 * Implements IEngineStateDataPtr; both ids are public int fields.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 战斗状态的进入数据：技能与目标角色。
    /// </summary>
    public class CombatStateData : IEngineStateDataPtr
    {
        public int nSkillID;
        public int CombatTargetId;
    }
}
