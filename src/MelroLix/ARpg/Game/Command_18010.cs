using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A player's shown wing changed (Recevie18010).
    /// </summary>
    public class Command_18010 : CommandSys
    {
        public int roleID;
        public int wID;
    }
}
