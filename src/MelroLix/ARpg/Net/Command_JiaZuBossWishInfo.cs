namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The family boss blessing: attack bonus and the price of the next blessing (Recevie150004).
    /// </summary>
    public class Command_JiaZuBossWishInfo : CommandSys
    {
        public int strengthenAttack;
        public int nextCostCurrencyType;
        public int nextCostCurrencyCount;
        public bool hasEnoughBlessingTimes;
    }
}
