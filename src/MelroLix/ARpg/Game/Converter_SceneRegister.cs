namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Registers the role in the scene it entered (ServerRigisterRole sends it, with no data).
    /// </summary>
    public class Converter_SceneRegister
    {
        public const int CommandID = 10013;
    }
}
