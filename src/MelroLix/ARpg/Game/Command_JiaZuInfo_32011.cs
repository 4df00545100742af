using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The player's own family with its members (Recevie32011).
    /// </summary>
    public class Command_JiaZuInfo_32011 : CommandSys
    {
        public JiaZuInfo info = new JiaZuInfo();
    }
}
