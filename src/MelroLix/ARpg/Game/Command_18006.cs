using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The result of putting on a wing (Recevie18006): isOk, the wing and the model id.
    /// </summary>
    public class Command_18006 : CommandSys
    {
        public int isOk;
        public int wID;
        public int mID;
    }
}
