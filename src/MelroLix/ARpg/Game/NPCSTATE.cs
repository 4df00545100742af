namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// NPC 功能编号（Table_NpcContent.functionList）。No line pins these two: they follow the
    /// functions 1 to 16 that the NPC dialog offers (DiaNpcWindow.AddNpcMenuBtn: 1 to 5 are shops).
    /// </summary>
    public enum NPCSTATE
    {
        NPC_PERSON = 17,  // 普通对话
        NPC_SEARCH = 18,  // 查询
    }
}
