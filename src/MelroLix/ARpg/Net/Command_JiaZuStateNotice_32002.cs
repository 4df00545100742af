namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A change of a member's family: the member, the post and the family (Recevie32002).
    /// </summary>
    public class Command_JiaZuStateNotice_32002 : CommandSys
    {
        public int roleId;
        public byte duty;
        public int jiaZuId;
        public string jiaZuName;
        public string QQ;
        public string YY;
        public int jiaZuLevel;
    }
}
