/*
 * Clip names for a pawn standing, walking and dying, used as animation keys.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 角色动画片段名。
    /// </summary>
    public static class PawnAnimationName
    {
        public const string ANI_STAND = "stand";
        public const string ANI_WALK = "walk";
        public const string ANI_DEAD = "death";
    }
}
