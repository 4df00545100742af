/*
 * A pawn for objects that skills place in the scene; CanBeAttaced always returns false.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 技能实体：技能放出的场景物体（陷阱、图腾等），只有模型，不能被选中攻击。
    /// </summary>
    public class SpecialSkillPawn : Pawn
    {
        public SpecialSkillPawn()
        {
        }

        public override bool CanBeAttaced(bool showTip = false)
        {
            return false;
        }
    }
}
