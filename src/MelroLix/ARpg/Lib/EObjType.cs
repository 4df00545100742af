namespace MelroLix.ARpg.Lib
{
    /// <summary>
    /// Object types as ActorsManager groups its actors (the ActorType codes).
    /// </summary>
    public enum EObjType
    {
        MONSTER = MelroLix.ARpg.Game.ActorType.MONSTER,
    }
}
