namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The attributes of the fire the player has now, as the fire attribute reply gives them.
    /// </summary>
    public class BFirePlayAttribut
    {
    }
}
