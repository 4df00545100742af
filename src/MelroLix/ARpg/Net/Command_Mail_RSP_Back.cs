namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A mail's state after it was read or its goods were taken (Recevie80012).
    /// </summary>
    public class Command_Mail_RSP_Back : CommandSys
    {
        public int mailId;
        public bool isRead;
        public bool isExtract;
    }
}
