/*
 * Task marks over an NPC, from None at 0 up to MaxFlag at 5.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// NPC 头顶任务标记：可接、进行中、可交；None 不显示标记。
    /// </summary>
    public enum NpcTaskState
    {
        None = 0,
        AcceptFlag = 1,
        IngFlag = 2,
        FormerFlag = 3,
        TalkFlag = 4,
        MaxFlag = 5,
    }
}
