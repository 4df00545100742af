namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Reward (奖励) replies. No logic class or window of the client takes a command from them, so it
    /// overrides no RegistMsg and registers no message ids.
    /// </summary>
    public class NetJiangLIBack : TNetBack
    {
    }
}
