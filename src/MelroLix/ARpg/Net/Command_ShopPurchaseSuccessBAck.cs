namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A purchase in the carried shop went through (Recevie100405).
    /// </summary>
    public class Command_ShopPurchaseSuccessBAck : CommandSys
    {
        public byte shopType;
    }
}
