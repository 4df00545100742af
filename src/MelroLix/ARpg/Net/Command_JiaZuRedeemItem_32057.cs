namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The result of redeeming a treasure house good (Recevie32057).
    /// </summary>
    public class Command_JiaZuRedeemItem_32057 : CommandSys
    {
        public bool isSuccess;
        public int itemKey;
    }
}
