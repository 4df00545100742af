using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Whether the fighting-soul module is open for the player. (Recevie69010)
    /// </summary>
    public class Command_DouHun_Have_Opened_Back_69010 : CommandSys
    {
        public bool mIsOpened;
    }
}
