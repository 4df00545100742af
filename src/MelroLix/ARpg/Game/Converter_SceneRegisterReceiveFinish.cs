namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The server took the scene registration (reply to Converter_SceneRegister); the game then
    /// asks for the role's scene info.
    /// </summary>
    public class Converter_SceneRegisterReceiveFinish
    {
        public const int CommandID = 10014;
    }
}
