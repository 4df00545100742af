namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The result of applying to a family: rt 1 when the application went in (Recevie32058).
    /// </summary>
    public class Command_JiaZuApplyResult_32058 : CommandSys
    {
        public byte rt;
        public int jid;
    }
}
