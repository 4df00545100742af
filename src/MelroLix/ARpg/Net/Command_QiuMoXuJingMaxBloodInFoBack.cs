namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The full-health buff of QiuMoXuJing: bought, the limit and the price (Recevie24089).
    /// </summary>
    public class Command_QiuMoXuJingMaxBloodInFoBack : CommandSys
    {
        public int buy_count;
        public int max_count;
        public int price;
    }
}
