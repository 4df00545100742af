namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The price of opening the next QiuMoXuJing box (Recevie24090).
    /// </summary>
    public class Command_QiuMoXuJingOpenBoxBack : CommandSys
    {
        public int box_price;
    }
}
