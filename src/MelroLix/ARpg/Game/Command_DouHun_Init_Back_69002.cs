using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The player's fighting-soul state: the node reached and whether all is completed
    /// (Recevie69002).
    /// </summary>
    public class Command_DouHun_Init_Back_69002 : CommandSys
    {
        public DouHunWindowManager.DouHunInfo info = new DouHunWindowManager.DouHunInfo();
    }
}
