namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The prize of one day of the seven-day gift: the day, what the preview shows (1 picture,
    /// 2 mount, 3 dress, 4 wing) and the model of the prize.
    /// </summary>
    public class SevenPackageInfo
    {
        public int day;
        public int type;
        public string modleID;
    }
}
