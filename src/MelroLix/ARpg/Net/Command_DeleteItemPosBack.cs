namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The cell whose item is gone (Recevie16006).
    /// </summary>
    public class Command_DeleteItemPosBack : CommandSys
    {
        public int itempos;
    }
}
