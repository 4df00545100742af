namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Base of the entry data that PawnStateHandler hands to a state's VEnterState; each state
    /// casts it to its own *StateData / *Data class.
    /// </summary>
    public class IEngineStateDataPtr
    {
    }
}
