namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The action byte of the task action reply 65005.
    /// </summary>
    public enum TaskAction
    {
        ACTION_ACCEPT = 1,
        ACTION_GIVEUP = 2,
        ACTION_ACCEPT_MAIN_TASK = 3,
    }
}
