namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The server's confirmation that a line change may go ahead; GameMode passes it on as a
    /// Net_Common command.
    /// </summary>
    public class Command_Net_Common_Request_ChangeLineOK : CommandSys
    {
        public const int CommandID = 10111;
    }
}
