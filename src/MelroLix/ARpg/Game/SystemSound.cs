namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Sound ids of system events (SoundManager.Play).
    /// </summary>
    public enum SystemSound
    {
        SystemSound_Relife = 1010,  //复活
    }
}
