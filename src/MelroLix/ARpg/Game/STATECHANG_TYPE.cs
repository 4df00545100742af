/*
 * Keeps the single hit-flag value as an int constant.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 技能结果里的命中标记：1 命中（_SpriteSkillResult.isHit）。
    /// </summary>
    public static class STATECHANG_TYPE
    {
        public const int STATECHANG_TYPE_YES = 1;
    }
}
