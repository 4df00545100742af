namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// Retrieval (找回) settings of a dungeon group. Nothing reads them yet.
    /// </summary>
    public class InstanceGetBackVO
    {
    }
}
