namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Two items changed cells (Recevie16004): the first moved from oldsrcpos to oldtagpos, the
    /// second from newsrcpos to newtagpos, each with its UUID and count.
    /// </summary>
    public class Command_ChangeItemPosBack : CommandSys
    {
        public short oldsrcpos;
        public short oldtagpos;
        public string olditemid;
        public int olditemnum;
        public short newsrcpos;
        public short newtagpos;
        public string newitemid;
        public int newitemnum;
    }
}
