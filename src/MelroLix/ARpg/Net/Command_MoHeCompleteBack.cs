namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The result of a magic-box compound (Recevie16084): its state and the count or the cell of
    /// the result.
    /// </summary>
    public class Command_MoHeCompleteBack : CommandSys
    {
        public byte state;
        public int countOrPos;
    }
}
