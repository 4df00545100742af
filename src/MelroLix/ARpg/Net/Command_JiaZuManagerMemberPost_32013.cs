namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A member's new post (Recevie32013).
    /// </summary>
    public class Command_JiaZuManagerMemberPost_32013 : CommandSys
    {
        public int roleId;
        public byte duty;
    }
}
