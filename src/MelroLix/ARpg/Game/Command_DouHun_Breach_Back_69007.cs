using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A realm breach result: mSuccess 0, or the tip message id of the failure. (Recevie69007)
    /// </summary>
    public class Command_DouHun_Breach_Back_69007 : CommandSys
    {
        public int mSuccess;
    }
}
