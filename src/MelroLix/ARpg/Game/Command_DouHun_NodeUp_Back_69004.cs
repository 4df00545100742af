using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A node level-up result: mSuccess 0, or the tip message id of the failure. (Recevie69004)
    /// </summary>
    public class Command_DouHun_NodeUp_Back_69004 : CommandSys
    {
        public int mSuccess;
    }
}
