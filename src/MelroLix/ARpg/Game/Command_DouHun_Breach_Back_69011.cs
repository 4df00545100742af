using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The actor whose breach effect plays. (Recevie69011)
    /// </summary>
    public class Command_DouHun_Breach_Back_69011 : CommandSys
    {
        public int mId;
    }
}
