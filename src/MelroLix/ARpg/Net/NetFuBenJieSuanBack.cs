namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Dungeon settlement (副本结算) replies. No logic class or window of the client takes a command
    /// from them, so it overrides no RegistMsg and registers no message ids.
    /// </summary>
    public class NetFuBenJieSuanBack : TNetBack
    {
    }
}
