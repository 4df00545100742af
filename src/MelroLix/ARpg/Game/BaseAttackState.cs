using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 攻击类状态（战斗、冲撞）的基类：技能动作名，以及攻击中摇杆仍按着时恢复移动。
    /// </summary>
    public class BaseAttackState : StateBase
    {
        /// <summary>
        /// 技能动作名（技能表 actionId），没有技能表行时为null
        /// </summary>
        protected string GetSkillActionName(int skillId)
        {
            Table_SkillContent skill = TableManager.GetSkillContent(skillId);
            if (skill == null)
            {
                return null;
            }
            return skill.actionId;
        }

        /// <summary>
        /// For the player's own pawn, once the skill's no-move time is over, a joystick that is
        /// still held sends its move again, so the attack gives way to walking.
        /// </summary>
        protected void CheckJoystickCanMove()
        {
            HumanPawn hero = ControllerPawn as HumanPawn;
            if (hero == null || !hero.IsSelf)
            {
                return;
            }
            if (hero.HeroCDData.CanMove())
            {
                MainWindowManager.GetInstance().CheckJoystickCanMove();
            }
        }
    }
}
