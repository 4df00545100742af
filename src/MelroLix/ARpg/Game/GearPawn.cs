/*
 * A Pawn subtype that adds no members besides an empty constructor.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 机关：场景里可被技能触动的物体（模型来自机关表），技能打到时主角发送机关方向消息。
    /// </summary>
    public class GearPawn : Pawn
    {
        public GearPawn()
        {
        }
    }
}
