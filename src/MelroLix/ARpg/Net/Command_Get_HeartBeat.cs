namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The heartbeat reply (NetLoginBack.Recevie40302 handles it).
    /// </summary>
    public class Command_Get_HeartBeat : CommandSys
    {
        public const int CommandID = 40302;
    }
}
