namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The result of buying cells (Recevie16015): isCurrent 1 when nothing was bought.
    /// </summary>
    public class Command_ExpandCellBack : CommandSys
    {
        public byte isCurrent;
    }
}
