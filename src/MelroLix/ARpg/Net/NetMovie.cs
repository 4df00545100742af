namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Story movie replies; MovieNteLogic only sends. No logic class or window of the client takes
    /// a command from them, so it overrides no RegistMsg and registers no message ids.
    /// </summary>
    public class NetMovie : TNetBack
    {
    }
}
