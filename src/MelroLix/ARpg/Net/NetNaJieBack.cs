namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Ring (纳戒) replies. No logic class or window of the client takes a command from them, so it
    /// overrides no RegistMsg and registers no message ids.
    /// </summary>
    public class NetNaJieBack : TNetBack
    {
    }
}
