namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The family's edited contact lines and announcement (Recevie32048).
    /// </summary>
    public class Command_JiaZuUpdateInfo_32048 : CommandSys
    {
        public string QQ;
        public string YY;
        public string shaikhWord;
    }
}
