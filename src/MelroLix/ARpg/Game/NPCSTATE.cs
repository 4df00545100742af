namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// NPC 功能编号（Table_NpcContent.functionList）。
    /// </summary>
    public enum NPCSTATE
    {
        NPC_PERSON = 1,   // 普通对话
        NPC_SEARCH = 2,   // 查询
    }
}
