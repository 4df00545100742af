namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Drop (掉落) replies; drops that come into view are read by NetViewBack (11205). No logic class
    /// or window of the client takes a command from them, so it overrides no RegistMsg and
    /// registers no message ids.
    /// </summary>
    public class NetDropItemBack : TNetBack
    {
    }
}
