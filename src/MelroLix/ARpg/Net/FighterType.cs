namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The SpiritInfo.Type that Recevie27000 gives a mechanism (a puzzle piece of the scene).
    /// </summary>
    public enum FighterType
    {
        FT_PUZZLE = 7,
    }
}
