namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Field fight (历劫试炼) replies; the family info it uses (32011) is read by NetJiaZuBack. No
    /// logic class or window of the client takes a command from them, so it overrides no RegistMsg
    /// and registers no message ids.
    /// </summary>
    public class NetFieldFightBack : TNetBack
    {
    }
}
