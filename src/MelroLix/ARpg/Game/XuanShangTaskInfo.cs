namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The player's current bounty task (65041): its id and quality, what refreshing it costs and
    /// its experience and DouQi now and at the next quality.
    /// </summary>
    public class XuanShangTaskInfo
    {
        private static XuanShangTaskInfo instance;

        public int id;
        public byte pinZhi;
        public int useYB;
        public int useItemNum;
        public int exp;
        public int dq;
        public int nextExp;
        public int nextDQ;

        public static XuanShangTaskInfo GetInstance()
        {
            if (instance == null)
            {
                instance = new XuanShangTaskInfo();
            }
            return instance;
        }
    }
}
