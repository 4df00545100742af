namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// Recommended power, member count and difficulty level of a dungeon.
    /// </summary>
    public class InstanceDifficultyVO
    {
        public int combat;
        public int count;
        public int level;
    }
}
