namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One FengYunBang combat log line: when, against whom, the outcome (rt: 0 beaten while
    /// defending, 1 won defending, 2 won attacking, 3 lost attacking), the rank after it and
    /// whether the rank rose (0), fell (1) or stayed (2).
    /// </summary>
    public class FengYunCombatLog
    {
        public string stTime;
        public string playerName;
        public byte rt;
        public int ranking;
        public byte rankingIsCg;
    }
}
